using System;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Base stats of a hero or monster type (P3TICharacter.stat_index): the stat at level 1 and the
/// most it can grow per level.
/// </summary>
public class P3TICharacterStat : P3TIBase
{
	public int hp;
	public int att;
	public int def;
	public int max_up_hp;
	public int max_up_att;
	public int max_up_def;

	/// <summary>
	/// Filled by Load_Late; indexed by eType like P3TICharacter.aCombatStat_Base.
	/// </summary>
	[NonSerialized]
	public ObscuredInt[] aCombatStats = new ObscuredInt[8];
	[NonSerialized]
	public ObscuredInt[] aUpCombatStats_Max = new ObscuredInt[8];

	public P3TICharacterStat()
	{
	}

	public override void Load_Late()
	{
		aCombatStats[(int)eType.HP] = hp;
		aCombatStats[(int)eType.ATK] = att;
		aCombatStats[(int)eType.DEF] = def;

		aUpCombatStats_Max[(int)eType.HP] = max_up_hp;
		aUpCombatStats_Max[(int)eType.ATK] = max_up_att;
		aUpCombatStats_Max[(int)eType.DEF] = max_up_def;
	}
}
