// Chat channels, as sProt5400._channelId gives them.
public enum EmChannelType
{
	ECT_WORLD = 0,
	ECT_SYSTEM = 1
}
