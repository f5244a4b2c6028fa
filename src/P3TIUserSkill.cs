/*
 * Holds one skill row loaded from serialized data: floor, id, tab, an icon, a level cap, and up to
 * three effect slots, each with a type, a name, a per-level rate and a per-level value, plus
 * per-language copies of the slot names. The private constructor and GetObjectData read and write
 * the same key set, and convert each obscured field to a plain int or float. SetToLS packs the
 * three slot names into a P3TILSBase string list. GetFromLS reads those names back by position and
 * then copies every slot into aUserSkillTypeInfo. GetUserSkillName and GetUserSkillInfo read only
 * that array, so GetFromLS must have run first.
 */
using UnityEngine;

[System.Serializable]
public class P3TIUserSkill : P3TIBase
{
	public int floor;
	public int id;
	public int tab;
	public string tab_name;
	/// <summary>
	/// Slot type; the display methods treat a value above zero, read through the array copy, as an
	/// active slot.
	/// </summary>
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt type1;
	public string type1_name;
	/// <summary>
	/// Per-level percentage for slot 1; when it is above zero, GetUserSkillInfo shows it and
	/// ignores value1.
	/// </summary>
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat rate1;
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt value1;
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt type2;
	public string type2_name;
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat rate2;
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt value2;
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt type3;
	public string type3_name;
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat rate3;
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt value3;
	public int max_lv;
	public int req_previous_floor_lv;
	public string description;
	public int icon_index;
	public string type1_name_en;
	public string type2_name_en;
	public string type3_name_en;
	public string type1_name_zh;
	public string type2_name_zh;
	public string type3_name_zh;
	public string type1_name_ja;
	public string type2_name_ja;
	public string type3_name_ja;
	public string type1_name_ar;
	public string type2_name_ar;
	public string type3_name_ar;
	public string type1_name_fr;
	public string type1_name_de;
	public string type1_name_it;
	public string type1_name_pt;
	public string type1_name_es;
	public string type2_name_fr;
	public string type2_name_de;
	public string type2_name_it;
	public string type2_name_pt;
	public string type2_name_es;
	public string type3_name_fr;
	public string type3_name_de;
	public string type3_name_it;
	public string type3_name_pt;
	public string type3_name_es;

	/// <summary>
	/// Four entries, but only indices 1 to 3 are ever filled or read, and index 0 keeps its
	/// default. The field is not part of the serialized data and is populated only by GetFromLS.
	/// </summary>
	[System.NonSerialized]
	public sUserSkillTypeInfo[] aUserSkillTypeInfo = new sUserSkillTypeInfo[4];

	/// <summary>
	/// One effect slot copied from the matching type, name, rate and value fields.
	/// </summary>
	public struct sUserSkillTypeInfo
	{
		public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt type;
		public string type_name;
		public CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat rate;
		public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt value;
	}

	public P3TIUserSkill() {
	}

