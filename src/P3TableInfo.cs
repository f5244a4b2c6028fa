/*
 * Defines table-row types that derive from P3TIBase, each holding public fields for one record and
 * able to round-trip through .NET's name-keyed SerializationInfo. Each type pairs a protected
 * (SerializationInfo, StreamingContext) constructor that reads values by key with a GetObjectData
 * that writes them, and the two must use identical key strings for a row to load back. The dungeon
 * super boss row also answers queries about its monster slots, by slot position or by monster
 * index, through ref parameters. The help row also copies its description text to and from a
 * P3TILSBase object.
 */
using System;
using System.Runtime.Serialization;
using CodeStage.AntiCheat.ObscuredTypes;
using ExitGames.Client.Photon;
using UnityEngine;

/// <summary>
/// One boss-dungeon row with eight monster slots named mob1 to mob8. Each slot has an index, grade,
/// battle scale, monster type, stat index, propensity id, level, enchant and propensity type. The
/// row also holds counts, reward chances paired with drop groups, element settings and tower
/// placement.
/// </summary>
[Serializable]
public class P3TIDungeonSuperBoss : P3TIBase
{
	/// <summary>
	/// Slot 1's settings; a value of zero or less here is what GetMonsterCount treats as an empty
	/// slot.
	/// </summary>
	public int mob1_index;

	public int mob1_grade;

	public float mob1_battle_scale;

	public int mob1_monster_type;

	public int mob1_stat_index;

	public int mob1_propensity_id;

	public int mob2_index;

	public int mob2_grade;

	public float mob2_battle_scale;

	public int mob2_monster_type;

	public int mob2_stat_index;

	public int mob2_propensity_id;

	public int mob3_index;

	public int mob3_grade;

	public float mob3_battle_scale;

	public int mob3_monster_type;

	public int mob3_stat_index;

	public int mob3_propensity_id;

	public int mob4_index;

	public int mob4_grade;

	public float mob4_battle_scale;

	public int mob4_monster_type;

	public int mob4_stat_index;

	public int mob4_propensity_id;

	public int mob5_index;

	public int mob5_grade;

	public float mob5_battle_scale;

	public int mob5_monster_type;

	public int mob5_stat_index;

	public int mob5_propensity_id;

	/// <summary>
	/// Only two count fields exist, for slots 1 and 2; none of the methods below read them.
	/// </summary>
	public int mob1_count;

	public int mob2_count;

	public int max_level;

	public int element_type;

	public int element_rate;

	/// <summary>
	/// Reward chances are paired with the drop group fields of the same number, reward1_chance with
	/// reward1_dropgroup and so on.
	/// </summary>
	public int reward1_chance;

	public int reward2_chance;

	public int reward3_chance;

	public int reward4_chance;

	public int reward5_chance;

	public int reward1_dropgroup;

	public int reward2_dropgroup;

	public int reward3_dropgroup;

	public int reward4_dropgroup;

	public int reward5_dropgroup;

	public int expire_time;

	public int mob1_level;

	public int mob2_level;

	public int mob3_level;

	public int mob4_level;

	public int mob5_level;

	public int mob1_enchant;

	public int mob2_enchant;

	public int mob3_enchant;

	public int mob4_enchant;

	public int mob5_enchant;

	public int mob1_propensity_type;

	public int mob2_propensity_type;

	public int mob3_propensity_type;

	public int mob4_propensity_type;

	public int mob5_propensity_type;

	public int icon;

	public int week;

	public int floor;

	public int tower_type;

	/// <summary>
	/// Slots 6 to 8 declare stat_index before battle_scale, unlike slots 1 to 5. Serialization goes
	/// by key name, so field declaration order has no effect on stored data.
	/// </summary>
	public int mob6_index;

	public int mob6_grade;

	public int mob6_stat_index;

	public int mob6_propensity_id;

	public float mob6_battle_scale;

	public int mob6_monster_type;

	public int mob7_index;

	public int mob7_grade;

	public int mob7_stat_index;

	public int mob7_propensity_id;

	public float mob7_battle_scale;

	public int mob7_monster_type;

