/*
 * Prepares a battle scene and keeps each side's front/rear formation in step with positions and
 * stat rates. Awake picks the giant-boss manager, caches the scene definition, lays out formation
 * positions and effect roots, sets up the camera and user skills, and reads the turn limit. Start
 * opens system messages and chat, then runs the CreateBattleObject coroutine. That coroutine
 * creates units for the current BattleSceneType, tells the server, updates the loading text, then
 * starts music, auto logic and loading completion; giant-boss scenes go on through a timed Invoke
 * chain. The counting helpers and UpdateFormation read the shared character and enemy lists.
 */
using UnityEngine;
using System.Collections;
using System;


using ObscuredInt = CodeStage.AntiCheat.ObscuredTypes.ObscuredInt;

using System.Collections.Generic;
using dralelor;

using NetModule;

public partial class NewBattleManager : MonoBehaviour
{
    /// <summary>
    /// Started by name from Start. Each `yield return null` hands back one frame, so the creation
    /// phases are spread over frames and the loading message can redraw between them. It switches
    /// on BattleSceneType twice: once to create units and notify the server, then again on online
    /// or offline state to start the battle. Scene types not listed in the first switch create
    /// nothing there.
    /// </summary>
    IEnumerator CreateBattleObject()
    {
        string strLoadingBottomMesseg = string.Empty;

        // 몬스터 생성 (캐릭터 생성 전에 몬스터 생성)
        if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eDungeon ||
            P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.EventRandomGiantBoss ||
            P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.EventSummonGiantBoss ||
            P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.EventNpcBuy ||
            P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.EventNpcPresent)
        {
            // The monster step only waits one frame and then reports a fixed 1/1 with progress
            // 1.0; it creates nothing in this block.
            yield return null;

            strLoadingBottomMesseg = string.Format(Util.NSL("몬스터 생성 완료...{0}/{1}"), 1, 1);

            PanelBorderMgr.Instance.UpdateLoadingMessage(strLoadingBottomMesseg, 1.0f);
            // The formation controls on the bottom UI are hidden only for the normal and event
            // dungeon types.
            uiBattleBottomMgr.FormationSetActive(false);
        }

        // 그림자 미리 생성
        PreCreateShadowObject();

