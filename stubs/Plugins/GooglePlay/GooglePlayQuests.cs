// Stand-in of Android Native's GooglePlayQuests: keeps the player's quests; in the quest list (ShowQuests) the player accepts and completes them through the stand-in (PlayerAcceptQuest / PlayerCompleteQuest), which fires the result events.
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

	public void PlayerAcceptQuest(string questId, string reward) {
		if (GooglePlayConnection.State != GPConnectionState.STATE_CONNECTED) {
			return;
		}
		GP_Quest quest = _quests.Find(q => q.Id == questId);
		if (quest == null) {
			quest = new GP_Quest(questId, reward);
			_quests.Add(quest);
		}
		if (quest.state != GP_QuestState.STATE_OPEN) {
			return;
		}
		quest.state = GP_QuestState.STATE_ACCEPTED;
		OnQuestsAccepted(new GP_QuestResult(GooglePlayResult.STATUS_OK, "accepted", quest));
	}

	public void PlayerCompleteQuest(string questId) {
		GP_Quest quest = _quests.Find(q => q.Id == questId);
		if (quest == null || quest.state != GP_QuestState.STATE_ACCEPTED) {
			return;
		}
		quest.state = GP_QuestState.STATE_COMPLETED;
		OnQuestsCompleted(new GP_QuestResult(GooglePlayResult.STATUS_OK, "completed", quest));
	}
}
