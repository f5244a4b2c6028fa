/// <summary>
/// How a hero evolves.
/// </summary>
public enum eEvolutionMode
{
	_None = 0,
	Normal,
	Ether,
	Fixed,
}
