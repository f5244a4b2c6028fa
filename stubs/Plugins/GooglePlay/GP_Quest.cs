// Stand-in of Android Native's GP_Quest: a Play Games quest and its state.
public class GP_Quest {
	public string Id;
	public string Name;
	public string Reward;
	public GP_QuestState state = GP_QuestState.STATE_OPEN;

	public GP_Quest(string id, string reward) {
		Id = id;
		Name = id;
		Reward = reward;
	}
}
