/// <summary>
/// Tutorial steps carry explicit numbers grouped in blocks of a hundred, so the hundreds part tells
/// the phase: 302 HeroExp sits in the 300 block beside Scenario3_Clear. Several blocks close on an
/// x99 value, such as 299 OfflineModeComplete, 399 Phase1Complete or 499 Reward2. The numbering has
/// gaps, with no 600 block and nothing between 1501 and 2001, so stepping by one does not reach the
/// next step. _End is 9999, above every step.
/// </summary>
public enum eTutorialType
{
    _None = 0,
    InputUserNickName = 1,

    Scenario1_Clear = 100,
    HeroSummon = 101,
    GetPartyMemberA = 102,

    Scenario2_Clear = 200,
    Scenario2_Complete = 201,
    ChapterReward = 202,
    HeroSummon2 = 203,
    GetPartyMemberB = 204,
    OfflineModeComplete = 299,

    Scenario3_Clear = 300,
    Scenario3_Complete = 301,
    HeroExp = 302,
    RecvQuestReward = 303,
    RecvAchievementReward = 304,
    Reward1 = 305,
    RecvLetter = 306,
    Phase1Complete = 399,

    RecvChapterClear = 401,
    ChangePartyMember = 402,
    PartyFormation = 403,
    Reward2 = 499,

    Simulation = 501,
    EliteTower_Open = 502,
    EliteTower1_Clear = 503,
    EliteTower1_Complete = 504,
    ItemEquipForEnchant = 505,
    ItemEnchant1 = 506,
    ItemEnchant2 = 507,
    ItemReEnchant = 508,
    ItemTransfer = 509,
    Reward3 = 599,

    HeroEnchant = 701,
    Reward4 = 799,

    SkillEnchant = 801,
    Reward5 = 899,

    UserSkill = 901,
    Reward6 = 999,

    HeroEvolution1 = 1001,
    HeroEvolution2 = 1002,
    PVP = 1003,
    PVPComplete = 1004,
    Reward7 = 1099,

    SkillLearn = 1101,
    Reward8 = 1199,

    HeroAwaken = 1201,
    Reward9 = 1299,

    WeekTower_Open = 1301,
    WeekTower1_Clear = 1302,
    WeekTower1_Complete = 1303,
    HeroExp2 = 1304,
    Reward10 = 1399,

    ElementTower_Open = 1401,
    Reward11 = 1499,

    WaveDungeon_Open = 1501,

    GiantBoss_Open = 2001,

    WantedMon_Open = 2401,
    WantedMon_Complete = 2402,

    DevilCastle_Open = 2501,

    _End = 9999
}
