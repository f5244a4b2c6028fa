using UnityEngine;

/// <summary>
/// The values are fixed at 0 and 1, so an unset invitation type reads as real-time.
/// </summary>
public enum GP_InvitationType {
	/**
	 * Indicates that the invitation is intended to set up a real-time match. For a real-time match
	 * invitation, the invitation will contain all the information you need to call the
	 * GPGManager::CreateRealTimeRoom (const RealtimeRoomConfig& config) method to accept the invitation.
	 */
	INVITATION_TYPE_REAL_TIME = 0,
	/**
	 * Indicates that the invitation is intended to set up a turn-based match. For a turn-based
	 * match invitation, the invitation will contain all the information you need to call the
	 * GPGManager::AcceptTurnBasedInvitation () method to accept the invitation.
	 */
	INVITATION_TYPE_TURN_BASED = 1
}
