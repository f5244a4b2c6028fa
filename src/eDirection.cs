/// <summary>
/// Four block-crossing directions; eBlockDir adds None and four diagonals, clockwise from RightTop.
/// </summary>
public enum eBlockCross	// 블럭교차영역의 방향
{
	Right,
	Down,
	Left,
	Up
}

public enum eBlockDir
{
	None,
    RightTop,
    Right,
    RightBottom,
    Down,
    LeftBottom,
    Left,
    LeftTop,
    Up
}