	public int mob8_index;

	public int mob8_grade;

	public int mob8_stat_index;

	public int mob8_propensity_id;

	public float mob8_battle_scale;

	public int mob8_monster_type;

	public int mob6_level;

	public int mob7_level;

	public int mob8_level;

	public int mob6_enchant;

	public int mob7_enchant;

	public int mob8_enchant;

	public int mob6_propensity_type;

	public int mob7_propensity_type;

	public int mob8_propensity_type;

	/// <summary>
	/// The last key read by the constructor and written by GetObjectData.
	/// </summary>
	public int limit_battle_turn;

	public P3TIDungeonSuperBoss()
		: base()
	{
	}

	/// <summary>
	/// Rebuilds a row by looking up every key by name, so the order of these reads does not matter.
	/// Each key must be present: GetValue throws SerializationException for a missing name. Unlike
	/// P3TIGiantBossReward there is no empty-info guard here. GetValue converts the stored value to
	/// the requested type before the cast unboxes it.
	/// </summary>
	protected P3TIDungeonSuperBoss(SerializationInfo info, StreamingContext context)
	{
		// index and version are inherited fields, read here alongside the row's own data.
		index = (int)info.GetValue("index", typeof(int));
		version = (int)info.GetValue("version", typeof(int));
		mob1_index = (int)info.GetValue("mob1_index", typeof(int));
		mob1_grade = (int)info.GetValue("mob1_grade", typeof(int));
		mob1_battle_scale = (float)info.GetValue("mob1_battle_scale", typeof(float));
		mob1_monster_type = (int)info.GetValue("mob1_monster_type", typeof(int));
		mob1_stat_index = (int)info.GetValue("mob1_stat_index", typeof(int));
		mob1_propensity_id = (int)info.GetValue("mob1_propensity_id", typeof(int));
		mob2_index = (int)info.GetValue("mob2_index", typeof(int));
		mob2_grade = (int)info.GetValue("mob2_grade", typeof(int));
		mob2_battle_scale = (float)info.GetValue("mob2_battle_scale", typeof(float));
		mob2_monster_type = (int)info.GetValue("mob2_monster_type", typeof(int));
		mob2_stat_index = (int)info.GetValue("mob2_stat_index", typeof(int));
		mob2_propensity_id = (int)info.GetValue("mob2_propensity_id", typeof(int));
		mob3_index = (int)info.GetValue("mob3_index", typeof(int));
		mob3_grade = (int)info.GetValue("mob3_grade", typeof(int));
		mob3_battle_scale = (float)info.GetValue("mob3_battle_scale", typeof(float));
		mob3_monster_type = (int)info.GetValue("mob3_monster_type", typeof(int));
		mob3_stat_index = (int)info.GetValue("mob3_stat_index", typeof(int));
		mob3_propensity_id = (int)info.GetValue("mob3_propensity_id", typeof(int));
		mob4_index = (int)info.GetValue("mob4_index", typeof(int));
		mob4_grade = (int)info.GetValue("mob4_grade", typeof(int));
		mob4_battle_scale = (float)info.GetValue("mob4_battle_scale", typeof(float));
		mob4_monster_type = (int)info.GetValue("mob4_monster_type", typeof(int));
		mob4_stat_index = (int)info.GetValue("mob4_stat_index", typeof(int));
		mob4_propensity_id = (int)info.GetValue("mob4_propensity_id", typeof(int));
		mob5_index = (int)info.GetValue("mob5_index", typeof(int));
		mob5_grade = (int)info.GetValue("mob5_grade", typeof(int));
		mob5_battle_scale = (float)info.GetValue("mob5_battle_scale", typeof(float));
		mob5_monster_type = (int)info.GetValue("mob5_monster_type", typeof(int));
		mob5_stat_index = (int)info.GetValue("mob5_stat_index", typeof(int));
		mob5_propensity_id = (int)info.GetValue("mob5_propensity_id", typeof(int));
		mob1_count = (int)info.GetValue("mob1_count", typeof(int));
		mob2_count = (int)info.GetValue("mob2_count", typeof(int));
		max_level = (int)info.GetValue("max_level", typeof(int));
		element_type = (int)info.GetValue("element_type", typeof(int));
		element_rate = (int)info.GetValue("element_rate", typeof(int));
		reward1_chance = (int)info.GetValue("reward1_chance", typeof(int));
		reward2_chance = (int)info.GetValue("reward2_chance", typeof(int));
		reward3_chance = (int)info.GetValue("reward3_chance", typeof(int));
		reward4_chance = (int)info.GetValue("reward4_chance", typeof(int));
		reward5_chance = (int)info.GetValue("reward5_chance", typeof(int));
		reward1_dropgroup = (int)info.GetValue("reward1_dropgroup", typeof(int));
		reward2_dropgroup = (int)info.GetValue("reward2_dropgroup", typeof(int));
		reward3_dropgroup = (int)info.GetValue("reward3_dropgroup", typeof(int));
		reward4_dropgroup = (int)info.GetValue("reward4_dropgroup", typeof(int));
		reward5_dropgroup = (int)info.GetValue("reward5_dropgroup", typeof(int));
		expire_time = (int)info.GetValue("expire_time", typeof(int));
		mob1_level = (int)info.GetValue("mob1_level", typeof(int));
		mob2_level = (int)info.GetValue("mob2_level", typeof(int));
		mob3_level = (int)info.GetValue("mob3_level", typeof(int));
		mob4_level = (int)info.GetValue("mob4_level", typeof(int));
		mob5_level = (int)info.GetValue("mob5_level", typeof(int));
		mob1_enchant = (int)info.GetValue("mob1_enchant", typeof(int));
		mob2_enchant = (int)info.GetValue("mob2_enchant", typeof(int));
		mob3_enchant = (int)info.GetValue("mob3_enchant", typeof(int));
		mob4_enchant = (int)info.GetValue("mob4_enchant", typeof(int));
		mob5_enchant = (int)info.GetValue("mob5_enchant", typeof(int));
		mob1_propensity_type = (int)info.GetValue("mob1_propensity_type", typeof(int));
		mob2_propensity_type = (int)info.GetValue("mob2_propensity_type", typeof(int));
		mob3_propensity_type = (int)info.GetValue("mob3_propensity_type", typeof(int));
		mob4_propensity_type = (int)info.GetValue("mob4_propensity_type", typeof(int));
		mob5_propensity_type = (int)info.GetValue("mob5_propensity_type", typeof(int));
		icon = (int)info.GetValue("icon", typeof(int));
		week = (int)info.GetValue("week", typeof(int));
		floor = (int)info.GetValue("floor", typeof(int));
		tower_type = (int)info.GetValue("tower_type", typeof(int));
		mob6_index = (int)info.GetValue("mob6_index", typeof(int));
		mob6_grade = (int)info.GetValue("mob6_grade", typeof(int));
		mob6_battle_scale = (float)info.GetValue("mob6_battle_scale", typeof(float));
		mob6_monster_type = (int)info.GetValue("mob6_monster_type", typeof(int));
		mob6_stat_index = (int)info.GetValue("mob6_stat_index", typeof(int));
		mob6_propensity_id = (int)info.GetValue("mob6_propensity_id", typeof(int));
		mob7_index = (int)info.GetValue("mob7_index", typeof(int));
		mob7_grade = (int)info.GetValue("mob7_grade", typeof(int));
		mob7_battle_scale = (float)info.GetValue("mob7_battle_scale", typeof(float));
		mob7_monster_type = (int)info.GetValue("mob7_monster_type", typeof(int));
		mob7_stat_index = (int)info.GetValue("mob7_stat_index", typeof(int));
		mob7_propensity_id = (int)info.GetValue("mob7_propensity_id", typeof(int));
		mob8_index = (int)info.GetValue("mob8_index", typeof(int));
		mob8_grade = (int)info.GetValue("mob8_grade", typeof(int));
		mob8_battle_scale = (float)info.GetValue("mob8_battle_scale", typeof(float));
		mob8_monster_type = (int)info.GetValue("mob8_monster_type", typeof(int));
		mob8_stat_index = (int)info.GetValue("mob8_stat_index", typeof(int));
		mob8_propensity_id = (int)info.GetValue("mob8_propensity_id", typeof(int));
		mob6_level = (int)info.GetValue("mob6_level", typeof(int));
		mob7_level = (int)info.GetValue("mob7_level", typeof(int));
		mob8_level = (int)info.GetValue("mob8_level", typeof(int));
		mob6_enchant = (int)info.GetValue("mob6_enchant", typeof(int));
		mob7_enchant = (int)info.GetValue("mob7_enchant", typeof(int));
		mob8_enchant = (int)info.GetValue("mob8_enchant", typeof(int));
		mob6_propensity_type = (int)info.GetValue("mob6_propensity_type", typeof(int));
		mob7_propensity_type = (int)info.GetValue("mob7_propensity_type", typeof(int));
		mob8_propensity_type = (int)info.GetValue("mob8_propensity_type", typeof(int));
		limit_battle_turn = (int)info.GetValue("limit_battle_turn", typeof(int));
	}

