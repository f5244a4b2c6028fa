// Stand-in of Android Native's GooglePlayQuests: keeps the player's quests; the quest list (ShowQuests) accepts or completes none.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GooglePlayQuests : SA_Singleton<GooglePlayQuests> {
	public event Action<GP_QuestResult> OnQuestsAccepted = delegate {};
	public event Action<GP_QuestResult> OnQuestsCompleted = delegate {};
	public event Action<GooglePlayResult> OnQuestsLoaded = delegate {};

	private List<GP_Quest> _quests = new List<GP_Quest>();

	public List<GP_Quest> GetQuests() {
		return _quests;
	}

	// The quest list loads the player's quests; nothing is drawn.
	public void ShowQuests() {
		if (GooglePlayConnection.State != GPConnectionState.STATE_CONNECTED) {
			OnQuestsLoaded(new GooglePlayResult(GooglePlayResult.STATUS_CLIENT_RECONNECT_REQUIRED, "not signed in"));
			return;
		}
		Debug.Log("GooglePlayQuests: quest list (" + _quests.Count + " quests)");
		OnQuestsLoaded(new GooglePlayResult(GooglePlayResult.STATUS_OK, "quests loaded"));
	}
}
