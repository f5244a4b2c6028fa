/*
 * Drives a single shop pop-up window that moves through three panels: a buy prompt, an in-progress
 * panel and a completion panel. Callers open it with one of the three Show methods, which fill the
 * title, icon, name and price labels and attach the passed EventDelegates to the buttons.
 * ShowForBuying and ShowForConfirm switch panels by shrinking the window with iTween, calling the
 * matching Continue method by name when the tween ends, and then growing the window again. While
 * enabled, the component registers itself in P3GlobalDatas and clears that reference on disable.
 * ShowForBuy also stores the shop row in _tiShop, which UpdateShopFirstPurchaseEventInfo reads
 * afterwards.
 */
using UnityEngine;

public class UIShopMessageMgr : MonoBehaviour
{	
	public GameObject goBlackBG;
	/// <summary>
	/// Only this transform is scaled by the open and close tweens; the black background and the
	/// component's own object are not animated.
	/// </summary>
	public GameObject goWindowRoot;
	public UILabel labelTitle;	
	
	/// <summary>
	/// Used instead of spriteIcon for heroes and items; each Show method hides both of these and
	/// spriteIcon's root, then re-enables only the one that fits the reward type.
	/// </summary>
	public UIHeroIconMgr scriptHeroIconMgr;
	public UIItemIconMgr scriptItemIconMgr;

	public GameObject goIconRoot;
	public UISprite spriteIcon;
	public UILabel labelItemName;

	/// <summary>
	/// The three mode roots are mutually exclusive: every Show and Continue method activates
	/// exactly one of them and deactivates the other two.
	/// </summary>
	public GameObject goModeBuyRoot;
	public UILabel labelBuyMessage;
	public UILabel labelPrice;
	public UIButton btnModeBuy_Ok;
	public UIButton btnModeBuy_Cancel;

	public GameObject goModeBuyingRoot;

	public GameObject goModeConfirmRoot;
	public UIButton btnModeConfirm_Ok;

	/// <summary>
	/// Parent for the first-purchase event prefab; if it is unassigned,
	/// UpdateShopFirstPurchaseEventInfo returns without changing anything.
	/// </summary>
	public GameObject goShopFirstPurchaseEventPosition;
	/// <summary>
	/// Created from a prefab the first time it is needed and reused after that; later calls only
	/// toggle it active or inactive.
	/// </summary>
	public GameObject goUIShopFirstPurchaseEvent;
	
	/// <summary>
	/// Completion-panel text; each Show method sets it in advance so it is already correct when
	/// ShowForConfirm switches panels.
	/// </summary>
	public UILabel labelBuyOK;

	/// <summary>
	/// Last product passed to ShowForBuy; the two event-based Show methods leave it unchanged.
	/// </summary>
	P3TIShop _tiShop;

	/// <summary>
	/// Registers as the global instance whenever the object is activated, so any Show call that
	/// activates the object also publishes it.
	/// </summary>
	void OnEnable() 
	{
		if(P3GlobalDatas.scriptUIShopMessageMgr != this)
		{
			P3GlobalDatas.scriptUIShopMessageMgr = this;			
		}				
	}
	
	/// <summary>
	/// Clears the global only when it still points here, so disabling an older instance does not
	/// erase a newer registration.
	/// </summary>
	void OnDisable() 
	{
		if(P3GlobalDatas.scriptUIShopMessageMgr == this)
		{
			P3GlobalDatas.scriptUIShopMessageMgr = null;
		}		
	}

        	 	
	/// <summary>
	/// Plays the shrink tween; because no target is passed, CloseComplete deactivates the whole
	/// object when the tween ends.
	/// </summary>
	public void Close()
	{
		ShowCloseAni(null);
	}
	
