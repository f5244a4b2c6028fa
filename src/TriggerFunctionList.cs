/*
 * Turns per-hit callbacks into battle actions; each callback receives the GameObject that raised
 * it. Most handlers climb two parents from that object to the character's GameObject and read its
 * NewBattleBase. They find the current target by NowTurnAttackCount for a normal attack, or use
 * the skill target otherwise. When AnimTriggerMgr has an editor target set, the hit handlers
 * instead send an editor-only action to a NewBattleActionManager, which is found once in the scene
 * and cached on AnimTriggerMgr. SendHitEventByAttack applies real damage, carried as a negative
 * number, and runs the follow-up skill checks. The DisplayHitMotion pair queue cosmetic hits built
 * on the running NoDamageHit total.
 */
using UnityEngine;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

public class TriggerFunctionList {

    public TriggerFunctionList() {

    }

    bool game_mode = false;

    // 싱글턴 인스턴스
    private static TriggerFunctionList instance = null;

    /// <summary>
    /// Created on first access and reused afterwards.
    /// </summary>
    public static TriggerFunctionList Instance {
        get {
            
            if (instance == null)
            {
                instance = new TriggerFunctionList();
            }
            return instance;
        }
    }

    public void SendHitEventByAttack(GameObject callerGO)
    {
        if( null == callerGO) { return; }

        // The callback comes from an object two levels below the character, so the grandparent is
        // the one holding NewBattleBase; both parents must exist.
        GameObject go = callerGO.transform.parent.parent.gameObject;
        callerGO = go;

        if (null != AnimTriggerMgr.Instance.goTargetForEditor)
        {
            // 이펙트 툴에서 강제로 지정한 타워 대상되는 캐릭터가 있으면 액션발행.
            if (null == AnimTriggerMgr.Instance.actionMgrForEditor)
            {
                // Searched for only once, then cached on AnimTriggerMgr for later hits.
                AnimTriggerMgr.Instance.actionMgrForEditor = UnityEngine.Object.FindObjectOfType(typeof(NewBattleActionManager)) as NewBattleActionManager;
            }

            ActionTargetInfo_ForEditor info = new ActionTargetInfo_ForEditor(callerGO, AnimTriggerMgr.Instance.goTargetForEditor, string.Empty, 0);
            AnimTriggerMgr.Instance.actionMgrForEditor.MakeAction(eBattleActionType.DAMAGED_FOR_EDITOR, info);
        }
        else
        {
            NewBattleBase nCallerChar_Attack = callerGO.GetComponent<NewBattleBase>();
            if( null == nCallerChar_Attack) { return; }

            // NowTurnAttackCount picks which of the attacker's targets this hit belongs to.
            ObscuredInt nCurIndex = nCallerChar_Attack.NowTurnAttackCount;
            NewBattleBase nCallerChar_Damaged = nCallerChar_Attack.GetTarget(nCurIndex);
            if( null == nCallerChar_Damaged) { return; }

            ObscuredFloat fprecalc_damage = nCallerChar_Attack.preCalcDamage;
            // The second attack of a turn (count 2) recomputes its damage instead of using
            // preCalcDamage. The result is cast to int and then negated, so a GetDamage of 12.7
            // becomes -12. The crit and evade cursors it produced are stored for the cursor choice
            // below.
            if( nCallerChar_Attack.NowTurnAttackCount == 2 )
            {
                int nCriCursor = 0;
                int nEvdCursor = 0;
                ObscuredFloat nNewDouleDamage = -(int)NewBattleManager.Instance.GetDamage(nCallerChar_Attack, nCallerChar_Damaged, 2, ref nCriCursor, ref nEvdCursor, false);
                nCallerChar_Attack.cursor_cri_double = nCriCursor;
                nCallerChar_Attack.cursor_evd_double = nEvdCursor;
                fprecalc_damage = nNewDouleDamage;
            }

            int cri_cursor = 0;
            int evd_cursor = 0;
            int db_cursor = nCallerChar_Attack.cursor_db_attack;
            // The second attack takes the crit and evade cursors just stored for it, and other
            // attacks take the regular ones. The added-skill cursor comes from
            // P3GlobalDatas.cServerRandomMgr, and all four cursors go into the damage info.
            int added_cursor = P3GlobalDatas.cServerRandomMgr.GetCurSor(ServerRandomMgr.eCursorType.added_skill);

            if (nCallerChar_Attack.NowTurnAttackCount == 2)
            {
                cri_cursor = nCallerChar_Attack.cursor_cri_double;
                evd_cursor = nCallerChar_Attack.cursor_evd_double;
            }
            else
            {
                cri_cursor = nCallerChar_Attack.cursor_cri;
                evd_cursor = nCallerChar_Attack.cursor_evd;
            }

            sDamage nDamageInfo = null;
            ActionDamageInfo info = null;
			nDamageInfo = new sDamage((float)fprecalc_damage, 0, 0, nCallerChar_Attack.GetSN(), nCallerChar_Attack.IsEnemy(), false, true, nCallerChar_Attack.HitActionType);
            nDamageInfo.SetCursorInfo(cri_cursor, evd_cursor, db_cursor, added_cursor);
            nDamageInfo.DamageTimeStamp = nCallerChar_Attack.LastNormalAttackTimeStamps;
            nDamageInfo.UsingDamageTimeStamp = true;
            // HitActionType is used up by this hit and reset, so the next hit does not inherit it.
            nCallerChar_Attack.HitActionType = eHitActiontype._None;

            info = new ActionDamageInfo(nCallerChar_Damaged, nCallerChar_Attack, nDamageInfo);

            // A hit becomes a miss when the attacker is in a miss state, the target only ignores
            // damage, or the damage is exactly 0. The HP update and the vampire, reflect and
            // shield checks run only for hits that land.
            if (NewSkillManager.Instance.IsAttackMissState(nCallerChar_Attack) || NewSkillManager.Instance.IsOnlyIgnoreDamage(nCallerChar_Damaged) || nDamageInfo.fDamage == 0f)
            {
                //miss invalid
                nDamageInfo.fDamage = 0f;

                if (NewSkillManager.Instance.IsOnlyIgnoreDamage(nCallerChar_Damaged))
                {
                    // A target that ignores damage still records the full precalculated damage as
                    // shield damage, while fDamage stays 0.
                    nDamageInfo.fShieldDamage = fprecalc_damage;
                }

                NewBattleManager.Instance.ActionController.MakeAction(eBattleActionType.MISSED, info);
            }
            else
            {
                // check despair
                if ( nCallerChar_Damaged.hp <= System.Math.Abs(nDamageInfo.fDamage))
                {
                    nCallerChar_Damaged.IsDeadReady = true;
                    NewBattleManager.Instance.ActionController.MakeAction(eBattleActionType.DEATH, info);
                }
                else
                {
                    NewBattleManager.Instance.ActionController.MakeAction(eBattleActionType.DAMAGED, info);
                }

                // Adding the negative damage lowers PreCalcHp, for example 100 + (-12) = 88.
                nCallerChar_Damaged.PreCalcHp += (float)nDamageInfo.fDamage;

                // 흡혈 스킬 체크
                NewBattleManager.Instance.VampireSkillProcess(nCallerChar_Attack, nCallerChar_Damaged);

                // 반사 스킬 체크
                if (System.Math.Abs(nDamageInfo.fDamage) > 0.0f && !NewSkillManager.Instance.IsOnlyIgnoreDamage(nCallerChar_Attack))
                {
                    NewBattleManager.Instance.ReflectSkillProcess(nCallerChar_Attack, nCallerChar_Damaged);
                }

                // 방어막 스킬 체크. noskill:true
                if (!NewSkillManager.Instance.IsOnlyIgnoreDamage(nCallerChar_Attack))
                {
                    NewBattleManager.Instance.ShieldSkillProcess(nCallerChar_Attack, nCallerChar_Damaged, false);
                }
            }

            // EMIT skill check
            if ( nCallerChar_Attack.IsLiveState()) {
                NewBattleManager.Instance.TurnSkillProcessForNormalAttack(nCallerChar_Attack);
            }

            // bc : form 갱신 : ATTACK 은 라운드 끝나고 처리됨... 여기서 처리
            if ( nCallerChar_Attack.IsPlayer() ) {
                if ( nDamageInfo.fDamage <= 0.0f ) {
                    NewBattleManager.Instance.EnemysTotalDamage += UnityEngine.Mathf.Abs( (int)nDamageInfo.fDamage );
                }
            } else {
                if ( nDamageInfo.fDamage <= 0.0f ) {
                    NewBattleManager.Instance.HerosTotalDamage += UnityEngine.Mathf.Abs( (int)nDamageInfo.fDamage );
                }
            }

            // 턴 누적치를 갱신해줌. 누적관련 정보도 갱신해야 하므로 바뀐 정보에 처리
            SingleAction action = new SingleAction();
            // Runs for hits and misses alike: it queues a turn-count update on the attacker before
            // MakeData is called.
            action.InitSingAction(nCallerChar_Attack);
            nCallerChar_Attack.AddSkillAction( eBattleActionType.UPDATE_SKILL_TURNCOUNT, action );

            nCallerChar_Attack.MakeData();
        }
    }

