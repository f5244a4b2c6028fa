using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using dralelor;
using CodeStage.AntiCheat.ObscuredTypes;

public class PanelCastleAttackMgr : MonoBehaviour
{
	/// <summary>
	/// Pool of party panel objects indexed from 1; element 0 is a null placeholder and element 1 is
	/// goPartyObj001 itself, filled by GetNextPartyListObj.
	/// </summary>
	private List<GameObject> _listPartyObj = new List<GameObject>();
	public UIEnterExitMgr	scriptEnterExitMgr;
	public PanelCastleReadyMgr scriptCastleReadyMgr;
	
	public UIScrollView scriptScrollViewPanelParty;
	public GameObject goPartyObj001;
	public UIScrollBar scrollParty;
	public UITable table;
	public UILabel LabelProtect;
	public UILabel labelSearchSecond;
	public GameObject goSearchDelay;
		
	/// <summary>
	/// How many pool entries the current build has handed out; UpdateCastleParty advances it and
	/// UpdateCastleInfos sets it back to 0 so the next build reuses the same objects.
	/// </summary>
	int _iPartyObjCount = 0;
	P3CastlePartyListMgr _partyListMgr;
	P3CastlePartyListMgr _enemyPartyListMgr;
	/// <summary>
	/// Indexed 1 to 5 by party number (element 0 unused); player parties 1 to 5 map to
	/// castlePartyListMgr.aPartyMgrs[number + 5], while the enemy array uses only index 1.
	/// </summary>
	CastlePartyMgr[] aScriptCastleParty = new CastlePartyMgr[6];
	public CastlePartyMgr[] aScriptCastlePartyForEnemy = new CastlePartyMgr[6];
	public	GameObject	CastleStatus;
	public GameObject	goSearchButton;
	public GameObject	goAttack;

	/// <summary>
	/// Fallback party number for UpdatePartyStatInfo when it is called without an argument; 0 makes
	/// that call do nothing.
	/// </summary>
	int _currentPartyIndex = 0;
	int _iCurrPartySlotIndex;
	/// <summary>
	/// Per-member multipliers used by both stat summaries, set once in Awake as fractions.
	/// </summary>
	float formation_front_damage_dec = 0.0f;
	float formation_rear_damage_add = 0.0f;

	P3CastleMgr _castleMgr;
	SystemMsgMgr _SMMgr;
	public UILabel labelNoEnemy;
	public UILabel labelEnemyNick;
	public UILabel labelGaurdLine;
	public UILabel labelStealMoney;
	public UILabel labelEnemyRank;

	public UILabel labelMyRank;
	public UISprite spriteMyRank;

	public UILabel labelCPP;
	public UILabel labelCPPTimer;

	public UIGrid grid;
	public GameObject goPVPLogListObj000;
	public UIScrollView scrollView;
	public UILabel labelNoLogMessage;
	
	/// <summary>
	/// Log rows indexed from 1 so row i shows logs[i - 1]; element 0 is null and is skipped by
	/// UpdateDevilCastleLogListContents.
	/// </summary>
	List<UIPVPLogListObjMgr>	_listGridDevilCastleLogs = new List<UIPVPLogListObjMgr>();
	/// <summary>
	/// Local clock time at which the search cooldown ends; until OnClicked_Search sets it, it holds
	/// its default value, which is in the past, so the search button shows.
	/// </summary>
	public DateTime search_time;


	/// <summary>
	/// Caches managers, reads the formation constants and builds the fixed set of log rows before
	/// any Init call uses them.
	/// </summary>
	void Awake()
	{
		_castleMgr = P3GameMgr.Instance.castleMgr;
		_SMMgr = SystemMsgMgr.Instance.Init(null);
		
		P3TIConstant table;
		// Constant table values are percentages and are divided by 100, so a stored 10 becomes
		// 0.1.
		table = (P3TIConstant)P3TableMgr.Instance.GetData(eTableType.Constant, 52);
		formation_front_damage_dec = table.value;
		formation_front_damage_dec /= 100f;

		table = (P3TIConstant)P3TableMgr.Instance.GetData(eTableType.Constant, 53);
		formation_rear_damage_add = table.value;
		formation_rear_damage_add /= 100f;
		
		//Grid
		_listGridDevilCastleLogs.Add(null);
		// Makes 15 clones of the template row, named PVPLogListObj001 to PVPLogListObj015, so at
		// most 15 logs can be shown.
		for (int i=1; i<=15; i++)
		{
			GameObject goPVPLogListObj = Util.AddPrefabsObject(goPVPLogListObj000, grid.transform);
			goPVPLogListObj.name = string.Format("PVPLogListObj{0:D03}", i);
			_listGridDevilCastleLogs.Add(goPVPLogListObj.GetComponent<UIPVPLogListObjMgr>());
			if(goPVPLogListObj.activeSelf == true)
				goPVPLogListObj.SetActive(false);
		}
		grid.Reposition();
		
		// The template row only serves as the clone source and stays hidden.
		goPVPLogListObj000.SetActive(false);
		if(goSearchDelay.activeSelf == true)
			goSearchDelay.SetActive(false);
	}
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	public void Init()
	{
		// The second OnEnter argument is false when the previous main mode was CastleAttack and
		// true otherwise.
		scriptEnterExitMgr.OnEnter(true, (P3GlobalDatas.scriptMainSceneMgr.prevMainSceneMode == eMainMode.CastleAttack) ? false : true, null, null);

		InitComplete();

		// Stopping by name before starting keeps a single copy of each coroutine running when Init
		// is called more than once.
		StopCoroutine("CoUpdateCPP");
		StartCoroutine("CoUpdateCPP");

		StopCoroutine("CoUpdateTime");
		StartCoroutine("CoUpdateTime");
	}
	
	
	public void PanelMoveExit(bool bToRight, GameObject targetObject, string targetFunc)
	{
		scriptEnterExitMgr.OnExit(bToRight, targetObject, targetFunc);
	}
	
