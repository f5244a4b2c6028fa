using UnityEngine;

/// <summary>
/// 슬라이드 핸들러의 이벤트 타입.
/// </summary>
public enum eSlideEventType
{
    /// <summary>
    /// Both is 3, the bitwise OR of the two directions, though the enum carries no Flags attribute.
    /// </summary>
    _None   = 0,
    LeftToRight,
    RightToLeft,
    Both,
    _End
}
