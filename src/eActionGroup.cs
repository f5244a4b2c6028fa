/// <summary>
/// Action groups; eNoneAction is zero, so an unset group means none.
/// </summary>
public enum eActionGroup
{
	eNoneAction,
	eNormalAction,
	eFirstSkillAction,
	eSecondSkillAction
}
