/*
 * Sets up unit positions for each battle type, plays the timed screen effects that open a battle,
 * and then starts combat through GameStateStart. The Init*BattlePosition methods queue per-unit
 * actions on ActionController (scale, move to slot, delay, show HP gauge). Most of them then ask
 * BattleStartScreenEffect how long its scheduled effects take and delay GameStateStart by that
 * many seconds; the PvP, giant-continue, devil-castle and wave entry points use fixed delays
 * instead. Every overlay change goes through ScreenFade, which tints spriteSkillFade either at
 * once or through an iTween tween. The rest of the file holds party HP and skill queries, BGM
 * selection per scene type, and read-only accessors.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public partial class NewBattleManager : MonoBehaviour
{
  /// <summary>
  /// Walks only slots 1 to 4 of m_arryEnemys and leaves slot 0 alone. Each filled slot gets an
  /// HP_ON_ACTION queued, and each empty slot has its enemy gauge hidden. Nothing is moved here;
  /// the PvP, giant boss, super boss and continue paths all reuse it.
  /// </summary>
  public void InitPvpEnemyPartyBattlePosition()
  {
    for (int i = 1; i <= 4; i++)
    {
      if (this.m_arryEnemys[i] != null)
      {
        SingleAction singleAction = new SingleAction();
        singleAction.InitSingAction(this.m_arryEnemys[i]);
        ActionController.MakeAction(eBattleActionType.HP_ON_ACTION, singleAction);
      }
      else
      {
        Instance.uiBattleHpMgr.SetActiveEnemyGage(i, false);
      }
    }
  }

  /// <summary>
  /// Slot 1 is handled as the leader and placed first. Slots 2 to 4 are teleported onto the
  /// leader's local position and then move out to their own EnemyPos entries.
  /// </summary>
  public void InitMonsterPartyBattlePosition()
  {
    // If slot 1 is empty, localPosition stays zero, so the followers start from the origin of
    // their parent transform.
    Vector3 localPosition = Vector3.zero; ;

    if (this.m_arryEnemys[1] != null)
    {
      localPosition = this.m_arryEnemys[1].transform.localPosition; ;
      SingleAction singleAction = new SingleAction();
      singleAction.InitSingAction(this.m_arryEnemys[1]);
      // This action is queued before the HP check, so a leader that is removed just below still
      // gets it.
      ActionController.MakeAction(eBattleActionType.INIT_LEADER_BEGIN_ACTION, singleAction);

      // A leader already at 0 hp has its bone object handed back to MemoryPool and is dropped from
      // both enemy lists. EnemyLiveCount is decremented so it keeps matching m_EnemyLiveList. The
      // m_arryEnemys slot itself is not cleared.
      if ((float) this.m_arryEnemys[1].hp <= 0f)
      {
        MemoryPool.instance.DestroyObject(this.m_arryEnemys[1]._Bone.gameObject);
        this.m_EnemyList.Remove(this.m_arryEnemys[1]);
        this.m_EnemyLiveList.Remove(this.m_arryEnemys[1]);
        this.EnemyLiveCount--;
      }
      else
      {
        Debug.Log(singleAction._BattleBase);
        // A living leader is scaled, moved to EnemyPos[1], held for 1 second on its own
        // BattleAction, and then has its HP gauge shown, in that queue order.
        ActionController.MakeAction(eBattleActionType.MONSTER_SCALE, singleAction);
        SingleMoveAction singleMoveAction = new SingleMoveAction(this.m_arryEnemys[1], this.EnemyPos[1]);
        ActionController.MakeAction(eBattleActionType.INIT_BATTLE_POSITION, singleMoveAction);
        ActionController.MakeAction(eBattleActionType.DELAY, new SimpleActionDelayInfo(this.m_arryEnemys[1].BattleAction, 1f));
        ActionController.MakeAction(eBattleActionType.HP_ON_ACTION, singleAction);
      }
    }

    for (int i = 2; i <= 4; i++)
    {
      if (this.m_arryEnemys[i] != null)
      {
        // Placing each follower on the leader's position first makes the INIT_BATTLE_POSITION move
        // below spread it out from there.
        this.m_arryEnemys[i].transform.localPosition = localPosition;
        SingleAction singleAction = new SingleAction();
        singleAction.InitSingAction(this.m_arryEnemys[i]);
        ActionController.MakeAction(eBattleActionType.MONSTER_SCALE, singleAction);
        // Each follower waits 0.2 seconds before moving, compared with 1 second for the leader.
        ActionController.MakeAction(eBattleActionType.DELAY, new SimpleActionDelayInfo(this.m_arryEnemys[i].BattleAction, 0.2f));
        SingleMoveAction singleMoveAction = new SingleMoveAction(this.m_arryEnemys[i], this.EnemyPos[i]);
        ActionController.MakeAction(eBattleActionType.INIT_BATTLE_POSITION, singleMoveAction);
        ActionController.MakeAction(eBattleActionType.HP_ON_ACTION, singleAction);
      }
    }
  }
  /// <summary>
  /// Both parties are placed and combat starts after a fixed 1 second; no start screen effect is
  /// scheduled on this path.
  /// </summary>
  public void InitPvPBattlePosition()
  {
    InitPvpPlayerPartyBattlePosition();
    InitPvpEnemyPartyBattlePosition();
    Invoke("GameStateStart", 1);
  }
  /// <summary>
  /// Waits 60 seconds, sends the hero status request, and then restarts itself by name, so it
  /// repeats every 60 seconds until StopCoroutine is called with the same name. GameStateStart
  /// stops it before starting it so that only one loop runs.
  /// </summary>
  IEnumerator PVPTimeCheck_SendReqMyHeroStatus()
  {
    yield return new WaitForSeconds(60);
    BattleNetWork.Instance.ReqPvPMyHeroStatusForPvpTime();
    StartCoroutine("PVPTimeCheck_SendReqMyHeroStatus");
  }
  /// <summary>
  /// Re-places only the enemy party and starts combat after a fixed 2 seconds without any start
  /// effect.
  /// </summary>
  public void GiantContinueInitBattlePosition()
  {
    InitPvpEnemyPartyBattlePosition();
    float fStartEffectTime = 2;
    Invoke("GameStateStart", fStartEffectTime);
  }
  /// <summary>
  /// The player party is left as it is; only enemies are re-placed, and the start delay comes from
  /// BattleStartScreenEffect.
  /// </summary>
  public void ContinueInitBattlePosition()
  {
    InitPvpEnemyPartyBattlePosition();
    float fStartEffectTime = BattleStartScreenEffect();
    Invoke("GameStateStart", fStartEffectTime);
  }
  /// <summary>
  /// Has the same body as InitSuperBossBattlePosition. The scene type read inside
  /// BattleStartScreenEffect decides which effect sequence plays.
  /// </summary>
  public void InitGiantBossBattlePosition()
  {
    InitPvpPlayerPartyBattlePosition();
    InitPvpEnemyPartyBattlePosition();
    float fStartEffectTime = BattleStartScreenEffect();
    Invoke("GameStateStart", fStartEffectTime);
  }
  public void InitSuperBossBattlePosition()
  {
    InitPvpPlayerPartyBattlePosition();
    InitPvpEnemyPartyBattlePosition();
    float fStartEffectTime = BattleStartScreenEffect();
    Invoke("GameStateStart", fStartEffectTime);
  }
  /// <summary>
  /// Places no units. It runs a fixed timeline: wave icon end at 1 s, black overlay at 2 s,
  /// DevilText at 3 s, overlay cleared at 5 s, combat at 7 s.
  /// </summary>
  public void InitDevilCastleBattlePosition()
  {
    Invoke("WaveBlackToEmpty", 1.0f);
    Invoke("AlertToBlack", 2.0f);
    Invoke("DevilText", 3.0f);
    Invoke("AlertToEmpty", 5.0f);
    Invoke("GameStateStart", 7.0f);
  }
  /// <summary>
  /// Uses the same timeline as the devil castle path but shows WaveText at 3 s.
  /// ClearWaveScreenEffect can cut this short.
  /// </summary>
  public void InitWaveBattlePosition()
  {
    Invoke("WaveBlackToEmpty", 1.0f);
    Invoke("AlertToBlack", 2.0f);
    Invoke("WaveText", 3.0f);
    Invoke("AlertToEmpty", 5.0f);
    Invoke("GameStateStart", 7.0f);
  }
  /// <summary>
  /// Ramps a pixel value from 1 to 50 over 1.5 s. A second tween, delayed 1.5 s, ramps it back to 1
  /// and then calls OffImageEffect on this object. No onupdatetarget is given, so iTween sends
  /// UpdatePixelValue to the main camera's own GameObject.
  /// </summary>
  void InitCameraPixelAction()
  {
    OnImageEffect();
    iTween.ValueTo(Camera.main.gameObject, iTween.Hash("from", 1f, "to", 50f, "time", 1.5f, "onupdate", "UpdatePixelValue"));
    iTween.ValueTo(Camera.main.gameObject, iTween.Hash("delay", 1.5f, "from", 50f, "to", 1f, "time", 1.5f, "onupdate", "UpdatePixelValue", "oncomplete", "OffImageEffect", "oncompletetarget", base.gameObject));
  }
  /// <summary>
  /// This is the standard path: the player party goes through InitPlayerPartyBattlePosition,
  /// monsters through InitMonsterPartyBattlePosition, and the start delay comes from
  /// BattleStartScreenEffect.
  /// </summary>
  public void InitBattlePosition()
  {
    InitPlayerPartyBattlePosition();
    InitMonsterPartyBattlePosition();
    float fStartEffectTime = BattleStartScreenEffect();
    Invoke("GameStateStart", fStartEffectTime);
  }
  /// <summary>
  /// Clears the overlay at once. For any scene other than eGiantBoss it returns 0 and schedules
  /// nothing. For eGiantBoss it schedules a red flash, a black overlay, the retreat text at 2 s and
  /// a clear at 3 s, and returns 4.
  /// </summary>
  float GiantBossRetreatScreenEffect()
  {
    float fStartEffectTime = 0;
    ScreenFade(0, new Color(0, 0, 0, 0));
    BattleSceneDefine.cSceneType sceneType = P3GlobalDatas.BattleSceneType;
    if (sceneType != BattleSceneDefine.cSceneType.eGiantBoss)
    {
      return fStartEffectTime;
    }
    Invoke("AlertToRed", 0.5f);
    Invoke("AlertToEmpty", 1);
    Invoke("AlertToBlack", 1.5f);
    Invoke("GiantBossRetreatText", 2);
    Invoke("AlertToEmpty", 3);
    fStartEffectTime = 4;
    return fStartEffectTime;
  }
  /// <summary>
  /// Schedules the opening effects for the current scene type and returns the number of seconds
  /// callers pass to Invoke for GameStateStart. Scene types without a case, such as eCastle,
  /// schedule nothing and return 0, so combat starts on the next Invoke tick.
  /// </summary>
  float BattleStartScreenEffect()
  {
    float fStartEffectTime = 0;
    // Resets the overlay to fully transparent at once, so every sequence starts from a clear
    // screen whatever an earlier fade left.
    ScreenFade(0, new Color(0, 0, 0, 0));
    switch (P3GlobalDatas.BattleSceneType)
    {
      case BattleSceneDefine.cSceneType.eDungeon:
      case BattleSceneDefine.cSceneType.EventRandomGiantBoss:
      case BattleSceneDefine.cSceneType.EventSummonGiantBoss:
      case BattleSceneDefine.cSceneType.EventNpcBuy:
      case BattleSceneDefine.cSceneType.EventNpcPresent:
        {
          int intDoorPos = (int)P3GlobalBattleDatas._puzzlelogic.DoorPos;
          // When the current combat tile equals the puzzle door position, the longer alert
          // sequence plays: two red flashes, black, the final battle effect, and a clear at 6 s.
          // GameStateStart is timed at 5 s, so combat begins while the overlay is still dark. Any
          // other tile gets the short start sequence, which returns 2.5.
          if (P3GlobalBattleDatas._puzzleController.combat_pos == intDoorPos)
          {
            Invoke("AlertToRed", 1.5f);
            Invoke("AlertToEmpty", 2.0f);
            Invoke("AlertToRed", 2.5f);
            Invoke("AlertToEmpty", 3.0f);
            Invoke("AlertToBlack", 3.5f);
            Invoke("AlertText", 4.0f);
            Invoke("AlertToEmpty", 6.0f);
            fStartEffectTime = 5;
          }
          else
          {
            Invoke("AlertToBlack", 1.5f);
            Invoke("StartText", 2.0f);
            Invoke("AlertToEmpty", 3.0f);
            fStartEffectTime = 2.5f;
          }
        }
        break;

      // PvP uses the same short sequence as a non-door dungeon tile: black at 1.5 s, start effect
      // at 2 s, clear at 3 s, and it returns 2.5.
      case BattleSceneDefine.cSceneType.ePVP:
        {
          Invoke("AlertToBlack", 1.5f);
          Invoke("StartText", 2);
          Invoke("AlertToEmpty", 3);
          fStartEffectTime = 2.5f;
        }
        break;
      case BattleSceneDefine.cSceneType.eSuperBoss:
        {
          Invoke("AlertToRed", 1.5f);
          Invoke("AlertToEmpty", 2.0f);
          Invoke("AlertToRed", 2.5f);
          Invoke("AlertToEmpty", 3.0f);
          Invoke("AlertToBlack", 3.5f);
          Invoke("AlertText", 4.0f);
          Invoke("AlertToEmpty", 6.0f);
          fStartEffectTime = 5;
        }
        break;
      // Giant boss matches the super boss flashes but shows StartText at 4 s. It returns 7, after
      // the clear at 6 s.
      case BattleSceneDefine.cSceneType.eGiantBoss:
        {
          Invoke("AlertToRed", 1.5f);
          Invoke("AlertToEmpty", 2.0f);
          Invoke("AlertToRed", 2.5f);
          Invoke("AlertToEmpty", 3.0f);
          Invoke("AlertToBlack", 3.5f);
          Invoke("StartText", 4);
          Invoke("AlertToEmpty", 6);
          fStartEffectTime = 7;
        }
        break;
      case BattleSceneDefine.cSceneType.eWave:
        {
          // Tower info is refreshed here right away and again inside WaveText at 4 s.
          if (panel_battle_top_mgr != null)
          {
            panel_battle_top_mgr.UpdateTowerInfo();
          }

          Invoke("AlertToRed", 1.5f);
          Invoke("AlertToEmpty", 2.0f);
          Invoke("AlertToRed", 2.5f);
          Invoke("AlertToEmpty", 3.0f);
          Invoke("AlertToBlack", 3.5f);
          Invoke("WaveText", 4);
          Invoke("AlertToEmpty", 6);
          fStartEffectTime = 7;
        }
        break;
    }
    return fStartEffectTime;
  }
  /// <summary>
  /// Skips the wave intro. It cancels every pending invoke of the listed names on this component,
  /// including the delayed GameStateStart, finishes the wave text, clears the overlay and calls
  /// GameStateStart directly. Cancelling first keeps combat from being started a second time when
  /// the old timer fires.
  /// </summary>
  void ClearWaveScreenEffect()
  {
    CancelInvoke("AlertToRed");
    CancelInvoke("AlertToEmpty");
    CancelInvoke("AlertToBlack");
    CancelInvoke("WaveText");
    m_BattleText.PlayWaveTextFinish();
    CancelInvoke("GameStateStart");
    AlertToEmpty();
    GameStateStart();
  }
  /// <summary>
  /// Changes the overlay only in skill test mode or when screen effects are not switched off in
  /// settings; otherwise the call does nothing.
  /// </summary>
  public void ScreenFade(float time, Color color)
  {
    bool bScreenEffect = false;

    if (P3GlobalDatas.bSkillTestMode)
    {
      bScreenEffect = true;
    }
    else if (SystemSettingMgr.bScreenEffectOff == false)
    {
      bScreenEffect = true;
    }
    if (bScreenEffect)
    {
      // A zero time with a different colour is applied directly. A zero time with the same colour
      // falls into the else branch and starts a zero-length tween.
      if (time == 0 && spriteSkillFade.color != color)
      {
        spriteSkillFade.color = color;
      }
      else
      {
        // Tweens from the sprite's current colour, so a fade that starts mid-way continues from
        // wherever the overlay is. Each interpolated colour is delivered to
        // onScreenFadeColorUpdate on this object.
        iTween.ValueTo(spriteSkillFade.gameObject, iTween.Hash("from", spriteSkillFade.color, "to", color, "time", time, "onupdate", "onScreenFadeColorUpdate", "onupdatetarget", base.gameObject));
      }
    }
  }
  void onScreenFadeColorUpdate(Color color)
  {
    spriteSkillFade.color = color;
  }
  void WaveBlackToEmpty()
  {
    waveIcon.WaveSceneEnd();
  }
  /// <summary>
  /// The red and black alerts tint to 0.7 alpha over 0.5 s, while AlertToWhite goes fully opaque.
  /// </summary>
  void AlertToRed()
  {
    ScreenFade(0.5f, new Color(1, 0, 0, 0.7f));
  }
  void AlertToBlack()
  {
    ScreenFade(0.5f, new Color(0, 0, 0, 0.7f));
  }
  /// <summary>
  /// The Zero variants apply their colour at once instead of tweening.
  /// </summary>
  void AlertToBlackZero()
  {
    ScreenFade(0, new Color(0, 0, 0, 1));
  }
  void AlertToWhite()
  {
    ScreenFade(0.5f, new Color(1, 1, 1, 1));
  }
  void AlertToEmpty()
  {
    ScreenFade(0.5f, new Color(0, 0, 0, 0));
  }
  void AlertToEmptyZero()
  {
    ScreenFade(0f, new Color(0, 0, 0, 0));
  }
  void AlertText()
  {
    P3EffectManager.Instance.AddEffect("ui_finalbattle", 0f, GlobalEffectRoot_Center.transform, Vector3.zero, 0f, EffectRenderType.CenterScreen, false, global::eElement._None, global::eElement._None);
  }
  void DevilText()
  {
    // Plays the current devil castle battle index and then increments it, so each call moves the
    // castle on by one battle.
    m_BattleText.PlayWaveText(P3GameMgr.Instance.devilCastleMgr.BattleIndex);
    P3GameMgr.Instance.devilCastleMgr.BattleIndex = P3GameMgr.Instance.devilCastleMgr.BattleIndex + 1;
  }
  void WaveText()
  {
    if (panel_battle_top_mgr != null)
    {
      panel_battle_top_mgr.UpdateTowerInfo();
    }
    // WaveIndex is cast to int before it is passed to the wave text.
    m_BattleText.PlayWaveText((int)P3GameMgr.Instance.waveDungeonMgr.WaveIndex);
  }
  void GiantBossText()
  {
    m_BattleText.PlayGianBossStart(string.Empty, _giantBossMgr.BossLevel(), _giantBossMgr.PhaseString());
  }
  void GiantBossRetreatText()
  {
    m_BattleText.PlayGiantBossRetreat();
  }
  void StartText()
  {
    P3EffectManager.Instance.AddEffect("ui_battlestart", 0f, GlobalEffectRoot_Center.transform, Vector3.zero, 0f, EffectRenderType.CenterScreen, false, global::eElement._None, global::eElement._None);
  }
  void GoldText()
  {
    m_BattleText.GoldText();
  }
  public void GotoPuzzleScene()
  {
    // Takes back the instance buff by applying its negative to the map power, then zeroes it so
    // that a later call cannot subtract it again before leaving for the puzzle.
    P3GlobalBattleDatas._puzzlelogic.map_info_mgr.SetPower(-map_instance_buff);
    map_instance_buff = 0;

    P3GlobalBattleDatas._puzzlelogic.GoToPuzzle();
  }
  /// <summary>
  /// Switches colliders for every player character but only for enemies that are monsters. The bool
  /// cast uses Unity's check for destroyed objects, so destroyed entries are skipped.
  /// </summary>
  public void SetAllUnitCollider(bool flag)
  {
    for (int i = 0; i < this.m_CharsList.Count; i++)
    {
      if ((bool)this.m_CharsList[i])
      {
        BoxCollider _BoxCollider = this.m_CharsList[i].BoxCollider;

        if (_BoxCollider != null)
        {
          _BoxCollider.enabled = flag;
        }
      }
    }

    for (int i = 0; i < this.m_EnemyList.Count; i++)
    {
      if ((bool)this.m_EnemyList[i] && this.m_EnemyList[i].IsTypeMonster())
      {
        BoxCollider _BoxCollider = this.m_EnemyList[i].BoxCollider;

        if (_BoxCollider != null)
        {
          _BoxCollider.enabled = flag;
        }
      }
    }
  }
  public void SetGameStartState()
  {
    NewGameState = 1;
  }
  /// <summary>
  /// Runs when the start delay ends or is called directly by ClearWaveScreenEffect. It resets the
  /// skill and attack queues, opens the battle UI, sets IsBattle, fixes enemy formations when
  /// offline, applies pending puzzle buffs, and starts PvP timing.
  /// </summary>
  public void GameStateStart()
  {
    // The devil castle timer starts only for the first castle, and only when the PvP info UI
    // exists.
    if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eCastle && P3GameMgr.Instance.devilCastleMgr.IsFirstCastle() && m_uiPvpInfo != null)
    {
      m_uiPvpInfo.StartDevilCastleTime();
    }
    // Clearing the skill flags and all three queues here drops anything queued during the intro.
    IsPlayerSkillMode = false;
    IsEnemySkillMode = false;
    AttackQueue.Clear();
    SkillQueue.Clear();
    SkillReservedQueue.Clear();

    uiBattleBottomMgr.OpenBattle(true);
    IsBattle = true;
    AddTestLog(BattleTestLogMgr.TestLogType.LOG_START_BATTLE, null, null, null);

    if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.ePVP)
    {
      bIsPvPLock = false;
    }

    NewBattleBase newBattleBase = null;

    Debug.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@");
    // After this loop newBattleBase holds the last entry of m_CharsList, or null if the list is
    // empty. That unit is the subject of the INIT_FORMATION action below.
    for (int i = 0; i < this.m_CharsList.Count; i++)
    {
      newBattleBase = this.m_CharsList[i];
    }

    Debug.Log("Click TilePos = " + P3GlobalBattleDatas.clicktilepos);
    for (int i = 0; i < this.m_EnemyList.Count; i++)
    {
      if (m_EnemyList[i].IsTypeMonster())
      {
        // The cast assumes every monster-type enemy carries a P3Monster as its _P3Base.
        int prop = ((P3Monster)m_EnemyList[i]._P3Base).Propensity;

        // rev.20150530 Online 이 아닌 경우에만 전후방을 직접 세팅한다
        if (BattleNetWork.Instance.IsConnectOnline() == false)
        {
          // Offline only, Propensity modulo 5 chooses the row. A remainder of 2 puts the enemy in
          // front, 1, 3 and 4 put it in back, and 0 leaves it unchanged. For example, 7 % 5 = 2
          // gives front, and 10 % 5 = 0 keeps the current setting.
          switch (prop % 5)
          {
            case 1: m_EnemyList[i].IsFormationFront = false; break;
            case 2: m_EnemyList[i].IsFormationFront = true; break;
            case 3: m_EnemyList[i].IsFormationFront = false; break;
            case 4: m_EnemyList[i].IsFormationFront = false; break;
          }
        }
      }
    }

    SingleAction singleAction = new SingleAction();
    singleAction.InitSingAction(newBattleBase);

    ActionController.MakeAction(eBattleActionType.INIT_FORMATION, singleAction);

    // Each stored code is applied once. 999 is skipped. 23, 24, 17 and 25 each put freeze,
    // silence, invincible or blind on one random character, so the same character can be hit
    // twice. 4 queues HP recovery on every character, and other codes are ignored.
    for (int i = 0; i < puzzleSkillBuff.Count; i++)
    {
      if (puzzleSkillBuff[i] == 999)
      {
        continue;
      }

      if (puzzleSkillBuff[i] == 23)
      {
        int nIndex = GetCharRandomIndex();
        SingleAction singleAction2 = new SingleAction();
        singleAction2.InitSingAction(this.m_CharsList[nIndex]);
        this.m_CharsList[nIndex].BattleAction.AddAction(eBattleActionState.PUZZLE_FREEZE, singleAction2);
      }
      else if (puzzleSkillBuff[i] == 24)
      {
        int nIndex = GetCharRandomIndex();
        SingleAction singleAction3 = new SingleAction();
        singleAction3.InitSingAction(this.m_CharsList[nIndex]);
        this.m_CharsList[nIndex].BattleAction.AddAction(eBattleActionState.PUZZLE_SILENCE, singleAction3);
      }
      else if (puzzleSkillBuff[i] == 17)
      {
        int nIndex = GetCharRandomIndex();
        SingleAction singleAction4 = new SingleAction();
        singleAction4.InitSingAction(this.m_CharsList[nIndex]);

        this.m_CharsList[nIndex].BattleAction.AddAction(eBattleActionState.PUZZLE_INVINCIBLE, singleAction4);
      }
      else if (puzzleSkillBuff[i] == 25)
      {
        int nIndex = GetCharRandomIndex();
        SingleAction singleAction5 = new SingleAction();
        singleAction5.InitSingAction(this.m_CharsList[nIndex]);
        this.m_CharsList[nIndex].BattleAction.AddAction(eBattleActionState.PUZZLE_BLIND, singleAction5);
      }
      else if (puzzleSkillBuff[i] == 4)
      {
        for (int j = 0; j < m_CharsList.Count; j++)
        {
          SingleAction singleAction6 = new SingleAction();
          singleAction6.InitSingAction(this.m_CharsList[j]);

          this.m_CharsList[j].BattleAction.AddAction(eBattleActionState.PUZZLE_HP_RECOVER, singleAction6);
        }
      }
    }

    // The list is cleared so the buffs do not apply again in the next battle.
    puzzleSkillBuff.Clear();
    if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eDungeon
      || P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.EventRandomGiantBoss
      || P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.EventSummonGiantBoss
      || P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.EventNpcBuy
      || P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.EventNpcPresent)
    {
      // Friend setup runs only for the dungeon and event scene types, the same set that
      // BattleStartScreenEffect and PlayBattleBgm group together.
      P3GlobalBattleDatas._puzzleController.BattleFriendInit();
    }

    for (int i = 0; i < this.m_CharsList.Count; i++)
    {
      newBattleBase = this.m_CharsList[i];

      newBattleBase.ResetSpeechSize();
    }

    for (int i = 0; i < this.m_EnemyList.Count; i++)
    {
      newBattleBase = this.m_EnemyList[i];
      newBattleBase.ResetSpeechSize();
    }

    if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eDungeon
      || P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.EventRandomGiantBoss
      || P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.EventSummonGiantBoss
      || P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.EventNpcBuy
      || P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.EventNpcPresent)
    {
      // Only the first assist unit has its speech size reset, and only when it is not null.
      if (m_AssistLiveList.Count > 0)
      {
        if (m_AssistLiveList[0] != null)
        {
          m_AssistLiveList[0].ResetSpeechSize();
        }
      }
    }

    if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.ePVP)
    {
      // The status poll is stopped by name before it is started, so repeated starts keep a single
      // 60-second loop.
      m_uiPvpInfo.StartPvPTimer();
      StopCoroutine("PVPTimeCheck_SendReqMyHeroStatus");
      StartCoroutine("PVPTimeCheck_SendReqMyHeroStatus");
    }
  }
  /// <summary>
  /// Passes 0 and Count - 1 as the bounds; whether Count - 1 itself can be returned depends on
  /// Util.GetRandom. The 9999 start value is always overwritten, and an empty list passes -1 as the
  /// upper bound.
  /// </summary>
  public int GetCharRandomIndex()
  {
    int nIndex = 9999;
    int nMax = m_CharsList.Count - 1;
    nIndex = Util.GetRandom(0, nMax);
    return nIndex;
  }
  /// <summary>
  /// Reparents the unit under EnemyRoot and gives it the leader slot, EnemyPos[1], as its start
  /// point.
  /// </summary>
  public void SetMonsterLeader(NewBattleBase Monster)
  {
    Monster.transform.parent = EnemyRoot.transform;
    Monster.SetStartPoint(EnemyPos[1]);
  }

  /// <summary>
  /// The rate is a percentage of each unit's max HP, rounded up and capped at max. For example,
  /// maxhp 1234 and rate 10 give 123.4, so 124 is added. It covers every entry in m_CharsList, not
  /// only the live list.
  /// </summary>
  public void GainHP(float rate)
  {
    float _rateValue = 0;
    for (int i = 0; i < this.m_CharsList.Count; i++)
    {
      _rateValue = this.m_CharsList[i].maxhp * (rate / 100.0f);
      _rateValue = Mathf.Ceil(_rateValue);
      this.m_CharsList[i].hp += _rateValue;
      if (this.m_CharsList[i].hp > this.m_CharsList[i].maxhp)
      {
        this.m_CharsList[i].hp = this.m_CharsList[i].maxhp;
      }
    }
  }

  public NewAutoSkillManager PlayerAutoMgr
  {
    get
    {
      return PlayerNewAutoSkillMgr;
    }
  }
  public NewAutoSkillManager EnemyAutoMgr
  {
    get
    {
      return EnemyNewAutoSkillMgr;
    }
  }
  /// <summary>
  /// Has no body, so calling it does nothing; the same holds for SetEndMonsterSkillAction.
  /// </summary>
  public void SetEndPlayerSkillAction()
  {
  }

  public void SetEndMonsterSkillAction()
  {
  }
  /// <summary>
  /// Counts come from the live lists, not the full party lists.
  /// </summary>
  public int GetBattleLiveCount(bool IsPlayer)
  {
    int cnt = 0;
    if (IsPlayer)
    {
      cnt = m_CharsLiveList.Count;
    }
    else
    {
      cnt = m_EnemyLiveList.Count;
    }
    return cnt;
  }
  /// <summary>
  /// Returns true at the first living enemy under its HP threshold, since count reaches 1 on the
  /// first match. Monsters flagged as leader, boss or giant boss are checked with
  /// IsBossHPLessthanTable; other monsters and characters use IsOwnHPLessthanTable.
  /// </summary>
  public bool IsPartyDamagedLessthanTableForBoss()
  {
    int count = 0;

    for (int i = 0; i < m_EnemyLiveList.Count; i++)
    {
      if (m_EnemyLiveList[i].IsTypeMonster() == true) // monster
      {
        // The cast relies on IsTypeMonster meaning the unit is a BattleMonster.
        BattleMonster monster = (BattleMonster) m_EnemyLiveList[i];
        if (monster.is_leader == true || monster.is_Boss == true || monster.isGiantBoss == true) //보스
        {
          if (m_EnemyLiveList[i].IsBossHPLessthanTable() && m_EnemyLiveList[i].IsLiveState())
          {
            ++count;

            if (count >= 1)
            {
              return true;
            }
          }
        }
        else
        {
          if (m_EnemyLiveList[i].IsOwnHPLessthanTable() && m_EnemyLiveList[i].IsLiveState())
          {
            ++count;

            if (count >= 1)
            {
              return true;
            }
          }
        }
      }
      else // character
      {
        if (m_EnemyLiveList[i].IsOwnHPLessthanTable() && m_EnemyLiveList[i].IsLiveState())
        {
          ++count;

          if (count >= 1)
          {
            return true;
          }
        }
      }
    }

    return false;
  }

  /// <summary>
  /// Applies the scope boss test to every live enemy whatever its type, and returns true once
  /// checkcount matches are found. With checkcount 0 or less it still needs one match, because the
  /// comparison runs only after a count increment.
  /// </summary>
  public bool IsPartyDamagedLessthanTableForBoss(int checkcount)
  {
    int count = 0;

    for (int i = 0; i < m_EnemyLiveList.Count; i++)
    {
      if (m_EnemyLiveList[i].IsBossHPLessthanTableForScope() && m_EnemyLiveList[i].IsLiveState())
      {
        ++count;

        if (count >= checkcount)
        {
          return true;
        }
      }
    }

    return false;
  }

  /// <summary>
  /// Counts living units on the chosen side that pass the scope test and returns true as soon as
  /// the count reaches checkcount. For example, checkcount 2 returns true at the second match
  /// without looking further.
  /// </summary>
  public bool IsPartyDamagedLessthanTableForScope(bool IsPlayer, int checkcount)
  {
    int count = 0;
    if (IsPlayer)
    {
      for (int i = 0; i < m_CharsLiveList.Count; i++)
      {
        if (m_CharsLiveList[i].IsHPLessthanTableForScope() && m_CharsLiveList[i].IsLiveState())
        {
          ++count;

          if (count >= checkcount)
          {
            return true;
          }
        }
      }
    }
    else
    {
      for (int i = 0; i < m_EnemyLiveList.Count; i++)
      {
        if (m_EnemyLiveList[i].IsHPLessthanTableForScope() && m_EnemyLiveList[i].IsLiveState())
        {
          ++count;

          if (count >= checkcount)
          {
            return true;
          }
        }
      }
    }

    return false;
  }
  /// <summary>
  /// Same early-exit count as the scope check but with each unit's own table threshold.
  /// </summary>
  public bool IsPartyDamagedLessthanTable(bool IsPlayer, int checkcount)
  {
    int count = 0;
    if (IsPlayer)
    {
      for (int i = 0; i < m_CharsLiveList.Count; i++)
      {
        if (m_CharsLiveList[i].IsOwnHPLessthanTable() && m_CharsLiveList[i].IsLiveState())
        {
          ++count;

          if (count >= checkcount)
          {
            return true;
          }
        }
      }
    }
    else
    {
      for (int i = 0; i < m_EnemyLiveList.Count; i++)
      {
        if (m_EnemyLiveList[i].IsOwnHPLessthanTable() && m_EnemyLiveList[i].IsLiveState())
        {
          ++count;

          if (count >= checkcount)
          {
            return true;
          }
        }
      }
    }

    return false;
  }

  /// <summary>
  /// Same counting pattern with the fixed 70 percent test.
  /// </summary>
  public bool IsPartyDamagedLessthan70per(bool IsPlayer, int checkcount)
  {
    int count = 0;
    if (IsPlayer)
    {
      for (int i = 0; i < m_CharsLiveList.Count; i++)
      {
        if (m_CharsLiveList[i].IsOwnHPLessthan70per() && m_CharsLiveList[i].IsLiveState())
        {
          ++count;

          if (count >= checkcount)
          {
            return true;
          }
        }
      }
    }
    else
    {
      for (int i = 0; i < m_EnemyLiveList.Count; i++)
      {
        if (m_EnemyLiveList[i].IsOwnHPLessthan70per() && m_EnemyLiveList[i].IsLiveState())
        {
          ++count;

          if (count >= checkcount)
          {
            return true;
          }
        }
      }
    }

    return false;
  }

  /// <summary>
  /// Same counting pattern with the fixed 80 percent test.
  /// </summary>
  public bool IsPartyDamagedLessthan80per(bool IsPlayer, int checkcount)
  {
    int count = 0;
    if (IsPlayer)
    {
      for (int i = 0; i < m_CharsLiveList.Count; i++)
      {
        if (m_CharsLiveList[i].IsOwnHPLessthan80per() && m_CharsLiveList[i].IsLiveState())
        {
          ++count;

          if (count >= checkcount)
          {
            return true;
          }
        }
      }
    }
    else
    {
      for (int i = 0; i < m_EnemyLiveList.Count; i++)
      {
        if (m_EnemyLiveList[i].IsOwnHPLessthan80per() && m_EnemyLiveList[i].IsLiveState())
        {
          ++count;

          if (count >= checkcount)
          {
            return true;
          }
        }
      }
    }

    return false;
  }

  /// <summary>
  /// True if any live unit on the chosen side passes IsDamagedRate with 70.
  /// </summary>
  public bool IsPartyDamaged(bool IsPlayer)
  {
    if (IsPlayer)
    {
      for (int i = 0; i < m_CharsLiveList.Count; i++)
      {
        if (m_CharsLiveList[i].IsDamagedRate(70.0f))
        {
          return true;
        }
      }
    }
    else
    {
      for (int i = 0; i < m_EnemyLiveList.Count; i++)
      {
        if (m_EnemyLiveList[i].IsDamagedRate(70.0f))
        {
          return true;
        }
      }
    }

    return false;
  }
  public bool IsHaveHealSkillOfParty(bool IsPlayer)
  {
    if (IsPlayer)
    {
      for (int i = 0; i < m_CharsLiveList.Count; i++)
      {
        if (m_CharsLiveList[i].IsHaveHealSkill())
        {
          return true;
        }
      }
    }
    else
    {
      for (int i = 0; i < m_EnemyLiveList.Count; i++)
      {
        if (m_EnemyLiveList[i].IsHaveHealSkill())
        {
          return true;
        }
      }
    }

    return false;
  }
  /// <summary>
  /// Returns the battle slot of the first live unit in list order that has a heal skill, or -1 if
  /// none does.
  /// </summary>
  public int GetSlotIndexHaveHealSkillOfParty(bool IsPlayer)
  {
    if (IsPlayer)
    {
      for (int i = 0; i < m_CharsLiveList.Count; i++)
      {
        if (m_CharsLiveList[i].IsHaveHealSkill())
        {
          return m_CharsLiveList[i].iBattleSlotIndex;
        }
      }
    }
    else
    {
      for (int i = 0; i < m_EnemyLiveList.Count; i++)
      {
        if (m_EnemyLiveList[i].IsHaveHealSkill())
        {
          return m_EnemyLiveList[i].iBattleSlotIndex;
        }
      }
    }

    return -1;
  }
  /// <summary>
  /// Indexes the slot arrays directly, so an empty slot or an out-of-range index throws instead of
  /// returning false.
  /// </summary>
  public bool IsSkillAvailable(bool IsPlayer, int slotIndex, int skilldataindex)
  {
    if (IsPlayer)
    {
      if (m_arryChars[slotIndex].IsSkillAvailable(skilldataindex))
      {
        return true;
      }
    }
    else
    {
      if (m_arryEnemys[slotIndex].IsSkillAvailable(skilldataindex))
      {
        return true;
      }
    }

    return false;
  }

  /// <summary>
  /// These three methods look up slot positions without bounds checks.
  /// </summary>
  public Vector3 GetPlayerPos(int slotindex)
  {
    return CharPos[slotindex];
  }

  public Vector3 GetAssistPos(int slotindex)
  {
    return AssistPos[slotindex];
  }

  public Vector3 GetAssistUIPos(int slotindex)
  {
    return AssistUIPos[slotindex];
  }

  /// <summary>
  /// Here rate is a fraction, not a percentage as in GainHP. For example, totals of 1000 max and
  /// 600 current with rate 0.5 give 500 ≤ 600, which is true. Null entries are skipped, and an
  /// empty party gives 0 ≤ 0, which is also true.
  /// </summary>
  public bool IsTotalHPRate(float rate)
  {
    float totalMaxHp = 0.0f;
    float totalCurHp = 0.0f;

    for (int i = 0; i < m_CharsList.Count; i++)
    {
      if (m_CharsList[i] != null)
      {
        NewBattleCharacter p = (NewBattleCharacter)m_CharsList[i];
        totalMaxHp += p.maxhp;
        totalCurHp += p.hp;
      }
    }

    if ((totalMaxHp * rate) <= totalCurHp)
    {
      return true;
    }

    return false;
  }

  /// <summary>
  /// True only if every non-null character's HP is strictly above maxhp times rate; it stops at the
  /// first one at or below. For example, maxhp 200 at rate 0.3 gives 60, so hp 60 returns false. An
  /// empty party returns true.
  /// </summary>
  public bool IsUnitHPRate(float rate)
  {
    float maxHp = 0.0f;
    float curHp = 0.0f;

    bool isUnderHpRate = true;

    for (int i = 0; i < m_CharsList.Count; i++)
    {
      if (m_CharsList[i] != null)
      {
        NewBattleCharacter p = (NewBattleCharacter)m_CharsList[i];
        maxHp = p.maxhp;
        curHp = p.hp;

        if ((maxHp * rate) >= curHp)
        {
          isUnderHpRate = false;
          break;
        }
      }
    }

    return isUnderHpRate;
  }

  /// <summary>
  /// Knockback applies to every effect type except shield, damage reflect and freeze.
  /// </summary>
  public bool IsNuckbackType(int skilleffecttype)
  {
    if (IsIgnoreNuckbackType(skilleffecttype))
    {
      return false;
    }

    return true;
  }

  public bool IsIgnoreNuckbackType(int skilleffecttype)
  {
    switch ((eSkillEffectType)skilleffecttype)
    {
      case eSkillEffectType.SHIELD:
      case eSkillEffectType.DAMAGE_REFLECT:
      case eSkillEffectType.FREEZE:
        return true;
    }

    return false;
  }

  public GameObject GetBattleBackGround()
  {
    return BattleBackGroundsData.GetBackGround();
  }



  public void SetSkillReserved(bool IsReserved)
  {
    uiBattleBottomMgr.SetReservedSkillIcon(IsReserved);
  }

  public void ClearReservedSkillIcon()
  {
    uiBattleBottomMgr.ClearReservedSkillIcon();
  }



  /// <summary>
  /// Dungeon and event scenes play the boss intro and then switch to the boss loop after 3.5 s.
  /// Scene types without a case leave the current music playing.
  /// </summary>
  public void PlayBattleBgm()
  {
    switch (P3GlobalDatas.BattleSceneType)
    {
      case BattleSceneDefine.cSceneType.eDungeon:
      case BattleSceneDefine.cSceneType.EventRandomGiantBoss:
      case BattleSceneDefine.cSceneType.EventSummonGiantBoss:
      case BattleSceneDefine.cSceneType.EventNpcBuy:
      case BattleSceneDefine.cSceneType.EventNpcPresent:
        {
          P3MusicPlayer.Instance.PlayMusic(eP3MusicType.BossIntro, true);
          Invoke("PlayBattleLoop", 3.5f);
        }
        break;
      case BattleSceneDefine.cSceneType.ePVP:
        P3MusicPlayer.Instance.PlayMusic(eP3MusicType.PVP_Japan, true);
        break;

      case BattleSceneDefine.cSceneType.eSuperBoss:
        {
          P3MusicPlayer.Instance.PlayMusic(eP3MusicType.SuperMonBattle, true);
        }
        break;

      case BattleSceneDefine.cSceneType.eGiantBoss:
        {
          P3MusicPlayer.Instance.PlayMusic(eP3MusicType.Giant, true);
        }
        break;

      case BattleSceneDefine.cSceneType.eWave:
        {
          P3MusicPlayer.Instance.PlayMusic(eP3MusicType.Wave_Japan, true);
        }
        break;

      case BattleSceneDefine.cSceneType.eCastle:
        {
          P3MusicPlayer.Instance.PlayMusic(eP3MusicType.Wave, true);
        }
        break;
    }
  }

  public void PlayBattleLoop()
  {
    P3MusicPlayer.Instance.PlayMusic(eP3MusicType.BossLoop, true);
  }

  /// <summary>
  /// These getters return the stored ObscuredFloat values, which the CodeStage anti-cheat types
  /// keep encrypted in memory.
  /// </summary>
  public ObscuredFloat GlobalCoolTime
  {
    get
    {
      return global_cool_time;
    }
  }

  public ObscuredFloat TeamLevelStatsRate
  {
    get
    {
      return tl_stats_rate;
    }
  }

  public ObscuredFloat HpRecoveryBlock
  {
    get
    {
      return hp_recovery_block;
    }
  }

  public ObscuredFloat HpRecoveryElement
  {
    get
    {
      return hp_recovery_element;
    }
  }
}
