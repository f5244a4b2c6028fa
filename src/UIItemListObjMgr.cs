/*
 * Fills one item row of a list: the item icon, then either a name and description for items
 * without stats or a panel with the main stat, the other stats and a button. Awake saves the
 * background height; UpdateContents restores it for stat items and uses the icon's background
 * height for the rest. Init stores the item, an optional item to compare with, the button type and
 * a SendMessage target, then redraws. The button sends the item to the target method.
 */
using UnityEngine;

public class UIItemListObjMgr : cUIScrollListBase
{
	public enum eButtonType
	{
		_None	= 0,
		Buy		= 1,
		Sell	= 2,
		Select  = 3,
		Craft	= 4,
		Change	= 5,
		Enchant	= 6,
		_End	= 7,
	}
	public UISprite spriteBG;
	public UIItemIconMgr scriptItemIconMgr;

	public GameObject goNormalItemRoot;
	public UILabel		labelNormalName;
	public UILabel		labelNormalInfo;

	public GameObject goEquipItemRoot;
	public UILabel		labelEquipName;
	public UILabel		labelEquipInfo;

	public GameObject goMainStatRoot;
	public UISprite		spriteMainStatIcon;
	public UILabel		labelMainStatValue;
	public UILabel		labelMainStatAddValue;

	public GameObject	goSubStats;
	public UIGrid		gridSubStats;
	public UIItemStatMiniMgr[] aScriptUIItemStatMiniMgr = new UIItemStatMiniMgr[8];

	public GameObject goButton;
	public UISprite		spriteButton;
	public UISprite		spriteButtonIcon;
	public UILabel		labelButton;

	public GameObject goSpriteDotLine;

	public eButtonType buttonType;

	//	Attributes.
	P3Item		_item;
	P3Item		_compareItem;

	GameObject _targetObject;
	string _targetFunc;

	/// <summary>
	/// Background height taken in Awake, restored whenever a stat item is shown after a shorter
	/// non-stat row.
	/// </summary>
	int		_iBGHeightBackup;

	void Awake()
	{
		_iBGHeightBackup = spriteBG.height;
	}

	void Reset()
	{
	}

	void OnClicked_Button()
	{
		if(_targetObject != null && _targetFunc != null)
		{
			_targetObject.SendMessage(_targetFunc, _item, SendMessageOptions.DontRequireReceiver);
		}
	}

	//	Init from Out.
	public void Init(P3Item item, P3Item compareItem = null, eButtonType buttonType = default(eButtonType), GameObject targetObject = null, string targetFunc = null)
	{
		_item				= item;
		_compareItem		= compareItem;
		this.buttonType		= buttonType;

		_targetObject 		= targetObject;
		_targetFunc			= targetFunc;

		UpdateContents();
	}

