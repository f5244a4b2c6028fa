using System.Collections.Generic;
using UnityEngine;
using ExitGames.Client.Photon;

/// <summary>
/// The one Photon connection of the game. It owns the PhotonPeer, moves between the Disconnected,
/// WaitingForConnection and Connected states, lets the state service the peer every frame, and hands
/// what the peer raises to every live ViewController.
/// </summary>
public class PhotonEngine : MonoBehaviour, IPhotonPeerListener
{
	public static PhotonEngine Instance { get; private set; }

	private static readonly List<ViewController> _controllers = new List<ViewController>();

	public string ServerAddress;
	public string ApplicationName;

	public PhotonPeer Peer { get; protected set; }
	public IGameState State { get; protected set; }

	/// <summary>
	/// Creates the engine object once (kept across scene loads), takes the address and application
	/// (the game's server setting, P3NetworkMgr.serverAddress, when none is given), and starts
	/// connecting unless a connection is already up or under way.
	/// </summary>
	public static void UseExistingOrCreateNewPhotonEngine(string serverAddress, string applicationName)
	{
		if (string.IsNullOrEmpty(serverAddress))
			serverAddress = P3NetworkMgr.serverAddress;
		if (string.IsNullOrEmpty(applicationName))
			applicationName = P3NetworkMgr.applicationName;
		if (Instance == null)
		{
			GameObject engineObject = new GameObject("PhotonEngine");
			DontDestroyOnLoad(engineObject);
			engineObject.AddComponent<PhotonEngine>();
		}
		Instance.ServerAddress = serverAddress;
		Instance.ApplicationName = applicationName;
		Instance.Connect();
	}

	/// <summary>
	/// Every ViewController joins here when it is made; controllers whose view is gone are dropped.
	/// </summary>
	public static void AddController(ViewController controller)
	{
		if (!_controllers.Contains(controller))
			_controllers.Add(controller);
	}

	private static ViewController[] LiveControllers()
	{
		_controllers.RemoveAll(c => c.ControlledView == null);
		return _controllers.ToArray();
	}

	private void Awake()
	{
		if (Instance != null && Instance != this)
		{
			Destroy(gameObject);
			return;
		}
		Instance = this;
		State = new Disconnected(this);
	}

	/// <summary>
	/// Makes a new peer, disconnected.
	/// </summary>
	public void Initialize()
	{
		if (Peer != null)
			Peer.Disconnect();
		Peer = new PhotonPeer(this, ConnectionProtocol.Tcp);
		State = new Disconnected(this);
	}

	public void Connect()
	{
		if (Peer == null)
			Initialize();
		if (!(State is Disconnected))
			return;
		if (Peer.Connect(ServerAddress, ApplicationName))
			State = new WaitingForConnection(this);
		else
			Debug.LogError("PhotonEngine: cannot connect to " + ServerAddress);
	}

	public void Disconnect()
	{
		if (Peer == null || State is Disconnected)
			return;
		Peer.Disconnect();
		// The Disconnected state no longer services the peer, so the status is raised here.
		Peer.Service();
	}

	public void SendOp(OperationRequest request, bool sendReliable, byte channelId, bool encrypt)
	{
		State.SendOperation(request, sendReliable, channelId, encrypt);
	}

	private void Update()
	{
		State.OnUpdate();
	}

	private void OnApplicationQuit()
	{
		Disconnect();
	}

	private void OnDestroy()
	{
		if (Instance != this)
			return;
		if (Peer != null)
			Peer.Disconnect();
		Instance = null;
	}

	public void DebugReturn(DebugLevel level, string message)
	{
		foreach (ViewController controller in LiveControllers())
			controller.DebugReturn(level, message);
		if (_controllers.Count == 0)
			Debug.Log("PhotonEngine: " + message);
	}

	public void OnOperationResponse(OperationResponse operationResponse)
	{
		foreach (ViewController controller in LiveControllers())
			controller.OnOperationResponse(operationResponse);
	}

	public void OnEvent(EventData eventData)
	{
		foreach (ViewController controller in LiveControllers())
			controller.OnEvent(eventData);
	}

	public void OnStatusChanged(StatusCode statusCode)
	{
		Debug.Log("PhotonEngine status: " + statusCode);
		switch (statusCode)
		{
		case StatusCode.Connect:
			State = new Connected(this);
			foreach (ViewController controller in LiveControllers())
				controller.OnConnected();
			break;
		case StatusCode.Disconnect:
		case StatusCode.ExceptionOnConnect:
			State = new Disconnected(this);
			foreach (ViewController controller in LiveControllers())
				controller.OnDisconnected(statusCode, "Disconnected from " + ServerAddress);
			break;
		}
	}
}
