using ExitGames.Client.Photon;

/// <summary>
/// Base of the operation handlers a ViewController dispatches responses to. HandleResponse drops
/// responses the server marked as failed and passes the rest to OnHandleResponse.
/// </summary>
public abstract class PhotonOperationHandler : IPhotonOperationHandler
{
	protected readonly ViewController controller;

	protected PhotonOperationHandler(ViewController controller)
	{
		this.controller = controller;
	}

	/// <summary>
	/// The operation code this handler takes; 0 takes the responses of every operation.
	/// </summary>
	public abstract byte Code { get; }

	public void HandleResponse(OperationResponse response)
	{
		if (response.ReturnCode != 0)
		{
			controller.ControlledView.LogError(string.Format("Operation {0} failed: {1} {2}", response.OperationCode, response.ReturnCode, response.DebugMessage));
			return;
		}
		OnHandleResponse(response);
	}

	public abstract void OnHandleResponse(OperationResponse response);
}
