/*
 * Holds the state of a battle as a single MonoBehaviour that code elsewhere reaches through the
 * lazy Instance accessor. That state includes five-slot rosters and live lists for each side,
 * queues for pending actions, combat tuning fields kept in anti-cheat obscured types, scene and UI
 * references, and skill-combo timestamps. Turn counting runs through the NormalAttCount setter:
 * each assignment is compared with the number of living heroes and enemies, and a full round
 * advances Boost_turn. Once the turn count passes limit_turn, DamageBoosting grows linearly and a
 * particle effect plus a background colour change play. ResetDamageBoosting puts the turn and
 * boost counters back to their starting values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using ExitGames.Client.Photon;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using RewardItem;

public partial class NewBattleManager : MonoBehaviour
{
	#region Profiler


	/// <summary>
	/// Static, so its entries are shared by every NewBattleManager and outlive any single battle
	/// object for the life of the loaded domain.
	/// </summary>
	protected static Dictionary<string, int> profiler_times = new Dictionary<string, int>();

	private const float state_per_delay = 0.1f;


	/// <summary>
	/// Backing field for Instance. Unity's overloaded null check also treats a destroyed component
	/// as null, which makes Instance look the manager up again.
	/// </summary>
	private static NewBattleManager instance = null;
	/// <summary>
	/// Resolves in three steps: the cached field, then a scene search with FindObjectOfType (which
	/// skips inactive objects), then a new GameObject named "_NewBattleManager" carrying a fresh
	/// component. A caller that reads it before the scene's manager is active therefore gets a
	/// second, empty manager.
	/// </summary>
	public static NewBattleManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = UnityEngine.Object.FindObjectOfType(typeof(NewBattleManager)) as NewBattleManager;
				if (instance == null)
				{
					GameObject go = new GameObject("_NewBattleManager");
					instance = go.AddComponent<NewBattleManager>();
				}
			}
			return instance;
		}
	}

	public static BattleTestLogMgr battle_test_log_mgr = null;

	private BattleSceneDefine m_BattleDefine;

	/// <summary>
	/// The lists can grow without limit, while the parallel arrays below always have exactly five
	/// slots.
	/// </summary>
	private List<NewBattleBase> m_CharsList = new List<NewBattleBase>();
	public List<NewBattleBase> m_EnemyList = new List<NewBattleBase>();

	/// <summary>
	/// Fixed five-element slot arrays. CharPos, EnemyPos and AssistPos below also hold five
	/// entries, one per slot.
	/// </summary>
	private NewBattleBase[] m_arryChars = new NewBattleBase[5];
	private NewBattleBase[] m_arryEnemys = new NewBattleBase[5];
	private NewBattleBase[] m_arryAssistes = new NewBattleBase[5];
	/// <summary>
	/// Hands out the array itself rather than a copy, so callers can overwrite hero slots directly.
	/// </summary>
	public NewBattleBase[] arrayBattleBaseChars { get { return m_arryChars; } }

	/// <summary>
	/// Living units per side. GetTotalLiveCount sums only the hero and enemy lists, so assists
	/// never count toward a boost turn.
	/// </summary>
	public List<NewBattleBase> m_CharsLiveList = new List<NewBattleBase>();
	public List<NewBattleBase> m_EnemyLiveList = new List<NewBattleBase>();
	public List<NewBattleBase> m_AssistLiveList = new List<NewBattleBase>();

	private List<NewBattleBase> searchList = new List<NewBattleBase>();

	/// <summary>
	/// FIFO queues, so units are dequeued in the order they were enqueued.
	/// </summary>
	private Queue<NewBattleBase> AttackQueue = new Queue<NewBattleBase>();
	private Queue<NewBattleBase> SkillQueue = new Queue<NewBattleBase>();
	private Queue<NewBattleBase> SkillReservedQueue = new Queue<NewBattleBase>();
	private Queue<NewBattleBase> PartyPositionQueue = new Queue<NewBattleBase>();

	public List<NewBattleBase> m_CharsAttSpdBuffList = new List<NewBattleBase>();
	public List<NewBattleBase> m_EnemyAttspdBuffList = new List<NewBattleBase>();

	private NewBattleBase SkillAttacker;
	private NewBattleBase Attacker;

	public bool IsSuperBossTest
	{
		// Always false while P3GlobalDatas.bUseServer is set. Otherwise it returns bSuperBossTest,
		// which starts as true.
		get { return P3GlobalDatas.bUseServer ? false : bSuperBossTest; }
	}

	#endregion

	/// <summary>
	/// Kept as ObscuredInt like the other gameplay numbers, so its in-memory form differs from the
	/// plain integer. It starts at 0.
	/// </summary>
	CodeStage.AntiCheat.ObscuredTypes.ObscuredInt NewGameState = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)0;


	public GameObject CharacterRoot;
	public GameObject EnemyRoot;
	public GameObject AssistRoot;


	public GameObject GlobalEffectRoot_Hero;
	public GameObject GlobalEffectRoot_Enemy;
	public GameObject GlobalEffectRoot_Center;

	public GameObject prefSpeechBalloon;

	//BackGrounds
	public BattleBackGrounds BattleBackGroundsData;

	Vector3[] CharPos = new Vector3[5];
	Vector3[] EnemyPos = new Vector3[5];
	Vector3[] EnemyPosForGiant = new Vector3[5];
	Vector3[] EnemyPosForFireGiant = new Vector3[5];
	Vector3[] AssistPos = new Vector3[5];
	Vector3[] AssistUIPos = new Vector3[5];

	int[] arrayOrderValues = new int[] { 0, 1, 2, 4, 8 };

	/// <summary>
	/// All sixteen elements start as null references until they are assigned.
	/// </summary>
	BattleTargetRateTable[] arrTargetRateTables = new BattleTargetRateTable[16];

	SystemMsgMgr SMMgr;

	public UIAssistMgr						ui_assist;
	public int								assist_damage;
	/// <summary>
	/// Starts at 1, unlike the other obscured counters, which start at 0.
	/// </summary>
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt	assist_count = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)1;
	public bool								on_help;
	bool									on_help_end;
	/// <summary>
	/// -1 is the initial value, outside the 0-4 range of the five-slot arrays.
	/// </summary>
	public int								friend_slot = -1;

	/// <summary>
	/// Write-only, so outside code can set on_help_end but cannot read it through this class's
	/// public surface.
	/// </summary>
	public bool OnHelpEnd
	{
		set { on_help_end = value; }
	}

	public int								ElementCount;
	public int								ClickElement;
	public int								PvPMapElementType;

	public float							map_instance_buff;
	public float							map_foot_debuff;

	bool									is_element_init;

	public bool[]							HavePartyElemets;

	bool									is_use_profiler = true;

	public bool								action_speech;

	// test용 변수
	bool									bSuperBossTest = true;
	bool									bBattleTestLog;

	public bool bIsSkillCritical = true;
	public bool bIsDoubleAttack = true;

	public bool bIsUseWeaponTypeForHitEffect; // 무기 타격 판정 용.
	public bool bIsCoolTimeReset;

	public cameraShake cameraShake;
	public RtsCamera rtsCamera;
    public UIAttackSpeed attack_speed;

    public GainItems						gain_item;

	/// <summary>
	/// A 7x7 table indexed [first, second]. Row 0 and column 0 are all false. The only true entries
	/// are (1,3), (2,1), (3,4), (4,2), (5,6) and (6,5), so the table is not symmetric: for example
	/// [1,3] is true while [3,1] is false.
	/// </summary>
	public bool[,] element_result = new bool[7, 7]
	{
		{false,false,false,false,false,false,false},
		{false,false,false,true,false,false,false},
		{false,true,false,false,false,false,false},
		{false,false,false,false,true,false,false},
		{false,false,true,false,false,false,false},
		{false,false,false,false,false,false,true},
		{false,false,false,false,false,true,false}
	};

	public NewBattleActionManager _ActionController;

	public PanelUIBattleTopMgr panel_battle_top_mgr;
	public PanelUIBattleBottomMgr uiBattleBottomMgr;
	public PanelPVPResultMgr panelPVPResultMgr;

	public UIBattleHPMgr uiBattleHpMgr;

	public GUIBattleCharInfo guiBattleInfo;
	public GUIPuzzleInfo guiPuzzleInfo;


	/// <summary>
	/// Each side has its own auto-skill manager, so state kept by one never mixes with the other.
	/// </summary>
	NewAutoSkillManager PlayerNewAutoSkillMgr = new NewAutoSkillManager();
	NewAutoSkillManager EnemyNewAutoSkillMgr = new NewAutoSkillManager();

	/// <summary>
	/// Every obscured tuning value from here down starts at 0 in this file.
	/// </summary>
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt	damage_basic = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)0;
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt	damage_random = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)0;
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt	damage_level_rate = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)0;

	private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt	damage_rank1 = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)0;
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt	damage_rank2 = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)0;
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt	damage_rank3 = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)0;
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt	damage_rank4 = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)0;
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt	damage_rank5 = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)0;

	private CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat	global_cool_time = (CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat)0;
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat	tl_stats_rate = (CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat)0;
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat	hp_recovery_block = (CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat)0;
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat	hp_recovery_element = (CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat)0;
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat	hp_recovery_potion = (CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat)0;
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt		bossmob_mez_resist = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)0;
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt		formation_cooltime = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)0;
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat	terms_hp_recovery_skill = (CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat)0;
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt		formation_front_rate = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)0;
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat	pvp_element_rate = (CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat)0;
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat	superboss_element_rate = (CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat)0;
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat	terms_vampiric_attack_skill = (CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat)0;

	// 등급별 damage
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt	damage_basic_grade1 = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)0;
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt	damage_basic_grade2 = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)0;
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt	damage_basic_grade3 = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)0;
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt	damage_basic_grade4 = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)0;
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt	damage_basic_grade5 = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)0;
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt	damage_basic_grade6 = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)0;

	// 캐릭 스탯 관련
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt	limited_max_cri = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)0;
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt	limited_min_cri = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)0;
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt	limited_max_attack_speed = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)0;
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt	limited_min_attack_speed = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)0;
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt	limited_max_evade = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)0;
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt	limited_min_evade = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)0;

	private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt	formation_front_damage_dec = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)0;
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt	formation_rear_damage_add = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)0;

	

	/// 일단 Debug용..
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat	debug_damage_stat;
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat	debug_damage_basic;
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat	debug_random;
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat	debug_level_offset;
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat	debug_level_rate;
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat	debug_element_rate;
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat	debug_result_damage;

	public float fEntertime;
	public float fBattletime;
	bool bPauseSkillCooltime;

	public bool IsBattle;
	public bool IsBattleStart;

	private Vector3 vecComeBackLeaderPos;

	float _lastInterval;
	float _deltaTime;

	public bool bIsPvPLock;
	public bool bIsDungeonLock;

	#region Skill Combo Variables

	/// <summary>
	/// All combo timestamps start at DateTime.MinValue, the earliest value DateTime can hold.
	/// </summary>
	public int SkillComboCount = 0;
	private int LastSkillComboFormation = 0;
	private DateTime LastSkillComboTime = DateTime.MinValue;
	private bool SkillComboReserved = false;
	private DateTime SkillComboReservedTime = DateTime.MinValue;
	public DateTime SkillComboReservedTimeForNetwork = DateTime.MinValue;

	public DateTime LastSkillComboTimeForNetwork = DateTime.MinValue;

	#endregion


	public bool ShowBattleEffectFlag = false;
	public bool AlreadyUsedFadeScreen = false;

	private bool MonsterAllDeadEffectSequence = false;

	// 전투 음성 출력
	public BattleSpeechMgr TalkMgr;

	public BattleText m_BattleText;

	public UISprite spriteBlink;

	public UISprite spriteSkillFade;
	public SmoothMoves.Sprite spriteConcentrate;

	public EffectManager CriticalText;
	private MeshRenderer mrCriticalText;

	bool _bCurrUIRenewal = true;
	public bool CurrUIRenewal
	{
		get { return _bCurrUIRenewal; }
	}
	public PanelUIPvpInfo m_uiPvpInfo;
	public PanelUIGiantBossHP m_uiGiantBossHp;

	// 자동 스킬쪽 관련.
	public eActionGroup CurrnetAction = eActionGroup.eNormalAction;
	public bool IsPlayerSkillMode;
	public bool IsEnemySkillMode;

	public List<int> puzzleSkillBuff = new List<int>();

	public P3UserSkillForBattle m_UserSkill = new P3UserSkillForBattle();
	public P3UserSkillForBattle m_EnemyUserSkill = new P3UserSkillForBattle();

	public bool IsHeroFirstAttack = true;
	public bool IsEnemyFirstAttack = true;

	public bool IsGiveUp;

	/// <summary>
	/// Per-side HP and damage totals, stored obscured and starting at 0.
	/// </summary>
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt				HerosHP = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)0;
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt				EnemysHP = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)0;

	public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt				HerosTotalDamage = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)0;
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt				EnemysTotalDamage = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)0;

	public NewBattleBase						NowSkillClickedChar;
	public NewBattleBase						PastSkillClickedChar;

	public PanelUIBattleRewardMgr				panelRewardMgrForWave;
	public RewardMgr							rewardItemMgrForWave;

	public UIGiantBossIconMgrForBattle			giantBossIcon;
	public UIWaveIconMgr						waveIcon;

	/// <summary>
	/// Obscured live counters, separate from the Count of the live lists that GetTotalLiveCount
	/// reads.
	/// </summary>
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt	CharLiveCount = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)0;
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt	EnemyLiveCount = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)0;

	private CodeStage.AntiCheat.ObscuredTypes.ObscuredBool	IsBattleWin = (CodeStage.AntiCheat.ObscuredTypes.ObscuredBool)false;
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredBool	IsBattleFinal = (CodeStage.AntiCheat.ObscuredTypes.ObscuredBool)false;


					/// <summary>
					/// Derived value: the NormalAttCount setter assigns it as (Boost_turn -
					/// limit_turn) times P3Constant.BATTLE_TURN_OVER_ADD_DAMAGE.
					/// </summary>
					public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt						DamageBoosting = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)0;
	/// <summary>
	/// Number of full turns allowed before boosting starts. The check is strictly greater-than, so
	/// with 5 the boost first applies on turn 6.
	/// </summary>
	public			CodeStage.AntiCheat.ObscuredTypes.ObscuredInt						limit_turn = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)5;
					
	public			CodeStage.AntiCheat.ObscuredTypes.ObscuredInt						Boost_turn = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)0;
	private			CodeStage.AntiCheat.ObscuredTypes.ObscuredInt						m_NormalAttCount = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)0;
	public			CodeStage.AntiCheat.ObscuredTypes.ObscuredBool						IsBoostingMode = (CodeStage.AntiCheat.ObscuredTypes.ObscuredBool)false;

	/// <summary>
	/// Resets only these four fields. psDamageBoost and the background colour are left as they are.
	/// </summary>
	public void ResetDamageBoosting()
	{
		Boost_turn          = 0;
        m_NormalAttCount    = 0;
        DamageBoosting      = 0;
        IsBoostingMode      = false;
	}
	
	/// <summary>
	/// Worked example: with 3 heroes and 4 enemies alive, the total is 7. The seventh assignment
	/// resets the counter to 0 and makes Boost_turn 1. Turns 1-5 only count. On turn 6, temp is 1,
	/// so DamageBoosting equals the constant; turn 7 gives twice the constant. With no one alive,
	/// any assignment, even 0, advances a turn, because 0 &gt;= 0.
	/// </summary>
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt NormalAttCount{
		get{ return m_NormalAttCount; }
		set					{
								m_NormalAttCount = value;
								//소환된 몬스터와 영웅이 모두다 1번씩은 때린다.
								if(m_NormalAttCount >= GetTotalLiveCount())	
								{
									// The counter resets to 0 rather than subtracting the total,
									// so any excess over the live count is dropped.
									m_NormalAttCount = 0;
									//턴이 흐른다고 판단한다.
									Boost_turn++;
									// Checked again on every later turn, so the block below runs
									// once per boosted turn and not just the first time.
									if(Boost_turn > limit_turn)
									{
										//5턴뒤에 보스는 무지막지하게 강해진다.
										IsBoostingMode = true;
										
										// Number of turns past the limit: turn 8 with a limit of 5
										// gives 3.
										CodeStage.AntiCheat.ObscuredTypes.ObscuredInt temp = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)(Boost_turn - limit_turn);
										// Recomputed from scratch each turn, so the boost grows
										// linearly with turns and does not compound.
										DamageBoosting = temp * P3Constant.BATTLE_TURN_OVER_ADD_DAMAGE;
										// 이펙트
										if(psDamageBoost == null)
										{
											// The effect is taken from MemoryPool once and
											// parented to the CharacterRoot of the static
											// instance, not necessarily this object's own field.
											GameObject objBoost = MemoryPool.instance.AddObject("fx_new/damage_boost", instance.CharacterRoot.transform);
											objBoost.transform.localPosition = new Vector3(0f, 550f, -200f);
											psDamageBoost = objBoost.GetComponent<ParticleSystem>();
											
											// Simulate(0) with Unity's default restart argument
											// resets the system before Play, so the effect starts
											// from its beginning.
											psDamageBoost.Simulate(0.0f);
											psDamageBoost.Play();
											
											BattleBackGroundsData.ChangeBackGroundColor();
										}
										else
										{
											// Later boosted turns reuse the cached effect. They
											// re-enable it, restart it and repeat the background
											// colour change every turn.
											psDamageBoost.gameObject.SetActive(true);
											psDamageBoost.Simulate(0.0f);
											psDamageBoost.Play();
											
											BattleBackGroundsData.ChangeBackGroundColor();
										}
									}
								}
							  }
	}
	
	/// <summary>
	/// The counts are read at call time, so deaths between setter calls shrink the number of
	/// attacks needed for the next turn.
	/// </summary>
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt GetTotalLiveCount()
	{
		CodeStage.AntiCheat.ObscuredTypes.ObscuredInt allmembers = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)(m_CharsLiveList.Count + m_EnemyLiveList.Count);
		return allmembers;
	}
		
	
	/// <summary>
	/// Null until the first boosted turn creates it; afterwards it is reused.
	/// </summary>
	private ParticleSystem psDamageBoost;

	public P3GaintBossMgr _giantBossMgr;

	Queue<GameObject>	ShadowObjectsPool		= new Queue<GameObject>();

	CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat			damageForIgnoreBoost = (CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat)0;

	/// <summary>
	/// One ShuffleBag per side, so draws for heroes and for monsters come from separate sequences.
	/// </summary>
	ShuffleBag heroAttShuffle = new ShuffleBag();
	ShuffleBag mobAttShuffle = new ShuffleBag();



	// 공격 정렬시 중복으로 사용 할 리스트
	List<NewBattleBase> Attacklist = new List<NewBattleBase>();
}
