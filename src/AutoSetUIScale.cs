/*
 * Sets this object's scale at start and on each enable: 1 in the macOS editor and where Game's
 * ScreenPhysicsSize exceeds 7, otherwise 1.25.
 */
using UnityEngine;

public class AutoSetUIScale : MonoBehaviour {

	// Use this for initialization
    public AutoSetUIScale()
    {
    }
	void Start () {

        autoSetUIScale();
	}
    void autoSetUIScale()
    {
        if (Application.platform != RuntimePlatform.OSXEditor)
        {
            if (Game.getGame().ScreenPhysicsSize() > 7.0f)//手机也按这个方式控制，因为ipad有7寸以上的
            {
                gameObject.transform.localScale = Vector3.one;//7寸以上，平板，
            }
            else
            {
                gameObject.transform.localScale = Vector3.one * 1.25f;
            }
        }
        else
        {
            gameObject.transform.localScale = Vector3.one;
        }
    }
    void OnEnable()
    {
        
        autoSetUIScale();
    }
}
