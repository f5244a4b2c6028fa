using System;

/// <summary>
/// One tuning value of the Constant table. The row index is the key (eConstantType); P3Constant.Init
/// and the battle code read value.
/// </summary>
public class P3TIConstant : P3TIBase
{
	public string name;
	public int value;

	public P3TIConstant()
	{
	}
}
