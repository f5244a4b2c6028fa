using System;
using System.Runtime.Serialization;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Serializable table row; GetObjectData writes the same fields the deserialization constructor reads.
/// </summary>
[Serializable]
public class P3TIItemEnchantUpStat : P3TIBase
{
	public ObscuredInt up_stat_rate;



	public P3TIItemEnchantUpStat ()		// 사용 금지..
	{
		
	}

	private P3TIItemEnchantUpStat (SerializationInfo info, StreamingContext context)
	{
		index = (int)info.GetValue("index", typeof(int));
		version = (int)info.GetValue("version", typeof(int));
		up_stat_rate = (int)info.GetValue("up_stat_rate", typeof(int));
	}

	/// <summary>
	/// Marked override, like the other tables.
	/// </summary>
	public override void GetObjectData (SerializationInfo info, StreamingContext context)
	{
		info.AddValue("index", (int)index);
		info.AddValue("version", (int)version);
		info.AddValue("up_stat_rate", (int)up_stat_rate);
	}
	
}
