/// <summary>
/// Normal is pinned at 1, and declaration order then gives EventGiant 15 and _End 16.
/// </summary>
public enum eTowerType
{
    _None = 0,
    Normal = 1,      // 일반 횃불
    Elite,           // 엘리트 횃불
    Event,           // 이벤트 횃불
    PVP,             // pvp
    SuperBoss,       // 격마전
    Week,            // 주간 던전
    Element,         // 속성 던전
    Wave,            // 웨이브 던전
    GaintBoss,       // 초거대몹
    Castle,         // 악마성
    EventRandomGiantBoss,    // 초거대몹 이벤트 랜덤.
    EventSummonGiantBoss,    // 초거대몹 이벤트 소환.
    EventNpcShop,            // 기사단장 알프레드 상점 이벤트 던전.
    EventNpcPresent,         // 기사단장 알프레드 선물교환 이벤트 던전.
    EventGiant,            // 진화 재료 이벤트 던전.
    _End,

    // Other names the callers use for the same towers; from 101 on, tower types past _End.
    ARENA = PVP,
    SUPER_BOSS = SuperBoss,
    ABYSS = Wave,
    GIANTBOSS = GaintBoss,
    DEVIL_CASTLE = Castle,
    eTowerType_EssenceDungeon = 101,
    eTowerType_SoulDungeon,
    eTowerType_EquipDungeon,
}
