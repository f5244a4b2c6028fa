/*
 * Deals attack-skill damage, either to every unit in _Targets when the scope is All or to the
 * caster's one chosen target otherwise. Each hit gets its amount and cursor values from
 * CalcDamage. A target that only ignores damage, or a caster in miss state, turns the hit into a
 * zero-damage MISSED, with ignored damage moved to the target's shield total. Any other hit is
 * added to PreCalcHp and queued as DEATH or DAMAGED, then a nonzero hit drains. The All path
 * reflects once after the loop, while the single path reflects and runs shield processing per hit.
 */
using UnityEngine;

public class SkillDamageUnit : SkillUnit
{
	public SkillDamageUnit()
	{
		
	}

	public override void execute ()
	{
		CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat calDmg = 0.0f;

		// ResultSkillVar_a holds the caster's attack stat truncated to int, and preCalcDamage
		// starts at its negative until a computed hit replaces it.
		_SkillData.ResultSkillVar_a = (int)_goUser.Stat_Attack;	// 걸쳐진 버프 마나공격력
		_goUser.preCalcDamage = -_SkillData.ResultSkillVar_a;

		bool isCri = NewBattleManager.Instance.bIsSkillCritical;

		if( _SkillData.skillScopeType == eSkillScopeType.All )	// 전체 공격
		{
			NewBattleBase target = null;
			for( int i=0; i<_Targets.Count; ++i )
			{
				target = _Targets[i];
				
				int cri = 0;
				int evd = 0;
				int double_attack = P3GlobalDatas.cServerRandomMgr.GetCurSor( ServerRandomMgr.eCursorType.double_attack );
				int added_skill = P3GlobalDatas.cServerRandomMgr.GetCurSor( ServerRandomMgr.eCursorType.added_skill );
        
				calDmg = CalcDamage( target, ref cri, ref evd, ref double_attack, ref added_skill );
				// 여러 타겟을 hit할 경우가 있기 때문에 계산 결과를 일단 임시 저장해
				_goUser.preCalcDamage = calDmg; // 전체 공격 평타로 인해
				target.preCalcDamage = calDmg; // 전체 공격 평타로 인해


				sDamage addDamage = CreateDamage( (float)calDmg, _SkillData, false, true );
				addDamage.SetCursorInfo( cri, evd, double_attack, added_skill );

				ActionDamageInfo info = new ActionDamageInfo(target, _goUser, addDamage);
				if( NewSkillManager.Instance.IsOnlyIgnoreDamage(target)				// 해당 스킬 리스트 상태이상이 걸려 있는
				|| 	NewSkillManager.Instance.IsSkillMissState( _goUser ) )			// 공격자가 MISSED 상태(회피불가)
				{
					_goUser.preCalcDamage = 0; // 전체 공격 평타로 인해
					target.preCalcDamage = 0; // 전체 공격 평타로 인해

					sDamage missedDamage = CreateDamage(0, _SkillData, true, true);
					missedDamage.SetCursorInfo( cri, evd, double_attack, added_skill );
					
					if( NewSkillManager.Instance.IsOnlyIgnoreDamage(target) )
					{
						missedDamage.fShieldDamage = calDmg; // 쉴드 데미지
						target._PreCalShieldHP += calDmg;
					}
					
					info = new ActionDamageInfo(target, _goUser, missedDamage);
					target.AddSkillAction( eBattleActionType.MISSED, info, _goUser.IsSkillChanceItem );
				}
				else if (target.PreCalcHp <= Mathf.Abs(calDmg))
				{
					target.PreCalcHp += calDmg;
					target.IsDeadReady = true; // VampireSkillProcess에서 0이될수 있기 때문에 미리 체크
					target.AddSkillAction(eBattleActionType.DEATH, info, _goUser.IsSkillChanceItem);
				}
				else
				{
					target.PreCalcHp += calDmg;
					target.AddSkillAction( eBattleActionType.DAMAGED, info, _goUser.IsSkillChanceItem );
				}

				// Drain needs a real, nonzero hit: a miss, an ignoring target or a computed 0
				// skips it.
				if( !NewSkillManager.Instance.IsSkillMissState( _goUser ) && !NewSkillManager.Instance.IsOnlyIgnoreDamage(target) && Mathf.Abs(calDmg) > 0)
				{
					// 흡혈
					NewBattleManager.Instance.VampireSkillProcess( _goUser, target );
				}
			}

			// Reflection runs once for the whole volley, not per target, and not at all for a
			// caster in miss state.
			if( !NewSkillManager.Instance.IsSkillMissState( _goUser ) )
			{
				// 데미지 반사
				DamageReflectProcess();
			}
		}
		else	// 대상 공격
		{
			// This path ignores _Targets and uses GetSkillTarget; a target already dead ends the
			// skill with nothing queued.
			NewBattleBase target = _goUser.GetSkillTarget();
			if( target.IsDeadState() )
			{
				return;
			}
			
			int cri = 0;
			int evd = 0;
			int double_attack = P3GlobalDatas.cServerRandomMgr.GetCurSor( ServerRandomMgr.eCursorType.double_attack );
			int added_skill = P3GlobalDatas.cServerRandomMgr.GetCurSor( ServerRandomMgr.eCursorType.added_skill );

			calDmg = CalcDamage( target, ref cri, ref evd, ref double_attack, ref added_skill );
			_goUser.preCalcDamage = calDmg;
			// Only the single-target path also stores the crit and evasion cursors on the caster.
			_goUser.cursor_cri = cri;
			_goUser.cursor_evd = evd;

			sDamage addDamage = CreateDamage( (float)calDmg, _SkillData, false, true, _goUser.HitActionType );
			addDamage.SetCursorInfo( cri, evd, double_attack, added_skill );
			
			// HitActionType is consumed by this hit and reset to _None, so a later hit starts
			// without it unless it is set again.
			_goUser.HitActionType = eHitActiontype._None;
			ActionDamageInfo info = new ActionDamageInfo(target, _goUser, addDamage, (int)_goUser.WeaponType);

			bool misss_skill_flag = false;
			
			if( NewSkillManager.Instance.IsOnlyIgnoreDamage(target)				// 해당 스킬 리스트 상태이상이 걸려 있는
			|| 	NewSkillManager.Instance.IsSkillMissState( _goUser ) )			// 공격자가 MISSED 상태(회피불가)
			{
				sDamage missedDamage = CreateDamage(0, _SkillData, true, true);
				missedDamage.SetCursorInfo( cri, evd, double_attack, added_skill );
				
				if( NewSkillManager.Instance.IsOnlyIgnoreDamage(target) )
				{
					missedDamage.fShieldDamage = calDmg; // 쉴드 데미지
					target._PreCalShieldHP += calDmg;
				}
				
				info = new ActionDamageInfo(target, _goUser, missedDamage);
				target.AddSkillAction( eBattleActionType.MISSED, info, _goUser.IsSkillChanceItem );
				misss_skill_flag = true;
			}
			else if (target.PreCalcHp <= Mathf.Abs(calDmg))
			{
				target.PreCalcHp += calDmg;
				target.IsDeadReady = true; // VampireSkillProcess에서 0이될수 있기 때문에 미리 체크
				target.AddSkillAction(eBattleActionType.DEATH, info, _goUser.IsSkillChanceItem );
			}
			else
			{
				target.PreCalcHp += calDmg;
				target.AddSkillAction(eBattleActionType.DAMAGED, info, _goUser.IsSkillChanceItem );
			}

			// Reflect and shield processing sit under the same guard as drain, so none of them run
			// for a miss, an ignoring target or zero damage.
			if( !NewSkillManager.Instance.IsSkillMissState( _goUser ) && !NewSkillManager.Instance.IsOnlyIgnoreDamage(target) && Mathf.Abs(calDmg) > 0)
			{
				// 흡혈(드레인)
				NewBattleManager.Instance.VampireSkillProcess( _goUser, target );
				// 반사(리플렉트)
				if( !misss_skill_flag ) // miss상태면 반사는 같이 뜨지 않는다.
				{
					NewBattleManager.Instance.ReflectSkillProcess( _goUser, target );
				}
				// 방어막(그로기)
				NewBattleManager.Instance.ShieldSkillProcess( _goUser, target );
			}
		}
	}
}
