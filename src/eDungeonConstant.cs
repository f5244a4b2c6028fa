/// <summary>
/// Tower type numbers of the dungeon table, as eTowerType numbers them (SuperBoss 5, Week 6);
/// the tutorial and puzzle types follow _End of eTowerType.
/// </summary>
public enum eDungeonConstant
{
	TOWER_SUPERBOSS = 5,
	TOWER_WEEKLYBOSS = 6,
	TOWERTYPE_TUTORIAL_BATTLE = 16,
	TOWERTYPE_PUZZLEPUZZLE,
	TOWERTYPE_BATTLETUTORIAL,
	TOWERTYPE_PYRAMID,
}
