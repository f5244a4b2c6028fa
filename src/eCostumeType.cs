/// <summary>
/// Atlas group of a character part; its name is part of the atlas path.
/// </summary>
public enum eCostumeType
{
	Costume = 1,
	Skin,
	Parts,
	Hair,
}
