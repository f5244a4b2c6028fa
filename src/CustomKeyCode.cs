namespace P3FrontServerCommon
{
	/// <summary>
	/// Parameter keys of a game request and its response: the protobuf payload and its protocol id.
	/// The screens read responses by these numbers (1 payload, 2 protocol id).
	/// </summary>
	public enum CustomKeyCode : byte
	{
		protobuf = 1,
		protobufId = 2,
	}
}
