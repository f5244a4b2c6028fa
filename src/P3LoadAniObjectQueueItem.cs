using UnityEngine;

/// <summary>
/// One queued request to load an animation object, with an optional delay and a completion callback
/// target.
/// </summary>
public class P3LoadAniObjectQueueItem 
{
	public bool bCaching;
	public float fDelaySec;
	public eAniObjectType aniObjectType;
	public int iTypeIndex;
	public long iSN;
	public object dataObj;

	public GameObject targetObject;
	public string targetFunc;
}
