using UnityEngine;

/// <summary>
/// The battle loop: while the battle is fighting and every fighter has played out its actions, the
/// turn gauges fill (Updateturn) and the next attacker of AttackQueue strikes its target.
/// </summary>
public partial class NewBattleManager : MonoBehaviour
{
	void Update()
	{
		// On the board the heroes' skill cool times run on.
		if (!IsBattle)
			UpdateOnlyCoolTime();
		if ((int)NewGameState != (int)GAME_STATE.Battle || !IsBattle)
			return;

		UpdateSkillCoolTime();

		// One attack at a time; a side with no one left ends the fighting.
		if (!IsActionReady())
			return;
		if (IsAllDead())
		{
			if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eDungeon)
				EndDungeonBattle();
			else if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eCastle)
				EndDevilCastleBattle();
			else if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eWave)
				EndWaveBattle();
			else if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eGiantBoss)
				EndGiantBossBattle();
			else if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eSuperBoss || P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.ePVP)
				EndServerBattle();
			return;
		}

		// A skill used goes before the next attack.
		if (SkillActionEvent())
			return;

		if (AttackQueue.Count == 0)
		{
			Updateturn();
			return;
		}

		Attacker = AttackQueue.Dequeue();
		if (!Attacker || !Attacker.IsLiveState())
			return;

		// A range attacker goes for an aggro or one-target holder first.
		bool targetPlayer = !Attacker.IsPlayer();
		GameObject goTarget = Attacker.AttackType == eAttackType.Range
			? GetAttakTargetForRangeAttack(targetPlayer)
			: GetAttackProbability(targetPlayer);
		if (goTarget == null)
			return;

		NewBattleBase defender = goTarget.GetComponent<NewBattleBase>();
		// The first attack of the turn (a double attack's second one is 2).
		Attacker.NowTurnAttackCount = 1;
		Attacker.SetTarget(defender);
		ActionEvent(Attacker, defender, 1);
	}

	bool _bBattleEndSent;

	// A dungeon battle's end goes to the server once; its answer (BattleWinProcessForServer) sets
	// the state: a won battle ends and the party goes back to the board, a lost one shows the defeat.
	void EndDungeonBattle()
	{
		if (m_eBattleState == eState.MonserAllDead)
		{
			_bBattleEndSent = false;
			m_eBattleState = eState.Ready;
			NewGameState = (int)GAME_STATE.Idle;
			m_CharsLiveList[0].BattleAction.AddAction(eBattleActionState.SET_BATTLE_END, null);
			// The board comes back as HidePuzzle took it away.
			BattleBackGroundsData.SetBgActive(false);
			P3GlobalBattleDatas._puzzlelogic.HideAllBlockOnTest(true);
			P3GlobalBattleDatas._puzzlelogic.HideBreakBlockOnTest(true);
			P3GlobalBattleDatas._puzzlelogic.HideDecorationOnTest(true);
			GotoPuzzleScene();
		}
		else if (m_eBattleState == eState.PlayerAllDead)
		{
			// A lost battle: the defeat offers revival (ReqRevival) and giving up (OnGiveUp).
			_bBattleEndSent = false;
			m_eBattleState = eState.Ready;
			NewGameState = (int)GAME_STATE.Idle;
			P3GlobalBattleDatas._puzzleController.OnDefeat(gameObject, "ReqRevival", "OnGiveUp");
		}
		else if (!_bBattleEndSent)
		{
			_bBattleEndSent = true;
			P3GlobalBattleDatas._puzzlelogic.SendPacketEndBattle(IsEnemyAllDead());
			// Offline (the puzzle tutorial) no server answers: the battle's own outcome stands.
			if (!BattleNetWork.Instance.IsConnectOnline())
				BattleWinProcessForServer(IsEnemyAllDead());
		}
	}

	// A castle battle's beaten side asks the server once for its next guard line; the answer that
	// none is left ends the attack (DevilCastleBattleEnd), whose answer sets the state: the result.
	void EndDevilCastleBattle()
	{
		if (m_eBattleState == eState.CastleEnemyAllDead || m_eBattleState == eState.CastlePlayerAllDead)
		{
			m_eBattleState = eState.Finish;
			NewGameState = (int)GAME_STATE.Idle;
			DevilCastleResult();
		}
		else if (!_bBattleEndSent)
		{
			_bBattleEndSent = true;
			if (IsEnemyAllDead())
				BattleNetWork.Instance.ReqDevilCastleBattleNextVSParty();
			else
				BattleNetWork.Instance.ReqDevilCastleBattleNextMyParty();
		}
	}

	// A wave's end goes to the server (AbyssDungeonBattleEnd): a won wave before the last brings the
	// next wave's monsters (AbyssDungeonBattleInfo), the last or a lost one the run's result
	// (AbyssDungeonResult). A give up has asked for its result already.
	void EndWaveBattle()
	{
		IsBattle = false;
		IsBattleStart = false;
		if (IsGiveUp)
			return;

		bool win = IsEnemyAllDead();
		P3WaveDungeonMgr waveDungeonMgr = P3GameMgr.Instance.waveDungeonMgr;
		if (win)
		{
			GetWaveRewardOneBattle(waveDungeonMgr.WaveIndex);
			if (waveDungeonMgr.IsWaveEnd())
				waveDungeonMgr.IsWaveBattleEnd = true;
			else
				waveDungeonMgr.UpdateNextWaveData();
		}
		BattleNetWork.Instance.ReqAbyssDungeonBattleEnd(win);
	}

	// A giant boss phase's end goes to the server (GiantBossBattleResult, or its event form): won
	// minions bring the boss (the next phase's info), the boss down or a lost phase the result.
	void EndGiantBossBattle()
	{
		IsBattle = false;
		IsBattleStart = false;
		if (P3GlobalDatas.currTowerType == eTowerType.EventGiant)
			BattleNetWork.Instance.ReqEventGiantBossBattleResult(IsEnemyAllDead());
		else
			BattleNetWork.Instance.ReqGiantBossBattleResult(IsEnemyAllDead());
	}

	// A super boss or PvP battle's end: the fighting stops, its last status and its result go to the
	// server; the result's answer shows the result panel.
	void EndServerBattle()
	{
		bool isWin = IsEnemyAllDead();
		NewGameState = (int)GAME_STATE.Idle;
		SendBattleStatus(isWin, true);
		if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eSuperBoss)
		{
			BattleNetWork.Instance.ReqSuperBossBattleResult(isWin);
			return;
		}
		HerosHP = 0;
		for (int i = 0; i < m_CharsList.Count; i++)
			HerosHP += Mathf.Max(0, (int)m_CharsList[i].hp);
		EnemysHP = 0;
		for (int i = 0; i < m_EnemyList.Count; i++)
			EnemysHP += Mathf.Max(0, (int)m_EnemyList[i].hp);
		BattleNetWork.Instance.ReqPvPResult(isWin, HerosHP, HerosTotalDamage, EnemysHP, EnemysTotalDamage);
	}
}
