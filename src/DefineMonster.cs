/// <summary>
/// Monster and party counts of a dungeon floor as BattleNetworkLogic builds it: MAX monster blocks,
/// MON_MAX monsters in a super boss fight (the leader and four followers), MON_MAX_FRIEND true
/// bosses (at most the table's three) and MON_MAX_PARTY heroes, slots 1 to 4.
/// </summary>
public static class DefineMonster
{
	public const int MAX = 10;
	public const int MON_MAX = 5;
	public const int MON_MAX_FRIEND = 3;
	public const int MON_MAX_PARTY = 4;
}
