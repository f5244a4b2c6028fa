/*
 * Holds the client-side state of the giant boss season: server responses fill in the three body HP
 * pools, level, season times and table index through the NProc_ methods. Table records are looked
 * up lazily from P3TableMgr and cached until ResetTableData clears them. A phase value drives the
 * fight, alternating between a minion stage and a boss stage. HP-percent thresholds loaded from
 * the constant table pick which numbered stage comes after each boss stage. Season-time checks
 * compare the server clock against the stored start, expire and next-season times.
 */
using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using Newtonsoft.Json;

[Serializable]
public class P3GaintBossMgr
{
	// 이 값들은 캐릭터 공격 했을때 서버에서 값을 받아서 갱신해줌
	public ObscuredInt hp1;
	public ObscuredInt max_hp1;
	public ObscuredInt hp2;
	public ObscuredInt max_hp2;
	public ObscuredInt hp3;
	public ObscuredInt max_hp3;
	public ObscuredInt try_count;
	public ObscuredInt level;

	/// <summary>
	/// Battle copies of the three HP pools, written through the hp*_battle setters, which clamp
	/// them at zero, and seeded from the server only in NProc_SetGiantBossEvent.
	/// </summary>
	private ObscuredInt hp1_forbattle;
	private ObscuredInt hp2_forbattle;
	private ObscuredInt hp3_forbattle;

	public dralelor.eEventDungeonGiantBossInBPSeq EventBtSeq;
	public ObscuredBool IsGiantRetreat = false;
	public DateTime dtStartTime = System.DateTime.Now;  // 거대몬스터 시즌 시작시간
	public DateTime dtExpireTime = System.DateTime.Now; // 거대몬스터 시즌 끝나는 시간
	public DateTime dtNextSeasonTime = System.DateTime.Now; // 거대몬스터 다음 시즌 시간
	public DateTime dtNextTryTime = System.DateTime.Now;	// 다음 공격 가능 시간


	private P3TIDungeonSuperBoss _tiDungeonGiantBoss;
	private P3TIMonster _tiBossMonster;
	private P3TIDungeonSuperBoss _tiPrevDungeonGiantBoss;
	private P3TIMonster _tiPrevBossMonster;

	/// <summary>
	/// Key of the current DungeonSuperBoss record; the lazy getter does no lookup when it is zero
	/// or negative.
	/// </summary>
	private ObscuredInt _TableIndex = 29;
	[JsonIgnore]
	public P3TIDungeonSuperBoss tiDungeonGaintBoss
	{
		get { 
			// The record is cached after its first successful lookup, so a changed _TableIndex
			// takes effect only after ResetTableData or UpdateNextDungeonData clears or replaces
			// it.
			if (_tiDungeonGiantBoss == null && (int)_TableIndex > 0)
			{
				_tiDungeonGiantBoss = (P3TIDungeonSuperBoss)P3TableMgr.Instance.GetData(eTableType.DungeonSuperBoss, _TableIndex);
			}
			return _tiDungeonGiantBoss;
		}
	}

	public P3TIMonster tiBossMonster
	{
		get
		{
			// The monster record depends on the dungeon record's mob6_index, so it stays null
			// while that record is missing or mob6_index is not positive.
			if (_tiBossMonster == null && tiDungeonGaintBoss != null && tiDungeonGaintBoss.mob6_index > 0)
			{
				_tiBossMonster = (P3TIMonster)P3TableMgr.Instance.GetData(eTableType.Monster, tiDungeonGaintBoss.mob6_index);
			}
			return _tiBossMonster;
		}
	}

	// 이전 시즌 테이블 인덱스 (라떤 테이블을 클리어하고 돌아왔는지)
	private ObscuredInt _iPrevTableIndex = 0;

	// 이전 시즌 완료 대몬 레벨
	private ObscuredInt _iPrevGiantBossLevel = 0;

	public ObscuredInt _curSelectBP = 0;
	public ObscuredFloat _curSelectRate = 1f;

	[JsonIgnore]
	public P3TIDungeonSuperBoss tiPrevDungeonGaintBoss
	{
		get
		{
			if (_tiPrevDungeonGiantBoss == null && (int)_iPrevTableIndex > 0)
			{
				_tiPrevDungeonGiantBoss = (P3TIDungeonSuperBoss)P3TableMgr.Instance.GetData(eTableType.DungeonSuperBoss, _iPrevTableIndex);
			}
			return _tiPrevDungeonGiantBoss;
		}
	}

