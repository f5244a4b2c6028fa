/// <summary>
/// Hair colour, the index of CharGenerator's colour table (1 to 21); 1 is white, and empty takes
/// the plain texture.
/// </summary>
public enum eHairColor
{
	empty = 0,
	White = 1,
}
