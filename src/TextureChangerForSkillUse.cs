/*
 * Sets the particle's material texture to the icon loaded by name from Resources under
 * Icon/SkillIcon.
 */
using UnityEngine;

public class TextureChangerForSkillUse : MonoBehaviour
{
    public ParticleSystem SkillUseParticle;

    public void SetSkillIcon(string skillIconName)
    {
        SkillUseParticle.renderer.material.mainTexture = Resources.Load("Icon/SkillIcon/" + skillIconName) as Texture;
    }
}
