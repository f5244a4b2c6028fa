using UnityEngine;

// P3_CharacterSkillEnchantStat 테이블의 효과 성격에 따른 임시 타입.
public enum eSkillEnchantEffectType
{
    /// <summary>
    /// Implicit values run from 0 to 4, so reordering members changes them.
    /// </summary>
    _None = 0,

    CooltimeDecrease,   // 쿨타임 감소.
    TurnIncrease,       // 지속시간 증가.
    RateIncrease,       // 효율 증가.

    _End,
}
