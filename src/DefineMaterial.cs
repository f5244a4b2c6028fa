/// <summary>
/// Material slots of a floor, 1 to MAX - 1, as eMaterialType numbers them (11 slots with 0 unused).
/// </summary>
public static class DefineMaterial
{
	public const int MAX = 11;
}
