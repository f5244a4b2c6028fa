/*
 * Account creation request with id and pw, country code, download market, OS type and version,
 * user type, a first-type int and a nested OnlyJapanCommSeed.
 */
using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_CREATE_USER; the server answers with ResCreateUser.
	[ProtoContract]
	public class ReqCreateUser {
		[ProtoMember(1)] public string country_code;
		[ProtoMember(2)] public eProviderType download_market;
		[ProtoMember(3)] public string id;
		/// <summary>
		/// A nested message; protobuf-net omits a null reference when serializing, so this field
		/// may be left unset.
		/// </summary>
		[ProtoMember(4)] public OnlyJapanCommSeed only_japan_commseed;
		[ProtoMember(5)] public eOSType os_type;
		[ProtoMember(6)] public string os_version;
		[ProtoMember(7)] public string pw;
		[ProtoMember(8)] public int user_first_type;
		[ProtoMember(9)] public eUserType user_type;
	}
}
