/// <summary>
/// Hit action of an animation trigger; trigger tags name its members.
/// </summary>
public enum eHitActiontype
{
	_None = 0,
}
