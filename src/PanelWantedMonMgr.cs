/*
 * Shows the player's super boss list in a panel that slides down into place, and turns a tapped
 * row into a summon paid with keys or jewels, or into a reset. Init blocks input and places the
 * panel off screen. With a server it requests the list and waits for RecvEvent; otherwise it calls
 * SuperBossListRecvComplete at once, which fills the grid and starts the slide-in.
 * OnPanelEnterComplete then lifts the input block. Grid rows are pooled: every refresh parks all
 * rows in a queue and reuses them before building new ones from the template row. Each action
 * handler closes the confirmation message first and stops if that close fails.
 */
using UnityEngine;
using System.Collections.Generic;

public class PanelWantedMonMgr : MonoBehaviour
{
	public UILabel labelTitle;
	public GameObject goButtonBack;
	public GameObject goButtonClose;
	public UIEnterExitMgr scriptEnterExitMgr;
	public UILabel labelSuperBossCount;
	public UISortButtonListMgr2 scriptSortButtonListMgr;
	public UIScrollView scriptUIScrollView;
	public UIGrid scriptGrid;
	public GameObject goWantedMonListObj000;
	public UILabel labelWantedMonKeyCount;
	public GameObject goLabelNoSuperBossMessage;
	public UILabel labelCP;

	P3NetworkMgr _networkMgr = null;
	SystemMsgMgr _SMMgr = null;
	/// <summary>
	/// Copy of the manager's super bosses in P3SuperBoss.Compare order, rebuilt on every
	/// UpdateListContents; OnClicked_GoByTutorial reads its first entry.
	/// </summary>
	List<P3SuperBoss> _listSortedSuperbosses = new List<P3SuperBoss>();
	/// <summary>
	/// Rows currently shown in the grid, keyed by iDungeonSuperBossIndex; ClearSuperBossContents
	/// moves them all to the queue below.
	/// </summary>
	Dictionary<long, GameObject> _dicGridSuperBossObjs = new Dictionary<long, GameObject>();
	/// <summary>
	/// Hidden rows kept for reuse, so a refresh does not build a new row from the template for each
	/// boss.
	/// </summary>
	Queue<GameObject> _queueSuperBossObjs = new Queue<GameObject>();
	/// <summary>
	/// Target and message name stored by PanelMoveExit and sent by OnPanelExitComplete after the
	/// exit tween ends; if either is null, no message is sent.
	/// </summary>
	GameObject _panelExitTargetObject = null;
	string _panelExitTargetFunc = null;

	void Awake()
	{
		_networkMgr = P3NetworkMgr.Instance;
		_SMMgr = SystemMsgMgr.Instance.Init();

		// The template row is given UIDragScrollView and then hidden; UpdateListContents builds
		// the visible rows from it.
		goWantedMonListObj000.AddComponent<UIDragScrollView>();
		goWantedMonListObj000.SetActive(false);
	}

	void OnEnable()
	{
		// Hooks RecvEvent to super boss responses only while enabled; OnDisable registers null for
		// the same type.
		if(null != _networkMgr)
			_networkMgr.SetNetworkObject(eNetworkObjectType.MainScene_SuperBoss, RecvEvent);

		// Publishes this instance globally while enabled; OnDisable clears the global only if it
		// still points here, so another instance's registration is left alone.
		if(P3GlobalDatas.scriptPanelWantedMonMgr != this)
			P3GlobalDatas.scriptPanelWantedMonMgr = this;
	}

	void OnDisable()
	{
		if(null != _networkMgr)
			_networkMgr.SetNetworkObject(eNetworkObjectType.MainScene_SuperBoss, null);

		if(P3GlobalDatas.scriptPanelWantedMonMgr == this)
			P3GlobalDatas.scriptPanelWantedMonMgr = null;

		// Disabling returns every row to the pool, so the next open starts from an empty grid.
		ClearAllListContents();
	}

	void OnClicked_Back()
	{
	}

	void OnClicked_Close()
	{
	}

	void OnClicked_SortButton()
	{
		// Called by name from the sort button list set up in Init; rebuilds all rows in the new
		// order.
		UpdateListContents();
	}

	void OnClicked_ClosePanel()
	{
		_SMMgr.CloseMessage();

		// The message is closed before the global close action runs.
		P3GlobalDatas.PanelCloseAfterAction();
	}

