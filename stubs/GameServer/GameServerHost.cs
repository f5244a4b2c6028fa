// Stand-in of the game's server: listens on 127.0.0.1 and serves each connection (game requests or chat) on its own thread.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace GameServer {
	/// <summary>
	/// Start(port) binds the loopback address (port 0: a free one) and returns the bound port;
	/// Stop closes the listener and every connection. One account and one chat relay serve all
	/// connections until Stop.
	/// </summary>
	public static class GameServerHost {
		static readonly object s_Lock = new object();
		static TcpListener s_Listener;
		static readonly List<ClientSession> s_Sessions = new List<ClientSession>();

		public static Account Account { get; private set; }
		public static ChatRelay Chat { get; private set; }
		public static bool IsRunning { get { lock (s_Lock) return s_Listener != null; } }
		public static int Port { get; private set; }
		public static Action<string> Log = message => Console.WriteLine("[GameServer] " + message);

		public static int Start(int port = 0) {
			lock (s_Lock) {
				if (s_Listener != null)
					return Port;
				Account = new Account();
				Chat = new ChatRelay();
				TcpListener listener = new TcpListener(IPAddress.Loopback, port);
				listener.Start();
				s_Listener = listener;
				Port = ((IPEndPoint)listener.LocalEndpoint).Port;
				Thread thread = new Thread(() => AcceptLoop(listener));
				thread.IsBackground = true;
				thread.Name = "GameServer accept";
				thread.Start();
				Log("listening on 127.0.0.1:" + Port);
				return Port;
			}
		}

		public static void Stop() {
			ClientSession[] sessions;
			lock (s_Lock) {
				if (s_Listener == null)
					return;
				s_Listener.Stop();
				s_Listener = null;
				sessions = s_Sessions.ToArray();
				s_Sessions.Clear();
			}
			foreach (ClientSession session in sessions)
				session.Close();
			Log("stopped");
		}

		static void AcceptLoop(TcpListener listener) {
			while (true) {
				TcpClient client;
				try {
					client = listener.AcceptTcpClient();
				}
				catch (Exception) {
					return;
				}
				ClientSession session = new ClientSession(client);
				lock (s_Lock) {
					if (s_Listener != listener) {
						client.Close();
						return;
					}
					s_Sessions.Add(session);
				}
				Thread thread = new Thread(() => {
					session.Run();
					lock (s_Lock)
						s_Sessions.Remove(session);
				});
				thread.IsBackground = true;
				thread.Name = "GameServer session";
				thread.Start();
			}
		}
	}
}
