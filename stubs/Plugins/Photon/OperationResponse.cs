// Stand-in of Photon's OperationResponse: the server's answer to an operation, raised in PhotonPeer.Service.
using System.Collections.Generic;

namespace ExitGames.Client.Photon {
	public class OperationResponse {
		public byte OperationCode;
		public short ReturnCode;
		public string DebugMessage;
		public Dictionary<byte, object> Parameters = new Dictionary<byte, object>();

		public object this[byte parameterCode] {
			get {
				object value;
				Parameters.TryGetValue(parameterCode, out value);
				return value;
			}
			set { Parameters[parameterCode] = value; }
		}

		public override string ToString() {
			return string.Format("OperationResponse {0}: ReturnCode: {1}.", OperationCode, ReturnCode);
		}
	}
}
