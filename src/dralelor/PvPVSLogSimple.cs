/*
 * Record of a past PvP match: opponent nick and user sn, win flag, rs gained and match time.
 */
using ProtoBuf;

namespace dralelor {
	// Protocol data carried inside messages.
	[ProtoContract]
	public class PvPVSLogSimple {
		[ProtoMember(1)] public int gain_rs;
		[ProtoMember(2)] public bool is_win;
		[ProtoMember(3)] public long vs_datetime;
		[ProtoMember(4)] public string vs_nick;
		[ProtoMember(5)] public long vs_user_sn;
	}
}
