using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Runs as a single scene component; Instance locates or creates it, and all state lives in its
/// fields between requests.
/// </summary>
public class BattleNetworkLogic : MonoBehaviour {
	/// <summary>
	/// Doubles as the top of every percentage roll and as the number of entries in _random_table.
	/// </summary>
	const int k_random_max = 100;
	P3TIDungeon _tiDungeon;
	/// <summary>
	/// Counts blocks given a non-None element during one load; GetRandElement compares it to
	/// max_element_count, and each tile loader resets it to 0.
	/// </summary>
	int now_element_count;
	int _potion;
	int _party_level;
	int _gain_gold;
	public int MapFormIndex;
	public int MapFormDirectionIndex;
	public int camera_x;
	/// <summary>
	/// Allocated once in Awake with DefineMap.MAX entries and mutated in place afterwards; tile
	/// loaders address it as rows of 12 columns, so block = row * 12 + column.
	/// </summary>
	List<dralelor.BlockInfo> blocks = new List<dralelor.BlockInfo>();
	/// <summary>
	/// Cumulative thresholds indexed by eElement from _None to _Light, filled by SetElementRate and
	/// read by GetRandElement.
	/// </summary>
	int[] ElementBlockRate = new int[7];
	/// <summary>
	/// Slot 0 is the leader group; groups from BATTLE tiles are appended after it.
	/// </summary>
	List<dralelor.MonsterBlock> monster_block = new List<dralelor.MonsterBlock>();
	List<dralelor.ItemBlock> item_block = new List<dralelor.ItemBlock>();
	List<dralelor.TreasureBoxReward> chest_box = new List<dralelor.TreasureBoxReward>();
	int[] _material = new int[11];
	List<dralelor.HeroSimpleElement> _hero_simple = new List<dralelor.HeroSimpleElement>();
	/// <summary>
	/// Filled once in Awake and sent unchanged as the critical table in local replies.
	/// </summary>
	List<int> _random_table = new List<int>();
	/// <summary>
	/// While true, MonsterBlockInit reserves only the leader slot and tile loading appends the
	/// other groups.
	/// </summary>
	bool is_loader = true;

    void Awake()
    {
		// The BlockInfo objects are created here only; later loads reset their fields rather than
		// replacing them.
		for(int i=0; i<DefineMap.MAX; i++)
			blocks.Add(new dralelor.BlockInfo());
		for(int i=1; i<DefineMaterial.MAX; i++)
			_material[i] = 0;
		// Party slots run from 1 to MON_MAX_PARTY and only occupied slots are added, so
		// _hero_simple is packed in slot order; the HP copy in ResInformDungeonData depends on
		// that packing.
		for(int i=1; i<=DefineMonster.MON_MAX_PARTY; i++) {
			dralelor.HeroSimpleElement hero_simple_element = new dralelor.HeroSimpleElement();
			if( P3GameMgr.Instance.partyListMgr.currentPartyMgr != null )
			{
				P3Character character = P3GameMgr.Instance.partyListMgr.currentPartyMgr.GetMemberCharacter( i );
				if( character != null )
				{
					hero_simple_element.sn = character.iSN;
					hero_simple_element.element_enchant_level = 0;
					_hero_simple.Add(hero_simple_element);
				}
			}
		}
		for(int i=0; i<k_random_max; i++) {
			int rand = Util.GetRandom(1, 1000000);
			
			// In the puzzle tutorial on tower floor 1 each entry is forced to 99, so that floor
			// always gets the same table.
			if ( PuzzleTutorialMgr.Instance.IsPuzzleTutorial() && P3GlobalDatas._currTowerFloor == 1 )
			{
				rand = 99;
			}
			
			_random_table.Add(rand);
		}
	}

	/// <summary>
	/// Rebuilds the monster list for a new floor. In loader mode it holds one empty group at index
	/// 0, which a LEADER tile fills through CreateMonster(0, ...); otherwise it pre-creates
	/// DefineMonster.MAX groups for Generate_Monsters.
	/// </summary>
	void MonsterBlockInit() {
		monster_block.Clear();
		if(is_loader) {
			dralelor.MonsterBlock monster = new dralelor.MonsterBlock();
			monster_block.Add(monster);
		}
		else
		{
			for(int i=0; i<DefineMonster.MAX; i++)
			{
				dralelor.MonsterBlock monster = new dralelor.MonsterBlock();
				monster_block.Add(monster);
			}
		}
	}

	private static BattleNetworkLogic instance = null;
    /// <summary>
    /// Lazy singleton: the first access searches the scene for an existing component and, if none
    /// is found, creates a new GameObject carrying one; the result is cached in the static field.
    /// </summary>
    public static BattleNetworkLogic Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(BattleNetworkLogic)) as BattleNetworkLogic;
                if (instance == null)
                {
                    GameObject obj = new GameObject("_BattleNetworkLogic_OnlyClient");
                    instance = obj.AddComponent<BattleNetworkLogic>();
                }
            }
            return instance;
        }
    }
