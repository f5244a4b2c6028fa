/*
 * Keeps static references to the battle that is running: its puzzle and stage controllers, super
 * boss, bottom UI and battle network script, plus a few values shared across the battle. The
 * properties walk from these controllers to their logic and view parts. Gain-item lookups use the
 * puzzle logic when a puzzle controller is set and the wave dungeon manager otherwise.
 * ClearBattleObject destroys the controllers' GameObjects and Clear drops the references, so
 * ClearBattleObject has to run first, while the controller fields are still set.
 */
using UnityEngine;

public static class P3GlobalBattleDatas
{
	public static PuzzleController _puzzleController;
	public static StageController 		_stageController;
	public static SuperBossBase			_superBossBase;
	public static eElement				elementType = eElement.Fire; //플레이어의 속성
	
	public static PanelUIBattleBottomMgr	UIBattleBottomMgr;
	
	public static BattleNetWork 			_scriptBattleNetWork;
	public static int						total_reward_gold = 0;
	
	public static int						clicktilepos = 0;
	
	public static bool			bMapDesignTest = false;
	public static int			iMapFormDirectionIndex = 0;	//맵 포맷 방향 Index
	public static int			iMapFormIndex = 12;
	

	
	//new battle structure
	public static GainItems gainItemMgr {
		// With a puzzle controller, the result comes from its puzzle logic, or is null when that
		// logic is missing or destroyed (Unity's bool test). With no puzzle controller, the wave
		// dungeon manager's gainItems is returned, null included.
		get {
			if(_puzzleController!=null)
			{
				if(_puzzleController._puzzlelogic)
				{
					return _puzzleController._puzzlelogic.gain_item_mgr;
				}
				else
				{
					return null;
				}
			}
			else
			{
				if(P3GameMgr.Instance.waveDungeonMgr.gainItems != null)
				{
					return P3GameMgr.Instance.waveDungeonMgr.gainItems;
				}
				else
				{
					return null;
				}
			}
		}
	}	
	public static PuzzleLogic _puzzlelogic {
		get {
			if(_puzzleController!=null)
			{
				if(_puzzleController._puzzlelogic)
				{
					return _puzzleController._puzzlelogic;
				}
				
				Debug.Log("NULLLLLLLLLLLLL");
				
				return _puzzleController._puzzlelogic;
			}
			return null;
		}
	}
	
	public static PuzzleView2 _puzzleview {
		get {
			// Dereferences _puzzleController directly, so _puzzleview, _stagelogic and _stageview
			// can only be read while the matching controller is assigned.
			return _puzzleController._puzzleview;
		}
	}
	
	public static StageLogic _stagelogic {
		get {
			return _stageController._stagelogic;
		}
	}
	
	public static StageView _stageview {
		get {
			return _stageController._stageview;
		}
	}	
	
	public static SuperBossBase _superbossbase {
		get {
			return _superBossBase; 
		}
	}	
  
  public static void Clear()
  {
		_puzzleController = null;
		_stageController = null;
		_superBossBase = null;
		UIBattleBottomMgr = null;
		_scriptBattleNetWork = null;
  }
  
  	/// <summary>
  	/// For each controller it destroys the logic and view objects, then the controller itself. The
  	/// static fields keep their references until Clear runs.
  	/// </summary>
  	public static void ClearBattleObject() {
		
		GameObject.Destroy(_puzzleController._puzzlelogic.gameObject);
		GameObject.Destroy(_puzzleController._puzzleview.gameObject);
		GameObject.Destroy(_puzzleController.gameObject);		
		
		GameObject.Destroy(_stageController._stagelogic.gameObject);
		GameObject.Destroy(_stageController._stageview.gameObject);
		GameObject.Destroy(_stageController.gameObject);	
	}
	
	public static void BattleEndVibrate()
	{
		// Vibrates only when the battle-end alarm option is switched on in SystemSettingMgr.
		if(SystemSettingMgr.bAlarm_Battle_End == true)
		{
			Handheld.Vibrate();
		}
	}
}
