/*
 * Shows the newest chat message in a small label that rolls out and back in. When Game raises
 * updateChatEvent, OnMessageArrive takes the last ChatList entry and, if idle, tweens the label 70
 * units up. Successive OnRollOver calls step _rollState from 1 to 2 to 0. The 1-to-2 step swaps in
 * the new text, brings the label up from 70 below, and may start a six-play colour blink on the
 * bubble. OnEnable and OnDisable add and remove both handlers.
 */
using UnityEngine;


//=============================
// 聊天话框缩略图控制器
//=============================
public class ChatMiniView : MonoBehaviour {

    public UILabel _lbChat;	//聊天内容
    public TweenColor _chatBubble;

    private sProt5400 _msg;
    private int _rollState = 0;	//聊天框滚动状态
    private Vector3 _initPos;
    private int _blinkCount = 0;//闪烁计数器
    private bool _canBlink = true;	//大气泡放大过程中闪烁的解决方案

	// Use this for initialization
	void Awake () {
        // Starting position, the base for both tween legs.
        _initPos = _lbChat.transform.localPosition;
	}

    private void OnMessageArrive() {
        System.Collections.Generic.List<sProt5400> chatList = Game.getGame().ChatList;
        if (chatList != null&&chatList.Count>0) {
            // Only the newest entry is kept; a message arriving mid-roll replaces _msg without
            // restarting the tween, so the later text is what appears.
            _msg = chatList[chatList.Count-1];
            // State 0 is idle, 1 the label moving out, 2 moving back in.
            if (_rollState == 0) {
                _rollState = 1;	//滚动方向：下降
                TweenPosition tp = _lbChat.GetComponent<TweenPosition>();
                tp.from = _initPos;
                tp.to = _initPos + new Vector3(0, 70, 0);
                tp.Reset();
                tp.Play(true);
            }
        }
    }

    /*  委托  */
    void OnEnable() {
        Game.getGame().updateChatEvent += new OnEventWithNoArgs(OnMessageArrive);
        _chatBubble.onFinished += OnBlink;
    }

    void OnDisable() {
        Game.getGame().updateChatEvent -= OnMessageArrive;
        _chatBubble.onFinished -= OnBlink;
    }

    /*  UIEventListener  */
    void OnRollOver() {
        // Each call advances the roll: at 1 it starts the return leg and sets the text, at 2 it
        // goes idle, at 0 it does nothing.
        if (_rollState == 1) {
            _rollState = 2;	//滚动方向：上升
            TweenPosition tp = _lbChat.GetComponent<TweenPosition>();
            // Starting 70 below lets the new text rise into the resting spot.
            tp.from = _initPos + new Vector3(0, -70, 0);
            tp.to = _initPos;
            tp.Reset();
            tp.Play(true);

            // World and system channel messages get the localized system tag in place of a
            // nickname.
            if (_msg._channelId == (int)EmChannelType.ECT_WORLD || _msg._channelId == (int)EmChannelType.ECT_SYSTEM) {
                _lbChat.text = "[" + Localization.instance.Get("Chat_System") + "] " + Localization.instance.Get("Chat_Say") + ": " + _msg._message;
            } else {
                _lbChat.text = "[" + _msg._playerNickName + "] " + Localization.instance.Get("Chat_Say") + ": " + _msg._message;
            }
            // A blink starts only when no blink sequence is running and the bubble is not shrunk.
            if (_blinkCount == 0 && _canBlink) {
                BlinkButton();
            }
        } else if (_rollState == 2) {
            _rollState = 0;	//滚动方向：开始
        }
    }

    private void BlinkButton() { 
        // Even counts play forward and odd counts reverse, so the colour goes there and back.
        _chatBubble.Play(_blinkCount % 2 == 0);
        _blinkCount++;
    }

    void OnBlink(UITweener tween) {
        // BlinkButton raises the count to 1, and finishes at counts 1 to 5 play again, giving six
        // plays; the finish at 6 resets to 0.
        if (_blinkCount < 6) {
            BlinkButton();
        } else { 
            _blinkCount = 0;
        }
    }

    void OnBubbleScale() { 
        // A scale of 0.5 or less blocks new blink sequences until the bubble grows past it.
        if(_chatBubble.transform.localScale.x>0.5f){
            _canBlink = true;
        }else{
            _canBlink = false;
        }
    }

}
