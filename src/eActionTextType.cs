/// <summary>
/// Kinds of action text; Damage is zero and the default.
/// </summary>
public enum eActionTextType
{
	Damage,
	DamageInfo,
	Heal,	
	Message,
	Miss,
	Status
}
