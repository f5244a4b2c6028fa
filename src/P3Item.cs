/*
 * Holds one inventory item: its serial number, table index, enchant level and experience, stack
 * count, and two bonus stat flags that pack one decimal digit per bonus. Every Set overload ends
 * in the seven-argument Set, which reloads the item table row and recomputes combat stats.
 * Client-side enchanting rolls success against the enchant table's rate; at each multiple of the
 * bonus interval it rolls a bonus stat type and grade, packs them into the flags, and the
 * GetItemBonusStat methods read them back. Static comparers and price helpers serve list sorting
 * and shop totals, and the string helpers format stat values with inline color tags for the UI.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using CodeStage.AntiCheat.ObscuredTypes;

public partial class P3Item : ISerializable {
	/// <summary>
	/// Server data overwrites this value. RemoveItem treats 0 as no item, and both comparers use it
	/// as the last tie-break.
	/// </summary>
	public Int64 iSN;
	public ObscuredInt iIndex;
    public ObscuredInt iEnchantLevel;		// 강화  wstar
    public int iEnchantExp;			// wearExp
	public int iCount;
	[JsonIgnore] public UIItemListObjMgr.eButtonType buttonType;
	[JsonIgnore] public int iCraftTableIndex = 0;
    
    /// <summary>
    /// Filled either by Set or on first read of tiItem.
    /// </summary>
    private P3TIItem _tiItem;
    private P3TIItemEnchant _tiItemEnchant;

    /// <summary>
    /// Read through GetCombatStat, which decrypts the entry for the requested stat type.
    /// </summary>
    [JsonIgnore] public ObscuredInt[] aTotalCombatStat = new ObscuredInt[(int)eCombatStatType._End];       // 기본 + 강화 + 추가 = 실제 스탯 값.
    /// <summary>
    /// Per stat type, how many bonuses of grade 1 to 3 the item carries; GetBonusCombatStat reads
    /// only those three columns.
    /// </summary>
    [JsonIgnore] public ObscuredInt[,] aBonusCombatStatCounts = new ObscuredInt[(int)eCombatStatType._End, 4];       // 각각의 추가 스탯 값 별 아이템에 붙은 갯수
    /// <summary>
    /// One decimal digit per bonus, lowest digit first: 312 means bonus 1 has type 2, bonus 2 has
    /// type 1 and bonus 3 has type 3.
    /// </summary>
    public ObscuredLong iBonusCombatStatFlag = 0;       // N 번째 추가 스탯이 어떤건지..
    /// <summary>
    /// Uses the same digit layout as the type flag, with grade digits 1 to 3.
    /// </summary>
    public ObscuredLong iBonusCombatStatGradeFlag = 0;  // N 번째 추가 스탯의 등급이 어떤건지...
	bool _bCombatStatUpdated = false;

	//////////////////////////////////////////////////////////////////
	// method for P3Item
	//////////////////////////////////////////////////////////////////

	public P3Item() {
		// The post-increment hands this item the current counter and advances it for the next
		// item, even when Set replaces the value right after.
		this.iSN = P3GameMgr.Instance.iNextNewSN++;
	}

    /// <summary>
    /// Deserialization skips the public constructor, so no serial number is drawn. Only the seven
    /// stored values are restored; the table row is left for the tiItem getter to load, and combat
    /// stats are computed on the first GetCombatStat because the update flag starts false.
    /// </summary>
    private P3Item(SerializationInfo info, StreamingContext context) {
        this.iSN = (Int64) info.GetValue("iSN", typeof(Int64));
        this.iIndex = (int)info.GetValue("iIndex", typeof(int));
        this.iEnchantLevel = (int)info.GetValue("iEnchantLevel", typeof(int));
        this.iEnchantExp = (int)info.GetValue("iEnchantExp", typeof(int));
        this.iCount = (int)info.GetValue("iCount", typeof(int));
        this.iBonusCombatStatFlag = (long)info.GetValue("iBonusCombatStatFlag", typeof(long));
        this.iBonusCombatStatGradeFlag = (long)info.GetValue("iBonusCombatStatGradeFlag", typeof(long));
    }

    [JsonIgnore]
    public P3TIItem tiItem {
        get {
            // A null table result is not cached, so the lookup is retried on the next read.
            if(_tiItem == null && iIndex != 0) {
                _tiItem = (P3TIItem)P3TableMgr.Instance.GetData(eTableType.Item, (int)iIndex);
            }
            return _tiItem;
        }
    }

    [JsonIgnore]
    public P3TIItemEnchant tiItemEnchant {
        get {
            if (_tiItemEnchant == null && iIndex != 0)
            {
                // Reads the _tiItem field rather than tiItem, so it returns null without caching
                // until Set or a tiItem read has loaded the row. Only Ring and Earring items of
                // grade 0 to 6 get an enchant row, which is looked up by grade.
                if (_tiItem == null || _tiItem.grade < 0 || _tiItem.grade > 6)
                {
                    return null;
                }

                if (_tiItem.item_type != (int)eItemType.Ring && _tiItem.item_type != (int)eItemType.Earring)
                {
                    return null;
                }

                _tiItemEnchant = (P3TIItemEnchant)P3TableMgr.Instance.GetData(eTableType.ItemEnchant, _tiItem.grade);
            }
            return _tiItemEnchant;
        }
    }

    /// <summary>
    /// Key names and value types must match those the deserialization constructor reads; obscured
    /// values are stored as plain int and long.
    /// </summary>
    public void GetObjectData( SerializationInfo info, StreamingContext context ) {
        info.AddValue( "iSN", this.iSN );
        info.AddValue( "iIndex", (int)this.iIndex );
        info.AddValue( "iEnchantLevel", (int)this.iEnchantLevel );
        info.AddValue( "iEnchantExp", this.iEnchantExp );
        info.AddValue( "iCount", this.iCount );
        info.AddValue("iBonusCombatStatFlag", (long)this.iBonusCombatStatFlag);
        info.AddValue("iBonusCombatStatGradeFlag", (long)this.iBonusCombatStatGradeFlag);
    }

    public void Set(P3Item item)
    {
        this.Set(item.iSN, item.iIndex, item.iEnchantLevel, item.iEnchantExp, item.iCount, item.iBonusCombatStatFlag, item.iBonusCombatStatGradeFlag);
    }

    public void Set(dralelor.EquipItem serverEquipItem)
    {
        // Equipment always gets count 1 and enchant experience 0.
        this.Set(serverEquipItem.sn, serverEquipItem.code, serverEquipItem.enchant_level, 0, 1, serverEquipItem.bonus, serverEquipItem.bonus_grade);
    }

    public void Set(dralelor.Item serverItem) {
		this.Set(
			serverItem.sn,
			serverItem.code,
			serverItem.enchant_level,
            serverItem.enchant_exp,
            serverItem.count
		);
	}

    public void Set(int iIndex, int iEnchantLevel, int iCount)
    {
        // Keeps the current serial number and resets enchant experience and both bonus flags to 0.
        this.Set(this.iSN, iIndex, iEnchantLevel, 0, iCount, 0, 0);
    }

    public void Set(int iIndex, int iEnchantLevel, int iEnchantExp, int iCount)
    {
        this.Set(this.iSN, iIndex, iEnchantLevel, iEnchantExp, iCount, 0, 0);
    }

    /// <summary>
    /// Callers that omit the two flags clear the bonus stats. Index 0 clears the cached row, and
    /// UpdateCombatStats runs last, once every field and the row are in place.
    /// </summary>
    public void Set(long iSN, int iIndex, int iEnchantLevel, int iEnchantExp, int iCount, long iBonusCombatStatFlag = 0, long iBonusCombatStatGradeFlag = 0) {
		this.iSN = iSN;
		this.iIndex = iIndex;
		this.iEnchantLevel = iEnchantLevel;
        this.iEnchantExp = iEnchantExp;
		this.iCount = iCount;
        this.iBonusCombatStatFlag = iBonusCombatStatFlag;
        this.iBonusCombatStatGradeFlag = iBonusCombatStatGradeFlag;

		if(this.iIndex != 0) {
            _tiItem = (P3TIItem)P3TableMgr.Instance.GetData( eTableType.Item, this.iIndex );
		}
        else {
            _tiItem = null;
        }

        UpdateCombatStats();
    }

	//////////////////////////////////////////////////////////////////
	// function for UI
	//////////////////////////////////////////////////////////////////

    public eCombatStatType GetMainStatType()
    {
        if (tiItem == null)
            return eCombatStatType._None;

        eItemType itemType = (eItemType)Util.Decrypt(tiItem.item_type);

        switch (itemType)
        {
            case eItemType.Ring:        // 공격 아이템 : 공격력(순수공격력)
                return eCombatStatType.Attack;
            case eItemType.Earring:     // 방어 아이템 : 공방구(방어력)
                return eCombatStatType.Defense;

        }

        return eCombatStatType._None;
    }

    public int GetItemEnchantSuccessRate(P3Item materialItem)
    {
        // The material grade indexes aSuccessRateByMaterialGrade, so only grades 0 to 6 are
        // accepted; anything else gives rate 0.
        if (materialItem == null || materialItem.tiItem == null ||
            materialItem.tiItem.grade < 0 ||
            materialItem.tiItem.grade > 6)
        {
            return 0;
        }

        if (this.tiItemEnchant == null)
            return 0;

        return this.tiItemEnchant.aSuccessRateByMaterialGrade[materialItem.tiItem.grade];
    }

    public int GetItemEnchantNeedGold()
    {
        if (this.tiItemEnchant == null)
            return 0;

        // Enchanting is free during the two enchant tutorial steps.
        if (PanelTutorialMgr.isRunning)
        {
            if (PanelTutorialMgr.currTutorialType == eTutorialType.ItemEnchant1 ||
                PanelTutorialMgr.currTutorialType == eTutorialType.ItemEnchant2)
            {
                return 0;
            }
        }

        // Example: default cost 100, added cost 50 and level 3 give 100 + 50 * 3 = 250 gold.
        return this.tiItemEnchant.item_enchant_default_cost + (this.tiItemEnchant.item_enchant_add_cost * this.iEnchantLevel);
    }

    public int GetItemReEnchantNeedJewel()
    {
        if (this.tiItemEnchant == null)
            return 0;

        // Integer division counts the bonus stats earned so far, so below the first interval
        // re-enchanting costs 0 jewels.
        return P3Constant.ITEM_ENCHANT__JEWEL_FOR_REENCHANT_PER_BOUNS_STAT * ( (int)this.iEnchantLevel / (int)P3Constant.ITEM_ENCHANT__BONUS_INTERVAL );
    }

    public eCombatStatType GetItemBonusStatType(int iBounsStatCount)
    {
        int iCount = 0;
		long iSalt = (long)this.iBonusCombatStatFlag;
        long iResult = 0;

        // Peels off digits from the right until it reaches digit iBounsStatCount (1-based).
        // Example: flag 312 with count 2 reads 2, then 1, and returns type 1. A digit outside the
        // stat type range ends the scan with _None, as does a count beyond the last digit.
        while(iSalt > 0)
        {
            ++iCount;

            iResult = iSalt % 10;

            if (iResult <= (int)eCombatStatType._None || iResult >= (int)eCombatStatType._End)
                return eCombatStatType._None;

            iSalt = iSalt / 10;

            if (iBounsStatCount == iCount)
                return (eCombatStatType)iResult;
        }

        return eCombatStatType._None;
    }

    public int GetItemBonusStatGradeIndex(int iBounsStatCount)
    {
        int iCount = 0;
		long iSalt = (long)this.iBonusCombatStatGradeFlag;
        long iResult = 0;

        // The same walk over the grade flag; a digit outside 1 to 3, or a missing one, gives 0.
        while (iSalt > 0)
        {
            ++iCount;

            iResult = iSalt % 10;

            if (iResult <= 0 || iResult >= 4)
                return 0;

            iSalt = iSalt / 10;

            if (iBounsStatCount == iCount)
                return (int)iResult;
        }

        return 0;
    }

    public bool ItemEnchant_ClientOnly(P3Item materialItem)
    {
        bool bSuccess = false;
        int iRoll = Util.GetRandom(0, 1000000);

        // 튜토리얼이나 시험용은 강화 무조건 성공...
        int iRate = GetItemEnchantSuccessRate(materialItem);
        if (PanelTutorialMgr.isRunning &&
            (PanelTutorialMgr.currTutorialType == eTutorialType.ItemEnchant1 ||
             PanelTutorialMgr.currTutorialType == eTutorialType.ItemEnchant2))
        {
            iRate = 1000000;

            Debug.Log(string.Format("ItemEnchant Tutorial: {0} , {1} : {2}", (int)iRate, (int)iRoll, iRate >= iRoll));
        }
        else
        {
            Debug.Log(string.Format("ItemEnchant : {0} , {1} : {2}", (int)iRate, (int)iRoll, iRate >= iRoll));
        }

        // Rate and roll share a millionths scale: a rate of 250000 succeeds for any roll up to
        // 250000, and the tutorial rate of 1000000 succeeds for every roll in the requested range.
        if (iRate >= iRoll)
        {
            ++this.iEnchantLevel;

            // Reaching k times the interval adds bonus number k, which becomes digit k of the
            // flags.
            if (this.iEnchantLevel > 0 && (this.iEnchantLevel % P3Constant.ITEM_ENCHANT__BONUS_INTERVAL) == 0)
            {
                int iBonusStatIndex = this.iEnchantLevel / P3Constant.ITEM_ENCHANT__BONUS_INTERVAL;
                AddBonusCombatStat_ClientOnly(iBonusStatIndex);
            }

            bSuccess = true;
        }
        else
        {
            bSuccess = false;
        }

        return bSuccess;
    }

    /// <summary>
    /// Re-rolls one bonus for each multiple of the interval up to the current level, in order. The
    /// first bonus assigns both flags outright, which also replaces the old grade digits. An item
    /// below the interval gets no roll, and its grade flag is left unchanged.
    /// </summary>
    public void ItemReEnchant_ClientOnly()
    {
        //기존 추가스탯들 정보 Reset
        this.iBonusCombatStatFlag = 0;

        // 추가스탯들 재설정.
        for (int i = 1; i <= this.iEnchantLevel; ++i)
        {
            if (i % P3Constant.ITEM_ENCHANT__BONUS_INTERVAL == 0  )
            {
                int iBonusStatIndex = i / P3Constant.ITEM_ENCHANT__BONUS_INTERVAL;
                AddBonusCombatStat_ClientOnly(iBonusStatIndex);
            }
        }

    }


    public eCombatStatType AddBonusCombatStat_ClientOnly(int iBounsStatCount)
    {
        int iType = 0;
        int iGrade = 0;
        int iRoll = Util.GetRandom(0, 1000000);

        // Weighted pick over the type-by-grade rate table, which needs tiItemEnchant to be
        // non-null. Example: rates of 300000 and 200000 for type 1 grades 1 and 2 with roll
        // 450000: 450000 exceeds 300000, leaving 150000, which 200000 covers, so type 1 grade 2 is
        // chosen. A roll beyond the sum of all rates leaves type and grade at 0.
        for (int i = 1; i < (int)eCombatStatType._End; ++i)
        {
            for (int j = 1; j < 4; ++j)
            {
                if (this.tiItemEnchant.aBonusCombatStatRate[i, j] >= iRoll)
                {
                    iType = i;
                    iGrade = j;
                    break;
                }

                iRoll -= this.tiItemEnchant.aBonusCombatStatRate[i, j];
            }

            if (iType != 0)
                break;
        }

        // 튜토리얼이나 시험용은 강화 성공시 최대 추가 스탯.
        if (PanelTutorialMgr.isRunning && PanelTutorialMgr.currTutorialType == eTutorialType.ItemEnchant2)
        {
            iType = (int)eCombatStatType.Critical;
            iGrade = 3;
        }

        // Bonus 1 replaces both flags; later bonuses add their digit at position count - 1. For
        // example, type 2 as bonus 3 adds 200.
        if (iBounsStatCount == 1)
        {
            this.iBonusCombatStatFlag = iType;
            this.iBonusCombatStatGradeFlag = iGrade;
        }
        else
        {
            long iSalt = iType * (long)Util.MathPow_Long(10, iBounsStatCount - 1);
            this.iBonusCombatStatFlag += iSalt;

            iSalt = iGrade * (long)Util.MathPow_Long(10, iBounsStatCount - 1);
            this.iBonusCombatStatGradeFlag += iSalt;
        }

        return (eCombatStatType)iType;
    }

    public bool CanProcItemEnchant()
    {
        if (tiItem == null)
            return false;

        // 최대치. 더 이상 못함...
        if (this.iEnchantLevel >= P3Constant.ITEM_ENCHANT__MAX_LEVEL)
            return false;

        // 돈부족...
        if (P3GameMgr.Instance.iGold < this.GetItemEnchantNeedGold() )
            return false;

        // Enchanting also needs a Ring or Earring of one grade lower in the inventory.
        if (!P3GameMgr.Instance.invenMgr.HaveItemByGrade(this.tiItem.grade - 1))
            return false;

        return true;
    }

    /// <summary>
    /// Returns 1 or -1 whenever the sort keys differ, and reads the sort type and direction from
    /// P3GlobalDatas. With bDesc set, larger keys sort first; the Equip and Potion sorts flip that
    /// direction.
    /// </summary>
    public static int CompareByItemSortType(P3Item a, P3Item b)
    {
        int iA = a.iIndex;
        int iB = b.iIndex;
        bool bDesc = P3GlobalDatas.bDescSort;

        eItemSortType sortType = (eItemSortType)P3GlobalDatas.aCurrSortType[(int)UIItemListPanel.eItemListKindType.Consum];

        switch (sortType)
        {
            case eItemSortType.Equip:
                iA = a.tiItem.item_type;
                // Item type 1 is sorted as if it were 19.
                if (iA == 1)
                    iA = 19;
                iB = b.tiItem.item_type;
                if (iB == 1)
                    iB = 19;
                bDesc = !bDesc;
                break;
            case eItemSortType.Potion:
                if( a.tiItem.hp_recover > 0 ) {
                    // HP recovery is scaled by 10000 so that it weighs above BP recovery values.
                    iA = a.tiItem.hp_recover * 10000;
                }
                else if( a.tiItem.bp_recover > 0) {
                    iA = a.tiItem.bp_recover;
                }
                else {
                    iA = a.iIndex;
                }

                if (b.tiItem.hp_recover > 0) {
                    iB = b.tiItem.hp_recover * 10000;
                }
                else if (b.tiItem.bp_recover > 0) {
                    iB = b.tiItem.bp_recover;
                }
                else {
                    iB = b.iIndex;                
                }
                bDesc = !bDesc;
                break;

            case eItemSortType.ExpUp:
                // Index 1 is given the key 99999 so it ranks as the largest value.
                if (a.iIndex == 1)
                    iA = 99999;
                if (b.iIndex == 1)
                    iB = 99999;
                break;

            case eItemSortType.Count:
                iA = a.iCount;
                iB = b.iCount;
                break;
                
            case eItemSortType.SellPrice:
                iA = a.tiItem.sell_gold;
                iB = b.tiItem.sell_gold;
                break;
        }

        // Equal keys fall back to count, except when sorting by count, and then to serial number.
        // With bDesc set both tie-breaks run ascending; otherwise they run descending.
        if (iA == iB)
        {
            int iResult = 0;

            // 개수 정렬이 아닌경우이고 아이템의 개수가 같다면 현재 아이템의 개수로 정렬
            if (sortType != eItemSortType.Count)
            {
                if (bDesc)
                    iResult = Comparer.Default.Compare(a.iCount, b.iCount);
                else
                    iResult = Comparer.Default.Compare(b.iCount, a.iCount);
            }

            // 같으면 획득한 순서라서 SN 으로 정렬
            if (iResult == 0)
            {
                if (bDesc)
                    return Comparer.Default.Compare(a.iSN, b.iSN);
                else
                    return Comparer.Default.Compare(b.iSN, a.iSN);
            }
            return iResult;
        }


        if (bDesc)
        {
            if( iA < iB )
                return 1;
        }
        else
        {
            if (iA > iB)
                return 1;
        }

        return -1;
    }

    /// <summary>
    /// Uses the same ±1 scheme as CompareByItemSortType; ties fall back to the decrypted item index
    /// and then to serial number.
    /// </summary>
    public static int CompareByEquipItemSortType(P3Item a, P3Item b)
    {
        int iA = a.iIndex;
        int iB = b.iIndex;
        bool bDesc = P3GlobalDatas.bDescSort;

        eEquipItemSortType sortType = (eEquipItemSortType)P3GlobalDatas.aCurrSortType[(int)UIItemListPanel.eItemListKindType.Equip];

        switch (sortType)
        {
            case eEquipItemSortType.Grade:
                iA = a.tiItem.grade;
                iB = b.tiItem.grade;
                break;
            case eEquipItemSortType.ATT:
                iA = a.GetCombatStat(eCombatStatType.Attack);
                iB = b.GetCombatStat(eCombatStatType.Attack);
                break;
            case eEquipItemSortType.DEF:
                iA = a.GetCombatStat(eCombatStatType.Defense);
                iB = b.GetCombatStat(eCombatStatType.Defense);
                break;
            case eEquipItemSortType.HP:
                iA = a.GetCombatStat(eCombatStatType.HP);
                iB = b.GetCombatStat(eCombatStatType.HP);
                break;
        }

        if (iA == iB)
        {
            int iResult = 0;

            if (bDesc)
                iResult = Comparer.Default.Compare(Util.Decrypt(a.iIndex), Util.Decrypt(b.iIndex));
            else
                iResult = Comparer.Default.Compare(Util.Decrypt(b.iIndex), Util.Decrypt(a.iIndex));

            if (iResult == 0)
            {
                if (bDesc)
                    return Comparer.Default.Compare(a.iSN, b.iSN);
                else
                    return Comparer.Default.Compare(b.iSN, a.iSN);
            }

            return iResult;
        }

        if (bDesc)
        {
            if( iA < iB )
                return 1;
        }
        else
        {
            if (iA > iB)
                return 1;
        }

        return -1;
    }

    public static bool IsStackableItem(P3Item item)
    {
        if (item == null)
            return false;

        // The item must have a table row, since tiItem is dereferenced without a check.
        eItemType itemType = (eItemType)Util.Decrypt(item.tiItem.item_type);

        switch (itemType)
        {
            case eItemType.Element:
            case eItemType.Etc:
            case eItemType.Material:
            case eItemType.Consume:
                return true;
        }
        return false;
    }

    public static int GetTotalBuyGold(P3Item item)
    {
        if (item == null)
            return 0;

        if (IsStackableItem(item))
        {
            // Stackable prices scale with the stack: 5 items at 20 gold cost 100.
            return item.tiItem.buy_gold * item.iCount;
        }

        return item.tiItem.buy_gold;
    }

    public static int GetTotalBuyJewel(P3Item item)
    {
        if (item == null)
            return 0;

        if (IsStackableItem(item))
        {
            return item.tiItem.buy_jewel * item.iCount;
        }

        return item.tiItem.buy_jewel;
    }

    public static int GetTotalSellGold(P3Item item)
    {
        if (item == null)
            return 0;

        if (IsStackableItem(item))
        {
            return item.tiItem.sell_gold * item.iCount;
        }

        return item.tiItem.sell_gold;
    }

    public bool IsHaveStatValue()
    {
        if (tiItem == null)
            return false;

        return tiItem.item_type == (int)eItemType.Ring || tiItem.item_type == (int)eItemType.Earring;
    }

    public int GetItemOptRate(eItemOptType itemOptType)
    {
        int iRetVal = 0;

        switch (itemOptType)
        {
            // All four option types read the same item_opt_rate; any other type gives 0.
            case eItemOptType.Gold:
                iRetVal = tiItem.item_opt_rate;
                break;
            case eItemOptType.Exp:
                iRetVal = tiItem.item_opt_rate;
                break;
            case eItemOptType.Critical:
                iRetVal = tiItem.item_opt_rate;
                break;
            case eItemOptType.Evade:
                iRetVal = tiItem.item_opt_rate;
                break;
        }

        if (iRetVal != 0 && iEnchantLevel > 0)
        {
            P3TIItemEnchantUpStat tiItemUpStat = (P3TIItemEnchantUpStat)P3TableMgr.Instance.GetData(eTableType.ItemEnchantUpStat, iEnchantLevel);

            if (tiItemUpStat != null)
            {
                // up_stat_rate is a percentage: a rate of 10 with up_stat_rate 50 becomes floor(10
                // * 1.5) = 15.
                iRetVal = (int)Mathf.FloorToInt( iRetVal * (1f + ((int)tiItemUpStat.up_stat_rate * 0.01f)) );
            }
        }

        return iRetVal;
    }

    public int GetCombatStat(eCombatStatType combatStatType)
    {
        // Recomputes the stats while _bCombatStatUpdated is false.
        if (!_bCombatStatUpdated)
            UpdateCombatStats();

        return Util.Decrypt(aTotalCombatStat[(int)combatStatType]);
    }

    public int GetBonusCombatStat(eCombatStatType combatStatType)
    {
        if (tiItemEnchant == null)
            return 0;

        int iIndex = (int)combatStatType;
        int iAddValue = 0;

        for (int i = 1; i < 4; ++i)
        {
            // Example: 2 grade-1 bonuses worth 5 each and 1 grade-3 bonus worth 20 give 2 * 5 + 1
            // * 20 = 30.
            iAddValue += (int)aBonusCombatStatCounts[iIndex, i] * tiItemEnchant.aBonusCombatStat[iIndex, i];
        }

        return iAddValue;
    }

    public void SetItemCombatStatString(eCombatStatType combatStatType, out string strText)
    {
        int iAddValue = 0;

        // The difference from the table base value is shown in color. Example: a total of 120 over
        // a base of 100 shows 120 followed by (+20) in blue; a negative difference shows in red.
        iAddValue = GetCombatStat(combatStatType) - Util.Decrypt(tiItem.aCombatStats[(int)combatStatType]);

        if (iAddValue > 0)
        {
            strText = string.Format( "{0}[c][507cfd](+{1})[-][/c]", GetCombatStat(combatStatType), iAddValue);
            
        }
        else if (iAddValue < 0)
        {
            strText = string.Format( "{0}[c][FF0000]({1})[-][/c]", GetCombatStat(combatStatType), iAddValue);
        }
        else
        {
            strText = string.Format("{0}", GetCombatStat(combatStatType));
        }
    }

    public void SetItemCombatStatString(eCombatStatType combatStatType, out string strStat, out string strAddStat)
    {
        int iAddValue = 0;

        // Splits the same output into a value string and a delta string; the delta is empty when
        // there is no difference.
        iAddValue = GetCombatStat(combatStatType) - Util.Decrypt(tiItem.aCombatStats[(int)combatStatType]);

        strStat = string.Format("{0}", GetCombatStat(combatStatType));

        if (iAddValue > 0)
        {
            strAddStat = string.Format("[c][507cfd](+{0})[-][/c]", iAddValue);
        }
        else if (iAddValue < 0)
        {
            strAddStat = string.Format("[c][ff0000]({0})[-][/c]", iAddValue);
        }
        else
        {
            strAddStat = string.Empty;
        }
    }

    public void SetItemCombatStatCompareString(P3Item compareItem, eCombatStatType combatStatType, out string strStat)
    {
        int iAddValue = 0;

        // With no item to compare against, the whole value counts as a gain. Example: 80 against
        // 95 shows 80 with a red ▼15.
        if (compareItem != null)
        {
            iAddValue = GetCombatStat(combatStatType) - compareItem.GetCombatStat(combatStatType);
        }
        else
        {
            iAddValue = GetCombatStat(combatStatType);
        }

        strStat = string.Format("{0}", GetCombatStat(combatStatType));

        if (iAddValue > 0)
        {
            strStat = string.Format("{0}[c][507cfd]▲{1}[-][/c]", GetCombatStat(combatStatType), iAddValue);

        }
        else if (iAddValue < 0)
        {
            strStat = string.Format("{0}[c][FF0000]▼{1}[-][/c]", GetCombatStat(combatStatType), Mathf.Abs(iAddValue));
        }
        else
        {
            strStat = string.Format("{0}", GetCombatStat(combatStatType));
        }
    }

    public void SetItemCombatStatCompareString(P3Item compareItem, eCombatStatType combatStatType, out string strStat, out string strAddStat)
    {
        int iAddValue = 0;

        // Splits the same comparison into a value string and an arrow string; the arrow string is
        // empty when both values are equal.
        if (compareItem != null)
        {
            iAddValue = GetCombatStat(combatStatType) - compareItem.GetCombatStat(combatStatType);
        }
        else
        {
            iAddValue = GetCombatStat(combatStatType);
        }

        strStat = string.Format("{0}", GetCombatStat(combatStatType));

        if (iAddValue > 0)
        {
            strAddStat = string.Format("[c][507cfd]▲{0}[-][/c]", iAddValue);
        }
        else if (iAddValue < 0)
        {
            strAddStat = string.Format("[c][ff0000]▼{0}[-][/c]", Mathf.Abs(iAddValue));
        }
        else
        {
            strAddStat = string.Empty;
        }
    }

    public bool IsAddableCombatStatType(eCombatStatType combatStatType)
    {
        if (this.tiItemEnchant == null)
            return false;

        int iIndex = (int)combatStatType;

        // A stat type can be added if any of its grade 1 to 3 rates is positive.
        for (int i = 1; i < 4; ++i)
        {
            if (this.tiItemEnchant.aBonusCombatStatRate[iIndex, i] > 0)
                return true;
        }

        return false;
    }
}
