using System;

/// <summary>
/// Devil castle guard line: share of the pillage gold paid for clearing guard line 1, 2 or 3.
/// </summary>
public class P3TIDevilCastleGuard : P3TIBase
{
	public float clear_reward_gold_rate1;
	public float clear_reward_gold_rate2;
	public float clear_reward_gold_rate3;

	public P3TIDevilCastleGuard()
	{
	}
}
