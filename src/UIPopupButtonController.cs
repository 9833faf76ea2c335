/*
 * Init replaces any earlier buttons with one new object per item, stacked downwards, each with a
 * UIButtonMessage1 aimed back at this object; OnButton finds the clicked object's place in buttons
 * and calls back with the id of the item at that same place in _items. A disabled item differs
 * only in its grey colour.
 */
using UnityEngine;
using System.Collections.Generic;

// A popup menu: a button per item, in order; a click calls back with the item's id. A disabled item is
// greyed.
public class UIPopupButtonController : MonoBehaviour
{
	public List<GameObject> buttons = new List<GameObject>();

	private UIPopupButtonItem[] _items;
	private OnEventWithStr _callback;

	public void Init(UIPopupButtonItem[] items, OnEventWithStr callback)
	{
		_items = items;
		_callback = callback;
		foreach (GameObject button in buttons)
			Destroy(button);
		// The list is emptied at once, so the new buttons are numbered and placed from 0.
		buttons.Clear();
		foreach (UIPopupButtonItem item in items)
		{
			GameObject button = new GameObject("Button" + buttons.Count);
			button.transform.parent = transform;
			// Each button sits 80 units below the last: the third is at y -160.
			button.transform.localPosition = new Vector3(0, -80 * buttons.Count, 0);
			UILabel label = button.AddComponent<UILabel>();
			label.text = item._name;
			UISprite sprite = button.AddComponent<UISprite>();
			sprite.spriteName = item._spriteName;
			sprite.color = item._enabled ? Color.white : new Color(0.5f, 0.5f, 0.5f);
			UIButtonMessage1 message = button.AddComponent<UIButtonMessage1>();
			message.target = gameObject;
			message.functionName = "OnButton";
			buttons.Add(button);
		}
	}

	void OnButton(GameObject button)
	{
		if (_callback != null)
			_callback(_items[buttons.IndexOf(button)]._id);
	}
}