#region FloorIn
    public void ReqDungeonFloorInNew(int towerType, int MainFloor, long friendSN, bool is_week_hero) {
		ProcessDungeonNew(towerType, MainFloor);
	}
	/// <summary>
	/// Forwards to ProcessDungeon, which sends both floor-in replies before returning.
	/// </summary>
	public void ReqDungeonFloorIn(int towerType, int MainFloor, int tutorial_index) {
		ProcessDungeon(towerType, MainFloor, tutorial_index);
	}

	// 전투 시작
	public void ReqDungeonBattleStart(int click_block_number) {
		ProcessBattleStart(click_block_number);
	}

	/// <summary>
	/// Server floor data; while non-null it takes precedence over locally generated values in
	/// ResDungeonFloorIn, ResInformDungeonData, GetMapIndex and SetRandomBox.
	/// </summary>
	ClientResDungeonFloorInNew floor_in_new = null;
	
	/// <summary>
	/// Only stores the reply; the explicit cast throws InvalidCastException if _res is another
	/// type.
	/// </summary>
	public void ResDungeonFloorInNew(object _res)
	{
		floor_in_new = (ClientResDungeonFloorInNew)_res;
    }

	/// <summary>
	/// Builds the floor-in reply. Without server data it is OK with the local grid and map, or
	/// DP_ERROR when is_ok is false; with server data the result code, map and direction come from
	/// it and the local grid is rotated to match first.
	/// </summary>
	void ResDungeonFloorIn(bool is_ok) {
		ClientResDungeonFloorIn resppacket = new ClientResDungeonFloorIn();
		if(floor_in_new == null) {
			if (is_ok) {
				resppacket.result = dralelor.ResDungeonFloorIn.ResultCode.OK;
				resppacket.block = blocks;
				resppacket.camera_x = camera_x;

				// Map design test sends the globally chosen map and direction; the normal path
				// always reports W, which ProcMapFormDirection leaves unrotated.
				if(P3GlobalBattleDatas.bMapDesignTest)
				{
					resppacket.map_id = P3GlobalBattleDatas.iMapFormIndex;
					resppacket.map_direction = (dralelor.eMapDirection)P3GlobalBattleDatas.iMapFormDirectionIndex;
				}
				else
				{
					resppacket.map_id = MapFormIndex;
					resppacket.map_direction = dralelor.eMapDirection.W;
				}
			}
			else 
			{
				resppacket.result = dralelor.ResDungeonFloorIn.ResultCode.DP_ERROR;		
			}
		} 
		else 
		{
			resppacket.result = (dralelor.ResDungeonFloorIn.ResultCode)floor_in_new.result;
			// The direction must be stored globally before ProcMapFormDirection, because that
			// method reads it from P3GlobalBattleDatas rather than a parameter.
			P3GlobalBattleDatas.iMapFormDirectionIndex = (int)floor_in_new.map_direction;
	
			// Rotation updates blocks and the block_no of monster, item and chest entries
			// together, so the inform packet sent next matches this grid.
			ProcMapFormDirection();
			
			resppacket.block = blocks;
			resppacket.camera_x = camera_x;
			resppacket.map_id = floor_in_new.map_id;
			resppacket.map_direction = floor_in_new.map_direction;
			resppacket.now_prologue = floor_in_new.now_prologue;
			resppacket.daily_spend_dp = floor_in_new.daily_spend_dp;
		}

		BattleNetWork.Instance.RecvDungeonFloorIn(resppacket);
	}

	/// <summary>
	/// Builds the second reply with monsters, items, chests, hero HP and the critical table. When
	/// there is no server data and is_ok is false, the packet is sent with none of these fields
	/// set.
	/// </summary>
	void ResInformDungeonData(bool is_ok) {
		ClientInformDungeonFloorInData resppacket = new ClientInformDungeonFloorInData();
		if(floor_in_new == null) {
			if (is_ok) {
				resppacket.monster = monster_block;
				resppacket.item = item_block;
				resppacket.chest_box = chest_box;
				Debug.Log("ClientResDungeonFloorIn chest_box " + resppacket.chest_box.Count);
				// Local replies use fixed values: potion 1, gold 0, party level 1.
				resppacket.potion = 1;
				resppacket.gain_gold = 0;
				resppacket.party_level = 1;
				resppacket.material = _material;

				// Party slots are 1-based while _hero_simple is packed, so each slot with no HP
				// (-1) raises the offset.
				int offset = 1;
				// Example: slots 1 and 3 filled, slot 2 empty. Slot 1 writes _hero_simple[0]; slot
				// 2 reports -1, so offset becomes 2; slot 3 writes _hero_simple[1]. This holds
				// only while GetMemberHP returns -1 for exactly the slots Awake skipped.
				for(int i=1; i<=DefineMonster.MON_MAX_PARTY; i++) {
					float hp = NewBattleManager.Instance.GetMemberHP(i);
					if(hp != -1)
						_hero_simple[i-offset].hp  = (int)hp;
					else
						offset++;
				}
				resppacket.hero_simple = _hero_simple;
				resppacket.critical_table = _random_table;
			}
		}
		else 
		{
			// Monster groups come from the server, while items and chests remain the locally
			// loaded lists.
			resppacket.monster = floor_in_new.monster;
			foreach(dralelor.MonsterBlock monData in resppacket.monster)
			{
				Debug.Log("ResInformDungeonData : Monster block = " + monData.block_no + " index = " + monData.leader_monster);
			}
			resppacket.item = item_block;
			resppacket.chest_box = chest_box;
			Debug.Log("ClientResDungeonFloorIn chest_box " + resppacket.chest_box.Count);
			resppacket.potion = 0;
			resppacket.gain_gold = 0;
			resppacket.party_level = 1;
			resppacket.material = _material;
			resppacket.current_dp = (int)floor_in_new.current_dp;
			resppacket.spendDP = (int)floor_in_new.spend_dp;
			resppacket.type = floor_in_new.type;
			resppacket.floor = floor_in_new.floor;

			int offset = 1;
			for(int i=1; i<=DefineMonster.MON_MAX_PARTY; i++) {
				float hp = NewBattleManager.Instance.GetMemberHP(i);
				if(hp != -1)
					_hero_simple[i-offset].hp  = (int)hp;
				else
					offset++;
			}
			resppacket.hero_simple = _hero_simple;
			// The server's critical table replaces the local _random_table.
			resppacket.critical_table = floor_in_new.critical_table;
		}
		BattleNetWork.Instance.RecvInformDungeonFloorInData(resppacket);
	}

	/// <summary>
	/// Answers a battle start for the monster group at position index, found by ProcessBattleStart.
	/// The leader is sent with sn 0 and the sub monsters follow with sn 1, 2 and so on; on failure
	/// only the ERROR result is set.
	/// </summary>
	public void ResDungeonBattleStart(bool is_ok, int click_index, int index) {
		ClientResDungeonBattleStart resppacket = new ClientResDungeonBattleStart();
		if (is_ok) {
			resppacket.result = dralelor.ResDungeonBattleStart.ResultCode.OK;
			// index must be a valid position in monster_block whenever is_ok is true;
			// ProcessBattleStart only passes true when it is below Count.
			resppacket.monster_block_no = monster_block[index].block_no;
			resppacket.cirtical_start_pos = Util.GetRandom(0, 99);
			resppacket.evade_start_pos = Util.GetRandom(0, 99);

			// The puzzle block supplies the leader's HP; if no block is returned, the leader's
			// stat keeps its default HP.
			BlockInterface tile = (BlockInterface)P3GlobalBattleDatas._puzzlelogic.GetBlock( resppacket.monster_block_no );
			
			dralelor.Monster sub_monster = new dralelor.Monster();
			sub_monster.stat = new dralelor.Stat();
			sub_monster.code = monster_block[index].leader_monster;
			sub_monster.is_leader = true;
			sub_monster.level = P3GlobalBattleDatas._puzzlelogic.RandMobLevel;

			if( tile != null )
				sub_monster.stat.hp = (int)tile.MobBattleBase.hp;
			sub_monster.sn = 0;
			resppacket.monster.Add(sub_monster);

			// Example: a group with three sub monsters sends sn 0 for the leader and 1, 2, 3 for
			// the subs.
			int sn = 1;
			foreach(int sub_monsters in monster_block[index].sub_monsters) {
				dralelor.Monster sub_monster_1= new dralelor.Monster();
				sub_monster_1.stat = new dralelor.Stat();
				sub_monster_1.code = sub_monsters;
				sub_monster_1.level = P3GlobalBattleDatas._puzzlelogic.RandMobLevel;
				sub_monster_1.sn = sn;
				resppacket.monster.Add(sub_monster_1);
				sn++;
			}
			resppacket.hero_block_no = click_index;
		} else {
			resppacket.result = dralelor.ResDungeonBattleStart.ResultCode.ERROR;
		}

		BattleNetWork.Instance.RecvDungeonBattleStart(resppacket);
	}
	#endregion
	#region SuperBossIn
	/// <summary>
	/// Holds the last super boss row loaded; each boss request overwrites it.
	/// </summary>
	P3TIDungeonSuperBoss _tiSuperBoss;
	/// <summary>
	/// The explicit cast throws if the table returns another type; a null result stays null.
	/// </summary>
	P3TIDungeonSuperBoss LoadSuperBossTable(int index)
	{
		return (P3TIDungeonSuperBoss)P3TableMgr.Instance.GetData(eTableType.DungeonSuperBoss, index);	
	}
	/// <summary>
	/// Always replies OK. With a table row it sends monsters from mob6, mob7 and mob8 at max_level
	/// with sn starting at 0; without a row the monster list is empty, but the packet is still sent
	/// with the random table.
	/// </summary>
	public void ReqGiantBossIn( int super_boss_index )
	{
		ClientResSuperBossIn resppacket = new ClientResSuperBossIn();
		resppacket.result = dralelor.ResSuperBossIn.ResultCode.OK;

		_tiSuperBoss = LoadSuperBossTable(super_boss_index);
		
		dralelor.Monster sub_monster = new dralelor.Monster();
		sub_monster.stat = new dralelor.Stat();
		
		if( _tiSuperBoss != null )
		{
			// Three codes only, so the loop below requires MON_MAX_FRIEND to be at most 3 or
			// indexing throws.
			int[] TRUE_BOSS = { _tiSuperBoss.mob6_index, _tiSuperBoss.mob7_index, _tiSuperBoss.mob8_index };
			for(int i=0;i<DefineMonster.MON_MAX_FRIEND;++i)
			{
				dralelor.Monster monster = new dralelor.Monster();
				monster.stat = new dralelor.Stat();
				monster.code = TRUE_BOSS[i];
				monster.level = _tiSuperBoss.max_level;
				monster.sn = i;
				resppacket.monster.Add(monster);
			}
		}
		
		resppacket.critical_table = _random_table;
		BattleNetWork.Instance.RecvGiantBossIn(resppacket);

	}
	/// <summary>
	/// Sends mob1 at max_level as the first monster, or code 1 at level 1 when no row is found,
	/// then with a row adds MON_MAX - 1 more monsters chosen from mob1 to mob5.
	/// </summary>
	public void ReqSuperBossIn( int super_boss_index )
	{
		ClientResSuperBossIn resppacket = new ClientResSuperBossIn();
		resppacket.result = dralelor.ResSuperBossIn.ResultCode.OK;

		_tiSuperBoss = LoadSuperBossTable(super_boss_index);
		
		dralelor.Monster sub_monster = new dralelor.Monster();
		sub_monster.stat = new dralelor.Stat();

		if( _tiSuperBoss != null )
		{
			sub_monster.code = _tiSuperBoss.mob1_index;
			sub_monster.level = _tiSuperBoss.max_level;
		}
		else
		{
			sub_monster.code = 1;
			sub_monster.level = 1;
		}

		sub_monster.sn = 1;
		resppacket.monster.Add(sub_monster);
		
		if( _tiSuperBoss != null )
		{
			int[] FALSE_BOSS = { _tiSuperBoss.mob1_index, _tiSuperBoss.mob2_index, _tiSuperBoss.mob3_index,
								 _tiSuperBoss.mob4_index, _tiSuperBoss.mob5_index};
			for(int i=1;i<DefineMonster.MON_MAX;++i)
			{
				dralelor.Monster monster = new dralelor.Monster();
				monster.stat = new dralelor.Stat();
				// For i of 1 or more, GetMonsterSubIndex returns its random roll unchanged,
				// because its override applies only to number 0; the roll starts at 1, so
				// FALSE_BOSS[0] reaches the list only through the first monster above.
				monster.code = FALSE_BOSS[GetMonsterSubIndex(i, i)];
				monster.level = _tiSuperBoss.max_level;
				monster.sn = i;
				resppacket.monster.Add(monster);
			}
		}
		
		resppacket.critical_table = _random_table;
		BattleNetWork.Instance.RecvSuperBossIn(resppacket);

	}
	#endregion
	#region SuperBossBattleResult
	/// <summary>
	/// Echoes the caller's outcome and boss HP in an OK reply.
	/// </summary>
	public void ReqSuperBossBattleResult( bool is_win, int hp )
	{
		ClientResSuperBossBattleResult resppacket = new ClientResSuperBossBattleResult();
		resppacket.result = dralelor.ResSuperBossBattleResult.ResultCode.OK;
		resppacket.is_win = is_win;
		resppacket.boss_hp = hp;
		
		BattleNetWork.Instance.RecvSuperBossBattleResult(resppacket);
	}
	#endregion
	/// <summary>
	/// True when the dungeon row's dp is zero or more; _tiDungeon must already be set by FindTable
	/// or SetTableForTest.
	/// </summary>
	bool CheckDP() {
		if(_tiDungeon.dp >= 0)
			return true;
		else
			return false;
	}

	private void ProcessDungeonNew(int tower_type, int main_floor) {
	}
	
	/// <summary>
	/// MonsterBlockInit runs first so slot 0 exists before LEADER tiles are read. In test mode
	/// FindTable is skipped and the row must come from SetTableForTest. The tutorial path ignores
	/// the DP check, and a failed check sends both replies with is_ok false.
	/// </summary>
	private void ProcessDungeon(int tower_type, int main_floor, int tutorial_index) {
		MonsterBlockInit();
		if(P3GlobalDatas.bDungeonTestMode == false)
			FindTable(tower_type, main_floor);
		bool dung_dp = CheckDP();
		if( PuzzleTutorialMgr.Instance.IsPuzzleTutorial() == true )
		{
			if( tutorial_index == 1 )
				LoadTutoTileData (_tiDungeon);
			else
				LoadTileData (_tiDungeon);
			ResDungeonFloorIn(true);
			ResInformDungeonData(true);
		}
		else if(dung_dp == true) {
			LoadTileData (_tiDungeon);
			// Without server data, the map design test rotates locally to the globally chosen
			// direction.
			if( P3GlobalBattleDatas.bMapDesignTest == true )
			{
				ProcMapFormDirection();
			}
			ResDungeonFloorIn(true);
			ResInformDungeonData(true);
		}
		else {
			ResDungeonFloorIn(false);
			ResInformDungeonData(false);
		}
	}
	
	/// <summary>
	/// Reorients a 6-row by 12-column grid within its first camera_x columns by swapping blocks. N
	/// flips rows top to bottom, E mirrors columns, S applies both for a half turn, and W leaves
	/// the grid as loaded.
	/// </summary>
	void ProcMapFormDirection()
	{
		switch((dralelor.eMapDirection)P3GlobalBattleDatas.iMapFormDirectionIndex)
		{
			case dralelor.eMapDirection.W:
			{
			}
			break;
			
			case dralelor.eMapDirection.N:
			{
				// Only rows 0 to 2 are visited, pairing each with row 5 - i; visiting all six
				// would swap every pair back. Example: block 0 + n is exchanged with block 60 + n.
				for(int i=0; i<(6/2); ++i)
				{
					for(int n=0; n<camera_x; ++n)
					{
						BlockSwap((i*(12))+n, ((5-i)*(12))+n);
					}
				}
			}
			break;
						
			case dralelor.eMapDirection.E:
			{
				for(int dy=0; dy<6; dy++)
				{
					// Only half the width is visited for the same reason. Example camera_x 7:
					// columns 0 to 2 swap with 6 to 4, and column 3 stays in place.
					for(int dx=0; dx<camera_x/2; dx++)
					{
						BlockSwap( (dy*(12))+dx, (dy*(12))+(camera_x-1)-dx);
					}
				}
			}
			break;
			
			case dralelor.eMapDirection.S:
			{
				// E
				for(int dy=0; dy<6; dy++)
				{
					for(int dx=0; dx<camera_x/2; dx++)
					{
						BlockSwap( (dy*(12))+dx, (dy*(12))+(camera_x-1)-dx);
					}
				}
				// N
				for(int i=0; i<(6/2); ++i)
				{
					for(int n=0; n<camera_x; ++n)
					{
						BlockSwap((i*(12))+n, ((5-i)*(12))+n);
					}
				}
			}
			break;
		}
	}
	
	/// <summary>
	/// Exchanges the BlockInfo objects at two indices and moves any monster group, item or chest
	/// recorded at either index to the other. If several entries share an index, only the last one
	/// found in each list is moved.
	/// </summary>
	void BlockSwap(int indexA, int indexB)
	{
		// 블럭정보 스왑
		dralelor.BlockInfo sTemp = blocks[indexA];
		blocks[indexA] = blocks[indexB];
		blocks[indexB] = sTemp;
		
		// 몬스터 스왑
		dralelor.MonsterBlock sMonTempA = null;
		dralelor.MonsterBlock sMonTempB = null;
		// Both entries are found before any block_no changes, so an entry just moved to indexB
		// cannot be found again as the indexB entry.
		foreach(dralelor.MonsterBlock monData in monster_block)
		{
			if(monData == null) continue;
			
			if(monData.block_no == indexA)
			{
				sMonTempA = monData;
			}
			else if(monData.block_no == indexB)
			{
				sMonTempB = monData;
			}
		}
		if(sMonTempA != null)
			sMonTempA.block_no = indexB;
		if(sMonTempB != null)
			sMonTempB.block_no = indexA;
		
		
		// 아이템블록 스왑
		dralelor.ItemBlock itemTempA = null;
		dralelor.ItemBlock itemTempB = null;
		foreach(dralelor.ItemBlock itemData in item_block)
		{
			if(itemData == null) continue;
			
			if(itemData.block_no == indexA)
			{
				itemTempA = itemData;
			}
			else if(itemData.block_no == indexB)
			{
				itemTempB = itemData;
			}
		}
		if(itemTempA != null)
			itemTempA.block_no = indexB;
		if(itemTempB != null)
			itemTempB.block_no = indexA;
		
		
		// 박스 스왑
		dralelor.TreasureBoxReward boxTempA = null;
		dralelor.TreasureBoxReward boxTempB = null;
		foreach(dralelor.TreasureBoxReward boxData in chest_box)
		{
			if(boxData == null) continue;
			
			if(boxData.block_no == indexA)
			{
				boxTempA = boxData;
			}
			else if(boxData.block_no == indexB)
			{
				boxTempB = boxData;
			}
		}
		if(boxTempA != null)
			boxTempA.block_no = indexB;
		if(boxTempB != null)
			boxTempB.block_no = indexA;
		
	}
	
	/// <summary>
	/// Supplies the dungeon row directly; ProcessDungeon relies on this when bDungeonTestMode skips
	/// FindTable.
	/// </summary>
	public void SetTableForTest( P3TIDungeon dungeon )
	{
		_tiDungeon = dungeon;
	}

	// tower_type - 1: 일반던전, 2: 일반타워, 3, 길드, 4: Daily맵 , 5: 슈퍼보스 맵, 6: 주간보스 맵
	public P3TIDungeon FindTable(int tower_type, int main_floor) {
		// These tower types use main_floor directly as the Dungeon row id instead of scanning.
		if( tower_type == (int)eDungeonConstant.TOWERTYPE_TUTORIAL_BATTLE ||
		    tower_type == (int)eDungeonConstant.TOWERTYPE_PUZZLEPUZZLE ||
		    tower_type == (int)eDungeonConstant.TOWERTYPE_BATTLETUTORIAL ||
		    tower_type == (int)eDungeonConstant.TOWERTYPE_PYRAMID )
		{
			_tiDungeon = (P3TIDungeon)P3TableMgr.Instance.GetData(eTableType.Dungeon, main_floor);
			return _tiDungeon;
		}
		
		P3TIDungeon temp_dungeon = new P3TIDungeon();
		eTableType whitchTable = eTableType.Dungeon;

		int tower_type2 = tower_type;
		// Super boss floors are scanned in the DungeonSuperBoss table and always match floor 1.
		if(tower_type == (int)eDungeonConstant.TOWER_SUPERBOSS)
		{
			whitchTable = eTableType.DungeonSuperBoss;
			main_floor = 1;
		}
		
		int count = P3TableMgr.Instance.GetCount(whitchTable);
				
		// Scans rows 1 to count and takes the first with matching tower_type and floor, and for
		// weekly bosses also the current week type. If nothing matches, _tiDungeon keeps whatever
		// it held before.
		for(int i=1; i<=count; ++i)
		{
			temp_dungeon = (P3TIDungeon)P3TableMgr.Instance.GetData(whitchTable, i);
			if(temp_dungeon.tower_type == tower_type2)
			{
				if(tower_type == (int)eDungeonConstant.TOWER_WEEKLYBOSS)
				{
					if(temp_dungeon.floor == main_floor && temp_dungeon.week == P3GlobalDatas.currTowerWeekType)
					{
						_tiDungeon = temp_dungeon;
						break;
					}
				}
				else
				{
					if(temp_dungeon.floor == main_floor)
					{
						_tiDungeon = temp_dungeon;
						break;
					}
				}
			}
		}
		
		// 맵 디자인 테스트
		if(_tiDungeon != null && P3GlobalBattleDatas.bMapDesignTest)
		{
			// Writes onto the row object returned by the table manager, not a private copy.
			_tiDungeon.element_type = (int)P3GlobalBattleDatas.elementType;
		}
		
		return _tiDungeon;
	}
	
	/// <summary>
	/// Without server data, picks a random entry among map1 to map5; the leading 0 lets a roll of 1
	/// select map1. With server data, the server's map id is used.
	/// </summary>
	int GetMapIndex(P3TIDungeon dungeon)
	{
		if(floor_in_new == null) {
			int[] map_tables = new int[] { 0, dungeon.map1, dungeon.map2, dungeon.map3, dungeon.map4, dungeon.map5 };
			int rand = Util.GetRandom(1, 5);
			return map_tables[rand];
		}
		return floor_in_new.map_id;
	}
	
	/// <summary>
	/// Turns one tile code into a bit_flag value and registers chest or monster entries for that
	/// block as a side effect. The raw values 64 and 128 are returned as they stand.
	/// </summary>
	int GetBitFromTileData(int index, int block_no)
	{
		int tutorial_floor = 0;
		if(PuzzleTutorialMgr.Instance.IsPuzzleTutorial() == true)
			tutorial_floor = P3GlobalDatas.currTowerFloor;
		
		switch((dralelor.eMapBit) index)
		{
			case dralelor.eMapBit.NOTHING:
				return 64;
			
			// begin somethingness
			case dralelor.eMapBit.SOMETHINGNESS:
				return DefineMap.NORMAL;
			
			case dralelor.eMapBit.TREASURE: {
				// The chest is recorded with its block so SetRandomBox can later keep or drop it.
				chest_box.Add(SetBoxBlock(block_no));
				return DefineMap.BOX;
			}
			case dralelor.eMapBit.ALTAR:
			case dralelor.eMapBit.ESCAPE:
				return 128;
				
			// rand 50%
			case dralelor.eMapBit.BATTLE_RAND: {
				// Each 50% case succeeds on a roll of 50 or less out of 1 to k_random_max.
				if (Util.GetRandom(1,k_random_max) <= 50)
					return DefineMap.NORMAL;
				return 128;
			}
			case dralelor.eMapBit.TREASURE_RAND: {
				if (Util.GetRandom(1,k_random_max) <= 50)
				{
					chest_box.Add(SetBoxBlock(block_no));
					return DefineMap.BOX;
				}
				return 128;
			}
			
			case dralelor.eMapBit.BATTLE: {
				// Appends a new group and fills it at the last index, so with a nonzero index
				// CreateMonster picks a random leader.
				dralelor.MonsterBlock monster = new dralelor.MonsterBlock();
				monster_block.Add(monster);
				CreateMonster(monster_block.Count-1, block_no);
				return DefineMap.MOBBATTLE;
			}
			
			case dralelor.eMapBit.LEADER: {
				// Always fills slot 0; a second LEADER tile would reuse that slot, move its
				// block_no and add more sub monsters to the same list.
				CreateMonster(0, block_no);
				return DefineMap.LEADER_BATTLE;
			}
			case dralelor.eMapBit.START:
				return DefineMap.START;
			
		}
		// Codes not handled above get the same value as NOTHING.
		return 64;
	}
	
	// 주어진 인덱스.. 즉 몇번째인지 정보와 맵테이블 데이터를 이용해서 비트값을 리턴합니다.
	int GetBlockType(P3TIMapTile map_tile, int index, int block_no) {
		// Entry 12 is max_x; the loaders only pass column indices 0 to 11.
		int[] bits = new int[13] { map_tile.A, map_tile.B, map_tile.C, map_tile.D, map_tile.E, map_tile.F, map_tile.G, map_tile.H, map_tile.I, map_tile.J, map_tile.K, map_tile.L, map_tile.max_x };
		return GetBitFromTileData(bits[index], block_no);
	}
	
	/// <summary>
	/// Same as LoadTileData except for the design-test override and SetRandomBox, and it finishes
	/// with the fixed tutorial elements instead of random ones.
	/// </summary>
	void LoadTutoTileData(P3TIDungeon dungeon)
	{
		Reset_Tiles();
		item_block.Clear();
		now_element_count = 0;
		SetElementRate(dungeon);
		MapFormIndex = GetMapIndex(dungeon);
		// Each map takes 6 consecutive MapTile rows starting at 1. Example: map 3 uses rows
		// 13..18.
		int index = (MapFormIndex - 1) * 6 + 1;
		int end = index + 6;
		int count = 0;
		// The first row of the map supplies camera_x through max_x.
		P3TIMapTile mapTile = (P3TIMapTile)P3TableMgr.Instance.GetData(eTableType.MapTile, index);
		camera_x = mapTile.max_x;
		// Rows are read in reverse. Example map 1: row 6 fills blocks 0 to 11 and row 1 fills
		// blocks 60 to 71.
		for (int i = end - 1; i >= index; --i)
		{
			mapTile = (P3TIMapTile)P3TableMgr.Instance.GetData(eTableType.MapTile, i);
			for (int j = 0; j < 12; ++j)
			{
				// ORs onto the NORMAL flag set by Reset_Tiles, and count doubles as the block_no
				// given to registered entities.
				blocks[count].bit_flag |= GetBlockType(mapTile, j, count);
				++count;
			}
		}
		InitTileElementDataForTutorial();
	}
	
	/// <summary>
	/// Order matters: tiles are reset and rates set before reading the map, and _tiDungeon must
	/// already be set because SetElementRate and SetRandomBox read it.
	/// </summary>
	void LoadTileData(P3TIDungeon dungeon) {
		Reset_Tiles();
		item_block.Clear();
		now_element_count = 0;
		SetElementRate(dungeon);
		// GetMapIndex still runs in design test, using up a random roll, before its result is
		// replaced.
		MapFormIndex = GetMapIndex(dungeon);
		int index = (MapFormIndex - 1) * 6 + 1;
		int end = index + 6;
		
		if(P3GlobalBattleDatas.bMapDesignTest)
		{
			MapFormIndex = P3GlobalBattleDatas.iMapFormIndex;
			index = (MapFormIndex - 1) * 6 + 1;
			end = index + 6;
		}
		
		int count = 0;
		P3TIMapTile mapTile = (P3TIMapTile)P3TableMgr.Instance.GetData(eTableType.MapTile, index);
		camera_x = mapTile.max_x;
		for (int i = end-1; i >= index; --i) {
			mapTile = (P3TIMapTile)P3TableMgr.Instance.GetData(eTableType.MapTile, i);
			for (int j=0; j<12; ++j) {
				blocks[count].bit_flag |= GetBlockType(mapTile, j, count);
				++count;
			}
		}
		// Trimming comes before element assignment, so a dropped chest whose flag becomes exactly
		// NORMAL can still receive an element.
		SetRandomBox();
		InitTileElementData();
	}

	// 상자 위치만 정해주고 몬스터 위치는 그대로 유지합니다
	void SetRandomBox()
	{
		int lastIndex = chest_box.Count - 1;
		// The loop shuffles chest_box in place, so the boxes kept below are a random
		// treasure_box_count of those scanned.
		for(int i=lastIndex; i>0; i--) {
			// k is drawn from 0 to i, so each position swaps with itself or an earlier one.
			int k = Util.GetRandom(0, i);
			dralelor.TreasureBoxReward tempSource = chest_box[i];
			dralelor.TreasureBoxReward selected = chest_box[k];
			chest_box[i] = selected;
			chest_box[k] = tempSource;
		}
		
		// Example: five chests and treasure_box_count 2. Entries 2, 3 and 4 lose their box bit on
		// the grid and are removed below.
		for(int i=0; i<chest_box.Count; ++i) {
            if (i < _tiDungeon.treasure_box_count)
                continue;
           
			int blockNo = chest_box[i].block_no;
			// 선택 안된 놈들은 박스에서 제외
			blocks[blockNo].bit_flag &= ~DefineMap.BOX;
			blocks[blockNo].bit_flag |= DefineMap.NORMAL;
		}
		// When treasure_box_count is at least the number of chests, removeCount is zero or
		// negative and nothing is removed.
		int removeCount = chest_box.Count - _tiDungeon.treasure_box_count;
		if(removeCount > 0)
			chest_box.RemoveRange(_tiDungeon.treasure_box_count, removeCount);
		
		// Server ids and types are copied by position, so floor_in_new.treasure_box needs at least
		// as many entries as the chests kept.
		if(floor_in_new != null) {
			for(int i=0; i<chest_box.Count; ++i) {
				chest_box[i].id = floor_in_new.treasure_box[i].id;
				chest_box[i].box_type = floor_in_new.treasure_box[i].box_type;
			}
		}
	}
	
	/// <summary>
	/// Builds a floor without the map table. Max_Count is passed by ref as the next free block, so
	/// monsters, boxes, materials, one 129 block, one 65 block and the start fill consecutive
	/// blocks from 0 before ShuffleItem scatters the flags.
	/// </summary>
	void CreateTileData(P3TIDungeon dungeon) {
		Reset_Tiles();
		item_block.Clear();
		now_element_count = 0;
		
		SetElementRate(dungeon);
		// 몬스터 생성
		int Max_Count = DefineMonster.MAX;
		Generate_Monsters(ref Max_Count);
		// 박스 생성
		Generate_Box(ref Max_Count);
		// 물건 생성
		Generate_Materials(ref Max_Count);
		// 절벽 생성
		Generate_Tree(ref Max_Count);
		// 돌 생성
		Generate_DarkBlock(ref Max_Count);
		
		// 시작위치 오픈
		dralelor.BlockInfo sBlockInfo = blocks[Max_Count];
		sBlockInfo.bit_flag = DefineMap.START + DefineMap.NORMAL;
		Max_Count++;

		// 타일 셋어주고
		ShuffleItem();
		// Max_Count now equals the number of blocks filled above.
		FindGenData(Max_Count);
		InitTileElementData();
		OpenForStartPos();
	}

	/// <summary>
	/// Finds the first START block and ORs NORMAL into its up, down, left and right neighbours.
	/// Example with X_MAX 12 and start 13: blocks 1, 25, 12 and 14. The modulo checks stop left and
	/// right from wrapping to another row.
	/// </summary>
	void OpenForStartPos()
	{
		for(int i = 0; i < DefineMap.MAX; ++i)
		{
			dralelor.BlockInfo blockInfo = blocks[i];
			if((blockInfo.bit_flag & DefineMap.START) > 0)
			{
				if(i-DefineMap.X_MAX >= 0) blocks[i-DefineMap.X_MAX].bit_flag |= DefineMap.NORMAL;
				if(i+DefineMap.X_MAX < DefineMap.MAX) blocks[i+DefineMap.X_MAX].bit_flag |= DefineMap.NORMAL;
				if(i%DefineMap.X_MAX > 0) blocks[i-1].bit_flag |= DefineMap.NORMAL;
				if(i%DefineMap.X_MAX+1 < DefineMap.X_MAX) blocks[i+1].bit_flag |= DefineMap.NORMAL;
				break;
			}
		}
	}
	
	/// <summary>
	/// Calls SetGenData for indices below both item_size and DefineMap.MAX.
	/// </summary>
	void FindGenData(int item_size) {
		for(int i=0; i<DefineMap.MAX; i++) {
			if(i<item_size) 
				SetGenData(i, i);
		}
	}
	
	/// <summary>
	/// Maps a generation index to an entity by range: monsters first, then treasure_box_count new
	/// chests, then items. Example with DefineMonster.MAX 5, two boxes and one item: 0 to 4
	/// monsters, 5 and 6 chests, 7 item 0, matching the order CreateTileData fills blocks.
	/// </summary>
	void SetGenData(int block_no, int i) {
		int s_max = 0;
		// Monster check
		if(block_no < DefineMonster.MAX) {
			dralelor.MonsterBlock monster = monster_block[block_no];
			monster.block_no = i;
		}
		s_max += DefineMonster.MAX; 
		
		// Box check
		if(block_no >= s_max && block_no < s_max+_tiDungeon.treasure_box_count) {
			chest_box.Add(SetBoxBlock(i));
		}
		s_max += _tiDungeon.treasure_box_count; 
		// item check
		if(block_no >= s_max && block_no < s_max+item_block.Count) {
			dralelor.ItemBlock item = item_block[block_no - s_max];
			item.block_no = i;
		}
	}
	
	/// <summary>
	/// Swaps only bit_flag between BlockInfo objects, so the objects and their other fields stay in
	/// place.
	/// </summary>
	void ShuffleItem() {
		int lastIndex = DefineMap.MAX - 1;
		for(int i=lastIndex; i>0; i--) {
			int k = Util.GetRandom(0, i);
			
			dralelor.BlockInfo tempSource = blocks[i];
			dralelor.BlockInfo selected = blocks[k];
			
			int flag = tempSource.bit_flag;
			tempSource.bit_flag = selected.bit_flag;
			selected.bit_flag = flag;
		}
	}
	// 타일 초기화셋타일블록초기화
	void Reset_Tiles() {
		// Every block returns to NORMAL with element 0 before a new layout is ORed in.
		for(int i=0; i<DefineMap.MAX; i++) {
			dralelor.BlockInfo sTemp = blocks[i];
			sTemp.bit_flag = DefineMap.NORMAL;
			sTemp.element = 0;
		}
	}

	/// <summary>
	/// Presets three tutorial blocks; only block 37 has its flag forced to NORMAL.
	/// </summary>
	public void InitTileElementDataForTutorial()
	{
		dralelor.BlockInfo sTemp = blocks[37];
		sTemp.bit_flag = DefineMap.NORMAL;
		sTemp.element = 6; // 빛 원소
		sTemp.element_item_type = 5;
		
		sTemp = blocks[39];
		sTemp.element = 3; // 나무 원소
		sTemp.element_item_type = 0; // NONE
		
		sTemp = blocks[53];
		sTemp.element = 2; // 물 원소
		sTemp.element_item_type = 1; // 노말 아이템
	}

	/// <summary>
	/// Only blocks whose flag is exactly NORMAL get an element and item type; any extra bit
	/// excludes a block.
	/// </summary>
	public void InitTileElementData() {
		for(int i=0; i<DefineMap.MAX; i++) {
			dralelor.BlockInfo sTemp = blocks[i];
			if(sTemp.bit_flag == DefineMap.NORMAL) {
				sTemp.element = (int)GetRandElement();
				sTemp.element_item_type = (int)GetElementItemType();
			}
		}
	}
	
	/// <summary>
	/// Maps a roll from 1 to k_random_max onto bands: up to 20 buff, up to 30 normal, up to 35
	/// point, up to 40 party skill, up to 50 gold, and so on to weapon card up to 95, with NONE
	/// above. Example: 33 gives POINT_ITEM. In the tutorial the party skill band gives BUFF_ITEM.
	/// </summary>
	public dralelor.eElementItemType GetElementItemType()
	{
		dralelor.eElementItemType type = dralelor.eElementItemType.NONE;
		
		int rand = Util.GetRandom(1, k_random_max);
		
		if( rand <= 20)
			type = dralelor.eElementItemType.BUFF_ITEM;
		else if( rand <= 30)
			type = dralelor.eElementItemType.NORMAL_ITEM;
		else if( rand <= 35)
			type = dralelor.eElementItemType.POINT_ITEM;
		else if( rand <= 40)
		{
			if( PuzzleTutorialMgr.Instance.IsPuzzleTutorial() == true )
				type = dralelor.eElementItemType.BUFF_ITEM;
			else
				type = dralelor.eElementItemType.PARTY_SKILL;
		}
		else if( rand <= 50)
			type = dralelor.eElementItemType.GOLD;
		else if( rand <= 55)
			type = dralelor.eElementItemType.ELEMENT_ENCHANT;
		else if( rand <= 60)
			type = dralelor.eElementItemType.MINI_PUZZLE;
		else if( rand <= 65)
			type = dralelor.eElementItemType.CHAISTON;
		else if( rand <= 70)
			type = dralelor.eElementItemType.WIDE_PUZZLE;
		else if( rand <= 75)
			type = dralelor.eElementItemType.TIME;
		else if( rand <= 85)
			type = dralelor.eElementItemType.CHANCE;
        else if (rand <= 95)
            type = dralelor.eElementItemType.WEAPON_CARD;
		else
			type = dralelor.eElementItemType.NONE;
		
		return type;
	}
	
	/// <summary>
	/// Picks the first element whose cumulative threshold reaches the roll. Example: none_rate 40
	/// and fire_rate 20 give thresholds 40 and 60, so 55 picks Fire. A roll above the Light
	/// threshold leaves _None, and once the count passes max_element_count every further pick
	/// returns _None.
	/// </summary>
	public eElement GetRandElement() {
		int rand = Util.GetRandom(1, k_random_max);
		eElement element = eElement._None;
		// Relies on eElement values 0 to _Light matching the indices of ElementBlockRate.
		for( int i=0; i<=(int)eElement._Light; ++i ) {
			if(ElementBlockRate[i] >= rand ) {
				element = (eElement)i;
				break;
			}
		}
		if(element != eElement._None)
			now_element_count++;
		if(now_element_count > _tiDungeon.max_element_count)
			element = eElement._None;
		return element;
	}

	/// <summary>
	/// Reads _tiDungeon rather than its parameter and stores running sums, so each threshold
	/// includes all earlier rates.
	/// </summary>
	void SetElementRate(P3TIDungeon dungeon) {
		ElementBlockRate[(int)eElement._None] = _tiDungeon.none_rate;
		ElementBlockRate[(int)eElement._Fire] = ElementBlockRate[(int)eElement._None] + _tiDungeon.fire_rate;
		ElementBlockRate[(int)eElement._Water] = ElementBlockRate[(int)eElement._Fire] + _tiDungeon.water_rate;
		ElementBlockRate[(int)eElement._Tree] = ElementBlockRate[(int)eElement._Water] + _tiDungeon.tree_rate;
		ElementBlockRate[(int)eElement._Wind] = ElementBlockRate[(int)eElement._Tree] + _tiDungeon.wind_rate;
		ElementBlockRate[(int)eElement._Dark] = ElementBlockRate[(int)eElement._Wind] + _tiDungeon.dark_rate;
		ElementBlockRate[(int)eElement._Light] = ElementBlockRate[(int)eElement._Dark] + _tiDungeon.light_rate;
	}
	
	/// <summary>
	/// Marks one block at Max_Count with flag 129 and advances the index; max is fixed before the
	/// loop, so the increment does not extend it.
	/// </summary>
	void Generate_Tree(ref int Max_Count) {
		int make_count = 1;
		int max = make_count + Max_Count;
		for(int i=Max_Count; i<max; i++) {
			dralelor.BlockInfo sTemp = blocks[i];
			sTemp.bit_flag = 129;
			Max_Count += 1;
		}
	}
	
	/// <summary>
	/// Same pattern with flag 65.
	/// </summary>
	void Generate_DarkBlock(ref int Max_Count) {
		int make_count = 1;
		int max = make_count + Max_Count;
		for(int i=Max_Count; i<max; i++) {
			dralelor.BlockInfo sTemp = blocks[i];
			sTemp.bit_flag = 65;
			Max_Count += 1;
		}
	}
	
	/// <summary>
	/// Adds the box bit to treasure_box_count consecutive blocks starting at Max_Count.
	/// </summary>
	void Generate_Box(ref int Max_Count) {
		// 박스갯수만큼 생성하고 맥스 늘리고
		int make_count = _tiDungeon.treasure_box_count;
		int max = make_count + Max_Count;
		for(int i=Max_Count; i<max; i++) {
			dralelor.BlockInfo sTemp = blocks[i];
			sTemp.bit_flag |= DefineMap.BOX;
			Max_Count += 1;
		}
	}
	
	/// <summary>
	/// Each material type that is nonzero adds a MATERIAL block and an item entry at the next free
	/// index.
	/// </summary>
	void Generate_Materials(ref int Max_Count) {
		int rand = Util.GetRandom(1, k_random_max);
		rand = 0;
		if(_tiDungeon.material1_type != 0 && _tiDungeon.material1_chance >= rand) {
			dralelor.BlockInfo sTemp = blocks[Max_Count];
			sTemp.bit_flag |= DefineMap.MATERIAL;
			SetItemBlock(Max_Count, _tiDungeon.material1_type, DefineMap.MATERIAL);
			Max_Count += 1;
		}
		
		rand = Util.GetRandom(1, k_random_max);
		rand = 0;
		if(_tiDungeon.material2_type != 0 && _tiDungeon.material2_chance >= rand) {
			dralelor.BlockInfo sTemp = blocks[Max_Count];
			sTemp.bit_flag |= DefineMap.MATERIAL;
			SetItemBlock(Max_Count, _tiDungeon.material2_type, DefineMap.MATERIAL);
			Max_Count += 1;
		}
	}
	
	/// <summary>
	/// Stores the material code as index and converts the type argument through
	/// Util.GetItemIndexByMaterialType.
	/// </summary>
	void SetItemBlock(int block_no, int index, int type) {
		dralelor.ItemBlock item = new dralelor.ItemBlock();
		item.block_no = block_no;
		item.index = index;
		item.type = Util.GetItemIndexByMaterialType((eMaterialType)type);
		item_block.Add(item);
	}
	
	/// <summary>
	/// The id equals the block number locally; SetRandomBox may overwrite it with server ids.
	/// Tutorial floor 1 always uses WOOD boxes.
	/// </summary>
	dralelor.TreasureBoxReward SetBoxBlock(int block_no) {
		dralelor.TreasureBoxReward box = new dralelor.TreasureBoxReward();
		box.block_no = block_no;
		box.id = block_no;
		box.box_type = (dralelor.eTreasureBoxType) GetBoxType();
		if( PuzzleTutorialMgr.Instance.IsPuzzleTutorial() == true && 
			P3GlobalDatas.currTowerFloor == 1)
			box.box_type = dralelor.eTreasureBoxType.WOOD;
		return box;
	}

	dralelor.Reward GetReward(int box_type) {
		dralelor.Reward reward = new dralelor.Reward();
		reward.count = 1;
		reward.type = dralelor.eRewardType.MATERIAL;
		reward.index = 1;
		return reward;
	}

	/// <summary>
	/// Accumulates the three box rates against a roll from 1 to 1,000,000 and returns a 1-based
	/// type. Example rates 700000, 250000, 50000 with roll 800000: 700000 falls short, 950000
	/// reaches it, so type 2. A roll above the total returns 1.
	/// </summary>
	int GetBoxType() {
		int selIndex = 0;
		int accum = 0;
		int rand = Util.GetRandom(1, 1000000);
		int[] rates = new int[3] { _tiDungeon.treasure_box1_rate, _tiDungeon.treasure_box2_rate, _tiDungeon.treasure_box3_rate };
		for(int i=0; i<rates.Length; i++) {
			accum += rates[i];
			if(accum >= rand) {
				selIndex = i;
				break;
			}
		}
		return selIndex+1;
	}

	/// <summary>
	/// Fills group i: the leader code comes from GetMonsterIndex, and sub monsters are appended to
	/// the existing list. Group 0 gets mob2_count subs and the others max_mob_count - 1. On
	/// tutorial floor 1, non-leader groups use mob3 as leader.
	/// </summary>
	void CreateMonster(int i, int block_no) {
		dralelor.MonsterBlock monster = monster_block[i];
		int index = GetMonsterIndex(i);
		if(PuzzleTutorialMgr.Instance.IsPuzzleTutorial() == true && P3GlobalDatas.currTowerFloor == 1 && i > 0)
			index = 2;
		monster.leader_monster = GetMonsterCode(index);
		for(int j=0; j<GetMonsterSubMax(i); j++) {
			// For group 0 the first sub is always mob2; later subs are random.
			int sub_code = GetMonsterCode(GetMonsterSubIndex(i, j));
			monster.sub_monsters.Add(sub_code);
		}
		monster.block_no = block_no;
	}
	
	/// <summary>
	/// Expects monster_block to hold Max_Count groups, as MonsterBlockInit provides outside loader
	/// mode. Block 0 becomes the leader battle and the others mob battles, each with its group at
	/// the same index.
	/// </summary>
	void Generate_Monsters(ref int Max_Count) {
		for(int i=0; i<Max_Count; i++) {
			dralelor.BlockInfo sTemp = blocks[i];
			if( i == 0 )
				sTemp.bit_flag |= DefineMap.LEADER_BATTLE;
			else {
				sTemp.bit_flag |= DefineMap.MOBBATTLE;
			}
			CreateMonster(i, i);
		}

	}
	
	/// <summary>
	/// Leader group uses mob1_count; other groups use max_mob_count.
	/// </summary>
	int GetMonsterMax( int number ) {
		return (number == 0) ? _tiDungeon.mob1_count : _tiDungeon.max_mob_count;
	}
	
	int GetMonsterSubMax(int number) {
		return (number == 0) ? _tiDungeon.mob2_count : _tiDungeon.max_mob_count-1;
	}
	
	/// <summary>
	/// Group 0 always maps to index 0 (mob1); other groups take a GetRandom(1, 4) roll, which
	/// GetMonsterCode maps to mob2 to mob5.
	/// </summary>
	int GetMonsterIndex(int number) {
		int tower_monster_index = 0;
		
		int rand;
		switch(number) {
		case 0:
			break;
		default:
			rand = Util.GetRandom(1, 4);
			tower_monster_index = rand;
			break;
		}
		return tower_monster_index;
	}
	
	/// <summary>
	/// Indices 0 to 4 map to mob1 to mob5; any other index returns code 0.
	/// </summary>
	int GetMonsterCode(int index) {
		int code = 0;
		switch(index) {
		case 0:
			code = _tiDungeon.mob1_index;
			break;
		case 1:
			code = _tiDungeon.mob2_index;
			break;
		case 2:
			code = _tiDungeon.mob3_index;

			break;
		case 3:
			code = _tiDungeon.mob4_index;

			break;
		case 4:
			code = _tiDungeon.mob5_index;

			break;
		}
		return code;
	}
	
	/// <summary>
	/// Every case keeps the random roll except number 0 with slot 0, which is forced to 1 (mob2).
	/// </summary>
	int GetMonsterSubIndex(int number, int slot_index) {
		int tower_monster_index = Util.GetRandom(1, 4);
		switch(number) {
		case 0:
			if(slot_index == 0)
				tower_monster_index = 1;
			break;
		case 1:
			break;
		case 2:
			break;
		case 3:
			break;
		case 4:
			break;
		}
		return tower_monster_index;
	}
#region Battle Start
	/// <summary>
	/// Finds the first group whose block_no equals the clicked block. If none matches, i equals
	/// Count and the failure reply is sent; a match at DefineMonster.MAX or beyond also fails.
	/// </summary>
	void ProcessBattleStart(int click_block) {
		int i=0;
		for(i=0; i<monster_block.Count; ++i) {
			if(monster_block[i].block_no == click_block)
				break;
		}
		if( i < DefineMonster.MAX && i < monster_block.Count )
			ResDungeonBattleStart(true, click_block, i);
		else
			ResDungeonBattleStart(false, click_block, i);
	}
#endregion
}
