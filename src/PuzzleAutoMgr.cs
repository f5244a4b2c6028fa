/*
 * Drives a dungeon floor automatically. On each fixed step, once the floor is ready and the game
 * is not paused, it runs the state held in now_state once. Each finder state asks the puzzle logic
 * for a tile index and clicks it through MovePosForIndex. It then waits in a *_PROCESS state until
 * the battle manager reports no action, and after that returns to HP_CHECK or to the item check.
 * Path steps live in numbered stacks of find_path_mgr, and stack 0 is the one MoveToDest and
 * MoveFromStack walk, one entry per call.
 */
using UnityEngine;
using System.Security;
using System.Security.Cryptography;

public class PuzzleAutoMgr : MonoBehaviour {

	/// <summary>
	/// Seconds between state machine runs. At 0 the countdown in FixedUpdate never blocks, because
	/// after the first reset it goes negative at once, so the machine runs on every fixed step.
	/// </summary>
	private const float state_per_delay = 0f;

	/// <summary>
	/// Path finder holding the step stacks. Stack 0 is walked by MoveFromStack, stack 1 serves the
	/// reachability path and stack 2 the short path length.
	/// </summary>
	public FindPathMgr find_path_mgr;

	/// <summary>
	/// Cached from the global battle data in Awake and set to null in OnDestroy. Most searches,
	/// clicks and moves go through it.
	/// </summary>
	private PuzzleLogic puzzlelogic;

	/// <summary>
	/// Gates every FixedUpdate run. The END state sets it back to false, which halts the machine
	/// until it is set true again.
	/// </summary>
	public bool IsFloorInReady = false;

	/// <summary>
	/// Remaining countdown before the next run, lowered by the step time in FixedUpdate.
	/// </summary>
	private float now_delay;

	private enum _PuzzleAutoState
	{
		NONE = 0,
		START,			//最初
		HP_CHECK,		//HPチェック
		FIND_BIG_ELEMENT,//大きい属性タイルを見つける
		FIND_SMALL_ELEMENT,//小さい属性タイルを見つける
		FIND_LAST_ELEMENT,//2キャラ同時HP低下で属性タイルを見つける
		MOVE_TO_ELEMENT_PROCESS,//属性タイルに移動中
		FIND_MATCH_TL_AT_MONSTERS,//モンスターの個数が精査上回った時
		FIND_NORMAL_MONSTER,//つながってる個数が0以外のモンスターを見つける
		FIND_BOSS_MONSTER,//通常モンスター以外を見つける
		BATTLE_START_PROCESS,//バトル開始中
		BATTLE_END_PROCESS,//バトル終了中

		FIND_UNKNOWN_MONSTER,//居場所が分からないモンスターを見つける
		IS_MOVEABLE_TO_MONSTER,//未知モンスター地点に行けるかの確認
		FIND_SIMILAR_TL_AT_MONSTERS_PROCESS,//属性一致する一番近いモンスターが見つかった
		MOVE_TO_MONSTER_PROCESS,//モンスター地点への移動
		IS_MONSTER_ALIVED,			//未知モンスター地点到着(出現地点は推測でしかないので、１個でも敵が存在するか)
		BOX_OR_MATERIAL_CHECK,	//宝箱、素材のチェック
		MOVE_TO_BOX_OR_MATERIAL_PROCESS,//途中に宝箱、素材がある時で回収中
		FIND_BLOCK,				//モンスターが見当たらなかったのでブロックを見つける
		FIND_BLOCK_FOR_HP,		//宝箱とブロックしか見つからなかったので、ブロック(HP回復)を見つける
		MOVE_TO_BLOCK_PROCESS,	//ブロックを目指す
		MOVE_TO_DOOR_PROCESS,	//扉を目指す
		END,					//最後		
		ERROR,					//エラー
	}
	/// <summary>
	/// Current state. It is START after construction, and NONE after StopState or after Init with
	/// IsIgnoreAuto set. NONE, END and ERROR make no transition, so the machine stays put until
	/// Init or StopPuzzleAuto changes it.
	/// </summary>
	private _PuzzleAutoState now_state = _PuzzleAutoState.START;