	public P3TIMonster tiPrevBossMonster
	{
		get
		{
			if (_tiPrevBossMonster == null && tiPrevDungeonGaintBoss != null && tiPrevDungeonGaintBoss.mob6_index > 0)
			{
				_tiPrevBossMonster = (P3TIMonster)P3TableMgr.Instance.GetData(eTableType.Monster, tiPrevDungeonGaintBoss.mob6_index);
			}
			return _tiPrevBossMonster;
		}
	}

	/// <summary>
	/// Clears all four cached records so the next property read reloads them from the current and
	/// previous table indexes.
	/// </summary>
	void ResetTableData()
	{
		_tiDungeonGiantBoss = null;
		_tiBossMonster = null;
		_tiPrevDungeonGiantBoss = null;
		_tiPrevBossMonster = null;
	}

	// 이전 시즌 거대괴물 레벨
	// 03-31 17:52 P3GaintBossMgr 클래스 안에 넣지 않고 ObscuredInt _iPrevGiantBossLevel를 참조할경우 오류 발생.
	public int GetPrevGiantBossLevel()
	{
		return _iPrevGiantBossLevel;
	}

	// 시즌 종료시 호출
	public void ProcSeasonClose()
	{
		// 이전 시즌 정보 설정
		_iPrevTableIndex = _TableIndex;		
		// Stores one less than the current level, so level 5 becomes 4, and level 1 or below
		// becomes 0.
		if (level > 1) {
			_iPrevGiantBossLevel = level - 1;
		} else {
			_iPrevGiantBossLevel = 0;
		}

		// The previous-season properties may still hold records from an older index, so the caches
		// are dropped to make them reload from the new _iPrevTableIndex.
		ResetTableData();
	}

	public int hp1_battle
	{
		set 
		{ 
			if(value < 0)
				hp1_forbattle = 0;
			else{
				hp1_forbattle = value;
			}
		}
		get{ return hp1_forbattle; }
	}

	public int hp2_battle
	{
		set
		{ 
			if(value < 0)
				hp2_forbattle = 0;
			else
				hp2_forbattle = value;
		}
		get{ return hp2_forbattle; }
	}

	public int hp3_battle
	{
		set 
		{ 
			if(value < 0)
				hp3_forbattle = 0;
			else
				hp3_forbattle = value;
		}
		get{ return hp3_forbattle; }
	}

	public void SetTableIndex(int index)
	{
		_TableIndex = index;
	}
	
	public int GiantTableIndex
	{
		get { return _TableIndex; }
	}
	
	private eGiantPhase eGiantPhase = eGiantPhase.Phase1_1;
	public ObscuredFloat CurrentGiantBossHP = 0;
	public ObscuredFloat TotalGiantBossHP = 0;
	
	public void UpdateNextPhase()
	{
		// Steps to the next enum value with no bounds check, so callers decide when the last phase
		// is reached.
		eGiantPhase = (eGiantPhase)eGiantPhase+1;
	}
	
	public void SetPhaseForServer(int fhase)
	{
		eGiantPhase = (eGiantPhase)fhase;
	}

	public void ResetPhase()
	{
		eGiantPhase = eGiantPhase.Phase1_1;
	}
	
	public bool IsFirstPhase()
	{
	 	if (eGiantPhase == eGiantPhase.Phase1_1)
		{
			return true;
		}
		return false;
	}
	
	public bool IsFirstMeetGiantBoss()
	{
		if (eGiantPhase == eGiantPhase.Phase1_2)
		{
			return true;
		}
		return false;
	}
	
	public bool IsGiantElementDark()
	{
		// Reads tiBossMonster without a null check, so the table data must already be loadable.
		if(tiBossMonster.element_type == (int)eELEMENT.DARK)
		{
			return true;
		}
		return false;
	}
	
