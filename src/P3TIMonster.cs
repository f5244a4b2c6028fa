using UnityEngine;
using System;
using System.Runtime.Serialization;


///////////////////////////////
// Monster
///////////////////////////////
#if UNITY_EDITOR || CODE_STAGE_ANTI_CHEAT

[System.Serializable]
public class P3TIMonster : P3TIBase
{

	public string name;
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt 	element_type;
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt 	cri;
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt 	evade;
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt 	attack_speed;
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt 	skill1_index_grade1;
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt 	skill2_index_grade1;
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt 	skill1_index_grade2;
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt 	skill2_index_grade2;
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt 	skill1_index_grade3;
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt 	skill2_index_grade3;
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt 	skill1_index_grade4;
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt 	skill2_index_grade4;
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt 	skill1_index_grade5;
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt 	skill2_index_grade5;

	public float multiple;
	public int recycle_index;
	public string comment;
	public int weapon_type;
	public int range_type;
	public int hero_index;
	public int default_skill_ani;
	public int default_skill2_ani;
	public int default_skill_range_type;
	public int default_skill2_range_type;

	public string	speech_bubble_normal_attack;				// 통상공격 말풍선
	public string	speech_bubble_normal_attack_cri;			// 통상공격 크리티컬 말풍선
	public string	speech_bubble_behit_normal_attack;			// 피격시 말풍선
	public string	speech_bubble_behit_normal_attack_cri;		// 크리티컬 피격시 말풍선
	public string	speech_bubble_evade;						// 회피시 말풍선
	public string	speech_bubble_hp_recovery;					// hp 회복시 말풍선
	public string	speech_bubble_death;						// 사망시 말풍선
	public string	speech_bubble_skill1;						// 스킬 시전시 말풍선
	public string	speech_bubble_skill2;						// 스킬 시전시 말풍선

	public int double_attack_chance;

	// LS ///////////////////////////////
	public string 	name_en;
	public string 	speech_bubble_normal_attack_en;
	public string 	speech_bubble_normal_attack_cri_en;
	public string 	speech_bubble_behit_normal_attack_en;
	public string 	speech_bubble_behit_normal_attack_cri_en;
	public string 	speech_bubble_evade_en;
	public string 	speech_bubble_hp_recovery_en;
	public string 	speech_bubble_death_en;
	public string 	speech_bubble_skill1_en;
	public string 	speech_bubble_skill2_en;

	public string 	name_zh;
	public string 	speech_bubble_normal_attack_zh;
	public string 	speech_bubble_normal_attack_cri_zh;
	public string 	speech_bubble_behit_normal_attack_zh;
	public string 	speech_bubble_behit_normal_attack_cri_zh;
	public string 	speech_bubble_evade_zh;
	public string 	speech_bubble_hp_recovery_zh;
	public string 	speech_bubble_death_zh;
	public string 	speech_bubble_skill1_zh;
	public string 	speech_bubble_skill2_zh;

	public string 	name_ja;
	public string 	speech_bubble_normal_attack_ja;
	public string 	speech_bubble_normal_attack_cri_ja;
	public string 	speech_bubble_behit_normal_attack_ja;
	public string 	speech_bubble_behit_normal_attack_cri_ja;
	public string 	speech_bubble_evade_ja;
	public string 	speech_bubble_hp_recovery_ja;
	public string 	speech_bubble_death_ja;
	public string 	speech_bubble_skill1_ja;
	public string 	speech_bubble_skill2_ja;

	public string 	name_ar;
	public string 	speech_bubble_normal_attack_ar;
	public string 	speech_bubble_normal_attack_cri_ar;
	public string 	speech_bubble_behit_normal_attack_ar;
	public string 	speech_bubble_behit_normal_attack_cri_ar;
	public string 	speech_bubble_evade_ar;
	public string 	speech_bubble_hp_recovery_ar;
	public string 	speech_bubble_death_ar;
	public string 	speech_bubble_skill1_ar;
	public string 	speech_bubble_skill2_ar;

