/// <summary>
/// Disconnected state that keeps GameState's defaults, which do nothing.
/// </summary>
public class Disconnected : GameState
{
    public Disconnected( PhotonEngine engine )
        : base( engine )
    {
    }
}
