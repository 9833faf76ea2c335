/*
 * Aims and fires a ship's shot in stages driven by Update. readyForFiring stores the shot, works
 * out the flight time and how long the guns must turn, and starts a delay. After the delay,
 * torpedoes and both deep-bomb kinds fire at once, while the other kinds first turn all guns and
 * then wait half a second. fire spawns the projectile from a resource chosen by kind and effect
 * number and hands it the target and flight time through MissileController.lockOn; deep bombs also
 * get three decoys. An optional feature camera follows the projectile and is handed back five
 * seconds after its flight time.
 */
using UnityEngine;
using System.Collections;

public class ShipFireComponent : MonoBehaviour
{
    private Transform myTransform;
    private float delayTime;
    private float moveTime;
    private Vector3 targetPoint;
    private bool isStarted;
    private int bombKind; //炮弹种类 1：普通 2:鱼雷 3:核弹 15：深水炸弹150 16：深水炸弹75
    private bool hit; //是否命中
    private bool isGunRotating; //炮塔旋转中
    private int gunRotateDir; //          1:顺时针 -1：逆时针
    private float gunRotateTime;
    private int bombEffect; //炮弹cocos2d效果编号 1,2,3,4
    private bool _isCameraFeatrue = false;
    private CameraFeature _cameraFeature = null;
    private bool _isMissilePath = true;
    /// <summary>
    /// Every child transform named "ship_pao", gathered in Awake. Only guns[0] is used for aiming
    /// and as the launch point, while all of them turn; readyForFiring and fire need at least one.
    /// </summary>
    private System.Collections.Generic.List<Transform> guns;
    private int _skillId;

    void Awake()
    {
        myTransform = transform;
        guns = new System.Collections.Generic.List<Transform>();
        foreach (Transform child in GetComponentsInChildren<Transform>())
        {
            if (child.name == "ship_pao")
            {
                guns.Add(child);
            }
        }
    }

    void Update()
    {
        if (isStarted)
        {
            // The delay is counted in CTimer time, while the gun turn below uses Time.deltaTime.
            if (delayTime > 0)
            {
                delayTime -= CTimer.getDeltaTime();
            }
            else
            {
                isStarted = false;
                if (this.bombKind == 2 || this.bombKind == 16 || this.bombKind == 15)
                {
                    fire();
                }
                else 
                {
                    isGunRotating = true;
                }
            }
        }
        if (isGunRotating)
        {
            rotateGun();
        }
    }

    public void readyForFiring(int skillId, Vector3 tPoint, float delayT, float moveSpeed, int bKind, bool isHit, int effect, bool isCameraFeatrue = false, bool isMissilePath = true)
    {
        _skillId = skillId;
        _isMissilePath = isMissilePath;
        hit = isHit;
        this.bombKind = bKind;
        this.bombEffect = effect;
        this.delayTime = delayT;
        // Target and ship are flattened to y = 0 so distance and aim ignore height. For example, a
        // target 30 units away at moveSpeed 10 gives moveTime 3 s, which the projectile receives
        // as its flight time.
        targetPoint = new Vector3(tPoint.x, 0, tPoint.z);
        Vector3 shipPoint = new Vector3(myTransform.position.x, 0, myTransform.position.z);

        float distance = Vector3.Distance(targetPoint, shipPoint);
        moveTime = distance / moveSpeed;

        Vector3 targetPointInLocal = targetPoint - new Vector3(guns[0].position.x, 0, guns[0].position.z);

        // The signed angle about the up axis, from the first gun's forward to the target, sets
        // both direction and duration. rotateGun turns 360 degrees per second, so |angle|/360
        // seconds turn the gun by that angle; for example, -90 degrees takes 0.25 s with
        // gunRotateDir -1.
        float angle = UsefulMath.angleAroundAxis(guns[0].forward, targetPointInLocal, Vector3.up);

        gunRotateTime = Mathf.Abs(angle / 360f);
        if (angle > 0)
        {
            gunRotateDir = 1;
        }
        else 
        {
            gunRotateDir = -1;
        }

        // Torpedoes (2) and deep bombs (15, 16) skip the turn, and Update fires them as soon as
        // the delay ends.
        if (this.bombKind == 2 || this.bombKind == 16 || this.bombKind == 15)
        {
            gunRotateTime = 0;
        }
        isStarted = true;

        // The camera is only claimed when asked for and not already held. _isCameraFeatrue becomes
        // true only when the switcher has a feature controller, which is then readied at the first
        // gun.
        if (isCameraFeatrue && !_isCameraFeatrue)
        {
            CameraSwitcher cameraSwitcher = Game.getGame().gameGUI.gameObject.GetComponent<CameraSwitcher>();
            if (cameraSwitcher != null)
            {
                cameraSwitcher.SetFeatureCam(true);
            }
            if (cameraSwitcher != null && cameraSwitcher.cam_FeatureCtrl != null) 
            {
                _isCameraFeatrue = isCameraFeatrue;
                _cameraFeature = cameraSwitcher.cam_FeatureCtrl;
                
                _cameraFeature.CameraFeatureReady(guns[0].position, 0.0f);
            }
        }
    }