	public string 	name_fr;											// [AAA] 2015.11.16 불어, 독일어, 이태리어, 포르투갈어, 스페인어
	public string 	name_de;
	public string 	name_it;
	public string 	name_pt;
	public string 	name_es;
	public string 	speech_bubble_normal_attack_fr;
	public string 	speech_bubble_normal_attack_de;
	public string 	speech_bubble_normal_attack_it;
	public string 	speech_bubble_normal_attack_pt;
	public string 	speech_bubble_normal_attack_es;
	public string 	speech_bubble_normal_attack_cri_fr;
	public string 	speech_bubble_normal_attack_cri_de;
	public string 	speech_bubble_normal_attack_cri_it;
	public string 	speech_bubble_normal_attack_cri_pt;
	public string 	speech_bubble_normal_attack_cri_es;
	public string 	speech_bubble_behit_normal_attack_fr;
	public string 	speech_bubble_behit_normal_attack_de;
	public string 	speech_bubble_behit_normal_attack_it;
	public string 	speech_bubble_behit_normal_attack_pt;
	public string 	speech_bubble_behit_normal_attack_es;
	public string 	speech_bubble_behit_normal_attack_cri_fr;
	public string 	speech_bubble_behit_normal_attack_cri_de;
	public string 	speech_bubble_behit_normal_attack_cri_it;
	public string 	speech_bubble_behit_normal_attack_cri_pt;
	public string 	speech_bubble_behit_normal_attack_cri_es;
	public string 	speech_bubble_evade_fr;
	public string 	speech_bubble_evade_de;
	public string 	speech_bubble_evade_it;
	public string 	speech_bubble_evade_pt;
	public string 	speech_bubble_evade_es;
	public string 	speech_bubble_hp_recovery_fr;
	public string 	speech_bubble_hp_recovery_de;
	public string 	speech_bubble_hp_recovery_it;
	public string 	speech_bubble_hp_recovery_pt;
	public string 	speech_bubble_hp_recovery_es;
	public string 	speech_bubble_death_fr;
	public string 	speech_bubble_death_de;
	public string 	speech_bubble_death_it;
	public string 	speech_bubble_death_pt;
	public string 	speech_bubble_death_es;
	public string 	speech_bubble_skill1_fr;
	public string 	speech_bubble_skill1_de;
	public string 	speech_bubble_skill1_it;
	public string 	speech_bubble_skill1_pt;
	public string 	speech_bubble_skill1_es;
	public string 	speech_bubble_skill2_fr;
	public string 	speech_bubble_skill2_de;
	public string 	speech_bubble_skill2_it;
	public string 	speech_bubble_skill2_pt;
	public string 	speech_bubble_skill2_es;

	public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt 	skill1_index_grade6;
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt 	skill2_index_grade6;

// LS ///////////////////////////////

	public P3TIMonster() {}

