/*
 * Fills a system-message popup that announces a finished quest, achievement, floor collection
 * mission or event-floor collection mission, or a hero reaching max level, and shows what it
 * grants. Awake hides all six reward widgets and the letterbox label once. Each Init overload then
 * sets the icon, headline and subtitle, and turns on one widget per reward the source grants. It
 * lays the shown widgets out in a centered row and binds the buttons to a target object and method
 * name. The four stored source fields record which record the popup was built from; the methods
 * here only write them.
 */
using UnityEngine;

public class SystemMsgQuestRewardMgr : MonoBehaviour
{
	/// <summary>
	/// Icon, headline and subtitle used by every Init overload; each overload overwrites all three.
	/// </summary>
	public UISprite spriteQuestTypeIcon;
	public UILabel labelMessage;
	public UILabel labelQuestName;
	
	/// <summary>
	/// Parent of the reward widgets; Init moves it sideways so that the row of shown rewards is
	/// centered on it.
	/// </summary>
	public GameObject goQuestRewardRoot;
	
	/// <summary>
	/// Each reward kind has a container GameObject that Init switches on and a label for its amount
	/// or name; the hero and item containers also carry an icon manager.
	/// </summary>
	public GameObject goQuestRewardGold;
	public UILabel labelQuestRewardGold;
	public GameObject goQuestRewardUserExp;
	public UILabel labelQuestRewardUserExp;
	public GameObject goQuestRewardHero;
	/// <summary>
	/// If left unassigned, the first hero reward instantiates UI/prefHeroIcon under
	/// goQuestRewardHero and keeps its UIHeroIconMgr, so later Init calls on this instance reuse
	/// it.
	/// </summary>
	public UIHeroIconMgr scriptQuestRewardHeroIconMgr;
	public UILabel labelQuestRewardHeroCount;
	public GameObject goQuestRewardItem;
	public UIItemIconMgr scriptItemIconMgr;
	public UILabel labelRewardItem;
	public GameObject goQuestRewardJewel;
	public UILabel labelRewardJewel;
	public GameObject goQuestRewardDP;
	public UILabel labelRewardDP;

	/// <summary>
	/// Optional; Init binds them only when they are assigned, and the max-level hero overload hides
	/// Cancel instead of binding it.
	/// </summary>
	public GameObject goButtonOk;
	public GameObject goButtonCancel;
	public UILabel labelButtonOk;
	
	/// <summary>
	/// Hidden in Awake and shown only by the max-level hero overload.
	/// </summary>
	public UILabel labelLetterBoxMessage;
	
	/// <summary>
	/// Which source the popup was built from; each overload stores its own argument and nulls some
	/// of the others.
	/// </summary>
	P3Quest _quest = null;
	P3Achievement _achievement = null;
	P3FloorClearMission _floorClearMission = null;
	P3EventFloorClearMission _eventFloorClearMission = null;

	/// <summary>
	/// Starts with every reward widget hidden, so only the widgets an Init call switches on are
	/// visible.
	/// </summary>
	void Awake()
	{
		goQuestRewardGold.SetActive( false );
		goQuestRewardHero.SetActive( false );
		goQuestRewardUserExp.SetActive( false );
		goQuestRewardItem.SetActive( false );
		goQuestRewardJewel.SetActive( false );
		goQuestRewardDP.SetActive( false );

		labelLetterBoxMessage.gameObject.SetActive( false );
	}

