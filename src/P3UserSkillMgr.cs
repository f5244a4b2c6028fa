/*
 * Keeps the player's user-skill levels by skill table index and derives from them a lookup by
 * skill ID, per-tab per-floor level sums and a spent-point count. Server replies write levels and
 * then call LoadLate, which rebuilds the lookup and recomputes every derived value from
 * listUserSkillLevel. ProcUserSkillUp and ResetUserSkill instead change the derived values in
 * place. The lookup and the group lists are skipped by JSON, so LoadLate must run after loading
 * and before any query by ID or by tab.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using System.Text;

[System.Serializable]
public class P3UserSkillMgr
{
    //===============
    // variables
    //===============
    #region variables
    [JsonIgnore]
	public int iUsedUserSkillPoint;

    /// <summary>
    /// Slot 0 is never a skill, because table indices start at 1; the list is padded to the table
    /// count plus one.
    /// </summary>
    public List<int> listUserSkillLevel = new List<int>(); // index가 P3TIUserSkill.index를 가르킴. listUserSkillLevel[P3TIUserSkill.index] == level
    public List<int> listEnemyUserSkillLevel = new List<int>(); // PVP 적 유저 장경별. index가 P3TIUserSkill.index를 가르킴. listUserSkillLevel[P3TIUserSkill.index] == level

    [JsonIgnore]
    public Dictionary<int, P3TIUserSkill> dicTIUserSkillByUserSkillID = new Dictionary<int, P3TIUserSkill>(); // P3TableMgr.TIUserSkill에 UserSkillID로 접근하기 위한 Dictionary

    [JsonIgnore]
    public List<List<int>> listUserSkillLevelGroup = new List<List<int>>(); // 그룹별 스킬 레벨 탭으로 접근. listUserSkillLevelGroup[P3TIUserSkill.tab][P3TIUserSkill.floor]
    #endregion
	//==============
    // properties
    //==============
    #region properties
	/// <summary>
	/// 남은 스킬 포인트
	/// </summary>
    public int iLeftUserSkillPoint
    {
        get
        {
            // Example: a maximum of 30 from P3GameMgr with 12 points spent gives 18.
            return P3GameMgr.Instance.iMaxUserSkillPoint - iUsedUserSkillPoint;
        }
    }
    #endregion
    //================
    // public methods
    //================	


    private void CreateDicTIUserSkillByUserSkillID()
    {
        // Cleared first because Dictionary.Add throws on a duplicate key, and this runs again on
        // every LoadLate.
        dicTIUserSkillByUserSkillID.Clear();

        // Create Dictionary<int, P3TIUserSkill> dicTIUserSkillByUserSkillID
        int cnt = P3TableMgr.Instance.GetCount( eTableType.UserSkill );
        // Rows are read by index 1 through the table count, the same layout as listUserSkillLevel;
        // two rows with one id would make Add throw.
        for (int i = 1; i <= cnt; i++)
        {
            P3TIUserSkill tiUserSkill = P3TableMgr.Instance.GetData( eTableType.UserSkill, i ) as P3TIUserSkill;
            dicTIUserSkillByUserSkillID.Add( tiUserSkill.id, tiUserSkill );
        }
    }


    // 사용자 스킬 리스트 수신 통신
    public void NProc_ResUserSkillList( dralelor.ResUserSkillList res )
    {
        int cnt = P3TableMgr.Instance.GetCount( eTableType.UserSkill );
        // Padding to the table count plus one makes every table index a valid slot before any
        // level is written.
        if (listUserSkillLevel.Count < cnt + 1)
        {
            listUserSkillLevel.AddRange( Enumerable.Repeat( 0, cnt + 1 - listUserSkillLevel.Count ) );
        }
        // Starts at 1 and leaves slot 0 alone. Skills absent from the reply end at level 0 instead
        // of keeping an old level.
        for (int i = 1; i < listUserSkillLevel.Count; i++)
        {
            listUserSkillLevel[i] = 0;
        }

        // Built here because the reply names skills by ID, not by table index.
        CreateDicTIUserSkillByUserSkillID();


        // Set List<int> listUserSkillLevel
        foreach (dralelor.UserSkillInfo info in res.info)
        {
            // Entries with no code or a zero level are skipped, so those slots stay at level
            // zero.
            if (info.code == 0 || info.count == 0)
                continue;

            // An unknown ID is logged and skipped, so the rest of the reply is still applied.
            if (dicTIUserSkillByUserSkillID.ContainsKey( info.code ) == false)
            {
                Debug.LogError( "@@@ P3UserSkillMgr.NProc_ResUserSkillList. ID : " + info.code );
                continue;
            }

            P3TIUserSkill tiUserSkill = dicTIUserSkillByUserSkillID[info.code];
            // The reply count is the absolute level, not an increment.
            listUserSkillLevel[tiUserSkill.index] = info.count;

            // TEST
            Debug.Log(string.Format("UserSkillLevel List. {0}:{1} Lv{2}", tiUserSkill.id, tiUserSkill.GetUserSkillName(), info.count));
        }

        // Recomputes spent points and tab/floor sums from the levels just written.
        LoadLate();
    }


    // 사용자 스킬 추가, 레벨업 수신 통신
    public void NProc_ResUserSkillAdd( dralelor.ResUserSkillAdd res )
    {
        // Depends on the lookup built by an earlier list reply or by LoadLate; before either runs,
        // every code is reported as unknown.
        if (dicTIUserSkillByUserSkillID.ContainsKey( res.code ) == false)
        {
            Debug.LogError( "@@@ P3UserSkillMgr.NProc_ResUserSkillAdd. ID : " + res.code );
            return;
        }
        P3TIUserSkill tiUserSkill = dicTIUserSkillByUserSkillID[res.code];
        // Overwrites with the server's level, so repeated replies for one skill do not add up.
        listUserSkillLevel[tiUserSkill.index] = res.count;

        // TEST
        Debug.Log( string.Format( "UserSkillLevel ADD. {0}:{1} Lv{2}", tiUserSkill.id, tiUserSkill.GetUserSkillName(), res.count ) );

        LoadLate();
    }
    

    /// <summary>
    /// Rebuilds all derived state from listUserSkillLevel alone. Call it after levels change from
    /// outside or after deserialization.
    /// </summary>
    public void LoadLate()
    {
        CreateDicTIUserSkillByUserSkillID();

        listUserSkillLevelGroup.Clear();

        // calc total user skill point
        iUsedUserSkillPoint = 0;

        // SET LIST : listUserSkillLevelGroup
        int cnt = P3TableMgr.Instance.GetCount( eTableType.UserSkill );
        if (listUserSkillLevel.Count < cnt + 1)
        {
            listUserSkillLevel.AddRange( Enumerable.Repeat( 0, cnt + 1 - listUserSkillLevel.Count ) );
        }

        P3TIUserSkill tiUserSkill = null;
        int userSkillLevel = 0;
        for (int index = 1; index <= cnt; index++)
        {
            tiUserSkill = P3TableMgr.Instance.GetData( eTableType.UserSkill, index ) as P3TIUserSkill;
            userSkillLevel = listUserSkillLevel[index];

            // Each level counts as one spent point.
            iUsedUserSkillPoint += userSkillLevel;

            // 인덱스 생성
            if (listUserSkillLevelGroup.Count < tiUserSkill.tab + 1)
            {
                // Grows the outer list so the tab is a valid index, with each new tab starting as
                // an empty list; tabs no skill uses stay empty.
                listUserSkillLevelGroup.AddRange( Enumerable.Range( 0, tiUserSkill.tab + 1 - listUserSkillLevelGroup.Count ).Select( x => new List<int>() ) );
            }
            if (listUserSkillLevelGroup[tiUserSkill.tab].Count < tiUserSkill.floor + 1)
            {
                // Grows the tab's list so the floor is a valid index. Levels are added rather than
                // assigned because skills share floors: levels 3 and 4 on tab 1, floor 2 give
                // listUserSkillLevelGroup[1][2] = 7.
                listUserSkillLevelGroup[tiUserSkill.tab].AddRange( Enumerable.Repeat( 0, tiUserSkill.floor + 1 - listUserSkillLevelGroup[tiUserSkill.tab].Count ) );
            }

            // 레벨 세팅
            listUserSkillLevelGroup[tiUserSkill.tab][tiUserSkill.floor] += userSkillLevel;
        }
    }



    /// <summary>
    /// 유저 스킬 테이블 인덱스로 레벨 얻어오기
    /// </summary>
    public int GetUserSkillLevelByTableIndex( int iTableIndex )
    {
        // Slot 0 and indices past the list return 0 instead of throwing.
        if (iTableIndex <= 0 || iTableIndex >= listUserSkillLevel.Count)
        {
            return 0;
        }
        return listUserSkillLevel[iTableIndex];
    }

	/// <summary>
	/// 유저 스킬 레벨 얻어오기
	/// </summary>
	public int GetUserSkillLevelByUserSkillID( int iUserSkillID )
	{
        // An unknown ID returns 0, the same as an unlearned skill.
        if (false == dicTIUserSkillByUserSkillID.ContainsKey( iUserSkillID ))
        {
            return 0;
        }
        return listUserSkillLevel[dicTIUserSkillByUserSkillID[iUserSkillID].index];
	}


    /// <summary>
    /// Sums rate1 × level over two fixed skill IDs, and a skill that is missing or at level 0 adds
    /// nothing. Example: rate1 0.05 at level 4 plus another skill at level 0 gives 0.2.
    /// </summary>
    public float GetUserGoldSkillRate()
    {
        float res = 0f;

        int userSkillID = 3011;
        int level = GetUserSkillLevelByUserSkillID( userSkillID );
        if (level > 0)
        {
            res += dicTIUserSkillByUserSkillID[userSkillID].rate1 * level;
        }

        userSkillID = 3061;
        level = GetUserSkillLevelByUserSkillID( userSkillID );
        if (level > 0)
        {
            res += dicTIUserSkillByUserSkillID[userSkillID].rate1 * level;
        }
        
        return res;
    }



    /// <summary>
    /// 스킬 포인트 탭별 레벨합 반환
    /// </summary>
    public int GetTotalUserSkillLevelOnTab( eUserSkillGroupType userSkillGroupType )
    {
        int total = 0;

        // The enum value is the tab index, so LoadLate must already have grown the list to that
        // tab or the indexer throws.
        List<int> listFloorLevel = listUserSkillLevelGroup[(int)userSkillGroupType];
        // Adds every floor entry of the tab, slot 0 included.
        for (int i = 0; i < listFloorLevel.Count; i++)
        {
            total += listFloorLevel[i];
        }

        return total;
    }


    /// <summary>
    /// 스킬 포인트 탭, 층별 레벨합 반환
    /// </summary>
    /// <param name="userSkillGroupType">Tab.</param>
    /// <param name="iFloor">Floor.</param>
    public int GetTotalUserSkillLevelOnFloor( eUserSkillGroupType userSkillGroupType, int iFloor )
    {
        List<int> listFloorLevel = listUserSkillLevelGroup[(int)userSkillGroupType];
        // Floor 0 and floors past the list give 0, but the tab itself must already exist.
        if (iFloor <= 0 || iFloor >= listFloorLevel.Count)
            return 0;
        return listFloorLevel[iFloor];
    }



    /// <summary>
    /// User Skill Point 소비 
    /// </summary>
    public void ProcUserSkillUp( int iUserSkillID )
    {
        // Unknown IDs are logged and leave every counter unchanged.
        if (false == dicTIUserSkillByUserSkillID.ContainsKey( iUserSkillID ))
        {
            Debug.LogError( "@@@ ProcUserSkillUp. iUserSkillID : " + iUserSkillID );
            return;
        }

        P3TIUserSkill tiUserSkill = dicTIUserSkillByUserSkillID[iUserSkillID];
        // Changes the same three values LoadLate would recompute, so they stay in agreement
        // without a rebuild. The tab and floor entries must already exist from LoadLate.
        listUserSkillLevel[tiUserSkill.index]++;
        listUserSkillLevelGroup[tiUserSkill.tab][tiUserSkill.floor]++;
        iUsedUserSkillPoint++;

    }





    public void ResetUserSkill()
    {
        // Zeroes from index 1 in both structures, matching the slots LoadLate fills; outer slot 0
        // and floor 0 of each tab are left as they are.
        for (int i = 1; i < listUserSkillLevel.Count; i++)
        {
            listUserSkillLevel[i] = 0;
        }
        for (int i = 1; i < listUserSkillLevelGroup.Count; i++)
        {
            if (null == listUserSkillLevelGroup[i])
                continue;

            for (int j = 1; j < listUserSkillLevelGroup[i].Count; j++)
            {
                listUserSkillLevelGroup[i][j] = 0;
            }
        }

        iUsedUserSkillPoint = 0;
        
    }


    public int GetResetCost()
    {
        // Grows linearly with spent points, e.g. 12 points at a per-point cost of 50 give 600. The
        // cost is zero after ResetUserSkill.
        return iUsedUserSkillPoint * (int)P3Constant.USER_SKILL_RESET_COST_PER_POINT;
    }
        
    public bool IsOpenFloor( eUserSkillGroupType userSkillGroupType, int iFloor )
    {
        // Floor 1 has no floor below it, so no table lookup is made.
        if(iFloor == 1) //1층일 경우 무조건 오픈
        {
            return true;
        }
        
        // Example: tab 2, floor 3 gives 2000 + 30 + 1 = 2031. The floor opens once the summed
        // levels on floor 2 of that tab reach that row's req_previous_floor_lv. If no such ID
        // exists, the floor reports closed.
        int userSkillID = (int)userSkillGroupType * 1000 + 10 * iFloor + 1; // 각 층의 첫번째 스킬의 ID로 테이블에 접근하여 개방 레벨값을 가져온다.
        P3TIUserSkill tiData = null; 

        if (dicTIUserSkillByUserSkillID.TryGetValue( userSkillID, out tiData ) == false)
        {
            return false;
        }
        return tiData.req_previous_floor_lv <= listUserSkillLevelGroup[(int)userSkillGroupType][iFloor - 1];
       
    }


    public int GetReqLevelForNextFloor( eUserSkillGroupType userSkillGroupType, int iNextFloor )
    {
        // Uses the same ID scheme as IsOpenFloor; a missing row gives 0.
        int iUserSkillID = (int)userSkillGroupType * 1000 + 10 * iNextFloor + 1;
        P3TIUserSkill tiData = null;
      
        if (dicTIUserSkillByUserSkillID.TryGetValue( iUserSkillID, out tiData ) == false)
        {
            return 0;
        }

        return tiData.req_previous_floor_lv; 
    }

    // 현재 배운 모든 스킬 정보 String으로 얻기.
    public string GetAllUserSkillInfo()
    {
        StringBuilder strAllUserSkillInfo = new StringBuilder();

        // Starts at 1, so no blank line comes before tab 1. A blank line is added whenever a
        // learned skill's tab differs from the previous learned skill's tab, in table-index order.
        int bef_tab = 1;
        int iCntLearned = 0;
        for (int index = 1; index < listUserSkillLevel.Count; index++)
        {
            // Unlearned skills are left out of the text.
            if (listUserSkillLevel[index] == 0) continue;

            P3TIUserSkill tiUserSkill = (P3TIUserSkill)P3TableMgr.Instance.GetData(eTableType.UserSkill, index);
            if (tiUserSkill.tab != bef_tab)
            {
                bef_tab = tiUserSkill.tab;
                strAllUserSkillInfo.AppendLine();
            }
            ++iCntLearned;
            strAllUserSkillInfo.AppendLine(tiUserSkill.GetUserSkillInfo(listUserSkillLevel[index]));
        }

        // With nothing learned, the text is one placeholder line passed through Util.NSL.
        if (iCntLearned == 0)
        {
            strAllUserSkillInfo.AppendLine(Util.NSL("없음"));
        }

        return strAllUserSkillInfo.ToString();
    }
}
