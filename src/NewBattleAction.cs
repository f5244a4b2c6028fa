/*
 * Runs a queue of battle steps one at a time. Callers enqueue typed items through AddAction,
 * Update polls every frame, and Action dequeues the next item and carries it out in one large
 * switch over eBattleActionState. A step ends only when actionComplete runs: at once, after a
 * Unity Invoke delay, from a LeanTween or iTween completion callback, or at the end of a
 * coroutine. Until then isRunning blocks the next dequeue. Steps move and animate units, drive the
 * camera and screen fades, update HP and shield gauges and floating text, and apply buff and skill
 * data. In online battles they also report skill use and HP changes through BattleNetWork. Shared
 * state lives on NewBattleManager.Instance and on the units themselves, so the queued order of
 * steps is the order in which those changes happen.
 */
using UnityEngine;
using System.Text;
using System.Collections.Generic;
using System.Collections;
using dralelor;

/// <summary>
/// A MonoBehaviour, so Update can poll the queue each frame. Being one also lets Invoke,
/// StartCoroutine and the tween callbacks reach actionComplete on this same object, by delegate or
/// by method name.
/// </summary>
public class NewBattleAction : MonoBehaviour
{
    /// <summary>
    /// Pending steps in first-in, first-out order. AddAction appends and Action removes the head,
    /// so steps run in exactly the order they were added. ClearAction and DeathClearAction throw
    /// away whatever is still waiting without running any of it.
    /// </summary>
    private Queue<BattleActionItem> actionQueue = new Queue<BattleActionItem>();
    /// <summary>
    /// The item most recently dequeued by Action. It stays set after its step finishes and is
    /// replaced only by the next dequeue.
    /// </summary>
    private BattleActionItem item;
    /// <summary>
    /// True from the moment Action dequeues a step until actionComplete runs. ProcessQueue will not
    /// start another step while it is set, and that is what keeps timed steps in sequence. A step
    /// whose completion never arrives holds back every later item in the queue.
    /// </summary>
    private bool isRunning = false;
    /// <summary>
    /// The damage info read by SkillComboEffect and SkillHealComboEffect. SKILL_ACTION_EFFECT and
    /// the heal branch of HP_ACTION set it just before calling them.
    /// </summary>
    private ActionDamageInfo lastSkillAction;
    /// <summary>
    /// Type of the step being run. It is written on every dequeue, before the switch, and is public
    /// so other code can read which step is in progress. The PUZZLE_* group reads it to pick a
    /// skill table id.
    /// </summary>
    public eBattleActionState CurActionType;
    /// <summary>
    /// LeanTween id of the most recent tween a step started with LeanTween. actionComplete removes
    /// this value from listUniqueId. Because it is a single field, each new tween id overwrites the
    /// previous one.
    /// </summary>
    private int Id;
    /// <summary>
    /// Ids of tweens started by steps, public for outside readers. Cases that start a LeanTween
    /// with a completion callback add the returned id here, and actionComplete removes the current
    /// Id when the step finishes. List.Remove takes out only the first matching entry.
    /// </summary>
    public List<int> listUniqueId = new List<int>();

    private void Awake()
    {
    }

    /// <summary>
    /// Unity calls this once per frame, so at most one new step starts per frame. A step that
    /// completes immediately inside Action still leaves the next item for the following frame,
    /// which means even instant steps take a frame each.
    /// </summary>
    private void Update()
    {
        ProcessQueue();
    }

    private void ProcessQueue()
    {
        // A step is still waiting on its timer, tween or coroutine. Starting another now would let
        // two steps overlap and race over the same unit.
        if (isRunning) return;

        // Nothing is queued: the component stays idle until AddAction supplies an item. This check
        // also guards the Dequeue inside Action.
        if (actionQueueComplete()) return;

        Action();
    }

    /// <summary>
    /// Drops every pending step and unblocks the queue. An Invoke or tween callback already
    /// scheduled by the running step is not cancelled here. It still calls actionComplete when it
    /// fires, which clears isRunning again and removes the current Id from listUniqueId.
    /// </summary>
    public void ClearAction()
    {
        actionQueue.Clear();
        isRunning = false;
    }

    /// <summary>
    /// Body matches ClearAction: the queue is emptied and isRunning is cleared. Timers and tweens
    /// already scheduled are not touched.
    /// </summary>
    public void DeathClearAction()
    {
        actionQueue.Clear();
        isRunning = false;
    }

    /// <summary>
    /// True when no item is waiting. A step may still be running, because the running item was
    /// already removed from the queue when it started.
    /// </summary>
    public bool actionQueueComplete()
    {
        if (actionQueue.Count <= 0) return true;

        return false;
    }

    /// <summary>
    /// The single completion point for every step. It is reached directly from a case, through
    /// Invoke by method name, as a LeanTween or iTween callback, or at the end of SummonTest.
    /// Clearing isRunning lets the next Update dequeue the following item. Removing Id does nothing
    /// when that id is not in the list.
    /// </summary>
    private void actionComplete()
    {
        listUniqueId.Remove(Id);
        isRunning = false;
    }

    /// <summary>
    /// Wraps a step and its payload for later; nothing runs here. The payload's real type must
    /// match what the Action case for _ActionType casts it to, such as SingleAction,
    /// ActionTargetInfo, ActionDamageInfo or ActionSkillInfo. A mismatch throws when the step runs,
    /// not when it is added.
    /// </summary>
    public void AddAction(eBattleActionState _ActionType, object item)
    {
        // With the test flag set, both death steps are dropped silently. Units that reach zero HP
        // then never play their death and are never removed from the live lists by
        // DEAD_ACTION_COMPLETE.
        if (P3GlobalDatas.IsNoDeadForTest == true)
        {
            if (_ActionType == eBattleActionState.DEAD_ACTION ||
                _ActionType == eBattleActionState.DEAD_ACTION_COMPLETE)
            {
                return;
            }
        }
        // SetItem stores the type and payload that Action later reads back as ActionType and
        // itemObject.
        BattleActionItem action = new BattleActionItem();
        action.SetItem(_ActionType, item);

        actionQueue.Enqueue(action);
    }

