/*
 * Holds one row of enchant data: a grade, six success rates keyed by material grade, two cost
 * values, and max, middle and min bonus values for six combat stats in both flat and rate form.
 * The deserialization constructor and GetObjectData read and write the flat fields under matching
 * string keys. Load_Late then copies those fields into three lookup arrays so a grade or stat
 * number can pick a value without naming a field. GetObjectData does not write the arrays, so they
 * hold zeros until Load_Late runs.
 */
using System;
using System.Runtime.Serialization;
using CodeStage.AntiCheat.ObscuredTypes;

[Serializable]
public class P3TIItemEnchant : P3TIBase
{
	/// <summary>
	/// Saved and loaded under the "grade" key, but Load_Late does not copy it into any array.
	/// </summary>
	public ObscuredInt grade;

	/// <summary>
	/// Only grade1 is an ObscuredInt; grades 2 to 6 are plain ints. Load_Late stores all six into
	/// ObscuredInt slots through the implicit conversion from int.
	/// </summary>
	public ObscuredInt item_enchant_success_rate_grade1;
	public int item_enchant_success_rate_grade2;
	public int item_enchant_success_rate_grade3;
	public int item_enchant_success_rate_grade4;
	public int item_enchant_success_rate_grade5;
	public int item_enchant_success_rate_grade6;

	/// <summary>
	/// Both cost values are only stored and round-tripped here; nothing in this class combines
	/// them.
	/// </summary>
	public int item_enchant_default_cost;
	public int item_enchant_add_cost;

	/// <summary>
	/// Each stat has three tiers. Load_Late puts max in column 3, middle in column 2 and min in
	/// column 1 of aBonusCombatStat, so bonus_hp_max ends up at [1,3].
	/// </summary>
	public ObscuredInt bonus_hp_max;
	public ObscuredInt bonus_hp_middle;
	public ObscuredInt bonus_hp_min;


	public ObscuredInt bonus_att_max;
	public ObscuredInt bonus_att_middle;
	public ObscuredInt bonus_att_min;


	public ObscuredInt bonus_def_max;
	public ObscuredInt bonus_def_middle;
	public ObscuredInt bonus_def_min;


	public ObscuredInt bonus_cri_max;
	public ObscuredInt bonus_cri_middle;
	public ObscuredInt bonus_cri_min;

	public ObscuredInt bonus_evade_max;
	public ObscuredInt bonus_evade_middle;
	public ObscuredInt bonus_evade_min;

	/// <summary>
	/// These are declared after cri and evade, but Load_Late gives attack speed stat row 4 and
	/// moves cri to row 5 and evade to row 6. The field order here is therefore not the array row
	/// order.
	/// </summary>
	public ObscuredInt bonus_attack_speed_max;
	public ObscuredInt bonus_attack_speed_middle;
	public ObscuredInt bonus_attack_speed_min;

	/// <summary>
	/// The _rate fields mirror the flat bonus fields one for one and land in aBonusCombatStatRate
	/// at the same [stat, tier] positions; for example, bonus_def_middle_rate goes to [3,2].
	/// </summary>
	public ObscuredInt bonus_hp_max_rate;
	public ObscuredInt bonus_hp_middle_rate;
	public ObscuredInt bonus_hp_min_rate;


	public ObscuredInt bonus_att_max_rate;
	public ObscuredInt bonus_att_middle_rate;
	public ObscuredInt bonus_att_min_rate;


	public ObscuredInt bonus_def_max_rate;
	public ObscuredInt bonus_def_middle_rate;
	public ObscuredInt bonus_def_min_rate;


	public ObscuredInt bonus_cri_max_rate;
	public ObscuredInt bonus_cri_middle_rate;
	public ObscuredInt bonus_cri_min_rate;

	public ObscuredInt bonus_evade_max_rate;
	public ObscuredInt bonus_evade_middle_rate;
	public ObscuredInt bonus_evade_min_rate;

	public ObscuredInt bonus_attack_speed_max_rate;
	public ObscuredInt bonus_attack_speed_middle_rate;
	public ObscuredInt bonus_attack_speed_min_rate;

	/// <summary>
	/// Has seven slots so grades 1 to 6 index directly; Load_Late fills slots 1 to 6 and slot 0
	/// stays zero. GetObjectData leaves it out, so it is rebuilt from the flat fields rather than
	/// saved.
	/// </summary>
	[NonSerialized]
	public ObscuredInt[] aSuccessRateByMaterialGrade = new ObscuredInt[7];


	// [stat][grade]
	[NonSerialized]
	public ObscuredInt[,] aBonusCombatStat = new ObscuredInt[8,4];

