/*
 * Shows summon description text in one scrolling label, either through two tabs (element and cash
 * lists) or as a single event list, depending on P3GameMgr.Instance.bSummonTabNormal. Init chooses
 * the mode, shows or hides the tabs and the event label, and then calls the matching click
 * handler. Each handler joins its source list into a string field the first time that field is
 * still empty, and reuses that string on later calls. Each handler ends by resetting the scroll
 * view to the top. OnEnable and OnDisable keep P3GlobalDatas.scriptPanelSummonListMgr pointing at
 * this instance only while it is enabled.
 */
using UnityEngine;
using Assets.Handlers;
using ExitGames.Client.Photon;
using CodeStage.AntiCheat.ObscuredTypes;
using dralelor;


public class PanelSummonListMgr : MonoBehaviour
{
	private P3NetworkMgr 	_networkMgr;
	private SystemMsgMgr	_SMMgr;

	void Awake()
	{
		_networkMgr = P3NetworkMgr.Instance;
		_SMMgr = SystemMsgMgr.Instance.Init();
	}

	public void Init()
	{
		// The second OnEnter argument is false only when the previous main mode was already
		// SummonList. The super boss panel passes its enter-from-right flag in this same position.
		if( P3GlobalDatas.scriptMainSceneMgr.prevMainSceneMode == eMainMode.SummonList )
			scriptEnterExitMgr.OnEnter( true, false );
		else
			scriptEnterExitMgr.OnEnter( true, true );	

		if( eventSummonInfo == null )
			eventSummonInfo = P3GameMgr.Instance.eventDungeonMgr.eventSummonInfo;

		if( true == P3GameMgr.Instance.bSummonTabNormal )
		{
			if( !goElementListTab.activeSelf )
				goElementListTab.SetActive(true);
			if( !goCashListTab.activeSelf )
				goCashListTab.SetActive(true);
			if( lableEventSummon.gameObject.activeSelf )
				lableEventSummon.gameObject.SetActive(false);

			// TAB 버튼 선택값에 따른 초기 컨텐츠 출력 페이지 설정. 기본은 기간 한정(원소소환) 이므로 무조건 Element 를 먼저.
			if( goElementListTab.GetComponent<UIButton>().normalSprite ==  "BG_TabSelect01" )
			{
				// Reached when the element tab already shows the selected sprite. Only the click
				// handlers set that sprite, and Init never resets it, so on re-entry the tab
				// chosen last time is opened again.
				OnClicked_ElementSummonList();
				// Scroll text View 리셋.
				scriptScrollView.ResetPosition();
				scriptScrollView.verticalScrollBar.value = 0.0f; 
			}
			else
			{
				OnClicked_CashSummonList();
				// Scroll text View 리셋.
				scriptScrollView.ResetPosition();
				scriptScrollView.verticalScrollBar.value = 0.0f; 
			}
		}
		else
		{
			if( goElementListTab.activeSelf )
				goElementListTab.SetActive(false);
			if( goCashListTab.activeSelf )
				goCashListTab.SetActive(false);
			if( !lableEventSummon.gameObject.activeSelf )
				lableEventSummon.gameObject.SetActive(true);

			// In event mode both tabs are hidden, so the event list is the only content shown.
			OnClicekd_EventSummonList();	

			// Scroll text View 리셋.
			scriptScrollView.ResetPosition();
			scriptScrollView.verticalScrollBar.value = 0.0f; 
		}

	}


	public void PanelMoveExit( bool bToRight, GameObject targetObject, string targetFunc )
	{
		scriptEnterExitMgr.OnExit( bToRight, targetObject, targetFunc );
	}

	void OnEnable()
	{
		if( P3GlobalDatas.scriptPanelSummonListMgr != this )
		{
			P3GlobalDatas.scriptPanelSummonListMgr = this;
		}
	}

	void OnDisable()
	{
		if( P3GlobalDatas.scriptPanelSummonListMgr == this )
		{
			P3GlobalDatas.scriptPanelSummonListMgr = null;
		}
	}
	



	public UIEnterExitMgr				scriptEnterExitMgr;

	public GameObject					goElementListTab;
	public GameObject					goCashListTab;
	public UILabel						lableSummonList;
	public UILabel						lableEventSummon;

	public UIScrollView					scriptScrollView;

	/// <summary>
	/// Filled in Init from the event dungeon manager only while it is still null, so the first
	/// value seen is kept across later Init calls.
	/// </summary>
	dralelor.ResEventSummonInfo		eventSummonInfo;

	string								strCashSummonList = string.Empty;
	string								strElementSummonList = string.Empty;