        // Each branch ends with the same fixed 1/1 hero message. Castle, wave, giant boss and
        // super boss also send their server entry or start requests here, before the
        // online/offline switch below.
        switch (P3GlobalDatas.BattleSceneType)
        {
            case BattleSceneDefine.cSceneType.eDungeon:
            case BattleSceneDefine.cSceneType.EventRandomGiantBoss:
            case BattleSceneDefine.cSceneType.EventSummonGiantBoss:
            case BattleSceneDefine.cSceneType.EventNpcBuy:
            case BattleSceneDefine.cSceneType.EventNpcPresent:
                {
                    // 캐릭터 생성
                    CreateCharacter();

                    yield return null;

                    strLoadingBottomMesseg = string.Format(Util.NSL("영웅 생성 준비완료...{0}/{1}"), 1, 1);

                    PanelBorderMgr.Instance.UpdateLoadingMessage(strLoadingBottomMesseg, 1.0f);
                }
                break;
            case BattleSceneDefine.cSceneType.ePVP:
                {
                    CreatePvpCharSimple();

                    yield return null;

                    strLoadingBottomMesseg = string.Format(Util.NSL("영웅 생성 준비완료...{0}/{1}"), 1, 1);

                    PanelBorderMgr.Instance.UpdateLoadingMessage(strLoadingBottomMesseg, 1.0f);
                }
                break;
            case BattleSceneDefine.cSceneType.eCastle:
                {
                    if (waveIcon != null)
                    {
                        waveIcon.Init();
                    }

                    // The castle state is reset before the castle characters and enemy list are
                    // built, and both parties get battle positions only after both sides exist.
                    P3GameMgr.Instance.devilCastleMgr.ResetDevilCastleState();

                    BattleBackGroundsData.CreateWaveBackGround();

                    // 캐릭터 생성
                    CreateDevilCastleCharacter();
                    CreateDevilCastleEnemyList();

                    InitPvpPlayerPartyBattlePosition();
                    InitPvpEnemyPartyBattlePosition();

                    // The server critical manager is initialised before its random data is loaded
                    // from the castle's critical table, so InitData has a target.
                    P3GlobalDatas.InitServerCriticalMgr();
                    // 크리티컬 난수 초기화 
                    P3GlobalDatas.cServerRandomMgr.InitData(P3GameMgr.Instance.devilCastleMgr.critical_table);

                    yield return null;

                    strLoadingBottomMesseg = string.Format(Util.NSL("영웅 생성 준비완료...{0}/{1}"), 1, 1);

                    PanelBorderMgr.Instance.UpdateLoadingMessage(strLoadingBottomMesseg, 1.0f);

                    P3GlobalDatas.BattleSceneType = BattleSceneDefine.cSceneType.eCastle;
                    // The castle start request is sent only after both parties are created and
                    // placed.
                    BattleNetWork.Instance.ReqDevilCastleBattleStart();
                    UpdateDevilCastleInfo();
                    
                }
                break;
            case BattleSceneDefine.cSceneType.eWave:
                {
                    if (waveIcon != null)
                    {
                        waveIcon.Init();
                    }
                        // The wave background is created before the entry request and the
                        // character creation.
                        BattleBackGroundsData.CreateWaveBackGround();

                    // The run starts at its first wave's row (a result's gold reads it).
                    P3GameMgr.Instance.waveDungeonMgr.SetBeginWave();

                    // In the wave branch the entry request goes out before
                    // CreateWaveBossCharacter; in the giant branch below it is likewise sent
                    // before character creation.
                    BattleNetWork.Instance.ReqAbyssDungeonIn();   // 서버에 기간제 던전 입장을 알린다.

                    // 캐릭터 생성
                    CreateWaveBossCharacter();

                    yield return null;

                    strLoadingBottomMesseg = string.Format(Util.NSL("영웅 생성 준비완료...{0}/{1}"), 1, 1);

                    PanelBorderMgr.Instance.UpdateLoadingMessage(strLoadingBottomMesseg, 1.0f);

                    P3GlobalDatas.BattleSceneType = BattleSceneDefine.cSceneType.eWave;
                }
                break;
            case BattleSceneDefine.cSceneType.eGiantBoss:
                {
                    // _giantBossMgr was chosen in Awake from the tower type (event giant or
                    // normal), so the icon, HP bar and request index all come from the same
                    // manager.
                    giantBossIcon.Init(_giantBossMgr);

                    Instance.m_uiGiantBossHp.InitFirst();
                    Instance.giantBossIcon.UpdateHP();

                    BattleBackGroundsData.CreateGiantBackGround();

                    // The entry request carries the giant's table index, the same index used for
                    // the super boss built below.
                    BattleNetWork.Instance.ReqGiantBossInForScene(_giantBossMgr.GiantTableIndex);   // 서버에 거인족 보스 던전 입장을 알린다.


                    // 캐릭터 생성
                    CreateWaveBossCharacter();
                   
                    yield return null;

                    strLoadingBottomMesseg = string.Format(Util.NSL("영웅 생성 준비완료...{0}/{1}"), 1, 1);

                    PanelBorderMgr.Instance.UpdateLoadingMessage(strLoadingBottomMesseg, 1.0f);

                    P3GlobalDatas.BattleSceneType = BattleSceneDefine.cSceneType.eGiantBoss;

                    // A super boss is built from the giant's table index, so super-boss code
                    // (the damage total, the result) has data.
                    P3SuperBoss temp = new P3SuperBoss();
                    temp.SetInfo(_giantBossMgr.GiantTableIndex);
                    P3GlobalDatas.currSuperBoss = temp;
                    P3GameMgr.Instance.currSuperBoss = temp;
                }
                break;
            case BattleSceneDefine.cSceneType.eSuperBoss:
                {
                    // The index sent to the server defaults to 0. It comes from the current super
                    // boss when one is set, and is 1 in test mode with none set; otherwise 0 is
                    // sent.
                    int super_boss_index = 0;
                    if (P3GlobalDatas.currSuperBoss != null)
                    {
                        super_boss_index = P3GlobalDatas.currSuperBoss.iDungeonSuperBossIndex;
                    }
                    else if (Instance.IsSuperBossTest == true)
                    {
                        
                        super_boss_index = 1;                    
                    }                                        

                    BattleNetWork.Instance.ReqSuperBossIn(super_boss_index);


                    // 캐릭터 생성
                    CreateSuperBossCharacter();

                    yield return null;

                    strLoadingBottomMesseg = string.Format(Util.NSL("영웅 생성 준비완료...{0}/{1}"), 1, 1);

                    PanelBorderMgr.Instance.UpdateLoadingMessage(strLoadingBottomMesseg, 1.0f);

                    // In test mode a super boss is built from index 1 and stored in both global
                    // holders, matching the index sent in the test case above.
                    if (Instance.IsSuperBossTest == true)
                    {
                        P3SuperBoss temp = new P3SuperBoss();
                        temp.SetInfo(1);
                        P3GlobalDatas.currSuperBoss = temp;
                        P3GameMgr.Instance.currSuperBoss = temp;

                        P3GlobalDatas.BattleSceneType = BattleSceneDefine.cSceneType.eSuperBoss;
                    }
                }
                break;
        }

        // The friend character depends on the tower type or on an event battle dungeon, not on the
        // scene-type switch above, so it is created for any scene whose tower type matches.
        if (P3GlobalDatas.currTowerType == eTowerType.Normal || P3GlobalDatas.currTowerType == eTowerType.Week || P3GlobalDatas.currTowerType == eTowerType.Elite ||
            P3GlobalDatas.currTowerType == eTowerType.Element || P3GlobalDatas.IsEventBattleDungeon())
        {
            CreateFriendCharacter();
        }

        // Music preloading is chosen from the tower type; see PreResourceLoadSound.
        PreResourceLoadSound();

