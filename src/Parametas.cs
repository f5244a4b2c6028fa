/*
 * Bundles per-item values as public fields with defaults and no methods, so callers read and write
 * them directly.
 */
using UnityEngine;

public class Parametas
{
	public int LastNaviPos;
	public int MoveCount;
	public GainItems gain_items;
	/// <summary>
	/// Starts null until assigned.
	/// </summary>
	public DropItem drop_item = null;
	public float	 ani_time = 0.0f;
	public int type = 0;
	public Vector3 movePosVector = new Vector3(0,0,0);
	public int element_type = P3FrontServerCommon.ItemKind4.ITEM_KIND_ELEMENT;
	public bool is_value = false;
	public string str = "";
	public string str2 = "";
	
	public TimeTextMgr.eMessageType message_type = TimeTextMgr.eMessageType.NONE;
}
