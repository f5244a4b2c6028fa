using System.Collections.Generic;

/// <summary>
/// The auto skill of one side of the battle: the order in which the side's fighters use their
/// skills, the state (choosing a skill or waiting out the global cool time) and the skill the
/// player clicked, which goes before the automatic choice.
/// </summary>
public class NewAutoSkillManager
{
	// (fighter, skill slot) pairs in the order the side tries them
	public class SkillPriority
	{
		public NewBattleBase battlebase;
		public int iSkillSlot;
	}

	bool is_player = true;
	bool is_update_auto_logic = false;
	eNewAutoSkillState state = eNewAutoSkillState.Main;
	float delay_time = 0f;
	List<SkillPriority> priorities = new List<SkillPriority>();
	SkillPriority clicked_reserved = null;

	public bool IsUpdateAutoLogic
	{
		get { return is_update_auto_logic; }
		set { is_update_auto_logic = value; }
	}

	public eNewAutoSkillState State
	{
		get { return state; }
	}

	public float DelayTime
	{
		get { return delay_time; }
	}

	public List<SkillPriority> Priorities
	{
		get { return priorities; }
	}

	public SkillPriority ClickedReserved
	{
		get { return clicked_reserved; }
	}

	// Orders the side's fighters' skill slots (1 and 2): the slots in battle slot order.
	public void NewInitSkillPriority(bool IsPlayer)
	{
		is_player = IsPlayer;
		priorities.Clear();

		List<NewBattleBase> list = IsPlayer ? NewBattleManager.Instance.m_CharsLiveList : NewBattleManager.Instance.m_EnemyLiveList;
		List<NewBattleBase> ordered = new List<NewBattleBase>(list);
		ordered.Sort((a, b) => a.iBattleSlotIndex.CompareTo(b.iBattleSlotIndex));

		for (int slot = 1; slot <= 2; slot++)
		{
			foreach (NewBattleBase battlebase in ordered)
			{
				if (battlebase == null)
					continue;
				SkillPriority priority = new SkillPriority();
				priority.battlebase = battlebase;
				priority.iSkillSlot = slot;
				priorities.Add(priority);
			}
		}
	}

	public void ChangeState(eNewAutoSkillState newState)
	{
		state = newState;
		if (state == eNewAutoSkillState.GlobalCoolDelayTime)
			InitDelaytime();
	}

	// Back to choosing, nothing reserved.
	public void Reset()
	{
		clicked_reserved = null;
		delay_time = 0f;
		state = eNewAutoSkillState.Main;
	}

	public void ReStartState()
	{
		state = eNewAutoSkillState.Main;
	}

	// The wait before the next skill is the global cool time.
	public void InitDelaytime()
	{
		delay_time = (float)NewBattleManager.Instance.GlobalCoolTime;
	}

	// Skill test mode: no wait.
	public void InitDelaytimeForTest()
	{
		delay_time = 0f;
	}

	// Each frame of the fighting: after the global cool time, the skill the player clicked, or with
	// the auto logic on the first ready skill of the order, is reserved; its fighter uses it when
	// its cool time has run out (UpdateAutoSkillCoolTime). One skill of the side at a time.
	public void UpdateAutoSkill(float deltaTime)
	{
		if (state == eNewAutoSkillState.GlobalCoolDelayTime)
		{
			delay_time -= deltaTime;
			if (delay_time > 0f)
				return;
			state = eNewAutoSkillState.Main;
		}

		if (clicked_reserved != null)
		{
			if (clicked_reserved.battlebase != null && clicked_reserved.battlebase.IsLiveState())
				clicked_reserved.battlebase.SetSkillReservedActionFromClick(clicked_reserved.iSkillSlot);
			clicked_reserved = null;
			return;
		}

		if (!is_update_auto_logic)
			return;

		foreach (SkillPriority priority in priorities)
		{
			if (priority.battlebase != null && (priority.battlebase.iUsedSkillIndex > 0 || priority.battlebase.IsAutoskillClickedState() || priority.battlebase.IsAutoskillReservedState() || priority.battlebase.IsAutoskillReadyState()))
				return;
		}

		foreach (SkillPriority priority in priorities)
		{
			if (priority.battlebase == null || !priority.battlebase.IsLiveState())
				continue;
			if (priority.battlebase.IsSkillAvailable(priority.iSkillSlot))
			{
				priority.battlebase.SetSkillReservedActionReadyFromAuto(priority.iSkillSlot);
				return;
			}
		}
	}

	public void SetClickedSkillReserved(NewBattleBase battlebase, int iSkillSlot)
	{
		clicked_reserved = new SkillPriority();
		clicked_reserved.battlebase = battlebase;
		clicked_reserved.iSkillSlot = iSkillSlot;
	}

	public bool IsPlayer
	{
		get { return is_player; }
	}
}