        // Online: PVP restarts the BGM and opens the PVP result panel, super boss asks the server
        // to start, and giant/wave/castle only play BGM; the dungeon group does nothing here.
        // Offline: the dungeon group sets game speed (eDungeon also places the leader on the
        // puzzle board), and PVP/giant/wave/castle call InvokeSetStart, with BGM for the last
        // three.
        if (BattleNetWork.Instance.IsConnectOnline())
        {
            switch (P3GlobalDatas.BattleSceneType)
            {
                case BattleSceneDefine.cSceneType.ePVP:
                    {
                        P3MusicPlayer.Instance.Stop();
                        Instance.PlayBattleBgm();
                        UpdatePvpInfo();
                        P3GlobalDatas.scriptPanelPVPResultMgr.gameObject.SetActive(true);
                        P3GlobalDatas.scriptPanelPVPResultMgr.Init_PVPFirst();
                    }
                    break;
                case BattleSceneDefine.cSceneType.eSuperBoss:
                    {
                        BattleNetWork.Instance.ReqSuperBossBattleStart();
                    }
                    break;
                case BattleSceneDefine.cSceneType.eGiantBoss:
                case BattleSceneDefine.cSceneType.eWave:
                    {
                        Instance.PlayBattleBgm();

                    }
                    break;
                case BattleSceneDefine.cSceneType.eCastle:
                    {
                        Instance.PlayBattleBgm();
                    }
                    break;
            }
        }
        else
        {
            switch (P3GlobalDatas.BattleSceneType)
            {
                case BattleSceneDefine.cSceneType.eDungeon:
                case BattleSceneDefine.cSceneType.EventRandomGiantBoss:
                case BattleSceneDefine.cSceneType.EventSummonGiantBoss:
                case BattleSceneDefine.cSceneType.EventNpcBuy:
                case BattleSceneDefine.cSceneType.EventNpcPresent:
                    {
                        if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eDungeon)
                        {
                            P3GlobalBattleDatas._puzzlelogic.InitLeaderOnPuzzleBoard();
                        }
                        P3GlobalDatas.SetGameSpeedForBattle();
                    }
                    break;
                case BattleSceneDefine.cSceneType.ePVP:
                    {
                        InvokeSetStart();
                    }
                    break;
                case BattleSceneDefine.cSceneType.eGiantBoss:
                case BattleSceneDefine.cSceneType.eWave:
                case BattleSceneDefine.cSceneType.eCastle:
                    {
                        InvokeSetStart();
                        Instance.PlayBattleBgm();
                    }
                    break;
                default:
                    {

                    }
                    break;
            }
        }

        // The PVP lock is cleared only after every creation and start branch above has run.
        bIsPvPLock = false;

        //전투 상태를 초기화한다.
        PlayerNewAutoSkillMgr.NewInitSkillPriority(true);

        //아군 오토도 켜저 있으면 Update문에서 로직을 타야 하니 바로 초기화한다
        if (SystemSettingMgr.bAutoSkill)
        {
            // Player auto logic follows the auto-skill setting here, but the check below turns it
            // on for PVP and castle whatever the setting is.
            Instance.PlayerAutoMgr.IsUpdateAutoLogic = true;
        }
        else
        {
            Instance.PlayerAutoMgr.IsUpdateAutoLogic = false;
        }

        if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.ePVP ||
            P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eCastle)
        {
            Instance.PlayerAutoMgr.IsUpdateAutoLogic = true;
        }
        // Enemy auto logic is switched on for every scene type.
        EnemyNewAutoSkillMgr.IsUpdateAutoLogic = true;

        TalkMgr.InitRate();

        // 전투로그 기록을 위해서 기본 유저 레벨을 넘겨준다
        AddTestLog(BattleTestLogMgr.TestLogType.LOG_USER_LV, null, null, null);
        // The user level and hero set are logged before the final frame yield, so the test log
        // holds them before the puzzle or loading completion starts.
        AddTestLog(BattleTestLogMgr.TestLogType.LOG_SET_HERO, null, null, null);

        // One more frame passes before the puzzle starts, the event entry request is sent or
        // loading completes.
        yield return null;

        // Only the last branch calls LoadingComplete here. eDungeon hands on to the puzzle load
        // and event battle dungeons to their own entry request; that split is tested before any
        // other scene type.
        if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eDungeon)
        {
            // 퍼즐 보드 시작
            P3GlobalBattleDatas._puzzleController.StartLoadPuzzleObject();  //퍼즐 애니가 시작됩니다
        }
        //NormalDungeon 으로 추가된 EventDungeon 은 NetReq 패킷이 다르다
        else if (P3GlobalDatas.IsEventBattleDungeon())
        {
            BattleNetWork.Instance.ReqEventDungeonIn();
        }
        else
        {
            PanelBorderMgr.Instance.LoadingComplete();
        }

        // Giant-boss scenes put enemy slots 1 to 4 into idle, close the icon's scene, then run a
        // timeline: speech at 2.5 s, enemies slide out at 4.5 s, are destroyed at 5.5 s, and the
        // entry request goes at 6.0 s. Invoke delays follow Time.timeScale. Slot 0 is not touched.
        if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eGiantBoss)
        {
            for(int i = 0; i < 4; ++i)
            {
                if (m_arryEnemys[i + 1])
                {
                    m_arryEnemys[i + 1]._Bone.Play(m_arryEnemys[i + 1].GetAniName(AniType.eIdle));
                }
            }
            giantBossIcon.GiantSceneEnd();
            Invoke("TheGiantSaidFirst", 2.5f);
            Invoke("GiantBossGoBack", 4.5f);
            Invoke("GiantBossDestory", 5.5f);
            Invoke("ReqGiantBossIn", 6.0f);
        }
    }
    /// <summary>
    /// Maps the tower type to one music preload. The four event/normal types share the
    /// normal-dungeon preload, and Castle uses the PVP preload. Tower types not listed, EventGiant
    /// among them, preload nothing here.
    /// </summary>
    void PreResourceLoadSound()
    {
        switch (P3GlobalDatas.currTowerType)
        {
            case eTowerType.Normal:
            case eTowerType.EventRandomGiantBoss:
            case eTowerType.EventSummonGiantBoss:
            case eTowerType.EventNpcShop:
            case eTowerType.EventNpcPresent:
                P3MusicPlayer.Instance.PreResourceLoadNormalDungeon();
                break;
            case eTowerType.Week:
                P3MusicPlayer.Instance.PreResourceLoadWeekDungeon();
                break;
            case eTowerType.Elite:
                P3MusicPlayer.Instance.PreResourceHardDungeon();
                break;
            case eTowerType.SuperBoss:
                P3MusicPlayer.Instance.PreResourceSuperBossDungeon();
                break;
            case eTowerType.GaintBoss:
                P3MusicPlayer.Instance.PreResourceGiantBossDungeon();
                break;
            case eTowerType.Wave:
                P3MusicPlayer.Instance.PreResourceWaveDungeon();
                break;
            case eTowerType.PVP:
                P3MusicPlayer.Instance.PreResourceLoadPVP();
                break;
            case eTowerType.Castle:
                P3MusicPlayer.Instance.PreResourceLoadPVP();
                break;
        }
    }
    /// <summary>
    /// Called through Invoke at 6.0 s after the giant intro. The request depends on the tower type:
    /// event giants use the event dungeon request, every other type the normal giant request.
    /// </summary>
    void ReqGiantBossIn()
    {
        if(P3GlobalDatas.currTowerType == eTowerType.EventGiant)
        {
            BattleNetWork.Instance.ReqEventGiantDungeonIn();
        }
        else
        {
            BattleNetWork.Instance.ReqGiantBossIn();
        }
    }
    /// <summary>
    /// Only forwards to the network layer; it reads no scene state.
    /// </summary>
    void ReqGiantBossBattleStart()
    {
        BattleNetWork.Instance.ReqGiantBossBattleStart();
    }
    /// <summary>
    /// Called through Invoke at 5.5 s, after GiantBossGoBack's 0.8 s slide has finished. For each
    /// occupied slot 1 to 4 it returns the shadow, and for monsters hands the bone object back to
    /// P3AniObjectMgr before the unit is destroyed. The Unity bool check skips null or already
    /// destroyed slots.
    /// </summary>
    void GiantBossDestory()
    {
        for (int i = 0; i < 4; ++i)
        {
            if (m_arryEnemys[i + 1])
            {
                m_arryEnemys[i + 1].ReturnShadowObj();
                if(m_arryEnemys[i + 1].IsTypeMonster())
                {
                    P3Monster mMonster = (P3Monster)m_arryEnemys[i + 1]._P3Base;
                    if (m_arryEnemys[i + 1]._Bone != null)
                    {
                        P3AniObjectMgr.Instance.SetAniObject(mMonster, m_arryEnemys[i + 1]._Bone.gameObject);
                    }
                }
                // The bone reference is cleared before Destroy, so the unit no longer points at
                // the object just handed to P3AniObjectMgr.
                m_arryEnemys[i + 1]._Bone = null;
                // Unity's Destroy takes effect at the end of the frame, but the slots are nulled
                // right away by the loop below.
                Destroy(m_arryEnemys[i + 1].gameObject);
            }
        }

        // All four slots are cleared, empty ones too, so later code sees slots 1 to 4 as empty.
        for (int i = 0; i < 4; ++i)
        {
            m_arryEnemys[i + 1] = null;
        }
    }
    /// <summary>
    /// Called at 4.5 s. Each enemy in slots 1 to 4 tweens 1000 units right of its current local x
    /// over 0.8 s. For example, x 290 ends at 1290 by 5.3 s, before GiantBossDestory at 5.5 s.
    /// </summary>
    void GiantBossGoBack()
    {
        for (int i = 0; i < 4; ++i)
        {
            if (m_arryEnemys[i + 1])
            {
                NewBattleBase newBB = m_arryEnemys[i + 1];
                Vector3 pos = newBB.transform.localPosition;
                pos.x += 1000.0f;
                LeanTween.moveLocal(newBB.gameObject, pos, 0.8f).setEase(LeanTweenType.easeOutQuad);
            }
        }
    }
    /// <summary>
    /// Called at 2.5 s; starts the giant's speech-in on the HP UI and shows its text.
    /// </summary>
    void TheGiantSaidFirst()
    {
        m_uiGiantBossHp.GiantSayIn();
        m_uiGiantBossHp.SetActiveGiantText(true);
    }
    /// <summary>
    /// Plays the speech-out and, 2 s later through TheGiantSaidComeBackNext, sets the game state to
    /// character entrance.
    /// </summary>
    void TheGiantSaidComeBack()
    {
        m_uiGiantBossHp.GiantSayOut();
        m_uiGiantBossHp.SetActiveGiantText(true);
        Invoke("TheGiantSaidComeBackNext", 2.0f);
    }
    void TheGiantSaidComeBackNext()
    {
        NewGameState = (int)GAME_STATE.CharactorEntrance;
    }
    /// <summary>
    /// Runs before Start, so _giantBossMgr and limit_turn are ready before CreateBattleObject reads
    /// them.
    /// </summary>
    void Awake()
    {
        if (P3GlobalDatas.currTowerType == eTowerType.EventGiant)
        {
            _giantBossMgr = P3GameMgr.Instance.eventgiantBossMgr;
        }
        else
        {
            _giantBossMgr = P3GameMgr.Instance.gaintBossMgr;
        }
        spriteSkillFade.transform.parent.transform.localPosition = new Vector3(0, 0, -450);        

        // 초기화
        IsGiveUp = false;

        // 씬 로드 시 아직 로딩창이 뜨는 중일 수 있으므로 진행 상태를 알린다.
        PanelBorderMgr.Instance.UpdateLoadingMessage(Util.NSL("전투 준비중..."), 0f);

        //@ 전투 타입 멤버 초기화
        Transform goSceneDefine = transform.FindChild("SceneDefine");
        // Without a SceneDefine child, Awake returns here. Positions, effect roots, camera setup,
        // skills and limit_turn are then left unset, while Start still launches the coroutine.
        if (goSceneDefine != null)
        {
            m_BattleDefine = goSceneDefine.gameObject.GetComponent<BattleSceneDefine>();
        }
        else
        {
            return;
        }

        if (CriticalText != null)
        {
            mrCriticalText = CriticalText.GetComponent<MeshRenderer>();
        }

        //포메이션 위치를 초기화한다
        InitCharPosition();
        InitMobPosition();
        InitAssistPosition();
        InitAssistUIPosition();

        // PVP용 을 추가했다 
        HavePartyElemets = new bool[7];


        InitConstantTable();
        
        //이펙트 생성 후 배치
        GlobalEffectRoot_Hero.AddComponent<NewBattleAction>();
        GlobalEffectRoot_Enemy.AddComponent<NewBattleAction>();
        GlobalEffectRoot_Center.AddComponent<NewBattleAction>();
        GlobalEffectRoot_Hero.transform.localPosition = new Vector3(-210, 100, -220);
        GlobalEffectRoot_Enemy.transform.localPosition = new Vector3(190, 100, -220);
        GlobalEffectRoot_Center.transform.localPosition = new Vector3(0, 100, -220);

        // Baseline for interval timing, taken from real time so it is not affected by timeScale.
        _lastInterval = Time.realtimeSinceStartup;

        // Skill combo tracking starts empty; MinValue marks that no combo skill has been used yet.
        SkillComboCount = 0;
        LastSkillComboFormation = 0;
        LastSkillComboTime = DateTime.MinValue;
        SkillComboReserved = false;
        on_help_end = false;


        if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.ePVP)
        {
            // Only PVP stores this scene's PVP result panel globally, which the online PVP branch
            // of CreateBattleObject then opens.
            P3GlobalDatas.scriptPanelPVPResultMgr = panelPVPResultMgr;
        }

        _ActionController = gameObject.AddComponent<NewBattleActionManager>();

        // Both components come from Camera.main. The dungeon group leaves them disabled. Other
        // types disable them, set an orthographic size of 1.2 and the battle camera, then enable
        // them again, so the setup happens while they are off.
        cameraShake = Camera.main.GetComponent<cameraShake>();
        rtsCamera = Camera.main.GetComponent<RtsCamera>();
        if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eDungeon ||
            P3GlobalDatas.IsEventBattleDungeon())
        {
            cameraShake.enabled = false;
            rtsCamera.enabled = false;
        }
        else
        {
            cameraShake.enabled = false;
            rtsCamera.enabled = false;
            Camera.main.orthographicSize = 1.2f;
            rtsCamera.SetBattleCamera();
            cameraShake.enabled = true;
            rtsCamera.enabled = true;
        }


        // Player user skills are built for every scene type; enemy user skills are built only for
        // PVP.
        m_UserSkill.MakeUserSkillData(true);
        if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.ePVP)
        {
            m_EnemyUserSkill.MakeUserSkillData(false);
        }

        InitTargetRateTable();

        // Monster prefabs are pre-created only when puzzle monsters are not reused and the scene
        // is a normal or event battle dungeon.
        if (!P3GlobalDatas.bPuzzleMonsterReUse)
        {
            if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eDungeon ||
                    P3GlobalDatas.IsEventBattleDungeon())
            {
                // 프리팹 생성, 전부 NONE 타입으로 생성
                MemoryPool.instance.PreCreateMonster();
            }
        }

        // limit_turn comes from the dungeon table, the giant source (event info for event giants,
        // else the giant manager's table), the wave table, the PVP constant (shared by castle), or
        // the event floor. Super boss and other types leave it untouched here.
        if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eDungeon)
        {
            limit_turn = P3GlobalDatas.currTIDungeon.limit_battle_turn;
        }
        else if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eGiantBoss)
        {
            if(P3GlobalDatas.currTowerType == eTowerType.EventGiant)
            {
                limit_turn = P3GameMgr.Instance.eventDungeonMgr.GetEventDungeonGiantBossInfo().limit_battle_turn;
            }
            else
            {
                limit_turn = _giantBossMgr.tiDungeonGaintBoss.limit_battle_turn;
            }
        }
        else if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eWave)
        {
            limit_turn = P3GameMgr.Instance.waveDungeonMgr.tiWaveDungeon.limit_battle_turn;
        }
        else if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.ePVP)
        {
            limit_turn = P3Constant.LIMIT_BATTLE_TURN_PVP;
        }
        else if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eCastle)
        {
            limit_turn = P3Constant.LIMIT_BATTLE_TURN_PVP;
        }
        else if (P3GlobalDatas.IsEventBattleDungeon())
        {
            limit_turn = P3GameMgr.Instance.eventDungeonMgr.GetEventDungeonBattleTurn(P3GlobalDatas._currTowerFloor);
        }

        // The damage boosting display is hidden for dungeon-type scenes, then refreshed whenever
        // the bottom UI exists.
        if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eDungeon ||
            P3GlobalDatas.IsEventBattleDungeon())
        {
            Instance.uiBattleBottomMgr.SetActiveDamageBoosting(false);
        }
        if (Instance.uiBattleBottomMgr != null)
        {
            Instance.uiBattleBottomMgr.UpdateDamageBoosting();
        }
    }

    /// <summary>
    /// The editor-only test log exists only when bBattleTestLog is set. Because the coroutine is
    /// started by name, StopCoroutine with the same string can stop it.
    /// </summary>
    void Start()
    {
        SMMgr = SystemMsgMgr.Instance.Init(null);

        //! 채팅 (NGUI 채팅으로 변경합니다)
        PhotonChat.CheckAndShowChatWhenEnterScene();

        //밑에 한줄 전투씬으로 넘어가니깐 (채팅 텍스트 팝업)
        PhotonChat.Instance.ShowOneLineChat(true);
        PhotonChat.Instance.ShowChatButton(true);

        if (Application.isEditor && bBattleTestLog == true)
        {
            battle_test_log_mgr = new BattleTestLogMgr();
            battle_test_log_mgr.Init();
        }

        //코루틴으로 전투 오브젝트 초기화
        StartCoroutine("CreateBattleObject");
    }
	
    /// <summary>
    /// Repeats three of Awake's position initialisers; the assist UI position is not reset here.
    /// </summary>
    public void InitPosition()
    {
        InitCharPosition();
        InitMobPosition();
        InitAssistPosition();
    }

    /// <summary>
    /// The same skill priority reset that CreateBattleObject runs during setup.
    /// </summary>
    public void PlayerInitSkill()
    {
        PlayerNewAutoSkillMgr.NewInitSkillPriority(true);
    }

    /// <summary>
    /// Counts live units in the given row that carry the FREEZE buff. isPlayerTarget picks the
    /// player's live list, otherwise the enemy live list. An empty list gives 0.
    /// </summary>
    int getFrontMessStateCountForRangeAttack(bool isPlayerTarget, NewBattleBase.eFormationType FormationType)
    {
        int nCount = 0;

        if (isPlayerTarget)
        {
            for (int i = 0; i < m_CharsLiveList.Count; ++i)
            {
                if (m_CharsLiveList[i].IsLiveState() == true &&
                    m_CharsLiveList[i].FormationValue == (int)FormationType &&
                    m_CharsLiveList[i].IshaveBuff(eSkillEffectType.FREEZE) == true)
                {
                    ++nCount;
                }
            }
        }
        else
        {
            for (int i = 0; i < m_EnemyLiveList.Count; ++i)
            {
                if (m_EnemyLiveList[i].IsLiveState() == true &&
                    m_EnemyLiveList[i].FormationValue == (int)FormationType &&
                    m_EnemyLiveList[i].IshaveBuff(eSkillEffectType.FREEZE) == true)
                {
                    ++nCount;
                }
            }
        }

        return nCount;
    }

    /// <summary>
    /// Same row and live filter as the FREEZE count, but it counts units for which NewSkillManager
    /// reports that no attack action is available.
    /// </summary>
    int getFrontMessStateCount(bool isPlayerTarget, NewBattleBase.eFormationType FormationType)
    {
        int nCount = 0;

        if (isPlayerTarget)
        {
            for (int i = 0; i < m_CharsLiveList.Count; ++i)
            {
                if (m_CharsLiveList[i].IsLiveState() == true &&
                    m_CharsLiveList[i].FormationValue == (int)FormationType &&
                    NewSkillManager.Instance.IsAttackActionAvailable(m_CharsLiveList[i]) == false)
                {
                    ++nCount;
                }
            }
        }
        else
        {
            for (int i = 0; i < m_EnemyLiveList.Count; ++i)
            {
                if (m_EnemyLiveList[i].IsLiveState() == true &&
                    m_EnemyLiveList[i].FormationValue == (int)FormationType &&
                    NewSkillManager.Instance.IsAttackActionAvailable(m_EnemyLiveList[i]) == false)
                {
                    ++nCount;
                }
            }
        }

        return nCount;
    }

    /// <summary>
    /// Counts over the full lists, dead units included. For example, three front units with one
    /// dead still gives 3. UpdateFormation and FormationBonus rely on this count.
    /// </summary>
    public int getFormationCount(bool isPlayerTarget, NewBattleBase.eFormationType FormationType)
    {
        int nCount = 0;

        if (isPlayerTarget)
        {
            for (int i = 0; i < m_CharsList.Count; ++i)
            {
                if (m_CharsList[i].FormationValue == (int)FormationType)
                {
                    ++nCount;
                }
            }
        }
        else
        {
            for (int i = 0; i < m_EnemyList.Count; ++i)
            {
                if (m_EnemyList[i].FormationValue == (int)FormationType)
                {
                    ++nCount;
                }
            }
        }

        return nCount;
    }

    /// <summary>
    /// Counts entries in live units' skill lists whose _IsBuff equals IsBuff, so passing false
    /// counts the entries that are not buffs. For example, a unit with two buff entries and one
    /// non-buff entry adds 2 for true and 1 for false.
    /// </summary>
    public int GetTotalBuffCount(bool isPlayer, bool IsBuff)
    {
        int nTotalBuff = 0;

        if (isPlayer)
        {
            for (int i = 0; i < m_CharsLiveList.Count; ++i)
            {
                for (int b = 0; b < m_CharsLiveList[i].m_SkillList.Count; ++b)
                {
                    if (m_CharsLiveList[i].m_SkillList[b]._IsBuff == IsBuff)
                        ++nTotalBuff;
                }
            }
        }
        else
        {
            for (int i = 0; i < m_EnemyLiveList.Count; ++i)
            {
                for (int b = 0; b < m_EnemyLiveList[i].m_SkillList.Count; ++b)
                {
                    if (m_EnemyLiveList[i].m_SkillList[b]._IsBuff == IsBuff)
                        ++nTotalBuff;
                }
            }
        }

        return nTotalBuff;
    }

    /// <summary>
    /// Counts dead units over the full list, not the live list.
    /// </summary>
    public int GetDeadCount(bool isPlayer)
    {
        int deadCount = 0;

        if (isPlayer)
        {
            for (int i = 0; i < m_CharsList.Count; ++i)
            {
                if (m_CharsList[i].IsDead())
                {
                    ++deadCount;
                }
            }
        }
        else
        {
            for (int i = 0; i < m_EnemyList.Count; ++i)
            {
                if (m_EnemyList[i].IsDead())
                {
                    ++deadCount;
                }
            }
        }

        return deadCount;
    }

    /// <summary>
    /// The formation sent is taken only from IsFormationFront: front when true, rear otherwise. The
    /// initial 0 is always overwritten.
    /// </summary>
    public void SendPacketFormation(NewBattleBase character)
    {
        long sn = character.GetSN();
        ePartyFormation formation = 0;

        if (character.IsFormationFront == true)
            formation = ePartyFormation.eFormation_Front;
        else
            formation = ePartyFormation.eFormation_Rear;

        BattleNetWork.Instance.ReqChangeFormation(sn, formation);
    }

    /// <summary>
    /// Sends the player's front and back counts to the bottom UI; dead units are included because
    /// getFormationCount uses the full list.
    /// </summary>
    public void FormationBonus()
    {
        int nFront = Instance.getFormationCount(true, NewBattleBase.eFormationType.eFront);
        int nBack = Instance.getFormationCount(true, NewBattleBase.eFormationType.eBack);

        Instance.uiBattleBottomMgr.UpdateFormatioBonus(nFront, nBack);
    }

    /// <summary>
    /// Recomputes each living unit's formation stat rates and start point for one side and returns
    /// how long the caller should wait. Every living unit, front or rear, gets ATT = nBack × rear
    /// add / 100 and DEF = nFront × front dec / 100, counts including the dead. For example, 2
    /// front, 2 back, add 10 and dec 5 give ATT 0.2 and DEF 0.1.
    /// </summary>
    public float UpdateFormation(bool isPlayer, 
                                bool isWithAnimation, 
                                bool isWithEffect,
                                NewBattleBase changeNbb)
    {
        float totalDelayTime = 0.0f;
        float delayMoveTime = 0.0f;

        if (isWithAnimation == true)
        {            
            // The move takes 0.2 s only with animation; without it the base delay is 0.
            totalDelayTime = 0.2f;
        }

        if (isPlayer == true)
        {
            int nFront = getFormationCount(true, NewBattleBase.eFormationType.eFront);
            int nBack = getFormationCount(true, NewBattleBase.eFormationType.eBack);

            NewBattleBase nbb = null;
            float fPosX = 0;

            for (int x = 0; x < m_CharsList.Count; ++x)
            {
                nbb = m_CharsList[x];

                if (nbb.IsDead() == false)
                {
                    // Player x is -290 for rear and -225 for front. Enemies below mirror these at
                    // 290 and 225. y and z come from the slot's entry in the position table.
                    fPosX = -290;

                    // 앞
                    if (nbb.IsFormationFront == true)
                    {
                        fPosX = -225;
                        nbb.FormationStatRateForATT = (float)(nBack * (formation_rear_damage_add / 100f));
                        nbb.FormationStatRateForDEF = (float)(nFront * (formation_front_damage_dec / 100f));

                        // The formation effect spawns only on the unit that was changed, only
                        // during battle and only when UseFormation2 is off. Its particle duration
                        // is added to the returned delay at the end.
                        if (isWithEffect == true && IsBattle == true && changeNbb == nbb)
                        {
                            if (P3GlobalDatas.UseFormation2 == false)
                            {
                                GameObject formationObj = MemoryPool.instance.AddObject("fx_new/buff_s", nbb.gameObject.transform);
                                delayMoveTime = formationObj.GetComponent<ParticleSystem>().duration;
                            }
                        }
                    }
                    else // 뒤
                    {
                        nbb.FormationStatRateForATT = (float)(nBack * (formation_rear_damage_add / 100f));
                        nbb.FormationStatRateForDEF = (float)(nFront * (formation_front_damage_dec / 100f));

                        if (isWithEffect == true && IsBattle == true && changeNbb == nbb)
                        {
                            if (P3GlobalDatas.UseFormation2 == false)
                            {
                                GameObject formationObj = MemoryPool.instance.AddObject("fx_new/buff_a", nbb.gameObject.transform);
                                delayMoveTime = formationObj.GetComponent<ParticleSystem>().duration;
                            }
                        }
                    }

                    // CharPos = [캐릭터 포지션 인덱스 0 ~ 3]
                    // Position 이동 값
                    Vector3 newPos = new Vector3(fPosX, CharPos[nbb.iBattleSlotIndex].y, CharPos[nbb.iBattleSlotIndex].z);                            
                    

                    // 주의 형식을 유지해야 해서 모드에 따라 파티 순서의 변경을 막았다
                    if (P3GlobalDatas.BattleSceneType != BattleSceneDefine.cSceneType.ePVP &&
                        P3GlobalDatas.BattleSceneType != BattleSceneDefine.cSceneType.eCastle &&
                        nbb.IsFormationFront == nbb.IsFormationBackUpForSkill)
                    {
                        P3GameMgr.Instance.partyListMgr.currentPartyMgr.Formation[nbb.iBattleSlotIndex] = nbb.IsFormationFront;
                    }
                    // The start point is set for every living unit; the transform is tweened there
                    // only with animation during battle.
                    nbb.SetStartPoint(newPos);

                    if (isWithAnimation == true && IsBattle == true)
                    {
                        LeanTween.moveLocal(nbb.gameObject, newPos, totalDelayTime);
                    }
                }
            }
        }
        else
        {
            int nFront = getFormationCount(false, NewBattleBase.eFormationType.eFront);
            int nBack = getFormationCount(false, NewBattleBase.eFormationType.eBack);

            NewBattleBase nbb = null;
            float fPosX = 0;

            for (int x = 0; x < m_EnemyList.Count; ++x)
            {
                nbb = m_EnemyList[x];

                if (nbb.IsDead() == false)
                {
                    fPosX = 290;

                    // 앞
                    if (nbb.IsFormationFront == true)
                    {
                        fPosX = 225;
                        nbb.FormationStatRateForATT = (float)(nBack * (formation_rear_damage_add / 100f));
                        nbb.FormationStatRateForDEF = (float)(nFront * (formation_front_damage_dec / 100f));

                        if (isWithEffect == true && IsBattle == true && changeNbb == nbb)
                        {
                            if (P3GlobalDatas.UseFormation2 == false)
                            {
                                GameObject formationObj = MemoryPool.instance.AddObject("fx_new/buff_s", nbb.gameObject.transform);
                                delayMoveTime = formationObj.GetComponent<ParticleSystem>().duration;
                            }
                        }
                    }
                    else // 뒤
                    {
                        nbb.FormationStatRateForATT = (float)(nBack * (formation_rear_damage_add / 100f));
                        nbb.FormationStatRateForDEF = (float)(nFront * (formation_front_damage_dec / 100f));

                        if (isWithEffect == true && IsBattle == true && changeNbb == nbb)
                        {
                            if (P3GlobalDatas.UseFormation2 == false)
                            {
                                GameObject formationObj = MemoryPool.instance.AddObject("fx_new/buff_a", nbb.gameObject.transform);
                                delayMoveTime = formationObj.GetComponent<ParticleSystem>().duration;
                            }
                        }
                    }                    

                    // Non-monster enemies use EnemyPos. Giant bosses use x 290 front and 350 rear
                    // with EnemyPosForGiant. Fire giants keep the normal x with
                    // EnemyPosForFireGiant.
                    Vector3 newPos = new Vector3(fPosX, EnemyPos[nbb.iBattleSlotIndex].y, EnemyPos[nbb.iBattleSlotIndex].z);

                    if (nbb.IsTypeMonster())
                    {
                        BattleMonster monster = (BattleMonster)nbb;
                        if (monster.isGiantBoss == true)
                        {
                            if (monster.IsFormationFront == true)
                            {
                                fPosX = 290;
                            }
                            else
                            {
                                fPosX = 350;
                            }
                            newPos = new Vector3(fPosX, EnemyPosForGiant[nbb.iBattleSlotIndex].y, EnemyPosForGiant[nbb.iBattleSlotIndex].z);                            
                        }
                        else if (monster.IsFireGiant == true)
                        {
                            newPos = new Vector3(fPosX, EnemyPosForFireGiant[nbb.iBattleSlotIndex].y, EnemyPosForFireGiant[nbb.iBattleSlotIndex].z);
                        }
                        else
                        {
                            // Position 이동 값
                            newPos = new Vector3(fPosX, EnemyPos[nbb.iBattleSlotIndex].y, EnemyPos[nbb.iBattleSlotIndex].z);
                        }
                    }
                                                            
                    nbb.SetStartPoint(newPos);

                    if (isWithAnimation == true && IsBattle == true)
                    {
                        LeanTween.moveLocal(nbb.gameObject, newPos, totalDelayTime);
                    }
                }
            }
        }

        // With both animation and effect, the result is 0.2 plus the particle duration; for
        // example, 1.0 s of particles gives 1.2. Outside battle the result is just the animation
        // time.
        if (isWithEffect == true && IsBattle == true)
        {
            totalDelayTime = totalDelayTime + delayMoveTime;
        }

        // The UI rate and formation point are refreshed after the stat rates above have been set.
        uiBattleBottomMgr.UpdateTotalRate();
        UpdateFormationPoint(isPlayer);

		return totalDelayTime;
    }
}
