/// <summary>
/// User levels at which parts of the main room open: BP is shown from Used, and the follow-up
/// tutorials run from CharacterEvolution.
/// </summary>
public static class eUserLevelType
{
	public const int Used = 3;
	public const int CharacterEvolution = 10;
}
