/*
 * One assisting hero's stats, equipment and two skills as a protobuf message. The member numbers
 * set the wire format, so changing or reusing one breaks reading data from the other side.
 */
using ProtoBuf;

namespace dralelor {
	// Protocol data carried inside messages.
	[ProtoContract]
	public class AssistHeroSimple {
		[ProtoMember(1)] public long hero_sn;
		[ProtoMember(2)] public int job_index;
		[ProtoMember(3)] public int att;
		[ProtoMember(4)] public int attack_speed;
		[ProtoMember(5)] public int cri;
		[ProtoMember(6)] public int def;
		/// <summary>
		/// Equipment and skills are nested messages, and one missing from the data stays null.
		/// </summary>
		[ProtoMember(7)] public EquipItem ear_ring1;
		[ProtoMember(8)] public EquipItem ear_ring2;
		[ProtoMember(9)] public int enchant_level;
		[ProtoMember(10)] public int evade;
		[ProtoMember(11)] public int hp;
		[ProtoMember(12)] public bool is_open_ear_ring;
		[ProtoMember(13)] public bool is_open_ring;
		[ProtoMember(14)] public int job_level;
		[ProtoMember(15)] public EquipItem relic;
		[ProtoMember(16)] public EquipItem ring1;
		[ProtoMember(17)] public EquipItem ring2;
		[ProtoMember(18)] public Skill skill1;
		[ProtoMember(19)] public Skill skill2;
	}
}
