/*
 * Record of one past match against vs_nick, with a win flag, the score gained and the match time
 * as a long.
 */
using ProtoBuf;

namespace dralelor {
	// Protocol data carried inside messages.
	[ProtoContract]
	public class DevilCastleVSLogSimple {
		[ProtoMember(1)] public int gain_score;
		[ProtoMember(2)] public bool is_win;
		[ProtoMember(3)] public long vs_datetime;
		[ProtoMember(4)] public string vs_nick;
	}
}
