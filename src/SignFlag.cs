/*
 * On start, lifts the object to local y=20 and makes the SignBlink in its children blink, then
 * drops it to y=-10 three seconds later.
 */
using UnityEngine;
using System.Collections;

public class SignFlag : MonoBehaviour {

	// Use this for initialization
	void Start () {
        transform.localPosition = new Vector3(0, 20, 0);
        GetComponentInChildren<SignBlink>().blink();
        StartCoroutine(down());
	}

    IEnumerator down()
    {
        yield return new WaitForSeconds(3f);
        transform.localPosition = new Vector3(0, -10, 0);
    }
}
