/*
 * Keeps one room character object per character serial, spawned from a prefab under the room root,
 * and moves party members between the room background and stage slots 1 to 4. Init fills the map
 * from the player's characters and InitForFriendRoom from the selected friend's; both reuse
 * existing objects through ReInit, skip non-members when the party-only flag is set, and record
 * the party list that ChangePartyStage reads. ChangePartyStage first sends characters who left the
 * party off the stage, then places the current members. Clear destroys every object and empties
 * the slots.
 */
using UnityEngine;
using System.Collections.Generic;

public class PanelRoomMgr : MonoBehaviour
{
	public GameObject	prefRoomCharacter;
	public GameObject	goHeroRootOnRoom;
	public GameObject	goHeroRootOnStage;
	
	public GameObject	fxTeleportOut;
	public GameObject	fxTeleportIn;
	
	bool _bIsFriendRoom = false;
	P3PartyListMgr _currPartyListMgr;
	/// <summary>
	/// Owns every room character object, keyed by character serial; AddNewRoomCharacter,
	/// RemoveRoomCharacter and Clear keep it in step with the scene.
	/// </summary>
	Dictionary<long, RoomCharacterMgr> _dicRoomCharacters = new Dictionary<long, RoomCharacterMgr>();
	/// <summary>
	/// Stage occupants indexed by party slot; ChangePartyStage uses indices 1 to 4, and Clear nulls
	/// 0 to 4.
	/// </summary>
	RoomCharacterMgr[] aPartyStageRoomCharacterMgrs = new RoomCharacterMgr[5];

	/////////////////////////////////////////////////////////////
	// Unity event
	/////////////////////////////////////////////////////////////
	void Awake()
	{
		P3GlobalDatas.scriptPanelRoomMgr = this;
		
		// Each teleport effect is created from its prefab path only when none is assigned, then
		// scaled and kept hidden.
		if(fxTeleportOut ==null)	
		{
			fxTeleportOut	=Util.AddPrefabsObject("fx_new/teleport1", gameObject.transform);
			fxTeleportOut.transform.localScale	=new Vector3(2.0f,2.0f,1.0f);
			fxTeleportOut.SetActive(false);
		}
		if(fxTeleportIn ==null)	
		{
			fxTeleportIn   	=Util.AddPrefabsObject("fx_new/teleport2", gameObject.transform);
			fxTeleportIn.transform.localScale	=new Vector3(2.0f,2.0f,1.0f);
			fxTeleportIn.SetActive(false);
		}	
	}
	
	void OnDestroy()
	{
		if (P3GlobalDatas.scriptPanelRoomMgr == this)
		{
			P3GlobalDatas.scriptPanelRoomMgr = null;
		}
	}


	/////////////////////////////////////////////////////////////
	// Member funcs
	/////////////////////////////////////////////////////////////
	public void AddNewRoomCharacter(P3Character character, bool isFriendCharacter = false)
	{
		// Dictionary.Add throws on a serial that is already present, so callers check ContainsKey
		// first, as Init does.
		GameObject goRoomCharacter = Util.AddPrefabsObject(prefRoomCharacter, goHeroRootOnRoom.transform);
		goRoomCharacter.name = string.Format("Character_{0}", character.iSN);
		
		goRoomCharacter.GetComponent<RoomCharacterMgr>().Init(character, isFriendCharacter);
		goRoomCharacter.transform.localRotation = Quaternion.Euler(310f, 0f, 0f);
		
		_dicRoomCharacters.Add(character.iSN, goRoomCharacter.GetComponent<RoomCharacterMgr>());
	}

	public void RemoveRoomCharacter(P3Character character)
	{
		if (_dicRoomCharacters.ContainsKey(character.iSN) == true)
		{
			RoomCharacterMgr roomCharacter = _dicRoomCharacters[character.iSN];
			// The entry is removed before the object is destroyed, so the map stops returning it.
			_dicRoomCharacters.Remove(character.iSN);
			
			Destroy(roomCharacter.gameObject);
		}
	}

	public RoomCharacterMgr GetRoomCharacterMgr(long iSN)
	{
		if (_dicRoomCharacters.ContainsKey(iSN) == true)
		{
			RoomCharacterMgr roomCharacter = _dicRoomCharacters[iSN];
			return roomCharacter;
		}
		
		return null;
	}
	
	public GameObject GetRoomCharacterAniObject(long iSN)
	{
		// Returns null both for an unknown serial and for a character with no bone animation
		// object.
		if (_dicRoomCharacters.ContainsKey(iSN) == true)
		{
			RoomCharacterMgr roomCharacter = _dicRoomCharacters[iSN];
			GameObject goRoomCharacter = roomCharacter.GetBoneAnimationGameObject();
			
			if (goRoomCharacter != null)
				return goRoomCharacter;
		}
		
		return null;
	}

	public void Init()
	{
		_bIsFriendRoom = false;
		
		foreach (P3Character character in P3GameMgr.Instance.dicCharacters.Values)
		{
			if (character == null)
				continue;
			
			if (P3GlobalDatas.bShowPartyMemberOnlyInRoom == true)
			{
				if (P3GameMgr.Instance.partyListMgr.IsPartyMemeber(character.iSN) == false)
					continue;
			}
			
			// A character already in the room is reinitialized instead of spawned a second time.
			if (_dicRoomCharacters.ContainsKey(character.iSN) == true)
			{
				RoomCharacterMgr curRoomCharacterMgr = _dicRoomCharacters[character.iSN];
				curRoomCharacterMgr.ReInit();
			}
			else
			{
				AddNewRoomCharacter(character);
			}
		}
		
		_currPartyListMgr = P3GameMgr.Instance.partyListMgr;
	}

