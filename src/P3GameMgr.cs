using System;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// The player's state for the whole session: account, currencies, heroes, items, floors and the
/// managers of each game system. One instance (Instance); the tutorial may swap in a copy
/// (ChangeInstanceForTutorialGroup1) and put the original back (RestoreOriginalInstance).
/// </summary>
public class P3GameMgr
{
	static P3GameMgr _instance = null;
	public static P3GameMgr originalInstance = null;		// 튜토리얼 중 보관된 원본

	public static P3GameMgr Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new P3GameMgr();
				_instance.CreateManagers();
			}
			return _instance;
		}
	}

	/// <summary>
	/// Tutorial group 1 plays on a fresh instance, so replaying it leaves the real data alone.
	/// </summary>
	public static void ChangeInstanceForTutorialGroup1()
	{
		if (originalInstance != null)
			return;

		originalInstance = Instance;
		P3GameMgr tutorialInstance = new P3GameMgr();
		_instance = tutorialInstance;
		tutorialInstance.CreateManagers();
		tutorialInstance.account.userID = originalInstance.account.userID;
		tutorialInstance.account.userNo = originalInstance.account.userNo;
		tutorialInstance.account.userSN = originalInstance.account.userSN;
		tutorialInstance.account.userNickName = originalInstance.account.userNickName;
		tutorialInstance.iNextNewSN = originalInstance.iNextNewSN;
	}

	public static void RestoreOriginalInstance()
	{
		if (originalInstance == null)
			return;

		_instance = originalInstance;
		originalInstance = null;
	}

	/// <summary>
	/// Forgets the state (logout): the next Instance is a fresh one.
	/// </summary>
	public static void ResetInstance()
	{
		_instance = null;
		originalInstance = null;
	}

	#region 계정, 재화
	public P3Account account = new P3Account();

	public ObscuredInt iGold = 0;
	public ObscuredInt iJewel = 0;
	public ObscuredInt iDP = 0;							// 던전 포인트(행동력)
	public ObscuredInt iSAVEDP = 0;						// 저장 창고 DP
	public ObscuredInt iBP = 0;							// 배틀 포인트(PVP)
	public ObscuredInt iSP = 0;							// 스킬 포인트
	public ObscuredInt iCP = 0;							// 컨버트 포인트
	public ObscuredInt iPP = 0;							// 명예 포인트
	public ObscuredInt iCPP = 0;						// 악마성 공격 포인트
	public ObscuredInt iUsedDP = 0;
	public ObscuredInt iDailySpendDP = 0;				// 오늘 사용한 DP(출석)
	public ObscuredInt iSuperBossSummonKey = 0;
	public ObscuredInt iBattleSimulationTicket = 0;		// 전투 생략권
	public ObscuredInt iBattleSimulationTicket2 = 0;	// 프리미엄 전투 생략권
	public ObscuredInt iChangeEtherTicket = 0;			// 인출권

	public ObscuredInt[] aElements = new ObscuredInt[(int)eElement._End];				// index = eElement
	public ObscuredInt[] aMaterials = new ObscuredInt[Constants.MATERIAL_MAX];		// index = eMaterialType
	public ObscuredInt[] aHeroEnchantStones = new ObscuredInt[7];						// index = 강화석 등급(1~6)
	public ObscuredInt[] aTokens = new ObscuredInt[(int)eTokenType._End];				// index = eTokenType

	public DateTime dtNextBPUpTime = DateTime.MinValue;
	public DateTime dtNextSPUpTime = DateTime.MinValue;
	public DateTime dtNextCPPUpTime = DateTime.MinValue;
	public DateTime dtNextWeeklyResetTime = DateTime.MinValue;
	public DateTime dtNextDailyResetTime = DateTime.MinValue;
	public TimeSpan dtBattlePlayingTime = TimeSpan.Zero;

	public int iMaxDP { get { P3TIUserLevel ti = account.tiUserLevel; return ti != null ? ti.max_DP : 0; } }
	public int iMaxBP { get { P3TIUserLevel ti = account.tiUserLevel; return ti != null ? ti.max_BP : 0; } }
	public int iMaxSP { get { P3TIUserLevel ti = account.tiUserLevel; return ti != null ? ti.max_SP : 0; } }
	public int iMaxUserSkillPoint { get { P3TIUserLevel ti = account.tiUserLevel; return ti != null ? ti.max_USP : 0; } }
	public int iMaxCPP { get { return (int)P3Constant.DEVIL_CASTLE_MAX_PP; } }
	#endregion

	#region 부스트, 정액제, 상점
	public ObscuredInt iGoldBoostRate = 0;
	public DateTime dtGoldBoostExpire = DateTime.MinValue;
	public ObscuredInt iExpBoostRate = 0;
	public DateTime dtExpBoostExpire = DateTime.MinValue;
	public bool bGameSpeedx4 = false;
	public DateTime dtGameSpeedx4ExpireDate = DateTime.MinValue;

	public DateTime dtFixedChargeExpire = DateTime.MinValue;
	public int iFixedChargeCount = 0;
	public int iFixedChargeShopTableIndex = 0;

	public List<int> listBuyShopPackage = new List<int>();		// 구매한 패키지(item_index)
	public DateTime dtFirstPurchaseEventStart = DateTime.MinValue;
	public DateTime dtFirstPurchaseEventEnd = DateTime.MinValue;
	public dralelor.eMyAgeType myAgeType = dralelor.eMyAgeType.None;
	#endregion

	#region 영웅
	public Dictionary<string, P3Character> dicCharacters = new Dictionary<string, P3Character>();	// key = iSN.ToString()
	public int iNextNewSN = 1;								// 로컬에서 만드는 SN(영웅, 우편, 친구)
	public int iCurrentCharacterSlotCount = 50;
	public List<P3AssistHero> listAssist = new List<P3AssistHero>();

	public DateTime dtNextFreeSummonByJewel = DateTime.MinValue;
	public DateTime dtNextFreeSummonByElement = DateTime.MinValue;
	public bool bSummonTabNormal = true;
	public int iCurrentEventSummonType = 0;
	public ObscuredInt iCurrentEventSummonStep = 0;
	public int iCurrentEventSummonNeedJewel = 0;
	public int iCurrentEventSummonHeroCount = 0;
	public List<string> listJewelSummon = new List<string>();		// 보석 소환 목록
	public List<string> listElementSummon = new List<string>();	// 원소 소환 목록
	#endregion

	#region 던전
	public ObscuredInt[] aClearedMaxFloor = new ObscuredInt[(int)eTowerType._End];				// index = eTowerType
	public ObscuredInt[] aLastPlayedFloorTableIndex = new ObscuredInt[(int)eTowerType._End];
	public ObscuredInt[] aTowerFloorOpenView = new ObscuredInt[(int)eTowerType._End];
	public const int MAX_FLOOR_FLAG = 101;
	public ObscuredBool[] aWeekFloorClearFlags = new ObscuredBool[MAX_FLOOR_FLAG];				// index = floor
	public ObscuredBool[] aEliteFloorClearFlags = new ObscuredBool[MAX_FLOOR_FLAG];
	public ObscuredBool[] aElementFloorClearFlags = new ObscuredBool[MAX_FLOOR_FLAG];
	Dictionary<int, bool>[] _aFloorMonsterClearFlags = new Dictionary<int, bool>[(int)eTowerType._End];
	public int iOpenNormalFloorMax = 100;					// 열려 있는 일반 던전 최대 층

	public bool bScenarioProloguePlayed = false;
	public int iLastScenarioPrologue = -1;
	public int iLastScenarioEpilogue = -1;
	#endregion

	#region 출석, 이벤트
	public Dictionary<int, dralelor.AttendanceLogSimple> dicAttendanceLog = new Dictionary<int, dralelor.AttendanceLogSimple>();	// key = day
	public bool bFirstAttendance = false;
	public bool bEventNoticeOneDay = false;
	public DateTime dtEventNoticeHideDate = DateTime.MinValue;
	#endregion

	public P3Item equipPotionItem = null;					// 장착한 물약

	#region 매니저
	public P3PartyListMgr partyListMgr;
	public P3CastlePartyListMgr castlePartyListMgr;
	public P3InvenMgr invenMgr;
	public P3LetterBoxMgr letterBoxMgr;
	public P3FriendListMgr friendListMgr;
	public P3PVPMgr pvpMgr;
	public P3UserSkillMgr userSkillMgr;
	public P3CollectionMgr collectionMgr;
	public P3AchievementMgr achievementMgr;
	public P3QuestMgr questMgr;
	public P3WaveDungeonMgr waveDungeonMgr;
	public P3EventDungeonMgr eventDungeonMgr;
	public P3SuperBossMgr superBossMgr;
	public P3GaintBossMgr gaintBossMgr;
	public P3GaintBossMgr eventgiantBossMgr;
	public P3CastleMgr castleMgr;
	public P3DevilCastleMgr devilCastleMgr;
	public P3FloorClearMissionMgr floorClearMissionMgr;
	public P3SuperBoss currSuperBoss;					// 진행 중인 격마전 보스
	public PanelCastleReadyMgr panelCastleReadyMgr;

	P3EventDungeonRewardMgr _eventDungeonRewardMgr = null;
	public P3EventDungeonRewardMgr eventDungeonRewardMgr
	{
		get
		{
			if (_eventDungeonRewardMgr == null)
			{
				GameObject go = new GameObject("_P3EventDungeonRewardMgr");
				GameObject.DontDestroyOnLoad(go);
				_eventDungeonRewardMgr = go.AddComponent<P3EventDungeonRewardMgr>();
			}
			return _eventDungeonRewardMgr;
		}
	}

	public P3Notification notification { get { return P3Notification.Instance; } }
	#endregion

	public P3GameMgr()
	{
		for (int i = 0; i < _aFloorMonsterClearFlags.Length; ++i)
			_aFloorMonsterClearFlags[i] = new Dictionary<int, bool>();
	}

	/// <summary>
	/// Made after the instance is set, since the managers read P3GameMgr.Instance.
	/// </summary>
	void CreateManagers()
	{
		partyListMgr = new P3PartyListMgr();
		castlePartyListMgr = new P3CastlePartyListMgr();
		invenMgr = new P3InvenMgr();
		letterBoxMgr = new P3LetterBoxMgr();
		friendListMgr = new P3FriendListMgr();
		pvpMgr = new P3PVPMgr();
		userSkillMgr = new P3UserSkillMgr();
		collectionMgr = new P3CollectionMgr();
		achievementMgr = new P3AchievementMgr();
		questMgr = new P3QuestMgr();
		waveDungeonMgr = new P3WaveDungeonMgr();
		eventDungeonMgr = new P3EventDungeonMgr();
		superBossMgr = new P3SuperBossMgr();
		gaintBossMgr = new P3GaintBossMgr();
		eventgiantBossMgr = new P3GaintBossMgr();
		castleMgr = new P3CastleMgr();
		floorClearMissionMgr = new P3FloorClearMissionMgr();
	}

	#region Save / Load
	const string SAVE_KEY = "P3GameMgr_SaveData";

	/// <summary>
	/// The locally kept part of the state (offline play): account, currencies, floors, heroes.
	/// </summary>
	class SaveData
	{
		public string userNickName;
		public int userLevel;
		public int userExp;
		public int iRepresentHeroIndex;
		public int iNextNewSN;
		public int iGold, iJewel, iDP, iBP, iSP, iCP, iPP, iSuperBossSummonKey, iBattleSimulationTicket;
		public int[] aElements, aMaterials, aHeroEnchantStones, aClearedMaxFloor, aLastPlayedFloorTableIndex;
		public bool bScenarioProloguePlayed;
		public int iLastScenarioPrologue, iLastScenarioEpilogue;
		public List<P3CharacterSave> listCharacters = new List<P3CharacterSave>();
		public int iCurrentPartyIndex;
		public List<long[]> listPartyMemberSNs = new List<long[]>();
	}

	class P3CharacterSave
	{
		public long iSN;
		public int iJobIndex;
		public int iLevel;
		public int iExp;
		public int iEnchantLevel;
	}

	/// <summary>
	/// Keeps the state in PlayerPrefs (offline play; online the server keeps it).
	/// </summary>
	public void Save()
	{
		SaveData data = new SaveData();
		data.userNickName = (string)account.userNickName;
		data.userLevel = account.userLevel;
		data.userExp = account.userExp;
		data.iRepresentHeroIndex = account.iRepresentHeroIndex;
		data.iNextNewSN = iNextNewSN;
		data.iGold = iGold; data.iJewel = iJewel; data.iDP = iDP; data.iBP = iBP; data.iSP = iSP;
		data.iCP = iCP; data.iPP = iPP; data.iSuperBossSummonKey = iSuperBossSummonKey;
		data.iBattleSimulationTicket = iBattleSimulationTicket;
		data.aElements = ToInts(aElements);
		data.aMaterials = ToInts(aMaterials);
		data.aHeroEnchantStones = ToInts(aHeroEnchantStones);
		data.aClearedMaxFloor = ToInts(aClearedMaxFloor);
		data.aLastPlayedFloorTableIndex = ToInts(aLastPlayedFloorTableIndex);
		data.bScenarioProloguePlayed = bScenarioProloguePlayed;
		data.iLastScenarioPrologue = iLastScenarioPrologue;
		data.iLastScenarioEpilogue = iLastScenarioEpilogue;

		foreach (P3Character c in dicCharacters.Values)
		{
			if (c == null)
				continue;
			P3CharacterSave cs = new P3CharacterSave();
			cs.iSN = c.iSN;
			cs.iJobIndex = c.iJobIndex;
			cs.iLevel = c.iLevel;
			cs.iExp = c.iExp;
			cs.iEnchantLevel = c.iEnchantLevel;
			data.listCharacters.Add(cs);
		}

		if (partyListMgr != null)
		{
			data.iCurrentPartyIndex = partyListMgr.iCurrentPartyIndex;
			for (int i = 0; i < partyListMgr.aPartyMgrs.Length; ++i)
				data.listPartyMemberSNs.Add(partyListMgr.aPartyMgrs[i] != null ? (long[])partyListMgr.aPartyMgrs[i].aMemberSNs.Clone() : null);
		}

		PlayerPrefs.SetString(SAVE_KEY, JsonConvert.SerializeObject(data));
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Offline: reads back what Save kept (if anything). Then links the loaded data (LoadLate).
	/// Online the state came from the server at login and only LoadLate runs.
	/// </summary>
	public void Load()
	{
		if (P3GlobalDatas.bUseServer == false && PlayerPrefs.HasKey(SAVE_KEY))
		{
			SaveData data = null;
			try
			{
				data = JsonConvert.DeserializeObject<SaveData>(PlayerPrefs.GetString(SAVE_KEY));
			}
			catch (Exception e)
			{
				Debug.LogError("@@@ P3GameMgr.Load fail. " + e.Message);
			}

			if (data != null)
				ApplySaveData(data);
		}

		LoadLate();
	}

	void ApplySaveData(SaveData data)
	{
		account.userNickName = data.userNickName ?? string.Empty;
		account.userLevel = data.userLevel;
		account.userExp = data.userExp;
		account.iRepresentHeroIndex = data.iRepresentHeroIndex;
		iNextNewSN = data.iNextNewSN;
		iGold = data.iGold; iJewel = data.iJewel; iDP = data.iDP; iBP = data.iBP; iSP = data.iSP;
		iCP = data.iCP; iPP = data.iPP; iSuperBossSummonKey = data.iSuperBossSummonKey;
		iBattleSimulationTicket = data.iBattleSimulationTicket;
		FromInts(data.aElements, aElements);
		FromInts(data.aMaterials, aMaterials);
		FromInts(data.aHeroEnchantStones, aHeroEnchantStones);
		FromInts(data.aClearedMaxFloor, aClearedMaxFloor);
		FromInts(data.aLastPlayedFloorTableIndex, aLastPlayedFloorTableIndex);
		bScenarioProloguePlayed = data.bScenarioProloguePlayed;
		iLastScenarioPrologue = data.iLastScenarioPrologue;
		iLastScenarioEpilogue = data.iLastScenarioEpilogue;

		dicCharacters.Clear();
		foreach (P3CharacterSave cs in data.listCharacters)
		{
			P3Character c = new P3Character();
			c.iSN = cs.iSN;
			c.SetNewInfo(cs.iJobIndex, false);
			c.iLevel = cs.iLevel;
			c.iExp = cs.iExp;
			c.iEnchantLevel = cs.iEnchantLevel;
			c.UpdateStat();
			dicCharacters[c.iSN.ToString()] = c;
		}

		if (partyListMgr != null)
		{
			for (int i = 0; i < data.listPartyMemberSNs.Count && i < partyListMgr.aPartyMgrs.Length; ++i)
			{
				if (data.listPartyMemberSNs[i] != null && partyListMgr.aPartyMgrs[i] != null)
					partyListMgr.aPartyMgrs[i].aMemberSNs = data.listPartyMemberSNs[i];
			}
			partyListMgr.iCurrentPartyIndex = data.iCurrentPartyIndex > 0 ? data.iCurrentPartyIndex : 1;
		}
	}

	/// <summary>
	/// Links what was loaded: party members from dicCharacters, user skills, collection, quests.
	/// </summary>
	public void LoadLate()
	{
		partyListMgr.LoadLate();
		castlePartyListMgr.LoadLate();
		friendListMgr.LoadLate();
		userSkillMgr.LoadLate();
		collectionMgr.LoadLate();
		achievementMgr.LoadLate();
		questMgr.LoadLate();
		superBossMgr.LoadLate();
	}

	static int[] ToInts(ObscuredInt[] a)
	{
		int[] result = new int[a.Length];
		for (int i = 0; i < a.Length; ++i)
			result[i] = a[i];
		return result;
	}

	static void FromInts(int[] src, ObscuredInt[] dest)
	{
		if (src == null)
			return;
		for (int i = 0; i < src.Length && i < dest.Length; ++i)
			dest[i] = src[i];
	}

	/// <summary>
	/// Offline start data (simulation mode): a few heroes in party 1 and some currency.
	/// </summary>
	public void TEST()
	{
		iGold = 10000;
		iJewel = 100;
		iDP = iMaxDP;
		iBP = iMaxBP;
		iSP = iMaxSP;

		int iCharacterCount = P3TableMgr.Instance.GetCount(eTableType.Character);
		for (int i = 1; i <= iCharacterCount && i <= 4; ++i)
		{
			P3Character character = SummonNewCharacter(i, false);
			if (character != null)
				partyListMgr.aPartyMgrs[1].UpdateMember(i, character);
		}
	}
	#endregion

	#region 재화 갱신
	public void UpdateGold(int iNewGold)
	{
		iGold = iNewGold;
		P3GlobalDatas.UpdateGold();
	}

	public void UpdateJewel(int iNewJewel)
	{
		iJewel = iNewJewel;
		P3GlobalDatas.UpdateJewel();
	}

	public void UpdateDP(int iNewDP)
	{
		if (iNewDP < iDP)
			iUsedDP = (int)iUsedDP + ((int)iDP - iNewDP);
		iDP = iNewDP;
		P3GlobalDatas.UpdateDP();
	}

	public void UpdateSaveDP(int iNewSaveDP)
	{
		iSAVEDP = iNewSaveDP;
		P3GlobalDatas.UpdateDP();
	}

	public void UpdateBP(int iNewBP)
	{
		iBP = iNewBP;
		if ((int)iBP < iMaxBP && dtNextBPUpTime <= Util.GetDateTimeNowByServer())
			dtNextBPUpTime = Util.GetDateTimeNowByServer().AddSeconds((int)P3Constant.DEFAULT_BP_RECHARGE_TIME);
		P3GlobalDatas.UpdateBP();
	}

	/// <summary>
	/// bLimitMax false keeps SP over the maximum (SP from letters and rewards).
	/// </summary>
	public void UpdateSP(int iNewSP, bool bLimitMax = true)
	{
		if (bLimitMax && iMaxSP > 0 && iNewSP > iMaxSP && iNewSP > (int)iSP)
			iNewSP = Math.Max(iMaxSP, (int)iSP);
		iSP = iNewSP;
		if ((int)iSP < iMaxSP && dtNextSPUpTime <= Util.GetDateTimeNowByServer())
			dtNextSPUpTime = Util.GetDateTimeNowByServer().AddSeconds((int)P3Constant.DEFAULT_SP_RECHARGE_TIME);
		P3GlobalDatas.UpdateSP();
	}

	public void UpdateCP(int iNewCP)
	{
		iCP = iNewCP;
		P3GlobalDatas.UpdateCP();
	}

	public void UpdatePP(int iNewPP)
	{
		iPP = iNewPP;
		P3GlobalDatas.UpdatePP();
	}

	/// <summary>
	/// Event points of the current event.
	/// </summary>
	public int GetEventPT()
	{
		return eventDungeonMgr.GetEventPT();
	}
	#endregion

	#region 영웅
	/// <summary>
	/// The summon list's lines from the hero table: each hero in use that a summon gives, by grade and name; the
	/// element summon gives grades 1 to 3 (its button's ★1-3).
	/// </summary>
	public void InitSummonLists()
	{
		listJewelSummon.Clear();
		listElementSummon.Clear();
		for (int i = 1; i <= P3TableMgr.Instance.GetCount(eTableType.Character); ++i)
		{
			P3TICharacter tiCharacter = (P3TICharacter)P3TableMgr.Instance.GetData(eTableType.Character, i);
			if (tiCharacter == null || tiCharacter.use != 1 || tiCharacter.hero_type != 1)
				continue;
			string strLine = string.Format("★{0} {1} ({2})\n", (int)tiCharacter.grade, tiCharacter.NSL_name(), P3String.GetElementNameString((eElement)(int)tiCharacter.element_type));
			listJewelSummon.Add(strLine);
			if (tiCharacter.grade <= 3)
				listElementSummon.Add(strLine);
		}
	}

	/// <summary>
	/// Adds a new hero of the table index iJobIndex to the player's heroes (offline / rewards).
	/// </summary>
	public P3Character SummonNewCharacter(int iJobIndex, bool bNew = true)
	{
		if (P3TableMgr.Instance.GetData(eTableType.Character, iJobIndex) == null)
		{
			Debug.LogError("@@@ SummonNewCharacter. no table : " + iJobIndex);
			return null;
		}

		P3Character character = new P3Character();
		character.SetNewInfo(iJobIndex, bNew);
		character.UpdateStat();
		dicCharacters[character.iSN.ToString()] = character;
		if (collectionMgr.aHeroBook != null)
			collectionMgr.CollectHero(iJobIndex);
		return character;
	}

	/// <summary>
	/// Offline element summon: a random hero of the element.
	/// </summary>
	public P3Character SummonNewHeroByElement(eElement element)
	{
		List<int> listJobIndex = new List<int>();
		int iCount = P3TableMgr.Instance.GetCount(eTableType.Character);
		for (int i = 1; i <= iCount; ++i)
		{
			P3TICharacter ti = (P3TICharacter)P3TableMgr.Instance.GetData(eTableType.Character, i);
			if (ti != null && (int)ti.element_type == (int)element)
				listJobIndex.Add(ti.index);
		}
		if (listJobIndex.Count == 0)
			return null;

		return SummonNewCharacter(listJobIndex[UnityEngine.Random.Range(0, listJobIndex.Count)], true);
	}

	/// <summary>
	/// A hero received from the server (rewards, summons): added or updated in dicCharacters.
	/// False if the hero is not in the Character table.
	/// </summary>
	public bool NProc_Character(dralelor.Hero hero, bool bRewardMode = false)
	{
		return NProc_CharacterForPost(hero, bRewardMode) != null;
	}

	/// <summary>
	/// The same, giving back the hero (a hero taken from a letter); null if it is not in the
	/// Character table.
	/// </summary>
	public P3Character NProc_CharacterForPost(dralelor.Hero hero, bool bNew)
	{
		if (hero == null || P3TableMgr.Instance.GetData(eTableType.Character, hero.job_index) == null)
		{
			Debug.LogError("@@@ NProc_Character. no hero table : " + (hero != null ? hero.job_index : 0));
			return null;
		}

		P3Character character = null;
		bool bExist = dicCharacters.TryGetValue(hero.sn.ToString(), out character);
		if (bExist == false || character == null)
			character = new P3Character();

		character.NProc_SetInfo(hero, bExist == false && bNew);
		dicCharacters[hero.sn.ToString()] = character;
		if (bExist == false && collectionMgr.aHeroBook != null)
			collectionMgr.CollectHero(character.iJobIndex);
		return character;
	}

	public void RemoveCharacter(long iSN)
	{
		string key = iSN.ToString();
		if (dicCharacters.ContainsKey(key) == false)
			return;

		for (int i = 0; i < partyListMgr.aPartyMgrs.Length; ++i)
		{
			if (partyListMgr.aPartyMgrs[i] != null)
				partyListMgr.aPartyMgrs[i].RemoveMemberBySN(iSN);
		}
		dicCharacters.Remove(key);
	}

	/// <summary>
	/// Member iMemberSlotIndex of the current party.
	/// </summary>
	public P3Character GetMemberCharacter(int iMemberSlotIndex)
	{
		if (partyListMgr.currentPartyMgr == null)
			partyListMgr.SetCurrentParty(partyListMgr.iCurrentPartyIndex);
		return partyListMgr.currentPartyMgr.GetMemberCharacter(iMemberSlotIndex);
	}

	public int GetCharacterNewFlagCount()
	{
		int iCount = 0;
		foreach (P3Character c in dicCharacters.Values)
		{
			if (c != null && c.bNew)
				++iCount;
		}
		return iCount;
	}

	public void DisableAllCharacterNewFlag()
	{
		foreach (P3Character c in dicCharacters.Values)
		{
			if (c != null)
				c.DisableNewFlag();
		}
	}

	public bool IsFreeSummonByJewel()
	{
		return dtNextFreeSummonByJewel <= Util.GetDateTimeNowByServer();
	}

	public bool IsFreeSummonByElement()
	{
		return dtNextFreeSummonByElement <= Util.GetDateTimeNowByServer();
	}

	/// <summary>
	/// How many summons the player can pay now: free ones, by jewel and by the elements held.
	/// </summary>
	public int GetTotalHeroSummonableCount()
	{
		int iCount = 0;
		if (IsFreeSummonByJewel())
			++iCount;
		if (IsFreeSummonByElement())
			++iCount;

		if ((int)P3Constant.DEFAULT_JEWEL_COUNT_FOR_SUMMON > 0)
			iCount += (int)iJewel / (int)P3Constant.DEFAULT_JEWEL_COUNT_FOR_SUMMON;

		if ((int)P3Constant.DEFAULT_ELEMENT_COUNT_FOR_SUMMON > 0)
		{
			for (int i = 1; i < aElements.Length; ++i)
				iCount += (int)aElements[i] / (int)P3Constant.DEFAULT_ELEMENT_COUNT_FOR_SUMMON;
		}
		return iCount;
	}

	/// <summary>
	/// The heroes character can evolve into: the next grade's heroes of the same element (ether),
	/// or the one fixed evolution of the hero's table (fixed).
	/// </summary>
	public List<P3TICharacter> GetHeroEvoList(P3Character character, eEvolutionMode evolutionMode)
	{
		List<P3TICharacter> list = new List<P3TICharacter>();
		if (character == null || character.tiCharacter == null)
			return list;

		int iCount = P3TableMgr.Instance.GetCount(eTableType.Character);
		for (int i = 1; i <= iCount; ++i)
		{
			P3TICharacter ti = (P3TICharacter)P3TableMgr.Instance.GetData(eTableType.Character, i);
			if (ti == null)
				continue;

			if (evolutionMode == eEvolutionMode.Fixed)
			{
				if (character.tiCharacter.CanFixedEvo() && ti.index == character.tiCharacter.evo_index)
					list.Add(ti);
			}
			else if ((int)ti.grade == (int)character.tiCharacter.grade + 1 && (int)ti.element_type == (int)character.tiCharacter.element_type)
			{
				list.Add(ti);
			}
		}
		return list;
	}

	public int GetRandomEvolveHeroIndex(P3Character character)
	{
		List<P3TICharacter> list = GetHeroEvoList(character, eEvolutionMode.Ether);
		if (list.Count == 0)
			return 0;
		return list[UnityEngine.Random.Range(0, list.Count)].index;
	}

	/// <summary>
	/// Hero released (소환 해제): the hero goes, the gold comes; br tells the result panel.
	/// bSendToPost is set when the reward went to the letter box instead (gold never does).
	/// </summary>
	public void NProc_UnsummonComplete(dralelor.ResHeroOut res, ref P3BattleBoxReward br, ref bool bSendToPost)
	{
		RemoveCharacter(res.hero_sn);
		UpdateGold((int)res.current_gold);

		br.SetInfo(1, true, eBattleRewardType.Gold, 0, (int)res.gain_gold);
		bSendToPost = false;
	}

	public void NProc_UnsummonGroupComplete(dralelor.ResHeroOutGroup res, ref List<P3BattleBoxReward> reports, ref bool bSendToPost)
	{
		for (int i = 0; i < res.hero_sn.Count; ++i)
			RemoveCharacter(res.hero_sn[i]);
		UpdateGold((int)res.current_gold);

		reports.Add(new P3BattleBoxReward(1, true, eBattleRewardType.Gold, 0, (int)res.gain_gold));
		bSendToPost = false;
	}

	/// <summary>
	/// Hero turned into ether (elements) and gold; the reward is taken at once (bSendToPost false).
	/// </summary>
	public void NProc_ResEtherConvertionComplete(dralelor.ResEtherConvertion res, ref P3BattleBoxReward br, ref bool bSendToPost)
	{
		RemoveCharacter(res.hero_sn);
		UpdateGold((int)res.current_gold);
		for (int i = 0; i < res.current_element.Count && i < aElements.Length; ++i)
			aElements[i] = res.current_element[i];

		if (res.gain_element_count > 0)
			br.SetInfo(1, true, eBattleRewardType.Element, res.gain_element_type, res.gain_element_count);
		else
			br.SetInfo(1, true, eBattleRewardType.Gold, 0, res.gain_gold);
		bSendToPost = false;
		P3GlobalDatas.UpdateAllUserInfo();
	}

	/// <summary>
	/// Ether of one element changed into another with a ticket.
	/// </summary>
	public void NProc_ResChangeEtherElementComplete(dralelor.ResChangeEtherElement res, ref P3BattleBoxReward br, ref bool bSendToPost)
	{
		for (int i = 0; i < res.current_element.Count && i < aElements.Length; ++i)
			aElements[i] = res.current_element[i];
		iChangeEtherTicket = res.current_change_ether_ticket;

		br.SetInfo(1, true, eBattleRewardType.Element, res.gain_element_type, res.gain_element_count);
		bSendToPost = false;
		P3GlobalDatas.UpdateAllUserInfo();
	}
	#endregion

	#region 던전
	/// <summary>
	/// The floor to play next in the tower: one past the highest cleared, at most the last floor.
	/// </summary>
	public int GetNextFloor(int iTowerType)
	{
		int iNext = (int)aClearedMaxFloor[iTowerType] + 1;
		int iMax = P3TableMgr.Instance.GetMaxTowerFloor((eTowerType)iTowerType, floorClearMissionMgr.iCurrentWeekIndex);
		if (iMax > 0 && iNext > iMax)
			iNext = iMax;
		return iNext;
	}

	public void SetFloorMonsterClearFlag(eTowerType towerType, int iFloor, bool bClear)
	{
		_aFloorMonsterClearFlags[(int)towerType][iFloor] = bClear;
	}

	public bool GetFloorMonsterClearFlag(eTowerType towerType, int iFloor)
	{
		bool bClear = false;
		_aFloorMonsterClearFlags[(int)towerType].TryGetValue(iFloor, out bClear);
		return bClear;
	}

	/// <summary>
	/// Battle skip (전투 생략) works on a floor already cleared, with a ticket of the chosen mode.
	/// </summary>
	public bool CanUseBattleSimulation()
	{
		eTowerType towerType = P3GlobalDatas.currTowerType;
		if (towerType != eTowerType.Normal && towerType != eTowerType.Elite && towerType != eTowerType.Week && towerType != eTowerType.Element)
			return false;

		if ((int)aClearedMaxFloor[(int)towerType] < P3GlobalDatas.currTowerFloor)
			return false;

		if (P3GlobalDatas.currBattleSimulationMode == eBattleSimulationMode.Premium)
			return (int)iBattleSimulationTicket2 > 0;
		return (int)iBattleSimulationTicket > 0;
	}

	/// <summary>
	/// Turns the battle skip off where it can't be used.
	/// </summary>
	public void CheckBattleSimulation()
	{
		if (P3GlobalDatas.bUsingBattleSimulation && CanUseBattleSimulation() == false)
			P3GlobalDatas.bUsingBattleSimulation = false;
	}

	/// <summary>
	/// Wanted monsters (격마전) open once a cleared normal floor is one where they can appear
	/// (its dungeon row gives super boss keys or has a super boss chance).
	/// </summary>
	public bool CanUseWantedMon()
	{
		int iCleared = (int)aClearedMaxFloor[(int)eTowerType.Normal];
		for (int iFloor = 1; iFloor <= iCleared; ++iFloor)
		{
			P3TIDungeon tiDungeon = P3TableMgr.Instance.GetDungeonData(eTowerType.Normal, iFloor, 0);
			if (tiDungeon != null && (tiDungeon.drop_superboss_key > 0 || tiDungeon.superboss_chance > 0))
				return true;
		}
		return false;
	}

	/// <summary>
	/// Makes the daily (week dungeon) data due again: the next check asks the server.
	/// </summary>
	public void SetNextDailyResetTimeToNow()
	{
		dtNextDailyResetTime = Util.GetDateTimeNowByServer();
		floorClearMissionMgr.bReceivedWeekFloorList = false;
		floorClearMissionMgr.bReceivedElementFloorList = false;
		floorClearMissionMgr.bReceivedEliteFloorList = false;
	}
	#endregion

	#region 상점
	public bool IsExpBoostEnable()
	{
		return dtExpBoostExpire > Util.GetDateTimeNowByServer() && (int)iExpBoostRate > 0;
	}

	public bool IsFixedChargeEnable()
	{
		return dtFixedChargeExpire > Util.GetDateTimeNowByServer() && iFixedChargeCount > 0;
	}

	/// <summary>
	/// Term goods (fixed charge, CPP…) show while no fixed charge runs.
	/// </summary>
	public bool IsShopShowTermGoods()
	{
		return IsFixedChargeEnable() == false;
	}

	public bool IsAlreadyBuyShopPackage(int iPackageIndex)
	{
		return listBuyShopPackage.Contains(iPackageIndex);
	}

	public bool IsShopFirstPurchaseEventOpen()
	{
		DateTime now = Util.GetDateTimeNowByServer();
		return dtFirstPurchaseEventStart <= now && now < dtFirstPurchaseEventEnd;
	}

	/// <summary>
	/// The shop row of the fixed charge (정액제) product.
	/// </summary>
	public void SetFixedChargeTableInfo()
	{
		int iCount = P3TableMgr.Instance.GetCount(eTableType.Shop);
		for (int i = 1; i <= iCount; ++i)
		{
			P3TIShop tiShop = (P3TIShop)P3TableMgr.Instance.GetData(eTableType.Shop, i);
			if (tiShop != null && tiShop.product_type == (int)eShopProductType.FixedCharge)
			{
				iFixedChargeShopTableIndex = tiShop.index;
				break;
			}
		}
		P3GlobalDatas.UpdateCashServiceInfo();
	}

	/// <summary>
	/// With "don't show today" on, the event notice shows again on the next day.
	/// </summary>
	public bool IsShowEventNotice()
	{
		return Util.GetDateTimeNowByServer().Date > dtEventNoticeHideDate.Date;
	}
	#endregion
}
