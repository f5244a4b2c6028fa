using UnityEngine;

/// <summary>
/// The values run 0 to 4, so an unset status reads as auto-matching. The trailing comma after
/// CANCELED adds no member.
/// </summary>
public enum GP_TBM_MatchStatus {
	
	/// <summary>
	/// The match is still in the auto-matching phase.
	/// </summary>
	MATCH_STATUS_AUTO_MATCHING = 0,
	
	/// <summary>
	/// The match is active, therefore inviting players, take their turns, receiving results, etc...
	/// </summary>
	MATCH_STATUS_ACTIVE = 1,
	
	/// <summary>
	/// The match is completed, the turn number is not relevent in this case, "completed" is the only
	/// status thats matters in this case.
	/// </summary>
	MATCH_STATUS_COMPLETE = 2,
	
	/// <summary>
	/// The match is in expired state, normally is game got finished for very long time and the data
	/// is still stored in the matches storage. But deleting/consuming the match will delete the data from the storage as well.
	/// </summary>
	MATCH_STATUS_EXPIRED = 3,
	
	/// <summary>
	/// This match got canceled without providing the final data.
	/// </summary>
	MATCH_STATUS_CANCELED = 4,
}
