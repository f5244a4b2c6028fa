using UnityEngine;

/// <summary>
/// There is no _None member, so a default value means Single.
/// </summary>
public enum eSkillScopeType
{
    Single,         // 단일.
    All,            // 전체.

    _End,

    // Other name the callers use for a single target.
    One = Single,
}
