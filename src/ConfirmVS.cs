/*
 * Shows the match-confirmation screen with one card per player: the local player's card comes
 * first and shows full info, the rest start dark, and a countdown runs from the server's time
 * left. The view sends confirm 1 for 5891 at start and lights other players' cards as 5891 results
 * arrive. On 5892 it either starts the combat countdown with all cards shown or closes itself.
 * Handlers for both codes are registered in OnEnable and removed in OnDisable.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ConfirmVS : UIViewBase {

	public UILabel _lbTime;
	public GameObject[] _line0;
	public GameObject[] _line1;
	// Use this for initialization
	void Start () 
	{
		if (audio == null) 
		{
			AudioSource aud = gameObject.AddComponent<AudioSource>();
			Game.getGame().playSound(aud,enumSound.matchSuccess);
		}
		Game.getGame().playSound(audio,enumSound.matchSuccess);
		base.Start();

		InitGrid();
		ShowConfirmDialg();
    	StartCoroutine(CountForConfirm(Game.getGame().info5890._timeLeft));
	}

	private GameObject _msgBox;
	private void ShowConfirmDialg()
	{
		send5891(1);
	}

	private void ConfirmBoxDeleg(int userData, int btIndex)
	{
		// Button 0 confirms (1); any other button declines (0).
		if (btIndex == 0)//redeploy
		{
			send5891(1);
		}
		else
		{
			send5891(0);
		}
	}

	private List<ConfirmVSCard> _cards;
	private void InitGrid()
	{
		GameObject card = (GameObject)Resources.Load("Prefabs/ConfirmVSCard");
		sProt5890 info = Game.getGame().info5890;
		long playId = Game.getGame().playid;
		//主力舰
		ArrayList col0 = info._warShipList;
		//潜艇
		ArrayList col1 = info._submarineList;
		// The local player's side goes into the first row: warships by default, or submarines if
		// the player's id is found in the submarine list.
		for (int i = 0; i < info._submarineList.Count; i++)
		{
			if (((sProt5890Item)info._submarineList[i])._playerId == playId)
			{
				col0 = info._submarineList;
				col1 = info._warShipList;
				break;
			}
		}
		
		_cards = new List<ConfirmVSCard>();
		//主力舰
		for (int i = 0; i < col0.Count && i < _line0.Length; i++)
		{
			// Cards are made only up to the lower of the list size and the number of row slots.
			GameObject obj = NGUITools.AddChild(_line0[i], card);
			ConfirmVSCard cd = obj.GetComponent<ConfirmVSCard>();
			cd._cardInfo = (sProt5890Item)col0[i];
			_cards.Add(cd);
			// If the player's card is not first, its data is swapped with card 0, so _cards[0]
			// holds the local player's data.
			if (cd._cardInfo._playerId == playId && i != 0)
			{
				sProt5890Item temp = cd._cardInfo;
				cd._cardInfo = _cards[0]._cardInfo;
				_cards[0]._cardInfo = temp;
			}
		}
		//潜艇
		for (int i = 0; i < col1.Count && i < _line1.Length; i++)
		{
			GameObject obj = NGUITools.AddChild(_line1[i], card);
			ConfirmVSCard cd = obj.GetComponent<ConfirmVSCard>();
			cd._cardInfo = (sProt5890Item)col1[i];
			_cards.Add(cd);
		}
		_cards[0].ShowInfo();

		for (int i = 1; i < _cards.Count; i++)
		{
			_cards[i].ShowDark();
		}
	}

	void OnEnable()
	{
		Game.getGame().setDelegate(5891, this.callBack5891);
		Game.getGame().setDelegate(5892, this.callBack5892);
	}

	void OnDisable()
	{
		base.OnDisable();
		Game.getGame().cancelDelegate(5891, this.callBack5891);
		Game.getGame().cancelDelegate(5892, this.callBack5892);
	}

	void callBack5891()
	{
		sProt5891 info = Game.getGame().info5891;
		foreach (sProt5891Item item in info._shipList)
		{
			ShowCard(item);
		}
		foreach (sProt5891Item item in info._submarineList)
		{
			ShowCard(item);
		}
	}

	void ShowCard(sProt5891Item info)
	{
		if (info._state == 1)
		{
			// The search starts at 1 because card 0 is the local player, already showing full
			// info; only state 1 lights a card.
			for (int i = 1; i < _cards.Count; i++)
			{
				if (_cards[i]._cardInfo._playerId == info._playerId)
				{
					_cards[i].ShowLight();
					break;
				}
			}
		}
	}

	void callBack5892()
	{
		sProt5892 info = Game.getGame().info5892;
		switch(info._result)
		{
		case Prot5892Result.AllConfirmed:
			// StopAllCoroutines also ends CountForConfirm, so only the combat countdown writes
			// _lbTime.
			StopAllCoroutines();
			StartCoroutine(CountForCombat(info._timeLeft));
			break;
		case Prot5892Result.BackToPool:
			CloseView();
			break;
		case Prot5892Result.Stopped:
			CloseView();
			break;
		default:
			break;
		}
	}

    private void CloseView()
    {
        if (_msgBox != null)
        {
            Destroy(_msgBox);
            _msgBox = null;
        }
        Destroy(gameObject);
    }

	private IEnumerator CountForConfirm(long timeLeft)
    {
		// Milliseconds become whole seconds, truncated: 15500 becomes 15, shown from 15 down to 1
		// a second apart, then 0.
		int i = (int)(timeLeft * 0.001f);
        while(i > 0)
        {
            _lbTime.text = i.ToString();            
            yield return new WaitForSeconds (1);
            i--;
        }
        _lbTime.text = "0";
    }

	private IEnumerator CountForCombat(long timeLeft)
	{
		foreach (ConfirmVSCard card in _cards)
		{
			card.ShowInfo();
		}

		int i = (int)(timeLeft * 0.001f);
		while(i > 0)
		{
			_lbTime.text = i.ToString();            
			yield return new WaitForSeconds (1);
			i--;
		}
		_lbTime.text = "0";
	}

	private void send5891(int confirm)
	{
		// Results are handled by callBack5891, which OnEnable registers for 5891; SendGet is given
		// no callback.
		JSONObject req = new JSONObject(JSONObject.Type.OBJECT);
		req.AddField("cmd", 5891);
		req.AddField("confirm", confirm);
        
		Game.getGame().getRequest().SendGet(req, null);
	}
}
