/*
 * Full hero record keyed by sn: job, levels, exp, enchant and element values, two skills, current
 * and previous Stat, five equipment slots with two open flags for rings and ear rings, and an
 * is_kira flag.
 */
using ProtoBuf;

namespace dralelor {
	// Protocol data carried inside messages.
	[ProtoContract]
	public class Hero {
		/// <summary>
		/// The equipment, Skill and Stat fields have no initializer, so any of them the sender
		/// leaves out is null after deserialization.
		/// </summary>
		[ProtoMember(1)] public EquipItem ear_ring1;
		[ProtoMember(2)] public EquipItem ear_ring2;
		[ProtoMember(3)] public int element_level;
		[ProtoMember(4)] public int enchant_level;
		[ProtoMember(5)] public int enchant_point;
		[ProtoMember(6)] public int exp;
		[ProtoMember(7)] public bool is_open_ear_ring;
		[ProtoMember(8)] public bool is_open_ring;
		[ProtoMember(9)] public int job_index;
		[ProtoMember(10)] public int job_level;
		[ProtoMember(11)] public Stat prev_stat;
		[ProtoMember(12)] public EquipItem relic;
		[ProtoMember(13)] public EquipItem ring1;
		[ProtoMember(14)] public EquipItem ring2;
		[ProtoMember(15)] public Skill skill1;
		[ProtoMember(16)] public Skill skill2;
		[ProtoMember(17)] public long sn;
		[ProtoMember(18)] public Stat stat;
		[ProtoMember(19)] public int try_level_up_count;
		[ProtoMember(20)] public int wake_up_level;
		/// <summary>
		/// Tags must stay unique and unchanged; a new field needs a number above 22.
		/// </summary>
		[ProtoMember(21)] public int element_point;
		[ProtoMember(22)] public bool is_kira;
	}
}
