// Stand-in of the game's server: the chat relay; channel messages go to the channel's subscribers, private messages to their target and back to the sender.
using System.Collections.Generic;
using ExitGames.Client.Photon;
using ExitGames.Client.Photon.Chat;

namespace GameServer {
	/// <summary>
	/// Every operation, including unknown codes, is answered with return code 0 in this stub. A
	/// missing user id on Authenticate becomes a numbered guest name. Subscribing always succeeds
	/// and creates the channel on first use. Publish sends the message only to the channel's
	/// current members, the sender included when subscribed. A private message goes to its target,
	/// if that user is connected, and back to the sender.
	/// </summary>
	public class ChatRelay {
		readonly object _lock = new object();
		readonly Dictionary<string, List<ClientSession>> _channels = new Dictionary<string, List<ClientSession>>();
		readonly Dictionary<string, ClientSession> _users = new Dictionary<string, ClientSession>();
		int _guests;

		public void Handle(ClientSession session, OperationRequest request) {
			switch (request.OperationCode) {
			case ChatOperationCode.Authenticate: {
				string userId = Get<string>(request, ChatParameterCode.UserId);
				lock (_lock) {
					if (string.IsNullOrEmpty(userId))
						userId = "guest" + (++_guests);
					session.ChatUserId = userId;
					_users[userId] = session;
				}
				Reply(session, request);
				break;
			}
			case ChatOperationCode.Subscribe: {
				string[] channels = Get<string[]>(request, ChatParameterCode.Channels) ?? new string[0];
				bool[] results = new bool[channels.Length];
				lock (_lock) {
					for (int i = 0; i < channels.Length; i++) {
						List<ClientSession> members;
						if (!_channels.TryGetValue(channels[i], out members))
							_channels[channels[i]] = members = new List<ClientSession>();
						if (!members.Contains(session))
							members.Add(session);
						results[i] = true;
					}
				}
				EventData subscribed = new EventData { Code = ChatEventCode.Subscribe };
				subscribed[ChatParameterCode.Channels] = channels;
				subscribed[ChatParameterCode.SubscribeResults] = results;
				session.Send(subscribed);
				Reply(session, request);
				break;
			}
			case ChatOperationCode.Unsubscribe: {
				string[] channels = Get<string[]>(request, ChatParameterCode.Channels) ?? new string[0];
				lock (_lock) {
					foreach (string channel in channels) {
						List<ClientSession> members;
						if (_channels.TryGetValue(channel, out members))
							members.Remove(session);
					}
				}
				EventData unsubscribed = new EventData { Code = ChatEventCode.Unsubscribe };
				unsubscribed[ChatParameterCode.Channels] = channels;
				session.Send(unsubscribed);
				Reply(session, request);
				break;
			}
			case ChatOperationCode.Publish: {
				string channel = Get<string>(request, ChatParameterCode.Channel);
				object message;
				request.Parameters.TryGetValue(ChatParameterCode.Message, out message);
				ClientSession[] members = new ClientSession[0];
				lock (_lock) {
					List<ClientSession> list;
					if (channel != null && _channels.TryGetValue(channel, out list))
						members = list.ToArray();
				}
				EventData messages = new EventData { Code = ChatEventCode.ChatMessages };
				messages[ChatParameterCode.Channel] = channel;
				messages[ChatParameterCode.Senders] = new string[] { session.ChatUserId };
				messages[ChatParameterCode.Messages] = new object[] { message };
				foreach (ClientSession member in members)
					member.Send(messages);
				Reply(session, request);
				break;
			}
			case ChatOperationCode.SendPrivate: {
				string target = Get<string>(request, ChatParameterCode.UserId);
				object message;
				request.Parameters.TryGetValue(ChatParameterCode.Message, out message);
				ClientSession targetSession = null;
				lock (_lock) {
					if (target != null)
						_users.TryGetValue(target, out targetSession);
				}
				EventData privateMessage = new EventData { Code = ChatEventCode.PrivateMessage };
				privateMessage[ChatParameterCode.Sender] = session.ChatUserId;
				privateMessage[ChatParameterCode.UserId] = target;
				privateMessage[ChatParameterCode.Message] = message;
				if (targetSession != null && targetSession != session)
					targetSession.Send(privateMessage);
				session.Send(privateMessage);
				Reply(session, request);
				break;
			}
			default:
				Reply(session, request);
				break;
			}
		}

		public void Leave(ClientSession session) {
			lock (_lock) {
				foreach (List<ClientSession> members in _channels.Values)
					members.Remove(session);
				ClientSession current;
				if (session.ChatUserId != null && _users.TryGetValue(session.ChatUserId, out current) && current == session)
					_users.Remove(session.ChatUserId);
			}
		}

		static void Reply(ClientSession session, OperationRequest request) {
			session.Send(new OperationResponse { OperationCode = request.OperationCode, ReturnCode = 0 });
		}

		static T Get<T>(OperationRequest request, byte key) where T : class {
			object value;
			request.Parameters.TryGetValue(key, out value);
			return value as T;
		}
	}
}
