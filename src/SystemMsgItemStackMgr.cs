/*
 * Drives the quantity picker for buying or selling a stackable item. Init sets the count to 1,
 * picks the unit price and the upper limit, and places the slider. The plus and minus buttons and
 * the slider then change the item's iCount within [1, _iMaxCount], and each change refreshes the
 * count labels and the total price. The count is written into the passed item itself, so the
 * caller reads the chosen quantity from that object.
 */
using UnityEngine;

public class SystemMsgItemStackMgr : MonoBehaviour
{
	public UILabel		itemCountLabel;
	public UISprite		totalPriceIconSprite;
	public UILabel		totalPriceLabel;
	public UISlider		slider;
	public UILabel		itemCountLabel2;
	
	P3Item				_item;
	
	int					_iMinCount;
	int					_iMaxCount;
	int					_iPrice;

	void OnClicked_IncreaseCount()
	{
		_item.iCount++;
		if( _item.iCount > _iMaxCount )		_item.iCount	= _iMaxCount;
		
		// The slider is set to the count's fraction of the maximum: a count of 2 with a maximum of
		// 8 gives 0.25.
		slider.value		= (float)_item.iCount/(float)_iMaxCount;
		UpdateContents();
	}
	
	void OnClicked_DecreaseCount()
	{
		_item.iCount--;
		if( _item.iCount < _iMinCount )		_item.iCount	= _iMinCount;
		
		slider.value		= (float)_item.iCount/(float)_iMaxCount;
		UpdateContents();
	}
	
	public void OnSliderChange( float fValue )
	{
		// The slider fraction is scaled back to a count and rounded. With a maximum of 3, a value
		// of 0.4 gives 1.2, which rounds to 1, and a value of 0 is raised to the minimum of 1.
		_item.iCount	= Mathf.RoundToInt( _iMaxCount * fValue );
		if( _item.iCount < _iMinCount )		_item.iCount	= _iMinCount;
		
		if( _item.iCount > _iMaxCount )		_item.iCount		= _iMaxCount;
		
		UpdateContents();
	}
	
	void UpdateContents()
	{
		itemCountLabel.text	= _item.iCount.ToString();
		itemCountLabel2.text	= _item.iCount.ToString();
		
		// The total is the unit price times the count: a price of 300 and a count of 3 show 900.
		totalPriceLabel.text	= (_iPrice*_item.iCount).ToString();
	}

	public void Init( eShopMode shopMode, P3Item item )
	{
		_item	= item;
		_item.iCount = 1;
		
		P3TIItem	tiItem	= item.tiItem;
		
		_iMinCount	= 1;
		
		if(shopMode == eShopMode.Buy)
		{
			//구매시
			if( tiItem.buy_jewel > 0 )//아이템 구매가격이 젬만 있는경우
			{
				totalPriceIconSprite.spriteName	= "Icon_Jewel";
				_iPrice							= tiItem.buy_jewel;
				
				if( _iPrice > 0 )
				{
					// The limit is how many units the player can afford, using integer division:
					// 1000 jewels at 300 each gives 3. A price of 0 falls back to a limit of 1.
					_iMaxCount						= P3GameMgr.Instance.iJewel / _iPrice;
				}
				else
				{
					_iMaxCount						= 1;
				}
			}
			else	//무조건 골드
			{
				totalPriceIconSprite.spriteName	= "Icon_Gold01";
				_iPrice							= tiItem.buy_gold;
				
				if( _iPrice > 0 )
				{
					_iMaxCount						= P3GameMgr.Instance.iGold / _iPrice;
				}
				else
				{
					_iMaxCount						= 1;
				}
			}
			
			int	iMaxCountOfHave	= P3GameMgr.Instance.invenMgr.GetStackableItemMaxAddAbleCount( tiItem.index );
			
			// The affordable count is also capped by how many more of this item the inventory can
			// take.
			if( _iMaxCount > iMaxCountOfHave )		_iMaxCount	= iMaxCountOfHave;
		}
		else
		{
			//판매시
			totalPriceIconSprite.spriteName	= "Icon_Gold01";
			_iPrice							= tiItem.sell_gold;
			
			// When selling, the limit is the amount owned. Elements and materials are counted in
			// their own arrays, and other items by their total stack count in the inventory.
			switch( (eItemType)Util.Decrypt( _item.tiItem.item_type ) )
			{
			case eItemType.Element:
				_iMaxCount	= (int)P3GameMgr.Instance.aElements[(int)Util.GetElementTypeByItemIndex((int)_item.iIndex)];
				break;
				
				case eItemType.Material:
				_iMaxCount	= (int)P3GameMgr.Instance.aMaterials[(int)Util.GetMaterialTypeByItemIndex((int)_item.iIndex)];
				break;
				
			default:
				_iMaxCount	= P3GameMgr.Instance.invenMgr.GetStackableItemTotalCount( tiItem.index );
				break;
			}
		}
		
		slider.value			= (float)_item.iCount/(float)_iMaxCount;
		
		UpdateContents();
	}
}
