/*
 * Drives one day cell of an attendance calendar. Init stores and shows the day number and hands
 * the table row's reward to the step widget chosen by the row's step. SetAttendanceCheck takes the
 * current attendance day and marks the cell's three reward steps as reached or not. It does this
 * by comparing the DP spent that day, from the game manager's attendance log, with the req_dp of
 * the day's rows for steps 1 to 3. For the cell right after the current day, it also fills the
 * progress slider from ExpGraph. GetTIAttendances collects a day's rows, and GetAttendanceReward
 * turns one row into a single reward.
 */
using UnityEngine;

public class AttendanceDayMgr : MonoBehaviour
{
	/// <summary>
	/// One reward taken from an attendance row. sub_type holds the hero id or item index for hero
	/// and item rewards and is 0 otherwise.
	/// </summary>
	public struct eAttendanceReward
	{
		public eBattleRewardType reward_type;
		public int sub_type;
		public int count;
	}

	/// <summary>
	/// Indexed by step minus one; SetAttendanceCheck drives entries 0 to 2, so at least three are
	/// needed.
	/// </summary>
	public UIFloorMissionIconMgr[]	reward_steps;
	public UILabel					label_day;
	public UISprite					sprite_bg;

	public UISlider					slider_exp;

	/// <summary>
	/// Day number of this cell, set by Init; SetAttendanceCheck compares the current day against
	/// it.
	/// </summary>
	int DayMgr_Day;

	public void Init( P3TIAttendance tiAttendance )
	{
		// The slider is taken from this same GameObject, so Init must run before
		// SetAttendanceCheck writes its value.
		slider_exp = GetComponent<UISlider>();
		slider_exp.value = 0f;
		
		DayMgr_Day = tiAttendance.day;
		label_day.text = DayMgr_Day.ToString ();

		// Steps are 1-based, so step 1 goes to reward_steps[0].
		int nSelNumber = tiAttendance.step - 1;
		
		var reward = GetAttendanceReward( tiAttendance );

		string sDescription = tiAttendance.NSL_description();
		reward_steps[nSelNumber].Init( reward, tiAttendance.day, sDescription );
	}

	public float ExpGraph( int day )
	{
		float slider_value = 0f;
		// Days below 1 are clamped to 1 before the table lookup.
		if( day <= 0 )
			day = 1;
		P3TIAttendance[] iTIAttendances = GetTIAttendances( day );
		
		// Slot 0 of the returned array is never filled; slots 1 to 3 give the three DP thresholds.
		int iN_Sub1 = iTIAttendances[1].req_dp;
		int iN_Sub2 = iTIAttendances[2].req_dp;
		int iN_Sub3 = iTIAttendances[3].req_dp;

		int iN_Sub4 = 1;
		int iN_Sub5 = 1;

		float fN_Sub = 0;

		// The bar uses fixed segments: from 0.13 to 0.59 below the step-2 threshold, from 0.59 to
		// 1 between steps 2 and 3, and full at step 3. With thresholds 100, 300 and 600 and 450 DP
		// spent, the value is 0.59 + (150/300)*0.41 = 0.795.
		if( P3GameMgr.Instance.iDailySpendDP >= iN_Sub3 )
		{
			slider_value = 1;
		}
		else if( P3GameMgr.Instance.iDailySpendDP >= iN_Sub2 )
		{
			iN_Sub4 = iN_Sub3 - iN_Sub2;
			iN_Sub5 = P3GameMgr.Instance.iDailySpendDP - iN_Sub2;
			// A zero or negative gap skips the division and leaves the slider at the segment
			// start.
			if( iN_Sub4 > 0 )
				fN_Sub = ((float)iN_Sub5 / (float)iN_Sub4) * 0.41f;
			slider_value = 0.59f + fN_Sub;
		}
		else
		{
			iN_Sub4 = iN_Sub2 - iN_Sub1;
			// Spending below the step-1 threshold makes this negative, so the value can drop under
			// 0.13.
			iN_Sub5 = P3GameMgr.Instance.iDailySpendDP - iN_Sub1;
			if( iN_Sub4 > 0 )
				fN_Sub = ((float)iN_Sub5 / (float)iN_Sub4) * 0.46f;
			slider_value = 0.13f + fN_Sub;
		}

		return slider_value;
	}

