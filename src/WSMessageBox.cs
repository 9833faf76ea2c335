/*
 * Builds the whole box in code: DoModal makes a new object holding this component, child labels
 * for the title and message, and one or two button labels. Each button's UIButtonMessage1 is aimed
 * at this box with OnButton as its function name. OnButton hands the stored userData and the
 * pressed button's index in buttons to the callback, then destroys the box.
 */
using UnityEngine;

// A message box: a title, a message and one or two buttons; a button calls back with its index and closes
// the box.
public class WSMessageBox : MonoBehaviour
{
	public UILabel titleLabel;
	public UILabel messageLabel;
	/// <summary>
	/// There are two slots. The second stays null when DoModal gets no second button text.
	/// </summary>
	public GameObject[] buttons = new GameObject[2];

	private WSMessageBoxDelegate _callback;
	private int _userData;

	public static void DoModal(WSMessageBoxDelegate callback, int userData, string title, string message, string button0, string button1, bool flag)
	{
		WSMessageBox box = new GameObject("WSMessageBox").AddComponent<WSMessageBox>();
		box._callback = callback;
		box._userData = userData;
		box.titleLabel = box.AddLabel("Title", title);
		box.messageLabel = box.AddLabel("Message", message);
		box.buttons[0] = box.AddButton(button0);
		if (button1 != null)
			box.buttons[1] = box.AddButton(button1);
	}

	private UILabel AddLabel(string name, string text)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = transform;
		UILabel label = go.AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	private GameObject AddButton(string text)
	{
		GameObject button = AddLabel("Button", text).gameObject;
		UIButtonMessage1 message = button.AddComponent<UIButtonMessage1>();
		message.target = gameObject;
		message.functionName = "OnButton";
		return button;
	}

	void OnButton(GameObject button)
	{
		// A null callback, as UserInfo passes, only closes the box. IndexOf gives 0 or 1 for these
		// buttons and -1 for any other object.
		if (_callback != null)
			_callback(_userData, System.Array.IndexOf(buttons, button));
		Destroy(gameObject);
	}
}
