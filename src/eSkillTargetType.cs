using UnityEngine;

/// <summary>
/// Enemy is 1, Ally 2 and Self 3, and the default is _None.
/// </summary>
public enum eSkillTargetType
{
    _None = 0,
    Enemy,      // 적.
    Ally,       // 아군.
    Self,       // 본인.

    _End,

    // Other name the callers use: the attack target is the enemy.
    ATTACK = Enemy,
}
