/// <summary>
/// hero_type column of the character table.
/// </summary>
public enum eHeroType
{
	Normal = 1,
	Hero,
	Collection,
	Challenge,
	Raid,
	Exp,
	Joker,
	Master,
	EtherExchange,
}
