using System;
using UnityEngine;

/// <summary>
/// One reward step (1~3) of an attendance day: the DP the player must spend that day (req_dp) and
/// the reward, of which one kind is set (user exp, gold, hero, item, jewel or DP).
/// </summary>
public class P3TIAttendance : P3TIBase
{
	public int day;
	public int step;
	public int req_dp;

	public int reward_user_exp;
	public int reward_gold;
	public int reward_hero_id;
	public int reward_hero_count;
	public int reward_item_index;
	public int reward_item_count;
	public int reward_jewel;
	public int reward_dp;

	public string description;
	public string description_en;

	public P3TIAttendance()
	{
	}

	public string NSL_description()
	{
		return description;
	}

	// 현지화 대상 메모리 클리어
	public override void ClearLS()
	{
		Util.ClearLS(this, "description");
	}

	public override void SetToLS(ref P3TILSBase obj, eP3Language lanagage)
	{
		obj.index = index;
		obj.listString.Clear();
		obj.AddString(lanagage, this, "description");
	}

	public override void GetFromLS(P3TILSBase obj)
	{
		if (obj.index != index)
		{
			Debug.LogError(string.Format("### {0} GetFromLS obj.index({1} != index{2})", GetType(), obj.index, index));
			return;
		}
		description = obj.listString[0];
	}
}