	private eGiantPhase getNextGiantPhase()
	{
		eGiantPhase eNextPahse = eGiantPhase.None;
		
		// An odd phase value moves on by one. An even one is the point where minions have finished
		// and the target boss appears, so the next stage is chosen from remaining HP.
		if((int)eGiantPhase % 2 == 1)
		{
			eNextPahse = (eGiantPhase)(eGiantPhase+1);
		}
		else
		{
			// 잡졸 몹이 끝나고 타겟몹 등장단계
			int fHPrate = (int)(((float)CurrentGiantBossHP/(float)TotalGiantBossHP) * 100);
			
			// Thresholds are tested from lowest to highest so the deepest stage the HP allows
			// wins; above the phase-1 threshold the fight restarts at Phase1_1.
			if(fHPrate <= giantboss_retreat_hp_pahse4)
			{
				// 5페이즈
				eNextPahse = eGiantPhase.Phase5_1;
				return eNextPahse;
			}
			
			if(fHPrate <= giantboss_retreat_hp_pahse3)
			{
				// 4페이즈
				eNextPahse = eGiantPhase.Phase4_1;
				return eNextPahse;
			}
			
			if(fHPrate <= giantboss_retreat_hp_pahse2)
			{
				// 3페이즈
				eNextPahse = eGiantPhase.Phase3_1;
				return eNextPahse;
			}
			
			if(fHPrate <= giantboss_retreat_hp_pahse1)
			{
				// 2페이즈
				eNextPahse = eGiantPhase.Phase2_1;
				return eNextPahse;
			}
			else
				eNextPahse = eGiantPhase.Phase1_1;
			
		}
		return eNextPahse;
	}
	
	public void UpdateNextDungeonData()
	{
		eGiantPhase = getNextGiantPhase();
		// Re-reads the dungeon record directly instead of waiting for the lazy getter.
		_tiDungeonGiantBoss = (P3TIDungeonSuperBoss)P3TableMgr.Instance.GetData(eTableType.DungeonSuperBoss, _TableIndex);
	}
	
	public int GetBossAttackSpeed(int BossLiveCount)
	{
		// Three bosses alive returns 400 and two return 200; one, zero or any other count falls
		// through to 133.
		if(BossLiveCount == 3)
			return 400;
		if(BossLiveCount == 2)
			return 200;
		if(BossLiveCount == 1)
			return 133;
		return 133;
	}
	
	public string BossName()
	{
		return tiBossMonster.name;
	}
	
	public string GetBackGroundName()
	{
		// Dark and any element not listed use Giant_05; only fire and wind get their own
		// backgrounds.
		if(tiBossMonster.element_type == (int)eELEMENT.DARK)
		{
			return "Giant_05";
		}
		if(tiBossMonster.element_type == (int)eELEMENT.FIRE)
		{
			return "Giant_06";
		}
		if(tiBossMonster.element_type == (int)eELEMENT.WIND)
		{
			return "Giant_04";
		}
		return "Giant_05";
	}
	
	public string BossLevel()
	{
		return tiDungeonGaintBoss.mob6_level.ToString();
	}
	
	public int BossGrade()
	{
		return tiDungeonGaintBoss.mob6_grade;
	}
	
	public string PhaseString()
	{
		// Unlisted values such as None fall to the default and return "Phase1-1".
		switch(eGiantPhase)
		{
		case eGiantPhase.Phase1_1:{return "Phase1-1";}break;
		case eGiantPhase.Phase1_2:{return "Phase1-2";}break;
		case eGiantPhase.Phase2_1:{return "Phase2-1";}break;
		case eGiantPhase.Phase2_2:{return "Phase2-2";}break;
		case eGiantPhase.Phase3_1:{return "Phase3-1";}break;
		case eGiantPhase.Phase3_2:{return "Phase3-2";}break;
		case eGiantPhase.Phase4_1:{return "Phase4-1";}break;
		case eGiantPhase.Phase4_2:{return "Phase4-2";}break;
		case eGiantPhase.Phase5_1:{return "Phase5-1";}break;
		case eGiantPhase.Phase5_2:{return "Phase5-2";}break;
		case eGiantPhase.PhaseEnd:{return "End";}break;
		default:
			break;
		}
		return "Phase1-1";
	}

	public int iPhase
	{
		get{
			return (int)eGiantPhase;	
		}
	}

	public int iPhaseIndex
	{
		get{
			// Collapses each _1/_2 pair into its stage number 1 to 5; PhaseEnd and any other value
			// report 1.
			switch(eGiantPhase)
			{
				case eGiantPhase.Phase1_1:
				case eGiantPhase.Phase1_2:
						return 1;
				case eGiantPhase.Phase2_1:
				case eGiantPhase.Phase2_2:
						return 2;
				case eGiantPhase.Phase3_1:
				case eGiantPhase.Phase3_2:
						return 3;
				case eGiantPhase.Phase4_1:
				case eGiantPhase.Phase4_2:
						return 4;
				case eGiantPhase.Phase5_1:
				case eGiantPhase.Phase5_2:
						return 5;
				default:
						break;
			}
			return 1;
		}
	}

	public bool IsGiantBoss()
	{
		return !IsGiantBossChild();
	}
	
