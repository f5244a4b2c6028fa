/*
 * Accumulates the rewards of one battle: gold, per-type element and material counts, heroes, a
 * super-boss key count, CP, PT, chest ids and box rewards. Callers add rewards through the Add/Set
 * methods, then either read them back as display strings or as a list of P3BattleBoxReward
 * entries. AllRewardItemToInven moves the totals into P3GameMgr's inventory only when
 * BattleNetWork reports no online connection, and resets the totals in every case. ResetItem is
 * run by the constructor, so a new instance starts empty.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using dralelor;

public class GainItems 
{
    #region Private memebers
    private int gain_gold = 0;
    /// <summary>
    /// Both arrays are indexed directly by the element or material type value, so their sizes of 7
    /// and 11 must match the reset loops. The inventory, string and reward loops only read indexes
    /// from 1 upward, so slot 0 is never transferred or shown.
    /// </summary>
    private int[] element_count = new int[7];
    private int[] material_count = new int[11];
    private int gain_cp = 0;
    private int gain_pt = 0;

    #endregion

    #region Public Memembers
    public bool is_cp_max_limit = false;

    public ArrayList arrayHeroList = new ArrayList();
    public List<P3BattleBoxReward> listBox = new List<P3BattleBoxReward>();

    public ArrayList chest_id = new ArrayList();
    public List<HeroLevelUpSimple> listHeroLevelUpSimples = new List<HeroLevelUpSimple>();
    public int super_boss_key = 0;
    public int user_exp = 0;

    public int iBackupUserLevel = 0;
    public int iBackupUserExp = 0;
    public int iBackupUserReqExpForLevelUp = 0;

    public int iPostHeroCount = 0;
    #endregion

    //---------------------------------------------------------
    //Public Methods
    //---------------------------------------------------------
	public GainItems()
	{
        ResetItem();
    }

    //---------------------------------------------------------
    // Get method
    //--------------------------------------------------------- 
    public int GetGainGold()
    {
        return gain_gold;
    }

    /// <summary>
    /// Returns gain_pt, which is only set through SetPT and is not cleared by ResetItem.
    /// </summary>
    public int GetGaintPT()
    {
        return gain_pt;
    }

    public int GetGainElementCount(int iElementType)
    {
        // There is no range check, so a type outside 0–6 throws IndexOutOfRangeException. The same
        // holds for the other element and material accessors within their sizes.
        return element_count[iElementType];
    }

    public int GetGainMaterialCount(int iMaterialType)
    {
        return material_count[iMaterialType];
    }

    /// <summary>
    /// Logs every id and returns the live list rather than a copy. Chest ids survive ResetItem and
    /// are only removed by ClearChestList.
    /// </summary>
    public ArrayList GetChestList()
    {
        foreach (int chest in chest_id)
        {
            Debug.Log("____________GainItem Chest List " + chest);
        }
        return chest_id;
    }

    public void AddChestList(int id)
    {
        chest_id.Add(id);
    }

    public void ClearChestList()
    {
        chest_id.Clear();
    }

    public void SetPT(int pt)
    {
        gain_pt = pt;
    }

    public void SetGainGold(int gold_count)
    {
        gain_gold = gold_count;
    }

    public void AddGainGold(int gold_count)
    {
        gain_gold += gold_count;
    }

    public void AddGainElement(int element_type, int count)
    {
        element_count[element_type] += count;
    }

    public void AddGainItem(int item_code, int count)
    {
    }

    public void AddGainMaterial(int material_type, int count)
    {
        material_count[material_type] += count;
    }

    public void AddGainHero(int hero_index)
    {
        arrayHeroList.Add(hero_index);
    }

    public void AddGainSuperBossKey(int count)
    {
        super_boss_key += count;
    }

    public void AddGainCP(int count)
    {
        gain_cp += count;
    }


    //---------------------------------------------------------
    //Reset method
    //--------------------------------------------------------- 
    private void ResetElement()
    {
        for (int i = 0; i < 7; i++)
        {
            element_count[i] = 0;
        }
    }

    private void ResetMaterial()
    {
        for (int i = 0; i < 11; i++)
        {
            material_count[i] = 0;
        }
    }

    private void ResetHero()
    {
        arrayHeroList.Clear();
    }

    private void ResetSuperBossKey()
    {
       super_boss_key =  0;
    }

    private void ResetCP()
    {
        gain_cp = 0;
        // Resetting CP also lowers the max-limit flag, so a new accumulation never starts out
        // flagged as capped.
        is_cp_max_limit = false;
    }

    //---------------------------------------------------------
    //Gain 
    //--------------------------------------------------------- 
    private void GainMaterialToInven()
    {
        // The loop starts at 1, so material slot 0 is never added. Each nonzero count is added to
        // P3GameMgr.aMaterials and reported as quest progress under the item index mapped from
        // that material type.
        for (int i = 1; i < 11; i++)
        {
            if (material_count[i] > 0)
            {
                P3GameMgr.Instance.aMaterials[i] += material_count[i];
                Debug.Log("Add Material " + (eMaterialType)i + "(" + material_count[i].ToString() + ")");
                P3GlobalEventMgr.Instance.TryUpdateQuestProgress(eQuestReqType.ItemCount, Util.GetItemIndexByMaterialType((eMaterialType)i),material_count[i]);
            }
        }
    }

    private void GainElementToInven()
    {
        for (int i = 1; i < 7; i++)
        {
            if (element_count[i] > 0)
            {
                P3GameMgr.Instance.aElements[i] += element_count[i];
                Debug.Log("Add Element " + (eElement)i + "(" + element_count[i].ToString() + ")");
                P3GlobalEventMgr.Instance.TryUpdateQuestProgress(eQuestReqType.ItemCount, Util.GetItemIndexByElementType((eElement)i), element_count[i]);
            }
        }
    }

    private void GainHeroToInven()
    {
        // Heroes are not inserted into a roster directly. Each one becomes a P3Letter delivered to
        // the letter box, one letter per list entry, so duplicate indexes produce duplicate
        // letters.
        foreach (int hero_index in arrayHeroList)
        {
			P3Letter letter = new P3Letter();
			letter.SetInfoForHeroByGM(hero_index);
			
			P3GameMgr.Instance.letterBoxMgr.AddLetter(letter);
			Debug.Log( "Add Hero"+ (hero_index).ToString() );
        }
    }

    private void GainGoldToInven()
    {
        P3GameMgr.Instance.iGold += gain_gold;
    }

    private void GainSuperBossKeyToInven()
    {
        P3GameMgr.Instance.iSuperBossSummonKey += super_boss_key;
    }

    private void GainCPToInven()
    {
        P3GameMgr.Instance.iCP += gain_cp;
    }

    private void AllBoxRewardToGain()
    {
        // Only Hero and Element box rewards are folded into the running totals; every other reward
        // type falls through the switch and is ignored here.
        foreach (P3BattleBoxReward reward in listBox)
        {
            switch (reward.battleRewardType)
            {
                case eBattleRewardType.Hero:
                    AddGainHero(reward.iSubType);
                    break;
                case eBattleRewardType.Element:
                    AddGainElement(reward.iSubType,reward.iCount);
                    break;
		    
            }
        }
    }
    //---------------------------------------------------------
    //Public method
    //--------------------------------------------------------- 
    public void ResetGold()
    {
        gain_gold = 0;
    }

    /// <summary>
    /// Clears the totals, heroes, box list, key, CP, user_exp, the level backup values and the hero
    /// level-up list. PT, chest ids and iPostHeroCount are left as they are.
    /// </summary>
    public void ResetItem()
    {
        ResetGold();
        ResetElement();
        ResetMaterial();
        ResetHero();
        listBox.Clear();

        ResetSuperBossKey();
        ResetCP();
        user_exp = 0;

        iBackupUserLevel = 0;
        iBackupUserExp = 0;
        iBackupUserReqExpForLevelUp = 0;
        listHeroLevelUpSimples.Clear();
    }

    

    public void AllRewardItemToInven()
    {
        // The inventory is only touched when offline. AllBoxRewardToGain must run first, so that
        // hero and element rewards from boxes are already merged into the counts before those
        // counts are copied out.
        if (!BattleNetWork.Instance.IsConnectOnline())
        {
            AllBoxRewardToGain();
            GainElementToInven();
            GainMaterialToInven();
            GainHeroToInven();

            GainSuperBossKeyToInven();
            GainCPToInven();


        }

        // Runs whether or not the transfer happened, so after this call the accumulated counts are
        // gone in both the online and offline paths.
        ResetItem();
    }

    public string GetItemString()
    {
        // Concatenates gold, then elements, materials and hero names. Each part after gold starts
        // with its own newline, so an instance holding only items yields a string with a leading
        // newline.
        string item_string = string.Empty;
        item_string += GetGoldString();
        item_string += GetElementString();
        item_string += GetMaterialString();
        item_string += GetDropItemString();

        return item_string;
    }

    public string GetDropItemString()
    {
        string item_string = string.Empty;
        foreach (int hero_index in arrayHeroList)
        {
            P3TICharacter characterinfo = null;
            // Heroes whose index has no Character table entry are left out of the text rather than
            // causing an error.
            characterinfo = (P3TICharacter)P3TableMgr.Instance.GetData(eTableType.Character, hero_index);
            if (characterinfo != null)
            {
                item_string += string.Format("{0}{1}", "\n", characterinfo.NSL_name());
            }
        }

        return item_string;
    }

    private string GetGoldString()
    {
        string gold_string = string.Empty;
        if (gain_gold > 0)
        {
            gold_string += string.Format("{0} Gold", gain_gold);
        }

        return gold_string;
    }

    public string GetElementString()
    {
        string item_string = string.Empty;
        for (int i = 1; i < 7; i++)
        {
            if (element_count[i] > 0)
            {
                // Each nonzero element adds a line of the form newline, name, " + ", count, space.
                // For example, 3 of element type 2 adds "\n" followed by that element's name and "
                // + 3 ".
                item_string += string.Format("{0}{1} + {2} ", "\n", P3String.GetElementNameString((eElement)i), element_count[i]);
            }
        }

        return item_string;
    }

    private string GetMaterialString()
    {
        string material_string = string.Empty;
        for (int i = 1; i < 11; i++)
        {
            if (material_count[i] > 0)
            {
                material_string += string.Format("{0}{1} + {2} ", "\n", P3String.GetMaterialName((eMaterialType)i), material_count[i]);
            }
        }

        return material_string;
    }

    /// <summary>
    /// Fills the caller's list, after clearing it, in a fixed order: gold, elements 1–6, PT,
    /// heroes, super-boss key, CP, then boxes. A null list returns false without changes; otherwise
    /// the result is always true.
    /// </summary>
    public bool GetRewardItemList(ref List<P3BattleBoxReward> listRewardItemList)
    {
        if (listRewardItemList == null)
            return false;

        listRewardItemList.Clear();

        int iReward = 0;
        //-------------------
        // Gold
        //-------------------
        iReward = GetGainGold();
        if (iReward > 0)
        {
            P3BattleBoxReward cReward = new P3BattleBoxReward();
            cReward.SetInfo(0, true, eBattleRewardType.Gold, 0, iReward);

            listRewardItemList.Add(cReward);
        }

        //-------------------
        // Element
        //-------------------
        for (int i = 1; i < 7; i++)
        {
            iReward = GetGainElementCount(i);
            if (iReward > 0)
            {
                P3BattleBoxReward cReward = new P3BattleBoxReward();
                cReward.SetInfo(0, true, eBattleRewardType.Element, i, iReward);

                listRewardItemList.Add(cReward);
            }
        }

        //-------------------
        // PT
        //-------------------
        iReward = gain_pt;
        if (iReward> 0)
        {

            P3BattleBoxReward cReward = new P3BattleBoxReward();
            cReward.SetInfo(0, true, eBattleRewardType.PT, 0, iReward);
            listRewardItemList.Add(cReward);
        }


        //-------------------
        // Hero
        //-------------------
        foreach (int hero_index in arrayHeroList)
        {
            // Hero index 0 is skipped here, although it is still counted in arrayHeroList and in
            // the hero letters.
            if (hero_index == 0) {
                continue;
            }
            P3BattleBoxReward cReward = new P3BattleBoxReward();
            cReward.SetInfo(0, true, eBattleRewardType.Hero, hero_index, 1);

            listRewardItemList.Add(cReward);
        }

        //-------------------
        // SuperBoss Key
        //-------------------
        if (super_boss_key > 0)
        {
            P3BattleBoxReward cReward = new P3BattleBoxReward();
            cReward.SetInfo(0, true, eBattleRewardType.SuperBossKey, 0, super_boss_key);

            listRewardItemList.Add(cReward);
        }

        //-------------------
        // CP
        //-------------------
        if (gain_cp > 0)
        {
            P3BattleBoxReward cReward = new P3BattleBoxReward();
            cReward.SetInfo(0, true, eBattleRewardType.CP, 0, gain_cp);

            listRewardItemList.Add(cReward);
        }

        //---------
        for (int i = 1; i <= 5; i++)
        {
            P3BattleBoxReward cBoxReward = null;

            if (listBox.Count >= i)
                cBoxReward = listBox[i-1];

            if (cBoxReward != null)
            {
                cBoxReward.bOpened = false;
                listRewardItemList.Add(cBoxReward);
            }
        }
        return true;
    }

    /// <summary>
    /// A reduced form of GetRewardItemList that reports only the super-boss key, CP and up to five
    /// boxes, in that order, with the same null and clearing rules.
    /// </summary>
    public bool GetRewardItemList2(ref List<P3BattleBoxReward> listRewardItemList)
    {
        if (listRewardItemList == null)
            return false;

        listRewardItemList.Clear();

        //-------------------
        // SuperBoss Key
        //-------------------
        if (super_boss_key > 0)
        {
            P3BattleBoxReward cReward = new P3BattleBoxReward();
            cReward.SetInfo(0, true, eBattleRewardType.SuperBossKey, 0, super_boss_key);

            listRewardItemList.Add(cReward);
        }

        //-------------------
        // CP
        //-------------------
        if (gain_cp > 0)
        {
            P3BattleBoxReward cReward = new P3BattleBoxReward();
            cReward.SetInfo(0, true, eBattleRewardType.CP, 0, gain_cp);

            listRewardItemList.Add(cReward);
        }

        //---------
        for (int i = 1; i <= 5; i++)
        {
            P3BattleBoxReward cBoxReward = null;

            if (listBox.Count >= i)
                cBoxReward = listBox[i-1];

            if (cBoxReward != null)
            {
                cBoxReward.bOpened = false;
                listRewardItemList.Add(cBoxReward);
            }
        }
        return true;
    }
}
