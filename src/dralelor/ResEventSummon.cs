/*
 * Holds the event summon response, which protobuf-net fills according to tag number. heros,
 * send_post_hero and send_post_item all start empty.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Response message RES_EVENT_SUMMON, decoded from the bytes of a response.
	[ProtoContract]
	public class ResEventSummon {
		public enum ResultCode {
			SUCCESS = 0,
			FAIL_UNKNOWN = 1,
			FAIL_TABLE = 2,
		}

		[ProtoMember(1)] public int button_count;
		[ProtoMember(2)] public int button_seq;
		[ProtoMember(3)] public int current_cash;
		[ProtoMember(4)] public List<Hero> heros = new List<Hero>();
		[ProtoMember(5)] public ResultCode result;
		[ProtoMember(6)] public List<Hero> send_post_hero = new List<Hero>();
		/// <summary>
		/// send_post_item holds Reward entries, not Hero entries, unlike the two lists before it.
		/// </summary>
		[ProtoMember(7)] public List<Reward> send_post_item = new List<Reward>();
	}
}
