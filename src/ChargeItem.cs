// A diamond offer of the top-up list.
public class ChargeItem
{
	public string _chargeId;
	public string _promotions;
	public int _diamondCount;
	public float _price;
	public int _imgId;
	public string _priceLocale;
}
