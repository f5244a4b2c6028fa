/*
 * Lets the player pick an assist hero, or none, before a dungeon run. Init readies the enter
 * animation and then builds a single tutorial assist, asks the server for the list, whose answer
 * arrives in RecvEvent, or uses the local list; each of these paths, the server one only on
 * success, ends in InitComplete, which fills the count labels and the infinite scroll list and
 * plays the enter animation two frames later. Choosing an entry or no assist stores the choice in
 * P3GlobalDatas.currAssist and closes the panel. The network callback is registered in OnEnable
 * and removed in OnDisable, which also empties the list.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using CodeStage.AntiCheat.ObscuredTypes;
using dralelor;
using static BattleSceneDefine;

public class PanelSelectAssistMgr : MonoBehaviour {
	public GameObject goButtonBack;
	public GameObject goButtonClose;
	public UIEnterExitMgr scriptEnterExitMgr;

	public UILabel labelCount1;
	public UILabel labelCount2;

	public UISortButtonListMgr2 scriptUISortButtonListMgr;
	public UIScrollViewInfinite scriptScrollView;
	public GameObject goLabelNoAssistMessage;
	public GameObject goButtonNoAssist;

	P3NetworkMgr _networkMgr;
	SystemMsgMgr _SMMgr;

	/// <summary>
	/// Holds the same list object as P3GameMgr.Instance.listAssist, so sorting it reorders the
	/// shared list in place.
	/// </summary>
	List<P3AssistHero> _listAssist;

	UIAssistListObjMgr _currentSelectedUIAssistListObjMgr;
	

	#region _Init
	P3TIDungeon _tiDungeon;
	/// <summary>
	/// True from Init until InitComplete2 ends; while it is set, UpdateListContents skips its own
	/// enter animation so the first entry plays only once, with bFirst true.
	/// </summary>
	bool _bIniting = false;
	bool _bPanelEnterFromRight = true;
	#endregion
	#region Mono
	void Awake() {
		_networkMgr = P3NetworkMgr.Instance;
		_SMMgr = SystemMsgMgr.Instance.Init();
	}
	void OnEnable() {
		if ( _networkMgr != null ) {
			_networkMgr.SetNetworkObject( eNetworkObjectType.MainScene_Assist, this.RecvEvent );
		}
	}
	void OnDisable() {
		if ( _networkMgr != null ) {
			_networkMgr.SetNetworkObject( eNetworkObjectType.MainScene_Assist, null );
		}
		// Removing every list item on disable means each Init rebuilds the list.
		this.ClearAllListContents();
	}
	#endregion

	#region Button Call Method
	void OnClicked_PrevPanel() {
	}
	void OnClicked_Close() {
	}
	void OnClicked_ClosePanel() {
		P3GlobalDatas.PanelCloseAfterAction();
	}
	#endregion
	#region List Item Call Method
	void ClearAllListContents() {
		this.ClearAssistContents();
	}
	void ClearAssistContents() {
		scriptScrollView.RemoveAll();
	}

	/// <summary>
	/// Called by the scroll view with a data index; the item is bound to that assist and reports
	/// clicks back to OnClicked_SelectAssist on this object.
	/// </summary>
	void CallbackAddAssistContent( UIListItem listItem, int iIndex ) {
		P3AssistHero assist = _listAssist[ iIndex ];
		listItem.goTarget.GetComponent<UIAssistListObjMgr>().Init( assist, this.gameObject, "OnClicked_SelectAssist" );

	}
	void OnClicked_SelectAssist( UIAssistListObjMgr scriptUIAssistListObjMgr ) {
		_currentSelectedUIAssistListObjMgr = scriptUIAssistListObjMgr;
		this.OnClicked_Go();
	}
	void OnClicked_NoAssist() {
		_currentSelectedUIAssistListObjMgr = null;
		this.OnClicked_Go();
	}
	void OnClicked_Go() {
		// A null selection, from OnClicked_NoAssist, means the run starts without an assist.
		if ( _currentSelectedUIAssistListObjMgr == null ) {
			P3GlobalDatas.currAssist = null;
		}
		else {
			P3GlobalDatas.currAssist = _currentSelectedUIAssistListObjMgr.GetAssist();
		}
		P3GlobalDatas.PanelCloseAfterAction();
	}

	void Proc_GoBattle() {
		// Each check below returns early, so the scene change happens only when input is allowed
		// and no warning was shown.
		if ( !PanelBorderMgr.Instance.IsInputAble() ) {
			return;
		}
		
		// SMMgr 에 위임
		if ( SystemMsgMgr.Instance.ShowWarnningMessage_CantUsePVPParty() ) {
			return;
		}
		if ( SystemMsgMgr.Instance.ShowWarnningMessage_PartyEmpty() ) {
			return;
		}
		// The dungeon's DP cost is checked against the player's DP.
		if ( SystemMsgMgr.Instance.ShowWarnningMessage_NotEnoughDP( _tiDungeon.dp, true ) ) {
			return;
		}
		
		// 	행동 시작
		// (사용하지 않은 용병 에니오브젝트 가 남아있다면, 지운다)
		P3AniObjectMgr.Instance.ClearUnUsedAniObjectsExceptPartyMember( P3GameMgr.Instance.partyListMgr.iCurrentPartyIndex );
		
		// Without the server the DP is deducted here; with it, DP is left untouched at this point.
		if ( !P3GlobalDatas.bUseServer ) {
			// 걷기 진행 DP 차감 (서버이용 시에는 차감보상 받을 때 차감함)
			P3GameMgr.Instance.UpdateDP( ( P3GameMgr.Instance.iDP - _tiDungeon.dp ) );
		}
		
		
		// 연출 보여주기.
		if ( P3GlobalDatas.currAssist == null ) {
			// The DP loss effect starts at the no-assist button or at the chosen entry's button.
			P3ShowForGainMgr.Instance.ShowForGain( P3ShowForGainMgr.eIconType.iconDP, -_tiDungeon.dp, goButtonNoAssist.transform, 0 );
		}
		else {
			P3ShowForGainMgr.Instance.ShowForGain( P3ShowForGainMgr.eIconType.iconDP, -_tiDungeon.dp, _currentSelectedUIAssistListObjMgr.goButton.transform, 0 );
		}
		
		P3GlobalDatas.BattleSceneType = BattleSceneDefine.cSceneType.eDungeon;
		// Records the floor just entered as the last played floor for the current tower type.
		P3GameMgr.Instance.aLastPlayedFloorTableIndex[ (int) P3GlobalDatas.currTowerType ] = P3GlobalDatas.currTowerDungeonTableIndex;
		PanelBorderMgr.Instance.ChangeScene( "DungeonTacticsScene", false );
		
	}

	void OnClicked_SortButton() {
		this.UpdateCountInfo();
		this.UpdateListContents();
	}

	#endregion
	#region Update Instance Method
	void UpdateCountInfo() {
		int iCurrentHoldCnt = 0;
		// Server time is compared with each assist's usable time: 5 entries with 3 ready show "3"
		// and "/5", and null entries count only toward the maximum.
		System.DateTime dtNow = Util.GetDateTimeNowByServer();
		foreach ( P3AssistHero Assist in P3GameMgr.Instance.listAssist ) {
			if ( Assist == null ) {
				continue;
			}
			
			if ( dtNow >= Assist.dtUsableTime ) {
				iCurrentHoldCnt ++;
			}
		}
		
		// Hold
		labelCount1.text = iCurrentHoldCnt.ToString();
		
		// Max
		labelCount2.text = string.Format( "/{0}", P3GameMgr.Instance.listAssist.Count );
	}
	void UpdateListContents() {
		this.ClearAllListContents();
		
		// listAssistMgr 와 관련된 오브젝트들을 모두 releasePrefab 시키면서 지운다
		_listAssist = P3GameMgr.Instance.listAssist;
		_listAssist.Sort( P3AssistHero.Compare );
		
		// The scroll view is sized to the list count and fills pooled items through
		// CallbackAddAssistContent.
		scriptScrollView.Init( _listAssist.Count, P3PrefabMemoryPoolMgr.ePrefabType.AssistListObj, this.CallbackAddAssistContent );
		scriptScrollView.ResetPosition();
		
		// Sorting resets the list to its top.
		if ( scriptScrollView.verticalScrollBar != null ) {
			scriptScrollView.verticalScrollBar.value = 0f;
		}
		
		// The no-assist message shows only while the list is empty.
		if ( _listAssist == null || _listAssist.Count <= 0 ) {
			if ( !goLabelNoAssistMessage.activeSelf ) {
				goLabelNoAssistMessage.SetActive( true );
			}
		}
		else {
			if ( goLabelNoAssistMessage.activeSelf ) {
				goLabelNoAssistMessage.SetActive( false );
			}
		}
		
		if ( !_bIniting ) {
			this.PanelMoveEnter( false, true, null, null );
		}
	}
	#endregion

	public void Init() {
		_bIniting = true;

		// 상단 플레이어 정보 버튼 업데이트
		Util.UpdateMainSceneSubPanelButton( goButtonClose, goButtonBack );	
		
		// 정렬기능 초기 셋팅
		scriptUISortButtonListMgr.Init( eSortObjType.Assist, this.gameObject, "OnClicked_SortButton" );
		
		// Enters from the left when the previous main mode was Assist.
		_bPanelEnterFromRight = ( P3GlobalDatas.scriptMainSceneMgr.prevMainSceneMode == eMainMode.Assist ) ? false : true;
		_tiDungeon = P3GlobalDatas.currTIDungeon;
		//listAssistMgr에 somCode 를 입혀야 하므로 아무튼 이벤트 체크는 해줘야만 한다.
		if ( PanelTutorialMgr.isRunning && PanelTutorialMgr.currTutorialType == eTutorialType.Scenario2_Clear ) {
			P3GameMgr.Instance.listAssist.Clear();
			P3AssistHero assist = new P3AssistHero();
			assist.SetTutorialAssistHero();
			P3GameMgr.Instance.listAssist.Add( assist );
			scriptEnterExitMgr.OnEnterReady( true, _bPanelEnterFromRight);
			this.InitComplete();
		}
		else if ( P3GlobalDatas.bUseServer ) {
			// This branch does not call InitComplete; RecvEvent does after a successful reply.
			_networkMgr.controller.ReqAssistList( P3GlobalDatas.currTowerType );
			scriptEnterExitMgr.OnEnterReady( true, _bPanelEnterFromRight);
			// callback : ResAssistList() : 진입준비 끝나면 EnterMove 시작
		}
		else {
			scriptEnterExitMgr.OnEnterReady( true, _bPanelEnterFromRight);
			this.InitComplete();
		}
	}

	void InitComplete() {
		// 초기 갱신
		this.UpdateCountInfo();
		this.UpdateListContents();
		
		StartCoroutine( this.InitComplete2() );
	}
	IEnumerator InitComplete2() {
		// Waits two frames after the list is filled before its items are gathered for the enter
		// animation.
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		
		this.PanelMoveEnter( true, _bPanelEnterFromRight, null, null );
		
		// Super Boss Entry 카운트 갱신
		P3GlobalDatas.UpdateSuperBossCount();
		
		_bIniting = false;
	}

	#region PanelEnter / PanelExit Default
	void PanelMoveEnter( bool bFirst, bool bFromRight, GameObject targetObject, string targetFunc ) {
		scriptEnterExitMgr.ClearMoveObjects();
		this.PanelAddMoveObjects();
		scriptEnterExitMgr.OnEnter( bFirst, bFromRight, targetObject, targetFunc );
	}
	public void PanelMoveExit( bool bToRight, GameObject targetObject, string targetFunc ) {
		scriptEnterExitMgr.ClearMoveObjects();
		this.PanelAddMoveObjects();
		scriptEnterExitMgr.OnExit( bToRight, targetObject, targetFunc );
	}
	void PanelAddMoveObjects() {
		// Every item the scroll view holds joins the animation, with no visibility limit.
		foreach ( UIListItem uiListItem in scriptScrollView.GetObjList() ) {
			scriptEnterExitMgr.AddMoveObjects( uiListItem.goTarget, false );
		}
	}
	#endregion
	public void RecvEvent( OperationResponse response ) {
		// Parameter 1 carries the serialized payload and parameter 2 the response code.
		var stream = new System.IO.MemoryStream((byte[])response.Parameters[(byte)1]);
		
		switch( ((int)response.Parameters[ (byte)2 ] ) ) {
		// Code 61 is the only response handled; any other code is logged and ignored.
		case 61 :	// RES_ASSIST_LIST
			ResAssistList result7 = P3ProtoBufSerializer.Deserialize<ResAssistList>(stream);
			Debug.Log( "RES_ASSIST_LIST result =[" + result7.result + "]" );
			if( result7.result == ResAssistList.ResultCode.SUCCESS ) {
				//리스트를 초기화 시켜야 한다.
				P3GameMgr.Instance.listAssist.Clear();
				List<P3AssistHero> listAssist = P3GameMgr.Instance.listAssist;
				foreach( var temp in result7.assist ) {
					P3AssistHero assist = new P3AssistHero();
					assist.NProc_Set( temp );
					listAssist.Add( assist );
				}
				this.InitComplete();
			}
			else {
				string strErrMsg = string.Empty;
				// Only FAIL gets a detail text; any other failure code shows the error with an
				// empty detail.
				switch( result7.result ) {
				case ResAssistList.ResultCode.FAIL :
					strErrMsg = Util.NSL("알려지지 않은 문제가 발생했습니다.");
					break;
				}
				P3GlobalEventMgr.Instance.ShowNetworkErrorMessage(Util.NSL("용병 리스트 받기 실패"), strErrMsg, false);
			}
			return;
		default:
			Debug.Log(  "Error : Unknown Protocol[" + (int)response.Parameters[ (byte)2 ] +"]" );	
			return;
		}
	}
}
