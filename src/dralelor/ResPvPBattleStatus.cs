using ProtoBuf;

namespace dralelor {
	// Response message RES_PVP_BATTLE_STATUS, decoded from the bytes of a response.
	[ProtoContract]
	public class ResPvPBattleStatus {
	}
}
