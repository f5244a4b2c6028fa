using UnityEngine;
using ExitGames.Client.Photon;

/// <summary>
/// Interface for all states
/// </summary>
public interface IState
{
	void OnStateStart();
	/// <summary>
	/// Update takes no parameters, so an implementer reads frame time itself, for example from
	/// UnityEngine.Time.
	/// </summary>
	void Update();
	bool ShouldDraw();
	/// <summary>
	/// DrawColor is get-only here, so a state may compute it anew on each read.
	/// </summary>
	Color DrawColor { get; }
}

/// <summary>
/// Interface for the views
/// </summary>
public interface IView
{
	/// <summary>
	/// Get the IViewController instance the view is associated with
	/// </summary>
	IViewController Controller { get; }

	/// <summary>
	/// Log the provided string as debug level
	/// </summary>
	/// <param name="message">Message to log</param>
	void LogDebug(string message);

	/// <summary>
	/// Log the provided string as error level
	/// </summary>
	/// <param name="message">Message to log</param>
	void LogError(string message);

	/// <summary>
	/// Log the provided exception as error
	/// </summary>
	/// <param name="exception">Exception to be logged</param>
	void LogError(System.Exception exception);

	/// <summary>
	/// Log the message as info level
	/// </summary>
	/// <param name="message">Message to be logged</param>
	void LogInfo(string message);

	/// <summary>
	/// Callback for the connected event
	/// </summary>
	void OnConnected();

	/// <summary>
	/// Callback for the disconnected event
	/// </summary>
	void OnDisconnected(StatusCode statusCode, string message);
}
