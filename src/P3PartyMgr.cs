/*
 * Represents one party as parallel 1-based slot arrays: serial numbers that are saved, resolved
 * characters that are left out of JSON, and a front-row flag per slot. A serial of 0 marks an
 * empty slot and -1 a locked one. LoadLate turns serials into characters and clears any it cannot
 * find. Adding a character sets its party flag for this party index, and RemoveMemberBySlotIndex
 * clears it, so slot changes should go through these methods to keep the characters' flags in
 * step.
 */
using System.Collections.Generic;
using dralelor;
using Newtonsoft.Json;

public class P3PartyMgr
{
	public int iSeq = 0;
	public int iPartyIndex = 0;
	public string strName = "MyParty";
	/// <summary>
	/// Index 0 is unused; the slots run from 1 to iPartyMemberMax.
	/// </summary>
	public long[] aMemberSNs = new long[P3Define.iPartyMemberMax + 1];
	[JsonIgnore]
	public P3Character[] aMembers = new P3Character[P3Define.iPartyMemberMax + 1];

	/// <summary>
	/// True means the slot is in the front formation.
	/// </summary>
	public bool[] Formation = new bool[P3Define.iPartyMemberMax + 1];

	#region 기본 정보
	

	public void LoadLate(int iPartyIndex, Dictionary<string, P3Character> dicCharatersForParty)
	{
		this.iPartyIndex = iPartyIndex;
		for (int i = 1; i <= P3Define.iPartyMemberMax; i++)
		{
			// Dictionary keys are serial numbers as strings; a locked slot (-1) is also cleared
			// here unless a character is keyed by that string.
			if (aMemberSNs[i] == 0 || !dicCharatersForParty.ContainsKey(aMemberSNs[i].ToString()))
			{
				aMemberSNs[i] = 0;
				aMembers[i] = null;
			}
			else
			{
				aMembers[i] = dicCharatersForParty[aMemberSNs[i].ToString()];
				aMembers[i].AddPartyMemberFlag(this.iPartyIndex);
			}
		}
	}

	public void UpdateMemberForCastle(int iMemberSlotIndex, P3Character character)
	{
		// Unlike UpdateMember, this does not clear the previous occupant's party flag before
		// overwriting the slot.
		if (iMemberSlotIndex <= 0 || iMemberSlotIndex > P3Define.iPartyMemberMax)
			return;
		if (character != null)
		{
			aMemberSNs[iMemberSlotIndex] = character.iSN;
			aMembers[iMemberSlotIndex] = character;
			aMembers[iMemberSlotIndex].AddPartyMemberFlag(iPartyIndex);
		}
		else
		{
			aMemberSNs[iMemberSlotIndex] = 0;
			aMembers[iMemberSlotIndex] = null;
		}
	}
	
	public void UpdateMember(int iMemberSlotIndex, P3Character character)
	{
		if (iMemberSlotIndex <= 0 || iMemberSlotIndex > P3Define.iPartyMemberMax)
			return;

		// Placing the same character again does nothing.
		if (character != null && aMemberSNs[iMemberSlotIndex] == character.iSN)
			return;

		// Clears the old occupant's party flag first; a locked slot (-1) also passes through here
		// and is emptied.
		if (aMemberSNs[iMemberSlotIndex] != 0)
			RemoveMemberBySlotIndex(iMemberSlotIndex);

		if (character != null)
		{
			aMemberSNs[iMemberSlotIndex] = character.iSN;
			aMembers[iMemberSlotIndex] = character;
			aMembers[iMemberSlotIndex].AddPartyMemberFlag(iPartyIndex);
		}
		else
		{
			aMemberSNs[iMemberSlotIndex] = 0;
			aMembers[iMemberSlotIndex] = null;
		}
	}

	public void RemoveMemberBySN(long iSN)
	{
		// An unknown serial gives slot 0, which the range check then ignores.
		RemoveMemberBySlotIndex(GetMemberSlotIndex(iSN));
	}

