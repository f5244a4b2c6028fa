/*
 * Sets up both sides of a battle: builds the battle characters for PvP, the devil castle,
 * wave-boss and super-boss fights, fixes the slot coordinate tables and the targeting rate table,
 * and pushes attack and defense figures to the HP gauges. The creation methods turn matching
 * records or party members into P3Character data, create a game object and a NewBattleBase for
 * each slot from 1 to 4, and register the result in the side's list, live list and slot array.
 * Most of them then run per-slot rate updates, formation setup and gauge refreshes, and these read
 * the slots filled earlier. ProcGiantBossResult closes a giant boss fight by recording the boss
 * state and showing the result.
 */
using UnityEngine;
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using SmoothMoves;

public partial class NewBattleManager : MonoBehaviour
{
    /// <summary>
    /// Recomputes the attack and defense shown on one living character's gauge, including its
    /// active stat buffs and debuffs. Null and dead characters are skipped with no gauge change.
    /// Worked example: attack 1000, formation rate 0.1, ATT_UP value 20 and ATT_DOWN value 5 give
    /// 1000 × 1.1 × (1 + 15/100) = 1265 on the gauge.
    /// </summary>
    public void UpdateFormationPointForSingle(NewBattleBase _battleCharacter)
    {
        if (_battleCharacter != null)
        {
            if (_battleCharacter.IsDead() == true)
            {
                return;
            }

            // The side is read once here and later picks the player or the monster gauge array.
            bool is_player = _battleCharacter.IsPlayer();
            // The battle state update runs before the combat stats are read below, so the figures
            // come from the updated state.
            _battleCharacter._P3Base.UpdateState_ForBattle();

            float multiply_att_by_formation = 1f;
            float multiply_def_by_formation = 1f;

            // The per-character formation rate is added to the base multiplier of 1 only while
            // UseFormation2 is off. Otherwise both multipliers stay at exactly 1.
            if(P3GlobalDatas.UseFormation2 == false)
            {
                multiply_att_by_formation += (_battleCharacter.FormationStatRateForATT);
                multiply_def_by_formation += (_battleCharacter.FormationStatRateForDEF);
            }

            // ObscuredFloat keeps values masked in memory. The (float) casts below unwrap them for
            // the arithmetic.
            ObscuredFloat att = _battleCharacter._P3Base.GetCombatStatsForBattleInfo(eCombatStatType.Attack);
            ObscuredFloat def = _battleCharacter._P3Base.GetCombatStatsForBattleInfo(eCombatStatType.Defense);
            ObscuredFloat att_total = (float)att * multiply_att_by_formation;
            ObscuredFloat def_total = (float)def * multiply_def_by_formation;

            ObscuredFloat att_up = 0f;
            // The net attack percentage is the ATT_UP value minus the ATT_DOWN value. Each effect
            // type adds only the one sNewSkillData that GetActionStateSkill returns for it, and a
            // missing buff adds 0.
            if (_battleCharacter.IshaveBuff(eSkillEffectType.ATT_UP) == true)
            {
                sNewSkillData attup = _battleCharacter.GetActionStateSkill(eSkillEffectType.ATT_UP);
                att_up = (float)att_up + attup.iSkillVariables_b;
            }
            if (_battleCharacter.IshaveBuff(eSkillEffectType.ATT_DOWN) == true)
            {
                sNewSkillData attdwon = _battleCharacter.GetActionStateSkill(eSkillEffectType.ATT_DOWN);
                att_up = (float)att_up - attdwon.iSkillVariables_b;
            }

            // The net percentage becomes a multiplier: 15 gives 1.15 and -30 gives 0.7.
            ObscuredFloat BuffAndBroken = 0f;
            if ((float)att_up >= 0f)
            {
                BuffAndBroken = 1f + ((float)att_up / 100f);
            }
            else
            {
                BuffAndBroken = 1f + ((float)att_up / 100f);
            }

            // Defense uses the same net percentage rule, with DEF_UP minus DEF_DOWN.
            ObscuredFloat def_up = 0f;
            if (_battleCharacter.IshaveBuff(eSkillEffectType.DEF_UP) == true)
            {
                sNewSkillData defup = _battleCharacter.GetActionStateSkill(eSkillEffectType.DEF_UP);
                def_up = (float)def_up + defup.iSkillVariables_b;
            }
            if (_battleCharacter.IshaveBuff(eSkillEffectType.DEF_DOWN) == true)
            {
                sNewSkillData defdwon = _battleCharacter.GetActionStateSkill(eSkillEffectType.DEF_DOWN);
                def_up = (float)def_up - defdwon.iSkillVariables_b;
            }

            ObscuredFloat BuffAndBroken2 = 0f;
            if ((float)def_up >= 0f)
            {
                BuffAndBroken2 = 1f + ((float)def_up / 100f);
            }
            else
            {
                BuffAndBroken2 = 1f + ((float)def_up / 100f);
            }

            // Math.Abs keeps the product from going negative when debuffs pass 100 percent. A net
            // of -120 gives a multiplier of -0.2, which is used as 0.2.
            ObscuredFloat myAttDefused = (float)att_total * Math.Abs((float)BuffAndBroken);
            ObscuredFloat myDefDefused = (float)def_total * Math.Abs((float)BuffAndBroken2);

            // The (int) casts truncate toward zero, so 1265.9 shows as 1265. iBattleSlotIndex must
            // be a valid index into the chosen gauge array.
            if (is_player)
            {
                Instance.uiBattleHpMgr.PlayerHpGage[_battleCharacter.iBattleSlotIndex].SetFormationPoint(_battleCharacter.IsFormationFront,
                                                                                                                (int)(float)myAttDefused,
                                                                                                                (int)(float)myDefDefused);
            }
            else
            {
                Instance.uiBattleHpMgr.MonsterHpGage[_battleCharacter.iBattleSlotIndex].SetFormationPoint(_battleCharacter.IsFormationFront,
                                                                                                                (int)(float)myAttDefused,
                                                                                                                (int)(float)myDefDefused);
            }
        }
    }

