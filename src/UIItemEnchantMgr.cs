/*
 * Drives the list of material items used to enchant the equipped item, keeping the shared state on
 * a PanelItemEquipMgr. Init wires the sort buttons, clears the chosen material and rebuilds
 * everything. UpdateListContents fills _listItems with weapons and armour from the inventory, plus
 * any tutorial placeholders, and the infinite scroll view calls CallbackAddItemContent to bind
 * rows by index. Tapping an icon toggles the panel's currSelectedItem and refreshes the highlight,
 * the success-rate label and the enchant button. The button checks for a material and enough gold,
 * asks for confirmation, and on OK calls the panel's ProcItemEnchant.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIItemEnchantMgr : MonoBehaviour
{
	public UILabel labelCount;
	public UISortButtonListMgr2 scriptSortButtonListMgr;
    public PanelItemEquipMgr scriptPanelItemEquipMgr;
    public UIScrollViewInfinite scriptScrollView;
	public GameObject goSpriteItemIconSelected;
	public UILabel labelListMessage;
	public UIButton scriptButton;
	public UILabel labelButtonGold;

	SystemMsgMgr _SMMgr;
	/// <summary>
	/// Backs the scroll view, where row index n reads _listItems[n].
	/// </summary>
	List<P3Item> _listItems = new List<P3Item>();

	void Awake()
	{
		this._SMMgr = SystemMsgMgr.Instance.Init(null);
	}

	#region UI CallBack
	void OnClicked_SortButton()
	{
        // Hides the highlight before the rebuild. The selected item stays on the panel and is
        // highlighted again when its row is bound.
        this.UpdateMaterialItemSelectSprite(null);
        this.UpdateListContents();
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
        // RemoveAll passes each row object to CallbackRemoveItemContent, which removes the
        // components added in CallbackAddItemContent.
        scriptScrollView.RemoveAll(new UIScrollViewInfinite.RemoveObjDelegate(this.CallbackRemoveItemContent));
	}
    /// <summary>
    /// Called by the scroll view whenever a row object is bound to data index iIndex. Components
    /// are added only if missing, and the icon is re-initialised on every bind.
    /// </summary>
    void CallbackAddItemContent(UIListItem listItem, int iIndex)
    {
        P3Item item = this._listItems[iIndex];

        var inst = listItem.goTarget;

        if (inst.GetComponent<UIDragScrollView>() == null)
        {
            inst.AddComponent<UIDragScrollView>().scrollView = scriptScrollView;
        }

		if(inst.GetComponent<LongPressEventSender>() == null)
		{
			inst.AddComponent<LongPressEventSender>().Init(this.gameObject, "OnClicked_ItemLongPress");
		}

        inst.GetComponent<UIItemIconMgr>().Init(eEquipSlotType._None, item, this.gameObject, "OnClicked_Item");

        // Rows match the selection by iSN, so the highlight follows the selected item whenever its
        // row is bound again.
        if (scriptPanelItemEquipMgr.currSelectedItem != null && item.iSN == scriptPanelItemEquipMgr.currSelectedItem.iSN)
        {
            this.UpdateMaterialItemSelectSprite(inst);
        }
    }
    void CallbackRemoveItemContent(GameObject go)
    {
        Object.DestroyImmediate(go.GetComponent<UIDragScrollView>());
		Object.DestroyImmediate(go.GetComponent<LongPressEventSender>());
    }
	
	/// <summary>
	/// Overload for when an icon reports a P3Item. It finds the listed row whose item has the same
	/// iSN and passes it to the GameObject overload. If no row matches, nothing happens.
	/// </summary>
	void OnClicked_Item(P3Item item)
	{
		foreach(var uiListItem in this.scriptScrollView.GetObjList())
		{
			if(uiListItem.goTarget.GetComponent<UIItemIconMgr>().item.iSN == item.iSN)
			{
				OnClicked_Item(uiListItem.goTarget);
				break;
			}
		}
	}
	void OnClicked_Item(GameObject go)
	{
        var scriptUIItemIconMgr = go.GetComponent<UIItemIconMgr>();
        if (scriptUIItemIconMgr != null && scriptUIItemIconMgr.item != null)
        {
            var item = scriptUIItemIconMgr.item;
            // Clicking the selected item again deselects it, and clicking any other item replaces
            // the selection.
            if (scriptPanelItemEquipMgr.currSelectedItem != null && scriptPanelItemEquipMgr.currSelectedItem.iSN == item.iSN)
            {
                scriptPanelItemEquipMgr.currSelectedItem = null;
            }
            else
            {
                scriptPanelItemEquipMgr.currSelectedItem = item;
            }

            // After a deselect, this hides the highlight, because UpdateMaterialItemSelectSprite
            // checks currSelectedItem.
            this.UpdateMaterialItemSelectSprite(go);
            this.UpdateInfos();
            this.UpdateButtons();
        }
	}
	void OnClicked_ItemLongPress (GameObject go)
	{
		var scriptUIItemIconMgr = go.GetComponent<UIItemIconMgr> ();
		if (scriptUIItemIconMgr != null && scriptUIItemIconMgr.item != null) {
			var item = scriptUIItemIconMgr.item;

			this._SMMgr.ShowItemMessage(string.Empty, item, _SMMgr.gameObject, "CloseMessage");
		}
	}

	void OnClicked_ItemEnchant()
	{
        // Checks run in this order: a material is chosen, then there is enough gold, then the
        // confirmation popup. Each failed check shows a notice and returns.
        if (scriptPanelItemEquipMgr.currSelectedItem == null)
        {
            this._SMMgr.ShowMessage(Util.NSL("알림!"), Util.NSL("아이템 강화에는 재료 아이템이 필요합니다."), this._SMMgr.gameObject, "CloseMessage");
            return;
        }

        if (P3GameMgr.Instance.iGold < scriptPanelItemEquipMgr.iNeedGoldForEnchant)
		{
            this._SMMgr.ShowMessage(Util.NSL("알림!"), Util.NSL("아이템 강화에 필요한 골드가 부족합니다."), this._SMMgr.gameObject, "CloseMessage");
            return;
        }

        _SMMgr.ShowItemEnchantMessage(scriptPanelItemEquipMgr.equipedItem, scriptPanelItemEquipMgr.currSelectedItem, this.gameObject, "OnClicked_ItemEnchantOK", "OnClicked_CloseMessage");
	}
    void OnClicked_ItemEnchantOK()
    {
        // If CloseMessage returns false, the enchant is not started.
        if (!this._SMMgr.CloseMessage())
        {
            return;
        }

        scriptPanelItemEquipMgr.ProcItemEnchant();
    }

	void UpdateListContents()
	{
        // At or above the maximum enchant level, the rows are cleared, a message is shown and the
        // selection is dropped. The method returns before any list is built.
        if(scriptPanelItemEquipMgr.equipedItem.iEnchantLevel >= P3Constant.ITEM_ENCHANT__MAX_LEVEL)
        {
            this.ClearItemContents();

            if (this.labelListMessage.gameObject.activeSelf == false)
                this.labelListMessage.gameObject.SetActive(true);
            this.labelListMessage.text = Util.NSL("더 이상 강화할 수 없는 아이템입니다.");

            scriptPanelItemEquipMgr.currSelectedItem = null;

            return;
        }
        if (this.labelListMessage.gameObject.activeSelf)
            this.labelListMessage.gameObject.SetActive(false);

        this._listItems.Clear();
        // Only Weapon and Armor items qualify, compared after item_type is decrypted, and each one
        // is marked with the Select button type.
        foreach (var item in P3GameMgr.Instance.invenMgr.listItemSlots)
        {
			var itemType = Util.Decrypt(item.tiItem.item_type);
            if (itemType != (int)eItemType.Weapon && itemType != (int)eItemType.Armor)
            {
                continue;
            }

            item.buttonType = UIItemListObjMgr.eButtonType.Select;

            this._listItems.Add(item);

        }

		this._listItems.Sort(P3Item.CompareByEquipItemSortType);


		// The enchant tutorials put a placeholder item, built with Set(2, 0, 0, 1), at the front
		// and store it on the tutorial manager. In ItemEnchant1, when the stored tutorial flag is
		// not ItemEnchant1, a second placeholder goes in front and becomes the stored item. With a
		// server, the stored item's iSN is then set to 0.
		if (PanelTutorialMgr.isRunning) 
		{
			if(PanelTutorialMgr.currTutorialType == eTutorialType.ItemEnchant1 ||
			   PanelTutorialMgr.currTutorialType == eTutorialType.ItemEnchant2)
			{				
				var newItem = new P3Item();
				newItem.Set(2, 0, 0, 1);

				newItem.buttonType = UIItemListObjMgr.eButtonType.Select;
				
				this._listItems.Insert(0, newItem);
				
				PanelTutorialMgr.Instance.tempItemForTutorial = newItem;

                if(PanelTutorialMgr.currTutorialType == eTutorialType.ItemEnchant1 && P3TutorialMgr.GetTutotialTypeFlag() != eTutorialType.ItemEnchant1)
                {
                    newItem = new P3Item();
                    newItem.Set(2, 0, 0, 1);

                    newItem.buttonType = UIItemListObjMgr.eButtonType.Select;

					this._listItems.Insert(0, newItem);

					PanelTutorialMgr.Instance.tempItemForTutorial = newItem;
                }

                if (P3GlobalDatas.bUseServer)
					PanelTutorialMgr.Instance.tempItemForTutorial.iSN = 0;
			}
		}

        // The view is sized to the final count, so tutorial placeholders get rows too.
        scriptScrollView.Init(this._listItems.Count, P3PrefabMemoryPoolMgr.ePrefabType.ItemIcon, new UIScrollViewInfinite.ChangeIndexDelegate(this.CallbackAddItemContent));
        scriptScrollView.ResetPosition();

		if(this._listItems.Count > 0)
		{
			if(this.labelListMessage.gameObject.activeSelf)
			{
				this.labelListMessage.gameObject.SetActive(false);
			}
		}
		else
		{
			if(!this.labelListMessage.gameObject.activeSelf)	
			{
				this.labelListMessage.gameObject.SetActive(true);
			}

			this.labelListMessage.text = Util.NSL("선택할 수 있는 아이템이 없습니다.");
		}
	}
	void UpdateInfos()
	{
        var probability = 0f;

        if (scriptPanelItemEquipMgr.currSelectedItem != null)
        {
            if (scriptPanelItemEquipMgr.currSelectedItem != null)
            {
                // The rate is divided by 10000 and printed with two decimals. For example, 5000
                // becomes 0.5 and shows as "0.50%". With no selection the label shows "0.00%".
                probability = scriptPanelItemEquipMgr.equipedItem.GetItemEnchantSuccessRate(scriptPanelItemEquipMgr.currSelectedItem) / 10000f;
            }
        }
        labelCount.text = string.Format("{0:F2}%", probability);
	}

	/// <summary>
	/// Moves the one shared highlight sprite onto the given icon. The sprite is hidden when nothing
	/// is selected or no icon is given.
	/// </summary>
	void UpdateMaterialItemSelectSprite(GameObject goSelectItemIcon)
	{
        if (scriptPanelItemEquipMgr.currSelectedItem == null || goSelectItemIcon == null)
        {
			if(this.goSpriteItemIconSelected.activeSelf)
			{
            	this.goSpriteItemIconSelected.SetActive(false);
			}
        }
        else
		{
			if(!this.goSpriteItemIconSelected.activeSelf)
			{
            	this.goSpriteItemIconSelected.SetActive(true);
			}

			this.goSpriteItemIconSelected.transform.position = goSelectItemIcon.transform.position;
		}
	}

	void UpdateButtons()
	{
		var equipedItem = scriptPanelItemEquipMgr.equipedItem;
		var selectedItem = scriptPanelItemEquipMgr.currSelectedItem;

        // Without a selected material that has both item and enchant data, the button is disabled
        // and the cost shows "0".
        if (selectedItem == null || selectedItem.tiItem == null || selectedItem.tiItemEnchant == null)
		{
			this.scriptButton.isEnabled = false;
			this.labelButtonGold.text = "0";
			return;
		}

		// The cost is stored on the panel, where OnClicked_ItemEnchant compares it with the
		// player's gold.
		scriptPanelItemEquipMgr.iNeedGoldForEnchant = equipedItem.GetItemEnchantNeedGold();

		// Zero is handled on its own because the "#,#" format writes zero as an empty string.
		if(scriptPanelItemEquipMgr.iNeedGoldForEnchant == 0)
		{
			this.labelButtonGold.text = "0";
		}
		else if(scriptPanelItemEquipMgr.iNeedGoldForEnchant > P3GameMgr.Instance.iGold)
		{
			// NGUI colour markup turns the cost red when gold is short. "#,#" adds group
			// separators, so 12500 becomes "12,500".
			this.labelButtonGold.text = string.Format("[c][FF0000]{0:#,#}[-][/c]", scriptPanelItemEquipMgr.iNeedGoldForEnchant);
		}
		else
		{
			this.labelButtonGold.text = string.Format("{0:#,#}", scriptPanelItemEquipMgr.iNeedGoldForEnchant);
		}

		if(scriptPanelItemEquipMgr.currSelectedItem != null)
		{
			this.scriptButton.isEnabled = true;			
		}
		else
		{
			this.scriptButton.isEnabled = false;
		}
	}

	void UpdateAllContents(bool bClearList, bool bEnterAni)
	{
		if(bClearList)
		{
			this.ClearItemContents();
		}

		this.UpdateListContents();
        this.UpdateMaterialItemSelectSprite(null);
		this.UpdateInfos();
		this.UpdateButtons();
	}

    public void Refresh()
    {
        this.UpdateAllContents(true, false);
    }

    /// <summary>
    /// The panel reference is set first because every update step reads shared state from it.
    /// </summary>
    public void Init(PanelItemEquipMgr scriptPanelItemEquipMgr)
    {
        this.scriptPanelItemEquipMgr = scriptPanelItemEquipMgr;

        this.scriptSortButtonListMgr.Init(eSortObjType.EquipItem, this.gameObject, "OnClicked_SortButton");

        scriptPanelItemEquipMgr.currSelectedItem = null;

        if (this.goSpriteItemIconSelected.activeSelf)
        {
            this.goSpriteItemIconSelected.SetActive(false);
        }

        this.UpdateAllContents(true, false);
    }
}
