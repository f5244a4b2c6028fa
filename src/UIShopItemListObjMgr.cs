/*
 * One shop card in a list, filled in one of three ways. A regular shop table row goes through Init
 * and then UpdateContents. The DP recharge card goes through InitForChargeDP and then
 * UpdateContentsForChargeDP. An event-dungeon reward bought with points goes through
 * InitForEventItem and then UpdateEventShopContents. Each init stores its data and the click
 * callback, and the matching update method picks one of three icon roots (plain sprite, pooled
 * hero icon, pooled item icon) and one price button group, fills the name label, and replays a
 * scale-in tween that is staggered by the card's position. Hero and item icons come from
 * P3PrefabMemoryPoolMgr on demand and go back to it in OnDisable, and a button click sends the
 * stored event info or shop row to the callback target.
 */
using UnityEngine;

public class UIShopItemListObjMgr : MonoBehaviour {
	
	public UISprite		spriteBG;

	public GameObject	goIconRoot;
	public UISprite		spriteIcon;

	public GameObject	goHeroIconRoot;
	public UIHeroIconMgr scriptHeroIconMgr;

	public GameObject	goItemIconRoot;
	public UIItemIconMgr scriptItemIconMgr;

	public UILabel		labelName;
	
	public GameObject	goRibbon;
	public UISprite		spriteRibbon;
	public UILabel		labelRibbon;		
	
	public GameObject	goButton;
	public UISprite		spriteButton;
	
	public GameObject 	goButtonJewelType;
	public UILabel		labelButtonJewel;

	public GameObject 	goButtonCashType;
	public UILabel		labelButtonCash;

	public GameObject 	goButtonPVPPointType;
	public UILabel		labelButtonPVPPoint;

	public GameObject 	goButtonDPChargeType;
	public UILabel		labelButtonDPCharge;

	/// <summary>
	/// Shop table row used by Init and InitForChargeDP; it is also the click payload whenever a
	/// shop panel manager is registered.
	/// </summary>
	private P3TIShop	_tiShop = null;
	private int			_iShopItemIndex = -1;
	/// <summary>
	/// Card's position in its list; it multiplies the 0.05 s tween delay so the cards appear one
	/// after another.
	/// </summary>
	private	int			_iCount	= 0;

	/// <summary>
	/// Receiver and method name for the buy click; both must be non-null or the click does nothing.
	/// </summary>
	private GameObject _targetObject = null;
	private string	_targetFunc = null;

	/// <summary>
	/// Copies of the event reward fields made by InitForEventItem; UpdateEventShopContents reads
	/// the reward type, index, count and point cost from these instead of from _ItemInfo.
	/// </summary>
	private int	_iSN;
	private int	_iNeedPT;
	private int	_iRewardIndex;
	private int	_iRewardType;
	private int	_iRewardCount;
	/// <summary>
	/// Item table row looked up by the reward index; it is only read for item-like event rewards
	/// when the name label is built.
	/// </summary>
	private P3TIItem		_tiItem = null;
	private dralelor.EventDungeonNpcInfo _ItemInfo = null;

