/*
 * Shows one reward entry of a reward list: Init stores a reward type, sub-type and count, and
 * UpdateContents hides every icon panel, then turns on the one panel that matches the type, fills
 * its label, sprite or icon, and builds display-name strings. Init has two entry points. One takes
 * a type directly and, when the special-event flag is set, first translates it from a post-add
 * code. The other derives type, sub-type and count from a drop-table record. Hero and item icons
 * are created from prefabs on first use and kept in their fields. PT rewards load a picture from a
 * web path in a coroutine that OnEnable restarts.
 */
using UnityEngine;
using System.Collections;

public class UIBattleRewardListObjMgr : MonoBehaviour {
	
	/// <summary>
	/// Current reward kind. UpdateContents switches on it, and AddGold and SetGold act only when it
	/// is Gold.
	/// </summary>
	public	eBattleRewardType	battleRewardType;
	/// <summary>
	/// Its meaning depends on the type: a material or element value, an item or hero index, a box
	/// kind, or 0 for gold and jewels from drop records.
	/// </summary>
	public	int					battleRewardSubType;
	/// <summary>
	/// Amount printed on the labels. GoldBoost and ExpBoost print it with an H suffix and
	/// FixedCharge with a D suffix, so 3 shows as "3H" or "3D".
	/// </summary>
	public	int					battleRewardCount;
	
	/// <summary>
	/// Copied from Init's argument. The end of UpdateContents reads it to resize the goDP sprite
	/// and to hide the item icon's background and option label.
	/// </summary>
	private bool				bSpecialEvent;
	
	public	UISprite			spriteBG;
	
	public	GameObject			goBP;
	public	UILabel				labelBP;
	
	public	GameObject			goDP;
	public	UILabel				labelDP;
	
	public	GameObject			goGold;
	public	UILabel				labelGold;
	
	public	GameObject			goJewel;
	public	UILabel				labelJewel;
	
	public	GameObject			goBox;
	public	UISprite			spriteBox;
	
	public	GameObject			goMaterial;
	public	UISprite			spriteMaterial;
	public	UILabel				labelMaterial;
	
	public	GameObject			goElement;
	public	UISprite			spriteElement;
	public	UILabel				labelElement;

	public	GameObject			goSuperBossKey;
	public	UILabel				labelSuperBossKey;
	
	public	GameObject			goHero;
	public	UIHeroIconMgr		scriptHeroIconMgr;
	
	public	GameObject			goUserExp;
	public	UILabel				labelUserExp;
	
	public	GameObject			goItem;
	public	UIItemIconMgr		scriptItemIconMgr;
	
	public	GameObject			goSimulationTicket;
	public	UILabel				labelSimulationTicket;

	/// <summary>
	/// Optional label. SetDefaultItemName fills it only when it is assigned.
	/// </summary>
	public 	UILabel				labelDefaultItemName;
	/// <summary>
	/// Set only by the DP, BP, Gold, Jewel, Box and Material cases and by SetItemName. Every other
	/// type leaves the previous value in place.
	/// </summary>
	public	string				stringDefalutName;
	/// <summary>
	/// Name plus count, set by most cases of UpdateContents. The default case sets it to the bare
	/// count.
	/// </summary>
	public  string				stringRealName;

	public GameObject			goPT;
	public UITexture			texturePT;
	public UILabel				lablePT;
	
	/// <summary>
	/// Maps a dralelor.eRewardType code to the matching eBattleRewardType member. Codes not listed,
	/// including out-of-range integers, fall to the default and become _None.
	/// </summary>
	public eBattleRewardType BattleRewardTypeToRewardType(int rewardRewardType)
	{
		switch ((dralelor.eRewardType)rewardRewardType)
		{
		case dralelor.eRewardType._None:
			return eBattleRewardType._None;
		case dralelor.eRewardType.Gold:
			return eBattleRewardType.Gold;
		case dralelor.eRewardType.Material:
			return eBattleRewardType.Material;
		case dralelor.eRewardType.Element:
			return eBattleRewardType.Element;
		case dralelor.eRewardType.Token:
			return eBattleRewardType.Token;
		case dralelor.eRewardType.Hero:
			return eBattleRewardType.Hero;
		case dralelor.eRewardType.Use:
			return eBattleRewardType.Use;
		case dralelor.eRewardType.Jewel:
			return eBattleRewardType.Jewel;
		case dralelor.eRewardType.SummonStone:
			return eBattleRewardType.SummonStone;
		case dralelor.eRewardType.UserExp:
			return eBattleRewardType.UserExp;
		case dralelor.eRewardType.Item:
			return eBattleRewardType.Item;
        case dralelor.eRewardType.HeroEnchantStone:
            return eBattleRewardType.HeroEnchantStone;
        case dralelor.eRewardType.SoulSummonStone:
            return eBattleRewardType.SoulSummonStone;
        case dralelor.eRewardType.EtherSummonStone:
            return eBattleRewardType.EtherSummonStone;
        case dralelor.eRewardType.ItemSummonStone:
			return eBattleRewardType.ItemSummonStone;
		default:
			return eBattleRewardType._None;
		}
	}
	
