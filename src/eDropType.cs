/// <summary>
/// Type column of the item drop table: 1 is an item.
/// </summary>
public enum eDropType
{
	Item = 1,
	Hero,
	Gold,
	Jewel,
	Cash,
}
