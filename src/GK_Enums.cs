/*
 * Game Kit enums for players, matches, invites, photos, leaderboard scope and time span; most are
 * numbered implicitly from 0.
 */
using UnityEngine;


//-----------------------------
// GK Enums

public enum GK_PlayerConnectionState {
	Unknown,
	Connected	,
	Disconnected
}


public enum GK_TurnBasedMatchStatus {
	Unknown,
	Open,
	Ended,
	Matching
}


public enum GK_TurnBasedParticipantStatus {
	Unknown,
	Invited,
	Declined,
	Matching,
	Active,
	Done
}

//--------------------------
// Invitations

public enum GK_InviteRecipientResponse {
	Accepted,
	Declined,
	Failed,
	Incompatible,
	UnableToConnect,
	NoAnswer
}
//--------------------------

public enum GK_MatchType {
	TurnBased,
	RealTime
}

public enum GK_MatchSendDataMode {
	RELIABLE,
	UNRELIABLE
}


public enum GK_PhotoSize {
	GKPhotoSizeSmall,
	GKPhotoSizeNormal
}

public enum GK_CollectionType {
		/// <summary>
		/// FRIENDS is 0 and GLOBAL is 1, the opposite of GPCollectionType.
		/// </summary>
		GLOBAL = 1,
		FRIENDS = 0
	}
			
public enum GK_TimeSpan {
	/// <summary>
	/// The numbers match GPBoardTimeSpan: TODAY is 0, WEEK is 1 and ALL_TIME is 2.
	/// </summary>
	ALL_TIME = 2,
	WEEK = 1,
	TODAY = 0,
}