    /// <summary>
    /// Dequeues one step and carries it out. Callers must check actionQueueComplete first, as
    /// ProcessQueue does, because Dequeue on an empty Queue throws InvalidOperationException.
    /// isRunning is set before the switch: a case that calls actionComplete at once ends cleanly,
    /// and a case that waits leaves the flag set until its timer or callback fires.
    /// </summary>
    public void Action()
    {
        isRunning = true;

        item = actionQueue.Dequeue();
        // Set before dispatch so the PUZZLE_* cases, and any outside reader, see the type of the
        // step in progress.
        CurActionType = (eBattleActionState)item.ActionType;

        switch ((eBattleActionState)item.ActionType)
        {
            // An assist unit enters. It keeps its current x and z and takes only the y of the
            // player position for its battle slot index. It bounces there over 0.8 seconds, and
            // the tween's completion ends the step.
            case eBattleActionState.ASSIST_PARTY_ENTER:
                {
                    ActionTargetInfo action = (ActionTargetInfo)item.itemObject;
                    Vector3 msVec = action.Attacker.transform.localPosition;
                    Vector3 pcVec = NewBattleManager.Instance.GetPlayerPos(action.Attacker.iBattleSlotIndex);
                    msVec.y = pcVec.y;

                    Id = LeanTween.move(action.Attacker.gameObject, msVec, 0.8f).setEase(LeanTweenType.easeOutBounce).setOnComplete(actionComplete).id;
                    listUniqueId.Add(Id);
                }
                break;
            // Slides the unit 1000 units right of where it stands, easing out over 0.8 seconds.
            // For example, local x 200 ends at 1200, with y and z unchanged. The step ends when
            // the tween completes.
            case eBattleActionState.MOVE_OUT_ACTION:
                {
                    SingleAction action = (SingleAction)item.itemObject;
                    NewBattleBase action_owner = action._BattleBase;
                    Vector3 moveOutVec = action_owner.transform.localPosition;

                    // A fixed offset on local x. It matches the one used by GIAINT_RETREAT_MOVE.
                    moveOutVec.x += 1000;

                    Id = LeanTween.moveLocal(action_owner.gameObject, moveOutVec, 0.8f).setEase(LeanTweenType.easeOutQuad).setOnComplete(actionComplete).id;

                    listUniqueId.Add(Id);
                }
                break;
            // Brings the attacker forward to its attack spot in 0.3 seconds with linear easing.
            // Character-type animation objects loop dash_01 when that clip exists. Other objects
            // loop the jump clip at 20 frames per second, cross-faded in over 0.2 seconds. The
            // attacker's tween ends the step.
            case eBattleActionState.MOVE_TO_TARGET_ACTION:
                {
                    ActionTargetInfo action = (ActionTargetInfo)item.itemObject;
                    float time = 0.3f;
                    if (action.Attacker.IsAniObjTypeChar())
                    {
                        if (action.Attacker._Bone.AnimationClipExists("dash_01") == true)
                        {
                            action.Attacker._Bone["dash_01"].wrapMode = WrapMode.Loop;
                            action.Attacker.Flip("dash_01");
                        }
                    }
                    else
                    {
                        action.Attacker._Bone["jump"].wrapMode = WrapMode.Loop;
                        action.Attacker._Bone["jump"].fps = 20.0f;
                        action.Attacker._Bone.CrossFade("jump", 0.2f);
                    }
                    Vector3 movePos = Vector3.zero;

                    // Enemy-side characters use vecNewAttPosForPvP and every other attacker uses
                    // vecNewAttPos. Both receive action.AttackCount, so the destination can depend
                    // on which strike of the turn this is.
                    if (action.Attacker.IsEnemy() && action.Attacker.IsTypeCharacter())
                    {
                        movePos = action.Attacker.vecNewAttPosForPvP(action.AttackCount);
                    }
                    else
                    {
                        movePos = action.Attacker.vecNewAttPos(action.AttackCount);
                    }
                    Id = LeanTween.moveLocal(action.Attacker.gameObject, movePos, time).setEase(LeanTweenType.linear).setOnComplete(actionComplete).id;

                    listUniqueId.Add(Id);

                    // A giant boss moves with the other enemies. Each enemy except the attacker is
                    // tweened over the same 0.3 seconds to the attacker's destination, shifted up
                    // by that enemy's own current local y.
                    if (action.Attacker.IsTypeMonster())
                    {
                        BattleMonster monster = (BattleMonster)action.Attacker;
                        if (monster.isGiantBoss)
                        {
                            NewBattleBase defender_ = null;
                            for (int i = 0; i < NewBattleManager.Instance.m_EnemyList.Count; i++)
                            {
                                defender_ = NewBattleManager.Instance.m_EnemyList[i];
                                if (action.Attacker == defender_)
                                {
                                    continue;
                                }
                                // Worked case: a destination of (100, -50, 0) and an enemy whose
                                // btTransForm sits at local y 30 give a target of (100, -20, 0).
                                // The group therefore keeps its vertical spacing while it moves.
                                float checkPosY = (defender_.btTransForm.localPosition.y);
                                Vector3 pos = new Vector3(movePos.x, movePos.y + checkPosY, movePos.z);
                                Id = LeanTween.moveLocal(defender_.gameObject, pos, time).setEase(LeanTweenType.linear).setOnComplete(actionComplete).id;
                            }
                        }
                    }
                }
                break;
            // Editor preview of the forward move. If move_01 exists nothing is played; otherwise
            // the jump clip loops at 20 frames per second when present. The attacker then moves in
            // 0.2 seconds.
            case global::eBattleActionState.MOVE_TO_TARGET_ACTION_For_Editor:
                {
                    ActionTargetInfo_ForEditor action = (ActionTargetInfo_ForEditor)item.itemObject;
                    float time = 0.2f;

                    if (action.boneAttacker.AnimationClipExists("move_01") == true)
                    {
                    }
                    else if (action.boneAttacker.AnimationClipExists("jump") == true)
                    {
                        action.boneAttacker["jump"].wrapMode = WrapMode.Loop;
                        action.boneAttacker["jump"].fps = 20.0f;
                        action.boneAttacker.CrossFade("jump", 0.2f);
                    }

                    // The attacker stops offset_x short of the defender on x and keeps its own
                    // start y and z. For example, defender x 300 and offset 80 give x 220.
                    Vector3 movePos = new Vector3(action.vecDefenderPos.x - action.offset_x, action.vecAttackerStartPos.y, action.vecAttackerStartPos.z);

                    Id = LeanTween.moveLocal(action.goAttacker, movePos, time).setEase(LeanTweenType.linear).setOnComplete(actionComplete).id;
                    listUniqueId.Add(Id);
                }
                break;
            // Moves the attacker to vecCenterTarget in 0.2 seconds. Only non-character animation
            // objects switch to the looping jump clip; character types keep whatever they are
            // playing. The tween ends the step.
            case eBattleActionState.MOVE_TO_CENTER_ACTION:
                {
                    ActionTargetInfo action = (ActionTargetInfo)item.itemObject;
                    float time = 0.2f;

                    if (action.Attacker.IsAniObjTypeChar())
                    {
                    }
                    else
                    {
                        action.Attacker._Bone["jump"].wrapMode = WrapMode.Loop;
                        action.Attacker._Bone["jump"].fps = 20.0f;
                        action.Attacker._Bone.CrossFade("jump", 0.2f);
                    }

                    Id = LeanTween.moveLocal(action.Attacker.gameObject, action.Attacker.vecCenterTarget, time).setEase(LeanTweenType.linear).setOnComplete(actionComplete).id;
                    listUniqueId.Add(Id);
                }
                break;
            // Ranged attackers step to vecRangeAttackPos_Stand in 0.1 seconds instead of walking
            // up to the target. Completion follows the tween.
            case eBattleActionState.DISTANT_TARGET_ACTION:
                {
                    ActionTargetInfo action = (ActionTargetInfo)item.itemObject;
                    float time = 0.1f;

                    Id = LeanTween.moveLocal(action.Attacker.gameObject, action.Attacker.vecRangeAttackPos_Stand, time).setEase(LeanTweenType.linear).setOnComplete(actionComplete).id;
                    listUniqueId.Add(Id);
                }
                break;
            // Return used after the attacker only stepped to a stand position. Characters flip to
            // battle_idle_01 and others play idle_01. The owner tweens back to StartPos in 0.3
            // seconds, and that tween ends the step.
            case eBattleActionState.MOVE_BACK_ACTION_For_Stand:
                {
                    SingleAction action = (SingleAction)item.itemObject;
                    NewBattleBase owner = action._BattleBase;
                    if (owner.IsAniObjTypeChar())
                    {
                        owner.Flip("battle_idle_01");
                    }
                    else
                    {
                        owner._Bone.Play("idle_01", PlayMode.StopAll);
                    }
                    float time = 0.3f;
                    Id = LeanTween.moveLocal(owner.gameObject, owner.StartPos, time).setEase(LeanTweenType.linear).setOnComplete(actionComplete).id;
                    listUniqueId.Add(Id);

                    // DAMAGED_ACTION and DAMAGE_CUTSCENE_ACTION set AlreadyUsedFadeScreen when a
                    // hit kills the last live enemy. Only while the flag is false are all live
                    // characters and enemies sent back through ToOriginPositionForDelay.
                    if (NewBattleManager.Instance.AlreadyUsedFadeScreen == false)
                    {
                        float delay = 0.2f;

                        for (int i = 0; i < NewBattleManager.Instance.m_CharsLiveList.Count; i++)
                        {
                            NewBattleBase battleBase = NewBattleManager.Instance.m_CharsLiveList[i];
                            battleBase.ToOriginPositionForDelay();
                        }
                        for (int i = 0; i < NewBattleManager.Instance.m_EnemyLiveList.Count; i++)
                        {
                            NewBattleBase battleBase = NewBattleManager.Instance.m_EnemyLiveList[i];
                            battleBase.ToOriginPositionForDelay();
                        }
                    }

                    // The flag is cleared on every return whichever branch ran, so the next
                    // exchange starts from the normal behaviour. Both projectile flags on the
                    // owner are reset as well.
                    NewBattleManager.Instance.AlreadyUsedFadeScreen = false;
                    owner.IsMovingProjectile_a = false;
                    owner.IsMovingProjectile_b = false;
                    break;
                }
            // Melee return. Characters loop back_01 when they have it, and others drop to idle_01
            // with every other clip stopped. The owner tweens to StartPos in 0.3 seconds, and that
            // tween ends the step.
            case eBattleActionState.MOVE_BACK_ACTION:
                {
                    SingleAction action = (SingleAction)item.itemObject;
                    NewBattleBase action_owner = action._BattleBase;
                    if (action_owner.IsAniObjTypeChar())
                    {
                        if (action_owner._Bone.AnimationClipExists("back_01") == true)
                        {
                            action_owner._Bone["back_01"].wrapMode = WrapMode.Loop;
                            action_owner.Flip("back_01");
                        }
                    }
                    else
                    {
                        action_owner._Bone.Play("idle_01", PlayMode.StopAll);
                    }

                    float time = 0.3f;
                    Id = LeanTween.moveLocal(action_owner.gameObject, action_owner.StartPos, time).setEase(LeanTweenType.linear).setOnComplete(actionComplete).id;
                    listUniqueId.Add(Id);
                    // A returning giant boss brings every other enemy back to its own StartPos
                    // over the same 0.3 seconds. This mirrors the group move in
                    // MOVE_TO_TARGET_ACTION.
                    if (action_owner.IsTypeMonster())
                    {
                        BattleMonster monster = (BattleMonster)action_owner;
                        if (monster.isGiantBoss)
                        {
                            NewBattleBase defender_ = null;
                            for (int i = 0; i < NewBattleManager.Instance.m_EnemyList.Count; i++)
                            {
                                defender_ = NewBattleManager.Instance.m_EnemyList[i];
                                if (action_owner == defender_)
                                {
                                    continue;
                                }
                                Id = LeanTween.moveLocal(defender_.gameObject, defender_.StartPos, time).setEase(LeanTweenType.linear).setOnComplete(actionComplete).id;
                            }
                        }
                    }
                    // Same rule as the stand return, but each live unit uses ToOriginPosition. The
                    // loops are skipped when the finishing hit already used the fade screen, and
                    // the flag is cleared afterwards either way.
                    if (NewBattleManager.Instance.AlreadyUsedFadeScreen == false)
                    {
                        for (int i = 0; i < NewBattleManager.Instance.m_CharsLiveList.Count; i++)
                        {
                            NewBattleBase battleBase = NewBattleManager.Instance.m_CharsLiveList[i];
                            battleBase.ToOriginPosition();
                        }
                        for (int i = 0; i < NewBattleManager.Instance.m_EnemyLiveList.Count; i++)
                        {
                            NewBattleBase battleBase = NewBattleManager.Instance.m_EnemyLiveList[i];
                            battleBase.ToOriginPosition();
                        }
                    }

                    NewBattleManager.Instance.AlreadyUsedFadeScreen = false;
                    action_owner.IsMovingProjectile_a = false;
                    action_owner.IsMovingProjectile_b = false;
                }
                break;
            // Editor return. It queues battle_idle_01, or idle_01 when that is the only idle clip,
            // to play after the current clip. The attacker is tweened to its recorded start in 0.1
            // seconds, and the tween callback ends the step.
            case eBattleActionState.MOVE_BACK_ACTION_For_Editor:
                {
                    ActionTargetInfo_ForEditor action = (ActionTargetInfo_ForEditor)item.itemObject;

                    if (action.boneAttacker.AnimationClipExists("battle_idle_01") == true)
                    {
                        action.boneAttacker.PlayQueued("battle_idle_01");
                    }
                    else if (action.boneAttacker.AnimationClipExists("idle_01") == true)
                    {
                        action.boneAttacker.PlayQueued("idle_01");
                    }

                    float time = 0.1f;
                    LeanTween.moveLocal(action.goAttacker, action.vecAttackerStartPos, time).setEase(LeanTweenType.linear).setOnComplete(actionComplete);
                    listUniqueId.Add(Id);
                }
                break;
            // The damaged unit flips to its idle animation and the step ends at once. No movement
            // is tweened here.
            case eBattleActionState.DAMAGED_MOVE_BACK_ACTION:
                {
                    SingleAction action = (SingleAction)item.itemObject;
                    NewBattleBase action_owner = action._BattleBase;
                    string idleAni = action_owner.GetAniName(AniType.eIdle);
                    action_owner.Flip(idleAni);
                    actionComplete();
                }
                break;
            // Editor variant: plays idle_01 on the defender and tweens it back to vecDefenderPos
            // in 0.2 seconds, then completes from the tween.
            case eBattleActionState.DAMAGED_MOVE_BACK_ACTION_For_Editor:
                {
                    ActionTargetInfo_ForEditor action = (ActionTargetInfo_ForEditor)item.itemObject;
                    action.boneDefender.Play("idle_01");

                    LeanTween.moveLocal(action.goDefender, action.vecDefenderPos, 0.2f).setEase(LeanTweenType.linear).setOnComplete(actionComplete);
                }
                break;
            // Decides what follows the first strike of a possible double attack. With AttackCount
            // below 2 nothing more happens. Otherwise the turn's attack count is recorded and the
            // outcome depends on who is dead: attacker, defender, or neither.
            case eBattleActionState.CHECK_TARGET_DEAD:
                {
                    ActionTargetInfo action = (ActionTargetInfo)item.itemObject;
                    action.Attacker.IsNormalAttack = true;
                    if (action.AttackCount >= 2)
                    {
                        action.Attacker.NowTurnAttackCount = action.AttackCount;

                        // RollBackAll on the server random manager runs whenever the follow-up
                        // strike will not happen. That covers three cases: the attacker died,
                        // every opponent is dead, or NewTargetAttack found no new target.
                        if (action.Attacker.hp <= 0)
                        {
                            P3GlobalDatas.cServerRandomMgr.RollBackAll();
                            // ClearAction is called on the attacker's BattleAction, which drops
                            // the attacker's remaining queued steps. actionComplete then ends this
                            // step on this component.
                            action.Attacker.BattleAction.ClearAction();
                            actionComplete();
                        }
                        else if (action.Defender.hp <= 0)
                        {
                            action.Attacker.BattleAction.ClearAction();
                            // When the whole opposing side is dead, the method returns after
                            // completing, so no retarget is attempted.
                            if (NewBattleManager.Instance.IsAllDead() == true)
                            {
                                P3GlobalDatas.cServerRandomMgr.RollBackAll();
                                actionComplete();
                                return;
                            }

                            // NewTargetAttack decides whether a fresh target exists for the
                            // follow-up. A true result leads to the double-attack speech for one
                            // second; false leads to a rollback.
                            if (NewBattleManager.Instance.NewTargetAttack(action.Attacker))
                            {
                                action.Attacker.Talk(Util.NSL("더블어택"), 1.0f, default(BattleSpeechMgr.skill_info));
                                actionComplete();
                            }
                            else
                            {
                                P3GlobalDatas.cServerRandomMgr.RollBackAll();
                                actionComplete();
                            }
                        }
                        else
                        {
                            action.Attacker.Talk(Util.NSL("더블어택"), 1.0f, default(BattleSpeechMgr.skill_info));
                            actionComplete();
                        }
                    }
                    else
                    {
                        actionComplete();
                    }
                }
                break;
            // Normal attack swing. Setting ShowBattleEffectFlag arms the screen effect for the
            // next damage step, which then clears it. The step lasts exactly the length of the
            // chosen clip.
            case eBattleActionState.ATTACK_ACTION:
                {
                    SingleAction action = (SingleAction)item.itemObject;
                    NewBattleBase owner = action._BattleBase;

                    NewBattleManager.Instance.ShowBattleEffectFlag = true;

                    // Attack speech is skipped on the second or later strike of a turn, that is
                    // when NowTurnAttackCount is 2 or more.
                    if (owner.NowTurnAttackCount < 2)
                    {
                        NewBattleManager.Instance.TalkMgr.Talk(owner, (eBattleActionState)item.ActionType, null);
                    }

                    // eAttack_2 is used when IsSpecialAttackAble is true, otherwise eAttack. The
                    // clip's length, read from _Bone, becomes the Invoke delay.
                    if (owner.IsSpecialAttackAble())
                    {
                        string aniname = owner.GetAniName(AniType.eAttack_2);
                        owner.Flip(aniname);
                        Invoke("actionComplete", owner._Bone[aniname].length);
                    }
                    else
                    {
                        string aniname = owner.GetAniName(AniType.eAttack);
                        owner.Flip(aniname);
                        Invoke("actionComplete", owner._Bone[aniname].length);
                    }
                }
                break;
            // Editor attack: plays the configured clip strAttackAni and waits for its length.
            case eBattleActionState.ATTACK_ACTION_For_Editor:
                {
                    ActionTargetInfo_ForEditor action = (ActionTargetInfo_ForEditor)item.itemObject;

                    string aniname = action.strAttackAni;
                    action.boneAttacker.Play(aniname);
                    Invoke("actionComplete", action.boneAttacker[aniname].length);
                }
                break;
            // Pulls skill participants toward the camera by setting their local z to -80 while
            // keeping x and y. For a player attacker, WarList is the player live list and MateList
            // the enemy list; for an enemy attacker the two swap. SKILLGROUP_LAYERCONTROL_END
            // undoes the change.
            case eBattleActionState.SKILLGROUP_LAYERCONTROL_BEGIN:
                {
                    ActionTargetInfo action = (ActionTargetInfo)item.itemObject;

                    List<NewBattleBase> WarList = null;
                    List<NewBattleBase> MateList = null;
                    if (action.Attacker.IsPlayer() == true)
                    {
                        WarList = NewBattleManager.Instance.m_CharsLiveList;
                        MateList = NewBattleManager.Instance.m_EnemyLiveList;
                    }
                    else
                    {
                        WarList = NewBattleManager.Instance.m_EnemyLiveList;
                        MateList = NewBattleManager.Instance.m_CharsLiveList;
                    }

                    // Ally skills lift units from WarList and enemy skills lift units from
                    // MateList. Scope All lifts the whole list; any other scope lifts only the
                    // defender. Other target types lift no one except the attacker.
                    if (action.Attacker.SkillTargetType == P3Defines.SkillTargetType.Ally)
                    {
                        if (action.Attacker.SkillScopeType == P3Defines.SkillScopeType.All)
                        {
                            foreach (NewBattleBase eachbase in WarList)
                            {
                                Vector3 orgPos = eachbase.transform.localPosition;
                                eachbase.transform.localPosition = new Vector3(orgPos.x, orgPos.y, -80.0f);
                            }
                        }
                        else
                        {
                            Vector3 orgPos = action.Defender.transform.localPosition;
                            action.Defender.transform.localPosition = new Vector3(orgPos.x, orgPos.y, -80.0f);
                        }
                    }
                    else if (action.Attacker.SkillTargetType == P3Defines.SkillTargetType.Enemy)
                    {
                        if (action.Attacker.SkillScopeType == P3Defines.SkillScopeType.All)
                        {
                            foreach (NewBattleBase eachbase in MateList)
                            {
                                Vector3 orgPos = eachbase.transform.localPosition;
                                eachbase.transform.localPosition = new Vector3(orgPos.x, orgPos.y, -80.0f);
                            }
                        }
                        else
                        {
                            Vector3 orgPos = action.Defender.transform.localPosition;
                            action.Defender.transform.localPosition = new Vector3(orgPos.x, orgPos.y, -80.0f);
                        }
                    }

                    Vector3 resetVec = action.Attacker.transform.localPosition;
                    // The attacker is always lifted, whatever the target type, and the step
                    // completes at once.
                    action.Attacker.transform.localPosition = new Vector3(resetVec.x, resetVec.y, -80.0f);
                    actionComplete();
                }
                break;
            // Restores every live unit on both sides to StartPos, which also undoes the z of -80
            // set by the BEGIN step. It completes at once.
            case eBattleActionState.SKILLGROUP_LAYERCONTROL_END:
                {
                    foreach (NewBattleBase eachbase in NewBattleManager.Instance.m_CharsLiveList)
                    {
                        eachbase.transform.localPosition = eachbase.StartPos;
                    }

                    foreach (NewBattleBase eachbase in NewBattleManager.Instance.m_EnemyLiveList)
                    {
                        eachbase.transform.localPosition = eachbase.StartPos;
                    }
                    actionComplete();
                }
                break;
            // Editor skill start: plays skill_start and waits for its length.
            case eBattleActionState.SKILLSTART_ACTION_FOR_EDITOR:
                {
                    ActionTargetInfo_ForEditor action = (ActionTargetInfo_ForEditor)item.itemObject;
                    string skillstart = "skill_start";
                    action.boneAttacker.Play(skillstart);
                    Invoke("actionComplete", action.boneAttacker[skillstart].length);
                }
                break;
            // Start of a skill cast. It records skill use, plays the start sound and cast speech,
            // and starts the global cooldown and auto-skill state for the caster's side. It then
            // plays skill_start, spends mana and, in online battles, sends the skill request with
            // its target lists. The step waits for the skill_start clip length.
            case eBattleActionState.SKILLSTART_ACTION:
                {
                    SingleAction action = (SingleAction)item.itemObject;
                    NewBattleBase owner = action._BattleBase;

                    // Only character-type units have a P3Character to record Result_UsedSkill on;
                    // monsters skip this.
                    if (owner.IsTypeCharacter() == true)
                    {
                        P3Character p3char = (P3Character)owner._P3Base;
                        p3char.Result_UsedSkill = true;
                    }

                    P3SoundPlayer.Instance.PlaySound(eP3SoundType.SkillStart01);

                    // The skill table row for the used slot gives three values: the skill index,
                    // an encrypted scope that Util.Decrypt turns back into eSkillScopeType, and a
                    // plain target type.
                    int skill_index = owner.tiSkill[owner.iUsedSkillIndex].index;
                    eSkillScopeType skill_scope_type = (eSkillScopeType)Util.Decrypt(owner.tiSkill[owner.iUsedSkillIndex].scope);
                    eSkillTargetType skill_target_type = (eSkillTargetType)owner.tiSkill[owner.iUsedSkillIndex].target;

                    // The speech info carries skill index, slot and speech type, so TalkMgr can
                    // pick the cast line for this skill.
                    BattleSpeechMgr.skill_info infoOne;
                    infoOne = new BattleSpeechMgr.skill_info();
                    infoOne.skill_index = skill_index;
                    infoOne.skill_slot_index = owner.iUsedSkillIndex;
                    infoOne.skill_speech_type = owner.tiSkill[owner.iUsedSkillIndex].speech_type;
                    NewBattleManager.Instance.TalkMgr.Talk(owner, (eBattleActionState)item.ActionType, infoOne);

                    // Chance targets are read from arrSkillChanceDatas only when IsSkillChance is
                    // true. Otherwise these defaults stay in place and the chance target list is
                    // not filled below.
                    eSkillScopeType skill_scope_type_Chance = eSkillScopeType.Single;
                    eSkillTargetType skill_target_type_Chance = eSkillTargetType._None;

                    if (owner.IsSkillChance == true)
                    {
                        skill_scope_type_Chance = owner._P3Base.arrSkillChanceDatas[owner.iUsedSkillIndex].skillScopeType;
                        skill_target_type_Chance = owner._P3Base.arrSkillChanceDatas[owner.iUsedSkillIndex].skillTargetType;
                    }

                    // Player cast: sets the global cooldown, refreshes the hero cooldown UI, marks
                    // the player skill action as ended and clears this character's reserved skill
                    // icon.
                    if (owner.IsPlayer() == true)
                    {
                        NewBattleManager.Instance.SetGlobalCooltime(owner);
                        NewBattleManager.Instance.uiBattleBottomMgr.SetGlobalCoolTimeForHero();
                        NewBattleManager.Instance.SetEndPlayerSkillAction();

                        //자신의 idx에 대한 예약 스킬을 없앤다.
                        NewBattleManager.Instance.uiBattleBottomMgr.SetClearUsedSkillIcon(owner.iBattleSlotIndex, owner.iUsedSkillIndex);

                        // The player auto-skill manager is put into GlobalCoolDelayTime, the same
                        // state DEAD_ACTION_COMPLETE uses after resetting a unit's auto skill.
                        NewBattleManager.Instance.PlayerAutoMgr.ChangeState(eNewAutoSkillState.GlobalCoolDelayTime);

                        // SetReservedSkillIcon(false) is called once for each other live
                        // character. With the caster alone on the field it is not called at all.
                        for (int idx = 0; idx < NewBattleManager.Instance.m_CharsLiveList.Count; idx++)
                        {
                            if (NewBattleManager.Instance.m_CharsLiveList[idx] != owner)
                            {
                                NewBattleManager.Instance.uiBattleBottomMgr.SetReservedSkillIcon(false);
                            }
                        }
                    }
                    else
                    {
                        // Enemy cast: the enemy side gets its own global cooldown, and its auto
                        // manager enters the same GlobalCoolDelayTime state.
                        NewBattleManager.Instance.SetEnemyGlobalCooltime(owner);
                        NewBattleManager.Instance.SetEndMonsterSkillAction();

                        NewBattleManager.Instance.EnemyAutoMgr.ChangeState(eNewAutoSkillState.GlobalCoolDelayTime);
                    }

                    float skill_delay_time = 0.0f;
                    // WrapMode.Once makes skill_start play a single time. Its length becomes the
                    // step's duration through skill_delay_time.
                    owner._Bone["skill_start"].wrapMode = WrapMode.Once;
                    owner.Flip("skill_start");

                    skill_delay_time = owner._Bone["skill_start"].length;

                    // Player casts also update the formation skill combo and, when the mana system
                    // is on, spend one SkillElementCount.
                    if (owner.IsPlayer())
                    {
                        NewBattleManager.Instance.UpdateSkillComboForFormation(owner.FormationValue);

                        if ((bool)P3GlobalDatas.UseManaSystem == true)
                        {
                            owner.SkillElementCount--;
                        }
                    }

                    // Target serial numbers are gathered only when battle packets are enabled and
                    // the connection is online. Otherwise the lists are not rebuilt and no request
                    // is sent.
                    if ((bool)P3GlobalDatas.IsSendBattlePacket == true)
                    {
                        if (BattleNetWork.Instance.IsConnectOnline() == true)
                        {
                            // Called before anything is added, so the lists are built for this
                            // cast.
                            owner.ResetArraySn();
                            // Single scope adds one serial: Self adds the caster's own, while Ally
                            // and Enemy add GetSkillTargetsn. All scope adds every live unit of
                            // one side: Ally means the caster's side, Enemy the opposite side. Any
                            // other combination adds nothing.
                            if (skill_scope_type == eSkillScopeType.Single)
                            {
                                if (skill_target_type == eSkillTargetType.Self)
                                {
                                    if (owner.IsPlayer())
                                    {
                                        owner.arrTargetSn.Add(owner.GetSN());
                                    }
                                    else
                                    {
                                        owner.arrTargetSn.Add((int)owner.GetSN());
                                    }
                                }
                                else if (skill_target_type == eSkillTargetType.Ally)
                                {
                                    if (owner.IsPlayer())
                                    {
                                        owner.arrTargetSn.Add(owner.GetSkillTargetsn());
                                    }
                                    else
                                    {
                                        owner.arrTargetSn.Add((int)owner.GetSkillTargetsn());
                                    }
                                }
                                else if (skill_target_type == eSkillTargetType.Enemy)
                                {
                                    if (owner.IsPlayer())
                                    {
                                        owner.arrTargetSn.Add((int)owner.GetSkillTargetsn());
                                    }
                                    else
                                    {
                                        owner.arrTargetSn.Add(owner.GetSkillTargetsn());
                                    }
                                }
                            }
                            else if (skill_scope_type == eSkillScopeType.All)
                            {
                                if (skill_target_type == eSkillTargetType.Ally)
                                {
                                    if (owner.IsPlayer())
                                    {
                                        foreach (NewBattleBase eachbase in NewBattleManager.Instance.m_CharsLiveList)
                                        {
                                            owner.arrTargetSn.Add(eachbase.GetSN());
                                        }
                                    }
                                    else if (owner.IsEnemy())
                                    {
                                        foreach (NewBattleBase eachbase in NewBattleManager.Instance.m_EnemyLiveList)
                                        {
                                            owner.arrTargetSn.Add((int)eachbase.GetSN());
                                        }
                                    }
                                }
                                else if (skill_target_type == eSkillTargetType.Enemy)
                                {
                                    if (owner.IsPlayer())
                                    {
                                        foreach (NewBattleBase eachbase in NewBattleManager.Instance.m_EnemyLiveList)
                                        {
                                            owner.arrTargetSn.Add((int)eachbase.GetSN());
                                        }
                                    }
                                    else if (owner.IsEnemy())
                                    {
                                        foreach (NewBattleBase eachbase in NewBattleManager.Instance.m_CharsLiveList)
                                        {
                                            owner.arrTargetSn.Add(eachbase.GetSN());
                                        }
                                    }
                                }
                            }

                            // The chance skill's targets are built into arrChanceTargetSn by the
                            // same rules, using the chance scope and chance target type read
                            // earlier.
                            if ((bool)owner.IsSkillChance == true)
                            {
                                if (skill_scope_type_Chance == eSkillScopeType.Single)
                                {
                                    if (skill_target_type_Chance == eSkillTargetType.Self)
                                    {
                                        if (owner.IsPlayer())
                                        {
                                            owner.arrChanceTargetSn.Add(owner.GetSN());
                                        }
                                        else
                                        {
                                            owner.arrChanceTargetSn.Add((int)owner.GetSN());
                                        }
                                    }
                                    else if (skill_target_type_Chance == eSkillTargetType.Ally)
                                    {
                                        if (owner.IsPlayer())
                                        {
                                            owner.arrChanceTargetSn.Add(owner.GetSkillTargetsn());
                                        }
                                        else
                                        {
                                            owner.arrChanceTargetSn.Add((int)owner.GetSkillTargetsn());
                                        }
                                    }
                                    else if (skill_target_type_Chance == eSkillTargetType.Enemy)
                                    {
                                        if (owner.IsPlayer())
                                        {
                                            owner.arrChanceTargetSn.Add((int)owner.GetSkillTargetsn());
                                        }
                                        else
                                        {
                                            owner.arrChanceTargetSn.Add(owner.GetSkillTargetsn());
                                        }
                                    }
                                }
                                else if (skill_scope_type_Chance == eSkillScopeType.All)
                                {
                                    if (skill_target_type_Chance == eSkillTargetType.Ally)
                                    {
                                        if (owner.IsPlayer())
                                        {
                                            foreach (NewBattleBase eachbase in NewBattleManager.Instance.m_CharsLiveList)
                                            {
                                                owner.arrChanceTargetSn.Add(eachbase.GetSN());
                                            }
                                        }
                                        else if (owner.IsEnemy())
                                        {
                                            foreach (NewBattleBase eachbase in NewBattleManager.Instance.m_EnemyLiveList)
                                            {
                                                owner.arrChanceTargetSn.Add((int)eachbase.GetSN());
                                            }
                                        }
                                    }
                                    else if (skill_target_type_Chance == eSkillTargetType.Enemy)
                                    {
                                        if (owner.IsPlayer())
                                        {
                                            foreach (NewBattleBase eachbase in NewBattleManager.Instance.m_EnemyLiveList)
                                            {
                                                owner.arrChanceTargetSn.Add((int)eachbase.GetSN());
                                            }
                                        }
                                        else if (owner.IsEnemy())
                                        {
                                            foreach (NewBattleBase eachbase in NewBattleManager.Instance.m_CharsLiveList)
                                            {
                                                owner.arrChanceTargetSn.Add(eachbase.GetSN());
                                            }
                                        }
                                    }
                                }
                            }

                            // ReqUseSkill receives two pairs of lists, and the main list and the
                            // chance list go into the same slot of their pairs. Player-side
                            // targets go in the first slot and enemy-side targets in the second. A
                            // player hitting enemies, or an enemy using a self or ally skill,
                            // fills the second slots; an enemy hitting players, or a player
                            // buffing, fills the first. The choice follows the main target type
                            // only, and unused slots get empty ArrayLists.
                            if (skill_target_type == eSkillTargetType.Enemy)
                            {
                                if (owner.IsEnemy())
                                {
                                    BattleNetWork.Instance.ReqUseSkill(owner.GetSN(), owner.IsEnemy(), skill_index, owner.arrTargetSn, new ArrayList(), owner.arrChanceTargetSn, new ArrayList());
                                }
                                else
                                {
                                    BattleNetWork.Instance.ReqUseSkill(owner.GetSN(), owner.IsEnemy(), skill_index, new ArrayList(), owner.arrTargetSn, new ArrayList(), owner.arrChanceTargetSn);
                                }
                            }
                            else
                            {
                                if (owner.IsEnemy())
                                {
                                    BattleNetWork.Instance.ReqUseSkill(owner.GetSN(), owner.IsEnemy(), skill_index, new ArrayList(), owner.arrTargetSn, new ArrayList(), owner.arrChanceTargetSn);
                                }
                                else
                                {
                                    BattleNetWork.Instance.ReqUseSkill(owner.GetSN(), owner.IsEnemy(), skill_index, owner.arrTargetSn, new ArrayList(), owner.arrChanceTargetSn, new ArrayList());
                                }
                            }
                        }
                    }

                    // The cast step lasts as long as skill_start. The skill animation itself is
                    // the separate SKILL_ACTION step.
                    Invoke("actionComplete", skill_delay_time);
                }
                break;
            // Editor skill: plays the configured clip and waits for its length.
            case eBattleActionState.SKILL_ACTION_FOR_EDITOR:
                {
                    ActionTargetInfo_ForEditor action = (ActionTargetInfo_ForEditor)item.itemObject;
                    string skillStr = action.strAttackAni;
                    action.boneAttacker.Play(skillStr);
                    Invoke("actionComplete", action.boneAttacker[skillStr].length);
                }
                break;
            // Plays the skill animation and waits for the clip length plus 0.2 seconds.
            case eBattleActionState.SKILL_ACTION:
                {
                    SingleAction action = (SingleAction)item.itemObject;
                    NewBattleBase owner = action._BattleBase;

                    // Arms the one-shot screen effect for the next damage step, as ATTACK_ACTION
                    // does.
                    NewBattleManager.Instance.ShowBattleEffectFlag = true;

                    string skillPlayAni = string.Empty;
                    // Slot 1 reads default_skill_ani and any other slot reads default_skill2_ani,
                    // from the character or monster table. A value above zero is formatted as
                    // skill_NN, so 3 gives skill_03 and 12 gives skill_12. Zero or less falls back
                    // to skill_02.
                    if (owner.iUsedSkillIndex == 1)
                    {
                        if (owner.IsTypeCharacter())
                        {
                            P3Character character = (P3Character)owner._P3Base;
                            if (character.tiCharacter.default_skill_ani > 0)
                            {
                                skillPlayAni = string.Format("skill_{0:D02}", character.tiCharacter.default_skill_ani);
                            }
                            else
                            {
                                skillPlayAni = "skill_02";
                            }
                        }
                        else
                        {
                            P3Monster monster = (P3Monster)owner._P3Base;
                            if (monster.tiMonster.default_skill_ani > 0)
                            {
                                skillPlayAni = string.Format("skill_{0:D02}", monster.tiMonster.default_skill_ani);
                            }
                            else
                            {
                                skillPlayAni = "skill_02";
                            }
                        }
                    }
                    else if (owner.IsTypeCharacter())
                    {
                        P3Character character = (P3Character)owner._P3Base;
                        if (character.tiCharacter.default_skill2_ani > 0)
                        {
                            skillPlayAni = string.Format("skill_{0:D02}", character.tiCharacter.default_skill2_ani);
                        }
                        else
                        {
                            skillPlayAni = "skill_02";
                        }
                    }
                    else
                    {
                        P3Monster monster = (P3Monster)owner._P3Base;
                        if (monster.tiMonster.default_skill2_ani > 0)
                        {
                            skillPlayAni = string.Format("skill_{0:D02}", monster.tiMonster.default_skill2_ani);
                        }
                        else
                        {
                            skillPlayAni = "skill_02";
                        }
                    }

                    // When a chance skill comes with the cast, the unit also speaks, for one
                    // second, the learn message stored for the chance effect type.
                    if (owner.IsSkillChance == true)
                    {
                        int SkillEffectType = (int)owner._P3Base.arrSkillChanceDatas[owner.iUsedSkillIndex].skillEffectType;
                        string SkillLearnMsg = P3TableMgr.Instance.GetSkillLearnMsg(SkillEffectType);
                        owner.Talk(SkillLearnMsg, 1.0f);
                    }

                    owner.Flip(skillPlayAni);

                    // The extra 0.2 seconds keeps the step open slightly past the end of the clip.
                    Invoke("actionComplete", owner._Bone[skillPlayAni].length + 0.2f);
                }
                break;
            // Shows the chance skill's name as a one-second speech line from the owner and
            // completes at once.
            case eBattleActionState.SKILL_CHANCE_TALK:
                {
                    SingleAction action = (SingleAction)item.itemObject;
                    NewBattleBase owner = action._BattleBase;

                    //대사
                    string strSkillChance = owner._P3Base.arrSkillChanceDatas[owner.iUsedSkillIndex].skillname;
                    owner.Talk(strSkillChance, 1.0f);
                    actionComplete();
                }
                break;
            // Applies the visual of a chance skill to its target. The payload is either
            // ActionDamageInfo, whose Defender is the target, or ActionSkillInfo, whose BattleBase
            // is the target. The effect and target type come from the attacker's chance data at
            // iUsedSkillChanceIndex.
            case eBattleActionState.SKILL_CHANCE_EFFECT_ACTION:
                {
                    NewBattleBase Attacker = null;
                    NewBattleBase Defender = null;
                    int chanceEffectid = 0;
                    int targetType = 0;
                    if (item.itemObject is ActionDamageInfo)
                    {
                        ActionDamageInfo info = (ActionDamageInfo)item.itemObject;
                        Attacker = info.Attacker;
                        Defender = info.Defender;
                    }
                    else if (item.itemObject is ActionSkillInfo)
                    {
                        ActionSkillInfo info = (ActionSkillInfo)item.itemObject;
                        Attacker = info.Attacker;
                        Defender = info.BattleBase;
                    }
                    // Precondition: the payload must be one of the two types above, because with
                    // any other type Attacker stays null here.
                    chanceEffectid = (int)Attacker._P3Base.arrSkillChanceDatas[Attacker.iUsedSkillChanceIndex].skillEffectType;
                    targetType = (int)Attacker._P3Base.arrSkillChanceDatas[Attacker.iUsedSkillChanceIndex].skillTargetType;

                    // No visual in three cases: the attacker is a monster, the defender resists
                    // chance skills, or the defender is IMMUNE and the effect is not a benefit.
                    // Each case completes the step and returns.
                    if (Attacker.IsTypeMonster() == true)
                    {
                        actionComplete();
                        return;
                    }
                    if ((bool)Defender.IsChanceSkillResist == true)
                    {
                        actionComplete();
                        return;
                    }
                    if (Defender.IshaveBuff(eSkillEffectType.IMMUNE) == true &&
                        NewSkillManager.Instance.IsBenefitSkill((eSkillEffectType)chanceEffectid) == false)
                    {
                        actionComplete();
                        return;
                    }

                    // The learn-effect table row names an instant invoke effect and a lasting
                    // continue effect, each with its own x and y offset. An empty name skips that
                    // effect. With no row at all nothing is shown, and the step still completes.
                    P3TISkillLearnEffect skilllearneffect = P3TableMgr.Instance.GetSkillLearnEffect(chanceEffectid);
                    if (skilllearneffect != null)
                    {
                        Transform addTempTransForm = null;
                        // GetRenderType maps the row's target string and the chance target type to
                        // where the effect is drawn. The three screen render types attach the
                        // effect to the matching global effect root instead of the defender's
                        // transform.
                        EffectRenderType addEffectRenderType = GetRenderType(skilllearneffect.target, targetType);
                        addTempTransForm = Defender.transform;
                        if (addEffectRenderType == EffectRenderType.AllyScreen)
                        {
                            addTempTransForm = NewBattleManager.Instance.GlobalEffectRoot_Hero.transform;
                        }
                        else if (addEffectRenderType == EffectRenderType.EnemyScreen)
                        {
                            addTempTransForm = NewBattleManager.Instance.GlobalEffectRoot_Enemy.transform;
                        }
                        else if (addEffectRenderType == EffectRenderType.CenterScreen)
                        {
                            addTempTransForm = NewBattleManager.Instance.GlobalEffectRoot_Center.transform;
                        }

                        // The invoke effect is added with duration 0, the row's offset and no
                        // keep-alive flag.
                        if (skilllearneffect.invoke_effect.Length > 0)
                        {
                            string addEffectStr = string.Format("{0}", skilllearneffect.invoke_effect);
                            Vector3 vOffset = new Vector3(skilllearneffect.invoke_effect_x, skilllearneffect.invoke_effect_y, 0);
                            P3EffectManager.Instance.AddEffect(addEffectStr, 0.0f, addTempTransForm,
                                                                vOffset, 0.0f,
                                                                addEffectRenderType,
                                                                (eSkillEffectType)skilllearneffect.effect_type,
                                                                false);
                        }
                        // The lasting effect is added only when the defender does not already
                        // carry a keep-alive effect of that type, so a repeat does not stack a
                        // second copy. It uses duration -1. The five listed types pass one extra
                        // true argument to AddEffect.
                        if (skilllearneffect.continue_effect.Length > 0)
                        {
                            if (Defender.IshaveKeepAliveEffect((eSkillEffectType)skilllearneffect.effect_type) == false)
                            {
                                string addEffectStr = string.Format("{0}", skilllearneffect.continue_effect);
                                Vector3 vOffset = new Vector3(skilllearneffect.continue_effect_x, skilllearneffect.continue_effect_y, 0);

                                eSkillEffectType effectType = (eSkillEffectType)skilllearneffect.effect_type;
                                if (effectType == eSkillEffectType.ATT_DOWN ||
                                    effectType == eSkillEffectType.DEF_DOWN ||
                                    effectType == eSkillEffectType.AGGRO ||
                                    effectType == eSkillEffectType.VAMPIRE ||
                                    effectType == eSkillEffectType.DAMAGE)
                                {
                                    P3EffectManager.Instance.AddEffect(addEffectStr, -1.0f, addTempTransForm,
                                                            vOffset, 0.0f,
                                                            addEffectRenderType,
                                                            (eSkillEffectType)skilllearneffect.effect_type,
                                                            true, true);
                                }
                                else
                                {
                                    P3EffectManager.Instance.AddEffect(addEffectStr, -1.0f, addTempTransForm,
                                                                vOffset, 0.0f,
                                                                addEffectRenderType,
                                                                (eSkillEffectType)skilllearneffect.effect_type,
                                                                true);
                                }
                            }
                        }
                    }

                    actionComplete();
                }
                break;
            // A pure wait: the queue stalls for action.Delay seconds and nothing else happens.
            case eBattleActionState.DELAY_ACTION:
                {
                    DelayAction action = (DelayAction)item.itemObject;
                    Invoke("actionComplete", action.Delay);
                }
                break;
            // Advances the owner's skill effect list through UpdateSkillEffectList, then completes
            // at once.
            case eBattleActionState.UPDATE_SKILL_TURNCOUNT:
                {
                    SingleAction action = (SingleAction)item.itemObject;
                    NewBattleBase owner = action._BattleBase;

                    owner.UpdateSkillEffectList();
                    actionComplete();
                }
                break;
            // Cleanup after a normal attack. It resets the special attack counter, zeroes the body
            // rotation for characters that have back_01, flips to idle and resets battle
            // positions. It then clears the miss flag for the strike just finished, counts the
            // attack and refreshes the damage boosting UI.
            case eBattleActionState.NORMAL_ACTION_COMPLETE:
                {
                    SingleAction action = (SingleAction)item.itemObject;
                    NewBattleBase owner = action._BattleBase;

                    owner.ResetSpecialAttackCheckCount();

                    if (owner.IsAniObjTypeChar() && owner._Bone.AnimationClipExists("back_01") == true)
                    {
                        owner.Body.localRotation = Quaternion.Euler(0, 0, 0);
                    }

                    string idleAni = owner.GetAniName(AniType.eIdle);
                    owner.Flip(idleAni);
                    NewBattleManager.Instance.InitPosition();

                    // The first strike of a turn uses IsMissedTarget and a later strike uses
                    // IsMissedTarget2. NowTurnAttackCount, recorded by CHECK_TARGET_DEAD, picks
                    // which flag to reset.
                    if (owner.NowTurnAttackCount < 2)
                    {
                        owner.IsMissedTarget = false;
                    }
                    else
                    {
                        owner.IsMissedTarget2 = false;
                    }
                    owner.IsNormalAttack = false;

                    // NormalAttCount grows by one for every completed normal attack.
                    NewBattleManager.Instance.NormalAttCount++;

                    if (NewBattleManager.Instance.uiBattleBottomMgr != null)
                    {
                        NewBattleManager.Instance.uiBattleBottomMgr.UpdateDamageBoosting();
                    }
                    actionComplete();
                }
                break;
            case eBattleActionState.NORMAL_ACTION_COMPLETE_For_Editor:
                {
                    actionComplete();
                }
                break;

            // Cleanup after a skill. It flips to idle and resets iUsedSkillIndex to 0, then clears
            // the miss and attack-trigger flags on every live unit. The step lingers 0.2 seconds.
            case eBattleActionState.SKILL_ACTION_COMPLETE:
                {
                    SingleAction action = (SingleAction)item.itemObject;
                    NewBattleBase owner = action._BattleBase;

                    string idleAni = owner.GetAniName(AniType.eIdle);
                    owner.Flip(idleAni);
                    owner.iUsedSkillIndex = 0;

                    for (int i = 0; i < NewBattleManager.Instance.m_CharsLiveList.Count; i++)
                    {
                        NewBattleBase battleBase = NewBattleManager.Instance.m_CharsLiveList[i];

                        // Comparing a Unity object with false uses its implicit bool conversion,
                        // which is false for null or destroyed objects. Those entries are skipped.
                        if (battleBase != false)
                        {
                            battleBase.IsMissedTarget = false;
                            battleBase.AttackTriggerOn = false;
                        }
                    }

                    for (int i = 0; i < NewBattleManager.Instance.m_EnemyLiveList.Count; i++)
                    {
                        NewBattleBase battleBase = NewBattleManager.Instance.m_EnemyLiveList[i];
                        if (battleBase != false)
                        {
                            battleBase.IsMissedTarget = false;
                            battleBase.AttackTriggerOn = false;
                        }
                    }

                    // In skill test mode the caster's side leaves skill mode.
                    if (P3GlobalDatas.bSkillTestMode == true)
                    {
                        if (owner.IsPlayer() == true)
                        {
                            NewBattleManager.Instance.IsPlayerSkillMode = false;
                        }
                        else
                        {
                            NewBattleManager.Instance.IsEnemySkillMode = false;
                        }
                    }

                    // Chance state and the skill unit list are cleared, and both the manager and
                    // the owner go back to eNormalAction.
                    owner.IsSkillChance = false;
                    owner.m_SkillUnitList.Clear();
                    NewBattleManager.Instance.CurrnetAction = eActionGroup.eNormalAction;
                    owner.AttackStatetAction = eActionGroup.eNormalAction;
                    Invoke("actionComplete", 0.2f);
                }
                break;
            // Puts every live assist unit away: its animation component is disabled and it is
            // placed at the assist position for its slot. Completes at once.
            case eBattleActionState.ASSIST_ACTION_COMPLETE:
                {
                    for (int i = 0; i < NewBattleManager.Instance.m_AssistLiveList.Count; i++)
                    {
                        NewBattleBase battleBase = NewBattleManager.Instance.m_AssistLiveList[i];
                        battleBase._Bone.enabled = false;
                        battleBase.transform.localPosition = NewBattleManager.Instance.GetAssistPos(battleBase.iBattleSlotIndex);
                    }

                    actionComplete();

                    break;
                }
            // A hit that shows tint, the weapon hit sound, an optional small camera shake, the hit
            // animation and damage text. Unlike the damaged steps it leaves ShowBattleEffectFlag
            // set.
            case eBattleActionState.NODAMAGE_HIT:
                {
                    ActionDamageInfo info = (ActionDamageInfo)item.itemObject;
                    NewBattleBase defender = info.Defender;
                    defender.ChangeHitColor();
                    P3SoundPlayer.Instance.PlaySound(Util.GetHitSoundType(info.Attacker.WeaponType));

                    if (NewBattleManager.Instance.ShowBattleEffectFlag == true)
                    {
                        NewBattleManager.Instance.ShowBattleEffect_CameraShakeSmall();
                    }

                    string defender_ani = defender.GetAniName(AniType.eHit);
                    // Setting the animation state time to 0.1 starts the hit clip 0.1 seconds in
                    // instead of at its first frame.
                    defender._Bone[defender_ani].time = 0.1f;
                    defender.Flip(defender_ani);

                    // The cast comes before Abs, so -45.7 becomes -45 and then 45. The fraction is
                    // dropped toward zero.
                    int damageint = Mathf.Abs((int)info.Damage.fDamage);
                    string damagef = string.Format("{0}", damageint.ToString());
                    ActionTextMgr.Instance.CreateActionText(eActionTextType.Damage, eActionType.ScrollUp, defender.IsDamagedCri, damagef, defender, false, NewBattleManager.Instance.SkillComboCount);

                    actionComplete();
                }
                break;
            case eBattleActionState.NODAMAGE_HIT_For_Editor:
                {
                    ActionTargetInfo_ForEditor action = (ActionTargetInfo_ForEditor)item.itemObject;
                    string hitAni = "hit_01";
                    action.boneDefender[hitAni].time = 0.1f;
                    action.boneDefender.Play(hitAni);

                    actionComplete();
                }
                break;
            // Same hit feedback as DAMAGED_ACTION, including speech and the one-shot screen
            // effect, but the defender is not switched to its hit animation.
            case eBattleActionState.DAMAGE_CUTSCENE_ACTION:
                {
                    ActionDamageInfo info = (ActionDamageInfo)item.itemObject;
                    NewBattleBase defender = info.Defender;
                    defender.ChangeHitColor();
                    NewBattleManager.Instance.TalkMgr.Talk(defender, (eBattleActionState)item.ActionType, null);
                    P3SoundPlayer.Instance.PlaySound(Util.GetHitSoundType(info.Attacker.WeaponType));

                    if (NewBattleManager.Instance.ShowBattleEffectFlag == true)
                    {
                        // The first match wins. A lethal hit while exactly one enemy is alive and
                        // the defender is not a player sets AlreadyUsedFadeScreen, and plays the
                        // concentrate effect unless screen effects are off. Otherwise a critical
                        // gets text, blink and shake, a skill hit gets a shake, and anything else
                        // a small shake. Every branch clears ShowBattleEffectFlag, so only the
                        // first hit after an attack or skill gets one.
                        if (defender.hp + info.Damage.fDamage <= 0 &&
                            NewBattleManager.Instance.m_EnemyLiveList.Count == 1 &&
                            defender.IsPlayer() == false)
                        {
                            NewBattleManager.Instance.AlreadyUsedFadeScreen = true;
                            if (SystemSettingMgr.bScreenEffectOff == false)
                            {
                                NewBattleManager.Instance.ShowBattleEffect_Concentrate(info.Attacker, info.Defender);
                            }
                            NewBattleManager.Instance.ShowBattleEffectFlag = false;
                        }
                        else if (defender.IsDamagedCri == true)
                        {
                            NewBattleManager.Instance.PlayCriticalText();
                            NewBattleManager.Instance.ShowBattleEffect_BlinkScreen();
                            NewBattleManager.Instance.ShowBattleEffect_CameraShake();
                            NewBattleManager.Instance.ShowBattleEffectFlag = false;
                        }
                        else if (info.Damage.iSkill_index > 0)
                        {
                            NewBattleManager.Instance.ShowBattleEffect_CameraShake();
                            NewBattleManager.Instance.ShowBattleEffectFlag = false;
                        }
                        else
                        {
                            NewBattleManager.Instance.ShowBattleEffect_CameraShakeSmall();
                            NewBattleManager.Instance.ShowBattleEffectFlag = false;
                        }
                    }
                    actionComplete();
                }
                break;
            // Hit reaction: tint, speech and weapon hit sound, the one-shot screen effect, then
            // the hit animation. Completes at once.
            case eBattleActionState.DAMAGED_ACTION:
                {
                    ActionDamageInfo info = (ActionDamageInfo)item.itemObject;
                    NewBattleBase defender = info.Defender;
                    defender.ChangeHitColor();
                    NewBattleManager.Instance.TalkMgr.Talk(defender, (eBattleActionState)item.ActionType, null);
                    P3SoundPlayer.Instance.PlaySound(Util.GetHitSoundType(info.Attacker.WeaponType));

                    if (NewBattleManager.Instance.ShowBattleEffectFlag == true)
                    {
                        // The lethal test adds the signed damage to hp. hp 30 with fDamage -40
                        // gives -10, which counts as lethal; hp 50 gives 10, which does not.
                        if (defender.hp + info.Damage.fDamage <= 0 &&
                            NewBattleManager.Instance.m_EnemyLiveList.Count == 1 &&
                            defender.IsPlayer() == false)
                        {
                            NewBattleManager.Instance.AlreadyUsedFadeScreen = true;
                            if (SystemSettingMgr.bScreenEffectOff == false)
                            {
                                NewBattleManager.Instance.ShowBattleEffect_Concentrate(info.Attacker, info.Defender);
                            }
                            NewBattleManager.Instance.ShowBattleEffectFlag = false;
                        }
                        else if (defender.IsDamagedCri == true)
                        {
                            NewBattleManager.Instance.PlayCriticalText();
                            NewBattleManager.Instance.ShowBattleEffect_BlinkScreen();
                            NewBattleManager.Instance.ShowBattleEffect_CameraShake();
                            NewBattleManager.Instance.ShowBattleEffectFlag = false;
                        }
                        else if (info.Damage.iSkill_index > 0)
                        {
                            NewBattleManager.Instance.ShowBattleEffect_CameraShake();
                            NewBattleManager.Instance.ShowBattleEffectFlag = false;
                        }
                        else
                        {
                            NewBattleManager.Instance.ShowBattleEffect_CameraShakeSmall();
                            NewBattleManager.Instance.ShowBattleEffectFlag = false;
                        }
                    }

                    string defender_ani = defender.GetAniName(AniType.eHit);
                    // The hit clip restarts at the unit's OriginHitAniTime, not at 0.1 as in
                    // NODAMAGE_HIT.
                    defender._Bone[defender_ani].time = defender.OriginHitAniTime;
                    defender.Flip(defender_ani);
                    actionComplete();
                }
                break;
            // Editor hit: plays hit_01 on the defender and completes at once.
            case eBattleActionState.DAMAGED_ACTION_For_Editor:
                {
                    ActionTargetInfo_ForEditor action = (ActionTargetInfo_ForEditor)item.itemObject;
                    string hitAni = "hit_01";
                    action.boneDefender.Play(hitAni);

                    actionComplete();
                }
                break;
            // Short knockback. It pushes the unit along x by a quarter of NuckBackOffsetX with an
            // easeOutBack iTween over 0.1 seconds; an offset of 80 moves it by 20. The step
            // completes at once, so the next step starts while the push is still animating.
            case eBattleActionState.SHORT_NUCKBACK_ACTION:
                {
                    SingleAction action = (SingleAction)item.itemObject;
                    NewBattleBase owner = action._BattleBase;

                    Vector3 defenderStartPos = owner.transform.localPosition;
                    Vector3 vecForBackPos = new Vector3(defenderStartPos.x + owner.NuckBackOffsetX / 4, defenderStartPos.y, defenderStartPos.z);

                    iTween.MoveTo(owner.gameObject, iTween.Hash("position", vecForBackPos, "time", 0.1f,
                                                                "easeType", "easeOutBack", "islocal", true));

                    actionComplete();
                }
                break;
            // The editor variants use fixed pushes of 20 and 80, the quarter and full amount for
            // an offset of 80.
            case eBattleActionState.SHORT_NUCKBACK_ACTION_For_Editor:
                {
                    ActionTargetInfo_ForEditor action = (ActionTargetInfo_ForEditor)item.itemObject;
                    Vector3 defenderStartPos = action.goDefender.transform.localPosition;
                    Vector3 vecForBackPos = new Vector3(defenderStartPos.x + 20f, defenderStartPos.y, defenderStartPos.z);

                    iTween.MoveTo(action.goDefender, iTween.Hash("position", vecForBackPos, "time", 0.1f,
                                                                "easeType", "easeOutBack", "islocal", true));

                    actionComplete();
                }
                break;
            // Full knockback by NuckBackOffsetX on x that also moves z to vecNuckBack.z. The step
            // completes without waiting for the 0.1 second tween.
            case eBattleActionState.NUCKBACK_ACTION:
                {
                    SingleAction action = (SingleAction)item.itemObject;
                    NewBattleBase owner = action._BattleBase;

                    Vector3 defenderStartPos = owner.transform.localPosition;
                    Vector3 vecForBackPos = new Vector3(defenderStartPos.x + owner.NuckBackOffsetX, defenderStartPos.y, owner.vecNuckBack.z);

                    iTween.MoveTo(owner.gameObject, iTween.Hash("position", vecForBackPos, "time", 0.1f,
                                                                "easeType", "easeOutBack", "islocal", true));

                    actionComplete();
                }
                break;
            case eBattleActionState.NUCKBACK_ACTION_For_Editor:
                {
                    ActionTargetInfo_ForEditor action = (ActionTargetInfo_ForEditor)item.itemObject;
                    Vector3 defenderStartPos = action.goDefender.transform.localPosition;
                    Vector3 vecForBackPos = new Vector3(defenderStartPos.x + 80f, defenderStartPos.y, defenderStartPos.z);

                    iTween.MoveTo(action.goDefender, iTween.Hash("position", vecForBackPos, "time", 0.1f,
                                                                "easeType", "easeOutBack", "islocal", true));

                    actionComplete();
                }
                break;
            // Completes at once with no visual.
            case eBattleActionState.DAMAGED_EFFECT_ACTION_NODELAY:
                actionComplete();
                break;
            // Waits for the length of the owner's hit clip without playing it.
            case eBattleActionState.SHAKE_ACTION:
                {
                    SingleAction action = (SingleAction)item.itemObject;
                    NewBattleBase owner = action._BattleBase;
                    string damaged_ani = owner.GetAniName(AniType.eHit);
                    Invoke("actionComplete", owner._Bone[damaged_ani].length);
                }
                break;
            case eBattleActionState.SHAKE_ACTION_For_Editor:
                {
                    ActionTargetInfo_ForEditor action = (ActionTargetInfo_ForEditor)item.itemObject;
                    string hitAni = "hit_01";
                    Invoke("actionComplete", action.boneDefender[hitAni].length);
                }
                break;
            // A fixed 0.2 second pause.
            case eBattleActionState.SHORT_SHAKE_ACTION:
                {
                    Invoke("actionComplete", 0.2f);
                }
                break;
            // End of a hit. A sleeping defender wakes because SLEEP is removed. In both branches
            // the state animation is recomputed from GetOrderingSkillState and played.
            case eBattleActionState.HIT_COMPLETE:
                {
                    ActionDamageInfo info = (ActionDamageInfo)item.itemObject;
                    NewBattleBase defender = info.Defender;

                    if (defender.IshaveBuff(eSkillEffectType.SLEEP))
                    {
                        defender.RemoveSkillEffetList(eSkillEffectType.SLEEP);
                        defender.SetStateAniName(defender.GetOrderingSkillState());
                        defender.Flip(defender.StateAniName);
                    }
                    else
                    {
                        defender.SetStateAniName(defender.GetOrderingSkillState());
                        defender.Flip(defender.StateAniName);
                    }

                    // An INVINCIBLE buff is removed once the shield HP has dropped to zero or
                    // below.
                    if (defender.IshaveBuff(eSkillEffectType.INVINCIBLE))
                    {
                        if (defender._ShieldHP <= 0)
                        {
                            defender.RemoveSkillEffetList(eSkillEffectType.INVINCIBLE);
                        }
                    }

                    actionComplete();
                }
                break;
            // Dodge: plays the miss sound and speech.
            case eBattleActionState.MISS_ACTION:
                {
                    SingleAction action = (SingleAction)item.itemObject;
                    NewBattleBase owner = action._BattleBase;

                    P3SoundPlayer.Instance.PlaySound(eP3SoundType.Miss);

                    NewBattleManager.Instance.TalkMgr.Talk(owner, (eBattleActionState)item.ActionType, null);

                    // Units under INVINCIBLE or IMMUNE stay put and complete at once. Others dart
                    // to vecMissPos in 0.03 seconds and complete on arrival.
                    if (owner.IshaveBuff(eSkillEffectType.INVINCIBLE) ||
                        owner.IshaveBuff(eSkillEffectType.IMMUNE))
                    {
                        actionComplete();
                    }
                    else
                    {
                        LeanTween.moveLocal(owner.gameObject, owner.vecMissPos, 0.03f).setEase(LeanTweenType.linear).setOnComplete(actionComplete);
                        listUniqueId.Add(Id);
                    }
                }
                break;
            // Death: sound, speech and a hidden shadow, then a wait.
            case eBattleActionState.DEAD_ACTION:
                {
                    P3SoundPlayer.Instance.PlaySound(eP3SoundType.Death01);

                    SingleAction action = (SingleAction)item.itemObject;
                    NewBattleBase owner = action._BattleBase;

                    NewBattleManager.Instance.TalkMgr.Talk(owner, (eBattleActionState)item.ActionType, null);
                    owner.SetShadowActive(false);

                    bool isGiantBoss = false;

                    if (owner.IsTypeMonster())
                    {
                        BattleMonster monster = (BattleMonster)owner;
                        if (monster.isGiantBoss)
                        {
                            isGiantBoss = true;
                        }
                    }
                    // Wait length: a giant boss that is the last live enemy plays the all-dead
                    // animation and waits 2 seconds. A giant boss with others still alive keeps
                    // the default 1 second. Any other unit waits whatever ShowBattleEffect_Death
                    // returns.
                    float delay = 1.0f;

                    if (isGiantBoss)
                    {
                        if (NewBattleManager.Instance.m_EnemyLiveList.Count == 1)
                        {
                            NewBattleManager.Instance.PlayGiantBossAllDeadAni();
                            delay = 2.0f;
                        }
                    }
                    else
                    {
                        delay = NewBattleManager.Instance.ShowBattleEffect_Death(owner);
                    }

                    Invoke("actionComplete", delay);
                }
                break;
            // Takes a dead unit out of the battle after DEAD_ACTION. It returns keep-alive effects
            // to the pool and records the death for characters. Pending auto skills are reset and
            // the side's auto manager goes to GlobalCoolDelayTime. The bone transform is reset and
            // hit colour restored, then a 1 second wait follows.
            case eBattleActionState.DEAD_ACTION_COMPLETE:
                {
                    SingleAction action = (SingleAction)item.itemObject;
                    NewBattleBase owner = action._BattleBase;
                    owner.ReturnKeepAliveEffectToMemoryPool();
                    if (owner.IsTypeCharacter())
                    {
                        P3Character charObj = (P3Character)owner._P3Base;
                        charObj.Result_BattleDeath = true;
                    }

                    if (owner.IsPlayer())
                    {
                        if (owner.IsAutoskillReservedState() ||
                            owner.IsAutoskillReadyState() ||
                            owner.IsAutoskillClickedState())
                        {
                            owner.ResetAutoSkillData();
                            NewBattleManager.Instance.PlayerAutoMgr.ChangeState(eNewAutoSkillState.GlobalCoolDelayTime);
                        }
                        NewBattleManager.Instance.uiBattleBottomMgr.SetClearReservedSkillIcon(owner.iBattleSlotIndex);

                        NewBattleManager.Instance.RemoveCharLiveList(owner);

                        owner._Bone.transform.localScale = Vector3.one;
                        owner._Bone.transform.localPosition = Vector3.zero;

                        owner.RestoreHitColor();
                        int index = owner.iBattleSlotIndex;

                        NewBattleManager.Instance.uiBattleHpMgr.SetActivePlayerGage(index, false);

                        // A dead character can no longer stay the selected skill caster.
                        if (NewBattleManager.Instance.NowSkillClickedChar == owner)
                        {
                            NewBattleManager.Instance.NowSkillClickedChar = null;
                        }
                    }
                    else
                    {
                        if (owner.IsAutoskillReservedState() ||
                            owner.IsAutoskillReadyState() ||
                            owner.IsAutoskillClickedState())
                        {
                            owner.ResetAutoSkillData();
                            NewBattleManager.Instance.EnemyAutoMgr.ChangeState(eNewAutoSkillState.GlobalCoolDelayTime);
                        }

                        // Monsters count toward kill quests by their monster type.
                        if (owner.IsTypeMonster() == true)
                        {
                            //퀘스트용 카운트
                            P3GlobalEventMgr.Instance.TryUpdateQuestProgress(eQuestReqType.KillMonster, (int)((BattleMonster)owner).iMonsterType, 0);
                        }

                        owner._Bone.transform.localScale = Vector3.one;
                        owner._Bone.transform.localPosition = Vector3.zero;

                        owner.RestoreHitColor();
                        int index = owner.iBattleSlotIndex;

                        // HP_ON parented this gauge under the unit. It is moved back to the shared
                        // monster HP root before being hidden and cleared, so it no longer follows
                        // the unit's object.
                        NewBattleManager.Instance.uiBattleHpMgr.EnemyGage[index].transform.parent =
                                    NewBattleManager.Instance.uiBattleHpMgr.goRootMonsterHP.transform;
                        NewBattleManager.Instance.uiBattleHpMgr.MonsterHpGage[index].transform.localScale = Vector3.one;
                        NewBattleManager.Instance.uiBattleHpMgr.SetActiveEnemyGage(index, false);
                        NewBattleManager.Instance.uiBattleHpMgr.DeathClear(index);

                        // PvP and giant boss battles remove the unit through
                        // RemoveMonstserLiveListForGiantBoss, other scenes through
                        // RemoveMonstserLiveList. Only the non-PvP paths return the shadow object,
                        // and a giant boss battle also refreshes attack speed while a giant boss
                        // remains.
                        if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.ePVP)
                        {
                            owner.ResetBattleData();
                            NewBattleManager.Instance.RemoveMonstserLiveListForGiantBoss(owner);
                        }
                        else if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eGiantBoss)
                        {
                            owner.ResetBattleData();
                            owner.ReturnShadowObj();
                            NewBattleManager.Instance.RemoveMonstserLiveListForGiantBoss(owner);
                            if (NewBattleManager.Instance._giantBossMgr.IsGiantBoss())
                            {
                                NewBattleManager.Instance.UpdateGiantBossAttackSpeed();
                            }
                        }
                        else
                        {
                            owner.ResetBattleData();
                            owner.ReturnShadowObj();
                            NewBattleManager.Instance.RemoveMonstserLiveList(owner);
                        }
                    }

                    Invoke("actionComplete", 1.0f);
                }
                break;
            // Shows miss text, or a shield absorption when shield damage is non-zero. The step
            // lasts 0.1 seconds.
            case eBattleActionState.MISS_MSG_ACTION:
                {
                    ActionDamageInfo info = (ActionDamageInfo)item.itemObject;
                    NewBattleBase defender = info.Defender;

                    if (System.Math.Abs(info.Damage.fShieldDamage) > 0)
                    {
                        // The shield fraction is read before and after adding fShieldDamage, each
                        // clamped to 0..1. Shield 50 of 100 hit by -30 goes from 0.5 to 0.2. The
                        // gauge animates only while INVINCIBLE is active, and the absolute shield
                        // damage is shown with an absorbed label.
                        float deltaShield = defender._ShieldHP / (float)defender._MaxShieldHP;
                        deltaShield = Mathf.Clamp(deltaShield, 0.0f, 1.0f);

                        defender._ShieldHP += info.Damage.fShieldDamage;
                        float checkShield = (float)defender._ShieldHP / (float)defender._MaxShieldHP;
                        checkShield = Mathf.Clamp(checkShield, 0.0f, 1.0f);

                        int index = defender.iBattleSlotIndex;
                        if (defender.IsPlayer())
                        {
                            if (defender.IshaveBuff(eSkillEffectType.INVINCIBLE))
                            {
                                NewBattleManager.Instance.uiBattleHpMgr.PlayerHpGage[index].SetShieldValue(deltaShield, checkShield);
                                NewBattleManager.Instance.uiBattleHpMgr.PlayerHpGage[index].ShieldHpGage();
                            }
                        }
                        else
                        {
                            if (defender.IshaveBuff(eSkillEffectType.INVINCIBLE))
                            {
                                NewBattleManager.Instance.uiBattleHpMgr.MonsterHpGage[index].SetShieldValue(deltaShield, checkShield);
                                NewBattleManager.Instance.uiBattleHpMgr.MonsterHpGage[index].ShieldHpGage();
                            }
                        }

                        int damageint = Mathf.Abs((int)info.Damage.fShieldDamage);
                        string damagef = damageint.ToString();
                        ActionTextMgr.Instance.CreateActionText(eActionTextType.Damage, eActionType.ScrollUp, defender.IsDamagedCri, damagef, defender, false, NewBattleManager.Instance.SkillComboCount);
                        string damageAbsorbed = Util.NSL("데미지흡수");
                        ActionTextMgr.Instance.CreateActionText(eActionTextType.Status, eActionType.ScrollUp, false, damageAbsorbed, defender, false, NewBattleManager.Instance.SkillComboCount);
                    }
                    else
                    {
                        ActionTextMgr.Instance.CreateActionText(eActionTextType.Miss, eActionType.ScrollUp, false, string.Empty, defender, false, NewBattleManager.Instance.SkillComboCount);
                    }
                    Invoke("actionComplete", 0.1f);
                }
                break;
            // Applies an HP change and shows it. Positive fDamage is healing; anything else is
            // damage, with zero meaning a dodge, resist, immune or shield-only hit. HP and gauges
            // change only when IsAttackFinished, while text and sound appear either way. The step
            // lasts 0.1 seconds.
            case eBattleActionState.HP_ACTION:
                {
                    ActionDamageInfo info = (ActionDamageInfo)item.itemObject;
                    NewBattleBase defender = info.Defender;
                    sDamage Damage = info.Damage;
                    float deltaDamage = (float)info.Damage.fDamage;

                    // Healing branch: heal speech with the amount as option, the gauge update, the
                    // label and the heal number.
                    if (deltaDamage > 0)
                    {
                        BattleSpeechMgr.skill_info infoOne;
                        infoOne = new BattleSpeechMgr.skill_info();
                        infoOne.option = deltaDamage;

                        NewBattleManager.Instance.TalkMgr.Talk(defender, (eBattleActionState)item.ActionType, infoOne);

                        // The gauge animates from the HP fraction before UpdateHp to the one
                        // after, each clamped to 0..1. hp 40 of Stat_HP 100 healed to 70 goes from
                        // 0.4 to 0.7.
                        if (info.Damage.IsAttackFinished == true)
                        {
                            float delta = (float)defender.hp / defender.Stat_HP;
                            delta = Mathf.Clamp(delta, 0.0f, 1.0f);

                            defender.UpdateHp(deltaDamage);

                            float check = (float)defender.hp / defender.Stat_HP;
                            check = Mathf.Clamp(check, 0.0f, 1.0f);

                            int index = defender.iBattleSlotIndex;
                            if (defender.IsPlayer())
                            {
                                NewBattleManager.Instance.uiBattleHpMgr.PlayerHpGage[index].SetHealColor();
                                NewBattleManager.Instance.uiBattleHpMgr.PlayerHpGage[index].start_per = delta;
                                NewBattleManager.Instance.uiBattleHpMgr.PlayerHpGage[index].end_per = check;
                                NewBattleManager.Instance.uiBattleHpMgr.PlayerHpGage[index].HpGageAni_2ForHeal();
                            }
                            else
                            {
                                NewBattleManager.Instance.uiBattleHpMgr.MonsterHpGage[index].SetHealColorForMonster();
                                NewBattleManager.Instance.uiBattleHpMgr.MonsterHpGage[index].start_per = delta;
                                NewBattleManager.Instance.uiBattleHpMgr.MonsterHpGage[index].end_per = check;
                                NewBattleManager.Instance.uiBattleHpMgr.MonsterHpGage[index].HpGageAni_2ForHeal();
                            }

                            // PvP and castle battles also refresh the PvP gauge for the defender's
                            // side.
                            if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.ePVP ||
                                P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eCastle)
                            {
                                NewBattleManager.Instance.m_uiPvpInfo.PVPHitGage(defender.IsPlayer());
                            }

                            // Healing an enemy in a giant boss battle refreshes the boss gauge and
                            // recomputes the combined HP through UpdateGiantBossHp. It also stores
                            // the unit's HP in the giant boss manager field for its slot: slots 1,
                            // 2 and 3 map to hp1_battle, hp2_battle and hp3_battle, and other
                            // slots store nothing.
                            if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eGiantBoss &&
                                defender.IsEnemy() && NewBattleManager.Instance._giantBossMgr.IsGiantBoss())
                            {
                                NewBattleManager.Instance.m_uiGiantBossHp.GiantBossHitGage();
                                UpdateGiantBossHp();

                                NewBattleManager.Instance.giantBossIcon.UpdateHP();

                                // 진행 중인 거대 보스 몹이 힐을 받았을 때 데이터 갱신.
                                if (defender.iBattleSlotIndex == 1)
                                {
                                    NewBattleManager.Instance._giantBossMgr.hp1_battle = (int)defender.hp;
                                }
                                else if (defender.iBattleSlotIndex == 2)
                                {
                                    NewBattleManager.Instance._giantBossMgr.hp2_battle = (int)defender.hp;
                                }
                                else if (defender.iBattleSlotIndex == 3)
                                {
                                    NewBattleManager.Instance._giantBossMgr.hp3_battle = (int)defender.hp;
                                }
                            }
                        }

