/*
 * Builds the confirmation dialog shown before an enchant. Init takes three item icons from the
 * prefab pool and parents them under the current-item, material and result roots. The result is a
 * copy of the item one enchant level higher with recomputed stats, which drives the before/after
 * stat comparison. Init also fills the success rate, the gold cost and the bonus-stat hint, and
 * binds OK and Cancel to the caller's handlers. OnDisable hands the icons back to the pool, so
 * every Init must be matched by the dialog being disabled.
 */
using UnityEngine;

public class SystemMsgItemEnchantMgr : MonoBehaviour
{
	public GameObject	goItemInfoRoot;
	public GameObject	goItemIcon;
	public UILabel		labelItemName;
	
	public GameObject	goMaterialItemInfoRoot;
	public GameObject	goMaterialItemIcon;
	public UILabel		labelMaterialItemName;
	
	public GameObject	goResultItemInfoRoot;
	public GameObject	goResultItemIcon;
	public UILabel		labelResultItemName;
	
	public UILabel		labelSuccRate;
	
	public UISprite		spriteStatIcon;
	public UILabel		labelStatBefore;
	public UILabel		labelStatAfter;
	public UILabel		labelStatIncrease;
	
	public GameObject	goBonusStat;
	
	public GameObject	goButtonOk;
	public UILabel		labelPriceByGold;
	
	public GameObject	goButtonCancel;
	
	void OnDisable()
	{
		// Each pooled icon has its collider re-enabled before it returns, undoing what Init
		// disabled, so later users of the pool get an icon in its normal state. Clearing the field
		// stops a second OnDisable from returning the same object twice.
		if( goItemIcon != null )
		{
			if(goItemIcon.collider)			goItemIcon.collider.enabled	= true;
			
			P3PrefabMemoryPoolMgr.SetPrefab( P3PrefabMemoryPoolMgr.ePrefabType.ItemIcon, goItemIcon );
			goItemIcon = null;
		}
		
		if( goMaterialItemIcon != null )
		{
			if(goMaterialItemIcon.collider)		goMaterialItemIcon.collider.enabled	= true;
			
			P3PrefabMemoryPoolMgr.SetPrefab( P3PrefabMemoryPoolMgr.ePrefabType.ItemIcon, goMaterialItemIcon );
			goMaterialItemIcon = null;
		}
		
		if( goResultItemIcon != null )
		{
			if(goResultItemIcon.collider)		goResultItemIcon.collider.enabled	= true;
			
			P3PrefabMemoryPoolMgr.SetPrefab( P3PrefabMemoryPoolMgr.ePrefabType.ItemIcon, goResultItemIcon );
			goResultItemIcon = null;
		}
	}

	public void Init( P3Item item, P3Item materialItem, GameObject targetObject, string targetFuncOk, string targetFuncCancel )
	{
		// A separate copy is used so the preview does not change the real item. Raising the level
		// only takes effect on the displayed stats once UpdateCombatStats recomputes them.
		P3Item	resultingItem	= new P3Item();
		resultingItem.Set( item );
		resultingItem.iEnchantLevel++;
		resultingItem.UpdateCombatStats();
		
		goItemIcon		= P3PrefabMemoryPoolMgr.GetPrefab( P3PrefabMemoryPoolMgr.ePrefabType.ItemIcon, goItemInfoRoot.transform );
		goItemIcon.GetComponent<UIItemIconMgr>().Init( eEquipSlotType._None, item, null, null );
		// The icons are display-only in this dialog, so their colliders are off until OnDisable
		// turns them back on.
		if(goItemIcon.collider)		goItemIcon.collider.enabled	= false;
		
		labelItemName.text = P3String.GetItemNameFull( item );
		
		goMaterialItemIcon		= P3PrefabMemoryPoolMgr.GetPrefab( P3PrefabMemoryPoolMgr.ePrefabType.ItemIcon, goMaterialItemInfoRoot.transform );
		goMaterialItemIcon.GetComponent<UIItemIconMgr>().Init( eEquipSlotType._None, materialItem, null, null );
		if(goMaterialItemIcon.collider)		goMaterialItemIcon.collider.enabled	= false;
		
		labelMaterialItemName.text = P3String.GetItemNameFull( materialItem );
		
		goResultItemIcon		= P3PrefabMemoryPoolMgr.GetPrefab( P3PrefabMemoryPoolMgr.ePrefabType.ItemIcon, goResultItemInfoRoot.transform );
		goResultItemIcon.GetComponent<UIItemIconMgr>().Init( eEquipSlotType._None, resultingItem, null, null );
		if(goResultItemIcon.collider)		goResultItemIcon.collider.enabled	= false;
		
		labelResultItemName.text = P3String.GetItemNameFull( resultingItem );
		
		// The rate is stored scaled by 10000. A returned value of 550000, for example, displays as
		// "55%", and 125000 as "12.5%".
		labelSuccRate.text = string.Format( "{0}%", item.GetItemEnchantSuccessRate( materialItem )/10000f );
		
		int iBeforeStat	= 0;
		int iAfterStat	= 0;
		// As in the completion popup, only rings (attack) and earrings (defense) show a stat
		// change; other types display "0", "0" and "+0".
		switch( (eItemType)Util.Decrypt( item.tiItem.item_type ) )
		{
		case eItemType.Ring:
			spriteStatIcon.spriteName	= P3String.GetCombatStatIconFileName( eCombatStatType.Attack, true );
			iBeforeStat	= item.GetCombatStat( eCombatStatType.Attack );
			iAfterStat	= resultingItem.GetCombatStat( eCombatStatType.Attack );
			break;
			
		case eItemType.Earring:
			spriteStatIcon.spriteName	= P3String.GetCombatStatIconFileName( eCombatStatType.Defense, true );
			iBeforeStat	= item.GetCombatStat( eCombatStatType.Defense );
			iAfterStat	= resultingItem.GetCombatStat( eCombatStatType.Defense );
			break;
			
		default:
			break;
		}
		labelStatBefore.text	= iBeforeStat.ToString();
		labelStatAfter.text		= iAfterStat.ToString();
		labelStatIncrease.text	= string.Format( "+{0}", iAfterStat-iBeforeStat );
		
		// The check uses the level the item would reach. With an interval of 5, an item at level 4
		// shows the bonus hint, because 4 + 1 = 5.
		if((item.iEnchantLevel+1) % P3Constant.ITEM_ENCHANT__BONUS_INTERVAL == 0)
		{
			if(!goBonusStat.activeSelf)		goBonusStat.SetActive( true );
		}
		else
		{
			if(goBonusStat.activeSelf)		goBonusStat.SetActive( false );
		}
		
		labelPriceByGold.text = string.Format( "x{0}", item.GetItemEnchantNeedGold() );
		
		goButtonOk.GetComponent<ButtonControl>().SetButtonInfo( targetObject,
			targetFuncOk );
		goButtonCancel.GetComponent<ButtonControl>().SetButtonInfo( targetObject,
			targetFuncCancel );
	}
}
