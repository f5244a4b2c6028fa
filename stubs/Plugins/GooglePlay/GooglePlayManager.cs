// Stand-in of Android Native's GooglePlayManager: keeps the signed-in player's achievements and leaderboard scores and fires the result events; nothing is shown.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GooglePlayManager : SA_Singleton<GooglePlayManager> {
	public static event Action<GP_AchievementResult> ActionAchievementUpdated = delegate {};
	public static event Action<GooglePlayResult> ActionAchievementsLoaded = delegate {};
	public static event Action<GP_LeaderboardResult> ActionScoreSubmited = delegate {};
	public static event Action<GP_LeaderboardResult> ActionScoresListLoaded = delegate {};

	private List<GPAchievement> _achievements = new List<GPAchievement>();
	private Dictionary<string, GPLeaderBoard> _leaderBoards = new Dictionary<string, GPLeaderBoard>();

	public List<GPAchievement> Achievements {
		get { return _achievements; }
	}

	private static bool IsConnected {
		get { return GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED; }
	}

	public GPAchievement GetAchievement(string achievementId) {
		return _achievements.Find(a => a.Id == achievementId);
	}

	public void LoadAchievements() {
		if (!IsConnected) {
			ActionAchievementsLoaded(new GooglePlayResult(GooglePlayResult.STATUS_CLIENT_RECONNECT_REQUIRED, "not signed in"));
			return;
		}
		// Reports success without loading anything. The real manager fetches the achievements from
		// Google Play first.
		ActionAchievementsLoaded(new GooglePlayResult(GooglePlayResult.STATUS_OK, "achievements loaded"));
	}

	// A hidden achievement becomes revealed; one the game names for the first time is added revealed.
	public void RevealAchievementById(string achievementId) {
		if (!IsConnected) {
			ActionAchievementUpdated(new GP_AchievementResult(GooglePlayResult.STATUS_CLIENT_RECONNECT_REQUIRED, "not signed in", achievementId));
			return;
		}
		GPAchievement achievement = GetAchievement(achievementId);
		if (achievement == null) {
			achievement = new GPAchievement(achievementId, achievementId);
			_achievements.Add(achievement);
		}
		if (achievement.State == GPAchievementState.STATE_HIDDEN) {
			achievement.State = GPAchievementState.STATE_REVEALED;
		}
		ActionAchievementUpdated(new GP_AchievementResult(GooglePlayResult.STATUS_OK, achievement.State.ToString(), achievementId));
	}

	// The achievement becomes unlocked; one the game names for the first time is added unlocked.
	public void UnlockAchievementById(string achievementId) {
		if (!IsConnected) {
			ActionAchievementUpdated(new GP_AchievementResult(GooglePlayResult.STATUS_CLIENT_RECONNECT_REQUIRED, "not signed in", achievementId));
			return;
		}
		GPAchievement achievement = GetAchievement(achievementId);
		if (achievement == null) {
			achievement = new GPAchievement(achievementId, achievementId);
			_achievements.Add(achievement);
		}
		achievement.State = GPAchievementState.STATE_UNLOCKED;
		ActionAchievementUpdated(new GP_AchievementResult(GooglePlayResult.STATUS_OK, achievement.State.ToString(), achievementId));
	}

	public void ShowAchievementsUI() {
		Debug.Log("GooglePlayManager: achievements UI (" + _achievements.Count + " achievements)");
	}

	public void ShowLeaderBoardsUI() {
		Debug.Log("GooglePlayManager: leaderboards UI");
	}

	public void ShowLeaderBoardById(string leaderboardId) {
		Debug.Log("GooglePlayManager: leaderboard UI " + leaderboardId);
	}

	public void SubmitScoreById(string leaderboardId, long score) {
		GPLeaderBoard board = GetLeaderBoard(leaderboardId);
		if (!IsConnected) {
			ActionScoreSubmited(new GP_LeaderboardResult(GooglePlayResult.STATUS_CLIENT_RECONNECT_REQUIRED, "not signed in", board));
			return;
		}
		// The score is only kept here. The real manager sends it to Google Play and fires the
		// event once it answers.
		board.SubmitScore(score);
		ActionScoreSubmited(new GP_LeaderboardResult(GooglePlayResult.STATUS_OK, "score submitted", board));
	}

	public void ResetLeaderBoard(string leaderboardId) {
		GetLeaderBoard(leaderboardId).Reset();
	}

	private GPLeaderBoard GetLeaderBoard(string leaderboardId) {
		GPLeaderBoard board;
		if (!_leaderBoards.TryGetValue(leaderboardId, out board)) {
			board = new GPLeaderBoard(leaderboardId);
			_leaderBoards.Add(leaderboardId, board);
		}
		return board;
	}
}
