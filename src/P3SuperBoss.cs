/*
 * Keeps one super boss's state for the player in ObscuredInt fields: table indexes, level, HP,
 * total damage, battle state and how many clears remain. SetInfo fills the record locally from a
 * dungeon super boss table row, and NProc_SetInfo fills it from a server BossFloor. Both cache the
 * table rows that the JSON-ignored properties would otherwise load lazily. GetMaxHp derives HP for
 * a monster and level, NewSummon uses it after a win, and Compare orders bosses by the globally
 * chosen sort type.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class P3SuperBoss
{
    public long iUserSN;
    public ObscuredInt iDungeonSuperBossIndex;
    public ObscuredInt iMonsterIndex;
    public ObscuredInt iLevel;
    public ObscuredInt iMaxHP;
    public ObscuredInt iHP;
    public ObscuredInt iTotalDamage;

    public eSuperBossState state;
    /// <summary>
    /// The manager's GetSuperBossCount counts this boss while this is above zero; SetInfo and
    /// NewSummon set it to 1.
    /// </summary>
    public int iClearableCount;

    /// <summary>
    /// Cache behind tiMonster: code that changes iMonsterIndex must clear or reload it, as SetInfo
    /// and NewSummon do, or the property keeps returning the old row.
    /// </summary>
    P3TIMonster _tiMonster;
    [Newtonsoft.Json.JsonIgnore]
    public P3TIMonster tiMonster
    {
        get
        {
            // With nothing cached and an index of 0 or less, this returns null on every call.
            if (_tiMonster == null && iMonsterIndex > 0)
            {
                _tiMonster = (P3TIMonster)P3TableMgr.Instance.GetData(eTableType.Monster, iMonsterIndex);
            }
            return _tiMonster;
        }
    }

    P3TIDungeonSuperBoss _tiDungeonSuperBoss;
    [Newtonsoft.Json.JsonIgnore]
    public P3TIDungeonSuperBoss tiDungeonSuperBoss
    {
        get
        {
            if (_tiDungeonSuperBoss == null && iDungeonSuperBossIndex > 0)
            {
                _tiDungeonSuperBoss = (P3TIDungeonSuperBoss)P3TableMgr.Instance.GetData(eTableType.DungeonSuperBoss, iDungeonSuperBossIndex);
            }
            return _tiDungeonSuperBoss;
        }
    }

    public void LoadLate()
    {
    }

    /// <summary>
    /// Sets up a fresh boss for a table row: its monster is the row's mob1_index at the row's
    /// max_level, with full HP, Battle state and one clear available.
    /// </summary>
    public void SetInfo(int iDungeonSuperBossIndex)
    {
        this.iDungeonSuperBossIndex = iDungeonSuperBossIndex;
        if (iDungeonSuperBossIndex > 0)
        {
            _tiDungeonSuperBoss = (P3TIDungeonSuperBoss)P3TableMgr.Instance.GetData(eTableType.DungeonSuperBoss, iDungeonSuperBossIndex);
        }

        // This looks up the monster index held before the call; the row's mob1_index is copied
        // a few lines below, where this cached row is cleared.
        if (iMonsterIndex > 0)
        {
            _tiMonster = (P3TIMonster)P3TableMgr.Instance.GetData(eTableType.Monster, iMonsterIndex);
        }

        // GetMaxHp reads this.iDungeonSuperBossIndex, so the assignment at the top of this method
        // must come first.
        iMaxHP = GetMaxHp(_tiDungeonSuperBoss.mob1_index, _tiDungeonSuperBoss.max_level);
        iHP = iMaxHP;
        iMonsterIndex = _tiDungeonSuperBoss.mob1_index;
        _tiMonster = null;
        iLevel = _tiDungeonSuperBoss.max_level;
        state = eSuperBossState.Battle;
        iClearableCount = 1;
    }
    
    /// <summary>
    /// Scans every ItemDrop row from id 1 to the table count and keeps those whose drop_group_index
    /// equals reward1_dropgroup. Their names are joined with commas, and the result is empty when
    /// none match. For example, matching rows of type 4 then type 1 give the gold label, a comma,
    /// and then the item's name.
    /// </summary>
    public string GetRewardString()
    {
        int iGroupCount = tiDungeonSuperBoss.reward1_dropgroup;
        int itemDropCount = P3TableMgr.Instance.GetCount(eTableType.ItemDrop);
        int count = 0;
        string strShow = string.Empty;
        for (int j = 1; j <= itemDropCount; j++)
        {
            P3TIItemDrop p3TiItemDrop = (P3TIItemDrop)P3TableMgr.Instance.GetData(eTableType.ItemDrop, j);
            if (iGroupCount == p3TiItemDrop.drop_group_index)
            {
                if (count != 0)
                {
                    strShow = string.Format("{0}{1}", strShow, ",");
                }
                count++;

                // Types 4 and 3 use fixed localized labels, 2 and 1 look up a character or item
                // row by item_index, and any other type gets an unknown-reward label.
                if (p3TiItemDrop.type == 4)
                    strShow = string.Format("{0}{1}", strShow, Util.NSL("골드"));
                else if (p3TiItemDrop.type == 3)
                    strShow = string.Format("{0}{1}", strShow, Util.NSL("캐쉬"));
                else if (p3TiItemDrop.type == 2)
                {
                    P3TICharacter p3TiCharacter = (P3TICharacter)P3TableMgr.Instance.GetData(eTableType.Character, p3TiItemDrop.item_index);
                    strShow = string.Format("{0}{1}", strShow, p3TiCharacter.NSL_name());
                }
                else if (p3TiItemDrop.type == 1)
                {
                    P3TIItem p3TiItem = (P3TIItem)P3TableMgr.Instance.GetData(eTableType.Item, p3TiItemDrop.item_index);
                    strShow = string.Format("{0}{1}", strShow, p3TiItem.NSL_name());
                }
                else
                    strShow = string.Format("{0}{1}", strShow, Util.NSL("알려지지 않은 보상"));
            }
        }
        return strShow;
    }

    /// <summary>
    /// Overwrites every field from the server record, then caches both table rows so the properties
    /// need no later lookup.
    /// </summary>
    public void NProc_SetInfo(dralelor.BossFloor bf)
    {
        iUserSN = bf.user_sn;
        iDungeonSuperBossIndex = bf.boss_table_index;
        iMonsterIndex = bf.boss_code;
        iLevel = bf.boss_level;
        iMaxHP = bf.boss_max_hp;
        iHP = bf.boss_hp;
        state = bf.state;
        iClearableCount = bf.clear_count;

        if (iDungeonSuperBossIndex > 0)
        {
            _tiDungeonSuperBoss = (P3TIDungeonSuperBoss)P3TableMgr.Instance.GetData(eTableType.DungeonSuperBoss, iDungeonSuperBossIndex);
        }

        if (iMonsterIndex > 0)
        {
            _tiMonster = (P3TIMonster)P3TableMgr.Instance.GetData(eTableType.Monster, iMonsterIndex);
        }
    }

    /// <summary>
    /// Builds a temporary P3Monster only to resolve grade, stat index and propensity through the
    /// boss row; only the HP number leaves the method.
    /// </summary>
    int GetMaxHp(int index, int iLevel)
    {
         P3TIMonster monsterData = (P3TIMonster)P3TableMgr.Instance.GetData(eTableType.Monster, index);
        P3Monster monster = new P3Monster();
        monster.index = monsterData.index;
        monster.name = monsterData.NSL_name();
        monster.iLv = iLevel;
        monster.is_super = false;
        monster.element_level = 1;
        monster.element_count = 1;
        monster.tiMonster = monsterData;

        int iDungeonSuperBossIndex = this.iDungeonSuperBossIndex;
        P3TIDungeonSuperBoss p3TiDsb = (P3TIDungeonSuperBoss)P3TableMgr.Instance.GetData(eTableType.DungeonSuperBoss, iDungeonSuperBossIndex);
        // 몬스터 등급, 스텟 인덱스, 성향, 전투력 스케일 찾기
        p3TiDsb.GetMonsterData(monsterData.index, ref monster.grade, ref monster.field_scale, ref monster.battle_scale
            , ref monster.monster_type, ref monster.stat_index, ref monster.Propensity);
        
        monster.SetMonsterGradeDatas();

        // 스텟
        P3TICharacterStat tiCharacterStat = (P3TICharacterStat)P3TableMgr.Instance.GetData(eTableType.CharacterStat, monster.stat_index);
        P3TICharacterPropensity tiCharacterPropensity = (P3TICharacterPropensity)P3TableMgr.Instance.GetData(eTableType.CharacterPropensity, monster.Propensity);
        monster.tiCharacterPropensity = tiCharacterPropensity;
        monster.tiCharacterStat = tiCharacterStat;

        // HP grows linearly from level 1. With stat hp 100 and max_up_hp 10, propensity hp 20 and
        // up_hp 5, level 3 gives 120 + 30 = 150.
        int iHp = tiCharacterStat.hp + tiCharacterStat.max_up_hp * (iLevel - 1); 
        int ipHp = tiCharacterPropensity.hp + tiCharacterPropensity.up_hp * (iLevel - 1);
        iHp += ipHp;
        monster.arrCombatStats[(int)eCharacterStatType.MaxHp] = iHp;

        return iHp;        
    }

    /// <summary>
    /// Prepares the next fight. Battle keeps HP as is, _None and Lose refill HP, and Win moves to
    /// monster index + 1 at the same level with newly computed full HP. Any other state returns
    /// without touching state or iClearableCount.
    /// </summary>
    public void NewSummon()
    {
        switch (state)
        {
            case eSuperBossState.Battle:
                break;
            case eSuperBossState._None:
            case eSuperBossState.Lose:
                iHP = iMaxHP;
                break;
            case eSuperBossState.Win:
                iMonsterIndex++;
                _tiMonster = (P3TIMonster)P3TableMgr.Instance.GetData(eTableType.Monster, iMonsterIndex);
                iMaxHP = GetMaxHp(iMonsterIndex, iLevel);
                iHP = iMaxHP;
                break;
            default:
                return;
        }

        state = eSuperBossState.Battle;
        iClearableCount = 1;
    }

    /// <summary>
    /// Static comparison for sorting bosses; null on either side compares equal.
    /// </summary>
    public static int Compare(P3SuperBoss a, P3SuperBoss b)
    {
        if (a == null || b == null)
            return 0;

        bool bAbb = true;

        // Only MinHP orders by current HP ascending; ties and every other sort type fall through
        // to ascending table index.
        eSuperBossSortType sortTypeTemp = (eSuperBossSortType)P3GlobalDatas.aCurrSortType[(int)ePartyEtcSortType.Array_SuperBoss];
        int iResult = 0;
        switch (sortTypeTemp)
        {
            case eSuperBossSortType.MinHP:
                {
                    if (bAbb) iResult = Comparer.Default.Compare((int)a.iHP, (int)b.iHP);
                    else iResult = Comparer.Default.Compare((int)b.iHP, (int)a.iHP);
                }
                break;
        }
        if (iResult == 0)
        {
            if (bAbb) iResult = Comparer.Default.Compare((int)a.iDungeonSuperBossIndex, (int)b.iDungeonSuperBossIndex);
            else iResult = Comparer.Default.Compare((int)b.iDungeonSuperBossIndex, (int)a.iDungeonSuperBossIndex);
        }

        return iResult;
    }
}
