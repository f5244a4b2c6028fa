/*
 * Shows one battle reward by activating the child object that matches battleRewardType and filling
 * in its label, icon or sprite from the subtype and count. Every redraw starts with HideContents,
 * so after a change of type no object from the earlier type stays visible. Init stores the values
 * and hides everything. The reward is drawn only when bForceUpdate is true or when UpdateContents
 * is called later. AddGold and SetGold change the count only for Gold rewards and then redraw. The
 * Jewel, DP, BP and Item objects are null-checked and may be left unassigned, while the other
 * objects are used without checks.
 */
using UnityEngine;

public class UIRewardListObjMgr : MonoBehaviour
{
	// Public
	public eBattleRewardType battleRewardType;
	public int battleRewardSubType;
	public int battleRewardCount;
	
	// Inspector Assigned
	public GameObject goGold;
	public UILabel labelGold;
	public GameObject goJewel;
	public UILabel labelJewel;
	public GameObject goBP;
	public UILabel labelBP;
	public GameObject goDP;
	public UILabel labelDP;
	public GameObject goItem;
	public UIItemIconMgr scriptUIItemIconMgr;
	public GameObject goMaterial;
	public UISprite spriteMaterial;
	public UILabel labelMaterial;
	public GameObject goElement;
	public UISprite spriteElement;
	public UILabel labelElement;
	public GameObject goSuperBossKey;
	public UILabel labelSuperBossKey;
	public GameObject goHero;
	public UIHeroIconMgr scriptHeroIconMgr;
	public GameObject goUserExp;
	public UILabel labelUserExp;
	
	/// <summary>
	/// With the default bForceUpdate of false, the row stays blank until the caller runs
	/// UpdateContents.
	/// </summary>
	public void Init(eBattleRewardType battleRewardType, int iSubType, int iCount, bool bForceUpdate = false)
	{
		this.battleRewardType = battleRewardType;
		this.battleRewardSubType = iSubType;
		this.battleRewardCount = iCount;
		
		HideContents();
		
		if(bForceUpdate) {
			UpdateContents();
		}
	}
	
	/// <summary>
	/// Adds to the current count; for example, 100 followed by AddGold(50) shows "150G". Calls made
	/// while the type is not Gold are ignored.
	/// </summary>
	public void AddGold(int iGoldCount)
	{
		if (battleRewardType != eBattleRewardType.Gold) {
			return;
		}
		battleRewardCount += iGoldCount;
		
		UpdateContents();
	}
	
	/// <summary>
	/// Replaces the count rather than adding to it; as with AddGold, it applies only to Gold.
	/// </summary>
	public void SetGold(int iGoldCount)
	{
		if (battleRewardType != eBattleRewardType.Gold) {
			return;
		}
		battleRewardCount = iGoldCount;
		
		UpdateContents();
	}
	
