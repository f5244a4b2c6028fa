using ProtoBuf;

namespace dralelor {
	// Response message RES_SIMULATION, decoded from the bytes of a response.
	[ProtoContract]
	public class ResSimulation {
		public enum ResultCode {
			RESULT_OK = 0,
			DATABASE = 1,
			DATA_TABLE = 2,
			FAULT_DP = 3,
			FAULT_FLOOR = 4,
			FAULT_DUP = 5,
			FAULT_NO_CLEAR = 6,
			FAULT_NO_TICKET = 7,
			FAULT_PREMIUM_NO_TICKET = 8,
		}

		[ProtoMember(1)] public int floor;
		[ProtoMember(2)] public bool is_succ;
		[ProtoMember(3)] public ResultCode result;
		[ProtoMember(4)] public int type;
	}
}
