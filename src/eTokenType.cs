using UnityEngine;

/// <summary>
/// R1, N1 and W1 are 1 to 3, and zero is _None.
/// </summary>
public enum eTokenType
{
    _None = 0,
    R1,     // 원형1
    N1,     // 역삼각
    W1,     // 옆구리

    _End
}
