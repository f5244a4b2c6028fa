/*
 * Runs the login scene as one chain of callbacks. Start loads the tables, OnTablesLoaded may hold
 * the chain at the terms window, and Co_Connect then waits for the connection before StartSignIn.
 * On a phone the SDK callbacks lead back into GuestLogin; elsewhere GuestLogin runs directly.
 * After that, RecvEvent receives each server response and sends the next request. The order is
 * login, table check, user info, heroes, inventory, party, hero collection, then LoginComplete.
 * The private fields carry the ID, password, session and retry flags between these callbacks.
 */
using System.IO;
using System.Collections;
using UnityEngine;
using ExitGames.Client.Photon;
using dralelor;

/// <summary>
/// Manager of LoginScene: loads the data tables, has the terms agreed once, connects to the game
/// server, signs in (the platform SDK on a phone, a guest account elsewhere), logs in or creates the
/// account, receives the player's data into P3GameMgr and changes to MainScene_New.
/// </summary>
public class LoginSceneMgr : MonoBehaviour
{
	/// <summary>
	/// Saved only in OnLoginSuccess, so a device whose account creation or login never succeeds
	/// keeps no ID and builds a new guest ID on its next run.
	/// </summary>
	public const string KEY_GUEST_ID = "P3_GUEST_ID";				// 게스트 계정 ID
	public const string KEY_USER_AGREEMENT = "P3_USER_AGREEMENT";	// 이용약관 동의
	/// <summary>
	/// Seconds of wall-clock time, measured with DateTime.Now in Co_Connect.
	/// </summary>
	const float CONNECT_TIMEOUT = 10.0f;

	public UILabel labelMessage;										// 진행 상황
	public SystemMsgUserAgreementMgr scriptUserAgreementMgr;			// 이용약관 창

	public bool bAutoLoginRunning = false;							// SDK 자동 로그인 진행 중

	/// <summary>
	/// Set in Co_Connect; stays null until the first connection attempt, which is why OnDestroy
	/// checks it.
	/// </summary>
	P3NetworkMgr _networkMgr = null;
	string _strLoginID = string.Empty;
	string _strLoginPW = string.Empty;
	/// <summary>
	/// Empty for a guest; once the platform SDK signs in, Login sends ReqPlugLogin instead of
	/// ReqLogin.
	/// </summary>
	string _strSessionToken = string.Empty;		// 플랫폼 SDK 세션(있으면 PlugLogin)
	/// <summary>
	/// Lets a failed login fall back to creating the account exactly once, so repeated failures
	/// show an error instead of looping between login and creation.
	/// </summary>
	bool _bCreateUserTried = false;
	/// <summary>
	/// Guards LoginComplete so a repeated final response cannot change the scene twice.
	/// </summary>
	bool _bLoginComplete = false;

	void Awake()
	{
		// The global points at this manager while the scene lives; OnDestroy clears it only if no
		// other manager has replaced it.
		P3GlobalDatas.scriptLoginSceneMgr = this;

		PanelBorderMgr.Instance.SetSceneSize(1024, 1280, true);
		SystemMsgMgr.Instance.Init(null);
	}

	void OnDestroy()
	{
		if (P3GlobalDatas.scriptLoginSceneMgr == this)
			P3GlobalDatas.scriptLoginSceneMgr = null;

		// Unregisters the receiver so responses arriving after the scene change are not routed to
		// a destroyed object.
		if (_networkMgr != null)
			_networkMgr.SetNetworkObject(eNetworkObjectType.LoginScene, null);
	}

	void Start()
	{
		PanelBorderMgr.Instance.LoadingComplete();

		if (scriptUserAgreementMgr != null)
			scriptUserAgreementMgr.gameObject.SetActive(false);

		// @ 데이터 테이블(번들) 로드 ~> OnTablesLoaded
		UpdateMessage(Util.NSL("데이터 읽는 중...", string.Empty));
		// The table manager calls OnTablesLoaded on this game object by name when loading ends, so
		// that method name must stay in step with this string.
		P3TableMgr.Instance.InitTablesFromBundle(gameObject, "OnTablesLoaded");
	}

	void UpdateMessage(string strMessage)
	{
		Debug.Log("LoginScene : " + strMessage);
		if (labelMessage != null)
			labelMessage.text = strMessage;
	}

