/// <summary>
/// type column of the quest table; Max sizes the per-type arrays (types 1 to Max - 1).
/// </summary>
public enum eQuestType
{
	Scenario = 1,
	Day,
	Week,
	Sub,
	Prolog,
	Max,
}
