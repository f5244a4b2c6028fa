/*
 * Holds the castle-placement parties in an array. The constructor builds slots 0 to iPartyCount up
 * front, and higher slots are created on demand when castle data arrives from the server. LoadLate
 * turns each slot's member serial numbers into character objects from the game manager's
 * dictionary, then reselects the current party, so the characters must already exist when it runs.
 * Each NProc method copies server slot data into a party and then calls that party's LoadLate to
 * resolve characters. The membership and evolution checks scan every non-null entry of the whole
 * array.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using dralelor;

public class P3CastlePartyListMgr
{
	public P3PartyMgr currentPartyMgr = null;
	public int iCurrentPartyIndex = 1;
	public int iPartyCount = 2;
	/// <summary>
	/// Sized P3Define.iPartyCount * 2 + 1 and indexed by party number; the constructor fills only
	/// indexes 0 to iPartyCount, and the rest stay null until NProc_ResPartyCastleInfo creates
	/// them.
	/// </summary>
	public P3PartyMgr[] aPartyMgrs = new P3PartyMgr[P3Define.iPartyCount * 2 + 1];
	#region 초기화
	
	public P3CastlePartyListMgr()
	{
		// The bound is inclusive, so with iPartyCount at 2 this creates slots 0, 1 and 2.
		for (int i = 0; i <= iPartyCount; i++)
		{
			aPartyMgrs[i] = new P3PartyMgr();
			aPartyMgrs[i].iPartyIndex = i;
		}
	}
	
	public void LoadLate()
	{
		// NULL이 있을 수 있으니까.. 초기화 다시 해초자....
		for (int i = 0; i <= iPartyCount; i++)
		{
			// Existing slots get their characters resolved; null slots are recreated empty with a
			// default name, slot 0 taking the PVP name and the others a numbered name.
			if (aPartyMgrs[i] != null)
			{
				aPartyMgrs[i].LoadLate(i, P3GameMgr.Instance.dicCharacters);
			}
			else
			{
				aPartyMgrs[i] = new P3PartyMgr();
				aPartyMgrs[i].iPartyIndex = i;
				if (i == 0)
					aPartyMgrs[i].strName = Util.NSL("PVP파티");
				else
					aPartyMgrs[i].strName =  string.Format(Util.NSL("모험파티{0}"), i);
			}
		}
		// Repoints currentPartyMgr, since a slot may have just been replaced by a new object.
		SetCurrentParty(iCurrentPartyIndex);
	}
	#endregion
	
	#region Get Party Info
	public void SetCurrentParty(int iPartyIndex)
	{
		iCurrentPartyIndex = iPartyIndex;
		// There is no bounds check; the index must lie within aPartyMgrs, and the entry may still
		// be null for a castle slot not yet created.
		currentPartyMgr = aPartyMgrs[iCurrentPartyIndex];
	}
	
	public bool IsPartyMemeber(long iSN)
	{
		// Scans the full array, so the on-demand castle slots beyond iPartyCount are included.
		for (int i = 0; i < aPartyMgrs.Length; i++)
		{
			if (aPartyMgrs[i] != null && aPartyMgrs[i].IsContainCharacter(iSN))
				return true;
		}
		return false;
	}
	
	public bool CanEvolution(long iSN)
	{
		// i stays -1 when no party holds the character; emptySlot then stays 0 and the method
		// returns true.
		int i = -1;
		for (int j = 0; j < aPartyMgrs.Length; j++)
		{
			if (aPartyMgrs[j] != null && aPartyMgrs[j].IsContainCharacter(iSN))
			{
				i = j;
				break;
			}
		}
		
		int emptySlot = 0;
		if (i != -1) {
			emptySlot = aPartyMgrs [i].GetEmptySlotCount ();
		}
		
		// A character sitting in slot 1 of party 1, the slot IsHaveLeader treats as the leader,
		// cannot evolve.
		if (i == 1 && aPartyMgrs [i].GetMemberSlotIndex (iSN) == 1) {
			return false;
		}
		
		// For example, if the party holding the character has 3 empty slots the result is false,
		// and with 2 empty slots it is true.
		if (emptySlot >= 3) {
			return false;
		}
		return true;
	}
	#endregion
	
	#region Server proc
	
	public void NProc_ResPartyInfo(ResPartyInfo res, Dictionary<string, P3Character> dicCharactersForParty)
	{
		if (aPartyMgrs[res.party_no] == null)
		{
			aPartyMgrs[res.party_no] = new P3PartyMgr();
			aPartyMgrs[res.party_no].iPartyIndex = res.party_no;
		}
		
		// 슬롯 순서로 파티원 정보 갱신
		for (int i = 1; i <= P3Define.iPartyMemberMax; i++)
		{
			// Slots are 1-based, so res.member needs at least iPartyMemberMax + 1 entries, and
			// entry 0 is not read.
			aPartyMgrs[res.party_no].aMemberSNs[i] = res.member[i].sn;
			aPartyMgrs[res.party_no].Formation[i] = res.member[i].ePartyFormation == ePartyFormation.Front? true : false;
		}
		
		// Resolves the new serial numbers into characters; zero or unknown serials are cleared to
		// empty slots.
		aPartyMgrs[res.party_no].LoadLate(res.party_no, dicCharactersForParty);
	}
	
	public void NProc_ResFriendPartyInfo(ResFriendPartyInfo res, Dictionary<string, P3Character> dicCharactersForParty)
	{
		if (aPartyMgrs[res.party_no] == null)
		{
			aPartyMgrs[res.party_no] = new P3PartyMgr();
			aPartyMgrs[res.party_no].iPartyIndex = res.party_no;
		}
		
		// 슬롯 순서로 파티원 정보 갱신
		for (int i = 1; i <= P3Define.iPartyMemberMax; i++)
		{
			aPartyMgrs[res.party_no].aMemberSNs[i] = res.member[i].sn;
			aPartyMgrs[res.party_no].Formation[i] = res.member[i].ePartyFormation == ePartyFormation.Front? true : false;
		}
		
		aPartyMgrs[res.party_no].LoadLate(res.party_no, dicCharactersForParty);
	}
	
	public void NProc_ResPartyCastleInfo(List<DevilCastleParty> res, Dictionary<string, P3Character> dicCharactersForParty)
	{
		if (res.Count <= 0) {
			return;
		}
		
		// Two passes over the same list handle seq 11 and above first and seq 5 and below second;
		// seq 6 to 10 is not handled in either pass.
		for (int i = 0; i < res.Count; i++) {
			List<HeroSimpleParty> party = res [i].party;
			int iSeq = res [i].seq;
			if(iSeq >= 11)
			{
				// For example, seq 11 maps to index 1 and seq 12 to index 2.
				int iPartySet = iSeq - 10;
				
				if (aPartyMgrs[iPartySet] == null)
				{
					aPartyMgrs[iPartySet] = new P3PartyMgr();
					// iPartyIndex takes the position in res here, but the LoadLate call below
					// overwrites it with iPartySet.
					aPartyMgrs[iPartySet].iPartyIndex = i;
					aPartyMgrs[iPartySet].iSeq = iSeq;
				}
				else
				{
					aPartyMgrs[iPartySet].iPartyIndex = i;
					aPartyMgrs[iPartySet].iSeq = iSeq;
				}
				
				// Starts at 1, so party[0] is skipped; only as many slots as the list supplies are
				// written, and any later slots keep their old values.
				for (int j = 1; j < party.Count; j++)
				{
					aPartyMgrs[iPartySet].aMemberSNs[j] = party[j].sn;
					aPartyMgrs[iPartySet].Formation[j] = party[j].ePartyFormation == ePartyFormation.Front? true : false;
				}
				
				aPartyMgrs[iPartySet].LoadLate(iPartySet, dicCharactersForParty);
			}
		}
		
		for (int i = 0; i < res.Count; i++) {
			List<HeroSimpleParty> party = res [i].party;
			int iSeq = res [i].seq;
			
			if(iSeq <= 5)
			{
				// For example, seq 1 maps to index 6 and seq 5 to index 10.
				int iPartySet = iSeq + 5;
				
				if (aPartyMgrs[iPartySet] == null)
				{
					aPartyMgrs[iPartySet] = new P3PartyMgr();
					aPartyMgrs[iPartySet].iPartyIndex = i;
					aPartyMgrs[iPartySet].iSeq = iSeq;
				}
				else
				{
					aPartyMgrs[iPartySet].iPartyIndex = i;
					aPartyMgrs[iPartySet].iSeq = iSeq;
				}
				
				for (int j = 1; j < party.Count; j++)
				{
					aPartyMgrs[iPartySet].aMemberSNs[j] = party[j].sn;
					aPartyMgrs[iPartySet].Formation[j] = party[j].ePartyFormation == ePartyFormation.Front? true : false;
				}
				
				aPartyMgrs[iPartySet].LoadLate(iPartySet, dicCharactersForParty);	
			}
		}
	}
	
	#endregion
}
