/*
 * Shows the event giant boss: icon, grade stars, level, name, HP summed over three parts,
 * remaining time, and two attack buttons whose BP cost and damage rate come from the event dungeon
 * info. Init caches the boss manager from P3GameMgr, fills every view and starts the enter
 * movement; its completion callback starts CoEventGiantProcTime, which refreshes the time and
 * buttons each second until the panel is disabled. Choosing an attack stores the BP step, cost and
 * rate in the boss manager before messaging the main scene. Once the expire time passes, a message
 * box appears whose confirm closes the panel.
 */
using UnityEngine;
using System.Collections;

using dralelor;
using CodeStage.AntiCheat.ObscuredTypes;

public class PanelEventGiantBossMgr : MonoBehaviour
{
    public UILabel labelTitle;

    public GameObject goButtonClose;

    public UIEnterExitMgr scriptEnterExitMgr;

    public UIGiantBossIconMgr scriptUIGiantBossIconMgr;

    public UISprite[] aSpriteGrades = new UISprite[(int)eTreasureMonsterLevels.six + 1];
    public GameObject goGradeRoot;

    public UILabel labelLevel;
    public UILabel labelName;

    public UIProgressBar pbHP;
    public UILabel labelHP;

    public UILabel labelLeftTime;

    public UIButton buttonOk1;
    public UIButton buttonOk2;
    private P3GaintBossMgr _giantBossMgr;
    /// <summary>
    /// Cleared once the event has expired, so the timer stops re-showing the end message each
    /// second.
    /// </summary>
    private bool _bUpdateLeftTime = true;
    
    /// <summary>
    /// Values of 1 stand until event info is found; ObscuredInt keeps them encrypted in memory.
    /// </summary>
    private ObscuredInt NormalBP = 1;
    private ObscuredInt NormalAttackRate = 1;
    private ObscuredInt SpeicalBP = 1;
    private ObscuredInt SpeicalAttackRate = 1;

    public UILabel labelNormalAttack;
    public UILabel labelSpecialAttack;

    void OnDisable()
    {
        // Stopping by name works because FirstEnterAniComplete starts the coroutine by the same
        // string.
        StopCoroutine("CoEventGiantProcTime");
    }

    public void Init()
    {
        _giantBossMgr = P3GameMgr.Instance.eventgiantBossMgr;
        _bUpdateLeftTime = true;

        UpdateContents();

        // Both calls use the same second flag: false only when the previous main scene mode was
        // EventGiantBoss.
        scriptEnterExitMgr.OnEnterReady(true, 
		                                (P3GlobalDatas.scriptMainSceneMgr.prevMainSceneMode == eMainMode.EventGiantBoss) ? false : true);


        // Passes this object and FirstEnterAniComplete as the callback target, which starts the
        // per-second refresh.
        PanelMoveEnter(true, (P3GlobalDatas.scriptMainSceneMgr.prevMainSceneMode == eMainMode.EventGiantBoss) ? false : true, gameObject, "FirstEnterAniComplete");
    }

    void FirstEnterAniComplete()
    {
        StartCoroutine("CoEventGiantProcTime");
    }

    void PanelMoveEnter(bool bFirst, bool bFromRight, GameObject targetObject, string targetFunc)
    {
        scriptEnterExitMgr.ClearMoveObjects();

        scriptEnterExitMgr.OnEnter(bFirst, bFromRight, targetObject, targetFunc);
    }

    public void PanelMoveExit(bool bToRight, GameObject targetObject, string targetFunc)
    {
        scriptEnterExitMgr.ClearMoveObjects();

        scriptEnterExitMgr.OnExit(bToRight, targetObject, targetFunc);
    }

    void UpdateContents()
    {
        scriptUIGiantBossIconMgr.Init(_giantBossMgr);
        scriptUIGiantBossIconMgr.InitPanel();

        UpdateGradeStar(_giantBossMgr.tiDungeonGaintBoss.mob6_grade);
        
        labelLevel.text = P3String.GetLevelString(_giantBossMgr.level);
        labelName.text = _giantBossMgr.tiBossMonster.NSL_name();
        UpdateHP();
        
        UpdateLeftTime();
        UpdateRetryLeftTime();

        UpdateButtonOk();
    }

    /// <summary>
    /// Shows stars one through iGrade and hides the rest, then sets the root's x to 25 * (one -
    /// iGrade), so each grade higher moves it 25 units further left.
    /// </summary>
    void UpdateGradeStar(int iGrade)
    {
        if (goGradeRoot == null)
        {
            return;
        }

        if (goGradeRoot.activeSelf == false)
        {
            goGradeRoot.SetActive(true);
        }
        for (int i = (int)eTreasureMonsterLevels.one; i <= (int)eTreasureMonsterLevels.six; i++)
        {
            if (i <= iGrade)
                aSpriteGrades[i].gameObject.SetActive(true);
            else
                aSpriteGrades[i].gameObject.SetActive(false);
        }

        goGradeRoot.transform.localPosition = new Vector3(25 * ((int)eTreasureMonsterLevels.one - iGrade), goGradeRoot.transform.localPosition.y, goGradeRoot.transform.localPosition.z);
    }