	/// <summary>
	/// This is a field initializer, so the global flag is read once when the component is created
	/// and later changes to it are not seen here.
	/// </summary>
	private bool auto = P3GlobalDatas.bDungeonAutoOpen;

	/// <summary>
	/// When true, FixedUpdate runs the machine without regard to the auto settings, and Init starts
	/// it in NONE instead of START.
	/// </summary>
	private bool _IsIgnoreAuto = false;
	public bool IsIgnoreAuto
	{
		get { return _IsIgnoreAuto; }
		set { _IsIgnoreAuto = value; }
	}

	/// <summary>
	/// Flipped on each AutoLog call so that consecutive messages alternate between the two auto
	/// text types, starting with eAutoText1.
	/// </summary>
	private bool is_auto_log_odd = true;

	void Awake()
	{
		// Read in Awake, so the global logic must already be set when this component wakes; Start
		// and FixedUpdate rely on it.
		puzzlelogic = P3GlobalBattleDatas._puzzlelogic;
	}

	// Use this for initialization
	void Start () {
		Debug.Log("PuzzleAuto Start");
		Init();
	}

	void OnDestroy()
	{
		puzzlelogic = null;
	}

	/// <summary// 初期化 /summary>
	public void Init()
	{
		// With IsIgnoreAuto set, the machine sits in NONE, which no case handles. Otherwise it
		// restarts at START, which also clears stack 0.
		if(true == IsIgnoreAuto)
		{
			now_state = _PuzzleAutoState.NONE;
		}
		else
		{
			now_state = _PuzzleAutoState.START;
		}
	}

	void FixedUpdate () 
	{
		// Inside FixedUpdate, Time.deltaTime gives the fixed step length.
		now_delay -= Time.deltaTime;
		if(now_delay > 0f)
		{
			return;
		}
		now_delay = state_per_delay;

		if(true == IsFloorInReady && false == IsPause())
		{
			// Because && short-circuits, MoveToDest is called only while navigation is open. It
			// returns true while the unit is still acting or after it pops one more step from
			// stack 0, so during a navigation walk the machine advances only a battle in progress.
			// Once the route is empty, MoveToDest clears it and returns false, and control falls
			// to the else branch.
			if((true == P3GlobalDatas.bDungeonNaviOpen) && (true == MoveToDest("NONE", 0)))
			{
				if(now_state == _PuzzleAutoState.BATTLE_START_PROCESS)
				{
					// バトル中は処理しない
					StateMachine(now_state);
				}
			}
			else
			{
				// Outside a navigation walk, the machine runs if auto is ignored, or if both the
				// dungeon auto flag read at creation and the system auto puzzle setting are on.
				if (true == IsIgnoreAuto)
				{
					// 通常 自信無視
					StateMachine(now_state);
				}
				else if(true == auto && SystemSettingMgr.bAutoPuzzle)
				{
					// 自動操縦ON
					StateMachine(now_state);
				}
			}
		}
	}

	public bool IsPause()
	{
		// Reads the global logic directly, so it does not depend on the cached field that
		// OnDestroy sets to null.
		return P3GlobalBattleDatas._puzzlelogic.IsPause;
	}

	private void AutoLog(string log_str)
	{
		TimeTextMgr.eMessageType text_type = TimeTextMgr.eMessageType.eAutoText2;
		if( is_auto_log_odd == true )
		{
			text_type = TimeTextMgr.eMessageType.eAutoText1;
		}
		is_auto_log_odd = !is_auto_log_odd;

		puzzlelogic.system_text_mgr.AddSystemMessage(text_type,  log_str, 0);
	}

