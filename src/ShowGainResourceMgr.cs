/*
 * A floating pickup popup: Init parents it under trans, sets the icon or texture and the label,
 * and tweens it 80 units up over one second. EndMove then destroys it.
 */
using UnityEngine;
using SmoothMoves;


public class ShowGainResourceMgr : MonoBehaviour
{
    public UITexture texture;
    public UISprite icon;
    public UILabel label;

    public void Init(P3ShowForGainMgr.eIconType type, string sprite_name, string _label, Transform trans, int layer)
    {
        gameObject.SetActive(true);
        transform.parent = trans;
        transform.localPosition = new Vector3(0, 10f, -100f);
        Vector3 to_pos = transform.localPosition;
        to_pos.y += 80;
        transform.localScale = Vector3.one;

        texture.gameObject.SetActive(false);

        switch (type)
        {
            case P3ShowForGainMgr.eIconType.iconSuperBossKey:
                icon.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
                break;
            // Texture icons are loaded from Resources using sprite_name as the path and scaled to
            // 50x50. icon.spriteName is still set below for every type.
            case P3ShowForGainMgr.eIconType.iconTexture:
                texture.gameObject.SetActive(true);
                texture.enabled = true;
                texture.mainTexture = Resources.Load(sprite_name) as Texture;
                texture.transform.localScale = new Vector3(50f, 50f, 1f);
                break;
            default:
                icon.transform.localScale = Vector3.one;
                break;
        }
        // Any non-zero layer argument puts the object on layer 21, whatever its value.
        if(layer != 0)
        {
            this.gameObject.layer = 21;
        }
        icon.spriteName = sprite_name;
        icon.MakePixelPerfect();
        label.text = _label;

        // iTween calls the "oncomplete" method by name on oncompletetarget, so the string must
        // match EndMove.
        iTween.MoveTo(gameObject, iTween.Hash("x", to_pos.x, "y", to_pos.y, "z", to_pos.z, "time", 1f, "islocal", true, "easetype", iTween.EaseType.easeOutQuint, "oncomplete", "EndMove", "oncompletetarget", this.gameObject));
    }

    void EndMove()
    {
        this.gameObject.SetActive(false);
        Destroy(this.gameObject);
    }
};
