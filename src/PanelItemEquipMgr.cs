/*
 * Runs the equipment panel for one character's equip slot, with tabs for equipping, enchanting,
 * re-enchanting and transferring the item in that slot. Init reads the selected character and slot
 * from P3GlobalDatas, and InitComplete picks the starting tab at the end of the frame and plays
 * the entry animation. Tab clicks go through ProcTabButton, which gates the tab, swaps the visible
 * content root and slides it in. Each action either sends a server request when
 * P3GlobalDatas.bUseServer is set, or applies the change locally and calls the same completion
 * method a server reply would reach. Replies arrive in RecvEvent, which checks them against the
 * shared fields (equipedItem, currSelectedItem, _character, the transfer targets) before applying
 * them. Dialogs call back into this class by method-name strings.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using ExitGames.Client.Photon;
using Assets.Handlers;
using dralelor;

public class PanelItemEquipMgr : MonoBehaviour {
	/// <summary>
	/// Tab ids. _None means no tab is chosen, and _End sizes the per-tab arrays, so index 0 of
	/// those arrays is never a real tab.
	/// </summary>
	public enum eTabType { _None = 0,
		ItemEquip,
		ItemEnchant,
		ItemReEnchant,
		ItemTransfer,
		_End
	}
	/// <summary>
	/// Reset to _None by Init and InitComplete so that ProcTabButton's same-tab check does not
	/// swallow the first real tab pick.
	/// </summary>
	public eTabType currTabType = eTabType._None;

	/// <summary>
	/// Copied from P3GlobalDatas.currEquipSlotType in Init. It indexes _character.aEquipSlots and
	/// is compared with the slot in server replies.
	/// </summary>
	public eEquipSlotType currSelectedEquipSlotType = eEquipSlotType._None;
	/// <summary>
	/// Item in the edited slot. UpdateTabButtons and InitComplete treat an entry whose iIndex is 0
	/// the same as null, meaning an empty slot.
	/// </summary>
	public P3Item equipedItem = null;
	/// <summary>
	/// Item chosen for the pending action: the equip or buy target, or the material consumed by an
	/// enchant. The enchant reply is dropped if its material SN differs from this item's SN.
	/// </summary>
	public P3Item currSelectedItem = null;

	/// <summary>
	/// Read only by the local branch of ProcItemEnchant, so it must hold the cost before that call.
	/// </summary>
	public int iNeedGoldForEnchant = 0;
	/// <summary>
	/// Read only by the local branch of ProcItemReEnchant, which subtracts it from the jewel
	/// balance.
	/// </summary>
	public int iNeedJewelForReEnchant = 0;

	public UILabel labelTitle = null;
	
	public GameObject goButtonBack = null;
	public GameObject goButtonClose = null;

	public UIEnterExitMgr scriptEnterExitMgr = null;

	//---------------------------------------------------------------------------//

	public GameObject[] aGoTabButtonRoot = new GameObject[(int)eTabType._End];
	/// <summary>
	/// Indexed by (int)eTabType, matching aScriptTabButtonLabels slot for slot.
	/// </summary>
	public UIButton[] aScriptTabButton = new UIButton[(int)eTabType._End];
	public UILabel[] aScriptTabButtonLabels = new UILabel[(int)eTabType._End];

	public UIItemListObjMgr scriptCurrentItemListObjMgr = null;
	public GameObject goLabelNoCurrentItemMessage = null;

	public GameObject goItemMenuRoot = null;

	public GameObject goItemEquipRoot = null;
	public UIItemEquipMgr scriptUIItemEquipMgr = null;

	public GameObject goItemEnchantRoot = null;
	public UIItemEnchantMgr scriptUIItemEnchantMgr = null;

	public GameObject goItemReEnchantRoot = null;
	public UIItemReEnchantMgr scriptUIItemReEnchantMgr = null;

	public GameObject goItemTransferRoot = null;
	public UIItemTransferMgr scriptUIItemTransferMgr = null;
	
	public UISprite spriteIcon = null;
	
	/// <summary>
	/// Used both to register RecvEvent and to send item requests through its controller.
	/// </summary>
	P3NetworkMgr		_networkMgr = null;
	
	/// <summary>
	/// Dialog manager. Its CloseMessage result gates every OK handler below.
	/// </summary>
	SystemMsgMgr	_SMMgr = null;
	
	/// <summary>
	/// Set at the start of Init and cleared at the end of InitComplete.
	/// </summary>
	bool _bIniting = false;
	
	P3Character	_character = null;
	/// <summary>
	/// Stored by ProcItemTransfer so that the transfer reply can be checked against the request and
	/// applied to the right hero and slot.
	/// </summary>
	P3Character	_targetCharacter = null;
	eEquipSlotType	_targetEquipSlotType = eEquipSlotType._None;
	//---------------------------------------------------------------------------//

	// Use this for initialization
	void Awake () {
		// Unity calls Awake before OnEnable, so the manager is already in place when OnEnable
		// registers the receiver.
		_networkMgr = P3NetworkMgr.Instance;
		_SMMgr = SystemMsgMgr.Instance.Init();
		
		// The currency icon is fixed at this point and resized to the sprite's native pixel size.
		spriteIcon.spriteName = "Icon_Gold01";
		spriteIcon.MakePixelPerfect();
	}

	void OnEnable () {
		// MainScene_Item responses reach RecvEvent only while this component is enabled. OnDisable
		// unregisters it, so replies that arrive while the panel is disabled are not handled here.
		if (_networkMgr != null) _networkMgr.SetNetworkObject(eNetworkObjectType.MainScene_Item, RecvEvent);
		
		// Publishes this instance globally while it is enabled. OnDisable clears the entry only if
		// it still points here, so a newer panel's entry is left alone.
		if (P3GlobalDatas.scriptPanelItemEquipMgr != this) P3GlobalDatas.scriptPanelItemEquipMgr = this;
	}
	
	void OnDisable () {
		if (_networkMgr != null) _networkMgr.SetNetworkObject(eNetworkObjectType.MainScene_Item, null);
		
		if (P3GlobalDatas.scriptPanelItemEquipMgr == this) P3GlobalDatas.scriptPanelItemEquipMgr = null;
	}

	void OnClicked_Back ()
	{
	}
	void OnClicked_Close ()
	{
	}

	/// <summary>
	/// Closes any open dialog, then hands control to P3GlobalDatas.PanelCloseAfterAction.
	/// ProcItemTransferComplete_Refresh also ends by calling this.
	/// </summary>
	void OnClicked_ClosePanel ()
	{
		_SMMgr.CloseMessage();
		
		P3GlobalDatas.PanelCloseAfterAction();
	}

	/// <summary>
	/// Shared dismiss callback, passed by name to most dialogs in this class.
	/// </summary>
	void OnClicked_CloseMessage ()
	{
		_SMMgr.CloseMessage();
	}

	//---------------------------------------------------------------------------//

	public void OnClicked_TabButton_ItemEquip ()
	{
		ProcTabButton(eTabType.ItemEquip);
	}
	public void OnClicked_TabButton_ItemEnchant ()
	{
		ProcTabButton(eTabType.ItemEnchant);
	}
	public void OnClicked_TabButton_ItemReEnchant ()
	{
		ProcTabButton(eTabType.ItemReEnchant);
	}
	public void OnClicked_TabButton_ItemTransfer ()
	{
		ProcTabButton(eTabType.ItemTransfer);
	}

	/// <summary>
	/// Gates the tab, ignores a click on the tab that is already current, then hides every content
	/// root, shows and initializes the chosen one, and slides it in while input is blocked.
	/// </summary>
	void ProcTabButton (eTabType nextTabType)
	{

		int requestNormalTowerFloor = 0;

		switch (nextTabType)
		{
		case eTabType.ItemEnchant:
		case eTabType.ItemReEnchant:
		case eTabType.ItemTransfer:
			// Enchant, re-enchant and transfer need normal tower floor 5. For example, clicking
			// Enchant sets 5; if the warning method returns true the method returns and
			// currTabType is unchanged. Equip keeps 0, so the check is skipped.
			requestNormalTowerFloor = 5;
			break;
		}

		if (requestNormalTowerFloor > 0 
		    && _SMMgr.ShowWarnningMessage_NotEnoughNormalTowerClear(requestNormalTowerFloor)) {
			return;
		}

		// The gate runs before this check, so re-clicking a gated tab can show the warning again
		// but never re-initializes the tab.
		if (currTabType == nextTabType) return;

		currTabType = nextTabType;

		UpdateTabButtons();

		UpdateCurrentEquippedItemInfo();

		// InitComplete hides the menu root when the panel opens with an equipped item, so the
		// first tab pick brings it back.
		if (goItemMenuRoot.activeSelf == false) goItemMenuRoot.SetActive(true);

		// All four roots are hidden first so that only the chosen one stays visible.
		if (goItemEquipRoot.activeSelf) goItemEquipRoot.SetActive(false);
		if (goItemEnchantRoot.activeSelf) goItemEnchantRoot.SetActive(false);
		if (goItemReEnchantRoot.activeSelf) goItemReEnchantRoot.SetActive(false);
		if (goItemTransferRoot.activeSelf) goItemTransferRoot.SetActive(false);

		GameObject goTabContentRoot = null;

		switch (currTabType)
		{
		case eTabType.ItemEquip:
		// Default shares the Equip branch, so an unexpected tab value falls back to the Equip
		// content.
		default:
		{
			goTabContentRoot = goItemEquipRoot;
			if (goTabContentRoot.activeSelf == false) goTabContentRoot.SetActive(true);
			scriptUIItemEquipMgr.Init(this);
		}
			break;
			
			
		case eTabType.ItemEnchant:
		{
			goTabContentRoot = goItemEnchantRoot;
			if (goTabContentRoot.activeSelf == false) goTabContentRoot.SetActive(true);
			scriptUIItemEnchantMgr.Init(this);
		}
			break;
			
		case eTabType.ItemReEnchant:
		{
			goTabContentRoot = goItemReEnchantRoot;
			if (goTabContentRoot.activeSelf == false) goTabContentRoot.SetActive(true);
			scriptUIItemReEnchantMgr.Init(this);
		}
			break;
			
		case eTabType.ItemTransfer:
		{
			goTabContentRoot = goItemTransferRoot;
			if (goTabContentRoot.activeSelf == false) goTabContentRoot.SetActive(true);
			// Unlike the other tab managers, the transfer manager also receives the source
			// character and slot.
			scriptUIItemTransferMgr.Init(this, _character, currSelectedEquipSlotType);
		}
			break;
		}

		if (goTabContentRoot != null)
		{
			// Input stays blocked until the tween calls ProcTabButton_Complete by name.
			PanelBorderMgr.Instance.BlockInput(true);

			// The resting position is saved before the root is moved to x = 1024 and tweened back
			// over 0.25 s. For example, a root resting at (0, -40, 0) slides from (1024, -40, 0)
			// to (0, -40, 0). ignoreTimeScale keeps the slide running even when the time scale is
			// 0.
			Vector3 targetPos = goTabContentRoot.transform.localPosition;

			goTabContentRoot.transform.localPosition = new Vector3(1024f, goTabContentRoot.transform.localPosition.y, goTabContentRoot.transform.localPosition.z);

			TweenPosition tween = TweenPosition.Begin(goTabContentRoot, 0.25f, targetPos);
			tween.to = targetPos;
			tween.method = UITweener.Method.EaseInOut;
			tween.delay = 0f;
			tween.ignoreTimeScale = true;
			tween.eventReceiver = gameObject;
			tween.callWhenFinished = "ProcTabButton_Complete";
		}
	}
	void ProcTabButton_Complete()
	{
		PanelBorderMgr.Instance.BlockInput(false);
	}

	/// <summary>
	/// Works in two passes. The first pass sets the enchant label and the enabled state of the
	/// three gated tabs from equipedItem. The loop then styles each enabled tab: the current tab,
	/// or every tab when bInit is true, gets normalSpriteName with the yellow normalColor, and the
	/// others get selectedSpriteName with the gray selectedColor.
	/// </summary>
	void UpdateTabButtons (bool bInit = false)
	{
		string normalSpriteName = "UI_Button_05_DarkRed";
		string selectedSpriteName = "UI_Button_05_Gray";
		Color normalColor = new Color(1f, 1f, 0f);
		Color selectedColor = new Color(200f / 255f, 200f / 255f, 200f / 255f);
		
		Color disableColor = new Color(100f / 255f, 100f / 255f, 100f / 255f);

		if (equipedItem == null || equipedItem.iIndex == 0)
		{
			aScriptTabButtonLabels[(int)eTabType.ItemEnchant].text = Util.NSL("강화s");
		}
		else
		{
			// Below the cap the label shows the next level, so iEnchantLevel 3 gives "+4". At or
			// above ITEM_ENCHANT__MAX_LEVEL it shows the max label.
			if (equipedItem.iEnchantLevel >= P3Constant.ITEM_ENCHANT__MAX_LEVEL)
			{
				aScriptTabButtonLabels[(int)eTabType.ItemEnchant].text = Util.NSL("MAX 강화");
			}
			else
			{
				aScriptTabButtonLabels[(int)eTabType.ItemEnchant].text = string.Format(Util.NSL("+{0} 강화"), equipedItem.iEnchantLevel + 1);
			}
		}

		// An empty slot disables enchant, re-enchant and transfer. The Equip tab's enabled state
		// is never changed in this method.
		if (equipedItem == null || equipedItem.iIndex == 0)
		{
			aScriptTabButton[(int)eTabType.ItemEnchant].isEnabled = false;
			aScriptTabButtonLabels[(int)eTabType.ItemEnchant].color = disableColor;
			
			aScriptTabButton[(int)eTabType.ItemReEnchant].isEnabled = false;
			aScriptTabButtonLabels[(int)eTabType.ItemReEnchant].color = disableColor;
			
			aScriptTabButton[(int)eTabType.ItemTransfer].isEnabled = false;
			aScriptTabButtonLabels[(int)eTabType.ItemTransfer].color = disableColor;
		}
		else
		{
			aScriptTabButton[(int)eTabType.ItemEnchant].isEnabled = true;
			aScriptTabButtonLabels[(int)eTabType.ItemEnchant].color = normalColor;
			
			// Re-enchant opens only once iEnchantLevel reaches ITEM_ENCHANT__BONUS_INTERVAL.
			if (equipedItem.iEnchantLevel >= P3Constant.ITEM_ENCHANT__BONUS_INTERVAL)
			{
				aScriptTabButton[(int)eTabType.ItemReEnchant].isEnabled = true;
				aScriptTabButtonLabels[(int)eTabType.ItemReEnchant].color = normalColor;
			}
			else
			{
				aScriptTabButton[(int)eTabType.ItemReEnchant].isEnabled = false;
				aScriptTabButtonLabels[(int)eTabType.ItemReEnchant].color = disableColor;
			}
			
			aScriptTabButton[(int)eTabType.ItemTransfer].isEnabled = true;
			aScriptTabButtonLabels[(int)eTabType.ItemTransfer].color = normalColor;
		}

		// Starts at ItemEquip to skip the _None slot. Disabled tabs are skipped and keep the
		// disable color set above.
		for (eTabType tabType = eTabType.ItemEquip; tabType < eTabType._End; ++tabType)
		{
			if (aScriptTabButton[(int)tabType].isEnabled)
			{
				if (bInit || currTabType == tabType)
				{
					aScriptTabButton[(int)tabType].normalSprite = normalSpriteName;
					aScriptTabButtonLabels[(int)tabType].color = normalColor;
				}
				else
				{
					aScriptTabButton[(int)tabType].normalSprite = selectedSpriteName;
					aScriptTabButtonLabels[(int)tabType].color = selectedColor;
				}
			}
		}
	}

	/// <summary>
	/// Shows the equipped item card or the empty-slot label. This method checks only for null, so
	/// an entry with iIndex 0 still gets a card.
	/// </summary>
	void UpdateCurrentEquippedItemInfo()
	{
		if (equipedItem != null)
		{
			if (goLabelNoCurrentItemMessage.activeSelf) goLabelNoCurrentItemMessage.SetActive(false);
			if (scriptCurrentItemListObjMgr.gameObject.activeSelf == false) scriptCurrentItemListObjMgr.gameObject.SetActive(true);

			scriptCurrentItemListObjMgr.Init(equipedItem);

			switch (currTabType)
			{
			case eTabType.ItemEquip:
				break;
			case eTabType.ItemEnchant:
				// On the Enchant tab the card also gets its enchant content, but only while the
				// item is below the max level.
				if ((int)equipedItem.iEnchantLevel < (int)P3Constant.ITEM_ENCHANT__MAX_LEVEL) scriptCurrentItemListObjMgr.UpdateContetntForItemEnchant();
				break;
			case eTabType.ItemReEnchant:
				break;
			}
		}
		else
		{
			if (goLabelNoCurrentItemMessage.activeSelf == false) goLabelNoCurrentItemMessage.SetActive(true);
			if (scriptCurrentItemListObjMgr.gameObject.activeSelf) scriptCurrentItemListObjMgr.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Precondition: P3GlobalDatas.currSelectedCharacter and currEquipSlotType must already be set,
	/// because _character is dereferenced right away. Input is blocked here, and the tab choice is
	/// deferred to InitComplete.
	/// </summary>
	public void Init ()
	{
		_bIniting = true;

		currTabType = eTabType._None;
		
		_character = P3GlobalDatas.currSelectedCharacter;

		currSelectedEquipSlotType = P3GlobalDatas.currEquipSlotType;
		equipedItem = _character.aEquipSlots[(int)currSelectedEquipSlotType];
		currSelectedItem = null;

		Util.UpdateMainSceneSubPanelButton(goButtonClose, goButtonBack);

		labelTitle.text = P3String.GetEquipSlotName(P3GlobalDatas.currEquipSlotType);

		PanelBorderMgr.Instance.BlockInput(true);

		// The panel enters from the right unless the previous main mode was ItemEquip. The same
		// flag is passed on to InitComplete.
		scriptEnterExitMgr.OnEnterReady(true, (P3GlobalDatas.scriptMainSceneMgr.prevMainSceneMode == eMainMode.ItemEquip ? false : true));

		StartCoroutine(InitComplete((P3GlobalDatas.scriptMainSceneMgr.prevMainSceneMode == eMainMode.ItemEquip ? false : true)));
	}

	IEnumerator InitComplete(bool bFromRight)
	{
		// Tab setup runs at the end of the frame in which Init was called.
		yield return new WaitForEndOfFrame();

		// An empty slot opens straight on the Equip tab. The call passes ProcTabButton's checks
		// because Equip has no tower gate and currTabType is still _None. With an item equipped,
		// no tab is chosen: every enabled tab is styled as normal and the menu root stays hidden
		// until the user picks one.
		if (equipedItem == null || equipedItem.iIndex == 0) {
			OnClicked_TabButton_ItemEquip();
		}
		else {
			currTabType = eTabType._None;
			UpdateTabButtons(true);
			
			UpdateCurrentEquippedItemInfo();
			
			if (goItemMenuRoot.activeSelf) goItemMenuRoot.SetActive(false);
		}
		
		PanelMoveEnter(true, bFromRight, gameObject, "FirstEnterAniComplete");
		
		_bIniting = false;
	}

	void FirstEnterAniComplete()
	{
		if (currTabType == eTabType.ItemEnchant) {
		}
	}

	/// <summary>
	/// The move list is cleared and rebuilt on each enter and exit, so the moved objects follow the
	/// current tab.
	/// </summary>
	void PanelMoveEnter(bool bFirst, bool bFromRight, GameObject targetObject, string targetFunc)
	{
		scriptEnterExitMgr.ClearMoveObjects();
		
		PanelAddMoveObjects();
		
		scriptEnterExitMgr.OnEnter(bFirst, bFromRight, targetObject, targetFunc);
	}
	
	public void PanelMoveExit(bool bToRight, GameObject targetObject, string targetFunc)
	{
		scriptEnterExitMgr.ClearMoveObjects();
		
		PanelAddMoveObjects();
		
		scriptEnterExitMgr.OnExit(bToRight, targetObject, targetFunc);
	}
	
	void PanelAddMoveObjects()
	{
		// Extra move objects are added only when the Enchant tab is current, and they come from
		// scriptUIItemEquipMgr.
		if (currTabType == eTabType.ItemEnchant) {
			scriptUIItemEquipMgr.PanelAddMoveObjects(scriptEnterExitMgr);
		}
	}

	/// <summary>
	/// Does nothing if the character cannot equip the item. Otherwise the item is stored for
	/// OnClicked_ItemEquipOK, and the replacement note is added to the dialog only when equipedItem
	/// is non-null.
	/// </summary>
	void OnClicked_ItemEquip(P3Item item)
	{
		Debug.Log("OnClicked_Item : " + item.iIndex);
		
		if (_character.CanEquip(item))
		{
			currSelectedItem = item;
			
			_SMMgr.ShowItemMessage(Util.NSL("장착하기"), string.Format("{0}\n\n{1}", Util.NSL("장착하시겠습니까?"), (equipedItem == null ? string.Empty : Util.NSL("(기존 장비는 소멸됩니다)"))), item, 
			                       gameObject, "OnClicked_ItemEquipOK", "OnClicked_CloseMessage");
		}
	}

	void OnClicked_ItemEquipOK()
	{
		// If CloseMessage returns false, the action stops here. Every OK handler in this class
		// starts with this guard.
		if (_SMMgr.CloseMessage() == false) return;

		// Equipping goes through P3GlobalEventMgr with EquipOkComplete as the named callback,
		// whichever server setting is active.
		P3GlobalEventMgr.Instance.NSend_ReqItemEquip(_character, currSelectedItem, (int)currSelectedEquipSlotType, gameObject, "EquipOkComplete");
	}

	void EquipOkComplete()
	{
		_SMMgr.CloseMessage();
		
		// Advances the tutorial when it is waiting on the ItemEquipForEnchant step.
		if (PanelTutorialMgr.isRunning
			&& PanelTutorialMgr.currTutorialType == eTutorialType.ItemEquipForEnchant) {
			P3TutorialMgr.SetTutorialTypeFlag(eTutorialType.ItemEquipForEnchant);
			PanelTutorialMgr.Instance.CallTutorialContinue();
		}

		// If PanelCloseAfterAction returns true, the panel is closing and no local refresh
		// follows.
		if (P3GlobalDatas.PanelCloseAfterAction()) return;
		
		if (_character == null) return;

		// The slot is re-read from the character because the equip replaced its contents.
		equipedItem = _character.aEquipSlots[(int)currSelectedEquipSlotType];
		currSelectedItem = null;

		if (currTabType == eTabType.ItemEquip) {
			scriptUIItemEquipMgr.UpdateAllContents(true, false);
		}
	}

	/// <summary>
	/// With the server, sends the unequip request and lets RecvEvent case 30 finish the job.
	/// Without it, unequips locally and shows a failure dialog if that fails.
	/// </summary>
	void OnClicked_UnEquipOK()
	{
		if (_SMMgr.CloseMessage() == false) return;

		if (P3GlobalDatas.bUseServer)
		{
			eEquipSlotType equipSlotType = currSelectedEquipSlotType;
			// A _None slot has no index to send, so no request goes out.
			if (equipSlotType == eEquipSlotType._None) return;
			
			_networkMgr.controller.ReqItemUnEquip(_character.iSN, (int)equipSlotType);
			Debug.Log("NSend : ReqItemUnEquip : " + equipSlotType.ToString());
		}
		else
		{
			if (_character.UnEquip(currSelectedEquipSlotType) == false)
			{
				_SMMgr.ShowMessage(Util.NSL("장착해제실패"), Util.NSL("아이템 장착해제가 실패했습니다"), gameObject, "OnClicked_CloseMessage");
				return;
			}

			UnEquipOkComplete();
		}
	}

	/// <summary>
	/// Refreshes the list only when the Equip tab is showing.
	/// </summary>
	void UnEquipOkComplete()
	{
		if (currTabType == eTabType.ItemEquip) {
			scriptUIItemEquipMgr.UpdateAllContents(true, false);
		}
	}

	/// <summary>
	/// Checks jewels, then gold, then tokens. The first shortage shows a dialog and stops the
	/// purchase, and each check applies only when that price is above 0. For example, with
	/// buy_jewel 0, buy_gold 500 and 300 gold, the gold dialog appears.
	/// </summary>
	void OnClicked_ItemBuyOk()
	{
		if (_SMMgr.CloseMessage() == false) return;
		
		if (currSelectedItem.tiItem.buy_jewel > 0 && (int)P3GameMgr.Instance.iJewel < currSelectedItem.tiItem.buy_jewel)
		{
			_SMMgr.ShowItemMessage(Util.NSL("구입 불가능"), Util.NSL("보석이 부족하여 구입이 불가능합니다."), currSelectedItem, eShopMode.Buy, 
			                       gameObject, "OnClicked_CloseMessage", null);
			return;
		}
		if (currSelectedItem.tiItem.buy_gold > 0 && (int)P3GameMgr.Instance.iGold < currSelectedItem.tiItem.buy_gold)
		{
			_SMMgr.ShowItemMessage(Util.NSL("구입 불가능"), Util.NSL("골드가 부족하여 구입이 불가능합니다."), currSelectedItem, eShopMode.Buy, 
			                       gameObject, "OnClicked_CloseMessage", null);
			return;
		}
		// Tokens are checked only when both token_type and buy_token are set. The balance slot
		// comes from Util.GetTokenTypeByItemIndex.
		if (currSelectedItem.tiItem.token_type > 0 && currSelectedItem.tiItem.buy_token > 0
		    && (int)P3GameMgr.Instance.aTokens[(int)Util.GetTokenTypeByItemIndex(currSelectedItem.tiItem.token_type)] < currSelectedItem.tiItem.buy_token)
		{
			_SMMgr.ShowItemMessage(Util.NSL("구입 불가능"), Util.NSL("토큰이 부족하여 구입이 불가능합니다."), currSelectedItem, eShopMode.Buy, 
			                       gameObject, "OnClicked_CloseMessage", null);
			return;
		}
		
		ProcItemBuy();
	}

	void ProcItemBuy()
	{
		P3Item currItem = currSelectedItem;
		
		if (P3GlobalDatas.bUseServer)
		{
			Debug.Log("NSend ReqShopBuy. Item:" + currItem.iIndex + "," + currItem.iCount);
		}
		else
		{
			// Locally, a new item with the same index, enchant level and count goes into the
			// inventory. If AddItem fails, nothing is charged.
			P3Item newItem = new P3Item();
			newItem.Set((int)currItem.iIndex, (int)currItem.iEnchantLevel, currItem.iCount);

			if (P3GameMgr.Instance.invenMgr.AddItem(newItem) == false)
			{
				_SMMgr.ShowMessage(Util.NSL("아이템 구입 실패"), Util.NSL("아이템 구입에 실패하였습니다."), gameObject, "OnClicked_CloseMessage");
				return;
			}

			// Exactly one currency is charged: tokens if token_type is nonzero (the raw
			// buy_token), else jewels if buy_jewel is above 0 (via GetTotalBuyJewel), else gold
			// (via GetTotalBuyGold).
			if (currItem.tiItem.token_type != 0)
			{
				int totalBuyToken = currItem.tiItem.buy_token;
				if (totalBuyToken > 0) {
					P3GameMgr.Instance.aTokens[(int)Util.GetTokenTypeByItemIndex(currItem.tiItem.token_type)] -= totalBuyToken;
				}
			}
			else if (currItem.tiItem.buy_jewel > 0)
			{
				int totalBuyJewel = P3Item.GetTotalBuyJewel(currItem);
				if (totalBuyJewel > 0)
				{
					P3GameMgr.Instance.iJewel -= totalBuyJewel; 
					P3GlobalDatas.UpdateJewel();
				}
			}
			else
			{
				int totalBuyGold = P3Item.GetTotalBuyGold(currItem);
				if (totalBuyGold > 0)
				{
					P3GameMgr.Instance.iGold -= totalBuyGold;
					P3GlobalDatas.UpdateGold();
				}
			}

			// The inventory copy replaces the selection so that choosing "equip now" equips the
			// item that was actually added.
			currSelectedItem = newItem;
			
			_SMMgr.ShowItemMessage(Util.NSL("구입 완료"), Util.NSL("구입이 완료되었습니다. 바로 장착하시겠습니까?"), currSelectedItem, 
			                       gameObject, "OnClicked_ItemEquipOK", "OnClicked_CloseMessage");

			if (currTabType == eTabType.ItemEquip) {
				scriptUIItemEquipMgr.UpdateAllContents(true, false);
			}
		}
	}

	/// <summary>
	/// Takes the server's current_cash as the jewel balance instead of subtracting the cost, but
	/// only when spend_cash is above 0.
	/// </summary>
	void NProc_ItemBuy(ResShopBuy res)
	{
		if (res.spend_cash > 0)
		{
			P3GameMgr.Instance.iJewel = (int)res.current_cash;
			P3GlobalDatas.UpdateJewel();
		}
		
		_SMMgr.ShowItemMessage(Util.NSL("구입 완료"), Util.NSL("구입이 완료되었습니다. 바로 장착하시겠습니까?"), currSelectedItem, 
		                       gameObject, "OnClicked_ItemEquipOK", "OnClicked_CloseMessage");

		if (currTabType == eTabType.ItemEquip) {
			scriptUIItemEquipMgr.UpdateAllContents(true, false);
		}
	}
	
	//---------------------------------------------------------------------------//

	public void ProcItemEnchant()
	{
		// Requires both equipedItem and currSelectedItem to be set. The server path sends both
		// SNs, and the reply is handled in RecvEvent case 119.
		if (P3GlobalDatas.bUseServer)
		{
			_networkMgr.controller.ReqItemEnchant(equipedItem.iSN, currSelectedItem.iSN);
		}
		else
		{
			bool bSuccess = false;
			// Combat stats are recomputed only when the local enchant succeeds.
			if (equipedItem.ItemEnchant_ClientOnly(currSelectedItem)) {
				equipedItem.UpdateCombatStats();
				bSuccess = true;
			}
			else {
				bSuccess = false;
			}

			// 부족할 경우는 체크하지 않았음.
			P3GameMgr.Instance.UpdateGold((int)P3GameMgr.Instance.iGold - iNeedGoldForEnchant);
			// On the local path, the gold is spent and the material is removed whether the enchant
			// succeeded or failed.
			P3GameMgr.Instance.invenMgr.RemoveItem(currSelectedItem);

			ProcItemEnchantComplete(bSuccess);
		}
	}
	void ProcItemEnchantComplete(bool bSuccess)
	{
		// Both outcomes show the result dialog, and closing it calls
		// ProcItemEnchantComplete_Refresh.
		if (bSuccess) _SMMgr.ShowItemEnchantCompleteMessage(equipedItem, true, gameObject, "ProcItemEnchantComplete_Refresh");
		else _SMMgr.ShowItemEnchantCompleteMessage(equipedItem, false, gameObject, "ProcItemEnchantComplete_Refresh");

		if (PanelTutorialMgr.isRunning)
		{
			// The tutorial continues on either enchant step.
			if (PanelTutorialMgr.currTutorialType == eTutorialType.ItemEnchant1
			    || PanelTutorialMgr.currTutorialType == eTutorialType.ItemEnchant2) {
				PanelTutorialMgr.Instance.CallTutorialContinue();
			}
		}
	}
	/// <summary>
	/// Recomputes item stats before character stats, then updates the card and the tabs, because
	/// the next-level label and re-enchant access depend on the new level. Finally it clears the
	/// spent material and refreshes the enchant tab.
	/// </summary>
	void ProcItemEnchantComplete_Refresh()
	{
		_SMMgr.CloseMessage();

		equipedItem.UpdateCombatStats();
		_character.UpdateStat();

		UpdateCurrentEquippedItemInfo();
		UpdateTabButtons();

		currSelectedItem = null;

		scriptUIItemEnchantMgr.Refresh();
	}
	
	//---------------------------------------------------------------------------//

	public void ProcItemReEnchant()
	{
		// The server request carries only the item SN, and the reply is handled in RecvEvent case
		// 120.
		if (P3GlobalDatas.bUseServer)
		{
			_networkMgr.controller.ReqItemRetryEnchant(equipedItem.iSN);
		}
		else
		{
			equipedItem.ItemReEnchant_ClientOnly();
			equipedItem.UpdateCombatStats();
			
			P3GameMgr.Instance.UpdateJewel((int)P3GameMgr.Instance.iJewel - iNeedJewelForReEnchant);
			
			ProcItemReEnchantComplete();
		}
	}
	/// <summary>
	/// Shows no dialog here. ShowReEnchant on the re-enchant tab shows the result.
	/// </summary>
	void ProcItemReEnchantComplete()
	{
		equipedItem.UpdateCombatStats();
		_character.UpdateStat();
		
		UpdateTabButtons();
		
		scriptUIItemReEnchantMgr.ShowReEnchant();
	}
	
	//---------------------------------------------------------------------------//
	
	public void ProcItemTransfer(P3Character targetCharacter, eEquipSlotType targetEquipSlotType)
	{
		// The targets are stored before sending so that RecvEvent case 134 can check the reply
		// against them.
		_targetCharacter = targetCharacter;
		_targetEquipSlotType = targetEquipSlotType;

		if (P3GlobalDatas.bUseServer)
		{
			_networkMgr.controller.ReqItemForward(_character.iSN, currSelectedEquipSlotType, targetCharacter.iSN, targetEquipSlotType);
		}
		else
		{
			P3GameMgr.Instance.UpdateJewel((int)P3GameMgr.Instance.iJewel - (int)P3Constant.ITEM_TRANSFER__JEWEL);

			// The item is read before UnEquip clears the slot, and then equipped onto the target
			// character.
			P3Item equipedIem = _character.aEquipSlots[(int)currSelectedEquipSlotType];
			
			_character.UnEquip(currSelectedEquipSlotType);
			targetCharacter.Equip(targetEquipSlotType, equipedIem, equipedIem);

			ProcItemTransferComplete();
		}
	}
	void ProcItemTransferComplete()
	{
		// Recomputes only the source character's stats before the transfer animation.
		_character.UpdateStat();
		
		scriptUIItemTransferMgr.ShowItemTransferAni();
	}
	
	void ProcItemTransferComplete_Refresh()
	{
		_SMMgr.CloseMessage();
		OnClicked_ClosePanel();
	}

	//---------------------------------------------------------------------------//

	public void RecvEvent(OperationResponse response)
	{
		using (MemoryStream stream = new MemoryStream((byte[])response.Parameters[(byte)1]))
		{
			switch ((int)response.Parameters[(byte)2])
			{
			//RES_ITEM_UNEQUIP = 30,  // 아이템 장착 해제 결과
			case 30:
			{
				ResItemUnEquip res = P3ProtoBufSerializer.Deserialize<ResItemUnEquip>(stream);
				Debug.Log("RES_ITEM_UNEQUIP result =[" + res.result + "]");
				if (res.result == ResItemUnEquip.ResultCode.Success)
				{
					Debug.Log(string.Format("NRecv ResItemUnEquip: Slot:{0}, EquipSN:{1}, UnequipSN:{2}", res.slot.ToString(), res.equip_item_sn, res.unequip_item_sn));

					// A reply for a slot other than the one being edited is ignored.
					if (currSelectedEquipSlotType != res.slot) {
						Debug.Log("@@@ NRecv : ResItemUnEquip : slot error!");
						return;
					}
					
					eEquipSlotType equipSlotType = res.slot;
					
					// The SN check applies only when the slot holds a real item, so an empty slot
					// passes.
					if (_character.aEquipSlots[(int)equipSlotType] != null 
					    && _character.aEquipSlots[(int)equipSlotType].iIndex != 0 
					    && _character.aEquipSlots[(int)equipSlotType].iSN != res.unequip_item_sn) {
						Debug.Log("@@@ NRecv : ResItemUnEquip : unequip_item_sn error!");
						return;
					}
					
					if (_character.UnEquip(currSelectedEquipSlotType) == false)
					{
						_SMMgr.ShowMessage(Util.NSL("장착해제실패"), Util.NSL("아이템 장착해제가 실패했습니다"), gameObject, "OnClicked_CloseMessage");
						return;
					}

					if (res.is_new_item) {
						Debug.Log("NewItemCode[" + res.new_item.code + "]");
					}
					
					UnEquipOkComplete();
				}
				else
				{
					string errorMessage = string.Empty;
					// Only UnknownError has text. Any other failure code shows the error title
					// with an empty message.
					switch (res.result)
					{
					case ResItemUnEquip.ResultCode.UnknownError:
						errorMessage = Util.NSL("알려지지 않은 문제가 발생했습니다.");
						break;
					}

					P3GlobalEventMgr.Instance.ShowNetworkErrorMessage(Util.NSL("아이템 장착 해제 실패"), errorMessage);
				}
			}
				break;
			//-------------------------------------------------//
			//RES_ITEM_ENCHANT = 119,
			case 119 :
			{
				ResItemEnchant res = P3ProtoBufSerializer.Deserialize<ResItemEnchant>(stream);
				Debug.Log("RES_ITEM_ENCHANT result =[" + res.result + "]");
				if (res.result == ResItemEnchant.ResultCode.Success)
				{
					Debug.Log(string.Format("NRecv ResItemEnchant: ItemSN:{0}, MaterialItemSN:{1}, Success:{2}, EnchantLevel:{3}, Bonus:{4}, BonusGrade:{5}",
					                        res.item_sn, res.resource_item_sn, res.is_succ, res.level, res.bonus, res.bonus_grade));

					// Both SN checks run before any gold or inventory change.
					if (equipedItem.iSN != res.item_sn) {
						Debug.LogError("@@@ NRecv : ResItemEnchant : equipedItem.iSN != res.item_sn");
						return;
					}
					if (currSelectedItem.iSN != res.resource_item_sn) {
						Debug.LogError("@@@ NRecv : ResItemEnchant : currSelectedItem.iSN != res.resource_item_sn");
						return;
					}

					// Measured before UpdateGold. For example, 10000 gold with current_gold 9200
					// gives 800. The analytics call gets the enchant level from before the server
					// level is applied below.
					int spentGold = (int)P3GameMgr.Instance.iGold - res.current_gold;
					eEquipSlotType slotType = _character.FindEquipSlot(equipedItem);
					P3FlurryAnalytics.Instance.EquipGrowth((int)P3GameMgr.Instance.account.userLevel, 
					                                       (int)equipedItem.tiItem.grade, (int)equipedItem.iEnchantLevel, (int)slotType, 
					                                       System.Convert.ToInt32(res.is_succ), (int)currSelectedItem.tiItem.grade, 
					                                       spentGold);

					// Level and bonus flags are copied from the server, not computed on the
					// client, and gold is set to the server's balance.
					equipedItem.iEnchantLevel = res.level;
					equipedItem.iBonusCombatStatFlag = res.bonus;
					equipedItem.iBonusCombatStatGradeFlag = res.bonus_grade;
					
					equipedItem.UpdateCombatStats();

					P3GameMgr.Instance.UpdateGold((int)res.current_gold);
					
					// The material is removed whether or not is_succ is true. is_succ only chooses
					// which dialog appears.
					P3GameMgr.Instance.invenMgr.RemoveItem(currSelectedItem);
					
					ProcItemEnchantComplete(res.is_succ);
				}
				else
				{
					string errorMessage = string.Empty;
					switch (res.result)
					{
					case ResItemEnchant.ResultCode.UnknownError:	// 알려지지 않은 문제
						errorMessage = Util.NSL("알려지지 않은 문제가 발생했습니다.");
						break;
					case ResItemEnchant.ResultCode.NoItemTable: // 아이템 테이블 데이터 오류
						errorMessage = Util.NSL("테이블 데이터 오류입니다.");
						break;
					case ResItemEnchant.ResultCode.NotEnoughGold:// 골드 부족
						errorMessage = Util.NSL("골드가 부족합니다.");
						break;
					case ResItemEnchant.ResultCode.NoMoreLevelTable:
						errorMessage = Util.NSL("더 이상 강화할 수 없습니다.");
						break;
					case ResItemEnchant.ResultCode.NoItem:
						errorMessage = Util.NSL("대상 아이템을 찾을 수 없습니다.");
						break;
					case ResItemEnchant.ResultCode.NoMaterialItem:
						errorMessage = Util.NSL("재료 아이템을 찾을 수 없습니다.");
						break;
					case ResItemEnchant.ResultCode.NotEnchantable:
						errorMessage = Util.NSL("더 이상 강화할 수 없습니다.");
						break;
					}
					
					P3GlobalEventMgr.Instance.ShowNetworkErrorMessage(Util.NSL("아이템 강화 실패"), errorMessage);
				}
			}
				break;
			//RES_ITEM_RETRY_ENCHANT = 120,
			case 120 :
			{
				ResItemRetryEnchant res = P3ProtoBufSerializer.Deserialize<ResItemRetryEnchant>(stream);
				Debug.Log("RES_ITEM_RETRY_ENCHANT result =[" + res.result + "]");
				if (res.result == ResItemRetryEnchant.ResultCode.Success)
				{
					Debug.Log(string.Format("NRecv ResItemRetryEnchant: ItemSN:{0}, Bonus:{1}, BonusGrade:{2}",
					                        res.item_sn, res.bonus, res.bonus_grade));
					
					if (equipedItem.iSN != res.item_sn) {
						Debug.LogError("@@@ NRecv : ResItemRetryEnchant : equipedItem.iSN != res.item_sn");
						return;
					}

					equipedItem.iBonusCombatStatFlag = res.bonus;
					equipedItem.iBonusCombatStatGradeFlag = res.bonus_grade;

					equipedItem.UpdateCombatStats();

					// Measured before UpdateJewel. For example, 500 jewels with currnent_cash 450
					// gives 50.
					int spentJewel = (int)P3GameMgr.Instance.iJewel - res.currnent_cash;
					eEquipSlotType slotType = _character.FindEquipSlot(equipedItem);
					P3FlurryAnalytics.Instance.EquipRevalue((int)P3GameMgr.Instance.account.userLevel, 
					                                        (int)equipedItem.tiItem.grade,(int)equipedItem.iEnchantLevel,
					                                        (int)slotType - 1, spentJewel);

					P3GameMgr.Instance.UpdateJewel(res.currnent_cash);
					
					ProcItemReEnchantComplete();
				}
				else
				{
					string errorMessage = string.Empty;
					switch (res.result)
					{
					case ResItemRetryEnchant.ResultCode.UnknownError:	// 알려지지 않은 문제
						errorMessage = Util.NSL("알려지지 않은 문제가 발생했습니다.");
						break;
					case ResItemRetryEnchant.ResultCode.NoItemTable: // 아이템 테이블 데이터 오류
						errorMessage = Util.NSL("테이블 데이터 오류입니다.");
						break;
					case ResItemRetryEnchant.ResultCode.NotEnoughCash:// 보석 부족
						errorMessage = Util.NSL("보석이 부족합니다.");
						break;
					case ResItemRetryEnchant.ResultCode.NotRetryEnchantable:
						errorMessage = Util.NSL("재감정할 수 없는 아이템입니다.");
						break;
					case ResItemRetryEnchant.ResultCode.NoItem:
						errorMessage = Util.NSL("대상 아이템을 찾을 수 없습니다.");
						break;
					}

					P3GlobalEventMgr.Instance.ShowNetworkErrorMessage(Util.NSL("아이템 재감정 실패"), errorMessage);
				}
			}
				break;
			//-------------------------------------------------//
			//RES_ITEM_FORWARD = 134,  // 아이템 전달 결과
			case 134 :
			{
				ResItemForward res = P3ProtoBufSerializer.Deserialize<ResItemForward>(stream);
				Debug.Log("RES_ITEM_FORWARD result =[" + res.result + "]");
				if (res.result == ResItemForward.ResultCode.Success)
				{
					Debug.Log(string.Format("NRecv ResItemForward: HeroSN:{0}, EquipSlotType:{1}, TargetSN:{2}, TargetEquipSlotType:{3}",
					                        res.source_hero_sn, res.slot, res.target_hero_sn, res.target_slot));

					// Each of the four checks compares the reply with values stored by
					// ProcItemTransfer, and any mismatch drops the reply.
					if (_character.iSN != res.source_hero_sn) {
						Debug.LogError("@@@ NRecv : ResItemForward : _currSelectedCharacter.iSN != res.source_hero_sn");
						return;
					}
					if (currSelectedEquipSlotType != (eEquipSlotType)res.slot) {
						Debug.LogError("@@@ NRecv : ResItemForward : currSelectedEquipSlotType != (eEquipSlotType)res.slot");
						return;
					}
					if (_targetCharacter.iSN != res.target_hero_sn) {
						Debug.LogError("@@@ NRecv : ResItemForward : _targetCharacter.iSN != res.target_hero_sn");
						return;
					}
					if (_targetEquipSlotType != (eEquipSlotType)res.target_slot) {
						Debug.LogError("@@@ NRecv : ResItemForward : _targetEquipSlotType != (eEquipSlotType)res.target_slot");
						return;
					}

					// The item is read before UnEquip empties the source slot.
					P3Item transferItem = _character.aEquipSlots[(int)res.slot];

					int usedJewel = (int)P3GameMgr.Instance.iJewel - res.current_cash;
					eEquipSlotType slotType = _character.FindEquipSlot(equipedItem);
					P3FlurryAnalytics.Instance.EquipTransfer((int)P3GameMgr.Instance.account.userLevel, 
					                                         (int)_character.tiCharacter.grade, (int)_targetCharacter.tiCharacter.grade,
					                                         (int)transferItem.tiItem.grade,(int)transferItem.iEnchantLevel, 
					                                         (int)slotType - 1, usedJewel);

					P3GameMgr.Instance.UpdateGold((int)res.current_gold);
					
					// Unequips from the source slot first, then equips the item read earlier onto
					// the target slot.
					_character.UnEquip(res.slot);
					_targetCharacter.Equip(res.target_slot, transferItem, transferItem);
					
					ProcItemTransferComplete();
				}
				else
				{
					string errorMessage = string.Empty;
					switch (res.result)
					{
					case ResItemForward.ResultCode.UnknownError:	// 알려지지 않은 문제
						errorMessage = Util.NSL("알려지지 않은 문제가 발생했습니다.");
						break;
					case ResItemForward.ResultCode.NoTable: // 아이템 테이블 데이터 오류
						errorMessage = Util.NSL("테이블 데이터 오류입니다.");
						break;
					case ResItemForward.ResultCode.NotEnoughCash:// 보석 부족
						errorMessage = Util.NSL("보석이 부족합니다.");
						break;
					case ResItemForward.ResultCode.NotRetryEnchantable:
						errorMessage = Util.NSL("재감정할 수 없는 아이템입니다.");
						break;
					case ResItemForward.ResultCode.NoHero:
						errorMessage = Util.NSL("영웅을 찾을 수 없습니다.");
						break;
					case ResItemForward.ResultCode.NoTargetHero:
						errorMessage = Util.NSL("대상 영웅을 찾을 수 없습니다.");
						break;
					case ResItemForward.ResultCode.NotEnoughGold:
						errorMessage = Util.NSL("골드가 부족합니다.");
						break;
					}
					
					P3GlobalEventMgr.Instance.ShowNetworkErrorMessage(Util.NSL("장비 전달하기 실패"), errorMessage);
				}
			}
				break;
			//-------------------------------------------------//
				
			default :
				// Unknown response codes are only logged.
				Debug.Log("Error : Unknown Protocol[" + (int)response.Parameters[(byte)2] + "]");
				break;
			}
		}
	}
}
