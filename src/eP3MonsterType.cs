/// <summary>
/// Monster kinds.
/// </summary>
public enum eP3MonsterType
{
	Normal = 1,
}