	void OnClicked_CloseMessage()
	{
		_SMMgr.CloseMessage();
	}

	public void OnClicked_Prev()
	{
		if(null != scriptUIScrollView)
		{
			scriptUIScrollView.DisableSpring();
			// Moves the content right by 80% of a cell width, toward earlier rows; with a
			// cellWidth of 200 it moves 160 units. The spring is disabled first so it does not
			// pull against the move, and onDragFinished is then invoked as if a drag had ended.
			scriptUIScrollView.MoveRelative(new Vector3(scriptGrid.cellWidth * 0.8f, 0, 0));
			scriptUIScrollView.onDragFinished();
		}
	}

	public void OnClicked_Next()
	{
		if(null != scriptUIScrollView)
		{
			scriptUIScrollView.DisableSpring();
			// Mirror of OnClicked_Prev: a negative offset of 80% of a cell moves the content left,
			// toward later rows.
			scriptUIScrollView.MoveRelative(new Vector3(scriptGrid.cellWidth * -0.8f, 0, 0));
			scriptUIScrollView.onDragFinished();
		}
	}

	void OnClicked_SelectSuperBoss(P3SuperBoss superBoss)
	{
		// 클릭 오류 방지
		// 출석 보상, 미션 보상, 우편함 보상 쪽에서 보석, 골드 선택 획득을 하면 그 취소가 늦게 떠 걸림이 생길 수 있으므로
		// 걸쳐진 것 같이 보이면 오히려 혼란을 줄 것 같아서 명시적으로 닫아줌.

		GameObject keyIcon = SystemMsgMgr.Instance.CurrentWindow.GetComponent<SystemMsgWantedMonMgr>().goButtonOk;
		Transform keyIconTransform = keyIcon.transform;

		// The gain effect shows the summon key cost as a negative amount, anchored at the OK
		// button of the open message window, and plays before the close result is checked.
		P3ShowForGainMgr.Instance.ShowForGain(P3ShowForGainMgr.eIconType.iconSuperBossKey, -(int)P3Constant.DEFAULT_SUPERBOSS_KEY_COUNT_FOR_SUMMON, keyIconTransform, 0);

		// If CloseMessage returns false, the handler stops here, so no boss is selected and the
		// scene does not change.
		if(false == _SMMgr.CloseMessage()) return;

		if(null == superBoss) return;

		P3GameMgr.Instance.currSuperBoss = superBoss;
		// The chosen boss is stored in both the game manager and the global data, so both refer to
		// the same object.
		P3GlobalDatas.currSuperBoss = P3GameMgr.Instance.currSuperBoss;

		Debug.Log("SuperBoss Ready");

		// With a server, nothing is deducted here and the scene changes at once. Offline, the key
		// cost is subtracted and NewSummon runs on the boss first. Unlike the Go handlers,
		// bUseJewelForSuperBossGo is left as it was.
		if(P3GlobalDatas.bUseServer)
		{
			ProcSummonSuperBossComplete();
		}
		else
		{
			P3GameMgr.Instance.iSuperBossSummonKey -= P3Constant.DEFAULT_SUPERBOSS_KEY_COUNT_FOR_SUMMON;
			P3GameMgr.Instance.currSuperBoss.NewSummon();
			ProcSummonSuperBossComplete();
		}
	}

	void OnClicked_GoByTutorial()
	{
		// Goes with the first boss in sorted order; the list must hold at least one boss, or
		// indexing throws.
		OnClicked_GoKey(_listSortedSuperbosses[0]);
	}

