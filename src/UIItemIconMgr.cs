/*
 * Shows one item slot: background, item icon, grade sprite and an option label, or an empty-slot
 * background when there is no item. Both Init overloads end in the P3Item one, which first calls
 * Reset so nothing from an earlier Init remains, then picks the widgets by grade and item type. A
 * click either sends the equip slot type or this game object to a target through SendMessage, or,
 * with no target, shows an item message.
 */
using UnityEngine;

public class UIItemIconMgr : cUIScrollListBase
{
	public UISprite spriteBG;
	public UISprite spriteItemIcon;
	public UISprite spriteItemGrade;
	public UILabel	labelItemOpt;

	P3Item	_item;
	eEquipSlotType	_equipSlotType;

	GameObject _targetObject;
	string _targetFunc;


	//	set tthis from out.
	public P3Item item { get { return _item; } }

	/// <summary>
	/// With a target set, the equip slot type is sent when it isn't _None, otherwise this game
	/// object; without a target, only a slot holding an item reacts, and an empty slot neither
	/// sends nor plays the touch sound.
	/// </summary>
	void OnClick()
	{
		if(_targetObject != null && _targetFunc != null)
		{
			if(_equipSlotType != eEquipSlotType._None )
			{
				_targetObject.SendMessage(_targetFunc, _equipSlotType, SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				_targetObject.SendMessage(_targetFunc, this.gameObject, SendMessageOptions.DontRequireReceiver);
			}
			P3SoundPlayer.Touch01();
		}
		else
		{
			if( _item != null )
			{
				SystemMsgMgr.Instance.ShowItemMessage(string.Empty, _item, SystemMsgMgr.Instance.gameObject, "CloseMessage");
				P3SoundPlayer.Touch01();
			}
		}
	}

	/// <summary>
	/// Unity also calls a MonoBehaviour's Reset in the editor when the component is added or reset;
	/// here it clears the fields and widgets before each Init.
	/// </summary>
	void Reset()
	{
		_item			= null;
		_equipSlotType	= eEquipSlotType._None;
		_targetObject 	= null;
		_targetFunc		= null;

		if(spriteBG != null ) spriteBG.spriteName 	= "UI_SlotBlock";

		// Runs after _item has been set to null, so the icon is whatever GetItemIconFileName gives
		// for a null item.
		spriteItemIcon.spriteName	= P3String.GetItemIconFileName(_item);
		spriteItemGrade.enabled = false;

		if(labelItemOpt != null ) labelItemOpt.text 	= string.Empty;

		SetItemIconColor(Color.white);
	}

	public void Init(eEquipSlotType equipSlotType, int iItemIndex, GameObject targetObject = null, string targetFunc = null)
	{
		// An item index of 0 means an empty slot and goes through the null-item path.
		if( iItemIndex == 0 )
		{
			Init (equipSlotType, (P3Item)null, targetObject, targetFunc);
		}
		else
		{
			P3Item item = new P3Item();
			// Builds a fresh P3Item from the index alone, so nothing but the item index is set
			// from the caller here.
			item.Set(iItemIndex, 0, 0);
			Init (equipSlotType, item, targetObject, targetFunc);
		}
	}

	public void Init(eEquipSlotType equipSlotType, P3Item item, GameObject targetObject = null, string targetFunc = null)
	{
		Reset();

		_item 			= item;
		_equipSlotType 	= equipSlotType;
		_targetObject 	= targetObject;
		_targetFunc		= targetFunc;

		if( _item != null )
		{
			if(spriteBG != null ) spriteBG.spriteName 	= "UI_Slot00";
			spriteItemIcon.spriteName	= P3String.GetItemIconFileName(_item);

			// Grade above 0 shows the grade sprite unless the item is an element item or one of
			// the four dungeon key types. A Crystal with grade 2 takes this branch; a Crystal with
			// grade 0 falls to the next one, which keeps the option label but no grade.
			if( _item.tiItem.grade > 0 && _item.tiItem.item_type != (int)eItemType.ElementItem && _item.tiItem.item_type != (int)eItemType.DungeonKeyFire && _item.tiItem.item_type != (int)eItemType.DungeonKeyIce && _item.tiItem.item_type != (int)eItemType.DungeonKeyThunder && _item.tiItem.item_type != (int)eItemType.DungeonKeyDark )
			{
				spriteItemGrade.enabled = true;
				spriteItemGrade.spriteName	= P3String.GetItemGradeIconFileName(_item.tiItem.grade);

				if( labelItemOpt != null ) labelItemOpt.enabled = true;
			}
			else if( _item.tiItem.item_type == (int)eItemType.Crystal || _item.tiItem.item_type == (int)eItemType.Element || _item.tiItem.item_type == (int)eItemType.Charge )
			{
				spriteItemGrade.enabled = false;
				if( labelItemOpt != null ) labelItemOpt.enabled = true; //	labelCount
			}
			else
			{
				spriteItemGrade.enabled = false;
				if( labelItemOpt != null ) labelItemOpt.enabled = false;
			}

			// The option text is written even when the label was disabled just above.
			if( labelItemOpt != null ) labelItemOpt.text = Util.GetItemOptString(_item);
		}
		else
		{
			// A null item leaves the icon as Reset set it and only changes the background.
			if(spriteBG != null ) spriteBG.spriteName 	= "UI_SlotAdd";
		}
	}

	/// <summary>
	/// Tints the icon and, when they are assigned, the grade sprite and option label with the same
	/// colour.
	/// </summary>
	public void SetItemIconColor(Color color)
	{
		spriteItemIcon.color = color;
		if(spriteItemGrade != null ) spriteItemGrade.color = color;
		if(labelItemOpt != null ) labelItemOpt.color = color;
	}

	/// <summary>
	/// Replaces only the icon sprite; background, grade and label stay as Init left them.
	/// </summary>
	public void ShowItemIconLock(bool bOpenable)
	{
		if( bOpenable == true )
		{
			spriteItemIcon.spriteName	= "Icon_Skill_Add";
		}
		else
		{
			spriteItemIcon.spriteName	= "Icon_Item_Lock";
		}
	}
}
