/// <summary>
/// The hero registered as a calling scroll's default featured card: heroIndex is its character-table
/// index, which the hero choice list pins to the top when no featured card is stored.
/// </summary>
public class CallRegistHeroController
{
	public int heroIndex;

	public CallRegistHeroController(int heroIndex)
	{
		this.heroIndex = heroIndex;
	}
}