	/// <summary>
	/// Writes the same key set the constructor reads, under identical strings. A field added to the
	/// class has to be added both here and in the constructor, or loading a saved row will throw or
	/// leave the field at its default.
	/// </summary>
	public override void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		info.AddValue("index", index);
		info.AddValue("version", version);
		info.AddValue("mob1_index", mob1_index);
		info.AddValue("mob1_grade", mob1_grade);
		info.AddValue("mob1_battle_scale", mob1_battle_scale);
		info.AddValue("mob1_monster_type", mob1_monster_type);
		info.AddValue("mob1_stat_index", mob1_stat_index);
		info.AddValue("mob1_propensity_id", mob1_propensity_id);
		info.AddValue("mob2_index", mob2_index);
		info.AddValue("mob2_grade", mob2_grade);
		info.AddValue("mob2_battle_scale", mob2_battle_scale);
		info.AddValue("mob2_monster_type", mob2_monster_type);
		info.AddValue("mob2_stat_index", mob2_stat_index);
		info.AddValue("mob2_propensity_id", mob2_propensity_id);
		info.AddValue("mob3_index", mob3_index);
		info.AddValue("mob3_grade", mob3_grade);
		info.AddValue("mob3_battle_scale", mob3_battle_scale);
		info.AddValue("mob3_monster_type", mob3_monster_type);
		info.AddValue("mob3_stat_index", mob3_stat_index);
		info.AddValue("mob3_propensity_id", mob3_propensity_id);
		info.AddValue("mob4_index", mob4_index);
		info.AddValue("mob4_grade", mob4_grade);
		info.AddValue("mob4_battle_scale", mob4_battle_scale);
		info.AddValue("mob4_monster_type", mob4_monster_type);
		info.AddValue("mob4_stat_index", mob4_stat_index);
		info.AddValue("mob4_propensity_id", mob4_propensity_id);
		info.AddValue("mob5_index", mob5_index);
		info.AddValue("mob5_grade", mob5_grade);
		info.AddValue("mob5_battle_scale", mob5_battle_scale);
		info.AddValue("mob5_monster_type", mob5_monster_type);
		info.AddValue("mob5_stat_index", mob5_stat_index);
		info.AddValue("mob5_propensity_id", mob5_propensity_id);
		info.AddValue("mob1_count", mob1_count);
		info.AddValue("mob2_count", mob2_count);
		info.AddValue("max_level", max_level);
		info.AddValue("element_type", element_type);
		info.AddValue("element_rate", element_rate);
		info.AddValue("reward1_chance", reward1_chance);
		info.AddValue("reward2_chance", reward2_chance);
		info.AddValue("reward3_chance", reward3_chance);
		info.AddValue("reward4_chance", reward4_chance);
		info.AddValue("reward5_chance", reward5_chance);
		info.AddValue("reward1_dropgroup", reward1_dropgroup);
		info.AddValue("reward2_dropgroup", reward2_dropgroup);
		info.AddValue("reward3_dropgroup", reward3_dropgroup);
		info.AddValue("reward4_dropgroup", reward4_dropgroup);
		info.AddValue("reward5_dropgroup", reward5_dropgroup);
		info.AddValue("expire_time", expire_time);
		info.AddValue("mob1_level", mob1_level);
		info.AddValue("mob2_level", mob2_level);
		info.AddValue("mob3_level", mob3_level);
		info.AddValue("mob4_level", mob4_level);
		info.AddValue("mob5_level", mob5_level);
		info.AddValue("mob1_enchant", mob1_enchant);
		info.AddValue("mob2_enchant", mob2_enchant);
		info.AddValue("mob3_enchant", mob3_enchant);
		info.AddValue("mob4_enchant", mob4_enchant);
		info.AddValue("mob5_enchant", mob5_enchant);
		info.AddValue("mob1_propensity_type", mob1_propensity_type);
		info.AddValue("mob2_propensity_type", mob2_propensity_type);
		info.AddValue("mob3_propensity_type", mob3_propensity_type);
		info.AddValue("mob4_propensity_type", mob4_propensity_type);
		info.AddValue("mob5_propensity_type", mob5_propensity_type);
		info.AddValue("icon", icon);
		info.AddValue("week", week);
		info.AddValue("floor", floor);
		info.AddValue("tower_type", tower_type);
		info.AddValue("mob6_index", mob6_index);
		info.AddValue("mob6_grade", mob6_grade);
		info.AddValue("mob6_battle_scale", mob6_battle_scale);
		info.AddValue("mob6_monster_type", mob6_monster_type);
		info.AddValue("mob6_stat_index", mob6_stat_index);
		info.AddValue("mob6_propensity_id", mob6_propensity_id);
		info.AddValue("mob7_index", mob7_index);
		info.AddValue("mob7_grade", mob7_grade);
		info.AddValue("mob7_battle_scale", mob7_battle_scale);
		info.AddValue("mob7_monster_type", mob7_monster_type);
		info.AddValue("mob7_stat_index", mob7_stat_index);
		info.AddValue("mob7_propensity_id", mob7_propensity_id);
		info.AddValue("mob8_index", mob8_index);
		info.AddValue("mob8_grade", mob8_grade);
		info.AddValue("mob8_battle_scale", mob8_battle_scale);
		info.AddValue("mob8_monster_type", mob8_monster_type);
		info.AddValue("mob8_stat_index", mob8_stat_index);
		info.AddValue("mob8_propensity_id", mob8_propensity_id);
		info.AddValue("mob6_level", mob6_level);
		info.AddValue("mob7_level", mob7_level);
		info.AddValue("mob8_level", mob8_level);
		info.AddValue("mob6_enchant", mob6_enchant);
		info.AddValue("mob7_enchant", mob7_enchant);
		info.AddValue("mob8_enchant", mob8_enchant);
		info.AddValue("mob6_propensity_type", mob6_propensity_type);
		info.AddValue("mob7_propensity_type", mob7_propensity_type);
		info.AddValue("mob8_propensity_type", mob8_propensity_type);
		info.AddValue("limit_battle_turn", limit_battle_turn);
	}

	/// <summary>
	/// Counts filled slots by testing mob1_index through mob5_index and adding one for each value
	/// above zero. Slots 6 to 8 are not examined. Example: indices 1001, 0, 1003, 0, -1 give 2.
	/// </summary>
	public int GetMonsterCount()
	{
		int num = 0;
		if (mob1_index > 0)
		{
			num++;
		}
		if (mob2_index > 0)
		{
			num++;
		}
		if (mob3_index > 0)
		{
			num++;
		}
		if (mob4_index > 0)
		{
			num++;
		}
		if (mob5_index > 0)
		{
			num++;
		}
		return num;
	}

	/// <summary>
	/// Selects a slot by zero-based position: 0 maps to mob1 and 7 maps to mob8. It returns that
	/// slot's battle scale, monster type and propensity type, not its propensity id. Any other
	/// itable_seq matches no case, so all ref arguments keep the values the caller passed.
	/// fieldscale is never assigned.
	/// </summary>
	public void GetOtherData(int itable_seq, ref float fieldscale, ref float battlescale, ref ObscuredInt monstertype, ref ObscuredInt propensityType)
	{
		switch (itable_seq)
		{
		// Example: itable_seq 2 falls to case 2 and reads the mob3 fields.
		case 0:
			battlescale = mob1_battle_scale;
			// The int field is converted to ObscuredInt by that type's implicit conversion from
			// int.
			monstertype = mob1_monster_type;
			propensityType = mob1_propensity_type;
			break;
		case 1:
			battlescale = mob2_battle_scale;
			monstertype = mob2_monster_type;
			propensityType = mob2_propensity_type;
			break;
		case 2:
			battlescale = mob3_battle_scale;
			monstertype = mob3_monster_type;
			propensityType = mob3_propensity_type;
			break;
		case 3:
			battlescale = mob4_battle_scale;
			monstertype = mob4_monster_type;
			propensityType = mob4_propensity_type;
			break;
		case 4:
			battlescale = mob5_battle_scale;
			monstertype = mob5_monster_type;
			propensityType = mob5_propensity_type;
			break;
		case 5:
			battlescale = mob6_battle_scale;
			monstertype = mob6_monster_type;
			propensityType = mob6_propensity_type;
			break;
		case 6:
			battlescale = mob7_battle_scale;
			monstertype = mob7_monster_type;
			propensityType = mob7_propensity_type;
			break;
		case 7:
			battlescale = mob8_battle_scale;
			monstertype = mob8_monster_type;
			propensityType = mob8_propensity_type;
			break;
		}
	}

	/// <summary>
	/// Selects a slot by matching MobIndex against each slot's index value in order from mob1 to
	/// mob8, and the first match wins. Example: if mob2_index and mob5_index are both 1001, asking
	/// for 1001 returns mob2's grade, scale, type, stat index and propensity id. If nothing
	/// matches, every ref argument keeps its incoming value. A MobIndex of 0 matches the first slot
	/// whose index is 0.
	/// </summary>
	public void GetMonsterData(int MobIndex, ref ObscuredInt MobGrade, ref float fieldscale, ref float battlescale, ref ObscuredInt monstertype, ref ObscuredInt StatIndex, ref ObscuredInt Propensity)
	{
		if (mob1_index == MobIndex)
		{
			MobGrade = mob1_grade;
			battlescale = mob1_battle_scale;
			monstertype = mob1_monster_type;
			StatIndex = mob1_stat_index;
			Propensity = mob1_propensity_id;
		}
		else if (mob2_index == MobIndex)
		{
			MobGrade = mob2_grade;
			battlescale = mob2_battle_scale;
			monstertype = mob2_monster_type;
			StatIndex = mob2_stat_index;
			Propensity = mob2_propensity_id;
		}
		else if (mob3_index == MobIndex)
		{
			MobGrade = mob3_grade;
			battlescale = mob3_battle_scale;
			monstertype = mob3_monster_type;
			StatIndex = mob3_stat_index;
			Propensity = mob3_propensity_id;
		}
		else if (mob4_index == MobIndex)
		{
			MobGrade = mob4_grade;
			battlescale = mob4_battle_scale;
			monstertype = mob4_monster_type;
			StatIndex = mob4_stat_index;
			Propensity = mob4_propensity_id;
		}
		else if (mob5_index == MobIndex)
		{
			MobGrade = mob5_grade;
			battlescale = mob5_battle_scale;
			monstertype = mob5_monster_type;
			StatIndex = mob5_stat_index;
			Propensity = mob5_propensity_id;
		}
		else if (mob6_index == MobIndex)
		{
			MobGrade = mob6_grade;
			battlescale = mob6_battle_scale;
			monstertype = mob6_monster_type;
			StatIndex = mob6_stat_index;
			Propensity = mob6_propensity_id;
		}
		else if (mob7_index == MobIndex)
		{
			MobGrade = mob7_grade;
			battlescale = mob7_battle_scale;
			monstertype = mob7_monster_type;
			StatIndex = mob7_stat_index;
			Propensity = mob7_propensity_id;
		}
		else if (mob8_index == MobIndex)
		{
			MobGrade = mob8_grade;
			battlescale = mob8_battle_scale;
			monstertype = mob8_monster_type;
			StatIndex = mob8_stat_index;
			Propensity = mob8_propensity_id;
		}
	}
}
/// <summary>
/// A three-field row: grade, convert_point and cost, serialized under keys named after the fields.
/// </summary>
[Serializable]
public class P3TIEtherConvert : P3TIBase
{
	public int grade;