	/// <summary// 自動操縦ステートマシーン /summary>
	private void StateMachine(_PuzzleAutoState state)
	{
		// Each call runs one state and only sets now_state for the next call, so every transition
		// takes one fixed step. Example: with HP passing the check and a normal monster at index
		// 12, START clears stack 0 and HP_CHECK goes to FIND_NORMAL_MONSTER. That state clicks 12
		// and enters BATTLE_START_PROCESS, which waits until an action starts. BATTLE_END_PROCESS
		// then waits until the unit is idle and clickable, and the cycle returns to HP_CHECK.
		switch(state)
		{
		case _PuzzleAutoState.START:
			{
				// 最初
				AutoLog("Auto(START)");

				// Clearing stack 0 drops any route left over, so MoveToDest will not resume it.
				MoveStop(); // 移動中止
				now_state = _PuzzleAutoState.HP_CHECK;
			}
			break;
		// With no boss alive, the HP check is skipped and item collection starts. Otherwise,
		// passing both HP rate checks leads to monster hunting, while failing them leads first to
		// big element tiles, then small ones.
		case _PuzzleAutoState.HP_CHECK:
			{
				// HP チェック
				if(false == IsBossAlive())
				{
					// レイドの時は直接ブロックチェックに行く
					now_state = _PuzzleAutoState.BOX_OR_MATERIAL_CHECK;
				}
				else if(true == FunctionForHP_CHECK())
				{
					AutoLog("Auto(HP_CHECK): true");
					now_state = _PuzzleAutoState.FIND_NORMAL_MONSTER;
				}
				else
				{
					AutoLog("Auto(HP_CHECK): false");
					now_state = _PuzzleAutoState.FIND_BIG_ELEMENT;
				}
			}
			break;
		case _PuzzleAutoState.FIND_BIG_ELEMENT:
			{
				// 大きい属性タイルを見つける
				int pos = FunctionForFIND_BIG_ELEMENT();
				// A negative index means nothing was found. Index 0 is a valid tile, hence the
				// test is 0 <= pos.
				if( 0 <= pos ) //目的地があれば
				{
					AutoLog("Auto(FIND_BIG_ELEMENT): true");
					this.ClickObject( pos );
					// The click starts the walk, and the next state only waits for the unit to
					// become idle again.
					now_state = _PuzzleAutoState.MOVE_TO_ELEMENT_PROCESS;
				}
				else
				{
					AutoLog("Auto(FIND_BIG_ELEMENT): false");
					// Falls back to small tiles, and from there to monster hunting if none exist
					// either.
					now_state = _PuzzleAutoState.FIND_SMALL_ELEMENT;
				}
			}
			break;
		case _PuzzleAutoState.FIND_LAST_ELEMENT:
			{
				// 2キャラ同時に倒して、HP低下しているフラグが立っている時の属性を優先
				// 2キャラ同時に倒して、スピードが速いキャラが単独行動した時に、HP低下しているフラグが立っているので注意
				int pos = FunctionForFIND_BIG_ELEMENT(); /* 2人同時で作成 */
				/* 通常FIND_BIG_ELEMENTでやってしまってる */
				pos = -1;
				if (0 <= pos) //目的地があれば
				{
					AutoLog("Auto(FIND_LAST_ELEMENT): true");
					this.ClickObject(pos);
					now_state = _PuzzleAutoState.MOVE_TO_ELEMENT_PROCESS;
				}
				else
				{
					AutoLog("Auto(FIND_LAST_ELEMENT): false");
					now_state = _PuzzleAutoState.FIND_BLOCK;//見つからなかったら、HP回復が出来る為に終了点からブロック
				}
			}
			break;
		case _PuzzleAutoState.FIND_SMALL_ELEMENT:
			{
				// 小さい属性タイルを見つける
				int pos = FunctionForFIND_SMALL_ELEMENT();
				if(0 <= pos) //目的地があれば
				{
					AutoLog("Auto(FIND_SMALL_ELEMENT): true");
					this.ClickObject(pos);
					now_state = _PuzzleAutoState.MOVE_TO_ELEMENT_PROCESS;
				}
				else
				{
					AutoLog("Auto(FIND_SMALL_ELEMENT): false");
					now_state = _PuzzleAutoState.FIND_NORMAL_MONSTER;
				}

			}
			break;
		case _PuzzleAutoState.FIND_BLOCK_FOR_HP:
			{
				// HP回復目的で 赤い属性タイルを見つける
				int pos = FunctionForFIND_BLOCK_FOR_HP();
				if(0 <= pos) //目的地があれば
				{
					AutoLog("Auto(FIND_BLOCK_FOR_HP): true (" + pos + ")");
					ClickObject(pos);
					now_state = _PuzzleAutoState.MOVE_TO_ELEMENT_PROCESS;
				}
				else
				{
					AutoLog("Auto(FIND_BLOCK_FOR_HP): false");
					now_state = _PuzzleAutoState.FIND_NORMAL_MONSTER;
				}
			}
			break;
		case _PuzzleAutoState.MOVE_TO_ELEMENT_PROCESS:
			{
				// 属性タイルに移動中
				if(true == NewBattleManager.Instance.IsNoAction() /* 一歩踏み出した*/ )
				{
					// IsNoAction turning true means the clicked move has finished, so HP is
					// evaluated again before the next target is chosen.
					now_state = _PuzzleAutoState.HP_CHECK; //HPチェックに戻る
				}
			}
			break;
		case _PuzzleAutoState.FIND_NORMAL_MONSTER:
			{
				// 通常モンスターを見つける
				int pos = FunctionForFIND_NORMAL_MONSTER();
				if(0 <= pos) //目的地があれば
				{
					AutoLog("Auto(FIND_NORMAL_MONSTER): true(" + pos + ")");
					this.ClickObject(pos);
					// Entered right after the click, while the battle manager may still report no
					// action. BATTLE_START_PROCESS waits for that to change before it watches for
					// the end.
					now_state = _PuzzleAutoState.BATTLE_START_PROCESS;
				}
				else
				{
					AutoLog("Auto(FIND_NORMAL_MONSTER): false");
					// No normal monster was found, so boxes and materials are collected next.
					now_state = _PuzzleAutoState.BOX_OR_MATERIAL_CHECK;
				}
			}
			break;
		case _PuzzleAutoState.FIND_BOSS_MONSTER:
			{
				// ボスモンスターを見つける
				int pos = FunctionForFIND_BOSS_MONSTER();
				if(0 <= pos) //目的地があれば
				{
					AutoLog("Auto(FIND_BOSS_MONSTER): true(" + pos + ")");
					this.ClickObject(pos);
					now_state = _PuzzleAutoState.BATTLE_START_PROCESS;
				}
				else
				{
					AutoLog("Auto(FIND_BOSS_MONSTER): false");
					// With neither a door nor a boss found, the search loops back to item
					// collection.
					now_state = _PuzzleAutoState.BOX_OR_MATERIAL_CHECK;
				}
			}
			break;

		case _PuzzleAutoState.FIND_MATCH_TL_AT_MONSTERS:
			{
				// 属性一致モンスターを見つける
				int pos = FunctionForFIND_MATCH_TL_AT_MONSTERS();
				if(0 <= pos) //目的地があれば
				{
					AutoLog("Auto(FIND_MATCH_TL_AT_MONSTERS): true(" + pos + ")");
					this.ClickObject(pos);
					now_state = _PuzzleAutoState.BATTLE_START_PROCESS;
				}
				else
				{
					AutoLog("Auto(FIND_MATCH_TL_AT_MONSTERS): false");
					now_state = _PuzzleAutoState.FIND_UNKNOWN_MONSTER;
				}
			}
			break;
		case _PuzzleAutoState.BATTLE_START_PROCESS:
			{
				// バトル中
				bool click_end = FunctionForBATTLE_START_PROCESS();
				// click_end false means the unit is no longer idle, so the click has been acted
				// on. Only after that can BATTLE_END_PROCESS detect the end of the battle without
				// mistaking the idle state before the click for it.
				if(false == click_end)
				{
					AutoLog("Auto(BATTLE_START_PROCESS): false");
					// クリック状態になった
					now_state = _PuzzleAutoState.BATTLE_END_PROCESS;
				}
			}
			break;
		case _PuzzleAutoState.BATTLE_END_PROCESS:
			{
				// バトル終了
				bool battle_end = FunctionForBATTLE_END_PROCESS();
				if(true == battle_end)
				{
					AutoLog("Auto(BATTLE_END_PROCESS): true");
					// バトルが終了
					now_state = _PuzzleAutoState.HP_CHECK; //HPチェックに戻る
				}
			}
			break;
		case _PuzzleAutoState.FIND_UNKNOWN_MONSTER:
			{
				// 居場所が分からないモンスターを見つける
				int pos = FunctionForFIND_UNKNOWN_MONSTER();
				if(0 < pos)
				{
					AutoLog("Auto(FIND_UNKNOWN_MONSTER): true(" + pos + ")");
					now_state = _PuzzleAutoState.IS_MOVEABLE_TO_MONSTER;
				}
				else
				{
					AutoLog("Auto(FIND_UNKNOWN_MONSTER): false");
					now_state = _PuzzleAutoState.IS_MONSTER_ALIVED;
				}
			}
			break;
		case _PuzzleAutoState.IS_MOVEABLE_TO_MONSTER:
			{
				// 未知モンスターが居る場所に行けるか判定
				int pos = FunctionForIS_MOVEABLE_TO_MONSTER();
				if(0 <= pos)
				{
					AutoLog("Auto(IS_MOVEABLE_TO_MONSTER): true(" + pos + ")");
					now_state = _PuzzleAutoState.MOVE_TO_MONSTER_PROCESS;
				}
				else
				{
					AutoLog("Auto(IS_MOVEABLE_TO_MONSTER): false");
					now_state = _PuzzleAutoState.FIND_NORMAL_MONSTER;
				}
			}
			break;
		case _PuzzleAutoState.MOVE_TO_MONSTER_PROCESS:
			{
				// 未知モンスターが居る場所に移動中
				if(false == MoveToDest("MOVE_TO_MONSTER_PROCESS", 1))
				{
					now_state = _PuzzleAutoState.HP_CHECK; //HPチェックに戻る
				}
			}
			break;
		case _PuzzleAutoState.FIND_SIMILAR_TL_AT_MONSTERS_PROCESS:
			{
				// 属性一致モンスターが見つかった
				int pos = FunctionForFIND_SIMILAR_TL_AT_MONSTERS_PROCESS();
				if(0 < pos) //目的地があれば
				{
					AutoLog("Auto(FIND_SIMILAR_TL_AT_MONSTERS_PROCESS)");
					now_state = _PuzzleAutoState.BATTLE_START_PROCESS;
					ClickObject(pos);
				}
				else
				{
					// ERROR
					AutoLog("Auto(FIND_SIMILAR_TL_AT_MONSTERS_PROCESS): ERROR");
					now_state = _PuzzleAutoState.ERROR;
				}
			}
			break;
		case _PuzzleAutoState.IS_MONSTER_ALIVED:
			{
				// モンスターが１個でも残っている場合は、通常モンスターを探す
				int num = FunctionForIS_IS_MONSTER_ALIVED();
				if(0 < num)
				{
					AutoLog("Auto(IS_MONSTER_ALIVED): true(" + num + ")");
					now_state = _PuzzleAutoState.FIND_NORMAL_MONSTER;
				}
				else
				{
					AutoLog("Auto(IS_MONSTER_ALIVED): false");
					now_state = _PuzzleAutoState.BOX_OR_MATERIAL_CHECK;
				}
			}
			break;
		case _PuzzleAutoState.BOX_OR_MATERIAL_CHECK:
			{
				//途中に宝箱や素材取得ポイントがあるかチェック
				int pos = FunctionForMOVE_TO_BOX_OR_MATERIAL_PROCESS();
				// Through MOVE_TO_BOX_OR_MATERIAL_PROCESS this check repeats until no box or
				// material remains, so several pickups happen in a row before blocks or the door
				// are considered.
				if(0 > pos)
				{
					AutoLog("Auto(MOVE_TO_BOX_OR_MATERIAL_PROCESS): false");
					//ブロックを見つける
					if ( true == IsBossAlive())  //Bossが生きてたら
					{
						now_state = _PuzzleAutoState.FIND_LAST_ELEMENT;//ブロックは、後回し
					}
					else
					{
						now_state = _PuzzleAutoState.FIND_BLOCK;//レイドの時上記のIFを踏まないように
					}
				}
				else
				{
					AutoLog("Auto(MOVE_TO_BOX_OR_MATERIAL_PROCESS): true");
					ClickObject(pos);
					now_state = _PuzzleAutoState.MOVE_TO_BOX_OR_MATERIAL_PROCESS;
				}
			}
			break;
		case _PuzzleAutoState.MOVE_TO_BOX_OR_MATERIAL_PROCESS:
			{
				// 途中に宝箱や素材取得に移動中
				if(true == NewBattleManager.Instance.IsNoAction())
				{
					AutoLog("Auto(MOVE_TO_BOX_OR_MATERIAL_PROCESS)");
					now_state = _PuzzleAutoState.BOX_OR_MATERIAL_CHECK;
				}
			}
			break;
		case _PuzzleAutoState.FIND_BLOCK:
			{
				//ブロックを見つける
				int pos = FunctionForFIND_BLOCK();
				// This state does not click. MOVE_TO_BLOCK_PROCESS walks stack 0 through
				// MoveToDest instead, so if stack 0 holds one step or fewer, that state ends at
				// once without moving.
				if(0 > pos)
				{
					AutoLog("Auto(FIND_BLOCK): false");
					now_state = _PuzzleAutoState.MOVE_TO_DOOR_PROCESS;//Bossを最後の討伐にする
				}
				else
				{
					AutoLog("Auto(FIND_BLOCK): true");
					now_state = _PuzzleAutoState.MOVE_TO_BLOCK_PROCESS;
				}
			}
			break;
		case _PuzzleAutoState.MOVE_TO_BLOCK_PROCESS:
			{
				// ブロックに移動中
				if(false == MoveToDest("MOVE_TO_BLOCK_PROCESS", 1))
				{
					now_state = _PuzzleAutoState.MOVE_TO_BOX_OR_MATERIAL_PROCESS;
				}
			}
			break;
		case _PuzzleAutoState.MOVE_TO_DOOR_PROCESS:
			{
				//扉を見つける
				int pos = FunctionForMOVE_TO_DOOR_PROCESS();
				if(0 <= pos)
				{
					// 扉に移動開始
					AutoLog("Auto(MOVE_TO_DOOR_PROCESS): true");
					ClickObject(pos);
					// END stops the machine by clearing IsFloorInReady, so FixedUpdate skips all
					// work until the floor is flagged ready again.
					now_state = _PuzzleAutoState.END; //　動かす
				}
				else
				{
					// 扉が見つかる前はボスが居る確率が高い
					AutoLog("Auto(MOVE_TO_DOOR_PROCESS): false");
					now_state = _PuzzleAutoState.FIND_BOSS_MONSTER;
				}
			}
			break;
		case _PuzzleAutoState.END:
			{
				// 最後
				IsFloorInReady = false;
			}
			break;
		case _PuzzleAutoState.ERROR:
			break;
		}
	}

