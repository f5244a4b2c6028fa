// Stand-in of Photon Chat's ChatChannel: a channel's name and the messages received in it, with their senders.
using System.Collections.Generic;

namespace ExitGames.Client.Photon.Chat {
	public class ChatChannel {
		public readonly string Name;
		public readonly List<string> Senders = new List<string>();
		public readonly List<object> Messages = new List<object>();
		public int MessageLimit;
		public bool IsPrivate { get; internal set; }

		public ChatChannel(string name) {
			Name = name;
		}

		public void Add(string sender, object message) {
			Senders.Add(sender);
			Messages.Add(message);
			TruncateMessages();
		}

		public void Add(string[] senders, object[] messages) {
			Senders.AddRange(senders);
			Messages.AddRange(messages);
			TruncateMessages();
		}

		public void TruncateMessages() {
			if (MessageLimit <= 0 || Messages.Count <= MessageLimit)
				return;
			int excess = Messages.Count - MessageLimit;
			Senders.RemoveRange(0, excess);
			Messages.RemoveRange(0, excess);
		}

		public void ClearMessages() {
			Senders.Clear();
			Messages.Clear();
		}
	}
}
