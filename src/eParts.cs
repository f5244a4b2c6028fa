/// <summary>
/// Weapon part of a created character, by name the key of CharGenerator's part tables; a random part
/// is 1 to 4.
/// </summary>
public enum eParts
{
	_None = 0,
	Weapon1 = 1,
	Weapon2,
	Weapon3,
	Weapon_Farmer,
	weapon_empty,
}
