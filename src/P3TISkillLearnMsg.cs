/*
 * Holds one skill-learn message record, an effect type and a speech-bubble string with
 * per-language copies, serialized by string key. Only the base speech_bubble also travels through
 * a P3TILSBase: SetToLS writes it as the single list item, and GetFromLS reads slot 0 back when
 * both indexes match.
 */
using System;
using System.Runtime.Serialization;
using UnityEngine;

/// <summary>
/// Class P3TISkillLearnMsg
/// </summary>
[System.Serializable]
public class P3TISkillLearnMsg : P3TIBase
{
	public int		effect_type;
	public string	speech_bubble;
	/// <summary>
	/// The language copies are serialized only; ClearLS, SetToLS and GetFromLS handle just
	/// speech_bubble.
	/// </summary>
	public string speech_bubble_en;
	public string speech_bubble_zh;
	public string speech_bubble_ja;
	public string speech_bubble_ar;
	public string speech_bubble_fr;
	public string speech_bubble_de;
	public string speech_bubble_it;
	public string speech_bubble_pt;
	public string speech_bubble_es;

	// Use this for initialization
	public P3TISkillLearnMsg()
	{
	}

	/// <summary>
	/// Reads each key by name, and GetValue throws SerializationException for any key that is
	/// absent.
	/// </summary>
	private P3TISkillLearnMsg (SerializationInfo info, StreamingContext context)   
	{ 
		index					= (int)info.GetValue("index", typeof(int));
		version					= (int)info.GetValue("version", typeof(int));
		effect_type				= (int)info.GetValue("effect_type", typeof(int));
		speech_bubble			= (string)info.GetValue("speech_bubble", typeof(string));
		speech_bubble_en = (string)info.GetValue("speech_bubble_en", typeof(string));
		speech_bubble_zh = (string)info.GetValue("speech_bubble_zh", typeof(string));
		speech_bubble_ja = (string)info.GetValue("speech_bubble_ja", typeof(string));
		speech_bubble_ar = (string)info.GetValue("speech_bubble_ar", typeof(string));
		speech_bubble_fr = (string)info.GetValue("speech_bubble_fr", typeof(string));
		speech_bubble_de = (string)info.GetValue("speech_bubble_de", typeof(string));
		speech_bubble_it = (string)info.GetValue("speech_bubble_it", typeof(string));
		speech_bubble_pt = (string)info.GetValue("speech_bubble_pt", typeof(string));
		speech_bubble_es = (string)info.GetValue("speech_bubble_es", typeof(string));
	} 

	/// <summary>
	/// Writes the same eleven field keys the constructor reads, plus index and version.
	/// </summary>
	public override void GetObjectData(SerializationInfo info, StreamingContext context) 
	{ 
		info.AddValue("index", index);
		info.AddValue("version", version);
		info.AddValue("effect_type", effect_type);
		info.AddValue("speech_bubble", speech_bubble);
		info.AddValue("speech_bubble_en", speech_bubble_en);
		info.AddValue("speech_bubble_zh", speech_bubble_zh);
		info.AddValue("speech_bubble_ja", speech_bubble_ja);
		info.AddValue("speech_bubble_ar", speech_bubble_ar);
		info.AddValue("speech_bubble_fr", speech_bubble_fr);
		info.AddValue("speech_bubble_de", speech_bubble_de);
		info.AddValue("speech_bubble_it", speech_bubble_it);
		info.AddValue("speech_bubble_pt", speech_bubble_pt);
		info.AddValue("speech_bubble_es", speech_bubble_es);
	}

	/*
	 * S/Lで扱うのは、以下になります。
	public string		speech_bubble;
	*/

	public string NSL_speech_bubble()
	{ return speech_bubble;}

	/// <summary>
	/// speech_bubble is named by string, so renaming the field needs this literal changed by hand.
	/// </summary>
	public override void ClearLS()
	{
		Util.ClearLS(this, "speech_bubble");
	}

	/// <summary>
	/// Copies index first so GetFromLS can match the record, then clears the list so speech_bubble
	/// always sits at slot 0.
	/// </summary>
	public override void SetToLS(ref P3TILSBase obj, eP3Language lanagage)
	{
		obj.index = index;
		obj.listString.Clear();
		obj.AddString(lanagage, this, "speech_bubble");
	}
	/// <summary>
	/// Restores speech_bubble from slot 0 only when obj.index equals this record's index; otherwise
	/// it logs the two indexes and leaves the field unchanged.
	/// </summary>
	public override void GetFromLS(P3TILSBase obj)
	{
		if (obj.index != index)
		{
			// For example, obj.index 2 against index 9 logs "### P3TISkillLearnMsg GetFromLS
			// obj.index(2 != index9)".
			Debug.LogError(string.Format("### {0} GetFromLS obj.index({1} != index{2})", GetType(), obj.index, index));
			return;
		}

		/*
		 * 文字列の型を追加する場合、以下をチェック。
		 * なるべく元データファイルはランゲージで分割しない方向で統一したいが、
		 * 分割が容易な場合は１つの項目で形式として別々定義の可能。
		 */
		speech_bubble				= obj.listString[0];
	}
}