	/// <summary>
	/// Refreshes only the icon, leaving the labels, stats and button as they were; a null item is
	/// ignored.
	/// </summary>
	public void UpdateContetntForItemEnchant()
	{
		if(_item == null)				return;
		scriptItemIconMgr.Init(eEquipSlotType._None, _item, null, null);	//아이템 이름 정보
	}
	//	Update Contents
	public void UpdateContents()
	{
		// _item is dereferenced below, so UpdateContents needs a non-null item.
		scriptItemIconMgr.Init(eEquipSlotType._None, _item, null, null);	//아이템 이름 정보

		if( _item.IsHaveStatValue() )
		{
			if( goNormalItemRoot.activeSelf == true )		goNormalItemRoot.SetActive(false);
			if( goEquipItemRoot.activeSelf == false )		goEquipItemRoot.SetActive(true);
			spriteBG.height = _iBGHeightBackup;

			labelEquipName.text				= P3String.GetItemNameFull(_item);
			labelEquipInfo.text				= _item.tiItem.NSL_description();

			eCombatStatType statType		= _item.GetMainStatType();
			spriteMainStatIcon.spriteName	= P3String.GetCombatStatIconFileName(statType, false, true); // is_small = false, is_contrast = true
			string mainStat, addStat;
			// _None and Sell show the item's own values; every other button type shows them
			// compared with _compareItem.
			if( buttonType == eButtonType._None || buttonType == eButtonType.Sell )
			{
				_item.SetItemCombatStatString(statType, out mainStat, out addStat);
			}
			else
			{
				_item.SetItemCombatStatCompareString(_compareItem, statType, out mainStat, out addStat);
			}
			labelMainStatValue.text			= mainStat;
			labelMainStatAddValue.text		= addStat;
			// Places the extra-value label right after the main value, e.g. a main label at x 10
			// with width 40 puts it at x 50.
			labelMainStatAddValue.transform.localPosition = new Vector3((float)(labelMainStatValue.transform.localPosition.x + labelMainStatValue.width), labelMainStatAddValue.transform.localPosition.y, labelMainStatAddValue.transform.localPosition.z);

			// Stat types 1 to 7 are checked; entry 0 is never used.
			for(int i = 1 ; i < 8; ++i)
			{
				if(aScriptUIItemStatMiniMgr[i] == null)
				{
					// Missing entries are cloned from entry 1 under the same parent, so entry 1
					// has to be assigned beforehand.
					aScriptUIItemStatMiniMgr[i] = Util.AddPrefabsObject(aScriptUIItemStatMiniMgr[1].gameObject, aScriptUIItemStatMiniMgr[1].transform.parent).GetComponent<UIItemStatMiniMgr>();
					aScriptUIItemStatMiniMgr[i].name = "Stat"+i;
				}

				eCombatStatType cStat = (eCombatStatType)i;

				// A stat row is shown when it isn't the main stat and either this item or the
				// compare item has a value above 0 for it.
				if(statType != cStat
				   && (_item.GetCombatStat(cStat) > 0 || (_compareItem != null && _compareItem.GetCombatStat(cStat) > 0)))
				{
					if( aScriptUIItemStatMiniMgr[i].gameObject.activeSelf == false) 	aScriptUIItemStatMiniMgr[i].gameObject.SetActive(true);
					aScriptUIItemStatMiniMgr[i].spriteStatIcon.spriteName	= P3String.GetCombatStatIconFileName((eCombatStatType)i, false, false);

					if( buttonType == eButtonType._None || buttonType == eButtonType.Sell )
					{
						_item.SetItemCombatStatString(cStat, out mainStat);
						aScriptUIItemStatMiniMgr[i].labelStatValue.text			= mainStat;
					}
					else
					{
						_item.SetItemCombatStatCompareString(_compareItem, cStat, out mainStat);
						aScriptUIItemStatMiniMgr[i].labelStatValue.text			= mainStat;
					}
				}
				else
				{
					if( aScriptUIItemStatMiniMgr[i].gameObject.activeSelf == true) 	aScriptUIItemStatMiniMgr[i].gameObject.SetActive(false);
				}

				// The grid is re-laid after each entry so shown rows close up around hidden ones.
				gridSubStats.Reposition();
			}
		}
		else
		{
			if( goNormalItemRoot.activeSelf == false )		goNormalItemRoot.SetActive(true);
			if( goEquipItemRoot.activeSelf == true )		goEquipItemRoot.SetActive(false);
			spriteBG.height = scriptItemIconMgr.spriteBG.height;

			labelNormalName.text			= P3String.GetItemNameFull(_item);
			labelNormalInfo.text			= _item.tiItem.NSL_description();
		}

		// Without a button type or a target there is nothing to send, so the button and dotted
		// line are hidden.
		if( buttonType == eButtonType._None || _targetObject == null ) //	버튼 타입을 넣어주지 안았거나 타겟오브젝트가 없으면 버튼으로 비활성.
		{
			if(goButton.activeSelf == true )		goButton.SetActive(false);
			if(goSpriteDotLine.activeSelf == true)	goSpriteDotLine.SetActive(false);
		}
		else
		{
			if(goButton.activeSelf == false )		goButton.SetActive(true);

			switch(buttonType)
			{
			case eButtonType.Buy:
				spriteButton.spriteName	= "UI_Button_01_Green";
				spriteButtonIcon.spriteName	= "Icon_Gold01";
				spriteButtonIcon.MakePixelPerfect();
				labelButton.text		= Util.NSL("구입", string.Empty);
				break;
			case eButtonType.Sell:
				spriteButton.spriteName	= "UI_Button_01_Green";
				spriteButtonIcon.spriteName	= "Icon_Gold01";
				spriteButtonIcon.MakePixelPerfect();
				labelButton.text		= Util.NSL("판매", string.Empty);
				break;
			case eButtonType.Select:
				spriteButton.spriteName	= "UI_Button_01_Green";
				spriteButtonIcon.spriteName	= "UI_Arrow01";
				spriteButtonIcon.MakePixelPerfect();
				labelButton.text		= Util.NSL("선택", string.Empty);
				break;
			case eButtonType.Craft:
				spriteButton.spriteName	= "UI_Button_01_Green";
				spriteButtonIcon.spriteName	= "UI_Craft01";
				spriteButtonIcon.MakePixelPerfect();
				labelButton.text		= Util.NSL("제작", string.Empty);
				break;
			case eButtonType.Change:
				spriteButton.spriteName	= "UI_Button_01_Green";
				spriteButtonIcon.spriteName	= "UI_Change01";
				spriteButtonIcon.MakePixelPerfect();
				labelButton.text		= Util.NSL("교체", string.Empty);
				break;
			case eButtonType.Enchant:
				
				// Only can_up_stat equal to 1 keeps the button sprite; its label shows the next
				// level, e.g. iEnchantLevel 3 gives "+4".
				if( _item.tiItem.can_up_stat == 1 ) // 강화 가능
				{
					if( spriteButton.gameObject.activeSelf == false )				spriteButton.gameObject.SetActive(true);

					spriteButton.spriteName		= "UI_Button_01_Green";
					spriteButtonIcon.spriteName	= "UI_Arrow01";
					spriteButtonIcon.MakePixelPerfect();
					labelButton.text			= string.Format(Util.NSL("+{0}\n강화", string.Empty), _item.iEnchantLevel + 1);
				}
				else
				{
					// 강화 버튼 숨기기
					if( spriteButton.gameObject.activeSelf == true )				spriteButton.gameObject.SetActive(false);
				}

				// Enchant rows hide the dotted line; other button types leave it as it was.
				if(goSpriteDotLine.activeSelf == true )	goSpriteDotLine.SetActive(false );
				break;
			}
			// Runs for every shown button type, after the sprite name may have changed.
			spriteButton.MakePixelPerfect();
		}
	}
}