    public void SendHitEventBySkill(GameObject callerGO)
    {
        if (null == callerGO) { return; }
    }

    public void AttackAnimComplete(GameObject callerGO)
    {
        if (null == callerGO) { return; }

    }

    public void RangedAttackAnimComplete(GameObject callerGO)
    {
    }

    public void SkillAnimComplete(GameObject callerGO)
    {
        if (null == callerGO) { return; }
        
        // Uses the same grandparent lookup as the hit handlers.
        GameObject go = callerGO.transform.parent.parent.gameObject;
        callerGO = go;

        NewBattleBase nCallerChar = callerGO.GetComponent<NewBattleBase>();

        if (null == nCallerChar)
        {
            Debug.Log("null == NewBattleBase");
            return;
        }
                
        NewBattleBase nCallerChar_Damaged = nCallerChar.GetSkillTarget();
        if( null == nCallerChar_Damaged) { return; }
        
        int skTableIndex = nCallerChar.iUsedSkillIndex; //스킬번호 가져오기

        // An index of 0, or one at or past the end of arrSkillDatas, is only logged; CreateSkill
        // is still called with it.
        if (skTableIndex == 0 || nCallerChar._P3Base.arrSkillDatas.Length <= skTableIndex)
        {
            Debug.LogWarning("iUsedSkillIndex error");
            Debug.LogWarning("name " + nCallerChar.name);
            Debug.LogWarning("iBattleSlotIndex " + (int)nCallerChar.iBattleSlotIndex);
        }

        NewSkillManager.Instance.CreateSkill(nCallerChar, skTableIndex);
    }

