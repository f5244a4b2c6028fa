/// <summary>
/// Keys of a response's parameters: 1 the body, 2 the protocol id.
/// </summary>
public enum eP3MessageParameter
{
	ResponseStream = 1,
	Protocol = 2,
}
