// Stand-in of Android Native's GPScore: a player's score on a leaderboard.
public class GPScore {
	public long LongScore;

	public GPScore(long score) {
		LongScore = score;
	}
}
