/// <summary>
/// Element numbers of the monster table, the same as eElement (Fire 1, Wind 4, Dark 5). The file
/// is named apart from eElement.cs, as the two names differ only in case.
/// </summary>
public enum eELEMENT
{
	FIRE = 1,
	WIND = 4,
	DARK = 5,
}
