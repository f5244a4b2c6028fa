/*
 * Holds the step-up event summon response. protobuf-net fills fields by tag, and the three lists
 * start empty rather than null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Response message RES_EVENT_SUMMON_FOR_STEP_UP, decoded from the bytes of a response.
	[ProtoContract]
	public class ResEventSummonForStepUp {
		public enum ResultCode {
			SUCCESS = 0,
		}

		[ProtoMember(1)] public int current_cash;
		[ProtoMember(2)] public List<Hero> heros = new List<Hero>();
		[ProtoMember(3)] public ResultCode result;
		[ProtoMember(4)] public List<Hero> send_post_hero = new List<Hero>();
		[ProtoMember(5)] public List<Reward> send_post_item = new List<Reward>();
		[ProtoMember(6)] public int spend_cash;
		/// <summary>
		/// step is a plain int and reads 0 when the reply omits it.
		/// </summary>
		[ProtoMember(7)] public int step;
	}
}
