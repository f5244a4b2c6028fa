/*
 * Leaderboard time windows, from TODAY at 0 to ALL_TIME at 2.
 */
using UnityEngine;

public enum GPBoardTimeSpan {
	ALL_TIME = 2,
	WEEK = 1,
	TODAY = 0,
}
