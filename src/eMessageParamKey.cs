/// <summary>
/// Keys of a response's parameters: 1 the body, 2 the protocol id.
/// </summary>
public enum eMessageParamKey
{
	Param1 = 1,
	Protocol = 2,
}
