/*
 * Holds one reward entry: its kind, a sub-id, an amount, a box kind and an opened flag. The
 * five-argument constructor and SetInfo overload copy the values in directly. The quest and
 * achievement overloads read the reward columns of their table row and keep a single reward,
 * chosen by a fixed priority: gold, jewel, DP, hero, user experience, item. Both table-driven
 * overloads force iBoxType to 1 and mark the box opened, while a default-constructed instance
 * keeps iBoxType 2 and bOpened false.
 */
using UnityEngine;

public class P3BattleBoxReward 
{
	public int id;
	public bool bOpened;
	public eBattleRewardType battleRewardType;
	public int iSubType = 0;
	public int iCount = 0;
	/// <summary>
	/// Defaults to 2; the quest and achievement SetInfo overloads overwrite it with 1.
	/// </summary>
	public int iBoxType = 2;

	public P3BattleBoxReward() {}
	public P3BattleBoxReward(int iBoxType, bool bOpened, eBattleRewardType battleRewardType, int iSubType, int iCount)
	{
		SetInfo(iBoxType, bOpened, battleRewardType, iSubType, iCount);
	}

	public void SetInfo(int iBoxType, bool bOpened, eBattleRewardType battleRewardType, int iSubType, int iCount)
	{
		this.iBoxType = iBoxType;
		this.bOpened = bOpened;
		this.battleRewardType = battleRewardType;
		this.iSubType = iSubType;
		this.iCount = iCount;
	}


	/// <summary>
	/// Returns without touching any field when the quest or its row is null. Example: a row with
	/// reward_gold 0 and reward_jewel 50 yields Jewel with iCount 50, even if later columns are
	/// also positive. If no column is positive, type, sub-type and count keep whatever they held
	/// before.
	/// </summary>
	public void SetInfo(P3Quest quest)
	{
        if (quest == null || quest.tiQuest == null)
            return;

		this.iBoxType = 1;
		this.bOpened = true;
		
		if(quest.tiQuest.reward_gold > 0)
		{
			this.battleRewardType = eBattleRewardType.Gold;
			this.iCount = quest.tiQuest.reward_gold;
		}
		else if(quest.tiQuest.reward_jewel > 0)
		{
			this.battleRewardType = eBattleRewardType.Jewel;
			this.iCount = quest.tiQuest.reward_jewel;
		}
		else if(quest.tiQuest.reward_dp > 0)
		{
			this.battleRewardType = eBattleRewardType.DP;
			this.iCount = quest.tiQuest.reward_dp;
		}
		else if(quest.tiQuest.reward_hero_id > 0)
		{
			// Hero rewards store the hero id in iSubType and always count as one; only the hero
			// and item branches write iSubType.
			this.battleRewardType = eBattleRewardType.Hero;
			this.iSubType = quest.tiQuest.reward_hero_id;
			this.iCount = 1;
		}
		else if(quest.tiQuest.reward_user_exp > 0)
		{
			this.battleRewardType = eBattleRewardType.UserExp;
			this.iCount = quest.tiQuest.reward_user_exp;
		}
		else if(quest.tiQuest.reward_item_index > 0)
		{
			// Items take their amount from a separate count column, which is copied as is, with no
			// positivity check.
			this.battleRewardType = eBattleRewardType.Item;
			this.iSubType = quest.tiQuest.reward_item_index;
			this.iCount = quest.tiQuest.reward_item_count;
		}
	}

	/// <summary>
	/// Same priority chain and null guard as the quest overload, reading the achievement row's
	/// columns (reward_hero, reward_account_exp, reward_item) in place of the quest ones.
	/// </summary>
	public void SetInfo(P3Achievement achievement)
    {
        if (achievement == null || achievement.tiAchievement	== null)
            return;

		this.iBoxType = 1;
		this.bOpened = true;
		
		if(achievement.tiAchievement.reward_gold > 0)
		{
			this.battleRewardType = eBattleRewardType.Gold;
			this.iCount = achievement.tiAchievement.reward_gold;
		}
		else if(achievement.tiAchievement.reward_jewel > 0)
		{
			this.battleRewardType = eBattleRewardType.Jewel;
			this.iCount = achievement.tiAchievement.reward_jewel;
		}
		else if(achievement.tiAchievement.reward_dp > 0)
		{
			this.battleRewardType = eBattleRewardType.DP;
			this.iCount = achievement.tiAchievement.reward_dp;
		}
		else if(achievement.tiAchievement.reward_hero > 0)
		{
			this.battleRewardType = eBattleRewardType.Hero;
			this.iSubType = achievement.tiAchievement.reward_hero;
			this.iCount = 1;
		}
		else if(achievement.tiAchievement.reward_account_exp > 0)
		{
			this.battleRewardType = eBattleRewardType.UserExp;
			this.iCount = achievement.tiAchievement.reward_account_exp;
		}
		else if(achievement.tiAchievement.reward_item > 0)
		{
			this.battleRewardType = eBattleRewardType.Item;
			this.iSubType = achievement.tiAchievement.reward_item;
			this.iCount = achievement.tiAchievement.reward_item_count;
		}
	}
}
