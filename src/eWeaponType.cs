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

    _End,

    // Other names the callers use; from 101 on, weapon kinds past _End.
    GUN = Gun,
    MUSICAL_INSTRUMENT = Music,
    ONE_HAND = 101,
    TWO_HAND,
    SWITCH_SWORD,
    POLEARM,
    ONE_HAND_B,
    ONE_HAND_TRANSFER,
    TWO_TANTO,
}
