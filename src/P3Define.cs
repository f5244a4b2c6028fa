/// <summary>
/// Party sizes: iPartyCount adventure parties (1 to 5, with 0 the PvP party; the devil castle keeps
/// each one and its mirror, 1 to 10) of iPartyMemberMax members, slots 1 to 4.
/// </summary>
public static class P3Define
{
	public const int iPartyCount = 5;
	public const int iPartyMemberMax = 4;
}
