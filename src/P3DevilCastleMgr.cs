using System;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using dralelor;

/// <summary>
/// The player's devil castle (악마성): its level, league and score, the gold it produces, the
/// castle parties, the opponent found by matching and the state of a castle battle (which of the
/// guard-line parties fight now) and its result, all as the server sends them.
/// </summary>
public class P3DevilCastleMgr
{
	#region 내 성
	public ObscuredInt MyLevel = 1;
	public ObscuredInt MyScore = 0;
	public ePvPLeague MyLeague = ePvPLeague.challenger;
	public ObscuredInt MyLeagueGrade = 5;
	public ObscuredInt MyLostgold = 0;			// 빼앗긴 골드
	public ObscuredInt MyStealGold = 0;			// 약탈한 골드
	public DateTime dtStartTime = DateTime.MinValue;		// 생산 시작
	public DateTime dtEndTime = DateTime.MinValue;		// 생산 완료
	public bool is_receive = false;				// 생산물 수령 여부
	public bool IsProtect = false;				// 보호 중(공격 받지 않음)
	public List<DevilCastleParty> myCastlePartys = null;	// 방어선 파티(받기 전 null)
	public List<DevilCastleVSLogSimple> logs = new List<DevilCastleVSLogSimple>();
	public ResDevilCastleReward reward = null;	// 마지막 수확 결과
	#endregion

	#region 상대, 전투
	public P3DevilCastleVSInfo vs_info = new P3DevilCastleVSInfo();
	public List<PvPMatchingSimple> myHeroSimple = new List<PvPMatchingSimple>();
	public List<PvPMatchingSimple> EnemySimple = new List<PvPMatchingSimple>();
	public List<int> critical_table = new List<int>();
	public int BattleIndex = 1;					// 몇 번째 전투(웨이브)
	int _iCurHeroState = 1;						// 싸우는 내 방어선 파티
	int _iCurEnemyState = 1;					// 싸우는 상대 방어선 파티
	#endregion

	#region 전투 결과
	public ObscuredBool IsWin = false;
	public ObscuredInt current_score = 0;
	public ObscuredInt gain_score = 0;
	public ObscuredInt current_pvp_point = 0;
	public ObscuredInt gain_pvp_point = 0;
	public ObscuredInt current_gold = 0;
	public ObscuredInt gain_gold = 0;
	public ObscuredInt continue_count = 0;
	public ePvPContinueStatus continue_status;
	public ObscuredInt win = 0;
	public ObscuredInt lose = 0;
	#endregion

	P3TIPVPLeague _tiPVPLeagueCache = null;

	/// <summary>
	/// League table row of MyScore.
	/// </summary>
	public P3TIPVPLeague _tiPVPLeague
	{
		get
		{
			if (_tiPVPLeagueCache == null || (int)MyScore < _tiPVPLeagueCache.min_rs)
				_tiPVPLeagueCache = P3TableMgr.Instance.GetP3TIPVPLeague(MyScore);
			return _tiPVPLeagueCache;
		}
	}

	public P3DevilCastleMgr()
	{
	}

	/// <summary>
	/// The castle's level row.
	/// </summary>
	public P3TIDevilCastleLevel GetCastleLevelTable()
	{
		return (P3TIDevilCastleLevel)P3TableMgr.Instance.GetData(eTableType.DevilCastleLevel, MyLevel);
	}

	/// <summary>
	/// The next level's row (cost of the level-up); null at the top level.
	/// </summary>
	public P3TIDevilCastleLevel GetCastleNextLevelTable()
	{
		return (P3TIDevilCastleLevel)P3TableMgr.Instance.GetData(eTableType.DevilCastleLevel, (int)MyLevel + 1);
	}

	/// <summary>
	/// How many guard lines (defending parties) the castle's level has.
	/// </summary>
	public int GetMaxGuardLine()
	{
		P3TIDevilCastleLevel tiLevel = GetCastleLevelTable();
		return tiLevel != null ? tiLevel.guard_line : 1;
	}

	#region 서버 정보
	public void SetDevilCastleInfo(ResDevilCastleInfo res)
	{
		MyLevel = res.level;
		MyScore = res.score;
		MyLeague = res.league;
		MyLeagueGrade = res.league_grade;
		MyLostgold = res.lost_gold;
		MyStealGold = res.steal_gold;
		dtStartTime = new DateTime(res.start_time);
		dtEndTime = new DateTime(res.end_time);
		is_receive = res.is_receive;
		_tiPVPLeagueCache = null;
	}

	public void SetDevilCastlePartyInfo(ResDevilCastlePartyInfo res)
	{
		myCastlePartys = res.party;
		P3GameMgr.Instance.castlePartyListMgr.NProc_ResPartyCastleInfo(myCastlePartys, P3GameMgr.Instance.dicCharacters);
	}

