/*
 * Holds one skill-learn record with cost, chance, chance-scope and jewel values for grades 1 to 6,
 * each kept in its own field and serialized under its own key. After loading, Load_Late copies
 * these 24 per-grade fields into four seven-slot arrays, so callers can index by grade number
 * directly. GetObjectData does not write the arrays, and only Load_Late fills them.
 */
using System;
using System.Runtime.Serialization;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Class P3TISkillLearn
/// </summary>
[System.Serializable]
public class P3TISkillLearn : P3TIBase
{
	public int			grade;
	public int			effect_type;
	/// <summary>
	/// The per-grade fields run from 1 to 6 with no grade 0; the arrays below keep that numbering.
	/// </summary>
	public int			cost_grade1;
	public int			chance_grade1;
	public int			chance_scope_grade1;
	public int			cost_grade2;
	public int			chance_grade2;
	public int			chance_scope_grade2;
	public int			cost_grade3;
	public int			chance_grade3;
	public int			chance_scope_grade3;
	public int			cost_grade4;
	public int			chance_grade4;
	public int			chance_scope_grade4;
	public int			cost_grade5;
	public int			chance_grade5;
	public int			chance_scope_grade5;
	public int			cost_grade6;
	public int			chance_grade6;
	public int			chance_scope_grade6;
	public int			jewel_grade1;
	public int			jewel_grade2;
	public int			jewel_grade3;
	public int			jewel_grade4;
	public int			jewel_grade5;
	public int			jewel_grade6;
	/// <summary>
	/// Seven slots so that grade n maps to slot n; slot 0 is never set and stays 0. The field
	/// initializer also runs in the private serialization constructor, so the arrays exist after
	/// loading but hold zeros until Load_Late runs.
	/// </summary>
	[NonSerialized]
	public int[] aCostByGrade = new int[7];
	[NonSerialized]
	public int[] aChanceByGrade = new int[7];
	[NonSerialized]
	public int[] aChanceScopeByGrade = new int[7];
	[NonSerialized]
	public int[] aJewelByGrade = new int[7];

	// Use this for initialization
	public P3TISkillLearn()
	{
	}

	/// <summary>
	/// Missing keys make GetValue throw SerializationException; the four arrays are not read here.
	/// </summary>
	private P3TISkillLearn (SerializationInfo info, StreamingContext context)   
	{ 
		index			= (int)info.GetValue("index", typeof(int));
		version			= (int)info.GetValue("version", typeof(int));
		grade			= (int)info.GetValue("grade", typeof(int));
		effect_type		= (int)info.GetValue("effect_type", typeof(int));
		cost_grade1		= (int)info.GetValue("cost_grade1", typeof(int));
		chance_grade1		= (int)info.GetValue("chance_grade1", typeof(int));
		chance_scope_grade1		= (int)info.GetValue("chance_scope_grade1", typeof(int));
		cost_grade2		= (int)info.GetValue("cost_grade2", typeof(int));
		chance_grade2		= (int)info.GetValue("chance_grade2", typeof(int));
		chance_scope_grade2		= (int)info.GetValue("chance_scope_grade2", typeof(int));
		cost_grade3		= (int)info.GetValue("cost_grade3", typeof(int));
		chance_grade3		= (int)info.GetValue("chance_grade3", typeof(int));
		chance_scope_grade3		= (int)info.GetValue("chance_scope_grade3", typeof(int));
		cost_grade4		= (int)info.GetValue("cost_grade4", typeof(int));
		chance_grade4		= (int)info.GetValue("chance_grade4", typeof(int));
		chance_scope_grade4		= (int)info.GetValue("chance_scope_grade4", typeof(int));
		cost_grade5		= (int)info.GetValue("cost_grade5", typeof(int));
		chance_grade5		= (int)info.GetValue("chance_grade5", typeof(int));
		chance_scope_grade5		= (int)info.GetValue("chance_scope_grade5", typeof(int));
		cost_grade6		= (int)info.GetValue("cost_grade6", typeof(int));
		chance_grade6		= (int)info.GetValue("chance_grade6", typeof(int));
		chance_scope_grade6		= (int)info.GetValue("chance_scope_grade6", typeof(int));
		jewel_grade1		= (int)info.GetValue("jewel_grade1", typeof(int));
		jewel_grade2		= (int)info.GetValue("jewel_grade2", typeof(int));
		jewel_grade3		= (int)info.GetValue("jewel_grade3", typeof(int));
		jewel_grade4		= (int)info.GetValue("jewel_grade4", typeof(int));
		jewel_grade5		= (int)info.GetValue("jewel_grade5", typeof(int));
		jewel_grade6		= (int)info.GetValue("jewel_grade6", typeof(int));
	} 

