using UnityEngine;

public class ResetGirl : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Places the object at 58 units right of the negated screen width from Game.ScreenSize, at
        // a fixed y of -143.
        transform.localPosition = new Vector3(-Game.ScreenSize().x + 58, -143, 0);
	}
}
