using UnityEngine;

/// <summary>
/// 던젼 보상위치에 보여질 패널들 (보상모드).
/// </summary>
public enum eUIBattleRewardMode
{
    /// <summary>
    /// Pause is 1 through Defeat at 4, and _End is 5.
    /// </summary>
    _None   = 0,
    Pause,      // 일시중단.
    Exp,        // 경험치.
    Reward,     // 플로어클리어 보상
    Defeat,     // 패배.
    _End
}
