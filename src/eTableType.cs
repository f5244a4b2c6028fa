using UnityEngine;

// 클라가 서버의 테이블을 읽어들일 때 타입으로 사용할 것.
public enum eTableType
{
    _None = 0,

    /// <summary>
    /// Values start at 1 and follow order, so CharacterStat is 1 and Character is 8. Inserting
    /// mid-list renumbers every later table type, so new types go just before _End.
    /// </summary>
    CharacterStat = 1,
    CharacterPropensity,
    Characteristic, // 성격
    CharacterElementGrade,
    CharacterEnchantStat,
    CharacterElementEnchant,
    CharacterEnchant_x,
    Character,    //영웅 
    Skill,        //스킬
    Level,        //캐릭터 경험치 진행에 필요한 경험치
    Monster,      //몬스터
    Dungeon,      //던젼
    Item,         //아이템
    ItemDrop,     // 아이템 드랍.
    Shop,
    Craft,
    ItemEnchantUpStat,
    MonsterBurnning, //던전 빌런
    UserLevel,
    Constant, // 상수.
    Quest, // 퀘스트 텍스트.
    QuestDialogue, // 퀘스트 대사.
    SuperBossReward, // 격마전 보상.
    Achievement, // 업적.
    DungeonSuperBoss, // 격마전 보스.
    MapTile, // 던전 타일.
    FloorClearMission, // 던전 클리어 이벤트 보상.
    CharacterEnchant, // 영웅 강화.
    Help, // 도움말.
    PVPLeague, // PVP.
    ItemEnchant, // 아이템 강화.
    EtherConvert, // 에테르 교환.
    SkillEnchant, // 스킬 강화.
    CharacterAwaken, // 영웅 각성.
    SkillLearnEffect, // 스킬 습득 효과.
    CharacterEvolution, // 영웅 진화.
    SkillLearn, // 스킬 승급.
    SkillLearnMsg, // 스킬 승급 메시지.
    LanguageBan, // 필터링.
    Attendance, // 출석 이벤트.
    UserSkill, // 진형 스킬.
    BattleTip, // Battle Tip.
    Coupon, // 쿠폰 코드.
    ShopGroup,  // 랜덤샵 그룹.
    GiantBossReward, // 초거대몹 참여 보상.
    FirstPurchaseEventOpen, // 첫구매 이벤트 오픈 기간.
    DevilCastleLevel, // 악마성 던전 레벨.
    DevelCastleGuard,   // 악마성 곤충병
    KakaoInviteReward,  // 카카오 친구 초대 보상.

    _End
}
