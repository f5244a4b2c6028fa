using UnityEngine;

/// <summary>
/// Skill unit of CLEANS (takes harmful states off allies) and NULLIFY (takes helpful states off
/// enemies): queues the clearing on each target that has something to clear.
/// </summary>
public class ClearSkillUnit : SkillUnit
{
	public ClearSkillUnit()
	{

	}

	public override void execute()
	{
		NewBattleBase target = null;
		for( int i = 0; i < _Targets.Count; ++i )
		{
			target = _Targets[i];

			bool bClear = false;
			if( _SkillData.skillEffectType == eSkillEffectType.CLEANS )
				bClear = NewSkillManager.Instance.IsHaveBuffCleansAvailable( target );
			else if( _SkillData.skillEffectType == eSkillEffectType.NULLIFY )
				bClear = NewSkillManager.Instance.IsHaveBuffNullifyAvailable( target );

			if( bClear )
			{
				ActionSkillInfo clear_skill = new ActionSkillInfo( target, _goUser, _SkillData );
				target.AddSkillAction( eBattleActionType.CLEAR_SKILL_DATA, clear_skill, _goUser.IsSkillChanceItem );
			}

			if( _goUser != target && _goUser.IsSkillChanceItem == false )
			{
				SimpleActionDelayInfo actionDelay = new SimpleActionDelayInfo( target.BattleAction, 0.7f );
				target.AddSkillAction( eBattleActionType.DELAY, actionDelay, _goUser.IsSkillChanceItem );
			}
		}
	}
}
