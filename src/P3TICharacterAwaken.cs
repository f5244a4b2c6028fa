using System;

/// <summary>
/// Awakening rule of a hero grade (row index = grade): each awakening raises the max level by
/// awaken_increase_level, up to awaken_max_level, for awaken_cost gold.
/// </summary>
public class P3TICharacterAwaken : P3TIBase
{
	public int grade;
	public int awaken_increase_level;
	public int awaken_max_level;
	public int awaken_cost;

	public P3TICharacterAwaken()
	{
	}
}
