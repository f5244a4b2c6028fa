/*
 * Handles what follows an attack and how the battle stops or is left. ActionEvent stores each
 * attacker's pre-computed hit (preCalcDamage, preCalcDamage2 and the boost-ignoring copies) and
 * then queues a melee or ranged action. Vampire, reflect and shield processing read those stored
 * values, queue actions from them and adjust PreCalcHp, the predicted HP that the lethal checks
 * compare against. Cooldown, revive and restore helpers rewrite the live lists and HP of the
 * party. The stop, pause, give-up and exit paths reset shared state such as NewGameState, the
 * queues, the attacker fields and the lists, then hand off to the network layer or to a scene
 * change.
 */
using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public partial class NewBattleManager : MonoBehaviour
{
    /// <summary>
    /// Searches only the live party list, so a member missing from m_CharsLiveList gives null even
    /// if it is still in m_CharsList. Every live entry's _P3Base must be a P3Character or null,
    /// because the cast below is direct and throws on any other type.
    /// </summary>
    public NewBattleBase GetMemberBattleBase(long sn)
    {
        for(int index=0; index<m_CharsLiveList.Count; index++)
        {
            P3Character invenData = (P3Character)m_CharsLiveList[index]._P3Base;
            if(null != invenData && invenData.iSN == sn)
            {
                return m_CharsLiveList[index];
            }
        }
        return null;
    }

    //  뱀파이어 스킬 프로세스
    public void VampireSkillProcess(NewBattleBase VampireUser, NewBattleBase defender)
    {
        // A dead vampire queues nothing and leaves PreCalcHp unchanged.
        if(true == VampireUser.IsDeadState()) return;

        bool bIsVampire = false;
        // The skill check gates the whole block, so without the vampire skill no action is queued
        // at all.
        bIsVampire = NewSkillManager.Instance.IsHaveVampireSkill(VampireUser);

        ObscuredFloat actionDamage = 0f;
        if(true == bIsVampire)
        {
            sNewSkillData skillInfo = VampireUser.GetActionStateSkill(eSkillEffectType.VAMPIRE);

            // attackMng 에서 미리 계산된 dmg 값
            ObscuredFloat preCalcDamage = 0f;
            // Chooses which pre-computed hit to drain from. In boosting mode the copies that leave
            // out the boost are used, and a NowTurnAttackCount of 2 selects the second-attack
            // values. Mathf.Abs makes the amount non-negative whatever sign was stored, so a
            // stored -120 gives 120.
            if(instance.IsBoostingMode)
            {
                if(VampireUser.NowTurnAttackCount == 2)
                    preCalcDamage = Mathf.Abs(VampireUser.preCalcDamageForIgnoreBoost2);
                else
                    preCalcDamage = Mathf.Abs(VampireUser.preCalcDamageForIgnoreBoost);
            }
            else if(VampireUser.NowTurnAttackCount == 2)
            {
                preCalcDamage = Mathf.Abs(VampireUser.preCalcDamage2);
            }
            else
            {
                preCalcDamage = Mathf.Abs(VampireUser.preCalcDamage);
            }

            if(VampireUser.IshaveBuff(eSkillEffectType.DAMAGE))
            {
                sNewSkillData sDamageBuffInfo = VampireUser.GetActionStateSkill(eSkillEffectType.DAMAGE);

                skillInfo.ResultSkillVar_b = preCalcDamage;
                sDamageBuffInfo.ResultSkillVar_b = skillInfo.ResultSkillVar_b;

                actionDamage = skillInfo.ResultSkillVar_b - sDamageBuffInfo.ResultSkillVar_b;
            }
            else
            {
                skillInfo.ResultSkillVar_b = preCalcDamage;
                actionDamage = skillInfo.ResultSkillVar_b;
            }

            // The damage record carries the non-negative actionDamage. It is queued on the vampire
            // itself as UPDATE_HP, with the defender as the other party.
            sDamage damageInfo = new sDamage(actionDamage, skillInfo.skillindex, (int)skillInfo.skillEffectType, skillInfo.SkillUserSn, skillInfo.IsEnemy, false, true, eHitActiontype._None);
            ActionDamageInfo actionInfo = new ActionDamageInfo(VampireUser, defender, damageInfo);
            VampireUser.AddSkillAction(eBattleActionType.UPDATE_HP, actionInfo);

            // Keeps the predicted HP in step with the queued heal, so later checks in the same
            // turn see it. For example, PreCalcHp 300 with a drain of 120 becomes 420.
            VampireUser.PreCalcHp += (float)actionDamage;
        }
    }

    //  리플렉트 스킬 프로세스
    public void ReflectSkillProcess(NewBattleBase Attacker, NewBattleBase ReflectUser)
    {
        // Only the attacker's death stops this step; the reflect buff is read from ReflectUser,
        // not from the attacker.
        if(true == Attacker.IsDeadState()) return;

        bool bIsReflect = false;
        bIsReflect = ReflectUser.IshaveBuff(eSkillEffectType.DAMAGE_REFLECT);

        if(true == bIsReflect)
        {
            sNewSkillData skillInfo = ReflectUser.GetActionStateSkill(eSkillEffectType.DAMAGE_REFLECT);

            // The reflected amount is the attacker's own pre-computed hit for this attack, cut to
            // int. A stored -87.6 becomes -87, because the cast truncates toward zero.
            if(Attacker.NowTurnAttackCount == 2)
            {
                skillInfo.ResultSkillVar_b = (int)Attacker.preCalcDamage2;
            }
            else
            skillInfo.ResultSkillVar_b = (int)Attacker.preCalcDamage;
            sDamage damageInfo = new sDamage(skillInfo.ResultSkillVar_b, 
                skillInfo.skillindex, (int)skillInfo.skillEffectType, ReflectUser.GetSN(), skillInfo.IsEnemy , false ,true, true, eHitActiontype._None);
            ActionDamageInfo actionInfo = new ActionDamageInfo(Attacker, ReflectUser, damageInfo);

            // Death is predicted by comparing predicted HP with the absolute reflected amount.
            // PreCalcHp 80 against -87 sets IsDeadReady and queues DEATH, while PreCalcHp 100
            // queues DAMAGED; an exact tie counts as lethal.
            if(Attacker.PreCalcHp <= Mathf.Abs((float)damageInfo.fDamage))
            {
                Attacker.IsDeadReady = true;
                Attacker.AddSkillAction(eBattleActionType.DEATH, actionInfo);
            }
            else
            {
                Attacker.AddSkillAction(eBattleActionType.DAMAGED, actionInfo);
            }
            // Because ActionEvent stores hits as negative values, adding the damage lowers the
            // predicted HP: 100 plus -87 leaves 13.
            Attacker.PreCalcHp += (float)damageInfo.fDamage;
        }
    }

    //  스킬 쉴드 스킬 프로세서
    public void ShieldSkillProcess(NewBattleBase Attacker, 
        NewBattleBase ShieldUser, bool bIsSkill = true)
    {
        if(true == Attacker.IsDeadState()) return;

        if(true == ShieldUser.IshaveBuff(eSkillEffectType.SHIELD))
        {
            // The critical and evade cursors start at 0 and GetSkillDamage fills them by ref. The
            // double-attack and added-skill cursors are read from the server random manager as
            // they stand, and SetCursorInfo records all four on the damage.
            int iCriCursor = 0;
            int iEvdCursor = 0;

            int _cursor_double_attack = P3GlobalDatas.cServerRandomMgr.GetCurSor(ServerRandomMgr.eCursorType.double_attack);
            int _cursor_added_skill = P3GlobalDatas.cServerRandomMgr.GetCurSor(ServerRandomMgr.eCursorType.added_skill);

            sNewSkillData skillInfo = ShieldUser.GetActionStateSkill(eSkillEffectType.SHIELD);
            // The counter hit's base value is the shield user's defense stat, cut to int.
            // GetSkillDamage then treats the shield user as the one dealing damage and the
            // attacker as the target.
            skillInfo.ResultSkillVar_b = (int) ShieldUser.Stat_Defense;

            // The result is negated so the stored damage is negative, which is the sign that the
            // PreCalcHp addition below relies on.
            int iDamage = -(int)GetSkillDamage(ShieldUser, Attacker, skillInfo.ResultSkillVar_b, ref iCriCursor, ref iEvdCursor, false, false);
            sDamage damageInfo = new sDamage(iDamage, skillInfo.skillindex, (int)skillInfo.skillEffectType, ShieldUser.GetSN(), skillInfo.IsEnemy , false ,true, true, eHitActiontype._None);
            damageInfo.SetCursorInfo(iCriCursor, iEvdCursor, _cursor_double_attack, _cursor_added_skill);
            // The counter is stamped with the attacker's LastNormalAttackTimeStamps rather than
            // with a new time.
            damageInfo.UsingDamageTimeStamp = true;
            damageInfo.DamageTimeStamp = Attacker.LastNormalAttackTimeStamps;

            ActionDamageInfo actionInfo = new ActionDamageInfo(Attacker, ShieldUser, damageInfo);

            // Same lethal check as reflect: predicted HP at or below the absolute counter damage
            // marks the attacker dead-ready and queues DEATH.
            if( Attacker.PreCalcHp <= Mathf.Abs((float)damageInfo.fDamage))
            {
                Attacker.IsDeadReady = true;
                Attacker.AddSkillAction(eBattleActionType.DEATH, actionInfo);
            }
            else
            {
                Attacker.AddSkillAction(eBattleActionType.DAMAGED, actionInfo);
            }

            Attacker.PreCalcHp += (float)damageInfo.fDamage;
        }
    }

    /// <summary>
    /// Returns the object name for a non-character and the resource name for a character.
    /// ActionEvent uses the result as the key for attack-position data. Any non-character passed
    /// here must be a BattleMonster, because the cast is direct.
    /// </summary>
    private string GetCharName(NewBattleBase bb)
    {
        String weaponName = String.Empty;

        if(false == bb.IsTypeCharacter()) 
        {
            BattleMonster monster = (BattleMonster)bb;
            weaponName = monster.name;
        }
        else {
            NewBattleCharacter nBattleChar = (NewBattleCharacter)bb;
            weaponName = nBattleChar.strResourcename;
        }

        return weaponName;
    }

    /// <summary>
    /// Returns the second attack animation when a special attack is possible and the regular one
    /// otherwise. Together with GetCharName it forms the lookup key for attack-position data.
    /// </summary>
    private string GetAttackName(NewBattleBase bb)
    {
        string anim_name = String.Empty;

        if(bb.IsSpecialAttackAble()) {
            anim_name = bb.GetAniName(AniType.eAttack_2);
        }
        else {
            anim_name = bb.GetAniName(AniType.eAttack);
        }

        return anim_name;
    }

    /// <summary>
    /// Builds the animation name of the skill just used. An iUsedSkillIndex of 1 reads
    /// default_skill_ani and any other value reads default_skill2_ani, taken from character or
    /// monster table data depending on IsTypeCharacter. A positive value is padded to two digits,
    /// so 3 gives skill_03 and 12 gives skill_12; zero or a negative value falls back to skill_02.
    /// </summary>
    public string GetUserSkillName(NewBattleBase Owner)
    {
        string ret = string.Empty;
        if(Owner.iUsedSkillIndex == 1)
        {
            if(Owner.IsTypeCharacter() == true)
            {
                P3Character chr_pcInfo = (P3Character)Owner._P3Base;

                if (chr_pcInfo.tiCharacter.default_skill_ani > 0)
                {
                    ret = String.Format("skill_{0:D02}", chr_pcInfo.tiCharacter.default_skill_ani);
                }
                else
                {
                    ret = String.Format("skill_02");
                }
                
            }
            else
            {
                P3Monster mon_pcInfo = (P3Monster)Owner._P3Base;

                if (mon_pcInfo.tiMonster.default_skill_ani > 0)
                {
                    ret = String.Format("skill_{0:D02}", mon_pcInfo.tiMonster.default_skill_ani);
                }
                else
                {
                    ret = String.Format("skill_02");
                }
            }
                
        }
        else
        {
            if(Owner.IsTypeCharacter() == true)
            {
                P3Character chr_pcInfo = (P3Character)Owner._P3Base;
                
                if (chr_pcInfo.tiCharacter.default_skill2_ani > 0)
                {
                    ret = String.Format("skill_{0:D02}", chr_pcInfo.tiCharacter.default_skill2_ani);
                }
                else
                {
                    ret = String.Format("skill_02");
                }
            }
            else
            {
                P3Monster mon_pcInfo = (P3Monster)Owner._P3Base;
                
                if (mon_pcInfo.tiMonster.default_skill2_ani > 0)
                {
                    ret = String.Format("skill_{0:D02}", mon_pcInfo.tiMonster.default_skill2_ani);
                }
                else
                {
                    ret = String.Format("skill_02");
                }
            }
        }
        
        return ret;
    }

    private void ActionEvent(NewBattleBase Attacker, NewBattleBase defender, int att_count)
    {
        // pre_calc 을 하지 않는 가상의 대미지는 1, 2턴에만 존재하기 때문에 2턴 아님이 체크되면 Att_count가 0 or 1
        if(att_count < 2)
        {
            int criCsr=0;   int evdCsr=0;
            // GetDamage fills both cursors by ref. The result is cut to int and negated, so a
            // 150-point hit is stored as -150.
            float fDamage = -(int)GetDamage(Attacker, defender, att_count, ref criCsr, ref evdCsr);

            if (att_count == 2)
            {
                Attacker.cursor_cri_double = criCsr;    Attacker.cursor_evd_double = evdCsr;
            }
            else
            {
                // The cursors behind this hit are kept on the attacker.
                Attacker.cursor_cri = criCsr;   Attacker.cursor_evd = evdCsr;
            }

            if(att_count < 2) 
            {
                // damageForIgnoreBoost is read straight after GetDamage. VampireSkillProcess uses
                // this copy in boosting mode and the plain value otherwise.
                Attacker.preCalcDamage = fDamage;
                Attacker.preCalcDamageForIgnoreBoost = damageForIgnoreBoost;
            }
            else
            {
                Attacker.preCalcDamage2 = fDamage;
                Attacker.preCalcDamageForIgnoreBoost2 = damageForIgnoreBoost;
            }


        }

        // The attack-position lookup is keyed by the attacker's name and the attack animation
        // chosen for it.
        bool bHaveAttPos = AnimTriggerMgr.Instance.IsHaveAttackPosData(GetCharName(Attacker), GetAttackName(Attacker));

        Attacker.IsHaveTriggerAttPos = bHaveAttPos;
        Attacker._AttackPosOffset = AnimTriggerMgr.Instance.GetAttPosOffset(GetCharName(Attacker), GetAttackName(Attacker));

        // The raw offset is divided by 0.8 and then scaled by the attacker's horizontal battle
        // scale. For example, an offset of 0.4 with scale 1.5 becomes 0.5 × 1.5 = 0.75.
        float tempOffset = Attacker._AttackPosOffset / 0.8f;
        float calcOffset = tempOffset * Attacker.BattleScale.x;

        Attacker._AttackPosOffset = calcOffset;

        // Having trigger position data forces a melee action even for a ranged attacker. Otherwise
        // AttackType decides, and an attacker that is neither Melee nor Range gets no action
        // queued. Each branch records weapon and element type before queueing.
        if(true == bHaveAttPos)
        {
            AnimTriggerMgr.SetLastAttackerInfo((int)Attacker.WeaponType, (int)Attacker.ElementType);

            ActionController.MakeAction(eBattleActionType.MELEE_ATTACK, new ActionTargetInfo(Attacker, defender, att_count));
        }
        else if(Attacker.AttackType == eAttackType.Melee)
        {
            AnimTriggerMgr.SetLastAttackerInfo((int)Attacker.WeaponType, (int)Attacker.ElementType);

            ActionController.MakeAction(eBattleActionType.MELEE_ATTACK, new ActionTargetInfo(Attacker, defender, att_count));
        }
        else if(Attacker.AttackType == eAttackType.Range)
        {
            AnimTriggerMgr.SetLastAttackerInfo((int)Attacker.WeaponType, (int)Attacker.ElementType);

            ActionController.MakeAction(eBattleActionType.RANGE_ATTACK, new ActionTargetInfo(Attacker, defender, att_count));
        }
    }

#region OPERATION_THREAD
    /// <summary>
    /// Gives the same answer as IsActionReady for the same lists.
    /// </summary>
    private bool IsActionReadyForTest() {
        for(int i=0;i<m_CharsLiveList.Count;++i) {
            if(false == m_CharsLiveList[i].BattleAction.actionQueueComplete()) return false;
        }

        for(int i=0;i<m_EnemyLiveList.Count;++i) {
            if(!m_EnemyLiveList[i].BattleAction.actionQueueComplete()) return false;
        }
        return true;
    }

    /// <summary>
    /// True only when every live party member and every live enemy has finished its action queue;
    /// empty lists count as ready.
    /// </summary>
    private bool IsActionReady()
    {
        for(int i=0;i<m_CharsLiveList.Count;++i) {
            if(!m_CharsLiveList[i].BattleAction.actionQueueComplete()) return false;
        }

        for(int i=0;i<m_EnemyLiveList.Count;++i) {
            if(!m_EnemyLiveList[i].BattleAction.actionQueueComplete()) return false;
        }
        return true;
    }
#endregion

#region BATTLE_RESULT
    /// <summary>
    /// Resets HP only for members on the live list; members not on m_CharsLiveList are left as they
    /// are.
    /// </summary>
    public void RestoreAll() {
        for(int i=0; i<m_CharsLiveList.Count; i++) {
            m_CharsLiveList[i].InitHP();
        }
    }

    /// <summary>
    /// index is zero-based, but GetMemberCharacter is called with index+1. The battle object is
    /// then found by serial number among live members only, so nothing happens if that member is
    /// missing or not live.
    /// </summary>
    public void HPRestore(int index) {
        var proxyInfo = GetMemberCharacter(index+1);
        if(null != proxyInfo) {
            var battleBase = GetMemberBattleBase(proxyInfo.iSN);
            // Unity's bool conversion rejects both a null reference and a destroyed object.
            if(battleBase) {
                battleBase.InitHP();
            }
        }
    }
#endregion

    /// <summary>
    /// The skill user refreshes its own cooldown, and every other member that is not dead gets the
    /// global cooldown added. This loop walks the full party list, while the enemy version walks
    /// only the live list.
    /// </summary>
    public void SetGlobalCooltime(NewBattleBase character)
    {
        for(var i=0; i<m_CharsList.Count; i++)
        {
            if(m_CharsList[i]==character)
            {
                m_CharsList[i].UsedSkillCoolTimeUpdate();
            }
            else if(!m_CharsList[i].IsDeadState())
            {
                m_CharsList[i].AddGlobalCoolTime_ForEnemy();
            }
        }
    }

    public void SetEnemyGlobalCooltime(NewBattleBase usedEnemy)
    {
        for(int i=0; i<m_EnemyLiveList.Count; i++)
        {
            if(m_EnemyLiveList[i] == usedEnemy)
            {
                m_EnemyLiveList[i].UsedSkillCoolTimeUpdate();
            }
            else if(false == m_EnemyLiveList[i].IsDeadState())
            {
                m_EnemyLiveList[i].AddGlobalCoolTime_ForEnemy();
            }
        }
    }

    /// <summary>
    /// Puts every party member back on the live list. Anyone whose HP went to zero or below is set to 1
    /// HP, and the gauge is set to 2% instead of a full restore.
    /// </summary>
    public void PlayerAwakeAll()
    {
        // Clearing first and recounting keeps CharLiveCount equal to the list size, so no member
        // is added twice.
        m_CharsLiveList.Clear();
        CharLiveCount = 0;

        for(int i=0; i<m_CharsList.Count; i++)
        {
            m_CharsLiveList.Add(m_CharsList[i]);
            m_CharsList[i].LiveScaleChange();
            ++CharLiveCount;
            
            if( (float)m_CharsList[i].hp <= 0.0f)
            {
                m_CharsList[i].hp = 1.0f;
                m_CharsList[i].SetShadowActive(true);
                // PlayerHpGage is indexed by each member's battle slot, not by its position in the
                // list.
                uiBattleHpMgr.PlayerHpGage[m_CharsList[i].iBattleSlotIndex].UpdateHpGage(0.02f);
            }
        }
        // AniUpdate runs once, after every member is back on the live list.
        AniUpdate();
    }

    /// <summary>
    /// Fully restores the party and restarts the fight. Members get their effects cleared and full
    /// HP through InitHP, while enemies keep their HP but lose skill effects. All attacker and
    /// queue state is dropped, NewGameState goes to 0, and GameStateStart runs one second later.
    /// </summary>
    public void PlayerReviveAll()
    {
        if(true == BattleNetWork.Instance.IsConnectOnline())
        {            
            SMMgr.CloseMessage();
        }
        
        bIsDungeonLock = false;

        P3GlobalDatas.SetGameSpeedForBattle();

        P3GlobalBattleDatas._puzzleController.CloseDefeat();

        m_CharsLiveList.Clear();
        CharLiveCount = 0;

        for(int i=0; i<m_CharsList.Count; i++)
        {
            m_CharsList[i].ClearSkillEffect();
            m_CharsList[i].InitHP();
            m_CharsList[i].LiveScaleChange();
            m_CharsList[i].SetShadowActive(true);
            m_CharsLiveList.Add(m_CharsList[i]);
            ++CharLiveCount;
        }

        for(int i=0; i<m_EnemyLiveList.Count; i++)
        {
            m_EnemyLiveList[i].ClearSkillEffect();
            m_EnemyLiveList[i].SetShadowActive(true);
        }
        UpdateHpUI();

        uiBattleBottomMgr.OpenBattle(true);

        // Clearing the attacker fields and every queue stops actions queued before the defeat from
        // carrying on after the revive.
        Attacker = null;
        SkillAttacker = null;
        AttackQueue.Clear();
        SkillReservedQueue.Clear();
        SkillQueue.Clear();
        PartyPositionQueue.Clear();

        NewGameState = 0;

        AniUpdate();

        UpdateElementLevelStats();

        // HP_ON_ACTION is queued for each party member and each live enemy after the HP UI has
        // been refreshed.
        for(int i=0; i<m_CharsList.Count; i++){
            SingleAction action = new SingleAction();
            action.InitSingAction(m_CharsList[i]);

            ActionController.MakeAction(eBattleActionType.HP_ON_ACTION, action);
        }
        for(int i=0; i<m_EnemyLiveList.Count; i++){
            SingleAction action = new SingleAction();
            action.InitSingAction(m_EnemyLiveList[i]);

            ActionController.MakeAction(eBattleActionType.HP_ON_ACTION, action);
        }

        EnemyNewAutoSkillMgr.NewInitSkillPriority(false);
        ResetNewAutoSkillMgr();

        // The delay uses Invoke by name; GoToMainScene and ChangeMainSceneForPvP cancel it with
        // CancelInvoke under the same name.
        Invoke("GameStateStart", 1.0f);
    }

    /// <summary>
    /// Only rebuilds the live list and resets HP; effects, UI, queues and game state are left
    /// untouched.
    /// </summary>
    public void PlayerRevive()
    {
        m_CharsLiveList.Clear();
        CharLiveCount = 0;

        for(int i=0; i<m_CharsList.Count; i++)
        {
            m_CharsLiveList.Add(m_CharsList[i]);
            ++CharLiveCount;
            
            // 적생 때문에 여기서도 HP를 초기화해준다.
            m_CharsList[i].InitHP();
        }
    }

    /// <summary>
    /// Each animation helper casts every live member to NewBattleCharacter, so m_CharsLiveList must
    /// hold only characters when they are called.
    /// </summary>
    private void PlayAllStopAni()
    {
        for(int i=0; i<m_CharsLiveList.Count; i++)
        {
           NewBattleCharacter cc = (NewBattleCharacter)m_CharsLiveList[i];
           cc.PlayStopIdle();
        }
    }

    private void PlayAllWalkAni()
    {
        for(int i=0; i<m_CharsLiveList.Count; i++)
        {
            NewBattleCharacter cc = (NewBattleCharacter)m_CharsLiveList[i];
            cc.PlayWalk();
        }
    }

    private void PlayAllIdleAni()
    {
        for(int i=0; i<m_CharsLiveList.Count; i++)
        {
            NewBattleCharacter cc = (NewBattleCharacter)m_CharsLiveList[i];
            cc.PlayIdle();
        }
    }

    // 배틀 오른쪽 나가기
    public void BattleDisconnect()
    {
        // Outside server play the request is ignored; otherwise only NewGameState changes, to 5.
        if(false == P3GlobalDatas.bUseServer)return;
        
        NewGameState = 5;
    }

    /// <summary>
    /// Sets NewGameState to 4 and empties every action queue, with no network request or UI change.
    /// </summary>
    public void BattleStop()
    {
        NewGameState = 4;
        ClearAllActionQueue();
    }

    /// <summary>
    /// Ends a PvP fight on timeout. It stops coroutines and queued actions, and totals the
    /// remaining HP of heroes and enemies over the full lists, not the live ones. It then resets
    /// skill, boost and cooldown state and calls PvpBattleStopProcess three seconds later to send
    /// the totals.
    /// </summary>
    public void PvpBattleStop()
    {
        m_BattleText.PlayPvPTimeOut();

        NewGameState = 0;
        StopAllCoroutines();
        ClearAllActionQueue();
        ClearBattleAction();
        EnemyEnabled();

        // PVP 배틀이 끝날 때 결과 계산
        HerosHP = 0;
        // Each member's hp is cut to int before summing, so heroes at 120.7 and 80.2 give 200.
        for(int i = 0; i < Instance.m_CharsList.Count; ++i)
        {
            NewBattleBase charTemp = Instance.m_CharsList[i];
            HerosHP += (int)charTemp.hp;
        }

        EnemysHP = 0;
        for(int i = 0; i < Instance.m_EnemyList.Count; ++i)
        {
            NewBattleBase enemyTemp = Instance.m_EnemyList[i];
            EnemysHP += (int)enemyTemp.hp;
        }
        if(null != psDamageBoost)
        {
            psDamageBoost.gameObject.SetActive(false);
        }
        ResetDamageBoosting();
        BattleBackGroundsData.ResetBackGroundColor();

        SkillAttacker = null;
        Attacker = null;
        NowSkillClickedChar =null;
        PastSkillClickedChar = null;
        IsPlayerSkillMode = false;
        IsEnemySkillMode = false;
        IsHeroFirstAttack = true;
        IsEnemyFirstAttack = true;

        P3EffectManager.Instance.RemoveEffectToMeomryPool();

        BattleEndCharacter();

        PlayerNewAutoSkillMgr.Reset();
        EnemyNewAutoSkillMgr.Reset();

        ResetNewAutoSkillMgr();

        for(int i=0; i<m_CharsList.Count; i++)
        {
            m_CharsList[i].ClearSkillEffect();
        }
        
        for(int i=0; i<m_EnemyList.Count; i++)
        {
            m_EnemyList[i].ClearSkillEffect();
        }

        // bIsCoolTimeReset chooses between resetting hero skill cooldowns and the end-of-battle
        // cooldown reset.
        if(bIsCoolTimeReset)
        {
            uiBattleBottomMgr.ResetSkillCoolTimeForHero();
        }
        else
        {
            uiBattleBottomMgr.ResetSkillCoolTimeForBattleEnd();
            
        }

        uiBattleBottomMgr.MoveCountRootSetActive(false);
        uiBattleBottomMgr.FormationSetActive(true);
        uiBattleBottomMgr.OpenBattle(false);

        StopCoroutine("PvpBattleStopProcess");
        Invoke("PvpBattleStopProcess", 3.0f);
    }

    /// <summary>
    /// Sends the four totals only in server play, then zeroes them on every path so the next fight
    /// starts from nothing.
    /// </summary>
    public void PvpBattleStopProcess()
    {
        if(P3GlobalDatas.bUseServer) {            
            BattleNetWork.Instance.ReqPvPResult(true, HerosHP, HerosTotalDamage, EnemysHP, EnemysTotalDamage);
        }

        HerosHP = 0;
        EnemysHP = 0;
        HerosTotalDamage = 0;
        EnemysTotalDamage = 0;
    }

    /// <summary>
    /// A pause request goes out only when online, in a dungeon scene, and with NewGameState not 0;
    /// otherwise nothing happens.
    /// </summary>
    public void OnPause()
    {
        if(BattleNetWork.Instance.IsConnectOnline() )
        {
            if(P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eDungeon 
                && NewGameState != 0)
            {
                BattleNetWork.Instance.ReqDungeonBattlePause();
            }
        }
    }

    /// <summary>
    /// Online, a give-up sets IsGiveUp and asks the server; offline, it calls DefeatGame directly.
    /// TestLogResult(false) runs on both paths.
    /// </summary>
    public void OnGiveUp()
    {
        if(BattleNetWork.Instance.IsConnectOnline())
        {
            IsGiveUp = true;
            BattleNetWork.Instance.ReqDungeonBattleGiveUp();
        }
        else {
            Instance.DefeatGame();
        }
        TestLogResult(false);
    }

    /// <summary>
    /// Tears down the battle and leaves it. Pooled effects are cleared (only enemy effects when
    /// player effects are reused), pending GameStateStart is cancelled, party members are disabled
    /// and reset, and enemies go back to the pool. The last step is _GoToMainScene, called either
    /// now or as a scenario's callback.
    /// </summary>
    public void GoToMainScene()
    {
        if(P3GlobalDatas.bReUsePlayerBattleEffect) {
            MemoryPool.instance.ClearEnemyEffectForBattle();
        }
        else {
            MemoryPool.instance.Clear();            
        }

        P3GameMgr.Instance.waveDungeonMgr.Reset();

        CancelInvoke("GameStateStart");

        NowSkillClickedChar = null;
        PastSkillClickedChar = null;
        _ActionController.enabled = false;
        // The controller is disabled and its field set to null, so any later code that touches
        // _ActionController in this manager finds nothing.
        _ActionController = null;
        ReturnCharacterAniObject();

        P3EffectManager.Instance.RemoveEffectToMeomryPool();

        for(int i=0; i<m_CharsList.Count; i++)
        {
            m_CharsList[i].BattleAction.enabled = false;
            // Each member's BattleAction object is destroyed, while the character component itself
            // is only disabled.
            Destroy(m_CharsList[i].BattleAction.gameObject);

            // The null check also guards the resource-name check below, so a member with no
            // P3Character data skips it.
            P3Character charInfo = (P3Character)m_CharsList[i]._P3Base;
            if(charInfo != null)
            {
                // Skill, stat and result-animation state on the character data is cleared, and
                // stats are recomputed before it leaves the battle.
                charInfo.AllClearSkill();
                charInfo.UpdateStat();
                charInfo.ResetResultAniFlag();
            }
            NewBattleCharacter battleChar = (NewBattleCharacter)m_CharsList[i];
            LeanTween.cancel(battleChar.gameObject);
            battleChar.SetMoveSpeed(1.0f);
            battleChar.ClearSkillEffect();
            battleChar.SetColor(true);
            battleChar.ReturnShadowObj();

            if(charInfo != null && charInfo.tiCharacter.resource_name.Equals("M_DollMaster"))
            {
                // For the M_DollMaster resource, the Doll bone's scale is reset to one.
                Transform tr = battleChar._Bone.GetBoneTransform("Doll");
                tr.localScale = Vector3.one;
            }

            battleChar._Bone.LateFrameUpdate();
            m_CharsList[i].enabled = false;
        }
        m_CharsList.Clear();

        for(int i=0; i<m_EnemyList.Count; i++)
        {
            // Enemies may lack a BattleAction, so this null check guards the destroy.
            if(m_EnemyList[i].BattleAction != null)
            {
                m_EnemyList[i].BattleAction.enabled = false;
                Destroy(m_EnemyList[i].BattleAction.gameObject);
            }
            m_EnemyList[i].enabled = false;
            m_EnemyList[i].ReturnShadowObj();
            m_EnemyList[i].ResetBattleData();
            // The enemy's bone object goes back through MemoryPool.DestroyObject after its battle
            // data is reset.
            MemoryPool.instance.DestroyObject(m_EnemyList[i]._Bone.gameObject);
        }
        m_EnemyList.Clear();

        IsGiveUp = false;
        uiBattleHpMgr = null;
        ActionTextMgr.Instance.enabled = false;

        // In the EventGiant tower an epilogue scenario plays when the event user exists and the
        // scenario check passes. _GoToMainScene is named as its callback and is called directly
        // only if PlayScenario returns false. Every EventGiant path returns here.
        if(P3GlobalDatas.currTowerType == eTowerType.EventGiant)
        {
            dralelor.EventUser user = P3GameMgr.Instance.eventDungeonMgr.GetEventUser();

            if(user != null)
            {
                if(P3GameMgr.Instance.eventDungeonMgr.CheckEventGiantEpilougeuScenario())
                {
                    string strScenarioEpilouge = P3GameMgr.Instance.eventDungeonMgr.GetEventEpilougueSenario();
                    if(!P3AdvEngineMgr.Instance.PlayScenario(
                        strScenarioEpilouge,
                        gameObject, 
                        "_GoToMainScene"))
                    {
                        _GoToMainScene();
                    }
                    return;
                }
            }

            _GoToMainScene();
            return;
        }

        // A Normal tower plays the floor scenario and leaves the rest to its callback when
        // PlayScenario returns true. Otherwise, and for every other tower type, _GoToMainScene
        // runs at once.
        if(P3GlobalDatas.currTowerType == eTowerType.Normal)
        {
            if(P3AdvEngineMgr.Instance.PlayScenario(
                P3GlobalDatas.currTowerFloor,
                false,
                gameObject, 
                "_GoToMainScene"))
            {
                return;
            }
        }
        
        _GoToMainScene();
    }

    //  Unity Callback
    //  UNITY 베틀 매니저 오브젝트 파괴
    void OnDestroy()
    {
        //  기존에  로드된 캐쉬를 정리 하는 루틴을 여기에 넣어줌.
        
        while(ShadowObjectsPool.Count > 0)
        {
            // Dequeues and destroys pooled shadow objects until the pool is empty.
            Destroy(ShadowObjectsPool.Dequeue());
        }
        ShadowObjectsPool.Clear();

        BattleBackGroundsData = null;
        
        P3GlobalBattleDatas.Clear();
        // Clearing instance means the static reference no longer points at this destroyed manager.
        instance = null;

        // Outside PvP, cached animation objects are cleared except those of party members.
        if(P3GlobalDatas.currTowerType != eTowerType.PVP)
        {
            P3AniObjectMgr.Instance.ClearUnUsedAniObjectsExceptPartyMember();
        }

        Resources.UnloadUnusedAssets();
        Destroy (gameObject);
    }

    /// <summary>
    /// Final step of leaving a battle. It returns puzzle objects, closes messages and sets up
    /// tutorial or auto-puzzle state. It then clears every slot array, list, queue and count before
    /// asking the server to leave or changing scene directly.
    /// </summary>
    private void _GoToMainScene()
    {
        if( P3GlobalBattleDatas._puzzlelogic != null )
        {
            P3GlobalBattleDatas._puzzlelogic.ReturnPuzzleObjectToPool();
        }

        if( SMMgr != null)
        {
            SMMgr.CloseMessage();
        }

        if(PuzzleTutorialMgr.Instance.IsAllPuzzleTutorial())
        {
            PuzzleTutorialMgr.Instance.TutorialBlockOn();
        }

        if(PuzzleTutorialMgr.Instance.IsPuzzleTutorial() &&    //  퍼즐 튜토리얼이면서
                                                                (P3GlobalDatas._currTowerFloor == 1 || P3GlobalDatas._currTowerFloor == 2)) {
                                                                    //  1 2 층인경우는 액션퍼즐 조건이 없기떄문에 아무런 처리를 하지 않는다
        } else {
            // Auto-puzzle Init runs only for dungeon scenes.
            if(P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eDungeon)
                P3GlobalBattleDatas._puzzlelogic.puzzle_auto_mgr.Init();
        }

        // Each slot array is cleared for five slots, so each must hold at least five entries.
        for(int i=0; i<5; i++)
            m_arryChars[i] = null;

        for(int i=0; i<5; i++)
            m_arryEnemys[i] = null;

        for(int i=0; i<5; i++)
            m_arryAssistes[i] = null;

        m_CharsList.Clear();
        m_EnemyList.Clear();
        m_EnemyLiveList.Clear();
        m_CharsLiveList.Clear();
        AttackQueue.Clear();
        SkillReservedQueue.Clear();
        SkillQueue.Clear();
        PartyPositionQueue.Clear();
        CharLiveCount = 0;
        EnemyLiveCount = 0;

        // Online, event, dungeon and super-boss scenes send an exit request and do not change
        // scene here. Giant-boss, wave and castle set the scene type to eNone and change scene at
        // once, and any other scene type does neither. Offline always changes scene.
        if(BattleNetWork.Instance.IsConnectOnline())
        {
            // 던전 exit query를 넣어줌
            if( P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.EventRandomGiantBoss 
                || P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.EventSummonGiantBoss
                || P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.EventNpcBuy
                || P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.EventNpcPresent) {
                BattleNetWork.Instance.ReqEventDungeonOut();
            }else if( P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eDungeon ) {
                BattleNetWork.Instance.ReqDungeonFloorOut();
            }else if(P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eSuperBoss) {
                BattleNetWork.Instance.ReqSuperBossOut();
            }else if(P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eGiantBoss) {
                // 거대종 보스전은 그냥 씬체인지 한다.
                P3GlobalDatas.BattleSceneType = BattleSceneDefine.cSceneType.eNone;
                ChangeMainScene();
            }else if(P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eWave) {
                P3GlobalDatas.BattleSceneType = BattleSceneDefine.cSceneType.eNone;
                ChangeMainScene();
            }else if(P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eCastle) {
                P3GlobalDatas.BattleSceneType = BattleSceneDefine.cSceneType.eNone;
                ChangeMainScene();
            }
        }else {	
            ChangeMainScene();
        }
    }

    // PvP 전용 메인씬 체인지
    public void ChangeMainSceneForPvP()
    {
        // The PvP exit repeats the GoToMainScene cleanup with some differences. It restores battle
        // objects and returns enemy and PvP enemy animation objects. It hands party animation
        // objects to the result panel manager and changes scene directly, with no server request.
        CancelInvoke("GameStateStart");
        _ActionController.enabled = false;
        _ActionController = null;

        if(P3GlobalDatas.bReUsePlayerBattleEffect) {
            MemoryPool.instance.ClearEnemyEffectForBattle();
        }
        else {
            MemoryPool.instance.Clear();            
        }

        BattleObjectAllRestore();
        ReturnEnemyCharacterAniObject();
        // The result panel is hidden and its reference dropped after the party animation objects
        // are handed back to it.
        panelPVPResultMgr.gameObject.SetActive(false);
        panelPVPResultMgr.PartyMemberAniObjectToMgr();
        panelPVPResultMgr = null;

        for(int i=0; i<m_CharsList.Count; i++)
        {
            P3Character charInfo = (P3Character)m_CharsList[i]._P3Base;
            if(charInfo != null)
            {
                charInfo.AllClearSkill();
                charInfo.UpdateStat();
                charInfo.ResetResultAniFlag();
            }
            NewBattleCharacter battleChar = (NewBattleCharacter)m_CharsList[i];
            LeanTween.cancel(battleChar.gameObject);
            battleChar.SetMoveSpeed(1.0f);
            battleChar.ClearSkillEffect();
            battleChar.SetColor(true);
            battleChar.ReturnShadowObj();

            if(charInfo != null && charInfo.tiCharacter.resource_name.Equals("M_DollMaster"))
            {
                Transform tr = battleChar._Bone.GetBoneTransform("Doll");
                tr.localScale = Vector3.one;
            }

            battleChar._Bone.LateFrameUpdate();
            m_CharsList[i].enabled = false;
        }

        for(int i=0; i<m_EnemyList.Count; i++)
        {
            // Enemy entries are null-checked here before being disabled and having their shadows
            // returned.
            if(m_EnemyList[i] != null)
            {
                m_EnemyList[i].enabled = false;
                m_EnemyList[i].ReturnShadowObj();
            }
        }
        Instance.ReturnPvPEnemyCharacterAniObject();

        for(int i=0; i<5; i++)
            m_arryChars[i] = null;

        for(int i=0; i<5; i++)
            m_arryEnemys[i] = null;

        for(int i=0; i<5; i++)
            m_arryAssistes[i] = null;

        m_CharsList.Clear();
        m_EnemyList.Clear();
        m_EnemyLiveList.Clear();
        m_CharsLiveList.Clear();
        AttackQueue.Clear();
        SkillQueue.Clear();
        SkillReservedQueue.Clear();
        PartyPositionQueue.Clear();
        CharLiveCount = 0;
        EnemyLiveCount = 0;

        uiBattleHpMgr = null;
        ActionTextMgr.Instance.enabled = false;

        PanelBorderMgr.Instance.ChangeScene("MainScene_New", false);
    }

    /// <summary>
    /// Both exit paths and the direct scene changes load MainScene_New through PanelBorderMgr.
    /// </summary>
    public void ChangeMainScene()
    {
        PanelBorderMgr.Instance.ChangeScene("MainScene_New", false);
    }
}