                        if (info.Attacker != false)
                        {
                            if (info.Attacker.IsSpecialDoubleAttackChar() == true && deltaDamage < 0)
                            {
                                deltaDamage *= 0.5f;
                            }
                        }
                        else
                        {
                            Debug.Log("action.Attacker is null");
                        }

                        // The heal text is the absolute integer amount. The status label shown
                        // with it depends on the effect type: VAMPIRE and MANA_VAMPIRE share one
                        // label, HP_HEAL has another, and any other type shows an empty label.
                        int damageint = Mathf.Abs((int)deltaDamage);
                        string damagef = string.Format("{0}", damageint.ToString());

                        string healStr = string.Empty;
                        // The sound is chosen from the same effect type through
                        // Util.GetSkillSoundType.
                        if (Damage.iSkilleffecttype == (int)eSkillEffectType.VAMPIRE)
                        {
                            healStr = Util.NSL("흡혈");
                        }
                        else if (Damage.iSkilleffecttype == (int)eSkillEffectType.MANA_VAMPIRE)
                        {
                            healStr = Util.NSL("흡혈");
                        }
                        else if (Damage.iSkilleffecttype == (int)eSkillEffectType.HP_HEAL)
                        {
                            healStr = Util.NSL("지속회복");
                        }

                        P3SoundPlayer.Instance.PlaySound(Util.GetSkillSoundType((eSkillEffectType)Damage.iSkilleffecttype));