	/// <summary>
	/// Shares the 8 by 4 layout of aBonusCombatStat. Load_Late fills rows 1 to 6 and columns 1 to
	/// 3, leaving row 0, row 7 and column 0 at zero, so stat 7 or tier 0 reads zero rather than
	/// throwing.
	/// </summary>
	[NonSerialized]
	public ObscuredInt[,] aBonusCombatStatRate = new ObscuredInt[8,4];

	/// <summary>
	/// Leaves every field at its default and both arrays at zero until the fields are assigned and
	/// Load_Late is called.
	/// </summary>
	public P3TIItemEnchant ()		// 사용 금지..
	{
		
	}

	/// <summary>
	/// The formatter calls this on load. Each key is read as int and converted implicitly into the
	/// ObscuredInt or int field. A missing key makes GetValue throw SerializationException, so
	/// every key read here must have been written by GetObjectData under the same spelling.
	/// </summary>
	private P3TIItemEnchant (SerializationInfo info, StreamingContext context)
	{
		// index and version are inherited rather than declared here; reading them alongside the
		// row data lets the base state round-trip too.
		index = (int)info.GetValue("index", typeof(int));
		version = (int)info.GetValue("version", typeof(int));
		grade = (int)info.GetValue("grade", typeof(int));

		item_enchant_success_rate_grade1 = (int)info.GetValue("item_enchant_success_rate_grade1", typeof(int));
		item_enchant_success_rate_grade2 = (int)info.GetValue("item_enchant_success_rate_grade2", typeof(int));
		item_enchant_success_rate_grade3 = (int)info.GetValue("item_enchant_success_rate_grade3", typeof(int));
		item_enchant_success_rate_grade4 = (int)info.GetValue("item_enchant_success_rate_grade4", typeof(int));
		item_enchant_success_rate_grade5 = (int)info.GetValue("item_enchant_success_rate_grade5", typeof(int));
		item_enchant_success_rate_grade6 = (int)info.GetValue("item_enchant_success_rate_grade6", typeof(int));

		item_enchant_default_cost = (int)info.GetValue("item_enchant_default_cost", typeof(int));
		item_enchant_add_cost = (int)info.GetValue("item_enchant_add_cost", typeof(int));


		bonus_hp_max = (int)info.GetValue("bonus_hp_max", typeof(int));
		bonus_hp_middle = (int)info.GetValue("bonus_hp_middle", typeof(int));
		bonus_hp_min = (int)info.GetValue("bonus_hp_min", typeof(int));

		bonus_att_max = (int)info.GetValue("bonus_att_max", typeof(int));
		bonus_att_middle = (int)info.GetValue("bonus_att_middle", typeof(int));
		bonus_att_min = (int)info.GetValue("bonus_att_min", typeof(int));

		bonus_def_max = (int)info.GetValue("bonus_def_max", typeof(int));
		bonus_def_middle = (int)info.GetValue("bonus_def_middle", typeof(int));
		bonus_def_min = (int)info.GetValue("bonus_def_min", typeof(int));

		bonus_cri_max = (int)info.GetValue("bonus_cri_max", typeof(int));
		bonus_cri_middle = (int)info.GetValue("bonus_cri_middle", typeof(int));
		bonus_cri_min = (int)info.GetValue("bonus_cri_min", typeof(int));

		bonus_evade_max = (int)info.GetValue("bonus_evade_max", typeof(int));
		bonus_evade_middle = (int)info.GetValue("bonus_evade_middle", typeof(int));
		bonus_evade_min = (int)info.GetValue("bonus_evade_min", typeof(int));

		bonus_attack_speed_max = (int)info.GetValue("bonus_attack_speed_max", typeof(int));
		bonus_attack_speed_middle = (int)info.GetValue("bonus_attack_speed_middle", typeof(int));
		bonus_attack_speed_min = (int)info.GetValue("bonus_attack_speed_min", typeof(int));


		bonus_hp_max_rate = (int)info.GetValue("bonus_hp_max_rate", typeof(int));
		bonus_hp_middle_rate = (int)info.GetValue("bonus_hp_middle_rate", typeof(int));
		bonus_hp_min_rate = (int)info.GetValue("bonus_hp_min_rate", typeof(int));

		bonus_att_max_rate = (int)info.GetValue("bonus_att_max_rate", typeof(int));
		bonus_att_middle_rate = (int)info.GetValue("bonus_att_middle_rate", typeof(int));
		bonus_att_min_rate = (int)info.GetValue("bonus_att_min_rate", typeof(int));

		bonus_def_max_rate = (int)info.GetValue("bonus_def_max_rate", typeof(int));
		bonus_def_middle_rate = (int)info.GetValue("bonus_def_middle_rate", typeof(int));
		bonus_def_min_rate = (int)info.GetValue("bonus_def_min_rate", typeof(int));

		bonus_cri_max_rate = (int)info.GetValue("bonus_cri_max_rate", typeof(int));
		bonus_cri_middle_rate = (int)info.GetValue("bonus_cri_middle_rate", typeof(int));
		bonus_cri_min_rate = (int)info.GetValue("bonus_cri_min_rate", typeof(int));

		bonus_evade_max_rate = (int)info.GetValue("bonus_evade_max_rate", typeof(int));
		bonus_evade_middle_rate = (int)info.GetValue("bonus_evade_middle_rate", typeof(int));
		bonus_evade_min_rate = (int)info.GetValue("bonus_evade_min_rate", typeof(int));

		bonus_attack_speed_max_rate = (int)info.GetValue("bonus_attack_speed_max_rate", typeof(int));
		bonus_attack_speed_middle_rate = (int)info.GetValue("bonus_attack_speed_middle_rate", typeof(int));
		bonus_attack_speed_min_rate = (int)info.GetValue("bonus_attack_speed_min_rate", typeof(int));

	}

