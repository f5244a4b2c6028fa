/*
 * Drives the castle ready screen: it loads or requests castle and party data, builds up to five
 * party rows of hero cards with per-slot formation toggles and combined stats, and shows Play,
 * Attack, Level Up or Harvest buttons depending on a state taken from server time. Init leads to
 * InitComplete once the server data exists, and InitComplete must create the party rows before
 * anything reads aScriptCastleParty or _partyListMgr. Every party edit writes party i and its
 * paired party i+5 together, and IsChangeParty marks unsent edits, which are pushed with
 * ReqDevilCastleSetParty on back, close or attack. Server replies reach RecvEvent, which is
 * registered only while the component is enabled, and they update the shared devilCastleMgr state
 * along with the UI. Two one-second coroutines refresh the reward countdown and the CPP counter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using ExitGames.Client.Photon;
using dralelor;
using Assets.Handlers;
using CodeStage.AntiCheat.ObscuredTypes;

public class PanelCastleReadyMgr : MonoBehaviour
{
    public UIEnterExitMgr scriptEnterExitMgr;

    public GameObject goPartyObj001;
    public UIScrollView scriptScrollViewPanelParty;

	public CastleAniMgr scriptCastleAniMgr;
    public CastleTotalMgr scriptCastleTotalMgr;

    public PanelCastleAttackMgr scriptCastleAttackMgr;

    public UILabel labelHonorPoint, labelLeagueName, labelLeagueScore, labelLeagueRank;
    public UILabel labelCPP, labelCPPTimer, labelCastleLv, labelEtc, labelRewardTimer;
    public UILabel labelDevilRank;
    public UnityEngine.GameObject goButtonPlay, goButtonLevelUp, goButtonHaverst, goButtonAttack;

    public GameObject goPartyChangeRoot, goBlackBG;
    public UIScrollBar scrollParty;
    public UIPanel panelParty;
    public UISprite spriteCurrentPartyMark;

    public PanelUIBattleRewardMgr scriptBattleRewardMgr = new PanelUIBattleRewardMgr();
    /// <summary>
    /// Running count of party rows handed out by GetNextPartyListObj, which uses it as a 1-based
    /// index into _listPartyObj. UpdateCastleInfos sets it back to 0, so the next UpdateCastleParty
    /// reuses rows 1 to 5 instead of cloning more.
    /// </summary>
    private int _iPartyObjCount;

    /// <summary>
    /// Row objects indexed by party number; GetNextPartyListObj stores null at index 0 so that
    /// index 1 is the first party row.
    /// </summary>
    private List<GameObject> _listPartyObj = new List<GameObject>();
    /// <summary>
    /// Six entries so that party numbers 1 to 5 can be used directly as indices; index 0 stays
    /// unused.
    /// </summary>
    private CastlePartyMgr[] aScriptCastleParty = new CastlePartyMgr[6];

    public UITable table;

    // 오른쪽 동료정렬 컨트롤 버튼들
    public UISortButtonListMgr2 scriptSortButtonListMgr;

    // 파티 정보 참조
	private P3CastlePartyListMgr _partyListMgr;

    public UIScrollViewInfinite scriptScrollViewInfinite;
    /// <summary>
    /// Heroes backing the infinite scroll list. CallbackAddHeroContent reads it by the item index,
    /// so it must be rebuilt and sorted before scriptScrollViewInfinite.Init.
    /// </summary>
    private List<P3Character> _listHeros = new List<P3Character>();

    /// <summary>
    /// Party number (1 to 5) currently selected for editing, or 0 when none is selected.
    /// UpdatePartyStatInfo and UpdateCurrentPartySlotIndex read it, so it has to be set before they
    /// run.
    /// </summary>
    private int _currentPartyIndex;
	/// <summary>
	/// Slot (1 to 4) that the next picked hero goes into. UpdateCurrentPartySlotIndex sets it to
	/// the first empty slot, or to 0 when the party is full, and the replace prompts can force a
	/// specific slot.
	/// </summary>
	private int _iCurrPartySlotIndex;
    public int iCastleLv = 1;
    private P3NetworkMgr _networkMgr;
    private P3CastleMgr _castleMgr;
    private SystemMsgMgr _SMMgr;

    /// <summary>
    /// Fractions taken from constant rows 52 and 53 as percentages divided by 100. A value of 20
    /// gives 0.2, which is added once per counted slot in UpdatePartyStatInfo.
    /// </summary>
    private float formation_front_damage_dec = 0.0f;
    private float formation_rear_damage_add = 0.0f;

    /// <summary>
    /// Castle phase that decides which buttons UpdateButton shows. It is set by UpdateCastleState,
    /// by the reward timer, by server replies and by RewardComplete and PlayComplete.
    /// </summary>
    private CastleTotalMgr.CastleState _myState;

    void Awake()
    {
        // Publishes this instance through two global holders, so other screens can reach it after
        // Awake has run.
        P3GlobalDatas.scriptPanelCastleReadyMgr = this;
        P3GameMgr.Instance.panelCastleReadyMgr = this;

        _castleMgr = P3GameMgr.Instance.castleMgr;
        _networkMgr = P3NetworkMgr.Instance;

        _SMMgr = SystemMsgMgr.Instance.Init(null);

        // The table value is stored as a percentage, so dividing by 100 turns, for example, 10
        // into a 0.1 factor.
        P3TIConstant data = (P3TIConstant)P3TableMgr.Instance.GetData(eTableType.Constant, 52);
        formation_front_damage_dec = data.value;
        formation_front_damage_dec /= 100;

        data = (P3TIConstant)P3TableMgr.Instance.GetData(eTableType.Constant, 53);
        formation_rear_damage_add = data.value;
        formation_rear_damage_add /= 100;
		// Keeps the reward preview hidden until UpdateRewardItem fills it. UpdateCastleState and
		// UpdateRewardItem treat an inactive panel as not yet filled.
		if(scriptBattleRewardMgr.gameObject.activeSelf)
			scriptBattleRewardMgr.gameObject.SetActive(false);

        labelDevilRank.text = Util.NSL("TOP 10");
    }

    void Start() 
    {		
		// Hides the selected-party marker until SelectCurrentParty places it on a party row.
		if(spriteCurrentPartyMark.gameObject.activeSelf)
            spriteCurrentPartyMark.gameObject.SetActive(false);
    }

    public void Init()
    {
		// With the server in use, the screen is finished only once both the castle data and the
		// castle party list exist; otherwise the missing piece is requested and InitComplete is
		// not called here.
		if (P3GlobalDatas.bUseServer == true)
		{
			// With no castle data at all, only the info request is sent, and this method does
			// nothing further.
			if (P3GameMgr.Instance.devilCastleMgr == null)
			{
				//서버 유저 정보 가져옴.
				P3NetworkMgr.Instance.controller.ReqDevilCastleInfo();				
			}
            else if (P3GameMgr.Instance.devilCastleMgr.myCastlePartys == null)
            {
                // The castle exists but its parties are not loaded, so the party list is requested
                // and only the ready-enter transition plays. The second argument is false when the
                // previous main mode was already Castle and true otherwise.
                _networkMgr.controller.ReqDevilCastlePartyInfo();
                scriptEnterExitMgr.OnEnterReady(true, (P3GlobalDatas.scriptMainSceneMgr.prevMainSceneMode == eMainMode.Castle) ? (false) : (true));
            }
            else
            {
                InitComplete();
            }
		}
		else 
		{
			// Without the server, local data is used as it stands.
			InitComplete();
		}


    }

	/* 
	 * 2014.10.24 - 마왕성 파티가 비어있으면 요새에서 설정한 파티를 디폴트로 넣어준다.
	 * */
	private void CopyP3PartyMgr(ref P3PartyMgr output, P3PartyMgr input)
	{
		// Copies the header fields and the 1-based slots 1 to 4; element 0 of each array is left
		// untouched. The ref parameter lets callers pass an array element directly, as
		// InitComplete does.
		output.iSeq = input.iSeq;
		output.iPartyIndex = input.iPartyIndex;
		output.strName = input.strName;
		
		for(int i = 1 ; i < 5 ;i ++)
		{
			output.aMemberSNs[i] = input.aMemberSNs[i];
			output.aMembers[i] = input.aMembers[i];
			output.Formation[i] = input.Formation[i];
		}
		
	}

   
    public void UpdateGold()
    {
        // Shows the level along with the gold lost and stolen from devilCastleMgr. InitComplete
        // calls this, and so does the reward reply after it zeroes both gold counters.
        labelCastleLv.text = string.Format("Lv {0}", P3GameMgr.Instance.devilCastleMgr.MyLevel);
        labelEtc.text = string.Format(Util.NSL("[c][ff0000]빼앗긴 골드: {0}G[-]\n[00ff00]약탈한 골드: {1}G[-][/c]"), P3GameMgr.Instance.devilCastleMgr.MyLostgold, P3GameMgr.Instance.devilCastleMgr.MyStealGold);
    }

	public void InitComplete() 
	{	
        UpdateGold();

        // A castle party 1 that is missing, or that has serial 0 in slot 1, counts as having no
        // castle party at all, and seeding starts from the regular party list.
        if (P3GameMgr.Instance.castlePartyListMgr.aPartyMgrs[1] == null || P3GameMgr.Instance.castlePartyListMgr.aPartyMgrs[1].aMemberSNs[1] == 0)
        {
			Debug.Log("파티가 없어요");			
			if(P3GameMgr.Instance.partyListMgr != null)
			{				
				// Clears every castle party entry before seeding, so only the two seeded entries
				// remain.
				for(int i=0;i<P3GameMgr.Instance.castlePartyListMgr.aPartyMgrs.Length;i++)
				{
					if(P3GameMgr.Instance.castlePartyListMgr.aPartyMgrs[i] != null)
					{
						P3GameMgr.Instance.castlePartyListMgr.aPartyMgrs[i] = null;
					}
				}
				
				// Uses regular party 0 when its slot 1 has a member, and falls back to regular
				// party 1 otherwise. The source is copied into castle party 1 and into its pair,
				// 6.
				if(P3GameMgr.Instance.partyListMgr.aPartyMgrs[0].aMembers[1] != null) 
				{
					//마왕성 파티 1에 현재파티 설정 
					P3GameMgr.Instance.castlePartyListMgr.aPartyMgrs[1] = new P3PartyMgr();
					CopyP3PartyMgr(ref P3GameMgr.Instance.castlePartyListMgr.aPartyMgrs[1], P3GameMgr.Instance.partyListMgr.aPartyMgrs[0]);
					
					//마왕성 파티 6에 현재파티 세팅 
					P3GameMgr.Instance.castlePartyListMgr.aPartyMgrs[6] = new P3PartyMgr();
					CopyP3PartyMgr(ref P3GameMgr.Instance.castlePartyListMgr.aPartyMgrs[6], P3GameMgr.Instance.partyListMgr.aPartyMgrs[0]);

					// iSeq is overwritten after the copy, which replaced it with the source's
					// value, so the pair ends up as 1 for index 1 and 11 for index 6.
					P3GameMgr.Instance.castlePartyListMgr.aPartyMgrs[1].iSeq = 1;
					P3GameMgr.Instance.castlePartyListMgr.aPartyMgrs[6].iSeq = 11;
				}
				else
				{	
					//마왕성 파티 1에 요새파티 설정 
					P3GameMgr.Instance.castlePartyListMgr.aPartyMgrs[1] = new P3PartyMgr();
					CopyP3PartyMgr(ref P3GameMgr.Instance.castlePartyListMgr.aPartyMgrs[1], P3GameMgr.Instance.partyListMgr.aPartyMgrs[1]);
					
					//마왕성 파티 6에 요새파티 세팅 
					P3GameMgr.Instance.castlePartyListMgr.aPartyMgrs[6] = new P3PartyMgr();
					CopyP3PartyMgr(ref P3GameMgr.Instance.castlePartyListMgr.aPartyMgrs[6], P3GameMgr.Instance.partyListMgr.aPartyMgrs[1]);	
					
					P3GameMgr.Instance.castlePartyListMgr.aPartyMgrs[1].iSeq = 1;
					P3GameMgr.Instance.castlePartyListMgr.aPartyMgrs[6].iSeq = 11;
				}
				
				//마왕성 파티 서버로 전송
				P3NetworkMgr.Instance.controller.ReqDevilCastleSetParty();
			}			
        }
		// StopCoroutine by name stops coroutines that were started by that name. Stopping first
		// leaves at most one CPP loop, and the reward loop is restarted only if UpdateCastleState
		// finds the castle producing.
		StopCoroutine("CoUpdateReward");
		StopCoroutine("CoUpdateCPP");
		StartCoroutine("CoUpdateCPP");
		// Party rows and their CastlePartyMgr scripts must exist before the slot, formation and
		// stat updates below index aScriptCastleParty.
		UpdateCastleParty();
		SetSlotInfo();

        UpdateRewardTime();

        UpdateHonorPoint();
        UpdateCPP();

        // Assigns _partyListMgr and works out _myState. UpdateAllFormationInfo and
        // UpdateAllPartyInfo depend on both, so they come after it.
        UpdateCastleInfos(true, true);
        UpdateAllFormationInfo();//각마법진 방어 공격상태로 그림.
        UpdateAllPartyInfo();//각마법진 파워스탯 표시.
        // UpdateCastleParty activates all five rows, so the rows beyond the guard line count are
        // hidden again here.
        HideDontUseParty();//사용하지않는 마법진 숨김.
        scriptEnterExitMgr.OnEnter(true, (P3GlobalDatas.scriptMainSceneMgr.prevMainSceneMode == eMainMode.Castle) ? (false) : (true), null, null);
        // Opens the castle view with the state just computed by UpdateCastleState.
        scriptCastleTotalMgr.CastleOpen(_myState);
        table.Reposition();
        scriptScrollViewPanelParty.ResetPosition();
        scrollParty.value = 0;
	}

    /// <summary>
    /// Refreshes the reward countdown once a second. UpdateRewardTime stops this loop by name once
    /// the end time passes.
    /// </summary>
    IEnumerator CoUpdateReward()
    {
        while (Application.isPlaying)
        {
            UpdateRewardTime();

            yield return new WaitForSeconds(1.0f);
        }
    }

    /// <summary>
    /// Refreshes the CPP counter and its refill timer once a second for as long as it runs.
    /// </summary>
    IEnumerator CoUpdateCPP()
    {
        while (Application.isPlaying)
        {
            UpdateCPP();
            yield return new WaitForSeconds(1.0f);
        }
        
    }

	public void UpdateRewardTime()
	{
        var current_time = Util.GetDateTimeNowByServer();

        // The end time compares against server time, not device time.
        if (current_time >= P3GameMgr.Instance.devilCastleMgr.dtEndTime) // 생산 완료
        {
            // The transition and the completion animation happen only when coming from ePlay, so
            // repeated calls after completion do not replay them.
            if (_myState == CastleTotalMgr.CastleState.ePlay)
            {
                _myState = CastleTotalMgr.CastleState.eHarvestable;
                scriptCastleAniMgr.CompleteCastle();
            }
			
            labelRewardTimer.text = Util.NSL("생산완료");
			// Production is finished, so the one-second loop stops itself.
			StopCoroutine("CoUpdateReward");
        }
        else
        {
            labelRewardTimer.text = string.Format(Util.NSL("생산중: {0}"), Util.GetLeftTimeStringFromDateTime(P3GameMgr.Instance.devilCastleMgr.dtEndTime));
        }
	}

    public void UpdateCPP() 
    {
        labelCPP.text = P3GameMgr.Instance.iCPP.ToString();
        // At or above the maximum, the refill timer label is blanked.
        if (P3GameMgr.Instance.iCPP >= P3GameMgr.Instance.iMaxCPP)
            labelCPPTimer.text = string.Empty;
        else
            labelCPPTimer.text = Util.GetLeftTimeStringFromDateTime(P3GameMgr.Instance.dtNextCPPUpTime);
    }

	private void UpdateHonorPoint()
	{
		labelHonorPoint.text = P3GameMgr.Instance.iPP.ToString();		
	}

    public void PanelMoveExit(bool bToRight, GameObject targetObject, string targetFunc)
    {
        scriptEnterExitMgr.OnExit(bToRight, targetObject, targetFunc);
    }
    /* UIButton Click Events */
    public void OnClicked_DevilRank()
    {
        // SendMessage with DontRequireReceiver does not raise an error when no method on the main
        // scene object handles the message.
        P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_SubMenuButton_DevilCastleRank", SendMessageOptions.DontRequireReceiver);
    }

    public void OnClicked_Back()
    {
		// Sends pending party edits before leaving and clears the flag, so they are not sent
		// twice.
		if (IsChangeParty) {
			//마왕성 파티 변경시 적용
			P3NetworkMgr.Instance.controller.ReqDevilCastleSetParty();
			IsChangeParty = false;
		}
        // Turns the attack panel's no-enemy label back on when leaving this screen.
        scriptCastleAttackMgr.labelNoEnemy.enabled = true;
        P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_PrevPanel", SendMessageOptions.DontRequireReceiver);
    }

    public void OnClicked_ClosePanel()
    {
        scriptCastleAttackMgr.labelNoEnemy.enabled = true;
        P3GlobalDatas.PanelCloseAfterAction();



    }

    // End - UIButton Click Events


    public void AddNewCastleParty(int Index)
    {
        // Makes sure both the party and its pair at Index+5 exist, because formation changes and
        // removals write to both. For example, level-up from 2 to 3 guard lines creates entries 3
        // and 8 and shows row 3.
        if (_partyListMgr.aPartyMgrs[Index] == null)
            _partyListMgr.aPartyMgrs[Index] = new P3PartyMgr();
        if (_partyListMgr.aPartyMgrs[Index + 5] == null)
            _partyListMgr.aPartyMgrs[Index + 5] = new P3PartyMgr();
        // Shows again a row that HideDontUseParty had hidden.
        _listPartyObj[Index].SetActive(true);

    }

    public void HideDontUseParty()
    {
        int index = 5;
        // Rows above the guard line count are hidden. With Count 3, rows 4 and 5 are hidden and
        // rows 1 to 3 keep their state.
        int Count = P3GameMgr.Instance.devilCastleMgr.GetMaxGuardLine();
        for (int i = 1; i <= index; i++)
        {
            if (i <= Count)
                continue;
            _listPartyObj[i].SetActive(false);

        }
    }

    public void UpdateCastleParty()
    {
        var index = 5;
        var Count = P3GameMgr.Instance.devilCastleMgr.GetMaxGuardLine();
        // Always takes five rows, whatever the guard line count; HideDontUseParty later hides the
        // extras.
        for (int i = 1; i <= index; i++)
        {
            GameObject goPartyObj = GetNextPartyListObj();
            // D03 pads to three digits, so the first row becomes CastlePartyObj001.
            goPartyObj.name = string.Format("CastlePartyObj{0:D03}", _iPartyObjCount);
            aScriptCastleParty[i] = goPartyObj.GetComponent<CastlePartyMgr>();
        }
    }

    private void UpdatePVPStatus()
    {
        labelLeagueName.text = P3GameMgr.Instance.devilCastleMgr._tiPVPLeague.NSL_name();
    }

    private void UpdateCastleInfos(bool bRunPanelMoveEnter, bool bChangeScroll)
    {
        // Resets the row counter so the next UpdateCastleParty reuses the existing rows.
        _iPartyObjCount = 0;
		// All party reads and writes in this class go through this reference, so it must be
		// assigned before UpdatePartyInfo and before any editing handler runs.
		_partyListMgr = P3GameMgr.Instance.castlePartyListMgr;
        /* 왕관 파티 스테이터스 UI 업데이트 */
        UpdatePartyInfo();
        /* 왕관 파티 스태이터스 UI 업데이트 끝 */

        if (bRunPanelMoveEnter)
            table.Reposition();
        // Resets the party scroll to its start when requested.
        if (bChangeScroll)
        {
            scriptScrollViewPanelParty.ResetPosition();
            scrollParty.value = 0;
        }


        P3DevilCastleMgr cc = P3GameMgr.Instance.devilCastleMgr;

        labelLeagueName.text = cc._tiPVPLeague.NSL_name();
        labelLeagueScore.text = cc.MyScore.ToString();

        // Must run last, since it sets _myState and the buttons from the castle times read here.
        UpdateCastleState();
    }

    public void UpdateButton()
    {
        // Shows one button set per state: ePlay shows only Attack, eHarvestable shows only
        // Harvest, and eIdle shows Play and Level Up. Each activeSelf check avoids redundant
        // SetActive calls, and any other state leaves the buttons as they are.
        switch (_myState)
        {
            case CastleTotalMgr.CastleState.ePlay:
                if (goButtonPlay.activeSelf == true)
                    goButtonPlay.SetActive(false);

                if (goButtonAttack.activeSelf == false)
                    goButtonAttack.SetActive(true);

                if (goButtonLevelUp.activeSelf == true)
                    goButtonLevelUp.SetActive(false);

                if (goButtonHaverst.activeSelf == true)
                    goButtonHaverst.SetActive(false);

                break;
            case CastleTotalMgr.CastleState.eHarvestable:
                if (goButtonPlay.activeSelf == true)
                    goButtonPlay.SetActive(false);

                if (goButtonAttack.activeSelf == true)
                    goButtonAttack.SetActive(false);

                if (goButtonLevelUp.activeSelf == true)
                    goButtonLevelUp.SetActive(false);

                if (goButtonHaverst.activeSelf == false)
                    goButtonHaverst.SetActive(true);
                break;
            case CastleTotalMgr.CastleState.eIdle:
                if (goButtonPlay.activeSelf == false)
                    goButtonPlay.SetActive(true);

                if (goButtonAttack.activeSelf == true)
                    goButtonAttack.SetActive(false);

                if (goButtonLevelUp.activeSelf == false)
                    goButtonLevelUp.SetActive(true);

                if (goButtonHaverst.activeSelf == true)
                    goButtonHaverst.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Hides all four action buttons while a request is pending; they come back when UpdateButton
    /// runs again.
    /// </summary>
    private void HideButton()
    {
        if (goButtonPlay.activeSelf == true)
            goButtonPlay.SetActive(false);

        if (goButtonAttack.activeSelf == true)
            goButtonAttack.SetActive(false);

        if (goButtonLevelUp.activeSelf == true)
            goButtonLevelUp.SetActive(false);

        if (goButtonHaverst.activeSelf == true)
            goButtonHaverst.SetActive(false);


    }

    private void UpdateCastleState()
    {
        var castle = P3GameMgr.Instance.devilCastleMgr;
        var current_time = Util.GetDateTimeNowByServer();

        // Inside the half-open window from start to end the castle is producing; exactly at the
        // end time it is not.
        if (current_time >= castle.dtStartTime && current_time < castle.dtEndTime)
        {
            _myState = CastleTotalMgr.CastleState.ePlay;
            UpdateCastleAni(CastleTotalMgr.CastleState.ePlay);

			// InitComplete stops this coroutine by name before it reaches this point, which keeps
			// a single reward loop.
			StartCoroutine("CoUpdateReward");

            // The panel's active state serves as the already-filled flag, so reward entries are
            // added only once.
            if (!scriptBattleRewardMgr.gameObject.activeSelf)
                UpdateRewardItem();
        }
        else // 생산 완료
        {
            if (castle.is_receive == true)
            {
                _myState = CastleTotalMgr.CastleState.eIdle;
            }
            else
            {
                _myState = CastleTotalMgr.CastleState.eHarvestable;
                if (!scriptBattleRewardMgr.gameObject.activeSelf)
                    UpdateRewardItem();
            }

            UpdateCastleAni(_myState);
        }

        UpdateButton();

    }

    private void UpdateCastleAni(CastleTotalMgr.CastleState state)
    {
        scriptCastleAniMgr.OpenCastle(state);
    }

    private void UpdateAllFormationInfo()
    {
        // Only guard lines up to GetMaxGuardLine are drawn; higher rows are skipped because they
        // are hidden.
        for (int i = 1; i <= 5; i++)
        {
            if (P3GameMgr.Instance.devilCastleMgr.GetMaxGuardLine() < i)
                continue;
            for (int j = 1; j <= 4; j++)
            {
                SetFormation(i, j);
            }
        }
    }
    
    private void UpdateAllPartyInfo()
    {
        // UpdatePartyStatInfo reads _currentPartyIndex, so each used party is selected in turn and
        // the original selection is restored afterwards.
        int currPartyIdx = _currentPartyIndex;
        for (int i = 1; i <= 5; i++)
        {
            if (P3GameMgr.Instance.devilCastleMgr.GetMaxGuardLine() < i)
                continue;
            _currentPartyIndex = i;
            UpdatePartyStatInfo();
        }
        _currentPartyIndex = currPartyIdx;
    }

    //---------------------------------
    private void UpdatePartyInfo()
    {
        // Finds the first empty slot of the selected party before the cards are redrawn, so the
        // next hero pick has a target.
        UpdateCurrentPartySlotIndex();

        for (int idx = 1; idx <= 5; idx++)
        {
            if (P3GameMgr.Instance.devilCastleMgr.GetMaxGuardLine() < idx)
                continue;
            CastlePartyMgr PartyObj = aScriptCastleParty[idx];

            for (var j = 1; j <= 4; j++)
            {
                // Each slot's hero card is taken from the prefab pool once, under the slot's
                // transform, and reused on later refreshes.
                if (PartyObj.aScriptHeroCard[j] == null)
                {
                    var goHeroCard = P3PrefabMemoryPoolMgr.GetPrefab(P3PrefabMemoryPoolMgr.ePrefabType.HeroCard, PartyObj.aGoHeroCardSlot[j].transform);
                    goHeroCard.name = "HeroCard" + j;

                    PartyObj.aScriptHeroCard[j] = goHeroCard.GetComponent<UIHeroCard01Mgr>();
                }

                // The card records its party and slot so that a click routed to OnClicked_HeroCard
                // can tell which slot was pressed.
                PartyObj.aScriptHeroCard[j].iPartyIndex = idx;
                PartyObj.aScriptHeroCard[j].iPartyMemberSlotIndex = j;
                UpdateHeroInfo(idx, j);
            }
        }

        // Recomputes stats only for the selected party; with no party selected (0) it returns
        // early.
        UpdatePartyStatInfo();
    }

    private GameObject GetNextPartyListObj()
    {
        // Pre-increment makes the first row index 1.
        ++_iPartyObjCount;
        if (_listPartyObj.Count <= _iPartyObjCount)
        {
            // On the first call the list is empty, so a null placeholder fills index 0 and the
            // scene template becomes row 1. Each later shortfall clones the template under the
            // same parent, so on the third call index 3 is a new clone.
            if (_iPartyObjCount == 1)
            {
                _listPartyObj.Add(null);
                _listPartyObj.Add(goPartyObj001);
            }
            else
            {
                _listPartyObj.Add(Util.AddPrefabsObject(goPartyObj001, goPartyObj001.transform.parent));
            }
        }
        // Reused rows may have been hidden by HideDontUseParty, so they are reactivated.
        if( _listPartyObj[_iPartyObjCount].activeSelf == false )
            _listPartyObj[_iPartyObjCount].SetActive(true);
        return _listPartyObj[_iPartyObjCount];
    }

    #region custom mehtod

    private void SetSlotInfo()
    {
        for (var i = 1; i <= 5; i++)
        {
            if (P3GameMgr.Instance.devilCastleMgr.GetMaxGuardLine() < i)
                continue;
            CastlePartyMgr PartyObj = aScriptCastleParty[i];
            for (var j = 1; j <= 4; j++)
            {
                // The slot's PartySlotInfo learns its party and slot numbers, which is what the
                // slot's own input handling reports back.
                var sSlotInfo = PartyObj.aGoHeroCardSlot[j].GetComponent<PartySlotInfo>();
                sSlotInfo.iPartyIndex = i;
                sSlotInfo.iSlotIndex = j;
            }
        }
    }
	
    private void UpdateHeroInfo(int iPartyNumber, int iPartySlotIndex)
    {
        CastlePartyMgr PartyObj = aScriptCastleParty[iPartyNumber];
        // A missing party leaves the slot's card and buttons as they were.
        if (_partyListMgr.aPartyMgrs[iPartyNumber] == null)
            return;
        if (PartyObj.aGoHeroCardSlot[iPartySlotIndex] == null)
            return;

        var member = _partyListMgr.aPartyMgrs[iPartyNumber].aMembers[iPartySlotIndex];
        var sSlotInfo = PartyObj.aGoHeroCardSlot[iPartySlotIndex].GetComponent<PartySlotInfo>();
        sSlotInfo.iPartyIndex = iPartyNumber;
        sSlotInfo.iSlotIndex = iPartySlotIndex;

        // For an empty slot, the card is hidden, the placeholder button with edit text is shown,
        // the formation toggle is hidden, and the add/remove button reads as add.
        if (member == null)
        {
            if (PartyObj.aScriptHeroCard[iPartySlotIndex].gameObject.activeSelf)
                PartyObj.aScriptHeroCard[iPartySlotIndex].gameObject.SetActive(false);

            if (!PartyObj.aButtonHeroCard[iPartySlotIndex].gameObject.activeSelf)
                PartyObj.aButtonHeroCard[iPartySlotIndex].gameObject.SetActive(true);

            if (PartyObj.aButtonFormation[iPartySlotIndex].gameObject.activeSelf)
                PartyObj.aButtonFormation[iPartySlotIndex].gameObject.SetActive(false);

            if (!PartyObj.aButtonRemove[iPartySlotIndex].gameObject.activeSelf)
                PartyObj.aButtonRemove[iPartySlotIndex].gameObject.SetActive(true);


            PartyObj.aButtonRemove[iPartySlotIndex].GetComponentInChildren<UILabel>().text = Util.NSL("추가");

            PartyObj.aButtonHeroCard[iPartySlotIndex].gameObject.GetComponentInChildren<UILabel>().text = Util.NSL("터치해서\n편집하기");

            return;
        }

        if (!PartyObj.aScriptHeroCard[iPartySlotIndex].gameObject.activeSelf)
            PartyObj.aScriptHeroCard[iPartySlotIndex].gameObject.SetActive(true);

        if (PartyObj.aButtonHeroCard[iPartySlotIndex].gameObject.activeSelf)
            PartyObj.aButtonHeroCard[iPartySlotIndex].gameObject.SetActive(false);

        // While the party change panel is open, the remove button replaces the formation toggle;
        // otherwise the toggle is shown and remove is hidden.
        if (goPartyChangeRoot.activeSelf == true)
        {
            if (PartyObj.aButtonFormation[iPartySlotIndex].gameObject.activeSelf)
                PartyObj.aButtonFormation[iPartySlotIndex].gameObject.SetActive(false);

            if (!PartyObj.aButtonRemove[iPartySlotIndex].gameObject.activeSelf)
                PartyObj.aButtonRemove[iPartySlotIndex].gameObject.SetActive(true);
        }
        else
        {
            if (!PartyObj.aButtonFormation[iPartySlotIndex].gameObject.activeSelf)
                PartyObj.aButtonFormation[iPartySlotIndex].gameObject.SetActive(true);

            if (PartyObj.aButtonRemove[iPartySlotIndex].gameObject.activeSelf)
                PartyObj.aButtonRemove[iPartySlotIndex].gameObject.SetActive(false);
        }

        if (PartyObj.aButtonRemove[iPartySlotIndex].gameObject.activeSelf)
        {
            // Slot 1 of party 1 reads as replace, matching Proc_ClickRemoveHero, which only offers
            // replacement there.
            if (iPartyNumber == 1 && iPartySlotIndex == 1)
            {
                PartyObj.aButtonRemove[iPartySlotIndex].GetComponentInChildren<UILabel>().text = Util.NSL("교체s");
            }
            else
            {
                PartyObj.aButtonRemove[iPartySlotIndex].GetComponentInChildren<UILabel>().text = Util.NSL("제거");
            }
        }

        // Clicks come back to OnClicked_HeroCard on this object, and long presses go to the main
        // scene manager.
        PartyObj.aScriptHeroCard[iPartySlotIndex].Init(member, false, gameObject, "OnClicked_HeroCard", false, false, false, false, true);
        PartyObj.aScriptHeroCard[iPartySlotIndex].EnableLongPress(P3GlobalDatas.scriptMainSceneMgr.gameObject, "OnHeroIconLongPress");
    }

    /// <summary>
    /// Click target for list cards of heroes already placed in a party, so tapping them does
    /// nothing.
    /// </summary>
    public void OnClicked_Empty()
    {
    }

    public void OnClicked_HeroCardAdd()
    {
		// Needs a globally selected character and a target slot. A slot index of 0 means the
		// selected party has no empty slot.
		if (P3GlobalDatas.currSelectedCharacter == null) 
			return;

		Debug.Log(string.Format("OnClicked_HeroCard : Slot{0} : {1}", _iCurrPartySlotIndex, P3GlobalDatas.currSelectedCharacter.tiCharacter.NSL_name()));

		if (_iCurrPartySlotIndex == 0)
			return;

		// Rejects a hero whose job already occupies a slot of the selected party. When that party
		// does not exist yet, the check is skipped and ProcChangePartyMember creates it.
		if (_partyListMgr.aPartyMgrs[_currentPartyIndex] != null)
        {
			P3Character character = P3GlobalDatas.currSelectedCharacter;
			if (_partyListMgr.aPartyMgrs[_currentPartyIndex].GetMemberSlotNumberByJobIndex(character.iJobIndex) > 0)
            {
                _SMMgr.ShowMessage(Util.NSL("알림"), Util.NSL("파티에 같은 직업의 영웅을 여러명 참가시킬 수 없습니다."), _SMMgr.gameObject, "CloseMessage");				
                return;
            }
        }
		
		
		//파티 변경가능
		ProcChangePartyMember();		
		// Marks the edit as pending; it is sent later by back, close or attack.
		IsChangeParty = true;
    }
	
	/// <summary>
	/// Counts occupied slots (serial not 0) whose Formation flag equals value. Passing true counts
	/// slots set to BG_Formation02 and false counts BG_Formation01.
	/// </summary>
	private int GetFormationCount(P3PartyMgr _partyMgr , bool value)
	{
		int formationSum = 0;
		if(_partyMgr != null)
		{
			for (int i = 1; i <= 4; i++)
			{
				if(_partyMgr.aMemberSNs[i] != 0 && _partyMgr.Formation[i] == value)
					formationSum += 1;
			}			
		}
		return formationSum;
	}

    private void UpdatePartyStatInfo(int iSelectParty = 0)
    {

        // A nonzero argument overrides the selected party, which lets UpdateFormation and level-up
        // refresh a specific row.
        var iParty = _currentPartyIndex;
        if (iSelectParty != 0) iParty = iSelectParty;

        if (iParty == 0)
            return;

		int front = GetFormationCount(_partyListMgr.aPartyMgrs[iParty] , true);
		int rear = GetFormationCount(_partyListMgr.aPartyMgrs[iParty] , false);

		// Each true slot adds the front factor and each false slot adds the rear factor. With
		// factors 0.2 and 0.1 and three true slots and one false slot, frontValue is 1.6 and
		// rearValue is 1.1.
		float rearValue = 1.0f + (rear * formation_rear_damage_add);
        float frontValue = 1.0f + (front * formation_front_damage_dec);
        int iHP = 0, iAttack = 0, iDefense = 0;

		

        // The multipliers apply to every member's attack and defense, and each product is
        // truncated to int per member. Attack 200 gives 220 and defense 100 gives 160 with the
        // factors above, while HP is summed unchanged.
        for (int i = 1; i <= 4; i++)
        {
            if (_partyListMgr.aPartyMgrs[iParty] == null)
                continue;
            if (_partyListMgr.aPartyMgrs[iParty].aMembers[i] == null)
                continue;
            iHP += _partyListMgr.aPartyMgrs[iParty].aMembers[i].GetCurrentTotalCombatStat(eCombatStatType.HP);
            iAttack += (int)(_partyListMgr.aPartyMgrs[iParty].aMembers[i].GetCurrentTotalCombatStat(eCombatStatType.Attack)* rearValue);
            iDefense += (int)(_partyListMgr.aPartyMgrs[iParty].aMembers[i].GetCurrentTotalCombatStat(eCombatStatType.Defense) * frontValue);
        }

        // Requires that the row for iParty exists, which UpdateCastleParty provides for 1 to 5.
        aScriptCastleParty[iParty].UpdatePartyStatInfo(iHP, iAttack, iDefense);
        aScriptCastleParty[iParty].SetPartyIndex(iParty);
    }

	public void OnClicked_HeroCard(object arg) // 슬롯안에 Hero가 들어가있을때
	{
        // The argument is the clicked card itself; its stored party and slot numbers decide the
        // action.
        UIHeroCard01Mgr scriptCard = (UIHeroCard01Mgr)arg;
        Proc_ClickHero(scriptCard.iPartyIndex, scriptCard.iPartyMemberSlotIndex);

	}

    /// <summary>
    /// 하단 파티 목록에서 클릭처리, 파티파워 아바타를 클릭하거나, 영웅 아이콘을 클릭 하거나, so 파티목록에서 해당 파티를 선택할 수 있는 유일한 값임,
    /// </summary>
	public void Proc_ClickHero(int iPartyNumber, int iPartySlotIndex)
	{
        // Party number 0 means a card not bound to a party slot, so it is treated as a hero to add
        // into the selected party.
        if (iPartyNumber == 0)
            OnClicked_HeroCardAdd();
        else
        {
            Proc_ClickHeroEdit(iPartyNumber, iPartySlotIndex);
        }


	}

	public void SelectCurrentParty(int iPartyNumber, bool is_selected = true)
	{
        // Deselecting hides the marker and clears the selection, but only when the marker was
        // visible.
        if (iPartyNumber == 0)
        {
            if (spriteCurrentPartyMark.gameObject.activeSelf)
            {
                spriteCurrentPartyMark.gameObject.SetActive(false);
                _currentPartyIndex = iPartyNumber;
            }
            return;
        }
        
        // Selecting moves the marker under that party's row at a fixed local offset of (1,1,1).
        if (is_selected)
		{
            _currentPartyIndex = iPartyNumber;

			// 현재 파티 인덱스 마크 갱신
			if(spriteCurrentPartyMark.gameObject.activeSelf == false)
                spriteCurrentPartyMark.gameObject.SetActive(true);

            if (aScriptCastleParty[iPartyNumber] != null)
            {
                spriteCurrentPartyMark.transform.parent = aScriptCastleParty[iPartyNumber].transform;
                spriteCurrentPartyMark.transform.localPosition = UnityEngine.Vector3.one;
            }


		}
		else
		{
            if (spriteCurrentPartyMark.gameObject.activeSelf)
                spriteCurrentPartyMark.gameObject.SetActive(false);
		}
	}

    private void OnClicked_SortButton() {
        // Rebuilds the hero list after the sort buttons change the order.
        UpdateListContents();
    }

    // 진짜 파티 편집 코드
    private void Proc_ClickHeroEdit(int iPartyNumber, int iPartySlotIndex)
    {
        bool bRefreshListContents = false;

        // Switches the selection first, so the slot search and stat refresh below use the clicked
        // party.
        if (_currentPartyIndex != iPartyNumber)
        {
            SelectCurrentParty(iPartyNumber);
        }			

        // The first click opens the change panel and backdrop, sets the sort buttons to call
        // OnClicked_SortButton, and refreshes the cards. Because the panel is now active, the
        // slots show remove buttons instead of formation toggles.
        if (goPartyChangeRoot.activeSelf == false)
        {
            goPartyChangeRoot.SetActive(true);
            goBlackBG.SetActive(true);
            scriptSortButtonListMgr.Init(eSortObjType.HeroCollection, gameObject, "OnClicked_SortButton");

            UpdatePartyInfo();

            ChangePartyMemberComplete();

        }
        else
        {
            if (bRefreshListContents)
            {
                UpdatePartyInfo();
                ChangePartyMemberComplete();
            }
        }
    }

    /// <summary>
    /// Set by add, remove and formation toggles, and cleared once ReqDevilCastleSetParty has been
    /// sent.
    /// </summary>
    private bool IsChangeParty = false;

	public void ClosePartyChange()
	{
		// Pending edits go to the server before the panel closes.
		if(IsChangeParty) 
		{
			//마왕성 파티 변경시 적용
			P3NetworkMgr.Instance.controller.ReqDevilCastleSetParty();
			IsChangeParty = false;
		}
		
        if (goPartyChangeRoot.activeSelf)
        {
            goPartyChangeRoot.SetActive(false);
            goBlackBG.SetActive(false);
            // Clears both the selection and the marker.
            SelectCurrentParty(0, false);
        }

        // Redraws formation toggles now that the panel is closed, turning remove buttons back into
        // toggles for occupied slots.
        UpdateAllFormationInfo();
    }
	
	public void OnClicked_AddRemove(int iPartyNumber, int iPartySlotIndex)
	{
        // An occupied slot is removed; an empty slot, or a missing party, opens editing for that
        // slot instead.
        P3Character member = (_partyListMgr.aPartyMgrs[iPartyNumber] == null) ? null : _partyListMgr.aPartyMgrs[iPartyNumber].aMembers[iPartySlotIndex];
        if (member != null)
        {
            Proc_ClickRemoveHero(iPartyNumber, iPartySlotIndex);
        }
        else
        {
            Proc_ClickHeroEdit(iPartyNumber, iPartySlotIndex);
        }
	}
	
	public void OnClicked_Formation(int iPartyNumber, int iPartySlotIndex)
	{
		// Toggles the slot's formation and marks the change for sending.
		UpdateFormation(iPartyNumber, iPartySlotIndex);
		IsChangeParty = true;
	}
	
	private void UpdateFormation(int iPartyNumber, int iPartySlotIndex)
	{
		UIButton FormationButton = aScriptCastleParty[iPartyNumber].aButtonFormation[iPartySlotIndex]; 
        // Leaves the slot untouched when the row lacks the button or its label or sprite arrays.
        if (FormationButton == null || aScriptCastleParty[iPartyNumber].aLabelFormation == null || aScriptCastleParty[iPartyNumber].aSpriteFormation == null)
            return;
        if (FormationButton && FormationButton.gameObject.activeSelf == false)
            FormationButton.gameObject.SetActive(true);


        P3PartyMgr _PartyMgr = _partyListMgr.aPartyMgrs[iPartyNumber];
        // Flips the flag on the party and copies it to the pair at +5. The pair must already
        // exist, and both entries keep the same value.
        bool value = !_PartyMgr.Formation[iPartySlotIndex];
        _PartyMgr.Formation[iPartySlotIndex] = value;

		//두개의마법진에 변경되여..
		P3PartyMgr _PartyMgr2 = _partyListMgr.aPartyMgrs[iPartyNumber+5];
		_PartyMgr2.Formation[iPartySlotIndex] = value;
		
        // True shows the 방어s label and BG_Formation02, false shows 공격s and BG_Formation01.
        aScriptCastleParty[iPartyNumber].aLabelFormation[iPartySlotIndex].text = value ? Util.NSL("방어s") : Util.NSL("공격s"); 
		aScriptCastleParty[iPartyNumber].aSpriteFormation[iPartySlotIndex].spriteName = value ? "BG_Formation02" : "BG_Formation01";
		
        // Only this party's stats change, because the formation multipliers depend on its own
        // flags.
        UpdatePartyStatInfo(iPartyNumber);
	}
	
	
    private void SetFormation(int iPartyNumber, int iPartySlotIndex)
    {
        UIButton FormationButton = aScriptCastleParty[iPartyNumber].aButtonFormation[iPartySlotIndex];
        // Unlike UpdateFormation, this checks the label and sprite for this specific slot.
        if (FormationButton == null || aScriptCastleParty[iPartyNumber].aLabelFormation[iPartySlotIndex] == null || aScriptCastleParty[iPartyNumber].aSpriteFormation[iPartySlotIndex] == null)
            return;

        var aCastlParty = aScriptCastleParty[iPartyNumber];
        if (_partyListMgr.aPartyMgrs[iPartyNumber] != null && _partyListMgr.aPartyMgrs[iPartyNumber].aMembers[iPartySlotIndex] != null )
        { 
			
            P3PartyMgr _PartyMgr = _partyListMgr.aPartyMgrs[iPartyNumber];
            // Re-stores the party's own flag and copies it onto the pair at +5, so the pair
            // follows the primary party.
            bool value = _PartyMgr.Formation[iPartySlotIndex];
            _PartyMgr.Formation[iPartySlotIndex] = value;
			
			//두개의마법진에 변경되여..
			P3PartyMgr _PartyMgr2 = _partyListMgr.aPartyMgrs[iPartyNumber+5];
			_PartyMgr2.Formation[iPartySlotIndex] = value;
						
			// An occupied slot shows remove while editing and the formation toggle otherwise.
			if(goPartyChangeRoot.activeSelf == true)
			{
				if(!aScriptCastleParty[iPartyNumber].aButtonRemove[iPartySlotIndex].gameObject.activeSelf)
					aScriptCastleParty[iPartyNumber].aButtonRemove[iPartySlotIndex].gameObject.SetActive(true);
				
				if(FormationButton != null && FormationButton.gameObject.activeSelf == true)
					  FormationButton.gameObject.SetActive(false);
			}
			else
			{
	            if (FormationButton != null && FormationButton.gameObject.activeSelf == false)
		             FormationButton.gameObject.SetActive(true);			
			
				if(aScriptCastleParty[iPartyNumber].aButtonRemove[iPartySlotIndex].gameObject.activeSelf)
					aScriptCastleParty[iPartyNumber].aButtonRemove[iPartySlotIndex].gameObject.SetActive(false);                         
			}

            
            aCastlParty.aLabelFormation[iPartySlotIndex].text = value ? Util.NSL("방어s") : Util.NSL("공격s");
            aCastlParty.aSpriteFormation[iPartySlotIndex].spriteName = value ? "BG_Formation02" : "BG_Formation01";
        }
        else
        {
            // An empty slot shows no toggle and an add button instead.
            if (FormationButton != null && FormationButton.gameObject.activeSelf == true)
                  FormationButton.gameObject.SetActive(false);
			
            if (!aCastlParty.aButtonRemove[iPartySlotIndex].gameObject.activeSelf)
                aCastlParty.aButtonRemove[iPartySlotIndex].gameObject.SetActive(true);
			
            aCastlParty.aButtonRemove[iPartySlotIndex].GetComponentInChildren<UILabel>().text = Util.NSL("추가");
        }
    }
	
	
    private void CallbackRemoveHeroContent(GameObject go)
    {
        // Undoes what CallbackAddHeroContent did to a pooled card: it restores the scale and
        // removes the added drag component, so reused cards do not pile up components.
        go.transform.localScale = Vector3.one;
		Destroy(go.GetComponent<UIDragScrollView>());
    }

    private void ClearHeroContents()
    {
        // Returns every list card through CallbackRemoveHeroContent.
        scriptScrollViewInfinite.RemoveAll(CallbackRemoveHeroContent);

    }

    private void CallbackAddHeroContent(UIListItem listItem, int iIndex)
    {
        P3Character heroChar = _listHeros[iIndex];
        if (heroChar == null)
            return;
    
        GameObject goHeroCard = listItem.goTarget;
        // List cards are drawn at 80 percent and made draggable so the list scrolls;
        // CallbackRemoveHeroContent reverts both.
        goHeroCard.transform.localScale = new Vector3(0.8f, 0.8f, 1);
        goHeroCard.AddComponent<UIDragScrollView>();
        UIHeroCard01Mgr scriptHeroCard = goHeroCard.GetComponent<UIHeroCard01Mgr>();

        bool bFoundHeroInParty = false;
        // Checks parties 1 to 4 that are within the guard line count for this hero's serial.
        for (int j = 1; j < 5; j++)
        {
            if (P3GameMgr.Instance.devilCastleMgr.GetMaxGuardLine() < j)
                continue;
            if (_partyListMgr.aPartyMgrs[j] == null)
                continue;

            if (_partyListMgr.aPartyMgrs[j].IsContainCharacter(heroChar.iSN))
            {
                bFoundHeroInParty = true;
                break;
            }
        }

        if (heroChar != null)
        {
            // A hero already placed is greyed, marked as a party member and given the no-op click.
            if (bFoundHeroInParty)
            {
                scriptHeroCard.Init(heroChar, false, gameObject, "OnClicked_Empty", false, false, false ,false);
                scriptHeroCard.SetGrayColor();
                scriptHeroCard.UpdatePartyMember(true);

            }
            else
            {
                scriptHeroCard.Init(heroChar, false, gameObject, "OnClicked_HeroCard", false, false, true, false);

                // A hero whose job is already in the selected party is greyed but still clickable;
                // OnClicked_HeroCardAdd then shows the same-job message.
                if (_partyListMgr.aPartyMgrs[_currentPartyIndex]!= null && _partyListMgr.aPartyMgrs[_currentPartyIndex].GetMemberSlotNumberByJobIndex(heroChar.iJobIndex) > 0)
                {
                    scriptHeroCard.SetGrayColor();
                }
            }
			
            scriptHeroCard.EnableLongPress(P3GlobalDatas.scriptMainSceneMgr.gameObject, "OnHeroIconLongPress");
        }
    }

    private void OnClicked_Change1Party1Slot()
    {
        // Confirms the replace prompt for party 1 slot 1. Pointing the target at slot 1 makes the
        // next picked hero overwrite that member.
        _iCurrPartySlotIndex = 1;
        _SMMgr.CloseMessage();
    }

    private void OnClicked_CloseMessage()
    {
        _SMMgr.CloseMessage();
    }


    private void OnClicked_ChangeMiddleSlot()
    {
        // Confirms the middle-party replace prompt using the slot saved by Proc_ClickRemoveHero.
        _iCurrPartySlotIndex = _iChangeMiddleSlotIndex;
        _SMMgr.CloseMessage();
    }

	/// <summary>
	/// Holds the slot between the middle-party prompt and its confirmation.
	/// </summary>
	private int _iChangeMiddleSlotIndex = 0;
	private void Proc_ClickRemoveHero(int iPartyNumber, int iPartySlotIndex)
	{
		Debug.Log("Proc_ClickRemoveHero : " + iPartyNumber + "/" + iPartySlotIndex);

		// Removing a member also selects its party.
		SelectCurrentParty(iPartyNumber, true);

		P3PartyMgr _PartyMgr = _partyListMgr.aPartyMgrs[iPartyNumber];
		if (_PartyMgr.aMembers[iPartySlotIndex] == null)
		{
			//현재 빈 슬롯임으로 넘어 갑니다.
			return;
		}

        // Slot 1 of party 1 is never removed here; the player is offered a replacement instead.
        if (iPartyNumber == 1 && iPartySlotIndex == 1) {
            _SMMgr.ShowMessage(Util.NSL("알림"), Util.NSL("1번 파티의 첫번째 슬롯 멤버는 파티에서 제거할 수 없고, 교체만 가능합니다.\n\n교체하시겠습니까?"), gameObject, "OnClicked_Change1Party1Slot", "OnClicked_CloseMessage");
            return;			
        }
		//중간 파티의 멤버는 교체만 된다.
		int Grand = 2;
		int Count = P3GameMgr.Instance.devilCastleMgr.GetMaxGuardLine();
		// Applies only with more than two guard lines, party number exactly 2, and a single member
		// left (three empty slots). For example, with three lines and party 2 holding one hero,
		// removal turns into a replace prompt.
		if (Count > Grand && _PartyMgr.GetEmptySlotCount() == 3 && iPartyNumber >= Grand &&  iPartyNumber < 3)
		{
			_iChangeMiddleSlotIndex = iPartySlotIndex;
			_SMMgr.ShowMessage(Util.NSL("알림"), Util.NSL("중간 파티의  슬롯 멤버는 파티에서 제거할 수 없고, 교체만 가능합니다.\n\n교체하시겠습니까?"), gameObject, "OnClicked_ChangeMiddleSlot", "OnClicked_CloseMessage");
			return;
		}
		
		
		IsChangeParty = true;
		CastlePartyMgr aCastlParty = aScriptCastleParty[iPartyNumber];
		// Unbinds the card of the previous target slot by setting its indices to 0.
		if (_currentPartyIndex != 0 && _iCurrPartySlotIndex != 0)
		{
			aScriptCastleParty[_currentPartyIndex].aScriptHeroCard[_iCurrPartySlotIndex].iPartyIndex = 0;
			aScriptCastleParty[_currentPartyIndex].aScriptHeroCard[_iCurrPartySlotIndex].iPartyMemberSlotIndex = 0;
		}
		
		// Removes the member from the party and from its pair at +5, so both stay the same.
		_partyListMgr.aPartyMgrs[iPartyNumber].RemoveMemberBySlotIndex(iPartySlotIndex);
		
		//마왕성 멤버 요새 멤버 모두 삭제해여.
		_partyListMgr.aPartyMgrs[iPartyNumber + 5].RemoveMemberBySlotIndex(iPartySlotIndex);
		

		ChangePartyMemberComplete();
	}

	private void ChangePartyMemberComplete()
	{
		// The global party state is updated first, then the cards are redrawn, which recomputes
		// the target slot, and then the hero list is rebuilt to reflect new grey states.
		P3GlobalDatas.UpdateParty();
		UpdatePartyInfo();
		UpdateListContents();

	}

    private void UpdateCurrentPartySlotIndex()
    {
        // Picks the first empty slot from 1 to 4. A missing party gives 1 and a full party gives
        // 0. With members in slots 1 and 2, the result is 3.
        _iCurrPartySlotIndex = 0;
        for (int i = 1; i <= 4; i++)
        {
            if (_partyListMgr.aPartyMgrs[_currentPartyIndex] == null)
            {
                _iCurrPartySlotIndex = i;
                break;
            }
            if (_partyListMgr.aPartyMgrs[_currentPartyIndex].aMembers[i] == null)
            {
                _iCurrPartySlotIndex = i;
                break;
            }
        }
    }

	/* 
	 * 2014.10.14 - 숫자파티 15개만 사용하고, 마왕성에서는 새로운 파티에 대해서 넣어줌.
	 * 마왕성파티(1~15)의 15는 요새파티임.
	 * iSeq 조건을 추가함.
	 * */
	private void ProcChangePartyMember()
    {
        // Closes any open message, such as the replace prompt that led here.
        _SMMgr.CloseMessage();

        P3Character heroChar = P3GlobalDatas.currSelectedCharacter;
        if (_partyListMgr.aPartyMgrs[_currentPartyIndex] == null)
            _partyListMgr.aPartyMgrs[_currentPartyIndex] = new P3PartyMgr();
        // Writes the selected hero into the target slot of the selected party, creating the party
        // first if needed.
        _partyListMgr.aPartyMgrs[_currentPartyIndex].UpdateMember(_iCurrPartySlotIndex, heroChar);

		// Only a filled slot updates the pair. For party n (1 to 5), iSeq becomes 10+n, and the
		// pair n+5 receives the hero through UpdateMemberForCastle with iSeq n. Party 3, for
		// example, gets 13 and party 8 gets 3.
		if(_partyListMgr.aPartyMgrs[_currentPartyIndex].aMembers[_iCurrPartySlotIndex] != null)
		{
			int iBangHap = 0;
			int iSlotIndex = 0;
			if(_currentPartyIndex == 1)
			{
				iSlotIndex = 1;
				iBangHap = 11;
				_partyListMgr.aPartyMgrs[_currentPartyIndex].iSeq = iBangHap;
				
				if(_partyListMgr.aPartyMgrs[_currentPartyIndex +5] == null)
					_partyListMgr.aPartyMgrs[_currentPartyIndex+5] = new P3PartyMgr();
				_partyListMgr.aPartyMgrs[_currentPartyIndex+5].UpdateMemberForCastle(_iCurrPartySlotIndex, heroChar);
				_partyListMgr.aPartyMgrs[_currentPartyIndex+5].iSeq = iSlotIndex;
			}
			else if(_currentPartyIndex == 2)
			{
				iSlotIndex = 2;
				iBangHap = 12;
				
				_partyListMgr.aPartyMgrs[_currentPartyIndex].iSeq = iBangHap;
				
				if(_partyListMgr.aPartyMgrs[_currentPartyIndex +5] == null)
					_partyListMgr.aPartyMgrs[_currentPartyIndex+5] = new P3PartyMgr();
				_partyListMgr.aPartyMgrs[_currentPartyIndex+5].UpdateMemberForCastle(_iCurrPartySlotIndex, heroChar);
				_partyListMgr.aPartyMgrs[_currentPartyIndex+5].iSeq = iSlotIndex;
			}
			else if(_currentPartyIndex == 3)
			{
				iSlotIndex = 3;
				iBangHap = 13;
				_partyListMgr.aPartyMgrs[_currentPartyIndex].iSeq = iBangHap;
				
				if(_partyListMgr.aPartyMgrs[_currentPartyIndex +5] == null)
					_partyListMgr.aPartyMgrs[_currentPartyIndex+5] = new P3PartyMgr();
				_partyListMgr.aPartyMgrs[_currentPartyIndex+5].UpdateMemberForCastle(_iCurrPartySlotIndex, heroChar);
				_partyListMgr.aPartyMgrs[_currentPartyIndex+5].iSeq = iSlotIndex;
			}
			else if(_currentPartyIndex == 4)
			{
				iSlotIndex = 4;
				iBangHap = 14;
				
				_partyListMgr.aPartyMgrs[_currentPartyIndex].iSeq = iBangHap;
				
				if(_partyListMgr.aPartyMgrs[_currentPartyIndex +5] == null)
					_partyListMgr.aPartyMgrs[_currentPartyIndex+5] = new P3PartyMgr();
				_partyListMgr.aPartyMgrs[_currentPartyIndex+5].UpdateMemberForCastle(_iCurrPartySlotIndex, heroChar);
				_partyListMgr.aPartyMgrs[_currentPartyIndex+5].iSeq = iSlotIndex;
			}
			else if(_currentPartyIndex == 5)
			{
				iSlotIndex = 5; //어짜피 15번파티라는게 5번파티 이므로...setting..요새파티..
				iBangHap = 15;
				_partyListMgr.aPartyMgrs[_currentPartyIndex].iSeq = iBangHap;
				
				if(_partyListMgr.aPartyMgrs[_currentPartyIndex +5] == null)
					_partyListMgr.aPartyMgrs[_currentPartyIndex+5] = new P3PartyMgr();
				_partyListMgr.aPartyMgrs[_currentPartyIndex+5].UpdateMemberForCastle(_iCurrPartySlotIndex, heroChar);
				_partyListMgr.aPartyMgrs[_currentPartyIndex+5].iSeq = iSlotIndex;
			}
		}
		
        // Binds the slot card to its party and slot so later clicks on it go to editing.
        aScriptCastleParty[_currentPartyIndex].aScriptHeroCard[_iCurrPartySlotIndex].iPartyIndex = _currentPartyIndex;
        aScriptCastleParty[_currentPartyIndex].aScriptHeroCard[_iCurrPartySlotIndex].iPartyMemberSlotIndex = _iCurrPartySlotIndex;

        ChangePartyMemberComplete();
    }

    private void UpdateListContents(bool bResetScroll = false)
    {
        // 좌측 UI들 업데이트
        {

            // Saves the scroll position so the list stays in place after rebuilding, unless
            // bResetScroll asks for the top.
            float iOld = scriptScrollViewInfinite.verticalScrollBar.value;
            ClearHeroContents();
            _listHeros.Clear();

            foreach (P3Character heroChar in P3GameMgr.Instance.dicCharacters.Values)
            {
                // Only characters of hero type Hero are listed, sorted by the collection order.
                if (heroChar.tiCharacter.hero_type != (int)eHeroType.Hero)
                    continue;

                _listHeros.Add(heroChar);
            }
            _listHeros.Sort(P3Character.Compare_HeroCollection);
            scriptScrollViewInfinite.Init(_listHeros.Count, P3PrefabMemoryPoolMgr.ePrefabType.HeroCard, CallbackAddHeroContent);
            scriptScrollViewInfinite.ResetPosition();
            scriptScrollViewInfinite.verticalScrollBar.value = bResetScroll ? 0 : iOld;

        }
        // 좌측 UI들 업데이트 끝
    }
#endregion

    public void OnClickPlay()
    {
        // Buttons stay hidden until a reply leads to UpdateButton.
        HideButton();
        ReqDevilCastleOn();
    }


    public void OnClickAttackReady()
    {
		// Pending party edits are sent before matching starts.
		if (IsChangeParty) {
			//마왕성 파티 변경시 적용
			P3NetworkMgr.Instance.controller.ReqDevilCastleSetParty();
			IsChangeParty = false;
		}
        HideButton();
        ReqDevilCastleMatchingLobby();
    }

    public void OnClickHarvest()
    {
        HideButton();

        ReqDevilCastleReward();
    }

    public void OnClickLevelUp()
    {
        
		// Below the maximum level, the castle level dialog opens; at the maximum, a notice appears
		// and the buttons stay visible.
		int Max = (int)P3Constant.DEVIL_CASTLE_MAX_LEVEL;
		if (Max > P3GameMgr.Instance.devilCastleMgr.MyLevel)
		{
			HideButton();
			_SMMgr.ShowCastleLevelMessage(null, string.Empty);
        }
        else 
        {
			_SMMgr.ShowSimpleMessage(Util.NSL("최대 레벨 입니다."));
		}
    }

    public void CloseMessageToCastleReward()
    {
        // Callback for the reward dialog opened in the reward reply.
        if (_SMMgr != null)
        {
            _SMMgr.CloseMessage();
        }
    }

    void OnEnable()
    {
        // Replies for castle commands reach RecvEvent only while this component is enabled;
        // OnDisable removes the handler.
        if (_networkMgr != null)
        {
            _networkMgr.SetNetworkObject(eNetworkObjectType.MainScene_Castle, RecvEvent);
        }
    }

    void OnDisable()
    {
        if (_networkMgr != null)
        {
            _networkMgr.SetNetworkObject(eNetworkObjectType.MainScene_Castle, null);
        }
    }

    private void UpdateRewardItem()
    {
        // Shows the preview panel before entries are added.
        if (!scriptBattleRewardMgr.gameObject.activeSelf)
            scriptBattleRewardMgr.gameObject.SetActive(true);

        if (scriptBattleRewardMgr != null)
        {
            int castle_level = P3GameMgr.Instance.devilCastleMgr.MyLevel;
            // The reward preview comes from the drop table of the current castle level.
            P3TIDevilCastleLevel tiCastleLv = (P3TIDevilCastleLevel)P3TableMgr.Instance.GetData(eTableType.DevilCastleLevel, castle_level);
            P3TIItemDrop[] tiItemDrops = tiCastleLv.GetDropTable(castle_level);

            GameObject go = null;
            for (int i = 0; i < tiItemDrops.Length; i++ )
            {
                // Skips empty rows and rows with a negative group rate.
                if (tiItemDrops[i] == null)
                    continue;
                if (tiItemDrops[i].drop_group_rate < 0)
                    continue;

                switch (tiItemDrops[i].type)
                {
                    case (int)eP3DropItemType.Gold:
                        // Each entry uses the minimum drop count, so the preview shows the lowest
                        // amount.
                        go = scriptBattleRewardMgr.AddRewardItem(eBattleRewardType.Gold, 0, tiItemDrops[i].drop_count_min);
                        break;
                    case (int)eP3DropItemType.Item:
                        P3Item item = new P3Item();
                        // Items look up their item row to get the reward category and grade shown
                        // on the entry.
                        P3TIItem tiItem = (P3TIItem)P3TableMgr.Instance.GetData(eTableType.Item, tiItemDrops[i].item_index);
                        int itemType = tiItem.item_type;
                        item.Set((int)tiItemDrops[i].item_index, 0, tiItemDrops[i].drop_count_min);
                        go = scriptBattleRewardMgr.AddRewardItem(tiItem.post_type(), (int)tiItem.grade, tiItemDrops[i].drop_count_min);

                        break;
                    case (int)eP3DropItemType.Hero:
                        go = scriptBattleRewardMgr.AddRewardItem(eBattleRewardType.Hero, (int)tiItemDrops[i].item_index, tiItemDrops[i].drop_count_min);
                        break;
                    case (int)eP3DropItemType.Jewel:
                        go = scriptBattleRewardMgr.AddRewardItem(eBattleRewardType.Jewel, 0, tiItemDrops[i].drop_count_min);
                        break;
                }

                if (go != null)
                {
                    // Refreshes the list object that holds the entry just added.
                    go.transform.parent.GetComponent<UIBattleRewardListObjMgr>().UpdateContents();

                }
            }

        }

    }

    public void RewardComplete()
    {
        // Sets the harvest state and the matching button.
        _myState = CastleTotalMgr.CastleState.eHarvestable;
        UpdateButton();
    }


    public void PlayComplete()
    {
        // Marks the castle as producing, restarts the countdown, fills the preview and shows the
        // Attack button.
        _myState = CastleTotalMgr.CastleState.ePlay;

        StartCoroutine("CoUpdateReward");

        UpdateRewardItem();
        
        UpdateButton();
    }

    public void OnClicked_ShopCPP()
    {
        // Sets the product type before the shop opens, so the shop starts on CPP.
        P3GlobalDatas.currShopProductType = eShopProductType.CPP;
        
		if (P3GlobalDatas.scriptMainSceneMgr != null)
        {
			P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_SubMenuButton_Shop", SendMessageOptions.DontRequireReceiver);
        }
    }

    public void CloseMessage()
    {
        _SMMgr.CloseMessage();
    }

    void ReqDevilCastleOn()
    {
        _networkMgr.controller.ReqDevilCastleOn();
    }

    void ReqDevilCastleInfo()
    {
        _networkMgr.controller.ReqDevilCastleInfo();
    }

    void ReqDevilCastlePartyInfo()
    {
        _networkMgr.controller.ReqDevilCastlePartyInfo();
    }

    void ReqDevilCastleSetParty()
    {
        _networkMgr.controller.ReqDevilCastleSetParty();
    }

    public void ReqDevilCastleMatchingLobby()
    {
        _networkMgr.controller.ReqDevilCastleMatchingLobby();
    }

    public void ReqDevilCastleVsSearch()
    {
        _networkMgr.controller.ReqDevilCastleVsSearch();
    }

    public void ReqDevilCastleMatching()
    {
        _networkMgr.controller.ReqDevilCastleMatching();
    }

    public void ReqDevilCastleLevelUp()
    {
        _networkMgr.controller.ReqDevilCastleLevelUp();
    }

    void ReqDevilCastleReward()
    {
        _networkMgr.controller.ReqDevilCastleReward();
    }

    private void UpdateCastleLevel()
    {
        labelCastleLv.text = string.Format("Lv {0}", P3GameMgr.Instance.devilCastleMgr.MyLevel);
    }

    public void RecvEvent(OperationResponse response)
    {
            // The reply carries its payload in Receive_Data, and the Command parameter chooses
            // which protobuf message it is read as.
            MemoryStream reader = new MemoryStream((byte[])response.Parameters[(byte)eParameterCode.Receive_Data]);

        switch ((int)response.Parameters[(byte)eParameterCode.Command])
        {
            case (int)MsgClient.Code.ReqDevilCastleOn:
                    ResDevilCastleOn resDevilCastleOn = P3ProtoBufSerializer.Deserialize<ResDevilCastleOn>(reader);
                    if(resDevilCastleOn.result == ResDevilCastleOn.ResultCode.OK)
                    {
                        // Times arrive as ticks and become the new production window; clearing
                        // is_receive means the reward is still owed.
                        P3GameMgr.Instance.devilCastleMgr.dtStartTime = new DateTime(resDevilCastleOn.start_time);
                        P3GameMgr.Instance.devilCastleMgr.dtEndTime = new DateTime(resDevilCastleOn.end_time);
                        P3GameMgr.Instance.devilCastleMgr.is_receive = false;

				        // Stop then start keeps a single countdown loop.
				        StopCoroutine("CoUpdateReward");
		                StartCoroutine("CoUpdateReward");

                        if (P3GlobalDatas.scriptMainSceneMgr != null)
                        {
                            P3GlobalDatas.scriptUIMainRoomTopInfoMgr.scriptCastleIconMgr.CastleTimerStart();
                        }

                        scriptCastleAniMgr.PlayCastle();
                        
                    }
                    else
                    {
                        string errMsg = string.Empty;
                        switch(resDevilCastleOn.result)
                        {
                            case ResDevilCastleOn.ResultCode.Unknown:
                                errMsg = Util.NSL("알려지지 않은 문제가 발생했습니다.");
                                break;
                            case ResDevilCastleOn.ResultCode.NotExistTable:
                                errMsg = Util.NSL("테이블 에러!.");
                                break;
                            case ResDevilCastleOn.ResultCode.NotEnoughResource:
                                errMsg = Util.NSL("에러!.");
                                break;
                        }

                        // Failures show a network error with a message chosen by the result code.
                        P3GlobalEventMgr.Instance.ShowNetworkErrorMessage(
                            Util.NSL("마왕성 활성화 실패")
                            , errMsg, false);
                    }

                    break;
            case (int)MsgClient.Code.ReqDevilCastleLevelUp:
                    ResDevilCastleLevelUp resDevilCastleLevelUp = P3ProtoBufSerializer.Deserialize<ResDevilCastleLevelUp>(reader);
                    if (resDevilCastleLevelUp.result == ResDevilCastleLevelUp.ResultCode.OK)
                    {
                        
                        // Compares guard line counts before and after applying the level-up, to
                        // see whether a new party row is unlocked.
                        int iBefore = P3GameMgr.Instance.devilCastleMgr.GetMaxGuardLine();
                        P3GameMgr.Instance.devilCastleMgr.SetResDevilCastleLevelUp(resDevilCastleLevelUp);
                        int iNow = P3GameMgr.Instance.devilCastleMgr.GetMaxGuardLine();
                        
                        _SMMgr.CloseMessage();

                        UpdateButton();

                        UpdateCastleLevel();

                        // When the count grows, only the party at the new count is added. Going
                        // from 2 to 3 lines adds party 3 and its pair 8, then refreshes slots,
                        // cards, stats and layout.
                        if (iBefore < iNow) 
                        {
                            AddNewCastleParty(iNow);
                            SetSlotInfo();
                            UpdatePartyInfo();
                            UpdatePartyStatInfo(iNow);							
							table.Reposition();							
							scriptScrollViewPanelParty.ResetPosition();
							scrollParty.value = 0;
                        }

                    }
                    else
                    {
                        string errMsg = string.Empty;
                        switch (resDevilCastleLevelUp.result)
                        {
                            case ResDevilCastleLevelUp.ResultCode.Unknown:
                                errMsg = Util.NSL("알려지지 않은 문제가 발생했습니다.");
                                break;
                            case ResDevilCastleLevelUp.ResultCode.NotExistTable:
                                errMsg = Util.NSL("테이블 에러!.");
                                break;
                            case ResDevilCastleLevelUp.ResultCode.NotEnoughGold:
                                errMsg = Util.NSL("에러!.");
                                break;
							 case ResDevilCastleLevelUp.ResultCode.MaxLevelUp:
                                errMsg = Util.NSL("에러!.");
                                break;
                        }

                        P3GlobalEventMgr.Instance.ShowNetworkErrorMessage(
                            Util.NSL("마왕성 레벨업 요청 실패")
                            , errMsg, false);
                    }

                    break;
            case (int)MsgClient.Code.ReqDevilCastleReward:
                    ResDevilCastleReward resDevilCastleReward = P3ProtoBufSerializer.Deserialize<ResDevilCastleReward>(reader);
                    if (resDevilCastleReward.result == ResDevilCastleReward.ResultCode.OK)
                    {
                        // Stores the reward, shows it, and clears and hides the preview so
                        // UpdateCastleState can fill it again next time.
                        P3GameMgr.Instance.devilCastleMgr.SetDevilCastleReward(resDevilCastleReward);

                        _SMMgr.ShowCastleRewardMessage(P3GameMgr.Instance.devilCastleMgr.reward, gameObject, "CloseMessageToCastleReward");
                        scriptBattleRewardMgr.Clear();
                        if (scriptBattleRewardMgr.gameObject.activeSelf)
                            scriptBattleRewardMgr.gameObject.SetActive(false);

                        if (P3GlobalDatas.scriptMainSceneMgr != null)
                        {
                            P3GlobalDatas.scriptUIMainRoomTopInfoMgr.scriptCastleIconMgr.CastleTimerStart();
                        }

                        // After collecting, the castle is idle, and the lost and stolen gold
                        // counters restart from zero.
                        _myState = CastleTotalMgr.CastleState.eIdle;

                        P3GameMgr.Instance.devilCastleMgr.MyLostgold = 0;
                        P3GameMgr.Instance.devilCastleMgr.MyStealGold = 0;

                        UpdateGold();
                        
                        scriptCastleAniMgr.OpenCastle(_myState);
                    }
                    else
                    {
                        string errMsg = string.Empty;
                        switch (resDevilCastleReward.result)
                        {
                            case ResDevilCastleReward.ResultCode.Unknown:
                                errMsg = Util.NSL("알려지지 않은 문제가 발생했습니다.");
                                break;
                            case ResDevilCastleReward.ResultCode.NotExistTable:
                                errMsg = Util.NSL("테이블 에러!.");
                                break;
                            case ResDevilCastleReward.ResultCode.IsCompleted:
                                errMsg = Util.NSL("에러!.");
                                break;
                        }

                        P3GlobalEventMgr.Instance.ShowNetworkErrorMessage(
                            Util.NSL("마왕성 보상 요청 실패")
                            , errMsg, false);
                    }
                    // Runs on success and failure alike, bringing back the buttons that
                    // OnClickHarvest hid.
                    UpdateButton();
                    break;
            case (int)MsgClient.Code.ReqDevilCastleMatchingLobby:
                ResDevilCastleMatchingLobby resDevilCastleMatchingLobby = P3ProtoBufSerializer.Deserialize<ResDevilCastleMatchingLobby>(reader);
                if (resDevilCastleMatchingLobby.result == ResDevilCastleMatchingLobby.ResultCode.OK)
                {
                    // On success, the main scene switches to the castle attack panel.
                    P3GameMgr.Instance.devilCastleMgr.SetDevilCastleMatchingLobby(resDevilCastleMatchingLobby);
                    P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_SubMenuButton_CastleAttack", SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    string errMsg = string.Empty;
                    switch (resDevilCastleMatchingLobby.result)
                    {
                        case ResDevilCastleMatchingLobby.ResultCode.Unknown:
                            errMsg = Util.NSL("알려지지 않은 문제가 발생했습니다.");
                            break;
                        case ResDevilCastleMatchingLobby.ResultCode.NotExistTable:
                            errMsg = Util.NSL("테이블 에러!.");
                            break;
                    }

                    P3GlobalEventMgr.Instance.ShowNetworkErrorMessage(
                        Util.NSL("마왕성 매칭 로비 실패")
                        , errMsg, false);
                }

                break;

            case (int)MsgClient.Code.ReqDevilCastleVsSearch:
                    ResDevilCastleVSSearch resDevilCastleVSSearch = P3ProtoBufSerializer.Deserialize<ResDevilCastleVSSearch>(reader);
                    if (resDevilCastleVSSearch.result == ResDevilCastleVSSearch.ResultCode.OK)
                    {
                        P3GameMgr.Instance.devilCastleMgr.SetDevilCastleVsSearch(resDevilCastleVSSearch);
                        // The attack panel shows the opponent that was just stored.
                        scriptCastleAttackMgr.SetEnemyParty();
                    }
                    else
                    {
                        string errMsg = string.Empty;
                        switch (resDevilCastleVSSearch.result)
                        {
                            case ResDevilCastleVSSearch.ResultCode.Unknown:
                                errMsg = Util.NSL("알려지지 않은 문제가 발생했습니다.");
                                break;
                            case ResDevilCastleVSSearch.ResultCode.NotExistTable:
                                errMsg = Util.NSL("테이블 에러!.");
                                break;
                            case ResDevilCastleVSSearch.ResultCode.NotFound:
                                errMsg = Util.NSL("에러!.");
                                break;
                        }

                        P3GlobalEventMgr.Instance.ShowNetworkErrorMessage(
                            Util.NSL("마왕성 상대 검색 실패")
                            , errMsg, false);
                    }
                    break;

            case (int)MsgClient.Code.ReqDevilCastleMatching:
                    ResDevilCastleMatching resDevilCastleMatching = P3ProtoBufSerializer.Deserialize<ResDevilCastleMatching>(reader);
                    if (resDevilCastleMatching.result == ResDevilCastleMatching.ResultCode.OK)
                    {
                        P3GameMgr.Instance.devilCastleMgr.SetDevilCastleMatching(resDevilCastleMatching);
                        // The battle scene type is set before the scene changes, so the castle
                        // battle setup is used.
                        P3GlobalDatas.BattleSceneType = BattleSceneDefine.cSceneType.eCastle;
                        PanelBorderMgr.Instance.ChangeScene("CastleScene", false);
                        

                    }
                    else
                    {
                        string errMsg = string.Empty;
                        switch (resDevilCastleMatching.result)
                        {
                            case ResDevilCastleMatching.ResultCode.Unknown:
                                errMsg = Util.NSL("알려지지 않은 문제가 발생했습니다.");
                                break;
                            case ResDevilCastleMatching.ResultCode.NotExistTable:
                                errMsg = Util.NSL("테이블 에러!.");
                                break;
                            case ResDevilCastleMatching.ResultCode.NotFound:
                                errMsg = Util.NSL("에러!.");
                                break;
                            case ResDevilCastleMatching.ResultCode.NotEnoughResource:
                                errMsg = Util.NSL("에러!.");
                                break;
                            case ResDevilCastleMatching.ResultCode.AlreadyAttacked:
                                errMsg = Util.NSL("에러!.");
                                break;
                        }

                        P3GlobalEventMgr.Instance.ShowNetworkErrorMessage(
                            Util.NSL("마왕성 매칭 요청 실패")
                            , errMsg, false);
                    }
                    break;
            default:
                // Commands not handled above are only logged.
                Debug.Log("Error : Unknown Protocol[" + (int)response.Parameters[(byte)eParameterCode.Command] + "]");
                break;

        }
    }
}
