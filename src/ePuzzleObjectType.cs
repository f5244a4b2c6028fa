/// <summary>
/// Puzzle objects: the index of P3PuzzleObjectMgr's prefab paths.
/// </summary>
public enum ePuzzleObjectType
{
	BlockInterface = 0,
	BlockSpriteType0102,
	BlockSpriteType0304,
	BlockSpriteType0506,
	DirectionArrow,
	BreakBlock,
	ElementUnit,
	Obstrucions,
	PuzzleAnimator,
	BlockItem,
	Door,
}