	/// <summary>
	/// The body runs only while labelNoEnemy is enabled; UpdateEnemyPartyInfo disables it, and the
	/// body then sets it back to true, so a finished body leaves the panel in the no-enemy state.
	/// </summary>
	public void InitComplete()
	{
		if( labelNoEnemy.enabled == false )
			return;

		CastlePartyMgr partyMgrEnemy;
		int i = 1;
		partyMgrEnemy = aScriptCastlePartyForEnemy[i];
		if(partyMgrEnemy.gameObject.activeSelf == true)
			partyMgrEnemy.gameObject.SetActive(false);
		
		if(CastleStatus.activeSelf == true)
			CastleStatus.SetActive(false);
			
		if(P3GameMgr.Instance.devilCastleMgr.IsProtect)
		{
			if(!LabelProtect.gameObject.activeSelf) LabelProtect.gameObject.SetActive(true);
		}
		else
		{
			if(LabelProtect.gameObject.activeSelf) LabelProtect.gameObject.SetActive(false);
		}
			
		labelEnemyNick.text = Util.NSL("상대 이름", "");
		labelNoEnemy.enabled = true;
		
		// UpdateCastleParty must run first: it fills aScriptCastleParty, which UpdateCastleInfos
		// reads, and UpdateCastleInfos then resets the pool counter for the next build.
		UpdateCastleParty();
		
		UpdateCastleInfos(true, true);
		
		UpdateDevilCastleLogListContents();
	}