                        // lastSkillAction is set before SkillHealComboEffect because that method
                        // reads the field.
                        lastSkillAction = info;
                        SkillHealComboEffect();
                        ActionTextMgr.Instance.CreateActionText(eActionTextType.Status, eActionType.ScrollUp,
                                                                false, healStr, defender, false, NewBattleManager.Instance.SkillComboCount);

                        ActionTextMgr.Instance.CreateActionText(eActionTextType.Heal, eActionType.ScrollUp,
                                                                false, damagef, defender, false, NewBattleManager.Instance.SkillComboCount);
                    }
                    else
                    {
                        // Damage branch. It uses the same before and after gauge fractions as
                        // healing: hp 100 of 100 hit for -30 goes from 1.0 to 0.7. A dead defender
                        // uses HpGageAni instead of HpGageAni_2, as the note below explains.
                        if (info.Damage.IsAttackFinished == true)
                        {
                            float delta = (float)defender.hp / defender.Stat_HP;
                            delta = Mathf.Clamp(delta, 0.0f, 1.0f);

                            defender.UpdateHp(deltaDamage);

                            float check = (float)defender.hp / defender.Stat_HP;
                            check = Mathf.Clamp(check, 0.0f, 1.0f);

                            int index = defender.iBattleSlotIndex;
                            if (defender.IsPlayer())
                            {
                                NewBattleManager.Instance.uiBattleHpMgr.PlayerHpGage[index].SetHitColor();
                                NewBattleManager.Instance.uiBattleHpMgr.PlayerHpGage[index].start_per = delta;
                                NewBattleManager.Instance.uiBattleHpMgr.PlayerHpGage[index].end_per = check;
                                // 현재 체력이 hp == 0인 경우 애니메이션이 정상적으로 작동하지 않음.
                                if (defender.IsDead() == true)
                                {
                                    NewBattleManager.Instance.uiBattleHpMgr.PlayerHpGage[index].HpGageAni();
                                }
                                else
                                {
                                    NewBattleManager.Instance.uiBattleHpMgr.PlayerHpGage[index].HpGageAni_2();
                                }
                            }
                            else
                            {
                                NewBattleManager.Instance.uiBattleHpMgr.MonsterHpGage[index].SetHitColorForMonster();
                                NewBattleManager.Instance.uiBattleHpMgr.MonsterHpGage[index].start_per = delta;
                                NewBattleManager.Instance.uiBattleHpMgr.MonsterHpGage[index].end_per = check;
                                // 현재 체력이 hp == 0인 경우 애니메이션이 정상적으로 작동하지 않음.
                                if (defender.IsDead() == true)
                                {
                                    NewBattleManager.Instance.uiBattleHpMgr.MonsterHpGage[index].HpGageAni();
                                }
                                else
                                {
                                    NewBattleManager.Instance.uiBattleHpMgr.MonsterHpGage[index].HpGageAni_2();
                                }
                            }

                            if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.ePVP ||
                                P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eCastle)
                            {
                                NewBattleManager.Instance.m_uiPvpInfo.PVPHitGage(defender.IsPlayer());
                            }

                            // The giant boss gauge is refreshed on every hit. Combined HP is
                            // recomputed only while some enemy is alive, and the slot HP is stored
                            // as in the heal path.
                            if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eGiantBoss &&
                                defender.IsEnemy() && NewBattleManager.Instance._giantBossMgr.IsGiantBoss())
                            {
                                NewBattleManager.Instance.m_uiGiantBossHp.GiantBossHitGage();
                                // 데미지 연출이 끝나지 않았을 때 갱신될 경우(동시에 여러마리 잡을때) 최대 HP까지 회복되지 않도록.
                                if (!NewBattleManager.Instance.IsEnemyAllDead())
                                {
                                    UpdateGiantBossHp();
                                }
                                NewBattleManager.Instance.giantBossIcon.UpdateHP();

                                if (defender.iBattleSlotIndex == 1)
                                {
                                    NewBattleManager.Instance._giantBossMgr.hp1_battle = (int)defender.hp;
                                }
                                else if (defender.iBattleSlotIndex == 2)
                                {
                                    NewBattleManager.Instance._giantBossMgr.hp2_battle = (int)defender.hp;
                                }
                                else if (defender.iBattleSlotIndex == 3)
                                {
                                    NewBattleManager.Instance._giantBossMgr.hp3_battle = (int)defender.hp;
                                }
                            }
                        }

                        string messageStr = string.Empty;
                        // Zero damage. A shield hit shows the shield number as MISS_MSG_ACTION
                        // does. Then one label explains the zero, checked in order: INVINCIBLE,
                        // immune, resist, otherwise evade.
                        if (deltaDamage == 0)
                        {
                            if (System.Math.Abs(info.Damage.fShieldDamage) > 0)
                            {
                                float deltaShield = defender._ShieldHP / (float)defender._MaxShieldHP;
                                deltaShield = Mathf.Clamp(deltaShield, 0.0f, 1.0f);

                                defender._ShieldHP += info.Damage.fShieldDamage;
                                float checkShield = (float)defender._ShieldHP / (float)defender._MaxShieldHP;
                                checkShield = Mathf.Clamp(checkShield, 0.0f, 1.0f);

                                int index = defender.iBattleSlotIndex;
                                if (defender.IsPlayer())
                                {
                                    if (defender.IshaveBuff(eSkillEffectType.INVINCIBLE))
                                    {
                                        NewBattleManager.Instance.uiBattleHpMgr.PlayerHpGage[index].SetShieldValue(deltaShield, checkShield);
                                        NewBattleManager.Instance.uiBattleHpMgr.PlayerHpGage[index].ShieldHpGage();
                                    }
                                }
                                else
                                {
                                    if (defender.IshaveBuff(eSkillEffectType.INVINCIBLE))
                                    {
                                        NewBattleManager.Instance.uiBattleHpMgr.MonsterHpGage[index].SetShieldValue(deltaShield, checkShield);
                                        NewBattleManager.Instance.uiBattleHpMgr.MonsterHpGage[index].ShieldHpGage();
                                    }
                                }

                                int damageint = Mathf.Abs((int)info.Damage.fShieldDamage);

                                string damagef = damageint.ToString();
                                ActionTextMgr.Instance.CreateActionText(eActionTextType.Damage, eActionType.ScrollUp, defender.IsDamagedCri, damagef, defender, false, NewBattleManager.Instance.SkillComboCount);
                            }

                            // INVINCIBLE takes priority, so a shielded unit shows the absorbed
                            // label even when the immune or resist flag is also set.
                            if (defender.IshaveBuff(eSkillEffectType.INVINCIBLE))
                            {
                                messageStr = Util.NSL("데미지흡수");
                                ActionTextMgr.Instance.CreateActionText(eActionTextType.Status, eActionType.ScrollUp, false,
                                                                            messageStr, defender, false, NewBattleManager.Instance.SkillComboCount);
                            }
                            else if ((bool)info.Damage.bIs_Immun == true)
                            {
                                messageStr = Util.NSL("면역");
                                ActionTextMgr.Instance.CreateActionText(eActionTextType.Miss, eActionType.ScrollUp, false,
                                                                            messageStr, defender, false, NewBattleManager.Instance.SkillComboCount);
                            }
                            else if ((bool)info.Damage.bIs_Resist == true)
                            {
                                messageStr = Util.NSL("저항");
                                ActionTextMgr.Instance.CreateActionText(eActionTextType.Miss, eActionType.ScrollUp, false,
                                                                            messageStr, defender, false, NewBattleManager.Instance.SkillComboCount);
                            }
                            else
                            {
                                messageStr = Util.NSL("회피");
                                ActionTextMgr.Instance.CreateActionText(eActionTextType.Miss, eActionType.ScrollUp, false,
                                                                             messageStr, defender, false, NewBattleManager.Instance.SkillComboCount);
                            }
                        }
                        else
                        {
                            // The number shown is halved for a special double-attack attacker on a
                            // normal attack, where iSkill_index is 0. This only changes the text:
                            // UpdateHp above already used the full value.
                            if (info.Attacker != false)
                            {
                                if (info.Attacker.IsSpecialDoubleAttackChar() == true && info.Damage.iSkill_index == 0)
                                {
                                    deltaDamage *= 0.5f;
                                }
                            }
                            else
                            {
                                Debug.Log("action.Attacker is null");
                            }

                            // Worked case: -120 halved is -60, and the text shows 60.
                            int damageint = Mathf.Abs((int)deltaDamage);

                            messageStr = string.Format("{0}", (damageint).ToString());

                            // partyName is true when the attacker exists and the damage carries an
                            // effect type above 0. It is passed to both text calls.
                            bool partyName = false;
                            if (info.Attacker != false)
                            {
                                if (Damage.iSkilleffecttype > 0)
                                    partyName = true;
                            }
                            else
                            {
                                Debug.Log("action.Attacker is null");
                            }
                            ActionTextMgr.Instance.CreateActionText(eActionTextType.Damage, eActionType.ScrollUp, defender.IsDamagedCri, messageStr, defender, partyName, NewBattleManager.Instance.SkillComboCount);

                            // A status label naming the effect behind the damage is shown next to
                            // the number. Effect types not listed leave it empty.
                            string skillName_add = string.Empty;
                            if (Damage.iSkilleffecttype == (int)eSkillEffectType.THORNS)
                            {
                                skillName_add = Util.NSL("가시갑옷");
                            }
                            else if (Damage.iSkilleffecttype == (int)eSkillEffectType.REFLECT)
                            {
                                skillName_add = Util.NSL("반사");
                            }
                            else if (Damage.iSkilleffecttype == (int)eSkillEffectType.DAMAGE)
                            {
                                skillName_add = Util.NSL("지속데미지");
                            }
                            else if (Damage.iSkilleffecttype == (int)eSkillEffectType.DEF_DOWN)
                            {
                                skillName_add = Util.NSL("방어하락");
                            }
                            else if (Damage.iSkilleffecttype == (int)eSkillEffectType.STUN)
                            {
                                skillName_add = Util.NSL("기절");
                            }
                            else if (Damage.iSkilleffecttype == (int)eSkillEffectType.ATT_DOWN)
                            {
                                skillName_add = Util.NSL("공격하락");
                            }
                            else if (Damage.iSkilleffecttype == (int)eSkillEffectType.SPEED_DOWN)
                            {
                                skillName_add = Util.NSL("속도하락");
                            }
                            else if (Damage.iSkilleffecttype == (int)eSkillEffectType.COOLTIME_SLOW)
                            {
                                skillName_add = Util.NSL("스킬감속");
                            }
                            else if (Damage.iSkilleffecttype == (int)eSkillEffectType.FREEZE)
                            {
                                skillName_add = Util.NSL("빙결");
                            }
                            else if (Damage.iSkilleffecttype == (int)eSkillEffectType.BLIND)
                            {
                                skillName_add = Util.NSL("실명");
                            }
                            else if (Damage.iSkilleffecttype == (int)eSkillEffectType.SLEEP)
                            {
                                skillName_add = Util.NSL("재우기");
                            }
                            else if (Damage.iSkilleffecttype == (int)eSkillEffectType.SILENCE)
                            {
                                skillName_add = Util.NSL("침묵");
                            }
                            else if (Damage.iSkilleffecttype == (int)eSkillEffectType.CONCENTRATION)
                            {
                                skillName_add = Util.NSL("집중");
                            }
                            else if (Damage.iSkilleffecttype == (int)eSkillEffectType.POSITION_CHANGE)
                            {
                                skillName_add = Util.NSL("포지션변경");
                            }
                            else if (Damage.iSkilleffecttype == (int)eSkillEffectType.HIDE)
                            {
                                skillName_add = Util.NSL("은신");
                            }
                            else if (Damage.iSkilleffecttype == (int)eSkillEffectType.IMMUNE)
                            {
                                skillName_add = Util.NSL("면역");
                            }
                            ActionTextMgr.Instance.CreateActionText(eActionTextType.Status, eActionType.ScrollUp, defender.IsDamagedCri,
                                                                    skillName_add, defender, partyName, NewBattleManager.Instance.SkillComboCount);
                        }
                    }

                    // Only finished, non-assist hits are reported, and only when online with
                    // battle packets enabled. BattlePacket then picks the packet format by scene
                    // type.
                    if (BattleNetWork.Instance.IsConnectOnline() == true)
                    {
                        if (info.AttType != ActionDamageInfo.AttackerType.Assister)
                        {
                            if (info.Damage.IsAttackFinished == true && (bool)P3GlobalDatas.IsSendBattlePacket == true)
                            {
                                BattlePacket(info);
                            }
                        }
                        else
                        {
                            Debug.Log("It is Assist Damage~~~~~~~!!@!@!@!@!@!@!@!@!@!:" + Damage.fDamage);
                        }
                    }

                    // In super boss and giant boss battles, damage to the enemy in slot 1 goes
                    // into the current boss's totals and its HP is copied. iTotalDamage receives
                    // the signed value, so a hit of -50 changes it by -50 and a heal of 20 by +20.
                    if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eSuperBoss ||
                        P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eGiantBoss)
                    {
                        if (defender.iBattleSlotIndex == 1 && defender.IsEnemy())
                        {
                            P3SuperBoss superBoss = P3GameMgr.Instance.currSuperBoss;
                            superBoss.iTotalDamage += (int)Damage.fDamage;
                            P3GameMgr.Instance.currSuperBoss.iHP = (int)defender.hp;
                        }
                    }
                    // info.Attacker is checked here the same way as above.
                    if (info.Attacker != false)
                    {
                        // The attacker's NoDamageHit returns to 0 after every HP step it caused.
                        info.Attacker.NoDamageHit = 0f;
                    }
                    Invoke("actionComplete", 0.1f);
                    break;
                }
            case eBattleActionState.HP_ACTION_COMPLETE:
                actionComplete();
                break;
            // Shows the skill's name and description in the bottom UI. Characters take the name
            // from their P3Character and the description from aSkill; monsters take both from
            // tiSkill.
            case eBattleActionState.SKILL_NAME_MESSAGE:
                {
                    SingleAction action = (SingleAction)item.itemObject;
                    NewBattleBase owner = action._BattleBase;

                    string strSkillName = string.Empty;
                    if (owner.IsTypeCharacter())
                    {
                        P3Character p3Char = (P3Character)owner._P3Base;
                        strSkillName = p3Char.GetSkillName(owner.iUsedSkillIndex, false);
                    }
                    else
                    {
                        strSkillName = owner.tiSkill[owner.iUsedSkillIndex].NSL_name();
                    }

                    // With a chance skill, the name becomes the two names joined by a plus, for
                    // example A + B, built in a StringBuilder from P3String.
                    if (owner.IsSkillChance == true)
                    {
                        StringBuilder s_strSkillName = P3String.GetStringBuilder();
                        s_strSkillName.Append(strSkillName);
                        s_strSkillName.Append(" + ");
                        s_strSkillName.Append(owner._P3Base.arrSkillChanceDatas[owner.iUsedSkillIndex].skillname);
                        strSkillName = s_strSkillName.ToString();
                    }
                    if (owner.IsTypeCharacter() == true)
                    {
                        P3Character chaObj = (P3Character)owner._P3Base;
                        P3GlobalBattleDatas.UIBattleBottomMgr.UpdateSkillInfo(strSkillName, chaObj.aSkill[owner.iUsedSkillIndex].GetComment());
                    }
                    else
                    {
                        P3GlobalBattleDatas.UIBattleBottomMgr.UpdateSkillInfo(strSkillName, owner.tiSkill[owner.iUsedSkillIndex].NSL_comment());
                    }
                    actionComplete();

                    break;
                }

            case eBattleActionState.SKILL_VISUAL_FADE_IN:
                break;
            case eBattleActionState.SKILL_VISUAL_FADE_OUT:
                break;
            // Stores the damage info as lastSkillAction for SkillComboEffect and completes. Both
            // branches do the same thing whatever the WeaponType.
            case eBattleActionState.SKILL_ACTION_EFFECT:
                {
                    ActionDamageInfo action = (ActionDamageInfo)item.itemObject;
                    if (action.WeaponType >= 0)
                    {
                        lastSkillAction = action;
                        SkillComboEffect();
                        actionComplete();
                    }
                    else
                    {
                        lastSkillAction = action;
                        SkillComboEffect();
                        actionComplete();
                    }
                }
                break;
            case eBattleActionState.SKILL_ACTION_EFFECT_COMPLETE:
                {
                    actionComplete();
                }
                break;
            case eBattleActionState.SKILL_EFFECT_BUFF:
                {
                    break;
                }
            case eBattleActionState.SKILL_EFFECT_BUFF_COMPLETE:
                break;
            // Removes buffs for cleanse and nullify skills. CLEANS shows its label, calls
            // ClearBuffEffect(false) and sets the state animation back to the one for _None.
            // NULLIFY shows its label and calls ClearBuffEffect(true). Other effect types reach
            // only the unlock check.
            case eBattleActionState.CLEAR_SKILL_DATA:
                {
                    ActionSkillInfo info = (ActionSkillInfo)item.itemObject;
                    NewBattleBase owner = info.BattleBase;

                    if (info.SkillInfo.skillEffectType == eSkillEffectType.CLEANS)
                    {
                        string skillAddName = Util.NSL("정화");
                        ActionTextMgr.Instance.CreateActionText(eActionTextType.Status, eActionType.ScrollUp,
                                                                false, skillAddName, owner, false, NewBattleManager.Instance.SkillComboCount);
                        owner.ClearBuffEffect(false);
                        owner.SetStateAniName(eSkillEffectType._None);
                        owner._Bone.Play(owner.StateAniName);
                    }
                    if (info.SkillInfo.skillEffectType == eSkillEffectType.NULLIFY)
                    {
                        string skillAddName = Util.NSL("무효화");
                        ActionTextMgr.Instance.CreateActionText(eActionTextType.Status, eActionType.ScrollUp,
                                                                false, skillAddName, owner, false, NewBattleManager.Instance.SkillComboCount);
                        owner.ClearBuffEffect(true);
                    }

                    // A player whose skill button was locked gets it back once NewSkillManager
                    // reports skill actions available for the owner.
                    if (owner.IsPlayer() == true &&
                        NewSkillManager.Instance.IsSkillActionAvailable(owner) && owner.bIsSkillBtnLock == true)
                    {
                        P3GlobalBattleDatas.UIBattleBottomMgr.aScriptUIBattleHeroMgr[owner.iBattleSlotIndex].ClearSileceMode();
                        owner.bIsSkillBtnLock = false;
                    }
                    actionComplete();
                    break;
                }
            // Five puzzle-triggered buffs share one body. The skill table row is turned into skill
            // data, shown with its learn effects and added to the owner. Gauges, buff icons, the
            // state animation and the player's skill button lock are then updated.
            case eBattleActionState.PUZZLE_FREEZE:
            case eBattleActionState.PUZZLE_SILENCE:
            case eBattleActionState.PUZZLE_INVINCIBLE:
            case eBattleActionState.PUZZLE_BLIND:
            case eBattleActionState.PUZZLE_HP_RECOVER:
                {
                    // CurActionType, set at dequeue, selects the fixed skill table id. Only these
                    // five types reach this code, so keepalivetable_id is always replaced before
                    // use.
                    int keepalivetable_id = 0;
                    if (CurActionType == eBattleActionState.PUZZLE_FREEZE)
                    {
                        keepalivetable_id = 609;
                    }
                    else if (CurActionType == eBattleActionState.PUZZLE_SILENCE)
                    {
                        keepalivetable_id = 610;
                    }
                    else if (CurActionType == eBattleActionState.PUZZLE_INVINCIBLE)
                    {
                        keepalivetable_id = 612;
                    }
                    else if (CurActionType == eBattleActionState.PUZZLE_BLIND)
                    {
                        keepalivetable_id = 611;
                    }
                    else if (CurActionType == eBattleActionState.PUZZLE_HP_RECOVER)
                    {
                        keepalivetable_id = 613;
                    }

                    SingleAction info = (SingleAction)item.itemObject;
                    NewBattleBase owner = info._BattleBase;

                    // The row is fetched by id and cast to P3TISkill; InitSkillData then fills a
                    // fresh sNewSkillData from it.
                    P3TISkill skill = (P3TISkill)P3TableMgr.Instance.GetData(eTableType.Skill, keepalivetable_id);
                    sNewSkillData data = new sNewSkillData();
                    data.InitSkillData(skill);

                    // HP recovery scales with the owner: its attack stat, cast to int, becomes
                    // both ResultSkillVar_a and TurnSkillValue. Attack 350 gives 350 for each.
                    if (CurActionType == eBattleActionState.PUZZLE_HP_RECOVER)
                    {
                        int attack_ = 0;
                        attack_ = (int)owner.Stat_Attack;
                        data.ResultSkillVar_a = attack_;
                        data.TurnSkillValue = data.ResultSkillVar_a;
                    }

                    // The learn effect is looked up by the skill's first effect type, and the
                    // render type uses the skill's own target.
                    int addEffectType = (int)skill.effect1_type;
                    int targettype = skill.target;
                    P3TISkillLearnEffect skilllearneffect = P3TableMgr.Instance.GetSkillLearnEffect(addEffectType);
                    if (skilllearneffect != null)
                    {
                        Transform addTempTransForm = null;
                        addTempTransForm = owner.transform;
                        EffectRenderType addEffectRenderType = GetRenderType(skilllearneffect.target, targettype);

                        if (skilllearneffect.invoke_effect.Length > 0)
                        {
                            string addEffectStr = string.Format("{0}", skilllearneffect.invoke_effect);
                            Vector3 vOffset = new Vector3(skilllearneffect.invoke_effect_x, skilllearneffect.invoke_effect_y, 0);
                            P3EffectManager.Instance.AddEffect(addEffectStr, 0.0f, addTempTransForm,
                                                                vOffset, 0.0f,
                                                                addEffectRenderType,
                                                                (eSkillEffectType)skilllearneffect.effect_type,
                                                                false);
                        }
                        // Unlike the chance-effect path, the lasting effect is skipped when the
                        // owner already has the buff, checked with IshaveBuff. No effect types get
                        // the extra AddEffect flag here.
                        if (skilllearneffect.continue_effect.Length > 0)
                        {
                            if (owner.IshaveBuff((eSkillEffectType)skilllearneffect.effect_type) == false)
                            {
                                string addEffectStr = string.Format("{0}", skilllearneffect.continue_effect);
                                Vector3 vOffset = new Vector3(skilllearneffect.continue_effect_x, skilllearneffect.continue_effect_y, 0);

                                eSkillEffectType effectType = (eSkillEffectType)skilllearneffect.effect_type;

                                P3EffectManager.Instance.AddEffect(addEffectStr, -1.0f, addTempTransForm,
                                                        vOffset, 0.0f,
                                                        addEffectRenderType,
                                                        (eSkillEffectType)skilllearneffect.effect_type,
                                                        true);
                            }
                        }
                    }

                    owner.AddSkillEffectList(data);

                    // An invincible buff sets up shield HP and shows the shield gauge for the
                    // owner's side.
                    if (CurActionType == eBattleActionState.PUZZLE_INVINCIBLE)
                    {
                        owner.SetShieldHP();

                        if (owner.IsPlayer())
                        {
                            NewBattleManager.Instance.uiBattleHpMgr.PlayerHpGage[owner.iBattleSlotIndex].ShieldHpGageEnabled(true);
                        }
                        else
                        {
                            NewBattleManager.Instance.uiBattleHpMgr.MonsterHpGage[owner.iBattleSlotIndex].ShieldHpGageEnabled(true);
                        }
                    }

                    if (owner.IsPlayer())
                    {
                        NewBattleManager.Instance.uiBattleHpMgr.PlayerBuffInconUpdate(owner.iBattleSlotIndex);
                    }
                    else
                    {
                        NewBattleManager.Instance.uiBattleHpMgr.EnemyBuffInconUpdate(owner.iBattleSlotIndex);
                    }

                    // 버프 에니메이션 세팅 후
                    eSkillEffectType soundSkillEffect = owner.GetOrderingSkillState(data.skillEffectType);
                    // The state animation is chosen from the new buff through
                    // GetOrderingSkillState and played at once.
                    owner.SetStateAniName(soundSkillEffect);
                    owner.Flip(owner.StateAniName);

                    // Skill button lock. If the new effect still allows skill actions, a locked
                    // button is released only when NewSkillManager also says the owner can act.
                    // Otherwise the button is locked and silence mode shown. IsReadyAddStateBuff
                    // is cleared for players either way.
                    if (owner.IsPlayer() == true)
                    {
                        if (NewSkillManager.Instance.IsSkillActionAvailable(data.skillEffectType))
                        {
                            if (owner.bIsSkillBtnLock == true && NewSkillManager.Instance.IsSkillActionAvailable(owner))
                            {
                                P3GlobalBattleDatas.UIBattleBottomMgr.aScriptUIBattleHeroMgr[owner.iBattleSlotIndex].ClearSileceMode();
                                owner.bIsSkillBtnLock = false;
                            }
                        }
                        else
                        {
                            owner.bIsSkillBtnLock = true;
                            P3GlobalBattleDatas.UIBattleBottomMgr.aScriptUIBattleHeroMgr[owner.iBattleSlotIndex].SetSilenceMode();
                        }
                        owner.IsReadyAddStateBuff = false;
                    }

                    actionComplete();
                    break;
                }
            // Applies a buff to info.BattleBase. COOLTIME_FAST shortens the owner's slot 1 and
            // slot 2 cooldowns, but only when the owner cast it on itself. Each listed effect type
            // shows its status label.
            case eBattleActionState.ADD_SKILL_DATA:
                {
                    ActionSkillInfo info = (ActionSkillInfo)item.itemObject;
                    NewBattleBase owner = info.BattleBase;

                    if (info.SkillInfo.skillEffectType == eSkillEffectType.COOLTIME_FAST)
                    {
                        if (owner == info.Attacker)
                        { //자신의 쿨타임만 감소
                            if (owner.tiSkill[1] != null)
                            {
                                // The reduction is GetResultSkillVar_b of the base cooldown from
                                // arrSkillDatas, subtracted from the live AutoSkillData cooldown.
                                // If that yields 2, a remaining 10 becomes 8. Slots whose tiSkill
                                // entry is null are skipped.
                                float value = info.SkillInfo.GetResultSkillVar_b(owner._P3Base.arrSkillDatas[1].cooltime);
                                owner.AutoSkillData[1].fSkillCoolTime = owner.AutoSkillData[1].fSkillCoolTime - value;
                            }
                            if (owner.tiSkill[2] != null)
                            {
                                float value = info.SkillInfo.GetResultSkillVar_b(owner._P3Base.arrSkillDatas[2].cooltime);
                                owner.AutoSkillData[2].fSkillCoolTime = owner.AutoSkillData[2].fSkillCoolTime - value;
                            }
                            if (owner.IsPlayer())
                            {
                                NewBattleManager.Instance.uiBattleBottomMgr.RefreshSkillCoolTime(owner.iBattleSlotIndex);
                            }
                        }
                        string skillAddName = Util.NSL("스킬가속");
                        ActionTextMgr.Instance.CreateActionText(eActionTextType.Status, eActionType.ScrollUp,
                                                                false, skillAddName, owner, false, NewBattleManager.Instance.SkillComboCount);
                    }
                    else if (info.SkillInfo.skillEffectType == eSkillEffectType.DEF_UP)
                    {
                        string skillAddName = Util.NSL("방어상승");
                        ActionTextMgr.Instance.CreateActionText(eActionTextType.Status, eActionType.ScrollUp,
                                                                false, skillAddName, owner, false, NewBattleManager.Instance.SkillComboCount);
                    }
                    else if (info.SkillInfo.skillEffectType == eSkillEffectType.ATT_UP)
                    {
                        string skillAddName = Util.NSL("공격상승");
                        ActionTextMgr.Instance.CreateActionText(eActionTextType.Status, eActionType.ScrollUp,
                                                                false, skillAddName, owner, false, NewBattleManager.Instance.SkillComboCount);
                    }
                    else if (info.SkillInfo.skillEffectType == eSkillEffectType.ATT_SPEED_UP)
                    {
                        string skillAddName = Util.NSL("속도상승");
                        ActionTextMgr.Instance.CreateActionText(eActionTextType.Status, eActionType.ScrollUp,
                                                                false, skillAddName, owner, false, NewBattleManager.Instance.SkillComboCount);
                    }
                    else if (info.SkillInfo.skillEffectType == eSkillEffectType.AGGRO)
                    {
                        string skillAddName = Util.NSL("도발");
                        ActionTextMgr.Instance.CreateActionText(eActionTextType.Status, eActionType.ScrollUp,
                                                                false, skillAddName, owner, false, NewBattleManager.Instance.SkillComboCount);
                    }
                    else if (info.SkillInfo.skillEffectType == eSkillEffectType.EVADE_UP)
                    {
                        string skillAddName = Util.NSL("회피상승");
                        ActionTextMgr.Instance.CreateActionText(eActionTextType.Status, eActionType.ScrollUp,
                                                                false, skillAddName, owner, false, NewBattleManager.Instance.SkillComboCount);
                    }
                    else if (info.SkillInfo.skillEffectType == eSkillEffectType.INVINCIBLE)
                    {
                        string skillAddName = Util.NSL("데미지흡수");
                        ActionTextMgr.Instance.CreateActionText(eActionTextType.Status, eActionType.ScrollUp,
                                                                false, skillAddName, owner, false, NewBattleManager.Instance.SkillComboCount);
                    }
                    else if (info.SkillInfo.skillEffectType == eSkillEffectType.DAMAGE_REFLECT)
                    {
                        string skillAddName = Util.NSL("반사");
                        ActionTextMgr.Instance.CreateActionText(eActionTextType.Status, eActionType.ScrollUp,
                                                                false, skillAddName, owner, false, NewBattleManager.Instance.SkillComboCount);
                    }
                    else if (info.SkillInfo.skillEffectType == eSkillEffectType.SHIELD)
                    {
                        string skillAddName = Util.NSL("가시갑옷");
                        ActionTextMgr.Instance.CreateActionText(eActionTextType.Status, eActionType.ScrollUp,
                                                                false, skillAddName, owner, false, NewBattleManager.Instance.SkillComboCount);
                    }
                    else if (info.SkillInfo.skillEffectType == eSkillEffectType.BADSKILL_COPY)
                    {
                        string skillAddName = Util.NSL("상태이상복사");
                        ActionTextMgr.Instance.CreateActionText(eActionTextType.Status, eActionType.ScrollUp,
                                                                false, skillAddName, owner, false, NewBattleManager.Instance.SkillComboCount);
                    }

                    // For every effect type, the buff is then added and combat stats and formation
                    // points are updated.
                    owner.AddSkillEffectList(info.SkillInfo);
                    owner.SetCombatStatsEffect(info.SkillInfo);
                    NewBattleManager.Instance.UpdateFormationPointForSingle(owner);

                    //효과중일때 무적은 쉴드를 셋팅해 준다.
                    if (info.SkillInfo.skillEffectType == eSkillEffectType.INVINCIBLE)
                    {
                        owner.SetShieldHP();

                        if (owner.IsPlayer())
                        {
                            NewBattleManager.Instance.uiBattleHpMgr.PlayerHpGage[owner.iBattleSlotIndex].ShieldHpGageEnabled(true);
                        }
                        else
                        {
                            NewBattleManager.Instance.uiBattleHpMgr.MonsterHpGage[owner.iBattleSlotIndex].ShieldHpGageEnabled(true);
                        }
                    }

                    if (owner.IsPlayer())
                    {
                        NewBattleManager.Instance.uiBattleHpMgr.PlayerBuffInconUpdate(owner.iBattleSlotIndex);
                    }
                    else
                    {
                        NewBattleManager.Instance.uiBattleHpMgr.EnemyBuffInconUpdate(owner.iBattleSlotIndex);
                    }

                    // 버프 에니메이션 세팅 후
                    eSkillEffectType soundSkillEffect = owner.GetOrderingSkillState(info.SkillInfo.skillEffectType);
                    // Only the state animation name is set here. PLAY_STATE_ANI is the step that
                    // flips to StateAniName.
                    owner.SetStateAniName(soundSkillEffect);

                    if (owner.IsPlayer() == true)
                    {
                        if (NewSkillManager.Instance.IsSkillActionAvailable(info.SkillInfo.skillEffectType))
                        {
                            if (owner.bIsSkillBtnLock == true && NewSkillManager.Instance.IsSkillActionAvailable(owner))
                            {
                                P3GlobalBattleDatas.UIBattleBottomMgr.aScriptUIBattleHeroMgr[owner.iBattleSlotIndex].ClearSileceMode();
                                owner.bIsSkillBtnLock = false;
                            }
                        }
                        else
                        {
                            // If the silenced character was the selected skill caster, the
                            // selection is dropped before the button is locked.
                            if (NewBattleManager.Instance.NowSkillClickedChar == owner)
                            {
                                NewBattleManager.Instance.NowSkillClickedChar = null;
                            }
                            owner.bIsSkillBtnLock = true;
                            P3GlobalBattleDatas.UIBattleBottomMgr.aScriptUIBattleHeroMgr[owner.iBattleSlotIndex].SetSilenceMode();
                        }
                        owner.IsReadyAddStateBuff = false;
                    }

                    actionComplete();
                    break;
                }
            // Plays whatever StateAniName was last set, for example by ADD_SKILL_DATA, and
            // completes.
            case eBattleActionState.PLAY_STATE_ANI:
                {
                    SingleAction action = (SingleAction)item.itemObject;
                    NewBattleBase owner = action._BattleBase;
                    owner.Flip(owner.StateAniName);
                    actionComplete();
                    break;
                }

            // The summon entrance runs as the SummonTest coroutine, which completes the step
            // itself after about two seconds.
            case eBattleActionState.SUMMON_BATTLE_POSITION:
                {
                    SingleMoveAction action = (SingleMoveAction)item.itemObject;
                    StartCoroutine(SummonTest(action));
                }
                break;
            // Places a unit at once: enabled, colour restored through SetColor(true), and moved to
            // vecMovePos.
            case eBattleActionState.INIT_BATTLE_POSITION:
                {
                    SingleMoveAction action = (SingleMoveAction)item.itemObject;
                    action.Owner.EnableObject(true);
                    action.Owner.SetColor(true);
                    action.Owner.gameObject.transform.localPosition = action.vecMovePos;
                    actionComplete();
                }
                break;
            case eBattleActionState.INIT_PUZZLE_POSITION:
                {
                    actionComplete();
                }
                break;
            // Hides the unit through EnableObject(false) and completes.
            case eBattleActionState.BATTLEBASE_HIDE:
                {
                    SingleAction action = (SingleAction)item.itemObject;
                    action._BattleBase.EnableObject(false);
                    actionComplete();
                }
                break;
            // Fades the unit's mesh colour from 1 to 0 over 0.3 seconds through the
            // UpdateMeshColor callback. The step does not wait for the fade; FADE_IN runs the same
            // fade from 0 to 1.
            case eBattleActionState.ANIOBJECT_FADE_OUT:
                {
                    SingleAction action = (SingleAction)item.itemObject;
                    iTween.ValueTo(action._BattleBase.gameObject, iTween.Hash("from", 1.0f, "to", 0.0f, "time", 0.3f, "onupdate", "UpdateMeshColor"));
                    actionComplete();
                }
                break;
            case eBattleActionState.ANIOBJECT_FADE_IN:
                {
                    SingleAction action = (SingleAction)item.itemObject;
                    iTween.ValueTo(action._BattleBase.gameObject, iTween.Hash("from", 0.0f, "to", 1.0f, "time", 0.3f, "onupdate", "UpdateMeshColor"));
                    actionComplete();
                }
                break;
            // Sets the unit's y scale to half its absolute x scale in 0.05 seconds, so x -1 gives
            // y 0.5, keeping x and setting z to 1. iTween calls actionComplete on this object when
            // done.
            case eBattleActionState.INIT_LEADER_PING:
                {
                    SingleAction action = (SingleAction)item.itemObject;
                    Vector3 vecSrc = action._BattleBase.transform.localScale;
                    Vector3 vecDst = new Vector3(vecSrc.x, Mathf.Abs(vecSrc.x / 2.0f), 1.0f);
                    iTween.ScaleTo(action._BattleBase.gameObject, iTween.Hash("scale", vecDst, "time", 0.05f, "easeType", iTween.EaseType.spring
                        , "islocal", true, "oncomplete", "actionComplete", "oncompletetarget", this.gameObject));
                }
                break;
            // Restores y scale to the absolute x scale, so x -1 gives y 1.
            case eBattleActionState.INIT_LEADER_PONG:
                {
                    SingleAction action = (SingleAction)item.itemObject;
                    Vector3 vecSrc = action._BattleBase.transform.localScale;
                    Vector3 vecDst = new Vector3(vecSrc.x, Mathf.Abs(vecSrc.x), 1.0f);
                    iTween.ScaleTo(action._BattleBase.gameObject, iTween.Hash("scale", vecDst, "time", 0.05f, "easeType", iTween.EaseType.spring
                        , "islocal", true, "oncomplete", "actionComplete", "oncompletetarget", this.gameObject));
                }
                break;
            // Moves the leader into the puzzle view. It is reparented under the standing character
            // panel, shown with its formation effect hidden, set to unit scale with the bone at
            // puzzle scale, centred, and switched to the stop-idle animation.
            case eBattleActionState.SET_LEADER_IN_PUZZLE:
                {
                    SingleAction action = (SingleAction)item.itemObject;
                    Transform rootPanel = P3GlobalBattleDatas._puzzlelogic.navi_standing_character.transform;
                    action._BattleBase.transform.parent = rootPanel;
                    action._BattleBase.EnableObject(true);
                    action._BattleBase.HideFormationEffect();
                    action._BattleBase.transform.localScale = Vector3.one;
                    action._BattleBase._Bone.transform.localScale = P3Defines.Game.PUZZLE_CHARACTER_SCALE;
                    action._BattleBase.transform.localPosition = new Vector3(0, 0, 0);

                    NewBattleCharacter character = (NewBattleCharacter)action._BattleBase;
                    character.PlayStopIdle();
                    actionComplete();
                }
                break;
            // Plays the walk animation on the character and completes at once.
            case eBattleActionState.PALY_LEADER_WALK_ANI:
                {
                    SingleAction action = (SingleAction)item.itemObject;
                    NewBattleCharacter myTempPlayer = (NewBattleCharacter)action._BattleBase;
                    myTempPlayer.PlayWalk();
                    actionComplete();
                }
                break;
            case eBattleActionState.PALY_LEADER_IDLE_ANI:
                {
                    SingleAction action = (SingleAction)item.itemObject;
                    NewBattleBase owner = action._BattleBase;
                    // Only non-enemy units are cast to NewBattleCharacter; enemies skip the
                    // animation call.
                    if (owner.IsEnemy() == false)
                    {
                        NewBattleCharacter myTempPlayer = (NewBattleCharacter)owner;
                        myTempPlayer.PlayStopIdle();
                    }
                    actionComplete();
                }
                break;
            // Any running scale iTween is stopped first, so it cannot overwrite the reset. Then
            // unit scale and battle bone scale are restored.
            case eBattleActionState.PLAYER_SCALE_UP:
                {
                    SingleAction action = (SingleAction)item.itemObject;
                    iTween.Stop(action._BattleBase.gameObject, "scale");
                    action._BattleBase.transform.localScale = Vector3.one;
                    action._BattleBase._Bone.transform.localScale = P3Defines.Game.BATTLE_CHARACTER_SCALE;
                    actionComplete();
                }
                break;
            // Restores a monster's scale to its BattleScale and stops punch tweens. For monsters
            // with a hero index above zero that face positive x, it also zeroes the bone rotation.
            case eBattleActionState.MONSTER_SCALE_UP:
                {
                    SingleAction action = (SingleAction)item.itemObject;
                    action._BattleBase.transform.localScale = Vector3.one;
                    action._BattleBase._Bone.transform.localScale = action._BattleBase.BattleScale;

                    P3Monster monster = (P3Monster)action._BattleBase._P3Base;
                    if (action._BattleBase != null)
                    {
                        iTween.Stop(action._BattleBase.gameObject, "punches");
                    }
                    if (monster.hero_index > 0)
                    {
                        if (action._BattleBase.transform.localScale.x > 0)
                        {
                            action._BattleBase._Bone.transform.localRotation = Quaternion.Euler(Vector3.zero);
                        }
                    }
                    actionComplete();
                }
                break;
            // Slides the leader to the panel centre in 0.2 seconds. iTween's oncomplete ends the
            // step, and the team level display is enabled.
            case eBattleActionState.LEADER_IN_PUZZLE:
                {
                    SingleAction action = (SingleAction)item.itemObject;
                    iTween.MoveTo(action._BattleBase.gameObject, iTween.Hash("position", Vector3.zero, "time", 0.2f, "easeType", iTween.EaseType.easeOutSine,
                        "islocal", true, "oncomplete", "actionComplete", "oncompletetarget", this.gameObject));
                    NewBattleCharacter character = (NewBattleCharacter)action._BattleBase;
                    character.PlayStopIdle();
                    P3GlobalBattleDatas._puzzleController.EnableTeamLevel(true);
                }
                break;
            // Drops the leader from 800 units above the panel centre with a 1 second bounce. The
            // object is deactivated while it is reparented and reset, then reactivated at the
            // start point, and the bounce's oncomplete ends the step.
            case eBattleActionState.LEADER_DROP:
                {
                    SingleAction action = (SingleAction)item.itemObject;
                    Transform rootPanel = P3GlobalBattleDatas._puzzlelogic.navi_standing_character.transform;
                    action._BattleBase.gameObject.transform.parent = rootPanel;
                    action._BattleBase.gameObject.SetActive(false);
                    action._BattleBase.transform.localScale = Vector3.one;
                    action._BattleBase._Bone.transform.localScale = P3Defines.Game.PUZZLE_CHARACTER_SCALE;
                    action._BattleBase.transform.localPosition = new Vector3(0, 800, 0);
                    action._BattleBase.gameObject.SetActive(true);
                    iTween.MoveTo(action._BattleBase.gameObject, iTween.Hash("position", Vector3.zero, "time", 1.0f, "easeType", iTween.EaseType.easeOutBounce,
                        "islocal", true, "oncomplete", "actionComplete", "oncompletetarget", this.gameObject));
                    NewBattleCharacter character = (NewBattleCharacter)action._BattleBase;
                    character.PlayStopIdle();
                    P3GlobalBattleDatas._puzzleController.EnableTeamLevel(true);
                }
                break;
            case eBattleActionState.PUZZLE_FADE_IN:
                break;
            case eBattleActionState.PUZZLE_FADE_OUT:
                break;
            // Attaches the unit's HP gauge. The gauge root is parented under the unit at (-30,
            // HpBarPos, -20). Colour, current and maximum HP, element and side-specific details
            // are set before the gauge is shown.
            case eBattleActionState.HP_ON:
                {
                    SingleAction action = (SingleAction)item.itemObject;

                    int index = action._BattleBase.iBattleSlotIndex;
                    if (action._BattleBase.IsPlayer())
                    {
                        Transform rootPanel = NewBattleManager.Instance.uiBattleHpMgr.PlayerGage[index].transform;
                        rootPanel.parent = action._BattleBase.transform;
                        rootPanel.localPosition = new Vector3(-30.0f, action._BattleBase.HpBarPos, -20.0f);

                        NewBattleManager.Instance.uiBattleHpMgr.PlayerHpGage[index].SetHitColor();
                        NewBattleManager.Instance.uiBattleHpMgr.PlayerHpGage[index].SetHpGage((float)action._BattleBase.hp, (float)action._BattleBase.maxhp);
                        NewBattleManager.Instance.uiBattleHpMgr.PlayerHpGage[index].SetElement(MapUtil.SetElement2((eElement)Util.Decrypt(action._BattleBase.ElementType)));
                        P3Character pchar = (P3Character)action._BattleBase._P3Base;
                        NewBattleManager.Instance.uiBattleHpMgr.PlayerHpGage[index].SetBoss(false);
                        NewBattleManager.Instance.uiBattleHpMgr.SetActivePlayerGage(index, true);
                        NewBattleManager.Instance.uiBattleHpMgr.PlayerBuffIcon[index].Init(action._BattleBase);
                    }
                    else
                    {
                        Transform rootPanel = NewBattleManager.Instance.uiBattleHpMgr.EnemyGage[index].transform;
                        rootPanel.parent = action._BattleBase.transform;
                        rootPanel.localPosition = new Vector3(-30.0f, action._BattleBase.HpBarPos, -20.0f);

                        NewBattleManager.Instance.uiBattleHpMgr.MonsterHpGage[index].SetHitColorForMonster();
                        NewBattleManager.Instance.uiBattleHpMgr.MonsterHpGage[index].SetHpGage((float)action._BattleBase.hp, (float)action._BattleBase.maxhp);
                        NewBattleManager.Instance.uiBattleHpMgr.MonsterHpGage[index].SetElement(MapUtil.SetElement2((eElement)Util.Decrypt(action._BattleBase.ElementType)));
                        NewBattleManager.Instance.uiBattleHpMgr.EnemyBuffIcon[index].Init(action._BattleBase);
                        if (action._BattleBase.IsTypeCharacter())
                        {
                            P3Character pchar = (P3Character)action._BattleBase._P3Base;
                            NewBattleManager.Instance.uiBattleHpMgr.MonsterHpGage[index].SetLv((int)pchar.iLevel);
                            NewBattleManager.Instance.uiBattleHpMgr.MonsterHpGage[index].SetBoss(false);
                        }
                        else
                        {
                            P3Monster monster = action._BattleBase._P3Base as P3Monster;
                            // Enemy gauges show a level. Monsters whose monster_type is above
                            // Normal get the boss look; enemy-side characters never do.
                            if (monster.monster_type > (byte)eP3MonsterType.Normal)
                            {
                                NewBattleManager.Instance.uiBattleHpMgr.MonsterHpGage[index].SetBoss(true);
                            }
                            else
                            {
                                NewBattleManager.Instance.uiBattleHpMgr.MonsterHpGage[index].SetBoss(false);
                            }
                            NewBattleManager.Instance.uiBattleHpMgr.MonsterHpGage[index].SetLv((int)monster.iLv);
                        }
                        NewBattleManager.Instance.uiBattleHpMgr.SetActiveEnemyGage(index, true);
                    }

                    actionComplete();
                    break;
                }
            // Ends the battle: battle flags off, colliders disabled, formation combo reset,
            // reserved skill icons cleared, and hero cooldowns reset when bIsCoolTimeReset is set.
            case eBattleActionState.SET_BATTLE_END:
                {
                    NewBattleManager.Instance.IsBattle = false;
                    NewBattleManager.Instance.IsBattleStart = false;
                    NewBattleManager.Instance.SetAllUnitCollider(false);
                    NewBattleManager.Instance.UpdateSkillComboForFormation(0);
                    NewBattleManager.Instance.ClearReservedSkillIcon();
                    if (NewBattleManager.Instance.bIsCoolTimeReset)
                        NewBattleManager.Instance.ResetSkillCoolTimeForHero();

                    if (P3GlobalBattleDatas._puzzleController.is_boss_lock == true)
                    {
                        P3GlobalBattleDatas._puzzleController.CheckBossLock();
                    }
                    P3GlobalBattleDatas._puzzleController.MonsterKillMessage();

                    // Blocks are raised only when the fight took place on the door position.
                    if (P3GlobalBattleDatas._puzzleController.combat_pos == P3GlobalBattleDatas._puzzlelogic.DoorPos)
                    {
                        P3GlobalBattleDatas._puzzlelogic.AllBlockUp();
                    }

                    NewBattleManager.Instance.uiBattleBottomMgr.HideSkillCombo();
                }
                // Completion sits outside the braces but still inside this case, so it runs after
                // every part above.
                actionComplete();
                break;
            // Hides the gauge for the unit's slot on its side and completes.
            case eBattleActionState.HP_OFF:
                {
                    SingleAction action = (SingleAction)item.itemObject;

                    int index = action._BattleBase.iBattleSlotIndex;
                    if (action._BattleBase.IsPlayer())
                    {
                        NewBattleManager.Instance.uiBattleHpMgr.SetActivePlayerGage(index, false);
                    }
                    else
                    {
                        NewBattleManager.Instance.uiBattleHpMgr.SetActiveEnemyGage(index, false);
                    }

                    actionComplete();
                    break;
                }
            // Player-triggered formation swap. It flips front and back, copies the result into
            // IsFormationBackUpForSkill, waits for the duration UpdateFormation returns, and sends
            // the change to the server when packets are on.
            case eBattleActionState.MOVE_FORMATION:
                {
                    SingleAction action = (SingleAction)item.itemObject;
                    NewBattleBase defender = action._BattleBase;
                    defender.IsFormationFront = !defender.IsFormationFront;

                    defender.IsFormationBackUpForSkill = defender.IsFormationFront;

                    if (defender.IsPlayer())
                    {
                        if (P3GlobalDatas.BattleSceneType != BattleSceneDefine.cSceneType.ePVP &&
                            P3GlobalDatas.BattleSceneType != BattleSceneDefine.cSceneType.eCastle)
                        {
                            // For player units outside PvP and castle, the new front flag is
                            // written into the current party's Formation entry at this member's
                            // slot index.
                            P3GameMgr.Instance.partyListMgr.currentPartyMgr.Formation[P3GameMgr.Instance.partyListMgr.currentPartyMgr.GetMemberSlotIndex(defender.GetSN())] = defender.IsFormationFront;
                        }
                    }

                    // UpdateFormation returns how long its movement takes, and that becomes the
                    // step's wait.
                    float delayLength = NewBattleManager.Instance.UpdateFormation(action._BattleBase.IsPlayer(), true, true, action._BattleBase);
                    NewBattleManager.Instance.uiBattleBottomMgr.UpdateTotalRate();

                    if ((bool)P3GlobalDatas.IsSendBattlePacket == true)
                    {
                        NewBattleManager.Instance.SendPacketFormation(action._BattleBase);
                    }

                    Invoke("actionComplete", delayLength);
                    break;
                }
            // Skill-triggered swap: flips the flag and waits for UpdateFormation. It leaves the
            // backup flag, the party data and the server untouched.
            case eBattleActionState.MOVE_FORMATION_FROM_SKILL:
                {
                    SingleAction action = (SingleAction)item.itemObject;
                    NewBattleBase defender = action._BattleBase;
                    defender.IsFormationFront = !defender.IsFormationFront;
                    float delayLength = NewBattleManager.Instance.UpdateFormation(action._BattleBase.IsPlayer(), true, true, action._BattleBase);

                    NewBattleManager.Instance.uiBattleBottomMgr.UpdateTotalRate();
                    Invoke("actionComplete", delayLength);
                    break;
                }
            // Refreshes formation UI for player units from the front and back counts and the
            // unit's formation image. Enemies only complete.
            case eBattleActionState.ShOW_FORMATION_INFO:
                {
                    SingleAction action = (SingleAction)item.itemObject;
                    NewBattleBase defender = action._BattleBase;
                    if (defender.IsPlayer())
                    {
                        // 델타 일땐 강제로 Formation Effect가 보이지 않게.
                        defender.IsFormatonReady = false;

                        int count = NewBattleManager.Instance.getFormationCount(true, NewBattleBase.eFormationType.eFront);
                        int backcount = NewBattleManager.Instance.getFormationCount(true, NewBattleBase.eFormationType.eBack);

                        int slotIndex = defender.iBattleSlotIndex;
                        NewBattleManager.Instance.uiBattleBottomMgr.aScriptUIBattleHeroMgr[slotIndex].UpdateFormationImage();

                        NewBattleManager.Instance.uiBattleBottomMgr.UpdateFormatioBonus(count, backcount);
                    }

                    actionComplete();
                    break;
                }
            // Puts the manager into its game-start state and completes.
            case eBattleActionState.START_GAME:
                {
                    NewBattleManager.Instance.SetGameStartState();
                    actionComplete();
                    break;
                }
            // Lays out both sides. The wait is the sum of the two returned durations, so 0.4 and
            // 0.3 give 0.7 seconds.
            case eBattleActionState.INIT_FORMATION:
                {
                    float delayLength = NewBattleManager.Instance.UpdateFormation(true, true, false, null);
                    delayLength += NewBattleManager.Instance.UpdateFormation(false, true, false, null);
                    Invoke("actionComplete", delayLength);
                    break;
                }
            // A helper friend drops into the player position for friend_slot with a 1 second
            // bounce, and the tween completion ends the step.
            case eBattleActionState.DROP_FRIEND:
                {
                    SingleAction action = (SingleAction)item.itemObject;

                    int index = NewBattleManager.Instance.friend_slot;
                    Vector3 pos = NewBattleManager.Instance.GetPlayerPos(index);

                    NewBattleCharacter character = (NewBattleCharacter)action._BattleBase;
                    character.PlayIdle();

                    Id = LeanTween.moveLocal(action._BattleBase.gameObject, pos, 1f).setEase(LeanTweenType.easeOutBounce)
                        .setOnComplete(actionComplete).id;
                    listUniqueId.Add(Id);
                    break;
                }
            // A front-row friend waits for its formation movement. A back-row friend is still
            // updated, but the step waits only 0.1 seconds.
            case eBattleActionState.FRIEND_FORMATION:
                {
                    SingleAction action = (SingleAction)item.itemObject;
                    NewBattleCharacter character = (NewBattleCharacter)action._BattleBase;

                    float delayLength = (0.1f);
                    if (character.FormationValue == (int)NewBattleBase.eFormationType.eFront)
                    {
                        delayLength = NewBattleManager.Instance.UpdateFormation(action._BattleBase.IsPlayer(), true, false, action._BattleBase);
                    }
                    else
                    {
                        NewBattleManager.Instance.UpdateFormation(action._BattleBase.IsPlayer(), true, false, action._BattleBase);
                    }

                    Invoke("actionComplete", delayLength);
                    break;
                }

            // Plays the assist entrance talk, clears OnHelpEnd, then waits 2 seconds.
            case eBattleActionState.CALL_FRIEND_END:
                {
                    NewBattleManager.Instance.AssistIntoTalk();
                    NewBattleManager.Instance.OnHelpEnd = false;
                    Invoke("actionComplete", 2.0f);
                    break;
                }

            // Skill background and staging. When screen effects are on or skill test mode is set,
            // units are brought forward according to scope and target. With effects off,
            // fadeInTime becomes 0 and nothing is staged.
            case eBattleActionState.BG_SKILL_ACTION:
                {
                    ActionTargetInfo action = (ActionTargetInfo)item.itemObject;
                    float fadeInTime = 0.2f;

                    bool isBGEffect = false;
                    bool isForWardPosEffect = false;
                    int ChanceRangeEffectType = 0;
                    if (P3GlobalDatas.bSkillTestMode == true)
                    {
                        isBGEffect = true;
                    }
                    else if (SystemSettingMgr.bScreenEffectOff == false)
                    {
                        isBGEffect = true;
                    }
                    if (isBGEffect == true)
                    {
                        // The screen first snaps to fully transparent black, then fades to the
                        // attacker's SkillBgColor over 0.2 seconds.
                        NewBattleManager.Instance.ScreenFade(0.0f, new Color(0f, 0f, 0f, 0.0f));
                        NewBattleManager.Instance.ScreenFade(fadeInTime, action.Attacker.SkillBgColor);

                        bool isAll = false;
                        isAll = action.Attacker.IsUsedSkillGlobalForEffect();
                        int skillTargetType = 0;
                        int skillScopeType = 0;

                        // For a character with a learned chance skill, the chance scope, target
                        // and effect type are read. Scope All sets isAll; AGGRO forces isAll and
                        // the forward-position staging, and sets target and scope to 1.
                        if (action.Attacker.IsSkillChance == true)
                        {
                            if (action.Attacker.IsTypeCharacter())
                            {
                                NewBattleCharacter newbattle = (NewBattleCharacter)action.Attacker;
                                if (newbattle != null)
                                {
                                    if (newbattle.Char.IsHaveSkillLearn(newbattle.iUsedSkillIndex))
                                    {
                                        skillTargetType = (int)newbattle.GetChacneSkillTargetType();
                                        skillScopeType = (int)newbattle.GetChacneSkillScopeType();
                                        ChanceRangeEffectType = (int)newbattle.GetChacneSkillEffectType();
                                        if (newbattle.GetChacneSkillScopeType() == eSkillScopeType.All)
                                        {
                                            isAll = true;
                                        }
                                        if (newbattle.GetChacneSkillEffectType() == eSkillEffectType.AGGRO)
                                        {
                                            isForWardPosEffect = true;
                                            isAll = true;
                                            skillTargetType = 1;
                                            skillScopeType = 1;
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Without a chance skill, an AGGRO ready skill uses target and scope
                            // 1; otherwise the attacker's own target and scope are used.
                            if (action.Attacker.readySkillType == (int)eSkillEffectType.AGGRO)
                            {
                                skillTargetType = 1;
                                skillScopeType = 1;
                            }
                            else
                            {
                                skillTargetType = action.Attacker.SkillTargetType;
                                skillScopeType = action.Attacker.SkillScopeType;
                            }
                        }
                        // For chance skills other than the AGGRO case, target and scope are taken
                        // the same way from the attacker, replacing the chance values. isAll and
                        // ChanceRangeEffectType keep what the chance data gave.
                        if (action.Attacker.IsSkillChance == true && isForWardPosEffect == false)
                        {
                            if (action.Attacker.readySkillType == (int)eSkillEffectType.AGGRO)
                            {
                                skillTargetType = 1;
                                skillScopeType = 1;
                            }
                            else
                            {
                                skillTargetType = action.Attacker.SkillTargetType;
                                skillScopeType = action.Attacker.SkillScopeType;
                            }
                        }

                        // Whole-side staging: the attacker comes forward. Target type 1, which
                        // GetRenderType also treats as enemy, then brings the opposing side
                        // forward, and any other value brings the attacker's own side.
                        if (isAll == true)
                        {
                            action.Attacker.ToFrontPosition(true);

                            if (skillTargetType == 1)
                            {
                                if (action.Attacker.IsPlayer())
                                {
                                    NewBattleManager.Instance.EnemyListToFrontPosition(false);
                                }
                                else
                                {
                                    NewBattleManager.Instance.PlayerListToFrontPosition(false);
                                }
                            }
                            else
                            {
                                if (action.Attacker.IsPlayer())
                                {
                                    NewBattleManager.Instance.PlayerListToFrontPosition(false);
                                }
                                else
                                {
                                    NewBattleManager.Instance.EnemyListToFrontPosition(false);
                                }
                            }
                            if (isForWardPosEffect == true)
                            {
                                if (action.Attacker.SkillTargetType == (int)eSkillTargetType.Ally)
                                {
                                    if (action.Attacker.StartPos.z > action.Defender.StartPos.z)
                                    {
                                        action.Attacker.ToFrontPositionParty(false);
                                        action.Defender.ToFrontPositionParty(true);
                                    }
                                    else
                                    {
                                        action.Attacker.ToFrontPositionParty(true);
                                        action.Defender.ToFrontPositionParty(false);
                                    }
                                }
                                else
                                {
                                    action.Attacker.ToFrontPosition(true);
                                    action.Defender.ToFrontPosition(false);
                                }
                            }
                        }
                        else
                        {
                            // Single target. For ally skills, whichever of attacker and defender
                            // has the greater StartPos.z gets ToFrontPositionParty(false) and the
                            // other gets true. For other skills the attacker gets
                            // ToFrontPosition(true) and the defender false.
                            if (action.Attacker.SkillTargetType == (int)eSkillTargetType.Ally)
                            {
                                if (action.Attacker.StartPos.z > action.Defender.StartPos.z)
                                {
                                    action.Attacker.ToFrontPositionParty(false);
                                    action.Defender.ToFrontPositionParty(true);
                                }
                                else
                                {
                                    action.Attacker.ToFrontPositionParty(true);
                                    action.Defender.ToFrontPositionParty(false);
                                }
                            }
                            else
                            {
                                action.Attacker.ToFrontPosition(true);
                                action.Defender.ToFrontPosition(false);
                            }
                        }
                    }
                    else
                    {
                        fadeInTime = 0.0f;
                    }
                    // ChanceRangeEffectType is set only on the learned-chance path inside the
                    // staged branch. So the taunt_say marker appears only for AGGRO chance skills,
                    // added to each live unit on the other side.
                    if (action.Attacker.IsSkillChance == true)
                    {
                        int SkillEffectType = ChanceRangeEffectType;
                        Transform addTempTransForm = null;
                        if (SkillEffectType == (int)eSkillEffectType.AGGRO)
                        {
                            NewBattleBase defender_ = null;
                            string setSkillChaceEffect = "taunt_say";
                            if (action.Attacker.IsPlayer() == true)
                            {
                                for (int i = 0; i < NewBattleManager.Instance.m_EnemyLiveList.Count; i++)
                                {
                                    defender_ = NewBattleManager.Instance.m_EnemyLiveList[i];
                                    addTempTransForm = defender_.transform;
                                    P3EffectManager.Instance.AddEffect(setSkillChaceEffect, 0.1f, addTempTransForm,
                                       new Vector3(0.0f, 0.0f, 0), 0.0f,
                                       EffectRenderType.TargetBody,
                                       eSkillEffectType.AGGRO,
                                       false);
                                }
                            }
                            else
                            {
                                for (int i = 0; i < NewBattleManager.Instance.m_CharsLiveList.Count; i++)
                                {
                                    defender_ = NewBattleManager.Instance.m_CharsLiveList[i];
                                    addTempTransForm = defender_.transform;
                                    P3EffectManager.Instance.AddEffect(setSkillChaceEffect, 0.1f, addTempTransForm,
                                       new Vector3(0.0f, 0.0f, 0), 0.0f,
                                       EffectRenderType.TargetBody,
                                       eSkillEffectType.AGGRO,
                                       false);
                                }
                            }
                        }
                    }
                    // The wait equals the fade: 0.2 seconds, or 0 when no background was shown.
                    Invoke("actionComplete", fadeInTime);
                    break;
                }
            // Fades the background back to transparent over 0.2 seconds and waits for the fade to
            // finish.
            case eBattleActionState.UNBG_SKILL_ACTION:
                {
                    float fadeOutTime = 0.2f;

                    NewBattleManager.Instance.ScreenFade(fadeOutTime, new Color(0f, 0f, 0f, 0.0f));
                    Invoke("actionComplete", fadeOutTime);
                    break;
                }
            // Starts the same fade but completes at once, so later steps run during the fade.
            case eBattleActionState.UNBG_NODELAY_SKILL_ACTION:
                {
                    float fadeOutTime = 0.2f;

                    NewBattleManager.Instance.ScreenFade(fadeOutTime, new Color(0f, 0f, 0f, 0.0f));
                    actionComplete();
                    break;
                }
            // Zooms the camera to distance 0.6, first following the attacker unless the camera
            // already follows something. The step is skipped when screen effects are off.
            case eBattleActionState.ZOOMIN_ACTION:
                {
                    ActionTargetInfo action = (ActionTargetInfo)item.itemObject;
                    if (!SystemSettingMgr.bScreenEffectOff)
                    {
                        if (NewBattleManager.Instance.rtsCamera.IsFollowing == true)
                        {
                            NewBattleManager.Instance.rtsCamera.Distance = 0.6f;
                        }
                        else
                        {
                            NewBattleManager.Instance.rtsCamera.Follow(action.Attacker.transform, false);
                            NewBattleManager.Instance.rtsCamera.Distance = 0.6f;
                        }
                    }
                    actionComplete();
                    break;
                }
            // Sets distance 1.2 unconditionally, even with screen effects off.
            case eBattleActionState.ZOOMOUT_ACTION:
                {
                    NewBattleManager.Instance.rtsCamera.Distance = 1.2f;
                    actionComplete();
                    break;
                }

            // Melee skill camera. The range type comes from the slot 1 or slot 2 fields of the
            // character or monster table, chosen by iUsedSkillIndex. The step waits 0.2 seconds,
            // or none with effects off.
            case eBattleActionState.SET_MELEE_CAMERA_SKILL_ACTION:
                {
                    ActionTargetInfo action = (ActionTargetInfo)item.itemObject;
                    float delay = 0.2f;
                    if (!SystemSettingMgr.bScreenEffectOff)
                    {
                        int skilltype = 0;
                        if (action.Attacker.IsTypeCharacter())
                        {
                            P3Character charObj = (P3Character)action.Attacker._P3Base;
                            if (action.Attacker.iUsedSkillIndex == 1)
                            {
                                skilltype = charObj.tiCharacter.default_skill_range_type;
                            }
                            else
                            {
                                skilltype = charObj.tiCharacter.default_skill2_range_type;
                            }
                        }
                        else
                        {
                            P3Monster monsObj = (P3Monster)action.Attacker._P3Base;
                            if (action.Attacker.iUsedSkillIndex == 1)
                            {
                                skilltype = monsObj.tiMonster.default_skill_range_type;
                            }
                            else
                            {
                                skilltype = monsObj.tiMonster.default_skill2_range_type;
                            }
                        }
                        // For range type 1, the camera follows a new object tagged FollowObject,
                        // placed halfway between attacker and defender on x at the attacker's y
                        // and z; attacker x 2 and defender x 6 give 4. RESET_CAMERA_ACTION finds
                        // and destroys it by that tag.
                        if (skilltype == 1)
                        {
                            GameObject finalTargetPoint = new GameObject("FollowObject");
                            finalTargetPoint.tag = "FollowObject";
                            finalTargetPoint.transform.position = new Vector3(action.Attacker.transform.position.x +
                                                                                (action.Defender.transform.position.x - action.Attacker.transform.position.x) / 2,
                                                                                action.Attacker.transform.position.y,
                                                                                action.Attacker.transform.position.z);
                            NewBattleManager.Instance.rtsCamera.Follow(finalTargetPoint.transform, false);
                        }
                    }
                    else
                    {
                        delay = 0.0f;
                    }
                    Invoke("actionComplete", delay);
                    break;
                }

            // Follows the attacker at distance 0.7 unless screen effects are off, then completes.
            case eBattleActionState.CAMERA_SKILL_ACTION:
                {
                    ActionTargetInfo action = (ActionTargetInfo)item.itemObject;
                    if (!SystemSettingMgr.bScreenEffectOff)
                    {
                        NewBattleManager.Instance.rtsCamera.Follow(action.Attacker.transform, false);
                        NewBattleManager.Instance.rtsCamera.Distance = 0.7f;
                    }

                    actionComplete();
                    break;
                }

            // Focuses the camera on the target of the owner's current strike, indexed by
            // NowTurnAttackCount, at distance 0.7. This runs even with screen effects off.
            case eBattleActionState.CAMERA_CRITICAL_ACTION:
                {
                    SingleAction action = (SingleAction)item.itemObject;
                    NewBattleBase owner = action._BattleBase;
                    NewBattleManager.Instance.rtsCamera.Distance = 0.7f;

                    int aTurnCount = owner.NowTurnAttackCount;
                    NewBattleManager.Instance.rtsCamera.Follow(owner.GetTarget(aTurnCount).GetComponent<NewBattleBase>().gameObject.transform, false);

                    actionComplete();
                    break;
                }
            // When following, the temporary follow object is destroyed if present, following ends,
            // the camera resets and the step waits 0.2 seconds. Otherwise the same reset happens
            // and the step ends at once.
            case eBattleActionState.RESET_CAMERA_ACTION:
                {
                    if (NewBattleManager.Instance.rtsCamera.IsFollowing == true)
                    {
                        GameObject zf = GameObject.FindGameObjectWithTag("FollowObject");
                        if (zf)
                        {
                            DestroyObject(zf);
                        }

                        NewBattleManager.Instance.rtsCamera.EndFollow();
                        NewBattleManager.Instance.rtsCamera.ResetToInitialValues(true, false);

                        Invoke("actionComplete", 0.2f);
                        break;
                    }
                    else
                    {
                        NewBattleManager.Instance.rtsCamera.EndFollow();
                        NewBattleManager.Instance.rtsCamera.ResetToInitialValues(true, false);
                    }
                    actionComplete();
                    break;
                }
            // A skipped turn: effect durations advance and the skip is announced. The END variant
            // also plays idle, and an unchanged-state packet is sent when packets are on. Waits
            // 0.5 seconds.
            case eBattleActionState.IGNORE_TURN_ACTION:
            case eBattleActionState.IGNORE_TURN_END_ACTION:
                {
                    SingleAction action = (SingleAction)item.itemObject;
                    NewBattleBase owner = action._BattleBase;

                    owner.UpdateSkillEffectList();

                    NewBattleManager.Instance.TalkMgr.Talk(owner, (eBattleActionState)item.ActionType, null);
                    if (item.ActionType == (int)eBattleActionState.IGNORE_TURN_END_ACTION)
                    {
                        owner._Bone.Play(owner.GetAniName(AniType.eIdle));
                    }

                    if (P3GlobalDatas.IsSendBattlePacket == true)
                    {
                        SendNothingBattlePacket(owner);
                    }

                    Invoke("actionComplete", 0.5f);
                    break;
                }
            // Calls ResetResist on the unit and completes.
            case eBattleActionState.RESET_RESIST:
                {
                    SingleAction action = (SingleAction)item.itemObject;
                    action._BattleBase.ResetResist();
                    actionComplete();
                    break;
                }
            // Calls ClearSkillEffect on the owner and completes.
            case eBattleActionState.CLEAR_BUFF_EFFECT:
                {
                    SingleAction action = (SingleAction)item.itemObject;
                    NewBattleBase owner = action._BattleBase;
                    owner.ClearSkillEffect();
                    actionComplete();

                    break;
                }
            // The same 1000 unit slide to the right over 0.8 seconds as MOVE_OUT_ACTION, completed
            // by the tween.
            case eBattleActionState.GIAINT_RETREAT_MOVE:
                {
                    SingleAction action = (SingleAction)item.itemObject;
                    NewBattleBase action_owner = action._BattleBase;
                    Vector3 moveOutVec = action_owner.transform.localPosition;

                    moveOutVec.x += 1000;

                    Id = LeanTween.moveLocal(action_owner.gameObject, moveOutVec, 0.8f).setEase(LeanTweenType.easeOutQuad).setOnComplete(actionComplete).id;

                    listUniqueId.Add(Id);
                    break;
                }
            // Removes a retreating unit much like an enemy death, but without quest counting or
            // the auto skill reset. It always uses RemoveMonstserLiveList and completes at once.
            case eBattleActionState.GIAINT_RETREAT_RETURNOBJ:
                {
                    SingleAction action = (SingleAction)item.itemObject;
                    NewBattleBase defender = action._BattleBase;

                    defender._Bone.transform.localScale = Vector3.one;
                    defender._Bone.transform.localPosition = Vector3.zero;

                    defender.RestoreHitColor();
                    int index = defender.iBattleSlotIndex;

                    NewBattleManager.Instance.uiBattleHpMgr.EnemyGage[index].transform.parent =
                                NewBattleManager.Instance.uiBattleHpMgr.goRootMonsterHP.transform;
                    NewBattleManager.Instance.uiBattleHpMgr.MonsterHpGage[index].transform.localScale = Vector3.one;
                    NewBattleManager.Instance.uiBattleHpMgr.SetActiveEnemyGage(index, false);
                    NewBattleManager.Instance.uiBattleHpMgr.DeathClear(index);

                    defender.ResetBattleData();
                    defender.ReturnShadowObj();
                    NewBattleManager.Instance.RemoveMonstserLiveList(defender);
                    actionComplete();
                    break;
                }
            // Applies every stolen buff to the owner. Cooldowns shrink as in ADD_SKILL_DATA,
            // INVINCIBLE sets up shields, and remaining turns drop by one; then the buff and its
            // stats are added. The list is cleared afterwards so the same buffs are not applied
            // again.
            case eBattleActionState.SKILL_STEAL:
                {
                    SingleAction action = (SingleAction)item.itemObject;
                    NewBattleBase owner = action._BattleBase;
                    for (int i = 0; i < owner.m_SkillStealList.Count; i++)
                    {
                        if (owner.m_SkillStealList[i]._SkillData.skillEffectType == eSkillEffectType.COOLTIME_FAST)
                        {
                            if (owner.tiSkill[1] != null)
                            {
                                float value = owner.m_SkillStealList[i]._SkillData.GetResultSkillVar_b(owner._P3Base.arrSkillDatas[1].cooltime);
                                owner.AutoSkillData[1].fSkillCoolTime = owner.AutoSkillData[1].fSkillCoolTime - value;
                            }
                            if (owner.tiSkill[2] != null)
                            {
                                float value = owner.m_SkillStealList[i]._SkillData.GetResultSkillVar_b(owner._P3Base.arrSkillDatas[2].cooltime);
                                owner.AutoSkillData[2].fSkillCoolTime = owner.AutoSkillData[2].fSkillCoolTime - value;
                            }
                            if (owner.IsPlayer())
                            {
                                NewBattleManager.Instance.uiBattleBottomMgr.RefreshSkillCoolTime(owner.iBattleSlotIndex);
                            }
                        }
                        else if (owner.m_SkillStealList[i]._SkillData.skillEffectType == eSkillEffectType.INVINCIBLE)
                        {
                            owner.SetShieldHP();
                            if (owner.IsPlayer())
                            {
                                NewBattleManager.Instance.uiBattleHpMgr.PlayerHpGage[owner.iBattleSlotIndex].ShieldHpGageEnabled(true);
                            }
                            else
                            {
                                NewBattleManager.Instance.uiBattleHpMgr.MonsterHpGage[owner.iBattleSlotIndex].ShieldHpGageEnabled(true);
                            }
                        }

                        // Turn counts: 3 becomes 2, and 1 stays 1 because of the clamp's lower
                        // bound.
                        int chance = (int)owner.m_SkillStealList[i]._SkillData.iSkillEffectTurn;
                        owner.m_SkillStealList[i]._SkillData.iSkillEffectTurn = Mathf.Clamp(chance - 1, 1, chance);

                        owner.AddSkillEffectList(owner.m_SkillStealList[i]._SkillData);
                        owner.SetCombatStatsEffect(owner.m_SkillStealList[i]._SkillData);

                        eSkillEffectType addSkillType = eSkillEffectType._None;
                        eSkillTargetType addTargetType = eSkillTargetType.Ally;
                        P3TISkillLearnEffect skilllearneffect = P3TableMgr.Instance.GetSkillLearnEffect((int)addSkillType);
                        if (skilllearneffect != null)
                        {
                            EffectRenderType addEffectRenderType = GetRenderType(skilllearneffect.target, (int)addTargetType);
                            Transform addTempTransForm = null;
                            addTempTransForm = owner.transform;
                            if (skilllearneffect.invoke_effect.Length > 0)
                            {
                                string addEffectStr = string.Format("{0}", skilllearneffect.invoke_effect);
                                Vector3 vOffset = new Vector3(skilllearneffect.invoke_effect_x, skilllearneffect.invoke_effect_y, 0);
                                P3EffectManager.Instance.AddEffect(addEffectStr, 0.0f, addTempTransForm,
                                                                    vOffset, 0.0f,
                                                                    addEffectRenderType,
                                                                    (eSkillEffectType)skilllearneffect.effect_type,
                                                                    false);
                            }
                            if (skilllearneffect.continue_effect.Length > 0)
                            {
                                if (owner.IshaveKeepAliveEffect((eSkillEffectType)skilllearneffect.effect_type) == false)
                                {
                                    string addEffectStr = string.Format("{0}", skilllearneffect.continue_effect);
                                    Vector3 vOffset = new Vector3(skilllearneffect.continue_effect_x, skilllearneffect.continue_effect_y, 0);
                                    eSkillEffectType effectType = (eSkillEffectType)skilllearneffect.effect_type;

                                    if (effectType == eSkillEffectType.ATT_DOWN ||
                                        effectType == eSkillEffectType.DEF_DOWN ||
                                        effectType == eSkillEffectType.AGGRO ||
                                        effectType == eSkillEffectType.VAMPIRE ||
                                        effectType == eSkillEffectType.DAMAGE)
                                    {
                                        P3EffectManager.Instance.AddEffect(addEffectStr, -1.0f, addTempTransForm,
                                                                vOffset, 0.0f,
                                                                addEffectRenderType,
                                                                (eSkillEffectType)skilllearneffect.effect_type,
                                                                true, true);
                                    }
                                    else
                                    {
                                        P3EffectManager.Instance.AddEffect(addEffectStr, -1.0f, addTempTransForm,
                                                                    vOffset, 0.0f,
                                                                    addEffectRenderType,
                                                                    (eSkillEffectType)skilllearneffect.effect_type,
                                                                    true);
                                    }
                                }
                            }
                        }
                    }
                    NewBattleManager.Instance.UpdateFormationPointForSingle(owner);

                    if (owner.IsPlayer())
                    {
                        NewBattleManager.Instance.uiBattleHpMgr.PlayerBuffInconUpdate(owner.iBattleSlotIndex);
                    }
                    else
                    {
                        NewBattleManager.Instance.uiBattleHpMgr.EnemyBuffInconUpdate(owner.iBattleSlotIndex);
                    }

                    owner.m_SkillStealList.Clear();
                    actionComplete();
                    break;
                }
            // Removes each effect listed in m_SkillLostList from the owner, then empties the list.
            case eBattleActionState.SKILL_LOST:
                {
                    SingleAction action = (SingleAction)item.itemObject;
                    NewBattleBase owner = action._BattleBase;
                    for (int i = 0; i < owner.m_SkillLostList.Count; i++)
                    {
                        owner.RemoveSkillEffetList(owner.m_SkillLostList[i]);
                    }

                    owner.m_SkillLostList.Clear();
                    actionComplete();
                    break;
                }
            // Copies a harmful effect onto the owner unless IsMissMessRate, comparing the skill
            // grade with the owner's grade, returns true. On that result nothing is shown and the
            // step only completes.
            case eBattleActionState.BADSKILL_COPY_ACTION:
                {
                    ActionSkillInfo action = (ActionSkillInfo)item.itemObject;
                    eSkillEffectType effectType = eSkillEffectType._None;
                    eSkillTargetType targetType = eSkillTargetType._None;
                    NewBattleBase owner = action.BattleBase;

                    int checkgrade = action.SkillInfo.SkillGrade;
                    // When the copy goes ahead, it is added with its visual, stats, formation
                    // points and icons, and the skill button lock is updated.
                    bool is_MissMess = NewSkillManager.Instance.IsMissMessRate(checkgrade, owner.Grade);

                    if (is_MissMess == false)
                    {
                        effectType = action.SkillInfo.skillEffectType;
                        targetType = action.SkillInfo.skillTargetType;
                        int chance = (int)action.SkillInfo.iSkillEffectTurn;
                        // One turn fewer, never below 1: 4 becomes 3, 1 stays 1. SetSkillTurn
                        // stores the result before the effect is added.
                        int currChance = Mathf.Clamp(chance - 1, 1, chance);

                        action.SetSkillTurn(currChance);

                        owner.AddSkillEffectList(action.SkillInfo);

                        P3TISkillLearnEffect skilllearneffect = P3TableMgr.Instance.GetSkillLearnEffect((int)effectType);
                        if (skilllearneffect != null)
                        {
                            Transform AddtempTrsForm = null;
                            EffectRenderType addEffectRenderType = GetRenderType(skilllearneffect.target, (int)targetType);
                            AddtempTrsForm = owner.transform;
                            if (addEffectRenderType == EffectRenderType.AllyScreen)
                            {
                                AddtempTrsForm = NewBattleManager.Instance.GlobalEffectRoot_Hero.transform;
                            }
                            else if (addEffectRenderType == EffectRenderType.EnemyScreen)
                            {
                                AddtempTrsForm = NewBattleManager.Instance.GlobalEffectRoot_Enemy.transform;
                            }
                            else if (addEffectRenderType == EffectRenderType.CenterScreen)
                            {
                                AddtempTrsForm = NewBattleManager.Instance.GlobalEffectRoot_Center.transform;
                            }

                            if (skilllearneffect.invoke_effect.Length > 0)
                            {
                                string addEffectStr = string.Format("{0}", skilllearneffect.invoke_effect);
                                Vector3 vOffset = new Vector3(skilllearneffect.invoke_effect_x, skilllearneffect.invoke_effect_y, 0);
                                P3EffectManager.Instance.AddEffect(addEffectStr, 0.0f, AddtempTrsForm,
                                                                    vOffset, 0.0f,
                                                                    addEffectRenderType,
                                                                    (eSkillEffectType)skilllearneffect.effect_type,
                                                                    false);
                            }
                            if (skilllearneffect.continue_effect.Length > 0)
                            {
                                if (owner.IshaveKeepAliveEffect((eSkillEffectType)skilllearneffect.effect_type) == false)
                                {
                                    string addEffectStr = string.Format("{0}", skilllearneffect.continue_effect);
                                    Vector3 vOffset = new Vector3(skilllearneffect.continue_effect_x, skilllearneffect.continue_effect_y, 0);

                                    eSkillEffectType RunningEffectType = (eSkillEffectType)skilllearneffect.effect_type;
                                    if (RunningEffectType == eSkillEffectType.ATT_DOWN ||
                                        RunningEffectType == eSkillEffectType.DEF_DOWN ||
                                        RunningEffectType == eSkillEffectType.AGGRO ||
                                        RunningEffectType == eSkillEffectType.VAMPIRE ||
                                        RunningEffectType == eSkillEffectType.DAMAGE)
                                    {
                                        P3EffectManager.Instance.AddEffect(addEffectStr, -1.0f, AddtempTrsForm,
                                                                vOffset, 0.0f,
                                                                addEffectRenderType,
                                                                (eSkillEffectType)skilllearneffect.effect_type,
                                                                true, true);
                                    }
                                    else
                                    {
                                        P3EffectManager.Instance.AddEffect(addEffectStr, -1.0f, AddtempTrsForm,
                                                                    vOffset, 0.0f,
                                                                    addEffectRenderType,
                                                                    (eSkillEffectType)skilllearneffect.effect_type,
                                                                    true);
                                    }
                                }
                            }
                        }

                        owner.SetCombatStatsEffect(action.SkillInfo);
                        NewBattleManager.Instance.UpdateFormationPointForSingle(owner);
                        if (owner.IsPlayer())
                        {
                            NewBattleManager.Instance.uiBattleHpMgr.PlayerBuffInconUpdate(owner.iBattleSlotIndex);
                        }
                        else
                        {
                            NewBattleManager.Instance.uiBattleHpMgr.EnemyBuffInconUpdate(owner.iBattleSlotIndex);
                        }
                        // COOLTIME_SLOW lengthens the slot 1 and slot 2 cooldowns by the same
                        // GetResultSkillVar_b amount that COOLTIME_FAST subtracts.
                        if (effectType == eSkillEffectType.COOLTIME_SLOW)
                        {
                            if (owner != null)
                            {
                                if (owner.tiSkill[1] != null)
                                {
                                    float value = action.SkillInfo.GetResultSkillVar_b(owner._P3Base.arrSkillDatas[1].cooltime);
                                    owner.AutoSkillData[1].fSkillCoolTime = owner.AutoSkillData[1].fSkillCoolTime + value;
                                }
                                if (owner.tiSkill[2] != null)
                                {
                                    float value = action.SkillInfo.GetResultSkillVar_b(owner._P3Base.arrSkillDatas[2].cooltime);
                                    owner.AutoSkillData[2].fSkillCoolTime = owner.AutoSkillData[2].fSkillCoolTime + value;
                                }
                                if (owner.IsPlayer())
                                {
                                    NewBattleManager.Instance.uiBattleBottomMgr.RefreshSkillCoolTime(owner.iBattleSlotIndex);
                                }
                            }
                        }

                        if (owner.IsPlayer() == true)
                        {
                            if (NewSkillManager.Instance.IsSkillActionAvailable(action.SkillInfo.skillEffectType))
                            {
                                if (owner.bIsSkillBtnLock == true && NewSkillManager.Instance.IsSkillActionAvailable(owner))
                                {
                                    P3GlobalBattleDatas.UIBattleBottomMgr.aScriptUIBattleHeroMgr[owner.iBattleSlotIndex].ClearSileceMode();
                                    owner.bIsSkillBtnLock = false;
                                }
                            }
                            else
                            {
                                if (NewBattleManager.Instance.NowSkillClickedChar == owner)
                                {
                                    NewBattleManager.Instance.NowSkillClickedChar = null;
                                }
                                owner.bIsSkillBtnLock = true;
                                P3GlobalBattleDatas.UIBattleBottomMgr.aScriptUIBattleHeroMgr[owner.iBattleSlotIndex].SetSilenceMode();
                            }
                            owner.IsReadyAddStateBuff = false;
                        }

                        // A copied effect wakes a sleeping owner, and the state animation is
                        // replayed in both branches.
                        if (owner.IshaveBuff(eSkillEffectType.SLEEP) == true)
                        {
                            owner.RemoveSkillEffetList(eSkillEffectType.SLEEP);
                            owner.SetStateAniName(owner.GetOrderingSkillState());
                            owner.Flip(owner.StateAniName);
                        }
                        else
                        {
                            owner.SetStateAniName(owner.GetOrderingSkillState());
                            owner.Flip(owner.StateAniName);
                        }
                    }

                    actionComplete();
                    break;
                }
        }
    }

    /// <summary>
    /// Summon entrance, run as a coroutine so it can pause between phases. About two seconds pass
    /// between the start and actionComplete.
    /// </summary>
    private IEnumerator SummonTest(SingleMoveAction action)
    {
        action.Owner.transform.localPosition = action.vecMovePos;
        GameObject go = MemoryPool.instance.AddObject("fx_new/summon 1", action.Owner.goRootBone.transform);
        if (action.Owner.IsPlayer() == true)
        {
            go.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        }
        else
        {
            go.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        }

        // After 1 second the unit turns visible with SetColor(false), which differs from
        // INIT_BATTLE_POSITION's SetColor(true).
        yield return new WaitForSeconds(1f);
        action.Owner.SetColor(false);
        action.Owner.EnableObject(true);
        // Two 720-degree spins of 0.5 seconds each around a point offset on x; the second is
        // delayed 0.5 seconds so the spins run back to back. Meanwhile UpdateMeshColor receives
        // values from 0 to 1 over 1 second.
        LeanTween.rotateAround(action.Owner._Bone.gameObject, Vector3.up, 720.0f, 0.5f)
            .setPoint(new Vector3(-0.2290975f, 0, 0)).setEase(LeanTweenType.linear);
        LeanTween.rotateAround(action.Owner._Bone.gameObject, Vector3.up, 720.0f, 0.5f).setDelay(0.5f)
            .setPoint(new Vector3(-0.2290975f, 0, 0)).setEase(LeanTweenType.linear);
        LeanTween.value(action.Owner.gameObject, "UpdateMeshColor", 0f, 1f, 1f);
        yield return new WaitForSeconds(1.0f);
        actionComplete();
    }

    private void SkillComboEffect()
    {
        if (lastSkillAction != null && lastSkillAction.Attacker.IsPlayer() == true)
        {
            Transform defenderPos = lastSkillAction.Defender._Bone.GetBoneTransform("Body");
            if (defenderPos == null)
            {
                defenderPos = lastSkillAction.Defender._Bone.GetBoneTransform("Body");
            }
            if (NewBattleManager.Instance.SkillComboCount >= 2)
            {
            }
            else if (NewBattleManager.Instance.SkillComboCount >= 5)
            {
            }
            else if (NewBattleManager.Instance.SkillComboCount >= 9)
            {
            }
        }
    }

    private void SkillHealComboEffect()
    {
        if (lastSkillAction != null && lastSkillAction.Attacker.IsPlayer() == true)
        {
            Transform defenderPos = lastSkillAction.Defender._Bone.GetBoneTransform("Body");
            if (defenderPos == null)
            {
                defenderPos = lastSkillAction.Defender._Bone.GetBoneTransform("Body");
            }
            if (NewBattleManager.Instance.SkillComboCount >= 2)
            {
            }
            else if (NewBattleManager.Instance.SkillComboCount >= 5)
            {
            }
            else if (NewBattleManager.Instance.SkillComboCount >= 9)
            {
            }
        }
    }

    /// <summary>
    /// Returns an empty string unless is_ElementDamage is true. Otherwise it returns an opening
    /// "(+", the attacker element's font string, the defender's elementDamaged value and a closing
    /// ")".
    /// </summary>
    string GetDamagefontStr(ActionDamageInfo info, bool is_ElementDamage)
    {
        string str = string.Empty;
        int attackerElement = (int)info.Attacker.ElementType;

        if (is_ElementDamage == true)
        {
            str = string.Format("(+{0}{1})", P3String.GetElementNameFontString((eElement)attackerElement), info.Defender.elementDamaged);
        }
        return str;
    }

    /// <summary>
    /// Empty unless is_ElementDamage is true. Then it returns the attacker and defender element
    /// names joined by an arrow, a line break, and a line carrying the dungeon element rate.
    /// </summary>
    string GetDamageInfoStr(ActionDamageInfo info, bool is_critical, bool is_ElementDamage)
    {
        string str = string.Empty;

        int attackerElement = (int)info.Attacker.ElementType;
        int defenderElement = (int)info.Defender.ElementType;

        if (is_ElementDamage == true)
        {
            str += string.Format("{0}->{1}\n데미지 {2}% 증가", P3String.GetElementNameString((eElement)attackerElement), P3String.GetElementNameString((eElement)defenderElement), P3GlobalBattleDatas._puzzlelogic.DungeonElementRate);
        }
        return str;
    }

    /// <summary>
    /// Reports a unit's state after a skipped turn: one state with current hp, skill 0 and an hp
    /// change of 0, with the unit as its own attacker. Players are identified by their character
    /// serial, enemies by battle slot index.
    /// </summary>
    private void SendNothingBattlePacket(NewBattleBase owner)
    {
        ArrayList states = new ArrayList();
        if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eDungeon ||
            P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eSuperBoss)
        {
            if (owner.IsPlayer())
            {
                BattleStateSimple state = new BattleStateSimple();
                state.hp = (int)owner.hp;
                P3Character p3Char = (P3Character)owner._P3Base;
                state.sn = p3Char.iSN;
                state.skill = 0;
                state.attacker_sn = p3Char.iSN;
                state.is_monster = false;
                state.hp_variable = 0;
                state.is_buff = false;
                Debug.Log("SendNothingBattlePacket sn(" + state.sn + ") skill(" + state.skill + ") att_sn(" + state.attacker_sn + ")IsMonster" + state.is_monster + ") HP(" + state.hp + ") HP_Val (" + state.hp_variable + ")");
                states.Add(state);
            }
            else
            {
                BattleStateSimple state = new BattleStateSimple();
                state.hp = (int)owner.hp;
                state.sn = owner.iBattleSlotIndex;
                state.skill = 0;
                state.attacker_sn = owner.iBattleSlotIndex;
                state.is_monster = true;
                state.hp_variable = 0;
                state.is_buff = false;
                Debug.Log("MonsterStateSimple sn(" + state.sn + ") skill(" + state.skill + ") att_sn(" + state.attacker_sn + ")IsMonster" + state.is_monster + ") HP(" + state.hp + ") HP_Val (" + state.hp_variable + ")");
                states.Add(state);
            }
        }
        else if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.ePVP)
        {
            if (owner.IsPlayer())
            {
                PvPBattleStateSimple state = new PvPBattleStateSimple();
                state.hp = (int)owner.hp;
                P3Character p3Char = (P3Character)owner._P3Base;
                state.sn = p3Char.iSN;
                state.skill = 0;
                state.attacker_sn = p3Char.iSN;
                state.is_my_hero = true;
                state.hp_variable = 0;
                state.is_buff = false;
                Debug.Log("SendNothingBattlePacket sn(" + state.sn + ") skill(" + state.skill + ") att_sn(" + state.attacker_sn + ")IsMonster" + state.is_my_hero + ") HP(" + state.hp + ") HP_Val (" + state.hp_variable + ")");
                states.Add(state);
            }
            else
            {
                PvPBattleStateSimple state = new PvPBattleStateSimple();
                state.hp = (int)owner.hp;
                state.sn = owner.iBattleSlotIndex;
                state.skill = 0;
                state.attacker_sn = owner.iBattleSlotIndex;
                state.is_my_hero = false;
                state.hp_variable = 0;
                state.is_buff = false;
                Debug.Log("MonsterStateSimple sn(" + state.sn + ") skill(" + state.skill + ") att_sn(" + state.attacker_sn + ")IsMonster" + state.is_my_hero + ") HP(" + state.hp + ") HP_Val (" + state.hp_variable + ")");
                states.Add(state);
            }
        }
        // Dungeon and super boss build BattleStateSimple, and PvP builds PvPBattleStateSimple with
        // is_my_hero; any other scene builds nothing and sends nothing. The request follows scene
        // and side and is stamped with the local current time.
        if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eDungeon)
        {
            if (owner.IsPlayer())
            {
                BattleNetWork.Instance.ReqDungeonMemberStatus(states, true, System.DateTime.Now);
            }
            else
            {
                BattleNetWork.Instance.ReqDungeonMonsterStatus(states, true, System.DateTime.Now);
            }
        }
        else if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eSuperBoss)
        {
            if (owner.IsPlayer())
            {
                BattleNetWork.Instance.ReqSuperBossMemberStatus(states, true, System.DateTime.Now);
            }
            else
            {
                BattleNetWork.Instance.ReqSuperBossMonsterStatus(states, true, System.DateTime.Now);
            }
        }
        else if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.ePVP)
        {
            if (owner.IsPlayer())
            {
                BattleNetWork.Instance.ReqPvPMyHeroStatus(states, true, System.DateTime.Now);
            }
            else
            {
                BattleNetWork.Instance.ReqPvPVSHeroStatus(states, true, System.DateTime.Now);
            }
        }
    }

    /// <summary>
    /// Reports one hit for dungeon and super boss. It sends the defender's hp, the skill index, the
    /// attacker serial and side, the signed HP change and the buff flag, and forwards the hit's
    /// timestamp settings.
    /// </summary>
    private void SendNormalBattlePacket(ActionDamageInfo info)
    {
        if (info.Defender.IsPlayer())
        {
            BattleStateSimple state = new BattleStateSimple();
            state.hp = (int)info.Defender.hp;

            P3Character p3Char = (P3Character)info.Defender._P3Base;
            state.sn = p3Char.iSN;

            state.skill = info.Damage.iSkill_index;
            state.attacker_sn = info.Damage.iTarget_sn;
            state.is_monster = info.Damage.bTarget_isEnemy;
            // The cast truncates toward zero, so -45.7 is sent as -45.
            state.hp_variable = (int)info.Damage.fDamage;
            state.is_buff = info.Damage.bIs_buff;
            state.is_double_attack = false;

            // is_double_attack is true when the attacker is on its second or later strike of the
            // turn.
            if (info.Attacker.NowTurnAttackCount > 1)
            {
                state.is_double_attack = true;
            }

            Debug.Log("PlayerStateSimple sn(" + state.sn + ") skill(" + state.skill + ") att_sn(" + state.attacker_sn + ")IsMonster" + state.is_monster + ") HP(" + state.hp + ") HP_Val (" + state.hp_variable + ") double_attack (" + state.is_double_attack + ")");

            ArrayList states = new ArrayList();
            states.Add(state);
            if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eDungeon)
            {
                BattleNetWork.Instance.ReqDungeonMemberStatus(states, info.Damage.UsingDamageTimeStamp, info.Damage.DamageTimeStamp);
            }
            else if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eSuperBoss)
            {
                BattleNetWork.Instance.ReqSuperBossMemberStatus(states, info.Damage.UsingDamageTimeStamp, info.Damage.DamageTimeStamp);
            }
        }
        else
        {
            BattleStateSimple state = new BattleStateSimple();
            state.hp = (int)info.Defender.hp;
            state.sn = info.Defender.iBattleSlotIndex;
            state.skill = info.Damage.iSkill_index;
            state.attacker_sn = info.Damage.iTarget_sn;
            state.is_monster = info.Damage.bTarget_isEnemy;
            state.hp_variable = (int)info.Damage.fDamage;
            state.is_buff = info.Damage.bIs_buff;
            state.is_double_attack = false;

            if (info.Attacker.NowTurnAttackCount > 1)
            {
                state.is_double_attack = true;
            }
            Debug.Log("MonsterStateSimple sn(" + state.sn + ") skill(" + state.skill + ") att_sn(" + state.attacker_sn + ")IsMonster" + state.is_monster + ") HP(" + state.hp + ") HP_Val (" + state.hp_variable + ") double_attack (" + state.is_double_attack + ")");

            ArrayList states = new ArrayList();
            states.Add(state);
            if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eDungeon)
            {
                BattleNetWork.Instance.ReqDungeonMonsterStatus(states, info.Damage.UsingDamageTimeStamp, info.Damage.DamageTimeStamp);
            }
            else if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eSuperBoss)
            {
                BattleNetWork.Instance.ReqSuperBossMonsterStatus(states, info.Damage.UsingDamageTimeStamp, info.Damage.DamageTimeStamp);
            }
        }
    }

    /// <summary>
    /// PvP version. Both sides are characters, so the serial always comes from P3Character, and my
    /// heroes and opposing heroes go to separate requests.
    /// </summary>
    private void SendPvpBattlePacket(ActionDamageInfo info)
    {
        if (info.Defender.IsPlayer())
        {
            PvPBattleStateSimple state = new PvPBattleStateSimple();
            state.hp = (int)info.Defender.hp;
            P3Character p3Char = (P3Character)info.Defender._P3Base;
            state.sn = p3Char.iSN;
            state.skill = info.Damage.iSkill_index;
            state.attacker_sn = info.Damage.iTarget_sn;
            // is_my_hero is the negation of the attacker-is-enemy flag from the damage data.
            state.is_my_hero = !info.Damage.bTarget_isEnemy;
            state.hp_variable = (int)info.Damage.fDamage;
            state.is_double_attack = false;

            if (info.Attacker.NowTurnAttackCount > 1)
            {
                state.is_double_attack = true;
            }
            Debug.Log("Myhero PvPBattleStateSimple sn(" + state.sn + ") skill(" + state.skill + ") att_sn(" + state.attacker_sn + ")is_my_hero" + state.is_my_hero + ") HP(" + state.hp + ") HP_Val (" + state.hp_variable + ")");

            ArrayList states = new ArrayList();
            states.Add(state);
            // Logs the damage timestamp as server time and as ticks before sending.
            Debug.Log("Damage calc start time : " + Util.GetDateTimeNowByServer(info.Damage.DamageTimeStamp) + "(" + Util.GetDateTimeNowByServer(info.Damage.DamageTimeStamp).Ticks + ")" + info.Damage.UsingDamageTimeStamp);
            BattleNetWork.Instance.ReqPvPMyHeroStatus(states, info.Damage.UsingDamageTimeStamp, info.Damage.DamageTimeStamp);
        }
        else
        {
            PvPBattleStateSimple state = new PvPBattleStateSimple();
            state.hp = (int)info.Defender.hp;
            P3Character p3Char = (P3Character)info.Defender._P3Base;
            state.sn = p3Char.iSN;

            state.skill = info.Damage.iSkill_index;
            state.attacker_sn = info.Damage.iTarget_sn;
            state.is_my_hero = !info.Damage.bTarget_isEnemy;
            state.hp_variable = (int)info.Damage.fDamage;
            state.is_double_attack = false;

            if (info.Attacker.NowTurnAttackCount > 1)
            {
                state.is_double_attack = true;
            }
            Debug.Log("Enemy PvPBattleStateSimple sn(" + state.sn + ") skill(" + state.skill + ") att_sn(" + state.attacker_sn + ")is_my_hero" + state.is_my_hero + ") HP(" + state.hp + ") HP_Val (" + state.hp_variable + ")");

            ArrayList states = new ArrayList();
            states.Add(state);
            BattleNetWork.Instance.ReqPvPVSHeroStatus(states, info.Damage.UsingDamageTimeStamp, info.Damage.DamageTimeStamp);
        }
    }

    /// <summary>
    /// Picks the packet format by scene: dungeon and super boss share one, and PvP has its own.
    /// Other scene types send nothing from here.
    /// </summary>
    private void BattlePacket(ActionDamageInfo info)
    {
        switch (P3GlobalDatas.BattleSceneType)
        {
            case BattleSceneDefine.cSceneType.eDungeon:
                SendNormalBattlePacket(info);
                break;
            case BattleSceneDefine.cSceneType.ePVP:
                SendPvpBattlePacket(info);
                break;
            case BattleSceneDefine.cSceneType.eSuperBoss:
                SendNormalBattlePacket(info);
                break;
        }
    }

    /// <summary>
    /// Maps a learn-effect target string to a render type. Unknown strings fall back to TargetBody.
    /// Equals is called on name, so name must not be null.
    /// </summary>
    EffectRenderType GetRenderType(string name, int targettype)
    {
        EffectRenderType addEffectRenderType = EffectRenderType.TargetBody;
        // For screen, target type 1 draws on the enemy screen, 2 on the ally screen, and any other
        // value in the centre.
        if (name.Equals("target body"))
        {
            addEffectRenderType = EffectRenderType.TargetBody;
        }
        else if (name.Equals("screen"))
        {
            if (targettype == 1)	//Enemy
            {
                addEffectRenderType = EffectRenderType.EnemyScreen;
            }
            else if (targettype == 2)	//Ally
            {
                addEffectRenderType = EffectRenderType.AllyScreen;
            }
            else
            {
                addEffectRenderType = EffectRenderType.CenterScreen;
            }
        }
        else if (name.Equals("target root"))
        {
            addEffectRenderType = EffectRenderType.TargetRoot;
        }
        else if (name.Equals("weapon"))
        {
            addEffectRenderType = EffectRenderType.TargetWeapon;
        }
        return addEffectRenderType;
    }

    /// <summary>
    /// Does nothing outside a giant boss battle. Inside one, it recomputes the combined boss HP
    /// from scratch on each call.
    /// </summary>
    public void UpdateGiantBossHp()
    {
        if (NewBattleManager.Instance._giantBossMgr.IsGiantBoss())
        {
            NewBattleManager.Instance._giantBossMgr.CurrentGiantBossHP = 0f;
            for (int i = 0; i < NewBattleManager.Instance.m_EnemyLiveList.Count; i++)
            {
                NewBattleBase defender_ = NewBattleManager.Instance.m_EnemyLiveList[i];
                // Only enemies reporting IsLiveState count, starting from 0: live enemies at 300
                // and 200 and a non-live one give 500.
                if (defender_.IsLiveState())
                {
                    NewBattleManager.Instance._giantBossMgr.CurrentGiantBossHP += defender_.hp;
                }
            }
        }
    }
}
