/*
 * Holds one combat unit's stats and turns them into totals in two stages. UpdateStat fills the
 * float scratch array arrTempTotalCombatStats from the base stats, scaling HP, Attack and Defense
 * by enchant level. UpdateStatLate, or its public wrapper UpdatePvPStatLate, then truncates that
 * scratch into arrTotalCombatStats. UpdateState_ForBattle adds buff, debuff and user-skill values
 * to those totals and writes the result into arrTotalInstanceCombatStats. It reuses the same
 * scratch array, so it must not run between UpdateStat and UpdateStatLate. The enchant fields and
 * base stats are serialized to JSON, while the derived, buff, debuff and skill arrays are marked
 * to be ignored.
 */
using System;
using UnityEngine;
using dralelor;

using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public abstract class P3Base
{
    [Newtonsoft.Json.JsonIgnore]
    public P3IdleEffect     m_p3IdleEffect;
    public ObscuredInt      iEnchantLevel       = 0;    // 강화단계
    public ObscuredInt      iEnchantAddRate     = 0;    // 강화수치
    /// <summary>
    /// Base stat for each eCombatStatType, indexed by the enum's int value. Every per-stat array
    /// here is sized COUNT and indexed the same way, and the loops below run from HP up to COUNT.
    /// </summary>
    public ObscuredInt[]    arrCombatStats      = new ObscuredInt[(int)eCombatStatType.COUNT];

    [Newtonsoft.Json.JsonIgnore]
    public ObscuredFloat[]      arrBuffStats        = new ObscuredFloat[(int)eCombatStatType.COUNT];
    [Newtonsoft.Json.JsonIgnore]
    public ObscuredFloat[]      arrBuffTurn        = new ObscuredFloat[(int)eCombatStatType.COUNT];
    [Newtonsoft.Json.JsonIgnore]
    public ObscuredFloat[]      arrDeBuffStats        = new ObscuredFloat[(int)eCombatStatType.COUNT];
    [Newtonsoft.Json.JsonIgnore]
    public ObscuredFloat[]      arrDeBuffTurn        = new ObscuredFloat[(int)eCombatStatType.COUNT];
    [Newtonsoft.Json.JsonIgnore]
    public ObscuredFloat[]      arrSkillUserStats    = new ObscuredFloat[(int)eCombatStatType.COUNT];
    [Newtonsoft.Json.JsonIgnore]
    public ObscuredInt[]        arrEquipStats        = new ObscuredInt[(int)eCombatStatType.COUNT];
    [Newtonsoft.Json.JsonIgnore]
    public ObscuredInt[]    arrTotalCombatStats = new ObscuredInt[(int)eCombatStatType.COUNT];
    [Newtonsoft.Json.JsonIgnore]
    public ObscuredFloat[]  arrTempTotalCombatStats    = new ObscuredFloat[(int)eCombatStatType.COUNT];
    [Newtonsoft.Json.JsonIgnore]
    public sNewSkillData[]  arrSkillDatas       = new sNewSkillData[3];
    [Newtonsoft.Json.JsonIgnore]
    public sNewSkillData[]  arrSkillChanceDatas       = new sNewSkillData[3];
    [Newtonsoft.Json.JsonIgnore]
    public ObscuredInt[]    arrTotalInstanceCombatStats = new ObscuredInt[(int)eCombatStatType.COUNT];
    [Newtonsoft.Json.JsonIgnore]
    public ObscuredFloat          fUserSkillDefUPRate           = 0.0f;     //(방어력 몇퍼센트)만큼 유저 스킬효과 증가

    public delegate void VoidDelegate();

    protected P3Base()
    {
    }


    /////////////////////////////////////////////////////////////////////////////////
    /// 스탯관련
    public virtual void UpdateStat()
    {
        // Cleared first because the loop below adds with +=, so stale values from an earlier call
        // or from UpdateState_ForBattle would otherwise pile up.
        for (int i = (int)eCombatStatType.HP; i < (int)eCombatStatType.COUNT; ++i)
            arrTempTotalCombatStats[i] = 0f;

        for (int i = (int)eCombatStatType.HP; i < (int)eCombatStatType.COUNT; ++i)
        {
            eCombatStatType type = (eCombatStatType)i;

            switch (type)
            {
                case eCombatStatType.HP:
                    // Scaled as base × (1 + level × rate). For base 100 at enchant level 3, a rate
                    // of 0.05 gives 100 × 1.15 = 115.
                    arrTempTotalCombatStats[i] += arrCombatStats[i] * (1f + iEnchantLevel * P3Constant.STAT_INCREASE_RATE_BY_ENCHANT__HP);
                    break;
                case eCombatStatType.Attack:
                    arrTempTotalCombatStats[i] += arrCombatStats[i] * (1f + iEnchantLevel * P3Constant.STAT_INCREASE_RATE_BY_ENCHANT__ATT);
                    break;
                case eCombatStatType.Defense:
                    arrTempTotalCombatStats[i] += arrCombatStats[i] * (1f + iEnchantLevel * P3Constant.STAT_INCREASE_RATE_BY_ENCHANT__DEF);
                    break;
                default:
                    // Stats other than HP, Attack and Defense ignore enchant level.
                    arrTempTotalCombatStats[i] += arrCombatStats[i];
                    break;
            }
        }
    }

    /// 스탯관련
    /////////////////////////////////////////////////////////////////////////////////


    public void UpdateState_ForBattle()
    {
        for (int i = (int)eCombatStatType.HP; i < (int)eCombatStatType.COUNT; ++i)
            arrTempTotalCombatStats[i] = (float)arrTotalCombatStats[i] + (float)arrBuffStats[i] + (float)arrDeBuffStats[i] + (float)arrSkillUserStats[i];

        for (int i = (int)eCombatStatType.HP; i < (int)eCombatStatType.COUNT; ++i)
        {
            // Truncate drops the fraction toward zero, so 42.9 becomes 42 and -2.7 becomes -2
            // before clamping.
            arrTotalInstanceCombatStats[i] = Convert.ToInt32(System.Math.Truncate((float)arrTempTotalCombatStats[i])); // truncate는 버림급수
            // Because of the clamp, a stat reduced to 0 or below still reads 1, and anything above
            // 99999 reads 99999.
            arrTotalInstanceCombatStats[i] = Mathf.Clamp(arrTotalInstanceCombatStats[i], 1, 99999);

            eCombatStatType type = (eCombatStatType)i;
            
        }

        
    }

    public ObscuredFloat GetCombatStatsForBattleInfo(eCombatStatType eCombatType)
    {
        // Adds only the user-skill value to the total. It leaves out buffs and debuffs and skips
        // the truncate and clamp that battle stats get.
        return (ObscuredFloat)((int)arrTotalCombatStats[(int)eCombatType] + (float)arrSkillUserStats[(int)eCombatType]);
    }


    /// <summary>
    /// 스탯 적용 마지막 가공
    /// </summary>
    protected void UpdateStatLate()
    {
        for (int i = (int)eCombatStatType.HP; i < (int)eCombatStatType.COUNT; ++i)
        {
            // Truncation turns 115.9 into 115. This must follow UpdateStat, since it reads
            // whatever the scratch array holds.
            arrTotalCombatStats[i] = Convert.ToInt32(System.Math.Truncate((float)arrTempTotalCombatStats[i])); // truncate는 버림급수
        }

        
    }

    /// <summary>
    /// PvP에서 쓸 Friend 스탯들은 이거 호출하면 된다
    /// </summary>
    public void UpdatePvPStatLate()
    {
        UpdateStatLate();
    }

    /// <summary>
    /// Computes the enchant-scaled base stat on the fly with the same formula as UpdateStat, so the
    /// result is right even before UpdateStat runs; the final int cast truncates the fraction.
    /// </summary>
    public int GetCombatStatForView(eCombatStatType combatStatType)
    {
        float calcStat = 0;

        switch (combatStatType)
        {
            case eCombatStatType.HP:
                calcStat = (int)arrCombatStats[(int)combatStatType] * (1f + ((int)iEnchantLevel * P3Constant.STAT_INCREASE_RATE_BY_ENCHANT__HP));
                break;
            case eCombatStatType.Attack:
                calcStat = (int)arrCombatStats[(int)combatStatType] * (1f + ((int)iEnchantLevel * P3Constant.STAT_INCREASE_RATE_BY_ENCHANT__ATT));
                break;
            case eCombatStatType.Defense:
                calcStat = (int)arrCombatStats[(int)combatStatType] * (1f + ((int)iEnchantLevel * P3Constant.STAT_INCREASE_RATE_BY_ENCHANT__DEF));
                break;
            default:
                calcStat = (int)arrCombatStats[(int)combatStatType];
                break;
        }

        return (int)calcStat;
    }


    public void SetUserSkillStat(eCombatStatType combatStatType, int Stat)
    {
        // Stored as a float. It only reaches stats through UpdateState_ForBattle and
        // GetCombatStatsForBattleInfo, so totals from UpdateStatLate never include it.
        arrSkillUserStats[(int)combatStatType] = (ObscuredFloat)Stat;
    }

    public int GetCurrentTotalCombatStat(eCombatStatType combatStatType)
    {
        return arrTotalCombatStats[(int)combatStatType];
    }

    public int GetCurrentTotalInstanceCombatStat(eCombatStatType combatStatType)
    {
        return arrTotalInstanceCombatStats[(int)combatStatType];
    }

    public int GetBaseCombatStat(eCombatStatType combatStatType)
    {
        return arrCombatStats[(int)combatStatType];
    }

    public void ResetSkillEffect()
    {
        AllClearSkill();
    }

    public void ClearBuff()
    {
        // Resets every entry of the value and turn arrays to its default.
        Array.Clear(arrBuffStats, 0, (int)eCombatStatType.COUNT);
        Array.Clear(arrBuffTurn, 0, (int)eCombatStatType.COUNT);
    }

    public void ClearDeBuff()
    {
        Array.Clear(arrDeBuffStats, 0, (int)eCombatStatType.COUNT);
        Array.Clear(arrDeBuffTurn, 0, (int)eCombatStatType.COUNT);
    }

    /// <summary>
    /// Clears buffs and debuffs only; arrSkillUserStats keep their values.
    /// </summary>
    public void AllClearSkill()
    {
        ClearBuff();
        ClearDeBuff();
    }

    /// <summary>
    /// Forwards to m_p3IdleEffect. With no idle effect attached, it reads false and writes are
    /// ignored.
    /// </summary>
    public bool m_EnableIdleEffect
    {
        get
        {
            if (m_p3IdleEffect != null)
            {
                return m_p3IdleEffect.EnableIdleEffect;
            }
            return false;
        }
        set
        {
            if (m_p3IdleEffect != null)
            {
                m_p3IdleEffect.EnableIdleEffect = value;
            }
        }
    }

}
