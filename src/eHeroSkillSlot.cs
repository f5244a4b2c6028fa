/// <summary>
/// The hero's skill slots.
/// </summary>
public enum eHeroSkillSlot
{
	SKILL_SLOT_1 = 1,
	SKILL_SLOT_2,
}