	/// <summary>
	/// Fills the enemy header, the lootable-gold range and the guard line from
	/// devilCastleMgr.vs_info, then shows the enemy party panel at index 1 with hero cards and stat
	/// totals.
	/// </summary>
	void UpdateEnemyPartyInfo()
	{
		labelEnemyNick.text = P3GameMgr.Instance.devilCastleMgr.vs_info.nick;
		
		int league = (int)P3GameMgr.Instance.devilCastleMgr.vs_info.league;
		int league_grade = (int)P3GameMgr.Instance.devilCastleMgr.vs_info.league_grade;
		labelEnemyRank.text = P3String.GetPVPLeagueName((ePvPLeague)league, league_grade);
		
		P3TIDevilCastleLevel devilLevelTable = (P3TIDevilCastleLevel)P3TableMgr.Instance.GetData(eTableType.DevilCastleLevel, (int)P3GameMgr.Instance.devilCastleMgr.vs_info.level);
		P3TIDevilCastleGuard devilGuardlineTable = (P3TIDevilCastleGuard)P3TableMgr.Instance.GetData(eTableType.DevelCastleGuard, devilLevelTable.guard_line);

		float over_pillage_gold = 0;
		float server_pillage_gold;
		float rate=0;
		if(devilLevelTable != null)
		{
			switch(devilLevelTable.guard_line)
			{
				case 1:
					rate = devilGuardlineTable.clear_reward_gold_rate1;
					break;
				case 2:
					rate = devilGuardlineTable.clear_reward_gold_rate2;
					break;
				case 3:
					rate = devilGuardlineTable.clear_reward_gold_rate3;
					break;
			}
			
			
			
			System.DateTime now = Util.GetDateTimeNowByServer();
			// The vs_info times are stored as tick counts and turned straight into DateTime
			// values.
			System.DateTime protect_start_time = new DateTime((long)P3GameMgr.Instance.devilCastleMgr.vs_info.protect_start_time); 
			System.DateTime protect_end_time = new DateTime((long)P3GameMgr.Instance.devilCastleMgr.vs_info.protect_end_time);
			System.DateTime start_time = new DateTime((long)P3GameMgr.Instance.devilCastleMgr.vs_info.start_time);
			System.DateTime end_time = new DateTime((long)P3GameMgr.Instance.devilCastleMgr.vs_info.end_time);
			float lost_gold = (float)P3GameMgr.Instance.devilCastleMgr.vs_info.lost_gold;
			int dropgroup_processing_time = (int)devilLevelTable.dropgroup_processing_time;
			System.TimeSpan span = now - start_time;
			int passed_time = (int)span.TotalSeconds;
			float real_gold = 0;
			
			// While the enemy is protected, or when its start and end times are equal, the table's
			// server_pillage_gold is used unchanged.
			if(protect_start_time < now && protect_end_time > now)
			{
				over_pillage_gold = devilLevelTable.server_pillage_gold;
				server_pillage_gold = over_pillage_gold;
				real_gold = server_pillage_gold;
			}
			else if(start_time == end_time)
			{
				over_pillage_gold = devilLevelTable.server_pillage_gold;
				server_pillage_gold = over_pillage_gold;
				real_gold = server_pillage_gold;
			}
			else
			{
				// Otherwise the ceiling is the sum of drop_count_max over the gold drops in the
				// level's drop table, reduced by the gold already lost and clamped at 0.
				P3TIItemDrop[] arrDrop = devilLevelTable.GetDropTable((int)P3GameMgr.Instance.devilCastleMgr.vs_info.level);
				over_pillage_gold = 0;
				for(int i=0; i<arrDrop.Length; ++i)
				{
					// 골드
					if(arrDrop[i] != null && arrDrop[i].type == (int)eDropType.Gold)
					{
						over_pillage_gold += arrDrop[i].drop_count_max;
					}
				}
				server_pillage_gold = over_pillage_gold - lost_gold;
				if(server_pillage_gold < 0)
					server_pillage_gold = 0;
					
				// Gold grows linearly with elapsed time and is capped at the ceiling; for example
				// a ceiling of 1000, lost_gold 200, 300 of 600 seconds passed and rate 50 gives
				// 800 × 300 / 600 = 400, shown as 0 ~ 200.
				real_gold = server_pillage_gold*passed_time/dropgroup_processing_time;
				if(real_gold > server_pillage_gold)
					real_gold = server_pillage_gold;
			}
			labelStealMoney.text = string.Format(Util.NSL("약탈 가능골드: 0 ~ {0}", ""), (int)((real_gold*rate)/100));
			labelGaurdLine.text = string.Format(Util.NSL("최대 방어선 {0}단계", ""), devilLevelTable.guard_line);
		}
		
		CastlePartyMgr scriptParty;
		// Only one enemy party is shown, always in slot 1 of aScriptCastlePartyForEnemy.
		int iPartyIndex = 1;

		scriptParty = aScriptCastlePartyForEnemy[iPartyIndex];
		if(scriptParty.gameObject.activeSelf == false)
			scriptParty.gameObject.SetActive(true);
						
		scriptParty.SetPartyIndex(iPartyIndex);
			
		// Hero cards are taken from the prefab pool the first time a slot is empty and then
		// reused; UpdateHeroInfo decides whether each card is shown.
		for(int k=1; k<=4; ++k)
		{
			if(scriptParty.aScriptHeroCard[k] == null)
			{
				GameObject goPrefab = P3PrefabMemoryPoolMgr.GetPrefab(P3PrefabMemoryPoolMgr.ePrefabType.HeroCard, scriptParty.aGoHeroCardSlot[k].transform);
				goPrefab.name = "HeroCard" + k;
				scriptParty.aScriptHeroCard[k] = goPrefab.GetComponent<UIHeroCard01Mgr>();
			}
			scriptParty.aScriptHeroCard[k].iPartyIndex = iPartyIndex;
			scriptParty.aScriptHeroCard[k].iPartyMemberSlotIndex = k;
			UpdateHeroInfo(iPartyIndex, k, true);
		}
		
		labelNoEnemy.enabled = false;
		UpdateEnemyPartyStatInfo(0);
	}
	
