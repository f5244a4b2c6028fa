using ProtoBuf;

namespace dralelor {
	[ProtoContract]
	public class AttendanceLogSimple {
		[ProtoMember(1)] public int day;
		[ProtoMember(2)] public int spend_dp;
	}
}
