/*
 * Holds achievement progress built from the achievement table: each P3Achievement pairs a saved
 * count and state with its table row, groups order achievements by group_seq, and P3AchievementMgr
 * keeps the totals per requirement type. Reset builds every achievement and group from the table,
 * and LoadLate must run after deserialization to rebuild the unsaved groups, copy back the saved
 * counts and states, and index groups by server SN. IncreaseAchievementCount adds to a total and
 * then checks completion. Offline, the check marks achievements Complete itself; with a server it
 * only sends a request, and the server's reply comes back through NProc_SetAchievementSimple as
 * bitmasks per group. GetAchievementReward then pays out achievements that are Complete.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Text;
using System.Linq;

[System.Serializable]
public class P3Achievement
{
	/// <summary>
	/// 1-based row in the achievement table; LoadLate uses it to fetch tiAchievement again after
	/// loading.
	/// </summary>
	public int iTableIndex;
	public int iAchievementID;
	/// <summary>
	/// Progress reported by the server. IsCompleteForServer reads it, and GetProgressString shows
	/// it in server mode and for ClearTowerWithFloor.
	/// </summary>
	public int iCurrentCount;

	[JsonIgnore]
	[NonSerialized]	// Save하지 왜냐하면, aTotalCountPerReqType[] 를 이용해서 계산하니 필요없음.
	public P3TIAchievement tiAchievement;
	[JsonIgnore]
	[NonSerialized] // 순환참조에 걸리니까 이렇게 처리해줘라
	public P3AchievementMgr achievementMgr;
	[JsonIgnore]
	[NonSerialized] // 순환참조에 걸리니까 이렇게 처리해줘라
	public P3AchievementGroupMgr achievementGroupMgr;
	/// <summary>
	/// New and reset achievements start Open; Compare and the completion checks depend on this
	/// value.
	/// </summary>
	public eAchievementState state = eAchievementState.Open;

	public P3Achievement()
	{
	}

	/// <summary>
	/// Always stores both manager references, even when the ID is invalid. The table row is fetched
	/// only for a positive ID with no row attached yet, so calls from Reset and from group updates
	/// reuse the row they already have.
	/// </summary>
	public void LoadLate(P3AchievementMgr achievementMgr, P3AchievementGroupMgr achievementGroupMgr)
	{
		this.achievementMgr = achievementMgr;
		this.achievementGroupMgr = achievementGroupMgr;

		if (iAchievementID <= 0)
		{
			return;
		}

		if (tiAchievement != null)
		{
			return;
		}

		tiAchievement = P3TableMgr.Instance.GetData (eTableType.Achievement, iTableIndex) as P3TIAchievement;
	}

	// 서버전용 - 순차 완료조건확인
	public bool IsCompleteForServer()
	{
		// 완료인 도전업적이면 넘어가기.
		if( state == eAchievementState.Complete || state == eAchievementState.RewardComplete ) {
			return true;
		}

		// server
		bool bIsComplete = true;
		int iReqFuncValueForServer = 0;

		// Chooses the required count by requirement type: hero summon, level-up and enchant use
		// req_func_value3, GetItem uses req_func_value2, and the rest use req_func_value1.
		switch( (eAchievementReqType)tiAchievement.req_func ) {
		case eAchievementReqType.HeroSummon:
		case eAchievementReqType.HeroLevelUp: 
		case eAchievementReqType.HeroEnchant: 
			iReqFuncValueForServer = tiAchievement.req_func_value3;
			break;
		case eAchievementReqType.GetItem: 
			iReqFuncValueForServer = tiAchievement.req_func_value2;
			break;
		// Tower floors ignore iCurrentCount and compare slot 1 of the game's cleared max floors
		// with req_func_value1, for example 12 >= 10 is complete.
		case eAchievementReqType.ClearTowerWithFloor: 
			{
				// 층수만 특별하게 처리, 나머지 팝업에서 처리해준다.
				if( P3GameMgr.Instance.aClearedMaxFloor[1] >= tiAchievement.req_func_value1 ) {
					return true;
				} else {
					return false;	// 완료 조건을 체크하는 곳애서 체크중단.
				}
			}
		default:
			iReqFuncValueForServer = tiAchievement.req_func_value1;
			break;
		}

		// bIsComplete is never set to false, so the result depends only on the count, for example
		// 5 >= 5 is true.
		if (bIsComplete && iCurrentCount >= iReqFuncValueForServer) {
			return true;
		}

		return false;
	}

	/// <summary>
	/// Uses the same value mapping as IsCompleteForServer, except that a tower floor target packs
	/// two table values into one number.
	/// </summary>
	public int GetMaxProgressCount()
	{
		int iReqFuncValue = 0;
		
		switch( (eAchievementReqType)tiAchievement.req_func ) {
		case eAchievementReqType.HeroSummon:
		case eAchievementReqType.HeroLevelUp: 
		case eAchievementReqType.HeroEnchant: 
			iReqFuncValue = tiAchievement.req_func_value3;
			break;
		case eAchievementReqType.GetItem: 
			iReqFuncValue = tiAchievement.req_func_value2;
			break;
		case eAchievementReqType.ClearTowerWithFloor: 
			// For example, req_func_value1 3 and req_func_value2 25 give 3 * 10000 + 25 = 30025.
			iReqFuncValue = tiAchievement.req_func_value1 * 10000 + tiAchievement.req_func_value2;
			break;
		default:
			iReqFuncValue = tiAchievement.req_func_value1;
			break;
		}

		return iReqFuncValue;
	}

	public string GetReqConditionString(ref float fProgressValue)
	{
		// If no table row is attached, fProgressValue keeps the caller's value.
		if (tiAchievement == null) {
			return "???";
		}

		StringBuilder strString = new StringBuilder();

		// 완료상태인지?
		bool bIsAchieveComplete = state == eAchievementState.Complete || state == eAchievementState.RewardComplete;
		// Completed and rewarded achievements have the whole text wrapped between "[0000FF]" and
		// the closing "[-]" appended below.
		if( bIsAchieveComplete ) {
			strString.Append( "[0000FF]" );
		}

		// 진행상황
		strString.AppendFormat( "{0} ", GetProgressString( ref fProgressValue ) );
		strString.AppendFormat( tiAchievement.NSL_name() );

		// 완료상태인지?
		if( bIsAchieveComplete ) {
			strString.Append("[-]" );
		}

		return strString.ToString();
	}

	private string GetProgressString(ref float fProgressValue)
	{
		bool bShowFraction = true;
		int iCurCount = 0;
		int iReqValue = 0;
		
		// Offline, the current count comes from the manager's totals, not from this object. Hero
		// summons read the total for the grade in req_func_value2, the same grade
		// CheckAchievementComplete matches.
		switch( (eAchievementReqType)tiAchievement.req_func ) {
		case eAchievementReqType.HeroLevelUp: case eAchievementReqType.HeroEnchant: 
			iCurCount = achievementMgr.aTotalCountPerReqType[tiAchievement.req_func];
			iReqValue = tiAchievement.req_func_value3;
			break;
		case eAchievementReqType.HeroSummon:
			iCurCount = achievementMgr.aTotalCountForHeroSummonPerHeroGrade[tiAchievement.req_func_value2];
			iReqValue = tiAchievement.req_func_value3;
			break;
		case eAchievementReqType.GetItem:
			iCurCount = achievementMgr.aTotalCountPerReqType[tiAchievement.req_func];
			iReqValue = tiAchievement.req_func_value2;
			break;
		// Tower floors show this object's own count against req_func_value2, not against
		// req_func_value1 as the completion check uses.
		case eAchievementReqType.ClearTowerWithFloor:
			iCurCount = iCurrentCount;
			iReqValue = tiAchievement.req_func_value2;
			break;
		default:
			iCurCount = achievementMgr.aTotalCountPerReqType[tiAchievement.req_func];
			iReqValue = tiAchievement.req_func_value1;
			break;
		}

		// Client
		if (P3GlobalDatas.bUseServer == false) {
		// Server
		} else {
			iCurCount = iCurrentCount;
		}


		if (bShowFraction)
		{
			// The shown count is capped at the target: 7 of 5 shows "(5/5)" with progress 1.0, and
			// 3 of 5 gives 0.6.
			if (iCurCount > iReqValue)
				iCurCount = iReqValue;

			// A target of 0 would divide by zero, so progress is forced to 0.
			if (iReqValue > 0)
			{
				fProgressValue = (float)iCurCount / (float)iReqValue;
			}
			else	// 0으로 나누기 에러방지
			{
				fProgressValue = 0;
			}

			return string.Format("({0}/{1})", iCurCount, iReqValue);
		}
		else
		{
			return Util.NSL("완료",string.Empty);
		}
	}

	// 비교 함수
	public static int Compare(P3Achievement a, P3Achievement b)
	{
		// Sort order: Complete comes before every other state whatever its enum value, then states
		// ascend in enum order, then group_index, then achievement ID.
		if (a.state == eAchievementState.Complete && b.state != eAchievementState.Complete)
		{
			return -1;
		}

		if (a.state != eAchievementState.Complete && b.state == eAchievementState.Complete)
		{
			return 1;
		}

		if( a.state < b.state ) {
			return -1;
		}
		if( a.state > b.state ) {
			return 1;
		}

		// Comparer.Default compares the boxed ints numerically.
		int iCompareResult = Comparer.Default.Compare( a.tiAchievement.group_index, b.tiAchievement.group_index );
		if( iCompareResult != 0 ) {
			return iCompareResult;
		}

		// 같으면 무조근 count로 다시 비교
		return Comparer.Default.Compare( a.iAchievementID, b.iAchievementID );
	}
}

[System.Serializable]
public class P3AchievementGroupMgr
{
	/// <summary>
	/// Server serial of the group. It stays 0 until the server sets it, and LoadLate leaves groups
	/// with SN 0 out of its index.
	/// </summary>
	public long iSN;
	public int iGroupIndex;

	[JsonIgnore]
	[NonSerialized]
	public List<P3Achievement> listAchievementOnGroup = new List<P3Achievement>();

	public P3AchievementGroupMgr()
	{}

	public void Insert( int iGroupSeq, P3Achievement achievement )
	{
		// null 가능한 저바보자리 넣어두기
		if( listAchievementOnGroup.Count == 0 ) {
			listAchievementOnGroup.Add( null );
		}
		if (listAchievementOnGroup.Count != iGroupSeq)
		{
			Debug.LogError( "@@@ P3AchievementGroupMgr.Insert. listAchievementOnGroup.Count != iGroupSeq. AchievementTableIndex : " + achievement.tiAchievement.index );
		}

		// This inserts rather than sets, so entries must arrive in ascending group_seq order with
		// no gaps. Otherwise later entries are shifted away from their seq, which is only logged
		// above; past a gap the entry is appended.
		listAchievementOnGroup.Insert( Math.Min( iGroupSeq, listAchievementOnGroup.Count ), achievement );
	}

	/// <summary>
	/// 서버 전용 함수 도전과제 그룹 한번에 업데이트 하기
	/// </summary>
	/// <param name="achievementMgr"></param>
	/// <param name="achieveSimple"></param>
	/// <param name="bShowCompleteNoty"></param>
	public void NProc_SetAchievementSimple(P3AchievementMgr achievementMgr, dralelor.AchieveSimple achieveSimple, bool bShowCompleteNoty = false)
	{
		// Applies one server record to the whole group. Slot 0 is skipped because it is null.
		iSN = achieveSimple.sn;

		// 0번째는 건너띄라 null이 들어 있으니까
		for( int i = 1; i < listAchievementOnGroup.Count; i++ ) {
			P3Achievement achievement = listAchievementOnGroup[ i ];

			eAchievementState stateBack = achievement.state;

			// Every achievement in the group gets the same current_count.
			achievement.iCurrentCount = achieveSimple.current_count;
			// Additive binds tighter than shift, so the mask is 1L << (i-1): seq 1 tests bit 0 and
			// seq 3 tests mask 4. A set reward bit wins over the complete bit.
			if( (achieveSimple.reward_bit & (1L << i-1)) > 0 ) {	// reward_bit 계산 시 0에 index1(도전과제0), 1에 index2(도전과제1) 가 또 1이되므로..
				achievement.state = eAchievementState.RewardComplete;
			} else {
				if ((achieveSimple.complete_bit & (1L << i - 1)) > 0)
				{
					achievement.state = eAchievementState.Complete;

					// 완료알림 - 로드 시 완료 등은 알림 보여지면 안됨
					if (bShowCompleteNoty == true)
					{
						// The notice is shown only when asked for and only on a change into
						// Complete, so loading existing data stays silent.
						if (stateBack != eAchievementState.Complete)
						{
							SystemMsgMgr.Instance.ShowNotiAchievement(achievement);
						}
					}
				}
				else
				{
					achievement.state = eAchievementState.Open;
				}
			}
			// Attaches the managers and, if needed, the table row after the state changes.
			achievement.LoadLate (achievementMgr, this);
		}
	}
}

// 도전과제 내부 항목별 data
[Serializable]
public class P3AchievementMgr
{
	/// <summary>
	/// Keyed by achievement ID. Together with the count arrays and the reward count, this is what
	/// gets saved.
	/// </summary>
	public Dictionary<int, P3Achievement> dicAchievement = new Dictionary<int, P3Achievement> ();

	/// <summary>
	/// Indexed by (int) requirement type, so enum values must stay below 27. The summon array is
	/// indexed by hero grade 1..6, and slot 0 is unused.
	/// </summary>
	public int[] aTotalCountPerReqType = new int[27]; // 업적 총 카운트
	public int[] aTotalCountForHeroSummonPerHeroGrade = new int[7]; // 업적 총 카운트 - 소환등급

	public int iAchievementRewardCount = 0;	// 도전과제 보상 받은 갯수
	[JsonIgnore]
	[NonSerialized]
	public List<P3AchievementGroupMgr> listAchievementGroup = new List<P3AchievementGroupMgr>();
	[JsonIgnore]
	[NonSerialized]
	public Dictionary< long, P3AchievementGroupMgr > dicAchievementGroupBySN = new Dictionary<long, P3AchievementGroupMgr>();

	public P3AchievementMgr ()
	{	
	}

	/// <summary>
	/// Rebuilds achievements and groups from the table. The count totals and the SN index are not
	/// cleared here, and clearing the flag lets LoadLate run again.
	/// </summary>
	public void Reset()
	{
		dicAchievement.Clear ();
		listAchievementGroup.Clear();

		_isRunLoadLate = false;

		// 기본 셋트 - AchivementTable을 기준으로 생성
		int iAchievementCount = P3TableMgr.Instance.GetCount(eTableType.Achievement);
		for (int i = 1; i <= iAchievementCount; i++)
		{
			P3TIAchievement tiAchievement = P3TableMgr.Instance.GetData(	eTableType.Achievement, i ) as P3TIAchievement;

			P3Achievement achievement = new P3Achievement();
			achievement.iTableIndex = i;
			achievement.iAchievementID = tiAchievement.id;
			achievement.iCurrentCount = 0;
			achievement.state = eAchievementState.Open;
			achievement.tiAchievement = tiAchievement;
			// Grows the group list up to this group_index. For example, index 2 on an empty list
			// adds null, group 1 and group 2, each with SN 0.
			for( int j = listAchievementGroup.Count; j <= tiAchievement.group_index; j++ ) {
				if( listAchievementGroup.Count == 0 ) {
					listAchievementGroup.Add( null );
				} else {
					P3AchievementGroupMgr achievementGroup = new P3AchievementGroupMgr();
					achievementGroup.iSN = 0;
					achievementGroup.iGroupIndex = listAchievementGroup.Count;
					listAchievementGroup.Add( achievementGroup );
				}
			}
			// group-role(임시)에 group-item 붙이기
			listAchievementGroup[tiAchievement.group_index].Insert(tiAchievement.group_seq, achievement );
			// The table row is already set, so this only attaches the managers.
			achievement.LoadLate( this, listAchievementGroup[tiAchievement.group_index] );

			// Dictionary.Add throws if two table rows share an ID.
			dicAchievement.Add(achievement.iAchievementID, achievement );
		}
	}

	bool _isRunLoadLate = false;
	public void LoadLate()
	{
		// Runs once until Reset clears the flag.
		if( _isRunLoadLate == true ) { return; }	// 한번만 실행해줌

		// After loading, the unsaved groups are empty, so this rebuilds from the table and copies
		// the saved count and state into each ID still in the table. Saved IDs missing from the
		// table are dropped.
		if (dicAchievement.Count == 0 || listAchievementGroup.Count == 0) {
			Dictionary<int, P3Achievement> dicRestored = new Dictionary<int, P3Achievement>(dicAchievement);
			Reset();
			foreach (P3Achievement restored in dicRestored.Values) {
				P3Achievement achievement;
				if (dicAchievement.TryGetValue(restored.iAchievementID, out achievement)) {
					achievement.iCurrentCount = restored.iCurrentCount;
					achievement.state = restored.state;
				}
			}
		}
		else {
		}

		// Indexes groups by server SN. A duplicate nonzero SN makes Add throw.
		dicAchievementGroupBySN.Clear();
		foreach( P3AchievementGroupMgr achievementGroup in listAchievementGroup ) {
			if( achievementGroup == null || achievementGroup.iSN == 0 ) {
				continue;
			}
			dicAchievementGroupBySN.Add( achievementGroup.iSN, achievementGroup );
		}
		_isRunLoadLate = true;
	}

	public P3Achievement GetAchievementByGroupInfo( long iGroupSN, int iGroupSeq )
	{
		P3AchievementGroupMgr achievementGroup;
		// The lookup goes through the game manager's achievement manager, not through this
		// instance.
		if (P3GameMgr.Instance.achievementMgr.dicAchievementGroupBySN.TryGetValue(iGroupSN,out achievementGroup) == false) {
			return null;
		}
		// A seq past the end returns null. Seq 0 returns the null placeholder.
		if( achievementGroup.listAchievementOnGroup.Count <= iGroupSeq ) {
			return null;
		}
		return achievementGroup.listAchievementOnGroup[iGroupSeq];
	}

	// 업적 확인 -> achievement["req_func_value1"].xmlToInt() 확인해서
	public void IncreaseAchievementCount(eAchievementReqType reqType, int iSubType, int iIncreaseValue)
	{
		switch (reqType)
		{
			case eAchievementReqType.HeroSummon:
				{
					// The grade must be 1..6 to fit the 7-slot array. Otherwise the call is logged
					// and both the count and the check are skipped.
					if (iSubType <= 0 || iSubType > 6) {
						Debug.Log("@@@ P3AchievementMgr.IncreaseAchievementCount.HeroSummon. iSubType : " + iSubType);
						return;
					}
					aTotalCountForHeroSummonPerHeroGrade[iSubType] += iIncreaseValue;		// 업적 총 카운트 - 소환등급	
				}
				break;
			default:
				{
					aTotalCountPerReqType[(int)reqType] += iIncreaseValue;		// 업적 총 카운트 - 이외
				}
				break;
		}

		// Every increment triggers a completion check for that type.
		CheckAchievementComplete(reqType, iSubType);
	}

	// 완료 조건을 체크한다. 
	public void CheckAchievementComplete(eAchievementReqType reqType, int iSubType)
	{
		int iTotalCount = 0;
		switch (reqType)
		{
		case eAchievementReqType.HeroSummon:
			{
				if (iSubType <= 0 || iSubType > 6) {
					Debug.Log("@@@ P3AchievementMgr.CheckAchievementComplete.HeroSummon. iSubType : " + iSubType);
					return;
				}
				iTotalCount = aTotalCountForHeroSummonPerHeroGrade[iSubType];		// 업적 총 카운트 - 소환등급	
			}
			break;
		default:
			{
				iTotalCount = aTotalCountPerReqType[(int)reqType];		// 업적 총 카운트 - 이외
			}
			break;
		}

		bool bIsComplete = false;
		// Scans every achievement with a linear scan, keeping only open ones of the given type.
		foreach (P3Achievement iterAchievement in dicAchievement.Values)
		{
			// 해당 업적이 아니면 스킵
			if (iterAchievement.tiAchievement.req_func != (int)reqType)
			{
				continue;
			}
			// 완료인 도전업적이면 넘어가기.
			if (iterAchievement.state == eAchievementState.Complete || iterAchievement.state == eAchievementState.RewardComplete)
			{
				continue;
			}

			// Reset for each achievement so that one result does not carry over to the next.
			bIsComplete = false;

			switch (reqType)
			{
				case eAchievementReqType.HeroSummon:
					{
						// A summon achievement counts only the grade it names in req_func_value2.
						if (iterAchievement.tiAchievement.req_func_value2 != iSubType)
							continue;

						if (iterAchievement.tiAchievement.req_func_value3 <= iTotalCount)
							bIsComplete = true;
					}
					break;

				case eAchievementReqType.HeroLevelUp:
				case eAchievementReqType.HeroEnchant:
					{
						if (iterAchievement.tiAchievement.req_func_value3 <= iTotalCount)		//status_type 선택불가
							bIsComplete = true;
					}
					break;
				case eAchievementReqType.GetItem:
				{
					if (iterAchievement.tiAchievement.req_func_value2 <= iTotalCount)
						bIsComplete = true;
				}
				break;
				// Types not listed, tower types included, compare req_func_value1 with the total.
				// For example, a target of 10 with a total of 10 completes.
				default:
					{
						if (iterAchievement.tiAchievement.req_func_value1 <= iTotalCount)
							bIsComplete = true;
					}
					break;
			}

			if (bIsComplete)
			{
				// With a server, only a request is sent and the state stays Open until the reply
				// arrives through NProc_SetAchievementSimple, so later checks send the request
				// again. Offline, the state changes at once.
				if (P3GlobalDatas.bUseServer)
				{
					P3NetworkMgr.Instance.controller.ReqAchieveComplete(iterAchievement.achievementGroupMgr.iSN, iterAchievement.tiAchievement.group_seq);
				}
				else
				{
					iterAchievement.state = eAchievementState.Complete;
	                
					// DontRequireReceiver stops Unity from logging an error when nothing handles
					// the message.
					P3GlobalEventMgr.Instance.SendMessage( "ProcAchievementComplete", iterAchievement, SendMessageOptions.DontRequireReceiver ); 
				}
			}
		}
	}

	/// <summary>
	/// 서버 전용 함수 도전과제 정보 한번에 업데이트 하기
	/// </summary>
	/// <param name="achieveSimple"></param>
	/// <param name="bShowCompleteNoty"></param>
	public void NProc_SetAchievementSimple(dralelor.AchieveSimple achieveSimple, bool bShowCompleteNoty = false)
	{
		// Rejects group indices past the list built by Reset.
		if( listAchievementGroup.Count <= achieveSimple.group_index ) {
			Debug.Log( "@@@ NProc_SetAchievementSimple. listAchievementGroup not found. " + achieveSimple.group_index );
			return;
		}
		P3AchievementGroupMgr groupMgr = listAchievementGroup[( int )achieveSimple.group_index];
		groupMgr.NProc_SetAchievementSimple( this, achieveSimple, bShowCompleteNoty );
	}

	public P3Achievement GetAchievementByAchievementID(int iAchievementID)
	{
		// Returns null when the ID is unknown.
		P3Achievement achievement = null;
		dicAchievement.TryGetValue (iAchievementID, out achievement);

		return achievement;
	}

	#region achievement_copy	//< 복사완료 cTower.cs
	//< receiver GetAchievementForClearFloor
	public P3Achievement GetAchievementForClearFloor(int iFloorIndex)
	{
		P3Achievement achievement = null;

		// Scans the table in row order and takes the first ClearTowerWithFloor row whose
		// req_func_value1 equals the floor.
		int iAchievementID = 0;
		int iAchievementCount = P3TableMgr.Instance.GetCount(eTableType.Achievement);
		for (int i = 1; i <= iAchievementCount; i++)
		{
			P3TIAchievement tiAchievement = P3TableMgr.Instance.GetData(eTableType.Achievement, i) as P3TIAchievement;
			if (tiAchievement.req_func != (int)eAchievementReqType.ClearTowerWithFloor)
			{
				continue;
			}
			if (tiAchievement.req_func_value1 != iFloorIndex)
			{
				continue;
			}

			iAchievementID = tiAchievement.id;
			break;
		}

		// With no match the lookup uses ID 0, which gives null unless an achievement has ID 0.
		dicAchievement.TryGetValue(iAchievementID, out achievement);

		return achievement;
	}
	#endregion achievement_copy

	#region achievement_copy	//< 복사완료 cTower.cs - service web 호출이 잇었다.

	public P3Achievement GetAchievementForClearChapter(eTowerType towerType, int iWeekIndex, int iChapterIndex)
	{
		// Finds the lowest and highest floor of the dungeon rows matching the tower type and
		// chapter. If no row matches, the sentinels stay at MaxValue and MinValue.
		int iFirstFloor = int.MaxValue;
		int iLastFloor = int.MinValue;
		P3TIDungeon tiDungeon = null;

		int iDungeonTableCount = P3TableMgr.Instance.GetCount(eTableType.Dungeon);
		for (int i = 1; i <= iDungeonTableCount; i++)
		{
			tiDungeon = P3TableMgr.Instance.GetData(eTableType.Dungeon, i) as P3TIDungeon;
			if (tiDungeon.tower_type != (int)towerType)
			{
				continue;
			}

			//< 새로운 방식 처리
			if (towerType == eTowerType.Normal)
			{
				if (iChapterIndex != tiDungeon.area_type)
				{
					continue;
				}
			}
			else if( towerType == eTowerType.Week )
			{
				if (iWeekIndex != tiDungeon.week )
				{
					continue;
				}
			}
			else if (towerType == eTowerType.Element)
			{
				if (iWeekIndex != tiDungeon.week)
				{
					continue;
				}
			}
			else if (towerType == eTowerType.Elite)
			{
				if (iWeekIndex != tiDungeon.week)
				{
					continue;
				}
			}
			else
			{
				continue;
			}

			if (iFirstFloor > tiDungeon.floor)
			{
				iFirstFloor = tiDungeon.floor;
			}
			if (iLastFloor < tiDungeon.floor)
			{
				iLastFloor = tiDungeon.floor;
			}
		}

		P3Achievement achievement = null;
		int iAchievementID = 0;
		int iAchievementCount = P3TableMgr.Instance.GetCount(eTableType.Achievement);
		for (int i = 1; i <= iAchievementCount; i++)
		{
			P3TIAchievement tiAchievement = P3TableMgr.Instance.GetData(eTableType.Achievement, i) as P3TIAchievement;
			// Picks the first ClearTowerWithFloorRange achievement whose range is exactly this
			// chapter, for example floors 11 to 20.
			if (tiAchievement.req_func != (int)eAchievementReqType.ClearTowerWithFloorRange)
			{
				continue;
			}
			if (tiAchievement.req_func_value1 != iFirstFloor || tiAchievement.req_func_value2 != iLastFloor)
			{
				continue;
			}

			iAchievementID = tiAchievement.id;
			break;
		}


		dicAchievement.TryGetValue(iAchievementID, out achievement);

	    return achievement;
	}

	/// <summary>
	/// Same range search as above, with the floors passed in directly.
	/// </summary>
	public P3Achievement GetAchievementForClearChapter(int iChapterFirstFloorIndex, int iChapterLastFloorIndex)
	{
		P3Achievement achievement = null;

		int iAchievementID = 0;
		int iAchievementCount = P3TableMgr.Instance.GetCount(eTableType.Achievement);
		for (int i = 1; i <= iAchievementCount; i++)
		{
			P3TIAchievement tiAchievement = P3TableMgr.Instance.GetData(eTableType.Achievement, i) as P3TIAchievement;
			if (tiAchievement.req_func != (int)eAchievementReqType.ClearTowerWithFloorRange)
			{
				continue;
			}
			if (tiAchievement.req_func_value1 != iChapterFirstFloorIndex || tiAchievement.req_func_value2 != iChapterLastFloorIndex)
			{
				continue;
			}

			iAchievementID = tiAchievement.id;
			break;
		}

		dicAchievement.TryGetValue(iAchievementID, out achievement);

		return achievement;
	}

	/// <summary>
	/// Returns the first ClearChapterAllMission achievement for this chapter, or null through the
	/// ID 0 lookup.
	/// </summary>
	public P3Achievement GetAchievementForClearChapterAllMission(int iChapterIndex)
	{
		P3Achievement achievement = null;

		int iAchievementID = 0;
		int iAchievementCount = P3TableMgr.Instance.GetCount(eTableType.Achievement);
		for (int i = 1; i <= iAchievementCount; i++)
		{
			P3TIAchievement tiAchievement = P3TableMgr.Instance.GetData(eTableType.Achievement, i) as P3TIAchievement;
			if (tiAchievement.req_func != (int)eAchievementReqType.ClearChapterAllMission)
			{
				continue;
			}
			if (tiAchievement.req_func_value1 != iChapterIndex)
			{
				continue;
			}

			iAchievementID = tiAchievement.id;
			break;
		}

		dicAchievement.TryGetValue(iAchievementID, out achievement);

		return achievement;
	}
    #endregion achievement_copy

	public bool GetAchievementReward(int iAchievementID)
	{
		return GetAchievementReward(GetAchievementByAchievementID(iAchievementID));
	}

	public bool GetAchievementReward(P3Achievement achievement)
	{
		if (achievement == null) {
			return false;
		}

		// Only Complete pays out. RewardComplete also returns false, so a reward cannot be paid
		// twice.
		if (achievement.state != eAchievementState.Complete) {
			return false;
		}

		if (achievement.tiAchievement.reward_gold > 0) {
			P3GameMgr.Instance.iGold += achievement.tiAchievement.reward_gold;
			P3GlobalDatas.UpdateGold ();	
		}
		if (achievement.tiAchievement.reward_jewel > 0) {
			P3GameMgr.Instance.iJewel += achievement.tiAchievement.reward_jewel;
			P3GlobalDatas.UpdateJewel ();
		}

        if (achievement.tiAchievement.reward_dp > 0)
        {
            // UpdateDP receives the new total, not the amount added.
            P3GameMgr.Instance.UpdateDP(P3GameMgr.Instance.iDP + achievement.tiAchievement.reward_dp);
        }

		// Marked as rewarded after the currencies are added.
		achievement.state = eAchievementState.RewardComplete;
		return true;
	}

	public void UpdateRewardCount()
	{
		// Counted again from zero: achievements that are Complete but not yet rewarded and have
		// hide set to 0.
		iAchievementRewardCount = 0;
		foreach (P3Achievement achievement in dicAchievement.Values)
		{
			if (achievement.state == eAchievementState.Complete && achievement.tiAchievement.hide == 0)
				iAchievementRewardCount++;
		}
	}
}
