/// <summary>
/// What the hero select panel picks a hero for.
/// </summary>
public enum eHeroSelectType
{
	_None = 0,
	PartyMember,
	Enchant,
	Evoluation,
	ElementLevelUp,
	SkillTransfer,
}
