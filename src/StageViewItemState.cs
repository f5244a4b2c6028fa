/// <summary>
/// Stage view item states; None, the zero member, is the default.
/// </summary>
public enum StageViewItemState
{
	None,
	ShowExp,
	ShowExp_LevelUp,
	ExpUp,
	AppearExp,
	LevelUp,
	ShowSkillName,
	WaitSkillName,
	OutSkillName,
	HideSkillName,
	SetActivePuzzleUI,
	PlayerMove
}
