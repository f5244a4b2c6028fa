/*
 * Runs the hero summon panel. The player picks a jewel summon or an element summon, may switch on
 * repeat, and must pass a cost check. A timed effects chain then ends in ProcSummon, which either
 * sends a server request or summons locally. Server replies reach RecvEvent, which is registered
 * in OnEnable; it fills _listSummonedCharacter and passes the first hero to SummonComplete, and
 * the Next and Confirm buttons step through the rest in phase 3. A separate event tab is fed by
 * event info requested in Awake, kept in a static field by SetEventSummonData, and drawn by
 * coroutines that download its images.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;  
using ExitGames.Client.Photon;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;


/// <summary>
/// Its public fields are wired in the scene. Awake reads child widgets from each entry of
/// aElementButtons, so that array needs one object for every eElement value below _End.
/// </summary>
public class PanelHeroSummonMgr : MonoBehaviour
{
    /// <summary>
    /// Panel states switched by UpdatePhase. Phase1 clears the summoned hero and the selection,
    /// Phase2 shows the element buttons, and Phase3 shows the summoned hero with its info. Init
    /// falls back from Phase3 to Phase2 when the last shown hero is no longer owned.
    /// </summary>
    public enum eSummonPhase
    {
        Phase1,
        Phase2,
        Phase3,
    }

    public GameObject goButtonBack;
    public GameObject goButtonClose;
    public SystemMessagePanelMgr systemMessagePanelMgr;

    public GameObject goElementButtonsRoot;
    /// <summary>
    /// Indexed by eElement value. The eElement._None slot is the jewel summon button and the other
    /// slots are element summons. Awake looks up the Icon, Selected, Label and SpriteToday children
    /// on every entry, so each button needs all four.
    /// </summary>
    public GameObject[] aElementButtons = new GameObject[(int)eElement._End];
    /// <summary>
    /// Shown only while an element is selected. It is tinted with the element colour in
    /// UpdateElementButtons.
    /// </summary>
    public UISprite spriteMagicCircleGlow;
    /// <summary>
    /// Its z rotation speed is -0.05 at rest and -5 during the summon effects, set by UpdatePhase2,
    /// UpdateElementButtons and the SummonAni and EventSummonAni steps.
    /// </summary>
    public Spin scriptSpin_MagicCircleGlow;

    public UISprite spriteFreeSummonByJewel;
    public UILabel labelFreeSummonByJewel_Name;
    public UILabel labelFreeSummonByJewel_Info;

    public UISprite spriteFreeSummonByElement;
    public UILabel labelFreeSummonByElement_Name;
    public UILabel labelFreeSummonByElement_Info;
    public UILabel labelFreeSummonByElement_Grade;

    public GameObject goLabelElementSelectMessage;
    public UIButton buttonSummonGo;
    public UISprite spriteSummonElementIcon;
    public UILabel labelElementCount;
    public UILabel labelButtonMessage;
    public UILabel labelButtonSummonName;

    public UILabel labelRepeat;
    /// <summary>
    /// Read on every refresh. When off, one summon is made; when on, UpdateElementButtons uses the
    /// jewel or element repeat constant as the count unless a free summon applies.
    /// </summary>
    public UIToggle toggleRepeat;
    public UILabel labelRepeatName;
    public UILabel labelRepeatBonus;

    public ParticleSystem psSummonWait;
    public ParticleSystem psSummon;
    public ParticleSystem psSummon2;

    public GameObject goPhase3Root;
    public GameObject goHeroRoot;
    public GameObject goHeroPosition;
    /// <summary>
    /// AniObjectToMgr returns this model to P3AniObjectMgr and sets the field back to null, so a
    /// non-null value means the panel currently holds a model.
    /// </summary>
    public GameObject goHero;     //UI 에만 보이는 영웅 인스턴스 객체
    public GameObject goHeroInfoRoot;  //소환후 영웅 정보 표시되는 곳.
    public GameObject goGradeRoot;
    /// <summary>
    /// UpdatePhase3 shows entries 1 to the hero's grade and hides the rest.
    /// </summary>
    public UISprite[] aSpriteGrade = new UISprite[7]; //0~6번까지 성 Object들이 각각 들어 있음 실제 사용인덱스는 1~6
    public UISprite spriteHeroPropensity;
    public UILabel labelHeroPropensity;
    public UISprite spriteElement;
    public UISprite spriteGrade;
    public UILabel labelName;
    public GameObject goStatRoot;
    /// <summary>
    /// UpdatePhase3 writes indices 1 to 7, each for the eCombatStatType of the same value. Index 0
    /// is never written, and null entries are skipped.
    /// </summary>
    public UILabel[] aLabelStats = new UILabel[8];
    public UILabel labelExplain;
    /// <summary>
    /// Only indices 1 and 2 are filled, each with aSkill at the same index of the shown hero;
    /// aLabelSkillName follows the same indexing.
    /// </summary>
    public UISkillIconMgr[] aUISkillIconMgr = new UISkillIconMgr[3];
    public UILabel[] aLabelSkillName = new UILabel[3];
    public GameObject goButtonHeroDetail;
    public GameObject goButtonHeroNext;
    public GameObject goButtonHeroConfirm;
    public UILabel labelMessage;

    public UIEnterExitMgr scriptEnterExitMgr;
    public GameObject goPanelWhiteCurtain;
    public UISprite spriteWhiteCurtain;
    public int iTotalSummonableCount;

    private P3NetworkMgr _networkMgr;
    private SystemMsgMgr _SMMgr;
    /// <summary>
    /// Post-box items from the last event summon reply. When set, OnClicked_HeroConfirmComplete
    /// shows them before CloseSummonItem runs. Each event reply rebuilds it, and the element summon
    /// reply resets it to null.
    /// </summary>
    private RecvItems recvItems;
    /// <summary>
    /// How many summons the current request asks for. It is set to 1 or to the confirmed repeat
    /// count before the effects chain, counted down by the local loop in ProcSummon, sent as the
    /// count in the server request, and set to 0 once a server reply has been handled.
    /// </summary>
    private int _iLeftRepeatSummonCount;
    /// <summary>
    /// Index into _listSummonedCharacter of the hero now on screen. At 0 the hero gets the white
    /// fade reveal and the info pop-in; higher indices slide in from the right with the info
    /// already at full size.
    /// </summary>
    private int _iSummonedCharacterIndex;
    /// <summary>
    /// Saved in Awake so the slide tweens in SummonComplete and OnClicked_HeroNext can bring the
    /// hero anchor back to its scene position after moving it 1500 units to either side.
    /// </summary>
    private Vector3 _vecBackupHeroPositionLocalPosition;
    /// <summary>
    /// Used only to convert item type numbers in event replies to eBattleRewardType.
    /// </summary>
    private UIBattleRewardListObjMgr aScriptUIBattleRewardListObjMgr = new UIBattleRewardListObjMgr();

    private UISprite[] _aSpriteElementIcon = new UISprite[(int)eElement._End];
    private UISprite[] _aSpriteElementSelected = new UISprite[(int)eElement._End];
    private UILabel[] _aLabelElementCount = new UILabel[(int)eElement._End];
    private UISprite[] _aSpriteElementToday = new UISprite[(int)eElement._End];
    /// <summary>
    /// eElement._End means nothing is selected. In that state the summon button is disabled, the
    /// summonable count is 0, the glow is hidden and the select prompt is shown.
    /// </summary>
    private eElement _currSelectedElement = eElement._End;
    /// <summary>
    /// Heroes from the latest summon in reply order: heroes added directly come first, then heroes
    /// sent to the post box. Each summon start clears it.
    /// </summary>
    private List<P3Character> _listSummonedCharacter = new List<P3Character>();
	/// <summary>
	/// Titles of the non-base roulette entries, appended in SetEventSummonData for type 3 events
	/// and passed to the roulette result panel in CloseSummonItem.
	/// </summary>
	private List<String> _listRoullet = new List<String>();
    /// <summary>
    /// Index into roulette_list of the entry whose sn matches next_roulette_sn from the last
    /// roulette reply; it stays -1 until such a reply arrives.
    /// </summary>
    private int selected_roullet_index = -1;
	/// <summary>
	/// Text of that same roulette entry, shown by the roulette result panel.
	/// </summary>
	private string roullet_message=string.Empty;
    private P3Character _summonedCharacter;
    /// <summary>
    /// Mirrors the phase last applied by UpdatePhase; ProcSelectElement reads it to treat clicks in
    /// phase 3 differently.
    /// </summary>
    private eSummonPhase _summonPhase = eSummonPhase.Phase1;
    /// <summary>
    /// When true, UpdatePhase3 starts the idle_04 animation at once. Init sets it only when the
    /// panel reopens in phase 3 and the hero is still owned, so a returning view shows the hero
    /// animated without a new reveal.
    /// </summary>
    private bool _bHeroHappyAni = false;
    /// <summary>
    /// Number of summons the current selection would make: 0 with no selection, 1 for a single or
    /// free summon, otherwise the repeat constant. The cost shown on the button and the cost
    /// checked in CheckSummonCondition are this count times the cost of one summon.
    /// </summary>
    private int _iCurrentSummonableCount;
    /// <summary>
    /// Cached free-summon flags. CoUpdateFreeSummonButtons compares them every half second with
    /// P3GameMgr through IsFreeSummonStatusChange, so the buttons are fully redrawn only when a
    /// flag changes.
    /// </summary>
    private bool _isFreeSummonByJewel;
    private bool _isFreeSummonByElement;
    /// <summary>
    /// Set when any hero in the last reply went to the post box, so the confirm step can show a
    /// notice. Only the element summon reply resets it.
    /// </summary>
    private bool _isSentPostBox;
    /// <summary>
    /// Discounted uses of event buttons 1 and 2 still left today, computed as day limit minus
    /// today's count. IsSale and IsRepeatSale test them for a value above 0, which picks the sale
    /// or regular button entry.
    /// </summary>
    private int SaleCount;
    private int RepeatSaleCount;

    public GameObject goNormalTab;
    public GameObject goEventTab;
    public GameObject goEventSummobBG;
    public GameObject goFreeSummonByJewelRoot;
    /// <summary>
    /// Enabled only between EventSummonAni1 and the end of EventSummonAni3.
    /// </summary>
    public BoxCollider collider;

    //이벤트소환
    public DateTime Event_start_time = DateTime.Now;
    /// <summary>
    /// Both times are replaced from the event info ticks in SetEventSummonData and compared with
    /// server time to decide whether the event tab is shown; the draw coroutines also format them
    /// as the date range.
    /// </summary>
    public DateTime Event_end_time = DateTime.Now;

    /// <summary>
    /// Flipped every half second by CoUpdateFreeSummonButtons, so the available text alternates
    /// between two spacings.
    /// </summary>
    bool bFlagForFreeSummonText = false;
    /// <summary>
    /// Static, so the last event info received outlives this panel instance. Every event summon
    /// path and event draw coroutine reads it; they are reached only after SetEventSummonData has
    /// stored a value.
    /// </summary>
    static dralelor.ResEventSummonInfo _ResEventSummonInfo = null;
    /// <summary>
    /// Picks between the normal request (1) and the repeat request (2) in EventSummonAni3 for type
    /// 1 events.
    /// </summary>
    bool bIsEventSummonNormal = true;
    /// <summary>
    /// The sale state captured when the type 1 request is sent, so the analytics sent with the
    /// reply report the price the player saw rather than the state after the reply changes the
    /// count.
    /// </summary>
    bool IsLastSale=false;




    public GameObject goRootNormal;
    public GameObject goRootEvent;
    /// <summary>
    /// Event roots indexed by event type value; SetEventSummonData points goRootEvent at the
    /// matching entry. The texture and label arrays below use the same indexing.
    /// </summary>
    public GameObject[] goRootEvents;
    public UITexture[] textureTop;
    public UITexture[] textureMiddle;
    public UITexture[] textureBottom;
    public UITexture[] textureSummonBtn1;
    public UITexture[] textureSummonBtn2;
    public UILabel[] lableEventTime;
    public UILabel[] lableSummonLimit;
    public UILabel[] lableRepeatLimit;
    public UILabel[] labelResetTime;


    /// <summary>
    /// Runs once. It caches the singleton managers, looks up the child widgets of every element
    /// button, sets each selection ring to spin a full turn in a loop, and asks the server for
    /// event summon info; the reply reaches RecvEvent.
    /// </summary>
    void Awake()
    {
        _networkMgr = P3NetworkMgr.Instance;
        // Init(null) returns the instance, which is kept for the cost warnings, the repeat
        // confirmation dialog and CloseMessage.
        _SMMgr = SystemMsgMgr.Instance.Init(null);

        TweenRotation aniTemp;
        for (int i = 0; i < ((int)eElement._End); ++i)
        {
            _aSpriteElementIcon[i] = aElementButtons[i].transform.FindChild("Icon").GetComponent<UISprite>();
            _aSpriteElementSelected[i] = aElementButtons[i].transform.FindChild("Selected").GetComponent<UISprite>();
            _aLabelElementCount[i] = aElementButtons[i].transform.FindChild("Label").GetComponent<UILabel>();
            _aSpriteElementToday[i] = aElementButtons[i].transform.FindChild("SpriteToday").GetComponent<UISprite>();

            // Reuses an existing TweenRotation or adds one, so UpdateElementButtons can always get
            // it; that method sets the duration to 2 s for the selected ring and 4 s for the
            // others.
            aniTemp = _aSpriteElementSelected[i].GetComponent<TweenRotation>();
            if (aniTemp == null)
            {
                aniTemp = _aSpriteElementSelected[i].gameObject.AddComponent<TweenRotation>();
            }
            aniTemp.style = UITweener.Style.Loop;
            aniTemp.duration = 2.0f;
            aniTemp.from = Vector3.zero;
            aniTemp.to = new Vector3(0, 0, 360);
        }

        // Taken before any tween moves the anchor, so the slides can restore this position.
        _vecBackupHeroPositionLocalPosition = goHeroPosition.transform.localPosition;
        spriteMagicCircleGlow.gameObject.SetActive(false);
        // The summon particles stay stopped until SummonAni1 or EventSummonAni1 restarts them.
        psSummon.Stop();
        psSummon2.Stop();

        goFreeSummonByJewelRoot.SetActive(false);

        labelFreeSummonByElement_Grade.text = "★1-3";

        P3NetworkMgr.Instance.controller.ReqEventSummonInfo();
    }

    void OnEnable()
    {
        // Routes summon-panel packets to RecvEvent only while enabled. OnDisable clears the route,
        // so replies that arrive while the panel is disabled are not handled here.
        if (_networkMgr != null)
            _networkMgr.SetNetworkObject(eNetworkObjectType.MainScene_HeroSummon, new Assets.Handlers.P3NetworkServerResponseHandler.PacketFunc(RecvEvent));

        // Publishes this instance globally while enabled; OnDisable clears the pointer only if it
        // still points here, so another instance's registration is left alone.
        if (P3GlobalDatas.scriptPanelHeroSummonMgr != this)
        {
            P3GlobalDatas.scriptPanelHeroSummonMgr = this;
        }
    }

    void OnDisable()
    {
        if (_networkMgr != null)
            _networkMgr.SetNetworkObject(eNetworkObjectType.MainScene_HeroSummon, null);

        if (P3GlobalDatas.scriptPanelHeroSummonMgr == this)
        {
            P3GlobalDatas.scriptPanelHeroSummonMgr = null;
        }

        // Returns any hero model to the shared manager so it is not left parented under the
        // disabled panel.
        AniObjectToMgr();
    }

    /// <summary>
    /// Hands goHero back to P3AniObjectMgr under _summonedCharacter and clears the field. It does
    /// nothing when there is no model or when either manager no longer exists, such as during
    /// shutdown.
    /// </summary>
    void AniObjectToMgr()
    {
        if (goHero != null && P3AniObjectMgr.Exists && SmoothMoves.AnimationManager.Exists)
        {
            P3AniObjectMgr.Instance.SetAniObject(_summonedCharacter, goHero);
            goHero = null;
        }
    }

    /// <summary>
    /// 현재 선택된 소환원소가 있는지 확인
    /// </summary>
    /// <returns></returns>
    public bool IsElementSelected()
    {
        return _currSelectedElement != eElement._End;
    }

    /// <summary>
    /// Started by Init and runs every 0.5 s. When a free-summon flag has changed it redraws all
    /// buttons, which also redraws the free panels; otherwise it redraws only the free panels,
    /// keeping the countdown text current. Init stops it by name before restarting it, so only one
    /// copy runs.
    /// </summary>
    private IEnumerator CoUpdateFreeSummonButtons()
    {
        while (Application.isPlaying)
        {
            bFlagForFreeSummonText = !bFlagForFreeSummonText;

            if (IsFreeSummonStatusChange())
            {
                UpdateElementButtons();
            }
            else
            {
                UpdateFreeSummonInfo();
            }

            yield return new WaitForSeconds(0.5f);
        }
    }

    /// <summary>
    /// Redraws the element buttons, the summonable count, the glow, the repeat label and the summon
    /// button from _currSelectedElement, toggleRepeat and the cached free flags. It is called after
    /// every selection, toggle, phase change and failed reply, so it must give the same result when
    /// repeated.
    /// </summary>
    private void UpdateElementButtons()
    {
        UpdateFreeSummonInfo();

        //소환 원소 Button 들
        for (int i = 0; i < (int)(eElement._End); ++i)
        {
            // The selected ring is fully opaque and spins twice as fast as the dimmed, unselected
            // rings.
            if ((int)_currSelectedElement == i)
            {
                _aSpriteElementSelected[i].spriteName = "BG_Element01";
                _aSpriteElementSelected[i].alpha = 1f;
                _aSpriteElementSelected[i].gameObject.GetComponent<TweenRotation>().duration = 2f;
            }
            else
            {
                _aSpriteElementSelected[i].spriteName = (i == (int)eElement._None) ? "BG_Element03" : "BG_Element02";
                _aSpriteElementSelected[i].alpha = 0.5f;
                _aSpriteElementSelected[i].gameObject.GetComponent<TweenRotation>().duration = 4f;
            }

            if (i == (int)eElement._None)
            {
                // The jewel button label reads the free state live, while the summon button
                // further down uses the cached _isFreeSummonByJewel; the HeroSummon2 tutorial
                // forces free in both.
                bool FreeSummonByJewel = P3GameMgr.Instance.IsFreeSummonByJewel();
                if(PanelTutorialMgr.isRunning && PanelTutorialMgr.currTutorialType == eTutorialType.HeroSummon2)
                {
                    FreeSummonByJewel = true;
                }

                if (FreeSummonByJewel)
                {
                    _aLabelElementCount[i].text = Util.NSL("무료", "FREE");
                    _aLabelElementCount[i].color = Color.yellow;
                }
                else
                {
                    // Shows the balance over the cost of one summon, yellow when affordable and
                    // red otherwise; for example a balance of 250 against a cost of 300 reads
                    // 250/300 in red.
                    _aLabelElementCount[i].text = string.Format("{0}/{1}", P3GameMgr.Instance.iJewel, P3Constant.DEFAULT_JEWEL_COUNT_FOR_SUMMON);
					if (P3GameMgr.Instance.iJewel >= P3Constant.DEFAULT_JEWEL_COUNT_FOR_SUMMON) {
						_aLabelElementCount[i].color = Color.yellow;
					} else {
						_aLabelElementCount[i].color = Color.red;
					}

                }


                // The day marker is never shown on the jewel button.
                if (_aSpriteElementToday[i].gameObject.activeSelf)
                {
                    _aSpriteElementToday[i].gameObject.SetActive(false);
                }
            }
            else
            {
                // Element buttons share one free flag, so every element reads free while an
                // element free summon is available.
                if (P3GameMgr.Instance.IsFreeSummonByElement())
                {
                    _aLabelElementCount[i].text = Util.NSL("무료", "FREE");
                    _aLabelElementCount[i].color = Color.yellow;
                }
                else
                {
					_aLabelElementCount[i].text = string.Format("{0}/{1}", P3GameMgr.Instance.aElements[i], P3Constant.DEFAULT_ELEMENT_COUNT_FOR_SUMMON);
					if (P3GameMgr.Instance.aElements[i] >= P3Constant.DEFAULT_ELEMENT_COUNT_FOR_SUMMON) {
						_aLabelElementCount[i].color = Color.yellow;
					} else {
						_aLabelElementCount[i].color = Color.red;
					}

                }

                //원소의 요일 마크 표시
                int currP3Week = Util.GetCurrentP3WeekIndexFromServerTime();
                // An element button gets the day marker when the week index equals its element
                // index, and every element button gets it when the index is 7.
                if (currP3Week == 7 || currP3Week == i)
                {
                    if (!_aSpriteElementToday[i].gameObject.activeSelf)
                    {
                        _aSpriteElementToday[i].gameObject.SetActive(true);
                    }
                }
                else if (_aSpriteElementToday[i].gameObject.activeSelf)
                {
                    _aSpriteElementToday[i].gameObject.SetActive(false);
                }
            }
        }

        // Count rules: no selection gives 0; repeat off gives 1; repeat on with a free summon
        // still gives 1; otherwise the jewel or element repeat constant. For example an element
        // selected, repeat on and no free summon gives DEFAULT_HERO_REPEAT_SUMMON_COUNT.
        if (_currSelectedElement == eElement._End)
        {
            _iCurrentSummonableCount = 0;
        }
        else if (toggleRepeat.value == false)
        {
            _iCurrentSummonableCount = 1;
        }
        else if (_currSelectedElement == eElement._None)
        {
            if (_isFreeSummonByJewel)
            {
                _iCurrentSummonableCount = 1;
            }
            else
            {
                _iCurrentSummonableCount = (int)P3Constant.DEFAULT_HERO_REPEAT_SUMMON_JEWEL_COUNT; 
            }
        }
        else
        {
            if (_isFreeSummonByElement)
            {
                _iCurrentSummonableCount = 1;
            }
            else
            {
                _iCurrentSummonableCount = (int)P3Constant.DEFAULT_HERO_REPEAT_SUMMON_COUNT; 
            }
        }

        // The glow shows only with a selection and takes that element's colour; -0.05 is the
        // resting spin that SummonAni1 raises to -5.
        if (_currSelectedElement == eElement._End)
        {
            if (spriteMagicCircleGlow.gameObject.activeSelf)
            {
                spriteMagicCircleGlow.gameObject.SetActive(false);
            }
        }
        else
        {
            if (!spriteMagicCircleGlow.gameObject.activeSelf)
            {
                spriteMagicCircleGlow.gameObject.SetActive(true);
            }

            spriteMagicCircleGlow.color = Util.GetElementColor2(_currSelectedElement);
            scriptSpin_MagicCircleGlow.rotationsPerSecond.z = -0.05f;
        }

        // The repeat label shows the jewel repeat count for the jewel button and the element
        // repeat count for the other buttons.
        if (_currSelectedElement == eElement._None)
        {
            labelRepeatName.text = string.Format("x{0} {1}", P3Constant.DEFAULT_HERO_REPEAT_SUMMON_JEWEL_COUNT, Util.NSL("연속소환", string.Empty));
        }
        else
        {
            labelRepeatName.text = string.Format("x{0} {1}", P3Constant.DEFAULT_HERO_REPEAT_SUMMON_COUNT, Util.NSL("연속소환", string.Empty));
        }

        // Hidden here and shown again below only when the jewel button is selected.
        if (labelRepeatBonus.gameObject.activeSelf)
        {
            labelRepeatBonus.gameObject.SetActive(false);
        }

        // With no selection the button is disabled and shows a prompt in place of the icon, name
        // and cost.
        if (_currSelectedElement == eElement._End)
        {
            if (goLabelElementSelectMessage.activeSelf == false)
            {
                goLabelElementSelectMessage.SetActive(true);
            }

            UILabel TempUILabel = goLabelElementSelectMessage.GetComponent<UILabel>();
            TempUILabel.text = Util.NSL("소환 재료를 선택하세요.", string.Empty);

            buttonSummonGo.isEnabled = false;
            spriteSummonElementIcon.enabled = false;
            labelButtonMessage.gameObject.SetActive(true);
            labelButtonMessage.text = Util.NSL("소환 재료를 선택하세요", string.Empty);
            labelButtonSummonName.gameObject.SetActive(false);
            labelElementCount.gameObject.SetActive(false);
            labelRepeat.gameObject.SetActive(false);
        }
        else
        {
            if (goLabelElementSelectMessage.activeSelf == true)
            {
                goLabelElementSelectMessage.SetActive(false);
            }

            buttonSummonGo.isEnabled = true;
            spriteSummonElementIcon.enabled = true;
            labelButtonMessage.gameObject.SetActive(false);
            labelButtonSummonName.gameObject.SetActive(true);

            // The button sprite, icon and name depend on whether this is a jewel summon or an
            // element summon; the element icon comes from the element's crystal file name.
            if (_currSelectedElement == eElement._None)
            {
                buttonSummonGo.normalSprite = "UI_ButtonSummon01";
                spriteSummonElementIcon.spriteName = "BigIcon_Jewel";
                labelButtonSummonName.text = Util.NSL("보석소환", string.Empty);
            }
            else
            {
                buttonSummonGo.normalSprite = "UI_ButtonSummon02";
                spriteSummonElementIcon.spriteName = P3String.GetElementCrystalIconFileName(_currSelectedElement);
                labelButtonSummonName.text = Util.NSL("정수소환", string.Empty);
            }

            spriteSummonElementIcon.MakePixelPerfect();

            labelRepeat.gameObject.SetActive(false);
            labelElementCount.gameObject.SetActive(true);

            // The cost text is the cost of one summon times _iCurrentSummonableCount when repeat
            // is on, so a repeat count of 5 at 20 each shows 100; a free summon shows the free
            // text instead.
            if (_currSelectedElement == eElement._None)
            {
                if (_isFreeSummonByJewel)
                {
                    labelElementCount.text = Util.NSL("무료", string.Empty);
                }
                else if (toggleRepeat.value == true)
                {
                    labelElementCount.text = string.Format("{0}", P3Constant.DEFAULT_JEWEL_COUNT_FOR_SUMMON * _iCurrentSummonableCount);
                }
                else
                {
                    labelElementCount.text = string.Format("{0}", P3Constant.DEFAULT_JEWEL_COUNT_FOR_SUMMON);
                }


				if (!labelRepeatBonus.gameObject.activeSelf)
				{
					labelRepeatBonus.gameObject.SetActive(true);
				}
				labelRepeatBonus.text = Util.NSL("10연속 뽑기시\n보너스 ★4 확정!", string.Empty);

            }
            else
            {
                if (_isFreeSummonByElement)
                {
                    labelElementCount.text = Util.NSL("무료", string.Empty);
                }
                else if (toggleRepeat.value == true)
                {
                    labelElementCount.text = string.Format("{0}", P3Constant.DEFAULT_ELEMENT_COUNT_FOR_SUMMON * _iCurrentSummonableCount);
                }
                else
                {
                    labelElementCount.text = string.Format("{0}", P3Constant.DEFAULT_ELEMENT_COUNT_FOR_SUMMON);
                }
            }
        }
    }

    /// <summary>
    /// Toggling repeat changes the count and the cost text, so everything is redrawn.
    /// </summary>
    public void OnClicked_ToggleRepeat()
    {
        UpdateElementButtons();
    }

    /// <summary>
    /// Syncs the cached free flags with P3GameMgr and reports whether either one changed. The
    /// tutorial override for the jewel flag is applied only when the live value differs from the
    /// cache.
    /// </summary>
    private bool IsFreeSummonStatusChange()
    {
        bool IsChange = false;

        if (_isFreeSummonByJewel != P3GameMgr.Instance.IsFreeSummonByJewel())
        {
            _isFreeSummonByJewel = P3GameMgr.Instance.IsFreeSummonByJewel();
            if(PanelTutorialMgr.isRunning && PanelTutorialMgr.currTutorialType == eTutorialType.HeroSummon2)
            {
                _isFreeSummonByJewel = true;
            }

            IsChange = true;
        }

        if (_isFreeSummonByElement != P3GameMgr.Instance.IsFreeSummonByElement())
        {
            _isFreeSummonByElement = P3GameMgr.Instance.IsFreeSummonByElement();
            IsChange = true;
        }

        return IsChange;
    }

    /// <summary>
    /// Draws the two free-summon panels. When available: the bright sprite, a white name and
    /// left-pivoted text whose spacing alternates with bFlagForFreeSummonText. When not available:
    /// the dim sprite, a grey name and a centred countdown to the next free time. Sprites and
    /// pivots are written only when they differ.
    /// </summary>
    private void UpdateFreeSummonInfo()
    {
        labelFreeSummonByJewel_Name.text = Util.NSL("무료보석", string.Empty);
        labelFreeSummonByElement_Name.text = Util.NSL("무료정수", string.Empty);

        if (_isFreeSummonByJewel)
        {
            if (spriteFreeSummonByJewel.spriteName != "UI_FreeSummon01_01")
            {
                spriteFreeSummonByJewel.spriteName = "UI_FreeSummon01_01";
            }

            labelFreeSummonByJewel_Name.color = Color.white;

            if (labelFreeSummonByJewel_Info.pivot != UIWidget.Pivot.Left)
            {
                labelFreeSummonByJewel_Info.pivot = UIWidget.Pivot.Left;
            }
            labelFreeSummonByJewel_Info.text = bFlagForFreeSummonText ? string.Format("{0}>> ", Util.NSL("사용가능", string.Empty)) : string.Format("{0} >>", Util.NSL("사용가능", string.Empty));
        }
        else
        {
            if (spriteFreeSummonByJewel.spriteName != "UI_FreeSummon01_02")
            {
                spriteFreeSummonByJewel.spriteName = "UI_FreeSummon01_02";
            }

            labelFreeSummonByJewel_Name.color = Color.gray;

            if (labelFreeSummonByJewel_Info.pivot != UIWidget.Pivot.Center )
            {
                labelFreeSummonByJewel_Info.pivot = UIWidget.Pivot.Center;
            }

            labelFreeSummonByJewel_Info.text = Util.GetLeftTimeStringFromDateTime(P3GameMgr.Instance.dtNextFreeSummonByJewel, true, false);
        }

        if (_isFreeSummonByElement)
        {
            if (spriteFreeSummonByElement.spriteName != "UI_FreeSummon02_01")
            {
                spriteFreeSummonByElement.spriteName = "UI_FreeSummon02_01";
            }

            labelFreeSummonByElement_Name.color = Color.white;

            if (labelFreeSummonByElement_Info.pivot != UIWidget.Pivot.Left)
            {
                labelFreeSummonByElement_Info.pivot = UIWidget.Pivot.Left;
            }

            labelFreeSummonByElement_Info.text = bFlagForFreeSummonText ? string.Format("{0}>> ", Util.NSL("사용가능", string.Empty)) : string.Format("{0} >>", Util.NSL("사용가능", string.Empty));
        }
        else
        {
            if (spriteFreeSummonByElement.spriteName != "UI_FreeSummon02_02")
            {
                spriteFreeSummonByElement.spriteName = "UI_FreeSummon02_02";
            }

            labelFreeSummonByElement_Name.color = Color.gray;

            if (labelFreeSummonByElement_Info.pivot != UIWidget.Pivot.Center)
            {
                labelFreeSummonByElement_Info.pivot = UIWidget.Pivot.Center;
            }

            labelFreeSummonByElement_Info.text = Util.GetLeftTimeStringFromDateTime(P3GameMgr.Instance.dtNextFreeSummonByElement, true, false);
        }
    }

    /// <summary>
    /// Entry point when the panel opens. It refreshes the free flags, hides the white curtain,
    /// picks the starting phase, plays the enter motion and restarts the free-summon coroutine.
    /// Asked for Phase3 while the last hero is no longer in dicCharacters, it falls back to Phase2,
    /// so UpdatePhase3 never shows a hero the player no longer owns.
    /// </summary>
    public void Init(eSummonPhase summonPhase)
    {
        // Tutorials always start on the normal tab.
        if (PanelTutorialMgr.isRunning)
        {
            OnClicked_NormalSummonTab();
        }

        _summonPhase = summonPhase;
        _isFreeSummonByJewel = P3GameMgr.Instance.IsFreeSummonByJewel();
        _isFreeSummonByElement = P3GameMgr.Instance.IsFreeSummonByElement();

        if (goPanelWhiteCurtain.activeSelf)
        {
            goPanelWhiteCurtain.SetActive(false);
        }

        // Only a Phase3 reopen with the hero still owned replays the happy animation; every other
        // path clears the flag.
        if (_summonedCharacter != null && _summonPhase == eSummonPhase.Phase3)
        {
            if (!P3GameMgr.Instance.dicCharacters.ContainsKey(_summonedCharacter.iSN.ToString()))
            {
                _summonedCharacter = null;
                _summonPhase = eSummonPhase.Phase2;
                _bHeroHappyAni = false;
            }
            else
            {
                _bHeroHappyAni = true;
            }
        }else{
            _bHeroHappyAni = false;
        }

        UpdatePhase(_summonPhase);

        Util.UpdateMainSceneSubPanelButton(goButtonClose, goButtonBack);

        if (P3GlobalDatas.scriptMainSceneMgr.prevMainSceneMode == eMainMode.HeroSummon)
        {   // PanelHeroSummonMgr 로 다시 진입하는 경우 특정 Exit 모션이 진행 중 일 수 있다.
            scriptEnterExitMgr.OnEnter(true, false);
        }
        else
        {
            scriptEnterExitMgr.OnEnter(true);
        }

        // Stopped by name first, because a coroutine started by name can only be stopped by name,
        // and reopening would otherwise run two loops.
        StopCoroutine("CoUpdateFreeSummonButtons");
        StartCoroutine("CoUpdateFreeSummonButtons");
    }

    /// <summary>
    /// Stores the phase and then runs its setup; every phase change goes through here, which keeps
    /// _summonPhase in step with what is shown.
    /// </summary>
    private void UpdatePhase(eSummonPhase summonPhase)
    {
        _summonPhase = summonPhase;

        switch (_summonPhase)
        {
            case eSummonPhase.Phase1:
                UpdatePhase1();
                break;
            case eSummonPhase.Phase2:
                UpdatePhase2();
                break;
            case eSummonPhase.Phase3:
                UpdatePhase3();
                break;
        }
    }

    /// <summary>
    /// Phase1 only resets state and hides the hero page; it does not redraw the buttons.
    /// </summary>
    private void UpdatePhase1()
    {
        if (goPhase3Root.activeSelf)
        {
            goPhase3Root.SetActive(false);
        }

        _summonedCharacter = null;
        _currSelectedElement = eElement._End;
    }

    /// <summary>
    /// Phase2 hides the hero page, shows the element buttons at the resting spin and redraws them.
    /// </summary>
    private void UpdatePhase2()
    {
        if (goPhase3Root.activeSelf)
        {
            goPhase3Root.SetActive(false);
        }

        if (!goElementButtonsRoot.activeSelf)
        {
            goElementButtonsRoot.SetActive(true);
        }

        scriptSpin_MagicCircleGlow.rotationsPerSecond.z = -0.05f;

        UpdateElementButtons();
    }

    /// <summary>
    /// Phase3 shows the hero page for _summonedCharacter, which must already be set. It takes a
    /// model from P3AniObjectMgr, parents it under goHeroPosition at zero offset and unit scale,
    /// and fills in stars, element, propensity, name, stats, comment and skills. Next and Confirm
    /// are hidden until SummonAniFinish decides which one to show.
    /// </summary>
    private void UpdatePhase3()
    {
        if (!goPhase3Root.activeSelf)
        {
            goPhase3Root.SetActive(true);
        }

        UpdateElementButtons();

        goHero = P3AniObjectMgr.Instance.GetAniObject(eAniObjectType.Player,
                                                      _summonedCharacter.iJobIndex,
                                                      _summonedCharacter.iSN);
        goHero.transform.parent = goHeroPosition.transform;
        goHero.transform.localPosition = Vector3.zero;
        goHero.transform.localScale = Vector3.one;

        if (_bHeroHappyAni)
        {
            StartCoroutine(HeroHappyAni());
        }

        // For example grade 4 shows stars 1 to 4 and moves the star row to x = -66, that is -22
        // for each star after the first, to keep the row centred.
        int grade = (int)_summonedCharacter.tiCharacter.grade;

        for (int i = 1; i <= 6; ++i)
        {
            aSpriteGrade[i].gameObject.SetActive(i <= grade ? true : false);
        }

        goGradeRoot.transform.localPosition = new Vector3(-22f * (grade - 1), goGradeRoot.transform.localPosition.y, 0f);

        spriteGrade.spriteName = P3String.GetJobGradeIconFileName((int)_summonedCharacter.tiCharacter.grade);
        // element_type is stored in an encrypted form and is decrypted before it is used as an
        // eElement.
        spriteElement.spriteName = P3String.GetCardElementIconFileName((eElement)Util.Decrypt(_summonedCharacter.tiCharacter.element_type), false);
        spriteHeroPropensity.spriteName = P3String.GetHeroPropensityIconFileName(_summonedCharacter.tiCharacter.propensity_type, false);
        labelHeroPropensity.text = P3String.GetHeroPropensityNameString(_summonedCharacter.tiCharacter.propensity_type);
        labelName.text = P3String.GetCharacterName(_summonedCharacter);

        if (_summonedCharacter.tiCharacter.hero_type != 1)
        {   //타입이 1이 아니면 이곳에서 능력치 표시하지 않는다.
            if (goStatRoot.activeSelf)
            {
                 goStatRoot.SetActive(false);
            }
        }
        else
        {
            if (!goStatRoot.activeSelf)
            {
                goStatRoot.SetActive(true);
            }

            // Each stat shows its total, plus the difference from the view stat in blue when that
            // difference is positive; for example a total of 120 against a view value of 100 shows
            // 120 with (+20).
            for (int i = 1; i < 8; ++i)
            {
                if ((aLabelStats.Length < i) || aLabelStats[i] == null)
                {
                    continue;
                }

                int diff = (int)_summonedCharacter.arrTotalCombatStats[i] - _summonedCharacter.GetCombatStatForView((eCombatStatType)i);
                if (diff > 0)
                {
                    aLabelStats[i].text = string.Format("{0}\n([00A2E9]{1}{2}[-])", _summonedCharacter.arrTotalCombatStats[i], (diff >= 0 ? "+" : "-"), diff);
                }
                else
                {
                    aLabelStats[i].text = _summonedCharacter.arrTotalCombatStats[i].ToString();
                }
            }
        }

        labelExplain.text = _summonedCharacter.tiCharacter.comment;

        // Only skills 1 and 2 are drawn, and a missing icon manager skips its slot.
        for (int i = 1; i <= 2; ++i)
        {
            if (aUISkillIconMgr[i] == null)
            {
                continue;
            }
            aUISkillIconMgr[i].Init(i, _summonedCharacter.aSkill[i], true, null, null);
            aLabelSkillName[i].text = _summonedCharacter.aSkill[i].GetSkillName(false);
        }

        // For example the second hero of ten shows (2/10).
        labelMessage.text = string.Format("{0} ({1}/{2})",
                                          Util.NSL("영웅이 소환되었습니다!", string.Empty),
                                          _iSummonedCharacterIndex + 1,
                                          _listSummonedCharacter.Count);

        // The first hero's info starts at zero scale and pops in from SummonAniFinish; later
        // heroes show it at full size at once.
        if (_iSummonedCharacterIndex == 0)
        {
            goHeroInfoRoot.transform.localScale = Vector3.zero;
        }
        else
        {
            goHeroInfoRoot.transform.localScale = Vector3.one;
        }

        if (goButtonHeroConfirm.activeSelf)
        {
            goButtonHeroConfirm.SetActive(false);
        }
        if (goButtonHeroNext.activeSelf)
        {
            goButtonHeroNext.SetActive(false);
        }
    }

    /// <summary>
    /// Waits for two end-of-frame points so the model is set up before idle_04 plays, and skips the
    /// animation if the model has already been returned.
    /// </summary>
    private IEnumerator HeroHappyAni()
    {
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();

        if (goHero != null)
        {
            goHero.GetComponent<SmoothMoves.BoneAnimation>().Play("idle_04");
        }
    }

    /// <summary>
    /// Passes the exit motion to the enter/exit manager, which calls targetFunc on targetObject
    /// when it ends.
    /// </summary>
    public void PanelMoveExit(bool bToRight, GameObject targetObject, string targetFunc)
    {
        scriptEnterExitMgr.OnExit(bToRight, targetObject, targetFunc);
    }

    /// <summary>
    /// Asks the main scene to open the summon list; no receiver is required.
    /// </summary>
    public void OnClicked_SummonList()
    {
        if (P3GlobalDatas.scriptMainSceneMgr != null)
        {
            P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_SubMenuButton_SummonList", SendMessageOptions.DontRequireReceiver);
        }
    }

    private void OnClicked_CloseMessage()
    {
        _SMMgr.CloseMessage();
    }

    /// <summary>
    /// Buttons 0 to 6 map to eElement._None (the jewel summon), Fire, Water, Land, Wind, Dark and
    /// Light.
    /// </summary>
    public void OnClicked_Element0()
    {
        ProcSelectElement(eElement._None);
    }

    public void OnClicked_Element1()
    {
        ProcSelectElement(eElement.Fire);
    }

    public void OnClicked_Element2()
    {
        ProcSelectElement(eElement.Water);
    }

    public void OnClicked_Element3()
    {
        ProcSelectElement(eElement.Land);
    }

    public void OnClicked_Element4()
    {
        ProcSelectElement(eElement.Wind);
    }

    public void OnClicked_Element5()
    {
        ProcSelectElement(eElement.Dark);
    }

    public void OnClicked_Element6()
    {
        ProcSelectElement(eElement.Light);
    }

    /// <summary>
    /// In phase 3 a click is ignored until the last hero has been shown; after that it selects the
    /// clicked element, returns the model and goes to phase 2. Otherwise clicking the selected
    /// element clears it, and clicking an element the player cannot afford leaves the previous
    /// selection in place. A free summon skips the cost check.
    /// </summary>
    private void ProcSelectElement(eElement selectElement)
    {
        if (_summonPhase == eSummonPhase.Phase3)
        {
            if (!IsComplete_ShowNextSummonedHero())
            {
                return;
            }

            _currSelectedElement = selectElement;
            AniObjectToMgr();
            UpdatePhase(eSummonPhase.Phase2);
            return;
        }

        if (_currSelectedElement == selectElement)
        {   // 재클릭시 unSelect
            _currSelectedElement = eElement._End;
        }
        else
        {
            if (selectElement == eElement._End)
            {

            }
            else if (selectElement == eElement._None)
            {
                // The HeroSummon2 tutorial forces the jewel summon to be free so the check below
                // cannot block it.
                if(PanelTutorialMgr.isRunning && PanelTutorialMgr.currTutorialType == eTutorialType.HeroSummon2)
                {
                    _isFreeSummonByJewel = true;
                }

                // For example with a balance below the cost of one jewel summon and Fire already
                // selected, clicking the jewel button keeps Fire selected.
                if (_isFreeSummonByJewel == false && P3GameMgr.Instance.iJewel < P3Constant.DEFAULT_JEWEL_COUNT_FOR_SUMMON)
                {   //보석이 부족해서 보석 원소선택이 불가한 경우
                    if (_currSelectedElement == selectElement)
                    {
                        selectElement = eElement._End;
                    }
                    else
                    {
                        selectElement = _currSelectedElement;
                    }
                }
            }
            else if (_isFreeSummonByElement == false && P3GameMgr.Instance.aElements[(int)selectElement] < P3Constant.DEFAULT_ELEMENT_COUNT_FOR_SUMMON)
            {   //원소정수가 부족해서 원소정수 원소선택이 불가한 경우
                if (_currSelectedElement == selectElement)
                {
                    selectElement = eElement._End;
                }
                else
                {
                    selectElement = _currSelectedElement;
                }
            }

            _currSelectedElement = selectElement;
        }

        UpdateElementButtons();
    }

    private void OnClicked_SelectElement()
    {
        UpdatePhase(eSummonPhase.Phase2);
    }

    /// <summary>
    /// Checks that the player can pay for _iCurrentSummonableCount summons. The warning helpers
    /// show a message and return true when the player is short. A count of 0 passes without any
    /// check, and an _End selection is logged and fails.
    /// </summary>
    private bool CheckSummonCondition()
    {
        if (_iCurrentSummonableCount > 0)
        {
            switch (_currSelectedElement)
            {
                case eElement._None:
                    if (_isFreeSummonByJewel == false && _SMMgr.ShowWarnningMessage_NotEnoughJewel((int)(_iCurrentSummonableCount * P3Constant.DEFAULT_JEWEL_COUNT_FOR_SUMMON), true))
                    {
                        return false;
                    }
                    break;

                case eElement._End:
                    Debug.LogError("@@@ PanelHeroSummonMgr.CheckSummonCondition() _currSelectedElement == eElement._End");
                    return false;

                default:
                    if (!_isFreeSummonByElement && _SMMgr.ShowWarnningMessage_NotEnoughElement(_currSelectedElement, (int)(_iCurrentSummonableCount * P3Constant.DEFAULT_ELEMENT_COUNT_FOR_SUMMON)))
                    {
                        return false;
                    }
                    break;
            }
        }

        return true;
    }

    /// <summary>
    /// A repeat of more than one summon first asks for confirmation and continues in
    /// OnClicked_SummonGo2. A single or free summon blocks input, clears the result list and starts
    /// the effects chain for one summon.
    /// </summary>
    public void OnClicked_SummonGo()
    {
        if (_currSelectedElement == eElement._End)
        {
            return;
        }

        if (CheckSummonCondition() == false)
        {
            return;
        }

        // Free summons set the count to 1, so they never reach the confirmation even with repeat
        // on.
        if (toggleRepeat.value == true && _iCurrentSummonableCount > 1)
        {
            if (_currSelectedElement == eElement._None)
            {
                // The jewel dialog adds a line promising at least one 4-star hero; the element
                // dialog names the element instead.
                _SMMgr.ShowMessage(Util.NSL("연속 소환", string.Empty),
                                   string.Format(Util.NSL("{0}개의 보석을 사용해서 {1}회 소환을 진행하시겠습니까?", string.Empty), _iCurrentSummonableCount * P3Constant.DEFAULT_JEWEL_COUNT_FOR_SUMMON, _iCurrentSummonableCount) +
                                   string.Format("\n({0})", Util.NSL("4성 영웅이 1명 이상 소환됩니다", string.Empty)),
                                   gameObject,
                                   "OnClicked_SummonGo2",
                                   "OnClicked_CloseMessage");
            }
            else
            {
                _SMMgr.ShowMessage(Util.NSL("연속 소환", string.Empty),
                                   string.Format(Util.NSL("{0}개의 {1}의 정수를 사용해서 {2}회 소환을 진행하시겠습니까?", string.Empty),
                                   _iCurrentSummonableCount * P3Constant.DEFAULT_ELEMENT_COUNT_FOR_SUMMON,
                                   P3String.GetElementNameString(_currSelectedElement),
                                   _iCurrentSummonableCount),
                                   gameObject,
                                   "OnClicked_SummonGo2",
                                   "OnClicked_CloseMessage");
            }

            return;
        }

        PanelBorderMgr.Instance.BlockInput(true);

        _listSummonedCharacter.Clear();
        _iLeftRepeatSummonCount = 1;

        SummonAni1();
    }

    /// <summary>
    /// The confirmation path closes the dialog and checks the selection and cost again, since
    /// either may have changed while the dialog was open, then starts the chain for the full count.
    /// </summary>
    public void OnClicked_SummonGo2()
    {
        _SMMgr.CloseMessage();

        if (_currSelectedElement == eElement._End)
        {
            return;
        }

        if (CheckSummonCondition() == false)
        {
            return;
        }

        PanelBorderMgr.Instance.BlockInput(true);

        _listSummonedCharacter.Clear();
        _iLeftRepeatSummonCount = _iCurrentSummonableCount; 

        SummonAni1();
    }

    /// <summary>
    /// First step of the timed chain. It restarts both particle systems pre-warmed by 1 s, speeds
    /// up the glow and plays the sound. After 1 s SummonAni2 waits 1 s more, then a 1 s white
    /// fade-in ends in SummonAni3, so about 3 s pass before ProcSummon. The steps are called by
    /// method name strings, so renaming one breaks the chain.
    /// </summary>
    private void SummonAni1()
    {
        // Stays disabled until SummonAniFinish reaches the last hero or a failed reply restores
        // the buttons.
        buttonSummonGo.isEnabled = false;

        psSummon.Stop();
        psSummon.Simulate(1f, true, true);
        psSummon.Play();

        psSummon2.Stop();
        psSummon2.Simulate(1f, true, true);
        psSummon2.Play();

        Invoke("SummonAni2", 1f);

        //마법진 회전 가속
        scriptSpin_MagicCircleGlow.rotationsPerSecond.z = -5f;
        P3SoundPlayer.Instance.PlaySound(eP3SoundType.Summon01, null);
    }

    private void SummonAni2()
    {
        Invoke("SummonAni2_2", 1f);
    }

    private void SummonAni2_2()
    {
        WhiteFadeIn(1f, gameObject, "SummonAni3");
    }

    /// <summary>
    /// Runs under the full white curtain, so the switch to the hero page is hidden while the summon
    /// is resolved.
    /// </summary>
    private void SummonAni3()
    {
        psSummon.Stop();
        psSummon2.Stop();

        //회전력 원상 회복
        scriptSpin_MagicCircleGlow.rotationsPerSecond.z = -0.05f;

        ProcSummon();
    }

    /// <summary>
    /// The same timed chain for event summons. It also enables the collider and the event
    /// background, and ends by sending the request for the current event type.
    /// </summary>
    void EventSummonAni1()
    {
        collider.enabled = true;
        goEventSummobBG.SetActive(true);

        buttonSummonGo.isEnabled = false;

        psSummon.Stop();
        psSummon.Simulate(1f, true, true);
        psSummon.Play();

        psSummon2.Stop();
        psSummon2.Simulate(1f, true, true);
        psSummon2.Play();

        Invoke("EventSummonAni2", 1f);

        //마법진 회전 가속
        scriptSpin_MagicCircleGlow.rotationsPerSecond.z = -5f;
        P3SoundPlayer.Instance.PlaySound(eP3SoundType.Summon01, null);
    }

    void EventSummonAni2()
    {
        Invoke("EventSummonAni2_2", 1f);
    }

    void EventSummonAni2_2()
    {
        WhiteFadeIn(1f, gameObject, "EventSummonAni3");
    }

    void EventSummonAni3()
    {
        psSummon.Stop();
        psSummon2.Stop();

        //회전력 원상 회복
        scriptSpin_MagicCircleGlow.rotationsPerSecond.z = -0.05f;

        // Type 1 sends the normal or repeat request and records the sale state. Type 2 sends a
        // step request and type 3 a roulette request, all with the event sn. Any other type sends
        // nothing and the curtain stays up.
        switch ((int)P3GameMgr.Instance.iCurrentEventSummonType)
        {
            case 1:
                if (bIsEventSummonNormal)
                {   //일반 소환
                    IsLastSale = IsSale;
                    P3NetworkMgr.Instance.controller.ReqEventSummon(1, _ResEventSummonInfo.event_summon_sn);
                }
                else
                {   //반복 소환
                    IsLastSale = IsRepeatSale;
                    P3NetworkMgr.Instance.controller.ReqEventSummon(2, _ResEventSummonInfo.event_summon_sn);
                }
                
                break;
            case 2://단계 소환
                P3NetworkMgr.Instance.controller.ReqEventStepSummon(_ResEventSummonInfo.event_summon_sn);
                break;

			case 3://룰렛 소환
				P3NetworkMgr.Instance.controller.ReqEventSummonForRoulette(_ResEventSummonInfo.event_summon_sn);
				break;
        }
		// Turned off as soon as the request has been sent, while the curtain and event background
		// stay until the reply.
		collider.enabled = false;
    }

    /// <summary>
    /// Shows the curtain and tweens its sprite from clear to opaque white over fTime with ease-in,
    /// then calls targetFunc on targetObject by name.
    /// </summary>
    private void WhiteFadeIn(float fTime, GameObject targetObject, string targetFunc)
    {
        if (goPanelWhiteCurtain.activeSelf == false)
        {
            goPanelWhiteCurtain.SetActive(true);
        }

        TweenColor aniFade;

        aniFade = TweenColor.Begin(spriteWhiteCurtain.gameObject, fTime, new Color(1f, 1f, 1f, 1f));
        aniFade.from = new Color(1f, 1f, 1f, 0f);
        aniFade.method = UITweener.Method.EaseIn;
        aniFade.eventReceiver = targetObject;
        aniFade.callWhenFinished = targetFunc;
    }

    /// <summary>
    /// The reverse of WhiteFadeIn: opaque to clear with ease-out. The curtain object stays active
    /// afterwards.
    /// </summary>
    private void WhiteFadeOut(float fTime, GameObject targetObject, string targetFunc)
    {
        if (goPanelWhiteCurtain.activeSelf == false)
        {
            goPanelWhiteCurtain.SetActive(true);
        }

        TweenColor aniFade;

        aniFade = TweenColor.Begin(spriteWhiteCurtain.gameObject, fTime, new Color(1f, 1f, 1f, 0f)); 
        aniFade.from = new Color(1f, 1f, 1f, 1f);
        aniFade.method = UITweener.Method.EaseOut;
        aniFade.eventReceiver = targetObject;
        aniFade.callWhenFinished = targetFunc;
    }

    /// <summary>
    /// Undoes the visual setup of a summon after a failed reply: hides the curtain and event
    /// background, redraws the buttons, which enables the summon button again when something is
    /// selected, and releases input so the player can retry.
    /// </summary>
    private void RestoreAfterSummonFail()
    {
        goPanelWhiteCurtain.SetActive(false);
        goEventSummobBG.SetActive(false);
        UpdateElementButtons();
        PanelBorderMgr.Instance.BlockInput(false);
    }

    /// <summary>
    /// Tutorial summons are forced free (element for HeroSummon, jewel for HeroSummon2) and always
    /// take the local path. With a server, one request carries the element, its free flag and the
    /// count, and the result comes back to RecvEvent. Without one, the loop charges or starts the
    /// free cooldown for each summon, summons locally, and then shows the first hero.
    /// </summary>
    private void ProcSummon()
    {
        bool bForTutorial = false;
        if(PanelTutorialMgr.isRunning
           && PanelTutorialMgr.currTutorialType == eTutorialType.HeroSummon)
        {
            bForTutorial = true;
            _isFreeSummonByElement = true;
        }
        else if(PanelTutorialMgr.isRunning
           && PanelTutorialMgr.currTutorialType == eTutorialType.HeroSummon2)
        {
            bForTutorial = true;
            _isFreeSummonByJewel = true;
        }

        if (P3GlobalDatas.bUseServer
            && bForTutorial == false)
        {
            // Jewel summons pass the jewel free flag and element summons pass the element free
            // flag.
            if(_currSelectedElement == eElement._None)
                _networkMgr.controller.ReqElementSummon((int)_currSelectedElement, _isFreeSummonByJewel, _iLeftRepeatSummonCount);
            else
                _networkMgr.controller.ReqElementSummon((int)_currSelectedElement, _isFreeSummonByElement, _iLeftRepeatSummonCount);
            return;
        }

        while (_iLeftRepeatSummonCount > 0)
        {
            eElement currElement = _currSelectedElement;

            if (currElement == eElement._None)
            {
                // A free summon starts the cooldown from server time instead of charging; a paid
                // one deducts the cost of one summon on every pass.
                if (_isFreeSummonByJewel)
                {
                    //무료보석 소환다음 일정 시간
                    P3GameMgr.Instance.dtNextFreeSummonByJewel = Util.GetDateTimeNowByServer().AddSeconds((int)P3Constant.FREE_SUMMON_REMAIN_TIME_FOR_JEWEL);
                }
                else
                {
                    P3GameMgr.Instance.iJewel -= P3Constant.DEFAULT_JEWEL_COUNT_FOR_SUMMON;
                    P3GlobalDatas.UpdateJewel();
                }
            }
            else if (_isFreeSummonByElement)
            {
                P3GameMgr.Instance.dtNextFreeSummonByElement = Util.GetDateTimeNowByServer().AddSeconds((int)P3Constant.FREE_SUMMON_REMAIN_TIME_FOR_ELEMENT);	//무료원소 소환다음 일정 시간
            }
            else
            {
                // Element costs come out of the element's own count, indexed by eElement value.
                P3GameMgr.Instance.aElements[(int)currElement] -= P3Constant.DEFAULT_ELEMENT_COUNT_FOR_SUMMON;
            }

            P3Character newCharacter = P3GameMgr.Instance.SummonNewHeroByElement(currElement);
            _listSummonedCharacter.Add(newCharacter);

            _iLeftRepeatSummonCount--;
        }

        // The display always starts at the first hero of the list.
        _iSummonedCharacterIndex = 0;

        SummonComplete(_listSummonedCharacter[_iSummonedCharacterIndex]);
    }

    /// <summary>
    /// Shows one hero. It returns the previous model, registers the hero with the room panel unless
    /// room display is limited, makes it the current character, switches to phase 3, and updates
    /// quest progress and counters. The first hero is revealed by a 3 s white fade-out; later ones
    /// slide in from x = 1500 over 0.3 s. Both end in SummonAniFinish.
    /// </summary>
    private void SummonComplete(P3Character newCharacter)
    {
        if (goHero != null && _summonedCharacter != null)
        {   //이전 영웅 UI객체 Mgr에 보관
            AniObjectToMgr();
        }

        if (newCharacter != null)
        {
            if (P3GlobalDatas.bShowPartyMemberOnlyInRoom)
            {
                // 룸에서 파티원 표시하지 않음
            }
            else if (P3GlobalDatas.scriptPanelRoomMgr != null)
            {
                // Adds the hero to the room, then returns its room model to the manager straight
                // away so UpdatePhase3 can take it for this panel.
                P3GlobalDatas.scriptPanelRoomMgr.AddNewRoomCharacter(newCharacter, false);
                RoomCharacterMgr roomCharacterMgr = P3GlobalDatas.scriptPanelRoomMgr.GetRoomCharacterMgr(newCharacter.iSN); // sn값으로 UI객체 가져옴
                roomCharacterMgr.AniObjectToMgr(); 
            }

            _summonedCharacter = newCharacter;
            P3GlobalDatas.currSelectedCharacter = _summonedCharacter;
        }

        UpdatePhase(eSummonPhase.Phase3);

        // Quest progress is reported with the element index and the hero grade.
        P3GlobalEventMgr.Instance.TryUpdateQuestProgress(eQuestReqType.HeroSummon, ((int)_currSelectedElement), (int)_summonedCharacter.tiCharacter.grade);

        // 현재 보석/원소정수 외형에 표시된 갯수를 업데이트 합니다.
        P3GlobalDatas.UpdateSummonableCount();

        // Only the first hero gets the grade voice and the white reveal.
        if (_iSummonedCharacterIndex == 0)
        {   // 영웅 등급별 소환 완료 음성
            P3SoundPlayer.PlaySummonFinishSoundByHeroGrade((int)newCharacter.tiCharacter.grade);   
            WhiteFadeOut(3f, gameObject, "SummonAniFinish");
        }
        else
        {
            TweenPosition aniTemp;
            aniTemp = TweenPosition.Begin(goHeroPosition, 0.3f, _vecBackupHeroPositionLocalPosition);
            aniTemp.from = new Vector3(1500f, _vecBackupHeroPositionLocalPosition.y, _vecBackupHeroPositionLocalPosition.z);
            aniTemp.eventReceiver = gameObject;
            aniTemp.callWhenFinished = "SummonAniFinish";
        }

        if (P3GlobalDatas.scriptUIPartyMgr != null)
        {
            P3GlobalDatas.scriptUIPartyMgr.UpdatePartyInfo(0);
        }

        // Hides Next early when this is the last hero, before the tween ends.
        if(IsComplete_ShowNextSummonedHero() && goButtonHeroNext.activeSelf)
        {
            goButtonHeroNext.SetActive(false);
        }
    }

    /// <summary>
    /// Runs after each reveal. It plays the idle animation, pops in the info for the first hero,
    /// and shows Confirm and close on the last hero or Next otherwise. Input blocked since the
    /// summon began is released here. On the last hero it also enables the summon button and
    /// advances a running summon tutorial.
    /// </summary>
    private void SummonAniFinish()
    {
        StartCoroutine(HeroHappyAni());

        if (_iSummonedCharacterIndex == 0)
        {
            iTween.ScaleTo(goHeroInfoRoot,
                           iTween.Hash("scale", Vector3.one,
                                       "time", 0.25f,
                                       "ignoretimescale", true,
                                       "easetype", iTween.EaseType.easeOutBack));
        }

        if (IsComplete_ShowNextSummonedHero())
        {
            if (!goButtonHeroConfirm.activeSelf)
                goButtonHeroConfirm.SetActive(true);

            if(goButtonHeroNext.activeSelf)
                goButtonHeroNext.SetActive(false);

            if (!goButtonClose.activeSelf)
                goButtonClose.SetActive(true);

            buttonSummonGo.isEnabled = true;

            if (PanelTutorialMgr.isRunning)
            {   // 튜토리얼 진행 체크에 따른 다음 단계 진행 호출
                if(PanelTutorialMgr.currTutorialType == eTutorialType.HeroSummon)
                {
                    PanelTutorialMgr.Instance.CallTutorialContinue();
                }
                else if(PanelTutorialMgr.currTutorialType == eTutorialType.HeroSummon2)
                {
                    PanelTutorialMgr.Instance.CallTutorialContinue();
                }
                else if(PanelTutorialMgr.currTutorialBoolType == eTutorialBoolType.HeroSummonJewel)
                {
                    // These two tutorial steps also record their completion flag before
                    // continuing.
                    P3TutorialMgr.SetTutorialBoolFlag(eTutorialBoolType.HeroSummonJewel, true);
                    PanelTutorialMgr.Instance.CallTutorialContinue();
                }
                else if(PanelTutorialMgr.currTutorialBoolType == eTutorialBoolType.HeroSummonFree)
                {
                    P3TutorialMgr.SetTutorialBoolFlag(eTutorialBoolType.HeroSummonFree, true);
                    PanelTutorialMgr.Instance.CallTutorialContinue();
                }
            }
        }
        else
        {
            if (goButtonHeroConfirm.activeSelf)
                goButtonHeroConfirm.SetActive(false);

            if (!goButtonHeroNext.activeSelf)
                goButtonHeroNext.SetActive(true);

            if (goButtonClose.activeSelf)
                goButtonClose.SetActive(false);

            buttonSummonGo.isEnabled = false;
        }

        PanelBorderMgr.Instance.BlockInput(false);

        // Reported for the last shown hero, which is checked after every reveal.
        P3GlobalEventMgr.Instance.CheckNewHero(_summonedCharacter.iJobIndex, null, null);

        P3GlobalDatas.UpdateNewCharacterCount();
    }

    /// <summary>
    /// Tween callback from OnClicked_HeroNext. It advances the index and shows the next hero, and
    /// relies on Next being shown only while another hero remains.
    /// </summary>
    private void SummonHeroNextStep1()
    {
        if (goHero != null && _summonedCharacter != null)
        {   //이전 영웅 UI객체 Mgr에 보관
            AniObjectToMgr();
        }

        _iSummonedCharacterIndex++;

        SummonComplete(_listSummonedCharacter[_iSummonedCharacterIndex]);
    }

    /// <summary>
    /// Blocks input and slides the current hero to x = -1500 over 0.3 s; SummonHeroNextStep1 then
    /// brings the next hero in from the right.
    /// </summary>
    private void OnClicked_HeroNext()
    {
        PanelBorderMgr.Instance.BlockInput(true);
        TweenPosition tweenTemp;

        tweenTemp = TweenPosition.Begin(goHeroPosition, 0.3f, new Vector3(-1500f, _vecBackupHeroPositionLocalPosition.y, _vecBackupHeroPositionLocalPosition.z));
        tweenTemp.eventReceiver = gameObject;
        tweenTemp.callWhenFinished = "SummonHeroNextStep1";
    }

    /// <summary>
    /// Shrinks the info panel from full size to zero over 0.25 s, ignoring time scale, before
    /// finishing.
    /// </summary>
    private void OnClicked_HeroConfirm()
    {
        goHeroInfoRoot.transform.localScale = Vector3.one;

        iTween.ScaleTo(goHeroInfoRoot,
                       iTween.Hash("scale", Vector3.zero,
                                   "time", 0.25f,
                                   "ignoretimescale", true,
                                   "easetype", iTween.EaseType.easeInBack,
                                   "oncomplete", "OnClicked_HeroConfirmComplete",
                                   "oncompletetarget", gameObject));
    }

    /// <summary>
    /// After the info shrinks it returns the model, goes to phase 2, warns if heroes went to the
    /// post box, hides the event background, and shows any event items before CloseSummonItem.
    /// </summary>
    private void OnClicked_HeroConfirmComplete()
    {
        AniObjectToMgr();

        UpdatePhase(eSummonPhase.Phase2);
        if (_isSentPostBox)
        {
            P3GlobalEventMgr.Instance.ShowNetworkErrorMessage(Util.NSL("영웅 슬롯 부족", string.Empty), Util.NSL("영웅 슬롯이 부족하여 우편함으로 일부 영웅이 전송되었습니다.", string.Empty), false);
        }

        goEventSummobBG.SetActive(false);

        if (recvItems != null)
        {
            systemMessagePanelMgr.InitForRecvEventSummonItem(recvItems, gameObject, "CloseSummonItem");
        }
        else
        {
            CloseSummonItem();
        }
    }

    /// <summary>
    /// Returns the model before the detail view opens, which can then take it for the same
    /// character.
    /// </summary>
    private void OnClicked_HeroDetail()
    {
        AniObjectToMgr();

        P3GlobalDatas.currSelectedCharacter = _summonedCharacter;

        if (P3GlobalDatas.scriptMainSceneMgr != null)
        {
            P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_SubMenuButton_HeroDetail", SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// True once the shown index is the last one, and also when the list is empty. For example with
    /// 10 heroes, index 9 gives true and index 8 gives false.
    /// </summary>
    private bool IsComplete_ShowNextSummonedHero()
    {
        if (_iSummonedCharacterIndex + 1 < _listSummonedCharacter.Count)
            return false;

        return true;
    }

    /// <summary>
    /// Swaps the tab sprites, shows the normal root and records the normal tab in P3GameMgr.
    /// </summary>
    public void OnClicked_NormalSummonTab()
    {
        goEventTab.GetComponent<UIButton>().normalSprite = "BG_TabSelect00";
        goNormalTab.GetComponent<UIButton>().normalSprite = "BG_TabSelect01";
        if (goRootEvent.activeSelf)
        {
            goRootEvent.SetActive(false);
        }
        if (goRootNormal.activeSelf == false)
        {
            goRootNormal.SetActive(true);
        }

        P3GameMgr.Instance.bSummonTabNormal = true;
    }
    
    /// <summary>
    /// Type 1 events are drawn by CoEventProcess, types 2 and 3 by CoStepUpEventProcess. Nothing is
    /// drawn if event info has not arrived yet, though the tab choice is still recorded.
    /// </summary>
    public void OnClicked_EventSummonTab()
    {
        P3GameMgr.Instance.bSummonTabNormal = false;
        
        if (_ResEventSummonInfo != null)
        {
            switch (_ResEventSummonInfo.type)
            {
                case dralelor.eEventSummonType.SUMMON_TYPE_1:
                    StartCoroutine("CoEventProcess");
                    break;
                case dralelor.eEventSummonType.SUMMON_TYPE_2:
                case dralelor.eEventSummonType.SUMMON_TYPE_3:
                    StartCoroutine("CoStepUpEventProcess");
                    break;
            }
        }
    }

    /// <summary>
    /// Returns a negative, zero or positive value when step1 is below, equal to or above step2.
    /// </summary>
    public int Compare(int step1, int step2)
    {
        return step1 - step2;
    }

    
    /// <summary>
    /// Stores the event info, writes the reset time and records the type in P3GameMgr. Type 2 sorts
    /// the steps, wraps the current step and caches that step's cost and hero count. Type 3 stores
    /// the current roulette sn as the step and the first button's cost. The tab shows only if the
    /// type has a root and server time lies between start and end.
    /// </summary>
    public void SetEventSummonData(dralelor.ResEventSummonInfo res)
    {
        _ResEventSummonInfo = res;
        // Hours and minutes are padded to two digits, so 5 and 0 read 05:00.
        labelResetTime[((int)res.type)].text = string.Format(Util.NSL("초기화: 매일 {0:D02}:{1:D02}",string.Empty),_ResEventSummonInfo.initialize_hour, _ResEventSummonInfo.initialize_minute);

        P3GameMgr.Instance.iCurrentEventSummonType = (int)res.type;
        if (res.type == dralelor.eEventSummonType.SUMMON_TYPE_2)
        {
            // Sorts by step ascending with null entries first, so list indices follow step order.
            _ResEventSummonInfo.only_step_up_info.info_list.Sort(delegate(dralelor.EventSummonStepUpInfo x, dralelor.EventSummonStepUpInfo y) {
                if (x == null && y == null) return 0;
                else if (x == null) return -1;
                else if (y == null) return 1;
                else
                    return x.step - y.step;
            });

            // For example with 5 steps and current_step 5 the step wraps to 0, so the first step's
            // cost and hero count are cached.
            if (res.only_step_up_info.current_step == res.only_step_up_info.info_list.Count)
                P3GameMgr.Instance.iCurrentEventSummonStep = 0;
            else
            P3GameMgr.Instance.iCurrentEventSummonStep = res.only_step_up_info.current_step;

            P3GameMgr.Instance.iCurrentEventSummonNeedJewel = res.only_step_up_info.info_list[(int)P3GameMgr.Instance.iCurrentEventSummonStep].need_jewel;
            P3GameMgr.Instance.iCurrentEventSummonHeroCount = res.only_step_up_info.info_list[(int)P3GameMgr.Instance.iCurrentEventSummonStep].hero_count; 
        }
        else if (res.type == dralelor.eEventSummonType.SUMMON_TYPE_3)
		{
            P3GameMgr.Instance.iCurrentEventSummonStep = res.only_roulette_info.current_roulette_sn;
            P3GameMgr.Instance.iCurrentEventSummonNeedJewel = res.button_list[0].spend_jewel;

			// Base entries are left out of the titles given to the result panel.
			for (int i = 0; i < res.only_roulette_info.roulette_list.Count; i++)
			{
				if(!res.only_roulette_info.roulette_list[i].is_base)
				_listRoullet.Add(res.only_roulette_info.roulette_list[i].title);
			}
		}

        // A type without a root object stops here, leaving the event times and tab visibility
        // unchanged.
        if (goRootEvents.Length > (int)res.type && goRootEvents[(int)res.type] != null)
            goRootEvent = goRootEvents[(int)res.type];
        else
            return;

        // start_time and end_time are DateTime ticks.
        Event_start_time = new DateTime(res.start_time);
        Event_end_time = new DateTime(res.end_time);

        if (Util.GetDateTimeNowByServer() >= Event_start_time && Util.GetDateTimeNowByServer() <= Event_end_time)
        {
            goEventTab.SetActive(true);
        }
        else
        {
            goEventTab.SetActive(false);
        }
    }

    /// <summary>
    /// Finds the button with the given seq (1 normal, 2 repeat) and sale flag. It returns null when
    /// none matches, which the draw coroutines treat as no button.
    /// </summary>
    public dralelor.EventSummonButtonInfo GetSummonBtnInfo(int btnIndex, bool isSale)
    {	//버튼정보가져오기
        for (int i = 0; i < _ResEventSummonInfo.button_list.Count; i++)
        {
            if (_ResEventSummonInfo.button_list[i].seq == btnIndex && _ResEventSummonInfo.button_list[i].is_sale == isSale)
            {
                return _ResEventSummonInfo.button_list[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Type 1 looks up the cost of the matching button. Types 2 and 3 use the cost cached by
    /// SetEventSummonData. Any other type, or no matching type 1 button, costs 0, which passes the
    /// jewel check.
    /// </summary>
    public int GetSummonJewel(int btnIndex, bool isSale)
    {	//소환에 필요한 보석 수 가져오기
        switch ((int)P3GameMgr.Instance.iCurrentEventSummonType)
        {
            case 1:
                for (int i = 0; i < _ResEventSummonInfo.button_list.Count; i++)
                {
                    if (_ResEventSummonInfo.button_list[i].seq == btnIndex && _ResEventSummonInfo.button_list[i].is_sale == isSale)
                    {
                        return _ResEventSummonInfo.button_list[i].spend_jewel;
                    }
                }
                break;
            case 2:
                return P3GameMgr.Instance.iCurrentEventSummonNeedJewel;
				
            case 3:
				return P3GameMgr.Instance.iCurrentEventSummonNeedJewel;
        }
        
        return 0;
    }

    /// <summary>
    /// True while discounted normal summons remain today.
    /// </summary>
    private bool IsSale
    {   
        get
        {   
            if (SaleCount > 0)
            { 
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// True while discounted repeat summons remain today.
    /// </summary>
    private bool IsRepeatSale
    {
        get
        {
            if (RepeatSaleCount > 0)
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// After a type 1 event summon it rewrites the reset label and, one frame later, reloads both
    /// button images, since a sale count may have run out and changed which button entry applies.
    /// An image downloads only when its file name differs from the current texture name; on failure
    /// the old texture stays and the error is logged.
    /// </summary>
    IEnumerator CoEventProcessAfterSummon()
    {
        int type = (int)_ResEventSummonInfo.type;
        labelResetTime[type].text = string.Format(Util.NSL("초기화: 매일 {0:D02}:{1:D02}",string.Empty), _ResEventSummonInfo.initialize_hour, _ResEventSummonInfo.initialize_minute);
        yield return new WaitForEndOfFrame();

        dralelor.EventSummonButtonInfo ButtonInfo = GetSummonBtnInfo(1, IsSale);
        dralelor.EventSummonButtonInfo ButtonInfoRepeat = GetSummonBtnInfo(2, IsRepeatSale);

        WWW wwwTexture = null;

        string strImageName = string.Empty;
        if (ButtonInfo != null)
        {
            strImageName = Util.GetFileNameFromWebPath(ButtonInfo.image);
            if (textureSummonBtn1[type] != null && textureSummonBtn1[type].mainTexture.name != strImageName && strImageName.Length > 0)
            {
                wwwTexture = new WWW(ButtonInfo.image);
                yield return wwwTexture;
                if (!string.IsNullOrEmpty(wwwTexture.error))
                {
                    Debug.Log(wwwTexture.error);
                }
                else
                {
                    textureSummonBtn1[type].mainTexture = wwwTexture.texture;
                    // The texture takes the file name so later checks can skip downloading the
                    // same image.
                    textureSummonBtn1[type].mainTexture.name = strImageName;
                }
            }
        }
        else if (textureSummonBtn1[type] != null)
        {
            textureSummonBtn1[type].gameObject.SetActive(true);
        }

        if (ButtonInfoRepeat != null)
        {
            strImageName = Util.GetFileNameFromWebPath(ButtonInfoRepeat.image);
            if (textureSummonBtn2[type] != null && textureSummonBtn2[type].mainTexture.name != strImageName && strImageName.Length > 0)
            {
                wwwTexture = new WWW(ButtonInfoRepeat.image);
                yield return wwwTexture;
                if (!string.IsNullOrEmpty(wwwTexture.error))
                {
                    Debug.Log(wwwTexture.error);
                }
                else
                {
                    textureSummonBtn2[type].mainTexture = wwwTexture.texture;
                    textureSummonBtn2[type].mainTexture.name = strImageName;
                }
            }
        }
        else if (textureSummonBtn2[type] != null)
        {
            textureSummonBtn2[type].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Runs after the result items close, or directly from confirm. For a roulette event with the
    /// event root active, it opens the roulette result panel with the titles, the selected index
    /// and the message, then refreshes the event images at once through CloseSummonNext.
    /// </summary>
    public void CloseSummonItem()
    {
		if (goRootEvent.activeSelf && P3GameMgr.Instance.iCurrentEventSummonType == 3)
        {
			systemMessagePanelMgr.InitForNextSummon(_listRoullet.ToArray(), roullet_message, selected_roullet_index, null, "CloseSummonNext");
            CloseSummonNext();
        }
    }

    public void CloseSummonNext()
    {
        if (goRootEvent.activeSelf && P3GameMgr.Instance.iCurrentEventSummonType == 3)
        {
			StartCoroutine("UpdateStep_SummonStepUp");
        }
    }

    /// <summary>
    /// Refreshes the event images for the current step. Type 2 uses the current step, wrapped to 0
    /// at the end, for the bottom and button images and places the button. Type 3 finds the
    /// roulette entry whose sn equals the stored step and loads its image and the first button's
    /// image. Each download is skipped when the name already matches.
    /// </summary>
    IEnumerator UpdateStep_SummonStepUp()
    {
        int step = (int)P3GameMgr.Instance.iCurrentEventSummonStep;
		// For type 3 the stored step is a roulette sn, not a list index.
		long current_sn=(long)P3GameMgr.Instance.iCurrentEventSummonStep;
        WWW wwwTexture = null;
        int type = (int)_ResEventSummonInfo.type;
        labelResetTime[type].text = string.Format(Util.NSL("초기화: 매일 {0:D02}:{1:D02}", string.Empty), _ResEventSummonInfo.initialize_hour, _ResEventSummonInfo.initialize_minute);
        switch (type)
        {
            case 2:
                // For example with 5 steps and a stored step of 5 the images of step 0 are shown.
                if (_ResEventSummonInfo.only_step_up_info.info_list.Count == step)
                    step = 0;

                if (_ResEventSummonInfo.only_step_up_info != null && _ResEventSummonInfo.only_step_up_info.info_list.Count >= step && _ResEventSummonInfo.only_step_up_info.info_list[(int)step] != null)
                {
                    string strImageName = Util.GetFileNameFromWebPath(_ResEventSummonInfo.only_step_up_info.info_list[(int)step].step_image);
                    if (textureBottom[type] != null && textureBottom[type].mainTexture.name != strImageName && strImageName.Length > 0)
                    {
                        wwwTexture = new WWW(_ResEventSummonInfo.only_step_up_info.info_list[(int)step].step_image);
                        yield return wwwTexture;
                        if (!string.IsNullOrEmpty(wwwTexture.error))
                        {
                            Debug.Log(wwwTexture.error);
                        }
                        else
                        {
                            textureBottom[type].mainTexture = wwwTexture.texture;
                            textureBottom[type].mainTexture.name = strImageName;
                        }
                    }

                    strImageName = Util.GetFileNameFromWebPath(_ResEventSummonInfo.only_step_up_info.info_list[(int)step].button_image);
                    if (textureSummonBtn1[type].mainTexture.name != strImageName && strImageName.Length > 0)
                    {
                        wwwTexture = new WWW(_ResEventSummonInfo.only_step_up_info.info_list[(int)step].button_image);
                        yield return wwwTexture;
                        if (!string.IsNullOrEmpty(wwwTexture.error))
                        {
                            Debug.Log(wwwTexture.error);
                        }
                        else
                        {
                            textureSummonBtn1[type].gameObject.SetActive(true);
                            // Hides the button texture of the other event type so only this type's
                            // button is visible; the button is moved to y = -430.
                            textureSummonBtn1[3].gameObject.SetActive(false);
                            textureSummonBtn1[type].mainTexture = wwwTexture.texture;
                            textureSummonBtn1[type].mainTexture.name = strImageName;
                            textureSummonBtn1[type].transform.localPosition = new Vector3(0, -430, 0);
                        }
                    }
                }
                break;
            case 3:
                if (_ResEventSummonInfo.only_roulette_info != null)
                {
                    for (int i = 0; i < _ResEventSummonInfo.only_roulette_info.roulette_list.Count; i++)
                    {
                        dralelor.EventSummonRouletteInfo info = _ResEventSummonInfo.only_roulette_info.roulette_list[i];
                        // Only the entry whose sn matches is drawn, and the loop stops after it.
                        if (info != null && info.sn == current_sn)
                        {
                            string strImageName = Util.GetFileNameFromWebPath(_ResEventSummonInfo.only_roulette_info.roulette_list[i].image);
                            if (textureBottom[type] != null && textureBottom[type].mainTexture.name != strImageName && strImageName.Length > 0)
                            {
                                wwwTexture = new WWW(_ResEventSummonInfo.only_roulette_info.roulette_list[i].image);
                                yield return wwwTexture;
                                if (!string.IsNullOrEmpty(wwwTexture.error))
                                {
                                    Debug.Log(wwwTexture.error);
                                }
                                else
                                {
                                    textureBottom[type].mainTexture = wwwTexture.texture;
                                    textureBottom[type].mainTexture.name = strImageName;
                                }
                            }

                            strImageName = Util.GetFileNameFromWebPath(_ResEventSummonInfo.button_list[0].image);
                            if (textureSummonBtn1[type].mainTexture.name != strImageName && strImageName.Length > 0)
                            {
                                wwwTexture = new WWW(_ResEventSummonInfo.button_list[0].image);
                                yield return wwwTexture;
                                if (!string.IsNullOrEmpty(wwwTexture.error))
                                {
                                    Debug.Log(wwwTexture.error);
                                }
                                else
                                {
                                    textureSummonBtn1[type].gameObject.SetActive(true);
                                    textureSummonBtn1[2].gameObject.SetActive(false);
                                    textureSummonBtn1[type].mainTexture = wwwTexture.texture;
                                    textureSummonBtn1[type].mainTexture.name = strImageName;
                                }
                            }
                            break;
                        }
                    }
                }
                break;
        }
        yield return 0;
    }

    /// <summary>
    /// Draws a type 1 event. It selects the event tab sprite, waits two frames, writes the date
    /// range, downloads the top and bottom ads and switches roots. Then it computes the remaining
    /// sale counts and loads the normal and repeat button images for the current sale state. A
    /// missing button entry hides its texture.
    /// </summary>
    IEnumerator CoEventProcess()
    {
        int type = (int)_ResEventSummonInfo.type;
        goNormalTab.GetComponent<UIButton>().normalSprite = "BG_TabSelect00";
        goEventTab.GetComponent<UIButton>().normalSprite = "BG_TabSelect01";
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        
        string strStart = Event_start_time.ToString("yyyy/MM/dd");
        string strEnd = Event_end_time.ToString("yyyy/MM/dd");
        lableEventTime[type].text = string.Format("{0} ～ {1}", strStart, strEnd);
        

        string strImageName = Util.GetFileNameFromWebPath(_ResEventSummonInfo.pic_ad1);
        WWW wwwTexture = null;
        if (textureTop[type].mainTexture.name != strImageName && strImageName.Length > 0)
        {
            wwwTexture = new WWW(_ResEventSummonInfo.pic_ad1);
            yield return wwwTexture;
            if (!string.IsNullOrEmpty(wwwTexture.error))
            {
                Debug.Log(wwwTexture.error);
            }
            else
            {
                textureTop[type].mainTexture = wwwTexture.texture;
                textureTop[type].mainTexture.name = strImageName;
            }
        } 
        strImageName = Util.GetFileNameFromWebPath(_ResEventSummonInfo.pic_ad2);
        if (textureBottom[type].mainTexture.name != strImageName && strImageName.Length > 0)
        {
            wwwTexture = new WWW(_ResEventSummonInfo.pic_ad2);
            yield return wwwTexture;
            if (!string.IsNullOrEmpty(wwwTexture.error))
            {
                Debug.Log(wwwTexture.error);
            }
            else
            {
                textureBottom[type].mainTexture = wwwTexture.texture;
                textureBottom[type].mainTexture.name = strImageName;
            }
        }
        if (goRootNormal.activeSelf)
        {
            goRootNormal.SetActive(false);
        }
        if (goRootEvent.activeSelf == false)
        {
            goRootEvent.SetActive(true);
        }

        // For example a day limit of 3 with 1 already used gives SaleCount 2, so IsSale is true
        // and the sale entry of button 1 is looked up.
        SaleCount = _ResEventSummonInfo.button1_sale_day_limit - _ResEventSummonInfo.button1_count;
        RepeatSaleCount = _ResEventSummonInfo.button2_sale_day_limit - _ResEventSummonInfo.button2_count;
        dralelor.EventSummonButtonInfo ButtonInfo = GetSummonBtnInfo(1, IsSale);
        dralelor.EventSummonButtonInfo ButtonInfoRepeat = GetSummonBtnInfo(2, IsRepeatSale);
        if (ButtonInfo != null)
        {
            strImageName = Util.GetFileNameFromWebPath(ButtonInfo.image);
            if (textureSummonBtn1[type].mainTexture.name != strImageName && strImageName.Length > 0)
            {
                wwwTexture = new WWW(ButtonInfo.image);
                yield return wwwTexture;
                if (!string.IsNullOrEmpty(wwwTexture.error))
                {
                    Debug.Log(wwwTexture.error);
                }
                else
                {
                    textureSummonBtn1[type].mainTexture = wwwTexture.texture;
                    textureSummonBtn1[type].mainTexture.name = strImageName;
                }
            }
        }
        else
        {
            textureSummonBtn1[type].gameObject.SetActive(false);
        }

        if (ButtonInfoRepeat != null)
        {
            strImageName = Util.GetFileNameFromWebPath(ButtonInfoRepeat.image);
            if (textureSummonBtn2[type] != null && textureSummonBtn2[type].mainTexture.name != strImageName && strImageName.Length > 0)
            {
                wwwTexture = new WWW(ButtonInfoRepeat.image);
                yield return wwwTexture;
                if (!string.IsNullOrEmpty(wwwTexture.error))
                {
                    Debug.Log(wwwTexture.error);
                }
                else
                {
                    textureSummonBtn2[type].mainTexture = wwwTexture.texture;
                    textureSummonBtn2[type].mainTexture.name = strImageName;
                }
            }
        }
        else if (textureSummonBtn2[type] != null)
        {
            textureSummonBtn2[type].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Draws types 2 and 3. Type 2 gets a fixed layout with the middle texture hidden; type 3 keeps
    /// the scene layout. Both load the top ad, and type 3 also the middle ad; then the roots are
    /// switched and UpdateStep_SummonStepUp loads the step images.
    /// </summary>
    IEnumerator CoStepUpEventProcess()
    {
        int type = (int)_ResEventSummonInfo.type;
        long step = 0;
        switch (type)
        {
            case 2:
                step = _ResEventSummonInfo.only_step_up_info.current_step;
                textureTop[type].height = 520;
                textureTop[type].transform.localPosition = new Vector3(0f, 150f, 0f);
                textureMiddle[type].height = 0;
                textureMiddle[type].enabled = false;
                textureBottom[type].height = 400;
                textureBottom[type].transform.localPosition = new Vector3(0f, -310f, 0f);
                break;
            case 3:
                step = _ResEventSummonInfo.only_roulette_info.current_roulette_sn;
                break;
        }
        goNormalTab.GetComponent<UIButton>().normalSprite = "BG_TabSelect00";
        goEventTab.GetComponent<UIButton>().normalSprite = "BG_TabSelect01";
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();

        string strStart = Event_start_time.ToString("yyyy/MM/dd");
        string strEnd = Event_end_time.ToString("yyyy/MM/dd");
        lableEventTime[type].text = string.Format("{0} ～ {1}",strStart,strEnd);
        

        string strImageName = Util.GetFileNameFromWebPath(_ResEventSummonInfo.pic_ad1);
        WWW wwwTexture = null;
        if (textureTop[type] != null && textureTop[type].mainTexture.name != strImageName && strImageName.Length > 0)
        {
            wwwTexture = new WWW(_ResEventSummonInfo.pic_ad1);
            yield return wwwTexture;
            if (!string.IsNullOrEmpty(wwwTexture.error))
            {
                Debug.Log(wwwTexture.error);
            }
            else
            {
                textureTop[type].mainTexture = wwwTexture.texture;
                textureTop[type].mainTexture.name = strImageName;
            }
        } 
        // Type 2 has no middle texture, so its second ad is not loaded.
        if (type != 2)
        {
            strImageName = Util.GetFileNameFromWebPath(_ResEventSummonInfo.pic_ad2);
            if (textureMiddle[type] != null && textureMiddle[type].mainTexture.name != strImageName && strImageName.Length > 0)
            {
                wwwTexture = new WWW(_ResEventSummonInfo.pic_ad2);
                yield return wwwTexture;
                if (!string.IsNullOrEmpty(wwwTexture.error))
                {
                    Debug.Log(wwwTexture.error);
                }
                else
                {
                    textureMiddle[type].mainTexture = wwwTexture.texture;
                    textureMiddle[type].mainTexture.name = strImageName;
                }
            }
        }
        if (goRootNormal.activeSelf)
        {
            goRootNormal.SetActive(false);
        }
        if (goRootEvent.activeSelf == false)
        {
            goRootEvent.SetActive(true);
        }
        StartCoroutine("UpdateStep_SummonStepUp");
    }

    
	/// <summary>
	/// Checks the jewel cost of button 1 at the current sale state, clears the results and starts
	/// the event chain in normal mode.
	/// </summary>
	public void OnClicked_EventSummon()
    {
        int iJewel = GetSummonJewel(1, IsSale);
        if (_SMMgr.ShowWarnningMessage_NotEnoughJewel(iJewel, true))
        {
            return;
        }
        _listSummonedCharacter.Clear();
        bIsEventSummonNormal = true;
        EventSummonAni1();
    }
    
    /// <summary>
    /// Same as OnClicked_EventSummon but uses button 2 and the repeat sale state, and selects the
    /// repeat request.
    /// </summary>
    public void OnClicked_EventRepeatSummon()
    {
        int iJewel = GetSummonJewel(2, IsRepeatSale);
        if (_SMMgr.ShowWarnningMessage_NotEnoughJewel(iJewel, true))
        {
            return;
        }
        _listSummonedCharacter.Clear();
        bIsEventSummonNormal = false;
        EventSummonAni1();
    }
    /// <summary>
    /// Returns the last roulette entry with the given sn, or null, and logs the entry that was
    /// found.
    /// </summary>
    public dralelor.EventSummonRouletteInfo GetRouletteInfo(long sn)
    {	//룰렛정보가져오기
        dralelor.EventSummonRouletteInfo Ret = null;
        dralelor.EventSummonRouletteInfo item = null;
        for (int i = 0; i < _ResEventSummonInfo.only_roulette_info.roulette_list.Count; i++)
        {
            item = _ResEventSummonInfo.only_roulette_info.roulette_list[i];
            if (item != null && item.sn == sn)
            {
                Ret = item;
            }
        }
        if (Ret != null)
        {
            string strLogMsg = string.Format("룰렛 : {0} / {1} [{2}]",Ret.title, Ret.text, Ret.sn); 
            Debug.Log(strLogMsg);
        }
        return Ret;
    }

    //Recv
    public void RecvEvent(OperationResponse response)
    {
        // Handler registered in OnEnable. It reads the protobuf payload and the command type from
        // the response parameters and handles element summons, event info and the three kinds of
        // event summon.
        MemoryStream stream = new MemoryStream((byte[])response.Parameters[(byte)(int)eP3PacketParameterCodes.PacketBytes]);

        switch ((eP3Command)response.Parameters[(byte)(int)eP3PacketParameterCodes.CommandType])
        {
            // Element or jewel summon result. On success it updates the free time or the balance,
            // registers every hero, reports analytics and shows the first hero. On failure it
            // restores the panel and shows the reason.
            case eP3Command.RES_ELEMENT_SUMMON:
                dralelor.ResElementSummon recvElementSummon = P3ProtoBufSerializer.Deserialize<dralelor.ResElementSummon>(stream);
                Debug.Log("RES_ELEMENT_SUMMON result =[" + recvElementSummon.result + "]");
                if (recvElementSummon.result == dralelor.ResElementSummon.ResultCode.SUCCESS)
                {
                    Debug.Log(string.Format("NRecv ResElementSummon. Element:{0}({1}), HeroCount:{2}",
                                            recvElementSummon.element,
                                            recvElementSummon.element_count,
                                            recvElementSummon.hero.Count));

                    int currCount = 0;
                    int diffCount = 0;
                    // Clears the post-box flag and any event items, so confirm does not show items
                    // from an earlier event summon.
                    _isSentPostBox = false;
                    if (recvItems != null)
                    {
                        recvItems.Reset();
                        recvItems = null;
                    }
                    // The first listed element decides whether this was a jewel summon
                    // (eElement._None) or an element summon.
                    eElement ElementSummon = recvElementSummon.element[0];

                    // A free summon stores the next free time from the reply's ticks and clears
                    // the cached flag. A paid one takes the new balance from the reply rather than
                    // deducting locally.
                    if (recvElementSummon.is_free)
                    {
                        if (ElementSummon == eElement._None)
                        {
                            P3GameMgr.Instance.dtNextFreeSummonByJewel = new DateTime(recvElementSummon.free_time);
                            _isFreeSummonByJewel = false;
                        }
                        else
                        {
                            P3GameMgr.Instance.dtNextFreeSummonByElement = new DateTime(recvElementSummon.free_time); 
                            _isFreeSummonByElement = false;
                        }
                    }
                    else
                    {
                        if (ElementSummon == eElement._None)
                        {
                            currCount = P3GameMgr.Instance.iJewel - recvElementSummon.current_element_count; // 소환하면서 차감되는 개수 
                            P3GameMgr.Instance.iJewel = recvElementSummon.current_element_count;
                            P3GlobalDatas.UpdateJewel();
                        }
                        else
                        {
                            diffCount = P3GameMgr.Instance.aElements[(int)ElementSummon] - recvElementSummon.current_element_count; // 소환하면서 차감되는 개수 
                            P3GameMgr.Instance.aElements[(int)ElementSummon] = recvElementSummon.current_element_count;
                        }
                    }

                    // Each hero is registered through NProc_Character and then read back from
                    // dicCharacters by sn. A failed registration stops the loop, and the list
                    // keeps the heroes added so far.
                    for (int i = 0; i < recvElementSummon.hero.Count; i++)
                    {
                        dralelor.Hero recvHero = recvElementSummon.hero[i];
                        if (P3GameMgr.Instance.NProc_Character(recvHero, true) == false)
                        {
                            Debug.Log("@@@ HeroSummon : ResElementSummon fail.");
                            break;
                        }

                        P3Character newCharacter = P3GameMgr.Instance.dicCharacters[recvHero.sn.ToString()];
                        _listSummonedCharacter.Add(newCharacter);

                        if (ElementSummon == eElement._None)
                        {
                            // Free summons report a cost of 0 with flag 1, paid ones the cost of
                            // one summon with flag 0. Jewel summons report the summon count,
                            // element summons the element.
                            if (_isFreeSummonByJewel)
                            {
                                P3FlurryAnalytics.Instance.CashSummon((int)P3GameMgr.Instance.account.userLevel,
                                                                      _iCurrentSummonableCount,
                                                                      (int)newCharacter.tiCharacter.grade,
                                                                      newCharacter.tiCharacter.NSL_name(),
                                                                      0,
                                                                      1);
                            }
                            else
                            {
                                P3FlurryAnalytics.Instance.CashSummon((int)P3GameMgr.Instance.account.userLevel,
                                                                      _iCurrentSummonableCount,
                                                                      (int)newCharacter.tiCharacter.grade,
                                                                      newCharacter.tiCharacter.NSL_name(),
                                                                      (int)P3Constant.DEFAULT_JEWEL_COUNT_FOR_SUMMON,
                                                                      0);
                            }
                        }
                        else
                        {
                            if (_isFreeSummonByElement)
                            {
                                P3FlurryAnalytics.Instance.NormalSummon((int)P3GameMgr.Instance.account.userLevel,
                                                                        (int)_currSelectedElement,
                                                                        (int)newCharacter.tiCharacter.grade,
                                                                        newCharacter.tiCharacter.NSL_name(),
                                                                        0,
                                                                        1);
                            }
                            else
                            {
                                P3FlurryAnalytics.Instance.NormalSummon((int)P3GameMgr.Instance.account.userLevel,
                                                                        (int)_currSelectedElement,
                                                                        (int)newCharacter.tiCharacter.grade,
                                                                        newCharacter.tiCharacter.NSL_name(),
                                                                        (int)P3Constant.DEFAULT_ELEMENT_COUNT_FOR_SUMMON,
                                                                        0);
                            }
                        }
                    }

                    // Heroes sent to the post box are built by NProc_CharacterForPost, appended
                    // after the direct heroes, and mark the post-box notice.
                    for (int i = 0; i < recvElementSummon.send_post_hero.Count; i++)
                    {
                        dralelor.Hero recvHero = recvElementSummon.send_post_hero[i];
                        P3Character newCharacter = P3GameMgr.Instance.NProc_CharacterForPost(recvHero, true);
                        if (newCharacter == null)
                        {
                            Debug.Log("@@@ HeroSummon : ResElementSummon fail.");
                            break;
                        }

                        _listSummonedCharacter.Add(newCharacter);
                        _isSentPostBox = true;

                        if (ElementSummon == eElement._None)
                        {
                            if (_isFreeSummonByJewel)
                            {
                                P3FlurryAnalytics.Instance.CashSummon((int)P3GameMgr.Instance.account.userLevel,
                                                                      _iCurrentSummonableCount,
                                                                      (int)newCharacter.tiCharacter.grade,
                                                                      newCharacter.tiCharacter.NSL_name(),
                                                                      0,
                                                                      1);
                            }
                            else
                            {
                                P3FlurryAnalytics.Instance.CashSummon((int)P3GameMgr.Instance.account.userLevel,
                                                                      _iCurrentSummonableCount,
                                                                      (int)newCharacter.tiCharacter.grade,
                                                                      newCharacter.tiCharacter.NSL_name(),
                                                                      (int)P3Constant.DEFAULT_JEWEL_COUNT_FOR_SUMMON,
                                                                      0);
                            }
                        }
                        else
                        {
                            if (_isFreeSummonByElement)
                            {
                                P3FlurryAnalytics.Instance.NormalSummon((int)P3GameMgr.Instance.account.userLevel,
                                                                        (int)_currSelectedElement,
                                                                        (int)newCharacter.tiCharacter.grade,
                                                                        newCharacter.tiCharacter.NSL_name(),
                                                                        0,
                                                                        1);
                            }
                            else
                            {
                                P3FlurryAnalytics.Instance.NormalSummon((int)P3GameMgr.Instance.account.userLevel,
                                                                        (int)_currSelectedElement,
                                                                        (int)newCharacter.tiCharacter.grade,
                                                                        newCharacter.tiCharacter.NSL_name(),
                                                                        (int)P3Constant.DEFAULT_ELEMENT_COUNT_FOR_SUMMON,
                                                                        0);
                            }
                        }
                    }

                    // The reply covers every requested summon, so nothing is left to count down;
                    // SummonComplete reads index 0 of the list.
                    _iLeftRepeatSummonCount = 0;
                    _iSummonedCharacterIndex = 0;

                    SummonComplete(_listSummonedCharacter[_iSummonedCharacterIndex]);
                }
                else
                {
                    // Maps the result code to a message; codes not listed leave it empty. The
                    // panel is restored before the error is shown.
                    string strErrorMessage = string.Empty;

                    switch (recvElementSummon.result)
                    {
                        case dralelor.ResElementSummon.ResultCode.FAIL_UNKNOWN://원인을 알 수 없는 이유로 실패
                            strErrorMessage = Util.NSL("알려지지 않은 문제가 발생했습니다.", string.Empty);
                            break;

                        case dralelor.ResElementSummon.ResultCode.FAIL_CASH://보석이 부족
                            strErrorMessage = Util.NSL("보석이 부족합니다.", string.Empty);
                            break;

                        case dralelor.ResElementSummon.ResultCode.FAIL_NOT_FOUND_ELEMENT://원소 결정을 찾을 수 없음
                            strErrorMessage = Util.NSL("원소 결정을 찾을 수 없습니다.", string.Empty);
                            break;

                        case dralelor.ResElementSummon.ResultCode.FAIL_LACK_ELEMENT://원소가 부족
                            strErrorMessage = Util.NSL("원소 결정이 부족합니다.", string.Empty);
                            break;

                        case dralelor.ResElementSummon.ResultCode.FAIL_NOT_FOUND_HERO: //영웅 슬롯 부족
                            strErrorMessage = Util.NSL("영웅 슬롯이 부족합니다.", string.Empty);
                            break;


                    }

                    RestoreAfterSummonFail();
                    P3GlobalEventMgr.Instance.ShowNetworkErrorMessage(Util.NSL("영웅 소환 실패", string.Empty), strErrorMessage, false);
                }
                break;

            // Event info. On success it is also stored on the event dungeon manager and applied.
            // On failure the event tab is hidden, and the reason is shown only in the editor.
            case eP3Command.RES_EVENT_SUMMON_INFO: //[211]
                dralelor.ResEventSummonInfo eventSummonInfo = P3ProtoBufSerializer.Deserialize<dralelor.ResEventSummonInfo>(stream);

                Debug.Log("RES_EVENT_SUMMON_INFO result =[" + eventSummonInfo.result + "]");
                if (eventSummonInfo.result == dralelor.ResEventSummonInfo.ResultCode.SUCCESS)
                {
                    P3GameMgr.Instance.eventDungeonMgr.eventSummonInfo = eventSummonInfo;
                    SetEventSummonData(eventSummonInfo);
                }
                else
                {
                    goEventTab.SetActive(false);
                    if (Application.isEditor)
                    {
                        string strErrorMessage = string.Empty;

                        switch (eventSummonInfo.result)
                        {
                            case dralelor.ResEventSummonInfo.ResultCode.FAIL_UNKNOWN://원인을 알 수 없는 이유로 실패
                                strErrorMessage = Util.NSL("알려지지 않은 문제가 발생했습니다.", string.Empty);
                                break;

                            case dralelor.ResEventSummonInfo.ResultCode.FAIL_TABLE://기타테이블에서 문제가 발생
                                strErrorMessage = Util.NSL("데이터 테이블에서 문제가 발생했습니다.", string.Empty);
                                break;

                            case dralelor.ResEventSummonInfo.ResultCode.FAIL_EVENT_SUMMON_INFO://현재 진행중인 이벤트가 없다.
                                strErrorMessage = Util.NSL("이벤트 소환 정보를 찾을 수 없습니다.", string.Empty);
                                break;
                        }
                        P3GlobalEventMgr.Instance.ShowNetworkErrorMessage(Util.NSL("이벤트 소환 정보 실패", string.Empty), strErrorMessage, false);
                    }
                }
                break;

			// Roulette result. It takes the balance from the reply, moves the stored step to
			// next_roulette_sn while keeping the old one for analytics, finds the matching
			// roulette index and message, builds the post items, adds the heroes and shows the
			// first one.
			case eP3Command.RES_EVENT_SUMMON_FOR_ROULETTE://[236]
				dralelor.ResEventSummonForRoulette recvEventSummonForRoulette = P3ProtoBufSerializer.Deserialize<dralelor.ResEventSummonForRoulette>(stream);

				Debug.Log("RES_EVENT_SUMMON_FOR_ROULETTE result =[" + recvEventSummonForRoulette.result + "]");
				if (recvEventSummonForRoulette.result == dralelor.ResEventSummonForRoulette.ResultCode.SUCCESS)
				{
					P3GameMgr.Instance.iJewel = recvEventSummonForRoulette.current_cash;
					P3GlobalDatas.UpdateJewel();
					long btn_sn = P3GameMgr.Instance.iCurrentEventSummonStep;
					P3GameMgr.Instance.iCurrentEventSummonStep = recvEventSummonForRoulette.next_roulette_sn;

					// If several entries share the sn, the last one wins.
					for (int i = 0; i < _ResEventSummonInfo.only_roulette_info.roulette_list.Count; i++)
					{
						dralelor.EventSummonRouletteInfo info = _ResEventSummonInfo.only_roulette_info.roulette_list[i];
						if (info.sn == P3GameMgr.Instance.iCurrentEventSummonStep)
						{
							selected_roullet_index = i;
                            roullet_message = info.text;
						}
					}

					// Items are rebuilt from every reply. More than one item sets bRecvAll, null
					// items are skipped, and items whose type maps to _None are dropped.
					if (recvItems != null)
						recvItems = null;
					if (recvEventSummonForRoulette.send_post_item.Count > 0)
					{
						recvItems = new RecvItems();
						if (recvEventSummonForRoulette.send_post_item.Count > 1)
							recvItems.bRecvAll = true;
						else
							recvItems.bRecvAll = false;
						for (int i = 0; i < recvEventSummonForRoulette.send_post_item.Count; i++)
						{
							if (recvEventSummonForRoulette.send_post_item[i] == null)
								continue;
							P3BattleBoxReward pItem = new P3BattleBoxReward();
							eBattleRewardType type = aScriptUIBattleRewardListObjMgr.BattleRewardTypeToRewardType((int)recvEventSummonForRoulette.send_post_item[i].type);
							if (type != eBattleRewardType._None)
							{
								pItem.SetInfo(0, true, type, recvEventSummonForRoulette.send_post_item[i].index, recvEventSummonForRoulette.send_post_item[i].count);
								recvItems.listBoxRewards.Add(pItem);
							}
						}
					}

					for (int i = 0; i < recvEventSummonForRoulette.heros.Count; i++)
					{
						dralelor.Hero recvHero = recvEventSummonForRoulette.heros[i];
						if (P3GameMgr.Instance.NProc_Character(recvHero, true) == false)
						{
							Debug.Log("@@@ HeroSummon : ResElementSummon fail.");
							break;
						}

						P3Character newCharacter = P3GameMgr.Instance.dicCharacters[recvHero.sn.ToString()];
						_listSummonedCharacter.Add(newCharacter);
						P3FlurryAnalytics.Instance.EventSummon((int)P3GameMgr.Instance.account.userLevel,
																btn_sn,
																(int)newCharacter.tiCharacter.grade,
																newCharacter.tiCharacter.NSL_name(),
																recvEventSummonForRoulette.spend_cash,
																0,
																3, (long)recvEventSummonForRoulette.next_roulette_sn);
					}

					for (int i = 0; i < recvEventSummonForRoulette.send_post_hero.Count; i++)
					{
						dralelor.Hero recvHero = recvEventSummonForRoulette.send_post_hero[i];
						P3Character newCharacter = P3GameMgr.Instance.NProc_CharacterForPost(recvHero, true);
						if (newCharacter == null)
						{
							Debug.Log("@@@ HeroSummon : ResElementSummon fail.");
							break;
						}

						_listSummonedCharacter.Add(newCharacter);
						_isSentPostBox = true;

						P3FlurryAnalytics.Instance.EventSummon((int)P3GameMgr.Instance.account.userLevel,
																btn_sn,
																(int)newCharacter.tiCharacter.grade,
																newCharacter.tiCharacter.NSL_name(),
																recvEventSummonForRoulette.spend_cash,
																0,
																3, (long)recvEventSummonForRoulette.next_roulette_sn);
					}

					_iLeftRepeatSummonCount = 0;
					_iSummonedCharacterIndex = 0;
					SummonComplete(_listSummonedCharacter[_iSummonedCharacterIndex]);
				}
				else
				{
					RestoreAfterSummonFail();
					P3GlobalEventMgr.Instance.ShowNetworkErrorMessage(Util.NSL("이벤트 소환 실패", string.Empty), Util.NSL("알려지지 않은 문제가 발생했습니다.", string.Empty), false);
				}
				break;

            // Step-up result, handled like the roulette reply. The new step comes from step,
            // analytics report direct plus post-box heroes as the hero count, and the step images
            // are refreshed after the first hero is shown.
            case eP3Command.RES_EVENT_SUMMON_FOR_STEP_UP://[235]
                dralelor.ResEventSummonForStepUp recvEventSummonForStepUp = P3ProtoBufSerializer.Deserialize<dralelor.ResEventSummonForStepUp>(stream);

                Debug.Log("RES_EVENT_SUMMON_FOR_STEP_UP result =[" + recvEventSummonForStepUp.result + "]");
                if (recvEventSummonForStepUp.result == dralelor.ResEventSummonForStepUp.ResultCode.SUCCESS)
                {
                    P3GameMgr.Instance.iJewel = recvEventSummonForStepUp.current_cash;
                    P3GlobalDatas.UpdateJewel();
                    long step = P3GameMgr.Instance.iCurrentEventSummonStep;
                    P3GameMgr.Instance.iCurrentEventSummonStep = recvEventSummonForStepUp.step;
                    Debug.Log(string.Format("Summon STEP {0}", recvEventSummonForStepUp.step));
                    
                    // For example 9 direct heroes and 1 post-box hero report 10.
                    int heroCount = recvEventSummonForStepUp.heros.Count + recvEventSummonForStepUp.send_post_hero.Count;

                    if (recvItems != null)
                        recvItems = null;
                    if (recvEventSummonForStepUp.send_post_item.Count > 0)
                    {
                        recvItems = new RecvItems();
                        if (recvEventSummonForStepUp.send_post_item.Count > 1)
                            recvItems.bRecvAll = true;
                        else
                            recvItems.bRecvAll = false;
                        for (int i = 0; i < recvEventSummonForStepUp.send_post_item.Count; i++)
                        {
                            if (recvEventSummonForStepUp.send_post_item[i] == null)
                                continue;
                            P3BattleBoxReward pItem = new P3BattleBoxReward();
                            eBattleRewardType type = aScriptUIBattleRewardListObjMgr.BattleRewardTypeToRewardType((int)recvEventSummonForStepUp.send_post_item[i].type);
                            if (type != eBattleRewardType._None)
                            {
                                pItem.SetInfo(0, true, type, recvEventSummonForStepUp.send_post_item[i].index, recvEventSummonForStepUp.send_post_item[i].count);
                                recvItems.listBoxRewards.Add(pItem);
                            }
                        }
                    }

                    for (int i = 0; i < recvEventSummonForStepUp.heros.Count; i++)
                    {
                        dralelor.Hero recvHero = recvEventSummonForStepUp.heros[i];
                        if (P3GameMgr.Instance.NProc_Character(recvHero, true) == false)
                        {
                            Debug.Log("@@@ HeroSummon : ResElementSummon fail.");
                            break;
                        }

                        P3Character newCharacter = P3GameMgr.Instance.dicCharacters[recvHero.sn.ToString()];
                        _listSummonedCharacter.Add(newCharacter);
                            P3FlurryAnalytics.Instance.EventSummon((int)P3GameMgr.Instance.account.userLevel,
                                                                    heroCount,
                                                                    (int)newCharacter.tiCharacter.grade,
                                                                    newCharacter.tiCharacter.NSL_name(),
                                                                    recvEventSummonForStepUp.spend_cash,
                                                                    0,
                                                                    2, step);
                    }

                    for (int i = 0; i < recvEventSummonForStepUp.send_post_hero.Count; i++)
                    {
                        dralelor.Hero recvHero = recvEventSummonForStepUp.send_post_hero[i];
                        P3Character newCharacter = P3GameMgr.Instance.NProc_CharacterForPost(recvHero, true);
                        if (newCharacter == null)
                        {
                            Debug.Log("@@@ HeroSummon : ResElementSummon fail.");
                            break;
                        }

                        _listSummonedCharacter.Add(newCharacter);
                        _isSentPostBox = true;

                        
                            P3FlurryAnalytics.Instance.EventSummon((int)P3GameMgr.Instance.account.userLevel,
                                                                    heroCount,
                                                                    (int)newCharacter.tiCharacter.grade,
                                                                    newCharacter.tiCharacter.NSL_name(),
                                                                    recvEventSummonForStepUp.spend_cash,
                                                                    0,
                                                                     2, step);
                    }

                    _iLeftRepeatSummonCount = 0;
                    _iSummonedCharacterIndex = 0;

                    SummonComplete(_listSummonedCharacter[_iSummonedCharacterIndex]);
                    StartCoroutine("UpdateStep_SummonStepUp");
                }
                else
                {
                    RestoreAfterSummonFail();
                    P3GlobalEventMgr.Instance.ShowNetworkErrorMessage(Util.NSL("이벤트 소환 실패", string.Empty), Util.NSL("알려지지 않은 문제가 발생했습니다.", string.Empty), false);
                }
                break;

            // Normal or repeat event summon result. It takes the balance, saves today's count for
            // the pressed button and recomputes its sale count. Cost and hero count for analytics
            // come from the button entry for the new sale state.
            case eP3Command.RES_EVENT_SUMMON: //[212]
                dralelor.ResEventSummon recvEventSummon = P3ProtoBufSerializer.Deserialize<dralelor.ResEventSummon>(stream);

                Debug.Log("RES_EVENT_SUMMON result =[" + recvEventSummon.result + "]");
                if (recvEventSummon.result == dralelor.ResEventSummon.ResultCode.SUCCESS)
                {
                    //current_cash : 보석갯수
                    //button_seq : 버튼구분 (1:할인버튼, 2:할인반복버튼)
                    //button_count : 오늘 눌린 횟수
                    P3GameMgr.Instance.iJewel = recvEventSummon.current_cash;
                    P3GlobalDatas.UpdateJewel();

                    int Jewelcount = 0;
                    int heroCount = 0;
                    if (recvEventSummon.button_seq == 1)
                    {
                        // For example a limit of 3 with button_count 3 gives SaleCount 0, so
                        // IsSale turns false and the regular entry of button 1 is used.
                        SaleCount = _ResEventSummonInfo.button1_sale_day_limit - recvEventSummon.button_count;
                        _ResEventSummonInfo.button1_count = recvEventSummon.button_count;
                        string strinfo = string.Empty;
                        dralelor.EventSummonButtonInfo ButtonInfo = GetSummonBtnInfo(recvEventSummon.button_seq, IsSale);
                        Jewelcount = ButtonInfo.spend_jewel;
                        heroCount = ButtonInfo.summon_hero_count;
                        if (IsSale)
                        {
                            strinfo = string.Format("{0}={1}\n{2}={3} {4}={5}", Util.NSL("남은 할인 소환", string.Empty), SaleCount, Util.NSL("보석", string.Empty), ButtonInfo.spend_jewel, Util.NSL("소환영웅수", string.Empty), ButtonInfo.summon_hero_count);
                        }
                        else
                        {
                            strinfo = string.Format("{0}={1} {2}={3}", Util.NSL("보석", string.Empty), ButtonInfo.spend_jewel, Util.NSL("소환영웅수", string.Empty), ButtonInfo.summon_hero_count);
                        }
                    }
                    else if (recvEventSummon.button_seq == 2)
                    {
                        RepeatSaleCount = _ResEventSummonInfo.button2_sale_day_limit - recvEventSummon.button_count;
                        _ResEventSummonInfo.button2_count = recvEventSummon.button_count;
                        string strinfo = string.Empty;
                        dralelor.EventSummonButtonInfo ButtonInfoRepeat = GetSummonBtnInfo(recvEventSummon.button_seq, IsRepeatSale);
                        Jewelcount = ButtonInfoRepeat.spend_jewel;
                        heroCount = ButtonInfoRepeat.summon_hero_count;
                        if (IsRepeatSale)
                        {
                            strinfo = string.Format("{0}={1}\n{2}={3} {4}={5}", Util.NSL("남은 할인 소환", string.Empty), RepeatSaleCount, Util.NSL("보석", string.Empty), ButtonInfoRepeat.spend_jewel, Util.NSL("소환영웅수", string.Empty), ButtonInfoRepeat.summon_hero_count);
                        }
                        else
                        {
                            strinfo = string.Format("{0}={1} {2}={3}", Util.NSL("보석", string.Empty), ButtonInfoRepeat.spend_jewel, Util.NSL("소환영웅수", string.Empty), ButtonInfoRepeat.summon_hero_count);
                        }
                    }

                    if (recvItems != null)
                        recvItems = null;
                    if (recvEventSummon.send_post_item.Count > 0)
                    {
                        recvItems = new RecvItems();
                        if (recvEventSummon.send_post_item.Count > 1)
                            recvItems.bRecvAll = true;
                        else
                            recvItems.bRecvAll = false;
                        for (int i = 0; i < recvEventSummon.send_post_item.Count; i++)
                        {
                            if (recvEventSummon.send_post_item[i] == null)
                                continue;
                            P3BattleBoxReward pItem = new P3BattleBoxReward();
                            eBattleRewardType type = aScriptUIBattleRewardListObjMgr.BattleRewardTypeToRewardType((int)recvEventSummon.send_post_item[i].type);
                            if (type != eBattleRewardType._None)
                            {
                                pItem.SetInfo(0, true, type, recvEventSummon.send_post_item[i].index, recvEventSummon.send_post_item[i].count);
                                recvItems.listBoxRewards.Add(pItem);
                            }
                        }
                    }

                    for (int i = 0; i < recvEventSummon.heros.Count; i++)
                    {
                        dralelor.Hero recvHero = recvEventSummon.heros[i];
                        if (P3GameMgr.Instance.NProc_Character(recvHero, true) == false)
                        {
                            Debug.Log("@@@ HeroSummon : ResElementSummon fail.");
                            break;
                        }

                        P3Character newCharacter = P3GameMgr.Instance.dicCharacters[recvHero.sn.ToString()];
                        _listSummonedCharacter.Add(newCharacter);
                        P3FlurryAnalytics.Instance.EventSummon((int)P3GameMgr.Instance.account.userLevel,
                                                                heroCount,
                                                                (int)newCharacter.tiCharacter.grade,
                                                                newCharacter.tiCharacter.NSL_name(),
                                                                Jewelcount,
                                                                IsLastSale ? 1 : 0,
                                                                1, (long)recvEventSummon.button_seq);
                    }

                    for (int i = 0; i < recvEventSummon.send_post_hero.Count; i++)
                    {
                        dralelor.Hero recvHero = recvEventSummon.send_post_hero[i];
                        P3Character newCharacter = P3GameMgr.Instance.NProc_CharacterForPost(recvHero, true);
                        if (newCharacter == null)
                        {
                            Debug.Log("@@@ HeroSummon : ResElementSummon fail.");
                            break;
                        }

                        _listSummonedCharacter.Add(newCharacter);
                        _isSentPostBox = true;

                        P3FlurryAnalytics.Instance.EventSummon((int)P3GameMgr.Instance.account.userLevel,
                                                                heroCount,
                                                                (int)newCharacter.tiCharacter.grade,
                                                                newCharacter.tiCharacter.NSL_name(),
                                                                Jewelcount,
                                                                IsLastSale ? 1 : 0,
                                                                1, (long)recvEventSummon.button_seq);

                    }

                    _iLeftRepeatSummonCount = 0;
                    _iSummonedCharacterIndex = 0;

                    SummonComplete(_listSummonedCharacter[_iSummonedCharacterIndex]);
                    // The button images are reloaded because the sale state may have changed.
                    StartCoroutine("CoEventProcessAfterSummon");
                }
                else
                {
                    string strErrorMessage = string.Empty;

                    switch (recvEventSummon.result)
                    {
                        case dralelor.ResEventSummon.ResultCode.FAIL_UNKNOWN://원인을 알 수 없는 이유로 실패
                            strErrorMessage = Util.NSL("알려지지 않은 문제가 발생했습니다.", string.Empty);
                            break;

                        case dralelor.ResEventSummon.ResultCode.FAIL_TABLE://기타테이블에서 문제가 발생
                            strErrorMessage = Util.NSL("데이터 테이블에서 문제가 발생했습니다.", string.Empty);
                            break;

                    }
                    RestoreAfterSummonFail();
                    P3GlobalEventMgr.Instance.ShowNetworkErrorMessage(Util.NSL("이벤트 소환 실패", string.Empty), strErrorMessage, false);
                }
                break;




            // Logs any command this panel does not handle.
            default:
                Debug.Log("Error : Unknown Protocol[" + (int)response.Parameters[(byte)(int)eP3PacketParameterCodes.CommandType] + "]");
                break;
        }

    }
}
