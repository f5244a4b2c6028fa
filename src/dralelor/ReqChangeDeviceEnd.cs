using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_CHANGE_DEVICE_END; the server answers with ResChangeDeviceEnd.
	[ProtoContract]
	public class ReqChangeDeviceEnd {
		[ProtoMember(1)] public string change_code;
		[ProtoMember(2)] public string deivec_uuid;
		[ProtoMember(3)] public string user_id;
	}
}
