/*
 * Tracks which heroes a player has collected and which have claimed the max-level reward, as bool
 * arrays indexed from 1 with slot 0 unused. NProc_HeroCollection rebuilds both arrays from a
 * server string, while LoadLate fits saved arrays to the current character table, recounts
 * collected heroes and tallies claimed rewards per grade. CollectHero and MaxLevelRewardReceived
 * then update the arrays and counters one step at a time, and they expect the arrays to be
 * allocated first.
 */
using UnityEngine;
using System;
using MiniJSON;
using Newtonsoft.Json;
using dralelor;

[Serializable]
public class P3CollectionMgr
{
	public bool[]	aHeroBook;
	public bool[]	aMaxLevelRewardRecevied;
	public int		iTotalHeroCount;
	public int		iCollectedHeroCount;

	/// <summary>
	/// Not serialized, so LoadLate rebuilds it; indexed by the character grade cast to int.
	/// </summary>
	[JsonIgnore]
	public int[]	aMaxLevelRewardCountByGrade = new int[7];

	public P3CollectionMgr()
	{
	}

	// 히어로 도감이 데이터 초기화
	public bool NProc_HeroCollection(ResHeroCollection res)
	{
		iTotalHeroCount = 0;
		aHeroBook = null;
		aMaxLevelRewardRecevied = null;
		iCollectedHeroCount = 0;

		iTotalHeroCount = res.collection.Length;
		// Length plus one maps string position i-1 to hero index i; for example "102" marks heroes
		// 1 and 3 collected, with only hero 3's reward claimed, giving a count of 2.
		aHeroBook = new bool[iTotalHeroCount+1];
		aMaxLevelRewardRecevied = new bool[iTotalHeroCount+1];

		for(int i = 1; i < aHeroBook.Length; ++i)
		{
			// Any character other than '1' or '2' leaves the slot false.
			if(res.collection.Substring(i-1,1).Equals("1"))
			{
				aHeroBook[i] = true;
				iCollectedHeroCount++;
				aMaxLevelRewardRecevied[i] = false;
			}
			else if(res.collection.Substring(i-1,1).Equals("2"))
			{
				aHeroBook[i] = true;
				iCollectedHeroCount++;
				aMaxLevelRewardRecevied[i] = true;
			}
		}

		return true;
	}

	// 지연 초기화
	public void LoadLate()
	{
		// 히어로 갯수를 가져온다.
		iTotalHeroCount = P3TableMgr.Instance.GetCount(eTableType.Character);
		iCollectedHeroCount = 0;

		// 히어로 북이 초기화 되어 있지 않으면 초기화 한다
		if(aHeroBook == null)
		{
			aHeroBook = new bool[iTotalHeroCount+1];
		}
		// 히어로 테이블 데이터와 히어로 북의 갯수가 같은지 체크한다.
		else if(aHeroBook.Length != iTotalHeroCount+1)	// 버전 업데이트 등으로 히어로 테이블의 히어로가 추가 된 경우
		{
			// 기존 히어로 북을 복사 한다.
			bool[] aNewHeroBook = aHeroBook;
			// 새로운 데이터로 생성 한다.
			aHeroBook = new bool[iTotalHeroCount+1];
			// 히어로 북의 값을 그대로 복사 한다.
			for(int i = 1; i < aNewHeroBook.Length && i < aHeroBook.Length; ++i)
			{
				// Only overlapping indices are copied: a shorter table drops higher heroes, and a
				// longer one leaves new heroes uncollected.
				aHeroBook[i] = aNewHeroBook[i];
			}
		}

		// The count is recomputed from the array rather than taken from the saved value.
		for(int i = 1; i < aHeroBook.Length; ++i)
		{
			if(aHeroBook[i])
				iCollectedHeroCount++;
		}

		if(aMaxLevelRewardRecevied == null)
		{
			aMaxLevelRewardRecevied = new bool[iTotalHeroCount+1];
		}
		else if(aMaxLevelRewardRecevied.Length != iTotalHeroCount+1)
		{
			bool[] aNewHeroBook = aMaxLevelRewardRecevied;
			aMaxLevelRewardRecevied = new bool[iTotalHeroCount+1];

			for(int i = 1; i < aNewHeroBook.Length && i < aMaxLevelRewardRecevied.Length; ++i)
			{
				aMaxLevelRewardRecevied[i] = aNewHeroBook[i];
			}
		}

		// Reset before retallying so that repeated LoadLate calls don't double count.
		for(int i = 1; i < aMaxLevelRewardCountByGrade.Length; ++i)
		{
			aMaxLevelRewardCountByGrade[i] = 0;
		}

		for(int i = 1; i < aMaxLevelRewardRecevied.Length; ++i)
		{
			if(aMaxLevelRewardRecevied[i])
			{
				// The hero index doubles as the character table key.
				P3TICharacter character = (P3TICharacter)P3TableMgr.Instance.GetData(eTableType.Character, i);
				aMaxLevelRewardCountByGrade[(int)character.grade]++;
			}
		}

	}

	// 영웅을 수집 한다.
	public bool CollectHero(int iNewHeroIndex)
	{
		if(iNewHeroIndex <= 0 || iNewHeroIndex >= aHeroBook.Length)
			return false;

		// Returns true only on first collection, so the counter rises once per hero.
		if(aHeroBook[iNewHeroIndex] == false)
		{
			aHeroBook[iNewHeroIndex] = true;
			iCollectedHeroCount++;
			return true;
		}

		return false;
	}

	// 영웅이 도감에 있는가
	public bool IsCollectedHero(int iHeroIndex)
	{
		if(aHeroBook == null)
			return false;

		if(iHeroIndex <= 0 || iHeroIndex >= aHeroBook.Length)
			return false;

		return aHeroBook[iHeroIndex];
	}

	// 만렙 보상을 받았는가
	public bool IsReceivedMaxLevelReward(int iHeroIndex)
	{
		if(aHeroBook == null)
			return false;

		// The bounds are checked against aHeroBook, which relies on both arrays having the same
		// length.
		if(iHeroIndex <= 0 || iHeroIndex >= aHeroBook.Length)
			return false;

		return aMaxLevelRewardRecevied[iHeroIndex];
	}

	public void MaxLevelRewardReceived(int iHeroIndex, int iJewelCount)
	{
		if(iHeroIndex <= 0 || iHeroIndex >= aHeroBook.Length)
			return;

		// A repeat claim only logs the jewel gain; a first claim sets the flag, bumps the grade
		// tally and logs it as first-time.
		if(aMaxLevelRewardRecevied[iHeroIndex])
		{
			P3FlurryAnalytics.Instance.Gain((int)P3GameMgr.Instance.account.userLevel, "@만랩-보석"
				, 0, iJewelCount, 0, 0, 0, 0, 0, 0, 0, 0);
		}
		else
		{
			aMaxLevelRewardRecevied[iHeroIndex] = true;
			P3TICharacter character = (P3TICharacter)P3TableMgr.Instance.GetData(eTableType.Character, iHeroIndex);
			aMaxLevelRewardCountByGrade[(int)character.grade]++;
			P3FlurryAnalytics.Instance.Gain((int)P3GameMgr.Instance.account.userLevel, "@최초만랩-보석"
				, 0, iJewelCount, 0, 0, 0, 0, 0, 0, 0, 0);
		}
	}
}
