/*
 * Turns a devil castle reward response into two results: a GainItems list of opened box rewards,
 * and a filled on-screen reward grid. Along the way it writes the new gold, element and enchant
 * stone totals, heroes and items into the game state. Init binds both the close and OK buttons to
 * the same caller method, creates the GainItems holder on first use and hands the response to
 * ResCastleDungeonResult. That method first fills listBox from the gain fields of the response. It
 * then adds display rows, mostly from differences between stored and current totals, and finally
 * repositions the grid and sets the gold labels.
 */
using UnityEngine;

public class SystemMsgRecvHarvestResult : MonoBehaviour
{
	public UILabel	labelLostGold;
	public UILabel	labelGainGold;
	public GameObject goButtonClose;
	public GameObject goButtonOK;

	public PanelUIBattleRewardMgr scriptRewardMgr = null;
	
	private GainItems _gainItems;
	/// <summary>
	/// Exposes the list built by the last ResCastleDungeonResult; it stays null until Init has run
	/// once.
	/// </summary>
	public GainItems gainItems
	{ get { return _gainItems; } }
	
	public UIGrid gridReward;

	void Start()
	{
	}
	
	public void Init(dralelor.ResDevilCastleReward reward, GameObject targetObject, string targetFuncClose)
	{
		if(goButtonClose != null)
		{
			goButtonClose.GetComponent<ButtonControl>().SetButtonInfo(targetObject, targetFuncClose);
		}
		if(goButtonOK != null)
		{
			goButtonOK.GetComponent<ButtonControl>().SetButtonInfo(targetObject, targetFuncClose);
		}
		
		if(_gainItems == null)
		{
			_gainItems = new GainItems ();
		}
		
		ResCastleDungeonResult (reward);
	}

