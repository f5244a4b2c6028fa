/*
 * Pending-connection state: the peer is still serviced on each update, so the connection can
 * finish. Operations are passed to the peer just as in Connected.
 */
using ExitGames.Client.Photon;


public class WaitingForConnection : GameState
{
    public WaitingForConnection( PhotonEngine engine )
        : base( engine )
    {
    }

    public override void OnUpdate()
    {
        _engine.Peer.Service();
    }

    public override void SendOperation( OperationRequest request, bool sendReliable, byte channelId, bool encrypt )
    {
        _engine.Peer.OpCustom( request, sendReliable, channelId, encrypt );
    }
}
