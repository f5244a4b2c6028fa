using UnityEngine;

/// <summary>
/// The skills of the battle loop: the fighters' skill cool times run (the heroes' on the board
/// too), each side's auto skill manager reserves the next skill (the one clicked first), and a
/// skill queued by UseSkill is played before the next attack, on the target its effect asks for.
/// </summary>
public partial class NewBattleManager : MonoBehaviour
{
	void UpdateOnlyCoolTime()
	{
		if (IsPauseSkillCoolTime)
			return;

		for (int i = 0; i < m_CharsLiveList.Count; i++)
		{
			NewBattleCharacter character = m_CharsLiveList[i] as NewBattleCharacter;
			if (character != null)
				character.UpdateOnlyCoolTime();
		}
	}

	void UpdateSkillCoolTime()
	{
		for (int i = 0; i < m_CharsLiveList.Count; i++)
			m_CharsLiveList[i].UpdateAutoSkillCoolTime();

		for (int i = 0; i < m_EnemyLiveList.Count; i++)
			m_EnemyLiveList[i].UpdateAutoSkillCoolTime();

		PlayerNewAutoSkillMgr.UpdateAutoSkill(Time.deltaTime);
		EnemyNewAutoSkillMgr.UpdateAutoSkill(Time.deltaTime);
	}

	// The first fighter of the skill queue uses its skill: true when one was taken from the queue.
	bool SkillActionEvent()
	{
		if (SkillQueue.Count == 0)
			return false;

		NewBattleBase skillUser = SkillQueue.Dequeue();
		if (!skillUser || !skillUser.IsLiveState() || skillUser.iUsedSkillIndex <= 0)
			return true;

		sNewSkillData skillData = skillUser._P3Base.arrSkillDatas[skillUser.iUsedSkillIndex];
		// An enemy skill looks for its target on the other side, an ally or self skill on its own.
		bool targetPlayer = skillUser.IsPlayer() != (skillData.skillTargetType == eSkillTargetType.Enemy);
		GameObject goTarget = skillData.skillTargetType == eSkillTargetType.Self
			? skillUser.gameObject
			: GetSkillTarget(targetPlayer, skillData.skillEffectType, skillData.skillTargetType, skillUser.gameObject, skillUser.IsSkillTargetFront);
		if (goTarget == null)
		{
			skillUser.iUsedSkillIndex = 0;
			return true;
		}

		NewBattleBase target = goTarget.GetComponent<NewBattleBase>();
		skillUser.SetSkillTarget(target);

		// A melee skill on an enemy goes up to the target; the others are used where the fighter stands.
		if (skillData.skillTargetType == eSkillTargetType.Enemy && skillData.AttackRangeType == eAttackType.Melee)
			ActionController.MakeAction(eBattleActionType.MELEE_SKILL, new ActionTargetInfo(skillUser, target));
		else
			ActionController.MakeAction(eBattleActionType.STAND_SKILL, new ActionTargetInfo(skillUser, target));
		return true;
	}
}