	/// <summary>
	/// Quest overload: the headline joins the quest type name with a localized suffix. Each reward
	/// field in the quest's table row that is above zero shows its widget, in the order gold,
	/// jewel, DP, hero, user exp, item.
	/// </summary>
	public void Init( P3Quest quest, GameObject targetObject, string targetFuncOk, string targetFuncCancel )
	{
		_quest = quest;
		_achievement = null;
		_floorClearMission = null;

		spriteQuestTypeIcon.spriteName = P3String.GetQuestTypeIconFileName( _quest.tiQuest.questType );
		labelMessage.text = string.Format( "{0} {1}!", P3String.GetQuestTypeName( _quest.tiQuest.questType ), Util.NSL( "완료" ) );
		labelQuestName.text = _quest.tiQuest.NSL_name();

		// Slots are filled from index 1 because the count is incremented before storing, so index
		// 0 stays empty; with six reward kinds, at most slots 1 to 6 are used.
		GameObject[] goRewards = new GameObject[ 8 ];
		int nRewardCount = 0;

		if( _quest.tiQuest.reward_gold > 0 )
		{
			goQuestRewardGold.SetActive( true );
			// For example, a reward_gold of 500 reads "500G".
			labelQuestRewardGold.text = string.Format( "{0}G", _quest.tiQuest.reward_gold );
			nRewardCount++;
			goRewards[ nRewardCount ] = goQuestRewardGold;
		}

		if( _quest.tiQuest.reward_jewel > 0 )
		{
			goQuestRewardJewel.SetActive( true );
			labelRewardJewel.text = string.Format( "x{0}", _quest.tiQuest.reward_jewel );
			nRewardCount++;
			goRewards[ nRewardCount ] = goQuestRewardJewel;
		}

		if( _quest.tiQuest.reward_dp > 0 )
		{
			goQuestRewardDP.SetActive( true );
			labelRewardDP.text = string.Format( "+{0}", _quest.tiQuest.reward_dp );
			nRewardCount++;
			goRewards[ nRewardCount ] = goQuestRewardDP;
		}

		if( _quest.tiQuest.reward_hero_id > 0 )
		{
			goQuestRewardHero.SetActive( true );
			// A temporary character is built from the reward hero id only to drive the hero icon
			// and the name label.
			P3Character character = new P3Character();
			character.SetNewInfo( _quest.tiQuest.reward_hero_id, true, false );
			if( scriptQuestRewardHeroIconMgr == null )
			{
				scriptQuestRewardHeroIconMgr = Util.AddPrefabsObject( "UI/prefHeroIcon", goQuestRewardHero.transform ).GetComponent<UIHeroIconMgr>();
			}
			scriptQuestRewardHeroIconMgr.Init( character, false, null, null, false, false, false, true, false );
			// The count suffix appears only when more than one copy is granted; a count of 3 reads
			// "<name> x3", while a count of 1 shows the name alone.
			if( _quest.tiQuest.reward_hero_count > 1 )
			{
				labelQuestRewardHeroCount.text = string.Format( "{0} x{1}", P3String.GetCharacterFullNameWithoutLevel( character ), _quest.tiQuest.reward_hero_count );
			}
			else
			{
				labelQuestRewardHeroCount.text = P3String.GetCharacterFullNameWithoutLevel( character );
			}
			character = null;
			nRewardCount++;
			goRewards[ nRewardCount ] = goQuestRewardHero;
		}

		if( _quest.tiQuest.reward_user_exp > 0 )
		{
			goQuestRewardUserExp.SetActive( true );
			labelQuestRewardUserExp.text = string.Format( "{0}", _quest.tiQuest.reward_user_exp );
			nRewardCount++;
			goRewards[ nRewardCount ] = goQuestRewardUserExp;
		}

		if( _quest.tiQuest.reward_item_index > 0 )
		{
			goQuestRewardItem.SetActive( true );
			// The item is set from the reward index and count; stackable items get an "xN" suffix
			// with the reward count, and other items show only their full name.
			P3Item item = new P3Item();
			item.Set( _quest.tiQuest.reward_item_index, 0, _quest.tiQuest.reward_item_count );
			scriptItemIconMgr.Init( eEquipSlotType._None, item, null, null );
			if( P3Item.IsStackableItem( item ) == false )
			{
				labelRewardItem.text = P3String.GetItemNameFull( item );
			}
			else
			{
				labelRewardItem.text = string.Format( "{0} x{1}", P3String.GetItemNameFull( item ), _quest.tiQuest.reward_item_count );
			}
			nRewardCount++;
			goRewards[ nRewardCount ] = goQuestRewardItem;
		}

		// Places the shown widgets left to right, 160 units apart, then offsets the root by -80
		// for each widget after the first so the row is centered. With three rewards they sit at
		// 0, 160 and 320, the root moves to -160, and they end up at -160, 0 and 160.
		for( int n = 1; n <= nRewardCount; n++ )
		{
			goRewards[ n ].transform.localPosition = new Vector3( ( n - 1 ) * 160, 0, 0 );
		}
		goQuestRewardRoot.transform.localPosition = new Vector3( 80 * ( 1 - nRewardCount ), 0, 0 );

		// Each button's ButtonControl receives the target object and the method name to call when
		// it is pressed.
		if( goButtonOk != null )
		{
			goButtonOk.GetComponent<ButtonControl>().SetButtonInfo( targetObject, targetFuncOk );
		}

		if( goButtonCancel != null )
		{
			goButtonCancel.GetComponent<ButtonControl>().SetButtonInfo( targetObject, targetFuncCancel );
		}
	}

