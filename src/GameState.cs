/*
 * Base state holding the shared engine. Its default update and send do nothing, and subclasses
 * override them.
 */
using ExitGames.Client.Photon;


public class GameState : IGameState
{
    protected PhotonEngine _engine;

    protected GameState( PhotonEngine engine )
    {
        _engine = engine;
    }

    public virtual void OnUpdate()
    {
    }

    public virtual void SendOperation( OperationRequest request, bool sendReliable, byte channelId, bool encrypt )
    {
    }
}
