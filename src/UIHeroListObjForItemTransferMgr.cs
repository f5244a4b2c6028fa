/*
 * Shows one hero as a scroll-list row where the user picks which equip slot should receive a
 * transfer item. Init stores the item, the character and an optional callback target, clears the
 * selection, fills the hero card and lays out the slot icons whose item type matches the transfer
 * item. Clicking an unlocked icon records its slot type, then sends the callback with this row, so
 * the receiver can read selectedEquipSlotType and GetCharacter. Awake wires the long-press popups
 * and drag-scroll forwarding once.
 */
using UnityEngine;

public class UIHeroListObjForItemTransferMgr : cUIScrollListBase
{
	public GameObject goHeroCardRoot;
	public UIHeroCard01Mgr scriptUIHeroCard01Mgr;
	public eEquipSlotType selectedEquipSlotType;

	P3Item _transferItem;
	P3Character _character;
	GameObject _targetObject;
	string _targetFunc;

    /// <summary>
    /// Only elements 1 and 2 are used. Awake wires those two, and UpdateEquipSlotInfo fills them
    /// from index 1 as matching slots are found.
    /// </summary>
    public UIItemIconMgr[] aScriptItemIconMgr = new UIItemIconMgr[3];

    #region UIHeroCard01Mgr
    void Awake()
    {
        // With no card assigned, one is taken from the prefab pool under goHeroCardRoot, which
        // must then be set because the lines below dereference the card.
        if (scriptUIHeroCard01Mgr == null)
        {
            var obj = P3PrefabMemoryPoolMgr.GetPrefab(P3PrefabMemoryPoolMgr.ePrefabType.HeroCard, goHeroCardRoot.transform);
            scriptUIHeroCard01Mgr = obj.GetComponent<UIHeroCard01Mgr>();
        }

        // A sender is added only where none exists yet. It routes long presses back to this object
        // by method name.
        if (scriptUIHeroCard01Mgr.GetComponent<LongPressEventSender>() == null)
            scriptUIHeroCard01Mgr.gameObject.AddComponent<LongPressEventSender>().Init(this.gameObject, "OnLongPressed_HeroCard");
        if (aScriptItemIconMgr[1].GetComponent<LongPressEventSender>() == null)
            aScriptItemIconMgr[1].gameObject.AddComponent<LongPressEventSender>().Init(this.gameObject, "OnLongPressed_ItemIcon");
        if (aScriptItemIconMgr[2].GetComponent<LongPressEventSender>() == null)
            aScriptItemIconMgr[2].gameObject.AddComponent<LongPressEventSender>().Init(this.gameObject, "OnLongPressed_ItemIcon");

        // UIDragScrollView lets a drag that starts on the card or an icon scroll the parent list.
        scriptUIHeroCard01Mgr.gameObject.AddComponent<UIDragScrollView>();
        aScriptItemIconMgr[1].gameObject.AddComponent<UIDragScrollView>();
        aScriptItemIconMgr[2].gameObject.AddComponent<UIDragScrollView>();
    }

    public P3Character GetCharacter()
    {
        return this._character;
    }

    void OnLongPressed_HeroCard()
    {
        Debug.Log("OnLongPressed_HeroCard");
        // Passes the hero card component to the main scene manager. With DontRequireReceiver,
        // nothing happens if that object has no handler.
        P3GlobalDatas.scriptMainSceneMgr.gameObject.SendMessage("OnHeroIconLongPress", scriptUIHeroCard01Mgr, SendMessageOptions.DontRequireReceiver);
    }
    /// <summary>
    /// Empty or locked icons were initialised with a null item, so they return without a popup.
    /// </summary>
    void OnLongPressed_ItemIcon(GameObject go)
    {
        var scriptItemIconMgr = go.GetComponent<UIItemIconMgr>();
        if (scriptItemIconMgr == null)
        {
            return;
        }

        var item = scriptItemIconMgr.item;
        if (item == null)
        {
            return;
        }

        P3SoundPlayer.Touch01();
        SystemMsgMgr.Instance.ShowItemMessage(string.Empty, string.Empty, item, SystemMsgMgr.Instance.gameObject, "CloseMessage", null);
    }
    /// <summary>
    /// Set as the click target only on unlocked icons. The slot is stored before the receiver is
    /// notified, so the receiver already sees the new value.
    /// </summary>
    void OnClicked_ItemIcon(eEquipSlotType equipSlotType)
    {
        Debug.Log("OnClicked_ItemIcon : " + equipSlotType);
        selectedEquipSlotType = equipSlotType;

		if (this._targetObject != null && this._targetFunc != null) {
			this._targetObject.SendMessage(this._targetFunc, this, SendMessageOptions.DontRequireReceiver);
		}
    }
	
	/// <summary>
	/// If targetObject or targetFunc is null, a click only updates selectedEquipSlotType and
	/// notifies no one.
	/// </summary>
	public void Init(P3Item transferItem, P3Character character, GameObject targetObject = null, string targetFunc = null)
	{
        this._transferItem = transferItem;
        this._character = character;
        this._targetObject = targetObject;
        this._targetFunc = targetFunc;

        this.selectedEquipSlotType = eEquipSlotType._None;

        this.scriptUIHeroCard01Mgr.Init(this._character, bShowMiniInfoWhenTouch: false);
        this.UpdateEquipSlotInfo();
	}

    void UpdateEquipSlotInfo()
    {
        // item_type is stored encrypted, so it is decrypted before it is compared with slot item
        // types.
        var transferItemType = (eItemType)Util.Decrypt(this._transferItem.tiItem.item_type);

        var count = 0;
        // Walks slot types 1 to 5 and keeps those whose item type equals the transfer item's. For
        // example, if slot types 2 and 3 match, they fill icons 1 and 2 in that order.
        for (int i = 1; i < 6; i++)
        {
            var equipSlotType = (eEquipSlotType)i;
            if (transferItemType != Util.GetItemTypeFromEquipSlotType(equipSlotType))
            {
                continue;
            }

            count++;

            var item = this._character != null ? this._character.aEquipSlots[i] : null;
            // The slot shows as locked when there is no character, when hero_type is not 1, or
            // when aEquipSlotLock is set. A locked icon gets no click target, and its lock state
            // comes from CanExtendEquipSlot, which is false when there is no character.
            if (this._character == null || this._character.tiCharacter.hero_type != 1 || this._character.aEquipSlotLock[i])
            {
                this.aScriptItemIconMgr[count].Init(equipSlotType, null, null, null);
                this.aScriptItemIconMgr[count].ShowItemIconLock(this._character != null && this._character.CanExtendEquipSlot((eEquipSlotType)i));
            }
            else
            {
                this.aScriptItemIconMgr[count].Init(equipSlotType, item, this.gameObject, "OnClicked_ItemIcon");
            }
        }
    }
    #endregion
}