	// [ANTI-HACK 모델] IObscured 방식 모델, 아래와 같이 '특별처리 생성자'가 있어야 한다.
	#region For_IObscured
	private P3TIMonster(SerializationInfo info, StreamingContext context)
	{
		index 				= (int)info.GetValue("index"			, typeof(int));
		version 			= (int)info.GetValue("version"			, typeof(int));

		name 					= (string)info.GetValue("name"			, typeof(string));
		element_type			= (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)(int)info.GetValue("element_type"	, typeof(int));
		cri						= (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)(int)info.GetValue("cri"		, typeof(int));
		evade					= (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)(int)info.GetValue("evade"	, typeof(int));
		attack_speed			= (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)(int)info.GetValue("attack_speed"	, typeof(int));
		skill1_index_grade1		= (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)(int)info.GetValue("skill1_index_grade1"	, typeof(int));
		skill2_index_grade1		= (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)(int)info.GetValue("skill2_index_grade1"	, typeof(int));
		skill1_index_grade2		= (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)(int)info.GetValue("skill1_index_grade2"	, typeof(int));
		skill2_index_grade2		= (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)(int)info.GetValue("skill2_index_grade2"	, typeof(int));
		skill1_index_grade3		= (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)(int)info.GetValue("skill1_index_grade3"	, typeof(int));
		skill2_index_grade3		= (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)(int)info.GetValue("skill2_index_grade3"	, typeof(int));
		skill1_index_grade4		= (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)(int)info.GetValue("skill1_index_grade4"	, typeof(int));
		skill2_index_grade4		= (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)(int)info.GetValue("skill2_index_grade4"	, typeof(int));
		skill1_index_grade5		= (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)(int)info.GetValue("skill1_index_grade5"	, typeof(int));
		skill2_index_grade5		= (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)(int)info.GetValue("skill2_index_grade5"	, typeof(int));

		multiple				= (float)info.GetValue("multiple"	, typeof(float));
		recycle_index			= (int)info.GetValue("recycle_index"	, typeof(int));
		comment					= (string)info.GetValue("comment"	, typeof(string));
		weapon_type				= (int)info.GetValue("weapon_type"	, typeof(int));
		range_type				= (int)info.GetValue("range_type"	, typeof(int));
		hero_index				= (int)info.GetValue("hero_index"	, typeof(int));
		default_skill_ani		= (int)info.GetValue("default_skill_ani"	, typeof(int));
		default_skill2_ani		= (int)info.GetValue("default_skill2_ani"	, typeof(int));
		default_skill_range_type = (int)info.GetValue("default_skill_range_type"	, typeof(int));
		default_skill2_range_type = (int)info.GetValue("default_skill2_range_type"	, typeof(int));

		speech_bubble_normal_attack 				= (string)info.GetValue("speech_bubble_normal_attack"	, typeof(string));
		speech_bubble_normal_attack_cri 			= (string)info.GetValue("speech_bubble_normal_attack_cri"	, typeof(string));
		speech_bubble_behit_normal_attack 			= (string)info.GetValue("speech_bubble_behit_normal_attack"	, typeof(string));
		speech_bubble_behit_normal_attack_cri 		= (string)info.GetValue("speech_bubble_behit_normal_attack_cri"	, typeof(string));
		speech_bubble_evade 						= (string)info.GetValue("speech_bubble_evade"	, typeof(string));
		speech_bubble_hp_recovery 					= (string)info.GetValue("speech_bubble_hp_recovery"	, typeof(string));
		speech_bubble_death 						= (string)info.GetValue("speech_bubble_death"	, typeof(string));
		speech_bubble_skill1 						= (string)info.GetValue("speech_bubble_skill1"	, typeof(string));
		speech_bubble_skill2 						= (string)info.GetValue("speech_bubble_skill2"	, typeof(string));
		double_attack_chance 						= (int)info.GetValue("double_attack_chance"	, typeof(int));

		name_en 						= (string)info.GetValue("name_en"	, typeof(string));
		speech_bubble_normal_attack_en 				= (string)info.GetValue("speech_bubble_normal_attack_en"	, typeof(string));
		speech_bubble_normal_attack_cri_en 			= (string)info.GetValue("speech_bubble_normal_attack_cri_en"	, typeof(string));
		speech_bubble_behit_normal_attack_en 		= (string)info.GetValue("speech_bubble_behit_normal_attack_en"	, typeof(string));
		speech_bubble_behit_normal_attack_cri_en 	= (string)info.GetValue("speech_bubble_behit_normal_attack_cri_en"	, typeof(string));
		speech_bubble_evade_en 						= (string)info.GetValue("speech_bubble_evade_en"	, typeof(string));
		speech_bubble_hp_recovery_en 				= (string)info.GetValue("speech_bubble_hp_recovery_en"	, typeof(string));
		speech_bubble_death_en 						= (string)info.GetValue("speech_bubble_death_en"	, typeof(string));
		speech_bubble_skill1_en 					= (string)info.GetValue("speech_bubble_skill1_en"	, typeof(string));
		speech_bubble_skill2_en 					= (string)info.GetValue("speech_bubble_skill2_en"	, typeof(string));

		name_zh 						= (string)info.GetValue("name_zh"	, typeof(string));
		speech_bubble_normal_attack_zh 				= (string)info.GetValue("speech_bubble_normal_attack_zh"	, typeof(string));
		speech_bubble_normal_attack_cri_zh 			= (string)info.GetValue("speech_bubble_normal_attack_cri_zh"	, typeof(string));
		speech_bubble_behit_normal_attack_zh 		= (string)info.GetValue("speech_bubble_behit_normal_attack_zh"	, typeof(string));
		speech_bubble_behit_normal_attack_cri_zh 	= (string)info.GetValue("speech_bubble_behit_normal_attack_cri_zh"	, typeof(string));
		speech_bubble_evade_zh 						= (string)info.GetValue("speech_bubble_evade_zh"	, typeof(string));
		speech_bubble_hp_recovery_zh 				= (string)info.GetValue("speech_bubble_hp_recovery_zh"	, typeof(string));
		speech_bubble_death_zh 						= (string)info.GetValue("speech_bubble_death_zh"	, typeof(string));
		speech_bubble_skill1_zh 					= (string)info.GetValue("speech_bubble_skill1_zh"	, typeof(string));
		speech_bubble_skill2_zh 					= (string)info.GetValue("speech_bubble_skill2_zh"	, typeof(string));

		name_ja 						= (string)info.GetValue("name_ja"	, typeof(string));
		speech_bubble_normal_attack_ja 				= (string)info.GetValue("speech_bubble_normal_attack_ja"	, typeof(string));
		speech_bubble_normal_attack_cri_ja 			= (string)info.GetValue("speech_bubble_normal_attack_cri_ja"	, typeof(string));
		speech_bubble_behit_normal_attack_ja 		= (string)info.GetValue("speech_bubble_behit_normal_attack_ja"	, typeof(string));
		speech_bubble_behit_normal_attack_cri_ja 	= (string)info.GetValue("speech_bubble_behit_normal_attack_cri_ja"	, typeof(string));
		speech_bubble_evade_ja 						= (string)info.GetValue("speech_bubble_evade_ja"	, typeof(string));
		speech_bubble_hp_recovery_ja 				= (string)info.GetValue("speech_bubble_hp_recovery_ja"	, typeof(string));
		speech_bubble_death_ja 						= (string)info.GetValue("speech_bubble_death_ja"	, typeof(string));
		speech_bubble_skill1_ja 					= (string)info.GetValue("speech_bubble_skill1_ja"	, typeof(string));
		speech_bubble_skill2_ja 					= (string)info.GetValue("speech_bubble_skill2_ja"	, typeof(string));

		name_ar 						= (string)info.GetValue("name_ar"	, typeof(string));
		speech_bubble_normal_attack_ar 				= (string)info.GetValue("speech_bubble_normal_attack_ar"	, typeof(string));
		speech_bubble_normal_attack_cri_ar 			= (string)info.GetValue("speech_bubble_normal_attack_cri_ar"	, typeof(string));
		speech_bubble_behit_normal_attack_ar 		= (string)info.GetValue("speech_bubble_behit_normal_attack_ar"	, typeof(string));
		speech_bubble_behit_normal_attack_cri_ar 	= (string)info.GetValue("speech_bubble_behit_normal_attack_cri_ar"	, typeof(string));
		speech_bubble_evade_ar 						= (string)info.GetValue("speech_bubble_evade_ar"	, typeof(string));
		speech_bubble_hp_recovery_ar 				= (string)info.GetValue("speech_bubble_hp_recovery_ar"	, typeof(string));
		speech_bubble_death_ar 						= (string)info.GetValue("speech_bubble_death_ar"	, typeof(string));
		speech_bubble_skill1_ar 					= (string)info.GetValue("speech_bubble_skill1_ar"	, typeof(string));
		speech_bubble_skill2_ar 					= (string)info.GetValue("speech_bubble_skill2_ar"	, typeof(string));

		name_fr 						= (string)info.GetValue("name_fr"	, typeof(string));					// [AAA] 2015.11.16 불어, 독일어, 이태리어, 포르투갈어, 스페인어
		name_de 						= (string)info.GetValue("name_de"	, typeof(string));
		name_it 						= (string)info.GetValue("name_it"	, typeof(string));
		name_pt 						= (string)info.GetValue("name_pt"	, typeof(string));
		name_es 						= (string)info.GetValue("name_es"	, typeof(string));
		speech_bubble_normal_attack_fr 				= (string)info.GetValue("speech_bubble_normal_attack_fr"	, typeof(string));
		speech_bubble_normal_attack_de 				= (string)info.GetValue("speech_bubble_normal_attack_de"	, typeof(string));
		speech_bubble_normal_attack_it 				= (string)info.GetValue("speech_bubble_normal_attack_it"	, typeof(string));
		speech_bubble_normal_attack_pt 				= (string)info.GetValue("speech_bubble_normal_attack_pt"	, typeof(string));
		speech_bubble_normal_attack_es 				= (string)info.GetValue("speech_bubble_normal_attack_es"	, typeof(string));
		speech_bubble_normal_attack_cri_fr 			= (string)info.GetValue("speech_bubble_normal_attack_cri_fr"	, typeof(string));
		speech_bubble_normal_attack_cri_de 			= (string)info.GetValue("speech_bubble_normal_attack_cri_de"	, typeof(string));
		speech_bubble_normal_attack_cri_it 			= (string)info.GetValue("speech_bubble_normal_attack_cri_it"	, typeof(string));
		speech_bubble_normal_attack_cri_pt 			= (string)info.GetValue("speech_bubble_normal_attack_cri_pt"	, typeof(string));
		speech_bubble_normal_attack_cri_es 			= (string)info.GetValue("speech_bubble_normal_attack_cri_es"	, typeof(string));
		speech_bubble_behit_normal_attack_fr 		= (string)info.GetValue("speech_bubble_behit_normal_attack_fr"	, typeof(string));
		speech_bubble_behit_normal_attack_de 		= (string)info.GetValue("speech_bubble_behit_normal_attack_de"	, typeof(string));
		speech_bubble_behit_normal_attack_it 		= (string)info.GetValue("speech_bubble_behit_normal_attack_it"	, typeof(string));
		speech_bubble_behit_normal_attack_pt 		= (string)info.GetValue("speech_bubble_behit_normal_attack_pt"	, typeof(string));
		speech_bubble_behit_normal_attack_es 		= (string)info.GetValue("speech_bubble_behit_normal_attack_es"	, typeof(string));
		speech_bubble_behit_normal_attack_cri_fr 	= (string)info.GetValue("speech_bubble_behit_normal_attack_cri_fr"	, typeof(string));
		speech_bubble_behit_normal_attack_cri_de 	= (string)info.GetValue("speech_bubble_behit_normal_attack_cri_de"	, typeof(string));
		speech_bubble_behit_normal_attack_cri_it 	= (string)info.GetValue("speech_bubble_behit_normal_attack_cri_it"	, typeof(string));
		speech_bubble_behit_normal_attack_cri_pt 	= (string)info.GetValue("speech_bubble_behit_normal_attack_cri_pt"	, typeof(string));
		speech_bubble_behit_normal_attack_cri_es 	= (string)info.GetValue("speech_bubble_behit_normal_attack_cri_es"	, typeof(string));
		speech_bubble_evade_fr 						= (string)info.GetValue("speech_bubble_evade_fr"	, typeof(string));
		speech_bubble_evade_de 						= (string)info.GetValue("speech_bubble_evade_de"	, typeof(string));
		speech_bubble_evade_it 						= (string)info.GetValue("speech_bubble_evade_it"	, typeof(string));
		speech_bubble_evade_pt 						= (string)info.GetValue("speech_bubble_evade_pt"	, typeof(string));
		speech_bubble_evade_es 						= (string)info.GetValue("speech_bubble_evade_es"	, typeof(string));
		speech_bubble_hp_recovery_fr 				= (string)info.GetValue("speech_bubble_hp_recovery_fr"	, typeof(string));
		speech_bubble_hp_recovery_de 				= (string)info.GetValue("speech_bubble_hp_recovery_de"	, typeof(string));
		speech_bubble_hp_recovery_it 				= (string)info.GetValue("speech_bubble_hp_recovery_it"	, typeof(string));
		speech_bubble_hp_recovery_pt 				= (string)info.GetValue("speech_bubble_hp_recovery_pt"	, typeof(string));
		speech_bubble_hp_recovery_es 				= (string)info.GetValue("speech_bubble_hp_recovery_es"	, typeof(string));
		speech_bubble_death_fr 						= (string)info.GetValue("speech_bubble_death_fr"	, typeof(string));
		speech_bubble_death_de 						= (string)info.GetValue("speech_bubble_death_de"	, typeof(string));
		speech_bubble_death_it 						= (string)info.GetValue("speech_bubble_death_it"	, typeof(string));
		speech_bubble_death_pt 						= (string)info.GetValue("speech_bubble_death_pt"	, typeof(string));
		speech_bubble_death_es 						= (string)info.GetValue("speech_bubble_death_es"	, typeof(string));
		speech_bubble_skill1_fr 					= (string)info.GetValue("speech_bubble_skill1_fr"	, typeof(string));
		speech_bubble_skill1_de 					= (string)info.GetValue("speech_bubble_skill1_de"	, typeof(string));
		speech_bubble_skill1_it 					= (string)info.GetValue("speech_bubble_skill1_it"	, typeof(string));
		speech_bubble_skill1_pt 					= (string)info.GetValue("speech_bubble_skill1_pt"	, typeof(string));
		speech_bubble_skill1_es 					= (string)info.GetValue("speech_bubble_skill1_es"	, typeof(string));
		speech_bubble_skill2_fr 					= (string)info.GetValue("speech_bubble_skill2_fr"	, typeof(string));
		speech_bubble_skill2_de 					= (string)info.GetValue("speech_bubble_skill2_de"	, typeof(string));
		speech_bubble_skill2_it 					= (string)info.GetValue("speech_bubble_skill2_it"	, typeof(string));
		speech_bubble_skill2_pt 					= (string)info.GetValue("speech_bubble_skill2_pt"	, typeof(string));
		speech_bubble_skill2_es 					= (string)info.GetValue("speech_bubble_skill2_es"	, typeof(string));

		skill1_index_grade6			= (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)(int)info.GetValue("skill1_index_grade6"	, typeof(int));
		skill2_index_grade6			= (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)(int)info.GetValue("skill2_index_grade6"	, typeof(int));
	}
	public override void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		info.AddValue("index"	, index);
		info.AddValue("version"	, version);

