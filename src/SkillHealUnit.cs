/// <summary>
/// Queues an UPDATE_HP action on each unit in _Targets and adds the same amount to its PreCalcHp.
/// The amount starts as the caster's combat stat 2, truncated to int and kept in ResultSkillVar_a,
/// and is adjusted when the target holds a DAMAGE effect.
/// </summary>
public class SkillHealUnit : SkillUnit
{
	public SkillHealUnit()
	{
		
	}

	public override void execute ()
	{
		float SkillDamageBuffCount = 0;
		
		NewBattleBase target = null;
		for( int i=0; i<_Targets.Count; ++i )
		{
			target = _Targets[i];
			// The combo timeout is checked against the local clock before each target.
			NewBattleManager.Instance.CheckSkillComboTimeOut( System.DateTime.Now );
			_SkillData.ResultSkillVar_a = (int)_goUser.GetTotalCombatStats( 2 );

			if( target.IshaveBuff(eSkillEffectType.DAMAGE) )
			{
				sNewSkillData damageSkill = target.GetActionStateSkill(eSkillEffectType.DAMAGE);
				damageSkill.ResultSkillVar_b = _SkillData.ResultSkillVar_a;
				
				SkillDamageBuffCount = _SkillData.ResultSkillVar_a - damageSkill.ResultSkillVar_b;
			}
			else
			{
				SkillDamageBuffCount = _SkillData.ResultSkillVar_a;
			}
			
			sDamage addDamage = CreateDamage( (float)SkillDamageBuffCount, _SkillData, false, true );
			ActionDamageInfo info = new ActionDamageInfo(target, _goUser, addDamage);
			target.AddSkillAction( eBattleActionType.UPDATE_HP, info, _goUser.IsSkillChanceItem );
			target.PreCalcHp += SkillDamageBuffCount;
		}
	}
}