	public void ResCastleDungeonResult(dralelor.ResDevilCastleReward res)
	{
		GameObject goReward = null;
		
		// Both the stored list and the display are emptied first, so each call shows only this
		// response.
		_gainItems.ResetItem();
		
		scriptRewardMgr.Clear();
		
		// Every listBox entry built below uses box type 3 and is marked as opened.
		if(res.gain_gold > 0) 
		{
			P3BattleBoxReward  bbr = new P3BattleBoxReward();
			bbr.iBoxType   = 3; // 성공보상 박스
			bbr.battleRewardType = eBattleRewardType.Gold;
			bbr.bOpened = true;
			bbr.iCount = res.gain_gold;
			
			_gainItems.listBox.Add(bbr);
		}
		
		// 루비 추가
		if(res.gain_cash > 0)
		{
			P3BattleBoxReward bbr = new P3BattleBoxReward();
			bbr.iBoxType   = 3; // 성공보상 박스
			bbr.battleRewardType = eBattleRewardType.Jewel;
			bbr.bOpened = true;
			bbr.iCount = res.gain_cash;
			
			_gainItems.listBox.Add(bbr);
		}
		
		if(res.hero.Count > 0)
		{
			for(int n = 0; n < res.hero.Count; n++)
			{
				P3BattleBoxReward  bbr = new P3BattleBoxReward();
				bbr.iBoxType = 3; // 성공보상 박스
				bbr.battleRewardType = eBattleRewardType.Hero; // 영웅
				bbr.bOpened = true;
				bbr.iCount = 1;
				bbr.iSubType = (int)res.hero[n].job_index;
				
				_gainItems.listBox.Add(bbr);
			}
				
		}
		if (res.reward_item.Count > 0)
		{
			for (int n = 0; n < res.reward_item.Count; n++)
			{
				P3BattleBoxReward bbr = new P3BattleBoxReward();
				bbr.iBoxType = 3; // 성공보상 박스
				bbr.battleRewardType = eBattleRewardType.Item; // 아이템
				bbr.bOpened = true;
				bbr.iCount = res.reward_item[n].count;
				bbr.iSubType = res.reward_item[n].code;
							
				_gainItems.listBox.Add(bbr);
			}		
		}
		
		// Element, material and enchant stone gains are arrays indexed by type, so the index
		// itself selects the item sub type and zero entries are skipped. For example, gainElement
		// [0, 0, 5] yields one entry of 5 for element index 2.
		if(res.gainElement.Count > 0)
		{
			for (int n = 0; n < res.gainElement.Count; n++)
			{
				if (res.gainElement[n] > 0)
				{
					P3BattleBoxReward bbr = new P3BattleBoxReward();
					bbr.iBoxType = 3; // 성공보상 박스
					bbr.battleRewardType = eBattleRewardType.Element; // 엘리멘트
					bbr.bOpened = true;
					bbr.iCount = res.gainElement[n];
					bbr.iSubType = Util.GetItemIndexByElementType((eElement)n);
					
					_gainItems.listBox.Add(bbr);
				}
			}		
		}
		
		if(res.gainMaterial.Count > 0)
		{
			for (int n = 0; n < res.gainMaterial.Count; n++)
			{
				if (res.gainMaterial[n] > 0)
				{
					P3BattleBoxReward bbr = new P3BattleBoxReward();
					bbr.iBoxType = 3; // 성공보상 박스
					bbr.battleRewardType = eBattleRewardType.Material; // 재료
					bbr.bOpened = true;
					bbr.iCount = res.gainMaterial[n];
					bbr.iSubType = Util.GetItemIndexByMaterialType((eMaterialType)n);

					_gainItems.listBox.Add(bbr);
				}
			}		
		}

		if(res.gain_enchant_stone.Count > 0)
		{
			for (int n = 0; n < res.gain_enchant_stone.Count; n++)
			{
				if (res.gain_enchant_stone[n] > 0)
				{
					P3BattleBoxReward bbr = new P3BattleBoxReward();
					bbr.iBoxType = 3; // 성공보상 박스
					bbr.battleRewardType = eBattleRewardType.HeroEnchantStone; // 강화석
					bbr.bOpened = true;
					bbr.iCount = res.gain_enchant_stone[n];
					bbr.iSubType = Util.GetItemIndexByHeroEnchantStoneGrade(n);
					
					_gainItems.listBox.Add(bbr);
				}
			}		
		}

		// The soul stone index comes from the level table for the player's current castle level.
		// Each stone becomes a separate listBox entry and a separate display row with count 1, so
		// a count of 3 adds three of each.
		if(res.post_summon_stone_count > 0)	
		{
			int nLevel = (int)P3GameMgr.Instance.devilCastleMgr.MyLevel;
			P3TIDevilCastleLevel tiDevilCastleLevel = (P3TIDevilCastleLevel)P3TableMgr.Instance.GetData(eTableType.DevilCastleLevel, nLevel);			
			int nSoulStoneIndex = tiDevilCastleLevel.GetSoulStoneIndex(nLevel);
			
			for(int i = 0; i < res.post_summon_stone_count; ++i)
			{
				P3BattleBoxReward bbr = new P3BattleBoxReward();
				bbr.iBoxType = 3; // 성공보상 박스
				bbr.battleRewardType = eBattleRewardType.SoulSummonStone; // 소환서
				bbr.bOpened = true;
				bbr.iCount = 1;
				bbr.iSubType = nSoulStoneIndex;
				
				_gainItems.listBox.Add(bbr);

				// AddRewardItem returns an object whose parent holds the row component, which is
				// refreshed here so the row shows its new data.
				goReward = scriptRewardMgr.AddRewardItem (eBattleRewardType.SoulSummonStone, nSoulStoneIndex, 1);
				goReward.transform.parent.GetComponent<UIBattleRewardListObjMgr> ().UpdateContents ();
			}
		}
		
		if(res.gain_gold > 0)
		{
			// Gold is shown from the response gain and also kept as the global battle reward
			// total.
			P3GlobalBattleDatas.total_reward_gold = res.gain_gold;
			scriptRewardMgr.AddRewardItem (eBattleRewardType.Gold, 0, P3GlobalBattleDatas.total_reward_gold);
		}
		
		P3GameMgr.Instance.iGold = res.current_gold;
		
		// Materials 1 to 10 are compared with the stored totals, and any difference counts as
		// quest progress and is shown as a row of the delta; for example, stored 4 and current 9
		// gives a row of 5.
		for(int i=1; i < 11; i++)
		{	
			if (P3GameMgr.Instance.aMaterials[i] != (int)res.currentMaterial[i])
			{
				P3GlobalEventMgr.Instance.TryUpdateQuestProgress (eQuestReqType.ItemCount, Util.GetItemIndexByMaterialType ((eMaterialType)i), res.currentMaterial[i]-P3GameMgr.Instance.aMaterials[i]);				
			
				goReward = scriptRewardMgr.AddRewardItem (eBattleRewardType.Material, i, res.currentMaterial[i]-P3GameMgr.Instance.aMaterials[i]);
				goReward.transform.parent.GetComponent<UIBattleRewardListObjMgr> ().UpdateContents ();
			}
		}		
			
		// Elements 1 to 6 use the same delta. The stored value is overwritten only after the delta
		// has been taken from it, so that order has to stay.
		for(int i=1; i < 7; i++)
		{
			if (P3GameMgr.Instance.aElements[i] != (int)res.currentElement[i])
			{
				P3GlobalEventMgr.Instance.TryUpdateQuestProgress (eQuestReqType.ItemCount, Util.GetItemIndexByElementType ((eElement)i), res.currentElement[i]-P3GameMgr.Instance.aElements[i]);
			
				goReward = scriptRewardMgr.AddRewardItem (eBattleRewardType.Element, i, res.currentElement[i]-P3GameMgr.Instance.aElements[i]);
				goReward.transform.parent.GetComponent<UIBattleRewardListObjMgr> ().UpdateContents ();
			}
				
			P3GameMgr.Instance.aElements[i] = (int)res.currentElement[i];
		}
		
		// Enchant stones 1 to 6 follow the element pattern, but they report no quest progress.
		for (int n = 1; n <= 6; n++)
		{
			if (P3GameMgr.Instance.aHeroEnchantStones[n] != (int)res.current_enchant_stone[n])
			{
				goReward = scriptRewardMgr.AddRewardItem (eBattleRewardType.HeroEnchantStone, n, res.current_enchant_stone[n]-P3GameMgr.Instance.aHeroEnchantStones[n]);
				goReward.transform.parent.GetComponent<UIBattleRewardListObjMgr> ().UpdateContents ();
			}
				
			P3GameMgr.Instance.aHeroEnchantStones[n] = (int)res.current_enchant_stone[n];
		}
			
		if (res.hero.Count > 0)
		{
			foreach (dralelor.Hero heroData in res.hero)
			{
				// Null hero entries are skipped here; each valid one is registered with the game
				// manager and shown as one row.
				if (null == heroData)
					continue;
				
				P3GameMgr.Instance.NProc_Character(heroData, true);
				scriptRewardMgr.AddRewardItem (eBattleRewardType.Hero, heroData.job_index, 1);
			}
			
		}
		
		_gainItems.iPostHeroCount = res.post_hero_count;
		
		// Each received item is converted, added to the inventory and shown as a row with its own
		// count.
		foreach(dralelor.Item recvItem in res.reward_item)
		{
			P3Item item = new P3Item();
			item.Set(recvItem);
			P3GameMgr.Instance.invenMgr.AddItem(item);
			
			goReward = scriptRewardMgr.AddRewardItem (eBattleRewardType.Item, (int)item.iIndex, item.iCount);
			goReward.transform.parent.GetComponent<UIBattleRewardListObjMgr> ().UpdateContents ();
		}

		// Repositioning after every row has been added lays the grid out once.
		gridReward.Reposition ();

		// lost_gold and steal_gold fill the two labels as plain numbers.
		labelLostGold.text = res.lost_gold.ToString ();
		labelGainGold.text = res.steal_gold.ToString ();
	}

	public void CloseMessage()
	{

	}
}
