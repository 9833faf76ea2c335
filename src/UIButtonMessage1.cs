using UnityEngine;

// Like NGUI's UIButtonMessage, but the clicked button's object goes with the message.
public class UIButtonMessage1 : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick()
	{
		if (target != null && !string.IsNullOrEmpty(functionName))
			target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}
