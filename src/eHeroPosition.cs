/// <summary>
/// Party slots run from 1 to MAX; UIPartyMgr2 holds MAX + 1 (5) cards.
/// </summary>
public enum eHeroPosition
{
	MAX = 4,
}