    void UpdateHP()
    {
        // Example: 300 + 200 + 0 HP of 500 each gives "500/1500" and a bar at about 0.33.
        int iCurrentHP = _giantBossMgr.hp1 + _giantBossMgr.hp2 + _giantBossMgr.hp3;
        int iMaxHp = _giantBossMgr.max_hp1 + _giantBossMgr.max_hp2 + _giantBossMgr.max_hp3;

        pbHP.value = (float) iCurrentHP / iMaxHp;
        labelHP.text = string.Format("{0}/{1}",iCurrentHP, iMaxHp);
    }

    void UpdateLeftTime()
    {
        // Compared against server time; once expired it stops further time updates and shows the
        // end message.
        if (_giantBossMgr.dtExpireTime > Util.GetDateTimeNowByServer())
        {
            labelLeftTime.text = Util.GetLeftTimeStringFromDateTime(_giantBossMgr.dtExpireTime,
                                                                    (SystemSettingMgr.language == eP3Language.ko) ? false : true);
        }
        else
        {
            _bUpdateLeftTime = false;
            labelLeftTime.text = "00:00:00";

            SystemMsgMgr.Instance.ShowMessage(Util.NSL("이벤트 거대 보스 종료"),
                                              Util.NSL("종료되었습니다."), gameObject, "OnClicked_SeasonCloseConfirm");
        }
    }

    void UpdateRetryLeftTime()
    {
        // 갱신필요 없어졌음.
    }

    /// <summary>
    /// Runs each second, so the labels follow the latest event info. A normal rate of 1 shows the
    /// plain label; any other rate shows the multiplier. The buttons are enabled only while the
    /// event is unexpired and the boss is not complete.
    /// </summary>
    void UpdateButtonOk()
    {
        dralelor.EventDungeonGiantBossInfo giantBossInfo = P3GameMgr.Instance.eventDungeonMgr.GetEventDungeonGiantBossInfo();
        if (giantBossInfo != null)
        {
            NormalBP = giantBossInfo.need_bp1;
            NormalAttackRate = giantBossInfo.bp1_damage_rate;
            SpeicalBP = giantBossInfo.need_bp2;
            SpeicalAttackRate = giantBossInfo.bp2_damage_rate;
        }

        string sNormal = string.Empty;

        string sSpecial = string.Empty;

        if (NormalAttackRate == 1)
        {
            sNormal = string.Format("BP-{0}\n[{1}]", NormalBP, Util.NSL("통상"));
        }
        else
        {
            sNormal = string.Format("BP-{0} [{1}{2}]", NormalBP, NormalAttackRate, Util.NSL("배 공격"));
        
        }

        sSpecial = string.Format("BP-{0} [{1}{2}]", SpeicalBP, SpeicalAttackRate, Util.NSL("배 공격"));

        labelNormalAttack.text = sNormal;
        labelSpecialAttack.text = sSpecial;

        if (_giantBossMgr.dtExpireTime > Util.GetDateTimeNowByServer())
        {
            buttonOk1.isEnabled = true;
            buttonOk2.isEnabled = true;
        }
        else
        {
            buttonOk1.isEnabled = false;
            buttonOk2.isEnabled = false;
        }
        // Checked after the time rule, so completion disables the buttons even before expiry.
        if (_giantBossMgr.IsEventGiantBossComplete())
        {
            buttonOk1.isEnabled = false;
            buttonOk2.isEnabled = false;
        }
    }

    /// <summary>
    /// Loops until stopped in OnDisable; the first refresh comes one second after start.
    /// </summary>
    IEnumerator CoEventGiantProcTime()
    {
        while (true)
        {
            yield return new WaitForSeconds(1f);

            if (_bUpdateLeftTime)
            {
                UpdateLeftTime();
            }
            UpdateButtonOk();
        }
    }

    public void OnClicked_Close()
    {
        if (P3GlobalDatas.scriptMainSceneMgr != null)
        {
            P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_ClosePanel", SendMessageOptions.DontRequireReceiver);
        }
    }

    public void OnClicked_NormalAttack()
    {
        P3GlobalDatas.currTowerType = eTowerType.EventGiant;
        _giantBossMgr.EventBtSeq = eEventDungeonGiantBossInBPSeq.BP1;

        // Set before SendMessage, which calls the handler synchronously, so the main scene reads
        // the chosen cost and rate.
        _giantBossMgr._curSelectBP = NormalBP;
        _giantBossMgr._curSelectRate = (int)NormalAttackRate;

        if (P3GlobalDatas.scriptMainSceneMgr != null)
        {
            P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_SubMenuButton_BattleReady", SendMessageOptions.DontRequireReceiver);
        }
    }

    public void OnClicked_SpecialAttack()
    {
        P3GlobalDatas.currTowerType = eTowerType.EventGiant;
        _giantBossMgr.EventBtSeq = eEventDungeonGiantBossInBPSeq.BP2;

        _giantBossMgr._curSelectBP = SpeicalBP;
        _giantBossMgr._curSelectRate = (int)SpeicalAttackRate;

        if (P3GlobalDatas.scriptMainSceneMgr != null)
        {
            P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_SubMenuButton_BattleReady", SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// The message is closed first, then the panel is closed through the main scene manager.
    /// </summary>
    void OnClicked_SeasonCloseConfirm()
    {
        SystemMsgMgr.Instance.CloseMessage();

        OnClicked_Close();
    }
}
