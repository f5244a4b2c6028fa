using UnityEngine;

//https://developer.android.com/reference/com/google/android/gms/games/multiplayer/Participant.html
public enum GP_RTM_ParticipantStatus {
	/** A constant representing the participant state where the Participant has not yet been invited */
	STATUS_NOT_INVITED_YET = 0,

	/** A constant representing the participant state where the Participant has been invited, but has yet to respond */
	STATUS_INVITED = 1,

	/** A constant representing the participant state where the Participant has joined the game */
	STATUS_JOINED  = 2,

	/** A constant representing the participant state where the Participant has declined the invitation */
	STATUS_DECLINED = 3,

	/** A constant representing the participant state where the Participant has left the game */
	STATUS_LEFT = 4,

	/** A constant representing the participant state where the Participant has finished the game */
	STATUS_FINISHED = 5,

	/** A constant representing the participant state where the Participant has not been found */
	STATUS_UNRESPONSIVE = 6
}
