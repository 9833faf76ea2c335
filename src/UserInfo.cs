using UnityEngine;

// The lobby: it opens the payment chooser and the card form for an offer, pays through the billing
// service and shows the answer, and opens the panel of a side menu function.
public class UserInfo : MonoBehaviour
{
	public DragPanelFunction openFunction = DragPanelFunction.None;
	public GameObject openPanel;

	public void BuyProduct(ChargeItem item)
	{
		PayChoose choose = NGUITools.AddChild(gameObject, (GameObject)Resources.Load("UI/Pay/PayChoose")).GetComponent<PayChoose>();
		choose.init(ChooseSZF, ChooseZFB, item._chargeId);
	}

	private void ChooseZFB(string chargeId)
	{
		ShowPayResult(Billing.PayAlipay(chargeId));
	}

	private void ChooseSZF(string chargeId)
	{
		PaySZF szf = NGUITools.AddChild(gameObject, (GameObject)Resources.Load("UI/Pay/PaySZF")).GetComponent<PaySZF>();
		szf.init(Game.getGame().GetChargeItem(chargeId)._price, SZF, chargeId);
	}

	private void SZF(string cardMessage)
	{
		ShowPayResult(Billing.PayCard(cardMessage));
	}

	private void ShowPayResult(bool paid)
	{
		string result = Localization.instance.Get(paid ? "NoticeResult_Success" : "NoticeResult_Fail");
		WSMessageBox.DoModal(null, -1, Localization.instance.Get("Login_1005"), result, Localization.instance.Get("Sure"), null, false);
	}

	public void DragPanelClick(DragPanelFunction function)
	{
		openFunction = function;
		if (openPanel != null)
			Destroy(openPanel);
		openPanel = null;
		if (function != DragPanelFunction.None)
			openPanel = NGUITools.AddChild(gameObject, (GameObject)Resources.Load("UI/Lobby/" + function));
	}
}
