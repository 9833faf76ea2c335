// Starts the stand-in game server (see GameServer.cs) on loopback: it prints every line a client sends and
// sends every line typed on standard input to every client.
using System;

public static class Program
{
	public static void Main(string[] args)
	{
		int gamePort = args.Length > 0 ? int.Parse(args[0]) : 9100;
		int httpPort = args.Length > 1 ? int.Parse(args[1]) : 9180;
		using (GameServer server = new GameServer(gamePort, httpPort))
		{
			server.LineReceived += line => Console.WriteLine("client: " + line);
			Console.WriteLine("Game server on 127.0.0.1:" + server.GamePort + "; voice upload through http_proxy=http://127.0.0.1:" + server.HttpPort);
			Console.WriteLine("Each line typed here goes to every client, e.g. {\"cmd\":5809,\"playerId\":7,\"teamId\":3,\"nickName\":\"Ann\"}");
			string line;
			while ((line = Console.ReadLine()) != null)
				server.Send(line);
		}
	}
}
