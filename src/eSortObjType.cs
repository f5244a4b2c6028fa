public enum eSortObjType
{
    _None = 0,

    /// <summary>
    /// The explicit 1 pins Hero, and later members count up to HeroEvolution at 9.
    /// </summary>
    Hero = 1,       // 영웅
    Item,           // 아이템
    EquipItem,      // 장비 아이템
    Friend,         // 친구
    Quest,          // 퀘스트.
    HeroCollection, // 도감.
    SuperBoss,      // 격마전.
    Assist,         // 지원 캐릭.
    HeroEvolution,  // 진화 캐릭
    _End
}
