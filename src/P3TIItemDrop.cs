/*
 * Holds one drop-table row, linking an item index to a drop group with a rate and a count range.
 * Its plain int fields are saved by name in GetObjectData and read back in the private
 * constructor.
 */
using UnityEngine;
using System.Runtime.Serialization;

[System.Serializable]
public class P3TIItemDrop : P3TIBase
{
	public int drop_group_index;
	public int type;
	public int item_index;
	public int drop_group_rate;
	public int drop_count_min;
	public int drop_count_max;

	public P3TIItemDrop() {}

	/// <summary>
	/// Each key read here must match one written in GetObjectData, because GetValue throws for a
	/// missing name.
	/// </summary>
	private P3TIItemDrop(SerializationInfo info, StreamingContext context)
	{
		index = (int)info.GetValue("index", typeof(int));
		version = (int)info.GetValue("version", typeof(int));
		drop_group_index = (int)info.GetValue("drop_group_index", typeof(int));
		type = (int)info.GetValue("type", typeof(int));
		item_index = (int)info.GetValue("item_index", typeof(int));
		drop_group_rate = (int)info.GetValue("drop_group_rate", typeof(int));
		drop_count_min = (int)info.GetValue("drop_count_min", typeof(int));
		drop_count_max = (int)info.GetValue("drop_count_max", typeof(int));
	}
	 
	public override void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		info.AddValue("index", index);
		info.AddValue("version", version);
		info.AddValue("drop_group_index", drop_group_index);
		info.AddValue("type", type);
		info.AddValue("item_index", item_index);
		info.AddValue("drop_group_rate", drop_group_rate);
		info.AddValue("drop_count_min", drop_count_min);
		info.AddValue("drop_count_max", drop_count_max);
	}
}
