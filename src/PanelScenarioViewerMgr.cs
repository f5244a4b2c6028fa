/*
 * Builds a scenario map panel with a horizontally scrolled row of area pages, a row of index dots,
 * an area name label and a vertical list of floor entries for the centered area. Init chooses the
 * slide direction and readies the enter animation, and after a short wait ReceivedFloorInfo
 * creates the unlocked area pages once and fills the floor list. When the grid centers a different
 * area page, by drag or by the prev/next buttons, the onCenter callback reaches OnClicked_Area,
 * which recomputes that area's floor range and refreshes both lists. Area pages, dots and floor
 * entries sit in fixed arrays indexed from 1, with slot 0 left empty.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using dralelor;
using static BattleSceneDefine;

public class PanelScenarioViewerMgr : MonoBehaviour {
	public UILabel labelTitle;
	public GameObject goButtonBack;
	public GameObject goButtonClose;
	public UIEnterExitMgr scriptEnterExitMgr;

	public GameObject goAreaRoot;
	public UIScrollView scriptScrollViewArea;
	public UIGrid scriptGridArea;
	public GameObject goAreaObj001;

	public GameObject goAreaIndexRoot;
	public GameObject goAreaIndex01;

	public GameObject goAreaNameRoot;
	public UILabel labelAreaName;
	
	public GameObject goFloorRoot;
	public UIScrollView scriptScrollViewFloor;
	public UIGrid scriptGridFloor;
	public GameObject goFloorObj001;

	/// <summary>
	/// Cleared at the start of Init and set once the first fill is done; PanelMoveEnter adds floor
	/// entries to the animation only while it is set.
	/// </summary>
	bool _bInited;
	/// <summary>
	/// Area pages and dots are built only once, and OnClicked_Area ignores center events until this
	/// is true.
	/// </summary>
	bool _bCreatedArea;
	/// <summary>
	/// False when the previous main mode was Tower, so the panel then enters from the left.
	/// </summary>
	bool _bFromRight = true;

	int _iCurrentAreaIndex = 1;
	int _iCurrentFloorIndex = 1;

	/// <summary>
	/// Sentinels reset by UpdateMinMaxFloorIndexInArea; if no dungeon row matches the area they
	/// stay at MaxValue and MinValue.
	/// </summary>
	int _iMinFloorIndexInArea = int.MaxValue;
	int _iMaxFloorIndexInArea = int.MinValue;
	
	/// <summary>
	/// These sizes cap area indexes at 31 and floor slots at 127; a higher index throws
	/// IndexOutOfRangeException.
	/// </summary>
	UISprite[] _aSpriteAreaIndex = new UISprite[ 32 ];
	GameObject[] _aGoAreaObj = new GameObject[ 32 ];
	GameObject[] _aGoFloorObj = new GameObject[ 128 ];

	#region Mono
	void Awake() {
		// Whichever area page the grid's UICenterOnChild settles on is passed to OnChangeArea.
		scriptGridArea.gameObject.GetComponent<UICenterOnChild>().onCenter = this.OnChangeArea;
	}
	// Use this for initialization
	void Start () {
	
	}
	void OnEnable() {

	}
	void OnDisable() {

	}
	#endregion

	#region Button Call Method
	void OnClicked_PrevArea() {
		if ( scriptScrollViewArea != null ) {
			// Stopping the spring first makes MoveRelative start from the current position, and
			// calling onDragFinished afterwards lets the grid's centering snap onto the nearest
			// page.
			scriptScrollViewArea.DisableSpring();
			// Both buttons move the area scroll view along X by 0.8 of the area grid's cell
			// width; with a cell width of 500 that is a 400-unit step.
			scriptScrollViewArea.MoveRelative( new Vector3( scriptGridArea.cellWidth * 0.8f, 0f, 0f ) );
			scriptScrollViewArea.onDragFinished();
		}
	}


	void OnClicked_NextArea() {
		if ( scriptScrollViewArea != null ) {
			scriptScrollViewArea.DisableSpring();
			// The negative X step moves toward the next area, mirroring OnClicked_PrevArea.
			scriptScrollViewArea.MoveRelative( new Vector3( scriptGridArea.cellWidth * -0.8f, 0f, 0f ) );
			scriptScrollViewArea.onDragFinished();
		}
	}

	void OnChangeArea( GameObject newCenterObject ) {
		// Every centered child is expected to carry a UIMapAreaMgr that gives its area index.
		UIMapAreaMgr scriptArea = newCenterObject.GetComponent<UIMapAreaMgr>();
		OnClicked_Area( scriptArea.iAreaIndex );
	}

	void OnClicked_Area( int iAreaIndex) {
		if ( !_bCreatedArea ) {
			return;
		}

		// Re-centering the same area does not rebuild the floor list.
		if ( _iCurrentAreaIndex == iAreaIndex ) {
			return;
		}
		_iCurrentAreaIndex = iAreaIndex;

		this.UpdateMinMaxFloorIndexInArea( _iCurrentAreaIndex );
		// Switching area selects the first table floor of that area; with no matching rows this
		// becomes int.MaxValue.
		_iCurrentFloorIndex = _iMinFloorIndexInArea;
		
		this.UpdateAreaInfos();
		this.UpdateFloorInfos( true );
	}
	void OnClicked_Back() {
	}

	private void OnClicked_Floor( int iFloorIndex ) {
		Debug.Log( "OnClicked_Floor : " + iFloorIndex );
		// Only records the choice; nothing else is refreshed.
		_iCurrentFloorIndex = iFloorIndex;
	}
	#endregion

	#region Base Method
	public void Init() {
        _bInited = false;

		// 상단 플레이어 정보 버튼 업데이트
		Util.UpdateMainSceneSubPanelButton( goButtonClose, goButtonBack ); 
		
		_bFromRight = ( P3GlobalDatas.scriptMainSceneMgr.prevMainSceneMode == eMainMode.Tower ) ? false : true;
		scriptEnterExitMgr.OnEnterReady( true, _bFromRight );

		StartCoroutine(this.InitCompete_Client());
	}

	IEnumerator InitCompete_Client() {
		// A single short wait separates the enter preparation from filling the lists.
		yield return new WaitForSeconds( 0.01f );

		this.ReceivedFloorInfo();
	}
	void ReceivedFloorInfo() {
		this.UpdateAreaInfos();
		this.UpdateFloorInfos( false );
		// _bInited is set after the coroutine starts, but PanelMoveEnter waits 0.01 s before
		// reading it, so the first entry already sees it as true.
		StartCoroutine( this.PanelMoveEnter( true, _bFromRight ) );
        _bInited = true;
	}

	#region _Base Update
	void UpdateAreaIndex() {
		// Slot 0 is never used; empty slots are skipped, and the current area's dot gets the
		// selected sprite and pops from 1.5 down to 1.
		for ( int iAreaIndex=1 ; iAreaIndex < _aSpriteAreaIndex.Length; ++iAreaIndex ) {
			if ( _aSpriteAreaIndex[ iAreaIndex ] != null ) {
				if ( iAreaIndex == _iCurrentAreaIndex ) {
					_aSpriteAreaIndex[ iAreaIndex ].spriteName = "UI_SliderThumb01";
					TweenScale tweenScale = TweenScale.Begin( _aSpriteAreaIndex[ iAreaIndex ].gameObject, 0.3f, Vector3.one );
					tweenScale.from = new Vector3( 1.5f, 1.5f, 1f );
					
				}
				else {
					_aSpriteAreaIndex[ iAreaIndex ].spriteName = "UI_SliderThumb00";
				}
			}
		}
        
    }
	void UpdateAreaName() {
        labelAreaName.text = P3String.GetChapterNameString(_iCurrentAreaIndex);
		TweenScale tweenScale = TweenScale.Begin( goAreaNameRoot, 0.2f, Vector3.one );
		tweenScale.from = Vector3.zero;
		tweenScale.method = UITweener.Method.BounceOut;
		
	}

	void UpdateMinMaxFloorIndexInArea( int iAreaIndex ) {
		// Dungeon rows are read by 1-based table index, so min and max are table indexes: if rows
		// 11 to 20 have area_type 2, area 2 gives 11 and 20.
		_iMinFloorIndexInArea = int.MaxValue;
		_iMaxFloorIndexInArea = int.MinValue;
		// 가려는 Area에 대한 최초 1층, 마지막 층 구해놓기
		P3TIDungeon tblDungeon = null;
		int iTableCount = P3TableMgr.Instance.GetCount( eTableType.Dungeon );
		for ( int i=1 ; i <= iTableCount; ++i ) {
			tblDungeon = (P3TIDungeon)P3TableMgr.Instance.GetData( eTableType.Dungeon, i );
			if ( iAreaIndex == tblDungeon.area_type ) {
				if ( _iMinFloorIndexInArea > i ) {
					_iMinFloorIndexInArea = i;
				}
				if ( _iMaxFloorIndexInArea < i ) {
					_iMaxFloorIndexInArea = i;
				}
			}
		}
	}
	#endregion
	#region _Area
	void UpdateAreaInfos() {
		if ( !_bCreatedArea ) {
			// On the first pass slot 1 reuses the scene's own area page and dot, and every later
			// area is cloned from them.
			int iLastArea = 1;
			// 최초 Area01 개체 셋팅
			goAreaObj001.GetComponent<UIMapAreaMgr>().Init( eTowerType.Normal, iLastArea, 0 );
			_aGoAreaObj[ iLastArea ] = goAreaObj001;
			_aSpriteAreaIndex[ iLastArea ] = goAreaIndex01.GetComponentInChildren<UISprite>();
			
			// 클리어한 다음 층까지 해금된 지역을 그린다
			int iTableIndex_NextFloor = P3GameMgr.Instance.GetNextFloor( 1 );
			P3TIDungeon tblDungeon = null;

			int iTableCount = P3TableMgr.Instance.GetCount( eTableType.Dungeon );
			for ( int i=1 ; i <= iTableCount; ++i ) {
				if ( i > iTableIndex_NextFloor ) {
					break;
				}
				
				tblDungeon = (P3TIDungeon)P3TableMgr.Instance.GetData( eTableType.Dungeon, i );
				// A new page appears whenever area_type rises above the last one, so the table
				// must list areas in ascending order; with rows 1–10 in area 1, 11–20 in area 2
				// and next floor 13, Area002 is created at row 11 and the loop stops after row 13.
				if ( iLastArea < tblDungeon.area_type ) {	// 다음 지역으로 넘어가는 시점
					iLastArea = tblDungeon.area_type;
					GameObject goNewObj = Util.AddPrefabsObject( goAreaObj001, goAreaObj001.transform.parent );
					goNewObj.name = string.Format( "Area{0:D03}", iLastArea );
					goNewObj.GetComponent<UIMapAreaMgr>().Init( eTowerType.Normal, iLastArea, 0 );
					_aGoAreaObj[ iLastArea ] = goNewObj;
					
					GameObject goNewIndex = Util.AddPrefabsObject( goAreaIndex01, goAreaIndex01.transform.parent );
					goNewIndex.name = string.Format( "AreaIndex{0:D03}", iLastArea );
					// Dots are spaced 40 units apart, so area 3 sits at x = 80.
					goNewIndex.transform.localPosition = new Vector3( 40 * ( iLastArea - 1 ), goNewIndex.transform.localPosition.y, goNewIndex.transform.localPosition.z );
					_aSpriteAreaIndex[ iLastArea ] = goNewIndex.GetComponentInChildren<UISprite>();
				}
				
				// This runs for every row, binding the current dot to its area page again each
				// time.
				_aSpriteAreaIndex[ iLastArea ].gameObject.GetComponent<IndexButtonEventSender>().Init( _aGoAreaObj[ iLastArea ] );
			}
			scriptGridArea.Reposition();
			scriptGridArea.gameObject.GetComponent<UICenterOnChild>().CenterOn( _aGoAreaObj[ 1 ].transform );
			
			// Shifts the dot row by half its span to center it: three areas put dots at 0, 40 and
			// 80 and the root at -40.
			goAreaIndexRoot.transform.localPosition = new Vector3( 20 * -( iLastArea - 1 ), goAreaIndexRoot.transform.localPosition.y, goAreaIndexRoot.transform.localPosition.z );
			_bCreatedArea = true;
		}
		else {
			// After creation, only the current page pulses from 0.95 back to full scale.
			_aGoAreaObj[ _iCurrentAreaIndex ].transform.localScale = new Vector3( 0.95f, 0.95f, 1f );
			TweenScale.Begin( _aGoAreaObj[ _iCurrentAreaIndex ], 0.3f, Vector3.one );
		}
		
		
		this.UpdateAreaIndex();
		this.UpdateAreaName();
	}
	#endregion
	#region _Floor
	GameObject AddFloorObject( int iFloorArrayIndex, int iFloorIndex ) {
		// Slots are created on first use and reused afterwards; slot 1 is the scene's template
		// entry itself, and the others are clones of it.
		if ( _aGoFloorObj[ iFloorArrayIndex ] == null ) {
			if ( iFloorArrayIndex == 1 ) {
				_aGoFloorObj[ iFloorArrayIndex ] = goFloorObj001;
			}
			else {
				_aGoFloorObj[ iFloorArrayIndex ] = Util.AddPrefabsObject( goFloorObj001, goFloorObj001.transform.parent );
			}
		}
		
		GameObject goNewObject = _aGoFloorObj[ iFloorArrayIndex ];
		// The name records the slot and the table index it currently shows.
		goNewObject.name = string.Format( "FloorObj{0:D03}_{1:D03}", iFloorArrayIndex, iFloorIndex );
		goNewObject.SetActive(true);
		goNewObject.GetComponent<UIMapScenarioMgr>().Init( iFloorIndex );
		return goNewObject;
	}
	void UpdateFloorInfos( bool bEnter ) {
		int iFloorObjectIndex = 0;
		
		// Area 1 gets an extra leading entry with floor index 0 before its table floors.
		if ( _iCurrentAreaIndex == 1 ) {
			iFloorObjectIndex++;
			this.AddFloorObject( iFloorObjectIndex, 0 );
		}
		
		
		int iTableIndex_NextFloor = P3GameMgr.Instance.GetNextFloor( 1 );
		P3TIDungeon tblDungeon = null;
		int iTableCount = P3TableMgr.Instance.GetCount( eTableType.Dungeon );
		for ( int i=1 ; i <= iTableCount; ++i ) {
			if ( i > iTableIndex_NextFloor ) {
				break;
			}
			
			tblDungeon = (P3TIDungeon)P3TableMgr.Instance.GetData( eTableType.Dungeon, i );
			// Only rows with tower_type 1 that belong to the current area become entries.
			if ( tblDungeon.tower_type != 1 ) {
				continue;
			}
			if ( tblDungeon.area_type != _iCurrentAreaIndex ) {
				continue;
			}
			
			iFloorObjectIndex++;
			this.AddFloorObject( iFloorObjectIndex, i );
		}
		
		// The pre-increment skips the last filled slot; leftover slots are deactivated rather than
		// destroyed so later areas can reuse them, and filling 4 slots hides slot 5 onward.
		for ( ++iFloorObjectIndex; iFloorObjectIndex < _aGoFloorObj.Length; ++iFloorObjectIndex ) {
			if ( _aGoFloorObj[ iFloorObjectIndex ] != null ) {
				_aGoFloorObj[ iFloorObjectIndex ].name = string.Format( "FloorObj{0:D03}_empty", iFloorObjectIndex );
				_aGoFloorObj[ iFloorObjectIndex ].SetActive(false);
			}
		}
		
		// After the entries change, the grid is laid out again and the list returns to its top.
		scriptGridFloor.Reposition();
		scriptScrollViewFloor.ResetPosition();
		
		if ( scriptScrollViewFloor.verticalScrollBar != null ) {
			scriptScrollViewFloor.verticalScrollBar.value = 0f;
		}

		// Only area changes pass true, replaying a non-first entry from the right.
		if ( bEnter ) {
			StartCoroutine( this.PanelMoveEnter( false, true ) );
		}
	}
	#endregion
	IEnumerator PanelMoveEnter( bool bFirst, bool bFromRight ) {
		yield return new WaitForSeconds( 0.01f );
		scriptEnterExitMgr.ClearMoveObjects();
		if ( _bInited ) {
		    PanelAddMoveObjects();
		}		
		scriptEnterExitMgr.OnEnter( bFirst, bFromRight, this.gameObject, "PanelMoveEnterComplete" );
	}
	public void PanelMoveExit( bool bToRight, GameObject targetObject, string targetFunc ) {
		scriptEnterExitMgr.ClearMoveObjects();
		PanelAddMoveObjects();
		scriptEnterExitMgr.OnExit( bToRight, targetObject, targetFunc );
	}
	void PanelAddMoveObjects() {
		// 화면에 보이는 만큼만 에니메이션과 상호작용 시킨다
		int iVisibleObjectCnt = 0;
		// At most 5 floor entries take part in the animation.
		int iMaxVisibleObjectCnt = 5;	// scriptGridFloor.cellHeight 값
		foreach ( GameObject goWork in _aGoFloorObj ) {
			if ( goWork == null || !goWork.activeSelf ) {
				continue;
			}
			
			// The first active entry visible in the floor panel starts the run; the next active
			// entries in array order are then added without a visibility check until the count
			// reaches 5.
			if ( iVisibleObjectCnt == 0 ) {
				if ( scriptScrollViewFloor.gameObject.GetComponent<UIPanel>().IsVisible( goWork.transform.position ) ) {
					scriptEnterExitMgr.AddMoveObjects( goWork, false );
					iVisibleObjectCnt++;
				}
			}
			else {
				if ( iVisibleObjectCnt < iMaxVisibleObjectCnt ) {
					scriptEnterExitMgr.AddMoveObjects( goWork, false );
					iVisibleObjectCnt++;
				}
			}
		}
	}
	#endregion
}
