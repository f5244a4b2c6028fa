/// <summary>
/// Index of the cleared floor arrays; NORMAL is the normal tower (eTowerType.Normal, 1).
/// </summary>
public enum eDungeonLevelType
{
	NORMAL = 1,
}