    /// <summary>
    /// Refreshes the gauge figures for every living member of one side. Unlike
    /// UpdateFormationPointForSingle it reads the stored total stats directly and ignores buffs and
    /// debuffs. The creation methods call it after building a side.
    /// </summary>
    public void UpdateFormationPoint(bool is_player)
    {
        // A true argument picks m_CharsList and false picks m_EnemyList. The chosen list must not
        // be null.
        List<NewBattleBase> target_list = null;
        if (is_player == true)
        {
            target_list = m_CharsList;
        }
        else
        {
            target_list = m_EnemyList;
        }

        NewBattleBase battle_obj = null;
        for (int i = 0; i < target_list.Count; i++)
        {
            battle_obj = target_list[i];
            if (battle_obj != null)
            {
                // Null entries and dead characters keep their previous gauge values.
                if (battle_obj.IsDead() == true)
                {
                    continue;
                }

                // The battle state update runs before the stat array is read below, so the read
                // sees the state after that update.
                battle_obj._P3Base.UpdateState_ForBattle();

                float multiply_att_by_formation = 1f;
                float multiply_def_by_formation = 1f;

                // The formation rate is added only while UseFormation2 is off, the same rule as in
                // the single-character version.
                if (P3GlobalDatas.UseFormation2 == false)
                {
                    multiply_att_by_formation += battle_obj.FormationStatRateForATT;
                    multiply_def_by_formation += battle_obj.FormationStatRateForDEF;
                }

                // The stats are cut to int before the multiplier is applied, and the product is
                // cut again. For example, attack 1000.8 becomes 1000, and 1000 × 1.15 becomes
                // 1150.
                int att = (int)battle_obj._P3Base.arrTotalInstanceCombatStats[(int)eCombatStatType.Attack];
                int def = (int)battle_obj._P3Base.arrTotalInstanceCombatStats[(int)eCombatStatType.Defense];
                int att_total = (int)(att * multiply_att_by_formation);
                int def_total = (int)(def * multiply_def_by_formation);

                //UI갱신시점에서만 보여주기용으로 이용할뿐이다

                if (is_player == true)
                {
                    // The gauge is picked by the character's slot index, so that index must fall
                    // inside PlayerHpGage.
                    Instance.uiBattleHpMgr.PlayerHpGage[battle_obj.iBattleSlotIndex].SetFormationPoint(battle_obj.IsFormationFront,
                                                                                                                att_total,
                                                                                                                def_total);
                }
                else
                {
                    Instance.uiBattleHpMgr.MonsterHpGage[battle_obj.iBattleSlotIndex].SetFormationPoint(battle_obj.IsFormationFront,
                                                                                                                att_total,
                                                                                                                def_total);
                }
            }
        }
    }

    /// <summary>
    /// Player slots use x = -290, mirroring the enemies' x = 290. The y value drops by 170 and z by
    /// 20 from each slot to the next. Only indices 1 to 4 are filled, matching the 1-based slot
    /// numbering used in m_arryChars, and index 0 is left untouched.
    /// </summary>
    private void InitCharPosition()
    {
        //진형별 배치 위치.
        CharPos[1] = new Vector3(-290, 280, -60);
        CharPos[2] = new Vector3(-290, 110, -80);
        CharPos[3] = new Vector3(-290, -60, -100);
        CharPos[4] = new Vector3(-290, -230, -120);
    }

