// The kinds of notice.
public enum NotifyType
{
	None = 0,
	Message = 1,
	Invite = 2
}
