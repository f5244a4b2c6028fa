/*
 * Keeps the player's PvP state: league, grade, RS points, win and loss counts, season end, battle
 * log and the most recent matchup. NProc_SetPVPInfo loads all of this from the server info
 * response and then resolves the league table rows for the current RS. NProc_SetMatchingInfo
 * replaces the matched hero lists and opponent info, then passes the match's critical table to the
 * global server random manager. The league row properties look themselves up on first read if they
 * have not been resolved yet.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using dralelor;
using Newtonsoft.Json;

public class P3PVPMgr
{
	public ePvPLeague leagueType = ePvPLeague.NATE;		// 리그 타입
	public int iLeagueGrade = 5;							// 리그 랭크 (1 ~ 5), 낮을수록 높음
	
	public bool bInitedFromSever = false;					// 서버에서 초기화 되었는지...
	public int iRS;											// RS 포인트
	public int iVS_total;									// 총 대전 카운트
	public int iVS_win;										// 승수
	public int iVS_lose;									// 패수
	public int iRank;										// 현재 랭킹 순위
	public int continue_count;								// 연속 성공 카운트 ( 클라이언트에서는 몇연승? 개념 )
	public ePvPContinueStatus continue_status;
															// 계속 연승 또는 시즌종료
	public DateTime dtSeasonEndTime;						// 시즌 종료 시간
	public int iPreRS = 0;									// 이전 시즌 최종 RS
	

	public List<PvPVSLogSimple> listPVPLog = new List<PvPVSLogSimple>();
		
	/// <summary>
	/// Left out of both Unity and Json serialisation, so these lists are only rebuilt at runtime.
	/// </summary>
	[System.NonSerialized, JsonIgnore]
	public List<PvPMatchingSimple> listMyHeros = new List<PvPMatchingSimple>();
	[System.NonSerialized, JsonIgnore]
	public List<PvPMatchingSimple> listVSHeros = new List<PvPMatchingSimple>();

	[System.NonSerialized, JsonIgnore]
	public List<P3Character> listP3CharMyHeros = new List<P3Character>();
	[System.NonSerialized, JsonIgnore]
	public List<P3Character> listP3CharVsHeros = new List<P3Character>();

	// 매칭된 기본 Info 들......전투 결과 표시에도 사용됨
	public string strVSNickNameAtLastPVP;
	public bool isWinAtLastPVP;
	public int iGainRSAtLastPVP;	// 결과 UI에서 사용 중
	public int iGainDPAtLastPVP;
	public int iEnemyRS;			// 상대방 RS 포인트
	public int iEnemyLeagueGrade;
	public ePvPLeague EnemyLeageType;
	public int iGainPVPPoint;

	#region CSV 테이블 관련 정보
	private P3TIPVPLeague _tiPVPLeague;
	private P3TIPVPLeague _tiPVPLeagueNext;		// 감등 시에만 사용
	[JsonIgnore]
	public P3TIPVPLeague tiPVPLeague
	{
		get
		{
			// Resolved lazily from the table; after iRS changes, the cached row stays until
			// SetPVPLeagueTableInfos runs again, as NProc_SetPVPInfo does.
			if (_tiPVPLeague == null)
				SetPVPLeagueTableInfos();
			return _tiPVPLeague;
		}
	}
	[JsonIgnore]
	public P3TIPVPLeague tiPVPLeagueNext
	{
		get
		{
			if (_tiPVPLeagueNext == null)
				SetPVPLeagueTableInfos();
			return _tiPVPLeagueNext;
		}
	}
	/// <summary>
	/// Walks table rows from id 1 upward and stops at the first row whose min_rs is at or below
	/// iRS, so rows are expected from highest min_rs down. The row before the match becomes
	/// _tiPVPLeagueNext. For example, rows with min_rs 2000, 1000 and 0 and an iRS of 1500 give the
	/// second row as current and the first row as next.
	/// </summary>
	void SetPVPLeagueTableInfos()
	{
		P3TIPVPLeague ti = null;
		int iCount = P3TableMgr.Instance.GetCount(eTableType.PVPLeague);
		
		for (int i = 1; i <= iCount; i++)
		{
			ti = (P3TIPVPLeague)P3TableMgr.Instance.GetData(eTableType.PVPLeague, i);
			if (this.iRS >= ti.min_rs)
			{
				this._tiPVPLeague = ti;
				if (this._tiPVPLeagueNext == null)
					this._tiPVPLeagueNext = this._tiPVPLeague;
				break;
			}
			else
			{
				this._tiPVPLeagueNext = ti;
			}
		}
	}
	#endregion

	#region Get

	#endregion

	#region Proc
	// 최초 초기화
	public void NProc_SetPVPInfo(dralelor.ResPvPInfo res)
	{
		this.leagueType = res.league;
		this.iLeagueGrade = res.league_grade;
		this.iRS = res.rs;
        this.iVS_total = res.total_vs;
        this.iVS_win = res.win;
        this.iVS_lose = res.lose;
		// season_end_time is taken as DateTime ticks.
		this.dtSeasonEndTime = new DateTime(res.season_end_time);
		this.iRank = res.rank;
		this.continue_count = res.continue_count;
        this.continue_status = res.continue_status;        
		this.iPreRS = res.preRS;


		this.listPVPLog.Clear();
		// Index 0 holds a null placeholder, so the real log entries start at index 1.
		this.listPVPLog.Add(null);
		foreach(var log in res.log)
		{
			this.listPVPLog.Add(log);
		}

		// Recomputed here because iRS has just changed.
		SetPVPLeagueTableInfos();
		bInitedFromSever = true;
	}
	
	public void Nproc_SetCastleInfo()
	{

	}
	
	public void NProc_SetMatchingInfo(dralelor.ResPvPMatching res)
	{
		listP3CharMyHeros.Clear();
		listP3CharVsHeros.Clear();

		strVSNickNameAtLastPVP = res.vs_nick;
		// 매칭된 상대 정보는 저장해 두어야 함...
		
		EnemyLeageType = res.vs_league;
		iEnemyRS = res.vs_rs;
		iEnemyLeagueGrade = res.vs_league_grade;
		
		listMyHeros.Clear();
		listVSHeros.Clear();
		foreach(var mine in res.my_hero)
		{
			listMyHeros.Add(mine);
		}
		
		foreach(var vs in res.vs_hero)
		{
			listVSHeros.Add(vs);
		}
		// 그냥 일단 만들자. --> 근데 전투 전
		P3GlobalDatas.InitServerCriticalMgr();
		// Runs after the hero lists are filled and hands this match's critical_table to the global
		// server random manager.
		P3GlobalDatas.cServerRandomMgr.InitData(res.critical_table);
	}

	#endregion
}
