using UnityEngine;

/// <summary>
/// 파티클 타입
/// </summary>
public enum PARTICLE_EFFECT_TYPE
{
	/// <summary>
	/// SHURIKEN is the zero value and so the default for an unset field.
	/// </summary>
	SHURIKEN,
	LEGACY
}
