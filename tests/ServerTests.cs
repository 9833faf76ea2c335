/*
 * Runs the client's server-facing features against a GameServer on a free loopback port: the JSON
 * messages that fill Game's info objects and run registered handlers, team and practice invites,
 * renaming, match confirmation and voice upload. Connect points the Server text asset at the test
 * server and waits for the client to connect; Next and NothingSent step frames while checking the
 * lines the server receives. Each test builds its UI from bare objects and prefabs, drives it with
 * clicks or server messages, and checks the JSON the client sends back and what the screen shows.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The jobs that talk to the game server, through the stand-in server on a free loopback port: invites,
// rename, match confirmation and voice messages, and the message handling they rest on.
public class ServerTests : IDisposable
{
	/// <summary>
	/// The per-test server, disposed with the test; the voice test uses a shared one instead.
	/// </summary>
	GameServer server;

	public ServerTests()
	{
		Engine.Reset();
		Game game = Game.getGame();
		game.inTeam = false;
		game.inGame = false;
		game.playid = 2;
		game.ChatList.Clear();
		// Game is shared between tests, so team, game and player state and both message lists are
		// reset here.
		game.errorMsgList.Clear();
	}

	public void Dispose()
	{
		Engine.Reset();
		if (server != null) server.Dispose();
	}

	// The login's part: the game connects to the server that the Server text asset names.
	void Connect(GameServer to)
	{
		// The asset holds the host and the port, separated by a space.
		Resources.Put("Server", new TextAsset("127.0.0.1 " + to.GamePort));
		Game.getGame().getRequest();
		// StepUntil returns whether the condition came true, so a client that never connects fails
		// here.
		Assert.True(Host.StepUntil(() => to.ClientCount == 1));
	}

	void Connect()
	{
		server = new GameServer(0, 0);
		Connect(server);
	}

	// Frames run while the server waits for the next line.
	static string Next(GameServer from)
	{
		string line = null;
		// TryTake removes the line, so Next reads each line only once.
		Assert.True(Host.StepUntil(() => from.Received.TryTake(out line)), "the server got nothing");
		return line;
	}

	static void NothingSent(GameServer from)
	{
		// 0.3 s of frames is the time the client is given to send something it should not.
		Engine.Run(0.3f, 0.01f, true);
		string line;
		Assert.False(from.Received.TryTake(out line), "the server got " + line);
	}

	[Fact]
	public void MessagesFillTheirInfoRunTheirHandlersAndAFailedConnectionIsOnlyLogged()
	{
		// Port 1 is not expected to be listening: sending on that connection must only log, and
		// the reset clears it before the real connect.
		Resources.Put("Server", new TextAsset("127.0.0.1 1"));
		JConnection dead = Game.getGame().getRequest();
		dead.SendGet(new JSONObject(JSONObject.Type.OBJECT), null);
		Engine.Reset();

		Connect();
		int heard = 0;
		OnEventWithNoArgs handler = () => heard++;
		Game.getGame().setDelegate(5891, handler);
		server.Send("{\"cmd\":5891,\"shipList\":[{\"playerId\":7,\"state\":1}],\"submarineList\":[]}");
		// The 5891 message both fills info5891 and runs the handler registered for it.
		Assert.True(Host.StepUntil(() => heard == 1));
		Assert.Equal(7, Game.getGame().info5891._shipList[0]._playerId);
		Assert.Equal(1, Game.getGame().info5891._shipList[0]._state);
		// After cancelDelegate the next 5891 still fills info5891 but no longer counts; the chat
		// message 5400 is sent first, so by the time the empty list arrives it is expected to be
		// in ChatList.
		Game.getGame().cancelDelegate(5891, handler);
		server.Send("{\"cmd\":5400,\"channelId\":1,\"message\":\"storm\"}");
		server.Send("{\"cmd\":5891,\"shipList\":[],\"submarineList\":[]}");
		Assert.True(Host.StepUntil(() => Game.getGame().info5891._shipList.Count == 0));
		Assert.Equal(1, heard);
		Assert.Equal("storm", Game.getGame().ChatList[0]._message);
	}

	NotificationView Invites()
	{
		GameObject view = new GameObject("NotifyView");
		NotifyView notify = view.AddComponent<NotifyView>();
		notify.titleLabel = Host.Label(view, "Title");
		notify.tipLabel = Host.Label(view, "Tip");
		notify.sureLabel = Host.Label(Host.Button(view, "ok"), "Label");
		notify.cancelLabel = Host.Label(Host.Button(view, "cancel"), "Label");
		notify.tweenPos = view.AddComponent<TweenPosition>();
		notify.tweenPos.enabled = false;
		// The tip fades through this TweenColor to alpha 0, which Notices uses to tell shown
		// notices from faded ones.
		TweenColor fade = notify.tipLabel.gameObject.AddComponent<TweenColor>();
		fade.to = new Color(1f, 1f, 1f, 0f);
		fade.enabled = false;
		Resources.Put("UI/Notification/NotifyView", view);
		GameObject cell = new GameObject("NotifyCell");
		NotifyCell notifyCell = cell.AddComponent<NotifyCell>();
		notifyCell.tipLabel = Host.Label(cell, "Tip");
		notifyCell.sureLabel = Host.Label(Host.Button(cell, "ok"), "Label");
		notifyCell.cancelLabel = Host.Label(Host.Button(cell, "cancel"), "Label");
		Resources.Put("UI/Notification/NotifyCell", cell);

		GameObject host = new GameObject("Notification");
		// The host is inactive until its fields are set, so NotificationView starts with them in
		// place.
		host.SetActive(false);
		NotificationView notification = host.AddComponent<NotificationView>();
		notification.notifyViewContainer = new GameObject("Container");
		GameObject list = new GameObject("List");
		notification.notifyTable = list.AddComponent<OWTableView>();
		notification.notifyTable.table = new GameObject("Table").AddComponent<UITable>();
		notification.notifyTable.dragPanel = list.AddComponent<UIDraggablePanel>();
		host.SetActive(true);
		return notification;
	}

	// The notices on screen: those not faded out.
	static NotifyView[] Notices()
	{
		return Array.FindAll(Host.All<NotifyView>(), v => v.tipLabel.color.a > 0f);
	}

	[Fact]
	public void InvitesPopUpAndTheAnswerGoesToTheServer()
	{
		Connect();
		NotificationView notification = Invites();
		List<bool> agreed = new List<bool>();
		notification.agreeInvitingEvent += b => agreed.Add(b);

		// Two invites of each kind wait, and the older one is answered.
		server.Send("{\"cmd\":5809,\"playerId\":7,\"teamId\":3,\"nickName\":\"Ann\"}");
		// Team invites (5809) each pop up a notice; answering the older one sends 5808 with its
		// player and team and sure 1, and leaves one cell in the list.
		Assert.True(Host.StepUntil(() => Notices().Length == 1));
		server.Send("{\"cmd\":5809,\"playerId\":9,\"teamId\":5,\"nickName\":\"Cy\"}");
		Assert.True(Host.StepUntil(() => Notices().Length == 2));
		NotifyView notice = Array.Find(Notices(), n => n.tipLabel.text == "Ann invite you to join his team.\n Agree?");
		Host.Click(notice.sureLabel.transform.parent.gameObject);
		Assert.Equal("{\"cmd\":5808,\"playerId\":7,\"teamId\":3,\"sure\":1}", Next(server));
		Assert.Single(notification.notifyTable.getCells());
		// A 5812 reply raises agreeInvitingEvent with false; the 5840 reply below raises it with
		// true.
		server.Send("{\"cmd\":5812}");
		Assert.True(Host.StepUntil(() => agreed.Count == 1));
		Assert.False(agreed[0]);

		server.Send("{\"cmd\":5839,\"playerId\":8,\"teamId\":4,\"nickName\":\"Bo\"}");
		Assert.True(Host.StepUntil(() => notification.notifyTable.getCells().Count == 2));
		server.Send("{\"cmd\":5839,\"playerId\":10,\"teamId\":6,\"nickName\":\"Di\"}");
		Assert.True(Host.StepUntil(() => notification.notifyTable.getCells().Count == 3));
		Assert.Contains(Notices(), n => n.tipLabel.text == "Bo invite you to join his practise game.\n Agree?");
		// Cell 1 is the practice invite from player 8; cancelling it sends 5836 with the team id
		// as roomId and sure 0.
		Host.Click(((NotifyCell)notification.notifyTable.getCells()[1]).cancelLabel.transform.parent.gameObject);
		Assert.Equal("{\"cmd\":5836,\"playerId\":8,\"roomId\":4,\"sure\":0}", Next(server));
		server.Send("{\"cmd\":5840}");
		Assert.True(Host.StepUntil(() => agreed.Count == 2));
		Assert.True(agreed[1]);
	}

	[Fact]
	public void ATeamMemberGetsNoNoticeAFourthFadesTheOldestAndANoticeFadesByItself()
	{
		Connect();
		NotificationView notification = Invites();
		// This list has a scroll bar and no drag panel.
		notification.notifyTable.dragPanel = null;
		UIScrollBar bar = new GameObject("Bar").AddComponent<UIScrollBar>();
		bar.transform.parent = notification.notifyTable.transform;
		// While the player is in a team, an invite makes no notice.
		Game.getGame().inTeam = true;
		server.Send("{\"cmd\":5809,\"playerId\":7,\"teamId\":3,\"nickName\":\"Ann\"}");
		Engine.Run(0.3f, 0.01f, true);
		Assert.Empty(Host.All<NotifyView>());
		Game.getGame().inTeam = false;

		for (int i = 0; i < 4; i++)
		{
			server.Send("{\"cmd\":5809,\"playerId\":7,\"teamId\":" + i + ",\"nickName\":\"P" + i + "\"}");
			int count = i + 1;
			Assert.True(Host.StepUntil(() => notification.notifyTable.getCells().Count == count));
		}
		Engine.Run(0.6f, 0.01f, true);
		// With four cells the scroll bar is expected at its end, and only three notices stay
		// shown, the oldest (P0) having faded.
		Assert.Equal(1f, bar.scrollValue);
		NotifyView[] live = Notices();
		Assert.Equal(3, live.Length);
		Assert.DoesNotContain(live, v => v.tipLabel.text.StartsWith("P0 "));
		// The wait is in real time: after 4 s the three notices are still shown, and they fade on
		// their own afterwards.
		System.Threading.Thread.Sleep(4000);
		Engine.Step(0.01f);
		Assert.Equal(3, Notices().Length);
		Assert.True(Host.StepUntil(() => Notices().Length == 0));
	}

	RenameNickName Rename(bool hasItem)
	{
		Game game = Game.getGame();
		// Item 101 in the item list is what makes the dialog offer renaming instead of buying; the
		// one goods entry gives the 50-diamond price and goods id 1.
		game._wsPlayerInfo._nickName = "Old";
		game._wsPlayerInfo._itemList = new List<WSItemInfo>();
		if (hasItem) game._wsPlayerInfo._itemList.Add(new WSItemInfo { _itemId = 101 });
		game.goods = new List<GoodsInfo> { new GoodsInfo { _goodsId = 1, _price = 50 } };
		GameObject host = new GameObject("Rename");
		host.SetActive(false);
		RenameNickName rename = host.AddComponent<RenameNickName>();
		rename._lbOldName = Host.Label(host, "Old");
		rename._inputNewName = new GameObject("Input").AddComponent<UIInput>();
		rename._inputNewName.label = Host.Label(rename._inputNewName.gameObject, "Typed");
		rename._btConfirm = new GameObject("Confirm").AddComponent<UIImageButton>();
		Host.Label(rename._btConfirm.gameObject, "ConfirmText");
		rename._btCancel = new GameObject("CancelButton").AddComponent<UIImageButton>();
		rename._btCancel.gameObject.AddComponent<UIButtonTween>();
		rename._view = new GameObject("View");
		host.SetActive(true);
		Engine.Step(0.02f);
		return rename;
	}

	static WSMessageBox Box() { return Assert.Single(Host.All<WSMessageBox>()); }

	[Fact]
	public void WithTheRenameItemAValidNameIsSentAndTheReplyClosesTheDialog()
	{
		Connect();
		RenameNickName rename = Rename(true);
		Assert.Equal("Old", rename._lbOldName.text);
		Assert.Equal("Rename", rename._btConfirm.GetComponentInChildren<UILabel>().text);
		// A name with a space is refused with a message box and nothing is sent; the box's first
		// button is then clicked and 3.1 s pass before the next attempt.
		rename._inputNewName.text = "a b";
		Host.Click(rename._btConfirm.gameObject);
		Assert.Equal("That name is not valid.", Box().messageLabel.text);
		NothingSent(server);
		Host.Click(Box().buttons[0]);
		Engine.Run(3.1f, 0.1f, false);

		rename._inputNewName.text = " Captain ";
		Host.Click(rename._btConfirm.gameObject);
		// Spaces around the name are trimmed before sending, and the owned item's id goes as
		// propId.
		Assert.Equal("{\"cmd\":5205,\"nickName\":\"Captain\",\"propId\":101}", Next(server));
		server.Send("{\"cmd\":5205}");
		// !rename uses Unity's destroyed-object check, so this waits for the dialog to be
		// destroyed after the reply; its view is then scaled to 0 in x.
		Assert.True(Host.StepUntil(() => !rename));
		Assert.Equal(0f, rename._view.transform.localScale.x, 2);
	}

	[Fact]
	public void WithoutTheItemTheBuyPromptBuysAndTheResultDecides()
	{
		Connect();
		RenameNickName rename = Rename(false);
		Assert.Equal("Buy", rename._btConfirm.GetComponentInChildren<UILabel>().text);
		rename._inputNewName.text = "Captain";
		Host.Click(rename._btConfirm.gameObject);
		Assert.Equal("Renaming needs a rename card for 50 diamonds. Buy one?", Box().messageLabel.text);
		Host.Click(Box().buttons[0]);
		// The buy prompt's first button sends a purchase of goods 1; result 0 then sends the
		// rename with item 101.
		Assert.Equal("{\"cmd\":6002,\"goodsId\":1,\"count\":1,\"type\":0}", Next(server));
		Engine.Step(0.02f);
		server.Send("{\"cmd\":6002,\"result\":0}");
		Assert.Equal("{\"cmd\":5205,\"nickName\":\"Captain\",\"propId\":101}", Next(server));
		// Result 1 asks to top up and result 2 reports a failure; either way the rename dialog is
		// destroyed.
		server.Send("{\"cmd\":6002,\"result\":1}");
		Assert.True(Host.StepUntil(() => Host.All<WSMessageBox>().Length == 1));
		Assert.Equal("Not enough diamonds. Top up now?", Box().messageLabel.text);
		Host.Click(Box().buttons[0]);
		Engine.Step(0.02f);
		Assert.False(rename);

		rename = Rename(false);
		server.Send("{\"cmd\":6002,\"result\":2}");
		Assert.True(Host.StepUntil(() => Host.All<WSMessageBox>().Length == 1));
		Assert.Equal("The operation failed.", Box().messageLabel.text);
		Engine.Step(0.02f);
		Assert.False(rename);
	}

	[Fact]
	public void TheMatchConfirmationLightsTheConfirmedAndCountsDown()
	{
		Connect();
		GameObject card = new GameObject("Card");
		ConfirmVSCard cardView = card.AddComponent<ConfirmVSCard>();
		cardView.playerLabel = Host.Label(card, "Player");
		cardView.cardSprite = card.AddComponent<UISprite>();
		Resources.Put("Prefabs/ConfirmVSCard", card);
		server.Send("{\"cmd\":5890,\"timeLeft\":15999,\"warShipList\":[{\"playerId\":1},{\"playerId\":2}],\"submarineList\":[{\"playerId\":3}]}");
		// The test waits for info5890 before activating ConfirmVS, which then sends its confirm
		// and builds its cards.
		Assert.True(Host.StepUntil(() => Game.getGame().info5890 != null && Game.getGame().info5890._timeLeft == 15999));

		GameObject host = new GameObject("ConfirmVS");
		host.SetActive(false);
		ConfirmVS confirm = host.AddComponent<ConfirmVS>();
		confirm._lbTime = Host.Label(host, "Time");
		confirm._line0 = new GameObject[] { new GameObject("A0"), new GameObject("A1") };
		confirm._line1 = new GameObject[] { new GameObject("B0"), new GameObject("B1") };
		host.SetActive(true);
		Engine.Step(0.02f);
		Assert.Equal("{\"cmd\":5891,\"confirm\":1}", Next(server));
		ConfirmVSCard own = confirm._line0[0].GetComponentInChildren<ConfirmVSCard>();
		ConfirmVSCard mate = confirm._line0[1].GetComponentInChildren<ConfirmVSCard>();
		ConfirmVSCard enemy = confirm._line1[0].GetComponentInChildren<ConfirmVSCard>();
		// The own card, player 2 as in playid, is white; the team mate and the enemy start dimmed
		// to 0.3.
		Assert.Equal("2", own.playerLabel.text);
		Assert.Equal(Color.white, own.cardSprite.color);
		Assert.Equal(0.3f, mate.cardSprite.color.r, 3);
		Assert.Equal(0.3f, enemy.cardSprite.color.r, 3);
		// 15999 ms shows as 15, and one second later as 14.
		Assert.Equal("15", confirm._lbTime.text);
		Engine.Run(1f, 0.1f, false);
		Assert.Equal("14", confirm._lbTime.text);

		server.Send("{\"cmd\":5891,\"shipList\":[{\"playerId\":1,\"state\":1}],\"submarineList\":[{\"playerId\":3,\"state\":0}]}");
		// Player 1 confirming lights the mate's card fully; the enemy's state 0 leaves it dimmed.
		Assert.True(Host.StepUntil(() => mate.cardSprite.color.r == 1f));
		Assert.Equal(0.3f, enemy.cardSprite.color.r, 3);

		server.Send("{\"cmd\":5892,\"result\":0,\"timeLeft\":5000}");
		// A 5892 with result 0 resets the countdown to 5 s, and a result of 1 closes the dialog.
		Assert.True(Host.StepUntil(() => confirm._lbTime.text == "5"));
		Assert.Equal("3", enemy.playerLabel.text);
		Engine.Run(2f, 0.1f, false);
		Assert.Equal("3", confirm._lbTime.text);
		server.Send("{\"cmd\":5892,\"result\":1,\"timeLeft\":0}");
		Assert.True(Host.StepUntil(() => !confirm));
	}

	/// <summary>
	/// Built once and kept for every test in the run; Dispose does not close it.
	/// </summary>
	static GameServer voiceServer;

	// One server takes the voice uploads for the whole run, since http_proxy is read once.
	static GameServer VoiceServer()
	{
		if (voiceServer == null)
		{
			voiceServer = new GameServer(0, 0);
			Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + voiceServer.HttpPort);
		}
		return voiceServer;
	}

	VoiceRecordComponent Recorder()
	{
		GameObject host = new GameObject("Voice");
		host.SetActive(false);
		ChatView chat = host.AddComponent<ChatView>();
		chat.recordButton = new GameObject("Record");
		chat.recordBar = new GameObject("Bar").transform;
		chat.recordBar.gameObject.AddComponent<UISlicedSprite>();
		chat.barWidth = 300f;
		VoiceRecordComponent voice = host.AddComponent<VoiceRecordComponent>();
		voice.voiceProgress = new GameObject("Progress").AddComponent<UISlider>();
		host.SetActive(true);
		Engine.Step(0.02f);
		return voice;
	}

	static void Record(VoiceRecordComponent voice, float seconds)
	{
		// Pressing and releasing the record button by message brackets a recording of the given
		// length in engine time.
		voice.GetComponent<ChatView>().recordButton.SendMessage("OnPress", true);
		Engine.Run(seconds, 0.1f, false);
		voice.GetComponent<ChatView>().recordButton.SendMessage("OnPress", false);
	}

	[Fact]
	public void AVoiceMessageIsZippedUploadedAndAnnounced()
	{
		GameServer voices = VoiceServer();
		string stale;
		// Lines left on the shared server by earlier tests are drained first.
		while (voices.Received.TryTake(out stale)) { }
		Connect(voices);
		Game game = Game.getGame();
		game.playid = 5;
		game.info5200 = new sProt5200 { _headImageId = 4 };
		AudioTool.channelId = 11;
		AudioTool.targetId = 9;
		AudioTool._targetNickName = "Cy";
		VoiceRecordComponent voice = Recorder();

		Record(voice, 0.5f);
		Engine.Run(0.3f, 0.1f, false);
		// A 0.5 s recording is too short to send anything.
		NothingSent(voices);

		Record(voice, 2f);
		// A 2 s recording resets the progress bar to 0 and sends 5409 with the channel, the length
		// as text and the target.
		Assert.Equal(0f, voice.voiceProgress.sliderValue);
		string sent = Next(voices);
		Assert.StartsWith("{\"cmd\":5409,\"channelId\":11,\"len\":\"2.0\",\"voice\":\"http://chat.example:8080/voice/", sent);
		Assert.EndsWith(",\"targetId\":9}", sent);
		sProt5400 chat = game.ChatList[game.ChatList.Count - 1];
		Assert.Equal(2f, chat._voicePeriod);
		Assert.Equal("Cy", chat.TargetPlayerNickName);
		Assert.Equal(4, chat._headImageId);
		byte[] zip = voices.File(chat._voiceURL);
		// The upload starts with the two-byte ZIP signature, and the uploader is given as the
		// player id 5.
		Assert.Equal((byte)'P', zip[0]);
		Assert.Equal((byte)'K', zip[1]);
		string uploader;
		Assert.True(voices.Uploaders.TryDequeue(out uploader));
		Assert.Equal("5", uploader);

		game.inGame = true;
		game.info5890 = new sProt5890();
		game.info5890._warShipList.Add(new sProt5890Item { _playerId = 5 });
		game.info5890._submarineList.Add(new sProt5890Item { _playerId = 9 });
		// In a battle the target, player 9, is on the submarine side while the player is a war
		// ship, so nothing is sent and an error is listed.
		Record(voice, 2f);
		NothingSent(voices);
		Assert.Equal("You can't speak to the enemy.", game.errorMsgList[0]);
	}
}
