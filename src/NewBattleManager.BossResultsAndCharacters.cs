/*
 * Handles battle setup and wrap-up. It shows boss-fight results, builds the player party, the
 * assist character and the enemy lineups as scene objects with battle components, and keeps their
 * element rates and team totals current. Each creation path builds a root object under a parent
 * transform and adds an animator prefab, a model and a battle component. It then fills a slot
 * array (slots 1 to 4) and the full and live lists that the rest of the manager reads. Element
 * rates are recomputed from the scene type and then shifted by the accumulated map buff and foot
 * debuff.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// 캐릭터 및 몬스터 생성, 우두머리 몹 생성, 기타 타일맵 오브젝트들 초기화
/// </summary>
public partial class NewBattleManager : MonoBehaviour
{
    //슈퍼보스전. 승리 > 비김 > 졌음 (보상 연출해줍니다.)
	public void ProcEventGiantBossResult(bool is_win,GainItems gainitems)
	{
		// Both globals are written before the result box opens, so they already hold the event
		// giant tower state whichever button the player presses.
		P3GlobalDatas.bStartPanelDungeon = true; //배틀이 끝났으니 웨이브 던전으로 이동 시킴
		P3GlobalDatas.currTowerType = eTowerType.EventGiant;
        // The close and retry handlers are passed as method-name strings, with base.gameObject
        // passed alongside them.
        string str = "CloseEventGiantBossMessageBox_GoMainScene";
        if (CurrUIRenewal)
            str = "CloseEventGiantBossMessageBox_GoMainScene";

		if (is_win)
		{
			// A win marks the current super boss Win. A loss puts it back to Battle. Both branches
			// pass the same retry handler name.
			P3GameMgr.Instance.currSuperBoss.state = eSuperBossState.Win;
			// The cast happens before the negation, so an iTotalDamage of 12000 is shown as
			// -12000.
			P3GlobalBattleDatas._superbossbase.ShowSuperBossResult(P3GameMgr.Instance.currSuperBoss, is_win,gainitems, -(int)P3GameMgr.Instance.currSuperBoss.iTotalDamage,
                base.gameObject, str, "CloseEventGiantBossMessageBox_GoMainScene", "RetrySuperBossMessageBox");
		}
		else
		{
			// The loss path differs from the win path only in the state written; the display call
			// is identical.
			P3GameMgr.Instance.currSuperBoss.state = eSuperBossState.Battle;
            P3GlobalBattleDatas._superbossbase.ShowSuperBossResult(P3GameMgr.Instance.currSuperBoss, is_win,gainitems, -(int)P3GameMgr.Instance.currSuperBoss.iTotalDamage,
                base.gameObject, str, "CloseEventGiantBossMessageBox_GoMainScene", "RetrySuperBossMessageBox");
		}
	}
    /// <summary>
    /// Follows the same flow as the event version, but records the GaintBoss tower type and passes
    /// null for gained items.
    /// </summary>
    public void ProcGiantBossResult( bool is_win )
    {
        P3GlobalDatas.bStartPanelDungeon = true; //배틀이 끝났으니 웨이브 던전으로 이동 시킴
        // The tower type differs from the event handler, and the scene opened later reads it from
        // this global.
        P3GlobalDatas.currTowerType = eTowerType.GaintBoss;
        string str = "CloseGiantBossMessageBox_GoMainScene";
        if (CurrUIRenewal)
            str = "CloseGiantBossMessageBox_GoMainScene";
        if (is_win)
        {
            P3GameMgr.Instance.currSuperBoss.state = eSuperBossState.Win;
            // No gain-items object is passed here, unlike the event and super boss handlers.
            P3GlobalBattleDatas._superbossbase.ShowSuperBossResult(P3GameMgr.Instance.currSuperBoss, is_win, null,
                -(int)P3GameMgr.Instance.currSuperBoss.iTotalDamage, base.gameObject, str,
                "CloseGiantBossMessageBox_GoMainScene", "RetrySuperBossMessageBox");
        }
        else
        {
            P3GameMgr.Instance.currSuperBoss.state = eSuperBossState.Battle;
            P3GlobalBattleDatas._superbossbase.ShowSuperBossResult(P3GameMgr.Instance.currSuperBoss, is_win, null,
                -(int)P3GameMgr.Instance.currSuperBoss.iTotalDamage, base.gameObject, str,
                "CloseGiantBossMessageBox_GoMainScene", "RetrySuperBossMessageBox");
        }
    }
    /// <summary>
    /// On a win, SuperBossSetResult(res) runs first, before gain_item_mgr is read for the display.
    /// The loss branch never applies res and passes gain_item_mgr as it currently stands.
    /// </summary>
    public void ProcSuperBossResult(bool is_win, ClientResSuperBossBattleResult res)
    {
        P3GlobalDatas.bStartPanelDungeon = true; //배틀이 끝났으니 웨이브 던전으로 이동 시킴
        P3GlobalDatas.currTowerType = eTowerType.SuperBoss;
        // With CurrUIRenewal, the first handler becomes the reward close instead of the direct
        // return to the main scene.
        string str = "CloseSuperBossMessageBox_GoMainScene";
        if (CurrUIRenewal)
            str = "CloseSuperBossMessageBox_Reward";
        if (is_win)
        {
            // This must come before the ShowSuperBossResult call below, which reads gain_item_mgr.
            P3GlobalBattleDatas._superbossbase.SuperBossSetResult(res);

            P3GameMgr.Instance.currSuperBoss.state = eSuperBossState.Win;
            P3GlobalBattleDatas._superbossbase.ShowSuperBossResult(P3GameMgr.Instance.currSuperBoss, is_win,
                P3GlobalBattleDatas._superbossbase.gain_item_mgr, -(int)P3GameMgr.Instance.currSuperBoss.iTotalDamage,
                base.gameObject, str, "CloseSuperBossMessageBox_GoMainScene", "RetrySuperBossMessageBox");
        }
        else
        {
            P3GameMgr.Instance.currSuperBoss.state = eSuperBossState.Battle;
            P3GlobalBattleDatas._superbossbase.ShowSuperBossResult(P3GameMgr.Instance.currSuperBoss, is_win,
                P3GlobalBattleDatas._superbossbase.gain_item_mgr, -(int)P3GameMgr.Instance.currSuperBoss.iTotalDamage,
                base.gameObject, str, "CloseSuperBossMessageBox_GoMainScene", "RetrySuperBossMessageBox");
        }
    }

	/// <summary>
	/// Creates an empty object named by slot index (slot 2 gives "2") under EnemyRoot at
	/// EnemyPos[i]. i must be a valid EnemyPos index. Every slot gets unit scale.
	/// </summary>
	GameObject CreateEnemyRoot(int i)
	{
        GameObject obj = new GameObject(i.ToString());

		// The parent is set before localPosition, so the EnemyPos value is taken relative to
		// EnemyRoot.
		obj.transform.parent = EnemyRoot.transform;
		obj.transform.localPosition = EnemyPos[i];
        if (i == 1)
        {
            obj.transform.localScale = Vector3.one;
        }
        else
        {
            obj.transform.localScale = Vector3.one;
        }

		return obj;
	}

	/// <summary>
	/// Same as the enemy root, but under CharacterRoot at CharPos[i] and tagged "Player".
	/// </summary>
	GameObject CreateCharRoot(int i)
	{
        GameObject obj = new GameObject(i.ToString());

		obj.transform.parent = CharacterRoot.transform;
		obj.transform.localPosition = CharPos[i];

        if (i == 1)
        {
            obj.transform.localScale = Vector3.one;
        }
        else
        {
            obj.transform.localScale = Vector3.one;
        }

		// The "Player" tag marks party slots, as opposed to the "Assist" tag used for the friend
		// root.
		obj.tag = "Player";

        return obj;
	}

	/// <summary>
	/// Builds the assist root under AssistRoot at AssistPos[i], with unit scale and the "Assist"
	/// tag.
	/// </summary>
	GameObject CreateAssitRoot(int i)
	{
		GameObject obj = new GameObject(i.ToString());
		
		obj.transform.parent = AssistRoot.transform;
		obj.transform.localPosition = AssistPos[i];
		
		obj.transform.localScale = Vector3.one;
		obj.tag = "Assist";
		
		return obj;
	}

    /// <summary>
    /// Builds the friend character. It returns without touching any slot when there is no assist
    /// record, and it always uses assist slot 1.
    /// </summary>
    public void CreateFriendCharacter()
    {
		if (P3GlobalDatas.currAssist == null)
		{
			return;
		}
		
		int friend_index = 1;
		// If the record exists but holds no character, m_arryAssistes[1] is cleared and nothing is
		// built, yet UpdateFormation still runs.
		P3Character assist = P3GlobalDatas.currAssist.character;
		if (assist != null)
		{
			GameObject product = CreateAssitRoot(friend_index);
			// The model is placed under an Animator prefab child. That child is found again below
			// by its instantiated name "Animator(Clone)".
			GameObject prefabsobj = Util.AddPrefabsObject("Animations/Animator", product.transform);
			GameObject obj = Util.AddCharacterObject(assist, prefabsobj.transform, true);
			InitUserPlayerPosition(obj);
			// The root takes the model's name without "(Clone)", so the battle object is named
			// after the character resource.
			product.name = obj.name.Replace("(Clone)", string.Empty);
			
			NewBattleCharacter battlebase = product.AddComponent<NewBattleCharacter>();
			battlebase._Animator = product.transform.Find("Animator(Clone)").GetComponent<Animator>();
			battlebase.goShadow = CreateShadowObject(product);
			battlebase.UserType = eUserType.Player;
			battlebase.PlayerType = ePlayerType.Character;
			battlebase.AniObjType = eAniObjType.Character;
			battlebase.Init_IndexDatas( friend_index, arrayOrderValues[friend_index] );
			// InitState runs before the record's stats are written, and InitHP runs after
			// UpdateState_ForBattle. This way HP starts from the final stats, not from those set
			// at InitState.
			battlebase.InitState(assist);
			battlebase.gameObject.GetComponentInChildren<BoxCollider>().enabled = true;

			// Stat indices are written directly: 1 is HP, 2 ATT, 3 DEF, 4 attack speed, 5 critical
			// and 6 evasion, all taken from the assist record.
			assist.arrTotalCombatStats[2] = P3GlobalDatas.currAssist.iHeroATT;
			assist.arrTotalCombatStats[3] = P3GlobalDatas.currAssist.iHeroDEF;
			assist.arrTotalCombatStats[4] = P3GlobalDatas.currAssist.iHeroATTSPEED;
			assist.arrTotalCombatStats[5] = P3GlobalDatas.currAssist.iHeroCRI;
			assist.arrTotalCombatStats[6] = P3GlobalDatas.currAssist.iHeroEVD;
			assist.arrTotalCombatStats[1] = P3GlobalDatas.currAssist.iHeroHP;
			
			// User skill bonuses are applied after the record's base stats, so they adjust those
			// values instead of being overwritten by them.
			m_UserSkill.UpdateUserSkillStat(ref assist, (int)assist.tiCharacter.element_type);
			
			assist.UpdateState_ForBattle();
			battlebase.InitHP();
			
			// The assist joins the live assist list and slot 1. Its bone renderer is disabled, so
			// it stays hidden until called into the party.
			m_AssistLiveList.Add(battlebase);
			m_arryAssistes[friend_index] = battlebase;
			m_arryAssistes[friend_index]._Bone.enabled = false;
		}
		else
		{
			m_arryAssistes[friend_index] = null;
		}


		
		// 캐릭터 스탯에 속성 보정치가 있을 수 도 있으니 재계산해준다.
		if ((bool)m_arryAssistes[friend_index])
		{
			// Uses slot 1 for the element lookup. In super boss scenes this compares the assist
			// against the enemy in slot 1.
			updateTotalRateForCreate(m_arryAssistes[friend_index], friend_index);
		}


        UpdateFormation(true, false, false, null);

    }

	/// <summary>
	/// Queues three actions in order: CALL_FRIEND, a 0.7-second delay, then CALL_FRIEND_END. The
	/// first and last share one SingleAction built for the incoming character.
	/// </summary>
	void FriendAction(NewBattleBase battlebase)
	{
		SingleAction CreateAction = new SingleAction();
		CreateAction.InitSingAction( battlebase );
		
		ActionController.MakeAction(eBattleActionType.CALL_FRIEND, CreateAction);
		ActionController.MakeAction(eBattleActionType.DELAY, new SimpleActionDelayInfo(battlebase.BattleAction, 0.7f));
		ActionController.MakeAction(eBattleActionType.CALL_FRIEND_END, CreateAction);
	}

	/// <summary>
	/// Swaps the first live assist into the party slot friend_slot. A friend_slot of -1 means no
	/// slot was chosen: on_help_end is cleared and nothing else happens.
	/// </summary>
	void ChangeCharacter()
	{
        if (friend_slot == -1)
        {
            on_help_end = false;            
            return;
        }

        // With no assist left in the live list, the call returns before the assist is used or
        // assist_count changes.
        if (m_AssistLiveList.Count <= 0)
			return;

        AddTestLog(BattleTestLogMgr.TestLogType.LOG_USE_ASSIST);

        // The use is recorded and assist_count is decremented before any swap work, so these
        // happen once per successful call.
        P3GlobalDatas.currAssist.ProcUse();

        assist_count--;
        // changeindex + 1 always equals friend_slot. For friend_slot 3, changeindex is 2 and
        // m_arryChars[3] is replaced. changeindex 0 means the leader slot.
        int changeindex = (friend_slot - 1);
        NewBattleBase AssistObject		= m_AssistLiveList[0];
        AssistObject.iBattleSlotIndex	= changeindex + 1;

        P3Character AssistCharacter		= (P3Character)AssistObject._P3Base;
		// The battle character takes the hero serial from the assist record.
		AssistCharacter.iSN				= P3GlobalDatas.currAssist.iHeroSN;
		
		Debug.Log( "battlebase.UserType " + AssistObject.UserType);
        Vector3 outposition = AssistObject.transform.localPosition;
		
        //@@:: 이 라인이 핵심
        if (m_arryChars[changeindex + 1] != null)
            m_arryChars[changeindex + 1].transform.localPosition = outposition;

		// The incoming character takes the front/back formation flag of the slot's previous
		// occupant. An empty slot puts it in the back.
		if (m_arryChars[changeindex + 1] != null)
		{
			AssistObject.IsFormationFront = m_arryChars[changeindex + 1].IsFormationFront;
			AssistObject.IsFormationBackUpForSkill = AssistObject.IsFormationFront;
		}
		else
		{
			AssistObject.IsFormationFront = false;
			AssistObject.IsFormationBackUpForSkill = false;
		}

		// The outgoing character is kept so it can take the assist's place at index 0 of
		// m_AssistLiveList, completing the two-way swap.
		NewBattleBase outbattlebase = m_arryChars[changeindex + 1];

        // ChangeList replaces the outgoing character in each list by reference. If it is not
        // present, for example because the slot was empty, the assist is appended instead.
        ChangeList(m_CharsList, m_arryChars[changeindex + 1], AssistObject);
        ChangeList(m_CharsLiveList, m_arryChars[changeindex + 1], AssistObject);

        m_arryChars[changeindex + 1] = AssistObject;
        m_AssistLiveList[0] = outbattlebase;

		// Turns are advanced until the action point passes the mode's threshold: above 100 in the
		// new attack-speed mode, above 1000 otherwise. A character entering at 40 in new mode
		// keeps calling NewUpdateTurn until it exceeds 100.
		if (P3GlobalDatas.bNewAttackSpeedMode)
		{
			while (AssistObject.curActionPoint <= 100.0f)
			{
				AssistObject.NewUpdateTurn();
			}
		}
		else
		{
			while (AssistObject.curActionPoint <= 1000.0f)
			{
				AssistObject.UpdateTurn();
			}
		}

		// 지형 및 인스턴스 속성 보정
		updateTotalRateForCreate(AssistObject, 1);
		// updateTotalRateForCreate resets the rate without the map instance buff, so the buff is
		// added here and the result is floored at 0. For example, 1.2 with a buff of -0.5 gives
		// 0.7, and with -1.5 it gives 0.
		AssistObject.ElementStatRate += map_instance_buff;
		if (AssistObject.ElementStatRate < 0)
			AssistObject.ElementStatRate = 0.0f;


        // Only a swap into slot 1 changes the puzzle leader.
        if (changeindex == 0)
        {
			P3GlobalBattleDatas._puzzlelogic.ChangeLeader(AssistObject);
        }
		//아이템 사용하고 Action 보여줌
        FriendAction(AssistObject);
        // Skills, element data, element blocks and the bottom UI are rebuilt after the swap, so
        // each reads the new party in m_arryChars.
        PlayerInitSkill();
		InitSkillElement();



        P3GlobalBattleDatas._puzzlelogic.UpdateElementBlock();

		UpdateBottomMgr();

        uiBattleBottomMgr.OpenBattle(true);

	}

    /// <summary>
    /// After ChangeCharacter, the first assist entry is the character that just left the party, so
    /// that character speaks the DROP_FRIEND line.
    /// </summary>
    public void AssistIntoTalk()
    {
        if( m_AssistLiveList[0] != null)
            TalkMgr.Talk(m_AssistLiveList[0], eBattleActionState.DROP_FRIEND, null);
    }

    /// <summary>
    /// Finds target by linear search and replaces the first match with source. If there is no
    /// match, it appends source. It returns whether a match was found.
    /// </summary>
    bool ChangeList(List<NewBattleBase> list, NewBattleBase target, NewBattleBase source)
    {
        bool find = false;
        int i = 0;
        for (; i < list.Count; i++)
        {
            if (list[i] == target)
            {
                find = true;
                break;
            }
        }
        if (!find)
        {
            list.Add(source);
        }
        else
        {
            list[i] = source;
        }
        return find;
    }

	/// <summary>
	/// Builds the party in three passes. The first creates the slot objects, the second sets
	/// element rates and formation flags, and the third sums team stats after formation bonuses.
	/// Element rates for super boss scenes read m_arryEnemys, so enemies need to exist by then or
	/// the rate stays 1.0.
	/// </summary>
	public void CreateCharacter()
	{
		int tmpAtt1 = 0, tmpDef1 = 0, tmpHp1 = 0;
		
		// Two death effect instances are added to the memory pool before any character is built.
		MemoryPool.instance.AddObject("fx_new/death_0", MemoryPool.instance.transform);
		MemoryPool.instance.AddObject("fx_new/death_0", MemoryPool.instance.transform);

		// The party effect name list is cleared so that each member's skill effects below are
		// registered fresh.
		MemoryPool.instance.ClearPartyEffectNameList();

        // Party slots run from 1 to 4. A slot with no member character is stored as null.
        for (int i = 1; i <= 4; ++i)
        {
			P3Character c = P3GameMgr.Instance.GetMemberCharacter(i);
			
			if (c != null)
			{
                c.ResetResultAniFlag();
				GameObject product = CreateCharacerObject(i, c);
                Debug.LogWarning("UpdateUserSkillStat name =" + c.tiCharacter.resource_name);
                // User skill stats are applied before CreateCharacterData, so InitState sees the
                // adjusted character.
                m_UserSkill.UpdateUserSkillStat(ref c, (int)c.tiCharacter.element_type);

				NewBattleBase battlebase = CreateCharacterData(i, product, c, eUserType.Player);
				battlebase.UserType			= eUserType.Player;
				battlebase.PlayerType		= ePlayerType.Character;
				battlebase.AniObjType		= eAniObjType.Character;
				m_CharsList.Add(battlebase);
				m_CharsLiveList.Add(battlebase);
                CharLiveCount++;
				m_arryChars[i] = battlebase;

				battlebase.BoxCollider.enabled = true;

				// Each character is created disabled.
				battlebase.EnableObject(false);
				
				// 효과음 및 이펙트 Preload 정보
				// ani_name?은 스킬 애니메이션 이벤트 size에 등록된 이름으로 결정
				string skill_ani_name_1 = string.Empty;
				string skill_ani_name_2 = string.Empty;
				// A positive skill animation number is formatted to two digits, so 3 becomes
				// "skill_03". A value of 0 or below leaves the name empty.
				if (0 < c.tiCharacter.default_skill_ani)
				{
					if (0 < c.tiCharacter.default_skill_ani)
					{
						skill_ani_name_1 = string.Format("skill_{0:D02}", c.tiCharacter.default_skill_ani);
					}
					else
					{
						skill_ani_name_1 = string.Format("skill_{0:D02}", 2);
					}
				}
				if (0 < c.tiCharacter.default_skill2_ani)
				{
					if (0 < c.tiCharacter.default_skill2_ani)
					{
						skill_ani_name_2 = string.Format("skill_{0:D02}", c.tiCharacter.default_skill2_ani);
					}
					else
					{
						skill_ani_name_2 = string.Format("skill_{0:D02}", 2);
					}
				}
				
				// Effects and sounds are preloaded under the battle object's name, which is the
				// resource name without "(Clone)".
				AnimTriggerMgr.Instance.MakeEffectMemoryPool(battlebase.gameObject.name, skill_ani_name_1, skill_ani_name_2);
				AnimTriggerMgr.Instance.MakePreLoadSound(battlebase.gameObject.name, skill_ani_name_1, skill_ani_name_2);
			}
			else
			{
				m_arryChars[i] = null;
			}
        }

        for (int i = 1; i <= 4; ++i)
        {
			// 캐릭터 스탯에 속성 보정치가 있을 수 도 있으니 재계산해준다.
            if ( m_arryChars[ i ] )
            {
				updateTotalRateForCreate(m_arryChars[i], i);

				// Only these scene types copy front/back flags from the current party's Formation.
				// Other scenes keep the flags set during creation.
				if ((P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eDungeon)
					||(P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.EventRandomGiantBoss)
					||(P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.EventSummonGiantBoss)
					||(P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.EventNpcBuy)
					||(P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.EventNpcPresent)
					||(P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eSuperBoss) )
				{
					m_arryChars[i].IsFormationFront = P3GameMgr.Instance.partyListMgr.currentPartyMgr.Formation[i];
					m_arryChars[i].IsFormationBackUpForSkill = m_arryChars[i].IsFormationFront;
				}
            }
        }

        // Formation and its bonus are applied before UpdateState_ForBattle, so the summed totals
        // include them.
        UpdateFormation(true, false, false, null);

		FormationBonus();

        for (int i = 1; i <= 4; ++i)
        {
            if (m_arryChars[i] != null)
            {
                NewBattleCharacter charactor = (NewBattleCharacter)m_arryChars[i];
				charactor._P3Base.UpdateState_ForBattle();

                // Each member's stat is cast to int before summing, so fractions are dropped per
                // member. For example, 100.6 plus 200.7 gives 300.
                tmpAtt1 += (int)charactor._P3Base.arrTotalInstanceCombatStats[ (int)eCombatStats.ATTACK ];
                tmpDef1 += (int)charactor._P3Base.arrTotalInstanceCombatStats[ (int)eCombatStats.DEFENSE ];
                tmpHp1 += (int)charactor._P3Base.arrTotalInstanceCombatStats[ (int)eCombatStats.HP ];
            }
        }

        P3GlobalBattleDatas._puzzlelogic.team_att = tmpAtt1;
        P3GlobalBattleDatas._puzzlelogic.team_def = tmpDef1;
        P3GlobalBattleDatas._puzzlelogic.team_hp = tmpHp1;

        uiBattleBottomMgr.Init();
	}

    /// <summary>
    /// Recomputes the team totals the same way as the last pass of CreateCharacter, but without
    /// applying FormationBonus again. It is used after swaps and resets.
    /// </summary>
    void InitBottomInfo()
    {
        int tmpAtt1 = 0, tmpDef1 = 0, tmpHp1 = 0;
        UpdateFormation(true, false, false, null);
        for (int i = 1; i <= 4; ++i)
        {
            if (m_arryChars[i] != null)
            {
                NewBattleCharacter charactor = (NewBattleCharacter)m_arryChars[i];
                charactor._P3Base.UpdateState_ForBattle();

                tmpAtt1 += (int)charactor._P3Base.arrTotalInstanceCombatStats[(int)eCombatStats.ATTACK];
                tmpDef1 += (int)charactor._P3Base.arrTotalInstanceCombatStats[(int)eCombatStats.DEFENSE];
                tmpHp1 += (int)charactor._P3Base.arrTotalInstanceCombatStats[(int)eCombatStats.HP];
            }
        }
        P3GlobalBattleDatas._puzzlelogic.team_att = tmpAtt1;
        P3GlobalBattleDatas._puzzlelogic.team_def = tmpDef1;
        P3GlobalBattleDatas._puzzlelogic.team_hp = tmpHp1;
    }

    void UpdateBottomMgr()
    {
        // Runs only when a friend slot is set. It refreshes the totals and the bottom UI for that
        // slot, then queues an HP display action for the character now in it.
        if (friend_slot != -1)
        {
            // Bug #79728
            // 스킬 미리 보기가 깨지는 문제. 
            InitBottomInfo();
            uiBattleBottomMgr.InitForBattle(friend_slot);
			//공에보 애니메이션만 나오도록 처리(배틀 스탯값은 나오지 않는다.)
			SingleAction actionUpdateHpOn	= new SingleAction();
			actionUpdateHpOn.InitSingAction(m_arryChars[friend_slot]);
			ActionController.MakeAction(eBattleActionType.HP_ON_ACTION, actionUpdateHpOn);
        }
    }

    /// <summary>
    /// Recomputes the team totals, then fully reinitialises the bottom UI instead of opening it for
    /// a friend slot.
    /// </summary>
    void ResetBottomMgr()
    {
        InitBottomInfo();
        uiBattleBottomMgr.Init();
    }

	/// <summary>
	/// 캐릭터 오브젝트 생성 이후 캐릭터의 Element Rate 를 갱신 해준다.
	/// </summary>
	/// <param name='battlebase'>
	/// Battlebase.
	/// </param>
	void updateTotalRateForCreate(NewBattleBase battlebase, int slotIndex)
	{
		// Starts from 1.0. Dungeon and event scenes compare against the dungeon element and add
		// map_foot_debuff, floored at 0. For example, 1.25 with a debuff of -0.3 gives 0.95.
		battlebase.ElementStatRate = 1.0f;
		float value = 1.0f;

		switch (P3GlobalDatas.BattleSceneType)
		{
			case BattleSceneDefine.cSceneType.eDungeon:
			case BattleSceneDefine.cSceneType.EventRandomGiantBoss:
			case BattleSceneDefine.cSceneType.EventSummonGiantBoss:
			case BattleSceneDefine.cSceneType.EventNpcBuy:
			case BattleSceneDefine.cSceneType.EventNpcPresent:
				//던전(플레이어와 주변 지형의 상성)
				value = NewBattleManager.Instance.Element_rate((int)battlebase.ElementType, P3GlobalBattleDatas._puzzlelogic.DungeonElement);
				value += map_foot_debuff;
				if (value < 0)
					value = 0.0f;
				break;
			// Super boss scenes compare against the enemy in the same slot index. With no enemy
			// there, the value stays 1.0.
			case BattleSceneDefine.cSceneType.eSuperBoss:
				// 슈퍼 보스
				if ( m_arryEnemys[ slotIndex ] )
				{
					value = NewBattleManager.Instance.Element_rate((int)battlebase.ElementType, (int)m_arryEnemys[ slotIndex ].ElementType);
				}
				break;
			// PvP, giant boss and wave scenes use the map element. Any scene type not listed keeps
			// 1.0.
			case BattleSceneDefine.cSceneType.ePVP:
			case BattleSceneDefine.cSceneType.eGiantBoss:
			case BattleSceneDefine.cSceneType.eWave:
				// PvP, 한계 돌파
				value = NewBattleManager.Instance.Element_rate((int)battlebase.ElementType, PvPMapElementType);
				break;
		}

		battlebase.ElementStatRate = value;
	}

	/// <summary>
	/// Adds value to each party member's rate, floored at 0. It also accumulates value into the
	/// instance buff or the foot debuff, which later creation and swaps reapply.
	/// </summary>
	public void UpdatePartyAllElementRate(float value, bool is_foot = false)
	{
		// 아군 캐릭터 속성 보정
		for (int i = 1; i <= 4; i++)
		{
			if (m_arryChars[i] != null)
			{
				NewBattleCharacter charactor = (NewBattleCharacter)m_arryChars[i];

				// Because of the floor at 0, adding -0.5 to 0.2 gives 0, and a later +0.5 then
				// gives 0.5, not 0.7.
				charactor.ElementStatRate += value;
				if (charactor.ElementStatRate < 0)
					charactor.ElementStatRate = 0.0f;
				Debug.Log(string.Format("UpdatePartyAllElementRate name{0} ElementStatRate{1}", charactor.name, (float)charactor.ElementStatRate));
			}
		}

		if (is_foot == false)
		{
			map_instance_buff += value;
		}
		else
		{
			map_foot_debuff += value;
		}

		// The bottom UI total rate is refreshed once, after every member is updated.
		uiBattleBottomMgr.UpdateTotalRate();
	}

	// 아군 캐릭터 HP 보정 (지형 보너스 등)
	public void UpdatePartyAllTotalHP(float value)
	{
		for (int i = 1; i <= 4; i++)
		{
			if (m_arryChars[i] != null)
			{
				NewBattleCharacter charactor = (NewBattleCharacter)m_arryChars[i];
				
				// HP drops by maxhp times value, with no clamping here. A value of 0.1 on a maxhp
				// of 5000 removes 500, and a negative value raises hp.
				charactor.hp -= charactor.maxhp * value;
			}
		}
	}

	/// <summary>
	/// Builds an enemy model in the same way as a party model, but under the enemy root with enemy
	/// positioning.
	/// </summary>
	GameObject CreateCharacerObject_Enemy(int index, P3Character Char)
	{

		GameObject product = CreateEnemyRoot(index);
		GameObject prefabsobj = Util.AddPrefabsObject("Animations/Animator", product.transform);
		GameObject obj = Util.AddCharacterObject(Char, prefabsobj.transform, true, null, true);
		product.name = obj.name.Replace("(Clone)", string.Empty);
		InitUserEnemyPosition(obj);

		return product;
	}

	GameObject CreateCharacerObject(int index, P3Character Char)
	{

		GameObject product = CreateCharRoot(index);
		GameObject prefabsobj = Util.AddPrefabsObject("Animations/Animator", product.transform);
		GameObject obj = Util.AddCharacterObject(Char, prefabsobj.transform, true, null, true);
		product.name = obj.name.Replace("(Clone)", string.Empty);
		InitUserPlayerPosition(obj);

        // The speed of the move_01 clip is set to 2 for every party model built here.
        if (obj != null) {
			// 캐릭터 무브 애니메이션 데이터가 1씩 들어오고 있어서 강제로 속도를 2로 넣어줌 
			obj.GetComponent<SmoothMoves.BoneAnimation>()["move_01"].speed = 2.0f;
		}
		
		return product;
	}

    /// <summary>
    /// Adds and initialises the battle component. InitState uses Char, and the order value comes
    /// from arrayOrderValues[index]. The shadow is created last.
    /// </summary>
    NewBattleBase CreateCharacterData(int index, GameObject root, P3Character Char, eUserType UserType)
	{
		NewBattleCharacter battlebase = root.AddComponent<NewBattleCharacter>();
		battlebase._Animator = root.transform.Find("Animator(Clone)").GetComponent<Animator>();
		battlebase.PlayerType = ePlayerType.Character;
		battlebase.UserType = UserType;
		battlebase.AniObjType = eAniObjType.Character;
		battlebase.Init_IndexDatas( index, arrayOrderValues[ index ] );
		battlebase.InitState(Char);
		battlebase.goShadow = CreateShadowObject(root);
		return battlebase;
	}

	/// <summary>
	/// Blocks the table render position update 타일이 움직임으로 인해서 
	/// 이 메소드는 블럭이 사라진 이후 위치에 몬스터가 없는 위치 보정
	/// 위치가 정확하게 보정되어져 있다면 현재 정책에서는 상관 없음 
	/// </summary>
	public NewBattleBase CreateMonsterForTile(ref BlockInterface Block)
	{
		// Places a monster on a puzzle tile. It uses a level from the puzzle logic's random mob
		// level and the tile index, parents the monster under the tile's standing-monster object
		// with a reset transform, and resizes it for that tile.
		sTile outTile = Block.tileinfo;

		int lv = P3GlobalBattleDatas._puzzlelogic.RandMobLevel;
		NewBattleBase battlebase = NewBattleManager.Instance.CreateMonster(1, outTile.index, lv);
		BattleMonster battlemonster = ((BattleMonster)(battlebase));
		Block.MobBattleBase = battlebase;

		battlebase.gameObject.transform.parent = Block.goStandingMonster.transform;
		battlebase.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		battlebase.gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);

		battlemonster.ResizeForTile(battlebase._Bone.transform, outTile.index);
		// Forces formation value 2 and hides the formation effect for tile monsters.
		battlebase.FormationValue = 2; //일단 공격을 가능하게...
		battlebase.HideFormationEffect();
		
		return battlebase;

	}
    /// <summary>
    /// 몬스터 생성
    /// </summary>
	public void CreateMonster(ref BlockInterface Block)
	{
		// 여기서 패킷 보내는 처리,
		int clickpos = Block.tileinfo.pos;

		// No monster is built here. The clicked tile position is stored globally and sent with the
		// start-battle packet.
		P3GlobalBattleDatas.clicktilepos = clickpos;

		P3GlobalBattleDatas._puzzlelogic.SendPacketStartBattle(clickpos);
	}

	void GetWaveRewardOneBattle( int wave_index )
	{
        // A reward box is added only when the chest list is empty, so repeated calls add nothing
        // while a chest exists. The box has type 3 and uses wave_index as its id.
        if( P3GameMgr.Instance.waveDungeonMgr.gainItems.GetChestList() .Count <= 0 )
        {
            P3GameMgr.Instance.waveDungeonMgr.gainItems.ClearChestList(); // 일단 보상박스 인덱스 1번으로 가정    
            P3BattleBoxReward reward = new P3BattleBoxReward();
            reward.iBoxType = 3;    // 던전내 보상박스
            reward.id = wave_index;
            P3GameMgr.Instance.waveDungeonMgr.gainItems.listBox.Add( reward );
            P3GameMgr.Instance.waveDungeonMgr.gainItems.AddChestList( reward.id );    // 웨이브던전은 일단 1번 리스트 하나로 사용
        }

        
 	}

    /// <summary>
    /// 웨이브 던전 몬스터들 넣어준다.
    /// </summary>
    public void CreateWaveMonsterForTest()
    {
        // Clears the enemy lists, then builds the four mobs from the wave dungeon table. Mob 1 to
        // mob 4 go into slots 1 to 4.
        m_EnemyList.Clear();
        m_EnemyLiveList.Clear();
        EnemyLiveCount = 0;
        for (int i = 0; i < 4; i++)
        {
            dralelor.Monster protomon = new dralelor.Monster();
            if( i == 0 )
            {
                protomon.code = P3GameMgr.Instance.waveDungeonMgr.tiWaveDungeon.mob1_index;
                protomon.level = P3GameMgr.Instance.waveDungeonMgr.tiWaveDungeon.mob1_level;
            }
            else if( i == 1 )
            {
                protomon.code = P3GameMgr.Instance.waveDungeonMgr.tiWaveDungeon.mob2_index;
                protomon.level = P3GameMgr.Instance.waveDungeonMgr.tiWaveDungeon.mob2_level;
            }
            else if( i == 2)
            {
                protomon.code = P3GameMgr.Instance.waveDungeonMgr.tiWaveDungeon.mob3_index;
                protomon.level = P3GameMgr.Instance.waveDungeonMgr.tiWaveDungeon.mob3_level;
            }
            else if( i == 3 )
            {
                protomon.code = P3GameMgr.Instance.waveDungeonMgr.tiWaveDungeon.mob4_index;
                protomon.level = P3GameMgr.Instance.waveDungeonMgr.tiWaveDungeon.mob4_level;
            }
            m_arryEnemys[i + 1] = CreateMonsterForServer(i + 1, protomon);

            // Character-type enemies get their bone rotation reset to zero.
            if (m_arryEnemys[i + 1].IsAniObjTypeChar())
            {
                m_arryEnemys[i + 1]._Bone.transform.localRotation = Quaternion.Euler(Vector3.zero);
            }
        }

        // The collection pass starts at slot 0 and adds any non-null entry there as well,
        // summoning each one.
        for (int i = 0; i <= 4; i++)
        {
            if (m_arryEnemys[i] != null)
            {
                m_EnemyList.Add(m_arryEnemys[i]);
                m_EnemyLiveList.Add(m_arryEnemys[i]);
                EnemyLiveCount++;
                SummonBattleActor(m_arryEnemys[i]);
            }
        }

        // The side background is created only when slot 1 holds an enemy and no background exists
        // yet.
        if (m_arryEnemys[1] != null && BattleBackGroundsData.GetBackGround() == null)
        {
            //#85167 좌우 배경을 넣어주셔요(.+")
            BattleBackGroundsData.CreateWaveBackGround();
        }

        Instance.UpdateFormationPoint();
        EnemyNewAutoSkillMgr.NewInitSkillPriority(false);

        //웨이브, 몬스터 서버 에러 처리용
        P3GlobalDatas.InitServerCriticalMgr();
        // The server random manager is seeded with 100 values, each from Util.GetRandom(20, 100).
        List<int> tmprand = new List<int>();
        for (int i = 0; i < 100; i++) {
            tmprand.Add(Util.GetRandom(20, 100));
        }
        P3GlobalDatas.cServerRandomMgr.InitData(tmprand);
    }
    /// <summary>
    /// Builds PvP-style enemies from the devil castle entries. Slots beyond the entry count are set
    /// to null, so two entries fill slots 1 and 2 and clear slots 3 and 4.
    /// </summary>
    public void CreateDevilCastleEnemyList()
    {
        int count = P3GameMgr.Instance.devilCastleMgr.EnemySimple.Count;
        for (int i = 0; i < 4; i++)
        {
            if (i >= count)
            {
                m_arryEnemys[i + 1] = null;
                continue;
            }

            dralelor.PvPMatchingSimple protochar = P3GameMgr.Instance.devilCastleMgr.EnemySimple[i];
            P3Character protocharactor = new P3Character();

			protocharactor.SetNewInfo(protochar.job_index, false);
			protocharactor.iSN = protochar.sn;
			protocharactor.iLevel = protochar.job_level;

			// The loop sets aSkill[1] from skill1 and aSkill[2] from skill2.
			for (int j = 1; j <= 2; j++)
			{
				switch (j)
				{
				case 1:
					protocharactor.aSkill[j].NProc_SetSkill(protocharactor, 1, protochar.skill1);	// 액티브 스킬
					break;
				case 2:
					protocharactor.aSkill[j].NProc_SetSkill(protocharactor, 2, protochar.skill2);	// 팀버프 스킬
					break;
				}
			}

			protocharactor.iEnchantLevel = protochar.enchant_level;

            if (protocharactor != null)
            {
                GameObject product = CreateCharacerObject_Enemy(i + 1, protocharactor);

                NewBattleBase battlebase = CreateCharacterData(i + 1, product, protocharactor, eUserType.Enemy);
                Debug.Log( "PvP Enemy Protocol Date : (" + battlebase.name + ")[HP:" + protochar.hp.ToString() + "/ATT:" + protochar.att.ToString() + "/DEF:" + protochar.def + "]");

                // 상대편 캐릭터는 서버에서 스탯값을 지정해준다.
                protocharactor.arrTotalCombatStats[(int)eCombatStats.ATTACK] = protochar.att;
                // Server stats are written after CreateCharacterData, replacing those set during
                // InitState. User skill bonuses come next, and InitHP runs only after
                // UpdateState_ForBattle.
                protocharactor.arrTotalCombatStats[(int)eCombatStats.DEFENSE] = protochar.def;
                protocharactor.arrTotalCombatStats[(int)eCombatStats.ATTACKSPEED] = protochar.attack_speed;
                protocharactor.arrTotalCombatStats[(int)eCombatStats.CRITICAL] = protochar.critical;
                protocharactor.arrTotalCombatStats[(int)eCombatStats.EVASION] = protochar.evade;
                protocharactor.arrTotalCombatStats[(int)eCombatStats.HP] = protochar.hp;

                // UserSkill 적용을 이후에 해주어야함
                m_EnemyUserSkill.UpdateUserSkillStat(ref protocharactor, (int)protocharactor.tiCharacter.element_type);

                protocharactor.UpdateState_ForBattle();
                battlebase.InitHP();

                Debug.Log("PvP Character Date : (" + battlebase.name + ")[HP:" + battlebase.Stat_HP + "/ATT:" + battlebase.Stat_Attack + "/DEF:" + battlebase.Stat_Defense + "]");

                // Rows other than FRONT or BACK leave the formation flags as CreateCharacterData
                // set them.
                if (protochar.formation == dralelor.ePartyFormation.FRONT)
                {
                    battlebase.IsFormationFront = true;
                    battlebase.IsFormationBackUpForSkill = true;
                }
                else if (protochar.formation == dralelor.ePartyFormation.BACK)
                {
                    battlebase.IsFormationFront = false;
                    battlebase.IsFormationBackUpForSkill = false;
                }

                m_EnemyList.Add(battlebase);
                m_EnemyLiveList.Add(battlebase);
                EnemyLiveCount++;
                m_arryEnemys[i + 1] = battlebase;
            }
            else
            {
                m_arryEnemys[i + 1] = null;
            }
        }

        // Formation points and enemy skill priority are set up once, after all slots are filled.
        UpdateFormationPoint();
        EnemyNewAutoSkillMgr.NewInitSkillPriority(false);
    }

    /// <summary>
	/// 웨이브(한계 돌파) 몬스터 정보를 세팅.
	/// </summary>
	public void CreateWaveMonsterList(List<dralelor.Monster> monsterlist)
    {
        // Clears slots 1 to 4, then places monster i in slot i + 1. A three-monster list fills
        // slots 1 to 3 and leaves slot 4 null.
        for (int i = 0; i < 4; ++i)
        {
            m_arryEnemys[i + 1] = null;
        }

        Instance.m_EnemyList.Clear();
        Instance.m_EnemyLiveList.Clear();
        EnemyLiveCount = 0;

        for (int i = 0; i < monsterlist.Count; i++)
        {
            dralelor.Monster monster = monsterlist[i];

            m_arryEnemys[i + 1] = CreateMonsterForServer(i + 1, monster );

            if (m_arryEnemys[i + 1].IsAniObjTypeChar())
            {
                m_arryEnemys[i + 1]._Bone.transform.localRotation = Quaternion.Euler(Vector3.zero);
            }
        }

        // Only slots 1 to 4 are collected into the enemy lists and summoned.
        for (int i = 1; i < 1 + 4; i++)
        {
			if (m_arryEnemys[i] != null)
            {
                m_EnemyList.Add(m_arryEnemys[i]);
                m_EnemyLiveList.Add(m_arryEnemys[i]);
                EnemyLiveCount++;

                SummonBattleActor(m_arryEnemys[i]);
			}
        }

        Instance.UpdateFormationPoint();
        EnemyNewAutoSkillMgr.NewInitSkillPriority(false);
    }
}
