/// <summary>
/// Keys of a front server response's parameters: the protobuf payload and the protocol id
/// (RES_GAME_PROTOCOL), the same 1 and 2 the screens read.
/// </summary>
public static class NetFrontCommon
{
	public enum Param : byte
	{
		Response = 1,		// protobuf 데이터
		SubProtocol = 2,	// 프로토콜 ID
	}
}
