// Stand-in of Photon's OperationRequest: an operation code and its parameters, sent by PhotonPeer.OpCustom.
using System.Collections.Generic;

namespace ExitGames.Client.Photon {
	public class OperationRequest {
		public byte OperationCode;
		public Dictionary<byte, object> Parameters;
	}
}