	void OnClicked_GoKey(P3SuperBoss superBoss)
	{
		// 클릭 오류 방지
		// 출석 보상, 미션 보상, 우편함 보상 쪽에서 보석, 골드 선택 획득을 하면 그 취소가 늦게 떠 걸림이 생길 수 있으므로
		// 걸쳐진 것 같이 보이면 오히려 혼란을 줄 것 같아서 명시적으로 닫아줌.

		if(null != SystemMsgMgr.Instance.CurrentWindow)
		{
			// Of the handlers, only this one checks that a message window is open before it reads
			// that window's OK button.
			P3ShowForGainMgr.Instance.ShowForGain(P3ShowForGainMgr.eIconType.iconSuperBossKey, -(int)P3Constant.DEFAULT_SUPERBOSS_KEY_COUNT_FOR_SUMMON, SystemMsgMgr.Instance.CurrentWindow.GetComponent<SystemMsgWantedMonMgr>().goButtonOk.transform, 0);
		}

		if(false == _SMMgr.CloseMessage()) return;

		if(null == superBoss) return;

		P3GameMgr.Instance.currSuperBoss = superBoss;
		P3GlobalDatas.currSuperBoss = P3GameMgr.Instance.currSuperBoss;
		// The key path clears the jewel flag that OnClicked_GoJewel sets.
		P3GlobalDatas.bUseJewelForSuperBossGo = false;

		if(P3GlobalDatas.bUseServer)
		{
			ProcSummonSuperBossComplete();
		}
		else
		{
			// Offline, the summon key cost is subtracted from the key count before NewSummon runs.
			P3GameMgr.Instance.iSuperBossSummonKey -= P3Constant.DEFAULT_SUPERBOSS_KEY_COUNT_FOR_SUMMON;
			P3GameMgr.Instance.currSuperBoss.NewSummon();
			ProcSummonSuperBossComplete();
		}
	}

	void OnClicked_GoJewel(P3SuperBoss superBoss)
	{
		// 클릭 오류 방지
		// 출석 보상, 미션 보상, 우편함 보상 쪽에서 보석, 골드 선택 획득을 하면 그 취소가 늦게 떠 걸림이 생길 수 있으므로
		// 걸쳐진 것 같이 보이면 오히려 혼란을 줄 것 같아서 명시적으로 닫아줌.

		P3ShowForGainMgr.Instance.ShowForGain(P3ShowForGainMgr.eIconType.iconJewel, -(int)P3Constant.WANTED_GO_JEWEL_COUNT, SystemMsgMgr.Instance.CurrentWindow.GetComponent<SystemMsgWantedMonMgr>().goButtonOk.transform, 0);

		if(false == _SMMgr.CloseMessage()) return;

		if(null == superBoss) return;

		P3GameMgr.Instance.currSuperBoss = superBoss;
		P3GlobalDatas.currSuperBoss = P3GameMgr.Instance.currSuperBoss;
		// Marks this summon as paid with jewels in the global data before the scene changes.
		P3GlobalDatas.bUseJewelForSuperBossGo = true;

		if(P3GlobalDatas.bUseServer)
		{
			ProcSummonSuperBossComplete();
		}
		else
		{
			// Offline, the jewel total drops by WANTED_GO_JEWEL_COUNT through UpdateJewel rather
			// than by writing iJewel directly.
			P3GameMgr.Instance.UpdateJewel(P3GameMgr.Instance.iJewel - P3Constant.WANTED_GO_JEWEL_COUNT);
			P3GameMgr.Instance.currSuperBoss.NewSummon();
			ProcSummonSuperBossComplete();
		}
	}

	void ProcSummonSuperBossComplete()
	{
		// Every summon path ends here; the battle type is set to super boss before the border
		// manager loads the scene by name.
		P3GlobalDatas.BattleSceneType = BattleSceneDefine.cSceneType.eSuperBoss;
		PanelBorderMgr.Instance.ChangeScene("SuperBossScene");
	}

	void OnClicked_ResetWanted(P3SuperBoss superBoss)
	{
		// 클릭 오류 방지
		// 출석 보상, 미션 보상, 우편함 보상 쪽에서 보석, 골드 선택 획득을 하면 그 취소가 늦게 떠 걸림이 생길 수 있으므로
		// 걸쳐진 것 같이 보이면 오히려 혼란을 줄 것 같아서 명시적으로 닫아줌.

		P3ShowForGainMgr.Instance.ShowForGain(P3ShowForGainMgr.eIconType.iconJewel, -(int)P3Constant.WANTED_RESET_JEWEL_COUNT, SystemMsgMgr.Instance.CurrentWindow.GetComponent<SystemMsgWantedMonMgr>().goButtonOk.transform, 0);

		if(false == _SMMgr.CloseMessage()) return;

		if(null == superBoss) return;

		P3GameMgr.Instance.currSuperBoss = superBoss;
		P3GlobalDatas.currSuperBoss = P3GameMgr.Instance.currSuperBoss;
		P3GlobalDatas.bUseJewelForSuperBossGo = false;

		if(P3GlobalDatas.bUseServer)
		{
			// With a server, jewels and clear counts are not touched here; the
			// RES_SUPER_BOSS_RESET case in RecvEvent applies the server's values and then
			// refreshes the list.
			_networkMgr.controller.ReqSuperBossReset((int)P3GameMgr.Instance.currSuperBoss.iDungeonSuperBossIndex);
		}
		else
		{
			P3GameMgr.Instance.UpdateJewel(P3GameMgr.Instance.iJewel - P3Constant.WANTED_RESET_JEWEL_COUNT);
			// Offline, a reset grants one more clear, for example 0 becomes 1, which changes the
			// row's button from reset to a Go button on the refresh.
			P3GameMgr.Instance.currSuperBoss.iClearableCount += 1; 
			ProcResetWantedComplete();
		}
	}