		info.AddValue("name"				, name);
		info.AddValue("element_type"		, (int)element_type);
		info.AddValue("cri"					, (int)cri);
		info.AddValue("evade"				, (int)evade);
		info.AddValue("attack_speed"		, (int)attack_speed);
		info.AddValue("skill1_index_grade1"	, (int)skill1_index_grade1);
		info.AddValue("skill2_index_grade1"	, (int)skill2_index_grade1);
		info.AddValue("skill1_index_grade2"	, (int)skill1_index_grade2);
		info.AddValue("skill2_index_grade2"	, (int)skill2_index_grade2);
		info.AddValue("skill1_index_grade3"	, (int)skill1_index_grade3);
		info.AddValue("skill2_index_grade3"	, (int)skill2_index_grade3);
		info.AddValue("skill1_index_grade4"	, (int)skill1_index_grade4);
		info.AddValue("skill2_index_grade4"	, (int)skill2_index_grade4);
		info.AddValue("skill1_index_grade5"	, (int)skill1_index_grade5);
		info.AddValue("skill2_index_grade5"	, (int)skill2_index_grade5);

		info.AddValue("multiple"			, multiple);
		info.AddValue("recycle_index"		, recycle_index);
		info.AddValue("comment"				, comment);
		info.AddValue("weapon_type"			, weapon_type);
		info.AddValue("range_type"			, range_type);
		info.AddValue("hero_index"			, hero_index);
		info.AddValue("default_skill_ani"	, default_skill_ani);
		info.AddValue("default_skill2_ani"	, default_skill2_ani);
		info.AddValue("default_skill_range_type"	, default_skill_range_type);
		info.AddValue("default_skill2_range_type"	, default_skill2_range_type);

