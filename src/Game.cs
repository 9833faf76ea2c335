using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;

// The game's one shared state: what the server sent, the player, the battle screen, the skills and their
// cool-downs, the messages, and the screen's measures.
public class Game
{
	private static Game _game;

	public static bool ISEDITOR = false;
	public static bool IsTegra = false;

	// The UI is laid out for a screen this many units tall (NGUI's manual height).
	private const float UIHeight = 768f;

	public long playid;
	public int shipType;
	public bool inGame;
	public bool inTeam;
	public DeviceType currentDevice;
	public GameStateType gameState;
	public GameGUI gameGUI;

	public sProt5104 info5104;
	public sProt5110 info5110;
	public sProt5200 info5200;
	public sProt5809 info5809;
	public sProt5839 info5839;
	public sProt5890 info5890;
	public sProt5891 info5891;
	public sProt5892 info5892;
	public sProt5900 info5900;
	public sProt6002 info6002;
	public sProtEitorData infoEitorData = new sProtEitorData();

	// Key frames of cool-down left per skill id, and the copy that a plan is worked out on.
	public Dictionary<int, int> skillCDkey = new Dictionary<int, int>();
	public Dictionary<int, int> tempSkillCDkey = new Dictionary<int, int>();

	public List<string> battleMsgList = new List<string>();
	public List<string> errorMsgList = new List<string>();

	private JConnection _request;
	private Dictionary<int, OnEventWithNoArgs> _delegates = new Dictionary<int, OnEventWithNoArgs>();

	public WSPlayerInfo _wsPlayerInfo = new WSPlayerInfo();
	public List<ChargeItem> chargeList = new List<ChargeItem>();
	public List<GoodsInfo> goods = new List<GoodsInfo>();
	public List<sProt5400> ChatList = new List<sProt5400>();
	public event OnEventWithNoArgs updateChatEvent;
	public AudioSource backMusic;

	public static Game getGame()
	{
		if (_game == null)
		{
			_game = new Game();
			_game.currentDevice = _game.ScreenPhysicsSize() > 7.0f ? DeviceType.pad : DeviceType.iPhone;
		}
		return _game;
	}

	public JConnection getRequest()
	{
		if (_request == null)
			_request = new GameObject("JConnection").AddComponent<JConnection>();
		return _request;
	}

	public void setDelegate(int cmd, OnEventWithNoArgs callback)
	{
		OnEventWithNoArgs handlers;
		_delegates.TryGetValue(cmd, out handlers);
		_delegates[cmd] = handlers + callback;
	}

	public void cancelDelegate(int cmd, OnEventWithNoArgs callback)
	{
		OnEventWithNoArgs handlers;
		if (_delegates.TryGetValue(cmd, out handlers))
			_delegates[cmd] = handlers - callback;
	}

	/// <summary>
	/// A message from the server: it fills info&lt;cmd&gt; (JSON key x into field _x), a chat goes to the chat
	/// list, then the handlers set for that cmd run.
	/// </summary>
	public void OnMessage(string json)
	{
		JsonElement message = JsonDocument.Parse(json).RootElement;
		JsonElement cmdValue;
		if (!message.TryGetProperty("cmd", out cmdValue))
			return;
		int cmd = cmdValue.GetInt32();
		FieldInfo info = GetType().GetField("info" + cmd);
		if (info != null)
			info.SetValue(this, Fill(info.FieldType, message));
		if (cmd == 5400)
			AddChat((sProt5400)Fill(typeof(sProt5400), message));
		OnEventWithNoArgs handlers;
		if (_delegates.TryGetValue(cmd, out handlers) && handlers != null)
			handlers();
	}

	private static object Fill(Type type, JsonElement value)
	{
		if (value.ValueKind == JsonValueKind.Null)
			return null;
		if (type == typeof(string))
			return value.ValueKind == JsonValueKind.String ? value.GetString() : value.GetRawText();
		if (type == typeof(bool))
			return value.GetBoolean();
		if (type.IsEnum)
			return Enum.ToObject(type, value.GetInt32());
		if (type.IsPrimitive)
			return Convert.ChangeType(value.GetDouble(), type);
		if (type.IsGenericType)
		{
			IList list = (IList)Activator.CreateInstance(type);
			foreach (JsonElement element in value.EnumerateArray())
				list.Add(Fill(type.GetGenericArguments()[0], element));
			return list;
		}
		object filled = Activator.CreateInstance(type);
		foreach (JsonProperty property in value.EnumerateObject())
		{
			FieldInfo field = type.GetField("_" + property.Name) ?? type.GetField(property.Name);
			if (field != null && field.FieldType == typeof(ArrayList))
				field.SetValue(filled, FillArrayList(type, property.Value));
			else if (field != null)
				field.SetValue(filled, Fill(field.FieldType, property.Value));
		}
		return filled;
	}

