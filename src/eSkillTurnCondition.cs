using UnityEngine;

/// <summary>
/// Zero is _None, and the conditions take 1 to 4 in listed order.
/// </summary>
public enum eSkillTurnCondition
{
    _None = 0,
    Attack,             // 공격할 때.
    Hit,                // 맞을 때.
    AttackAndMyturn,    // 공격하면 내 턴.
    HitAndMyturn,       // 맞으면 내 턴.

    _End
}
