using UnityEngine;

/// <summary>
/// Placement of an effect on the attack's target (TargetBody, TargetRoot, TargetWeapon), offset by
/// _pos.
/// </summary>
public class EffectRenderTargetInfo
{
	public Vector3 _pos;
	public bool IsKeepAlive;
	public bool IsEffectIcon;
	public bool IsHaveDirection;

	public EffectRenderTargetInfo(Vector3 pos, bool isKeepAlive, bool isEffectIcon, bool isHaveDirection)
	{
		_pos = pos;
		IsKeepAlive = isKeepAlive;
		IsEffectIcon = isEffectIcon;
		IsHaveDirection = isHaveDirection;
	}
}
