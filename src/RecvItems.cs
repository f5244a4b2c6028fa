/*
 * Collects tallies of received goods (currencies, tickets, boosts, slot expansions, indexed
 * elements, enchant stones and materials, plus items and heroes) and turns them into a flat list
 * of P3BattleBoxReward entries. Callers fill the public fields and then call MakeBoxRewardList,
 * which rebuilds listBoxRewards from whatever the tallies hold at that moment. Reset returns the
 * whole object to empty in place so one instance can be reused between receipts.
 */
using System.Collections.Generic;

public class RecvItems {
    /// <summary>
    /// MakeBoxRewardList neither reads nor changes these two fields, iRecvCount or the warning
    /// flags below; within this class only Reset sets them.
    /// </summary>
    public bool bRecvAll;
    public eLetterAttachType lastLetterAttachType;
    public int iRecvCount;
    /// <summary>
    /// Currency and ticket tallies; only values above zero become reward entries, so a zero or
    /// negative tally is dropped without any entry.
    /// </summary>
    public int iDP;
    public int iBP;
    public int iSP;
    public int iPP;
    public int iCP;
    public int iUSP;

    public int iGold;
    public int iJewel;
    public int iSimulationTicket;
    public int iSimulationTicket2;
    public int iSuperBossSummonKey;
    public int iAbyssDungeonTicket;
    public int iChangeEtherTicket;

    /// <summary>
    /// Boost durations and slot counts pass through as the reward count unchanged; the _Hour and
    /// _Day units are not converted here.
    /// </summary>
    public int iGoldBoost_Hour;
    public int iExpBoost_Hour;
    public int iFixedCharge_Day;
    public int iInvenHeroSlot;
    public int iInvenItemSlot;

    /// <summary>
    /// Arrays indexed by sub-type. MakeBoxRewardList reads from index 1 upward, so slot 0 is
    /// cleared by Reset but never becomes a reward.
    /// </summary>
    public int[] aMaterials = new int[11];
    public int[] aElements = new int[7];
    public int[] aHeroEnchantStone = new int[7];

    /// <summary>
    /// Items and heroes are copied into rewards as they are; unlike the counters, they are not
    /// filtered by count.
    /// </summary>
    public List<P3Item>         listItems = new List<P3Item>();
    public List<P3Character>    listHeros = new List<P3Character>();
    public List<P3BattleBoxReward> listBoxRewards = new List<P3BattleBoxReward>();

    public bool bShowHeroSlotWarnning;
    public bool bShowItemSlotWarnning;

    public RecvItems() {

    }

    /// <summary>
    /// Zeroes every tally, empties all three lists and drops both warning flags in place, keeping
    /// the same array and list objects, so any outside reference to these lists sees them emptied
    /// too.
    /// </summary>
    public void Reset() {
        bRecvAll = false;
        lastLetterAttachType = eLetterAttachType._None;
        iRecvCount = 0;
        iDP = 0;
        iBP = 0;
        iSP = 0;
        iPP = 0;
        iCP = 0;
        iUSP = 0;
        iGold = 0; 
        iJewel = 0;
        iSimulationTicket = 0;
        iSimulationTicket2 = 0;
        iSuperBossSummonKey = 0;
        iAbyssDungeonTicket = 0;
        iChangeEtherTicket = 0;
        iGoldBoost_Hour = 0;
        iExpBoost_Hour = 0;
        iFixedCharge_Day = 0;
        iInvenHeroSlot = 0;
        iInvenItemSlot = 0;

        // These loops use each array's Length, so a changed array size needs no edit here, unlike
        // the literal bounds in MakeBoxRewardList.
        for (int index = 0; index < aMaterials.Length; ++index) {
            aMaterials[index] = 0;
        }

        for (int index = 0; index < aElements.Length; ++index) {
            aElements[index] = 0;
        }

        for (int index = 0; index < aHeroEnchantStone.Length; ++index) {
            aHeroEnchantStone[index] = 0;
        }

        listItems.Clear();
        listHeros.Clear();
        listBoxRewards.Clear();

        bShowHeroSlotWarnning = false;
        bShowItemSlotWarnning = false;
    }