    public void DisplayHitMotion(GameObject callerGO)
    {
        if (null == callerGO) { return; }

        GameObject go = callerGO.transform.parent.parent.gameObject;
        callerGO = go;

        if ( null != AnimTriggerMgr.Instance.goTargetForEditor )
        {
            // 이펙트 툴에서 강제로 지정한 타워 대상되는 캐릭터가 있으면 액션발행.
            if ( null == AnimTriggerMgr.Instance.actionMgrForEditor )
            {
                AnimTriggerMgr.Instance.actionMgrForEditor = UnityEngine.Object.FindObjectOfType( typeof( NewBattleActionManager ) ) as NewBattleActionManager;
            }

            ActionTargetInfo_ForEditor info = new ActionTargetInfo_ForEditor( callerGO, AnimTriggerMgr.Instance.goTargetForEditor, string.Empty, 0 );
            AnimTriggerMgr.Instance.actionMgrForEditor.MakeAction( eBattleActionType.NODAMAGED_HIT_FOR_EDITOR, info );
        }
        else
        {
            NewBattleBase nCallerChar = callerGO.GetComponent<NewBattleBase>();
            if( null == nCallerChar) { return; }

            NewBattleBase nCallerChar_Damaged = null;
            
            // The target also gets the attacker recorded back on it, through SetTarget for normal
            // attacks or SetSkillTarget for skills.
            if (nCallerChar.IsNormalAttack)
            {
                int cur_index = nCallerChar.NowTurnAttackCount;
                nCallerChar_Damaged = nCallerChar.GetTarget(cur_index);
                if (null != nCallerChar_Damaged) nCallerChar_Damaged.SetTarget(nCallerChar); // set hit attack character   
            }
            else
            {
                nCallerChar_Damaged = nCallerChar.GetSkillTarget();
                if (null != nCallerChar_Damaged) nCallerChar_Damaged.SetSkillTarget(nCallerChar); // set hit attack character   
            }
            
            if (null == nCallerChar_Damaged) { return; }

            ObscuredFloat fDamage = 0;
            // The number shown is cumulative: each hit adds to NoDamageHit and displays the new
            // total. Skills add Util.GetRandom(2, 10) directly. Normal attacks add the
            // precalculated damage divided by that random value, so 100 / 4 = 25 and then 100 / 5
            // = 20 shows 25 and then 45.
            if (nCallerChar.iUsedSkillIndex > 0)
            {
                //FX_01_02_09 : TWT multi hit 
                fDamage = Util.GetRandom(2, 10);
                nCallerChar.NoDamageHit += fDamage;
                fDamage = nCallerChar.NoDamageHit;
            }
            else
            {
                if (nCallerChar.NowTurnAttackCount == 2)
                {
                    // The second attack of a turn divides preCalcDamage2 rather than
                    // preCalcDamage.
                    fDamage = nCallerChar.preCalcDamage2 / Util.GetRandom(2, 10);
                }
                else
                {
                    fDamage = nCallerChar.preCalcDamage / Util.GetRandom(2, 10);
                }
                nCallerChar.NoDamageHit += fDamage;
                fDamage = nCallerChar.NoDamageHit;
            }

            sDamage nDamageInfo = null;
            ActionDamageInfo info = null;

			nDamageInfo = new sDamage((float)fDamage, 0, 0, nCallerChar.GetSN(), nCallerChar.IsEnemy(), false, false, nCallerChar.HitActionType);
            info = new ActionDamageInfo(nCallerChar_Damaged, nCallerChar, nDamageInfo);
            nCallerChar.HitActionType = eHitActiontype._None;

            bool isMissState = false;
            // Normal attacks and skills use different miss checks.
            if (nCallerChar.IsNormalAttack)
            {
                isMissState = NewSkillManager.Instance.IsAttackMissState(nCallerChar);
            }
            else
            {
                isMissState = NewSkillManager.Instance.IsSkillMissState(nCallerChar);
            }

            // Misses, targets that only ignore damage, and a zero running total all show a miss
            // message; otherwise NODAMAGED_HIT shows the hit. No HP changes here.
            if ( isMissState || NewSkillManager.Instance.IsOnlyIgnoreDamage(nCallerChar_Damaged) || fDamage == 0f)
            {
                //miss invalid
                nDamageInfo.fDamage = 0f;
                NewBattleManager.Instance.ActionController.MakeAction(eBattleActionType.MISS_MSG_ACTION, info);
            }
            else
            {
                NewBattleManager.Instance.ActionController.MakeAction(eBattleActionType.NODAMAGED_HIT, info);
            }
        }

    }

