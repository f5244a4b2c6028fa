using UnityEngine;

/// <summary>
/// A zeroed value is _None, not Defence.
/// </summary>
public enum eSkillTargetPriority
{
    _None = 0,
    Defence,    // 방어 우선
    Attack,     // 공격 우선

    _End
}
