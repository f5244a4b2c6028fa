using System;

/// <summary>
/// Evolution rule of a hero grade: gold cost and how many material heroes are chosen (amount).
/// Ether and fixed evolution have their own rows (is_fixed_evo 0 / 1).
/// </summary>
public class P3TICharacterEvolution : P3TIBase
{
	public int grade;
	public int is_fixed_evo;
	public int cost;
	public int amount;

	public P3TICharacterEvolution()
	{
	}
}
