/*
 * Achievement types and visibility states, each numbered implicitly from 0.
 */
using UnityEngine;

public enum GPAchievementType {
	TYPE_STANDARD,
	TYPE_INCREMENTAL
}

public enum GPAchievementState {
	STATE_UNLOCKED,
	STATE_REVEALED,
	STATE_HIDDEN
}