	/// <summary>
	/// Writes the same 47 keys the constructor reads. SerializationInfo looks values up by name, so
	/// the order of these calls does not need to match the constructor's order.
	/// </summary>
	public override void GetObjectData (SerializationInfo info, StreamingContext context)
	{
		info.AddValue ("index", index);
		info.AddValue ("version", version);
		info.AddValue ("grade", grade);

		info.AddValue ("item_enchant_success_rate_grade1", item_enchant_success_rate_grade1);
		info.AddValue ("item_enchant_success_rate_grade2", item_enchant_success_rate_grade2);
		info.AddValue ("item_enchant_success_rate_grade3", item_enchant_success_rate_grade3);
		info.AddValue ("item_enchant_success_rate_grade4", item_enchant_success_rate_grade4);
		info.AddValue ("item_enchant_success_rate_grade5", item_enchant_success_rate_grade5);
		info.AddValue ("item_enchant_success_rate_grade6", item_enchant_success_rate_grade6);

		info.AddValue ("item_enchant_default_cost", item_enchant_default_cost);
		info.AddValue ("item_enchant_add_cost", item_enchant_add_cost);


		info.AddValue ("bonus_hp_max", bonus_hp_max);
		info.AddValue ("bonus_hp_middle", bonus_hp_middle);
		info.AddValue ("bonus_hp_min", bonus_hp_min);

		info.AddValue ("bonus_att_max", bonus_att_max);
		info.AddValue ("bonus_att_middle", bonus_att_middle);
		info.AddValue ("bonus_att_min", bonus_att_min);

		info.AddValue ("bonus_def_max", bonus_def_max);
		info.AddValue ("bonus_def_middle", bonus_def_middle);
		info.AddValue ("bonus_def_min", bonus_def_min);

		info.AddValue ("bonus_cri_max", bonus_cri_max);
		info.AddValue ("bonus_cri_middle", bonus_cri_middle);
		info.AddValue ("bonus_cri_min", bonus_cri_min);

		info.AddValue ("bonus_evade_max", bonus_evade_max);
		info.AddValue ("bonus_evade_middle", bonus_evade_middle);
		info.AddValue ("bonus_evade_min", bonus_evade_min);

		info.AddValue ("bonus_attack_speed_max", bonus_attack_speed_max);
		info.AddValue ("bonus_attack_speed_middle", bonus_attack_speed_middle);
		info.AddValue ("bonus_attack_speed_min", bonus_attack_speed_min);

		info.AddValue ("bonus_hp_max_rate", bonus_hp_max_rate);
		info.AddValue ("bonus_hp_middle_rate", bonus_hp_middle_rate);
		info.AddValue ("bonus_hp_min_rate", bonus_hp_min_rate);

		info.AddValue ("bonus_att_max_rate", bonus_att_max_rate);
		info.AddValue ("bonus_att_middle_rate", bonus_att_middle_rate);
		info.AddValue ("bonus_att_min_rate", bonus_att_min_rate);

		info.AddValue ("bonus_def_max_rate", bonus_def_max_rate);
		info.AddValue ("bonus_def_middle_rate", bonus_def_middle_rate);
		info.AddValue ("bonus_def_min_rate", bonus_def_min_rate);

		info.AddValue ("bonus_cri_max_rate", bonus_cri_max_rate);
		info.AddValue ("bonus_cri_middle_rate", bonus_cri_middle_rate);
		info.AddValue ("bonus_cri_min_rate", bonus_cri_min_rate);

		info.AddValue ("bonus_evade_max_rate", bonus_evade_max_rate);
		info.AddValue ("bonus_evade_middle_rate", bonus_evade_middle_rate);
		info.AddValue ("bonus_evade_min_rate", bonus_evade_min_rate);

		info.AddValue ("bonus_attack_speed_max_rate", bonus_attack_speed_max_rate);
		info.AddValue ("bonus_attack_speed_middle_rate", bonus_attack_speed_middle_rate);
		info.AddValue ("bonus_attack_speed_min_rate", bonus_attack_speed_min_rate);
	}

