using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class ReqChangeDeviceStart {
		[ProtoMember(1)] public string change_code;
		[ProtoMember(2)] public string deivec_uuid;
		[ProtoMember(3)] public string user_id;
	}
}