    /// <summary>
    /// Fills enemy slot positions 1 to 4. Giant boss scenes also fill the two giant-specific
    /// tables, and every other scene type fills only EnemyPos.
    /// </summary>
    private void InitMobPosition()
    {


        // The giant tables sit at x = 200. EnemyPos uses 290 in both branches, so its values do
        // not depend on the scene type.
        if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eGiantBoss)
        {
            //지정된 포인트대로 보스데이터 순서정보가 뜨는것
            EnemyPosForGiant[1] = new Vector3(200, 250, -60);
            EnemyPosForGiant[2] = new Vector3(200, 70, -80);
            EnemyPosForGiant[3] = new Vector3(200, -110, -100);
            EnemyPosForGiant[4] = new Vector3(200, -270, -120);

            // These differ from EnemyPosForGiant only in the y values of slots 1 and 3.
            EnemyPosForFireGiant[1] = new Vector3(200, 280, -60);
            EnemyPosForFireGiant[2] = new Vector3(200, 70, -80);
            EnemyPosForFireGiant[3] = new Vector3(200, -200, -100);
            EnemyPosForFireGiant[4] = new Vector3(200, -270, -120);

            EnemyPos[1] = new Vector3(290, 280, -60);
            EnemyPos[2] = new Vector3(290, 110, -80);
            EnemyPos[3] = new Vector3(290, -60, -100);
            EnemyPos[4] = new Vector3(290, -230, -120);
        }
        else
        {
            EnemyPos[1] = new Vector3(290, 280, -60);
            EnemyPos[2] = new Vector3(290, 110, -80);
            EnemyPos[3] = new Vector3(290, -60, -100);
            EnemyPos[4] = new Vector3(290, -230, -120);
        }
    }

    /// <summary>
    /// Assist slots share y = 1500 and step z by 20 per slot. Their x values are not evenly spaced.
    /// </summary>
    private void InitAssistPosition()
    {
        AssistPos[1] = new Vector3(-253, 1500, -62);
        AssistPos[2] = new Vector3(-110, 1500, -82);
        AssistPos[3] = new Vector3(-78, 1500, -102);
        AssistPos[4] = new Vector3(-243, 1500, -122);
    }

    /// <summary>
    /// Assist UI slots keep x = -250 and z = -800, with y dropping by 170 per slot from 350 down to
    /// -160.
    /// </summary>
    private void InitAssistUIPosition()
    {
        AssistUIPos[1] = new Vector3(-250, 350, -800);
        AssistUIPos[2] = new Vector3(-250, 180, -800);
        AssistUIPos[3] = new Vector3(-250, 10, -800);
        AssistUIPos[4] = new Vector3(-250, -160, -800);
    }

    /// <summary>
    /// Each row's four values sum to 100, except row 0, which is all zeros. Read as a four-bit
    /// mask, the row index picks the columns that share the weight. Bit 0 picks the first column
    /// and bit 3 the last. For example, 5 is binary 0101 and gives (50, 0, 50, 0).
    /// </summary>
    private void InitTargetRateTable()
    {
        //우공좌공둥근. 지속데미지. 딜레이. 총합.
        arrTargetRateTables[0] = new BattleTargetRateTable(0, 0, 0, 0);
        arrTargetRateTables[1] = new BattleTargetRateTable(100, 0, 0, 0);
        arrTargetRateTables[2] = new BattleTargetRateTable(0, 100, 0, 0);
        arrTargetRateTables[3] = new BattleTargetRateTable(50, 50, 0, 0);
        arrTargetRateTables[4] = new BattleTargetRateTable(0, 0, 100, 0);
        arrTargetRateTables[5] = new BattleTargetRateTable(50, 0, 50, 0);
        arrTargetRateTables[6] = new BattleTargetRateTable(0, 50, 50, 0);
        // When three columns share the weight, the first chosen column takes 34 so the row still
        // totals 100. Row 15 has all four bits set, so each column gets 25.
        arrTargetRateTables[7] = new BattleTargetRateTable(34, 33, 33, 0);
        arrTargetRateTables[8] = new BattleTargetRateTable(0, 0, 0, 100);
        arrTargetRateTables[9] = new BattleTargetRateTable(50, 0, 0, 50);
        arrTargetRateTables[10] = new BattleTargetRateTable(0, 50, 0, 50);
        arrTargetRateTables[11] = new BattleTargetRateTable(34, 33, 0, 33);
        arrTargetRateTables[12] = new BattleTargetRateTable(0, 0, 50, 50);
        arrTargetRateTables[13] = new BattleTargetRateTable(34, 0, 33, 33);
        arrTargetRateTables[14] = new BattleTargetRateTable(0, 34, 33, 33);
        arrTargetRateTables[15] = new BattleTargetRateTable(25, 25, 25, 25);
    }

    /// <summary>
    /// Sets only scale and rotation, and the position is left to the caller. The 180-degree Y
    /// rotation turns player characters around, while InitUserEnemyPosition keeps enemies
    /// unrotated.
    /// </summary>
    private void InitUserPlayerPosition(GameObject Obj)
    {
        Obj.transform.localScale = P3Defines.Game.BATTLE_CHARACTER_SCALE;
        Obj.transform.localRotation = Quaternion.Euler(0, 180, 0);
    }

    private void InitUserEnemyPosition(GameObject Obj)
    {
        Obj.transform.localScale = P3Defines.Game.BATTLE_CHARACTER_SCALE;
        Obj.transform.localRotation = Quaternion.Euler(0, 0, 0);
    }

    /// <summary>
    /// Builds the background for the given element, then scales it by 1.5 on x and y and activates
    /// it.
    /// </summary>
    public void CreateBackGround(int element)
    {
        BattleBackGroundsData.CreateBackGround(element);
        // GetBackGround is called again for each step, so these two lines act on the object
        // returned after CreateBackGround.
        BattleBackGroundsData.GetBackGround().transform.localScale = new Vector3(1.5f, 1.5f, 1.0f);
        BattleBackGroundsData.GetBackGround().SetActive(true);
    }

    /// <summary>
    /// Uses the current dungeon element from the puzzle logic. Unlike CreateBackGround, it neither
    /// rescales nor activates the object here.
    /// </summary>
    public void CreateBattleBackGround()
    {
        BattleBackGroundsData.CreateBackGround(P3GlobalBattleDatas._puzzlelogic.DungeonElement);
    }

    /// <summary>
    /// Builds one enemy per record in the PvP opponent list, placed in slots 1, 2 and onward in
    /// list order. The stats the server sent replace the computed totals before HP is initialised.
    /// UpdateFormationPoint(false) then runs once at the end to fill the monster gauges.
    /// </summary>
    public void CreatePvpEnemy()
    {
        for (int i = 0; i < P3GameMgr.Instance.pvpMgr.listVSHeros.Count; i++)
        {
            dralelor.PvPMatchingSimple vsChar = P3GameMgr.Instance.pvpMgr.listVSHeros[i];
            P3Character tChar = new P3Character();

            //PvP는 캐릭터가 다대박으로 동일하기 때문에 캐릭터 생성과는 다르게 직접직접 넣어준다.
            tChar.SetNewInfo(vsChar.job_index, false, false);
            // Serial, level, both skills and enchant level are copied from the matching record.
            tChar.iSN = vsChar.sn;
            tChar.iLevel = vsChar.job_level;
            tChar.aSkill[1].NProc_SetSkill(tChar, 1, vsChar.skill1);
            tChar.aSkill[2].NProc_SetSkill(tChar, 2, vsChar.skill2);
            tChar.iEnchantLevel = vsChar.enchant_level;
            //레어도는 업데이트 하지 않는다.

            if (tChar != null)
            {
                // 캐릭터 생성.                                        
                GameObject AnimationObj = CreateCharacerObject_Enemy(i + 1, tChar);
                // 실제 인카운터에서 정보를 활용하여 데이터를 입힌다.
                NewBattleBase _battle = CreateCharacterData(i + 1, AnimationObj, tChar, eUserType.Enemy);


                // This logs the values the server sent. The second log after InitHP prints the
                // values the battle object ends up with, so the two can be compared.
                Debug.Log("PvP Enemy Protocol Date : (" + _battle.name + ")" + "[HP:" + vsChar.hp.ToString() + "/ATT:" + vsChar.att.ToString() + "/DEF:" + vsChar.def + "]");

                // The stats are overwritten after CreateCharacterData, so the battle object sees
                // the server values only from this point on.
                tChar.arrTotalCombatStats[(int)eCombatStatType.Attack] = vsChar.att;
                tChar.arrTotalCombatStats[(int)eCombatStatType.Defense] = vsChar.def;
                tChar.arrTotalCombatStats[(int)eCombatStatType.AttackSpeed] = vsChar.attack_speed;
                tChar.arrTotalCombatStats[(int)eCombatStatType.CriticalRate] = vsChar.critical;
                tChar.arrTotalCombatStats[(int)eCombatStatType.MissChance] = vsChar.evade;
                tChar.arrTotalCombatStats[(int)eCombatStatType.Health] = vsChar.hp;

                // Enemies take their user skill bonus from m_EnemyUserSkill, keyed by the
                // character's element. Player creation uses m_UserSkill instead.
                m_EnemyUserSkill.UpdateUserSkillStat(ref tChar, (int)(tChar.tiCharacter.element_type));
                tChar.UpdateState_ForBattle();

                // InitHP has to come after the stat overwrite and the state update, so that
                // starting HP reflects the final Health value.
                _battle.InitHP();
                                
                Debug.Log("PvP Character Date : (" + _battle.name + ")" + "[HP:" + _battle.Stat_HP + "/ATT:" + _battle.Stat_Attack + "/DEF:" + _battle.Stat_Defense + "]");

                // Only FRONT and BACK change the formation flags. Any other value leaves whatever
                // CreateCharacterData set.
                if (vsChar.formation == dralelor.ePartyFormation.FRONT)
                {
                    _battle.IsFormationFront = true;
                    _battle.IsFormationBackUpForSkill = true;
                }
                else if (vsChar.formation == dralelor.ePartyFormation.BACK)
                {
                    _battle.IsFormationFront = false;
                    _battle.IsFormationBackUpForSkill = false;
                }

                // The list, live list, live count and slot array are all updated together, so each
                // enemy is registered in every one of them.
                m_EnemyList.Add(_battle);
                m_EnemyLiveList.Add(_battle);
                EnemyLiveCount++;

                m_arryEnemys[i + 1] = _battle;

            }
            else
            {
                m_arryEnemys[i + 1] = null;
            }
        }

        // This refreshes the monster gauges only after every enemy has been registered in
        // m_EnemyList.
        UpdateFormationPoint(false);
    }

    /// <summary>
    /// Rebuilds the PvP manager's P3Character lists from the matching records without creating any
    /// game objects or battle objects. Both lists are cleared first, so repeated calls do not add
    /// duplicate entries.
    /// </summary>
    public void CreatePvpCharSimple()
    {
        P3GameMgr.Instance.pvpMgr.listP3CharMyHeros.Clear();
        P3GameMgr.Instance.pvpMgr.listP3CharVsHeros.Clear();

        // The player's own heroes get data and skills only, with no stat or battle state update.
        for (int i = 0; i < P3GameMgr.Instance.pvpMgr.listMyHeros.Count; i++)
        {
            dralelor.PvPMatchingSimple vsChar = P3GameMgr.Instance.pvpMgr.listMyHeros[i];
            P3Character tChar = new P3Character();

            tChar.SetNewInfo(vsChar.job_index, false, false);
            tChar.iSN = vsChar.sn;
            tChar.iLevel = vsChar.job_level;
            tChar.iEnchantLevel = vsChar.enchant_level;
            tChar.aSkill[1].NProc_SetSkill(tChar, 1, vsChar.skill1);
            tChar.aSkill[2].NProc_SetSkill(tChar, 2, vsChar.skill2);

            P3GameMgr.Instance.pvpMgr.listP3CharMyHeros.Add(tChar);
        }

        // Opponents get the same fields, plus the stat update and the battle state update below.
        for (int i = 0; i < P3GameMgr.Instance.pvpMgr.listVSHeros.Count; i++)
        {
            dralelor.PvPMatchingSimple vsChar = P3GameMgr.Instance.pvpMgr.listVSHeros[i];
            P3Character tChar = new P3Character();

            tChar.SetNewInfo(vsChar.job_index, false, false);
            tChar.iSN = vsChar.sn;
            tChar.iLevel = vsChar.job_level;
            tChar.iEnchantLevel = vsChar.enchant_level;
            tChar.aSkill[1].NProc_SetSkill(tChar, 1, vsChar.skill1);
            tChar.aSkill[2].NProc_SetSkill(tChar, 2, vsChar.skill2);
            // UpdateStat runs before UpdateState_ForBattle, so the battle state is built from the
            // updated stats.
            tChar.UpdateStat();
            tChar.UpdateState_ForBattle();

            P3GameMgr.Instance.pvpMgr.listP3CharVsHeros.Add(tChar);
        }
    }

    /// <summary>
    /// Builds the player's PvP party from the matching records into slots 1 onward. It follows the
    /// same steps as CreatePvpEnemy, then preloads skill effects and sounds, applies rate updates
    /// in a second pass, and finishes the UI and formation setup.
    /// </summary>
    public void CreatePvPCharacter()
    {
        // The party effect name list is cleared before any character is created, so the effect
        // pools built below start from an empty list.
        MemoryPool.instance.ClearPartyEffectNameList();

        for (int i = 0; i < P3GameMgr.Instance.pvpMgr.listMyHeros.Count; i++)
        {
            dralelor.PvPMatchingSimple vsChar = P3GameMgr.Instance.pvpMgr.listMyHeros[i];
            P3Character tChar = new P3Character();

            //PvP는 캐릭터가 다대박으로 동일하기 때문에 캐릭터 생성과는 다르게 직접직접 넣어준다.
            tChar.SetNewInfo(vsChar.job_index, false, false);
            tChar.iSN = vsChar.sn;
            tChar.iLevel = vsChar.job_level;
            tChar.aSkill[1].NProc_SetSkill(tChar, 1, vsChar.skill1);
            tChar.aSkill[2].NProc_SetSkill(tChar, 2, vsChar.skill2);
            //레어도는 업데이트 하지 않는다.

            if (tChar != null)
            {
                // 캐릭터 생성.                                        
                GameObject AnimationObj = CreateCharacerObject(i + 1, tChar);
                // 실제 인카운터에서 정보를 활용하여 데이터를 입힌다.
                NewBattleBase _battle = CreateCharacterData(i + 1, AnimationObj, tChar, eUserType.Player);


                // This logs the values the server sent, before they replace the computed stats.
                Debug.Log("PvP Character Protocol Date : (" + _battle.name + ")" + "[HP:" + vsChar.hp.ToString() + "/ATT:" + vsChar.att.ToString() + "/DEF:" + vsChar.def + "]");

                // Attack, defense and health are cast to int before they are stored, and the other
                // stats are stored as received.
                tChar.arrTotalCombatStats[(int)eCombatStatType.Attack] = (int)vsChar.att;
                tChar.arrTotalCombatStats[(int)eCombatStatType.Defense] = (int)vsChar.def;
                tChar.arrTotalCombatStats[(int)eCombatStatType.AttackSpeed] = vsChar.attack_speed;
                tChar.arrTotalCombatStats[(int)eCombatStatType.CriticalRate] = vsChar.critical;
                tChar.arrTotalCombatStats[(int)eCombatStatType.MissChance] = vsChar.evade;
                tChar.arrTotalCombatStats[(int)eCombatStatType.Health] = (int)vsChar.hp;

                // The user skill bonus and the battle state update run before InitHP, so starting
                // HP uses the final stats.
                m_UserSkill.UpdateUserSkillStat(ref tChar, (int)(tChar.tiCharacter.element_type));
                tChar.UpdateState_ForBattle();

                _battle.InitHP();

                Debug.Log("PvP Character Date : (" + _battle.name + ")" + "[HP:" + _battle.Stat_HP + "/ATT:" + _battle.Stat_Attack + "/DEF:" + _battle.Stat_Defense + "]");

                // A FRONT or BACK record sets both formation flags to the same value. Any other
                // value keeps the defaults from CreateCharacterData.
                if (vsChar.formation == dralelor.ePartyFormation.FRONT)
                {
                    _battle.IsFormationFront = true;
                    _battle.IsFormationBackUpForSkill = true;
                }
                else if (vsChar.formation == dralelor.ePartyFormation.BACK)
                {
                    _battle.IsFormationFront = false;
                    _battle.IsFormationBackUpForSkill = false;
                }

                m_CharsList.Add(_battle);
                m_CharsLiveList.Add(_battle);
                CharLiveCount++;

                m_arryChars[i + 1] = _battle;

                // Both names stay empty unless the character data has a positive animation number.
                string quickSkillName = string.Empty;
                string strongSkillName = string.Empty;

                if (tChar.tiCharacter.default_skill_ani > 0)
                {
                    if (tChar.tiCharacter.default_skill_ani > 0)
                    {
                        // The D02 format pads the number to two digits, so animation 5 gives
                        // "skill_05" and 12 gives "skill_12".
                        quickSkillName = string.Format("skill_{0:D02}", tChar.tiCharacter.default_skill_ani);
                    }
                    else
                    {
                        quickSkillName = string.Format("skill_02");
                    }
                }

                if (tChar.tiCharacter.default_skill2_ani > 0)
                {
                    if (tChar.tiCharacter.default_skill2_ani > 0)
                    {
                        strongSkillName = string.Format("skill_{0:D02}", tChar.tiCharacter.default_skill2_ani);
                    }
                    else
                    {
                        strongSkillName = string.Format("skill_02");
                    }
                }

                // Effect pools and sounds are keyed by the battle object's name together with the
                // two skill names.
                AnimTriggerMgr.Instance.MakeEffectMemoryPool(_battle.name, quickSkillName, strongSkillName);
                AnimTriggerMgr.Instance.MakePreLoadSound(_battle.name, quickSkillName, strongSkillName);
            }
            else
            {
                m_arryChars[i] = null;
            }
        }

        // Rate updates run in a separate pass, after every slot has been filled, and null slots
        // are skipped.
        for (int i = 0; i < P3GameMgr.Instance.pvpMgr.listMyHeros.Count; i++)
        {
            if (m_arryChars[i + 1] != null)
            {
                updateTotalRateForCreate(m_arryChars[i + 1], i + 1);
            }
        }

        // The bottom UI, the formation and the formation bonus are set up only after all slots
        // exist.
        uiBattleBottomMgr.Init();

        UpdateFormation(true, false, false, null);
        FormationBonus();
    }

    /// <summary>
    /// Returns the battle copy's P3Character when the slot holds a battle object, and otherwise
    /// falls back to the game manager's party member. The cast throws InvalidCastException if
    /// _P3Base is not a P3Character, and index must lie within m_arryChars.
    /// </summary>
    public P3Character GetMemberCharacter(int index)
    {
        P3Character tChar = null;
        if (m_arryChars[index] != null)
        {
            tChar = (P3Character)m_arryChars[index]._P3Base;
        }
        else
        {
            tChar = P3GameMgr.Instance.GetMemberCharacter(index);
        }

        return tChar;
    }

    // 데빌캐슬 캐릭터 업데이트
    public void UpdateHeroDevilCastle()
    {
        // Does nothing while no PvP info UI is attached.
        if (m_uiPvpInfo != null)
        {
            m_uiPvpInfo.UpdateHeroHpForDevilCastle();
        }
    }
    /// <summary>
    /// Does nothing while no PvP info UI is attached, the same as the hero version.
    /// </summary>
    public void UpdateEnemyDevilCastle()
    {
        if (m_uiPvpInfo != null)
        {
            m_uiPvpInfo.UpdateEnemyHpForDevilCastle();
        }
    }

    // 데빌 캐슬
    public void CreateDevilCastleCharacter()
    {
        // Fills the four player slots from the devil castle hero records. Slots past the record
        // count are set to null, so all of slots 1 to 4 are written on every call.
        int heroDevilCount = P3GameMgr.Instance.devilCastleMgr.myHeroSimple.Count;

        // Loop index i fills slot i + 1, which maps records 0 to 3 onto slots 1 to 4.
        for (int i = 0; i < 4; i++)
        {
            if (i >= heroDevilCount)
            {
                m_arryChars[i + 1] = null;
            }
            else
            {
                // Each record is turned into a battle character with the same steps as in
                // CreatePvPCharacter.
                dralelor.PvPMatchingSimple vsChar = P3GameMgr.Instance.devilCastleMgr.myHeroSimple[i];
                P3Character tChar = new P3Character();

                //PvP는 캐릭터가 다대박으로 동일하기 때문에 캐릭터 생성과는 다르게 직접직접 넣어준다.
                tChar.SetNewInfo(vsChar.job_index, false, false);
                tChar.iSN = vsChar.sn;
                tChar.iLevel = vsChar.job_level;
                tChar.aSkill[1].NProc_SetSkill(tChar, 1, vsChar.skill1);
                tChar.aSkill[2].NProc_SetSkill(tChar, 2, vsChar.skill2);
                //레어도는 업데이트 하지 않는다.

                if (tChar != null)
                {
                    // 캐릭터 생성.                                        
                    GameObject AnimationObj = CreateCharacerObject(i + 1, tChar);
                    // 실제 인카운터에서 정보를 활용하여 데이터를 입힌다.
                    NewBattleBase _battle = CreateCharacterData(i + 1, AnimationObj, tChar, eUserType.Player);


                    Debug.Log("PvP Character Protocol Date : (" + _battle.name + ")" + "[HP:" + vsChar.hp.ToString() + "/ATT:" + vsChar.att.ToString() + "/DEF:" + vsChar.def + "]");

                    tChar.arrTotalCombatStats[(int)eCombatStatType.Attack] = vsChar.att;
                    tChar.arrTotalCombatStats[(int)eCombatStatType.Defense] = vsChar.def;
                    tChar.arrTotalCombatStats[(int)eCombatStatType.AttackSpeed] = vsChar.attack_speed;
                    tChar.arrTotalCombatStats[(int)eCombatStatType.CriticalRate] = vsChar.critical;
                    tChar.arrTotalCombatStats[(int)eCombatStatType.MissChance] = vsChar.evade;
                    tChar.arrTotalCombatStats[(int)eCombatStatType.Health] = vsChar.hp;

                    m_UserSkill.UpdateUserSkillStat(ref tChar, (int)(tChar.tiCharacter.element_type));
                    tChar.UpdateState_ForBattle();

                    _battle.InitHP();

                    Debug.Log("PvP Character Date : (" + _battle.name + ")" + "[HP:" + _battle.Stat_HP + "/ATT:" + _battle.Stat_Attack + "/DEF:" + _battle.Stat_Defense + "]");

                    if (vsChar.formation == dralelor.ePartyFormation.FRONT)
                    {
                        _battle.IsFormationFront = true;
                        _battle.IsFormationBackUpForSkill = true;
                    }
                    else if (vsChar.formation == dralelor.ePartyFormation.BACK)
                    {
                        _battle.IsFormationFront = false;
                        _battle.IsFormationBackUpForSkill = false;
                    }

                    m_CharsList.Add(_battle);
                    m_CharsLiveList.Add(_battle);
                    CharLiveCount++;

                    m_arryChars[i + 1] = _battle;

                    string quickSkillName = string.Empty;
                    string strongSkillName = string.Empty;
                    if (tChar.tiCharacter.default_skill_ani > 0)
                    {
                        if (tChar.tiCharacter.default_skill_ani > 0)
                        {
                            quickSkillName = string.Format("skill_{0:D02}", tChar.tiCharacter.default_skill_ani);
                        }
                        else
                        {
                            quickSkillName = string.Format("skill_02");
                        }
                    }

                    if (tChar.tiCharacter.default_skill2_ani > 0)
                    {
                        if (tChar.tiCharacter.default_skill2_ani > 0)
                        {
                            strongSkillName = string.Format("skill_{0:D02}", tChar.tiCharacter.default_skill2_ani);
                        }
                        else
                        {
                            strongSkillName = string.Format("skill_02");
                        }
                    }
                    AnimTriggerMgr.Instance.MakeEffectMemoryPool(_battle.name, quickSkillName, strongSkillName);
                    AnimTriggerMgr.Instance.MakePreLoadSound(_battle.name, quickSkillName, strongSkillName);
                }
                else
                {
                    m_arryChars[i + 1] = null;
                }
            }
        }


        // A second pass over slots 1 to 4 applies rate updates and summons each existing actor,
        // only once every slot has been decided.
        for (int i = 1; i <= 4; i++)
        {
            if (m_arryChars[i] != null)
            {
                updateTotalRateForCreate(m_arryChars[i], i);
                SummonBattleActor(m_arryChars[i]);
            }
        }

        uiBattleBottomMgr.Init();

        FormationBonus();

        // Auto-skill priority is initialised only after the slots, the UI and the formation bonus
        // are set up.
        Instance.PlayerNewAutoSkillMgr.NewInitSkillPriority(true);

        // This refreshes the player gauges from the stored stats, with buffs ignored.
        Instance.UpdateFormationPoint(true);
    }

    /// <summary>
    /// Builds the player side of a wave boss fight from the current party members in slots 1 to 4.
    /// An empty member sets its slot to null. Formation flags come from the current party and are
    /// applied in a second pass, together with rate updates and summoning.
    /// </summary>
    private void CreateWaveBossCharacter()
    {
        for (int i = 1; i <= 4; i++)
        {
            P3Character tChar = P3GameMgr.Instance.GetMemberCharacter(i);

            if (tChar != null)
            {
                // Here the user skill bonus is applied before the object is created, while the PvP
                // builders apply it after the server stats are copied.
                m_UserSkill.UpdateUserSkillStat(ref tChar, (int)(tChar.tiCharacter.element_type));

                GameObject AnimationObj = CreateCharacerObject(i, tChar);
                NewBattleBase _battle = CreateCharacterData(i, AnimationObj, tChar, eUserType.Player);

                // The player, character and animation object types are set explicitly after
                // CreateCharacterData.
                _battle.UserType = eUserType.Player;
                _battle.PlayerType = ePlayerType.Character;
                _battle.AniObjType = eAniObjType.Character;

                m_CharsList.Add(_battle);
                m_CharsLiveList.Add(_battle);
                CharLiveCount++;

                m_arryChars[i] = _battle;

                // The box collider is enabled right after the character is registered.
                _battle.BoxCollider.enabled = true;

                string quickSkillName = string.Empty;
                string strongSkillName = string.Empty;
                if (tChar.tiCharacter.default_skill_ani > 0)
                {
                    if (tChar.tiCharacter.default_skill_ani > 0)
                    {
                        quickSkillName = string.Format("skill_{0:D02}", tChar.tiCharacter.default_skill_ani);
                    }
                    else
                    {
                        quickSkillName = string.Format("skill_02");
                    }
                }

                if (tChar.tiCharacter.default_skill2_ani > 0)
                {
                    if (tChar.tiCharacter.default_skill2_ani > 0)
                    {
                        strongSkillName = string.Format("skill_{0:D02}", tChar.tiCharacter.default_skill2_ani);
                    }
                    else
                    {
                        strongSkillName = string.Format("skill_02");
                    }
                }

                AnimTriggerMgr.Instance.MakeEffectMemoryPool(_battle.name, quickSkillName, strongSkillName);
                AnimTriggerMgr.Instance.MakePreLoadSound(_battle.name, quickSkillName, strongSkillName);
            }
            else
            {
                m_arryChars[i] = null;
            }
        }

        // The second pass covers slots 1 to 4 only after all of them are filled or set to null.
        for (int i = 1; i <= 4; i++)
        {
            if (m_arryChars[i] != null)
            {
                updateTotalRateForCreate(m_arryChars[i], i);
                // The current party's Formation array is read at indices 1 to 4, so it must hold
                // at least five entries.
                m_arryChars[i].IsFormationFront = P3GameMgr.Instance.partyListMgr.currentPartyMgr.Formation[i];
                m_arryChars[i].IsFormationBackUpForSkill = m_arryChars[i].IsFormationFront; //스킬 범위로 사용.

                SummonBattleActor(m_arryChars[i]);
            }
        }

        // The bottom UI and formation bonus follow the summoning pass. UpdateFormation is not
        // called here.
        uiBattleBottomMgr.Init();

        FormationBonus();
    }

    /// <summary>
    /// Builds the player side of a super boss fight in the same way as CreateWaveBossCharacter. It
    /// also enables each object, and skips summoning in favour of an UpdateFormation call before
    /// the formation bonus.
    /// </summary>
    private void CreateSuperBossCharacter()
    {
        // When bSuperBossTest is set, the game manager loads its data before the party members are
        // read.
        if (bSuperBossTest == true)
        {
            P3GameMgr.Instance.Load();
        }

        for (int i = 1; i <= 4; i++)
        {
            P3Character tChar = P3GameMgr.Instance.GetMemberCharacter(i);

            if (tChar != null)
            {
                m_UserSkill.UpdateUserSkillStat(ref tChar, (int)(tChar.tiCharacter.element_type));

                GameObject AnimationObj = CreateCharacerObject(i, tChar);
                NewBattleBase _battle = CreateCharacterData(i, AnimationObj, tChar, eUserType.Player);

                _battle.UserType = eUserType.Player;
                _battle.PlayerType = ePlayerType.Character;
                _battle.AniObjType = eAniObjType.Character;

                m_CharsList.Add(_battle);
                m_CharsLiveList.Add(_battle);
                CharLiveCount++;

                m_arryChars[i] = _battle;


                // The object and its box collider are both enabled as soon as the character is
                // registered.
                _battle.EnableObject(true);
                _battle.BoxCollider.enabled = true;

                string quickSkillName = string.Empty;
                string strongSkillName = string.Empty;
                if (tChar.tiCharacter.default_skill_ani > 0)
                {
                    if (tChar.tiCharacter.default_skill_ani > 0)
                    {
                        quickSkillName = string.Format("skill_{0:D02}", tChar.tiCharacter.default_skill_ani);
                    }
                    else
                    {
                        quickSkillName = string.Format("skill_02");
                    }
                }

                if (tChar.tiCharacter.default_skill2_ani > 0)
                {
                    if (tChar.tiCharacter.default_skill2_ani > 0)
                    {
                        strongSkillName = string.Format("skill_{0:D02}", tChar.tiCharacter.default_skill2_ani);
                    }
                    else
                    {
                        strongSkillName = string.Format("skill_02");
                    }
                }

                AnimTriggerMgr.Instance.MakeEffectMemoryPool(_battle.name, quickSkillName, strongSkillName);
                AnimTriggerMgr.Instance.MakePreLoadSound(_battle.name, quickSkillName, strongSkillName);
            }
            else
            {
                m_arryChars[i] = null;
            }
        }

        // Only rate updates and formation flags are set in this pass. No actor is summoned.
        for (int i = 1; i <= 4; i++)
        {
            if (m_arryChars[i] != null)
            {
                updateTotalRateForCreate(m_arryChars[i], i);
                m_arryChars[i].IsFormationFront = P3GameMgr.Instance.partyListMgr.currentPartyMgr.Formation[i];
                m_arryChars[i].IsFormationBackUpForSkill = m_arryChars[i].IsFormationFront; //스킬 범위로 사용.
            }
        }

        uiBattleBottomMgr.Init();

        // UpdateFormation runs before FormationBonus, with the same arguments as in
        // CreatePvPCharacter.
        UpdateFormation(true, false, false, null);
        FormationBonus();
    }


    /// <summary>
    /// Records the giant boss outcome and shows its result screen. Both the panel-dungeon flag and
    /// the tower type are set before the result is shown.
    /// </summary>
    public void ProcGiantBossResult(bool is_win, ClientResSuperBossBattleResult res)
    {
        P3GlobalDatas.bStartPanelDungeon = true;
        P3GlobalDatas.currTowerType = eTowerType.GaintBoss;

        string closeFunc = "CloseGiantBossMessageBox_GoMainScene";
        if (CurrUIRenewal == true)
            closeFunc = "CloseGiantBossMessageBox_GoMainScene";

        string retryFunc = "RetrySuperBossMessageBox";

        // A win marks the boss as Win, and a loss puts it back to Battle. Both branches then call
        // ShowSuperBossResult with the same arguments.
        if (is_win)
        {
            P3GameMgr.Instance.currSuperBoss.state = eSuperBossState.Win;
            // The total damage is cast to int and then negated, so a total of 5000.7 is passed as
            // -5000. The three strings are passed along with this.gameObject as the close and
            // retry names.
            P3GlobalBattleDatas._superbossbase.ShowSuperBossResult(P3GameMgr.Instance.currSuperBoss, is_win, P3GlobalBattleDatas._superbossbase.gain_item_mgr, -((int)P3GameMgr.Instance.currSuperBoss.iTotalDamage), this.gameObject, closeFunc, "CloseGiantBossMessageBox_GoMainScene", retryFunc);
        }
        else
        {
            P3GameMgr.Instance.currSuperBoss.state = eSuperBossState.Battle;
            P3GlobalBattleDatas._superbossbase.ShowSuperBossResult(P3GameMgr.Instance.currSuperBoss, is_win, P3GlobalBattleDatas._superbossbase.gain_item_mgr, -((int)P3GameMgr.Instance.currSuperBoss.iTotalDamage), this.gameObject, closeFunc, "CloseGiantBossMessageBox_GoMainScene", retryFunc);
        }
    }
}