    private void rotateGun()
    {
        if (gunRotateTime > 0)
        {
            foreach (Transform gun in guns)
            {
                gun.Rotate(Vector3.up, gunRotateDir * Time.deltaTime * 360);
            }
        }
        // The timer keeps running below zero so the guns stand still for another half second
        // before firing.
        gunRotateTime -= Time.deltaTime;
        if (gunRotateTime < -0.5)
        {
            isGunRotating = false;
            fire();
        }
    }

    private void fire()
    {
        Vector3 pos = guns[0].position;
        // Default launch point: 1.5 units ahead of the first gun and 1 unit up. Torpedo and kind
        // 21 replace it with the gun's x and z at height -0.3.
        Vector3 p = pos + guns[0].forward.normalized * 1.5F + new Vector3(0F, 1F, 0F);
        GameObject missileRes = null;
        GameObject newMissile = null;

        if (bombKind == 2)
        {
            p = new Vector3(pos.x, -0.3f, pos.z);
            string torpedopath = "Skills/Torpedo/Torpedo_" + bombEffect;
            missileRes = (GameObject)Resources.Load(torpedopath);
            newMissile = (GameObject)Instantiate(missileRes, p, Quaternion.identity);
        }
        if (bombKind == 21)
        {
            p = new Vector3(pos.x, -0.3f, pos.z);
            string torpedopath = "Skills/Disturb/Disturb_" + bombEffect;
            missileRes = (GameObject)Resources.Load(torpedopath);
            newMissile = (GameObject)Instantiate(missileRes, p, Quaternion.identity);
        }
        else if (bombKind == 1)
        {
            string path = "Skills/Bomb/Bomb_" + bombEffect;
            missileRes = (GameObject)Resources.Load(path);
            newMissile = (GameObject)Instantiate(missileRes, p, Quaternion.identity);
        }
        else if (bombKind == 17)
        {
            string path = "Skills/Bomb/Bomb_" + bombEffect;
            missileRes = (GameObject)Resources.Load(path);
            newMissile = (GameObject)Instantiate(missileRes, p, Quaternion.identity);
        }
        else if (bombKind == 16)
        {
            // Deep bombs start 20 units behind the ship, opposite its forward, at the raised
            // launch height. With _isMissilePath set, multiFire adds decoys from the same point.
            Vector3 backDirect = -myTransform.forward.normalized * 20;
            p = new Vector3(pos.x + backDirect.x, p.y, pos.z + backDirect.z);
            string path = "Skills/DeepBomb/Deepbomb_75_" + bombEffect;
            missileRes = (GameObject)Resources.Load(path);
            newMissile = (GameObject)Instantiate(missileRes, p, Quaternion.identity);
            if (_isMissilePath)
            {
                StartCoroutine("multiFire", p);
            }
        }
        else if (bombKind == 15)
        {
            Vector3 backDirect = -myTransform.forward.normalized * 20;
            p = new Vector3(pos.x + backDirect.x, p.y, pos.z + backDirect.z);
            string path = "Skills/DeepBomb/Deepbomb_150_" + bombEffect;
            missileRes = (GameObject)Resources.Load(path);
            newMissile = (GameObject)Instantiate(missileRes, p, Quaternion.identity);
            if (_isMissilePath)
            {
                StartCoroutine("multiFire", p);
            }
        }

        // The projectile ignores collisions with the firing ship's own collider.
        Physics.IgnoreCollision(newMissile.collider, collider);

        MissileController mc = newMissile.GetComponent<MissileController>();
        mc.lockOn(_skillId, targetPoint, moveTime, hit, bombKind, _isMissilePath);
    
        // The feature camera, if held and not already showing, follows this projectile and is
        // handed back moveTime + 5 seconds later.
        if (_isCameraFeatrue && !_cameraFeature._isCameraFeature)
        {
            _cameraFeature.CameraFeatureBegin(newMissile.transform);
            StartCoroutine("CameraFeatureEnd", moveTime + 5);
        }
    }

