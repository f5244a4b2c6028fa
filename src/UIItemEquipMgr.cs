/*
 * Lists inventory items that fit the equip slot currently selected on a PanelItemEquipMgr, so the
 * user can pick one to equip. Init copies that slot type, wires sorting and rebuilds the list.
 * UpdateListContents filters and sorts the inventory into _listItems, adds a tutorial placeholder
 * when needed and sizes the infinite scroll view, which binds rows through CallbackAddItemContent.
 * Row clicks go straight to the panel's OnClicked_ItemEquip, so this class keeps no selection of
 * its own.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIItemEquipMgr : MonoBehaviour
{
	public UILabel labelCount;
	public UISortButtonListMgr2 scriptSortButtonListMgr;
    public PanelItemEquipMgr scriptPanelItemEquipMgr;
    public UIScrollViewInfinite scriptScrollView;
	public GameObject goLabelNoListMessage;

	SystemMsgMgr _SMMgr;
	/// <summary>
	/// Copied only in Init. If the panel's slot type changes later, the list uses the new type only
	/// after Init runs again.
	/// </summary>
	eEquipSlotType _currSelectedEquipSlotType;
	List<P3Item> _listItems = new List<P3Item>();

	void Awake()
	{
		this._SMMgr = SystemMsgMgr.Instance.Init(null);
	}

	#region UI Callback
	void OnClicked_SortButton()
	{
        this.UpdateListContents(false);
	}
	void OnClicked_CloseMessage()
	{
		this._SMMgr.CloseMessage();
	}
	void OnDisable()
	{
		this.ClearItemContents();
	}
	#endregion

	void ClearItemContents()
	{
        scriptScrollView.RemoveAll(new UIScrollViewInfinite.RemoveObjDelegate(this.CallbackRemoveItemContent));
	}
    void CallbackAddItemContent(UIListItem listItem, int iIndex)
    {
        P3Item item = this._listItems[iIndex];

        var inst = listItem.goTarget;

        if (inst.GetComponent<UIDragScrollView>() == null)
        {
            inst.AddComponent<UIDragScrollView>().scrollView = scriptScrollView;
        }

		// Each row gets the panel's equipped item to compare against, and clicks go to the panel,
		// not to this object.
		inst.GetComponent<UIItemListObjMgr>().Init(item, scriptPanelItemEquipMgr.equipedItem, item.buttonType, scriptPanelItemEquipMgr.gameObject, "OnClicked_ItemEquip");
    }
    void CallbackRemoveItemContent(GameObject go)
    {
        Object.DestroyImmediate(go.GetComponent<UIDragScrollView>());
    }
    void UpdateListContents(bool bEnterAni)
	{
		var itemType = Util.GetItemTypeFromEquipSlotType(this._currSelectedEquipSlotType);

		this._listItems.Clear();
		foreach(var item in P3GameMgr.Instance.invenMgr.listItemSlots)
		{
		    // Keeps only items whose decrypted item_type equals the item type for the selected
		    // slot.
		    if ((int)itemType != Util.Decrypt(item.tiItem.item_type))
            {
                continue;
            }

			item.buttonType = UIItemListObjMgr.eButtonType.Select;
			
			this._listItems.Add(item);
		}

		this._listItems.Sort(P3Item.CompareByEquipItemSortType);
		
		// In the ItemEquipForEnchant tutorial, a placeholder built with Set(5, 0, 0, 1) is placed
		// first and stored on the tutorial manager. With a server, its iSN is set to 0.
		if(PanelTutorialMgr.isRunning)
		{
			if(PanelTutorialMgr.currTutorialType == eTutorialType.ItemEquipForEnchant)
			{				
				var newItem = new P3Item();
				newItem.Set(5, 0, 0, 1);
				if(P3GlobalDatas.bUseServer)
					newItem.iSN = 0;
				newItem.buttonType = UIItemListObjMgr.eButtonType.Select;
				
				this._listItems.Insert(0, newItem);
				
				PanelTutorialMgr.Instance.tempItemForTutorial = newItem;
			}
		}
		
		scriptScrollView.Init(this._listItems.Count, P3PrefabMemoryPoolMgr.ePrefabType.ItemListObj, new UIScrollViewInfinite.ChangeIndexDelegate(this.CallbackAddItemContent));
        scriptScrollView.ResetPosition();

		if(this._listItems.Count > 0)
		{
			if(this.goLabelNoListMessage.activeSelf)
			{
				this.goLabelNoListMessage.SetActive(false);
			}
		}
		else
		{
			if(!this.goLabelNoListMessage.activeSelf)	
			{
				this.goLabelNoListMessage.SetActive(true);
			}
		}
	}
	void UpdateInfos()
	{
        // Shows the list length, which includes any tutorial placeholder.
        this.labelCount.text = this._listItems.Count.ToString();
	}

	public void UpdateAllContents(bool bClearList, bool bEnterAni)
	{
		if(bClearList)
		{
			this.ClearItemContents();
		}
		
		this.UpdateListContents(bEnterAni);
		this.UpdateInfos();
	}

    public void Init(PanelItemEquipMgr scriptPanelItemEquipMgr)
    {
        this.scriptPanelItemEquipMgr = scriptPanelItemEquipMgr;

        this._currSelectedEquipSlotType = scriptPanelItemEquipMgr.currSelectedEquipSlotType;

        this.scriptSortButtonListMgr.Init(eSortObjType.EquipItem, this.gameObject, "OnClicked_SortButton");
        
        this.UpdateAllContents(true, false);
    }

    /// <summary>
    /// Passes every row object in the scroll view to the enter/exit manager, so the rows move with
    /// the panel's transitions.
    /// </summary>
    public void PanelAddMoveObjects(UIEnterExitMgr scriptEnterExitMgr)
    {
        foreach (var listItem in this.scriptScrollView.GetObjList())
        {
            scriptEnterExitMgr.AddMoveObjects(listItem.goTarget, false);
        }
    }
}