	#region 完全に自動操縦に任せる関数
	/// <summary// オート時のHP割合のチェック /summary>
	bool FunctionForHP_CHECK()
	{
		// Both the total HP rate check and the unit HP rate check must pass at 0.7. If either
		// fails, HP_CHECK goes to the element tiles.
		return puzzlelogic.IsTotalHPRate(0.7f) && puzzlelogic.IsUnitHPRate(0.7f);
	}

	/// <summary// 通常モンスターを探す /summary>
	int FunctionForFIND_NORMAL_MONSTER()
	{
		// The flag selects normal monsters when true. FIND_BOSS_MONSTER passes false to get the
		// rest. A negative result means none was found.
		return puzzlelogic.GetNormalMonster(true);
	}

	/// <summary// ボスモンスターを探す /summary>
	int FunctionForFIND_BOSS_MONSTER()
	{
		return puzzlelogic.GetNormalMonster(false);
	}

	/// <summary// 属性一致モンスターを探す /summary>
	int FunctionForFIND_MATCH_TL_AT_MONSTERS()
	{
		return -1;
	}

	/// <summary// 未知モンスターを探す /summary>
	int FunctionForFIND_UNKNOWN_MONSTER()
	{
		return puzzlelogic.GetUnknownMonster();
	}

	/// <summary// 未知モンスターが居る場所に行けるか判定 /summary>
	int FunctionForIS_MOVEABLE_TO_MONSTER()
	{
		return puzzlelogic.GetMoveableMonster();
	}

