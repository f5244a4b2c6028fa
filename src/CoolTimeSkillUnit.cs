/*
 * Applies a cooldown-changing skill to each target in _Targets, choosing the path from the skill's
 * effect type. COOLTIME_FAST queues the effect on the target, subtracts a derived amount from the
 * target's slot 1 and 2 skill cooldowns, and resets the auto manager of the caster's side. For
 * COOLTIME_SLOW, a caster in miss state gets a bare miss. Otherwise damage is computed, and
 * recorded as shield damage when the target only ignores damage. While bSkillChanceGrade is set,
 * resist and immunity checks then run before the effect is queued and the derived amount is added
 * to those cooldowns. The effect's sound plays after each target.
 */
using UnityEngine;

public class CoolTimeSkillUnit : SkillUnit
{
	public CoolTimeSkillUnit()
	{
		
	}

	public override void execute ()
	{
		NewBattleBase target = null;
		for( int i=0; i<_Targets.Count; ++i )
		{
			target = _Targets[i];

			// 쿨타임 당기기 버프/디버프
			if( _SkillData.skillEffectType == eSkillEffectType.COOLTIME_FAST )
			{
				// The effect is queued for every target, the caster included; only the cooldown
				// changes below skip the caster.
				ActionSkillInfo skill_info = new ActionSkillInfo(target, _goUser, _SkillData);
				target.AddSkillAction( eBattleActionType.ADD_SKILL_DATA, skill_info, _goUser.IsSkillChanceItem );

				// old 액티브쿨타임 감소
				if( target != _goUser )
				{
					// Each of slots 1 and 2 changes only when its tiSkill entry is set; the amount
					// is derived by GetResultSkillVar_b from that slot's base cooltime in _P3Base
					// and taken off the running fSkillCoolTime in AutoSkillData.
					if( (target.tiSkill[1] != null) )
					{
						float ccTurn = _SkillData.GetResultSkillVar_b( target._P3Base.arrSkillDatas[1].cooltime );
						target.AutoSkillData[1].fSkillCoolTime -= ccTurn;
					}
					
					if( (target.tiSkill[2] != null) )
					{
						float ccTurn = _SkillData.GetResultSkillVar_b( target._P3Base.arrSkillDatas[2].cooltime );
						target.AutoSkillData[2].fSkillCoolTime -= ccTurn;
					}
					
					if( target.IsPlayer() )
					{
						NewBattleManager.Instance.uiBattleBottomMgr.RefreshSkillCoolTime( target.iBattleSlotIndex );
					}
				}
				
				// 타겟 액티브쿨타임이 변경되었으므로 액션 재계산
				if( _SkillData.skillEffectType == eSkillEffectType.COOLTIME_FAST )
				{
					// The reset follows the caster's side, not the target's, so a caster on the
					// enemy side resets EnemyAutoMgr whichever unit it targeted.
					if( _goUser.IsPlayer() )
					{
						NewBattleManager.Instance.PlayerAutoMgr.Reset();
					}
					else
					{
						NewBattleManager.Instance.EnemyAutoMgr.Reset();
					}
				}
			}
			// 쿨타임 늦추기 버프/디버프
			else if( _SkillData.skillEffectType == eSkillEffectType.COOLTIME_SLOW )
			{
				// The skill's own cooltime is written to ResultSkillVar_b on the shared skill data
				// before any outcome is known, once per target.
				int iSkillCoolTurn = _SkillData.cooltime;
				_SkillData.ResultSkillVar_b = iSkillCoolTurn;

				// A caster in miss state only yields a zero-damage MISSED_NO_HP_ACTION for this
				// target: no damage, no effect and no cooldown change.
				if( NewSkillManager.Instance.IsSkillMissState( _goUser ) )
				{
					sDamage missDamage = CreateDamage( 0, _SkillData, true, true );
					ActionDamageInfo info = new ActionDamageInfo(target, _goUser, missDamage );
					target.AddSkillAction( eBattleActionType.MISSED_NO_HP_ACTION, info, _goUser.IsSkillChanceItem );
				}
				
				else if( NewSkillManager.Instance.IsOnlyIgnoreDamage(target) )
				{
					// The target only ignores damage: damage is still computed, but it goes into
					// fShieldDamage of a zero-damage miss instead of reducing PreCalcHp.
					CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat calDmg = 0.0f;
					bool isCri = NewBattleManager.Instance.bIsSkillCritical;
					int cri = 0;
					int evd = 0;
					// The double-attack and added-skill cursors are read from the server random
					// manager and passed by ref into CalcDamage with cri and evd; whatever values
					// come back are what SetCursorInfo stores.
					int double_attack = P3GlobalDatas.cServerRandomMgr.GetCurSor( ServerRandomMgr.eCursorType.double_attack );
					int added_skill = P3GlobalDatas.cServerRandomMgr.GetCurSor( ServerRandomMgr.eCursorType.added_skill );

					calDmg = CalcDamage( target, ref cri, ref evd, ref double_attack, ref added_skill );
										
					sDamage missedDamage = CreateDamage( 0, _SkillData, true, true );
					missedDamage.fShieldDamage = calDmg; // 쉴드 데미지
					missedDamage.SetCursorInfo( cri, evd, double_attack, added_skill );
					
					target._PreCalShieldHP += calDmg; // 쉴드 홀드(틱) 수 보이기

					ActionDamageInfo info = new ActionDamageInfo(target, _goUser, missedDamage);
					target.AddSkillAction( eBattleActionType.MISSED, info, _goUser.IsSkillChanceItem );

					// The effect and the cooldown increase are queued only while bSkillChanceGrade
					// is set; with it off this branch ends after the miss.
					if( P3GlobalDatas.bSkillChanceGrade )
						{
							bool bResist = false;
							if( _goUser.IsSkillChanceItem )
								{
									bResist = target.IsChanceSkillResist;
								}
								else
								{
									bResist = target.IsNormalSkillResist;
								}

							if( bResist )
							{
								// A resisted effect becomes a zero-damage MISSED marked bIs_Resist
								// with all cursors cleared, and neither the effect nor any
								// cooldown change is applied.
								sDamage Resist_Damage = CreateDamage(0, _SkillData, false, true );
								Resist_Damage.SetCursorInfo( 0, 0, 0, 0 );
								Resist_Damage.bIs_Resist = true;
								
								ActionDamageInfo info_resist = new ActionDamageInfo(target, _goUser, Resist_Damage );
								target.AddSkillAction( eBattleActionType.MISSED, info_resist, _goUser.IsSkillChanceItem );
							}
							else
							{
								ActionSkillInfo skill_info = new ActionSkillInfo(target, _goUser, _SkillData);
								if( target.IshaveBuff(eSkillEffectType.IMMUNE) )
								{
									sDamage Immunity_Damage = CreateDamage(0, _SkillData, false, true );
									Immunity_Damage.SetCursorInfo( 0, 0, 0, 0 );
									Immunity_Damage.bIs_Immun = true;
									
									ActionDamageInfo info_Immunity = new ActionDamageInfo(target, _goUser, Immunity_Damage );
									target.AddSkillAction( eBattleActionType.MISSED, info_Immunity, _goUser.IsSkillChanceItem );
								}
								else
								{
									// 보스몹 스턴 및 Mez 상태이상 처리
									if(P3GlobalDatas.bBossDeBuffTurnTest == true)
									{
										if( target.IsTypeMonster() && NewSkillManager.Instance.IsBossMobResistType( _SkillData.skillEffectType ) )
										{
											BattleMonster _monster = (BattleMonster)target;
											if( true == _monster.is_leader || _monster.IsBossType() || _monster.isGiantBoss )
											{
												// Leader, boss and giant-boss monsters hit by a
												// boss-resist effect type get the effect's turn
												// count reduced by BossMob_mez_resist and clamped to
												// 1..2: 3 turns minus 1 gives 2, 5 minus 0 is cut to
												// 2, and 1 minus 1 is raised to 1.
												CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _turn = (int)skill_info.SkillInfo.iSkillEffectTurn - NewBattleManager.Instance.BossMob_mez_resist;
												_turn = Mathf.Clamp( _turn, 1, 2 );
												skill_info.SetSkillTurn( _turn );
											}
										}
									}

									target.AddSkillAction( eBattleActionType.ADD_SKILL_DATA, skill_info, _goUser.IsSkillChanceItem );

									// old 액티브쿨타임 증가
									if( target != _goUser )
									{
										if( (target.tiSkill[1] != null) )
										{
											float ccTurn = _SkillData.GetResultSkillVar_b( target._P3Base.arrSkillDatas[1].cooltime );
											target.AutoSkillData[1].fSkillCoolTime += ccTurn;
										}
										
										if( (target.tiSkill[2] != null) )
										{
											float ccTurn = _SkillData.GetResultSkillVar_b( target._P3Base.arrSkillDatas[2].cooltime );
											target.AutoSkillData[2].fSkillCoolTime += ccTurn;
										}
										
										if( target.IsPlayer() )
										{
											NewBattleManager.Instance.uiBattleBottomMgr.RefreshSkillCoolTime( target.iBattleSlotIndex );
										}
									}
									
									// 버서커 스킬이 캐스팅 스킬에 적용
									if( target.IshaveBuff(eSkillEffectType.BADSKILL_COPY ) )
									{
										// A target holding BADSKILL_COPY sends the same skill data
										// back: a BADSKILL_COPY action is queued on the caster
										// with the two units swapped and the chance-item flag
										// passed as false.
										ActionSkillInfo bad_copy_info = new ActionSkillInfo(_goUser, target, _SkillData);
										_goUser.AddSkillAction( eBattleActionType.BADSKILL_COPY, bad_copy_info, false );
									}
								}
							}
						}
				}
				else
				{	
					// Normal slow path: the damage is queued first, and the effect and cooldown
					// part runs only if the hit leaves the target alive.
					CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat calDmg = 0.0f;
					bool isCri = NewBattleManager.Instance.bIsSkillCritical;
					int cri = 0;
					int evd = 0;
					int double_attack = P3GlobalDatas.cServerRandomMgr.GetCurSor( ServerRandomMgr.eCursorType.double_attack );
					int added_skill = P3GlobalDatas.cServerRandomMgr.GetCurSor( ServerRandomMgr.eCursorType.added_skill );

					calDmg = CalcDamage( target, ref cri, ref evd, ref double_attack, ref added_skill );
					_goUser.preCalcDamage = calDmg;
					sDamage addDamage = CreateDamage( (float)calDmg, _SkillData, false, true );
					addDamage.SetCursorInfo( cri, evd, double_attack, added_skill );
					
					ActionDamageInfo info = new ActionDamageInfo(target, _goUser, addDamage);

					// The comparison uses the absolute damage, so its sign doesn't change the
					// choice: with PreCalcHp 100, an fDamage of 120 or -120 queues DEATH, while 80
					// or -80 queues DAMAGED.
					if( target.PreCalcHp <= Mathf.Abs(addDamage.fDamage) )
					{
						target.IsDeadReady = true; // VampireSkillProcess에서 0이될수 있기 때문에 미리 체크
						target.AddSkillAction( eBattleActionType.DEATH, info, _goUser.IsSkillChanceItem );
						NewBattleManager.Instance.VampireSkillProcess( _goUser, target );
						// Drain and damage reflection run for both outcomes; only a surviving
						// target reaches the resist and immunity checks.
						DamageReflectProcess_ForDamageStateSkill( target );
					}
					else
					{
						target.AddSkillAction( eBattleActionType.DAMAGED, info, _goUser.IsSkillChanceItem );
						NewBattleManager.Instance.VampireSkillProcess( _goUser, target );
						DamageReflectProcess_ForDamageStateSkill( target );
					
						if( P3GlobalDatas.bSkillChanceGrade )
						{
							bool bResist = false;
							if( _goUser.IsSkillChanceItem )
							{
								bResist = target.IsChanceSkillResist;
							}
							else
							{
								bResist = target.IsNormalSkillResist;
							}

							if( bResist )
							{
								sDamage Resist_Damage = CreateDamage(0, _SkillData, false, true );
								Resist_Damage.SetCursorInfo( 0, 0, 0, 0 );
								Resist_Damage.bIs_Resist = true;
								
								ActionDamageInfo info_resist = new ActionDamageInfo(target, _goUser, Resist_Damage );
								target.AddSkillAction( eBattleActionType.MISSED, info_resist, _goUser.IsSkillChanceItem );
							}
							else
							{
								ActionSkillInfo skill_info = new ActionSkillInfo(target, _goUser, _SkillData);
								if( target.IshaveBuff(eSkillEffectType.IMMUNE) )
								{
									sDamage Immunity_Damage = CreateDamage(0, _SkillData, false, true );
									Immunity_Damage.SetCursorInfo( 0, 0, 0, 0 );
									Immunity_Damage.bIs_Immun = true;
									
									ActionDamageInfo info_Immunity = new ActionDamageInfo(target, _goUser, Immunity_Damage );
									target.AddSkillAction( eBattleActionType.MISSED, info_Immunity, _goUser.IsSkillChanceItem );
								}
								else
								{
									// 보스몹 스턴 및 Mez 상태이상 처리
									if(P3GlobalDatas.bBossDeBuffTurnTest == true)
									{
										if( target.IsTypeMonster() && NewSkillManager.Instance.IsBossMobResistType( _SkillData.skillEffectType ) )
										{
											BattleMonster _monster = (BattleMonster)target;
											if( true == _monster.is_leader || _monster.IsBossType() || _monster.isGiantBoss )
											{
												CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _turn = (int)skill_info.SkillInfo.iSkillEffectTurn - NewBattleManager.Instance.BossMob_mez_resist;
												_turn = Mathf.Clamp( _turn, 1, 2 );
												skill_info.SetSkillTurn( _turn );
											}
										}
									}
									
									target.AddSkillAction( eBattleActionType.ADD_SKILL_DATA, skill_info, _goUser.IsSkillChanceItem );
									
									// old 액티브쿨타임 증가
									if( target != _goUser )
									{
										if( (target.tiSkill[1] != null) )
										{
											float ccTurn = _SkillData.GetResultSkillVar_b( target._P3Base.arrSkillDatas[1].cooltime );
											target.AutoSkillData[1].fSkillCoolTime += ccTurn;
										}
										
										if( (target.tiSkill[2] != null) )
										{
											float ccTurn = _SkillData.GetResultSkillVar_b( target._P3Base.arrSkillDatas[2].cooltime );
											target.AutoSkillData[2].fSkillCoolTime += ccTurn;
										}
										
										if( target.IsPlayer() )
										{
											NewBattleManager.Instance.uiBattleBottomMgr.RefreshSkillCoolTime( target.iBattleSlotIndex );
										}
									}
									
									// 버서커 스킬이 캐스팅 스킬에 적용
									if( target.IshaveBuff(eSkillEffectType.BADSKILL_COPY ) )
									{
										ActionSkillInfo bad_copy_info = new ActionSkillInfo(_goUser, target, _SkillData);
										_goUser.AddSkillAction( eBattleActionType.BADSKILL_COPY, bad_copy_info, false );
									}
								}
							}
						}
					}
					// PreCalcHp takes the hit after every outcome of this path, DEATH included, so
					// later comparisons against it include this damage.
					target.PreCalcHp += addDamage.fDamage;
				}
			}
			
			// The sound plays once per target, whatever the outcome, including a miss or resist.
			P3SoundPlayer.Instance.PlaySound( Util.GetSkillSoundType( _SkillData.skillEffectType ) );
		}
	}
}
