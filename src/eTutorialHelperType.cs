using UnityEngine;

/// <summary>
/// Uses None rather than _None, and Standard is pinned at 1.
/// </summary>
public enum eTutorialHelperType
{
    None = 0,

    Standard = 1,  // 기본
    Angry, // 화남.
    Battle, // 배틀.
    Laugh, // 웃음.
    Pain, // 아픔.
    Shy, // 부끄러움.
    Sigh, // 한숨.
    Surprise, // 놀람.
    Sweat, // 땀.
    Yan, // 얀. 

    // Other name the callers use for no helper.
    _None = None,
}