	/// <summary>
	/// Maps a dralelor.ePostAddType code to eBattleRewardType. It covers more kinds than
	/// BattleRewardTypeToRewardType, including DP, BP, tickets, boosts and slots. Unknown codes
	/// become _None.
	/// </summary>
	public eBattleRewardType AddPostTypeToRewardType(int addPostType)
	{
		switch ((dralelor.ePostAddType)addPostType)
		{
		case dralelor.ePostAddType._None:
			return eBattleRewardType._None;
		case dralelor.ePostAddType.DP:
			return eBattleRewardType.DP;
		case dralelor.ePostAddType.BP:
			return eBattleRewardType.BP;
		case dralelor.ePostAddType.Gold:
			return eBattleRewardType.Gold;
		case dralelor.ePostAddType.Jewel:
			return eBattleRewardType.Jewel;
		case dralelor.ePostAddType.Material:
			return eBattleRewardType.Material;
		case dralelor.ePostAddType.Item:
			return eBattleRewardType.Item;
		case dralelor.ePostAddType.Hero:
			return eBattleRewardType.Hero;
		case dralelor.ePostAddType.Element:
			return eBattleRewardType.Element;
		case dralelor.ePostAddType.UserExp:
			return eBattleRewardType.UserExp;
		case dralelor.ePostAddType.SummonStone:
			return eBattleRewardType.SummonStone;
        case dralelor.ePostAddType.HeroEnchantStone:
            return eBattleRewardType.HeroEnchantStone;
        case dralelor.ePostAddType.SoulSummonStone:
            return eBattleRewardType.SoulSummonStone;
        case dralelor.ePostAddType.EtherSummonStone:
            return eBattleRewardType.EtherSummonStone;
        case dralelor.ePostAddType.ItemSummonStone:
			return eBattleRewardType.ItemSummonStone;
		case dralelor.ePostAddType.SimulationTicket:
			return eBattleRewardType.SimulationTicket;
		case dralelor.ePostAddType.GoldBoost:
			return eBattleRewardType.GoldBoost;
		case dralelor.ePostAddType.ExpBoost:
			return eBattleRewardType.ExpBoost;
		case dralelor.ePostAddType.FixedCharge:
			return eBattleRewardType.FixedCharge;
		case dralelor.ePostAddType.OnlyMsg:
			return eBattleRewardType.OnlyMsg;
		case dralelor.ePostAddType.ChangeNick:
			return eBattleRewardType.ChangeNick;
		case dralelor.ePostAddType.PremiumSimulationTicket:
			return eBattleRewardType.PremiumSimulationTicket;
		case dralelor.ePostAddType.SP:
			return eBattleRewardType.SP;
		case dralelor.ePostAddType.USP:
			return eBattleRewardType.USP;
		case dralelor.ePostAddType.PP:
			return eBattleRewardType.PP;
		case dralelor.ePostAddType.InvenHeroSlot:
			return eBattleRewardType.InvenHeroSlot;
		case dralelor.ePostAddType.InvenItemSlot:
			return eBattleRewardType.InvenItemSlot;
		case dralelor.ePostAddType.SuperBossKey:
			return eBattleRewardType.SuperBossKey;
		case dralelor.ePostAddType.AbyssDungeonTicket:
			return eBattleRewardType.AbyssDungeonTicket;
		case dralelor.ePostAddType.CP:
			return eBattleRewardType.CP;
		case dralelor.ePostAddType.ChangeEtherTicket:
			return eBattleRewardType.ChangeEtherTicket;
		case dralelor.ePostAddType.HeroChoice:
			return eBattleRewardType.HeroChoice;
		default:
			return eBattleRewardType._None;
		}
	}
	
	/// <summary>
	/// Stores the three values and clears every panel. With bForceUpdate false nothing is shown
	/// until a later UpdateContents call, so callers that skip the flag must make that call
	/// themselves.
	/// </summary>
	public void Init(eBattleRewardType battleRewardType, int iSubType, int iCount, 
					 bool	bForceUpdate = false,
					 bool	bSpecialEvent = false,
					 bool 	bEventSummon = false)
	{
		this.battleRewardType		= battleRewardType;
		this.battleRewardSubType	= iSubType;
		this.battleRewardCount		= iCount;
		
		// When bSpecialEvent is set, the incoming battleRewardType is not an eBattleRewardType at
		// all. Its integer value is read as a dralelor.ePostAddType code and converted here.
		if (bSpecialEvent)
		{
			this.battleRewardType = AddPostTypeToRewardType((int)battleRewardType);
		}
		
		// Clears whatever panel a previous Init left active, even when no update is forced, so a
		// reused row never shows a stale icon.
		HideContents();
		
		// Stored before UpdateContents can run, because its final block reads this field to decide
		// the resizing.
		this.bSpecialEvent = bSpecialEvent;
		if (bSpecialEvent || bEventSummon)
		{
			// Only disables the label components. UpdateContents still writes their text, so only
			// the icons stay visible.
			HideLabel();
		}
		// Event-summon rows also drop the row's background sprite, on top of hiding the labels.
		if (bEventSummon)
		{
			if (spriteBG.gameObject.activeSelf)
				spriteBG.gameObject.SetActive(false);
		}
		
		if (bForceUpdate)
		{
			UpdateContents();
		}
	}
	
