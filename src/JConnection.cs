using UnityEngine;
using System.Collections.Concurrent;
using System.IO;
using System.Net.Sockets;
using System.Threading;

// The connection to the game server: TCP to the address in the text asset "Server" ("host port"), one JSON
// object a line each way. A reader thread queues what arrives; Update hands each message to Game on the main
// thread. A failed connection is logged, never thrown.
public class JConnection : MonoBehaviour
{
	private TcpClient _client;
	private StreamWriter _writer;
	private readonly ConcurrentQueue<string> _received = new ConcurrentQueue<string>();

	void Awake()
	{
		string[] address = ((TextAsset)Resources.Load("Server")).text.Trim().Split(' ');
		try
		{
			_client = new TcpClient(address[0], int.Parse(address[1]));
			_writer = new StreamWriter(_client.GetStream());
			_writer.AutoFlush = true;
			StreamReader reader = new StreamReader(_client.GetStream());
			Thread thread = new Thread(() => Read(reader));
			thread.IsBackground = true;
			thread.Start();
		}
		catch (SocketException e)
		{
			Debug.LogError("No connection to the game server " + address[0] + ":" + address[1] + ": " + e.Message);
		}
	}

	private void Read(StreamReader reader)
	{
		try
		{
			string line;
			while ((line = reader.ReadLine()) != null)
				_received.Enqueue(line);
		}
		catch (IOException)
		{
		}
		catch (System.ObjectDisposedException)
		{
		}
	}

	void Update()
	{
		string line;
		while (_received.TryDequeue(out line))
			Game.getGame().OnMessage(line);
	}

	void OnDestroy()
	{
		if (_client != null)
			_client.Close();
	}

	public void SendGet(JSONObject request, object callback)
	{
		if (_writer == null)
		{
			Debug.LogError("Not connected: " + request.print() + " is not sent");
			return;
		}
		try
		{
			_writer.WriteLine(request.print());
		}
		catch (IOException e)
		{
			Debug.LogError("Sending " + request.print() + " failed: " + e.Message);
		}
	}
}
