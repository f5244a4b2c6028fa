/*
 * An assist entry as a protobuf message: the offering player's nick, serial number and power, plus
 * their heroes.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Protocol data carried inside messages.
	[ProtoContract]
	public class AssistSimple {
		/// <summary>
		/// The initializer means that a message with no heroes gives an empty list, not null.
		/// </summary>
		[ProtoMember(1)] public List<AssistHeroSimple> assist_hero = new List<AssistHeroSimple>();
		[ProtoMember(2)] public long assist_time;
		[ProtoMember(3)] public bool is_week_hero;
		[ProtoMember(4)] public string nick;
		[ProtoMember(5)] public long user_sn;
		[ProtoMember(6)] public int power;
	}
}