	/// <summary>
	/// Deserialization constructor; each key must match a name written in GetObjectData. index and
	/// version are base class fields. The field initializer still allocates aUserSkillTypeInfo
	/// here, but its entries stay at their defaults.
	/// </summary>
	private P3TIUserSkill(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) 
	{
		index				= (int)info.GetValue("index", typeof(int));
		version				= (int)info.GetValue("version", typeof(int));
		floor				= (int)info.GetValue("floor", typeof(int));
		id					= (int)info.GetValue("id", typeof(int));
		tab					= (int)info.GetValue("tab", typeof(int));
		tab_name			= (string)info.GetValue("tab_name", typeof(string));
		// Obscured values are stored as plain int or float, so each is read as that type and then
		// wrapped again.
		type1				= (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)(int)info.GetValue("type1", typeof(int));
		type1_name			= (string)info.GetValue("type1_name", typeof(string));
		rate1				= (CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat)(float)info.GetValue("rate1", typeof(float));
		value1				= (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)(int)info.GetValue("value1", typeof(int));
		type2				= (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)(int)info.GetValue("type2", typeof(int));
		type2_name			= (string)info.GetValue("type2_name", typeof(string));
		rate2				= (CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat)(float)info.GetValue("rate2", typeof(float));
		value2				= (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)(int)info.GetValue("value2", typeof(int));
		type3				= (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)(int)info.GetValue("type3", typeof(int));
		type3_name			= (string)info.GetValue("type3_name", typeof(string));
		rate3				= (CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat)(float)info.GetValue("rate3", typeof(float));
		value3				= (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)(int)info.GetValue("value3", typeof(int));
		max_lv				= (int)info.GetValue("max_lv", typeof(int));
		req_previous_floor_lv	= (int)info.GetValue("req_previous_floor_lv", typeof(int));
		description			= (string)info.GetValue("description", typeof(string));
		icon_index			= (int)info.GetValue("icon_index", typeof(int));
		type1_name_en		= (string)info.GetValue("type1_name_en", typeof(string));
		type2_name_en		= (string)info.GetValue("type2_name_en", typeof(string));
		type3_name_en		= (string)info.GetValue("type3_name_en", typeof(string));
		type1_name_zh		= (string)info.GetValue("type1_name_zh", typeof(string));
		type2_name_zh		= (string)info.GetValue("type2_name_zh", typeof(string));
		type3_name_zh		= (string)info.GetValue("type3_name_zh", typeof(string));
		type1_name_ja		= (string)info.GetValue("type1_name_ja", typeof(string));
		type2_name_ja		= (string)info.GetValue("type2_name_ja", typeof(string));
		type3_name_ja		= (string)info.GetValue("type3_name_ja", typeof(string));
		type1_name_ar		= (string)info.GetValue("type1_name_ar", typeof(string));
		type2_name_ar		= (string)info.GetValue("type2_name_ar", typeof(string));
		type3_name_ar		= (string)info.GetValue("type3_name_ar", typeof(string));
		type1_name_fr		= (string)info.GetValue("type1_name_fr", typeof(string));
		type1_name_de		= (string)info.GetValue("type1_name_de", typeof(string));
		type1_name_it		= (string)info.GetValue("type1_name_it", typeof(string));
		type1_name_pt		= (string)info.GetValue("type1_name_pt", typeof(string));
		type1_name_es		= (string)info.GetValue("type1_name_es", typeof(string));
		type2_name_fr		= (string)info.GetValue("type2_name_fr", typeof(string));
		type2_name_de		= (string)info.GetValue("type2_name_de", typeof(string));
		type2_name_it		= (string)info.GetValue("type2_name_it", typeof(string));
		type2_name_pt		= (string)info.GetValue("type2_name_pt", typeof(string));
		type2_name_es		= (string)info.GetValue("type2_name_es", typeof(string));
		type3_name_fr		= (string)info.GetValue("type3_name_fr", typeof(string));
		type3_name_de		= (string)info.GetValue("type3_name_de", typeof(string));
		type3_name_it		= (string)info.GetValue("type3_name_it", typeof(string));
		type3_name_pt		= (string)info.GetValue("type3_name_pt", typeof(string));
		type3_name_es		= (string)info.GetValue("type3_name_es", typeof(string));
	}

