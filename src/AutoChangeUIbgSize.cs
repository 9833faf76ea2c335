/**
 * 自动缩放适应手机分辨率屏幕大小
 * **/

using UnityEngine;

public class AutoChangeUIbgSize : MonoBehaviour {

    public AutoChangeUIbgSize()
    {

    }
	// Use this for initialization
	void Start () {
        // Scales to the screen size on start and again on each enable.
        transform.localScale = new Vector3(Game.ScreenSize().x, Game.ScreenSize().y, 1);
	    
	}
	
	// Update is called once per frame
	void Update () {
	}

    void OnEnable()
    {
        transform.localScale = new Vector3(Game.ScreenSize().x, Game.ScreenSize().y, 1);
    }
}
