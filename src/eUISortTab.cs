/// <summary>
/// Index of P3GlobalDatas.aCurrSortType; the same number as eSortObjType.Friend.
/// </summary>
public enum eUISortTab
{
	Friends = 4,
}
