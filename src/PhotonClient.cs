using UnityEngine;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using ExitGames.Client.Photon.Chat;


/// <summary>
/// Receives Photon Chat callbacks. Use Instance to get the one shared object.
/// </summary>
public class PhotonClient : IChatClientListener
{
	public static ChatClient _chatClient;

	/// <summary>
	/// _chatClient is static, so every PhotonClient shares one client, bound as listener to
	/// whichever instance first read this property.
	/// </summary>
	public ChatClient chatClient
	{
		get
		{
			if(_chatClient == null)
			{
				_chatClient = new ChatClient(this);
				_chatClient.ChatRegion = "ASIA";
			} // endif

			return _chatClient;
		}
	}


	// SELECTED CHANNEL
	private ChatChannel _selectedChannel;
	public ChatChannel selectedChannel
	{
		get	{return _selectedChannel;}
	}

	// SELECTED CHANNELNAME
	private string _selectedChannelName;
	public string selectedChannelName
	{
		get	{return _selectedChannelName;}
		set	{_selectedChannelName = value;}
	}

	private int _selectedChannelIndex;
	public int selectedChannelIndex
	{
		get	{return _selectedChannelIndex;}
		set	{_selectedChannelIndex = value;}
	}

	private bool _doingPrivateChat;
	public bool doingPrivateChat
	{
		get	{return _doingPrivateChat;}
		set	{_doingPrivateChat = value;}
	}

	public static List<string> chat_string_list = new List<string>();
	public static List<string> chat_channel_list = new List<string>();
	
	public static bool test = true;
	
	private static PhotonClient instance = null;
	public static PhotonClient Instance 
	{
		get 
		{
			if (instance == null) 
			{
				if (instance == null) 
				{
					instance = new PhotonClient();
				} // endif
			} // endif
			return instance;
		} // get
	} // Instance

	private string roomChannel;

	public PhotonClient()
	{
	}

	
	/// <summary>
	/// Called when chat connects
	/// </summary>
	public void OnConnected()
	{
		chatClient.SetOnlineStatus(ChatUserStatus.Online);

		PhotonChat.Instance.is_connected = true;
		// The connected flag is set before the join request goes out.
		PhotonChat.Instance.ReqChatChannelJoin(string.Empty);
		Debug.Log("Photon Client OnConnected");
	}
	
	/// <summary>
	/// Called when chat disconnects
	/// </summary>
	public void OnDisconnected()
	{
		PhotonChat.Instance.is_connected = false;
		// The channel list is emptied so a later reconnect rebuilds it from fresh subscriptions.
		chat_channel_list.Clear();
		
		Debug.Log("채팅 접속이 종료 되었습니다.");

		// A reconnect starts at once only when a nickname change caused this disconnect.
		if (PhotonChat.Instance.is_nick_change)
		{
			PhotonChat.Instance.Connect();
		}
	}

	/// <summary>
	/// Called when the state of the photon chat server changes
	/// </summary>
	/// <param name="state"></param>
	public void OnChatStateChange(ChatState state)
	{
		// Only a drop to Disconnected while chat is running triggers the reconnect check. Other
		// states are just logged.
		if (PhotonChat.is_running == true && state == ChatState.Disconnected)
		{
			PhotonChat.Instance.ReConnectCheck();
		}
		Debug.Log(string.Format("OnChatStateChange ---------------------:{0}",state.ToString()));
	}

	/// <summary>
  /// Called when some channel is subscribed.
  /// </summary>
	/// <param name="channels"></param>
	/// <param name="results"></param>
	public void OnSubscribed(string[] channels, bool[] results)
	{
		bool is_subscribe = false;
		
		// Only the selected channel and the world channel are kept. Any other channel is
		// unsubscribed as soon as it is confirmed.
		foreach (string channel in channels)
		{
			if (this.selectedChannelName == channel)
		    {
				if (!is_subscribe)
				{
					chat_channel_list.Add(channel);
					string msg = string.Format(Util.NSL("[채팅 {0}] 채널에 접속 하였습니다.",string.Empty),channel);
				}
			}
			else if (channel.Equals(PhotonChat.Instance.WorldServerName))
			{
				chat_channel_list.Add(channel);
			} // endif
			else
			{
				this.ChannelOut(new string[1]{channel});
                this.chatClient.Unsubscribe(new string[1]{channel});
			}
		} // foreach
	}

	/// <param name="channels"></param>
	public void ChannelOut(string[] channels)
	{
	}
	
	/// <summary>
	/// Chat 서버로 부터 채널 탈퇴 확인
	/// </summary>
	/// <param name="channels"></param>
	public void OnUnsubscribed(string[] channels)
	{
	}
	
	/// <summary>
	/// Called when new messages got received (e.g. from the other user)
	/// </summary>
	/// <param name="channelName"></param>
	/// <param name="senders"></param>
	/// <param name="messages"></param>
	public void OnGetMessages(string channelName, string[] senders, object[] messages)
	{
		// Messages for any other channel are dropped.
		if (channelName.Equals(this.selectedChannelName) || channelName.Equals(PhotonChat.Instance.WorldServerName))
		{
			PhotonChat.Instance.OnGetMessages(channelName, senders, messages);
		}
	}

	/// <summary>
	/// Called when new private messages got received (e.g. wisper from 1 user to another)
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="message"></param>
	/// <param name="channelName"></param>
	public void OnPrivateMessage(string sender, object message, string channelName)
	{
		string msg = ((string)message);
		// The user's own private messages are ignored.
		if (sender != PhotonChat.Instance.UserName)
		{
			// A "[LiveCheck]" ping is answered with "[Alive]" and never shown as chat.
			if (msg.Equals("[LiveCheck]"))
			{
				this.chatClient.SendPrivateMessage(sender,"[Alive]");
			}
			else
			{
				PhotonChat.Instance.AddPrivateChatMessage(sender, (string)message, channelName);
			}
		} // endif
	}

	/// <summary>
	/// Called when the server sent donfirmation for users' online status subscriptions.
	/// </summary>
  /// <param name="user"></param>
  /// <param name="status"></param>
  /// <param name="gotMessage"></param>
  /// <param name="message"></param>
	public void OnStatusUpdate(string user, int status, bool gotMessage, object message)
	{
		// The status goes into the selected channel only when one is set. It is always logged.
		ChatChannel channel = this.selectedChannel;
		if (null != channel)
		{
			channel.Add("info", string.Format("{0} is {1}. Msg:{2}", user, status, message));
		}
		Debug.LogWarning("status: " + string.Format("{0} is {1}. Msg:{2}", user, status, message));
	}
}
