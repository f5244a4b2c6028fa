/*
 * Holds plain data types shared by battle code, several of them keeping numbers in anti-cheat
 * obscured types so the values sit encoded in memory. sNewSkillData starts from a skill table row,
 * optionally adds cooldown, rate and turn modifiers, and then turns a base number into a skill
 * result, either a truncated percentage or a flat value. Two comparers give ascending sort orders:
 * one for skill priority entries, one for skill data by remaining effect turns. The remaining
 * types record one damage event, a lingering effect object, a typed battle action, and the
 * reservation state of an automatic skill.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

using System.Xml.Serialization;

#region Struct file

#region Member

/// <summary>
/// Serializable, so the four mission flags can be saved and loaded by field-based serializers.
/// </summary>
[Serializable]
public class P3Mission
{
    public bool LimitedTurn;
    public bool FindKeyAndNextFloor;
    public bool AllClear;
    public bool KillSuperMonster;
}

/// <summary>
/// Read-only from outside: fields change only through InitData and Reset. Because this is a struct,
/// calling either method on a copy, such as an element read out of a List, leaves the stored
/// element unchanged.
/// </summary>
public struct sSkillPriority
{
    NewBattleBase _SkillUser;
    int _Skillslotindex;
    int _Skillgrade;
    int _Skilltype;
    int _SkillScope;

    public NewBattleBase SkillUser { get { return _SkillUser; } }
    public int Skillslotindex { get { return _Skillslotindex; } }
    public int Skillgrade { get { return _Skillgrade; } }
    public int Skilltype { get { return _Skilltype; } }
    public int SkillScope { get { return _SkillScope; } }

    public void Reset()
    {
        _SkillUser = null;
        _Skillslotindex = 0;
        _Skillgrade = 0;
        _Skilltype = 0;
        _SkillScope = 0;
    }

    public void InitData(NewBattleBase skilluser, int skillslotindex, int skillgrade, int skilltype, int skillscope)
    {
        _SkillUser = skilluser;
        _Skillslotindex = skillslotindex;
        _Skillgrade = skillgrade;
        _Skilltype = skilltype;
        _SkillScope = skillscope;
    }
}

/// <summary>
/// Sorts ascending by SkillScope and breaks ties by ascending Skillgrade. Example: (scope 1, grade
/// 5) against (scope 1, grade 3) gives equal scopes, then 5.CompareTo(3) = 1, so the grade 3 entry
/// sorts first.
/// </summary>
public class SortSkillPriorityCompare : IComparer, IComparer<sSkillPriority>
{
    public int Compare(sSkillPriority x, sSkillPriority y)
    {
        int ret = x.SkillScope.CompareTo(y.SkillScope);

        if (ret == 0)
        {
            return x.Skillgrade.CompareTo(y.Skillgrade);
        }
        else
        {
            return ret;
        }
  	}

    /// <summary>
    /// Non-generic overload for APIs such as ArrayList.Sort. The unboxing casts throw if either
    /// argument is null or is not a boxed sSkillPriority.
    /// </summary>
    public int Compare(object x, object y)
      {
            return Compare((sSkillPriority)x, (sSkillPriority)y);
      }
}

/// <summary>
/// Scales a rate or a flat value by a level. A positive rate wins over a positive value. Example:
/// fRate 2, fValue 5, fLevel 3 stores _Rate 6 and type Rate.
/// </summary>
public struct sUserSkill
{
    eSkillVariablesType SkillVariablesType;
    ObscuredFloat _ResultSkillVariables;
    ObscuredFloat _Rate;
    ObscuredFloat _Value;
    ObscuredFloat _Level;

    public void Init(float fRate, float fValue, float fLevel)
    {
        if (fRate > 0)
        {
            _Rate = (ObscuredFloat)(fRate * fLevel);
            SkillVariablesType = eSkillVariablesType.Rate;
        }
        else if (fValue > 0)
        {
            _Value = (ObscuredFloat)(fValue * fLevel);
            SkillVariablesType = eSkillVariablesType.Value;
        }
        else
        {
            _Rate = 0;
            _Value = 0;
            _Level = 0;
            _ResultSkillVariables = 0;
        }

        // Runs on every path, so _Level ends as fLevel even after the zeroing branch above.
        _Level = (ObscuredFloat)fLevel;
    }

    public eSkillVariablesType eSkillVarType { get { return SkillVariablesType; } }

    public bool IsVarTypeRate()
    {
        if (SkillVariablesType == eSkillVariablesType.Rate) return true;
        else return false;
    }

    public float iUserSkillVar { get { if (SkillVariablesType == eSkillVariablesType.Rate) return _Rate; else return _Value; } }   
}

/// <summary>
/// Runtime state of one skill built from a P3TISkill row. The Init overloads pick rate or value
/// mode and compute the cooldown, the ResultSkillVar setters turn a base number into an effect
/// amount, and the effect turn counts down through iSkillEffectTurn.
/// </summary>
public struct sNewSkillData
{
    bool _IsPlayer;
    eAttackType _AttackRangeType;

    eSkillVariablesType SkillVariablesType;
    ObscuredFloat _ResultSkillVariables_a;
    ObscuredFloat _ResultSkillVariables_b;
    ObscuredFloat _SkillEffectTurn;
    ObscuredFloat _PreCalSkillEffectTurn;
    ObscuredFloat _TurnSkillValue;

    long _SkillUserSn;
    P3TISkill tiSkill;

    bool _IsEffectIcon;
    
    ObscuredInt _cool_time;
    ObscuredFloat _RateIncrease;

    // 유저 스킬 데이터
    ObscuredFloat _UserSkill_Rate_a;
    ObscuredFloat _UserSkill_Rate_b;
    ObscuredFloat _UserSkill_Value;
   
    /// <summary>
    /// Full setup with buffs. The decrease arguments are percentages, and skilllearncooltime is
    /// averaged with the table cooldown only when bNewSkillCoolTimeMode is on. Example: table
    /// cooldown 10000, learn 6000 gives 8000. A 10% decrease leaves 7200, a 50% user decrease
    /// leaves 3600, and 3600 × 0.001 = 3.6 is truncated to 3.
    /// </summary>
    public void InitSkillData(P3TISkill skilltable, float CooltimeDecrease, float RateIncrease, float TurnIncrease, float UserSkillCoolTimeDecrease, 
        float fRateA, float fRateB, float fValue, float skilllearncooltime) 
    {
        tiSkill = skilltable;
        
        // Rate mode is checked first, so a row with both rate and value entries runs in Rate mode.
        // If neither is positive, SkillVariablesType is left unchanged.
        if(tiSkill.effect1_rate_a > 0 || tiSkill.effect1_rate_b > 0)
            SkillVariablesType = eSkillVariablesType.Rate;
        else if(tiSkill.effect1_value_a > 0 || tiSkill.effect1_value_b > 0)
            SkillVariablesType = eSkillVariablesType.Value;

        _AttackRangeType = (eAttackType)tiSkill.range_type;

        _SkillEffectTurn = (ObscuredFloat)(tiSkill.turn + TurnIncrease);
        _PreCalSkillEffectTurn = _SkillEffectTurn;

        float fSkillCoolTime = 0f;
        if (P3GlobalDatas.bNewSkillCoolTimeMode)
        {
            if (skilllearncooltime > 0)
            {
                fSkillCoolTime = (tiSkill.cool_time + skilllearncooltime) * 0.5f;
            }
            else
            {
                fSkillCoolTime = tiSkill.cool_time;
            }
        }
        else
        {
            fSkillCoolTime = tiSkill.cool_time;
        }

        // The two decreases are applied one after the other, so they multiply rather than add: 10%
        // then 50% removes 55% of the cooldown, not 60%.
        float fCoolTimeDecrease = fSkillCoolTime * (CooltimeDecrease * 0.01f);
        float fCoolTimeAdjustResult = fSkillCoolTime - fCoolTimeDecrease;
        float fUserSkillCoolTimeResult = fCoolTimeAdjustResult * (UserSkillCoolTimeDecrease * 0.01f);

        // The int cast truncates toward zero, so any part below one unit after scaling is dropped.
        _cool_time = (int)((fCoolTimeAdjustResult - fUserSkillCoolTimeResult) * 0.001f);
        _RateIncrease = RateIncrease;

        _UserSkill_Rate_a = fRateA;
        _UserSkill_Rate_b = fRateB;
        _UserSkill_Value = fValue;
        
    }

    /// <summary>
    /// Table-only setup with no modifiers. It decrypts turn through Util.Decrypt, and it never
    /// assigns the user skill fields, which keep their current values.
    /// </summary>
    public void InitSkillData(P3TISkill skilltable)
    {
        tiSkill = skilltable;

        if (tiSkill.effect1_rate_a > 0 || tiSkill.effect1_rate_b > 0)
            SkillVariablesType = eSkillVariablesType.Rate;
        else if (tiSkill.effect1_value_a > 0 || tiSkill.effect1_value_b > 0)
            SkillVariablesType = eSkillVariablesType.Value;

        _SkillEffectTurn = Util.Decrypt(tiSkill.turn);
        _PreCalSkillEffectTurn = _SkillEffectTurn;

        _AttackRangeType = (eAttackType)tiSkill.range_type;

        _cool_time = (int)(tiSkill.cool_time * 0.001f);
        _RateIncrease = 0;
    }      

    public bool IsEffectIcon
    {
        get { return _IsEffectIcon; }
        set { _IsEffectIcon = value; }
    }

    public long SkillUserSn
    {
        get { return _SkillUserSn; }
        set { _SkillUserSn = value; }
    }

    public bool IsEnemy { get { return !_IsPlayer; } }
    public bool IsPlayer { get { return _IsPlayer; } 
        set { _IsPlayer = value; }
    }

    public float TurnSkillValue
    {
        get { return _TurnSkillValue; }
        set { _TurnSkillValue = value; }
    }

    public int SkillGrade { get { return tiSkill.grade; } }

    /// <summary>
    /// Returns the raw table entry for the current mode, without the bonuses that iSkillVariables_a
    /// adds.
    /// </summary>
    public float GetSkillVariables_a
    {
        get
        {
            if (SkillVariablesType == eSkillVariablesType.Rate)
                return tiSkill.effect1_rate_a;
            else
                return tiSkill.effect1_value_a;
        }
    }


    public float GetSkillVariables_b
    {
        get
        {
            if (SkillVariablesType == eSkillVariablesType.Rate)
                return tiSkill.effect1_rate_b;
            else
                return tiSkill.effect1_value_b;
        }
    }

    /// <summary>
    /// In Rate mode, adds both _RateIncrease and the user rate to the table rate. In Value mode,
    /// adds _UserSkill_Value, the same bonus that iSkillVariables_b adds.
    /// </summary>
    public float iSkillVariables_a 
    {
        get
        {
            if (SkillVariablesType == eSkillVariablesType.Rate)
                return tiSkill.effect1_rate_a + _RateIncrease + _UserSkill_Rate_a;
            else
                return tiSkill.effect1_value_a + _UserSkill_Value;
        }        
    }

    /// <summary>
    /// Unlike side a, the Rate path here does not include _RateIncrease.
    /// </summary>
    public float iSkillVariables_b
    {
        get
        {
            if (SkillVariablesType == eSkillVariablesType.Rate)
                return tiSkill.effect1_rate_b + _UserSkill_Rate_b;
            else
                return tiSkill.effect1_value_b + _UserSkill_Value;
        }
    }  
 
    /// <summary>
    /// The assigned value is a base, not the result. In Rate mode it stores trunc(value × rate /
    /// 100); for example, 1234 at rate 15 gives 185.1, stored as 185. In Value mode the assigned
    /// value is ignored and the flat amount is stored. In any other mode nothing is written.
    /// Convert.ToInt32 throws OverflowException if the product exceeds the int range.
    /// </summary>
    public float ResultSkillVar_a
    {
        get { return _ResultSkillVariables_a; }
        set
        {
            if (SkillVariablesType == eSkillVariablesType.Rate)
            {
                _ResultSkillVariables_a = Convert.ToInt32(Math.Truncate(value * (this.iSkillVariables_a / 100d)));
            }
            else if (SkillVariablesType == eSkillVariablesType.Value)
            {
                _ResultSkillVariables_a = iSkillVariables_a;
            }
        }
    }

   /// <summary>
   /// Stores the given number directly, skipping the rate or value calculation the ResultSkillVar_a
   /// setter applies.
   /// </summary>
   public void SetReplaceResultSkillVar_a(float resut)
   {
       _ResultSkillVariables_a = resut;
   }

   public void SetReplaceResultSkillVar_b(float resut)
   {
       _ResultSkillVariables_b = resut;
   }

    /// <summary>
    /// Same calculation as the ResultSkillVar_b setter, but the result is returned instead of
    /// stored. It returns 0 when the mode is neither Rate nor Value.
    /// </summary>
    public float GetResultSkillVar_b(int value)
    {
        float result = 0.0f;
        if (SkillVariablesType == eSkillVariablesType.Rate)
        {
            result = Convert.ToInt32(Math.Truncate(value * (this.iSkillVariables_b / 100d)));
        }
        else if (SkillVariablesType == eSkillVariablesType.Value)
        {
            result = iSkillVariables_b;
        }
        return result;
    }

    /// <summary>
    /// Same base-to-result rule as ResultSkillVar_a, using iSkillVariables_b, so only the stored
    /// side b result changes.
    /// </summary>
    public float ResultSkillVar_b
    {
        get { return _ResultSkillVariables_b; }
        set
        {
            if (SkillVariablesType == eSkillVariablesType.Rate)
            {
                _ResultSkillVariables_b = Convert.ToInt32(Math.Truncate(value * (this.iSkillVariables_b / 100d)));
            }
            else if (SkillVariablesType == eSkillVariablesType.Value)
            {
                _ResultSkillVariables_b = iSkillVariables_b;
            }
        }
    }

    /// <summary>
    /// A negative assignment clamps to 0 and also zeroes _PreCalSkillEffectTurn. A non-negative
    /// assignment leaves the precalculated turn untouched.
    /// </summary>
    public float iSkillEffectTurn
    {
        get { return _SkillEffectTurn; }
        set 
        { 
            _SkillEffectTurn = value; 
            
            if(_SkillEffectTurn < 0)
            {
                _SkillEffectTurn = 0;
                _PreCalSkillEffectTurn = 0;
            }
        }
    }

    public float PreCalSkillEffectTurn
    {
        get { return _PreCalSkillEffectTurn; }
        set { _PreCalSkillEffectTurn = value; }
    }

    /// <summary>
    /// Several table fields are read encrypted and must go through Util.Decrypt before the enum
    /// cast.
    /// </summary>
    public eSkillEffectType skillEffectType
    {
        get
        {
            return (eSkillEffectType)Util.Decrypt(tiSkill.effect1_type);
        }
    }

    public int skillindex
    {
        get
        {
            return tiSkill.index;
        }
    }
  
    public int cooltime
    {
        get
        {            
            return _cool_time;
        }
    }

    public eSkillTurnCondition ConditionType
    {
        get
        {
            return (eSkillTurnCondition)Util.Decrypt(tiSkill.condition);
        }
    }

    public eSkillTargetType skillTargetType
    {
        get
        {
            return (eSkillTargetType)(tiSkill.target);
        }
    }

    public eSkillScopeType skillScopeType
    {
        get
        {
            return (eSkillScopeType)Util.Decrypt(tiSkill.scope);
        }
    }

    public string skillname
    {
        get
        {
            return tiSkill.NSL_name();
        }
    }

    public eAttackType AttackRangeType
    {
        get
        {
            return _AttackRangeType;
        }
        set
        {
            _AttackRangeType = value;
        }
    }

}

/// <summary>
/// Orders sSimpleSkillData ascending by iSkillEffectTurn, so entries with fewer remaining turns
/// come first. The object overload throws for null or mismatched boxed types.
/// </summary>
public class SortCompare : IComparer, IComparer<sSimpleSkillData>
{
    public int Compare(sSimpleSkillData x, sSimpleSkillData y)
    {
        return x.iSkillEffectTurn.CompareTo(y.iSkillEffectTurn);
    }

    public int Compare(object x, object y)
    {
        return Compare((sSimpleSkillData)x, (sSimpleSkillData)y);
    }
}

/// <summary>
/// One damage or buff event. The shorter constructors accept is_monster but set bTarget_isEnemy to
/// false; only the two longest constructors copy it. No constructor sets DamageTimeStamp, so it
/// stays DateTime.MinValue until assigned.
/// </summary>
public class sDamage
{
    public ObscuredBool bTarget_isEnemy;        // 타겟이 몬스터 인가. 아군 몬스터에게 사용하는 몬스터 스킬이 있기 때문에 is_monster와 구분 필요.
    public ObscuredBool bIs_buff;               // 데미지가 0일때 버프인가.
    public ObscuredBool IsAttackFinished;       // 스킬에 의한 데미지인가? 타격에 의한 데미지인가? 타격으로 인한 경우에는 false,stage는 모든 히트가 끝났을때를 체크하기 위해
    public ObscuredBool UsingDamageTimeStamp = false; // 데미지 계산을 DamageTimestamp를 사용해서 하는 경우 사용.
    public ObscuredInt iSkill_index;            // 스킬에 의한 데미지인 경우에 스킬 인덱스. 타격으로 인한 경우에는 attack_master의 인덱스.
    public int iSkilleffecttype;
    public ObscuredFloat fDamage;                 // 스킬 master의 effect_?_rate_value_?, effect_?_value(반대쪽 스킬은 0) 중에 사용된 해당 스킬의 데미지
    public ObscuredLong iTarget_sn;               // target의 sn
    public ObscuredBool IgnoreHitCount;           // 범위 공격에서 HitCount 보정을 무시해야 하는지 여부.
    public eHitActiontype HitType;              // 타격 모션 유형.
    public System.DateTime DamageTimeStamp;            // 데미지 계산을 DamageTimestamp를 사용해서 하는 경우 사용.
    public ObscuredFloat fShieldDamage;           // 실드 데미 지
    public ObscuredInt critical_cursor = 0;    // 치명타 참조값
    public ObscuredInt evade_cursor = 0;        // 회피 참조값
    public ObscuredInt double_att_cursor = 0;         // 이중 공격 참조값
    public ObscuredInt skilll_learn_cursor = 0;         // 스킬 습득 참조값

    public ObscuredBool bIs_Resist = false;     // 공격에 의한 저항 여부
    public ObscuredBool bIs_Immun = false;      // 공격에 의한 면역 여부

    /// <summary>
    /// Every constructor zeroes the four cursor fields. They are filled afterwards through
    /// SetCursorInfo.
    /// </summary>
    public sDamage()
    {
        fDamage = 0;
        
        iSkill_index = 0;
        iTarget_sn = 0;
        bTarget_isEnemy = false;
        
        iSkilleffecttype = 0;

        IsAttackFinished = true;
        IgnoreHitCount = false;
        HitType = eHitActiontype._None;

        fShieldDamage = 0;

        critical_cursor = 0;
        evade_cursor = 0;
        double_att_cursor = 0;
        skilll_learn_cursor = 0;
    }

    public sDamage(long target_sn, bool is_monster)
    {
        fDamage = 0;
        iSkill_index = 0;
        iSkilleffecttype = 0;

        iTarget_sn = target_sn;
        bTarget_isEnemy = false;
        bIs_buff = false;

        IsAttackFinished = true;
        IgnoreHitCount = false;
        HitType = eHitActiontype._None;

        fShieldDamage = 0;

        critical_cursor = 0;
        evade_cursor = 0;
        double_att_cursor = 0;
        skilll_learn_cursor = 0;
    }

    public sDamage(long target_sn, bool is_monster, float damage)
    {
        fDamage = damage;
        iSkill_index = 0;
        iSkilleffecttype = 0;

        iTarget_sn = target_sn;
        bTarget_isEnemy = false;
        bIs_buff = false;

        IsAttackFinished = true;
        IgnoreHitCount = false;
        HitType = eHitActiontype._None;

        fShieldDamage = 0;

        critical_cursor = 0;
        evade_cursor = 0;
        double_att_cursor = 0;
        skilll_learn_cursor = 0;
    }

    public sDamage(long target_sn, bool is_monster, float damage, bool attackFinished)
    {
        fDamage = damage;
        iSkill_index = 0;
        iSkilleffecttype = 0;

        iTarget_sn = target_sn;
        bTarget_isEnemy = false;
        bIs_buff = false;

        IsAttackFinished = attackFinished;
        IgnoreHitCount = false;
        HitType = eHitActiontype._None;

        fShieldDamage = 0;

        critical_cursor = 0;
        evade_cursor = 0;
        double_att_cursor = 0;
        skilll_learn_cursor = 0;
    }

    /// <summary>
    /// Leaves IgnoreHitCount false; use the overload below to set it.
    /// </summary>
    public sDamage(float damage, int skill_index, int skilleffect_type, long target_sn, bool is_monster, bool is_buff, bool attackFinished, eHitActiontype HitActionType)
    {
        fDamage = damage;
        iSkill_index = skill_index;
        iSkilleffecttype = skilleffect_type;

        iTarget_sn = target_sn;
        bTarget_isEnemy = is_monster;
        bIs_buff = is_buff;

        IsAttackFinished = attackFinished;
        IgnoreHitCount = false;
        HitType = HitActionType;

        fShieldDamage = 0;

        critical_cursor = 0;
        evade_cursor = 0;
        double_att_cursor = 0;
        skilll_learn_cursor = 0;
    }
    public sDamage(float damage, int skill_index, int skilleffect_type, long target_sn, bool is_monster, bool is_buff, bool attackFinished, bool ignoreHitCount, eHitActiontype HitActionType)
    {
        fDamage = damage;
        iSkill_index = skill_index;
        iSkilleffecttype = skilleffect_type;

        iTarget_sn = target_sn;
        bTarget_isEnemy = is_monster;
        bIs_buff = is_buff;

        IsAttackFinished = attackFinished;
        IgnoreHitCount = ignoreHitCount;
        HitType = HitActionType;

        fShieldDamage = 0;

        critical_cursor = 0;
        evade_cursor = 0;
        double_att_cursor = 0;
        skilll_learn_cursor = 0;
    }

    /// <summary>
    /// Overwrites all four cursors at once; none of them is validated or clamped.
    /// </summary>
    public void SetCursorInfo(int _critical_cursor, int _evade_cursor, int _double_att_cursor, int _skilll_learn_cursor)
    {
        critical_cursor = _critical_cursor;
        evade_cursor = _evade_cursor;
        double_att_cursor = _double_att_cursor;
        skilll_learn_cursor = _skilll_learn_cursor;
    }
}
#endregion

#region BattleSkill
/// <summary>
/// sNewSkillData is a struct, so _SkillData is a copy. Later changes to the caller's skill data do
/// not reach this record, and changes made here do not reach the caller.
/// </summary>
public class SkillEffectTargetInfo
{    
    public bool _IsBuff;
    public sNewSkillData _SkillData;
   
    public SkillEffectTargetInfo(sNewSkillData SkillData, bool IsBuff)
    {           
        _SkillData = SkillData;
        _IsBuff = IsBuff;
    }    
}

/// <summary>
/// Pairs a lingering effect GameObject with its effect type and icon flag. Reset only drops the
/// reference here; it does not destroy the GameObject.
/// </summary>
public struct sKeepAliveEffect
{
    public eSkillEffectType SkillEffectType;
    public GameObject goKeepAlive;
    public bool IsEffectIcon;
    public string effectname;

    public sKeepAliveEffect(eSkillEffectType effecttype, GameObject goEffect, bool EffectIcon, string _effectname)
    {
        SkillEffectType = effecttype;
        goKeepAlive = goEffect;
        IsEffectIcon = EffectIcon;
        effectname = _effectname;
    }

    public void Reset()
    {
        SkillEffectType = eSkillEffectType._None;
        goKeepAlive = null;
        IsEffectIcon = false;
        effectname = null;
    }    
}

#endregion

/// <summary>
/// Pairs an untyped payload with its action type so the holder can tell what to cast actionItem to.
/// Value-type payloads are boxed when stored.
/// </summary>
public struct sActionItem
{
    public eBattleActionType Type;
    public object actionItem;

    public sActionItem(eBattleActionType type, object item)
    {
        Type = type;
        actionItem = item;
    }
}


// 전투에서 자동스킬를 사용하기 위한 구조체 - 쿨타임 종료 후 드래그행위 발생 시점부터 공격행위가 날아가는 시점까지의 흐름 조작을 조정.
// 쿨타임이 완료되어 턴행위 시작 시 자동스킬을 켜놨으면 빈공간을 클릭해도 바로 공격을 날리는 형태를 조정한다.
public struct sAutoSkillTimer
{
    /// <summary>
    /// Reservation stages for an automatic skill. Only eClicked, eReserved and eSkillReady count as
    /// cancellable.
    /// </summary>
    public enum eReserveState { eNone = 0, eClicked, eReserved, eSkillReady, eSkillUsed, eSkillCancel }

    public ObscuredInt nSkillType;      // 스킬 드라이버 타입 idx : 초당총량, 게이지, ......
    ObscuredFloat _fSkillCoolTime;      // 스킬사용 후 쿨타임 - 쿨타임이 끝나면 초기화를 할 수 있어야 한다. 
    public ObscuredFloat fInQueueDelayTime;           // 예약 후 자동스킬 사용타입시점까지 딜레이 시간 - 스킬버튼을 눌러도 드래그를 하지 않으면 해당 시간 후 원래 액션이 나가도록...
    public eReserveState ReservedState; // 예약했는지?

    /// <summary>
    /// Sets the same starting state as initData: no reservation and zero queue delay.
    /// </summary>
    public sAutoSkillTimer(int skilltype, float skillcooltime)
    {
        nSkillType = skilltype;
        _fSkillCoolTime = skillcooltime;
        fInQueueDelayTime = 0.0f;
        ReservedState = eReserveState.eNone;
    }

    #region _fSkillCoolTime property
    
    /// <summary>
    /// Negative or zero assignments clamp to 0, so counting down past the end stops at 0. For
    /// example, setting -0.3 stores 0.
    /// </summary>
    public float fSkillCoolTime
    {
        get { return _fSkillCoolTime; }
        set 
        {
            _fSkillCoolTime = value;
            if(_fSkillCoolTime <= 0.0f)
                _fSkillCoolTime = 0.0f;
        }
    }

    #endregion 

    /// <summary>
    /// Clears only the reservation state; the cooldown and queue delay keep their values.
    /// </summary>
    public void ResetFlag()
    {
        this.ReservedState = eReserveState.eNone;
    }

    /// <summary>
    /// True while a reservation is pending. It is false for eNone, eSkillUsed and eSkillCancel
    /// itself, so for example a skill already used cannot be cancelled.
    /// </summary>
    public bool IsSkillCancelState()
    {
        if (IsReservedState() || IsSkillReadyState() || IsClickedState())
            return true;

        return false;
    }

    public bool IsClickedState()
    {
        if (this.ReservedState == eReserveState.eClicked)
            return true;
        return false;
    }

    public bool IsReservedState()
    {
        if (this.ReservedState == eReserveState.eReserved)
            return true;
        return false;
    }

    public bool IsSkillReadyState()
    {
        if (this.ReservedState == eReserveState.eSkillReady)
            return true;
        return false;
    }

    /// <summary>
    /// Re-initialises an existing instance. Since this is a struct, it must be called on the stored
    /// variable, not on a copy, or the change is lost.
    /// </summary>
    public void initData(int skilltype, float skillcooltime)
    {
        nSkillType = skilltype;
        _fSkillCoolTime = skillcooltime;
        fInQueueDelayTime = 0.0f;
        ReservedState = eReserveState.eNone;
    }
}

#endregion
