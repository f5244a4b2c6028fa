// Stand-in of the game's server: one client connection; reads its frames and answers game requests or chat operations.
using System;
using System.Net.Sockets;
using ExitGames.Client.Photon;
using ExitGames.Client.Photon.Chat;

namespace GameServer {
	/// <summary>
	/// A connection becomes a chat connection when its first operation is the chat Authenticate;
	/// otherwise each operation is a game request, answered by the Responder.
	/// </summary>
	public class ClientSession {
		readonly TcpClient _client;
		readonly NetworkStream _stream;
		readonly object _writeLock = new object();

		public string Application { get; private set; }
		public string ChatUserId { get; set; }

		public ClientSession(TcpClient client) {
			_client = client;
			_client.NoDelay = true;
			_stream = client.GetStream();
		}

		public void Run() {
			try {
				byte[] body;
				while ((body = PhotonWire.ReadFrame(_stream)) != null) {
					object message = PhotonWire.Decode(body);
					if (message is string) {
						Application = (string)message;
						continue;
					}
					OperationRequest request = message as OperationRequest;
					if (request == null)
						continue;
					if (request.Parameters == null)
						request.Parameters = new System.Collections.Generic.Dictionary<byte, object>();
					if (ChatUserId != null || request.OperationCode == ChatOperationCode.Authenticate)
						GameServerHost.Chat.Handle(this, request);
					else
						Send(Answer(request));
				}
			}
			catch (Exception e) {
				if (!(e is System.IO.IOException) && !(e is ObjectDisposedException))
					GameServerHost.Log("session error: " + e);
			}
			finally {
				if (ChatUserId != null)
					GameServerHost.Chat.Leave(this);
				Close();
			}
		}

		/// <summary>Every request gets a response; one the stand-in cannot make comes back as failed.</summary>
		static OperationResponse Answer(OperationRequest request) {
			try {
				return Responder.Answer(request);
			}
			catch (Exception e) {
				GameServerHost.Log("request failed: " + e);
				return new OperationResponse { OperationCode = request.OperationCode, ReturnCode = -1, DebugMessage = e.Message };
			}
		}

		public void Send(OperationResponse response) {
			if (response != null)
				Write(PhotonWire.EncodeResponse(response));
		}

		public void Send(EventData eventData) {
			Write(PhotonWire.EncodeEvent(eventData));
		}

		void Write(byte[] body) {
			try {
				lock (_writeLock)
					PhotonWire.WriteFrame(_stream, body);
			}
			catch (Exception) {
				Close();
			}
		}

		public void Close() {
			_client.Close();
		}
	}
}
