/*
 * Runs the friends panel of the main scene. It switches among tab views, asks the server for
 * friend data or edits local dictionaries when offline, and sends each server reply back into the
 * shared friend list manager and the active tab's view. A tab switch runs in this order:
 * ProcTabButton restyles the buttons, UpdateInfoByTab either sends a list request or goes straight
 * on, and UpdateInfoByTabCompleteRun shows the tab root and plays the enter animation. When a
 * request is sent, RecvEvent finishes the switch once the reply arrives. Fields such as
 * currFriend, bUseRecommendSearch and _bTabUpdateStarted carry state between a click and its later
 * reply.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Assets.Handlers;

public class PanelFriendMgr : MonoBehaviour
{
	/// <summary>
	/// Tab ids double as indexes into the five-slot tab arrays, so _None (0) leaves slot 0 unused,
	/// FriendList through KakaoFriendInvite are 1..4, and _End (5) bounds the tab loops.
	/// </summary>
	private enum eTabType
	{
		_None,

		FriendList,
		FriendAdd,
		KakaoGameFriendList,
		KakaoFriendInvite,

		_End
	}
	
	public GameObject goButtonBack;
	public GameObject goButtonClose;
	public UIEnterExitMgr scriptEnterExitMgr;
	
	public GameObject goTab;
	public UIGrid gridTabButtons;
	/// <summary>
	/// Indexed by (int)eTabType; slot 0 is never read by the tab loops, and slots 3 and 4 are
	/// hidden every time the buttons are updated.
	/// </summary>
	public GameObject[] aGoTabButtons = new GameObject[5];
	public UISprite[] aScriptTabButtonSprites = new UISprite[5];
	public UILabel[] aScriptTabButtonLabels = new UILabel[5];
	public GameObject[] aGoTabRoot = new GameObject[5];
	public PanelFriendTabFriendListMgr scriptPanelFriendTabFriendListMgr;
	public PanelFriendTabFriendAddMgr scriptPanelFriendTabFriendAddMgr;
	public PanelFriendTabKakaoFriendListMgr scriptPanelFriendTabKakaoFriendListMgr;
	public PanelFriendTabKakaoFriendInviteMgr scriptPanelFriendTabKakaoFriendInviteMgr;

	public GameObject goNotiFriendAddReqCountRoot;
	public UILabel labelNotiFriendAddReqCount;

	/// <summary>
	/// Tracks whether the recommended list, rather than a nickname search, was chosen on the add
	/// tab; it decides which list kind the add-request flow reports and whether an add-request
	/// reply goes on to fetch recommendations.
	/// </summary>
	public bool bChooseRecommendSearch = true;
	/// <summary>
	/// Tracks which list the last search reply filled, so an add-friend reply knows whether to
	/// remove the target from the recommended or the searched dictionary.
	/// </summary>
	public bool bUseRecommendSearch = true;
		
	public string strFriendSearchNick = string.Empty;

	/// <summary>
	/// The friend picked by the last click; confirm dialogs and server replies act on it later, so
	/// it must be set before any dialog or request that depends on it.
	/// </summary>
	private P3Friend currFriend;
	private eFriendListType currFriendListType = eFriendListType.FriendList;	

	private P3NetworkMgr	_networkMgr;
	private SystemMsgMgr	_SMMgr;
	private P3FriendListMgr	_friendListMgr;
	private eTabType	_currTabType;
	/// <summary>
	/// True from Init until the first tab finishes loading; it selects the initial-entry form of
	/// the enter animation.
	/// </summary>
	private bool _bIniting = true;

	/// <summary>
	/// Set while a tab switch is waiting on server data, so a find-friend reply can tell a tab load
	/// (finish the whole tab) from a plain search (refresh the list only).
	/// </summary>
	private bool _bTabUpdateStarted = false;

	private UIKakaoFriendInviteObjMgr _currScriptUIKakaoFriendInviteObjMgr;


	void Awake()
	{
		// Services are cached once here; Init refetches the friend list manager if it is still
		// null.
		_networkMgr = P3NetworkMgr.Instance;
		_SMMgr = SystemMsgMgr.Instance.Init();
		_friendListMgr = P3GameMgr.Instance.friendListMgr;


	}
	void OnEnable()
	{
		// Registers RecvEvent as the receiver for friend packets only while the panel is enabled;
		// OnDisable clears it, so replies that arrive while the panel is hidden do not reach this
		// object.
		if( _networkMgr != null )
			_networkMgr.SetNetworkObject( eNetworkObjectType.MainScene_Friend,
			                              new P3NetworkServerResponseHandler.PacketFunc( RecvEvent ) );
				
		// Publishes this instance globally so other code can reach the active friends panel;
		// OnDisable clears it only if it still points here.
		if( P3GlobalDatas.scriptPanelFriendMgr != this )
			P3GlobalDatas.scriptPanelFriendMgr = this;
	}
	void OnDisable()
	{
		if( _networkMgr != null )
			_networkMgr.SetNetworkObject( eNetworkObjectType.MainScene_Friend, null );
		
		if( P3GlobalDatas.scriptPanelFriendMgr == this )
			P3GlobalDatas.scriptPanelFriendMgr = null;
	}

	void OnClicked_Back()
	{
	}
	void OnClicked_Close()
	{
	}
	/// <summary>
	/// Closes the open dialog first, then runs the shared after-close action for the panel.
	/// </summary>
	void OnClicked_ClosePanel()
	{
		_SMMgr.CloseMessage();
		P3GlobalDatas.PanelCloseAfterAction();
	}
	void OnClicked_CloseMessage()
	{
		_SMMgr.CloseMessage();
	}
	public void OnClicked_TabButton1()
	{
		ProcTabButton( eTabType.FriendList );
	}
	public void OnClicked_TabButton2()
	{
		ProcTabButton( eTabType.FriendAdd );
	}
	public void OnClicked_TabButton3()
	{
		ProcTabButton( eTabType.KakaoGameFriendList );
	}
	public void OnClicked_TabButton4()
	{
		ProcTabButton( eTabType.KakaoFriendInvite );
	}
	/// <summary>
	/// The early return keeps a repeated click on the current tab from reloading it; Init and
	/// RecvEvent rely on this by setting _currTabType to _None before they call a tab click, which
	/// forces a reload.
	/// </summary>
	void ProcTabButton( eTabType nextTab )
	{
		if( _currTabType == nextTab )
			return;
				
		_currTabType = nextTab;
		
		UpdateTabButtons();
		UpdateInfoByTab();
	}
	/// <summary>
	/// Restyles every tab button from the current tab, then refreshes the request badge.
	/// </summary>
	void UpdateTabButtons()
	{
		// Won't Show Kakao Facebook temporally : 2014-08-20 
		if( this.aGoTabButtons[3].activeSelf )
			this.aGoTabButtons[3].SetActive( false );
		if( this.aGoTabButtons[4].activeSelf )
			this.aGoTabButtons[4].SetActive( false );

		// Repositions the grid after the two buttons are hidden, so the buttons that stay visible
		// close up the gap.
		this.gridTabButtons.Reposition();

		// Walks ids 1..4, so with _currTabType = FriendAdd (2) only button 2 gets the selected
		// sprite and ON color, and buttons 1, 3 and 4 get the unselected look.
		for( eTabType tabType = eTabType.FriendList; tabType < eTabType._End; tabType++ )
		{
			if( _currTabType == tabType )
			{
				this.aScriptTabButtonSprites[(int)tabType].spriteName = "BG_TabSelect01";
				this.aScriptTabButtonLabels[(int)tabType].color = P3Constant.TabButtonLabelColorON;
			}
			else
			{
				this.aScriptTabButtonSprites[(int)tabType].spriteName = "BG_TabSelect00";
				this.aScriptTabButtonLabels[(int)tabType].color = P3Constant.TabButtonLabelColorOFF;
			}
			
			switch( tabType )
			{
			case eTabType.FriendList:
				this.aScriptTabButtonLabels[(int)tabType].text = Util.NSL("게임\n친구");
				break;
			case eTabType.FriendAdd:
				this.aScriptTabButtonLabels[(int)tabType].text = Util.NSL("게임\n친구추가");
				break;
			case eTabType.KakaoGameFriendList:
				this.aScriptTabButtonLabels[(int)tabType].text = Util.NSL("카톡\n친구");
				break;
			case eTabType.KakaoFriendInvite:
				this.aScriptTabButtonLabels[(int)tabType].text = Util.NSL("카톡\n친구추가");
				break;
			}
		}
		
		UpdateFriendEventCount();
	}
	/// <summary>
	/// Either starts a server request, whose reply in RecvEvent later calls
	/// UpdateInfoByTabComplete, or calls that completion at once when the data is already here or
	/// the game is offline.
	/// </summary>
	void UpdateInfoByTab()
	{
		// Stays true until UpdateInfoByTabCompleteRun ends, which may be after a round trip to the
		// server.
		_bTabUpdateStarted = true;

		switch( _currTabType )
		{
		case eTabType.FriendList:
			// Requests the friend list only once per received state; after bRecvFriendList is set,
			// switching back to this tab reuses the cached dictionary.
			if( P3GlobalDatas.bUseServer == true
			    && P3GameMgr.Instance.friendListMgr.bRecvFriendList == false )
			{
				// 리스트를 새로 갱신해야 한다.
				_networkMgr.controller.ReqFriendList( (int)dralelor.eFriendTab.Friend );
			}
			else
			{
				UpdateInfoByTabComplete();
			}
			break;
		case eTabType.FriendAdd:
			if( P3GlobalDatas.bUseServer == true )
			{
				// An empty request dictionary is fetched again even if it was already received, so
				// new incoming requests appear each time the tab opens.
				if( _friendListMgr.bRecvFriendAddReqList == false
				    || _friendListMgr.dicFriendAddReqs.Count == 0 )
				{
					// 리스트를 새로 갱신해야 한다.
					currFriendListType = eFriendListType.FriendAddReq;
					// The AddReq reply may in turn request the recommended list before the tab
					// completes.
					_networkMgr.controller.ReqFriendList( (int)dralelor.eFriendTab.AddReq );
				}
				else
				{
					UpdateInfoByTabComplete();
				}
			}
			else
			{
				UpdateInfoByTabComplete();
			}
			break;
		case eTabType.KakaoGameFriendList:
			break;
		case eTabType.KakaoFriendInvite:
			break;
		}
	}
	/// <summary>
	/// Starts the coroutine by its string name, so the method name must stay exactly
	/// UpdateInfoByTabCompleteRun.
	/// </summary>
	void UpdateInfoByTabComplete()
	{
		StartCoroutine( "UpdateInfoByTabCompleteRun" );

	}
	IEnumerator UpdateInfoByTabCompleteRun()
	{
		// Waits to the end of the frame before swapping tab roots and building animation targets,
		// so changes made this frame take effect first.
		yield return new WaitForEndOfFrame();

		// Activates only the root of the current tab and deactivates the others; null slots are
		// skipped. Index 0 (_None) is left alone.
		for( int iTabIndex = 1; iTabIndex < 5; iTabIndex++ )
		{
			if( aGoTabRoot[iTabIndex] == null )
				continue;

			if( _currTabType == (eTabType)iTabIndex )
			{
				if( aGoTabRoot[iTabIndex].activeSelf == false )
					aGoTabRoot[iTabIndex].SetActive( true );
			}
			else
			{
				if( aGoTabRoot[iTabIndex].activeSelf == true )
					aGoTabRoot[iTabIndex].SetActive( false );
			}
		}
		
		switch( _currTabType )
		{
		case eTabType.FriendList:
			scriptPanelFriendTabFriendListMgr.Init( this );
			// The move-object list is cleared after Init and refilled with the chosen tab's
			// objects, so the enter animation moves only widgets of the visible tab.
			scriptEnterExitMgr.ClearMoveObjects();
			scriptPanelFriendTabFriendListMgr.PanelAddMoveObjects( scriptEnterExitMgr );
			break;
		case eTabType.FriendAdd:
			scriptPanelFriendTabFriendAddMgr.Init( this );
			scriptEnterExitMgr.ClearMoveObjects();
			scriptPanelFriendTabFriendAddMgr.PanelAddMoveObjects_FriendAddReq( scriptEnterExitMgr );
			scriptPanelFriendTabFriendAddMgr.PanelAddMoveObjects_FriendSearch( scriptEnterExitMgr );
			break;
		case eTabType.KakaoGameFriendList:
			scriptPanelFriendTabKakaoFriendListMgr.Init( this );
			scriptEnterExitMgr.ClearMoveObjects();
			scriptPanelFriendTabKakaoFriendListMgr.PanelAddMoveObjects( scriptEnterExitMgr );
			break;
		case eTabType.KakaoFriendInvite:
			scriptPanelFriendTabKakaoFriendInviteMgr.Init( this );
			scriptEnterExitMgr.ClearMoveObjects();
			scriptPanelFriendTabKakaoFriendInviteMgr.PanelAddMoveObjects( scriptEnterExitMgr );
			break;
		}

		// The first load after Init enters with the initial flag set, and skips the second flag
		// when the previous main mode was already Friend; any later tab switch uses (false, true).
		if( _bIniting == true )
		{
			_bIniting = false;
			scriptEnterExitMgr.OnEnter( true,
			                            P3GlobalDatas.scriptMainSceneMgr.prevMainSceneMode == eMainMode.Friend ? false : true );
		}
		else
		{
			scriptEnterExitMgr.OnEnter( false, true );
		}

		// Runs after the tab's Init, since the add tab may have just refreshed the request
		// dictionary that sets the badge count.
		UpdateFriendEventCount();

		_bTabUpdateStarted = false;
	}


	/// <summary>
	/// Entry point that opens the panel. It either waits for a fresh friend list from the server or
	/// reopens the last-used tab, and it always prepares the enter animation at the end.
	/// </summary>
	public void Init()
	{
		_bIniting = true;

		if( _friendListMgr == null )
			_friendListMgr = P3GameMgr.Instance.friendListMgr;

		Util.UpdateMainSceneSubPanelButton( goButtonClose, goButtonBack );
		
		if( P3GlobalDatas.bUseServer == true )
		{
			// When the list is not received, _currTabType is set to _None so that the Friend
			// reply, finding no FriendList tab, calls OnClicked_TabButton1 and runs a full switch.
			if( P3GameMgr.Instance.friendListMgr.bRecvFriendList == false )
			{
				// 복귀 시 엉킨 문제가 발생할 수 있으니 항상 초기화 시킨 후 요청해야 한다.
				// 또한 서버에서 Friend 상태가 변경될 수 있으니 항상 갱신해야 한다.
				currFriendListType = eFriendListType.FriendList;
				_currTabType = eTabType._None;
				_networkMgr.controller.ReqFriendList( (int)dralelor.eFriendTab.Friend );
			}
			else
			{
				// Reopens the last tab; the reset to _None first gets past ProcTabButton's
				// same-tab return. An unset tab falls to default and opens the friend list.
				switch( _currTabType )
				{
				case eTabType.FriendList:
				default:
					_currTabType = eTabType._None;
					OnClicked_TabButton1();
					break;
				case eTabType.FriendAdd:
					_currTabType = eTabType._None;
					OnClicked_TabButton2();
					break;
				case eTabType.KakaoGameFriendList:
					_currTabType = eTabType._None;
					OnClicked_TabButton3();
					break;
				case eTabType.KakaoFriendInvite:
					_currTabType = eTabType._None;
					OnClicked_TabButton4();
					break;
				}
			}
		}
		else
		{
			// Offline mode marks the list as received, so later tab switches never try to request
			// it.
			P3GameMgr.Instance.friendListMgr.bRecvFriendList = true;
			switch( _currTabType )
			{
			case eTabType.FriendList:
			default:
				_currTabType = eTabType._None;
				OnClicked_TabButton1();
				break;
			case eTabType.FriendAdd:
				_currTabType = eTabType._None;
				OnClicked_TabButton2();
				break;
			case eTabType.KakaoGameFriendList:
				_currTabType = eTabType._None;
				OnClicked_TabButton3();
				break;
			case eTabType.KakaoFriendInvite:
				_currTabType = eTabType._None;
				OnClicked_TabButton4();
				break;
			}
		}

		// Runs right after the tab switch is started, while the tab itself may still be waiting on
		// a reply or the end-of-frame coroutine.
		scriptEnterExitMgr.OnEnterReady( true,
		                                 P3GlobalDatas.scriptMainSceneMgr.prevMainSceneMode == eMainMode.Friend ? false : true );
	}
	/// <summary>
	/// Rebuilds the move-object list from the current tab before leaving, because the list last
	/// built may belong to an earlier tab; the target object and function name are passed on to
	/// OnExit as its callback.
	/// </summary>
	public void PanelMoveExit( bool bToRight, GameObject targetObject, string targetFunc )
	{
		scriptEnterExitMgr.ClearMoveObjects();
		
		switch( _currTabType )
		{
		case eTabType.FriendList:
			scriptPanelFriendTabFriendListMgr.PanelAddMoveObjects( scriptEnterExitMgr );
			break;
		case eTabType.FriendAdd:
			scriptPanelFriendTabFriendAddMgr.PanelAddMoveObjects_FriendAddReq( scriptEnterExitMgr );
			scriptPanelFriendTabFriendAddMgr.PanelAddMoveObjects_FriendSearch( scriptEnterExitMgr );
			break;
		case eTabType.KakaoGameFriendList:
			scriptPanelFriendTabKakaoFriendListMgr.PanelAddMoveObjects( scriptEnterExitMgr );
			break;
		case eTabType.KakaoFriendInvite:
			scriptPanelFriendTabKakaoFriendInviteMgr.PanelAddMoveObjects( scriptEnterExitMgr );
			break;
		}
		
		scriptEnterExitMgr.OnExit( bToRight,
		                           targetObject, targetFunc );
		
	}
	/// <summary>
	/// Sends a gift to one friend. Game friends are checked for a pending send and the daily cap,
	/// the other friend type only for a pending send, and offline mode updates the local state and
	/// completes at once.
	/// </summary>
	void OnClicked_SendDP( P3Friend friend )
	{
		if( friend == null )
			return;
			
		currFriend = friend;
		
		if( P3GlobalDatas.bUseServer == true )
		{
			if( friend.friendType == P3Friend.eFriendType.Game )
			{
				if( friend.bWaitSendDP == true )
					return;
					
				// Daily cap check; when it fails, the message shows iMaxDPSendCount, and no
				// request is sent.
				if( P3GameMgr.Instance.friendListMgr.IsDPSendable() == false )
				{
					_SMMgr.ShowMessage( Util.NSL("알림"),
					                    string.Format( Util.NSL("하루 동안 선물 보내기는 {0}회로 제한되어 있습니다. 다음에 다시 해보세요."), _friendListMgr.iMaxDPSendCount ),
					                    this.gameObject, "OnClicked_CloseMessage" );
				}
				else
				{
					// Flurry
					P3FlurryAnalytics.Instance.Friend( (int)P3GameMgr.Instance.account.userLevel, 0, 1 );
					// The UI updates only when RES_FRIEND_SEND_DP arrives, in SendDPComplete.
					_networkMgr.controller.ReqFriendSendDP( friend.iUserSN );
					Debug.Log( string.Format( "NSend ReqFriendSendDP. FriendUserSN:{0}",
					                          friend.iUserSN ) );
				}
			}
			else if( friend.friendType == P3Friend.eFriendType.KakaoGame )
			{
				if( friend.bWaitSendDP == true )
					return;

				// Flurry
				P3FlurryAnalytics.Instance.Friend( (int)P3GameMgr.Instance.account.userLevel, 0, 1 );
				
				_networkMgr.controller.ReqFriendSendGiftForKakao( friend.kakaoFriend.userid );
				Debug.Log( string.Format( "NSend ReqFriendSendGiftForKakao. KakaoGameFriendUserID:{0}",
				                          friend.kakaoFriend.userid ) );		
			}
			else
			{
				Debug.LogError( "@@@ PanelFriendMgr.OnClicked_SendDP. friendType : " + friend.friendType );
			}
		}
		else
		{
			// Offline path: marks the friend, raises the daily send count, then runs the same
			// completion as a server success, including the quest progress step.
			friend.SendDP();
			P3GameMgr.Instance.friendListMgr.IncreaseSendDPCount();
			
			SendDPComplete( friend.iUserSN );
		}
	}
	/// <summary>
	/// Refreshes that friend's row on the friend list tab and adds one step of progress to the
	/// send-to-friend quest.
	/// </summary>
	void SendDPComplete( long iFriendUserSN )
	{
		scriptPanelFriendTabFriendListMgr.UpdateFriendInfo( iFriendUserSN );
		P3GlobalEventMgr.Instance.TryUpdateQuestProgress( eQuestReqType.SendDPToFriend, 1, 1 );
	}
	void SendDPCompleteForKakaoGameFriend( long iFriendUserSN )
	{
		scriptPanelFriendTabKakaoFriendListMgr.UpdateFriendInfo( iFriendUserSN );
	}
	/// <summary>
	/// Stores the selected friend globally before it messages the main scene manager; the receiver
	/// reads P3GlobalDatas.currSelectedFriend, so the order matters.
	/// </summary>
	void OnClicked_VisitFriendRoom( P3Friend friend )
	{
		P3GlobalDatas.currSelectedFriend = friend;
		if( P3GlobalDatas.scriptMainSceneMgr != null )
			P3GlobalDatas.scriptMainSceneMgr.gameObject.SendMessage( "OnClicked_SubMenuButton_FriendRoom", SendMessageOptions.DontRequireReceiver );
	}
	void OnClicked_RemoveFriend( P3Friend friend )
	{
		// Daily delete limit: with a maximum of 5 and 5 deletes already done, the message is shown
		// and no confirm dialog opens.
		if( _friendListMgr.iCurrRemoveFriendCount >= _friendListMgr.iMaxRemoveFriendCount )
		{
			_SMMgr.ShowMessage( Util.NSL("알림"),
			                    string.Format( Util.NSL("하루 동안 친구 삭제는 {0}회로 제한되어 있습니다. 다음에 다시 해보세요."), _friendListMgr.iMaxRemoveFriendCount ),
			                    this.gameObject, "OnClicked_CloseMessage" );

			return ;
		}

		// Saved here because the confirm dialog's OK handler has no parameter and reads
		// currFriend.
		currFriend = friend;
		_SMMgr.ShowMessage( Util.NSL("친구 삭제"),
		                    string.Format( Util.NSL("{0}님을 친구목록에서 삭제하시겠습니까?"), friend.strUserNick ),
		                    this.gameObject, "OnClicked_RemoveFriendOK",
		                    "OnClicked_CloseMessage" );
	}
	void OnClicked_RemoveFriendOK()
	{
		_SMMgr.CloseMessage();
		if( P3GlobalDatas.bUseServer == true )
		{
			// On success the server reply removes the friend and reloads the list tab through
			// RemoveFriendComplete.
			_networkMgr.controller.ReqDelFriend( currFriend.iUserSN );
		}
		else
		{
			// The dictionaries are keyed by the user serial number as a string, so every lookup
			// converts iUserSN with ToString.
			_friendListMgr.dicFriends.Remove( currFriend.iUserSN.ToString() );
			RemoveFriendComplete();
		}
	}
	/// <summary>
	/// Re-running Init on the list tab rebuilds its rows from the updated dictionary.
	/// </summary>
	void RemoveFriendComplete()
	{
		scriptPanelFriendTabFriendListMgr.Init( this );
	}
	void OnClicked_RecommendFriend()
	{
		Debug.Log( "OnClicked_RecommendFriend" );
		
		this.bChooseRecommendSearch = true;
		this.bUseRecommendSearch  = true;
		scriptPanelFriendTabFriendAddMgr.UpdateFriendSearchTypeButton();
		
		// Reuses the cached recommended list if there is one; otherwise requests it with an empty
		// search string, which the reply marks with is_recommand.
		if( _friendListMgr.bRecvRecommendFriendList == true )
		{
			scriptPanelFriendTabFriendAddMgr.UpdateListContents_FriendSearch( bUseRecommendSearch );
			
		}
		else
		{
			currFriendListType = eFriendListType.RecommendFriend;
			if( P3GlobalDatas.bUseServer == true )
			{
				_networkMgr.controller.ReqFindFriend( string.Empty );
			}
			else
			{
				_SMMgr.ShowWarnningMessage_OfflineVersion();
			}
		}
	}
	void OnClicked_KakaoFriend()
	{
		Debug.Log( "OnClicked_KakaoFriend" );
		_SMMgr.ShowNotCompleteMessage();
	}
	void OnClicked_SearchFriend()
	{
		OnSubmit_SearchFriendNick( scriptPanelFriendTabFriendAddMgr.labelSearch.text );
	}
	void OnSubmit_SearchFriendNick( string inputString )
	{
		Debug.Log( "OnSubmit_SearchFriendNick : " + inputString );
		
		strFriendSearchNick = inputString;
		// Nicknames shorter than two characters are rejected: "a" (length 1) shows the message,
		// "ab" sends a search. Offline, a valid nickname sends nothing.
		if( strFriendSearchNick.Length < 2 )
		{
			// This dialog closes itself through the message manager's own CloseMessage, not
			// through this panel.
			_SMMgr.ShowMessage( Util.NSL("알림"),
			                    Util.NSL("입력한 친구이름이 너무 짧거나 잘못되었습니다. 다시 입력해주세요."),
			                    _SMMgr.gameObject, "CloseMessage" );
		}
		else
		{
			// PacketSend
			if( P3GlobalDatas.bUseServer == true )
			{
				currFriendListType = eFriendListType.SearchedFriend;
				_networkMgr.controller.ReqFindFriend( strFriendSearchNick );
			}
		}
	}
	void OnClicked_AddFriendForRecommendFriend( P3Friend friend )
	{
		currFriend = friend;
	
		if( P3GlobalDatas.bUseServer == true )
		{
			currFriendListType = eFriendListType.RecommendFriend;
			// The reply removes the target from the recommended or searched list, chosen by
			// bUseRecommendSearch, and not by the list type set here.
			_networkMgr.controller.ReqAddFriend( friend.iUserSN );
		}
	}
	void OnClicked_AddFriendForSearchedFriend( P3Friend friend )
	{
		currFriend = friend;
		
		if( P3GlobalDatas.bUseServer == true )
		{
			currFriendListType = eFriendListType.SearchedFriend;
			_networkMgr.controller.ReqAddFriend( friend.iUserSN );
		}
	}
	/// <summary>
	/// Forces the recommended view back on and redraws the search list from the updated
	/// dictionaries.
	/// </summary>
	void AddFriendComplete()
	{
		bUseRecommendSearch  = true;

		scriptPanelFriendTabFriendAddMgr.UpdateListContents_FriendSearch( bUseRecommendSearch );
	}
	void OnClicked_FriendInfo( P3Friend friend )
	{
		Debug.Log( "OnClicked_FriendInfo : " + friend.strUserNick );
		
		currFriend = friend;
	}
	void OnClicked_AcceptFriend( P3Friend friend )
	{
		Debug.Log( "OnClicked_AcceptFriend : " + friend.strUserNick );
		
		// Ignores a request that is no longer in the dictionary, so a double click or an already
		// handled request sends nothing.
		if( _friendListMgr.dicFriendAddReqs.ContainsKey( friend.iUserSN.ToString() ) == false )
		{
			// 이미 처리된 상황일 수 있으니 그냥 return처리.
			return;
		}
		
		currFriend = friend;
		currFriendListType = eFriendListType.FriendAddReq;
		if( P3GlobalDatas.bUseServer == true )
		{
			_networkMgr.controller.ReqFriendAccept( friend.iUserSN );
		}
		else
		{
			// Dictionary.Add throws if the key already exists, so the offline path assumes the
			// requester is not already a friend.
			_friendListMgr.dicFriends.Add( friend.iUserSN.ToString(), friend );
			_friendListMgr.dicFriendAddReqs.Remove( friend.iUserSN.ToString() );
			FriendAddReq_AcceptComplete();
		}
	}
	/// <summary>
	/// Redraws the request list and this panel's badge, then the global friend event count shown
	/// elsewhere in the UI.
	/// </summary>
	void FriendAddReq_AcceptComplete()
	{
		scriptPanelFriendTabFriendAddMgr.UpdateListContents_FriendAddReq();
		UpdateFriendEventCount();
		
		// Comm UI Update
		P3GlobalDatas.UpdateFriendEventCount();
	}
	
	void OnClicked_RejectFriend( P3Friend friend )
	{
		Debug.Log( "OnClicked_RejectFriend : " + friend.strUserNick );
		
		currFriend = friend;
		
		_SMMgr.ShowMessage( Util.NSL("친구 요청 거절"),
		                    string.Format( Util.NSL("{0}님의 친구요청을 삭제하시겠습니까?"),
		                                   currFriend.strUserNick ),
		                    this.gameObject, "OnClicked_RejectFriendOK",
		                    "OnClicked_CloseMessage" );
	}
	/// <summary>
	/// OK handler for the dialog shown when accepting fails because the other side's friend list is
	/// full; currFriend still holds the friend from OnClicked_AcceptFriend, so that request is
	/// rejected.
	/// </summary>
	void OnClicked_RejectFriendForAcceptFail()
	{
		Debug.Log( "OnClicked_RejectFriendForAcceptFail : " + currFriend.strUserNick );
		OnClicked_RejectFriendOK();
	}
	void OnClicked_RejectFriendOK()
	{
		_SMMgr.CloseMessage();
		
		// Same guard as for accept: a request already removed, for example by an earlier reply,
		// makes this a no-op.
		if( _friendListMgr.dicFriendAddReqs.ContainsKey( currFriend.iUserSN.ToString() ) == false )
		{
			// 이미 처리된 상황일 수 있으니 그냥 return처리.
			return;
		}
		
		currFriendListType = eFriendListType.FriendAddReq;
		if( P3GlobalDatas.bUseServer == true )
		{
			_networkMgr.controller.ReqFriendReject( currFriend.iUserSN );
		}
		else
		{
			_friendListMgr.dicFriendAddReqs.Remove( currFriend.iUserSN.ToString() );
			FriendAddReq_RejectComplete();
		}
	}
	void FriendAddReq_RejectComplete()
	{
		scriptPanelFriendTabFriendAddMgr.UpdateListContents_FriendAddReq();
		UpdateFriendEventCount();
	}
	
	/// <summary>
	/// Only records the target and which list kind it came from; no request is sent here.
	/// </summary>
	void OnClicked_SendRequestFriend( P3Friend friend )
	{
		Debug.Log( "OnClicked_SendRequestFriend : " + friend.strUserNick );
		
		currFriend = friend;
		
		if( bChooseRecommendSearch == true )
			currFriendListType = eFriendListType.RecommendFriend;
		else
			currFriendListType = eFriendListType.SearchedFriend;
	}
	
	/// <summary>
	/// The dictionary count replaces iNewFriendEventCount only after the request list has been
	/// received, so before that the badge shows whatever count the manager already held. With three
	/// pending requests the badge reads "3", and at zero it is hidden.
	/// </summary>
	public void UpdateFriendEventCount()
	{
		if( _friendListMgr.bRecvFriendAddReqList == true )
		{
			_friendListMgr.iNewFriendEventCount = _friendListMgr.dicFriendAddReqs.Count;
		}
		
		if( _friendListMgr.iNewFriendEventCount > 0 )
		{
			if( goNotiFriendAddReqCountRoot.activeSelf == false )
				goNotiFriendAddReqCountRoot.SetActive( true );
			
			labelNotiFriendAddReqCount.text = _friendListMgr.iNewFriendEventCount.ToString();
		}
		else
		{
			if( goNotiFriendAddReqCountRoot.activeSelf == true )
				goNotiFriendAddReqCountRoot.SetActive( false );
		}
	}
	/// <summary>
	/// Handles all friend packets: parameter 1 holds the serialized body and parameter 2 the packet
	/// id, which picks the message type to deserialize. Each case updates the friend list manager
	/// on success and shows a network error dialog otherwise.
	/// </summary>
	public void RecvEvent( ExitGames.Client.Photon.OperationResponse response )
	{
		System.IO.MemoryStream stream = new System.IO.MemoryStream( (byte[])response.Parameters[(byte)1] );
		int packetType = (int)response.Parameters[(byte)2];
		switch( packetType )
		{
		case (int)dralelor.ePacketID.RES_FRIEND_LIST :
		{
			dralelor.ResFriendList res = global::P3ProtoBufSerializer.Deserialize<dralelor.ResFriendList>( stream );
			
			// 친구 요청 리스트 동기화, 이하는 기존 처리 내용과 동일함.
			Debug.Log( "RES_FRIEND_LIST result =[" + res.result + "] " + res.tab + " : " + res.friends.Count );
			// On success the daily send and delete counters are also overwritten with the server's
			// values, whatever tab the list was for.
			if( res.result == dralelor.ResFriendList.ResultCode.SUCCESS )
			{
				switch( res.tab )
				{
				case dralelor.eFriendTab.Friend:
					P3GameMgr.Instance.friendListMgr.NProc_RecvFriends( res );
					// If the list was requested for the current tab, only the completion is
					// needed; otherwise, as after Init set _None, a full switch to the friend list
					// tab is run.
					if( _currTabType == eTabType.FriendList )
					{
						UpdateInfoByTabComplete();
					}
					else
					{
						OnClicked_TabButton1();
					}
					break;
				case dralelor.eFriendTab.AddReq:
					P3GameMgr.Instance.friendListMgr.NProc_RecvAddReqList( res );
					// With the recommended view chosen but never fetched, the add tab is not
					// completed yet: the recommend request is sent, and its reply completes the
					// tab because _bTabUpdateStarted is still true.
					if( bChooseRecommendSearch == true
					    && P3GameMgr.Instance.friendListMgr.bRecvRecommendFriendList == false )
					{
						// 다시 추천 리스트를 요청하기.
						currFriendListType = eFriendListType.RecommendFriend;
						_networkMgr.controller.ReqFindFriend( string.Empty );
					}
					else
					{
						UpdateInfoByTabComplete();
					}
					break;
				case dralelor.eFriendTab.Invite:
					P3GameMgr.Instance.friendListMgr.NProc_RecvInviteList( res );
					UpdateInfoByTabComplete();
					break;
				}
				
				// 횟수 갱신
				_friendListMgr.iCurrDPSendCount = res.send_dp_count;
				_friendListMgr.iCurrRemoveFriendCount = res.delete_frined_count;
			}
			else
			{
				string strError = string.Empty;
				switch( res.result )
				{
				case dralelor.ResFriendList.ResultCode.ERROR:
					strError = Util.NSL("알려지지 않은 문제가 발생했습니다.");
					break;
				}
				P3GlobalEventMgr.Instance.ShowNetworkErrorMessage( Util.NSL("친구 리스트 요청 실패"),
				                                                   strError, false );
			}
		}
			break;
		case (int)dralelor.ePacketID.RES_FIND_FRIEND :
		{
			dralelor.ResFindFriend res = global::P3ProtoBufSerializer.Deserialize<dralelor.ResFindFriend>( stream );
			
			Debug.Log( "RES_FIND_FRIEND result =[" + res.result + "]" );
			
			if( res.result == dralelor.ResFindFriend.ResultCode.SUCCESS )
			{
				// The recommend flag in the reply, not the request just sent, decides which
				// dictionary is filled and which view is shown.
				if( res.is_recommand == true )
				{
					P3GameMgr.Instance.friendListMgr.NProc_RecvRecommendFriendSearchList( res );
					this.bUseRecommendSearch = true;
				}
				else
				{
					P3GameMgr.Instance.friendListMgr.NProc_RecvFriendSearchList( res );
					this.bUseRecommendSearch = false;
				}
				// 탭에서 넘어온 상황
				if( _bTabUpdateStarted == true )
				{
					UpdateInfoByTabComplete();
				}
				else
				{
					scriptPanelFriendTabFriendAddMgr.UpdateListContents_FriendSearch( bUseRecommendSearch );
				}
			}
			else
			{
				string strError = string.Empty;
				switch( res.result )
				{
				case dralelor.ResFindFriend.ResultCode.ERROR:
					strError = Util.NSL("알려지지 않은 문제가 발생했습니다.");
					break;
				case dralelor.ResFindFriend.ResultCode.TBL_ERR:
					strError = Util.NSL("테이블 데이터 오류입니다.");
					break;
				case dralelor.ResFindFriend.ResultCode.NOT_FOUND_FRIEND:
					strError = Util.NSL("친구를 찾을 수 없습니다.");
					break;
				}
				P3GlobalEventMgr.Instance.ShowNetworkErrorMessage( Util.NSL("친구 검색 요청 실패"),
				                                                   strError, false );
			}
		}
			break;
		case (int)dralelor.ePacketID.RES_FRIEND_SEND_DP :
		{
			dralelor.ResFriendSendDP res = global::P3ProtoBufSerializer.Deserialize<dralelor.ResFriendSendDP>( stream );
			
			Debug.Log( "RES_FRIEND_SEND_DP result =[" + res.result + "]" );
			
			P3Friend friend = null;
			// Looks the friend up in the game friend dictionary only; a serial not found there
			// leaves friend null and skips the UI update.
			if( P3GameMgr.Instance.friendListMgr.dicFriends.ContainsKey( res.friend_sn.ToString() ) )
			{
				friend = P3GameMgr.Instance.friendListMgr.dicFriends[ res.friend_sn.ToString() ];
			}
			
			if( res.result == dralelor.ResFriendSendDP.ResultCode.SUCCESS )
			{
				if( friend != null )
				{
					friend.NProc_UpdateDP( res.lastest_dp_send_time );
					_friendListMgr.iCurrDPSendCount = res.send_dp_count;
					SendDPComplete( friend.iUserSN );
				}
				else
				{
					Debug.Log( "@@@ RES_FRIEND_SEND_DP. friend sn not found" );
				}
			}
			else if( res.result == dralelor.ResFriendSendDP.ResultCode.ALREADY_RECV )
			{
				// Pushes the next allowed send time forward by one minute so the row does not
				// offer another send at once, then refreshes it as a completion.
				if( friend != null )
				{
					// 강제로 1분을 더해서 다시 요청하지 못하게 한다.
					friend.dtNextDPSendTime = friend.dtNextDPSendTime.AddMinutes( 1 );
					SendDPComplete( friend.iUserSN );
				}
			}
			else
			{
				string strError = string.Empty;
				switch( res.result )
				{
				case dralelor.ResFriendSendDP.ResultCode.ERROR:
					strError = Util.NSL("알려지지 않은 문제가 발생했습니다.");
					break;
				case dralelor.ResFriendSendDP.ResultCode.FRIEND_NOT_FOUND:
					strError = Util.NSL("친구를 찾을 수 없습니다.");
					break;
				case dralelor.ResFriendSendDP.ResultCode.ALREADY_RECV:
					strError = Util.NSL("알려지지 않은 문제가 발생했습니다.");
					break;
				case dralelor.ResFriendSendDP.ResultCode.NOT_FOUND_FRIEND:
					strError = Util.NSL("친구를 찾을 수 없습니다.");
					break;
				case dralelor.ResFriendSendDP.ResultCode.MAX_CALLED:
					strError = Util.NSL("하루 DP전송 횟수를 초과했습니다.");
					break;
				}
				P3GlobalEventMgr.Instance.ShowNetworkErrorMessage( Util.NSL("친구 DP 보내기 요청 실패"),
				                                                   strError, false );
			}
		}
			break;
		case (int)dralelor.ePacketID.RES_ADD_FRIEND:
		{
			dralelor.ResAddFriend res = global::P3ProtoBufSerializer.Deserialize<dralelor.ResAddFriend>( stream );
			

			Debug.Log( "RES_ADD_FRIEND result =[" + res.result + "]" );
			if( res.result == dralelor.ResAddFriend.ResultCode.SUCCESS )
			{
				// 추천 리스트, 검색 리스트, 요청 리스트 에서 없앤다.
				if( this.bUseRecommendSearch == true )
				{
					// Removes the target from whichever list is shown, so it disappears from the
					// search results.
					_friendListMgr.dicRecommendFriends.Remove( res.simple.friend_sn.ToString() );
				}
				else
				{
					_friendListMgr.dicSearchedFriends.Remove( res.simple.friend_sn.ToString() );
				}
				
				// When the server makes the friendship at once, the new friend goes straight into
				// the friend dictionary; otherwise only a request was sent.
				if( res.auto_friend == true )
				{
					P3Friend friend = new P3Friend();
					friend.NProc_SetInfo( res.simple );
					// Dictionary.Add throws on a duplicate key, so this assumes the serial is not
					// already in the friend list.
					_friendListMgr.dicFriends.Add( friend.iUserSN.ToString(), friend );
				}
				
				AddFriendComplete();
			}
			else
			{
				string strError = string.Empty;
				switch( res.result )
				{
				case dralelor.ResAddFriend.ResultCode.ERROR:
					strError = Util.NSL("알려지지 않은 문제가 발생했습니다.");
					break;
				case dralelor.ResAddFriend.ResultCode.TBL_ERR:
					strError = Util.NSL("데이터 테이블에서 문제가 발생했습니다.");
					break;
				case dralelor.ResAddFriend.ResultCode.NOT_FOUND_FRIEND:
					strError = Util.NSL("친구를 찾을 수 없습니다.");
					break;
				case dralelor.ResAddFriend.ResultCode.ALREADY_FRIEND:
					strError = Util.NSL("이미 친구 상태입니다.");
					break;
				case dralelor.ResAddFriend.ResultCode.ALREADY_REQUEST:
					strError = Util.NSL("이미 친구 요청중인 상태입니다.");
					break;
				case dralelor.ResAddFriend.ResultCode.SELF_MAX_FRIEND:
					strError = Util.NSL("더 이상 친구를 추가할 수 없습니다.");
					break;
				case dralelor.ResAddFriend.ResultCode.TARGET_MAX_FRIEND:
					strError = Util.NSL("상대방이 더 이상 친구를 추가할 수 없습니다.");
					// A full target list removes that person from the shown list and redraws it,
					// and the error dialog still appears after.
					if( currFriend != null )
					{
						if( this.bUseRecommendSearch == true )
							_friendListMgr.dicRecommendFriends.Remove( currFriend.iUserSN.ToString() );
						else
							_friendListMgr.dicSearchedFriends.Remove( currFriend.iUserSN.ToString() );
						
						AddFriendComplete();
					}
					// 갱신 처리.
					break;
				case dralelor.ResAddFriend.ResultCode.TARGET_NOT_ADD_REQ:
					strError = Util.NSL("상대방이 더 이상 친구 추가 요청을 받을 수 없습니다.");
					// 갱신 처리.
					if( currFriend != null )
					{
						// Handled like a full target list: the entry leaves the shown list before
						// the error dialog opens.
						if( this.bUseRecommendSearch == true )
							_friendListMgr.dicRecommendFriends.Remove( currFriend.iUserSN.ToString() );
						else
							_friendListMgr.dicSearchedFriends.Remove( currFriend.iUserSN.ToString() );
						
						AddFriendComplete();
					}
					break;
				}
				P3GlobalEventMgr.Instance.ShowNetworkErrorMessage( Util.NSL("친구 요청 보내기 실패"),
				                                                   strError, false );
			}
		}
			break;
		case (int)dralelor.ePacketID.RES_DEL_FRIEND:
		{
			dralelor.ResDelFriend res = global::P3ProtoBufSerializer.Deserialize<dralelor.ResDelFriend>( stream );

			Debug.Log( "RES_DEL_FRIEND result =[" + res.result + "]" );
			if( res.result == dralelor.ResDelFriend.ResultCode.SUCCESS )
			{
				// The server's delete count replaces the local one, so the daily limit check in
				// OnClicked_RemoveFriend uses the server's figure.
				_friendListMgr.dicFriends.Remove( res.friend_sn.ToString() );

				_friendListMgr.iCurrRemoveFriendCount = res.delete_friend_count;
				
				RemoveFriendComplete();
			}
			else
			{
				string strError = string.Empty;
				switch( res.result )
				{
				case dralelor.ResDelFriend.ResultCode.ERROR:
					strError = Util.NSL("알려지지 않은 문제가 발생했습니다.");
					break;
				case dralelor.ResDelFriend.ResultCode.TBL_ERR:
					strError = Util.NSL("데이터 테이블에서 문제가 발생했습니다.");
					break;
				case dralelor.ResDelFriend.ResultCode.NOT_FOUND_FRIEND:
					strError = Util.NSL("친구를 찾을 수 없습니다.");
					break;
				case dralelor.ResDelFriend.ResultCode.MAX_CALLED:
					strError = Util.NSL("하루 친구 삭제 횟수를 초과했습니다.");
					break;
				}
				P3GlobalEventMgr.Instance.ShowNetworkErrorMessage( Util.NSL("친구 삭제 요청 실패"),
				                                                   strError, false );
			}
		}
			break;
		case (int)dralelor.ePacketID.RES_FRIEND_ACCEPT:
		{
			dralelor.ResFriendAccept res = global::P3ProtoBufSerializer.Deserialize<dralelor.ResFriendAccept>( stream );
			

			Debug.Log( "RES_FRIEND_ACCEPT result =[" + res.result + "]" );
			if( res.result == dralelor.ResFriendAccept.ResultCode.SUCCESS )
			{
				// Moves the person from the request dictionary to the friend dictionary, building
				// a new P3Friend from the reply.
				_friendListMgr.dicFriendAddReqs.Remove( res.friend.friend_sn.ToString() );

				P3Friend friend = new P3Friend();
				friend.NProc_SetInfo( res.friend );
				_friendListMgr.dicFriends.Add( friend.iUserSN.ToString(), friend );
				
				FriendAddReq_AcceptComplete();
			}
			else if( res.result == dralelor.ResFriendAccept.ResultCode.TARGET_MAX_FRIEND )
			{
				// Instead of the generic error, asks whether to delete the request; OK goes to
				// OnClicked_RejectFriendForAcceptFail, which uses currFriend.
				SystemMsgMgr.Instance.ShowMessage( Util.NSL("친구 요청 수락 실패"),
				                                  string.Format( "{0}\n\n{1}",
				              Util.NSL("상대방이 더 이상 친구를 추가할 수 없습니다."),
				              Util.NSL("확인을 누르면 친구요청을 삭제합니다.") ),
				                                  this.gameObject, "OnClicked_RejectFriendForAcceptFail",
				                                  "OnClicked_CloseMessage" );
			}
			else
			{
				string strError = string.Empty;
				switch( res.result )
				{
				case dralelor.ResFriendAccept.ResultCode.ERROR:
					strError = Util.NSL("알려지지 않은 문제가 발생했습니다.");
					break;
				case dralelor.ResFriendAccept.ResultCode.TBL_ERR:
					strError = Util.NSL("데이터 테이블에서 문제가 발생했습니다.");
					break;
				case dralelor.ResFriendAccept.ResultCode.TARGET_MAX_FRIEND:
					strError = Util.NSL("상대방이 더 이상 친구를 추가할 수 없습니다.");
					break;
				case dralelor.ResFriendAccept.ResultCode.SELF_MAX_FRIEND:
					strError = Util.NSL("더 이상 친구를 추가할 수 없습니다.");
					break;
				}
				P3GlobalEventMgr.Instance.ShowNetworkErrorMessage( Util.NSL("친구 요청 수락 실패"),
				                                                   strError, false );
			}
		}
			break;
		case (int)dralelor.ePacketID.RES_FRIEND_REJECT:
		{
			dralelor.ResFriendReject res = global::P3ProtoBufSerializer.Deserialize<dralelor.ResFriendReject>( stream );
			

			Debug.Log( "RES_FRIEND_REJECT result =[" + res.result + "]" );
			if( res.result == dralelor.ResFriendReject.ResultCode.SUCCESS )
			{
				// Removes by the serial in the reply, not by currFriend, so the right entry is
				// removed even if another friend was clicked while waiting.
				_friendListMgr.dicFriendAddReqs.Remove( res.friend_user_sn.ToString() );

				FriendAddReq_RejectComplete();
			}
			else
			{
				string strError = string.Empty;
				switch( res.result )
				{
				case dralelor.ResFriendReject.ResultCode.ERROR:
					strError = Util.NSL("알려지지 않은 문제가 발생했습니다.");
					break;
				case dralelor.ResFriendReject.ResultCode.TBL_ERR:
					strError = Util.NSL("데이터 테이블에서 문제가 발생했습니다.");
					break;
				}
				P3GlobalEventMgr.Instance.ShowNetworkErrorMessage( Util.NSL("친구 요청 거절 실패"),
				                                                   strError, false );
			}
		}
			break;
		default :
			// Packet ids not handled here are only logged.
			Debug.Log( "Error : Unknown Protocol[" + response.Parameters[(byte)2] + "]" );
			break;
		}
	}


}
