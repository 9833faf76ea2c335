/*
 * Shows the player's diamond count and a table of charge offers taken from Game's chargeList. The
 * table calls back numberOfCellInTableView and configCellAtIndex to build one ChargeCell per
 * offer. A cell's purchase callback routes its charge id through setBuyIndex to
 * UserInfo.BuyProduct. initChargeView must run before any purchase, since it stores the UserInfo.
 * Awake must load the cell prefab before the table builds its cells.
 */
using UnityEngine;

public class ChargeView : UIViewBase, OWTableViewDelegate {
    public OWTableView chargeTable;//列表
    public UILabel dimondNum;//多少钻石
    public UILabel _waiting;
    private int currentIndex;        
    private GameObject chargeCellPrefab;
    private UserInfo _userInfo;

    public event OnEventWithNoArgs closeEvent;

	void Awake()
	{
		// Loaded once here; configCellAtIndex instantiates every cell from this prefab.
		chargeCellPrefab = (GameObject)Resources.Load("UI/TableViewCells/ChargeCell");
		chargeTable.setDelegate(this);
	}

	public void Show()
	{
		dimondNum.text = Game.getGame()._wsPlayerInfo._diamond.ToString();
	}

    public void UpdateView()
	{
		chargeTable.reloadData();//list reload
		// The waiting label stays visible while the list is empty; nothing in this class shows it
		// again once hidden.
		if (Game.getGame().chargeList.Count > 0) {
			NGUITools.SetActive(_waiting.gameObject, false);
		}
		dimondNum.text = Game.getGame()._wsPlayerInfo._diamond.ToString();//更新钻石数
	}


	public void initChargeView(UserInfo userInfo) {
		_userInfo = userInfo;
		transform.localPosition = new Vector3(0, 0, -600);
		chargeTable.reloadData();
		if (Game.getGame().chargeList.Count > 0) {
			NGUITools.SetActive(_waiting.gameObject, false);
		}
		Show();
	}

	//当子物体初始化完成以后，设置来源event
	private void setBuyIndex(string rel) {
		// rel is the charge id handed to the cell in configCellAtIndex; when no item comes back,
		// nothing is bought.
		ChargeItem item = Game.getGame().GetChargeItem(rel);

		if (item != null) {
			// _userInfo is set only by initChargeView, so a purchase before that call has no
			// UserInfo to use.
			_userInfo.BuyProduct(item);
		}
	}

	private void close() {
		if (closeEvent != null) {
			closeEvent();
		}
	}

	private void destroy()
	{
		Destroy(this.gameObject);
	}

    /* TableView Creation */
    public int numberOfCellInTableView(UITable table) {
		// A null list counts as zero cells.
		if (Game.getGame().chargeList == null) {
			return 0;
		}
        return Game.getGame().chargeList.Count;
    }

    public OWTableViewCell configCellAtIndex(UITable table, int index) {
        ChargeCell cell = NGUITools.AddChild(table.gameObject, chargeCellPrefab).GetComponent<ChargeCell>();
        // An index at or past the list's count still returns a cell, parented under the table but
        // never initialised.
        if (index < Game.getGame().chargeList.Count) {
            ChargeItem item = Game.getGame().chargeList[index];
            // Each cell's bonus percent is measured against the first offer's price per diamond.
            float pricePerDiamond = 0;
            if (Game.getGame().chargeList[0]._diamondCount != 0) {
                // _price is a float, so the rate keeps its fraction: a price of 6 for 60 diamonds
                // gives 0.1. A zero diamond count leaves it at 0.
                pricePerDiamond = Game.getGame().chargeList[0]._price / Game.getGame().chargeList[0]._diamondCount;
            }
            // The bonus argument is the offer's worth at the first offer's rate minus its price:
            // at a rate of 0.1, an offer of 330 diamonds for 30 gives 33 - 30 = 3, passed with
            // price 30 to countPercent.
            cell.initChargeCell(item._chargeId, setBuyIndex, item._promotions, item._diamondCount, UsefulMath.countPercent((pricePerDiamond * item._diamondCount - item._price), item._price), item._price, item._imgId, item._priceLocale);
        }
        return cell;
    }
}
