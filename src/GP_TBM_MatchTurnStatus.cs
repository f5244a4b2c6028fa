using UnityEngine;

/// <summary>
/// Match turn status defines the status of a match per player.
/// </summary>
public enum GP_TBM_MatchTurnStatus {
	/// <summary>
	/// Invited player that haven't join the match yet.
	/// </summary>
	MATCH_TURN_STATUS_INVITED = 0,
	/// <summary>
	/// Match can be played by the player right now,
	/// </summary>
	MATCH_TURN_STATUS_MY_TURN = 1,
	/// <summary>
	/// Don't have a turn in this match, wait for your turn.
	/// </summary>
	MATCH_TURN_STATUS_THEIR_TURN = 2,
	/// <summary>
	/// Match is complete for this player, and doesn't have any more turns. This is probably
	/// a result of this or any other player completing the match. 
	/// </summary>
	MATCH_TURN_STATUS_COMPLETE = 3,
}
