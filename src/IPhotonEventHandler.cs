/*
 * Handler for a Photon event, identified by a Code byte.
 */
using ExitGames.Client.Photon;

public interface IPhotonEventHandler {
	byte Code { get; }

	void HandleEvent (EventData eventData);

	void OnHandleEvent (EventData eventData);
}
