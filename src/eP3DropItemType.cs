/// <summary>
/// Drop kinds of a castle reward, the same numbers as eDropType.
/// </summary>
public enum eP3DropItemType
{
	Item = 1,
	Hero,
	Gold,
	Jewel,
}
