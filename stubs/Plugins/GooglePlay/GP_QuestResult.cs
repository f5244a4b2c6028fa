// Stand-in of Android Native's GP_QuestResult: the outcome of accepting or completing quests, with the reward.
public class GP_QuestResult : GooglePlayResult {
	public string reward;
	public GP_Quest quest;

	public GP_QuestResult(int code, string message, GP_Quest quest) : base(code, message) {
		this.quest = quest;
		this.reward = quest != null ? quest.Reward : string.Empty;
	}
}
