/*
 * Sizes a GUITexture once at start to a 4:3 rectangle that covers the screen.
 */
using UnityEngine;

public class AutoChangeImgSize : MonoBehaviour {
    public GUITexture _guiTexture;
	// Use this for initialization
	void Start () {
		SetImgSize();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void SetImgSize()
    {
        if (_guiTexture == null)
            _guiTexture = GetComponent<GUITexture>();
        if (_guiTexture != null)
        {
            float designWidth = Screen.width;
            float designHeight = Screen.height;
            float designRatio = 4.0f / 3.0f;
            float screenRatio = designWidth / designHeight;
            // Wider screens keep the width and grow the height; narrower ones do the reverse. At
            // 1920x1080 this gives height 1440 and inset y -360, so the top edge meets the screen
            // top.
            if (screenRatio > designRatio)
            {
                designHeight = designWidth / designRatio;
            }
            else
            {
                designWidth = designHeight * designRatio;
            }
            _guiTexture.pixelInset = new Rect(0, Screen.height - designHeight, designWidth, designHeight);
        }

    }
}
