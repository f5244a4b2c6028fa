/*
 * Holds one skill-learn effect record: an effect type, invoke and continue effect strings each
 * with x and y ints, and a target string. It round-trips through a SerializationInfo, with
 * GetObjectData writing exactly the keys the private constructor reads.
 */
using System;
using System.Runtime.Serialization;


/// <summary>
/// Class P3TISkillLearnEffect
/// </summary>
[System.Serializable]
public class P3TISkillLearnEffect : P3TIBase
{
	public int			effect_type;
	public string		name;
	public string		invoke_effect;
	public int			invoke_effect_x;
	public int			invoke_effect_y;
	public string		continue_effect;
	public int			continue_effect_x;
	public int			continue_effect_y;
	public string		target;

	// Use this for initialization
	public P3TISkillLearnEffect()
	{
	}

	/// <summary>
	/// Every key must be present or GetValue throws SerializationException; string keys stored as
	/// null come back as null.
	/// </summary>
	private P3TISkillLearnEffect (SerializationInfo info, StreamingContext context)   
	{ 
		index					= (int)info.GetValue("index", typeof(int));
		version					= (int)info.GetValue("version", typeof(int));
		effect_type				= (int)info.GetValue("effect_type", typeof(int));
		invoke_effect			= (string)info.GetValue("invoke_effect", typeof(string));
		invoke_effect_x			= (int)info.GetValue("invoke_effect_x", typeof(int));
		invoke_effect_y			= (int)info.GetValue("invoke_effect_y", typeof(int));
		continue_effect			= (string)info.GetValue("continue_effect", typeof(string));
		continue_effect_x		= (int)info.GetValue("continue_effect_x", typeof(int));
		continue_effect_y		= (int)info.GetValue("continue_effect_y", typeof(int));
		target					= (string)info.GetValue("target", typeof(string));
	} 

	/// <summary>
	/// Key names and types must mirror the constructor; the three strings are written as strings,
	/// the rest as ints.
	/// </summary>
	public override void GetObjectData(SerializationInfo info, StreamingContext context) 
	{ 
		info.AddValue("index", index);
		info.AddValue("version", version);
		info.AddValue("effect_type", effect_type);
		info.AddValue("invoke_effect", invoke_effect);
		info.AddValue("invoke_effect_x", invoke_effect_x);
		info.AddValue("invoke_effect_y", invoke_effect_y);
		info.AddValue("continue_effect", continue_effect);
		info.AddValue("continue_effect_x", continue_effect_x);
		info.AddValue("continue_effect_y", continue_effect_y);
		info.AddValue("target", target);
	}

	/// <summary>
	/// Nothing is derived after loading for this type.
	/// </summary>
	public override void Load_Late()
	{
	}
}