	// 친구 방문시 친구의 캐릭터 스테이터스로 들어온다.
	public void InitForFriendRoom()
	{
		// With no friend selected, only the flag changes and _currPartyListMgr keeps its previous
		// value.
		_bIsFriendRoom = true;
		if (P3GlobalDatas.currSelectedFriend != null)
		{
			foreach (P3Character character in P3GlobalDatas.currSelectedFriend.dicCharacters.Values)
			{
				if (character == null)
					continue;
				
				if (P3GlobalDatas.bShowPartyMemberOnlyInRoom == true)
				{
					if (P3GlobalDatas.currSelectedFriend.partyListMgr.IsPartyMemeber(character.iSN) == false)
						continue;
				}
				
				if (_dicRoomCharacters.ContainsKey(character.iSN) == true)
				{
					RoomCharacterMgr curRoomCharacterMgr = _dicRoomCharacters[character.iSN];
					curRoomCharacterMgr.ReInit();
				}
				else
				{
					AddNewRoomCharacter(character, true);
				}
			}
			
			_currPartyListMgr = P3GlobalDatas.currSelectedFriend.partyListMgr;
		}
		
	}
	
	public void Clear()
	{
		foreach (RoomCharacterMgr mgr in _dicRoomCharacters.Values)
		{
			// Each animation object is handed back through AniObjectToMgr before its character
			// object is destroyed.
			mgr.AniObjectToMgr();
			Destroy(mgr.gameObject);
		}
		
		_dicRoomCharacters.Clear();
		
		for (int i = 0; i <= 4; ++i)
		{
			aPartyStageRoomCharacterMgrs[i] = null;
		}
	}
	
	public void SelectCharacter(long iCharacterSN)
	{
		if (_dicRoomCharacters.ContainsKey(iCharacterSN) == true)
		{
			RoomCharacterMgr mgr = _dicRoomCharacters[iCharacterSN];
			// Passes a party-list selection on to the room character by message; a missing
			// receiver is allowed.
			mgr.SendMessage("OnClicked_FromPartyList", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public void UpdatePartyInfo()
	{
		foreach (KeyValuePair<long, RoomCharacterMgr> pair in _dicRoomCharacters)
		{
			RoomCharacterMgr mgr = pair.Value;
		}
	}
	
	public void AniObjectToMgr(long iSN)
	{
		if (_dicRoomCharacters.ContainsKey(iSN) == false)
			return;
		
		RoomCharacterMgr mgr = _dicRoomCharacters[iSN];
		mgr.AniObjectToMgr();
	}
	
	public void AllAniObjectToMgr()
	{
		foreach (RoomCharacterMgr mgr in _dicRoomCharacters.Values)
		{
			mgr.AniObjectToMgr();
		}
	}
	
	public void SetCurrentPartyAniObjectToMgr()
	{
		// Does nothing when no party is current, and touches only characters in the player's
		// current party.
		if (P3GameMgr.Instance.partyListMgr.currentPartyMgr != null)
		{
			foreach (RoomCharacterMgr mgr in _dicRoomCharacters.Values)
			{
				P3Character character = mgr.GetCharacter();
				
				if (character != null)
				{
					if (P3GameMgr.Instance.partyListMgr.currentPartyMgr.IsContainCharacter(character.iSN) == true)
					{
						mgr.AniObjectToMgr();
					}
				}
			}
		}
	}
	
	public void ChangePartyStage()
	{
		// Falls back to the player's party list when neither Init method has set one.
		if (_currPartyListMgr == null)
			_currPartyListMgr = P3GameMgr.Instance.partyListMgr;
		
		P3PartyMgr currentPartyMgr = _currPartyListMgr.currentPartyMgr;
		
		// First pass: a slot whose character left the current party goes back to the background if
		// the character is still in some party; otherwise it hands back its animation object and
		// is removed from the room. The slot is then cleared.
		for (int i = 1; i <= 4; ++i)
		{
			if (aPartyStageRoomCharacterMgrs[i] != null)
			{
				P3Character characterOld = aPartyStageRoomCharacterMgrs[i].GetCharacter();
				
				if (currentPartyMgr.IsContainCharacter(characterOld.iSN) == false)
				{
					if (_currPartyListMgr.IsPartyMemeber(characterOld.iSN) == true)
					{
						aPartyStageRoomCharacterMgrs[i].GoFromPartyStageToBackground();
					}
					else
					{
						aPartyStageRoomCharacterMgrs[i].AniObjectToMgr();
						if (P3GlobalDatas.scriptPanelRoomMgr != null)
						{
							P3GlobalDatas.scriptPanelRoomMgr.RemoveRoomCharacter(characterOld);
						}
					}
					
					aPartyStageRoomCharacterMgrs[i] = null;
				}
			}
		}
		
		// Second pass: slot i takes the current party's member i. An unchanged occupant is left
		// alone, a new one moves to the stage with its slot number, and a serial not in the room
		// empties the slot. Swapping A and B between slots 1 and 2 moves both.
		for (int i = 1; i <= 4; ++i)
		{
			if (_dicRoomCharacters.ContainsKey(currentPartyMgr.aMemberSNs[i]) == true)
			{
				RoomCharacterMgr newCharacterMgr = _dicRoomCharacters[currentPartyMgr.aMemberSNs[i]];

				if (aPartyStageRoomCharacterMgrs[i] != newCharacterMgr)
				{
					aPartyStageRoomCharacterMgrs[i] = newCharacterMgr;
					newCharacterMgr.GoFromBackgroundToPartyStage(i);
				}
			}
			else
			{
				aPartyStageRoomCharacterMgrs[i] = null;
			}
		}
	}
}