	/// <summary>
	/// Enemy counterpart of UpdatePartyStatInfo: same formula, applied to _enemyPartyListMgr and
	/// party 1 by default.
	/// </summary>
	void UpdateEnemyPartyStatInfo(int iSelectParty = 0)
	{
		int partyNumber = 1;
		if(iSelectParty != 0)
			partyNumber = iSelectParty;
			
		if(partyNumber == 0)
			return;

		int cnt_formation_front;
		int cnt_formation_rear;
		float enenys_rear_damage_up ;
		float enenys_front_damage_dec ;
		
		
		cnt_formation_front = GetFormationCount(_enemyPartyListMgr.aPartyMgrs[partyNumber], true);
		cnt_formation_rear = GetFormationCount(_enemyPartyListMgr.aPartyMgrs[partyNumber], false);
		
		// With constants giving 0.1 and 0.05, two rear members make attack ×1.2 and two front
		// members make defense ×1.1; each member's value is cut to an int before summing.
		enenys_rear_damage_up =  1 + (cnt_formation_rear * formation_rear_damage_add);
		enenys_front_damage_dec = 1 + (cnt_formation_front * formation_front_damage_dec);
		
		int iSumHP=0, iSumATTACK=0, iSumDEFENSE=0;
		for( int i= 1; i<= 4; i++ )
		{
			if(_enemyPartyListMgr.aPartyMgrs[partyNumber] == null)
				continue;
				
			if( _enemyPartyListMgr.aPartyMgrs[partyNumber].aMembers[i] == null)
				continue;

			iSumHP += _enemyPartyListMgr.aPartyMgrs[partyNumber].aMembers[i].GetCurrentTotalCombatStat(eCombatStatType.HP);
			iSumATTACK += (int)((_enemyPartyListMgr.aPartyMgrs[partyNumber].aMembers[i].GetCurrentTotalCombatStat(eCombatStatType.Attack))*enenys_rear_damage_up);
			iSumDEFENSE += (int)((_enemyPartyListMgr.aPartyMgrs[partyNumber].aMembers[i].GetCurrentTotalCombatStat(eCombatStatType.Defense))*enenys_front_damage_dec);
		}

		aScriptCastlePartyForEnemy[partyNumber].UpdatePartyStatInfo(iSumHP, iSumATTACK, iSumDEFENSE);
		aScriptCastlePartyForEnemy[partyNumber].SetPartyIndex(partyNumber);
	}
	
	/// <summary>
	/// Refreshes the CPP display once a second for as long as the application plays; Init restarts
	/// it.
	/// </summary>
	IEnumerator CoUpdateCPP()
	{
		while(Application.isPlaying)
		{
			UpdateCPP();
			yield return new WaitForSeconds(1.0f);
		}
	}
	
	/// <summary>
	/// At or above the maximum CPP the countdown label is cleared, since no further point is
	/// pending.
	/// </summary>
	public void UpdateCPP()
	{
		labelCPP.text = P3GameMgr.Instance.iCPP.ToString();
		if(P3GameMgr.Instance.iCPP >= P3GameMgr.Instance.iMaxCPP)
			labelCPPTimer.text = string.Empty;
		else
			labelCPPTimer.text = Util.GetLeftTimeStringFromDateTime(P3GameMgr.Instance.dtNextCPPUpTime, true, false);
	}
	
	/// <summary>
	/// Reloads the player's party list, refreshes parties and league display, then optionally
	/// re-lays out the table and scrolls back to the start.
	/// </summary>
	void UpdateCastleInfos(bool bRunPanelMoveEnter, bool bChangeScroll)
	{
		_iPartyObjCount = 0;
		_partyListMgr = P3GameMgr.Instance.castlePartyListMgr;

		UpdatePartyInfo();
		
		ePvPLeague league = P3GameMgr.Instance.devilCastleMgr.MyLeague;
		int league_grade = (int)P3GameMgr.Instance.devilCastleMgr.MyLeagueGrade;
		labelMyRank.text = P3String.GetPVPLeagueName(league, league_grade);
		spriteMyRank.spriteName = P3String.GetPVPLeagueIcon(league, false);

		if(	bRunPanelMoveEnter )
		{
			table.Reposition();
		}
		
		if(bChangeScroll)
		{
			scriptScrollViewPanelParty.ResetPosition();
			scrollParty.value = 0;
		}
		
	}

	/// <summary>
	/// Parties beyond the devil castle's max guard line are skipped, so only the panels
	/// UpdateCastleParty created are touched.
	/// </summary>
	void UpdatePartyInfo()
	{
		CastlePartyMgr partyMgr;
		for( int i= 1; i<= 5; i++ )
		{
			if(P3GameMgr.Instance.devilCastleMgr.GetMaxGuardLine() < i)
				continue;
			
			partyMgr = aScriptCastleParty[i];
			partyMgr.SetPartyIndex(i);
			
			for(int k=1; k<=4; ++k)
			{
				if(partyMgr.aScriptHeroCard[k] == null)
				{
					GameObject goPrefab = P3PrefabMemoryPoolMgr.GetPrefab(P3PrefabMemoryPoolMgr.ePrefabType.HeroCard, partyMgr.aGoHeroCardSlot[k].transform);
					goPrefab.name = "HeroCard" + k;
					partyMgr.aScriptHeroCard[k] = goPrefab.GetComponent<UIHeroCard01Mgr>();
				}
				partyMgr.aScriptHeroCard[k].iPartyIndex = i;
				partyMgr.aScriptHeroCard[k].iPartyMemberSlotIndex = k;
				UpdateHeroInfo(i, k);
			}
			
			UpdatePartyStatInfo(i);
		}
	}

	/// <summary>
	/// True once an enemy is on screen, which is when labelNoEnemy is disabled.
	/// </summary>
	public bool IsEnemySearchOk()
	{
		if(labelNoEnemy.enabled == true)
			return false;
			
		return true;
	}

