/*
 * Runs a state skill against each target, choosing one of three paths per target: evaded, damaging
 * or resist-only, based on the skill effect type. An evaded beneficial effect still queues its
 * skill data, and any other evaded effect is queued as a miss. Damaging effects use the same
 * pending-HP, death and shield bookkeeping as the buff-steal unit. Afterwards, for effect types
 * where IsSkillActionAvailable is false, player targets that did not resist are locked out of
 * skills through the global bottom HUD.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class StateSkillUnit : SkillUnit
{
	public StateSkillUnit()
	{

	}

	public override void execute()
	{
		ObscuredFloat result = 0f;
		bool bCritical = NewBattleManager.Instance.bIsSkillCritical;
		NewBattleBase object0 = null;
		for( int i = 0; i < _Targets.Count; ++i )
		{
			object0 = _Targets[i];
			// 타겟이 회피스킬을 사용했을 경우
			if( NewSkillManager.Instance.IsSkillMissState( _goUser ) == true )
			{
				// 이로운 스킬일 경우 MISSED에 넘어가지 않도록 예외처리
				if( NewSkillManager.Instance.IsBenefitSkill( _SkillData.skillEffectType ) == true )
				{
					ActionSkillInfo actionInfo = new ActionSkillInfo( object0, _goUser, _SkillData ); // Animation만 플레이한다.
					object0.AddSkillAction( eBattleActionType.ADD_SKILL_DATA, actionInfo, _goUser.IsSkillChanceItem);

					// Effect types that change the animation also queue a state animation, built
					// from the same action info's single action.
					if( NewSkillManager.Instance.IsSkillChangeAniType( _SkillData.skillEffectType ) == true )
					{
						object0.AddSkillAction( eBattleActionType.PLAY_STATE_ANI, actionInfo.SingleActionClass, _goUser.IsSkillChanceItem);
					}
				}
				else
				{
					sDamage tempDamage = CreateDamage( 0f, _SkillData, false, true, true, eHitActiontype._None );
					ActionDamageInfo tempInfo = new ActionDamageInfo( object0, _goUser, tempDamage ); // Animation만 플레이한다.
					object0.AddSkillAction( eBattleActionType.MISSED, tempInfo, _goUser.IsSkillChanceItem);
				}
			}
			else
			{
				// Only effect types flagged as damaging calculate damage. All other types go
				// straight to the resist check.
				if( NewSkillManager.Instance.IsSkillDamageActionEffect( _SkillData.skillEffectType ) == true )
				{
					int add_dice_skill_count        = 0;
					int additional_dice_skill_count = 0;
					int additional_skill_ratio_cursor  = P3GlobalDatas.cServerRandomMgr.GetCurSor( ServerRandomMgr.eCursorType.double_attack );
					int damage_probability_cursor = P3GlobalDatas.cServerRandomMgr.GetCurSor( ServerRandomMgr.eCursorType.added_skill );
					
					result = CalcDamage( object0, ref add_dice_skill_count, ref additional_dice_skill_count, ref additional_skill_ratio_cursor, ref damage_probability_cursor );

                    _goUser.preCalcDamage = result;

                    if ( NewSkillManager.Instance.IsOnlyIgnoreDamage( object0 ) || (float)result == 0f )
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
							SkillResistProcess( object0 );
						}
					}
					else
					{
						sDamage tempDamage = CreateDamage( result, _SkillData, false, true, true, eHitActiontype._None );
						tempDamage.SetCursorInfo( add_dice_skill_count, additional_dice_skill_count, additional_skill_ratio_cursor, damage_probability_cursor );

						ActionDamageInfo tempInfo = new ActionDamageInfo( object0, _goUser, tempDamage );
						// The death branch skips the resist check. Vampire and reflect processing
						// still run in both branches.
						if( object0.PreCalcHp <= Mathf.Abs( result ) )
						{
							object0.PreCalcHp += result;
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

							// 저항 스킬 체크
							if( P3GlobalDatas.bSkillChanceGrade == true )
							{
								SkillResistProcess( object0 );
							}

							NewBattleManager.Instance.VampireSkillProcess( _goUser, object0 );
							DamageReflectProcess_ForDamageStateSkill( object0 );
						}
					}
				}
				else
				{
					// 저항 스킬 체크
					if( P3GlobalDatas.bSkillChanceGrade == true )
					{
						SkillResistProcess( object0 );
					}
				}

				// The delay and the lock check below both sit inside the non-miss path, so they
				// run only for targets that did not meet the miss state.
				if( _goUser != object0 && _goUser.IsSkillChanceItem == false)
				{
					SimpleActionDelayInfo actionDelay = new SimpleActionDelayInfo(object0.BattleAction, 0.7f);
					object0.AddSkillAction(eBattleActionType.DELAY, actionDelay, _goUser.IsSkillChanceItem);
				}

				if( NewSkillManager.Instance.IsSkillActionAvailable( _SkillData.skillEffectType ) == false )
				{
					// With the chance-grade flag off, bResisted stays false, so the lock applies
					// to every player target. With the flag on, the resist flag that counts
					// depends on whether the skill came from a chance item.
					bool bResisted = false;
					if( P3GlobalDatas.bSkillChanceGrade == true )
					{
						if( _goUser.IsSkillChanceItem == true )
						{
							bResisted = object0.IsChanceSkillResist;
						}
						else
						{
							bResisted = object0.IsNormalSkillResist;
						}
					}

					// UI에서 락을 걸면 된다.
					if( object0.IsPlayer() == true && bResisted == false )
					{
						// Both flags are set on the unit, and the hero panel at its battle slot
						// enters silence mode. The slot index must fall within the five-entry
						// panel array.
						object0.IsReadyAddStateBuff = true;
						object0.bIsSkillBtnLock = true;

						int hero_slot = object0.iBattleSlotIndex;
						P3GlobalBattleDatas.UIBattleBottomMgr.aScriptUIBattleHeroMgr[hero_slot].SetSilenceMode();
					}
				}
			}
		}
	}
}