		info.AddValue("speech_bubble_normal_attack"			, speech_bubble_normal_attack);
		info.AddValue("speech_bubble_normal_attack_cri"		, speech_bubble_normal_attack_cri);
		info.AddValue("speech_bubble_behit_normal_attack"	, speech_bubble_behit_normal_attack);
		info.AddValue("speech_bubble_behit_normal_attack_cri", speech_bubble_behit_normal_attack_cri);
		info.AddValue("speech_bubble_evade"					, speech_bubble_evade);
		info.AddValue("speech_bubble_hp_recovery"			, speech_bubble_hp_recovery);
		info.AddValue("speech_bubble_death"					, speech_bubble_death);
		info.AddValue("speech_bubble_skill1"				, speech_bubble_skill1);
		info.AddValue("speech_bubble_skill2"				, speech_bubble_skill2);

		info.AddValue("double_attack_chance", double_attack_chance);

		info.AddValue("name_en"						, name_en);
		info.AddValue("speech_bubble_normal_attack_en"			, speech_bubble_normal_attack_en);
		info.AddValue("speech_bubble_normal_attack_cri_en"		, speech_bubble_normal_attack_cri_en);
		info.AddValue("speech_bubble_behit_normal_attack_en"	, speech_bubble_behit_normal_attack_en);
		info.AddValue("speech_bubble_behit_normal_attack_cri_en", speech_bubble_behit_normal_attack_cri_en);
		info.AddValue("speech_bubble_evade_en"					, speech_bubble_evade_en);
		info.AddValue("speech_bubble_hp_recovery_en"			, speech_bubble_hp_recovery_en);
		info.AddValue("speech_bubble_death_en"					, speech_bubble_death_en);
		info.AddValue("speech_bubble_skill1_en"					, speech_bubble_skill1_en);
		info.AddValue("speech_bubble_skill2_en"					, speech_bubble_skill2_en);