	/// <summary>
	/// Sets one hero slot on the player (isEnemy false) or enemy panel: an empty slot shows the add
	/// button and hides the card and formation button, and a filled slot shows the card, formation
	/// label and sprite.
	/// </summary>
	void UpdateHeroInfo(int iPartyNumber, int iPartySlotIndex, bool isEnemy = false)
	{
		CastlePartyMgr partyMgr = aScriptCastleParty[iPartyNumber];
		P3Character hero = null;

		//적의 정보를 표시 해줘야 됨 
		
		if(isEnemy == true)
		{
			partyMgr = aScriptCastlePartyForEnemy[iPartyNumber];
			
			// Enemy heroes come from _enemyPartyListMgr with no offset, player heroes from
			// castlePartyListMgr at party number + 5.
			if(_enemyPartyListMgr.aPartyMgrs[iPartyNumber] == null) return;
			hero = _enemyPartyListMgr.aPartyMgrs[iPartyNumber].aMembers[iPartySlotIndex];
		}
		else
		{
			if(_partyListMgr.aPartyMgrs[iPartyNumber+5] == null) return;
			hero =  _partyListMgr.aPartyMgrs[iPartyNumber+5].aMembers[iPartySlotIndex];
		}
		
		// PartySlotInfo records party and slot on the slot object so the slot knows its position
		// when it is used later.
		PartySlotInfo partySlotInfo = partyMgr.aGoHeroCardSlot[iPartySlotIndex].GetComponent<PartySlotInfo>();
		partySlotInfo.iPartyIndex = iPartyNumber;
		partySlotInfo.iSlotIndex = iPartySlotIndex;
			
		if(hero == null)
		{
			if(partyMgr.aScriptHeroCard[iPartySlotIndex].gameObject.activeSelf)
				partyMgr.aScriptHeroCard[iPartySlotIndex].gameObject.SetActive(false);
			if(!partyMgr.aButtonHeroCard[iPartySlotIndex].gameObject.activeSelf)
				partyMgr.aButtonHeroCard[iPartySlotIndex].gameObject.SetActive(true);
			if(partyMgr.aButtonFormation[iPartySlotIndex].gameObject.activeSelf)
				partyMgr.aButtonFormation[iPartySlotIndex].gameObject.SetActive(false);
			
			if(partyMgr.aButtonRemove[iPartySlotIndex] != null)
			{
				if( !partyMgr.aButtonRemove[iPartySlotIndex].gameObject.activeSelf )
					partyMgr.aButtonRemove[iPartySlotIndex].gameObject.SetActive(true);
					
				partyMgr.aButtonRemove[iPartySlotIndex].GetComponentInChildren<UILabel>().text = Util.NSL("추가", "");
				partyMgr.aButtonHeroCard[iPartySlotIndex].gameObject.GetComponentInChildren<UILabel>().text = Util.NSL("터치해서\n편집하기", "");
			}
			
			return;
		}
		
		if(!partyMgr.aScriptHeroCard[iPartySlotIndex].gameObject.activeSelf)
			partyMgr.aScriptHeroCard[iPartySlotIndex].gameObject.SetActive(true);
		if(partyMgr.aButtonHeroCard[iPartySlotIndex].gameObject.activeSelf)
			partyMgr.aButtonHeroCard[iPartySlotIndex].gameObject.SetActive(false);
		if(!partyMgr.aButtonFormation[iPartySlotIndex].gameObject.activeSelf)
			partyMgr.aButtonFormation[iPartySlotIndex].gameObject.SetActive(true);
			
		if( partyMgr.aButtonRemove[iPartySlotIndex] != null && partyMgr.aButtonRemove[iPartySlotIndex].gameObject.activeSelf )
			partyMgr.aButtonRemove[iPartySlotIndex].gameObject.SetActive(false);
			
		if(isEnemy == false)
		{
			// Like the hero lookup above, the formation flag is read with an offset of 5.
			bool form = _partyListMgr.aPartyMgrs[iPartyNumber+5].Formation[iPartySlotIndex];
			
			partyMgr.aLabelFormation[iPartySlotIndex].text = (form == true) ? Util.NSL("방어s", "") : Util.NSL("공격s", "");
			partyMgr.aSpriteFormation[iPartySlotIndex].spriteName = (form == true) ? "BG_Formation02" : "BG_Formation01";
		}
		else
		{
			bool form = _enemyPartyListMgr.aPartyMgrs[iPartyNumber].Formation[iPartySlotIndex];
			
			partyMgr.aLabelFormation[iPartySlotIndex].text = (form == true) ? Util.NSL("방어s", "") : Util.NSL("공격s", "");
			partyMgr.aSpriteFormation[iPartySlotIndex].spriteName = (form == true) ? "BG_Formation02" : "BG_Formation01";
		}
		
		
		if( partyMgr.aButtonRemove[iPartySlotIndex] != null && partyMgr.aButtonRemove[iPartySlotIndex].gameObject.activeSelf )
		{
			if(iPartyNumber == 1 && iPartySlotIndex == 1)
				partyMgr.aButtonRemove[iPartySlotIndex].GetComponentInChildren<UILabel>().text = Util.NSL("교체", "");
			else
				partyMgr.aButtonRemove[iPartySlotIndex].GetComponentInChildren<UILabel>().text = Util.NSL("제거", "");
		}
		
		if(isEnemy == false)
		{
			// Player cards send clicks to OnClicked_HeroCard on this panel; long presses go to the
			// main scene manager for both sides.
			partyMgr.aScriptHeroCard[iPartySlotIndex].Init(hero, false, this.gameObject, "OnClicked_HeroCard", false, false, false, false, true);
			partyMgr.aScriptHeroCard[iPartySlotIndex].EnableLongPress(P3GlobalDatas.scriptMainSceneMgr.gameObject, "OnHeroIconLongPress");
		}
		else
		{
			// Enemy cards send their click to OnHeroIconLongPress on this panel instead of an edit
			// handler.
			partyMgr.aScriptHeroCard[iPartySlotIndex].Init(hero, false, this.gameObject, "OnHeroIconLongPress", false, false, false, false, true);
			partyMgr.aScriptHeroCard[iPartySlotIndex].EnableLongPress(P3GlobalDatas.scriptMainSceneMgr.gameObject, "OnHeroIconLongPress");
		}
	}
	