	public int convert_point;

	public int cost;

	public P3TIEtherConvert()
		: base()
	{
	}

	/// <summary>
	/// Reads all five keys, including the inherited index and version; a missing key makes GetValue
	/// throw.
	/// </summary>
	protected P3TIEtherConvert(SerializationInfo info, StreamingContext context)
	{
		index = (int)info.GetValue("index", typeof(int));
		version = (int)info.GetValue("version", typeof(int));
		grade = (int)info.GetValue("grade", typeof(int));
		convert_point = (int)info.GetValue("convert_point", typeof(int));
		cost = (int)info.GetValue("cost", typeof(int));
	}

	public override void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		info.AddValue("index", index);
		info.AddValue("version", version);
		info.AddValue("grade", grade);
		info.AddValue("convert_point", convert_point);
		info.AddValue("cost", cost);
	}

	/// <summary>
	/// Overrides the base hook with an empty body, so calling it on this row does nothing.
	/// </summary>
	public override void Load_Late()
	{
	}
}
/// <summary>
/// A row with a name string and integer floor, slot, clear count and three reward values.
/// </summary>
public class P3TIFloorClearMission : P3TIBase
{
	public string name;

	public int floor_index;

	public int slot_index;

	public int clear_count;

	public int reward_gold;

	public int reward_jewel;

