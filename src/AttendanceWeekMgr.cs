/*
 * Holds seven day cells of a calendar week and passes table rows and the current day on to them.
 */
using UnityEngine;

public class AttendanceWeekMgr : MonoBehaviour
{
	public AttendanceDayMgr[] attendance_days;

	public void Init( P3TIAttendance tiAttendance )
	{
		// Day 1 and day 8 both map to slot 0, so each week's rows fill the same seven slots.
		int day = (tiAttendance.day - 1) % 7;
		if( attendance_days[day] != null )
			attendance_days[day].Init( tiAttendance );
	}

	public void SetAttendanceCheck( int day )
	{
		for( int i = 0; i < 7; i++ )
		{
			if( attendance_days[i] != null )
				attendance_days[i].SetAttendanceCheck( day );
		}
	}
}
