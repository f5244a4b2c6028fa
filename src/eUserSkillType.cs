/// <summary>
/// type1 values of the user skill table; type 0 is the level-0 skill that opens a slot.
/// </summary>
public static class eUserSkillType
{
	public const int none = 0;
}
