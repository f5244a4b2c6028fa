/*
 * Names the Kakao requests and screens and holds per-friend invite timing; Unknown and Login are
 * each enum's zero default, so an unset action reads as Unknown.
 */
using UnityEngine;
using System;


public enum KakaoAction
{
		Unknown,
		Init,
		Authorized,
		Login,
		LocalUser,
		Friends,
		ShowMessageBlockDialog,
		SendLinkMessage,
		PostToKakaoStory,
		Logout,
		Unregister,
		Token,
		ShowAlertMessage,
		InvitationEvent,
		InvitationStates,
		InvitationHost,
		LoadGameInfo,
		LoadGameUserInfo,
		UpdateUser,
		UseHeart,
		UpdateResult,
		UpdateMultipleResults,
		LoadLeaderboard,
		BlockMessage,
		SendLinkGameMessage,
		SendInviteLinkGameMessage,
		LoadGameFriends,
		LoadGameMessages,
		AcceptGameMessage,
		AcceptAllGameMessages,
		DeleteUser
}

public enum KakaoViewType
{
		Login,
		Main,
		Friends,
		Leaderboard,
		InvitationTracking,
		Messages,
		GameFriends
}

public struct P3KakaoFriendInfo
{
	public string			strTempKakaoUserId;	// 한글자만 다른 값이기 때문에 일부러 이름을 보기 편하게 함.
	/// <summary>
	/// In a default struct this is DateTime.MinValue, which is earlier than any real time.
	/// </summary>
	public DateTime			dtNextInviteSendable;
}
