/*
 * Shows invites and other notices both as stacked popups and as rows in a scrollable table, and
 * matches a popup to its row by item id. Server callbacks only set flags, and Update turns them
 * into notices or into agreeInvitingEvent. Answering from either place removes the notice from
 * both places. An invite answer registers its reply callback just before sending. At most three
 * popups stay up, and each slot is 150 units high.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Timers;

public class NotificationView : MonoBehaviour,OWTableViewDelegate
{
	public GameObject notifyViewContainer;

	public OWTableView notifyTable;
	
	private List<NotifyView> notifyViews;
	/// <summary>
	/// A row's table index is its position in this list, so each change to the list is followed by
	/// reloadData.
	/// </summary>
	private List<NotifyItem> notifys;
	
	/// <summary>
	/// Ids only grow, so a popup can still find its row after the rows shift.
	/// </summary>
	private int notifyId;
	
	/// <summary>
	/// When this is true, new notices go to the list only and no popup is made.
	/// </summary>
	private bool isListShow;
	
	private bool isCB5809 = false;
	private bool isCB5839 = false;
	private bool isCB5812 = false;
	private bool isCB5840 = false;
	
	private GameObject notifyViewPrefab;
	private GameObject notifyCellPrefab;
	private GameObject tipViewPrefab;
	
	public event OnEventWithBool agreeInvitingEvent;	// bool = true（practise）/false（battle）
	
	private void Awake()
	{
		notifyViews = new List<NotifyView>();
		notifys = new List<NotifyItem>();
		notifyViewPrefab = Resources.Load("UI/Notification/NotifyView") as GameObject;
		notifyCellPrefab = Resources.Load("UI/Notification/NotifyCell") as GameObject;
		tipViewPrefab = Resources.Load("UI/Tips/TipView") as GameObject;
	}
	
	private void Start ()
	{
	}
	
	/// <summary>
	/// Each flag is cleared before it is handled, so one callback yields one notice or one event.
	/// </summary>
	private void Update ()
	{
		if (isCB5812)
		{
			isCB5812 = false;
			// send5808 sets this reply callback for each answer, and it is dropped here on its
			// first arrival. The event fires whichever answer was sent.
			Game.getGame().cancelDelegate(5812, callBack5812);
			
			if (agreeInvitingEvent != null)
			{
				agreeInvitingEvent(false);
			}
		}
		
		if (isCB5809)
		{
			isCB5809 = false;
			// Invites that arrive while the player is already in a team are dropped without a
			// notice.
			if (!Game.getGame().inTeam)
			{
				sProt5809 info5809 = Game.getGame().info5809;
				NotifyItem ni = new NotifyItem();
				ni.isPractise = false;
				ni.type = NotifyType.Invite;
				ni.tip = info5809._nickName+" invite you to join his team.\n Agree?";
				ni.cancelStr = "No";
				ni.sureStr = "Yes";			
				ni.teamId = info5809._teamId;
				ni.playerId = info5809._playerId;
				addANotify(ni);
			}
		}
		
		if (isCB5840)
		{
			isCB5840 = false;
			Game.getGame().cancelDelegate(5840, callBack5840);
			
			if (agreeInvitingEvent != null)
			{
				agreeInvitingEvent(true);
			}
		}
		if (isCB5839)
		{
			isCB5839 = false;
			
			if (!Game.getGame().inTeam)
			{
				sProt5839 info5839 = Game.getGame().info5839;
				NotifyItem ni = new NotifyItem();
				ni.isPractise = true;
				ni.type = NotifyType.Invite;
				ni.tip = info5839._nickName+" invite you to join his practise game.\n Agree?";
				ni.cancelStr = "No";
				ni.sureStr = "Yes";				
				ni.teamId = info5839._teamId;
				ni.playerId = info5839._playerId;
				addANotify(ni);
			}
		}
	}
	
	private void OnEnable()
	{
		Game.getGame().setDelegate(5809, callBack5809);
		Game.getGame().setDelegate(5839, callBack5839);
	}
	
	private void OnDisable()
	{
		Game.getGame().cancelDelegate(5809, callBack5809);
		Game.getGame().cancelDelegate(5839, callBack5839);
	}
	
	/// <summary>
	/// The item always gets a table row. A popup is added only when the list is hidden, and its
	/// buttons are wired by notice type.
	/// </summary>
	public void addANotify(NotifyItem notifyItem)
	{
		notifyItem.id = notifyId;
		notifyId++;
		notifys.Add(notifyItem);
		
		// reloadData does nothing without a delegate, so the delegate is set before each reload.
		notifyTable.setDelegate(this);
		notifyTable.reloadData();
		
		// From four rows on, a scroll to the end waits for the table's next layout, since
		// reloadData resets the drag position.
		if (notifys.Count >= 4)
		{
			notifyTable.setScroll(1.0f, true);
		}
		
		if (!isListShow)
		{
			GameObject tempGo = NGUITools.AddChild(notifyViewContainer, notifyViewPrefab);
			NotifyView notifyView = tempGo.GetComponent<NotifyView>();
			notifyView.initNotifyView(notifyItem);
			if (notifyItem.type == NotifyType.Invite)
			{
				notifyView.sureEvent += viewAgreeInviting;
				notifyView.cancelEvent += viewRefuseInviting;
			}
			else
			{
				notifyView.sureEvent += handleViewNotify;
				notifyView.cancelEvent += handleViewNotify;
			}
			notifyView.disappearEvent += autoDestroyChild;

			// Fading the oldest popup runs autoDestroyChild at once, which removes it from
			// notifyViews before the loop below. So when three popups are up, three stay up.
			if (notifyViews.Count >= 3)
			{
				NotifyView nv = notifyViews[0];
				nv.autoDisappear();
			}
			
			if (notifyViews.Count > 0)
			{
				for (int i = 0; i < notifyViews.Count; i ++)
				{
					NotifyView nv = notifyViews[i];
					TweenPosition tp = nv.tweenPos;

					// Each older popup moves up one slot. With two popups, index 0 goes from 150
					// to 300 and index 1 goes from 0 to 150.
					tp.from = new Vector3(0, (notifyViews.Count - 1) * 150 - i * 150, 0);
					tp.to = new Vector3(0, (notifyViews.Count) * 150 - i * 150, 0);
					tp.duration = 0.3f;
					tp.Reset();
					tp.Play(true);
				}
			}
			
			notifyViews.Add(notifyView);
		}
	}
	
	void testAdd()
	{
		NotifyItem ni = new NotifyItem();
		ni.type = NotifyType.None;
		ni.tip = "You've got a message!";
		ni.cancelStr = "No";
		ni.sureStr = "Yes";
		addANotify(ni);
	}
	
	void switchList()
	{
		isListShow = !isListShow;
		
	}
	/// <summary>
	/// Takes a table index. It fades the popup that has the same id, then drops the row, and
	/// reloadData renumbers the rest.
	/// </summary>
	void handleCellNotify(int index, bool isPra)
	{
		NotifyItem ni = notifys[index];
		for (int i = 0; i < notifyViews.Count; i ++)
		{
			NotifyView nv = notifyViews[i];
			if (nv.getNotifyItem().id == ni.id)
			{
				nv.autoDisappear();
			}
		}
		notifys.RemoveAt(index);
		
		notifyTable.setDelegate(this);
		notifyTable.reloadData();
		
		if (notifys.Count >= 4)
		{
			notifyTable.setScroll(1.0f, true);
		}
	}
	
	void handleViewNotify(int id, bool isPra)
	{
		//delete list item data
		for (int i = 0; i < notifys.Count; i ++)
		{
			NotifyItem ni = notifys[i];
			if (ni.id == id)
			{
				notifys.Remove(ni);
				notifyTable.setDelegate(this);
				notifyTable.reloadData();
			}
		}
		
		//change View
		for (int i = 0; i < notifyViews.Count; i ++)
		{
			NotifyView nv = notifyViews[i];
			if (nv.getNotifyItem().id == id)
			{
				nv.autoDisappear();
			}
		}
		
		if (notifys.Count >= 4)
		{
			notifyTable.setScroll(1.0f, true);
		}
	}
	
	#region for NotifyCell event
	/// <summary>
	/// The item is read first because handleCellNotify removes it and shifts the indices.
	/// </summary>
	void cellAgreeInviting(int index, bool isPra)
	{
		NotifyItem ni = notifys[index];
		handleCellNotify(index, isPra);

		// When the player is already in a team the notice is still removed, but no reply is sent.
		if (Game.getGame().inTeam)
		{
			WSMessageBox.DoModal(null, -1, Localization.instance.Get("Login_1005"), "You're already in a team!!", Localization.instance.Get("Sure"), null, false);
			return;
		}

		if (!isPra)
		{
			send5808(ni, 1);
		}
		else
		{
			send5836(ni, 1);
		}
	}
	
	void cellRefuseInviting(int index, bool isPra)
	{
		NotifyItem ni = notifys[index];
		handleCellNotify(index, isPra);
		if (!isPra)
		{
			send5808(ni, 0);
		}
		else
		{
			send5836(ni, 0);
		}
	}
	#endregion
	
	#region for NotifyView event
	void viewAgreeInviting(int id, bool isPra)
	{
		// The item is found before handleViewNotify runs, since that call fades the popup and
		// drops it from notifyViews.
		NotifyItem ni = notifyViews.Find(nv => nv.getNotifyItem().id == id).getNotifyItem();
		handleViewNotify(id, isPra);

		if (Game.getGame().inTeam)
		{
			WSMessageBox.DoModal(null, -1, Localization.instance.Get("Login_1005"), "You're already in a team!!", Localization.instance.Get("Sure"), null, false);
			return;
		}

		if (!isPra)
		{
			send5808(ni, 1);
		}
		else
		{
			send5836(ni, 1);
		}
	}
	
	void viewRefuseInviting(int id, bool isPra)
	{
		NotifyItem ni = notifyViews.Find(nv => nv.getNotifyItem().id == id).getNotifyItem();
		handleViewNotify(id, isPra);
		if (!isPra)
		{
			send5808(ni, 0);
		}
		else
		{
			send5836(ni, 0);
		}
	}
	#endregion
	
	/// <summary>
	/// Only popups older than the leaving one move down a slot. With three popups and index 2
	/// leaving, index 1 goes from 150 to 0 and index 0 goes from 300 to 150.
	/// </summary>
	void autoDestroyChild(GameObject go)
	{
		NotifyView leavingView = go.GetComponent<NotifyView>();
		for (int i = notifyViews.IndexOf(leavingView) - 1 ; i >= 0 ; i--)
		{
			NotifyView nv = notifyViews[i];
			TweenPosition tp = nv.tweenPos;
			tp.from = new Vector3(0, (notifyViews.Count - 1) * 150 - i * 150, 0);
			tp.to = new Vector3(0, (notifyViews.Count - 2) * 150 - i * 150, 0);
			tp.duration = 0.3f;
			tp.Reset();
			tp.Play(true);
		}
		
		// The view is removed last so that the slot math above still counts the leaving popup.
		notifyViews.Remove(leavingView);
	}
	
	/// <summary>
	/// Both fields come from the notice that was answered.
	/// </summary>
	private void send5808(NotifyItem ni, int sure)
	{
		JSONObject json5808 = new JSONObject();
		json5808.AddField("cmd", 5808);
		json5808.AddField("playerId", ni.playerId);
		json5808.AddField("teamId", ni.teamId);
		json5808.AddField("sure", sure);
		// The callback is set before sending so the reply has a handler, and Update cancels it on
		// its first arrival.
		Game.getGame().setDelegate(5812, callBack5812);
		Game.getGame().getRequest().SendGet(json5808, null);
	}
	
	/// <summary>
	/// The room id sent is the team id of the practise invite that was answered.
	/// </summary>
	private void send5836(NotifyItem ni, int sure)
	{
		JSONObject json5836 = new JSONObject();
		json5836.AddField("cmd", 5836);
		json5836.AddField("playerId", ni.playerId);
		json5836.AddField("roomId", ni.teamId);
		json5836.AddField("sure", sure);
		Game.getGame().setDelegate(5840, callBack5840);
		Game.getGame().getRequest().SendGet(json5836, null);
	}
	
	/// <summary>
	/// The player and room ids come from the latest practise invite held by Game, not from a
	/// notice.
	/// </summary>
	private void send6207(int sure)
	{
		JSONObject json6207 = new JSONObject();
		json6207.AddField("cmd", 6207);
		json6207.AddField("playerId", Game.getGame().info5839._playerId);
		json6207.AddField("roomId", Game.getGame().info5839._teamId);
		json6207.AddField("sure", sure);
		Game.getGame().getRequest().SendGet(json6207, null);
	}
	
	#region call back from JConnection
	private void callBack5812()
	{
		isCB5812 = true;
	}
	
	private void callBack5809()
	{
		isCB5809 = true;
	}
	
	private void callBack5840()
	{
		isCB5840 = true;
	}
	
	private void callBack5839()
	{
		isCB5839 = true;
	}
	#endregion
	
	#region OWTableViewDelegate
	
	/// <summary>
	/// OWTableView calls this on each reload to learn how many rows to build.
	/// </summary>
	public int numberOfCellInTableView(UITable table)
	{
		return notifys.Count;
	}

	/// <summary>
	/// Builds a fresh cell on each call. Invite cells send replies, and other cells only dismiss
	/// the notice on either button.
	/// </summary>
	public OWTableViewCell configCellAtIndex(UITable table, int index)
	{
		NotifyItem ni = notifys[index];
		GameObject tempGo = NGUITools.AddChild(table.gameObject, notifyCellPrefab);
		NotifyCell notifyCell = tempGo.GetComponent<NotifyCell>();
		notifyCell.configNotifyCell(ni.type, ni.isPractise, ni.tip, ni.cancelStr, ni.sureStr);
		if (ni.type == NotifyType.Invite)
		{
			notifyCell.sureEvent += cellAgreeInviting;
			notifyCell.cancelEvent += cellRefuseInviting;
		}
		else
		{
			notifyCell.sureEvent += handleCellNotify;
			notifyCell.cancelEvent += handleCellNotify;
		}

		return notifyCell;
	}
	
	#endregion
}
