using UnityEngine;

/// <summary>
/// Placement of an effect at a position (Position and the screen render types).
/// </summary>
public class EffectRenderPositionInfo
{
	public Vector3 _pos;
	public bool IsKeepAlive;
	public bool IsEffectIcon;
	public bool IsHaveDirection;

	public EffectRenderPositionInfo(Vector3 pos, bool isKeepAlive, bool isEffectIcon, bool isHaveDirection)
	{
		_pos = pos;
		IsKeepAlive = isKeepAlive;
		IsEffectIcon = isEffectIcon;
		IsHaveDirection = isHaveDirection;
	}
}
