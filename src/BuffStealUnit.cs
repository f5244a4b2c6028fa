/*
 * Runs a buff-steal skill against each target and queues the results; it changes nothing on screen
 * directly. For each target it queues a miss, a death or a damage action. It also moves the
 * target's pending HP or pending shield by the value CalcDamage returns. CalcDamage takes the
 * server random cursors by ref, and the final cursor values are stored on the damage record. After
 * all targets are handled, one skill-steal action is queued on the user if its steal list holds
 * anything.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class BuffStealUnit : SkillUnit
{
	public BuffStealUnit()
	{

	}

	/// <summary>
	/// Targets are handled in list order. When the user is in a miss state, damage for that target
	/// is skipped, but the delay action below is still queued.
	/// </summary>
	public override void execute()
	{
		ObscuredFloat result = 0f;
		bool bCritical = NewBattleManager.Instance.bIsSkillCritical;
		NewBattleBase object0 = null;
		for( int i = 0; i < _Targets.Count; ++i )
		{
			object0 = _Targets[i];
			// 회피스킬 대비
			if( NewSkillManager.Instance.IsSkillMissState( _goUser ) == true )
			{
				sDamage tempDamage = CreateDamage( 0f, _SkillData, false, true, true, eHitActiontype._None );
				ActionDamageInfo tempInfo = new ActionDamageInfo( object0, _goUser, tempDamage ); // Animation만 플레이한다.
				object0.AddSkillAction( eBattleActionType.MISSED, tempInfo, _goUser.IsSkillChanceItem);
			}
			else
			{
				int add_dice_skill_count        = 0;
				int additional_dice_skill_count = 0;
				// Both cursors are read before CalcDamage and passed by ref, so they hold whatever
				// values the call leaves. SetCursorInfo then copies those values onto the damage
				// record.
				int additional_skill_ratio_cursor  = P3GlobalDatas.cServerRandomMgr.GetCurSor( ServerRandomMgr.eCursorType.double_attack );
				int damage_probability_cursor = P3GlobalDatas.cServerRandomMgr.GetCurSor( ServerRandomMgr.eCursorType.added_skill );

				result = CalcDamage( object0, ref add_dice_skill_count, ref additional_dice_skill_count, ref additional_skill_ratio_cursor, ref damage_probability_cursor );
				// This is recorded on the user before branching, so it is set even when the hit
				// becomes a miss below.
				_goUser.preCalcDamage = result;

				// A target that only absorbs damage, or a result of zero, is shown as a miss. In
				// the absorb case, the full result goes to the pending shield value instead of HP.
				if( NewSkillManager.Instance.IsOnlyIgnoreDamage( object0 ) || (float)result == 0f )
				{
					sDamage tempDamage = CreateDamage( 0f, _SkillData, false, true, true, eHitActiontype._None );
					tempDamage.SetCursorInfo( add_dice_skill_count, additional_dice_skill_count, additional_skill_ratio_cursor, damage_probability_cursor );

					if( NewSkillManager.Instance.IsOnlyIgnoreDamage( object0 ) == true )
					{
						tempDamage.fShieldDamage = result;
						object0._PreCalShieldHP += result;
					}
				
					ActionDamageInfo tempInfo = new ActionDamageInfo( object0, _goUser, tempDamage ); // Animation만 플레이한다.
					object0.AddSkillAction( eBattleActionType.MISSED, tempInfo, _goUser.IsSkillChanceItem);

					// 저항 스킬 체크
					if( P3GlobalDatas.bSkillChanceGrade == true )
					{
						SkillResistProcessForBuffSteal( object0 );
					}
				}
				else
				{
					sDamage tempDamage = CreateDamage( result, _SkillData, false, true, true, eHitActiontype._None );
					tempDamage.SetCursorInfo( add_dice_skill_count, additional_dice_skill_count, additional_skill_ratio_cursor, damage_probability_cursor );

					ActionDamageInfo tempInfo = new ActionDamageInfo( object0, _goUser, tempDamage );
					// The result is added to PreCalcHp and compared by magnitude, so damage
					// arrives negative. With PreCalcHp 100 and result -120, 100 <= 120 takes the
					// death branch and PreCalcHp ends at -20. A result of exactly -100 also kills.
					if( object0.PreCalcHp <= Mathf.Abs( result ) )
					{
						object0.PreCalcHp += result;
						// This marks the target as dying before its death action plays. The
						// attack-order panel skips units with this flag.
						object0.IsDeadReady = true;
						ActionSkillInfo tempSkillInfo = new ActionSkillInfo( object0, _goUser, _SkillData );
						object0.AddSkillAction( eBattleActionType.DEATH, tempInfo, _goUser.IsSkillChanceItem);
						NewBattleManager.Instance.VampireSkillProcess( _goUser, object0 );

						DamageReflectProcess_ForDamageStateSkill( object0 );
					}
					else
					{
						object0.PreCalcHp += result;
						object0.AddSkillAction( eBattleActionType.DAMAGED, tempInfo, _goUser.IsSkillChanceItem);
						NewBattleManager.Instance.VampireSkillProcess( _goUser, object0 );

						DamageReflectProcess_ForDamageStateSkill( object0 );

						// 저항 스킬 체크
						if( P3GlobalDatas.bSkillChanceGrade == true )
						{
							// The resist check runs only when the target misses or survives. A
							// killed target never reaches it.
							SkillResistProcessForBuffSteal( object0 );
						}
					}
				}
			}

		      // A 0.7 delay is queued for each target other than the user, including missed ones,
		      // unless the skill came from a chance item.
		      if( _goUser != object0 && _goUser.IsSkillChanceItem == false)
			{
				SimpleActionDelayInfo actionDelay = new SimpleActionDelayInfo(object0.BattleAction, 0.7f);
				object0.AddSkillAction(eBattleActionType.DELAY, actionDelay, _goUser.IsSkillChanceItem);
			}
		}

		// This is checked once after the loop, so at most one steal action is queued however many
		// targets there were. Nothing in this method adds to the list.
		if( _goUser.m_SkillStealList.Count > 0 )
		{
			SimpleAction callAction = new SimpleAction(_goUser._BattleAction);
			_goUser.AddSkillAction(eBattleActionType.SKILL_STEAL, callAction, _goUser.IsSkillChanceItem);
		}
	}
}
