using UnityEngine;
using System.Collections.Generic;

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
	public DeviceType currentDevice;
	public GameStateType gameState;
	public GameGUI gameGUI;

	public sProt5104 info5104;
	public sProt5110 info5110;
	public sProt5890 info5890;
	public sProt5900 info5900;
	public sProtEitorData infoEitorData = new sProtEitorData();

	// Key frames of cool-down left per skill id, and the copy that a plan is worked out on.
	public Dictionary<int, int> skillCDkey = new Dictionary<int, int>();
	public Dictionary<int, int> tempSkillCDkey = new Dictionary<int, int>();

	public List<string> battleMsgList = new List<string>();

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

	/// <summary>
	/// Half the screen's width and height in UI units.
	/// </summary>
	public static Vector2 ScreenSize()
	{
		return new Vector2(UIHeight / 2 * Screen.width / Screen.height, UIHeight / 2);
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
		return new Vector3((screenPos.x / Screen.width * 2 - 1) * size.x, (screenPos.y / Screen.height * 2 - 1) * size.y, 0);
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
		foreach (System.Collections.ArrayList side in new System.Collections.ArrayList[] { info5890._warShipList, info5890._submarineList })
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

	public void AddBattleMsg(string attacker, string target, string action)
	{
		battleMsgList.Add(attacker + " " + action + " " + target);
	}
}
