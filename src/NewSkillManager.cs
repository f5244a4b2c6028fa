/*
 * Builds and runs skill effects for a battle unit and answers rule questions about skill effect
 * types. CreateSkill is the entry point: CreateSkillData picks a SkillUnit subclass for each skill
 * data, runs it and stores it in the user's m_SkillUnitList. It then optionally applies a chance
 * follow-up skill, queues a delay and a resist reset on every target, and counts quest progress.
 * The other public methods are predicates. Some classify an eSkillEffectType, some scan one unit's
 * active m_SkillList, and some scan a whole side's live list held by NewBattleManager.Instance.
 * None of them keep state between calls.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using P3FrontServerCommon;
using Debug = UnityEngine.Debug;

public class NewSkillManager
{
	// A skill's target and scope as the trigger data compares them with NewBattleBase.SkillTargetType
	// and SkillScopeType (values of eSkillTargetType and eSkillScopeType); a projectile skill hits the
	// whole side.
	public enum SkillTargetType
	{
		None = (int)eSkillTargetType._None,
		Enemy = (int)eSkillTargetType.Enemy,
		Ally = (int)eSkillTargetType.Ally,
		Self = (int)eSkillTargetType.Self,
	}

	public enum SkillScopeType
	{
		Single = (int)eSkillScopeType.Single,
		Projectile = (int)eSkillScopeType.All,
	}

	/// <summary>
	/// Set once by the static constructor. The public constructor can still make other instances,
	/// but Instance always returns this one.
	/// </summary>
	private static readonly NewSkillManager instance;

	public NewSkillManager() {
	}

	static NewSkillManager() {
		instance = new NewSkillManager();
	}

	public static NewSkillManager Instance {
		get {
			return instance;
		}
	}

	/// <summary>
	/// SkillSlotIndex is used to index both arrSkillDatas and arrSkillChanceDatas, and 1 and 2 are
	/// the values compared with tiSkill for quests. Zero or negative returns with nothing created
	/// or queued.
	/// </summary>
	public void CreateSkill(NewBattleBase skilluser, int SkillSlotIndex) {
		if (SkillSlotIndex <= 0)
		{
			return;
		}

		// The chance block below reads m_SkillUnitList[0] as the unit made here, so the list is
		// expected to be empty when CreateSkill starts.
		CreateSkillData(skilluser, skilluser._P3Base.arrSkillDatas[SkillSlotIndex]);

		// With a chance proc, the first skill's effect is pushed onto its targets now, before the
		// chance skill is built, so the second unit executes against targets that already carry
		// it.
		if( skilluser.IsSkillChance ) {
			for( int i = 0 ; i < skilluser.m_SkillUnitList[0].Targets.Count ; ++i ) {
				// CLEANS and NULLIFY both call ClearBuffEffect and differ only by its flag (false
				// for CLEANS, true for NULLIFY). Any other effect is added only to targets that
				// have an ADD_SKILL_DATA action pending.
				if( skilluser.m_SkillUnitList[0].SkillData.skillEffectType == eSkillEffectType.CLEANS ) {
					skilluser.m_SkillUnitList[0].Targets[i].ClearBuffEffect(false);
				} else if( skilluser.m_SkillUnitList[0].SkillData.skillEffectType == eSkillEffectType.NULLIFY ) {
					skilluser.m_SkillUnitList[0].Targets[i].ClearBuffEffect(true);
				} else if( skilluser.m_SkillUnitList[0].Targets[i].IsHaveOtherActionType( eBattleActionType.ADD_SKILL_DATA ) ) {
					skilluser.m_SkillUnitList[0].Targets[i].AddSkillEffectList(skilluser.m_SkillUnitList[0].SkillData);
				}
			
				// This runs for every effect type, cleanse or not, but still only for targets with
				// an ADD_SKILL_DATA action.
				if( skilluser.m_SkillUnitList[0].Targets[i].IsHaveOtherActionType( eBattleActionType.ADD_SKILL_DATA ) ) {
					skilluser.m_SkillUnitList[0].Targets[i].SetCombatStatsEffect(skilluser.m_SkillUnitList[0].SkillData);
				}
			}

			// The flag is true only while the chance data's unit is set up and executed, so skill
			// unit code can tell the two units apart. It is reset right after.
			skilluser.IsSkillChanceItem = true;
			CreateSkillData(skilluser, skilluser._P3Base.arrSkillChanceDatas[SkillSlotIndex]);
			skilluser.IsSkillChanceItem = false;
		}

		// Covers every unit now in the list, the chance unit included. Each target gets its data
		// rebuilt and then two queued actions in this order: a 0.5 delay, then the resist reset.
		for (int i = 0; i < skilluser.m_SkillUnitList.Count; ++i)
		{
			for (int j = 0; j < skilluser.m_SkillUnitList[i].Targets.Count; ++j)
			{
				skilluser.m_SkillUnitList[i].Targets[j].MakeData();
				SingleAction singleaction = new SingleAction();
				singleaction.InitSingAction(skilluser.m_SkillUnitList[i].Targets[j]);
				skilluser.m_SkillUnitList[i].Targets[j]._BattleAction.AddAction(eBattleActionState.DELAY_ACTION, new DelayAction(0.5f));
				skilluser.m_SkillUnitList[i].Targets[j]._BattleAction.AddAction(eBattleActionState.RESET_RESIST, singleaction);
			}
		}

		// The user's own data is rebuilt after all targets, once every unit has executed.
		skilluser.MakeData();

		// The quest check matches by skill index and not by slot number. Slot 1 is tested first,
		// so a skill equal to both tiSkill entries counts only for UseSkillSlot1.
		int SkillUseIndex = skilluser._P3Base.arrSkillDatas[SkillSlotIndex].skillindex;
		if( skilluser.tiSkill[1] != null && skilluser.tiSkill[1].index == SkillUseIndex ) {
			P3GlobalEventMgr.Instance.TryUpdateQuestProgress(eQuestReqType.UseSkillSlot1, 1, 1);
		} else if( skilluser.tiSkill[2] != null && skilluser.tiSkill[2].index == SkillUseIndex ) {
			P3GlobalEventMgr.Instance.TryUpdateQuestProgress(eQuestReqType.UseSkillSlot2, 1, 1);
		}
	}

	/// <summary>
	/// Every case, including default, assigns a unit. So each call adds exactly one executed unit
	/// to the user's list, and any effect type not named below (SLEEP or BLIND, for example)
	/// becomes a StateSkillUnit.
	/// </summary>
	void CreateSkillData(NewBattleBase _skillUser, sNewSkillData SkillData) {
		NewBattleBase skillUser = _skillUser;
		// User serial and side are stamped onto the data first, so the unit sees them in SetData.
		SkillData.SkillUserSn = skillUser.GetSN();
		SkillData.IsPlayer =  skillUser.IsPlayer();
		SkillUnit _SkillUnit = null;

		switch (SkillData.skillEffectType)
		{
			case eSkillEffectType.DAMAGE_INSTANCE:
			case eSkillEffectType.DEFENCE_SMASH:
			case eSkillEffectType.SKILLRATEUP_FROM_ENEMYBUFF:
			case eSkillEffectType.SKILLRATEUP_FROM_DEADPARTY:
			case eSkillEffectType.SKILLRATEUP_FROM_ENEMYDEBUFF:
				_SkillUnit = new SkillDamageUnit();
				break;
			case eSkillEffectType.HP_RECOVER__INSTANCE:
				_SkillUnit = new SkillHealUnit();
				break;
			case eSkillEffectType.VAMPIRE_INSTANCE:
				_SkillUnit = new SkillVampireInstanceUnit();
				break;
			case eSkillEffectType.COOLTIME_FAST:
			case eSkillEffectType.COOLTIME_SLOW:
				_SkillUnit = new CoolTimeSkillUnit();
				break;
			case eSkillEffectType.ATT_UP:
			case eSkillEffectType.ATT_DOWN:
			case eSkillEffectType.DEF_UP:
			case eSkillEffectType.DEF_DOWN:
			case eSkillEffectType.CRI_UP:
			case eSkillEffectType.CRI_DOWN:
			case eSkillEffectType.ACC_UP:
			case eSkillEffectType.ACC_DOWN:
			case eSkillEffectType.EVADE_UP:
			case eSkillEffectType.EVADE_DOWN:
			case eSkillEffectType.ATT_SPEED_UP:
			case eSkillEffectType.ATT_SPEED_DOWN:
				_SkillUnit = new CombatStatsSkillUnit();
				break;
			case eSkillEffectType.CLEANS:
			case eSkillEffectType.NULLIFY:
				_SkillUnit = new ClearSkillUnit();
				break;
			case eSkillEffectType.DAMAGE:
			case eSkillEffectType.HP_RECOVER:
				_SkillUnit = new TurnEventSkillUnit();
				break;
			case eSkillEffectType.ONE_TARGET:
				_SkillUnit = new OneTarget();
				break;
			case eSkillEffectType.FORMATION_REVERSE:
				_SkillUnit = new FormationReverse();
				break;
			
			case eSkillEffectType.HIDE:
				_SkillUnit = new HideSkillUnit();
				break;
			case eSkillEffectType.IMMUNE:
				_SkillUnit = new ImmunSkillUnit();
				break;
			case eSkillEffectType.BADSKILL_COPY:
				_SkillUnit = new BadSkillCopyUnit();
				break;
			case eSkillEffectType.BUFF_STEAL:
				_SkillUnit = new BuffStealUnit();
				break;
			
			default:
				_SkillUnit = new StateSkillUnit();
				break;
		}

		if (_SkillUnit != null)
		{
			// SetData must come before execute. The unit joins the list only after it has run.
			_SkillUnit.SetData(skillUser, SkillData);
			_SkillUnit.execute();
			skillUser.m_SkillUnitList.Add(_SkillUnit);
		}
		else
		{
			Debug.LogError(" _SkillUnit  null ");
		}
	}

	/// <summary>
	/// Looks at the caller's own side: player characters when IsPlayer is true, otherwise enemies.
	/// Returns true at the first live unit with a cleansable effect and false for an empty list.
	/// </summary>
	public bool IsCleansAvailable(bool IsPlayer)
	{
		if (IsPlayer)
		{
			for (int i = 0; i < NewBattleManager.Instance.m_CharsLiveList.Count; ++ i)
			{
				if (IsHaveBuffCleansAvailable(NewBattleManager.Instance.m_CharsLiveList[i]))
				{
					return true;
				}
			}
		}
		else
		{
			for (int i = 0; i < NewBattleManager.Instance.m_EnemyLiveList.Count; ++ i)
			{
				if (IsHaveBuffCleansAvailable(NewBattleManager.Instance.m_EnemyLiveList[i]))
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Returns true on a miss. The grade gap (user minus target) picks a hit chance from the table.
	/// A gap of zero or more uses entry 0, -1 to -4 use entries 1 to 4, and -5 or lower uses entry
	/// 5. Example: user grade 3 and target grade 6 give -3, so entry 3 is used.
	/// </summary>
	public bool IsMissMessRate(int SkillUserGrade, int SkillTargetGrade)
	{
		ObscuredInt GreadDiffValue = SkillUserGrade - SkillTargetGrade;
		ObscuredInt HitRate = 0;

		if ((int)GreadDiffValue < 0)
		{
			if ((int)GreadDiffValue == -1)
			{
				HitRate = P3Constant.aCCSKILL_HIT_CHANCE_BY_GRADEDIFF[1];
			}
			else if ((int)GreadDiffValue == -2)
			{
				HitRate = P3Constant.aCCSKILL_HIT_CHANCE_BY_GRADEDIFF[2];
			}
			else if ((int)GreadDiffValue == -3)
			{
				HitRate = P3Constant.aCCSKILL_HIT_CHANCE_BY_GRADEDIFF[3];
			}
			else if ((int)GreadDiffValue == -4)
			{
				HitRate = P3Constant.aCCSKILL_HIT_CHANCE_BY_GRADEDIFF[4];
			}
			else if ((int)GreadDiffValue <= -5)
			{
				HitRate = P3Constant.aCCSKILL_HIT_CHANCE_BY_GRADEDIFF[5];
			}
		}
		else
		{
			HitRate = P3Constant.aCCSKILL_HIT_CHANCE_BY_GRADEDIFF[0];
		}

		// The roll is 1 to 100 from the server random cursor. A roll equal to or below HitRate
		// hits, so with HitRate 70 a roll of 70 hits and 71 misses.
		int randValue = P3GlobalDatas.cServerRandomMgr.GetData(ServerRandomMgr.eCursorType.critical, 1, 100);
		if ((int)HitRate >= randValue)
		{
			return false;
		}
		else
		{
			return true;
		}
	}

	/// <summary>
	/// Exactly the types IsBossMobResistType lists: the mess states, the six stat downs,
	/// COOLTIME_SLOW, DAMAGE and ONE_TARGET. The first match ends the scan.
	/// </summary>
	public bool IsHaveBuffCleansAvailable(NewBattleBase battlebase)
	{
		eSkillEffectType effectType = eSkillEffectType._None;
		for (int i = 0; i < battlebase.m_SkillList.Count; ++ i)
		{
			effectType = battlebase.m_SkillList[i]._SkillData.skillEffectType;
			if (effectType == eSkillEffectType.SLEEP || effectType == eSkillEffectType.STURN || effectType == eSkillEffectType.FREEZE || effectType == eSkillEffectType.SILENCE || effectType == eSkillEffectType.BLIND || effectType == eSkillEffectType.ATT_DOWN || effectType == eSkillEffectType.DEF_DOWN || effectType == eSkillEffectType.CRI_DOWN || effectType == eSkillEffectType.ACC_DOWN || effectType == eSkillEffectType.EVADE_DOWN || effectType == eSkillEffectType.ATT_SPEED_DOWN || effectType == eSkillEffectType.COOLTIME_SLOW || effectType == eSkillEffectType.DAMAGE || effectType == eSkillEffectType.ONE_TARGET)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Unlike IsCleansAvailable, this looks at the opposing side: enemies when IsPlayer is true.
	/// </summary>
	public bool IsNullifyAvailableForSingle(bool IsPlayer)
	{
		if (IsPlayer)
		{
			for (int i = 0; i < NewBattleManager.Instance.m_EnemyLiveList.Count; ++ i)
			{
				if (IsHaveBuffNullifyAvailableForSingle(NewBattleManager.Instance.m_EnemyLiveList[i]))
				{
					return true;
				}
			}
		}
		else
		{
			for (int i = 0; i < NewBattleManager.Instance.m_CharsLiveList.Count; ++ i)
			{
				if (IsHaveBuffNullifyAvailableForSingle(NewBattleManager.Instance.m_CharsLiveList[i]))
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Counts opposing units that hold a nullifiable buff and returns true as soon as the count
	/// reaches CheckCount. The check runs only after an increment, so even a CheckCount of 0 needs
	/// one match. Example: CheckCount 2 with matches at units 0 and 3 returns true at unit 3.
	/// </summary>
	public bool IsNullifyAvailable(bool IsPlayer, int CheckCount)
	{
		int CurCount = 0;
		if (IsPlayer)
		{
			for (int i = 0; i < NewBattleManager.Instance.m_EnemyLiveList.Count; ++ i)
			{
				if (IsHaveBuffNullifyAvailable(NewBattleManager.Instance.m_EnemyLiveList[i]))
				{
					CurCount++;
					if (CurCount >= CheckCount)
					{
						return true;
					}
				}
			}
		}
		else
		{
			for (int i = 0; i < NewBattleManager.Instance.m_CharsLiveList.Count; ++ i)
			{
				if (IsHaveBuffNullifyAvailable(NewBattleManager.Instance.m_CharsLiveList[i]))
				{
					CurCount++;
					if (CurCount >= CheckCount)
					{
						return true;
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Same buff set as IsHaveBuffNullifyAvailable except that HIDE is absent here.
	/// </summary>
	public bool IsHaveBuffNullifyAvailableForSingle(NewBattleBase battlebase)
	{
		eSkillEffectType effectType = eSkillEffectType._None;
		for (int i = 0; i < battlebase.m_SkillList.Count; ++ i)
		{
			effectType = battlebase.m_SkillList[i]._SkillData.skillEffectType;
			if (effectType == eSkillEffectType.ATT_UP || effectType == eSkillEffectType.DEF_UP || effectType == eSkillEffectType.CRI_UP || effectType == eSkillEffectType.ACC_UP || effectType == eSkillEffectType.ATT_SPEED_UP || effectType == eSkillEffectType.EVADE_UP || effectType == eSkillEffectType.INVINCIBLE || effectType == eSkillEffectType.DAMAGE_REFLECT || effectType == eSkillEffectType.SHIELD || effectType == eSkillEffectType.AGGRO || effectType == eSkillEffectType.COOLTIME_FAST || effectType == eSkillEffectType.VAMPIRE)
			{
				return true;
			}
		}
		return false;
	}

	public bool IsHaveBuffNullifyAvailable(NewBattleBase battlebase)
	{
		eSkillEffectType effectType = eSkillEffectType._None;
		for (int i = 0; i < battlebase.m_SkillList.Count; ++ i)
		{
			effectType = battlebase.m_SkillList[i]._SkillData.skillEffectType;
			if (effectType == eSkillEffectType.ATT_UP || effectType == eSkillEffectType.DEF_UP || effectType == eSkillEffectType.CRI_UP || effectType == eSkillEffectType.ACC_UP || effectType == eSkillEffectType.ATT_SPEED_UP || effectType == eSkillEffectType.EVADE_UP || effectType == eSkillEffectType.INVINCIBLE || effectType == eSkillEffectType.DAMAGE_REFLECT || effectType == eSkillEffectType.SHIELD || effectType == eSkillEffectType.AGGRO || effectType == eSkillEffectType.COOLTIME_FAST || effectType == eSkillEffectType.VAMPIRE || effectType == eSkillEffectType.HIDE)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// The five mess states. IsSkillDamageActionEffect tests the same set.
	/// </summary>
	public bool IsMessType(eSkillEffectType skilleffect)
	{
		switch(skilleffect)
		{
			case eSkillEffectType.SLEEP : case eSkillEffectType.STURN : case eSkillEffectType.FREEZE : case eSkillEffectType.SILENCE :	
			case eSkillEffectType.BLIND : 
				return true;
		}

		return false;
	}

	/// <summary>
	/// Same set as IsHaveBuffCleansAvailable. IsResistSkill is this set plus FORMATION_REVERSE.
	/// </summary>
	public bool IsBossMobResistType(eSkillEffectType skilleffect)
	{
		switch(skilleffect)
		{
			case eSkillEffectType.DAMAGE : 
			case eSkillEffectType.ATT_DOWN : case eSkillEffectType.DEF_DOWN : case eSkillEffectType.CRI_DOWN :
			case eSkillEffectType.ACC_DOWN : case eSkillEffectType.EVADE_DOWN : case eSkillEffectType.ATT_SPEED_DOWN :
			case eSkillEffectType.SLEEP : case eSkillEffectType.STURN : case eSkillEffectType.FREEZE : case eSkillEffectType.SILENCE :
			case eSkillEffectType.BLIND : case eSkillEffectType.COOLTIME_SLOW : case eSkillEffectType.ONE_TARGET :
				return true;
		}
		return false;
	}

	/// <summary>
	/// Instant damage and drain types plus the five mess states.
	/// </summary>
	public bool IsHaveSkillDamage(eSkillEffectType skilleffect)
	{
		switch (skilleffect)
		{
			case eSkillEffectType.VAMPIRE_INSTANCE : 
			case eSkillEffectType.SLEEP : case eSkillEffectType.STURN : case eSkillEffectType.FREEZE : case eSkillEffectType.SILENCE :	case eSkillEffectType.BLIND :
			case eSkillEffectType.DEFENCE_SMASH : case eSkillEffectType.SKILLRATEUP_FROM_ENEMYBUFF : case eSkillEffectType.SKILLRATEUP_FROM_DEADPARTY :
			case eSkillEffectType.SKILLRATEUP_FROM_ENEMYDEBUFF : case eSkillEffectType.DAMAGE_INSTANCE :
				return true;
		}

		return false;
	}

	public bool IsSkillDamageActionEffect(eSkillEffectType skilleffect)
	{
		switch(skilleffect)
		{
			case eSkillEffectType.SLEEP : case eSkillEffectType.STURN : case eSkillEffectType.FREEZE : case eSkillEffectType.SILENCE : 
			case eSkillEffectType.BLIND : 
				return true;
		}

		return false;
	}

	/// <summary>
	/// Evading is blocked by STURN, SLEEP or FREEZE but not by SILENCE or BLIND. An empty list
	/// allows it.
	/// </summary>
	public bool IsEvadeAvailable(NewBattleBase battlebase)
	{
		eSkillEffectType effectType = eSkillEffectType._None;
		for (int i = 0; i < battlebase.m_SkillList.Count; ++ i)
		{
			effectType = battlebase.m_SkillList[i]._SkillData.skillEffectType;
			if (effectType == eSkillEffectType.STURN || effectType == eSkillEffectType.SLEEP || effectType == eSkillEffectType.FREEZE)
			{
				return false;
			}
		}
		return true;
	}

	public bool IsAttackMissState(NewBattleBase battlebase)
	{
		eSkillEffectType effectType = eSkillEffectType._None;
		for (int i = 0; i < battlebase.m_SkillList.Count; ++ i)
		{
			effectType = battlebase.m_SkillList[i]._SkillData.skillEffectType;
			if (effectType == eSkillEffectType.BLIND)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Matches IsAttackMissState, except that bBlindTestMode forces false before the unit is
	/// scanned.
	/// </summary>
	public bool IsSkillMissState(NewBattleBase battlebase)
	{
		if (P3GlobalDatas.bBlindTestMode)
		{
			return false;
		}
		else
		{
			eSkillEffectType effectType = eSkillEffectType._None;
			for (int i = 0; i < battlebase.m_SkillList.Count; ++ i)
			{
				effectType = battlebase.m_SkillList[i]._SkillData.skillEffectType;
				if (effectType == eSkillEffectType.BLIND)
				{
					return true;
				}
			}
			return false;
		}
	}

	/// <summary>
	/// True only when every live unit on the opposing side holds INVINCIBLE. The first unit without
	/// it resets the result to false and stops. An empty list stays false because RetValue starts
	/// false.
	/// </summary>
	public bool IsIgnoreSound(bool IsPlayer)
	{
		bool RetValue = false;
		if (IsPlayer)
		{
			for (int i = 0; i < NewBattleManager.Instance.m_EnemyLiveList.Count; ++ i)
			{
				if (NewBattleManager.Instance.m_EnemyLiveList[i].IshaveBuff(eSkillEffectType.INVINCIBLE))
				{
					RetValue = true;
				}
				else
				{
					RetValue = false;
					break;
				}
			}
		}
		else
		{
			for (int i = 0; i < NewBattleManager.Instance.m_CharsLiveList.Count; ++ i)
			{
				if (NewBattleManager.Instance.m_CharsLiveList[i].IshaveBuff(eSkillEffectType.INVINCIBLE))
				{
					RetValue = true;
				}
				else
				{
					RetValue = false;
					break;
				}
			}
		}
		return RetValue;
	}

	/// <summary>
	/// Needs an INVINCIBLE entry and a positive pre-calculated shield HP at the same time.
	/// INVINCIBLE alone does not count.
	/// </summary>
	public bool IsOnlyIgnoreDamage(NewBattleBase battlebase)
	{
		eSkillEffectType effectType = eSkillEffectType._None;
		for (int i = 0; i < battlebase.m_SkillList.Count; ++ i)
		{
			effectType = battlebase.m_SkillList[i]._SkillData.skillEffectType;
			if (effectType == eSkillEffectType.INVINCIBLE && (float)battlebase._PreCalShieldHP > 0)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Matches instant drain and heal, the five mess states, and the two turn-event types DAMAGE
	/// and HP_RECOVER.
	/// </summary>
	public bool IsSubtractAttackTurn(eSkillEffectType effectType)
	{
		switch (effectType)
		{
			case eSkillEffectType.VAMPIRE_INSTANCE : 
			case eSkillEffectType.SLEEP : case eSkillEffectType.STURN : case eSkillEffectType.FREEZE : case eSkillEffectType.SILENCE : case eSkillEffectType.BLIND :
			case eSkillEffectType.HP_RECOVER__INSTANCE : case eSkillEffectType.DAMAGE : case eSkillEffectType.HP_RECOVER :
				return true;
		}

		return false;
	}

	public bool IsIgnoreDeBuffState(NewBattleBase battlebase)
	{
		eSkillEffectType effectType = eSkillEffectType._None;
		for (int i = 0; i < battlebase.m_SkillList.Count; ++ i)
		{
			effectType = battlebase.m_SkillList[i]._SkillData.skillEffectType;
			if (effectType == eSkillEffectType.INVINCIBLE)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// SILENCE blocks skills here but not basic attacks in IsAttackActionAvailable. BLIND blocks
	/// neither.
	/// </summary>
	public bool IsSkillActionAvailable(NewBattleBase battlebase)
	{
		eSkillEffectType effectType = eSkillEffectType._None;
		for (int i = 0; i < battlebase.m_SkillList.Count; ++ i)
		{
			effectType = battlebase.m_SkillList[i]._SkillData.skillEffectType;
			switch ((effectType))
			{
				case eSkillEffectType.SLEEP :
				case eSkillEffectType.STURN :
				case eSkillEffectType.FREEZE :
				case eSkillEffectType.SILENCE :
					return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Same rule as the list-scanning overload, applied to a single effect type.
	/// </summary>
	public bool IsSkillActionAvailable(eSkillEffectType effectType)
	{
		switch(effectType)
		{
			case eSkillEffectType.SLEEP :
			case eSkillEffectType.STURN :
			case eSkillEffectType.FREEZE :
			case eSkillEffectType.SILENCE :
				return false;
		}
		return true;
	}

	public bool IsAttackActionAvailable(NewBattleBase battlebase)
	{
		eSkillEffectType effectType = eSkillEffectType._None;
		for (int i = 0; i < battlebase.m_SkillList.Count; ++ i)
		{
			effectType = battlebase.m_SkillList[i]._SkillData.skillEffectType;
			switch (effectType)
			{
				case eSkillEffectType.SLEEP :
				case eSkillEffectType.STURN :
				case eSkillEffectType.FREEZE :
					return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Starts true and turns false if any SLEEP, STURN or FREEZE entry has two or more effect
	/// turns. Example: one STURN with 1 turn gives true, with 2 turns gives false. The scan does
	/// not stop early, and an empty list gives true.
	/// </summary>
	public bool IsDebufLast(NewBattleBase battlebase)
	{
		bool RetValue = true;
		eSkillEffectType effectType = eSkillEffectType._None;
		for (int i = 0; i < battlebase.m_SkillList.Count; ++ i)
		{
			effectType = battlebase.m_SkillList[i]._SkillData.skillEffectType;
			switch (effectType)
			{
				case eSkillEffectType.SLEEP :
				case eSkillEffectType.STURN :
				case eSkillEffectType.FREEZE :
					if (battlebase.m_SkillList[i]._SkillData.iSkillEffectTurn >= 2)
					{
						RetValue = false;
					}
					continue;
			}
		}
		return RetValue;
	}

	/// <summary>
	/// FREEZE and SLEEP block targeting. STURN does not, unlike IsEvadeAvailable.
	/// </summary>
	public bool IsTargetingAvailable(NewBattleBase battlebase)
	{
		eSkillEffectType effectType = eSkillEffectType._None;
		for (int i = 0; i < battlebase.m_SkillList.Count; ++ i)
		{
			effectType = battlebase.m_SkillList[i]._SkillData.skillEffectType;
			if (effectType == eSkillEffectType.FREEZE || effectType == eSkillEffectType.SLEEP)
			{
				return false;
			}
		}
		return true;
	}

	public bool IsHaveVampireSkill(NewBattleBase battlebase)
	{
		eSkillEffectType effectType = eSkillEffectType._None;
		for (int i = 0; i < battlebase.m_SkillList.Count; ++ i)
		{
			effectType = battlebase.m_SkillList[i]._SkillData.skillEffectType;
			if (effectType == eSkillEffectType.VAMPIRE)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// SHIELD counts as well as DAMAGE_REFLECT. IsDamageReflectSkill uses the same pair for a
	/// single type.
	/// </summary>
	public bool IsHaveDamageReflectSkill(NewBattleBase battlebase)
	{
		eSkillEffectType effectType = eSkillEffectType._None;
		for (int i = 0; i < battlebase.m_SkillList.Count; ++ i)
		{
			effectType = battlebase.m_SkillList[i]._SkillData.skillEffectType;
			if (effectType == eSkillEffectType.SHIELD || effectType == eSkillEffectType.DAMAGE_REFLECT)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Only the six UP types return true. DOWN types and every other type return false, so false
	/// does not by itself mean a debuff.
	/// </summary>
	public bool IsSkillStateUP(eSkillEffectType Type)
	{
		switch (Type)
		{
			case eSkillEffectType.ATT_UP : case eSkillEffectType.DEF_UP : case eSkillEffectType.CRI_UP :
			case eSkillEffectType.ACC_UP : case eSkillEffectType.EVADE_UP : case eSkillEffectType.ATT_SPEED_UP :
				return true;

			case eSkillEffectType.ATT_DOWN : case eSkillEffectType.DEF_DOWN : case eSkillEffectType.CRI_DOWN :
			case eSkillEffectType.ACC_DOWN : case eSkillEffectType.EVADE_DOWN : case eSkillEffectType.ATT_SPEED_DOWN :
				return false;
		}
		return false;
	}

	public bool IsVampireSkill(eSkillEffectType Type)
	{
		if (Type == eSkillEffectType.VAMPIRE)
		{
			return true;
		}
		return false;
	}

	public bool IsDamageReflectSkill(eSkillEffectType Type)
	{
		switch (Type)
		{
			case eSkillEffectType.SHIELD : case eSkillEffectType.DAMAGE_REFLECT :
				return true;
		}
		return false;
	}

	/// <summary>
	/// Used when a skill is resisted. It also covers FORMATION_REVERSE, which the boss-mob set
	/// leaves out.
	/// </summary>
	public bool IsResistSkill(eSkillEffectType Type)
	{
		switch (Type)
		{
			case eSkillEffectType.DAMAGE : 
			case eSkillEffectType.ATT_DOWN : case eSkillEffectType.DEF_DOWN : case eSkillEffectType.CRI_DOWN : case eSkillEffectType.ACC_DOWN :
			case eSkillEffectType.EVADE_DOWN : case eSkillEffectType.ATT_SPEED_DOWN :
			case eSkillEffectType.SLEEP : case eSkillEffectType.STURN : case eSkillEffectType.FREEZE : case eSkillEffectType.SILENCE : case eSkillEffectType.BLIND :
			case eSkillEffectType.COOLTIME_SLOW :
			case eSkillEffectType.ONE_TARGET : case eSkillEffectType.FORMATION_REVERSE :
				return true;
		}
		return false;
	}

	/// <summary>
	/// Stealable buffs. Unlike IsBenefitSkill, this excludes IMMUNE.
	/// </summary>
	public bool IsStealSkill(eSkillEffectType Type)
	{
		switch (Type)
		{
			case eSkillEffectType.HP_RECOVER : case eSkillEffectType.ATT_UP : case eSkillEffectType.DEF_UP : case eSkillEffectType.CRI_UP : case eSkillEffectType.ACC_UP :
			case eSkillEffectType.EVADE_UP : case eSkillEffectType.ATT_SPEED_UP : case eSkillEffectType.INVINCIBLE : case eSkillEffectType.SHIELD :
			case eSkillEffectType.DAMAGE_REFLECT : case eSkillEffectType.AGGRO : case eSkillEffectType.VAMPIRE : case eSkillEffectType.COOLTIME_FAST :
			case eSkillEffectType.HIDE :
			case eSkillEffectType.BADSKILL_COPY :
				return true;
		}
		return false;
	}

	/// <summary>
	/// Types in neither explicit group, such as DAMAGE_INSTANCE, also fall to false.
	/// </summary>
	public bool IsBenefitSkill(eSkillEffectType Type)
	{
		switch (Type)
		{
			case eSkillEffectType.HP_RECOVER : case eSkillEffectType.ATT_UP : case eSkillEffectType.DEF_UP : case eSkillEffectType.CRI_UP : 
			case eSkillEffectType.ACC_UP : case eSkillEffectType.EVADE_UP : case eSkillEffectType.ATT_SPEED_UP : case eSkillEffectType.INVINCIBLE :
			case eSkillEffectType.SHIELD : case eSkillEffectType.DAMAGE_REFLECT : case eSkillEffectType.AGGRO : case eSkillEffectType.VAMPIRE : 
			case eSkillEffectType.COOLTIME_FAST : case eSkillEffectType.HIDE : case eSkillEffectType.IMMUNE :
			case eSkillEffectType.BADSKILL_COPY :
				return true;
			case eSkillEffectType.DAMAGE :
			case eSkillEffectType.ATT_DOWN : case eSkillEffectType.DEF_DOWN : case eSkillEffectType.CRI_DOWN : case eSkillEffectType.ACC_DOWN :
			case eSkillEffectType.EVADE_DOWN : case eSkillEffectType.ATT_SPEED_DOWN :
			case eSkillEffectType.SLEEP : case eSkillEffectType.STURN : case eSkillEffectType.FREEZE : case eSkillEffectType.SILENCE : case eSkillEffectType.BLIND :
			case eSkillEffectType.COOLTIME_SLOW :
			case eSkillEffectType.ONE_TARGET : case eSkillEffectType.FORMATION_REVERSE :
				return false;
		}
		return false;
	}

	/// <summary>
	/// These are the two types CreateSkillData builds a TurnEventSkillUnit for.
	/// </summary>
	public bool IsChangeStateType(eSkillEffectType skillEffectType)
	{
		switch (skillEffectType)
		{
			case eSkillEffectType.DAMAGE : 
			case eSkillEffectType.HP_RECOVER :
				return true;
		}
		return false;
	}

	/// <summary>
	/// The twelve types CreateSkillData builds a CombatStatsSkillUnit for.
	/// </summary>
	public bool IsCombatStat(eSkillEffectType skillEffectType)
	{
		switch (skillEffectType)
		{
			case eSkillEffectType.ATT_UP : case eSkillEffectType.ATT_DOWN : case eSkillEffectType.DEF_UP : case eSkillEffectType.DEF_DOWN : 
			case eSkillEffectType.CRI_UP : case eSkillEffectType.CRI_DOWN : case eSkillEffectType.ACC_UP : case eSkillEffectType.ACC_DOWN : 
			case eSkillEffectType.EVADE_UP : case eSkillEffectType.EVADE_DOWN : case eSkillEffectType.ATT_SPEED_UP : case eSkillEffectType.ATT_SPEED_DOWN :
				return true;
		}
		return false;
	}

	/// <summary>
	/// Each UP/DOWN pair shares one code, so the result names the stat and not the direction.
	/// Example: ATT_UP and ATT_DOWN both give 2. Non-stat types give 0.
	/// </summary>
	public int	GetTransCombatStat( eSkillEffectType SkillEffectType ) {
		switch( SkillEffectType ) {
			case eSkillEffectType.ATT_UP :
			case eSkillEffectType.ATT_DOWN :
				return 2;
			case eSkillEffectType.DEF_UP :
			case eSkillEffectType.DEF_DOWN :
				return 3;
			case eSkillEffectType.CRI_UP :
			case eSkillEffectType.CRI_DOWN :
				return 5;
			case eSkillEffectType.ATT_SPEED_UP :
			case eSkillEffectType.ATT_SPEED_DOWN :
				return 4;
			case eSkillEffectType.EVADE_UP :
			case eSkillEffectType.EVADE_DOWN :
				return 6;
			case eSkillEffectType.ACC_UP :
			case eSkillEffectType.ACC_DOWN :
				return 7;
		}
		return 0;
	}

	/// <summary>
	/// INVINCIBLE plus the mess states except BLIND.
	/// </summary>
	public bool IsSkillChangeAniType( eSkillEffectType SkillEffectType ) {
		switch( SkillEffectType ) {
		case eSkillEffectType.INVINCIBLE :
		case eSkillEffectType.SLEEP : 
		case eSkillEffectType.STURN : 
		case eSkillEffectType.FREEZE :
		case eSkillEffectType.SILENCE :
			return true;
		}
		return false;
	}
}