	public void SetAttendanceCheck( int day )
	{
		bool bCheck1 = false;
		bool bCheck2 = false;
		bool bCheck3 = false;
		bool bCheck4 = false;

		// Rows and the log entry are looked up for this cell's day, not for the day passed in.
		P3TIAttendance[] iTIAttendances = GetTIAttendances( DayMgr_Day );
		dralelor.AttendanceLogSimple attendanceLog;
		P3GameMgr.Instance.dicAttendanceLog.TryGetValue( DayMgr_Day, out attendanceLog );

		// Cells on or before the current day count as attended; later cells get the attendance2
		// background and no checks.
		if( day >= DayMgr_Day )
		{
			bCheck1 = true;
			if( attendanceLog != null )
			{
				if( iTIAttendances[1].req_dp <= attendanceLog.spend_dp )
					bCheck2 = true;
				if( iTIAttendances[2].req_dp <= attendanceLog.spend_dp )
					bCheck3 = true;
				if( iTIAttendances[3].req_dp <= attendanceLog.spend_dp )
					bCheck4 = true;
			}
			else
			{
				// With no log entry, only the first reward step is marked reached.
				bCheck2 = true;
			}
		}
		else
		{
			sprite_bg.spriteName = "attendance2";
		}

		if( day == DayMgr_Day )
			label_day.color = Color.white;

		// While the global attendance flag is false, today's cell shows no checks at all.
		if( P3GlobalDatas.bIsCheckAttendance == false && day == DayMgr_Day )
			bCheck1 = false;

		// Only the cell after the current day shows DP progress, measured against the current
		// day's thresholds.
		if(day+1==DayMgr_Day){
			slider_exp.value = ExpGraph (day);
		}

		reward_steps[0].SetAttendanceCheck( bCheck1, bCheck2 );
		reward_steps[1].SetAttendanceCheck( bCheck1, bCheck3 );
		reward_steps[2].SetAttendanceCheck( bCheck1, bCheck4 );
	}

	P3TIAttendance[] GetTIAttendances( int iDay )
	{
		// Rows fill slots by their step value, so steps must lie in 0 to 3.
		P3TIAttendance[] ret = new P3TIAttendance[4];

		int nCount = P3TableMgr.Instance.GetCount( eTableType.Attendance );
		// Table rows are read with 1-based indices up to the count.
		for( int i = 1; i <= nCount; i++ )
		{
			P3TIAttendance tiAttendance = (P3TIAttendance)P3TableMgr.Instance.GetData( eTableType.Attendance, i );
			if( tiAttendance.day == iDay )
			{
				// A later row with the same day and step replaces an earlier one.
				ret[tiAttendance.step] = tiAttendance;
			}
		}

		// Null unless all of steps 1 to 3 were found.
		if( ret[1] == null || ret[2] == null || ret[3] == null )
			return null;

		return ret;
	}

	static public eAttendanceReward GetAttendanceReward( P3TIAttendance tiAttendance )
	{
		eAttendanceReward reward;
		reward = new eAttendanceReward();
		reward.reward_type = eBattleRewardType._None;
		reward.sub_type = 0;
		reward.count = 0;

		// Only the first positive amount in this order is used: user exp, gold, hero, item, jewel,
		// DP. A row with none gives _None with count 0.
		if( tiAttendance.reward_user_exp > 0 )
		{
			reward.reward_type = eBattleRewardType.UserExp;
			reward.count = tiAttendance.reward_user_exp;
		}
		else if( tiAttendance.reward_gold > 0 )
		{
			reward.reward_type = eBattleRewardType.Gold;
			reward.count = tiAttendance.reward_gold;
		}
		else if( tiAttendance.reward_hero_count > 0 )
		{
			reward.reward_type = eBattleRewardType.Hero;
			reward.count = tiAttendance.reward_hero_count;
			reward.sub_type = tiAttendance.reward_hero_id;
		}
		else if( tiAttendance.reward_item_count > 0 )
		{
			reward.reward_type = eBattleRewardType.Item;
			reward.count = tiAttendance.reward_item_count;
			reward.sub_type = tiAttendance.reward_item_index;
		}
		else if( tiAttendance.reward_jewel > 0 )
		{
			reward.reward_type = eBattleRewardType.Jewel;
			reward.count = tiAttendance.reward_jewel;
		}
		else if( tiAttendance.reward_dp > 0 )
		{
			reward.reward_type = eBattleRewardType.DP;
			reward.count = tiAttendance.reward_dp;
		}

		return reward;
	}
}