	public void UpdateContents()
	{
		HideContents();
		
		switch (battleRewardType) {
		case eBattleRewardType.Gold:
			if (goGold.activeSelf == false) {
				goGold.SetActive(true);
			}
			labelGold.text = string.Format("{0}G" , battleRewardCount );
			break;
		case eBattleRewardType.Jewel:
			if( goJewel != null )
			{
				if ( goJewel.activeSelf == false) {
					goJewel.SetActive(true);
				}
				labelJewel.text = string.Format("{0}" , battleRewardCount );
			}
			break;
		case eBattleRewardType.DP:
			if( goDP != null )
			{
				if( goDP.activeSelf == false )
				{
					goDP.SetActive(true);
				}
				labelDP.text = string.Format("{0}" , battleRewardCount );
			}
			break;
		case eBattleRewardType.BP:
			if( goBP != null )
			{
				if( goBP.activeSelf == false )
				{
					goBP.SetActive(true);
				}
				labelBP.text = string.Format("{0}" , battleRewardCount );
			}
			break;
		case eBattleRewardType.Item:
			if( goItem != null )
			{
				if (goItem.activeSelf == false) {
					goItem.SetActive(true);
				}
				
				// The icon is created from the prefab under goItem on first use and reused on
				// later redraws.
				if( scriptUIItemIconMgr == null )
				{
					scriptUIItemIconMgr = Util.AddPrefabsObject("UI/prefItemIcon" , goItem.transform).GetComponent<UIItemIconMgr>();
				}
				P3Item item = new P3Item();
				// Builds a temporary item from the subtype and count just to feed the icon; the
				// middle argument is fixed at 0.
				item.Set(battleRewardSubType, 0, battleRewardCount);
				scriptUIItemIconMgr.Init(eEquipSlotType._None, item, null, null);
			}	
			break;
		case eBattleRewardType.Material:
			if (goMaterial.activeSelf == false) {
				goMaterial.SetActive(true);
			}
			
			string spriteName = Util.GetMaterialTypeBySpriteName((eMaterialType)battleRewardSubType);
			spriteMaterial.spriteName = spriteName;
			// A count of 1 or less shows no label, and 3 shows "x3"; the Element and SuperBossKey
			// labels follow the same rule.
			if (1 < battleRewardCount) {
				labelMaterial.text = string.Format("x{0}", battleRewardCount);
			} else {
				labelMaterial.text = string.Empty;
			}
			
			// After the sprite name changes, this resizes the sprite to its native pixel size.
			spriteMaterial.MakePixelPerfect();
			break;
		case eBattleRewardType.Element:
			if (goElement.activeSelf == false) {
				goElement.SetActive(true);
			}
			spriteElement.spriteName = P3String.GetElementCrystalIconFileName((eElement)battleRewardSubType);
			if (1 < battleRewardCount) {
				labelElement.text = string.Format("x{0}", battleRewardCount);
			} else {
				labelElement.text = string.Empty;
			}
			break;
		case eBattleRewardType.SuperBossKey:
			if (goSuperBossKey.activeSelf == false) {
				goSuperBossKey.SetActive(true);
			}
			if (1 < battleRewardCount) {
				labelSuperBossKey.text = string.Format("x{0}", battleRewardCount);
			} else {
				labelSuperBossKey.text = string.Empty;
			}
			break;
		case eBattleRewardType.Hero:	
			if (goHero.activeSelf == false) {
				goHero.SetActive(true);
			}
			if (scriptHeroIconMgr == null) {
				// Created lazily under goHero on first use, like the item icon.
				scriptHeroIconMgr = Util.AddPrefabsObject("UI/prefHeroIcon", goHero.transform).GetComponent< UIHeroIconMgr >();
			}
			P3Character character = new P3Character();
			// The hero is built from the subtype alone; the count has no effect for hero rewards.
			character.SetNewInfo( battleRewardSubType , false , false );
			scriptHeroIconMgr.Init( character );
			break;
		case eBattleRewardType.UserExp:
			if( goUserExp.activeSelf == false )
			{
				goUserExp.SetActive(true);
			}
			// For example, a count of 500 shows "500xp".
			labelUserExp.text = string.Format( "{0}xp" , battleRewardCount );
			break;
		default:
			// Unhandled types only log a message, and the row is left with everything hidden.
			Debug.Log("@@@ UIRewardListObjMgr.battleRewardType : " + battleRewardType);
			break;
		}
	}
	
	/// <summary>
	/// Only the Jewel, DP, BP and Item objects are null-checked here; the others must be assigned.
	/// </summary>
	private void HideContents()
	{
		if (goGold.activeSelf == true) {
			goGold.SetActive(false);
		}
		if( goJewel != null )
		{
			if (goJewel.activeSelf == true) {
				goJewel.SetActive(false);
			}
		}
		if( goDP != null )
		{
			if (goDP.activeSelf == true) {
				goDP.SetActive(false);
			}
		}
		if( goBP != null )
		{
			if (goBP.activeSelf == true) {
				goBP.SetActive(false);
			}
		}
		if( goItem != null )
		{
			if (goItem.activeSelf == true) {
				goItem.SetActive(false);
			}
		}
		if (goMaterial.activeSelf == true) {
			goMaterial.SetActive(false);
		}
		if (goElement.activeSelf == true) {
			goElement.SetActive(false);
		}
		if (goSuperBossKey.activeSelf == true) {
			goSuperBossKey.SetActive(false);
		}
		if (goHero.activeSelf == true) {
			goHero.SetActive(false);
		}
		if (goUserExp.activeSelf == true) {
			goUserExp.SetActive(false);
		}
	}
}
