/*
 * Runs the battle's turn loop, keeps the party's element stacks and rates, computes hit damage,
 * and queues the actions that move fighters into and out of battle positions. Each turn,
 * Updateturn gathers the heroes and enemies whose action points have filled, sorts them and has
 * each act in that order. Their attacks go through GetDamage, which draws critical and evade rolls
 * from the server random cursors and folds in stats, level, grade, element, combo, user skills and
 * boosting. The position methods only queue moves, delays and HP actions on ActionController, so
 * the order in which they are queued is the order they play.
 */
using UnityEngine;
using System;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;



public partial class NewBattleManager : MonoBehaviour {

    /// <summary>
    /// Builds this turn's attack order and runs it. P3GlobalDatas.bNewAttackSpeedMode picks between
    /// two point scales: NewUpdateTurn acts at 100 points and UpdateTurn at 1000. Heroes are
    /// checked before enemies, and the list is sorted before anyone acts.
    /// </summary>
    private void Updateturn()
    {
        //튜토리얼 포즈 상태라면
        if (PuzzleTutorialMgr.Instance.IsPuzzleTutorial() && PuzzleTutorialMgr.Instance.IsBattlePause())
        {
            // While the tutorial holds the battle paused, no fighter gains points, so the pause
            // also stops every attack.
            return;
        }
        // Cleared at the start and again at the end, so a fighter added on an earlier turn can
        // never act twice.
        Attacklist.Clear();

        for (int i = 0; i < m_CharsList.Count; i++)
        {
            if (P3GlobalDatas.bNewAttackSpeedMode)
            {
                m_CharsList[i].NewUpdateTurn();

                if (m_CharsList[i].curActionPoint >= 100f)
                {
                    //Attack에 넣기 전에 먼저 행동 포인트를 차감해 놓는다.
                    m_CharsList[i].NewUsedActionPoint();
                    Attacklist.Add(m_CharsList[i]);
                }
            }
            else
            {
                m_CharsList[i].UpdateTurn();

                if (m_CharsList[i].curActionPoint >= 1000f)
                {
                    //Attack에 넣기 전에 먼저 행동 포인트를 차감해 놓는다.
                    m_CharsList[i].UsedActionPoint();
                    Attacklist.Add(m_CharsList[i]);
                }
            }
        }

        for (int i = 0; i < m_EnemyList.Count; i++)
        {
            if (P3GlobalDatas.bNewAttackSpeedMode)
            {
                m_EnemyList[i].NewUpdateTurn();

                if (m_EnemyList[i].curActionPoint >= 100f)
                {
                    //Attack에 넣기 전에 먼저 행동 포인트를 차감해 놓는다.
                    m_EnemyList[i].NewUsedActionPoint();
                    Attacklist.Add(m_EnemyList[i]);
                }
            }
            else
            {
                m_EnemyList[i].UpdateTurn();
                if (m_EnemyList[i].curActionPoint >= 1000f)
                {
                    //Attack에 넣기 전에 먼저 행동 포인트를 차감해 놓는다.
                    m_EnemyList[i].UsedActionPoint();
                    Attacklist.Add(m_EnemyList[i]);
                }
            }
        }

        // SortMyCurrentPoint sets the final order. Without this sort, every hero would act before
        // every enemy, because of the order the list was filled.
        if (Attacklist.Count > 0)
        {
            Attacklist.Sort(SortMyCurrentPoint);
        }

        for (int i = 0; i < Attacklist.Count; i++)
        {
            Attacklist[i].AttackAction();
        }
        Attacklist.Clear();
    }

