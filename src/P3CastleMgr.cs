/*
 * Keeps the player's PvP standing and battle lists and resolves its league rows from the PVPLeague
 * table. NProc_SetPVPInfo copies a server response into the fields, rebuilds the log, recomputes
 * the league rows from the new iRS and marks the object as initialized. The tiPVPLeague and
 * tiPVPLeagueNext getters compute those rows lazily when they have not been set.
 */
using UnityEngine;
using System.Collections.Generic;
using dralelor;

public class P3CastleMgr
{
    public bool bInitedFromSever;

    #region Field
    public int                iRS;
    public int                iVS_total;
    public int                iVS_win;
    public int                iVS_lose;
    public int                iRank;
    public ePvPLeague         leagueType          = ePvPLeague.challenger;
    public int                iLeagueGrade        = 5;
    public int                continue_count;
    public ePvPContinueStatus continue_status;
    public System.DateTime    dtSeasonEndTime;


    public int                iPreRS              = 0;
    public string             strVSNickNameAtLastPVP;
    public bool               isWinAtLastPVP;
    public int                iGainRSAtLastPVP;
    public int                iGainDPAtLastPVP;
    public int                iEnemyRS;
    public int                iEnemyLeagueGrade;
    public ePvPLeague         EnemyLeageType;
    public int                iGainPVPPoint;

    public List<PvPVSLogSimple> listPVPLog = new List<PvPVSLogSimple>();
    #endregion

    #region Sub-Field
    /// <summary>
    /// Not serialized; these lists hold matchup data that lives only at runtime.
    /// </summary>
    [System.NonSerialized]
    [Newtonsoft.Json.JsonIgnore]
    public List<PvPMatchingSimple> listMyHeros = new List<PvPMatchingSimple>(); 
    [System.NonSerialized]
    [Newtonsoft.Json.JsonIgnore]
    public List<PvPMatchingSimple> listVSHeros = new List<PvPMatchingSimple>();
    [System.NonSerialized]
    [Newtonsoft.Json.JsonIgnore]
    public List<P3Character>         listP3CharMyHeros = new List<P3Character>();
    [System.NonSerialized]
    [Newtonsoft.Json.JsonIgnore]
    public List<P3Character>         listP3CharVsHeros = new List<P3Character>();

    private P3TIPVPLeague _tiPVPLeague;
    private P3TIPVPLeague _tiPVPLeagueNext;
    [Newtonsoft.Json.JsonIgnore]
    public P3TIPVPLeague tiPVPLeague
    {
        get
        {
            if (_tiPVPLeague == null)
                SetPVPLeagueTableInfos();
            return _tiPVPLeague;
        }
    }
    [Newtonsoft.Json.JsonIgnore]
    public P3TIPVPLeague tiPVPLeagueNext
    {
        get
        {
            if (_tiPVPLeagueNext == null)
                SetPVPLeagueTableInfos();
            return _tiPVPLeagueNext;
        }
    }

    private void SetPVPLeagueTableInfos()
    {
        // Rows are read by id from 1 to count. The first row whose min_rs is at or below iRS
        // becomes the current league, and the row read just before it becomes the next one. With
        // min_rs 2000, 1000, 0 and iRS 1500, row 1 fails and row 2 matches, so current is row 2
        // and next is row 1.
        int iTotalPVPLeagueCount = P3TableMgr.Instance.GetCount(eTableType.PVPLeague);

        P3TIPVPLeague tiPVPLeague = null;
        for (int i = 1; i <= iTotalPVPLeagueCount; ++i)
        {
            tiPVPLeague = (P3TIPVPLeague)P3TableMgr.Instance.GetData(eTableType.PVPLeague, i);
            if (iRS >= tiPVPLeague.min_rs)
            {
                _tiPVPLeague = tiPVPLeague;
                // When the very first row matches there is no earlier row, so next falls back to
                // the current row if it is still unset.
                if (_tiPVPLeagueNext == null)
                    _tiPVPLeagueNext = _tiPVPLeague;
                break;
            }
            else
            {
                // If no row matches, current is left as it was and next ends on the last row read.
                _tiPVPLeagueNext = tiPVPLeague;
                continue;
            }
                
        }
    }
    #endregion

    public void NProc_SetPVPInfo(ResPvPInfo res)
    {
        leagueType = res.league;
        iLeagueGrade = res.league_grade;
        iRS = res.rs;
        iVS_total = res.total_vs;
        iVS_win = res.win;
        iVS_lose = res.lose;
        // DateTime's single-value constructor takes ticks, so season_end_time is read as ticks.
        dtSeasonEndTime = new System.DateTime(res.season_end_time);
        iRank = res.rank;
        continue_count = res.continue_count;
        continue_status = res.continue_status;

        iPreRS = res.preRS;

        listPVPLog.Clear();
        // A null placeholder sits at index 0, so real log entries start at index 1 and readers
        // must skip or handle the null.
        listPVPLog.Add(null);
        foreach (PvPVSLogSimple pvpVSLog in res.log)
        {
            listPVPLog.Add(pvpVSLog);
        }

        // Recomputed after iRS is updated, so the league rows match the new value.
        SetPVPLeagueTableInfos();
        bInitedFromSever = true;
    }
}
