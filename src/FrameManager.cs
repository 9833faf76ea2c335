/*
 * Keeps the key frames the player plans, shows them in four skill icon slots and, in the editor,
 * places scene markers for them. insertAFrame is the single entry for new frames: it appends the
 * frame, updates the slot icon and cancel sign, then redraws. cancelAKeyFrame and Cancelframes
 * remove the last frame. DrawKeyFrame rebuilds the markers from scratch and replays every frame's
 * skill through Game to recompute cooldowns. signAFrame and cancelAFrameSign preview the next slot
 * at half opacity.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class FrameManager : MonoBehaviour
{

	public UISprite[] frameIcons;
	public Transform cancelSign;
	
	private GameObject keyFramePrefab;
	
	private DrawLineComponent lineCom;
	//physical point
	private ArrayList keyFrames;
	
	//showKeyPoint
	//不能pop 逻辑点 因为点 可以表示 走过的路线
	[HideInInspector]
	public List<GameObject> keyFramePoints;

	[HideInInspector]
	public IFrameListener frameListener;

	private GameObject skillSetPrefab;

	/// <summary>
	/// Multiplier applied to each new marker's prefab scale.
	/// </summary>
	private float _scale = 1;
	
	// Use this for initialization
	void Awake ()
	{
		keyFramePrefab = (GameObject)Resources.Load ("Prefabs/Keyframe");
		skillSetPrefab = (GameObject)Resources.Load("UI/SkillSet");
		keyFrames = new ArrayList();
		keyFramePoints = new List<GameObject>();
	}

	/**
	 * 按了GoButton
	 */
	public void submit() {
		// Fills every empty slot from keyFrames.Count up to index 3 with the SkillSign_101 sprite.
		// With two frames, slots 2 and 3 are filled.
		for (int i = keyFrames.Count; i < 4; i++) {
			frameIcons[i].gameObject.active = true;
			frameIcons[i].spriteName = "SkillSign_101";
			if (Game.getGame().currentDevice == DeviceType.pad)
				frameIcons[i].transform.localScale = new Vector3(36,36,1);
			else
				frameIcons[i].transform.localScale = new Vector3(70,70,1);
		}
	
		cancelSign.gameObject.SetActiveRecursively(false);
	}
	
	public void SetKeyFrameScale(float scale) {
		_scale = scale;
	}
	public void PushKeyFrame(Vector3 v){
		//show keyPoint
		if(Game.ISEDITOR){
			// Markers sit at a fixed height of 0.55 whatever v.y is.
			Vector3 showV = new Vector3(v.x, 0.55f, v.z);
			GameObject cloneObj = (GameObject) Instantiate(keyFramePrefab,showV, Quaternion.identity);
			
			cloneObj.transform.localScale = cloneObj.transform.localScale * _scale;
			keyFramePoints.Add(cloneObj);
		}
	}
	
	// just remove keyFramePoint
	public void PopkeyFrame(){
		if(Game.ISEDITOR && keyFramePoints.Count > 0){
			GameObject destroyObj = keyFramePoints[keyFramePoints.Count - 1];
			keyFramePoints.Remove(destroyObj);
			Destroy(destroyObj);
		}
	}

	public void PopLostkeyFrame(){
		if(Game.ISEDITOR && keyFramePoints.Count > 0){
			// Removes the oldest marker, where PopkeyFrame removes the newest.
			GameObject destroyObj = keyFramePoints[0];
			keyFramePoints.Remove(destroyObj);
			Destroy(destroyObj);
		}
	}
	
	public void PopAllKeyFrame() {
		if(Game.ISEDITOR)
			while(keyFramePoints.Count > 0){
			PopkeyFrame();
		}
	}
	
	public void DrawKeyFrame()
	{
		if(Game.ISEDITOR){
			PopAllKeyFrame();
			for(int i=0; i<keyFrames.Count; i++){
				//physical point
				FrameInf frame = (FrameInf)keyFrames[i];
				//show key ponit
				PushKeyFrame(frame.framePos);
			}
		}
		// This runs outside the editor check, so cooldowns are recomputed in every build.
		updateCDSkill();
		
		//画 2d线
		if (lineCom != null) {
			lineCom.DrawKeyFrame();
		}
	}
	
	private void updateCDSkill() {
		//计算技能CD
		Game.getGame().setTempSkillCDkey();
		// Starts from the temporary cooldown key, then uses each frame's skill and advances one
		// key, so frame order decides the cooldowns.
		for(int i=0; i<keyFrames.Count; i++){
			//physical key frame
			FrameInf frame = (FrameInf)keyFrames[i];
			Game.getGame().useSkill(frame.skillID);
			Game.getGame().updateSkillCDkey();
		}
	}

	// 当keypoint 不够要重新计算cd时用 跟UpdateCDSkill 区别 不改变当前帧的cd时间
	public void updataTempCDSkill()
	{
		Game.getGame().setTempSkillCDkey();
		// Walks all getMykeyNum slots, using a skill only where a frame exists but advancing every
		// slot, then commits. For example, two frames and four keys use two skills and advance
		// four times.
		for (int i=0; i<Game.getGame().getMykeyNum(); i++)
		{
			if (keyFrames != null && i<keyFrames.Count)
			{
				//physical key frame
				FrameInf frame = (FrameInf)keyFrames[i];
				Game.getGame().useSkill(frame.skillID);
			}
			Game.getGame().updateSkillCDkey();
		}
		Game.getGame().setSkillCDkey();
	}
	
	public void cleanUp(){
		//必须在清楚帧前 当掉所有"消息"引用
		frameListener = null;
		
		keyFrames.Clear();

		PopAllKeyFrame();
		
		for (int i = 0; i < 4; i++) {
			frameIcons[i].gameObject.active = false;
		}
		// With no frames left, this only resets cooldowns and redraws the line.
		DrawKeyFrame();
		cancelSign.gameObject.SetActiveRecursively(false);
	}
	//拿到移动帧合并成一个数组
	public ArrayList GetMovePosList() {
		ArrayList returnList = new ArrayList();
		for (int i = 0; i < keyFrames.Count; i++) {
			FrameInf keyFrame = (FrameInf)keyFrames[i];
			if (keyFrame.keyType == enumKeyType.KeyType_Move) {
				ArrayList frameList = keyFrame.frames;
				for (int j = 0; j < frameList.Count; j++) {
					returnList.Add(frameList[j]);
				}
			}
		}
		return returnList;
	}
	//拿到每个移动帧的Vector3组
	public ArrayList GetAllMoveKey() {
		ArrayList returnArrayList = new ArrayList();
		for (int i = 0; i < keyFrames.Count; i++) {
			FrameInf keyFrame = (FrameInf)keyFrames[i];
			if (keyFrame.keyType == enumKeyType.KeyType_Move) {
				ArrayList frameList = keyFrame.frames;
				// Each entry is a Vector3[] array built from that frame's points.
				returnArrayList.Add(frameList.ToArray(typeof(Vector3)));
			}
		}
		return returnArrayList;
	}
	
	//key frome 统一通道
	public void insertAFrame(FrameInf frame) {
		//开始画2d线
		if(lineCom == null) {
			lineCom = GetComponent<DrawLineComponent>();
			
			if (frame.keyType != enumKeyType.KeyType_Move) {
				lineCom.AddSurplusMoveKey();
			}
		}
		
		// Frames beyond getKeyNum are dropped, but only after the line setup above has run.
		if(keyFrames.Count >= Game.getGame().getKeyNum()) {
			return ;
		}

		Game.getGame().playSound(audio, enumSound.addFrame);
		
		// Stores the same list object, not a copy of the points.
		frame.addition["roadPoints"] = frame.frames;
		keyFrames.Add(frame);

		cancelSign.gameObject.SetActiveRecursively(true);

		// After Add, the new frame's slot is Count - 1, so frameIcons needs at least that many
		// entries.
		Vector3 frameSignPos = frameIcons[keyFrames.Count - 1].transform.localPosition;
		cancelSign.localPosition = frameSignPos;
		
		// imageId stays 0 when getSkillInfo returns null.
		int imageId = 0;
		sProt5110SkillItem skillItem = Game.getGame().getSkillInfo(frame.skillID);
		if (skillItem != null) {
			imageId = skillItem._skillImageId;
		}
		frameIcons[keyFrames.Count-1].spriteName = "SkillSign_" + imageId;
		frameIcons[keyFrames.Count-1].color = (Color)(new Vector4(1,1,1, 1));
		frameIcons[keyFrames.Count-1].gameObject.active = true;
		GameObject skillSet = NGUITools.AddChild(frameIcons[keyFrames.Count - 1].transform.parent.gameObject, skillSetPrefab);
		skillSet.transform.localPosition = frameSignPos;
		if (Game.getGame().currentDevice == DeviceType.pad)
			frameIcons[keyFrames.Count - 1].transform.localScale = new Vector3(36, 36, 1);
		else
			frameIcons[keyFrames.Count - 1].transform.localScale = new Vector3(70, 70, 1);

		DrawKeyFrame();

		if (keyFrames.Count >= 4) {
			// 4技能格全部放入完毕，禁掉其他读cd的技能图标
			Game.getGame().gameGUI.disableAllSkills();
			// 将submit的按钮做动画播放
			Game.getGame().gameGUI.SubmitButtonAni(true);
		}

		// 技能放入后，更新popup显示范围
		Game.getGame().gameGUI.UpdatePopUp();
	}

	public void cancelAKeyFrame() {
		// When a listener is set it handles the cancel; otherwise the last frame is removed.
		// Either way markers, cooldowns and lines are redrawn.
		if (frameListener != null) {
			frameListener.doCancel();
		} else {
			Cancelframes();
		}

		DrawKeyFrame();
	}
	public void Cancelframes(){

		if(keyFrames.Count > 0){
			keyFrames.RemoveAt(keyFrames.Count - 1);
			// After RemoveAt, Count equals the removed entry's index, so this hides its icon.
			frameIcons [keyFrames.Count].gameObject.active = false;

			if(keyFrames.Count > 0){
				Vector3 v =frameIcons[keyFrames.Count - 1].transform.localPosition;
				cancelSign.localPosition = v;
			}else{
				cancelSign.gameObject.SetActiveRecursively(false);
			}
			
			
		}		
	}

	public int keyFrameCount() {
		if (keyFrames == null) {
			return 0;
		}
		return keyFrames.Count;
	}
	
	public FrameInf getLastKeyFrame() {
		if (keyFrames.Count > 0) {
			FrameInf frame = (FrameInf)keyFrames[keyFrames.Count-1];
			return frame;
		}
		
		return null;
	}
	
	//倒序遍历每个关键帧 找出有移动帧的关键帧
	public FrameInf getLastKeyFrameMove(){
		if (keyFrames == null) {
			return null;
		}

		for(int i=keyFrames.Count - 1; i >= 0; --i) {
			FrameInf tempKeyFrame = (FrameInf)keyFrames[i];
			if (tempKeyFrame.keyType == enumKeyType.KeyType_Move) {
				return tempKeyFrame;
			}
		}
		
		return null;
	}

	public ArrayList getKeyframes() {
		return keyFrames;
	}

	/// <summary>
	/// Previews the next free slot, index keyFrames.Count, at half alpha and moves the cancel sign
	/// onto it. frameIcons must have more entries than there are frames.
	/// </summary>
	public void signAFrame(int imageId) {
		frameIcons[keyFrames.Count].spriteName = "SkillSign_" + imageId;
		frameIcons[keyFrames.Count].color = (Color)(new Vector4(1,1,1, 0.5f));
		frameIcons [keyFrames.Count].gameObject.active = true;
		if (Game.getGame().currentDevice == DeviceType.pad)
			frameIcons[keyFrames.Count].transform.localScale = new Vector3(36, 36, 1);
		else
			frameIcons[keyFrames.Count].transform.localScale = new Vector3(70, 70, 1);

		cancelSign.gameObject.SetActiveRecursively(true);
		cancelSign.localPosition = frameIcons[keyFrames.Count].transform.localPosition;
	}

	public void cancelAFrameSign() {
		// Once every slot is filled there is no preview to undo, so nothing changes.
		if (keyFrames.Count < frameIcons.Length) {
			frameIcons[keyFrames.Count].color = (Color)(new Vector4(1,1,1, 1));
			frameIcons [keyFrames.Count].gameObject.active = false;
			if (keyFrames.Count > 0) {
				cancelSign.gameObject.SetActiveRecursively(true);
				cancelSign.localPosition = frameIcons[keyFrames.Count-1].transform.localPosition;
			}
			else {
				cancelSign.gameObject.SetActiveRecursively(false);
			}
		}
	}
	
}
