/// <summary>
/// Battle sizes: five fighters a side, one per formation position. The HP gauge arrays of both
/// sides are walked by cMaxNumCharacters, so cMaxNumMonsters is never smaller.
/// </summary>
public static class BattleDefine
{
	public const int cMaxNumCharacters = 5;
	public const int cMaxNumMonsters = 5;
}
