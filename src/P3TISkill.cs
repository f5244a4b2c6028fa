/*
 * Holds one skill record, its numeric settings plus a name and comment in several languages, and
 * moves it in and out of a SerializationInfo by string key. The private constructor reads each key
 * back and GetObjectData writes the same keys. Obscured ints are stored as plain ints and
 * rewrapped on load. A second path moves only the base name and comment through a P3TILSBase:
 * SetToLS writes them as a two-item list in fixed order, and GetFromLS reads them back by
 * position, but only when both sides carry the same index.
 */
using System;
using System.Runtime.Serialization;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Class P3TISkill
/// </summary>
[System.Serializable]
public class P3TISkill : P3TIBase
{
	/// <summary>
	/// Base-language name: GetObjectData and the constructor carry it under the key "name", and the
	/// ClearLS/SetToLS/GetFromLS path handles it too.
	/// </summary>
	public string		name;
	/// <summary>
	/// ObscuredInt fields are the ones GetObjectData casts to Int32 and the constructor wraps
	/// again; plain int fields such as req_team_level pass through unchanged.
	/// </summary>
	public ObscuredInt	skill_type;
	public ObscuredInt	scope;
	public ObscuredInt	condition;
	public int			req_team_level;
	public ObscuredInt	condition1_type;
	public ObscuredInt	condition1_chance;
	public ObscuredInt	effect1_type;
	public ObscuredInt	effect1_rate_a;
	public ObscuredInt	effect1_rate_b;
	public ObscuredInt	effect1_value_a;
	public ObscuredInt	effect1_value_b;
	public ObscuredInt	turn;
	public ObscuredInt	cool_time;
	public int			target;
	public int			range_type;
	public int			req_ele_level;
	public string		comment;
	public int			icon_name;
	public ObscuredInt	grade;
	public int			compose_goal_value;
	public int			compose_value;
	public int			speech_type;
	public int			position_type;

	/// <summary>
	/// Per-language copies are serialized under their own keys only; ClearLS, SetToLS and GetFromLS
	/// never touch them, just name and comment.
	/// </summary>
	public string		name_en;
	public string		comment_en;
	public string		name_zh;
	public string		comment_zh;
	public string		name_ja;
	public string		comment_ja;
	public string		name_ar;
	public string		comment_ar;
	public string		name_fr;
	public string		name_de;
	public string		name_it;
	public string		name_pt;
	public string		name_es;
	public string		comment_fr;
	public string		comment_de;
	public string		comment_it;
	public string		comment_pt;
	public string		comment_es;

	// Use this for initialization
	public P3TISkill()
	{
	}

