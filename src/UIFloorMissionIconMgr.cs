/*
 * Shows one reward in a slot: DP, gold, jewels, a material, an element crystal, a hero, an item or
 * user experience. Each Init overload turns one kind of record (item, item drop, achievement,
 * quest or attendance reward) into the shared triple battleRewardType, battleRewardSubType and
 * battleRewardCount. UpdateContents then hides every content root and activates only the one that
 * matches the type. Later calls adjust the slot that is shown: HideLabel strips the count labels,
 * SetEnable and SetDisable tint the slot, SetClickEvent makes it clickable, and SetAttendanceCheck
 * plays a delayed check-mark animation.
 */
using UnityEngine;

public class UIFloorMissionIconMgr : MonoBehaviour
{
	[HideInInspector] public eBattleRewardType battleRewardType; // 보상 타입 dp, gold, hero 등 (사실 이건 타입이 아니라 Key장)
	/// <summary>
	/// For Element and Material rewards, the stored value is the enum value that the item index
	/// maps to, not the item index itself.
	/// </summary>
	[HideInInspector] public int battleRewardSubType; // item 일 경우 아이템 index, hero일 경우 hero index
	[HideInInspector] public int battleRewardCount; // 아이템일 경우 아이템 갯수, hero일 경우는 필요없고 나머지는 보상양
	
	public GameObject goDP;
	public UILabel labelDP;
	public GameObject goGold;
	public UILabel labelGold;
	public GameObject goJewel;
	public UILabel labelJewel;
	public GameObject goMaterial;
	public UISprite spriteMaterial;
	public UILabel labelMaterial;
	public GameObject goElement;
	public UISprite spriteElement;
	public UILabel labelElement;
	public GameObject goHero;
	public UIHeroIconMgr scriptHeroIconMgr;
	public GameObject goItem;
	public UIItemIconMgr scriptItemIconMgr;
	public GameObject goUserExp;
	public UILabel labelUserExp;
	
	/// <summary>
	/// SetClickEvent sets the target and method name, and OnClick forwards a click only when both
	/// are set.
	/// </summary>
	GameObject _targetObject = null;
	string _targetFunc = null;
	int uniqu_ani_id;
	
	public GameObject goMissionSpriteSlotBG;

    //출석보상
    public GameObject goAttendanceItemsRoot;
    public UISprite spriteCheck;
    public ParticleSystem ui_stat_pop;
    //출석 아이템 이름
    public UILabel labelName;
    public UISprite spriteSlotBG;

