/*
 * Nine screen anchors, listed row by row from upper to lower.
 */
#region Enums

public enum ScreenPosition {
	UpperLeft,
	UpperMiddle,
	UpperRight,
	Left,
	Middle,
	Right,
	LowerLeft,
	LowerMiddle,
	LowerRight
}
#endregion
