using System;

/// <summary>
/// Item forge recipe: the item made (making_type), up to two materials (item index and count) and
/// the gold price.
/// </summary>
public class P3TICraft : P3TIBase
{
	public int making_type;
	public int material1_type;
	public int material1_count;
	public int material2_type;
	public int material2_count;
	public int need_gold;

	public P3TICraft()
	{
	}
}