	/// <summary>
	/// This arrives as a click message on this object, which needs an enabled collider. Core Init
	/// turns the collider off and SetClickEvent turns it back on.
	/// </summary>
	void OnClick()
	{
		if(_targetObject != null && _targetFunc != null)
		{
			_targetObject.SendMessage(_targetFunc, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public void DisableCollider()
	{
		// This stops the item icon from receiving clicks and leaves the slot's own collider as it
		// is.
		if((scriptItemIconMgr != null) && (scriptItemIconMgr.collider != null))
		{
			scriptItemIconMgr.collider.enabled = false;
		}
	}
	
	public void Init(P3TIItem tiItem, eBattleRewardType BattleRewardType, int drop_count_max)
    {
        // Reward types not listed here fall through without calling Init, so the slot keeps its
        // previous contents.
        switch (BattleRewardType)
        {
            case eBattleRewardType.Element:
                eElement eElementType = Util.GetElementTypeByItemIndex(tiItem.index);
                // An item that maps to no element leaves the slot unchanged instead of falling
                // back to the item display.
                if (eElementType != eElement.NONE)
                {
                    Init(eBattleRewardType.Element, (int)eElementType, drop_count_max, true);
                }
                break;

            case eBattleRewardType.Material:
                eMaterialType eMaterialType = Util.GetMaterialTypeByItemIndex(tiItem.index);
                if (eMaterialType != eMaterialType.NONE)
                {
                    Init(eBattleRewardType.Material, (int)eMaterialType, drop_count_max, true);
                }
                break;

            // All the stone kinds share the generic Item display, keyed by the item's table index.
            case eBattleRewardType.Item:
            case eBattleRewardType.HeroEnchantStone:
            case eBattleRewardType.SoulSummonStone:
            case eBattleRewardType.ItemSummonStone:
            case eBattleRewardType.SummonStone:
            case eBattleRewardType.EtherSummonStone:
                if (tiItem != null)
                {
                    Init(eBattleRewardType.Item, tiItem.index, drop_count_max, true);
                }
                break;
            case eBattleRewardType.Hero:
                if (tiItem != null)
                {
                    Init(eBattleRewardType.Hero, tiItem.index, drop_count_max, true);
                }
                break;
            case eBattleRewardType.Jewel:
                // Currency and experience rewards carry no sub type, so 0 is passed.
                Init(eBattleRewardType.Jewel, 0, drop_count_max, true);
                break;
            case eBattleRewardType.Gold:
                Init(eBattleRewardType.Gold, 0, drop_count_max, true);
                break;
            case eBattleRewardType.UserExp:
                Init(eBattleRewardType.UserExp, 0, drop_count_max, true);
                break;
        }
    }
	
	public void Init(P3TIItemDrop tiItemDrop)
	{
		if(tiItemDrop == null)
			return;
		
		// Drop types other than Item, Hero, Jewel and Gold leave the slot unchanged.
		switch((eDropType)tiItemDrop.type)
		{
			case eDropType.Item:
				// 아이템 index interval
				// 10001 - 30000 // 일반 아이템 20000개 - 일반 아이템
				// 30001 - 39999 // 원소 10000개 - 아이템(원소)
				// 40001 - 49999 // 강화석 10000개 - 아이템(강화석)
				// 50001 - 59999 // 소환석 10000개 - 아이템(소환석)
				// 60001 - 69999 // 재료 10000개 - 아이템(재료)
				// 70001 - 80000 // 조인트 10000개 - 아이템(조인트)
				
				eElement eElementType = Util.GetElementTypeByItemIndex(tiItemDrop.item_index);
				// The element mapping is tried before the material mapping, and only an index that
				// matches neither is shown as a plain item.
				if(eElementType != eElement.NONE)
				{	
					Init(eBattleRewardType.Element, (int)eElementType, tiItemDrop.drop_count_max, true);
				}
				else
				{
					eMaterialType eMaterialType = Util.GetMaterialTypeByItemIndex(tiItemDrop.item_index);
					if(eMaterialType != eMaterialType.NONE)
					{
						Init(eBattleRewardType.Material, (int)eMaterialType, tiItemDrop.drop_count_max, true);
					}
					else
					{
						Init(eBattleRewardType.Item, tiItemDrop.item_index, 1, true); // 드랍 테이블에서 아이템은 1개씩만 나옴 지금은
					}
				}
				break;
			
			case eDropType.Hero:
				Init(eBattleRewardType.Hero, tiItemDrop.item_index, tiItemDrop.drop_count_max, true);
				break;
			
			case eDropType.Jewel:
				// Unlike the other overloads, Jewel and Gold pass the drop row's item_index as the
				// sub type; UpdateContents ignores the sub type for these types.
				Init(eBattleRewardType.Jewel, tiItemDrop.item_index, tiItemDrop.drop_count_max, true);
				break;
			
			case eDropType.Gold:
				Init(eBattleRewardType.Gold, tiItemDrop.item_index, tiItemDrop.drop_count_max, true);
				break;
		}
	}
	
	public void Init(P3TIAchievement tiAchievement)
	{
		if(tiAchievement == null)
			return;
		
		// Only the first positive field in this order is shown: DP, gold, jewel, hero, item,
		// account experience. For example, reward_dp 0, reward_gold 500 and reward_jewel 10 show
		// only 500G.
		if(tiAchievement.reward_dp > 0)
		{
			Init(eBattleRewardType.DP, 0, tiAchievement.reward_dp, true);
		}
		else if(tiAchievement.reward_gold > 0)
		{
			Init(eBattleRewardType.Gold, 0, tiAchievement.reward_gold, true);
		}
		else if(tiAchievement.reward_jewel > 0)
		{
			Init(eBattleRewardType.Jewel, 0, tiAchievement.reward_jewel, true);
		}
		else if(tiAchievement.reward_hero > 0)
		{
			// A hero reward always counts as one.
			Init(eBattleRewardType.Hero, tiAchievement.reward_hero, 1, true);
		}
		else if(tiAchievement.reward_item > 0)
		{
			eElement eElementType = Util.GetElementTypeByItemIndex(tiAchievement.reward_item);
			if(eElementType != eElement.NONE)
			{	
				Init(eBattleRewardType.Element, (int)eElementType, tiAchievement.reward_item_count, true);
				// These returns stop the generic Item call below from overwriting the element or
				// material display.
				return;
			}
			
			eMaterialType eMaterialType = Util.GetMaterialTypeByItemIndex(tiAchievement.reward_item);
			if(eMaterialType != eMaterialType.NONE)
			{
				Init(eBattleRewardType.Material, (int)eMaterialType, tiAchievement.reward_item_count, true);
				return;
			}
			
			Init(eBattleRewardType.Item, tiAchievement.reward_item, tiAchievement.reward_item_count, true);
		}
		else if(tiAchievement.reward_account_exp > 0) // 유저 경험치
		{
			Init(eBattleRewardType.UserExp, 0, tiAchievement.reward_account_exp, true);
		}
	}
	
	public void Init(P3TIQuest tiQuest)
	{
		if(tiQuest == null)
			return;
		
		// This uses the same priority order as the achievement overload, with reward_user_exp
		// checked last.
		if(tiQuest.reward_dp > 0)
		{
			Init(eBattleRewardType.DP, 0, tiQuest.reward_dp, true);
		}
		else if(tiQuest.reward_gold > 0)
		{
			Init(eBattleRewardType.Gold, 0, tiQuest.reward_gold, true);
		}
		else if(tiQuest.reward_jewel > 0)
		{
			Init(eBattleRewardType.Jewel, 0, tiQuest.reward_jewel, true);
		}
		else if(tiQuest.reward_hero_id > 0)
		{
			Init(eBattleRewardType.Hero, tiQuest.reward_hero_id, 1, true);
		}
		else if(tiQuest.reward_item_index > 0)
		{
			eElement eElementType = Util.GetElementTypeByItemIndex(tiQuest.reward_item_index);
			if(eElementType != eElement.NONE)
			{	
				Init(eBattleRewardType.Element, (int)eElementType, tiQuest.reward_item_count, true);
				return;
			}
			
			eMaterialType eMaterialType = Util.GetMaterialTypeByItemIndex(tiQuest.reward_item_index);
			
			if(eMaterialType != eMaterialType.NONE)
			{
				Init(eBattleRewardType.Material, (int)eMaterialType, tiQuest.reward_item_count, true);
				return;
			}
			
			Init(eBattleRewardType.Item, tiQuest.reward_item_index, tiQuest.reward_item_count, true);

            // These adjustments must come after Init, because UpdateContents may create
            // scriptItemIconMgr and writes the count into labelItemOpt; disabling that label hides
            // the count.
            scriptItemIconMgr.labelItemOpt.enabled = false;

			// 아이템 아이콘 크기 넘 크다하여 0.8 배로 줄임
			
            goItem.transform.localPosition = new Vector3(0f, 6f, 0f);
			goItem.transform.localScale = new Vector3(0.8f, 0.8f, 1.0f);
			
            scriptItemIconMgr.spriteItemGrade.transform.localPosition = new Vector3(-20f, 20f, 0f);
		}
		else if(tiQuest.reward_user_exp > 0) // 유저 경험치
		{
			Init(eBattleRewardType.UserExp, 0, tiQuest.reward_user_exp, true);
		}
	}

    public void Init(AttendanceDayMgr.eAttendanceReward attendanceReward, string strItemName)
    {
        // The fields are set directly instead of through core Init, so the slot's collider is not
        // disabled on this path.
        battleRewardType = attendanceReward.reward_type;
        battleRewardSubType = attendanceReward.sub_type;
        battleRewardCount = attendanceReward.count;
		
		// The attendance root is switched on while the contents are rebuilt and switched off again
		// before returning.
		if (false == goAttendanceItemsRoot.activeSelf)
			goAttendanceItemsRoot.SetActive(true);
		
        HideContents();
        UpdateContents();
		
		// labelName goes through Unity's object truth test, so a missing or destroyed label skips
		// the renaming.
		if (labelName && strItemName != string.Empty)
        {
            labelName.text = strItemName;

            //아이템 문제로 조정
            if (battleRewardType == eBattleRewardType.Item)
            {
                if (scriptItemIconMgr != null)
                {
                    // For a named Item slot, the count label is moved right and set to size 27,
                    // replacing the size 30 that UpdateContents sets.
                    scriptItemIconMgr.labelItemOpt.fontSize = 27;
                    scriptItemIconMgr.labelItemOpt.alignment = NGUIText.Alignment.Left;
                    scriptItemIconMgr.labelItemOpt.effectDistance = new Vector2(1.3f, 1.3f);
                    scriptItemIconMgr.labelItemOpt.transform.localPosition = new Vector3(40f, -20, 0);
                    scriptItemIconMgr.spriteItemGrade.transform.localPosition = new Vector3(-25f, 15f, 0);
                }
            }
        }

		if (goAttendanceItemsRoot.activeSelf)
			goAttendanceItemsRoot.SetActive(false);
		
        // This runs whether or not a name was given, so this overload always ends with the count
        // label hidden.
        HideLabel();
    }

	public void Init(eBattleRewardType battleRewardType, int iSubType, int iCount, bool bForceUpdate = false)
	{
		this.battleRewardType = battleRewardType;
		this.battleRewardSubType = iSubType;
		this.battleRewardCount = iCount;
		
		HideContents();
		
		// With bForceUpdate false, every content root stays hidden until UpdateContents is called.
		if(bForceUpdate == true)
			UpdateContents();
		
		// The slot stays unclickable until SetClickEvent supplies a target.
		if(collider != null)
		{
			collider.enabled = false;
		}
	}

    //스코어 어택에서 출석보상에 사용
    public void Init(AttendanceDayMgr.eAttendanceReward attendanceReward, int iAttendanceDay, string strItemName)
    {
        // Unlike the two-argument attendance Init, the root stays active here, and HideLabel runs
        // only when there is no label or no name.
        battleRewardType = attendanceReward.reward_type;
        battleRewardSubType = attendanceReward.sub_type;
        battleRewardCount = attendanceReward.count;
	
		if (false == goAttendanceItemsRoot.activeSelf)
			goAttendanceItemsRoot.SetActive(true);
				
		HideContents();
		UpdateContents();
		
		if (labelName && strItemName != string.Empty)
        {
            labelName.text = strItemName;
			
			// 아이템이라면 텍스트 위치 변경
			if (battleRewardType == eBattleRewardType.Item)
			{
				if (scriptItemIconMgr != null)
				{	
					scriptItemIconMgr.labelItemOpt.fontSize = 27;
					scriptItemIconMgr.labelItemOpt.alignment = NGUIText.Alignment.Left;
					scriptItemIconMgr.labelItemOpt.effectDistance = new Vector2 (1.3f, 1.3f);
					scriptItemIconMgr.labelItemOpt.transform.localPosition = new Vector3 (40, -20, 0);
					scriptItemIconMgr.spriteItemGrade.transform.localPosition = new Vector3 (-25f, 15f, 0);
				}
			}
		}
        // 이름없으면 비활성
        else
        {
            HideLabel();
        }
	}

    /// <summary>
    /// Hides all roots first, then activates the single root chosen by battleRewardType and fills
    /// it from the sub type and count.
    /// </summary>
    public void UpdateContents()
	{
		// 먼저 끄고
		HideContents();
		
		// 메인 UI 중에 하나만 켜줌
		switch(battleRewardType)
		{
			case eBattleRewardType.DP:
				
				if(goDP.activeSelf == false)
				{
					goDP.SetActive(true);
				}
				labelDP.text = string.Format("{0}", battleRewardCount);
				break;
				
			case eBattleRewardType.Gold:
				
				if(goGold.activeSelf == false)
				{
					goGold.SetActive(true);
				}
				// Gold gets a G suffix, e.g. 500 becomes 500G, while DP, jewels and user
				// experience show the bare number.
				labelGold.text = string.Format("{0}G", battleRewardCount);
				break;
				
			case eBattleRewardType.Jewel:
				
				if(goJewel != null)
				{
					if(goJewel.activeSelf == false)
					{
						goJewel.SetActive(true);
					}
					labelJewel.text = string.Format("{0}", battleRewardCount);
				}
				break;
				
			case eBattleRewardType.Material:
				
				if(goMaterial.activeSelf == false)
				{
					goMaterial.SetActive(true);
				}
				
				string strMaterialTypeBySprite = Util.GetMaterialTypeBySpriteName((eMaterialType)battleRewardSubType);
				spriteMaterial.spriteName = strMaterialTypeBySprite;
				// A count of 1 or less shows no label; e.g. 3 shows x3 and 1 shows nothing.
				if(battleRewardCount > 1)
				{
					labelMaterial.text = string.Format("x{0}", battleRewardCount);
				}
				else
				{
					labelMaterial.text = string.Empty;
				}
				
				spriteMaterial.MakePixelPerfect();
				break;
			
			case eBattleRewardType.Element:
				
				if(goElement.activeSelf == false)
				{
					goElement.SetActive(true);
				}
				spriteElement.spriteName = P3String.GetElementCrystalIconFileName((eElement)battleRewardSubType);
				if(battleRewardCount > 1)
				{
					labelElement.text = string.Format("x{0}", battleRewardCount);
				}
				else
				{
					labelElement.text = string.Empty;
				}
				break;
				
			case eBattleRewardType.Hero:
				
				if(goHero.activeSelf == false)
				{
					goHero.SetActive(true);
				}
				
				// The hero icon is created from a prefab on first use and reused by later calls,
				// and a DragEventSender is added if the prefab lacks one.
				if(scriptHeroIconMgr == null)
				{
					GameObject goHeroIcon = Util.AddPrefabsObject("UI/prefHeroIcon", goHero.transform);
					scriptHeroIconMgr = goHeroIcon.GetComponent<UIHeroIconMgr>();
					
					if(goHeroIcon.GetComponent<DragEventSender>() == null)
					{
						goHeroIcon.AddComponent<DragEventSender>();
					}
				}
				
				P3Character tiHero = new P3Character();
				tiHero.SetNewInfo(battleRewardSubType);
		
				scriptHeroIconMgr.Init(tiHero, false);
				break;
				
			case eBattleRewardType.Item:
				
				if(goItem != null)
				{
					if(goItem.activeSelf == false)
					{
						goItem.SetActive(true);
					}
					
					if(scriptItemIconMgr == null)
					{
						GameObject goItemIcon = Util.AddPrefabsObject("UI/prefItemIcon", goItem.transform);
						scriptItemIconMgr = goItemIcon.GetComponent<UIItemIconMgr>();
						
						if(scriptItemIconMgr.GetComponent<DragEventSender>() == null)
						{
							scriptItemIconMgr.gameObject.AddComponent<DragEventSender>();
						}
					}
					
					scriptItemIconMgr.Init(eEquipSlotType._None, battleRewardSubType, null);
					scriptItemIconMgr.spriteBG.enabled = false;
					
					// A count of 0 or less leaves labelItemOpt as the item icon's own Init set it.
					if(battleRewardCount > 0)
					{
						scriptItemIconMgr.labelItemOpt.text = string.Format("x{0}", battleRewardCount);
						scriptItemIconMgr.labelItemOpt.fontSize = 30;
					}
				}
				break;

            // 원래 유저 경험치 영역이 사용안하던거같음 찾아볼수가 없고 출석보상에서 사용해서 추가함
            case eBattleRewardType.UserExp:

                if (goUserExp != null)
                {
                    if (goUserExp.activeSelf == false)
                    {
                        goUserExp.SetActive(true);
                    }
                    labelUserExp.text = string.Format("{0}", battleRewardCount);
                }
                break;
			
			default:
				// Types with no display here only write a log line and leave every root hidden.
				Debug.Log("@@@ UIBattleRewardListObjMgr.battleRewardType : " + battleRewardType);
				break;
		}
	}
	
	void HideContents()
	{
		// Only some roots are null-checked, so goGold, goMaterial, goElement and goHero must
		// always be assigned.
		if(goDP != null && goDP.activeSelf == true)
		{
			goDP.SetActive(false);
		}
		
		if(goGold.activeSelf == true)
		{
			goGold.SetActive(false);
		}
		
		if(goJewel != null && goJewel.activeSelf == true)
		{
			goJewel.SetActive(false);
		}
		
		if(goMaterial.activeSelf == true)
		{
			goMaterial.SetActive(false);
		}
		
		if(goElement.activeSelf == true)
		{
			goElement.SetActive(false);
		}
		
		if(goHero.activeSelf == true)
		{
			goHero.SetActive(false);
		}
		
		if(goItem != null && goItem.activeSelf == true)
		{
			goItem.SetActive(false);
		}

        if (goUserExp != null && goUserExp.activeSelf == true)
        {
            goUserExp.SetActive(false);
        }
	}

    void HideLabel()
    {
        // The slot background is hidden whatever the reward type.
        if (spriteSlotBG)
            spriteSlotBG.gameObject.SetActive(false);

        switch (battleRewardType)
        {
            case eBattleRewardType.DP:
                labelDP.enabled = false;
                break;

            case eBattleRewardType.Gold:
                labelGold.enabled = false;
                break;

            case eBattleRewardType.Jewel:
                labelJewel.enabled = false;
                break;

            case eBattleRewardType.Material:
                labelMaterial.enabled = false;
                break;

            case eBattleRewardType.Element:
                labelElement.enabled = false;
                break;

            // Hero icons have no count label to hide.
            case eBattleRewardType.Hero:
                break;

            case eBattleRewardType.Item:
                if (goItem != null)
                {
                    // This needs scriptItemIconMgr and its item to be set, which UpdateContents
                    // does when it shows an Item.
                    var eTmpType = (int)scriptItemIconMgr.item.tiItem.item_type;
                    bool isUsePopUpName = false;
                    // Item types outside these five are raised to y=15, and the five listed types
                    // sit at y=6.
                    if (eTmpType != (int)eItemType.Catalyzer &&
                        eTmpType != (int)eItemType.EvolveItem &&
                        eTmpType != (int)eItemType.EvolveJointItem &&
                        eTmpType != (int)eItemType.MagicStone &&
                        eTmpType != (int)eItemType.E_SummonRoll)
                    {
                        isUsePopUpName = true;
                    }
                    scriptItemIconMgr.labelItemOpt.enabled = false;
                    if (isUsePopUpName)
                    {
                        goItem.transform.localPosition = new Vector3(0, 15, 0);
                    }
                    else
                    {
                        goItem.transform.localPosition = new Vector3(0f, 6f, 0f);
                    }

                    goItem.transform.localScale = new Vector3(0.8f, 0.8f, 1.0f);
                    scriptItemIconMgr.spriteItemGrade.transform.localPosition = new Vector3(-20f, 20f, 0f);
                }
                break;

            case eBattleRewardType.UserExp:

                labelUserExp.enabled = false;
                break;

            default:
                Debug.Log("HideLabel() UIBattleRewardListObjMgr.battleRewardType : " + battleRewardType);
                break;
        }
    }

    //////////////////////////////////////////////////////////////////////////////////////////////////////////
	// 스코어 어택 미션 이미지에서만 사용
	public void SetEnable()
	{
        // Restores the colour of every child sprite and label; the child named SpriteSlotBG also
        // gets the green slot sprite and depth -19.
        UISprite[] aObjSprite = this.gameObject.GetComponentsInChildren<UISprite>();
        foreach (UISprite obj in aObjSprite)
        {
            if (obj.name.Equals("SpriteSlotBG"))
            {
                obj.color = Color.white;
                obj.spriteName = "UI_SlotGreen";
                obj.depth = -19;
            }
            else
            {
                obj.color = Color.white;
            }
        }

        UILabel[] aObjLabel = this.gameObject.GetComponentsInChildren<UILabel>();
        foreach (UILabel obj in aObjLabel)
        {
            obj.color = Color.white;			// 회색 -> 흰색
        }
        
		// 히어로라면 따로 처리
		if(this.battleRewardType == eBattleRewardType.Hero)
		{
			// Hero cards are restored by re-enabling their frame and background sprites, not by
			// colour alone.
			UIHeroCard01Mgr scriptHeroCard01Mgr = this.gameObject.GetComponentInChildren<UIHeroCard01Mgr>();
			if(scriptHeroCard01Mgr != null)
			{
				scriptHeroCard01Mgr.spriteFrame.enabled = true;// 흑백 -> 컬러
				scriptHeroCard01Mgr.spriteBG.enabled = true;
			}
		}
	}

    public void SetDisable()
    {
        // Mirrors SetEnable: children are tinted gray, SpriteSlotBG switches to the transparent
        // slot sprite at depth 90, and the hero card's frame and background are turned off.
        UISprite[] aObjSprite = this.gameObject.GetComponentsInChildren<UISprite>();
        foreach (UISprite obj in aObjSprite)
        {
            if (obj.name.Equals("SpriteSlotBG"))
            {
                obj.color = Color.white;
                obj.spriteName = "UI_SlotTransparent";
                obj.depth = 90;
            }
            else
            {
                obj.color = Color.gray;
            }
        }

        UILabel[] aObjLabel = this.gameObject.GetComponentsInChildren<UILabel>();
        foreach (UILabel obj in aObjLabel)
        {
            obj.color = Color.gray;			// 흰색 -> 회색
        }
        
		// 히어로라면 따로 처리
		if(this.battleRewardType == eBattleRewardType.Hero)
		{
			UIHeroCard01Mgr scriptHeroCard01Mgr = this.gameObject.GetComponentInChildren<UIHeroCard01Mgr>();
			if(scriptHeroCard01Mgr != null)
			{
				scriptHeroCard01Mgr.spriteFrame.enabled = false;// 컬러 -> 흑백
				scriptHeroCard01Mgr.spriteBG.enabled = false;
			}
		}
	}
	
	public void SetClickEvent(GameObject targetObject, string targetFunc)
	{
		this._targetObject = targetObject;
		this._targetFunc = targetFunc;
		
		// If the target or the name is missing, the collider is left as it was, which after core
		// Init means off.
		if(_targetObject != null && _targetFunc != null)
        {
            collider.enabled = true;
        }
	}
	
	public void SetAttendanceCheck(bool is_disable, bool is_checked)
	{
		// The check sprite's visibility follows is_checked alone. The animation depends on whether
		// is_disable and is_checked differ: false and true animate, while true and true do not.
		spriteCheck.enabled = is_checked;

		//보상을 처음 수령했으면 이펙트 재생
		if(is_disable != is_checked)
		{
			// The check starts at zero scale. CheckedAnimationStart runs 0.5 s later, and its
			// tween adds another 0.5 s delay, so the mark grows from 1.0 s to 1.5 s after this
			// call.
			spriteCheck.transform.localScale = Vector3.zero;
			// The method is invoked by name, so renaming CheckedAnimationStart silently stops the
			// animation.
			Invoke("CheckedAnimationStart", 0.5f);
		}
		//이미 체크되어있으면 체크 이펙트 꺼준다
		else
		{
			if(ui_stat_pop != null && ui_stat_pop.gameObject.activeSelf)
			{
				ui_stat_pop.gameObject.SetActive(false);
			}
		}
	}

	private void CheckedAnimationStart()
	{
		//파티클 재생
		if(ui_stat_pop != null)
		{
			ui_stat_pop.gameObject.SetActive(true);
		}
		
		CheckedAnimation2();
	}

	private void CheckedAnimation2()
	{
			//스프라이트 트윈
			LeanTween.scale(spriteCheck.gameObject, Vector3.one, 0.5f).setDelay(0.5f);
	}
	public void AlphaSlotDisable(float value)
	{
	}
	public void CancelAnimation()
	{
		// Cancels the check-mark scale tween and the tween on this object identified by
		// uniqu_ani_id.
		LeanTween.cancel(spriteCheck.gameObject);
		LeanTween.cancel(gameObject, uniqu_ani_id);
	}
}