	void OnTablesLoaded()
	{
		// A table failure stops the chain here; no connection is attempted.
		if (P3TableMgr.Instance.isLoadSucc == false)
		{
			P3GlobalEventMgr.Instance.ShowNetworkErrorMessage(Util.NSL("알림", string.Empty), Util.NSL("데이터 테이블에서 문제가 발생했습니다.", string.Empty), true);
			return;
		}

		// 폰에서는 SDK 가 약관을 보여줌(onClosedAgreement)
		if (IsPlatformSDK() == false && PlayerPrefs.GetInt(KEY_USER_AGREEMENT, 0) == 0 && scriptUserAgreementMgr != null)
		{
			// The terms window is shown only when not on a phone, only when agreement was never
			// stored, and only when the window is assigned. Otherwise the chain goes straight on
			// to Co_Connect.
			UpdateMessage(Util.NSL("이용규약 및 프라이버시 폴리시", string.Empty));
			scriptUserAgreementMgr.gameObject.SetActive(true);
			scriptUserAgreementMgr.InitAgree(gameObject, "OnClicked_UserAgree");
			// The cancel handler is hooked only when the cancel button carries a ButtonControl.
			if (scriptUserAgreementMgr.buttonCancel != null && scriptUserAgreementMgr.buttonCancel.GetComponent<ButtonControl>() != null)
				scriptUserAgreementMgr.InitCancel(gameObject, "OnClicked_UserAgreeCancel");
			return;
		}

		StartCoroutine(Co_Connect());
	}

	#region 이용약관
	void OnClicked_UserAgree()
	{
		// Storing the agreement before connecting means the window is skipped on every later run.
		PlayerPrefs.SetInt(KEY_USER_AGREEMENT, 1);
		PlayerPrefs.Save();

		scriptUserAgreementMgr.gameObject.SetActive(false);
		StartCoroutine(Co_Connect());
	}

	void OnClicked_UserAgreeCancel()
	{
		// Cancelling only shows a reminder that closes itself; the terms window stays open, so the
		// chain waits for OnClicked_UserAgree.
		SystemMsgMgr.Instance.ShowMessage(Util.NSL("이용규약 및 프라이버시 폴리시", string.Empty), Util.NSL("이용규약 및 프라이버시 폴리시를 확인해주세요", string.Empty), SystemMsgMgr.Instance.gameObject, "CloseMessage");
	}
	#endregion

	#region 서버 접속
	static bool IsPlatformSDK()
	{
		return Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer;
	}

	IEnumerator Co_Connect()
	{
		UpdateMessage(Util.NSL("서버에 접속 중...", string.Empty));

		_networkMgr = P3NetworkMgr.Instance;
		// Registers RecvEvent as this scene's receiver before connecting, so no response from the
		// login requests is missed. A retry registers it again.
		_networkMgr.SetNetworkObject(eNetworkObjectType.LoginScene, RecvEvent);
		_networkMgr.CheckConnect();

		// 접속은 실제 시간으로 기다림
		System.DateTime dtTimeout = System.DateTime.Now.AddSeconds(CONNECT_TIMEOUT);
		// Polls once per frame. After 10 seconds without a connection it offers a retry, which
		// restarts this coroutine from the top.
		while (_networkMgr.controller.IsConnected == false)
		{
			if (System.DateTime.Now > dtTimeout)
			{
				SystemMsgMgr.Instance.ShowMessage(Util.NSL("알림", string.Empty), Util.NSL("서버에 접속할 수 없습니다.\n다시 시도합니다.", string.Empty), gameObject, "OnClicked_RetryConnect");
				yield break;
			}
			yield return null;
		}

		StartSignIn();
	}

	void OnClicked_RetryConnect()
	{
		SystemMsgMgr.Instance.CloseMessage();
		StartCoroutine(Co_Connect());
	}

	/// <summary>
	/// Phone: the platform SDK signs in (its listener calls back the onFenvirio… functions).
	/// Elsewhere the game plays as a guest of this device.
	/// </summary>
	void StartSignIn()
	{
		// Android and iPhone builds use the SDK sign-in; every other platform, the editor
		// included, takes the guest path.
		if (IsPlatformSDK())
		{
			// Adds the listener only once, so retries through OnClicked_RetrySignIn do not stack
			// listeners.
			if (GetComponent<P3FenvirioSDKListener>() == null)
				gameObject.AddComponent<P3FenvirioSDKListener>();

			bAutoLoginRunning = true;
			UpdateMessage(Util.NSL("로그인 중...", string.Empty));
			Fenvirio.FenvirioSDK.Auth.initAuth();
			return;
		}

		GuestLogin();
	}

