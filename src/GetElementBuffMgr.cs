/*
 * Shows the element sprite for each of party slots 1 to 4 only when that member's element matches
 * the puzzle controller's current element, disabling the slot's sprite and label otherwise.
 */
using UnityEngine;

public class GetElementBuffMgr : MonoBehaviour {
	public UISprite[]		sprites 		= new UISprite[5];
	public UILabel[]		labeles			= new UILabel[5];
	// Use this for initialization

	void Awake()
	{
		Init();
	}
		
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void Init()
	{
		bool isError = false;
		// Slots 1 to 4 use array indices 1 to 4; index 0 is left untouched.
		for(int i = 1; i <= 4; i++)
		{
			P3Character  character = P3GameMgr.Instance.partyListMgr.currentPartyMgr.GetMemberCharacter(i);
			if(character != null)
			{
				int type = (int)character.tiCharacter.element_type;
				isError = SetElementType(i,type);
			}
			else
			{
				isError = true;
			}
			
			if(isError == true)
			{		
				sprites[i].enabled = false;
				labeles[i].enabled = false;
			}
		}
	}
	
	/// <summary>
	/// Returns true, meaning hide the slot, when there is no puzzle controller or its element
	/// differs.
	/// </summary>
	bool SetElementType(int iSlotIndex, int iElementType)
	{
		bool isError = false;
		if(P3GlobalBattleDatas._puzzleController != null && (int)P3GlobalBattleDatas._puzzleController.get_element_type == iElementType)
		{
			sprites[iSlotIndex].spriteName = MapUtil.SetElement2((eElement)iElementType);
		}
		else
		{
			isError = true;
		}
		
		return isError;
	}
}
