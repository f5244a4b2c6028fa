/// <summary>
/// Costume, by name the key of CharGenerator's costume tables (Cos1 to Cos10 are 1 to 10).
/// </summary>
public enum eCostume
{
	Cos1 = 1,
	Cos2,
	Cos3,
	Cos4,
	Cos5,
	Cos6,
	Cos7,
	Cos8,
	Cos9,
	Cos10,
	Maid,
	Vampire,
}
