using UnityEngine;

// The battle screen: it registers itself with Game, keeps the operating camera and acts on its buttons.
public class GameGUI : MonoBehaviour
{
	public ShipManager shipMgr = new ShipManager();
	public UIAnchor displayAnchor;
	public UIImageButton[] skillButtons = new UIImageButton[0];
	public UITweener submitButtonTween;
	public UITable popUpTable;
	public GameObject exitButton;

	[HideInInspector]
	public Camera opCam;

	void Awake()
	{
		Game.getGame().gameGUI = this;
	}

	public void setOpCam(Camera cam)
	{
		opCam = cam;
	}

	public void disableAllSkills()
	{
		foreach (UIImageButton button in skillButtons)
			button.enabled = false;
	}

	public void SubmitButtonAni(bool play)
	{
		submitButtonTween.enabled = play;
	}

	public void UpdatePopUp()
	{
		if (popUpTable != null)
			popUpTable.repositionNow = true;
	}

	public void openExit()
	{
		exitButton.SetActive(true);
	}
}