	/// <summary>
	/// Counts occupied slots 1 to 4 (SN not 0) whose formation flag equals value; true counts front
	/// members, false rear; a null party gives 0.
	/// </summary>
	int GetFormationCount(P3PartyMgr _partyMgr, bool value)
	{
		int cnt = 0;
		if(_partyMgr != null)
		{
			for(int i=1; i<=4; i++)
			{
				if(_partyMgr.aMemberSNs[i] == 0)
					continue;
				if(_partyMgr.Formation[i] == value)
					cnt++;
			}
		}
		return cnt;
	}
	
	/// <summary>
	/// Sums HP and formation-scaled attack and defense for one player party and pushes the totals
	/// to its panel.
	/// </summary>
	void UpdatePartyStatInfo(int iSelectParty = 0)
	{
		int partyNumber = _currentPartyIndex;
		if(iSelectParty != 0)
			partyNumber = iSelectParty;
		
		if(partyNumber == 0)
			return;
		
		// 전위
		int cnt_formation_front;
		int cnt_formation_rear;
		float rear_damage_up ;
		float front_damage_dec;
		
		// The player's party data sit at index number + 5, matching UpdateHeroInfo.
		cnt_formation_front =  GetFormationCount(_partyListMgr.aPartyMgrs[partyNumber+5], true);
		cnt_formation_rear = GetFormationCount(_partyListMgr.aPartyMgrs[partyNumber+5], false);
		
		rear_damage_up =  1 + (cnt_formation_rear * formation_rear_damage_add);
		front_damage_dec = 1 + (cnt_formation_front * formation_front_damage_dec);
		
		
		int iSumHP=0, iSumATTACK=0, iSumDEFENSE=0;
		for( int i= 1; i<= 4; i++ )
		{
			if(_partyListMgr.aPartyMgrs[partyNumber+5] == null)
				continue;
				
			if( _partyListMgr.aPartyMgrs[partyNumber+5].aMembers[i] == null)
				continue;

			iSumHP += _partyListMgr.aPartyMgrs[partyNumber+5].aMembers[i].GetCurrentTotalCombatStat(eCombatStatType.HP);
			iSumATTACK += (int)((_partyListMgr.aPartyMgrs[partyNumber+5].aMembers[i].GetCurrentTotalCombatStat(eCombatStatType.Attack))*rear_damage_up);
			iSumDEFENSE += (int)((_partyListMgr.aPartyMgrs[partyNumber+5].aMembers[i].GetCurrentTotalCombatStat(eCombatStatType.Defense))*front_damage_dec);
		}

		aScriptCastleParty[partyNumber].UpdatePartyStatInfo(iSumHP, iSumATTACK, iSumDEFENSE);
		aScriptCastleParty[partyNumber].SetPartyIndex(partyNumber);
	}
	
	
	/// <summary>
	/// 상대파티 설정
	/// </summary>
	public void SetEnemyParty()
	{
		// The enemy list manager is made lazily and kept, so each search overwrites party 1 in the
		// same object.
		if(_enemyPartyListMgr == null)
		{
			_enemyPartyListMgr = new P3CastlePartyListMgr();
		}
		

		// The enemy party must be built before UpdateEnemyPartyInfo reads it.
		CreateDevilCastleEnemyList();
		
		if(CastleStatus.activeSelf == false)
			CastleStatus.SetActive(true);
			
		UpdateEnemyPartyInfo();
	}
	 
