// Stand-in for NGUI's UIImageButton with the project's own setFixed (the NGUI library is not to be had here):
// when fixed, its sprite keeps the fixed size.
using UnityEngine;

public class UIImageButton : MonoBehaviour
{
	public bool isFixed;
	public Vector2 fixedSize;

	public void setFixed(bool isFixed, Vector2 size)
	{
		this.isFixed = isFixed;
		fixedSize = size;
	}

	void LateUpdate()
	{
		UISprite sprite = GetComponentInChildren<UISprite>();
		if (isFixed && sprite != null) sprite.transform.localScale = new Vector3(fixedSize.x, fixedSize.y, 1f);
	}
}
