// Stand-in of Unity's WWWForm: fields encoded as application/x-www-form-urlencoded.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine {
	public sealed class WWWForm {
		readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();

		public Dictionary<string, string> headers {
			get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; }
		}
		public byte[] data {
			get {
				StringBuilder sb = new StringBuilder();
				foreach (KeyValuePair<string, string> f in m_Fields) {
					if (sb.Length > 0) sb.Append('&');
					sb.Append(Uri.EscapeDataString(f.Key)).Append('=').Append(Uri.EscapeDataString(f.Value));
				}
				return Encoding.UTF8.GetBytes(sb.ToString());
			}
		}
	}
}