		info.AddValue("name_zh"						, name_zh);
		info.AddValue("speech_bubble_normal_attack_zh"			, speech_bubble_normal_attack_zh);
		info.AddValue("speech_bubble_normal_attack_cri_zh"		, speech_bubble_normal_attack_cri_zh);
		info.AddValue("speech_bubble_behit_normal_attack_zh"	, speech_bubble_behit_normal_attack_zh);
		info.AddValue("speech_bubble_behit_normal_attack_cri_zh", speech_bubble_behit_normal_attack_cri_zh);
		info.AddValue("speech_bubble_evade_zh"					, speech_bubble_evade_zh);
		info.AddValue("speech_bubble_hp_recovery_zh"			, speech_bubble_hp_recovery_zh);
		info.AddValue("speech_bubble_death_zh"					, speech_bubble_death_zh);
		info.AddValue("speech_bubble_skill1_zh"					, speech_bubble_skill1_zh);
		info.AddValue("speech_bubble_skill2_zh"					, speech_bubble_skill2_zh);

		info.AddValue("name_ja"						, name_ja);
		info.AddValue("speech_bubble_normal_attack_ja"			, speech_bubble_normal_attack_ja);
		info.AddValue("speech_bubble_normal_attack_cri_ja"		, speech_bubble_normal_attack_cri_ja);
		info.AddValue("speech_bubble_behit_normal_attack_ja"	, speech_bubble_behit_normal_attack_ja);
		info.AddValue("speech_bubble_behit_normal_attack_cri_ja", speech_bubble_behit_normal_attack_cri_ja);
		info.AddValue("speech_bubble_evade_ja"					, speech_bubble_evade_ja);
		info.AddValue("speech_bubble_hp_recovery_ja"			, speech_bubble_hp_recovery_ja);
		info.AddValue("speech_bubble_death_ja"					, speech_bubble_death_ja);
		info.AddValue("speech_bubble_skill1_ja"					, speech_bubble_skill1_ja);
		info.AddValue("speech_bubble_skill2_ja"					, speech_bubble_skill2_ja);

		info.AddValue("name_ar"						, name_ar);
		info.AddValue("speech_bubble_normal_attack_ar"			, speech_bubble_normal_attack_ar);
		info.AddValue("speech_bubble_normal_attack_cri_ar"		, speech_bubble_normal_attack_cri_ar);
		info.AddValue("speech_bubble_behit_normal_attack_ar"	, speech_bubble_behit_normal_attack_ar);
		info.AddValue("speech_bubble_behit_normal_attack_cri_ar", speech_bubble_behit_normal_attack_cri_ar);
		info.AddValue("speech_bubble_evade_ar"					, speech_bubble_evade_ar);
		info.AddValue("speech_bubble_hp_recovery_ar"			, speech_bubble_hp_recovery_ar);
		info.AddValue("speech_bubble_death_ar"					, speech_bubble_death_ar);
		info.AddValue("speech_bubble_skill1_ar"					, speech_bubble_skill1_ar);
		info.AddValue("speech_bubble_skill2_ar"					, speech_bubble_skill2_ar);

