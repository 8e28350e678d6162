// Stands in for the game build and the viewer that 005's NexusFramework starts as "<exe> -Nexus <port>":
// it listens on 127.0.0.1:<port> and serves one tool connection at a time (see GameLink). It renders nothing.
// Its log goes to stdout, and is also appended to the file that the environment variable GAMESTANDIN_LOG names.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace GameStandIn
{
	static class Program
	{
		static void Main(string[] args)
		{
			int port = int.Parse(args[Array.IndexOf(args, "-Nexus") + 1]);
			TcpListener listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			Log("listening on 127.0.0.1:" + port);
			while (true)
			{
				using (TcpClient tool = listener.AcceptTcpClient())
				{
					Log("tool connected");
					new GameLink(tool.GetStream()).Run();
					Log("tool disconnected");
				}
			}
		}

		public static void Log(string text)
		{
			Console.WriteLine("[GameStandIn] " + text);
			string file = Environment.GetEnvironmentVariable("GAMESTANDIN_LOG");
			if (!string.IsNullOrEmpty(file))
				File.AppendAllText(file, text + Environment.NewLine);
		}
	}
}