	/// <summary>
	/// Deserialization constructor that reads every key with GetValue. GetValue throws
	/// SerializationException when a key is absent, so a stored record lacking any one of these
	/// keys fails to load as a whole.
	/// </summary>
	private P3TISkill (SerializationInfo info, StreamingContext context)   
	{ 
		// index and version are not declared in this class; they are inherited, but they are still
		// read and written here under their own keys.
		index					= (int)info.GetValue("index", typeof(int));
		version					= (int)info.GetValue("version", typeof(int));

		name					= (string)info.GetValue("name", typeof(string));
		// The boxed value is first unboxed to int and then converted to ObscuredInt; unboxing
		// straight to ObscuredInt would throw InvalidCastException, because the stored value is a
		// boxed int.
		skill_type = (ObscuredInt)(int) info.GetValue("skill_type", typeof(int));
		scope = (ObscuredInt)(int) info.GetValue("scope", typeof(int));
		condition = (ObscuredInt)(int) info.GetValue("condition", typeof(int));
		req_team_level			= (int)info.GetValue("req_team_level", typeof(int));
		condition1_type = (ObscuredInt)(int) info.GetValue("condition1_type", typeof(int));
		condition1_chance = (ObscuredInt)(int) info.GetValue("condition1_chance", typeof(int));
		effect1_type = (ObscuredInt)(int) info.GetValue("effect1_type", typeof(int));
		effect1_rate_a = (ObscuredInt)(int) info.GetValue("effect1_rate_a", typeof(int));
		effect1_rate_b = (ObscuredInt)(int) info.GetValue("effect1_rate_b", typeof(int));
		effect1_value_a = (ObscuredInt)(int) info.GetValue("effect1_value_a", typeof(int));
		effect1_value_b = (ObscuredInt)(int) info.GetValue("effect1_value_b", typeof(int));
		turn = (ObscuredInt)(int) info.GetValue("turn", typeof(int));
		cool_time = (ObscuredInt)(int) info.GetValue("cool_time", typeof(int));
		target					= (int)info.GetValue("target", typeof(int));
		range_type				= (int)info.GetValue("range_type", typeof(int));
		req_ele_level			= (int)info.GetValue("req_ele_level", typeof(int));
		comment					= (string)info.GetValue("comment", typeof(string));
		icon_name				= (int)info.GetValue("icon_name", typeof(int));
		grade = (ObscuredInt)(int) info.GetValue("grade", typeof(int));
		compose_goal_value		= (int)info.GetValue("compose_goal_value", typeof(int));
		compose_value			= (int)info.GetValue("compose_value", typeof(int));
		speech_type				= (int)info.GetValue("speech_type", typeof(int));
		position_type			= (int)info.GetValue("position_type", typeof(int));

		// Lookup is by key, so reading order need not match GetObjectData, but each key string
		// must match exactly.
		name_en					= (string)info.GetValue("name_en", typeof(string));
		comment_en					= (string)info.GetValue("comment_en", typeof(string));
		name_zh					= (string)info.GetValue("name_zh", typeof(string));
		comment_zh					= (string)info.GetValue("comment_zh", typeof(string));
		name_ja					= (string)info.GetValue("name_ja", typeof(string));
		comment_ja					= (string)info.GetValue("comment_ja", typeof(string));
		name_ar					= (string)info.GetValue("name_ar", typeof(string));
		comment_ar					= (string)info.GetValue("comment_ar", typeof(string));
		name_fr = (string)info.GetValue("name_fr", typeof(string));
		name_de = (string)info.GetValue("name_de", typeof(string));
		name_it = (string)info.GetValue("name_it", typeof(string));
		name_pt = (string)info.GetValue("name_pt", typeof(string));
		name_es = (string)info.GetValue("name_es", typeof(string));
		comment_fr = (string)info.GetValue("comment_fr", typeof(string));
		comment_de = (string)info.GetValue("comment_de", typeof(string));
		comment_it = (string)info.GetValue("comment_it", typeof(string));
		comment_pt = (string)info.GetValue("comment_pt", typeof(string));
		comment_es = (string)info.GetValue("comment_es", typeof(string));
	} 

