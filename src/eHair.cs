/// <summary>
/// Hair style, by name the key of CharGenerator's hair tables; a random style is 1 to 10.
/// </summary>
public enum eHair
{
	Bob = 1,
	Braids,
	Long,
	BraidedBun,
	Mandu,
	LongPerm,
	Style7,
	Style8,
	Vampire,
	Farmer,
}
