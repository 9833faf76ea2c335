/*
 * Records and sends a voice message. ChatView events start and stop recording, and Update counts
 * down recordLenth seconds, moves two progress displays and stops at zero. sendBytes reads the
 * recorded file, compresses it and uploads it in a form post. When the upload returns, its text
 * becomes the voice URL and a cmd 5409 message goes out. startProgress guards start and stop so
 * each acts once per recording, and background music pauses while recording.
 */
using UnityEngine;
using System.Collections;
using System.Timers;
using System.IO;

public class VoiceRecordComponent : MonoBehaviour
{
    const float _minLength = 1f;

    public float recordLenth = 15f;
    public UISlider voiceProgress;
    Transform voiceProgress2;
    /// <summary>
    /// Replaced in Start by the ChatView bar width.
    /// </summary>
    private float totalLength = 727;
    ChatView chatV;

    /// <summary>
    /// Seconds left in the current recording. It keeps its value after stopping, and sendBytes
    /// reads it.
    /// </summary>
    private float timer;

    bool startProgress;
    byte[] audioData;
    string fileURL;
    /// <summary>
    /// Length reported through setRecordTime. send5409 parses it with float.Parse for channel 11,
    /// so it must be numeric there.
    /// </summary>
    string recordTimer;

	void Awake(){
		chatV = GetComponent<ChatView> ();
	}

	void Start () {
		// initChatView runs before its events and recordBar are read.
		chatV.initChatView ();
        chatV.startRecordEvent += startRecord;
        chatV.stopRecordEvent += stopRecord;
        voiceProgress2 = chatV.recordBar;
        totalLength = chatV.barWidth;
    }

    void Update()
    {
        if (startProgress)
        {
            timer -= Time.deltaTime;
            // Fraction elapsed: with recordLenth 15 and 12 seconds left, val is 0.2, and the bar's
            // x scale becomes 0.2 of totalLength.
            float val = (recordLenth - timer) / recordLenth;
            if (voiceProgress != null)
            {
                voiceProgress.sliderValue = val;
            }
            // The bar keeps its near-zero starting width for the first half second.
            if (timer < recordLenth - 0.5f && voiceProgress2 != null)
            {
                voiceProgress2.localScale = new Vector3(totalLength * val, voiceProgress2.localScale.y, voiceProgress2.localScale.z);
            }
            if (timer <= 0)
            {
                stopRecord();
            }
        }
    }

    public void startRecord()
    {
        // Repeated start events are ignored until stopRecord runs.
        if (startProgress)
            return;
        if (voiceProgress != null)
        {
            voiceProgress.gameObject.SetActiveRecursively(true);
            voiceProgress.sliderValue = 0;
        }
        if (voiceProgress2 != null)
        {
            voiceProgress2.localScale = new Vector3(0.01f, voiceProgress2.localScale.y, voiceProgress2.localScale.z);
            voiceProgress2.GetComponent<UISlicedSprite>().enabled = true;
        }
        timer = recordLenth;
        startProgress = true;
        Game.getGame().backMusicPlay(false);
        // AudioTool receives this object's name and the names of sendBytes and setRecordTime.
        AudioTool.startRecord(this.gameObject.name, "sendBytes", "setRecordTime");
    }

    public void stopRecord()
    {
        if (!startProgress)
            return;
        if (voiceProgress != null)
        {
            voiceProgress.sliderValue = 0;
            voiceProgress.gameObject.SetActiveRecursively(false);
        }
        if (voiceProgress2 != null)
        {
            voiceProgress2.GetComponent<UISlicedSprite>().enabled = false;
        }
        startProgress = false;
        Game.getGame().backMusicPlay(true);
        AudioTool.stopRecord();
    }

