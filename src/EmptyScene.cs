/*
 * Draws a single Enter button and loads the ServerChoose scene when it is clicked.
 */
using UnityEngine;

public class EmptyScene : MonoBehaviour {

	void OnGUI () {
        if (GUI.Button(new Rect(100, 40, 200, 80), "Enter"))
        {
            Application.LoadLevel("ServerChoose");
        }
	}
}
