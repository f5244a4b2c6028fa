/// <summary>
/// Item stat upgrade kinds.
/// </summary>
public enum eItemUpStatType
{
	Enable_Enchant = 1,
}
