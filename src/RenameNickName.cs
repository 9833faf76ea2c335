/*
 * Dialog for changing the player's nickname, either with a rename item already held or by first
 * buying one with diamonds. Start shows the current name, checks the item list for _propId, labels
 * the confirm button and wires both buttons. OnConfirm validates the name, then sends command 5205
 * directly or asks to buy goods _goodsId. The buy sends 6002, and a successful 6002 reply sends
 * 5205. The 5205 reply shrinks and destroys the dialog. Both reply handlers are registered with
 * Game only while the component is enabled.
 */
using UnityEngine;
using System.Collections;

public class RenameNickName : MonoBehaviour {
    private const int _goodsId = 1; //商品ID	
    private const int _propId = 101;  //道具ID	

    public UILabel _lbOldName; //旧昵称
    public UIInput _inputNewName; //新昵称
    public UIImageButton _btConfirm;
    public UIImageButton _btCancel;
    public GameObject _view;

    private bool _hasItem = false;    //是否拥有改名道具
    private bool _confirming = false;

    // Use this for initialization
    void Start() {
        transform.localPosition = new Vector3(0, 0, -2000);
        _lbOldName.text = Game.getGame()._wsPlayerInfo._nickName;

        _hasItem = false;
        // The scan stops at the first match; an empty list leaves _hasItem false, so the buy path
        // is taken.
        foreach (WSItemInfo i in Game.getGame()._wsPlayerInfo._itemList) {
            if (i._itemId == _propId) {
                _hasItem = true;
                break;
            }
        }
        string key = _hasItem ? "PlayerInf_ModifyNickNameYes" : "PlayerInf_ModifyNickNameBuy";

        _btConfirm.GetComponentInChildren<UILabel>().text = Localization.instance.Get(key);

        // The runtime-added UIButtonMessage calls OnConfirm on this object by name, so renaming
        // OnConfirm breaks the click.
        UIButtonMessage bm = _btConfirm.gameObject.AddComponent<UIButtonMessage>();
        bm.trigger = UIButtonMessage.Trigger.OnClick;
        bm.target = gameObject;
        bm.functionName = "OnConfirm";

        // The cancel button's tween calls OnCancel by name when it finishes, so the dialog is
        // destroyed only after the tween.
        UIButtonTween bt = _btCancel.GetComponent<UIButtonTween>();
        bt.callWhenFinished = "OnCancel";
        bt.eventReceiver = gameObject;
    }

    void OnEnable() {
        // Registration follows enable and disable, so a disabled or destroyed dialog gets no
        // replies for 5205 or 6002.
        Game.getGame().setDelegate(5205, callBack5205);
        Game.getGame().setDelegate(6002, callBack6002);
    }

    void OnDisable() {
        Game.getGame().cancelDelegate(5205, callBack5205);
        Game.getGame().cancelDelegate(6002, callBack6002);
    }

    private void OnConfirm() {
        // The lock is set before validation, so even an invalid name blocks further clicks until
        // ReleaseConfirm clears it 3 seconds later.
        if (_confirming) {
            return;
        }
        _confirming = true;
        StartCoroutine(ReleaseConfirm());
        string nickName = _inputNewName.label.text.Trim();
        // Either check failing shows the invalid-name box and stops before any request.
        if (!UsefulMath.VerifyName(nickName, 1, 16) 
            || !UsefulMath.WordsLen(nickName, 4, 16)) {
            WSMessageBox.DoModal(null, -1, Localization.instance.Get("Login_1005"), Localization.instance.Get("PlayerInf_ModifyNickInValid"), Localization.instance.Get("Sure"), null, false);
            return;
        }
        if (_hasItem) {
            send5205();
        } else {
            string buyTip = Localization.instance.Get("PlayerInf_ModifyNickBuyTip");
            string diamond = Localization.instance.Get("PlayerInf_Dimond");
            // The price of goods 1 and the localized diamond word are format arguments 0 and 1.
            buyTip = string.Format(buyTip, Game.getGame().getGoodsInfo(1)._price, diamond);
            WSMessageBox.DoModal(NotifyBuyDelegate, -1, Localization.instance.Get("Login_1005"), buyTip, Localization.instance.Get("Sure"), Localization.instance.Get("Cancel"), false);
        }
    }

    private void OnCancel() {
        Destroy(gameObject);
    }

    //Send and Receive
    private void send5205() {
        JSONObject obj = new JSONObject(JSONObject.Type.OBJECT);
        obj.AddField("cmd", 5205);
        // The name is re-read from the input when the request is built, including after a purchase
        // reply.
        obj.AddField("nickName", _inputNewName.label.text.Trim());
        obj.AddField("propId", _propId);
        Game.getGame().getRequest().SendGet(obj, null);
    }
    private void callBack5205() {        
        // The view shrinks to zero over 0.3 s, and destruction waits 0.5 s so the tween finishes
        // first.
        TweenScale.Begin(_view, 0.3f, new Vector3(0, 0, 1));
        Destroy(gameObject, 0.5f);
    }

    private void NotifyBuyDelegate(int userData, int btIndex) {
        // Index 0 is the "Sure" button; any other index closes the dialog.
        if (btIndex == 0) {
            send6002();
        } else {
            Destroy(gameObject);
        }
    }

    private void send6002() {
        JSONObject obj = new JSONObject(JSONObject.Type.OBJECT);
        obj.AddField("cmd", 6002);
        obj.AddField("goodsId", _goodsId);
        obj.AddField("count", 1);
        obj.AddField("type", 0);
        Game.getGame().getRequest().SendGet(obj, null);
    }

    private void callBack6002() {
        sProt6002 info = Game.getGame().info6002;
        // Result 0 goes straight to using the item, 1 shows a notice whose button only closes the
        // dialog, and any other value shows a failure and closes at once.
        if (info._result == 0) {
            Debug.Log("Buy item successfuly, then use it");
            send5205();
        } else if (info._result == 1) {
            string explain = Localization.instance.Get("PlayerInf_ModifyNickNamePay");
            WSMessageBox.DoModal(NotifyChargeDelegate, -1, Localization.instance.Get("Login_1005"), explain, Localization.instance.Get("Sure"), null, false);
        } else {
            WSMessageBox.DoModal(null, -1, Localization.instance.Get("Login_1005"), Localization.instance.Get("NoticeResult_Fail"), Localization.instance.Get("Sure"), null, false);
            Destroy(gameObject);
        }
    }

    private void NotifyChargeDelegate(int userData, int btIndex) {
        Destroy(gameObject);
    }

    private IEnumerator ReleaseConfirm() {
        yield return new WaitForSeconds(3.0f);
        _confirming = false;
    }
}
