// Told by FrameManager when the player cancels a slot while it listens.
public interface IFrameListener
{
	void doCancel();
}
