/*
 * Singleton wrapper around the Google Play Games plugin for Android, covering connection,
 * achievements, leaderboards, events and quests. On Android, Awake subscribes to the plugin's
 * callbacks and keeps the object across scene loads; on any other platform, Start destroys it. A
 * successful connection starts an achievement load whose result is only logged, and a player
 * disconnect logs the user out of the game. Unlock, reveal and score submission first check
 * CanUseGPS and return silently when not connected. The show, reset, event and quest calls go
 * straight to the plugin.
 */
using UnityEngine;

public class P3GooglePlayServiceMgr : SA_Singleton<P3GooglePlayServiceMgr>
{
	#region LeaderBoard ID
	/// <summary>
	/// Leaderboard identifiers, in the form the leaderboard methods below take as leaderboardId.
	/// </summary>
	public const string LEADERBOARD_ID_01_PVP_RANKING = "YOUR_LEADERBOARD_ID_01";
	public const string LEADERBOARD_ID_02_USER_LEVEL = "YOUR_LEADERBOARD_ID_02";
	#endregion

	#region Achievement ID
	/// <summary>
	/// Achievement identifiers, in the form UnlockAchievementByID and RevealAchievementById take.
	/// </summary>
	public const string ACHIEVEMENT_ID_01_FLOOR_30 = "YOUR_ACHIEVEMENT_ID_01";
	public const string ACHIEVEMENT_ID_02_FLOOR_60 = "YOUR_ACHIEVEMENT_ID_02";
	public const string ACHIEVEMENT_ID_03_FLOOR_90 = "YOUR_ACHIEVEMENT_ID_03";
	public const string ACHIEVEMENT_ID_04_PVP_WIN = "YOUR_ACHIEVEMENT_ID_04";
	public const string ACHIEVEMENT_ID_05_ELITE_TOWER = "YOUR_ACHIEVEMENT_ID_05";
	public const string ACHIEVEMENT_ID_06_WEEK_TOWER = "YOUR_ACHIEVEMENT_ID_06";
	public const string ACHIEVEMENT_ID_07_ELEMENT_TOWER = "YOUR_ACHIEVEMENT_ID_07";
	public const string ACHIEVEMENT_ID_08_GET_HERO_GRADE_5 = "YOUR_ACHIEVEMENT_ID_08"; 
	public const string ACHIEVEMENT_ID_09_GET_HERO_GRADE_6 = "YOUR_ACHIEVEMENT_ID_09";
	public const string ACHIEVEMENT_ID_10_USERLEVEL_50 = "YOUR_ACHIEVEMENT_ID_10";
	public const string ACHIEVEMENT_ID_11_FLOOR_06 = "YOUR_ACHIEVEMENT_ID_11";
	public const string ACHIEVEMENT_ID_12_FLOOR_09 = "YOUR_ACHIEVEMENT_ID_12";
	public const string ACHIEVEMENT_ID_13_USERLEVEL_02 = "YOUR_ACHIEVEMENT_ID_13";
	public const string ACHIEVEMENT_ID_14_USERLEVEL_04 = "YOUR_ACHIEVEMENT_ID_14";
	public const string ACHIEVEMENT_ID_15_USERLEVEL_08 = "YOUR_ACHIEVEMENT_ID_15";
	public const string ACHIEVEMENT_ID_16_USERLEVEL_10 = "YOUR_ACHIEVEMENT_ID_16";
	public const string ACHIEVEMENT_ID_17_USERLEVEL_30 = "YOUR_ACHIEVEMENT_ID_17";
	#endregion
	
	void Awake()
	{
		// Off Android, nothing is subscribed and the object is not kept alive, so Start can
		// destroy it with no handlers to remove.
		if( Application.platform != RuntimePlatform.Android )
			return;
		
		//REGISTER FOR PLAY SERVICE EVENTS
		GooglePlayConnection.ActionPlayerConnected += OnPlayerConnected;
		GooglePlayConnection.ActionPlayerDisconnected += OnPlayerDisconnected;
		GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;

		//UPDATE ACHIVEMENTS EVENTS
		GooglePlayManager.ActionAchievementUpdated += OnAchievementUpdated;

		//LEADERBOARD SCORE EVENTS
		GooglePlayManager.ActionScoreSubmited += OnScoreSubmited;
		GooglePlayManager.ActionScoresListLoaded += OnScoreUpdated;

		//EVENTS
		GooglePlayEvents.Instance.OnEventsLoaded += OnEventsLoaded;

		//QUESTS
		GooglePlayQuests.Instance.OnQuestsAccepted += OnQuestsAccepted;
		GooglePlayQuests.Instance.OnQuestsCompleted += OnQuestsCompleted;
		GooglePlayQuests.Instance.OnQuestsLoaded += OnQuestsLoaded;
		
		// Keeps the object and its subscriptions alive across scene loads.
		DontDestroyOnLoad(gameObject);
	}
	
