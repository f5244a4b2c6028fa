// Stand-in of Android Native's GP_AchievementResult: the outcome of an achievement update.
public class GP_AchievementResult : GooglePlayResult {
	public string achievementId;

	public GP_AchievementResult(int code, string message, string achievementId) : base(code, message) {
		this.achievementId = achievementId;
	}
}
