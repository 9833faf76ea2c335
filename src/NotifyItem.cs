/*
 * Data for one notice, shared by its popup and its table row.
 */
using UnityEngine;

public class NotifyItem
{
	public int id;
	
	public NotifyType type;

	public bool isPractise;
	public string tip;
	public string cancelStr;
	public string sureStr;
	public int teamId;
	public long playerId;
}