	/// <summary// バトル中か /summary>
	bool FunctionForBATTLE_START_PROCESS()
	{
		// 睡眠値が上がってる時にクリック状態になっているので
		return NewBattleManager.Instance.IsNoAction();
	}

	/// <summary// バトルが終了したか /summary>
	bool FunctionForBATTLE_END_PROCESS()
	{
		// 老猫付近で敵を倒すと、倒しきる前にクリック状態になる事がある
		return NewBattleManager.Instance.IsNoAction()
			&& NewBattleManager.Instance.IsClickAbleState();
	}

	/// <summary// モンスターが生きているかチェック /summary>
	int FunctionForIS_IS_MONSTER_ALIVED()
	{
		return puzzlelogic.AliveMonsterCount();
	}

	/// <summary// 移動途中で宝箱や素材取得かの判定 /summary>
	int FunctionForMOVE_TO_BOX_OR_MATERIAL_PROCESS()
	{
		return puzzlelogic.GetBoxOrMaterial();
	}

	/// <summary// ブロックを探す /summary>
	int FunctionForFIND_BLOCK()
	{
		return puzzlelogic.FindBlock();
	}

	/// <summary// 扉に向かう /summary>
	int FunctionForMOVE_TO_DOOR_PROCESS()
	{
		return puzzlelogic.GoToDoor();
	}

