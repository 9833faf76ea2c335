// A chat message (cmd 5400).
public class sProt5400
{
	/// <summary>
	/// These are plain public fields without checks. Each stays at its default, 0 or null, until
	/// something sets it.
	/// </summary>
	public int _channelId;
	public long _playerId;
	public string _playerNickName;
	public int _headImageId;
	public int _messageType;
	public string _message;
	public long _targetPlayerId;
	public string TargetPlayerNickName;
	public float _voicePeriod;
	public string _voiceURL;
}
