// Stand-in of the game's patch file server: serves each asset bundle over HTTP on 127.0.0.1, as a zip
// of the data files of the same-named folder under the game's Resources (DataTable.assetBundle: the
// Resources/DataTable files); a bundle with no folder is an empty zip (its art is not here). A .json file
// asked for is the version file: this server's address and the bundles it holds, at version 1.
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace GameServer {
	public static class PatchServer {
		static HttpListener s_Listener;

		/// <summary>Serves the bundles of resourcesPath on a free loopback port; returns "http://127.0.0.1:port/".</summary>
		public static string Start(string resourcesPath) {
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();

			string prefix = "http://127.0.0.1:" + port + "/";
			s_Listener = new HttpListener();
			s_Listener.Prefixes.Add(prefix);
			s_Listener.Start();
			HttpListener listener = s_Listener;
			Thread thread = new Thread(() => Serve(listener, resourcesPath, prefix));
			thread.IsBackground = true;
			thread.Name = "PatchServer";
			thread.Start();
			return prefix;
		}

		public static void Stop() {
			if (s_Listener != null) {
				s_Listener.Close();
				s_Listener = null;
			}
		}

		static void Serve(HttpListener listener, string resourcesPath, string prefix) {
			while (listener.IsListening) {
				HttpListenerContext context;
				try {
					context = listener.GetContext();
				} catch (Exception) {
					return;
				}
				string file = Path.GetFileName(context.Request.Url.AbsolutePath);
				byte[] body = file.EndsWith(".json") ? VersionFile(resourcesPath, prefix) : Zip(Path.Combine(resourcesPath, file.Split('.')[0]));
				context.Response.ContentLength64 = body.Length;
				context.Response.OutputStream.Write(body, 0, body.Length);
				context.Response.Close();
			}
		}

		static byte[] VersionFile(string resourcesPath, string prefix) {
			string files = "";
			foreach (string folder in Directory.GetDirectories(resourcesPath)) {
				string name = Path.GetFileName(folder) + ".assetBundle";
				files += (files.Length > 0 ? "," : "") + "\"" + name + "\":{\"name\":\"" + name + "\",\"ver\":1}";
			}
			return System.Text.Encoding.UTF8.GetBytes("{\"baseURL\":\"" + prefix + "P3/\",\"dicFileInfos\":{" + files + "}}");
		}

		static byte[] Zip(string folder) {
			using (MemoryStream ms = new MemoryStream()) {
				using (ZipArchive zip = new ZipArchive(ms, ZipArchiveMode.Create, true)) {
					if (Directory.Exists(folder)) {
						foreach (string file in Directory.GetFiles(folder))
							zip.CreateEntryFromFile(file, Path.GetFileName(file));
					}
				}
				return ms.ToArray();
			}
		}
	}
}
