/*
 * Holds one planned key frame: its kind, position, skill id (-1 when unset) and the road points
 * gathered by AddPoint.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FrameInf
{
	public bool isKeyFrame;
	public enumKeyType keyType;
	public Vector3 framePos;
	public Dictionary<string, object> addition;
	public int skillID= -1;

	public ArrayList frames;

	public FrameInf(bool isKey, enumKeyType keyTp, Vector3 fPos) {
		isKeyFrame = isKey;
		keyType = keyTp;
		framePos = fPos;
		addition = new Dictionary<string, object>();
		frames = new ArrayList();
	}

	public void AddPoint(Vector3 v) {
		frames.Add(v);
	}
}
