using System.Runtime.Serialization;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Has no [Serializable] attribute, and GetObjectData writes nothing, so a save then load round
/// trip would lose up_stat_rate.
/// </summary>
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
	/// Not marked override, unlike the other tables.
	/// </summary>
	public void GetObjectData (SerializationInfo info, StreamingContext context)
	{
	}
	
}
