/*
 * Two-button prompt with a message label. Init sets the captions and stores one delegate per
 * button. It attaches a UIButtonMessage1 to each button that calls ButtonMessageCallback here. The
 * callback matches the clicked object to a button and runs that button's delegate. Unassigned
 * buttons or an unassigned label are skipped.
 */
using UnityEngine;

public class UserShipNumPrompt : MonoBehaviour
{
	public GameObject _leftButton;
	public GameObject _rightButton;
	public UILabel _leftButStr;
	public UILabel _rightButStr;
	public UILabel _label;
	public GameObject _gameObjec;
	
	private ButtonEventDelegate _leftEvent;
	private ButtonEventDelegate _rightEvent;
	
	public void Init(string leftButStr,ButtonEventDelegate leftEvent,string rightButStr,ButtonEventDelegate rightEvent,string message)
	{
		if(_leftButton != null)
		{
			// The caption label must be assigned whenever its button is; only the button is
			// null-checked.
			_leftButStr.text = leftButStr;
			_leftEvent = leftEvent;
			UIButtonMessage1 buttonMessage = _leftButton.AddComponent<UIButtonMessage1>();
			if(buttonMessage != null)
			{
				buttonMessage.target = gameObject;
				buttonMessage.functionName = "ButtonMessageCallback";
			}
		}
		
		if(_rightButton != null)
		{
			_rightButStr.text = rightButStr;
			_rightEvent = rightEvent;
			UIButtonMessage1 buttonMessage = _rightButton.AddComponent<UIButtonMessage1>();
			if(buttonMessage != null)
			{
				buttonMessage.target = gameObject;
				buttonMessage.functionName = "ButtonMessageCallback";
			}
		}
		
		if(_label != null)
		{
			_label.text = message;
		}
	}
	
	public void UpdateMessage(string message)
	{
		if(_label != null)
		{
			_label.text = message;
		}
	}
	
	public void SetActive(bool active)
	{
		// Toggles _gameObjec and all its children; _gameObjec must be assigned.
		_gameObjec.SetActiveRecursively(active);
	}
	
	private void ButtonMessageCallback(GameObject obj)
	{
		// An object matching neither button, or a null delegate, does nothing.
		if(obj == _leftButton)
		{
			if(_leftEvent != null)
			{
				_leftEvent();
			}
		}
		else if(obj == _rightButton)
		{
			if(_rightEvent != null)
			{
				_rightEvent();
			}
		}
	}
	
}