	public void SetResDevilCastleLevelUp(ResDevilCastleLevelUp res)
	{
		MyLevel = res.level;
		P3GameMgr.Instance.UpdateGold(res.current_gold);
		for (int i = 0; i < res.current_element.Count && i < P3GameMgr.Instance.aElements.Length; ++i)
			P3GameMgr.Instance.aElements[i] = res.current_element[i];
	}

	/// <summary>
	/// Harvest: what the castle produced comes in, and production starts again.
	/// </summary>
	public void SetDevilCastleReward(ResDevilCastleReward res)
	{
		reward = res;
		P3GameMgr gameMgr = P3GameMgr.Instance;
		gameMgr.UpdateGold(res.current_gold);
		if (res.gain_cash > 0)
			gameMgr.UpdateJewel((int)gameMgr.iJewel + res.gain_cash);
		// The harvest message (SystemMsgRecvHarvestResult) counts the crystals and enchant stones
		// gained against the ones held, then takes them.
		for (int i = 0; i < res.currentMaterial.Count && i < gameMgr.aMaterials.Length; ++i)
			gameMgr.aMaterials[i] = res.currentMaterial[i];
		foreach (dralelor.Item item in res.reward_item)
			gameMgr.invenMgr.NProc_AddItem(item);
		foreach (dralelor.Hero hero in res.hero)
			gameMgr.NProc_Character(hero, true);

		is_receive = true;
	}

	public void SetDevilCastleMatchingLobby(ResDevilCastleMatchingLobby res)
	{
		logs = res.logs;
		IsProtect = res.is_protect;
	}

	/// <summary>
	/// An opponent was searched: its castle and its heroes, shown before the attack; the search costs gold.
	/// </summary>
	public void SetDevilCastleVsSearch(ResDevilCastleVSSearch res)
	{
		vs_info.nick = res.vs_nick;
		vs_info.league = res.vs_league;
		vs_info.league_grade = res.vs_league_grade;
		vs_info.level = res.vs_level;
		vs_info.protect_start_time = res.vs_protect_start_time;
		vs_info.protect_end_time = res.vs_protect_end_time;
		vs_info.start_time = res.vs_start_time;
		vs_info.end_time = res.vs_end_time;
		vs_info.lost_gold = res.vs_lost_gold;
		EnemySimple = res.vs_heros;
		P3GameMgr.Instance.UpdateGold(res.current_gold);
	}

	/// <summary>
	/// An opponent was found: its castle, both sides' heroes and the server's dice for the battle.
	/// </summary>
	public void SetDevilCastleMatching(ResDevilCastleMatching res)
	{
		vs_info.nick = res.vs_nick;
		vs_info.league = res.vs_league;
		vs_info.league_grade = res.vs_league_grade;
		vs_info.level = res.vs_level;
		vs_info.protect_start_time = res.vs_protect_start_time;
		vs_info.protect_end_time = res.vs_protect_end_time;
		vs_info.start_time = res.vs_start_time;
		vs_info.end_time = res.vs_end_time;
		vs_info.lost_gold = res.vs_lost_gold;
		myHeroSimple = res.my_heros;
		EnemySimple = res.vs_heros;
		critical_table = res.critical_table;
		ResetDevilCastleState();
	}

	public void SetDevilCastleBattleEnd(ResDevilCastleBattleEnd res)
	{
		IsWin = res.is_win;
		current_score = res.current_score;
		gain_score = res.gain_score;
		current_pvp_point = res.current_pvp_point;
		gain_pvp_point = res.gain_pvp_point;
		current_gold = res.current_gold;
		gain_gold = res.gain_gold;
		continue_count = res.continue_count;
		continue_status = res.continue_status;
		win = res.win;
		lose = res.lose;

		MyScore = res.current_score;
		_tiPVPLeagueCache = null;
		P3GameMgr.Instance.UpdatePP(res.current_pvp_point);
		P3GameMgr.Instance.UpdateGold(res.current_gold);
	}
	#endregion

	#region 전투 진행
	/// <summary>
	/// A castle battle starts with both first guard lines.
	/// </summary>
	public void ResetDevilCastleState()
	{
		BattleIndex = 1;
		_iCurHeroState = 1;
		_iCurEnemyState = 1;
	}

	/// <summary>
	/// The guard-line party of mine that fights now (index of castlePartyListMgr.aPartyMgrs).
	/// </summary>
	public int GetCurHeorState()
	{
		return _iCurHeroState;
	}

	public int GetCurEnemyState()
	{
		return _iCurEnemyState;
	}

	public void NextDevilCastleHeroState()
	{
		++_iCurHeroState;
	}

	public void NextDevilCastleEnemyState()
	{
		++_iCurEnemyState;
	}

	/// <summary>
	/// True for the first battle of the castle fight.
	/// </summary>
	public bool IsFirstCastle()
	{
		return BattleIndex <= 1;
	}
	#endregion
}
