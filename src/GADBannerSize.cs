/// <summary>
/// Banner ad size codes, numbered 1 to 5, with none at 0.
/// </summary>
public enum GADBannerSize {
  BANNER = 1,
  SMART_BANNER = 2,
  FULL_BANNER = 3,
  LEADERBOARD = 4,
  MEDIUM_RECTANGLE = 5
}