		info.AddValue("name_fr"						, name_fr);				// [AAA] 2015.11.16 불어, 독일어, 이태리어, 포르투갈어, 스페인어
		info.AddValue("name_de"						, name_de);
		info.AddValue("name_it"						, name_it);
		info.AddValue("name_pt"						, name_pt);
		info.AddValue("name_es"						, name_es);
		info.AddValue("speech_bubble_normal_attack_fr"				, speech_bubble_normal_attack_fr);
		info.AddValue("speech_bubble_normal_attack_de"				, speech_bubble_normal_attack_de);
		info.AddValue("speech_bubble_normal_attack_it"				, speech_bubble_normal_attack_it);
		info.AddValue("speech_bubble_normal_attack_pt"				, speech_bubble_normal_attack_pt);
		info.AddValue("speech_bubble_normal_attack_es"				, speech_bubble_normal_attack_es);
		info.AddValue("speech_bubble_normal_attack_cri_fr"			, speech_bubble_normal_attack_cri_fr);
		info.AddValue("speech_bubble_normal_attack_cri_de"			, speech_bubble_normal_attack_cri_de);
		info.AddValue("speech_bubble_normal_attack_cri_it"			, speech_bubble_normal_attack_cri_it);
		info.AddValue("speech_bubble_normal_attack_cri_pt"			, speech_bubble_normal_attack_cri_pt);
		info.AddValue("speech_bubble_normal_attack_cri_es"			, speech_bubble_normal_attack_cri_es);
		info.AddValue("speech_bubble_behit_normal_attack_fr"		, speech_bubble_behit_normal_attack_fr);
		info.AddValue("speech_bubble_behit_normal_attack_de"		, speech_bubble_behit_normal_attack_de);
		info.AddValue("speech_bubble_behit_normal_attack_it"		, speech_bubble_behit_normal_attack_it);
		info.AddValue("speech_bubble_behit_normal_attack_pt"		, speech_bubble_behit_normal_attack_pt);
		info.AddValue("speech_bubble_behit_normal_attack_es"		, speech_bubble_behit_normal_attack_es);
		info.AddValue("speech_bubble_behit_normal_attack_cri_fr"	, speech_bubble_behit_normal_attack_cri_fr);
		info.AddValue("speech_bubble_behit_normal_attack_cri_de"	, speech_bubble_behit_normal_attack_cri_de);
		info.AddValue("speech_bubble_behit_normal_attack_cri_it"	, speech_bubble_behit_normal_attack_cri_it);
		info.AddValue("speech_bubble_behit_normal_attack_cri_pt"	, speech_bubble_behit_normal_attack_cri_pt);
		info.AddValue("speech_bubble_behit_normal_attack_cri_es"	, speech_bubble_behit_normal_attack_cri_es);
		info.AddValue("speech_bubble_evade_fr"						, speech_bubble_evade_fr);
		info.AddValue("speech_bubble_evade_de"						, speech_bubble_evade_de);
		info.AddValue("speech_bubble_evade_it"						, speech_bubble_evade_it);
		info.AddValue("speech_bubble_evade_pt"						, speech_bubble_evade_pt);
		info.AddValue("speech_bubble_evade_es"						, speech_bubble_evade_es);
		info.AddValue("speech_bubble_hp_recovery_fr"				, speech_bubble_hp_recovery_fr);
		info.AddValue("speech_bubble_hp_recovery_de"				, speech_bubble_hp_recovery_de);
		info.AddValue("speech_bubble_hp_recovery_it"				, speech_bubble_hp_recovery_it);
		info.AddValue("speech_bubble_hp_recovery_pt"				, speech_bubble_hp_recovery_pt);
		info.AddValue("speech_bubble_hp_recovery_es"				, speech_bubble_hp_recovery_es);
		info.AddValue("speech_bubble_death_fr"						, speech_bubble_death_fr);
		info.AddValue("speech_bubble_death_de"						, speech_bubble_death_de);
		info.AddValue("speech_bubble_death_it"						, speech_bubble_death_it);
		info.AddValue("speech_bubble_death_pt"						, speech_bubble_death_pt);
		info.AddValue("speech_bubble_death_es"						, speech_bubble_death_es);
		info.AddValue("speech_bubble_skill1_fr"						, speech_bubble_skill1_fr);
		info.AddValue("speech_bubble_skill1_de"						, speech_bubble_skill1_de);
		info.AddValue("speech_bubble_skill1_it"						, speech_bubble_skill1_it);
		info.AddValue("speech_bubble_skill1_pt"						, speech_bubble_skill1_pt);
		info.AddValue("speech_bubble_skill1_es"						, speech_bubble_skill1_es);
		info.AddValue("speech_bubble_skill2_fr"						, speech_bubble_skill2_fr);
		info.AddValue("speech_bubble_skill2_de"						, speech_bubble_skill2_de);
		info.AddValue("speech_bubble_skill2_it"						, speech_bubble_skill2_it);
		info.AddValue("speech_bubble_skill2_pt"						, speech_bubble_skill2_pt);
		info.AddValue("speech_bubble_skill2_es"						, speech_bubble_skill2_es);

