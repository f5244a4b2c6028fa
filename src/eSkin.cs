using UnityEngine;

// 의상.
public enum eSkin
{
    /// <summary>
    /// Color1 to Color5 map to 1 to 5, and _End is 6.
    /// </summary>
    _None = 0,
    Color1,     // 1번.
    Color2,     // 2번.
    Color3,     // 3번.
    Color4,     // 4번.
    Color5,     // 5번.

    _End
}