	/// <summary>
	/// Builds a row from a drop record. A null record returns at once and leaves the row unchanged.
	/// </summary>
	public void Init(P3TIItemDrop tiItemDrop, bool bForceUpdate = false)
	{
		if (tiItemDrop == null)
			return;
		
		switch ((eDropType)tiItemDrop.type)
		{
		case eDropType.Item:
			// Element is tested first, then material, then plain item. An item index that maps to
			// an element becomes an Element row whose sub-type is the eElement value, not the item
			// index.
			eElement element = Util.GetElementTypeByItemIndex(tiItemDrop.item_index);
			if (element != eElement._None)
			{
				Init(eBattleRewardType.Element, (int)element, tiItemDrop.drop_count_max, bForceUpdate);
			}
			else
			{
				eMaterialType material = Util.GetMaterialTypeByItemIndex(tiItemDrop.item_index);
				if (material != eMaterialType._None)
				{
					Init(eBattleRewardType.Material, (int)material, tiItemDrop.drop_count_max, bForceUpdate);
				}
				else
				{
					Init(eBattleRewardType.Item, tiItemDrop.item_index, tiItemDrop.drop_count_max, bForceUpdate);
				}
			}
			break;
			
		case eDropType.Hero:
			// Hero drops always show a count of 1, whatever the record's drop count is.
			Init(eBattleRewardType.Hero, tiItemDrop.item_index, 1, bForceUpdate);
		
			break;
		
		case eDropType.Jewel:
			Init(eBattleRewardType.Jewel, 0, tiItemDrop.drop_count_max, bForceUpdate);
			break;
		
		case eDropType.Gold:
			Init(eBattleRewardType.Gold, 0, tiItemDrop.drop_count_max, bForceUpdate);
			break;
		
		default :
			// Unknown drop types are only logged, and Init is never called for them.
			Debug.Log("@@@ UIBattleRewardListObjMgr. tiItemDrop.type error : " + tiItemDrop.type);
			break;		
		}
	}	
	
	/// <summary>
	/// Adds to the running gold count and redraws. Rows of any other type ignore the call.
	/// </summary>
	public void AddGold(int iGoldCount)
	{
		if (battleRewardType != eBattleRewardType.Gold)
			return;
		
		battleRewardCount += iGoldCount;
		
		UpdateContents();
	}
	
	/// <summary>
	/// Same guard as AddGold, but it replaces the count instead of adding to it.
	/// </summary>
	public void SetGold(int iGoldCount)
	{
		if (battleRewardType != eBattleRewardType.Gold)
			return;
		
		battleRewardCount = iGoldCount;
		
		UpdateContents();
	}
	
	/// <summary>
	/// Shortens counts with integer division. For example, 1500 gives "1K", 2,500,000 gives "2M",
	/// and 999 gives "999". Exactly 1000 and 1000000 match neither range and print in full. Any
	/// negative gives an empty string.
	/// </summary>
	public string GetKCount(int count)
	{
		string strCount = count.ToString();
		
		if (count > 1000 && count < 1000000)
			strCount = string.Format("{0}K", (count / 1000));
		else if (count > 1000000)
			strCount = string.Format("{0}M", (count / 1000000));
		else if (count < 0)
			strCount = string.Empty;
		
		return strCount;
	}
	
	/// <summary>
	/// Callers pass -1 to blank the label, since GetKCount turns negatives into an empty string and
	/// every such call uses an empty postfix.
	/// </summary>
	private void SetDefaultItemName(int count, string postfix)
	{
		if (labelDefaultItemName != null)
		{
			labelDefaultItemName.text = string.Format("{0}{1}", GetKCount(count), postfix);
		}
	}

	private void SetItemName(string item_name)
	{
		stringDefalutName = item_name;
	}
	