    void notOpen()
    {
        // Shows a one-button localized tip, created as a child of this object's parent.
        GameObject tipView = (GameObject)Resources.Load("UI/Tips/TipView");
        TipView tip = NGUITools.AddChild(transform.parent.gameObject, tipView).GetComponent<TipView>();
        tip.initTipView(TipType.MessageWith1Button, Localization.instance.Get("Public_Tip"), Localization.instance.Get("Public_NotFinished"), Localization.instance.Get("Public_Sure"), string.Empty);
    }

    public void setRecordTime(string time)
    {
        recordTimer = time;
    }

    public void sendBytes(string path)
    {
        // Drops recordings shorter than one second: with recordLenth 15, a timer still above 14
        // returns here.
        if (timer + 1f > recordLenth)
            return;
        // In game, channel 11 messages to a target outside the player's group are refused with an
        // error message.
        if (Game.getGame().inGame && AudioTool.channelId == 11 && !Game.getGame().isMyGroup(AudioTool.targetId))
        {
            Game.getGame().AddErrorMessage(Localization.instance.Get("InGame_CantSpeakToEnermy"));
            return;
        }
        FileInfo info = new FileInfo(path);
        int len = (int)info.Length;
        audioData = new byte[len];
        Debug.Log("fileLength data length:" + len);
        FileStream fileStream = new FileStream(path, FileMode.Open);
        fileStream.Read(audioData, 0, len);
        fileStream.Close();

        byte[] zipByte = CompressionHelper.Compress(audioData);
        WWWForm form = new WWWForm();
        form.AddField("playerId", Game.getGame().playid.ToString());
        // The compressed bytes go up as the fileVoiceItem part named record.zip, alongside the
        // playerId field.
        form.AddBinaryData("fileVoiceItem", zipByte, "record.zip", "application/octet-stream");
        WWW wwwRequest = new WWW("http://chat.example:8080/WW2_ChatServer/audioFileUpload", form);
        StartCoroutine(waitForUploadRequest(wwwRequest));
    }

    IEnumerator waitForUploadRequest(WWW request)
    {
        // Yielding the WWW resumes once the request has finished.
        yield return request;
        if (request.error == null)
        {
            fileURL = request.text;
            send5409();
            Debug.Log("WWW Ok!: " + request.text);
        }
        else
        {
            Debug.Log("WWW Error: " + request.error);
        }
    }

    void send5409()
    {
        JSONObject ret5409 = new JSONObject(JSONObject.Type.OBJECT);
        ret5409.AddField("cmd", 5409);
        ret5409.AddField("channelId", AudioTool.channelId);
        // Only channels 12 and 13 carry a battleId.
        if (AudioTool.channelId == 12 || AudioTool.channelId == 13)
        {
            ret5409.AddField("battleId", Game.getGame().info5900._battleId);
        }
        ret5409.AddField("len", recordTimer);
        ret5409.AddField("voice", fileURL);

        // Channel 11 also gets a targetId, plus a local chat entry added through AddChat that
        // holds the same URL and length.
        if (AudioTool.channelId == 11)
        {
            ret5409.AddField("targetId", AudioTool.targetId);
            sProt5400 prot = new sProt5400();
            prot._channelId = AudioTool.channelId;
            prot._playerId = Game.getGame().playid;
            prot._playerNickName = string.Empty;
            prot._headImageId = Game.getGame().info5200._headImageId;
            prot._messageType = 1;
            prot._message = string.Empty;
            prot._targetPlayerId = AudioTool.targetId;
            prot.TargetPlayerNickName = AudioTool._targetNickName;
            prot._voicePeriod = float.Parse(recordTimer);
            prot._voiceURL = fileURL;
            Game.getGame().AddChat(prot);
        }
        // The request goes out for every channel.
        Game.getGame().getRequest().SendGet(ret5409, null);
    }

    /// <summary>
    /// Resumes background music and has ChatView stop its current record.
    /// </summary>
    public void finishPlaying()
    {
        Game.getGame().backMusicPlay(true);
        chatV.stopCurrentRecord();
    }
}