	public int reward_hero;

	public P3TIFloorClearMission()
		: base()
	{
	}

	/// <summary>
	/// Reads the name with a string cast, so a null stored under "name" comes back as null. The
	/// other keys are read as ints, and any absent key makes GetValue throw.
	/// </summary>
	protected P3TIFloorClearMission(SerializationInfo info, StreamingContext context)
	{
		index = (int)info.GetValue("index", typeof(int));
		version = (int)info.GetValue("version", typeof(int));
		name = (string)info.GetValue("name", typeof(string));
		floor_index = (int)info.GetValue("floor_index", typeof(int));
		slot_index = (int)info.GetValue("slot_index", typeof(int));
		clear_count = (int)info.GetValue("clear_count", typeof(int));
		reward_gold = (int)info.GetValue("reward_gold", typeof(int));
		reward_jewel = (int)info.GetValue("reward_jewel", typeof(int));
		reward_hero = (int)info.GetValue("reward_hero", typeof(int));
	}

	public void GetObjectData(SerializationInfo info, StreamingContext context)
	{
	}
}
/// <summary>
/// A row keyed by element type and giant boss level that points to a reward index.
/// </summary>
[Serializable]
public class P3TIGiantBossReward : P3TIBase
{
	public int element_type;

	public int giant_boss_level;