	/// <summary>
	/// The _1 phases are the minion stages, so every other value, PhaseEnd and None included,
	/// counts as the giant boss in IsGiantBoss.
	/// </summary>
	public bool IsGiantBossChild()
	{
		switch(eGiantPhase)
		{
			case eGiantPhase.Phase1_1:
			case eGiantPhase.Phase2_1:
			case eGiantPhase.Phase3_1:
			case eGiantPhase.Phase4_1:
			case eGiantPhase.Phase5_1:
			{
					return true;
			}
			default: return false;
		}
	}

	/// <summary>
	/// Default percentages, overwritten from constant records 164 to 168 whenever either NProc_
	/// handler that loads boss data runs.
	/// </summary>
	private ObscuredFloat giantboss_retreat_hp_pahse1		= 80.0f;
	private ObscuredFloat giantboss_retreat_hp_pahse2		= 60.0f;
	private ObscuredFloat giantboss_retreat_hp_pahse3		= 40.0f;
	private ObscuredFloat giantboss_retreat_hp_pahse4		= 20.0f;
	private ObscuredFloat giantboss_retreat_hp_pahse5		= 0.0f;
	
	public float Giantboss_Retreat_Rate{
		get{
			// Returns the threshold that belongs to the current stage, falling back to the phase-1
			// value for values outside the pairs.
			switch(eGiantPhase)
			{
				case eGiantPhase.Phase1_1:
				case eGiantPhase.Phase1_2:
					return giantboss_retreat_hp_pahse1;
				case eGiantPhase.Phase2_1:
				case eGiantPhase.Phase2_2:
					return giantboss_retreat_hp_pahse2;
				case eGiantPhase.Phase3_1:
				case eGiantPhase.Phase3_2:
					return giantboss_retreat_hp_pahse3;
				case eGiantPhase.Phase4_1:
				case eGiantPhase.Phase4_2:
					return giantboss_retreat_hp_pahse4;
				case eGiantPhase.Phase5_1:
				case eGiantPhase.Phase5_2:
					return giantboss_retreat_hp_pahse5;
			}return giantboss_retreat_hp_pahse1;
		}
	}
	
	
	public void NProc_SetGiantBossEvent(dralelor.EventUser res)
	{
		// Copies the event payload field by field and also seeds the battle HP copies. Start time,
		// next-season time and the received flag are not touched here.
		_TableIndex = res.giant_boss_index;
		level = res.giant_boss_level;
		hp1 = res.giant_boss_hp1;
		max_hp1 = res.giant_boss_max_hp1;
		hp2 = res.giant_boss_hp2;
		max_hp2 = res.giant_boss_max_hp2;
		hp3 = res.giant_boss_hp3;
		max_hp3 = res.giant_boss_max_hp3;
		hp1_forbattle = res.giant_boss_hp1;
		hp2_forbattle = res.giant_boss_hp2;
		hp3_forbattle = res.giant_boss_hp3;
		try_count = res.battle_count;
 
		// The server value is read as DateTime ticks.
		dtExpireTime = new System.DateTime(res.giant_boss_expire_time);
		ResetTableData ();
		P3TIConstant ticonst = null;
		ticonst = (P3TIConstant)P3TableMgr.Instance.GetData(eTableType.Constant, 164);
		giantboss_retreat_hp_pahse1  = ticonst.value;
		ticonst = (P3TIConstant)P3TableMgr.Instance.GetData(eTableType.Constant, 165);
		giantboss_retreat_hp_pahse2  = ticonst.value;
		ticonst = (P3TIConstant)P3TableMgr.Instance.GetData(eTableType.Constant, 166);
		giantboss_retreat_hp_pahse3 = ticonst.value;
		ticonst = (P3TIConstant)P3TableMgr.Instance.GetData(eTableType.Constant, 167);
		giantboss_retreat_hp_pahse4 = ticonst.value;
		ticonst = (P3TIConstant)P3TableMgr.Instance.GetData(eTableType.Constant, 168);
		giantboss_retreat_hp_pahse5 = ticonst.value;
		
		// Totals are kept as floats so getNextGiantPhase can compute the remaining-HP percentage
		// from them.
		CurrentGiantBossHP = hp1 + hp2 + hp3;
		TotalGiantBossHP = max_hp1 + max_hp2 + max_hp3;		
	}

	public void NProc_SetEventDungeonGiantBossInfo(dralelor.EventDungeonGiantBossInfo res)
	{
	}
	
	public void NProc_SetEventGiantBossInfo(dralelor.EventGiantBossInfo res)
	{	
	}
	
