/*
 * Drives the main room's top information bar: the player's face icon, level, nickname and
 * experience, the new-item badges for letters, quests, friends and wanted bosses, the daily and
 * weekly quest tiles, the attendance tile, the buff icons and the giant boss, wave and castle
 * entries. Init picks friend-mode or own-account visibility and then calls UpdateAllInfo, which
 * runs the individual Update methods; each can also be called alone when its data changes. In
 * friend mode the name, face and level come from P3GlobalDatas.currSelectedFriend, and most other
 * data comes from P3GameMgr.Instance. Click handlers show explanations through SystemMsgMgr or
 * forward the click by SendMessage to the main scene manager.
 */
using System.Text;
using System.Collections;
using UnityEngine;

public class UIMainRoomTopInfoMgr : MonoBehaviour
{
	public UISprite spriteUserIcon;
	public UILabel labelUserLevel;
	public UILabel labelUserNickName;
	public UISlider sliderUserExp;

	public GameObject goTopMenuRoot;

	public GameObject goLetterRoot;
	public GameObject goLetterNewRoot;
	public UILabel labelNewLetterCount;

	public GameObject goQuestRoot;
	public GameObject goQuestNewRoot;
	public UILabel labelNewQuestCount;

	public GameObject goFriendRoot;
	public GameObject goFriendNewRoot;
	public UILabel labelNewFriendEventCount;

	public GameObject goOptionRoot;

	public UIButton buttonWanted;
	public GameObject goWantedNewRoot;
	public UILabel labelNewWantedEventCount;

	public GameObject goButtonUserExpUp;

	public GameObject goDailyQuestRoot;
	public UILabel labelDailyQuestProgress;
	public UIProgressBar pbDailyQuest;
	public UIFloorMissionIconMgr fmIconMgrDailyQuest;
	public UISprite spriteDailyQuestComplete;
	public UISprite spriteDailyQuestBG;
	public UISprite spriteDailyQuestCheck;
	public GameObject goDailyQuestIconRoot;

	public GameObject goWeeklyQuestRoot;
	public UILabel labelWeeklyQuestProgress;
	public UIProgressBar pbWeeklyQuest;
	public UIFloorMissionIconMgr fmIconMgrWeeklyQuest;
	public UISprite spriteWeeklyQuestComplete;
	public UISprite spriteWeeklyQuestBG;
	public UISprite spriteWeeklyQuestCheck;
	public GameObject goWeeklyQuestIconRoot;

	public GameObject goAttendanceRoot;
	public UILabel labelAttendanceProgress;
	public UIProgressBar pbAttendance;
	/// <summary>
	/// Reward slots are indexed by attendance step 1 to 3, so index 0 of each of these four-slot
	/// arrays is not read by UpdateAttendanceInfo.
	/// </summary>
	public UIFloorMissionIconMgr[] aFmIconMgrAttendance = new UIFloorMissionIconMgr[4];
	public UISprite[] aSpriteDailyQuestComplete = new UISprite[4];
	public GameObject[] aRewardAttendanceRoot = new GameObject[4];
	public UISprite[] aSpriteAttendanceBG = new UISprite[4];
	public UISprite spriteAttendanceDPIcon;

	/// <summary>
	/// Index 0 is skipped by UpdateBuffIconPositon, so only entries from index 1 on are
	/// repositioned.
	/// </summary>
	public GameObject[] aGoBuffIconArray;

	public GameObject goChangeNickRoot;
	public GameObject goGoldBoostRoot;
	public GameObject goExpBoostRoot;
	public GameObject goFixedChargeRoot;

	public GameObject goWaveRoot;
	public UISprite spriteWaveElementIcon;
	public GameObject goWaveKeyRoot;
	public UILabel labelWaveKey;

	public GameObject goGiantBossRoot;
	public UIGiantBossIconMgr scriptUIGiantBossIconMgr;
	public UILabel labelGiantBossClosed;

	public GameObject goDungeonRoot;
	public GameObject goPvPRoot;

	public GameObject goCastleRoot;
	public UICastleIconMgr scriptCastleIconMgr;

	public GameObject goButtonChat;

	//Key Japan
	public GameObject goChainForJapan;
	public GameObject goHelpJapan;


	/// <summary>
	/// Registers this instance in P3GlobalDatas so other code can reach the bar, and sets the
	/// starting visibility of the chat button, castle, giant boss and the two Japan-named objects.
	/// </summary>
	void Awake()
	{
		if(P3GlobalDatas.scriptUIMainRoomTopInfoMgr != this)
			P3GlobalDatas.scriptUIMainRoomTopInfoMgr = this;

		goButtonChat.SetActive(false);

		goCastleRoot.SetActive(false);
		goChainForJapan.SetActive(true);
		goHelpJapan.SetActive(true);
		goGiantBossRoot.SetActive(false);
	}

	void OnDestroy()
	{
		// Clears the global reference only while it still points here, so a newer instance that
		// registered itself is not wiped out.
		if(P3GlobalDatas.scriptUIMainRoomTopInfoMgr == this)
			P3GlobalDatas.scriptUIMainRoomTopInfoMgr = null;
	}

	// Use this for initialization
	void Start () 
	{

	}

