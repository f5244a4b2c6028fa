/*
 * Holds one reward row: req_func_person, gold, hero, item, jewel and dp rewards, a repeat value
 * and a description string. The deserialization constructor and GetObjectData move each field
 * under a key spelled like the field. NSL_description returns the stored text unchanged. The three
 * language-store overrides have empty bodies, so description is neither pushed into nor read from
 * a P3TILSBase.
 */
using System;
using System.Runtime.Serialization;
using CodeStage.AntiCheat.ObscuredTypes;

[Serializable]
public class P3TIKakaoInviteReward : P3TIBase
{
	public int req_func_person;
	public int reward_gold;

	public int reward_hero_id;
	public int reward_hero_count;

	public int reward_item_index;
	public int reward_item_count;

	public int reward_jewel;
	public int reward_dp;

	public int reward_repeat;

	public string description;

	public P3TIKakaoInviteReward() {
		
	}

	/// <summary>
	/// description is read as a string. A null stored value comes back as null, and NSL_description
	/// then returns that null.
	/// </summary>
	private P3TIKakaoInviteReward (SerializationInfo info, StreamingContext context)
	{
		index = (int)info.GetValue("index", typeof(int));
		version = (int)info.GetValue("version", typeof(int));
		req_func_person = (int)info.GetValue("req_func_person", typeof(int));
		reward_gold = (int)info.GetValue("reward_gold", typeof(int));

		reward_hero_id = (int)info.GetValue("reward_hero_id", typeof(int));
		reward_hero_count = (int)info.GetValue("reward_hero_count", typeof(int));

		reward_item_index = (int)info.GetValue("reward_item_index", typeof(int));
		reward_item_count = (int)info.GetValue("reward_item_count", typeof(int));

		reward_jewel = (int)info.GetValue("reward_jewel", typeof(int));
		reward_dp = (int)info.GetValue("reward_dp", typeof(int));

		reward_repeat = (int)info.GetValue("reward_repeat", typeof(int));

		description = (string)info.GetValue("description", typeof(string));
	}

	public override void GetObjectData (SerializationInfo info, StreamingContext context)
	{
		info.AddValue ("index", index);
		info.AddValue ("version", version);
		info.AddValue ("req_func_person", req_func_person);
		info.AddValue ("reward_gold", reward_gold);

		info.AddValue ("reward_hero_id", reward_hero_id);
		info.AddValue ("reward_hero_count", reward_hero_count);

		info.AddValue ("reward_item_index", reward_item_index);
		info.AddValue ("reward_item_count", reward_item_count);

		info.AddValue ("reward_jewel", reward_jewel);
		info.AddValue ("reward_dp", reward_dp);

		info.AddValue ("reward_repeat", reward_repeat);
		info.AddValue ("description", description);
	}

	public string NSL_description()
	{
		return description;
	}

	/// <summary>
	/// These bodies are empty, so clearing, saving to or loading from a P3TILSBase leaves
	/// description as it is and adds no string to the list.
	/// </summary>
	public override void ClearLS ()
	{
	}

	public override void SetToLS (ref P3TILSBase obj, eP3Language lanagage)
	{
	}

	public override void GetFromLS (P3TILSBase obj)
	{
	}



}
