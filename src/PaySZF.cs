/*
 * A card payment form that shows the price and passes the card id, password and charge id to a
 * callback as one string.
 */
using UnityEngine;

public class PaySZF : MonoBehaviour
{
	public UILabel paymentText;
	public UIInput cardId;
	public UIInput cardPassword;
	
	
	public OnEventWithStr _buy;
	private string _chargeId;
	
	public void init(float productPrice, OnEventWithStr buy, string chargeId)
	{
		paymentText.text = string.Format(Localization.instance.Get("PayCN_PayMoney"), productPrice.ToString());
		_buy = buy;
		_chargeId = chargeId;
		transform.localPosition = new Vector3(0, 0, -650);
	}
	
	void buy()
	{
		// Nothing happens while either field is empty. For example, card 123, password abc and
		// charge 7 give "123@abc,7".
		if(_buy != null && cardId.text != string.Empty && cardPassword.text != string.Empty)
		{
			string message = cardId.text + "@" + cardPassword.text + "," + _chargeId;
			_buy(message);
			Destroy(this.gameObject);
		}
	}
	
	void close()
	{
		Destroy(this.gameObject);
	}
}