	public int reward_index;

	public P3TIGiantBossReward()
		: base()
	{
	}

	/// <summary>
	/// When the SerializationInfo holds no members at all, no keys are read. The row then keeps
	/// default values: index, version and all three fields stay 0. Otherwise all five keys must be
	/// present, because GetValue throws on a missing name.
	/// </summary>
	protected P3TIGiantBossReward(SerializationInfo info, StreamingContext context)
	{
		if (info.MemberCount != 0)
		{
			index = (int)info.GetValue("index", typeof(int));
			version = (int)info.GetValue("version", typeof(int));
			element_type = (int)info.GetValue("element_type", typeof(int));
			giant_boss_level = (int)info.GetValue("giant_boss_level", typeof(int));
			reward_index = (int)info.GetValue("reward_index", typeof(int));
		}
	}

	/// <summary>
	/// Always writes all five keys, so data this method produces satisfies the constructor's
	/// non-empty branch.
	/// </summary>
	public override void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		info.AddValue("index", index);
		info.AddValue("version", version);
		info.AddValue("element_type", element_type);
		info.AddValue("giant_boss_level", giant_boss_level);
		info.AddValue("reward_index", reward_index);
	}

	public override void Load_Late()
	{
	}
}
/// <summary>
/// A help-text row with main and sub strings, a base description and language-suffixed
/// descriptions. The suffixed fields are only serialized here. Of the text fields, only description
/// is used by NSL_description and the three LS methods.
/// </summary>
[Serializable]
public class P3TIHelp : P3TIBase
{
	public string main;

