using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_CHANGE_DEVICE_START; the server answers with ResChangeDeviceStart.
	[ProtoContract]
	public class ReqChangeDeviceStart {
		[ProtoMember(1)] public string change_code;
		[ProtoMember(2)] public string deivec_uuid;
		[ProtoMember(3)] public string user_id;
	}
}
