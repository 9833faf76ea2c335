/*
 * Holds one ship's battle state and the move keys of its round, which NextProt5106Key hands out
 * oldest first; the other methods forward to components looked up when called: a child
 * DrawLineComponent, the ShipHealth on this object and the SignBlink on the map sign.
 */
using UnityEngine;
using System.Collections.Generic;

// A ship of the battle: who sails it, its kind and state, its speeds and the keys of its round.
public class ShipController : MonoBehaviour
{
	public long _playId;
	public string shipName;
	public int shipType;
	public bool isFindType;
	public bool isVisible = true;
	public State shipState = State.floating;
	public enumActionState actionState = enumActionState.shipActionState_Alive;
	public float speed = 5;
	public float rotateTime = 2;
	public int disturbedBy = -1;
	public GameObject mapSign;
	public Queue<sProt5106KeyList> keyList = new Queue<sProt5106KeyList>();

	public int ShipType()
	{
		return shipType;
	}

	public enumActionState getState()
	{
		return actionState;
	}

	public float moveSpeed()
	{
		return speed;
	}

	/// <summary>
	/// Seconds to turn half a circle.
	/// </summary>
	public float rotateSpeedT()
	{
		return rotateTime;
	}

	public bool NextProt5106Key(out sProt5106KeyList key)
	{
		// On an empty queue key is null and the result is false, so callers can take keys in a
		// loop until false.
		key = keyList.Count > 0 ? keyList.Dequeue() : null;
		return key != null;
	}

	public void ShipMoveNode()
	{
		DrawLineComponent line = GetComponentInChildren<DrawLineComponent>();
		if (line != null)
			line.ShipMoveNode();
	}

	public void showSmoke()
	{
		GetComponent<ShipHealth>().showSmoke();
	}

	public void hideSmoke()
	{
		GetComponent<ShipHealth>().hideSmoke();
	}

	public void blink()
	{
		if (mapSign != null && mapSign.GetComponent<SignBlink>() != null)
			mapSign.GetComponent<SignBlink>().blink();
	}

	public void setDisturbed(int skillId)
	{
		disturbedBy = skillId;
	}

	public void setVisible(bool visible, bool alive)
	{
		isVisible = visible;
		// This only marks death: alive set to true leaves actionState as it was.
		if (!alive)
			actionState = enumActionState.shipActionState_Dead;
	}
}
