// Stand-in of Android Native's GP_LeaderboardResult: the outcome of a leaderboard request and the board it changed.
public class GP_LeaderboardResult : GooglePlayResult {
	public GPLeaderBoard Leaderboard;

	public GP_LeaderboardResult(int code, string message, GPLeaderBoard leaderboard) : base(code, message) {
		Leaderboard = leaderboard;
	}
}
