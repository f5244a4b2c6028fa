/*
 * Runs the in-game chat panel: it pumps the shared Photon chat client every frame, turns incoming
 * channel messages into NGUI color-tagged lines, and sends filtered player input to the selected
 * channel. The client, the selected channel and the message history live on PhotonClient and are
 * reached through forwarding properties, so this component holds only display and option state.
 * Joins, channel changes and leaves first go as requests to the game server through P3NetworkMgr,
 * and the response handlers then subscribe or unsubscribe on the Photon client. New lines go into
 * a capped history list; once the cap is passed, the label is rebuilt from that list instead of
 * appended to. While tips are enabled and chat is running, a countdown posts a random game tip at
 * a fixed interval.
 */
using UnityEngine;
using System.Collections.Generic;
using ExitGames.Client.Photon.Chat;
using P3FrontServerCommon;

public class PhotonChat : MonoBehaviour
{
	private const string ChatAppId = "YOUR_PHOTON_CHAT_APP_ID";
	/// <summary>
	/// History cap. When the shared list holds more than 50 entries, LineCheck drops the oldest
	/// kmax_delete_line entries and rebuilds the label.
	/// </summary>
	private const int kmax_chat_line = 50;
	private const int kmax_delete_line = 2;
	/// <summary>
	/// Update subtracts Time.deltaTime from help_message_timer and resets it to this value after
	/// each tip, so the first tip also waits a full interval.
	/// </summary>
	private const float khelp_message_time = 300.0f; // 5분
	/// <summary>
	/// Backing field for the lazily created singleton returned by Instance.
	/// </summary>
	private static PhotonChat instance = null;
	public string[] ChannelsToJoinOnConnect;
	public int HistoryLengthToFetch;
	/// <summary>
	/// Used in place of the account nick while is_nick_change is true. SetUserName fills it.
	/// </summary>
	public string change_nick = "";
	public bool AlignBottom = false;
	public bool FullScreen = false;
	public UILabel			text;
	public OneLineChat		one_line_chat;
	public NoticeMessageMgr notice_message_mgr;
	public UIInput			input;
	public UIScrollBar		scroll;
	/// <summary>
	/// While true, new messages do not snap the scroll bar to the bottom.
	/// </summary>
	private bool dragging = false;
	private float help_message_timer = 0.0f;
	private bool _is_full_chat = false;
	/// <summary>
	/// Flipped for each tip, so consecutive tips alternate between yellow and orange.
	/// </summary>
	private bool is_system_color_on = false;
	public GameObject obj_full_chat = null;
	public UIPanel obj_full_chat_text = null;
	public BoxCollider obj_full_text_collider = null;
	public GameObject chat_button = null;
	/// <summary>
	/// Set by CheckAndShowChatWhenEnterScene and cleared by OnClickDisConnect. It gates both the
	/// tip timer and ReConnectCheck.
	/// </summary>
	public static bool is_running;
	public bool is_chat_button_on = false;
	public bool is_connected = false;
	/// <summary>
	/// While true, UserName returns change_nick and ReConnectCheck does nothing. Connect clears it
	/// after connecting with the new nick.
	/// </summary>
	public bool is_nick_change = false;
	private bool is_connecting = false;

	public ChatChannelList channel_list = null;
	public static eP3Language _selected_channel_language;

	public bool is_log_out = false;

	/// <summary>
	/// Subscribed alongside the selected channel on every join or change. OnGetMessages displays
	/// messages from either of the two.
	/// </summary>
	public string WorldServerName = "#POCKETSERVER_MAUI@";
	#region OLD_PHOTON_CHAT
	public Rect GuiRect = new Rect(0,0, 250,300);
	public bool IsVisible = true;
	private string inputLine = "";
	private string userIdInput = "";
	private Vector2 scrollPos = Vector2.zero;
	/// <summary>
	/// Toggled on each AddMessage, so every other stored line gets its "FF]" tag endings lowered to
	/// "CC]", giving alternating alpha.
	/// </summary>
	private bool is_alpha_on = true;
	#endregion
	#region 개임팁 관련 변수
	/// <summary>
	/// A value of -1 means the help table count has not been read yet. GetRandomHelpString loads it
	/// once.
	/// </summary>
	private int _max_help_index = -1;
	private int _last_help_index = -1;
	#endregion
	/// <summary>
	/// Event codes carried in the second token of a server system message. AddServerMessage casts
	/// the parsed number to this enum to choose both the display filter and the text template.
	/// </summary>
	enum ePhotonChatCode
	{
		PHOTON_CHAT_CODE_NONE = 0,
		PHOTON_CHAT_CODE_ELEMENT_SUMMON,
		PHOTON_CHAT_CODE_POST_TAKE_SUMMON, 
		PHOTON_CHAT_HERO_ENCHANT, // 기사강화
		PHOTON_CHAT_ITEM_ENCHANT, // 장비강화
		PHOTON_CHAT_POST_TACK_ITEM,//우편 아이템 획득
		PHOTON_CHAT_HERO_EVOLUTION, // 기사진화
		PHOTON_CHAT_END,
	};

	private static string WelcomeText = "Welcome to chat.\\help lists commands.";
	/// <summary>
	/// PostHelpToCurrentChannel adds this text to the selected channel in answer to the \help
	/// command.
	/// </summary>
	private static string HelpText = @"
\subscribe <list of channelnames> subscribes channels.
\unsubscribe <list of channelnames> leaves channels.
\msg <username> <message> send private message to user.
\clear clears the current chat tab. private chats get closed.
\help gets this help message.";
	
	/// <summary>
	/// On first read, instantiates the chat panel prefab under the parent of SystemMsgMgr's
	/// transform, or under that transform itself when it has no parent. It then names the object
	/// and keeps it across scene loads, and later reads reuse the cached component.
	/// </summary>
	public static PhotonChat Instance
	{
		get 
		{
			if (instance == null)
			{
				Transform parent = SystemMsgMgr.Instance.gameObject.transform;
				if(parent != null && parent.parent != null)
				{
					parent = parent.parent;
				}
				GameObject obj = Util.AddPrefabsObject("PhotonChat/prefPanelPhotonChat", parent);
				obj.name = "_P3PanelChat";
				instance = obj.GetComponent<PhotonChat>();
				instance.gameObject.layer = instance.transform.gameObject.layer;
				GameObject.DontDestroyOnLoad(obj);
			}
			return instance;
		}
	}