	// Use this for initialization
	void Start ()
	{
		if( Application.platform != RuntimePlatform.Android )
		{
			Destroy(gameObject);
			return;
		}
		// On Android the object stays alive and keeps its subscriptions.
	}
	
	protected override void OnDestroy()
	{
		base.OnDestroy();
		
		// Each group of handlers is removed only while its plugin object still exists, so the
		// order of teardown doesn't matter.
		if (!GooglePlayConnection.IsDestroyed) 
		{
			GooglePlayConnection.ActionPlayerConnected -= OnPlayerConnected;
			GooglePlayConnection.ActionPlayerDisconnected -= OnPlayerDisconnected;
			GooglePlayConnection.ActionConnectionResultReceived -= ActionConnectionResultReceived;
		}
		
		if (!GooglePlayManager.IsDestroyed) 
		{
			GooglePlayManager.ActionAchievementUpdated -= OnAchievementUpdated;
			GooglePlayManager.ActionScoreSubmited -= OnScoreSubmited;
			GooglePlayManager.ActionScoresListLoaded -= OnScoreUpdated;
		}
	}

	public GPConnectionState GetGPConnectionState()
	{
		return GooglePlayConnection.State;
	}

	public void Connect()
	{
		// Calls made while connected or connecting do nothing, so repeated calls are harmless.
		if( GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED || GooglePlayConnection.State == GPConnectionState.STATE_CONNECTING )
			return;
		
		Debug.Log( "P3GPS.P3GooglePlayServiceMgr.Connect" );
		GooglePlayConnection.Instance.Connect();
	}
	
	public void Disconnect()
	{
		GooglePlayConnection.Instance.Disconnect();
	}
	
	private void OnPlayerDisconnected()
	{
		Debug.Log("P3GPS.P3GooglePlayServiceMgr.OnPlayerDisconnected()");
		// Losing the Play connection logs the player out of the game session through the global
		// event manager.
		P3GlobalEventMgr.Instance.ProcLogout();
	}
	
	private void OnPlayerConnected()
	{
		Debug.Log("P3GPS.P3GooglePlayServiceMgr.OnPlayerConnected()");
	}

	private void ActionConnectionResultReceived( GooglePlayConnectionResult result ) {
		if(result.IsSuccess) {
			Debug.Log("P3GPS.P3GooglePlayServiceMgr.Connected!");
			// Achievements are reloaded after every successful connect.
			loadAchievements();
		} else {
			Debug.Log("P3GPS.P3GooglePlayServiceMgr.Connection failed with code: " + result.code.ToString());
		}
	}

	/*
	 * 공통 함수
	 */
	bool CanUseGPS()
	{
		// Every state except connected, including connecting, counts as unavailable and is logged.
		if( GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED )
			return true;

		Debug.Log( "@@@ P3GPS.CanUseGPS : " + GooglePlayConnection.State );
		return false;
	}

	/*
	 * 업적 함수
	 */
	public void ShowAchievementsUI()
	{
		// Opens the plugin's UI with no connection check, unlike unlock and reveal.
		GooglePlayManager.Instance.ShowAchievementsUI(); 
	}

	/// <summary>
	/// Unlocks the achievement when connected.
	/// </summary>
	public void UnlockAchievementByID( string achievementID )
	{
		if( CanUseGPS() == false )
			return;

		GooglePlayManager.Instance.UnlockAchievementById( achievementID );
	}

	public void RevealAchievementById( string achievementID )
	{
		if( CanUseGPS() == false )
			return;

		GPAchievement achievement = GooglePlayManager.Instance.GetAchievement(achievementID);
		// The reveal call is made only for achievements still in the hidden state; unknown IDs
		// are skipped.
		if( achievement != null && achievement.State == GPAchievementState.STATE_HIDDEN )
		{
			Debug.Log("P3GPS.RevealAchievementById. Id : " + achievementID + ", status: " + achievement.State );
			GooglePlayManager.Instance.RevealAchievementById(achievementID);
		}
		else
		{
			Debug.Log("P3GPS.RevealAchievementById. skip. Id: " + achievementID );
		}
	}
	
	private void OnAchievementUpdated( GP_AchievementResult result )
	{
		Debug.Log("P3GPS.Achievment Updated: Id: " + result.achievementId + "\n status: " + result.message );
	}

	private void loadAchievements()
	{
		// The handler is added just before each load and removes itself when the load ends, so
		// repeated connects don't pile up handlers.
		GooglePlayManager.ActionAchievementsLoaded += OnAchievementsLoaded;
		GooglePlayManager.Instance.LoadAchievements();
	}

