using UnityEngine;

// 스킬의 존재 유무만 확인하기 위한 경량 기본 구조.
public struct sSimpleSkillData
{
    /// <summary>
    /// A default value has effect _None and zero turns.
    /// </summary>
    public eSkillEffectType skillEffectType;    // 스킬의 효과 성격.
    public int iSkillEffectTurn;                // 스킬 효과 지속 턴 수.
}