	public void Init()
	{
		// Friend mode hides the top menu and the experience slider, and own-account mode shows
		// them again. SetActive is only called when the state differs, a pattern used throughout
		// this class.
		if(P3GlobalDatas.isFriendMode)
		{
			if(goTopMenuRoot.activeSelf)
				goTopMenuRoot.SetActive(false);

			if(sliderUserExp.gameObject.activeSelf)
				sliderUserExp.gameObject.SetActive(false);
		}
		else
		{
			if(! goTopMenuRoot.activeSelf)
				goTopMenuRoot.SetActive(true);

			if(!sliderUserExp.gameObject.activeSelf)
				sliderUserExp.gameObject.SetActive(true);
		}

		UpdateAllInfo();
	}

	void OnClicked_Chat()
	{
		PhotonChat.Instance.OnClicked_MenuButton_Chat();
	}

	public void UpdateAllInfo()
	{
		// The experience-up button is hidden on every full refresh. UpdateWaveInfo is not part of
		// this sweep and has to be called on its own.
		if(goButtonUserExpUp.activeSelf)
			goButtonUserExpUp.SetActive(false);

		UpdateUserNick();
		UpdateUserRepresentHero();

		UpdateUserLevelAndExpInfo();
		UpdateLettetInfo();
		UpdateQuestInfo();
		UpdateFriendInfo();
		UpdateWantedInfo();
		UpdateDailyQuestInfo();
		UpdateWeeklyQuestInfo();
		UpdateAttendanceInfo();
		UpdateChangeNickInfo();
		UpdateGoldBoostInfo();
		UpdateExpBoostInfo();
		UpdateFixedChargeInfo();
		UpdateGiantBossInfo();
	}

	public void UpdateUserNick()
	{
		if(P3GlobalDatas.isFriendMode)
			labelUserNickName.text = P3GlobalDatas.currSelectedFriend.strUserNick;
		else
			labelUserNickName.text = P3GameMgr.Instance.account.userNickName;
	}

	public void UpdateUserRepresentHero()
	{
		if(P3GlobalDatas.isFriendMode)
			spriteUserIcon.spriteName = P3String.GetFaceIconFileName(P3GlobalDatas.currSelectedFriend.iRepresentHeroIndex, false);
		else
			spriteUserIcon.spriteName = P3String.GetFaceIconFileName(P3GameMgr.Instance.account.iRepresentHeroIndex, false);
	}

	/// <summary>
	/// The slider is filled only for the player's own account. In friend mode it keeps its old
	/// value, and Init has hidden it anyway.
	/// </summary>
	public void UpdateUserLevelAndExpInfo()
	{
		if(P3GlobalDatas.isFriendMode)
			labelUserLevel.text = P3String.GetLevelString(P3GlobalDatas.currSelectedFriend.iUserLevel);
		else
		{
			labelUserLevel.text = P3String.GetLevelString(P3GameMgr.Instance.account.userLevel);
			// The cast to float avoids integer division. For example, 150 exp toward 600 required
			// gives 0.25.
			sliderUserExp.value = (float)P3GameMgr.Instance.account.userExp / P3GameMgr.Instance.account.GetRequireExpForLevelUp();
		}
	}

	/// <summary>
	/// Shows the letter badge with the new-letter count when it is above zero, and hides it
	/// otherwise.
	/// </summary>
	public void UpdateLettetInfo()
	{
		if(P3GameMgr.Instance.letterBoxMgr.iTotalNewLetterCount > 0)
		{
			if(! goLetterNewRoot.activeSelf)
				goLetterNewRoot.SetActive(true);

			labelNewLetterCount.text = P3GameMgr.Instance.letterBoxMgr.iTotalNewLetterCount.ToString();

		}
		else
		{
			if(goLetterNewRoot.activeSelf)
				goLetterNewRoot.SetActive(false);
		}
	}

	public void UpdateQuestInfo()
	{
		// Both managers recount their pending rewards first, so the sum below reflects current
		// state rather than a cached value.
		P3GameMgr.Instance.questMgr.UpdateRewardCount();
		P3GameMgr.Instance.achievementMgr.UpdateRewardCount();
		
		// The badge shows quest and achievement rewards combined. For example, 2 quest rewards and
		// 3 achievement rewards show as 5.
		int iTotalRewardCount = P3GameMgr.Instance.questMgr.iTotalQuestRewardCount + P3GameMgr.Instance.achievementMgr.iAchievementRewardCount;

		if(iTotalRewardCount > 0)
		{
			if(! goQuestNewRoot.activeSelf)
				goQuestNewRoot.SetActive(true);

			labelNewQuestCount.text = iTotalRewardCount.ToString();
		}
		else
		{
			if(goQuestNewRoot.activeSelf)
				goQuestNewRoot.SetActive(false);
		}
	}

	public void UpdateFriendInfo()
	{
		if(P3GameMgr.Instance.friendListMgr.iNewFriendEventCount > 0)
		{
			if(! goFriendNewRoot.activeSelf)
				goFriendNewRoot.SetActive(true);

			labelNewFriendEventCount.text = P3GameMgr.Instance.friendListMgr.iNewFriendEventCount.ToString();
		}
		else
		{
			if(goFriendNewRoot.activeSelf)
				goFriendNewRoot.SetActive(false);
		}
	}

