using UnityEngine;

// A player's card on the match confirmation screen: dark until the player confirms, then light.
public class ConfirmVSCard : MonoBehaviour
{
	public sProt5890Item _cardInfo;
	public UILabel playerLabel;
	public UISprite cardSprite;

	public void ShowInfo()
	{
		playerLabel.text = _cardInfo._playerId.ToString();
		ShowLight();
	}

	public void ShowDark()
	{
		cardSprite.color = new Color(0.3f, 0.3f, 0.3f);
	}

	public void ShowLight()
	{
		cardSprite.color = Color.white;
	}
}
