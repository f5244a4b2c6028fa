/// <summary>
/// Sort orders of the friend list; the numbers are the sort buttons' indexes.
/// </summary>
public enum eFriendSortType
{
	Level = 1,
	DPSendable,
	LastLogin,
}
