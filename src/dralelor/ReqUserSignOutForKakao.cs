using ProtoBuf;

namespace dralelor {
	// Request message sent as REQ_USER_SIGNOUT_FOR_KAKAO; the server answers with ResUserSignOutForKakao.
	[ProtoContract]
	public class ReqUserSignOutForKakao {
		[ProtoMember(1)] public int temp;
	}
}
