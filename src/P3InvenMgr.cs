/*
 * Keeps the player's inventory as a list of P3Item slots, capped by iMaxItemSlotCount, and applies
 * both server-reported item changes and local adds and removes to that list. The NProc_ methods
 * find items by serial number and overwrite or drop them with the server's values. AddItem and
 * RemoveItem work by item index instead: element, material and token items change counters on
 * P3GameMgr.Instance rather than slots, stackable items are merged into stacks of at most 99, and
 * other items take one slot each. Lookups scan the list linearly and return the first match.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
 
[Serializable]
public class P3InvenMgr {
	/// <summary>
	/// Each entry occupies one slot whatever its iCount, so a stack of 99 and a single item both
	/// count once against iMaxItemSlotCount.
	/// </summary>
	public List<P3Item> listItemSlots = new List<P3Item>();
	/// <summary>
	/// AddItem refuses to open a slot once the list has reached this count; NProc_AddItem appends
	/// server items without checking it.
	/// </summary>
	public int iMaxItemSlotCount = 50;

    /// <summary>
    /// Scratch list reused by RemoveItem so that emptied stacks are removed only after the foreach
    /// over listItemSlots has finished, since removing during that enumeration would throw.
    /// </summary>
    private List<P3Item> _listForRemoveItem = new List<P3Item>();
	
	///////////////////////////////////////////////////////////////////
	//
	// 서버 요청 결과 처리
	//
	///////////////////////////////////////////////////////////////////

    public P3Item GetItem(long iItemSN)
    {
        // Returns the first item whose serial number matches, or null if none does.
        foreach (P3Item item in listItemSlots) {
            if (item.iSN == iItemSN)
                return item;
        }

        return null;
    }

    public P3Item GetItem(int iItemIndex)
    {
        // Index-only lookup matches only items at enchant level 0.
        return GetItem(iItemIndex, 0);
    }

	public P3Item GetItem( int iItemIndex, int iEnchantLevel ) {
		// First item matching both index and enchant level; null if none.
		foreach( P3Item item in listItemSlots ) {
			if( item.iIndex == iItemIndex && item.iEnchantLevel == iEnchantLevel ) 
				return item;
		}

		return null;
	}

    public int GetStackableItemTotalCount(int iItemIndex)
    {
        int iTotalCount = 0;

        // Sums iCount over every stack of this index; 0 when the item is not held.
        foreach (P3Item item in listItemSlots) {
            if (item.iIndex == iItemIndex)
                iTotalCount += item.iCount;
        }

        return iTotalCount;
    }

    /// <summary>
    /// 주어진 아이템을 획득 가능한 최대 갯수. (남은 슬롯칸 * 99개 + 남은 기존 아이템의 수)
    /// </summary>
    public int GetStackableItemMaxAddAbleCount(int iItemIndex)
    {
        int iRetVal = 0;

		// Example: stacks of 90 and 99 of this index with 3 empty slots give 9 + 0 + 3 * 99 = 306.
		foreach (P3Item item in listItemSlots)
		{
			if (item.iIndex == iItemIndex)
				iRetVal += (99 - item.iCount);
		}

		iRetVal += (this.GetEmptySlotCount () * 99);

        return iRetVal;
    }

    public int GetEmptySlotCount()
    {
        return iMaxItemSlotCount - listItemSlots.Count;
    }

	/// <summary>
	/// The server count is taken as the item's new total. A new P3Item is created only when no slot
	/// has the same serial number, the bonus stat flags are always reset to 0, and the result is
	/// always true.
	/// </summary>
	public bool NProc_AddItem( dralelor.Item serverItem ) {
		P3Item existItem = null;
		foreach( P3Item item in this.listItemSlots ) {
			if( serverItem.sn == item.iSN ) {
				existItem = item;
				break;
			}
		}

		// 기존 아이템이 없는 경우.
		if( existItem == null ) {
			// The constructor draws a serial number from P3GameMgr, which Set replaces with the
			// server's sn straight away.
			P3Item item = new P3Item();
			item.Set(
				serverItem.sn,
				serverItem.code,
				serverItem.enchant_level,
                serverItem.enchant_exp,
                serverItem.count,
                0,
                0
			);
			this.listItemSlots.Add( item );
		}
		else {
			existItem.Set(
				serverItem.sn,
				serverItem.code,
				serverItem.enchant_level,
                serverItem.enchant_exp,
                serverItem.count,
                0
                ,
                0
            );
		}

		return true;
	}

	//////////////////////////////////////////////////////////////////
	//
	// 사용자 직접 인벤 관리
	//
	//////////////////////////////////////////////////////////////////

	public bool AddItem ( P3Item addItem ) {
		
        // Reads the type from the item's table row, so addItem.tiItem must resolve to a row.
        eItemType itemType = (eItemType)Util.Decrypt( addItem.tiItem.item_type );

        switch (itemType)
        {
            case eItemType.Element:
                {
                    eElement element = Util.GetElementTypeByItemIndex( addItem.iIndex );
                    // If the index maps to no element, the break below falls through to the slot
                    // logic, and the item is stored as an ordinary inventory item.
                    if (element > eElement._None)
                    {
                        P3GameMgr.Instance.aElements[(int)element] += addItem.iCount;
                        return true;
                    }
                }
                break;
            case eItemType.Material:
                {
                    eMaterialType materialType = Util.GetMaterialTypeByItemIndex( addItem.iIndex );
                    if (materialType > eMaterialType._None)
                    {
                        P3GameMgr.Instance.aMaterials[(int)materialType] += addItem.iCount;
                        return true;
                    }
                }
                break;
            case eItemType.Material_Token:
                {
                    eTokenType tokenType = Util.GetTokenTypeByItemIndex( addItem.iIndex );
                    if (tokenType > eTokenType._None)
                    {
                        P3GameMgr.Instance.aTokens[(int)tokenType] += addItem.iCount;
                        return true;
                    }
                }
                break;
        }

        // Existing stacks of the same index are topped up in list order before new slots are
        // opened. Example: one stack of 95 plus 210 added fills that stack to 99, then opens new
        // slots of 99, 99 and 8.
        if (P3Item.IsStackableItem(addItem))
        {
            int iRemainAddCount = addItem.iCount;
            int iRemainTotalCount = 0;

            foreach (P3Item item in listItemSlots)
            {
                if (item.iIndex == addItem.iIndex && item.iCount < 99)
                {
                    iRemainTotalCount = item.iCount + iRemainAddCount;
                    if (iRemainTotalCount > 99)
                    {
                        item.iCount = 99;
                        iRemainAddCount = iRemainTotalCount - 99;
                    }
                    else
                    {
                        item.iCount = iRemainTotalCount;
                        iRemainAddCount = 0;
                        break;
                    }
                }
            }

            // 더 추가할 아이템이 남았다면..
            if (iRemainAddCount > 0)
            {
                while (iRemainAddCount != 0)
                {
                    // Running out of slots here returns false, but stacks already topped up and
                    // slots already opened stay in the list, so the add can be partial.
                    if (this.listItemSlots.Count >= this.iMaxItemSlotCount)
                    {
                        return false;
                    }

                    // New stacks get fresh serial numbers and enchant level 0; the addItem object
                    // itself is never stored on this path.
                    P3Item item = new P3Item();
                    if (iRemainAddCount > 99)
                    {
                        item.Set(addItem.iIndex, 0, 99);
                        iRemainAddCount -= 99;
                    }
                    else
                    {
                        item.Set(addItem.iIndex, 0, iRemainAddCount);
                        iRemainAddCount = 0;
                    }

                    this.listItemSlots.Add(item);
                }
            }
        }
        else
        {
            if (this.listItemSlots.Count >= this.iMaxItemSlotCount)
            {
                return false;
            }

            // A non-stackable item is stored as the very object passed in.
            this.listItemSlots.Add(addItem);
        }

		return true;
	}

	/// <summary>
	/// The server's count is the amount left after removal: above 0 the slot is overwritten, 0 or
	/// less drops the slot. Returns false only when no slot has that serial number.
	/// </summary>
	public bool NProc_RemoveItem( dralelor.Item serverItem ) {

		P3Item existItem = null;
		foreach( P3Item item in this.listItemSlots ) {
			if( serverItem.sn == item.iSN ) {
				existItem = item;
				break;
			}
		}

		// 해당 아이템이 없는 경우에는 말이 안되는데..
		if(existItem == null) {
			return false;
		}

		if(serverItem.count > 0) {
			existItem.Set(
				serverItem.sn,
				serverItem.code,
				serverItem.enchant_level,
                serverItem.enchant_exp,
                serverItem.count,
                0,
                0
			);
		}
		else {
			this.listItemSlots.Remove( existItem );
		}

		return true;
	}

	public bool RemoveItem( P3Item removeItem ) {
        // Both a null item and serial number 0 count as nothing to remove and report success.
        if (removeItem == null)
            return true;

        if (removeItem.iSN == 0)
            return true;

        eItemType itemType = (eItemType)Util.Decrypt(removeItem.tiItem.item_type);

        switch (itemType)
        {
            // These types change no slots here.
            case eItemType.Element:
            case eItemType.Material:
            case eItemType.Material_Token:
                // 서버의 databox에서 소비함.
                break;
            default:
                // 스택 가능 아이템일 경우...
                if (P3Item.IsStackableItem(removeItem))
                {
                    // Consumes stacks of the same index in list order. Example: stacks of 99 and
                    // 40 with 120 to remove mark the first stack for removal, leaving 21, and cut
                    // the second stack to 19.
                    int iRemainRemoveCount = removeItem.iCount;
                    _listForRemoveItem.Clear();

                    foreach (P3Item item in listItemSlots)
                    {
                        if (item.iIndex == removeItem.iIndex)
                        {
                            int iRemainCount = item.iCount - iRemainRemoveCount;
                            if (iRemainCount <= 0)
                            {
                                iRemainRemoveCount -= item.iCount;
                                _listForRemoveItem.Add(item);
                            }
                            else
                            {
                                item.iCount -= iRemainRemoveCount;
                                iRemainRemoveCount = 0;
                                break;
                            }
                        }
                    }

                    if (_listForRemoveItem.Count > 0)
                    {
                        foreach (P3Item item in _listForRemoveItem)
                        {
                            listItemSlots.Remove(item);
                        }
                        _listForRemoveItem.Clear();
                    }

                    // When the stacks hold too few items, the stacks already emptied have been
                    // removed anyway before false is returned.
                    if (iRemainRemoveCount > 0)
                    {
                        Debug.Log("@@@ invenMgr. consume item remove error. count over!");
                        return false;
                    }
                }
                else
                {
                    // Removes the given instance from the list without checking its count.
                    listItemSlots.Remove(removeItem);
                }
                break;
        }

		return true;
	}

	public bool isElementItem( int iItemIndex ) {
		// Decides by fixed item indexes rather than by the table item_type that AddItem and
		// RemoveItem use.
		switch ( iItemIndex ) {
			case 38:	// 빨강.
			case 39:	// 녹색
			case 40:	// 노랑
			case 41:	// 파랑
			case 42:	// 어둠
			case 43:	// 빛
				return true;
			default:
				return false;
		}
	}

	public bool isMaterialItem( int iItemIndex ) {
		switch ( iItemIndex ) {
			case 44:	// 광석
			case 45:	// 약초
			case 46:	// 문양
			case 47:	// 경갑 
			case 48:	// 중갑
			case 49:	// 판금
				return true;
			default:
				return false;
		}
	}

    public bool HaveItemByGrade(int iItemGrade)
    {
        // Grades of 0 or below are searched as grade 1. CanProcItemEnchant passes the enchanted
        // item's grade minus one, so a grade-1 item looks for grade-1 material.
        if (iItemGrade <= 0)
            iItemGrade = 1;

        for (int i = 0; i < listItemSlots.Count; i++)
        {
            P3Item item = listItemSlots[i];

            if (item.tiItem.grade == iItemGrade)
            {
                // Only Ring and Earring items count, compared against the raw table item_type.
                if (item.tiItem.item_type == (int)eItemType.Ring ||
                    item.tiItem.item_type == (int)eItemType.Earring)
                {
                    return true;
                }
            }
        }

        return false;
    }
}