	// An ArrayList of sProtN holds sProtNItem, as the sides of the match do.
	private static ArrayList FillArrayList(Type owner, JsonElement value)
	{
		Type item = Type.GetType(owner.Name + "Item");
		ArrayList list = new ArrayList();
		foreach (JsonElement element in value.EnumerateArray())
			list.Add(Fill(item, element));
		return list;
	}

	/// <summary>
	/// The screen's width and height in UI units.
	/// </summary>
	public static Vector2 ScreenSize()
	{
		return new Vector2(UIHeight * Screen.width / Screen.height, UIHeight);
	}

	public static string GetSpriteName(string name)
	{
		return Localization.instance.Get(name);
	}

	/// <summary>
	/// The screen's diagonal in inches.
	/// </summary>
	public float ScreenPhysicsSize()
	{
		return Mathf.Sqrt(Screen.width * Screen.width + Screen.height * Screen.height) / Screen.dpi;
	}

	/// <summary>
	/// A screen point in UI coordinates, centred on the screen.
	/// </summary>
	public Vector3 recountScreen(Vector3 screenPos)
	{
		Vector2 size = ScreenSize();
		return new Vector3((screenPos.x / Screen.width - 0.5f) * size.x, (screenPos.y / Screen.height - 0.5f) * size.y, 0);
	}

	public Transform getOpCamT()
	{
		if (gameGUI == null || gameGUI.opCam == null)
			return null;
		return gameGUI.opCam.transform;
	}

	public void playSound(AudioSource source, enumSound sound)
	{
		if (source == null)
			return;
		source.clip = (AudioClip)Resources.Load("Sounds/" + sound, typeof(AudioClip));
		source.Play();
	}

	public int getKeyNum()
	{
		return info5104._keyNum;
	}

	public int getMykeyNum()
	{
		return info5104._myKeyNum;
	}

	public sProt5110SkillItem getSkillInfo(int skillId)
	{
		if (info5110 == null)
			return null;
		return info5110._skillList.Find(s => s._skillId == skillId);
	}

	public sProt5110SkillItem getSkillInfoType(int type)
	{
		if (info5110 == null)
			return null;
		return info5110._skillList.Find(s => s._skillWay == type);
	}

	public void setTempSkillCDkey()
	{
		tempSkillCDkey = new Dictionary<int, int>(skillCDkey);
	}

	public void useSkill(int skillId)
	{
		sProt5110SkillItem skill = getSkillInfo(skillId);
		if (skill != null)
			tempSkillCDkey[skillId] = skill._skillCD;
	}

	public void updateSkillCDkey()
	{
		foreach (int skillId in new List<int>(tempSkillCDkey.Keys))
		{
			if (tempSkillCDkey[skillId] > 0)
				tempSkillCDkey[skillId]--;
		}
	}

	public void setSkillCDkey()
	{
		skillCDkey = new Dictionary<int, int>(tempSkillCDkey);
	}

	/// <summary>
	/// True when the point lies inside one of the map's barrier circles.
	/// </summary>
	public bool VerifyMoveBarrier(Vector3 point)
	{
		if (info5104 == null)
			return false;
		foreach (sProt5104Barrier barrier in info5104._barrierList)
		{
			Vector3 rim;
			if (UsefulMath.intersectionOfPointAndCircle(point, new Vector3(barrier._pointX, 0, barrier._pointY), barrier._radius, out rim))
				return true;
		}
		return false;
	}

	/// <summary>
	/// True when the player is on the same side of the match as this player.
	/// </summary>
	public bool isMyGroup(long playerId)
	{
		if (info5890 == null)
			return false;
		foreach (ArrayList side in new ArrayList[] { info5890._warShipList, info5890._submarineList })
		{
			bool hasMe = false, hasHim = false;
			foreach (sProt5890Item item in side)
			{
				hasMe |= item._playerId == playid;
				hasHim |= item._playerId == playerId;
			}
			if (hasMe)
				return hasHim;
		}
		return false;
	}

	public ChargeItem GetChargeItem(string chargeId)
	{
		return chargeList.Find(c => c._chargeId == chargeId);
	}

	public GoodsInfo getGoodsInfo(int goodsId)
	{
		return goods.Find(g => g._goodsId == goodsId);
	}

	public void AddChat(sProt5400 chat)
	{
		ChatList.Add(chat);
		if (updateChatEvent != null)
			updateChatEvent();
	}

	public void backMusicPlay(bool play)
	{
		if (backMusic == null)
			return;
		if (play)
			backMusic.Play();
		else
			backMusic.Pause();
	}

	public void AddErrorMessage(string message)
	{
		errorMsgList.Add(message);
	}

	public void AddBattleMsg(string attacker, string target, string action)
	{
		battleMsgList.Add(attacker + " " + action + " " + target);
	}
}