	/// <summary>
	/// Writes every key the deserialization constructor reads, so adding a field means adding it in
	/// both places under the same name.
	/// </summary>
	public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) 
	{
		info.AddValue("index", index);
		info.AddValue("version", version);
		info.AddValue("floor", floor);
		info.AddValue("id", id);
		info.AddValue("tab", tab);
		info.AddValue("tab_name", tab_name);
		// The explicit casts turn the obscured values into plain numbers before they are stored.
		info.AddValue("type1", (int)type1);
		info.AddValue("type1_name", type1_name);
		info.AddValue("rate1", (float)rate1);
		info.AddValue("value1", (int)value1);
		info.AddValue("type2", (int)type2);
		info.AddValue("type2_name", type2_name);
		info.AddValue("rate2", (float)rate2);
		info.AddValue("value2", (int)value2);
		info.AddValue("type3", (int)type3);
		info.AddValue("type3_name", type3_name);
		info.AddValue("rate3", (float)rate3);
		info.AddValue("value3", (int)value3);
		info.AddValue("max_lv", max_lv);
		info.AddValue("req_previous_floor_lv", req_previous_floor_lv);
		info.AddValue("description", description);
		info.AddValue("icon_index", icon_index);
		info.AddValue("type1_name_en", type1_name_en);
		info.AddValue("type2_name_en", type2_name_en);
		info.AddValue("type3_name_en", type3_name_en);
		info.AddValue("type1_name_zh", type1_name_zh);
		info.AddValue("type2_name_zh", type2_name_zh);
		info.AddValue("type3_name_zh", type3_name_zh);
		info.AddValue("type1_name_ja", type1_name_ja);
		info.AddValue("type2_name_ja", type2_name_ja);
		info.AddValue("type3_name_ja", type3_name_ja);
		info.AddValue("type1_name_ar", type1_name_ar);
		info.AddValue("type2_name_ar", type2_name_ar);
		info.AddValue("type3_name_ar", type3_name_ar);
		info.AddValue("type1_name_fr", type1_name_fr);
		info.AddValue("type1_name_de", type1_name_de);
		info.AddValue("type1_name_it", type1_name_it);
		info.AddValue("type1_name_pt", type1_name_pt);
		info.AddValue("type1_name_es", type1_name_es);
		info.AddValue("type2_name_fr", type2_name_fr);
		info.AddValue("type2_name_de", type2_name_de);
		info.AddValue("type2_name_it", type2_name_it);
		info.AddValue("type2_name_pt", type2_name_pt);
		info.AddValue("type2_name_es", type2_name_es);
		info.AddValue("type3_name_fr", type3_name_fr);
		info.AddValue("type3_name_de", type3_name_de);
		info.AddValue("type3_name_it", type3_name_it);
		info.AddValue("type3_name_pt", type3_name_pt);
		info.AddValue("type3_name_es", type3_name_es);
	}

	/// <summary>
	/// Returns the current slot name, which GetFromLS replaces with the string from the language
	/// list.
	/// </summary>
	public string NSL_type1_name()
	{
		return type1_name;
	}

	public string NSL_type2_name()
	{
		return type2_name;
	}

	public string NSL_type3_name()
	{
		return type3_name;
	}

	/// <summary>
	/// Passes each of the three slot name fields, by name, to Util.ClearLS.
	/// </summary>
	override public void ClearLS()
	{
		Util.ClearLS(this, "type1_name");
		Util.ClearLS(this, "type2_name");
		Util.ClearLS(this, "type3_name");
	}

	/// <summary>
	/// Copies index so GetFromLS can match the object later. The list is cleared so the three names
	/// land at positions 0, 1 and 2, the positions GetFromLS reads back.
	/// </summary>
	override public void SetToLS(ref P3TILSBase obj, eP3Language lanagage)
	{
		obj.index = index;

		obj.listString.Clear();

		obj.AddString(lanagage, this, "type1_name");
		obj.AddString(lanagage, this, "type2_name");
		obj.AddString(lanagage, this, "type3_name");
	}

	override public void GetFromLS(P3TILSBase obj)
	{
		// On an index mismatch the method logs and returns, leaving the names and
		// aUserSkillTypeInfo as they were.
		if(obj.index != index) {
			Debug.LogError("### " + GetType() + " GetFromLS obj.index(" + obj.index + " != index" + index + ")");
			return;
		}

		// Positional reads; the list needs at least three entries, or the indexer throws
		// ArgumentOutOfRangeException.
		type1_name = obj.listString[0];
		type2_name = obj.listString[1];
		type3_name = obj.listString[2];

		// The slots are filled after the names are replaced, so each type_name holds the string
		// just taken from the list.
		aUserSkillTypeInfo[1].type		= type1;
		aUserSkillTypeInfo[1].type_name	= type1_name;
		aUserSkillTypeInfo[1].rate		= rate1;
		aUserSkillTypeInfo[1].value		= value1;

		aUserSkillTypeInfo[2].type		= type2;
		aUserSkillTypeInfo[2].type_name	= type2_name;
		aUserSkillTypeInfo[2].rate		= rate2;
		aUserSkillTypeInfo[2].value		= value2;

		aUserSkillTypeInfo[3].type		= type3;
		aUserSkillTypeInfo[3].type_name	= type3_name;
		aUserSkillTypeInfo[3].rate		= rate3;
		aUserSkillTypeInfo[3].value		= value3;
	}

	/// <summary>
	/// Joins the names of active slots, putting ", " before the names of slots 2 and 3.
	/// </summary>
	public string GetUserSkillName()
	{
		string strString = string.Empty;

		// Slot 1 assigns rather than appends, because the string is still empty at this point.
		if(aUserSkillTypeInfo[1].type > 0) {
			strString = NSL_type1_name();
		}

		if(aUserSkillTypeInfo[2].type > 0) {
			strString += string.Format(", {0}", NSL_type2_name());
		}

		if(aUserSkillTypeInfo[3].type > 0) {
			strString += string.Format(", {0}", NSL_type3_name());
		}

		return strString;
	}

	/// <summary>
	/// Builds one line per active slot as "- name : amount", where the amount is the per-level rate
	/// or value multiplied by iUserSkillLevel. With bShowNextLevelValue, the amount for the next
	/// level is appended after " -&gt; ".
	/// </summary>
	public string GetUserSkillInfo(int iUserSkillLevel, bool bShowNextLevelValue = false, bool bNewLine = false)
	{
		string strString = string.Empty;

		if(aUserSkillTypeInfo[1].type > 0) {
			// Rate takes precedence over value. If both are zero or less, the slot adds no text,
			// but it can still add line breaks.
			if(aUserSkillTypeInfo[1].rate > 0f) {
				// For example, a rate of 1.5 at level 4 gives "- name : 6%", and with the next
				// level shown it gives "- name : 6% -> 7.5%".
				strString += string.Format("- {0} : {1}%", NSL_type1_name(), aUserSkillTypeInfo[1].rate * iUserSkillLevel);

				if(bShowNextLevelValue) {
					strString += string.Format(" -> {0}%", aUserSkillTypeInfo[1].rate * (iUserSkillLevel + 1));
				}
			}
			else if(aUserSkillTypeInfo[1].value > 0) {
				// Integer product: a value of 20 at level 3 gives "- name : 60", and with the next
				// level shown "- name : 60 -> 80".
				strString += string.Format("- {0} : {1}", NSL_type1_name(), aUserSkillTypeInfo[1].value * iUserSkillLevel);

				if(bShowNextLevelValue) {
					strString += string.Format(" -> {0}", aUserSkillTypeInfo[1].value * (iUserSkillLevel + 1));
				}
			}

			// This trailing break adds to the leading break that slots 2 and 3 always write, so
			// with bNewLine set their lines are separated by two line breaks.
			if(bNewLine) {
				strString += "\n";
			}
		}

		if(aUserSkillTypeInfo[2].type > 0) {
			// Slots 2 and 3 always start with a line break, whether or not an earlier slot wrote
			// anything.
			strString += "\n";
			if(aUserSkillTypeInfo[2].rate > 0f) {
				strString += string.Format("- {0} : {1}%", NSL_type2_name(), aUserSkillTypeInfo[2].rate * iUserSkillLevel);

				if(bShowNextLevelValue) {
					strString += string.Format(" -> {0}%", aUserSkillTypeInfo[2].rate * (iUserSkillLevel + 1));
				}
			}
			else if(aUserSkillTypeInfo[2].value > 0) {
				strString += string.Format("- {0} : {1}", NSL_type2_name(), aUserSkillTypeInfo[2].value * iUserSkillLevel);

				if(bShowNextLevelValue) {
					strString += string.Format(" -> {0}", aUserSkillTypeInfo[2].value * (iUserSkillLevel + 1));
				}
			}

			if(bNewLine) {
				strString += "\n";
			}
		}

		// Slot 3 repeats the slot 2 pattern: a leading break, then rate or value, then an optional
		// trailing break.
		if(aUserSkillTypeInfo[3].type > 0) {
			strString += "\n";
			if(aUserSkillTypeInfo[3].rate > 0f) {
				strString += string.Format("- {0} : {1}%", NSL_type3_name(), aUserSkillTypeInfo[3].rate * iUserSkillLevel);

				if(bShowNextLevelValue) {
					strString += string.Format(" -> {0}%", aUserSkillTypeInfo[3].rate * (iUserSkillLevel + 1));
				}
			}
			else if(aUserSkillTypeInfo[3].value > 0) {
				strString += string.Format("- {0} : {1}", NSL_type3_name(), aUserSkillTypeInfo[3].value * iUserSkillLevel);

				if(bShowNextLevelValue) {
					strString += string.Format(" -> {0}", aUserSkillTypeInfo[3].value * (iUserSkillLevel + 1));
				}
			}

			// With bNewLine set, the returned string ends in a line break whenever slot 3 is
			// active.
			if(bNewLine) {
				strString += "\n";
			}
		}

		return strString;
	}
}