	public void OnClicked_ShopCPP()
	{
		P3GlobalDatas.currShopProductType = eShopProductType.CPP;
		if (P3GlobalDatas.scriptMainSceneMgr != null)
			P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_SubMenuButton_Shop", SendMessageOptions.DontRequireReceiver);
	}
	
	
	/// <summary>
	/// Copies up to four enemy summaries into slots 1 to 4 of enemy party 1; with two summaries,
	/// slots 1 and 2 get heroes and slots 3 and 4 are cleared, and any summaries after the fourth
	/// are ignored.
	/// </summary>
	public void CreateDevilCastleEnemyList()
	{
		int i;
		//1 ~ 4 안에 파티 생성
		
		int simpleSize = P3GameMgr.Instance.devilCastleMgr.EnemySimple.Count + 1;

		for(i = 1; i<=4 ; i++)
		{
			// Placeholder slots get SN 0 so GetFormationCount skips them, while the null member
			// hides the card.
			if(i >= simpleSize)
			{
				// 파티 빈 객체 추가 
				_enemyPartyListMgr.aPartyMgrs[1].iSeq = 1;
				_enemyPartyListMgr.aPartyMgrs[1].iPartyIndex = 1;
				_enemyPartyListMgr.aPartyMgrs[1].aMemberSNs[i] = 0;
				_enemyPartyListMgr.aPartyMgrs[1].aMembers[i] = null;
			}
			else
			{
				// A null summary is skipped, which leaves that slot with whatever it held before.
				PvPMatchingSimple simple = P3GameMgr.Instance.devilCastleMgr.EnemySimple[i-1];
				if(simple == null)
					continue;
				
				// Hero Character
				P3Character hero = new P3Character();		// 가상 캐릭터 생성
				hero.SetNewInfo(simple.job_index, false, false);
				hero.iSN = simple.sn;
				hero.iLevel = simple.job_level;
				hero.aSkill[1].NProc_SetSkill(hero, 1, simple.skill1);
				hero.aSkill[2].NProc_SetSkill(hero, 2, simple.skill2);
				hero.iEnchantLevel = simple.enchant_level;
				
				if( hero != null )
				{
					hero.arrTotalCombatStats[(int)eCombatStatType.Attack] = simple.att;
					hero.arrTotalCombatStats[(int)eCombatStatType.Defense] = simple.def;
					hero.arrTotalCombatStats[(int)eCombatStatType.AttackSpeed] = simple.attack_speed;
					hero.arrTotalCombatStats[(int)eCombatStatType.Critical] = simple.critical;
					hero.arrTotalCombatStats[(int)eCombatStatType.Evade] = simple.evade;
					hero.arrTotalCombatStats[(int)eCombatStatType.HP] = simple.hp;
					hero.UpdateState_ForBattle();

					_enemyPartyListMgr.aPartyMgrs[1].iSeq = 1;
					_enemyPartyListMgr.aPartyMgrs[1].iPartyIndex = 1;
					_enemyPartyListMgr.aPartyMgrs[1].aMemberSNs[i] = hero.iSN;
					_enemyPartyListMgr.aPartyMgrs[1].aMembers[i] = hero;
					_enemyPartyListMgr.aPartyMgrs[1].Formation[i] = (simple.formation == ePartyFormation.FRONT) ? true : false;
				}
				else
				{
					// 파티 빈 객체 추가 
					_enemyPartyListMgr.aPartyMgrs[1].iSeq = 1;
					_enemyPartyListMgr.aPartyMgrs[1].iPartyIndex = 1;
					_enemyPartyListMgr.aPartyMgrs[1].aMemberSNs[i] = i;
					_enemyPartyListMgr.aPartyMgrs[1].aMembers[i] = null;
				}
			}
		}
		
	}
	
	
	/// <summary>
	/// Takes one pooled panel per guard line from GetNextPartyListObj and stores its CastlePartyMgr
	/// at the matching party index.
	/// </summary>
	public void UpdateCastleParty()
	{
		int iPartyCount = P3GameMgr.Instance.devilCastleMgr.GetMaxGuardLine();

		GameObject goPartyObj;
		for( int i = 1; i <= iPartyCount; i++ )
		{
			goPartyObj = GetNextPartyListObj();
			goPartyObj.name = string.Format("CastlePartyObj{0:D03}", _iPartyObjCount);
			aScriptCastleParty[i] = goPartyObj.GetComponent<CastlePartyMgr>();
		}			
	}

	/// <summary>
	/// Advances the counter and grows the pool when needed: the first call adds the null
	/// placeholder plus the template, later calls clone the template under the same parent, and the
	/// returned object is always active.
	/// </summary>
	GameObject GetNextPartyListObj()
	{
		_iPartyObjCount++;
		if( _listPartyObj.Count <= _iPartyObjCount )
		{
			if( _iPartyObjCount == 1 )
			{
				_listPartyObj.Add(null);
				_listPartyObj.Add(goPartyObj001);
			}
			else
				_listPartyObj.Add(Util.AddPrefabsObject(goPartyObj001, goPartyObj001.transform.parent));
		}
		
		if(_listPartyObj[_iPartyObjCount].activeSelf == false)
			_listPartyObj[_iPartyObjCount].SetActive(true);
		return _listPartyObj[_iPartyObjCount];
	}

	
	
