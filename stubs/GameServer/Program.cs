// Stand-in for the game's servers: the console program; port from the first argument or GAME_SERVER_PORT.
using System;
using System.Threading;

namespace GameServer
{
	static class Program
	{
		static int Main(string[] args)
		{
			int port = Server.DefaultPort;
			string arg = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("GAME_SERVER_PORT");
			if (!string.IsNullOrEmpty(arg) && !int.TryParse(arg, out port))
			{
				Console.Error.WriteLine("usage: GameServer [port]");
				return 2;
			}
			// The codec logs every packet; the relay alone sends twenty a second.
			UnityEngine.Logger.EnableOutput(false);
			Server server = new Server(port) { Verbose = true };
			server.Start();
			Thread.Sleep(Timeout.Infinite);
			return 0;
		}
	}
}
