public enum eFenvirioUserType
{
	Developer,
	Fenvirio,
	Guest,
	Facebook,
	Google
}

public enum eFenvirioGamePlatformID
{
	/// <summary>
	/// None is zero, so an unset platform reads as None; eFenvirioUserType has no such member.
	/// </summary>
	None,
	Fenvirio,
	Kakao,
	Line
}