	public void Awake()
	{
	}
	
	/// <summary>
	/// Returns the account nick unless a nick change is pending, in which case it returns the
	/// requested new nick.
	/// </summary>
	public string UserName
	{ 
		get
		{
			if (is_nick_change == false)
			{
				return (string)P3GameMgr.Instance.account.userNickName;
			}
			
			else
			{
				return change_nick;
			}
				
		}
	}

	//====================================================
	public ChatClient chatClient
	{
		get 
		{
			return PhotonClient.Instance.chatClient;
		}
	}

	/// <summary>
	/// Channel selection and private-chat state are stored on PhotonClient; these properties only
	/// forward reads and writes.
	/// </summary>
	public string selectedChannelName
	{
		get
		{
			return PhotonClient.Instance.selectedChannelName;
		}
		set
		{
			PhotonClient.Instance.selectedChannelName = value;
		}
	}

	public int selectedChannelIndex
	{
		get
		{
			return PhotonClient.Instance.selectedChannelIndex;
		}
		set
		{
			PhotonClient.Instance.selectedChannelIndex = value;
		}
	}

	public bool doingPrivateChat
	{
		get
		{
			return PhotonClient.Instance.doingPrivateChat;
		}
		set
		{
			PhotonClient.Instance.doingPrivateChat = value;
		}
	}

	public ChatChannel selectedChannel
	{
		get
		{
			return PhotonClient.Instance.selectedChannel;
		}
	}

	/// <summary>
	/// The history is a static list on PhotonClient. LineCheck trims it, ResetMessage rebuilds the
	/// label from it, and ClearMessage empties it.
	/// </summary>
	public List<string> chat_string_list
	{
		get
		{
			return PhotonClient.chat_string_list;
		}
	}

	/// <summary>
	/// NONE means no language has been chosen yet, so the first read copies
	/// SystemSettingMgr.language into the static field.
	/// </summary>
	public eP3Language selected_channel_language
	{
		get
		{
			if(_selected_channel_language == eP3Language.NONE)
			{
				_selected_channel_language = SystemSettingMgr.language;
			}
			return _selected_channel_language;
		}
	}
	//====================================================
	#region 기본 함수
	public void Start()
	{
		// Toggles are synced from settings first. ResetMessage then shows any history already in
		// the shared list when this panel starts.
		UpdateToggleInfos();
		ResetMessage();
		GameObject.DontDestroyOnLoad(this.gameObject);
		// Keeps Update, and so chatClient.Service, running while the application is not focused.
		Application.runInBackground = true;
		_is_full_chat = false;
		SetChatMode(_is_full_chat);
		help_message_timer = khelp_message_time;
		is_log_out = false;
		chat_button.SetActive(false);
	}
	
	/// <summary>
	/// Sets is_log_out first, so a later ChangeLanguage does not rejoin. It then clears history,
	/// asks the server to leave and unsubscribes every Photon channel.
	/// </summary>
	public void OnLogOut()
	{
		is_log_out = true;
		ClearMessage();
		OnClickDisConnect();

		// 스페셜광장 나가기
		if(chatClient != null)
		{
			Debug.Log("채팅 로그 아웃");
			AllChannelOut();
		}
	}

	/// <summary>
	/// On quit, unsubscribes, sends the leave request, then stops the client thread and disconnects
	/// through DisConnect, which runs AllChannelOut a second time.
	/// </summary>
	public void OnApplicationQuit()
	{
		is_log_out = true;
		AllChannelOut();
		OnClickDisConnect();

		// 스페셜광장 나가기
		if(chatClient != null)
		{
			Debug.Log("에디터에서는 호출하면 에디터가 멈춘다");
			DisConnect();
		}
	}

	/// <summary>
	/// Copies the channel names to an array before notifying PhotonClient and unsubscribing. The
	/// list is cleared only when Unsubscribe returns true, so after a failed call the names remain
	/// for a later attempt.
	/// </summary>
	private void AllChannelOut()
	{
		if(chatClient != null)
		{
			is_log_out = true;
			Debug.Log("채널 해제");

			string[] channels = PhotonClient.chat_channel_list.ToArray();
			PhotonClient.Instance.ChannelOut(channels);
			if(channels != null && channels.Length > 0)
			{
				bool res = chatClient.Unsubscribe(channels);
				if(res == false)
				{
					Debug.Log("채널 아웃 실패=================DisConnect");
				}
				else
				{
					PhotonClient.chat_channel_list.Clear();
				}
			}
		}
	}


	/// <summary>
	/// Order matters: channels are left before the client thread is stopped, and Disconnect comes
	/// last.
	/// </summary>
	public void DisConnect()
	{
		AllChannelOut();

		// 쓰레드도 멈추기
		Debug.Log("쓰레드도 멈추기");
		chatClient.StopThread();

		Debug.Log("Disconnect!!");
		chatClient.Disconnect();
	}

	public void Update()
	{
		if(chatClient != null)
		{
			// Photon chat exchanges data only when Service is called, so the client is pumped
			// every frame.
			chatClient.Service();
		}

		#region 개임팁 전용
		// The tip countdown runs only while tips are enabled in settings and chat is running. When
		// it drops below zero, one tip is posted and the countdown restarts at khelp_message_time.
		if (SystemSettingMgr.bChatOpt_eGameTip == true &&
			help_message_timer >= 0.0f && is_running == true)
		{
			help_message_timer -= Time.deltaTime;
			if (help_message_timer < 0.0f)
			{
				string str = string.Format("[{0}] {1}", Util.NSL("게임팁"), GetRandomHelpString());
				is_system_color_on = !is_system_color_on;
				if(is_system_color_on == true)
				{
					SystemMessage(str, "FFFF00FE");
				}
				else
				{
					SystemMessage(str, "FF9900FE");
				}
				help_message_timer = khelp_message_time;
			}
		}
		#endregion
	}
	#endregion
	
