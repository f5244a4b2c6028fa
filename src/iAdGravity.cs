using UnityEngine;

/// <summary>
/// TOP is 0, so a default value means TOP.
/// </summary>
public enum iAdGravity
{
	TOP,
	BOTTOM
}
