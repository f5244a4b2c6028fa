/*
 * Moves a stage from puzzle play into combat and keeps per-battle bookkeeping. InvokeSetStart
 * schedules SetStart, which refreshes stats and HP gauges, resets the timer and end flags, and
 * plays idle animations. It then picks a positioning routine by P3GlobalDatas.BattleSceneType.
 * ContinueBattleStartForWaveAndGaint is a shorter resume path for giant, wave and castle battles,
 * and SendBattleStatus routes a win/final pair to the request for the current scene type. The live
 * lists m_CharsLiveList and m_EnemyLiveList feed the stat, HP, action and removal helpers, whose
 * counters CharLiveCount and EnemyLiveCount drop along with removals.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class NewBattleManager : MonoBehaviour {

    #region Battle Status
    /// <summary>
    /// Sends one request per scene type, and the four event scene types share one request. A scene
    /// type not listed here sends nothing.
    /// </summary>
    public void SendBattleStatus(bool IsBattleWin, bool IsBattleFinal) {
        switch (P3GlobalDatas.BattleSceneType) {
            case BattleSceneDefine.cSceneType.eDungeon:
                ReqDungeonBattleStatus(IsBattleWin, IsBattleFinal);
                break;
            case BattleSceneDefine.cSceneType.eSuperBoss:
                ReqSuperBossBattleStatus(IsBattleWin, IsBattleFinal);
                break;
            case BattleSceneDefine.cSceneType.eGiantBoss:
                #region Event Giant
                // Only the EventGiant tower type takes the event request; any other tower type
                // under eGiantBoss goes to the regular giant-boss request.
                if (P3GlobalDatas.currTowerType == eTowerType.EventGiant) {
                    ReqEventGiantDungeonBattleStatus(IsBattleWin, IsBattleFinal);
                } else {
                    ReqGiantBossBattleStatus(IsBattleWin, IsBattleFinal);
                }
                #endregion
                break;
            case BattleSceneDefine.cSceneType.eWave:
                ReqWaveBattleStatus(IsBattleWin, IsBattleFinal);
                break;
            case BattleSceneDefine.cSceneType.ePVP:
                ReqPvPBattleStatus(IsBattleWin, IsBattleFinal);
                break;
            case BattleSceneDefine.cSceneType.eCastle:
                ReqDevilCastleBattleStatus(IsBattleWin, IsBattleFinal);
                break;
            case BattleSceneDefine.cSceneType.EventRandomGiantBoss:
            case BattleSceneDefine.cSceneType.EventSummonGiantBoss:
            case BattleSceneDefine.cSceneType.EventNpcBuy:
            case BattleSceneDefine.cSceneType.EventNpcPresent:
                ReqEventDungeonBattleStaus(IsBattleWin, IsBattleFinal);
                break;
        }
    }
    #endregion

    /// <summary>
    /// Unless a puzzle tutorial runs, this reports a not-won, not-final status. SetStart is then
    /// scheduled after state_per_delay seconds either way.
    /// </summary>
    public void InvokeSetStart() {

        if (PuzzleTutorialMgr.Instance.IsPuzzleTutorial() == false) {
            // The fields are reset first, so the stored flags match the values just sent.
            IsBattleWin = false;
            IsBattleFinal = false;
            SendBattleStatus(IsBattleWin, IsBattleFinal);
        }

        // Invoke finds the method by its string name, so renaming SetStart breaks this call
        // without any compile error.
        Invoke("SetStart", state_per_delay);
    }

    public void WantedIntro() {
        P3GlobalBattleDatas._superbossbase.scriptPanelWantedMgr.gameObject.SetActive(true);
        P3GlobalBattleDatas._superbossbase.scriptPanelWantedMgr.InitEnemyParty();
    }

    /// <summary>
    /// Sets enabled to false on each live enemy component, which stops Unity from calling its
    /// per-frame methods.
    /// </summary>
    private void EnemyEnabled() {
        for (int i = 0; i < m_EnemyLiveList.Count; i++) {
            m_EnemyLiveList[i].enabled = false;
        }
    }

    /// <summary>
    /// Empties the queued actions of every live unit on both sides.
    /// </summary>
    private void ClearBattleAction() {
        for (int i = 0; i < m_CharsLiveList.Count; i++) {
            m_CharsLiveList[i].BattleAction.ClearAction();
        }
        for (int i = 0; i < m_EnemyLiveList.Count; i++) {
            m_EnemyLiveList[i].BattleAction.ClearAction();
        }
    }

    /// <summary>
    /// Recomputes battle stats for every live unit on both sides; SetStart and the continue path
    /// call it just before UpdateHpUI.
    /// </summary>
    private void UpdateElementLevelStats() {
        int i;
        for (i = 0; i < m_CharsLiveList.Count; i++) {
            m_CharsLiveList[i]._P3Base.UpdateState_ForBattle();
        }
        for (i = 0; i < m_EnemyLiveList.Count; i++) {
            m_EnemyLiveList[i]._P3Base.UpdateState_ForBattle();
        }
    }

    public void UpdateHpUIForEnemy() {
        for (int i = 0; i < m_EnemyLiveList.Count; ++i) {
            // iBattleSlotIndex indexes MonsterHpGage, so each live enemy's slot must lie within
            // that array. Gauges whose slot holds no live enemy are left as they were.
            int slots = m_EnemyLiveList[i].iBattleSlotIndex;
            Instance.uiBattleHpMgr.MonsterHpGage[slots].SetHpGage(m_EnemyLiveList[i].hp, m_EnemyLiveList[i].maxhp);
        }
    }

    /// <summary>
    /// Does the same refresh as UpdateHpUIForEnemy and also updates the player gauges through
    /// PlayerHpGage.
    /// </summary>
    public void UpdateHpUI() {

        for (int i = 0; i < m_CharsLiveList.Count; ++i) {
            int slots = m_CharsLiveList[i].iBattleSlotIndex;
            Instance.uiBattleHpMgr.PlayerHpGage[slots].SetHpGage(m_CharsLiveList[i].hp, m_CharsLiveList[i].maxhp);
        }
        for (int i = 0; i < m_EnemyLiveList.Count; ++i) {
            int slots = m_EnemyLiveList[i].iBattleSlotIndex;
            Instance.uiBattleHpMgr.MonsterHpGage[slots].SetHpGage(m_EnemyLiveList[i].hp, m_EnemyLiveList[i].maxhp);
        }
    }

    #region 포지션 관련
    /// <summary>
    /// SetStart starts this coroutine for dungeon and event scenes. It switches the camera into
    /// battle mode, then shows the background and hides puzzle pieces in timed steps, and places
    /// units last. With state_per_delay at 0.3, InitBattlePosition runs about 0.3+0.3+0.05×3 = 0.75
    /// seconds after the start.
    /// </summary>
    IEnumerator HidePuzzle() {
        InitCameraPixelAction();
        rtsCamera.SetBattleCamera();
        // For an orthographic camera this is half the view height in world units, so 1.2 gives a
        // view 2.4 units tall.
        Camera.main.orthographicSize = 1.2f;
        cameraShake.enabled = true;
        rtsCamera.enabled = true;

        yield return new WaitForSeconds(state_per_delay);
        BattleBackGroundsData.SetBgActive(true);

        yield return new WaitForSeconds(state_per_delay);
        P3GlobalBattleDatas._puzzlelogic.HideBreakBlockOnTest(false);

        yield return new WaitForSeconds(0.05f);
        P3GlobalBattleDatas._puzzlelogic.HideDecorationOnTest(false);

        yield return new WaitForSeconds(0.05f);
        P3GlobalBattleDatas._puzzlelogic.HideAllBlockOnTest_IgnoreBattleBlock();

        yield return new WaitForSeconds(0.05f);
        InitBattlePosition();
    }

    /// <summary>
    /// Resumes a battle without SetStart's animation and bottom-UI changes. Giant and wave send a
    /// fresh not-won status before repositioning, while castle only repositions. Any other scene
    /// type gets just the stat, HP and timer reset and the tutorial hook.
    /// </summary>
    public void ContinueBattleStartForWaveAndGaint() {
        UpdateElementLevelStats();
        UpdateHpUI();

        fBattletime = 0;
        IsBattleStart = true;

        switch (P3GlobalDatas.BattleSceneType) {
            case BattleSceneDefine.cSceneType.eGiantBoss:
                IsBattleWin = false;
                IsBattleFinal = false;
                SendBattleStatus(IsBattleWin, IsBattleFinal);

                GiantContinueInitBattlePosition();
                break;
            case BattleSceneDefine.cSceneType.eWave:
                IsBattleWin = false;
                IsBattleFinal = false;
                SendBattleStatus(IsBattleWin, IsBattleFinal);

                ContinueInitBattlePosition();
                break;
            case BattleSceneDefine.cSceneType.eCastle:
                ContinueInitBattlePosition();
                break;
        }

        // Uses the same tutorial dispatch as SetStart, so both entry paths start the matching
        // scenario step.
        if (PuzzleTutorialMgr.Instance.IsPuzzleTutorial()) {
            int battlenum = PuzzleTutorialMgr.Instance.GetBattleIndex();
            switch (battlenum) {

                case 1:
                    PuzzleTutorialMgr.Instance.Scenario1_Battle1_Start();
                    break;
                case 2:
                    PuzzleTutorialMgr.Instance.Scenario1_Battle2_Start();
                    break;
                default:
                    PuzzleTutorialMgr.Instance.Scenario2_Battle_Start(battlenum);
                    break;
            }
        }
    }

    /// <summary>
    /// 퍼즐시퀀스 -> 배틀시퀀스 시작하는 함수
    /// </summary>
    public void SetStart() {
        // Swaps the bottom UI from the move counter to the formation display for the battle phase.
        uiBattleBottomMgr.MoveCountRootSetActive(false);
        uiBattleBottomMgr.FormationSetActive(true);


        UpdateElementLevelStats();
        UpdateHpUI();

        fBattletime = 0;
        IsBattleStart = true;
        // A battle (a castle's next guard line too) starts with its end not sent yet.
        _bBattleEndSent = false;

        // Player idle animations start before the scene-specific code. PvP and castle then idle
        // enemy characters, while giant and wave idle enemy monsters.
        AniUpdate();

        switch (P3GlobalDatas.BattleSceneType) {
            case BattleSceneDefine.cSceneType.eDungeon:
            case BattleSceneDefine.cSceneType.EventRandomGiantBoss:
            case BattleSceneDefine.cSceneType.EventSummonGiantBoss:
            case BattleSceneDefine.cSceneType.EventNpcBuy:
            case BattleSceneDefine.cSceneType.EventNpcPresent:
                // When bPuzzleMonsterReUse is set, HidePuzzle is not started, so neither the
                // camera switch nor InitBattlePosition happens on this path.
                if (!P3GlobalDatas.bPuzzleMonsterReUse) {
                    // Starting by name lets StopCoroutine("HidePuzzle") stop it later.
                    StartCoroutine("HidePuzzle");
                }
                break;
            case BattleSceneDefine.cSceneType.ePVP:
                AniUpdate_PvPEnemy();
                InitPvPBattlePosition();
                break;
            case BattleSceneDefine.cSceneType.eGiantBoss:
                AniUpdateEnemyForMonster();
                InitGiantBossBattlePosition();
                break;
            case BattleSceneDefine.cSceneType.eSuperBoss:
                InitSuperBossBattlePosition();
                break;
            case BattleSceneDefine.cSceneType.eWave:
                AniUpdateEnemyForMonster();
                InitWaveBattlePosition();
                break;
            case BattleSceneDefine.cSceneType.eCastle:
                AniUpdate_PvPEnemy();
                InitDevilCastleBattlePosition();
                break;
        }

        #region Tutorial
        // Battle indexes 1 and 2 map to scenario 1's two battles. Any other index, zero included,
        // goes to scenario 2 with the index passed along.
        if (PuzzleTutorialMgr.Instance.IsPuzzleTutorial()) {
            int battlenum = PuzzleTutorialMgr.Instance.GetBattleIndex();
            switch (battlenum) {

                case 1:
                    PuzzleTutorialMgr.Instance.Scenario1_Battle1_Start();
                    break;
                case 2:
                    PuzzleTutorialMgr.Instance.Scenario1_Battle2_Start();
                    break;
                default:
                    PuzzleTutorialMgr.Instance.Scenario2_Battle_Start(battlenum);
                    break;
            }
        }
        #endregion
    }

    /// <summary>
    /// Walks m_EnemyList rather than the live list and skips dead entries; the cast needs every
    /// entry to be a BattleMonster. Character-type monsters get the battle idle clip, and the rest
    /// get the plain idle clip.
    /// </summary>
    public void AniUpdateEnemyForMonster() {
        BattleMonster enemy = null;
        for (int i = 0; i < m_EnemyList.Count; i++) {
            enemy = (BattleMonster)m_EnemyList[i];
            if (!enemy.IsDead()) {
                if (enemy.IsAniObjTypeChar()) {
                    enemy._Bone.Play("battle_idle_01");
                } else {
                    enemy._Bone.Play("idle_01");
                }
            }
        }
    }

    /// <summary>
    /// Casts each entry of m_EnemyList to NewBattleCharacter. SetStart calls it only for PvP and
    /// castle, where enemies are characters.
    /// </summary>
    public void AniUpdate_PvPEnemy() {
        NewBattleCharacter enemy = null;
        for (int i = 0; i < m_EnemyList.Count; i++) {
            enemy = (NewBattleCharacter)m_EnemyList[i];
            if (!enemy.IsDead()) {
                enemy.PlayIdle();
            }
        }
    }

    /// <summary>
    /// Clears the result-animation flag on every character in m_CharsList, dead ones included.
    /// </summary>
    public void ResetResultAniFlag() {
        NewBattleCharacter myBattleChar = null;
        for (int i = 0; i < m_CharsList.Count; i++) {
            myBattleChar = (NewBattleCharacter)m_CharsList[i];
            myBattleChar.Char.ResetResultAniFlag();
        }
    }

    public void AniUpdate() {
        NewBattleCharacter battleChar = null;
        for (int i = 0; i < m_CharsList.Count; i++) {
            battleChar = (NewBattleCharacter)m_CharsList[i];
            if (!battleChar.IsDead()) {
                battleChar.PlayIdle();
            }
        }
    }
    #endregion

    #region AutoSkillMgr
    /// <summary>
    /// The argument marks the player manager with true and the enemy manager with false.
    /// </summary>
    public void SetNewAutoSkillMgr()
    {
        PlayerNewAutoSkillMgr.NewInitSkillPriority(true);
        EnemyNewAutoSkillMgr.NewInitSkillPriority(false);
    }

    public void ResetNewAutoSkillMgr()
    {
        PlayerNewAutoSkillMgr.ReStartState();
        EnemyNewAutoSkillMgr.ReStartState();
    }
    #endregion

    /// <summary>
    /// The giant boss manager gives an attack speed based on how many enemies are alive, so the
    /// value changes as they die. It is written into arrCombatStats[4] for each live enemy, then
    /// UpdateStat and UpdateState_ForBattle recompute, in that order.
    /// </summary>
    public void UpdateGiantBossAttackSpeed() {
        int alivecount = m_EnemyLiveList.Count;
        int attackspeed = _giantBossMgr.GetBossAttackSpeed(alivecount);
        for (int i = 0; i < alivecount; i++) {
            m_EnemyLiveList[i]._P3Base.arrCombatStats[4] = attackspeed;
            m_EnemyLiveList[i]._P3Base.UpdateStat();
            m_EnemyLiveList[i]._P3Base.UpdateState_ForBattle();
        }
    }

    /// <summary>
    /// Destroys the unit's GameObject without touching the live lists or counters.
    /// </summary>
    public void RemoveMonstserList_Now(NewBattleBase battlebase) {
        GameObject.DestroyObject(battlebase.gameObject);
    }

    /// <summary>
    /// EnemyLiveCount drops on every call whether or not Remove found the unit. The unit's bone
    /// object is then handed back to MemoryPool.
    /// </summary>
    public void RemoveMonstserLiveList(NewBattleBase battlebase) {
        m_EnemyLiveList.Remove(battlebase);
        EnemyLiveCount--;

        MemoryPool.instance.DestroyObject(battlebase._Bone.gameObject);
    }

    /// <summary>
    /// Does the same list and counter update as RemoveMonstserLiveList but leaves the bone object
    /// in place.
    /// </summary>
    public void RemoveMonstserLiveListForGiantBoss(NewBattleBase battlebase) {
        m_EnemyLiveList.Remove(battlebase);
        EnemyLiveCount--;
    }

    /// <summary>
    /// In dungeon and event scenes, losing a player unit also calls BattleFriendInit on the puzzle
    /// controller.
    /// </summary>
    public void RemoveCharLiveList(NewBattleBase battlebase) {
        m_CharsLiveList.Remove(battlebase);
        CharLiveCount--;

        if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eDungeon
            || P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.EventRandomGiantBoss
            || P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.EventSummonGiantBoss
            || P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.EventNpcBuy
            || P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.EventNpcPresent) {
            P3GlobalBattleDatas._puzzleController.BattleFriendInit();
        }
    }

    /// <summary>
    /// In a tutorial the friend slot is fixed at 4. Otherwise, while it is still -1, the first of
    /// slots 1 to 4 that is empty or dead is taken; for example, slot 1 alive and slot 2 empty
    /// gives 2. If no slot qualifies it stays -1, and a value already set is kept, so m_arryChars
    /// needs at least five entries.
    /// </summary>
    public void SetFriendSlot() {
        if (PuzzleTutorialMgr.Instance.IsPuzzleTutorial()) {
            friend_slot = 4;
        } else if (friend_slot == -1) {
            for (int i = 1; i <= 4; i++) {
                if (m_arryChars[i] == null) {
                    friend_slot = i;
                    break;
                } else if (m_arryChars[i].IsDeadState()) {
                    friend_slot = i;
                    break;
                }
            }
        }
        Debug.Log("SET FRIEND SLOT : " + friend_slot);
    }

    IEnumerator ChangeScene(bool bResult) {
        yield return new WaitForSeconds(3);
    }

    #region debug section
    // profiling time
    public void AddProfileTimer(string function_name) {

        // Only runs in the Editor. A name already being timed logs a warning and keeps its first
        // start tick.
        if (Application.isEditor) { 
            if (profiler_times.ContainsKey(function_name) == false)
            {
                // TickCount counts milliseconds, so the difference EndProfileTimer reports is
                // elapsed milliseconds.
                profiler_times.Add(function_name, System.Environment.TickCount);
            }
            else
            {
                Debug.Log("Add ProfileTimer Warring : '" + function_name + "' is already defined");
            }
        }

    }

    public void EndProfileTimer(string function_name) {
        if (Application.isEditor) { 
            if (profiler_times.ContainsKey(function_name)) {
                // The elapsed time goes out as a white chat system message and to the log. The
                // name is then removed so it can be timed again.
                string str = "PROFILETIME: [" + function_name + "]" + (System.Environment.TickCount - profiler_times[function_name]);
                PhotonChat.Instance.SystemMessage(str, "FFFFFFFF");
                Debug.Log("PROFILETIME: [" + function_name + "]" + (System.Environment.TickCount - profiler_times[function_name]));
                profiler_times.Remove(function_name);
            } else {
                Debug.Log("EndProfileTimer Warring : Cannot found '" + function_name + "'");
            }
        }

    }

    // profiling time end
    #endregion

    #region 기타
    private void ProfilerTime(float deltaTime) {
    }
    #endregion

    #region 부활
    /// <summary>
    /// The first call after on_help is set clears it, marks help as ended and calls
    /// ChangeCharacter. Later calls return true through on_help_end without switching again, and
    /// the result is false only while neither flag is set.
    /// </summary>
    private bool CheckSummonFriend() {

        if (on_help) {
            on_help = false;
            on_help_end = true;
            ChangeCharacter();

            return true;
        }
        if (on_help_end) {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns true only when every live character's action queue is complete; an empty list gives
    /// true.
    /// </summary>
    private bool IsCharListActionComplete() {
        for (int i = 0; i < m_CharsLiveList.Count; i++) {
            if (m_CharsLiveList[i].BattleAction.actionQueueComplete() == false) {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Runs the same completion check over live enemies, and an empty list again gives true.
    /// </summary>
    private bool IsEnemyListActionComplete() {
        for (int i = 0; i < m_EnemyLiveList.Count; i++) {
            if (m_EnemyLiveList[i].BattleAction.actionQueueComplete() == false) {
                return false;
            }
        }

        return true;
    }
    #endregion

}
