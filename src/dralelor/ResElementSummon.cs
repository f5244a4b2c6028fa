/*
 * Holds the element summon response, with protobuf-net binding each field by its tag. The lists
 * start empty rather than null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Response message RES_ELEMENT_SUMMON, decoded from the bytes of a response.
	[ProtoContract]
	public class ResElementSummon {
		public enum ResultCode {
			SUCCESS = 0,
			FAIL_UNKNOWN = 1,
			FAIL_CASH = 2,
			FAIL_NOT_FOUND_ELEMENT = 3,
			FAIL_LACK_ELEMENT = 4,
			FAIL_NOT_FOUND_HERO = 5,
		}

		[ProtoMember(1)] public int current_element_count;
		/// <summary>
		/// element holds eElement values from the global namespace. The global:: prefix keeps a
		/// dralelor type of the same name from being picked instead.
		/// </summary>
		[ProtoMember(2)] public List<global::eElement> element = new List<global::eElement>();
		[ProtoMember(3)] public int element_count;
		[ProtoMember(4)] public long free_time;
		[ProtoMember(5)] public List<Hero> hero = new List<Hero>();
		[ProtoMember(6)] public bool is_free;
		[ProtoMember(7)] public ResultCode result;
		[ProtoMember(8)] public List<Hero> send_post_hero = new List<Hero>();
	}
}
