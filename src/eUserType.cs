using UnityEngine;

/// <summary>
/// Player is pinned at 1, Assist is 2 and Enemy is 3, with no _End.
/// </summary>
public enum eUserType
{
	_None = 0,

    Player = 1,     // 아군.
    Assist,         // 지원전투원
    Enemy,          // 적군.
}
