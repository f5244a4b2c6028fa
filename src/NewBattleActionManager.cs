/*
 * Converts one battle action into the ordered steps a fighter's queue plays. MakeAction casts the
 * info to the class its case expects, and ActionOf picks the queue, from the info or from its
 * fighter. Each Add call appends one step, so the order of the calls is the order of play.
 * SingleOf and AddSingle serve cases that need only the fighter's SingleAction. A missing queue, a
 * null info or a disabled component means nothing is queued.
 */
using UnityEngine;

/// <summary>
/// Turns a battle action (eBattleActionType: an attack, a hit, a death, a delay…) into the steps
/// (eBattleActionState) queued on the action queue (NewBattleAction) of the fighter that plays them.
/// Each fighter plays its own queue in order, so steps made here for one fighter run one after the
/// other.
/// </summary>
public class NewBattleActionManager : MonoBehaviour
{
	/// <summary>
	/// Each case casts info directly, so an info of another class throws InvalidCastException; the
	/// DELAY case is the exception, checking with "is" and queuing nothing for an unknown class.
	/// </summary>
	public void MakeAction(eBattleActionType type, object info)
	{
		// While the component is disabled every action is dropped, not deferred.
		if (!enabled || info == null)
			return;

		switch (type)
		{
			case eBattleActionType.MELEE_ATTACK:
			case eBattleActionType.DOUBLE_MELEE_ATTACK:
				{
					ActionTargetInfo target = (ActionTargetInfo)info;
					NewBattleAction action = ActionOf(target.SingleActionClass);
					// The dead-target check comes first, so a target that died earlier can be
					// handled before the attacker moves. Move steps get the whole target info;
					// later steps get only the attacker's SingleAction.
					Add(action, eBattleActionState.CHECK_TARGET_DEAD, target);
					Add(action, eBattleActionState.MOVE_TO_TARGET_ACTION, target);
					Add(action, eBattleActionState.ATTACK_ACTION, target.SingleActionClass);
					Add(action, eBattleActionState.MOVE_BACK_ACTION, target.SingleActionClass);
					Add(action, eBattleActionState.NORMAL_ACTION_COMPLETE, target.SingleActionClass);
				}
				break;
			case eBattleActionType.RANGE_ATTACK:
			case eBattleActionType.DOUBLE_RANGE_ATTACK:
				{
					ActionTargetInfo target = (ActionTargetInfo)info;
					NewBattleAction action = ActionOf(target.SingleActionClass);
					// A ranged attack aims from where the attacker stands instead of walking up,
					// and uses the stand variant of the move back.
					Add(action, eBattleActionState.CHECK_TARGET_DEAD, target);
					Add(action, eBattleActionState.DISTANT_TARGET_ACTION, target);
					Add(action, eBattleActionState.ATTACK_ACTION, target.SingleActionClass);
					Add(action, eBattleActionState.MOVE_BACK_ACTION_For_Stand, target.SingleActionClass);
					Add(action, eBattleActionState.NORMAL_ACTION_COMPLETE, target.SingleActionClass);
				}
				break;

			// A skill: its start (cool times, the server's request), its clip, whose trigger frame
			// makes the skill's effect (SkillAnimComplete), and its end; a melee one goes up to the target.
			case eBattleActionType.MELEE_SKILL:
				{
					ActionTargetInfo target = (ActionTargetInfo)info;
					NewBattleAction action = ActionOf(target.SingleActionClass);
					// SKILLSTART_ACTION always comes before the clip, so cool times and the server
					// request are handled before the effect's trigger frame.
					Add(action, eBattleActionState.SKILLSTART_ACTION, target.SingleActionClass);
					Add(action, eBattleActionState.MOVE_TO_TARGET_ACTION, target);
					Add(action, eBattleActionState.SKILL_ACTION, target.SingleActionClass);
					Add(action, eBattleActionState.MOVE_BACK_ACTION, target.SingleActionClass);
					Add(action, eBattleActionState.SKILL_ACTION_COMPLETE, target.SingleActionClass);
				}
				break;
			case eBattleActionType.STAND_SKILL:
			case eBattleActionType.STAND_SELF_SKILL:
			case eBattleActionType.STAND_FRIENDLY_SKILL:
			case eBattleActionType.WIDE_SKILL:
				{
					ActionTargetInfo target = (ActionTargetInfo)info;
					NewBattleAction action = ActionOf(target.SingleActionClass);
					// These skills have no move steps; the clip plays where the caster stands.
					Add(action, eBattleActionState.SKILLSTART_ACTION, target.SingleActionClass);
					Add(action, eBattleActionState.SKILL_ACTION, target.SingleActionClass);
					Add(action, eBattleActionState.SKILL_ACTION_COMPLETE, target.SingleActionClass);
				}
				break;

			// The defender's side of a hit: reaction, HP bar, end of the hit.
			case eBattleActionType.DAMAGED:
				{
					ActionDamageInfo damage = (ActionDamageInfo)info;
					NewBattleAction action = ActionOf(damage.SingleActionClass);
					// A plain hit queues all three steps on the defender's own queue at once.
					Add(action, eBattleActionState.DAMAGED_ACTION, damage);
					Add(action, eBattleActionState.HP_ACTION, damage);
					Add(action, eBattleActionState.HIT_COMPLETE, damage);
				}
				break;
			case eBattleActionType.DAMAGED_STEP1:
			case eBattleActionType.DEATH_STEP1:
				{
					ActionDamageInfo damage = (ActionDamageInfo)info;
					NewBattleAction action = ActionOf(damage.SingleActionClass);
					// The first half of a split hit or death leaves out the ending. DAMAGED_STEP2
					// queues HIT_COMPLETE, and DEATH_STEP2 queues the dead steps, later on the
					// same queue, so other steps can be queued in between.
					Add(action, eBattleActionState.DAMAGED_ACTION, damage);
					Add(action, eBattleActionState.HP_ACTION, damage);
				}
				break;
			case eBattleActionType.DAMAGED_STEP2:
				{
					ActionDamageInfo damage = (ActionDamageInfo)info;
					Add(ActionOf(damage.SingleActionClass), eBattleActionState.HIT_COMPLETE, damage);
				}
				break;
			case eBattleActionType.DEATH:
				{
					ActionDamageInfo damage = (ActionDamageInfo)info;
					NewBattleAction action = ActionOf(damage.SingleActionClass);
					Add(action, eBattleActionState.DAMAGED_ACTION, damage);
					Add(action, eBattleActionState.HP_ACTION, damage);
					// A full death queues the hit and the dead steps together, so the death plays
					// straight after the HP bar.
					Add(action, eBattleActionState.DEAD_ACTION, damage.SingleActionClass);
					Add(action, eBattleActionState.DEAD_ACTION_COMPLETE, damage.SingleActionClass);
				}
				break;
			case eBattleActionType.DEATH_STEP2:
			case eBattleActionType.SIMPLE_DEATH_ACTION:
				{
					// DEATH_STEP2 accepts any info SingleOf knows; one it does not know gives null
					// and nothing is queued.
					SingleAction single = SingleOf(info);
					NewBattleAction action = ActionOf(single);
					Add(action, eBattleActionState.DEAD_ACTION, single);
					Add(action, eBattleActionState.DEAD_ACTION_COMPLETE, single);
				}
				break;
			case eBattleActionType.UPDATE_HP:
				{
					ActionDamageInfo damage = (ActionDamageInfo)info;
					Add(ActionOf(damage.SingleActionClass), eBattleActionState.HP_ACTION, damage);
				}
				break;
			case eBattleActionType.MISSED:
				{
					ActionDamageInfo damage = (ActionDamageInfo)info;
					NewBattleAction action = ActionOf(damage.SingleActionClass);
					// The miss shows its reaction, then still runs the HP step with the damage
					// info; MISSED_NO_HP_ACTION below skips that step.
					Add(action, eBattleActionState.MISS_ACTION, damage.SingleActionClass);
					Add(action, eBattleActionState.HP_ACTION, damage);
				}
				break;
			case eBattleActionType.MISSED_NO_HP_ACTION:
				{
					ActionDamageInfo damage = (ActionDamageInfo)info;
					Add(ActionOf(damage.SingleActionClass), eBattleActionState.MISS_ACTION, damage.SingleActionClass);
				}
				break;
			case eBattleActionType.MISS_MSG_ACTION:
				{
					ActionDamageInfo damage = (ActionDamageInfo)info;
					Add(ActionOf(damage.SingleActionClass), eBattleActionState.MISS_MSG_ACTION, damage);
				}
				break;
			case eBattleActionType.NODAMAGED_HIT:
				{
					ActionDamageInfo damage = (ActionDamageInfo)info;
					Add(ActionOf(damage.SingleActionClass), eBattleActionState.NODAMAGE_HIT, damage);
				}
				break;

			// Editor preview (TriggerFunctionList on an animation tool scene).
			case eBattleActionType.DAMAGED_FOR_EDITOR:
				{
					ActionTargetInfo_ForEditor editor = (ActionTargetInfo_ForEditor)info;
					// Editor cases take their queues straight from the info (DefenderAction,
					// AttackerAction) instead of through ActionOf.
					Add(editor.DefenderAction, eBattleActionState.DAMAGED_ACTION_For_Editor, editor);
				}
				break;
			case eBattleActionType.NODAMAGED_HIT_FOR_EDITOR:
				{
					ActionTargetInfo_ForEditor editor = (ActionTargetInfo_ForEditor)info;
					Add(editor.DefenderAction, eBattleActionState.NODAMAGE_HIT_For_Editor, editor);
				}
				break;
			case eBattleActionType.MELEE_ATTACK_FOR_EDITOR:
				{
					ActionTargetInfo_ForEditor editor = (ActionTargetInfo_ForEditor)info;
					Add(editor.AttackerAction, eBattleActionState.MOVE_TO_TARGET_ACTION_For_Editor, editor);
					Add(editor.AttackerAction, eBattleActionState.ATTACK_ACTION_For_Editor, editor);
					Add(editor.AttackerAction, eBattleActionState.MOVE_BACK_ACTION_For_Editor, editor);
					Add(editor.AttackerAction, eBattleActionState.NORMAL_ACTION_COMPLETE_For_Editor, editor);
				}
				break;
			case eBattleActionType.RANGE_ATTACK_FOR_EDITOR:
				{
					ActionTargetInfo_ForEditor editor = (ActionTargetInfo_ForEditor)info;
					// The editor ranged attack has no aiming or move-back steps, unlike
					// RANGE_ATTACK.
					Add(editor.AttackerAction, eBattleActionState.ATTACK_ACTION_For_Editor, editor);
					Add(editor.AttackerAction, eBattleActionState.NORMAL_ACTION_COMPLETE_For_Editor, editor);
				}
				break;

			case eBattleActionType.DELAY:
				{
					if (info is SimpleActionDelayInfo)
					{
						SimpleActionDelayInfo delay = (SimpleActionDelayInfo)info;
						// A new DelayAction is made for each call, so two delays on one queue wait
						// one after the other. SimpleActionDelayInfo carries its queue directly,
						// while SingleActionDelayInfo goes through its fighter.
						Add(delay.Action, eBattleActionState.DELAY_ACTION, new DelayAction(delay.Delay));
					}
					else if (info is SingleActionDelayInfo)
					{
						SingleActionDelayInfo delay = (SingleActionDelayInfo)info;
						Add(ActionOf(delay.SingleActionClass), eBattleActionState.DELAY_ACTION, new DelayAction(delay.Delay));
					}
				}
				break;

			case eBattleActionType.INIT_BATTLE_POSITION:
				{
					SingleMoveAction move = (SingleMoveAction)info;
					// Position steps go to the queue the move info carries and get the whole move
					// info.
					Add(move.Action, eBattleActionState.INIT_BATTLE_POSITION, move);
				}
				break;
			case eBattleActionType.INIT_PUZZLE_POSITION:
				{
					SingleMoveAction move = (SingleMoveAction)info;
					Add(move.Action, eBattleActionState.INIT_PUZZLE_POSITION, move);
				}
				break;
			case eBattleActionType.SUMMON_BATTLE_POSITION:
				{
					SingleMoveAction move = (SingleMoveAction)info;
					Add(move.Action, eBattleActionState.SUMMON_BATTLE_POSITION, move);
				}
				break;

			// Steps played by one fighter with a SingleAction.
			case eBattleActionType.PLAYER_SCALE:				AddSingle(info, eBattleActionState.PLAYER_SCALE_UP); break;
			case eBattleActionType.MONSTER_SCALE:				AddSingle(info, eBattleActionState.MONSTER_SCALE_UP); break;
			case eBattleActionType.HP_ON_ACTION:				AddSingle(info, eBattleActionState.HP_ON); break;
			case eBattleActionType.HP_OFF_ACTION:				AddSingle(info, eBattleActionState.HP_OFF); break;
			case eBattleActionType.INIT_LEADER_BEGIN_ACTION:	AddSingle(info, eBattleActionState.INIT_LEADER_PING); break;
			case eBattleActionType.INIT_LEADER_END_ACTION:		AddSingle(info, eBattleActionState.INIT_LEADER_PONG); break;
			case eBattleActionType.LEADER_PUZZLE_COMEBACK:		AddSingle(info, eBattleActionState.LEADER_IN_PUZZLE); break;
			case eBattleActionType.INIT_FORMATION:
				// The fighting starts once the opening formation is set (nothing else queues START_GAME).
				AddSingle(info, eBattleActionState.INIT_FORMATION);
				AddSingle(info, eBattleActionState.START_GAME);
				break;
			case eBattleActionType.CHANGE_FORMATION:			AddSingle(info, eBattleActionState.MOVE_FORMATION); break;
			case eBattleActionType.CHANGE_FORMATION_FORSKILL:	AddSingle(info, eBattleActionState.MOVE_FORMATION_FROM_SKILL); break;
			case eBattleActionType.CALL_FRIEND:
				// Both steps go to the same queue, so the friend formation starts only after the
				// drop has played.
				AddSingle(info, eBattleActionState.DROP_FRIEND);
				AddSingle(info, eBattleActionState.FRIEND_FORMATION);
				break;
			case eBattleActionType.CALL_FRIEND_END:				AddSingle(info, eBattleActionState.CALL_FRIEND_END); break;
			case eBattleActionType.IGNORE_TURN:					AddSingle(info, eBattleActionState.IGNORE_TURN_ACTION); break;
			case eBattleActionType.IGNORE_TURN_END:				AddSingle(info, eBattleActionState.IGNORE_TURN_END_ACTION); break;
			case eBattleActionType.UPDATE_SKILL_TURNCOUNT:		AddSingle(info, eBattleActionState.UPDATE_SKILL_TURNCOUNT); break;
			case eBattleActionType.RESET_RESIST:				AddSingle(info, eBattleActionState.RESET_RESIST); break;
			case eBattleActionType.SKILL_STEAL:					AddSingle(info, eBattleActionState.SKILL_STEAL); break;
			case eBattleActionType.SKILL_LOST:					AddSingle(info, eBattleActionState.SKILL_LOST); break;
			case eBattleActionType.GIAINT_RETREAT_ACTION:
				// The retreat move plays before the object is returned.
				AddSingle(info, eBattleActionState.GIAINT_RETREAT_MOVE);
				AddSingle(info, eBattleActionState.GIAINT_RETREAT_RETURNOBJ);
				break;

			// Skill data steps carry the ActionSkillInfo itself.
			case eBattleActionType.ADD_SKILL_DATA:
				{
					ActionSkillInfo skill = (ActionSkillInfo)info;
					// Skill data steps get the ActionSkillInfo itself, not only its SingleAction.
					Add(ActionOf(skill.SingleActionClass), eBattleActionState.ADD_SKILL_DATA, skill);
				}
				break;
			case eBattleActionType.CLEAR_SKILL_DATA:
				{
					ActionSkillInfo skill = (ActionSkillInfo)info;
					Add(ActionOf(skill.SingleActionClass), eBattleActionState.CLEAR_SKILL_DATA, skill);
				}
				break;
			case eBattleActionType.BADSKILL_COPY:
				{
					ActionSkillInfo skill = (ActionSkillInfo)info;
					Add(ActionOf(skill.SingleActionClass), eBattleActionState.BADSKILL_COPY_ACTION, skill);
				}
				break;
			case eBattleActionType.PLAY_STATE_ANI:
				AddSingle(info, eBattleActionState.PLAY_STATE_ANI);
				break;

			default:
				// Unhandled types only log a warning; nothing is queued and no exception is
				// thrown.
				Debug.LogWarning("NewBattleActionManager.MakeAction : no steps for " + type);
				break;
		}
	}

