namespace Assets.Handlers
{
	using System;
	using System.Collections.Generic;

	using ExitGames.Client.Photon;

	using P3FrontServerCommon;

	/// <summary>
	/// Takes the responses to the game's requests. Each one is first paired with its pending request,
	/// then passed to every screen registered through P3NetworkMgr.SetNetworkObject; each screen reads
	/// the protocol id and payload itself.
	/// </summary>
	public class P3NetworkServerResponseHandler : PhotonOperationHandler
	{
		public delegate void PacketFunc(OperationResponse response);

		private readonly Dictionary<eNetworkObjectType, PacketFunc> _networkObjects = new Dictionary<eNetworkObjectType, PacketFunc>();

		public P3NetworkServerResponseHandler(P3NetworkController controller) : base(controller)
		{
		}

		public override byte Code
		{
			get { return (byte)FrontServerProtocols.Request; }
		}

		public void SetNetworkObject(eNetworkObjectType type, PacketFunc func)
		{
			if (func == null)
				_networkObjects.Remove(type);
			else
				_networkObjects[type] = func;
		}

		public override void OnHandleResponse(OperationResponse response)
		{
			object protocol;
			if (response.Parameters.TryGetValue((byte)CustomKeyCode.protobufId, out protocol) && protocol is int)
				((P3NetworkController)controller).ReceivedResPacketForLastRequest((dralelor.RES_GAME_PROTOCOL)(int)protocol);

			// A copy, since a screen may register or leave while it handles the response.
			foreach (KeyValuePair<eNetworkObjectType, PacketFunc> pair in new List<KeyValuePair<eNetworkObjectType, PacketFunc>>(_networkObjects))
			{
				try
				{
					pair.Value(response);
				}
				catch (Exception e)
				{
					UnityEngine.Debug.LogError(pair.Key + " RecvEvent: " + e);
				}
			}
		}
	}
}