	/// <summary>
	/// Starts by hiding every panel, so exactly one panel (or none, for unhandled types) ends up
	/// active after the switch.
	/// </summary>
	public void UpdateContents()
	{
		HideContents();
		
		switch (battleRewardType)
		{
		case eBattleRewardType.DP:
			if (goDP != null)
			{
				if (goDP.activeSelf == false)
				{
					goDP.SetActive(true);
				}
				
				// The goDP panel is shared by DP, SP, CP, boosts, slots and tickets. Each case
				// writes its own sprite name into the same child sprite.
				UISprite spriteDP = goDP.GetComponentInChildren<UISprite>();
				if (spriteDP != null)
				{
					spriteDP.spriteName = "Icon_DP01";
					spriteDP.MakePixelPerfect();
				}
				
				labelDP.text = string.Format("{0}", battleRewardCount);
				stringDefalutName = string.Format("{0} DP", battleRewardCount);
				stringRealName = stringDefalutName;

				SetDefaultItemName(battleRewardCount, "");
 			}
			break;
			
		case eBattleRewardType.BP:
			if (goBP != null)
			{
				if (goBP.activeSelf == false)
				{
					goBP.SetActive(true);
				}
				
				labelBP.text = string.Format("{0}", battleRewardCount);
				stringDefalutName = string.Format("{0} BP", battleRewardCount);
				stringRealName = stringDefalutName;

				SetDefaultItemName(battleRewardCount, "");
			}
			break;
			
		case eBattleRewardType.Gold:
			// Gold, Box, Material, Element, Hero, UserExp and SuperBossKey use their panel without
			// a null check, so those fields must be assigned in the inspector.
			if (goGold.activeSelf == false)
			{
				goGold.SetActive(true);
			}
			
			labelGold.text = string.Format("{0}", battleRewardCount);
			stringDefalutName = string.Format("{0} {1}", battleRewardCount, Util.NSL("골드"));
			stringRealName = stringDefalutName;
			
			SetDefaultItemName(battleRewardCount, "");
			break;
			
		case eBattleRewardType.Jewel:
			if (goJewel != null)
			{
				if (goJewel.activeSelf == false)
				{
					goJewel.SetActive(true);
				}
				
				labelJewel.text = string.Format("{0}", battleRewardCount);
				stringDefalutName = string.Format("{0} {1}", battleRewardCount, Util.NSL("캐쉬"));
				stringRealName = stringDefalutName;
				SetDefaultItemName(battleRewardCount, "");
			}
			break;
			
		case eBattleRewardType.Box:
			if (goBox.activeSelf == false)
			{
				goBox.SetActive(true);
			}
			
			spriteBox.spriteName = P3String.GetBoxIconSpriteName(battleRewardSubType);
			stringDefalutName = spriteBox.spriteName;
			stringRealName = stringDefalutName;
			// Boxes carry no count, so -1 blanks the default-name label.
			SetDefaultItemName(-1, "");
			break;
			
		case eBattleRewardType.Material:
			if (goMaterial.activeSelf == false)
			{
				goMaterial.SetActive(true);
			}
			
			// The sub-type is read as an eMaterialType. Its sprite name doubles as
			// stringDefalutName, while stringRealName pairs the material's name with the count.
			string buff = Util.GetMaterialTypeBySpriteName((eMaterialType)battleRewardSubType);
			spriteMaterial.spriteName = buff;
			stringDefalutName = buff;
			stringRealName = string.Format("{0} {1}", P3String.GetMaterialName((eMaterialType)battleRewardSubType), battleRewardCount);

			// A single material shows no number. Only counts above 1 appear on the icon label.
			if (battleRewardCount > 1)
			{
				labelMaterial.text = string.Format("{0}", battleRewardCount);
			}
			else
			{
				labelMaterial.text = string.Empty;
			}
			
			SetDefaultItemName(battleRewardCount, "");
			
			spriteMaterial.MakePixelPerfect();
			break;
			
		case eBattleRewardType.Element:
			if (goElement.activeSelf == false)
			{
				goElement.SetActive(true);
			}
			
			// The sub-type may be an item index or, when it came from a drop record, an eElement
			// value. It is first tried as an item index, and if that maps to no element it is cast
			// directly.
			eElement element = Util.GetElementTypeByItemIndex(battleRewardSubType);
			if (element != eElement._None)
			{
				spriteElement.spriteName = P3String.GetElementCrystalIconFileName(element);
			}
			else
			{
				spriteElement.spriteName = P3String.GetElementCrystalIconFileName((eElement)battleRewardSubType);
				element = (eElement)battleRewardSubType;
			}
			
			if (battleRewardCount > 1)
			{
				labelElement.text = string.Format("{0}", battleRewardCount);
			}
			else
			{
				labelElement.text = string.Empty;
			}
			
			SetDefaultItemName(battleRewardCount, "");
			stringRealName = string.Format("{0} {1}", P3String.GetElementNameString(element), battleRewardCount);
			break;

		case eBattleRewardType.Hero:
			if (goHero.activeSelf == false)
			{
				goHero.SetActive(true);
			}
			
			// The hero icon prefab is created only once under goHero and cached. Later updates
			// reuse the same instance.
			if (scriptHeroIconMgr == null)
			{
				GameObject goScriptHeroIconMgr = null;
				goScriptHeroIconMgr = Util.AddPrefabsObject("UI/prefHeroIcon", goHero.transform);
				scriptHeroIconMgr = goScriptHeroIconMgr.GetComponent<UIHeroIconMgr>();
				
		if (goScriptHeroIconMgr.GetComponent<DragEventSender>() == null)
			goScriptHeroIconMgr.AddComponent<DragEventSender>();
			}
			
			// A temporary character built from the hero index supplies both the icon data and the
			// localized name.
			P3Character newHero = new P3Character();
			newHero.SetNewInfo(battleRewardSubType);
			
			scriptHeroIconMgr.Init(newHero, false);
			
			SetDefaultItemName(-1, "");
			stringRealName = string.Format("{0}", newHero.tiCharacter.NSL_name());
			
			break;
			
		case eBattleRewardType.UserExp:
			if (goUserExp.activeSelf == false)
			{
				goUserExp.SetActive(true);
			}
			
			labelUserExp.text = string.Format("{0}", battleRewardCount);
			
			SetDefaultItemName(battleRewardCount, "");
			stringRealName = string.Format("{0} {1}", Util.NSL("유저 경험치"), battleRewardCount);
			break;
			
		case eBattleRewardType.Item:
			if (goItem != null)
			{
				if (goItem.activeSelf == false)
				{
					goItem.SetActive(true);
				}
				
				// Created and cached only once, like the hero icon. The SummonStone and
				// HeroEnchantStone cases share this same cached instance.
				if (scriptItemIconMgr == null)
				{
					GameObject goScriptItemIconMgr = null;
					goScriptItemIconMgr = Util.AddPrefabsObject("UI/prefItemIcon", goItem.transform);
					scriptItemIconMgr = goScriptItemIconMgr.GetComponent<UIItemIconMgr>();
					
					if (goScriptItemIconMgr.GetComponent<DragEventSender>() == null)
						goScriptItemIconMgr.AddComponent<DragEventSender>();
				}
				
				P3Item rewardItem = new P3Item();
				// The item carries the real count, unlike the summon-stone case below, which
				// forces 1.
				rewardItem.Set(battleRewardSubType, (int)eEquipSlotType._None, battleRewardCount);
				
				scriptItemIconMgr.Init(eEquipSlotType._None, rewardItem);
				
				SetDefaultItemName(-1, "");
				stringRealName = string.Format("{0}", rewardItem.tiItem.NSL_name());
				
			}
			break;
			
		case eBattleRewardType.SummonStone:
		case eBattleRewardType.SoulSummonStone:
		case eBattleRewardType.EtherSummonStone:
		case eBattleRewardType.ItemSummonStone:
		case eBattleRewardType.HeroChoice:
			if (goItem != null)
			{
				if (goItem.activeSelf == false)
				{
					goItem.SetActive(true);
				}
				
				if (scriptItemIconMgr == null)
				{
					GameObject goScriptItemIconMgr = null;
					goScriptItemIconMgr = Util.AddPrefabsObject("UI/prefItemIcon", goItem.transform);
					scriptItemIconMgr = goScriptItemIconMgr.GetComponent<UIItemIconMgr>();
				}
				
				// Puts the icon on this row's layer, so the icon is handled together with the rest
				// of the row.
				scriptItemIconMgr.gameObject.layer = this.gameObject.layer;
				
				P3Item rewardItem = new P3Item();
				// Summon stones and hero choices always show a single item, so battleRewardCount
				// reaches only SetDefaultItemName-free paths here.
				rewardItem.Set(battleRewardSubType, (int)eEquipSlotType._None, 1);
				
				scriptItemIconMgr.Init(eEquipSlotType._None, rewardItem);
				
				if (scriptItemIconMgr.gameObject.GetComponent<DragEventSender>() == null)
					scriptItemIconMgr.gameObject.AddComponent<DragEventSender>();
				
				SetDefaultItemName(-1, "");
				stringRealName = string.Format("{0}", rewardItem.tiItem.NSL_name());
				
			}
			break;
			
		case eBattleRewardType.HeroEnchantStone:
			if (goItem != null)
			{
				if (goItem.activeSelf == false)
				{
					goItem.SetActive(true);
				}
				
				if (scriptItemIconMgr == null)
				{
					GameObject goScriptItemIconMgr = null;
					goScriptItemIconMgr = Util.AddPrefabsObject("UI/prefItemIcon", goItem.transform);
					scriptItemIconMgr = goScriptItemIconMgr.GetComponent<UIItemIconMgr>();
				}
				
				P3Item rewardItem = new P3Item();
				// A sub-type with a non-zero grade lookup is already an item index. Otherwise it
				// is treated as a grade and converted to that grade's item index before the item
				// is built.
				if (Util.GetHeroEnchantStoneGradeByItemIndex(battleRewardSubType) != 0) 
				{
					rewardItem.Set(battleRewardSubType, (int)eEquipSlotType._None, battleRewardCount);
				}
				else
				{
					rewardItem.Set(Util.GetItemIndexByHeroEnchantStoneGrade(battleRewardSubType), (int)eEquipSlotType._None, battleRewardCount);
				}
				
				
				scriptItemIconMgr.Init(eEquipSlotType._None, rewardItem);
				
				if (scriptItemIconMgr.gameObject.GetComponent<DragEventSender>() == null)
					scriptItemIconMgr.gameObject.AddComponent<DragEventSender>();
				
				// Unlike the other icon cases, enchant stones keep their count on the default-name
				// label.
				SetDefaultItemName(battleRewardCount, "");
				stringRealName = string.Format("{0}", rewardItem.tiItem.NSL_name());
			}
			break;

		case eBattleRewardType.SimulationTicket:
			if (goSimulationTicket != null)
			{
				if (goSimulationTicket.activeSelf == false)
				{
					goSimulationTicket.SetActive(true);
				}
				
				UISprite spriteSimulationTicket = goSimulationTicket.GetComponentInChildren<UISprite>();
				if (spriteSimulationTicket != null)
				{
					spriteSimulationTicket.spriteName = "Icon_Simulation01";
				}
				
				labelSimulationTicket.text = string.Format("{0}", battleRewardCount);
				SetDefaultItemName(battleRewardCount, "");
				
				stringRealName = string.Format("{0} {1}", Util.NSL("빠른 진행 티켓"), battleRewardCount);
			}
 			break;
			
		case eBattleRewardType.ChangeNick:
			if (goMaterial.activeSelf == false)
			{
				goMaterial.SetActive(true);
			}
			
			spriteMaterial.spriteName = "Icon_ChangeNick";
			spriteMaterial.MakePixelPerfect();
			
			labelMaterial.text = string.Empty;
			
			SetDefaultItemName(-1, "");
			stringRealName = string.Format("{0}", Util.NSL("유저 이름 변경"));
			
 			break;
		
		case eBattleRewardType.GoldBoost:
			if (goDP != null)
			{
				if (goDP.activeSelf == false)
				{
					goDP.SetActive(true);
				}
				
				UISprite spriteDP = goDP.GetComponentInChildren<UISprite>();
				if (spriteDP != null)
				{
					spriteDP.spriteName = "Icon_s_GoldBoost";
					spriteDP.MakePixelPerfect();
				}
				
				// Boost durations get an H suffix on both labels, so a count of 3 shows as "3H".
				labelDP.text = string.Format("{0}H", battleRewardCount);
				SetDefaultItemName(battleRewardCount, "H");
				stringRealName = string.Format("{0} {1}H", Util.NSL("골드부스트"), battleRewardCount);
 			}
			break;
			
		case eBattleRewardType.ExpBoost:
			if (goDP != null)
			{
				if (goDP.activeSelf == false)
				{
					goDP.SetActive(true);
				}
				
				UISprite spriteDP = goDP.GetComponentInChildren<UISprite>();
				if (spriteDP != null)
				{
					spriteDP.spriteName = "Icon_s_ExpBoost";
					spriteDP.MakePixelPerfect();
				}
				
				labelDP.text = string.Format("{0}H", battleRewardCount);
				SetDefaultItemName(battleRewardCount, "H");
				stringRealName = string.Format("{0} {1}H", Util.NSL("전투경험치부스트"), battleRewardCount);
 			}
			break;
			
		case eBattleRewardType.FixedCharge:
			if (goDP != null)
			{
				if (goDP.activeSelf == false)
				{
					goDP.SetActive(true);
				}
				
				UISprite spriteDP = goDP.GetComponentInChildren<UISprite>();
				if (spriteDP != null)
				{
					spriteDP.spriteName = "Icon_s_Charge";
					spriteDP.MakePixelPerfect();
				}
				
				labelDP.text = string.Format("{0}D", battleRewardCount);
				SetDefaultItemName(battleRewardCount, "D");
				stringRealName = string.Format("{0} {1}D", Util.NSL("정액제"), battleRewardCount);
 			}
			break;

		case eBattleRewardType.PremiumSimulationTicket:
			if (goSimulationTicket != null)
			{
				if (goSimulationTicket.activeSelf == false)
				{
					goSimulationTicket.SetActive(true);
				}
				
				UISprite spriteSimulationTicket = goSimulationTicket.GetComponentInChildren<UISprite>();
				if (spriteSimulationTicket != null)
				{
					spriteSimulationTicket.spriteName = "Icon_Simulation02";
				}
				
				labelSimulationTicket.text = string.Format("{0}", battleRewardCount);
				SetDefaultItemName(battleRewardCount, "");
				stringRealName = string.Format("{0} {1}", Util.NSL("프리미엄 빠른진행"), battleRewardCount);
 			}
			break;

		case eBattleRewardType.SP:
			if (goDP != null)
			{
				if (goDP.activeSelf == false)
				{
					goDP.SetActive(true);
				}
				
				UISprite spriteDP = goDP.GetComponentInChildren<UISprite>();
				if (spriteDP != null)
				{
					spriteDP.spriteName = "Icon_SP01";
					spriteDP.MakePixelPerfect();
				}
				
				labelDP.text = string.Format("{0}", battleRewardCount);
				SetDefaultItemName(battleRewardCount, "");
				stringRealName = string.Format("{0} SP", battleRewardCount);
 			}
			break;
			
		case eBattleRewardType.USP:
			if (goDP != null)
			{
				if (goDP.activeSelf == false)
				{
					goDP.SetActive(true);
				}
				
				UISprite spriteDP = goDP.GetComponentInChildren<UISprite>();
				if (spriteDP != null)
				{
					spriteDP.spriteName = "Icon_Star01";
					spriteDP.MakePixelPerfect();
				}
				
				labelDP.text = string.Format("{0}", battleRewardCount);
				SetDefaultItemName(battleRewardCount, "");
				stringRealName = string.Format("{0} {1}", Util.NSL("유저 스킬 포인트"), battleRewardCount);
 			}
			break;
			
		case eBattleRewardType.PP:
			if (goDP != null)
			{
				if (goDP.activeSelf == false)
				{
					goDP.SetActive(true);
				}
				
				UISprite spriteDP = goDP.GetComponentInChildren<UISprite>();
				if (spriteDP != null)
				{
					spriteDP.spriteName = "Icon_PP01";
					spriteDP.MakePixelPerfect();
				}
				
				labelDP.text = string.Format("{0}", battleRewardCount);
				SetDefaultItemName(battleRewardCount, "");
				stringRealName = string.Format("{0} {1}", Util.NSL("명예 포인트"), battleRewardCount);
 			}
			break;

		case eBattleRewardType.InvenHeroSlot:
			if (goDP != null)
			{
				if (goDP.activeSelf == false)
				{
					goDP.SetActive(true);
				}
				
				UISprite spriteDP = goDP.GetComponentInChildren<UISprite>();
				if (spriteDP != null)
				{
					spriteDP.spriteName = "Icon_Star01";
					spriteDP.MakePixelPerfect();
				}
				
				labelDP.text = string.Format("{0}", battleRewardCount);
				SetDefaultItemName(battleRewardCount, "");
				stringRealName = string.Format("{0} {1}", Util.NSL("영웅 인벤"), battleRewardCount);
 			}
			break;
			
		case eBattleRewardType.InvenItemSlot:
			if (goDP != null)
			{
				if (goDP.activeSelf == false)
				{
					goDP.SetActive(true);
				}
				
				UISprite spriteDP = goDP.GetComponentInChildren<UISprite>();
				if (spriteDP != null)
				{
					spriteDP.spriteName = "Icon_Star01";
					spriteDP.MakePixelPerfect();
				}
				
				labelDP.text = string.Format("{0}", battleRewardCount);
				SetDefaultItemName(battleRewardCount, "");
				stringRealName = string.Format("{0} {1}", Util.NSL("장비 인벤"), battleRewardCount);
 			}
			break;

		case eBattleRewardType.SuperBossKey:
			if (goSuperBossKey.activeSelf == false)
			{
				goSuperBossKey.SetActive(true);
			}
			
			// A zero or negative key count leaves the label empty instead of printing the number.
			if (battleRewardCount > 0)
			{
				labelSuperBossKey.text = string.Format("{0}", battleRewardCount);
			}
			else
			{
				labelSuperBossKey.text = string.Empty;
			}
			
			SetDefaultItemName(battleRewardCount, "");
			stringRealName = string.Format("{0} {1}", Util.NSL("토끼단 추적기"), battleRewardCount);
			
			break;
			
		case eBattleRewardType.AbyssDungeonTicket:
			if (goDP != null)
			{
				if (goDP.activeSelf == false)
				{
					goDP.SetActive(true);
				}
				
				UISprite spriteDP = goDP.GetComponentInChildren<UISprite>();
				if (spriteDP != null)
				{
					spriteDP.spriteName = "Icon_Star01";
					spriteDP.MakePixelPerfect();
				}
				
				labelDP.text = string.Format("{0}", battleRewardCount);
				SetDefaultItemName(battleRewardCount, "");
				stringRealName = string.Format("{0} Ticket {1}", Util.NSL("심연의 던전"), battleRewardCount);
 			}
			break;
		case eBattleRewardType.CP:
			if (goDP != null)
			{
				if (goDP.activeSelf == false)
				{
					goDP.SetActive(true);
				}
				
				UISprite spriteDP = goDP.GetComponentInChildren<UISprite>();
				if (spriteDP != null)
				{
					spriteDP.spriteName = "Icon_CP01";
					spriteDP.MakePixelPerfect();
				}
				
				labelDP.text = string.Format("{0}", battleRewardCount);
				SetDefaultItemName(battleRewardCount, "");
				stringRealName = string.Format("{0} Point {1}", Util.NSL("마왕성"), battleRewardCount);
 			}
			break;
		case eBattleRewardType.ChangeEtherTicket:
			if (goDP != null)
			{
				if (goDP.activeSelf == false)
				{
					goDP.SetActive(true);
				}
				
				UISprite spriteDP = goDP.GetComponentInChildren<UISprite>();
				if (spriteDP != null)
				{
					spriteDP.spriteName = "Icon_ECT01";
					spriteDP.MakePixelPerfect();
				}
				
				labelDP.text = string.Format("{0}", battleRewardCount);
				SetDefaultItemName(battleRewardCount, "");
				stringRealName = string.Format("{0} {1}", Util.NSL("에테르 속성 변경권"), battleRewardCount);
 			}
			break;
		// The PT image comes from the web in CoProcessPtImage, so the label is placed at a fixed
		// offset and the row background is turned off.
		case eBattleRewardType.PT:
			if(goPT != null)
			{
				if(goPT.activeSelf == false)
				{
					goPT.SetActive(true);
				}

				lablePT.text = string.Format("PT {0}", battleRewardCount);
				lablePT.transform.localPosition = new Vector3(0, -27,-100);
				// Started by name so that OnEnable can stop it by the same name before restarting
				// it.
				StartCoroutine("CoProcessPtImage");

				spriteBG.enabled = false;
			}
			break;
		// Unhandled types show no panel. Only the bare count is kept as the real name.
		default:
			Debug.Log("@@@ UIBattleRewardListObjMgr.battleRewardType : " + battleRewardType);
 			stringRealName = string.Format("{0}", battleRewardCount);
		break;		
		}
		
		// Special-event rows fit the goDP sprite into 43 pixels along its longer side, keeping the
		// aspect ratio. For example, an 86x43 sprite becomes 43 wide with its height derived from
		// the ratio, and a square one becomes 43x43.
		if (bSpecialEvent)
		{
			if (goDP != null)
			{
				UISprite spriteDP = goDP.GetComponentInChildren<UISprite>();
				if (spriteDP != null)
				{
					int width = spriteDP.width;
					int height = spriteDP.height;
					
					if (width > height)
					{
						spriteDP.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
						spriteDP.width = 43;
					}
					else if (width < height)
					{
						spriteDP.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight;
						spriteDP.height = 43;
					}
					else
					{
						spriteDP.keepAspectRatio = UIWidget.AspectRatioSource.Free;
						spriteDP.width	= 43;
						spriteDP.height	= 43;
					}
				}
			}
			
			// Special-event rows also strip the item icon's background and option label, if an
			// icon was ever created.
			if (scriptItemIconMgr != null)
			{
				scriptItemIconMgr.spriteBG.enabled		= false;
				scriptItemIconMgr.labelItemOpt.enabled	= false;
			}
		}		
	}

