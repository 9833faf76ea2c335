// The voice message's channel and target, and the bridge to the voice recorder.
public static class AudioTool
{
	public static int channelId;
	public static long targetId;
	public static string _targetNickName;

	/// <summary>
	/// The recorder calls back by name on the named object: the time with timeCallback, then the file's
	/// path with bytesCallback.
	/// </summary>
	public static void startRecord(string receiverObjectName, string bytesCallback, string timeCallback)
	{
		VoiceRecorder.Start(receiverObjectName, bytesCallback, timeCallback);
	}

	public static void stopRecord()
	{
		VoiceRecorder.Stop();
	}
}
