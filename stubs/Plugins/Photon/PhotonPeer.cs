// Stand-in of Photon's PhotonPeer: one TCP connection on loopback; operations go out in order, and Service raises what arrived on the caller's thread.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace ExitGames.Client.Photon {
	/// <summary>
	/// Connect opens the connection on a worker thread, which then reads the server's frames into a
	/// queue. Nothing reaches the listener outside Service / DispatchIncomingCommands: status changes,
	/// operation responses and events are raised there, in arrival order.
	/// </summary>
	public class PhotonPeer {
		readonly object _lock = new object();
		readonly Queue<object> _incoming = new Queue<object>();
		readonly Queue<byte[]> _outgoing = new Queue<byte[]>();
		TcpClient _client;
		NetworkStream _stream;
		int _connection;
		PeerStateValue _state = PeerStateValue.Disconnected;
		int _awaiting;

		public IPhotonPeerListener Listener { get; protected set; }
		public DebugLevel DebugOut = DebugLevel.ERROR;
		public string ServerAddress { get; private set; }

		public PhotonPeer(IPhotonPeerListener listener, ConnectionProtocol protocolType) {
			Listener = listener;
		}

		public PeerStateValue PeerState {
			get { lock (_lock) return _state; }
		}

		/// <summary>
		/// Starts connecting to "host:port" and returns at once; StatusCode.Connect (or
		/// ExceptionOnConnect) follows in a later Service. Only loopback hosts are accepted.
		/// </summary>
		public virtual bool Connect(string serverAddress, string applicationName) {
			int connection;
			lock (_lock) {
				if (_state != PeerStateValue.Disconnected)
					return false;
				_state = PeerStateValue.Connecting;
				connection = ++_connection;
				_outgoing.Clear();
				// What the previous connection left undelivered belongs to it, not to this one.
				_incoming.Clear();
			}
			ServerAddress = serverAddress;
			Thread thread = new Thread(() => Run(connection, serverAddress, applicationName));
			thread.IsBackground = true;
			thread.Name = "PhotonPeer " + serverAddress;
			thread.Start();
			return true;
		}

		void Run(int connection, string serverAddress, string applicationName) {
			TcpClient client = null;
			try {
				IPEndPoint endPoint = ParseLoopback(serverAddress);
				client = new TcpClient(AddressFamily.InterNetwork);
				client.NoDelay = true;
				client.Connect(endPoint);
				NetworkStream stream = client.GetStream();
				PhotonWire.WriteFrame(stream, PhotonWire.EncodeInit(applicationName));
				lock (_lock) {
					if (connection != _connection) {
						client.Close();
						return;
					}
					_client = client;
					_stream = stream;
					_state = PeerStateValue.Connected;
					_incoming.Enqueue(StatusCode.Connect);
					Monitor.PulseAll(_lock);
				}
			}
			catch (Exception e) {
				if (client != null)
					client.Close();
				Fail(connection, StatusCode.ExceptionOnConnect, "Connect to " + serverAddress + " failed: " + e.Message);
				return;
			}

			try {
				while (true) {
					byte[] body = PhotonWire.ReadFrame(client.GetStream());
					if (body == null)
						break;
					object message = PhotonWire.Decode(body);
					lock (_lock) {
						if (connection != _connection)
							return;
						_incoming.Enqueue(message);
						if (message is OperationResponse && _awaiting > 0)
							_awaiting--;
						Monitor.PulseAll(_lock);
					}
				}
				Fail(connection, StatusCode.DisconnectByServer, null);
			}
			catch (Exception e) {
				Fail(connection, StatusCode.Exception, e.Message);
			}
		}

		void Fail(int connection, StatusCode reason, string message) {
			lock (_lock) {
				if (connection != _connection)
					return;
				_connection++;
				CloseLocked();
				if (message != null)
					_incoming.Enqueue(new KeyValuePair<DebugLevel, string>(DebugLevel.ERROR, message));
				_incoming.Enqueue(reason);
				if (reason != StatusCode.ExceptionOnConnect)
					_incoming.Enqueue(StatusCode.Disconnect);
				Monitor.PulseAll(_lock);
			}
		}

		static IPEndPoint ParseLoopback(string serverAddress) {
			int colon = serverAddress.LastIndexOf(':');
			if (colon <= 0)
				throw new ArgumentException("address must be host:port: " + serverAddress);
			string host = serverAddress.Substring(0, colon);
			int port = int.Parse(serverAddress.Substring(colon + 1));
			IPAddress address;
			if (host == "localhost")
				address = IPAddress.Loopback;
			else if (!IPAddress.TryParse(host, out address) || !IPAddress.IsLoopback(address))
				throw new ArgumentException("only loopback servers are reached: " + host);
			return new IPEndPoint(address, port);
		}

		void CloseLocked() {
			if (_client != null)
				_client.Close();
			_client = null;
			_stream = null;
			_outgoing.Clear();
			_awaiting = 0;
			_state = PeerStateValue.Disconnected;
		}

		/// <summary>Closes the connection; StatusCode.Disconnect is raised in the next Service.</summary>
		public virtual void Disconnect() {
			lock (_lock) {
				if (_state == PeerStateValue.Disconnected)
					return;
				_connection++;
				CloseLocked();
				_incoming.Enqueue(StatusCode.Disconnect);
			}
		}

		/// <summary>Queues the operation; it goes out in the next Service / SendOutgoingCommands.</summary>
		public virtual bool OpCustom(OperationRequest operationRequest, bool sendReliable, byte channelId, bool encrypt) {
			byte[] body = PhotonWire.EncodeRequest(operationRequest);
			lock (_lock) {
				if (_state == PeerStateValue.Disconnected || _state == PeerStateValue.Disconnecting) {
					_incoming.Enqueue(new KeyValuePair<DebugLevel, string>(DebugLevel.ERROR, "OpCustom " + operationRequest.OperationCode + " while not connected"));
					return false;
				}
				_outgoing.Enqueue(body);
			}
			return true;
		}

		public virtual bool OpCustom(byte customOpCode, Dictionary<byte, object> customOpParameters, bool sendReliable, byte channelId = 0, bool encrypt = false) {
			OperationRequest request = new OperationRequest();
			request.OperationCode = customOpCode;
			request.Parameters = customOpParameters;
			return OpCustom(request, sendReliable, channelId, encrypt);
		}

		/// <summary>Sends every queued operation once connected; returns false when nothing was sent.</summary>
		public virtual bool SendOutgoingCommands() {
			lock (_lock) {
				if (_state != PeerStateValue.Connected || _outgoing.Count == 0)
					return false;
				try {
					while (_outgoing.Count > 0) {
						PhotonWire.WriteFrame(_stream, _outgoing.Dequeue());
						_awaiting++;
					}
				}
				catch (Exception e) {
					_incoming.Enqueue(new KeyValuePair<DebugLevel, string>(DebugLevel.ERROR, "send failed: " + e.Message));
					_connection++;
					CloseLocked();
					_incoming.Enqueue(StatusCode.SendError);
					_incoming.Enqueue(StatusCode.Disconnect);
				}
				return true;
			}
		}

		/// <summary>Raises one arrived message on the listener; returns true while more are waiting.</summary>
		public virtual bool DispatchIncomingCommands() {
			object message;
			lock (_lock) {
				if (_incoming.Count == 0)
					return false;
				message = _incoming.Dequeue();
			}
			if (message is StatusCode)
				Listener.OnStatusChanged((StatusCode)message);
			else if (message is OperationResponse)
				Listener.OnOperationResponse((OperationResponse)message);
			else if (message is EventData)
				Listener.OnEvent((EventData)message);
			else if (message is KeyValuePair<DebugLevel, string>) {
				KeyValuePair<DebugLevel, string> debug = (KeyValuePair<DebugLevel, string>)message;
				if (debug.Key <= DebugOut)
					Listener.DebugReturn(debug.Key, debug.Value);
			}
			lock (_lock)
				return _incoming.Count > 0;
		}

		/// <summary>
		/// Sends what is queued and raises everything that arrived, on the caller's thread. The server is
		/// on loopback, so Service first waits (up to RoundTripTimeout) for a connect under way and for
		/// the responses to the operations sent: a frame's requests are answered in the next frame
		/// however fast frames run.
		/// </summary>
		public virtual void Service() {
			SendOutgoingCommands();
			WaitForServer();
			while (DispatchIncomingCommands()) {
			}
		}

		/// <summary>Milliseconds Service waits for the server before it raises what has arrived.</summary>
		public static int RoundTripTimeout = 2000;

		void WaitForServer() {
			lock (_lock) {
				DateTime end = DateTime.UtcNow.AddMilliseconds(RoundTripTimeout);
				while (_state == PeerStateValue.Connecting || (_state == PeerStateValue.Connected && _awaiting > 0)) {
					int left = (int)(end - DateTime.UtcNow).TotalMilliseconds;
					if (left <= 0) {
						_awaiting = 0;
						_incoming.Enqueue(new KeyValuePair<DebugLevel, string>(DebugLevel.WARNING, "no answer from " + ServerAddress + " within " + RoundTripTimeout + " ms"));
						return;
					}
					Monitor.Wait(_lock, left);
				}
			}
		}
	}
}
