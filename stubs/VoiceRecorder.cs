// Stand-in for the native voice-record plug-in (a device, not to be had here): no microphone is read. On stop
// it writes a silent WAV file as long as the recording lasted, then sends the time in seconds and the file's
// path by name to the named object, as the plug-in does.
using System.Globalization;
using System.IO;
using UnityEngine;

public static class VoiceRecorder
{
	const int SampleRate = 8000;
	static string receiver, bytesCallback, timeCallback;
	static float startedAt = -1f;

	public static void Start(string receiverObjectName, string bytesCallbackName, string timeCallbackName)
	{
		receiver = receiverObjectName;
		bytesCallback = bytesCallbackName;
		timeCallback = timeCallbackName;
		startedAt = Time.time;
	}

	public static void Stop()
	{
		if (startedAt < 0f) return;
		float seconds = Time.time - startedAt;
		startedAt = -1f;
		string path = Path.Combine(Path.GetTempPath(), "record-" + System.Guid.NewGuid() + ".wav");
		WriteSilence(path, (int)(seconds * SampleRate));
		GameObject target = GameObject.Find(receiver);
		if (target == null) return;
		target.SendMessage(timeCallback, seconds.ToString("0.0", CultureInfo.InvariantCulture));
		target.SendMessage(bytesCallback, path);
	}

	// 16-bit mono PCM.
	static void WriteSilence(string path, int samples)
	{
		using (BinaryWriter w = new BinaryWriter(File.Create(path)))
		{
			w.Write(System.Text.Encoding.ASCII.GetBytes("RIFF"));
			w.Write(36 + samples * 2);
			w.Write(System.Text.Encoding.ASCII.GetBytes("WAVEfmt "));
			w.Write(16);
			w.Write((short)1);
			w.Write((short)1);
			w.Write(SampleRate);
			w.Write(SampleRate * 2);
			w.Write((short)2);
			w.Write((short)16);
			w.Write(System.Text.Encoding.ASCII.GetBytes("data"));
			w.Write(samples * 2);
			w.Write(new byte[samples * 2]);
		}
	}
}
