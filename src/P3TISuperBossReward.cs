/*
 * Holds one super-boss reward record (boss id, type, reward index and count, drop rate, season id
 * and a description) and fills it from a SerializationInfo by string key in the private
 * constructor.
 */
using System.Runtime.Serialization;


/// <summary>
/// Class P3TISuperBossReward
/// </summary>
[System.Serializable]
public class P3TISuperBossReward : P3TIBase
{
	public int					super_boss_id;
	public int					type;
	public int					reward_index;
	public int					reward_count;
	public int					drop_rate;
	public int					season_id;
	public string				description;

	// Use this for initialization
	public P3TISuperBossReward()
	{
	}

	/// <summary>
	/// Each GetValue throws SerializationException if its key is absent, so all nine keys must be
	/// present for a record to load.
	/// </summary>
	private P3TISuperBossReward (SerializationInfo info, StreamingContext context)   
	{ 
		index						= (int)info.GetValue("index", typeof(int));
		version						= (int)info.GetValue("version", typeof(int));
		super_boss_id				= (int)info.GetValue("super_boss_id", typeof(int));
		type						= (int)info.GetValue("type", typeof(int));
		reward_index				= (int)info.GetValue("reward_index", typeof(int));
		reward_count				= (int)info.GetValue("reward_count", typeof(int));
		drop_rate					= (int)info.GetValue("drop_rate", typeof(int));
		season_id					= (int)info.GetValue("season_id", typeof(int));
		// description is the only string here; a stored null comes back as null.
		description					= (string)info.GetValue("description", typeof(string));
	} 

	public void GetObjectData(SerializationInfo info, StreamingContext context)
	{ 
	}
}
