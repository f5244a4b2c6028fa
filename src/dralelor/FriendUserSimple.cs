/*
 * Friend list entry: the friend's sn, nick, comment, level, title hero, PvP league, grade and rs,
 * plus three long timestamps.
 */
using ProtoBuf;

namespace dralelor {
	// Protocol data carried inside messages.
	[ProtoContract]
	public class FriendUserSimple {
		[ProtoMember(1)] public string comment;
		[ProtoMember(2)] public long friend_sn;
		/// <summary>
		/// "lastest" is the field name as it stands; the binary format goes by tag number, so
		/// renaming a field does not affect the wire.
		/// </summary>
		[ProtoMember(3)] public long lastest_dp_send_time;
		[ProtoMember(4)] public long lastest_login_time;
		[ProtoMember(5)] public long lastest_logout_time;
		[ProtoMember(6)] public int level;
		[ProtoMember(7)] public string nick;
		[ProtoMember(8)] public ePvPLeague pvp_league;
		[ProtoMember(9)] public int pvp_league_grade;
		[ProtoMember(10)] public int pvp_rs;
		[ProtoMember(11)] public int title_hero;
	}
}
