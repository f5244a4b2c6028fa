/*
 * Passes its Index straight to PlayersManager.SwapPlayer when clicked.
 */
using UnityEngine;

public class PartyPlayerButton : MonoBehaviour 
{
	public int Index;
	public PlayersManager PM;

	void Start () 
	{
	}
	
	void Update () 
	{
	}
	
	void OnClick()
	{
		PM.SwapPlayer(Index);
	}
}
