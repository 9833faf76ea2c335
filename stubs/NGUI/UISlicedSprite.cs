// Stand-in for NGUI's UISlicedSprite (the NGUI library is not to be had here).
public class UISlicedSprite : UISprite
{
}