	/// <summary>
	/// Unity stops a GameObject's coroutines when it is deactivated, so a PT row reloads its image
	/// each time it becomes active again.
	/// </summary>
	void OnEnable()
	{
		if(battleRewardType == eBattleRewardType.PT)
		{
			StopCoroutine("CoProcessPtImage");
			StartCoroutine("CoProcessPtImage");
		}
	}

	/// <summary>
	/// Hides the texture while it loads, then fetches the PT image path from the event dungeon
	/// manager and downloads it only when the current texture has a different name.
	/// </summary>
	IEnumerator CoProcessPtImage()
	{
		texturePT.enabled = false;
		// Waits until the end of the frame before reading the image path and loading.
		yield return new WaitForEndOfFrame();

		string strImageName = string.Empty;
		string strWebName = P3GameMgr.Instance.eventDungeonMgr.GetPtImage();
		WWW wwwTexture = null;

		if(texturePT != null)
		{
			strImageName = Util.GetFileNameFromWebPath(strWebName);
			// The texture name stores the file name of the last download. A match skips the
			// request, and an empty file name also skips it.
			if(texturePT.mainTexture.name != strImageName)
			{
				if(strImageName.Length > 0)
				{
					wwwTexture = new WWW(strWebName);
					yield return wwwTexture;

					texturePT.mainTexture = wwwTexture.texture;
					// Stamps the file name onto the new texture so the comparison above matches on
					// the next run.
					texturePT.mainTexture.name = strImageName;
				}
			}
			
			// The texture is sized to 100x100 whether or not a download happened.
			texturePT.width = (int)100;
			texturePT.height = (int)100;			
		}
		
		texturePT.enabled = true;

	}