	/// <summary>
	/// iTween invokes this by name through its oncomplete message, so the method must keep this
	/// exact name and stay on this gameObject.
	/// </summary>
	void CloseComplete()
	{
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Scales the window up to full size over 0.25 s with an overshooting ease; ignoretimescale
	/// lets the tween run even when Time.timeScale is 0.
	/// </summary>
	void ShowOpenAni()
	{
		iTween.ScaleTo(goWindowRoot, iTween.Hash("scale", Vector3.one, "time", 0.25f, "ignoretimescale", true, "easetype", iTween.EaseType.easeOutBack));
	}
	
	/// <summary>
	/// Shrinks the window to zero, then iTween sends targetFunc, or CloseComplete when it is null,
	/// to this gameObject, so any name passed here must match a method on a component of this
	/// object.
	/// </summary>
	void ShowCloseAni(string targetFunc = null)
	{
		if(targetFunc == null)
			iTween.ScaleTo(goWindowRoot, iTween.Hash("scale", Vector3.zero, "time", 0.25f, "ignoretimescale", true, "easetype", iTween.EaseType.easeInBack, "oncomplete", "CloseComplete", "oncompletetarget", this.gameObject));
		else
			iTween.ScaleTo(goWindowRoot, iTween.Hash("scale", Vector3.zero, "time", 0.25f, "ignoretimescale", true, "easetype", iTween.EaseType.easeInBack, "oncomplete", targetFunc, "oncompletetarget", this.gameObject));
			
	}
	
	/// <summary>
	/// This only turns the buttons off; they are switched back on only by ShowForEventBuy and
	/// ShowForBuy.
	/// </summary>
	public void DisableBuyOkCancelButton()
	{
		if( true == btnModeBuy_Ok.isEnabled )
			btnModeBuy_Ok.isEnabled = false;
		
		if( true == btnModeBuy_Cancel.isEnabled )
			btnModeBuy_Cancel.isEnabled = false;		
	}
	
	/// <summary>
	/// Opens straight onto the completion panel to announce a received reward. Only the confirm
	/// button gets a listener, and the buy buttons are cleared so earlier delegates cannot fire.
	/// Unlike the buy paths, edConfirm is not made one-shot here.
	/// </summary>
	public void ShowForEventPresent(dralelor.ePostAddType rewardType, int rewardIndex, int rewardCount, EventDelegate edConfirm, bool IsSendToPost)
	{
		gameObject.SetActive(true);
		
		if(goModeBuyRoot.activeSelf == true)
			goModeBuyRoot.SetActive(false);
		
		if(goModeBuyingRoot.activeSelf == true)
			goModeBuyingRoot.SetActive(false);
		
		if(goModeConfirmRoot.activeSelf == false)
			goModeConfirmRoot.SetActive(true);
		
		btnModeBuy_Ok.onClick.Clear();
		btnModeBuy_Cancel.onClick.Clear();
		btnModeConfirm_Ok.onClick.Clear();
		
		btnModeConfirm_Ok.onClick.Add(edConfirm);
		
		labelTitle.text = Util.NSL("선물 확인");
		// IsSendToPost only changes the completion text, choosing the version that adds a mailbox
		// prompt.
		if(IsSendToPost == true)
			labelBuyOK.text = Util.NSL("선물을 받았습니다. 우편함을 확인하세요");
		else
			labelBuyOK.text = Util.NSL("선물을 받았습니다.");
		
		// Hide every icon variant first so that only the one chosen by the switch below is
		// visible; reward types the switch does not list leave all three hidden.
		if(goIconRoot.activeSelf == true)
			goIconRoot.SetActive(false);
		if(scriptHeroIconMgr.gameObject.activeSelf == true)
			scriptHeroIconMgr.gameObject.SetActive(false);
		if(scriptItemIconMgr.gameObject.activeSelf == true)
			scriptItemIconMgr.gameObject.SetActive(false);	
		
		
		switch(rewardType)
		{
		case dralelor.ePostAddType.GOLD:
			if(goIconRoot.activeSelf == false)
				goIconRoot.SetActive(true);
			
			spriteIcon.spriteName = "Icon_Gold01";
			// {1:N0} groups digits using the current culture, so 12000 shows as "12,000" in an
			// English culture.
			labelItemName.text = string.Format("{0} {1:N0}{2}", Util.NSL("골드"), rewardCount, "G");			
			break;
			
		case dralelor.ePostAddType.JEWEL:
			if(goIconRoot.activeSelf == false)
				goIconRoot.SetActive(true);
			
			spriteIcon.spriteName = "Icon_Jewel01";
			labelItemName.text = string.Format("{0} {1:N0}{2}", Util.NSL("보석"), rewardCount, "G");			
			break;
			
		case dralelor.ePostAddType.ITEM_EQUIP:			
		case dralelor.ePostAddType.ITEM_ENCH:
		case dralelor.ePostAddType.ITEM_BOX:
		case dralelor.ePostAddType.ITEM_POT:
		case dralelor.ePostAddType.ITEM_STONE:	
		case dralelor.ePostAddType.ITEM_CUSTOM:	
		case dralelor.ePostAddType.ITEM_CUSTOM_LVUP: 
		case dralelor.ePostAddType.ITEM_CUSTOM_PANDORA: 
			// The table result is cast directly to P3TIItem and item.name is read from it, so
			// rewardIndex has to exist in the item table.
			P3TIItem item = (P3TIItem)P3TableMgr.Instance.GetData(eTableType.Item, rewardIndex);
			
			if(scriptItemIconMgr.gameObject.activeSelf == false)
				scriptItemIconMgr.gameObject.SetActive(true);							
			scriptItemIconMgr.Init(eEquipSlotType._None, rewardIndex, null, null);
			labelItemName.text = string.Format("{0} {1:N0}{2}", item.name, rewardCount, Util.NSL("개", "수량 ex.10개"));
			break;
			
		case dralelor.ePostAddType.HERO:
			if(scriptHeroIconMgr.gameObject.activeSelf == false)
				scriptHeroIconMgr.gameObject.SetActive(true);
			
			// A temporary character built from the table index, used only to drive the hero icon
			// and to read its name; it is not stored.
			P3Character newChar = new P3Character();
			newChar.SetNewInfo(rewardIndex, false, false);
			
			scriptHeroIconMgr.Init(newChar, false, null, null, false, false, true, false, false);
			labelItemName.text = string.Format("{0} {1:N0}{2}", newChar.tiCharacter.name, rewardCount, Util.NSL("명", "수량 ex.10명"));
			break;
		}		
		
		ShowOpenAni();
	}
	

	/// <summary>
	/// Uses the same buy-prompt layout as ShowForBuy, but the price comes from an
	/// EventDungeonNpcInfo in event points and the completion text is always the mailbox message.
	/// </summary>
	public void ShowForEventBuy(dralelor.EventDungeonNpcInfo iteminfo, EventDelegate edOk, EventDelegate edCancel, EventDelegate edConfirm)
	{
		gameObject.SetActive(true);
		
		if(goModeBuyRoot.activeSelf == false)
			goModeBuyRoot.SetActive(true);
		
		if(goModeBuyingRoot.activeSelf == true)
			goModeBuyingRoot.SetActive(false);
		
		if(goModeConfirmRoot.activeSelf == true)
			goModeConfirmRoot.SetActive(false);
		
		// oneShot makes each delegate remove itself after it first runs, so a repeated tap cannot
		// invoke its handler twice.
		edOk.oneShot = true;
		edCancel.oneShot = true;
		edConfirm.oneShot = true;
		
		// Turns the buttons back on in case DisableBuyOkCancelButton switched them off during an
		// earlier use of the window.
		if(btnModeBuy_Ok.isEnabled == false)
			btnModeBuy_Ok.isEnabled = true;
		if(btnModeBuy_Cancel.isEnabled == false)
			btnModeBuy_Cancel.isEnabled = true;
		// Clear before Add because every Show call shares these buttons; without clearing,
		// delegates from earlier calls would stay attached.
		btnModeBuy_Ok.onClick.Clear();
		btnModeBuy_Ok.onClick.Add(edOk);
		btnModeBuy_Cancel.onClick.Clear();
		btnModeBuy_Cancel.onClick.Add(edCancel);
		btnModeConfirm_Ok.onClick.Clear();
		btnModeConfirm_Ok.onClick.Add(edConfirm);
		
		labelTitle.text = Util.NSL("구입 확인");
		
		if(goIconRoot.activeSelf == true)
			goIconRoot.SetActive(false);
		if(scriptHeroIconMgr.gameObject.activeSelf == true)
			scriptHeroIconMgr.gameObject.SetActive(false);
		if(scriptItemIconMgr.gameObject.activeSelf == true)
			scriptItemIconMgr.gameObject.SetActive(false);		
		// Resets the labels to the default layout, because ShowForBuy's HeroSlot and InvenSlot
		// cases move them to y 80 and y 0.
		labelItemName.transform.localPosition = new Vector3(labelItemName.transform.localPosition.x, 32, labelItemName.transform.localPosition.z);
		labelPrice.transform.localPosition = new Vector3(labelPrice.transform.localPosition.x, -12, labelPrice.transform.localPosition.z);
		labelBuyMessage.text = Util.NSL("구입하시겠습니까?");
			
		labelBuyOK.text = Util.NSL("우편함에 보관되었습니다.");	
		
		// reward_type is cast to the same post enum that ShowForEventPresent switches on, so both
		// methods map rewards to icons the same way.
		switch((dralelor.ePostAddType)iteminfo.reward_type)
		{
		case dralelor.ePostAddType.GOLD:
			if(goIconRoot.activeSelf == false)
				goIconRoot.SetActive(true);
			
			spriteIcon.spriteName = "Icon_Gold01";
			labelItemName.text = string.Format("{0} {1:N0}{2}", Util.NSL("골드"), iteminfo.reward_count, "G");						
			break;
			
		case dralelor.ePostAddType.JEWEL:
			if(goIconRoot.activeSelf == false)
				goIconRoot.SetActive(true);
			
			spriteIcon.spriteName = "Icon_Jewel01";
			labelItemName.text = string.Format("{0} {1:N0}{2}", Util.NSL("보석"), iteminfo.reward_count, "G");						
			break;
			
		case dralelor.ePostAddType.ITEM_EQUIP:			
		case dralelor.ePostAddType.ITEM_ENCH:
		case dralelor.ePostAddType.ITEM_BOX:
		case dralelor.ePostAddType.ITEM_POT:
		case dralelor.ePostAddType.ITEM_STONE:	
		case dralelor.ePostAddType.ITEM_CUSTOM:	
		case dralelor.ePostAddType.ITEM_CUSTOM_LVUP: 
		case dralelor.ePostAddType.ITEM_CUSTOM_PANDORA: 
			P3TIItem item = (P3TIItem)P3TableMgr.Instance.GetData(eTableType.Item, iteminfo.reward_index);
			
			if(scriptItemIconMgr.gameObject.activeSelf == false)
				scriptItemIconMgr.gameObject.SetActive(true);							
			scriptItemIconMgr.Init(eEquipSlotType._None, iteminfo.reward_index, null, null);
			labelItemName.text = string.Format("{0} {1:N0}{2}", item.name, iteminfo.reward_count, Util.NSL("개", "수량 ex.10개"));				
			break;
			
		case dralelor.ePostAddType.HERO:
			if(scriptHeroIconMgr.gameObject.activeSelf == false)
				scriptHeroIconMgr.gameObject.SetActive(true);
			
			P3Character newChar = new P3Character();
			newChar.SetNewInfo(iteminfo.reward_index, false, false);
			
			scriptHeroIconMgr.Init(newChar, false, null, null, false, false, true, false, false);
			labelItemName.text = string.Format("{0} {1:N0}{2}", newChar.tiCharacter.name, iteminfo.reward_count, Util.NSL("명", "수량 ex.10명"));			
			break;
		}

		// The price shows need_pt as-is, without N0 digit grouping.
		labelPrice.text = string.Format("{0} {1}", Util.NSL("이벤트 포인트"), iteminfo.need_pt);
		
		ShowOpenAni();
	}

	
	/// <summary>
	/// Prepares the buy prompt for a shop row: stores the row, wires the buttons, sets name and
	/// icon from product_type and price from coin_type, updates the first-purchase badge, then
	/// plays the open tween.
	/// </summary>
	public void ShowForBuy(P3TIShop tiShop, EventDelegate edOk, EventDelegate edCancel, EventDelegate edConfirm)
	{
		_tiShop = tiShop;
		
		gameObject.SetActive(true);
		
		if(goModeBuyRoot.activeSelf == false)
			goModeBuyRoot.SetActive(true);
		
		if(goModeBuyingRoot.activeSelf == true)
			goModeBuyingRoot.SetActive(false);
		
		if(goModeConfirmRoot.activeSelf == true)
			goModeConfirmRoot.SetActive(false);		
		
		edOk.oneShot = true;
		edCancel.oneShot = true;
		edConfirm.oneShot = true;
		
		if(btnModeBuy_Ok.isEnabled == false)
			btnModeBuy_Ok.isEnabled = true;
		
		if(btnModeBuy_Cancel.isEnabled == false)
			btnModeBuy_Cancel.isEnabled = true;
		
		btnModeBuy_Ok.onClick.Clear();
		btnModeBuy_Ok.onClick.Add(edOk);
		btnModeBuy_Cancel.onClick.Clear();
		btnModeBuy_Cancel.onClick.Add(edCancel);
		btnModeConfirm_Ok.onClick.Clear();
		btnModeConfirm_Ok.onClick.Add(edConfirm);
		
		labelTitle.text = Util.NSL("구입 확인");
		
		if(goIconRoot.activeSelf == true)
			goIconRoot.SetActive(false);
		if(scriptHeroIconMgr.gameObject.activeSelf == true)
			scriptHeroIconMgr.gameObject.SetActive(false);
		if(scriptItemIconMgr.gameObject.activeSelf == true)
			scriptItemIconMgr.gameObject.SetActive(false);		
		labelItemName.transform.localPosition = new Vector3(labelItemName.transform.localPosition.x, 32, labelItemName.transform.localPosition.z);
		labelPrice.transform.localPosition = new Vector3(labelPrice.transform.localPosition.x, -12, labelPrice.transform.localPosition.z);
		labelBuyMessage.text = Util.NSL("구입하시겠습니까?");
		
		
		// For product_type 2, the completion text gets a second paragraph formatted with
		// P3GameMgr.Instance.iSAVEDP and product_amount, separated by a blank line.
		if(_tiShop.product_type == 2)
		{				
			string savedDP = string.Format(Util.NSL("저장창고({0}+{1})에 보관되었습니다."), P3GameMgr.Instance.iSAVEDP, _tiShop.product_amount );
			string buyComplete = Util.NSL("구입이 완료되었습니다.");
			labelBuyOK.text = string.Format("{0}\n\n{1}", buyComplete, savedDP);
		}
		else
		{
			labelBuyOK.text = Util.NSL("구입이 완료되었습니다.");
		}
		
		int nProductAmount = 0;
		string strBonus = string.Empty;
		if(_tiShop.product_amount_bonus > 0)
		{
			strBonus = string.Format("+{0:N0}",_tiShop.product_amount_bonus);
		}	
		// The displayed amount includes the bonus; for example, amount 100 with bonus 20 shows as
		// 120.
		nProductAmount = _tiShop.product_amount + _tiShop.product_amount_bonus;	
		strBonus = string.Empty;
		
		// Each case chooses an icon and name text; for any product type not listed, all icons stay
		// hidden and labelItemName keeps its text from the previous use.
		switch((eShopProductType)_tiShop.product_type)
		{	
		case eShopProductType.Jewel:
			if(goIconRoot.activeSelf == false)
				goIconRoot.SetActive(true);
			
			spriteIcon.spriteName = "Icon_Jewel01";			
			labelItemName.text = string.Format("{0} {1:N0}{2}{3}", _tiShop.NSL_product_name(), nProductAmount, strBonus, Util.NSL("개", "수량 ex.10개"));			
			break;
			
		case eShopProductType.DP:
			if(goIconRoot.activeSelf == false)
				goIconRoot.SetActive(true);
			
			spriteIcon.spriteName = "Icon_DP01";			
			labelItemName.text = string.Format("{0} {1:N0}{2}{3}", _tiShop.NSL_product_name(), nProductAmount, strBonus, Util.NSL("개", "수량 ex.10개"));
			break;
			
		case eShopProductType.Gold:
			if(goIconRoot.activeSelf == false)
				goIconRoot.SetActive(true);
			
			spriteIcon.spriteName = "Icon_Gold01";			
			labelItemName.text = string.Format("{0} {1:N0}{2}{3}", _tiShop.NSL_product_name(), nProductAmount, strBonus, "G");			
			break;
			
		case eShopProductType.BP:
			if(goIconRoot.activeSelf == false)
				goIconRoot.SetActive(true);
			
			spriteIcon.spriteName = "Icon_BP01";			
			labelItemName.text = string.Format("{0} {1:N0}{2}{3}", _tiShop.NSL_product_name(), nProductAmount, strBonus, Util.NSL("개", "수량 ex.10개"));
			break;
			
		case eShopProductType.Speedx4:
			if(goIconRoot.activeSelf == false)
				goIconRoot.SetActive(true);
			
			spriteIcon.spriteName = "Icon_4xSpeed01";			
			labelItemName.text = string.Format("{0} {1:N0}{2}{3}", _tiShop.NSL_product_name(), nProductAmount, strBonus, Util.NSL("개", "수량 ex.10개"));			
			break;
			
		case eShopProductType.Simulation:
			if(goIconRoot.activeSelf == false)
				goIconRoot.SetActive(true);
			
			spriteIcon.spriteName = "Icon_Simulation01";			
			labelItemName.text = string.Format("{0} {1:N0}{2}{3}", _tiShop.NSL_product_name(), nProductAmount, strBonus, Util.NSL("개", "수량 ex.10개"));			
			break;

		case eShopProductType.SimulationKey:
			if(goIconRoot.activeSelf == false)
				goIconRoot.SetActive(true);
			
			spriteIcon.spriteName = "Icon_Simulation01";			
			labelItemName.text = string.Format("{0} {1:N0}{2}{3}", _tiShop.NSL_product_name(), nProductAmount, strBonus, Util.NSL("개", "수량 ex.10개"));			
			break;
			
		case eShopProductType.Hero:
			if(scriptHeroIconMgr.gameObject.activeSelf == false)
				scriptHeroIconMgr.gameObject.SetActive(true);
			
			P3Character newChar = new P3Character();
			newChar.SetNewInfo(_tiShop.item_index, false, false);

			scriptHeroIconMgr.Init(newChar, false, null, null, false, false, true, false, false);			
			labelItemName.text = string.Format("{0} {1:N0}{2}{3}", _tiShop.NSL_product_name(), nProductAmount, strBonus, Util.NSL("명", "수량 ex.10명"));			
			break;

		case eShopProductType.WantedKey:
			if(goIconRoot.activeSelf == false)
				goIconRoot.SetActive(true);
			
			spriteIcon.spriteName = "Icon_WantedKey01";			
			labelItemName.text = string.Format("{0} {1:N0}{2}{3}", _tiShop.NSL_product_name(), nProductAmount, strBonus, Util.NSL("개", "수량 ex.10개"));			
			break;

		// Slot expansions show no icon: the name moves up to y 80, the price moves to y 0, and the
		// buy question becomes a formatted text with 200 filled in.
		case eShopProductType.HeroSlot:
			labelItemName.transform.localPosition = new Vector3(labelItemName.transform.localPosition.x, 80, labelItemName.transform.localPosition.z);
			labelItemName.text = _tiShop.NSL_product_name();
			labelPrice.transform.localPosition = new Vector3(labelPrice.transform.localPosition.x, 0, labelPrice.transform.localPosition.z);
			labelBuyMessage.text = string.Format(Util.NSL("영웅 슬롯 확장을 구매하시겠습니까?\n(최대 {0}칸)"), 200);			
			break;
			
		case eShopProductType.InvenSlot:
			labelItemName.transform.localPosition = new Vector3(labelItemName.transform.localPosition.x, 80, labelItemName.transform.localPosition.z);
			labelItemName.text = _tiShop.NSL_product_name();
			labelPrice.transform.localPosition = new Vector3(labelPrice.transform.localPosition.x, 0, labelPrice.transform.localPosition.z);
			labelBuyMessage.text = string.Format(Util.NSL("장비 슬롯 확장을 구매하시겠습니까?\n(최대 {0}칸)"), 200);			
			break;

		case eShopProductType.SP:
			if(goIconRoot.activeSelf == false)
				goIconRoot.SetActive(true);
			
			spriteIcon.spriteName = "Icon_SP01";			
			labelItemName.text = string.Format("{0} {1:N0}{2}{3}", _tiShop.NSL_product_name(), nProductAmount, strBonus, Util.NSL("개", "수량 ex.10개"));			
			break;

		// The boost, charge, package, item and nickname cases show only the product name, with no
		// amount.
		case eShopProductType.GoldBoost:
			if(goIconRoot.activeSelf == false)
				goIconRoot.SetActive(true);
			
			spriteIcon.spriteName = "Icon_GoldBoost50";//GOLD BOOST
			labelItemName.text = string.Format("{0}", _tiShop.NSL_product_name());			
			break;
			
		case eShopProductType.ExpBoost:
			if(goIconRoot.activeSelf == false)
				goIconRoot.SetActive(true);
			
			spriteIcon.spriteName = "Icon_ExpBoost100";//EXP BOOST
			labelItemName.text = string.Format("{0}", _tiShop.NSL_product_name());			
			break;
			
		case eShopProductType.FixedCharge:
			if(goIconRoot.activeSelf == false)
				goIconRoot.SetActive(true);
			
			spriteIcon.spriteName = "Icon_Charge30"; // 충전소
			labelItemName.text = string.Format("{0}", _tiShop.NSL_product_name());			
			break;
			
		case eShopProductType.Package:
			if(goIconRoot.activeSelf == false)
				goIconRoot.SetActive(true);
			
			spriteIcon.spriteName = "Icon_Charge30";
			labelItemName.text = string.Format("{0}", _tiShop.NSL_product_name());			
			break;
			
		// The item icon is initialised from item_index, the same field the Hero case uses as its
		// character index.
		case eShopProductType.Item:
			if(scriptItemIconMgr.gameObject.activeSelf == false)
				scriptItemIconMgr.gameObject.SetActive(true);							
			scriptItemIconMgr.Init(eEquipSlotType._None, _tiShop.item_index, null, null);
			labelItemName.text = string.Format("{0}", _tiShop.NSL_product_name());			
			break;
			
		case eShopProductType.ChangeNick:
			if(goIconRoot.activeSelf == false)
				goIconRoot.SetActive(true);			
			spriteIcon.spriteName = "Icon_ChangeNick";
			labelItemName.text = string.Format("{0}", _tiShop.NSL_product_name());			
			break;

		case eShopProductType.PremiumSimulationKey:
			if(goIconRoot.activeSelf == false)
				goIconRoot.SetActive(true);
			
			spriteIcon.spriteName = "Icon_Simulation02";			
			labelItemName.text = string.Format("{0} {1:N0}{2}{3}", _tiShop.NSL_product_name(), nProductAmount, strBonus, Util.NSL("개", "수량 ex.10개"));			
			break;

		case eShopProductType.CPP:
			if(goIconRoot.activeSelf == false)
				goIconRoot.SetActive(true);			
			spriteIcon.spriteName = "pp";
			labelItemName.text = string.Format("{0} {1:N0}{2}{3}", _tiShop.NSL_product_name(), nProductAmount, strBonus, Util.NSL("개", "수량 ex.10개"));
			break;
		}

		// Resizes the sprite to match its newly assigned sprite; this runs even when the icon root
		// is hidden.
		spriteIcon.MakePixelPerfect();

		// coin_type is read through the same enum as product_type; any currency not listed logs an
		// error and leaves labelPrice with its previous text.
		switch((eShopProductType)_tiShop.coin_type)
		{
		case eShopProductType.Jewel:	
			labelPrice.text = string.Format("{0} {1}{2}", Util.NSL("보석"), (int)_tiShop.coin_amount, Util.NSL("개", "수량 ex.10개"));
			break;
			
		case eShopProductType.Gold:
			labelPrice.text = string.Format("{0}{1}", (int)_tiShop.coin_amount, Util.NSL("골드", "Gold"));
			break;
			
		case eShopProductType.Cash:							
			// Cash prices are formatted entirely by Util.GetCashPriceString.
			labelPrice.text = Util.GetCashPriceString(_tiShop);			
			break;
		case eShopProductType.PP:							
			labelPrice.text = string.Format("{0} {1}", Util.NSL("명예포인트"), (int)_tiShop.coin_amount);			
			break;
		default:
			Debug.LogError("@@@ coin_type : "+(eShopProductType)_tiShop.coin_type);
			break;
		}
		UpdateShopFirstPurchaseEventInfo();
		
		ShowOpenAni();
	}
	
	/// <summary>
	/// Switches to the in-progress panel: the window shrinks, ShowBuyingContinue swaps the panels
	/// while the window is invisible, then the window grows again.
	/// </summary>
	public void ShowForBuying()
	{		
		ShowCloseAni("ShowBuyingContinue");
	}
	
	/// <summary>
	/// Called by name from the close tween; it changes only the panel and the title and leaves the
	/// buttons and labels set by the earlier Show call.
	/// </summary>
	void ShowBuyingContinue()
	{
		if(goModeBuyRoot.activeSelf == true)
			goModeBuyRoot.SetActive(false);
		
		if(goModeBuyingRoot.activeSelf == false)
			goModeBuyingRoot.SetActive(true);
		
		if(goModeConfirmRoot.activeSelf == true)
			goModeConfirmRoot.SetActive(false);		
		
		
		labelTitle.text = Util.NSL("구입중...");
		
		ShowOpenAni();
	}
	
	/// <summary>
	/// Uses the same shrink, swap and grow sequence as ShowForBuying, ending on the completion
	/// panel whose text the Show method has already set.
	/// </summary>
	public void ShowForConfirm()
	{		
		ShowCloseAni("ShowForConfirmContinue");
	}
	
	void ShowForConfirmContinue()
	{		
		
		if(goModeBuyRoot.activeSelf == true)
			goModeBuyRoot.SetActive(false);
		
		if(goModeBuyingRoot.activeSelf == true)
			goModeBuyingRoot.SetActive(false);
		
		if(goModeConfirmRoot.activeSelf == false)
			goModeConfirmRoot.SetActive(true);
		
		labelTitle.text = Util.NSL("구입 완료");
		
		ShowOpenAni();
	}
	
	/// <summary>
	/// Reads _tiShop, so ShowForBuy must have run first; the event-based Show methods do not set
	/// that field.
	/// </summary>
	public void UpdateShopFirstPurchaseEventInfo()
	{		
		if(goShopFirstPurchaseEventPosition == null)		
			return;
		
		// The badge appears only while the event is open, coin_type equals 4, and product_type is
		// neither 17 nor 20; in any other case an existing badge is hidden.
		if(P3GameMgr.Instance.IsShopFirstPurchaseEventOpen() == true &&
			_tiShop.coin_type == 4
			&& _tiShop.product_type != 17
			&& _tiShop.product_type != 20
			)// 일부 상품 유형은 이벤트 대상에서 제외
		{
			if(goUIShopFirstPurchaseEvent == null)
			{
				// Instantiated only once under the anchor; every later call reuses this object.
				goUIShopFirstPurchaseEvent = Util.AddPrefabsObject("UI/prefShopFirstPurchaseEvent", goShopFirstPurchaseEventPosition.transform);
			}
			if(goUIShopFirstPurchaseEvent.activeSelf == false)
				goUIShopFirstPurchaseEvent.SetActive(true);
		}
		else
		{
			if(goUIShopFirstPurchaseEvent != null && 
				goUIShopFirstPurchaseEvent.activeSelf == true)
				goUIShopFirstPurchaseEvent.SetActive(false);
		}
	}
	
}
