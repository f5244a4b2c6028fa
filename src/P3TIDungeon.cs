/*
 * Holds one dungeon record of a game data table: spawn settings for up to five monster slots,
 * reward, drop, element and treasure-box values, five map slots, and chapter and scenario names in
 * several languages. The custom serialization pair reads and writes every flat field by name.
 * Load_Late then copies the numbered mob, treasure-box and map fields into one-based arrays,
 * replaces area_type with chapter_index and raises a shared maximum normal chapter index. ClearLS,
 * SetToLS and GetFromLS move chapter_name and scenario_name to and from a localization object in a
 * fixed order, and two lookup methods give callers a slot's monster settings by zero-based slot
 * number or by monster index.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class P3TIDungeon : P3TIBase
{
	/// <summary>
	/// A value of 1 is the only one tested in this class: it makes Load_Late track the largest
	/// chapter_index and makes GetFromLS push chapter_name into the string cache.
	/// </summary>
	public int tower_type = 0;
	/// <summary>
	/// Overwritten by Load_Late with chapter_index, so whatever was deserialized here is replaced
	/// once loading finishes. A later GetObjectData then writes chapter_index under the "area_type"
	/// key.
	/// </summary>
	public int area_type;
	public int floor= 0;
	public int treasure_box_count = 0;

	/// <summary>
	/// Each of the five mob slots has the same seven-field block. Load_Late copies slot N into
	/// aDungeonMobs[N], GetOtherData addresses the same slot as N-1, and GetMonsterData finds it by
	/// matching its index value.
	/// </summary>
	public int mob1_index = 0;
	public int mob1_grade = 0;
	public float mob1_field_scale = 0;
	public float mob1_battle_scale = 0;
	public int mob1_monster_type = 0;
	public int mob1_stat_index= 0;
	public int mob1_propensity_index= 0;

	public int mob2_index= 0;
	public int mob2_grade= 0;
	public float mob2_field_scale= 0;
	public float mob2_battle_scale= 0;
	public int mob2_monster_type= 0;
	public int mob2_stat_index= 0;
	public int mob2_propensity_index= 0;

	public int mob3_index= 0;
	public int mob3_grade= 0;
	public float mob3_field_scale= 0;
	public float mob3_battle_scale= 0;
	public int mob3_monster_type= 0;
	public int mob3_stat_index= 0;
	public int mob3_propensity_index= 0;

	public int mob4_index= 0;
	public int mob4_grade= 0;
	public float mob4_field_scale= 0;
	public float mob4_battle_scale= 0;
	public int mob4_monster_type= 0;
	public int mob4_stat_index= 0;
	public int mob4_propensity_index= 0;

	public int mob5_index= 0;
	public int mob5_grade= 0;
	public float mob5_field_scale= 0;
	public float mob5_battle_scale= 0;
	public int mob5_monster_type= 0;
	public int mob5_stat_index= 0;
	public int mob5_propensity_index= 0;

	public int mob1_count= 0;
	public int mob2_count= 0;
	public int max_mob_count= 0;

	public int material1_type= 0;
	public int material1_chance= 0;
	public int material2_type= 0;
	public int material2_chance= 0;

	public int min_level= 0;
	public int max_level= 0;
	public float exp_factor= 0;
	public float account_exp_factor= 0;
	public int element_type= 0;
	public int element_rate= 0;
	public int battle_reward_gold= 0;
	public int key_reward_gold= 0;
	public int all_clear_reward_gold= 0;
	public int none_rate= 0;
	public int fire_rate= 0;
	public int water_rate= 0;
	public int tree_rate= 0;
	public int wind_rate= 0;
	public int dark_rate= 0;
	public int light_rate= 0;
	public int max_element_count= 0;

	public int min_teasure_box_gold = 0;
	public int max_treasure_box_gold = 0;
	public int dp= 0;
	public int limit_turn= 0;
	public int drop_index = 0;
	public int drop_chance = 0;

	/// <summary>
	/// Copied by Load_Late into aTreasureBoxRate[1] to [3]. The drop group fields below follow the
	/// same numbering into aTreasureBoxDropGroup.
	/// </summary>
	public int treasure_box1_rate = 0;
	public int treasure_box2_rate= 0;
	public int treasure_box3_rate= 0;

	public int treasure_box1_dropgroup= 0;
	public int treasure_box2_dropgroup= 0;
	public int treasure_box3_dropgroup= 0;

	public int drop_superboss_key= 0;
	/// <summary>
	/// map1 to map5 land in aMapTypes[1] to [5]; nothing in this class writes aMapTypes[0].
	/// </summary>
	public int map1= 0;
	public int map2= 0;
	public int map3= 0;
	public int map4= 0;
	public int map5= 0;
	public int superboss_chance= 0;
	public int super_boss= 0;
	public int material1_drop_group= 0;
	public int material2_drop_group= 0;
	/// <summary>
	/// Level, enchant and propensity type per slot are declared apart from the slot blocks above,
	/// but Load_Late puts them into the same sDungeonMob entry as the slot's other values.
	/// </summary>
	public int mob1_level= 0;
	public int mob2_level= 0;
	public int mob3_level= 0;
	public int mob4_level= 0;
	public int mob5_level= 0;

	public int complete_reward_dropgroup= 0;
	public int chapter_index= 0;
	public string chapter_name;
	public string scenario_name;
	public int week= 0;

	public int mob1_enchant= 0;
	public int mob2_enchant= 0;
	public int mob3_enchant= 0;
	public int mob4_enchant= 0;
	public int mob5_enchant= 0;

	/// <summary>
	/// Distinct from the mobN_propensity_index fields: GetOtherData returns these propensity_type
	/// values, while GetMonsterData returns propensity_index.
	/// </summary>
	public int mob1_propensity_type= 0;
	public int mob2_propensity_type= 0;
	public int mob3_propensity_type= 0;
	public int mob4_propensity_type= 0;
	public int mob5_propensity_type= 0;

	public int limit_footprint_rate= 0;
	public int parents_index= 0;
	/// <summary>
	/// Each per-language name is serialized under its own key. The localization methods in this
	/// class read and write only chapter_name and scenario_name, never these fields.
	/// </summary>
	public string chapter_name_en;
	public string scenario_name_en;
	public string chapter_name_zh;
	public string scenario_name_zh;
	public string chapter_name_ja;
	public string scenario_name_ja;
	public string chapter_name_ar;
	public string scenario_name_ar;
	public string chapter_name_fr;
	public string chapter_name_de;
	public string chapter_name_it;
	public string chapter_name_pt;
	public string chapter_name_es;

	public string scenario_name_fr;
	public string scenario_name_de;
	public string scenario_name_it;
	public string scenario_name_pt;
	public string scenario_name_es;

	
	/// <summary>
	/// Read last in the deserialization constructor and written last in GetObjectData; like every
	/// other key, it must be present in the stored data or loading fails.
	/// </summary>
	public int  limit_battle_turn			= 0;
	
	
	/// <summary>
	/// Marked NonSerialized and absent from GetObjectData, so these arrays hold data only after
	/// Load_Late fills them. Field initializers run before both constructors' bodies, so the arrays
	/// exist even on a deserialized instance. Index 0 is never filled here and keeps its default of
	/// 0.
	/// </summary>
	[System.NonSerialized]
	public int[]				aTreasureBoxRate = new int[4];

	[System.NonSerialized]
	public int[]				aTreasureBoxDropGroup = new int[4];
	[System.NonSerialized]
	public int[]				aMapTypes = new int[6];

	/// <summary>
	/// Six entries for five slots: entries 1 to 5 match mob1 to mob5, and entry 0 stays a default
	/// struct with every field at zero.
	/// </summary>
	[System.NonSerialized]
	public sDungeonMob[]			aDungeonMobs = new sDungeonMob[6];

	/// <summary>
	/// Gathers the per-slot values that the flat fields spread across several blocks, so callers
	/// can reach a whole slot through one array index after Load_Late.
	/// </summary>
	public struct sDungeonMob
	{
		public int				index;
		public int				grade;
		public float			field_scale;	
		public float			battle_scale;
		public int				monster_type;
		public int				stat_index;
		public int				propensity_index;
		public int				level;
		public int				enchant;
		public int				propensity_type;
	}

	/// <summary>
	/// Leaves every field at its initializer value; the derived arrays stay zeroed until Load_Late
	/// runs.
	/// </summary>
	public P3TIDungeon()
	{
	}
	
    /// <summary>
    /// Called by the runtime's ISerializable deserialization rather than by game code.
    /// SerializationInfo.GetValue throws when a key is missing, so each key read here must match,
    /// character for character, a key written in GetObjectData. Adding a field means adding it to
    /// both methods under the same name.
    /// </summary>
    private P3TIDungeon(
        System.Runtime.Serialization.SerializationInfo info,
        System.Runtime.Serialization.StreamingContext context)
    {
		// index and version are inherited fields, but this constructor restores them itself, just
		// as GetObjectData writes them itself.
		index	= (int)info.GetValue("index", typeof(int));
		version	= (int)info.GetValue("version", typeof(int));
		
		tower_type	= (int)info.GetValue("tower_type", typeof(int));
		area_type	= (int)info.GetValue("area_type", typeof(int));
		floor	= (int)info.GetValue("floor", typeof(int));
		treasure_box_count	= (int)info.GetValue("treasure_box_count", typeof(int));
		
		mob1_index	= (int)info.GetValue("mob1_index", typeof(int));
		mob1_grade	= (int)info.GetValue("mob1_grade", typeof(int));
		mob1_field_scale	= (float)info.GetValue("mob1_field_scale", typeof(float));
		mob1_battle_scale	= (float)info.GetValue("mob1_battle_scale", typeof(float));
		mob1_monster_type	= (int)info.GetValue("mob1_monster_type", typeof(int));
		
		mob1_stat_index	= (int)info.GetValue("mob1_stat_index", typeof(int));
		mob1_propensity_index	= (int)info.GetValue("mob1_propensity_index", typeof(int));
		
		mob2_index	= (int)info.GetValue("mob2_index", typeof(int));
		mob2_grade	= (int)info.GetValue("mob2_grade", typeof(int));
		mob2_field_scale	= (float)info.GetValue("mob2_field_scale", typeof(float));
		mob2_battle_scale	= (float)info.GetValue("mob2_battle_scale", typeof(float));
		mob2_monster_type	= (int)info.GetValue("mob2_monster_type", typeof(int));
		
		mob2_stat_index	= (int)info.GetValue("mob2_stat_index", typeof(int));
		mob2_propensity_index	= (int)info.GetValue("mob2_propensity_index", typeof(int));
		
		mob3_index	= (int)info.GetValue("mob3_index", typeof(int));
		mob3_grade	= (int)info.GetValue("mob3_grade", typeof(int));
		mob3_field_scale	= (float)info.GetValue("mob3_field_scale", typeof(float));
		mob3_battle_scale	= (float)info.GetValue("mob3_battle_scale", typeof(float));
		mob3_monster_type	= (int)info.GetValue("mob3_monster_type", typeof(int));
		
		mob3_stat_index	= (int)info.GetValue("mob3_stat_index", typeof(int));
		mob3_propensity_index	= (int)info.GetValue("mob3_propensity_index", typeof(int));
		
		mob4_index	= (int)info.GetValue("mob4_index", typeof(int));
		mob4_grade	= (int)info.GetValue("mob4_grade", typeof(int));
		mob4_field_scale	= (float)info.GetValue("mob4_field_scale", typeof(float));
		mob4_battle_scale	= (float)info.GetValue("mob4_battle_scale", typeof(float));
		mob4_monster_type	= (int)info.GetValue("mob4_monster_type", typeof(int));
		
		mob4_stat_index	= (int)info.GetValue("mob4_stat_index", typeof(int));
		mob4_propensity_index	= (int)info.GetValue("mob4_propensity_index", typeof(int));
		
		mob5_index	= (int)info.GetValue("mob5_index", typeof(int));
		mob5_grade	= (int)info.GetValue("mob5_grade", typeof(int));
		mob5_field_scale	= (float)info.GetValue("mob5_field_scale", typeof(float));
		mob5_battle_scale	= (float)info.GetValue("mob5_battle_scale", typeof(float));
		mob5_monster_type	= (int)info.GetValue("mob5_monster_type", typeof(int));
		
		mob5_stat_index	= (int)info.GetValue("mob5_stat_index", typeof(int));
		mob5_propensity_index	= (int)info.GetValue("mob5_propensity_index", typeof(int));
		
		mob1_count	= (int)info.GetValue("mob1_count", typeof(int));
		mob2_count	= (int)info.GetValue("mob2_count", typeof(int));
		max_mob_count	= (int)info.GetValue("max_mob_count", typeof(int));
		
		material1_type	= (int)info.GetValue("material1_type", typeof(int));
		material1_chance	= (int)info.GetValue("material1_chance", typeof(int));
		material2_type	= (int)info.GetValue("material2_type", typeof(int));
		material2_chance	= (int)info.GetValue("material2_chance", typeof(int));
		
		min_level	= (int)info.GetValue("min_level", typeof(int));
		max_level	= (int)info.GetValue("max_level", typeof(int));
		exp_factor	= (float)info.GetValue("exp_factor", typeof(float));
		account_exp_factor	= (float)info.GetValue("account_exp_factor", typeof(float));
		element_type	= (int)info.GetValue("element_type", typeof(int));
		element_rate	= (int)info.GetValue("element_rate", typeof(int));
		battle_reward_gold	= (int)info.GetValue("battle_reward_gold", typeof(int));
		key_reward_gold	= (int)info.GetValue("key_reward_gold", typeof(int));
		all_clear_reward_gold	= (int)info.GetValue("all_clear_reward_gold", typeof(int));
		none_rate	= (int)info.GetValue("none_rate", typeof(int));
		fire_rate	= (int)info.GetValue("fire_rate", typeof(int));
		water_rate	= (int)info.GetValue("water_rate", typeof(int));
		tree_rate	= (int)info.GetValue("tree_rate", typeof(int));
		wind_rate	= (int)info.GetValue("wind_rate", typeof(int));
		dark_rate	= (int)info.GetValue("dark_rate", typeof(int));
		light_rate	= (int)info.GetValue("light_rate", typeof(int));
		max_element_count	= (int)info.GetValue("max_element_count", typeof(int));
		
		min_teasure_box_gold	= (int)info.GetValue("min_teasure_box_gold", typeof(int));
		max_treasure_box_gold	= (int)info.GetValue("max_treasure_box_gold", typeof(int));
		dp	= (int)info.GetValue("dp", typeof(int));
		limit_turn	= (int)info.GetValue("limit_turn", typeof(int));
		drop_index	= (int)info.GetValue("drop_index", typeof(int));
		drop_chance	= (int)info.GetValue("drop_chance", typeof(int));
		
		treasure_box1_rate	= (int)info.GetValue("treasure_box1_rate", typeof(int));
		treasure_box2_rate	= (int)info.GetValue("treasure_box2_rate", typeof(int));
		treasure_box3_rate	= (int)info.GetValue("treasure_box3_rate", typeof(int));
		
		treasure_box1_dropgroup	= (int)info.GetValue("treasure_box1_dropgroup", typeof(int));
		treasure_box2_dropgroup	= (int)info.GetValue("treasure_box2_dropgroup", typeof(int));
		treasure_box3_dropgroup	= (int)info.GetValue("treasure_box3_dropgroup", typeof(int));
		
		drop_superboss_key	= (int)info.GetValue("drop_superboss_key", typeof(int));
		map1	= (int)info.GetValue("map1", typeof(int));
		map2	= (int)info.GetValue("map2", typeof(int));
		map3	= (int)info.GetValue("map3", typeof(int));
		map4	= (int)info.GetValue("map4", typeof(int));
		map5	= (int)info.GetValue("map5", typeof(int));
		superboss_chance	= (int)info.GetValue("superboss_chance", typeof(int));
		super_boss	= (int)info.GetValue("super_boss", typeof(int));
		material1_drop_group	= (int)info.GetValue("material1_drop_group", typeof(int));
		material2_drop_group	= (int)info.GetValue("material2_drop_group", typeof(int));
		mob1_level	= (int)info.GetValue("mob1_level", typeof(int));
		mob2_level	= (int)info.GetValue("mob2_level", typeof(int));
		mob3_level	= (int)info.GetValue("mob3_level", typeof(int));
		mob4_level	= (int)info.GetValue("mob4_level", typeof(int));
		mob5_level	= (int)info.GetValue("mob5_level", typeof(int));
		
		complete_reward_dropgroup	= (int)info.GetValue("complete_reward_dropgroup", typeof(int));
		chapter_index	= (int)info.GetValue("chapter_index", typeof(int));
		// Strings are restored as stored, so a null written by GetObjectData comes back as null.
		chapter_name	= (string)info.GetValue("chapter_name", typeof(string));
		scenario_name	= (string)info.GetValue("scenario_name", typeof(string));
		
		week	= (int)info.GetValue("week", typeof(int));
		
		mob1_enchant	= (int)info.GetValue("mob1_enchant", typeof(int));
		mob2_enchant	= (int)info.GetValue("mob2_enchant", typeof(int));
		mob3_enchant	= (int)info.GetValue("mob3_enchant", typeof(int));
		mob4_enchant	= (int)info.GetValue("mob4_enchant", typeof(int));
		mob5_enchant	= (int)info.GetValue("mob5_enchant", typeof(int));
		mob1_propensity_type	= (int)info.GetValue("mob1_propensity_type", typeof(int));
		mob2_propensity_type	= (int)info.GetValue("mob2_propensity_type", typeof(int));
		mob3_propensity_type	= (int)info.GetValue("mob3_propensity_type", typeof(int));
		mob4_propensity_type	= (int)info.GetValue("mob4_propensity_type", typeof(int));
		mob5_propensity_type	= (int)info.GetValue("mob5_propensity_type", typeof(int));
		limit_footprint_rate	= (int)info.GetValue("limit_footprint_rate", typeof(int));
		
		parents_index	= (int)info.GetValue("parents_index", typeof(int)	);
		chapter_name_en	= (string)info.GetValue("chapter_name_en", typeof(string));
		scenario_name_en	= (string)info.GetValue("scenario_name_en", typeof(string));
		chapter_name_zh	= (string)info.GetValue("chapter_name_zh", typeof(string));
		scenario_name_zh	= (string)info.GetValue("scenario_name_zh", typeof(string));
		
		chapter_name_ja	= (string)info.GetValue("chapter_name_ja", typeof(string));
		scenario_name_ja	= (string)info.GetValue("scenario_name_ja", typeof(string));
		chapter_name_ar	= (string)info.GetValue("chapter_name_ar", typeof(string));
		scenario_name_ar	= (string)info.GetValue("scenario_name_ar", typeof(string));
		chapter_name_fr	= (string)info.GetValue("chapter_name_fr", typeof(string));
		
		chapter_name_de = (string)info.GetValue("chapter_name_de", typeof(string));
		chapter_name_it = (string)info.GetValue("chapter_name_it", typeof(string));
		chapter_name_pt = (string)info.GetValue("chapter_name_pt", typeof(string));
		chapter_name_es = (string)info.GetValue("chapter_name_es", typeof(string));
		
		scenario_name_fr = (string)info.GetValue("scenario_name_fr", typeof(string));
		scenario_name_de = (string)info.GetValue("scenario_name_de", typeof(string));
		scenario_name_it = (string)info.GetValue("scenario_name_it", typeof(string));
		scenario_name_pt = (string)info.GetValue("scenario_name_pt", typeof(string));
		scenario_name_es = (string)info.GetValue("scenario_name_es", typeof(string));
		
		limit_battle_turn	= (int)info.GetValue("limit_battle_turn", typeof(int));
		}

	/// <summary>
	/// Writes every flat field under the key the deserialization constructor reads back. The
	/// derived arrays and area_type's earlier value are not kept, so a write and read round trip
	/// still needs Load_Late afterwards to rebuild the arrays.
	/// </summary>
	public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
	{
		info.AddValue("index", index);
		info.AddValue("version", version);
		
		info.AddValue("tower_type", tower_type	);
		info.AddValue("area_type", area_type	);
		info.AddValue("floor", floor	);
		info.AddValue("treasure_box_count", treasure_box_count	);
		
		info.AddValue("mob1_index", mob1_index	);
		info.AddValue("mob1_grade", mob1_grade	);
		info.AddValue("mob1_field_scale", mob1_field_scale	);
		info.AddValue("mob1_battle_scale", mob1_battle_scale	);
		info.AddValue("mob1_monster_type", mob1_monster_type	);
		
		info.AddValue("mob1_stat_index", mob1_stat_index	);
		info.AddValue("mob1_propensity_index", mob1_propensity_index	);
		
		info.AddValue("mob2_index", mob2_index	);
		info.AddValue("mob2_grade", mob2_grade	);
		info.AddValue("mob2_field_scale", mob2_field_scale	);
		info.AddValue("mob2_battle_scale", mob2_battle_scale	);
		info.AddValue("mob2_monster_type", mob2_monster_type	);
		
		info.AddValue("mob2_stat_index", mob2_stat_index	);
		info.AddValue("mob2_propensity_index", mob2_propensity_index	);
		
		info.AddValue("mob3_index", mob3_index	);
		info.AddValue("mob3_grade", mob3_grade	);
		info.AddValue("mob3_field_scale", mob3_field_scale	);
		info.AddValue("mob3_battle_scale", mob3_battle_scale	);
		info.AddValue("mob3_monster_type", mob3_monster_type	);
		
		info.AddValue("mob3_stat_index", mob3_stat_index	);
		info.AddValue("mob3_propensity_index", mob3_propensity_index	);
		
		info.AddValue("mob4_index", mob4_index	);
		info.AddValue("mob4_grade", mob4_grade	);
		info.AddValue("mob4_field_scale", mob4_field_scale	);
		info.AddValue("mob4_battle_scale", mob4_battle_scale	);
		info.AddValue("mob4_monster_type", mob4_monster_type	);
		
		info.AddValue("mob4_stat_index", mob4_stat_index	);
		info.AddValue("mob4_propensity_index", mob4_propensity_index	);
		
		info.AddValue("mob5_index", mob5_index	);
		info.AddValue("mob5_grade", mob5_grade	);
		info.AddValue("mob5_field_scale", mob5_field_scale	);
		info.AddValue("mob5_battle_scale", mob5_battle_scale	);
		info.AddValue("mob5_monster_type", mob5_monster_type	);
		
		info.AddValue("mob5_stat_index", mob5_stat_index	);
		info.AddValue("mob5_propensity_index", mob5_propensity_index	);
		
		info.AddValue("mob1_count", mob1_count	);
		info.AddValue("mob2_count", mob2_count	);
		info.AddValue("max_mob_count", max_mob_count	);
		
		info.AddValue("material1_type", material1_type	);
		info.AddValue("material1_chance", material1_chance	);
		info.AddValue("material2_type", material2_type	);
		info.AddValue("material2_chance", material2_chance	);
		
		info.AddValue("min_level", min_level	);
		info.AddValue("max_level", max_level	);
		info.AddValue("exp_factor", exp_factor	);
		info.AddValue("account_exp_factor", account_exp_factor	);
		info.AddValue("element_type", element_type	);
		info.AddValue("element_rate", element_rate	);
		info.AddValue("battle_reward_gold", battle_reward_gold	);
		info.AddValue("key_reward_gold", key_reward_gold	);
		info.AddValue("all_clear_reward_gold", all_clear_reward_gold	);
		info.AddValue("none_rate", none_rate	);
		info.AddValue("fire_rate", fire_rate	);
		info.AddValue("water_rate", water_rate	);
		info.AddValue("tree_rate", tree_rate	);
		info.AddValue("wind_rate", wind_rate	);
		info.AddValue("dark_rate", dark_rate	);
		info.AddValue("light_rate", light_rate	);
		info.AddValue("max_element_count", max_element_count	);
		
		info.AddValue("min_teasure_box_gold", min_teasure_box_gold	);
		info.AddValue("max_treasure_box_gold", max_treasure_box_gold	);
		info.AddValue("dp", dp	);
		info.AddValue("limit_turn", limit_turn	);
		info.AddValue("drop_index", drop_index	);
		info.AddValue("drop_chance", drop_chance	);
		
		info.AddValue("treasure_box1_rate", treasure_box1_rate	);
		info.AddValue("treasure_box2_rate", treasure_box2_rate	);
		info.AddValue("treasure_box3_rate", treasure_box3_rate	);
		
		info.AddValue("treasure_box1_dropgroup", treasure_box1_dropgroup	);
		info.AddValue("treasure_box2_dropgroup", treasure_box2_dropgroup	);
		info.AddValue("treasure_box3_dropgroup", treasure_box3_dropgroup	);
		
		info.AddValue("drop_superboss_key", drop_superboss_key	);
		info.AddValue("map1", map1	);
		info.AddValue("map2", map2	);
		info.AddValue("map3", map3	);
		info.AddValue("map4", map4	);
		info.AddValue("map5", map5	);
		info.AddValue("superboss_chance", superboss_chance	);
		info.AddValue("super_boss", super_boss	);
		info.AddValue("material1_drop_group", material1_drop_group	);
		info.AddValue("material2_drop_group", material2_drop_group	);
		info.AddValue("mob1_level", mob1_level	);
		info.AddValue("mob2_level", mob2_level	);
		info.AddValue("mob3_level", mob3_level	);
		info.AddValue("mob4_level", mob4_level	);
		info.AddValue("mob5_level", mob5_level	);
		
		info.AddValue("complete_reward_dropgroup", complete_reward_dropgroup	);
		info.AddValue("chapter_index", chapter_index	);
		info.AddValue("chapter_name", chapter_name	);
		info.AddValue("scenario_name", scenario_name	);
		info.AddValue("week", week	);
		
		info.AddValue("mob1_enchant", mob1_enchant	);
		info.AddValue("mob2_enchant", mob2_enchant	);
		info.AddValue("mob3_enchant", mob3_enchant	);
		info.AddValue("mob4_enchant", mob4_enchant	);
		info.AddValue("mob5_enchant", mob5_enchant	);
		info.AddValue("mob1_propensity_type", mob1_propensity_type	);
		info.AddValue("mob2_propensity_type", mob2_propensity_type	);
		info.AddValue("mob3_propensity_type", mob3_propensity_type	);
		info.AddValue("mob4_propensity_type", mob4_propensity_type	);
		info.AddValue("mob5_propensity_type", mob5_propensity_type	);
		info.AddValue("limit_footprint_rate", limit_footprint_rate	);
		
		info.AddValue("parents_index", parents_index	);
		info.AddValue("chapter_name_en", chapter_name_en	);
		info.AddValue("scenario_name_en", scenario_name_en	);
		info.AddValue("chapter_name_zh", chapter_name_zh	);
		info.AddValue("scenario_name_zh", scenario_name_zh	);
		
		info.AddValue("chapter_name_ja", chapter_name_ja	);
		info.AddValue("scenario_name_ja", scenario_name_ja	);
		info.AddValue("chapter_name_ar", chapter_name_ar	);
		info.AddValue("scenario_name_ar", scenario_name_ar	);
		info.AddValue("chapter_name_fr", chapter_name_fr	);
		
		info.AddValue("chapter_name_de", chapter_name_de	);
		info.AddValue("chapter_name_it", chapter_name_it	);
		info.AddValue("chapter_name_pt", chapter_name_pt	);
		info.AddValue("chapter_name_es", chapter_name_es	);
		
		info.AddValue("scenario_name_fr", scenario_name_fr	);
		info.AddValue("scenario_name_de", scenario_name_de	);
		info.AddValue("scenario_name_it", scenario_name_it	);
		info.AddValue("scenario_name_pt", scenario_name_pt	);
		info.AddValue("scenario_name_es", scenario_name_es	);
		
		info.AddValue("limit_battle_turn", limit_battle_turn	);
		}
	
	/// <summary>
	/// Must run after the fields are filled, whether by deserialization or by assignment, because
	/// every array entry and the global maximum come from the flat fields. Running it again
	/// overwrites the same entries with current values, and the maximum only grows, so repeat calls
	/// give the same result.
	/// </summary>
	public override void Load_Late()
	{
		// sDungeonMob is a struct, so assigning through the array element writes into the array
		// itself. Copying the element to a local first and changing the local would leave the
		// array unchanged.
		aDungeonMobs[1].index=mob1_index;
		aDungeonMobs[1].grade=mob1_grade;
		aDungeonMobs[1].field_scale=mob1_field_scale;
		aDungeonMobs[1].battle_scale=mob1_battle_scale;
		aDungeonMobs[1].monster_type=mob1_monster_type;
		aDungeonMobs[1].stat_index=mob1_stat_index;
		aDungeonMobs[1].propensity_index=mob1_propensity_index;
		aDungeonMobs[1].level			= mob1_level;
		aDungeonMobs[1].enchant			= mob1_enchant;
		aDungeonMobs[1].propensity_type	= mob1_propensity_type;
		
		aDungeonMobs[2].index=mob2_index;
		aDungeonMobs[2].grade=mob2_grade;
		aDungeonMobs[2].field_scale=mob2_field_scale;
		aDungeonMobs[2].battle_scale=mob2_battle_scale;
		aDungeonMobs[2].monster_type=mob2_monster_type;
		aDungeonMobs[2].stat_index=mob2_stat_index;
		aDungeonMobs[2].propensity_index=mob2_propensity_index;
		aDungeonMobs[2].level			= mob2_level;
		aDungeonMobs[2].enchant			= mob2_enchant;
		aDungeonMobs[2].propensity_type	= mob2_propensity_type;
		
		aDungeonMobs[3].index=mob3_index;
		aDungeonMobs[3].grade=mob3_grade;
		aDungeonMobs[3].field_scale=mob3_field_scale;
		aDungeonMobs[3].battle_scale=mob3_battle_scale;
		aDungeonMobs[3].monster_type=mob3_monster_type;
		aDungeonMobs[3].stat_index=mob3_stat_index;
		aDungeonMobs[3].propensity_index=mob3_propensity_index;
		aDungeonMobs[3].level			= mob3_level;
		aDungeonMobs[3].enchant			= mob3_enchant;
		aDungeonMobs[3].propensity_type	= mob3_propensity_type;

		aDungeonMobs[4].index=mob4_index;
		aDungeonMobs[4].grade=mob4_grade;
		aDungeonMobs[4].field_scale=mob4_field_scale;
		aDungeonMobs[4].battle_scale=mob4_battle_scale;
		aDungeonMobs[4].monster_type=mob4_monster_type;
		aDungeonMobs[4].stat_index=mob4_stat_index;
		aDungeonMobs[4].propensity_index=mob4_propensity_index;
		aDungeonMobs[4].level			= mob4_level;
		aDungeonMobs[4].enchant			= mob4_enchant;
		aDungeonMobs[4].propensity_type	= mob4_propensity_type;

		aDungeonMobs[5].index=mob5_index;
		aDungeonMobs[5].grade=mob5_grade;
		aDungeonMobs[5].field_scale=mob5_field_scale;
		aDungeonMobs[5].battle_scale=mob5_battle_scale;
		aDungeonMobs[5].monster_type=mob5_monster_type;
		aDungeonMobs[5].stat_index=mob5_stat_index;
		aDungeonMobs[5].propensity_index=mob5_propensity_index;
		aDungeonMobs[5].level			= mob5_level;
		aDungeonMobs[5].enchant			= mob5_enchant;
		aDungeonMobs[5].propensity_type	= mob5_propensity_type;
		
		
		// Slot 0 of aTreasureBoxRate and aTreasureBoxDropGroup is left at 0, so code that walks
		// these arrays from index 0 sees an extra zero entry.
		aTreasureBoxRate[1]=treasure_box1_rate;
		aTreasureBoxRate[2]=treasure_box2_rate;
		aTreasureBoxRate[3]=treasure_box3_rate;
		
		aTreasureBoxDropGroup[1]=treasure_box1_dropgroup;
		aTreasureBoxDropGroup[2]=treasure_box2_dropgroup;
		aTreasureBoxDropGroup[3]=treasure_box3_dropgroup;
		
		aMapTypes[1]=map1;
		aMapTypes[2]=map2;
		aMapTypes[3]=map3;
		aMapTypes[4]=map4;
		aMapTypes[5]=map5;
		
		// 2차 부터는 던전이 index 사용 
		area_type = chapter_index;

		// 일반 챕터 최대치
		if(tower_type == 1)
		{
			// The maximum is held in a static, so it builds up across every dungeon record whose
			// Load_Late runs. For example, records with chapter_index 3, 7 and 5, all with
			// tower_type 1, leave it at 7 whatever order they load in. It is only ever raised
			// here, never reset.
			if(P3GlobalDatas.iMaxNormalChapterIndex < chapter_index)
				P3GlobalDatas.iMaxNormalChapterIndex = chapter_index;
		}
	}
	
	/// <summary>
	/// Returns whatever chapter_name holds at the moment, which GetFromLS may have replaced with
	/// the text from the localization object.
	/// </summary>
	public string NSL_chapter_name()
	{
		return chapter_name;
	}
	public string NSL_scenario_name()
	{
		return scenario_name;
	}
	
	
	// 현지화 대상 메모리 클리어 
	public override void ClearLS()
	{
		// Fields are named by string literal, so renaming chapter_name or scenario_name also
		// requires changing these literals and the matching ones in SetToLS.
		Util.ClearLS(this, "chapter_name");
		Util.ClearLS(this, "scenario_name");
	}
	
	// 현지화 대상 원본 메모리에 집어 넣기 클리어는 하지 않음
	public override void SetToLS(ref P3TILSBase obj, eP3Language lanagage)
	{
		// Copies this record's index into obj so that GetFromLS can later check that the two
		// belong together.
		obj.index = index;
		// The list is emptied before the two AddString calls, so chapter_name always lands at
		// position 0 and scenario_name at position 1, which is the order GetFromLS reads them back
		// in.
		obj.listString.Clear();		
		obj.AddString(lanagage, this, "chapter_name");
		obj.AddString(lanagage, this, "scenario_name");
	}
	
	// 현지화로 대상 원본 메모리로 데이타 가져 오기
	public override void GetFromLS(P3TILSBase obj)
	{
		// A mismatched index logs an error and returns before any field changes, so neither name
		// is touched when obj belongs to another record.
		if(obj.index != index)
		{
			Debug.LogError(string.Format("### {0} GetFromLS obj.index({1} != index{2})", this.GetType(), obj.index, index));
			return;	
		}
		
		// Depends on listString holding at least two entries in SetToLS order: chapter name first,
		// scenario name second.
		chapter_name = obj.listString[0];
		scenario_name = obj.listString[1];

		// 스트링 캐싱 때문에 동일하게 보정 필요
		for(int i=1;i<=10;i++)
		{
			// The tower_type test does not depend on i, so for tower_type 1 the same chapter_name
			// is registered under chapter_index for each of the keys 1 to 10, and for any other
			// tower_type the loop changes nothing.
			if(tower_type == 1)
			{
				P3String.SetChapterNameString(chapter_index, i, chapter_name);
			}
		}
		
	}


	/// <summary>
	/// Counts slots whose index is greater than 0 without requiring them to be contiguous. For
	/// example, mob1_index 10, mob2_index 0 and mob3_index 7, with the rest 0, gives 2, although
	/// the filled slots are seq 0 and 2 in GetOtherData.
	/// </summary>
	public int GetMonsterCount()
	{
		int seq= 0;

		if (mob1_index >0)
			seq++;
		if (mob2_index >0)
			seq++;
		if (mob3_index >0)
			seq++;
		if (mob4_index >0)
			seq++;
		if (mob5_index >0)
			seq++;

		return seq;
	}


	/// <summary>
	/// itable_seq is zero-based: 0 reads the mob1 fields and 4 reads the mob5 fields, one less than
	/// the matching aDungeonMobs index. Any other value leaves all four ref arguments unchanged, so
	/// callers see whatever they passed in. Int fields are converted implicitly when assigned to
	/// ObscuredInt.
	/// </summary>
	public void GetOtherData(int itable_seq ,
		ref float fieldscale,
		ref float battlescale,
		ref ObscuredInt monstertype ,
		ref ObscuredInt propensityType )
	{
		if (itable_seq == 0)
		{
			fieldscale = mob1_field_scale;
			battlescale = mob1_battle_scale;
			monstertype = mob1_monster_type;
			propensityType = mob1_propensity_type;
		}
		else if (itable_seq == 1)
		{
			fieldscale = mob2_field_scale;
			battlescale = mob2_battle_scale;
			monstertype = mob2_monster_type;
			propensityType = mob2_propensity_type;
		}
		else if (itable_seq == 2)
		{
			fieldscale = mob3_field_scale;
			battlescale = mob3_battle_scale;
			monstertype = mob3_monster_type;
			propensityType = mob3_propensity_type;
		}
		else if (itable_seq == 3)
		{
			fieldscale = mob4_field_scale;
			battlescale = mob4_battle_scale;
			monstertype = mob4_monster_type;
			propensityType = mob4_propensity_type;
		}
		else if (itable_seq == 4)
		{
			fieldscale = mob5_field_scale;
			battlescale = mob5_battle_scale;
			monstertype = mob5_monster_type;
			propensityType = mob5_propensity_type;
		}
	}

	/// <summary>
	/// Finds the slot by comparing MobIndex with each slot's index in order mob1 to mob5, so if two
	/// slots share a value, the lower-numbered slot wins. A MobIndex of 0 matches the first slot
	/// whose index is 0. When nothing matches and the design-test flag is off, every ref argument
	/// is left as passed.
	/// </summary>
	public void GetMonsterData(int MobIndex , 
		ref ObscuredInt MobGrade ,
		ref float fieldscale,
		ref float battlescale,
		ref ObscuredInt monstertype ,
		ref ObscuredInt StatIndex ,
		ref ObscuredInt Propensity )
	{
		if (mob1_index== MobIndex)
		{
			MobGrade = mob1_grade;
			fieldscale = mob1_field_scale;
			battlescale = mob1_battle_scale;
			monstertype = mob1_monster_type;
			StatIndex = mob1_stat_index;
			Propensity = mob1_propensity_index;
		}
		else if (mob2_index == MobIndex)
		{
			MobGrade = mob2_grade;
			fieldscale = mob2_field_scale;
			battlescale = mob2_battle_scale;
			monstertype = mob2_monster_type;
			StatIndex = mob2_stat_index;
			Propensity = mob2_propensity_index;
		}
		else if (mob3_index== MobIndex)
		{
			MobGrade = mob3_grade;
			fieldscale = mob3_field_scale;
			battlescale = mob3_battle_scale;
			monstertype = mob3_monster_type;
			StatIndex = mob3_stat_index;
			Propensity = mob3_propensity_index;
		}
		else if (mob4_index== MobIndex)
		{
			MobGrade = mob4_grade;
			fieldscale = mob4_field_scale;
			battlescale = mob4_battle_scale;
			monstertype = mob4_monster_type;
			StatIndex = mob4_stat_index;
			Propensity = mob4_propensity_index;
		}
		else if (mob5_index== MobIndex)
		{
			MobGrade = mob5_grade;
			fieldscale = mob5_field_scale;
			battlescale = mob5_battle_scale;
			monstertype = mob5_monster_type;
			StatIndex = mob5_stat_index;
			Propensity = mob5_propensity_index;
		}
		else if(P3GlobalBattleDatas.bMapDesignTest == true)
		{
			// Under the global map design test flag, an index found in no slot still gets mob1's
			// settings, so a test map can place monsters this record does not list.
			MobGrade = mob1_grade;
			fieldscale = mob1_field_scale;
			battlescale = mob1_battle_scale;
			monstertype = mob1_monster_type;
			StatIndex = mob1_stat_index;
			Propensity = mob1_propensity_index;
		}
	}
}
