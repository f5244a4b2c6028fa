/*
 * Shows one equipment slot's item icon with a count or enchant label. On click, it sends its slot
 * type by SendMessage to the target object and method named in Init. Refresh swaps in another item
 * and redraws.
 */
using UnityEngine;

public class EquipSlotMgr : MonoBehaviour
{
	public UISprite spriteIcon;
	public UILabel labelMakingGrade;
	public eEquipSlotType equipSlotType;

	[HideInInspector]	public P3Item _item;
	private GameObject _targetObject = null;
	private string _targetFunc = null;

	void OnClick()
	{
		if( _targetObject != null )
		{
			// Clicks do nothing until Init supplies a target; a missing receiver method is
			// ignored.
			_targetObject.SendMessage( _targetFunc, equipSlotType, SendMessageOptions.DontRequireReceiver );
		}
	}

	public void Init( eEquipSlotType equipSlotType, P3Item item, GameObject targetObject, string targetFunc )
	{
		this.equipSlotType = equipSlotType;
		_item = item;
		_targetObject = targetObject;
		_targetFunc = targetFunc;
		
		UpdateContents();
	}
	
	public void Refresh( P3Item item )
	{
		if( _item != item )
		{
			_item = item;
		}
		
		// The slot is redrawn even when the item is unchanged.
		UpdateContents();
	}

	void UpdateContents()
	{
		if( _item == null )
		{
			spriteIcon.spriteName = P3String.GetItemIconFileName(_item);
			labelMakingGrade.text = string.Empty;
		}
		else
		{
			spriteIcon.spriteName = P3String.GetItemIconFileName(_item);
			// Items that restore HP show their count; all others show their enchant level.
			if( _item.tiItem.hp_recover > 0 )
			{
				labelMakingGrade.text = P3String.GetItemCountString( _item );
			}
			else
			{
				labelMakingGrade.text = P3String.GetItemEnchantLevelString( _item );
			}
		}
	}
}