	/// <summary// 属性の大きいタイルを見つける /summary>
	int FunctionForFIND_BIG_ELEMENT()
	{
		return puzzlelogic.FindElement(true);
	}

	/// <summary// 属性の小さいタイルを見つける /summary>
	int FunctionForFIND_SMALL_ELEMENT()
	{
		return puzzlelogic.FindElement(false);
	}

	/// <summary// 属性のHP回復タイルを見つける /summary>
	int FunctionForFIND_BLOCK_FOR_HP()
	{
		return puzzlelogic.FindBlockForHP();
	}

	/// <summary// 属性一致モンスターが見つかった際の処理 /summary>
	int FunctionForFIND_SIMILAR_TL_AT_MONSTERS_PROCESS()
	{
		return -1;
	}


	/// <summary// ボスが居るかどうか /summary>
	bool IsBossAlive()
	{
		return puzzlelogic.IsBossAlive();
	}

	#endregion

	#region 自動操縦を抜けて手動に切り替えられる関数
	/// <summary// 完全に止める /summary>
	public void StopState()
	{
		// IsIgnoreAuto keeps FixedUpdate calling StateMachine, but NONE matches no case, so
		// nothing happens until StopPuzzleAuto or Init moves the state. Init with the flag still
		// set returns to NONE.
		IsIgnoreAuto = true;
		now_state = _PuzzleAutoState.NONE;
	}