	/// <summary>
	/// Unity's bool conversion on each label is false for unassigned or destroyed objects, so
	/// missing labels are skipped.
	/// </summary>
	private void HideLabel()
	{
		if (labelBP)
			labelBP.enabled = false;

		if (labelDP)
			labelDP.enabled = false;
		
		if (labelGold)		
			labelGold.enabled = false;
		
		if (labelJewel)
			labelJewel.enabled = false;
		
		if (labelMaterial)
			labelMaterial.enabled = false;
		
		if (labelElement)
			labelElement.enabled = false;

		if (labelSuperBossKey)
			labelSuperBossKey.enabled = false;
		
		if (labelUserExp)
			labelUserExp.enabled = false;
		
		if (labelSimulationTicket)
			labelSimulationTicket.enabled = false;

		if (lablePT)
			lablePT.enabled = false;

	}
	
	/// <summary>
	/// goDP, goBP, goJewel, goItem, goSimulationTicket and goPT are optional and null-checked.
	/// Every other panel is accessed directly and must be assigned.
	/// </summary>
	private void HideContents()
	{
		if (goDP != null && goDP.activeSelf)
			goDP.SetActive(false);
		
		if (goBP != null && goBP.activeSelf)
			goBP.SetActive(false);
		
		if (goGold.activeSelf)
			goGold.SetActive(false);
		
		if (goJewel != null && goJewel.activeSelf)
			goJewel.SetActive(false);
		
		if (goBox.activeSelf)
			goBox.SetActive(false);
		
		if (goMaterial.activeSelf)
			goMaterial.SetActive(false);
		
		if (goElement.activeSelf)
			goElement.SetActive(false);

		if (goSuperBossKey.activeSelf)
			goSuperBossKey.SetActive(false);
		
		if (goHero.activeSelf)
			goHero.SetActive(false);
		
		if (goUserExp.activeSelf)
			goUserExp.SetActive(false);
		
		if (goItem != null && goItem.activeSelf)
			goItem.SetActive(false);
		
		if (goSimulationTicket != null && goSimulationTicket.activeSelf)
			goSimulationTicket.SetActive(false);

		if (goPT != null && goPT.activeSelf)
			goPT.SetActive(false);
	}

	/// <summary>
	/// Toggles both the row background and, if one was created, the item icon's background
	/// together.
	/// </summary>
	public void UpdateBG(bool isEnable)
	{
		if (spriteBG != null)
		{
			spriteBG.enabled = isEnable;
		}
		
		if (scriptItemIconMgr != null)
		{
			scriptItemIconMgr.spriteBG.enabled = isEnable;
		}
	}
}