	/// <summary>
	/// This device's account: made on the first run (CreateUser), then logged in.
	/// </summary>
	void GuestLogin()
	{
		// Both paths come here; after an SDK sign-in the session token is set, and Login below
		// picks the plug login.
		_strLoginID = PlayerPrefs.GetString(KEY_GUEST_ID, string.Empty);
		_strLoginPW = Util.GetUUID();
		// Sets the guest type only when no type is set yet, so the type stored by
		// onFenvirioLoginSuccess is kept.
		if (P3GameMgr.Instance.account.userFirstType == 0)
			P3GameMgr.Instance.account.userFirstType = (int)dralelor.eUserType.USER_GUEST;

		if (string.IsNullOrEmpty(_strLoginID))
		{
			// 처음 하는 기기: 계정 만들기
			_strLoginID = "guest_" + _strLoginPW;
			CreateUser();
			return;
		}

		Login();
	}

	void Login()
	{
		UpdateMessage(Util.NSL("로그인 중...", string.Empty));
		// Picks the request by whether an SDK session exists; both responses are handled alike in
		// RecvEvent.
		if (string.IsNullOrEmpty(_strSessionToken))
			_networkMgr.controller.ReqLogin(_strLoginID, _strLoginPW);
		else
			_networkMgr.controller.ReqPlugLogin(_strLoginID, _strLoginPW, _strSessionToken);
	}

	void CreateUser()
	{
		_bCreateUserTried = true;
		UpdateMessage(Util.NSL("계정 생성 중...", string.Empty));
		_networkMgr.controller.ReqCreateUser(_strLoginID, _strLoginPW);
	}
	#endregion

	#region 플랫폼 SDK (P3FenvirioSDKListener)
	public void onFenvirioInitAuthSuccess(bool isGuest, bool isFenvirio)
	{
		Debug.Log(string.Format("LoginSceneMgr.onFenvirioInitAuthSuccess guest:{0} fenvirio:{1}", isGuest, isFenvirio));
		// Init success only asks the SDK for an auto login; the result comes back as
		// onFenvirioLoginSuccess or onFenvirioFailure.
		Fenvirio.FenvirioSDK.Auth.checkAutoLogin();
	}

	public void onFenvirioInitAuthFailed(string strReason)
	{
		bAutoLoginRunning = false;
		P3GlobalEventMgr.Instance.ShowNetworkErrorMessage(Util.NSL("로그인 실패", string.Empty), strReason, true);
	}

	/// <summary>
	/// Signed in on the platform: the game server logs in with its session.
	/// </summary>
	public void onFenvirioLoginSuccess(string sessionToken)
	{
		bAutoLoginRunning = false;
		_strSessionToken = sessionToken;
		// Stores the SDK's login type before GuestLogin, whose guest default applies only when the
		// type is still 0.
		P3GameMgr.Instance.account.userFirstType = (int)P3FenvirioSDKListener.LoginType;
		GuestLogin();
	}

	public void onFenvirioFailure(int iResultCode)
	{
		bAutoLoginRunning = false;
		SystemMsgMgr.Instance.ShowMessage(Util.NSL("로그인 실패", string.Empty), Util.NSL("다시 시도합니다.", string.Empty), gameObject, "OnClicked_RetrySignIn");
	}

	void OnClicked_RetrySignIn()
	{
		SystemMsgMgr.Instance.CloseMessage();
		StartSignIn();
	}

	/// <summary>
	/// The SDK's terms were closed (agreed): sign-in goes on.
	/// </summary>
	public void onClosedAgreement()
	{
		PlayerPrefs.SetInt(KEY_USER_AGREEMENT, 1);
		PlayerPrefs.Save();
		// Agreeing in the SDK's window is stored like the scene's own agreement, then sign-in
		// continues.
		Fenvirio.FenvirioSDK.Auth.checkAutoLogin();
	}
	#endregion

	#region 게임 데이터 받기
	void OnLoginSuccess(System.Collections.Generic.List<TableVersion> listTableVersion)
	{
		PlayerPrefs.SetString(KEY_GUEST_ID, _strLoginID);
		PlayerPrefs.Save();
		P3GameMgr.Instance.account.userID = _strLoginID;

		// 서버와 테이블 버젼 비교 ~> OnTableVersionChecked
		P3TableMgr.Instance.RecvTableDatasFromServer(listTableVersion, gameObject, "OnTableVersionChecked");
	}

