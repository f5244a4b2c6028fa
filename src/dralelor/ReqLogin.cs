/*
 * Sends login credentials and client details to the server as a protobuf-net message; fields are
 * matched on the wire by their ProtoMember tag numbers, so renumbering one breaks the exchange.
 */
using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_LOGIN; the server answers with ResLogin.
	[ProtoContract]
	public class ReqLogin {
		[ProtoMember(1)] public int client_version;
		[ProtoMember(2)] public string country_code;
		[ProtoMember(3)] public string id;
		[ProtoMember(4)] public eProviderType login_market;
		[ProtoMember(5)] public OnlyJapanCommSeed only_japan_commseed;
		[ProtoMember(6)] public eOSType os_type;
		[ProtoMember(7)] public string os_version;
		[ProtoMember(8)] public string pw;
		[ProtoMember(9)] public int user_first_type;
		[ProtoMember(10)] public eUserType user_type;
	}
}
