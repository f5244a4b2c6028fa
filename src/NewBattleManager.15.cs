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
}
