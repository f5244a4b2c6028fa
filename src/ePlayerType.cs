/// <summary>
/// Side of a battle unit.
/// </summary>
public enum ePlayerType
{
	Character = 1,
	Monster,
}
