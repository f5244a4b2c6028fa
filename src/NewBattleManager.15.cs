using UnityEngine;

/// <summary>
/// The battle loop: while the battle is fighting and every fighter has played out its actions, the
/// turn gauges fill (Updateturn) and the next attacker of AttackQueue strikes its target.
/// </summary>
public partial class NewBattleManager : MonoBehaviour
{
	void Update()
	{
		if ((int)NewGameState != (int)GAME_STATE.Battle || !IsBattle)
			return;

		// One attack at a time; a side with no one left ends the fighting.
		if (!IsActionReady())
			return;
		if (IsAllDead())
		{
			if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eDungeon)
				EndDungeonBattle();
			else if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eSuperBoss || P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.ePVP)
				EndServerBattle();
			return;
		}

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
	// the state: a won battle ends and the party goes back to the board.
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
		else if (!_bBattleEndSent)
		{
			_bBattleEndSent = true;
			P3GlobalBattleDatas._puzzlelogic.SendPacketEndBattle(IsEnemyAllDead());
		}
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