	/// <summary>
	/// Copies the fields and never touches serialized data, so it must run after loading; a second
	/// call just overwrites the same slots with current values. Stat rows are hp 1, att 2, def 3,
	/// attack speed 4, cri 5 and evade 6; tier columns are min 1, middle 2 and max 3.
	/// </summary>
	public override void Load_Late ()
	{
		// Material grade n goes to slot n; for example, item_enchant_success_rate_grade3 goes to
		// slot 3.
		aSuccessRateByMaterialGrade [1] = item_enchant_success_rate_grade1;
		aSuccessRateByMaterialGrade [2] = item_enchant_success_rate_grade2;
		aSuccessRateByMaterialGrade [3] = item_enchant_success_rate_grade3;
		aSuccessRateByMaterialGrade [4] = item_enchant_success_rate_grade4;
		aSuccessRateByMaterialGrade [5] = item_enchant_success_rate_grade5;
		aSuccessRateByMaterialGrade [6] = item_enchant_success_rate_grade6;

		aBonusCombatStat [1, 3] = bonus_hp_max;
		aBonusCombatStat [1, 2] = bonus_hp_middle;
		aBonusCombatStat [1, 1] = bonus_hp_min;

		aBonusCombatStat [2, 3] = bonus_att_max;
		aBonusCombatStat [2, 2] = bonus_att_middle;
		aBonusCombatStat [2, 1] = bonus_att_min;

		aBonusCombatStat [3, 3] = bonus_def_max;
		aBonusCombatStat [3, 2] = bonus_def_middle;
		aBonusCombatStat [3, 1] = bonus_def_min;

		// Attack speed takes row 4 here even though its fields come after cri and evade.
		aBonusCombatStat [4, 3] = bonus_attack_speed_max;
		aBonusCombatStat [4, 2] = bonus_attack_speed_middle;
		aBonusCombatStat [4, 1] = bonus_attack_speed_min;

		aBonusCombatStat [5, 3] = bonus_cri_max;
		aBonusCombatStat [5, 2] = bonus_cri_middle;
		aBonusCombatStat [5, 1] = bonus_cri_min;

		aBonusCombatStat [6, 3] = bonus_evade_max;
		aBonusCombatStat [6, 2] = bonus_evade_middle;
		aBonusCombatStat [6, 1] = bonus_evade_min;

		// Uses the same stat and tier numbering as aBonusCombatStat, so [s,t] names the same stat
		// and tier in both arrays.
		aBonusCombatStatRate [1, 3] = bonus_hp_max_rate;
		aBonusCombatStatRate [1, 2] = bonus_hp_middle_rate;
		aBonusCombatStatRate [1, 1] = bonus_hp_min_rate;

		aBonusCombatStatRate [2, 3] = bonus_att_max_rate;
		aBonusCombatStatRate [2, 2] = bonus_att_middle_rate;
		aBonusCombatStatRate [2, 1] = bonus_att_min_rate;

		aBonusCombatStatRate [3, 3] = bonus_def_max_rate;
		aBonusCombatStatRate [3, 2] = bonus_def_middle_rate;
		aBonusCombatStatRate [3, 1] = bonus_def_min_rate;

		aBonusCombatStatRate [4, 3] = bonus_attack_speed_max_rate;
		aBonusCombatStatRate [4, 2] = bonus_attack_speed_middle_rate;
		aBonusCombatStatRate [4, 1] = bonus_attack_speed_min_rate;

		aBonusCombatStatRate [5, 3] = bonus_cri_max_rate;
		aBonusCombatStatRate [5, 2] = bonus_cri_middle_rate;
		aBonusCombatStatRate [5, 1] = bonus_cri_min_rate;

		aBonusCombatStatRate [6, 3] = bonus_evade_max_rate;
		aBonusCombatStatRate [6, 2] = bonus_evade_middle_rate;
		aBonusCombatStatRate [6, 1] = bonus_evade_min_rate;
	}
	
}
