// Stand-in of Photon's EventData: a message the server pushes unasked, raised in PhotonPeer.Service.
using System.Collections.Generic;

namespace ExitGames.Client.Photon {
	public class EventData {
		public byte Code;
		public Dictionary<byte, object> Parameters = new Dictionary<byte, object>();

		public object this[byte key] {
			get {
				object value;
				Parameters.TryGetValue(key, out value);
				return value;
			}
			set { Parameters[key] = value; }
		}
	}
}
