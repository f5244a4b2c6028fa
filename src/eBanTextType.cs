public enum eBanTextType
{
	All,			// 상하차단모두
	ForNick,		// 닉네임 차단
	ForChat,		// 채팅 차단
	/// <summary>
	/// _End is 3, the count of real ban types, so it can size an array.
	/// </summary>
	_End,

	// No filter: every ban row applies, as for All.
	_None = All,
}
