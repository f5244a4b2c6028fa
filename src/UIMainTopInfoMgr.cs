/*
 * Shows the player's jewel, gold and DP amounts in the top bar, reading them from
 * P3GameMgr.Instance. When a value changes, its icon plays a short scale bounce, and a sound plays
 * when gold or jewels rise. In friend mode all three displays are hidden. The shop buttons set the
 * product type, then either switch the open shop panel to that tab or ask the main scene to open
 * the shop.
 */
using UnityEngine;

using SmoothMoves;

public class UIMainTopInfoMgr : MonoBehaviour
{
    public GameObject goGoldRoot;
    public UISprite spriteGold;
    public UILabel labelGold;
    public GameObject goJewelRoot;    
    public UISprite spriteJewel;
    public UILabel labelJewel;
    public GameObject goDPRoot;
    public UISprite spriteDP;
    public UILabel labelDPPoint;

    /// <summary>
    /// These hold the values last shown and are compared with P3GameMgr to detect a change;
    /// starting at 0 means any first non-zero value animates.
    /// </summary>
    int _iCurrentGold = 0;
    int _iCurrentDP = 0;
    int _iCurrentDPMax = 0;
    int _iCurrentJewel = 0;

    void Awake()
    {
        // Registers this instance as the one other code reaches through P3GlobalDatas.
        if (P3GlobalDatas.scriptUIMainTopInfoMgr != this)
        {
            P3GlobalDatas.scriptUIMainTopInfoMgr = this;
        }
    }

    void OnDestroy()
    {
        // Clears the global only if it still points here, so a newer instance's registration
        // survives this one's destruction.
        if (P3GlobalDatas.scriptUIMainTopInfoMgr == this)
        {
            P3GlobalDatas.scriptUIMainTopInfoMgr = null;
        }
    }

    void Start()
    {

    }

    #region "Button Click Event"
    void OnClicked_ShopGold()
    {
        // The type is set before messaging so the shop reads the right tab; an open shop panel
        // gets the tab change, otherwise the main scene opens the shop.
        P3GlobalDatas.currShopProductType = eShopProductType.Gold;
        if (P3GlobalDatas.scriptPanelShopMgr != null)
        {
            P3GlobalDatas.scriptPanelShopMgr.SendMessage("ProcTabButtonForce", SendMessageOptions.DontRequireReceiver);
        }
        else if (P3GlobalDatas.scriptMainSceneMgr != null)
        {
            P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_SubMenuButton_Shop", SendMessageOptions.DontRequireReceiver);
        }
    }
    void OnClicked_ShopDP()
    {
        P3GlobalDatas.currShopProductType = eShopProductType.DP;
        if (P3GlobalDatas.scriptPanelShopMgr != null)
        {
            P3GlobalDatas.scriptPanelShopMgr.SendMessage("ProcTabButtonForce", SendMessageOptions.DontRequireReceiver);
        }
        else if (P3GlobalDatas.scriptMainSceneMgr != null)
        {
            P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_SubMenuButton_Shop", SendMessageOptions.DontRequireReceiver);
        }
    }
    void OnClicked_ShopJewel()
    {
        P3GlobalDatas.currShopProductType = eShopProductType.Jewel;
        if (P3GlobalDatas.scriptPanelShopMgr != null)
        {
            P3GlobalDatas.scriptPanelShopMgr.SendMessage("ProcTabButtonForce", SendMessageOptions.DontRequireReceiver);
        }
        else if (P3GlobalDatas.scriptMainSceneMgr != null)
        {
            P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_SubMenuButton_Shop", SendMessageOptions.DontRequireReceiver);
        }
    }
    #endregion

    public void Init()
    {
        UpdateAllInfo();
    }

    public void UpdateAllInfo()
    {
        // In friend mode the roots are hidden and the labels and cached values are left untouched.
        if (P3GlobalDatas.isFriendMode)
        {
            if (goJewelRoot.activeSelf)
                goJewelRoot.SetActive(false);
            if (goGoldRoot.activeSelf)
                goGoldRoot.SetActive(false);
            if (goDPRoot.activeSelf)
                goDPRoot.SetActive(false);
        }
        else
        {
            if (!goJewelRoot.activeSelf)
                goJewelRoot.SetActive(true);
            if (!goGoldRoot.activeSelf)
                goGoldRoot.SetActive(true);
            if (!goDPRoot.activeSelf)
                goDPRoot.SetActive(true);

            // Runs only outside friend mode, after the roots are active again.
            UpdateJewelInfo();
            UpdateGoldInfo();
            UpdateDPInfo();
        }
    }
    
    public void UpdateDPInfo()
    {
        // The label is rewritten on every call, e.g. iDP 1234 and iMaxDP 50 give "1,234/50" under
        // an English culture, while the bounce plays only when the current or the maximum value
        // changed.
        labelDPPoint.text = string.Format("{0:N0}/{1}", P3GameMgr.Instance.iDP, P3GameMgr.Instance.iMaxDP);

        if (_iCurrentDP != P3GameMgr.Instance.iDP || _iCurrentDPMax != P3GameMgr.Instance.iMaxDP)
        {
            _iCurrentDP = P3GameMgr.Instance.iDP;
            _iCurrentDPMax = P3GameMgr.Instance.iMaxDP;

            ShowAni(spriteDP.gameObject);
        }
    }

    public void UpdateJewelInfo()
    {
        labelJewel.text = Util.GetCommaString(P3GameMgr.Instance.iJewel);

        if (_iCurrentJewel != P3GameMgr.Instance.iJewel)
        {
            // The sound plays only on an increase while PanelBorderMgr is not loading; a decrease
            // still updates the cache and bounces silently.
            if (_iCurrentJewel < P3GameMgr.Instance.iJewel && PanelBorderMgr.IsLoading == false)
                P3SoundPlayer.Instance.PlaySound(eP3SoundType.Gem02);

            _iCurrentJewel = P3GameMgr.Instance.iJewel;

            ShowAni(spriteJewel.gameObject);
        }
    }

    public void UpdateGoldInfo()
    {
        labelGold.text = Util.GetCommaString(P3GameMgr.Instance.iGold);

        if (_iCurrentGold != P3GameMgr.Instance.iGold)
        {
            // Same rule as jewels: a rise outside loading plays the gold sound, and any change
            // bounces the icon.
            if (_iCurrentGold < P3GameMgr.Instance.iGold && PanelBorderMgr.IsLoading == false)
                P3SoundPlayer.Instance.PlaySound(eP3SoundType.Gold02);

            _iCurrentGold = P3GameMgr.Instance.iGold;

            ShowAni(spriteGold.gameObject);
        }
    }

    void ShowAni(GameObject go)
    {
        // Begin tweens to normal scale over 0.25 seconds; from is set afterwards, so the icon
        // starts at 1.5x in X and Y and shrinks back with a bounce curve.
        TweenScale scale = TweenScale.Begin(go, 0.25f, Vector3.one);
        scale.from = new Vector3(1.5f, 1.5f, 1f);
        scale.method = UITweener.Method.BounceIn;
    }
}
