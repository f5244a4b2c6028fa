using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Response message RES_ATTENDANCE_LIST, decoded from the bytes of a response.
	[ProtoContract]
	public class ResAttendanceList {
		public enum ResultCode {
			SUCCESS = 0,
		}

		[ProtoMember(1)] public int attendance_count;
		[ProtoMember(2)] public int daily_spend_dp;
		[ProtoMember(3)] public bool is_receive_reward;
		[ProtoMember(4)] public List<AttendanceLogSimple> logs = new List<AttendanceLogSimple>();
		[ProtoMember(5)] public ResultCode result;
	}
}