    private IEnumerator CameraFeatureEnd(float time)
    {
        yield return  new WaitForSeconds(time);
        // The flag is checked again after the wait, so a second pending call does nothing once the
        // camera has been handed back.
        if (_isCameraFeatrue)
        {
            _cameraFeature.CameraFeatureEnd();
            _isCameraFeatrue = false;
            _cameraFeature = null;
        }
    }

    /// <summary>
    /// Launches three decoy deep bombs 0.2 s apart from the real bomb's start point. Each aims at a
    /// point offset randomly by up to 5 units on x and z from the target, flies for the same
    /// moveTime and is locked on as kind 22.
    /// </summary>
    private IEnumerator multiFire(Vector3 pos)
    {
        yield return new WaitForSeconds(0.2f);
        string path = "Skills/DeepBomb/DeepbombFake_" + bombEffect;
        GameObject deepBombFake = (GameObject)Resources.Load(path);
        float randX = Random.Range(0f, 5f);
        float randZ = Random.Range(0f, 5f);
        Vector3 targetPos = targetPoint + new Vector3(randX, 0, randZ);
        GameObject aMissile = (GameObject)Instantiate(deepBombFake, pos, Quaternion.identity);
        Physics.IgnoreCollision(aMissile.collider, collider);
        MissileController mc = aMissile.GetComponent<MissileController>();
        mc.lockOn(_skillId, targetPos, moveTime, hit, 22, _isMissilePath);

        yield return new WaitForSeconds(0.2f);
        randX = Random.Range(-5f, 0f);
        randZ = Random.Range(-5f, 0f);
        targetPos = targetPoint + new Vector3(randX, 0, randZ);
        aMissile = (GameObject)Instantiate(deepBombFake, pos, Quaternion.identity);
        Physics.IgnoreCollision(aMissile.collider, collider);
        mc = aMissile.GetComponent<MissileController>();
        mc.lockOn(_skillId, targetPos, moveTime, hit, 22, _isMissilePath);

        yield return new WaitForSeconds(0.2f);
        randX = Random.Range(5f, 0f);
        randZ = Random.Range(-5f, 0f);
        targetPos = targetPoint + new Vector3(randX, 0, randZ);
        aMissile = (GameObject)Instantiate(deepBombFake, pos, Quaternion.identity);
        Physics.IgnoreCollision(aMissile.collider, collider);
        mc = aMissile.GetComponent<MissileController>();
        mc.lockOn(_skillId, targetPos, moveTime, hit, 22, _isMissilePath);
    }

}