	#region 커맨드로 보냄
	/// <summary>
	/// Handles backslash commands typed in inputLine; any other text goes either privately to
	/// userIdInput or to the selected channel. After either path, the input line is cleared and GUI
	/// focus released.
	/// </summary>
	private void GuiSendsMsg()
	{
		if (string.IsNullOrEmpty(this.inputLine))
		{
			GUI.FocusControl("");
			return;
		}
		
		if (this.inputLine[0].Equals('\\'))
		{
			// A split limit of 2 keeps everything after the first space in tokens[1]. For example,
			// "\msg bob hi there" gives "\msg" and "bob hi there"; \msg then splits again into
			// target "bob" and message "hi there".
			string[] tokens = inputLine.Split(new char[] { ' ' }, 2);
			if (tokens[0].Equals("\\help"))
			{
				PostHelpToCurrentChannel();
			}
			
			// Because \help is handled by its own if, it also falls through this chain, where it
			// matches nothing.
			if (tokens[0].Equals("\\state"))
			{
				int newState = int.Parse(tokens[1]);
				chatClient.SetOnlineStatus(newState, new string[] { "i am state " + newState });
			}
			else if (tokens[0].Equals("\\subscribe") && !string.IsNullOrEmpty(tokens[1]))
			{
				chatClient.Subscribe(tokens[1].Split(new char[] { ' ', ',' }));
			}
			else if (tokens[0].Equals("\\unsubscribe") && !string.IsNullOrEmpty(tokens[1]))
			{
				chatClient.Unsubscribe(tokens[1].Split(new char[] { ' ', ',' }));
			}
			else if (tokens[0].Equals("\\clear"))
			{
				// \clear removes a private channel entirely, but only empties the messages of a
				// public channel.
				if (this.doingPrivateChat)
				{
					chatClient.PrivateChannels.Remove(this.selectedChannelName);
				}
				else
				{
					ChatChannel channel;
					if (chatClient.TryGetChannel(this.selectedChannelName, this.doingPrivateChat, out channel))
					{
						channel.ClearMessages();
					}
				}
			}
			else if (tokens[0].Equals("\\msg") && !string.IsNullOrEmpty(tokens[1]))
			{
				string[] subtokens = tokens[1].Split(new char[] { ' ', ',' }, 2); // this will only work if the user enters a target AND message
				string targetUserId = subtokens[0];
				string message = subtokens[1];
				chatClient.SendPrivateMessage(targetUserId, message);
			}
		}
		else
		{
			if (this.doingPrivateChat)
			{
				chatClient.SendPrivateMessage(this.userIdInput, this.inputLine);
			}
			else
			{
				chatClient.PublishMessage(this.selectedChannelName, this.inputLine);
			}
		}
		
		this.inputLine = "";
		GUI.FocusControl("");
	}

	private void PostHelpToCurrentChannel()
	{
		ChatChannel channel = this.selectedChannel;
		if (channel != null)
		{
			channel.Add("info", HelpText); // send info about commands and status
		}
		else
		{
			Debug.LogError("no channel for help");
		}
	}
	#endregion

	public bool IsChatWindowOpen()
	{
		return _is_full_chat;
	}

	/// <summary>
	/// Accepts Hangul syllables and the compatibility jamo range that starts at ㄱ. FindBadWord uses
	/// it to decide which characters take part in matching.
	/// </summary>
	private bool IsKorean(char ch)
	{
		if (('가' <= ch && ch <= '힣') || ('ㄱ' <= ch && ch <= '\u318E'))
		{
			return true;
		}
		
		return false;
	}
	
