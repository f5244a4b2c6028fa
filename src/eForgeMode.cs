/// <summary>
/// What the forge message shows.
/// </summary>
public enum eForgeMode
{
	Craft = 1,
}
