using System.Collections.Generic;
using UnityEngine;
using ExitGames.Client.Photon;

/// <summary>
/// Joins a view to the Photon engine: operations go out through the engine's current state, and
/// what the engine receives comes back here: responses to the registered operation handlers,
/// connection changes to the view.
/// </summary>
public class ViewController : IViewController
{
	private readonly View _controlledView;
	private readonly byte _subOperationCode;
	private readonly List<IPhotonOperationHandler> _operationHandlers = new List<IPhotonOperationHandler>();

	/// <summary>
	/// The subOperationCode is the parameter key under which a response names its sub-protocol; it
	/// only labels responses that no handler takes.
	/// </summary>
	public ViewController(View controlledView, byte subOperationCode = 0)
	{
		_controlledView = controlledView;
		_subOperationCode = subOperationCode;
		PhotonEngine.AddController(this);
	}

	public View ControlledView
	{
		get { return _controlledView; }
	}

	public byte SubOperationCode
	{
		get { return _subOperationCode; }
	}

	public bool IsConnected
	{
		get { return PhotonEngine.Instance != null && PhotonEngine.Instance.State is Connected; }
	}

	/// <summary>
	/// A handler takes the responses whose operation code is its Code; a handler of Code 0 takes
	/// every response.
	/// </summary>
	public void RegisterHandler(IPhotonOperationHandler handler)
	{
		if (!_operationHandlers.Contains(handler))
			_operationHandlers.Add(handler);
	}

	public void SendOperation(OperationRequest request, bool sendReliable, byte channelId, bool encrypt)
	{
		if (PhotonEngine.Instance == null)
		{
			_controlledView.LogError("SendOperation " + request.OperationCode + ": no PhotonEngine");
			return;
		}
		PhotonEngine.Instance.SendOp(request, sendReliable, channelId, encrypt);
	}

	public void ApplicationQuit()
	{
		if (PhotonEngine.Instance != null)
			PhotonEngine.Instance.Disconnect();
	}

	public void OnOperationResponse(OperationResponse response)
	{
		bool handled = false;
		foreach (IPhotonOperationHandler handler in _operationHandlers.ToArray())
		{
			if (handler.Code != 0 && handler.Code != response.OperationCode)
				continue;
			handler.HandleResponse(response);
			handled = true;
		}
		if (!handled)
		{
			object subCode;
			response.Parameters.TryGetValue(_subOperationCode, out subCode);
			_controlledView.LogDebug(string.Format("Unexpected operation response {0} (sub {1})", response.OperationCode, subCode));
		}
	}

	public void OnEvent(EventData eventData)
	{
		_controlledView.LogDebug("Unexpected event " + eventData.Code);
	}

	public void OnConnected()
	{
		_controlledView.OnConnected();
	}

	public void OnDisconnected(StatusCode statusCode, string message)
	{
		_controlledView.OnDisconnected(statusCode, message);
	}

	public void DebugReturn(DebugLevel level, string message)
	{
		if (level == DebugLevel.ERROR)
			_controlledView.LogError(message);
		else
			_controlledView.LogDebug(message);
	}
}