	void OnTableVersionChecked()
	{
		UpdateMessage(Util.NSL("유저 정보 받는 중...", string.Empty));
		_networkMgr.controller.ReqUserInfo();
	}

	void NProc_UserInfo(User user)
	{
		P3GameMgr gameMgr = P3GameMgr.Instance;
		gameMgr.account.userID = user.id;
		gameMgr.account.userSN = user.sn;
		gameMgr.account.userNo = user.user_no;
		gameMgr.account.userNickName = user.nick;
		gameMgr.account.userNickNameChange = user.is_nick_change;
		gameMgr.account.userLevel = user.user_level;
		gameMgr.account.userExp = user.exp;
		gameMgr.account.iRepresentHeroIndex = user.represent_hero;
		gameMgr.iGold = user.gold;
		gameMgr.iJewel = user.cash;
		gameMgr.iDP = user.dp;
		gameMgr.iBP = user.bp;
		gameMgr.iSP = user.sp;
		gameMgr.iCurrentCharacterSlotCount = user.max_hero_slot;
		gameMgr.invenMgr.iMaxItemSlotCount = user.max_item_slot;
		// Copies only as many elements as both lists hold: 5 from the server into an array of 4
		// keeps the first 4.
		for (int i = 0; i < user.element.Count && i < gameMgr.aElements.Length; ++i)
			gameMgr.aElements[i] = user.element[i];
		// The server's max floor fills only the Normal tower entry.
		gameMgr.aClearedMaxFloor[(int)eTowerType.Normal] = user.max_floor;
		P3TutorialMgr.NProc_SetTutorialTypeFlag((eTutorialType)user.tutorial_flag);

		P3FenvirioSDKListener.SetUserInfo((string)gameMgr.account.userNo);
	}

	/// <summary>
	/// Everything received: the game runs on the server's data from now on.
	/// </summary>
	void LoginComplete()
	{
		if (_bLoginComplete)
			return;
		_bLoginComplete = true;

		P3GlobalDatas.bUseServer = true;
		UpdateMessage(Util.NSL("로그인 완료", string.Empty));
		Debug.Log(string.Format("LoginSceneMgr. login complete : {0} Lv{1} Gold:{2} Heroes:{3}",
			P3GameMgr.Instance.account.userID, P3GameMgr.Instance.account.userLevel, P3GameMgr.Instance.iGold, P3GameMgr.Instance.dicCharacters.Count));

		PanelBorderMgr.Instance.ChangeScene("MainScene_New", true);
	}

	void ShowLoginError(string strTitle)
	{
		P3GlobalEventMgr.Instance.ShowNetworkErrorMessage(strTitle, Util.NSL("알려지지 않은 문제가 발생했습니다.", string.Empty), false);
	}
	#endregion

