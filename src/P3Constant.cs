/*
 * Holds the game's tuning values as static fields: animation and sprite names, store and support
 * page addresses, costs, timers, rates and per-grade tables. Most numbers start from compiled
 * defaults and are wrapped in the CodeStage anti-cheat Obscured types, so they are kept masked in
 * memory. Init overwrites them from the Constant table held by P3TableMgr. It walks each table row
 * by its index, casts the index to eConstantType and stores the row's value in the matching field.
 * Code that reads these fields before Init has run, or after Init returned early, sees the
 * compiled defaults.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public static class P3Constant
{
	/// <summary>
	/// The ON/OFF sprite names pair with TabButtonLabelColorON/OFF further down, so a tab's look
	/// comes from these four members together.
	/// </summary>
	public const string TabButtonSpriteNameON = "BG_TabSelect01";
	public const string TabButtonSpriteNameOFF = "BG_TabSelect00";

	/// <summary>
	/// Animation clip names are const, so they are baked into each caller at compile time and Init
	/// never touches them.
	/// </summary>
	public const string HERO_ANI_NAME__EMPTY = "empty";
	public const string HERO_ANI_NAME__IDLE = "idle_01";
	public const string HERO_ANI_NAME__MOVE = "move_01";
	public const string HERO_ANI_NAME__MOVE_FUN = "move_01_fun";
	public const string HERO_ANI_NAME__BATTLE_IDLE = "battle_idle_01";
	public const string HERO_ANI_NAME__ATTACK01 = "attack_01";
	public const string HERO_ANI_NAME__ATTACK02 = "attack_02";
	public const string HERO_ANI_NAME__HIT = "hit_01";
	public const string HERO_ANI_NAME__DEATH = "death";
	public const string HERO_ANI_NAME__WIN = "win";
	public const string HERO_ANI_NAME__LOSE = "lose";
	/// <summary>
	/// The emotion states reuse the numbered idle clips: surprise, anger, happy, pain and sleep map
	/// to idle_02 through idle_06.
	/// </summary>
	public const string HERO_ANI_NAME__SURPRISE = "idle_02";
	public const string HERO_ANI_NAME__ANGER = "idle_03";
	public const string HERO_ANI_NAME__HAPPY = "idle_04";
	public const string HERO_ANI_NAME__PAIN = "idle_05";
	public const string HERO_ANI_NAME__SLEEP = "idle_06";
	public const string HERO_ANI_NAME__TALK = "talk";
	public const string HERO_ANI_NAME__SKILL01 = "skill_01";
	public const string HERO_ANI_NAME__SKILL02 = "skill_02";
	public const string HERO_ANI_NAME__SKILL03 = "skill_03";
	public const string HERO_ANI_NAME__SKILL04 = "skill_04";
	public const string HERO_ANI_NAME__SKILL05 = "skill_05";
	public const string HERO_ANI_NAME__SKILL06 = "skill_06";
	
	// 캐릭터의 스킬시작 애니메이션 이름.
	public const string HERO_ANI_NAME__SKILL_START = "skill_start";


	//url address
	public static string URL_PLAYSTORE_APP_PAGE_FOR_JAPAN		= "https://play.google.com/store/apps/details?id=com.example.adventuregame";
	public static string URL_APPSTORE_APP_PAGE_FOR_JAPAN		= "https://itunes.apple.com/jp/app/examplegame/id0000000000?l=ja&ls=1&mt=8"; 
	public static string URL_CBT_EVENT_PAGE						= "http://m.blog.naver.com/PostList.nhn?blogId=examplegameblog&categoryNo=36";
	public static string URL_CS_PAGE							= "http://cs.game.example/cs/MobCustomSvc.aspx?G_Code=60";
	
	// 기본 소환 비용.
	public static ObscuredInt DEFAULT_ELEMENT_COUNT_FOR_SUMMON = 5;
	/// <summary>
	/// The jewel summon cost can be replaced by the hero_summon_how_much_jewel table row, and the
	/// element cost above it by hero_summon_how_much_etc.
	/// </summary>
	public static ObscuredInt DEFAULT_JEWEL_COUNT_FOR_SUMMON = 30;

	/// <summary>
	/// No case in Init writes the two repeat-summon fields, so they keep these compiled values.
	/// </summary>
	public static ObscuredInt DEFAULT_HERO_REPEAT_SUMMON_COUNT = 10;
	public static ObscuredInt DEFAULT_HERO_REPEAT_SUMMON_JEWEL_COUNT = 5;

	// 기본 재도전 비용.
	public static ObscuredInt DEFAULT_RETRY_HERO_LEVEL_UP_GOLD = 1000;
	/// <summary>
	/// Set from stat_dice_max_how_much_jewel, while the gold amount above comes from
	/// stat_dice_max_how_much_gold.
	/// </summary>
	public static ObscuredInt DEFAULT_RETRY_HERO_LEVEL_UP_JEWEL = 10;

	// 기본 회복 시간(초).
	public static ObscuredInt DEFAULT_DP_RECHARGE_TIME = 60;
	/// <summary>
	/// DP, BP and SP each come from their own *_recovery_time row and fall back to 60 when that row
	/// is absent.
	/// </summary>
	public static ObscuredInt DEFAULT_BP_RECHARGE_TIME = 60;
	public static ObscuredInt DEFAULT_SP_RECHARGE_TIME = 60;
	/// <summary>
	/// Loaded from the pp_recovery_time row, not from a row named after CPP, so searches by field
	/// name won't find its source.
	/// </summary>
	public static ObscuredInt DEFAULT_CPP_RECHARGE_TIME = 2400;

	// 속성적성 보너스.
	public static ObscuredFloat STAT_INCREASE_RATE_BY_ENCHANT__HP = 0.05f;
	/// <summary>
	/// The table holds these rates as whole percentages and Init divides them by 100f: a value of 5
	/// is stored as 0.05f.
	/// </summary>
	public static ObscuredFloat STAT_INCREASE_RATE_BY_ENCHANT__ATT = 0.05f;
	public static ObscuredFloat STAT_INCREASE_RATE_BY_ENCHANT__DEF = 0.05f;

	// 수배범 소환 열쇠
	public static ObscuredInt DEFAULT_SUPERBOSS_KEY_COUNT_FOR_SUMMON = 1;

	// 수배범 재도전 비용.
	public static ObscuredInt DEFAULT_DP_COUNT_FOR_SUPERBOSS_RETRY = 10;

	// 수배범 열쇠 최대 보유량.
	public static ObscuredInt MAX_SUPERBOSS_KEY_COUNT = 9;

	// 전투 이어하기 비용 보석
	public static ObscuredInt JEWEL_COUNT_FOR_BATTLE_CONTINUE = 1;

	/// <summary>
	/// Grade tables of seven slots are indexed by grade 1 to 6. Init never writes slot 0 here, so
	/// it stays at the default of zero.
	/// </summary>
	public static ObscuredInt[] aLEVELUP_EXP_GRADE = new ObscuredInt[7];
	/// <summary>
	/// A single scalar read from levelup_exp_grade_penalty, kept beside the per-grade experience
	/// table.
	/// </summary>
	public static ObscuredInt LEVELUP_EXP_GRADE_PENALTY = 10;
	/// <summary>
	/// Filled the same way as aLEVELUP_EXP_GRADE, one slot per levelup_gold_gradeN row for N from 1
	/// to 6.
	/// </summary>
	public static ObscuredInt[] aLEVELUP_GOLD_GRADE = new ObscuredInt[7];

	/// <summary>
	/// The next five values start at 1 and only change when their table rows, global_cool_time
	/// through hp_recovery_potion, are present.
	/// </summary>
	public static ObscuredInt GLOBAL_COOL_TIME = 1;
	public static ObscuredInt TL_STATS_RATE = 1;

	public static ObscuredInt HP_RECOVERY_BLOCK = 1;
	public static ObscuredInt HP_RECOVERY_ELEMENT = 1;
	public static ObscuredInt HP_RECOVERY_POTION = 1;

	/// <summary>
	/// Loaded from the summon_hero_reset_time row, despite the ASSIST name.
	/// </summary>
	public static ObscuredInt ASSIST_HERO_RESET_TIME = 86400;

	/// <summary>
	/// These summon rate tables are plain int[] rather than ObscuredInt[]. Slots 1 to 6 come from
	/// the grade*_rate_for_cash rows for jewels and the grade*_rate_for_element rows for elements.
	/// </summary>
	public static int[] aSummonHeroGradeRateByJewel = new int[7];
	public static int[] aSummonHeroGradeRateByElement = new int[7];

	/// <summary>
	/// The item enchant values map to limited_number_item_enchant, item_enchant_bonus_interval,
	/// item_enchant_att, item_enchant_def and item_enchant_identify_how_much_jewel, in that order.
	/// </summary>
	public static ObscuredInt ITEM_ENCHANT__MAX_LEVEL = 20;
	public static ObscuredInt ITEM_ENCHANT__BONUS_INTERVAL = 2;
	public static ObscuredInt ITEM_ENCHANT__ATT_INCREASE_RATE_FOR_RING = 10;
	public static ObscuredInt ITEM_ENCHANT__DEF_INCREASE_RATE_FOR_EARRING = 10;
	public static ObscuredInt ITEM_ENCHANT__JEWEL_FOR_REENCHANT_PER_BOUNS_STAT = 2;

	/// <summary>
	/// The gold slot-open cost, both item transfer prices and the skill re-enchant price each come
	/// from one *_how_much_* table row.
	/// </summary>
	public static ObscuredInt GOLD_FOR_EQUIP_SLOT_OPEN = 10000;
	public static ObscuredInt ITEM_TRANSFER__JEWEL = 30;
	public static ObscuredInt SKILL__JEWEL_FOR_REENCHANT_PER_ENCHANT_LEVEL = 10;

	/// <summary>
	/// Each of the three SIMUL values has a same-named row in the table.
	/// </summary>
	public static ObscuredInt SIMUL_BASIC_SUCCESS_RATE = 80;
	public static ObscuredInt SIMUL_GRADE_REVISION = 15;
	public static ObscuredInt SIMUL_LEVEL_REVISION = 3;

	/// <summary>
	/// The jewel timer comes from the free_summon_remain_time_for_cash row, so "cash" rows feed the
	/// JEWEL fields here as in the rate tables.
	/// </summary>
	public static ObscuredInt FREE_SUMMON_REMAIN_TIME_FOR_JEWEL = 86400;
	public static ObscuredInt FREE_SUMMON_REMAIN_TIME_FOR_ELEMENT = 21600;

	/// <summary>
	/// These come from max_explorer_machine, rabbit_exterminate_jewel and
	/// rabbit_explorer_machine_jewel, whose row names differ from the field names.
	/// </summary>
	public static ObscuredInt MAX_WANTED_KEY_COUNT = 3;
	public static ObscuredInt WANTED_RESET_JEWEL_COUNT = 30;
	public static ObscuredInt WANTED_GO_JEWEL_COUNT = 10;

	/// <summary>
	/// Slots 1 to 6 come from the damage_basic_gradeN rows. The damage_basic row without a grade is
	/// accepted by Init but not stored.
	/// </summary>
	public static ObscuredInt[] aDamageBasicGrade = new ObscuredInt[7];

	/// <summary>
	/// Read from the up_reset_cost row.
	/// </summary>
	public static ObscuredInt USER_SKILL_RESET_COST_PER_POINT = 1000;

	/// <summary>
	/// Both reward tables use slots 1 to 6, from maxlevel_reward_gradeN and
	/// maxlevel_reward_again_gradeN. The ungraded maxlevel_reward row stores nothing.
	/// </summary>
	public static ObscuredInt[] aMAXLEVEL_REWARD_BY_GRADE = new ObscuredInt[7];
	public static ObscuredInt[] aMAXLEVEL_AGAIN_REWARD_BY_GRADE = new ObscuredInt[7];

	/// <summary>
	/// The try count comes from abyss_dungeon_number and the wave count from
	/// abyss_dungeon_last_floor.
	/// </summary>
	public static ObscuredInt ABYSS_DUNGEON_MAX_TRY_COUNT_PER_DAY = 2;
	public static ObscuredInt ABYSS_DUNGEON_MAX_WAVE = 20;

	/// <summary>
	/// No case in Init writes GIANTBOSS_MAX_LEVEL, so it keeps this value.
	/// </summary>
	public static ObscuredInt GIANTBOSS_MAX_LEVEL = 30;
	/// <summary>
	/// Six slots, but Init only fills 1 to 5 from giantboss_retreat_hp_phase1 to 5, so slot 0 stays
	/// zero.
	/// </summary>
	public static ObscuredInt[] aGIANTBOSS_RETREAT_HP_PHASE = new ObscuredInt[6];

	/// <summary>
	/// Unlike the other grade tables, this one starts at slot 0: hit_skill_grade_0 to 5 fill slots
	/// 0 to 5 and slot 6 stays zero. The skill-learn table below it uses slots 1 to 6.
	/// </summary>
	public static ObscuredInt[] aCCSKILL_HIT_CHANCE_BY_GRADEDIFF = new ObscuredInt[7];
	public static ObscuredInt[] aSKILLLEARN_NEED_SKILLLEVEL_BY_GRADE = new ObscuredInt[7];

	/// <summary>
	/// The three battle values below have same-named table rows.
	/// </summary>
	public static ObscuredInt BATTLE_TURN_OVER_ADD_DAMAGE = 10;
	public static ObscuredInt LIMIT_BATTLE_TURN_PVP = 6;
	public static ObscuredInt TERMS_HP_RECOVERY_SKILL_BOSS = 75;

	/// <summary>
	/// The convert point cap comes from max_convert_point. The two CP gain tables are filled from
	/// reward_convert_point_* rows.
	/// </summary>
	public static ObscuredInt MAX_CONVERT_POINT = 200;
	public static ObscuredInt[] aGAIN_CP_BY_HERO_EVO = new ObscuredInt[7];
	/// <summary>
	/// The wanted table only gets slots 2 to 5 from the rabbit_grade rows. The hero evolution table
	/// above gets slots 2 to 6. Slots 0 and 1 stay zero in both.
	/// </summary>
	public static ObscuredInt[] aGAIN_CP_BY_WANTED = new ObscuredInt[7];
	/// <summary>
	/// Slots 1 to 5 come from aether_convert_cost_grade1 to 5, and the ticket cap below from
	/// max_aether_convert_point.
	/// </summary>
	public static ObscuredInt[] aCHANGE_ETHER_COST = new ObscuredInt[7];
	public static ObscuredInt MAX_CHANGE_EHTER_TICKET_COUNT = 999;

	/// <summary>
	/// The devil castle win and lose points come from devil_castle_point_win and
	/// devil_castle_point_lose.
	/// </summary>
	public static ObscuredInt DEVIL_CASTLE_POINT_WIN = 2;
	public static ObscuredInt DEVIL_CASTLE_POINT_LOSE = 1;
	/// <summary>
	/// Loaded from the limit_battle_turn_devil_castle row.
	/// </summary>
	public static ObscuredInt IMIT_BATTLE_TURN_DEVIL_CASTLE = 5;
	public static ObscuredInt DEVIL_CASTLE_MATCHING_GOLD = 100;
	/// <summary>
	/// Slots 1 to 6 are filled by devil_castle_protection_time_guard_line1 to 6.
	/// </summary>
	public static ObscuredInt[] aDEVIL_CASTLE_PROTECTION_TIME_GUARD_LINE = new ObscuredInt[7];
	public static ObscuredInt DEVIL_CASTLE_MAX_PP = 5;

	/// <summary>
	/// Both scope thresholds come from rows of the same name. The unscoped terms_hp_recovery_skill
	/// row stores nothing.
	/// </summary>
	public static ObscuredInt TERMS_HP_RECOVERY_SKILL_SCOPE = 75;
	public static ObscuredInt TERMS_HP_RECOVERY_SKILL_BOSS_SCOPE = 88;

	public static ObscuredInt DEVIL_CASTLE_MAX_LEVEL = 15;
	/// <summary>
	/// Works as a switch read through DEVIL_CASTLE_OPEN. Only the exact value 1 counts as open, so
	/// the default 0 keeps it closed until the devil_castle_on row says otherwise.
	/// </summary>
	public static ObscuredInt DEVIL_CASTLE_ON = 0;

	public static ObscuredInt ITEM_TRANSFER__GOLD = 10000;

	/// <summary>
	/// Slots 1 to 6 come from grade_rate_1..6_for_cash_event. Like the other summon rate tables, it
	/// is a plain int array.
	/// </summary>
	public static int[] aSummonHeroGradeRateByCashEvent = new int[7];

	/// <summary>
	/// Filled from the payment_limits_1 and payment_limits_2 rows. The table row names carry no
	/// country.
	/// </summary>
	public static ObscuredInt JAPAN_PAYMENT_LIMIT_1 = 5000;
	public static ObscuredInt JAPAN_PAYMENT_LIMIT_2 = 20000;

	/// <summary>
	/// Label colour for the selected tab, paired with TabButtonSpriteNameON. The OFF colour below
	/// is opaque white.
	/// </summary>
	public static Color TabButtonLabelColorON = new Color(0.3372549f, 0.17254902f, 0.043137256f, 1f);
	public static Color TabButtonLabelColorOFF = new Color(1f, 1f, 1f, 1f);

	/// <summary>
	/// Set only at the end of a full Init pass, so a call that returns early because the tables
	/// were not loaded leaves it false and a later call can try again.
	/// </summary>
	private static bool _bInited = false;

	/// <summary>
	/// Computed on each read from DEVIL_CASTLE_ON, so it follows any later change to that field.
	/// For example, 1 gives true, and 0 or 2 give false.
	/// </summary>
	public static ObscuredBool DEVIL_CASTLE_OPEN
	{
		get
		{
			if (DEVIL_CASTLE_ON == 1)
			{
				return true;
			}
			return false;
		}
	}

	/// <summary>
	/// Call once the table manager has loaded. Each call before that does nothing, and each call
	/// after the first full pass also does nothing, so table changes made after that pass are not
	/// picked up.
	/// </summary>
	public static void Init()
	{
		// After a full pass, this return keeps a second call from writing the table values over
		// fields that other code may have changed since.
		if (_bInited)
		{
			return;
		}

		// Returning here leaves every field at its compiled default and _bInited false.
		if (!P3TableMgr.Instance.isLoadSucc)
		{
			return;
		}

		// Row ids are read as 1 to count inclusive. A count of 0 skips the loop, and the flag is
		// still set with all defaults kept.
		int count = P3TableMgr.Instance.GetCount(eTableType.Constant);
		for (int i = 1; i <= count; i++)
		{
			// The loop index doubles as the row key here and as the eConstantType value in the
			// switch below, so rows must be numbered to match the enum.
			P3TIConstant constant = (P3TIConstant)P3TableMgr.Instance.GetData(eTableType.Constant, i);
			// A missing row is skipped, so the field it would have set keeps its previous value.
			if (constant == null)
			{
				continue;
			}

			// Each case maps one enum value, and so one row index, to one field. Groups of cases
			// that only break accept known rows without storing them, which keeps them out of the
			// default log.
			switch ((eConstantType)i)
			{
			// The damage and correction rows are accepted and not stored.
			case eConstantType.damage_basic:
			case eConstantType.damage_random:
			case eConstantType.damage_level_rate:
			case eConstantType.damage_currection_rank1:
			case eConstantType.damage_currection_rank2:
			case eConstantType.damage_currection_rank3:
			case eConstantType.damage_currection_rank4:
			case eConstantType.damage_currection_rank5:
			case eConstantType.damage_currection_rank6:
				break;
			case eConstantType.stat_dice_max_how_much_jewel:
				// Values are assigned straight into ObscuredInt fields, which mask them again on
				// assignment.
				DEFAULT_RETRY_HERO_LEVEL_UP_JEWEL = constant.value;
				break;
			case eConstantType.stat_dice_max_how_much_gold:
				DEFAULT_RETRY_HERO_LEVEL_UP_GOLD = constant.value;
				break;
			case eConstantType.DP_recovery_time:
				DEFAULT_DP_RECHARGE_TIME = constant.value;
				break;
			case eConstantType.BP_recovery_time:
				DEFAULT_BP_RECHARGE_TIME = constant.value;
				break;
			case eConstantType.continue_how_much_jewel:
				JEWEL_COUNT_FOR_BATTLE_CONTINUE = constant.value;
				break;
			case eConstantType.hero_summon_how_much_jewel:
				DEFAULT_JEWEL_COUNT_FOR_SUMMON = constant.value;
				break;
			case eConstantType.hero_summon_how_much_etc:
				DEFAULT_ELEMENT_COUNT_FOR_SUMMON = constant.value;
				break;
			case eConstantType.character_enchant_hp:
				// Dividing by 100f keeps the result fractional. A row value of 7 gives 0.07f,
				// while an integer divide would give 0.
				STAT_INCREASE_RATE_BY_ENCHANT__HP = constant.value / 100f;
				break;
			case eConstantType.character_enchant_att:
				STAT_INCREASE_RATE_BY_ENCHANT__ATT = constant.value / 100f;
				break;
			case eConstantType.character_enchant_def:
				STAT_INCREASE_RATE_BY_ENCHANT__DEF = constant.value / 100f;
				break;
			// Accepted without storing anything.
			case eConstantType.character_element_ehcnaht_bouns_damage:
				break;
			case eConstantType.levelup_exp_grade1:
				// For the grade tables the enum name carries the array slot: levelup_exp_grade1
				// goes to slot 1, and so on up to grade 6.
				aLEVELUP_EXP_GRADE[1] = constant.value;
				break;
			case eConstantType.levelup_exp_grade2:
				aLEVELUP_EXP_GRADE[2] = constant.value;
				break;
			case eConstantType.levelup_exp_grade3:
				aLEVELUP_EXP_GRADE[3] = constant.value;
				break;
			case eConstantType.levelup_exp_grade4:
				aLEVELUP_EXP_GRADE[4] = constant.value;
				break;
			case eConstantType.levelup_exp_grade5:
				aLEVELUP_EXP_GRADE[5] = constant.value;
				break;
			case eConstantType.levelup_exp_grade6:
				aLEVELUP_EXP_GRADE[6] = constant.value;
				break;
			case eConstantType.levelup_exp_grade_penalty:
				LEVELUP_EXP_GRADE_PENALTY = constant.value;
				break;
			case eConstantType.levelup_gold_grade1:
				aLEVELUP_GOLD_GRADE[1] = constant.value;
				break;
			case eConstantType.levelup_gold_grade2:
				aLEVELUP_GOLD_GRADE[2] = constant.value;
				break;
			case eConstantType.levelup_gold_grade3:
				aLEVELUP_GOLD_GRADE[3] = constant.value;
				break;
			case eConstantType.levelup_gold_grade4:
				aLEVELUP_GOLD_GRADE[4] = constant.value;
				break;
			case eConstantType.levelup_gold_grade5:
				aLEVELUP_GOLD_GRADE[5] = constant.value;
				break;
			case eConstantType.levelup_gold_grade6:
				aLEVELUP_GOLD_GRADE[6] = constant.value;
				break;
			case eConstantType.global_cool_time:
				GLOBAL_COOL_TIME = constant.value;
				break;
			case eConstantType.tl_stats_rate:
				TL_STATS_RATE = constant.value;
				break;
			case eConstantType.hp_recovery_block:
				HP_RECOVERY_BLOCK = constant.value;
				break;
			case eConstantType.hp_recovery_element:
				HP_RECOVERY_ELEMENT = constant.value;
				break;
			case eConstantType.hp_recovery_potion:
				HP_RECOVERY_POTION = constant.value;
				break;
			case eConstantType.superboss_key_max_quantity:
				MAX_SUPERBOSS_KEY_COUNT = constant.value;
				break;
			// Accepted without storing anything, like the other rows in this run of cases down to
			// maxlevel_reward.
			case eConstantType.rs_initial_value:
				break;
			case eConstantType.pvp_league_reset_time:
				break;
			case eConstantType.pvp_bonus_bp:
				break;
			case eConstantType.buff_limit:
				break;
			case eConstantType.maxlevel_reward:
				break;
			case eConstantType.bossmob_mez_resist:
			// Bossmob resistance and the per-weekday summon rows are accepted and not stored.
			case eConstantType.summon_hero_monday:
			case eConstantType.summon_hero_tuesday:
			case eConstantType.summon_hero_wednesday:
			case eConstantType.summon_hero_thursday:
			case eConstantType.summon_hero_friday:
			case eConstantType.summon_hero_saturday:
			case eConstantType.summon_hero_sunday:
				break;
			// The summon reset time row feeds ASSIST_HERO_RESET_TIME.
			case eConstantType.summon_hero_reset_time:
				ASSIST_HERO_RESET_TIME = constant.value;
				break;
			// Formation, speech bubble, mercenary reward and mob front-rate rows are accepted
			// without storing anything.
			case eConstantType.formation_front_rate:
			case eConstantType.formation_front_damage_dec:
			case eConstantType.formation_rear_damage_add:
			case eConstantType.speech_bubble_normal_attack_probability:
			case eConstantType.speech_bubble_normal_attack_cri_probability:
			case eConstantType.speech_bubble_behit_normal_attack_probability:
			case eConstantType.speech_bubble_behit_normal_attack_cri_probability:
			case eConstantType.speech_bubble_evade_probability:
			case eConstantType.speech_bubble_hp_recovery_probability:
			case eConstantType.speech_bubble_death_probability:
			case eConstantType.speech_bubble_skill1_probability:
			case eConstantType.speech_bubble_skill2_probability:
				break;
			case eConstantType.summon_fire_mercenary_reward_id:
			case eConstantType.summon_water_mercenary_reward_id:
			case eConstantType.summon_earth_mercenary_reward_id:
			case eConstantType.summon_wind_mercenary_reward_id:
			case eConstantType.summon_dark_mercenary_reward_id:
			case eConstantType.summon_light_mercenary_reward_id:
			case eConstantType.summon_mercenary_reward_count:
			case eConstantType.mob_front_rate_propensity1:
			case eConstantType.mob_front_rate_propensity2:
			case eConstantType.mob_front_rate_propensity3:
			case eConstantType.mob_front_rate_propensity4:
			case eConstantType.boss_mob_front_rate:
				break;
			case eConstantType.grade6_rate_for_cash:
				// The cash rows are listed from grade 6 down to 1, but each one writes only its
				// own slot, so the order of cases has no effect.
				aSummonHeroGradeRateByJewel[6] = constant.value;
				break;
			case eConstantType.grade5_rate_for_cash:
				aSummonHeroGradeRateByJewel[5] = constant.value;
				break;
			case eConstantType.grade4_rate_for_cash:
				aSummonHeroGradeRateByJewel[4] = constant.value;
				break;
			case eConstantType.grade3_rate_for_cash:
				aSummonHeroGradeRateByJewel[3] = constant.value;
				break;
			case eConstantType.grade2_rate_for_cash:
				aSummonHeroGradeRateByJewel[2] = constant.value;
				break;
			case eConstantType.grade1_rate_for_cash:
				aSummonHeroGradeRateByJewel[1] = constant.value;
				break;
			case eConstantType.grade6_rate_for_element:
				aSummonHeroGradeRateByElement[6] = constant.value;
				break;
			case eConstantType.grade5_rate_for_element:
				aSummonHeroGradeRateByElement[5] = constant.value;
				break;
			case eConstantType.grade4_rate_for_element:
				aSummonHeroGradeRateByElement[4] = constant.value;
				break;
			case eConstantType.grade3_rate_for_element:
				aSummonHeroGradeRateByElement[3] = constant.value;
				break;
			case eConstantType.grade2_rate_for_element:
				aSummonHeroGradeRateByElement[2] = constant.value;
				break;
			case eConstantType.grade1_rate_for_element:
				aSummonHeroGradeRateByElement[1] = constant.value;
				break;
			// Accepted without storing anything, including terms_hp_recovery_skill, while its
			// _boss and _scope forms below are stored.
			case eConstantType.formation_cooltime:
			case eConstantType.terms_hp_recovery_skill:
			case eConstantType.friendship_gifts_count:
			case eConstantType.pvp_element_rate:
			case eConstantType.terms_vampiric_attack_skill:
				break;
			case eConstantType.limited_number_item_enchant:
				ITEM_ENCHANT__MAX_LEVEL = constant.value;
				break;
			case eConstantType.item_enchant_bonus_interval:
				ITEM_ENCHANT__BONUS_INTERVAL = constant.value;
				break;
			case eConstantType.item_enchant_att:
				ITEM_ENCHANT__ATT_INCREASE_RATE_FOR_RING = constant.value;
				break;
			case eConstantType.item_enchant_def:
				ITEM_ENCHANT__DEF_INCREASE_RATE_FOR_EARRING = constant.value;
				break;
			case eConstantType.item_enchant_identify_how_much_jewel:
				ITEM_ENCHANT__JEWEL_FOR_REENCHANT_PER_BOUNS_STAT = constant.value;
				break;
			case eConstantType.item_send_how_much_jewel:
				ITEM_TRANSFER__JEWEL = constant.value;
				break;
			case eConstantType.item_send_how_much_gold:
				ITEM_TRANSFER__GOLD = constant.value;
				break;
			case eConstantType.item_slot_open_how_much_gold:
				GOLD_FOR_EQUIP_SLOT_OPEN = constant.value;
				break;
			case eConstantType.skill_enchant_identify_how_much_jewel:
				SKILL__JEWEL_FOR_REENCHANT_PER_ENCHANT_LEVEL = constant.value;
				break;
			// The mob stat, min/max limit, floor-open and pvp time rows are accepted and not
			// stored.
			case eConstantType.supermon_hp_recovery_rate:
			case eConstantType.grade_mob_cri_1:
			case eConstantType.grade_mob_attack_speed_1:
			case eConstantType.grade_mob_evade_1:
			case eConstantType.grade_mob_cri_2:
			case eConstantType.grade_mob_attack_speed_2:
			case eConstantType.grade_mob_evade_2:
			case eConstantType.grade_mob_cri_3:
			case eConstantType.grade_mob_attack_speed_3:
			case eConstantType.grade_mob_evade_3:
			case eConstantType.grade_mob_cri_4:
			case eConstantType.grade_mob_attack_speed_4:
			case eConstantType.grade_mob_evade_4:
			case eConstantType.grade_mob_cri_5:
			case eConstantType.grade_mob_attack_speed_5:
			case eConstantType.grade_mob_evade_5:
			case eConstantType.grade_mob_cri_6:
			case eConstantType.grade_mob_attack_speed_6:
			case eConstantType.grade_mob_evade_6:
			case eConstantType.limited_max_cri:
			case eConstantType.limited_max_attack_speed:
			case eConstantType.limited_max_evade:
			case eConstantType.limited_min_cri:
			case eConstantType.limited_min_attack_speed:
			case eConstantType.limited_min_evade:
			case eConstantType.limited_open_floor:
			case eConstantType.elite_dungeon_open_floor:
			case eConstantType.limited_pvp_time:
				break;
			// The graded damage_basic rows go to slots 1 to 6, unlike the ungraded damage_basic
			// row at the top of the switch.
			case eConstantType.damage_basic_grade1:
				aDamageBasicGrade[1] = constant.value;
				break;
			case eConstantType.damage_basic_grade2:
				aDamageBasicGrade[2] = constant.value;
				break;
			case eConstantType.damage_basic_grade3:
				aDamageBasicGrade[3] = constant.value;
				break;
			case eConstantType.damage_basic_grade4:
				aDamageBasicGrade[4] = constant.value;
				break;
			case eConstantType.damage_basic_grade5:
				aDamageBasicGrade[5] = constant.value;
				break;
			case eConstantType.damage_basic_grade6:
				aDamageBasicGrade[6] = constant.value;
				break;
			case eConstantType.simul_basic_success_rate:
				SIMUL_BASIC_SUCCESS_RATE = constant.value;
				break;
			case eConstantType.simul_grade_revision:
				SIMUL_GRADE_REVISION = constant.value;
				break;
			case eConstantType.simul_level_revision:
				SIMUL_LEVEL_REVISION = constant.value;
				break;
			// The pvp point rows are accepted without storing anything. The devil castle point
			// rows further down are stored.
			case eConstantType.pvp_point_win:
				break;
			case eConstantType.pvp_point_lose:
				break;
			case eConstantType.free_summon_remain_time_for_cash:
				FREE_SUMMON_REMAIN_TIME_FOR_JEWEL = constant.value;
				break;
			case eConstantType.free_summon_remain_time_for_element:
				FREE_SUMMON_REMAIN_TIME_FOR_ELEMENT = constant.value;
				break;
			case eConstantType.SP_recovery_time:
				DEFAULT_SP_RECHARGE_TIME = constant.value;
				break;
			case eConstantType.max_explorer_machine:
				MAX_WANTED_KEY_COUNT = constant.value;
				break;
			case eConstantType.rabbit_exterminate_jewel:
				WANTED_RESET_JEWEL_COUNT = constant.value;
				break;
			case eConstantType.rabbit_explorer_machine_jewel:
				WANTED_GO_JEWEL_COUNT = constant.value;
				break;
			case eConstantType.up_reset_cost:
				USER_SKILL_RESET_COST_PER_POINT = constant.value;
				break;
			case eConstantType.maxlevel_reward_grade1:
				aMAXLEVEL_REWARD_BY_GRADE[1] = constant.value;
				break;
			case eConstantType.maxlevel_reward_grade2:
				aMAXLEVEL_REWARD_BY_GRADE[2] = constant.value;
				break;
			case eConstantType.maxlevel_reward_grade3:
				aMAXLEVEL_REWARD_BY_GRADE[3] = constant.value;
				break;
			case eConstantType.maxlevel_reward_grade4:
				aMAXLEVEL_REWARD_BY_GRADE[4] = constant.value;
				break;
			case eConstantType.maxlevel_reward_grade5:
				aMAXLEVEL_REWARD_BY_GRADE[5] = constant.value;
				break;
			case eConstantType.maxlevel_reward_grade6:
				aMAXLEVEL_REWARD_BY_GRADE[6] = constant.value;
				break;
			case eConstantType.maxlevel_reward_again_grade1:
				aMAXLEVEL_AGAIN_REWARD_BY_GRADE[1] = constant.value;
				break;
			case eConstantType.maxlevel_reward_again_grade2:
				aMAXLEVEL_AGAIN_REWARD_BY_GRADE[2] = constant.value;
				break;
			case eConstantType.maxlevel_reward_again_grade3:
				aMAXLEVEL_AGAIN_REWARD_BY_GRADE[3] = constant.value;
				break;
			case eConstantType.maxlevel_reward_again_grade4:
				aMAXLEVEL_AGAIN_REWARD_BY_GRADE[4] = constant.value;
				break;
			case eConstantType.maxlevel_reward_again_grade5:
				aMAXLEVEL_AGAIN_REWARD_BY_GRADE[5] = constant.value;
				break;
			case eConstantType.maxlevel_reward_again_grade6:
				aMAXLEVEL_AGAIN_REWARD_BY_GRADE[6] = constant.value;
				break;
			case eConstantType.abyss_dungeon_number:
				ABYSS_DUNGEON_MAX_TRY_COUNT_PER_DAY = constant.value;
				break;
			case eConstantType.giantboss_dungeon_interval_time:
				break;
			case eConstantType.giantboss_dungeon_phase_number:
				break;
			case eConstantType.giantboss_retreat_hp_phase1:
				aGIANTBOSS_RETREAT_HP_PHASE[1] = constant.value;
				break;
			case eConstantType.giantboss_retreat_hp_phase2:
				aGIANTBOSS_RETREAT_HP_PHASE[2] = constant.value;
				break;
			case eConstantType.giantboss_retreat_hp_phase3:
				aGIANTBOSS_RETREAT_HP_PHASE[3] = constant.value;
				break;
			case eConstantType.giantboss_retreat_hp_phase4:
				aGIANTBOSS_RETREAT_HP_PHASE[4] = constant.value;
				break;
			case eConstantType.giantboss_retreat_hp_phase5:
				aGIANTBOSS_RETREAT_HP_PHASE[5] = constant.value;
				break;
			case eConstantType.hit_skill_grade_0:
				// Slot 0 is written here, which is the only slot-0 write in Init.
				aCCSKILL_HIT_CHANCE_BY_GRADEDIFF[0] = constant.value;
				break;
			case eConstantType.hit_skill_grade_1:
				aCCSKILL_HIT_CHANCE_BY_GRADEDIFF[1] = constant.value;
				break;
			case eConstantType.hit_skill_grade_2:
				aCCSKILL_HIT_CHANCE_BY_GRADEDIFF[2] = constant.value;
				break;
			case eConstantType.hit_skill_grade_3:
				aCCSKILL_HIT_CHANCE_BY_GRADEDIFF[3] = constant.value;
				break;
			case eConstantType.hit_skill_grade_4:
				aCCSKILL_HIT_CHANCE_BY_GRADEDIFF[4] = constant.value;
				break;
			case eConstantType.hit_skill_grade_5:
				aCCSKILL_HIT_CHANCE_BY_GRADEDIFF[5] = constant.value;
				break;
			case eConstantType.skill_Transmission_grade1_need_skill_level:
				aSKILLLEARN_NEED_SKILLLEVEL_BY_GRADE[1] = constant.value;
				break;
			case eConstantType.skill_Transmission_grade2_need_skill_level:
				aSKILLLEARN_NEED_SKILLLEVEL_BY_GRADE[2] = constant.value;
				break;
			case eConstantType.skill_Transmission_grade3_need_skill_level:
				aSKILLLEARN_NEED_SKILLLEVEL_BY_GRADE[3] = constant.value;
				break;
			case eConstantType.skill_Transmission_grade4_need_skill_level:
				aSKILLLEARN_NEED_SKILLLEVEL_BY_GRADE[4] = constant.value;
				break;
			case eConstantType.skill_Transmission_grade5_need_skill_level:
				aSKILLLEARN_NEED_SKILLLEVEL_BY_GRADE[5] = constant.value;
				break;
			case eConstantType.skill_Transmission_grade6_need_skill_level:
				aSKILLLEARN_NEED_SKILLLEVEL_BY_GRADE[6] = constant.value;
				break;
			case eConstantType.battle_turn_over_add_damage:
				BATTLE_TURN_OVER_ADD_DAMAGE = constant.value;
				break;
			case eConstantType.limit_battle_turn_pvp:
				LIMIT_BATTLE_TURN_PVP = constant.value;
				break;
			case eConstantType.terms_hp_recovery_skill_boss:
				TERMS_HP_RECOVERY_SKILL_BOSS = constant.value;
				break;
			// Event rates fill their own table, separate from the jewel and element summon rates.
			case eConstantType.grade_rate_6_for_cash_event:
				aSummonHeroGradeRateByCashEvent[6] = constant.value;
				break;
			case eConstantType.grade_rate_5_for_cash_event:
				aSummonHeroGradeRateByCashEvent[5] = constant.value;
				break;
			case eConstantType.grade_rate_4_for_cash_event:
				aSummonHeroGradeRateByCashEvent[4] = constant.value;
				break;
			case eConstantType.grade_rate_3_for_cash_event:
				aSummonHeroGradeRateByCashEvent[3] = constant.value;
				break;
			case eConstantType.grade_rate_2_for_cash_event:
				aSummonHeroGradeRateByCashEvent[2] = constant.value;
				break;
			case eConstantType.grade_rate_1_for_cash_event:
				aSummonHeroGradeRateByCashEvent[1] = constant.value;
				break;
			case eConstantType.max_convert_point:
				MAX_CONVERT_POINT = constant.value;
				break;
			// No rabbit_grade1 or grade6 case exists, so only slots 2 to 5 of aGAIN_CP_BY_WANTED
			// ever change.
			case eConstantType.reward_convert_point_rabbit_grade2:
				aGAIN_CP_BY_WANTED[2] = constant.value;
				break;
			case eConstantType.reward_convert_point_rabbit_grade3:
				aGAIN_CP_BY_WANTED[3] = constant.value;
				break;
			case eConstantType.reward_convert_point_rabbit_grade4:
				aGAIN_CP_BY_WANTED[4] = constant.value;
				break;
			case eConstantType.reward_convert_point_rabbit_grade5:
				aGAIN_CP_BY_WANTED[5] = constant.value;
				break;
			// Hero evolution rows fill slots 2 to 6, one more than the rabbit rows.
			case eConstantType.reward_convert_point_hero_grade2:
				aGAIN_CP_BY_HERO_EVO[2] = constant.value;
				break;
			case eConstantType.reward_convert_point_hero_grade3:
				aGAIN_CP_BY_HERO_EVO[3] = constant.value;
				break;
			case eConstantType.reward_convert_point_hero_grade4:
				aGAIN_CP_BY_HERO_EVO[4] = constant.value;
				break;
			case eConstantType.reward_convert_point_hero_grade5:
				aGAIN_CP_BY_HERO_EVO[5] = constant.value;
				break;
			case eConstantType.reward_convert_point_hero_grade6:
				aGAIN_CP_BY_HERO_EVO[6] = constant.value;
				break;
			case eConstantType.abyss_dungeon_last_floor:
				ABYSS_DUNGEON_MAX_WAVE = constant.value;
				break;
			// Aether cost rows fill slots 1 to 5. Slot 6 keeps its default of zero.
			case eConstantType.aether_convert_cost_grade1:
				aCHANGE_ETHER_COST[1] = constant.value;
				break;
			case eConstantType.aether_convert_cost_grade2:
				aCHANGE_ETHER_COST[2] = constant.value;
				break;
			case eConstantType.aether_convert_cost_grade3:
				aCHANGE_ETHER_COST[3] = constant.value;
				break;
			case eConstantType.aether_convert_cost_grade4:
				aCHANGE_ETHER_COST[4] = constant.value;
				break;
			case eConstantType.aether_convert_cost_grade5:
				aCHANGE_ETHER_COST[5] = constant.value;
				break;
			case eConstantType.max_aether_convert_point:
				MAX_CHANGE_EHTER_TICKET_COUNT = constant.value;
				break;
			// This is the row that feeds DEFAULT_CPP_RECHARGE_TIME.
			case eConstantType.pp_recovery_time:
				DEFAULT_CPP_RECHARGE_TIME = constant.value;
				break;
			case eConstantType.devil_castle_point_win:
				DEVIL_CASTLE_POINT_WIN = constant.value;
				break;
			case eConstantType.devil_castle_point_lose:
				DEVIL_CASTLE_POINT_LOSE = constant.value;
				break;
			case eConstantType.limit_battle_turn_devil_castle:
				IMIT_BATTLE_TURN_DEVIL_CASTLE = constant.value;
				break;
			case eConstantType.devil_castle_matching_gold:
				DEVIL_CASTLE_MATCHING_GOLD = constant.value;
				break;
			case eConstantType.devil_castle_protection_time_guard_line1:
				aDEVIL_CASTLE_PROTECTION_TIME_GUARD_LINE[1] = constant.value;
				break;
			case eConstantType.devil_castle_protection_time_guard_line2:
				aDEVIL_CASTLE_PROTECTION_TIME_GUARD_LINE[2] = constant.value;
				break;
			case eConstantType.devil_castle_protection_time_guard_line3:
				aDEVIL_CASTLE_PROTECTION_TIME_GUARD_LINE[3] = constant.value;
				break;
			case eConstantType.devil_castle_protection_time_guard_line4:
				aDEVIL_CASTLE_PROTECTION_TIME_GUARD_LINE[4] = constant.value;
				break;
			case eConstantType.devil_castle_protection_time_guard_line5:
				aDEVIL_CASTLE_PROTECTION_TIME_GUARD_LINE[5] = constant.value;
				break;
			case eConstantType.devil_castle_protection_time_guard_line6:
				aDEVIL_CASTLE_PROTECTION_TIME_GUARD_LINE[6] = constant.value;
				break;
			case eConstantType.devil_castle_max_pp:
				DEVIL_CASTLE_MAX_PP = constant.value;
				break;
			case eConstantType.terms_hp_recovery_skill_scope:
				TERMS_HP_RECOVERY_SKILL_SCOPE = constant.value;
				break;
			case eConstantType.terms_hp_recovery_skill_boss_scope:
				TERMS_HP_RECOVERY_SKILL_BOSS_SCOPE = constant.value;
				break;
			case eConstantType.devil_castle_max_level:
				DEVIL_CASTLE_MAX_LEVEL = constant.value;
				break;
			// Only this row can open the devil castle, since DEVIL_CASTLE_OPEN tests this field
			// for the value 1.
			case eConstantType.devil_castle_on:
				DEVIL_CASTLE_ON = constant.value;
				break;
			// The two generic payment limit rows are stored in the JAPAN_ fields.
			case eConstantType.payment_limits_1:
				JAPAN_PAYMENT_LIMIT_1 = constant.value;
				break;
			case eConstantType.payment_limits_2:
				JAPAN_PAYMENT_LIMIT_2 = constant.value;
				break;
			// Reached by any row index with no case above, for example a row added to the table
			// before the enum and switch gain it. The row is logged with its index and skipped,
			// and the loop goes on.
			default:
				Debug.Log("@@@ P3Constant.Init() error!! index : " + i);
				break;
			}
		}

		// The flag is set only after the whole loop has run, so later Init calls return at the
		// first check.
		_bInited = true;
		Debug.Log("P3Constant.Init()");
	}
}
