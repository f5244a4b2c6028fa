/*
 * Holds the battle-time state of one combatant: HP and shield values, targets, active skill
 * effects with their turn counters, two auto-skill cooldown slots, formation rings and projectile
 * tweens. Incoming results are queued by AddSkillAction into damage, other and end lists. MakeData
 * then replays them into the manager's action controller in a fixed order, adds damage to running
 * totals and clears the queues. Effect removal keeps m_SkillList and m_listKeepAliveEffect in step
 * through side lists: matches are collected first, pooled visuals are returned, and then the HP
 * gauge and buff icons are refreshed. Stats come from _P3Base and are clamped by limits held on
 * NewBattleManager.Instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using SmoothMoves;
using UnityEngine;

public class NewBattleBase : MonoBehaviour
{
    /// <summary>
    /// Hands the shadow object back to the manager's pool and drops the reference. After that,
    /// createFormationEffect and SetShadowActive find no shadow and do nothing with it, and a
    /// second call finds null and returns quietly.
    /// </summary>
    public void ReturnShadowObj()
    {
        if (this.goShadow != null)
        {
            NewBattleManager.Instance.ReturnShadowObjectsPool(this.goShadow);
            this.goShadow = null;
        }
    }

    /// <summary>
    /// Formation code: 1 means front, and the IsFormationFront setter writes 2 for back. The
    /// initial 0 also reads as not front.
    /// </summary>
    private int iFormationValue;

    /// <summary>
    /// True only when the stored code is exactly 1. The setter maps true to 1 and false to 2 and
    /// goes through FormationValue, so the ring effects are updated as well.
    /// </summary>
    public bool IsFormationFront
    {
        get
        {
            bool result = false;
            if (this.iFormationValue == 1)
            {
                result = true;
            }

            return result;
        }

        set
        {
            int num = 2;
            if (value)
                num = 1;
            this.FormationValue = num;
        }
    }

    public int FormationValue
    {
        get
        {
            return this.iFormationValue;
        }

        // Stores the new code after making sure the ring objects exist. Ring visibility changes
        // only once the battle has started. For example, setting 2 during battle hides the front
        // ring and shows the back ring; before battle only the value is saved, and SetShadowActive
        // applies it later.
        set
        {
            // Must run before the visibility toggles below, because the rings are looked up lazily
            // and may not exist yet.
            this.createFormationEffect();
            bool isActive = false;
            if (value == 1)
            {
                isActive = true;
            }

            // Before the battle starts, the rings stay as they are and only iFormationValue
            // changes.
            if (NewBattleManager.Instance.IsBattleStart)
            {
                if (this.FormationFrontEffect)
                {
                    this.FormationFrontEffect.SetActive(isActive);
                }

                if (this.FormationBackEffect)
                {
                    this.FormationBackEffect.SetActive(!isActive);
                }
            }

            this.iFormationValue = value;
        }
    }

    /// <summary>
    /// Finds the two ring children under the shadow object the first time they are needed, resets
    /// them to unit scale and hides them, so that showing them is left to the callers. Without a
    /// shadow nothing is looked up and both fields stay empty.
    /// </summary>
    private void createFormationEffect()
    {
        if (!this.FormationFrontEffect && this.goShadow)
        {
            this.FormationFrontEffect = this.goShadow.transform.FindChild("ring_blue").gameObject;
            this.FormationFrontEffect.transform.localScale = Vector3.one;
            this.FormationFrontEffect.SetActive(false);
        }

        if (!this.FormationBackEffect && this.goShadow)
        {
            this.FormationBackEffect = this.goShadow.transform.FindChild("ring_red").gameObject;
            this.FormationBackEffect.transform.localScale = Vector3.one;
            this.FormationBackEffect.SetActive(false);
        }
    }

    /// <summary>
    /// Turns both rings off without touching the stored formation code, so a later
    /// SetShadowActive(true) can show the right one again.
    /// </summary>
    public void HideFormationEffect()
    {
        if (this.FormationFrontEffect != null)
        {
            this.FormationFrontEffect.SetActive(false);
        }

        if (this.FormationBackEffect != null)
        {
            this.FormationBackEffect.SetActive(false);
        }
    }

    /// <summary>
    /// Shows or hides the shadow and its rings together. When active, exactly one ring is shown
    /// according to IsFormationFront; for example, a code of 0 or 2 shows the back ring. When
    /// inactive, both rings are hidden.
    /// </summary>
    public void SetShadowActive(bool active)
    {
        if (this.goShadow != null)
        {
            this.goShadow.SetActive(active);
        }

        // Runs even when goShadow is null; in that case the lookups inside are skipped and the
        // ring fields keep any earlier values.
        this.createFormationEffect();
        if (!active)
        {
            if (this.FormationFrontEffect)
            {
                this.FormationFrontEffect.SetActive(active);
            }

            if (this.FormationBackEffect)
            {
                this.FormationBackEffect.SetActive(active);
            }
        }
        else
        {
            if (this.FormationFrontEffect)
            {
                this.FormationFrontEffect.SetActive(this.IsFormationFront);
            }

            if (this.FormationBackEffect)
            {
                this.FormationBackEffect.SetActive(!this.IsFormationFront);
            }
        }
    }

    /// <summary>
    /// The base implementation says no; subclasses may override it.
    /// </summary>
    public virtual bool IsSpecialDoubleAttackChar()
    {
        return false;
    }

    public virtual void UpdateSkillReservedCoolTime()
    {
    }

    public virtual void UpdateAutoSkillCoolTime()
    {
    }

    /// <summary>
    /// The base implementation ignores ani_type and always returns the plain idle clip name.
    /// </summary>
    public virtual string GetAniName(AniType ani_type)
    {
        return "idle_01";
    }

    /// <summary>
    /// The base implementation ignores skilltype. Monsters whose animation object is a character,
    /// and all characters, get the battle idle clip; other monsters get the plain idle clip.
    /// </summary>
    public virtual void SetStateAniName(eSkillEffectType skilltype)
    {
        if (this.IsTypeMonster())
        {
            if (this.IsAniObjTypeChar())
                this.strStateAniName = "battle_idle_01";
            else
                this.strStateAniName = "idle_01";
        }
        else
        {
            this.strStateAniName = "battle_idle_01";
        }
    }

    /// <summary>
    /// Resets every immunity counter. The loop bound of 43 matches the length of arrSkillImmun.
    /// </summary>
    public void ClearSkillChanceImmun()
    {
        for (int i = 0; i < 43; i++)
            this.arrSkillImmun[i] = 0;
    }

    /// <summary>
    /// A counter of 1 or more means immune. The effect's integer value indexes the array directly,
    /// so values outside 0 to 42 throw an index error here and in the two methods below.
    /// </summary>
    public bool IsSkillChanceImmun(eSkillEffectType eSkill)
    {
        if (this.arrSkillImmun[(int)eSkill] >= 1)
            return true;
        return false;
    }

    public int GetSkilImmunCount(eSkillEffectType eSkill)
    {
        return this.arrSkillImmun[(int)eSkill];
    }

    /// <summary>
    /// Overwrites the counter rather than adding to it, and returns the value it stored.
    /// </summary>
    public int SetSkillImmunCount(eSkillEffectType eSkill, int count)
    {
        return this.arrSkillImmun[(int)eSkill] = count;
    }

    /// <summary>
    /// Read-only view of the action point total that the turn-update methods fill up and the
    /// UsedActionPoint methods spend.
    /// </summary>
    public float MyCurrentPoint
    {
        get { return this.CurrentPoint; }
    }

    /// <summary>
    /// Picks the time stamp for the current hit: NowTurnAttackCount 2 reads the second stamp, and
    /// any other count, including 0 or 3, reads the first.
    /// </summary>
    public DateTime LastNormalAttackTimeStamps
    {
        get
        {
            if (this.NowTurnAttackCount == 2)
            {
                return this.LastNormalAttackTimeStamp2;
            }

            return this.LastNormalAttackTimeStamp;
        }
    }

    public Vector3 BattleScale
    {
        get { return this._BattleScale; }

        set { this._BattleScale = value; }
    }

    /// <summary>
    /// While the no-death test flag is on, this always reports false, whatever was stored.
    /// </summary>
    public bool IsDeadReady
    {
        get
        {
            if ((bool)P3GlobalDatas.IsNoDeadForTest)
            {
                return false;
            }

            return this._IsDeadReady;
        }

        set { this._IsDeadReady = value; }
    }

    /// <summary>
    /// collider is assigned in InitAttackPosOffset. Until that runs, this getter and the two size
    /// getters below have no collider to read.
    /// </summary>
    public BoxCollider BoxCollider
    {
        get { return this.collider; }
    }

    public float collderSizeX
    {
        get { return this.collider.size.x; }
    }

    public float collderSizeY
    {
        get { return this.collider.size.y; }
    }

    public float _AttackPosOffset
    {
        get { return this.AttackPosOffset; }

        set { this.AttackPosOffset = value; }
    }

    /// <summary>
    /// Linear scan of the queued damage items. It stops at the first item of the requested type.
    /// </summary>
    public bool IsHaveBattleActionType(eBattleActionType Type)
    {
        for (int i = 0; i < this.m_DamageActionItem.Count; i++)
        {
            if (this.m_DamageActionItem[i].Type == Type)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Counts matching queued damage items. DamageActionProcess uses these counts to choose its
    /// sequencing branch.
    /// </summary>
    public int GetCountBattleActionType(eBattleActionType Type)
    {
        int num = 0;
        for (int i = 0; i < this.m_DamageActionItem.Count; i++)
        {
            if (this.m_DamageActionItem[i].Type == Type)
            {
                num++;
            }
        }

        return num;
    }

    public int GetCountOtherActionType(eBattleActionType Type)
    {
        int num = 0;
        for (int i = 0; i < this.m_OtherActionItem.Count; i++)
        {
            if (this.m_OtherActionItem[i].Type == Type)
            {
                num++;
            }
        }

        return num;
    }

    public bool IsHaveOtherActionType(eBattleActionType Type)
    {
        for (int i = 0; i < this.m_OtherActionItem.Count; i++)
        {
            if (this.m_OtherActionItem[i].Type == Type)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Forwards the end items, which AddSkillAction fills only with BADSKILL_COPY, but only when no
    /// DEATH is queued for this unit. A dying unit drops them.
    /// </summary>
    public void EndActionProcess()
    {
        if (!this.IsHaveBattleActionType(eBattleActionType.DEATH))
        {
            for (int i = 0; i < this.m_EndActionItem.Count; i++)
            {
                NewBattleManager.Instance._ActionController.MakeAction(this.m_EndActionItem[i].Type,
                    this.m_EndActionItem[i].actionItem);
            }
        }
    }

    /// <summary>
    /// Replays the non-damage items. The whole step is skipped when a DEATH is queued. The first
    /// item can also start the skill-chance effect. When two or more UPDATE_HP items are queued,
    /// those with effect type 30 or 18 are merged into one update, and the other UPDATE_HP items
    /// each get their own 0.55 s delay. With fewer than two UPDATE_HP items, every item is
    /// forwarded unchanged.
    /// </summary>
    public void OtherActionProcess()
    {
        // Always 0, so the skill-chance branch below can only match the first item.
        int num = 0;
        int countOtherActionType = this.GetCountOtherActionType(eBattleActionType.UPDATE_HP);
        if (!this.IsHaveBattleActionType(eBattleActionType.DEATH))
        {
            float num2 = 0f;
            // Index at which the merged 30/18 total is sent. With no such item this is 0, but then
            // the merge branch is never reached.
            int lastVampireIndexFromOtherActionItem = this.GetLastVampireIndexFromOtherActionItem();
            // Index of the final item. No trailing delay is added after the merged update when it
            // falls there.
            int num5 = this.m_OtherActionItem.Count - 1;
            for (int i = 0; i < this.m_OtherActionItem.Count; i++)
            {
                // The chance effect runs from this list only when there are no damage items,
                // because otherwise DamageActionProcess starts it from the first damage item.
                // MISSED items never start it.
                if (num == i && this.m_DamageActionItem.Count == 0 &&
                    this.m_OtherActionItem[i].Type != eBattleActionType.MISSED && this.IsMakeSkillChanceEffect)
                {
                    // The payload type depends on the action: these three carry ActionSkillInfo,
                    // and every other type here is read as ActionDamageInfo. A wrong payload type
                    // makes the cast throw.
                    if (this.m_OtherActionItem[i].Type == eBattleActionType.ADD_SKILL_DATA ||
                        this.m_OtherActionItem[i].Type == eBattleActionType.CLEAR_SKILL_DATA ||
                        this.m_OtherActionItem[i].Type == eBattleActionType.PLAY_STATE_ANI)
                    {
                        var actionSkillInfo = (ActionSkillInfo)this.m_OtherActionItem[i].actionItem;
                        // A short 0.1 s delay on the acting unit comes before the chance effect,
                        // which NewBattleAction queues for this unit.
                        NewBattleManager.Instance._ActionController.MakeAction(eBattleActionType.DELAY,
                            new SimpleActionDelayInfo(actionSkillInfo.Action, 0.1f));
                    }
                    else
                    {
                        var actionDamageInfo = (ActionDamageInfo)this.m_OtherActionItem[i].actionItem;
                        NewBattleManager.Instance._ActionController.MakeAction(eBattleActionType.DELAY,
                            new SimpleActionDelayInfo(actionDamageInfo.Action, 0.1f));
                    }

                    this._BattleAction.AddAction(eBattleActionState.SKILL_CHANCE_EFFECT_ACTION,
                        this.m_OtherActionItem[i].actionItem);
                }

                // The merge applies only when two or more UPDATE_HP items are queued. A single
                // update goes through the plain else branch at the bottom.
                if (countOtherActionType >= 2 && this.m_OtherActionItem[i].Type == eBattleActionType.UPDATE_HP)
                {
                    var actionDamageInfo = (ActionDamageInfo)this.m_OtherActionItem[i].actionItem;
                    // Updates that are not of type 30 or 18 are sent one by one, each followed by
                    // a 0.55 s delay on the acting unit.
                    if (actionDamageInfo.Damage.iSkilleffecttype != 30 && actionDamageInfo.Damage.iSkilleffecttype != 18)
                    {
                        NewBattleManager.Instance._ActionController.MakeAction(this.m_OtherActionItem[i].Type,
                            this.m_OtherActionItem[i].actionItem);
                        actionDamageInfo = (ActionDamageInfo)this.m_OtherActionItem[i].actionItem;
                        NewBattleManager.Instance._ActionController.MakeAction(eBattleActionType.DELAY,
                            new SimpleActionDelayInfo(actionDamageInfo.Action, 0.55f));
                    }
                    else
                    {
                        // Example: three type-30 updates with damages 10, 20 and 5 at indices 0, 1
                        // and 2. Items 0 and 1 add to the total and are set to 0. Item 2 brings
                        // the total to 35, is set to 35 and is sent. No delay follows, because
                        // index 2 is the final item.
                        num2 = num2 + (float)actionDamageInfo.Damage.fDamage;
                        if (i == lastVampireIndexFromOtherActionItem)
                        {
                            actionDamageInfo.Damage.fDamage = num2;
                            NewBattleManager.Instance._ActionController.MakeAction(this.m_OtherActionItem[i].Type,
                                this.m_OtherActionItem[i].actionItem);
                            // A merged update in the middle of the list gets the 0.55 s pause
                            // before later items; at the end it needs none.
                            if (i != num5)
                            {
                                NewBattleManager.Instance._ActionController.MakeAction(eBattleActionType.DELAY,
                                    new SimpleActionDelayInfo(actionDamageInfo.Action, 0.55f));
                            }
                        }
                        else
                        {
                            // The value is already part of the running total held by the last item.
                            actionDamageInfo.Damage.fDamage = 0f;
                        }
                    }
                }
                else
                {
                    NewBattleManager.Instance._ActionController.MakeAction(this.m_OtherActionItem[i].Type,
                        this.m_OtherActionItem[i].actionItem);
                }
            }
        }
    }

    /// <summary>
    /// Turns the queued DAMAGED and DEATH items into staged actions. The branch depends on how many
    /// of each are queued. The first item plays step 1 of the hit or death. Middle items become
    /// plain HP updates. The final item plays step 2. Each branch can start the skill-chance effect
    /// on the first item. An empty list falls through to the last branch and sends nothing.
    /// </summary>
    public void DamageActionProcess()
    {
        int num = 0;
        // Index of the final damage item, which gets the step-2 action in the multi-hit branches.
        int num2 = this.m_DamageActionItem.Count - 1;
        // Two or more hits and no death. AddSkillAction only puts DAMAGED and DEATH here, so every
        // item it added is a DAMAGED item in this branch.
        if (this.GetCountBattleActionType(eBattleActionType.DAMAGED) >= 2 &&
            this.GetCountBattleActionType(eBattleActionType.DEATH) == 0)
        {
            for (int i = 0; i < this.m_DamageActionItem.Count; i++)
            {
                if (this.m_DamageActionItem[i].Type == eBattleActionType.DAMAGED)
                {
                    // The first hit plays DAMAGED_STEP1 followed by a 0.85 s delay. Later hits
                    // only update HP, and the final one also plays DAMAGED_STEP2. Example: three
                    // hits give STEP1 and a delay, then an HP update, then an HP update with
                    // STEP2.
                    if (num == i)
                    {
                        if (this.IsMakeSkillChanceEffect)
                        {
                            var chanceDamageInfo = (ActionDamageInfo)this.m_DamageActionItem[i].actionItem;
                            NewBattleManager.Instance._ActionController.MakeAction(eBattleActionType.DELAY,
                                new SimpleActionDelayInfo(chanceDamageInfo.Action, 0.1f));
                            this._BattleAction.AddAction(eBattleActionState.SKILL_CHANCE_EFFECT_ACTION,
                                this.m_DamageActionItem[i].actionItem);
                        }

                        NewBattleManager.Instance._ActionController.MakeAction(eBattleActionType.DAMAGED_STEP1,
                            this.m_DamageActionItem[i].actionItem);
                        ActionDamageInfo actionDamageInfo = (ActionDamageInfo)this.m_DamageActionItem[i].actionItem;
                        NewBattleManager.Instance._ActionController.MakeAction(eBattleActionType.DELAY,
                            new SimpleActionDelayInfo(actionDamageInfo.Action, 0.85f));
                    }
                    else
                    {
                        NewBattleManager.Instance._ActionController.MakeAction(eBattleActionType.UPDATE_HP,
                            this.m_DamageActionItem[i].actionItem);
                        if (num2 == i)
                        {
                            NewBattleManager.Instance._ActionController.MakeAction(eBattleActionType.DAMAGED_STEP2,
                                this.m_DamageActionItem[i].actionItem);
                        }
                    }
                }
            }
        }
        else if (this.GetCountBattleActionType(eBattleActionType.DAMAGED) >= 1 &&
                 this.GetCountBattleActionType(eBattleActionType.DEATH) >= 1)
        {
            for (int j = 0; j < this.m_DamageActionItem.Count; j++)
            {
                if (this.m_DamageActionItem[j].Type == eBattleActionType.DAMAGED ||
                    this.m_DamageActionItem[j].Type == eBattleActionType.DEATH)
                {
                    if (num == j)
                    {
                        if (this.IsMakeSkillChanceEffect)
                        {
                            var chanceDamageInfo = (ActionDamageInfo)this.m_DamageActionItem[j].actionItem;
                            NewBattleManager.Instance._ActionController.MakeAction(eBattleActionType.DELAY,
                                new SimpleActionDelayInfo(chanceDamageInfo.Action, 0.1f));
                            this._BattleAction.AddAction(eBattleActionState.SKILL_CHANCE_EFFECT_ACTION,
                                this.m_DamageActionItem[j].actionItem);
                        }

                        NewBattleManager.Instance._ActionController.MakeAction(eBattleActionType.DEATH_STEP1,
                            this.m_DamageActionItem[j].actionItem);
                        ActionDamageInfo actionDamageInfo = (ActionDamageInfo)this.m_DamageActionItem[j].actionItem;
                        NewBattleManager.Instance._ActionController.MakeAction(eBattleActionType.DELAY,
                            new SimpleActionDelayInfo(actionDamageInfo.Action, 0.85f));
                    }
                    else if (num2 == j)
                    {
                        ActionDamageInfo actionDamageInfo = (ActionDamageInfo)this.m_DamageActionItem[j].actionItem;
                        // The final item gets an HP update first only when its damage is zero or
                        // negative. A positive value goes straight to DEATH_STEP2.
                        if ((float)actionDamageInfo.Damage.fDamage <= 0f)
                        {
                            NewBattleManager.Instance._ActionController.MakeAction(eBattleActionType.UPDATE_HP,
                                this.m_DamageActionItem[j].actionItem);
                        }

                        NewBattleManager.Instance._ActionController.MakeAction(eBattleActionType.DEATH_STEP2,
                            this.m_DamageActionItem[j].actionItem);
                    }
                    else
                    {
                        NewBattleManager.Instance._ActionController.MakeAction(eBattleActionType.UPDATE_HP,
                            this.m_DamageActionItem[j].actionItem);
                        ActionDamageInfo actionDamageInfo = (ActionDamageInfo)this.m_DamageActionItem[j].actionItem;
                        NewBattleManager.Instance._ActionController.MakeAction(eBattleActionType.DELAY,
                            new SimpleActionDelayInfo(actionDamageInfo.Action, 0.85f));
                    }
                }
            }
        }
        else if (this.GetCountBattleActionType(eBattleActionType.DEATH) >= 2)
        {
            for (int k = 0; k < this.m_DamageActionItem.Count; k++)
            {
                if (num == k)
                {
                    if (this.IsMakeSkillChanceEffect)
                    {
                        var chanceDamageInfo = (ActionDamageInfo)this.m_DamageActionItem[k].actionItem;
                        NewBattleManager.Instance._ActionController.MakeAction(eBattleActionType.DELAY,
                            new SimpleActionDelayInfo(chanceDamageInfo.Action, 0.1f));
                        this._BattleAction.AddAction(eBattleActionState.SKILL_CHANCE_EFFECT_ACTION,
                            this.m_DamageActionItem[k].actionItem);
                    }

                    NewBattleManager.Instance._ActionController.MakeAction(eBattleActionType.DEATH_STEP1,
                        this.m_DamageActionItem[k].actionItem);
                    ActionDamageInfo actionDamageInfo = (ActionDamageInfo)this.m_DamageActionItem[k].actionItem;
                    NewBattleManager.Instance._ActionController.MakeAction(eBattleActionType.DELAY,
                        new SimpleActionDelayInfo(actionDamageInfo.Action, 0.85f));
                }
                else if (num2 == k)
                {
                    ActionDamageInfo actionDamageInfo = (ActionDamageInfo)this.m_DamageActionItem[k].actionItem;
                    if ((float)actionDamageInfo.Damage.fDamage <= 0f)
                    {
                        NewBattleManager.Instance._ActionController.MakeAction(eBattleActionType.UPDATE_HP,
                            this.m_DamageActionItem[k].actionItem);
                    }

                    NewBattleManager.Instance._ActionController.MakeAction(eBattleActionType.DEATH_STEP2,
                        this.m_DamageActionItem[k].actionItem);
                }
                else
                {
                    NewBattleManager.Instance._ActionController.MakeAction(eBattleActionType.UPDATE_HP,
                        this.m_DamageActionItem[k].actionItem);
                    ActionDamageInfo actionDamageInfo = (ActionDamageInfo)this.m_DamageActionItem[k].actionItem;
                    NewBattleManager.Instance._ActionController.MakeAction(eBattleActionType.DELAY,
                        new SimpleActionDelayInfo(actionDamageInfo.Action, 0.85f));
                }
            }
        }
        else
        {
            for (int l = 0; l < this.m_DamageActionItem.Count; l++)
            {
                if (num == l && this.IsMakeSkillChanceEffect)
                {
                    var actionDamageInfo = (ActionDamageInfo)this.m_DamageActionItem[l].actionItem;
                    NewBattleManager.Instance._ActionController.MakeAction(eBattleActionType.DELAY,
                        new SimpleActionDelayInfo(actionDamageInfo.Action, 0.1f));
                    this._BattleAction.AddAction(eBattleActionState.SKILL_CHANCE_EFFECT_ACTION,
                        this.m_DamageActionItem[l].actionItem);
                }

                NewBattleManager.Instance._ActionController.MakeAction(this.m_DamageActionItem[l].Type,
                    this.m_DamageActionItem[l].actionItem);
            }
        }
    }

    /// <summary>
    /// Replays this unit's queued results and then resets the queue. IsFirstDamageAction decides
    /// whether damage or the other results go first; end items always go last. Afterwards, damage
    /// values of zero or below from both damage and other items are added as positive integers to
    /// the manager's totals. A player attacker adds to EnemysTotalDamage, any other attacker to
    /// HerosTotalDamage.
    /// </summary>
    public void MakeData()
    {
        if (this.IsFirstDamageAction)
        {
            this.DamageActionProcess();
            this.OtherActionProcess();
            this.EndActionProcess();
        }
        else
        {
            this.OtherActionProcess();
            this.DamageActionProcess();
            this.EndActionProcess();
        }

        // Only ActionDamageInfo payloads are counted; skill-info payloads in the other list are
        // skipped by the type test. Example: fDamage -120.7 is cut to -120 by the int cast and
        // adds 120. Positive values, such as heals, add nothing.
        for (int i = 0; i < this.m_DamageActionItem.Count; i++)
        {
            if (this.m_DamageActionItem[i].actionItem is ActionDamageInfo)
            {
                ActionDamageInfo actionDamageInfo = (ActionDamageInfo)this.m_DamageActionItem[i].actionItem;
                if (actionDamageInfo.Attacker.IsPlayer())
                {
                    if ((float)actionDamageInfo.Damage.fDamage <= 0f)
                    {
                        var instance = NewBattleManager.Instance;
                        instance.EnemysTotalDamage = instance.EnemysTotalDamage +
                                                     Mathf.Abs((int)(float)actionDamageInfo.Damage.fDamage);
                    }
                }
                else if ((float)actionDamageInfo.Damage.fDamage <= 0f)
                {
                    var instance = NewBattleManager.Instance;
                    instance.HerosTotalDamage =
                        instance.HerosTotalDamage + Mathf.Abs((int)(float)actionDamageInfo.Damage.fDamage);
                }
            }
        }

        for (int j = 0; j < this.m_OtherActionItem.Count; j++)
        {
            if (this.m_OtherActionItem[j].actionItem is ActionDamageInfo)
            {
                ActionDamageInfo actionDamageInfo = (ActionDamageInfo)this.m_OtherActionItem[j].actionItem;
                if (actionDamageInfo.Attacker.IsPlayer())
                {
                    if ((float)actionDamageInfo.Damage.fDamage <= 0f)
                    {
                        var instance = NewBattleManager.Instance;
                        instance.EnemysTotalDamage = instance.EnemysTotalDamage +
                                                     Mathf.Abs((int)(float)actionDamageInfo.Damage.fDamage);
                    }
                }
                else if ((float)actionDamageInfo.Damage.fDamage <= 0f)
                {
                    var instance = NewBattleManager.Instance;
                    instance.HerosTotalDamage =
                        instance.HerosTotalDamage + Mathf.Abs((int)(float)actionDamageInfo.Damage.fDamage);
                }
            }
        }

        // Clears all three queues and both flags, so the next round of AddSkillAction calls starts
        // clean. ClearActionItem, by contrast, leaves the end queue and IsFirstDamageAction alone.
        this.m_DamageActionItem.Clear();
        this.m_OtherActionItem.Clear();
        this.m_EndActionItem.Clear();
        this.IsMakeSkillChanceEffect = false;
        this.IsFirstDamageAction = false;
    }

    /// <summary>
    /// Returns the index of the last UPDATE_HP item whose effect type is 30 or 18, scanning the
    /// whole list. The result is 0 both when there is no such item and when the only match is at
    /// index 0.
    /// </summary>
    public int GetLastVampireIndexFromOtherActionItem()
    {
        int result = 0;
        ActionDamageInfo actionDamageInfo = null;
        for (int i = 0; i < this.m_OtherActionItem.Count; i++)
        {
            if (this.m_OtherActionItem[i].Type == eBattleActionType.UPDATE_HP)
            {
                actionDamageInfo = (ActionDamageInfo)this.m_OtherActionItem[i].actionItem;
                if (actionDamageInfo.Damage.iSkilleffecttype == 30 || actionDamageInfo.Damage.iSkilleffecttype == 18)
                {
                    result = i;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Same scan for a given effect type: the last matching index wins, and 0 is returned when
    /// nothing matches.
    /// </summary>
    public int GetLastIndexFromOtherActionItem(eSkillEffectType SkillEffectType)
    {
        int result = 0;
        ActionDamageInfo actionDamageInfo = null;
        for (int i = 0; i < this.m_OtherActionItem.Count; i++)
        {
            if (this.m_OtherActionItem[i].Type == eBattleActionType.UPDATE_HP)
            {
                actionDamageInfo = (ActionDamageInfo)this.m_OtherActionItem[i].actionItem;
                if (actionDamageInfo.Damage.iSkilleffecttype == (int)SkillEffectType)
                {
                    result = i;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Drops queued damage and other items and the chance flag, but keeps the end queue and
    /// IsFirstDamageAction.
    /// </summary>
    public void ClearActionItem()
    {
        this.m_DamageActionItem.Clear();
        this.m_OtherActionItem.Clear();
        this.IsMakeSkillChanceEffect = false;
    }

    /// <summary>
    /// Routes one result into the queue. DAMAGED and DEATH go to the damage list, BADSKILL_COPY to
    /// the end list, and everything else to the other list. While the no-death test flag is on,
    /// DEATH is dropped entirely and the chance flag is left as it was.
    /// </summary>
    public void AddSkillAction(eBattleActionType Type, object actionItem, bool IsChanceItem = false)
    {
        if (!(bool)P3GlobalDatas.IsNoDeadForTest || Type != eBattleActionType.DEATH)
        {
            if (Type == eBattleActionType.DAMAGED || Type == eBattleActionType.DEATH)
            {
                this.m_DamageActionItem.Add(new sActionItem(Type, actionItem));
                // IsFirstDamageAction is set only when no other item was queued before this one.
                // Once true, it stays true until MakeData clears it.
                if (this.m_OtherActionItem.Count == 0)
                {
                    this.IsFirstDamageAction = true;
                }
            }
            else if (Type == eBattleActionType.BADSKILL_COPY)
            {
                this.m_EndActionItem.Add(new sActionItem(Type, actionItem));
            }
            else
            {
                this.m_OtherActionItem.Add(new sActionItem(Type, actionItem));
            }

            // The flag reflects only the most recent call. For example, a chance item followed by
            // a plain item leaves it false.
            if (IsChanceItem)
            {
                this.IsMakeSkillChanceEffect = true;
            }
            else
            {
                this.IsMakeSkillChanceEffect = false;
            }
        }
    }

    /// <summary>
    /// Sets up per-unit defaults when the component wakes. The element count is set on the field,
    /// not through the property, so no UI callback fires. InitSpeech needs
    /// NewBattleManager.Instance and its balloon prefab to already exist at this point.
    /// </summary>
    private void Awake()
    {
        this.iUsedSkillIndex = 0;
        this.iUsedSkillChanceIndex = 0;
        this.IsNormalAttack = false;
        if (P3GlobalDatas.UseManaSystem)
        {
            this.iSkillElementCount = 5;
        }
        else
        {
            this.iSkillElementCount = 0;
        }

        // The trail material is loaded once here and used by any trail that the projectile methods
        // add later.
        this.TrailMaterial =
            (Resources.Load("fx_new/line03_white", typeof(Material)) as Material);
        this.InitSpeech();
        this.SkillBgColor = Color.black;
    }

    /// <summary>
    /// Shows or hides the mesh, shadow sprite and animator together. The renderer and sprite are
    /// looked up on first use and cached. Looking up the sprite needs goShadow to be set.
    /// </summary>
    public void SetRenderer(bool is_val)
    {
        if (this._Render == null)
        {
            this._Render = base.GetComponentInChildren<SkinnedMeshRenderer>();
        }

        if (this._Render)
        {
            this._Render.enabled = is_val;
        }

        if (this.spriteShadow == null)
        {
            this.spriteShadow = this.goShadow.GetComponent<global::SmoothMoves.Sprite>();
        }

        if (this.spriteShadow)
        {
            this.spriteShadow.renderer.enabled = is_val;
        }

        if (this._Animator)
        {
            this._Animator.enabled = is_val;
        }
    }

    public void Nodamage()
    {
        this.SetPlayAnimator("NoDamage");
    }

    public void PlayTopDownStrikes()
    {
        this.SetPlayAnimator("TopDownStrike");
    }

    public void PlayUpperCut()
    {
        this.SetPlayAnimator("Uppercut");
    }

    public void PlayNormalDamage()
    {
        this.SetPlayAnimator("Normal");
    }

    public void PlayCritical()
    {
        this.SetPlayAnimator("Critical");
    }

    /// <summary>
    /// The trigger parameter chosen here is "Player" only for a character whose animation object is
    /// a character and which is not an enemy; every other combination sets "Enemy". The state is
    /// then played directly, so _Animator must be assigned.
    /// </summary>
    public void SetPlayAnimator(string statename)
    {
        if (this.IsAniObjTypeChar())
        {
            if (this.IsTypeCharacter())
            {
                if (this.IsEnemy())
                    this._Animator.SetTrigger("Enemy");
                else
                    this._Animator.SetTrigger("Player");
            }
            else
            {
                this._Animator.SetTrigger("Enemy");
            }
        }
        else
        {
            this._Animator.SetTrigger("Enemy");
        }

        this._Animator.Play(statename);
    }

    /// <summary>
    /// Creates the speech balloon at most once. It is parented under this unit at a fixed local
    /// offset of 310 up and 1 toward the camera, at unit scale.
    /// </summary>
    public void InitSpeech()
    {
        if (this.speechballon == null)
        {
            GameObject original = NewBattleManager.Instance.prefSpeechBalloon;
            GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(original);
            gameObject.transform.parent = base.transform;
            gameObject.transform.localPosition = new Vector3(0f, 310f, -1f);
            gameObject.transform.localScale = Vector3.one;
            this.speechballon = gameObject.GetComponent<NewSpeechBalloons>();
        }
    }

    /// <summary>
    /// Setting the scale while the balloon sits under this unit's parent, and then re-parenting it,
    /// keeps its world size. For example, with this unit at local scale 2 the balloon ends at local
    /// scale 0.5 and shows at the parent's size.
    /// </summary>
    public void ResetSpeechSize()
    {
        if (this.speechballon != null)
        {
            this.speechballon.transform.parent = base.transform.parent;
            this.speechballon.transform.localScale = Vector3.one;
            this.speechballon.transform.parent = base.transform;
        }
    }

    public void ResetProjectileA()
    {
        this.TrailOff(true);
    }

    public void ResetProjectileB()
    {
        this.TrailOff(false);
    }

    /// <summary>
    /// Completion callback for the projectile tweens. It turns the trail off and restores the scale
    /// saved when the shot began. With no trail component, neither happens.
    /// </summary>
    private void TrailOff(bool ba)
    {
        if (ba)
        {
            if (this._projectileTransform_a)
            {
                TrailRenderer component;
                component = ((Component)this._projectileTransform_a).gameObject.GetComponent<TrailRenderer>();
                if (component)
                {
                    component.enabled = false;
                    this._projectileTransform_a.localScale = this._projectileScale_a;
                }
            }
        }
        else if (this._projectileTransform_b)
        {
            TrailRenderer component;
            component = ((Component)this._projectileTransform_b).gameObject.GetComponent<TrailRenderer>();
            if (component)
            {
                component.enabled = false;
                this._projectileTransform_b.localScale = this._projectileScale_b;
            }
        }
    }

    /// <summary>
    /// iTween calls this by name on each update step; LateUpdate then copies the stored value onto
    /// the projectile.
    /// </summary>
    private void UpdateProjectileValueA(Vector3 pos)
    {
        this._Current_Projectile_a = pos;
    }

    private void UpdateProjectileValueB(Vector3 pos)
    {
        this._Current_Projectile_b = pos;
    }

    /// <summary>
    /// Starts the first projectile flying from its current world position to the target's body. The
    /// target is the current normal-attack target or the skill target, and it must not be null.
    /// TrailType 1 makes sure a trail exists, adding one whose time matches the flight duration.
    /// Types 1 and 2 shrink the projectile to zero so only the trail, or nothing, shows. Type 3
    /// aims 0.3 to the left.
    /// </summary>
    public void SetFirstProjectileDir()
    {
        if (this._projectileTransform_a != null)
        {
            this._Moving_projectile_a = this._projectileTransform_a.position;
            // The scale is saved here so ResetProjectileA can restore it after the zero-scale
            // flight.
            this._projectileScale_a = this._projectileTransform_a.localScale;
            NewBattleBase newBattleBase = null;
            if (this.IsNormalAttack)
            {
                newBattleBase = this.GetTarget(this.NowTurnAttackCount);
            }
            else
            {
                newBattleBase = this.GetSkillTarget();
            }

            Vector3 vector = newBattleBase.BodyPosition;
            this._Dir_Projectile_a = vector.normalized;
            if (this.TrailType == 1)
            {
                TrailRenderer trailRenderer;
                trailRenderer =
                    ((Component)this._projectileTransform_a).gameObject.GetComponent<TrailRenderer>();
                if (trailRenderer)
                {
                    trailRenderer.enabled = true;
                }
                else
                {
                    trailRenderer =
                        ((Component)this._projectileTransform_a).gameObject.AddComponent<TrailRenderer>();
                    trailRenderer.time = this._Duration_Projectile;
                    trailRenderer.startWidth = 0.01f;
                    trailRenderer.endWidth = 0.05f;
                    trailRenderer.material = this.TrailMaterial;
                }

                this._projectileTransform_a.localScale = new Vector3(0f, 0f, 0f);
            }
            else if (this.TrailType == 2)
            {
                this._projectileTransform_a.localScale = new Vector3(0f, 0f, 0f);
            }
            else if (this.TrailType == 3)
            {
                vector.x = vector.x - 0.3f;
            }

            // Seeds the current position so the first LateUpdate does not jump to an old value
            // before the first tween update.
            this._Current_Projectile_a = this._Moving_projectile_a;
            // Tweens a value, not the transform. The onupdate and oncomplete names are sent back
            // to this unit's own game object, where UpdateProjectileValueA and ResetProjectileA
            // handle them.
            iTween.ValueTo(((Component)this._projectileTransform_a).gameObject, iTween.Hash(new object[]
            {
                    "from",
                    this._Moving_projectile_a,
                    "to",
                    vector,
                    "time",
                    this._Duration_Projectile,
                    "easetype",
                    "linear",
                    "onupdate",
                    "UpdateProjectileValueA",
                    "onupdatetarget",
                    base.gameObject,
                    "oncomplete",
                    "ResetProjectileA",
                    "oncompletetarget",
                    base.gameObject
            }));
            this.IsMovingProjectile_a = true;
        }
    }

    /// <summary>
    /// Each Talk overload does nothing when no balloon exists. This one passes position, size and
    /// icon through unchanged.
    /// </summary>
    public void Talk(string text, Vector3 pos, Vector3 size, float remain_time, NewSpeechBalloons._icon icon,
        TimeTextMgr.eMessageType type, BattleSpeechMgr.skill_info info)
    {
        if (this.speechballon == null)
        {
            return;
        }

        this.speechballon.SetMessage(text, pos, size, remain_time, icon, type, info, false);
    }

    /// <summary>
    /// Uses the balloon's default position and the size and icon that Util picks for the message
    /// type and icon index.
    /// </summary>
    public void Talk(string text, float remain_time, int icon_index, TimeTextMgr.eMessageType type,
        BattleSpeechMgr.skill_info info)
    {
        if (this.speechballon == null)
        {
            return;
        }

        Vector3 pos = this.speechballon.DefaultVector();
        Vector3 size = Util.GetSize(type);
        NewSpeechBalloons._icon icon = Util.GetIcon(type, icon_index);
        this.speechballon.SetMessage(text, pos, size, remain_time, icon, type, info, false);
    }

    /// <summary>
    /// The balloon sits at HP-bar height by default. In the giant-boss scene, a monster that is the
    /// giant boss leader and has a body object uses a fixed 250 instead.
    /// </summary>
    private Vector3 TalkBaseVector()
    {
        Vector3 result = new Vector3(0f, this.HpBarPos, 0f);
        if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eGiantBoss && this.IsTypeMonster())
        {
            // The cast is safe only because IsTypeMonster was checked above; non-monster units
            // never reach it.
            BattleMonster battleMonster = (BattleMonster)this;
            if (battleMonster.isGiantBoss && battleMonster.is_leader && battleMonster.boss_body != null)
            {
                result.y = 250f;
            }
        }

        return result;
    }

    /// <summary>
    /// Plain message with a default skill info.
    /// </summary>
    public void Talk(string text, float remain_time)
    {
        this.Talk(text, remain_time, default(BattleSpeechMgr.skill_info));
    }

    /// <summary>
    /// Normal-text message at the HP-bar-based position with icon index 0.
    /// </summary>
    public void Talk(string text, float remain_time, BattleSpeechMgr.skill_info info)
    {
        if (this.speechballon == null)
        {
            return;
        }

        TimeTextMgr.eMessageType type = TimeTextMgr.eMessageType.eNormalText;
        Vector3 pos = this.TalkBaseVector();
        Vector3 size = Util.GetSize(type);
        NewSpeechBalloons._icon icon = Util.GetIcon(type, 0);
        this.speechballon.SetMessage(text, pos, size, remain_time, icon, type, info, false);
    }

    /// <summary>
    /// Second projectile, set up the same way as the first but with the b fields and
    /// ResetProjectileB as the completion callback.
    /// </summary>
    public void SetSecondProjectileDir()
    {
        if (this._projectileTransform_b != null)
        {
            this._Moving_projectile_b = this._projectileTransform_b.position;
            this._projectileScale_b = this._projectileTransform_b.localScale;
            NewBattleBase newBattleBase;
            if (this.IsNormalAttack)
            {
                newBattleBase = this.GetTarget(this.NowTurnAttackCount);
            }
            else
            {
                newBattleBase = this.GetSkillTarget();
            }

            Vector3 vector = newBattleBase.BodyPosition;
            this._Dir_Projectile_b = vector.normalized;
            if (this.TrailType == 1)
            {
                TrailRenderer trailRenderer;
                trailRenderer =
                    ((Component)this._projectileTransform_b).gameObject.GetComponent<TrailRenderer>();
                if (trailRenderer)
                {
                    trailRenderer.enabled = true;
                }
                else
                {
                    trailRenderer =
                        ((Component)this._projectileTransform_b).gameObject.AddComponent<TrailRenderer>();
                    trailRenderer.time = this._Duration_Projectile;
                    trailRenderer.startWidth = 0.01f;
                    trailRenderer.endWidth = 0.05f;
                    trailRenderer.material = this.TrailMaterial;
                }

                this._projectileTransform_b.localScale = new Vector3(0f, 0f, 0f);
            }
            else if (this.TrailType == 2)
            {
                this._projectileTransform_b.localScale = new Vector3(0f, 0f, 0f);
            }
            else if (this.TrailType == 3)
            {
                vector.x = vector.x - 0.3f;
            }

            this._Current_Projectile_b = this._Moving_projectile_b;
            iTween.ValueTo(((Component)this._projectileTransform_b).gameObject, iTween.Hash(new object[]
            {
                    "from",
                    this._Moving_projectile_b,
                    "to",
                    vector,
                    "time",
                    this._Duration_Projectile,
                    "easetype",
                    "linear",
                    "onupdate",
                    "UpdateProjectileValueB",
                    "onupdatetarget",
                    base.gameObject,
                    "oncomplete",
                    "ResetProjectileB",
                    "oncompletetarget",
                    base.gameObject
            }));
            this.IsMovingProjectile_b = true;
        }
    }

    /// <summary>
    /// Runs after animation each frame, so the tweened position overrides whatever the bone
    /// animation set for the projectile transforms.
    /// </summary>
    private void LateUpdate()
    {
        if (this.IsMovingProjectile_a)
        {
            this.Projectile_a();
        }

        if (this.IsMovingProjectile_b)
        {
            this.Projectile_b();
        }
    }

    private void Projectile_a()
    {
        this._projectileTransform_a.position = this._Current_Projectile_a;
    }

    private void Projectile_b()
    {
        this._projectileTransform_b.position = this._Current_Projectile_b;
    }

    /// <summary>
    /// Restores the countdown to its configured trigger count, which is 2 by default.
    /// </summary>
    public void ResetSpecialAttackCheckCount()
    {
        this.SpecialAttackCheckCount = this.SpecialAttackTriggerCount;
    }

    /// <summary>
    /// Flushes the pending-removal list: each pooled visual goes back through MemoryPool and its
    /// entry leaves the live list. The pending list is then emptied.
    /// </summary>
    public void RemoveKeepAliveEffect()
    {
        for (int i = 0; i < this.m_listRemoveKeepAliveEffect.Count; i++)
        {
            MemoryPool.instance.DestroyObject(this.m_listRemoveKeepAliveEffect[i].goKeepAlive);
            this.m_listKeepAliveEffect.Remove(this.m_listRemoveKeepAliveEffect[i]);
        }

        this.m_listRemoveKeepAliveEffect.Clear();
    }

    /// <summary>
    /// Full setup entry point for a freshly placed unit.
    /// </summary>
    public void Init()
    {
        this.InitBaseData();
        this.InitState();
    }

    /// <summary>
    /// The slot index is also used to pick this unit's HP gauge, buff icons, hero UI entry and
    /// front z offset.
    /// </summary>
    public void Init_IndexDatas(int slotindex, int orderindex)
    {
        this.iBattleSlotIndex = slotindex;
        this.iBattleOrderIndex = orderindex;
    }

    /// <summary>
    /// Caches the bone animation and transform and records the start point. It adds a
    /// NewBattleAction component, so each call adds another one. It reads the hit clip length,
    /// which requires a clip named hit_01. It ends with CreateEffectBone, which needs _Animator to
    /// be assigned beforehand.
    /// </summary>
    public void InitBaseData()
    {
        this._Bone = base.gameObject.GetComponentInChildren<SmoothMoves.BoneAnimation>();
        this._Transform = base.gameObject.transform;
        this.vecStartPoint = base.gameObject.transform.localPosition;
        // The action end point keeps the start x and y but uses a fixed z of -80.
        this.vecActionEndPoint = new Vector3(this.vecStartPoint.x, this.vecStartPoint.y, -80f);
        this._BattleAction = base.gameObject.AddComponent<NewBattleAction>();
        this._Bone.updateColors = true;
        // Unregistering first means the trigger handler is attached only once, even when this runs
        // again on the same bones.
        this._Bone.UnregisterUserTriggerDelegate(new UserTriggerDelegate(AnimTriggerMgr.ProcessTrigger));
        this._Bone.RegisterUserTriggerDelegate(new UserTriggerDelegate(AnimTriggerMgr.ProcessTrigger));
        this.InitState();
        this._BodyTransform = this._Bone.GetBoneTransform("Body");
        if (this._BodyTransform == null)
        {
            this._BodyTransform = this._Bone.GetBoneTransform("Body");
        }

        this.OriginHitAniTime = this._Bone["hit_01"].time;
        this.CreateEffectBone();
    }

    /// <summary>
    /// Lighter refresh that re-reads only the bone animation, transform and weapon bone.
    /// </summary>
    public void ReInitForPuzzle()
    {
        this._Bone = base.gameObject.GetComponentInChildren<SmoothMoves.BoneAnimation>();
        this._Transform = base.gameObject.transform;
        this.transWeapon = this._Bone.GetBoneTransform("Weapon");
    }

    /// <summary>
    /// Builds two empty helper objects under the animator, placed at the Body and Root bones' x and
    /// y with z flattened to 0 in both world and local space, at unit scale.
    /// UpdateEffectIconPosition reads goBodyBone's local height.
    /// </summary>
    private void CreateEffectBone()
    {
        this.goBodyBone = new GameObject("goBody");
        this.goBodyBone.transform.parent = this._Animator.transform;
        this.goBodyBone.transform.position = new Vector3(this._BodyTransform.position.x,
            this._BodyTransform.position.y, 0f);
        this.goBodyBone.transform.localPosition = new Vector3(this.goBodyBone.transform.localPosition.x,
            this.goBodyBone.transform.localPosition.y, 0f);
        this.goBodyBone.transform.localScale = new Vector3(1f, 1f, 1f);
        Transform boneTransform = this._Bone.GetBoneTransform("Root");
        this.goRootBone = new GameObject("goRoot");
        this.goRootBone.transform.parent = this._Animator.transform;
        this.goRootBone.transform.position = new Vector3(boneTransform.position.x, boneTransform.position.y, 0f);
        this.goRootBone.transform.localPosition = new Vector3(this.goRootBone.transform.localPosition.x,
            this.goRootBone.transform.localPosition.y, 0f);
        this.goRootBone.transform.localScale = new Vector3(1f, 1f, 1f);
        this.transWeapon = this._Bone.GetBoneTransform("Weapon");
    }

    /// <summary>
    /// Finds the child box collider and sets the side-dependent offsets. Player values are positive
    /// and enemy values are their mirror images. Example: a collider 200 wide gives AttackPosOffset
    /// 200 / 2 × 0.6 = 60 for a player and -60 for an enemy. The HP bar offset is the collider
    /// height times BattleScale.y, so BattleScale should be final before this runs.
    /// </summary>
    protected void InitAttackPosOffset()
    {
        this.collider = base.gameObject.GetComponentInChildren<BoxCollider>();
        this.HPBarPosOffset = this.collider.size.y * this.BattleScale.y;
        if (this.IsPlayer())
        {
            this.NuckBackOffset = -80f;
            this.MissOffset = -50f;
            this.SpecialAttackPosOffset_Move = 177f;
            this.SpecialAttackPosOffset_Move_Near = 120.00001f;
            this.SpecialAttackPosOffset_MoveDropKick = 144f;
            this.SpecialAttackPosOffset_MoveDropObject = 60.000004f;
            this.SpecialAttackPosOffset_Stand = 222.00002f;
            this.AttackPosOffset = this.collider.size.x / 2f * 0.6f;
        }
        else
        {
            this.NuckBackOffset = 80f;
            this.MissOffset = 50f;
            this.SpecialAttackPosOffset_Move = -177f;
            this.SpecialAttackPosOffset_Move_Near = -120.00001f;
            this.SpecialAttackPosOffset_MoveDropKick = -144f;
            this.SpecialAttackPosOffset_MoveDropObject = -60.000004f;
            this.SpecialAttackPosOffset_Stand = -222.00002f;
            this.AttackPosOffset = -this.collider.size.x / 2f * 0.6f;
        }
    }

    public Vector3 BodyPosition
    {
        get { return this._BodyTransform.position; }
    }

    public Transform Body
    {
        get { return this._BodyTransform; }
    }

    /// <summary>
    /// Moves the home point and also resets the action end point to the same x and y at z -80.
    /// </summary>
    public void SetStartPoint(Vector3 pos)
    {
        this.vecStartPoint = pos;
        this.vecActionEndPoint = new Vector3(pos.x, pos.y, -80f);
    }

    private void InitState()
    {
    }

    /// <summary>
    /// maxhp must be set before hp, because the hp setter clamps to the current maximum. With a
    /// maximum still 0, a start value of 1000 would clamp to 0 and then be stored as -1.
    /// </summary>
    public void InitHP()
    {
        this.maxhp = (float)((int)this.Stat_HP);
        this.hp = (float)((int)this.Stat_HP);
    }

    /// <summary>
    /// Sets the maximum from the stat but keeps a given current value, which is still clamped to
    /// that maximum.
    /// </summary>
    public void InitHP(float _hp)
    {
        this.maxhp = (float)((int)this.Stat_HP);
        this.hp = _hp;
    }

    /// <summary>
    /// The new maximum is computed from the base Stat_HP, not from the previous maximum, so
    /// repeated calls do not stack. The current HP rises or falls by the change. Example: Stat_HP
    /// 1000, previous maximum 1000, hp 800, rate 20 gives a maximum of 1200 and hp of 1000.
    /// </summary>
    public void AddMaxHPRate(int rate)
    {
        float num = this.maxhp;
        this.maxhp = Mathf.Floor(Stat_HP * (1f + rate / 100f));
        this.hp = this.hp + (this.maxhp - num);
    }

    /// <summary>
    /// Floor of the given percent of Stat_HP. For example, 1234 at 15 gives 185.1, which becomes
    /// 185.
    /// </summary>
    public int GetHPRate(int rate)
    {
        float num = Stat_HP;
        float num2 = Mathf.Floor(num * (rate / 100f));
        return (int)num2;
    }

    /// <summary>
    /// Records the skill slot for both the normal and chance lookups before handing this unit to
    /// the manager.
    /// </summary>
    public void UseSkill(int SkillIndex)
    {
        this.iUsedSkillIndex = SkillIndex;
        this.iUsedSkillChanceIndex = this.iUsedSkillIndex;
        NewBattleManager.Instance.UseSkill(this);
    }

    /// <summary>
    /// Unlike UseSkill, this leaves iUsedSkillChanceIndex unchanged.
    /// </summary>
    public void UseReservedSkill(int SkillIndex)
    {
        this.iUsedSkillIndex = SkillIndex;
        NewBattleManager.Instance.UseReservedSkill(this);
    }

    /// <summary>
    /// Index 0 means no skill is in use. Otherwise this checks the chance-skill data at the current
    /// index for the All scope.
    /// </summary>
    public bool IsSkillChanceGlobal()
    {
        if (this.iUsedSkillIndex == 0)
        {
            return false;
        }

        if (this._P3Base.arrSkillChanceDatas[this.iUsedSkillIndex].skillScopeType == eSkillScopeType.All)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Counts as global when the current skill's first effect is MASS_TAUNT or its scope value is
    /// 1. Index 0 is never global.
    /// </summary>
    public bool IsUsedSkillGlobalForEffect()
    {
        if (this.iUsedSkillIndex == 0)
        {
            return false;
        }

        if ((eSkillEffectType)(int)this.tiSkill[this.iUsedSkillIndex].effect1_type == eSkillEffectType.MASS_TAUNT)
        {
            return true;
        }

        if ((int)this.tiSkill[this.iUsedSkillIndex].scope == 1)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// A click puts the slot in the Clicked state and resets its queue delay.
    /// </summary>
    public void SetSkillReservedActionFromClick(int skilldataindex)
    {
        this.AutoSkillData[skilldataindex].ReservedState = sAutoSkillTimer.eReserveState.eClicked;
        this.AutoSkillData[skilldataindex].fInQueueDelayTime = 0f;
    }

    public void SetSkillReservedActionReadyFromAuto(int skilldataindex)
    {
        this.AutoSkillData[skilldataindex].ReservedState = sAutoSkillTimer.eReserveState.eReserved;
        this.AutoSkillData[skilldataindex].fInQueueDelayTime = 0f;
    }

    /// <summary>
    /// Marks the slot Reserved and reports a delay of 0 through the out parameter.
    /// </summary>
    public void SetSkillActionReady(int skilldataindex, out float delaytime)
    {
        this.AutoSkillData[skilldataindex].ReservedState = sAutoSkillTimer.eReserveState.eReserved;
        delaytime = 0f;
        this.AutoSkillData[skilldataindex].fInQueueDelayTime = 0f;
    }

    /// <summary>
    /// These four state checks look only at slots 1 and 2, and each returns true when either slot
    /// is in the given state.
    /// </summary>
    public bool IsAutoskillNoneState()
    {
        if (this.AutoSkillData[1].ReservedState == sAutoSkillTimer.eReserveState.eNone ||
            this.AutoSkillData[2].ReservedState == sAutoSkillTimer.eReserveState.eNone)
        {
            return true;
        }

        return false;
    }

    public bool IsAutoskillClickedState()
    {
        if (this.AutoSkillData[1].ReservedState == sAutoSkillTimer.eReserveState.eClicked ||
            this.AutoSkillData[2].ReservedState == sAutoSkillTimer.eReserveState.eClicked)
        {
            return true;
        }

        return false;
    }

    public bool IsAutoskillReservedState()
    {
        if (this.AutoSkillData[1].ReservedState == sAutoSkillTimer.eReserveState.eReserved ||
            this.AutoSkillData[2].ReservedState == sAutoSkillTimer.eReserveState.eReserved)
        {
            return true;
        }

        return false;
    }

    public bool IsAutoskillReadyState()
    {
        if (this.AutoSkillData[1].ReservedState == sAutoSkillTimer.eReserveState.eSkillReady ||
            this.AutoSkillData[2].ReservedState == sAutoSkillTimer.eReserveState.eSkillReady)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Gives both enemy skill slots a cooldown of 1.
    /// </summary>
    public void BeginGlobalCoolTime_ForEnemy()
    {
        this.AutoSkillData[1].fSkillCoolTime = 1f;
        this.AutoSkillData[2].fSkillCoolTime = 1f;
    }

    /// <summary>
    /// Raises each slot's cooldown to at least the manager's global cooldown and never lowers it.
    /// For example, 0.4 becomes 3 when the global value is 3, and 5 stays 5.
    /// </summary>
    public void AddGlobalCoolTime_ForEnemy()
    {
        if (this.AutoSkillData[1].fSkillCoolTime < (float)NewBattleManager.Instance.GlobalCoolTime)
        {
            this.AutoSkillData[1].fSkillCoolTime = (float)NewBattleManager.Instance.GlobalCoolTime;
        }

        if (this.AutoSkillData[2].fSkillCoolTime < (float)NewBattleManager.Instance.GlobalCoolTime)
        {
            this.AutoSkillData[2].fSkillCoolTime = (float)NewBattleManager.Instance.GlobalCoolTime;
        }
    }

    public void CoolTimeReset_ForPuzzle()
    {
        this.AutoSkillData[1].fSkillCoolTime = 1f;
        this.AutoSkillData[2].fSkillCoolTime = 1f;
    }

    /// <summary>
    /// Position of an effect type in the priority array, or -1 when it is not listed.
    /// </summary>
    private int GetSkillStateOrderIndex(eSkillEffectType Skilltype)
    {
        for (int i = 0; i < 4; i++)
        {
            if (this.arrOrderSkillState[i] == (int)Skilltype)
            {
                return i;
            }
        }

        return -1;
    }

    /// <summary>
    /// Returns the first listed priority state that this unit currently has, scanning in array
    /// order, or _None when it has none of them.
    /// </summary>
    public eSkillEffectType GetOrderingSkillState()
    {
        eSkillEffectType result = eSkillEffectType._None;
        for (int i = 0; i < 4; i++)
        {
            if (this.IshaveEffectList((eSkillEffectType)this.arrOrderSkillState[i]))
            {
                result = (eSkillEffectType)this.arrOrderSkillState[i];
                break;
            }
        }

        return result;
    }

    /// <summary>
    /// With no active effects, the new type wins outright. Otherwise the loop keeps the listed
    /// state with the highest index that the unit has, and keeps it when its index is at least that
    /// of the new type. If neither is listed, both indices are -1 and the result is _None.
    /// </summary>
    public eSkillEffectType GetOrderingSkillState(eSkillEffectType NewSkilltype)
    {
        if (this.GetSkillCount() <= 0)
        {
            return NewSkilltype;
        }

        eSkillEffectType eSkillEffectType = eSkillEffectType._None;
        for (int i = 0; i < 4; i++)
        {
            if (this.IshaveEffectList((eSkillEffectType)this.arrOrderSkillState[i]))
            {
                eSkillEffectType = (eSkillEffectType)this.arrOrderSkillState[i];
            }
        }

        int skillStateOrderIndex = this.GetSkillStateOrderIndex(eSkillEffectType);
        int skillStateOrderIndex2 = this.GetSkillStateOrderIndex(NewSkilltype);
        if (skillStateOrderIndex >= skillStateOrderIndex2)
        {
            return eSkillEffectType;
        }

        return NewSkilltype;
    }

    /// <summary>
    /// Called after a skill fires. Using slot 1 puts slot 2 on at least the global cooldown, and
    /// the same happens to slot 1 when the other slot was used. The used slot's cooldown is then
    /// set from its base data, with COOLTIME_FAST or COOLTIME_SLOW applied if present; that effect
    /// loses a turn and is removed when its turns run out. Finally the used slot goes back to the
    /// None state.
    /// </summary>
    public void UsedSkillCoolTimeUpdate()
    {
        if (this.iUsedSkillIndex == 1)
        {
            if (this.AutoSkillData[2].fSkillCoolTime < (float)NewBattleManager.Instance.GlobalCoolTime)
            {
                this.AutoSkillData[2].fSkillCoolTime = (float)NewBattleManager.Instance.GlobalCoolTime;
            }

            if (this.IshaveEffectList(eSkillEffectType.COOLTIME_FAST))
            {
                // CoolTimeSkill is a shared field used as working storage. It is filled here from
                // the active effect before its turn is counted down.
                this.GetActionStateSkill(eSkillEffectType.COOLTIME_FAST, ref this.CoolTimeSkill);
                int cooltime = this._P3Base.arrSkillDatas[1].cooltime;
                this.CoolTimeSkill.ResultSkillVar_b = cooltime;
                this.AutoSkillData[1].fSkillCoolTime = (float)(cooltime - this.CoolTimeSkill.ResultSkillVar_b);
                this.UpdateBuffSkillEffect(ref this.CoolTimeSkill);
                // When the speed effect has expired, the idle state animation is picked again, the
                // effect is removed and the icons are re-laid.
                if (this.CoolTimeSkill.iSkillEffectTurn <= 0f)
                {
                    this.SetStateAniName(this.GetOrderingSkillState());
                    this.RemoveSkillEffetList(eSkillEffectType.COOLTIME_FAST);
                    this.UpdateEffectIconPosition();
                }
            }
            else if (this.IshaveEffectList(eSkillEffectType.COOLTIME_SLOW))
            {
                this.GetActionStateSkill(eSkillEffectType.COOLTIME_SLOW, ref this.CoolTimeSkill);
                int cooltime = this._P3Base.arrSkillDatas[1].cooltime;
                this.CoolTimeSkill.ResultSkillVar_b = cooltime;
                this.AutoSkillData[1].fSkillCoolTime = (float)(this.CoolTimeSkill.ResultSkillVar_b + cooltime);
                this.UpdateBuffSkillEffect(ref this.CoolTimeSkill);
                if (this.CoolTimeSkill.iSkillEffectTurn <= 0f)
                {
                    this.SetStateAniName(this.GetOrderingSkillState());
                    this.RemoveSkillEffetList(eSkillEffectType.COOLTIME_SLOW);
                    this.UpdateEffectIconPosition();
                }
            }
            else
            {
                this.AutoSkillData[1].fSkillCoolTime = (float)this._P3Base.arrSkillDatas[1].cooltime;
            }

            this.AutoSkillData[1].ReservedState = sAutoSkillTimer.eReserveState.eNone;
        }
        else
        {
            if (this.AutoSkillData[1].fSkillCoolTime < (float)NewBattleManager.Instance.GlobalCoolTime)
            {
                this.AutoSkillData[1].fSkillCoolTime = (float)NewBattleManager.Instance.GlobalCoolTime;
            }

            if (this.IshaveEffectList(eSkillEffectType.COOLTIME_FAST))
            {
                this.GetActionStateSkill(eSkillEffectType.COOLTIME_FAST, ref this.CoolTimeSkill);
                int cooltime = this._P3Base.arrSkillDatas[2].cooltime;
                this.CoolTimeSkill.ResultSkillVar_b = cooltime;
                this.AutoSkillData[2].fSkillCoolTime = (float)(cooltime - this.CoolTimeSkill.ResultSkillVar_b);
                this.UpdateBuffSkillEffect(ref this.CoolTimeSkill);
                if (this.CoolTimeSkill.iSkillEffectTurn <= 0f)
                {
                    this.SetStateAniName(this.GetOrderingSkillState());
                    this.RemoveSkillEffetList(eSkillEffectType.COOLTIME_FAST);
                    this.UpdateEffectIconPosition();
                }
            }
            else if (this.IshaveEffectList(eSkillEffectType.COOLTIME_SLOW))
            {
                this.GetActionStateSkill(eSkillEffectType.COOLTIME_SLOW, ref this.CoolTimeSkill);
                int cooltime = this._P3Base.arrSkillDatas[2].cooltime;
                this.CoolTimeSkill.ResultSkillVar_b = cooltime;
                this.AutoSkillData[2].fSkillCoolTime = (float)(this.CoolTimeSkill.ResultSkillVar_b + cooltime);
                this.UpdateBuffSkillEffect(ref this.CoolTimeSkill);
                if (this.CoolTimeSkill.iSkillEffectTurn <= 0f)
                {
                    this.SetStateAniName(this.GetOrderingSkillState());
                    this.RemoveSkillEffetList(eSkillEffectType.COOLTIME_SLOW);
                    this.UpdateEffectIconPosition();
                }
            }
            else
            {
                this.AutoSkillData[2].fSkillCoolTime = (float)this._P3Base.arrSkillDatas[2].cooltime;
            }

            this.AutoSkillData[2].ReservedState = sAutoSkillTimer.eReserveState.eNone;
        }
    }

    /// <summary>
    /// Resets only slots that have a skill type above 0, each with a starting cooldown of 1.
    /// </summary>
    public void InitAutoSkillData()
    {
        if ((int)this.AutoSkillData[1].nSkillType > 0)
        {
            this.AutoSkillData[1].initData((int)this.AutoSkillData[1].nSkillType, 1f);
        }

        if ((int)this.AutoSkillData[2].nSkillType > 0)
        {
            this.AutoSkillData[2].initData((int)this.AutoSkillData[2].nSkillType, 1f);
        }
    }

    /// <summary>
    /// Dungeon reset: clears targets, points, skill effects and immunities, but unlike
    /// ResetBattleData it leaves the auto-skill timers alone.
    /// </summary>
    public void ResetBattleDataForDungeon()
    {
        this.iUsedSkillIndex = 0;
        this.IsNormalAttack = false;
        this.CurrentPoint = 0f;
        this._IsDeadReady = false;
        this.IsFormatonReady = false;
        this.ClearSkillEffect();
        this.bbTarget = null;
        this.bbSkillChanceTarget = null;
        this.bbSkillTarget = null;
        this.bbTarget2 = null;
        this.ClearSkillChanceImmun();
    }

    /// <summary>
    /// Restores the formation saved before a skill through the IsFormationFront setter, so the
    /// rings update too.
    /// </summary>
    public void ResetFormation()
    {
        this.IsFormationFront = this.IsFormationBackUpForSkill;
    }

    /// <summary>
    /// Full reset between battles, including the auto-skill timers.
    /// </summary>
    public void ResetBattleData()
    {
        this.iUsedSkillIndex = 0;
        this.IsNormalAttack = false;
        this.CurrentPoint = 0f;
        this._IsDeadReady = false;
        this.IsFormatonReady = false;
        this.InitAutoSkillData();
        this.ClearSkillEffect();
        this.bbTarget = null;
        this.bbSkillChanceTarget = null;
        this.bbSkillTarget = null;
        this.bbTarget2 = null;
        this.ClearSkillChanceImmun();
    }

    /// <summary>
    /// Wave reset: keeps active effects, immunities and timers, but drops targets and any queued
    /// battle actions.
    /// </summary>
    public void ResetBattleDataForWave()
    {
        this.iUsedSkillIndex = 0;
        this.IsNormalAttack = false;
        this.CurrentPoint = 0f;
        this._IsDeadReady = false;
        this.IsFormatonReady = false;
        this.bbTarget = null;
        this.bbSkillChanceTarget = null;
        this.bbSkillTarget = null;
        this.bbTarget2 = null;
        this._BattleAction.ClearAction();
    }

    /// <summary>
    /// Values below 2 mean the first hit and return the primary target; 2 or more return the
    /// second-hit target.
    /// </summary>
    public NewBattleBase GetTarget(int type)
    {
        if (type < 2)
        {
            return this.bbTarget;
        }

        return this.bbTarget2;
    }

    public void SetSkillChanceTarget(NewBattleBase target)
    {
        this.bbSkillChanceTarget = target;
    }

    public NewBattleBase GetSkillChanceTarget()
    {
        return this.bbSkillChanceTarget;
    }

    /// <summary>
    /// The target must not be null, because its start position is cached at once for the attack
    /// position methods.
    /// </summary>
    public void SetSkillTarget(NewBattleBase target)
    {
        this.bbSkillTarget = target;
        this.vecSkillTarget = this.bbSkillTarget.StartPos;
    }

    public NewBattleBase GetSkillTarget()
    {
        return this.bbSkillTarget;
    }

    /// <summary>
    /// A double attack stores the target as the second-hit target and leaves the primary one
    /// untouched.
    /// </summary>
    public void SetTarget(NewBattleBase target, bool is_double_attack = false)
    {
        if (!is_double_attack)
        {
            this.bbTarget = target;
            this.vecTarget = this.bbTarget.StartPos;
        }
        else
        {
            this.SetTarget2(target);
        }
    }

    private void SetTarget2(NewBattleBase target)
    {
        this.bbTarget2 = target;
        this.vecTarget2 = this.bbTarget2.StartPos;
    }

    /// <summary>
    /// Empties both lists of target serial numbers.
    /// </summary>
    public void ResetArraySn()
    {
        this.arrTargetSn.Clear();
        this.arrChanceTargetSn.Clear();
    }

    public long GetSkillTargetsn()
    {
        if (this.bbSkillTarget != null)
        {
            return this.bbSkillTarget.GetSN();
        }

        return 0L;
    }

    /// <summary>
    /// Here only the value 2 selects the second-hit target; any other value, including 3, reads the
    /// primary target. Either way, no target gives 0.
    /// </summary>
    public long GetTargetsn(int type)
    {
        NewBattleBase target = this.bbTarget;
        if (type == 2)
        {
            target = this.bbTarget2;
        }

        if (target != null)
        {
            return target.GetSN();
        }

        return 0L;
    }

    /// <summary>
    /// Changes only the cached target position, leaving the target unit as it was.
    /// </summary>
    public void SetTargetPositionOnly(GameObject go)
    {
        this.vecTarget = go.transform.localPosition;
    }

    public bool IsAniObjTypeChar()
    {
        return this.AniObjType == eAniObjType.Character;
    }

    public bool IsTypeCharacter()
    {
        return this.PlayerType == ePlayerType.Character;
    }

    /// <summary>
    /// Anything that is not a character counts as a monster.
    /// </summary>
    public bool IsTypeMonster()
    {
        return !this.IsTypeCharacter();
    }

    public bool IsEnemy()
    {
        return this.UserType == eUserType.Enemy;
    }

    public bool IsHeroEnemy()
    {
        return this.IsAniObjTypeChar() && this.UserType == eUserType.Enemy;
    }

    /// <summary>
    /// Anything that is not an enemy counts as a player.
    /// </summary>
    public bool IsPlayer()
    {
        return !this.IsEnemy();
    }

    /// <summary>
    /// Reads the serial number from whichever data type matches the unit type. Without _P3Base the
    /// result is 0.
    /// </summary>
    public long GetSN()
    {
        long result = 0L;
        if (this._P3Base != null)
        {
            if (this.IsTypeCharacter())
            {
                P3Character p3Character = (P3Character)this._P3Base;
                result = p3Character.iSN;
            }
            else
            {
                P3Monster p3Monster = (P3Monster)this._P3Base;
                result = p3Monster.iSN;
            }
        }

        return result;
    }

    /// <summary>
    /// Spends a fixed 100 points. With Stat_AttackSpeed 150, NewUpdateTurn adds 15 per call, so 100
    /// points is about 6.7 such calls.
    /// </summary>
    public void NewUsedActionPoint()
    {
        this.CurrentPoint -= 100f;
    }

    /// <summary>
    /// Spends 1000 points, matching UpdateTurn, which adds the full speed each call.
    /// </summary>
    public void UsedActionPoint()
    {
        this.CurrentPoint -= 1000f;
    }

    public float curActionPoint
    {
        get { return this.CurrentPoint; }
    }

    /// <summary>
    /// Sets the bone mesh color with the given alpha on every call.
    /// </summary>
    public void UpdateMeshColor(float fvalue)
    {
        this._Bone.SetMeshColor(new Color(255f, 255f, 255f, fvalue));
    }

    /// <summary>
    /// Adds the summed buff and debuff attack speed rather than the stat. Dead units and units
    /// about to die gain nothing.
    /// </summary>
    public void UpdateAttackSpeedTurn()
    {
        if (this.IsDead())
        {
            return;
        }

        if (this._IsDeadReady)
        {
            return;
        }

        this.CurrentPoint += this.Buff_AttackSpeed;
    }

    /// <summary>
    /// Adds a tenth of the clamped attack speed. The value is cut to an int before scaling, so a
    /// speed of 155 adds 15.5.
    /// </summary>
    public void NewUpdateTurn()
    {
        if (this.IsDead())
        {
            return;
        }

        if (this._IsDeadReady)
        {
            return;
        }

        this.CurrentPoint += (int)this.Stat_AttackSpeed * 0.1f;
    }

    /// <summary>
    /// Adds the full clamped attack speed.
    /// </summary>
    public void UpdateTurn()
    {
        if (this.IsDead())
        {
            return;
        }

        if (this._IsDeadReady)
        {
            return;
        }

        this.CurrentPoint += (int)this.Stat_AttackSpeed;
    }

    /// <summary>
    /// Hands this unit to the manager's attack queue; the attack itself happens there.
    /// </summary>
    public void AttackAction()
    {
        NewBattleManager.Instance.AddAttackQueue(this);
    }

    public void ChangeHitColor()
    {
    }

    public void RestoreHitColor()
    {
        this._Bone.RestoreOriginalMaterials();
    }

    /// <summary>
    /// True only when an entry of this type still has turns left. Without _P3Base it is always
    /// false.
    /// </summary>
    public bool IshaveBuff(eSkillEffectType SkillEffectType)
    {
        if (this._P3Base != null)
        {
            for (int i = 0; i < this.m_SkillList.Count; i++)
            {
                if (this.m_SkillList[i]._SkillData.skillEffectType == SkillEffectType &&
                    this.m_SkillList[i]._SkillData.iSkillEffectTurn > 0f)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Looks in the live keep-alive visuals, not in the skill entries.
    /// </summary>
    public bool IshaveKeepAliveEffect(eSkillEffectType SkillEffectType)
    {
        for (var i = 0; i < this.m_listKeepAliveEffect.Count; i++)
        {
            if (this.m_listKeepAliveEffect[i].SkillEffectType == SkillEffectType)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Checks the type only; an entry whose turns have run out but which has not yet been removed
    /// still counts.
    /// </summary>
    public bool IshaveEffectList(eSkillEffectType SkillEffectType)
    {
        for (int i = 0; i < this.m_SkillList.Count; i++)
        {
            if (this.m_SkillList[i]._SkillData.skillEffectType == SkillEffectType)
            {
                return true;
            }
        }

        return false;
    }

    public int GetSkillCount()
    {
        return this.m_SkillList.Count;
    }

    /// <summary>
    /// Counts entries whose buff flag matches the argument; false counts the harmful ones.
    /// </summary>
    public int GetSkillCount(bool IsBenefitSkill)
    {
        int num = 0;
        for (int i = 0; i < this.m_SkillList.Count; i++)
        {
            if (this.m_SkillList[i]._IsBuff == IsBenefitSkill)
            {
                num++;
            }
        }

        return num;
    }

    /// <summary>
    /// Keeps one entry per effect type. A repeated type replaces the existing data only when its
    /// grade is at least as high; a lower grade is ignored. A replacement keeps the existing
    /// entry's buff flag.
    /// </summary>
    public void AddSkillEffectList(sNewSkillData SkillData)
    {
        bool isBuff = NewSkillManager.Instance.IsBenefitSkill(SkillData.skillEffectType);
        if (this.IshaveEffectList(SkillData.skillEffectType))
        {
            sNewSkillData sNewSkillData = this.GetActionStateSkill(SkillData.skillEffectType);
            if (SkillData.SkillGrade >= sNewSkillData.SkillGrade)
            {
                this.SetActionStateSkill(SkillData.skillEffectType, SkillData);
            }
        }
        else
        {
            this.m_SkillList.Add(new SkillEffectTargetInfo
                (SkillData, isBuff));
        }
    }

    /// <summary>
    /// Overwrites the data in every entry of this type, not just the first.
    /// </summary>
    public void SetActionStateSkill(eSkillEffectType effectType, sNewSkillData SkillData)
    {
        for (int i = 0; i < this.m_SkillList.Count; i++)
        {
            if (this.m_SkillList[i]._SkillData.skillEffectType == effectType)
            {
                this.m_SkillList[i]._SkillData = SkillData;
            }
        }
    }

    /// <summary>
    /// The last matching entry wins. With no match, the caller's value stays as it was.
    /// </summary>
    public void GetActionStateSkill(eSkillEffectType effectType, ref sNewSkillData skilldata)
    {
        for (int i = 0; i < this.m_SkillList.Count; i++)
        {
            if (this.m_SkillList[i]._SkillData.skillEffectType == effectType)
            {
                skilldata = this.m_SkillList[i]._SkillData;
            }
        }
    }

    /// <summary>
    /// The result is kept in the shared skilldata field. Callers such as AddSkillEffectList check
    /// IshaveEffectList first, so a match is expected.
    /// </summary>
    public sNewSkillData GetActionStateSkill(eSkillEffectType effectType)
    {
        for (int i = 0; i < this.m_SkillList.Count; i++)
        {
            if (this.m_SkillList[i]._SkillData.skillEffectType == effectType)
            {
                this.skilldata = this.m_SkillList[i]._SkillData;
            }
        }

        return this.skilldata;
    }

    /// <summary>
    /// Lays the icon visuals out in a row above the HP bar. Players start at x 60 and step -60;
    /// enemies start at -60 and step +60. Example: three player icons go to 60, 0 and -60. y is
    /// HpBarPos minus goBodyBone's local height plus 40. Entries without an object are skipped and
    /// do not take a position.
    /// </summary>
    public void UpdateEffectIconPosition()
    {
        int num = 0;
        float num2 = 0f;
        float num3 = 0f;
        for (int i = 0; i < this.m_listKeepAliveEffect.Count; i++)
        {
            if (this.m_listKeepAliveEffect[i].IsEffectIcon)
            {
                if (this.IsPlayer())
                {
                    num3 = 60f;
                    num2 = -60f;
                }
                else
                {
                    num3 = -60f;
                    num2 = 60f;
                }

                float y = this.HpBarPos - this.goBodyBone.transform.localPosition.y + 40f;
                if (this.m_listKeepAliveEffect[i].goKeepAlive != null)
                {
                    this.m_listKeepAliveEffect[i].goKeepAlive.transform.localPosition =
                        new Vector3(num3 + (float)num * num2, y,
                            this.m_listKeepAliveEffect[i].goKeepAlive.transform.localPosition.z);
                    this.m_listKeepAliveEffect[i].goKeepAlive.SetActive(true);
                    num++;
                }
            }
        }
    }

    /// <summary>
    /// Removes every entry of one effect type. Matches are gathered in side lists first so that no
    /// list is changed while it is being looped over. Removing INVINCIBLE turns off the shield
    /// gauge for this slot. Matching visuals go back to the pool, and the buff icons are refreshed.
    /// </summary>
    public void RemoveSkillEffetList(eSkillEffectType skilltype)
    {
        for (int i = 0; i < this.m_SkillList.Count; i++)
        {
            if (this.m_SkillList[i]._SkillData.skillEffectType == skilltype)
            {
                this.m_RemoveSkillList.Add(this.m_SkillList[i]);
            }
        }

        for (int j = 0; j < this.m_RemoveSkillList.Count; j++)
        {
            this.m_SkillList.Remove(this.m_RemoveSkillList[j]);
            if (this.m_RemoveSkillList[j]._SkillData.skillEffectType == eSkillEffectType.INVINCIBLE)
            {
                if (this.IsPlayer())
                {
                    NewBattleManager.Instance.uiBattleHpMgr.PlayerHpGage[this.iBattleSlotIndex].ShieldHpGageEnabled(
                        false);
                }
                else
                {
                    NewBattleManager.Instance.uiBattleHpMgr.MonsterHpGage[this.iBattleSlotIndex].ShieldHpGageEnabled(
                        false);
                }
            }
        }

        this.m_RemoveSkillList.Clear();
        for (int k = 0; k < this.m_listKeepAliveEffect.Count; k++)
        {
            if (this.m_listKeepAliveEffect[k].SkillEffectType == skilltype)
            {
                this.m_listRemoveKeepAliveEffect.Add(this.m_listKeepAliveEffect[k]);
            }
        }

        for (int l = 0; l < this.m_listRemoveKeepAliveEffect.Count; l++)
        {
            MemoryPool.instance.DestroyObject(this.m_listRemoveKeepAliveEffect[l].goKeepAlive);
            this.m_listKeepAliveEffect.Remove(this.m_listRemoveKeepAliveEffect[l]);
        }

        this.m_listRemoveKeepAliveEffect.Clear();
        if (this.IsPlayer())
        {
            NewBattleManager.Instance.uiBattleHpMgr.PlayerBuffInconUpdate(this.iBattleSlotIndex);
        }
        else
        {
            NewBattleManager.Instance.uiBattleHpMgr.EnemyBuffInconUpdate(this.iBattleSlotIndex);
        }
    }

    /// <summary>
    /// Counts down only the effects whose condition is AttackAndMyturn or HitAndMyturn. Expired
    /// ones lose their visuals first and are then removed from the list, with the shield gauge
    /// switched off for INVINCIBLE. If any expired, the idle state is picked again.
    /// </summary>
    public void UpdateSkillEffectList_IngoreTurn()
    {
        bool flag = false;
        for(var i = 0; i<m_SkillList.Count; ++i)
        {
            eSkillTurnCondition conditionType = this.m_SkillList[i]._SkillData.ConditionType;
            if (conditionType == eSkillTurnCondition.AttackAndMyturn || conditionType == eSkillTurnCondition.HitAndMyturn)
            {
                this.m_SkillList[i]._SkillData.iSkillEffectTurn -= 1f;
                if (this.m_SkillList[i]._SkillData.iSkillEffectTurn <= 0f)
                {
                    flag = true;
                    this.m_RemoveSkillList.Add(this.m_SkillList[i]);
                }
            }
        }
        
        for(var i=0; i<m_RemoveSkillList.Count; ++i)
        {
            for(var j=0; j<m_listKeepAliveEffect.Count; ++j)
            {
                if (this.m_listKeepAliveEffect[j].SkillEffectType == this.m_RemoveSkillList[i]._SkillData.skillEffectType)
                {
                    this.m_listRemoveKeepAliveEffect.Add(this.m_listKeepAliveEffect[j]);
                }
            }
        }

        for(var i=0; i<m_listRemoveKeepAliveEffect.Count; ++i)
        {
            MemoryPool.instance.DestroyObject(this.m_listRemoveKeepAliveEffect[i].goKeepAlive);
            m_listKeepAliveEffect.Remove(this.m_listRemoveKeepAliveEffect[i]);
        }

        this.m_listRemoveKeepAliveEffect.Clear();
        
        for(var i=0; i<m_RemoveSkillList.Count; ++i)
        {
            this.m_SkillList.Remove(this.m_RemoveSkillList[i]);
            if (this.m_RemoveSkillList[i]._SkillData.skillEffectType == eSkillEffectType.INVINCIBLE)
            {
                if (this.IsPlayer())
                {
                    NewBattleManager.Instance.uiBattleHpMgr.PlayerHpGage[this.iBattleSlotIndex].ShieldHpGageEnabled(
                        false);
                }
                else
                {
                    NewBattleManager.Instance.uiBattleHpMgr.MonsterHpGage[this.iBattleSlotIndex].ShieldHpGageEnabled(
                        false);
                }
            }
        }

        this.m_RemoveSkillList.Clear();
        Debug.LogWarning("@@@@@@@@@@@@ m_SkillList cout  @@@@@ " + this.m_SkillList.Count);
        if (flag)
        {
            this.SetStateAniName(this.GetOrderingSkillState());
        }

        // A player whose skill button is locked is unlocked once skills are allowed again, but
        // only while no state buff is waiting to be added.
        if (this.IsPlayer() && !this.IsReadyAddStateBuff &&
            NewSkillManager.Instance.IsSkillActionAvailable(this) && this.bIsSkillBtnLock)
        {
            P3GlobalBattleDatas.UIBattleBottomMgr.aScriptUIBattleHeroMgr[this.iBattleSlotIndex].ClearSileceMode();
            this.bIsSkillBtnLock = false;
        }

        this.UpdateEffectIconPosition();
        if (this.IsPlayer())
        {
            NewBattleManager.Instance.uiBattleHpMgr.PlayerBuffInconUpdate(this.iBattleSlotIndex);
        }
        else
        {
            NewBattleManager.Instance.uiBattleHpMgr.EnemyBuffInconUpdate(this.iBattleSlotIndex);
        }
    }

    /// <summary>
    /// Counts down HIDE effects and returns the pooled visuals of any that reach zero, then re-lays
    /// and refreshes the icons.
    /// </summary>
    public void UpdateSkillForHide()
    {
        for(var i=0; i<m_SkillList.Count; ++i)
        {
            if (this.m_SkillList[i]._SkillData.skillEffectType == eSkillEffectType.HIDE)
            {
                this.m_SkillList[i]._SkillData.iSkillEffectTurn -= 1f;
                if (this.m_SkillList[i]._SkillData.iSkillEffectTurn <= 0f)
                {
                    this.m_RemoveSkillList.Add(this.m_SkillList[i]);
                }
            }
        }
        
        for(var i=0; i<m_RemoveSkillList.Count; ++i)
        {
            for(var j=0; j<m_listKeepAliveEffect.Count; ++j)
            {
                if (this.m_listKeepAliveEffect[j].SkillEffectType == this.m_RemoveSkillList[i]._SkillData.skillEffectType)
                {
                    this.m_listRemoveKeepAliveEffect.Add(this.m_listKeepAliveEffect[j]);
                }
            }
        }

        for(var i=0; i<m_listRemoveKeepAliveEffect.Count; ++i)
        {
            MemoryPool.instance.DestroyObject(this.m_listRemoveKeepAliveEffect[i].goKeepAlive);
            m_listKeepAliveEffect.Remove(this.m_listRemoveKeepAliveEffect[i]);
        }

        this.m_listRemoveKeepAliveEffect.Clear();
        this.UpdateEffectIconPosition();
        if (this.IsPlayer())
        {
            NewBattleManager.Instance.uiBattleHpMgr.PlayerBuffInconUpdate(this.iBattleSlotIndex);
        }
        else
        {
            NewBattleManager.Instance.uiBattleHpMgr.EnemyBuffInconUpdate(this.iBattleSlotIndex);
        }
    }

    /// <summary>
    /// Counts down every active effect by one turn. For example, an effect with 1 turn left reaches
    /// 0 and expires. An expiring combat-stat effect zeroes its stat slot, in the buff array for
    /// helpful effects and the debuff array otherwise, and the battle stats are recalculated.
    /// Visuals, list entries and the shield gauge are then removed, the state animation is picked
    /// again and the formation points are updated.
    /// </summary>
    public void UpdateSkillEffectList()
    {
        bool flag = false;
        for (int i = 0; i < this.m_SkillList.Count; i++)
        {
            this.m_SkillList[i]._SkillData.iSkillEffectTurn -= 1f;
            if (this.m_SkillList[i]._SkillData.iSkillEffectTurn <= 0f)
            {
                flag = true;
                this.m_RemoveSkillList.Add(this.m_SkillList[i]);
                if (NewSkillManager.Instance.IsCombatStat(this.m_SkillList[i]._SkillData.skillEffectType))
                {
                    if (NewSkillManager.Instance.IsBenefitSkill(this.m_SkillList[i]._SkillData.skillEffectType))
                    {
                        if (this.m_SkillList[i]._SkillData.iSkillEffectTurn <= 0f)
                        {
                            this._P3Base.arrBuffStats[
                                    NewSkillManager.Instance.GetTransCombatStat(this.m_SkillList[i]._SkillData
                                        .skillEffectType)] =
                                0f;
                        }
                    }
                    else if (this.m_SkillList[i]._SkillData.iSkillEffectTurn <= 0f)
                    {
                        this._P3Base.arrDeBuffStats[
                                NewSkillManager.Instance.GetTransCombatStat(this.m_SkillList[i]._SkillData
                                    .skillEffectType)] =
                            0f;
                    }

                    this._P3Base.UpdateState_ForBattle();
                }
            }
        }

        for (int i = 0; i < this.m_RemoveSkillList.Count; i++)
        {
            for (int j = 0; j < this.m_listKeepAliveEffect.Count; j++)
            {
                if (this.m_listKeepAliveEffect[j].SkillEffectType == this.m_RemoveSkillList[i]._SkillData.skillEffectType)
                {
                    this.m_listRemoveKeepAliveEffect.Add(this.m_listKeepAliveEffect[j]);
                }
            }
        }

        for (int i = 0; i < this.m_listRemoveKeepAliveEffect.Count; i++)
        {
            MemoryPool.instance.DestroyObject(this.m_listRemoveKeepAliveEffect[i].goKeepAlive);
            this.m_listKeepAliveEffect.Remove(this.m_listRemoveKeepAliveEffect[i]);
        }

        this.m_listRemoveKeepAliveEffect.Clear();
        // List entries are removed only after their visuals, because the visual lookup above reads
        // the effect type from the removal list.
        for (int i = 0; i < this.m_RemoveSkillList.Count; i++)
        {
            this.m_SkillList.Remove(this.m_RemoveSkillList[i]);
            if (this.m_RemoveSkillList[i]._SkillData.skillEffectType == eSkillEffectType.INVINCIBLE)
            {
                if (this.IsPlayer())
                {
                    NewBattleManager.Instance.uiBattleHpMgr.PlayerHpGage[this.iBattleSlotIndex].ShieldHpGageEnabled(
                        false);
                }
                else
                {
                    NewBattleManager.Instance.uiBattleHpMgr.MonsterHpGage[this.iBattleSlotIndex].ShieldHpGageEnabled(
                        false);
                }
            }
        }

        this.m_RemoveSkillList.Clear();
        if (flag)
        {
            this.SetStateAniName(this.GetOrderingSkillState());
        }

        this.UpdateEffectIconPosition();
        if (this.IsPlayer() && NewSkillManager.Instance.IsSkillActionAvailable(this) && this.bIsSkillBtnLock)
        {
            P3GlobalBattleDatas.UIBattleBottomMgr.aScriptUIBattleHeroMgr[this.iBattleSlotIndex].ClearSileceMode();
            this.bIsSkillBtnLock = false;
        }

        if (this.IsPlayer())
        {
            NewBattleManager.Instance.UpdateFormationPointForSingle(this);
            NewBattleManager.Instance.uiBattleHpMgr.PlayerBuffInconUpdate(this.iBattleSlotIndex);
        }
        else
        {
            NewBattleManager.Instance.UpdateFormationPointForSingle(this);
            NewBattleManager.Instance.uiBattleHpMgr.EnemyBuffInconUpdate(this.iBattleSlotIndex);
        }
    }

    /// <summary>
    /// Writes a stat effect into _P3Base. Increases go to the buff arrays as positive values;
    /// decreases go to the debuff arrays negated. For example, a debuff with ResultSkillVar_b 20
    /// stores -20, which the Buff_ getters then add. Stats are recalculated right away.
    /// </summary>
    public void SetCombatStatsEffect(sNewSkillData SkillData)
    {
        int transCombatStat = NewSkillManager.Instance.GetTransCombatStat(SkillData.skillEffectType);
        if (NewSkillManager.Instance.IsSkillStateUP(SkillData.skillEffectType))
        {
            this._P3Base.arrBuffTurn[transCombatStat] = SkillData.iSkillEffectTurn;
            this._P3Base.arrBuffStats[transCombatStat] = SkillData.ResultSkillVar_b;
        }
        else
        {
            this._P3Base.arrDeBuffTurn[transCombatStat] = SkillData.iSkillEffectTurn;
            this._P3Base.arrDeBuffStats[transCombatStat] = -SkillData.ResultSkillVar_b;
        }

        this._P3Base.UpdateState_ForBattle();
    }

    /// <summary>
    /// Counts down the given data by one turn. At zero, a combat-stat effect's slot is cleared.
    /// Stats are recalculated and icons refreshed on every call, expired or not.
    /// </summary>
    public void UpdateBuffSkillEffect(ref sNewSkillData SkillData)
    {
        SkillData.iSkillEffectTurn -= 1f;
        if (NewSkillManager.Instance.IsCombatStat(SkillData.skillEffectType))
        {
            if (NewSkillManager.Instance.IsBenefitSkill(SkillData.skillEffectType))
            {
                if (SkillData.iSkillEffectTurn <= 0f)
                {
                    this._P3Base.arrBuffStats[
                            NewSkillManager.Instance.GetTransCombatStat(SkillData.skillEffectType)] =
                        0f;
                }
            }
            else if (SkillData.iSkillEffectTurn <= 0f)
            {
                this._P3Base.arrDeBuffStats[
                        NewSkillManager.Instance.GetTransCombatStat(SkillData.skillEffectType)] =
                    0f;
            }
        }

        this._P3Base.UpdateState_ForBattle();
        if (this.IsPlayer())
        {
            NewBattleManager.Instance.uiBattleHpMgr.PlayerBuffInconUpdate(this.iBattleSlotIndex);
        }
        else
        {
            NewBattleManager.Instance.uiBattleHpMgr.EnemyBuffInconUpdate(this.iBattleSlotIndex);
        }
    }

    /// <summary>
    /// Removes every effect whose buff flag matches, with its visuals and shield state. _P3Base
    /// then clears the whole buff or debuff side, and stats and formation points are recalculated.
    /// </summary>
    public void ClearBuffEffect(bool IsBuff)
    {
        for (int i = 0; i < this.m_SkillList.Count; i++)
        {
            if (this.m_SkillList[i]._IsBuff == IsBuff)
            {
                this.m_RemoveSkillList.Add(this.m_SkillList[i]);
            }
        }

        for (int i = 0; i < this.m_RemoveSkillList.Count; i++)
        {
            for (int j = 0; j < this.m_listKeepAliveEffect.Count; j++)
            {
                if (this.m_listKeepAliveEffect[j].SkillEffectType == this.m_RemoveSkillList[i]._SkillData.skillEffectType)
                {
                    this.m_listRemoveKeepAliveEffect.Add(this.m_listKeepAliveEffect[j]);
                }
            }
        }

        for (int i = 0; i < this.m_listRemoveKeepAliveEffect.Count; i++)
        {
            MemoryPool.instance.DestroyObject(this.m_listRemoveKeepAliveEffect[i].goKeepAlive);
            this.m_listKeepAliveEffect.Remove(this.m_listRemoveKeepAliveEffect[i]);
        }

        this.m_listRemoveKeepAliveEffect.Clear();
        for (int i = 0; i < this.m_RemoveSkillList.Count; i++)
        {
            this.m_SkillList.Remove(this.m_RemoveSkillList[i]);
            if (this.m_RemoveSkillList[i]._SkillData.skillEffectType == eSkillEffectType.INVINCIBLE)
            {
                if (this.IsPlayer())
                {
                    NewBattleManager.Instance.uiBattleHpMgr.PlayerHpGage[this.iBattleSlotIndex].ShieldHpGageEnabled(
                        false);
                }
                else
                {
                    NewBattleManager.Instance.uiBattleHpMgr.MonsterHpGage[this.iBattleSlotIndex].ShieldHpGageEnabled(
                        false);
                }
            }
        }

        this.m_RemoveSkillList.Clear();
        if (IsBuff)
        {
            this._P3Base.ClearBuff();
        }
        else
        {
            this._P3Base.ClearDeBuff();
        }

        this._P3Base.UpdateState_ForBattle();
        NewBattleManager.Instance.UpdateFormationPointForSingle(this);
        if (this.IsPlayer())
        {
            NewBattleManager.Instance.uiBattleHpMgr.PlayerBuffInconUpdate(this.iBattleSlotIndex);
        }
        else
        {
            NewBattleManager.Instance.uiBattleHpMgr.EnemyBuffInconUpdate(this.iBattleSlotIndex);
        }
    }

    /// <summary>
    /// Drops all effects and their pooled visuals, then resets and recalculates the skill effects
    /// in _P3Base.
    /// </summary>
    public void ClearSkillEffect()
    {
        this.ReturnKeepAliveEffectToMemoryPool();
        this._P3Base.ResetSkillEffect();
        this._P3Base.UpdateState_ForBattle();
    }

    /// <summary>
    /// Applies BattleScale to the bone object; without bones nothing changes.
    /// </summary>
    public void LiveScaleChange()
    {
        if (this._Bone != null)
        {
            this._Bone.transform.localScale = this.BattleScale;
        }
    }

    public virtual void Dead()
    {
    }

    /// <summary>
    /// Toggles only the mesh and the idle effect; the shadow is left as it is.
    /// </summary>
    public void EnableMeshRenderer(bool enabled)
    {
        SkinnedMeshRenderer componentInChildren = base.GetComponentInChildren<SkinnedMeshRenderer>();
        if (componentInChildren != null)
        {
            componentInChildren.enabled = enabled;
        }


        if (this._P3Base.m_p3IdleEffect != null)
        {
            this._P3Base.m_p3IdleEffect.EnableIdleEffect = enabled;
        }
    }

    /// <summary>
    /// Like EnableMeshRenderer, but also shows or hides the shadow and its formation rings.
    /// </summary>
    public void EnableObject(bool enabled)
    {
        SkinnedMeshRenderer componentInChildren = base.GetComponentInChildren<SkinnedMeshRenderer>();
        if (componentInChildren != null)
        {
            componentInChildren.enabled = enabled;
        }

        this.SetShadowActive(enabled);
        if (this._P3Base.m_p3IdleEffect != null)
        {
            this._P3Base.m_p3IdleEffect.EnableIdleEffect = enabled;
        }
    }

    public void SetColor(bool enabled)
    {
        if (this._Bone != null)
        {
            if (enabled)
            {
                this._Bone.SetMeshColor(new Color(255f, 255f, 255f, 255f));
            }
            else
            {
                this._Bone.SetMeshColor(new Color(0f, 0f, 0f, 0f));
            }
        }
    }

    /// <summary>
    /// Builds the bit flags from eDamageType: 1 for multi, plus 2 for first and 4 for end. Example:
    /// an assist that is both first and end gives 7. A non-assist is always 0, whatever the other
    /// flags say.
    /// </summary>
    public void SetDamageType(bool is_assist, bool is_first, bool is_end)
    {
        if (is_assist)
        {
            this.DamageType = 1;
            if (is_first)
            {
                this.DamageType |= 2;
            }

            if (is_end)
            {
                this.DamageType |= 4;
            }
        }
        else
        {
            this.DamageType = 0;
        }
    }

    public int GetDamageType()
    {
        return this.DamageType;
    }

    public string StateAniName
    {
        get { return this.strStateAniName; }
    }

    /// <summary>
    /// Adds a signed change through the hp setter, so the result is clamped and the UI is notified.
    /// Example: hp 50 and a change of -50 give 0, which the setter stores as -1. The no-death test
    /// flag blocks every change.
    /// </summary>
    public void UpdateHp(float fHP)
    {
        if ((bool)P3GlobalDatas.IsNoDeadForTest)
        {
            return;
        }

        this.hp += (CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat)fHP;
    }

    /// <summary>
    /// Alive means HP is above 0 and no death is pending. The no-death test flag forces alive.
    /// </summary>
    public bool IsLiveState()
    {
        if ((bool)P3GlobalDatas.IsNoDeadForTest)
        {
            return true;
        }

        if (this.IsDead() || this.IsDeadReady)
        {
            return false;
        }

        return true;
    }

    public bool IsDeadState()
    {
        return !this.IsLiveState();
    }

    /// <summary>
    /// HP at or below 0 counts as dead; the setter stores -1 for an exact 0.
    /// </summary>
    public bool IsDead()
    {
        if ((bool)P3GlobalDatas.IsNoDeadForTest)
        {
            return false;
        }

        if (this.hp <= 0f)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// True when HP is at or below the given percent of the maximum. Example: a maximum of 1000 at
    /// 70 is true for HP of 700 or less. The threshold checks below all use this with their own
    /// percent.
    /// </summary>
    public bool IsDamagedRate(float rate)
    {
        float num = this.maxhp * (rate / 100f);
        if (this.hp <= num)
        {
            return true;
        }

        return false;
    }

    public bool IsDamaged()
    {
        if (this.hp < this.maxhp)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// A preview of HP after pending damage. The no-death test flag reports a huge value. The
    /// setter turns 0 into -1 and clamps to between -1 and the maximum.
    /// </summary>
    public float PreCalcHp
    {
        get
        {
            if ((bool)P3GlobalDatas.IsNoDeadForTest)
            {
                return 1E+08f;
            }

            return this._preCalcHp;
        }

        set
        {
            if (value == 0f)
            {
                this._preCalcHp = -1f;
            }
            else
            {
                this._preCalcHp = Mathf.Clamp(value, -1f, this._MaxHP);
            }
        }
    }

    /// <summary>
    /// Exact comparison of current and maximum HP.
    /// </summary>
    public bool IsHpFull
    {
        get
        {
            if (this._HP == this._MaxHP)
            {
                return true;
            }

            return false;
        }
    }

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat hp
    {
        get { return this._HP; }

        // Stores an exact 0 as -1 and clamps everything else to between -1 and the maximum.
        // Example: with a maximum of 500, 600 becomes 500 and -300 becomes -1. The UI callback
        // runs on every set, even if nothing changed, and the preview HP is reset to the new
        // value.
        set
        {
            if (value == 0f)
            {
                this._HP = -1f;
            }
            else
            {
                this._HP = Mathf.Clamp((float)value, -1f, this._MaxHP);
            }

            if (this.onUpdateUI_Hp != null)
            {
                this.onUpdateUI_Hp();
            }

            this._preCalcHp = this._HP;
        }
    }

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat maxhp
    {
        get { return this._MaxHP; }

        set { this._MaxHP = value; }
    }

    public int SkillElementCount
    {
        get { return this.iSkillElementCount; }

        // Clamped to 0 to 5, so 7 becomes 5, and the UI callback runs after every set.
        set
        {
            this.iSkillElementCount = Mathf.Clamp(value, 0, 5);
            if (this.onUpdateUI_Element != null)
            {
                this.onUpdateUI_Element();
            }
        }
    }

    public Vector3 StartPos
    {
        get { return this.vecStartPoint; }
    }

    public Vector3 ActionEndPoint
    {
        get { return this.vecActionEndPoint; }
    }

    /// <summary>
    /// Refreshes vecTarget from the live target, the normal target for normal attacks and the skill
    /// target otherwise, and then offsets it. This overwrites vecTarget, which the other position
    /// getters read. Example: a player with offset 60 and a target at (300, 0, -260) gets (240, -5,
    /// -260.02).
    /// </summary>
    public Vector3 vecResultTarget
    {
        get
        {
            if (this.IsNormalAttack)
            {
                if (this.bbTarget != null)
                {
                    this.vecTarget = this.bbTarget.transform.localPosition;
                }
            }
            else if (this.bbSkillTarget != null)
            {
                this.vecTarget = this.bbSkillTarget.transform.localPosition;
            }

            this._vecResultTarget = new Vector3(this.vecTarget.x - this.AttackPosOffset, this.vecTarget.y - 5f,
                this.vecTarget.z - 0.02f);
            return this._vecResultTarget;
        }
    }

    /// <summary>
    /// Uses the cached vecTarget without refreshing it and applies only the height and depth
    /// nudges.
    /// </summary>
    public Vector3 vecOriginalTarget
    {
        get
        {
            this._vecResultTarget = new Vector3(this.vecTarget.x, this.vecTarget.y - 5f, this.vecTarget.z - 0.02f);
            return this._vecResultTarget;
        }
    }

    public Vector3 vecCenterTarget
    {
        get { return new Vector3(0f, 0f, base.gameObject.transform.localPosition.z); }
    }

    /// <summary>
    /// The special attack points subtract their own signed offsets from the cached target. Example:
    /// a player with Stand offset 222.00002 and a target at x 300 gets x 77.99998; enemies mirror
    /// this.
    /// </summary>
    public Vector3 vecSpecialAttackPos_MoveDropObject
    {
        get
        {
            this._vecResultTarget = new Vector3(this.vecTarget.x - this.SpecialAttackPosOffset_MoveDropObject,
                this.vecTarget.y - 5f, this.vecTarget.z - 0.02f);
            return this._vecResultTarget;
        }
    }

    public Vector3 vecSpecialAttackPos_MoveDropKick
    {
        get
        {
            this._vecResultTarget = new Vector3(this.vecTarget.x - this.SpecialAttackPosOffset_MoveDropKick,
                this.vecTarget.y - 5f, this.vecTarget.z - 0.02f);
            return this._vecResultTarget;
        }
    }

    public Vector3 vecSpecialAttackPos_Move_Near
    {
        get
        {
            this._vecResultTarget = new Vector3(this.vecTarget.x - this.SpecialAttackPosOffset_Move_Near,
                this.vecTarget.y - 5f, this.vecTarget.z - 0.02f);
            return this._vecResultTarget;
        }
    }

    public Vector3 vecSpecialAttackPos_Move
    {
        get
        {
            this._vecResultTarget = new Vector3(this.vecTarget.x - this.SpecialAttackPosOffset_Move,
                this.vecTarget.y - 5f, this.vecTarget.z - 0.02f);
            return this._vecResultTarget;
        }
    }

    public Vector3 vecSpecialAttackPos_Stand
    {
        get
        {
            this._vecResultTarget = new Vector3(this.vecTarget.x - this.SpecialAttackPosOffset_Stand,
                this.vecTarget.y - 5f, this.vecTarget.z - 0.02f);
            return this._vecResultTarget;
        }
    }

    /// <summary>
    /// A point beside this unit's own position, moved by minus the knockback offset. A player at x
    /// -200 with offset -80 gets -120.
    /// </summary>
    public Vector3 vecRangeAttackPos_Stand
    {
        get
        {
            this._vecResultTarget = new Vector3(this._Transform.localPosition.x - this.NuckBackOffset,
                this._Transform.localPosition.y, this._Transform.localPosition.z - 0.02f);
            return this._vecResultTarget;
        }
    }

    /// <summary>
    /// This unit's position plus the knockback offset. A player at x -200 with offset -80 gets
    /// -280.
    /// </summary>
    public Vector3 vecNuckBack
    {
        get
        {
            this._vecResultTarget = new Vector3(this._Transform.localPosition.x + this.NuckBackOffset,
                this._Transform.localPosition.y, this._Transform.localPosition.z);
            return this._vecResultTarget;
        }
    }

    /// <summary>
    /// Moves sideways by MissOffset and up by its absolute size. A player with -50 moves 50 left
    /// and 50 up.
    /// </summary>
    public Vector3 vecMissPos
    {
        get
        {
            this._vecResultTarget = new Vector3(this._Transform.localPosition.x + this.MissOffset,
                this._Transform.localPosition.y + Mathf.Abs(this.MissOffset), base.gameObject.transform.localPosition.z);
            return this._vecResultTarget;
        }
    }

    public Transform btTransForm
    {
        get { return this._Transform; }
    }

    /// <summary>
    /// The attack stand point uses the cached primary, second-hit or skill target position minus
    /// the attack offset. Its depth is 10 in front of the live target's transform, so that target
    /// must not be null.
    /// </summary>
    public Vector3 vecNewAttPos(int type)
    {
        if (this.IsNormalAttack)
        {
            if (type < 2)
            {
                this._vecResultTarget = new Vector3(this.vecTarget.x - this._AttackPosOffset, this.vecTarget.y - 5f,
                    this.GetTarget(type)._Transform.localPosition.z - 10f);
            }
            else
            {
                this._vecResultTarget = new Vector3(this.vecTarget2.x - this._AttackPosOffset, this.vecTarget2.y - 5f,
                    this.GetTarget(type)._Transform.localPosition.z - 10f);
            }
        }
        else
        {
            this._vecResultTarget = new Vector3(this.vecSkillTarget.x - this._AttackPosOffset,
                this.vecSkillTarget.y - 5f,
                this.GetSkillTarget()._Transform.localPosition.z - 10f);
        }

        return this._vecResultTarget;
    }

    /// <summary>
    /// Same as vecNewAttPos, but adds the offset instead of subtracting it.
    /// </summary>
    public Vector3 vecNewAttPosForPvP(int type)
    {
        if (this.IsNormalAttack)
        {
            if (type < 2)
            {
                this._vecResultTarget = new Vector3(this.vecTarget.x + this._AttackPosOffset, this.vecTarget.y - 5f,
                    this.GetTarget(type)._Transform.localPosition.z - 10f);
            }
            else
            {
                this._vecResultTarget = new Vector3(this.vecTarget2.x + this._AttackPosOffset, this.vecTarget2.y - 5f,
                    this.GetTarget(type)._Transform.localPosition.z - 10f);
            }
        }
        else
        {
            this._vecResultTarget = new Vector3(this.vecSkillTarget.x + this._AttackPosOffset,
                this.vecSkillTarget.y - 5f,
                this.GetSkillTarget()._Transform.localPosition.z - 10f);
        }

        return this._vecResultTarget;
    }

    /// <summary>
    /// Slot 0 means no skill, reported as scope 0.
    /// </summary>
    public int SkillScopeType
    {
        get
        {
            if (this.iUsedSkillIndex == 0)
            {
                return 0;
            }

            return (int)this.tiSkill[this.iUsedSkillIndex].scope;
        }
    }

    public int SkillTargetType
    {
        get
        {
            if (this.iUsedSkillIndex == 0)
            {
                return 0;
            }

            return this.tiSkill[this.iUsedSkillIndex].target;
        }
    }

    public bool IsSkillTargetFront
    {
        get
        {
            if (this.iUsedSkillIndex == 0)
            {
                return false;
            }

            if (this.tiSkill[this.iUsedSkillIndex].position_type == 1)
            {
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// Reads the effect of the slot in use and returns 0 when that slot is empty.
    /// </summary>
    public int readySkillType
    {
        get
        {
            if (this.tiSkill[this.iUsedSkillIndex] != null)
            {
                return (int)this.tiSkill[this.iUsedSkillIndex].effect1_type;
            }

            return 0;
        }
    }

    /// <summary>
    /// Assumes the slot in use holds a skill; an empty slot has no index to read.
    /// </summary>
    public int readySkillIndex
    {
        get { return this.tiSkill[this.iUsedSkillIndex].index; }
    }

    public int SkillAttackType
    {
        get { return this._SkillAttackType; }

        set { this._SkillAttackType = value; }
    }

    /// <summary>
    /// Looks only at slots 1 and 2 and tests the first effect of each for either cleanse type.
    /// </summary>
    public bool IsCleansTypeSkill()
    {
        if (this.tiSkill[1] != null)
        {
            if ((eSkillEffectType)(int)this.tiSkill[1].effect1_type == eSkillEffectType.CLEANSE_ALL ||
                (eSkillEffectType)(int)this.tiSkill[1].effect1_type == eSkillEffectType.CLEANSE)
            {
                return true;
            }
        }

        if (this.tiSkill[2] != null)
        {
            if ((eSkillEffectType)(int)this.tiSkill[2].effect1_type == eSkillEffectType.CLEANSE_ALL ||
                (eSkillEffectType)(int)this.tiSkill[2].effect1_type == eSkillEffectType.CLEANSE)
            {
                return true;
            }
        }

        return false;
    }

    public bool IsHaveHealSkill()
    {
        if (this.tiSkill[1] != null)
        {
            if ((eSkillEffectType)(int)this.tiSkill[1].effect1_type == eSkillEffectType.HEAL ||
                (eSkillEffectType)(int)this.tiSkill[1].effect1_type == eSkillEffectType.HEAL_INSTANT)
            {
                return true;
            }
        }

        if (this.tiSkill[2] != null)
        {
            if ((eSkillEffectType)(int)this.tiSkill[2].effect1_type == eSkillEffectType.HEAL ||
                (eSkillEffectType)(int)this.tiSkill[2].effect1_type == eSkillEffectType.HEAL_INSTANT)
            {
                return true;
            }
        }

        return false;
    }

    public bool IsFirstSkillHeal()
    {
        if (this.tiSkill[1] != null)
        {
            if ((eSkillEffectType)(int)this.tiSkill[1].effect1_type == eSkillEffectType.HEAL ||
                (eSkillEffectType)(int)this.tiSkill[1].effect1_type == eSkillEffectType.HEAL_INSTANT)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// True only for a single-target skill whose range_type is 2.
    /// </summary>
    public bool IsSkillProjectile(int skillindex)
    {
        if (this.IsSkillScopeSingle(skillindex) && this.IsSkillRangeType(skillindex))
        {
            return true;
        }

        return false;
    }

    public bool IsSkillRangeType(int skillindex)
    {
        if (this.tiSkill[skillindex] != null && this.tiSkill[skillindex].range_type == 2)
        {
            return true;
        }

        return false;
    }

    public bool IsSkillScopeSingle(int skillindex)
    {
        if (this.tiSkill[skillindex] != null && (eSkillScopeType)(int)this.tiSkill[skillindex].scope == eSkillScopeType.Single)
        {
            return true;
        }

        return false;
    }

    public bool IsSkillSelf(int skillindex)
    {
        return this.tiSkill[skillindex] != null && this.tiSkill[skillindex].target == 3;
    }

    public bool IsOwnHPLessthan90per()
    {
        if (this.IsDamagedRate(90f))
        {
            return true;
        }

        return false;
    }

    public bool IsOwnHPLessthan80per()
    {
        if (this.IsDamagedRate(80f))
        {
            return true;
        }

        return false;
    }

    public bool IsVampireAttackAble()
    {
        if (this.IsDamagedRate(NewBattleManager.Instance.Terms_vampiric_attack_skill))
        {
            return true;
        }

        return false;
    }

    public bool IsHPLessthanTableForScope()
    {
        if (this.IsDamagedRate(P3Constant.TERMS_HP_RECOVERY_SKILL_SCOPE))
        {
            return true;
        }

        return false;
    }

    public bool IsBossHPLessthanTableForScope()
    {
        if (this.IsDamagedRate(P3Constant.TERMS_HP_RECOVERY_SKILL_BOSS_SCOPE))
        {
            return true;
        }

        return false;
    }

    public bool IsBossHPLessthanTable()
    {
        if (this.IsDamagedRate(P3Constant.TERMS_HP_RECOVERY_SKILL_BOSS))
        {
            return true;
        }

        return false;
    }

    public bool IsOwnHPLessthanTable()
    {
        if (this.IsDamagedRate(NewBattleManager.Instance.Terms_hp_recovery_skill))
        {
            return true;
        }

        return false;
    }

    public bool IsOwnHPLessthan70per()
    {
        if (this.IsDamagedRate(70f))
        {
            return true;
        }

        return false;
    }

    public bool IsSecondSkillHeal()
    {
        if (this.tiSkill[2] != null)
        {
            if ((eSkillEffectType)(int)this.tiSkill[2].effect1_type == eSkillEffectType.HEAL ||
                (eSkillEffectType)(int)this.tiSkill[2].effect1_type == eSkillEffectType.HEAL_INSTANT)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Slot 1 takes precedence over slot 2; -1 means neither slot has a heal.
    /// </summary>
    public int GetHealSkillIndex()
    {
        if (this.tiSkill[1] != null)
        {
            if ((eSkillEffectType)(int)this.tiSkill[1].effect1_type == eSkillEffectType.HEAL ||
                (eSkillEffectType)(int)this.tiSkill[1].effect1_type == eSkillEffectType.HEAL_INSTANT)
            {
                return 1;
            }
        }

        if (this.tiSkill[2] != null)
        {
            if ((eSkillEffectType)(int)this.tiSkill[2].effect1_type == eSkillEffectType.HEAL ||
                (eSkillEffectType)(int)this.tiSkill[2].effect1_type == eSkillEffectType.HEAL_INSTANT)
            {
                return 2;
            }
        }

        return -1;
    }

    /// <summary>
    /// Empties the effect list and returns every pooled visual. It skips the per-effect cleanup,
    /// such as the shield gauge and stat arrays, that the removal methods do.
    /// </summary>
    public void ReturnKeepAliveEffectToMemoryPool()
    {
        this.m_SkillList.Clear();
        for (int i = 0; i < this.m_listKeepAliveEffect.Count; i++)
        {
            MemoryPool.instance.DestroyObject(this.m_listKeepAliveEffect[i].goKeepAlive);
        }

        this.m_listKeepAliveEffect.Clear();
        this.m_listRemoveKeepAliveEffect.Clear();
    }

    public void ResetAutoSkillData()
    {
        this.AutoSkillData[1].ReservedState = sAutoSkillTimer.eReserveState.eNone;
        this.AutoSkillData[2].ReservedState = sAutoSkillTimer.eReserveState.eNone;
    }

    /// <summary>
    /// A skill can fire only if the manager allows skills for this unit, the slot holds a skill,
    /// the slot is in the None or Clicked state and its cooldown has reached 0.
    /// </summary>
    public bool IsSkillAvailable(int skilldataindex)
    {
        if (!NewSkillManager.Instance.IsSkillActionAvailable(this))
        {
            return false;
        }

        if (this.tiSkill[skilldataindex] != null)
        {
            if (this.AutoSkillData[skilldataindex].ReservedState != sAutoSkillTimer.eReserveState.eNone &&
                this.AutoSkillData[skilldataindex].ReservedState != sAutoSkillTimer.eReserveState.eClicked)
            {
                return false;
            }

            if (this.AutoSkillData[skilldataindex].fSkillCoolTime <= 0f)
            {
                return true;
            }

            return false;
        }

        return false;
    }

    /// <summary>
    /// Clip names containing battle, attack, skill or hit go through flip_1; all others go through
    /// flip1.
    /// </summary>
    public void Flip(string aniName, int count = 1)
    {
        if (aniName.Contains("battle") || aniName.Contains("attack") || aniName.Contains("skill") ||
            aniName.Contains("hit"))
        {
            this.flip_1(aniName, count);
        }
        else
        {
            this.flip1(aniName, count);
        }
    }

    /// <summary>
    /// When a flip1 clip exists and the body is mirrored (x scale -1), flip1 plays first and the
    /// clip is queued count times. Otherwise the clip plays once and is queued count - 1 more
    /// times. Example: count 3 without the flip plays three times; with it, the flip plays and then
    /// three clips.
    /// </summary>
    private void flip1(string aniName, int count)
    {
        if (this._Bone.AnimationClipExists("flip1") && this._BodyTransform.localScale.x == -1f)
        {
            this._Bone.Play("flip1");
            for (int i = 0; i < count; i++)
            {
                this._Bone.PlayQueued(aniName);
            }
        }
        else
        {
            this._Bone.Play(aniName);
            for (int i = 0; i < count - 1; i++)
            {
                this._Bone.PlayQueued(aniName);
            }
        }
    }

    /// <summary>
    /// Mirror of flip1: the flip-1 clip is used when the body has x scale 1.
    /// </summary>
    private void flip_1(string aniName, int count)
    {
        if (this._Bone.AnimationClipExists("flip-1") && this._BodyTransform.localScale.x == 1f)
        {
            this._Bone.Play("flip-1");
            for (int i = 0; i < count; i++)
            {
                this._Bone.PlayQueued(aniName);
            }
        }
        else
        {
            this._Bone.Play(aniName);
            for (int i = 0; i < count - 1; i++)
            {
                this._Bone.PlayQueued(aniName);
            }
        }
    }

    /// <summary>
    /// Tweens only the depth. Base z is -260; the front unit moves to -270, and others move by
    /// their slot index, so slot 3 goes to -263. The move takes 0.05 s after a 0.05 s delay, and x
    /// and y are the ones captured at call time.
    /// </summary>
    public void ToFrontPositionParty(bool isFront)
    {
        float num = -260f;
        if (isFront)
        {
            num -= 10f;
        }
        else
        {
            num += this.iBattleSlotIndex * -1;
        }

        Vector3 localPosition = base.gameObject.transform.localPosition;
        Vector3 localPosition2 = new Vector3(localPosition.x, localPosition.y, num);
        LeanTween.value(base.gameObject, delegate(Vector3 UpdateNewPos)
        {
            base.gameObject.transform.localPosition = UpdateNewPos;
        }, localPosition, localPosition2, 0.05f).setDelay(0.05f);
    }

    public void ToFrontPosition(bool isAttacker)
    {
        float num = -260f;
        if (isAttacker)
        {
            num -= 10f;
        }
        else
        {
            num += this.iBattleSlotIndex * -1;
        }

        Vector3 localPosition = base.gameObject.transform.localPosition;
        Vector3 localPosition2 = new Vector3(localPosition.x, localPosition.y, num);
        LeanTween.value(base.gameObject, delegate(Vector3 UpdateNewPos)
        {
            base.gameObject.transform.localPosition = UpdateNewPos;
        }, localPosition, localPosition2, 0.05f).setDelay(0.05f);
    }

    /// <summary>
    /// Instant depth change: -261 for front, -260 otherwise.
    /// </summary>
    public void ToFrontPositionParty_Old(bool isFront)
    {
        float num = -260f;
        if (isFront)
        {
            num -= 1f;
        }

        base.gameObject.transform.localPosition = new Vector3(base.gameObject.transform.localPosition.x,
            base.gameObject.transform.localPosition.y, num);
    }

    public void ToFrontPosition_Old(bool isAttacker)
    {
        float num = -260f;
        if (isAttacker)
        {
            num -= 1f;
        }

        base.gameObject.transform.localPosition = new Vector3(base.gameObject.transform.localPosition.x,
            base.gameObject.transform.localPosition.y, num);
    }

    /// <summary>
    /// Returns to the starting depth 0.15 s later.
    /// </summary>
    public void ToOriginPositionForDelay()
    {
        LeanTween.delayedCall(0.15f, new Action(this.ToOriginPosition));
    }

    /// <summary>
    /// Restores only z from the start point; x and y keep their current values.
    /// </summary>
    public void ToOriginPosition()
    {
        base.gameObject.transform.localPosition = new Vector3(base.gameObject.transform.localPosition.x,
            base.gameObject.transform.localPosition.y, this.StartPos.z);
    }

    public NewBattleAction BattleAction
    {
        get { return this._BattleAction; }
    }

    public int Grade
    {
        get { return (int)this.iGrade; }
    }

    public float HpBarPos
    {
        get { return this.HPBarPosOffset; }
    }

    public float NuckBackOffsetX
    {
        get { return this.NuckBackOffset; }
    }

    public bool IsSpecialAttackAble()
    {
        if (this.IsHaveSpecialAttackAni)
        {
            return true;
        }

        return false;
    }

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt GetCombatBaseStats(eCombatStatType StatType)
    {
        return this._P3Base.GetBaseCombatStat(StatType);
    }

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt GetTotalCombatStats(int iStatIndex)
    {
        return this._P3Base.GetCurrentTotalCombatStat((eCombatStatType)iStatIndex);
    }

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt GetTotalCombatStats(eCombatStatType StatType)
    {
        return this.GetTotalCombatStats((int)StatType);
    }

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt GetCombatStats(int iStatIndex)
    {
        return this._P3Base.arrTotalInstanceCombatStats[iStatIndex];
    }

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Stat_Equip_Attack
    {
        get { return this._P3Base.arrEquipStats[2]; }
    }

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Stat_Equip_AttackSpeed
    {
        get { return this._P3Base.arrEquipStats[4]; }
    }

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Stat_Equip_Critical
    {
        get { return this._P3Base.arrEquipStats[5]; }
    }

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Stat_Equip_Defense
    {
        get { return this._P3Base.arrEquipStats[3]; }
    }

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Stat_Equip_Evade
    {
        get { return this._P3Base.arrEquipStats[6]; }
    }

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Stat_Equip_HP
    {
        get { return this._P3Base.arrEquipStats[1]; }
    }

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Stat_Equip_Accuracy
    {
        get { return this._P3Base.arrEquipStats[7]; }
    }

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Stat_Attack
    {
        get { return this._P3Base.arrTotalInstanceCombatStats[2]; }
    }

    /// <summary>
    /// Clamped between the manager's limits. For example, a raw 900 with a maximum of 500 reads as
    /// 500.
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Stat_AttackSpeed
    {
        get
        {
            int num = (int)this._P3Base.arrTotalInstanceCombatStats[4];
            num = Mathf.Clamp(num, (int)NewBattleManager.Instance.Limited_min_attack_speed,
                (int)NewBattleManager.Instance.Limited_max_attack_speed);
            return num;
        }
    }

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Stat_Critical
    {
        get
        {
            int num = (int)this._P3Base.arrTotalInstanceCombatStats[5];
            num = Mathf.Clamp(num, (int)NewBattleManager.Instance.Limited_min_cri,
                (int)NewBattleManager.Instance.Limited_max_cri);
            return num;
        }
    }

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Stat_Defense
    {
        get { return this._P3Base.arrTotalInstanceCombatStats[3]; }
    }

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Stat_Evade
    {
        get
        {
            int num = (int)this._P3Base.arrTotalInstanceCombatStats[6];
            num = Mathf.Clamp(num, (int)NewBattleManager.Instance.Limited_min_evade,
                (int)NewBattleManager.Instance.Limited_max_evade);
            return num;
        }
    }

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Stat_HP
    {
        get { return this._P3Base.arrTotalInstanceCombatStats[1]; }
    }

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Stat_Accuracy
    {
        get { return this._P3Base.arrTotalInstanceCombatStats[7]; }
    }

    /// <summary>
    /// Each Buff_ value is the buff slot plus the debuff slot, and debuffs are stored negative.
    /// Example: +30 and -20 give 10.
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat Buff_HP
    {
        get { return this._P3Base.arrBuffStats[1] + this._P3Base.arrDeBuffStats[1]; }
    }

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat Buff_Attack
    {
        get { return this._P3Base.arrBuffStats[2] + this._P3Base.arrDeBuffStats[2]; }
    }

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat Buff_AttackSpeed
    {
        get { return this._P3Base.arrBuffStats[4] + this._P3Base.arrDeBuffStats[4]; }
    }

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat Buff_Critical
    {
        get { return this._P3Base.arrBuffStats[5] + this._P3Base.arrDeBuffStats[5]; }
    }

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat Buff_Defense
    {
        get { return this._P3Base.arrBuffStats[3] + this._P3Base.arrDeBuffStats[3]; }
    }

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat Buff_Evade
    {
        get { return this._P3Base.arrBuffStats[6] + this._P3Base.arrDeBuffStats[6]; }
    }

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat Buff_Accuracy
    {
        get { return this._P3Base.arrBuffStats[7] + this._P3Base.arrDeBuffStats[7]; }
    }

    /// <summary>
    /// The three chance lookups below also read the slot at iUsedSkillIndex.
    /// </summary>
    public eSkillEffectType GetSkillEffectType()
    {
        eSkillEffectType skillEffectType = this._P3Base.arrSkillDatas[this.iUsedSkillIndex].skillEffectType;
        return skillEffectType;
    }

    public eSkillEffectType GetChacneSkillEffectType()
    {
        eSkillEffectType skillEffectType = this._P3Base.arrSkillChanceDatas[this.iUsedSkillIndex].skillEffectType;
        return skillEffectType;
    }

    public eSkillScopeType GetChacneSkillScopeType()
    {
        eSkillScopeType skillScopeType = this._P3Base.arrSkillChanceDatas[this.iUsedSkillIndex].skillScopeType;
        return skillScopeType;
    }

    public eSkillTargetType GetChacneSkillTargetType()
    {
        eSkillTargetType skillTargetType = this._P3Base.arrSkillChanceDatas[this.iUsedSkillIndex].skillTargetType;
        return skillTargetType;
    }

    /// <summary>
    /// Grades 1 to 6 map to their own damage values; any other grade uses grade 1's value.
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt GetDamageGrade()
    {
        switch ((int)this.iGrade)
        {
            case 1:
                return NewBattleManager.Instance.DamageGrade1;
            case 2:
                return NewBattleManager.Instance.DamageGrade2;
            case 3:
                return NewBattleManager.Instance.DamageGrade3;
            case 4:
                return NewBattleManager.Instance.DamageGrade4;
            case 5:
                return NewBattleManager.Instance.DamageGrade5;
            case 6:
                return NewBattleManager.Instance.DamageGrade6;
            default:
                return NewBattleManager.Instance.DamageGrade1;
        }
    }

    /// <summary>
    /// The shield starts at half the maximum HP, so 800 gives 400, and its maximum and preview
    /// values are set to match.
    /// </summary>
    public void SetShieldHP()
    {
        this._ShieldHP = this._MaxHP * 0.5f;
        this._MaxShieldHP = this._ShieldHP;
        this._PreCalShieldHP = this._ShieldHP;
    }

    public bool m_EnableIdleEffect
    {
        get { return this._P3Base.m_EnableIdleEffect; }

        set { this._P3Base.m_EnableIdleEffect = value; }
    }

    /// <summary>
    /// Clears references and callbacks when the unit is destroyed. A shadow that ReturnShadowObj
    /// already handed back is null here and is not destroyed.
    /// </summary>
    private void OnDestroy()
    {
        if (this.speechballon != null)
        {
            UnityEngine.Object.Destroy(this.speechballon);
        }

        this.speechballon = null;
        this._Bone = null;
        this._P3Base = null;
        this._Animator = null;
        this._Transform = null;
        this.bbTarget = null;
        this.bbSkillChanceTarget = null;
        this.bbSkillTarget = null;
        this.bbTarget2 = null;
        this.m_SkillList.Clear();
        this.m_RemoveSkillList.Clear();
        this._SkillUnit = null;
        this.onUpdateUI_Hp = null;
        this.onUpdateUI_Element = null;
        this.onUpdateUI_Level = null;
        this.m_DamageActionItem.Clear();
        this.m_OtherActionItem.Clear();
        if (this.goShadow != null)
        {
            UnityEngine.Object.Destroy(this.goShadow);
            this.goShadow = null;
        }

        this.spriteShadow = null;
        this._Render = null;
    }

    /// <summary>
    /// Clears both resist flags for the next action.
    /// </summary>
    public void ResetResist()
    {
        this.IsNormalSkillResist = false;
        this.IsChanceSkillResist = false;
    }

    /// <summary>
    /// Front and back rings, found under the shadow on first use by createFormationEffect.
    /// </summary>
    public GameObject FormationFrontEffect;

    public GameObject FormationBackEffect;

    public bool IsFormatonReady;

    public bool IsClickedSkillBtn;

    public float OriginHitAniTime;

    public bool IsMissedTarget;

    public bool IsMissedTarget2;

    public bool AttackTriggerOn;

    public eActionGroup HitStateAction;

    public NewBattleBase boss_body;

    public bool IsFormationBackUpForSkill;

    public bool IsNormalAttack;

    public int iUsedSkillIndex;

    public int iUsedSkillChanceIndex;

    private int iSkillElementCount;

    public int iBattleOrderIndex;

    public int iBattleSlotIndex;

    private int _SkillAttackType;

    public eAttackType AttackType;

    public eWeaponType WeaponType;

    public ePlayerType PlayerType;

    public eUserType UserType;

    public eAniObjType AniObjType;

    /// <summary>
    /// Action point total: the turn-update methods add to it, the spend methods subtract from it,
    /// and resets set it to 0.
    /// </summary>
    protected float CurrentPoint;

    protected float AttackPosOffset;

    protected float SpecialAttackPosOffset_Move;

    protected float SpecialAttackPosOffset_Move_Near;

    protected float SpecialAttackPosOffset_Stand;

    protected float SpecialAttackPosOffset_MoveDropKick;

    protected float SpecialAttackPosOffset_MoveDropObject;

    protected float JumpOffset;

    protected float MissOffset;

    protected float HPBarPosOffset;

    public P3Base _P3Base;

    public BoneAnimation _Bone;

    public Animator _Animator;

    protected Transform _Transform;

    protected NewBattleBase bbTarget;

    protected NewBattleBase bbSkillChanceTarget;

    protected NewBattleBase bbSkillTarget;

    protected NewBattleBase bbTarget2;

    public NewBattleAction _BattleAction;

    public SkillUnit _SkillUnit;

    public int cursor_db_attack;

    public int cursor_cri;

    public int cursor_evd;

    public int cursor_cri_double;

    public int cursor_evd_double;

    public int cursor_skillchance;

    /// <summary>
    /// Bit flags built by SetDamageType with eDamageType values.
    /// </summary>
    private int DamageType;

    public bool IsSpecialAttack;

    public bool IsDamagedCri;

    public bool IsElementDamaged;

    public bool IsHaveSpecialAttackAni;

    public bool IsReadyAddStateBuff;

    public bool IsHaveTriggerAttPos;

    public int elementDamaged;

    public VoidDelegate onUpdateUI_Hp;

    public VoidDelegate onUpdateUI_Element;

    public VoidDelegate onUpdateUI_Level;

    public int NowTurnAttackCount;

    public int NowTurnMaxAttack;

    public eHitActiontype HitActionType;

    public GameObject goShadow;

    private global::SmoothMoves.Sprite spriteShadow;

    private SkinnedMeshRenderer _Render;

    private Transform _BodyTransform;

    public ObscuredInt ElementType =  0;

    public ObscuredInt ElementLevel =  1;

    public ObscuredFloat ElementStatRate =  1f;

    public ObscuredFloat FormationStatRateForATT =  0f;

    public ObscuredFloat FormationStatRateForDEF =  0f;

    public eActionGroup AttackStatetAction = eActionGroup.eNormalAction;

    protected ObscuredInt iGrade =  0;

    private ObscuredFloat _HP =  0f;

    
    private ObscuredFloat _MaxHP =  0f;

    public ObscuredFloat _ShieldHP =  0f;

    public ObscuredFloat _MaxShieldHP =  0f;

    public ObscuredFloat _PreCalShieldHP =  0f;

    /// <summary>
    /// Default of 100 until InitAttackPosOffset sets ±80 by side.
    /// </summary>
    public float NuckBackOffset =  100f;

    /// <summary>
    /// Shared working storage that each position getter overwrites and returns.
    /// </summary>
    private Vector3 _vecResultTarget =  Vector3.zero;

    protected Vector3 _Dir_Projectile_a;

    protected Vector3 _Dir_Projectile_b;

    protected Vector3 vecStartPoint =  Vector3.zero;

    protected Vector3 vecActionEndPoint =  Vector3.zero;

    protected Vector3 vecTarget =  Vector3.zero;

    protected Vector3 vecSkillTarget =  Vector3.zero;

    protected Vector3 vecTarget2 =  Vector3.zero;


    public List<SkillEffectTargetInfo> m_SkillList =  new List<SkillEffectTargetInfo>();

    private List<SkillEffectTargetInfo> m_RemoveSkillList =  new List<SkillEffectTargetInfo>();

    public List<SkillUnit> m_SkillUnitList =  new List<SkillUnit>();

    protected Transform _projectileTransform_a;

    protected Transform _projectileTransform_b;

    protected int TrailType;

    public bool IsMovingProjectile_a;

    public bool IsMovingProjectile_b;

    /// <summary>
    /// Follows hp after every set and is changed separately through PreCalcHp.
    /// </summary>
    private ObscuredFloat _preCalcHp =  0f;

    public ObscuredFloat preCalcDamage =  0f;

    public ObscuredFloat preCalcDamage2 =  0f;

    public ObscuredFloat preCalcDamageForIgnoreBoost =  0f;

    public ObscuredFloat preCalcDamageForIgnoreBoost2 =  0f;

    public DateTime LastNormalAttackTimeStamp =  System.DateTime.Now;

    public DateTime LastNormalAttackTimeStamp2 =  System.DateTime.Now;

    public ObscuredFloat NoDamageHit =  0f;

    private Material TrailMaterial;

    private BoxCollider collider;

    public NewSpeechBalloons speechballon;

    public GameObject goBodyBone;
    public GameObject goRootBone;
    public Transform transWeapon;

    /// <summary>
    /// Value that ResetSpecialAttackCheckCount copies into SpecialAttackCheckCount.
    /// </summary>
    private int SpecialAttackTriggerCount =  2;

    public int SpecialAttackCheckCount =  2;

    public bool bIsSkillBtnLock;

    public Color SkillBgColor;

    /// <summary>
    /// Three skill slots; the code reads slots 1 and 2, and index 0 stands for no skill in use.
    /// </summary>
    public P3TISkill[] tiSkill =  new P3TISkill[3];

    /// <summary>
    /// Cooldown and reserve state per slot; the slot methods use only indices 1 and 2.
    /// </summary>
    public sAutoSkillTimer[] AutoSkillData =  new sAutoSkillTimer[3];

    public List<sKeepAliveEffect> m_listKeepAliveEffect =  new List<sKeepAliveEffect>();

    public List<sKeepAliveEffect> m_listRemoveKeepAliveEffect =  new List<sKeepAliveEffect>();

    private bool _IsDeadReady;

    protected string strStateAniName =  string.Empty;

    public string strCurPlayingAni =  string.Empty;

    protected Vector3 _Moving_projectile_a =  Vector3.zero;

    protected Vector3 _Moving_projectile_b =  Vector3.zero;

    private Vector3 _Current_Projectile_a =  Vector3.zero;

    private Vector3 _Current_Projectile_b =  Vector3.zero;

    /// <summary>
    /// Flight time for both projectiles, also used as the trail time of added trails.
    /// </summary>
    private float _Duration_Projectile =  0.3f;

    private Vector3 _projectileScale_a =  Vector3.zero;

    private Vector3 _projectileScale_b =  Vector3.zero;

    private Vector3 _BattleScale = P3Defines.Game.BATTLE_CHARACTER_SCALE;

    /// <summary>
    /// Effect types in the priority order used by the GetOrderingSkillState methods and
    /// GetSkillStateOrderIndex.
    /// </summary>
    private int[] arrOrderSkillState =  new int[]
    {
            23,
            22,
            21,
            24
    };

    /// <summary>
    /// One immunity counter per effect type, indexed by the type's integer value.
    /// </summary>
    private int[] arrSkillImmun =  new int[43];

    public ArrayList arrTargetSn =  new ArrayList();

    public ArrayList arrChanceTargetSn =  new ArrayList();

    public ObscuredBool IsSkillChance =  false;

    public ObscuredBool IsSkillChanceItem =  false;

    public ObscuredBool IsSkillChanceAggro =  false;

    public ObscuredBool IsNormalSkillResist =  false;

    public ObscuredBool IsChanceSkillResist =  false;

    /// <summary>
    /// Result queues filled by AddSkillAction and emptied by MakeData.
    /// </summary>
    public List<sActionItem> m_DamageActionItem =  new List<sActionItem>();

    public List<sActionItem> m_OtherActionItem =  new List<sActionItem>();

    public List<sActionItem> m_EndActionItem =  new List<sActionItem>();

    public List<SkillEffectTargetInfo> m_SkillStealList =  new List<SkillEffectTargetInfo>();

    public List<eSkillEffectType> m_SkillLostList =  new List<eSkillEffectType>();

    /// <summary>
    /// True only when the most recent AddSkillAction call was a chance item; it makes the first
    /// replayed item start the chance effect.
    /// </summary>
    public bool IsMakeSkillChanceEffect;

    /// <summary>
    /// Set when a damage result arrives before any other result, so that MakeData replays damage
    /// first.
    /// </summary>
    public bool IsFirstDamageAction;

    /// <summary>
    /// Working storage that UsedSkillCoolTimeUpdate fills while counting down the cooldown effects.
    /// </summary>
    private sNewSkillData CoolTimeSkill =  default(sNewSkillData);

    private sNewSkillData skilldata =  default(sNewSkillData);

    /// <summary>
    /// eFront and eBack have the values 1 and 2, the same codes stored by FormationValue.
    /// </summary>
    public enum eFormationType
    {
        eNone,
        eFront,
        eBack,
        eMax
    }

    /// <summary>
    /// Bit values combined by SetDamageType; the normal case is 0.
    /// </summary>
    public enum eDamageType
    {
        eDamageNormal,
        eDamageMulti = 1,
        eDamageFirst = 2,
        eDamageEnd = 4
    }

    public delegate void VoidDelegate();
}
