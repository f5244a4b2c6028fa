/*
 * Runs a grid dungeon puzzle. It turns clicks and drags on board blocks into move-count changes,
 * navigator movement, battles, pickups and floor changes. Most reactions are not run at once but
 * queued on PuzzleView2 through AddAction. Many of those calls pass the name of a method of this
 * component, such as OpenReward or NextFloorWithAddAction, so several private methods here are
 * reached only through those strings. Board state lives in PuzzleLogic (naviPos, MoveCount,
 * BattleLock, gain_item_mgr), and nearly every method reads or writes it. Drags fill tile_order,
 * which OnDragEnd replays through OnPuzzleUnitClick and OnDragCancle discards. Battles report back
 * through OnBattleEnd, and an opened door ends in ClearOpenDoor.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PuzzleController : MonoBehaviour
{
	/// <summary>
	/// Read only by InQueue. When true, each dragged block is checked for move cost and damage, and
	/// is stamped with its remaining move count.
	/// </summary>
	public bool game_mode = false;

	/// <summary>
	/// Awake calls Init on this before anything else, so it must already be assigned when the
	/// component wakes.
	/// </summary>
	public PuzzleLogic _puzzlelogic = null;
	public PuzzleView2 _puzzleview = null;

	/// <summary>
	/// Blocks gathered during a drag, in drag order. The same block may appear more than once.
	/// AllDeQueue replays and then empties it.
	/// </summary>
	public List<GameObject> tile_order = new List<GameObject>();
	/// <summary>
	/// Chest and element blocks that OnPuzzleUnitClick deferred during a drag replay. AllDeQueue
	/// opens them after the tiles and then empties the list.
	/// </summary>
	public List<GameObject> box_order = new List<GameObject>();
	/// <summary>
	/// Blocks already handled in this turn, searched by IsFind by reference. OnPuzzleClick adds to
	/// it, and OnBattleEnd empties it.
	/// </summary>
	public List<GameObject> temp_order = new List<GameObject>();

	public bool IsCancle = false;
	/// <summary>
	/// Set when a dragged block holds a monster. Drag end and drag cancel reset it.
	/// </summary>
	public bool IsWillCombat = false;

	/// <summary>
	/// Board index of the block whose battle was started last. It stays -1 until
	/// ClickMonsterWithAddAction runs, and OnBattleEnd and RetryBattle look the block up by it.
	/// </summary>
	public int combat_pos = -1;

	/// <summary>
	/// Counts dragged steps taken with no moves left (see InQueue). Only AllClearDeQueue resets it.
	/// </summary>
	private int damage_count = 0;		
	/// <summary>
	/// Number of move-costing blocks in the current drag. InQueue subtracts it from MoveCount to
	/// project the moves left after each step.
	/// </summary>
	private int use_move_count = 0;

	public float move_damage_rate = 10.0f;

	/// <summary>
	/// The drag callbacks do nothing unless DragStart is true. Dragging is set by the first drag
	/// callback. DragEnd, once set by end or cancel, makes later drag callbacks return early.
	/// </summary>
	public bool DragStart = false;
	public bool Dragging = false;
	public bool DragEnd = false;
	
	public bool MouseOver = false;

	private SystemMsgMgr SMMgr = null;
	/// <summary>
	/// Set to true when a door opens and when leaving for the main scene.
	/// </summary>
	public bool clicklock = true;
	public eElement get_element_type = eElement._End;

	public bool tuto_check_result = false;

	public bool is_boss_lock = false;

	public GameObject FogPlane;


	/// <summary>
	/// The controller is published globally before the logic is initialised, so code reached from
	/// Init that reads P3GlobalBattleDatas._puzzleController finds this instance. The test-mode
	/// flag picks the floor setup used.
	/// </summary>
	void Awake()
	{
		P3GlobalBattleDatas._puzzleController = this;

		_puzzlelogic.Init(this);

		if(P3GlobalDatas.bDungeonTestMode)
		{
		   _puzzlelogic.InitFoor_ForTest();
		}
		else
		{
			_puzzlelogic.InitFloor();
		}

	}

	/// <summary>
	/// Builds the map locally right away when the battle packet was already sent or the game is
	/// offline. Otherwise it asks the server for the floor instead of calling InitMap here.
	/// </summary>
	public void StartLoadPuzzleObject()
	{
		if( P3GlobalDatas.IsSendBattlePacket ||
		   !BattleNetWork.Instance.IsConnectOnline() ) {
			PuzzleLogicInit();
		}
		else
			_puzzlelogic.ReqDungeonFloorInNew();
	}

	// Use this for initialization
	void Start () {
		// SMMgr is used by CannotRetry and OnClick_Close, so those need Start to have run first.
		SMMgr = SystemMsgMgr.Instance.Init();
	}

	/// <summary>
	/// Clears the global reference and the shared lists so nothing keeps reaching this destroyed
	/// controller through P3GlobalBattleDatas.
	/// </summary>
	void OnDestroy()
	{
		P3GlobalBattleDatas._puzzleController = null;
		_puzzlelogic = null;
		_puzzleview = null;
		tile_order.Clear();
		box_order.Clear();
		temp_order.Clear();
	}

	public void PuzzleLogicInit()
	{
		_puzzlelogic.InitMap();
	}

	/// <summary>
	/// Entry point for a direct click. While a battle holds BattleLock, every click is ignored.
	/// </summary>
	public void OnPuzzleClick(GameObject clickObj)
	{
		if(_puzzlelogic.BattleLock)
			return ;

		// A click counts as using a move when the item layer is anything but NONE, BLOCK or BOX,
		// or the tile layer is anything but NONE or BLOCK. For example, an opened tile with both
		// layers NONE does not count, while a monster on the item layer does.
		bool _is_used_move_count = false;
		if((clickObj.GetComponent<BlockInterface>().itemlayer != (int)BlockState.NONE &&
		   clickObj.GetComponent<BlockInterface>().itemlayer != (int)BlockState.BLOCK &&
		    clickObj.GetComponent<BlockInterface>().itemlayer != (int)BlockState.BOX ) ||
		   ( clickObj.GetComponent<BlockInterface>().tilelayer != (int)BlockState.NONE &&
		    clickObj.GetComponent<BlockInterface>().tilelayer != (int)BlockState.BLOCK ))
			_is_used_move_count = true;


		// The full handler runs with is_click true, so any chest or element on the block opens at
		// once instead of being deferred to box_order.
		OnPuzzleUnitClick(clickObj, true);

		// Each block is remembered once, so IsFind and GetQueueBlockSize treat it as already
		// clicked.
		if(!IsFind(clickObj))
			temp_order.Add(clickObj);
		
		if(_puzzlelogic.MoveCount < 0 && _is_used_move_count == true)
		{
			Parametas param = new Parametas();
			param.ani_time = 1.0f;
			damage_count = 1;
			damage_count = 0;
		}
		

	}

	public bool CrossCheck(int now_pos)
	{
		return _puzzlelogic.IsCrossPos(now_pos);
	}

	public void BossBattleInit()
	{
	}

	/// <summary>
	/// Returns true when fewer than four characters are alive. For example, three live characters
	/// leave a slot free. In that case it also calls SetFriendSlot, so calling it has a side
	/// effect.
	/// </summary>
	bool IsEmptySlot()
	{
		bool result = false;	// 비어있지 않다.
		if(NewBattleManager.Instance.m_CharsLiveList.Count < 4)		// for문 다 돌 필요 없이 숫자개만 체크하자. 
		{
			result = true;	// 본인이 아닌게 비어있다.
			NewBattleManager.Instance.SetFriendSlot();
		}
		
		return result;
	}
	/// <summary>
	/// The help button is enabled only when a slot is free, an assist character is set, the tower
	/// is neither PVP nor SuperBoss, and assists remain. Otherwise the button is disabled.
	/// </summary>
	public void BattleFriendInit()
	{
		bool empty_slot = IsEmptySlot();
		if(empty_slot == true && 
		   P3GlobalDatas.currAssist != null &&
		   P3GlobalDatas.currTowerType != eTowerType.PVP &&
	   		P3GlobalDatas.currTowerType != eTowerType.SuperBoss && // 슈퍼보스 타입도 추가
			NewBattleManager.Instance.assist_count > 0)
			NewBattleManager.Instance.EnableHelpButton();		// 조력자로 나감.
		else
			NewBattleManager.Instance.UnableHelpButton();		// 주인공으로 나감.

	}

	/// <summary>
	/// Core block handler, used for direct clicks (is_click true) and drag replays (is_click
	/// false). It logs the click for the server, turns the navigator, spends at most one move,
	/// starts a battle, opens a door or walks, and finally picks up items. Only the battle-manager
	/// state can stop it early, not BattleLock, so later blocks of a drag replay are still handled
	/// after a monster sets the lock.
	/// </summary>
	public void OnPuzzleUnitClick(GameObject clickObj, bool is_click)
	{
		// 여기는 JSON관련 큐 리스트 인데
		// 드래그 할 때 이 타일을 전송하고
		{
			// 모든 클릭을 체크 . 
			// 다 체크 하면 리스트에 쌓인 것 보내기 . 
			if(BattleNetWork.Instance.IsConnectOnline() &&
			   clickObj.GetComponent<BlockInterface>().itemlayer != (int)BlockState.DUST &&
			   clickObj.GetComponent<BlockInterface>().itemlayer != (int)BlockState.DUST_RAND)
			{
				// Runs before the clickable-state check, so online clicks are recorded even when
				// the rest of the handler returns early. Blocks whose item layer is DUST or
				// DUST_RAND are not recorded.
				_puzzlelogic.AddClick(clickObj);
			}
		}

		// Once the click is logged, nothing else happens while the battle manager reports a
		// non-clickable state.
		if(!NewBattleManager.Instance.IsClickAbleState())
		{
			return;
		}

		BlockInterface block= clickObj.GetComponent<BlockInterface>();

		if(block == null)
		{
			Debug.Log("**********OnPuzzleUnitClick warring 2222");
			return ;
		}

		// 방향 전환.
		int _cNaviPos = _puzzlelogic.naviPos;
		int _BLockIndex = block.blockindex;
		// The turn is queued before any move action, so the navigator faces the target before
		// walking.
		RotateNaviCharacterAddAction(_cNaviPos, _BLockIndex);

		// The else-if chain means at most one move is spent per call. A plain tile also queues its
		// click animation, and so does a monster or chest block.
		if(block.IsTile())
		{
			// 무의미한 이동으로 체력 감소. 
			--(_puzzlelogic.MoveCount); 
			MoveCheckWithAddAction(block);
		}
		else if(MapUtil.IsMonsterState((BlockState)block.itemlayer) || block.itemlayer == (int)BlockState.CHEST)
		{
			--(_puzzlelogic.MoveCount);
			MoveCheckWithAddAction(block);
		}
		else if(block.tilelayer != (int)BlockState.NONE && block.tilelayer != (int)BlockState.BLOCK)	// 은서이거나, 이브러스, 눈보라이거나.
		{
			// Special tile layers cost a move but queue no animation.
			--(_puzzlelogic.MoveCount);
		}

		// 전투에 관한, 몬스터 및 위치.
		if(MapUtil.IsMonsterState((BlockState)block.itemlayer))
		{
			// Locking here makes OnPuzzleClick ignore input until OnBattleEnd releases the lock.
			// The battle is queued with the current MoveCount.
			_puzzlelogic.BattleLock = true;
			ClickMonsterWithAddAction(block.blockindex, _puzzlelogic.MoveCount);
		}
		// 도어
		else if( block.itemlayer == (int)BlockState.DOOR &&
			_puzzlelogic.IsLastMove() == true)
		{
			// The door only reacts when IsLastMove is true. The item layer is cleared first so the
			// door cannot be handled twice, then the open animation is queued.
			block.itemlayer = 0;
			clicklock = true;
			OpenDoorAniAddAction(block);
		}
		else if(_puzzlelogic.naviPos != block.blockindex)
		{
			// The cross and plain branches both queue the same walk.
			if(MapUtil.IsClickedCrossIndex( _puzzlelogic.naviPos, block.blockindex))
			{
				// 크로스로 움직일 경우.
				MoveWalkWithAddAction(block);
			}
			else
			{
				// 타일로 이동할 경우.
				MoveWalkWithAddAction(block);
			}
		}

		// 아이템.
		if(block.itemlayer == (int)BlockState.CHEST ||
		   block.elementtype != (int)eElement._Null)
		{
			// A direct click animates and shows the item now. A replayed drag step only defers the
			// block to box_order, which AllDeQueue opens after all tiles.
			if(is_click)
			{
				OnBoxClickWidthAddAction(clickObj);
				ItemViewWithAddAction(block.blockindex);
			}
			else
			{
				InQueueForBox(clickObj);
			}

			// Pickups use the deferred leak penalty (an attack-down on the block). A BLOCK item
			// layer uses the single leak action instead.
			CheckMoveCountAddAction(block.blockindex, false);
		}

		else if(block.itemlayer == (int)BlockState.BLOCK)
		{
			CheckMoveCountAddAction(block.blockindex, true);
		}

	}

	/// <summary>
	/// The three steps are queued in this order: the door's disappear step calls OpenDoorAni, a
	/// wait lasts as long as the door's own animation, and then ClearOpenDoor runs on this object.
	/// Clearing therefore starts only after the door has finished opening.
	/// </summary>
	void OpenDoorAniAddAction(BlockInterface clickblock)
	{
		Parametas param = new Parametas();
		param.ani_time = clickblock.GetDoorAniTime();

		_puzzleview.AddAction(PuzzleViewItemState2.Disappear, clickblock.gameObject, "OpenDoorAni", clickblock.gameObject, null);
		_puzzleview.AddAction(PuzzleViewItemState2.Wait, gameObject, string.Empty, gameObject, param);

		_puzzleview.AddAction(PuzzleViewItemState2.Disappear, gameObject, "ClearOpenDoor", gameObject, null);
	}

	/// <summary>
	/// Queues the tile click animation for the block.
	/// </summary>
	void MoveCheckWithAddAction(BlockInterface clickblock)
	{
		if(!_puzzlelogic.IsMoveCount())
		{
		}

		ClickTileWithAddAction(clickblock.blockindex);
	}

	/// <summary>
	/// Stores the count on the logic object and queues DamageHeroAni on the battle manager so the
	/// damage lands as soon as that step is reached.
	/// </summary>
	void DamageHeroAddAction(int damage_count)
	{
		_puzzlelogic.damage_count = damage_count;
		Debug.Log("DamageCount = " + damage_count);
		// 즉발로 대미지를 먹인다. 
		_puzzleview.AddAction(PuzzleViewItemState2.Disappear, NewBattleManager.Instance.gameObject, "DamageHeroAni", NewBattleManager.Instance.gameObject, null);
	}

	/// <summary>
	/// Without a BlockInterface the click is ignored. Otherwise the pickup animation and reward
	/// handling of ItemAniWithAddAction run for the block's index.
	/// </summary>
	public void OnBoxClickWidthAddAction(GameObject clickObj)
	{
		BlockInterface block = clickObj.GetComponent<BlockInterface>();
		if(block == null)
			return ;
		
		ItemAniWithAddAction(block.blockindex);		// 타일 애니메이션 연기.
	}

	/// <summary>
	/// Does something only when the total move counter has gone below zero and the leak flag is
	/// set. Both branches clear the flag, so the penalty is applied once until PuzzleLogic sets it
	/// again.
	/// </summary>
	void CheckMoveCountAddAction(int pos, bool is_single_action)
	{
		if(_puzzlelogic.TotalMoveCounter < 0 && _puzzlelogic.is_movecount_leak == true)
		{
			if(is_single_action)
			{
				// MoveCountLeakAction clears the flag itself and plays the leak effect on the
				// navigator's block.
				MoveCountLeakAction();
			}
			else
			{
				BlockInterface _cBlock = _puzzlelogic.GetBlock(pos);
				// A 0.1 attack-down with the foot flag is queued on the picked-up block.
				AddHeroElementAttDownBySwordAction(_cBlock, 0.1f, true);
				_puzzlelogic.is_movecount_leak = false;
			}
		}
	}


	/// <summary>
	/// Called with the battle result. It always reports friend success, releases BattleLock and
	/// forgets this turn's clicked blocks. Only a win changes the board.
	/// </summary>
	public void OnBattleEnd(bool is_win)
	{
		NewBattleManager.Instance.CheckFriendSuccess();		
		
		_puzzlelogic.BattleLock = false;
		
		temp_order.RemoveRange(0, temp_order.Count);

		if(is_win)
		{
			// On a win, this records the kill, hides the boss effect and applies any team
			// level-up, then reads the fought block back from combat_pos.
			_puzzlelogic.map_info_mgr.KillEnemy();

			// 보스일 경우, 몬스터 이펙트도 달고 돌아다니는데, 그것을 취소시킨다.
			_puzzlelogic.HideBossMobEffect();
			
			// 레벨 업도 있다면 ? 
			_puzzlelogic.TeamLevelUp();

			// 승리일 경우. 
			BlockInterface _cBlock = _puzzlelogic.GetBlock(combat_pos);

			// An argument of 1 lowers the remaining monster count by one. It must run exactly once
			// per win, or CheckBossLock and MonsterKillMessage will see a wrong count.
			_puzzlelogic.GetNowMonsterCount(1);		// 전투에서 상대방이 죽었으니, 카운트에 1 빼준다. 조심!!!!
			// Turns the fought block into an empty BLOCK, or into LASTMONSTER for a key or last
			// monster.
			RemoveMonsterWithAddAction(_cBlock.blockindex);

			_puzzlelogic.MonsterKillMoveCount();
			
			// 몬스터를 죽였을 때, 튜토리얼을 실행시킨다.
			if(PuzzleTutorialMgr.Instance.IsPuzzleTutorial())
			{
				if(P3GlobalDatas._currTowerFloor == 1 ||
				   P3GlobalDatas._currTowerFloor == 2 )
				{
					PuzzleTutorialMgr.Instance.OnBattleEnd();
				}
			}

			// 몬스터를 죽였으므로.. 이게 한번이라도 왔었는지 확인하자. 
			if(combat_pos == _puzzlelogic.DoorPos)
			{
				// 자동설정이 켜져있다면 오토 종료를 시킨다.
                if(P3GlobalBattleDatas._puzzlelogic.puzzle_auto_mgr.IsIgnoreAuto)
                {
                    if (PuzzleTutorialMgr.Instance.IsPuzzleTutorial() &&
                        P3GlobalDatas.currTowerFloor == 2)
                    {
                        
                    }
                    else
                    {

                        GoToDoorAddAction(combat_pos);
                    }
                }
                else if(SystemSettingMgr.bAutoPuzzle == false)
				{
                    GoToDoorAddAction(combat_pos);
				}
			}

		}
	}

	/// <summary>
	/// The move to the door is delegated to PuzzleAutoTest.
	/// </summary>
	void GoToDoorAddAction(int pos)
	{
		_puzzlelogic.PuzzleAutoTest(pos);
	}

	/// <summary>
	/// Only Normal, Week and Elite towers are checked, and only after a battle away from the door
	/// with total HP not above 80 percent. The first HP tutorial whose flag is still unset starts.
	/// When both flags are set, nothing happens.
	/// </summary>
	public void HPTutoCheckAndRun()
	{
		if(P3GlobalDatas.currTowerType == eTowerType.Normal ||
		   P3GlobalDatas.currTowerType == eTowerType.Week ||
		   P3GlobalDatas.currTowerType == eTowerType.Elite )
		{
			if(P3GlobalBattleDatas._puzzleController.combat_pos != P3GlobalBattleDatas._puzzlelogic.DoorPos &&
				NewBattleManager.Instance.IsTotalHPRate(0.8f) == false )
			{
				int _rand = Util.GetRandom(1, 2);
				if(!P3TutorialMgr.GetTutorialBoolFlag(eTutorialBoolType.HPLeak))
				{
					PuzzleTutorialMgr.Instance.HpLeak1_Start();
				}
				else if(!P3TutorialMgr.GetTutorialBoolFlag(eTutorialBoolType.HPLeak2))
				{
					PuzzleTutorialMgr.Instance.HpLeak2_Start();				
				}
			}
		}
	}

	/// <summary>
	/// The skill-blocked message appears only while the battle manager rejects clicks, and it is
	/// shown right away instead of being queued.
	/// </summary>
	public void CannotUseSkillMessage()
	{
		if(!NewBattleManager.Instance.IsClickAbleState())
		{
			string msg = Util.PuzzleString(2);
			_puzzlelogic.system_text_mgr.AddSystemMessage(TimeTextMgr.eMessageType.eSpecialText, msg, 0);
		}
	}
	
	public void NowAutoMessage()
	{
		string msg = Util.PuzzleString(1);
		_puzzlelogic.system_text_mgr.AddSystemMessage(TimeTextMgr.eMessageType.eSpecialText, msg, 0);
	}

	/// <summary>
	/// A positive count only queues the updated lock message. At exactly zero the camera pans to
	/// the boss, the lock is cleared and the camera comes back, in that queued order. A negative
	/// count does nothing.
	/// </summary>
	public void CheckBossLock()
	{
		int nowmonstercount = _puzzlelogic.GetNowMonsterCount(0);	// 0이면 모든 몬스터를 감시.
		if(nowmonstercount > 0)
		{
			UpdateLockCountAddAction();
		}
		else if(nowmonstercount == 0)
		{
			CameraMoveToBossAddAction();
			UpdateLockCountAddAction();
			ClearLockAddAction();
			CameraMoveReturnAddAction();
		}
	}

	/// <summary>
	/// A count of zero or more gets the normal kill message and returns false. A negative count,
	/// for example -1 after the boss itself falls, gets the boss-defeated message and returns true.
	/// Clear data is gained in both cases.
	/// </summary>
	public bool MonsterKillMessage()
	{
		bool is_win = false;
		int nowmonstercount = _puzzlelogic.GetNowMonsterCount(0);
		if(nowmonstercount >= 0)
		{
			string _bossstring = Util.GetStringForBoss(0);
			SystemMessageAddAction(TimeTextMgr.eMessageType.eKillMonster, _bossstring);
		}
		else
		{
			string _bossstring = Util.GetStringForBoss(3);
			string result_message = string.Format(_bossstring, Util.JOSA(_puzzlelogic.boss_monster_name, "을", true));
			SystemMessageAddAction(TimeTextMgr.eMessageType.eKillMonster, result_message);
			is_win = true;
		}

		P3GlobalBattleDatas._puzzlelogic.GainClearData(TimeTextMgr.eMessageType.eSpecialText);
		
		// true는 승리
		return is_win;
	}

	/// <summary>
	/// The view counts as left when the door is not to the right of the navigator. The camera moves
	/// only if the door column lies outside [camerapos, camerapos + 6). For example, with camerapos
	/// 3 a door at x 9 triggers the pan, while one at x 8 is already in view.
	/// </summary>
	void CameraMoveToBossAddAction()
	{
		BlockInterface door = _puzzlelogic.GetDoorClass();
		int doorpos = door.blockindex;
		int camerapos = _puzzlelogic.puzzle_panel.GetNowCameraPosX();
		Vector3 doorPos = _puzzlelogic.GetPosition(doorpos);
		Vector3 naviPos = _puzzlelogic.GetPosition(_puzzlelogic.naviPos);
		bool left = false;
		if(doorPos.x > naviPos.x)
			left = false;
		else
			left = true;
		
		Vector3 targetPos = _puzzlelogic.puzzle_panel.GetPanelPos(doorPos, left);
		
		Parametas param = new Parametas();
		
		// 카메라 이동으로 보스 등장을 알린다. 
		// 이미 카메라에 걸려 있으면 연출이 필요 없다.
		if( camerapos > (int)doorPos.x ||
		    camerapos + 6 <= (int)doorPos.x )
		{
			param.movePosVector = targetPos;
			_puzzleview.AddAction(PuzzleViewItemState2.MoveCameraToTarget, _puzzlelogic.puzzle_panel.gameObject, string.Empty, _puzzlelogic.puzzle_panel.gameObject, param);
		}
	}	
	
	/// <summary>
	/// Uses the same visibility test as CameraMoveToBossAddAction, so the camera only returns when
	/// it has moved. The target is the panel position of the navigator. One parameter set drives
	/// both the 0.2 s wait and the move.
	/// </summary>
	void CameraMoveReturnAddAction()
	{
		BlockInterface door = _puzzlelogic.GetDoorClass();
		int doorpos = door.blockindex;
		Vector3 doorPos = _puzzlelogic.GetPosition(doorpos);
		Vector3 naviPos = _puzzlelogic.GetPosition(_puzzlelogic.naviPos);
		bool left = false;
		if(doorPos.x > naviPos.x)
			left = false;
		else
			left = true;
		
		Vector3 currentPos = _puzzlelogic.puzzle_panel.GetPanelPos(naviPos, left);
		int camerapos = _puzzlelogic.puzzle_panel.GetNowCameraPosX();
		Parametas param = new Parametas();
		param.movePosVector = currentPos;
		param.ani_time = 0.2f;
		
		// 카메라 이동으로 보스 등장을 알린다. 
		// 이미 카메라에 걸려 있으면 연출이 필요 없다.
		if(camerapos > (int)doorPos.x ||
		   camerapos + 6 <= (int)doorPos.x )
		{
			_puzzleview.AddAction(PuzzleViewItemState2.Wait, null, null, null, param);
			_puzzleview.AddAction(PuzzleViewItemState2.MoveCameraToTarget, _puzzlelogic.puzzle_panel.gameObject, string.Empty, _puzzlelogic.puzzle_panel.gameObject, param);
		}
	}

	public void OnDefeat(GameObject target_gameobject, string ok_function_name, string cancle_function_name)
	{
		_puzzlelogic.reward_item_mgr.OnDefeat(target_gameobject, ok_function_name, cancle_function_name);
	}

	public void CloseDefeat()
	{
		_puzzlelogic.reward_item_mgr.CloseDefeat();
	}
	
	/// <summary>
	/// Runs after the door animation. Offline, rewards and progress are computed on the client and
	/// the floor-exit sequence is queued. Online, only the chest list is sent and the server reply
	/// drives what follows.
	/// </summary>
	public void ClearOpenDoor()
	{
		bool is_clear = false;
		is_clear = true;
		NewBattleManager.Instance.ReturnCharacterAniObjectForBattleEnd();


		if(BattleNetWork.Instance.IsConnectOnline() == false)
		{
			if(is_clear == true)
			{
				// 보스인것을 체크해주어야 한다. 
				// 튜토리얼이 아닌 경우에만. 
				if(PuzzleTutorialMgr.Instance.IsPuzzleTutorial() &&
				   (P3GlobalDatas.currTowerFloor == 1 || P3GlobalDatas.currTowerFloor == 2))
				{
				}
				else
				{
					// 보스가 먼저다.
					_puzzlelogic.RollGetSuperBossKey();
					_puzzlelogic.SetSuperBossKey();
				}
				
				// The previous level, experience and level-up requirement are stored before
				// AddUserExp, so the values from before the gain stay available.
				_puzzlelogic.gain_item_mgr.user_exp = (int)_puzzlelogic.GetRewardUserExp();	// +기본 경험치.
				
				if(_puzzlelogic.gain_item_mgr.user_exp > 0)
				{
					
					_puzzlelogic.gain_item_mgr.iBackupUserLevel = P3GameMgr.Instance.account.userLevel;
					_puzzlelogic.gain_item_mgr.iBackupUserExp = P3GameMgr.Instance.account.userExp;
					_puzzlelogic.gain_item_mgr.iBackupUserReqExpForLevelUp = P3GameMgr.Instance.account.tiUserLevel.require_exp_for_levelup;
					P3GameMgr.Instance.account.AddUserExp(_puzzlelogic.gain_item_mgr.user_exp);
				}
				
				int _exp = 0;
				// The member experience uses the same value for each slot and is granted through
				// AddExp by serial number.
				int _slot_exp = (int)_puzzlelogic.GetRewardCharacterExp();
				if(_slot_exp > 0)
				{
					// 실제 경험치 부여.
					P3PartyMgr party = P3GameMgr.Instance.partyListMgr.currentPartyMgr;
					// Party slots 1 to 4 are read; slot 0 is skipped. The member in the friend
					// slot gets 0; every other member gets _slot_exp.
					for(int index = 1 ; index <= 4 ; index++)
					{
						if(party.aMembers[index] != null)
						{
							int _member_exp = _slot_exp;
							if(NewBattleManager.Instance.friend_slot == index)
							{
								_member_exp = 0;
							}
							
							_puzzlelogic.AddExp(party.aMemberSNs[index], _member_exp);
							// _exp totals what was actually granted. For example, with 50 per
							// slot, members in slots 1 to 3 and the friend in slot 3, the total is
							// 100.
							_exp += _member_exp;
						}
						
						
					}
					
				}
				
				_puzzlelogic.SetHeroTotalExp(_exp);
				
				if(P3GlobalDatas.currTowerType == eTowerType.SuperBoss)
				{
					// 슈퍼보스를 공격했습니다.
					P3SuperBoss boss = P3GlobalDatas.currSuperBoss;
					// Clearing a super boss floor raises the boss level by one and resets its
					// state.
					boss.iLevel = boss.iLevel + 1;
					
					P3GlobalDatas.currSuperBoss.state = eSuperBossState._None;
				}

				if(P3GlobalDatas.currTowerType == eTowerType.Normal)
				{
					// The Normal tower keeps only the highest cleared floor. The other tower types
					// set a per-floor flag indexed by floor number.
					if(P3GameMgr.Instance.aClearedMaxFloor[(int)(int)(eTowerType.Normal)] < P3GlobalDatas.currTowerFloor)
						P3GameMgr.Instance.aClearedMaxFloor[(int)eTowerType.Normal] = P3GlobalDatas.currTowerFloor;
				}
				else if(P3GlobalDatas.currTowerType == eTowerType.Elite)
				{
					P3GameMgr.Instance.aEliteFloorClearFlags[P3GlobalDatas.currTowerFloor] = true;
				}
				else if(P3GlobalDatas.currTowerType == eTowerType.Week)
				{
					P3GameMgr.Instance.aWeekFloorClearFlags[P3GlobalDatas.currTowerFloor] = true;
				}
				else if(P3GlobalDatas.currTowerType == eTowerType.Element)
				{
					P3GameMgr.Instance.aElementFloorClearFlags[P3GlobalDatas.currTowerFloor] = true;
				}
				
				if(P3GlobalDatas.IsEventDungeon())
				{
					P3GameMgr.Instance.eventDungeonMgr.SetEventFloorClearFlags(P3GlobalDatas.currTowerFloor);
				}
			}

			// 리워드를 받음으로 인해 , 결과 연출이 넘어감. 
			GoToFloorAddAction(is_clear);


		}
		else
		{
			if(is_clear)
			{
				if(P3GlobalDatas.IsEventDungeon())
				{
					System.Collections.ArrayList chests = _puzzlelogic.gain_item_mgr.GetChestList();
					
					BattleNetWork.Instance.ReqEventDungeonResult(chests);														// 이벤트 던전 최종 보상 요청.
				}
				else
				{
					System.Collections.ArrayList chests = _puzzlelogic.gain_item_mgr.GetChestList();
					BattleNetWork.Instance.ReqDungeonFloorResult(chests);
				}
			}
		}
	}


	
	/// <summary>
	/// Queues the gain-item display, whose step calls OpenReward on this object.
	/// </summary>
	public void OpenRewardAddAction()
	{
		Parametas param = new Parametas();
		param.gain_items = _puzzlelogic.gain_item_mgr;
		
		_puzzleview.AddAction(PuzzleViewItemState2.DisplayGainItem, gameObject, "OpenReward", gameObject, param);
		
	}

	/// <summary>
	/// Does nothing unless is_exit is true. The steps are queued in this order: clear animation,
	/// ReviveAll, fixed tutorial gold, offline box opening, reward display, moving rewards to the
	/// inventory, then the floor change.
	/// </summary>
	public void GoToFloorAddAction(bool is_exit)
	{
		if(is_exit)
		{
			EndDungeonAniWithAddAction();
			
			// 현재 부활은 없지만 가능성을 둔 세팅. 
			_puzzleview.AddAction(PuzzleViewItemState2.Disappear, gameObject, "ReviveAll", gameObject, null);
			
			if(PuzzleTutorialMgr.Instance.IsPuzzleTutorial())
			{
				// Tutorial floors fix the gold at 75 on floor 1 and 90 on floor 2.
				if(P3GlobalDatas.currTowerFloor == 1)
					_puzzlelogic.gain_item_mgr.SetGainGold(75);
				else if(P3GlobalDatas.currTowerFloor == 2)
					_puzzlelogic.gain_item_mgr.SetGainGold(90);
			}
			
			if(!BattleNetWork.Instance.IsConnectOnline())
			{
				// Offline, boxes are resolved on the client before the reward display that shows
				// them.
				if(_puzzlelogic.gain_item_mgr.listBox.Count > 0) { OpenBoxs(); }
			}
			
			Parametas param = new Parametas();
			param.gain_items = _puzzlelogic.gain_item_mgr;

			_puzzleview.AddAction(PuzzleViewItemState2.DisplayGainItem, gameObject, "OpenReward", gameObject, param);
			
			_puzzleview.AddAction(PuzzleViewItemState2.Disappear, gameObject, "AllRewardItemToInven", gameObject, param);

			// 튜토리얼 중이 아니라면 바로 몇층으로 이동할것인지 루틴으로 넘어감. 
			// 서버일 경우 일단 이전 시점인 보상정보가 왔을때 한번만 요청을 보낸다.
			if(!BattleNetWork.Instance.IsConnectOnline()) { FloorUpWithAddAction(); }
			else
			{
				// Online event dungeons advance currentfloor here. FloorUpWithAddActionForServer
				// subtracts one again, so the next-floor step still logs the floor that was just
				// cleared.
				if(P3GlobalDatas.IsEventDungeon())
				{
						_puzzlelogic.currentfloor++;
						FloorUpWithAddActionForServer();
				}
				// 층올라야함 Json값의 floor+1 해주어서 올라가야됨.
				else _puzzlelogic.SendPacketReqDungeonFloorUp();
			}
		}
	}

	/// <summary>
	/// Reached by name from the DisplayGainItem steps. It opens the reward window on the view
	/// object.
	/// </summary>
	void OpenReward()
	{
		_puzzlelogic.reward_item_mgr.OnReward(_puzzleview.gameObject);
	}

	void CloseReward()
	{
		_puzzlelogic.reward_item_mgr.OnClicked_GetReward();
	}

	public void FloorUpWithAddAction()
	{
		_puzzleview.AddAction(PuzzleViewItemState2.Disappear, gameObject, "NextFloorWithAddAction", gameObject, null);
	}
	public void FloorUpWithAddActionForServer()
	{
		_puzzleview.AddAction(PuzzleViewItemState2.Disappear, gameObject, "NextFloorWithAddActionForServer", gameObject, null);
	}
	
	void AllRewardItemToInven()
	{
		_puzzlelogic.AllRewardItemToInven();
	}

	void RefillTile()
	{
		_puzzlelogic.RefillMap();
	}

	void RestoreAll()
	{
		NewBattleManager.Instance.RestoreAll();
	}
	void ReviveAll()
	{
		NewBattleManager.Instance.PlayerRevive();
	}

	void StartPosInit()
	{
	}

	/// <summary>
	/// Returns 0 for a block already clicked. Otherwise it counts the queued blocks not yet clicked
	/// whose tile and item layers are both NONE or BLOCK, which are the steps that cost no move.
	/// </summary>
	int GetQueueBlockSize(GameObject block)
	{
		int count = 0;
		
		bool is_find = IsFind(block);
		if(!is_find)
		{
			foreach(GameObject obj in tile_order)
			{
				if(IsFind(obj))	continue;
				
				if(obj.GetComponent<BlockInterface>().tilelayer == (int)BlockState.NONE ||
				   obj.GetComponent<BlockInterface>().tilelayer == (int)BlockState.BLOCK)
				{
					if(obj.GetComponent<BlockInterface>().itemlayer == (int)BlockState.NONE ||
					   obj.GetComponent<BlockInterface>().itemlayer == (int)BlockState.BLOCK)
					{
						++count;
						Debug.Log("Num ++ " + obj.GetComponent<BlockInterface>().itemlayer + "/" + obj.GetComponent<BlockInterface>().tilelayer);
					}
				}
				
			}
		}
		
		return count;
	}	
	
	/// <summary>
	/// Linear search of temp_order by object reference.
	/// </summary>
	bool IsFind(GameObject block)
	{
		bool is_find = false;
		
		foreach(GameObject obj in temp_order)
		{
			if(obj == block)
			{
				is_find = true;
				break;
			}
		}
		
		return is_find;
	}	

	/// <summary>
	/// Records one dragged block. In game mode it also projects move use and damage before the drag
	/// is committed.
	/// </summary>
	void InQueue(GameObject tile_object)
	{
		bool is_find = false;
		
		if(game_mode)
		{
			// 루팅하기위해 클릭하여 접근하는 
			// 상자나 벽돌에는 움직일 수 없으므로 상관없음
			
			foreach(GameObject obj in tile_order)
			{
				if(obj == tile_object)
				{
					Debug.Log("**********PuzzleController: InQueue Find obj=" + obj.name);
					is_find = true;
					break;
				}
			}
			
			// Only the first sighting of a non-BOX block is costed. The && conditions bind before
			// the ||, so the step costs a move when either layer holds something other than NONE
			// or BLOCK.
			if(!is_find && tile_object.GetComponent<BlockInterface>().itemlayer != (int)BlockState.BOX)
			{
				if(tile_object.GetComponent<BlockInterface>().tilelayer != (int)BlockState.NONE && tile_object.GetComponent<BlockInterface>().tilelayer != (int)BlockState.BLOCK ||
				   tile_object.GetComponent<BlockInterface>().itemlayer != (int)BlockState.NONE && tile_object.GetComponent<BlockInterface>().itemlayer != (int)BlockState.BLOCK)
				{
					++use_move_count;
					
					// Damage counts when the projected moves go negative or none were left to
					// start with. For example, with MoveCount 2 the third costing block gives 2 -
					// 3 = -1 and adds one damage.
					if(_puzzlelogic.MoveCount - use_move_count < 0 ||
					   _puzzlelogic.MoveCount <= 0  )
						++damage_count;
				}
				Debug.Log("**********PuzzleController: InQueue Not Found tile_object=" + tile_object.name);
			}
			
			// The block shows the moves projected to remain after this step, and this runs even
			// for duplicates.
			tile_object.GetComponent<BlockInterface>().movecount = _puzzlelogic.MoveCount - use_move_count;
		}
		// Json 파일 Tile 리스트에 쌓기
		tile_order.Add(tile_object);
		
	}
	
	void InQueueForBox(GameObject tile_object)
	{
		// Json 파일 Box 리스트에 쌓기
		box_order.Add(tile_object);
	}
	
	/// <summary>
	/// Commits a finished drag. BattleLock is released first, then every queued tile is replayed
	/// with is_click false, and that replay fills box_order. Online, the whole path is sent before
	/// the list is cleared.
	/// </summary>
	void AllDeQueue()
	{
		_puzzlelogic.BattleLock = false;
		
		bool is_uitem = true;
		
		// UnitItem 클릭 이벤트 발생시키기 (리스트 형식, 우 => 좌, 하 => 상)
		foreach(GameObject obj in tile_order)
		{
			OnPuzzleUnitClick(obj, false);
		}
		if(BattleNetWork.Instance.IsConnectOnline())
		{
			_puzzlelogic.AddDragList(tile_order);
		}
		tile_order.RemoveRange(0, tile_order.Count);

		is_uitem = true;
		
		// BOX 아이템 클릭 이벤트 발생시키기 (리스트 형식, 우 => 좌, 하 => 상)
		foreach(GameObject obj in box_order)
		{
			// 상자를 열면서 아이템을 먹을때 처리할 이펙트(?)를 추가한다.
			// 상자는 타일 클릭시 처리해 주기 때문에 자신의 타일 좌표를 구해야한다.
			// 아마도 한번만 호출되기에 첫번째 타일에서만 호출해 준다.
			if(is_uitem)
			{
				BlockInterface block = obj.GetComponent<BlockInterface>();
				if(block == null)
				{
					continue;
				}
				
				ItemViewWithAddAction(block.blockindex);
				is_uitem = false;
			}
			OnBoxClickWidthAddAction(obj);
		}
		// use_move_count is reset but damage_count is kept; only AllClearDeQueue clears it.
		use_move_count = 0;
		
		box_order.RemoveRange(0, box_order.Count);
	}

	/// <summary>
	/// Discards a cancelled drag without replaying it. The counters reset, and boxes get their tile
	/// color back.
	/// </summary>
	void AllClearDeQueue()
	{
		_puzzlelogic.BattleLock = false;
		
		use_move_count = 0;
		damage_count = 0;
		
		tile_order.RemoveRange(0, tile_order.Count);

		foreach(GameObject obj in box_order)
		{
			obj.GetComponent<BlockInterface>().InitTileColor();
		}
		
		box_order.RemoveRange(0, box_order.Count);
	}

	/// <summary>
	/// Marks the drag as active but otherwise changes nothing.
	/// </summary>
	public void OnPuzzleDraging()
	{
		Debug.Log("OnPuzzleDraging");
		if(!DragStart)
		{
			// Not Start
			return ;
		}

		if(!Dragging)
		{
			Dragging = true;
		}

		if(DragEnd)
		{
			// Service ended fail 
			return ;
		}

	}


	/// <summary>
	/// Drag checks run in this order: not started means the drag is ignored, Dragging is set even
	/// after DragEnd, and a finished drag stops here. Each accepted block is queued, and a monster
	/// flags an upcoming battle.
	/// </summary>
	public void OnPuzzleDrag(GameObject clickObj)
	{
		if(!DragStart)
		{
			// Not Start
			return ;
		}
		
		if(!Dragging)
		{
			Dragging = true;
		}
		
		if(DragEnd)
		{
			// Service ended fail 
			return ;
		}
		
		BlockInterface block= clickObj.GetComponent<BlockInterface>();

		if(block == null)
		{
			return ;
		}
		
		// Json 파일 Tile 리스트에 쌓기
		InQueue(clickObj);

		if(MapUtil.IsMonsterState((BlockState)block.itemlayer))
		{
			IsWillCombat = true;
		}

	}	
	
	public void SayBalloon(GameObject clickObj)
	{
	}
	
	public void OnDragStop()
	{
		DragStart = false;
	}
	
	/// <summary>
	/// Only an active drag is committed. The camera returns and the queued blocks replay before the
	/// flags reset. DragStart is cleared in every case.
	/// </summary>
	public void OnDragEnd()
	{	
		if(Dragging)
		{
			// 사이 이동중이었다면, 원래 상태로 돌린다. 
			_puzzlelogic.puzzle_panel.CameraReturn();
			
			AllDeQueue();
			
			Dragging = false;
			DragEnd = true;
			IsWillCombat = false;
			IsCancle = false;
		}
		
		DragStart = false;
	}	
	
	/// <summary>
	/// The move cursor is reset to the moves already spent even when no drag is active. For
	/// example, with a default of 10 and a MoveCount of 7, the cursor shows 3.
	/// </summary>
	public void OnDragCancle()
	{	
		int num = _puzzlelogic.DefaultMoveNum - _puzzlelogic.MoveCount;
		_puzzlelogic.SetMoveCursor( num );
		
		if(Dragging)
		{
			AllClearDeQueue();
			
			Dragging = false;
			DragEnd = true;
			IsWillCombat = false;
			DragStart = false;
			IsCancle = false;
		}
		
	}

	/// <summary>
	/// Starts the battle again at the last combat block. If combat_pos no longer yields a block, it
	/// does nothing.
	/// </summary>
	public void RetryBattle()
	{
		BlockInterface block = _puzzlelogic.GetBlock(combat_pos);
		if(block != null)
		{
			ClickMonsterWithAddAction(block.blockindex, _puzzlelogic.MoveCount);
		}
	}
	
	/// <summary>
	/// Resolves every collected box on the client, offline only. Material boxes take their index
	/// from GetMaterialCount, and others from the dungeon drop table. The tutorial replaces the
	/// first two boxes with fixed gold: 100 each on floor 1 and 105 each on floor 2.
	/// </summary>
	void OpenBoxs()
	{
		int drop_index = 0;
		if(BattleNetWork.Instance.IsConnectOnline() == false)
		{
			for(int i = 0; i < _puzzlelogic.gain_item_mgr.listBox.Count; ++i) 
			{
				P3BattleBoxReward box = _puzzlelogic.gain_item_mgr.listBox[i];
				if(box.battleRewardType == eBattleRewardType.Material) 
				{
					drop_index = GetMaterialCount(box.iBoxType);
				}
				else 
				{
					drop_index = GetDropIndexFromBox(box.iBoxType);
				}

				if(PuzzleTutorialMgr.Instance.IsPuzzleTutorial()){
					// 튜토리얼 POINT 
					if(P3GlobalDatas.currTowerFloor == 1){
						if(i == 0){
							box.battleRewardType = eBattleRewardType.Gold;
							box.iSubType = 1;
							box.iCount = 100;}
						else if(i == 1){
							box.battleRewardType = eBattleRewardType.Gold;
							box.iSubType = 1;
							box.iCount = 100;}
					}
					else if(P3GlobalDatas.currTowerFloor == 2){
						if(i == 0){
							box.battleRewardType = eBattleRewardType.Gold;
							box.iSubType = 1;
							box.iCount = 105;}
						else if(i == 1){
							box.battleRewardType = eBattleRewardType.Gold;
							box.iSubType = 1;
							box.iCount = 105;}
					}
				}else{
					OpenBoxItemForClient (drop_index, ref box);
				}
			}				 
		}
	}
	
	
	/// <summary>
	/// Offline and online both set the box gold and item text. The offline branch first adds
	/// param.drop_item.GOLD to the gains, before GetBoxGold assigns it. It then queues the drop,
	/// the open, ShowItem on the logic object and the box reset, in that order.
	/// </summary>
	void OpenBoxsWithAddAction()
	{
		Parametas param = new Parametas();
		param.drop_item = new DropItem();
		param.drop_item.target_obj = _puzzlelogic.gameObject;

		// 원본 골드 이외에는 서버 개통기에는 참조하지 않는 부분의 처리임.
		if(!BattleNetWork.Instance.IsConnectOnline())
		{
			_puzzlelogic.gain_item_mgr.AddGainGold( param.drop_item.GOLD );						// 골드 지어줌	
			param.drop_item.GOLD = _puzzlelogic.GetBoxGold();
			param.drop_item.ITEM_NAME = _puzzlelogic.gain_item_mgr.GetElementString();
			param.drop_item.ITEM_NAME += _puzzlelogic.gain_item_mgr.GetDropItemString();
		}
		else
		{
			param.drop_item.GOLD = _puzzlelogic.GetBoxGold();
			param.drop_item.ITEM_NAME = _puzzlelogic.gain_item_mgr.GetElementString();
			param.drop_item.ITEM_NAME += _puzzlelogic.gain_item_mgr.GetDropItemString();
		}
		
		
		
		_puzzleview.AddAction(PuzzleViewItemState2.DropBoxAni, _puzzlelogic.box_obj);
		
		// 상자의 위치와 크기 재조정.
		_puzzleview.AddAction(PuzzleViewItemState2.OpenBoxAni, _puzzlelogic.box_obj);
		
		_puzzleview.AddAction(PuzzleViewItemState2.ShowItem, _puzzlelogic.gameObject, "ShowItem", _puzzlelogic.gameObject, param);
		
		_puzzleview.AddAction(PuzzleViewItemState2.InitBox, _puzzlelogic.box_obj, "InitBoxPos", _puzzlelogic.gameObject, null);

	}

	/// <summary>
	/// Looks the drop index up in the ItemDrop table and returns the table's item index, or 0 when
	/// no row exists. With a reward record, the result is written into it and marked opened.
	/// Without one, the gains are added to gain_item_mgr directly.
	/// </summary>
	int OpenBoxItemForClient(int drop_index, ref P3BattleBoxReward boxReward)
	{
		P3TIItemDrop _Table = (P3TIItemDrop)P3TableMgr.Instance.GetData(eTableType.ItemDrop, drop_index);
		int item_index = 0;
		int random = 0;
		if(_Table != null)
		{
			item_index = _Table.item_index;
			
			// Type 2 yields one hero of item_index.
			if(_Table.type == 2 /*P3TableMgr.eDropType.Hero*/)
			{
				
				if(boxReward != null)
				{
					boxReward.bOpened = true;
					boxReward.battleRewardType = eBattleRewardType.Hero;
					boxReward.iSubType = item_index;
					boxReward.iCount = 1;
				}
				else
				{
					_puzzlelogic.gain_item_mgr.AddGainHero( item_index );
				}
				
				return item_index;
			}
			// 리워드 돈 및 아이템 보여주기, 아이템 박스 구현
			else if(_Table.type == 1) // 아이템 또는 돌
			{
				
				// Type 1 draws a count with Util.GetRandom between the row's minimum and maximum.
				random = Util.GetRandom(_Table.drop_count_min, _Table.drop_count_max);
				
				if(boxReward != null)
				{
					// A Material record is added to gains as stored, with its own subtype and
					// count. It is not marked opened, and the drawn count is not used for it.
					if(boxReward.battleRewardType == eBattleRewardType.Material)
					{
						_puzzlelogic.gain_item_mgr.AddGainMaterial(boxReward.iSubType, boxReward.iCount);
					}
					else
					{
						boxReward.bOpened = true;
						
						// Element items store their element type, and other items store the raw
						// item index.
						if(P3GameMgr.Instance.invenMgr.isElementItem(item_index))
						{
							boxReward.battleRewardType = eBattleRewardType.Element;
							boxReward.iSubType = (int)Util.GetElementTypeByItemIndex(item_index);
						}
						else
						{
							boxReward.battleRewardType = eBattleRewardType.Item;
							boxReward.iSubType = item_index;
						}
						
						boxReward.iCount = random;
					}
				}
				else
				{
					_puzzlelogic.gain_item_mgr.AddGainElement( (int)Util.GetElementTypeByItemIndex(item_index), random );
				}
				
				return item_index;
			}
			else if(_Table.type == 4) // 돈
			{
				random = Util.GetRandom(_Table.drop_count_min, _Table.drop_count_max);
				if(boxReward != null)
				{
					boxReward.bOpened = true;
					boxReward.battleRewardType = eBattleRewardType.Gold;
					boxReward.iSubType = 0;
					boxReward.iCount = random;
				}
				else
				{
					_puzzlelogic.gain_item_mgr.AddGainGold(random);
				}
				return item_index;
			}
		}
		
		return item_index;
	}

	int GetDropIndexFromBox(int box_type)
	{
		return _puzzlelogic.GetDropIndexFromBox(box_type);
	}

	/// <summary>
	/// Only tiles that report themselves as auto-openable get the queued click animation.
	/// </summary>
	void ClickTileWithAddAction(int clickindex)
	{
		BlockInterface clickblockInterface = _puzzlelogic.GetBlock(clickindex);
		if(clickblockInterface != null)
		{
			if(clickblockInterface.IsAutoOpenAbleTile() == true)
			{
				_puzzleview.AddAction(PuzzleViewItemState2.Disappear, clickblockInterface.gameObject, "PlayClickAni", clickblockInterface.gameObject, null);
			}
		}
	}

	/// <summary>
	/// Ends with the block's BoxItem parented under obj's parent, drawn at the BoxItem render layer
	/// and bound to obj as its reward item.
	/// </summary>
	public void InitRewardItemPos(GameObject obj, int clickblock)
	{
		BlockInterface block = _puzzlelogic.GetBlock(clickblock);
		if(block != null)
		{
			Transform boxParent = obj.transform.parent;
			block.BoxItem.transform.parent = block.transform;
			block.BoxItem.transform.parent = boxParent; // 상자의 위치의 기준을 맞추기 위한 부분
			block.BoxItem.GetComponent<BlockItemMgr>().SetLayer((int)RenderQueue.BoxItem);
			block.BoxItem.GetComponent<BlockItemMgr>().SetRewardItem(obj);        
		}
	}

	/// <summary>
	/// Queues positioning the item, a 0.5 s drop to z -10 that ends in HideItem, and the field-item
	/// message with the tile's index.
	/// </summary>
	void AddItemAniAddAction(GameObject obj, int clickblock)
	{
		BlockInterface block = _puzzlelogic.GetBlock(clickblock);
		if(block != null)
		{
			Parametas param = new Parametas();
            param.MoveCount = 2;
			if(obj != null)
			{

				_puzzleview.AddAction(PuzzleViewItemState2.InitBoxPos, obj, "InitRewardItemPos", block.gameObject, null);
				
				param.type = 2;
				param.ani_time = 0.5f;
				param.movePosVector = new Vector3(0, 0, -10);
				// 중력으로 떨어져 앉기
				_puzzleview.AddAction(PuzzleViewItemState2.MoveHPMark, block.BoxItem.gameObject, "HideItem", block.BoxItem.gameObject, param);
			
				string result_message = Util.GetFieldItemString(block.itemlayer);
				SystemMessageAddAction(TimeTextMgr.eMessageType.eGetItemText , result_message, block.tileinfo.index);
			}
		}
	}

	void AddTutorialAddAction(eTutorialType type)
	{
		Parametas param = new Parametas();
		param.type = (int)type;
		_puzzleview.AddAction(PuzzleViewItemState2.ShowTutorial, gameObject, "TutorialEnd", gameObject, param);
	}

	public void MoveCountUpAddAction(int move_count)
	{
		SystemMessageAddAction(TimeTextMgr.eMessageType.eAddMoveCount, move_count.ToString());
	}
	
	public void GoldUpAddAction(int gold)
	{
		SystemMessageAddAction(TimeTextMgr.eMessageType.eAddGold, gold.ToString());
	}

	void SystemMessageAddAction(TimeTextMgr.eMessageType message_type, string str)
	{
		SystemMessageAddAction(message_type, str, 0);
	}

	/// <summary>
	/// Shows the message at once on TimeTextMgr, skipping the action queue.
	/// </summary>
	void DirectSystemMessage(TimeTextMgr.eMessageType message_type, string str, int num)
	{
		_puzzlelogic.system_text_mgr.GetComponent<TimeTextMgr>().AddSystemMessage(message_type, str, num);
	}


	/// <summary>
	/// Queued counterpart. num travels in param.type so AddSystemMessage receives it when the step
	/// runs.
	/// </summary>
	public void SystemMessageAddAction(TimeTextMgr.eMessageType message_type, string str, int num)
	{		
		Parametas param = new Parametas();
		param.message_type = message_type;
		param.str = str;
		param.type = num;
		
		_puzzleview.AddAction(PuzzleViewItemState2.SystemMessage, _puzzlelogic.system_text_mgr.gameObject, "AddSystemMessage", _puzzlelogic.system_text_mgr.gameObject, param);
	}

	/// <summary>
	/// State changes happen right away, and only the visuals are queued. The monster battle object
	/// is created, the tile layer becomes NONE and HP is recovered immediately.
	/// </summary>
	void OpenTileWithAddAction(int clickindex)
	{
		BlockInterface clickblockInterface = _puzzlelogic.GetBlock(clickindex);
		if(clickblockInterface != null)
		{
			if(clickblockInterface.IsAutoOpenAbleTile() == true)
			{
				_puzzleview.AddAction(PuzzleViewItemState2.OpenBlockEffect, clickblockInterface.gameObject, "PlayClickAni", clickblockInterface.gameObject, null);
				
				// 아이템 상자를 열었다면 UI 활성화 여기서 변겨을 저장 TileValue
				if(clickblockInterface.tileinfo.ItemLayer_2 == BlockState.CHEST)
				{
					_puzzleview.AddAction(PuzzleViewItemState2.Disappear, clickblockInterface.gameObject, "OpenItemTile", clickblockInterface.gameObject, null);
				}

				// Only element values strictly between _Null and SilenceStone are made visible.
				if(clickblockInterface.elementtype > (int)eElement._Null &&
				   clickblockInterface.elementtype < (int)eElement.SilenceStone)
				{
					_puzzleview.AddAction(PuzzleViewItemState2.Disappear, clickblockInterface.gameObject, "VisibleElementTile", clickblockInterface.gameObject, null);
				}
				
				// 레벨1 : 몬스터 죽임. 레벨2 : 보상만 끝내고 남은 몬스터 정보만 사라짐. 튜토 : 어차피 바닥의 돌을 주워서 마주했던 몹은 2회 클릭하고 전투 시작함.
				if(clickblockInterface.tileinfo.ItemLayer_2 == BlockState.MONSTER ||
				   clickblockInterface.tileinfo.ItemLayer_2 == BlockState.KEYMONSTER)
				{
					if(clickblockInterface.tileinfo.ItemLayer_2 == BlockState.KEYMONSTER)
					{
						// Key monsters also get the boss effect attached to their tile.
						_puzzlelogic.ShowBossMobEffect(clickblockInterface.transform);
					}
				NewBattleBase mobBattleBase = NewBattleManager.Instance.CreateMonsterForTile(ref clickblockInterface);
				
					clickblockInterface.MobBattleBase = mobBattleBase;
					clickblockInterface.HideMonsterTile();
				}
				
				clickblockInterface.tilelayer = (int)BlockState.NONE;
				
				// HP 회복.
				NewBattleManager.Instance.GainHP((float)NewBattleManager.Instance.HpRecoveryBlock);
			}
		}
		
	}

	/// <summary>
	/// Reached by name from ClearLockAddAction. It creates the boss battle object on the door block
	/// and starts its animation.
	/// </summary>
	public void MonsterEnterOnPuzzle()
	{
		BlockInterface doorblock = _puzzlelogic.GetDoorClass();
		NewBattleBase mobBattleBase = NewBattleManager.Instance.CreateMonsterForTile(ref doorblock);
		doorblock.MobBattleBase = mobBattleBase;
		doorblock.InitMonsterAni();
	}

	/// <summary>
	/// Only a KEYMONSTER on the door gets the boss effect and monster animation.
	/// </summary>
	public void AddBossEffect()
	{
		BlockInterface doorblock = _puzzlelogic.GetDoorClass();
		if(doorblock.tileinfo.ItemLayer_2 == BlockState.KEYMONSTER)
		{
			_puzzlelogic.ShowBossMobEffect(doorblock.transform);
			
			_puzzlelogic.InitMonstAni();
		}
	}

	/// <summary>
	/// Chests fly their BoxItem, and element blocks fly their ElementRoot. Other blocks queue
	/// nothing.
	/// </summary>
	public void ItemViewWithAddAction(int pos)
	{
		BlockInterface _cBlock = _puzzlelogic.GetBlock(pos);
		if(_cBlock == null)
			return ;
		
		if(_cBlock.itemlayer == (int)BlockState.CHEST)
		{
			_puzzleview.AddAction(PuzzleViewItemState2.ItemView, _cBlock.gameObject, "PlayBoxAni", _cBlock.BoxItem.gameObject, null);		// 날라다니는 상자 구현.
		}
		else if(_cBlock.elementtype != (int)eElement._Null)
		{
			_puzzleview.AddAction(PuzzleViewItemState2.ItemView, _cBlock.gameObject, "PlayBoxAni", _cBlock.ElementRoot.gameObject, null);
		}
	}

	/// <summary>
	/// Black at 0.7 alpha, or dark red when moves are leaking, because the red channel is raised to
	/// 1.
	/// </summary>
	Color FadeBackgroundColor()
	{
		Color _fade = new Color(0.0f, 0.0f, 0.0f, 0.7f);
		if(_puzzlelogic.IsLeakMoveCount)
			_fade.r = 1.0f;
		
		return _fade;
	}

	/// <summary>
	/// Every effect routine below follows the same timeline. The screen fades for 0.2 s, a buff
	/// panel shows, a second leak panel shows after 0.2 s if moves are leaking, the panel holds for
	/// 1.5 s, and the screen fades back for 0.2 s before the idle pose returns. Here the tile index
	/// 1 to 3 picks the box type, and any other index uses BoxType1.
	/// </summary>
	public IEnumerator GainChestEffectProc(BlockInterface block)
	{
		NewBattleCharacter battleChar = _puzzlelogic.navi_tile.GetComponentInChildren<NewBattleCharacter>();
		_puzzlelogic.talk_message.StopSpeechBallon();
		block.BoxItem.transform.localScale = new Vector3(0.0f, 0.0f, 1);
		ExplorationBuffType L_Type = ExplorationBuffType.None;
		if(_puzzlelogic.IsLeakMoveCount)
			L_Type = ExplorationBuffType.PowerDownFoot;
			
		NewBattleManager.Instance.ScreenFade(0.2f, FadeBackgroundColor());
		yield return new WaitForSeconds(0.2f);
		switch(block.tileinfo.index)
		{
		case 1: _puzzlelogic.exploration_screen.SetData(ExplorationBuffType.BoxType1, L_Type); break;
		case 2: _puzzlelogic.exploration_screen.SetData(ExplorationBuffType.BoxType2, L_Type); break;
		case 3: _puzzlelogic.exploration_screen.SetData(ExplorationBuffType.BoxType3, L_Type); break;
		default: _puzzlelogic.exploration_screen.SetData(ExplorationBuffType.BoxType1, L_Type); break;
		}
		_puzzlelogic.exploration_screen.Play();
		_puzzlelogic.map_info_mgr.GetBox();
		if(battleChar)
			battleChar._Bone.CrossFade(battleChar.GetAniName(AniType.eIdle04), 0.1f, PlayMode.StopAll);
		
		yield return new WaitForSeconds(0.2f);
		if(L_Type != ExplorationBuffType.None)
			_puzzlelogic.exploration_screen.Play2();
		
		yield return new WaitForSeconds(1.5f);
		NewBattleManager.Instance.ScreenFade(0.2f, new Color(0.0f, 0.0f, 0.0f, 0.0f));
		yield return new WaitForSeconds(0.2f);
		if(battleChar)
			battleChar._Bone.CrossFade(battleChar.GetAniName(AniType.eIdle), 0.1f, PlayMode.StopAll);
	}
	
	/// <summary>
	/// Same template as GainChestEffectProc with the power-up panel. The second panel's 0.2 s wait
	/// happens only when leaking.
	/// </summary>
	public IEnumerator PowerUpEffectProc(BlockInterface block)
	{
		NewBattleManager.Instance.AddTestLog(BattleTestLogMgr.TestLogType.LOG_POWER, 1);
		
		NewBattleCharacter battleChar = _puzzlelogic.navi_tile.GetComponentInChildren<NewBattleCharacter>();
		_puzzlelogic.talk_message.StopSpeechBallon();
		block.SetAcviteElementRoot(false);
		
		ExplorationBuffType L_Type = ExplorationBuffType.None;
		if(_puzzlelogic.IsLeakMoveCount)
			L_Type = ExplorationBuffType.PowerDownFoot;
			
		NewBattleManager.Instance.ScreenFade(0.2f, FadeBackgroundColor());
		yield return new WaitForSeconds(0.2f);
		
		_puzzlelogic.exploration_screen.SetData(ExplorationBuffType.PowerUp, L_Type);
		_puzzlelogic.exploration_screen.Play();
		if(battleChar)
			battleChar._Bone.CrossFade(battleChar.GetAniName(AniType.eIdle04), 0.1f, PlayMode.StopAll);
		if(L_Type != ExplorationBuffType.None)
		{
			yield return new WaitForSeconds(0.2f);
			_puzzlelogic.exploration_screen.Play2();
		}
		
		yield return new WaitForSeconds(1.5f);
		NewBattleManager.Instance.ScreenFade(0.2f, new Color(0.0f, 0.0f, 0.0f, 0.0f));
		yield return new WaitForSeconds(0.2f);
		if(battleChar)
			battleChar._Bone.CrossFade(battleChar.GetAniName(AniType.eIdle), 0.1f, PlayMode.StopAll);
	}
	
	/// <summary>
	/// Power-down version, which hides ElementRoot only when it exists.
	/// </summary>
	public IEnumerator PowerDownEffectProc(BlockInterface block)
	{
		NewBattleManager.Instance.AddTestLog(BattleTestLogMgr.TestLogType.LOG_POWER, -1);
		
		NewBattleCharacter battleChar = _puzzlelogic.navi_tile.GetComponentInChildren<NewBattleCharacter>();
		_puzzlelogic.talk_message.StopSpeechBallon();
		
		if(block.ElementRoot != null)
		{
			block.SetAcviteElementRoot(false);
		}
		
		ExplorationBuffType L_Type = ExplorationBuffType.None;
		if(_puzzlelogic.IsLeakMoveCount)
			L_Type = ExplorationBuffType.PowerDownFoot;
		
		NewBattleManager.Instance.ScreenFade(0.2f, FadeBackgroundColor());
		yield return new WaitForSeconds(0.2f);
		
		_puzzlelogic.exploration_screen.SetData(ExplorationBuffType.PowerDown, L_Type);
		_puzzlelogic.exploration_screen.Play();
		if(battleChar)
			battleChar._Bone.CrossFade(battleChar.GetAniName(AniType.eIdle03), 0.1f, PlayMode.StopAll);
		
		if(L_Type != ExplorationBuffType.None)
		{
			yield return new WaitForSeconds(0.2f);
			_puzzlelogic.exploration_screen.Play2();
		}
		
		yield return new WaitForSeconds(1.5f);
		NewBattleManager.Instance.ScreenFade(0.2f, new Color(0.0f, 0.0f, 0.0f, 0.0f));
		yield return new WaitForSeconds(0.2f);
		if(battleChar)
			battleChar._Bone.CrossFade(battleChar.GetAniName(AniType.eIdle), 0.1f, PlayMode.StopAll);
	}
	
	/// <summary>
	/// The leak effect has no second panel and plays a fixed animation name instead of a looked-up
	/// one.
	/// </summary>
	public IEnumerator MoveCountLeakEffectProc(BlockInterface block)
	{
		NewBattleManager.Instance.AddTestLog(BattleTestLogMgr.TestLogType.LOG_FOOT_LEAK);
		
		NewBattleCharacter battleChar = _puzzlelogic.navi_tile.GetComponentInChildren<NewBattleCharacter>();
		_puzzlelogic.talk_message.StopSpeechBallon();
		
		NewBattleManager.Instance.ScreenFade(0.2f, FadeBackgroundColor());
		yield return new WaitForSeconds(0.2f);
		
		_puzzlelogic.exploration_screen.SetData(ExplorationBuffType.PowerDownFoot, ExplorationBuffType.None);
		_puzzlelogic.exploration_screen.Play();
		if(battleChar)
			battleChar._Bone.CrossFade("idle_03", 0.1f, PlayMode.StopAll);
		
		yield return new WaitForSeconds(1.5f);
		NewBattleManager.Instance.ScreenFade(0.2f, new Color(0.0f, 0.0f, 0.0f, 0.0f));
		yield return new WaitForSeconds(0.2f);
		if(battleChar)
			battleChar._Bone.CrossFade(battleChar.GetAniName(AniType.eIdle), 0.1f, PlayMode.StopAll);
	}
	
	/// <summary>
	/// Heal version, with the HP-recover panel.
	/// </summary>
	public IEnumerator HealEffectProc(BlockInterface block)
	{
		NewBattleManager.Instance.AddTestLog(BattleTestLogMgr.TestLogType.LOG_HP);
		
		NewBattleCharacter battleChar = _puzzlelogic.navi_tile.GetComponentInChildren<NewBattleCharacter>();
		
		// 이때 풍선 말을 중지시켜야 된다. 
		if(battleChar != null)
			battleChar.speechballon.StopSpeechBallon();
		
		block.SetAcviteElementRoot(false);
		
		ExplorationBuffType L_Type = ExplorationBuffType.None;
		if(_puzzlelogic.IsLeakMoveCount)
			L_Type = ExplorationBuffType.PowerDownFoot;
			
		NewBattleManager.Instance.ScreenFade(0.2f, FadeBackgroundColor());
		yield return new WaitForSeconds(0.2f);
		_puzzlelogic.exploration_screen.SetData(ExplorationBuffType.HPRecover, L_Type);
		_puzzlelogic.exploration_screen.Play();
		
		if(battleChar)
			battleChar._Bone.CrossFade(battleChar.GetAniName(AniType.eIdle04), 0.1f, PlayMode.StopAll);
		
		if(L_Type != ExplorationBuffType.None)
		{
			yield return new WaitForSeconds(0.2f);
			_puzzlelogic.exploration_screen.Play2();
		}
		
		yield return new WaitForSeconds(1.5f);
		NewBattleManager.Instance.ScreenFade(0.2f, new Color(0.0f, 0.0f, 0.0f, 0.0f));
		yield return new WaitForSeconds(0.2f);
		if(battleChar)
			battleChar._Bone.CrossFade(battleChar.GetAniName(AniType.eIdle), 0.1f, PlayMode.StopAll);
	}
	
	/// <summary>
	/// Performs a random teleport. Before any effect, the logic is paused through is_teleport_wait
	/// and PuzzleMoveStop. After the fade and a camera shake, the target block is raised and the
	/// start particle plays at the old spot. naviPos changes and the camera walks, then the
	/// navigator moves to the target with the end particle. TeleportEndClick finally clears the
	/// wait and clicks the new block as if the player had.
	/// </summary>
	public IEnumerator TeleportEffectProc(BlockInterface block)
	{

		
		NewBattleCharacter battleChar = _puzzlelogic.navi_tile.GetComponentInChildren<NewBattleCharacter>();

		if(battleChar != null)
			battleChar.speechballon.StopSpeechBallon();
		
		block.SetAcviteElementRoot(false);
					
		int pos = _puzzlelogic.GetRandomTeleportPos();
		
		Parametas param = new Parametas();
		param.element_type = block.elementtype;
		param.ani_time = 1.0f;
		param.type = pos;
		

		
		_puzzlelogic.is_teleport_wait = true;
		_puzzlelogic.PuzzleMoveStop();
		
		BlockInterface _cBlock = _puzzlelogic.GetBlock(pos);
		
		ExplorationBuffType L_Type = ExplorationBuffType.None;
		if(_puzzlelogic.IsLeakMoveCount)
			L_Type = ExplorationBuffType.PowerDownFoot;
			
		NewBattleManager.Instance.ScreenFade(0.2f, FadeBackgroundColor());
		yield return new WaitForSeconds(0.2f);	

		_puzzlelogic.exploration_screen.SetData(ExplorationBuffType.Teleport, L_Type);
		_puzzlelogic.exploration_screen.Play();

		if(L_Type != ExplorationBuffType.None)
		{
			yield return new WaitForSeconds(0.2f);
			_puzzlelogic.exploration_screen.Play2();
		}
		
		yield return new WaitForSeconds(1.5f);
		NewBattleManager.Instance.ScreenFade(0.2f, new Color(0.0f, 0.0f, 0.0f, 0.0f));
		yield return new WaitForSeconds(0.2f);

		NewBattleManager.Instance.ShowBattleEffect_CameraShake();
		yield return new WaitForSeconds(0.2f);		
					
		if(battleChar)
			battleChar._Bone.CrossFade(battleChar.GetAniName(AniType.eIdle05), 0.1f, PlayMode.StopAll);
		InitTeleportBlock(pos);
		
		yield return new WaitForSeconds(0.5f);
		Vector3 L_cVec = _puzzlelogic.navi_tile.transform.localPosition;
		_puzzlelogic.navi_tile.GetComponent<NaviManager>().TeleportStart.transform.localPosition =
			new Vector3(L_cVec.x, L_cVec.y + 30, -60);	// 캐릭터 y스케일 크기만큼 집어 넣기
		_puzzlelogic.navi_tile.GetComponent<NaviManager>().TeleportStart.gameObject.SetActive(true);
		_puzzlelogic.navi_tile.GetComponent<NaviManager>().TeleportStart.GetComponent<ParticleSystem>().Play();
		param.LastNaviPos = _puzzlelogic.naviPos;
		_puzzlelogic.naviPos = pos;
		P3GlobalBattleDatas._puzzlelogic.CameraWalk(pos);		
		
		yield return new WaitForSeconds(0.2f);
		_puzzlelogic.navi_tile.transform.localPosition = _cBlock.transform.localPosition;
		
		_puzzlelogic.naviPos = pos;
		_puzzlelogic.UpdateBlockPosition(param.LastNaviPos);
		RotateNaviCharacterAddAction(param.LastNaviPos, pos);
		
			L_cVec = _puzzlelogic.navi_tile.transform.localPosition;
		yield return new WaitForSeconds(0.5f);
		_puzzlelogic.navi_tile.GetComponent<NaviManager>().TeleportEnd.transform.localPosition =
			new Vector3(L_cVec.x, L_cVec.y + 30, -60);
		_puzzlelogic.navi_tile.GetComponent<NaviManager>().TeleportEnd.gameObject.SetActive(true);
		_puzzlelogic.navi_tile.GetComponent<NaviManager>().TeleportEnd.GetComponent<ParticleSystem>().Play();
			
		yield return new WaitForSeconds(0.5f);
		TeleportEndClick();
		
		if(battleChar)
			battleChar._Bone.CrossFade(battleChar.GetAniName(AniType.eIdle), 0.1f, PlayMode.StopAll);		
	}	
	
	/// <summary>
	/// After the fade, this waits for BlockSheepWallProc to finish before marking every footprint.
	/// </summary>
	public IEnumerator AllMarkFootPrintEffectProc(BlockInterface block)
	{
		NewBattleCharacter battleChar = _puzzlelogic.navi_tile.GetComponentInChildren<NewBattleCharacter>();
		
		// 이때 풍선 말을 중지시켜야 된다. 
		if(battleChar != null)
			battleChar.speechballon.StopSpeechBallon();
		
		block.SetAcviteElementRoot(false);
		
		ExplorationBuffType L_Type = ExplorationBuffType.None;
		if(_puzzlelogic.IsLeakMoveCount)
			L_Type = ExplorationBuffType.PowerDownFoot;
		
		NewBattleManager.Instance.ScreenFade(0.2f, FadeBackgroundColor());
		yield return new WaitForSeconds(0.2f);


		_puzzlelogic.exploration_screen.SetData(ExplorationBuffType.AllFootPrint, L_Type);
		_puzzlelogic.exploration_screen.Play();
		if(battleChar)
			battleChar._Bone.Play("move_01_fun",PlayMode.StopAll);		
		
		if(L_Type != ExplorationBuffType.None)
		{
			yield return new WaitForSeconds(0.2f);
			_puzzlelogic.exploration_screen.Play2();
		}
		
		yield return new WaitForSeconds(1.5f);
		NewBattleManager.Instance.ScreenFade(0.2f, new Color(0.0f, 0.0f, 0.0f, 0.0f));
		yield return new WaitForSeconds(0.2f);
		yield return StartCoroutine( _puzzlelogic.BlockSheepWallProc() );
		
		
		yield return new WaitForSeconds(0.2f);

		_puzzlelogic.AddAllFootPrint();
		yield return new WaitForSeconds(0.2f);
		
		if(battleChar)
			battleChar._Bone.CrossFade(battleChar.GetAniName(AniType.eIdle), 0.1f, PlayMode.StopAll);

	}	
	
	/// <summary>
	/// Waits for BlockOutProc before removing all footprints.
	/// </summary>
	public IEnumerator RemoveFootPrintEffectProc(BlockInterface block)
	{
		NewBattleCharacter battleChar = _puzzlelogic.navi_tile.GetComponentInChildren<NewBattleCharacter>();
		
		// 이때 풍선 말을 중지시켜야 된다. 
		if(battleChar != null)
			battleChar.speechballon.StopSpeechBallon();
		
		block.SetAcviteElementRoot(false);

		ExplorationBuffType L_Type = ExplorationBuffType.None;
		if(_puzzlelogic.IsLeakMoveCount)
			L_Type = ExplorationBuffType.PowerDownFoot;
		
		NewBattleManager.Instance.ScreenFade(0.2f, FadeBackgroundColor());
		yield return new WaitForSeconds(0.2f);

		_puzzlelogic.exploration_screen.SetData(ExplorationBuffType.NoFootPrint, L_Type);
		_puzzlelogic.exploration_screen.Play();
		if(battleChar)
			battleChar._Bone.Play("lose",PlayMode.StopAll);				
		
		if(L_Type != ExplorationBuffType.None)
		{
			yield return new WaitForSeconds(0.2f);
			_puzzlelogic.exploration_screen.Play2();
		}
		
		yield return new WaitForSeconds(1.5f);
		NewBattleManager.Instance.ScreenFade(0.2f, new Color(0.0f, 0.0f, 0.0f, 0.0f));
		yield return new WaitForSeconds(0.2f);

		yield return StartCoroutine( _puzzlelogic.BlockOutProc() );
				
		_puzzlelogic.RemoveAllFootPrint();
		
		yield return new WaitForSeconds(0.5f);
		
		if(battleChar)
			battleChar._Bone.CrossFade(battleChar.GetAniName(AniType.eIdle), 0.1f, PlayMode.StopAll);		
	}

	/// <summary>
	/// Freeze version. The Silence, Blind, Invincibility, Regeneration and CooltimeReset routines
	/// below differ only in their panel.
	/// </summary>
	public IEnumerator FreezeEffectProc(BlockInterface block)
	{
		NewBattleCharacter battleChar = _puzzlelogic.navi_tile.GetComponentInChildren<NewBattleCharacter>();
		
		// 이때 풍선 말을 중지시켜야 된다. 
		if(battleChar != null)
			battleChar.speechballon.StopSpeechBallon();
		
		block.SetAcviteElementRoot(false);
		
		ExplorationBuffType L_Type = ExplorationBuffType.None;
		if(_puzzlelogic.IsLeakMoveCount)
			L_Type = ExplorationBuffType.PowerDownFoot;
		
		NewBattleManager.Instance.ScreenFade(0.2f, FadeBackgroundColor());
		yield return new WaitForSeconds(0.2f);

		_puzzlelogic.exploration_screen.SetData(ExplorationBuffType.Freeze, L_Type);
		_puzzlelogic.exploration_screen.Play();
		if(battleChar)
			battleChar._Bone.CrossFade(battleChar.GetAniName(AniType.eIdle02), 0.1f, PlayMode.StopAll);
		
		if(L_Type != ExplorationBuffType.None)
		{
			yield return new WaitForSeconds(0.2f);
			_puzzlelogic.exploration_screen.Play2();
		}
		
		yield return new WaitForSeconds(1.5f);
		NewBattleManager.Instance.ScreenFade(0.2f, new Color(0.0f, 0.0f, 0.0f, 0.0f));
		yield return new WaitForSeconds(0.2f);
		if(battleChar)
			battleChar._Bone.CrossFade(battleChar.GetAniName(AniType.eIdle), 0.1f, PlayMode.StopAll);

	}
	
	public IEnumerator SilenceEffectProc(BlockInterface block)
	{
		NewBattleCharacter battleChar = _puzzlelogic.navi_tile.GetComponentInChildren<NewBattleCharacter>();
		
		// 이때 풍선 말을 중지시켜야 된다. 
		if(battleChar != null)
			battleChar.speechballon.StopSpeechBallon();
	
		block.SetAcviteElementRoot(false);
		
		ExplorationBuffType L_Type = ExplorationBuffType.None;
		if(_puzzlelogic.IsLeakMoveCount)
			L_Type = ExplorationBuffType.PowerDownFoot;
			
		NewBattleManager.Instance.ScreenFade(0.2f, FadeBackgroundColor());
		yield return new WaitForSeconds(0.2f);
		
		_puzzlelogic.exploration_screen.SetData(ExplorationBuffType.Silence, L_Type);
		_puzzlelogic.exploration_screen.Play();
		if(battleChar)
			battleChar._Bone.CrossFade(battleChar.GetAniName(AniType.eIdle02), 0.1f, PlayMode.StopAll);
		
		if(L_Type != ExplorationBuffType.None)
		{
			yield return new WaitForSeconds(0.2f);
			_puzzlelogic.exploration_screen.Play2();
		}
		
		yield return new WaitForSeconds(1.5f);
		NewBattleManager.Instance.ScreenFade(0.2f, new Color(0.0f, 0.0f, 0.0f, 0.0f));
		yield return new WaitForSeconds(0.2f);
		if(battleChar)
			battleChar._Bone.CrossFade(battleChar.GetAniName(AniType.eIdle), 0.1f, PlayMode.StopAll);

	}
	
	public IEnumerator BlindEffectProc(BlockInterface block)
	{
		NewBattleCharacter battleChar = _puzzlelogic.navi_tile.GetComponentInChildren<NewBattleCharacter>();
		
		// 이때 풍선 말을 중지시켜야 된다. 
		if(battleChar != null)
			battleChar.speechballon.StopSpeechBallon();
		
		block.SetAcviteElementRoot(false);
		
		ExplorationBuffType L_Type = ExplorationBuffType.None;
		if(_puzzlelogic.IsLeakMoveCount)
			L_Type = ExplorationBuffType.PowerDownFoot;
		
		NewBattleManager.Instance.ScreenFade(0.2f, FadeBackgroundColor());
		yield return new WaitForSeconds(0.2f);

		_puzzlelogic.exploration_screen.SetData(ExplorationBuffType.Blind, L_Type);
		_puzzlelogic.exploration_screen.Play();
		if(battleChar)
			battleChar._Bone.CrossFade(battleChar.GetAniName(AniType.eIdle02), 0.1f, PlayMode.StopAll);
		
		if(L_Type != ExplorationBuffType.None)
		{
			yield return new WaitForSeconds(0.2f);
			_puzzlelogic.exploration_screen.Play2();
		}
		
		yield return new WaitForSeconds(1.5f);
		NewBattleManager.Instance.ScreenFade(0.2f, new Color(0.0f, 0.0f, 0.0f, 0.0f));
		yield return new WaitForSeconds(0.2f);
		if(battleChar)
			battleChar._Bone.CrossFade(battleChar.GetAniName(AniType.eIdle), 0.1f, PlayMode.StopAll);

	}

	public IEnumerator InvincibilityEffectProc(BlockInterface block)
	{
		NewBattleCharacter battleChar = _puzzlelogic.navi_tile.GetComponentInChildren<NewBattleCharacter>();
		
		// 이때 풍선 말을 중지시켜야 된다. 
		if(battleChar != null)
			battleChar.speechballon.StopSpeechBallon();
		
		block.SetAcviteElementRoot(false);
		
		ExplorationBuffType L_Type = ExplorationBuffType.None;
		if(_puzzlelogic.IsLeakMoveCount)
			L_Type = ExplorationBuffType.PowerDownFoot;
		
		NewBattleManager.Instance.ScreenFade(0.2f, FadeBackgroundColor());
		yield return new WaitForSeconds(0.2f);

		_puzzlelogic.exploration_screen.SetData(ExplorationBuffType.Invincibility, L_Type);
		_puzzlelogic.exploration_screen.Play();
		if(battleChar)
			battleChar._Bone.CrossFade(battleChar.GetAniName(AniType.eIdle02), 0.1f, PlayMode.StopAll);
		
		if(L_Type != ExplorationBuffType.None)
		{
			yield return new WaitForSeconds(0.2f);
			_puzzlelogic.exploration_screen.Play2();
		}
		
		yield return new WaitForSeconds(1.5f);
		NewBattleManager.Instance.ScreenFade(0.2f, new Color(0.0f, 0.0f, 0.0f, 0.0f));
		yield return new WaitForSeconds(0.2f);
		if(battleChar)
			battleChar._Bone.CrossFade(battleChar.GetAniName(AniType.eIdle), 0.1f, PlayMode.StopAll);

	}
	
	public IEnumerator RegenerationEffectProc(BlockInterface block)
	{
		NewBattleCharacter battleChar = _puzzlelogic.navi_tile.GetComponentInChildren<NewBattleCharacter>();
		
		// 이때 풍선 말을 중지시켜야 된다. 
		if(battleChar != null)
			battleChar.speechballon.StopSpeechBallon();
		
		block.SetAcviteElementRoot(false);
		
		ExplorationBuffType L_Type = ExplorationBuffType.None;
		if(_puzzlelogic.IsLeakMoveCount)
			L_Type = ExplorationBuffType.PowerDownFoot;
		
		NewBattleManager.Instance.ScreenFade(0.2f, FadeBackgroundColor());
		yield return new WaitForSeconds(0.2f);
		
		_puzzlelogic.exploration_screen.SetData(ExplorationBuffType.Regeneration, L_Type);
		_puzzlelogic.exploration_screen.Play();
		if(battleChar)
			battleChar._Bone.CrossFade(battleChar.GetAniName(AniType.eIdle02), 0.1f, PlayMode.StopAll);
		
		if(L_Type != ExplorationBuffType.None)
		{
			yield return new WaitForSeconds(0.2f);
			_puzzlelogic.exploration_screen.Play2();
		}
		
		yield return new WaitForSeconds(1.5f);
		NewBattleManager.Instance.ScreenFade(0.2f, new Color(0.0f, 0.0f, 0.0f, 0.0f));
		yield return new WaitForSeconds(0.2f);
		if(battleChar)
			battleChar._Bone.CrossFade(battleChar.GetAniName(AniType.eIdle), 0.1f, PlayMode.StopAll);

	}
	
	public IEnumerator CooltimeResetEffectProc(BlockInterface block)
	{
		NewBattleCharacter battleChar = _puzzlelogic.navi_tile.GetComponentInChildren<NewBattleCharacter>();
		
		// 이때 풍선 말을 중지시켜야 된다. 
		if(battleChar != null)
			battleChar.speechballon.StopSpeechBallon();
		
		block.SetAcviteElementRoot(false);
		
		ExplorationBuffType L_Type = ExplorationBuffType.None;
		if(_puzzlelogic.IsLeakMoveCount)
			L_Type = ExplorationBuffType.PowerDownFoot;
		
		NewBattleManager.Instance.ScreenFade(0.2f, FadeBackgroundColor());
		yield return new WaitForSeconds(0.2f);

		_puzzlelogic.exploration_screen.SetData(ExplorationBuffType.CooltimeReset, L_Type);
		_puzzlelogic.exploration_screen.Play();
		if(battleChar)
			battleChar._Bone.CrossFade(battleChar.GetAniName(AniType.eIdle02), 0.1f, PlayMode.StopAll);
		
		if(L_Type != ExplorationBuffType.None)
		{
			yield return new WaitForSeconds(0.2f);
			_puzzlelogic.exploration_screen.Play2();
		}
		
		yield return new WaitForSeconds(1.5f);
		NewBattleManager.Instance.ScreenFade(0.2f, new Color(0.0f, 0.0f, 0.0f, 0.0f));
		yield return new WaitForSeconds(0.2f);
		if(battleChar)
			battleChar._Bone.CrossFade(battleChar.GetAniName(AniType.eIdle), 0.1f, PlayMode.StopAll);

	}
	
	/// <summary>
	/// Used for any unlisted element. It holds for 1.0 s instead of 1.5 s.
	/// </summary>
	public IEnumerator ChickenEffectProc(BlockInterface block)
	{
		NewBattleCharacter battleChar = _puzzlelogic.navi_tile.GetComponentInChildren<NewBattleCharacter>();
		
		// 이때 풍선 말을 중지시켜야 된다. 
		if(battleChar != null)
			battleChar.speechballon.StopSpeechBallon();
		
		block.SetAcviteElementRoot(false);
		
		ExplorationBuffType L_Type = ExplorationBuffType.None;
		if(_puzzlelogic.IsLeakMoveCount)
			L_Type = ExplorationBuffType.PowerDownFoot;
		
		NewBattleManager.Instance.ScreenFade(0.2f, FadeBackgroundColor());
		yield return new WaitForSeconds(0.2f);
		
		_puzzlelogic.exploration_screen.SetData(ExplorationBuffType.Trap, L_Type);
		_puzzlelogic.exploration_screen.Play();
		if(battleChar)
			battleChar._Bone.CrossFade(battleChar.GetAniName(AniType.eIdle02), 0.1f, PlayMode.StopAll);
		
		if(L_Type != ExplorationBuffType.None)
		{
			yield return new WaitForSeconds(0.2f);
			_puzzlelogic.exploration_screen.Play2();
		}
		
		yield return new WaitForSeconds(1.0f);
		NewBattleManager.Instance.ScreenFade(0.2f, new Color(0.0f, 0.0f, 0.0f, 0.0f));
		yield return new WaitForSeconds(0.2f);
		if(battleChar)
			battleChar._Bone.CrossFade(battleChar.GetAniName(AniType.eIdle), 0.1f, PlayMode.StopAll);

	}
	
	/// <summary>
	/// Handles a pickup on the block at pos. is_value is true when the heroes lack the block's
	/// element. A held element gets only the power-up or heal effect, while a missing one branches
	/// on the tile's element_item_type. The item layer always ends as BLOCK, so the block cannot be
	/// picked up twice.
	/// </summary>
	public void ItemAniWithAddAction(int pos)
	{
		BlockInterface _cBlock = _puzzlelogic.GetBlock(pos);
		if(_cBlock == null)
			return ;
		
		
		Parametas move_param = new Parametas();
		move_param.movePosVector = new Vector3(0, 190, -600);				// 아이템 이펙트 규칙화.
		move_param.ani_time = 0.2f;
		
		move_param.is_value = !P3GlobalBattleDatas._puzzleController.IsHaveElement(_cBlock.elementtype);
		
		if(_cBlock.ElementRoot != null)
		{
			_cBlock.ElementRoot.SetAllLayer((int)RenderQueue.BlockItem);
		}
		
		
		if(_cBlock.itemlayer == (int)BlockState.CHEST)
		{	
			// 획득 보상은 항상 먼저 넣어준다. 
			P3BattleBoxReward reward = new P3BattleBoxReward();
			reward.iBoxType = _cBlock.tileinfo.index; // box_type;
			reward.id = (int)_cBlock.tileinfo.sub_index;  // id
			_puzzlelogic.gain_item_mgr.listBox.Add(reward);
			
			_puzzlelogic.gain_item_mgr.AddChestList( reward.id );
			Debug.Log( "Chest IDDDDDDDDDDDDDDDDDDDDDDDD: ::::::::::: " + reward.id );
			
			// 상자 보물획득을 통한 파워다운일 수 도 있으므로.
			_puzzleview.AddAction(PuzzleViewItemState2.GainChestEffect, _cBlock.gameObject);
		}
		else if(_cBlock.elementtype != (int)eElement._Null)
		{
			if(move_param.is_value == false)
			{
				// Of the elements already held, only sword, shield and flag raise attack. Every
				// other held element heals.
				if(_cBlock.elementtype == (int)eElement.PowerUpSword ||
				   _cBlock.elementtype == (int)eElement.PowerUpShield ||
				   _cBlock.elementtype == (int)eElement.PowerUpFlag)	
				{
					_puzzleview.AddAction(PuzzleViewItemState2.PowerUpEffect, _cBlock.gameObject);
					AddHeroElementAttUpBySwordAction(_cBlock);
				}
				else
				{
					_puzzleview.AddAction(PuzzleViewItemState2.HealEffect, _cBlock.gameObject);
					_puzzleview.AddAction(PuzzleViewItemState2.ElementHeal, gameObject, null, gameObject, move_param);
				}
				_cBlock.elementtype = (int)eElement._Null;
			}
			else
			{
				Parametas new_param = new Parametas();
				new_param.ani_time = 2.0f;
				
				// This switch reads tileinfo.element_item_type, not the block's elementtype that
				// the checks above use.
				switch((eElement)_cBlock.tileinfo.element_item_type)
				{
				case (eElement)eElement.HPHeal:
					_puzzleview.AddAction(PuzzleViewItemState2.HealEffect, _cBlock.gameObject);
					_puzzleview.AddAction(PuzzleViewItemState2.ElementHeal, gameObject, null, gameObject, move_param);
					break;
				
				case (eElement)eElement.PowerUp:
					_puzzleview.AddAction(PuzzleViewItemState2.PowerUpEffect, _cBlock.gameObject);
					Debug.Log("^^^^^^^^^^^^^^^POWER UP _________");
					AddHeroElementAttUpBySwordAction(_cBlock);
					break;
				
				case (eElement)eElement.PowerDown:
					_puzzleview.AddAction(PuzzleViewItemState2.PowerDownEffect, _cBlock.gameObject);
					Debug.Log("^^^^^^^^^^^^^^^POWER DOWN _________");
					AddHeroElementAttDownBySwordAction(_cBlock, 0.05f);
					break;

				case (eElement)eElement.NoFootPrint:
					_puzzleview.AddAction(PuzzleViewItemState2.RemoveFootPrintEffect, _cBlock.gameObject);
					break;

				case (eElement)eElement.AllMarkFootPrint:
					_puzzleview.AddAction(PuzzleViewItemState2.AllMarkFootPrintEffect, _cBlock.gameObject);
					break;
					
				case (eElement)eElement.FreezeStone:
					_puzzleview.AddAction(PuzzleViewItemState2.FreezeEffect, _cBlock.gameObject);
					break;
					
				case (eElement)eElement.TeleportStone:
					_puzzleview.AddAction(PuzzleViewItemState2.TeleportEffect, _cBlock.gameObject);
					break;		// 타일 효과 발동.

				case (eElement)eElement.SilenceStone:
					_puzzleview.AddAction(PuzzleViewItemState2.SilenceEffect, _cBlock.gameObject);
					break;
					
				case (eElement)eElement.BlindStone:
					_puzzleview.AddAction(PuzzleViewItemState2.BlindEffect, _cBlock.gameObject);
					break;
					
					// 추가 스톤
				case (eElement)eElement.Invincibility:
					_puzzleview.AddAction(PuzzleViewItemState2.InvincibilityEffect, _cBlock.gameObject);
					break;
					
				case (eElement)eElement.HPRegeneration:
					_puzzleview.AddAction(PuzzleViewItemState2.RegenerationEffect, _cBlock.gameObject);
					break;
					
				case (eElement)eElement.CooltimeReset:
					_puzzleview.AddAction(PuzzleViewItemState2.CooltimeResetEffect, _cBlock.gameObject);
					break;
					
				default:
					_puzzleview.AddAction(PuzzleViewItemState2.ChickenEffect, _cBlock.gameObject);
					break;
				}
				_cBlock.elementtype = (int)eElement._Null;
			}
		}
		
		_cBlock.itemlayer = (int)BlockState.BLOCK;

	}

	/// <summary>
	/// Queue-only teleport. It shows the message, queues a delay, runs InitTeleportBlock by name,
	/// moves with teleport steps and ends in TeleportEndClick.
	/// </summary>
	void AddHeroElementTeleportAction(BlockInterface block)
	{
		int pos = _puzzlelogic.GetRandomTeleportPos();
		
		Parametas param = new Parametas();
		param.element_type = block.elementtype;
		param.ani_time = 1.0f;
		param.type = pos;
		
		_puzzlelogic.is_teleport_wait = true;
		_puzzlelogic.PuzzleMoveStop();
		
		BlockInterface _cBlock = _puzzlelogic.GetBlock(pos);
		TeleportMessageAddAction();
		_puzzleview.AddAction(PuzzleViewItemState2.CommonDelay, NewBattleManager.Instance.gameObject, string.Empty, block.gameObject, param);
		_puzzleview.AddAction(PuzzleViewItemState2.InitTeleport, gameObject, "InitTeleportBlock", gameObject, param);
				
		MoveWithAddAction(_cBlock);
		_puzzleview.AddAction(PuzzleViewItemState2.Disappear, gameObject, "TeleportEndClick", gameObject, null);
	}
	
	void AddHeroElementRemoveFootStep(BlockInterface block)
	{
		Parametas param = new Parametas();
		param.element_type = block.elementtype;
		param.ani_time = 0.2f;
		
		string result_message = Util.GetSystemMessageString(TimeTextMgr.eMessageType.eLostTheWay);
		SystemMessageAddAction(TimeTextMgr.eMessageType.eLostTheWay, result_message);
		
		_puzzleview.AddAction(PuzzleViewItemState2.CommonDelay, NewBattleManager.Instance.gameObject, string.Empty, block.gameObject, param);
		_puzzleview.AddAction(PuzzleViewItemState2.Disappear, _puzzlelogic.gameObject, "RemoveAllFootPrint", _puzzlelogic.gameObject, null);
	}
	
	/// <summary>
	/// Shows the message, then after a 0.2 s delay queues BlockSheepWall and then AddAllFootPrint
	/// on the logic object.
	/// </summary>
	void AddHeroElementAllMarkFootStep(BlockInterface block)
	{
		Parametas param = new Parametas();
		param.element_type = block.elementtype;
		param.ani_time = 0.2f;
		
		string result_message = Util.GetSystemMessageString(TimeTextMgr.eMessageType.eBlackSheepWall);
		SystemMessageAddAction(TimeTextMgr.eMessageType.eBlackSheepWall, result_message);
		
		_puzzleview.AddAction(PuzzleViewItemState2.CommonDelay, NewBattleManager.Instance.gameObject, string.Empty, block.gameObject, param);
		_puzzleview.AddAction(PuzzleViewItemState2.Disappear, _puzzlelogic.gameObject, "BlockSheepWall", _puzzlelogic.gameObject, null);
		_puzzleview.AddAction(PuzzleViewItemState2.Disappear, _puzzlelogic.gameObject, "AddAllFootPrint", _puzzlelogic.gameObject, null);
	}
	
	/// <summary>
	/// Clears the leak flag before queueing, so CheckMoveCountAddAction will not apply the penalty
	/// again. The effect targets the navigator's block.
	/// </summary>
	public void MoveCountLeakAction()
	{
		Parametas param = new Parametas();
		param.ani_time = 0.05f;
		_puzzlelogic.is_movecount_leak = false;
		BlockInterface temp_block = _puzzlelogic.GetBlock(_puzzlelogic.naviPos);

		_puzzleview.AddAction(PuzzleViewItemState2.MoveCountLeakEffect, temp_block.gameObject, null, null, null);
		AddHeroElementAttDownBySwordAction(temp_block, 0.1f, true);
		
	}	

	void AddHeroElementAttUpBySwordAction(BlockInterface block)
	{
		Parametas param = new Parametas();
		param.element_type = block.elementtype;
		
		_puzzleview.AddAction(PuzzleViewItemState2.ElementAttUpBySword,
							  NewBattleManager.Instance.gameObject, "AddHeroSkillElement",
							  block.gameObject, param);
	}	

	/// <summary>
	/// Parametas fields carry other meanings here: ani_time holds the down rate and is_value holds
	/// the foot flag.
	/// </summary>
	void AddHeroElementAttDownBySwordAction(BlockInterface block, float down_rate, bool is_foot = false)
	{
		Parametas param = new Parametas();
		param.element_type = block.elementtype;
		param.ani_time = down_rate;
		param.is_value = is_foot;
		
		_puzzleview.AddAction(PuzzleViewItemState2.ElementAttDownBySword,
							  NewBattleManager.Instance.gameObject, string.Empty,
							  block.gameObject, param);
	}		
	
	/// <summary>
	/// This and the next two helpers queue a 0.5 s delay followed by an element action that calls
	/// AddHeroSkillElement.
	/// </summary>
	void AddHeroElementAttDownAction(BlockInterface block)
	{
		Parametas param = new Parametas();
		param.element_type = block.elementtype;
		param.ani_time = 0.5f;
		
		_puzzleview.AddAction(PuzzleViewItemState2.CommonDelay, 
							  NewBattleManager.Instance.gameObject, string.Empty,
							  block.gameObject, param);
		_puzzleview.AddAction(PuzzleViewItemState2.ElementAttDown,
							  NewBattleManager.Instance.gameObject, "AddHeroSkillElement",
							  block.gameObject, param);
	}

	void AddHeroElementAttUpAction(BlockInterface block)
	{
		Parametas param = new Parametas();
		param.element_type = block.elementtype;
		param.ani_time = 0.5f;
		
		_puzzleview.AddAction(PuzzleViewItemState2.CommonDelay, 
							  NewBattleManager.Instance.gameObject, string.Empty,
							  block.gameObject, param);
		_puzzleview.AddAction(PuzzleViewItemState2.ElementAttUp, 
							  NewBattleManager.Instance.gameObject, "AddHeroSkillElement",
							  block.gameObject, param);
	}

	void AddHeroElementFailAction(BlockInterface block)
	{
		Parametas param = new Parametas();
		param.element_type = block.elementtype;
		param.ani_time = 0.5f;
		
		_puzzleview.AddAction(PuzzleViewItemState2.CommonDelay, 
							  NewBattleManager.Instance.gameObject, string.Empty,
							  block.gameObject, param);
		_puzzleview.AddAction(PuzzleViewItemState2.ElementFail, 
							  NewBattleManager.Instance.gameObject, "AddHeroSkillElement",
							  block.gameObject, param);
	}
	
	public void TeleportMessageAddAction()
	{
		string result_message = Util.GetSystemMessageString(TimeTextMgr.eMessageType.eRandomTeleport);
		SystemMessageAddAction(TimeTextMgr.eMessageType.eRandomTeleport, result_message);
	}
	
	/// <summary>
	/// Must run after naviPos points at the teleport target, because it clicks whatever block is
	/// there.
	/// </summary>
	public void TeleportEndClick()
	{
		_puzzlelogic.is_teleport_wait = false;
		
		BlockInterface _cBlock = _puzzlelogic.GetBlock(_puzzlelogic.naviPos);
		OnPuzzleUnitClick(_cBlock.gameObject, true);
	}
	
	/// <summary>
	/// Raises the target block if needed, leaves a footprint and refreshes its position.
	/// </summary>
	public void InitTeleportBlock(int pos)
	{
		BlockInterface _cBlock = _puzzlelogic.GetBlock(pos);

		if(_cBlock.GetIsUpBlock == false)
		{
			_cBlock.UpBlock();
		}
		_puzzlelogic.TeleportFootPrint(pos);
		_puzzlelogic.UpdateBlockPositionUnit(pos);
	}

	/// <summary>
	/// Picks the drop group of whichever dungeon material matches, or returns 0 when neither does.
	/// It returns the drop row's maximum count.
	/// </summary>
	public int GetMaterialCount(int material_index)
	{
		int drop_group = 0;
		if(_puzzlelogic.tiDungeon.material1_type == material_index) {
			drop_group = _puzzlelogic.tiDungeon.material1_drop_group;
		}
		else if(_puzzlelogic.tiDungeon.material2_type == material_index) {
			drop_group = _puzzlelogic.tiDungeon.material2_drop_group;
		}
		else {
			Debug.Log("No Match Material Table");
			return 0;
		}
		
		int dropindex = _puzzlelogic.GetDropIndexFromMaterial(drop_group);
		P3TIItemDrop _Table = (P3TIItemDrop)P3TableMgr.Instance.GetData(eTableType.ItemDrop, dropindex);
		
		return _Table.drop_count_max;
	}
	
	public void EnableTeamLevel(bool enable)
	{
	}

	/// <summary>
	/// combat_pos is recorded before the battle is queued, so OnBattleEnd and RetryBattle know
	/// which block was fought.
	/// </summary>
	public void ClickMonsterWithAddAction(int pos, int movecount)
	{
		BlockInterface _cBlock = _puzzlelogic.GetBlock(pos);
		if(_cBlock == null)
			return ;
		
		combat_pos = pos;
		_puzzleview.AddAction(PuzzleViewItemState2.StartBattle, gameObject, "StartBattle", _cBlock.gameObject, null);		// 배틀 시작
	}	
	
	/// <summary>
	/// naviPos changes immediately, before the walk plays, so the logic already sees the new
	/// position while the view catches up. WalkEnd is queued only when the auto-move stack is
	/// empty.
	/// </summary>
	void MoveWalkWithAddAction(BlockInterface block)
	{
		Parametas param = new Parametas();
		param.LastNaviPos = _puzzlelogic.naviPos;
		_puzzlelogic.naviPos = block.blockindex;
		_puzzlelogic.UpdateBlockPosition(param.LastNaviPos);
		
		_puzzleview.AddAction(PuzzleViewItemState2.WalkMove, _puzzlelogic.navi_tile, (string)null, block.gameObject, param);
		
		// 더이상 움직일 것이 없으면 타겟팅 해제
		if(_puzzlelogic.puzzle_auto_mgr.GetMoveStackSize() == 0)
			_puzzleview.AddAction(PuzzleViewItemState2.WalkEnd, _puzzlelogic.navi_tile, (string)null, block.gameObject, param);
		RotateNaviCharacterAddAction(param.LastNaviPos, block.blockindex);
	}
	
	// 지나가는 중에 멈춰버렸을 때 호출.
	public void MoveWalkEndAddAction()
	{
		_puzzleview.AddAction(PuzzleViewItemState2.WalkEnd, _puzzlelogic.navi_tile, (string)null, _puzzlelogic.navi_tile, null);		
	}
	
	/// <summary>
	/// Same bookkeeping as a walk, but animated as a teleport start and end.
	/// </summary>
	void MoveWithAddAction(BlockInterface block)
	{
		Parametas param = new Parametas();
		param.LastNaviPos = _puzzlelogic.naviPos;
		_puzzlelogic.naviPos = block.blockindex;
		_puzzlelogic.UpdateBlockPosition(param.LastNaviPos);

		_puzzleview.AddAction(PuzzleViewItemState2.Teleport_Start, _puzzlelogic.navi_tile, (string)null, null, param);
		_puzzleview.AddAction(PuzzleViewItemState2.Teleport_End, _puzzlelogic.navi_tile, (string)null, block.gameObject, param);
		_puzzlelogic.naviPos = block.blockindex;
		
		RotateNaviCharacterAddAction(param.LastNaviPos, block.blockindex);
	}
	
	void MoveJumpWithAddAction(BlockInterface block)
	{
		Parametas param = new Parametas();
		param.LastNaviPos = _puzzlelogic.naviPos;
		_puzzlelogic.naviPos = block.blockindex;
		_puzzlelogic.UpdateBlockPosition(param.LastNaviPos);
		
		_puzzleview.AddAction(PuzzleViewItemState2.Jump_Start, 
							  _puzzlelogic.navi_tile, (string)null, block.gameObject, param);
		_puzzleview.AddAction(PuzzleViewItemState2.Jump_End,
							  _puzzlelogic.navi_tile, (string)null, block.gameObject, param);
		_puzzlelogic.naviPos = block.blockindex;
		
		RotateNaviCharacterAddAction(param.LastNaviPos, block.blockindex);
	}	

	/// <summary>
	/// Parametas fields carry other meanings here: LastNaviPos holds the source and MoveCount the
	/// destination for RotateNaviCharacter.
	/// </summary>
	public void RotateNaviCharacterAddAction(int src_pos, int dest_pos)
	{
		Parametas param = new Parametas();
		param.LastNaviPos = src_pos;
		param.MoveCount = dest_pos;
		
		_puzzleview.AddAction(PuzzleViewItemState2.RotateNaviCharacter, gameObject, "RotateNaviCharacter", gameObject, param);
	}

	/// <summary>
	/// Treats the board as rows of 12 and compares columns. For example, from 14 (column 2) to 17
	/// (column 5) the difference is -3 and the character faces +x. To 13 the difference is 1 and it
	/// faces -x. In the same column the scale is unchanged.
	/// </summary>
	public void RotateNaviCharacter(int src_pos, int desc_pos)
	{
		int src_line = src_pos % 12;	// 12로 나눈 나머지
		int dest_line = desc_pos % 12;	// 12로 나눈 나머지

		Vector3 scale = _puzzlelogic.navi_standing_character.transform.localScale;
		
		int val = src_line - dest_line;
		if(val > 0)
		{
			scale.x = -1.0f;
		}
		else if(val < 0)
		{
			scale.x = 1.0f;
		}
		
		_puzzlelogic.navi_standing_character.transform.localScale = scale;
	}
	
	public void AddNaviPos(GameObject obj)
	{
		temp_order.Add(obj);
	}
	
	/// <summary>
	/// Passes the floor minus one because the online event path increments currentfloor before
	/// queueing this step.
	/// </summary>
	public void NextFloorWithAddActionForServer()
	{
		_NextFloorWithAddAction(_puzzlelogic.currentfloor-1);
	}
	
	public void NextFloorWithAddAction()
	{
		_NextFloorWithAddAction(_puzzlelogic.currentfloor);
	}
	
	/// <summary>
	/// The currentfloor argument is used only in the log. A super boss index or a next_dungeon of
	/// -1 leaves for the main scene. Otherwise the next dungeon is entered if DP allows, and the DP
	/// message is shown if not.
	/// </summary>
	public void _NextFloorWithAddAction(int currentfloor)
	{
			// 최초 들어온 화면으로 유지해야 한다.
			P3GlobalDatas.bStartPanelDungeon = true;
			// 스토리 스킵통한 유저 튜토리얼 이동 방지
			P3GlobalDatas.bCheckBattleWinForScenarioEpilogue = true;
			if(_puzzlelogic.iSuperBossIndex != 0 || _puzzlelogic.next_dungeon == -1)
			{
				_puzzlelogic.next_dungeon = -1;
				// 슈퍼 보스, 일반 던전에서는 그냥 나감. 혹은 몇몇 이벤트용 요구로 인한 임시로 넣어야하는 로직임. // 튜토리얼 요소.
				CloseReward();
				OnClick_GoToMainScene();
			}
			else
			{
				int select_floor = P3GlobalBattleDatas._puzzlelogic.next_dungeon;
                // 서버상에서 그대로 흘러가면 1층씩 올라감. 

				if(BattleNetWork.Instance.IsConnectOnline()) {
					// Online, the stored next floor is one ahead, so one is taken off.
					select_floor = select_floor - 1;
				} 

				if(EnterDungeonCheck(select_floor))
				{
					CloseReward();
					RetryDungeon(select_floor);
				}
				else
				{
					// 종료후 보상을 띄우고 결과창을 열어준다. 
					CannotRetry();
				}
			}

			Debug.Log("_NextFloorWithAddAction:" + currentfloor + "/" + P3GameMgr.Instance.aClearedMaxFloor[(int)P3GlobalDatas.currTowerType]);
	}
	/// <summary>
	/// Succeeds when current DP covers the table cost and then stores the dungeon info. DP is
	/// deducted locally only offline. For example, 12 DP with a cost of 5 leaves 7.
	/// </summary>
	bool EnterDungeonCheck(int select_floor)
	{
		bool result = false;

		P3TIDungeon _Table = (P3TIDungeon)P3TableMgr.Instance.GetData(eTableType.Dungeon, select_floor);
		int dp = _Table.dp;		
		if( P3GameMgr.Instance.iDP >= dp )
		{
			P3GlobalDatas.UpdateDungeonInfo(_Table);
			Debug.Log(P3GlobalDatas.currTowerDungeonTableIndex);
			if(!BattleNetWork.Instance.IsConnectOnline())
			{
				P3GameMgr.Instance.UpdateDP((int)P3GameMgr.Instance.iDP - dp);
			}
			result = true;
		}		
		
		return result;
	}
	
	public int GetNeedDungeonDP(int select_floor)
	{
		P3TIDungeon _Table = (P3TIDungeon)P3TableMgr.Instance.GetData(eTableType.Dungeon, select_floor);
		int dp = _Table.dp;	
		
		return dp;
	}	

	/// <summary>
	/// The message's close callback is OnClick_RetryClose, reached by name.
	/// </summary>
	public void CannotRetry()
	{
		SMMgr.ShowMessage(Util.NSL("DP가 부족합니다!"), gameObject, "OnClick_RetryClose");
	}

	/// <summary>
	/// Closing queues FloorUpWithAddAction again, which returns to _NextFloorWithAddAction and
	/// repeats the DP check.
	/// </summary>
	void OnClick_RetryClose()
	{
		OnClick_Close();
		_puzzleview.AddAction(PuzzleViewItemState2.DisplayGainItem, gameObject, "FloorUpWithAddAction", gameObject, null);
	}
	void RetryDungeon(int select_floor)
	{
		P3TIDungeon _Table = (P3TIDungeon)P3TableMgr.Instance.GetData(eTableType.Dungeon, select_floor);
		
		P3GlobalDatas.UpdateDungeonInfo(_Table);
		
		OnClick_GoToMainScene();
	}	

	/// <summary>
	/// Event battle dungeons skip the entry animation and end it at once.
	/// </summary>
	public void EnterDungeonAniWithAddAction()
	{
		if(!P3GlobalDatas.IsEventBattleDungeon())
			_puzzleview.AddAction(PuzzleViewItemState2.EnterAni, _puzzlelogic.gameObject, "EnterDungeonAni", _puzzlelogic.gameObject, null);
		else
			_puzzlelogic.EnterDungeonAniEnd();
	}
	
	void EndDungeonAniWithAddAction()
	{
		Parametas param = new Parametas();
		param.ani_time = _puzzlelogic.dungeon_ani.GetClearAniTime();
		_puzzleview.AddAction(PuzzleViewItemState2.ClearAni, _puzzlelogic.dungeon_ani.clear_obj, "ClearAni", _puzzlelogic.gameObject, param);
		_puzzleview.AddAction(PuzzleViewItemState2.EnterAniEnd, _puzzlelogic.dungeon_ani.clear_obj, "ClearAniEnd", _puzzlelogic.gameObject, param);
	}

	void OnClick_Close()
	{
		SMMgr.CloseMessage();
	}

	/// <summary>
	/// When the event giant boss has appeared, its panel opens instead of leaving the scene.
	/// </summary>
	void OnClick_GoToMainScene()
	{
		clicklock = true;
		if(P3GameMgr.Instance.eventDungeonMgr.bEventGiantBossAppear)
		{
			// 이벤트 던전 경유.
			_puzzlelogic.scrpitEventGiantBoss.Init(P3GameMgr.Instance.eventgiantBossMgr);
			_puzzlelogic.goEventGiantBossRoot.SetActive(true);
		}
		else
		{
		  NewBattleManager.Instance.GoToMainScene();
		}
	}
	// 왕거신 결과 창 이벤트 던전으로 나갈 경우 경유.
	void OnClick_EventGiantBossCheck()
	{
		NewBattleManager.Instance.GoToMainScene();
	}
	
	/// <summary>
	/// Key and last monsters leave a LASTMONSTER marker. Every other fought block becomes an empty
	/// BLOCK.
	/// </summary>
	public void RemoveMonsterWithAddAction(int pos)
	{
		BlockInterface _cBlock = _puzzlelogic.GetBlock(pos);
		if(_cBlock == null)
			return ;
		
		// 마지막 몹을 죽였을 때, 방어.
		if(_cBlock.itemlayer == (int)BlockState.KEYMONSTER ||
		   _cBlock.itemlayer == (int)BlockState.LASTMONSTER	)
		{
			_cBlock.itemlayer = (int)BlockState.LASTMONSTER;
		}
		else
		{
			_cBlock.itemlayer = (int)BlockState.BLOCK;
		}
	}

	/// <summary>
	/// Queues the remaining-count message, formatted with the current count, and then the lock
	/// counter update on the logic object.
	/// </summary>
	void UpdateLockCountAddAction()
	{
		Parametas gameover_param = new Parametas();
		gameover_param.ani_time = 0.0f;
		
		string _bossstring = Util.GetStringForBoss(1);
		
		SystemMessageAddAction(TimeTextMgr.eMessageType.eSpecialText, string.Format(_bossstring, _puzzlelogic.GetNowMonsterCount(0)));

		_puzzleview.AddAction(PuzzleViewItemState2.Disappear, _puzzlelogic.gameObject, "UpdateBossMobLockCount", _puzzlelogic.gameObject, null);
	}

	/// <summary>
	/// Boss reveal sequence, queued in order. The curtain darkens over 2 s, the lock clears after
	/// its animation time, the boss enters on the door, the boss effect is added, a 0.4 s break
	/// follows and the curtain lifts.
	/// </summary>
	void ClearLockAddAction()
	{
		Parametas param = new Parametas();
		param.ani_time = _puzzlelogic.GetBossLockAniTime();		// 전조 끝난 후.
		
		Parametas gameover_param = new Parametas();
		gameover_param.ani_time = 0.0f;
		
		Parametas param_next = new Parametas();	// 보스 등장시 애니 타임.
		param_next.ani_time = 2.0f;				// 넉넉히.

		// 브레이크 타임.
		Parametas param_break = new Parametas();
		param_break.ani_time = 0.4f;			// 넉넉히.
		
		string _bossstring = Util.GetStringForBoss(2);
		string result_message = string.Format(_bossstring, Util.JOSA(_puzzlelogic.boss_monster_name, "이", true));
		
		SystemMessageAddAction(TimeTextMgr.eMessageType.eSpecialText, result_message);

		_puzzleview.AddAction(PuzzleViewItemState2.TutorialWait, gameObject, "RepositionBlack", gameObject, param_next);
		_puzzleview.AddAction(PuzzleViewItemState2.Wait, _puzzlelogic.gameObject, "ClearBossLock", _puzzlelogic.gameObject, param);
		_puzzleview.AddAction(PuzzleViewItemState2.Wait, gameObject, "MonsterEnterOnPuzzle", gameObject, gameover_param);
		_puzzleview.AddAction(PuzzleViewItemState2.Disappear, gameObject, "AddBossEffect", gameObject, null);
		_puzzleview.AddAction(PuzzleViewItemState2.TutorialWait, gameObject, string.Empty, gameObject, param_break);
		_puzzleview.AddAction(PuzzleViewItemState2.TutorialWait, gameObject, "UndoBlack", gameObject, param_break);
	}
	/// <summary>
	/// The curtain fades in from 0 to 255 over 2 s. The curtain and door positions are backed up
	/// before both move to z -1005, and UndoBlackPosition restores them from that backup, so this
	/// must run first.
	/// </summary>
	void RepositionBlack()
	{
		Debug.Log("RepositionBlack");
		
		Vector3 curtain_back_position = _puzzlelogic.dark_curtain.transform.localPosition;
		Vector3 curtain_door_positon = _puzzlelogic.GetDoorObj().transform.localPosition;
		
		float startColor = 0.0f;
		float endColor = 255.0f;		
		
		iTween.ValueTo(_puzzlelogic.dark_curtain.gameObject, 
					   iTween.Hash("from", startColor,
		            				"to", endColor,
		            				"time", 2.0f,
		            				"easeType", iTween.EaseType.easeInOutQuad,
		            				"onupdate", "UpdateCurtainColor",
		            				"onupdatetarget", _puzzlelogic.dark_curtain.gameObject ));

		_puzzlelogic.trBackupPositions[0] = curtain_back_position;
		_puzzlelogic.trBackupPositions[1] = curtain_door_positon;
		
		curtain_back_position.z = -1005;
		curtain_door_positon.z = -1005;
		
		_puzzlelogic.dark_curtain.transform.localPosition = curtain_back_position;
		_puzzlelogic.GetDoorObj().transform.localPosition = curtain_door_positon;		
	}
	
	/// <summary>
	/// The fade-out lasts 0.4 s, and on completion it calls UndoBlackPosition on this object.
	/// </summary>
	void UndoBlack()
	{
		float startColor = 255.0f;
		float endColor = 0.0f;
		
		iTween.ValueTo(_puzzlelogic.dark_curtain.gameObject, 
		               iTween.Hash("from", startColor,
		            				"to", endColor,
		            				"time", 0.4f,
		            				"easeType", iTween.EaseType.easeInQuad,
		            				"onupdate", "UpdateCurtainColor",
		            				"onupdatetarget", _puzzlelogic.dark_curtain.gameObject,
		            				"oncomplete", "UndoBlackPosition",
		            				"oncompletetarget", this.gameObject ));
		
	}
	
	void UndoBlackPosition()
	{
		Debug.Log("UndoBlack");
		
		Vector3 curtain_back_position = _puzzlelogic.trBackupPositions[0];
		_puzzlelogic.dark_curtain.transform.localPosition = curtain_back_position;
		
		Vector3 curtain_door_position = _puzzlelogic.trBackupPositions[1];
		_puzzlelogic.GetDoorObj().transform.localPosition = curtain_door_position;
	}
	
	/// <summary>
	/// Walks the four cross directions from Right through Up. An index of -1 means no neighbour
	/// that way. Neighbours not yet opened become LIGHT and get their color refreshed.
	/// </summary>
	void UpdateLightBlockWithAddAction(int clickindex)
	{
		// 클릭한 위치의 주변 타일을 얻어온다.
		int update_block_index = -1;
		for(int i = (int)eBlockCross.Right; i <= (int)eBlockCross.Up; i++)
		{
			update_block_index = MapUtil.GetNextIndex(clickindex, MapUtil.ConvertToBlockDir((eBlockCross)i));
			if(update_block_index != -1)
			{
				BlockInterface _cBlock = _puzzlelogic.GetBlock(update_block_index);
				
				if(_cBlock == null)
					continue;
				
				if(!_cBlock.IsOpenTile())
				{
					_cBlock.tilelayer = (int)BlockState.LIGHT;
					_puzzleview.AddAction(PuzzleViewItemState2.Disappear, _cBlock.gameObject, "InitTileColor", _cBlock.gameObject, null);
				}
			}
		}
	}
	
	/// <summary>
	/// Same walk as UpdateLightBlockWithAddAction, but unopened neighbours become DARK.
	/// </summary>
	void UpdateDarkBlockWithAddAction(int clickindex)
	{
		// 클릭한 위치의 주변 타일을 얻어온다.
		int update_block_index = -1;
		for(int i = (int)eBlockCross.Right; i <= (int)eBlockCross.Up; i++)
		{
			update_block_index = MapUtil.GetNextIndex(clickindex, MapUtil.ConvertToBlockDir((eBlockCross)i));
			if(update_block_index != -1)
			{
				BlockInterface _cBlock = _puzzlelogic.GetBlock(update_block_index);
				
				if(_cBlock == null)
					continue;
				
				if(!_cBlock.IsOpenTile())
				{
					_cBlock.tilelayer = (int)BlockState.DARK;
					_puzzleview.AddAction(PuzzleViewItemState2.Disappear, _cBlock.gameObject, "InitTileColor", _cBlock.gameObject, null);
				}
			}
		}
	}
	
	void UpdateBlockColor(int index)
	{
		BlockInterface _cBlock = _puzzlelogic.GetBlock(index);
		if(_cBlock != null)
			_puzzleview.AddAction(PuzzleViewItemState2.Disappear, _cBlock.gameObject, "InitTileColor", _cBlock.gameObject, null);
	}	

	public bool IsHaveElement(int element_type)
	{
		return NewBattleManager.Instance.HaveHerosSkillElement(element_type);
	}

	/// <summary>
	/// Asks the logic for the shortest path from the navigator to the tile's index.
	/// </summary>
	public GameObject GetShortPath(GameObject tile_object)
	{
		int blockindex = tile_object.GetComponent<BlockInterface>().blockindex;
		
		return _puzzlelogic.GetShortPath(_puzzlelogic.naviPos, blockindex);
	}

	/// <summary>
	/// Runs the effect routine for the state to completion, or waits zero seconds for any other
	/// state. It then always calls CoroutineComplete on the view.
	/// </summary>
	public IEnumerator CoroutineEffect(PuzzleViewItemState2 type, BlockInterface block)
	{
		switch(type)
		{
		case PuzzleViewItemState2.GainChestEffect:
			yield return StartCoroutine( GainChestEffectProc(block) );
			break;
		case PuzzleViewItemState2.PowerUpEffect:
			yield return StartCoroutine( PowerUpEffectProc(block) );
			break;
		case PuzzleViewItemState2.HealEffect:
			yield return StartCoroutine( HealEffectProc(block) );
			break;
		case PuzzleViewItemState2.PowerDownEffect:
			yield return StartCoroutine( PowerDownEffectProc(block) );
			break;
		case PuzzleViewItemState2.AllMarkFootPrintEffect:
			yield return StartCoroutine( AllMarkFootPrintEffectProc(block) );
			break;
		case PuzzleViewItemState2.RemoveFootPrintEffect:
			yield return StartCoroutine( RemoveFootPrintEffectProc(block) );
			break;
		case PuzzleViewItemState2.TeleportEffect:
			yield return StartCoroutine( TeleportEffectProc(block) );
			break;
		case PuzzleViewItemState2.FreezeEffect:
			yield return StartCoroutine( FreezeEffectProc(block) );
			break;
		case PuzzleViewItemState2.SilenceEffect:
			yield return StartCoroutine( SilenceEffectProc(block) );
			break;
		case PuzzleViewItemState2.BlindEffect:
			yield return StartCoroutine( BlindEffectProc(block) );
			break;
		case PuzzleViewItemState2.InvincibilityEffect:
			yield return StartCoroutine( InvincibilityEffectProc(block) );
			break;
		case PuzzleViewItemState2.RegenerationEffect:
			yield return StartCoroutine( RegenerationEffectProc(block) );
			break;
		case PuzzleViewItemState2.CooltimeResetEffect:
			yield return StartCoroutine( CooltimeResetEffectProc(block) );
			break;
		case PuzzleViewItemState2.MoveCountLeakEffect:
			yield return StartCoroutine( MoveCountLeakEffectProc(block) );
			break;
		case PuzzleViewItemState2.ChickenEffect:
			yield return StartCoroutine( ChickenEffectProc(block) );
			break;
		default:
			yield return new WaitForSeconds(0.0f);
			break;
		}
		
		_puzzleview.CoroutineComplete();
	}
}
