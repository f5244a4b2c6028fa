using UnityEngine;

/// <summary>
/// Skill unit of the states that act each turn (damage or HP recovery over turns): puts the state on each target; the turn count applies it.
/// </summary>
public class TurnEventSkillUnit : SkillUnit
{
	public TurnEventSkillUnit()
	{

	}

	public override void execute()
	{
		NewBattleBase target = null;
		for( int i = 0; i < _Targets.Count; ++i )
		{
			target = _Targets[i];

			// 스킬을 쓴 쪽이 회피 상태: 이로운 스킬은 걸리고, 해로운 스킬은 MISSED.
			if( NewSkillManager.Instance.IsSkillMissState( _goUser ) == true &&
				NewSkillManager.Instance.IsBenefitSkill( _SkillData.skillEffectType ) == false )
			{
				sDamage tempDamage = CreateDamage( 0f, _SkillData, false, true, true, eHitActiontype._None );
				ActionDamageInfo tempInfo = new ActionDamageInfo( target, _goUser, tempDamage );
				target.AddSkillAction( eBattleActionType.MISSED, tempInfo, _goUser.IsSkillChanceItem );
			}
			else
			{
				// Immune, resist or the state itself (ADD_SKILL_DATA).
				SkillResistProcess( target );
			}

			if( _goUser != target && _goUser.IsSkillChanceItem == false )
			{
				SimpleActionDelayInfo actionDelay = new SimpleActionDelayInfo( target.BattleAction, 0.7f );
				target.AddSkillAction( eBattleActionType.DELAY, actionDelay, _goUser.IsSkillChanceItem );
			}
		}
	}
}