	/// <summary>
	/// Writes the same keys the private constructor reads. A key added on one side only breaks the
	/// round trip, and adding the same name twice makes AddValue throw.
	/// </summary>
	public override void GetObjectData(SerializationInfo info, StreamingContext context) 
	{ 
		info.AddValue("index", index);
		info.AddValue("version", version);

		info.AddValue("name", name);
		// The (Int32) cast unwraps the ObscuredInt so the stored value is a plain int, which
		// matches the constructor's typeof(int) lookup.
		info.AddValue("skill_type", (Int32)skill_type);
		info.AddValue("scope", (Int32)scope);
		info.AddValue("condition", (Int32)condition);
		info.AddValue("req_team_level", req_team_level);
		info.AddValue("condition1_type", (Int32)condition1_type);
		info.AddValue("condition1_chance", (Int32)condition1_chance);
		info.AddValue("effect1_type", (Int32)effect1_type);
		info.AddValue("effect1_rate_a", (Int32)effect1_rate_a);
		info.AddValue("effect1_rate_b", (Int32)effect1_rate_b);
		info.AddValue("effect1_value_a", (Int32)effect1_value_a);
		info.AddValue("effect1_value_b", (Int32)effect1_value_b);
		info.AddValue("turn", (Int32)turn);
		info.AddValue("cool_time", (Int32)cool_time);
		info.AddValue("target", target);
		info.AddValue("range_type", range_type);
		info.AddValue("req_ele_level", req_ele_level);
		info.AddValue("comment", comment);
		info.AddValue("icon_name", icon_name);
		info.AddValue("grade", (Int32)grade);
		info.AddValue("compose_goal_value", compose_goal_value);
		info.AddValue("compose_value", compose_value);
		info.AddValue("speech_type", speech_type);
		info.AddValue("position_type", position_type);

		info.AddValue("name_en", name_en);
		info.AddValue("comment_en", comment_en);
		info.AddValue("name_zh", name_zh);
		info.AddValue("comment_zh", comment_zh);
		info.AddValue("name_ja", name_ja);
		info.AddValue("comment_ja", comment_ja);
		info.AddValue("name_ar", name_ar);
		info.AddValue("comment_ar", comment_ar);
		info.AddValue("name_fr", name_fr);
		info.AddValue("name_de", name_de);
		info.AddValue("name_it", name_it);
		info.AddValue("name_pt", name_pt);
		info.AddValue("name_es", name_es);
		info.AddValue("comment_fr", comment_fr);
		info.AddValue("comment_de", comment_de);
		info.AddValue("comment_it", comment_it);
		info.AddValue("comment_pt", comment_pt);
		info.AddValue("comment_es", comment_es);
	}

	/*
	 * S/Lで扱うのは、以下になります。
	public string		name;
	public string		comment;
	*/

	public string NSL_name()
	{ return name;}
	/// <summary>
	/// Together with NSL_name, returns the raw field, one of the two strings the LS methods move.
	/// </summary>
	public string NSL_comment()
	{ return comment;}

	/// <summary>
	/// Clears only name and comment, the same pair SetToLS and GetFromLS handle. The fields are
	/// named by string, so the compiler will not catch a rename here.
	/// </summary>
	public override void ClearLS()
	{
		Util.ClearLS(this, "name");
		Util.ClearLS(this, "comment");
	}

	/// <summary>
	/// Fills obj from this record: it copies index so GetFromLS can later match it, then appends
	/// name and then comment. That order fixes the slots GetFromLS reads, with slot 0 as name and
	/// slot 1 as comment.
	/// </summary>
	public override void SetToLS(ref P3TILSBase obj, eP3Language lanagage)
	{
		obj.index = index;
		// Clearing first means slots 0 and 1 always belong to this record, even when obj was
		// filled before by another one.
		obj.listString.Clear();
		obj.AddString(lanagage, this, "name");
		obj.AddString(lanagage, this, "comment");
	}
	/// <summary>
	/// Copies the two strings back from obj by position, but only when obj.index equals this
	/// record's index. On a mismatch it logs and returns, leaving both fields as they were.
	/// </summary>
	public override void GetFromLS(P3TILSBase obj)
	{
		if (obj.index != index)
		{
			// For example, with obj.index 5 and index 7 this logs "### P3TISkill GetFromLS
			// obj.index(5 != index7)".
			Debug.LogError(string.Format("### {0} GetFromLS obj.index({1} != index{2})", GetType(), obj.index, index));
			return;
		}

		/*
		 * 文字列の型を追加する場合、以下をチェック。
		 * なるべく元データファイルはランゲージで分割しない方向で統一したいが、
		 * 分割が容易な場合は１つの項目で形式として別々定義の可能。
		 */
		name				= obj.listString[0];
		// Slot 1 exists only if obj holds both strings; if the list is shorter, indexing past its
		// end throws.
		comment				= obj.listString[1];
	}
}
