using UnityEngine;

/// <summary>
/// Gun through Unique run from 1 to 9, and _End is 10.
/// </summary>
public enum eWeaponType
{
    _None = 0,

    Gun,            // 총
    Bow,            // 활
    Sword,          // 검
    Book,           // 책
    Staff,          // 지팡이
    Throw,          // 투척
    Cannon,         // 대포
    Music,          // 음악연주
    Unique,         // 유니크 무기

    _End
}