	/// <summary>
	/// Writes 28 keys (index, version, grade, effect_type and the 24 per-grade values) and leaves
	/// out the derived arrays, which Load_Late rebuilds.
	/// </summary>
	public override void GetObjectData(SerializationInfo info, StreamingContext context) 
	{ 
		info.AddValue("index", index);
		info.AddValue("version", version);
		info.AddValue("grade", grade);
		info.AddValue("effect_type", effect_type);
		info.AddValue("cost_grade1", cost_grade1);
		info.AddValue("chance_grade1", chance_grade1);
		info.AddValue("chance_scope_grade1", chance_scope_grade1);
		info.AddValue("cost_grade2", cost_grade2);
		info.AddValue("chance_grade2", chance_grade2);
		info.AddValue("chance_scope_grade2", chance_scope_grade2);
		info.AddValue("cost_grade3", cost_grade3);
		info.AddValue("chance_grade3", chance_grade3);
		info.AddValue("chance_scope_grade3", chance_scope_grade3);
		info.AddValue("cost_grade4", cost_grade4);
		info.AddValue("chance_grade4", chance_grade4);
		info.AddValue("chance_scope_grade4", chance_scope_grade4);
		info.AddValue("cost_grade5", cost_grade5);
		info.AddValue("chance_grade5", chance_grade5);
		info.AddValue("chance_scope_grade5", chance_scope_grade5);
		info.AddValue("cost_grade6", cost_grade6);
		info.AddValue("chance_grade6", chance_grade6);
		info.AddValue("chance_scope_grade6", chance_scope_grade6);
		info.AddValue("jewel_grade1", jewel_grade1);
		info.AddValue("jewel_grade2", jewel_grade2);
		info.AddValue("jewel_grade3", jewel_grade3);
		info.AddValue("jewel_grade4", jewel_grade4);
		info.AddValue("jewel_grade5", jewel_grade5);
		info.AddValue("jewel_grade6", jewel_grade6);
	}

	/// <summary>
	/// Copies each grade's four values into slot n of the matching array; for example, cost_grade3
	/// lands in aCostByGrade[3]. It only overwrites, so calling it again gives the same result, and
	/// it must run again after any per-grade field changes. Reading a grade above 6 from these
	/// arrays throws IndexOutOfRangeException.
	/// </summary>
	public override void Load_Late()
	{
		aCostByGrade[1] = cost_grade1;
		aCostByGrade[2] = cost_grade2;
		aCostByGrade[3] = cost_grade3;
		aCostByGrade[4] = cost_grade4;
		aCostByGrade[5] = cost_grade5;
		aCostByGrade[6] = cost_grade6;
		aChanceByGrade[1] = chance_grade1;
		aChanceByGrade[2] = chance_grade2;
		aChanceByGrade[3] = chance_grade3;
		aChanceByGrade[4] = chance_grade4;
		aChanceByGrade[5] = chance_grade5;
		aChanceByGrade[6] = chance_grade6;
		// Chance-scope values follow the same grade-to-slot mapping as the cost and chance arrays
		// above.
		aChanceScopeByGrade[1] = chance_scope_grade1;
		aChanceScopeByGrade[2] = chance_scope_grade2;
		aChanceScopeByGrade[3] = chance_scope_grade3;
		aChanceScopeByGrade[4] = chance_scope_grade4;
		aChanceScopeByGrade[5] = chance_scope_grade5;
		aChanceScopeByGrade[6] = chance_scope_grade6;
		// Jewel values fill slots 1 to 6 last, and slot 0 stays 0 as in the other arrays.
		aJewelByGrade[1] = jewel_grade1;
		aJewelByGrade[2] = jewel_grade2;
		aJewelByGrade[3] = jewel_grade3;
		aJewelByGrade[4] = jewel_grade4;
		aJewelByGrade[5] = jewel_grade5;
		aJewelByGrade[6] = jewel_grade6;
	}
}