	/// <summary// 初期IDにして、尚且つ完全に止める /summary>
	public void StopPuzzleAuto()
	{
		// Clears stack 0 and rewinds to START. IsIgnoreAuto and IsFloorInReady are left as they
		// are, so the machine resumes on the next step that passes the FixedUpdate gates.
		MoveStop();
		now_state = _PuzzleAutoState.START;
	}
	/// <summary// 移動用のデーターが入っている数を返す /summary>
	public int GetMoveStackSize()
	{
		// Uses stack 0, the one walked by MoveFromStack.
		int p3id = 0;
		return find_path_mgr.GetMoveStackSize(p3id);
	}

	/// <summary>
	/// Walks stack 0 one entry per call while the unit is idle, keeping move_range entries
	/// unwalked. It returns false only once it has cleared the stack, and true while the unit is
	/// acting or after a step. Example: with move_range 0 and 2 entries, it pops on two idle calls
	/// and returns false on the third.
	/// </summary>
	public bool MoveToDest(string state_type_text, int move_range)
	{
		bool is_auto_move = true;
		int p3id = 0;
		
		// 移動中止の際にもうリクエストが投げられていない
		if (true == NewBattleManager.Instance.IsNoAction())
		{
			if (move_range < find_path_mgr.GetMoveStackSize(p3id))
			{
				Vector2 pos = find_path_mgr.PeekMoveStack(p3id);
				AutoLog("Auto(Move:" + state_type_text + "): " + pos.x + "/" + pos.y);
				MoveFromStack();
			}
			else
			{
				MoveStop();
				is_auto_move = false;
			}
		}

		return is_auto_move;
	}

