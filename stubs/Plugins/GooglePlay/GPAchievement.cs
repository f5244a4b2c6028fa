// Stand-in of Android Native's GPAchievement: one achievement of the signed-in player and its state.
public class GPAchievement {
	public string Id;
	public string Name;
	public string Description;
	public GPAchievementType Type = GPAchievementType.TYPE_STANDARD;
	public GPAchievementState State = GPAchievementState.STATE_HIDDEN;
	public int CurrentSteps;
	public int TotalSteps;

	public GPAchievement(string id, string name) {
		Id = id;
		Name = name;
		Description = string.Empty;
	}
}