	/// <summary>
	/// Achievement overload: same steps as the quest overload, but reading the achievement's table
	/// row. The hero reward never gets a count suffix, and exp comes from reward_account_exp.
	/// </summary>
	public void Init( P3Achievement achievement, GameObject targetObject, string targetFuncOk, string targetFuncCancel )
	{
		_quest = null;
		_achievement = achievement;
		_floorClearMission = null;

		spriteQuestTypeIcon.spriteName = P3String.GetAchievementIconFileName();
		labelMessage.text = Util.NSL( "업적 완료" );
		labelQuestName.text = _achievement.tiAchievement.NSL_name();
		
		GameObject[] goRewards = new GameObject[ 8 ];
		int nRewardCount = 0;

		if( _achievement.tiAchievement.reward_gold > 0 )
		{
			goQuestRewardGold.SetActive( true );
			labelQuestRewardGold.text = string.Format( "{0}G", _achievement.tiAchievement.reward_gold );
			nRewardCount++;
			goRewards[ nRewardCount ] = goQuestRewardGold;
		}
		
		if( _achievement.tiAchievement.reward_jewel > 0 )
		{
			goQuestRewardJewel.SetActive( true );
			labelRewardJewel.text = string.Format( "x{0}", _achievement.tiAchievement.reward_jewel );
			nRewardCount++;
			goRewards[ nRewardCount ] = goQuestRewardJewel;
		}

		if( _achievement.tiAchievement.reward_dp > 0 )
		{
			goQuestRewardDP.SetActive( true );
			labelRewardDP.text = string.Format( "+{0}", _achievement.tiAchievement.reward_dp );
			nRewardCount++;
			goRewards[ nRewardCount ] = goQuestRewardDP;
		}
		
		if( _achievement.tiAchievement.reward_hero > 0 )
		{
			goQuestRewardHero.SetActive( true );
			P3Character character = new P3Character();
			character.SetNewInfo( _achievement.tiAchievement.reward_hero, true, false );
			if( scriptQuestRewardHeroIconMgr == null )
			{
				scriptQuestRewardHeroIconMgr = Util.AddPrefabsObject( "UI/prefHeroIcon", goQuestRewardHero.transform ).GetComponent<UIHeroIconMgr>();
			}
			scriptQuestRewardHeroIconMgr.Init( character, false, null, null, false, false, false, true, false );
			labelQuestRewardHeroCount.text = P3String.GetCharacterFullNameWithoutLevel( character );
			character = null;
			nRewardCount++;
			goRewards[ nRewardCount ] = goQuestRewardHero;
		}
		
		if( _achievement.tiAchievement.reward_account_exp > 0 )
		{
			goQuestRewardUserExp.SetActive( true );
			labelQuestRewardUserExp.text = string.Format( "{0}", _achievement.tiAchievement.reward_account_exp );
			nRewardCount++;
			goRewards[ nRewardCount ] = goQuestRewardUserExp;
		}
		
		if( _achievement.tiAchievement.reward_item > 0 )
		{
			goQuestRewardItem.SetActive( true );
			P3Item item = new P3Item();
			item.Set( _achievement.tiAchievement.reward_item, 0, _achievement.tiAchievement.reward_item_count );
			scriptItemIconMgr.Init( eEquipSlotType._None, item, null, null );
			if( P3Item.IsStackableItem( item ) == false )
			{
				labelRewardItem.text = P3String.GetItemNameFull( item );
			}
			else
			{
				labelRewardItem.text = string.Format( "{0} x{1}", P3String.GetItemNameFull( item ), _achievement.tiAchievement.reward_item_count );
			}
			nRewardCount++;
			goRewards[ nRewardCount ] = goQuestRewardItem;
		}

		for( int n = 1; n <= nRewardCount; n++ )
		{
			goRewards[ n ].transform.localPosition = new Vector3( ( n - 1 ) * 160, 0, 0 );
		}
		goQuestRewardRoot.transform.localPosition = new Vector3( 80 * ( 1 - nRewardCount ), 0, 0 );

		if( goButtonOk != null )
		{
			goButtonOk.GetComponent<ButtonControl>().SetButtonInfo( targetObject, targetFuncOk );
		}

		if( goButtonCancel != null )
		{
			goButtonCancel.GetComponent<ButtonControl>().SetButtonInfo( targetObject, targetFuncCancel );
		}
	}
	