	void ProcResetWantedComplete()
	{
		// Shared follow-up for the offline reset and the server's reset response.
		UpdateListContents();
	}

	void ClearSuperBossContents()
	{
		// Rows are renamed, hidden and queued for reuse instead of destroyed; clearing the
		// dictionary afterwards keeps it from still listing pooled rows.
		foreach(GameObject instObj in _dicGridSuperBossObjs.Values)
		{
			instObj.name = "queue_super_boss_obj";
			instObj.SetActive(false);
			_queueSuperBossObjs.Enqueue(instObj);
		}
		_dicGridSuperBossObjs.Clear();
	}

	void ClearAllListContents()
	{
		ClearSuperBossContents();
	}

	void UpdateListContents()
	{
		GameObject updateObj = null;

		// Every row goes back to the pool first, so each boss in the loop below takes a row from
		// the queue or from a new build off the template.
		ClearAllListContents();

		labelWantedMonKeyCount.text = string.Format("{0}/{1}", P3GameMgr.Instance.iSuperBossSummonKey, P3Constant.MAX_WANTED_KEY_COUNT);

		_listSortedSuperbosses.Clear();
		foreach(P3SuperBoss superBoss in P3GameMgr.Instance.superBossMgr.listSuperBosses)
		{
			_listSortedSuperbosses.Add(superBoss);
		}
		// Sorting a separate list leaves the manager's own list order untouched.
		_listSortedSuperbosses.Sort(P3SuperBoss.Compare);

		for(int i = 0; i < _listSortedSuperbosses.Count; ++i)
		{
			P3SuperBoss d = _listSortedSuperbosses[i];

			// 각각의 List The Boss가 있는지 확인
			if(false == _dicGridSuperBossObjs.TryGetValue(d.iDungeonSuperBossIndex, out updateObj))
			{
				// 없으면 Dictionary에 추가
				if(_queueSuperBossObjs.Count > 0) updateObj = _queueSuperBossObjs.Dequeue();
				else updateObj = Util.AddPrefabsObject(goWantedMonListObj000, scriptGrid.transform);
				updateObj.GetComponent<UIWantedMonListObjMgr>().Init(d, false, null, null);
				_dicGridSuperBossObjs.Add(d.iDungeonSuperBossIndex, updateObj);

				// Button choice: no clears left shows the jewel reset. Clears left with enough
				// keys shows Go with keys. Clears left without enough keys falls back to Go with
				// jewels; for example, iClearableCount 2 with fewer keys than the summon cost
				// gives the jewel button.
				if(0 >= d.iClearableCount) updateObj.GetComponent<UIWantedMonListObjMgr>().SetButtonReset(P3Constant.WANTED_RESET_JEWEL_COUNT, gameObject, "OnClicked_ResetWanted");
				else if(0 < d.iClearableCount && P3GameMgr.Instance.iSuperBossSummonKey >= P3Constant.DEFAULT_SUPERBOSS_KEY_COUNT_FOR_SUMMON) updateObj.GetComponent<UIWantedMonListObjMgr>().SetButtonGo_Key(P3Constant.DEFAULT_SUPERBOSS_KEY_COUNT_FOR_SUMMON, gameObject, "OnClicked_GoKey");
				else updateObj.GetComponent<UIWantedMonListObjMgr>().SetButtonGo_Jewel(P3Constant.WANTED_GO_JEWEL_COUNT, gameObject, "OnClicked_GoJewel");
			}

			// dictionary에 있든 없든 공통
			updateObj.name = string.Format("SuperBossListObj{0:D03}_{1}", i, d.iDungeonSuperBossIndex);
			// The name just set pads the position to three digits, so position 3 with index 12
			// gives SuperBossListObj003_12; rows taken from the pool are reactivated here.
			if(false == updateObj.activeSelf) updateObj.SetActive(true);
		}

		// UpdateUIScrollView
		scriptUIScrollView.ResetPosition();
		// The scroll view is reset and the grid repositioned only after all rows are active, so
		// the layout covers the new set.
		scriptGrid.Reposition();
		labelSuperBossCount.text = _listSortedSuperbosses.Count.ToString();
		labelCP.text = string.Format("{0}/{1}",P3GameMgr.Instance.iCP, P3Constant.MAX_CONVERT_POINT); // 컨버전 포인트 수치 표시
	}

