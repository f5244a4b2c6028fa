/// <summary>
/// Animated object kinds; _None is zero, so unset reads as none.
/// </summary>
public enum eAniObjType
{
	_None,

	Character,
	Monster
}
