// Response protocol ids, and the parameter keys of a response: P_MSG holds the protobuf bytes, P_CODE the protocol id.
public static class ProtocolDefine {
	public const int P_MSG = 1;
	public const int P_CODE = 2;
	public const int RES_BOSS_LIST = 64;
	public const int RES_SUPER_BOSS_RESET = 128;
}
