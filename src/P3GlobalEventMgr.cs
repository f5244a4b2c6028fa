/*
 * Handles game-wide requests and their server responses in one persistent MonoBehaviour. Each
 * public request either changes game state at once when P3GlobalDatas.bUseServer is false, or
 * stores what it needs in fields and sends a request through P3NetworkMgr's controller. RecvEvent
 * is registered in Init and receives the responses. It picks the message type from the protocol
 * code, applies the result to P3GameMgr using the stored request data, and calls the waiting
 * caller back by name with SendMessage. Requests that use SetTarget share a single callback
 * target, so a second such request replaces the first caller before its answer arrives. Level-up
 * keeps its own target pair and a busy flag.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using ExitGames.Client.Photon;
using dralelor;

/// <summary>
/// Game-wide events and requests that belong to no one screen: network error messages, quest and
/// achievement progress, user level-up, attendance, logout, and the requests several screens share
/// (shop buy, item equip, nickname, rewards). Their responses come back here and the caller's
/// target object gets its function called by name.
/// </summary>
public class P3GlobalEventMgr : MonoBehaviour
{
	/// <summary>
	/// Backing field of the singleton. Awake sets it and OnDestroy clears it, so after the object
	/// is gone the Instance getter builds a new one.
	/// </summary>
	static P3GlobalEventMgr _instance = null;

	public static P3GlobalEventMgr Instance
	{
		get
		{
			// The first access creates the object. AddComponent runs Awake right away, so
			// _instance already points at the new component when the assignment below runs.
			if (_instance == null)
			{
				GameObject go = new GameObject("_P3GlobalEventMgr");
				// The object survives scene loads, so pending-request fields and the registered
				// handler outlive scene changes such as the switch in ProcLogout.
				DontDestroyOnLoad(go);
				_instance = go.AddComponent<P3GlobalEventMgr>();
			}
			return _instance;
		}
	}

	/// <summary>
	/// Set only by Init when the server is used, and null in offline mode. The other methods reach
	/// the network through P3NetworkMgr.Instance rather than this field.
	/// </summary>
	P3NetworkMgr _networkMgr = null;

	// 요청 결과를 받을 대상
	GameObject _targetObject = null;
	/// <summary>
	/// Name of the function SendMessage calls on _targetObject when the pending request succeeds.
	/// </summary>
	string _targetFuncSucc = null;
	/// <summary>
	/// Failure function name. Only the shop buy request sets one; every other request passes null,
	/// so a failure there calls nothing back.
	/// </summary>
	string _targetFuncFail = null;

	// 진행 중인 요청 정보
	P3TIShop _tiShopBuying = null;
	/// <summary>
	/// Product being bought with game money. NProc_ShopBuy reads its product_type to decide which
	/// counter res.current_count replaces.
	/// </summary>
	P3Quest _questRewarding = null;
	/// <summary>
	/// Copy of the group serials sent with the request. RES_QUEST_REWARD_GROUP rewards the quests
	/// of these groups.
	/// </summary>
	List<long> _listQuestGroupSNRewarding = null;
	P3Achievement _achievementRewarding = null;
	List<long> _listAchievementGroupSNRewarding = null;
	/// <summary>
	/// Character, item and slot of the pending equip request. EquipItem replays them when
	/// RES_ITEM_EQUIP reports success.
	/// </summary>
	P3Character _characterEquip = null;
	P3Item _itemEquip = null;
	int _iEquipSlot = 0;

	// 연결 끊김
	bool _bReconnecting = false;

	// 유저 레벨업
	bool _bUserLevelUpRequesting = false;
	GameObject _levelUpTargetObject = null;
	string _levelUpTargetFunc = null;

	/// <summary>
	/// A second component (one added beside the singleton) destroys its own GameObject, so only one
	/// receiver stays alive.
	/// </summary>
	void Awake()
	{
		if (_instance != null && _instance != this)
		{
			Destroy(gameObject);
			return;
		}
		_instance = this;
	}

	/// <summary>
	/// Clearing only when this is the registered instance keeps a destroyed duplicate from nulling
	/// the live singleton.
	/// </summary>
	void OnDestroy()
	{
		if (_instance == this)
			_instance = null;
	}

	/// <summary>
	/// Called when the main scene starts: takes the responses of the requests sent from here.
	/// </summary>
	public void Init()
	{
		// Resets the level-up busy flag and the shared callback. Without this, a request left
		// unanswered before this scene would block level-ups or call an object from an old scene.
		_bUserLevelUpRequesting = false;
		ClearTarget();

		if (P3GlobalDatas.bUseServer)
		{
			_networkMgr = P3NetworkMgr.Instance;
			// From here on, responses sent to the GlobalEvent network object arrive in RecvEvent.
			_networkMgr.SetNetworkObject(eNetworkObjectType.GlobalEvent, RecvEvent);
		}
	}

	/// <summary>
	/// Overwrites any earlier target without calling it. The next CallTarget or ClearTarget
	/// consumes it.
	/// </summary>
	void SetTarget(GameObject targetObject, string targetFuncSucc, string targetFuncFail)
	{
		_targetObject = targetObject;
		_targetFuncSucc = targetFuncSucc;
		_targetFuncFail = targetFuncFail;
	}

	/// <summary>
	/// Drops the waiting caller without notifying it. The failure paths in RecvEvent use this when
	/// there is no failure function.
	/// </summary>
	void ClearTarget()
	{
		_targetObject = null;
		_targetFuncSucc = null;
		_targetFuncFail = null;
	}

	/// <summary>
	/// Calls the waiting caller back (success or failure function) once, then forgets it.
	/// </summary>
	void CallTarget(bool bSucc)
	{
		// The target is copied and cleared before SendMessage. A callback that starts another
		// request can then call SetTarget without having its new target wiped afterwards. A null
		// function name, the usual failure case, calls nothing.
		GameObject targetObject = _targetObject;
		string targetFunc = bSucc ? _targetFuncSucc : _targetFuncFail;
		ClearTarget();

		if (targetObject != null && string.IsNullOrEmpty(targetFunc) == false)
			targetObject.SendMessage(targetFunc, SendMessageOptions.DontRequireReceiver);
	}

	#region 메시지
	/// <summary>
	/// A failed request's message. With bQuitApplication the OK button ends the game.
	/// </summary>
	public void ShowNetworkErrorMessage(string strTitle, string strMessage, bool bQuitApplication = false)
	{
		// An empty or null message is replaced by a localized generic text so the dialog never
		// shows a blank body.
		Debug.Log(string.Format("@@@ NetworkError. {0} : {1}", strTitle, strMessage));

		if (string.IsNullOrEmpty(strMessage))
			strMessage = Util.NSL("알려지지 않은 문제가 발생했습니다.", string.Empty);

		// With bQuitApplication, OK goes to ApplicationQuitOk on this object. Otherwise it simply
		// closes the dialog through SystemMsgMgr itself.
		if (bQuitApplication)
			SystemMsgMgr.Instance.ShowMessage(strTitle, strMessage, gameObject, "ApplicationQuitOk");
		else
			SystemMsgMgr.Instance.ShowMessage(strTitle, strMessage, SystemMsgMgr.Instance.gameObject, "CloseMessage");
	}

	// 백버튼 등으로 게임 종료 확인
	void OnClicked_ApplicationQuit()
	{
		// Two-button dialog. OK quits through ApplicationQuitOk, the second button only closes it
		// through ApplicationQuitCancel, and both handlers live on this object.
		SystemMsgMgr.Instance.ShowMessage(Util.NSL("알림", string.Empty), Util.NSL("게임을 종료하시겠습니까?", string.Empty), gameObject, "ApplicationQuitOk", "ApplicationQuitCancel");
	}

	void ApplicationQuitOk()
	{
		SystemMsgMgr.Instance.CloseMessage();
		// The dialog is closed first, then the application quits.
		Application.Quit();
	}

	void ApplicationQuitCancel()
	{
		SystemMsgMgr.Instance.CloseMessage();
	}

	/// <summary>
	/// Lost connection: the requests are sent again once it comes back; the player is told.
	/// </summary>
	public void NProc_Disconnect()
	{
		// While a wait is already running, further disconnect notices return at once, so
		// CheckConnect is called only once and a single coroutine runs.
		if (_bReconnecting)
			return;

		_bReconnecting = true;
		if (P3GlobalDatas.bBlockServerDisconnectMsg == false)
			PanelBorderMgr.Instance.ShowWarnning_NetworkError(true);

		P3NetworkMgr.Instance.CheckConnect();
		// The flag stays true until the coroutine sees the controller connected again. If that
		// never happens, every later call returns at the check above.
		StartCoroutine(Co_WaitReconnect());
	}

	// 다시 연결되면(P3NetworkMgr 가 남은 요청을 다시 보냄) 경고를 닫음
	System.Collections.IEnumerator Co_WaitReconnect()
	{
		// Polls the controller's connection once per frame. Nothing else ends the wait.
		while (P3NetworkMgr.Instance.controller.IsConnected == false)
			yield return null;

		_bReconnecting = false;
		PanelBorderMgr.Instance.ShowWarnning_NetworkError(false);
	}

	/// <summary>
	/// Back to the login scene with a fresh game state.
	/// </summary>
	public void ProcLogout()
	{
		Debug.Log("P3GlobalEventMgr.ProcLogout");

		// The stored guest key is deleted and PlayerPrefs saved at once, so the deletion is on
		// disk before the scene changes.
		PlayerPrefs.DeleteKey(LoginSceneMgr.KEY_GUEST_ID);
		PlayerPrefs.Save();

		// With bUseServer false, any request made before the next login takes its offline branch.
		// Attendance is marked unchecked so it can run again after login.
		P3GlobalDatas.bUseServer = false;
		P3GlobalDatas.bIsCheckAttendance = false;
		P3GameMgr.RestoreOriginalInstance();
		P3GameMgr.ResetInstance();

		// The scene change comes last, after the game state has been reset.
		PanelBorderMgr.Instance.ChangeScene("LoginScene", true);
	}
	#endregion

	#region 퀘스트, 업적
	/// <summary>
	/// Progress on quests of the kind questReqType; quests now complete are reported (server) or
	/// completed (offline) and shown.
	/// </summary>
	public void TryUpdateQuestProgress(eQuestReqType questReqType, int iValue1, int iValue2 = 0)
	{
		// questMgr fills listUpdatedQuest with the quests it changed. A false result ends the
		// method here, skipping the reward count refresh.
		List<P3Quest> listUpdatedQuest = new List<P3Quest>();
		if (P3GameMgr.Instance.questMgr.TryUpdateQuestProgress(questReqType, iValue1, iValue2, ref listUpdatedQuest) == false)
			return;

		foreach (P3Quest quest in listUpdatedQuest)
		{
			// Quests that progressed but are not yet complete need nothing more here.
			if (quest.IsQuestComplete() == false)
				continue;

			if (P3GlobalDatas.bUseServer)
			{
				// On the server the quest state changes only when RES_QUEST_COMPLETE arrives. That
				// handler also shows the notice.
				P3NetworkMgr.Instance.controller.ReqQuestComplete(quest.questGroupMgr.iSN, quest.tiQuest.group_seq);
			}
			else
			{
				// Offline, the quest is completed and shown at once.
				quest.ChangeState(eQuestState.Complete);
				SystemMsgMgr.Instance.ShowNotiQuest(quest);
			}
		}
		// Runs once after the loop, even when no quest completed.
		P3GlobalDatas.UpdateRewardCount();
	}

	/// <summary>
	/// Checks every kind of achievement against the counts (after login or a reward).
	/// </summary>
	public void CheckAllAchievementComplete()
	{
		P3AchievementMgr achievementMgr = P3GameMgr.Instance.achievementMgr;
		// Walks every enum value strictly between _None and _End. HeroSummon is checked once for
		// each grade from 1 through 6; the other kinds are checked with 0.
		for (int i = (int)eAchievementReqType._None + 1; i < (int)eAchievementReqType._End; ++i)
		{
			eAchievementReqType reqType = (eAchievementReqType)i;
			if (reqType == eAchievementReqType.HeroSummon)
			{
				for (int iGrade = 1; iGrade <= 6; ++iGrade)
					achievementMgr.CheckAchievementComplete(reqType, iGrade);
			}
			else
			{
				achievementMgr.CheckAchievementComplete(reqType, 0);
			}
		}
	}

	// P3AchievementMgr 가 오프라인 완료 시 SendMessage 로 호출
	void ProcAchievementComplete(P3Achievement achievement)
	{
		// Notice first, then the reward count is refreshed so the pending-reward display includes
		// the new achievement.
		SystemMsgMgr.Instance.ShowNotiAchievement(achievement);
		P3GlobalDatas.UpdateRewardCount();
	}

	public void NReq_QuestReward(P3Quest quest, GameObject targetObject, string targetFunc)
	{
		// Offline, the reward is applied and the caller is called back before the method returns.
		if (P3GlobalDatas.bUseServer == false)
		{
			P3GameMgr.Instance.questMgr.GetQuestReward(quest);
			SetTarget(targetObject, targetFunc, null);
			CallTarget(true);
			return;
		}

		// Kept for RES_QUEST_REWARD. If the server reports failure, the caller is dropped without
		// a call.
		_questRewarding = quest;
		SetTarget(targetObject, targetFunc, null);
		P3NetworkMgr.Instance.controller.ReqQuestReward(quest.questGroupMgr.iSN, quest.tiQuest.group_seq);
	}

	public void NReq_QuestRewardGroup(List<long> listQuestGroupSN, GameObject targetObject, string targetFunc)
	{
		// Group rewards need the server. Offline, only a warning shows and targetFunc is never
		// called.
		if (P3GlobalDatas.bUseServer == false)
		{
			SystemMsgMgr.Instance.ShowWarnningMessage_OfflineVersion();
			return;
		}

		// The copy means the caller's later changes to its list do not affect which groups
		// RES_QUEST_REWARD_GROUP rewards.
		_listQuestGroupSNRewarding = new List<long>(listQuestGroupSN);
		SetTarget(targetObject, targetFunc, null);
		P3NetworkMgr.Instance.controller.ReqQuestRewardGroup(listQuestGroupSN);
	}

	public void NReq_AchievementReward(P3Achievement achievement, GameObject targetObject, string targetFunc)
	{
		if (P3GlobalDatas.bUseServer == false)
		{
			// Offline, the achievement reward is applied and the caller is called back at once.
			P3GameMgr.Instance.achievementMgr.GetAchievementReward(achievement);
			SetTarget(targetObject, targetFunc, null);
			CallTarget(true);
			return;
		}

		// Kept for RES_ACHIEVE_REWARD. A failure clears it and drops the caller without calling
		// it.
		_achievementRewarding = achievement;
		SetTarget(targetObject, targetFunc, null);
		P3NetworkMgr.Instance.controller.ReqAchieveReward(achievement.achievementGroupMgr.iSN, achievement.tiAchievement.group_seq);
	}

	public void NReq_AchievementRewardGroup(List<long> listAchievementGroupSN, GameObject targetObject, string targetFunc)
	{
		if (P3GlobalDatas.bUseServer == false)
		{
			SystemMsgMgr.Instance.ShowWarnningMessage_OfflineVersion();
			return;
		}

		// Copied for the same reason as the quest group list. The response handler rewards every
		// achievement whose group serial is in it.
		_listAchievementGroupSNRewarding = new List<long>(listAchievementGroupSN);
		SetTarget(targetObject, targetFunc, null);
		P3NetworkMgr.Instance.controller.ReqAchieveRewardGroup(listAchievementGroupSN);
	}
	#endregion

	#region 유저 레벨업, 출석, 영웅, SP
	/// <summary>
	/// When the exp reached the next level: the level goes up (server or offline) and the level-up
	/// message shows; targetFunc is called when it closes, or at once when there is no level-up.
	/// </summary>
	public void CheckUserLevelUp(GameObject targetObject, string targetFunc)
	{
		// While a server level-up is pending, later calls return without calling their targetFunc.
		if (_bUserLevelUpRequesting)
			return;

		// With no level-up due, the caller continues at once.
		if (P3GameMgr.Instance.account.CanLevelUp() == false)
		{
			if (targetObject != null && string.IsNullOrEmpty(targetFunc) == false)
				targetObject.SendMessage(targetFunc, SendMessageOptions.DontRequireReceiver);
			return;
		}

		// Stored for ShowUserLevelUp, which runs after the server answer or right away offline.
		_levelUpTargetObject = targetObject;
		_levelUpTargetFunc = targetFunc;

		if (P3GlobalDatas.bUseServer)
		{
			// Cleared when RES_USER_LEVEL_UP arrives, on success or failure.
			_bUserLevelUpRequesting = true;
			P3NetworkMgr.Instance.controller.ReqUserLevelUp();
			return;
		}

		// 오프라인: 레벨업 보상까지 바로 처리
		P3TIUserLevel tiBefore = P3GameMgr.Instance.account.tiUserLevel;
		// The reward row is read before LevelUp, so the gold and jewel come from the level being
		// left. For example, 500 gold with a 100 gold reward gives UpdateGold(600).
		P3GameMgr.Instance.account.LevelUp();
		if (tiBefore != null)
		{
			P3GameMgr.Instance.UpdateGold((int)P3GameMgr.Instance.iGold + tiBefore.levelup_reward_gold);
			P3GameMgr.Instance.UpdateJewel((int)P3GameMgr.Instance.iJewel + tiBefore.levelup_reward_jewel);
		}
		// DP is refilled to its maximum on level-up.
		P3GameMgr.Instance.UpdateDP(P3GameMgr.Instance.iMaxDP);
		ShowUserLevelUp();
	}

	void ShowUserLevelUp()
	{
		// The shown level, exp and user info are refreshed before the message opens.
		P3GlobalDatas.UpdateUserLevelAndExp();
		P3GlobalDatas.UpdateAllUserInfo();

		// The caller's function becomes the dialog's close handler. Without a caller, the dialog
		// just closes itself.
		if (_levelUpTargetObject != null && string.IsNullOrEmpty(_levelUpTargetFunc) == false)
			SystemMsgMgr.Instance.ShowUserLevelUpMessage(_levelUpTargetObject, _levelUpTargetFunc);
		else
			SystemMsgMgr.Instance.ShowUserLevelUpMessage(SystemMsgMgr.Instance.gameObject, "CloseMessage");

		// Cleared so the next level-up check starts with no stale caller.
		_levelUpTargetObject = null;
		_levelUpTargetFunc = null;
	}

	/// <summary>
	/// Asks for today's attendance (the main scene shows the result).
	/// </summary>
	public void CheckAttendance()
	{
		// Offline, no attendance request is sent and nothing is shown.
		if (P3GlobalDatas.bUseServer == false)
			return;

		P3NetworkMgr.Instance.controller.ReqAttendanceList();
	}

	/// <summary>
	/// A hero seen for the first time goes into the hero book (collection) and the player is told.
	/// </summary>
	public void CheckNewHero(int iHeroIndex, GameObject targetObject, string targetFunc)
	{
		P3CollectionMgr collectionMgr = P3GameMgr.Instance.collectionMgr;
		// With a null aHeroBook, no collection or achievement update happens. The callback below
		// still runs.
		if (collectionMgr.aHeroBook != null && collectionMgr.CollectHero(iHeroIndex))
		{
			// Adds 1 to the CollectNewHero achievement count, with sub-value 0.
			P3GameMgr.Instance.achievementMgr.IncreaseAchievementCount(eAchievementReqType.CollectNewHero, 0, 1);
			P3TICharacter tiCharacter = (P3TICharacter)P3TableMgr.Instance.GetData(eTableType.Character, iHeroIndex);
			if (tiCharacter != null)
				SystemMsgMgr.Instance.ShowSimpleMessage(string.Format(Util.NSL("{0} 영웅이 도감에 등록되었습니다.", string.Empty), tiCharacter.NSL_name()));
		}

		// The caller is called whether or not the hero was new.
		if (targetObject != null && string.IsNullOrEmpty(targetFunc) == false)
			targetObject.SendMessage(targetFunc, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Tells the player when SP is full (more would be lost); true if the message was shown.
	/// </summary>
	public bool CheckAndShowFullSPNoti()
	{
		// Shows nothing when the maximum is 0 or less, or SP is below it. For example, SP 30 with
		// max 30 shows the notice; with max 0 it never shows.
		if (P3GameMgr.Instance.iMaxSP <= 0 || (int)P3GameMgr.Instance.iSP < P3GameMgr.Instance.iMaxSP)
			return false;

		SystemMsgMgr.Instance.ShowSimpleMessage(Util.NSL("SP가 가득 찼습니다. 스킬 강화에 SP를 사용하세요.", string.Empty));
		return true;
	}
	#endregion

	#region 상점, 장비, 닉네임, 계정
	/// <summary>
	/// Buys a shop product: paid products (coin_type Cash) through the billing platform, the rest
	/// with game money from the server. targetFuncSucc / targetFuncFail is called with the result.
	/// </summary>
	public void NSend_ReqShopBuy(P3TIShop tiShop, GameObject targetObject, string targetFuncSucc, string targetFuncFail)
	{
		// A null product returns without calling either callback.
		if (tiShop == null)
			return;

		if (P3GlobalDatas.bUseServer == false)
		{
			SystemMsgMgr.Instance.ShowWarnningMessage_OfflineVersion();
			// Offline, the failure function is called right after the warning.
			if (targetObject != null && string.IsNullOrEmpty(targetFuncFail) == false)
				targetObject.SendMessage(targetFuncFail, SendMessageOptions.DontRequireReceiver);
			return;
		}

		// Cash products go to P3InAppBillingMgr with the caller's functions. RecvEvent forwards
		// the in-app responses there, so the shared target here is untouched.
		if (tiShop.coin_type == (int)eShopProductType.Cash)
		{
			P3InAppBillingMgr.Instance.Buy(tiShop, targetObject, targetFuncSucc, targetFuncFail);
			return;
		}

		// Stored so the response handler knows which counter current_count belongs to.
		_tiShopBuying = tiShop;
		SetTarget(targetObject, targetFuncSucc, targetFuncFail);
		P3NetworkMgr.Instance.controller.ReqShopBuy(tiShop.index);
	}

	/// <summary>
	/// A bought product arrives: the changed money and the product's own count.
	/// </summary>
	void NProc_ShopBuy(ResShopBuy res)
	{
		P3GameMgr gameMgr = P3GameMgr.Instance;
		// The response holds the server's totals, which replace the local gold and jewel rather
		// than being added to them.
		gameMgr.UpdateGold(res.current_gold);
		gameMgr.UpdateJewel(res.current_cash);

		if (_tiShopBuying != null)
		{
			// Each case sets one counter to res.current_count. ChangeNick only allows a nickname
			// change, and Package records the product's item_index. Other product types change no
			// counter.
			switch ((eShopProductType)_tiShopBuying.product_type)
			{
			case eShopProductType.DP:					gameMgr.UpdateDP(res.current_count); break;
			case eShopProductType.BP:					gameMgr.UpdateBP(res.current_count); break;
			case eShopProductType.SP:					gameMgr.UpdateSP(res.current_count, false); break;
			case eShopProductType.PP:					gameMgr.UpdatePP(res.current_count); break;
			case eShopProductType.CPP:					gameMgr.iCPP = res.current_count; break;
			case eShopProductType.HeroSlot:				gameMgr.iCurrentCharacterSlotCount = res.current_count; break;
			case eShopProductType.InvenSlot:			gameMgr.invenMgr.iMaxItemSlotCount = res.current_count; break;
			case eShopProductType.WantedKey:			gameMgr.iSuperBossSummonKey = res.current_count; break;
			case eShopProductType.SimulationKey:		gameMgr.iBattleSimulationTicket = res.current_count; P3GlobalDatas.UpdateSimulationKey(); break;
			case eShopProductType.PremiumSimulationKey:	gameMgr.iBattleSimulationTicket2 = res.current_count; P3GlobalDatas.UpdateSimulationKey(); break;
			case eShopProductType.ChangeEtherTicket:	gameMgr.iChangeEtherTicket = res.current_count; break;
			case eShopProductType.ChangeNick:			gameMgr.account.userNickNameChange = true; break;
			case eShopProductType.Package:				gameMgr.listBuyShopPackage.Add(_tiShopBuying.item_index); break;
			}
		}

		// Items and heroes in the response are added for every product type.
		foreach (dralelor.Item item in res.item)
			gameMgr.invenMgr.NProc_AddItem(item);
		foreach (dralelor.Hero hero in res.hero)
			gameMgr.NProc_Character(hero, true);

		// Cleared before the UI refresh so a later response cannot reuse it.
		_tiShopBuying = null;
		P3GlobalDatas.UpdateAllUserInfo();
	}

	public void NSend_ReqItemEquip(P3Character character, P3Item item, int iSlot, GameObject targetObject, string targetFunc)
	{
		// A null character or item returns without a callback.
		if (character == null || item == null)
			return;

		// Set before the offline branch so CallTarget there has a caller to call.
		SetTarget(targetObject, targetFunc, null);

		if (P3GlobalDatas.bUseServer == false)
		{
			EquipItem(character, item, iSlot);
			CallTarget(true);
			return;
		}

		// Kept until RES_ITEM_EQUIP arrives. The equip is applied locally only after the server
		// accepts it.
		_characterEquip = character;
		_itemEquip = item;
		_iEquipSlot = iSlot;
		P3NetworkMgr.Instance.controller.ReqItemEquip(character.iSN, item.iSN, iSlot);
	}

	static void EquipItem(P3Character character, P3Item item, int iSlot)
	{
		// The slot is emptied before the item is equipped into it, then the party display is
		// refreshed.
		eEquipSlotType slotType = (eEquipSlotType)iSlot;
		character.UnEquip(slotType);
		character.Equip(slotType, item, item);
		P3GlobalDatas.UpdateParty();
	}

	/// <summary>
	/// Opens the nickname input; on OK the new name goes to the server.
	/// </summary>
	public void NSend_ReqChangeNick()
	{
		// Needs both the main scene manager and its nickname input. Otherwise nothing opens.
		if (P3GlobalDatas.scriptMainSceneMgr == null || P3GlobalDatas.scriptMainSceneMgr.scriptUIInputUserNicknameMgr == null)
			return;

		UIInputUserNicknameMgr nicknameMgr = P3GlobalDatas.scriptMainSceneMgr.scriptUIInputUserNicknameMgr;
		nicknameMgr.gameObject.SetActive(true);
		// The input starts with the current nickname. Its OK button calls OnInputUserNickname_Ok
		// on this object.
		nicknameMgr.Init((string)P3GameMgr.Instance.account.userNickName, gameObject, "OnInputUserNickname_Ok");
	}

	void OnInputUserNickname_Ok()
	{
		UIInputUserNicknameMgr nicknameMgr = P3GlobalDatas.scriptMainSceneMgr.scriptUIInputUserNicknameMgr;
		// The typed text is sent as entered.
		string strNick = nicknameMgr.inputUserNickname.value;

		if (P3GlobalDatas.bUseServer == false)
		{
			// Offline, the name is set, the change right is used up, and the input is closed.
			P3GameMgr.Instance.account.userNickName = strNick;
			P3GameMgr.Instance.account.userNickNameChange = false;
			nicknameMgr.ChangeNickComplete();
			return;
		}

		// RES_CHANGE_NICK finishes the change or shows the server's error in the input.
		P3NetworkMgr.Instance.controller.ReqChangeNick(strNick);
	}

	/// <summary>
	/// The platform account changed while playing (SDK re-login): the server moves the game data.
	/// </summary>
	public void NSend_ReqAccountChange()
	{
		if (P3GlobalDatas.bUseServer == false)
			return;

		// Offline, nothing is sent. The account switch is done only by RES_ACCOUNT_CHANGE, which
		// logs out on success.
		P3NetworkMgr.Instance.controller.ReqAccountChange((string)P3FenvirioSDKListener.sessionToken);
	}
	#endregion

	#region Network
	/// <summary>
	/// Parameter 1 carries the serialized body and parameter 2 the protocol code. A code with no
	/// case below is ignored.
	/// </summary>
	public void RecvEvent(OperationResponse response)
	{
		MemoryStream stream = new MemoryStream((byte[])response.Parameters[(byte)1]);

		switch ((RES_GAME_PROTOCOL)(int)response.Parameters[(byte)2])
		{
		case RES_GAME_PROTOCOL.RES_SHOP_BUY:
			{
				ResShopBuy res = P3ProtoBufSerializer.Deserialize<ResShopBuy>(stream);
				Debug.Log("RES_SHOP_BUY result =[" + res.result + "]");
				// On success the purchase is applied before the caller is called back, so the
				// callback sees the new values.
				if (res.result == ResShopBuy.ResultCode.SUCCESS)
				{
					NProc_ShopBuy(res);
					CallTarget(true);
				}
				else
				{
					// On failure the product is cleared and the failure function is called before
					// the error dialog opens.
					_tiShopBuying = null;
					CallTarget(false);
					ShowNetworkErrorMessage(Util.NSL("상품 구매 실패", string.Empty), Util.NSL("알려지지 않은 문제가 발생했습니다.", string.Empty));
				}
			}
			break;

		case RES_GAME_PROTOCOL.RES_ITEM_EQUIP:
			{
				ResItemEquip res = P3ProtoBufSerializer.Deserialize<ResItemEquip>(stream);
				Debug.Log("RES_ITEM_EQUIP result =[" + res.result + "]");
				// Success also needs the stored character. Otherwise this counts as a failure, and
				// the caller is dropped without a call because the equip request has no failure
				// function.
				if (res.result == ResItemEquip.ResultCode.SUCCESS && _characterEquip != null)
				{
					EquipItem(_characterEquip, _itemEquip, _iEquipSlot);
					CallTarget(true);
				}
				else
				{
					ClearTarget();
					ShowNetworkErrorMessage(Util.NSL("장비 장착 실패", string.Empty), Util.NSL("알려지지 않은 문제가 발생했습니다.", string.Empty));
				}
				// Character and item are cleared on both paths. _iEquipSlot keeps its value until
				// the next request overwrites it.
				_characterEquip = null;
				_itemEquip = null;
			}
			break;

		case RES_GAME_PROTOCOL.RES_CHANGE_NICK:
			{
				ResChangeNick res = P3ProtoBufSerializer.Deserialize<ResChangeNick>(stream);
				Debug.Log("RES_CHANGE_NICK result =[" + res.result + "]");
				// The input manager is null outside the main scene. The account is still updated
				// then, but no UI is touched.
				UIInputUserNicknameMgr nicknameMgr = P3GlobalDatas.scriptMainSceneMgr != null ? P3GlobalDatas.scriptMainSceneMgr.scriptUIInputUserNicknameMgr : null;
				if (res.result == ResChangeNick.ResultCode.SUCCESS)
				{
					// The name comes from the server's answer, not from the text that was typed.
					P3GameMgr.Instance.account.userNickName = res.nick;
					P3GameMgr.Instance.account.userNickNameChange = false;
					if (nicknameMgr != null)
						nicknameMgr.ChangeNickComplete();
				}
				else if (nicknameMgr != null)
				{
					// The input shows a message chosen by the failure's result code.
					nicknameMgr.UpdateMessage(res.result);
				}
			}
			break;

		case RES_GAME_PROTOCOL.RES_USER_LEVEL_UP:
			{
				ResUserLevelUp res = P3ProtoBufSerializer.Deserialize<ResUserLevelUp>(stream);
				Debug.Log("RES_USER_LEVEL_UP result =[" + res.result + "]");
				// Cleared before the result check so a failed request does not block later
				// level-ups.
				_bUserLevelUpRequesting = false;
				if (res.result == ResUserLevelUp.ResultCode.SUCCESS)
				{
					P3GameMgr gameMgr = P3GameMgr.Instance;
					// Level, exp, DP, BP, gold and jewel all come from the server's totals. There
					// is no local reward math as in the offline path.
					gameMgr.account.userLevel = res.level;
					gameMgr.account.userExp = res.exp;
					gameMgr.UpdateDP(res.current_dp);
					gameMgr.UpdateBP(res.current_bp);
					gameMgr.UpdateGold(res.current_gold);
					gameMgr.UpdateJewel(res.current_cash);
					ShowUserLevelUp();
				}
				else
				{
					// On failure the stored caller is dropped without a call, and only the error
					// dialog shows.
					_levelUpTargetObject = null;
					_levelUpTargetFunc = null;
					ShowNetworkErrorMessage(Util.NSL("유저 레벨업 실패", string.Empty), Util.NSL("알려지지 않은 문제가 발생했습니다.", string.Empty));
				}
			}
			break;

		case RES_GAME_PROTOCOL.RES_SHOP_INAPP_BUY_KEY:
			{
				ResShopInappBuyKey res = P3ProtoBufSerializer.Deserialize<ResShopInappBuyKey>(stream);
				Debug.Log("RES_SHOP_INAPP_BUY_KEY result =[" + res.result + "]");
				// The in-app key and purchase results are passed on unchecked. The billing manager
				// handles their result codes and callbacks.
				P3InAppBillingMgr.Instance.NProc_ShopInappBuyKey(res);
			}
			break;

		case RES_GAME_PROTOCOL.RES_SHOP_INAPP_BUY:
			{
				ResShopInappBuy res = P3ProtoBufSerializer.Deserialize<ResShopInappBuy>(stream);
				Debug.Log("RES_SHOP_INAPP_BUY result =[" + res.result + "]");
				P3InAppBillingMgr.Instance.NProc_ShopInappBuy(res);
			}
			break;

		case RES_GAME_PROTOCOL.RES_DEVIL_CASTLE_INFO:
			{
				ResDevilCastleInfo res = P3ProtoBufSerializer.Deserialize<ResDevilCastleInfo>(stream);
				Debug.Log("RES_DEVIL_CASTLE_INFO result =[" + res.result + "]");
				// These castle responses compare with ResultCode.OK, while most other responses
				// here compare with SUCCESS.
				if (res.result == ResDevilCastleInfo.ResultCode.OK)
				{
					// The castle panel asks for its info while the player's castle is not known yet.
					if (P3GameMgr.Instance.devilCastleMgr == null)
						P3GameMgr.Instance.devilCastleMgr = new P3DevilCastleMgr();
					// After the castle data is stored, an open ready panel is re-initialized by
					// name so it shows the new info.
					P3GameMgr.Instance.devilCastleMgr.SetDevilCastleInfo(res);
					if (P3GameMgr.Instance.panelCastleReadyMgr != null)
						P3GameMgr.Instance.panelCastleReadyMgr.SendMessage("Init", SendMessageOptions.DontRequireReceiver);
				}
			}
			break;

		case RES_GAME_PROTOCOL.RES_DEVIL_CASTLE_PARTY_INFO:
			{
				ResDevilCastlePartyInfo res = P3ProtoBufSerializer.Deserialize<ResDevilCastlePartyInfo>(stream);
				Debug.Log("RES_DEVIL_CASTLE_PARTY_INFO result =[" + res.result + "]");
				if (res.result == ResDevilCastlePartyInfo.ResultCode.OK)
				{
					// Party info is stored into the castle manager the same way, and the ready
					// panel is re-initialized by name.
					P3GameMgr.Instance.devilCastleMgr.SetDevilCastlePartyInfo(res);
					if (P3GameMgr.Instance.panelCastleReadyMgr != null)
						P3GameMgr.Instance.panelCastleReadyMgr.SendMessage("Init", SendMessageOptions.DontRequireReceiver);
				}
			}
			break;

		case RES_GAME_PROTOCOL.RES_ACCOUNT_CHANGE:
			{
				ResAccountChange res = P3ProtoBufSerializer.Deserialize<ResAccountChange>(stream);
				Debug.Log("RES_ACCOUNT_CHANGE result =[" + res.result + "]");
				// 계정이 바뀌면 처음부터 다시 로그인
				if (res.result == ResAccountChange.ResultCode.SUCCESS)
					ProcLogout();
				else
					ShowNetworkErrorMessage(Util.NSL("계정 변경 실패", string.Empty), Util.NSL("알려지지 않은 문제가 발생했습니다.", string.Empty));
			}
			break;

		case RES_GAME_PROTOCOL.RES_QUEST_COMPLETE:
			{
				ResQuestComplete res = P3ProtoBufSerializer.Deserialize<ResQuestComplete>(stream);
				Debug.Log("RES_QUEST_COMPLETE result =[" + res.result + "]");
				// The quest is found by its group serial and sequence. The notice shows only when
				// ChangeState(Complete) also returns true.
				P3Quest quest = P3GameMgr.Instance.questMgr.GetQuestByGroupInfo(res.quest_sn, res.quest_seq);
				if (res.result == ResQuestComplete.ResultCode.SUCCESS && quest != null && quest.ChangeState(eQuestState.Complete))
				{
					SystemMsgMgr.Instance.ShowNotiQuest(quest);
					P3GlobalDatas.UpdateRewardCount();
				}
			}
			break;

		case RES_GAME_PROTOCOL.RES_QUEST_REWARD:
			{
				ResQuestReward res = P3ProtoBufSerializer.Deserialize<ResQuestReward>(stream);
				Debug.Log("RES_QUEST_REWARD result =[" + res.result + "]");
				// Success also needs the stored quest. Either way it is cleared, and on failure
				// the caller is dropped.
				if (res.result == ResQuestReward.ResultCode.SUCCESS && _questRewarding != null)
				{
					P3GameMgr.Instance.questMgr.GetQuestReward(_questRewarding);
					_questRewarding = null;
					CallTarget(true);
				}
				else
				{
					_questRewarding = null;
					ClearTarget();
					ShowNetworkErrorMessage(Util.NSL("퀘스트 보상 받기 실패", string.Empty), Util.NSL("알려지지 않은 문제가 발생했습니다.", string.Empty));
				}
			}
			break;

		case RES_GAME_PROTOCOL.RES_QUEST_REWARD_GROUP:
			{
				ResQuestRewardGroup res = P3ProtoBufSerializer.Deserialize<ResQuestRewardGroup>(stream);
				Debug.Log("RES_QUEST_REWARD_GROUP result =[" + res.result + "]");
				if (res.result == ResQuestRewardGroup.ResultCode.SUCCESS && _listQuestGroupSNRewarding != null)
				{
					// For each requested group, every quest currently in Complete state is
					// rewarded.
					foreach (long iGroupSN in _listQuestGroupSNRewarding)
					{
						foreach (P3Quest quest in GetCompleteQuests(iGroupSN))
							P3GameMgr.Instance.questMgr.GetQuestReward(quest);
					}
					_listQuestGroupSNRewarding = null;
					CallTarget(true);
				}
				else
				{
					_listQuestGroupSNRewarding = null;
					ClearTarget();
					ShowNetworkErrorMessage(Util.NSL("퀘스트 보상 받기 실패", string.Empty), Util.NSL("알려지지 않은 문제가 발생했습니다.", string.Empty));
				}
			}
			break;

		case RES_GAME_PROTOCOL.RES_ACHIEVE_LIST:
			{
				ResAchieveList res = P3ProtoBufSerializer.Deserialize<ResAchieveList>(stream);
				Debug.Log("RES_ACHIEVE_LIST result =[" + res.result + "]");
				if (res.result == ResAchieveList.ResultCode.SUCCESS)
				{
					// Each simple achievement is applied to the local achievement manager, then
					// the reward count is refreshed once.
					foreach (AchieveSimple achieveSimple in res.achieve)
						P3GameMgr.Instance.achievementMgr.NProc_SetAchievementSimple(achieveSimple);
					P3GlobalDatas.UpdateRewardCount();
				}
			}
			break;

		case RES_GAME_PROTOCOL.RES_ACHIEVE_COMPLETE:
			{
				ResAchieveComplete res = P3ProtoBufSerializer.Deserialize<ResAchieveComplete>(stream);
				Debug.Log("RES_ACHIEVE_COMPLETE result =[" + res.result + "]");
				if (res.result == ResAchieveComplete.ResultCode.SUCCESS && res.achieve != null)
				{
					// Same apply call as the achievement list, but with the extra true argument.
					P3GameMgr.Instance.achievementMgr.NProc_SetAchievementSimple(res.achieve, true);
					P3GlobalDatas.UpdateRewardCount();
				}
			}
			break;

		case RES_GAME_PROTOCOL.RES_ACHIEVE_REWARD:
			{
				ResAchieveReward res = P3ProtoBufSerializer.Deserialize<ResAchieveReward>(stream);
				Debug.Log("RES_ACHIEVE_REWARD result =[" + res.result + "]");
				if (res.result == ResAchieveReward.ResultCode.SUCCESS && _achievementRewarding != null)
				{
					P3GameMgr.Instance.achievementMgr.GetAchievementReward(_achievementRewarding);
					_achievementRewarding = null;
					CallTarget(true);
				}
				else
				{
					_achievementRewarding = null;
					ClearTarget();
					ShowNetworkErrorMessage(Util.NSL("업적 보상 받기 실패", string.Empty), Util.NSL("알려지지 않은 문제가 발생했습니다.", string.Empty));
				}
			}
			break;

		case RES_GAME_PROTOCOL.RES_ACHIEVE_REWARD_GROUP:
			{
				ResAchieveRewardGroup res = P3ProtoBufSerializer.Deserialize<ResAchieveRewardGroup>(stream);
				Debug.Log("RES_ACHIEVE_REWARD_GROUP result =[" + res.result + "]");
				if (res.result == ResAchieveRewardGroup.ResultCode.SUCCESS && _listAchievementGroupSNRewarding != null)
				{
					// Rewards every achievement in dicAchievement whose group serial is in the
					// requested list. Achievements without a group manager are skipped.
					foreach (P3Achievement achievement in P3GameMgr.Instance.achievementMgr.dicAchievement.Values)
					{
						if (achievement.achievementGroupMgr != null && _listAchievementGroupSNRewarding.Contains(achievement.achievementGroupMgr.iSN))
							P3GameMgr.Instance.achievementMgr.GetAchievementReward(achievement);
					}
					_listAchievementGroupSNRewarding = null;
					CallTarget(true);
				}
				else
				{
					_listAchievementGroupSNRewarding = null;
					ClearTarget();
					ShowNetworkErrorMessage(Util.NSL("업적 보상 받기 실패", string.Empty), Util.NSL("알려지지 않은 문제가 발생했습니다.", string.Empty));
				}
			}
			break;

		case RES_GAME_PROTOCOL.RES_SET_PARTY:
			{
				ResSetParty res = P3ProtoBufSerializer.Deserialize<ResSetParty>(stream);
				Debug.Log("RES_SET_PARTY result =[" + res.result + "]");
				// The party result is compared with the number 0, not with a named result code.
				if (res.result == 0)
				{
					NProc_SetParty(res);
				}
				else
				{
					ShowNetworkErrorMessage(Util.NSL("파티 설정 실패", string.Empty), Util.NSL("알려지지 않은 문제가 발생했습니다.", string.Empty));
				}
			}
			break;
		}
	}

	/// <summary>
	/// Every ReqSetParty is sent for the current party: it takes the members and rows of the answer
	/// (entry 0 is the unused slot), then the panel in front finishes its change.
	/// </summary>
	void NProc_SetParty(ResSetParty res)
	{
		// All member slots 1 through iPartyMemberMax are emptied first, then refilled from
		// res.info starting at index 1. For example, a maximum of 5 and an info count of 4 fill
		// slots 1 to 3 and leave 4 and 5 empty.
		P3PartyMgr partyMgr = P3GameMgr.Instance.partyListMgr.currentPartyMgr;
		for (int i = 1; i <= P3Define.iPartyMemberMax; i++)
			partyMgr.RemoveMemberBySlotIndex(i);
		for (int i = 1; i <= P3Define.iPartyMemberMax && i < res.info.Count; i++)
		{
			P3Character character;
			// The character is looked up by its serial as a string. A missing key leaves character
			// null, and that null goes to UpdateMember.
			P3GameMgr.Instance.dicCharacters.TryGetValue(res.info[i].sn.ToString(), out character);
			partyMgr.UpdateMember(i, character);
			// Slot formation is true only for Front.
			partyMgr.Formation[i] = res.info[i].ePartyFormation == ePartyFormation.Front;
		}

		MainSceneMgr mainSceneMgr = P3GlobalDatas.scriptMainSceneMgr;
		if (mainSceneMgr == null)
			return;
		// The panel of the current main scene mode gets both completion messages. Either one may
		// have no receiver.
		GameObject goPanel = mainSceneMgr.aGoPanels[(int)mainSceneMgr.currentMainSceneMode];
		if (goPanel == null)
			return;
		goPanel.SendMessage("ChangePartyMemberComplete", SendMessageOptions.DontRequireReceiver);
		goPanel.SendMessage("PartyExitComplete", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Complete (reward not yet taken) quests of a quest group.
	/// </summary>
	static List<P3Quest> GetCompleteQuests(long iGroupSN)
	{
		// Scans every group with a matching serial, skipping null groups and null quests, and
		// collects only quests in Complete state.
		List<P3Quest> list = new List<P3Quest>();
		foreach (P3QuestGroupMgr groupMgr in P3GameMgr.Instance.questMgr.listQuestGroup)
		{
			if (groupMgr == null || groupMgr.iSN != iGroupSN)
				continue;
			foreach (P3Quest quest in groupMgr.listQuestOnGroup)
			{
				if (quest != null && quest.state == eQuestState.Complete)
					list.Add(quest);
			}
		}
		return list;
	}
	#endregion
}
