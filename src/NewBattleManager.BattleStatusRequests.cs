/*
 * Builds battle-status requests for PvP, wave, giant boss, super boss and dungeon battles. Each
 * one copies every unit in m_CharsList and m_EnemyList into a per-unit stat record and passes the
 * finished packet to BattleNetWork.Instance. Every request method takes its win and final flags
 * from the caller, walks both lists in order and sends only when at least one list has entries.
 * The same lists feed the character lookup and the death-animation helper, and m_CharsLiveList
 * feeds the formation check, so each result reflects the lists as they stand at the moment of the
 * call. InitConstantTable copies numbered rows of the constant table into battle tuning fields,
 * and two properties expose the action manager and set the super boss element rate.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class NewBattleManager : MonoBehaviour
{
    #region Declaration

    /// <summary>
    /// Members carry no explicit values, so they are numbered from 0 in declaration order;
    /// inserting a member in the middle shifts the value of every member after it.
    /// </summary>
    enum eState
    {
        Ready,
        Start,
        PlayerAllDead,
        MonserAllDead,
        Finish,
        Disconnect,

        WaveMonsterAllDead,
        GiantBossAllDead,
        GiantBossRetreat,
        GiantBossChildAllDead,
        GiantBossNextPhase,
        CastlePlayerAllDead,
        CastlePlayerNextPhase,
        CastleEnemyAllDead,
        CastleEnemyNextPhase,
    }

    #endregion

    #region Member Field

    #endregion Member Field

    #region Property


    #endregion Property

    #region Function

    /// <summary>
    /// Reports both sides of a PvP fight: player heroes go into myHeros and opposing units into
    /// vsHeros. Unlike the monster-based requests below, both sides use total combat stats, since
    /// the opponents are heroes as well.
    /// </summary>
    public void ReqPvPBattleStatus(bool IsWin, bool IsFinal)
    {
        // A fresh packet is built on every call, so the myHeros and vsHeros lists start empty and
        // nothing from an earlier report carries over.
        dralelor.ReqPvPBattleStatus req_packet = new dralelor.ReqPvPBattleStatus();
        dralelor.BattleStatusHero myHeroesData = null;
        dralelor.BattleStatusHero vsHeroesData = null;

        req_packet.is_final = IsFinal;
        req_packet.is_win = IsWin;

        // One record per hero, added in list order. With three heroes, myHeros ends with three
        // entries in the same order as m_CharsList.
        for (int i = 0; i < m_CharsList.Count; i++)
        {
            myHeroesData = new dralelor.BattleStatusHero();

            myHeroesData.sn = m_CharsList[i].GetSN();
            myHeroesData.stat = new dralelor.Stat();
            // Each stat is cast from the value GetTotalCombatStats returns to int. If that value
            // is fractional, the cast truncates toward zero, so a total attack of 152.7 is sent as
            // 152.
            myHeroesData.stat.attack = (int)m_CharsList[i].GetTotalCombatStats(eCombatStatType.Attack);
            myHeroesData.stat.attack_speed = (int)m_CharsList[i].GetTotalCombatStats(eCombatStatType.AttackSpeed);
            myHeroesData.stat.critical = (int)m_CharsList[i].GetTotalCombatStats(eCombatStatType.Critical);
            myHeroesData.stat.defence = (int)m_CharsList[i].GetTotalCombatStats(eCombatStatType.Defense);
            myHeroesData.stat.evade = (int)m_CharsList[i].GetTotalCombatStats(eCombatStatType.Evade);
            // hp is the unit's current hit points, while max_hp comes from the HP combat stat.
            // Together they tell the server how much health is left, for example 340 of 500.
            myHeroesData.stat.hp = (int)m_CharsList[i].hp;
            myHeroesData.stat.max_hp = (int)m_CharsList[i].GetTotalCombatStats(eCombatStatType.HP);

            req_packet.myHeros.Add(myHeroesData);
        }

        // Enemy serial numbers are cast to int before they are stored, whereas hero serial numbers
        // are assigned without a cast.
        for (int i = 0; i < m_EnemyList.Count; i++)
        {
            vsHeroesData = new dralelor.BattleStatusHero();

            vsHeroesData.sn = (int)m_EnemyList[i].GetSN();
            vsHeroesData.stat = new dralelor.Stat();
            vsHeroesData.stat.attack = (int)m_EnemyList[i].GetTotalCombatStats(eCombatStatType.Attack);
            vsHeroesData.stat.attack_speed = (int)m_EnemyList[i].GetTotalCombatStats(eCombatStatType.AttackSpeed);
            vsHeroesData.stat.critical = (int)m_EnemyList[i].GetTotalCombatStats(eCombatStatType.Critical);
            vsHeroesData.stat.defence = (int)m_EnemyList[i].GetTotalCombatStats(eCombatStatType.Defense);
            vsHeroesData.stat.evade = (int)m_EnemyList[i].GetTotalCombatStats(eCombatStatType.Evade);
            vsHeroesData.stat.hp = (int)m_EnemyList[i].hp;
            vsHeroesData.stat.max_hp = (int)m_EnemyList[i].GetTotalCombatStats(eCombatStatType.HP);

            req_packet.vsHeros.Add(vsHeroesData);
        }

        // The packet is sent only if at least one side has units. With both lists empty, the
        // packet is built and then dropped, and no request goes out.
        if (m_CharsList.Count > 0 || m_EnemyList.Count > 0)
        {
            BattleNetWork.Instance.ReqPvPBattleStatus(req_packet);
        }
    }

    /// <summary>
    /// Wave battles are reported to the server as an abyss dungeon status. Heroes go into heros
    /// with total stats, and enemies go into monsters with base stats.
    /// </summary>
    public void ReqWaveBattleStatus(bool IsWin, bool IsFinal)
    {
        // BattleStatusMonster records are used for the enemy side here, in place of the hero
        // records used by the PvP request.
        dralelor.ReqAbyssDungeonBattleStatus req_packet = new dralelor.ReqAbyssDungeonBattleStatus();
        dralelor.BattleStatusHero heroesData = null;
        dralelor.BattleStatusMonster monstorsData = null;

        req_packet.is_final = IsFinal;
        req_packet.is_win = IsWin;

        for (int i = 0; i < m_CharsList.Count; i++)
        {
            heroesData = new dralelor.BattleStatusHero();

            heroesData.sn = m_CharsList[i].GetSN();
            heroesData.stat = new dralelor.Stat();
            heroesData.stat.attack = (int)m_CharsList[i].GetTotalCombatStats(eCombatStatType.Attack);
            heroesData.stat.attack_speed = (int)m_CharsList[i].GetTotalCombatStats(eCombatStatType.AttackSpeed);
            heroesData.stat.critical = (int)m_CharsList[i].GetTotalCombatStats(eCombatStatType.Critical);
            heroesData.stat.defence = (int)m_CharsList[i].GetTotalCombatStats(eCombatStatType.Defense);
            heroesData.stat.evade = (int)m_CharsList[i].GetTotalCombatStats(eCombatStatType.Evade);
            heroesData.stat.hp = (int)m_CharsList[i].hp;
            heroesData.stat.max_hp = (int)m_CharsList[i].GetTotalCombatStats(eCombatStatType.HP);

            req_packet.heros.Add(heroesData);
        }

        for (int i = 0; i < m_EnemyList.Count; i++)
        {
            monstorsData = new dralelor.BattleStatusMonster();

            monstorsData.sn = (int)m_EnemyList[i].GetSN();
            monstorsData.stat = new dralelor.Stat();
            // Monsters are reported with GetCombatBaseStats rather than GetTotalCombatStats, so
            // any stat changes that only the total includes are not sent for them.
            monstorsData.stat.attack = (int)m_EnemyList[i].GetCombatBaseStats(eCombatStatType.Attack);
            monstorsData.stat.attack_speed = (int)m_EnemyList[i].GetCombatBaseStats(eCombatStatType.AttackSpeed);
            monstorsData.stat.critical = (int)m_EnemyList[i].GetCombatBaseStats(eCombatStatType.Critical);
            monstorsData.stat.defence = (int)m_EnemyList[i].GetCombatBaseStats(eCombatStatType.Defense);
            monstorsData.stat.evade = (int)m_EnemyList[i].GetCombatBaseStats(eCombatStatType.Evade);
            monstorsData.stat.hp = (int)m_EnemyList[i].hp;
            // max_hp also comes from the base HP stat, so the current hp may be compared against a
            // base maximum rather than a total one.
            monstorsData.stat.max_hp = (int)m_EnemyList[i].GetCombatBaseStats(eCombatStatType.HP);

            req_packet.monsters.Add(monstorsData);
        }

        // The same guard as the other requests applies: nothing is sent when both unit lists are
        // empty.
        if (m_CharsList.Count > 0 || m_EnemyList.Count > 0)
        {
            BattleNetWork.Instance.ReqAbyssDungeonBattleStatus(req_packet);
        }
    }

    /// <summary>
    /// Builds the same hero and monster layout as the wave request, but in the giant boss packet
    /// type and sent through the giant boss endpoint.
    /// </summary>
    public void ReqGiantBossBattleStatus(bool IsWin, bool IsFinal)
    {
        dralelor.ReqGiantBossBattleStatus req_packet = new dralelor.ReqGiantBossBattleStatus();
        dralelor.BattleStatusHero heroesData = null;
        dralelor.BattleStatusMonster monstorsData = null;

        req_packet.is_final = IsFinal;
        req_packet.is_win = IsWin;

        // A warning-level log line is written on every call, before any hero or monster is copied.
        Debug.LogWarning("ReqGiantBossBattleStatus");
        for (int i = 0; i < m_CharsList.Count; i++)
        {
            heroesData = new dralelor.BattleStatusHero();

            heroesData.sn = m_CharsList[i].GetSN();
            heroesData.stat = new dralelor.Stat();
            heroesData.stat.attack = (int)m_CharsList[i].GetTotalCombatStats(eCombatStatType.Attack);
            heroesData.stat.attack_speed = (int)m_CharsList[i].GetTotalCombatStats(eCombatStatType.AttackSpeed);
            heroesData.stat.critical = (int)m_CharsList[i].GetTotalCombatStats(eCombatStatType.Critical);
            heroesData.stat.defence = (int)m_CharsList[i].GetTotalCombatStats(eCombatStatType.Defense);
            heroesData.stat.evade = (int)m_CharsList[i].GetTotalCombatStats(eCombatStatType.Evade);
            heroesData.stat.hp = (int)m_CharsList[i].hp;
            heroesData.stat.max_hp = (int)m_CharsList[i].GetTotalCombatStats(eCombatStatType.HP);

            req_packet.heros.Add(heroesData);
        }

        for (int i = 0; i < m_EnemyList.Count; i++)
        {
            monstorsData = new dralelor.BattleStatusMonster();

            monstorsData.sn = (int)m_EnemyList[i].GetSN();
            monstorsData.stat = new dralelor.Stat();
            monstorsData.stat.attack = (int)m_EnemyList[i].GetCombatBaseStats(eCombatStatType.Attack);
            monstorsData.stat.attack_speed = (int)m_EnemyList[i].GetCombatBaseStats(eCombatStatType.AttackSpeed);
            monstorsData.stat.critical = (int)m_EnemyList[i].GetCombatBaseStats(eCombatStatType.Critical);
            monstorsData.stat.defence = (int)m_EnemyList[i].GetCombatBaseStats(eCombatStatType.Defense);
            monstorsData.stat.evade = (int)m_EnemyList[i].GetCombatBaseStats(eCombatStatType.Evade);
            monstorsData.stat.hp = (int)m_EnemyList[i].hp;
            monstorsData.stat.max_hp = (int)m_EnemyList[i].GetCombatBaseStats(eCombatStatType.HP);

            req_packet.monsters.Add(monstorsData);
        }

        if (m_CharsList.Count > 0 || m_EnemyList.Count > 0)
        {
            BattleNetWork.Instance.ReqGiantBossBattleStatus(req_packet);
        }
    }

    /// <summary>
    /// Has the same structure as the giant boss request, with heroes using total stats and monsters
    /// using base stats. It uses the super boss packet and endpoint.
    /// </summary>
    public void ReqSuperBossBattleStatus(bool IsWin, bool IsFinal)
    {
        dralelor.ReqSuperBossBattleStatus req_packet = new dralelor.ReqSuperBossBattleStatus();
        dralelor.BattleStatusHero heroesData = null;
        dralelor.BattleStatusMonster monstorsData = null;

        req_packet.is_final = IsFinal;
        req_packet.is_win = IsWin;

        for (int i = 0; i < m_CharsList.Count; i++)
        {
            heroesData = new dralelor.BattleStatusHero();

            heroesData.sn = m_CharsList[i].GetSN();
            heroesData.stat = new dralelor.Stat();
            heroesData.stat.attack = (int)m_CharsList[i].GetTotalCombatStats(eCombatStatType.Attack);
            heroesData.stat.attack_speed = (int)m_CharsList[i].GetTotalCombatStats(eCombatStatType.AttackSpeed);
            heroesData.stat.critical = (int)m_CharsList[i].GetTotalCombatStats(eCombatStatType.Critical);
            heroesData.stat.defence = (int)m_CharsList[i].GetTotalCombatStats(eCombatStatType.Defense);
            heroesData.stat.evade = (int)m_CharsList[i].GetTotalCombatStats(eCombatStatType.Evade);
            heroesData.stat.hp = (int)m_CharsList[i].hp;
            heroesData.stat.max_hp = (int)m_CharsList[i].GetTotalCombatStats(eCombatStatType.HP);

            req_packet.heros.Add(heroesData);
        }

        for (int i = 0; i < m_EnemyList.Count; i++)
        {
            monstorsData = new dralelor.BattleStatusMonster();

            monstorsData.sn = (int)m_EnemyList[i].GetSN();
            monstorsData.stat = new dralelor.Stat();
            monstorsData.stat.attack = (int)m_EnemyList[i].GetCombatBaseStats(eCombatStatType.Attack);
            monstorsData.stat.attack_speed = (int)m_EnemyList[i].GetCombatBaseStats(eCombatStatType.AttackSpeed);
            monstorsData.stat.critical = (int)m_EnemyList[i].GetCombatBaseStats(eCombatStatType.Critical);
            monstorsData.stat.defence = (int)m_EnemyList[i].GetCombatBaseStats(eCombatStatType.Defense);
            monstorsData.stat.evade = (int)m_EnemyList[i].GetCombatBaseStats(eCombatStatType.Evade);
            monstorsData.stat.hp = (int)m_EnemyList[i].hp;
            monstorsData.stat.max_hp = (int)m_EnemyList[i].GetCombatBaseStats(eCombatStatType.HP);

            req_packet.monsters.Add(monstorsData);
        }

        if (m_CharsList.Count > 0 || m_EnemyList.Count > 0)
        {
            BattleNetWork.Instance.ReqSuperBossBattleStatus(req_packet);
        }
    }

    /// <summary>
    /// Dungeon status adds the total move count from the global puzzle logic to the usual hero and
    /// monster lists.
    /// </summary>
    public void ReqDungeonBattleStatus(bool IsWin, bool IsFinal)
    {
        dralelor.ReqDungeonBattleStatus req_packet = new dralelor.ReqDungeonBattleStatus();
        dralelor.BattleStatusHero heroesData = null;
        dralelor.BattleStatusMonster monstorsData = null;


        // The move counter is read from P3GlobalBattleDatas._puzzlelogic when the packet is built.
        // It is cast to int, so any fractional part is dropped.
        req_packet.total_foot_print = (int)P3GlobalBattleDatas._puzzlelogic.TotalMoveCounter;

        req_packet.is_final = IsFinal;
        req_packet.is_win = IsWin;

        for (int i = 0; i < m_CharsList.Count; i++)
        {
            heroesData = new dralelor.BattleStatusHero();

            heroesData.sn = m_CharsList[i].GetSN();
            heroesData.stat = new dralelor.Stat();
            heroesData.stat.attack = (int)m_CharsList[i].GetTotalCombatStats(eCombatStatType.Attack);
            heroesData.stat.attack_speed = (int)m_CharsList[i].GetTotalCombatStats(eCombatStatType.AttackSpeed);
            heroesData.stat.critical = (int)m_CharsList[i].GetTotalCombatStats(eCombatStatType.Critical);
            heroesData.stat.defence = (int)m_CharsList[i].GetTotalCombatStats(eCombatStatType.Defense);
            heroesData.stat.evade = (int)m_CharsList[i].GetTotalCombatStats(eCombatStatType.Evade);
            heroesData.stat.hp = (int)m_CharsList[i].hp;
            heroesData.stat.max_hp = (int)m_CharsList[i].GetTotalCombatStats(eCombatStatType.HP);

            req_packet.heros.Add(heroesData);

            // Each of the three branches logs a warning with the hero's serial number, for serial
            // numbers 1, 2 or 3. Other serial numbers are added without a log line.
            if (heroesData.sn == 1)
            {
                Debug.LogWarning("StatusHero = " + heroesData.sn);
            }
            else if (heroesData.sn == 2)
            {
                Debug.LogWarning("StatusHero = " + heroesData.sn);
            }
            else if (heroesData.sn == 3)
            {
                Debug.LogWarning("StatusHero = " + heroesData.sn);
            }
        }

        for (int i = 0; i < m_EnemyList.Count; i++)
        {
            monstorsData = new dralelor.BattleStatusMonster();

            monstorsData.sn = (int)m_EnemyList[i].GetSN();
            monstorsData.stat = new dralelor.Stat();
            monstorsData.stat.attack = (int)m_EnemyList[i].GetCombatBaseStats(eCombatStatType.Attack);
            monstorsData.stat.attack_speed = (int)m_EnemyList[i].GetCombatBaseStats(eCombatStatType.AttackSpeed);
            monstorsData.stat.critical = (int)m_EnemyList[i].GetCombatBaseStats(eCombatStatType.Critical);
            monstorsData.stat.defence = (int)m_EnemyList[i].GetCombatBaseStats(eCombatStatType.Defense);
            monstorsData.stat.evade = (int)m_EnemyList[i].GetCombatBaseStats(eCombatStatType.Evade);
            monstorsData.stat.hp = (int)m_EnemyList[i].hp;
            monstorsData.stat.max_hp = (int)m_EnemyList[i].GetCombatBaseStats(eCombatStatType.HP);

            req_packet.monsters.Add(monstorsData);
        }

        // When both lists are empty, the move count gathered above is not sent either.
        if (m_CharsList.Count > 0 || m_EnemyList.Count > 0)
        {
            BattleNetWork.Instance.ReqDungeonBattleStatus(req_packet);
        }
    }

    /// <summary>
    /// Adds two reward entries to the wave reward panel and refreshes the parent list after each
    /// one. It then triggers the reward manager with this component's GameObject.
    /// </summary>
    private void Test()
    {
        GameObject newGO = null;
        int reward_item_sn = -1;
        // The first entry is a Material with serial -1 and the second a Box with serial 1, each
        // with a count of 1.
        newGO = panelRewardMgrForWave.AddRewardItem(eBattleRewardType.Material, reward_item_sn, 1);
        // The refresh reads UIBattleRewardListObjMgr from the parent of the returned object. The
        // created item must therefore sit under a parent that carries that component.
        newGO.transform.parent.GetComponent<UIBattleRewardListObjMgr>().UpdateContents();
        int reward_item_sn2 = 1;
        newGO = panelRewardMgrForWave.AddRewardItem(eBattleRewardType.Box, reward_item_sn2, 1);
        newGO.transform.parent.GetComponent<UIBattleRewardListObjMgr>().UpdateContents();

        // OnReward runs only after both items have been added and their list refreshed.
        rewardItemMgrForWave.OnReward(gameObject);
    }

    /// <summary>
    /// Looks up a hero in m_CharsList by serial number and returns its _P3Base as a P3Character, or
    /// null if no serial number matches.
    /// </summary>
    public P3Character GetCharacter(long Sn)
    {
        P3Character findcharacter = null;
        for (int i = 0; i < m_CharsList.Count; ++i)
        {
            // The loop never breaks, so if two entries share a serial number, the later one in the
            // list wins.
            if (m_CharsList[i].GetSN() == Sn)
            {
                // An explicit cast, so it throws InvalidCastException if the matched entry's
                // _P3Base is not a P3Character.
                findcharacter = (P3Character)m_CharsList[i]._P3Base;
            }
        }

        return findcharacter;
    }

    // 서버 Constant 값을 테이블한테 가져옴.(Battle 로드 시)
    private void InitConstantTable()
    {
        // Each assignment reads the constant-table row with the given id and casts it to
        // P3TIConstant. If GetData returns an object of any other type, that cast throws. The row
        // ids are not read in ascending order, so match a field to its id by the call beside it,
        // not by position.
        P3TIConstant ContstantBFile;
        ContstantBFile = (P3TIConstant)P3TableMgr.Instance.GetData(eTableType.Constant, 1);
        // Integer fields take (int)value, which drops any fraction the table stores, so 2.9
        // becomes 2. The float fields further down keep the full value.
        damage_basic = (int)ContstantBFile.value;

        ContstantBFile = (P3TIConstant)P3TableMgr.Instance.GetData(eTableType.Constant, 2);
        damage_random = (int)ContstantBFile.value;

        ContstantBFile = (P3TIConstant)P3TableMgr.Instance.GetData(eTableType.Constant, 3);
        damage_level_rate = (int)ContstantBFile.value;

        ContstantBFile = (P3TIConstant)P3TableMgr.Instance.GetData(eTableType.Constant, 4);
        damage_rank1 = (int)ContstantBFile.value;

        ContstantBFile = (P3TIConstant)P3TableMgr.Instance.GetData(eTableType.Constant, 5);
        damage_rank2 = (int)ContstantBFile.value;

        ContstantBFile = (P3TIConstant)P3TableMgr.Instance.GetData(eTableType.Constant, 6);
        damage_rank3 = (int)ContstantBFile.value;

        ContstantBFile = (P3TIConstant)P3TableMgr.Instance.GetData(eTableType.Constant, 7);
        damage_rank4 = (int)ContstantBFile.value;

        ContstantBFile = (P3TIConstant)P3TableMgr.Instance.GetData(eTableType.Constant, 8);
        damage_rank5 = (int)ContstantBFile.value;

        // Rows 31 to 35 fill the float fields for global cool time, stat rate and three hp
        // recovery values, without casting away the fraction.
        ContstantBFile = (P3TIConstant)P3TableMgr.Instance.GetData(eTableType.Constant, 31);
        global_cool_time = (float)ContstantBFile.value;
        ContstantBFile = (P3TIConstant)P3TableMgr.Instance.GetData(eTableType.Constant, 32);
        tl_stats_rate = (float)ContstantBFile.value;
        ContstantBFile = (P3TIConstant)P3TableMgr.Instance.GetData(eTableType.Constant, 33);
        hp_recovery_block = (float)ContstantBFile.value;
        ContstantBFile = (P3TIConstant)P3TableMgr.Instance.GetData(eTableType.Constant, 34);
        hp_recovery_element = (float)ContstantBFile.value;
        ContstantBFile = (P3TIConstant)P3TableMgr.Instance.GetData(eTableType.Constant, 35);
        hp_recovery_potion = (float)ContstantBFile.value;
        ContstantBFile = (P3TIConstant)P3TableMgr.Instance.GetData(eTableType.Constant, 42);
        bossmob_mez_resist = (int)ContstantBFile.value;

        ContstantBFile = (P3TIConstant)P3TableMgr.Instance.GetData(eTableType.Constant, 90);
        formation_cooltime = (int)ContstantBFile.value;

        ContstantBFile = (P3TIConstant)P3TableMgr.Instance.GetData(eTableType.Constant, 91);
        terms_hp_recovery_skill = (float)ContstantBFile.value;

        // Row 51 is read between rows 91 and 93. Rows 52 and 53 for the front and rear formation
        // damage values are read at the end of the method.
        ContstantBFile = (P3TIConstant)P3TableMgr.Instance.GetData(eTableType.Constant, 51);
        formation_front_rate = (int)ContstantBFile.value;

        ContstantBFile = (P3TIConstant)P3TableMgr.Instance.GetData(eTableType.Constant, 93);
        pvp_element_rate = (float)ContstantBFile.value;

        ContstantBFile = (P3TIConstant)P3TableMgr.Instance.GetData(eTableType.Constant, 94);
        terms_vampiric_attack_skill = (float)ContstantBFile.value;

        ContstantBFile = (P3TIConstant)P3TableMgr.Instance.GetData(eTableType.Constant, 131);
        damage_basic_grade1 = (int)ContstantBFile.value;
        ContstantBFile = (P3TIConstant)P3TableMgr.Instance.GetData(eTableType.Constant, 132);
        damage_basic_grade2 = (int)ContstantBFile.value;
        ContstantBFile = (P3TIConstant)P3TableMgr.Instance.GetData(eTableType.Constant, 133);
        damage_basic_grade3 = (int)ContstantBFile.value;
        ContstantBFile = (P3TIConstant)P3TableMgr.Instance.GetData(eTableType.Constant, 134);
        damage_basic_grade4 = (int)ContstantBFile.value;
        ContstantBFile = (P3TIConstant)P3TableMgr.Instance.GetData(eTableType.Constant, 135);
        damage_basic_grade5 = (int)ContstantBFile.value;
        ContstantBFile = (P3TIConstant)P3TableMgr.Instance.GetData(eTableType.Constant, 136);
        damage_basic_grade6 = (int)ContstantBFile.value;

        // The critical, attack speed and evade limits come from rows 122 to 127. The maximum and
        // minimum rows for each stat are not adjacent: 122 and 125, 123 and 126, 124 and 127.
        ContstantBFile = (P3TIConstant)P3TableMgr.Instance.GetData(eTableType.Constant, 122);
        limited_max_cri = (int)ContstantBFile.value;

        ContstantBFile = (P3TIConstant)P3TableMgr.Instance.GetData(eTableType.Constant, 125);
        limited_min_cri = (int)ContstantBFile.value;

        ContstantBFile = (P3TIConstant)P3TableMgr.Instance.GetData(eTableType.Constant, 123);
        limited_max_attack_speed = (int)ContstantBFile.value;

        ContstantBFile = (P3TIConstant)P3TableMgr.Instance.GetData(eTableType.Constant, 126);
        limited_min_attack_speed = (int)ContstantBFile.value;

        ContstantBFile = (P3TIConstant)P3TableMgr.Instance.GetData(eTableType.Constant, 124);
        limited_max_evade = (int)ContstantBFile.value;

        ContstantBFile = (P3TIConstant)P3TableMgr.Instance.GetData(eTableType.Constant, 127);
        limited_min_evade = (int)ContstantBFile.value;

        ContstantBFile = (P3TIConstant)P3TableMgr.Instance.GetData(eTableType.Constant, 52);
        formation_front_damage_dec = (int)ContstantBFile.value;

        ContstantBFile = (P3TIConstant)P3TableMgr.Instance.GetData(eTableType.Constant, 53);
        formation_rear_damage_add = (int)ContstantBFile.value;

    }

    /// <summary>
    /// A write-only property: callers can set superboss_element_rate through it but cannot read it
    /// back.
    /// </summary>
    public float SuperBossElementRate
    {
        set
        {
            superboss_element_rate = value;
        }
    }

    /// <summary>
    /// Gives read-only access to the action manager held in _ActionController. Callers cannot
    /// replace it through this property.
    /// </summary>
    public NewBattleActionManager ActionController
    {
        get
        {
            return _ActionController;
        }
    }

    /// <summary>
    /// Plays the death clip on every unit in m_EnemyList, whatever that unit's hp. Because Unity's
    /// PlayMode.StopAll is used, other clips on the same component stop first.
    /// </summary>
    public void PlayGiantBossAllDeadAni()
    {
        for (int i = 0; i < m_EnemyList.Count; ++i)
        {
            // The clip name comes from each enemy's own GetAniName for the death type, so
            // different enemies can play different clips.
            m_EnemyList[i]._Bone.Play(m_EnemyList[i].GetAniName(AniType.eDeath), PlayMode.StopAll);
        }
    }

    /// <summary>
    /// Returns true as soon as any unit in m_CharsLiveList has IsFormatonReady set, and false if
    /// none has it or the list is empty. Despite the name, true means at least one live unit is
    /// formation-ready.
    /// </summary>
    public bool IsNotPartyFormationMove()
    {
        // The check stops at the first ready unit, so the units after it are not examined.
        for (int i = 0; i < m_CharsLiveList.Count; ++i)
            if (m_CharsLiveList[i].IsFormatonReady)
                return true;
        return false;
    }
   
    #endregion Function
}
