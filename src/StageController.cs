using UnityEngine;

/// <summary>
/// Stage controller.
/// </summary>
public class StageController : MonoBehaviour {

	public StageLogic _stagelogic;
	public StageView _stageview;

	public PanelUIBattleBottomMgr UIBattleBottomMgr;

	/// <summary>
	/// Registers itself as the global stage controller for battle code; OnDestroy clears that
	/// reference.
	/// </summary>
	void Awake()
	{
		P3GlobalBattleDatas._stageController = this;
	}

	void OnDestroy()
	{
		P3GlobalBattleDatas._stageController = null;
		_stagelogic = null;
		_stageview = null;
	}


	#region 스테이지 뷰 액션
	
	/// <summary>
	/// 퍼즐로 이동.
	/// </summary>
	public void GoToPuzzle () 
	{
		GoToPuzzleAddAction();

	}

	/// <summary>
	/// The puzzle switch is queued, so it runs only after every stage action already waiting in the
	/// queue.
	/// </summary>
	void GoToPuzzleAddAction () 
	{
		Debug.Log ("GoToPuzzleAddAction()");

		_stageview.AddAction (StageViewItemState.SetActivePuzzleUI, NewBattleManager.Instance.gameObject, string.Empty, NewBattleManager.Instance.gameObject, null);
	}
	
	/// <summary>
	/// 플레이어가 적 사이의 거리를 이동. 이후 퍼즐 화면 표시.
	/// </summary>
	void PlayWalkWithAddAction () 
	{
		// Each of the three messages below holds the queue for 0.1 s before the next one runs.
		StageParametas param = new StageParametas ();
		param.time = 0.1f;

		// 스테이지 뷰 배경 이동 진행.
		_stageview.AddAction (StageViewItemState.ShowExp, NewBattleManager.Instance.gameObject, "ResumeBgScroll", NewBattleManager.Instance.gameObject, param);

		// 스테이지 뷰 멤버 모션 진행.
		_stageview.AddAction (StageViewItemState.ShowExp, NewBattleManager.Instance.gameObject, "PlayAllStopAni", NewBattleManager.Instance.gameObject, param);
		
		// 스테이지 뷰 멤버 모션 진행.
		_stageview.AddAction (StageViewItemState.ShowExp, NewBattleManager.Instance.gameObject, "PlayAllIdleAni", NewBattleManager.Instance.gameObject, param);
	}
	
	/// <summary>
	/// skillIndex is not used here; only the name and comment reach the bottom UI.
	/// </summary>
	public void ShowSkillName(string str, int skillIndex, string comment)
	{
		if(UIBattleBottomMgr)
			UIBattleBottomMgr.UpdateSkillInfo(str, comment);
	}
	
	#endregion


};
