/// <summary>
/// State of a quest: _None, Open, Complete, RewardComplete in that order; Lock before it opens.
/// </summary>
public enum eQuestState
{
	_None = 0,
	Lock,
	Open,
	Progress,
	Complete,
	RewardComplete,
}
