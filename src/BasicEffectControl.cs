/*
 * Two serializable field bundles, each pairing named EffectManager references; the scene variant
 * adds a position offset.
 */
using UnityEngine;

[System.Serializable]
public class BasicEffectData
{
	public EffectManager	m_effect_random;
	public EffectManager	m_effect_sync;
	public string			m_name;	
}
[System.Serializable]
public class SceneEffectData
{
	public EffectManager	m_effect_sync;
	public Vector3			m_position_offset;
	public string			m_name;
}
