/*
 * Lists the super bosses in a pooled scroll grid, lets the player pick one, and switches to the
 * super boss battle scene. With a server, Init requests the list and RecvEvent handles
 * RES_BOSS_LIST. Without a server, the list is built at once. Both paths end in
 * SuperBossListRecvComplete, which rebuilds the grid and plays the enter motion. Row objects are
 * keyed by iDungeonSuperBossIndex while shown, and go back to a reuse queue before each rebuild
 * and on disable. _bIniting stops UpdateListContents from starting its own enter motion during
 * Init.
 */
using System;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using Assets.Handlers;
using ExitGames.Client.Photon;
using CodeStage.AntiCheat.ObscuredTypes;
using dralelor;
using UnityEngine;

public class PanelSuperBossMgr : MonoBehaviour
{
	public UILabel				labelTitle;
	public GameObject			goButtonBack;
	public GameObject			goButtonClose;
	//
	public UIEnterExitMgr 		scriptEnterExitMgr;

	public UISortButtonListMgr2	scriptSortButtonListMgr;
	public UILabel				labelSuperBossCount;
	public UIScrollView			scriptDraggablePanel;
	public GameObject			goGrid;
	public GameObject			goSuperBossListObj000;
	public UILabel				labelSuperBossKeyCount;
	public GameObject			goLabelNoSuperBossMessage;

	private P3NetworkMgr 		_networkMgr;
	private SystemMsgMgr		_SMMgr;

	private P3SuperBoss			_currSelectedSuperBoss = null;

	private UIPanel				_panelGrid = null;
	private UIGrid				_scriptUIGrid = null;
	
	List<P3SuperBoss>			_listSortedSuperbosses = new List<P3SuperBoss>();

	private	Dictionary<long, GameObject>	_dicGridSuperBossObjs = new Dictionary<long, GameObject>();
	private Queue<GameObject>				_queueSuperBossObjs = new Queue<GameObject>();
	
	bool						_bPanelEnterFromRight = true;
	private	bool				_bIsLock	= false;
	private bool				_bIniting	= false;



	void Awake()
	{
		_networkMgr = P3NetworkMgr.Instance;
		_SMMgr = SystemMsgMgr.Instance.Init();

	   	// The template row gets a drag-scroll component and is hidden. Rows are cloned from it in
	   	// UpdateListContents when the reuse queue is empty.
	   	goSuperBossListObj000.AddComponent<UIDragScrollView>();
	   	goSuperBossListObj000.SetActive(false);
		_panelGrid = scriptDraggablePanel.gameObject.GetComponent<UIPanel>();
		_scriptUIGrid = goGrid.GetComponent<UIGrid>();
	}

	void OnEnable()
	{
		// RecvEvent receives super boss packets only while the panel is enabled. OnDisable
		// unregisters it by passing null and also returns every row to the queue.
		if( _networkMgr != null )
			_networkMgr.SetNetworkObject( eNetworkObjectType.MainScene_SuperBoss, new P3NetworkServerResponseHandler.PacketFunc(RecvEvent) );
	}


	void OnDisable()
	{
		if( _networkMgr != null )
			_networkMgr.SetNetworkObject( eNetworkObjectType.MainScene_SuperBoss, null );
		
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
		UpdateListContents();
	}

	void OnClicked_ClosePanel()
	{
		_SMMgr.CloseMessage();
		P3GlobalDatas.PanelCloseAfterAction();
	}

	void OnClicked_CloseMessage()
	{
		_SMMgr.CloseMessage();
	}



	void OnClicked_SelectSuperBoss( P3SuperBoss superBoss )
	{
		// _bIsLock is set only after a selection goes through, and nothing in this class clears
		// it, so later taps are ignored.
		if( _bIsLock )
			return;

		// The OK button of the current message window is read while that window is still current.
		// Its transform is the starting point of the key-spend effect.
		GameObject goSelectButton = SystemMsgMgr.Instance.CurrentWindow.GetComponent<SystemMsgSummonSuperBossMgr>().goButtonOk;
		
		Transform tr = goSelectButton.transform;
		// If the message cannot be closed, the selection stops here, and no boss is recorded.
		if( _SMMgr.CloseMessage() == false )
			return;

		if( superBoss == null )
			return;

		_currSelectedSuperBoss = superBoss;
		P3GameMgr.Instance.currSuperBoss = superBoss;
		// Shows the summon key cost as a negative gain.
		P3ShowForGainMgr.Instance.ShowForGain( P3ShowForGainMgr.eIconType.iconSuperBossKey, -(int)P3Constant.DEFAULT_SUPERBOSS_KEY_COUNT_FOR_SUMMON, tr );
		OnClicked_SelectAssist( null );

		_bIsLock = true;
	}

