/*
 * Holds one hero row of game data: display texts in a base slot plus per-language copies, and
 * numbers for stats, looks, draw chances, evolution and skills. GetObjectData writes each row and
 * the private SerializationInfo constructor reads it back, both keyed by field name. After
 * loading, Load_Late copies base and per-level HP, attack and defence into arrays indexed by
 * eType. SetToLS packs the twelve base text fields into a list in a fixed order, GetFromLS writes
 * that list back by position, and ClearLS names the same fields. max_level reads the awaken table
 * keyed by grade.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Together with the GetObjectData override and the private SerializationInfo constructor, this row
/// is serialized by named keys rather than by field layout, so every stored field needs one
/// matching entry on each side.
/// </summary>
[Serializable()]
public class	P3TICharacter	:	P3TIBase
{
	/// <summary>
	/// Base-language display name; GetFromLS overwrites it from list slot 0 and NSL_name returns it
	/// as is.
	/// </summary>
	public	string								name;

	/// <summary>
	/// This and the other ObscuredInt fields are serialized as plain int: the constructor reads
	/// them with typeof(int) and assigns them through the type's conversion from int.
	/// </summary>
	public	ObscuredInt							element_type;
	public	ObscuredInt							stat_index;
	public	ObscuredInt							awaken_stat_index;
	public	ObscuredInt							propensity_index;
	public	int									weapon_type;
	/// <summary>
	/// Serialized like the other strings but not one of the twelve texts moved by SetToLS and
	/// GetFromLS.
	/// </summary>
	public	string								comment;
	public	int									gender;

	/// <summary>
	/// Look indexes are plain ints; nothing in this class reads them except serialization.
	/// </summary>
	public	int									look_head;
	public	int									look_head_color;
	public	int									look_skin;
	public	int									look_eye;
	public	int									look_acc1;
	public	int									look_acc2;
	public	int									look_cloth;
	public	int									look_weapon;

	/// <summary>
	/// Plain ints with no range check anywhere in this class.
	/// </summary>
	public	int									draw_chance_all;
	public	int									draw_chance_essence;

	/// <summary>
	/// cri, evade, attack_speed and double_attack_chance go through the same int round-trip in
	/// serialization as the other ObscuredInt fields; no calculation in this class reads them.
	/// </summary>
	public	ObscuredInt							cri;
	public	ObscuredInt							evade;
	public	ObscuredInt							attack_speed;
	public	ObscuredInt							double_attack_chance;

	public	int									range_type;
	public	int									kira_chance;

	/// <summary>
	/// Stored as three independent ints; this class never checks them against each other.
	/// </summary>
	public	int									default_action_type;
	public	int									default_action_rate;
	public	int									default_action_value;

	public	int									default_skill_type;
	public	int									default_skill_type2;

	public	string								resource_name;
	public	int									tail_name;

	public	int									is_adult;
	/// <summary>
	/// Read by CanFixedEvo, which needs it to be above zero.
	/// </summary>
	public	int									evo_index;
	/// <summary>
	/// Counts as set only when exactly 1; see IsFixedEvo and CanFixedEvo.
	/// </summary>
	public	int									is_fixed_evo;
	public	int									random_evo_rate;

	/// <summary>
	/// Key into the CharacterAwaken table for max_level and the sort key for CompareByGrade,
	/// highest first.
	/// </summary>
	public	ObscuredInt							grade;
	public	int									use;

	/// <summary>
	/// The only float field; the constructor must keep reading it with typeof(float) to stay in
	/// step with how it is written.
	/// </summary>
	public	float								exp_multiple;
	
	public	int									hero_type;

	public	int									sell_price;

	// 이하 character_combatstar_table초기값을 관리하기 위한 변수이며 속성치 계산 등에는 사용하지 않음
	// aCombatStat_Base와 aCombatStat_UpByLevel에서 처리함.
	public	ObscuredInt							hp;
	public	ObscuredInt							att;
	public	ObscuredInt							def;
	/// <summary>
	/// Per-level growth values, copied by Load_Late into aCombatStat_UpByLevel, while hp, att and
	/// def above go into aCombatStat_Base.
	/// </summary>
	public	ObscuredInt							up_hp;
	public	ObscuredInt							up_att;
	public	ObscuredInt							up_def;
	
	public	int									default_skill_ani;
	public	int									default_skill2_ani;

	public	int									default_skill_range_type;
	public	int									default_skill2_range_type;

	/// <summary>
	/// Base-language speech texts; in declaration order they fill slots 1 through 9 of the
	/// localisation list used by SetToLS and GetFromLS.
	/// </summary>
	public	string								speech_bubble_normal_attack;
	public	string								speech_bubble_normal_attack_cri;
	public	string								speech_bubble_behit_normal_attack;
	public	string								speech_bubble_behit_normal_attack_cri;
	public	string								speech_bubble_evade;
	public	string								speech_bubble_hp_recovery;
	public	string								speech_bubble_death;
	public	string								speech_bubble_skill1;
	public	string								speech_bubble_skill2;
	
	public	int									draw_chance_stone;
	public	int									unsummon_drop_group;
	
	public	int									awaken_propensity_index;
	public	int									propensity_type;
	/// <summary>
	/// Slots 10 and 11 of the localisation list; NSL_skill_name returns them for skill numbers 1
	/// and 2.
	/// </summary>
	public	string								skill1_name;
	public	string								skill2_name;

	/// <summary>
	/// English copies of the twelve base texts in the same order; the zh, ja and ar blocks below
	/// repeat this pattern.
	/// </summary>
	public	string								name_en;
	public	string								speech_bubble_normal_attack_en;
	public	string								speech_bubble_normal_attack_cri_en;
	public	string								speech_bubble_behit_normal_attack_en;
	public	string								speech_bubble_behit_normal_attack_cri_en;
	public	string								speech_bubble_evade_en;
	public	string								speech_bubble_hp_recovery_en;
	public	string								speech_bubble_death_en;
	public	string								speech_bubble_skill1_en;
	public	string								speech_bubble_skill2_en;
	public	string								skill1_name_en;
	public	string								skill2_name_en;

	/// <summary>
	/// Chinese copies, same twelve-field order as the base block.
	/// </summary>
	public	string								name_zh;
	public	string								speech_bubble_normal_attack_zh;
	public	string								speech_bubble_normal_attack_cri_zh;
	public	string								speech_bubble_behit_normal_attack_zh;
	public	string								speech_bubble_behit_normal_attack_cri_zh;
	public	string								speech_bubble_evade_zh;
	public	string								speech_bubble_hp_recovery_zh;
	public	string								speech_bubble_death_zh;
	public	string								speech_bubble_skill1_zh;
	public	string								speech_bubble_skill2_zh;
	public	string								skill1_name_zh;
	public	string								skill2_name_zh;
	
	/// <summary>
	/// Japanese copies, same twelve-field order as the base block.
	/// </summary>
	public	string								name_ja;
	public	string								speech_bubble_normal_attack_ja;
	public	string								speech_bubble_normal_attack_cri_ja;
	public	string								speech_bubble_behit_normal_attack_ja;
	public	string								speech_bubble_behit_normal_attack_cri_ja;
	public	string								speech_bubble_evade_ja;
	public	string								speech_bubble_hp_recovery_ja;
	public	string								speech_bubble_death_ja;
	public	string								speech_bubble_skill1_ja;
	public	string								speech_bubble_skill2_ja;
	public	string								skill1_name_ja;
	public	string								skill2_name_ja;

	/// <summary>
	/// Arabic copies, same twelve-field order as the base block.
	/// </summary>
	public	string								name_ar;
	public	string								speech_bubble_normal_attack_ar;
	public	string								speech_bubble_normal_attack_cri_ar;
	public	string								speech_bubble_behit_normal_attack_ar;
	public	string								speech_bubble_behit_normal_attack_cri_ar;
	public	string								speech_bubble_evade_ar;
	public	string								speech_bubble_hp_recovery_ar;
	public	string								speech_bubble_death_ar;
	public	string								speech_bubble_skill1_ar;
	public	string								speech_bubble_skill2_ar;
	public	string								skill1_name_ar;
	public	string								skill2_name_ar;

	/// <summary>
	/// French, German, Italian, Portuguese and Spanish copies are grouped by kind of text rather
	/// than by language, five fields for each of the twelve kinds, sixty in all.
	/// </summary>
	public	string								name_fr;
	public	string								name_de;
	public	string								name_it;
	public	string								name_pt;
	public	string								name_es;

	public	string								speech_bubble_normal_attack_fr;
	public	string								speech_bubble_normal_attack_de;
	public	string								speech_bubble_normal_attack_it;
	public	string								speech_bubble_normal_attack_pt;
	public	string								speech_bubble_normal_attack_es;

	public	string								speech_bubble_normal_attack_cri_fr;
	public	string								speech_bubble_normal_attack_cri_de;
	public	string								speech_bubble_normal_attack_cri_it;
	public	string								speech_bubble_normal_attack_cri_pt;
	public	string								speech_bubble_normal_attack_cri_es;

	public	string								speech_bubble_behit_normal_attack_fr;
	public	string								speech_bubble_behit_normal_attack_de;
	public	string								speech_bubble_behit_normal_attack_it;
	public	string								speech_bubble_behit_normal_attack_pt;
	public	string								speech_bubble_behit_normal_attack_es;

	public	string								speech_bubble_behit_normal_attack_cri_fr;
	public	string								speech_bubble_behit_normal_attack_cri_de;
	public	string								speech_bubble_behit_normal_attack_cri_it;
	public	string								speech_bubble_behit_normal_attack_cri_pt;
	public	string								speech_bubble_behit_normal_attack_cri_es;

	public	string								speech_bubble_evade_fr;
	public	string								speech_bubble_evade_de;
	public	string								speech_bubble_evade_it;
	public	string								speech_bubble_evade_pt;
	public	string								speech_bubble_evade_es;

	public	string								speech_bubble_hp_recovery_fr;
	public	string								speech_bubble_hp_recovery_de;
	public	string								speech_bubble_hp_recovery_it;
	public	string								speech_bubble_hp_recovery_pt;
	public	string								speech_bubble_hp_recovery_es;

	public	string								speech_bubble_death_fr;
	public	string								speech_bubble_death_de;
	public	string								speech_bubble_death_it;
	public	string								speech_bubble_death_pt;
	public	string								speech_bubble_death_es;

	public	string								speech_bubble_skill1_fr;
	public	string								speech_bubble_skill1_de;
	public	string								speech_bubble_skill1_it;
	public	string								speech_bubble_skill1_pt;
	public	string								speech_bubble_skill1_es;

	public	string								speech_bubble_skill2_fr;
	public	string								speech_bubble_skill2_de;
	public	string								speech_bubble_skill2_it;
	public	string								speech_bubble_skill2_pt;
	public	string								speech_bubble_skill2_es;

	public	string								skill1_name_fr;
	public	string								skill1_name_de;
	public	string								skill1_name_it;
	public	string								skill1_name_pt;
	public	string								skill1_name_es;

	public	string								skill2_name_fr;
	public	string								skill2_name_de;
	public	string								skill2_name_it;
	public	string								skill2_name_pt;
	public	string								skill2_name_es;

	/// <summary>
	/// The last two keys written and read by serialization; because reads go by name, their
	/// position in the lists does not matter.
	/// </summary>
	public	int									is_new;
	public	int									season;

	/// <summary>
	/// Top level of the hero's grade: the awaken table's awaken_max_level (30 without a row).
	/// </summary>
	public	int									max_level
	{
		get
		{
			// Looked up by grade on every read, with no caching; a null result passes the cast and
			// yields the fallback, but an object of another type makes the cast throw
			// InvalidCastException.
			P3TICharacterAwaken tiAwaken = (P3TICharacterAwaken)P3TableMgr.Instance.GetData(eTableType.CharacterAwaken, grade);
			return tiAwaken != null ? tiAwaken.awaken_max_level : 30;
		}
	}

	/// <summary>
	/// Eight stat slots indexed by eType; Load_Late writes only the HP, ATK and DEF slots.
	/// NonSerialized keeps the array out of field-based serialization, and GetObjectData does not
	/// write it either, so it is rebuilt from the raw fields after each load.
	/// </summary>
	[NonSerialized]
	public	ObscuredInt[]						aCombatStat_Base = new ObscuredInt[8];
	/// <summary>
	/// Per-level counterpart of aCombatStat_Base with the same eight-slot layout and indexing.
	/// </summary>
	[NonSerialized]
	public	ObscuredInt[]						aCombatStat_UpByLevel = new ObscuredInt[8];

	#region Serialize
	/// <summary>
	/// Builds an empty row with field defaults; the two stat arrays are allocated by their
	/// initializers here and in the serialization constructor alike.
	/// </summary>
	public	P3TICharacter()
	{
	}

	/// <summary>
	/// Read side of GetObjectData: each field is fetched by its key, so read order is free.
	/// SerializationInfo.GetValue throws SerializationException when a key is absent, so data
	/// lacking any key listed here cannot be loaded, and a field added here must also be written
	/// under the same name in GetObjectData.
	/// </summary>
	private	P3TICharacter (SerializationInfo info, StreamingContext context) {
		// index and version are not declared in this class but are saved and restored with every
		// row.
		index	=	(int)info.GetValue("index", typeof(int));
		version	=	(int)info.GetValue("version", typeof(int));
		
		name	=	(string)info.GetValue("name", typeof(string));
		
		// Read as int and converted to ObscuredInt on assignment; the same applies to every
		// ObscuredInt field below.
		element_type	=	(int)info.GetValue("element_type", typeof(int));
		stat_index	=	(int)info.GetValue("stat_index", typeof(int));
		
		awaken_stat_index	=	(int)info.GetValue("awaken_stat_index", typeof(int));
		propensity_index	=	(int)info.GetValue("propensity_index", typeof(int));
		weapon_type	=	(int)info.GetValue("weapon_type", typeof(int));
		comment	=	(string)info.GetValue("comment", typeof(string));
		gender	=	(int)info.GetValue("gender", typeof(int));
		
		draw_chance_all	=	(int)info.GetValue("draw_chance_all", typeof(int));
		draw_chance_essence	=	(int)info.GetValue("draw_chance_essence", typeof(int));
		
		cri	=	(int)info.GetValue("cri", typeof(int));
		evade	=	(int)info.GetValue("evade", typeof(int));
		attack_speed	=	(int)info.GetValue("attack_speed", typeof(int));
		double_attack_chance	=	(int)info.GetValue("double_attack_chance", typeof(int));
		
		range_type	=	(int)info.GetValue("range_type", typeof(int));
		kira_chance	=	(int)info.GetValue("kira_chance", typeof(int));
		
		default_action_type	=	(int)info.GetValue("default_action_type", typeof(int));
		default_action_rate	=	(int)info.GetValue("default_action_rate", typeof(int));
		default_action_value	=	(int)info.GetValue("default_action_value", typeof(int));
		
		default_skill_type	=	(int)info.GetValue("default_skill_type", typeof(int));
		default_skill_type2	=	(int)info.GetValue("default_skill_type2", typeof(int));
		
		resource_name	=	(string)info.GetValue("resource_name", typeof(string));
		tail_name	=	(int)info.GetValue("tail_name", typeof(int));
		
		is_adult	=	(int)info.GetValue("is_adult", typeof(int));
		evo_index	=	(int)info.GetValue("evo_index", typeof(int));
		is_fixed_evo	=	(int)info.GetValue("is_fixed_evo", typeof(int));
		random_evo_rate	=	(int)info.GetValue("random_evo_rate", typeof(int));
		
		grade	=	(int)info.GetValue("grade", typeof(int));
		use	=	(int)info.GetValue("use", typeof(int));
		
		// The requested type must be float to match the only float field.
		exp_multiple	=	(float)info.GetValue("exp_multiple", typeof(float));
		
		hero_type	=	(int)info.GetValue("hero_type", typeof(int));
		
		sell_price	=	(int)info.GetValue("sell_price", typeof(int));
		
		// Only the raw fields are restored here; the eType arrays keep their defaults until
		// Load_Late runs.
		hp	=	(int)info.GetValue("hp", typeof(int));
		att	=	(int)info.GetValue("att", typeof(int));
		def	=	(int)info.GetValue("def", typeof(int));
		
		up_hp	=	(int)info.GetValue("up_hp", typeof(int));
		up_att	=	(int)info.GetValue("up_att", typeof(int));
		up_def	=	(int)info.GetValue("up_def", typeof(int));
		
		default_skill_ani	=	(int)info.GetValue("default_skill_ani", typeof(int));
		default_skill2_ani	=	(int)info.GetValue("default_skill2_ani", typeof(int));
		
		default_skill_range_type	=	(int)info.GetValue("default_skill_range_type", typeof(int));
		default_skill2_range_type	=	(int)info.GetValue("default_skill2_range_type", typeof(int));
		
		speech_bubble_normal_attack	=	(string)info.GetValue("speech_bubble_normal_attack", typeof(string));
		speech_bubble_normal_attack_cri	=	(string)info.GetValue("speech_bubble_normal_attack_cri", typeof(string));
		speech_bubble_behit_normal_attack	=	(string)info.GetValue("speech_bubble_behit_normal_attack", typeof(string));
		speech_bubble_behit_normal_attack_cri	=	(string)info.GetValue("speech_bubble_behit_normal_attack_cri", typeof(string));
		speech_bubble_evade	=	(string)info.GetValue("speech_bubble_evade", typeof(string));
		speech_bubble_hp_recovery	=	(string)info.GetValue("speech_bubble_hp_recovery", typeof(string));
		speech_bubble_death	=	(string)info.GetValue("speech_bubble_death", typeof(string));
		speech_bubble_skill1	=	(string)info.GetValue("speech_bubble_skill1", typeof(string));
		speech_bubble_skill2	=	(string)info.GetValue("speech_bubble_skill2", typeof(string));
		
		draw_chance_stone	=	(int)info.GetValue("draw_chance_stone", typeof(int));
		
		unsummon_drop_group	=	(int)info.GetValue("unsummon_drop_group", typeof(int));
		
		awaken_propensity_index	=	(int)info.GetValue("awaken_propensity_index", typeof(int));
		propensity_type	=	(int)info.GetValue("propensity_type", typeof(int));
		skill1_name	=	(string)info.GetValue("skill1_name", typeof(string));
		skill2_name	=	(string)info.GetValue("skill2_name", typeof(string));
		
		// The language copies follow the same one-key-per-field pattern, so one missing language
		// key fails the whole row.
		name_en	=	(string)info.GetValue("name_en", typeof(string));
		speech_bubble_normal_attack_en	=	(string)info.GetValue("speech_bubble_normal_attack_en", typeof(string));
		speech_bubble_normal_attack_cri_en	=	(string)info.GetValue("speech_bubble_normal_attack_cri_en", typeof(string));
		speech_bubble_behit_normal_attack_en	=	(string)info.GetValue("speech_bubble_behit_normal_attack_en", typeof(string));
		speech_bubble_behit_normal_attack_cri_en	=	(string)info.GetValue("speech_bubble_behit_normal_attack_cri_en", typeof(string));
		speech_bubble_evade_en	=	(string)info.GetValue("speech_bubble_evade_en", typeof(string));
		speech_bubble_hp_recovery_en	=	(string)info.GetValue("speech_bubble_hp_recovery_en", typeof(string));
		speech_bubble_death_en	=	(string)info.GetValue("speech_bubble_death_en", typeof(string));
		speech_bubble_skill1_en	=	(string)info.GetValue("speech_bubble_skill1_en", typeof(string));
		speech_bubble_skill2_en	=	(string)info.GetValue("speech_bubble_skill2_en", typeof(string));
		skill1_name_en	=	(string)info.GetValue("skill1_name_en", typeof(string));
		skill2_name_en	=	(string)info.GetValue("skill2_name_en", typeof(string));
		
		name_zh	=	(string)info.GetValue("name_zh", typeof(string));
		speech_bubble_normal_attack_zh	=	(string)info.GetValue("speech_bubble_normal_attack_zh", typeof(string));
		speech_bubble_normal_attack_cri_zh	=	(string)info.GetValue("speech_bubble_normal_attack_cri_zh", typeof(string));
		speech_bubble_behit_normal_attack_zh	=	(string)info.GetValue("speech_bubble_behit_normal_attack_zh", typeof(string));
		speech_bubble_behit_normal_attack_cri_zh	=	(string)info.GetValue("speech_bubble_behit_normal_attack_cri_zh", typeof(string));
		speech_bubble_evade_zh	=	(string)info.GetValue("speech_bubble_evade_zh", typeof(string));
		speech_bubble_hp_recovery_zh	=	(string)info.GetValue("speech_bubble_hp_recovery_zh", typeof(string));
		speech_bubble_death_zh	=	(string)info.GetValue("speech_bubble_death_zh", typeof(string));
		speech_bubble_skill1_zh	=	(string)info.GetValue("speech_bubble_skill1_zh", typeof(string));
		speech_bubble_skill2_zh	=	(string)info.GetValue("speech_bubble_skill2_zh", typeof(string));
		skill1_name_zh	=	(string)info.GetValue("skill1_name_zh", typeof(string));
		skill2_name_zh	=	(string)info.GetValue("skill2_name_zh", typeof(string));
		
		name_ja	=	(string)info.GetValue("name_ja", typeof(string));
		speech_bubble_normal_attack_ja	=	(string)info.GetValue("speech_bubble_normal_attack_ja", typeof(string));
		speech_bubble_normal_attack_cri_ja	=	(string)info.GetValue("speech_bubble_normal_attack_cri_ja", typeof(string));
		speech_bubble_behit_normal_attack_ja	=	(string)info.GetValue("speech_bubble_behit_normal_attack_ja", typeof(string));
		speech_bubble_behit_normal_attack_cri_ja	=	(string)info.GetValue("speech_bubble_behit_normal_attack_cri_ja", typeof(string));
		speech_bubble_evade_ja	=	(string)info.GetValue("speech_bubble_evade_ja", typeof(string));
		speech_bubble_hp_recovery_ja	=	(string)info.GetValue("speech_bubble_hp_recovery_ja", typeof(string));
		speech_bubble_death_ja	=	(string)info.GetValue("speech_bubble_death_ja", typeof(string));
		speech_bubble_skill1_ja	=	(string)info.GetValue("speech_bubble_skill1_ja", typeof(string));
		speech_bubble_skill2_ja	=	(string)info.GetValue("speech_bubble_skill2_ja", typeof(string));
		skill1_name_ja	=	(string)info.GetValue("skill1_name_ja", typeof(string));
		skill2_name_ja	=	(string)info.GetValue("skill2_name_ja", typeof(string));
		
		name_ar	=	(string)info.GetValue("name_ar", typeof(string));
		speech_bubble_normal_attack_ar	=	(string)info.GetValue("speech_bubble_normal_attack_ar", typeof(string));
		speech_bubble_normal_attack_cri_ar	=	(string)info.GetValue("speech_bubble_normal_attack_cri_ar", typeof(string));
		speech_bubble_behit_normal_attack_ar	=	(string)info.GetValue("speech_bubble_behit_normal_attack_ar", typeof(string));
		speech_bubble_behit_normal_attack_cri_ar	=	(string)info.GetValue("speech_bubble_behit_normal_attack_cri_ar", typeof(string));
		speech_bubble_evade_ar	=	(string)info.GetValue("speech_bubble_evade_ar", typeof(string));
		speech_bubble_hp_recovery_ar	=	(string)info.GetValue("speech_bubble_hp_recovery_ar", typeof(string));
		speech_bubble_death_ar	=	(string)info.GetValue("speech_bubble_death_ar", typeof(string));
		speech_bubble_skill1_ar	=	(string)info.GetValue("speech_bubble_skill1_ar", typeof(string));
		speech_bubble_skill2_ar	=	(string)info.GetValue("speech_bubble_skill2_ar", typeof(string));
		skill1_name_ar	=	(string)info.GetValue("skill1_name_ar", typeof(string));
		skill2_name_ar	=	(string)info.GetValue("skill2_name_ar", typeof(string));
		
		name_fr	=	(string)info.GetValue("name_fr", typeof(string));
		name_de	=	(string)info.GetValue("name_de", typeof(string));
		name_it	=	(string)info.GetValue("name_it", typeof(string));
		name_pt	=	(string)info.GetValue("name_pt", typeof(string));
		name_es	=	(string)info.GetValue("name_es", typeof(string));
		speech_bubble_normal_attack_fr	=	(string)info.GetValue("speech_bubble_normal_attack_fr", typeof(string));
		speech_bubble_normal_attack_de	=	(string)info.GetValue("speech_bubble_normal_attack_de", typeof(string));
		speech_bubble_normal_attack_it	=	(string)info.GetValue("speech_bubble_normal_attack_it", typeof(string));
		speech_bubble_normal_attack_pt	=	(string)info.GetValue("speech_bubble_normal_attack_pt", typeof(string));
		speech_bubble_normal_attack_es	=	(string)info.GetValue("speech_bubble_normal_attack_es", typeof(string));
		speech_bubble_normal_attack_cri_fr	=	(string)info.GetValue("speech_bubble_normal_attack_cri_fr", typeof(string));
		speech_bubble_normal_attack_cri_de	=	(string)info.GetValue("speech_bubble_normal_attack_cri_de", typeof(string));
		speech_bubble_normal_attack_cri_it	=	(string)info.GetValue("speech_bubble_normal_attack_cri_it", typeof(string));
		speech_bubble_normal_attack_cri_pt	=	(string)info.GetValue("speech_bubble_normal_attack_cri_pt", typeof(string));
		speech_bubble_normal_attack_cri_es	=	(string)info.GetValue("speech_bubble_normal_attack_cri_es", typeof(string));
		speech_bubble_behit_normal_attack_fr	=	(string)info.GetValue("speech_bubble_behit_normal_attack_fr", typeof(string));
		speech_bubble_behit_normal_attack_de	=	(string)info.GetValue("speech_bubble_behit_normal_attack_de", typeof(string));
		speech_bubble_behit_normal_attack_it	=	(string)info.GetValue("speech_bubble_behit_normal_attack_it", typeof(string));
		speech_bubble_behit_normal_attack_pt	=	(string)info.GetValue("speech_bubble_behit_normal_attack_pt", typeof(string));
		speech_bubble_behit_normal_attack_es	=	(string)info.GetValue("speech_bubble_behit_normal_attack_es", typeof(string));
		speech_bubble_behit_normal_attack_cri_fr	=	(string)info.GetValue("speech_bubble_behit_normal_attack_cri_fr", typeof(string));
		speech_bubble_behit_normal_attack_cri_de	=	(string)info.GetValue("speech_bubble_behit_normal_attack_cri_de", typeof(string));
		speech_bubble_behit_normal_attack_cri_it	=	(string)info.GetValue("speech_bubble_behit_normal_attack_cri_it", typeof(string));
		speech_bubble_behit_normal_attack_cri_pt	=	(string)info.GetValue("speech_bubble_behit_normal_attack_cri_pt", typeof(string));
		speech_bubble_behit_normal_attack_cri_es	=	(string)info.GetValue("speech_bubble_behit_normal_attack_cri_es", typeof(string));
		speech_bubble_evade_fr	=	(string)info.GetValue("speech_bubble_evade_fr", typeof(string));
		speech_bubble_evade_de	=	(string)info.GetValue("speech_bubble_evade_de", typeof(string));
		speech_bubble_evade_it	=	(string)info.GetValue("speech_bubble_evade_it", typeof(string));
		speech_bubble_evade_pt	=	(string)info.GetValue("speech_bubble_evade_pt", typeof(string));
		speech_bubble_evade_es	=	(string)info.GetValue("speech_bubble_evade_es", typeof(string));
		speech_bubble_hp_recovery_fr	=	(string)info.GetValue("speech_bubble_hp_recovery_fr", typeof(string));
		speech_bubble_hp_recovery_de	=	(string)info.GetValue("speech_bubble_hp_recovery_de", typeof(string));
		speech_bubble_hp_recovery_it	=	(string)info.GetValue("speech_bubble_hp_recovery_it", typeof(string));
		speech_bubble_hp_recovery_pt	=	(string)info.GetValue("speech_bubble_hp_recovery_pt", typeof(string));
		speech_bubble_hp_recovery_es	=	(string)info.GetValue("speech_bubble_hp_recovery_es", typeof(string));
		speech_bubble_death_fr	=	(string)info.GetValue("speech_bubble_death_fr", typeof(string));
		speech_bubble_death_de	=	(string)info.GetValue("speech_bubble_death_de", typeof(string));
		speech_bubble_death_it	=	(string)info.GetValue("speech_bubble_death_it", typeof(string));
		speech_bubble_death_pt	=	(string)info.GetValue("speech_bubble_death_pt", typeof(string));
		speech_bubble_death_es	=	(string)info.GetValue("speech_bubble_death_es", typeof(string));
		speech_bubble_skill1_fr	=	(string)info.GetValue("speech_bubble_skill1_fr", typeof(string));
		speech_bubble_skill1_de	=	(string)info.GetValue("speech_bubble_skill1_de", typeof(string));
		speech_bubble_skill1_it	=	(string)info.GetValue("speech_bubble_skill1_it", typeof(string));
		speech_bubble_skill1_pt	=	(string)info.GetValue("speech_bubble_skill1_pt", typeof(string));
		speech_bubble_skill1_es	=	(string)info.GetValue("speech_bubble_skill1_es", typeof(string));
		speech_bubble_skill2_fr	=	(string)info.GetValue("speech_bubble_skill2_fr", typeof(string));
		speech_bubble_skill2_de	=	(string)info.GetValue("speech_bubble_skill2_de", typeof(string));
		speech_bubble_skill2_it	=	(string)info.GetValue("speech_bubble_skill2_it", typeof(string));
		speech_bubble_skill2_pt	=	(string)info.GetValue("speech_bubble_skill2_pt", typeof(string));
		speech_bubble_skill2_es	=	(string)info.GetValue("speech_bubble_skill2_es", typeof(string));
		skill1_name_fr	=	(string)info.GetValue("skill1_name_fr", typeof(string));
		skill1_name_de	=	(string)info.GetValue("skill1_name_de", typeof(string));
		skill1_name_it	=	(string)info.GetValue("skill1_name_it", typeof(string));
		skill1_name_pt	=	(string)info.GetValue("skill1_name_pt", typeof(string));
		skill1_name_es	=	(string)info.GetValue("skill1_name_es", typeof(string));
		skill2_name_fr	=	(string)info.GetValue("skill2_name_fr", typeof(string));
		skill2_name_de	=	(string)info.GetValue("skill2_name_de", typeof(string));
		skill2_name_it	=	(string)info.GetValue("skill2_name_it", typeof(string));
		skill2_name_pt	=	(string)info.GetValue("skill2_name_pt", typeof(string));
		skill2_name_es	=	(string)info.GetValue("skill2_name_es", typeof(string));
		
		// Read last, though as with all keys the order here need not match GetObjectData.
		is_new	=	(int)info.GetValue("is_new", typeof(int));
		season	=	(int)info.GetValue("season", typeof(int));
	}

	/// <summary>
	/// Writes each stored field with its own name as the key, the exact key set the private
	/// constructor reads back; aCombatStat_Base and aCombatStat_UpByLevel are left out because
	/// Load_Late rebuilds them from hp, att, def and the up_ fields.
	/// </summary>
	public	override void	GetObjectData (SerializationInfo info, StreamingContext context) {
		info.AddValue("index", index);
		info.AddValue("version", version);
		
		info.AddValue("name", name);
		
		// ObscuredInt values are passed straight to AddValue, and the constructor reads them back
		// as int.
		info.AddValue("element_type", element_type);
		info.AddValue("stat_index", stat_index);
		
		info.AddValue("awaken_stat_index", awaken_stat_index);
		info.AddValue("propensity_index", propensity_index);
		info.AddValue("weapon_type", weapon_type);
		info.AddValue("comment", comment);
		info.AddValue("gender", gender);
		
		info.AddValue("draw_chance_all", draw_chance_all);
		info.AddValue("draw_chance_essence", draw_chance_essence);
		
		info.AddValue("cri", cri);
		info.AddValue("evade", evade);
		info.AddValue("attack_speed", attack_speed);
		info.AddValue("double_attack_chance", double_attack_chance);
		
		info.AddValue("range_type", range_type);
		info.AddValue("kira_chance", kira_chance);
		
		info.AddValue("default_action_type", default_action_type);
		info.AddValue("default_action_rate", default_action_rate);
		info.AddValue("default_action_value", default_action_value);
		
		info.AddValue("default_skill_type", default_skill_type);
		info.AddValue("default_skill_type2", default_skill_type2);
		
		info.AddValue("resource_name", resource_name);
		info.AddValue("tail_name", tail_name);
		
		info.AddValue("is_adult", is_adult);
		info.AddValue("evo_index", evo_index);
		info.AddValue("is_fixed_evo", is_fixed_evo);
		info.AddValue("random_evo_rate", random_evo_rate);
		
		info.AddValue("grade", grade);
		info.AddValue("use", use);
		
		info.AddValue("exp_multiple", exp_multiple);
		
		info.AddValue("hero_type", hero_type);
		
		info.AddValue("sell_price", sell_price);
		
		info.AddValue("hp", hp);
		info.AddValue("att", att);
		info.AddValue("def", def);
		
		info.AddValue("up_hp", up_hp);
		info.AddValue("up_att", up_att);
		info.AddValue("up_def", up_def);
		
		info.AddValue("default_skill_ani", default_skill_ani);
		info.AddValue("default_skill2_ani", default_skill2_ani);
		
		info.AddValue("default_skill_range_type", default_skill_range_type);
		info.AddValue("default_skill2_range_type", default_skill2_range_type);
		
		info.AddValue("speech_bubble_normal_attack", speech_bubble_normal_attack);
		info.AddValue("speech_bubble_normal_attack_cri", speech_bubble_normal_attack_cri);
		info.AddValue("speech_bubble_behit_normal_attack", speech_bubble_behit_normal_attack);
		info.AddValue("speech_bubble_behit_normal_attack_cri", speech_bubble_behit_normal_attack_cri);
		info.AddValue("speech_bubble_evade", speech_bubble_evade);
		info.AddValue("speech_bubble_hp_recovery", speech_bubble_hp_recovery);
		info.AddValue("speech_bubble_death", speech_bubble_death);
		info.AddValue("speech_bubble_skill1", speech_bubble_skill1);
		info.AddValue("speech_bubble_skill2", speech_bubble_skill2);
		
		info.AddValue("draw_chance_stone", draw_chance_stone);
		
		info.AddValue("unsummon_drop_group", unsummon_drop_group);
		
		info.AddValue("awaken_propensity_index", awaken_propensity_index);
		info.AddValue("propensity_type", propensity_type);
		info.AddValue("skill1_name", skill1_name);
		info.AddValue("skill2_name", skill2_name);
		
		// The language blocks are written under the same keys the constructor reads; if a field is
		// renamed, its key must stay the same on both sides or earlier data stops loading.
		info.AddValue("name_en", name_en);
		info.AddValue("speech_bubble_normal_attack_en", speech_bubble_normal_attack_en);
		info.AddValue("speech_bubble_normal_attack_cri_en", speech_bubble_normal_attack_cri_en);
		info.AddValue("speech_bubble_behit_normal_attack_en", speech_bubble_behit_normal_attack_en);
		info.AddValue("speech_bubble_behit_normal_attack_cri_en", speech_bubble_behit_normal_attack_cri_en);
		info.AddValue("speech_bubble_evade_en", speech_bubble_evade_en);
		info.AddValue("speech_bubble_hp_recovery_en", speech_bubble_hp_recovery_en);
		info.AddValue("speech_bubble_death_en", speech_bubble_death_en);
		info.AddValue("speech_bubble_skill1_en", speech_bubble_skill1_en);
		info.AddValue("speech_bubble_skill2_en", speech_bubble_skill2_en);
		info.AddValue("skill1_name_en", skill1_name_en);
		info.AddValue("skill2_name_en", skill2_name_en);
		
		info.AddValue("name_zh", name_zh);
		info.AddValue("speech_bubble_normal_attack_zh", speech_bubble_normal_attack_zh);
		info.AddValue("speech_bubble_normal_attack_cri_zh", speech_bubble_normal_attack_cri_zh);
		info.AddValue("speech_bubble_behit_normal_attack_zh", speech_bubble_behit_normal_attack_zh);
		info.AddValue("speech_bubble_behit_normal_attack_cri_zh", speech_bubble_behit_normal_attack_cri_zh);
		info.AddValue("speech_bubble_evade_zh", speech_bubble_evade_zh);
		info.AddValue("speech_bubble_hp_recovery_zh", speech_bubble_hp_recovery_zh);
		info.AddValue("speech_bubble_death_zh", speech_bubble_death_zh);
		info.AddValue("speech_bubble_skill1_zh", speech_bubble_skill1_zh);
		info.AddValue("speech_bubble_skill2_zh", speech_bubble_skill2_zh);
		info.AddValue("skill1_name_zh", skill1_name_zh);
		info.AddValue("skill2_name_zh", skill2_name_zh);
		
		info.AddValue("name_ja", name_ja);
		info.AddValue("speech_bubble_normal_attack_ja", speech_bubble_normal_attack_ja);
		info.AddValue("speech_bubble_normal_attack_cri_ja", speech_bubble_normal_attack_cri_ja);
		info.AddValue("speech_bubble_behit_normal_attack_ja", speech_bubble_behit_normal_attack_ja);
		info.AddValue("speech_bubble_behit_normal_attack_cri_ja", speech_bubble_behit_normal_attack_cri_ja);
		info.AddValue("speech_bubble_evade_ja", speech_bubble_evade_ja);
		info.AddValue("speech_bubble_hp_recovery_ja", speech_bubble_hp_recovery_ja);
		info.AddValue("speech_bubble_death_ja", speech_bubble_death_ja);
		info.AddValue("speech_bubble_skill1_ja", speech_bubble_skill1_ja);
		info.AddValue("speech_bubble_skill2_ja", speech_bubble_skill2_ja);
		info.AddValue("skill1_name_ja", skill1_name_ja);
		info.AddValue("skill2_name_ja", skill2_name_ja);
		
		info.AddValue("name_ar", name_ar);
		info.AddValue("speech_bubble_normal_attack_ar", speech_bubble_normal_attack_ar);
		info.AddValue("speech_bubble_normal_attack_cri_ar", speech_bubble_normal_attack_cri_ar);
		info.AddValue("speech_bubble_behit_normal_attack_ar", speech_bubble_behit_normal_attack_ar);
		info.AddValue("speech_bubble_behit_normal_attack_cri_ar", speech_bubble_behit_normal_attack_cri_ar);
		info.AddValue("speech_bubble_evade_ar", speech_bubble_evade_ar);
		info.AddValue("speech_bubble_hp_recovery_ar", speech_bubble_hp_recovery_ar);
		info.AddValue("speech_bubble_death_ar", speech_bubble_death_ar);
		info.AddValue("speech_bubble_skill1_ar", speech_bubble_skill1_ar);
		info.AddValue("speech_bubble_skill2_ar", speech_bubble_skill2_ar);
		info.AddValue("skill1_name_ar", skill1_name_ar);
		info.AddValue("skill2_name_ar", skill2_name_ar);
		
		info.AddValue("name_fr", name_fr);
		info.AddValue("name_de", name_de);
		info.AddValue("name_it", name_it);
		info.AddValue("name_pt", name_pt);
		info.AddValue("name_es", name_es);
		info.AddValue("speech_bubble_normal_attack_fr", speech_bubble_normal_attack_fr);
		info.AddValue("speech_bubble_normal_attack_de", speech_bubble_normal_attack_de);
		info.AddValue("speech_bubble_normal_attack_it", speech_bubble_normal_attack_it);
		info.AddValue("speech_bubble_normal_attack_pt", speech_bubble_normal_attack_pt);
		info.AddValue("speech_bubble_normal_attack_es", speech_bubble_normal_attack_es);
		info.AddValue("speech_bubble_normal_attack_cri_fr", speech_bubble_normal_attack_cri_fr);
		info.AddValue("speech_bubble_normal_attack_cri_de", speech_bubble_normal_attack_cri_de);
		info.AddValue("speech_bubble_normal_attack_cri_it", speech_bubble_normal_attack_cri_it);
		info.AddValue("speech_bubble_normal_attack_cri_pt", speech_bubble_normal_attack_cri_pt);
		info.AddValue("speech_bubble_normal_attack_cri_es", speech_bubble_normal_attack_cri_es);
		info.AddValue("speech_bubble_behit_normal_attack_fr", speech_bubble_behit_normal_attack_fr);
		info.AddValue("speech_bubble_behit_normal_attack_de", speech_bubble_behit_normal_attack_de);
		info.AddValue("speech_bubble_behit_normal_attack_it", speech_bubble_behit_normal_attack_it);
		info.AddValue("speech_bubble_behit_normal_attack_pt", speech_bubble_behit_normal_attack_pt);
		info.AddValue("speech_bubble_behit_normal_attack_es", speech_bubble_behit_normal_attack_es);
		info.AddValue("speech_bubble_behit_normal_attack_cri_fr", speech_bubble_behit_normal_attack_cri_fr);
		info.AddValue("speech_bubble_behit_normal_attack_cri_de", speech_bubble_behit_normal_attack_cri_de);
		info.AddValue("speech_bubble_behit_normal_attack_cri_it", speech_bubble_behit_normal_attack_cri_it);
		info.AddValue("speech_bubble_behit_normal_attack_cri_pt", speech_bubble_behit_normal_attack_cri_pt);
		info.AddValue("speech_bubble_behit_normal_attack_cri_es", speech_bubble_behit_normal_attack_cri_es);
		info.AddValue("speech_bubble_evade_fr", speech_bubble_evade_fr);
		info.AddValue("speech_bubble_evade_de", speech_bubble_evade_de);
		info.AddValue("speech_bubble_evade_it", speech_bubble_evade_it);
		info.AddValue("speech_bubble_evade_pt", speech_bubble_evade_pt);
		info.AddValue("speech_bubble_evade_es", speech_bubble_evade_es);
		info.AddValue("speech_bubble_hp_recovery_fr", speech_bubble_hp_recovery_fr);
		info.AddValue("speech_bubble_hp_recovery_de", speech_bubble_hp_recovery_de);
		info.AddValue("speech_bubble_hp_recovery_it", speech_bubble_hp_recovery_it);
		info.AddValue("speech_bubble_hp_recovery_pt", speech_bubble_hp_recovery_pt);
		info.AddValue("speech_bubble_hp_recovery_es", speech_bubble_hp_recovery_es);
		info.AddValue("speech_bubble_death_fr", speech_bubble_death_fr);
		info.AddValue("speech_bubble_death_de", speech_bubble_death_de);
		info.AddValue("speech_bubble_death_it", speech_bubble_death_it);
		info.AddValue("speech_bubble_death_pt", speech_bubble_death_pt);
		info.AddValue("speech_bubble_death_es", speech_bubble_death_es);
		info.AddValue("speech_bubble_skill1_fr", speech_bubble_skill1_fr);
		info.AddValue("speech_bubble_skill1_de", speech_bubble_skill1_de);
		info.AddValue("speech_bubble_skill1_it", speech_bubble_skill1_it);
		info.AddValue("speech_bubble_skill1_pt", speech_bubble_skill1_pt);
		info.AddValue("speech_bubble_skill1_es", speech_bubble_skill1_es);
		info.AddValue("speech_bubble_skill2_fr", speech_bubble_skill2_fr);
		info.AddValue("speech_bubble_skill2_de", speech_bubble_skill2_de);
		info.AddValue("speech_bubble_skill2_it", speech_bubble_skill2_it);
		info.AddValue("speech_bubble_skill2_pt", speech_bubble_skill2_pt);
		info.AddValue("speech_bubble_skill2_es", speech_bubble_skill2_es);
		info.AddValue("skill1_name_fr", skill1_name_fr);
		info.AddValue("skill1_name_de", skill1_name_de);
		info.AddValue("skill1_name_it", skill1_name_it);
		info.AddValue("skill1_name_pt", skill1_name_pt);
		info.AddValue("skill1_name_es", skill1_name_es);
		info.AddValue("skill2_name_fr", skill2_name_fr);
		info.AddValue("skill2_name_de", skill2_name_de);
		info.AddValue("skill2_name_it", skill2_name_it);
		info.AddValue("skill2_name_pt", skill2_name_pt);
		info.AddValue("skill2_name_es", skill2_name_es);
		
		// Written last; a new field can be appended here and in the constructor, but data saved
		// without its key will then fail to load.
		info.AddValue("is_new", is_new);
		info.AddValue("season", season);
	}
	#endregion

	#region Load
	/// <summary>
	/// Must run after the fields are filled; until then the stat arrays hold defaults. Example: a
	/// row with hp 500 and up_hp 20 ends up with 500 in aCombatStat_Base and 20 in
	/// aCombatStat_UpByLevel, both at slot eType.HP.
	/// </summary>
	public	override	void	Load_Late ()
	{
		// Each eType value used as an index must be below 8, the array length, or the assignment
		// throws IndexOutOfRangeException.
		aCombatStat_Base[(int)eType.HP] = hp;
		aCombatStat_Base[(int)eType.ATK] = att;
		aCombatStat_Base[(int)eType.DEF] = def;

		// Uses the same eType slots as the base array, so one index reads both the base value and
		// its per-level growth.
		aCombatStat_UpByLevel[(int)eType.HP] = up_hp;
		aCombatStat_UpByLevel[(int)eType.ATK] = up_att;
		aCombatStat_UpByLevel[(int)eType.DEF] = up_def;
	}
	#endregion

	#region NSL
	/// <summary>
	/// Returns the base name field; which language it holds depends on what GetFromLS last wrote,
	/// not on any language argument.
	/// </summary>
	public	string	NSL_name ()
	{
		return name;
	}

	/// <summary>
	/// Skill numbers start at 1: 1 gives skill1_name, 2 gives skill2_name, and any other value,
	/// such as 0 or 3, gives string.Empty rather than throwing.
	/// </summary>
	public	string	NSL_skill_name (int iSkillIndex)
	{
		switch(iSkillIndex){
		case 1:	return	skill1_name;
		case 2:	return	skill2_name;
		}
		return	string.Empty;
	}

	/// <summary>
	/// Like the other NSL_speech_bubble getters, returns the base field unchanged, which is null if
	/// null was stored; this one fills slot 1 of the localisation list.
	/// </summary>
	public	string	NSL_speech_bubble_normal_attack ()
	{
		return	speech_bubble_normal_attack;
	}

	public	string	NSL_speech_bubble_normal_attack_cri ()
	{
		return	speech_bubble_normal_attack_cri;
	}

	/// <summary>
	/// Base field for list slot 3, next to its critical-hit variant in slot 4.
	/// </summary>
	public	string	NSL_speech_bubble_behit_normal_attack ()
	{
		return	speech_bubble_behit_normal_attack;
	}

	public	string	NSL_speech_bubble_behit_normal_attack_cri ()
	{
		return	speech_bubble_behit_normal_attack_cri;
	}

	/// <summary>
	/// Base field for list slot 5.
	/// </summary>
	public	string	NSL_speech_bubble_evade ()
	{
		return	speech_bubble_evade;
	}

	/// <summary>
	/// Base field for list slot 6.
	/// </summary>
	public	string	NSL_speech_bubble_hp_recovery ()
	{
		return	speech_bubble_hp_recovery;
	}

	/// <summary>
	/// Base field for list slot 7.
	/// </summary>
	public	string	NSL_speech_bubble_death ()
	{
		return	speech_bubble_death;
	}

	/// <summary>
	/// Base field for list slot 8; the skill2 text follows in slot 9.
	/// </summary>
	public	string	NSL_speech_bubble_skill1 ()
	{
		return	speech_bubble_skill1;
	}

	public	string	NSL_speech_bubble_skill2 ()
	{
		return	speech_bubble_skill2;
	}

	/// <summary>
	/// Names the same twelve base text fields, in the same order, as SetToLS and GetFromLS; a text
	/// field added to one of the three must be added to all of them.
	/// </summary>
	public override void ClearLS ()
	{
		Util.ClearLS (this, "name");
		Util.ClearLS (this, "speech_bubble_normal_attack");
		Util.ClearLS (this, "speech_bubble_normal_attack_cri");
		Util.ClearLS (this, "speech_bubble_behit_normal_attack");
		Util.ClearLS (this, "speech_bubble_behit_normal_attack_cri");
		Util.ClearLS (this, "speech_bubble_evade");
		Util.ClearLS (this, "speech_bubble_hp_recovery");
		Util.ClearLS (this, "speech_bubble_death");
		Util.ClearLS (this, "speech_bubble_skill1");
		Util.ClearLS (this, "speech_bubble_skill2");
		Util.ClearLS (this, "skill1_name");
		Util.ClearLS (this, "skill2_name");
	}

	/// <summary>
	/// Stamps the row's index on obj so that GetFromLS can reject a list built from another row,
	/// then rebuilds listString with one AddString call per base text field. GetFromLS expects each
	/// text at the slot of its call order here: name at 0, speech_bubble_evade, the sixth call, at
	/// 5, and skill2_name at 11.
	/// </summary>
	public	override	void	SetToLS (ref P3TILSBase obj, eP3Language lanagage)
	{
		obj.index = index;
		// Clearing first means the list holds only what the calls below add, even when obj is
		// reused.
		obj.listString.Clear();

		obj.AddString (lanagage, this, "name");
		obj.AddString (lanagage, this, "speech_bubble_normal_attack");
		obj.AddString (lanagage, this, "speech_bubble_normal_attack_cri");
		obj.AddString (lanagage, this, "speech_bubble_behit_normal_attack");
		obj.AddString (lanagage, this, "speech_bubble_behit_normal_attack_cri");
		obj.AddString (lanagage, this, "speech_bubble_evade");
		obj.AddString (lanagage, this, "speech_bubble_hp_recovery");
		obj.AddString (lanagage, this, "speech_bubble_death");
		obj.AddString (lanagage, this, "speech_bubble_skill1");
		obj.AddString (lanagage, this, "speech_bubble_skill2");
		obj.AddString (lanagage, this, "skill1_name");
		obj.AddString (lanagage, this, "skill2_name");
	}
	/// <summary>
	/// Copies listString back into the twelve base fields by position, the reverse of SetToLS. A
	/// mismatched index logs an error and returns with every field unchanged; obj.listString must
	/// hold at least twelve entries, or the reads below fail.
	/// </summary>
	public override void GetFromLS (P3TILSBase obj)
	{
		if (obj.index != index) {
			Debug.LogError(string.Format("### {0} GetFromLS obj.index({1} != index{2})", GetType(), obj.index, index));
			return;
		}
	
		// Slots 0 to 11 follow the AddString order in SetToLS; reordering either side swaps texts
		// between fields without any error.
		name = obj.listString[0];
		speech_bubble_normal_attack = obj.listString[1];
		speech_bubble_normal_attack_cri = obj.listString[2];
		speech_bubble_behit_normal_attack = obj.listString[3];
		speech_bubble_behit_normal_attack_cri = obj.listString[4];
		speech_bubble_evade = obj.listString[5];
		speech_bubble_hp_recovery = obj.listString[6];
		speech_bubble_death = obj.listString[7];
		speech_bubble_skill1 = obj.listString[8];
		speech_bubble_skill2 = obj.listString[9];
		skill1_name = obj.listString[10];
		skill2_name = obj.listString[11];
	}

	#endregion

	#region	Utility
	/// <summary>
	/// Only the exact value 1 counts; 0, 2 or -1 all give false.
	/// </summary>
	public	bool	IsFixedEvo ()
	{
		return	is_fixed_evo == 1;
	}

	/// <summary>
	/// Narrows IsFixedEvo by also needing evo_index above zero: is_fixed_evo 1 with evo_index 0
	/// gives false, and with evo_index 4 gives true.
	/// </summary>
	public	bool	CanFixedEvo ()
	{
		return	is_fixed_evo == 1 && evo_index > 0;
	}

	/// <summary>
	/// Orders by grade from highest to lowest because b is compared to a: for a.grade 5 and b.grade
	/// 3, Compare(3, 5) is negative, so a sorts first. Equal grades return 0 and leave their order
	/// to the sort routine; both arguments must be non-null.
	/// </summary>
	public	static	int	CompareByGrade (P3TICharacter a, P3TICharacter b)
	{
		return	System.Collections.Comparer.Default.Compare((int)b.grade, (int)a.grade);
	}
	#endregion
}
