/*
 * A spinner whose Awake hides its child "Sprite". ReqPacket and ResPacket raise and lower
 * PanelBorderMgr's networking count, so every request call needs one matching response call.
 */
using UnityEngine;

public class SandWatchMgr : MonoBehaviour
{

    float angle = 0f;
    UISprite sprite = null;

    void Awake()
    {
        sprite = transform.FindChild("Sprite").GetComponent<UISprite>();
        sprite.gameObject.SetActive(false);
    }

    /// <summary>
    /// Turns 3 degrees per call and wraps back to 0 at 360.
    /// </summary>
    void thisRotate()
    {
        angle += 3f;
        if (angle >= 360f)
            angle = 0;

        transform.localRotation = Quaternion.Euler(0f, 180f, angle);
    }

    public void ReqPacket(string msg)
    {
        PanelBorderMgr.Instance.IncreaseNetworkingEventCount(Util.NSL(msg, string.Empty), false);
    }

    public void ResPacket()
    {
        PanelBorderMgr.Instance.DecreaseNetworkingEventCount(); 
    }
};
