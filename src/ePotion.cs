/// <summary>
/// Potion kinds (item indexes 28 to 32).
/// </summary>
public enum ePotion
{
	HP_POTION_SMALL = 1,
	HP_POTION_MIDIUM,
	HP_POTION_LARGE,
	BP_POTION_SMALL,
	BP_POTION_MIDIUM,
}