	private void OnAchievementsLoaded( GooglePlayResult result )
	{
		// Unsubscribes first, so the handler is dropped whether the load succeeds or fails.
		GooglePlayManager.ActionAchievementsLoaded -= OnAchievementsLoaded;
		if( result.isSuccess )
		{
			foreach( GPAchievement ach in GooglePlayManager.Instance.Achievements )
			{
				Debug.Log( string.Format("P3GPS.OnAchievementsLoaded. {0}:{1}:{2}:{3}:{4}:{5}:{6}",
				                         ach.Id,ach.Name,ach.Description,ach.Type,ach.State,ach.CurrentSteps,ach.TotalSteps) );
			}
			Debug.Log("P3GPS.OnAchievementsLoaded.Total Achievement: " + GooglePlayManager.Instance.Achievements.Count.ToString());
		}
		else
		{
			Debug.Log("P3GPS.OnAchievementsLoaded : error : " + result.message);
		}
	}
	
	/*
	 * 리더보드 함수
	 */
	public void ShowLeaderBoardsUI()
	{
		GooglePlayManager.Instance.ShowLeaderBoardsUI(); 
	}
	
	public void ShowLeaderBoard( string leaderboardId )
	{
		GooglePlayManager.Instance.ShowLeaderBoardById(leaderboardId);
		Debug.Log("P3GPS.Showing Leader Board UI for " + leaderboardId );
	}

	public void SubmitLeaderBoardScore( string leaderboardId, int score )
	{
		if( CanUseGPS() == false )
			return;

		// The result comes back later through OnScoreSubmited.
		GooglePlayManager.Instance.SubmitScoreById( leaderboardId, score );
		Debug.Log("P3GPS.Score " + score.ToString() + " Submited for " + leaderboardId );
	}
	
	private void OnScoreSubmited( GP_LeaderboardResult result )
	{
		if(result.isSuccess)
		{
			// On success, the log reads the player's all-time global score from the returned
			// leaderboard.
			Debug.Log("P3GPS.Score Submited:  " + result.message + " LeaderboardId: " + result.Leaderboard.Id + " LongScore: " + result.Leaderboard.GetCurrentPlayerScore( GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL ).LongScore.ToString());
		}
		else
		{
			Debug.Log("P3GPS.Score Submit Fail:  " + result.message);
		}
	}

	private void OnScoreUpdated( GP_LeaderboardResult result )
	{
		Debug.Log("P3GPS.OnScoreUpdated");
	}
	
	public void ResetBoard( string leaderboardId )
	{
		// Resets without a connection check.
		GooglePlayManager.Instance.ResetLeaderBoard(leaderboardId);
		Debug.Log("P3GPS.Reset Leader Board : " + leaderboardId);
	}

	/*
	 * Quest 함수
	 */
	public void ShowQuests()
	{
		GooglePlayQuests.Instance.ShowQuests(); 
	}

	/*
	 * Events 함수
	 */
	public void LoadEvents()
	{
		GooglePlayEvents.Instance.LoadEvents();
	}
	
	private void OnEventsLoaded( GooglePlayResult result )
	{
		// The loaded events are only logged; nothing here keeps them.
		Debug.Log("P3GPS.Total Events: " + GooglePlayEvents.Instance.Events.Count);
		
		foreach( GP_Event aEvent in GooglePlayEvents.Instance.Events )
		{
		Debug.Log( string.Format("P3GPS.Event: Id:{0}, {1}, {2}, {3}, {4}, {5}",
		                         aEvent.Id,aEvent.Description, aEvent.FormattedValue, aEvent.Value, aEvent.IconImageUrl, aEvent.icon) );
		}
	}
	
	public void IncrementEvent( string eventId, int count = 1 )
	{
		// No connection check; count defaults to one.
		GooglePlayEvents.Instance.SumbitEvent(eventId, count);
	}
	
	private void OnQuestsAccepted( GP_QuestResult result )
	{
		Debug.Log("P3GPS.OnQuestsAccepted:  " + result.response.ToString());
	}
	
	private void OnQuestsCompleted( GP_QuestResult result )
	{
		Debug.Log("P3GPS.Quests Completed, Reward: " + result.reward);
		Debug.Log("P3GPS.OnQuestsCompleted:  " + result.response.ToString());
	}
	
	private void OnQuestsLoaded( GooglePlayResult result )
	{
		// Only logs the quest count, the response and each quest id.
		Debug.Log("P3GPS.Total Quests: " + GooglePlayQuests.Instance.GetQuests().Count);
		
		Debug.Log("P3GPS.OnQuestsLoaded:  " + result.response.ToString());
		foreach( GP_Quest aQuest in GooglePlayQuests.Instance.GetQuests() )
		{
			Debug.Log( string.Format("P3GPS.Quest: Id: {0}", aQuest.Id));
		}
	}
}