	// 직업별로 중복 단계에서 다른 캐릭터의 정보로 바꾸고 전에 거를 빼 주기 위해
	public void RemoveMemberBySlotIndex(int iMemberSlotIndex)
	{
		if (iMemberSlotIndex <= 0 || iMemberSlotIndex > P3Define.iPartyMemberMax)
			return;

		aMemberSNs[iMemberSlotIndex] = 0;
		if (aMembers[iMemberSlotIndex] != null)
			aMembers[iMemberSlotIndex].RemovePartyMemberFlag(iPartyIndex);
		aMembers[iMemberSlotIndex] = null;
	}

	public bool IsContainCharacter(long iSN)
	{
		// Passing 0 matches any empty slot, and passing -1 matches any locked slot.
		for (int i = 1; i <= P3Define.iPartyMemberMax; i++)
		{
			if (aMemberSNs[i] == iSN)
				return true;
		}
		return false;
	}

	public int GetMemberSlotNumberByJobIndex(int iHeroJobIndex)
	{
		// Reads aMembers, so only resolved characters count; returns the first slot whose job
		// matches, or 0 if none does.
		for (int i = 1; i < aMembers.Length; i++)
		{
			if (aMembers[i] == null)
				continue;

			if (aMembers[i].iJobIndex == iHeroJobIndex)
				return i;
		}
		return 0;
	}

	public void LockMemberSlot(int iMemberSlotIndex)
	{
		if (iMemberSlotIndex <= 0 || iMemberSlotIndex > P3Define.iPartyMemberMax)
			return;
		
		// -1 marks the slot as locked: GetEmptySlotIndex does not treat it as empty, and
		// IsHaveMember does not count it as a member.
		aMemberSNs[iMemberSlotIndex] = -1;
		aMembers[iMemberSlotIndex] = null;
	}

	public bool IsHaveMember()
	{
		for (int i = 1; i <= P3Define.iPartyMemberMax; i++)
		{
			if (aMemberSNs[i] != 0 && aMemberSNs[i] != -1)
				return true;
		}
		return false;
	}

	public bool IsHaveLeader()
	{
		// Slot 1 is treated as the leader slot.
		if (aMemberSNs[1] != 0 && aMemberSNs[1] != -1)
		{
			return true;
		}
		return false;
	}

	public int GetMemberSlotIndex(P3Character character)
	{
		if (character == null)
			return 0;

		return GetMemberSlotIndex(character.iSN);
	}

	public int GetMemberSlotIndex(long iSN)
	{
		// 슬롯으로 찾는 루틴
		for (int i = 1; i <= P3Define.iPartyMemberMax; i++)
		{
			if (aMemberSNs[i] == iSN)
				return i;
		}
		// 0 means not found, since slots start at 1.
		return 0;
	}

	public P3Character GetMemberCharacter(int iMemberSlotIndex)
	{
		if (iMemberSlotIndex <= 0 || iMemberSlotIndex > P3Define.iPartyMemberMax)
			return null;

		// 빈 슬롯은 NULL 임
		return aMembers[iMemberSlotIndex];
	}

	public int GetEmptySlotIndex()
	{
		for (int i = 1; i <= P3Define.iPartyMemberMax; i++)
		{
			// Locked slots are skipped, and 0 is returned when every slot is filled or locked.
			if (aMemberSNs[i] == 0)
				return i;
		}
		return 0;
	}

	public int GetEmptySlotCount()
	{
		int iCount = 0;
		for (int i = 1; i <= P3Define.iPartyMemberMax; i++)
		{
			// For example, slot serials 5, 0, -1 and 0 give a count of 2 empty slots.
			if (aMemberSNs[i] == 0)
				iCount ++;
		}
		return iCount;
	}
	#endregion

	#region CSV 정보
	#endregion
}
