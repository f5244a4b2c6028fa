using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class User {
		[ProtoMember(1)] public int exp;
		[ProtoMember(2)] public int gold;
		[ProtoMember(3)] public string id;
		[ProtoMember(4)] public int max_party;
		[ProtoMember(5)] public int user_level;
	}
}
