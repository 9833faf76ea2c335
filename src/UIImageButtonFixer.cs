/*
 * On Start, passes fixedSize to setFixed on this object's UIImageButton, if present.
 */
using UnityEngine;

public class UIImageButtonFixer : MonoBehaviour {

    public Vector2 fixedSize;
	// Use this for initialization
	void Start () {
        UIImageButton ib = GetComponent<UIImageButton>();
        //修正按下、鼠标放上去与常态的图片不一致问题
        if (ib != null) {
            ib.setFixed(true, fixedSize);
        }
	}
}