	/// <summary>
	/// Event-mission overload: the icon is a fixed star sprite resized to its native size. The text
	/// depends on the global event type. At most one reward widget is shown, chosen by the
	/// mission's reward type.
	/// </summary>
	public void Init( P3EventFloorClearMission floorClearMission, GameObject targetObject, string targetFuncOk, string targetFuncCancel )
	{
		_quest = null;
		_achievement = null;
		_eventFloorClearMission = floorClearMission;

		spriteQuestTypeIcon.spriteName = "UI_Star00";
		spriteQuestTypeIcon.MakePixelPerfect();
		
		// kScrollEvent, kAttendance and kSummer share the same floor wording, and
		// kTimeAttackdungeon has its own; any other event type leaves both labels with their
		// previous text.
		switch(P3GlobalDatas._EventType)
		{
			case dralelor.eEventType.kTimeAttackdungeon:
			{
				labelMessage.text = string.Format( Util.NSL( "이벤트 던전{0} 수집 미션 완료!" ), _eventFloorClearMission.iEventIndex );
				labelQuestName.text = string.Format( Util.NSL( "이벤트 던전 {0}의 모든 보물을 수집했습니다." ), _eventFloorClearMission.iEventIndex );				
			}break;
			
			case dralelor.eEventType.kScrollEvent:
			{
				labelMessage.text = string.Format( Util.NSL( "이벤트 던전 {0}층 수집 미션 완료!" ), _eventFloorClearMission.iEventIndex );
				labelQuestName.text = string.Format( Util.NSL( "이벤트 던전 {0}층의 모든 보물을 수집했습니다." ), _eventFloorClearMission.iEventIndex );			
			}break;

			case dralelor.eEventType.kAttendance:
			{
				labelMessage.text = string.Format( Util.NSL( "이벤트 던전 {0}층 수집 미션 완료!" ), _eventFloorClearMission.iEventIndex );
				labelQuestName.text = string.Format( Util.NSL( "이벤트 던전 {0}층의 모든 보물을 수집했습니다." ), _eventFloorClearMission.iEventIndex );				
			}break;

			case dralelor.eEventType.kSummer:
			{
				labelMessage.text = string.Format( Util.NSL( "이벤트 던전 {0}층 수집 미션 완료!" ), _eventFloorClearMission.iEventIndex );
				labelQuestName.text = string.Format( Util.NSL( "이벤트 던전 {0}층의 모든 보물을 수집했습니다." ), _eventFloorClearMission.iEventIndex );				
			}break;
		}

		GameObject[] goRewards = new GameObject[ 8 ];
		int nRewardCount = 0;
		
		// Element, Material and any type not listed show nothing, so nRewardCount stays 0 and the
		// root is placed at x = 80.
		switch(_eventFloorClearMission.RewardType)
		{
		case eBattleRewardType.Element:
			break;
		case eBattleRewardType.Material:
			break;
		case eBattleRewardType.SummonStone:
		case eBattleRewardType.Item:
		case eBattleRewardType.HeroEnchantStone:
		case eBattleRewardType.EtherSummonStone:
		case eBattleRewardType.ItemSummonStone:
			{
				goQuestRewardItem.SetActive(true);
				P3Item item = new P3Item();
				// The item is built with count 0; the count shown for stackable items comes from
				// RewardCount instead.
				item.Set(_eventFloorClearMission.tiItem_Reward.index, 0, 0);
				scriptItemIconMgr.Init(eEquipSlotType._None, item, null, null);
				if(P3Item.IsStackableItem(item) == false)
				{
					labelRewardItem.text = P3String.GetItemNameFull(item);
				}
				else 
				{
					labelRewardItem.text = string.Format("{0} x{1}", P3String.GetItemNameFull(item), _eventFloorClearMission.RewardCount);
				}
				nRewardCount++;
				goRewards[nRewardCount] = goQuestRewardItem;
				break;
				
			}

		case eBattleRewardType.Hero:
			{
				goQuestRewardHero.SetActive(true); 
				P3Character character = new P3Character();
				character.SetNewInfo(_eventFloorClearMission.tiItem_Reward.index, true, false);
				if(scriptQuestRewardHeroIconMgr == null)
				{
					scriptQuestRewardHeroIconMgr = Util.AddPrefabsObject("UI/prefHeroIcon", goQuestRewardHero.transform).GetComponent<UIHeroIconMgr>();
				}
				scriptQuestRewardHeroIconMgr.Init(character, false, null, null, false, false, false, true, false);
				labelQuestRewardHeroCount.text = P3String.GetCharacterFullNameWithoutLevel(character); 
				character = null; 
				nRewardCount++;
				goRewards[nRewardCount] = goQuestRewardHero;
				}
				break;

		case eBattleRewardType.Jewel:		
			{
				goQuestRewardJewel.SetActive(true);
				labelRewardJewel.text = string.Format("x{0}", _eventFloorClearMission.RewardCount);
				nRewardCount++;
				goRewards[nRewardCount] = goQuestRewardJewel;
			}
			break;

		case eBattleRewardType.Gold:
			{
				goQuestRewardGold.SetActive(true);
				labelQuestRewardGold.text = string.Format("{0}G", _eventFloorClearMission.RewardCount);
				nRewardCount++;
				goRewards[nRewardCount] = goQuestRewardGold;
			}
			break;
		case eBattleRewardType.UserExp:
			{
				goQuestRewardUserExp.SetActive(true);
				// Unlike the other overloads, the exp amount here is prefixed with "x".
				labelQuestRewardUserExp.text = string.Format("x{0}", _eventFloorClearMission.RewardCount);
				nRewardCount++;
				goRewards[nRewardCount] = goQuestRewardUserExp;
			}
			break;	
		}
		
		for(int n = 1; n <= nRewardCount; n++)
		{
			goRewards[n].transform.localPosition = new Vector3((n - 1) * 160, 0, 0);
		}
		goQuestRewardRoot.transform.localPosition = new Vector3(80 * (1 - nRewardCount), 0, 0);

		if(goButtonOk != null)
		{
			goButtonOk.GetComponent<ButtonControl>().SetButtonInfo(targetObject, targetFuncOk);
		}

		if(goButtonCancel != null)
		{
			goButtonCancel.GetComponent<ButtonControl>().SetButtonInfo(targetObject, targetFuncCancel);
		}
	}


