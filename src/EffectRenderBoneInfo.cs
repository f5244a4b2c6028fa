using UnityEngine;

/// <summary>
/// Placement of an effect on a bone of the playing character, offset by _pos.
/// </summary>
public class EffectRenderBoneInfo
{
	public string _boneName;
	public Vector3 _pos;
	public bool IsKeepAlive;
	public bool IsEffectIcon;
	public bool IsHaveDirection;

	public EffectRenderBoneInfo(string boneName, Vector3 pos, bool isKeepAlive, bool isEffectIcon, bool isHaveDirection)
	{
		_boneName = boneName;
		_pos = pos;
		IsKeepAlive = isKeepAlive;
		IsEffectIcon = isEffectIcon;
		IsHaveDirection = isHaveDirection;
	}
}