	string								strEventNormalList = string.Empty;
	string								strEventStepUpList = string.Empty;
	string								strEventRouletteList = string.Empty;

	


	// 일반 소환 리스트
	public void OnClicked_CashSummonList()
	{
		goElementListTab.GetComponent<UIButton>().normalSprite = "BG_TabSelect00";
		goCashListTab.GetComponent<UIButton>().normalSprite = "BG_TabSelect01";

		// The string is built only while it is still empty. Entries are joined with no separator,
		// so "A", "B", "C" become "ABC", and any line breaks must already be in the entries. If
		// the list is empty, the string stays empty, and building is tried again on every call.
		if( string.Empty == strCashSummonList && null != P3GameMgr.Instance.listJewelSummon )
		{
			for( int i=0; i < P3GameMgr.Instance.listJewelSummon.Count ; i++ )
			{
				strCashSummonList += P3GameMgr.Instance.listJewelSummon[i];
			}
		}

		lableSummonList.text = strCashSummonList;

		// Scroll text View 리셋.
		scriptScrollView.ResetPosition();
		// Moves the view back to the top so the newly set text starts from its beginning.
		scriptScrollView.verticalScrollBar.value = 0.0f; 
	}


	// 원소 기간 한정 소환 리스트
	public void OnClicked_ElementSummonList()
	{
		goCashListTab.GetComponent<UIButton>().normalSprite = "BG_TabSelect00";
		goElementListTab.GetComponent<UIButton>().normalSprite = "BG_TabSelect01";

		if( string.Empty == strElementSummonList && null != P3GameMgr.Instance.listElementSummon )
		{
			for( int i=0; i < P3GameMgr.Instance.listElementSummon.Count ; i++ )
			{
				strElementSummonList += P3GameMgr.Instance.listElementSummon[i];
			}
		}

		lableSummonList.text = strElementSummonList;

		// Scroll text View 리셋.
		scriptScrollView.ResetPosition();
		scriptScrollView.verticalScrollBar.value = 0.0f; 
	}

	public void OnClicekd_EventSummonList()
	{
		// 일반 이벤트 소환.
		if( e_SummonType.NORMAL_SUMMON == P3GameMgr.Instance.iCurrentEventSummonType )
		{
			// All three event types read the same desc_list but cache it in separate fields. Each
			// type's text is therefore a snapshot of desc_list taken the first time that type is
			// shown. When the current type matches none of the three branches, the label and
			// scroll view are left unchanged.
			if( string.Empty == strEventNormalList && null != P3GameMgr.Instance.eventDungeonMgr.eventSummonInfo.desc_list )
			{
				for( int i=0; i < P3GameMgr.Instance.eventDungeonMgr.eventSummonInfo.desc_list.Count; i++ )
				{
					strEventNormalList += P3GameMgr.Instance.eventDungeonMgr.eventSummonInfo.desc_list[i];
				}
			}

			lableSummonList.text = strEventNormalList;

			// Scroll text View 리셋.
			scriptScrollView.ResetPosition();
			scriptScrollView.verticalScrollBar.value = 0.0f; 
		}
		// 고급 이벤트 소환.
		else if( e_SummonType.STEPUP_SUMMON == P3GameMgr.Instance.iCurrentEventSummonType )
		{
			if( string.Empty == strEventStepUpList && null != P3GameMgr.Instance.eventDungeonMgr.eventSummonInfo.desc_list )
			{
				for( int i=0; i < P3GameMgr.Instance.eventDungeonMgr.eventSummonInfo.desc_list.Count; i++ )
				{
					strEventStepUpList += P3GameMgr.Instance.eventDungeonMgr.eventSummonInfo.desc_list[i];
				}
			}

			lableSummonList.text = strEventStepUpList;

			// Scroll text View 리셋.
			scriptScrollView.ResetPosition();
			scriptScrollView.verticalScrollBar.value = 0.0f; 
		}
		else if( e_SummonType.ROLLET_SUMMON == P3GameMgr.Instance.iCurrentEventSummonType )
		{
			if( string.Empty == strEventRouletteList && null != P3GameMgr.Instance.eventDungeonMgr.eventSummonInfo.desc_list )
			{
				for( int i=0; i < P3GameMgr.Instance.eventDungeonMgr.eventSummonInfo.desc_list.Count; i++ )
				{
					strEventRouletteList += P3GameMgr.Instance.eventDungeonMgr.eventSummonInfo.desc_list[i];
				}
			}

			lableSummonList.text = strEventRouletteList;
			
			// Scroll text View 리셋.
			scriptScrollView.ResetPosition();
			scriptScrollView.verticalScrollBar.value = 0.0f; 
		}
	}
}
