/// <summary>
/// Target platforms a build can select, numbered 0 to 4.
/// </summary>
public enum BuildPlatform
{
	WebPlayer,
	Standalones,
	IOS,
	Android,
    WP8,
}
