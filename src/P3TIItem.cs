/*
 * Holds one item row loaded as a record derived from P3TIBase, with its stats, prices, grade rates
 * and localized names and descriptions, and saves and restores itself by named entries through
 * SerializationInfo. The private constructor reads back every key that GetObjectData writes, so
 * the two lists must stay in step. After loading, Load_Late copies the stat and grade-rate fields
 * into enum-indexed arrays for calculation. The ClearLS, SetToLS and GetFromLS methods move name
 * and description through a P3TILSBase string list in a fixed order, and post_type maps the item
 * type to a battle reward type.
 */
using UnityEngine;
using System.Runtime.Serialization;
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class P3TIItem : P3TIBase
{
	public string			name;
	public string			description;
	/// <summary>
	/// ObscuredInt fields are written to SerializationInfo as plain int and cast back to
	/// ObscuredInt on read, so the stored form is an ordinary integer while the in-memory value
	/// stays obscured.
	/// </summary>
	public ObscuredInt		item_type;		// eItemType
	public ObscuredInt		grade;			// eItemGrade
	public ObscuredInt		hp_recover;
	public ObscuredInt		bp_recover;
	public ObscuredInt		hp;
	public ObscuredInt		att;
	public ObscuredInt		def;
	public ObscuredInt		cri;
	public ObscuredInt		evade;
	public ObscuredInt		attack_speed;
	public int				exp;
	public int				exp_rate;
	public ObscuredInt		item_opt_type;	// eCombatStatType
	public ObscuredInt		item_opt_rate;
	public int				can_up_stat;
	public int				buy_gold;
	public int				sell_gold;
	public int				token_type;
	public int				buy_token;
	public int				buy_jewel;
	public int				growth_point;
	/// <summary>
	/// The six grade rates are copied into aGradeRate by Load_Late, from grade1_rate for Ancient
	/// down to grade6_rate for Unique.
	/// </summary>
	public int				grade1_rate;
	public int				grade2_rate;
	public int				grade3_rate;
	public int				grade4_rate;
	public int				grade5_rate;
	public int				grade6_rate;
	public int				element_type;
	public int				propensity;
	// language
	public string			name_en;
	public string			description_en;
	public string			name_zh;
	public string			description_zh;
	public string			name_ja;
	public string			description_ja;
	public string			name_ar;
	public string			description_ar;
	public string			name_fr;
	public string			name_de;
	public string			name_it;
	public string			name_pt;
	public string			name_es;
	public string			description_fr;
	public string			description_de;
	public string			description_it;
	public string			description_pt;
	public string			description_es;
	// add
	public ObscuredInt		fixed_evo;
	public ObscuredInt		season_flag;
	public int				max_level_add;		// 호출 스크롤: 만렙까지 남은 레벨 조건(0: 없음)

	// for calculate
	[System.NonSerialized] public ObscuredInt[]	aCombatStats = new ObscuredInt[(int)eCombatStatType._Max];
	[System.NonSerialized] public ObscuredInt[]	aGradeRate = new ObscuredInt[(int)eItemGrade._Max];

	public P3TIItem() {}

	/// <summary>
	/// This is the deserialization constructor that SerializationInfo-based formatters call. Each
	/// key must exist, because GetValue throws SerializationException for a missing name. Integers
	/// are unboxed to int first, then converted to ObscuredInt where the field needs it.
	/// </summary>
	private P3TIItem(SerializationInfo info, StreamingContext context)
	{
		index = (int)info.GetValue("index", typeof(int));
		version = (int)info.GetValue("version", typeof(int));
		name = (string)info.GetValue("name", typeof(string)); 
		description = (string)info.GetValue("description", typeof(string)); 
		item_type = (ObscuredInt)(int)info.GetValue("item_type", typeof(int)); 
		grade = (ObscuredInt)(int)info.GetValue("grade", typeof(int)); 
		hp_recover = (ObscuredInt)(int)info.GetValue("hp_recover", typeof(int)); 
		bp_recover = (ObscuredInt)(int)info.GetValue("bp_recover", typeof(int)); 
		hp = (ObscuredInt)(int)info.GetValue("hp", typeof(int)); 
		att = (ObscuredInt)(int)info.GetValue("att", typeof(int)); 
		def = (ObscuredInt)(int)info.GetValue("def", typeof(int)); 
		cri = (ObscuredInt)(int)info.GetValue("cri", typeof(int)); 
		evade = (ObscuredInt)(int)info.GetValue("evade", typeof(int)); 
		attack_speed = (ObscuredInt)(int)info.GetValue("attack_speed", typeof(int)); 
		exp = (int)info.GetValue("exp", typeof(int)); 
		exp_rate = (int)info.GetValue("exp_rate", typeof(int)); 
		item_opt_type = (ObscuredInt)(int)info.GetValue("item_opt_type", typeof(int)); 
		item_opt_rate = (ObscuredInt)(int)info.GetValue("item_opt_rate", typeof(int)); 
		can_up_stat = (int)info.GetValue("can_up_stat", typeof(int)); 
		buy_gold = (int)info.GetValue("buy_gold", typeof(int)); 
		sell_gold = (int)info.GetValue("sell_gold", typeof(int)); 
		token_type = (int)info.GetValue("token_type", typeof(int)); 
		buy_token = (int)info.GetValue("buy_token", typeof(int)); 
		buy_jewel = (int)info.GetValue("buy_jewel", typeof(int)); 
		growth_point = (int)info.GetValue("growth_point", typeof(int)); 
		grade1_rate = (int)info.GetValue("grade1_rate", typeof(int)); 
		grade2_rate = (int)info.GetValue("grade2_rate", typeof(int)); 
		grade3_rate = (int)info.GetValue("grade3_rate", typeof(int)); 
		grade4_rate = (int)info.GetValue("grade4_rate", typeof(int)); 
		grade5_rate = (int)info.GetValue("grade5_rate", typeof(int)); 
		grade6_rate = (int)info.GetValue("grade6_rate", typeof(int)); 
		element_type = (int)info.GetValue("element_type", typeof(int)); 
		propensity = (int)info.GetValue("propensity", typeof(int));
		// language
		name_en = (string)info.GetValue("name_en", typeof(string)); 
		description_en = (string)info.GetValue("description_en", typeof(string)); 
		name_zh = (string)info.GetValue("name_zh", typeof(string)); 
		description_zh = (string)info.GetValue("description_zh", typeof(string)); 
		name_ja = (string)info.GetValue("name_ja", typeof(string)); 
		description_ja = (string)info.GetValue("description_ja", typeof(string)); 
		name_ar = (string)info.GetValue("name_ar", typeof(string)); 
		description_ar = (string)info.GetValue("description_ar", typeof(string)); 
		name_fr = (string)info.GetValue("name_fr", typeof(string)); 
		name_de = (string)info.GetValue("name_de", typeof(string)); 
		name_it = (string)info.GetValue("name_it", typeof(string)); 
		name_pt = (string)info.GetValue("name_pt", typeof(string)); 
		name_es = (string)info.GetValue("name_es", typeof(string)); 
		description_fr = (string)info.GetValue("description_fr", typeof(string)); 
		description_de = (string)info.GetValue("description_de", typeof(string)); 
		description_it = (string)info.GetValue("description_it", typeof(string)); 
		description_pt = (string)info.GetValue("description_pt", typeof(string)); 
		description_es = (string)info.GetValue("description_es", typeof(string));

		// add
		fixed_evo = (ObscuredInt)(int)info.GetValue("fixed_evo", typeof(int));
		season_flag = (ObscuredInt)(int)info.GetValue("season_flag", typeof(int));
	}
	 
	/// <summary>
	/// This writes the same keys the private constructor reads. ObscuredInt fields are cast to int
	/// so that the stored value is a plain integer. A key added here must also be read there, or
	/// that field keeps its default on load.
	/// </summary>
	public override void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		info.AddValue("index", index);
		info.AddValue("version", version);
		info.AddValue("name", name);
		info.AddValue("description", description);
		info.AddValue("item_type", (int)item_type);
		info.AddValue("grade", (int)grade);
		info.AddValue("hp_recover", (int)hp_recover);
		info.AddValue("bp_recover", (int)bp_recover);
		info.AddValue("hp", (int)hp);
		info.AddValue("att", (int)att);
		info.AddValue("def", (int)def);
		info.AddValue("cri", (int)cri);
		info.AddValue("evade", (int)evade);
		info.AddValue("attack_speed", (int)attack_speed);
		info.AddValue("exp", exp);
		info.AddValue("exp_rate", exp_rate);
		info.AddValue("item_opt_type", (int)item_opt_type);
		info.AddValue("item_opt_rate", (int)item_opt_rate);
		info.AddValue("can_up_stat", can_up_stat);
		info.AddValue("buy_gold", buy_gold);
		info.AddValue("sell_gold", sell_gold);
		info.AddValue("token_type", token_type);
		info.AddValue("buy_token", buy_token);
		info.AddValue("buy_jewel", buy_jewel);
		info.AddValue("growth_point", growth_point);
		info.AddValue("grade1_rate", grade1_rate);
		info.AddValue("grade2_rate", grade2_rate);
		info.AddValue("grade3_rate", grade3_rate);
		info.AddValue("grade4_rate", grade4_rate);
		info.AddValue("grade5_rate", grade5_rate);
		info.AddValue("grade6_rate", grade6_rate);
		info.AddValue("element_type", element_type);
		info.AddValue("propensity", propensity);
		// language
		info.AddValue("name_en", name_en);
		info.AddValue("description_en", description_en);
		info.AddValue("name_zh", name_zh);
		info.AddValue("description_zh", description_zh);
		info.AddValue("name_ja", name_ja);
		info.AddValue("description_ja", description_ja);
		info.AddValue("name_ar", name_ar);
		info.AddValue("description_ar", description_ar);
		info.AddValue("name_fr", name_fr);
		info.AddValue("name_de", name_de);
		info.AddValue("name_it", name_it);
		info.AddValue("name_pt", name_pt);
		info.AddValue("name_es", name_es);
		info.AddValue("description_fr", description_fr);
		info.AddValue("description_de", description_de);
		info.AddValue("description_it", description_it);
		info.AddValue("description_pt", description_pt);
		info.AddValue("description_es", description_es);

		// add
		info.AddValue("fixed_evo", (int)fixed_evo);
		info.AddValue("season_flag", (int)season_flag);
	}

	/// <summary>
	/// Load_Late must run after the fields are set, whether by deserialization or otherwise,
	/// because aCombatStats and aGradeRate are derived copies. Changing hp, att or any grade rate
	/// later leaves the arrays stale until this runs again.
	/// </summary>
	public override void Load_Late()
	{
		// Only the HP, AP, DP, ASPD, CRI and EVD slots are written here. Any other eCombatStatType
		// slot keeps whatever value it already had.
		aCombatStats[(int)eCombatStatType.HP] = hp;
		aCombatStats[(int)eCombatStatType.AP] = att;
		aCombatStats[(int)eCombatStatType.DP] = def;
		aCombatStats[(int)eCombatStatType.ASPD] = attack_speed;
		aCombatStats[(int)eCombatStatType.CRI] = cri;
		aCombatStats[(int)eCombatStatType.EVD] = evade;

		// The numbered rates map in reverse order of the enum names used: grade1_rate goes to
		// Ancient and grade6_rate goes to Unique.
		aGradeRate[(int)eItemGrade.Ancient] = (ObscuredInt)grade1_rate; 
		aGradeRate[(int)eItemGrade.Holy] = (ObscuredInt)grade2_rate;
		aGradeRate[(int)eItemGrade.Legendary] = (ObscuredInt)grade3_rate;
		aGradeRate[(int)eItemGrade.Mythic] = (ObscuredInt)grade4_rate;
		aGradeRate[(int)eItemGrade.Epic] = (ObscuredInt)grade5_rate;
		aGradeRate[(int)eItemGrade.Unique] = (ObscuredInt)grade6_rate;
	}

	/// <summary>
	/// This returns the current name field, which is the deserialized text unless GetFromLS has
	/// since replaced it.
	/// </summary>
	public string NSL_name()
	{
		return name;
	}

	public string NSL_description()
	{
		return description;
	}

	public override void ClearLS()
	{
		Util.ClearLS(this, "name");
		Util.ClearLS(this, "description");
	}

	public override void SetToLS(ref P3TILSBase obj, eP3Language lanagage)
	{
		obj.index = index;
		// The list is emptied first. GetFromLS later reads position 0 as name and position 1 as
		// description, so these two AddString calls must stay in this order.
		obj.listString.Clear();
		obj.AddString(lanagage, this, "name");
		obj.AddString(lanagage, this, "description");
	}

	public override void GetFromLS(P3TILSBase obj)
	{
		// A record from another row is rejected. For example, obj.index 5 against index 7 logs the
		// error and returns with name and description unchanged.
		if(obj.index != index)
		{
			Debug.LogError(string.Format("### {0} GetFromLS obj.index({1} != index{2})", GetType(), obj.index, index));
			return;
		}

		// These positions depend on SetToLS having added name first and description second.
		name = obj.listString[0];
		description = obj.listString[1];
	}

	public eBattleRewardType post_type()
	{
		// Weapon and Equipment both map to the Item reward. Each other listed type maps to the
		// reward of the same name.
		switch((eItemType)(int)item_type)
		{
		case eItemType.Weapon: case eItemType.Equipment:		return eBattleRewardType.Item;
		case eItemType.SummonStone:	return eBattleRewardType.SummonStone;
		case eItemType.HeroEnchantStone:	return eBattleRewardType.HeroEnchantStone;
		case eItemType.SoulSummonStone:	return eBattleRewardType.SoulSummonStone;
		case eItemType.EtherSummonStone:	return eBattleRewardType.EtherSummonStone;
		case eItemType.ItemSummonStone:	return eBattleRewardType.ItemSummonStone;
		case eItemType.ChangeEtherTicket:	return eBattleRewardType.ChangeEtherTicket;
		case eItemType.CP: return eBattleRewardType.CP;
		case eItemType.HeroChoice: return eBattleRewardType.HeroChoice;
		}
		// Item types not listed above, including any unknown numeric value, give _None.
		return eBattleRewardType._None;
	}
}
