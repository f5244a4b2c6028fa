/*
 * Holds one user-level record of nine ints, among them level, require_exp_for_levelup, the max_DP,
 * max_BP, max_SP and max_USP values, add_USP and the gold and jewel level-up rewards. It
 * round-trips through a SerializationInfo, with GetObjectData writing the same keys the private
 * constructor reads.
 */
using System;
using System.Runtime.Serialization;


/// <summary>
/// Class P3TIUserLevel
/// </summary>
[System.Serializable]
public class P3TIUserLevel : P3TIBase
{
	public int			level;
	public int			require_exp_for_levelup;
	public int			max_DP;
	public int			max_BP;
	public int			levelup_reward_gold;
	public int			levelup_reward_jewel;
	public int			max_SP;
	public int			max_USP;
	public int			add_USP;

	// Use this for initialization
	public P3TIUserLevel()
	{
	}

	/// <summary>
	/// Every key is required: GetValue throws SerializationException for a missing one, and each
	/// value is unboxed as int.
	/// </summary>
	private P3TIUserLevel (SerializationInfo info, StreamingContext context)   
	{ 
		index						= (int)info.GetValue("index", typeof(int));
		version						= (int)info.GetValue("version", typeof(int));
		level						= (int)info.GetValue("level", typeof(int));
		require_exp_for_levelup		= (int)info.GetValue("require_exp_for_levelup", typeof(int));
		max_DP						= (int)info.GetValue("max_DP", typeof(int));
		max_BP						= (int)info.GetValue("max_BP", typeof(int));
		levelup_reward_gold			= (int)info.GetValue("levelup_reward_gold", typeof(int));
		levelup_reward_jewel		= (int)info.GetValue("levelup_reward_jewel", typeof(int));
		max_SP						= (int)info.GetValue("max_SP", typeof(int));
		max_USP						= (int)info.GetValue("max_USP", typeof(int));
		add_USP						= (int)info.GetValue("add_USP", typeof(int));
	} 

	/// <summary>
	/// Key strings must match the constructor's exactly, since values are matched by name rather
	/// than by position.
	/// </summary>
	public override void GetObjectData(SerializationInfo info, StreamingContext context) 
	{ 
		info.AddValue("index", index);
		info.AddValue("version", version);
		info.AddValue("level", level);
		info.AddValue("require_exp_for_levelup", require_exp_for_levelup);
		info.AddValue("max_DP", max_DP);
		info.AddValue("max_BP", max_BP);
		info.AddValue("levelup_reward_gold", levelup_reward_gold);
		info.AddValue("levelup_reward_jewel", levelup_reward_jewel);
		info.AddValue("max_SP", max_SP);
		info.AddValue("max_USP", max_USP);
		info.AddValue("add_USP", add_USP);
	}
}