	public void UpdateWantedInfo()
	{
		// Does nothing while the wanted button itself is hidden, which leaves the badge and sprite
		// as they were.
		if(! buttonWanted.gameObject.activeSelf)
			return;
		
		int iSuperBossCount = P3GameMgr.Instance.superBossMgr.GetSuperBossCount();
			
		if(iSuperBossCount > 0)
		{
			if(goWantedNewRoot.activeSelf == false)
				goWantedNewRoot.SetActive(true);

			labelNewWantedEventCount.text = iSuperBossCount.ToString();

			if(!buttonWanted.gameObject.activeSelf)
				buttonWanted.gameObject.SetActive(true);

			// With two or more super bosses the button uses the second sprite variant, and with
			// exactly one it uses the first.
			if(iSuperBossCount > 1)
				buttonWanted.normalSprite = "UI_Button_Wanted02";
			else
				buttonWanted.normalSprite = "UI_Button_Wanted01";
		}
		else
		{
			if(goWantedNewRoot.activeSelf)
				goWantedNewRoot.SetActive(false);
		}
	}

	public void UpdateDailyQuestInfo()
	{
		// A null quest returns before friend mode is checked, so the tile keeps whatever
		// visibility it already had.
		P3Quest quest = P3QuestMgr.GetDailyQuestComplete();

		if(quest == null)
			return;

		if(P3GlobalDatas.isFriendMode)
		{
			if(goDailyQuestRoot.activeSelf)
				goDailyQuestRoot.SetActive(false);

			return;
		}

		if(goDailyQuestRoot.activeSelf == false)
			goDailyQuestRoot.SetActive(true);

		fmIconMgrDailyQuest.Init(quest.tiQuest);
		fmIconMgrDailyQuest.spriteSlotBG.gameObject.SetActive(false);
		fmIconMgrDailyQuest.DisableCollider();

		// A rewarded quest hides the label, bar and background, shows the check mark, and moves
		// the icon and shrinks the tile's BoxCollider to fit the compact layout.
		if(quest.state == eQuestState.RewardComplete)
		{
			labelDailyQuestProgress.enabled = false;
			pbDailyQuest.gameObject.SetActive(false);
			spriteDailyQuestBG.enabled = false;
			spriteDailyQuestCheck.enabled = true;

			goDailyQuestIconRoot.transform.localPosition = new Vector3(-32, -15, 0);
			goDailyQuestRoot.GetComponent<BoxCollider>().size = new Vector3(60, 60, 0);
			goDailyQuestRoot.GetComponent<BoxCollider>().center = new Vector3(-32, -8, -0.5f);
		}
		else
		{
			spriteDailyQuestCheck.enabled = false;

			float fConditionRatio = 0;
			quest.GetReqConditionString(ref fConditionRatio);

			// The ratio filled in by GetReqConditionString is truncated to a whole percent. For
			// example, 0.456 shows "45%" while the bar gets 0.456.
			labelDailyQuestProgress.text = string.Format("{0:D}%", (int)(fConditionRatio * 100f));
			pbDailyQuest.value = fConditionRatio;

			// An Open quest shows a disabled icon with no complete sprite. Any other state short
			// of RewardComplete shows an enabled icon and the complete sprite.
			if(quest.state == eQuestState.Open)
			{
				fmIconMgrDailyQuest.SetDisable();

				if(spriteDailyQuestComplete.gameObject.activeSelf)
					spriteDailyQuestComplete.gameObject.SetActive(false);
			}
			else
			{
				fmIconMgrDailyQuest.SetEnable();

				if(spriteDailyQuestComplete.gameObject.activeSelf == false)
					spriteDailyQuestComplete.gameObject.SetActive(true);
			}
		}
	}

	public void OnClicked_DailyQuest()
	{
		// The first tap sets the local tutorial flag before showing the intro, so later taps skip
		// straight to opening the quest panel.
		if(P3TutorialMgr.GetTutorialBoolFlag(eTutorialBoolType.DailyQuestInfo) == false)
		{
			P3TutorialMgr.SetTutorialBoolFlag(eTutorialBoolType.DailyQuestInfo, true);
			OnClicked_DailyQuest_AtFirst();
		}

		// The Daily tab is stored globally before the message is sent, so the quest panel can read
		// which tab to open. DontRequireReceiver keeps Unity from reporting an error if no method
		// handles the message.
		P3GlobalDatas.nextQuestTabType = PanelQuestMgr.eTabType.Daily;
		P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_MenuButton_Quest", SendMessageOptions.DontRequireReceiver);
	}

	void OnClicked_DailyQuest_AtFirst()
	{
		// Records the flag on the server as well as locally, then queues two localized info
		// messages.
		PanelTutorialMgr.Instance.SetTutorialBoolTypeFlagAndSendToServer(eTutorialBoolType.DailyQuestInfo, true);

		SystemMsgMgr.Instance.ShowSimpleMessage(Util.NSL("모든 일일퀘스트를 완료하면 추가 보상을 받을 수 있습니다.", string.Empty));
		SystemMsgMgr.Instance.ShowSimpleMessage(Util.NSL("일일퀘스트는 금일 자정을 기준으로 리셋됩니다.", string.Empty));
	}

