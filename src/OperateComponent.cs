using UnityEngine;
using System.Collections.Generic;

// The base of the ways a ship is operated: the slots, the ship, the skill in hand and the operating camera.
public class OperateComponent : MonoBehaviour, IFrameListener
{
	public FrameManager frameMgr;
	public ShipController currentShipController;
	public bool isOn;
	public int skillID = -1;

	public Camera opCam
	{
		get
		{
			Transform t = Game.getGame().getOpCamT();
			return t != null ? t.camera : null;
		}
	}

	public virtual void setUpValues(Dictionary<string, object> dic)
	{
		frameMgr = (FrameManager)dic["frameMgr"];
		currentShipController = (ShipController)dic["curShipController"];
	}

	/// <summary>
	/// The ship's point on the screen.
	/// </summary>
	public virtual Vector3 finalPos()
	{
		if (opCam == null || currentShipController == null)
			return Vector3.zero;
		return opCam.WorldToScreenPoint(currentShipController.transform.position);
	}

	public virtual void doCancel()
	{
		frameMgr.Cancelframes();
	}
}
