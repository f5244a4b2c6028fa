using ExitGames.Client.Photon;

/// <summary>
/// What a view asks of its controller: the link state, sending operations, and closing the link
/// when the application quits.
/// </summary>
public interface IViewController
{
	bool IsConnected { get; }

	void SendOperation(OperationRequest request, bool sendReliable, byte channelId, bool encrypt);

	void ApplicationQuit();
}