	void OnClicked_SelectAssist( P3AssistHero assist)
    {
		Debug.Log("SuperBoss Ready");
		
		// 서버에서 받는 경우에는 우선은 클라이언트 소모는 생략하기로 함.
		if( true == P3GlobalDatas.bUseServer )
		{
			ProcSummonSuperBossComplete();
			return;
		}
		// 서버 이용하지 않을 경우에만 이하 로직 진행.
		else
		{
			// 슈퍼보스 재도전.
			if( _currSelectedSuperBoss.state == eSuperBossState.Battle )
			{
				P3GameMgr.Instance.UpdateDP( (int)P3GameMgr.Instance.iDP - (int)P3Constant.DEFAULT_DP_COUNT_FOR_SUPERBOSS_RETRY );
			}
			else
			{
				P3GameMgr.Instance.iSuperBossSummonKey -= (int)P3Constant.DEFAULT_SUPERBOSS_KEY_COUNT_FOR_SUMMON;
			}
			_currSelectedSuperBoss.NewSummon();
			ProcSummonSuperBossComplete();
		}
    }
	
	private void ProcSummonSuperBossComplete()
	{
		// The battle type and the global current boss must be set before ChangeScene, because they
		// are what the battle scene is told to run.
		P3GlobalDatas.BattleSceneType = BattleSceneDefine.cSceneType.eSuperBoss;
		P3GlobalDatas.currSuperBoss = _currSelectedSuperBoss;
		PanelBorderMgr.Instance.ChangeScene("SuperBossScene", false);
	}


	///////////////////////////////////////////////////////////////////////////////////////////////
	// List Obj Update ////////////////////////////////////////////////////////////////////////////
	void ClearSuperBossContents()
	{
		// Each row is renamed, hidden and queued. The dictionary is then cleared, so the next
		// rebuild takes rows from the queue first.
		foreach( GameObject goChildren in _dicGridSuperBossObjs.Values )
		{
			goChildren.name = "queue_hero_obj";
			goChildren.SetActive(false);
			_queueSuperBossObjs.Enqueue( goChildren );
		}
		
		_dicGridSuperBossObjs.Clear();
	}

	
	void ClearAllListContents()
	{
		ClearSuperBossContents();
	}


	void UpdateListContents()
	{
		// Because everything is cleared first, TryGetValue finds a row only when two bosses share
		// an index. In that case the second boss reuses the first boss's row, and that row is
		// renamed with the later position.
		ClearAllListContents();
	    // 밑에 라벨 갯수 관련.
		GameObject goAddChild = null;
		
		labelSuperBossKeyCount.text = P3GameMgr.Instance.iSuperBossSummonKey.ToString();

		_listSortedSuperbosses.Clear();
		
		foreach( P3SuperBoss superBoss in P3GameMgr.Instance.superBossMgr.listSuperBosses )
		{
			_listSortedSuperbosses.Add( superBoss );
		}
		
		_listSortedSuperbosses.Sort( P3SuperBoss.Compare );
		
		for( int i = 0; i < _listSortedSuperbosses.Count; ++i )
		{
			P3SuperBoss superBoss = _listSortedSuperbosses[ i ];
			
			if( ! _dicGridSuperBossObjs.TryGetValue( superBoss.iDungeonSuperBossIndex, out goAddChild) )
			{
				if( _queueSuperBossObjs.Count > 0 )
				{
					goAddChild = _queueSuperBossObjs.Dequeue();
				}
				else
				{
					goAddChild = Util.AddPrefabsObject( goSuperBossListObj000, goGrid.transform );
				}
				
				goAddChild.GetComponent<UISuperBossListObjMgr>().Init( superBoss, this.gameObject, "OnClicked_SelectSuperBoss" );
				_dicGridSuperBossObjs.Add( superBoss.iDungeonSuperBossIndex, goAddChild );
			}
			// For position 3 and index 1207, the name is "SuperBossListObj003_1207".
			goAddChild.name = String.Format("SuperBossListObj{0:D03}_{1}", i, superBoss.iDungeonSuperBossIndex);
			if ( ! goAddChild.activeSelf )
				goAddChild.SetActive( true );
		}
		
		goGrid.GetComponent<UIGrid>().Reposition();
		
		if( null != scriptDraggablePanel.verticalScrollBar )
		{
			scriptDraggablePanel.verticalScrollBar.value = 0.0f;
		}
		labelSuperBossCount.text = _listSortedSuperbosses.Count.ToString();

		// Calls outside Init, such as from the sort button, replay the enter motion for the new
		// rows here. During Init, SuperBossListRecvComplete does this instead.
		if( false == _bIniting )
		{
			scriptEnterExitMgr.ClearMoveObjects();
			PanelAddMoveObjects();
			scriptEnterExitMgr.OnEnter( false, true );
		}
	}
	

