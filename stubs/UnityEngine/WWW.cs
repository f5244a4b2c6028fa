// Stand-in of Unity's WWW: file:// reads the file, http(s):// to loopback goes through HttpClient in the background;
// any other host is unreachable (error set). It reports done from the frame after it was made, waiting for the answer then.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine {
	public class WWW : IDisposable {
		static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };
		const int kWaitMilliseconds = 20000;

		readonly Task m_Task;
		readonly int m_Frame;
		byte[] m_Bytes = new byte[0];
		string m_Error;
		Texture2D m_Texture;
		AssetBundle m_Bundle;

		public string url { get; private set; }

		/// <summary>Address settings the host fills: a url starting with a key is fetched from its value instead.</summary>
		public static readonly Dictionary<string, string> AddressMap = new Dictionary<string, string>();

		public WWW(string url) : this(url, null, (Dictionary<string, string>)null) { }
		public WWW(string url, byte[] postData) : this(url, postData, (Dictionary<string, string>)null) { }
		public WWW(string url, WWWForm form) : this(url, form == null ? null : form.data, form == null ? null : form.headers) { }
		public WWW(string url, byte[] postData, Hashtable headers) : this(url, postData, ToDictionary(headers)) { }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers) {
			this.url = url;
			m_Frame = Time.frameCount;
			string address = url;
			foreach (KeyValuePair<string, string> m in AddressMap) {
				if (address != null && address.StartsWith(m.Key, StringComparison.Ordinal)) { address = m.Value + address.Substring(m.Key.Length); break; }
			}
			m_Task = Task.Run(() => Fetch(address, postData, headers));
		}

		static Dictionary<string, string> ToDictionary(Hashtable h) {
			if (h == null) return null;
			Dictionary<string, string> d = new Dictionary<string, string>();
			foreach (DictionaryEntry e in h) d[e.Key.ToString()] = e.Value == null ? "" : e.Value.ToString();
			return d;
		}

		void Fetch(string address, byte[] postData, Dictionary<string, string> headers) {
			try {
				Uri uri;
				if (!Uri.TryCreate(address, UriKind.Absolute, out uri)) { m_Error = "Malformed URL: " + address; return; }
				if (uri.IsFile) {
					if (!File.Exists(uri.LocalPath)) { m_Error = "Couldn't open file " + uri.LocalPath; return; }
					m_Bytes = File.ReadAllBytes(uri.LocalPath);
					return;
				}
				if (uri.Scheme != "http" && uri.Scheme != "https") { m_Error = "Unsupported URL: " + address; return; }
				// Only loopback is reached; Unity would contact any other host instead of failing
				// here.
				if (!uri.IsLoopback) { m_Error = "Couldn't resolve host '" + uri.Host + "'"; return; }
				HttpRequestMessage req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, uri);
				if (postData != null) req.Content = new ByteArrayContent(postData);
				if (headers != null) {
					foreach (KeyValuePair<string, string> h in headers) {
						if (!req.Headers.TryAddWithoutValidation(h.Key, h.Value) && req.Content != null) {
							req.Content.Headers.Remove(h.Key);
							req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
						}
					}
				}
				using (HttpResponseMessage resp = s_Client.SendAsync(req).GetAwaiter().GetResult()) {
					m_Bytes = resp.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
					if (!resp.IsSuccessStatusCode) m_Error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
				}
			} catch (Exception e) {
				Exception inner = e is AggregateException && e.InnerException != null ? e.InnerException : e;
				m_Error = inner is HttpRequestException ? "Failed to connect to " + address + ": " + inner.Message : inner.Message;
			}
		}

		// Done from the frame after it was made; then waits for the answer so the frame loop stays deterministic.
		public bool isDone {
			get {
				// Unlike Unity's, isDone is false in the creating frame, then blocks up to 20
				// seconds and is true even on timeout.
				if (Time.frameCount <= m_Frame) return false;
				if (m_Task.IsCompleted) return true;
				m_Task.Wait(kWaitMilliseconds);
				if (!m_Task.IsCompleted && m_Error == null) m_Error = "Request timeout";
				return true;
			}
		}
		void Finish() { if (!m_Task.IsCompleted) m_Task.Wait(kWaitMilliseconds); }

		/// <summary>
		/// Only 0 or 1, possibly blocking; Unity's progress rises with the download.
		/// </summary>
		public float progress { get { return isDone ? 1f : 0f; } }
		public string error { get { return isDone ? m_Error : null; } }
		public byte[] bytes { get { Finish(); return m_Bytes; } }
		public string text {
			get {
				byte[] b = bytes;
				int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(b, skip, b.Length - skip);
			}
		}
		public Texture2D texture {
			get {
				// Kept after the first read; Unity makes a new Texture2D on every read.
				if ((object)m_Texture == null) {
					m_Texture = new Texture2D(2, 2) { name = Path.GetFileNameWithoutExtension(url ?? "") };
					m_Texture.LoadImage(bytes);
				}
				return m_Texture;
			}
		}
		public AssetBundle assetBundle {
			get {
				if ((object)m_Bundle == null && m_Error == null) m_Bundle = AssetBundle.FromBytes(Path.GetFileNameWithoutExtension(url ?? ""), bytes);
				return m_Bundle;
			}
		}
		public AudioClip audioClip { get { return new AudioClip { name = Path.GetFileNameWithoutExtension(url ?? "") }; } }

		public static WWW LoadFromCacheOrDownload(string url, int version) {
			// Always downloads; Unity loads a cached copy of that version.
			WWW w = new WWW(url);
			Caching.MarkCached(url, version);
			return w;
		}
		/// <summary>
		/// Unity checks the crc; here it is ignored.
		/// </summary>
		public static WWW LoadFromCacheOrDownload(string url, int version, uint crc) { return LoadFromCacheOrDownload(url, version); }

		/// <summary>
		/// Empty; Unity's Dispose aborts the download.
		/// </summary>
		public void Dispose() { }
	}
}