	/// <summary>
	/// Floor-mission overload: the text uses the dungeon floor, with a wording chosen by tower
	/// type; a tower type not listed leaves both labels unchanged. One reward widget is chosen by
	/// the drop type of the mission's reward drop row.
	/// </summary>
	public void Init( P3FloorClearMission floorClearMission, GameObject targetObject, string targetFuncOk, string targetFuncCancel )
	{
		_quest = null;
		_achievement = null;
		_floorClearMission = floorClearMission;

		spriteQuestTypeIcon.spriteName = "UI_Star00";
		spriteQuestTypeIcon.MakePixelPerfect();
		
		switch( (eTowerType)_floorClearMission.tiDungeon.tower_type )
		{
			case eTowerType.Normal:
			{
				labelMessage.text = string.Format( Util.NSL( "시나리오 {0} 수집 미션 완료!" ), _floorClearMission.tiDungeon.floor );
				labelQuestName.text = string.Format( Util.NSL( "시나리오 {0}의 모든 보물을 수집했습니다." ), _floorClearMission.tiDungeon.floor );				
			}break;
			
			case eTowerType.Elite:
			{
				labelMessage.text = string.Format( Util.NSL( "장비던전 {0}층 수집 미션 완료!" ), _floorClearMission.tiDungeon.floor );
				labelQuestName.text = string.Format( Util.NSL( "장비던전 {0}층의 모든 보물을 수집했습니다." ), _floorClearMission.tiDungeon.floor );			
			}break;

			case eTowerType.Week:
			{
				labelMessage.text = string.Format( Util.NSL( "영혼던전 {0}층 수집 미션 완료!" ), _floorClearMission.tiDungeon.floor );
				labelQuestName.text = string.Format( Util.NSL( "영혼던전 {0}층의 모든 보물을 수집했습니다." ), _floorClearMission.tiDungeon.floor );				
			}break;
			//element
			case eTowerType.Element:
			{
				labelMessage.text = string.Format( Util.NSL( "정수던전 {0}층 수집 미션 완료!" ), _floorClearMission.tiDungeon.floor );
				labelQuestName.text = string.Format( Util.NSL( "정수던전 {0}층의 모든 보물을 수집했습니다." ), _floorClearMission.tiDungeon.floor );				
			}break;
		}

		GameObject[] goRewards = new GameObject[ 8 ];
		int nRewardCount = 0;

		// Amounts come from drop_count_min; a drop type other than Item, Hero, Jewel or Gold shows
		// no reward.
		switch( (eDropType)_floorClearMission.tiItemDrop_Reward.type )
		{
		case eDropType.Item:
		{
			goQuestRewardItem.SetActive( true );
			P3Item item = new P3Item();
			// The item itself is built with count 0; drop_count_min supplies the "xN" suffix for
			// stackable items.
			item.Set( _floorClearMission.tiItemDrop_Reward.item_index, 0, 0 );
			scriptItemIconMgr.Init( eEquipSlotType._None, item, null, null );
			if( P3Item.IsStackableItem( item ) == false )
			{
				labelRewardItem.text = P3String.GetItemNameFull( item );
			}
			else
			{
				labelRewardItem.text = string.Format( "{0} x{1}", P3String.GetItemNameFull( item ), _floorClearMission.tiItemDrop_Reward.drop_count_min );
			}
			nRewardCount++;
			goRewards[ nRewardCount ] = goQuestRewardItem;
		} break;

		case eDropType.Hero:
		{
			goQuestRewardHero.SetActive( true );
			P3Character character = new P3Character();
			character.SetNewInfo( _floorClearMission.tiItemDrop_Reward.item_index, true, false );
			if( scriptQuestRewardHeroIconMgr == null )
			{
				scriptQuestRewardHeroIconMgr = Util.AddPrefabsObject( "UI/prefHeroIcon", goQuestRewardHero.transform ).GetComponent<UIHeroIconMgr>();
			}
			scriptQuestRewardHeroIconMgr.Init( character, false, null, null, false, false, false, true, false );
			labelQuestRewardHeroCount.text = P3String.GetCharacterFullNameWithoutLevel( character ); 
			character = null; 
			nRewardCount++;
			goRewards[ nRewardCount ] = goQuestRewardHero;
		} break;

		case eDropType.Jewel:
		{
			goQuestRewardJewel.SetActive( true );
			labelRewardJewel.text = string.Format( "x{0}", _floorClearMission.tiItemDrop_Reward.drop_count_min );
			nRewardCount++;
			goRewards[ nRewardCount ] = goQuestRewardJewel;
		} break;

		case eDropType.Gold:
		{
			goQuestRewardGold.SetActive( true );
			labelQuestRewardGold.text = string.Format( "{0}G", _floorClearMission.tiItemDrop_Reward.drop_count_min );
			nRewardCount++;
			goRewards[ nRewardCount ] = goQuestRewardGold;
		} break;
		}
		
		for( int n = 1; n <= nRewardCount; n++ )
		{
			goRewards[ n ].transform.localPosition = new Vector3( ( n - 1 ) * 160, 0, 0 );
		}
		goQuestRewardRoot.transform.localPosition = new Vector3( 80 * ( 1 - nRewardCount ), 0, 0 );

		if( goButtonOk != null )
		{
			goButtonOk.GetComponent<ButtonControl>().SetButtonInfo( targetObject, targetFuncOk );
		}

		if( goButtonCancel != null )
		{
			goButtonCancel.GetComponent<ButtonControl>().SetButtonInfo( targetObject, targetFuncCancel );
		}
	}

