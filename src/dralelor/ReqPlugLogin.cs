using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_PLUG_LOGIN; the server answers with ResPlugLogin.
	[ProtoContract]
	public class ReqPlugLogin {
		[ProtoMember(1)] public int client_version;
		[ProtoMember(2)] public string country_code;
		[ProtoMember(3)] public string id;
		[ProtoMember(4)] public OnlyJapanCommSeed only_japan_commseed;
		[ProtoMember(5)] public string pw;
		[ProtoMember(6)] public string session_key;
		[ProtoMember(7)] public int user_first_type;
		[ProtoMember(8)] public eUserType user_type;
	}
}
