/*
 * Keeps the player's regular parties in a fixed array indexed 0 to P3Define.iPartyCount, one
 * manager per party, with currentPartyMgr pointing at the selected one. LoadLate resolves member
 * serial numbers into characters and recreates any null slots. The server responses write slot
 * data and then resolve it. The membership check also asks the castle party list, so a character
 * placed in the castle counts as a party member.
 */
using UnityEngine;
using System.Collections.Generic;
using dralelor;

public class P3PartyListMgr
{
	public P3PartyMgr currentPartyMgr = null;
	public int iCurrentPartyIndex = 1;
	public int iPartyCount = P3Define.iPartyCount;
	/// <summary>
	/// Has one slot for every index from 0 to iPartyCount; index 0 is the PVP party named in
	/// LoadLate.
	/// </summary>
	public P3PartyMgr[] aPartyMgrs = new P3PartyMgr[P3Define.iPartyCount+1];

	#region 초기화

	public P3PartyListMgr()
	{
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
		SetCurrentParty(iCurrentPartyIndex);
	}
	#endregion

	#region Get Party Info
	public void SetCurrentParty(int iPartyIndex)
	{
		iCurrentPartyIndex = iPartyIndex;
		// There is no bounds check, so the index must lie within 0 to iPartyCount.
		currentPartyMgr = aPartyMgrs[iCurrentPartyIndex];
	}

	public bool IsPartyMemeber(long iSN)
	{
		// The inclusive bound covers every slot of this array.
		for (int i = 0; i <= iPartyCount; i++)
		{
			if (aPartyMgrs[i] != null && aPartyMgrs[i].IsContainCharacter(iSN))
				return true;
		}
		
		// 성 배치 남도 파티 하나로 취급함.
		if (P3GameMgr.Instance.castlePartyListMgr.IsPartyMemeber(iSN))
			return true;

		return false;
	}

	#endregion

	#region Server proc

	public void NProc_ResPartyInfo(ResPartyInfo res, Dictionary<string, P3Character> dicCharactersForParty)
	{
		// party_no must lie within the array, otherwise indexing throws.
		if (aPartyMgrs[res.party_no] == null)
		{
			aPartyMgrs[res.party_no] = new P3PartyMgr();
			aPartyMgrs[res.party_no].iPartyIndex = res.party_no;
		}

		// 슬롯 순서로 파티원 정보 갱신
		for (int i = 1; i <= P3Define.iPartyMemberMax; i++)
		{
			// Fills slots 1 to iPartyMemberMax in order, and entry 0 of res.member is not read.
			aPartyMgrs[res.party_no].aMemberSNs[i] = res.member[i].sn;
			aPartyMgrs[res.party_no].Formation[i] = res.member[i].ePartyFormation == ePartyFormation.Front? true : false;
		}

		// Binds against dicCharactersForParty, which can be a different dictionary from the game
		// manager's one used by the parameterless LoadLate.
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
		
		// Same flow as NProc_ResPartyInfo, but for a friend's party response.
		aPartyMgrs[res.party_no].LoadLate(res.party_no, dicCharactersForParty);
	}

    #endregion
}
