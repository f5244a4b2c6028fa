/// <summary>
/// Whether a shop message buys or sells.
/// </summary>
public enum eShopMode
{
	_None = 0,
	None = _None,
	Buy,
	Sell,
}
