// Stand-in of Android Native's GPLeaderBoard: a leaderboard holding the signed-in player's best score, the same for every span and collection.
public class GPLeaderBoard {
	public string Id;
	private GPScore _playerScore;

	public GPLeaderBoard(string id) {
		Id = id;
	}

	public void SubmitScore(long score) {
		if (_playerScore == null || score > _playerScore.LongScore) {
			_playerScore = new GPScore(score);
		}
	}

	public void Reset() {
		_playerScore = null;
	}

	public GPScore GetCurrentPlayerScore(GPBoardTimeSpan timeSpan, GPCollectionType collection) {
		return _playerScore;
	}
}
