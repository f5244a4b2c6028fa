/// <summary>
/// States for a puzzle skill view item; None is the zero default.
/// </summary>
public enum PuzzleSkillViewItemState
{
	None,
	Appear,
	Disappear,
	Destroy,
	MoveLeft,
	Count,
	LockAppear
}
