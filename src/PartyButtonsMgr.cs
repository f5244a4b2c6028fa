/*
 * Builds the stacked party buttons. When one is clicked, it swaps that button into the top slot,
 * tweens all buttons to their slot heights, and tells PlayersManager to make the same swap.
 */
using UnityEngine;

public class PartyButtonsMgr : MonoBehaviour 
{
	public PlayersManager PM;
	
	private static float PartyButtonYTick = -90.0f;
	GameObject[] PartyButtons = new GameObject[Define.MaxPartyMember];
	
	
	void Start ()
	{
		for(int i=0; i<Define.MaxPartyMember; i++)
		{
			PartyButtons[i] = Util.AddPrefabsObject("Test/PartyButton", gameObject.transform);
			PartyButtons[i].transform.localScale = new Vector3(1,1,1);
			// Slots sit 90 units apart: y = 0, -90, -180, -270.
			PartyButtons[i].transform.localPosition = new Vector3(0, i * PartyButtonYTick, 0);
			
			GameObject btnTexture = PartyButtons[i].transform.FindChild("FaceTexture").gameObject;
	        btnTexture.GetComponent<UITexture>().mainTexture = Util.AddHeroFaceIcon(Define.TempPartyPlayerFaceIndex[i]);
			btnTexture.GetComponent<PartyButton>().PBM = this;
			btnTexture.GetComponent<PartyButton>().Index = i;
		}
	}
	
	void Update ()
	{	
	}
	
	public void SwapPlayer(int index)
	{
		GameObject tmp = PartyButtons[0];
		PartyButtons[0] = PartyButtons[index];
		PartyButtons[index] = tmp;
		
		for(int i=0; i<Define.MaxPartyMember; i++)
		{
			// Indexes are renumbered so each button reports its new slot on the next click. For
			// example, clicking slot 2 sends that button to y 0 and the old top button to -180.
			PartyButtons[i].GetComponentInChildren<PartyButton>().Index = i;
			iTween.MoveTo( PartyButtons[i], iTween.Hash("position", new Vector3(0, i * PartyButtonYTick, 0), "time", 0.5f, "islocal", true));
		}
		PM.SwapPlayer(index);
	}
}
