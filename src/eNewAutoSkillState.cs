/// <summary>
/// States of the auto skill.
/// </summary>
public enum eNewAutoSkillState
{
	Main = 1,
	GlobalCoolDelayTime,
}
