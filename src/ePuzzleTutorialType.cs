/// <summary>
/// Steps of the puzzle tutorial.
/// </summary>
public enum ePuzzleTutorialType
{
	Scenario1_Enter = 1,
	Scenario1_Battle1,
	Scenario1_Battle2,
	Scenario2_Enter,
	Scenario2_Battle1,
	Scenario2_Battle2,
	Scenario2_Battle3,
}
