/*
 * Builds the entries of a popup button menu and forwards the chosen entry to UserInfo. Init fills
 * nine items: eight enabled entries with a DragPanelFunction id, a localized name and a sprite,
 * then one disabled blank. It hands them to the popup controller with PopupButtonCallback. The
 * callback turns the id string back into a DragPanelFunction and calls DragPanelClick. Init must
 * run first, because the callback uses the UserInfo it stores.
 */
using UnityEngine;

public class DragPanelManage : MonoBehaviour {

    private UserInfo _userInfo;
    public UIPopupButtonController _leftPopupButtonController;
    /// <summary>
    /// Builds the nine-slot side menu. Each _id is the string form of a DragPanelFunction value.
    /// </summary>
    public void Init(UserInfo userInfo){
        _userInfo = userInfo;
        // Array order is the order given to the controller: help, feedback, tutorial, squad rank,
        // rank, shop, squad, depot, then the blank slot.
        UIPopupButtonItem[] itemArray = new UIPopupButtonItem[9];
        int index = 0;
        // A fresh item is built for each slot; reusing one object would make every slot refer to
        // the same entry.
        UIPopupButtonItem tempItem = new UIPopupButtonItem();
        index = (int)DragPanelFunction.Help;
        // The id is the enum's integer as text, so a value of 3 becomes "3", not the member name.
        tempItem._id = index.ToString();
        tempItem._name = Localization.instance.Get("Help_Title");
        tempItem._spriteName = "Button_Help1";
        tempItem._enabled = true;
        itemArray[0]= tempItem;
        tempItem = new UIPopupButtonItem();
        index = (int)DragPanelFunction.Feedback;
        tempItem._id = index.ToString();
        tempItem._name = Localization.instance.Get("Feedback_Title");
        tempItem._spriteName = "Button_FeedBack1";
        tempItem._enabled = true;
        itemArray[1]= tempItem;
        tempItem = new UIPopupButtonItem();
        index = (int)DragPanelFunction.Tutorial;
        tempItem._id = index.ToString();
        tempItem._name = Localization.instance.Get("Toturial_Title");
        tempItem._spriteName = "Button_toturial";
        tempItem._enabled = true;
        itemArray[2]= tempItem;
        tempItem = new UIPopupButtonItem();
        index = (int)DragPanelFunction.SquadRank;
        tempItem._id = index.ToString();
        tempItem._name = Localization.instance.Get("SquadRank_Btn");
        tempItem._spriteName = "Button_SquadRank1";
        tempItem._enabled = true;
        itemArray[3]= tempItem;
        tempItem = new UIPopupButtonItem();
        index = (int)DragPanelFunction.Rank;
        tempItem._id = index.ToString();
        tempItem._name = Localization.instance.Get("Rank_Title");
        tempItem._spriteName = "Button_Rank1";
        tempItem._enabled = true;
        itemArray[4]= tempItem;
        tempItem = new UIPopupButtonItem();
        index = (int)DragPanelFunction.Shop;
        tempItem._id = index.ToString();
        tempItem._name = Localization.instance.Get("Shop_Title");
        tempItem._spriteName = "Button_ItemShop";
        tempItem._enabled = true;
        itemArray[5]= tempItem;
        tempItem = new UIPopupButtonItem();
        index = (int)DragPanelFunction.Squad;
        tempItem._id = index.ToString();
        tempItem._name = Localization.instance.Get("Squad_Title");
        tempItem._spriteName = "Button_Squad1";
        tempItem._enabled = true;
        itemArray[6]= tempItem;
        tempItem = new UIPopupButtonItem();
        index = (int)DragPanelFunction.Depot;
        tempItem._id = index.ToString();
        tempItem._name = Localization.instance.Get("Depot_Title");
        tempItem._spriteName = "Button_Treasure1";
        tempItem._enabled = true;
        itemArray[7]= tempItem;
        tempItem = new UIPopupButtonItem();
        // The ninth slot gets no id, name or sprite, only _enabled set to false.
        tempItem._enabled = false;
        itemArray[8]= tempItem;
        // This callback is the only path from a menu click to UserInfo.
        _leftPopupButtonController.Init(itemArray ,PopupButtonCallback);
    }

    /// <summary>
    /// An empty or null id is passed on as DragPanelFunction.None; any other id must parse as an
    /// int or int.Parse throws.
    /// </summary>
    private void PopupButtonCallback(string id){
        int index = (int)DragPanelFunction.None;
        if(!string.IsNullOrEmpty(id))
            index = int.Parse(id);
        // _userInfo is null until Init runs.
        _userInfo.DragPanelClick((DragPanelFunction)index);
    }

}
