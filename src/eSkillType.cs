using UnityEngine;

/// <summary>
/// Normal is 3, after Active, and the default is _None.
/// </summary>
public enum eSkillType
{
    _None = 0,
    Passive,        // 패시브.
    Active,         // 액티브.
    Normal,         // 일반 공격으로 인정되는 스킬.

    _End
}
