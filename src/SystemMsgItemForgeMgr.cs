/*
 * Builds the forge confirmation dialog for crafting a new item or enchanting an existing one. Both
 * modes read a row from the craft table. The dialog lays out the item's non-zero combat stats and
 * one card per required material, and it decides whether the player owns enough of each material.
 * That decision picks between an OK-plus-Cancel layout with the gold price and a Cancel-only
 * layout with a search message. In craft mode the passed item is replaced by a fresh item built
 * from the table row.
 */
using UnityEngine;

public class SystemMsgItemForgeMgr : MonoBehaviour
{
	public GameObject					goBG;
	public UILabel						labelTitle;
	public UIItemIconMgr				scriptItemIconMgr;
	public UILabel						labelItemName;
	
	public GameObject					goItemStatRoot;
	public GameObject					goItemStat;
	
	public GameObject					goMaterialItemRoot;
	/// <summary>
	/// Cards are stored from index 1 upward, one per material that is shown, so index 0 stays unset
	/// and at most three cards fit.
	/// </summary>
	public MaterialCardMgr[]			aScriptMaterialMgr	= new MaterialCardMgr[4];

	public GameObject					goButtonOkByGold;
	public UILabel						labelButtonOkByGold;
	public UILabel						labelPriceByGold;
	public GameObject					goButtonCancel;
	
	public GameObject					goItemSearchMessageRoot;
	
	P3Item								_item;
	eForgeMode							_currForgeMode;
	int									_iForgeTableIndex;
	int									_iMaterialItemIndex;
	
	P3TICraft							_tiCraft;
	
	/// <summary>
	/// Set by UpdateMaterialItemsAndSetForgable and read straight after it to choose the button
	/// layout.
	/// </summary>
	bool								_bForgable;
	
	GameObject							_targetObject;
	string								_targetFuncOkByGold;
	string								_targetFuncClose;
	
	public void Init( eForgeMode forgeMode, P3Item item, int iForgeTableIndex, int iMaterialItemIndex,
		GameObject targetObject, string targetFuncOkByGold, string targetFuncClose )
	{
		_currForgeMode			= forgeMode;
		_item					= item;
		_iMaterialItemIndex		= iMaterialItemIndex;
		_iForgeTableIndex		= iForgeTableIndex;
		_targetObject			= targetObject;
		_targetFuncOkByGold		= targetFuncOkByGold;
		_targetFuncClose		= targetFuncClose;
		
		// Any mode other than Craft is handled as an enchant.
		if( _currForgeMode == eForgeMode.Craft )
		{
			UpdateContent_ForItemCraft();
		}
		else
		{
			UpdateContent_ForItemEnchant();
		}
		
	}
	
	void UpdateItemStat()
	{
		if( _item == null && goItemStat.activeSelf )	goItemStat.SetActive( false );
		
		int	iCount	= 0;
		
		// Stat types 1 through 7 are scanned, and only non-zero values get an entry. The first
		// entry reuses the template object at the origin; each later one is a clone placed 120
		// units further right.
		for( int iCombatStatType=1; iCombatStatType<8; iCombatStatType++ )
		{
			int	iValue	= _item.GetCombatStat( (eCombatStatType)iCombatStatType );
			
			if( iValue != 0 )
			{
				iCount++;
				
				GameObject goItemStatClone = null;
				
				if(iCount==1)
				{
					goItemStatClone	= goItemStat;
					goItemStatClone.transform.localPosition = Vector3.zero;
				}
				else
				{
					goItemStatClone	= Util.AddPrefabsObject( goItemStat, goItemStatRoot.transform );
					goItemStatClone.transform.localPosition = new Vector3(120f * (iCount-1), goItemStat.transform.localPosition.y, goItemStat.transform.localPosition.z );
				}
				goItemStatClone.GetComponentInChildren<UISprite>().spriteName = P3String.GetCombatStatIconFileName( (eCombatStatType)iCombatStatType, false );
				goItemStatClone.GetComponentInChildren<UISprite>().MakePixelPerfect();
				goItemStatClone.GetComponentInChildren<UILabel>().text        = iValue.ToString();
			}
		}
		
		// The root is shifted left by half the row width so the entries are centred. With 3 stats
		// the entries sit at 0, 120 and 240, and the root moves to -120. With none, iCount is 0
		// and the root moves to +60.
		goItemStatRoot.transform.localPosition  = new Vector3(-60f * (iCount-1), goItemStatRoot.transform.localPosition.y, goItemStatRoot.transform.localPosition.z );
	}
	