	/// <summary>
	/// The payload depends on global state at click time, not on which init ran: with no shop panel
	/// manager registered the event info is sent, otherwise the shop row is. DontRequireReceiver
	/// stops a missing handler from raising an error.
	/// </summary>
	void OnClicked_Button( )
	{
		if(P3GlobalDatas.scriptPanelShopMgr == null) {
			if(_targetObject != null && _targetFunc != null) {
				_targetObject.SendMessage(_targetFunc, _ItemInfo, SendMessageOptions.DontRequireReceiver);
			}
		}else{
			if(_targetObject != null && _targetFunc != null) {
				_targetObject.SendMessage(_targetFunc, _tiShop, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	/// <summary>
	/// Hands pooled hero and item icons back to the pool. The UIDragScrollView added when each icon
	/// was fetched is destroyed first, so the pooled object does not carry it to its next user. The
	/// reference is then cleared so the next update fetches a new icon.
	/// </summary>
	void OnDisable( ) {

		if(scriptHeroIconMgr != null) {
			if(scriptHeroIconMgr.gameObject.GetComponent<UIDragScrollView>() != null) {
				Destroy(scriptHeroIconMgr.gameObject.GetComponent<UIDragScrollView>());
			}			
			P3PrefabMemoryPoolMgr.SetPrefab(P3PrefabMemoryPoolMgr.ePrefabType.HeroIcon, scriptHeroIconMgr.gameObject);
			scriptHeroIconMgr = null;
		}

		if(scriptItemIconMgr != null) {
			if(scriptItemIconMgr.gameObject.GetComponent<UIDragScrollView>() != null) {
				Destroy(scriptItemIconMgr.gameObject.GetComponent<UIDragScrollView>());
			}			
			P3PrefabMemoryPoolMgr.SetPrefab(P3PrefabMemoryPoolMgr.ePrefabType.ItemIcon, scriptItemIconMgr.gameObject);
			scriptItemIconMgr = null;
		}	
	}

	/// <summary>
	/// Sets up the card for an event reward. The reward fields are copied before the item lookup
	/// because the lookup uses _iRewardIndex, and the lookup runs for every reward type even when
	/// the name label will not use it.
	/// </summary>
	public void InitForEventItem(dralelor.EventDungeonNpcInfo iteminfo , int iCount, GameObject targetObject, string targetFunc)
	{
		_iSN = (int)iteminfo.sn;
		_iNeedPT = iteminfo.need_pt;
		_iRewardIndex = iteminfo.reward_index;
		_iRewardType = iteminfo.reward_type;
		_iRewardCount = iteminfo.reward_count;
		
		_iCount = iCount;
		
		_targetObject = targetObject;
		_targetFunc = targetFunc;
		
		_ItemInfo = iteminfo;		
		
		_tiItem = (P3TIItem)P3TableMgr.Instance.GetData(eTableType.Item, _iRewardIndex);

		UpdateEventShopContents();
	}

	/// <summary>
	/// Sets up the DP recharge card; tiShop must be non-null because its index is read at once.
	/// </summary>
	public void InitForChargeDP(P3TIShop tiShop, GameObject targetObject, string targetFunc, int iCount) {

		_tiShop = tiShop;
		_iShopItemIndex = tiShop.index;
		
		_targetObject = targetObject;
		_targetFunc = targetFunc;
		_iCount = iCount;

		UpdateContentsForChargeDP();
	}
				
	/// <summary>
	/// Sets up a regular shop card from a shop table row, which must be non-null. The row is kept
	/// so that later calls to UpdateContents can redraw from it.
	/// </summary>
	public void Init(P3TIShop tiShop, GameObject targetObject, string targetFunc, int iCount) {
		
		_tiShop = tiShop;
		_iShopItemIndex = tiShop.index;
		
		_targetObject = targetObject;
		_targetFunc = targetFunc;
		_iCount = iCount;

		UpdateContents();
	}
	
	/// <summary>
	/// Maps an event reward type to a plain icon sprite name. The index argument is not read, and
	/// types without an icon of their own fall back to the cash icon.
	/// </summary>
	private string GetShopPostIconName(dralelor.ePostAddType postType, int iItemIndex = 0) {
		
		string  shopPostIconName;

		switch(postType) {
		case dralelor.ePostAddType.Gold :
			shopPostIconName = "Icon_Gold01";
			break;
		case dralelor.ePostAddType.Jewel :
			shopPostIconName = "Icon_Jewel01"; 
			break;
		case dralelor.ePostAddType.Item:
			shopPostIconName = "Icon_Cash01";
			break;
		case dralelor.ePostAddType.Hero:
			shopPostIconName = "Icon_Cash01";
			break;
		case dralelor.ePostAddType.Consume:
			shopPostIconName = "Icon_Cash01";
			break;
		case dralelor.ePostAddType.ExpCo:
			shopPostIconName = "Icon_Cash01";
			break;
		case dralelor.ePostAddType.Finish:
			shopPostIconName = "Icon_Cash01";
			break;
		case dralelor.ePostAddType.StarterPackage:
			shopPostIconName = "Icon_Cash01";
			break;
		case dralelor.ePostAddType.ChangeEtherTicket:
			shopPostIconName = "Icon_ECT01";
			break;
		case dralelor.ePostAddType.ChangeEtherTicket2:
			shopPostIconName = "Icon_ECT01";
			break;
		case dralelor.ePostAddType.ChangeEtherTicket3:
			shopPostIconName = "Icon_ECT01";
			break;
		default:
			shopPostIconName = "Icon_Cash01";
			break;
		}
		
		return shopPostIconName;
	}	
	
	/// <summary>
	/// Maps a shop product type to the icon sprite used in the plain-icon branch of UpdateContents
	/// and for the DP card. The index argument is not read, and unlisted types fall back to the
	/// cash icon.
	/// </summary>
	private string GetShopProductItemIconName(eShopProductType shopProductType, int iItemIndex = 0) {
		
		string shopProductItemIconName;
		switch(shopProductType) {
		case eShopProductType.Jewel :
			shopProductItemIconName = "Icon_Jewel01";
			break;
		case eShopProductType.DP :
			shopProductItemIconName = "Icon_DP01";
			break;
		case eShopProductType.Gold:
			shopProductItemIconName = "Icon_Gold01";
			break;
		case eShopProductType.Cash:
			shopProductItemIconName = "Icon_Cash01";
			break;
		case eShopProductType.BP:
			shopProductItemIconName = "Icon_BP01";
			break;
		case eShopProductType.Speedx4:
			shopProductItemIconName = "Icon_4xSpeed01";
			break;
		case eShopProductType.HeroSlot:
			shopProductItemIconName = "Icon_Cash01";
			break;
		case eShopProductType.Simulation:
			shopProductItemIconName = "Icon_Simulation01";
			break;
		case eShopProductType.SimulationKey:
			shopProductItemIconName = "Icon_Simulation01";
			break;
		case eShopProductType.InvenSlot:
			shopProductItemIconName = "Icon_Cash01";
			break;
		case eShopProductType.PP:
			shopProductItemIconName = "Icon_PP01";
			break;
		case eShopProductType.Hero:
			shopProductItemIconName = "Icon_Cash01";
			break;
		case eShopProductType.WantedKey:
			shopProductItemIconName = "Icon_WantedKey01";
			break;
		case eShopProductType.SP:
			shopProductItemIconName = "Icon_SP01";
			break;
		case eShopProductType.GoldBoost:
			shopProductItemIconName = "Icon_GoldBoost50";
			break;
		case eShopProductType.ExpBoost:
			shopProductItemIconName = "Icon_ExpBoost100";
			break;
		case eShopProductType.FixedCharge:
			shopProductItemIconName = "Icon_Charge30";
			break;
		case eShopProductType.Package:
			shopProductItemIconName = "Icon_Cash01";
			break;
		case eShopProductType.Item:
			shopProductItemIconName = "Icon_Cash01";
			break;				
		case eShopProductType.ChangeNick:
			shopProductItemIconName = "Icon_ChangeNick";
			break;
		case eShopProductType.PremiumSimulationKey:
			shopProductItemIconName = "Icon_Simulation02";
			break;
		case eShopProductType.ChangeEtherTicket:
			shopProductItemIconName = "Icon_ECT01";
			break;
		case eShopProductType.CPP:
			shopProductItemIconName = "pp";
			break;			
		default:
			shopProductItemIconName = "Icon_Cash01";
			break;
		}
		
		return shopProductItemIconName;
				
	}

	/// <summary>
	/// Blanks the card and hides every icon and button group, but still plays the entrance tween so
	/// an empty slot animates in step with its neighbours. The delay uses the parameter, which
	/// hides the field of the same name.
	/// </summary>
	public void HideContents(int _iCount) {
		spriteBG.spriteName = "BG_ShopCard01";
		// Icon
		labelName.text = string.Empty;
		goIconRoot.SetActive(false);
		goHeroIconRoot.SetActive(false);
		goItemIconRoot.SetActive(false);
		
		// Ribbon
		goRibbon.SetActive(false);
		
		// Buy Button
		goButton.SetActive(false);
		goButtonJewelType.SetActive(false);
		goButtonCashType.SetActive(false);
		goButtonPVPPointType.SetActive(false);
		goButtonDPChargeType.SetActive(false);

		// Width starts at zero and tweens back to full over 0.25 s; for example, with a count of 4
		// the tween starts after 0.05 × 4 = 0.2 s.
		gameObject.transform.localScale = new Vector3(0.0f, 1.0f, 1.0f);
		TweenScale ts = TweenScale.Begin(gameObject, 0.25f, Vector3.one);
		ts.method = UITweener.Method.BounceIn;
		ts.delay = 0.05f * _iCount;
	}

	/// <summary>
	/// Updates only the two DP labels and plays no tween, so it can run while the card is already
	/// shown.
	/// </summary>
	public void RefreshContentsForChargeDP() {
		labelName.text = string.Format("{0} {1}", Util.NSL("저장 DP"), P3GameMgr.Instance.iSAVEDP);

		// The button shows the DP still missing from the maximum; for example, iMaxDP 100 and iDP
		// 70 give "+30", and a full bar gives "+0".
		if(P3GameMgr.Instance.iDP == P3GameMgr.Instance.iMaxDP) {
			labelButtonDPCharge.text = Util.NSL("+0");
		}else{
			int iNeedDP =  P3GameMgr.Instance.iMaxDP - P3GameMgr.Instance.iDP;
			labelButtonDPCharge.text = string.Format("+{0}", iNeedDP);
		}
	}
		
	// ChargeDPShop 
	public void UpdateContentsForChargeDP() {

		// 기본 디자인.
		spriteBG.spriteName = "BG_ShopCard01";
		// Tints the shared background blue; the event and regular updates set it back to white, so
		// a reused card does not keep the tint.
		spriteBG.color = new Color(30f / 255, 30f / 255, 255f / 255, 255f / 255);

		// Icon 
		spriteIcon.spriteName = GetShopProductItemIconName(eShopProductType.DP);
		spriteIcon.MakePixelPerfect();

		spriteButton.spriteName = "UI_Button_01_Blue";
		spriteButton.MakePixelPerfect();	
	
		labelName.text = string.Format("{0} {1}", Util.NSL("저장 DP"), P3GameMgr.Instance.iSAVEDP);
		labelName.color = Color.white;

		// Same gap-to-maximum rule as RefreshContentsForChargeDP.
		if(P3GameMgr.Instance.iDP == P3GameMgr.Instance.iMaxDP) {
			labelButtonDPCharge.text = Util.NSL("+0");
		}else{
			int iNeedDP =  P3GameMgr.Instance.iMaxDP - P3GameMgr.Instance.iDP;
			labelButtonDPCharge.text = string.Format("+{0}", iNeedDP);
		}		

		// The DP card always uses the plain icon and the DP charge button; every other icon root
		// and price group is switched off here and below.
		goButtonDPChargeType.SetActive(true);
		goIconRoot.SetActive(true);
		goHeroIconRoot.SetActive(false);
		goItemIconRoot.SetActive(false);
		goButton.SetActive(true);


		// Pass Unused	
		goRibbon.SetActive(false);
		goButtonJewelType.SetActive(false);
		goButtonCashType.SetActive(false);
		goButtonPVPPointType.SetActive(false);

		gameObject.transform.localScale = new Vector3(0.0f, 1.0f, 1.0f);
		TweenScale ts = TweenScale.Begin(gameObject, 0.25f, Vector3.one);
		ts.method = UITweener.Method.BounceIn;
		ts.delay = 0.05f * _iCount;
	}

	public void UpdateEventShopContents() {
		spriteBG.spriteName = "BG_ShopCard01";
		labelName.color = Color.white;
		
		goRibbon.SetActive(false);
		
		spriteButton.spriteName = "UI_Button_01_Green";
		spriteButton.MakePixelPerfect();
		
		spriteBG.color = new Color(255f / 255, 255f / 255, 255f / 255, 255f / 255);

		goButtonDPChargeType.SetActive(false);
		goButton.SetActive(true);

		// Icon
		string szCharacterName = string.Empty;
		// Exactly one of the three icon roots is left active. For hero rewards a new P3Character
		// is built from the reward index only to feed the icon and to supply the name used by the
		// label later.
		if(_iRewardType == (int)dralelor.ePostAddType.Hero)
		{
			if(goIconRoot.activeSelf) {
				goIconRoot.SetActive(false);
			}			
			
			if(!goHeroIconRoot.activeSelf) {
				goHeroIconRoot.SetActive(true);
			}
			
			if(goItemIconRoot.activeSelf) {
				goItemIconRoot.SetActive(false);
			}
			
			// The pooled icon is fetched once under its root and kept until OnDisable returns it;
			// the drag component lets the list scroll when a drag starts on the icon.
			if(scriptHeroIconMgr == null) {
				scriptHeroIconMgr = P3PrefabMemoryPoolMgr.GetPrefab(P3PrefabMemoryPoolMgr.ePrefabType.HeroIcon, goHeroIconRoot.transform).GetComponent<UIHeroIconMgr>();
				scriptHeroIconMgr.gameObject.AddComponent<UIDragScrollView>();			
			}
			
			P3Character p3Char = new P3Character();
			p3Char.SetNewInfo(_iRewardIndex, false, false);
			scriptHeroIconMgr.Init(p3Char, false);
			szCharacterName = p3Char.tiCharacter.name;
			
		}else if(_iRewardType == (int)dralelor.ePostAddType.Item) {
			if(goIconRoot.activeSelf) {
				goIconRoot.SetActive(false);
			}			
			
			if(goHeroIconRoot.activeSelf) {
				goHeroIconRoot.SetActive(false);
			}
			
			if(!goItemIconRoot.activeSelf) {
				goItemIconRoot.SetActive(true);
			}
			
			if(scriptItemIconMgr == null) {
				scriptItemIconMgr = P3PrefabMemoryPoolMgr.GetPrefab(P3PrefabMemoryPoolMgr.ePrefabType.ItemIcon, goItemIconRoot.transform).GetComponent<UIItemIconMgr>();
				scriptItemIconMgr.gameObject.AddComponent<UIDragScrollView>();			
			}
			
			scriptItemIconMgr.Init(eEquipSlotType._None, _iRewardIndex);			
		}else{
			if(!goIconRoot.activeSelf) {
				goIconRoot.SetActive(true);
			}
			
			if(goHeroIconRoot.activeSelf) {
				goHeroIconRoot.SetActive(false);
			}
			
			if(goItemIconRoot.activeSelf) {
				goItemIconRoot.SetActive(false);
			}
			
			// Any other reward type casts the stored int back to the enum to choose a plain icon.
			spriteIcon.spriteName = GetShopPostIconName((dralelor.ePostAddType)_iRewardType);
			spriteIcon.MakePixelPerfect();				
		}
		
		// Pay Type.
		if(goButtonJewelType.activeSelf) {
			goButtonJewelType.SetActive(false);
		}
		
		if(goButtonCashType.activeSelf) {
			goButtonCashType.SetActive(false);
		}
		
		// Event rewards are always priced in points, shown through the PVP point button group with
		// grouped digits; for example, 12000 shows as "12,000" in an English culture.
		if(!goButtonPVPPointType.activeSelf) {
			goButtonPVPPointType.SetActive(true);
		}
		
		labelButtonPVPPoint.text = string.Format("{0:N0}", _iNeedPT);
		
		// ItemName		
		switch((dralelor.ePostAddType)_iRewardType) {
		// Gold and jewel show only the count; item-like rewards use the looked-up item name and
		// hero rewards use the character name from above. Reward types not listed here leave the
		// label text as it was.
		case dralelor.ePostAddType.Gold:
			labelName.text = string.Format("{0}\n+{1:N0}", Util.NSL("골드"),_iRewardCount);			
			break;	
		case dralelor.ePostAddType.Jewel:
			labelName.text = string.Format("{0}\n+{1:N0}", Util.NSL("보석"),_iRewardCount);			
			break;	
		case dralelor.ePostAddType.Item:
		case dralelor.ePostAddType.Consume:
		case dralelor.ePostAddType.ExpCo:
		case dralelor.ePostAddType.Finish:
		case dralelor.ePostAddType.StarterPackage:
		case dralelor.ePostAddType.ChangeEtherTicket:
		case dralelor.ePostAddType.ChangeEtherTicket2:
		case dralelor.ePostAddType.ChangeEtherTicket3:
			labelName.text = string.Format("{0}\n+{1:N0}{2}", _tiItem.name, _iRewardCount, Util.NSL("개", "수량 ex.10개"));
			break;
		case dralelor.ePostAddType.Hero:
			labelName.text = string.Format("{0}\n+{1:N0}{2}", szCharacterName, _iRewardCount, Util.NSL("명", "수량 ex.10명"));			
			break;
		}		

		gameObject.transform.localScale = new Vector3(0.0f, 1.0f, 1.0f);
		TweenScale ts = TweenScale.Begin(gameObject, 0.25f, Vector3.one);
		ts.method = UITweener.Method.BounceIn;
		ts.delay = 0.05f * _iCount;
	}
	
	/// <summary>
	/// Redraws a regular card from _tiShop, so Init must have run first. The background colour,
	/// icon, name, price button and ribbon are all set on each call, which lets one card switch
	/// between products.
	/// </summary>
	public void UpdateContents() {
		
		spriteButton.spriteName = "UI_Button_01_Green";
		spriteButton.MakePixelPerfect();

		spriteBG.color = new Color(255f / 255, 255f / 255, 255f / 255, 255f / 255);
		
		goButtonDPChargeType.SetActive(false);
		goButton.SetActive(true);
		
		// Icon
		if(_tiShop.product_type == (int)eShopProductType.Hero)
		{
			if(goIconRoot.activeSelf) {
				goIconRoot.SetActive(false);
			}			
			
			if(!goHeroIconRoot.activeSelf) {
				goHeroIconRoot.SetActive(true);
			}
			
			if(goItemIconRoot.activeSelf) {
				goItemIconRoot.SetActive(false);
			}
			
			// Same pooling rule as the event card: one icon is fetched per card and kept until
			// OnDisable returns it.
			if(scriptHeroIconMgr == null) {
				scriptHeroIconMgr = P3PrefabMemoryPoolMgr.GetPrefab(P3PrefabMemoryPoolMgr.ePrefabType.HeroIcon, goHeroIconRoot.transform).GetComponent<UIHeroIconMgr>();
				scriptHeroIconMgr.gameObject.AddComponent<UIDragScrollView>();			
			}
			
			// For hero products item_index is a character index, used to build a temporary
			// character only for the icon.
			P3Character p3Char = new P3Character();
			p3Char.SetNewInfo(_tiShop.item_index, false, false);
			scriptHeroIconMgr.Init(p3Char, false);
			
		}else if(_tiShop.product_type == (int)eShopProductType.Item) {
			if(goIconRoot.activeSelf) {
				goIconRoot.SetActive(false);
			}			
			
			if(goHeroIconRoot.activeSelf) {
				goHeroIconRoot.SetActive(false);
			}
			
			if(!goItemIconRoot.activeSelf) {
				goItemIconRoot.SetActive(true);
			}
			
			if(scriptItemIconMgr == null) {
				scriptItemIconMgr = P3PrefabMemoryPoolMgr.GetPrefab(P3PrefabMemoryPoolMgr.ePrefabType.ItemIcon, goItemIconRoot.transform).GetComponent<UIItemIconMgr>();
				scriptItemIconMgr.gameObject.AddComponent<UIDragScrollView>();			
			}
			
			scriptItemIconMgr.Init(eEquipSlotType._None, _tiShop.item_index);			
		}else{
			if(!goIconRoot.activeSelf) {
				goIconRoot.SetActive(true);
			}
			
			if(goHeroIconRoot.activeSelf) {
				goHeroIconRoot.SetActive(false);
			}
			
			if(goItemIconRoot.activeSelf) {
				goItemIconRoot.SetActive(false);
			}
			
			spriteIcon.spriteName = GetShopProductItemIconName((eShopProductType)_tiShop.product_type, _tiShop.item_index);
			spriteIcon.MakePixelPerfect();	
		}
		
		// ItemName
		switch((eShopProductType)_tiShop.product_type) {
			// Products listed here show only their name; all others add the total amount, so
			// amount 100 with bonus 20 gives "name\n+120".
			case eShopProductType.Speedx4:
			case eShopProductType.Simulation:
			case eShopProductType.GoldBoost:
			case eShopProductType.ExpBoost:
			case eShopProductType.FixedCharge:
			case eShopProductType.Package:
			case eShopProductType.Item:
			case eShopProductType.ChangeNick:
				labelName.text = string.Format("{0}", _tiShop.NSL_product_name());
				break;
			default:
				labelName.text = string.Format("{0}\n+{1:N0}", _tiShop.NSL_product_name(), _tiShop.product_amount + _tiShop.product_amount_bonus);
				break;
		}		
		

		// Pay Type.
		switch((eShopProductType)_tiShop.coin_type) {
			// coin_type reuses the product type enum. Only jewel, cash and PP choose a price
			// group; any other value logs an error and leaves the button groups as they were.
			case eShopProductType.Jewel:
				if(!goButtonJewelType.activeSelf) {
					goButtonJewelType.SetActive(true);
				}
				
				if(goButtonCashType.activeSelf) {
					goButtonCashType.SetActive(false);
				}
				
				if(goButtonPVPPointType.activeSelf) {
					goButtonPVPPointType.SetActive(false);
				}
				// coin_amount is cast to int for display.
				labelButtonJewel.text = string.Format("{0}", (int)_tiShop.coin_amount);
				break;
			case eShopProductType.Cash:
				if(goButtonJewelType.activeSelf) {
					goButtonJewelType.SetActive(false);
				}
				
				if(!goButtonCashType.activeSelf) {
					goButtonCashType.SetActive(true);	
				}
				
				if(goButtonPVPPointType.activeSelf) {
					goButtonPVPPointType.SetActive(false);
				}
				labelButtonCash.text = Util.GetCashPriceString(_tiShop);
				break;
			case eShopProductType.PP:
				if(goButtonJewelType.activeSelf) {
					goButtonJewelType.SetActive(false);
				}
				
				if(goButtonCashType.activeSelf) {
					goButtonCashType.SetActive(false);
				}
				
				if(!goButtonPVPPointType.activeSelf) {
					goButtonPVPPointType.SetActive(true);
				}
				labelButtonPVPPoint.text = string.Format("{0:N0}", (int)_tiShop.coin_amount);
				break;

			default:
				Debug.LogError("@@@ Shop coin type error. " + (eShopProductType)_tiShop.coin_type);
				break;
		}

		// A positive ribbon_type switches to the second card background, shows the ribbon and
		// moves the icon up to make room for it.
		if(_tiShop.ribbon_type > 0) {
			spriteBG.spriteName = "BG_ShopCard02";
			
			if(!goRibbon.activeSelf) {
				goRibbon.SetActive(true);
			}		
			
			// Values 1 to 3 choose the ribbon colour; a higher value keeps whatever ribbon sprite
			// was set before.
			if(_tiShop.ribbon_type == 1) {
				spriteRibbon.spriteName = "BG_ShopRibbonGreen";	
			}else if(_tiShop.ribbon_type == 2) {
				spriteRibbon.spriteName = "BG_ShopRibbonBlue";	
			}else if(_tiShop.ribbon_type == 3) {
				spriteRibbon.spriteName = "BG_ShopRibbonRed";	
			}

			// Ribbon size and positions are set on every call instead of being left to the prefab
			// layout.
			spriteRibbon.width = 200;
			spriteRibbon.height = 54;

			spriteRibbon.transform.localPosition = new Vector3(65, 37, 0);
			labelRibbon.transform.localPosition = new Vector3(60, 35, 0);
			labelRibbon.transform.localRotation = Quaternion.identity;
			
			goIconRoot.transform.localPosition = new Vector3(0, 50, 0);
			// Ribbon text is the bonus amount with grouped digits followed by a fixed suffix; for
			// example, a bonus of 1500 gives "1,500" and then the suffix.
			labelRibbon.text = string.Format("{0:N0}{1}", _tiShop.product_amount_bonus, "個お得");					
			
			// Name colour follows the ribbon; default shares case 1, so any other positive value
			// uses the case 1 colour.
			switch(_tiShop.ribbon_type) {
				case 1:
				default:
					labelName.color = new Color(214 / 255f, 254 / 255f, 71 / 255f, 1f);
					break;					
				case 2:
					labelName.color = new Color(67 / 255f, 203 / 255f, 254 / 255f, 1f);
					break;
				case 3:
					labelName.color = new Color(254 / 255f, 16 / 255f, 88 / 255f, 1f);
					break;
			}								
		}else{
			// Without a ribbon the card goes back to the first background and a white name.
			spriteBG.spriteName = "BG_ShopCard01";
			
			if(goRibbon.activeSelf) {
				goRibbon.SetActive(false);
			}			

			labelName.color = Color.white;
		}
		
		gameObject.transform.localScale = new Vector3(0.0f, 1.0f, 1.0f);
		TweenScale ts = TweenScale.Begin(gameObject, 0.25f, Vector3.one);
		ts.method = UITweener.Method.BounceIn;
		ts.delay = 0.05f * _iCount;
	}	
}