	public string sub;

	public string description;

	public string description_en;

	public string description_zh;

	public string description_ja;

	public string description_ar;

	public string description_fr;

	public string description_de;

	public string description_it;

	public string description_pt;

	public string description_es;

	public P3TIHelp()
		: base()
	{
	}

	/// <summary>
	/// Reads every string key by name; a null stored value stays null after the cast, while a
	/// missing key throws.
	/// </summary>
	protected P3TIHelp(SerializationInfo info, StreamingContext context)
	{
		index = (int)info.GetValue("index", typeof(int));
		version = (int)info.GetValue("version", typeof(int));
		main = (string)info.GetValue("main", typeof(string));
		sub = (string)info.GetValue("sub", typeof(string));
		description = (string)info.GetValue("description", typeof(string));
		description_en = (string)info.GetValue("description_en", typeof(string));
		description_zh = (string)info.GetValue("description_zh", typeof(string));
		description_ja = (string)info.GetValue("description_ja", typeof(string));
		description_ar = (string)info.GetValue("description_ar", typeof(string));
		description_fr = (string)info.GetValue("description_fr", typeof(string));
		description_de = (string)info.GetValue("description_de", typeof(string));
		description_it = (string)info.GetValue("description_it", typeof(string));
		description_pt = (string)info.GetValue("description_pt", typeof(string));
		description_es = (string)info.GetValue("description_es", typeof(string));
	}

