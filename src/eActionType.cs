/// <summary>
/// Two scroll directions; ScrollUp is zero and so the default.
/// </summary>
public enum eActionType
{
	ScrollUp,
	ScrollDown
}
