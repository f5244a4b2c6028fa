/// <summary>
/// A hero's grade, One (1) to Six (6), as the character table's grade column holds it.
/// </summary>
public static class eCharacterGrade
{
	public const int One = 1;
	public const int Two = 2;
	public const int Three = 3;
	public const int Four = 4;
	public const int Five = 5;
	public const int Six = 6;
}