	public void Init()
	{
		PanelBorderMgr.Instance.BlockInput();
		Util.UpdateMainSceneSubPanelButton(goButtonClose, goButtonBack);
		scriptSortButtonListMgr.Init(eSortObjType.SuperBoss, gameObject, "OnClicked_SortButton");

		// The panel starts 1280 units above its rest position, and PanelMoveEnter slides it down
		// to y 0.
		transform.localPosition = new Vector3(0, 1280, transform.localPosition.z);
		
		// 서버에게 내 슈퍼보스 리스트 받아옴
		if(P3GlobalDatas.bUseServer)
		{
			// The reply comes back through the RES_BOSS_LIST case of RecvEvent, which stores the
			// list and then calls SuperBossListRecvComplete.
			_networkMgr.controller.ReqBossList();
		}
		else
		{
			SuperBossListRecvComplete();
		}
	}

	void SuperBossListRecvComplete()
	{
		UpdateListContents();
		// An empty sorted list shows the no-boss message; any boss hides it.
		if(null == _listSortedSuperbosses || 0 >= _listSortedSuperbosses.Count)
		{
			if(false == goLabelNoSuperBossMessage.activeSelf) goLabelNoSuperBossMessage.SetActive(true);
		}
		else
		{
			if(true == goLabelNoSuperBossMessage.activeSelf) goLabelNoSuperBossMessage.SetActive(false);
		}

		P3GlobalDatas.UpdateSuperBossCount();

		// The slide-in starts only after the grid is filled; its completion lifts the input block
		// set in Init.
		PanelMoveEnter(false, gameObject, "OnPanelEnterComplete");

		// The tutorial check runs only when no tutorial is running and the stored tutorial flag is
		// below WantedMon_Complete.
		if(false == PanelTutorialMgr.isRunning && eTutorialType.WantedMon_Complete > P3TutorialMgr.GetTutotialTypeFlag())
		{
			PanelTutorialMgr.CheckAndShowTutorial(eTutorialType.WantedMon_Complete);
		}
	}

	void PanelMoveEnter(bool bToRight, GameObject targetObject, string targetFunc)
	{
		// Slides to local y 0 over 0.25 seconds with an overshooting ease; ignoring the time scale
		// keeps it running even when the time scale is zero.
		iTween.MoveTo(gameObject,
			iTween.Hash(
				"y", 0,
				"time", 0.25f,
				"islocal", true,
				"ignoretimescale", true,
				"easetype", iTween.EaseType.easeOutBack,
				"oncompletetarget", gameObject,
				"oncomplete", "OnPanelEnterComplete"));
	}

	void OnPanelEnterComplete()
	{
		PanelBorderMgr.Instance.BlockInput(false);
	}

	public void OnClicked_CPHelp()
	{
		P3TIItem itemData = (P3TIItem)P3TableMgr.Instance.GetData(eTableType.Item, 504); // 504 convertpoint item
		if(null != itemData)
		{
			SystemMsgMgr.Instance.ShowMessage(itemData.NSL_name(), itemData.NSL_description(), gameObject, "OnClicked_CloseMessage");
		}
	}

	public void PanelMoveExit(bool bToRight, GameObject targetObject, string targetFunc)
	{
		// The callback is stored before the tween starts, then the panel slides back up to 1280
		// with a pull-back ease.
		_panelExitTargetObject = targetObject;
		_panelExitTargetFunc = targetFunc;

		iTween.MoveTo(gameObject,
			iTween.Hash(
				"y", 1280,
				"time", 0.25f,
				"islocal", true,
				"ignoretimescale", true,
				"easetype", iTween.EaseType.easeInBack,
				"oncompletetarget", gameObject,
				"oncomplete", "OnPanelExitComplete"));
	}
	
