/*
 * One step of a step-up summon, with its step number, jewel cost, hero count and two image names;
 * OnlyStepUpInfo lists these.
 */
using ProtoBuf;

namespace dralelor {
	// Protocol data carried inside messages.
	[ProtoContract]
	public class EventSummonStepUpInfo {
		[ProtoMember(1)] public int step;
		[ProtoMember(2)] public string button_image;
		[ProtoMember(3)] public int hero_count;
		[ProtoMember(4)] public int need_jewel;
		[ProtoMember(5)] public string step_image;
	}
}
