/*
 * Super boss entry window. InitWindow stores the boss in two global slots, fills in the portrait,
 * name, element icon and HP, and wires the attack and close buttons to callback names on a target
 * object. ShowTitleAni waits in real time for the title animation to finish, then scales in the
 * "UI" child. This lets the sequence run even while Time.timeScale is 0.
 */
using UnityEngine;
using System.Collections;
using SmoothMoves;

public class SystemMsgSuperBossEnterMgr : MonoBehaviour
{
    public GameObject       goButtonAttack;
    public GameObject       goButtonAttack2;
    public GameObject       goButtonClose;

    P3SuperBoss        _superBoss;

    public GameObject       goBossInfoRoot;
    public UITexture        textureBossPortrait;
    public UILabel          labelBossName;

    public UISprite         spriteBossElement;

    public GameObject       goBossHPRoot;
    public UISlider         sliderBossHP;
    public UILabel          labelBossHP;

    public UILabel labelLeftTime;

    private GameObject title;
    BoneAnimation titleani;

    private GameObject ui;


    void Awake()
    {
        // Both children are looked up by name, so the prefab must keep children named "Title" and
        // "UI".
        title = transform.FindChild("Title").gameObject;
        titleani = title.GetComponent<BoneAnimation>();
        ui = transform.FindChild("UI").gameObject;


        // Test is not run from Awake; callers set the boss through InitWindow.
    }

    /// <summary>
    /// Manual check that builds boss 1 and wires it to NewBattleManager's callbacks.
    /// </summary>
    void Test()
    {
        P3SuperBoss t = CreateSuperBoss(1);

        Debug.Log("Test");
        InitWindow(t, NewBattleManager.Instance.gameObject, "CloseSuperBossEnter_GoMainScene", "AttackSuperBoss");
    }

    P3SuperBoss CreateSuperBoss(int index)
    {
        P3SuperBoss t = new P3SuperBoss();
        t.SetInfo(index);
        return t;
    }


    private void UpdateBossInfo()
    {
        // Returns before touching any widget when there is no boss or no monster row.
        if (_superBoss == null)
        {
            return;
        }

        if (_superBoss.tiMonster == null)
        {
            return;
        }

        textureBossPortrait.mainTexture = Util.AddMobFaceIcon(_superBoss.iMonsterIndex);
        // element_type passes through Util.Decrypt before the cast to eElement.
        spriteBossElement.spriteName = P3String.GetElementCrystalIconFileName((eElement)Util.Decrypt(_superBoss.tiMonster.element_type));

        labelBossName.text = _superBoss.tiMonster.NSL_name();

        //총HP/현재HP

        sliderBossHP.value = (float)_superBoss.iHP / (float)_superBoss.iMaxHP;
        // With 250 of 1000 HP, the slider shows 0.25 and this label shows the comma-formatted
        // current HP.
        labelBossHP.text = string.Format("HP {0}", Util.GetCommaString(_superBoss.iHP));


        labelLeftTime.enabled = false;
    }

    bool _bUpdateLeftTime = true;

    //위로 다 올라갔을 때 UI 보여줌
    public void ShowTitleAni()
    {
        float aniTime = titleani["New Clip"].length;
        StartCoroutine(ShowUIAfterRealtime(aniTime + 0.2f));
    }

    private IEnumerator ShowUIAfterRealtime(float delay)
    {
        // realtimeSinceStartup ignores timeScale, so the wait ends even while the game is paused.
        // The extra 0.2 seconds from ShowTitleAni pads past the end of the clip.
        float end = Time.realtimeSinceStartup + delay;
        while (Time.realtimeSinceStartup < end)
        {
            yield return null;
        }
        ShowUI();
    }

    /// <summary>
    /// Unity also calls a method named Reset in the editor when the component is added or reset.
    /// Here it returns the party panel to its normal, unlocked state.
    /// </summary>
    void Reset()
    {
        if (P3GlobalDatas.scriptUIPartyMgr != null)
        {
            P3GlobalDatas.scriptUIPartyMgr.ShowPartyIndex();
            P3GlobalDatas.scriptUIPartyMgr.LockAllPartyInput(false);
            P3GlobalDatas.scriptUIPartyMgr.LockChangeParty(false);


            P3GlobalDatas.scriptUIPartyMgr.SetNormalParty();

        }
    }

    public void InitWindow(P3SuperBoss superBoss, GameObject targetObject, string targetFuncClose, string targetFuncAttack)
    {
        // A null boss leaves the window and the globals unchanged.
        if (superBoss != null)
        {
            Reset();

            _superBoss = superBoss;
            P3GameMgr.Instance.currSuperBoss = _superBoss;    //유저의 수퍼보스 사인.
            P3GlobalDatas.currSuperBoss = _superBoss; //보스 전투 리워드 보여주기위한 static 인스턴스

            UpdateBossInfo();

            if (goButtonAttack != null)
            {
                goButtonAttack.GetComponent<ButtonControl>().SetButtonInfo(targetObject, targetFuncAttack);
            }

            if (goButtonClose != null)
            {
                goButtonClose.GetComponent<ButtonControl>().SetButtonInfo(targetObject, targetFuncClose);
            }
        }
    }

    void ShowUI()
    {
        ui.transform.localScale = Vector3.zero;
        // ignoretimescale keeps the grow-in animation running while the game is paused.
        iTween.ScaleTo(ui, iTween.Hash("scale", Vector3.one, "time", .5f, "delay", .2f, "ignoretimescale", true, "easetype", iTween.EaseType.easeOutBack));
    }
};
