/*
 * Current step number together with the list of step-up summon steps.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace dralelor {
	// Protocol data carried inside messages.
	[ProtoContract]
	public class OnlyStepUpInfo {
		[ProtoMember(1)] public int current_step;
		[ProtoMember(2)] public List<EventSummonStepUpInfo> info_list = new List<EventSummonStepUpInfo>();
	}
}
