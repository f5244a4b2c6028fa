/*
 * Base class for one cast of a battle skill: SetData binds the casting unit and its skill data and
 * fills the target list, and a subclass's execute then acts on those targets. The helpers turn
 * skill data into sDamage records stamped with the caster's last normal attack time, and decide
 * for each target whether the skill is blocked by immunity or resistance or applied. They also
 * compute skill power and final damage, and queue counter-damage from a target's DAMAGE_REFLECT or
 * SHIELD buff back onto the caster. Every helper reads _goUser, so SetData has to run before any
 * of them.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public abstract class SkillUnit
{
	/// <summary>
	/// Casting unit; null until SetData runs, and CreateDamage and the resist and reflect helpers
	/// dereference it.
	/// </summary>
	protected NewBattleBase _goUser = null;
	/// <summary>
	/// Skill being cast. CalcTotalSkillVal writes ResultSkillVar_a on it in its non-character
	/// default branch.
	/// </summary>
	protected sNewSkillData _SkillData;
	/// <summary>
	/// Filled only by SetData, which appends and never clears, so calling SetData twice on one
	/// instance would stack two target sets.
	/// </summary>
	protected List<NewBattleBase> _Targets = new List<NewBattleBase>();

	public sNewSkillData SkillData { get {return _SkillData;} }
	/// <summary>
	/// Returns the list itself rather than a copy, so callers that change it change the targets
	/// this unit works on.
	/// </summary>
	public List<NewBattleBase> Targets { get {return _Targets;} }
	
	/// <summary>
	/// Protected, so only subclasses can create instances.
	/// </summary>
	protected SkillUnit() {}

	/// <summary>
	/// Fills the serial-number slot with sData.SkillUserSn, and every overload stamps the record
	/// with the caster's LastNormalAttackTimeStamp.
	/// </summary>
	public sDamage CreateDamage(float damage, sNewSkillData sData, bool IsBuff, bool attackFinished, eHitActiontype eHitType = eHitActiontype._None) {
        sDamage sTempDamage = new sDamage( damage, sData.skillindex, (int)sData.skillEffectType, sData.SkillUserSn, 
		                                  sData.IsEnemy, IsBuff, attackFinished, eHitType){
			UsingDamageTimeStamp = true, 
			DamageTimeStamp = _goUser.LastNormalAttackTimeStamp,
		};

		return sTempDamage;
	}

    /// <summary>
    /// Same as the first overload except that the serial-number slot takes the caller's TargetSn;
    /// the reflect and shield paths pass target.GetSN() here.
    /// </summary>
    public sDamage CreateDamage(float damage, sNewSkillData sData, long TargetSn, bool IsBuff, bool attackFinished, eHitActiontype eHitType)
    {
        sDamage sTempDamage = new sDamage(damage, sData.skillindex, (int)sData.skillEffectType, TargetSn,
                                          sData.IsEnemy, IsBuff, attackFinished, eHitType)
        {
            UsingDamageTimeStamp = true,
            DamageTimeStamp = _goUser.LastNormalAttackTimeStamp,
        };

        return sTempDamage;
    }

    /// <summary>
    /// Adds IgnoreHitCount, forwarded to the longer sDamage constructor; the serial-number slot
    /// again takes sData.SkillUserSn.
    /// </summary>
    public sDamage CreateDamage(float damage, sNewSkillData sData, bool IsBuff, bool attackFinished,bool IgnoreHitCount, eHitActiontype eHitType)
    {
        sDamage sTempDamage = new sDamage(damage, sData.skillindex, (int)sData.skillEffectType, sData.SkillUserSn,
                                          sData.IsEnemy, IsBuff, attackFinished,IgnoreHitCount, eHitType)
        {
            UsingDamageTimeStamp = true,
            DamageTimeStamp = _goUser.LastNormalAttackTimeStamp,
        };

        return sTempDamage;
    }

	/// <summary>
	/// Resolves a buff-stealing skill on one target, checking immunity first, then resistance, then
	/// stealing; an immune target is reported as immune even when it would also resist.
	/// </summary>
	public void SkillResistProcessForBuffSteal(NewBattleBase target)
	{
		// A caster flagged IsSkillChanceItem is checked against the target's chance-skill
		// resistance, any other caster against its normal skill resistance.
		bool resist = false;
		if (_goUser.IsSkillChanceItem)
			resist = target.IsChanceSkillResist;
		else
			resist = target.IsNormalSkillResist;

		if (target.IshaveBuff(eSkillEffectType.IMMUNE))
		{
			// A zero-damage record with all cursors zeroed and the immune flag set is queued on
			// the target as a MISSED action.
			sDamage sTempDamage = CreateDamage(0f, _SkillData, false, true, eHitActiontype._None);
			sTempDamage.SetCursorInfo(0,0,0,0);
			sTempDamage.bIs_Immun = true;

			ActionDamageInfo damageinfo = new ActionDamageInfo(target, _goUser, sTempDamage);
			target.AddSkillAction(eBattleActionType.MISSED, damageinfo, _goUser.IsSkillChanceItem);
		}
		else if (resist)
		{
			sDamage sTempDamage = CreateDamage(0f, _SkillData, false, true, eHitActiontype._None);
			sTempDamage.SetCursorInfo(0,0,0,0);
            sTempDamage.bIs_Resist = true;
			
			ActionDamageInfo damageinfo = new ActionDamageInfo(target, _goUser, sTempDamage);
			target.AddSkillAction(eBattleActionType.MISSED, damageinfo, _goUser.IsSkillChanceItem);
		}
		else
		{
			// Each skill on the target whose effect type IsStealSkill accepts goes to the caster's
			// steal list, and its effect type goes to the target's lost list.
			for (int j = 0; j < target.m_SkillList.Count; ++j)
			{
				if (NewSkillManager.Instance.IsStealSkill(target.m_SkillList[j]._SkillData.skillEffectType))
				{
					_goUser.m_SkillStealList.Add(target.m_SkillList[j]);
					target.m_SkillLostList.Add(target.m_SkillList[j]._SkillData.skillEffectType);
				}
			}

			// The lost list is not cleared here, so this count also includes entries it already
			// held before the call.
			if (target.m_SkillLostList.Count > 0)
			{
				SimpleAction skill_lost = new SimpleAction(target._BattleAction);
				target.AddSkillAction(eBattleActionType.SKILL_LOST, skill_lost, _goUser.IsSkillChanceItem);
			}
		}
	}

	/// <summary>
	/// Resolves a status skill on one target. Benefit skills skip the immunity check but can still
	/// be resisted. When the skill lands, it is queued as ADD_SKILL_DATA, optionally followed by a
	/// state animation and a copy back onto the caster.
	/// </summary>
	public void SkillResistProcess(NewBattleBase target)
	{
        bool resist = false;
        if (_goUser.IsSkillChanceItem)
            resist = target.IsChanceSkillResist;
        else
            resist = target.IsNormalSkillResist;

        // Benefit skills are let through an IMMUNE buff by the first branch below.
        bool isBenefitSkill = NewSkillManager.Instance.IsBenefitSkill(_SkillData.skillEffectType);

		if (target.IshaveBuff(eSkillEffectType.IMMUNE) && (isBenefitSkill == false))
		{
			sDamage sTempDamage = CreateDamage(0f, _SkillData, false, true, eHitActiontype._None);
			sTempDamage.SetCursorInfo(0,0,0,0);
			sTempDamage.bIs_Immun = true;

			ActionDamageInfo damageinfo = new ActionDamageInfo(target, _goUser, sTempDamage);
			target.AddSkillAction(eBattleActionType.MISSED, damageinfo, _goUser.IsSkillChanceItem);
		}
		else if (resist)
		{
			sDamage sTempDamage = CreateDamage(0f, _SkillData, false, true, eHitActiontype._None);
			sTempDamage.SetCursorInfo(0,0,0,0);
			sTempDamage.bIs_Resist = true;
			
			ActionDamageInfo damageinfo = new ActionDamageInfo(target, _goUser, sTempDamage);
			target.AddSkillAction(eBattleActionType.MISSED, damageinfo, _goUser.IsSkillChanceItem);
		}
		else
		{
			// The ActionSkillInfo is built before the boss check, so the turn count it carries can
			// be overridden before it is queued.
			ActionSkillInfo add_skill = new ActionSkillInfo(target, _goUser, _SkillData);
            // Only for leaders, boss types and giant bosses hit by an effect that
            // IsBossMobResistType accepts.
            if (target.IsTypeMonster() && NewSkillManager.Instance.IsBossMobResistType(_SkillData.skillEffectType))
            {
                BattleMonster monster = (BattleMonster)target;
                if (monster.is_leader || monster.IsBossType() || monster.isGiantBoss)
                {
                    // Turns are reduced by the manager's BossMob_mez_resist and then clamped to
                    // 1..2. For example, 3 turns with resist 1 gives 2; 5 with resist 0 gives 2; 1
                    // with resist 1 gives 0, which the clamp raises to 1.
                    ObscuredInt iSkillEffecrTurn = (int)add_skill.SkillInfo.iSkillEffectTurn -
                                                   (int)NewBattleManager.Instance.BossMob_mez_resist;
                    iSkillEffecrTurn = Mathf.Clamp(iSkillEffecrTurn, 1, 2);
                    add_skill.SetSkillTurn(iSkillEffecrTurn);
                }
            }

			target.AddSkillAction(eBattleActionType.ADD_SKILL_DATA, add_skill, _goUser.IsSkillChanceItem);

			if (NewSkillManager.Instance.IsSkillChangeAniType(_SkillData.skillEffectType))
			{
				// Queues the action's SingleActionClass rather than the ActionSkillInfo itself.
				target.AddSkillAction(eBattleActionType.PLAY_STATE_ANI, add_skill.SingleActionClass, _goUser.IsSkillChanceItem);
			}

			// A target holding BADSKILL_COPY gets the same skill applied back onto the caster.
			if (target.IshaveBuff(eSkillEffectType.BADSKILL_COPY))
			{
				// Caster and target swap argument positions here, and the action is queued on the
				// caster with the chance-item flag false.
				ActionSkillInfo add_skill_user = new ActionSkillInfo(_goUser, target, _SkillData);
				_goUser.AddSkillAction(eBattleActionType.BADSKILL_COPY, add_skill_user, false);
			}
		}
	}

    /// <summary>
    /// Computes the skill's base power against one target: first an attack value adjusted for the
    /// target's DEF_DOWN or DEF_UP buffs, then a scaling chosen by caster type and skill effect.
    /// </summary>
    public ObscuredFloat CalcTotalSkillVal(NewBattleBase target)
    {
        float fTotalSkillDamage = 0.0f;
        float attack_val = 0.0f;

        // With atk 1000 and only DEF_DOWN 20, t_def is 1200 and u_atk stays 0, giving 1200. With
        // only DEF_UP 30, u_atk is 1000-300=700, giving 700. With both, the result is |1200-700| =
        // 500.
        if (target.IshaveBuff(eSkillEffectType.DEF_DOWN)
            || target.IshaveBuff(eSkillEffectType.DEF_UP))
        {
            float t_def = 0.0f;
            float u_atk = 0.0f;
            float def_down_rate = 0.0f;
            float def_up_rate = 0.0f;
            
            if (target.IshaveBuff(eSkillEffectType.DEF_DOWN))
            {
                sNewSkillData buffSkill_def_down = target.GetActionStateSkill(eSkillEffectType.DEF_DOWN);
                def_down_rate = buffSkill_def_down.iSkillVariables_b;
                // Truncated toward zero before being stored, so fractional attack is dropped.
                t_def = System.Convert.ToInt32(System.Math.Truncate(_goUser.Stat_Attack * (1 + def_down_rate / 100.0)));
            }
            if (target.IshaveBuff(eSkillEffectType.DEF_UP))
            {
                sNewSkillData buffSkill_def_up = target.GetActionStateSkill(eSkillEffectType.DEF_UP);
                def_up_rate = buffSkill_def_up.iSkillVariables_b;
                float bas_def_down = System.Convert.ToInt32(System.Math.Truncate(_goUser.Stat_Attack * (def_up_rate / 100.0)));
                u_atk = _goUser.Stat_Attack - bas_def_down;
            }
            
            attack_val = Mathf.Abs(t_def - u_atk);
        }
        else
        {
            attack_val = _goUser.Stat_Attack;
        }

        // Character casters pass attack_val and a power percentage to GetUserSkillForSkillDamage,
        // and the result is cast to int.
        if (_goUser.IsTypeCharacter())
        {
            if (_SkillData.skillEffectType == eSkillEffectType.DEFENCE_SMASH)
            {
                // Power is iSkillVariables_a plus GetSkillVariables_b times the number of
                // front-row units on the target's side.
                int iFormationFrontCount = NewBattleManager.Instance.getFormationCount(target.IsPlayer(), NewBattleBase.eFormationType.eFront);
                float fFormationAddPower = _SkillData.iSkillVariables_a + (_SkillData.GetSkillVariables_b * iFormationFrontCount);
                fTotalSkillDamage = (int)NewBattleManager.Instance.GetUserSkillForSkillDamage(_goUser.IsPlayer(), attack_val, fFormationAddPower, _SkillData.skillScopeType);
            }
            else if (_SkillData.skillEffectType == eSkillEffectType.SKILLRATEUP_FROM_ENEMYBUFF)
            {
                // The true argument counts buffs on the target's side; the DEBUFF branch below
                // passes false.
                int iTotalBuffCount = NewBattleManager.Instance.GetTotalBuffCount(target.IsPlayer(), true);
                float fFormationAddPower = _SkillData.iSkillVariables_a + (_SkillData.GetSkillVariables_b * iTotalBuffCount);
                fTotalSkillDamage = (int)NewBattleManager.Instance.GetUserSkillForSkillDamage(_goUser.IsPlayer(), attack_val, fFormationAddPower, _SkillData.skillScopeType);
            }
            else if (_SkillData.skillEffectType == eSkillEffectType.SKILLRATEUP_FROM_DEADPARTY)
            {
                // Counts dead units on the caster's own side, not the target's.
                int iDeadCount = NewBattleManager.Instance.GetDeadCount(_goUser.IsPlayer());
                float fTotalAddPower = _SkillData.iSkillVariables_a + (_SkillData.GetSkillVariables_b * iDeadCount);
                fTotalSkillDamage = (int)NewBattleManager.Instance.GetUserSkillForSkillDamage(_goUser.IsPlayer(), attack_val, fTotalAddPower, _SkillData.skillScopeType);
            }
            else if (_SkillData.skillEffectType == eSkillEffectType.SKILLRATEUP_FROM_ENEMYDEBUFF)
            {
                int iTotalBuffCount = NewBattleManager.Instance.GetTotalBuffCount(target.IsPlayer(), false);
                float fTotalAddPower = _SkillData.iSkillVariables_a + (_SkillData.GetSkillVariables_b * iTotalBuffCount);
                fTotalSkillDamage = (int)NewBattleManager.Instance.GetUserSkillForSkillDamage(_goUser.IsPlayer(), attack_val, fTotalAddPower, _SkillData.skillScopeType);
            }
            else
            {
                fTotalSkillDamage = (int)NewBattleManager.Instance.GetUserSkillForSkillDamage(_goUser.IsPlayer(), attack_val, _SkillData.iSkillVariables_a, _SkillData.skillScopeType);
            }
        }
        else
        {
            // Non-character casters scale the raw Stat_Attack by the power percentage here and
            // ignore the DEF-adjusted attack_val. For example, atk 1000 with a=50, b=10 and 3
            // front units gives 80%, which is 800.
            if (_SkillData.skillEffectType == eSkillEffectType.DEFENCE_SMASH)
            {
                int iFormationFrontCount = NewBattleManager.Instance.getFormationCount(target.IsPlayer(), NewBattleBase.eFormationType.eFront);
                float fFormationAddPower = _SkillData.iSkillVariables_a + (_SkillData.GetSkillVariables_b * iFormationFrontCount);
                attack_val = System.Convert.ToInt32(System.Math.Truncate(_goUser.Stat_Attack * (fFormationAddPower / 100.0)));
                fTotalSkillDamage = attack_val;
            }
            else if (_SkillData.skillEffectType == eSkillEffectType.SKILLRATEUP_FROM_ENEMYBUFF)
            {
                int iTotalBuffCount = NewBattleManager.Instance.GetTotalBuffCount(target.IsPlayer(), true);
                float fTotalAddPower = _SkillData.iSkillVariables_a + (_SkillData.GetSkillVariables_b * iTotalBuffCount);
                attack_val = System.Convert.ToInt32(System.Math.Truncate(_goUser.Stat_Attack * (fTotalAddPower / 100.0)));
                fTotalSkillDamage = attack_val;
            }
            else if (_SkillData.skillEffectType == eSkillEffectType.SKILLRATEUP_FROM_DEADPARTY)
            {
                int iDeadCount = NewBattleManager.Instance.GetDeadCount(_goUser.IsPlayer());
                float fTotalAddPower = _SkillData.iSkillVariables_a + (_SkillData.GetSkillVariables_b * iDeadCount);
                attack_val = System.Convert.ToInt32(System.Math.Truncate(_goUser.Stat_Attack * (fTotalAddPower / 100.0)));
                fTotalSkillDamage = attack_val;
            }
            else if (_SkillData.skillEffectType == eSkillEffectType.SKILLRATEUP_FROM_ENEMYDEBUFF)
            {
                int iTotalBuffCount = NewBattleManager.Instance.GetTotalBuffCount(target.IsPlayer(), false);
                float fTotalAddPower = _SkillData.iSkillVariables_a + (_SkillData.GetSkillVariables_b * iTotalBuffCount);
                attack_val = System.Convert.ToInt32(System.Math.Truncate(_goUser.Stat_Attack * (fTotalAddPower / 100.0)));
                fTotalSkillDamage = attack_val;
            }
            else
            {
                // In the default non-character case no percentage is applied; the attack value is
                // recorded on the skill data and returned as is.
                _SkillData.ResultSkillVar_a = attack_val;
                fTotalSkillDamage = _SkillData.ResultSkillVar_a;
            }
        }

        return fTotalSkillDamage;
    }

    /// <summary>
    /// Turns the skill's base power into final signed damage against one target via GetSkillDamage.
    /// </summary>
    public ObscuredFloat CalcDamage(NewBattleBase target, ref int cri_cursor, ref int evade_cursor, ref int db_att_cursor, ref int skill_chance)
    {
        float damage = 0f;
        float fTotalSkillDamage = 0.0f;
        float final_damage = 0f;

        // The critical decision is read from the manager's bIsSkillCritical flag, not rolled here.
        bool is_critical = NewBattleManager.Instance.bIsSkillCritical;

        fTotalSkillDamage = CalcTotalSkillVal(target);

        // GetSkillDamage receives cri_cursor and evade_cursor by ref and may update them for the
        // caller. Its result is truncated to int and negated.
        damage = -(int)NewBattleManager.Instance.GetSkillDamage(_goUser, target, fTotalSkillDamage, ref cri_cursor, ref evade_cursor, 
                                                                is_critical, false);
        return damage;
    }

	/// <summary>
	/// Binds caster and skill, then appends targets according to scope and target type. A scope
	/// other than One or All, or a caster that is neither player nor enemy in the All cases, adds
	/// nothing.
	/// </summary>
	public void SetData(NewBattleBase goUser, sNewSkillData SkillData) {
		_SkillData = SkillData;
		_goUser = goUser;

		if (SkillData.skillScopeType == eSkillScopeType.One) {
			if (SkillData.skillTargetType == eSkillTargetType.Self) {
				_Targets.Add(_goUser);
			}
			else if (SkillData.skillTargetType == eSkillTargetType.Ally) {
				NewBattleBase target = null;
				// Ally and Enemy single-target skills both take the caster's GetSkillTarget
				// result.
				target = _goUser.GetSkillTarget();
				
				// A chance-item cast adds the target without checking whether it is alive; other
				// casts need IsLiveState.
				if (goUser.IsSkillChanceItem)
				{
					_Targets.Add(target);
				}
				else if (target.IsLiveState())
				{
					_Targets.Add(target);
				}
			}
			else if (SkillData.skillTargetType == eSkillTargetType.Enemy) {
				NewBattleBase target = null;
				target = _goUser.GetSkillTarget();
				
				if (goUser.IsSkillChanceItem)
				{
					_Targets.Add(target);
				}
				else if (target.IsLiveState())
				{
					_Targets.Add(target);
				}
			}
		}
		else if (SkillData.skillScopeType == eSkillScopeType.All) {
			if (SkillData.skillTargetType == eSkillTargetType.Ally) {
				if (_goUser.IsPlayer()) {
					// All-ally skills copy the caster's side's live list as is, with no per-unit
					// IsLiveState check.
					for (int i = 0; i < NewBattleManager.Instance.m_CharsLiveList.Count; ++i) {
						_Targets.Add(NewBattleManager.Instance.m_CharsLiveList[i]);
					}
				}
				else if (_goUser.IsEnemy()) {
					for (int i = 0; i < NewBattleManager.Instance.m_EnemyLiveList.Count; ++i) {
						_Targets.Add(NewBattleManager.Instance.m_EnemyLiveList[i]);
					}
				}
			}
			else if (SkillData.skillTargetType == eSkillTargetType.Enemy) {
				if (_goUser.IsPlayer()) {
					for (int i = 0; i < NewBattleManager.Instance.m_EnemyLiveList.Count; ++i) {
						// All-enemy skills still filter the opposing live list with IsLiveState
						// unless the cast comes from a chance item.
						if (goUser.IsSkillChanceItem)
						{
							_Targets.Add(NewBattleManager.Instance.m_EnemyLiveList[i]);
						}
						else if (NewBattleManager.Instance.m_EnemyLiveList[i].IsLiveState())
						{
							_Targets.Add(NewBattleManager.Instance.m_EnemyLiveList[i]);
						}
					}
				}
				else if (_goUser.IsEnemy()) {
					for (int i = 0; i < NewBattleManager.Instance.m_CharsLiveList.Count; ++i) {
						if (goUser.IsSkillChanceItem)
						{
							_Targets.Add(NewBattleManager.Instance.m_CharsLiveList[i]);
						}
						else if (NewBattleManager.Instance.m_CharsLiveList[i].IsLiveState())
						{
							_Targets.Add(NewBattleManager.Instance.m_CharsLiveList[i]);
						}
					}
				}
			}
		}

		// In the new attack speed mode, each target of an ally ATT_SPEED_UP skill is also
		// registered in the caster's side's attack-speed buff list. There is no duplicate check,
		// so repeated casts can add the same unit again.
		if (P3GlobalDatas.bNewAttackSpeedMode)
		{
			if (SkillData.skillTargetType == eSkillTargetType.Ally && 
			    SkillData.skillEffectType == eSkillEffectType.ATT_SPEED_UP)
			{
				if (_Targets.Count > 0)
				{
					if (goUser.IsPlayer())
					{
						for (int i = 0; i < _Targets.Count; ++i)
						{
							NewBattleManager.Instance.m_CharsAttSpdBuffList.Add(_Targets[i]);
						}
					}
					else
					{
						for (int i = 0; i < _Targets.Count; ++i)
						{
							NewBattleManager.Instance.m_EnemyAttspdBuffList.Add(_Targets[i]);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Single-target counter-damage, using the caster's own preCalcDamage as the amount to reflect.
	/// Reflect and shield can both apply, in that order, and the shield's death check sees HP
	/// already lowered by the reflect.
	/// </summary>
	public void DamageReflectProcess_ForDamageStateSkill(NewBattleBase target) {
		if (_goUser.IsDeadState()) {
			return;
		}
		
		// Truncated to int before being reflected.
		int iTotalDamage = (int)_goUser.preCalcDamage;
		float fTotalDamage = 0f;
		
		if (target.IshaveBuff(eSkillEffectType.DAMAGE_REFLECT)) {
			sNewSkillData reflectSkill = target.GetActionStateSkill(eSkillEffectType.DAMAGE_REFLECT);
			// The amount is written to the reflect buff's ResultSkillVar_b and read back, so the
			// reflect buff's data keeps the last reflected value.
			reflectSkill.ResultSkillVar_b = iTotalDamage;
			fTotalDamage = reflectSkill.ResultSkillVar_b;
			
            // When IsOnlyIgnoreDamage accepts the caster, the amount goes to the caster's pending
            // shield HP and a zero-damage MISSED action is queued instead of a hit.
            if (NewSkillManager.Instance.IsOnlyIgnoreDamage(_goUser))
            {
                sDamage reflectDamage = this.CreateDamage(0, this._SkillData, true, true, eHitActiontype._None);
                reflectDamage.fShieldDamage = fTotalDamage;
                _goUser._PreCalShieldHP += fTotalDamage;
                ActionDamageInfo reflectDamageInfo = new ActionDamageInfo(_goUser, target, reflectDamage);
                _goUser.AddSkillAction(eBattleActionType.MISSED, reflectDamageInfo, false);
            }
            else
            {
                sDamage reflectDamage = this.CreateDamage(fTotalDamage, reflectSkill, target.GetSN(), true, true, eHitActiontype._None);
                ActionDamageInfo reflectDamageInfo = new ActionDamageInfo(_goUser, target, reflectDamage);
                // Death is judged against HP before this hit is applied. With PreCalcHp 300, a hit
                // of -300 gives 300 <= 300, so DEATH is queued and HP becomes 0; a hit of -299
                // queues DAMAGED and leaves 1.
                if ((float)_goUser.PreCalcHp <= Mathf.Abs(fTotalDamage))
                {
                    _goUser.IsDeadReady = true;
                    _goUser.AddSkillAction(eBattleActionType.DEATH, reflectDamageInfo, false);
                }
                else
                {
                    _goUser.AddSkillAction(eBattleActionType.DAMAGED, reflectDamageInfo, false);
                }
                
                // Adding the signed amount updates the caster's pending HP, so later checks in
                // this call see the lowered value.
                _goUser.PreCalcHp += fTotalDamage;
            }
		}

		if (target.IshaveBuff(eSkillEffectType.SHIELD)) {
			// Crit and evade cursors start at 0 for GetSkillDamage to fill; the double-attack and
			// added-skill cursors are read from the server random manager.
			int cri_cursor = 0, evade_cursor = 0, db_att_cursor = 0, skill_chance = 0;
			db_att_cursor = P3GlobalDatas.cServerRandomMgr.GetCurSor(ServerRandomMgr.eCursorType.double_attack);
			skill_chance = P3GlobalDatas.cServerRandomMgr.GetCurSor(ServerRandomMgr.eCursorType.added_skill);
			
			sNewSkillData buffSkill = target.GetActionStateSkill(eSkillEffectType.SHIELD);
			// Shield damage is computed with the target as attacker and the caster as defender,
			// from the target's Stat_Defense truncated to int, as a non-critical hit.
			buffSkill.ResultSkillVar_b = (int)target.Stat_Defense;
			
			fTotalDamage = -(int)NewBattleManager.Instance.GetSkillDamage(target, _goUser, buffSkill.ResultSkillVar_b, 
			                                                          ref cri_cursor, ref evade_cursor, false, false);
            if (NewSkillManager.Instance.IsOnlyIgnoreDamage(_goUser))
            {
                sDamage shieldDamage = this.CreateDamage(0, this._SkillData, true, true, eHitActiontype._None);
                shieldDamage.fShieldDamage = fTotalDamage;
                _goUser._PreCalShieldHP += fTotalDamage;
                ActionDamageInfo shieldDamageInfo = new ActionDamageInfo(_goUser, target, shieldDamage);
                _goUser.AddSkillAction(eBattleActionType.MISSED, shieldDamageInfo, false);
            }
            else
            {
                sDamage shieldDamage = this.CreateDamage(fTotalDamage, buffSkill, target.GetSN(), true, true, eHitActiontype._None);
                // Only the shield hit carries cursor info; the reflect hit above leaves it unset.
                shieldDamage.SetCursorInfo(cri_cursor, evade_cursor, db_att_cursor, skill_chance);
                ActionDamageInfo shieldDamageInfo = new ActionDamageInfo(_goUser, target, shieldDamage);
                if ((float)_goUser.PreCalcHp <= Mathf.Abs(fTotalDamage))
                {
                    _goUser.IsDeadReady = true;
                    _goUser.AddSkillAction(eBattleActionType.DEATH, shieldDamageInfo, false);
                }
                else
                {
                    _goUser.AddSkillAction(eBattleActionType.DAMAGED, shieldDamageInfo, false);
                }
                
                _goUser.PreCalcHp += fTotalDamage;
            }
		}
	}

	/// <summary>
	/// Counter-damage for every target in _Targets, each using that target's preCalcDamage. Unlike
	/// the single-target version, the caster's dead state is not checked, so each target is
	/// processed even after an earlier one queued DEATH.
	/// </summary>
	public void DamageReflectProcess() {
		int iTotalDamage = 0;
		float fTotalDamage = 0f;
		NewBattleBase target = null;
		
		for (int i = 0; i < _Targets.Count; ++i) {
			target = _Targets[i];
			iTotalDamage = (int)target.preCalcDamage;

			// Targets whose pending damage truncates to 0 trigger neither reflect nor shield.
			if (Mathf.Abs(iTotalDamage) > 0)
			{
				if (target.IshaveBuff(eSkillEffectType.DAMAGE_REFLECT))
				{
					sNewSkillData reflectSkill = target.GetActionStateSkill(eSkillEffectType.DAMAGE_REFLECT);
					reflectSkill.ResultSkillVar_b = iTotalDamage;
					// fTotalDamage is shared across iterations but reassigned before each use.
					fTotalDamage = reflectSkill.ResultSkillVar_b;

                    if (NewSkillManager.Instance.IsOnlyIgnoreDamage(_goUser))
                    {
                        sDamage reflectDamage = this.CreateDamage(0, this._SkillData, true, true, eHitActiontype._None);
                        reflectDamage.fShieldDamage = fTotalDamage;
                        _goUser._PreCalShieldHP += fTotalDamage;
                        ActionDamageInfo reflectDamageInfo = new ActionDamageInfo(_goUser, target, reflectDamage);
                        _goUser.AddSkillAction(eBattleActionType.MISSED, reflectDamageInfo, false);
                    }
                    else
                    {
                        sDamage reflectDamage = this.CreateDamage(fTotalDamage, reflectSkill, target.GetSN(), true, true, eHitActiontype._None);
                        ActionDamageInfo reflectDamageInfo = new ActionDamageInfo(_goUser, target, reflectDamage);
                        // Same ordering as the single-target version: the death check comes before
                        // the HP update, so each target's hit is measured against HP already
                        // lowered by earlier targets.
                        if ((float)_goUser.PreCalcHp <= Mathf.Abs(fTotalDamage))
                        {
                            _goUser.IsDeadReady = true;
                            _goUser.AddSkillAction(eBattleActionType.DEATH, reflectDamageInfo, false);
                        }
                        else
                        {
                            _goUser.AddSkillAction(eBattleActionType.DAMAGED, reflectDamageInfo, false);
                        }

                        _goUser.PreCalcHp += fTotalDamage;
                    }
				}
				
				if (target.IshaveBuff(eSkillEffectType.SHIELD))
				{
					int cri_cursor = 0, evade_cursor = 0, db_att_cursor = 0, skill_chance = 0;
					db_att_cursor = P3GlobalDatas.cServerRandomMgr.GetCurSor(ServerRandomMgr.eCursorType.double_attack);
					skill_chance = P3GlobalDatas.cServerRandomMgr.GetCurSor(ServerRandomMgr.eCursorType.added_skill);

					sNewSkillData buffSkill = target.GetActionStateSkill(eSkillEffectType.SHIELD);
					buffSkill.ResultSkillVar_b = (int)target.Stat_Defense;

                    // Shield counter-damage is again the target's Stat_Defense run through
                    // GetSkillDamage as a non-critical hit against the caster.
                    fTotalDamage = -(int)NewBattleManager.Instance.GetSkillDamage(target, _goUser, buffSkill.ResultSkillVar_b, 
					                                                          ref cri_cursor, ref evade_cursor, false, false);
                    if (NewSkillManager.Instance.IsOnlyIgnoreDamage(_goUser))
                    {
                        sDamage shieldDamage = this.CreateDamage(0, this._SkillData, true, true, eHitActiontype._None);
                        shieldDamage.fShieldDamage = fTotalDamage;
                        _goUser._PreCalShieldHP += fTotalDamage;
                        ActionDamageInfo shieldDamageInfo = new ActionDamageInfo(_goUser, target, shieldDamage);
                        _goUser.AddSkillAction(eBattleActionType.MISSED, shieldDamageInfo, false);
                    }
                    else
                    {
                        sDamage shieldDamage = this.CreateDamage(fTotalDamage, buffSkill, target.GetSN(), true, true, eHitActiontype._None);
                        shieldDamage.SetCursorInfo(cri_cursor, evade_cursor, db_att_cursor, skill_chance);
                        ActionDamageInfo shieldDamageInfo = new ActionDamageInfo(_goUser, target, shieldDamage);
                        if ((float)_goUser.PreCalcHp <= Mathf.Abs(fTotalDamage))
                        {
                            _goUser.IsDeadReady = true;
                            _goUser.AddSkillAction(eBattleActionType.DEATH, shieldDamageInfo, false);
                        }
                        else
                        {
                            _goUser.AddSkillAction(eBattleActionType.DAMAGED, shieldDamageInfo, false);
                        }

                        _goUser.PreCalcHp += fTotalDamage;
                    }
				}
			}
		}
	}

    /// <summary>
    /// Performs the skill itself. It relies on _goUser and _Targets, so it is meant to run after
    /// SetData.
    /// </summary>
    public abstract void execute();
}
