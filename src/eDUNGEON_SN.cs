/// <summary>
/// Dungeon table indexes the code names: F_05 is floor 5 of the normal tower.
/// </summary>
public static class eDUNGEON_SN
{
	public const int F_05 = 5;
}
