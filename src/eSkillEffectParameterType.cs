/// <summary>
/// Which value of a skill effect a row shows.
/// </summary>
public enum eSkillEffectParameterType
{
	_None = 0,
	ValueA,
	ValueB,
	RateA,
	RateB,
	Turn,
	Cooltime,
}
