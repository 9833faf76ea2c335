// Stand-in for the game server (a game's server is not rebuilt here): a plain relay, no game rules. On
// loopback it takes connections that speak one JSON object a line, keeps every line a client sends, and sends
// lines to every client: whoever runs it plays the server's part. It also takes the voice upload as an HTTP
// proxy (absolute URLs, through http_proxy): it stores the posted file and answers with the URL that serves it
// back.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public class GameServer : IDisposable
{
	readonly TcpListener games;
	readonly TcpListener http;
	readonly List<StreamWriter> clients = new List<StreamWriter>();
	readonly ConcurrentDictionary<string, byte[]> files = new ConcurrentDictionary<string, byte[]>();
	int fileCount;

	// Every line a client sent, in order.
	public readonly BlockingCollection<string> Received = new BlockingCollection<string>();
	// The player id of every upload, in order.
	public readonly ConcurrentQueue<string> Uploaders = new ConcurrentQueue<string>();
	public event Action<string> LineReceived;

	// Port 0 takes a free port.
	public GameServer(int gamePort, int httpPort)
	{
		games = new TcpListener(IPAddress.Loopback, gamePort);
		games.Start();
		http = new TcpListener(IPAddress.Loopback, httpPort);
		http.Start();
		Background(() => Accept(games, ServeGame));
		Background(() => Accept(http, ServeHttp));
	}

	public int GamePort { get { return ((IPEndPoint)games.LocalEndpoint).Port; } }
	public int HttpPort { get { return ((IPEndPoint)http.LocalEndpoint).Port; } }

	public int ClientCount { get { lock (clients) return clients.Count; } }

	public void Send(string line)
	{
		lock (clients)
			foreach (StreamWriter client in clients.ToArray())
			{
				try { client.WriteLine(line); }
				catch (IOException) { clients.Remove(client); }
			}
	}

	public byte[] File(string url)
	{
		byte[] data;
		return files.TryGetValue(url.Substring(url.LastIndexOf('/') + 1), out data) ? data : null;
	}

	public void Dispose()
	{
		games.Stop();
		http.Stop();
		lock (clients)
			foreach (StreamWriter client in clients) client.BaseStream.Dispose();
	}

	static void Background(ThreadStart work)
	{
		Thread thread = new Thread(work);
		thread.IsBackground = true;
		thread.Start();
	}

	static void Accept(TcpListener listener, Action<TcpClient> serve)
	{
		try
		{
			while (true)
			{
				TcpClient client = listener.AcceptTcpClient();
				Background(() => serve(client));
			}
		}
		catch (SocketException) { }
		catch (ObjectDisposedException) { }
	}

	void ServeGame(TcpClient client)
	{
		NetworkStream stream = client.GetStream();
		StreamWriter writer = new StreamWriter(stream);
		writer.AutoFlush = true;
		lock (clients) clients.Add(writer);
		try
		{
			StreamReader reader = new StreamReader(stream);
			string line;
			while ((line = reader.ReadLine()) != null)
			{
				Received.Add(line);
				if (LineReceived != null) LineReceived(line);
			}
		}
		catch (IOException) { }
		catch (ObjectDisposedException) { }
		lock (clients) clients.Remove(writer);
	}

	void ServeHttp(TcpClient client)
	{
		using (client)
		using (NetworkStream stream = client.GetStream())
		{
			try
			{
				string[] request = ReadLine(stream).Split(' ');
				Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
				for (string header = ReadLine(stream); header.Length > 0; header = ReadLine(stream))
					headers[header.Substring(0, header.IndexOf(':'))] = header.Substring(header.IndexOf(':') + 1).Trim();
				Uri url = new Uri(request[1]);
				byte[] answer;
				if (request[0] == "POST")
					answer = Encoding.UTF8.GetBytes(Store(url, headers, ReadBody(stream, headers)));
				else
					answer = File(url.AbsolutePath);
				string status = answer != null ? "200 OK" : "404 Not Found";
				answer = answer ?? new byte[0];
				byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Length: " + answer.Length + "\r\nConnection: close\r\n\r\n");
				stream.Write(head, 0, head.Length);
				stream.Write(answer, 0, answer.Length);
			}
			catch (IOException) { }
		}
	}

	// Keeps the posted file and answers with the URL that serves it back.
	string Store(Uri url, Dictionary<string, string> headers, byte[] body)
	{
		string type = headers["Content-Type"];
		byte[] boundary = Encoding.ASCII.GetBytes("--" + type.Substring(type.IndexOf("boundary=") + 9).Trim('"'));
		string id = Interlocked.Increment(ref fileCount) + ".zip";
		for (int at = IndexOf(body, boundary, 0); at >= 0;)
		{
			int next = IndexOf(body, boundary, at + boundary.Length);
			if (next < 0) break;
			int start = at + boundary.Length + 2;
			int split = IndexOf(body, Encoding.ASCII.GetBytes("\r\n\r\n"), start);
			string partHeaders = Encoding.UTF8.GetString(body, start, split - start);
			byte[] content = new byte[next - 2 - (split + 4)];
			Array.Copy(body, split + 4, content, 0, content.Length);
			if (partHeaders.Contains("filename")) files[id] = content;
			else if (partHeaders.Contains("playerId")) Uploaders.Enqueue(Encoding.UTF8.GetString(content));
			at = next;
		}
		return "http://" + url.Authority + "/voice/" + id;
	}

	static byte[] ReadBody(Stream stream, Dictionary<string, string> headers)
	{
		MemoryStream body = new MemoryStream();
		string length;
		if (headers.TryGetValue("Content-Length", out length))
			Copy(stream, body, int.Parse(length));
		else
			for (int size = Convert.ToInt32(ReadLine(stream), 16); size > 0; size = Convert.ToInt32(ReadLine(stream), 16))
			{
				Copy(stream, body, size);
				ReadLine(stream);
			}
		return body.ToArray();
	}

	static void Copy(Stream from, Stream to, int count)
	{
		byte[] buffer = new byte[count];
		for (int read = 0; read < count;)
		{
			int n = from.Read(buffer, read, count - read);
			if (n == 0) throw new IOException("cut short");
			read += n;
		}
		to.Write(buffer, 0, count);
	}

	static string ReadLine(Stream stream)
	{
		StringBuilder line = new StringBuilder();
		for (int b = stream.ReadByte(); b >= 0 && b != '\n'; b = stream.ReadByte())
			if (b != '\r') line.Append((char)b);
		return line.ToString();
	}

	static int IndexOf(byte[] data, byte[] pattern, int start)
	{
		for (int i = start; i <= data.Length - pattern.Length; i++)
		{
			int j = 0;
			while (j < pattern.Length && data[i + j] == pattern[j]) j++;
			if (j == pattern.Length) return i;
		}
		return -1;
	}
}