    public void DisplayHitMotionForGlobal(GameObject callerGO)
    {
        if (null == callerGO) { return; }

        GameObject go = callerGO.transform.parent.parent.gameObject;
        callerGO = go;

        if ( null != AnimTriggerMgr.Instance.goTargetForEditor )
        {
            // 이펙트 툴에서 강제로 지정한 타워 대상되는 캐릭터가 있으면 액션발행.
            if ( null == AnimTriggerMgr.Instance.actionMgrForEditor )
            {
                AnimTriggerMgr.Instance.actionMgrForEditor = UnityEngine.Object.FindObjectOfType( typeof( NewBattleActionManager ) ) as NewBattleActionManager;
            }

            ActionTargetInfo_ForEditor info = new ActionTargetInfo_ForEditor( callerGO, AnimTriggerMgr.Instance.goTargetForEditor, string.Empty, 0 );
            AnimTriggerMgr.Instance.actionMgrForEditor.MakeAction( eBattleActionType.NODAMAGED_HIT_FOR_EDITOR, info );
        }
        else
        {
            NewBattleBase nCallerChar = callerGO.GetComponent<NewBattleBase>();
            if( null == nCallerChar) { return; }

            NewBattleBase nCallerChar_Damaged = null;
            
            if (nCallerChar.IsNormalAttack)
            {
                int cur_index = nCallerChar.NowTurnAttackCount;
                nCallerChar_Damaged = nCallerChar.GetTarget(cur_index);
                if (null != nCallerChar_Damaged) nCallerChar_Damaged.SetTarget(nCallerChar); // set hit attack character   
            }
            else
            {
                nCallerChar_Damaged = nCallerChar.GetSkillTarget();
                if (null != nCallerChar_Damaged) nCallerChar_Damaged.SetSkillTarget(nCallerChar); // set hit attack character   
            }
            
            if (null == nCallerChar_Damaged) { return; }

            //global
            ObscuredFloat fDamage = Util.GetRandom(1, 10);
            nCallerChar.NoDamageHit += fDamage;
            fDamage = nCallerChar.NoDamageHit;

            sDamage nDamageInfo = null;
            ActionDamageInfo info = null;

			// The hit action type is fixed to _None here, and the attacker's HitActionType is left
			// unchanged.
			nDamageInfo = new sDamage((float)fDamage, 0, 0, nCallerChar.GetSN(), nCallerChar.IsEnemy(), false, false, eHitActiontype._None);

            // The victims are the opposite side: a non-player caster hits every character in
            // m_CharsLiveList, and a player caster hits every one in m_EnemyLiveList.
            if (!nCallerChar.IsPlayer())
            {
                foreach (NewBattleBase chara in NewBattleManager.Instance.m_CharsLiveList)
                {
                    info = new ActionDamageInfo(chara, nCallerChar, nDamageInfo);

                    // Every target is checked with IsSkillMissState, even for a normal attack. The
                    // test reads the local fDamage rather than nDamageInfo.fDamage, so zeroing it
                    // for one target does not make the remaining targets miss.
                    if (NewSkillManager.Instance.IsSkillMissState(nCallerChar) || NewSkillManager.Instance.IsOnlyIgnoreDamage(chara) || fDamage == 0f)
                    {
                        //miss invalid
                        nDamageInfo.fDamage = 0f;
                        NewBattleManager.Instance.ActionController.MakeAction(eBattleActionType.MISS_MSG_ACTION, info);
                    }
                    else
                    {
                        NewBattleManager.Instance.ActionController.MakeAction(eBattleActionType.NODAMAGED_HIT, info);
                    }
                }
            }
            else
            {
                foreach (NewBattleBase chara in NewBattleManager.Instance.m_EnemyLiveList)
                {
                    info = new ActionDamageInfo(chara, nCallerChar, nDamageInfo);

                    if (NewSkillManager.Instance.IsSkillMissState(nCallerChar) || NewSkillManager.Instance.IsOnlyIgnoreDamage(chara) || fDamage == 0f)
                    {
                        //miss invalid
                        nDamageInfo.fDamage = 0f;
                        NewBattleManager.Instance.ActionController.MakeAction(eBattleActionType.MISS_MSG_ACTION, info);
                    }
                    else
                    {
                        NewBattleManager.Instance.ActionController.MakeAction(eBattleActionType.NODAMAGED_HIT, info);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sets the first projectile's direction only when the caster has a current target, chosen the
    /// same way as in DisplayHitMotion.
    /// </summary>
    public void BeginProjectile(GameObject callerGO)
    {
        GameObject go = callerGO.transform.parent.parent.gameObject;
        callerGO = go;

        NewBattleBase nCallerChar = callerGO.GetComponent<NewBattleBase>();
        if( null == nCallerChar) { return; }

        NewBattleBase nCallerChar_Damaged = null;
        if (nCallerChar.IsNormalAttack)
        {
            int cur_index = nCallerChar.NowTurnAttackCount;
            nCallerChar_Damaged = nCallerChar.GetTarget(cur_index);
        }
        else
        {
            nCallerChar_Damaged = nCallerChar.GetSkillTarget();
        }

        if (null == nCallerChar_Damaged) { return; }

        nCallerChar.SetFirstProjectileDir();
    }

    /// <summary>
    /// Uses the same target check as BeginProjectile, but sets the direction of the second
    /// projectile.
    /// </summary>
    public void BeginProjectile_ADD(GameObject callerGO)
    {
        GameObject go = callerGO.transform.parent.parent.gameObject;
        callerGO = go;

        NewBattleBase nCallerChar = callerGO.GetComponent<NewBattleBase>();
        if (null == nCallerChar) { return; }

        NewBattleBase nCallerChar_Damaged = null;
        if (nCallerChar.IsNormalAttack)
        {
            int cur_index = nCallerChar.NowTurnAttackCount;
            nCallerChar_Damaged = nCallerChar.GetTarget(cur_index);
        }
        else
        {
            nCallerChar_Damaged = nCallerChar.GetSkillTarget();
        }

        if (null == nCallerChar_Damaged) { return; }

        nCallerChar.SetSecondProjectileDir();
    }
}
