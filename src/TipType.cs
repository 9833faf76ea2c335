// The kinds of tip box.
public enum TipType
{
	MessageWith1Button = 0,
	MessageWith2Buttons = 1
}
