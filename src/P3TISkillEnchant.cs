/*
 * Holds one skill-enchant record: grade, effect type, gold, SP and element costs, and three
 * obscured modifiers. It round-trips through a SerializationInfo by string key, with the private
 * constructor reading exactly the keys GetObjectData writes, and Load_Late derives nothing for
 * this type.
 */
using System;
using System.Runtime.Serialization;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Class P3TISkillEnchant
/// </summary>
[System.Serializable]
public class P3TISkillEnchant : P3TIBase
{
	public int					grade;
	public int					effect_type;
	public int					enchant;
	public int					gold_cost;
	public int					sp_cost;
	public int					element_cost;
	/// <summary>
	/// ObscuredFloat values are stored as plain floats, so they are read with typeof(float),
	/// unboxed to float and then wrapped again.
	/// </summary>
	public ObscuredFloat		skill_cooltime_decrease_value;
	public ObscuredInt			skill_turn_increase_value;
	public ObscuredFloat		skill_rate_increase_value;

	// Use this for initialization
	public P3TISkillEnchant()
	{
	}

	/// <summary>
	/// Each GetValue throws SerializationException if its key is absent, so every key below must be
	/// present in the stored data.
	/// </summary>
	private P3TISkillEnchant (SerializationInfo info, StreamingContext context)   
	{ 
		index						= (int)info.GetValue("index", typeof(int));
		version						= (int)info.GetValue("version", typeof(int));
		grade						= (int)info.GetValue("grade", typeof(int));
		effect_type					= (int)info.GetValue("effect_type", typeof(int));
		enchant						= (int)info.GetValue("enchant", typeof(int));
		gold_cost					= (int)info.GetValue("gold_cost", typeof(int));
		sp_cost						= (int)info.GetValue("sp_cost", typeof(int));
		element_cost				= (int)info.GetValue("element_cost", typeof(int));
		skill_cooltime_decrease_value = (ObscuredFloat)(float) info.GetValue("skill_cooltime_decrease_value", typeof(float));
		skill_turn_increase_value = (ObscuredInt)(int) info.GetValue("skill_turn_increase_value", typeof(int));
		skill_rate_increase_value = (ObscuredFloat)(float) info.GetValue("skill_rate_increase_value", typeof(float));
	} 

	public override void GetObjectData(SerializationInfo info, StreamingContext context) 
	{ 
		info.AddValue("index", index);
		info.AddValue("version", version);
		info.AddValue("grade", grade);
		info.AddValue("effect_type", effect_type);
		info.AddValue("enchant", enchant);
		info.AddValue("gold_cost", gold_cost);
		info.AddValue("sp_cost", sp_cost);
		info.AddValue("element_cost", element_cost);
		// The float cast makes the stored type match the typeof(float) lookup in the constructor;
		// the Int32 cast on the next line does the same for the ObscuredInt.
		info.AddValue("skill_cooltime_decrease_value", (float) skill_cooltime_decrease_value);
		info.AddValue("skill_turn_increase_value", (Int32)skill_turn_increase_value);
		info.AddValue("skill_rate_increase_value", (float) skill_rate_increase_value);
	}

	/// <summary>
	/// Nothing to derive after loading; all fields are used as stored.
	/// </summary>
	public override void Load_Late()
	{
	}
}
