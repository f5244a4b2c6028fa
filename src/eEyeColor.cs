/// <summary>
/// Eye colour of a created character; its number (1 to 9) names the texture.
/// </summary>
public enum eEyeColor
{
}
