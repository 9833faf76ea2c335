using UnityEngine;

// A diamond offer in the top-up list: its labels, and a buy button that calls back with the charge id.
public class ChargeCell : OWTableViewCell
{
	public UILabel diamondLabel;
	public UILabel priceLabel;
	public UILabel percentLabel;
	public UILabel promotionsLabel;
	public UISprite icon;
	public GameObject buyButton;

	private string _chargeId;
	private OnEventWithStr _onBuy;

	public void initChargeCell(string chargeId, OnEventWithStr onBuy, string promotions, int diamondCount, int percent, float price, int imgId, string priceLocale)
	{
		_chargeId = chargeId;
		_onBuy = onBuy;
		diamondLabel.text = diamondCount.ToString();
		priceLabel.text = priceLocale;
		percentLabel.text = percent > 0 ? "+" + percent + "%" : "";
		promotionsLabel.text = promotions;
		icon.spriteName = "Charge_" + imgId;
		UIButtonMessage message = buyButton.AddComponent<UIButtonMessage>();
		message.target = gameObject;
		message.functionName = "OnBuy";
	}

	void OnBuy()
	{
		if (_onBuy != null)
			_onBuy(_chargeId);
	}
}
