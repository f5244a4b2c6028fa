/*
 * Connected state: services the Photon peer on each update and passes operations to the peer with
 * the caller's flags.
 */
using ExitGames.Client.Photon;


public class Connected : GameState
{
    public Connected( PhotonEngine engine )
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
