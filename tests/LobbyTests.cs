/*
 * Drives the lobby's screens through the test host. Each test builds the objects a prefab would
 * carry and registers templates. It then calls into the lobby or a view, steps frames, and checks
 * labels, cells, callbacks and which objects were created or destroyed. The constructor resets the
 * engine and the shared game state before every test, so the charge list, the diamond count and
 * the payment answer start the same each time.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The lobby and its screens: top-up list, table view, payment, side menu, prompt and chat bubble.
public class LobbyTests
{
	/// <summary>
	/// The lobby component that views receive and purchases start from; xUnit builds a new
	/// test-class instance per test, so each test has its own.
	/// </summary>
	UserInfo lobby;

	public LobbyTests()
	{
		// Clears whatever earlier tests left in the scene, since all tests share one engine and
		// run one at a time.
		Engine.Reset();
		// Payments answer as unpaid unless a test switches this, so the payment test expects the
		// failure message until it does.
		Billing.AnswerPaid(false);
		lobby = new GameObject("Lobby").AddComponent<UserInfo>();
		Game game = Game.getGame();
		// The "123" the diamond label must show comes from this value.
		game._wsPlayerInfo._diamond = 123;
		// Two offers: c1 gives 60 diamonds for 6 yuan, which is 10 per yuan. c2 gives 300 for 25,
		// which is 1.2 times that rate. This matches the "+20%" the first test expects on c2 and
		// the empty bonus on c1.
		game.chargeList = new List<ChargeItem>
		{
			new ChargeItem { _chargeId = "c1", _diamondCount = 60, _price = 6f, _priceLocale = "6 yuan", _promotions = "" },
			new ChargeItem { _chargeId = "c2", _diamondCount = 300, _price = 25f, _priceLocale = "25 yuan", _promotions = "Best" }
		};
	}

	/// <summary>
	/// Builds the top-up view as its prefab would. It makes a cell template with four labels, an
	/// icon and a buy button, and a pay-choice template with three buttons. It also makes a table
	/// view with a panel, a draggable panel, a table and a scroll bar.
	/// </summary>
	static ChargeView TopUp()
	{
		GameObject cell = new GameObject("ChargeCell");
		ChargeCell charge = cell.AddComponent<ChargeCell>();
		charge.diamondLabel = Host.Label(cell, "Diamonds");
		charge.priceLabel = Host.Label(cell, "Price");
		charge.percentLabel = Host.Label(cell, "Percent");
		charge.promotionsLabel = Host.Label(cell, "Promotions");
		charge.icon = new GameObject("Icon").AddComponent<UISprite>();
		charge.icon.transform.parent = cell.transform;
		charge.buyButton = new GameObject("Buy");
		charge.buyButton.transform.parent = cell.transform;
		// Registered under this path, so loading the cell template yields this object.
		Resources.Put("UI/TableViewCells/ChargeCell", cell);
		GameObject choose = new GameObject("PayChoose");
		PayChoose payChoose = choose.AddComponent<PayChoose>();
		payChoose._SZF = Host.Button(choose, "selectSZF");
		Host.Button(choose, "selectZFB");
		Host.Button(choose, "close");
		Resources.Put("UI/Pay/PayChoose", choose);

		GameObject view = new GameObject("ChargeView");
		// Kept inactive until every field is set, because Unity delays a component's start-up on
		// an inactive object; it is activated only at the end.
		view.SetActive(false);
		ChargeView charges = view.AddComponent<ChargeView>();
		GameObject tableView = new GameObject("TableView");
		charges.chargeTable = tableView.AddComponent<OWTableView>();
		// The visible area is 400 by 150; the reload test expects the panel's clip height to equal
		// this 150.
		charges.chargeTable.tableWidth = 400f;
		charges.chargeTable.tableHeight = 150f;
		GameObject panel = new GameObject("Panel");
		panel.transform.parent = tableView.transform;
		charges.chargeTable.tablePanel = panel.AddComponent<UIPanel>();
		charges.chargeTable.dragPanel = panel.AddComponent<UIDraggablePanel>();
		GameObject table = new GameObject("Table");
		table.transform.parent = panel.transform;
		charges.chargeTable.table = table.AddComponent<UITable>();
		new GameObject("ScrollBar").AddComponent<UIScrollBar>().transform.parent = tableView.transform;
		charges.dimondNum = Host.Label(view, "Diamonds");
		charges._waiting = Host.Label(view, "Waiting");
		view.SetActive(true);
		return charges;
	}

	[Fact]
	public void TheTopUpListShowsTheOffersWithTheirBonusAndABuyReachesTheLobby()
	{
		ChargeView charges = TopUp();
		// Fills the table from the game's charge list; the frame that follows lets the table lay
		// out its cells before they are read.
		charges.initChargeView(lobby);
		Engine.Step(0.02f);
		List<OWTableViewCell> cells = charges.chargeTable.getCells();
		Assert.Equal(2, cells.Count);
		// Cells come back in list order, so index 1 holds c2.
		ChargeCell best = (ChargeCell)cells[1];
		Assert.Equal("300", best.diamondLabel.text);
		Assert.Equal("+20%", best.percentLabel.text);
		Assert.Equal("", ((ChargeCell)cells[0]).percentLabel.text);
		Assert.Equal("25 yuan", best.priceLabel.text);
		// The second cell sits one row below the first, 100 units down.
		Assert.Equal(new Vector3(0f, -100f, 0f), best.transform.localPosition);
		Assert.False(charges._waiting.gameObject.active);
		Assert.Equal("123", charges.dimondNum.text);

		// Buying opens exactly one pay-choice window, and it keeps the offer's id.
		Host.Click(best.buyButton);
		Assert.Equal("c2", Assert.Single(Host.All<PayChoose>())._chargeId);
	}

	[Fact]
	public void AnEmptyListKeepsTheWaitingLabel()
	{
		// Emptied before the view is built, so no cell is made and the waiting label stays shown.
		Game.getGame().chargeList = new List<ChargeItem>();
		ChargeView charges = TopUp();
		charges.initChargeView(lobby);
		Engine.Step(0.02f);
		Assert.Empty(charges.chargeTable.getCells());
		Assert.True(charges._waiting.gameObject.active);
	}

	[Fact]
	public void TheTableRebuildsItsCellsAndScrollsAfterTheReload()
	{
		ChargeView charges = TopUp();
		charges.initChargeView(lobby);
		Engine.Step(0.02f);
		// Kept from the first load. After the reload this cell must be destroyed, which Unity's
		// bool conversion reports as false.
		OWTableViewCell old = charges.chargeTable.getCells()[0];
		Game.getGame().chargeList.RemoveAt(1);
		charges.UpdateView();
		// With one cell in a 150-high table, a half-way scroll request leaves the value at 0. With
		// three cells, the same request holds at 0.5.
		charges.chargeTable.setScroll(0.5f, true);
		Engine.Step(0.02f);
		Assert.False(old);
		Assert.Single(charges.chargeTable.getCells());
		Assert.Equal(0f, charges.chargeTable.scrollBar.scrollValue);
		Game.getGame().chargeList.Add(new ChargeItem { _chargeId = "c3", _diamondCount = 1000, _price = 80f });
		Game.getGame().chargeList.Add(new ChargeItem { _chargeId = "c4", _diamondCount = 2000, _price = 150f });
		charges.UpdateView();
		charges.chargeTable.setScroll(0.5f, true);
		Engine.Step(0.02f);
		Assert.Equal(3, charges.chargeTable.getCells().Count);
		Assert.Equal(0.5f, charges.chargeTable.scrollBar.scrollValue);
		Assert.Equal(150f, charges.chargeTable.tablePanel.clipRange.w);
	}

	[Fact]
	public void PaymentGoesThroughTheChosenServiceAndTheCardFormSendsItsFields()
	{
		// Called for the templates it registers, above all the pay-choice window; the view itself
		// is never initialised here.
		ChargeView charges = TopUp();
		GameObject form = new GameObject("PaySZF");
		PaySZF szf = form.AddComponent<PaySZF>();
		szf.paymentText = Host.Label(form, "Text");
		szf.cardId = new GameObject("Card").AddComponent<UIInput>();
		szf.cardPassword = new GameObject("Password").AddComponent<UIInput>();
		Host.Button(form, "buy");
		Host.Button(form, "close");
		Resources.Put("UI/Pay/PaySZF", form);

		// First path: the other service. With payments answering unpaid, it ends in a failure box
		// and the pay-choice window closes.
		lobby.BuyProduct(Game.getGame().chargeList[1]);
		Host.Click(GameObject.Find("selectZFB"));
		Engine.Step(0.02f);
		Assert.Empty(Host.All<PayChoose>());
		WSMessageBox box = Assert.Single(Host.All<WSMessageBox>());
		Assert.Equal("The operation failed.", box.messageLabel.text);
		// The box's first button dismisses it.
		Host.Click(box.buttons[0]);
		Engine.Step(0.02f);
		Assert.Empty(Host.All<WSMessageBox>());

		// Second path: the card service opens the card form, whose text carries the offer's price.
		lobby.BuyProduct(Game.getGame().chargeList[1]);
		Host.Click(GameObject.Find("selectSZF"));
		Engine.Step(0.02f);
		PaySZF card = Assert.Single(Host.All<PaySZF>());
		Assert.Equal("Pay 25 yuan by card", card.paymentText.text);
		string sent = null;
		// Re-initialised for the same 25-yuan offer c2, with a callback that records what the form
		// submits.
		card.init(25f, s => sent = s, "c2");
		card.cardPassword.text = "456";
		// With the card id still empty, buy sends nothing and leaves the form open.
		Host.Click(GameObject.Find("buy"));
		Engine.Step(0.02f);
		Assert.Null(sent);
		Assert.True(card);
		card.cardId.text = "123";
		Host.Click(GameObject.Find("buy"));
		Engine.Step(0.02f);
		// With both fields filled, the form sends the card id and password joined by @, then a
		// comma and the charge id, and destroys itself.
		Assert.Equal("123@456,c2", sent);
		Assert.False(card);

		// Third path: payments answer as paid, so the card flow ends in a success box; the answer
		// is set back afterwards.
		Billing.AnswerPaid(true);
		lobby.BuyProduct(Game.getGame().chargeList[0]);
		Host.Click(GameObject.Find("selectSZF"));
		Engine.Step(0.02f);
		card = Assert.Single(Host.All<PaySZF>());
		card.cardId.text = "1";
		card.cardPassword.text = "2";
		Host.Click(GameObject.Find("buy"));
		Engine.Step(0.02f);
		Assert.Equal("The operation succeeded.", Assert.Single(Host.All<WSMessageBox>()).messageLabel.text);
		Billing.AnswerPaid(false);

		// Last path: the close button dismisses the pay-choice window without any payment.
		lobby.BuyProduct(Game.getGame().chargeList[0]);
		Host.Click(GameObject.Find("close"));
		Engine.Step(0.02f);
		Assert.Empty(Host.All<PayChoose>());
	}

	[Fact]
	public void TheSideMenuListsNineSlotsAndAClickOpensItsPanel()
	{
		GameObject menu = new GameObject("Menu");
		DragPanelManage manage = menu.AddComponent<DragPanelManage>();
		manage._leftPopupButtonController = new GameObject("Popup").AddComponent<UIPopupButtonController>();
		// Init fills the popup controller with nine buttons, the last with no label text.
		manage.Init(lobby);
		List<GameObject> buttons = manage._leftPopupButtonController.buttons;
		Assert.Equal(9, buttons.Count);
		Assert.Equal(new[] { "Help", "Feedback", "Tutorial", "Squad Rank", "Rank", "Shop", "Squad", "Depot", null },
			buttons.ConvertAll(b => b.GetComponent<UILabel>().text).ToArray());
		// Index 5 is the Shop slot; its click records the function and opens a cloned Shop panel.
		Host.Click(buttons[5]);
		Assert.Equal(DragPanelFunction.Shop, lobby.openFunction);
		Assert.Equal("UI/Lobby/Shop(Clone)", lobby.openPanel.name);
		// The unlabelled ninth slot clears both the open function and the open panel.
		Host.Click(buttons[8]);
		Assert.Equal(DragPanelFunction.None, lobby.openFunction);
		Assert.Null(lobby.openPanel);
	}

	[Fact]
	public void EachPromptButtonRunsItsOwnDelegate()
	{
		GameObject host = new GameObject("Prompt");
		UserShipNumPrompt prompt = host.AddComponent<UserShipNumPrompt>();
		prompt._leftButton = new GameObject("Left");
		prompt._rightButton = new GameObject("Right");
		prompt._leftButStr = Host.Label(host, "LeftText");
		prompt._rightButStr = Host.Label(host, "RightText");
		prompt._label = Host.Label(host, "Message");
		int left = 0;
		// The right button gets no delegate, so clicking it must neither throw nor run the left
		// one; the counter ends at 1.
		prompt.Init("Yes", () => left++, "No", null, "Take four ships?");
		Assert.Equal("Take four ships?", prompt._label.text);
		Assert.Equal("No", prompt._rightButStr.text);
		Host.Click(prompt._leftButton);
		Host.Click(prompt._rightButton);
		Assert.Equal(1, left);
	}

	[Fact]
	public void AChatScrollsTheBubbleOutAndBackWithTheMessageAndBlinksThreeTimes()
	{
		GameObject host = new GameObject("ChatMini");
		// Inactive while the tweens are wired, so the view starts only once its label and bubble
		// are set.
		host.SetActive(false);
		ChatMiniView chat = host.AddComponent<ChatMiniView>();
		chat._lbChat = Host.Label(host, "Chat");
		TweenPosition roll = chat._lbChat.gameObject.AddComponent<TweenPosition>();
		roll.duration = 0.2f;
		// When the roll tween finishes, it calls OnRollOver on the view's object.
		roll.eventReceiver = host;
		roll.callWhenFinished = "OnRollOver";
		roll.enabled = false;
		chat._chatBubble = new GameObject("Bubble").AddComponent<TweenColor>();
		chat._chatBubble.duration = 0.1f;
		chat._chatBubble.enabled = false;
		int flashes = 0;
		chat._chatBubble.onFinished += t => flashes++;
		host.SetActive(true);

		// A player's chat on channel 11. Within 0.1 s the label is more than 10 units up, and by
		// 0.3 s it shows the nickname and message. By 1.3 s it is back at zero, with six
		// colour-tween finishes.
		Game.getGame().AddChat(new sProt5400 { _channelId = 11, _playerNickName = "Ann", _message = "ahoy" });
		Engine.Run(0.1f, 0.02f, false);
		Assert.True(chat._lbChat.transform.localPosition.y > 10f);
		Engine.Run(0.2f, 0.02f, false);
		Assert.Equal("[Ann] says: ahoy", chat._lbChat.text);
		Engine.Run(1f, 0.02f, false);
		Assert.Equal(Vector3.zero, chat._lbChat.transform.localPosition);
		Assert.Equal(6, flashes);

		// A system-channel message has no nickname and is prefixed with System instead.
		Game.getGame().AddChat(new sProt5400 { _channelId = (int)EmChannelType.ECT_SYSTEM, _message = "maintenance" });
		Engine.Run(0.5f, 0.02f, false);
		Assert.Equal("[System] says: maintenance", chat._lbChat.text);
	}
}
