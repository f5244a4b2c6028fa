/// <summary>
/// Which scene object a network request answers to.
/// </summary>
public enum eNetworkObjectType
{
	DataTable = 1,
	Tutorial,
	DungeonScene,
	MainScene,
	MainScene_BattleReady,
	MainScene_Tower,
	MainScene_HeroDetail,
	MainScene_HeroSelect,
	MainScene_HeroAndBag,
	MainScene_HeroSummon,
	MainScene_HeroEnchant,
	MainScene_HeroEvolution,
	MainScene_HeroExpCompose,
	MainScene_Item,
	MainScene_Skill,
	MainScene_UserSkill,
	MainScene_Shop,
	MainScene_EventShop,
	MainScene_EventTower,
	MainScene_LetterBox,
	MainScene_Friend,
	MainScene_FriendRoom,
	MainScene_Assist,
	MainScene_PVP,
	MainScene_PVPLeagueReward,
	MainScene_Castle,
	MainScene_SuperBoss,
	MainScene_Cheat,
}
