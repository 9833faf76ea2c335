// Stand-in for NGUI's UISprite (the NGUI library is not to be had here): it keeps its sprite's name.
public class UISprite : UIWidget
{
	public string spriteName = "";
}
