// Stand-in of Android Native's GooglePlayConnection: a sign-in (Connect) waits for an account the stand-in never picks; not signed in.
using System;
using UnityEngine;

public class GooglePlayConnection : SA_Singleton<GooglePlayConnection> {
	public static event Action ActionPlayerConnected = delegate {};
	public static event Action ActionPlayerDisconnected = delegate {};
	public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived = delegate {};

	private static GPConnectionState _state = GPConnectionState.STATE_UNCONFIGURED;

	public static GPConnectionState State {
		get { return _state; }
	}

	// Starts a sign-in: the account picker waits for the player's answer.
	public void Connect() {
		if (_state == GPConnectionState.STATE_CONNECTED || _state == GPConnectionState.STATE_CONNECTING) {
			return;
		}
		_state = GPConnectionState.STATE_CONNECTING;
		Debug.Log("GooglePlayConnection: waiting for the player to sign in");
	}

	public void Disconnect() {
		bool wasConnected = _state == GPConnectionState.STATE_CONNECTED;
		_state = GPConnectionState.STATE_DISCONNECTED;
		if (wasConnected) {
			ActionPlayerDisconnected();
		}
	}
}
