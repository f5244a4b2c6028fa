/*
 * Colour channel targets, twelve text anchors with fixed values, and the text display axis.
 */
using UnityEngine;

public enum TARGET_COLOUR{
	BLUE,
	GREEN,
	RED
};

public enum TextfxTextAnchor {
	UpperLeft= 0,
	UpperCenter= 1,
	UpperRight= 2,
	MiddleLeft= 3,
	MiddleCenter= 4,
	MiddleRight= 5,
	LowerLeft= 6,
	LowerCenter= 7,
	LowerRight= 8,
	BaselineCenter= 9,
	BaselineLeft= 10,
	BaselineRight= 11
}

public enum TextDisplayAxis
{
	HORIZONTAL,
	VERTICAL
}
