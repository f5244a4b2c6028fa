using ProtoBuf;

namespace dralelor {
	// Protocol data carried inside messages.
	[ProtoContract]
	public class AttendanceLogSimple {
		[ProtoMember(1)] public int day;
		[ProtoMember(2)] public int spend_dp;
	}
}
