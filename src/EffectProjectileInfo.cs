using UnityEngine;

/// <summary>
/// A projectile effect: its start offset and the time it takes to reach the target.
/// </summary>
public class EffectProjectileInfo
{
	public Vector3 _pos;
	public float _Movetime;

	public EffectProjectileInfo(Vector3 pos, float movetime)
	{
		_pos = pos;
		_Movetime = movetime;
	}
}
