using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_CRAFT; the server answers with ResCraft.
	[ProtoContract]
	public class ReqCraft {
		[ProtoMember(1)] public int craft_code;
		[ProtoMember(2)] public long hero_sn;
		[ProtoMember(3)] public bool is_cash;
		[ProtoMember(4)] public eEquipSlot slot;
	}
}
