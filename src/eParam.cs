/// <summary>
/// Keys of a response's parameters: the protocol id is in slot 2.
/// </summary>
public enum eParam
{
	ErrorCode = 2,
}
