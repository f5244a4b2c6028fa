/*
 * Holds one level row: the level number plus, for each of six grades, a bonus exp and an exp
 * needed to level up. The constructor and GetObjectData round-trip these thirteen fields with
 * index and version under keys spelled like the fields. Load_Late then copies the twelve per-grade
 * values into two arrays indexed by grade. GetObjectData does not write those arrays, so they hold
 * zeros until Load_Late runs.
 */
using System;
using System.Runtime.Serialization;
using CodeStage.AntiCheat.ObscuredTypes;

[Serializable]
public class P3TILevel : P3TIBase
{
	public int level;
	public int grade1_bonus_exp;
	public int grade2_bonus_exp;
	public int grade3_bonus_exp;
	public int grade4_bonus_exp;
	public int grade5_bonus_exp;
	public int grade6_bonus_exp;

	public int require_exp_for_levelup_grade1;
	public int require_exp_for_levelup_grade2;
	public int require_exp_for_levelup_grade3;
	public int require_exp_for_levelup_grade4;
	public int require_exp_for_levelup_grade5;
	public int require_exp_for_levelup_grade6;

	/// <summary>
	/// With seven slots, grade n reads slot n directly. Slot 0 is never set here and stays 0, and
	/// an index of 7 or more throws IndexOutOfRangeException.
	/// </summary>
	[NonSerialized]
	public int[] aLevelUpExpByGrade = new int[7];          // index = grade(1~6)

	[NonSerialized]
	public int[] aGradeBonusExps = new int[7];			// index = grade(1~6)

	public P3TILevel ()		// 사용 금지..
	{
		
	}

	/// <summary>
	/// Reads the same fifteen keys GetObjectData writes; a key missing from the data makes GetValue
	/// throw SerializationException.
	/// </summary>
	private P3TILevel (SerializationInfo info, StreamingContext context)
	{
		index = (int)info.GetValue("index", typeof(int));
		version = (int)info.GetValue("version", typeof(int));
		level = (int)info.GetValue("level", typeof(int));
		grade1_bonus_exp = (int)info.GetValue("grade1_bonus_exp", typeof(int));
		grade2_bonus_exp = (int)info.GetValue("grade2_bonus_exp", typeof(int));
		grade3_bonus_exp = (int)info.GetValue("grade3_bonus_exp", typeof(int));
		grade4_bonus_exp = (int)info.GetValue("grade4_bonus_exp", typeof(int));
		grade5_bonus_exp = (int)info.GetValue("grade5_bonus_exp", typeof(int));
		grade6_bonus_exp = (int)info.GetValue("grade6_bonus_exp", typeof(int));
		require_exp_for_levelup_grade1 = (int)info.GetValue("require_exp_for_levelup_grade1", typeof(int));
		require_exp_for_levelup_grade2 = (int)info.GetValue("require_exp_for_levelup_grade2", typeof(int));
		require_exp_for_levelup_grade3 = (int)info.GetValue("require_exp_for_levelup_grade3", typeof(int));
		require_exp_for_levelup_grade4 = (int)info.GetValue("require_exp_for_levelup_grade4", typeof(int));
		require_exp_for_levelup_grade5 = (int)info.GetValue("require_exp_for_levelup_grade5", typeof(int));
		require_exp_for_levelup_grade6 = (int)info.GetValue("require_exp_for_levelup_grade6", typeof(int));
	}

	public override void GetObjectData (SerializationInfo info, StreamingContext context)
	{
		info.AddValue ("index", index);
		info.AddValue ("version", version);
		info.AddValue ("level", level);
		info.AddValue ("grade1_bonus_exp", grade1_bonus_exp);
		info.AddValue ("grade2_bonus_exp", grade2_bonus_exp);
		info.AddValue ("grade3_bonus_exp", grade3_bonus_exp);
		info.AddValue ("grade4_bonus_exp", grade4_bonus_exp);
		info.AddValue ("grade5_bonus_exp", grade5_bonus_exp);
		info.AddValue ("grade6_bonus_exp", grade6_bonus_exp);
		info.AddValue ("require_exp_for_levelup_grade1", require_exp_for_levelup_grade1);
		info.AddValue ("require_exp_for_levelup_grade2", require_exp_for_levelup_grade2);
		info.AddValue ("require_exp_for_levelup_grade3", require_exp_for_levelup_grade3);
		info.AddValue ("require_exp_for_levelup_grade4", require_exp_for_levelup_grade4);
		info.AddValue ("require_exp_for_levelup_grade5", require_exp_for_levelup_grade5);
		info.AddValue ("require_exp_for_levelup_grade6", require_exp_for_levelup_grade6);
	}

	/// <summary>
	/// Copies fields, so it must follow loading. For example, require_exp_for_levelup_grade4 goes
	/// to aLevelUpExpByGrade[4] and grade4_bonus_exp to aGradeBonusExps[4]; calling it again just
	/// rewrites the same slots.
	/// </summary>
	public override void Load_Late ()
	{
		aLevelUpExpByGrade[1] = require_exp_for_levelup_grade1;
		aLevelUpExpByGrade[2] = require_exp_for_levelup_grade2;
		aLevelUpExpByGrade[3] = require_exp_for_levelup_grade3;
		aLevelUpExpByGrade[4] = require_exp_for_levelup_grade4;
		aLevelUpExpByGrade[5] = require_exp_for_levelup_grade5;
		aLevelUpExpByGrade[6] = require_exp_for_levelup_grade6;

		aGradeBonusExps[1] = grade1_bonus_exp;
		aGradeBonusExps[2] = grade2_bonus_exp;
		aGradeBonusExps[3] = grade3_bonus_exp;
		aGradeBonusExps[4] = grade4_bonus_exp;
		aGradeBonusExps[5] = grade5_bonus_exp;
		aGradeBonusExps[6] = grade6_bonus_exp;
		
	}
	
}
