/// <summary>
/// Class P3TISkillEnchantLevel
/// </summary>
public class P3TISkillEnchantLevel : P3TIBase
{
	// Use this for initialization
	public P3TISkillEnchantLevel()
	{
	}

	/// <summary>
	/// This row has no fields of its own beyond P3TIBase.
	/// </summary>
	public override void Load_Late()
	{
	}
}
