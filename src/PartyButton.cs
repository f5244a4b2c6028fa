/*
 * Forwards a click to PartyButtonsMgr with this button's current slot index.
 */
using UnityEngine;

public class PartyButton : MonoBehaviour 
{
	public int Index;
	public PartyButtonsMgr PBM;

	void Start () 
	{
	}
	
	void Update () 
	{
	}
	
	void OnClick()
	{
		PBM.SwapPlayer(Index);
	}
}