	/// <summary>
	/// SendMessage with DontRequireReceiver ignores a missing handler on the main scene manager.
	/// </summary>
	public void OnClicked_Back()
	{
		P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_PrevPanel",SendMessageOptions.DontRequireReceiver);
	}

	public void OnClicked_ClosePanel()
	{	
		P3GlobalDatas.PanelCloseAfterAction();
	}

	/// <summary>
	/// Ticks the search cooldown once a second for as long as the application plays.
	/// </summary>
	IEnumerator CoUpdateTime()
	{
		while(Application.isPlaying)
		{
			UpdateTime();
			yield return new WaitForSeconds(1.0f);
		}
	}

	public void UpdateTime()
	{
		// Uses the Seconds component of the span, which with the 10-second cooldown set by
		// OnClicked_Search is the remaining whole seconds; at 0 or below the search button
		// returns.
		TimeSpan span = search_time - DateTime.Now;
		if(span.Seconds <= 0)
		{
			if(goSearchButton.activeSelf == false)
				goSearchButton.SetActive(true);
				
			if(goSearchDelay.activeSelf == true)
				goSearchDelay.SetActive(false);
		}
		else
		{
			labelSearchSecond.text = span.Seconds.ToString();

			if(goSearchButton.activeSelf == true)
				goSearchButton.SetActive(false);
				
			if(goSearchDelay.activeSelf == false)
				goSearchDelay.SetActive(true);
		}
	}
	
	/// <summary>
	/// The 100-gold check only gates the cooldown and the -100 gain effect; the protection label is
	/// hidden and the search request is sent in either case.
	/// </summary>
	public void OnClicked_Search()
	{
		if(P3GameMgr.Instance.iGold >= 100)
		{
			StopCoroutine("CoUpdateTime");

			// Starts a 10-second cooldown measured on the local clock, which UpdateTime compares
			// against DateTime.Now.
			search_time = DateTime.Now.AddMilliseconds(10000);
			
			StartCoroutine("CoUpdateTime");
			
			P3ShowForGainMgr.Instance.ShowForGain(P3ShowForGainMgr.eIconType.iconGold, -100, goSearchDelay.transform);
		}
		
		if(LabelProtect.gameObject.activeSelf) LabelProtect.gameObject.SetActive(false);
		
		scriptCastleReadyMgr.ReqDevilCastleVsSearch();
		
	}
	
	/// <summary>
	/// An attack is requested only when an enemy is displayed; the -1 CPP effect appears only with
	/// at least 1 CPP, but the request is sent either way.
	/// </summary>
	public void OnClicked_Matching()
	{
		if(labelNoEnemy.enabled != true)
		{
			if(P3GameMgr.Instance.iCPP >= 1)
			{
				P3ShowForGainMgr.Instance.ShowForGain(P3ShowForGainMgr.eIconType.iconCPP, -1, this.goAttack.transform);
			}
			scriptCastleReadyMgr.ReqDevilCastleMatching();
		}
		else
		{
			SystemMsgMgr.Instance.ShowSimpleMessage(Util.NSL("상대를 검색한 다음 공격 할 수 있습니다.", ""));
		}
		
	}
	
	/// <summary>
	/// Shows logs[i - 1] in row i for as many logs as exist, up to the 15 rows, hides the rest and
	/// shows the no-log message when the list is empty.
	/// </summary>
	void UpdateDevilCastleLogListContents()
	{
		for(int i=1; i<_listGridDevilCastleLogs.Count; i++)
		{
			if(P3GameMgr.Instance.devilCastleMgr.logs.Count >= i)
			{	
				if(!_listGridDevilCastleLogs[i].gameObject.activeSelf)
					_listGridDevilCastleLogs[i].gameObject.SetActive(true);
					
				DevilCastleVSLogSimple log = P3GameMgr.Instance.devilCastleMgr.logs[i-1];
				_listGridDevilCastleLogs[i].Init(log);
			}
			else
			{
				if(_listGridDevilCastleLogs[i].gameObject.activeSelf)
					_listGridDevilCastleLogs[i].gameObject.SetActive(false);
			}
		}
		grid.Reposition();
		// Setting 1 and then 0 makes the final assignment a change from a different value even
		// when the bar already sat at 0.
		scrollView.verticalScrollBar.value = 1.0f;
		scrollView.verticalScrollBar.value = 0.0f;
		
		if(P3GameMgr.Instance.devilCastleMgr.logs.Count >= 1)
			labelNoLogMessage.gameObject.SetActive(false);
		else
			labelNoLogMessage.gameObject.SetActive(true);
	}
}
