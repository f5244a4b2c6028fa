/*
 * Drives one battle result panel in four modes (Pause, Defeat, Exp, Reward), each entered through
 * an InitFor method that sets _currUIBattleRewardMode, shows that mode's roots and points the
 * buttons at a caller-supplied object and method names. Rewards from GainItems fill two pools of
 * box managers cloned from templates: open-box slots shown at once, and list slots kept hidden
 * until ItemListAni reveals them. Exp mode animates the user XP bar and hero level-up panels
 * through iTween callbacks, then OnClickReward switches to Reward. In the renewal UI,
 * RewardUnitProc handles one box per cursor step, while taps and Update's auto-advance timer read
 * _iRewardStep to speed up or skip steps.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIBattleRewardMgr : MonoBehaviour
{
    public GameObject goFloorTitleRoot;
    public UILabel labelFloorTitle;

    public UISizableBGMgr scriptSizableBG1;
    public UISizableBGMgr scriptSizableBG2;

    public GameObject goRewardRoot;
    public GameObject goRewardItemListRoot;
    public UIGrid scriptUIGrid;
    public UIGrid scriptUIListGrid;
    /// <summary>
    /// Box slots are used from index 1 upward, because UpdateRewardList increments its counter
    /// before taking a slot and Reset also starts at 1. RewardStartProc uses this array's length
    /// (11) as the cursor limit.
    /// </summary>
    public UIBattleRewardBoxMgr[] aScriptBattleRewardBoxMgr = new UIBattleRewardBoxMgr[11];
    /// <summary>
    /// Holds the list-view copies of the same rewards, indexed in step with
    /// aScriptBattleRewardBoxMgr. UpdateRewardList2 creates them hidden, and ItemListAni shows the
    /// entry for the previous box after that box collapses.
    /// </summary>
    public UIBattleRewardBoxMgr[] aScriptBattleRewardBoxListMgr = new UIBattleRewardBoxMgr[11];
    /// <summary>
    /// Template that GetNextUIBattleRewardBoxMgr copies for every open-box slot. Awake gives it a
    /// list-object child and then deactivates it.
    /// </summary>
    public GameObject goBattleRewardBox000;
    public GameObject goBattleRewardBoxList000;
    public UILabel labelNoRewardMessage;
    public UISprite spriteRewardTitleBG;

    #region Auto Timer
    // Timer
    private const float kfDefaultDeltaTime = 1;
    /// <summary>
    /// Count of pause holds rather than a flag. Each level-up or post warning adds one through
    /// SkipTimerPause(true), and the timer resumes only after the same number of releases.
    /// </summary>
    private int iIsPaused;
    private float fDeltaTimer;
    /// <summary>
    /// Reward cursor captured by SkipTimerOn. Update fires only while _iRewardCursor still equals
    /// it, so once a tap has already advanced the cursor, the old timer cannot advance it a second
    /// time.
    /// </summary>
    private int iSkipCursor;
    private bool bIsTimerOn;
    #endregion Auto Timer


    #region for Pause
    public GameObject goPauseOnlyRoot;
    public GameObject goButtonClose;
    public GameObject goButtonClose2;
    public GameObject goButtonExitDungeon;
    public UILabel labelGiveUp;

    #endregion


    #region for Reward
    public GameObject goRewardOnlyRoot;
    public GameObject goBoxRewardOnlyRoot;
    public UISprite spriteUserFace;
    public UILabel labelUserLevel;
    public UILabel labelUserExp;
    public UILabel labelUserName;
    public UISlider sliderUserExp;
    public UILabel labelAddUserExp;
    public UILabel labelRetryDP;
    public UILabel labelNextDP;
    public GameObject goBoxMessageRoot;
    public UILabel labelBoxMessage;
    public GameObject goButtonExit_Reward;
    public GameObject goButtonExit_Exp;
    public GameObject goButtonRetry;
    public GameObject goButtonNext;
    #endregion

    #region 보상 적용 연출
    public UILabel labelClearMonster;
    public UILabel labelGold;
    public Transform transTweenRoot;
    public GameObject goEffectEnglish;
    public GameObject goEffectJapan;
    public UILabel label_play_time;
    #endregion

    public GameObject goPartyHerosOnlyRoot;
    /// <summary>
    /// Party view arrays are walked from index 1; aScriptLevelUpMgr is indexed in parallel, with
    /// aScriptUIMainRoomHeroMgrs.Length as the loop bound.
    /// </summary>
    public UIPartyMgr2[] aScriptPartyMgr = new UIPartyMgr2[6];
    public UIMainRoomHeroMgr[] aScriptUIMainRoomHeroMgrs = new UIMainRoomHeroMgr[5];
    public LevelUpMgr[] aScriptLevelUpMgr = new LevelUpMgr[5];
    P3PartyListMgr _partyListMgr = null;
    /// <summary>
    /// Pending experience per hero serial number, one entry per serial through AddExp.
    /// UpdatePartyExpInfo applies and then clears it.
    /// </summary>
    public List<stHeroExp> _listExps = new List<stHeroExp>();
    /// <summary>
    /// Target object and callback names saved by InitForPartyHero, so OnClickReward can pass them
    /// to InitForReward when Exp mode ends.
    /// </summary>
    GameObject _targetObject = null;
    string _stringExit = null;
    string _stringRetry = null;
    string _stringNext = null;
    /// <summary>
    /// Completion counter for the exp stage. OnUpdateUserExpComplete sets it to 1 and OnExpComplete
    /// adds one per call; at 4, the full-screen collider is enabled again.
    /// </summary>
    int _exp_complte_count = 0;

    public UILabel label_next_message;
    public UILabel label_total_exp;
    public GameObject exp_boost;
    public UILabel label_exp_boost;
    public GameObject gold_boost;
    public UILabel label_gold_boost;
    /// <summary>
    /// Pairs a hero serial number with the experience it gained. Because it is a struct, AddExp
    /// replaces list entries instead of changing them in place.
    /// </summary>
    public struct stHeroExp
    {
        public long sn;
        public int exp;
    }


    #region for Others

    public GameObject goGainItemRoot;

    #endregion

    public GameObject goUserExpRoot;

    #region for Defeat
    public GameObject goDefeatOnlyRoot;
    public UILabel labelContinueCash;
    public GameObject goButtonExit_Defeat;
    public GameObject goButtonContinue;
    public GameObject goButtonContinue_Icon;
    #endregion

    #region for BattleTipRoot
    public UIBattleTip battleTipRoot;
    #endregion

    #region Member Variablse
    /// <summary>
    /// Selects the branch taken in Update, OnClick, OnClicked_OK, UpdateBGSizeAndTitlePositon and
    /// RewardOpenProc. Only the InitFor methods change it.
    /// </summary>
    eUIBattleRewardMode _currUIBattleRewardMode = eUIBattleRewardMode.Reward;
    eTowerType _currTowerType = eTowerType.Normal;
    int _currFloor = 0;
    GainItems _gainItems = null;
    /// <summary>
    /// Number of non-null rewards placed by UpdateRewardList. It is compared with _iBoxOpenCount to
    /// decide when the exit, retry and next buttons become enabled.
    /// </summary>
    int _iRewardItemCount = 0;

    /// <summary>
    /// Rewards already opened when the list was built, plus one for each OnClicked_BoxOpen call in
    /// Reward mode.
    /// </summary>
    int _iBoxOpenCount = 0;

    /// <summary>
    /// Pre-battle level, experience and level-up requirement copied from GainItems by ExpInit.
    /// These are the base values for the XP bar tweens.
    /// </summary>
    int _iBackupUserLevel = 0;
    int _iBackupUserExp = 0;
    int _iBackupUserReqExpForLevelUp = 0;
    /// <summary>
    /// _iLeftAddUserExp is the experience still to animate. _iCurrAddUserExp is the amount already
    /// shown before the current tween, and it is added to the tween value for the "+XP" label.
    /// _iCurrUserExp is the bar position that the tween value is added to.
    /// </summary>
    int _iLeftAddUserExp = 0;
    int _iCurrAddUserExp = 0;
    int _iCurrUserExp = 0;


    /// <summary>
    /// Refilled through GetRewardItemList by both UpdateRewardList and UpdateRewardList2.
    /// </summary>
    List<P3BattleBoxReward> _listBoxRewards = new List<P3BattleBoxReward>();

    /// <summary>
    /// State of the renewal reward sequence. _iRewardCursor is the box slot in progress,
    /// _iRewardStep is an eRewardStep telling RewardNextProc what a tap means, _iTotalGold is the
    /// gold shown so far, and _bReservedClick records that the current box was fast-forwarded.
    /// </summary>
    private int _iMaxRewardCount = 0;
    private int _iRewardCursor = 0;
    private int _iTotalGold = 0;
    private int _iRewardStep = 0;
    private bool _bReservedClick = false;

    /// <summary>
    /// Box handled by the previous RewardUnitProc pass. ItemListAni shrinks its list object and
    /// hides it.
    /// </summary>
    private UIBattleRewardBoxMgr backupRewardBoxMgr = null;

    /// <summary>
    /// Button whose OnClick the back key triggers. It is set only in InitForPause, from
    /// goButtonClose2, and cleared after use or on disable.
    /// </summary>
    private UIButtonMessage _buttonMessageForBackButton = null;

    private UIGiantBossIconMgrForBattle giantbossIcon;
    #endregion

    Vector3 _vecDestPos = Vector3.zero;

    // 클릭시 실행할것
    private delegate void NextTimer(int timer_cursor);

    #region MonoFunctions
    /// <summary>
    /// Gives both templates a list-object prefab child and links it before hiding them, so the
    /// copies GetNext methods make come from templates that already carry a list object.
    /// </summary>
    void Awake()
    {
        GameObject goBattleRewardListObj = Util.AddPrefabsObject("UI/prefBattleRewardListObj", goBattleRewardBox000.transform);

        goBattleRewardBox000.GetComponent<UIBattleRewardBoxMgr>().scriptBattleListObj = goBattleRewardListObj.GetComponent<UIBattleRewardListObjMgr>();
        goBattleRewardBox000.SetActive(false);

        GameObject obj2 = Util.AddPrefabsObject("UI/prefBattleRewardListObj", goBattleRewardBoxList000.transform);

        goBattleRewardBoxList000.GetComponent<UIBattleRewardBoxMgr>().scriptBattleListObj = obj2.GetComponent<UIBattleRewardListObjMgr>();
        goBattleRewardBoxList000.SetActive(false);

        if (labelClearMonster != null)
        {
            // Starts the clear-monster label at zero scale, so ShowClearText's scale tween to one
            // makes it pop in.
            labelClearMonster.transform.localScale = Vector3.zero;
        }

        // Releases any puzzle pause left over. Every InitFor method sets the pause again.
        SetPause(false);

        _partyListMgr = P3GameMgr.Instance.partyListMgr;
        if(this.collider != null)
            this.collider.enabled = true;
    }
    void Start()
    {
        if (label_next_message != null)
            label_next_message.enabled = false;
    }
    /// <summary>
    /// Auto-advance runs only while SkipTimerOn has armed the timer and no SkipTimerPause hold is
    /// active. At cursor 0 (the exp stage) it waits 1.7 seconds, otherwise 1 second, and only while
    /// the cursor has not moved since the timer was armed.
    /// </summary>
    void Update()
    {
        if (bIsTimerOn && iIsPaused <= 0)
        {
            fDeltaTimer += Time.deltaTime;
            float fTimeNextReward = kfDefaultDeltaTime;
            
            if(_iRewardCursor == 0)
                fTimeNextReward = 1.7f;

            if (fDeltaTimer >= fTimeNextReward && _iRewardCursor == iSkipCursor)
            {
                switch (_currUIBattleRewardMode)
                {
                    case eUIBattleRewardMode.Reward:
                        // Restores normal speed first, because RewardNextProc may have left
                        // Time.timeScale at 6.
                        Time.timeScale = 1f;
                        RewardNextProc();
                        break;
                    case eUIBattleRewardMode.Exp:
                        OnClickReward();
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Registers this panel globally while it is enabled.
    /// </summary>
    void OnEnable()
    {
        if (P3GlobalDatas.scriptUIbattleRewardMgr != this)
        {
            P3GlobalDatas.scriptUIbattleRewardMgr = this;
        }

    }

    void OnDisable()
    {
        // Clears the global entry only if it still points here, so another panel's registration is
        // left alone. Dropping the back-button target stops a stale button from firing after the
        // panel reopens.
        if (P3GlobalDatas.scriptUIbattleRewardMgr == this)
        {
            P3GlobalDatas.scriptUIbattleRewardMgr = null;
        }
        _buttonMessageForBackButton = null;
    }
    #endregion

    /// <summary>
    /// Returns true when the back key was consumed. The stored button receives OnClick once and is
    /// then forgotten, so a second back press returns false until an InitForPause sets it again.
    /// </summary>
    public bool ProcBackButton()
    {
        if (gameObject.activeSelf == false) return false;
        if (_buttonMessageForBackButton == null) return false;

        _buttonMessageForBackButton.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        _buttonMessageForBackButton = null;
        return true;
    }

    /// <summary>
    /// Builds a fixed sample GainItems with gold, elements, materials and three boxes, then opens
    /// the panel in the current mode with this method as every callback. The backup exp is set 150
    /// below the level-up requirement and 100 exp is gained, so the bar ends 50 short and takes the
    /// no-level-up tween branch.
    /// </summary>
    public void Test_OnClicked_Close()
    {
        GainItems gainItems = new GainItems();

        gainItems.AddGainGold(10000);
        gainItems.AddGainElement(1, 1);
        gainItems.AddGainElement(6, 6);
        gainItems.AddGainMaterial(0, 1);
        gainItems.AddGainMaterial(1, 2);

        gainItems.super_boss_key = 9;

        gainItems.iBackupUserLevel = (int)P3GameMgr.Instance.account.userLevel;
        gainItems.iBackupUserExp = P3GameMgr.Instance.account.tiUserLevel.require_exp_for_levelup - 150;
        gainItems.iBackupUserReqExpForLevelUp = P3GameMgr.Instance.account.tiUserLevel.require_exp_for_levelup;
        gainItems.user_exp = 100;

        // Writes the account total to match the sample gain, because UpdateUserExpInfos and
        // OnClicked_UserExpLevelUpClose read the account values.
        P3GameMgr.Instance.account.userExp = gainItems.iBackupUserExp + gainItems.user_exp;

        P3BattleBoxReward boxReward = null;
        boxReward = new P3BattleBoxReward();
        boxReward.battleRewardType = eBattleRewardType.Material;
        boxReward.iBoxType = 1;
        boxReward.iSubType = 1;
        boxReward.iCount = 5;
        gainItems.listBox.Add(boxReward);

        boxReward = new P3BattleBoxReward();
        boxReward.battleRewardType = eBattleRewardType.Element;
        boxReward.iBoxType = 2;
        boxReward.iSubType = 2;
        boxReward.iCount = 99;
        gainItems.listBox.Add(boxReward);

        boxReward = new P3BattleBoxReward();
        boxReward.battleRewardType = eBattleRewardType.Hero;
        boxReward.iBoxType = 3;
        boxReward.iSubType = 100;
        boxReward.iCount = 1;
        gainItems.listBox.Add(boxReward);

        P3GlobalDatas.currTowerDungeonTableIndex = 5;
        switch (_currUIBattleRewardMode)
        {
            case eUIBattleRewardMode.Reward:
                InitForReward(eTowerType.Normal, gainItems, gameObject, "Test_OnClicked_Close", "Test_OnClicked_Close", "Test_OnClicked_Close");
                break;
            case eUIBattleRewardMode.Defeat:
                InitForDefeat(eTowerType.Normal, 5, gainItems, gameObject, "Test_OnClicked_Close", "Test_OnClicked_Close");
                break;
            case eUIBattleRewardMode.Pause:
                InitForPause(eTowerType.Normal, 5, gainItems, gameObject, "Test_OnClicked_Close", "Test_OnClicked_Close");
                break;
            case eUIBattleRewardMode.Exp:
                InitForPartyHero(eTowerType.Normal, gainItems, gameObject, "Test_OnClicked_Close", "Test_OnClicked_Close", "Test_OnClicked_Close");
                break;
        }
    }

    /// <summary>
    /// True pauses the puzzle logic and false resumes it. Nothing happens when no puzzle logic
    /// exists.
    /// </summary>
    public void SetPause(bool is_open)
    {
        if (P3GlobalBattleDatas._puzzlelogic != null)
            P3GlobalBattleDatas._puzzlelogic.IsPause = is_open;
    }

    /// <summary>
    /// Full-screen tap handler. It cancels the auto-advance timer first, so a manual tap replaces
    /// any pending auto step and unblocks the bottom UI.
    /// </summary>
    void OnClick()
    {
        Debug.Log("OnClick");

        SkipTimerCancel();

        if (!NewBattleManager.Instance.CurrUIRenewal)
        {
            switch (_currUIBattleRewardMode)
            {
                case eUIBattleRewardMode.Reward:
                    // In the old UI, a tap during Reward opens every remaining box that can be
                    // opened.
                    OnCheckBoxOpenEventContinue();
                    break;
                case eUIBattleRewardMode.Exp:
                    OnClickReward();
                    break;
                default:
                    if(this.collider != null)
                        this.collider.enabled = false;
                    break;
            }
        }
        else if(NewBattleManager.Instance.CurrUIRenewal)
        {
            switch (_currUIBattleRewardMode)
            {
                case eUIBattleRewardMode.Reward:
                    // While a fast-forward is already reserved for the current box, further taps
                    // are ignored until RewardUnitProc clears the flag.
                    if (!_bReservedClick)
                        RewardNextProc();
                    break;
            }
        }
    }

    //보상연출이 끝난후 다음화면으로 넘어가기 전에 남은 상자중에 오픈가능한것을 자동으로 오픈시켜줌.
    void OnCheckBoxOpenEventContinue()
    {
        // Opens the first openable active box and then keeps scanning, scheduling another pass one
        // second later for each box it opens. Passes continue until no active box reports
        // CanBoxOpen.
        foreach (UIBattleRewardBoxMgr scriptBattleBoxRewardMgr in aScriptBattleRewardBoxMgr)
        {
            if (scriptBattleBoxRewardMgr == null)
                continue;
            if (scriptBattleBoxRewardMgr.gameObject.activeSelf == false)
                continue;
            if (scriptBattleBoxRewardMgr.CanBoxOpen())
            {                
                scriptBattleBoxRewardMgr.SendMessage("OnClicked_Box", SendMessageOptions.DontRequireReceiver);
                Invoke("OnCheckBoxOpenEventContinue", 1.0f);
            }
        }
    }

    /// <summary>
    /// OK button handler. It acts only in the renewal UI: in Reward mode it starts the reward
    /// sequence, and in Exp mode it moves on to rewards.
    /// </summary>
    void OnClicked_OK()
    {
        if (NewBattleManager.Instance.CurrUIRenewal)
        {
            switch (_currUIBattleRewardMode)
            {
                case eUIBattleRewardMode.Reward:
                    NewRewardAni();
                    break;
                case eUIBattleRewardMode.Exp:
                    OnClickReward();
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Close keeps the battle: it resumes the puzzle and hides the panel without leaving the scene.
    /// </summary>
    void OnClicked_Close()
    {
        Debug.Log("OnClicked_Close");

        SetPause(false);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Exit, retry and next all leave through GoToMainScene, release the puzzle pause and hide the
    /// panel.
    /// </summary>
    void OnClicked_Exit()
    {
        Debug.Log("OnClicked_Exit");

        NewBattleManager.Instance.GoToMainScene();
        SetPause(false);
        gameObject.SetActive(false);
    }

    void OnClicked_RetryCurrFloor()
    {
        Debug.Log("OnClicked_RetryCurrFloor");

        SetPause(false);
        NewBattleManager.Instance.GoToMainScene();

        gameObject.SetActive(false);
    }

    void OnClicked_NextFloor()
    {
        Debug.Log("OnClicked_NextFloor");

        SetPause(false);
        NewBattleManager.Instance.GoToMainScene();
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Hides slots 1 and up of both pools but keeps them in the arrays, so GetNext methods reuse
    /// the existing objects instead of creating new ones.
    /// </summary>
    void Reset()
    {
        for (int i = 1; i < aScriptBattleRewardBoxMgr.Length; i++)
        {
            if (aScriptBattleRewardBoxMgr[i] != null)
                aScriptBattleRewardBoxMgr[i].gameObject.SetActive(false);
        }

        for (int i = 1; i < aScriptBattleRewardBoxListMgr.Length; i++)
        {
            if (aScriptBattleRewardBoxListMgr[i] != null)
                aScriptBattleRewardBoxListMgr[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Pause mode. The order matters: mode and GainItems are stored before UpdateAllRewards,
    /// because the reward list is built from _gainItems and the mode decides whether boxes are
    /// built for reward.
    /// </summary>
    public void InitForPause(eTowerType towerType, int iFloor, GainItems gainItems, GameObject targetObject, string closeFunc, string exitFunc)
    {
        Reset();
        _currUIBattleRewardMode = eUIBattleRewardMode.Pause;
        _currTowerType = towerType;
        _currFloor = iFloor;
        _gainItems = gainItems;

        UpdateBGSizeAndTitlePositon();
        UpdateTitle();
        UpdateAllRewards();
        SetPause(true);

        goPauseOnlyRoot.SetActive(true);
        if( labelGiveUp != null && P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eWave)
        {
            // In wave battles, the give-up label reports the waves already finished. For example,
            // during wave 3 it formats the value 2; in wave 1 it shows the no-reward message
            // instead.
            if (P3GameMgr.Instance.waveDungeonMgr.GetWaveIndex() > 1)
            {
                labelGiveUp.text = string.Format(Util.NSL("중단하면 {0} Wave 보상을 획득 합니다.", string.Empty), P3GameMgr.Instance.waveDungeonMgr.GetWaveIndex() - 1);
            }
            else
            {
                labelGiveUp.text = string.Format(Util.NSL("중단하면 보상을 획득 할 수 없습니다.", string.Empty));
            }
        }
        goPartyHerosOnlyRoot.SetActive(false);
        goUserExpRoot.SetActive(false);
        goRewardOnlyRoot.SetActive(false);
        goDefeatOnlyRoot.SetActive(false);
        battleTipRoot.BattleTipOn(false);
        goGainItemRoot.SetActive(true);
        if (goBoxRewardOnlyRoot)
            goBoxRewardOnlyRoot.SetActive(false);

        #region [튜토리얼]

        // Buttons are wired only while their objects are active. goButtonClose2 also becomes the
        // back-key target.
        if (goButtonClose != null && goButtonClose.activeSelf)
        {
            goButtonClose.GetComponentInChildren<UIButtonMessage>().target = targetObject;
            goButtonClose.GetComponentInChildren<UIButtonMessage>().functionName = closeFunc;
        }
        if (goButtonClose2 != null && goButtonClose2.activeSelf)
        {
            goButtonClose2.GetComponentInChildren<UIButtonMessage>().target = targetObject;
            goButtonClose2.GetComponentInChildren<UIButtonMessage>().functionName = closeFunc;

            _buttonMessageForBackButton = goButtonClose2.GetComponentInChildren<UIButtonMessage>();
        }
        if (goButtonExitDungeon != null && goButtonExitDungeon.activeSelf)
        {
            goButtonExitDungeon.GetComponentInChildren<UIButtonMessage>().target = targetObject;
            goButtonExitDungeon.GetComponentInChildren<UIButtonMessage>().functionName = exitFunc;
        }

        // Hides the dungeon exit button when one of the tutorial clear steps applies: floor 3 of
        // the Normal tower, or floor 1 of the Elite or Week tower.
        if (
            (P3TutorialMgr.TryOpenTutorial(eTutorialType.Scenario3_Clear) && P3GlobalDatas.currTowerType == eTowerType.Normal && P3GlobalDatas.currTowerFloor == 3) ||
            (P3TutorialMgr.TryOpenTutorial(eTutorialType.EliteTower1_Clear) && P3GlobalDatas.currTowerType == eTowerType.Elite && P3GlobalDatas.currTowerFloor == 1) ||
            (P3TutorialMgr.TryOpenTutorial(eTutorialType.WeekTower1_Clear) && P3GlobalDatas.currTowerType == eTowerType.Week && P3GlobalDatas.currTowerFloor == 1))
        {
            if (goButtonExitDungeon)
                goButtonExitDungeon.SetActive(false);
        }
        #endregion

        // Slides the panel in. In Pause mode the coroutine does nothing more after the slide.
        StartCoroutine("RewardOpenProc");
    }

    /// <summary>
    /// Exp mode, shown after a clear and before the reward boxes. The mode and _gainItems must be
    /// set before ExpInit, because ExpInit reads the field rather than its parameter.
    /// </summary>
    public void InitForPartyHero(eTowerType towerType, GainItems gainItems, GameObject targetObject, string retryFunc, string nextFunc, string exitFunc)
    {
        Reset();       

        SetClearTime();//클리어타임 셋팅

        _currUIBattleRewardMode = eUIBattleRewardMode.Exp;
        _currTowerType = towerType;
        _currFloor = P3GlobalDatas.currTowerFloor;
        _gainItems = gainItems;

        goPartyHerosOnlyRoot.SetActive(true);
        // Refreshes the party slot views from the current party before the hero info update and
        // before any hero level-up panel is initialised.
        if (_partyListMgr != null)
        {
            ChangeCurrentParty(_partyListMgr.iCurrentPartyIndex);
        }
        UpdateCurrentPartyHerosInfo();
        
        UpdateBGSizeAndTitlePositon();
        UpdateTitle();
        SetPause(true);
        ExpInit(gainItems);

        goPauseOnlyRoot.SetActive(false);
        goUserExpRoot.SetActive(true);

        //연출 변경 요청 101227
        goEffectEnglish.SetActive(false);
        goEffectJapan.SetActive(true);
        
        //연출 변경 요청 101227 - 연출 추가
        P3SoundPlayer.Instance.PlaySound(eP3SoundType.DungeonClearForJapan, null);

        goRewardOnlyRoot.SetActive(NewBattleManager.Instance.CurrUIRenewal);
        goDefeatOnlyRoot.SetActive(false);
        battleTipRoot.BattleTipOn(false);
        goGainItemRoot.SetActive(false);
        labelNoRewardMessage.gameObject.SetActive(false);
        if (goBoxRewardOnlyRoot)
            goBoxRewardOnlyRoot.SetActive(false);


        // Kept for OnClickReward, which passes them on to InitForReward when this stage finishes.
        _targetObject = targetObject;
        _stringRetry = retryFunc;
        _stringNext = nextFunc;
        _stringExit = exitFunc;

        P3GlobalDatas.SetGameSpeedForMain();
        // The renewal UI hides the exp exit button and defers the party exp animation to
        // RewardOpenProc after the slide-in. The old UI starts the user XP tween and the party exp
        // right away.
        if (NewBattleManager.Instance.CurrUIRenewal)
        {
            if (goButtonExit_Exp != null)
                goButtonExit_Exp.SetActive(false);

            UpdateUserInfos();
            //연출 바뀌는 부분 스타트.
            StartCoroutine("RewardOpenProc");
        }
        else
        {
            UpdateUserExpInfos();
            UpdatePartyExpInfo();
        }
        if (label_next_message != null)
            label_next_message.enabled = false;
    }

    /// <summary>
    /// Copies the pre-battle level and exp and places the bar at the old ratio: 300 of 1000 gives
    /// 0.3. At max level it zeroes the gained exp, so UpdateUserExpInfos takes its no-gain branch,
    /// and it shows MAX with the bar hidden. Each queued hero panel is reset to zero gained exp.
    /// </summary>
    void ExpInit(GainItems gainItems)
    {
        _iBackupUserLevel = _gainItems.iBackupUserLevel;
        _iBackupUserExp = _gainItems.iBackupUserExp;
        _iBackupUserReqExpForLevelUp = _gainItems.iBackupUserReqExpForLevelUp;

        _iCurrUserExp = _iBackupUserExp;
        _iLeftAddUserExp = _gainItems.user_exp;
        labelUserLevel.text = string.Format("Lv {0}", _iBackupUserLevel.ToString());
        labelAddUserExp.text = "XP 0";
        if (_iBackupUserLevel < P3Defines.Game.MAX_USER_LEVEL)
        {
            sliderUserExp.value = (float)_iBackupUserExp / (float)_iBackupUserReqExpForLevelUp;

            if (NewBattleManager.Instance.CurrUIRenewal)
                labelUserExp.text = string.Format("{0}/{1}",_iCurrUserExp, _iBackupUserReqExpForLevelUp);
        }
        else
        {
            _gainItems.user_exp = 0;
            sliderUserExp.value = 0;
            sliderUserExp.alpha = 0;
            labelAddUserExp.text = "XP +0";
            labelUserExp.text = "MAX";
        }

        foreach (var hero in _listExps)
        {
            UpdateMemberExpInfo(hero.sn, 0);
        }
    }
    /// <summary>
    /// Ends Exp mode. InitForReward switches the mode and wiring, OnUpdatePartyExpComplete builds
    /// the boxes and button states, and NewRewardAni starts the box sequence.
    /// </summary>
    void OnClickReward()
    {
        InitForReward(_currTowerType, _gainItems, _targetObject, _stringRetry, _stringNext, _stringExit);
        OnUpdatePartyExpComplete();
        NewRewardAni();
    }

    #region for Reward
    /// <summary>
    /// Enters the reward stage directly, using the same three steps as OnClickReward and skipping
    /// Exp mode.
    /// </summary>
    public void InitForWaveReward(eTowerType towerType, GainItems gainItems, GameObject targetObject, string retryFunc, string nextFunc, string exitFunc)
    {
        InitForReward(towerType, gainItems, targetObject, retryFunc, nextFunc, exitFunc);
        OnUpdatePartyExpComplete();
        NewRewardAni();
    }
    /// <summary>
    /// Reward mode setup. It does not call Reset or build boxes; OnUpdatePartyExpComplete does that
    /// afterward. Retry and next are disabled here and are enabled only once every box counts as
    /// opened.
    /// </summary>
    public void InitForReward(eTowerType towerType, GainItems gainItems, GameObject targetObject, string retryFunc, string nextFunc, string exitFunc)
    {
        _currUIBattleRewardMode = eUIBattleRewardMode.Reward;
        _currTowerType = towerType;
        _currFloor = P3GlobalDatas.currTowerFloor;
        _gainItems = gainItems;

        UpdateBGSizeAndTitlePositon();
        UpdateTitle();
        SetPause(true);

        goPauseOnlyRoot.SetActive(false);
        goPartyHerosOnlyRoot.SetActive(false);
        goDefeatOnlyRoot.SetActive(false);
        battleTipRoot.BattleTipOn(false);

        // The old UI keeps the reward and user exp roots visible here. The renewal UI hides them
        // and shows the box-only root instead.
        bool isOldNormal = !NewBattleManager.Instance.CurrUIRenewal;
        goRewardOnlyRoot.SetActive(isOldNormal);
        goUserExpRoot.SetActive(isOldNormal); //reward 에서는 끔

        goGainItemRoot.SetActive(true);
        if (goBoxRewardOnlyRoot && NewBattleManager.Instance.CurrUIRenewal == true)
            goBoxRewardOnlyRoot.SetActive(true);

        if (labelBoxMessage)
            labelBoxMessage.text = string.Empty;

        if (goButtonRetry != null)
        {
            goButtonRetry.GetComponent<UIButton>().isEnabled = false;

            goButtonRetry.GetComponentInChildren<UIButtonMessage>().target = targetObject;
            goButtonRetry.GetComponentInChildren<UIButtonMessage>().functionName = retryFunc;
        }

        if (goButtonNext != null)
        {
            goButtonNext.GetComponent<UIButton>().isEnabled = false;

            goButtonNext.GetComponentInChildren<UIButtonMessage>().target = targetObject;
            goButtonNext.GetComponentInChildren<UIButtonMessage>().functionName = nextFunc;
        }

        if (goButtonExit_Reward != null)
        {

            goButtonExit_Reward.GetComponentInChildren<UIButtonMessage>().target = targetObject;
            goButtonExit_Reward.GetComponentInChildren<UIButtonMessage>().functionName = exitFunc;

            // The renewal UI hides exit until the sequence ends, where RewardNextProc or
            // RewardUnitProc activates it. The old UI leaves it visible but disabled.
            if (NewBattleManager.Instance.CurrUIRenewal)
            {
                goButtonExit_Reward.SetActive(false);
            }
            else
            {
                goButtonExit_Reward.GetComponent<UIButton>().isEnabled = false;
            }
            
            
        }

        if (labelNoRewardMessage != null)
            labelNoRewardMessage.gameObject.SetActive(false);

        // A Normal tower clear advances quest progress for the current floor.
        if (P3GlobalDatas.currTowerType == eTowerType.Normal)
        {
            P3GlobalEventMgr.Instance.TryUpdateQuestProgress(eQuestReqType.NormalTowerClear, P3GlobalDatas.currTowerFloor, 0);
        }

        #region [튜토리얼 파트]
        // During the puzzle tutorial, floors 1 and 2 give their offline tutorial reward and set
        // their tutorial flag. Otherwise, the first matching tutorial clear condition sets only
        // its flag.
        if (PuzzleTutorialMgr.Instance.IsPuzzleTutorial())
        {
            if (P3GlobalDatas._currTowerFloor == 1)
            {
                PanelTutorialMgr.OfflineReward(eTutorialType.Scenario1_Clear);
                PanelTutorialMgr.Instance.SetTutorialTypeFlagAndSendToServer(eTutorialType.Scenario1_Clear);
            }
            else if (P3GlobalDatas._currTowerFloor == 2)
            {
                PanelTutorialMgr.OfflineReward(eTutorialType.Scenario2_Clear);
                PanelTutorialMgr.Instance.SetTutorialTypeFlagAndSendToServer(eTutorialType.Scenario2_Clear);
            }
        }
        else if (P3TutorialMgr.TryOpenTutorial(eTutorialType.Scenario3_Clear)
        && P3GlobalDatas.currTowerType == eTowerType.Normal && P3GlobalDatas.currTowerFloor == 3)
        {
            PanelTutorialMgr.Instance.SetTutorialTypeFlagAndSendToServer(eTutorialType.Scenario3_Clear);
        }
        else if (P3TutorialMgr.TryOpenTutorial(eTutorialType.EliteTower1_Clear) &&
                P3GlobalDatas.currTowerType == eTowerType.Elite && P3GlobalDatas.currTowerFloor == 1)
        {
            PanelTutorialMgr.Instance.SetTutorialTypeFlagAndSendToServer(eTutorialType.EliteTower1_Clear);
        }
        else if (P3TutorialMgr.TryOpenTutorial(eTutorialType.WeekTower1_Clear) &&
                 P3GlobalDatas.currTowerType == eTowerType.Week && P3GlobalDatas.currTowerFloor == 1)
        {
            PanelTutorialMgr.Instance.SetTutorialTypeFlagAndSendToServer(eTutorialType.WeekTower1_Clear);
        }
        #endregion
        P3GlobalDatas.SetGameSpeedForMain();
    }
    #endregion

    /// <summary>
    /// Only makes sure the party list manager is cached before rebuilding the slot views.
    /// </summary>
    public void ChangeCurrentParty(int iPartyIndex, bool bSendToServer = true)
    {
        if (_partyListMgr == null)
            _partyListMgr = P3GameMgr.Instance.partyListMgr;

        ChangePartyStage();
    }

    /// <summary>
    /// For slots 1 to 4, hides the level-up panel of an empty member. Every slot's hero view is
    /// still initialised, even when its member is null.
    /// </summary>
    public void ChangePartyStage()
    {
        for (int i = 1; i < aScriptUIMainRoomHeroMgrs.Length; i++)
        {
            if(_partyListMgr.currentPartyMgr.aMembers[i] == null)
            {
                aScriptLevelUpMgr[i].HideThis();
            }
            aScriptUIMainRoomHeroMgrs[i].InitForReward(_partyListMgr.currentPartyMgr, i, _partyListMgr.currentPartyMgr.aMembers[i], false, false);
        }
    }

    /// <summary>
    /// The renewal UI uses UpdateHeroInfo2 for the hero slots; the old UI uses UpdateHeroInfo.
    /// </summary>
    public void UpdateCurrentPartyHerosInfo()
    {
        for (int i = 1; i < aScriptUIMainRoomHeroMgrs.Length; i++)
        {
            if (NewBattleManager.Instance.CurrUIRenewal)
            {
                aScriptUIMainRoomHeroMgrs[i].UpdateHeroInfo2();
            }
            else
            {
                aScriptUIMainRoomHeroMgrs[i].UpdateHeroInfo();
            }
        }
    }

    /// <summary>
    /// Renewal-only header: face icon, nickname and a zero XP label. Later tween callbacks fill in
    /// the counts.
    /// </summary>
    public void UpdateUserInfos()
    {
        spriteUserFace.spriteName = P3String.GetFaceIconFileName((int)P3GameMgr.Instance.account.iRepresentHeroIndex, false);
        
        if (labelUserName != null)
            labelUserName.text = P3GameMgr.Instance.account.userNickName;

        labelAddUserExp.text = "XP 0";
    }

    /// <summary>
    /// Animates the user XP bar. With gain, the tween runs from 0 to either the exp needed to level
    /// up or the whole gain, at 0.005 seconds per point capped at 1 second, after a 0.25-second
    /// delay and ignoring timescale. Example: requirement 1000, current 900, gain 300 reaches the
    /// level-up threshold, so the tween covers 100 points in 0.5 seconds and ends in the level-up
    /// handler.
    /// </summary>
    public void UpdateUserExpInfos()
    {
        spriteUserFace.spriteName = P3String.GetFaceIconFileName((int)P3GameMgr.Instance.account.iRepresentHeroIndex, false);

        if (_gainItems.user_exp > 0)
        {
            //레드버그 때문에 연출중엔 하단 UI를 막도록 전환
            PanelBorderMgr.Instance.BlockInput(true);
            labelUserLevel.text = string.Format("Lv {0}", _iBackupUserLevel.ToString());
            labelAddUserExp.text = "XP 0";



            Debug.Log("_iBackupUserLevel = " + _iBackupUserLevel);
            Debug.Log("P3Defines.Game.MAX_USER_LEVEL = " + P3Defines.Game.MAX_USER_LEVEL);
            if (_iBackupUserLevel < P3Defines.Game.MAX_USER_LEVEL)
            {
                sliderUserExp.value = (float)_iBackupUserExp / (float)_iBackupUserReqExpForLevelUp;
            }
            else
            {
                sliderUserExp.value = 1;
            }
            Debug.Log("sliderUserExp.value = " + sliderUserExp.value);
            Debug.Log("_iBackupUserReqExpForLevelUp = " + _iBackupUserReqExpForLevelUp);
            Debug.Log("_iCurrUserExp + _iLeftAddUserExp = " + (_iCurrUserExp + _iLeftAddUserExp));
            Debug.Log("_iBackupUserReqExpForLevelUp - _iCurrUserExp = " + (_iBackupUserReqExpForLevelUp - _iCurrUserExp));
            float time = 1f;

            // The level-up branch is chosen when the current exp plus the remaining gain reaches
            // the requirement, including an exact hit.
            if (_iBackupUserReqExpForLevelUp <= _iCurrUserExp + _iLeftAddUserExp)
            {
                time = 0.005f * (_iBackupUserReqExpForLevelUp - _iCurrUserExp);
                if (time > 1.0f)
                {
                    time = 1.0f;
                }
                Debug.Log("time = " + time);
                iTween.ValueTo(sliderUserExp.gameObject, iTween.Hash("from", 0, "to", (float)(_iBackupUserReqExpForLevelUp - _iCurrUserExp), "time", time, "delay", 0.25f,
                                                                                                                            "ignoretimescale", true,
                                                                                                                            "onupdate", "OnUpdateUserExp", "onupdatetarget", this.gameObject,
                                                                                                                            "oncomplete", "OnUpdateUserExpCompleteForUserLevelup", "oncompletetarget", this.gameObject));
            }
            else
            {
                // No level-up this time: the whole remaining gain animates. For example, 150
                // points take 0.75 seconds.
                time = 0.005f * _iLeftAddUserExp;
                if (time > 1.0f)
                {
                    time = 1.0f;
                }
                iTween.ValueTo(sliderUserExp.gameObject, iTween.Hash("from", 0, "to", (float)_iLeftAddUserExp, "time", time, "delay", 0.25f,
                                                                                                                            "ignoretimescale", true,
                                                                                                                            "onupdate", "OnUpdateUserExp", "onupdatetarget", this.gameObject,
                                                                                                                            "oncomplete", "OnUpdateUserExpComplete", "oncompletetarget", this.gameObject));
            }
        }
        else
        {
            // With nothing gained, the labels come straight from the account: a bare number in the
            // old UI and "Lv"/"XP" text in the renewal UI. The completion handler then runs at
            // once, because no tween will call it.
            if (NewBattleManager.Instance.CurrUIRenewal == false)
            {
                labelUserLevel.text = P3GameMgr.Instance.account.userLevel.ToString();
                labelAddUserExp.text = "0";
            }
            else
            {
                labelUserLevel.text = string.Format("Lv {0}", P3GameMgr.Instance.account.userLevel.ToString());
                labelAddUserExp.text = "XP 0";
            }

            if (_iBackupUserLevel < P3Defines.Game.MAX_USER_LEVEL)
                sliderUserExp.value = (float)P3GameMgr.Instance.account.userExp / (float)P3GameMgr.Instance.account.tiUserLevel.require_exp_for_levelup;
            else
                sliderUserExp.value = 1;

            OnUpdateUserExpComplete();
        }
    }

    /// <summary>
    /// iTween onupdate callback; the argument is the tweened gain so far. The bar is the base exp
    /// plus this value over the requirement: base 900, value 50, requirement 1000 gives 0.95. The
    /// "+XP" label adds what earlier tweens already showed.
    /// </summary>
    void OnUpdateUserExp(float fAddUserExp)
    {
        Debug.Log("OnUpdateUserExp");
        Debug.Log("OnUpdateUserExp fAddUserExp = " + fAddUserExp);

        if (_iBackupUserLevel >= P3Defines.Game.MAX_USER_LEVEL)
        {
            labelAddUserExp.text = "XP +0";
            labelUserExp.text = "MAX";
            sliderUserExp.alpha = 0;
        }
        else
        {
            sliderUserExp.value = (_iCurrUserExp + fAddUserExp) / _iBackupUserReqExpForLevelUp;

            Debug.Log("OnUpdateUserExp sliderUserExp.value = " + sliderUserExp.value);
            if (NewBattleManager.Instance.CurrUIRenewal)
            {
                labelAddUserExp.text = string.Format("XP +{0}", (int)(_iCurrAddUserExp + fAddUserExp));
                labelUserExp.text = string.Format("{0}/{1}", (int)(_iCurrUserExp + fAddUserExp), _iBackupUserReqExpForLevelUp);

                Debug.Log("labelAddUserExp.text = " + labelAddUserExp.text);
                Debug.Log("labelUserExp.text = " + labelUserExp.text);
            }
            else
            {
                labelAddUserExp.text = "+" + (int)(_iCurrAddUserExp + fAddUserExp);
            }
            
        }
    }

    /// <summary>
    /// Called after the bar reaches a level-up. It records the part already shown (1000 − 900 =
    /// 100) and deducts it from the remainder (300 → 200). It lets the level-up check run, then
    /// arms the skip timer with a pause hold so auto-advance waits for the popup.
    /// </summary>
    void OnUpdateUserExpCompleteForUserLevelup()
    {
        Debug.Log("OnUpdateUserExpCompleteForUserLevelup");

        _iCurrAddUserExp = _iBackupUserReqExpForLevelUp - _iCurrUserExp;
        _iLeftAddUserExp = _iLeftAddUserExp - _iCurrAddUserExp;
        Debug.Log("_iCurrAddUserExp = " + _iCurrAddUserExp);
        Debug.Log("_iLeftAddUserExp = " + _iLeftAddUserExp);

        P3GlobalEventMgr.Instance.CheckUserLevelUp(null, null);

        //레드버그 때문에 연출중엔 하단 UI를 막도록 전환
        PanelBorderMgr.Instance.BlockInput(false);
        ShowNextReward(true);
    }

    /// <summary>
    /// Continues the bar after the level-up popup closes. The bar restarts at 0 against the new
    /// requirement and tweens to the account's current exp at 0.005 seconds per point: 200 points
    /// take 1 second. The "+XP" label keeps the earlier 100, so it counts on from 100.
    /// </summary>
    void OnClicked_UserExpLevelUpClose()
    {
        Debug.Log("OnClicked_UserExpLevelUpClose");

        //기존 레벨업 창 닫기
        SystemMsgMgr.Instance.CloseMessage();

        labelUserLevel.text = string.Format("Lv {0}", P3GameMgr.Instance.account.userLevel);
        _iBackupUserReqExpForLevelUp = (int)P3GameMgr.Instance.account.tiUserLevel.require_exp_for_levelup;
        _iBackupUserExp = 0;
        _iCurrUserExp = 0;

        if (P3GameMgr.Instance.account.userLevel < P3Defines.Game.MAX_USER_LEVEL)
        {
            iTween.ValueTo(sliderUserExp.gameObject, iTween.Hash("from", 0f, "to", (float)(int)P3GameMgr.Instance.account.userExp, "time", 0.005f * (int)P3GameMgr.Instance.account.userExp, "delay", 0.25f,
                                                                                                                                                                        "ignoretimescale", true,
                                                                                                                                                                        "onupdate", "OnUpdateUserExp", "onupdatetarget", this.gameObject,
                                                                                                                                                                        "oncomplete", "OnUpdateUserExpComplete", "oncompletetarget", this.gameObject));
        }
        else
        {

            sliderUserExp.value = 0;
            sliderUserExp.alpha = 0;
            labelUserExp.text = "MAX";
        }

        // Input stays blocked until the tween's completion handler unblocks it.
        PanelBorderMgr.Instance.BlockInput(true);
    }

    /// <summary>
    /// Arms auto-advance at the current cursor only when the exp exit button exists. With a popup
    /// it also adds a pause hold, so the timer and the exit button wait until SkipTimerPause(false)
    /// clears the hold.
    /// </summary>
    void ShowNextReward(bool is_popup_window)
    {
        if (goButtonExit_Exp != null)
        {
            SkipTimerOn(0); //timer on 하면 알아서 exp 버튼 키므로.

            if (is_popup_window)
            {
                SkipTimerPause(true);            
            }
        }
    }

    //-----------------

    bool OnUpdateUserExpComplete()
    {
        // The user bar counts as the first of the four completions OnExpComplete waits for.
        _exp_complte_count = 1;
        bool popup_window = false;
        // In the old UI the hero exp animations start only after the user bar. The result reports
        // whether any hero leveled up, which means a popup will hold the timer.
        if (NewBattleManager.Instance.CurrUIRenewal == false)
        {
            popup_window = StartAddExpAni();
        }

        if (BattleNetWork.Instance.IsConnectOnline())
        {
            BattleNetWork.Instance.ReqHeroLevelUpList();
        }

        // The exp exit button is shown only when no pause hold is active. Otherwise SkipTimerPause
        // shows it after the last release.
        if (iIsPaused <= 0)
            goButtonExit_Exp.SetActive(true);

        //레드버그 때문에 연출중엔 하단 UI를 막도록 전환
        PanelBorderMgr.Instance.BlockInput(false);

        ShowNextReward(popup_window);

        return popup_window;
    }

    /// <summary>
    /// Counts one finished exp animation. At 4, the renewal UI runs the user XP bar (so there it
    /// follows the hero animations) and full-screen taps are enabled again.
    /// </summary>
    public void OnExpComplete()
    {
        Debug.Log("Exp On Complete");

        _exp_complte_count++;
        if (_exp_complte_count >= 4)
        {
            if (NewBattleManager.Instance.CurrUIRenewal)
            {
                UpdateUserExpInfos();
            }

            if (this.collider != null)
                this.collider.enabled = true; //화면전체 터치가 가능하게       
        }
    }

    
    #region Box Open
    /// <summary>
    /// Builds the reward grid and both box pools, then sets input by open state. For example, 3
    /// rewards with 1 already opened leaves 3 &gt; 1, so taps are enabled and exit, retry and next
    /// stay disabled until OnClicked_BoxOpen counts the rest.
    /// </summary>
    void OnUpdatePartyExpComplete()
    {
        SetRewardGrid();
        UpdateAllRewards();
        if (_iRewardItemCount > _iBoxOpenCount)
        {            
            
            if (this.collider != null)
                this.collider.enabled = true; //화면전체 터치가 가능하게

            if (!NewBattleManager.Instance.CurrUIRenewal)
            {
                UpdateBoxMessage(Util.NSL("상자를 모두 열어주세요", string.Empty));
            }
            
            if (goButtonExit_Reward)
                goButtonExit_Reward.GetComponent<UIButton>().isEnabled = false;

            if (goButtonRetry)
                goButtonRetry.GetComponent<UIButton>().isEnabled = false;

            if (goButtonNext)
                goButtonNext.GetComponent<UIButton>().isEnabled = false;
        }
        else
        {
            // With every box already open, the old UI turns the full-screen collider off and the
            // buttons become enabled straight away.
            if (!NewBattleManager.Instance.CurrUIRenewal)
            {
                if (this.collider != null)
                    this.collider.enabled = false; //요청에 의해 꺼줌. 120528
            }
                
            

            if (labelBoxMessage)
                labelBoxMessage.text = string.Empty;

            if (goButtonExit_Reward)
                goButtonExit_Reward.GetComponent<UIButton>().isEnabled = true;

            if (goButtonRetry)
                goButtonRetry.GetComponent<UIButton>().isEnabled = true;

            if (goButtonNext)
                goButtonNext.GetComponent<UIButton>().isEnabled = true;


        }
        PanelBorderMgr.Instance.BlockInput(false);
    }
    #endregion

    #region for Defeat
    /// <summary>
    /// Defeat mode. The continue and exit buttons go to the caller's methods, the battle tip is
    /// shown, and the continue label shows the jewel cost constant.
    /// </summary>
    public void InitForDefeat(eTowerType towerType, int iFloor, GainItems gainItems, GameObject targetObject, string continueFunc, string exitFunc)
    {
        Reset();

        _currUIBattleRewardMode = eUIBattleRewardMode.Defeat;
        _currTowerType = towerType;
        _currFloor = iFloor;
        _gainItems = gainItems;

        UpdateBGSizeAndTitlePositon();
        UpdateTitle();
        UpdateAllRewards();

        SetPause(true);

        goPauseOnlyRoot.SetActive(false);
        goPartyHerosOnlyRoot.SetActive(false);
        goRewardOnlyRoot.SetActive(false);
        goDefeatOnlyRoot.SetActive(true);
        battleTipRoot.BattleTipOn(true);

        goUserExpRoot.SetActive(false);
        if (goBoxRewardOnlyRoot)
            goBoxRewardOnlyRoot.SetActive(false);

        #region [튜토리얼]

        if (labelContinueCash)
            labelContinueCash.text = string.Format("{0}", P3Constant.JEWEL_COUNT_FOR_BATTLE_CONTINUE);

        if (goButtonExit_Defeat && goButtonExit_Defeat.activeSelf)
        {
            goButtonExit_Defeat.GetComponentInChildren<UIButtonMessage>().target = targetObject;
            goButtonExit_Defeat.GetComponentInChildren<UIButtonMessage>().functionName = exitFunc;
        }
        if (goButtonContinue)
        {
            goButtonContinue.GetComponentInChildren<UIButtonMessage>().target = targetObject;
            goButtonContinue.GetComponentInChildren<UIButtonMessage>().functionName = continueFunc;

            // During the listed tutorial clear steps, both the continue icon and the defeat exit
            // button are hidden.
            if (
            (P3TutorialMgr.TryOpenTutorial(eTutorialType.Scenario3_Clear) && P3GlobalDatas.currTowerType == eTowerType.Normal && P3GlobalDatas.currTowerFloor == 3) ||
            (P3TutorialMgr.TryOpenTutorial(eTutorialType.EliteTower1_Clear) && P3GlobalDatas.currTowerType == eTowerType.Elite && P3GlobalDatas.currTowerFloor == 1) ||
            (P3TutorialMgr.TryOpenTutorial(eTutorialType.WeekTower1_Clear) && P3GlobalDatas.currTowerType == eTowerType.Week && P3GlobalDatas.currTowerFloor == 1))
            {
                goButtonContinue_Icon.SetActive(false);
                goButtonExit_Defeat.SetActive(false);
            }            
        }

        #endregion

        P3GlobalDatas.SetGameSpeedForMain();
        StartCoroutine("RewardOpenProc");
    }
    #endregion

    #region Member Funtions
    /// <summary>
    /// Does nothing unless both backgrounds are assigned. Pause uses the first background at height
    /// 780 with the title at y 380. Reward and Exp use height 1100 with the title at y 540. Defeat
    /// switches to the second background with a tinted title. bSizable is true only for the SetSize
    /// call.
    /// </summary>
    void UpdateBGSizeAndTitlePositon()
    {
        if (scriptSizableBG1 == null || scriptSizableBG2 == null)
            return;

        switch (_currUIBattleRewardMode)
        {
            case eUIBattleRewardMode.Pause:
                if (!scriptSizableBG1.gameObject.activeSelf)
                    scriptSizableBG1.gameObject.SetActive(true);
                scriptSizableBG1.bSizable = true;
                scriptSizableBG1.SetSize(scriptSizableBG1.iDefaultSizeX, 780);
                scriptSizableBG1.bSizable = false;

                if (scriptSizableBG2.gameObject.activeSelf)
                    scriptSizableBG2.gameObject.SetActive(false);

                goFloorTitleRoot.transform.localPosition = new Vector3(goFloorTitleRoot.transform.localPosition.x, 380.0f, goFloorTitleRoot.transform.localPosition.z);
                spriteRewardTitleBG.color = Color.white;
                break;
            case eUIBattleRewardMode.Defeat:
                if (scriptSizableBG1.gameObject.activeSelf)
                    scriptSizableBG1.gameObject.SetActive(false);

                if (!scriptSizableBG2.gameObject.activeSelf)
                    scriptSizableBG2.gameObject.SetActive(true);

                
                goFloorTitleRoot.transform.localPosition = new Vector3(goFloorTitleRoot.transform.localPosition.x, 380.0f, goFloorTitleRoot.transform.localPosition.z);
                spriteRewardTitleBG.color = new Color(0.43529412f, 0.1882353f, 0.7921569f);
                break;
            case eUIBattleRewardMode.Reward:
            case eUIBattleRewardMode.Exp:
                if (!scriptSizableBG1.gameObject.activeSelf)
                    scriptSizableBG1.gameObject.SetActive(true);

                scriptSizableBG1.bSizable = true;
                scriptSizableBG1.SetSize(scriptSizableBG1.iDefaultSizeX, 1100);
                scriptSizableBG1.bSizable = false;

                if (scriptSizableBG2.gameObject.activeSelf)
                    scriptSizableBG2.gameObject.SetActive(false);

                goFloorTitleRoot.transform.localPosition = new Vector3(goFloorTitleRoot.transform.localPosition.x, 540.0f, goFloorTitleRoot.transform.localPosition.z);
                spriteRewardTitleBG.color = Color.white;
                break;
        }
    }

    /// <summary>
    /// The title shows only the floor number: _currFloor as passed in for Pause and Defeat, or the
    /// global tower floor for Exp and Reward.
    /// </summary>
    void UpdateTitle()
    {
        if (labelFloorTitle != null)
            labelFloorTitle.text = _currFloor.ToString();
    }

    /// <summary>
    /// Creates a slot on first use by copying the template under the same parent, with a
    /// zero-padded name (index 3 gives "BattleRewardBox_003"), and registers this manager on it.
    /// Existing slots are reused. Every call applies the puzzle pause again.
    /// </summary>
    UIBattleRewardBoxMgr GetNextUIBattleRewardBoxMgr(int iBoxIndex)
    {
        if (aScriptBattleRewardBoxMgr[iBoxIndex] == null)
        {
            GameObject go = Util.AddPrefabsObject(goBattleRewardBox000, goBattleRewardBox000.transform.parent);
            go.SetActive(true);
            go.name = string.Format("BattleRewardBox_{0:D03}", iBoxIndex);
            aScriptBattleRewardBoxMgr[iBoxIndex] = go.GetComponent<UIBattleRewardBoxMgr>();
            aScriptBattleRewardBoxMgr[iBoxIndex].SetRewardMgr(this);
        }
        SetPause(true);
        return aScriptBattleRewardBoxMgr[iBoxIndex];
    }

    /// <summary>
    /// Same lazy creation for the list pool, under the same naming pattern but without
    /// SetRewardMgr.
    /// </summary>
    UIBattleRewardBoxMgr GetNextUIBattleRewardBoxListMgr(int iBoxIndex)
    {
        if (aScriptBattleRewardBoxListMgr[iBoxIndex] == null)
        {
            GameObject go = Util.AddPrefabsObject(goBattleRewardBoxList000, goBattleRewardBoxList000.transform.parent);
            go.SetActive(true);
            go.name = string.Format("BattleRewardBox_{0:D03}", iBoxIndex);
            aScriptBattleRewardBoxListMgr[iBoxIndex] = go.GetComponent<UIBattleRewardBoxMgr>();
        }
        SetPause(true);
        return aScriptBattleRewardBoxListMgr[iBoxIndex];
    }

    /// <summary>
    /// Rebuilds both pools. Only UpdateRewardList sets _iRewardItemCount, and zero rewards hide the
    /// item root and show the no-reward label.
    /// </summary>
    void UpdateAllRewards()
    {
        goRewardItemListRoot.SetActive(true);
        UpdateRewardList();
        UpdateRewardList2();
        if (_iRewardItemCount == 0)
        {
            goRewardItemListRoot.SetActive(false);
        }

        if (_iRewardItemCount == 0)
        {
            labelNoRewardMessage.gameObject.SetActive(true);
        }
        else
        {
            labelNoRewardMessage.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Fixed grid layout for the reward stage: scale 2, pulled forward on z, cells 350 wide.
    /// </summary>
    void SetRewardGrid()
    {
        scriptUIGrid.transform.localScale = new Vector3(2, 2, 1);
        scriptUIGrid.transform.localPosition = new Vector3(0, 0, -40);
        scriptUIGrid.cellWidth = 350;
    }

    /// <summary>
    /// Null rewards are skipped and use no slot, so n non-null rewards fill slots 1 to n. Each box
    /// pops in with a bounce delayed 0.1 + 0.05 × index seconds: box 1 after 0.15 s, box 3 after
    /// 0.25 s, regardless of timescale.
    /// </summary>
    void UpdateRewardList()
    {
        if (_gainItems == null)
            return;

        _gainItems.GetRewardItemList(ref _listBoxRewards);
        _iRewardItemCount = 0;
        _iBoxOpenCount = 0;

        UIBattleRewardBoxMgr scriptBattleRewardBoxMgr = null;
        // Boxes can be opened only in Reward mode; in Pause or Defeat they are display-only.
        bool bForReward = _currUIBattleRewardMode == eUIBattleRewardMode.Reward ? true : false;

        foreach (P3BattleBoxReward boxReward in _listBoxRewards)
        {
            if (boxReward == null)
                continue;

            _iRewardItemCount++;
            scriptBattleRewardBoxMgr = GetNextUIBattleRewardBoxMgr(_iRewardItemCount);

            if (scriptBattleRewardBoxMgr != null)
            {
                scriptBattleRewardBoxMgr.gameObject.SetActive(true);
                scriptBattleRewardBoxMgr.Init(_iRewardItemCount, boxReward, bForReward, gameObject, "OnClicked_BoxOpen", 1);
                // A box already opened counts toward _iBoxOpenCount, so only the still-closed ones
                // must be opened before the buttons are enabled.
                if (boxReward.bOpened == true)
                    _iBoxOpenCount++;

                scriptBattleRewardBoxMgr.transform.localScale = Vector3.zero;
                TweenScale ts = TweenScale.Begin(scriptBattleRewardBoxMgr.gameObject, 0.25f, Vector3.one);
                ts.method = UITweener.Method.BounceIn;
                ts.delay = 0.1f + _iRewardItemCount * 0.05f;
                ts.ignoreTimeScale = true;

            }
        }

        scriptUIGrid.Reposition();
    }
    /// <summary>
    /// Builds the list-view slots with the same indices, marks each reward as opened and
    /// initialises it in display mode 2. Each entry is hidden right away; ItemListAni shows them
    /// one at a time. UpdateAllRewards runs UpdateRewardList first, so that count reflects the
    /// flags before they are set here.
    /// </summary>
    void UpdateRewardList2()
    {
        if (_gainItems == null)
            return;

        _gainItems.GetRewardItemList(ref _listBoxRewards);

        int index = 0;
        UIBattleRewardBoxMgr rewardMgr = null;

        bool bForReward = false;

        foreach (P3BattleBoxReward boxReward in _listBoxRewards)
        {
            if (boxReward == null)
                continue;
            index++;

            rewardMgr = GetNextUIBattleRewardBoxListMgr(index);

            if (rewardMgr != null)
            {
                if (boxReward.bOpened == false)
                {
                    boxReward.bOpened = true;
                }

                rewardMgr.gameObject.SetActive(true);
                rewardMgr.Init(index, boxReward, bForReward, gameObject, "OnClicked_BoxOpen", 2);

                rewardMgr.transform.localScale = Vector3.zero;
                TweenScale ts = TweenScale.Begin(rewardMgr.gameObject, 0.25f, Vector3.one);
                ts.method = UITweener.Method.BounceIn;
                ts.delay = 0.1f + index * 0.05f;
                ts.ignoreTimeScale = true;
                rewardMgr.gameObject.SetActive(false);
            }
        }

        scriptUIListGrid.Reposition();
    }

    //여러개 상자를 다 오픈했을 경우
    void OnClicked_BoxOpen(P3BattleBoxReward boxReward)
    {
        if (_currUIBattleRewardMode != eUIBattleRewardMode.Reward)
            return;

        _iBoxOpenCount++;

        switch (boxReward.battleRewardType)
        {
            case eBattleRewardType.Hero:
                {
                    P3TICharacter tiCharacter = (P3TICharacter)P3TableMgr.Instance.GetData(eTableType.Character, boxReward.iSubType);
                    if (tiCharacter != null)
                    {
                        UpdateBoxMessage(string.Format(Util.NSL("{0} 열어서 {1} 습득했습니다.", string.Empty), Util.JOSA(P3String.GetBoxNameString(boxReward.iBoxType), "을", true), Util.JOSA(tiCharacter.NSL_name(), "을", true)));
                    }
                }
                break;
            case eBattleRewardType.Element:
                UpdateBoxMessage(string.Format(Util.NSL("{0} 열어서 {1}{2} {3}개 습득했습니다.", string.Empty), Util.JOSA(P3String.GetBoxNameString(boxReward.iBoxType), "을", true), P3String.GetElementNameString((eElement)boxReward.iSubType), Util.NSL("의 정수를", string.Empty), boxReward.iCount));
                break;
            case eBattleRewardType.Material:
                UpdateBoxMessage(string.Format(Util.NSL("{0} 열어서 {1} {2}개 습득했습니다.", string.Empty), Util.JOSA(P3String.GetBoxNameString(boxReward.iBoxType), "을", true), Util.JOSA(P3String.GetMaterialName((eMaterialType)boxReward.iSubType), "을", true), boxReward.iCount));
                break;
            case eBattleRewardType.Gold:
                UpdateBoxMessage(string.Format(Util.NSL("{0} 열어서 {1}G를 습득했습니다.", string.Empty), Util.JOSA(P3String.GetBoxNameString(boxReward.iBoxType), "을", true), boxReward.iCount));
                break;
            case eBattleRewardType.Item:
                P3Item item = new P3Item();
                item.Set(boxReward.iSubType, 0, 1);
                UpdateBoxMessage(string.Format(Util.NSL("{0} 열어서 {1} 습득했습니다.", string.Empty), Util.JOSA(P3String.GetBoxNameString(boxReward.iBoxType), "을", true), Util.JOSA(Util.GetItemFullName(item), "을", true)));
                break;
            default:
                UpdateBoxMessage("???");
                break;
        }


        // Once every reward counts as opened, the renewal UI enables only exit, while the old UI
        // enables exit, retry and next and drops the full-screen collider. Heroes sent to the post
        // because hero slots are full add a pause hold and show the warning.
        if (_iBoxOpenCount >= _iRewardItemCount)
        {
            if (NewBattleManager.Instance.CurrUIRenewal)
            {
                goButtonExit_Reward.GetComponent<UIButton>().isEnabled = true; 
            }
            else
            {
                if (goButtonExit_Reward)
                    goButtonExit_Reward.GetComponent<UIButton>().isEnabled = true;

                if (goButtonRetry)
                    goButtonRetry.GetComponent<UIButton>().isEnabled = true;

                if (goButtonNext)
                    goButtonNext.GetComponent<UIButton>().isEnabled = true;
            }
            SetPause(true);

            if (!NewBattleManager.Instance.CurrUIRenewal)
            {
                if (this.collider != null)
                    this.collider.enabled = false; //요청에 의해 꺼줌. 120528
            }

            if (_gainItems.iPostHeroCount > 0)
            {
                SkipTimerPause(true);
                SystemMsgMgr.Instance.ShowWarnningMessage_NotEnoughHeroSlotAndSendPost();
            }

        }
    }

    /// <summary>
    /// Sets the text when the label exists. It always replays a 0.3-second scale pop from 1.2 to 1
    /// on the message root.
    /// </summary>
    void UpdateBoxMessage(string strMessage)
    {
        if (labelBoxMessage != null)
            labelBoxMessage.text = strMessage;

        TweenScale ts = TweenScale.Begin(goBoxMessageRoot, 0.3f, Vector3.one);
        ts.from = new Vector3(1.2f, 1.2f, 1);
        ts.Play(true);
    }

    /// <summary>
    /// Shows the total hero XP. The exp boost badge appears only while the boost expiry is later
    /// than server time.
    /// </summary>
    public void SetHeroTotalExp(int exp)
    {
        label_total_exp.text = string.Format("XP +{0}", exp.ToString());

        if (P3GameMgr.Instance.dtExpBoostExpire > Util.GetDateTimeNowByServer())
        {
            exp_boost.SetActive(true);
            label_exp_boost.text = string.Format("+{0}%", P3GameMgr.Instance.iExpBoostRate);
        }
        else
        {
            exp_boost.SetActive(false);
        }
    }

    /// <summary>
    /// Adds or replaces by serial: with entries [A, B], AddExp(B) finds index 1 and overwrites it,
    /// while a new serial is appended. The index counts up until the match breaks the loop.
    /// </summary>
    public void AddExp(long sn, int exp)
    {
        stHeroExp heroExp = new stHeroExp();

        heroExp.sn = sn;
        heroExp.exp = exp;

        bool findSN = false;
        int index = 0;
        foreach(var hero in _listExps)
        {            
            if (hero.sn == sn)
            {
                findSN = true;
                break;
            }
            index++;
        }

        if (false == findSN)
        {
            _listExps.Add(heroExp);
        }
        else
        {
            _listExps[index] = heroExp;
        }
    }

    /// <summary>
    /// Applies each queued hero gain to the matching slot panel and then clears the queue, so a
    /// later call does not apply it twice. The renewal UI starts the exp animations here; the old
    /// UI starts them from OnUpdateUserExpComplete.
    /// </summary>
    void UpdatePartyExpInfo()
    {
        //레드버그 때문에 연출중엔 하단 UI를 막도록 전환
        PanelBorderMgr.Instance.BlockInput(true);

        foreach (var val in _listExps)
        {
            UpdateMemberExpInfo(val.sn, val.exp);
        }

        _listExps.Clear();

        HideAllExpInfo();

        PanelBorderMgr.Instance.BlockInput(false);


        if (NewBattleManager.Instance.CurrUIRenewal)
            StartAddExpAni();
    }

    /// <summary>
    /// Hides the level-up panels in slots 1 to 4.
    /// </summary>
    void HideAllExpInfo()
    {
        for (int i = 1; i < aScriptUIMainRoomHeroMgrs.Length; i++)
        {
            aScriptLevelUpMgr[i].HideThis();
        }
    }

    /// <summary>
    /// Finds the first party slot whose member serial matches and initialises its level-up panel
    /// with the gain. The formation flag is forced true in the renewal UI. Serials with no matching
    /// member are ignored.
    /// </summary>
    void UpdateMemberExpInfo(long sn, int exp)
    {
        for (int i = 1; i < aScriptUIMainRoomHeroMgrs.Length; i++)
        {
            P3Character o = _partyListMgr.currentPartyMgr.aMembers[i];
            if (o == null)
                continue;
            if (o.iSN == sn)
            {
                bool isForFormation = _partyListMgr.currentPartyMgr.Formation[i];
                if (NewBattleManager.Instance.CurrUIRenewal)
                {
                    isForFormation = true; //hide icon 신규 연출땐 처치 영웅 아이콘도 보여줌
                }
                aScriptLevelUpMgr[i].Init(o, exp, isForFormation);
                break;
            }
        }
    }

    /// <summary>
    /// Starts each slot's exp animation with a delay of 0.5 s plus 0.2 s for each earlier
    /// animatable slot. If slots 1 and 3 can animate, slot 1 starts at 0.5, slots 2 and 3 at 0.7
    /// and slot 4 at 0.9. Each level-up adds a pause hold, and the result is true if any slot
    /// leveled up.
    /// </summary>
    public bool StartAddExpAni()
    {
        int cnt = 0;
        int level_up_cur = 0;
        for (int i = 1; i < aScriptLevelUpMgr.Length; i++)
        {
            bool bLevelUp = aScriptLevelUpMgr[i].StartExpAni(0.5f + level_up_cur*0.2f);
            if (aScriptLevelUpMgr[i].IsExpAniAble())
                level_up_cur++;
            if (bLevelUp)
            {
                cnt++;
                SkipTimerPause(true);
            }
        }

        return cnt > 0 ? true : false;
    }

    #endregion






    public void NewRewardAni()
    {
        StartCoroutine("RewardStartProc");
    }

    /// <summary>
    /// LeanTween value callback that shows the gold as a whole number with a G suffix.
    /// </summary>
    void AddGoldAni(float value)
    {
        labelGold.text = string.Format("{0}G", (int)value);
    }


    /// <summary>
    /// Places the panel at x 1024 and slides it to 0 over 0.5 seconds using estimated time, so
    /// timescale changes do not affect the slide. After 0.8 seconds, which does follow timescale,
    /// Exp mode starts the party exp animation.
    /// </summary>
    public IEnumerator RewardOpenProc()
    {
        Vector3 vecBackup = this.gameObject.transform.localPosition;
        vecBackup.x = 1024;
        this.gameObject.transform.localPosition = vecBackup;

        LeanTween.moveLocalX(this.gameObject, 0, 0.5f)
             .setEase(LeanTweenType.easeOutQuart)
             .setUseEstimatedTime(true);

        yield return new WaitForSeconds(0.8f);

        switch (_currUIBattleRewardMode)
        {
            case eUIBattleRewardMode.Reward:
                break;
            case eUIBattleRewardMode.Defeat:
                break;
            case eUIBattleRewardMode.Pause:
                break;
            case eUIBattleRewardMode.Exp:
                //strat exp ani
                UpdatePartyExpInfo();
                break;
        }
    }

    /// <summary>
    /// Runs every active box in one pass with input blocked. Before each box after the first, the
    /// item list shifts 700 left. Boxes that can open are opened, and gold rewards count the label
    /// up from the running total.
    /// </summary>
    public IEnumerator RewardProc()
    {
        PanelBorderMgr.Instance.BlockInput(true);
        int total_gold = 0;
        if (P3GameMgr.Instance.dtGoldBoostExpire > Util.GetDateTimeNowByServer())
        {
            gold_boost.SetActive(true);
            label_gold_boost.text = string.Format("(+{0}%)", P3GameMgr.Instance.iGoldBoostRate);
        }
        else
        {
            gold_boost.SetActive(false);
        }


        labelGold.text = "0";

        yield return new WaitForSeconds(1);

        int index = 0;
        foreach (UIBattleRewardBoxMgr scriptBattleBoxRewardMgr in aScriptBattleRewardBoxMgr)
        {
            if (scriptBattleBoxRewardMgr == null)
                continue;
            if (scriptBattleBoxRewardMgr.gameObject.activeSelf == false)
                continue;

            if (index >  0)
            {
                Vector3 vec = goRewardItemListRoot.transform.localPosition;

                LeanTween.moveLocalX(goRewardItemListRoot, vec.x - 700, 0.7f)
                         .setEase(LeanTweenType.easeOutQuart);

                yield return new WaitForSeconds(1);
            }

            if (scriptBattleBoxRewardMgr.CanBoxOpen())
            {                
                scriptBattleBoxRewardMgr.SendMessage("OnClicked_Box", SendMessageOptions.DontRequireReceiver);
                yield return new WaitForSeconds(1);
            }

            P3BattleBoxReward reward =  scriptBattleBoxRewardMgr.GetP3BattleBoxReward();
            if (reward != null && reward.battleRewardType == eBattleRewardType.Gold && reward.iCount > 0)
            {
                int old_gold = total_gold;
                total_gold += reward.iCount;

                LeanTween.value(gameObject, "AddGoldAni", (float)old_gold, (float)total_gold, 1f);
                yield return new WaitForSeconds(1);
            }

            index++;
        }



        PanelBorderMgr.Instance.BlockInput(false);
    }

    /// <summary>
    /// Starts the renewal reward sequence at cursor 1. It resets the shown gold, uses the box array
    /// length as the limit, sets the gold boost badge and runs the first box's RewardUnitProc.
    /// </summary>
    public void RewardStartProc()
    {
        _iTotalGold = 0;
        _iMaxRewardCount = aScriptBattleRewardBoxMgr.Length;
        _iRewardCursor = 1;
        _iRewardStep = (int)eRewardStep.eRS_ItemListMove;

        if (P3GameMgr.Instance.dtGoldBoostExpire > Util.GetDateTimeNowByServer())
        {
            gold_boost.SetActive(true);
            label_gold_boost.text = string.Format("+{0}%", P3GameMgr.Instance.iGoldBoostRate);
        }
        else
        {
            gold_boost.SetActive(false);
        }

        StartCoroutine("RewardUnitProc");
    }
    /// <summary>
    /// Tap or timer input for the reward sequence, chosen by _iRewardStep. During the open or slide
    /// steps it sets timescale 6 to fast-forward the scaled waits and reserves the click, so gold
    /// is shown at once. During GoldAdd it stops the unit and the gold tween, shows the final total
    /// and moves on. After a box has finished, it starts the next one.
    /// </summary>
    public void RewardNextProc()
    {
        switch ((eRewardStep)_iRewardStep)
        {
            case eRewardStep.eRS_None:
                Time.timeScale = 6f;
                _bReservedClick = true;
                break;
            case eRewardStep.eRS_ItemListBack:
                Time.timeScale = 6f;
                _bReservedClick = true;
                break;
            case eRewardStep.eRS_BoxOpen:
                Time.timeScale = 6f;
                _bReservedClick = true;
                break;
            case eRewardStep.eRS_GoldAdd:
                StopCoroutine("RewardUnitProc");
                LeanTween.cancel(gameObject);

                Time.timeScale = 6f;
                AddGoldAni(_iTotalGold);

                // Below the limit the cursor moves on. At the limit the sequence ends with taps
                // off and the exit button shown.
                if (_iRewardCursor < _iMaxRewardCount)
                {
                    _iRewardCursor++;
                    StartCoroutine("RewardUnitProc");
                }
                else
                {
                    if (this.collider != null)
                        this.collider.enabled = false;

                    goButtonExit_Reward.SetActive(true);
                }
                break;
            case eRewardStep.eRS_GoldAddComplete:
                Time.timeScale = 6f;
                _iRewardCursor++;
                StartCoroutine("RewardUnitProc");
                break;
            case eRewardStep.eRS_ItemListMove:
                Time.timeScale = 1f;
                _iRewardCursor++;
                StartCoroutine("RewardUnitProc");
                break;
        }
    }
    /// <summary>
    /// Runs the units back to back from cursor 1 while the cursor stays below the limit minus one,
    /// waiting for each before moving on.
    /// </summary>
    public IEnumerator RewardGroupProc()
    {
        _iTotalGold = 0;
        _iMaxRewardCount = aScriptBattleRewardBoxMgr.Length;
        _iRewardCursor = 1;
        while (_iRewardCursor < (_iMaxRewardCount-1))
        {
            yield return StartCoroutine("RewardUnitProc");
            _iRewardCursor++;
        }
    }

    /// <summary>
    /// Handles the box at _iRewardCursor. An empty slot ends the sequence: the last box collapses
    /// into the list and exit appears. An active box first slides the previous one away (after
    /// cursor 1), opens itself if it can, then adds any gold. The step field is updated at each
    /// stage so RewardNextProc knows what a tap should do.
    /// </summary>
    public IEnumerator RewardUnitProc()
    {
        #region Get Next Reward Object
        UIBattleRewardBoxMgr scriptBattleBoxRewardMgr = aScriptBattleRewardBoxMgr[_iRewardCursor];
        if (label_next_message != null)
            label_next_message.enabled = false;

        _iRewardStep = (int)eRewardStep.eRS_None;

        if (scriptBattleBoxRewardMgr == null)
        {
            if (this.collider != null)
                this.collider.enabled = false;

            NewBattleManager.Instance.TestLogResult(true);
            yield return StartCoroutine("ItemListAni");
            

            goButtonExit_Reward.SetActive(true);
        }
        #endregion Get Next Reward Object

        #region Show And Open
        if (scriptBattleBoxRewardMgr != null && scriptBattleBoxRewardMgr.gameObject.activeSelf)
        {
            // From the second box on, the previous box collapses into the list and the item root
            // shifts 700 further left. At cursor 3 the root has moved two shifts, 1400, from where
            // it started.
            if (_iRewardCursor > 1)
            {
                _iRewardStep = (int)eRewardStep.eRS_ItemListBack;

                //ani item list off
                yield return StartCoroutine("ItemListAni");

                Vector3 vec = goRewardItemListRoot.transform.localPosition;

                vec.x = vec.x - 700;
                _vecDestPos = vec;

                float time = 0.3f;

                LeanTween.moveLocalX(goRewardItemListRoot, _vecDestPos.x, time).setEase(LeanTweenType.easeOutQuart);
                yield return new WaitForSeconds(time);
            }

            if (scriptBattleBoxRewardMgr.CanBoxOpen())
            {
                yield return new WaitForSeconds(0.6f);

                _iRewardStep = (int)eRewardStep.eRS_BoxOpen;

                scriptBattleBoxRewardMgr.SendMessage("OnClicked_Box", SendMessageOptions.DontRequireReceiver);
                yield return new WaitForSeconds(0.3f);
            }


            P3BattleBoxReward reward = scriptBattleBoxRewardMgr.GetP3BattleBoxReward();
            if (reward != null && reward.battleRewardType == eBattleRewardType.Gold && reward.iCount > 0)
            {
                _iRewardStep = (int)eRewardStep.eRS_GoldAdd;

                //보상받고 확인 버튼을 누르는순간 두번 연산되는 버그 수정
                int old_gold = _iTotalGold;
                // The gold multiplier adds the boost rate and the user gold skill as percent, with
                // the skill ignored in Wave towers. With a boost of 20 and a skill of 5 the rate
                // is 1.25, so a 100-gold box adds 125.
                float rate = 1.0f;
                float user_gold_skill = P3GameMgr.Instance.userSkillMgr.GetUserGoldSkillRate();

                if (P3GlobalDatas.currTowerType == eTowerType.Wave)
                {
                    user_gold_skill = 0;
                }

                if (P3GameMgr.Instance.dtGoldBoostExpire > Util.GetDateTimeNowByServer())
                {
                    rate = 1.0f + ((int)P3GameMgr.Instance.iGoldBoostRate+user_gold_skill)*0.01f;

                }
                else
                {
                    rate = 1.0f + user_gold_skill * 0.01f;
                }

                _iTotalGold += (int)(reward.iCount*rate);

                // If the running total lands within 3 of the battle's total reward gold, it snaps
                // to that value. For example, 1248 against 1250 becomes 1250.
                int one_gold = (int)Mathf.Abs(P3GlobalBattleDatas.total_reward_gold - _iTotalGold);
                if (one_gold <= 3) //3까지 사용되는 이유는 배율에 마춰서 오차율이 있기 때문에
                {
                    _iTotalGold = P3GlobalBattleDatas.total_reward_gold;
                }

                // A reserved fast-forward shows the new total at once; otherwise the label counts
                // up over one second.
                if (_bReservedClick == false)
                {
                    
                    LeanTween.value(gameObject, "AddGoldAni", old_gold, _iTotalGold, 1);
                    yield return new WaitForSeconds(1);
                }
                else
                {
                    AddGoldAni(_iTotalGold);
                }
            }
        }
        #endregion Show And Open

        backupRewardBoxMgr = aScriptBattleRewardBoxMgr[_iRewardCursor];
        

        // Marks this box as finished and clears the reserved click, so the next box starts at
        // normal pacing.
        _iRewardStep = (int)eRewardStep.eRS_GoldAddComplete;
        _bReservedClick = false;

        // The end branch runs only when the current slot is empty. For tower types that count
        // monsters, the clear text shows defeated out of total + 1. A total of 9 gives a maximum
        // of 10, and with 2 still alive it reads 8/10; when all are cleared, a separate message is
        // shown.
        if ((_iRewardCursor < _iMaxRewardCount)
            && (aScriptBattleRewardBoxMgr[_iRewardCursor] == null))
        {
            if(P3GlobalDatas.currTowerType == eTowerType.Normal || P3GlobalDatas.currTowerType == eTowerType.Elite || P3GlobalDatas.currTowerType == eTowerType.Week || P3GlobalDatas.currTowerType == eTowerType.Element)
            {
                if (P3GlobalBattleDatas._puzzlelogic != null)
                {
                    int max_monster = P3GlobalBattleDatas._puzzlelogic.GetTotalMonsterCount() + 1;
                    int win_count = max_monster - P3GlobalBattleDatas._puzzlelogic.now_monster_count;
                    string str = string.Empty;
                    if (win_count == max_monster)
                    {
                        str = Util.NSL("모든 몬스터 클리어(빠른 진행 사용가능)", string.Empty);
                    }
                    else
                    {
                        str = string.Format(Util.NSL("클리어 몬스터 {0}/{1}", string.Empty), win_count, max_monster);
                    }


                    ShowClearText(str);
                }
            }
            //clear text on
            Time.timeScale = 1f;
            goButtonExit_Reward.SetActive(true);

            
        }
        else
        {
            // Otherwise the hint label invites the next tap. Its text changes to the final "touch
            // to receive rewards" prompt when the next slot is past the array or empty. It arms
            // auto-advance at this cursor and sets the ItemListMove step, so a tap or the timer
            // moves to the next box.
            if (label_next_message != null)
            {
                if (_iRewardCursor + 1 >= aScriptBattleRewardBoxMgr.Length || aScriptBattleRewardBoxMgr[_iRewardCursor + 1] == null)
                {
                    label_next_message.text = Util.NSL("터치하여 보상 받기", string.Empty);
                }

                label_next_message.enabled = true;
                Time.timeScale = 1f;
                SkipTimerOn(_iRewardCursor);

                _iRewardStep = (int)eRewardStep.eRS_ItemListMove;
            }
        }


        yield return new WaitForSeconds(0.1f);
    }

    /// <summary>
    /// Sets the text and scales the label up from the zero scale Awake gave it, with an overshoot
    /// ease.
    /// </summary>
    void ShowClearText(string str)
    {
        labelClearMonster.text = str;

        LeanTween.scale(labelClearMonster.gameObject, Vector2.one, 0.5f).tweenType = LeanTweenType.easeOutBack;
    }

    /// <summary>
    /// Arms the auto-advance timer and resets its elapsed time. The current _iRewardCursor is
    /// stored as the cursor the timer may advance from.
    /// </summary>
    void SkipTimerOn(int reward_cursor)
    {
        bIsTimerOn = true;
        iSkipCursor = _iRewardCursor;
        fDeltaTimer = 0f;
    }

    /// <summary>
    /// True adds a hold; false removes one but never drops below zero. Two level-ups need two
    /// releases. When the last hold is released during the exp stage (cursor 0), a hidden exp exit
    /// button is shown.
    /// </summary>
    public void SkipTimerPause(bool val)
    {
        if (val)
        {
            iIsPaused++;
        }
        else if (iIsPaused > 0)
        {
            iIsPaused--;
        }

        if (iIsPaused == 0 && _iRewardCursor == 0 && goButtonExit_Exp != null && goButtonExit_Exp.activeSelf == false)
            goButtonExit_Exp.SetActive(true);
    }

    /// <summary>
    /// Disarms the auto-advance timer and unblocks the bottom UI.
    /// </summary>
    void SkipTimerCancel()
    {
        bIsTimerOn = false;
        fDeltaTimer = 0f;

        PanelBorderMgr.Instance.BlockInput(false);
    }

    //시간은 던전을 시작한때부터 플레이한시간으로 측정될것...

    public void SetClearTime()
    {
        // Turns the entered seconds into minutes and seconds, two digits each. For 125.7 seconds
        // the cast gives 125, which shows 02:05. It also marks the top battle bar as cleared.
        float time = NewBattleManager.Instance.fEntertime;

        int tick_min = (int)time / 60;
        int tick_sec = (int)time % 60;

        P3GlobalDatas.scriptUIBattleTop.IS_CLEAR = true; // 클리어 타임 셋팅
        label_play_time.text = string.Format(Util.NSL("플레이 시간: {0:D02}:{1:D02}", string.Empty), tick_min, tick_sec);

    }

    /// <summary>
    /// Collapses the previous box's list object. The object is moved under the tween root, shown if
    /// hidden (with the hero root off), scaled to zero and moved to z −100 in 0.3 s; then the box
    /// is hidden and the object returns to its old parent. The list entry one below the cursor is
    /// shown next, so cursor 3 reveals list slot 2.
    /// </summary>
    IEnumerator ItemListAni()
    {

        if (backupRewardBoxMgr != null)
        {


            Transform trans = transTweenRoot;
            Transform backup_trans = backupRewardBoxMgr.scriptBattleListObj.transform.parent;
            backupRewardBoxMgr.scriptBattleListObj.transform.parent = trans;
            if (!backupRewardBoxMgr.scriptBattleListObj.gameObject.activeSelf)
            {
                backupRewardBoxMgr.goHeroRoot.SetActive(false);
                backupRewardBoxMgr.scriptBattleListObj.gameObject.SetActive(true);
            }

            LeanTween.scale(backupRewardBoxMgr.scriptBattleListObj.gameObject, new Vector3(0.0f, 0.0f, 0.0f), 0.3f)
                         .setEase(LeanTweenType.easeInQuad);

            LeanTween.moveLocal(backupRewardBoxMgr.scriptBattleListObj.gameObject, new Vector3(0.0f, 0.0f, -100.0f), 0.3f)
                         .setEase(LeanTweenType.linear);

            yield return new WaitForSeconds(0.3f);
            backupRewardBoxMgr.gameObject.SetActive(false);
            backupRewardBoxMgr.scriptBattleListObj.transform.parent = backup_trans;

        }
        UIBattleRewardBoxMgr scriptBattleRewardBoxMgr = GetNextUIBattleRewardBoxListMgr(_iRewardCursor - 1);
        if (scriptBattleRewardBoxMgr != null)
            scriptBattleRewardBoxMgr.gameObject.SetActive(true);
        scriptUIListGrid.Reposition();


        // From cursor 3 on, each call shifts the list grid 70 further left over 0.3 seconds.
        if (_iRewardCursor > 2)
        {
            Vector3 vec = scriptUIListGrid.transform.localPosition;

            vec.x = vec.x - 70;
            float time = 0.3f;

            LeanTween.moveLocalX(scriptUIListGrid.gameObject, vec.x, time).setEase(LeanTweenType.easeOutQuart);
            yield return new WaitForSeconds(time);
        }
    }
}
