using UnityEngine;

// 스킬 그룹의 성격.
public enum eUserSkillGroupType
{
    /// <summary>
    /// Zero is the undecided group, and the three kinds follow as 1 to 3.
    /// </summary>
    _None = 0,          // 미정.
    Attack,             // 공격.
    Defence,            // 방어.
    Util,               // 보조.

    _End,

    // Other name the callers use for no group.
    Max = _End,
}