	public void Init()
	{
		_bIniting = true;
		
		Util.UpdateMainSceneSubPanelButton( goButtonClose, goButtonBack );
		scriptSortButtonListMgr.Init( eSortObjType.SuperBoss, this.gameObject, "OnClicked_SortButton");
		// The panel enters from the right unless the previous main mode was already SuperBoss.
		_bPanelEnterFromRight = P3GlobalDatas.scriptMainSceneMgr.prevMainSceneMode == eMainMode.SuperBoss ? false : true;
		
		if( P3GlobalDatas.bUseServer )
		{
			_networkMgr.controller.ReqBossList();
			// With a server, the panel is only readied here. The real OnEnter comes in
			// SuperBossListRecvComplete once the list response arrives.
			scriptEnterExitMgr.OnEnterReady( true, _bPanelEnterFromRight );
		}
		else
		{
			SuperBossListRecvComplete();
		}
		
	}

	void SuperBossListRecvComplete()
	{
		UpdateListContents();
		
		// An empty list shows the "no super boss" message instead of rows.
		if( null == _listSortedSuperbosses || 0 >= _listSortedSuperbosses.Count )
		{
			if( ! goLabelNoSuperBossMessage.activeSelf )
				goLabelNoSuperBossMessage.SetActive( true );
		}
		else
		{
			if( goLabelNoSuperBossMessage.activeSelf )
				goLabelNoSuperBossMessage.SetActive( false );
		}	

		scriptEnterExitMgr.ClearMoveObjects();
		PanelAddMoveObjects();

		scriptEnterExitMgr.OnEnter( true, _bPanelEnterFromRight );
		
		P3GlobalDatas.UpdateSuperBossCount();
		
		// Clearing the flag lets later UpdateListContents calls run their own enter motion.
		_bIniting = false;
	}
	
	
	
	public void PanelMoveExit( bool bToRight, GameObject targetObject, string targetFunc )
	{
		scriptEnterExitMgr.ClearMoveObjects();
		PanelAddMoveObjects();
		scriptEnterExitMgr.OnExit( bToRight, targetObject, targetFunc );
	}
	
	private void PanelAddMoveObjects()
	{
		// Rows are taken in dictionary order. Rows are skipped until one is visible in the grid
		// panel, and then up to five rows in total are added whether visible or not. For rows A
		// (hidden), B (visible), C, D, E, F, G, the added rows are B through F.
		int count = 0;
		int iAddCountTotal = 5;
		
		Dictionary<long, GameObject> listTargetGrid = null;
		
		listTargetGrid = _dicGridSuperBossObjs;
		
		foreach( GameObject goXXX in listTargetGrid.Values )
		{
			if( 0 == count )
			{
				if( _panelGrid.IsVisible( goXXX.transform.position ) )
				{
					scriptEnterExitMgr.AddMoveObjects( goXXX, false );
					++count;
				}
			}
			else if( count < iAddCountTotal )
			{
				scriptEnterExitMgr.AddMoveObjects( goXXX, false );
				++count;
			}
		}

	}

	public void RecvEvent( OperationResponse response )
	{
		// parameter check.
		MemoryStream stream = new MemoryStream( (byte[])response.Parameters[ (byte)1 ] );
		// Parameter key 1 holds the serialized body and key 2 the protocol number. Reading either
		// one assumes both keys are present.
		int iProtocol = (int)response.Parameters[ (byte)2 ];
		
		switch( iProtocol )
		{
			case Protocol.RES_BOSS_LIST:
				ResBossList res = P3ProtoBufSerializer.Deserialize<ResBossList>(stream);
				{
					Debug.Log("RES_BOSS_LIST result =[" + res.result + "]");
					if( res.result == ResBossList.ResultCode.SUCCESS )
					{
						// The manager stores the new list first, and SuperBossListRecvComplete
						// then builds the grid from it.
						P3GameMgr.Instance.superBossMgr.NProc_SetSuperBossList( res );
						SuperBossListRecvComplete();
					}
					else
					{
						// Only UNKNOWN gets a detail text. Any other failure code shows the error
						// with an empty detail.
						string strMessage = string.Empty;
						
						switch(res.result)
						{
							case ResBossList.ResultCode.UNKNOWN:
							{
								strMessage = Util.NSL("알려지지 않은 문제가 발생했습니다.");
								break;
							}
						}
						P3GlobalEventMgr.Instance.ShowNetworkErrorMessage(Util.NSL("토끼단 리스트 받기 실패"), strMessage, false);
					}
				}
				break;
			default:
			{
				// Protocols other than RES_BOSS_LIST are only logged.
				Debug.Log("Error : Unknown Protocol[" + (int)response.Parameters[ (byte)2 ] + "]");
				break;
			}
		}
	}
}
