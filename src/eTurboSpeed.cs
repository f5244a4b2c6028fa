/// <summary>
/// Battle speeds as the analytics report them.
/// </summary>
public enum eTurboSpeed
{
	EXTREME_MAX = 4,
}