	void OnPanelExitComplete()
	{
		PanelBorderMgr.Instance.BlockInput(false);

		// DontRequireReceiver keeps SendMessage from logging an error when the target has no
		// method with that name.
		if(null != _panelExitTargetObject && null != _panelExitTargetFunc)
			_panelExitTargetObject.SendMessage(_panelExitTargetFunc, SendMessageOptions.DontRequireReceiver);
	}

	public void RecvEvent(ExitGames.Client.Photon.OperationResponse response)
	{
		System.IO.MemoryStream stream = new System.IO.MemoryStream((byte[])response.Parameters[1]); // 1 = ProtocolDefine.P_MSG

		// The payload stream above is read only inside the case that matches this code.
		switch( (int)response.Parameters[2] ) // 2 = ProtocolDefine.P_CODE
		{
			case ProtocolDefine.RES_BOSS_LIST:
				{
					dralelor.ResBossList res = P3ProtoBufSerializer.Deserialize<dralelor.ResBossList>(stream);
					Debug.Log("RES_BOSS_LIST result =[" + res.result + "]");
					if(dralelor.ResBossList.ResultCode.SUCCESS == res.result)
					{
						// 처리
						P3GameMgr.Instance.superBossMgr.NProc_SetSuperBossList(res);
						// The list is stored in the super boss manager before the panel is rebuilt
						// from it.
						SuperBossListRecvComplete();
					}
					else
					{
						// Only ERROR has a description, so any other failure code shows the title
						// with an empty description.
						string _strDesc = string.Empty;
						switch(res.result)
						{
						case dralelor.ResBossList.ResultCode.ERROR:
							_strDesc = Util.NSL("알려지지 않은 문제가 발생했습니다.");
							break;
						}
						P3GlobalEventMgr.Instance.ShowNetworkErrorMessage(Util.NSL("토끼단 리스트 받기 실패"), _strDesc, false);
					}
				}
				break;
			case ProtocolDefine.RES_SUPER_BOSS_RESET:
				{
					dralelor.ResSuperBossReset res = P3ProtoBufSerializer.Deserialize<dralelor.ResSuperBossReset>(stream);
					Debug.Log("RES_SUPER_BOSS_RESET result =[" + res.result + "]");
					if(dralelor.ResSuperBossReset.ResultCode.SUCCESS == res.result)
					{
						// 처리
						if(P3GameMgr.Instance.currSuperBoss.iDungeonSuperBossIndex != res.table_inedx) Debug.LogError("@@@ ResSuperBossReset. P3GameMgr.Instance.currSuperBoss.iDungeonSuperBossIndex != res.table_inedx");
						// Jewels update only when the server reports a spend, and current_cash
						// becomes the new total.
						if(0 < res.spend_cash) P3GameMgr.Instance.UpdateJewel(res.current_cash);
						// The server's clear count and HP values replace the local ones before the
						// list refresh.
						P3GameMgr.Instance.currSuperBoss.iClearableCount = res.clear_count;
						P3GameMgr.Instance.currSuperBoss.iHP = res.boss_hp;
						P3GameMgr.Instance.currSuperBoss.iMaxHP = res.boss_max_hp;

						ProcResetWantedComplete();
					}
					else
					{
						// Each known error code picks a localized description; any other code
						// leaves it empty.
						string _strDesc = string.Empty;
						switch(res.result)
						{
						case dralelor.ResSuperBossReset.ResultCode.ERROR:
							_strDesc = Util.NSL("알려지지 않은 문제가 발생했습니다.");
							break;
						case dralelor.ResSuperBossReset.ResultCode.ERROR_DATA:
							_strDesc = Util.NSL("데이터 테이블에서 문제가 발생했습니다.");
							break;
						case dralelor.ResSuperBossReset.ResultCode.ERROR_NOT_ENOUGH_CASH:
							_strDesc = Util.NSL("보석이 부족합니다.");
							break;
						case dralelor.ResSuperBossReset.ResultCode.ERROR_BOSS:
							_strDesc = Util.NSL("토끼단 정보가 잘못되었습니다.");
							break;
						}
						P3GlobalEventMgr.Instance.ShowNetworkErrorMessage(Util.NSL("토끼단 탐색 실패"), _strDesc, false);
					}
				}
				break;
			default:
				// Unknown codes are only logged and change no state.
				Debug.Log("Error : Unknown Protocol[" + (int)response.Parameters[2] + "]");
				break;
		}
	}
}
