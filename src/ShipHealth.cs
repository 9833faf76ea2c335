/*
 * Tracks a ship's hit points and energy, shows their changes on screen, and plays the ship's
 * damage and sinking effects. initData must run first: it loads the effect prefabs and creates the
 * hit queue. Other code then queues HitInfo entries through AddHitInit. Each entry is applied by
 * PlayHit, either when a BombBase with the same skill id enters the ship's trigger or when its
 * _autoDestroyTime runs out in Update, and is then removed so it is applied only once. PlayHit
 * routes by skill type to ShowHit, which changes HP and energy through updateHP and updateOP;
 * PlayHit also posts battle messages and starts the die coroutine when HP reaches zero.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

/// <summary>
/// Extra hit details carried in HitInfo._hitTypeInfo and passed unchanged to JumpText.ShowHitText;
/// nothing in this class reads these fields.
/// </summary>
public class HitTypeInfo
{
	public bool		_isBaoJi = false;
	public bool _isHeJi = false;
	public int _value = 0;
}

/// <summary>
/// One queued hit. _hitOffHP and _hitOffOP are amounts taken off, so positive values are damage or
/// drain and negative ones heal or restore. _autoDestroyTime is the number of seconds Update waits
/// before applying the hit if no matching bomb arrives first.
/// </summary>
public class HitInfo
{
	public int _hitSkillId = 0;
	public long _hitPlayerId = -1;
	public string _hitPlayerName = null;
	public int _hitOffHP = 0;
	public int _hitOffOP = 0;
	/// <summary>
	/// Cleared by OnTriggerEnter so that a hit applied on contact spawns no explosion prefab in
	/// ShowHit.
	/// </summary>
	public bool _isPlayExplodeAni = true;
    public HitTypeInfo _hitTypeInfo = null;
    public float _autoDestroyTime = 0;
}

public class ShipHealth : MonoBehaviour
{
	
	#region Variables
	public GameObject sinkExplosion;

	public GameObject sinkPrefab;

	private GameObject jumpText;

	private GameObject explosion;
	private GameObject explosion_75;
	private GameObject explosion_150;
	
	private GameObject recover;

	private GameObject warBigHurt;

	private GameObject warSmallHurt;

	private GameObject subBigHurt;

	private GameObject subSmallHurt;

	private GameObject hurtSmoke;

	/// <summary>
	/// 0 means no smoke, 1 means small smoke (HP at or below 50%) and 2 means big smoke (at or
	/// below 20%). It only rises in setHurtSign and is reset by Clear.
	/// </summary>
	private int hurtLevel = 0;

	private int 	_maxHp;

	private int 	_curHp;

	private int 	_maxOp;

	private int 	_curOp;

	/// <summary>
	/// True while the ship is alive, whatever IsDie and setDie suggest. PlayHit sets it to false
	/// before die runs, so a second lethal hit does not start another sinking.
	/// </summary>
	private bool isAlive = true;

    private ShipInforDisplayer piDis;

	private Transform myTransform;

    private GameObject Cam_45d;
    private GameObject Cam_Game;

    private ShipController shipCtrl;

    /// <summary>
    /// Pending hits in the order they were added. OnTriggerEnter and Update each apply and remove
    /// at most one entry per call.
    /// </summary>
    private List<HitInfo> _hitInfoList;
	#endregion
	#region Custom Functions

	/// <summary>
	/// Sets full HP and energy, stores the collaborators used by every later update, loads the
	/// effect prefabs and empties the queue, so a reused component starts with no stale hits.
	/// </summary>
	public void initData(ShipController shipCon,int maxHp,int maxOp,ShipInforDisplayer pd)
	{
		this.shipCtrl = shipCon;
		this._curHp = maxHp;
		this._curOp = maxOp;
		this._maxHp = maxHp;
		this._maxOp = maxOp;
		this.piDis = pd;
		this.myTransform = transform;
		
		this.jumpText = (GameObject)Resources.Load("UI/JumpText");
		this.explosion = (GameObject)Resources.Load("Skills/Bomb/effects_fire_yes");
		
		this.recover = (GameObject)Resources.Load("Skills/Repair/Effects/Repair_Effect");

		this.warBigHurt = (GameObject)Resources.Load("Prefabs/hurt_smoke_big1");

		this.warSmallHurt = (GameObject)Resources.Load("Prefabs/hurt_smoke_small1");

		this.subBigHurt = (GameObject)Resources.Load("Prefabs/hurt_smoke_big2");

		this.subSmallHurt = (GameObject)Resources.Load("Prefabs/hurt_smoke_small2");

        if (_hitInfoList == null)
        {
            _hitInfoList = new List<HitInfo>();
        }
        else
        {
            _hitInfoList.Clear();
        }

	}

	/// <summary>
	/// Resets the stats, the smoke level and the Update timer, and marks the ship dead. The
	/// hurtSmoke object itself is left in place.
	/// </summary>
	private void Clear()
	{
		hurtLevel = 0;
		this.isAlive = false;
		_maxHp = 0;
		_curHp = 0;
		_maxOp = 0;
		_curOp = 0;
        timer = 0;
	}

	/// <summary>
	/// Returns isAlive, so true means the ship is still alive; PlayHit relies on this when testing
	/// for a kill.
	/// </summary>
	public bool IsDie()
	{
		return isAlive;
	}

	/// <summary>
	/// Passing true marks the ship alive. Passing false runs Clear, which also zeroes HP and
	/// energy.
	/// </summary>
	public void setDie(bool isDie)
	{
		isAlive = isDie;
		if (!isDie)
		{
			Clear();
		}
	}

	public int CurHp
	{
		get
		{
			return this._curHp;
		}
		set
		{
			this._curHp = value;
		}
	}

	public int CurOp
	{
		get
		{
			return this._curOp;
		}
		set
		{
			this._curOp = value;
		}
	}

	public int MaxHp
	{
		get
		{
			return this._maxHp;
		}
		set
		{
			this._maxHp = value;
		}
	}

	public int MaxOp
	{
		get
		{
			return this._maxOp;
		}
		set
		{
			this._maxOp = value;
		}
	}

	/// <summary>
	/// Clamps the value to the range 0..MaxHp; for example, with MaxHp 100 a value of 130 stores
	/// 100 and -5 stores 0. It then refreshes the ship's own bar and, for the local player's ship,
	/// the HUD bar. Needs shipCtrl from initData. Each call on a visible ship starts a new
	/// setHurtSign coroutine.
	/// </summary>
	public void JustSetHp(int curHp)
	{
		this._curHp = curHp;
		if (this._curHp < 0)
		{
			this._curHp = 0;
		}
		if (this._curHp > this._maxHp)
		{
			this._curHp = this._maxHp;
		}
		if (piDis != null)
		{
			piDis.setHealthBar(this._curHp, this._maxHp);
		}
        if (shipCtrl.isVisible)
        {
            if (shipCtrl._playId == Game.getGame().playid)
            {
                Game.getGame().gameGUI.shipMgr.curPlayerDis.setHealthBar(_curHp, _maxHp);
            }
            StartCoroutine(setHurtSign());
        }
	}

	/// <summary>
	/// Same clamping as JustSetHp, applied to energy against MaxOp, but with no smoke check.
	/// </summary>
	public void JustSetOp(int curOp)
	{
		this._curOp = curOp;
		if (this._curOp < 0)
		{
			this._curOp = 0;
		}
		if (this._curOp > this._maxOp)
		{
			this._curOp = this._maxOp;
		}
		if (piDis != null)
		{
			piDis.setEnergyBar(this._curOp, this._maxOp);
		}
        if (shipCtrl.isVisible)
        {
            if (shipCtrl._playId == Game.getGame().playid)
            {
                Game.getGame().gameGUI.shipMgr.curPlayerDis.setEnergyBar(_curOp, _maxOp);
            }
        }
	}

	public void showSmoke()
	{
        if (hurtSmoke != null)
        {
            hurtSmoke.SetActiveRecursively(true);
        }
	}

	public void hideSmoke()
	{
        if (hurtSmoke != null)
        {
            hurtSmoke.SetActiveRecursively(false);
        }
	}

    /// <summary>
    /// Queues a hit for later application. A null hit is ignored, and the list is created on
    /// demand.
    /// </summary>
    public void AddHitInit(HitInfo hitInfo)
    {
        if (_hitInfoList == null)
        {
            _hitInfoList = new List<HitInfo>();
        }
        if (hitInfo != null)
        {
            _hitInfoList.Add(hitInfo);
        }
    }

    /// <summary>
    /// Applies the first queued hit whose skill id matches the entering BombBase. Colliders without
    /// a BombBase are ignored, and a bomb with no matching entry changes nothing.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        BombBase bb = other.GetComponent<BombBase>();
        if (bb == null)
        {
            return; 
        }

        int skillKey = bb.SkillId();

        HitInfo hitInfo =null;

        foreach(HitInfo info in _hitInfoList)
        {
            if (info._hitSkillId == skillKey)
            {
                hitInfo = info;
                break;
            }
        }

        if (hitInfo != null)
        {
            // With this cleared, ShowHit skips the explosion prefab, but the text, sound and
            // camera shake still play.
            hitInfo._isPlayExplodeAni = false;
            PlayHit(hitInfo);
            // Removed so that Update cannot apply the same hit again when its time runs out.
            _hitInfoList.Remove(hitInfo);
        }
    }

    /// <summary>
    /// timer counts seconds since the last reset, and timerStart is the value that reset left, so
    /// timer - timerStart is the time since the previous check.
    /// </summary>
    float timer =0;
    float timerStart = 0;

    void Update()
    {
        timer += CTimer.getDeltaTime();

        // Queued hits are checked at most every 0.5 s, and each check subtracts the time passed
        // since the last one from every entry.
        if (timer >= 0.5f)
        {
            HitInfo hitInfo = null;
            foreach (HitInfo info in _hitInfoList)
            {
                // Example: an entry added with 1.0 s loses 0.5 at the first check and reaches 0 at
                // the second, about 1 s after it was queued.
                info._autoDestroyTime -= timer - timerStart;
                // Only the first expired entry is taken; the others keep counting down and wait
                // for a later check.
                if (info._autoDestroyTime <= 0 && hitInfo == null)
                {
                    hitInfo = info;
                }
            }
            if (hitInfo != null)
            {
                PlayHit(hitInfo);
                _hitInfoList.Remove(hitInfo);
                // Restarting at 0.3 brings the next check after 0.2 s instead of 0.5 s, so several
                // expired hits are played 0.2 s apart.
                timer = timerStart = 0.3f;
            }
            else
            {
                timer = timerStart = 0;
            }
        }
    }

    /// <summary>
    /// The skill info decides the path. Gun, deep-bomb and torpedo skills show the hit and post a
    /// hit message, and mines use the mine message text. Disturb only calls setDisturbed, so it
    /// changes no HP. Repair shows the change without a message. Other skill types, and a hit whose
    /// skill info is not found, are handled like the guns.
    /// </summary>
    private void PlayHit(HitInfo hitInfo)
    {
        sProt5110SkillItem skillInfo = Game.getGame().getSkillInfo(hitInfo._hitSkillId);
        if (skillInfo != null)
        {
            enumKeyType sType = (enumKeyType)skillInfo._skillWay;

            switch (sType)
            {
                case enumKeyType.KeyType_DeepBomb100:
                case enumKeyType.KeyType_DeepBomb50:
                case enumKeyType.KeyType_SGun:
                case enumKeyType.KeyType_WGun:
                case enumKeyType.KeyType_Torpedo:
                    ShowHit(hitInfo);
                    //记录击杀的玩家
                    if (hitInfo._hitOffHP > 0 && hitInfo._hitPlayerName != null && hitInfo._hitPlayerName != string.Empty)
                    {
                        // The colour tags mark the sides. When the hit ship is in the local
                        // player's group, the attacker's name gets the first colour and the ship's
                        // name the second; otherwise the two are swapped.
                        if (Game.getGame().isMyGroup(shipCtrl._playId))
                        {
                            Game.getGame().AddBattleMsg("[ff6666]" + hitInfo._hitPlayerName + "[fffac8]", "[9bff6f]" + shipCtrl.shipName + "[fffac8]", Localization.instance.Get("InGame_Hit"));
                        }
                        else
                        {
                            Game.getGame().AddBattleMsg("[9bff6f]" + hitInfo._hitPlayerName + "[fffac8]", "[ff6666]" + shipCtrl.shipName + "[fffac8]", Localization.instance.Get("InGame_Hit"));
                        }

                    }
                    break;
                case enumKeyType.KeyType_Mine:
                    ShowHit(hitInfo);
                    //记录击杀的玩家
                    if (hitInfo._hitOffHP > 0 && hitInfo._hitPlayerName != null && hitInfo._hitPlayerName != string.Empty)
                    {
                        if (Game.getGame().isMyGroup(shipCtrl._playId))
                        {
                            Game.getGame().AddBattleMsg("[ff6666]" + string.Format(Localization.instance.Get("InGame_MineHit"), hitInfo._hitPlayerName) + "[fffac8]", "[9bff6f]" + shipCtrl.shipName + "[fffac8]", Localization.instance.Get("InGame_Hit"));
                        }
                        else
                        {
                            Game.getGame().AddBattleMsg("[9bff6f]" + string.Format(Localization.instance.Get("InGame_MineHit"), hitInfo._hitPlayerName) + "[fffac8]", "[ff6666]" + shipCtrl.shipName + "[fffac8]", Localization.instance.Get("InGame_Hit"));
                        }

                    }
                    break;
                case enumKeyType.KeyType_Disturb:
                    shipCtrl.setDisturbed(hitInfo._hitSkillId);
                    break;
                case enumKeyType.KeyType_Repair:
                    ShowHit(hitInfo);
                    break;
                default:
                    ShowHit(hitInfo);
                    //记录击杀的玩家
                    if (hitInfo._hitOffHP > 0 && hitInfo._hitPlayerName != null && hitInfo._hitPlayerName != string.Empty)
                    {
                        if (Game.getGame().isMyGroup(shipCtrl._playId))
                        {
                            Game.getGame().AddBattleMsg("[ff6666]" + hitInfo._hitPlayerName + "[fffac8]", "[9bff6f]" + shipCtrl.shipName + "[fffac8]", Localization.instance.Get("InGame_Hit"));
                        }
                        else
                        {
                            Game.getGame().AddBattleMsg("[9bff6f]" + hitInfo._hitPlayerName + "[fffac8]", "[ff6666]" + shipCtrl.shipName + "[fffac8]", Localization.instance.Get("InGame_Hit"));
                        }
                    }
                    break;
            }
        }
        else
        {
            ShowHit(hitInfo);
            //记录击杀的玩家
            if (hitInfo._hitOffHP > 0 && hitInfo._hitPlayerName != null && hitInfo._hitPlayerName != string.Empty)
            {
                if (Game.getGame().isMyGroup(shipCtrl._playId))
                {
                    Game.getGame().AddBattleMsg("[ff6666]" + hitInfo._hitPlayerName + "[fffac8]", "[9bff6f]" + shipCtrl.shipName + "[fffac8]", Localization.instance.Get("InGame_Hit"));
                }
                else
                {
                    Game.getGame().AddBattleMsg("[9bff6f]" + hitInfo._hitPlayerName + "[fffac8]", "[ff6666]" + shipCtrl.shipName + "[fffac8]", Localization.instance.Get("InGame_Hit"));
                }
            }
        }

        // IsDie is true while the ship is alive, so this branch fires once per life, when HP is at
        // zero and the ship has not yet started sinking. The destroy message is still posted only
        // if an attacker name is present.
        if (_curHp <= 0 && IsDie())
        {
            //击杀的玩家
            if (hitInfo._hitPlayerName != null && hitInfo._hitPlayerName != string.Empty)
            {
                if (Game.getGame().isMyGroup(shipCtrl._playId))
                {
                    Game.getGame().AddBattleMsg("[ff6666]" + hitInfo._hitPlayerName + "[fffac8]", "[9bff6f]" + shipCtrl.shipName + "[fffac8]", Localization.instance.Get("InGame_Destroy"));
                }
                else
                {
                    Game.getGame().AddBattleMsg("[9bff6f]" + hitInfo._hitPlayerName + "[fffac8]", "[ff6666]" + shipCtrl.shipName + "[fffac8]", Localization.instance.Get("InGame_Destroy"));
                }
            }

            if (isAlive)
            {
                // Cleared before the coroutine starts, so a later hit in the same life finds the
                // ship already dead.
                isAlive = false;
                StartCoroutine(die());
            }
        }
    }

    /// <summary>
    /// A positive _hitOffHP is damage and brings hit text, an explosion unless suppressed, a sound
    /// and a camera shake. A negative value is healing shown as "+N" in red; for example, -15 shows
    /// "+15". Energy changes are applied after HP.
    /// </summary>
    private void ShowHit(HitInfo hitInfo)
    {
        if (hitInfo._hitOffHP != 0)
        {
            this.updateHP(hitInfo._hitOffHP);
            JumpText jt = NGUITools.AddChild(Game.getGame().gameGUI.displayAnchor.gameObject, this.jumpText).GetComponent<JumpText>();
            if (hitInfo._hitOffHP > 0)
            {
                jt.ShowHitText(hitInfo._hitTypeInfo, myTransform.position);
                if (hitInfo._isPlayExplodeAni)
                {
                    sProt5110SkillItem skillInfo = Game.getGame().getSkillInfo(hitInfo._hitSkillId);
                    if (skillInfo != null)
                    {
                        // Every branch here spawns the same explosion prefab.
                        if (skillInfo._skillWay == (int)enumKeyType.KeyType_Mine)
                        {
                            GameObject.Instantiate(this.explosion, myTransform.position, myTransform.rotation);
                        }
                        else if (skillInfo._skillWay == (int)enumKeyType.KeyType_Torpedo)
                        {
                            GameObject.Instantiate(this.explosion, myTransform.position, myTransform.rotation);
                        }
                        else
                        {
                            GameObject.Instantiate(this.explosion, myTransform.position, myTransform.rotation);
                        }
                    }
                    else
                    {
                        GameObject.Instantiate(this.explosion, myTransform.position, myTransform.rotation);
                    }
                }
                Game.getGame().playSound(audio, enumSound.mineExplode);
                shakeCamera();
            }
            else
            {
                jt.ShowText("+" + Mathf.Abs(hitInfo._hitOffHP), Color.red, myTransform.position, true);
            }
        }
        if (hitInfo._hitOffOP != 0)
        {
            this.updateOP(hitInfo._hitOffOP);
        }
    }

    /// <summary>
    /// Subtracting a negative amount heals: with HP 40, an hp of -15 calls JustSetHp(55), which is
    /// then clamped to MaxHp.
    /// </summary>
    private void updateHP(int hp)
    {
        this.JustSetHp(_curHp - hp);
        // The under-attack map sign and blink are shown only for damage to ships of the local
        // player's kind: a warship player sees them for basic ships and warships, a submarine
        // player only for submarines.
        if (shipCtrl.isVisible && hp > 0)
        {
            //本地玩家是战列或者补给舰
            if (Game.getGame().shipType == (int)shipTypeEnum.WarShip)
            {
                //补给主动被攻击
                //战列被动被攻击
                if (shipCtrl.ShipType() == (int)shipTypeEnum.BasicShip || shipCtrl.ShipType() == Game.getGame().shipType)
                {
                    GameObject initMesg = (GameObject)Resources.Load("TinyMapSigns/UnderAttack");

                    Instantiate(initMesg, myTransform.position, Quaternion.identity);
                    shipCtrl.blink();
                }
            }
            //本地玩家是潜艇
            else if (Game.getGame().shipType == (int)shipTypeEnum.SubShip)
            {
                //潜艇主动被攻击
                //潜艇被动被攻击
                if (shipCtrl.ShipType() == Game.getGame().shipType)
                {
                    GameObject initMesg = (GameObject)Resources.Load("TinyMapSigns/UnderAttack");

                    Instantiate(initMesg, myTransform.position, Quaternion.identity);
                    shipCtrl.blink();
                }
            }
        }
    }

    /// <summary>
    /// Runs one second after an HP change, so it reads the HP at that moment. It stops if the ship
    /// has died in the meantime.
    /// </summary>
    IEnumerator setHurtSign()
    {
        yield return new WaitForSeconds(1); ;
        if (!isAlive)
        {
            yield break;
        }
        if (hurtLevel < 1 && UsefulMath.countPercent(_curHp, _maxHp) <= 50)
        {
            hurtLevel++;

            
            if (hurtSmoke != null)
            {
                Destroy(hurtSmoke);
            }

            if (shipCtrl.ShipType() == (int)shipTypeEnum.SubShip)
            {
                // Spawned at the origin and then parented with a zero local position, so the smoke
                // sits on the ship and follows it.
                hurtSmoke = (GameObject)Instantiate(subSmallHurt, Vector3.zero, myTransform.rotation);
            }
            else
            {
                hurtSmoke = (GameObject)Instantiate(warSmallHurt, Vector3.zero, myTransform.rotation);
            }
            hurtSmoke.transform.parent = myTransform;
            hurtSmoke.transform.localPosition = Vector3.zero;
            
        }

        // Both steps can fire in one run. A drop from full HP to 15% first creates the small
        // smoke, then replaces it with the big one and leaves hurtLevel at 2.
        if (hurtLevel < 2 && UsefulMath.countPercent(_curHp, _maxHp) <= 20)
        {
            hurtLevel++;
            if (hurtSmoke != null)
            {
                Destroy(hurtSmoke);
            }

            if (shipCtrl.ShipType() == (int)shipTypeEnum.SubShip)
            {
                hurtSmoke = (GameObject)Instantiate(subBigHurt, Vector3.zero, myTransform.rotation);
            }
            else
            {
                hurtSmoke = (GameObject)Instantiate(warBigHurt, Vector3.zero, myTransform.rotation);
            }
            hurtSmoke.transform.parent = myTransform;
            hurtSmoke.transform.localPosition = Vector3.zero;
        }

        // While a submarine is not dead, its new smoke is hidden right away; showSmoke can turn it
        // on again.
        if (shipCtrl.getState() != enumActionState.shipActionState_Dead)
        {
            if (shipCtrl.ShipType() == (int)shipTypeEnum.SubShip)
            {
                hideSmoke();
            }
        }
        
    }

    /// <summary>
    /// A positive op is energy spent and shows "-op". Zero or a negative op shows "+" with the
    /// absolute value, and both use cyan.
    /// </summary>
    private void updateOP(int op)
    {
        this.JustSetOp(_curOp - op);
        JumpText jt = NGUITools.AddChild(Game.getGame().gameGUI.displayAnchor.gameObject, this.jumpText).GetComponent<JumpText>();
        if (op > 0)
        {
            jt.ShowText("-" + Mathf.Abs(op), Color.cyan, myTransform.position, true);
        }
        else
        {
            jt.ShowText("+" + Mathf.Abs(op), Color.cyan, myTransform.position, true);
        }
    }

    /// <summary>
    /// On Tegra devices with a sink explosion set, the explosion is spawned and two frames pass
    /// before the sinking prefab appears. isAlive is already false here, so setVisible receives
    /// false, and Clear runs last.
    /// </summary>
    IEnumerator die()
    {
        if (sinkExplosion != null)
        {
            if (Game.IsTegra)
            {

                GameObject explo;
                explo = Instantiate(this.sinkExplosion, myTransform.position, myTransform.rotation) as GameObject;
                yield return null;
                yield return null;
            }
        }
        GameObject go = (GameObject)Instantiate(this.sinkPrefab, myTransform.position, myTransform.rotation);
        // DontRequireReceiver keeps Unity from reporting an error when the spawned prefab has no
        // sink method.
        go.SendMessage("sink", SendMessageOptions.DontRequireReceiver);
        go.transform.localScale = myTransform.localScale;
        Game.getGame().playSound(audio, enumSound.warShipBreak);
        shipCtrl.setVisible(false,isAlive);
        // Only the local player's own ship opens the exit screen.
        if (Game.getGame().playid == shipCtrl._playId)
        {
            Game.getGame().gameGUI.openExit();
        }

        Clear();
    }

    /// <summary>
    /// Shakes both cameras only when the hit ship belongs to the local player. The cameras are
    /// found by tag on first use and then cached. Each shake moves up to 1 unit per axis for 0.5 s
    /// after a 0.2 s delay.
    /// </summary>
    private void shakeCamera()
    {
        if (shipCtrl == null)
        {
            shipCtrl = GetComponent<ShipController>();
        }
        if (Game.getGame().playid == shipCtrl._playId)
        {
            if (Cam_45d == null)
            {
                Cam_45d = GameObject.FindWithTag("ObliqueCamera");
            }
            if (Cam_Game == null)
            {
                Cam_Game = GameObject.FindWithTag("GameCamera");
            }
            iTween.ShakePosition(Cam_45d, iTween.Hash("amount", new Vector3(1f, 1f, 1f), "time", 0.5f, "delay", 0.2f));
            iTween.ShakePosition(Cam_Game, iTween.Hash("amount", new Vector3(1f, 1f, 1f), "time", 0.5f, "delay", 0.2f));
        }
    }
    #endregion
}
