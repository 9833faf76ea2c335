// The sounds that Game.playSound plays (Resources "Sounds/<name>").
public enum enumSound
{
	addFrame = 0,
	matchSuccess = 1,
	mineExplode = 2,
	timeCount = 3,
	warShipBreak = 4
}
