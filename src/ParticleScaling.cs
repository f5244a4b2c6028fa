using UnityEngine;

/// <summary>
/// Marks an effect's particle system that follows its transform's scale, so P3EffectManager can
/// mirror it for the enemy side by flipping the scale.
/// </summary>
public class ParticleScaling : MonoBehaviour
{
}