	#region Network
	public void RecvEvent(OperationResponse response)
	{
		// Parameter 1 is the protobuf payload and parameter 2 the protocol id; protocols not
		// listed below are ignored.
		MemoryStream stream = new MemoryStream((byte[])response.Parameters[(byte)1]);

		switch ((RES_GAME_PROTOCOL)(int)response.Parameters[(byte)2])
		{
		case RES_GAME_PROTOCOL.RES_CREATE_USER:
			{
				ResCreateUser res = P3ProtoBufSerializer.Deserialize<ResCreateUser>(stream);
				Debug.Log("RES_CREATE_USER result =[" + res.result + "]");
				if (res.result == ResCreateUser.ResultCode.SUCCESS)
					Login();
				else
					ShowLoginError(Util.NSL("계정 생성 실패", string.Empty));
			}
			break;

		case RES_GAME_PROTOCOL.RES_LOGIN:
			{
				ResLogin res = P3ProtoBufSerializer.Deserialize<ResLogin>(stream);
				Debug.Log("RES_LOGIN result =[" + res.result + "]");
				if (res.result == ResLogin.ResultCode.SUCCESS)
					OnLoginSuccess(res.table_version);
				else if (_bCreateUserTried == false)
					CreateUser();				// 이 기기의 계정이 서버에 없음
				else
					ShowLoginError(Util.NSL("로그인 실패", string.Empty));
			}
			break;

		case RES_GAME_PROTOCOL.RES_PLUG_LOGIN:
			{
				ResPlugLogin res = P3ProtoBufSerializer.Deserialize<ResPlugLogin>(stream);
				Debug.Log("RES_PLUG_LOGIN result =[" + res.result + "]");
				if (res.result == ResPlugLogin.ResultCode.SUCCESS)
					OnLoginSuccess(res.table_version);
				else if (_bCreateUserTried == false)
					CreateUser();				// 이 기기의 계정이 서버에 없음
				else
					ShowLoginError(Util.NSL("로그인 실패", string.Empty));
			}
			break;

		case RES_GAME_PROTOCOL.RES_USER_INFO:
			{
				ResUserInfo res = P3ProtoBufSerializer.Deserialize<ResUserInfo>(stream);
				Debug.Log("RES_USER_INFO result =[" + res.result + "]");
				if (res.result == ResUserInfo.ResultCode.SUCCESS && res.user != null)
				{
					NProc_UserInfo(res.user);
					UpdateMessage(Util.NSL("영웅 정보 받는 중...", string.Empty));
					_networkMgr.controller.ReqHeroList();
				}
				else
				{
					ShowLoginError(Util.NSL("유저 정보 받기 실패", string.Empty));
				}
			}
			break;

		case RES_GAME_PROTOCOL.RES_HERO_LIST:
			{
				ResHeroList res = P3ProtoBufSerializer.Deserialize<ResHeroList>(stream);
				Debug.Log("RES_HERO_LIST result =[" + res.result + "]");
				// The server time is applied before the result check, so it is set even when the
				// hero list fails; new DateTime(long) reads the value as ticks.
				if (res.server_time > 0)
					Util.SetDateTimeGabByServer(new System.DateTime(res.server_time));
				if (res.result == ResHeroList.ResultCode.SUCCESS)
				{
					// Clears the heroes first, so a repeated response replaces them instead of
					// adding duplicates.
					P3GameMgr.Instance.dicCharacters.Clear();
					foreach (dralelor.Hero hero in res.hero)
						P3GameMgr.Instance.NProc_Character(hero, false);
					UpdateMessage(Util.NSL("인벤토리 정보 받는 중...", string.Empty));
					_networkMgr.controller.ReqInventoryList();
				}
				else
				{
					ShowLoginError(Util.NSL("영웅 정보 받기 실패", string.Empty));
				}
			}
			break;

		case RES_GAME_PROTOCOL.RES_INVENTORY_LIST:
			{
				ResInventoryList res = P3ProtoBufSerializer.Deserialize<ResInventoryList>(stream);
				Debug.Log("RES_INVENTORY_LIST result =[" + res.result + "]");
				if (res.result == ResInventoryList.ResultCode.SUCCESS)
				{
					P3GameMgr.Instance.invenMgr.listItemSlots.Clear();
					foreach (dralelor.Item item in res.item)
						P3GameMgr.Instance.invenMgr.NProc_AddItem(item);
					UpdateMessage(Util.NSL("파티 정보 받는 중...", string.Empty));
					_networkMgr.controller.ReqPartyInfo(P3GameMgr.Instance.partyListMgr.iCurrentPartyIndex);
				}
				else
				{
					ShowLoginError(Util.NSL("인벤토리 정보 받기 실패", string.Empty));
				}
			}
			break;

		case RES_GAME_PROTOCOL.RES_PARTY_INFO:
			{
				ResPartyInfo res = P3ProtoBufSerializer.Deserialize<ResPartyInfo>(stream);
				Debug.Log("RES_PARTY_INFO result =[" + res.result + "]");
				if (res.result == ResPartyInfo.ResultCode.SUCCESS)
				{
					// Party data is read after heroes and inventory, and it gets the filled hero
					// dictionary.
					P3GameMgr.Instance.partyListMgr.NProc_ResPartyInfo(res, P3GameMgr.Instance.dicCharacters);
					_networkMgr.controller.ReqHeroCollection();
				}
				else
				{
					ShowLoginError(Util.NSL("파티 정보 받기 실패", string.Empty));
				}
			}
			break;

		case RES_GAME_PROTOCOL.RES_HERO_COLLECTION:
			{
				ResHeroCollection res = P3ProtoBufSerializer.Deserialize<ResHeroCollection>(stream);
				// This response has no result check; whatever arrives completes the login.
				P3GameMgr.Instance.collectionMgr.NProc_HeroCollection(res);
				LoginComplete();
			}
			break;
		}
	}
	#endregion
}
