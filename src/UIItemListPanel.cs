using UnityEngine;

/// <summary>
/// The bag's item list. Its kinds keep their sort choice in P3GlobalDatas.aCurrSortType at the same
/// index as the sort buttons (UISortButtonListMgr2) give them.
/// </summary>
public class UIItemListPanel : MonoBehaviour
{
	public enum eItemListKindType
	{
		Consum = eSortObjType.Item,
		Equip = eSortObjType.EquipItem,
	}
}
