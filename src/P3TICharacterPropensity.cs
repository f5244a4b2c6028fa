using System;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Stat bonus of a propensity (성향; P3TICharacter.propensity_index): added to the base stat and to
/// the growth per level.
/// </summary>
public class P3TICharacterPropensity : P3TIBase
{
	public string name;
	public int hp;
	public int att;
	public int def;
	public int up_hp;
	public int up_att;
	public int up_def;

	/// <summary>
	/// Filled by Load_Late; indexed by eType like P3TICharacter.aCombatStat_Base.
	/// </summary>
	[NonSerialized]
	public ObscuredInt[] aCombatStats = new ObscuredInt[8];
	[NonSerialized]
	public ObscuredInt[] aUpCombatStats = new ObscuredInt[8];

	public P3TICharacterPropensity()
	{
	}

	public override void Load_Late()
	{
		aCombatStats[(int)eType.HP] = hp;
		aCombatStats[(int)eType.ATK] = att;
		aCombatStats[(int)eType.DEF] = def;

		aUpCombatStats[(int)eType.HP] = up_hp;
		aUpCombatStats[(int)eType.ATK] = up_att;
		aUpCombatStats[(int)eType.DEF] = up_def;
	}
}
