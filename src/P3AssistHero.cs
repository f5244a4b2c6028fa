/*
 * Holds one assist hero's owner and stats, which come from a server record (NProc_Set), random
 * values (SetTemp) or fixed tutorial values. The character property builds a P3Character from the
 * job index, SN, level and enchant level on the first read where iHeroJobIndex is positive. After
 * that it returns the same object, so later changes to these fields are not copied into it.
 * Compare sorts heroes by week-hero flag, then cooldown, then character.
 */
using System;
using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;
using CodeStage.AntiCheat.ObscuredTypes.EditorHelpers;

public class P3AssistHero
{
	// 보조용병의 캐릭터 정보
	public long iUserSN;			// 유저 SN 없으면 몬스터
	public string strUserName;			// 유저 이름 없으면 몬스터 이름

	public long iHeroSN;
	public int iHeroJobIndex;
	public int iHeroJobLevel;
	public int iHeroEnchantLevel;
	public int iHeroHP;
	public int iHeroATT;
	public int iHeroDEF;
	public int iHeroATTSPEED;
	public int iHeroCRI;
	public int iHeroEVD;

	public DateTime dtUsableTime;

	private P3Character _character;

	public long iBackupSN;

	public bool bWeekHero = true;

	public P3AssistHero()
	{
	}

	public P3Character character
	{
		get
		{
			// While no job index is set this returns null.
			if (_character == null && iHeroJobIndex > 0)
			{
				_character = new P3Character();
				_character.SetNewInfo(iHeroJobIndex, false, false);
				_character.iSN = iHeroSN;
				_character.iLevel = iHeroJobLevel;
				_character.iEnchantLevel = iHeroEnchantLevel;
				_character.UpdateStat();
			}
			return _character;
		}
	}

	public void LoadLate()
	{
		// DateTime.ToLocalTime treats a value of unspecified kind, such as the one NProc_Set
		// builds from ticks, as UTC.
		dtUsableTime = dtUsableTime.ToLocalTime();
	}

	public void SetTemp()
	{
		iUserSN = Util.GetRandom(100000, 900000);
		strUserName = iUserSN.ToString();

		iHeroSN = Util.GetRandom(100000, 900000);
		iHeroJobIndex = Util.GetRandom(1, 240);

		iHeroJobLevel = Util.GetRandom(1, 30);
		iHeroEnchantLevel = Util.GetRandom(1, 5);
		iHeroHP = Util.GetRandom(1, 999);
		iHeroATT = Util.GetRandom(1, 999);
		iHeroDEF = Util.GetRandom(1, 999);
		iHeroATTSPEED = Util.GetRandom(1, 999);
		iHeroCRI = Util.GetRandom(1, 999);
		iHeroEVD = Util.GetRandom(1, 999);

		dtUsableTime = DateTime.Now;
	}

	public void SetTutorialAssistHero()
	{
		iUserSN = 0;

		strUserName = Util.NSL("전설의 영웅");

		bWeekHero = true;
		// A usable time one day in the past counts as already available in Compare.
		dtUsableTime = DateTime.Now.AddDays(-1);

		iHeroSN = 9999999999;
		iHeroJobIndex = 15;
		iHeroJobLevel = 30;
		iHeroEnchantLevel = 5;
		iHeroHP = 9999;
		iHeroATT = 9999;
		iHeroDEF = 9999;
		iHeroATTSPEED = 9999;
		iHeroCRI = 9999;
		iHeroEVD = 9999;

		// Reading character here builds it from job index 15, unless it was built earlier.
		character.aSkill[1].SetSkill(character, 1, character.tiCharacter.default_skill_type, 0, 0);		// 일반스킬
        character.aSkill[2].SetSkill(character, 2, character.tiCharacter.default_skill_type2, 0, 60);     // 궁극기
	}

	public void ProcUse()
	{
		// Starts the cooldown: the hero is usable again ASSIST_HERO_RESET_TIME seconds from now.
		dtUsableTime = DateTime.Now.AddSeconds((int)P3Constant.ASSIST_HERO_RESET_TIME);
	}

	public void NProc_Set(dralelor.AssistSimple res)
	{
		iUserSN = res.user_sn;
		strUserName = res.nick;
		bWeekHero = res.is_week_hero;
		dtUsableTime = new DateTime(res.assist_time);

		if (bWeekHero)
			strUserName = Util.NSL(res.nick);

		// Only the first assist_hero entry is read; with an empty list the hero fields keep their
		// earlier values.
		if (res.assist_hero.Count > 0)
		{
			iHeroSN = res.assist_hero[0].hero_sn;
			iHeroJobIndex = res.assist_hero[0].job_index;
			iHeroJobLevel = res.assist_hero[0].job_level;
			iHeroEnchantLevel = res.assist_hero[0].enchant_level;
			iHeroHP = res.assist_hero[0].hp;
			iHeroATT = res.assist_hero[0].att;
			iHeroDEF = res.assist_hero[0].def;
			iHeroATTSPEED = res.assist_hero[0].attack_speed;
			iHeroCRI = res.assist_hero[0].cri;
			iHeroEVD = res.assist_hero[0].evade;

			//server
			iBackupSN = res.assist_hero[0].hero_sn;
			
			character.aSkill[1].NProc_SetSkill(character, 1, res.assist_hero[0].skill1);
			character.aSkill[2].NProc_SetSkill(character, 2, res.assist_hero[0].skill2);

			// Index 0 stays unused so indexes 1 to 5 match the character's equip slots; a null
			// item or code 0 empties that slot.
			dralelor.EquipItem[] items = new dralelor.EquipItem[6];

			items[1] = res.assist_hero[0].relic;
			items[2] = res.assist_hero[0].ear_ring1;
			items[3] = res.assist_hero[0].ear_ring2;
			items[4] = res.assist_hero[0].ring1;
			items[5] = res.assist_hero[0].ring2;
			
			for(int i=1; i< 6; i++)
			{
				if(items[i] != null && items[i].code != 0)
				{
					dralelor.EquipItem equip = items[i];
					P3Item item = new P3Item();
					item.Set(equip);
					character.aEquipSlots[i] = item;
				}
			    else
			    {
			        character.aEquipSlots[i] = null;
			    }
			}
			
			// Slots 3 and 5 stay locked while the second earring or ring slot is not open.
			character.aEquipSlotLock[3] = (res.assist_hero[0].is_open_ear_ring == false);
			character.aEquipSlotLock[5] = (res.assist_hero[0].is_open_ring == false);
			
			character.UpdateStat();
		}
	}

	public static int Compare(P3AssistHero a, P3AssistHero b)
	{
		DateTime dtNow = Util.GetDateTimeNowByServer();

		// A week hero sorts before any hero that is not a week hero.
		if (a.bWeekHero != b.bWeekHero)
			return a.bWeekHero ? -1 : 1;

		// When both heroes are still waiting, the one usable sooner sorts first; a waiting hero
		// sorts after a usable one; only two usable heroes fall through to the character
		// comparison.
		if (a.dtUsableTime > dtNow && b.dtUsableTime > dtNow)
			return DateTime.Compare(a.dtUsableTime, b.dtUsableTime);
		if (a.dtUsableTime > dtNow && b.dtUsableTime <= dtNow)
			return 1;
		if (a.dtUsableTime <= dtNow && b.dtUsableTime > dtNow)
			return -1;

		return P3Character.Compare_Assist(a.character, b.character);
	}
}
