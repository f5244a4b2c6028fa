using System;
using UnityEngine;

/// <summary>
/// The battle test log, the PvP and castle info panel, the skill combo, the music and the end of
/// the fighters' actions.
/// </summary>
public partial class NewBattleManager : MonoBehaviour
{
	// A skill combo holds while each skill starts within this many seconds of the one before.
	private const double SKILL_COMBO_TIME_OUT = 5.0;

	// The camera's pixel effect (the wave start) is on.
	private bool bImageEffect = false;

	public bool IsImageEffect
	{
		get { return bImageEffect; }
	}

	#region Test Log

	// Kept only when the battle test log is on (editor and bBattleTestLog).
	public void AddTestLog(BattleTestLogMgr.TestLogType type, object param1 = null, object param2 = null, object param3 = null)
	{
		if (battle_test_log_mgr == null)
			return;

		battle_test_log_mgr.SetLog(type, param1, param2, param3);
	}

	// Counts the win or loss and writes the log's summary.
	public void TestLogResult(bool bSuccess)
	{
		if (battle_test_log_mgr == null)
			return;

		battle_test_log_mgr.SetLog(bSuccess ? BattleTestLogMgr.TestLogType.LOG_WIN : BattleTestLogMgr.TestLogType.LOG_LOSE);
		battle_test_log_mgr.TestResult();
	}

	#endregion

	#region PvP / Devil Castle Info

	// Both teams' HP, names and leagues on the PvP panel.
	public void UpdatePvpInfo()
	{
		if (m_uiPvpInfo == null)
			return;

		P3PVPMgr pvpMgr = P3GameMgr.Instance.pvpMgr;

		m_uiPvpInfo.InitHpData();
		m_uiPvpInfo.InitLeageIcon();
		m_uiPvpInfo.SetName(P3GameMgr.Instance.account.userNickName, pvpMgr.strVSNickNameAtLastPVP);
		m_uiPvpInfo.SetHeroRank(P3String.GetPVPLeagueName(pvpMgr.leagueType, pvpMgr.iLeagueGrade),
			P3String.GetPVPLeagueName(pvpMgr.EnemyLeageType, pvpMgr.iEnemyLeagueGrade));
	}

	// The same panel for the devil castle: both teams' HP, names and leagues.
	public void UpdateDevilCastleInfo()
	{
		if (m_uiPvpInfo == null)
			return;

		P3DevilCastleMgr castleMgr = P3GameMgr.Instance.devilCastleMgr;

		m_uiPvpInfo.InitHpDataForDevilCastle();
		m_uiPvpInfo.InitLeageIconForDevil();
		m_uiPvpInfo.SetName(P3GameMgr.Instance.account.userNickName, castleMgr.vs_info.nick);
		m_uiPvpInfo.SetHeroRank(P3String.GetPVPLeagueName(castleMgr.MyLeague, (int)castleMgr.MyLeagueGrade),
			P3String.GetPVPLeagueName((dralelor.ePvPLeague)castleMgr.vs_info.league, (int)castleMgr.vs_info.league_grade));
	}

	#endregion

	#region Skill Combo

	// A hero of the formation row started a skill; 0 ends the combo.
	public void UpdateSkillComboForFormation(int formation)
	{
		if (formation == 0)
		{
			ResetSkillCombo();
			return;
		}

		if (!(bool)P3GlobalDatas.UseSkillCombo)
			return;

		DateTime now = DateTime.Now;
		CheckSkillComboTimeOut(now);

		SkillComboCount++;
		LastSkillComboFormation = formation;
		LastSkillComboTime = now;
		LastSkillComboTimeForNetwork = now;

		if (uiBattleBottomMgr != null && SkillComboCount >= 2)
			uiBattleBottomMgr.ShowSkillCombo();
	}

	// The combo ends when the last skill is older than the combo time.
	public void CheckSkillComboTimeOut(DateTime time)
	{
		if (SkillComboCount <= 0 || LastSkillComboTime == DateTime.MinValue)
			return;

		if ((time - LastSkillComboTime).TotalSeconds > SKILL_COMBO_TIME_OUT)
			ResetSkillCombo();
	}

	private void ResetSkillCombo()
	{
		SkillComboCount = 0;
		LastSkillComboFormation = 0;
		LastSkillComboTime = DateTime.MinValue;
		SkillComboReserved = false;

		if (uiBattleBottomMgr != null)
			uiBattleBottomMgr.HideSkillCombo();
	}

	#endregion

	// The waiting attacks, skills and party moves are dropped.
	public void ClearAllActionQueue()
	{
		AttackQueue.Clear();
		SkillQueue.Clear();
		SkillReservedQueue.Clear();
		PartyPositionQueue.Clear();
	}

	public void MusicPlayerMuteOFF()
	{
		P3MusicPlayer.Instance.Mute(false);
	}

	// The battle is over for every fighter: no action left in its queue, no skill reserved, back to
	// idle.
	void BattleEndCharacter()
	{
		for (int i = 0; i < m_CharsLiveList.Count; i++)
			EndCharacterAction(m_CharsLiveList[i]);

		for (int i = 0; i < m_EnemyLiveList.Count; i++)
			EndCharacterAction(m_EnemyLiveList[i]);
	}

	void EndCharacterAction(NewBattleBase battlebase)
	{
		if (battlebase == null)
			return;

		if (battlebase.BattleAction != null)
			battlebase.BattleAction.ClearAction();

		battlebase.ResetAutoSkillData();

		if (battlebase._Bone != null)
			battlebase.Flip(battlebase.GetAniName(AniType.eIdle));
	}

	// The camera's pixel effect for the wave start; iTween turns it off through OffImageEffect.
	void OnImageEffect()
	{
		bImageEffect = true;
	}

	void OffImageEffect()
	{
		bImageEffect = false;
	}
}