	public void NProc_SetGiantBossInfo(dralelor.ResGiantBossInfo res)
	{
		// Marks that boss info has arrived; IsRecvGiantBossInfo reports this flag.
		_isRecvInfos = true;
		_TableIndex = res.info.table_index;
		level = res.info.level;
		hp1 = res.info.hp1;
		max_hp1 = res.info.max_hp1;
		hp2 = res.info.hp2;
		max_hp2 = res.info.max_hp2;
		hp3 = res.info.hp3;
		max_hp3 = res.info.max_hp3;
		try_count = res.info.try_count;
		dtStartTime = new System.DateTime(res.info.start_time);
		dtExpireTime = new System.DateTime(res.info.expire_time);
		// Adds a random number of seconds from Util.GetRandom(1, 3) to the next-season time, so
		// clients do not all cross it at the same instant.
		dtNextSeasonTime = new System.DateTime(res.info.next_start_time).AddSeconds(Util.GetRandom(1, 3));// 약간의 랜덤
		dtNextTryTime = new System.DateTime(res.info.next_try_time);

		// The previous-season index and level come straight from the server, replacing what
		// ProcSeasonClose derived locally.
		_iPrevTableIndex = res.last_season_giant_boss_index;
		_iPrevGiantBossLevel = res.last_season_giant_boss_level;
		ResetTableData ();
		P3TIConstant ticonst = null;

		ticonst = (P3TIConstant)P3TableMgr.Instance.GetData(eTableType.Constant, 164);
		giantboss_retreat_hp_pahse1  = ticonst.value;
		ticonst = (P3TIConstant)P3TableMgr.Instance.GetData(eTableType.Constant, 165);
		giantboss_retreat_hp_pahse2  = ticonst.value;
		ticonst = (P3TIConstant)P3TableMgr.Instance.GetData(eTableType.Constant, 166);
		giantboss_retreat_hp_pahse3 = ticonst.value;
		ticonst = (P3TIConstant)P3TableMgr.Instance.GetData(eTableType.Constant, 167);
		giantboss_retreat_hp_pahse4 = ticonst.value;
		ticonst = (P3TIConstant)P3TableMgr.Instance.GetData(eTableType.Constant, 168);
		giantboss_retreat_hp_pahse5 = ticonst.value;

		CurrentGiantBossHP = hp1 + hp2 + hp3;
		// Unlike the event handler, this one does not seed the hp*_battle copies.
		TotalGiantBossHP = res.info.max_hp1 + res.info.max_hp2 + res.info.max_hp3;	
	}

	ObscuredBool _isRecvInfos = false;
	// 거대몬스터 정보 받은 상태인지 체크
	public bool IsRecvGiantBossInfo()
	{
		return _isRecvInfos;
	}

	// 시즌이 열려있는지 체크
	public bool IsSeasonOpen()
	{
		// 현재 날짜가 시즌 기간 내에 있는지 체크
		return (Util.GetDateTimeNowByServer() >= dtStartTime && Util.GetDateTimeNowByServer() <= dtExpireTime && dtStartTime < dtNextSeasonTime);
	}

	// 시즌 종료(기간이 끝나지 않았지만 Boss가 잡힘 or 시즌 기간이 끝난 상태)되서 다음번 시즌이 시작을 대기하는지 여부
	public bool IsWaitNextSeason()
	{
		// True in the gap after a season closes, because of the time limit or a defeat, and before
		// dtNextSeasonTime arrives.
		if(false == IsSeasonOpen() && Util.GetDateTimeNowByServer() < dtNextSeasonTime)
		{
			return true;
		}
		return false;
	}

	// 시즌 재확인이 필요한지 체크
	public bool IsNewSeasonStart()
	{ 
		// Once the next-season time passes, callers should request fresh info.
		return Util.GetDateTimeNowByServer() >= dtNextSeasonTime;
	}	

	// 거대괴물 클리어
	public bool IsGiantBossComplete()
	{
		// Requires both the maximum level and all three pools at zero; zero HP below the maximum
		// level returns false.
		if ((int)level >= P3Constant.GIANTBOSS_MAX_LEVEL) 
		{
			if((int)hp1 == 0 && (int)hp2 == 0 && (int)hp3 == 0)
			{
				return true;
			}
		}
		else 
		{
			return false;
		}
		return false;
	}

	// 이벤트 거대괴물 클리어
	public bool IsEventGiantBossComplete()
	{
		// Unlike IsGiantBossComplete, ignores level and needs only all three pools at zero.
		if((int)hp1 == 0 && (int)hp2 == 0 && (int)hp3 == 0)
		{
			return true;
		}
		return false;
	}
}
