using UnityEngine;

/// <summary>
/// Each tutorial owns one bit of a long. The shifts are int, so a bit at 31 or above would need 1L.
/// </summary>
public enum eTutorialBoolType : long
{
    _None           = 0,
    FootStep        = 1 << 0,       // 첫 발자국
    FootStep2       = 1 << 1,       // 첫 발자국2
    HPLeak          = 1 << 2,       // 첫 악마의HP1
    HPLeak2         = 1 << 3,       // 첫 악마의HP2
    Floor5Enter     = 1 << 4,       // 5층 진입 가이드

    HeroSummonJewel = 1 << 8,       // 첫 젬영웅소환
    HeroSummonFree  = 1 << 9,       // 첫 무료영웅소환

    PPShop          = 1 << 11,      // PP상점 가이드
    UserSkill       = 1 << 12,      // 스킬 가이드  
    PartyMember     = 1 << 13,      // 첫 파티원구성
    HeroExpCompose  = 1 << 14,       // 첫 영웅경험치합성
    HeroEnchant     = 1 << 15,       // 첫 영웅강화
    ItemEnchant     = 1 << 16,       // 첫 아이템강화
    HeroEvolution   = 1 << 17,       // 첫 영웅진화
    HeroAwaken      = 1 << 18,       // 첫 영웅각성
    WantedMonOpen   = 1 << 19,      // 첫 현상수배 오픈
    WantedMonOpen2  = 1 << 20,      // 첫 현상수배 오픈 획득처 안내
    
    // 일일퀘스트, 주간퀘스트, 출석체크 정보. 동시에 튜토리얼을 표시하지 않는다.
    DailyQuestInfo      = 1 << 24,      // 일일 퀘스트 확인
    WeeklyQuestInfo     = 1 << 25,      // 주간 퀘스트 확인.
    AttendanceInfo      = 1 << 26,      // 출석 이벤트 확인.

    /// <summary>
    /// _End is 1 &lt;&lt; 26 plus 1, or 67108865, one above the highest flag and not a bit of its
    /// own.
    /// </summary>
    _End        = (1 << 26) + 1,
}
