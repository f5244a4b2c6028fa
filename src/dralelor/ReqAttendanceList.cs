using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_ATTENDANCE_LIST; the server answers with ResAttendanceList.
	[ProtoContract]
	public class ReqAttendanceList {
	}
}