	private bool IsEnglish(char ch)
	{
		if (('a' <= ch && ch <= 'z') || ('A' <= ch && ch <= 'Z'))
		{
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Replaces every "FF]" with "CC]", which lowers the alpha of any color tag ending in FF. For
	/// example, "[FFFFFFFF]" becomes "[FFFFFFCC]" and "[00FF00FF]" becomes "[00FF00CC]".
	/// </summary>
	public string MessageChangeAlpha(string message)
	{
		string ch_str = "CC]";
		return message.Replace("FF]", ch_str);
	}
	
	/// <summary>
	/// Turns each "[" into "[[/i]", so a tag the player typed, such as "[ff0000]", no longer
	/// appears as a complete tag.
	/// </summary>
	public string RemoveBBCode(string message)
	{
		return message.Replace("[", "[[/i]");
	}
	
	/// <summary>
	/// Masks banned words with '$' while ignoring case and any character that is neither Korean nor
	/// English. The first pass packs the uppercased letters into a compact string, and banned table
	/// words are replaced inside that string. The second pass walks the original text, copying
	/// non-letters and mapping each letter back through other_count. For example, with a banned
	/// "AB", "a-b" compacts to "AB", which is masked to "$$", so the output is "$-$".
	/// </summary>
	public string FindBadWord(string message)
	{
		int ban_count = P3TableMgr.Instance.GetCount(eTableType.LanguageBan);
		string bad_word = string.Empty;
		char mask_char = '$';
		string letters_only = message.ToUpper();
		int skip_count = 0;
		char[] letters = new char[letters_only.Length];
		for (int i = 0; i < letters_only.Length; i++)
		{
			if (IsKorean(letters_only[i]) || IsEnglish(letters_only[i]))
			{
				letters[i - skip_count] = letters_only[i];
			}
			else
			{
				skip_count++;
			}
		}
		letters_only = new string(letters);

		// Table rows are read by index 1 through the table count. Only rows whose text_type is 0
		// or 2 are applied. Matching runs against the uppercased text.
		for (int i = 1; i <= ban_count; i++)
		{
			P3TILanguageBan ban = (P3TILanguageBan)P3TableMgr.Instance.GetData(eTableType.LanguageBan, i);
			if (ban.text_type != 0 && ban.text_type != 2) // 채팅, 이름
			{
				continue;
			}

			if (letters_only.Contains(ban.text) == true)
			{
				bad_word = ban.text;
				int index = letters_only.IndexOf(bad_word, 0);
				if (index >= 0)
				{
					string mask = string.Empty;
					for (int j = 0; j < bad_word.Length; j++)
					{
						mask += mask_char;
					}
					// Replace masks every occurrence of the word, not just the first one found by
					// IndexOf.
					letters_only = letters_only.Replace(bad_word, mask);
				}
			}
		}

		// For a letter at position i, i minus the number of non-letters seen so far is its
		// position in the compact string.
		char[] result = new char[message.Length];
		int other_count = 0;
		for (int i = 0; i < message.Length; i++)
		{
			if (IsKorean(message[i]) == false && IsEnglish(message[i]) == false)
			{
				result[i] = message[i];
				other_count++;
			}
			else if (letters_only[i - other_count] == mask_char)
			{
				result[i] = mask_char;
			}
			else
			{
				result[i] = message[i];
			}
		}
		
		return new string(result);
	}
	
	/// <summary>
	/// Replaces the label text outright and scrolls to the bottom unless the user is dragging.
	/// </summary>
	public void InitMessage(string message)
	{
		this.text.text = message;
		
		if (this.dragging == false)
		{
			this.scroll.value = 1.0f;
		}
		
		UpdateTextCollider();
	}
	
	/// <summary>
	/// The one-line strip receives the message before alpha alternation and before the system line
	/// break are applied. The message is added to history first; if LineCheck then trims, the
	/// rebuilt label already contains it, so _AddMessage is skipped to avoid showing it twice.
	/// </summary>
	public void AddMessage(string message, bool is_system = false)
	{
		one_line_chat.AddText(message);

		is_alpha_on = !is_alpha_on;
		if (is_alpha_on == true)
		{
			message = MessageChangeAlpha(message);
		}

		if (is_system == true)
		{
			message = string.Format("{0}\r\n", message);
		}

		chat_string_list.Add(message);
		if (LineCheck() == true)
		{
			if (text != null)
			{
				_AddMessage(message);
			}
			else
			{
				Debug.Log(message);
			}
		}
	}
	
	/// <summary>
	/// Auto-scrolls only when the view is already near the bottom (value at least 0.85), so a
	/// reader who has scrolled up stays in place.
	/// </summary>
	private void _AddMessage(string message)
	{
		if (!string.IsNullOrEmpty(this.text.text))
		{
			this.text.text += "\r\n";
		}
		
		this.text.text += message;
		
		if (this.dragging == false && this.scroll.value >= 0.85f)
		{
			this.scroll.value = 1.0f;
		}
		
		UpdateTextCollider();
	}

	/// <summary>
	/// Wraps the text in the given color tag and resets to white afterwards, so following text is
	/// not tinted.
	/// </summary>
	public void SystemMessage(string message, string color)
	{
		string tmessage = string.Format("[{0}]{1}[FFFFFFFF]", color, message);
		AddMessage(tmessage, true);
	}
	
	/// <summary>
	/// Reacts only to the local player's own nick. "add" subscribes two fixed channels and "change"
	/// switches channels; the return value reports whether a command matched.
	/// </summary>
	private bool ChatCommand(string nick, string message)
	{
		bool is_chat_command = false;
		if(nick == this.UserName)
		{
			if(message == "add")
			{
				chatClient.Subscribe(new string[] { "ChannelA", "ChannelB" });
				is_chat_command = true;
			}
			else if(message == "change")
			{
				Instance.ChangeChannel("P3Chat2");
				is_chat_command = true;
			}
		}
		
		return is_chat_command;
	}

	/// <summary>
	/// Returns "Unknown" when the index is not positive or the table has no such row.
	/// </summary>
	private string GetHeroName(int hero_index)
	{
		string return_str = "Unknown";
		P3TICharacter character = null;
		if(hero_index > 0)
		{
			character = (P3TICharacter)P3TableMgr.Instance.GetData(eTableType.Character, hero_index);
			if(character != null)
			{
				return_str = character.NSL_name();
			}
		}

		return return_str;
	}

	private string GetItemName(int item_index)
	{
		string return_str = "Unknown";
		P3TIItem item = null;
		if(item_index > 0)
		{
			item = (P3TIItem)P3TableMgr.Instance.GetData(eTableType.Item, item_index);
			if(item != null)
			{
				return_str = item.NSL_name();
			}
		}
		return return_str;
	}


	/// <summary>
	/// Splits the server text on ':' and ' ' into at most 10 tokens. Positions 1, 3, 5, 7 and 9
	/// carry the event code, the player name, the hero or item id, the star grade and the enchant
	/// level. For example, "a:1 b:Nick c:1001 d:5 e:7" gives code 1, name Nick, id 1001, grade 5
	/// and level 7.
	/// </summary>
	public void AddServerMessage(string nick, string message)
	{
		string[] toks = message.Split(new char[] { ':', ' ' },10);
		int chat_code = 0;
		string message2 = string.Empty;
		int.TryParse(toks[1], out chat_code);
		bool is_josa = false;
		int hero_id = 0;
		string hero_name = string.Empty;
		// Particle text from Util.JOSA is inserted only when the system language is Korean; for
		// other languages that slot is an empty string.
		if(SystemSettingMgr.language == eP3Language.ko)
		{
			is_josa = true;
		}
		// The grade token drives the summon filter. A grade of 5 or lower is hidden when the
		// 5-grade option is off, and grade 6 is hidden when the 6-grade option is off; item events
		// obey the enchant option. A hidden event returns before any text is built.
		int slot = 0;
		int.TryParse(toks[7], out slot);

		switch((ePhotonChatCode)chat_code)
		{
			case ePhotonChatCode.PHOTON_CHAT_CODE_ELEMENT_SUMMON:
			case ePhotonChatCode.PHOTON_CHAT_CODE_POST_TAKE_SUMMON:
			case ePhotonChatCode.PHOTON_CHAT_HERO_EVOLUTION:
				if(SystemSettingMgr.bChatOpt_Summon5Grade == false && slot <= 5)
				{
					return;
				}
				else if(SystemSettingMgr.bChatOpt_Summon6Grade == false && slot == 6)
				{
					return;
				}
				break;
			case ePhotonChatCode.PHOTON_CHAT_ITEM_ENCHANT:
			case ePhotonChatCode.PHOTON_CHAT_POST_TACK_ITEM:
				if(SystemSettingMgr.bChatOpt_eEnchantItem == false)
				{
					return;
				}
				break;
		}


		// Code NONE and unknown codes leave message2 empty. The line is still posted, showing only
		// the sender.
		switch((ePhotonChatCode)chat_code)
		{
		case ePhotonChatCode.PHOTON_CHAT_CODE_NONE:
			break;
		case ePhotonChatCode.PHOTON_CHAT_CODE_ELEMENT_SUMMON:
			int.TryParse(toks[5], out hero_id);
			hero_name = GetHeroName(hero_id);
			message2 = string.Format(Util.NSL("[ff00ffff]{0}[ffffffff]님이 [00ff00ff]★{1} {2}[ffffffff]{3} [00ffffff]소환[ffffffff]했습니다."), toks[3], toks[7], hero_name, is_josa ? Util.JOSA(hero_name, "을", false) : string.Empty);
			break;
		case ePhotonChatCode.PHOTON_CHAT_CODE_POST_TAKE_SUMMON:
			int.TryParse(toks[5], out hero_id);
			hero_name = GetHeroName(hero_id);
			message2 = string.Format(Util.NSL("[ffff00ff]우편함[ffffffff]에서 [ff00ffff]{0}[ffffffff]님이 [00ff00ff]★{1} {2}[ffffffff]{3} [00ffffff]소환[ffffff]했습니다."), toks[3], toks[7], hero_name, is_josa ? Util.JOSA(hero_name, "을", false) : string.Empty);
			break;
		case ePhotonChatCode.PHOTON_CHAT_HERO_ENCHANT:
			int.TryParse(toks[5], out hero_id);
			hero_name = GetHeroName(hero_id);
			message2 = string.Format(Util.NSL("[ff00ffff]{0}[ffffffff]님이 [00ff00ff]★{1} {2}[ffffffff]{3} [00ffffff]+{4}[ffffffff] 강화에 성공했습니다."), toks[3], toks[7], hero_name, is_josa ? Util.JOSA(hero_name, "을", false) : string.Empty, toks[9]);
			break;
		case ePhotonChatCode.PHOTON_CHAT_ITEM_ENCHANT:
			int.TryParse(toks[5], out hero_id);
			hero_name = GetItemName(hero_id);
			message2 = string.Format(Util.NSL("[ff00ffff]{0}[ffffffff]님이 [00ff00ff]★{1} {2}[ffffffff]{3} +{4} 강화에 성공했습니다."), toks[3], toks[7], hero_name, is_josa ? Util.JOSA(hero_name, "을", false) : string.Empty, toks[9]);
			break;
		case ePhotonChatCode.PHOTON_CHAT_POST_TACK_ITEM:
			int.TryParse(toks[5], out hero_id);
			hero_name = GetItemName(hero_id);
			message2 = string.Format(Util.NSL("[ffff00ff]우편함[ffffffff]에서 [ff00ffff]{0}[ffffffff]님이 [00ff00ff]★{1} {2}[ffffffff]{3} 얻었습니다."), toks[3], toks[7], hero_name, is_josa ? Util.JOSA(hero_name, "을", false) : string.Empty);
			break;
		case ePhotonChatCode.PHOTON_CHAT_HERO_EVOLUTION:
			int.TryParse(toks[5], out hero_id);
			hero_name = GetHeroName(hero_id);
			message2 = string.Format(Util.NSL("[ff00ffff]{0}[ffffffff]님이 [00ff00ff]★{1} {2}[ffffffff]{3} [00ffffff]진화[ffffffff]에 성공했습니다."), toks[3], toks[7], hero_name, is_josa ? Util.JOSA(hero_name, "을", false) : string.Empty);
			break;
		default:
			break;
		}


		string message3 = string.Format("[00FF00FF]{0}: [FFFFFFFF]{1}", nick, message2);
		AddMessage(message3);
	}

	/// <summary>
	/// Translates the message through P3String.GetLanguageText and drops it if the result is empty.
	/// Otherwise it shows the text both as a notice and in chat, with the sender always displayed
	/// as "&lt;GM&gt;".
	/// </summary>
	public void AddGMMessage(string nick, string message)
	{
		string temp = P3String.GetLanguageText(message);
		if(temp.Equals(string.Empty) == false)
		{
			string message3 = string.Format("[00FFFFFF]{0}: [FFFFFFFF]{1}", "<GM>", temp);
			notice_message_mgr.AddText(message3, 10.0f);
			AddMessage(message3);
		}
	}

	public void AddPrivateChatMessage(string nick, string message, string channel)
	{
		string message3 = string.Format("[FF00FFFF]{0}[FF00FFFF]-> [FFFFFFFF]{1}", nick, message);
	}

	public void AddChatMessage(string nick, string message)
	{
		string message2 = string.Format("[00FF00FF]{0}: [FFFFFFFF]{1}", nick, message);
		AddMessage(message2);
	}

	/// <summary>
	/// Returns false after trimming, telling AddMessage that the label was rebuilt. For example, 51
	/// entries become 49.
	/// </summary>
	private bool LineCheck()
	{
		if(chat_string_list.Count > kmax_chat_line)
		{
			chat_string_list.RemoveRange(0, kmax_delete_line);
			ResetMessage();
			return false;
		}
		return true;
	}

	/// <summary>
	/// Joins history entries with CRLF into one string and replaces the label text with it.
	/// </summary>
	private void ResetMessage()
	{
		string message = string.Empty;
		foreach(var item in chat_string_list)
		{
			if(string.IsNullOrEmpty(message) == false)
			{
				message += "\r\n";
			}
			message += item;
		}
		SetMessage(message);
	}

	private void ClearMessage()
	{
		chat_string_list.Clear();
		SetMessage(string.Empty);
	}

	public void SetMessage(string message)
	{
		this.text.text = message;
	}
	
	/// <summary>
	/// Sizes the label's box collider to the text height, at a fixed x center of 320 and width of
	/// 700. When the scroll bar is showing (barSize below 1), x is reduced by a share of the scroll
	/// bar's extents: with extents.x 20, offset.x is 10, so the center moves to 317.5 and the width
	/// becomes 695.
	/// </summary>
	public void UpdateTextCollider()
	{
		BoxCollider boxCollider = this.text.collider as BoxCollider;
		Bounds boundsText = NGUIMath.CalculateRelativeWidgetBounds(this.text.transform);
		Bounds boundScroll = NGUIMath.CalculateRelativeWidgetBounds (this.scroll.transform);
		Vector3 center = boundsText.center;
		center.x = 320;
		
		Vector3 size = boundsText.extents * 2;
		size.x = 700;
		boxCollider.center = center;
		boxCollider.size = size;
		
		// 텍스트파트 윈도우의 크기가 텍스트라인의 세로 크기보다 크면
		if (this.scroll.barSize < 1.0f)
		{
			Vector3 offset = boundScroll.extents / 2f;
			offset.y = offset.z = 0.0f;
			
			boxCollider.center -= offset / 4f;
			boxCollider.size -= offset / 2f;
		}
	}

	/// <summary>
	/// Picks a row from the help table. If the pick equals _last_help_index, it steps to the next
	/// index, or to 0 when the next would reach the count. An empty table gives an empty string.
	/// </summary>
	private string GetRandomHelpString()
	{
		string ret_str = string.Empty;
		int rand_index = 0;

		if(_max_help_index < 0)
		{
			_max_help_index = P3TableMgr.Instance.GetCount(eTableType.Help);
		}

		rand_index = Util.GetRandom(1, _max_help_index);
		if(_last_help_index == rand_index)
		{
			if((rand_index + 1) < _max_help_index)
			{
				rand_index++;
			}
			else
			{
				rand_index = 0;
			}
		}

		if(_max_help_index > 0)
		{
			ret_str = ((P3TIHelp)P3TableMgr.Instance.GetData(eTableType.Help, rand_index)).NSL_description();
		}
		
		return ret_str;
	}
	
	public void SetFullChat()
	{
		SetChatMode(true);
	}
	
	public void SetOneLineChat()
	{
		SetChatMode(false);
	}
	
	public void OnClicked_MenuButton_Chat()
	{
		_is_full_chat = !_is_full_chat;
		SetChatMode(_is_full_chat);
		OffPopupList();
	}

	/// <summary>
	/// The full panel and the one-line strip are shown exclusively: enabling one hides the other.
	/// </summary>
	void SetChatMode(bool is_full_chat)
	{
		bool is_enable_one_line = !is_full_chat;
		_is_full_chat = is_full_chat;

		obj_full_chat.SetActive(is_full_chat);
		obj_full_chat_text.enabled = is_full_chat;
		obj_full_text_collider.enabled = is_full_chat;

		one_line_chat.AnywayShow(is_enable_one_line);
	}

	
	/// <summary>
	/// Runs the bad-word mask before the bracket escaping, then sends. The message is echoed
	/// locally under the account nick because OnGetMessages skips lines whose sender equals
	/// UserName.
	/// </summary>
	public void OnSubmit()
	{
		if (input.value != string.Empty)
		{
			string message = FindBadWord(input.value);
			message = RemoveBBCode(message);
			
			string message2 = string.Format("{0}", message);
			if (SendChatMessage(message2) == true)
			{
				AddChatMessage((string)P3GameMgr.Instance.account.userNickName, message2);
				input.value = "";
			}
		}
		
		OffPopupList();
	}

	/// <summary>
	/// The text is published only when a client exists and CanChat is true. The method returns true
	/// either way, so OnSubmit echoes the message and clears the input even when nothing was sent.
	/// </summary>
	private bool SendChatMessage(string message)
	{
		int length = message.Length;
		if(message[length - 1] == '\n')
		{
			Debug.Log("줄바꿈");
		}

		if(instance.chatClient != null && instance.chatClient.CanChat)
		{
			if (this.doingPrivateChat)
			{
				chatClient.SendPrivateMessage(this.userIdInput, message);
			}
			else
			{
				chatClient.PublishMessage(this.selectedChannelName, message);
			}
		}

		this.inputLine = "";
		GUI.FocusControl("");


		return true;
	}
	
	/// <summary>
	/// Acts only while connected to the front end. It records the new nick, leaves the server
	/// channel and Photon channels, then disconnects; Connect later logs in with change_nick and
	/// clears the flag.
	/// </summary>
	public void SetUserName(string username)
	{
		if(chatClient != null)
		{
			if (chatClient.State == ChatState.ConnectedToFrontEnd)
			{
				is_nick_change = true;
				change_nick = username;
				OnClickDisConnect();
				
				AllChannelOut();

				chatClient.Disconnect();
			}
		}
	}
	
	/// <summary>
	/// Reconnects only after the tutorial reaches END_RAID_GL, while chat is running, the client is
	/// disconnected and no nick change is pending. Stale channel names are cleared before Connect.
	/// </summary>
	public void ReConnectCheck()
	{
		if (P3TutorialMgr.GetTutotialTypeFlag() >= P3TutorialMgr.TutorialType.END_RAID_GL && 
		    chatClient != null && is_running == true && 
		    chatClient.State == ChatState.Disconnected && is_nick_change == false)
		{
			ChatState state = ChatState.Disconnected;
			if(chatClient != null)
			{
				state = chatClient.State;
				if(state == ChatState.Disconnected)
				{
					AllChannelOut();
				}
			}
			if(chatClient.State != ChatState.ConnectedToFrontEnd)
			{
				Debug.Log(string.Format("ReconnectCheck {0}", UserName));
				Connect();
			}	
		}
	}
	
	/// <summary>
	/// Requires server use and tutorial progress. A pending nick change connects with change_nick;
	/// otherwise it connects with UserName whenever the client is not connected to the front end.
	/// </summary>
	public void Connect()
	{
		if(P3GlobalDatas.bUseServer && P3TutorialMgr.GetTutotialTypeFlag() >= P3TutorialMgr.TutorialType.END_RAID_GL)
		{
			is_log_out = false;
			Debug.Log("Connect");

			if (UserName != null)
			{
				if (chatClient == null)
				{
					if (chatClient.Connect(ChatAppId, "1.0", UserName, null))
					{
						Debug.Log(string.Format("Connected1 ++++++++++++++++++++++++++{0}", UserName));
					}
				}
				else if (is_nick_change == true)
				{
					if (chatClient.Connect(ChatAppId, "1.0", change_nick, null))
					{
						Debug.Log(string.Format("Connected3 ++++++++++++++++++++++++++{0}", change_nick));
					}
					is_nick_change = false;
				}
				else if (chatClient.State != ChatState.ConnectedToFrontEnd)
				{
					if (chatClient.Connect(ChatAppId, "1.0", UserName, null))
					{
						Debug.Log(string.Format("Connected2 ++++++++++++++++++++++++++{0}", UserName));
					}
				}
			}



		}
	}
	
	public void Reconnect()
	{
	}
	
	public void OffPopupList()
	{
		OnOptionClose();
		OnChannelClose();
	}
	
	public GameObject go_option;
	
	public void OnOptionClose()
	{
		if(go_option.activeSelf == true)
		{
			go_option.SetActive(false);
		}
	}
	public void OnClickOption()
	{
		OnChannelClose();
		if(go_option.activeSelf == false)
		{
			go_option.SetActive(true);
		}
		else
		{
			go_option.SetActive(false);
		}
	}

	public UIToggle option_1 = null;
	public UIToggle option_2 = null;
	public UIToggle option_3 = null;
	public UIToggle option_4 = null;
	public UIToggle option_5 = null;

	/// <summary>
	/// Copies the five chat settings into the toggles. Each OnClickOptionN handler writes its
	/// toggle back to the matching setting.
	/// </summary>
	private void UpdateToggleInfos()
	{
		option_1.value = SystemSettingMgr.bChatOpt_Summon5Grade;
		option_2.value = SystemSettingMgr.bChatOpt_Summon6Grade;
		option_3.value = SystemSettingMgr.bChatOpt_eGameTip;
		option_4.value = SystemSettingMgr.bChatOpt_eChatMessage;
		option_5.value = SystemSettingMgr.bChatOpt_eEnchantItem;
	}

	public void OnClickOption1()
	{
		SystemSettingMgr.bChatOpt_Summon5Grade = option_1.value;
	}

	public void OnClickOption2()
	{
		SystemSettingMgr.bChatOpt_Summon6Grade = option_2.value;
	}
	
	public void OnClickOption3()
	{
		SystemSettingMgr.bChatOpt_eGameTip = option_3.value;
	}
	
	public void OnClickOption4()
	{
		SystemSettingMgr.bChatOpt_eChatMessage = option_4.value;
	}
	public void OnClickOption5()
	{
		SystemSettingMgr.bChatOpt_eEnchantItem = option_5.value;
	}

	public void OnChannelClose()
	{
		if(channel_list.gameObject.activeSelf == true)
		{
			channel_list.ShowChannelList(false, null);
		}
	}
	
	/// <summary>
	/// Opening the list sends a server request, and OnChannelList shows the result. Closing hides
	/// the list directly.
	/// </summary>
	public void OnClickChannel()
	{
		OnOptionClose();
		if(channel_list.gameObject.activeSelf == false)
		{
			ReqChatChannelList();
		}
		else
		{
			channel_list.ShowChannelList(false, null);
		}
	}

	/// <summary>
	/// Only sends the change request; the channels actually switch in OnChangeChannel.
	/// </summary>
	public void ClickChangeChannel(string channel_name)
	{
		if(selectedChannelName != channel_name)
		{
			ReqChatChannelChange(channel_name);
		}
		else
		{
			Debug.Log("이미 선택된 채널");
		}
	}

	/// <summary>
	/// Leaves every known channel, then subscribes the world channel together with the new one.
	/// </summary>
	public void ChangeChannel(string channel_name)
	{
		// 기존 채널 아웃
		string[] channels = PhotonClient.chat_channel_list.ToArray();
		if(channels != null)
		{
			PhotonClient.Instance.ChannelOut(channels);
			bool res = chatClient.Unsubscribe(channels);
			if(res == false)
			{ 
				Debug.Log("채널 아웃 실패=================ChangeChannel");
			}
			else
			{
				PhotonClient.chat_channel_list.Clear();
			}
		}

		this.selectedChannelName = channel_name;
		chatClient.Subscribe(new string[] { WorldServerName, this.selectedChannelName });

	}

	public void OnClickAddConnect()
	{
		ReqChatChannelJoin("P3Chat0");
	}

	/// <summary>
	/// Marks chat as running before connecting, because Update's tips and ReConnectCheck depend on
	/// is_running.
	/// </summary>
	public static void CheckAndShowChatWhenEnterScene()
	{
		is_running = true;
		Instance.Connect();
	}

	/// <summary>
	/// Hiding the panel also drops back to one-line mode, and the chat button follows only if
	/// ShowChatButton enabled it.
	/// </summary>
	public void P3PanelChatActive(bool is_val)
	{
		if (is_chat_button_on == true)
		{
			chat_button.SetActive(is_val);
		}
		
		if (is_val == false)
		{
			SetOneLineChat();
		}

		ShowOneLineChat(is_val);
	}
	
	public void ShowChatButton(bool is_val)
	{
		is_chat_button_on = is_val;
		chat_button.SetActive(is_val);
	}
	
	public void ShowOneLineChat(bool is_val)
	{
		one_line_chat.AnywayShow(is_val);
		Instance.InitPos();
	}
	
	/// <summary>
	/// Uses one set of button, strip and clip-range positions in battle scenes and another
	/// elsewhere. Outside battle the button keeps its initial position.
	/// </summary>
	public void InitPos()
	{
		Vector3 button_pos = new Vector3(-321.31f, 516.08f, -200.0f);
		Vector3 oneline_pos = one_line_chat.transform.localPosition;
		Vector4 clip_range = new Vector4(0.0f, 0.0f, 700.0f, 35.0f);
		if(P3GlobalDatas.BattleSceneType != ePvPMode.NONE)
		{
			button_pos = new Vector3(-330.00f, 500.00f, -200.0f);
			clip_range = new Vector4(-35.0f, 0.0f, 655.0f, 35.0f);
			oneline_pos = new Vector4(20.0f, 500.0f, 0.0f);
		}
		else
		{
			clip_range = new Vector4(-35.0f, 0.0f, 620.0f, 35.0f);
			oneline_pos = new Vector4(35.0f, 450.0f, 0.0f);
		}
		
		
		chat_button.transform.localPosition = button_pos;
		one_line_chat.SetClipRange(clip_range);
		one_line_chat.transform.localPosition = oneline_pos;
	}
	
	/// <summary>
	/// Clearing is_running stops tips and reconnection before the leave request is sent.
	/// </summary>
	private void OnClickDisConnect()
	{
		is_running = false;
		ReqChatChannelOut();
	}
	
	private void ConnectAdd()
	{
		ReqChatChannelJoin(string.Empty);
	}

	/// <summary>
	/// Leaves the current channel and stores the new language. Unless logged out, it then requests
	/// a join with an empty channel name, the same request ConnectAdd sends.
	/// </summary>
	public void ChangeLanguage(eP3Language language)
	{
		// 현재 채팅창을 끊는다.

		OnClickDisConnect();
		_selected_channel_language = language;
		// 기존 채널 아웃
		string[] channels = new string[] { selectedChannelName};
		PhotonClient.Instance.ChannelOut(channels);
		chatClient.Unsubscribe(channels);
		OnChannelClose();

		//스페셜(특정언어용) 광장 다시입장시키기
		if(is_log_out == false)
		{
			ReqChatChannelJoin(string.Empty);
		}
	}

	#region NEW_PHOTON_REQUEST
	/// <summary>
	/// These methods log and forward the request to the network controller; they change no local
	/// state.
	/// </summary>
	public void ReqChatChannelList()
	{
		Debug.Log("Send ReqChatChannelList()");
		P3NetworkMgr.Instance.controller.ReqChatChannelList();
	}

	public void ReqChatChannelJoin(string channel_name)
	{
		string str = string.Format("Send ReqChatChannelJoin({0})", channel_name);
		Debug.Log(str);
		P3NetworkMgr.Instance.controller.ReqChatChannelJoin(channel_name);
	}

	public void ReqChatChannelChange(string channel_name)
	{
		string str = string.Format("Send ReqChatChannelChange({0})", channel_name);
		Debug.Log(str);
		P3NetworkMgr.Instance.controller.ReqChatChannelChange(channel_name);
	}

	public void ReqChatChannelOut()
	{
		Debug.Log("Send ReqChatChannelOut()");
		P3NetworkMgr.Instance.controller.ReqChatChannelOut();
	}
	#endregion

	#region NEW_PHOTON_RESPONSE
	/// <summary>
	/// Shows the server's channel list with the current channel marked.
	/// </summary>
	public void OnChannelList(dralelor.ResChatChannelList res)
	{
		channel_list.ShowChannelList(true, res.channels);
		channel_list.OnChannel(selectedChannelName);
	}

	/// <summary>
	/// Only the selected channel and the world channel are displayed. Senders starting with
	/// "[SYSTEM" are parsed as server events, and GM senders either get an automatic private reply
	/// with the current channel for "[Who]" or are shown as notices. Join and out notices and the
	/// player's own lines are dropped, and ordinary chat appears only when the chat-message option
	/// is on.
	/// </summary>
	public void OnGetMessages(string channelName, string[] senders, object[] messages)
	{
		if (channelName.Equals(selectedChannelName) || channelName.Equals(Instance.WorldServerName))
		{
			// update text
			this.scrollPos.y = float.MaxValue;
			
			for (int message_index = 0; message_index < messages.Length; message_index++)
			{
				if (senders[message_index].IndexOf("[SYSTEM") == 0)
				{
					AddServerMessage(senders[message_index], messages[message_index].ToString());
				}
				else if (senders[message_index].IndexOf("[00FFFFFF]<GM") == 0)
				{
					if (messages[message_index].ToString().IndexOf("[Who]") == 0)
					{
						chatClient.SendPrivateMessage(senders[message_index], "[Here]-" + selectedChannelName);
					}
					else
					{
						AddGMMessage(senders[message_index], messages[message_index].ToString());
					}
				}
				else if (senders[message_index] != UserName)
				{
					if(messages[message_index].ToString().IndexOf("[Join]") == 0)
					{
					}
					else if(messages[message_index].ToString().IndexOf("[Out]") == 0)
					{
					}
					else
					{
						if(SystemSettingMgr.bChatOpt_eChatMessage == true)
						{
							AddChatMessage(senders[message_index], messages[message_index].ToString());
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Adopts the channel the server assigned and subscribes it with the world channel. The lookup
	/// afterwards only logs how many senders the channel holds.
	/// </summary>
	public void OnJoin(dralelor.ResChatChannelJoin res)
	{
		Debug.Log(string.Format("OnJoin ResChatChannelJoin() : {0}",res.channel));
		selectedChannelName = res.channel;
		chatClient.Subscribe(new string[] { WorldServerName, selectedChannelName });
		ChatChannel channel;
		if (chatClient.TryGetChannel(selectedChannelName, doingPrivateChat, out channel))
		{
			int ll = channel.Senders.Count;
			Debug.Log("SDFASDSDFSFFFDSFSF=========="+ll.ToString());
		}
		else
		{
			Debug.Log("SDFASDSDFSFFFDSFSF==========sdfdsfsdfsdfsdf");
		
		}
		
	}

	/// <summary>
	/// A response whose previous and new channels are equal is ignored. Otherwise it switches
	/// subscriptions, marks the new channel in the list and closes the list.
	/// </summary>
	public void OnChangeChannel(dralelor.ResChatChannelChange res)
	{
		Debug.Log(string.Format("OnJoin ResChatChannelChange() : {0}-> {1}", res.prev_channel, res.new_channel));

		if (res.prev_channel != res.new_channel)
		{
			ChangeChannel(res.new_channel);
			channel_list.OnChannel(res.new_channel);
			channel_list.ShowChannelList(false, null);
		}
	}
	#endregion
}