	void UpdateMaterialItemsAndSetForgable()
	{
		_bForgable	= true;
		
		int iCount = 0;
		// The extra material card always shows a required and an owned count of 1, and it does not
		// affect _bForgable.
		if( _iMaterialItemIndex > 0 )
		{
			iCount++;
			
			aScriptMaterialMgr[iCount]	= Util.AddPrefabsObject( "UI/prefMaterialCard", goMaterialItemRoot.transform ).GetComponent<MaterialCardMgr>();
			aScriptMaterialMgr[iCount].Init( _iMaterialItemIndex, 1, 1 );
			aScriptMaterialMgr[iCount].transform.localPosition	= new Vector3( 150*(iCount-1), 0, 0 );
		}
		
		if( _tiCraft.material1_type > 0 && _tiCraft.material1_count > 0 )
		{
			// Forging is blocked if the player's stock of a table material is below the required
			// count. Owning 2 when 3 are needed, for example, sets _bForgable to false; the card
			// is still shown with both numbers.
			if( P3GameMgr.Instance.aMaterials[(int)Util.GetMaterialTypeByItemIndex(_tiCraft.material1_type)] < _tiCraft.material1_count )		_bForgable	= false;
			
			iCount++;
			
			aScriptMaterialMgr[iCount]	= Util.AddPrefabsObject( "UI/prefMaterialCard", goMaterialItemRoot.transform ).GetComponent<MaterialCardMgr>();
			aScriptMaterialMgr[iCount].Init( _tiCraft.material1_type, P3GameMgr.Instance.aMaterials[(int)Util.GetMaterialTypeByItemIndex(_tiCraft.material1_type)], _tiCraft.material1_count );
			aScriptMaterialMgr[iCount].transform.localPosition	= new Vector3( 150*(iCount-1), 0, 0 );
		}
		if( _tiCraft.material2_type > 0 && _tiCraft.material2_count > 0 )
		{
			if( P3GameMgr.Instance.aMaterials[(int)Util.GetMaterialTypeByItemIndex(_tiCraft.material2_type)] < _tiCraft.material2_count )		_bForgable	= false;
			
			iCount++;
			
			aScriptMaterialMgr[iCount]	= Util.AddPrefabsObject( "UI/prefMaterialCard", goMaterialItemRoot.transform ).GetComponent<MaterialCardMgr>();
			aScriptMaterialMgr[iCount].Init( _tiCraft.material2_type, P3GameMgr.Instance.aMaterials[(int)Util.GetMaterialTypeByItemIndex(_tiCraft.material2_type)], _tiCraft.material2_count );
			aScriptMaterialMgr[iCount].transform.localPosition	= new Vector3( 150*(iCount-1), 0, 0 );
		}
		
		// Cards are 150 units apart, and the root moves left by 75 per extra card to centre them.
		// Two cards sit at 0 and 150, and the root sits at -75.
		goMaterialItemRoot.transform.localPosition	= new Vector3( -75*(iCount-1), goMaterialItemRoot.transform.localPosition.y, goMaterialItemRoot.transform.localPosition.z );
	}
	
	void UpdateContent_ForItemCraft()
	{
		// The table row supplies the result item, the materials and the gold price. The cast
		// assumes the row at this index is a P3TICraft.
		_tiCraft = (P3TICraft)P3TableMgr.Instance.GetData( eTableType.Craft, _iForgeTableIndex );
		
		// Craft mode replaces whatever item was passed in with a new item built from the row's
		// making_type.
		_item = new P3Item();
		_item.Set( _tiCraft.making_type, 0, 1 );
		
		labelTitle.text			= Util.NSL( "아이템제작", "" );
		scriptItemIconMgr.Init( eEquipSlotType._None, _item, null, null );
		labelItemName.text		= _item.tiItem.NSL_name();
		
		UpdateItemStat();
		UpdateMaterialItemsAndSetForgable();
		
		if( _bForgable )
		{
			goButtonOkByGold.SetActive( true );
			goButtonOkByGold.GetComponent<ButtonControl>().SetButtonInfo( _targetObject,
				_targetFuncOkByGold );
				
			goButtonCancel.SetActive( true );
			goButtonCancel.GetComponent<ButtonControl>().SetButtonInfo( _targetObject,
				_targetFuncClose );
				
			goItemSearchMessageRoot.SetActive( false );
			
			labelButtonOkByGold.text	= Util.NSL( "제작", "" );
			labelPriceByGold.text	= string.Format( "{0}G", _tiCraft.need_gold );
		}
		else
		{
			// When materials are short, only Cancel stays active and the search message is shown,
			// so the caller's OK handler cannot be triggered.
			goButtonOkByGold.SetActive( false );
			
			goButtonCancel.SetActive( true );
			goButtonCancel.GetComponent<ButtonControl>().SetButtonInfo( _targetObject,
				_targetFuncClose );
			
			goItemSearchMessageRoot.SetActive( true );
		}
	}
	
	void UpdateContent_ForItemEnchant()
	{
		// Unlike craft mode, the item passed to Init is kept; the table row only adds the
		// materials and the price.
		_tiCraft = (P3TICraft)P3TableMgr.Instance.GetData( eTableType.Craft, _iForgeTableIndex );
		
		labelTitle.text			= Util.NSL( "아이템강화", "" );
		scriptItemIconMgr.Init( eEquipSlotType._None, _item, null, null );
		labelItemName.text		= _item.tiItem.NSL_name();
		
		UpdateItemStat();
		UpdateMaterialItemsAndSetForgable();
		
		if( _bForgable )
		{
			goButtonOkByGold.SetActive( true );
			goButtonOkByGold.GetComponent<ButtonControl>().SetButtonInfo(
				_targetObject, _targetFuncOkByGold );
				
			goButtonCancel.SetActive( true );
			goButtonCancel.GetComponent<ButtonControl>().SetButtonInfo(
				_targetObject, _targetFuncClose );
				
			goItemSearchMessageRoot.SetActive( false );
			
			labelButtonOkByGold.text	= Util.NSL( "강화s", "" );
			labelPriceByGold.text	= string.Format( "{0}G", _tiCraft.need_gold );
		}
		else
		{
			goButtonOkByGold.SetActive( false );
			
			goButtonCancel.SetActive( true );
			goButtonCancel.GetComponent<ButtonControl>().SetButtonInfo(
				_targetObject, _targetFuncClose );
			
			goItemSearchMessageRoot.SetActive( true );
		}
	}
	
}