	/// <summary>
	/// Writes the fourteen keys the constructor reads, using the same strings.
	/// </summary>
	public override void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		info.AddValue("index", index);
		info.AddValue("version", version);
		info.AddValue("main", main);
		info.AddValue("sub", sub);
		info.AddValue("description", description);
		info.AddValue("description_en", description_en);
		info.AddValue("description_zh", description_zh);
		info.AddValue("description_ja", description_ja);
		info.AddValue("description_ar", description_ar);
		info.AddValue("description_fr", description_fr);
		info.AddValue("description_de", description_de);
		info.AddValue("description_it", description_it);
		info.AddValue("description_pt", description_pt);
		info.AddValue("description_es", description_es);
	}

	/// <summary>
	/// Returns the description field as it is at the time of the call. After GetFromLS succeeds,
	/// this is the text taken from the P3TILSBase object.
	/// </summary>
	public string NSL_description()
	{
		return description;
	}

	/// <summary>
	/// Passes this row and the field name "description" to Util.ClearLS. The name string must match
	/// the field that the LS methods here handle.
	/// </summary>
	public override void ClearLS()
	{
		Util.ClearLS(this, "description");
	}

	/// <summary>
	/// Loads obj for this row. It stamps obj with this row's index so GetFromLS can check it later,
	/// then clears listString before adding. Clearing first stops strings left in a reused object
	/// from sitting ahead of the new one.
	/// </summary>
	public override void SetToLS(ref P3TILSBase obj, eP3Language lanagage)
	{
		obj.index = index;
		obj.listString.Clear();
		obj.AddString(lanagage, this, "description");
	}

	/// <summary>
	/// Copies text back only when obj carries this row's index. On a mismatch it logs the type and
	/// both indices, and description keeps its current value.
	/// </summary>
	public override void GetFromLS(P3TILSBase obj)
	{
		if (obj.index != index)
		{
			Debug.LogError(string.Format("### {0} GetFromLS obj.index({1} != index{2})", GetType(), obj.index, index));
		}
		else
		{
			// Takes position 0 of listString, which relies on SetToLS having cleared the list and
			// then named only "description". The list must therefore hold at least one string when
			// the indices match.
			description = obj.listString[0];
		}
	}
}
