/// <summary>
/// Map size of the dungeon board: MAP_SIZEX (12) columns by MAP_SIZEY (6) rows.
/// </summary>
public static class GameEnums
{
	public const int MAP_SIZEX = 12;
	public const int MAP_SIZEY = 6;
}
