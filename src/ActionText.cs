/*
 * Shows floating combat text from five prepared effect objects: damage, critical damage, heal,
 * miss and status. Awake caches each effect's MeshRenderer and hides them all. SetMsg then turns
 * on only the renderer for the requested type, places that effect, sets its text and starts its
 * animation. Each animation is given DeActiveMeshRendererAll as its callback, so the renderers are
 * hidden again through that one shared method.
 */
using UnityEngine;

public class ActionText : MonoBehaviour {
    public enum eActionTextType { 
        eATTNone = 0,
        eATTDamage,
        eATTCriticalDamage,
        eATTHeal,
        eATTMiss,
        eATTStatus
    }
    public EffectManager DamageText;
    public EffectManager CriDamageText;
    public EffectManager HealText;
    public EffectManager MissText;
    public EffectManager StatusText;

    MeshRenderer mrDamageText;
    MeshRenderer mrCriDamageText;
    MeshRenderer mrHealText;
    MeshRenderer mrMissText;
    MeshRenderer mrStatusText;

    /// <summary>
    /// Every one of the five EffectManager fields must be assigned and carry a MeshRenderer, since
    /// each is read here without a null check.
    /// </summary>
    void Awake(){
        mrDamageText = DamageText.GetComponent<MeshRenderer>();
        mrCriDamageText = CriDamageText.GetComponent<MeshRenderer>();
        mrHealText = HealText.GetComponent<MeshRenderer>();
        mrMissText = MissText.GetComponent<MeshRenderer>();
        mrStatusText = StatusText.GetComponent<MeshRenderer>();
        DeActiveMeshRendererAll();
    }

    /// <summary>
    /// Hides all five renderers, not only the one that was shown, so it serves as the single reset
    /// for every text type.
    /// </summary>
    void DeActiveMeshRendererAll(){
        mrDamageText.enabled = false;
        mrCriDamageText.enabled = false;
        mrHealText.enabled = false;
        mrMissText.enabled = false;
        mrStatusText.enabled = false;
    }
    /// <summary>
    /// eATTNone enables nothing; every other type enables exactly its own renderer and leaves the
    /// rest as they are.
    /// </summary>
    void ActiveMeshRenderer(eActionTextType att) {
        switch (att) { 
            case eActionTextType.eATTNone :
                break;
            case eActionTextType.eATTDamage:
                mrDamageText.enabled = true;
                break;
            case eActionTextType.eATTCriticalDamage :
                mrCriDamageText.enabled = true;
                break;
            case eActionTextType.eATTHeal:
                mrHealText.enabled = true;
                break;
            case eActionTextType.eATTMiss:
                mrMissText.enabled = true;
                break;
            case eActionTextType.eATTStatus:
                mrStatusText.enabled = true;
                break;
        }
    }

    /// <summary>
    /// eATTNone shows nothing. The other types move their effect to local position (0, 0, -400),
    /// except status text, which sits 50 units higher at (0, 50, -400).
    /// </summary>
    public void SetMsg(string msg, eActionTextType att) {
        switch (att) {
            case eActionTextType.eATTNone:
                break;
            case eActionTextType.eATTDamage:
                ActiveMeshRenderer(att);
                DamageText.transform.localPosition = new Vector3(0, 0, -400);
                DamageText.SetText(msg,true);
                DamageText.PlayAnimation(DeActiveMeshRendererAll);
                break;
            case eActionTextType.eATTCriticalDamage:
                ActiveMeshRenderer(att);
                CriDamageText.transform.localPosition = new Vector3(0, 0, -400);
                CriDamageText.SetText(msg,true);
                CriDamageText.PlayAnimation(DeActiveMeshRendererAll);
                break;
            case eActionTextType.eATTHeal:
                ActiveMeshRenderer(att);
                HealText.transform.localPosition = new Vector3(0, 0, -400);
                HealText.SetText(msg,true);
                HealText.PlayAnimation(DeActiveMeshRendererAll);
                break;
            case eActionTextType.eATTMiss:
                ActiveMeshRenderer(att);
                MissText.transform.localPosition = new Vector3(0, 0, -400);
                MissText.SetText(msg,true);
                MissText.PlayAnimation(DeActiveMeshRendererAll);
                break;
            case eActionTextType.eATTStatus:
                ActiveMeshRenderer(att);
                StatusText.transform.localPosition = new Vector3(0, 50, -400);
                StatusText.SetText(msg,true);
                StatusText.PlayAnimation(DeActiveMeshRendererAll);
                break;
        
        }

    }
}
