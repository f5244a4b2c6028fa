/*
 * Handles what happens when a battle ends or is left: paying for and applying a revival, leaving
 * castle, PvP, super boss and giant boss battles for another scene, retrying a super boss,
 * applying PvP results and restarting into the next PvP match. Many of these methods are reached
 * by name, through message box callbacks, Invoke or StartCoroutine strings, so renaming one breaks
 * the string that points at it. The exit methods share one pattern: they set P3GlobalDatas scene
 * flags, send a BattleNetWork request when online, and change scene themselves only when offline.
 * Re-entry is blocked by bIsDungeonLock for revival and bIsPvPLock for PvP exits. Character, enemy
 * and assist live lists are reset through BattleObjectAllRestore before most scene changes.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using dralelor;
using CodeStage.AntiCheat.ObscuredTypes;

public partial class NewBattleManager : MonoBehaviour {

    #region Create and Init
    /// <summary>
    /// Starts a revival from the continue button. Three tutorial floors (Normal floor 3, Elite
    /// floor 1, Week floor 1) revive with a shown cost of 0 jewels. Otherwise the player needs at
    /// least JEWEL_COUNT_FOR_BATTLE_CONTINUE jewels. Both paid and tutorial paths schedule
    /// _ReqRevival after 0.4 seconds and then set bIsDungeonLock, so a second press while locked
    /// returns early.
    /// </summary>
    public void ReqRevival()
    {
        if((P3TutorialMgr.TryOpenTutorial( eTutorialType.Scenario3_Clear) && P3GlobalDatas.currTowerType == eTowerType.Normal && P3GlobalDatas.currTowerFloor == 3 ||
            P3TutorialMgr.TryOpenTutorial( eTutorialType.EliteTower1_Clear) && P3GlobalDatas.currTowerType == eTowerType.Elite && P3GlobalDatas.currTowerFloor == 1 ||
            P3TutorialMgr.TryOpenTutorial( eTutorialType.WeekTower1_Clear) && P3GlobalDatas.currTowerType == eTowerType.Week && P3GlobalDatas.currTowerFloor == 1))
        {
            if (bIsDungeonLock)
                return;
            // The gain animation is anchored on the reward panel's continue button, so the reward
            // UI must exist when this runs.
            GameObject btnGo = P3GlobalBattleDatas._puzzlelogic.reward_item_mgr.go_UIReward.GetComponent<UIBattleRewardMgr>().goButtonContinue;
            Transform tBtn = btnGo.transform;
            P3ShowForGainMgr.Instance.ShowForGain(P3ShowForGainMgr.eIconType.iconJewel, 0, tBtn, 21);
            Invoke("_ReqRevival", 0.4f);
            bIsDungeonLock = true;
        }
        else
        if ((int)P3GameMgr.Instance.iJewel >= P3Constant.JEWEL_COUNT_FOR_BATTLE_CONTINUE)
        {
            if (bIsDungeonLock)
                return;
            GameObject btnGo = P3GlobalBattleDatas._puzzlelogic.reward_item_mgr.go_UIReward.GetComponent<UIBattleRewardMgr>().goButtonContinue;
            Transform tBtn = btnGo.transform;
            // Only the negative amount is displayed here; the jewel count itself is not lowered in
            // this method.
            P3ShowForGainMgr.Instance.ShowForGain(P3ShowForGainMgr.eIconType.iconJewel, -P3Constant.JEWEL_COUNT_FOR_BATTLE_CONTINUE, tBtn, 21);
            Invoke("_ReqRevival", 0.4f);
            bIsDungeonLock = true;
        }
        else
        {
            // Not enough jewels: a message box is shown whose close callback is CloseMessageBox on
            // this object.
            SMMgr.ShowMessage(Util.NSL("보석이 부족합니다.", string.Empty), this.gameObject, "CloseMessageBox");
        }
    }

    /// <summary>
    /// Runs 0.4 seconds after ReqRevival. It repeats the tutorial test so tutorial floors always
    /// revive locally, even when online.
    /// </summary>
    void _ReqRevival()
    {
        MusicPlayerMuteOFF();
        if((P3TutorialMgr.TryOpenTutorial( eTutorialType.Scenario3_Clear) && P3GlobalDatas.currTowerType == eTowerType.Normal && P3GlobalDatas.currTowerFloor == 3 ||
            P3TutorialMgr.TryOpenTutorial( eTutorialType.EliteTower1_Clear) && P3GlobalDatas.currTowerType == eTowerType.Elite && P3GlobalDatas.currTowerFloor == 1 ||
            P3TutorialMgr.TryOpenTutorial( eTutorialType.WeekTower1_Clear) && P3GlobalDatas.currTowerType == eTowerType.Week && P3GlobalDatas.currTowerFloor == 1))
        {
            PlayerReviveAll();
            return;
        }

        // Online, the revival is requested from the server instead of reviving directly. Offline,
        // the party is revived at once.
        if ( BattleNetWork.Instance.IsConnectOnline() )
        {
            BattleNetWork.Instance.ReqRevival();
        }
        else
        {
            PlayerReviveAll();
        }
    }
    
    /// <summary>
    /// Applies the server's revival answer. The defeat panel is closed first in both cases. On
    /// success the jewel count is overwritten with the server's current_cash, and PlayerReviveAll
    /// is named as the message box callback, so the party revives only when that message is closed.
    /// On failure the callback is GoToMainScene.
    /// </summary>
    public void Res_Revival(ResRevival res)
    {

        P3GlobalBattleDatas._puzzleController.CloseDefeat();
        if ( res.result == ResRevival.ResultCode.SUCCEEDED )
        {
            P3GameMgr.Instance.iJewel = res.current_cash;
            SMMgr.ShowMessage(Util.NSL("이어하기를 시작합니다.", string.Empty), this.gameObject, "PlayerReviveAll");
            instance.MusicPlayerMuteOFF();
        }
        else
        {
            SMMgr.ShowMessage(Util.NSL("이어하기를 진행할 수 없습니다. 메인 창으로 돌아갑니다.", string.Empty), this.gameObject, "GoToMainScene");
        }
    }

    public void ClosePvPMessageBox() { SMMgr.CloseMessage(); }

    /// <summary>
    /// Resets every unit in the character, enemy and assist live lists. For each one it returns its
    /// keep-alive effect to the memory pool, clears its battle data and, only when it has a _Bone,
    /// restores the original materials. Units already removed from the live lists are not touched.
    /// </summary>
    void BattleObjectAllRestore()
    {
        for (int i = 0; i < m_CharsLiveList.Count; i++)
        {
            m_CharsLiveList[i].ReturnKeepAliveEffectToMemoryPool();
            m_CharsLiveList[i].ResetBattleData();
            if(m_CharsLiveList[i]._Bone != null) {
                m_CharsLiveList[i]._Bone.RestoreOriginalMaterials();
            }
        }
        
        for (int i = 0; i < m_EnemyLiveList.Count; i++)
        {
            m_EnemyLiveList[i].ReturnKeepAliveEffectToMemoryPool();
            m_EnemyLiveList[i].ResetBattleData();
            if(m_EnemyLiveList[i]._Bone != null) {
                m_EnemyLiveList[i]._Bone.RestoreOriginalMaterials();
            }
        }
        
        for (int i = 0; i < m_AssistLiveList.Count; i++)
        {
            m_AssistLiveList[i].ReturnKeepAliveEffectToMemoryPool();
            m_AssistLiveList[i].ResetBattleData();
            if(m_AssistLiveList[i]._Bone != null) {
                m_AssistLiveList[i]._Bone.RestoreOriginalMaterials();
            }
        }
    }

    /// <summary>
    /// Sets the dungeon start flag, the Castle tower type and the dungeon scene type before loading
    /// the main scene, so the values are in place when the scene change begins.
    /// </summary>
    public void CloseCastle_GoMainScene()
    {
        P3GlobalDatas.bStartPanelDungeon = true;
        P3GlobalDatas.currTowerType = eTowerType.Castle;
        P3GlobalDatas.BattleSceneType = BattleSceneDefine.cSceneType.eDungeon;
        PanelBorderMgr.Instance.ChangeScene("MainScene_New", false);
    }

    /// <summary>
    /// Ignored while bIsPvPLock is set, which is between starting a new match search and
    /// PvPCloseMessageBox. ReqPvPOut is called whether or not the game is online. Only the offline
    /// path changes scene here.
    /// </summary>
    public void ClosePvPMessageBox_GoMainScene()
    {
        if(bIsPvPLock)
            return;

        SMMgr.CloseMessage();

        BattleNetWork.Instance.ReqPvPOut();

        P3GlobalDatas.bStartPanelDungeon = true;
        P3GlobalDatas.currTowerType = eTowerType.PVP;
        P3GlobalDatas.BattleSceneType = BattleSceneDefine.cSceneType.eDungeon;
        if(!BattleNetWork.Instance.IsConnectOnline())
            PanelBorderMgr.Instance.ChangeScene("MainScene_New", false);
    }

    /// <summary>
    /// Leaves the super boss entry prompt and goes back toward the dungeon. When online, the
    /// floor-out request is sent and the scene is not changed here.
    /// </summary>
    public void CloseSuperBossEnter_GoMainScene()
    {
        P3GlobalBattleDatas._superbossbase.CloseMessage();
        if(BattleNetWork.Instance.IsConnectOnline()) {
            BattleNetWork.Instance.ReqDungeonFloorOut();
        }
        
        P3GlobalDatas.BattleSceneType = BattleSceneDefine.cSceneType.eDungeon;
        
        BattleObjectAllRestore();
        ReturnCharacterAniObject();
        ReturnEnemyCharacterAniObject();
        // If player battle effects are reused, only enemy effects leave the pool. Otherwise the
        // whole memory pool is cleared.
        if(P3GlobalDatas.bReUsePlayerBattleEffect)
            MemoryPool.instance.ClearEnemyEffectForBattle();
        else
            MemoryPool.instance.Clear();
        
        if(!BattleNetWork.Instance.IsConnectOnline()) {
            PanelBorderMgr.Instance.ChangeScene("MainScene_New", false);
        }
    }

    /// <summary>
    /// Accepts the super boss prompt. When online, it sends the floor-out request and the scene
    /// type is set to eSuperBoss, but only the offline path loads SuperBossScene directly.
    /// </summary>
    public void AttackSuperBoss()
    {
        P3GlobalBattleDatas._superbossbase.CloseMessage();
        if(BattleNetWork.Instance.IsConnectOnline()) {
            BattleNetWork.Instance.ReqDungeonFloorOut();
        }

        P3GlobalDatas.BattleSceneType = BattleSceneDefine.cSceneType.eSuperBoss;
        if (!BattleNetWork.Instance.IsConnectOnline()) {
            PanelBorderMgr.Instance.ChangeScene("SuperBossScene", false);
        }
    }

    /// <summary>
    /// Sets the giant boss scene type. The scene is loaded here only when offline.
    /// </summary>
    public void GotoGaintBoss()
    {
        P3GlobalDatas.BattleSceneType = BattleSceneDefine.cSceneType.eGiantBoss;
        if (!BattleNetWork.Instance.IsConnectOnline()) {
            PanelBorderMgr.Instance.ChangeScene("GaintBossScene", false);
        }
    }
    
    /// <summary>
    /// Same pattern as GotoGaintBoss, for the wave scene.
    /// </summary>
    public void GotoWave()
    {
        P3GlobalDatas.BattleSceneType = BattleSceneDefine.cSceneType.eWave;
        if (!BattleNetWork.Instance.IsConnectOnline()) {
            PanelBorderMgr.Instance.ChangeScene("WaveScene", false);
        }
    }

    /// <summary>
    /// Leaves a finished super boss battle. is_retry is cleared so this exit is not treated as a
    /// retry. The out request is sent only when online, and the scene changes here only when
    /// offline.
    /// </summary>
    public void CloseSuperBossMessageBox_GoMainScene()
    {
        instance.MusicPlayerMuteOFF();

        P3GlobalBattleDatas._superbossbase.CloseMessage();
        P3GlobalBattleDatas._superbossbase.is_retry = false;
        
        if(BattleNetWork.Instance.IsConnectOnline()) {
            BattleNetWork.Instance.ReqSuperBossOut();
        }
        
        P3GlobalDatas.BattleSceneType = BattleSceneDefine.cSceneType.eDungeon;
        BattleObjectAllRestore();
        ReturnCharacterAniObject();
        ReturnEnemyCharacterAniObject();

        //슈퍼보스 모두 사용자의 경우 메모리풀에서 데이타를 제거해 줌.
        P3AniObjectMgr.Instance.ClearUnUsedAniObjects();
        // Runs after the ani objects were returned and unused ones cleared, so the assets they
        // held can be unloaded.
        Resources.UnloadUnusedAssets();

        if (!BattleNetWork.Instance.IsConnectOnline()) {
            PanelBorderMgr.Instance.ChangeScene("MainScene_New", false);
        }
    }

    /// <summary>
    /// Leaves an event giant boss battle. Its phase is reset, units are restored, monster ani
    /// objects and unused assets are released, and then GoToMainScene runs whether online or not.
    /// </summary>
    public void CloseEventGiantBossMessageBox_GoMainScene()
    {
        P3GlobalBattleDatas._superbossbase.CloseMessage();
        P3GlobalBattleDatas._superbossbase.is_retry = false;

        P3GameMgr.Instance.eventgiantBossMgr.ResetPhase();
        instance.MusicPlayerMuteOFF();


        BattleObjectAllRestore();
        P3AniObjectMgr.Instance.ClearUnUsedAniObjectsForMonster();
        Resources.UnloadUnusedAssets();

        GoToMainScene();
    }
    /// <summary>
    /// Same as the event version, but it resets _giantBossMgr and does not touch the super boss
    /// message state.
    /// </summary>
    public void CloseGiantBossMessageBox_GoMainScene()
    {
        _giantBossMgr.ResetPhase();
        instance.MusicPlayerMuteOFF();


        BattleObjectAllRestore();
        P3AniObjectMgr.Instance.ClearUnUsedAniObjectsForMonster();
        Resources.UnloadUnusedAssets();

        GoToMainScene();
    }

    public void CloseSuperBossMessageBox_Reward()
    {
        P3GlobalBattleDatas._superbossbase.ui_super_boss_result.OnClickReward();
    }

    /// <summary>
    /// Retry button on the super boss result. The checks run in order: clears left, then summon key
    /// or jewel cost, then the lock. Each failure returns before anything is paid. Example: with
    /// fewer keys than DEFAULT_SUPERBOSS_KEY_COUNT_FOR_SUMMON and at least WANTED_GO_JEWEL_COUNT
    /// jewels, bUseJewelForSuperBossGo is set and jewels become the cost.
    /// </summary>
    public void RetrySuperBossMessageBox()
    {
        instance.MusicPlayerMuteOFF();

        TestLogResult(false);

        if(P3GameMgr.Instance.currSuperBoss.iClearableCount <= 0) {
            SystemMsgMgr.Instance.ShowMessage(Util.NSL("알림", string.Empty), Util.NSL("이미 퇴치한 토끼단입니다.", string.Empty),
                SystemMsgMgr.Instance.gameObject, "CloseMessage");
            return;
        }
        
        if(P3GameMgr.Instance.iSuperBossSummonKey < P3Constant.DEFAULT_SUPERBOSS_KEY_COUNT_FOR_SUMMON) 
        {
            if(P3GameMgr.Instance.iJewel >= P3Constant.WANTED_GO_JEWEL_COUNT) 
                P3GlobalDatas.bUseJewelForSuperBossGo = true;
            else {
                SystemMsgMgr.Instance.ShowMessage(Util.NSL("알림", string.Empty), string.Format(Util.NSL("보석이 부족합니다. 진행할 수 없습니다.\n(필요한 보석개수:{0})", string.Empty), P3Constant.WANTED_GO_JEWEL_COUNT) , 
                    SystemMsgMgr.Instance.gameObject, "CloseMessage");
                return;
            }
        }

        // Stops a second retry while the boss lock is set or a GoToSuperBossScene call is already
        // scheduled.
        if(P3GlobalBattleDatas._superbossbase.bIsSuperBossLock || IsInvoking("GoToSuperBossScene"))
            return;

        P3GameMgr.Instance.currSuperBoss.iTotalDamage = 0;
        
        // Only offline play deducts the cost locally. Online, the count is left for the server to
        // update.
        if(!BattleNetWork.Instance.IsConnectOnline()) {
            if(P3GlobalDatas.bUseJewelForSuperBossGo) {
                P3GameMgr.Instance.iJewel -= P3Constant.WANTED_GO_JEWEL_COUNT;
            }
            else {
                P3GameMgr.Instance.iSuperBossSummonKey -= P3Constant.DEFAULT_SUPERBOSS_KEY_COUNT_FOR_SUMMON;
            }
        }

        if(!P3GlobalBattleDatas._superbossbase.bIsSuperBossLock)
        {
            var restbtn = P3GlobalBattleDatas._superbossbase.ui_super_boss_result.GetComponent<UIBattleSuperBossResultMgr>().goButtonRetry;
            Transform tBtn = restbtn.transform;
            if(P3GlobalDatas.bUseJewelForSuperBossGo) {
                P3ShowForGainMgr.Instance.ShowForGain( P3ShowForGainMgr.eIconType.iconJewel, -P3Constant.WANTED_GO_JEWEL_COUNT, tBtn, 21);
            } else {
                P3ShowForGainMgr.Instance.ShowForGain( P3ShowForGainMgr.eIconType.iconSuperBossKey, -P3Constant.DEFAULT_SUPERBOSS_KEY_COUNT_FOR_SUMMON, tBtn, 21);
            }
            // ReqSuperBossOut is sent with is_retry true. Offline, is_retry is cleared again and
            // the scene loads after 0.4 seconds, the same delay used for the revival gain
            // animation.
            P3GlobalBattleDatas._superbossbase.is_retry = true;
            BattleNetWork.Instance.ReqSuperBossOut();
            if(!BattleNetWork.Instance.IsConnectOnline()) {
                P3GlobalBattleDatas._superbossbase.is_retry = false;
                Invoke("GoToSuperBossScene", 0.4f);
            }
        }
    }
    
    /// <summary>
    /// Restores units and returns the player ani objects, then loads SuperBossScene with the super
    /// boss scene type. Enemy ani objects are not returned here.
    /// </summary>
    public void GoToSuperBossScene()
    {
        BattleObjectAllRestore();
        ReturnCharacterAniObject();
        
        P3GlobalDatas.BattleSceneType = BattleSceneDefine.cSceneType.eSuperBoss;
        PanelBorderMgr.Instance.ChangeScene("SuperBossScene", false);
    }

    /// <summary>
    /// Ani objects are returned before the castle result panel is shown. Unused ani objects are
    /// cleared last, keeping those of the party members.
    /// </summary>
    public void DevilCastleResult()
    {
        ReturnCharacterAniObject();
        ReturnEnemyCharacterAniObject();

        P3GlobalDatas.scriptPanelCastleResultMgr.gameObject.SetActive(true);
        P3GlobalDatas.scriptPanelCastleResultMgr.Init();
        
        P3AniObjectMgr.Instance.ClearUnUsedAniObjectsExceptPartyMember();
    }

    /// <summary>
    /// Applies a PvP result. It builds a league label for analytics, counts party members above 1
    /// hp, reports the battle, detects league or grade changes, stores every result field in
    /// pvpMgr, and then shows the result panel plus a promotion or demotion popup.
    /// </summary>
    public void ResPvPResult(ResPvPResult res)
    {
        string leagueText = string.Empty;
        ePvPLeague currLeague = (ePvPLeague)res.pvp_league;
        // A league outside the six cases leaves leagueText empty.
        switch (currLeague)
        {
            case ePvPLeague.BRONZE:
                leagueText = string.Format("브론즈{0}", res.pvp_league_grade);
                break;
            case ePvPLeague.SILVER:
                leagueText = string.Format("실버{0}", res.pvp_league_grade);
                break;
            case ePvPLeague.GOLD:
                leagueText = string.Format("골드{0}", res.pvp_league_grade);
                break;
            case ePvPLeague.PLATINUM:
                leagueText = string.Format("플래티넘{0}", res.pvp_league_grade);
                break;
            case ePvPLeague.DIAMOND:
                leagueText = string.Format("다이아몬드{0}", res.pvp_league_grade);
                break;
            case ePvPLeague.CHALLENGER:
                leagueText = string.Format("챌린저{0}", res.pvp_league_grade);
                break;
        }

        int liveMemberCount = 0;
        for (int i = 0; i < m_CharsLiveList.Count; i++)
        {
            if((float)m_CharsLiveList[i].hp > 1.0f) {
                liveMemberCount ++;
            }
        }

        // A turbo mode value of 3 is reported as EXTREME_MAX. Other values pass through as their
        // integer.
        int battleSpeed = (int)P3GlobalDatas.GetBattleTurboMode();
        if(battleSpeed == 3)
        {
            battleSpeed = (int)eTurboSpeed.EXTREME_MAX;
        }
        
        P3FlurryAnalytics.Instance.PVP( P3GameMgr.Instance.account.userLevel, leagueText, System.Convert.ToInt32(res.is_win), res.clear_time, battleSpeed, liveMemberCount);

        bool bLeagueChanged = false;
        bool bPromotion = false;
        // The stored league and grade are compared before being overwritten below. A lower new
        // league value, or the same league with a lower grade, counts as promotion. Example:
        // stored GOLD grade 3, new GOLD grade 2 gives bPromotion true.
        if(P3GameMgr.Instance.pvpMgr.leagueType != (ePvPLeague)res.pvp_league || P3GameMgr.Instance.pvpMgr.iLeagueGrade != res.pvp_league_grade) {
            bLeagueChanged = true;

            if(P3GameMgr.Instance.pvpMgr.leagueType > (ePvPLeague)res.pvp_league) {
                bPromotion = true;
            }
            else if(P3GameMgr.Instance.pvpMgr.leagueType < (ePvPLeague)res.pvp_league) {
                bPromotion = false;
            }
            else {
                if(P3GameMgr.Instance.pvpMgr.iLeagueGrade > res.pvp_league_grade) {
                    bPromotion = true;
                }
                else {
                    bPromotion = false;
                }
            }
        }

        P3GameMgr.Instance.pvpMgr.leagueType = (ePvPLeague)res.pvp_league;
        P3GameMgr.Instance.pvpMgr.iLeagueGrade = res.pvp_league_grade;
        P3GameMgr.Instance.pvpMgr.iRS = res.rs;
        P3GameMgr.Instance.pvpMgr.isWinAtLastPVP = res.is_win;
        P3GameMgr.Instance.pvpMgr.iVS_lose = res.lose;
        P3GameMgr.Instance.pvpMgr.iVS_win = res.win;
        P3GameMgr.Instance.pvpMgr.iGainRSAtLastPVP = res.gain_rs;
        P3GameMgr.Instance.pvpMgr.iGainDPAtLastPVP = res.gain_dp;

        P3GameMgr.Instance.pvpMgr.continue_count = res.continue_count;
        P3GameMgr.Instance.pvpMgr.continue_status = res.continue_status;

        P3GameMgr.Instance.UpdateDP(res.current_dp);
        P3GameMgr.Instance.UpdateBP(res.current_bp);

        
        P3GameMgr.Instance.pvpMgr.iGainPVPPoint = res.gain_pvp_point;
        // The PvP point total is updated only when points were gained. iGainPVPPoint is stored
        // even when it is 0.
        if(res.gain_pvp_point > 0) {
            P3GameMgr.Instance.UpdatePP(res.current_pvp_point);
        }

        ReturnCharacterAniObject();
        ReturnEnemyCharacterAniObject();

        P3GlobalDatas.scriptPanelPVPResultMgr.gameObject.SetActive(true);
        P3GlobalDatas.scriptPanelPVPResultMgr.Init();

        // A popup appears only for a win with promotion or a loss without promotion. A change in
        // any other combination shows nothing.
        if(bLeagueChanged) {
            if(res.is_win == true && bPromotion == true) {
                //win
                SMMgr.ShowPVPPromotion(true, this.gameObject, "ClosePvPMessageBox");
            }
            else
            if(res.is_win == false && bPromotion == false) {
                //lose
                SMMgr.ShowPVPPromotion(false, this.gameObject, "ClosePvPMessageBox");
            }
        }

        P3AniObjectMgr.Instance.ClearUnUsedAniObjectsExceptPartyMember();
    }


    /// <summary>
    /// Starts the next PvP search from the result box. With 0 BP or less, the box is replaced by a
    /// message whose callback returns to the main scene through ClosePvPMessageBox_GoMainScene.
    /// </summary>
    public void ClosePvpMessageBox_FindNextPvP()
    {
        if(bIsPvPLock)
            return;

        if (P3GameMgr.Instance.iBP <= 0)
        {
            SMMgr.CloseMessage();
            SMMgr.ShowMessage(Util.NSL("알림", string.Empty), Util.NSL("BP가 부족합니다. 진행할 수 없습니다.", string.Empty), this.gameObject, "ClosePvPMessageBox_GoMainScene");
            return;
        }
        if (BattleNetWork.Instance.IsConnectOnline())
            BattleNetWork.Instance.ReqPvPMatching();

        // The matching popup's close callback is PvPCloseMessageBox, which is what clears
        // bIsPvPLock. The retry button on that popup shows a cost of 1 BP.
        SMMgr.ShowPVPMatchingStart(this.gameObject, "PvPCloseMessageBox");
        GameObject popupWinodw = SMMgr.CurrentWindow;

        GameObject retryBtn = popupWinodw.GetComponent<SystemMsgPVPResultMgr>().goButtonRetry;
        Transform tBtn = retryBtn.transform;
        P3ShowForGainMgr.Instance.ShowForGain(P3ShowForGainMgr.eIconType.iconBP, -1, tBtn, 21);

        bIsPvPLock = true;
    }

    void PvPCloseMessageBox()
    {
        bIsPvPLock = false;
        SMMgr.CloseMessage();
    }

    public void AniUpdateForPvP()
    {
        AniUpdate();
        AniUpdate_PvPEnemy();
    }

    /// <summary>
    /// Sets PvP game speed before asking the server to start the match.
    /// </summary>
    public void FristPVPStart()
    {
        P3GlobalDatas.SetGameSpeedForPvP();
        BattleNetWork.Instance.ReqReqPvPStart();
    }

    public void RestartPVP()
    {
        StartCoroutine("StartPVPAction");
    }

    /// <summary>
    /// Rebuilds the field for another PvP match. It resets the party and formation, destroys every
    /// enemy object, frees enemy effects and assets, rebuilds the party display, then plays the
    /// panel sequence on timed waits: 2s, then 1s, then 5s, then state_per_delay. After that
    /// ReadyPVP and CreatePvpEnemy build the new fight, and PvpStart sends the start request at the
    /// end.
    /// </summary>
    IEnumerator StartPVPAction()
    {
        //행동 중지
        ReturnEnemyCharacterAniObject();

        //팀 버프 초기화
        //클리어 스킬 초기화
        for (int i = 0; i < m_CharsList.Count; i++) {
            m_CharsList[i].ReturnKeepAliveEffectToMemoryPool();
            m_CharsList[i].ResetBattleData(); 
            m_CharsList[i].ResetFormation(); 
            int Heroindex = m_CharsList[i].iBattleSlotIndex;
            // Each hero's formation image is refreshed by its battle slot index, so
            // iBattleSlotIndex must be a valid index into aScriptUIBattleHeroMgr.
            NewBattleManager.Instance.uiBattleBottomMgr.aScriptUIBattleHeroMgr[Heroindex].UpdateFormationImage();
        }
        

        //팀 버프 설정
        FormationBonus();

        ResetResultAniFlag();

        //적 데이터 제거
        for (int i = 0; i < 4; i++) {
            // Clears enemy slots 1 to 4. Slot 0 of m_arryEnemys is left as it is.
            m_arryEnemys[i+1] = null;
        }
        for (int i = 0; i < m_EnemyList.Count; i++)
        {
            int index = m_EnemyList[i].iBattleSlotIndex;

            var enemy = NewBattleManager.Instance.uiBattleHpMgr;

            // Each enemy HP gauge is moved back under the shared monster HP root, rescaled and
            // hidden before its enemy's GameObject is destroyed.
            enemy.EnemyGage[index].transform.parent = enemy.goRootMonsterHP.transform;
            enemy.MonsterHpGage[index].transform.localScale = Vector3.one;
            enemy.SetActiveEnemyGage(index, false);

            m_EnemyList[i]._BattleAction.DeathClearAction();
            m_EnemyList[i].ResetBattleData();
            m_EnemyList[i].ReturnShadowObj();
            m_EnemyList[i]._Bone = null;
            GameObject.DestroyObject(m_EnemyList[i].gameObject);
        }
        // The lists and EnemyLiveCount are cleared only after the loop, because the loop reads
        // m_EnemyList.
        m_EnemyList.Clear();
        m_EnemyLiveList.Clear();
        EnemyLiveCount = 0;

        MemoryPool.instance.ClearEnemyEffectForBattle();
        Debug.Log("ClearEnemyEffect");
        Resources.UnloadUnusedAssets();
        Debug.Log("UnloadUnusedAssets");
        
        UpdateSkillComboForFormation(0);

        CreatePvpCharSimple();

        yield return new WaitForSeconds(2.0f);




        //좌측상단 PVP 데이터 업데이트
        panelPVPResultMgr.UpdatePVPEnemyParty();


        panelPVPResultMgr.PlayPvPBattleIdleAnimation();

        SMMgr.CloseMessage();
        yield return new WaitForSeconds(1.0f);
        
        panelPVPResultMgr.PanelMoveAction();

        yield return new WaitForSeconds(5.0f);

        panelPVPResultMgr.PartyMemberAniObjectToMgr();


        //필드 정리 끝.
        yield return new WaitForSeconds(state_per_delay);




        ReadyPVP();

        CreatePvpEnemy();

        AniUpdate();

        // Skill priorities are set up after CreatePvpEnemy and AniUpdate, so both sides exist when
        // the priorities are built.
        PlayerNewAutoSkillMgr.NewInitSkillPriority(true);
        EnemyNewAutoSkillMgr.NewInitSkillPriority(false);
        ResetNewAutoSkillMgr();

        UpdatePvpInfo();

        yield return new WaitForSeconds(state_per_delay);

        UpdateHpUI();

        yield return new WaitForSeconds(0.5f);
        
        PvpStart();
    }

    void PvpStart()
    {
        BattleNetWork.Instance.ReqReqPvPStart();
    }

    /// <summary>
    /// Resets battle state for a PvP fight. Old enemies are reset and dropped, all action queues
    /// and attackers are cleared, and each party member gets a new character object, reset data,
    /// full hp and a place in m_CharsLiveList. Afterwards CharLiveCount equals m_CharsList.Count.
    /// </summary>
    public void ReadyPVP()
    {
        for (int i = 0; i < m_EnemyList.Count; i++) {
            // Null entries are skipped, but the list is cleared afterwards anyway.
            if(m_EnemyList[i] != null) {
                int Monsterindex = m_EnemyList[i].iBattleSlotIndex;
                uiBattleHpMgr.EnemyGage[Monsterindex].transform.parent = uiBattleHpMgr.goRootMonsterHP.transform;
                uiBattleHpMgr.SetActiveEnemyGage(Monsterindex, false);
                m_EnemyList[i].ResetBattleData();
                m_EnemyList[i].ReturnShadowObj();
            }
        }
        m_EnemyList.Clear();
        m_EnemyLiveList.Clear();
        m_CharsLiveList.Clear();

        AttackQueue.Clear();
        SkillReservedQueue.Clear();
        SkillQueue.Clear();
        PartyPositionQueue.Clear();

        
        EnemyLiveCount = 0;
        CharLiveCount = 0;
        Attacker = null;
        SkillAttacker = null;

        for(int i = 0; i < m_CharsList.Count; i++) {
            GameObject newgo = Util.AddCharacterObject((P3Character)m_CharsList[i]._P3Base, m_CharsList[i]._Animator.transform, true, null, true);
            InitUserPlayerPosition(newgo);
            m_CharsList[i].ReturnKeepAliveEffectToMemoryPool();
            m_CharsList[i].ResetBattleData();
            m_CharsList[i].ResetFormation();
            m_CharsList[i].LiveScaleChange();
            m_CharsList[i].SetStateAniName(eSkillEffectType._None);

            m_CharsList[i].InitHP();
            m_CharsList[i].SetShadowActive(true);
            m_CharsLiveList.Add(m_CharsList[i]);

            CharLiveCount ++;
        }
        // Runs after every member's ResetFormation, so the formation bonus is applied to the reset
        // state.
        FormationBonus();
    }

    public void WantedBattleStart()
    {
        BattleNetWork.Instance.ReqSuperBossBattleStart();
    }

    public void ResSuperBossResult(ResSuperBossBattleResult res)
    {
        // Names the close callback. With CurrUIRenewal it opens the reward view instead of
        // returning to the main scene.
        string restart_fucom = "CloseSuperBossMessageBox_GoMainScene";
                
        if(CurrUIRenewal)
            restart_fucom = "CloseSuperBossMessageBox_Reward";

        // Both branches pass the same callbacks and total damage. Only the stored state, Win or
        // Lose, differs.
        if(res.is_win) {    
            P3GameMgr.Instance.currSuperBoss.state = eSuperBossState.Win;
            P3GlobalBattleDatas._superbossbase.ShowSuperBossResult(P3GameMgr.Instance.currSuperBoss, res.is_win, null, 
                                                                   (int)P3GameMgr.Instance.currSuperBoss.iTotalDamage,
                                                                   this.gameObject, restart_fucom, 
                                                                   "CloseSuperBossMessageBox_GoMainScene", "RetrySuperBossMessageBox");
        }
        else {
            P3GameMgr.Instance.currSuperBoss.state = eSuperBossState.Lose;
            P3GlobalBattleDatas._superbossbase.ShowSuperBossResult(P3GameMgr.Instance.currSuperBoss, res.is_win, null, 
                                                                   (int)P3GameMgr.Instance.currSuperBoss.iTotalDamage,
                                                                   this.gameObject, restart_fucom, 
                                                                   "CloseSuperBossMessageBox_GoMainScene", "RetrySuperBossMessageBox");
        }
    }
    
    /// <summary>
    /// Returns one player's share of assist damage. The row ratio[player_count - 1] gives each
    /// player's fraction, and each share is cut to an int when subtracted. The last index also gets
    /// whatever damage is left over. player_count must be 1 to 4 and index below player_count.
    /// Example: damage 7 for 2 players gives 4.2 and 2.8, leaving 7 - 4 - 2 = 1. Index 0 returns 4
    /// and index 1 returns (int)3.8 = 3, for a total of 7.
    /// </summary>
    public int DiviveAssistDamage(int player_count, int index, int damage)
    {
        float[,] ratio = new float[,] { {1.0f, 0f, 0f, 0f }, 
                                        {0.6f, 0.4f, 0f, 0f }, 
                                        {0.3f, 0.37f, 0.33f, 0f }, 
                                        {0.3f, 0.2f, 0.24f, 0.26f }, 
        };
            
        float[] out_dmg = new float[4];
        
        float current = damage;
        for (int i = 0; i < player_count; i++)
        {
            out_dmg[i] = ratio[player_count - 1, i] * damage;
            current -= (int)out_dmg[i];
        }

        if (index == player_count - 1)
            out_dmg[index] += current;
        
        Debug.Log("AssistDamage : player_count " + player_count + ", index " + index + ", damage " + out_dmg[index]);
        return (int)out_dmg[index];
    }

    /// <summary>
    /// Estimates super boss damage from team stats against the first live enemy's attack. Example:
    /// att 200, enemy att 100, hp 1000 gives value1 80, value2 20, times 50, so dmg = ceil(80 * 50
    /// * 2) = 8000. def is only logged. m_EnemyLiveList must not be empty.
    /// </summary>
    int GetSuperBossDamageForClient()
    {
        int dmg = 0;
        int att = P3GlobalBattleDatas._puzzlelogic.team_att;
        int def = P3GlobalBattleDatas._puzzlelogic.team_def;
        int hp = P3GlobalBattleDatas._puzzlelogic.team_hp;
        int enm_att = (int)m_EnemyLiveList[0].Stat_Attack;
        float value1 = (float)att / (float)enm_att * 40;
        float value2 = (float)enm_att / (float)att * 40;
        float times = hp / value2;
        dmg = Mathf.CeilToInt(value1 * times * 2 );

        Debug.Log("GetSuperBossDamageForClient(): Damage " + dmg + " Att: " + att + " Def: " + def);
        return dmg;
    }

    /// <summary>
    /// Sets up the enemy leader in slot 1 from monster data. Leader must be a BattleMonster, or the
    /// cast throws. Online uses the full server record; offline builds from code and level only. A
    /// monster with hero_index above 0 is drawn with a character ani object.
    /// </summary>
    public void SetLeaderDataMonsterForServer(dralelor.Monster _monster, NewBattleBase Leader)
    {
        int leaderIndex = 1;
        Leader.UserType = eUserType.Enemy;
        Leader.PlayerType = ePlayerType.Monster;

        BattleMonster bm = (BattleMonster)Leader;
        
        if ( BattleNetWork.Instance.IsConnectOnline() )
        {
            bm.InitMonsterDataForServer(_monster, null);
        }
        else
        {
            bm.InitMonsterData(_monster.code, _monster.level, null);
        }
        
        P3Monster monsterBase = (P3Monster)bm._P3Base;
        monsterBase.iSN = _monster.sn;
        
        Leader.iBattleSlotIndex = leaderIndex;
        Leader.iBattleOrderIndex = arrayOrderValues[leaderIndex];
        Debug.Log("SetLeaderDataMonsterForServer =" + _monster.stat.hp);

        if (monsterBase.hero_index > 0)
        {
            bm.AniObjType = eAniObjType.Character;
        }
        else
        {
            bm.AniObjType = eAniObjType.Monster;
        }
    }

    public int GetMemberCount()
    {
        return m_CharsList.Count;
    }
    #endregion

    #region Control
    public bool IsEnemyAllDead()
    {
        // The result is true only when m_EnemyLiveList holds no entries.
        bool isDead = true;
        if (m_EnemyLiveList.Count > 0)
            isDead = false;

        for(int i = 0; i < m_EnemyLiveList.Count; i++) {
            if((float)m_EnemyLiveList[i].hp > 0) {
                isDead = false;
            }
        }
        return isDead;
    }

    /// <summary>
    /// Returns true only for an index from 0 to 3 that is inside m_CharsList, refers to a non-null
    /// member and has hp above 0.
    /// </summary>
    public bool IsAlive(int index)
    {
        bool result = false;
        if (m_CharsList.Count > index && index >= 0 && index < 4)
        {
            if (index < m_CharsList.Count)
            {
                if (m_CharsList[index] != null)
                {
                    if ((float)m_CharsList[index].hp > 0)
                        result = true;
                }
            }
        }

        return result;
    }
    #endregion
    #region System
    /// <summary>
    /// Closes the message and starts the ChangeScene coroutine by name, passing true.
    /// </summary>
    void CloseCallback()
    {
        SMMgr.CloseMessage();
        StartCoroutine("ChangeScene", true); 
    }
    #endregion

    void CloseMessageBox()
    {
        SMMgr.CloseMessage();
    }
    #region End Action
    /// <summary>
    /// Queues an HP display action for every party member, including dead ones, and for each live
    /// enemy. Both GameStateStart and the panel cleanup are scheduled after the delay returned by
    /// BattleStartScreenEffect.
    /// </summary>
    public void PvpScreenEffectStart()
    {
        for(int a = 0; a < m_CharsList.Count; a++) {
            SingleAction action = new SingleAction();
            action.InitSingAction(m_CharsList[a]);
            ActionController.MakeAction(eBattleActionType.HP_ON_ACTION, action);
        }
        for(int a = 0; a < m_EnemyLiveList.Count; a++) {
            SingleAction action = new SingleAction();
            action.InitSingAction(m_EnemyLiveList[a]);
            ActionController.MakeAction(eBattleActionType.HP_ON_ACTION, action);
        }

        float delay = BattleStartScreenEffect();
        Invoke("GameStateStart", delay);
        Invoke("ClearPanelPvpCharacterData", delay);
    }

    public void ClearPanelPvpCharacterData()
    {
        panelPVPResultMgr.PartyMemberAniObjectToMgr();
        panelPVPResultMgr.ClearCharacterDatas();
    }
    /// <summary>
    /// Sends the battle start request that matches the scene: event or regular giant boss, or the
    /// abyss dungeon for waves. ContinueBattleStartForWaveAndGaint is scheduled 1.3 seconds later
    /// for every scene type, even when no request was sent.
    /// </summary>
    public void InvokeSeSetStartForWaveAndGaint()
    {
        if(P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eGiantBoss) {
            if(P3GlobalDatas.currTowerType == eTowerType.EventGiant)
                BattleNetWork.Instance.ReqEventGiantBossBattleStart();
            else
                BattleNetWork.Instance.ReqGiantBossBattleStart();
        }
        else
        if(P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eWave) {
            BattleNetWork.Instance.ReqAbyssDungeonBattleStart();
        }
        
        Invoke("ContinueBattleStartForWaveAndGaint", 1.3f);
    }
    #endregion
}