	/// <summary// 手動用のタイルをクリック /summary>
	private void ClickObject(int pos)
	{
		// Sends an index-based move request to the puzzle logic. The state machine then learns
		// from the battle manager when the move is done.
		puzzlelogic.MovePosForIndex (pos);
	}

	/// <summary// 移動中止 /summary>
	public void MoveStop()
	{
		int p3id = 0;
		find_path_mgr.ClearStack(p3id);	
	}

	/// <summary// 移動 /summary>
	public bool MoveFromStack()
	{
		bool is_move = false;
		int p3id = 0;
		
		// Does nothing and returns false when stack 0 is empty. Otherwise it removes one entry and
		// moves to it.
		if(0 < find_path_mgr.GetMoveStackSize(p3id))
		{
			Vector2 pos = find_path_mgr.PopMoveStack(p3id);
			puzzlelogic.MoveVectorPos(pos);
			is_move = true;
		}

		return is_move;
	}
	#endregion

	#region 経路計算
	
	//普通の経路検索
	public bool FindPathForNormal(int start_x, int start_y, int dest_x, int dest_y)
	{
		// Targets stack 0, the stack that MoveToDest and MoveFromStack consume.
		int stack_id = 0;
		return FindPathUseID(start_x , start_y , dest_x , dest_y , stack_id);
	}

	//未知モンスターが居る場所に行けるか判定
	public bool FindPathForMoveableCheck(int start_x, int start_y, int dest_x, int dest_y)
	{
		// Stack 1 keeps the reachability path apart from the route in stack 0.
		int stack_id = 1;
		return FindPathUseID(start_x , start_y , dest_x , dest_y , stack_id);
	}

	//未知モンスターが居る場所に行った場合の最終パスを取得
	public Vector2 FindPathForMoveableLastPath(int start_x, int start_y, int dest_x, int dest_y)
	{
		int stack_id = 1;
		find_path_mgr.MovePathID(start_x , start_y , dest_x , dest_y , stack_id);
		return find_path_mgr.LastPeekMoveStack(stack_id);
	}

	//手動の経路検索
	public bool FindPath(int start_x, int start_y, int dest_x, int dest_y)
	{
		int stack_id = 0;
		return FindPathUseID(start_x , start_y , dest_x , dest_y , stack_id);
	}

	//シンプルな経路取得
	public int GetShortPathToDest(int start_x, int start_y, int dest_x, int dest_y)
	{
		int stack_id = 2;
		// A negative length means no path. Otherwise the result is the entry count of stack 2, not
		// maxLength.
		int maxLength = find_path_mgr.ShortMovePathID(start_x , start_y , dest_x , dest_y , stack_id);
		if(0 > maxLength)
		{
			return -1;
		}
		else
		{
			return find_path_mgr.GetMoveStackSize(stack_id);
		}
	}

	private bool FindPathUseID(int start_x, int start_y, int dest_x, int dest_y, int stack_id)
	{
		// A negative length means no route. MakeEffcientPath runs only after a route was found,
		// and only while navigation is closed.
		int maxLength = find_path_mgr.MovePathID(start_x , start_y , dest_x , dest_y , stack_id);
		if(0 > maxLength)
		{
			return false;
		}

		// マップ探索時につまらないのでオフ
		if (false == P3GlobalDatas.bDungeonNaviOpen)
		{
			find_path_mgr.MakeEffcientPath (stack_id);
		}

		return true;
	}
	#endregion
}
