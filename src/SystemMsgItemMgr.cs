/*
 * Fills the item detail popup: the icon, the stat text and, outside plain viewing, a price line.
 * For buying, the price currency is chosen in order of priority: a token type, then jewels, then
 * gold. Selling always shows the gold sell price. The price group is then moved according to the
 * text length, and the stats label is lowered to make room.
 */
using UnityEngine;

public class SystemMsgItemMgr : MonoBehaviour
{
	public UIItemIconMgr	scriptItemIconMgr;
	public UILabel			labelItemStats;
	
	public GameObject		groupPrice;
	public UISprite			spritePriceIcon;
	public UILabel			labelPrice;
	

	P3Item					_item;

	public void Init( eShopMode shopMode, P3Item item )
	{
		_item					= item;
		
		scriptItemIconMgr.Init( eEquipSlotType._None, _item, null, null );
		labelItemStats.text		= Util.GetItemStatString( item );
		
		if(shopMode != eShopMode.None)
		{
			groupPrice.SetActive( true );
			
			switch( shopMode )
			{
			case eShopMode.Buy:
				
				// A token price wins over jewel and gold prices. The label then reads
				// "owned/price", using the player's token count for the matching token type.
				if( _item.tiItem.token_type != 0 )
				{
					switch( Util.GetTokenTypeByItemIndex((int)_item.tiItem.token_type) )
					{
					case eTokenType.R1:
						spritePriceIcon.spriteName		= "Icon_TokenR1";
						break;
					
					case eTokenType.N1:
						spritePriceIcon.spriteName		= "Icon_TokenN1";
						break;
					
					case eTokenType.W1:
						spritePriceIcon.spriteName		= "Icon_TokenW1";
						break;
					}
					labelPrice.text	= string.Format( "{0}/{1}", P3GameMgr.Instance.aTokens[(int)Util.GetTokenTypeByItemIndex((int)_item.tiItem.token_type)], Util.GetCommaString(_item.tiItem.buy_token) );
				}
				else if( _item.tiItem.buy_jewel > 0 )
				{
					spritePriceIcon.spriteName			= "Icon_Jewel";
					labelPrice.text		= Util.GetCommaString( _item.tiItem.buy_jewel );
				}
				else
				{
					spritePriceIcon.spriteName			= "Icon_Gold01";
					labelPrice.text		= Util.GetCommaString( _item.tiItem.buy_gold );
				}
				break;
				
			case eShopMode.Sell:
				spritePriceIcon.spriteName				= "Icon_Gold01";
				labelPrice.text			= Util.GetCommaString( item.tiItem.sell_gold );
				break;
			}
			
			// The group is shifted left by 15 units per character beyond 3.5. The text "12,000" (6
			// characters) moves it to -37.5, and "500" stays at 0.
			if(labelPrice.text.Length > 3)
			{
				 groupPrice.transform.localPosition = new Vector3((-15f)*(-3.5f+labelPrice.text.Length), groupPrice.transform.localPosition.y, groupPrice.transform.localPosition.z);
			}
			else
			{
				groupPrice.transform.localPosition = new Vector3(0f, groupPrice.transform.localPosition.y, groupPrice.transform.localPosition.z);
			}
			// The shift is relative to the label's current position, so each call with a shop mode
			// lowers it another 40 units.
			labelItemStats.transform.localPosition = new Vector3(labelItemStats.transform.localPosition.x, labelItemStats.transform.localPosition.y - 40, labelItemStats.transform.localPosition.z);
		}
		else
		{
			groupPrice.SetActive( false );
		}
	}
}