    /// <summary>
    /// Rebuilds listBoxRewards from the current tallies; clearing first means a second call yields
    /// the same list instead of doubling it. Every entry gets the same first two SetInfo arguments,
    /// then a reward type, a sub-index (0 for plain counters) and a count.
    /// </summary>
    public void MakeBoxRewardList() {
        listBoxRewards.Clear();

        // Entries follow this fixed block order: currencies and tickets (CP after the abyss
        // ticket, not in field order), boosts, slots, elements, enchant stones, materials, items,
        // heroes. Moving a block changes the list order.
        if (iDP > 0) {
            P3BattleBoxReward reward = new P3BattleBoxReward();
            reward.SetInfo(0, true, eBattleRewardType.DP, 0, iDP);
            listBoxRewards.Add( reward );
        }

        if (iBP > 0) {
            P3BattleBoxReward reward = new P3BattleBoxReward();
            reward.SetInfo(0, true, eBattleRewardType.BP, 0, iBP);
            listBoxRewards.Add( reward );
        }

        if (iSP > 0) {
            P3BattleBoxReward reward = new P3BattleBoxReward();
            reward.SetInfo(0, true, eBattleRewardType.SP, 0, iSP);
            listBoxRewards.Add( reward );
        }

        if (iPP > 0) {
            P3BattleBoxReward reward = new P3BattleBoxReward();
            reward.SetInfo(0, true, eBattleRewardType.PP, 0, iPP);
            listBoxRewards.Add( reward );
        }

        if (iUSP > 0) {
            P3BattleBoxReward reward = new P3BattleBoxReward();
            reward.SetInfo(0, true, eBattleRewardType.USP, 0, iUSP);
            listBoxRewards.Add( reward );
        }

        if (iGold > 0) {
            P3BattleBoxReward reward = new P3BattleBoxReward();
            reward.SetInfo(0, true, eBattleRewardType.Gold, 0, iGold);
            listBoxRewards.Add( reward );
        }

        if (iJewel > 0) {
            P3BattleBoxReward reward = new P3BattleBoxReward();
            reward.SetInfo(0, true, eBattleRewardType.Jewel, 0, iJewel);
            listBoxRewards.Add( reward );
        }

        if (iSimulationTicket > 0) {
            P3BattleBoxReward reward = new P3BattleBoxReward();
            reward.SetInfo(0, true, eBattleRewardType.SimulationTicket, 0, iSimulationTicket);
            listBoxRewards.Add( reward );
        }

        if (iSimulationTicket2 > 0) {
            P3BattleBoxReward reward = new P3BattleBoxReward();
            reward.SetInfo(0, true, eBattleRewardType.PremiumSimulationTicket, 0, iSimulationTicket2);
            listBoxRewards.Add( reward );
        }

        if (iSuperBossSummonKey > 0) {
            P3BattleBoxReward reward = new P3BattleBoxReward();
            reward.SetInfo(0, true, eBattleRewardType.SuperBossKey, 0, iSuperBossSummonKey);
            listBoxRewards.Add( reward );
        }

        if (iAbyssDungeonTicket > 0) {
            P3BattleBoxReward reward = new P3BattleBoxReward();
            reward.SetInfo(0, true, eBattleRewardType.AbyssDungeonTicket, 0, iAbyssDungeonTicket);
            listBoxRewards.Add( reward );
        }

        if (iCP > 0) {
            P3BattleBoxReward reward = new P3BattleBoxReward();
            reward.SetInfo(0, true, eBattleRewardType.CP, 0, iCP);
            listBoxRewards.Add( reward );
        }

        if (iChangeEtherTicket > 0) {
            P3BattleBoxReward reward = new P3BattleBoxReward();
            reward.SetInfo(0, true, eBattleRewardType.ChangeEtherTicket, 0, iChangeEtherTicket);
            listBoxRewards.Add( reward );
        }

        if (iGoldBoost_Hour > 0) {
            P3BattleBoxReward reward = new P3BattleBoxReward();
            reward.SetInfo(0, true, eBattleRewardType.GoldBoost, 0, iGoldBoost_Hour);
            listBoxRewards.Add( reward );
        }

        if (iExpBoost_Hour > 0) {
            P3BattleBoxReward reward = new P3BattleBoxReward();
            reward.SetInfo(0, true, eBattleRewardType.ExpBoost, 0, iExpBoost_Hour);
            listBoxRewards.Add( reward );
        }

        if (iFixedCharge_Day > 0) {
            P3BattleBoxReward reward = new P3BattleBoxReward();
            reward.SetInfo(0, true, eBattleRewardType.FixedCharge, 0, iFixedCharge_Day);
            listBoxRewards.Add( reward );
        }

        if (iInvenHeroSlot > 0) {
            P3BattleBoxReward reward = new P3BattleBoxReward();
            reward.SetInfo(0, true, eBattleRewardType.InvenHeroSlot, 0, iInvenHeroSlot);
            listBoxRewards.Add( reward );
        }

        if (iInvenItemSlot > 0) {
            P3BattleBoxReward reward = new P3BattleBoxReward();
            reward.SetInfo(0, true, eBattleRewardType.InvenItemSlot, 0, iInvenItemSlot);
            listBoxRewards.Add( reward );
        }

        // The literal bound 1 to 6 matches aElements' length of 7 and must change with it.
        // Example: aElements[3] = 2 adds one Element entry with sub-index 3 and count 2.
        for (int index = 1; index < 7; ++index) {
            int itemCount = aElements[index];

            if (itemCount > 0) {
                P3BattleBoxReward reward = new P3BattleBoxReward();
                reward.SetInfo(0, true, eBattleRewardType.Element, index, itemCount);
                listBoxRewards.Add( reward );
            }
        }

        // Same range as elements, tied to aHeroEnchantStone's length of 7.
        for (int index = 1; index <= 6; ++index) {
            int itemCount = aHeroEnchantStone[index];

            if (itemCount > 0) {
                P3BattleBoxReward reward = new P3BattleBoxReward();
                reward.SetInfo(0, true, eBattleRewardType.HeroEnchantStone, index, itemCount);
                listBoxRewards.Add( reward );
            }
        }

        // Materials 1 to 10, tied to aMaterials' length of 11 in the same way.
        for (int index = 1; index < 11; ++index) {
            int itemCount = aMaterials[index];

            if (itemCount > 0) {
                P3BattleBoxReward reward = new P3BattleBoxReward();
                reward.SetInfo(0, true, eBattleRewardType.Material, index, itemCount);
                listBoxRewards.Add( reward );
            }
        }

        // Each item becomes one entry, with its iIndex cast to int as the sub-index and its own
        // iCount as the count, even when that count is zero.
        foreach (P3Item item in listItems) {
            P3BattleBoxReward reward = new P3BattleBoxReward();
            reward.SetInfo(0, true, eBattleRewardType.Item, (int)item.iIndex, item.iCount);
            listBoxRewards.Add( reward );
        }

        // Each hero is one entry with count 1, keyed by iJobIndex, so two heroes of the same job
        // give two entries rather than one entry with count 2.
        foreach (P3Character hero in listHeros) {
            P3BattleBoxReward reward = new P3BattleBoxReward();
            reward.SetInfo(0, true, eBattleRewardType.Hero, hero.iJobIndex, 1);
            listBoxRewards.Add( reward );
        }
    }
}
