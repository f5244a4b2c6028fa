/*
 * Turns the levels of owned skills into per-effect battle bonuses and answers percentage and
 * flat-value queries from battle code. MakeUserSkillData must run first: it reads the player or
 * enemy level list from the game manager, looks up each leveled skill's table row and writes up to
 * three effect slots into an 80-entry array. All the query methods read that same array through
 * GetValueForVariableType and add up the slots that apply to a given element, combat stat, skill
 * effect or scope. A few methods then apply the summed percentage to a stat or damage figure and
 * truncate it to a whole number.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class P3UserSkillForBattle
{
	/// <summary>
	/// Holds one entry per eUserSkillForBattle value, indexed by that enum cast to int.
	/// MakeUserSkillData writes it and GetValueForVariableType is the only reader, so every enum
	/// value used in a query must be below 80.
	/// </summary>
	sUserSkill[] arrUserSkill = new sUserSkill[80];
	
	#region Constructor and Destructor
	
    public P3UserSkillForBattle()
    {
    }
	
	#endregion

	#region Public functions

	/// <summary>
	/// IsPlayer picks the source list. Only the enemy path resets all 80 slots first, so on the
	/// player path slots written by an earlier call stay as they were unless a current skill writes
	/// them again.
	/// </summary>
	public void MakeUserSkillData(bool IsPlayer)
	{
		P3TIUserSkill aTableData = null;
		
		// Must match the length of arrUserSkill. It bounds the reset loop and the slot indices
		// accepted from table rows.
		int iUserSkillIDMax = 80;
        int iUserSkillCount = 0;
        if (IsPlayer == true)
        {
            iUserSkillCount = P3GameMgr.Instance.userSkillMgr.listUserSkillLevel.Count;
        }
        else
        {
            for (int i = 0; i < iUserSkillIDMax; i++)
            {
                arrUserSkill[i].Init(0.0f, 0.0f, 0);
            }

            iUserSkillCount = P3GameMgr.Instance.userSkillMgr.listEnemyUserSkillLevel.Count;
        }

        int iSkillLevel = 0;

        // Index i is used both as a position in the level list and as the table ID, so entry 0 of
        // the list is never read. A list of count 1 or less writes nothing.
        for (int i = 1; i < iUserSkillCount; ++i)
        {
            if (IsPlayer == true)
            {
                iSkillLevel = P3GameMgr.Instance.userSkillMgr.listUserSkillLevel[i];
            }
            else
            {
                iSkillLevel = P3GameMgr.Instance.userSkillMgr.listEnemyUserSkillLevel[i];
            }

            // Skills with level 0 or below are not owned and contribute no slots.
            if (iSkillLevel <= 0)
                continue;

			// Each table row can name up to three effect slots, given by type1 to type3, each with
			// its own rate and value.
			aTableData = (P3TIUserSkill)P3TableMgr.Instance.GetData(eTableType.UserSkill, i);

            // Slot 0 and any type of 80 or more are skipped, so a row with type1 = 0 fills nothing
            // for that entry. If two rows name the same slot, the later one (higher ID) calls Init
            // on it again.
            if ((int)aTableData.type1 > 0 && (int)aTableData.type1 < iUserSkillIDMax)
			{
                arrUserSkill[(int)aTableData.type1].Init((float)aTableData.rate1, (int)aTableData.value1, iSkillLevel);
			}
            if ((int)aTableData.type2 > 0 && (int)aTableData.type2 < iUserSkillIDMax)
			{
                arrUserSkill[(int)aTableData.type2].Init((float)aTableData.rate2, (int)aTableData.value2, iSkillLevel);
			}
            if ((int)aTableData.type3 > 0 && (int)aTableData.type3 < iUserSkillIDMax)
			{
                arrUserSkill[(int)aTableData.type3].Init((float)aTableData.rate3, (int)aTableData.value3, iSkillLevel);
            }
		}
	}

	/// <summary>
	/// Runs over combat stat types 1 to 7 by their int value. For each one it reads the character's
	/// current total and stores the bonus worked out from this object's slots with
	/// SetUserSkillStat. The Defense rate is also kept on the character as fUserSkillDefUPRate.
	/// </summary>
	public void UpdateUserSkillStat(ref P3Character _P3Char, int element)
	{
		// 스킬로 증가된 스텟이기 때문에 증감 연산을 하지 않고 바로 적용한다.
        int	iResult = 0;
		for(int i=1; i<8; ++i)
		{
			float fStat_ForCalc = _P3Char.GetCurrentTotalCombatStat((eCombatStatType)i);

			//= 120412 방어 상승 보정 추가 =
			if( i == (int)eCombatStatType.Defense )
			{
				_P3Char.fUserSkillDefUPRate = GetUserSkillRateForCombatStat(fStat_ForCalc, (eElement)element, (eCombatStatType)i);
			}

            // The bonus is a truncated percentage of the current total. For example, a total of
            // 1000 with a summed rate of 15 gives 150.
            iResult = (int)GetUserSkillValueForCombatStat(fStat_ForCalc, (eElement)element, (eCombatStatType)i);
			if(iResult > 0)
				Debug.LogWarning(string.Format("combatstat = {0} userSkillStat = {1} ele = {2} statType = {3} ", fStat_ForCalc, iResult, (eElement)element, (eCombatStatType)i));

			_P3Char.SetUserSkillStat((eCombatStatType)i, iResult);
		}
	}

	// 일반 공격력 증가 스킬
	public float GetUserSkillforDamageUP(float fDamage)
	{
		float fTotalDamage = 0.0f;
		float fUserSkillRate = 0.0f;

		// The slot's rate is read as a percent. Multiplying by (1 + rate/100) and truncating turns
		// 90 damage with a rate of 10 into 99.
		fUserSkillRate = GetValueForVariableType(eUserSkillForBattle.NORMAL_DAMAGE_UP, eSkillVariablesType.Rate);

		fTotalDamage = System.Convert.ToInt32(System.Math.Truncate( fDamage * (1.0f + fUserSkillRate / 100.0f)));

		return fTotalDamage;
	}

	// 일반 공격력 감소 스킬
	public float GetUserSkillforDamageDown(float fDamage)
	{
		float fTotalDamage = 0.0f;
		float fUserSkillRate = 0.0f;

		// This is the mirror of the damage-up formula. 250 damage with a rate of 20 becomes 250 *
		// 0.8, truncated to 200. A rate above 100 gives a negative result.
		fUserSkillRate = GetValueForVariableType(eUserSkillForBattle.NORMAL_DAMAGE_DOWN, eSkillVariablesType.Rate);

		fTotalDamage = System.Convert.ToInt32(System.Math.Truncate( fDamage * (1.0f - fUserSkillRate / 100.0f)));

		return fTotalDamage;
	}

	// 스킬 데미지 B = 고정
	public float GetUserSkillForSkillDamageRate(float fStat_Attack, float fRateA, eSkillScopeType SkillScope)
	{
		// Takes the reduction from the skill's base percentage fRateA, then applies what remains
		// to the attack stat. With attack 1000, fRateA 150 and a reduction of 50, the rate is 100
		// and the damage is 1000. If the reduction is larger than fRateA, the result is negative;
		// nothing clamps it.
		float fResultDamage = 0.0f;
		float fUserSkillRate = 0.0f;
		float fResultRate = 0.0f;

		Debug.Log("GetUserSkillForSkillDamageRate");
		fUserSkillRate = GetUserSkillForSkillDamageDownRate(SkillScope);
		fResultRate = fRateA - fUserSkillRate;
		Debug.Log("DownRate fUserSkillRate " + fUserSkillRate);
		Debug.Log("fResultRate " + fResultRate);


		Debug.Log("fStat_Attack " + fStat_Attack);

		fResultDamage = System.Convert.ToInt32(System.Math.Truncate( (fStat_Attack)*(fResultRate/100.0f)));
		Debug.Log("fTotalDamage " + fResultDamage );

		return fResultDamage;
	}
	
	// 스킬 데미지 A = 고정
	public float GetUserSkillForSkillDamageDownRate(eSkillScopeType SkillScope)
	{
		// Always includes SKILL_DAMAGE_DOWN. SKILL_DAMAGE_ALL_DOWN is added only for skills whose
		// scope is All.
		float	fUserSkillRateDown = 0.0f;

		if(SkillScope == eSkillScopeType.All)
			fUserSkillRateDown = fUserSkillRateDown + GetValueForVariableType(eUserSkillForBattle.SKILL_DAMAGE_ALL_DOWN, eSkillVariablesType.Rate);

		fUserSkillRateDown = fUserSkillRateDown + GetValueForVariableType(eUserSkillForBattle.SKILL_DAMAGE_DOWN, eSkillVariablesType.Rate);
		
		return fUserSkillRateDown;
	} 
	
	/// <summary>
	/// Only EVADE_UP adds anything, read as a flat Value, not a Rate. Every other effect type
	/// returns 0.
	/// </summary>
	public float GetUserSkillForValue(eSkillEffectType SkillType)
	{
		float fTotalValue = 0;
		
		if(SkillType == eSkillEffectType.EVADE_UP)
			fTotalValue = fTotalValue + GetValueForVariableType(eUserSkillForBattle.EVADE_UP, eSkillVariablesType.Value);
		
		return fTotalValue;
	}
	
	// 스킬 보정 비율
	// Rate B -----------------------------------------
	public float GetUserSkillForRateB(eSkillEffectType SkillType, eSkillScopeType eScopeType)
	{
		// Delegates to GetUserSkillValue_ForRateB, always asking for Rate slots.
		float fTotalRateB = 0;
		
		fTotalRateB = GetUserSkillValue_ForRateB(SkillType, eScopeType, eSkillVariablesType.Rate);
		
		return fTotalRateB;
	}
	
	// Rate A -----------------------------------------
	// 힐 회복
	public float GetUserSkillForRateA(eSkillEffectType eSkillType, eSkillScopeType SkillScope, eSkillTargetType TargetType)
	{
		// The two heal effects are routed to the heal-specific sum. Every other effect goes to the
		// damage and status-effect sum.
		float fTotalRateA = 0;
		
		if(eSkillType == eSkillEffectType.HP_RECOVER || eSkillType == eSkillEffectType.HP_RECOVER__INSTANCE)
		{
			fTotalRateA = GetUserSkillHealRateA(eSkillType, TargetType, SkillScope);
		}
		else
		{
			fTotalRateA = GetUserSkillValue_ForRateA(eSkillType, SkillScope);
		}
		
		return fTotalRateA;
	}
	
	/// <summary>
	/// Sums percentage bonuses for a skill's damage rate. SKILL_DAMAGE_ALL_UP counts only for All
	/// scope. The three single-up slots are added for every scope. One extra effect-specific bonus
	/// is then added from the switch below.
	/// </summary>
	public float GetUserSkillValue_ForRateA(eSkillEffectType eSkillType, eSkillScopeType SkillScope)
	{
		float fTotalRateA = 0;

		// 스킬 공격력 증가량
		if(SkillScope == eSkillScopeType.All)
			fTotalRateA = fTotalRateA + GetValueForVariableType(eUserSkillForBattle.SKILL_DAMAGE_ALL_UP, eSkillVariablesType.Rate);

		fTotalRateA = fTotalRateA + GetValueForVariableType(eUserSkillForBattle.SKILL_DAMAGE_SINGLE_UP_FIRST, eSkillVariablesType.Rate)
								+ GetValueForVariableType(eUserSkillForBattle.SKILL_DAMAGE_SINGLE_UP_SECOND, eSkillVariablesType.Rate)
								+ GetValueForVariableType(eUserSkillForBattle.SKILL_DAMAGE_SINGLE_UP_THRID, eSkillVariablesType.Rate);

		// Effects without a case here get only the shared damage bonuses computed above.
		switch(eSkillType)
		{
		case eSkillEffectType.VAMPIRE_INSTANCE:
			fTotalRateA = fTotalRateA + 
						 GetValueForVariableType(eUserSkillForBattle.VAMPIRE_DAMAGE, 	eSkillVariablesType.Rate);	// 드레인 공격력 증가량
			break;
		case eSkillEffectType.SLEEP:
			fTotalRateA = fTotalRateA + 
						GetValueForVariableType(eUserSkillForBattle.SLEEP_FIRST, eSkillVariablesType.Rate) +						// 수면 공격력 증가량
						GetValueForVariableType(eUserSkillForBattle.SLEEP_SECOND, eSkillVariablesType.Rate);						// 수면 공격력 증가량
			break;
		case eSkillEffectType.STURN:
			fTotalRateA = fTotalRateA + GetValueForVariableType(eUserSkillForBattle.STURN, eSkillVariablesType.Rate);	// 스턴 공격력 증가량
			break;
		case eSkillEffectType.FREEZE:
			fTotalRateA = fTotalRateA + GetValueForVariableType(eUserSkillForBattle.FREEZE, eSkillVariablesType.Rate);	// 빙결 공격력 증가량
			break;
		case eSkillEffectType.SILENCE:
			fTotalRateA = fTotalRateA + GetValueForVariableType(eUserSkillForBattle.SILENCE, eSkillVariablesType.Rate);	// 침묵 공격력 증가량
			break;
		case eSkillEffectType.BLIND:
			fTotalRateA = fTotalRateA + GetValueForVariableType(eUserSkillForBattle.BLIND, eSkillVariablesType.Rate);		// 실명 공격력 증가량
			break;
		}

		return fTotalRateA;
	}
	
	/// <summary>
	/// Returns the summed percentage for the element and stat itself, without applying it to a
	/// stat. UpdateUserSkillStat stores this for Defense.
	/// </summary>
	public float GetUserSkillRateForCombatStat(float fTotalStat, eElement element, eCombatStatType eCombatStat)
	{
		float fResultRate = 0;
		
		fResultRate = GetUserSkillValueOfElement(element, eCombatStat, eSkillVariablesType.Rate);
		
		return fResultRate;
	}
	
	/// <summary>
	/// Reads only Rate slots and passes a flat value of 0, so the result is just the truncated
	/// percentage of fTotalStat. If the rate is 0 or less, the result is 0.
	/// </summary>
	public float GetUserSkillValueForCombatStat(float fTotalStat, eElement element, eCombatStatType eCombatStat)
	{
		float fResultValue	= 0;
		float fTotalRate =	0;
		float fTotalValue =	0;
		
		fTotalRate = GetUserSkillValueOfElement(element, eCombatStat, eSkillVariablesType.Rate);

		fResultValue = GetResultValue(fTotalStat, fTotalRate, fTotalValue);

		if(fTotalRate > 0)
			Debug.LogWarning(string.Format("CombatStat fTotalRate = {0}", fTotalRate));

		return fResultValue;
	}

	// 힐 회복 스킬
	float GetUserSkillHealRateA(eSkillEffectType SkillType, eSkillTargetType TargetType, eSkillScopeType eScopeType)
	{
		// The two HP_RECOVER_UP slots apply to both heal types. The branches below add the bonus
		// for instant heals or for heal-over-time skills.
		float fTotalRate = 0;

		fTotalRate = fTotalRate + GetValueForVariableType(eUserSkillForBattle.HP_RECOVER_UP_FIRST, eSkillVariablesType.Rate) + 	// 회복 스킬 증가량
						   GetValueForVariableType(eUserSkillForBattle.HP_RECOVER_UP_SECOND, eSkillVariablesType.Rate);		// 회복 스킬 증가량

		if(SkillType == eSkillEffectType.HP_RECOVER__INSTANCE)
		{
			// Compares against the scope whose underlying value is 0. Self-targeted skills take
			// the self bonus and other targets take the single bonus. A scope that is neither 0
			// nor All adds nothing here.
			if(eScopeType == 0 )
			{
				if(TargetType == eSkillTargetType.Self)
				{
					fTotalRate = fTotalRate + GetValueForVariableType(eUserSkillForBattle.HP_RECOVER_SELF_UP, eSkillVariablesType.Rate);	// 본인에게 선택되는 스킬 회복량
				}
				else
				{
					fTotalRate = fTotalRate + GetValueForVariableType(eUserSkillForBattle.HP_RECOVER_SINGLE_UP, eSkillVariablesType.Rate);	// 단일 회복 스킬 회복량
				}
			}
			
			if(eScopeType == eSkillScopeType.All)
				fTotalRate = fTotalRate + GetValueForVariableType(eUserSkillForBattle.HP_RECOVER_ALL_UP, eSkillVariablesType.Rate);	// 광역 회복 스킬 회복량
		}

		//도트 힐스킬
		if(SkillType == eSkillEffectType.HP_RECOVER)
		{
			fTotalRate = fTotalRate + GetValueForVariableType(eUserSkillForBattle.HP_RECOVER_TURN_UP, eSkillVariablesType.Rate);	// 지속 회복 스킬 회복량
		}
		
		return fTotalRate;
	}

	// 쿨타임 가속
	public float GetUserSkillCoolTimeRate(eSkillEffectType SkillType, eSkillScopeType eScopeType, eElement element)
	{
		// Delegates to GetUserSkillCoolTimeValue, asking for Rate slots.
		float fTotalRate = 0;
		
		fTotalRate = GetUserSkillCoolTimeValue(SkillType, eScopeType, element, eSkillVariablesType.Rate);
		
		return fTotalRate;
	}
	
	// 기타 -------------------------------------
	float GetUserSkillValueOfElement(
		eElement element, eCombatStatType eCombatStat, eSkillVariablesType eVarType)
	{
		// Each element adds its own slot to slots shared by all elements. For example, Fire Attack
		// with ATTACK_UP_FIRST at 5 and FIRE_ATTACK_UP at 10 (the other slots empty) gives 15.
		// Stats other than HP, Attack and Defense, or elements without a case, return 0.
		float fUserSkillRate = 0.0f;

		switch(element)
		{
		case eElement.Fire :
			if(eCombatStat == eCombatStatType.HP)
			{
				fUserSkillRate = fUserSkillRate
					+ GetValueForVariableType(eUserSkillForBattle.MAX_HP_UP, eVarType)
					  + GetValueForVariableType(eUserSkillForBattle.FIRE_MAX_HP_UP, eVarType);
			}
			else if(eCombatStat == eCombatStatType.Attack)
			{
				fUserSkillRate = fUserSkillRate
					+ GetValueForVariableType(eUserSkillForBattle.ATTACK_UP_FIRST, eVarType)
					  + GetValueForVariableType(eUserSkillForBattle.ATTACK_UP_SECOND, eVarType)
					  + GetValueForVariableType(eUserSkillForBattle.ATTACK_UP_THRID, eVarType)
					  + GetValueForVariableType(eUserSkillForBattle.FIRE_ATTACK_UP, eVarType);
			}
			else if(eCombatStat == eCombatStatType.Defense)
			{
				fUserSkillRate = fUserSkillRate
					+ GetValueForVariableType(eUserSkillForBattle.DEFENSE_UP_FIRST, eVarType)
					  + GetValueForVariableType(eUserSkillForBattle.DEFENSE_UP_SECOND, eVarType)
					  + GetValueForVariableType(eUserSkillForBattle.FIRE_DEFENSE_UP, eVarType);
			}
			break;
			
		case eElement.Water :
			if(eCombatStat == eCombatStatType.HP)
			{
				fUserSkillRate = fUserSkillRate
					+ GetValueForVariableType(eUserSkillForBattle.MAX_HP_UP, eVarType)
					  + GetValueForVariableType(eUserSkillForBattle.WATER_MAX_HP_UP, eVarType);
			}
			else if(eCombatStat == eCombatStatType.Attack)
			{
				fUserSkillRate = fUserSkillRate
					+ GetValueForVariableType(eUserSkillForBattle.ATTACK_UP_FIRST, eVarType)
					  + GetValueForVariableType(eUserSkillForBattle.ATTACK_UP_SECOND, eVarType)
					  + GetValueForVariableType(eUserSkillForBattle.ATTACK_UP_THRID, eVarType)
					  + GetValueForVariableType(eUserSkillForBattle.WATER_ATTACK_UP, eVarType);
			}
			else if(eCombatStat == eCombatStatType.Defense)
			{
				fUserSkillRate = fUserSkillRate
					+ GetValueForVariableType(eUserSkillForBattle.DEFENSE_UP_FIRST, eVarType)
					  + GetValueForVariableType(eUserSkillForBattle.DEFENSE_UP_SECOND, eVarType)
					  + GetValueForVariableType(eUserSkillForBattle.WATER_DEFENSE_UP, eVarType);
			}
			break;
		
		case eElement.Land :
			if(eCombatStat == eCombatStatType.HP)
			{
				fUserSkillRate = fUserSkillRate
					+ GetValueForVariableType(eUserSkillForBattle.MAX_HP_UP, eVarType)
					  + GetValueForVariableType(eUserSkillForBattle.LAND_MAX_HP_UP, eVarType);
			}
			else if(eCombatStat == eCombatStatType.Attack)
			{
				fUserSkillRate = fUserSkillRate
					+ GetValueForVariableType(eUserSkillForBattle.ATTACK_UP_FIRST, eVarType)
					  + GetValueForVariableType(eUserSkillForBattle.ATTACK_UP_SECOND, eVarType)
					  + GetValueForVariableType(eUserSkillForBattle.ATTACK_UP_THRID, eVarType)
					  + GetValueForVariableType(eUserSkillForBattle.LAND_ATTACK_UP, eVarType);
			}
			else if(eCombatStat == eCombatStatType.Defense)
			{
				fUserSkillRate = fUserSkillRate
					+ GetValueForVariableType(eUserSkillForBattle.DEFENSE_UP_FIRST, eVarType)
					  + GetValueForVariableType(eUserSkillForBattle.DEFENSE_UP_SECOND, eVarType)
					  + GetValueForVariableType(eUserSkillForBattle.LAND_DEFENSE_UP, eVarType);
			}
			break;
		
		case eElement.Wind :
			if(eCombatStat == eCombatStatType.HP)
			{
				fUserSkillRate = fUserSkillRate
					+ GetValueForVariableType(eUserSkillForBattle.MAX_HP_UP, eVarType)
					  + GetValueForVariableType(eUserSkillForBattle.WIND_MAX_HP_UP, eVarType);
			}
			else if(eCombatStat == eCombatStatType.Attack)
			{
				fUserSkillRate = fUserSkillRate
					+ GetValueForVariableType(eUserSkillForBattle.ATTACK_UP_FIRST, eVarType)
					  + GetValueForVariableType(eUserSkillForBattle.ATTACK_UP_SECOND, eVarType)
					  + GetValueForVariableType(eUserSkillForBattle.ATTACK_UP_THRID, eVarType)
					  + GetValueForVariableType(eUserSkillForBattle.WIND_ATTACK_UP, eVarType);
			}
			else if(eCombatStat == eCombatStatType.Defense)
			{
				fUserSkillRate = fUserSkillRate
					+ GetValueForVariableType(eUserSkillForBattle.DEFENSE_UP_FIRST, eVarType)
					  + GetValueForVariableType(eUserSkillForBattle.DEFENSE_UP_SECOND, eVarType)
					  + GetValueForVariableType(eUserSkillForBattle.WIND_DEFENSE_UP, eVarType);
			}
			break;
			
		case eElement.Dark :
			if(eCombatStat == eCombatStatType.HP)
			{
				fUserSkillRate = fUserSkillRate
					+ GetValueForVariableType(eUserSkillForBattle.MAX_HP_UP, eVarType)
					  + GetValueForVariableType(eUserSkillForBattle.DARK_MAX_HP_UP, eVarType);
			}
			else if(eCombatStat == eCombatStatType.Attack)
			{
				fUserSkillRate = fUserSkillRate
					+ GetValueForVariableType(eUserSkillForBattle.ATTACK_UP_FIRST, eVarType)
					  + GetValueForVariableType(eUserSkillForBattle.ATTACK_UP_SECOND, eVarType)
					  + GetValueForVariableType(eUserSkillForBattle.ATTACK_UP_THRID, eVarType)
					  + GetValueForVariableType(eUserSkillForBattle.DARK_ATTACK_UP, eVarType);
			}
			else if(eCombatStat == eCombatStatType.Defense)
			{
				fUserSkillRate = fUserSkillRate
					+ GetValueForVariableType(eUserSkillForBattle.DEFENSE_UP_FIRST, eVarType)
					  + GetValueForVariableType(eUserSkillForBattle.DEFENSE_UP_SECOND, eVarType)
					  + GetValueForVariableType(eUserSkillForBattle.DARK_DEFENSE_UP, eVarType);
			}
			break;
			
		case eElement.Light :
			if(eCombatStat == eCombatStatType.HP)
			{
				fUserSkillRate = fUserSkillRate
					+ GetValueForVariableType(eUserSkillForBattle.MAX_HP_UP, eVarType)
					  + GetValueForVariableType(eUserSkillForBattle.LIGHT_MAX_HP_UP, eVarType);
			}
			else if(eCombatStat == eCombatStatType.Attack)
			{
				fUserSkillRate = fUserSkillRate
					+ GetValueForVariableType(eUserSkillForBattle.ATTACK_UP_FIRST, eVarType)
					  + GetValueForVariableType(eUserSkillForBattle.ATTACK_UP_SECOND, eVarType)
					  + GetValueForVariableType(eUserSkillForBattle.ATTACK_UP_THRID, eVarType)
					  + GetValueForVariableType(eUserSkillForBattle.LIGHT_ATTACK_UP, eVarType);
			}
			else if(eCombatStat == eCombatStatType.Defense)
			{
				fUserSkillRate = fUserSkillRate
					+ GetValueForVariableType(eUserSkillForBattle.DEFENSE_UP_FIRST, eVarType)
					  + GetValueForVariableType(eUserSkillForBattle.DEFENSE_UP_SECOND, eVarType)
					  + GetValueForVariableType(eUserSkillForBattle.LIGHT_DEFENSE_UP, eVarType);
			}
			break;
		}
		
		return fUserSkillRate;
	}
	
	/// <summary>
	/// Adds up to four layers of cooldown bonus: the two slots shared by all skills, one scope
	/// slot, one element slot and one effect-type slot. For example, an All-scope Fire FREEZE skill
	/// sums ALL_SKILLCTM_FAST_FIRST, ALL_SKILLCTM_FAST_SECOND, SKILLCTM_ALL_FAST,
	/// FIRE_SKILLCTM_FAST and FREEZE_COOLTIME_FAST.
	/// </summary>
	float GetUserSkillCoolTimeValue(eSkillEffectType SkillType, eSkillScopeType eScopeType, eElement element, eSkillVariablesType VarType)
	{
		float fTotalRate = 0;
		
		//     공통
		// ----------------------------------
		// 모든 속성 감소
		fTotalRate = fTotalRate + GetValueForVariableType(eUserSkillForBattle.ALL_SKILLCTM_FAST_FIRST, VarType)
						   	    + GetValueForVariableType(eUserSkillForBattle.ALL_SKILLCTM_FAST_SECOND, VarType);		// 스킬 쿨타임 감소
		
		if(eScopeType == eSkillScopeType.All)
			fTotalRate = fTotalRate + GetValueForVariableType(eUserSkillForBattle.SKILLCTM_ALL_FAST, VarType);	// 스킬 쿨타임 감소
		else
		{
			// Only scope value 0 gets the single-target slot. Other scopes besides All get no
			// scope bonus.
			if(eScopeType == 0)
				fTotalRate = fTotalRate + GetValueForVariableType(eUserSkillForBattle.SKILLCTM_SINGLE_FAST, VarType);	// 스킬 쿨타임 감소
		}
		
		// 속성 쿨타임 감소
		switch(element)
		{
		case eElement.Fire :	fTotalRate = fTotalRate + GetValueForVariableType(eUserSkillForBattle.FIRE_SKILLCTM_FAST, VarType);
								break;
		case eElement.Water :	fTotalRate = fTotalRate + GetValueForVariableType(eUserSkillForBattle.WATER_SKILLCTM_FAST, VarType);
								break;
		case eElement.Land :	fTotalRate = fTotalRate + GetValueForVariableType(eUserSkillForBattle.LAND_SKILLCTM_FAST, VarType);
								break;
		case eElement.Wind :	fTotalRate = fTotalRate + GetValueForVariableType(eUserSkillForBattle.WIND_SKILLCTM_FAST, VarType);
								break;
		case eElement.Dark :	fTotalRate = fTotalRate + GetValueForVariableType(eUserSkillForBattle.DARK_SKILLCTM_FAST, VarType);
								break;
		case eElement.Light :	fTotalRate = fTotalRate + GetValueForVariableType(eUserSkillForBattle.LIGHT_SKILLCTM_FAST, VarType);
								break;
		}
		
		// 스킬별 쿨타임 보정치
		switch(SkillType)
		{
		// VAMPIRE_INSTANCE and VAMPIRE both read the same VAMPIRE_INSTANCE_COOLTIME_FAST slot.
		case eSkillEffectType.VAMPIRE_INSTANCE:fTotalRate = fTotalRate + GetValueForVariableType(eUserSkillForBattle.VAMPIRE_INSTANCE_COOLTIME_FAST, VarType);	// 드레인 쿨타임 감소
												break;
		case eSkillEffectType.VAMPIRE:			fTotalRate = fTotalRate + GetValueForVariableType(eUserSkillForBattle.VAMPIRE_INSTANCE_COOLTIME_FAST, VarType);	// 드레인 쿨타임 감소
												break;
		case eSkillEffectType.FREEZE:			fTotalRate = fTotalRate + GetValueForVariableType(eUserSkillForBattle.FREEZE_COOLTIME_FAST, VarType);	// 빙결 쿨타임 감소
												break;
		case eSkillEffectType.SILENCE:			fTotalRate = fTotalRate + GetValueForVariableType(eUserSkillForBattle.SILENCE_COOLTIME_FAST, VarType);	// 침묵 쿨타임 감소
												break;
		case eSkillEffectType.SLEEP:			fTotalRate = fTotalRate + GetValueForVariableType(eUserSkillForBattle.SLEEP_COOLTIME_FAST, VarType);	// 수면 쿨타임 감소
												break;
		case eSkillEffectType.BLIND:			fTotalRate = fTotalRate + GetValueForVariableType(eUserSkillForBattle.BLIND_COOLTIME_FAST_FIRST, VarType)
														   				+  GetValueForVariableType(eUserSkillForBattle.BLIND_COOLTIME_FAST_SECOND, VarType);	// 실명 쿨타임 감소

												break;
		}
		
		return fTotalRate;
	}
	
	// 스킬 사용하는 속성에 따른 결과 스킬
	float GetUserSkillValue_ForRateB(eSkillEffectType SkillType, eSkillScopeType eScopeType, eSkillVariablesType VarType)
	{
		// Debuff effects first get a scope-dependent bonus (single for scope 0, all for All), then
		// every listed effect gets its own slot below. COOLTIME_SLOW appears in both switches, so
		// it collects both the debuff bonus and the COOLTIME_SLOW slot.
		float fTotalRateA = 0;

		if(eScopeType == 0 )
		{
			switch(SkillType)
			{
			case eSkillEffectType.ATT_DOWN:				
			case eSkillEffectType.ATT_SPEED_DOWN:		
			case eSkillEffectType.COOLTIME_SLOW:
				fTotalRateA = fTotalRateA + GetValueForVariableType(eUserSkillForBattle.DEBUFF_UP_SINGLE, VarType);
				break;
			// Defense-down debuffs also get DEBUFF_DEF_UP on top of the scope bonus. The All
			// branch below does the same.
			case eSkillEffectType.DEF_DOWN:
				fTotalRateA = fTotalRateA + GetValueForVariableType(eUserSkillForBattle.DEBUFF_UP_SINGLE, VarType)	+ 
							 GetValueForVariableType(eUserSkillForBattle.DEBUFF_DEF_UP, VarType);									// 디버프 방어해제 증가량
				break;
			}
		}
		else if(eScopeType == eSkillScopeType.All)
		{
			switch(SkillType)
			{
			case eSkillEffectType.ATT_DOWN:				
			case eSkillEffectType.ATT_SPEED_DOWN:		
			case eSkillEffectType.COOLTIME_SLOW:
				fTotalRateA = fTotalRateA + GetValueForVariableType(eUserSkillForBattle.DEBUFF_UP_ALL, VarType);
				break;
			case eSkillEffectType.DEF_DOWN:
				fTotalRateA = fTotalRateA + GetValueForVariableType(eUserSkillForBattle.DEBUFF_UP_ALL, VarType)	+ 
							 GetValueForVariableType(eUserSkillForBattle.DEBUFF_DEF_UP, VarType);									// 디버프 방어해제 증가량
				break;
			}
		}
	
		// This switch does not depend on scope, so buffs such as ATT_UP get the same bonus for any
		// target scope.
		switch(SkillType)
		{
		case eSkillEffectType.ATT_UP:				fTotalRateA = fTotalRateA + GetValueForVariableType(eUserSkillForBattle.ATT_UP, VarType);			// 버프 공격력 증가량
													break;
		case eSkillEffectType.DEF_UP:				fTotalRateA = fTotalRateA + GetValueForVariableType(eUserSkillForBattle.DEF_UP, VarType);			// 버프 방어력 증가량
													break;
		case eSkillEffectType.ATT_SPEED_UP:			fTotalRateA = fTotalRateA + GetValueForVariableType(eUserSkillForBattle.ATT_SPEED_UP, VarType);	// 버프 공격 속도 증가량
													break;
		case eSkillEffectType.SHIELD:				fTotalRateA = fTotalRateA + GetValueForVariableType(eUserSkillForBattle.SHIELD, VarType);			// 실드 증가량
													break;
		case eSkillEffectType.DAMAGE_REFLECT:		fTotalRateA = fTotalRateA + GetValueForVariableType(eUserSkillForBattle.DAMAGE_REFLECT, VarType);	// 데미지 반사 흡수량 증가량
													break;
		case eSkillEffectType.VAMPIRE:				fTotalRateA = fTotalRateA + GetValueForVariableType(eUserSkillForBattle.VAMPIRE_FIRST, VarType)
														   		+ 	 GetValueForVariableType(eUserSkillForBattle.VAMPIRE_SECOND, VarType);
													break;
		case eSkillEffectType.COOLTIME_FAST:		fTotalRateA = fTotalRateA + GetValueForVariableType(eUserSkillForBattle.COOLTIME_FAST, VarType);	// 쿨타임 지연회복 스킬 회복량 감소
													break;
		case eSkillEffectType.COOLTIME_SLOW:		fTotalRateA = fTotalRateA + GetValueForVariableType(eUserSkillForBattle.COOLTIME_SLOW, VarType);	// 쿨타임 지연 스킬 회복량 저하
													break;
		case eSkillEffectType.DAMAGE:				fTotalRateA = fTotalRateA + GetValueForVariableType(eUserSkillForBattle.TURN_DAMAGE_UP_FIRST, VarType)
														   		+ 	 GetValueForVariableType(eUserSkillForBattle.TURN_DAMAGE_UP_SECOND, VarType);		// 지속 데미지 스킬 데미지 증가량
													break;
		}
		
		return fTotalRateA;
	}
	
	// 스킬 해당 값
	float GetValueForVariableType(eUserSkillForBattle eUserSkillType, eSkillVariablesType eVarType)
	{
		// A slot counts only when the kind it was filled with matches the requested kind (Rate or
		// Value). A mismatched or unfilled slot gives 0, so one slot never counts as both a
		// percentage and a flat amount.
		float fResultValue = 0;

		// 증가하는 속성이 같은 것으로 비교
		if(arrUserSkill[(int)eUserSkillType].eSkillVarType == eVarType)
			fResultValue = arrUserSkill[(int)eUserSkillType].iUserSkillVar;

		return fResultValue;
	}

	float GetResultValue(float fValue, float fTotalRate, float fTotalValue)
	{
		float fResultValue = 0;

		// A rate of 0 or below skips the percentage part. The flat value is added in either case,
		// so rate 15 on 1000 with value 5 gives 155.
		if(fTotalRate > 0)
			fResultValue = System.Convert.ToInt32(System.Math.Truncate(fValue * (fTotalRate / 100.0f)));
		fResultValue = fResultValue + fTotalValue;
		
		return fResultValue;
	}

	float GetResultValueForServer(float fValue, float fTotalRate, float fTotalValue)
	{
		float fResultValue = 0;
		
		// Same as GetResultValue, but it divides by the double 100.0. The product is formed in
		// double precision, so near whole numbers it can truncate to a different integer than the
		// float version.
		if(fTotalRate > 0)
			fResultValue = System.Convert.ToInt32(System.Math.Truncate(fValue * (fTotalRate / 100.0)));

		fResultValue = fResultValue + fTotalValue;

		return fResultValue;
	}

	#endregion
}
