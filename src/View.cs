/*
 * Unity base behaviour that links a view to its controller and to the network manager. Awake
 * builds a ViewController from this view and 2, and the controller also receives application quit.
 * A subclass that overrides Awake must call base, or no controller is created here. Connection
 * events are passed straight to P3NetworkMgr.Instance.
 */
using UnityEngine;
using ExitGames.Client.Photon;


public abstract class View : MonoBehaviour, IView
{
    public abstract IViewController Controller { get; protected set; }

    public virtual void Awake()
    {
        Controller = new ViewController(this, 2);
    }

    public virtual void OnApplicationQuit()
    {
        Controller.ApplicationQuit();
    }

    public void LogDebug( string message )
    {
        Debug.Log( message );
    }

    public void LogError( string message )
    {
        Debug.LogError( message );
    }

    public void LogError( System.Exception exception )
    {
        Debug.LogError( exception.ToString() );
    }

    public void LogInfo( string message )
    {
        Debug.Log( message );
    }

    public void OnConnected()
    {
        P3NetworkMgr.Instance.OnConnected();
    }

    public void OnDisconnected( StatusCode statusCode, string message )
    {
        P3NetworkMgr.Instance.OnDisconnected( statusCode, message );
    }
}
