/// <summary>
/// Steps of the battle reward screen.
/// </summary>
public enum eRewardStep
{
	eRS_None = 0,
	eRS_ItemListMove,
	eRS_ItemListBack,
	eRS_BoxOpen,
	eRS_GoldAdd,
	eRS_GoldAddComplete,
}