	// The SingleAction an info carries.
	static SingleAction SingleOf(object info)
	{
		// The first matching class wins; any other class gives null, which makes the caller's Add
		// do nothing.
		if (info is SingleAction) return (SingleAction)info;
		if (info is ActionDamageInfo) return ((ActionDamageInfo)info).SingleActionClass;
		if (info is ActionSkillInfo) return ((ActionSkillInfo)info).SingleActionClass;
		if (info is ActionTargetInfo) return ((ActionTargetInfo)info).SingleActionClass;
		if (info is SingleActionDelayInfo) return ((SingleActionDelayInfo)info).SingleActionClass;
		return null;
	}

	// The queue a step goes to: the info's own, else its fighter's (skill groups leave the
	// info's queue unset).
	static NewBattleAction ActionOf(SingleAction single)
	{
		if (single == null)
			return null;
		// A queue set on the info wins over the fighter's own queue.
		if (single._Action != null)
			return single._Action;
		return single._BattleBase != null ? single._BattleBase.BattleAction : null;
	}

	void AddSingle(object info, eBattleActionState state)
	{
		SingleAction single = SingleOf(info);
		// With a null SingleAction, ActionOf returns null and the step is dropped.
		Add(ActionOf(single), state, single);
	}

	static void Add(NewBattleAction action, eBattleActionState state, object item)
	{
		// A null queue drops the step silently, so a missing fighter or queue shows up only as a
		// step that never plays.
		if (action != null)
			action.AddAction(state, item);
	}
}
