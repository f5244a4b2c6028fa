using UnityEngine;

/// <summary>
/// Rows are numbered 1 to 5 in listed order after _None.
/// </summary>
public enum eSkillInfoRowType
{
    _None = 0,
    Main,       // 종류.
    Sub,        // 부
    Turn,       // 적용 턴.
    Cooltime,   // 쿨타임.
    Target,     // 대상.

    _End,
}
