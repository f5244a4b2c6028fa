namespace Assets.Handlers
{
	using System;
	using System.Collections.Generic;
	using System.IO;

	using ExitGames.Client.Photon;

	using P3FrontServerCommon;

	/// <summary>
	/// Takes the responses to the game's requests. Each one is first paired with its pending request;
	/// the chat channel answers go to the chat panel while it exists; then every response is passed to
	/// every screen registered through P3NetworkMgr.SetNetworkObject, which reads the protocol id and
	/// payload itself.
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

		/// <summary>
		/// The chat panel (made by PhotonChat.Instance as "_P3PanelChat") takes the channel answers
		/// while it exists.
		/// </summary>
		private void RecvChat(dralelor.RES_GAME_PROTOCOL protocol, OperationResponse response)
		{
			string method;
			Type type;
			switch (protocol)
			{
			case dralelor.RES_GAME_PROTOCOL.RES_CHAT_CHANNEL_LIST:
				method = "OnChannelList";
				type = typeof(dralelor.ResChatChannelList);
				break;
			case dralelor.RES_GAME_PROTOCOL.RES_CHAT_CHANNEL_JOIN:
				method = "OnJoin";
				type = typeof(dralelor.ResChatChannelJoin);
				break;
			case dralelor.RES_GAME_PROTOCOL.RES_CHAT_CHANNEL_CHANGE:
				method = "OnChangeChannel";
				type = typeof(dralelor.ResChatChannelChange);
				break;
			default:
				return;
			}
			UnityEngine.GameObject chat = UnityEngine.GameObject.Find("_P3PanelChat");
			if (chat == null)
				return;
			MemoryStream body = new MemoryStream((byte[])response.Parameters[(byte)CustomKeyCode.protobuf]);
			object res = ProtoBuf.Serializer.NonGeneric.Deserialize(type, body);
			chat.SendMessage(method, res, UnityEngine.SendMessageOptions.DontRequireReceiver);
		}

		public override void OnHandleResponse(OperationResponse response)
		{
			object protocol;
			if (response.Parameters.TryGetValue((byte)CustomKeyCode.protobufId, out protocol) && protocol is int)
			{
				((P3NetworkController)controller).ReceivedResPacketForLastRequest((dralelor.RES_GAME_PROTOCOL)(int)protocol);
				// Each request raised the networking count; its response lowers it (the screens that
				// lower it themselves only reach zero sooner).
				PanelBorderMgr.Instance.DecreaseNetworkingEventCount();
				RecvChat((dralelor.RES_GAME_PROTOCOL)(int)protocol, response);
			}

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
