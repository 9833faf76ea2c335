// Goods of the shop: their price in diamonds.
public class GoodsInfo
{
	public int _goodsId;
	public int _price;
}
