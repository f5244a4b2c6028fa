using UnityEngine;

/// <summary>
/// Pairs a loaded animation object with its type index and serial number.
/// </summary>
public class P3AniObjectListItem
{
	public int iTypeIndex;
	public long iSN;
	public GameObject goAni;
}
