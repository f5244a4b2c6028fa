/*
 * Drives one floor of a tile-revealing dungeon board. The board has 72 cells in rows of 12 and is
 * held in two parallel arrays: arr_sTiles with tile state decoded from server bit flags, and
 * arr_Block with the spawned block objects. InitMap sends the floor-in request. ResDungeonFloorIn
 * then decodes the tiles and the footprint limit, and InformDungeonFloorInData adds monsters,
 * items and chests and starts the CreateMapTest coroutine, which spawns blocks, decoration and the
 * leader, links neighbours and reveals the start area. During play, UpdateBlockPosition reveals
 * tiles around naviPos and spends one footprint per newly visited cell, while query helpers feed
 * auto-play and path finding. SetFloorResult and SetEventDungeonResult write the server's floor
 * rewards into global state and the reward screen, then move to the next floor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using dralelor;
using SmoothMoves;
using CodeStage.AntiCheat.ObscuredTypes;

public class PuzzleLogic : MonoBehaviour
{
    public TimeTextMgr system_text_mgr = null;
    public SandWatchMgr sandwatch = null;
    public GameObject puzzle_root = null;
    public GameObject tileRoot = null;
    public GameObject tileObj_Item = null;
    public GameObject tileObj_ChestBox = null;
    public GameObject tileObj_Monster = null;
    public GameObject tileObj_MonsterDoor = null;
    public GameObject tileObj_break = null;
    public GameObject tileObj_Element = null;
    public GameObject tinytileObj = null;
    public DungeonAniMgr dungeon_ani = null;
    public UIStartDungeon uiStartDungeon = null;

    /// <summary>
    /// Horizontal and vertical spacing between tile centres in local units. CreateTile and
    /// MoveDoorEnd place a cell at column * 120 - 660 and row * 113 - 282. The map-direction code
    /// shifts decoration by multiples of the 120 width.
    /// </summary>
    private const int tile_x_width = 120;
    private const int tile_y_height = 113;
    public int tile_width { get { return tile_x_width; } }
    public int tile_height { get { return tile_y_height; } }

    private const float box_default_posy = 600.0f;
    public GameObject box_obj = null;
    public NewSpeechBalloons talk_message = null;
    public GameObject navi_tile = null;
    public GameObject navi_standing_character = null;
    /// <summary>
    /// Board index of the cell the leader stands on. InitPos and InitDoorData set it to the
    /// STARTPOS cell. Neighbour reveal, footprints, camera walking and every distance query measure
    /// from it.
    /// </summary>
    public int naviPos = 0;
    GameObject leader_obj;
    private const int MONSTER_MOVE = 3;

    /// <summary>
    /// Turn counter seeded from default_move_count by InitMoveCounter and reset to it by
    /// MonsterKillMoveCount. It is separate from TotalMoveCounter, which is the footprint budget
    /// shown in the bottom panel.
    /// </summary>
    public ObscuredInt moveCounter = 0;
    public int damage_count = 0;

    public int team_att
    {
        get
        {
            return team_attack;
        }

        set
        {
            team_attack = value;
        }
    }
    public int team_def
    {
        get
        {
            return team_defence;
        }

        set
        {
            team_defence = value;
        }
    }

    public int team_hp
    {

        get
        {
            return team_hitpoint;
        }

        set
        {
            team_hitpoint = value;
        }
    }

    public int currentfloor
    {
        get
        {
            return _currentfloor;
        }

        set
        {
            _currentfloor = value;
        }
    }

    Vector3 backup_position;
    public PuzzlePanelMgr puzzle_panel = null;
    public RewardMgr reward_item_mgr = null;
    public GainItems gain_item_mgr = null;

    public bool BattleLock = false;
    public GameObject TileBackground = null;
    /// <summary>
    /// Starts at 16. DefaultMoveCount overwrites it with the dungeon table's limit_turn when floor
    /// data arrives, before CreateMapTest copies it into moveCounter.
    /// </summary>
    private ObscuredInt default_move_count = 16;
    public ObscuredInt DefaultMoveNum
    {
        get { return default_move_count; }
    }

    public GameObject scroll_map_mgr = null;
    public GameObject say_balloons_mgr = null;
    public Transform say_balloons_pos = null;

    public UILabel title_label = null;

    public Camera battleCamera = null;
    public MapInfoMgr map_info_mgr = null;

    private P3TIDungeon _tiDungeon = null;
    public P3TIDungeon tiDungeon
    {
        get
        {
            return _tiDungeon;
        }
    }
    private int team_attack = 0;
    private int team_defence = 0;
    private int team_hitpoint = 0;

    /// <summary>
    /// Index of the STARTPOS cell found by InitPos or InitDoorData. StartPosInit uses it to clear
    /// the old start marker once the leader has moved off it.
    /// </summary>
    private int door_index = 0;

    private int _currentfloor = 1;
    /// <summary>
    /// Index of the KEYMONSTER cell, the floor's boss door. The boss lock, boss effect, door
    /// lookups and monster-count helpers all read the block at this index.
    /// </summary>
    private int door_pos = 0;
    /// <summary>
    /// Starts at -1 so the first InitFloor call always sees a floor change and loads the dungeon
    /// table.
    /// </summary>
    private int _lastfloor = -1;
    /// <summary>
    /// Number of non-empty element rolls made by GetRandElement on the current map. InitMap resets
    /// it. Once it exceeds the table's max_element_count, GetRandElement returns _None.
    /// </summary>
    private int now_element_count = 0;
    public int DoorPos { get { return door_pos; } }
    /// <summary>
    /// Cumulative thresholds read by GetRandElement against a 1 to 100 draw. The first slot whose
    /// value is at least the draw picks that element index.
    /// </summary>
    private int[] ElementBlockRate = new int[7];
    /// <summary>
    /// Refilled by AddMonsterList with server-style monster records built by GetMonsterData.
    /// </summary>
    private ArrayList current_monster = new ArrayList();
    /// <summary>
    /// Path of board indices for the current move. AddClick replaces it with the leader's cell and
    /// the tapped cell, and AddDragList with a dragged path. SendPacketEndBattle sends whatever it
    /// holds when the battle ends.
    /// </summary>
    private ArrayList current_drag = new ArrayList();
    public List<HeroSimpleElement> hero_simple_element = new List<HeroSimpleElement>();

    public string boss_monster_name = "Boss";
    /// <summary>
    /// Monster records from the floor-in data, each carrying its block_no. Only ResetMap clears it.
    /// The auto-play queries, boss setup and memory-pool helpers walk it to find monster cells.
    /// </summary>
    public List<MonsterBlock> monster_block = new List<MonsterBlock>();
    private PuzzleController _puzzleController = null;
    public Texture[] element_texture = new Texture[7];
    /// <summary>
    /// Spawned block components indexed by board cell. A slot is null where no object was spawned,
    /// for example an element-less DARK cell. CreateTile fills slots; Reset_Block,
    /// ReturnPuzzleObjectToPool and OnDestroy clear them.
    /// </summary>
    private BlockInterface[] arr_Block = new BlockInterface[72];
    /// <summary>
    /// Decoded tile state per cell. Reset_Tiles and CreateTileDataForServer rewrite it, and
    /// CreatePuzzleDataForServer adds monster, item and chest data. Each entry is passed by ref
    /// into its block's InitPuzzleBlock.
    /// </summary>
    private sTile[] arr_sTiles = new sTile[72];
    /// <summary>
    /// TotalMoveCounter is the remaining footprint budget. initBlockPosition sets it to
    /// LimitMoveCounter, UpdateBlockPosition lowers it by one per newly visited cell, and
    /// IncreaseMoveCounter raises it. LastMoveCounter holds its value from before the latest step,
    /// which IsLeakMoveCount compares against.
    /// </summary>
    public ObscuredInt LastMoveCounter = 0;
    public ObscuredInt TotalMoveCounter = 0;
    public ObscuredInt LimitMoveCounter = 0;
    public int next_dungeon = -1;
    // 슈퍼보스 관련
    private int super_boss_index = 0;
    public int iSuperBossIndex { get { return super_boss_index; } }

    public GameObject goPanel_UI_Battle_Bottom = null;
    public GameObject goPanel_UI_Battle_Reward = null;
    public GameObject goPanel_UI_Battle_Top = null;

    private Vector3[] backup_positions = new Vector3[3];
    public Vector3[] trBackupPositions { get { return backup_positions; } }

    public GameObject SpriteBlockBG = null;

    public ParticleSystem BossMobEffect = null;
    /// <summary>
    /// Parent the boss effect had before ShowBossMobEffect moved it onto a boss.
    /// ReturnBossMobEffect puts the effect back under it.
    /// </summary>
    Transform BossMobEffectRoot = null;

    private bool _Pause = false;
    public bool IsPause { set { _Pause = value; } get { return _Pause; } }

    public BlockOpenEffectManger BlockOpenEffectMgr = null;

    public PuzzleAutoMgr puzzle_auto_mgr = null;

    private Vector3 _vOriginalPuzzlePosition;	// 우주 보스 연출 처리에서 버그로 인하여 보드 위치가 바뀔 수 있는 경우에 원래의 보드 위치를 저장해 둔다.
    public Vector3 vOriginalPuzzlePosition { get { return _vOriginalPuzzlePosition; } set { _vOriginalPuzzlePosition = value; } }

    private int total_monster_count = 0;
    /// <summary>
    /// Remaining monster count excluding the boss entry. CreatePuzzleDataForServer sets it, and
    /// GetNowMonsterCount lowers it by the kills passed in.
    /// </summary>
    public int now_monster_count = 0;
    public bool is_clear_monster = false;
    public UISprite dark_curtain;
    /// <summary>
    /// Gold picked up during the battle. Both result handlers add this amount, not the server
    /// total, to gain_item_mgr.
    /// </summary>
    public int battle_gold = 0;

    [SerializeField]
    private GameObject _backGO = null;
    [SerializeField]
    private GameObject _frontGO = null;
    [SerializeField]
    private GameObject _background = null;
    /// <summary>
    /// Stagger between tile reveals in one step. UpdateBlockPosition resets BlockUpDelayTime to
    /// zero, and each tile raised by UpdateBlockPositionUnit adds one tick. The second tile
    /// therefore opens 0.05 s after the first, and the third 0.10 s after.
    /// </summary>
    private float BlockUpDelayTick = 0.05f;
    private float BlockUpDelayTime = 0.0f;
    /// <summary>
    /// Board indices the leader has left footprints on. Stepping onto a cell already in this list
    /// costs no footprint.
    /// </summary>
    ArrayList Tracks = new ArrayList();
    ArrayList MoveablePos = new ArrayList();	//텔레포트 이동위치

    /// <summary>
    /// Set only by GetNewMap. In this mode initBlockPosition leaves every block raised and does not
    /// force the door open.
    /// </summary>
    private bool map_edit_mode = false;

    public bool is_teleport_wait = false;

    public ExplorationScreen exploration_screen = null;

    /// <summary>
    /// Move counter 리크가 발생했나요?
    /// true : 리크가 발생함.
    /// false : 정상
    /// </summary>
    public bool is_movecount_leak = false;
    /// <summary>
    /// Chooses when decoration loads. While clear, CreateMapTest loads it during map building; when
    /// set, EnterDungeonAniEnd loads it after the entrance animation.
    /// </summary>
    public bool is_decoration_load = false;

    public SmoothMoves.Sprite spriteTileMap1;
    public SmoothMoves.Sprite spriteTileMap2;
    public SmoothMoves.Sprite spriteTileMap3;
    public SmoothMoves.Sprite spriteTileMap4;
    public SmoothMoves.Sprite spriteTileMap5;
    public SmoothMoves.Sprite spriteTileMap6;

    public DateTime _StartTime;

    public GameObject goEventGiantBossRoot;
    public UIGiantBossIconMgrForBattle scrpitEventGiantBoss;

    /// <summary>
    /// Set by the decoration loaders. It is true when the back layer was parented four levels above
    /// tileRoot (Fire, Wind, Dark), and in that case the left-right map directions leave the back
    /// layer's position alone.
    /// </summary>
    private bool bMapDir_BackGoDoNotScroll;

    public bool IsMapEditMode { get { return map_edit_mode; } }
	
	/// <summary>
	/// True only when the footprint counter is negative and also below its value before the last
	/// step. Example: stepping onto a new cell with 0 left gives Last 0 and Total -1, which reads
	/// true. A revisit afterwards syncs Last to Total and reads false.
	/// </summary>
	public bool IsLeakMoveCount
    {
        get
        {
            if (TotalMoveCounter < 0 && TotalMoveCounter < LastMoveCounter)
                return true;
            return false;
        }
    }


    void Awake()
    {
        map_edit_mode = false;

        // The boss marker stays hidden until ShowBossMobEffect attaches it to a boss.
        BossMobEffect.gameObject.SetActive(false);

        // The leader sprite sits on a child named StandingCharacter under the navi tile. Its fixed
        // local offset is saved so NaviPunchAni can snap back to it before each punch tween.
        navi_standing_character = navi_tile.transform.FindChild("StandingCharacter").gameObject;
        navi_standing_character.transform.localPosition = new Vector3(0.0f, -10.0f, -2.0f);
        backup_position = navi_standing_character.transform.localPosition;
        battle_gold = 0;
        _StartTime = DateTime.Now;
    }

    void OnDestroy()
    {
        puzzle_root = null;
        tileRoot = null;
        tileObj_Item = null;
        tileObj_ChestBox = null;
        tileObj_Monster = null;
        tileObj_MonsterDoor = null;
        tileObj_break = null;
        tileObj_Element = null;
        tinytileObj = null;

        spriteTileMap1 = null;
        spriteTileMap2 = null;
        spriteTileMap3 = null;
        spriteTileMap4 = null;
        spriteTileMap5 = null;
        spriteTileMap6 = null;

        // Decoration roots and the box object belong to this component and are destroyed with it.
        if (box_obj != null)
        {
            Destroy(box_obj);
            box_obj = null;
        }

        if (_backGO != null)
        {
            Destroy(_backGO);
            _backGO = null;
        }

        if (_frontGO != null)
        {
            Destroy(_frontGO);
            _frontGO = null;
        }

        if (_background != null)
        {
            Destroy(_background);
            _background = null;
        }

        talk_message = null;

        // With the puzzle object pool enabled, the blocks belong to the pool, so only the
        // references are dropped. Otherwise each non-null block is passed to Destroy.
        if (P3GlobalDatas.bPuzzleObjectPool == true)
        {
            for (int i = 0; i < arr_Block.Length; ++i)
                arr_Block[i] = null;
        }
        else
        {
            for (int i = 0; i < arr_Block.Length; ++i)
            {
                if (arr_Block[i] != null)
                {
                    Destroy(arr_Block[i]);
                    arr_Block[i] = null;
                }
            }
        }

        navi_tile = null;
        navi_standing_character = null;
        leader_obj = null;

        TileBackground = null;
        scroll_map_mgr = null;
        say_balloons_mgr = null;
        say_balloons_pos = null;

        current_monster.Clear();
    }

    /// <summary>
    /// Hands every spawned block back to its pool and empties its slot, so a later Reset_Block or
    /// OnDestroy finds nothing left to destroy. The boss effect goes back to its remembered parent
    /// first, since ShowBossMobEffect may have attached it under a boss transform.
    /// </summary>
    public void ReturnPuzzleObjectToPool()
    {
        ReturnBossMobEffect();

        for (int i = 0; i < arr_Block.Length; ++i)
        {
            if (arr_Block[i] != null)
            {
                arr_Block[i].ReturnPool();
                arr_Block[i] = null;
            }

        }
    }
    /// <summary>
    /// 메소드이름 main에서 하는게 더 좋을듯
    /// </summary>
    public void Init(PuzzleController puzzleController)
    {
        // Must run before the floor is built. It binds the controller used by CreateTile, InitNavi
        // and the result handlers, creates a fresh GainItems and takes the floor from the global
        // tower state. It also reads whether this floor's monsters were all cleared before: from
        // the event dungeon manager for event battle dungeons, and from the tower data otherwise.
        dungeon_ani = this.gameObject.GetComponent<DungeonAniMgr>();
        if (dungeon_ani == null)
            Debug.Log("Can't found 'DungeonAniMgr'");

        _puzzleController = puzzleController;

        gain_item_mgr = new GainItems();

        _currentfloor = P3GlobalDatas.currTowerFloor;

        // 이벤트던전 관련 처리는 여기서 해야 아래의 클리어 몬스터인지 확인할 수 있다.
        if (P3GlobalDatas.IsEventBattleDungeon())
        {
            is_clear_monster = P3GameMgr.Instance.eventDungeonMgr.GetFloorMonsterClearFlag(P3GlobalDatas._currNoticeEvent, P3GlobalDatas._currTowerFloor);
        }
        else
        {
            is_clear_monster = P3GameMgr.Instance.GetFloorMonsterClearFlag(P3GlobalDatas.currTowerType, P3GlobalDatas._currTowerFloor);
        }

        SetMoveCount();
    }
    private void SetMoveCount()
    {
    }

    public void SetMoveCursor(int count)
    {
    }

    public bool InitFoor_ForTest()
    {
        // Battle Test BG
        _currentfloor = 188;
        // Test entry that always loads floor 188 through the test table loader and hands the row
        // to the network logic's test path. It paints the background with the dungeon element, or
        // Land when no row exists. Recording _lastfloor makes a following InitFloor return without
        // doing anything.
        InitLoadDungeonTableForTest(_currentfloor);

        BattleNetworkLogic.Instance.SetTableForTest(_tiDungeon);

        // Background
        if (_tiDungeon != null)
        {
            TileBackground.GetComponent<TileBackMgr>().SetBackElement((eElement)_tiDungeon.element_type);
        }
        else
        {
            TileBackground.GetComponent<TileBackMgr>().SetBackElement(eElement.Land);
        }

        _lastfloor = _currentfloor;
        return true;
    }
    public bool InitFloor()
    {
        // Loads the dungeon table and background only when the floor differs from the last one
        // loaded, and returns false in that case; true means nothing was done. Example: after
        // SendPacketReqDungeonFloorUp raises floor 4 to 5 with _lastfloor at 4, the call loads
        // floor 5 and returns false, and a second call returns true.
        if (_currentfloor != _lastfloor)
        {
            //시작할 때 1층 다시 그리는거
            InitLoadDungeonTable(_currentfloor);

            // table_dungeon
            if ( _tiDungeon != null)
            {
                TileBackground.GetComponent<TileBackMgr>().SetBackElement((eElement)_tiDungeon.element_type);
            }
            else
            {
                TileBackground.GetComponent<TileBackMgr>().SetBackElement(eElement.Land);
            }
            _lastfloor = _currentfloor;
            return false;
        }
        return true;
    }

    public void SetEventDungeonResult(ResEventDungeonResult res)
    {
        // Applies an event dungeon's end-of-floor response. First it gathers numbers that are only
        // used by the analytics call at the end. It then rebuilds the rewards in gain_item_mgr,
        // saves the old level and exp, and overwrites gold, elements, enchant stones and exp with
        // server totals. Finally it stores event progress and any new giant boss, registers heroes
        // and items, and asks the controller for the next floor. sendAuto is 1 at normal speed and
        // 2 for any other turbo mode.
        int sendAuto = 0;

        eBattleTurboMode turbo_mode = P3GlobalDatas.GetBattleTurboMode();
        if (turbo_mode == eBattleTurboMode.NORMAL)
            sendAuto = 1;
        else
            sendAuto = 2;

        int monsterCount = 0;
        // Counts the entries in the live battle list; this is reported to analytics as the monster
        // count.
        foreach (NewBattleBase battle in NewBattleManager.Instance.m_CharsLiveList)
        {
            monsterCount++;
        }

        int    hero1_count = 0;
        int    hero2_count = 0;
        int    hero3_count = 0;
        int    hero4_count = 0;
        int    hero5_count = 0;
        int    hero6_count = 0;

        // Each reward hero is wrapped in a temporary character only to read its table grade. Null
        // entries are skipped, and grades outside 1 to 6 are not tallied.
        if (res.reward_hero.Count > 0)
        {
            foreach (Hero hero in res.reward_hero)
            {
                if (hero == null)
                    continue;

                // 영웅 출력
                P3Character c = new P3Character();
                c.NProc_SetInfo(hero, false);

                if (c.tiCharacter.grade == 1)
                    hero1_count++;
                else if (c.tiCharacter.grade == 2)
                    hero2_count++;
                else if (c.tiCharacter.grade == 3)
                    hero3_count++;
                else if (c.tiCharacter.grade == 4)
                    hero4_count++;
                else if (c.tiCharacter.grade == 5)
                    hero5_count++;
                else if (c.tiCharacter.grade == 6)
                    hero6_count++;
            }
        }

        int hero_item1_count = 0;
        int hero_item2_count = 0;
        int hero_item3_count = 0;
        int hero_item4_count = 0;
        int hero_item5_count = 0;
        int hero_item6_count = 0;

        // Only hero gear, meaning item types HEROITEM_START or UNIT_TYPE_HERO_WEAPON, is tallied
        // by grade. Null entries are skipped.
        foreach (dralelor.Item item in res.reward_item)
        {
            if (item == null)
                continue;

            P3Item p3i = new P3Item();
            p3i.Set(item);
            if (p3i.tiItem.item_type == (int)eItemType.HEROITEM_START ||
                p3i.tiItem.item_type == (int)eItemType.UNIT_TYPE_HERO_WEAPON)
            {
                if (p3i.tiItem.grade == 1)
                    hero_item1_count++;
                else if (p3i.tiItem.grade == 2)
                    hero_item2_count++;
                else if (p3i.tiItem.grade == 3)
                    hero_item3_count++;
                else if (p3i.tiItem.grade == 4)
                    hero_item4_count++;
                else if (p3i.tiItem.grade == 5)
                    hero_item5_count++;
                else if (p3i.tiItem.grade == 6)
                    hero_item6_count++;
            }
        }

        //속성 아이템 보급시스템은 따로 설계하도록 인지
        gain_item_mgr.ResetItem();

        int bossAmuletCount = 0;

        // Every non-NONE reward in every treasure box becomes an opened box entry for the reward
        // screen. Material, element and enchant-stone rewards store a sub type converted from the
        // item index; any other reward keeps the raw index as its sub type.
        foreach (TreasureBoxReward box in res.treasureBoxReward)
        {
            foreach (dralelor.Reward reward in box.reward)
            {
                if (reward.type == dralelor.eRewardType.NONE)
                    continue;

                P3BattleBoxReward p1 = new P3BattleBoxReward();
                p1.iBoxType = (int)box.box_type;
                p1.battleRewardType = (eBattleRewardType)reward.type;
                p1.bOpened = true;

                if (p1.battleRewardType == eBattleRewardType.Material)
                {
                    p1.iSubType = (int)Util.GetMaterialTypeByItemIndex(reward.index);
                }
                else if (p1.battleRewardType == eBattleRewardType.Element)
                {
                    p1.iSubType = (int)Util.GetElementTypeByItemIndex(reward.index);
                }
                else if (p1.battleRewardType == eBattleRewardType.HeroEnchantStone)
                {
                    p1.iSubType = Util.GetHeroEnchantStoneGradeByItemIndex(reward.index);
                }
                else
                    p1.iSubType = reward.index;
                p1.iCount = reward.count;

                if (p1.battleRewardType == eBattleRewardType.Gold)
                    bossAmuletCount += p1.iCount;
                else if (p1.battleRewardType == eBattleRewardType.BossAmulet)
                    bossAmuletCount += p1.iCount;

                gain_item_mgr.listBox.Add(p1);
            }
        }

        // 젬
        if (res.gainGold > 0)
        {
            // The server's gain goes to the global total reward gold. The amount added to the gain
            // manager is the battle_gold picked up during the fight, read through the global
            // battle data's reference to the puzzle logic.
            int addSubAmount = P3GlobalBattleDatas._puzzlelogic.battle_gold;

            P3GlobalBattleDatas.total_reward_gold = res.gainGold;
            gain_item_mgr.AddGainGold(addSubAmount);
        }

        if (res.gain_pt > 0)
        {
            gain_item_mgr.SetPT(res.gain_pt);
        }

        // 유저 경험치 리워드
        // 출력 전후로 기존 값들의 보정을 해줘야 함으로 사전 백업
        if (res.gainUserExp > 0)
        {
            // Level, exp and the exp needed for level-up are captured here. This must stay ahead
            // of the account exp assignment further down, which replaces userExp with the server
            // total. Without an exp gain nothing is captured.
            gain_item_mgr.iBackupUserLevel = P3GameMgr.Instance.account.userLevel;
            gain_item_mgr.iBackupUserExp = P3GameMgr.Instance.account.userExp;
            gain_item_mgr.iBackupUserReqExpForLevelUp = P3GameMgr.Instance.account.tiUserLevel.require_exp_for_levelup;
        }
        gain_item_mgr.user_exp = res.gainUserExp;
        // 실제 유저 정보 세팅

        Debug.Log("res.gainUserExp  = " + res.gainUserExp);

        // Server totals replace the local values rather than being added to them. Element slots
        // run from 1 to below ELEMENT_COUNT; enchant stone slots run from 1 through STONE_MAX
        // inclusive, so slot 0 of each array is never written here.
        P3GameMgr.Instance.iGold = res.currentGold;

        for (int i = 1; i < dralelor.Constants.ELEMENT_COUNT; ++i)
        {
            P3GameMgr.Instance.aElements[i] = res.currentElement[i];
        }

        for (int i = 1; i <= Constants.STONE_MAX; ++i)
        {
            P3GameMgr.Instance.aHeroEnchantStones[i] = res.current_enchant_stone[i];
        }

        Debug.Log("P3GameMgr.Instance.account.userExp old  = " + P3GameMgr.Instance.account.userExp);
        P3GameMgr.Instance.account.userExp = res.currentUserExp;

        Debug.Log("res.currentUserExp  = " + res.currentUserExp);
        Debug.Log("P3GameMgr.Instance.account.userExp = " + P3GameMgr.Instance.account.userExp);

        // 이벤트 정보 처리
        P3GameMgr.Instance.eventDungeonMgr.SetEventPT(res.event_sn, res.current_pt);
        // Records this event floor's clear flags, mission bits, clear counts, monster-clear flag
        // and last played floor in the event dungeon manager before the maximum cleared floor is
        // stored.
        P3GameMgr.Instance.eventDungeonMgr.SetEventFloorClearFlags(P3GlobalDatas.currTowerFloor);
        P3GameMgr.Instance.eventDungeonMgr.UpdateClearFlags(res.event_sn, res.bit_mission);

        P3GameMgr.Instance.eventDungeonMgr.SetEventFloorClearCount(res.clear_floor, res.clear_floor_count);

        P3GameMgr.Instance.eventDungeonMgr.SetFloorMonsterClearFlag(P3GlobalDatas._currNoticeEvent, P3GlobalDatas.currTowerFloor, res.is_all_clear_monster);

        P3GameMgr.Instance.eventDungeonMgr.SetLastPlayedFloor(res.clear_floor);

        // 이벤트 던전 정보를 우선 세팅하고 아래의 함수로 NPC 상점에서 제한층에 도달했는지 체크해야 한다.
        P3GameMgr.Instance.eventDungeonMgr.SetEventCleardMaxFloor(res.clear_floor);
        
        // The giant boss appearance flag is kept only for the BATTLESNSCRIPT event type. It is
        // forced off for every other type even when the response reports a new boss, although the
        // boss data below is still stored.
        if (P3GlobalDatas._EventType == eEventType.BATTLESNSCRIPT)
            P3GameMgr.Instance.eventDungeonMgr.bEventGiantBossAppear = res.is_new_giant_boss;
        else
            P3GameMgr.Instance.eventDungeonMgr.bEventGiantBossAppear = false;

        if (res.is_new_giant_boss)
        {
            // A new giant boss's three HP parts are stored as current, maximum and in-battle
            // values, and both totals are their sum. Parts 100, 200 and 300 give 600 for
            // CurrentGiantBossHP and for TotalGiantBossHP.
            P3GameMgr.Instance.eventDungeonMgr.SetEventGiantBoss(res.event_sn, res.giant_boss_index,
                res.giant_boss_hp1, res.giant_boss_hp2, res.giant_boss_hp3,
                res.giant_boss_level,
                res.giant_boss_expire_time);

            P3GameMgr.Instance.eventgiantBossMgr.SetTableIndex(res.giant_boss_index);

            // The expiry value is passed to the DateTime(long) constructor, which reads it as a
            // tick count.
            P3GameMgr.Instance.eventgiantBossMgr.dtExpireTime = new DateTime(res.giant_boss_expire_time);

            P3GameMgr.Instance.eventgiantBossMgr.hp1 = res.giant_boss_hp1;
            P3GameMgr.Instance.eventgiantBossMgr.hp2 = res.giant_boss_hp2;
            P3GameMgr.Instance.eventgiantBossMgr.hp3 = res.giant_boss_hp3;

            P3GameMgr.Instance.eventgiantBossMgr.max_hp1 = res.giant_boss_hp1;
            P3GameMgr.Instance.eventgiantBossMgr.max_hp2 = res.giant_boss_hp2;
            P3GameMgr.Instance.eventgiantBossMgr.max_hp3 = res.giant_boss_hp3;

            P3GameMgr.Instance.eventgiantBossMgr.hp1_battle = res.giant_boss_hp1;
            P3GameMgr.Instance.eventgiantBossMgr.hp2_battle = res.giant_boss_hp2;
            P3GameMgr.Instance.eventgiantBossMgr.hp3_battle = res.giant_boss_hp3;
            P3GameMgr.Instance.eventgiantBossMgr.level = res.giant_boss_level;

            P3GameMgr.Instance.eventgiantBossMgr.CurrentGiantBossHP = res.giant_boss_hp1 + res.giant_boss_hp2 + res.giant_boss_hp3;
            P3GameMgr.Instance.eventgiantBossMgr.TotalGiantBossHP = res.giant_boss_hp1 + res.giant_boss_hp2 + res.giant_boss_hp3;
        }

        // 히어로
        if (res.reward_hero.Count > 0)
        {
            // Reward heroes are added to the game manager only here, after the grade tally above.
            // Null entries are skipped.
            foreach (Hero hero in res.reward_hero)
            {
                if (hero == null)
                    continue;

                P3GameMgr.Instance.NProc_Character(hero);
            }
        }
            
        gain_item_mgr.iPostHeroCount = res.post_hero_count;

        P3PartyMgr partyMgr = P3GameMgr.Instance.partyListMgr.currentPartyMgr;
        // Every occupied party slot 1 through 4 is first reported to the reward screen with 0 exp.
        // Then each per-hero gain from the response is reported, and the gains are summed for
        // SetHeroTotalExp.
        for (int i = 1; i <= 4; i++)
        {
            if (partyMgr.aMembers[i] != null)
                AddExp(partyMgr.aMemberSNs[i], 0);
        }


        int hero_total_exp = 0;
        for (int i = 0; i < res.hero_exp.Count; i++)
        {
            HeroSimpleExp high = res.hero_exp[i];
            AddExp(high.sn, high.exp);

            hero_total_exp += high.exp;
        }
        SetHeroTotalExp(hero_total_exp);



        // Reward items go into the inventory after the reward screen data is prepared and before
        // the controller moves to the next floor.
        foreach (dralelor.Item item in res.reward_item)
        {
            P3Item p3i = new P3Item();
            p3i.Set(item);
            P3GameMgr.Instance.invenMgr.AddItem(p3i);
        }

        // 다음층으로 이동
        _puzzleController.GoToFloorAddAction(true);

        if (P3GlobalDatas.IsEventDungeon())
        {
            // Event dungeon analytics. The fixed 1 and 0 fill the start and continue fields, the
            // rescue field is sent as 0, and hero counts for grades 1 to 5 are reported.
            P3FlurryAnalytics.Instance.EventDungeon(   P3GameMgr.Instance.account.userLevel                 //유저레벨
                                                        , P3GlobalDatas.currTowerFloor                      //던전층수
                                                        , 1                                                 //게임시작(1고정)
                                                        , 0                                                 //컨티뉴상태(0고정)
                                                        , res.clear_time                                    //클리어 시간
                                                        , System.Convert.ToInt32(SystemSettingMgr.bAutoSkill)//오토플레이 유무
                                                        , System.Convert.ToInt32(P3GlobalDatas.bDungeonNaviOpen)//길찾기 유무
                                                        , sendAuto //배속 진행
                                                        , monsterCount //몬스터 마리 수
                                                        , 0 //구조대원 유무 (없으면 0, 있으면 1, 우주모험 제외)
                                                        , res.gainGold //획득 젬
                                                        , res.gainCash //획득 캐쉬
                                                        , hero1_count //획득 1성 영웅 수
                                                        , hero2_count //획득 2성 영웅 수
                                                        , hero3_count //획득 3성 영웅 수
                                                        , hero4_count //획득 4성 영웅 수
                                                        , hero5_count //획득 5성 영웅 수
                                                        );
        }
    }

    public void SetFloorResult(ResDungeonFloorResult res)
    {
        // Applies a tower floor's end response. It collects analytics numbers and sends a report
        // chosen by tower type: Normal, Week, Elite or Element; other types send none. It then
        // rebuilds gain_item_mgr from material boxes, treasure boxes, gold and boss keys, and
        // captures the old level and exp. Next it overwrites currencies and exp with server
        // totals, marks the floor cleared, and registers heroes, party exp, the epilogue index and
        // items. Last, it moves to the next floor.
        int sendAuto = 0;

        eBattleTurboMode turbo_mode = P3GlobalDatas.GetBattleTurboMode();
        if (turbo_mode == eBattleTurboMode.NORMAL)
            sendAuto = 1;
        else
            sendAuto = 2;


        int monsterCount = 0;
        foreach (NewBattleBase battle in NewBattleManager.Instance.m_CharsLiveList)
        {
            monsterCount++;
        }

        // 1 when a supporter was taken into this floor, 0 otherwise; used only in the analytics
        // reports.
        int support_used = 0;
        if (P3GlobalDatas.currAssist != null)
            support_used = 1;


        int    hero1_count = 0;
        int    hero2_count = 0;
        int    hero3_count = 0;
        int    hero4_count = 0;
        int    hero5_count = 0;
        int    hero6_count = 0;

        if (res.reward_hero.Count > 0)
        {
            foreach (Hero hero in res.reward_hero)
            {
                if (hero == null)
                    continue;

                // 영웅 출력
                P3Character c = new P3Character();
                c.NProc_SetInfo(hero, false);

                if (c.tiCharacter.grade == 1)
                    hero1_count++;
                else if (c.tiCharacter.grade == 2)
                    hero2_count++;
                else if (c.tiCharacter.grade == 3)
                    hero3_count++;
                else if (c.tiCharacter.grade == 4)
                    hero4_count++;
                else if (c.tiCharacter.grade == 5)
                    hero5_count++;
                else if (c.tiCharacter.grade == 6)
                    hero6_count++;
            }
        }

        int hero_item1_count = 0;
        int hero_item2_count = 0;
        int hero_item3_count = 0;
        int hero_item4_count = 0;
        int hero_item5_count = 0;
        int hero_item6_count = 0;

        foreach (dralelor.Item item in res.reward_item)
        {
            P3Item p3i = new P3Item();
            p3i.Set(item);
            if (p3i.tiItem.item_type == (int)eItemType.HEROITEM_START ||
                p3i.tiItem.item_type == (int)eItemType.UNIT_TYPE_HERO_WEAPON)
            {
                if (p3i.tiItem.grade == 1)
                    hero_item1_count++;
                else if (p3i.tiItem.grade == 2)
                    hero_item2_count++;
                else if (p3i.tiItem.grade == 3)
                    hero_item3_count++;
                else if (p3i.tiItem.grade == 4)
                    hero_item4_count++;
                else if (p3i.tiItem.grade == 5)
                    hero_item5_count++;
                else if (p3i.tiItem.grade == 6)
                    hero_item6_count++;
            }
        }

        // Dungeon Flurry
        if (P3GlobalDatas.currTowerType == eTowerType.Normal)
        {
            // Normal towers report the floor number. The Week branch below reports the dungeon
            // table's scenario name in that field instead.
            P3FlurryAnalytics.Instance.ScenarioDungeon(   P3GameMgr.Instance.account.userLevel                 //유저레벨
                                                        , P3GlobalDatas.currTowerFloor                      //던전층수
                                                        , 1                                                 //게임시작(1고정)
                                                        , 0                                                 //컨티뉴상태(0고정)
                                                        , res.clear_time                                    //클리어 시간
                                                        , System.Convert.ToInt32(SystemSettingMgr.bAutoSkill)//오토플레이 유무
                                                        , System.Convert.ToInt32(P3GlobalDatas.bDungeonNaviOpen)//길찾기 유무
                                                        , sendAuto //배속 진행
                                                        , monsterCount //몬스터 마리 수
                                                        , support_used //구조대원 유무 (없으면 0, 있으면 1, 우주모험 제외)
                                                        , res.gainGold //획득 젬
                                                        , res.gainCash //획득 캐쉬
                                                        , hero1_count //획득 1성 영웅 수
                                                        , hero2_count //획득 2성 영웅 수
                                                        , hero3_count //획득 3성 영웅 수
                                                        , hero4_count //획득 4성 영웅 수
                                                        , hero5_count //획득 5성 영웅 수
                                                        );
        }
        else if (P3GlobalDatas.currTowerType == eTowerType.Week)
        {
            P3FlurryAnalytics.Instance.SoulDungeon(   P3GameMgr.Instance.account.userLevel                 //유저레벨
                                                    , tiDungeon.NSL_scenario_name()                      //시나리오명
                                                    , 1                                                 //게임시작(1고정)
                                                    , 0                                                 //컨티뉴상태(0고정)
                                                    , res.clear_time                                    //클리어 시간
                                                    , System.Convert.ToInt32(SystemSettingMgr.bAutoSkill)//오토플레이 유무
                                                    , System.Convert.ToInt32(P3GlobalDatas.bDungeonNaviOpen)//길찾기 유무
                                                    , sendAuto //배속 진행
                                                    , monsterCount //몬스터 마리 수
                                                    , support_used //구조대원 유무 (없으면 0, 있으면 1, 우주모험 제외)
                                                    , res.gainGold //획득 젬
                                                    , res.gainCash //획득 캐쉬
                                                    , hero1_count //획득 1성 영웅 수
                                                    , hero2_count //획득 2성 영웅 수
                                                    , hero3_count //획득 3성 영웅 수
                                                    , hero4_count //획득 4성 영웅 수
                                                    , hero5_count //획득 5성 영웅 수
                                                    );
        }
        else if (P3GlobalDatas.currTowerType == eTowerType.Elite)
        {
            // Elite towers report hero gear counts for grades 1 to 6 instead of hero counts.
            P3FlurryAnalytics.Instance.EquipDungeon(   P3GameMgr.Instance.account.userLevel                 //유저레벨
                                                    , P3GlobalDatas.currTowerFloor                      //던전층수
                                                    , 1                                                 //게임시작(1고정)
                                                    , 0                                                 //컨티뉴상태(0고정)
                                                    , res.clear_time                                    //클리어 시간
                                                    , System.Convert.ToInt32(SystemSettingMgr.bAutoSkill)//오토플레이 유무
                                                    , System.Convert.ToInt32(P3GlobalDatas.bDungeonNaviOpen)//길찾기 유무
                                                    , sendAuto//배속 진행
                                                    , monsterCount//몬스터 마리 수
                                                    , support_used//구조대원 유무 (없으면 0, 있으면 1, 우주모험 제외)
                                                    , res.gainGold//획득 젬
                                                    , res.gainCash//획득 캐쉬
                                                    , hero_item1_count//획득 1성 영웅장비 수
                                                    , hero_item2_count//획득 2성 영웅장비 수
                                                    , hero_item3_count//획득 3성 영웅장비 수
                                                    , hero_item4_count//획득 4성 영웅장비 수
                                                    , hero_item5_count//획득 5성 영웅장비 수
                                                    , hero_item6_count//획득 6성 영웅장비 수
                                                    );
        }
        else if (P3GlobalDatas.currTowerType == eTowerType.Element)
        {
            P3FlurryAnalytics.Instance.ElementDungeon(   P3GameMgr.Instance.account.userLevel                 //유저레벨
                                                        , P3GlobalDatas.currTowerFloor                      //던전층수
                                                        , 1                                                 //게임시작(1고정)
                                                        , 0                                                 //컨티뉴상태(0고정)
                                                        , res.clear_time                                    //클리어 시간
                                                        , System.Convert.ToInt32(SystemSettingMgr.bAutoSkill)//오토플레이 유무
                                                        , System.Convert.ToInt32(P3GlobalDatas.bDungeonNaviOpen)//길찾기 유무
                                                        , sendAuto//배속 진행
                                                        , monsterCount//몬스터 마리 수
                                                        , support_used//구조대원 유무 (없으면 0, 있으면 1, 우주모험 제외)
                                                        , res.gainGold//획득 젬
                                                        , res.gainCash//획득 캐쉬
                                                        , hero4_count//획득 4성 원소석 수
                                                        , hero5_count//획득 5성 원소석 수
                                                        , hero6_count//획득 6성 원소석 수
                                                        );
        }

        //속성 아이템 보급시스템은 따로 설계하도록 인지
        gain_item_mgr.ResetItem();

        // Material boxes become opened reward entries keyed by the box's material index. Only
        // Material rewards get a converted sub type; other kinds keep the entry's default sub
        // type.
        foreach (MaterialBox box in res.materialBox)
        {
            foreach (dralelor.Reward reward in box.reward)
            {
                if (reward.type == dralelor.eRewardType.NONE)
                    continue;

                P3BattleBoxReward p1 = new P3BattleBoxReward();
                p1.iBoxType = box.material_index;
                p1.battleRewardType = (eBattleRewardType)reward.type;
                p1.bOpened = true;
                if (p1.battleRewardType == eBattleRewardType.Material)
                {
                    p1.iSubType = (int)Util.GetMaterialTypeByItemIndex(reward.index);
                }
                p1.iCount = reward.count;
                gain_item_mgr.listBox.Add(p1);
            }
        }

        // A positive super boss index from the server is added to the super boss manager and
        // published globally. Zero leaves both untouched but still overwrites super_boss_index.
        super_boss_index = res.super_boss_index;
        if (super_boss_index > 0)
        {
            P3GameMgr.Instance.superBossMgr.AddSuperBoss(super_boss_index);
            P3GlobalDatas.iSuperBossIndex = super_boss_index;
        }

        int bossAmuletCount = 0;

        // Treasure boxes are converted the same way as in SetEventDungeonResult: NONE rewards are
        // skipped, and material, element and enchant-stone rewards get converted sub types.
        foreach (TreasureBoxReward box in res.treasureBoxReward)
        {
            foreach (dralelor.Reward reward in box.reward)
            {
                if (reward.type == dralelor.eRewardType.NONE)
                    continue;

                P3BattleBoxReward p1 = new P3BattleBoxReward();
                p1.iBoxType = (int)box.box_type;
                p1.battleRewardType = (eBattleRewardType)reward.type;
                p1.bOpened = true;

                if (p1.battleRewardType == eBattleRewardType.Material)
                {
                    p1.iSubType = (int)Util.GetMaterialTypeByItemIndex(reward.index);
                }
                else if (p1.battleRewardType == eBattleRewardType.Element)
                {
                    p1.iSubType = (int)Util.GetElementTypeByItemIndex(reward.index);
                }
                else if (p1.battleRewardType == eBattleRewardType.HeroEnchantStone)
                {
                    p1.iSubType = Util.GetHeroEnchantStoneGradeByItemIndex(reward.index);
                }
                else
                    p1.iSubType = reward.index;
                p1.iCount = reward.count;

                if (p1.battleRewardType == eBattleRewardType.Gold)
                    bossAmuletCount += p1.iCount;
                else if (p1.battleRewardType == eBattleRewardType.BossAmulet)
                    bossAmuletCount += p1.iCount;

                gain_item_mgr.listBox.Add(p1);
            }
        }

        // 젬
        if (res.gainGold > 0)
        {
            // As in the event handler, the server gain becomes the global reward total, while
            // battle_gold is what is added to the gain manager.
            int addSubAmount = P3GlobalBattleDatas._puzzlelogic.battle_gold;

            P3GlobalBattleDatas.total_reward_gold = res.gainGold;
            gain_item_mgr.AddGainGold(addSubAmount);
        }
        // 키 획득
        gain_item_mgr.AddGainSuperBossKey(res.gain_boss_key);
        // 유저 경험치 리워드
        // 출력 전후로 기존 값들의 보정을 해줘야 함으로 사전 백업
        if (res.gainUserExp > 0)
        {
            // Captured before the account exp is replaced by the server total further down;
            // skipped when the floor gave no exp.
            gain_item_mgr.iBackupUserLevel = P3GameMgr.Instance.account.userLevel;
            gain_item_mgr.iBackupUserExp = P3GameMgr.Instance.account.userExp;
            gain_item_mgr.iBackupUserReqExpForLevelUp = P3GameMgr.Instance.account.tiUserLevel.require_exp_for_levelup;
        }
        gain_item_mgr.user_exp = res.gainUserExp;

        // 실제 유저 정보 세팅
        P3GameMgr.Instance.iGold = res.currentGold;

        // Materials from slot 1 up to but not including MATERIAL_MAX are overwritten with server
        // totals. Quest progress is pushed only for slots whose stored count changed, with the new
        // total as the value. A slot going from 12 to 15 reports 15, and an unchanged slot reports
        // nothing.
        for (int i = 1; i < Constants.MATERIAL_MAX; ++i)
        {
            bool IncreasedMaterial = !(P3GameMgr.Instance.aMaterials[i] == res.currentMaterial[i]);

            P3GameMgr.Instance.aMaterials[i] = res.currentMaterial[i];

            // 업데이트 해준 재료에만 한해서 퀘스트 완료시도해줌
            if (IncreasedMaterial)
            {
                P3GlobalEventMgr.Instance.TryUpdateQuestProgress(eQuestReqType.ItemCount, Util.GetItemIndexByMaterialType((eMaterialType)i), P3GameMgr.Instance.aMaterials[i]);
            }
        }

        // Elements follow the same rule: quest progress is sent with the new total only for slots
        // whose count differs from the stored one.
        for (int i = 1; i < Constants.ELEMENT_COUNT; ++i)
        {
            bool IncreasedElement = !(P3GameMgr.Instance.aElements[i] == res.currentElement[i]);

            P3GameMgr.Instance.aElements[i] = res.currentElement[i];

            // 속성석으로 퀘스트 완료를 체크함. 이미 가지고 있는 속성석을 가지고 겟 퀘스트를 처리해버리기 때문에 신규 가지게된것만 따로 체크해줌
            if (IncreasedElement)
            {
                P3GlobalEventMgr.Instance.TryUpdateQuestProgress(eQuestReqType.ItemCount, Util.GetItemIndexByElementType((eElement)i), P3GameMgr.Instance.aElements[i]);
            }
        }

        // Enchant stones, boss keys and exp are replaced without quest checks.
        for (int i = 1; i <= Constants.STONE_MAX; ++i)
        {
            P3GameMgr.Instance.aHeroEnchantStones[i] = res.current_enchant_stone[i];
        }

        P3GameMgr.Instance.iSuperBossSummonKey = res.current_boss_key;

        P3GameMgr.Instance.account.userExp = res.currentUserExp;

        // 층완료 처리
        if (P3GlobalDatas.currTowerType == eTowerType.Normal)
        {
            // For Normal towers the highest cleared floor only moves upward. With 20 stored and
            // clear_floor 21, it becomes 21 and bOpenNextFloor is raised; replaying floor 15
            // leaves both unchanged. Each handled tower type also records whether all monsters on
            // the floor were cleared.
            if (P3GameMgr.Instance.aClearedMaxFloor[(int)eTowerType.Normal] < res.clear_floor)
            {
                P3GlobalDatas.bOpenNextFloor = true;
                P3GameMgr.Instance.aClearedMaxFloor[(int)eTowerType.Normal] = res.clear_floor;
            }

            P3GameMgr.Instance.SetFloorMonsterClearFlag(eTowerType.Normal, P3GlobalDatas.currTowerFloor, res.is_all_clear_monster);
        }
        else if (P3GlobalDatas.currTowerType == eTowerType.Elite)
        {
            // Elite, Week and Element towers keep a per-floor cleared flag indexed by the current
            // floor instead of a maximum.
            P3GameMgr.Instance.aEliteFloorClearFlags[P3GlobalDatas.currTowerFloor] = true;

            P3GameMgr.Instance.SetFloorMonsterClearFlag(eTowerType.Elite, P3GlobalDatas.currTowerFloor, res.is_all_clear_monster);
        }
        else if (P3GlobalDatas.currTowerType == eTowerType.Week)
        {
            P3GameMgr.Instance.aWeekFloorClearFlags[P3GlobalDatas.currTowerFloor] = true;

            P3GameMgr.Instance.SetFloorMonsterClearFlag(eTowerType.Week, P3GlobalDatas.currTowerFloor, res.is_all_clear_monster);
        }
        else if (P3GlobalDatas.currTowerType == eTowerType.Element)
        {
            P3GameMgr.Instance.aElementFloorClearFlags[P3GlobalDatas.currTowerFloor] = true;

            P3GameMgr.Instance.SetFloorMonsterClearFlag(eTowerType.Element, P3GlobalDatas.currTowerFloor, res.is_all_clear_monster);
        }

        // 히어로
        if (res.reward_hero.Count > 0)
        {
            foreach (Hero hero in res.reward_hero)
            {
                if (hero == null)
                    continue;

                P3GameMgr.Instance.NProc_Character(hero);
            }
        }

        gain_item_mgr.iPostHeroCount = res.post_hero_count;

        // Mission completion bits are stored against the dungeon table index, not the floor
        // number.
        P3GameMgr.Instance.floorClearMissionMgr.UpdateClearFlags(P3GlobalDatas.currTowerDungeonTableIndex, res.bit_mission);

        P3PartyMgr partyMgr = P3GameMgr.Instance.partyListMgr.currentPartyMgr;
        // As in the event handler, occupied party slots 1 through 4 are registered with 0 exp
        // before the per-hero gains are reported and summed.
        for (int i = 1; i <= 4; i++)
        {
            if (partyMgr.aMembers[i] != null)
                AddExp(partyMgr.aMemberSNs[i], 0);
        }


        int hero_total_exp = 0;
        for (int i = 0; i < res.hero_exp.Count; i++)
        {
            HeroSimpleExp high = res.hero_exp[i];
            AddExp(high.sn, high.exp);

            hero_total_exp += high.exp;
        }
        SetHeroTotalExp(hero_total_exp);

        int shifterIndex = NewBattleManager.Instance.friend_slot;
        if (shifterIndex != -1)
        {
            NewBattleManager.Instance.GetMemberCharacter(shifterIndex);
        }

        // 시나리오 시즌(던전 타입)/완료 에필로그 인덱스
        P3GlobalDatas.iScenarioEpilogueFromServer = res.now_epilogue;

        foreach (dralelor.Item item in res.reward_item)
        {
            P3Item p3i = new P3Item();
            p3i.Set(item);
            P3GameMgr.Instance.invenMgr.AddItem(p3i);
        }

        // Tutorial counters see the same reward item list before the controller moves to the next
        // floor.
        P3TutorialMgr.ProcCount_BattleEnd(false, res.reward_item);
        // 다음층으로 이동
        _puzzleController.GoToFloorAddAction(true);
    }

    public void CreateMapItem(int index)
    {
        // Adds an element unit prefab under the block at index and renames the block with a
        // _Potion suffix. It then finds that child by the name ElementUnit assigned just below,
        // centres it, stores its ElementEffectMgr as the block's ElementRoot and shows the element
        // tile. The FindChild lookup depends on that assigned name.
        GameObject element_obj = Util.AddPrefabsObject(tileObj_Element, arr_Block[index].transform);
        arr_Block[index].name = string.Format("{0}_Potion", arr_Block[index].name);
        element_obj.name = "ElementUnit";

        if (element_obj != null)
        {
            GameObject element_child = arr_Block[index].gameObject.transform.FindChild("ElementUnit").gameObject;
            element_child.transform.localPosition = Vector3.zero;

            arr_Block[index].ElementRoot = element_child.GetComponent<ElementEffectMgr>();

            arr_Block[index].VisibleElementTile();
        }
    }

    public void AddExp(long sn, int exp)
    {
        // Forwards a hero's exp gain, keyed by hero serial, to the battle reward UI on
        // reward_item_mgr. The result handlers also call this with 0 for party members.
        Debug.Log("add exp [sn]" + sn + "/ [exp]" + exp);

        reward_item_mgr.go_UIReward.GetComponent<UIBattleRewardMgr>().AddExp(sn, exp);
    }

    public void SetHeroTotalExp(int exp)
    {
        reward_item_mgr.go_UIReward.GetComponent<UIBattleRewardMgr>().SetHeroTotalExp(exp);
    }

    public void PuzzleMoveStop()
    {
        puzzle_auto_mgr.MoveStop();
    }

    public void PuzzleAutoTest(int dest)
    {
        // Converts the leader's cell and the target cell to column and row, then asks the auto
        // manager for a normal path between them.
        Vector3 src_pos = GetPosition(naviPos);
        Vector3 dest_pos = GetPosition(dest);

        puzzle_auto_mgr.FindPathForNormal((int)src_pos.x, (int)src_pos.y, (int)dest_pos.x, (int)dest_pos.y);
    }

    public bool FindForShortPath(int x, int y)
    {
        // Path-finding predicate on column and row. It returns false for a cell with no block or
        // with item layer 10 or 11, and true otherwise, including for closed tiles. Coordinates
        // must be on the board, because GetArrayNum does no range check.
        int array_num = GetArrayNum(x, y);

        if (arr_Block[array_num] == null)
            return false;

        if (arr_Block[array_num].itemlayer == 10 ||
            arr_Block[array_num].itemlayer == 11)
        {
            return false;
        }

        return true;
    }
    public bool IsLockTile(int x, int y)
    {
        // Same as FindForShortPath, but also rejects blocks whose IsLocked is set. A true result
        // means the cell is usable.
        int array_num = GetArrayNum(x, y);

        if (arr_Block[array_num] == null)
            return false;

        if (arr_Block[array_num].itemlayer == 10 ||
            arr_Block[array_num].itemlayer == 11 ||
            arr_Block[array_num].IsLocked
            )
        {
            return false;
        }

        return true;
    }
    public bool IsMonsterForFindPath(int x, int y)
    {
        // Stricter variant that also rejects item layers 4 and 5, the two values
        // GetMonsterTypeCheck matches for normal and boss monsters.
        int array_num = GetArrayNum(x, y);

        if (arr_Block[array_num] == null)
            return false;

        if (arr_Block[array_num].itemlayer == 4 ||
            arr_Block[array_num].itemlayer == 5 ||
            arr_Block[array_num].itemlayer == 10 ||
            arr_Block[array_num].itemlayer == 11 ||
            arr_Block[array_num].IsLocked
            )
        {
            return false;
        }

        return true;
    }
    public bool IsEmptyForFindPath(int x, int y)
    {
        // True when the cell has no block or its tile layer is 0. Only a block with a non-zero
        // tile layer counts as not empty.
        int array_num = GetArrayNum(x, y);

        if (arr_Block[array_num] != null)
        {
            if (arr_Block[array_num].tilelayer != 0)
                return false;
        }

        return true;
    }
    public void RollGetSuperBossKey()
    {
        // Rolls for one super boss key unless the player already holds the maximum. The draw runs
        // from 1 to 1000000 and succeeds when drop_superboss_key is at least the draw, so a table
        // value of 2500 succeeds for draws 1 through 2500. A success is only added to
        // gain_item_mgr here.
        if ( P3GameMgr.Instance.iSuperBossSummonKey >= P3Constant.MAX_SUPERBOSS_KEY_COUNT)	// 키 제한 체크
        {
            return;
        }

        int random_num = Util.GetRandom(1, 1000000);

        if (_tiDungeon.drop_superboss_key >= random_num)
        {
            gain_item_mgr.AddGainSuperBossKey(1);
        }
    }
    public void SetSuperBossKey()
    {
        // Resets super_boss_index to 0. If the dungeon's super boss is not owned yet, it rolls a 1
        // to 1000000 draw against superboss_chance; on success the boss is added locally and its
        // index published globally. An already-owned boss leaves the index at 0.
        int index = tiDungeon.super_boss;
        super_boss_index = 0;

        if (!P3GameMgr.Instance.superBossMgr.IsHaveSuperBoss(index))
        {
            int random_num = Util.GetRandom(1, 1000000);

            if (random_num <= tiDungeon.superboss_chance)
            {
                super_boss_index = index;
                P3GameMgr.Instance.superBossMgr.AddSuperBoss(super_boss_index);
                P3GlobalDatas.iSuperBossIndex = super_boss_index;
            }
        }
    }

    /// <summary>
    /// 던전 던전 에니메이션 처리 구문
    /// </summary>
    public void EnterDungeonAni(GameObject targetObjectWhenPlayEnd = null, string targetFuncWhenPlayEnd = null)
    {
        // Locks battle input and starts the entrance UI with the dungeon element, plus the
        // optional object and method name to call when it ends. Music is picked from the table's
        // tower_type: 1 and 7 play Battle, 2 plays HardBattle and 6 plays WeekBattle; any other
        // value leaves the current music playing.
        BattleLock = true;

        uiStartDungeon.Init(_tiDungeon.element_type, targetObjectWhenPlayEnd, targetFuncWhenPlayEnd);
        uiStartDungeon.StartAction();

        switch (_tiDungeon.tower_type)
        {
            case 1:
                P3MusicPlayer.Instance.PlayMusic(eP3MusicType.Battle, true);
                break;
            case 2:
                P3MusicPlayer.Instance.PlayMusic(eP3MusicType.HardBattle, true);
                break;
            case 6:
                P3MusicPlayer.Instance.PlayMusic(eP3MusicType.WeekBattle, true);
                break;
            case 7:
                P3MusicPlayer.Instance.PlayMusic(eP3MusicType.Battle, true);
                break;
            default:
                break;
        }
    }

    public void EnterDungeonAniEnd()
    {
        // 연출 끝나면 락 지워줌
        BattleLock = false;

        puzzle_auto_mgr.IsFloorInReady = true;

        
        // Decoration is loaded here only when is_decoration_load is set; CreateMapTest loads it
        // only while that flag is clear.
        if (is_decoration_load)
        {
            LoadDecoration();
        }
    }

    public void InitMap()
    {
        // Starts a floor. It clears collected rewards, resets the element roll count, decides
        // tutorial mode and sends the floor-in request. ResDungeonFloorIn and
        // InformDungeonFloorInData handle the replies and build the board.
        if (gain_item_mgr != null)
            gain_item_mgr.ResetItem();

        InitBox();

        now_element_count = 0;

        if (PuzzleTutorialMgr.Instance.IsAllPuzzleTutorial())
        {
            PanelTutorialMgr.Instance.ShowTutorialRunning();
            PanelTutorialMgr.Instance.ShowTutorialSkipButton();
        }

        // Tutorial scenario 1 or 2 is requested only on floor 1 or 2, while the puzzle tutorial is
        // running and the matching clear tutorial can still open. Every other case switches the
        // puzzle tutorial off and sends 0.
        int req_scenario = 0;
        if (PuzzleTutorialMgr.Instance.IsAllPuzzleTutorial())
        {
            if (P3TutorialMgr.TryOpenTutorial(eTutorialType.Scenario1_Clear) &&
                _currentfloor == 1)
            {
                // 1 층
                PanelTutorialMgr.currTutorialType = eTutorialType.InputUserNickName;
                req_scenario = 1;

                Debug.Log("Dungeon Tutorial ON : currentfloor = 1");
            }
            else if (P3TutorialMgr.TryOpenTutorial(eTutorialType.Scenario2_Clear) &&
                _currentfloor == 2)
            {
                // 2 층
                PanelTutorialMgr.currTutorialType = eTutorialType.GetPartyMemberA;
                req_scenario = 2;

                Debug.Log("Dungeon Tutorial ON : currentfloor = 2");
            }
            else
            {
                PuzzleTutorialMgr.Instance.TutorialOff();
            }
        }
        else
        {
            PuzzleTutorialMgr.Instance.TutorialOff();
        }

        // When no assist was chosen, supporter serial 0 and false are sent.
        long supporter_user_sn = 0;
        bool supporter_is_hero = false;

        if (P3GlobalDatas.currAssist != null)
        {
            supporter_user_sn = P3GlobalDatas.currAssist.iUserSN;
            supporter_is_hero = P3GlobalDatas.currAssist.bWeekHero;
        }

        BattleNetWork.Instance.ReqDungeonFloorIn(
                (int)P3GlobalDatas.currTowerType,
                _currentfloor,
                supporter_user_sn,
                supporter_is_hero,
                req_scenario
                );
    }

    public void ReqDungeonFloorInNew()
    {
        // Sends the floor-in request for the global current floor rather than _currentfloor. It
        // carries the supporter fields but no tutorial scenario.
        long supporter_user_sn = 0;
        bool supporter_is_hero = false;

        if (P3GlobalDatas.currAssist != null)
        {
            supporter_user_sn = P3GlobalDatas.currAssist.iUserSN;
            supporter_is_hero = P3GlobalDatas.currAssist.bWeekHero;
        }

        BattleNetWork.Instance.ReqDungeonFloorInNew(
                (int)P3GlobalDatas.currTowerType,
                P3GlobalDatas._currTowerFloor,
                supporter_user_sn,
                supporter_is_hero
                );
    }

    public void SetDungeon(int type, int floor, int current_dp)
    {
        // Only the floor argument is kept.
        _currentfloor = floor;
    }

    private int DefaultMoveCount()
    {
        // Copies the dungeon's limit_turn into default_move_count and returns it.
        // InformDungeonFloorInData calls this before CreateMapTest seeds moveCounter from that
        // value.
        default_move_count = _tiDungeon.limit_turn;
        SetMoveCount();

        return default_move_count;
    }

    public GameObject GetDoorObj()
    {
        // Returns the boss door block's object, or null when no block was spawned at door_pos.
        if (arr_Block[door_pos] != null)
        {
            return arr_Block[door_pos].gameObject;
        }

        return null;
    }

    public BlockInterface GetDoorClass()
    {
        if (arr_Block[door_pos] != null)
        {
            return arr_Block[door_pos];
        }

        return null;
    }

    public GameObject GetIndexObj(int index)
    {
        if (arr_Block[index] != null)
        {
            return arr_Block[index].gameObject;
        }

        return null;
    }

    public void MoveDoorEnd()
    {
        // Snaps the door block back to its grid slot using CreateTile's formula. With a TILE_WIDTH
        // of 12, door_pos 30 is column 6, row 2, which gives x 60, y -56 and z 0.03.
        Vector3 test_pos = Vector3.zero;
        Vector3 pos = GetPosition(door_pos);
        test_pos.x = (pos.x * tile_x_width) + -660;
        test_pos.y = (pos.y * tile_y_height) + -282;
        test_pos.z += 0.001f * door_pos;

        GetDoorObj().transform.localPosition = test_pos;
    }

    public void AllRewardItemToInven()
    {
        // One treasure-box quest step is counted when any boxes were collected, whatever their
        // number. gain_item_mgr then moves all rewards into the inventory.
        int cnt = gain_item_mgr.listBox.Count;
        
        if (cnt > 0)
        {
            P3GlobalEventMgr.Instance.TryUpdateQuestProgress(eQuestReqType.GetTresureBox, 1, 1);
        }

        gain_item_mgr.AllRewardItemToInven();
    }

    public void ShowBoxItem(string item_string)
    {
        // Writes the text into the first UILabel found under box_obj; if there is none, nothing is
        // written.
        UILabel lbl = box_obj.GetComponentInChildren<UILabel>();

        if (lbl != null)
            lbl.text = item_string;
    }

    public void ItemReset()
    {
        gain_item_mgr.ResetItem();
    }

    public bool UseDP()
    {
        // 던전 입장에 필요한 dp 체크
        if (P3GameMgr.Instance.iDP >= _tiDungeon.dp)
        {
            // DP 차감
            P3GameMgr.Instance.UpdateDP(P3GameMgr.Instance.iDP - _tiDungeon.dp);
        }
        else
            return false;

        return true;
    }

    public void StartPosInit()
    {
        // Moves the start marker to the leader's cell. If the old start cell still carries item
        // layer 7, it becomes an empty cell (tile layer 0, item layer 12, data EMPTY and NONE).
        // The cell under naviPos then gets layer 7 and STARTPOS. RefillMap runs this before
        // InitDoorData so the STARTPOS search finds the new cell.
        if (arr_Block[door_index] != null && arr_Block[door_index].itemlayer == 7)
        {
            arr_Block[door_index].tilelayer = 0;
            arr_Block[door_index].itemlayer = 12;
            arr_sTiles[door_index].TileLayer_1 = BlockState.EMPTY;
            arr_sTiles[door_index].ItemLayer_2 = BlockState.NONE;
        }

        if (arr_Block[naviPos] != null)
        {
            arr_Block[naviPos].itemlayer = 7;
            arr_Block[naviPos].tilelayer = 0;
            arr_sTiles[naviPos].ItemLayer_2 = BlockState.STARTPOS;
            arr_sTiles[naviPos].TileLayer_1 = BlockState.EMPTY;
        }
    }

    public void RefillMap()
    {
        StartPosInit();
        InitDoorData();

        // Re-covers the board around the new start. Each empty cell with item layer 12 becomes a
        // tile again (tile layer 1, data TILE and NONE), gets a freshly rolled element and is
        // re-initialised. Cells marked with layer 7 are skipped.
        for (int y = 0; y < Constants.TILE_HEIGHT; y++)
        {
            for (int x = 0; x < Constants.TILE_WIDTH; x++)
            {
                int index = GetArrayNum(x, y);

                if (arr_Block[index] == null)
                    continue;

                if (arr_Block[index].tilelayer == 0 &&
                    arr_Block[index].itemlayer == 12)
                {
                    arr_sTiles[index].ItemLayer_2 = BlockState.NONE;
                    arr_sTiles[index].TileLayer_1 = BlockState.TILE;
                    arr_Block[index].tilelayer = 1;
                    RefillTile(index);
                }
            }
        }
    }

    private void InitBox()
    {
        InitBoxPos();
    }

    public void InitBoxPos()
    {
    }

    public int GetBoxGold()
    {
        int i_gold = 0;

        return i_gold;
    }

    private void InitNavi()
    {
        // Needs spawned blocks. It places the navi tile over the start block at z naviPos * 0.001,
        // the same depth step CreateTile gives blocks, registers the start block with the
        // controller and walks the camera with no previous cell.
        if (arr_Block[naviPos] != null)
        {
            Vector3 navi_pos = arr_Block[naviPos].transform.localPosition;
            navi_pos.z = naviPos * 0.001f;

            navi_tile.transform.localPosition = navi_pos;

            _puzzleController.AddNaviPos(GetBlock(naviPos).gameObject);

            CameraWalk(-1);
        }
    }

    public void CameraWalk(int last_navi_pos)
    {
        // Chooses the panel scroll side from the leader's column. With -1 (no previous cell),
        // columns above 6 give is_right false. Otherwise is_right is false when the leader moved
        // to a higher column: column 3 to 4 gives false, and 4 to 3 keeps true.
        bool is_right = true;
        Vector3 p = GetPosition(naviPos);

        if (last_navi_pos == -1)
        {
            if (p.x > 6)
                is_right = false;
        }
        else
        {
            Vector3 last_p = GetPosition(last_navi_pos);
            if (last_p.x < p.x)
                is_right = false;
        }

        puzzle_panel.MovePanel_X(p, is_right); 
    }

    public void ChangeLeader(NewBattleBase battlebase)
    {
        leader_obj = battlebase.gameObject;
    }

    public void InitMonstAni()
    {
        // Starts the board animation of every spawned monster block.
        for (int i = 0; i < 72; i++)
        {
            if (arr_Block[i] != null)
            {
                if (arr_Block[i].IsMonster())
                {
                    arr_Block[i].InitMonsterAniBase();
                }
            }
        }
    }

    public void InitLeaderOnPuzzleBoard()
    {
        // Builds the battle background. When a live character exists, the first one is reparented
        // onto the standing-character anchor as the board leader; its transform is reset, its
        // bones get the puzzle scale and are re-skinned for the character's job, and idle plays.
        // Finally the navi tile is lifted to y 800 and a StartDrop action is queued with its
        // original position, so a tile at y 50 drops from 800 back to 50.
        NewBattleManager.Instance.CreateBattleBackGround();

        if (NewBattleManager.Instance.m_CharsLiveList.Count > 0)
        {
            leader_obj = NewBattleManager.Instance.m_CharsLiveList[0].gameObject;
            leader_obj.transform.parent = navi_standing_character.transform;
            leader_obj.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
            leader_obj.transform.localScale = Vector3.one;
            NewBattleManager.Instance.m_CharsLiveList[0]._Bone.transform.localScale = P3Defines.Game.PUZZLE_CHARACTER_SCALE;
            leader_obj.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);

            NewBattleBase battleBase = navi_standing_character.GetComponentInChildren<NewBattleBase>();

            if (battleBase)
            {
                battleBase.EnableObject(true);
                battleBase.HideFormationEffect();
            }

            P3Character c = (P3Character)battleBase._P3Base;

            // 본 기준은 leader_obj임
            leader_obj.GetComponentInChildren<BoneAnimation>().Stop();
            Util.ChangeHeroBoneTextureWithCharacter(leader_obj.GetComponentInChildren<BoneAnimation>(), c.iJobIndex);
            leader_obj.GetComponentInChildren<BoneAnimation>().Play("idle_01");

            _puzzleController.EnableTeamLevel(true);

            Parametas _parameta = new Parametas();
            _parameta.movePosVector = navi_tile.transform.localPosition;
            navi_tile.transform.localPosition = new Vector3(_parameta.movePosVector.x, 800, _parameta.movePosVector.z);
            _puzzleController._puzzleview.AddAction(PuzzleViewItemState2.StartDrop, navi_tile, null, null, _parameta);
        }
    }

    public void GoToBattle()
    {
        // Moves the leader from the board anchor to the battle character root, if one was set.
        if (leader_obj != null)
        {
            leader_obj.transform.parent = NewBattleManager.Instance.CharacterRoot.transform;
        }
    }

    public void GoToPuzzle()
    {
        _puzzleController.OnBattleEnd(true);
    }

    private void InitMoveCounter()
    {
        moveCounter = default_move_count;
    }

    public bool IsMoveCount()
    {
        if (moveCounter > 0)
            return true;
        else
            return false;
    }

    private IEnumerator CreateMapTest()
    {
        // Coroutine started by name from InformDungeonFloorInData that builds the board over
        // several frames while updating the loading text. It spawns every cell and loads the
        // element background. The decoration is loaded too, unless battle decoration is hidden or
        // is_decoration_load is set. It then places the navi, reveals the start area, seeds
        // moveCounter, sets up the leader, lifts the curtain and queues the prologue, dark-curtain
        // and entrance actions before unlocking clicks.
        string message = string.Empty;
        NewBattleManager.Instance.AddProfileTimer("CreateMapTest()");

        message = string.Format(Util.NSL("맵을 생성중...{0}/{1}", string.Empty), 1, 3);
        PanelBorderMgr.Instance.UpdateLoadingMessage(message, 0.333f);
        yield return null;

        int half = Constants.TILE_TOTAL / 2;

        // 맵 생성
        for (int y = 0; y < Constants.TILE_HEIGHT; y++)
        {
            for (int x = 0; x < Constants.TILE_WIDTH; x++)
            {
                int index = GetArrayNum(x, y);
                CreateTile(index);

                // An extra frame is yielded for each cell whose column times row equals half of
                // TILE_TOTAL. On a 12 by 6 board with 72 cells, the product 36 is hit only at
                // column 9, row 4.
                if (half == y * x)
                {
                    message = string.Format(Util.NSL("맵을 생성중...{0}/{1}", string.Empty), 2, 3);
                    PanelBorderMgr.Instance.UpdateLoadingMessage(message, 0.666f);
                    yield return null;
                }
            }
        }

        message = string.Format(Util.NSL("맵을 생성중...{0}/{1}", string.Empty), 3, 3);
        PanelBorderMgr.Instance.UpdateLoadingMessage(message, 1f);
        yield return null;

        // 속성에 맞게 배경 프리팹을 불러와서 생성해줌
        Debug.Log( "Dungeon Element Type : " + P3GlobalDatas.currTowerFloorElementType + " Map Form Index : " + BattleNetworkLogic.Instance.MapFormIndex);

        // The background prefab name is BG plus the element value as two digits, so an element
        // value of 3 loads BG03. It is parented four levels above tileRoot.
        GameObject backgroundGO = Util.AddPrefabsObject(P3BundleMgr.Instance.m_BattleBundle, "BG"
                + string.Format("{0:D02}", (int)P3GlobalDatas.currTowerFloorElementType), tileRoot.transform.parent.parent.parent.parent);

        // 맵 꾸미기 로딩 처리
		if( !SystemSettingMgr.bBattleDecoHide )
		{
            message = string.Format(Util.NSL("맵을 꾸미는중...{0}/{1}", string.Empty), 1, 2);
            PanelBorderMgr.Instance.UpdateLoadingMessage(message, 0.333f);

			if( !is_decoration_load )
			{
				LoadDecoration();
			}
			yield return null;

            message = string.Format(Util.NSL("맵을 꾸미는중...{0}/{1}", string.Empty), 2, 2);
            PanelBorderMgr.Instance.UpdateLoadingMessage(message, 1f);
		}

        _background = backgroundGO;

        // Depths used for the board layers: background at z 150, back decoration at 100, front
        // decoration at -40.
        if ((bool)_background)
        {
            _background.transform.localPosition = new Vector3(_background.transform.localPosition.x, _background.transform.localPosition.y, 150);
        }

        // Background_Object 전체의 렌더링 순서를 정하는 부분
        if ((bool)_background)
        {
            // 게임 버전
            _background.AddComponent<UIPanel>();

            // 배경에 UI panel을 적용시킨 이유는 토큰 파티클이 배경스프라이트에 출력되도록 하기 위함이다. (배경과 직교 좌표계를 사용하는 파티클들이 배경 스프라이트와의 레이어 문제로 숨겨지지 않도록 하기 위함이다.)
            _background.GetComponent<UIPanel>().widgetsAreStatic = true; // 이 속성값을 true로 하면 각 배경 스프라이트의 draw call이 중구난방으로 되지 않는 문제가 생긴다.
        }

        NewBattleManager.Instance.AddProfileTimer("Last");

        /// 공통 함수들

        InitNavi();
        // Order matters. InitNavi needs the spawned blocks. initBlockPosition needs naviPos and
        // the blocks to link neighbours and reveal the start. InitMoveCounter needs
        // default_move_count, set earlier by DefaultMoveCount.
        initBlockPosition();
        InitMoveCounter();

        // 층입장 연출
        InitLeaderOnPuzzleBoard();

        // 이벤트 호출!(클릭 활성화, BT, 스코어 포커스)
        ScreenCurtain(false);

        _puzzleController._puzzleview.AddAction(PuzzleViewItemState2.ShowScenarioPrologue, null);
        // The DarkScreen action carries the string DarkCurtain, the name of the private method on
        // this object that sets the curtain alpha. Renaming that method breaks this reference.
        _puzzleController._puzzleview.AddAction(PuzzleViewItemState2.DarkScreen, base.gameObject, "DarkCurtain", base.gameObject);

        _puzzleController.EnterDungeonAniWithAddAction();

        _puzzleController.clicklock = false;

        NewBattleManager.Instance.EndProfileTimer("CreateMapTest()");
        yield return null;
    }

    /// <summary>
    /// 배경 꾸미기 로딩
    /// </summary>
    private void LoadDecoration()
    {
        // Loads the back and front decoration prefabs for the floor's element and map form, then
        // applies the map direction. Fire, Wind and Dark parent the back layer four levels above
        // tileRoot and mark it as not scrolling; Water, Land and Light parent it to tileRoot's
        // parent. Prefab names are back or front plus the element and map form as two digits each,
        // so element 2 with form 7 gives back0207.
        Debug.Log("Dungeon Element Type : " + P3GlobalDatas.currTowerFloorElementType + " Map Form Index : " + BattleNetworkLogic.Instance.MapFormIndex);
        Transform parent = null;
        switch( P3GlobalDatas.currTowerFloorElementType )
        {
        case eElement.Fire:
        case eElement.Wind:
        case eElement.Dark:
            //아래 알파 0칸이 나와야함. 해당 숫자는 카메라 Limit X값 0,0,-5비율 따름
            parent = tileRoot.transform.parent.parent.parent.parent;
            bMapDir_BackGoDoNotScroll = true;

            break;

        case eElement.Water:
        case eElement.Land:
        case eElement.Light:
            parent = tileRoot.transform.parent;
            bMapDir_BackGoDoNotScroll = false;
            break;
        }

        GameObject backGO = Util.AddPrefabsObject(P3BundleMgr.Instance.m_BattleBundle, "back"
            + string.Format("{0:D02}{1:D02}", (int)P3GlobalDatas.currTowerFloorElementType, BattleNetworkLogic.Instance.MapFormIndex), parent);
        GameObject frontGO = Util.AddPrefabsObject(P3BundleMgr.Instance.m_BattleBundle, "front"
            + string.Format("{0:D02}{1:D02}", (int)P3GlobalDatas.currTowerFloorElementType, BattleNetworkLogic.Instance.MapFormIndex), tileRoot.transform.parent);

        _backGO = backGO;
        _frontGO = frontGO;

        if ((bool)_backGO)
        {
            _backGO.transform.localPosition = new Vector3(_backGO.transform.localPosition.x, _backGO.transform.localPosition.y, 100);
        }

        if ((bool)_frontGO)
        {
            _frontGO.transform.localPosition = new Vector3(_frontGO.transform.localPosition.x, _frontGO.transform.localPosition.y, -40);
        }

        // The server's map direction decides how the decoration is mirrored; Normal leaves it as
        // loaded.
        switch ((eMapDirection)BattleNetworkLogic.Instance.MapFormDirectionIndex)
        {
            case eMapDirection.Normal:
                MapDir_Normal();
                break;

            case eMapDirection.TopToBottom:
                MapDir_TopToBottom();
                break;

            case eMapDirection.LeftToRight:
                MapDir_LeftToRight();
                break;

            case eMapDirection.LRTB:
                MapDir_LRTB();
                break;
        }
    }

    private void CreateMap()
    {
        // 타일 생성
        for (int y = 0; y < Constants.TILE_HEIGHT; y++)
        {
            for (int x = 0; x < Constants.TILE_WIDTH; x++)
            {
                // Synchronous rebuild used by LoadMap. It spawns any missing blocks and
                // re-initialises existing ones, then loads the background and both decoration
                // layers at once. Unlike CreateMapTest, it has no loading text, does not check the
                // decoration-hide setting and does no navi or leader setup.
                int index = GetArrayNum(x, y);
                CreateTile(index);
            }
        }

        // 속성에 맞게 배경 프리팹을 불러와서 생성해줌
        Debug.Log("Dungeon Element Type : " + P3GlobalDatas.currTowerFloorElementType + " Map Form Index : " + BattleNetworkLogic.Instance.MapFormIndex);


        GameObject backgroundGO = Util.AddPrefabsObject(P3BundleMgr.Instance.m_BattleBundle, "BG"
                + string.Format("{0:D02}", (int)P3GlobalDatas.currTowerFloorElementType), tileRoot.transform.parent.parent.parent.parent);

        Transform parent = null;
        switch( P3GlobalDatas.currTowerFloorElementType )
        {
            case eElement.Fire:
            case eElement.Wind:
            case eElement.Dark:
//아래 알파 0칸이 나와야함. 해당 숫자는 카메라 Limit X값 0,0,-5비율 따름
            parent = tileRoot.transform.parent.parent.parent.parent;
            bMapDir_BackGoDoNotScroll = true;
            break;

            case eElement.Water:
            case eElement.Land:
            case eElement.Light:
            parent = tileRoot.transform.parent;
            bMapDir_BackGoDoNotScroll = false;
            break;
        }

        GameObject MapBG02 = Util.AddPrefabsObject(P3BundleMgr.Instance.m_BattleBundle, "back"
            + string.Format("{0:D02}{1:D02}", (int)P3GlobalDatas.currTowerFloorElementType, BattleNetworkLogic.Instance.MapFormIndex), parent);
        GameObject MapBG03 = Util.AddPrefabsObject(P3BundleMgr.Instance.m_BattleBundle, "front"
            + string.Format("{0:D02}{1:D02}", (int)P3GlobalDatas.currTowerFloorElementType, BattleNetworkLogic.Instance.MapFormIndex), tileRoot.transform.parent);

        _background = backgroundGO;
        _backGO = MapBG02;
        _frontGO = MapBG03;

        // Scroll Background_object 위치 정하는 부분
        if ((bool)_background)
        {
            _background.transform.localPosition = new Vector3(_background.transform.localPosition.x, _background.transform.localPosition.y, 150);
        }

        if ((bool)_backGO)
        {
            _backGO.transform.localPosition = new Vector3(_backGO.transform.localPosition.x, _backGO.transform.localPosition.y, 100);
        }

        if ((bool)_frontGO)
        {
            _frontGO.transform.localPosition = new Vector3(_frontGO.transform.localPosition.x, _frontGO.transform.localPosition.y, -40);
        }

        // 한번에 처리할 수 있도록..
        // 3 가지 라인 : Background / BackGO / FrontGO
        // 4 가지 몬스터 등장 방향 LTR / RTL / TTB / BTT 로 맵 처리 맞게
        
        switch ((eMapDirection)BattleNetworkLogic.Instance.MapFormDirectionIndex)
        {
            // Mirroring uses the same direction switch as LoadDecoration, after the depths above
            // are set.
            case eMapDirection.Normal:
                MapDir_Normal();
                break;

            case eMapDirection.TopToBottom:
                MapDir_TopToBottom();
                break;

            case eMapDirection.LeftToRight:
                MapDir_LeftToRight();
                break;
            
            case eMapDirection.LRTB:
                MapDir_LRTB();
                break;
        }

        // 제일 배경을 만드는 게임 오브젝트
        // 정적 프로브 원인 때문에, DrawCall 을 그리드 시키는 문제 등을 해결하기 위하여, 직접적으로 UIPanel => Draw call 조정을 시도함.
        if ((bool)_background)
        {
            // 게임 버전
            _background.AddComponent<UIPanel>();

            // 배경에 UI panel을 적용시킨 이유는 토큰 파티클이 배경스프라이트에 출력되도록 하기 위함이다. (배경과 직교 좌표계를 사용하는 파티클들이 배경 스프라이트와의 레이어 문제로 숨겨지지 않도록 하기 위함이다.)
            _background.GetComponent<UIPanel>().widgetsAreStatic = true; // 이 속성값을 true로 하면 각 배경 스프라이트의 draw call이 중구난방으로 되지 않는 문제가 생긴다.
        }
    }

    /// <summary>
    /// 맵 좌측으로 상시 이동, AutoScroll클래스에서 이동 전담
    /// </summary>
    private void MapDir_Normal()
    {
        
    }

    /// <summary>
    /// 맵 상하반전
    /// </summary>
    private void MapDir_TopToBottom()
    {
        // Mirrors both decoration layers vertically by negating the root's Y scale, then negates
        // each direct child's Y scale again, so each child's net scale is upright while its
        // placement is mirrored. A child named MoveRoot is not flipped itself: its own children
        // are flipped instead, and its TweenPosition target Y is negated, so a tween to y 40 now
        // heads to y -40.
        if ((bool)_backGO)
        {
            MapDir_ScaleChange(_backGO.transform, 1.0f, -1.0f);
            for (int i = 0; i < _backGO.transform.childCount; ++i)
            {
                if (_backGO.transform.GetChild(i).name.Equals("MoveRoot"))
                {
                    Transform moveRoot = _backGO.transform.GetChild(i);
                    for (int j = 0; j < moveRoot.childCount; ++j)
                    {
                        MapDir_ScaleChange(moveRoot.GetChild(j).transform, 1.0f, -1.0f);
                    }

                    if (moveRoot.GetComponent<TweenPosition>() != null)
                    {
                        TweenPosition tween = moveRoot.GetComponent<TweenPosition>();
                        tween.to = new Vector3(tween.to.x, tween.to.y * (-1.0f), tween.to.z);
                    }
                }
                else
                {
                    MapDir_ScaleChange(_backGO.transform.GetChild(i).transform, 1.0f, -1.0f);
                }
            }
        }

        if ((bool)_frontGO)
        {
            MapDir_ScaleChange(_frontGO.transform, 1.0f, -1.0f);
            for (int i = 0; i < _frontGO.transform.childCount; ++i)
            {
                if (_frontGO.transform.GetChild(i).name.Equals("MoveRoot"))
                {
                    Transform moveRoot = _frontGO.transform.GetChild(i);
                    for (int j = 0; j < moveRoot.childCount; ++j)
                    {
                        MapDir_ScaleChange(moveRoot.GetChild(j).transform, 1.0f, -1.0f);
                    }

                    if (moveRoot.GetComponent<TweenPosition>() != null)
                    {
                        TweenPosition tween = moveRoot.GetComponent<TweenPosition>();
                        tween.to = new Vector3(tween.to.x, tween.to.y * (-1.0f), tween.to.z);
                    }
                }
                else
                {
                    MapDir_ScaleChange(_frontGO.transform.GetChild(i).transform, 1.0f, -1.0f);
                }
            }
        }

        // Water floors also swap the two layers' depths and sorting.
        MapDir_ChangeZ_FrontBack();
    }

    /// <summary>
    /// 맵 좌우반전
    /// </summary>
    private void MapDir_LeftToRight()
    {
        if ((bool)_backGO)
        {
            // Mirrors both layers horizontally by negating only the root X scale; children are not
            // re-flipped. The front layer, plus the back layer when it scrolls, is moved to x =
            // -120 * (12 - camera_x), so camera_x 4 gives -960.
            MapDir_ScaleChange(_backGO.transform, -1.0f, 1.0f);

            if (!bMapDir_BackGoDoNotScroll)
            {
                _backGO.transform.localPosition = new Vector3(-tile_width * (12f - BattleNetworkLogic.Instance.camera_x), 0, _backGO.transform.localPosition.z);
            }
        }

        if ((bool)_frontGO)
        {
            MapDir_ScaleChange(_frontGO.transform, -1.0f, 1.0f);
            _frontGO.transform.localPosition = new Vector3(-tile_width * (12f - BattleNetworkLogic.Instance.camera_x), 0, _frontGO.transform.localPosition.z);
        }
    }

    private void MapDir_LRTB()
    {
        if ((bool)_backGO)
        {
            // Mirrors both layers on both axes and shifts them as MapDir_LeftToRight does. It then
            // re-flips the children on the Y axis only, as MapDir_TopToBottom does, so the
            // children stay mirrored horizontally.
            MapDir_ScaleChange(_backGO.transform, -1.0f, -1.0f);
            if (!bMapDir_BackGoDoNotScroll)
            {
                _backGO.transform.localPosition = new Vector3(-tile_width * (12f - BattleNetworkLogic.Instance.camera_x), 0, _backGO.transform.localPosition.z);
            }

            for (int i = 0; i < _backGO.transform.childCount; ++i)
            {
                if (_backGO.transform.GetChild(i).name.Equals("MoveRoot"))
                {
                    Transform moveRoot = _backGO.transform.GetChild(i);
                    for (int j = 0; j < moveRoot.childCount; ++j)
                    {
                        MapDir_ScaleChange(moveRoot.GetChild(j).transform, 1.0f, -1.0f);
                    }

                    if (moveRoot.GetComponent<TweenPosition>() != null)
                    {
                        TweenPosition tween = moveRoot.GetComponent<TweenPosition>();
                        tween.to = new Vector3(tween.to.x, tween.to.y * (-1.0f), tween.to.z);
                    }
                }
                else
                {
                    MapDir_ScaleChange(_backGO.transform.GetChild(i).transform, 1.0f, -1.0f);
                }
            }
        }

        if ((bool)_frontGO)
        {
            MapDir_ScaleChange(_frontGO.transform, -1.0f, -1.0f);
            _frontGO.transform.localPosition = new Vector3(-tile_width * (12f - BattleNetworkLogic.Instance.camera_x), 0, _frontGO.transform.localPosition.z);

            for (int i = 0; i < _frontGO.transform.childCount; ++i)
            {
                if (_frontGO.transform.GetChild(i).name.Equals("MoveRoot"))
                {
                    Transform moveRoot = _frontGO.transform.GetChild(i);
                    for (int j = 0; j < moveRoot.childCount; ++j)
                    {
                        MapDir_ScaleChange(moveRoot.GetChild(j).transform, 1.0f, -1.0f);
                    }

                    if (moveRoot.GetComponent<TweenPosition>() != null)
                    {
                        TweenPosition tween = moveRoot.GetComponent<TweenPosition>();
                        tween.to = new Vector3(tween.to.x, tween.to.y * (-1.0f), tween.to.z);
                    }
                }
                else
                {
                    MapDir_ScaleChange(_frontGO.transform.GetChild(i).transform, 1.0f, -1.0f);
                }
            }
        }

        MapDir_ChangeZ_FrontBack();
    }

    private void MapDir_ScaleChange(Transform t, float x, float y)
    {
        // Multiplies the current scale rather than setting it, so two calls with -1 restore the
        // original.
        t.localScale = new Vector3(t.localScale.x * x, t.localScale.y * y, t.localScale.z);
    }

    private void MapDir_ChangeZ_FrontBack()
    {
        // Only Water floors with both layers present are changed. The z values of front and back
        // are swapped, then the front sprites go into the back sorting range and the back sprites
        // to order 0.
        if (P3GlobalDatas.currTowerFloorElementType == eElement.Water)
        {
            if ((bool)_frontGO && (bool)_backGO)
            {
                float temp = _frontGO.transform.localPosition.z;
                _frontGO.transform.localPosition = new Vector3(_frontGO.transform.localPosition.x, _frontGO.transform.localPosition.y, _backGO.transform.localPosition.z);
                _backGO.transform.localPosition = new Vector3(_backGO.transform.localPosition.x, _backGO.transform.localPosition.y, temp);

                MapDir_SetSpriteOrderInLayer(_frontGO, eMapObjectSortingLayer.Back);
                MapDir_SetSpriteOrderInLayer(_backGO, eMapObjectSortingLayer.Front);
            }
        }
    }

    private void MapDir_SetSpriteOrderInLayer(GameObject go, eMapObjectSortingLayer layer)
    {
        // Recurses through the hierarchy and changes only leaf objects, those with no children; a
        // SpriteRenderer on an object that has children is left alone. Front sets order 0. Back
        // maps an order to -10000 plus its remainder mod 10000, so 25 becomes -9975, and because
        // C# keeps the dividend's sign, -3 becomes -10003.
        if (go == null)
            return;

        for (int i = 0; i < go.transform.childCount; ++i)
        {
            GameObject pGO = go.transform.GetChild(i).gameObject;
            if (pGO.transform.childCount > 0)
            {
                MapDir_SetSpriteOrderInLayer(pGO, layer);
            }
            else
            {
                SpriteRenderer renderer = pGO.GetComponent<SpriteRenderer>();
                if ((bool)renderer)
                {
                    switch (layer)
                    {
                        case eMapObjectSortingLayer.Front:
                            renderer.sortingOrder = 0;
                            break;

                        case eMapObjectSortingLayer.Back:
                            renderer.sortingOrder = -10000 + (renderer.sortingOrder % 10000);
                            break;
                    }
                }
            }
        }
    }
    private enum eMapObjectSortingLayer
    {
        Front,
        Back,
    };

    public void ResetMap()
    {
        // Clears the current floor. The boss effect is reparented first, then the monster list and
        // tile data are reset and the remaining blocks are destroyed. Background and decoration
        // are destroyed immediately rather than at the end of the frame.
        ReturnBossMobEffect();

        monster_block.Clear();

        Reset_Tiles();
        Reset_Block();

        if ((bool)_background)
            DestroyImmediate(_background);

        if ((bool)_backGO)
            DestroyImmediate(_backGO);

        if ((bool)_frontGO)
            DestroyImmediate(_frontGO);
    }

    public void GetNewMap(int type, int floor, int current_dp, eElement elementType, int iMapFormIndex, int iMapFormDirectionIndex)
    {
        // Map-design entry. It publishes the element, map form and direction to the test globals,
        // switches to edit mode, then runs the normal floor start, so the board comes from the
        // server data.
        P3GlobalBattleDatas.bMapDesignTest = true;
        P3GlobalBattleDatas.elementType = elementType;
        P3GlobalBattleDatas.iMapFormIndex = iMapFormIndex;
        P3GlobalBattleDatas.iMapFormDirectionIndex = iMapFormDirectionIndex;

        P3GlobalDatas.currTowerFloorElementType = elementType;

        map_edit_mode = true;
        SetDungeon(type, floor, current_dp);
        InitFloor();
        InitMap();
    }

    public void LoadMap(eElement elementType, int iMapFormIndex, int iMapFormDirectionIndex)
    {
        // Changes only the look of the current board. It stores element, map form and direction,
        // destroys the background and decoration immediately, and rebuilds them with CreateMap.
        P3GlobalDatas.currTowerFloorElementType = elementType;
        BattleNetworkLogic.Instance.MapFormIndex = iMapFormIndex;
        BattleNetworkLogic.Instance.MapFormDirectionIndex = iMapFormDirectionIndex;

        if ((bool)_background)
            DestroyImmediate(_background);

        if ((bool)_backGO)
            DestroyImmediate(_backGO);

        if ((bool)_frontGO)
            DestroyImmediate(_frontGO);

        CreateMap();
    }

    private void DarkCurtain(float val)
    {
        // Sets the black curtain sprite's alpha. At 0 or below it also moves the curtain to z 1000
        // through ScreenCurtain(false). The DarkScreen action queued in CreateMapTest refers to
        // this method by name.
        UISprite s = SpriteBlockBG.GetComponent<UISprite>();
        s.color = new Color(0.0f, 0.0f, 0.0f, val);

        if( val <= 0.0f )
            ScreenCurtain(false);
    }

    private void ScreenCurtain(bool val)
    {
        // true brings the curtain forward to z -1500; false sends it back to z 1000.
        if (val)
            SpriteBlockBG.transform.localPosition = new Vector3(0.0f, 0.0f, -1500);
        else
            SpriteBlockBG.transform.localPosition = new Vector3(0.0f, 0.0f, 1000);
    }

    public void ResDungeonFloorIn(object _res)
    {
        // First server reply of a floor. When online, it syncs the speed sprite and re-sends the
        // chosen battle speed through the event or tower request. It then stores the prologue
        // index and decodes the tiles. It must arrive before InformDungeonFloorInData, whose data
        // relies on the tile states and footprint limit set here.
        if (BattleNetWork.Instance.IsConnectOnline())
        {
            if (P3GlobalDatas.scriptUIBattleTop != null)
            {
                P3GlobalDatas.scriptUIBattleTop.UpdateGameSpeedSprite_NoSendPacket();
            }

            if (P3GlobalDatas.IsEventDungeon())
            {
                BattleNetWork.Instance.ReqEventDungeonBattleSpeed((int)P3GlobalDatas.GetGameSpeedForBattle());
            }
            else
            {
                BattleNetWork.Instance.ReqDungeonBattleSpeed((int)P3GlobalDatas.GetGameSpeedForBattle(), P3GlobalDatas.currTowerType);
            }
        }

        P3GlobalDatas.iScenarioPrologueFromServer = ((ClientResDungeonFloorIn)_res).now_prologue;

        NewBattleManager.Instance.AddProfileTimer("ResDungeonFloorIn");
        CreateTileDataForServer(_res);
        NewBattleManager.Instance.EndProfileTimer("ResDungeonFloorIn");
    }

    public void InformDungeonFloorInData(object _res)
    {
        // Second reply. It adds monsters, items and chests to the decoded tiles, finds the door
        // and start cells and reads the turn count from the table. It starts CreateMapTest by
        // name, so the board is built over the following frames rather than before this method
        // returns.
        NewBattleManager.Instance.AddProfileTimer("InformDungeonFloorInData");
        NewBattleManager.Instance.AddProfileTimer("CreatePuzzleDataForServer");
        CreatePuzzleDataForServer(_res);
        NewBattleManager.Instance.EndProfileTimer("CreatePuzzleDataForServer");

        InitPos();
        DefaultMoveCount();

        NewBattleManager.Instance.AddProfileTimer("CreateMap");
        StartCoroutine("CreateMapTest");
        NewBattleManager.Instance.EndProfileTimer("CreateMap");
    }

    private void initBlockPositionUnit(int pos)
    {
        // Flags one block as initially raised, lights it and refreshes its arrows. The leader's
        // own cell is also added to Tracks with a footprint, without spending the counter.
        if (arr_Block[pos] != null)
        {
            arr_Block[pos].InitUpBlockFlag = true;
            arr_Block[pos].GreenLightOn();
            UpdateBlockArrow(pos);


            if (pos == naviPos)
            {
                Tracks.Add(naviPos);
                AddFootPrint(naviPos);
            }
        }
    }

    void AllGreenLightValue()
    {
        for (int i = 0; i < 72; i++)
        {
            if (arr_Block[i] != null)
            {
                arr_Block[i].GreenLightOff();
            }
        }

    }

    void AllGreenLightOff()
    {
        for (int i = 0; i < 72; i++)
        {
            if (arr_Block[i] != null)
            {
                arr_Block[i].GreenLightOff();
            }
        }
    }

    private void initBlockPosition()
    {
        // Sets up the board around the start. With BORDER 12, a start at index 23 is in column 11,
        // so only left, up and down are lit, plus their diagonals with 8-path; index 0 gets only
        // right and up. Every block not flagged as raised is then lowered. Chest cells are raised
        // again when the treasure view is on, and the door cell is forced open outside edit mode.
        int BORDER = 12;

        AllGreenLightOff();

        //각 블랙들은 서로 길찾기를 위해, 연결링크를 만들어줌
        SetAllBlockLink();
        initBlockPositionUnit(naviPos);

        //상하좌우 우선로직을 발동하기 위해,가장골칫덩어리인 Edge문제를 체크함
        bool HasLeft = (naviPos % BORDER != 0) && (naviPos - 1 > -1);
        bool HasRight = (naviPos % BORDER != BORDER - 1) && (naviPos + 1 < 72);
        bool HasUp = (naviPos + BORDER < 72);
        bool HasDown = (naviPos - BORDER > -1);

        //시계방향으로 종축-> 횡축 우선 로직 발동
        if (HasRight)
        {
            initBlockPositionUnit(naviPos + 1);

            //대각선 8패스이므로, 대각선을 추가로 켜줌
            if (P3GlobalDatas.Use8Path)
            {
                if (HasUp == true)
                {
                    initBlockPositionUnit(naviPos + 1 + BORDER);
                }

                if (HasDown == true)
                {
                    initBlockPositionUnit(naviPos + 1 - BORDER);
                }
            }
        }

        if (HasLeft)
        {
            initBlockPositionUnit(naviPos - 1);
            //대각선 8패스이므로, 대각선을 추가로 켜줌
            if (P3GlobalDatas.Use8Path)
            {
                if (HasUp == true)
                {
                    initBlockPositionUnit(naviPos - 1 + BORDER);
                }

                if (HasDown == true)
                {
                    initBlockPositionUnit(naviPos - 1 - BORDER);
                }
            }
        }

        if (HasUp)
        {
            initBlockPositionUnit(naviPos + BORDER);
        }

        if (HasDown)
        {
            initBlockPositionUnit(naviPos - BORDER);
        }


        // Each block not already raised is lowered and counted in TotalMoveCounter. In edit mode
        // every block is marked raised, so none is lowered.
        for (int i = 0; i < 72; i++)
        {
            if (arr_Block[i] != null)
            {
                if (map_edit_mode)
                    arr_Block[i].GetIsUpBlock = true;

                if (!arr_Block[i].GetIsUpBlock)
                {
                    arr_Block[i].InitUpBlockFlag = true;
                    arr_Block[i].DownBlock();
                    TotalMoveCounter++;
                }
            }
        }


        // With the treasure view on, hidden chest cells are raised, recognised by their item-layer
        // sprite name.
        if (P3GlobalDatas.TreasureViewOn == true)
        {
            for (int i = 0; i < 72; i++)
            {
                if (arr_Block[i] != null)
                {
                    if (arr_Block[i].GetIsUpBlock == false)
                    {
                        string st = MapUtil.GetItemLayerSpriteName(arr_Block[i].tileinfo.ItemLayer_2);
                        if (st.Equals("_CHESTBOX"))
                        {
                            arr_Block[i].UpBlock();
                        }
                    }
                }
            }
        }

        // 시작타일 오픈
        if (!map_edit_mode)
            arr_Block[door_pos].UpBlock();

        // oldMoveCounter is written to the debug log for comparison. Beyond floor 3 it is the path
        // length to the boss plus 20% of the hidden-block count, truncated: a path of 10 with 30
        // hidden blocks gives 16. The live budget is then set to LimitMoveCounter from the map
        // table and shown in the bottom panel.
        int oldMoveCounter = TotalMoveCounter;
        if (_currentfloor > 3)
            oldMoveCounter = GetLengthToBoss() + (int)(TotalMoveCounter * 0.2f);

        TotalMoveCounter = LimitMoveCounter;
        Debug.Log("Move Count Diff : map_index = " + BattleNetworkLogic.Instance.MapFormIndex + " old = " + oldMoveCounter + " new = " + TotalMoveCounter);
        goPanel_UI_Battle_Bottom.GetComponent<PanelUIBattleBottomMgr>().UpdateMoveCounter(TotalMoveCounter, LimitMoveCounter);
    }

    public void IncreaseMoveCounter()
    {
        {
            // 이동한 수만큼 증가 및 갱신
            TotalMoveCounter++;
            // Adds one footprint to the budget and refreshes the bottom panel.
            goPanel_UI_Battle_Bottom.GetComponent<PanelUIBattleBottomMgr>().UpdateMoveCounter(TotalMoveCounter, LimitMoveCounter);
        }
    }

    private void SetBase4PathLink(int i, ref GameObject my_left_block, ref GameObject my_down_block, ref GameObject my_right_block, ref GameObject my_up_block)
    {
        // Finds the four orthogonal neighbour objects of cell i on the 12-wide, 72-cell board, or
        // null at an edge or an empty slot. Up is i + 12 and down is i - 12. Cell 11 has no right
        // neighbour, cell 60 no up and cell 5 no down.
        const int BOARD_WIDTH = 12;

        //좌측
        if (i % BOARD_WIDTH != 0 && arr_Block[i - 1] != null)
        {
            my_left_block = arr_Block[i - 1].gameObject;
        }
        else
        {
            my_left_block = null;
        }

        //위쪽
        if (i < (72 - BOARD_WIDTH) && arr_Block[i + BOARD_WIDTH] != null)
        {
            my_up_block = arr_Block[i + BOARD_WIDTH].gameObject;
        }
        else
        {
            my_up_block = null;
        }

        //우측
        if (i % BOARD_WIDTH != (BOARD_WIDTH - 1) && arr_Block[i + 1] != null)
        {
            my_right_block = arr_Block[i + 1].gameObject;
        }
        else
        {
            my_right_block = null;
        }

        //아래쪽
        if (i >= BOARD_WIDTH && arr_Block[i - BOARD_WIDTH] != null)
        {
            my_down_block = arr_Block[i - BOARD_WIDTH].gameObject;
        }
        else
        {
            my_down_block = null;
        }
    }

    private void SetAdvence4PathLink(int i, ref GameObject my_left_up_block, ref GameObject my_right_up_block, ref GameObject my_right_down_block, ref GameObject my_left_down_block)
    {
        // Diagonal counterpart. All four outputs start null, and a diagonal is set only when both
        // of its axes exist and a block is there. For example, cell 0 can only get its up-right
        // neighbour, cell 13.
        const int BOARD_WIDTH = 12;

        bool HasLeft = (i % BOARD_WIDTH) != 0;
        bool HasRight = (i % BOARD_WIDTH) != (BOARD_WIDTH - 1);
        bool HasUp = i < (72 - BOARD_WIDTH);
        bool HasDown = i >= BOARD_WIDTH;

        //아군들의 대각선 방향 위치 세팅
        my_left_up_block = my_right_up_block = my_right_down_block = my_left_down_block = null;

        if (HasLeft)
        {
            if (HasUp == true && (arr_Block[i - 1 + BOARD_WIDTH] != null))
            {
                my_left_up_block = arr_Block[i - 1 + BOARD_WIDTH].gameObject;
            }

            if (HasDown == true && (arr_Block[i - 1 - BOARD_WIDTH] != null))
            {
                my_left_down_block = arr_Block[i - 1 - BOARD_WIDTH].gameObject;
            }
        }



        if (HasRight)
        {
            if (HasUp == true && (arr_Block[i + 1 + BOARD_WIDTH] != null))
            {
                my_right_up_block = arr_Block[i + 1 + BOARD_WIDTH].gameObject;
            }

            if (HasDown == true && (arr_Block[i + 1 - BOARD_WIDTH] != null))
            {
                my_right_down_block = arr_Block[i + 1 - BOARD_WIDTH].gameObject;
            }
        }


    }

    //길찾기를 위해 인접 타일을 연결만시켜줌
    void SetAllBlockLink()
    {
        // Gives each spawned block its neighbour objects for arrows and path finding, and the
        // dungeon element for arrow styling. The diagonal outputs are filled, and passed on, only
        // when 8-path movement is on.
        GameObject my_left_block = null, my_down_block = null, my_right_block = null, my_up_block = null;
        GameObject my_left_up_block = null, my_right_up_block = null, my_right_down_block = null, my_left_down_block = null;

        for (int i = 0; i < 72; i++)
        {
            SetBase4PathLink(i, ref my_left_block, ref my_down_block, ref my_right_block, ref my_up_block);

            if (P3GlobalDatas.Use8Path == true)
            {
                SetAdvence4PathLink(i, ref my_left_up_block, ref my_right_up_block, ref my_right_down_block, ref my_left_down_block);
            }

            if (arr_Block[i] != null)
            {
                arr_Block[i].ArrowMgr.LinkArrow(arr_Block[i], my_left_block, my_up_block, my_right_block, my_down_block);

                if (P3GlobalDatas.Use8Path == true)
                {
                    arr_Block[i].ArrowMgr.LinkArrowAdv(arr_Block[i], my_left_up_block, my_right_up_block, my_right_down_block, my_left_down_block);
                }

                arr_Block[i].ArrowMgr.SetElement(_tiDungeon.element_type);
            }
        }
    }

    private bool IsNaviAround(int i)
    {
        // True for the leader's cell and its orthogonal neighbours, plus the four diagonals when
        // 8-path is on. Left and right neighbours are dropped at row edges. Up and down have no
        // range check, because callers pass board indices.
        bool result = false;

        const int BOARD_WIDTH = 12;

        //우측
        bool HasRight = false;
        bool HasLeft = false;

        if (naviPos % BOARD_WIDTH < (BOARD_WIDTH - 1))
        {
            HasRight = true;
        }

        if (naviPos % BOARD_WIDTH > 0)
        {
            HasLeft = true;
        }

        if (i == naviPos)
        {
            result = true;
        }
        else if (HasRight == true && i == (naviPos + 1))
        {
            result = true;
        }
        else if (HasLeft == true && i == (naviPos - 1))
        {
            result = true;
        }
        else if (i == (naviPos + BOARD_WIDTH))
        {
            result = true;
        }
        else if (i == (naviPos - BOARD_WIDTH))
        {
            result = true;
        }

        //3분열 체크
        if (P3GlobalDatas.Use8Path == true)
        {
            if (HasRight == true)
            {
                if (i == (naviPos + 1 + BOARD_WIDTH))
                {
                    result = true;
                }
                else if (i == (naviPos + 1 - BOARD_WIDTH))
                {
                    result = true;
                }
            }

            if (HasLeft == true)
            {
                if (i == (naviPos - 1 + BOARD_WIDTH))
                {
                    result = true;
                }
                else if (i == (naviPos - 1 - BOARD_WIDTH))
                {
                    result = true;
                }
            }

        }


        return result;
    }

    public IEnumerator BlockOutProc()
    {
        // Coroutine that hides the board again except around the leader. Each block's arrows are
        // cleared. Each raised block that is neither next to the leader nor on item layer 5 is
        // lowered, with a yield after each one so they drop at least a frame apart. Arrows around
        // the leader are redrawn at the end.
        for (int i = 0; i < 72; i++)
        {
            if (arr_Block[i] != null)
            {
                UpdateBlockArrowUnitOff(i);

                if (arr_Block[i].GetIsUpBlock == true && IsNaviAround(i) == false && arr_Block[i].itemlayer != 5)
                {


                    arr_Block[i].DownBlock();
                    yield return new WaitForSeconds(0);

                }
            }
        }

        for (int i = 0; i < 72; i++)
        {
            if (IsNaviAround(i) == true)
            {
                UpdateBlockArrow(i);
            }
        }
    }

    public IEnumerator BlockSheepWallProc()
    {
        // Raises every hidden block, yielding after each one. BlockSheepWall below does the same
        // in a single frame.
        for (int i = 0; i < 72; i++)
         {
             if( arr_Block[i] != null && arr_Block[i].GetIsUpBlock == false)
             {
                 arr_Block[i].UpBlock();
                 yield return new WaitForSeconds(0);
             }
         }
    }

    public void BlockSheepWall()
    {
        for (int i = 0; i < 72; i++)
        {
            if (arr_Block[i] != null && arr_Block[i].GetIsUpBlock == false)
            {
                arr_Block[i].UpBlock();
            }
        }
    }

    public void AllBlockUp()
    {
        // Reveals the whole board while keeping some cells unusable. Every hidden block except the
        // door, and every monster or chest cell, is locked first. Then hidden blocks are raised,
        // with arrows and the counter display refreshed.
        for (int i = 0; i < 72; i++)
        {
            if (arr_Block[i] != null)
            {
                if (i != door_pos && !arr_Block[i].GetIsUpBlock)
                {
                    arr_Block[i].LockBlock();
                }

                if (arr_Block[i].tileinfo.ItemLayer_2 == BlockState.MONSTER)
                {
                    arr_Block[i].LockBlock();
                }

                if (arr_Block[i].tileinfo.ItemLayer_2 == BlockState.CHEST)
                {
                    arr_Block[i].LockBlock();
                }

                if (!arr_Block[i].GetIsUpBlock)
                {
                    arr_Block[i].UpBlock();
                    UpdateBlockArrow(i);
                    goPanel_UI_Battle_Bottom.GetComponent<PanelUIBattleBottomMgr>().UpdateMoveCounter(TotalMoveCounter, LimitMoveCounter);
                }
            }
        }
    }

    public void UpdateBlockPositionUnit(int pos)
    {
        // 잘못된 인덱스값에 대한 방어코드 추가
        if (pos < 0 || pos >= 72)
            return;


        if (arr_Block[pos] != null)
        {

            if (arr_Block[pos].GetIsUpBlock == false && TotalMoveCounter > 0)
            {
                arr_Block[pos].UpBlock(BlockUpDelayTime);
                UpdateBlockArrow(pos);
                BlockUpDelayTime = BlockUpDelayTime + BlockUpDelayTick;
            }
            else if (arr_Block[pos].GetIsUpBlock == false && TotalMoveCounter < 1 && P3GlobalDatas.UseMoveDebufSystem == true)
            {
                arr_Block[pos].UpBlock(BlockUpDelayTime);
                UpdateBlockArrow(pos);
                BlockUpDelayTime = BlockUpDelayTime + BlockUpDelayTick;

            }

            arr_Block[pos].GreenLightOn();


            if (arr_Block[pos].GetIsUpBlock == true)
            {
                UpdateBlockArrow(pos);
            }

        }

    }

    private void UpdateBlockArrowUnitOff(int pos)
    {
        // 잘못된 인덱스값에 대한 방어코드 추가
        if (pos < 0 || pos >= 72)
            return;


        if (arr_Block[pos] != null)
        {
            arr_Block[pos].UpdateArrow(DirectionArrowMgr.Direction.eCenter, false, arr_Block[pos]);
            arr_Block[pos].IsGreenLightOn = false;
        }
    }

    private void UpdateBlockUnArrowUnit(int pos)
    {
        // 잘못된 인덱스값에 대한 방어코드 추가
        if (pos < 0 || pos >= 72)
            return;


        if (arr_Block[pos] != null && arr_Block[pos].GetIsUpBlock == true)
        {
            arr_Block[pos].UpdateArrow(DirectionArrowMgr.Direction.eCenter, false, arr_Block[pos]);
        }
    }

    private void UpdateBlockArrowUnit(int pos1, DirectionArrowMgr.Direction dir1, int pos2, DirectionArrowMgr.Direction dir2)
    {
        // 잘못된 인덱스값에 대한 방어코드 추가
        if (pos2 < 0 || pos2 >= 72)
            return;


        if (arr_Block[pos1] != null)
        {
            arr_Block[pos1].UpdateArrow(dir1, true, arr_Block[pos2]);
        }
    }

    private void UpdateBlockArrow(int pos)
    {
        // Runs every direction from eCenter up to eMaxSize through UpdateArrow on the block
        // itself. It then clears the centre arrow on the cell and its eight raw-index neighbours:
        // pos plus or minus 1, plus or minus 12, and the four sums. Out-of-board indices are
        // dropped by the range check.
        int BORDER = 12;

        //찌꺼기 화살표 갱신 처리를 위해서, 모든 Arrow on off 구문 실행을 통과시켜야
        //역방향으로 이동시, 순방향 화살표 끄고 켜주는데 실패하나, 찌꺼기처럼 역방향 화살표 둘 중 하나가 바뀌어 거의 항상 실패가 뜸
        //일단안전한 갱신 보장을 위해, 모두 화살표 대상 범위 갱신작업을 무조건 실행시키자.

        //지금은 대각선 화살표들이 off/소멸 되기 전에 위치가 바껴서 소멸 신청을 못함
        //이경우, 중앙(pos)위치의 대각선 화살표 아우라만 비춤을 제외하고는 모두 소멸됨
        for (DirectionArrowMgr.Direction i = DirectionArrowMgr.Direction.eCenter; i < DirectionArrowMgr.Direction.eMaxSize; ++i)
        {
            UpdateBlockArrowUnit(pos, i, pos, i);
        }

        //8분열 대각선 화살표 소멸 처리
        UpdateBlockUnArrowUnit(pos);

        UpdateBlockUnArrowUnit(pos + 1);
        UpdateBlockUnArrowUnit(pos - 1);

        UpdateBlockUnArrowUnit(pos + BORDER);
        UpdateBlockUnArrowUnit(pos - BORDER);

        UpdateBlockUnArrowUnit(pos + 1 + BORDER);
        UpdateBlockUnArrowUnit(pos + 1 - BORDER);
        UpdateBlockUnArrowUnit(pos - 1 + BORDER);
        UpdateBlockUnArrowUnit(pos - 1 - BORDER);
    }

    bool IsHaveGreenLightOff(int last_navi_pos, int navi_pos, int i)
    {
        // Decides whether a lit cell i should go dark after the leader moved from last_navi_pos to
        // naviPos. heading_dir is the old position minus the new one, and next_dir is i relative
        // to the old position. A cell is switched off when it lies on the far side of the old
        // position from the move. Moving right from 30 to 31 gives heading -1, so cells 29, 17 and
        // 41 (offsets -1, -13, +11) go dark. Any other heading switches nothing off.
        bool bResult = false;

        int heading_dir = last_navi_pos - navi_pos;
        int next_dir = i - last_navi_pos;

        switch (heading_dir)
        {
            case 1:
                if (next_dir == 1 || next_dir == -11 || next_dir == 13)
                    bResult = true;
                break;

            case -1:
                if (next_dir == -1 || next_dir == -13 || next_dir == 11)
                    bResult = true;
                break;

            case -12:
                if (next_dir == -12 || next_dir == -11 || next_dir == -13)
                    bResult = true;
                break;

            case 12:
                if (next_dir == 12 || next_dir == 13 || next_dir == 11)
                    bResult = true;
                break;

            case -11:
                if (next_dir == 1 || next_dir == -11 || next_dir == 13 ||
                        next_dir == -12 || next_dir == -13)
                    bResult = true;
                break;

            case 13:
                if (next_dir == 1 || next_dir == -11 || next_dir == 13 ||
                        next_dir == 12 || next_dir == 11)
                    bResult = true;
                break;

            case -13:
                if (next_dir == -1 || next_dir == -13 || next_dir == 11 ||
                        next_dir == -12 || next_dir == -11)
                    bResult = true;
                break;

            case 11:
                if (next_dir == -1 || next_dir == -13 || next_dir == 11 ||
                        next_dir == 12 || next_dir == 13)
                    bResult = true;
                break;

            default:
                bResult = false;
                break;
        }

        return bResult;
    }

    // 그린 라이트 끄는 조건
    public void UpdateBlockPosition(int last_navi_pos)
    {
        // Called after the leader steps from last_navi_pos to naviPos. With 8-path on, it first
        // darkens stale lights using IsHaveGreenLightOff. It then resets the stagger delay and
        // reveals the neighbours, with diagonals only under 8-path. A first visit adds the cell to
        // Tracks, greys its footprint and spends one footprint: 5 becomes 4, with LastMoveCounter
        // 5. At 1 the footprint tutorial may start, and below 0 is_movecount_leak is set. A
        // revisit costs nothing and only syncs LastMoveCounter.
        int BORDER = 12;

        //상하좌우 우선로직을 발동하기 위해,가장골칫덩어리인 Edge문제를 체크함
        bool HasRight = (naviPos % BORDER != BORDER - 1) && (naviPos + 1 < 72);
        bool HasLeft = (naviPos % BORDER != 0) && (naviPos - 1 > -1);
        bool HasUp = (naviPos + BORDER < 72);
        bool HasDown = (naviPos - BORDER > -1);



        // 8 Path 연출 처리를 못한 그린라이트 끄기
        if (P3GlobalDatas.Use8Path == true)
        {
            for (int i = 0; i < 72; i++)
            {
                if (arr_Block[i] != null)
                {
                    if (arr_Block[i].IsGreenLightOn == true)
                    {
                        if (IsHaveGreenLightOff(last_navi_pos, naviPos, i))
                        {
                            arr_Block[i].GreenLightOff();
                        }
                    }
                }
            }
        }

        BlockUpDelayTime = 0.0f;

        //조건부 자동 처리 하기
        if (HasRight)
        {
            UpdateBlockPositionUnit(naviPos + 1);
        }

        if (HasLeft)
        {
            UpdateBlockPositionUnit(naviPos - 1);
        }

        if (HasUp)
        {
            UpdateBlockPositionUnit(naviPos + BORDER);
        }

        if (HasDown)
        {
            UpdateBlockPositionUnit(naviPos - BORDER);
        }

        //3분열 체크
        if (P3GlobalDatas.Use8Path == true)
        {
            if (HasRight)
            {
                if (HasUp == true)
                {
                    UpdateBlockPositionUnit(naviPos + 1 + BORDER);
                }

                if (HasDown == true)
                {
                    UpdateBlockPositionUnit(naviPos + 1 - BORDER);
                }
            }

            if (HasLeft)
            {
                if (HasUp == true)
                {
                    UpdateBlockPositionUnit(naviPos - 1 + BORDER);
                }

                if (HasDown == true)
                {
                    UpdateBlockPositionUnit(naviPos - 1 - BORDER);
                }
            }
        }


        if (Tracks.IndexOf(naviPos) < 0)
        {
            Tracks.Add(naviPos);

            if (arr_Block[naviPos].footPrint)
            {
                arr_Block[naviPos].footPrint.SetColor(new Color(0.5f, 0.5f, 0.5f, 1.0f));
                arr_Block[naviPos].footPrint.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            }

            LastMoveCounter = TotalMoveCounter;
            TotalMoveCounter--;
            goPanel_UI_Battle_Bottom.GetComponent<PanelUIBattleBottomMgr>().UpdateMoveCounter(TotalMoveCounter, LimitMoveCounter);

            if (TotalMoveCounter == 1 && !P3TutorialMgr.GetTutorialBoolFlag(eTutorialBoolType.FootStep))
            {
                PuzzleTutorialMgr.Instance.FootPrint_Tutorial_Start();
            }

            if ( TotalMoveCounter < 0 )
            {
                is_movecount_leak = true;
            }
        }
        else
        {
            LastMoveCounter = TotalMoveCounter;
        }


    }

    private void AddFootPrint(int pos)
    {
        // Shows the footprint at full size with the grey tint used for visited cells.
        if (arr_Block[pos].footPrint)
        {
            arr_Block[pos].footPrint.renderer.enabled = true;
            arr_Block[pos].footPrint.SetColor(new Color(0.5f, 0.5f, 0.5f, 1.0f));
            arr_Block[pos].footPrint.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        }
    }

    private void RemoveFootPrint(int pos)
    {
        // Hides the footprint renderer and scales it to zero.
        if (arr_Block[pos].footPrint)
        {
            arr_Block[pos].footPrint.renderer.enabled = false;
            arr_Block[pos].footPrint.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
        }
    }
    /// <summary>
    /// The teleport candidate list is rebuilt on each call. It covers open tiles that are not
    /// blocked, badland or monster tiles.
    /// </summary>
    public int GetRandomTeleportPos()
    {
        // Candidates are gathered fresh on each call. The draw from Util.GetRandom between 0 and
        // Count - 1 is used directly as the list index.
        MoveablePos.Clear();
        for (int i = 0; i < 72; ++i)
        {
            if (arr_Block[i] != null && arr_Block[i].tilelayer == 0 &&
               arr_Block[i].itemlayer != 10 && arr_Block[i].itemlayer != 11 && arr_Block[i].locklayer != 3 && //empty인 timber, badLand블락은 텔포무시
               !arr_Block[i].IsMonster())   //몬스터블락도 텔포무시
                MoveablePos.Add(i);
        }

        int rand = Util.GetRandom(0, MoveablePos.Count - 1);
        return (int)MoveablePos[rand];
    }
    public void TeleportFootPrint(int pos)
    {
        // Marks a teleport landing cell as visited without spending the budget. The cell must be
        // open, have an item layer other than 10 or 11 and a lock layer other than 3, and not
        // already be tracked.
        if (arr_Block[pos] != null && arr_Block[pos].tilelayer == 0
            && arr_Block[pos].itemlayer != 10 && arr_Block[pos].itemlayer != 11 &&
            arr_Block[pos].locklayer != 3 && Tracks.IndexOf(pos) < 0)
        {
            Tracks.Add(pos);
            AddFootPrint(pos);
        }
    }

    public void RemoveAllFootPrint()
    {
        // Clears all footprints from last to first, then re-adds the leader's cell, so only that
        // cell stays tracked.
        for (int i = Tracks.Count - 1; i >= 0; --i)
        {
            int old_val = (int)Tracks[i];
            RemoveFootPrint(old_val);
            Tracks.RemoveAt(i);
        }

        Tracks.Add(naviPos);
        AddFootPrint(naviPos);
    }

    public void AddAllFootPrint()
    {
        // Marks every eligible open cell as visited, using the same filter as TeleportFootPrint,
        // so stepping on those cells later costs no footprint.
        for (int i = 0; i < 72; ++i)
        {
            if (arr_Block[i] != null && arr_Block[i].tilelayer == 0
            && arr_Block[i].itemlayer != 10 && arr_Block[i].itemlayer != 11 &&
            arr_Block[i].locklayer != 3 && Tracks.IndexOf(i) < 0)
            {
                Tracks.Add(i);
                AddFootPrint(i);
            }
        }
    }

    public void RandomTeleportHero()
    {
    }

    public void ResEventDungeonBattleStart(object _res)
    {
        // Both battle-start replies hand the response to the battle manager, which builds the
        // monster list.
        ClientResEventDungeonBattleStart res = (ClientResEventDungeonBattleStart)_res;
        NewBattleManager.Instance.CreateMonsterList(res);
    }

    public void ResDungeonBattleStart(object _res)
    {
        ClientResDungeonBattleStart res = (ClientResDungeonBattleStart)_res;
        NewBattleManager.Instance.CreateMonsterList(res);
    }

    /// <summary>
    /// 퍼즐 관련 정보들을 해당 함수에서 쌓는다.
    /// </summary>
    /// <param name="res"></param>
    private void CreatePuzzleDataForServer(object _res)
    {
        // Fills the decoded tiles with the floor's content: DP cost, floor number, the monster
        // leader and item index per cell, boss setup, materials and chests already earned, gold,
        // hero element levels and HP, and the critical table. It runs after
        // CreateTileDataForServer because the boss search reads the ItemLayer_2 values decoded
        // there.
        ClientInformDungeonFloorInData res = (ClientInformDungeonFloorInData)_res;

        if (res.spendDP != 0)
        {
            P3GameMgr.Instance.UpdateDP(P3GameMgr.Instance.iDP - res.spendDP);
        }

        // Setting _lastfloor as well keeps a later InitFloor for this floor from reloading the
        // table.
        _currentfloor = res.floor;
        _lastfloor = res.floor;
        // Each monster's leader index is written into its cell, so the block initialised from that
        // cell receives it.
        for (int i = 0; i < res.monster.Count; i++)
        {
            monster_block.Add(res.monster[i]);

            int idx = res.monster[i].block_no;

            arr_sTiles[idx].index = res.monster[i].leader_monster;
        }

        if( res.monster.Count > 0 )
            map_info_mgr.SetMaxEnemy(res.monster.Count - 1);
        else
            map_info_mgr.SetMaxEnemy(0);

        for (int i = 0; i < res.item.Count; i++)
        {
            int idx = res.item[i].block_no;

            arr_sTiles[idx].index = res.item[i].index;
        }

        // For the boss door cell, total and remaining counts become the monster count minus one,
        // so 6 monsters give 5. With boss lock active and at least one other monster left, the
        // door cell is locked in the tile data before blocks are built.
        for (int i = 0; i < monster_block.Count; ++i)
        {
            int block_no = res.monster[i].block_no;

            if (arr_sTiles[block_no].ItemLayer_2 == BlockState.KEYMONSTER)
            {
                total_monster_count = monster_block.Count - 1;
                now_monster_count = monster_block.Count - 1;

                P3TIMonster tiMonster = (P3TIMonster)P3TableMgr.Instance.GetData(eTableType.Monster, res.monster[i].leader_monster);
                boss_monster_name = tiMonster.NSL_name();

                if ((P3GlobalBattleDatas._puzzleController.is_boss_lock) && (now_monster_count > 0))
                {
                    // 진행할 데이터가 남았다면, 보스를 강제로 잠그고 시작한다.
                    arr_sTiles[block_no].LockLayer_3 = BlockState.LOCK;
                }
            }
        }

        GameObject pgo_reward_item = null;
        int partion = -1;
        // res.material lists earned counts per material slot. partion starts at -1 and steps after
        // each entry, so the entry at position k uses k - 1 for the reward UI and k for the gain
        // manager. For [0, 2, 1], position 1 adds two entries with UI type 0 and gain slot 1, and
        // position 2 adds one with UI type 1 and gain slot 2.
        foreach (int material in res.material)
        {
            if (material > 0)
            {
                for (int j = 0; j < material; j++)
                {
                    pgo_reward_item = goPanel_UI_Battle_Reward.GetComponent<PanelUIBattleRewardMgr>().AddRewardItem(eBattleRewardType.Material, partion, 1);
                    pgo_reward_item.transform.parent.GetComponent<UIBattleRewardListObjMgr>().UpdateContents();
                    gain_item_mgr.AddGainMaterial(partion + 1, 1);
                }
            }
            partion++;
        }

        int bossAmuletCount = 0;

        // A chest with no rewards is still closed: its box type and id go into the cell so its
        // block can be opened later. A chest that already has rewards is shown in the reward list,
        // queued in gain_item_mgr with its type and id, and passed to AddTotalClearData.
        foreach (TreasureBoxReward box in res.chest_box)
        {
            Debug.Log("BoxBoxBoxBox " + box.box_type + "(block" + box.block_no + " id = " + box.id);
            int subType = (int)box.box_type;

            // 인덱스가 큰 녀석부터만들어서 여기서 바로바로 만들어도됨! 지금은 갱신할 필요없음!
            if (box.reward.Count == 0)
            {
                arr_sTiles[box.block_no].index = subType;
				arr_sTiles[box.block_no].sub_index = box.id;
            }
            else
            {
                pgo_reward_item = goPanel_UI_Battle_Reward.GetComponent<PanelUIBattleRewardMgr>().AddRewardItem(eBattleRewardType.Box, subType, 1);
                pgo_reward_item.transform.parent.GetComponent<UIBattleRewardListObjMgr>().UpdateContents();

                P3BattleBoxReward p1 = new P3BattleBoxReward();
                p1.iBoxType = subType;
                p1.id = box.id;

                if (p1.battleRewardType == eBattleRewardType.Gold)
                    bossAmuletCount += p1.iCount;

                gain_item_mgr.listBox.Add(p1);
                AddTotalClearData(BlockState.CHEST, 0, 0);
            }
        }

        // The maximum box count shown equals the number of chests in the data, opened or not.
        map_info_mgr.SetMaxBox(res.chest_box.Count);

        if (res.gain_gold > 0)
        {
            gain_item_mgr.AddGainGold(res.gain_gold - bossAmuletCount);
        }        
  
        // Per-hero element enchant levels and HP from the server are applied to the battle units.
        foreach (HeroSimpleElement high in res.hero_simple)
        {
            NewBattleManager.Instance.SetHeroSkillElement(high.sn, high.element_enchant_level);
            NewBattleManager.Instance.SetHeroHP(high.sn, high.hp);
        }

        // The server critical manager is recreated and loaded with this floor's critical table.
        P3GlobalDatas.InitServerCriticalMgr();
        P3GlobalDatas.cServerRandomMgr.InitData(res.critical_table);
    }

    /// <summary>
    /// 서버로 부터 받은 타일 정보를 활용한다.
    /// </summary>
    /// <param name="res"></param>
    private void CreateTileDataForServer(object _res)
    {
        // Resets every cell, then decodes the server's block list into arr_sTiles. It sets map
        // form, direction and camera X in both the global battle data and the network logic,
        // derives the camera Y framing from fully dark rows, and computes LimitMoveCounter for the
        // map. Cells beyond the list keep the reset defaults.
        ClientResDungeonFloorIn res = (ClientResDungeonFloorIn)_res;

        P3GlobalBattleDatas.iMapFormIndex = res.map_id;
        P3GlobalBattleDatas.iMapFormDirectionIndex = (int)res.map_direction;

        P3GameMgr.Instance.iDailySpendDP = res.daily_spend_dp;

        puzzle_panel.SetCameraX(res.camera_x);

        Reset_Tiles();

        // x_pos counts DARK cells in the current row of 12. At each row end, x_count grows while
        // rows are fully dark and no partial row has been seen yet, and block_width_cnt counts
        // rows that are not fully dark. Rows 0 and 1 fully dark with rows 2 to 5 partly open give
        // x_count 2 and block_width_cnt 4. A fully dark row after an open one adds to neither.
        int x_pos = 0;
        int x_count = 0;
        int block_width_cnt = 0;
        for (int i = 0; i < res.block.Count; i++)
        {
            // 해당 블럭의 비트 정보를 분석해서 적용함
            arr_sTiles[i].TileLayer_1 = GetTileBit(res.block[i].bit_flag);
            arr_sTiles[i].ItemLayer_2 = GetItemBit(res.block[i].bit_flag);


            arr_sTiles[i].block_element = res.block[i].element;
            arr_sTiles[i].element_item_type = res.block[i].element_item_type;
            
            if (arr_sTiles[i].ItemLayer_2 == BlockState.DARK)
            {
                x_pos++;
            }

            if (i % 12 == (12 - 1))
            {
                if (block_width_cnt == 0) 
                   if( x_pos == 12 )  x_count++;        //시작이 12값이면, YCamera+1
                if(x_pos < 12) block_width_cnt++;       //Yheight폭 카운트(i % Width==12-1일때 1값추가)
                x_pos = 0;  //12 기준으로 나누어 왔으므로 12짝에선 꼭 xCount를 0값으로 초기화
            }

            AddTotalClearData(arr_sTiles[i].ItemLayer_2, 0, 0);
            AddTotalClearData(BlockState.EMPTY, arr_sTiles[i].block_element, 0);
        }

        puzzle_panel.SetCameraY(x_count, block_width_cnt);

        BattleNetworkLogic.Instance.camera_x = res.camera_x;
        BattleNetworkLogic.Instance.MapFormIndex = res.map_id;
        BattleNetworkLogic.Instance.MapFormDirectionIndex = (int)res.map_direction;

		LimitMoveCounter = GetLimitMoveCounter( res.map_id );
    }
	/// <summary>
	/// Looks up map tile row (map_id - 1) * 6 + 1, so map 3 reads row 13. Its limit_footprint is
	/// scaled by a percentage rate, taken from the event dungeon manager or from the dungeon table,
	/// and truncated toward zero: 30 at 75% gives 22, and 40 at 150% gives 60. A missing row gives
	/// 0.
	/// </summary>
	private int GetLimitMoveCounter( int map_id )
	{
		P3TIMapTile tiMapTile;
		int index_to_map_tile = ( map_id - 1 ) * 6 + 1;
		tiMapTile = (P3TIMapTile)P3TableMgr.Instance.GetData( eTableType.MapTile, index_to_map_tile );

		int result = 0;
		if( tiMapTile != null )
		{
			float footPrint = tiMapTile.limit_footprint;

            float rateFootPrintForEvent = 100f;
            if (P3GlobalDatas.IsEventDungeon())
            {
                rateFootPrintForEvent = P3GameMgr.Instance.eventDungeonMgr.GetEventDungeonFootPrintRate((int)P3GlobalDatas._currTowerFloor);
            }
            else
            {
                rateFootPrintForEvent = _tiDungeon.limit_footprint_rate;
            }

			result = Convert.ToInt32( System.Math.Truncate( footPrint * (rateFootPrintForEvent / 100.0f) ) );
		}

		return result;
	}

    private void SetTotalClearData()
    {
    }

    private void AddTotalClearData(BlockState type, int element_type, int open_tile_count)
    {
        switch (type)
        {
            case BlockState.CHEST:
                break;

            case BlockState.MONSTER:
            case BlockState.KEYMONSTER:
                break;
        }

        if (element_type > 0)
        {
            bool isHaveElement = _puzzleController.IsHaveElement(element_type);

            if (isHaveElement)
            {
            }
        }

        if (open_tile_count > 0)
        {
        }
    }

    private void AddClearData(BlockState type, int element_count, int open_tile_count)
    {
        switch (type)
        {
            case BlockState.CHEST:
                break;

            case BlockState.MONSTER:
            case BlockState.KEYMONSTER:
                break;
        }

        if (element_count > 0)
        {
        }

        if (open_tile_count > 0)
        {
        }


    }

    public void GainClearData(TimeTextMgr.eMessageType message_type)
    {
        switch (message_type)
        {
            case TimeTextMgr.eMessageType.eGetElementText:
                AddClearData(BlockState.EMPTY, 1, 0);
                break;

            case TimeTextMgr.eMessageType.eGetItemText:
                AddClearData(BlockState.CHEST, 0, 0);
                break;

            case TimeTextMgr.eMessageType.eKillMonster:
                AddClearData(BlockState.MONSTER, 0, 0);
                break;
        }
    }

    private BlockState GetTileBit(int bit)
    {
        // Maps a block's bit flags to its tile layer. The _NONE bit wins and gives EMPTY;
        // otherwise _EVENT or _GATE gives NONE, and anything else gives TILE.
        if (GetBitTrue(dralelor.eBlockBit._NONE, bit))
        {
            return BlockState.EMPTY;
        }
        else if (GetBitTrue(dralelor.eBlockBit._EVENT, bit) ||
            GetBitTrue(dralelor.eBlockBit._GATE, bit))
        {
            return BlockState.NONE;
        }
        else
        {
            return BlockState.TILE;
        }
    }

    private BlockState GetItemBit(int bit)
    {
        // Item layer by precedence: _START gives STARTPOS; _GATE gives KEYMONSTER with _EVENT, or
        // UP without it. After that come _BOX as CHEST, _EVENT as MONSTER, _CLOUD as DARK and
        // _TREE as TREE, otherwise NONE. A cell with both _BOX and _EVENT is therefore a CHEST.
        if (GetBitTrue(dralelor.eBlockBit._START, bit))
        {
            return BlockState.STARTPOS;
        }
        else if (GetBitTrue(dralelor.eBlockBit._GATE, bit))
        {
            if (GetBitTrue(dralelor.eBlockBit._EVENT, bit))
            {
                return BlockState.KEYMONSTER;
            }
            else
            {
                return BlockState.UP;
            }
        }
        else if (GetBitTrue(dralelor.eBlockBit._BOX, bit))
        {
            return BlockState.CHEST;
        }
        else if (GetBitTrue(dralelor.eBlockBit._EVENT, bit))
        {
            return BlockState.MONSTER;
        }
        else if (GetBitTrue(dralelor.eBlockBit._CLOUD, bit))
        {
            return BlockState.DARK;
        }
        else if (GetBitTrue(dralelor.eBlockBit._TREE, bit))
        {
            return BlockState.TREE;
        }

        return BlockState.NONE;
    }

    private bool GetBitTrue(dralelor.eBlockBit bit, int value)
    {
        // True only when every bit of the mask is also set in value.
        return (((int)bit & value) == (int)bit) ? true : false;
    }

    private void CreateTile(int index)
    {
        // Spawns the block object for a cell if none exists, choosing the prefab by precedence:
        // chest, monster, door (KEYMONSTER or UP), any element, tree, then the small plain tile.
        // Element-less DARK cells get no object. Objects come from the puzzle object pool when it
        // is on, and from Instantiate otherwise. Every existing block is then initialised from its
        // tile data, with the controller's OnPuzzleClick as the click target.
        BlockInterface block;

        if (arr_Block[index] == null)
        {
            GameObject obj = null;

            if (arr_sTiles[index].ItemLayer_2 == BlockState.CHEST)
            {
                if (P3GlobalDatas.bPuzzleObjectPool)
                    obj = P3PuzzleObjectMgr.Instance.GetTileObject(eTileType.tileObj_ChestBox);
                else
                    obj = (GameObject)Instantiate(tileObj_ChestBox);
            }
            else if (arr_sTiles[index].ItemLayer_2 == BlockState.MONSTER)
            {
                if (P3GlobalDatas.bPuzzleObjectPool)
                    obj = P3PuzzleObjectMgr.Instance.GetTileObject(eTileType.tileObj_Monster);
                else
                    obj = (GameObject)Instantiate(tileObj_Monster);
            }
            else if (arr_sTiles[index].ItemLayer_2 == BlockState.KEYMONSTER || arr_sTiles[index].ItemLayer_2 == BlockState.UP)
            {
                if (P3GlobalDatas.bPuzzleObjectPool)
                    obj = P3PuzzleObjectMgr.Instance.GetTileObject(eTileType.tileObj_MonsterDoor);
                else
                    obj = (GameObject)Instantiate(tileObj_MonsterDoor);
            }
            else if (arr_sTiles[index].block_element != 0)
            {
                if (P3GlobalDatas.bPuzzleObjectPool)
                    obj = P3PuzzleObjectMgr.Instance.GetTileObject(eTileType.tileObj_Item);
                else
                    obj = (GameObject)Instantiate(tileObj_Item);
            }
            else if (arr_sTiles[index].ItemLayer_2 == BlockState.TREE)
            {
                if (P3GlobalDatas.bPuzzleObjectPool)
                    obj = P3PuzzleObjectMgr.Instance.GetTileObject(eTileType.tileObj_break);
                else
                    obj = (GameObject)Instantiate(tileObj_break);
            }
            else if (arr_sTiles[index].ItemLayer_2 == BlockState.DARK)
            {
            }
            else
            {
                if (P3GlobalDatas.bPuzzleObjectPool)
                    obj = P3PuzzleObjectMgr.Instance.GetTileObject(eTileType.tinytileObj);
                else
                    obj = (GameObject)Instantiate(tinytileObj);
            }

            if (obj != null)
            {
                // New objects are named by their index and placed at column * 120 - 660, row * 113
                // - 282 and z index * 0.001. With a width of 12, index 13 lands at (-540, -169,
                // 0.013).
                obj.name = index.ToString();

                Vector3 src = Vector3.zero;
                Vector3 pos = GetPosition(index);
                src.x = (pos.x * tile_x_width) + -660;
                src.y = (pos.y * tile_y_height) + -282;
                src.z += 0.001f * index;

                obj.transform.parent = tileRoot.transform;
                obj.transform.localPosition = src;
                obj.transform.localScale = new Vector3(1, 1, 1);

                arr_Block[index] = obj.GetComponent<BlockInterface>();

                AddTotalClearData(BlockState.EMPTY, 0, 1);
            }
        }

        if (arr_Block[index] != null)
        {
            block = arr_Block[index];
            if (_puzzleController)
            {
                block.InitPuzzleBlock(_puzzleController.gameObject, "OnPuzzleClick", ref arr_sTiles[index]);
            }
        }
    }

    public void UpdateElementBlock()
    {
        // Redraws element tiles: for each block with an element, the element render is switched
        // off and then shown again.
        for (int i = 0; i < 72; i++)
        {
            if (arr_Block[i] != null)
            {
                if (arr_Block[i].elementtype != 0)
                {
                    arr_Block[i].ElementTileRenderOff();
                    arr_Block[i].VisibleElementTile();
                }
            }
        }
    }
    private void RefillTile(int index)
    {
        // Rolls a new element for the cell with GetRandElement, which also counts toward
        // max_element_count, and re-initialises the block from the updated tile data.
        if (arr_Block[index] == null)
            return;

        arr_sTiles[index].block_element = (int)GetRandElement();

        arr_Block[index].InitPuzzleBlock(_puzzleController.gameObject, "OnPuzzleClick", ref arr_sTiles[index]);
    }

    // 보드 위에서 타일 위치 얻어옴
    public Vector3 GetPosition(int pos)
    {
        // The column is pos modulo TILE_WIDTH and the row is pos divided by it; with a width of
        // 12, index 27 gives column 3, row 2. z stays 0.
        Vector3 v3 = new Vector3(0, 0, 0);

        v3.x = pos % Constants.TILE_WIDTH;
        v3.y = pos / Constants.TILE_WIDTH;

        return v3;
    }

    // 눈에 보여지는 객체의 월드좌표 반환
    public Vector3 GetGlobalGameObjectPosition(int pos)
    {
        // The bool cast uses Unity's object test, so a destroyed block also returns Vector3.zero.
        if ((bool)arr_Block[pos])
        {
            return arr_Block[pos].gameObject.transform.position;
        }

        return Vector3.zero;
    }

    // 보드 위에서의 타일 인덱스를 구함
    int GetArrayNum(int x, int y)
    {
        // Inverse of GetPosition: row * TILE_WIDTH + column, with no range check.
        return (y * Constants.TILE_WIDTH) + x;
    }

    public bool IsCrossPos(int now_num)
    {
        // True for the leader's cell, the cells one index to the left and right, and the cells one
        // TILE_WIDTH above and below, compared as raw indices.
        bool is_cross = false;

        int navi_pos = naviPos;

        if (now_num == navi_pos ||
                now_num == navi_pos - 1 ||
                now_num == navi_pos + 1 ||
                now_num == navi_pos + Constants.TILE_WIDTH ||
                now_num == navi_pos - Constants.TILE_WIDTH)
        {
            is_cross = true;
        }

        return is_cross;
    }

    private void Reset_Tiles()
    {
        // Returns every cell to a plain closed tile with no item, lock, element or index.
        for (int i = 0; i < Constants.TILE_TOTAL; ++i)
        {
            arr_sTiles[i].TileLayer_1 = BlockState.TILE;
            arr_sTiles[i].ItemLayer_2 = BlockState.NONE;
            arr_sTiles[i].LockLayer_3 = BlockState.NONE;
            arr_sTiles[i].pos = i;
            arr_sTiles[i].IsOpen = true;
            arr_sTiles[i].index = 0;
            arr_sTiles[i].burning_count = 0;
            arr_sTiles[i].block_element = 0;
            arr_sTiles[i].is_super_monster = false;
        }
    }

    private void Reset_Block()
    {
        // Destroys the game object of each spawned block and clears its slot.
        for (int i = 0; i < Constants.TILE_TOTAL; ++i)
        {
            if (arr_Block[i] != null)
            {
                Destroy(arr_Block[i].gameObject);
                arr_Block[i] = null;
            }
        }
    }

    public int GetDropIndexFromBox(int box_type)
    {
        // Draws 1 to 1000000 and resolves it in the drop group for box type 1, 2 or 3 from the
        // dungeon table. Any other type searches group 0.
        int random_num = Util.GetRandom(1, 1000000);
        int drop_group_index = 0;

        switch (box_type)
        {
            case 1: // 자원상자
                drop_group_index = _tiDungeon.treasure_box1_dropgroup;
                break;

            case 2: // 보물상자
                drop_group_index = _tiDungeon.treasure_box2_dropgroup;
                break;

            case 3: // 미노스상자
                drop_group_index = _tiDungeon.treasure_box3_dropgroup;
                break;
        }

        int result = GetDropItemToTable(drop_group_index, random_num);

        return result;
    }

    public int GetDropIndexFromMaterial(int drop_group_index)
    {
        int random_num = Util.GetRandom(1, 1000000);
        int result = GetDropItemToTable(drop_group_index, random_num);

        return result;
    }

    // 아이템 드랍에 대한 그룹 인덱스를 넘겨받아
    // 드랍할 아이템의 인덱스를 반환함
    private int GetDropItemToTable(int drop_group_index, int random_num)
    {
        // Walks the whole ItemDrop table from row 1, summing drop_group_rate over rows of the
        // requested group, and returns the first row at which the running sum reaches random_num.
        // Rates 300000, 500000 and 200000 with a draw of 650000 pick the second row (sum 800000).
        // The result is a row index, which GetDropItem turns into an item index. If the sum never
        // reaches the draw, 0 is returned.
        int drop_amount = 0;
        int result = 0;

        int size = P3TableMgr.Instance.GetCount(eTableType.ItemDrop);
        for (int i = 1; i <= size; ++i)
        {
            P3TIItemDrop drop = (P3TIItemDrop)P3TableMgr.Instance.GetData(eTableType.ItemDrop, i);
            if (drop.drop_group_index == drop_group_index)
            {
                drop_amount += drop.drop_group_rate;
                if (drop_amount >= random_num)
                {
                    result = i;
                    break;
                }
            }
        }
        return result;
    }

    private int GetDropItem(int drop_index)
    {
        // Returns 0 when the drop row does not exist.
        int item_index = 0;
        P3TIItemDrop tiDrop = (P3TIItemDrop)P3TableMgr.Instance.GetData(eTableType.ItemDrop, drop_index);

        if (tiDrop != null)
        {
            item_index = tiDrop.item_index;
        }

        return item_index;
    }

    private int GetBoxRate()
    {
        int percent = 0;

        return percent;
    }

    public void ShowItem()
    {
        Debug.Log("Get Item");
    }

    private void InitLoadDungeonTableForTest(int floor)
    {
        // Always reads the dungeon row for the floor, publishes it globally, sets the floor
        // element when a row is found and re-initialises the top battle panel.
        _tiDungeon = (P3TIDungeon)P3TableMgr.Instance.GetData(eTableType.Dungeon, floor);
        P3GlobalDatas.currTIDungeon = _tiDungeon;

        if (_tiDungeon != null)
        {
            P3GlobalDatas.currTowerFloorElementType = (eElement)_tiDungeon.element_type;
        }

        goPanel_UI_Battle_Top.GetComponent<PanelUIBattleTopMgr>().Init();
    }

    private void InitLoadDungeonTable(int floor)
    {
        // Uses the dungeon row already chosen globally and looks it up by floor only when none is
        // set.
        if (P3GlobalDatas.currTIDungeon == null)
        {
            _tiDungeon = (P3TIDungeon)P3TableMgr.Instance.GetData(eTableType.Dungeon, floor);
        }
        else
        {
            _tiDungeon = P3GlobalDatas.currTIDungeon;
        }

        if (_tiDungeon != null)
        {
            P3GlobalDatas.currTowerFloorElementType = (eElement)_tiDungeon.element_type;
        }

        goPanel_UI_Battle_Top.GetComponent<PanelUIBattleTopMgr>().Init();
    }

    public void InitStartPos()
    {
        // Sets door_pos to the last KEYMONSTER cell in index order.
        for (int i = 0; i < Constants.TILE_TOTAL; ++i)
        {
            if (arr_sTiles[i].ItemLayer_2 == BlockState.KEYMONSTER)
            {
                door_pos = i;
            }
        }
    }

    private void InitPos()
    {
        // Finds the boss door and the start cell in one pass; the last match of each wins. It puts
        // the leader on the start cell and turns the navi character from there toward the door.
        for (int i = 0; i < Constants.TILE_TOTAL; ++i)
        {
            if (arr_sTiles[i].ItemLayer_2 == BlockState.KEYMONSTER)
            {
                door_pos = i;
            }

            if (arr_sTiles[i].ItemLayer_2 == BlockState.STARTPOS)
            {
                door_index = i;
                naviPos = door_index;
            }
        }

        _puzzleController.RotateNaviCharacter(naviPos, door_pos);
    }
    public void ReInitDoorData()
    {
        // Changes every TILE cell to BLOCK in the tile data only; spawned blocks are not touched.
        for (int i = 0; i < Constants.TILE_TOTAL; ++i)
        {
            if (arr_sTiles[i].TileLayer_1 == BlockState.TILE)
            {
                arr_sTiles[i].TileLayer_1 = BlockState.BLOCK;
            }
        }
    }

    // 던전에 진입하는 타일의 swapping을 여기에서 처리함
    public void InitDoorData()
    {
        // Unlike InitPos, this stops at the first STARTPOS cell and leaves door_pos unchanged.
        for (int i = 0; i < Constants.TILE_TOTAL; ++i)
        {
            if (arr_sTiles[i].ItemLayer_2 == BlockState.STARTPOS)
            {
                door_index = i;
                naviPos = door_index;
                Debug.Log("################" + naviPos);
                break;
            }
        }
    }

    public int GetTotalMonsterCount()
    {
        return total_monster_count;
    }

    // kill_count > 0 이면 몬스터를 처치했다는 의미이다.
    public int GetNowMonsterCount(int kill_count)
    {
        // Returns -1 while the fight is on the door cell. Otherwise kill_count is subtracted
        // first, so 5 remaining with 2 kills gives 3; passing 0 just reads the count.
        if (_puzzleController.combat_pos == door_pos)
        {
            return -1;
        }

        if (kill_count > 0)
        {
            now_monster_count = now_monster_count - kill_count;
        }

        return now_monster_count;
    }

    public eElement GetRandElement()
    {
        // Draws 1 to 100 and picks the first slot, from _None upward, whose cumulative threshold
        // in ElementBlockRate is at least the draw; no match gives _None. Each non-empty pick
        // counts toward now_element_count, and once that count exceeds max_element_count the roll
        // returns _None. With a maximum of 3, the fourth pick is dropped but still counted.
        int random_num = Util.GetRandom(1, 100);
        eElement element_type = eElement._None;

        for (int i = (int)eElement._None; i < ElementBlockRate.Length; i++)
        {
            if (ElementBlockRate[i] >= random_num)
            {
                element_type = (eElement)i;
                break;
            }
        }

        if (element_type != eElement._None)
        {
            now_element_count++;
        }

        if (now_element_count > _tiDungeon.max_element_count)
        {
            element_type = eElement._None;
        }

        return element_type;
    }

    public void CreateBlockSkill()
    {
    }

    // 경험치 획득량 계산 부분
    public float GetRewardUserExp()
    {
        return _tiDungeon.account_exp_factor;
    }

    // 경험치 획득량 계산 부분
    public float GetRewardCharacterExp()
    {
        float result = _tiDungeon.exp_factor;

        return result;
    }

    public void MonsterKillMoveCount()
    {
        moveCounter = default_move_count;
    }

    public BlockInterface GetBlock(int index)
    {
        return arr_Block[index];
    }

    public float ExpFactor
    {
        get { return _tiDungeon.exp_factor; }
    }

    public int MoveCount
    {
        get { return moveCounter; }
        set { moveCounter = value; }
    }

    public int BattleRewardGold
    {
        get { return _tiDungeon.battle_reward_gold; }
    }

    public int BattleClearGold
    { 
        get { return _tiDungeon.key_reward_gold; }
    }

    private int _RandMobLevel = 0;
    public int RandMobLevel
    {
        // Each read rolls again between the table's min and max level. Super boss towers return
        // the chosen super boss level instead.
        get
        {
            if (P3GlobalDatas.currTowerType == eTowerType.SuperBoss)
                _RandMobLevel = P3GlobalDatas.currSuperBoss.iLevel;
            else
                _RandMobLevel = Util.GetRandom(_tiDungeon.min_level, _tiDungeon.max_level);

            return _RandMobLevel;
        }
    }

    private dralelor.Monster GetMonsterData(P3Monster monster)
    {
        // Packs a battle monster into a server monster record. Current and max HP both take the HP
        // combat stat, attack and defence come from the total instance stats, and the float stats
        // are truncated to int.
        dralelor.Monster m = new dralelor.Monster();
        m.stat = new dralelor.Stat();

        m.code = (int)monster.index;

        m.stat.hp = (int)monster.arrCombatStats[(int)eCombatStat.HP];
        m.stat.max_hp = (int)monster.arrCombatStats[(int)eCombatStat.HP];
        m.stat.attack = (int)monster.arrTotalInstanceCombatStats[(int)eCombatStat.ATTACK];
        m.stat.defence = (int)monster.arrTotalInstanceCombatStats[(int)eCombatStat.DEFENCE];

        m.level = (int)monster.iLv;

        m.element = monster.element;
        return m;
    }
    public void AddMonsterList(NewBattleBase[] monster, int pos, int max)
    {
        // Replaces current_monster with records for monster slots 1 up to max - 1; slot 0 is
        // skipped.
        current_monster.Clear();
        for (int i = 1; i < max; i++)
        {
            current_monster.Add(GetMonsterData((P3Monster)monster[i]._P3Base));
        }
    }

    public int GetBlockData(GameObject tile)
    {
        return tile.GetComponent<BlockInterface>().blockindex;
    }

    public void AddDragList(List<GameObject> tile_order)
    {
        // Replaces current_drag with the block index of each dragged tile, in drag order.
        current_drag.Clear();

        foreach (GameObject value in tile_order)
        {
            current_drag.Add(GetBlockData(value));
        }
    }

    public void AddClick(GameObject click_obj)
    {
        // A tap sends a two-cell path, the leader's cell followed by the tapped cell, and keeps it
        // in current_drag for the battle end request.
        current_drag.Clear();

        int pos = click_obj.GetComponent<BlockInterface>().blockindex;
        current_drag.Add(naviPos);
        current_drag.Add(pos);

        BattleNetWork.Instance.ReqDungeonBlockOpen(pos, naviPos, current_drag);
    }

    public void SendPacketStartBattle(int pos)
    {
        // The four event giant-boss and NPC scene types use the event battle start request; every
        // other scene uses the tower request.
        if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.EventRandomGiantBoss
            || P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.EventSummonGiantBoss
            || P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.EventNpcBuy
            || P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.EventNpcPresent)
        {
            BattleNetWork.Instance.ReqEventDungeonBattleStart(pos);
        }
        else
        {
            BattleNetWork.Instance.ReqDungeonBattleStart(pos);
        }
    }

    public void SendPacketEndBattle(bool is_win)
    {

        BattleNetWork.Instance.ReqDungeonBattleEnd(is_win, current_drag);
    }

    public void SendPacketReqDungeonFloorUp()
    {
        // Raises _currentfloor before asking for the next floor, so it no longer matches
        // _lastfloor and the next InitFloor reloads the table.
        Debug.Log("_currentfloor[" + _currentfloor);
        _currentfloor++;
        Debug.Log("after _currentfloor[" + _currentfloor);
        BattleNetWork.Instance.ReqDungeonFloorUp(_currentfloor);
    }

    public void ShowBossMobEffect(Transform transformBoss)
    {
        // Attaches the boss marker to transformBoss, remembering its old parent for
        // ReturnBossMobEffect. The marker is raised by the boss's HP bar position times its field
        // scale, or sits at height 0 without a boss monster. Nothing happens when the door cell
        // has no block.
        if (arr_Block[door_pos] == null)
            return;
        
        BattleMonster monster = (BattleMonster)arr_Block[door_pos].MobBattleBase;
        float positionRate = 0.0f;
        if (monster != null)
        {
            positionRate = (monster.HpBarPos * monster.P3Mob.field_scale);
        }
        
        BossMobEffectRoot = BossMobEffect.transform.parent;
        BossMobEffect.transform.parent = transformBoss;
        BossMobEffect.transform.localPosition = new Vector3(0.0f, positionRate, -10.0f);
        BossMobEffect.transform.localScale = Vector3.one;

        BossMobEffect.gameObject.SetActive(true);
    }

    public void ShowBossEffect()
    {
        BossMobEffectRoot.gameObject.SetActive(true);
        BossMobEffect.gameObject.SetActive(true);
    }

    public void ReturnBossMobEffect()
    {
        BossMobEffect.transform.parent = BossMobEffectRoot;
        BossMobEffect.gameObject.SetActive(false);
    }

    public void ClearBossLock()
    {
        if (arr_Block[door_pos] == null)
            return;

        // Sets the door's lock layer to 12 and plays the unlock animation.
        arr_Block[door_pos].locklayer = 12;
        arr_Block[door_pos].ClearBossLockAni();
    }

    public float GetBossLockAniTime()
    {
        // Returns 0 when the door cell has no block.
        if (arr_Block[door_pos] == null)
            return 0;

        return arr_Block[door_pos].GetBossLockAniTime();
    }

    public void UpdateBossMobLockCount()
    {
        if (arr_Block[door_pos] != null)
        {
            // Shows remaining over total monsters on the door. The remaining value is -1 while the
            // fight is at the door, as GetNowMonsterCount reports.
            int totalCount = GetTotalMonsterCount();
            int nowCount = GetNowMonsterCount(0);

            arr_Block[door_pos].SetMoveCount(nowCount, totalCount);
        }
    }

    public void HideBossMobEffect()
    {
        BossMobEffect.gameObject.SetActive(false);
    }

    /// <summary>
    /// 현재 타일에 주변으로 오픈 가능한 타일의 갯수를 구하는 함수로 중복 계산안됨.
    /// </summary>
    /// <param name="pos"></param>
    /// <returns></returns>
    private int GetAroundOpenableBlockCount(int pos)
    {
        // Scores a cell for GetShortPath: 5 if its block carries an element, plus 1 for each
        // orthogonal neighbour whose IsAutoOpenAbleTile is true. An element cell with two such
        // neighbours scores 7. TOP here means index - 12 and BOTTOM index + 12; left and right
        // respect row edges.
        int result = 0;

        if (arr_Block[pos] != null && arr_Block[pos].elementtype != 0)
        {
            result += 5;
        }

        // TOP
        if ((pos - 12) >= 0)
        {
            if (arr_Block[pos - 12] != null)
            {
                result += (arr_Block[pos - 12].IsAutoOpenAbleTile()) ? 1 : 0;
            }
        }

        // BOTTOM
        if ((pos + 12) < Constants.TILE_TOTAL)
        {
            if (arr_Block[pos + 12] != null)
            {
                result += (arr_Block[pos + 12].IsAutoOpenAbleTile()) ? 1 : 0;
            }
        }

        // LEFT
        if ((pos % 12) > 0)
        {
            if (arr_Block[pos - 1] != null)
            {
                result += (arr_Block[pos - 1].IsAutoOpenAbleTile()) ? 1 : 0;
            }
        }

        // RIGHT
        if (((pos % 12) + 1) < 12)
        {
            if (arr_Block[pos + 1] != null)
            {
                result += (arr_Block[pos + 1].IsAutoOpenAbleTile()) ? 1 : 0;
            }
        }

        return result;
    }

    /// <summary>
    /// 소수점 값을 계산할 떄 정확한 비교가 아니기 떄문에, 그것을 판단해주기 위한 함수
    /// </summary>
    /// <param name="this_value"></param>
    /// <param name="min_value"></param>
    /// <returns></returns>
    public bool IsThisValueMin(float this_value, float min_value)
    {
        // Compares the distances built in GetShortPath (whole Manhattan distance plus 0.1 per
        // score point) by their fractional parts first. If exactly one value is whole, the whole
        // one wins; if both are whole, the smaller wins; if both have fractions, only the
        // fractions are compared. Against the start value 9999.9, 2.1 wins because 0.1 is below
        // 0.9; 3.0 then replaces it because it is whole, and 1.4 would not replace 3.0.
        float real_value = this_value % 1;
        float real_min_value = min_value % 1;

        bool my = (real_value == 0) ? true : false;
        bool other = (real_min_value == 0) ? true : false;

        if (my != other)
            return my;

        if (my == true)
        {
            return (this_value < min_value) ? true : false;
        }
        else
        {
            return (real_value < real_min_value) ? true : false;
        }
    }

    public GameObject GetShortPath(int src, int dest)
    {
        // Picks the neighbour of dest to approach from: above, below, left or right by index,
        // limited to cells that IsEmptyTile accepts. Each candidate is scored by its Manhattan
        // distance from src plus its openable score, and the best is kept according to
        // IsThisValueMin. Returns null when no neighbour qualifies.
        float min_distance = 9999.9f;
        float distance = 9999.9f;

        int result_array = -1;
        int array_num = -1;

        Vector3 src_pos = GetPosition(src);
        Vector3 dest_pos;

        // TOP
        if ((dest - 12) >= 0)
        {
            array_num = dest - 12;

            if (IsEmptyTile(array_num))
            {
                dest_pos = GetPosition(array_num);
                distance = (int)(Mathf.Abs((int)src_pos.x - (int)dest_pos.x) + Mathf.Abs((int)src_pos.y - (int)dest_pos.y));
                distance = distance + (GetAroundOpenableBlockCount(array_num) * 0.1f);

                if (IsThisValueMin(distance, min_distance) == true)
                {
                    min_distance = distance;
                    result_array = array_num;
                }
            }
        }

        // BOTTOM
        if ((dest + 12) < 72)
        {
            array_num = dest + 12;

            if (IsEmptyTile(array_num))
            {
                dest_pos = GetPosition(array_num);
                distance = (int)(Mathf.Abs((int)src_pos.x - (int)dest_pos.x) + Mathf.Abs((int)src_pos.y - (int)dest_pos.y));
                distance = distance + (GetAroundOpenableBlockCount(array_num) * 0.1f); // 가까운 중에 길을 선택하기 위함

                if (IsThisValueMin(distance, min_distance) == true)
                {
                    min_distance = distance;
                    result_array = array_num;
                }
            }
        }

        // LEFT
        if ((dest % 12) > 0)
        {
            array_num = dest - 1;

            if (IsEmptyTile(array_num))
            {
                dest_pos = GetPosition(array_num);
                distance = (int)(Mathf.Abs((int)src_pos.x - (int)dest_pos.x) + Mathf.Abs((int)src_pos.y - (int)dest_pos.y));
                distance = distance + (GetAroundOpenableBlockCount(array_num) * 0.1f); // 가까운 중에 길을 선택하기 위함

                if (IsThisValueMin(distance, min_distance) == true)
                {
                    min_distance = distance;
                    result_array = array_num;
                }
            }
        }

        // RIGHT
        if (((dest % 12) + 1) < 12)
        {
            array_num = dest + 1;

            if (IsEmptyTile(array_num))
            {
                dest_pos = GetPosition(array_num);
                distance = (int)(Mathf.Abs((int)src_pos.x - (int)dest_pos.x) + Mathf.Abs((int)src_pos.y - (int)dest_pos.y));
                distance = distance + (GetAroundOpenableBlockCount(array_num) * 0.1f); // 가까운 중에 길을 선택하기 위함

                if (IsThisValueMin(distance, min_distance) == true)
                {
                    min_distance = distance;
                    result_array = array_num;
                }
            }
        }

        if (result_array == -1)
            return null;

        if (arr_Block[result_array] != null)
        {
            return arr_Block[result_array].gameObject;
        }

        return null;
    }
    private bool IsEmptyTile(int index)
    {
        // True only for a spawned, open block (tile layer 0) whose item layer is none of 4, 5, 6,
        // 10 or 11.
        if (arr_Block[index] == null)
        {
            return false;
        }

        if (arr_Block[index].tilelayer == 0
                && arr_Block[index].itemlayer != 4
                && arr_Block[index].itemlayer != 6
                && arr_Block[index].itemlayer != 5
                && arr_Block[index].itemlayer != 10
                && arr_Block[index].itemlayer != 11
           )
            return true;

        return false;
    }

    public void TeamLevelUp()
    {
    }

    public float DungeonElementRate
    {
        get
        {
            return _tiDungeon.element_rate;
        }
    }

    public int DungeonElement
    {
        get
        {
            return _tiDungeon.element_type;
        }
    }

    public int GetMaxBox
    {
        get
        {
            return _tiDungeon.treasure_box_count;
        }
    }

    public bool IsTrace(int x, int y)
    {
        // True when the cell at column x, row y already has a footprint in Tracks.
        bool result = false;

        int array_num = GetArrayNum(x, y);
        foreach (int pos in Tracks)
        {
            if (array_num == pos)
            {
                result = true;
                break;
            }
        }

        return result;
    }

    /// <summary>
    /// 보스가 살아 있는 문인지를 알아내는 함수
    /// </summary>
    /// <returns></returns>
    public bool IsBossAlive()
    {
        // The boss counts as alive while the door block's item layer is 5.
        if (arr_Block[door_pos] != null && arr_Block[door_pos].itemlayer == 5)
        {
            return true;
        }

        return false;
    }

    public void MovePosForIndex(int index)
    {
        // Simulates a tap on an active block through Unity's SendMessage: OnAutoClick when the
        // dungeon navigator is open, OnClickProcess otherwise. Inactive or missing blocks are
        // ignored.
        string func = "OnAutoClick";
        if (!P3GlobalDatas.bDungeonNaviOpen)
        {
            func = "OnClickProcess";
        }

        if (arr_Block[index] != null && arr_Block[index].gameObject.activeSelf)
        {
            Debug.Log("MovePosForIndex" + index);
            arr_Block[index].SendMessage(func);
        }
    }

    public void NaviPunchAni(float delay)
    {
        // Cancels running tweens on the leader sprite and snaps it to the offset saved in Awake.
        // It then runs a punch-eased local Y tween toward -20 over 5 seconds, after the given
        // delay.
        LeanTween.cancel(navi_standing_character);

        navi_standing_character.transform.localPosition = backup_position;
        LeanTween.moveLocalY(navi_standing_character, -20.0f, 5.0f)
                .setEase(LeanTweenType.punch)
                .setDelay(delay);
    }

    public void MoveVectorPos(Vector2 vec)
    {
        // Sends OnClickProcess to the block at column and row through SendMessage; an empty cell
        // is ignored.
        int array_num = GetArrayNum((int)vec.x, (int)vec.y);

        if (arr_Block[array_num] != null)
        {
            arr_Block[array_num].SendMessage("OnClickProcess");
        }
    }

    public bool IsTotalHPRate(float rate)
    {
        return NewBattleManager.Instance.IsTotalHPRate(rate);
    }

    public bool IsUnitHPRate(float rate)
    {
        return NewBattleManager.Instance.IsUnitHPRate(rate);
    }

    public int GetNormalMonster(bool is_normal)
    {
        // Among listed monster cells that are not on lock layer 3, match the requested kind and
        // are reachable from the leader, returns the lowest board index, or -1. The kind is item
        // layer 4 when is_normal and 5 otherwise. Nothing is searched while now_monster_count is
        // negative.
        int result_pos = -1;
        int min_block_no = 9999;

        if (now_monster_count >= 0)
        {
            for (int i = 0; i < monster_block.Count; ++i)
            {
                int block_no = monster_block[i].block_no;

                if (arr_Block[block_no] == null)
                    continue;

                if (arr_Block[block_no].locklayer != 3)
                {
                    if (GetMonsterTypeCheck(is_normal, arr_Block[block_no].itemlayer))
                    {
                        if (IsMoveAblePath(block_no))
                        {
                            if (min_block_no > block_no)
                            {
                                result_pos = block_no;
                                min_block_no = block_no;
                            }
                        }
                    }
                }
            }
        }

        return result_pos;
    }

    private bool GetMonsterTypeCheck(bool is_normal, int itemlayer_type)
    {
        if (is_normal)
        {
            if (itemlayer_type == 4)
            {
                return true;
            }
        }
        else
        {
            if (itemlayer_type == 5)
            {
                return true;
            }
        }

        return false;
    }

    public int GetLengthToBoss()
    {
        // Asks the auto manager for the shortest path length from the leader to the boss door, in
        // column and row terms.
        Vector3 src_pos = GetPosition(naviPos);
        Vector3 dest_pos = GetPosition(door_pos);

        int length = puzzle_auto_mgr.GetShortPathToDest((int)src_pos.x, (int)src_pos.y, (int)dest_pos.x, (int)dest_pos.y);
        Debug.Log("PuzzleLogic.cs::GetLengthToBoss() result = " + length + " naviPos = " + naviPos + " door_pos = " + door_pos);

        return length;
    }

    private int GetDistance(int start_pos, int dest_pos)
    {
        // Manhattan distance in cells: at width 12, cells 0 and 26 (column 2, row 2) are 4 apart.
        Vector3 src_pos = GetPosition(start_pos);
        Vector3 dest_pos2 = GetPosition(dest_pos);

        int distance_x = (int)Mathf.Abs(src_pos.x - dest_pos2.x);
        int distance_y = (int)Mathf.Abs(src_pos.y - dest_pos2.y);

        return distance_x + distance_y;
    }

    public struct stMonsterDistance { public int monster_pos; public int distance; }
    public List<stMonsterDistance> distances = new List<stMonsterDistance>();
    /// <summary>
    /// 아직 열리지 않은 몬스터들의 거리 정보를 distances에 모으고 그 갯수를 구해오는 함수
    /// </summary>
    /// <returns></returns>
    public int GetUnknownMonster()
    {
        // Rebuilds distances with each listed monster whose block has tile layer 12 and still
        // holds a monster, together with its Manhattan distance from the leader, and returns how
        // many were found. GetMoveableMonster consumes and clears this list, so this must be
        // called first.
        int distance_count = 0;

        stMonsterDistance stDistance;
        stDistance = new stMonsterDistance();
        distances.Clear();

        for (int i = 0; i < monster_block.Count; ++i)
        {
            int block_no = monster_block[i].block_no;

            if (arr_Block[block_no] == null)
                continue;

            if ((arr_Block[block_no].tilelayer == 12) && arr_Block[block_no].IsMonster())
            {
                int distance = GetDistance(naviPos, block_no);
                stDistance.monster_pos = block_no;
                stDistance.distance = distance;
                distances.Add(stDistance);
            }
        }

        distance_count = distances.Count;

        return distance_count;
    }

    public bool IsMoveAblePath(int block_pos)
    {
        Vector3 src_pos = GetPosition(naviPos);
        Vector3 dest_pos = GetPosition(block_pos);

        bool result = puzzle_auto_mgr.FindPathForMoveableCheck((int)src_pos.x, (int)src_pos.y, (int)dest_pos.x, (int)dest_pos.y);

        return result;
    }

    public int GetLastPath(int block_pos)
    {
        Vector3 src_pos = GetPosition(naviPos);
        Vector3 dest_pos = GetPosition(block_pos);

        Vector2 last_pos = puzzle_auto_mgr.FindPathForMoveableLastPath((int)src_pos.x, (int)src_pos.y, (int)dest_pos.x, (int)dest_pos.y);
        int last_pos_num = GetArrayNum((int)last_pos.x, (int)last_pos.y);

        return last_pos_num;
    }
    /// <summary>
    /// 갈 수 있는 몬스터 중 가장 가까운 몬스터의 위치를 구함
    /// </summary>
    /// <returns></returns>
    public int GetMoveableMonster()
    {
        // Returns the nearest cell in distances that the auto manager can reach from the leader,
        // or -1; on equal distances the earlier entry stays. The list is cleared afterwards.
        int result = -1;
        int minDistance = 99999;

        Vector3 src_pos = GetPosition(naviPos);

        foreach (stMonsterDistance stMonsterDist in distances)
        {
            int monster_pos = stMonsterDist.monster_pos;
            int distance = stMonsterDist.distance;

            Vector3 dest_pos = GetPosition(monster_pos);
            bool b = puzzle_auto_mgr.FindPathForMoveableCheck((int)src_pos.x, (int)src_pos.y, (int)dest_pos.x, (int)dest_pos.y);
            if (b && minDistance > distance)
            {
                result = monster_pos;
                minDistance = distance;
            }
        }

        distances.Clear();

        return result;
    }

    public int AliveMonsterCount()
    {
        // Counts listed monster cells that are open (tile layer 0) and still hold a monster.
        int count = 0;

        for (int i = 0; i < monster_block.Count; ++i)
        {
            int block_no = monster_block[i].block_no;

            if (arr_Block[block_no] == null)
                continue;

            if ((arr_Block[block_no].tilelayer == 0) && arr_Block[block_no].IsMonster())
            {
                count++;
            }
        }

        return count;
    }

    public int GetBoxOrMaterial()
    {
        // Returns the first open cell with item layer 9 that the leader can reach, in index order,
        // or -1.
        int result = -1;

        for (int i = 0; i < Constants.TILE_TOTAL; i++)
        {
            if (arr_Block[i] == null)
                continue;

            if (arr_Block[i].tilelayer == 0 && arr_Block[i].itemlayer == 9 && IsMoveAblePath(i) == true)
            {
                result = i;
                break;
            }
        }

        return result;
    }

    public int FindBlock()
    {
        // Returns the first cell in index order that is not open (tile layer not 0) and asks the
        // auto manager to path to it; -1 when every spawned block is open.
        int pos = -1;

        Vector3 src_pos = GetPosition(naviPos);

        for (int i = 0; i < Constants.TILE_TOTAL; i++)
        {
            if (arr_Block[i] == null)
                continue;

            if (arr_Block[i].tilelayer != 0)
            {
                pos = i;
                Vector3 dest_pos = GetPosition(i);
                puzzle_auto_mgr.FindPath((int)src_pos.x, (int)src_pos.y, (int)dest_pos.x, (int)dest_pos.y);
                break;
            }
        }

        return pos;
    }

    public int FindBlockForHP()
    {
        // Returns the first open cell, in index order, that is not on item layer 4, 5 or 6 and has
        // a positive openable score; -1 when there is none.
        int pos = -1;

        for (int i = 0; i < Constants.TILE_TOTAL; i++)
        {
            if (arr_Block[i] == null)
                continue;

            if (arr_Block[i].tilelayer == 0 && arr_Block[i].itemlayer != 4 && arr_Block[i].itemlayer != 5 &&
                    arr_Block[i].itemlayer != 6 && GetAroundOpenableBlockCount(i) > 0)
            {
                pos = i;
                break;
            }
        }

        return pos;
    }

    public int GoToDoor()
    {
        // Looks for an open cell with item layer 6: among listed monster cells when the floor has
        // monsters, otherwise across the whole board. Returns -1 when none is open.
        int pos = -1;

        if (monster_block.Count > 0)
        {
            for (int i = 0; i < monster_block.Count; ++i)
            {
                int block_no = monster_block[i].block_no;

                if (arr_Block[block_no] == null)
                    continue;

                if (arr_Block[block_no].tilelayer == 0 && arr_Block[block_no].itemlayer == 6)
                {
                    pos = block_no;
                    break;
                }
            }
        }
        else
        {
            for (int i = 0; i < Constants.TILE_TOTAL; i++)
            {
                if (arr_Block[i] == null)
                    continue;

                if (arr_Block[i].tilelayer == 0 && arr_Block[i].itemlayer == 6)
                {
                    pos = i;
                    break;
                }
            }
        }

        return pos;
    }

    public int FindElement(bool is_big)
    {
        // Returns the first open element cell in index order whose IsHaveElement result equals
        // is_big and that the leader can reach, or -1.
        int result = -1;

        for (int i = 0; i < Constants.TILE_TOTAL; i++)
        {
            if (arr_Block[i] == null)
                continue;

            if (arr_Block[i].tilelayer == 0 && arr_Block[i].elementtype != 0)
            {
                bool isBig = _puzzleController.IsHaveElement(arr_Block[i].elementtype);

                if (isBig == is_big && IsMoveAblePath(i) == true)
                {
                    result = i;
                    break;
                }
            }
        }

        return result;
    }

    public void StopPuzzleAutoForFirstFloor()
    {
        puzzle_auto_mgr.StopState();
        _puzzleController.MoveWalkEndAddAction();
    }

    public void StopPuzzleAuto()
    {
        puzzle_auto_mgr.StopPuzzleAuto();
        _puzzleController.MoveWalkEndAddAction();
    }

    public bool IsLastMove()
    {
        // True once the auto manager's move stack is empty.
        int count = puzzle_auto_mgr.GetMoveStackSize();
        return (count == 0) ? true : false;
    }

    public void DontMoveMessage(int index)
    {
        string message = "경로를 변경\n할 수 없습니다.";
        system_text_mgr.AddSystemMessage(TimeTextMgr.eMessageType.eSpecialText, message, 0);
    }

    public void MoveMessage(int index)
    {
        // Announces how many cells the auto move will walk. When the target holds item layer 4, 5
        // or 10, the last stack entry is not counted, so a stack of 5 toward such a target reports
        // 4. Nothing is shown for 0 or less.
        int offset_pos = 0;

        if (arr_Block[index] != null)
        {
            if (arr_Block[index].itemlayer == 4 ||
                    arr_Block[index].itemlayer == 5 ||
                    arr_Block[index].itemlayer == 10)
            {
                offset_pos = 1;
            }
        }

        int count = puzzle_auto_mgr.GetMoveStackSize();

        count -= offset_pos;

        if (count > 0)
        {
            string message = string.Format("{0} 칸을 이동합니다.", count);
            system_text_mgr.AddSystemMessage(TimeTextMgr.eMessageType.eNormalText, message, 0);
        }
    }

    //메모리풀 Off
    public void MemoryPoolToBlockMonster()
    {
        // Attaches a pooled bone object to each board monster that has a battle base, then
        // restarts its board animation.
        for (int i = 0; i < monster_block.Count; ++i)
        {
            int block_no = monster_block[i].block_no;

            if (arr_Block[block_no] == null)
                continue;

            if (arr_Block[block_no].MobBattleBase != null)
            {
                string name = arr_Block[block_no].MobBattleBase.name;
                GameObject go_bone = MemoryPool.instance.AddObjectForMonster(name, arr_Block[block_no].MobBattleBase._Animator.transform);
                go_bone.SetActive(true);
                arr_Block[block_no].ReInitMonsterAni();
            }
        }
    }

    //메모리풀 On
    public void BlockMonsterToMemoryPool(NewBattleBase nbb)
    {
        // Returns the bone object of each board monster except nbb to the memory pool.
        for (int i = 0; i < monster_block.Count; ++i)
        {
            int block_no = monster_block[i].block_no;

            if (arr_Block[block_no] == null)
                continue;

            if (arr_Block[block_no].MobBattleBase != null && nbb != arr_Block[block_no].MobBattleBase)
            {
                MemoryPool.instance.DestroyObject(arr_Block[block_no].MobBattleBase._Bone.gameObject);
            }
        }
    }

#region TEST_MAP
    public void HideBreakBlockOnTest(bool val)
    {
        // Map test helpers; each one toggles one kind of board content, picked by item layer or
        // element.
        for (int i = 0; i < Constants.TILE_TOTAL; i++)
        {
            if (arr_Block[i] == null)
                continue;

            if (arr_Block[i].itemlayer == 10)
            {
                arr_Block[i].breakBlock.gameObject.SetActive(val);
            }
        }
    }

    public void HideMonsterBlockOnTest(bool val)
    {
        for (int i = 0; i < Constants.TILE_TOTAL; i++)
        {
            if (arr_Block[i] == null)
                continue;

            if (arr_Block[i].itemlayer == 4 || arr_Block[i].itemlayer == 5)
            {
                arr_Block[i].goStandingMonster.SetActive(val);
                if (val)
                    arr_Block[i].MobBattleBase._Bone.Play("idle_01");
            }
        }
    }

    public void HideCharacterBlockOnTest(bool val)
    {
        navi_standing_character.SetActive(val);
    }

    public void HideItemBlockOnTest(bool val)
    {
        for (int i = 0; i < Constants.TILE_TOTAL; i++)
        {
            if (arr_Block[i] == null)
                continue;

            if (arr_Block[i].itemlayer == 9)
            {
                arr_Block[i].BoxItem.gameObject.SetActive(val);
            }
        }
    }

    public void HideElementBlockOnTest(bool val)
    {
        for (int i = 0; i < Constants.TILE_TOTAL; i++)
        {
            if (arr_Block[i] == null)
                continue;

            if (arr_Block[i].elementtype != 0)
            {
                arr_Block[i].SetAcviteElementRoot(val);
            }
        }
    }

    public void HideDoorBlockOnTest(bool val)
    {
        for (int i = 0; i < Constants.TILE_TOTAL; i++)
        {
            if (arr_Block[i] == null)
                continue;

            if (arr_Block[i].itemlayer == 6 || arr_Block[i].itemlayer == 5 )
            {
                arr_Block[i].boneani_door.gameObject.SetActive(val);
            }
        }
    }

    public void HideAllBlockOnTest_IgnoreBattleBlock()
    {
        // Hides every block except the leader's, clears the click animation on the leader's block
        // and shows the battle background.
        for (int i = 0; i < Constants.TILE_TOTAL; i++)
        {
            if (arr_Block[i] == null)
                continue;

            if (i != naviPos)
            {
                arr_Block[i].gameObject.SetActive(false);
            }
            else
            {
                arr_Block[i].ClearClickAni();
            }
        }

        NewBattleManager.Instance.GetBattleBackGround().SetActive(true);
    }

    public void HideAllBlockOnTest(bool val)
    {
        // Toggles all blocks. When showing them, element effects flagged as deleted are hidden
        // again, monsters on layers 4 and 5 restart idle, and a layer 5 block re-enables the boss
        // effect.
        for (int i = 0; i < Constants.TILE_TOTAL; i++)
        {
            if (arr_Block[i] == null)
                continue;

            arr_Block[i].gameObject.SetActive(val);

            ElementEffectMgr element_root = null;

            if (arr_Block[i].ElementRoot != null)
                element_root = arr_Block[i].ElementRoot;

            if (val && element_root != null)
            {
                if (element_root.is_deleted == true)
                {
                    Debug.Log("HIDE ALL ELEMENT EFFECTTTTTTTTTTTTTTTTTTTTTTTTT");
                    element_root.HideAll();
                }
            }

            if (val)
            {
                if (arr_Block[i].itemlayer == 4 ||
                        arr_Block[i].itemlayer == 5)
                {
                    if (arr_Block[i].MobBattleBase != null && arr_Block[i].MobBattleBase._Bone != null)
                        arr_Block[i].MobBattleBase._Bone.Play("idle_01", PlayMode.StopAll);
                }

                if (arr_Block[i].itemlayer == 5)
                {
                    ShowBossEffect();
                }
            }
        }
    }

    public void HideDecorationOnTest(bool val)
    {
        if (_backGO != null)
        {
            _backGO.SetActive(val);
        }

        if (_frontGO != null)
        {
            _frontGO.SetActive(val);
        }
    }
    
    public void HideBackgroundOnTest(bool val)
    {
        if (_background != null)
        {
            _background.SetActive(val);
        }
    }

    /// <summary>
    /// 배경 스프라이트를 보드 위로 출력할지 보드 아래로 출력할 지에 대한 레이어 순서를 정하는 함수 
    /// </summary>
    /// <param name="val"></param>
    public void PushZBackground(bool val)
    {
        // false moves the background to z -100; true restores the z 150 set when it was created.
        if (_background != null)
        {
            if (val == false)
            {
                _background.transform.localPosition = new Vector3(_background.transform.localPosition.x, _background.transform.localPosition.y, -100);
            }
            else
            {
                _background.transform.localPosition = new Vector3(_background.transform.localPosition.x, _background.transform.localPosition.y, 150);
            }
        }
    }

    public void HideTopUIOnTest(bool val)
    {
        goPanel_UI_Battle_Top.SetActive(val);
        goPanel_UI_Battle_Reward.SetActive(val);
    }

    public void HideBottomUIOnTest(bool val)
    {
        goPanel_UI_Battle_Bottom.SetActive(val);
    }
    //Test
    public TextureAtlas GetTileObject_test()
    {
        return (TextureAtlas)GameObject.Instantiate(spriteTileMap6.atlas);
    }
#endregion


    public TextureAtlas GetTileObject()
    {
        // Returns a new copy of the tile atlas for the floor element: sprite maps 1 to 6 for Fire,
        // Water, Land, Wind, Dark and Light. Fire and any unlisted element use the first map. Each
        // call instantiates a fresh atlas.
        switch (P3GlobalDatas.currTowerFloorElementType)
        {
            case eElement.Fire:
            default:
                return (TextureAtlas)GameObject.Instantiate(spriteTileMap1.atlas);

            case eElement.Water:
                return (TextureAtlas)GameObject.Instantiate(spriteTileMap2.atlas);

            case eElement.Land:
                return (TextureAtlas)GameObject.Instantiate(spriteTileMap3.atlas);

            case eElement.Wind:
                return (TextureAtlas)GameObject.Instantiate(spriteTileMap4.atlas);

            case eElement.Dark:
                return (TextureAtlas)GameObject.Instantiate(spriteTileMap5.atlas);

            case eElement.Light:
                return (TextureAtlas)GameObject.Instantiate(spriteTileMap6.atlas);
        }
    }
}
