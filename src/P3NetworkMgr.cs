using UnityEngine;
using ExitGames.Client.Photon;
using Assets.Handlers;

/// <summary>
/// The game's link to its server: one object kept across scenes that owns the P3NetworkController
/// (the requests) and the response handler that routes each response to the screens registered
/// with SetNetworkObject.
/// </summary>
public class P3NetworkMgr : View
{
	/// <summary>
	/// The game server, "host:port". It points at 127.0.0.1; the host and the tests set the port.
	/// </summary>
	public static string serverAddress = "127.0.0.1:5055";
	public static string applicationName = "P3FrontServer";

	private static P3NetworkMgr _instance;

	private P3NetworkController _controller;
	private P3NetworkServerResponseHandler _responseHandler;
	private bool _bConnected = false;
	private bool _bLostConnection = false;

	public static bool isExist
	{
		get { return _instance != null; }
	}

	/// <summary>
	/// Made on first use, on its own object that survives scene loads; making it starts connecting.
	/// </summary>
	public static P3NetworkMgr Instance
	{
		get
		{
			if (_instance == null)
			{
				GameObject mgrObject = new GameObject("P3NetworkMgr");
				DontDestroyOnLoad(mgrObject);
				_instance = mgrObject.AddComponent<P3NetworkMgr>();
			}
			return _instance;
		}
	}

	public override IViewController Controller
	{
		get { return _controller; }
		protected set { _controller = value as P3NetworkController; }
	}

	public P3NetworkController controller
	{
		get { return _controller; }
	}

	public override void Awake()
	{
		if (_instance != null && _instance != this)
		{
			Destroy(gameObject);
			return;
		}
		_instance = this;

		// The engine must exist before the controller joins it.
		if (PhotonEngine.Instance == null)
			PhotonEngine.UseExistingOrCreateNewPhotonEngine(serverAddress, applicationName);

		Controller = new P3NetworkController(this, 2);
		_responseHandler = new P3NetworkServerResponseHandler(_controller);
		_controller.RegisterHandler(_responseHandler);
	}

	private void OnDestroy()
	{
		if (_instance == this)
			_instance = null;
	}

	/// <summary>
	/// Routes the responses to func while it is set; null takes the screen off.
	/// </summary>
	public void SetNetworkObject(eNetworkObjectType type, P3NetworkServerResponseHandler.PacketFunc func)
	{
		_responseHandler.SetNetworkObject(type, func);
	}

	/// <summary>
	/// Starts connecting again when the link is down; callers then wait for controller.IsConnected.
	/// </summary>
	public void CheckConnect()
	{
		if (_controller.IsConnected)
			return;
		PhotonEngine.UseExistingOrCreateNewPhotonEngine(serverAddress, applicationName);
	}

	/// <summary>
	/// Each view of the engine reports the connect, so it is taken once. After a lost link the
	/// requests that got no answer are sent again.
	/// </summary>
	public new void OnConnected()
	{
		if (_bConnected)
			return;
		_bConnected = true;
		Debug.Log("P3NetworkMgr connected to " + serverAddress);

		if (_bLostConnection)
		{
			_bLostConnection = false;
			_controller.ReSendLastRequest();
		}
	}

	public new void OnDisconnected(StatusCode statusCode, string message)
	{
		if (_bConnected)
			_bLostConnection = true;
		_bConnected = false;
		Debug.Log(string.Format("P3NetworkMgr disconnected: {0} {1}", statusCode, message));
	}
}
