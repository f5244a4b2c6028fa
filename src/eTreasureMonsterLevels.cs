/// <summary>
/// Star grades of the treasure monster, one (1) to six (6).
/// </summary>
public enum eTreasureMonsterLevels
{
	one = 1,
	six = 6,
}