	/// <summary>
	/// Max-level overload: the subtitle names the hero and its level, with a separate wording when
	/// bFirstMaxLevel is set. The letterbox message is switched on, and jewels are the only reward
	/// this overload can show.
	/// </summary>
	public void Init( P3Character character, bool bFirstMaxLevel, GameObject targetObject, string targetFuncOk )
	{
		spriteQuestTypeIcon.spriteName = "UI_Star00";
		spriteQuestTypeIcon.MakePixelPerfect();
		
		labelMessage.text = Util.NSL( "영웅 만렙 달성!" );

		if( bFirstMaxLevel )
		{
			labelQuestName.text = string.Format( Util.NSL( "{0} {1}레벨 첫 달성!" ), character.tiCharacter.NSL_name(), character.iLevel );
		}
		else
		{
			labelQuestName.text = string.Format( Util.NSL( "{0} {1}레벨 달성!" ), character.tiCharacter.NSL_name(), character.iLevel );
		}

		if( labelLetterBoxMessage.gameObject.activeSelf == false )
		{
			labelLetterBoxMessage.gameObject.SetActive( true );
		}

		GameObject[] goRewards = new GameObject[ 8 ];
		int nRewardCount = 0;
		int nJewelReward = 0;
		// The jewel amount is looked up by the hero's grade, cast to int, in one of two constant
		// tables: first time or repeat. An amount of zero or less shows no reward widget.
		if( bFirstMaxLevel )
		{
			nJewelReward = P3Constant.aMAXLEVEL_REWARD_BY_GRADE[ (int)character.tiCharacter.grade ];
		}
		else
		{
			nJewelReward = P3Constant.aMAXLEVEL_AGAIN_REWARD_BY_GRADE[ (int)character.tiCharacter.grade ];
		}

		if( nJewelReward > 0 )
		{
			goQuestRewardJewel.SetActive( true );
			labelRewardJewel.text = string.Format( "x{0}", nJewelReward );
			nRewardCount++;
			goRewards[ nRewardCount ] = goQuestRewardJewel;
		}

		for( int n = 1; n <= nRewardCount; n++ )
		{
			goRewards[ n ].transform.localPosition = new Vector3( ( n - 1 ) * 160, 0, 0 );
		}
		goQuestRewardRoot.transform.localPosition = new Vector3( 80 * ( 1 - nRewardCount ), 0, 0 );
		
		if( goButtonOk != null )
		{
			goButtonOk.GetComponent<ButtonControl>().SetButtonInfo( targetObject, targetFuncOk );
		}

		// This popup offers only an OK action: Cancel is hidden rather than bound, and the OK
		// label text is set through Util.NSL.
		if( goButtonCancel != null )
		{
			goButtonCancel.SetActive( false );
		}

		labelButtonOk.text = Util.NSL( "확인" );
	}
}