    /// <summary>
    /// Adds one element stack to each hero in slots 1 to 4 and raises each hero's ElementStatRate
    /// by 0.05. Slot 0 of m_arryChars is not touched. With UseManaSystem the count is set to 5
    /// instead of counted up. The element argument does not choose who is affected.
    /// </summary>
    public void AddHeroSkillElement(int element)
    {
        for (int i = 1; i <= 4; i++)
        {
            //Hero 속성 스택
            if (m_arryChars[i] != null)
            {
                //5로만 고정해보자.
                if (P3GlobalDatas.UseManaSystem)
                {
                    m_arryChars[i].SkillElementCount = 5;
                }
                else
                {
                    m_arryChars[i].SkillElementCount++;
                }
                //이펙트 갯수만큼 증가.
                m_arryChars[i].ElementStatRate += 0.05f;
            }
        }

        // Keeps the map-wide rate in step with the per-hero rates. Three calls add 0.15 to both.
        map_instance_buff += 0.05f;

        uiBattleBottomMgr.UpdateTotalRate();

        // Sums the heroes' attack, each cut to an int, so it can be compared with the bottom bar's
        // TeamATT.
        int original_team_att = 0;
        for (int i = 1; i <= 4; i++)
        {
            if (m_arryChars[i] != null)
            {
                original_team_att += (int)m_arryChars[i].Stat_Attack;
            }
        }

        // Only in dungeon and event giant or NPC battles is the difference sent to the team stat
        // display. Example: attacks summing to 5000 against a TeamATT of 4800 pass 200.
        if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eDungeon
            || P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.EventRandomGiantBoss
            || P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.EventSummonGiantBoss
            || P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.EventNpcBuy
            || P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.EventNpcPresent)
        {
            if (original_team_att != uiBattleBottomMgr.TeamATT)
            {
                Debug.Log("ElementTeamAtt : " + (original_team_att - uiBattleBottomMgr.TeamATT).ToString());
                uiBattleBottomMgr.UpdateTeamStatInfo((original_team_att - uiBattleBottomMgr.TeamATT));
            }
        }
    }

    /// <summary>
    /// Finds the hero whose P3Character serial number matches iSN and sets its hp. Monsters and
    /// empty slots are skipped. If no serial matches, nothing changes.
    /// </summary>
    public void SetHeroHP(long iSN, int hp)
    {
        for (int i = 1; i <= 4; i++)
        {
            if (m_arryChars[i] != null)
            {
                P3Character tiChar = (m_arryChars[i]._P3Base) as P3Character;
                if (tiChar != null && tiChar.iSN == iSN)
                {
                    m_arryChars[i].hp = (float)hp;
                    // Serials are taken to be unique, so the search stops at the first match.
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Sets the element stack count on the hero whose serial matches. It uses the same slot search
    /// and first-match stop as SetHeroHP.
    /// </summary>
    public void SetHeroSkillElement(long iSN,int element_count)
    {
        for (int i = 1; i <= 4; i++)
        {
            if (m_arryChars[i] != null)
            {
                P3Character tiChar = (m_arryChars[i]._P3Base) as P3Character;
                if (tiChar != null && tiChar.iSN == iSN)
                {
                    m_arryChars[i].SkillElementCount = element_count;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Clears the cache flag, so the next HaveHerosSkillElement call rebuilds the party element
    /// table from the current members.
    /// </summary>
    public void InitSkillElement()
    {
        is_element_init = false;
    }

    /// <summary>
    /// Answers from a cached table of which element types the party holds. The table is built on
    /// the first call after InitSkillElement. After a member change it stays stale until
    /// InitSkillElement is called again. The table has 7 entries, so element and every member's
    /// element_type must be 0 to 6.
    /// </summary>
    public bool HaveHerosSkillElement(int element)
    {
        if (!is_element_init)
        {
            for (int i = 0; i < 7; i++)
            {
                HavePartyElemets[i] = false;
            }

            for (int i = 1; i <= 4; i++)
            {
                P3Character tiChar = GetMemberCharacter(i);
                if (tiChar != null)
                {
                    HavePartyElemets[(int)(tiChar.tiCharacter.element_type)] = true;
                }
            }

            is_element_init = true;
        }

        return HavePartyElemets[element];
    }

    public float GetDungeonElementRate(int ElementType)
    {
        return P3GlobalBattleDatas._puzzlelogic.DungeonElementRate;
    }

    public float GetSuperBossElementRate(int ElementType)
    {
        return P3GlobalBattleDatas._superbossbase.SuperBossElementRate;
    }

    /// <summary>
    /// Looks up element_result[attacker element, target element]. Only when that entry is true does
    /// it return a bonus of 1 + rate / 100. The rate comes from a source chosen by scene: a dungeon
    /// element_rate of 25 gives 1.25. Every other pairing, and any scene type not listed, returns
    /// 1.
    /// </summary>
    public float Element_rate(int element_type, int target_element)
    {
        bool increase = element_result[element_type, target_element];

        if (increase)
        {
            if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eDungeon
                || P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.EventRandomGiantBoss
                || P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.EventSummonGiantBoss
                || P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.EventNpcBuy
                || P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.EventNpcPresent)
            {
                Debug.Log("P3GlobalBattleDatas._puzzlelogic.tiDungeon.element_rate[" + P3GlobalBattleDatas._puzzlelogic.tiDungeon.element_rate + "]");
                return ((float)P3GlobalBattleDatas._puzzlelogic.tiDungeon.element_rate / 100f) + 1f;
            }
            else if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eSuperBoss)
            {
                // The super boss uses its own rate field. PVP, eGiantBoss, eWave and eCastle all
                // read pvp_element_rate below.
                return ((float)superboss_element_rate / 100f) + 1f;
            }
            else if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.ePVP)
            {
                return ((float)pvp_element_rate / 100f) + 1f;
            }
            else if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eGiantBoss)
            {
                return ((float)pvp_element_rate / 100f) + 1f;
            }
            else if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eWave)
            {
                return ((float)pvp_element_rate / 100f) + 1f;
            }
            else if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eCastle)
            {
                return ((float)pvp_element_rate / 100f) + 1f;
            }
        }

        return 1f;
    }

    /// <summary>
    /// Damage for a skill hit. A SkillValue above 0 makes GetDamage use that value as the attack,
    /// skip the evade roll and skip the user skill modifiers. IsCriticalable decides whether a
    /// critical is rolled at all.
    /// </summary>
    public ObscuredInt GetSkillDamage(NewBattleBase Attacker, NewBattleBase Defender, float SkillValue, ref int cri_cursor, ref int evade_cursor,
        bool IsCriticalable = false, bool IgnoreDamageBoost = false)
    {
        Int32 damage = 0;

        // In the first tutorial battle on tower floor 1, a skill deals a fixed 45% of the
        // defender's max HP. Example: 1000 max HP takes 450. No dice are drawn, so cri_cursor and
        // evade_cursor are left as the caller passed them.
        if (PuzzleTutorialMgr.Instance.IsPuzzleTutorial() && P3GlobalDatas.currTowerFloor == 1 && PuzzleTutorialMgr.Instance.GetBattleIndex() == 1)
        {
            damage = (Int32)((float)Defender.maxhp*0.45f);
        }
        else
        {
            damage = GetDamage(Attacker, Defender, 1, SkillValue, ref cri_cursor, ref evade_cursor,IsCriticalable,IgnoreDamageBoost);
        }

        if (damage == 0)
        {
            Debug.Log("skill is not damge zero");
        }

        return damage;
    }

    /// <summary>
    /// A normal attack. SkillValue is 0, so it takes the full path: critical roll, evade roll and
    /// user skill modifiers.
    /// </summary>
    public ObscuredInt GetDamage(NewBattleBase Attacker, NewBattleBase Defender, int att_count, ref int cri_cursor, 
        ref int evade_cursor, bool IgnoreDamageBoost = false)
    {
        Int32 result = 0;
        result = GetDamage(Attacker, Defender, att_count, 0f, ref cri_cursor, ref evade_cursor, false, IgnoreDamageBoost);
        return result;
    }

    /// <summary>
    /// Returns the damage for one hit, or 0 when the hit is evaded. It also writes the critical and
    /// miss flags onto both fighters, reports the server random cursors through cri_cursor and
    /// evade_cursor, and fills the debug_ fields. att_count 2 or more marks a second hit, which has
    /// its own miss flag and timestamp.
    /// </summary>
    public ObscuredInt GetDamage(NewBattleBase Attacker, NewBattleBase Defender, int att_count,
        float SkillValue, ref int cri_cursor, ref int evade_cursor, bool IsCriticalableforSkill = false, bool IgnoreDamageBoost = false)
    {
        Int32 result = 0;

        bool is_critical = false;
        bool is_evade = false;
        // The random spread is drawn whether or not the hit later misses. On a hit it is added to
        // the base damage before any multiplier.
        Int32 rand = Util.GetRandom(0, (int)damage_random);

        if (SkillValue > 0)
        {
            if (IsCriticalableforSkill)
            {
                // The cursor is read before GetData draws, so cri_cursor reports where the cursor
                // stood when this roll was taken.
                int nSrvRandomCursor = P3GlobalDatas.cServerRandomMgr.GetCurSor(ServerRandomMgr.eCursorType.critical);
                int nSrvRandom = P3GlobalDatas.cServerRandomMgr.GetData(ServerRandomMgr.eCursorType.critical, 1, 100);
                Debug.Log("P3GlobalDatas.cServerRandomMgr.GetData(Critical) : Skill " + SkillValue + " = " + nSrvRandom);
                // A critical lands when Stat_Critical is at least the roll from 1 to 100, so a
                // critical of 100 or more always lands.
                is_critical = Attacker.Stat_Critical >= nSrvRandom ? true : false;
                cri_cursor = nSrvRandomCursor;
            }
        }
        else
        {
            int nSrvRandomCursor = P3GlobalDatas.cServerRandomMgr.GetCurSor(ServerRandomMgr.eCursorType.critical);
            int nSrvRandom = P3GlobalDatas.cServerRandomMgr.GetData(ServerRandomMgr.eCursorType.critical, 1, 100);
            Debug.Log("P3GlobalDatas.cServerRandomMgr.GetData(Critical) : " + nSrvRandom);
            is_critical = Attacker.Stat_Critical >= nSrvRandom ? true : false;
            cri_cursor = nSrvRandomCursor;

            // An attacker with HIDE always lands a critical on a normal attack, whatever the roll.
            if(Attacker.IshaveBuff(eSkillEffectType.HIDE))
            {
                is_critical = true;
            }
        }
        // Both fighters carry the result, so either side's effects can show whether the hit was
        // critical.
        if(is_critical)
        {
            Attacker.IsDamagedCri = true;
            Defender.IsDamagedCri = true;
        }
        else
        {
            Attacker.IsDamagedCri = false;
            Defender.IsDamagedCri = false;
        }

        Int32 damage_level;
        Int32 damage_causion;
        Int32 damage_base;

        // Level and grade come from the character or monster data behind the fighter. The grade
        // then becomes a damage_causion offset through GetGradeCorrection.
        if (Attacker.IsTypeCharacter())
        {
            P3Character tiChar = Attacker._P3Base as P3Character;
            damage_level = tiChar.iLevel;
            damage_base = tiChar.tiCharacter.stat_index;
            damage_causion = GetGradeCorrection(damage_base);
        }
        else
        {
            P3Monster tiMonster = Attacker._P3Base as P3Monster;
            damage_level = tiMonster.iLv;
            damage_base = tiMonster.grade;
            damage_causion = GetGradeCorrection(damage_base);
        }

        //스킬 자체에서 데미지가 0보다큰 스킬은 회피하지 않는다.
        if (SkillValue > 0)
        {
            is_evade = false;
            // When no evade roll is made, the caller is still given the current evade cursor, but
            // no value is drawn from it.
            evade_cursor = P3GlobalDatas.cServerRandomMgr.GetCurSor(ServerRandomMgr.eCursorType.evade);
        }
        else if (NewSkillManager.Instance.IsAttackActionAvailable(Defender) == false)//행동 제한은 값을 체크하지 않는다
        {
            is_evade = false;
            evade_cursor = P3GlobalDatas.cServerRandomMgr.GetCurSor(ServerRandomMgr.eCursorType.evade);
        }
        else
        {
            int nSrvCurSor = P3GlobalDatas.cServerRandomMgr.GetCurSor(ServerRandomMgr.eCursorType.evade);
            int nSrvRandom = P3GlobalDatas.cServerRandomMgr.GetData(ServerRandomMgr.eCursorType.evade, 1, 100);
            evade_cursor = nSrvCurSor;
            // The hit is evaded when Stat_Evade - Stat_Critical + 10 is greater than the roll.
            // Example: evade 30 and critical 15 give 25, so rolls of 24 or less evade and 25 or
            // more hit.
            int newRatio = (Defender.Stat_Evade - Attacker.Stat_Critical +10);
            if (newRatio <= nSrvRandom)
            {
                is_evade = false;
            }
            else
            {
                is_evade = true;
            }
            // Even a successful evade roll is cancelled when the skill manager forbids evading.
            // The roll has still been drawn.
            if(NewSkillManager.Instance.IsEvadeAvailable(Defender) == false)
            {
                is_evade = false;
            }
        }

        if (att_count < 2)
        {
            Attacker.IsMissedTarget = is_evade;
        }
        else
        {
            Attacker.IsMissedTarget2 = is_evade;   //2번째는 2번째 맞은놈이 미스를 냈는지.
        }

        if (!is_evade)
        {
            float attackValue = 0f;
            DateTime DamageCalcTime = DateTime.Now;
            // Lets the combo count time out against this hit's timestamp before the count is read,
            // so an expired combo adds no bonus.
            CheckSkillComboTimeOut(DamageCalcTime);
            float skillComboCount = (float)SkillComboCount;    //스킬 콤보

            if (att_count < 2)
            {
                // A hit stamps the attacker's last attack time, first or second hit by att_count.
                // A miss stamps nothing.
                Attacker.LastNormalAttackTimeStamp = DamageCalcTime;
            }
            else
            {
                Attacker.LastNormalAttackTimeStamp2 = DamageCalcTime;
            }

            Debug.Log("Damage calc start time : " + Util.GetDateTimeNowByServer(DamageCalcTime).ToString() + "(" + Util.GetDateTimeNowByServer(DamageCalcTime).Ticks.ToString() + ")");

            if (SkillValue > 0)
            {
                attackValue = SkillValue;
            }
            else
            {
                float baseAttack = 0f;
                if (Defender.IshaveBuff(eSkillEffectType.DEF_DOWN) || Defender.IshaveBuff(eSkillEffectType.DEF_UP))
                {
                    float defDownAttack = 0f;
                    float defUpAttack = 0f;
                    float defDownRate = 0f;
                    float defUpRate = 0f;

                    if (Defender.IshaveBuff(eSkillEffectType.DEF_DOWN))
                    {
                        sNewSkillData defDownSkill = Defender.GetActionStateSkill(eSkillEffectType.DEF_DOWN);
                        defDownRate = defDownSkill.iSkillVariables_b;
                        // DEF_DOWN raises attack by its iSkillVariables_b percent, cut down to a
                        // whole number.
                        defDownAttack = (float)Convert.ToInt32(Math.Truncate((int)Attacker.Stat_Attack * (1d + defDownRate / 100d)));
                    }

                    if (Defender.IshaveBuff(eSkillEffectType.DEF_UP))
                    {
                        sNewSkillData defUpSkill = Defender.GetActionStateSkill(eSkillEffectType.DEF_UP);
                        defUpRate = defUpSkill.iSkillVariables_b;
                        // DEF_UP takes its percent off attack. The cut is made to a whole number
                        // before it is subtracted.
                        float defUpReduce = (float)Convert.ToInt32(Math.Truncate((int)Attacker.Stat_Attack * (defUpRate / 100d)));
                        defUpAttack = (int)Attacker.Stat_Attack - defUpReduce;
                    }

                    // With only DEF_DOWN, the attack rises by its rate. Example: attack 1000 with
                    // rate 20 gives 1200. With only DEF_UP, the attack falls by its rate: 1000
                    // with rate 20 gives 800. The unused side stays 0. With both, the two changes
                    // are combined on the same attack.
                    if (Defender.IshaveBuff(eSkillEffectType.DEF_DOWN) && Defender.IshaveBuff(eSkillEffectType.DEF_UP))
                        baseAttack = defDownAttack + defUpAttack - (float)(int)Attacker.Stat_Attack;
                    else
                        baseAttack = Mathf.Abs(defDownAttack - defUpAttack);
                }
                else
                {
                    baseAttack = (float)(int)Attacker.Stat_Attack;
                }
                attackValue = baseAttack;
            }

            P3Base defenderBase = Defender._P3Base;
            // A defender user skill defence rate takes that percent off the attack. Example: 1000
            // at rate 15 becomes 850.
            if (defenderBase != null && (float)defenderBase.fUserSkillDefUPRate > 0f)
            {
                float userSkillDefReduce = (float)Convert.ToInt32(Math.Truncate(attackValue * ((float)defenderBase.fUserSkillDefUPRate / 100d)));
                attackValue = attackValue - userSkillDefReduce;
            }

            // The attack is divided by the defender's combat stat 3, so doubling that stat halves
            // statRate.
            float totalDefence = (float)(int)Defender.GetTotalCombatStats(3);
            float statRate = attackValue / totalDefence;

            float default_element_rate = 1f;
            float additional_element_rate = 1f;

            if (Attacker.IsPlayer())
            {
                if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.ePVP)
                {
                    // In PVP the hero's element bonus comes from Element_rate. Elsewhere it is the
                    // hero's accumulated ElementStatRate. Each combo step past the first adds
                    // 0.02, so a combo of 4 adds 0.06.
                    default_element_rate = Instance.Element_rate((int)(Attacker.ElementType), (int)Defender.ElementType) + Math.Max((skillComboCount - 1),0) * 0.02f;
                }
                else
                {
                    default_element_rate = Attacker.ElementStatRate + Math.Max((skillComboCount - 1), 0) * 0.02f;
                }
            }
            else
            {
                default_element_rate = Instance.Element_rate((int)(Attacker.ElementType), (int)Defender.ElementType);
            }

            // Without UseFormation2, the formation attack rate is added on top. With it, the
            // attacker's multiplier is reset to exactly 1, which drops the element and combo
            // bonus.
            if(!P3GlobalDatas.UseFormation2)
            {
                default_element_rate += Attacker.FormationStatRateForATT;
            }
            else
            {
                default_element_rate = 1f;
            }

            // The defender's rate is built the same way. The element lookup is reversed here: the
            // defender's element is checked against the attacker's.
            if(Defender.IsPlayer())
            {
                if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.ePVP)
                {
                    additional_element_rate = Instance.Element_rate((int)(Defender.ElementType), (int)Attacker.ElementType) + Math.Max((skillComboCount - 1), 0) * 0.02f;
                }
                else
                {
                    additional_element_rate = Defender.ElementStatRate + Math.Max((skillComboCount - 1), 0) * 0.02f;
                }
            }
            else
            {
                additional_element_rate = Instance.Element_rate((int)(Defender.ElementType), (int)Attacker.ElementType);
            }

            if (!P3GlobalDatas.UseFormation2)
            {
                additional_element_rate += Defender.FormationStatRateForDEF;
            }
            else
            {
                additional_element_rate = 1f;
            }

            Debug.Log("Defender.ElementStatRate[" + Defender.ElementStatRate + "]");

            // damage_basic is a field, so the attacker's damage grade stays readable after the
            // call.
            damage_basic = (Int32)Attacker.GetDamageGrade();
            float pre_damage = (statRate * damage_basic + rand);
            // Level and grade scale the damage. Example: level 10 and damage_causion 5 with
            // damage_level_rate 100 give a 1.15 factor.
            pre_damage *= (1f + ((float)damage_level + (float)damage_causion) / damage_level_rate);

            if (is_critical)
            {
                pre_damage = pre_damage * 1.5f;
            }

            Debug.Log("skillComboCount[" + skillComboCount+"]");

            Defender.IsElementDamaged = false;
            Defender.elementDamaged = 0;
            // This works out to pre_damage * default * (2 - additional). The defender's rate above
            // 1 takes damage away in the same proportion. Example: 100 * 1.2 = 120, then 120 -
            // (120 * 1.1 - 120) = 108.
            pre_damage = (pre_damage * default_element_rate) - ((pre_damage * default_element_rate) * additional_element_rate - (pre_damage * default_element_rate));

            Debug.Log( string.Format("pre_damage = ({0})-(({1})*{2}-({3}))", pre_damage * default_element_rate, pre_damage * default_element_rate, additional_element_rate, pre_damage * default_element_rate));
            if (Attacker && Defender)
            {
                Debug.Log("Attacker name = " + Attacker.name + " Defender name" + Defender.name);
            }

            Debug.Log("pre_damage = " + pre_damage);
            // User skill damage up and damage down apply only to normal attacks. A hero attacker
            // uses the player's skill and a hero defender uses it again to reduce. In PVP the
            // enemy user's skills apply to the enemy side.
            if (SkillValue <= 0)
            {
                //유저의 스킬 효과를 확인해서 배율 적용해주기.
                if (Attacker.IsPlayer())
                {
                    pre_damage = (float)Instance.m_UserSkill.GetUserSkillforDamageUP(pre_damage);
                }

                if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.ePVP)
                {
                    if (Attacker.IsEnemy())
                    {
                        pre_damage = (float)Instance.m_EnemyUserSkill.GetUserSkillforDamageUP(pre_damage);
                    }

                    if (Defender.IsEnemy())
                    {
                        pre_damage = (float)Instance.m_EnemyUserSkill.GetUserSkillforDamageDown(pre_damage);
                    }
                }

                if (Defender.IsPlayer())
                {
                    pre_damage = (float)Instance.m_UserSkill.GetUserSkillforDamageDown(pre_damage);
                }
            }

            // Saves the damage before boosting. Boosting is then applied only when the global
            // switch is on and the caller did not ask to ignore it.
            damageForIgnoreBoost = (Int32)Convert.ToInt32(Math.Truncate(pre_damage));
            //데미지 부스팅의 값이 true라면
            if (P3GlobalDatas.bDamageBoosting && !IgnoreDamageBoost)
            {
                // DamageBoosting is read as a percent: 30 makes the factor 1.3.
                float boostingRate = (float)(1.0f + ((int)DamageBoosting * 0.01f));
                pre_damage = (float)(pre_damage * boostingRate);
            }

            // For a skill with SkillScopeType 1, the damage is halved only when the defender has
            // HIDE.
            if (SkillValue > 0 && Attacker.SkillScopeType == 1)
            {
                //각 타겟의 스킬의 데미지는 50%
                float spreadSkillRate = 0.5f;
                if (Defender.IshaveBuff(eSkillEffectType.HIDE))
                {
                    pre_damage = (float)(pre_damage * spreadSkillRate);
                }
            }

            if (Attacker.IsPlayer() && P3GlobalDatas.currTowerType == eTowerType.EventGiant)
            {
                // A zero selection rate is replaced on the event giant boss manager itself with 1.
                // This stops the multiply below from turning all event giant damage into 0, and
                // the 1 stays set for later hits.
                if ((float)P3GameMgr.Instance.eventgiantBossMgr._curSelectRate == 0)
                {
                    P3GameMgr.Instance.eventgiantBossMgr._curSelectRate = 1f;
                }

                pre_damage = (float)(pre_damage * P3GameMgr.Instance.eventgiantBossMgr._curSelectRate);
            }

            // The final value is cut toward zero, not rounded, so 108.9 becomes 108.
            result = Convert.ToInt32(Math.Truncate(pre_damage));

            debug_damage_stat = statRate;
            debug_damage_basic = (float)damage_basic;
            debug_random = (float)rand;
            debug_level_offset = (float)damage_level + (float)damage_causion;
            debug_level_rate = (float)damage_level_rate;
            debug_element_rate = default_element_rate;
            debug_result_damage = (float)result;
        }
        else
        {
            // On an evade, only the result debug field is reset. The other debug_ fields keep the
            // last hit's values.
            result = 0;
            debug_result_damage = (float)result;
        }

        return result;
    }

    /// <summary>
    /// Turns a grade index into its damage offset: E through A map to damage_rank1 through
    /// damage_rank5. Any other value falls back to damage_rank1.
    /// </summary>
    public ObscuredInt GetGradeCorrection(Int32 stat_index)
    {
        switch ((eRankCategory)stat_index)
        {
            case eRankCategory.E:
                return damage_rank1;

            case eRankCategory.D:
                return damage_rank2;

            case eRankCategory.C:
                return damage_rank3;

            case eRankCategory.B:
                return damage_rank4;

            case eRankCategory.A:
                return damage_rank5;
            default:
                return damage_rank1;
        }
    }

    /// <summary>
    /// Only reports the pause flag. PauseSkillCoolTime and ResumeSkillCoolTime are the only code
    /// here that change it.
    /// </summary>
    public bool IsPauseSkillCoolTime
    {
        get
        {
            return bPauseSkillCooltime;
        }
    }

    public void PauseSkillCoolTime()
    {
        bPauseSkillCooltime = true;
    }

    public void ResumeSkillCoolTime()
    {
        bPauseSkillCooltime = false;
    }

    /// <summary>
    /// Queues a move back to vecComeBackLeaderPos for every hero present, so they all gather where
    /// the leader stood when it entered. Only the first hero present, in slot order, also gets the
    /// leader end action, queued right after its move.
    /// </summary>
    public void InitPlayerBattleEndPosition()
    {
        Vector3 vecPos = vecComeBackLeaderPos;
        bool issetstart = true;
        for (int i = 1; i <= 4; i++)
        {
            if (m_arryChars[i] != null)
            {
                SingleMoveAction act = new SingleMoveAction(m_arryChars[i], vecPos, false);
                ActionController.MakeAction(eBattleActionType.INIT_PUZZLE_POSITION, act);

                if (issetstart)
                {
                    SingleAction singleact = new SingleAction();
                    singleact.InitSingAction(m_arryChars[i]);
                    ActionController.MakeAction(eBattleActionType.INIT_LEADER_END_ACTION, singleact);
                    issetstart = false;
                }
            }
        }
    }

    /// <summary>
    /// Queues an HP display action for each hero present, in slot order 1 to 4. No move is queued
    /// here.
    /// </summary>
    public void InitPvpPlayerPartyBattlePosition()
    {
        if (m_arryChars[1] != null)
        {
            SingleAction player1action = new SingleAction();
            player1action.InitSingAction(m_arryChars[1]);
            ActionController.MakeAction(eBattleActionType.HP_ON_ACTION, player1action);
        }

        if (m_arryChars[2] != null)
        {
            SingleAction player2action = new SingleAction();
            player2action.InitSingAction(m_arryChars[2]);
            ActionController.MakeAction(eBattleActionType.HP_ON_ACTION, player2action);
        }

        if (m_arryChars[3] != null)
        {
            SingleAction player3action = new SingleAction();
            player3action.InitSingAction(m_arryChars[3]);
            ActionController.MakeAction(eBattleActionType.HP_ON_ACTION, player3action);
        }

        if (m_arryChars[4] != null)
        {
            SingleAction player4action = new SingleAction();
            player4action.InitSingAction(m_arryChars[4]);
            ActionController.MakeAction(eBattleActionType.HP_ON_ACTION, player4action);
        }
    }

    /// <summary>
    /// The leader's begin action is queued before its scale action, so they play in that order.
    /// </summary>
    void _PartyBattleLeaderPosition(SingleAction playeraction)
    {
        ActionController.MakeAction(eBattleActionType.INIT_LEADER_BEGIN_ACTION, playeraction);
        ActionController.MakeAction(eBattleActionType.PLAYER_SCALE, playeraction);
    }

    /// <summary>
    /// Moves a summoned fighter to its slot on its own side, using CharPos for heroes and EnemyPos
    /// for enemies. The start is staggered by slot: slot 1 waits 0, slot 3 waits 0.4. The HP
    /// display is queued after the move.
    /// </summary>
    void SummonBattleActor(NewBattleBase battlebase)
    {
        int slot_index = battlebase.iBattleSlotIndex;
        SingleAction SummonBattleActionInfo = new SingleAction();
        SummonBattleActionInfo.InitSingAction(battlebase);
        Vector3 PosVec = Vector3.zero;
        if (battlebase.IsPlayer())
        {
            PosVec = CharPos[slot_index];
        }
        else
        {
            PosVec = EnemyPos[slot_index];
        }

        SingleMoveAction move = new SingleMoveAction(battlebase, PosVec);
        ActionController.MakeAction(eBattleActionType.DELAY, new SimpleActionDelayInfo(battlebase.BattleAction, 0.2f*(slot_index-1)));
        ActionController.MakeAction(eBattleActionType.SUMMON_BATTLE_POSITION, move);
        ActionController.MakeAction(eBattleActionType.HP_ON_ACTION, SummonBattleActionInfo);
    }

    /// <summary>
    /// The leader records its current localPosition as vecComeBackLeaderPos. Each later member is
    /// placed at that point before it moves to its slot. So the leader must be handled first, or
    /// members start from the previous battle's point. The leader waits 1 after its move, while
    /// members wait 0.2 per slot before theirs.
    /// </summary>
    void _PartyBattleMemberPosition(NewBattleBase battlebase, int slot_index, bool is_leader)
    {
        SingleAction battleaction = new SingleAction();
        battleaction.InitSingAction(battlebase);
        if (is_leader)
        {
            _PartyBattleLeaderPosition(battleaction);
            vecComeBackLeaderPos = battlebase.transform.localPosition;
        }
        else
        {
            battlebase.transform.localPosition = vecComeBackLeaderPos;
        }

        if (is_leader)
        {
            SingleMoveAction moveact = new SingleMoveAction(battlebase, CharPos[slot_index]);
            ActionController.MakeAction(eBattleActionType.INIT_BATTLE_POSITION, moveact);
            ActionController.MakeAction(eBattleActionType.DELAY, new SimpleActionDelayInfo(battlebase.BattleAction, 1f));
        }
        else
        {
            SingleMoveAction moveact = new SingleMoveAction(battlebase, CharPos[slot_index]);
            ActionController.MakeAction(eBattleActionType.DELAY, new SimpleActionDelayInfo(battlebase.BattleAction, 0.2f * (slot_index - 1)));
            ActionController.MakeAction(eBattleActionType.SUMMON_BATTLE_POSITION, moveact);
        }

        ActionController.MakeAction(eBattleActionType.HP_ON_ACTION, battleaction);
    }


    /// <summary>
    /// Only the first hero present, in slot order, is treated as leader. So even when slot 1 is
    /// empty, the leader is handled before the others.
    /// </summary>
    public void InitPlayerPartyBattlePosition()
    {
        bool bfirstrun = true;
        for (int i = 1; i <= 4; i++)
        {
            if (m_arryChars[i] != null)
            {
                _PartyBattleMemberPosition(m_arryChars[i], i, bfirstrun);
                bfirstrun = false;
            }
        }
    }
}
