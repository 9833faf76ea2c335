// The kind of device the game runs on: a pad has a screen above 7 inches.
public enum DeviceType
{
	iPhone = 0,
	pad = 1
}
