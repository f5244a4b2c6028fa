/// <summary>
/// Board and counter sizes of the puzzle dungeon: TILE_WIDTH (12) by TILE_HEIGHT (6) tiles,
/// TILE_TOTAL (72), indexed y * 12 + x; elements 1 to ELEMENT_COUNT - 1, materials 1 to
/// MATERIAL_MAX - 1, enchant stones 1 to STONE_MAX.
/// </summary>
public static class Constants
{
	public const int TILE_WIDTH = 12;
	public const int TILE_HEIGHT = 6;
	public const int TILE_TOTAL = TILE_WIDTH * TILE_HEIGHT;

	public const int ELEMENT_COUNT = (int)eElement._End;
	public const int MATERIAL_MAX = 11;
	public const int STONE_MAX = 6;
}
