/*
 * Deals drain damage to each unit in _Targets and sends an HP update back to the caster. The
 * amount comes from GetSkillDamage on CalcTotalSkillVal, with the boosting-mode flag passed
 * through, then truncated to int and negated. Its absolute value becomes the caster's
 * preCalcDamage and ResultSkillVar_b. A target that only ignores damage, or a caster in miss
 * state, gets a zero-damage MISSED, with ignored damage moved to the shield total. Otherwise the
 * target gets DEATH or DAMAGED, the caster gets UPDATE_HP, and drain, reflect and shield
 * processing follow.
 */
using UnityEngine;

public class SkillVampireInstanceUnit : SkillUnit
{
	public SkillVampireInstanceUnit()
	{
		
	}

	public override void execute ()
	{
		int calDmg = 0;
		float SkillDamageBuffCount = 0;
		
		bool isCri = NewBattleManager.Instance.bIsSkillCritical;

		NewBattleBase target = null;
		for( int i=0; i<_Targets.Count; ++i )
		{
			target = _Targets[i];
			
			int cri = 0;
			int evd = 0;
			int double_attack = P3GlobalDatas.cServerRandomMgr.GetCurSor( ServerRandomMgr.eCursorType.double_attack );
			int added_skill = P3GlobalDatas.cServerRandomMgr.GetCurSor( ServerRandomMgr.eCursorType.added_skill );
			
			CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat calTotalValue = CalcTotalSkillVal(target);
			
			if(NewBattleManager.Instance.IsBoostingMode == true)
			{
				// Truncation comes before negation: a result of 250.7 becomes -250, and AbsDmg
				// then holds 250.
				calDmg = -(int)NewBattleManager.Instance.GetSkillDamage( _goUser, target, calTotalValue, ref cri, ref evd, isCri, true );
			}
			else
			{
				calDmg = -(int)NewBattleManager.Instance.GetSkillDamage( _goUser, target, calTotalValue, ref cri, ref evd, isCri, false );
			}

			CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat AbsDmg = 0;
			AbsDmg = Mathf.Abs(calDmg);
			_goUser.preCalcDamage = AbsDmg;
			
			if( _goUser.IshaveBuff(eSkillEffectType.DAMAGE) )
			{
				sNewSkillData damageSkill = _goUser.GetActionStateSkill(eSkillEffectType.DAMAGE);
				_SkillData.ResultSkillVar_b = AbsDmg;
				damageSkill.ResultSkillVar_b = _SkillData.ResultSkillVar_b;
				
				SkillDamageBuffCount = _SkillData.ResultSkillVar_b - damageSkill.ResultSkillVar_b;
			}
			else
			{
				_SkillData.ResultSkillVar_b = AbsDmg;
				SkillDamageBuffCount = _SkillData.ResultSkillVar_b;
			}
			
			sDamage missedDamage = CreateDamage( (float)calDmg, _SkillData, false, true );
			sDamage hitDamage = CreateDamage( (float)SkillDamageBuffCount, _SkillData, false, true );
			missedDamage.SetCursorInfo( cri, evd, double_attack, added_skill );
			hitDamage.SetCursorInfo( cri, evd, double_attack, added_skill );
			
			// info is the negative hit on the target; hitinfo is aimed at the caster itself with
			// SkillDamageBuffCount and is queued only when the hit lands.
			ActionDamageInfo info = new ActionDamageInfo(target, _goUser, missedDamage);
			ActionDamageInfo hitinfo = new ActionDamageInfo(_goUser, _goUser, hitDamage);
			
			bool misss_skill_flag = false;

			if( NewSkillManager.Instance.IsOnlyIgnoreDamage(target)				// 해당 스킬 리스트 상태이상이 걸려 있는
			|| 	NewSkillManager.Instance.IsSkillMissState( _goUser ) )			// 공격자가 MISSED 상태(회피불가)
			{
				sDamage blurDamage = CreateDamage(0, _SkillData, true, true);
				blurDamage.SetCursorInfo( cri, evd, double_attack, added_skill );
				
				if( NewSkillManager.Instance.IsOnlyIgnoreDamage(target) )
				{
					blurDamage.fShieldDamage = calDmg; // 쉴드 데미지
					target._PreCalShieldHP += calDmg;
				}
				info = new ActionDamageInfo(target, _goUser, blurDamage);
				target.AddSkillAction( eBattleActionType.MISSED, info, _goUser.IsSkillChanceItem );
				misss_skill_flag = true;
			}
			else
			{
				// With PreCalcHp 200 and an fDamage of -250, 200 <= 250 queues DEATH, and the
				// addition below leaves PreCalcHp at -50.
				if( target.PreCalcHp <= Mathf.Abs(missedDamage.fDamage) )
				{
					target.IsDeadReady = true; // VampireSkillProcess에서 0이될수 있기 때문에 미리 체크
					target.AddSkillAction( eBattleActionType.DEATH, info, _goUser.IsSkillChanceItem );
				}
				else
				{
					target.AddSkillAction( eBattleActionType.DAMAGED, info, _goUser.IsSkillChanceItem );
				}
				
				_goUser.AddSkillAction( eBattleActionType.UPDATE_HP, hitinfo, false );
					
				target.PreCalcHp += missedDamage.fDamage;

				NewBattleManager.Instance.VampireSkillProcess( _goUser, target );
				if( !misss_skill_flag ) // miss상태면 반사는 같이 뜨지 않는다.
				{
					NewBattleManager.Instance.ReflectSkillProcess( _goUser, target ); 
				}
				NewBattleManager.Instance.ShieldSkillProcess( _goUser, target );
			}
		}
	}
}
