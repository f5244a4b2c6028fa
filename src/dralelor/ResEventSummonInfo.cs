/*
 * Holds the event summon info, which protobuf-net fills through the tag numbers. The list fields
 * start empty, while only_roulette_info, only_step_up_info and the strings stay null whenever the
 * reply does not carry them.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Response message RES_EVENT_SUMMON_INFO, decoded from the bytes of a response.
	[ProtoContract]
	public class ResEventSummonInfo {
		public enum ResultCode {
			SUCCESS = 0,
			FAIL_UNKNOWN = 1,
			FAIL_TABLE = 2,
			FAIL_EVENT_SUMMON_INFO = 3,
		}

		[ProtoMember(1)] public int button1_count;
		[ProtoMember(2)] public int button1_sale_day_limit;
		[ProtoMember(3)] public int button2_count;
		[ProtoMember(4)] public int button2_sale_day_limit;
		[ProtoMember(5)] public List<EventSummonButtonInfo> button_list = new List<EventSummonButtonInfo>();
		[ProtoMember(6)] public List<string> desc_list = new List<string>();
		[ProtoMember(7)] public long end_time;
		[ProtoMember(8)] public long event_summon_sn;
		/// <summary>
		/// initialize_hour and initialize_minute arrive as two separate ints, and nothing here
		/// checks their ranges.
		/// </summary>
		[ProtoMember(9)] public int initialize_hour;
		[ProtoMember(10)] public int initialize_minute;
		[ProtoMember(11)] public OnlyRouletteInfo only_roulette_info;
		[ProtoMember(12)] public OnlyStepUpInfo only_step_up_info;
		[ProtoMember(13)] public string pic_ad1;
		[ProtoMember(14)] public string pic_ad2;
		[ProtoMember(15)] public ResultCode result;
		[ProtoMember(16)] public long start_time;
		/// <summary>
		/// A missing type field leaves eEventSummonType at its zero value.
		/// </summary>
		[ProtoMember(17)] public eEventSummonType type;
	}
}
