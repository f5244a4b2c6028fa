/*
 * Holds an assist user's summary and a P3PartyListMgr; party 1 is filled with members from server
 * hero entries or with placeholders.
 */
using UnityEngine;
using System.Collections.Generic;

using CodeStage.AntiCheat.ObscuredTypes;
using CodeStage.AntiCheat.ObscuredTypes.EditorHelpers;

public class P3AssistParty
{
	// 보조용병의 원정대 정보
	public long iUserSN;			// 유저 SN 없으면 몬스터
	public string strUserName;		// 유저 이름 없으면 몬스터 이름
	public int iPartyNameIndex;
	public int iUserLevel = 1;
	public int iPartyAttack;        // 원정대 공격력. 헤더에 보여준다.
	public P3PartyListMgr party = new P3PartyListMgr();

	public P3AssistParty()
	{
	}

	public void SetTemp()
	{
		iUserSN = Util.GetRandom(100000, 900000);
		strUserName = iUserSN.ToString();
		iUserLevel = Util.GetRandom(1, 30);
		iPartyNameIndex = Util.GetRandom(1, 30);
		iPartyAttack = Util.GetRandom(100, 999);
	}

	public void AddPartyMember(List<dralelor.AssistHeroSimple> hero)
	{
		party.LoadLate();
		// hero[k] goes to member slot k+1, so three heroes fill slots 1 to 3 and slot 0 is
		// untouched; each member gets only its job index and SN.
		for (int i = 1; i <= hero.Count; i++)
		{
			P3Character character = new P3Character();
			character.SetNewInfo(hero[i - 1].job_index, false, false);

			party.aPartyMgrs[1].aMemberSNs[i] = hero[i - 1].hero_sn;
			party.aPartyMgrs[1].aMembers[i] = character;
		}
	}

	public void SetTempParty()
	{
		party.LoadLate();
		// Fills slots 1 to 4 with job indexes 1 to 4 and SNs 1001 to 1004.
		for (int i = 1; i <= 4; i++)
		{
			int iJobIndex = i;
			P3Character character = new P3Character();
			character.SetNewInfo(iJobIndex, false, false);

			party.aPartyMgrs[1].aMemberSNs[i] = 1000 + i;
			party.aPartyMgrs[1].aMembers[i] = character;
		}
	}
}
