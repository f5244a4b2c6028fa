// Response protocol ids of the shop handler, as protobuf-style _VALUE constants.
public static class S2CEventProtocol {
	public static class EProtocol {
		public const int RES_SHOP_LIST_VALUE = 11;
		public const int RES_RECHARGE_DP_VALUE = 165;
		public const int RES_MY_AGE_VALUE = 190;
	}
}