	/// <summary>
	/// Weekly counterpart of UpdateDailyQuestInfo, with the same null, friend-mode, RewardComplete
	/// and Open handling and the same layout numbers.
	/// </summary>
	public void UpdateWeeklyQuestInfo()
	{
		P3Quest quest = P3QuestMgr.GetWeeklyQuestComplete();

		if(quest == null)
			return;

		if(P3GlobalDatas.isFriendMode)
		{
			if(goWeeklyQuestRoot.activeSelf)
				goWeeklyQuestRoot.SetActive(false);

			return;
		}

		if(goWeeklyQuestRoot.activeSelf == false)
			goWeeklyQuestRoot.SetActive(true);

		fmIconMgrWeeklyQuest.Init(quest.tiQuest);
		fmIconMgrWeeklyQuest.spriteSlotBG.gameObject.SetActive(false);
		fmIconMgrWeeklyQuest.DisableCollider();

		if(quest.state == eQuestState.RewardComplete)
		{
			labelWeeklyQuestProgress.enabled = false;
			pbWeeklyQuest.gameObject.SetActive(false);
			spriteWeeklyQuestBG.enabled = false;
			spriteWeeklyQuestCheck.enabled = true;

			goWeeklyQuestIconRoot.transform.localPosition = new Vector3(-32, -15, 0);
			goWeeklyQuestRoot.GetComponent<BoxCollider>().size = new Vector3(60, 60, 0);
			goWeeklyQuestRoot.GetComponent<BoxCollider>().center = new Vector3(-32, -8, -0.5f);
		}
		else
		{
			spriteWeeklyQuestCheck.enabled = false;

			float fConditionRatio = 0;
			quest.GetReqConditionString(ref fConditionRatio);

			labelWeeklyQuestProgress.text = string.Format("{0:D}%", (int)(fConditionRatio * 100f));
			pbWeeklyQuest.value = fConditionRatio;

			if(quest.state == eQuestState.Open)
			{
				fmIconMgrWeeklyQuest.SetDisable();

				if(spriteWeeklyQuestComplete.gameObject.activeSelf)
					spriteWeeklyQuestComplete.gameObject.SetActive(false);
			}
			else
			{
				fmIconMgrWeeklyQuest.SetEnable();

				if(spriteWeeklyQuestComplete.gameObject.activeSelf == false)
					spriteWeeklyQuestComplete.gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Same flow as OnClicked_DailyQuest, using the weekly tutorial flag and the Weekly tab.
	/// </summary>
	public void OnClicked_WeeklyQuest()
	{
		if(P3TutorialMgr.GetTutorialBoolFlag(eTutorialBoolType.WeeklyQuestInfo) == false)
		{
			P3TutorialMgr.SetTutorialBoolFlag(eTutorialBoolType.WeeklyQuestInfo, true);
			OnClicked_WeeklyQuest_AtFirst();
		}

		P3GlobalDatas.nextQuestTabType = PanelQuestMgr.eTabType.Weekly;
		P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_MenuButton_Quest", SendMessageOptions.DontRequireReceiver);
	}

	void OnClicked_WeeklyQuest_AtFirst()
	{
		PanelTutorialMgr.Instance.SetTutorialBoolTypeFlagAndSendToServer(eTutorialBoolType.WeeklyQuestInfo, true);
		
		SystemMsgMgr.Instance.ShowSimpleMessage(Util.NSL("모든 주간퀘스트를 완료하면 추가 보상을 받을 수 있습니다.", string.Empty));
		SystemMsgMgr.Instance.ShowSimpleMessage(Util.NSL("주간퀘스트는 일요일 자정을 기준으로 리셋됩니다.", string.Empty));
	}

	/// <summary>
	/// Scans every attendance table row from 1 to GetCount and places each row for the given day at
	/// its step index. Rows for the day are expected to carry steps 1 to 3. It returns null unless
	/// all three are present, and a missing step 0 is not checked.
	/// </summary>
	P3TIAttendance[] GetTIAttendances(int iDay)
	{
		P3TIAttendance[] aResult = new P3TIAttendance[4];

		int iCount = P3TableMgr.Instance.GetCount(eTableType.Attendance);
		for(int i = 1; i <= iCount; i++)
		{
			P3TIAttendance tiAttendance = (P3TIAttendance)P3TableMgr.Instance.GetData(eTableType.Attendance, i);
			if(tiAttendance.day == iDay)
			{
				aResult[tiAttendance.step] = tiAttendance;
			}
		}

		if(aResult[1] == null || aResult[2] == null || aResult[3] == null)
			return null;
		else
			return aResult;
	}

	public void UpdateAttendanceInfo()
	{
		if(P3GlobalDatas.isFriendMode)
		{
			if(goAttendanceRoot.activeSelf)
				goAttendanceRoot.SetActive(false);

			return;
		}

		// Shows the next day's rewards. If that day has no full set of steps, it falls back to day
		// 1.
		int iCurShowAttendanceDay = P3GlobalDatas.attendanceDay + 1;

		P3TIAttendance[] aTIAttendance = GetTIAttendances(iCurShowAttendanceDay);

		if(aTIAttendance == null)
		{
			iCurShowAttendanceDay = 1;
			aTIAttendance = GetTIAttendances(iCurShowAttendanceDay);
		}

		if(! goAttendanceRoot.activeSelf)
			goAttendanceRoot.SetActive(true);

		// Today's DP spending is capped at step 3's requirement, so the label and bars never go
		// past the final goal.
		int iUserTodaySpendDP = P3GameMgr.Instance.iDailySpendDP;

		if(iUserTodaySpendDP > aTIAttendance[3].req_dp)
			iUserTodaySpendDP = aTIAttendance[3].req_dp;

		// Below step 2 the label counts toward step 2, and after that toward step 3. With
		// requirements of 100 and 300, 50 spent shows "50/100", and 150 spent shows "150/300".
		if(iUserTodaySpendDP < aTIAttendance[2].req_dp)
			labelAttendanceProgress.text = string.Format("{0}/{1}", iUserTodaySpendDP, aTIAttendance[2].req_dp);
		else
			labelAttendanceProgress.text = string.Format("{0}/{1}", iUserTodaySpendDP, aTIAttendance[3].req_dp);

		int iRewardReceiveStep = 1;

		// Reaching step 2 moves step 2's reward icon, hides step 1's background and gives step 2
		// the full-gauge sprite at a fixed size.
		if(iUserTodaySpendDP >= aTIAttendance[2].req_dp)
		{
			iRewardReceiveStep = 2;

			aRewardAttendanceRoot[2].transform.localPosition = new Vector3(-52, -30, 0);

			if(aSpriteAttendanceBG[1].transform.gameObject.activeSelf)
				aSpriteAttendanceBG[1].transform.gameObject.SetActive(false);

			aSpriteAttendanceBG[2].spriteName = "full_gage";
			aSpriteAttendanceBG[2].width = 56;
			aSpriteAttendanceBG[2].height = 54;
			aSpriteAttendanceBG[2].transform.localPosition = new Vector3(-52, 0, 0);
		}
		else
		{
			// Below step 2 the bar measures progress within the first segment. For example, 50 of
			// 100 gives 0.5.
			pbAttendance.value = (float)iUserTodaySpendDP / aTIAttendance[2].req_dp;
		}

		// Reaching step 3 fills the bar, then hides the DP icon, bar and label, marks step 3 full
		// and widens the tile's collider to cover the completed layout.
		if(iUserTodaySpendDP >= aTIAttendance[3].req_dp)
		{
			pbAttendance.value = 1f;
			iRewardReceiveStep = 3;
			aRewardAttendanceRoot[3].transform.localPosition = new Vector3(-3, -30, 0);

			if(spriteAttendanceDPIcon.transform.gameObject.activeSelf)
				spriteAttendanceDPIcon.transform.gameObject.SetActive(false);
			
			if(pbAttendance.transform.gameObject.activeSelf)
				pbAttendance.transform.gameObject.SetActive(false);
			
			if(labelAttendanceProgress.transform.gameObject.activeSelf)
				labelAttendanceProgress.transform.gameObject.SetActive(false);
			
			aSpriteAttendanceBG[3].spriteName = "full_gage";
			aSpriteAttendanceBG[3].width = 56;
			aSpriteAttendanceBG[3].height = 54;
			aSpriteAttendanceBG[3].transform.localPosition = new Vector3(-4, 0, 0);

			goAttendanceRoot.GetComponent<BoxCollider>().size = new Vector3(150, 60, 0);
			goAttendanceRoot.GetComponent<BoxCollider>().center = new Vector3(-50, -30, 0.5f);
		}
		else if(iUserTodaySpendDP >= aTIAttendance[2].req_dp)
		{
			// Between steps the bar measures progress within the second segment. With 100 and 300,
			// spending 150 gives (150-100)/(300-100) = 0.25, and the DP icon, bar and label move
			// into the reward row.
			pbAttendance.value = (float)(iUserTodaySpendDP - aTIAttendance[2].req_dp) / (aTIAttendance[3].req_dp - aTIAttendance[2].req_dp);

			spriteAttendanceDPIcon.transform.localPosition = new Vector3(-13, -28, 0);
			pbAttendance.transform.localPosition = new Vector3(-30, -28, 0);
			labelAttendanceProgress.transform.localPosition = new Vector3(37, -28, 0);
		}

		// Each step's reward icon is rebuilt for the day being shown, with clicks disabled and its
		// extra items root hidden.
		for(int i = 1; i <= 3; i++)
		{
			aFmIconMgrAttendance[i].Init(AttendanceDayMgr.GetAttendanceReward(aTIAttendance[i]), iCurShowAttendanceDay, string.Empty);
			aFmIconMgrAttendance[i].DisableCollider();
			aFmIconMgrAttendance[i].goAttendanceItemsRoot.SetActive(false);
		}
	}

	/// <summary>
	/// Same first-tap tutorial pattern as the quest tiles, then asks the main scene manager to open
	/// attendance.
	/// </summary>
	public void OnClicked_Attendance()
	{
		if(P3TutorialMgr.GetTutorialBoolFlag(eTutorialBoolType.AttendanceInfo) == false)
		{
			P3TutorialMgr.SetTutorialBoolFlag(eTutorialBoolType.AttendanceInfo, true);
			OnClicked_Attendance_AtFirst();
		}

		P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_MenuButton_Attendance", SendMessageOptions.DontRequireReceiver);
	}

	void OnClicked_Attendance_AtFirst()
	{
		PanelTutorialMgr.Instance.SetTutorialBoolTypeFlagAndSendToServer(eTutorialBoolType.AttendanceInfo, true);
		
		SystemMsgMgr.Instance.ShowSimpleMessage(Util.NSL("오늘 소모하는 DP에 따라서 내일의 출석보상이 업그레이드됩니다.", string.Empty));
	}

	/// <summary>
	/// Packs the active buff icons left to right from x = -115 in steps of 55. The first active
	/// icon lands at -115, the second at -60 and the third at -5, while y and z are kept. Inactive
	/// icons are left in place and take no slot.
	/// </summary>
	void UpdateBuffIconPositon()
	{
		int iUseCount = 0;
		int iXDist = 55;

		for(int i = 1; i < aGoBuffIconArray.Length; i++)
		{
			if(aGoBuffIconArray[i].activeSelf)
			{
				iUseCount += 1;
				aGoBuffIconArray[i].transform.localPosition = new Vector3(-115 - iXDist * (1 - iUseCount), aGoBuffIconArray[i].transform.localPosition.y, aGoBuffIconArray[i].transform.localPosition.z);
			}
		}
	}

	public void UpdateChangeNickInfo()
	{
		// .. 닉네임 변경권 보유시 활성화
		// 닉네임변경기능이 1일 때 버튼 보이게 합니다.
		// account.userNickNameChange
		
		if(P3GameMgr.Instance.account.userNickNameChange)
		{
			if(goChangeNickRoot.activeSelf == false)
				goChangeNickRoot.SetActive(true);
		}
		else
		{
			if(goChangeNickRoot.activeSelf)
				goChangeNickRoot.SetActive(false);
		}
	}

	/// <summary>
	/// Returns without sending the request unless the account still holds the nickname change and
	/// the main scene's nickname input manager exists.
	/// </summary>
	public void OnClicked_ChangeNick()
	{
		if(! P3GameMgr.Instance.account.userNickNameChange)
			return;

		if(P3GlobalDatas.scriptMainSceneMgr == null || P3GlobalDatas.scriptMainSceneMgr.scriptUIInputUserNicknameMgr == null)
			return;

		P3GlobalEventMgr.Instance.NSend_ReqChangeNick();
	}

	/// <summary>
	/// The gold boost icon shows only while its expiry is later than the server-based current time.
	/// The buff row is then repacked because the icon's visibility may have changed.
	/// </summary>
	public void UpdateGoldBoostInfo()
	{
		if(P3GameMgr.Instance.dtGoldBoostExpire > Util.GetDateTimeNowByServer())
		{
			if(goGoldBoostRoot.activeSelf == false)
				goGoldBoostRoot.SetActive(true);
		}
		else
		{
			if(goGoldBoostRoot.activeSelf)
				goGoldBoostRoot.SetActive(false);
		}

		UpdateBuffIconPositon();
	}

	/// <summary>
	/// Shows the boost rate as a percent, a localized effect line and the remaining time until
	/// expiry.
	/// </summary>
	public void OnClicked_GoldBoost()
	{
		SystemMsgMgr.Instance.ShowMessage(
			string.Format("{0} : {1}%", Util.NSL("골드부스트", string.Empty), P3GameMgr.Instance.iGoldBoostRate), 
		  	string.Format("{0}\n\n{1} : {2}", Util.NSL("전투시 골드를 더 획득할 수 있습니다.\n", string.Empty), Util.NSL("효과유지기간", string.Empty), Util.GetLeftTimeStringFromDateTime(P3GameMgr.Instance.dtGoldBoostExpire, false, false)), 
			SystemMsgMgr.Instance.gameObject, "CloseMessage"
		);
	}

	/// <summary>
	/// Same expiry check and repacking as UpdateGoldBoostInfo, using the experience boost expiry.
	/// </summary>
	public void UpdateExpBoostInfo()
	{
		if(P3GameMgr.Instance.dtExpBoostExpire > Util.GetDateTimeNowByServer())
		{
			if(goExpBoostRoot.activeSelf == false)
				goExpBoostRoot.SetActive(true);
		}
		else
		{
			if(goExpBoostRoot.activeSelf)
				goExpBoostRoot.SetActive(false);
		}
		
		UpdateBuffIconPositon();
	}

	public void OnClicked_ExpBoost()
	{
		SystemMsgMgr.Instance.ShowMessage(
			string.Format("{0} : {1}%", Util.NSL("전투경험치부스트", string.Empty), P3GameMgr.Instance.iExpBoostRate), 
		  	string.Format("{0}\n\n{1} : {2}", Util.NSL("전투시 경험치를 더 획득할 수 있습니다.", string.Empty), Util.NSL("효과유지기간", string.Empty), Util.GetLeftTimeStringFromDateTime(P3GameMgr.Instance.dtExpBoostExpire, false, false)), 
			SystemMsgMgr.Instance.gameObject, "CloseMessage"
		);
	}

	/// <summary>
	/// The fixed-charge icon needs both an unexpired term and a positive iFixedChargeCount. Failing
	/// either condition hides it.
	/// </summary>
	public void UpdateFixedChargeInfo()
	{
		if(P3GameMgr.Instance.dtFixedChargeExpire > Util.GetDateTimeNowByServer() && P3GameMgr.Instance.iFixedChargeCount > 0)
		{
			if(goFixedChargeRoot.activeSelf == false)
				goFixedChargeRoot.SetActive(true);
		}
		else
		{
			if(goFixedChargeRoot.activeSelf)
				goFixedChargeRoot.SetActive(false);
		}
		
		UpdateBuffIconPositon();
	}

	public void OnClicked_FixedCharge()
	{
		// Looks up the purchased shop row. If it is not found, nothing is shown.
		P3TIShop tiShop = (P3TIShop)P3TableMgr.Instance.GetData(eTableType.Shop, P3GameMgr.Instance.iFixedChargeShopTableIndex);

		if(tiShop == null)
			return;

		StringBuilder sb = new StringBuilder();

		int iTICount = P3TableMgr.Instance.GetCount(eTableType.ShopGroup);

		// Collects one "name x amount" line per shop group row whose group_index matches the shop
		// row's group. Product types without a case add no line.
		for(int i = 1; i <= iTICount; i++)
		{
			P3TIShopGroup tiShopGroup = (P3TIShopGroup)P3TableMgr.Instance.GetData(eTableType.ShopGroup, i);

			if(tiShopGroup.group_index != tiShop.group)
				continue;

			switch(tiShopGroup.product_type)
			{
			case (int)eShopProductType.Jewel:
				sb.AppendFormat("{0} x {1}\n", Util.NSL("보석", string.Empty), tiShopGroup.product_amount);
				break;

			case (int)eShopProductType.DP:
				sb.AppendFormat("{0} x {1}\n", "DP", tiShopGroup.product_amount);
				break;

			case (int)eShopProductType.Gold:
				sb.AppendFormat("{0} x {1}\n", Util.NSL("골드", string.Empty), tiShopGroup.product_amount);
				break;

			case (int)eShopProductType.BP:
				sb.AppendFormat("{0} x {1}\n", "BP", tiShopGroup.product_amount);
				break;

			case (int)eShopProductType.SimulationKey:
				sb.AppendFormat("{0} x {1}\n", Util.NSL("빠른 진행 티켓", string.Empty), tiShopGroup.product_amount);
				break;

			case (int)eShopProductType.PremiumSimulationKey:
				sb.AppendFormat("{0} x {1}\n", Util.NSL("프리미엄 빠른진행 티켓", string.Empty), tiShopGroup.product_amount);
				break;

			case (int)eShopProductType.Item:
				sb.AppendFormat("{0} x {1}\n", P3String.GetItemName(tiShopGroup.item_index), tiShopGroup.product_amount);
				break;

			case (int)eShopProductType.CPP:
				sb.AppendFormat("{0} x {1}\n", "PP", tiShopGroup.product_amount);
				break;
			}
		}


		// The body lists the duration in days, the product lines, the delivered count against
		// tiShop.number, the time left until expiry and a reset note.
		SystemMsgMgr.Instance.ShowMessage(string.Format("{0}", Util.NSL("정액제", string.Empty)), 
			string.Format("{0}\n\n{1}\n\n{2} : {3}/{4}\n{5} : {6}\n({7})", 
				string.Format(Util.NSL("{0}일간 하루에 한번씩 아이템을 지급합니다.", string.Empty), tiShop.day_duration), 
				sb.ToString(), 
				Util.NSL("지급횟수/총횟수", string.Empty), 
				P3GameMgr.Instance.iFixedChargeCount, 
				tiShop.number, 
				Util.NSL("종료까지 남은시간", string.Empty), 
				Util.GetLeftTimeStringFromDateTime(P3GameMgr.Instance.dtFixedChargeExpire, false, false), 
				Util.NSL("자정을 기준으로 리셋됩니다", string.Empty)
			), 
			SystemMsgMgr.Instance.gameObject, "CloseMessage"
		);
	}

	public void UpdateGiantBossInfo()
	{
		// Until giant boss info has been received the entry is hidden. Otherwise the icon manager
		// is initialised from the boss manager, and this method does not activate goGiantBossRoot
		// itself.
		P3GaintBossMgr giantBossMgr = P3GameMgr.Instance.gaintBossMgr;

		if(! giantBossMgr.IsRecvGiantBossInfo())
		{
			if(goGiantBossRoot.activeSelf)
				goGiantBossRoot.SetActive(false);

			return;
		}

		scriptUIGiantBossIconMgr.Init(giantBossMgr);
	}

	/// <summary>
	/// Exits at once if the season is not open. Otherwise it polls once a second until the season
	/// closes, then runs the close processing and refreshes the entry.
	/// </summary>
	IEnumerator CoCheckGiantBossSeasonExpire()
	{
		P3GaintBossMgr giantBossMgr = P3GameMgr.Instance.gaintBossMgr;

		if(! giantBossMgr.IsSeasonOpen())
			yield break;

		while(giantBossMgr.IsSeasonOpen())
			yield return new WaitForSeconds(1);

		Debug.Log("GiantBoss.Season.Expire");
		
		giantBossMgr.ProcSeasonClose();
		
		UpdateGiantBossInfo();
	}

	/// <summary>
	/// Runs only while waiting for the next season, polling once a second until it starts, then
	/// asks the main scene manager, if present, to request fresh giant boss info.
	/// </summary>
	IEnumerator CoCheckGiantBossNewSeason()
	{
		P3GaintBossMgr giantBossMgr = P3GameMgr.Instance.gaintBossMgr;

		if(! giantBossMgr.IsWaitNextSeason())
			yield break;

		while(! giantBossMgr.IsNewSeasonStart())
			yield return new WaitForSeconds(1);

		Debug.Log("GiantBoss.NewSeason.Start");

		if(P3GlobalDatas.scriptMainSceneMgr != null)
		{
			P3GlobalDatas.scriptMainSceneMgr.RequestGiantBossInfo();
		}
	}

	public void OnClicked_GiantBoss()
	{
		// 5-17 해금 조건(일반타워 클리어 20층)
		if(SystemMsgMgr.Instance.ShowWarnningMessage_NotEnoughNormalTowerClear(20, false))
			return;

		// The checks run in order: tower progress, then season closed, then challenge complete.
		// Each failing check shows its message and stops before the menu opens, and both messages
		// include dtNextSeasonTime.
		if(P3GameMgr.Instance.gaintBossMgr.IsSeasonOpen() == false)
		{
			SystemMsgMgr.Instance.ShowMessage(Util.NSL("거대 보스 시즌 종료", string.Empty), string.Format("{0}\n\n{1}", Util.NSL("시즌이 종료되었습니다.", string.Empty), 
				string.Format(Util.NSL("다음 시즌은 {0}에 시작됩니다.", string.Empty), P3GameMgr.Instance.gaintBossMgr.dtNextSeasonTime)),
				SystemMsgMgr.Instance.gameObject, "CloseMessage");

			return;
		}

		if(P3GameMgr.Instance.gaintBossMgr.IsGiantBossComplete())
		{
			SystemMsgMgr.Instance.ShowMessage(Util.NSL("알림", string.Empty), string.Format("{0}\n\n{1}", Util.NSL("거대 보스 도전이 완료되었습니다.", string.Empty), 
				string.Format(Util.NSL("다음 시즌은 {0}에 시작됩니다.", string.Empty), P3GameMgr.Instance.gaintBossMgr.dtNextSeasonTime)),
				SystemMsgMgr.Instance.gameObject, "CloseMessage");

			return;
		}

		P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_MenuButton_GiantBoss", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// The wave entry is hidden until the wave manager reports its info as received, using
	/// IsRecvGiantBossInfo as named on that manager.
	/// </summary>
	public void UpdateWaveInfo()
	{
		P3WaveDungeonMgr waveDungeonMgr = P3GameMgr.Instance.waveDungeonMgr;

		if(! waveDungeonMgr.IsRecvGiantBossInfo())
		{
			if(goWaveRoot.activeSelf)
				goWaveRoot.SetActive(false);

			return;
		}

		if(goWaveRoot.activeSelf == false)
			goWaveRoot.SetActive(true);

		// The element icon is chosen by casting the floor-clear mission manager's current week
		// index directly to eElement.
		spriteWaveElementIcon.spriteName = P3String.GetElementIconFileName((eElement)P3GameMgr.Instance.floorClearMissionMgr.iCurrentWeekIndex);

		// The key count is shown only when it is above zero, and otherwise its root is hidden.
		if(waveDungeonMgr.iWaveDungeonKey > 0)
		{
			if(!goWaveKeyRoot.activeSelf)
				goWaveKeyRoot.SetActive(true);

			labelWaveKey.text = waveDungeonMgr.iWaveDungeonKey.ToString();
		}
		else
		{
			if(goWaveKeyRoot.activeSelf)
				goWaveKeyRoot.SetActive(false);
		}
	}

	public void OnClicked_Wave()
	{
		// 5-17 해금 조건(일반타워 클리어 15층)
		if(SystemMsgMgr.Instance.ShowWarnningMessage_NotEnoughNormalTowerClear(15, false))
			return;

		P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_MenuButton_Wave", SendMessageOptions.DontRequireReceiver);
	}

	public void OnClicked_Castle()
	{
		// The castle-open warning is checked before the tower-floor requirement, so only the first
		// failing condition shows its message.
		if(SystemMsgMgr.Instance.ShowWarnningMessage_NotOpenDevilCastle())
			return;

		// 5-17 해금 조건(일반타워 클리어 25층)
		if(SystemMsgMgr.Instance.ShowWarnningMessage_NotEnoughNormalTowerClear(25, false))
			return;

		P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_MenuButton_Castle", SendMessageOptions.DontRequireReceiver);
	}
}
