/// <summary>
/// Index of P3GlobalDatas.aCurrSortType; the same number as eSortObjType.SuperBoss.
/// </summary>
public enum ePartyEtcSortType
{
	Array_SuperBoss = 7,
}
