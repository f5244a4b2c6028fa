// Stand-in of Android Native's GooglePlayEvents: keeps each event's count as the game submits it and answers loads with them.
using System;
using System.Collections.Generic;

public class GooglePlayEvents : SA_Singleton<GooglePlayEvents> {
	public event Action<GooglePlayResult> OnEventsLoaded = delegate {};

	private List<GP_Event> _events = new List<GP_Event>();

	public List<GP_Event> Events {
		get { return _events; }
	}

	public void LoadEvents() {
		if (GooglePlayConnection.State != GPConnectionState.STATE_CONNECTED) {
			OnEventsLoaded(new GooglePlayResult(GooglePlayResult.STATUS_CLIENT_RECONNECT_REQUIRED, "not signed in"));
			return;
		}
		OnEventsLoaded(new GooglePlayResult(GooglePlayResult.STATUS_OK, "events loaded"));
	}

	public void SumbitEvent(string eventId, int count) {
		if (GooglePlayConnection.State != GPConnectionState.STATE_CONNECTED) {
			return;
		}
		GP_Event e = _events.Find(x => x.Id == eventId);
		if (e == null) {
			e = new GP_Event(eventId);
			_events.Add(e);
		}
		e.Value += count;
	}
}
