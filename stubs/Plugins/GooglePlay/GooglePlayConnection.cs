// Stand-in of Android Native's GooglePlayConnection: not signed in until the player signs in through the stand-in (PlayerSignIn / PlayerCancel).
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

	// The player picks an account in the sign-in the game asked for.
	public void PlayerSignIn() {
		if (_state != GPConnectionState.STATE_CONNECTING) {
			return;
		}
		_state = GPConnectionState.STATE_CONNECTED;
		ActionPlayerConnected();
		ActionConnectionResultReceived(new GooglePlayConnectionResult(GooglePlayConnectionResult.SUCCESS));
	}

	// The player closes the sign-in without an account.
	public void PlayerCancel() {
		if (_state != GPConnectionState.STATE_CONNECTING) {
			return;
		}
		_state = GPConnectionState.STATE_DISCONNECTED;
		ActionConnectionResultReceived(new GooglePlayConnectionResult(GooglePlayConnectionResult.CANCELED));
	}
}