		info.AddValue("skill1_index_grade6"			, (int)skill1_index_grade6);
		info.AddValue("skill2_index_grade6"			, (int)skill2_index_grade6);
	}
	#endregion


	//////////////////////////////////////////////////////////
	// LS ////////////////////////////////////////////////////

	// [AAA] 로컬라이징 코드에 맞게 다시 작업해줌.
	// [AAA] 다국어와 관련한 벨류값들을 받아오는 곳.
	public string NSL_name() {
		// [BBB] 선택한 언어의 리스트에 넣어준 이름 데이터를 반환 할 수 있게 수정. 2014.3.3
		return name;
	}

	public string NSL_speech_bubble_normal_attack() {
		return speech_bubble_normal_attack;
	}

	public string NSL_speech_bubble_normal_attack_cri() {
		return speech_bubble_normal_attack_cri;
	}

	public string NSL_speech_bubble_behit_normal_attack() {
		return speech_bubble_behit_normal_attack;
	}

	public string NSL_speech_bubble_behit_normal_attack_cri() {
		return speech_bubble_behit_normal_attack_cri;
	}

	public string NSL_speech_bubble_evade() {
		return speech_bubble_evade;
	}

	public string NSL_speech_bubble_hp_recovery() {
		return speech_bubble_hp_recovery;
	}

	public string NSL_speech_bubble_death() {
		return speech_bubble_death;
	}

	public string NSL_speech_bubble_skill1() {
		return speech_bubble_skill1;
	}

	public string NSL_speech_bubble_skill2() {
		return speech_bubble_skill2;
	}

	public override void ClearLS() // 2014.3.4. 부모loaded_table 리셋.
	{
		// [AAA] 로컬라이징 코드에 맞게 다시 작업해줌.
		// [BBB] 2014.3.4. 데이터 테이블 클리어
		Util.ClearLS(this, "name");
		Util.ClearLS(this, "speech_bubble_normal_attack");
		Util.ClearLS(this, "speech_bubble_normal_attack_cri");
		Util.ClearLS(this, "speech_bubble_behit_normal_attack");
		Util.ClearLS(this, "speech_bubble_behit_normal_attack_cri");
		Util.ClearLS(this, "speech_bubble_evade");
		Util.ClearLS(this, "speech_bubble_hp_recovery");
		Util.ClearLS(this, "speech_bubble_death");
		Util.ClearLS(this, "speech_bubble_skill1");
		Util.ClearLS(this, "speech_bubble_skill2");
	}

	// [BBB] 2014.3.3. 로컬라이징 다국어 지원
	// LS데이터를 각각 변수명으로 지정해서 리스트로 저장해 줄 수도 있지만 무조건 변수명을 똑같이 맞춰줘야 하기에 비추.
	// 대신 LS데이터 생성하는 부분을 기본 데이터안에 만들어 줘서 호출만 간편하게 하는 방식이 유지보수에 유리함.
	// [AAA] 로컬라이징 코드에 맞게 다시 작업해줌.
	public override void SetToLS(ref P3TILSBase obj, eP3Language lanagage)
	{
		obj.index = index;								// 인덱스

		obj.listString.Clear();							// LS데이터를 추가해주기 전에 초기화 해준다.

		// [BBB] 각자 로컬데이터 추가. 2014.3.3
		obj.AddString(lanagage, this,"name");
		obj.AddString(lanagage, this,"speech_bubble_normal_attack");
		obj.AddString(lanagage, this,"speech_bubble_normal_attack_cri");
		obj.AddString(lanagage, this,"speech_bubble_behit_normal_attack");
		obj.AddString(lanagage, this,"speech_bubble_behit_normal_attack_cri");
		obj.AddString(lanagage, this,"speech_bubble_evade");
		obj.AddString(lanagage, this,"speech_bubble_hp_recovery");
		obj.AddString(lanagage, this,"speech_bubble_death");
		obj.AddString(lanagage, this,"speech_bubble_skill1");
		obj.AddString(lanagage, this,"speech_bubble_skill2");
	}

	// [AAA] 로컬라이징 코드에 맞게 다시 작업해줌.
	public override void GetFromLS(P3TILSBase obj)
	{
		if (obj.index != index)		{
			Debug.LogError(string.Format("### {0} GetFromLS obj.index({1} != index{2})", GetType(), obj.index, index));
			return;
		}

		// [BBB] 2014.3.4. 언어 리스트가 초기화시점에 확정된프로젝트가 아니므로 localize전에 프로젝트에 포함된 리스트 갯수 만큼만 c#에서 다시 넣어줘야 유지관리 안 꼬인다.
		// 엑셀상에서 index도 추가되었으므로 로컬라이징 전에 언어리스트가 갯수가 맞지않을경우 잘못된 언어정보 상태로 AddRow가 될 가능성이 많음.
		// LS Manager에서 갯수만 세서 각각의 각오브젝트에 넘겨주는 방식으로 할수도 있지만
		// 각각의 클래스를 갯수가 변화되었을때 매번 따로 수정해 줘야 하고, 로딩시間만 무의미하게 연장될 뿐으로 거의의미가 없기 때문에 전체갯수 체크하지 않도록 수정했습니다.

		name = obj.listString[0];

		speech_bubble_normal_attack				= obj.listString[1];
		speech_bubble_normal_attack_cri			= obj.listString[2];
		speech_bubble_behit_normal_attack		= obj.listString[3];
		speech_bubble_behit_normal_attack_cri	= obj.listString[4];
		speech_bubble_evade						= obj.listString[5];
		speech_bubble_hp_recovery				= obj.listString[6];
		speech_bubble_death						= obj.listString[7];
		speech_bubble_skill1					= obj.listString[8];
		speech_bubble_skill2					= obj.listString[9];
	}

} // class
#endif // UNITY_EDITOR || CODE_STAGE_ANTI_CHEAT
