using UnityEngine;

// 격마전의 보상위치에 보여질 패널들 (보상모드).
public enum eUISuperBossRewardMode
{
    /// <summary>
    /// Win is 1, Reward 2 and Defeat 3, and zero stays _None.
    /// </summary>
    _None = 0,
    Win,        // 승리.
    Reward,     // 보상.
    Defeat,     // 패배.

    _End
}
