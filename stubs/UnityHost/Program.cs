// The start: a console program that does the engine's part. It starts the game server stand-in on
// 127.0.0.1, loads SplashScene, runs frames with a fixed Time.deltaTime, and reads the player's typed
// commands from standard input or a file.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		StartServer();
		Scenes.Install();
		Engine.SceneLoaded += name => Console.WriteLine("[scene] " + name);

		bool realTime = args.Length == 0 && !Console.IsInputRedirected;
		TextReader input = args.Length > 0 ? File.OpenText(args[0]) : Console.In;
		var lines = new BlockingCollection<string>();
		new Thread(() => {
			string line;
			while ((line = input.ReadLine()) != null)
			{
				lines.Add(line);
			}
			lines.CompleteAdding();
		}) { IsBackground = true }.Start();

		Engine.LoadScene("SplashScene");
		var commands = new Commands();
		while (true)
		{
			string line;
			if (lines.TryTake(out line))
			{
				if (!commands.Run(line))
				{
					break;
				}
				continue;
			}
			if (lines.IsCompleted)
			{
				break;
			}
			Engine.Frame();
			if (realTime)
			{
				Thread.Sleep((int)(Engine.FrameTime * 1000));
			}
		}
		GameServer.PatchServer.Stop();
		GameServer.GameServerHost.Stop();
		return 0;
	}

	/// The server and patch server stand-ins on free loopback ports; the game's server, chat and patch
	/// addresses point at them.
	public static void StartServer()
	{
		int port = GameServer.GameServerHost.Start();
		P3NetworkMgr.serverAddress = "127.0.0.1:" + port;
		ExitGames.Client.Photon.Chat.ChatClient.ServerAddress = "127.0.0.1:" + port;
		string patch = GameServer.PatchServer.Start(Engine.ResourcesPath);
		P3VersionFile.Instance.baseURL = patch + Application.platform + "/";
		// The patch scene's and the patch test's fixed addresses.
		WWW.AddressMap["http://192.168.0.7/"] = patch;
		WWW.AddressMap["http://203.0.113.7/"] = patch;
	}
}
