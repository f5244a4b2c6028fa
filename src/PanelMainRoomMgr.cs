/*
 * Runs the main room's party carousel: a horizontally scrolling row of party panels with page
 * dots, the story and PvP buttons, and a BP badge. Awake registers the instance in P3GlobalDatas,
 * measures the scroll clip width and clears the center callback. Init then picks the own or friend
 * party list, builds and fills the panels, and only then hooks onCenter. From then on, each
 * recentre of the scroll view, whether from a drag, Prev/Next or CenterOn, goes through
 * OnPartyChange to ChangeCurrentParty. That method updates the party list, loads heroes, notifies
 * other panels by SendMessage and redraws the dots. Slot 0 holds the friend party and is shown
 * only in friend mode; slots 1 to the party count hold the own parties.
 */
using UnityEngine;

public class PanelMainRoomMgr : MonoBehaviour
{
	public GameObject goPartyListGrid;
	public UIScrollView scriptUIScrollPanel;
	public UICenterOnChild scriptUICenterOnChild;
	public GameObject goPrimaryHero;
	public GameObject goPartyIndexRoot;
	public GameObject goButtonRoot;
	public GameObject goDPInfoRoot;
	public UILabel labelDPInfo;
	public GameObject goBPInfoRoot;
	public UILabel labelBPInfo;

	public GameObject fxTeleportOut;
	public GameObject fxTeleportIn;

	// 스토리 Label
	public UISprite spriteStory;
	public UILabel labelStory;
	
	// 배틀대전 Label
	public UISprite spritePvP;
	public UILabel labelPvP;

	/// <summary>
	/// Party list whose data is displayed. Init sets it from friend mode, and ChangeCurrentParty
	/// falls back to the same choice if it is still null.
	/// </summary>
	P3PartyListMgr _currentPartyListMgr = null;
	/// <summary>
	/// Width of the scroll panel's clip region (the z component of finalClipRegion). Prev/Next use
	/// it as the length of one page step.
	/// </summary>
	float _fPartyInfoObjWidth = 0;

	/// <summary>
	/// Six slots: index 0 is the friend party and 1 to 5 are own parties. ChangePartyCount fills
	/// null entries with clones of slot 0.
	/// </summary>
	public UIMainPartyListObjMgr[] aScriptUIMainPartyListObjMgr = new UIMainPartyListObjMgr[6];
	/// <summary>
	/// Page dots, parallel to the party panels. Null entries are cloned from dot 1, and dot 0 is
	/// positioned but never activated.
	/// </summary>
	public GameObject[] aGoPartyIndex = new GameObject[6];

	void Awake()
	{
		// 스토리 Label
		spriteStory.spriteName = "btn_story";
		spriteStory.width = 202;
		spriteStory.height = 86;
		labelStory.enabled = false;

		spritePvP.spriteName = "btn_battle";
		spritePvP.width = 202;
		spritePvP.height = 86;
		labelPvP.enabled = false;

		// Registers this instance as the global main room panel so other code can reach it.
		if( P3GlobalDatas.scriptPanelMainRoomMgr != this )
		{
			P3GlobalDatas.scriptPanelMainRoomMgr = this;
		}

		_fPartyInfoObjWidth = scriptUIScrollPanel.gameObject.GetComponent<UIPanel>().finalClipRegion.z;;

		// The teleport effects are created only when none were assigned. They are spawned under
		// this object at double scale and start hidden.
		if( fxTeleportOut == null )
		{
			fxTeleportOut = Util.AddPrefabsObject("fx_new/teleport1", gameObject.transform);
			fxTeleportOut.transform.localScale = new Vector3(2f, 2f, 1f);
			fxTeleportOut.SetActive(false);
		}
		
		if( fxTeleportIn == null )
		{
			fxTeleportIn = Util.AddPrefabsObject("fx_new/teleport2", gameObject.transform);
			fxTeleportIn.transform.localScale = new Vector3(2f, 2f, 1f);
			fxTeleportIn.SetActive(false);
		}

		if( goDPInfoRoot != null )
		{
			goDPInfoRoot.SetActive(false);
		}

		if( goBPInfoRoot != null )
		{
			goBPInfoRoot.SetActive(false);
		}

		// Cleared so that centering that happens before Init cannot change the current party.
		scriptUICenterOnChild.onCenter = null;
	}

	void OnDestroy()
	{
		// Clears the global only if it still points here, so a newer registered instance is left
		// alone.
		if( P3GlobalDatas.scriptPanelMainRoomMgr == this )
		{
			P3GlobalDatas.scriptPanelMainRoomMgr = null;
		}		
	}

	void Start()
	{

	}

	public void OnClicked_Prev()
	{
		// _iCurrPartyIndex is -1 before the first party change and 0 for the friend slot; in both
		// cases Prev does nothing.
		if( _iCurrPartyIndex <= 0 )
		{
			return;
		}

		if( scriptUIScrollPanel != null )
		{
			scriptUIScrollPanel.DisableSpring();
			scriptUIScrollPanel.MoveRelative( new Vector3(_fPartyInfoObjWidth * 0.8f, 0, 0) );	// 80% 로만 밀어주고 튕겨서 위치를 키워준다. 
			// Calling the drag-finished delegate makes the scroll view act as if a drag was
			// released, so the centering logic snaps to the nearest panel and fires onCenter.
			scriptUIScrollPanel.onDragFinished();
		}
	}

	public void OnClicked_Next()
	{
		// Index 5 is the last of the six slots.
		if( _iCurrPartyIndex >= 5 )
		{
			return;
		}

		if( scriptUIScrollPanel != null )
		{
			scriptUIScrollPanel.DisableSpring();
			scriptUIScrollPanel.MoveRelative( new Vector3(-(_fPartyInfoObjWidth * 0.8f), 0, 0) );// 80% 로만 밀어주고 튕겨서 위치를 키워준다. 
			scriptUIScrollPanel.onDragFinished();
		}
	}

	void OnClicked_PartySlot1()
	{
		ProcessClickPartySlot(1);
	}

	void OnClicked_PartySlot2()
	{
		ProcessClickPartySlot(2);
	}
	
	void OnClicked_PartySlot3()
	{
		ProcessClickPartySlot(3);
	}
	
	void OnClicked_PartySlot4()
	{
		ProcessClickPartySlot(4);
	}

	void ProcessClickPartySlot(int iPartySlotIndex)
	{
		// Clears any selected character and records the slot number, then leaves the handling to
		// the main scene. DontRequireReceiver avoids an error if no handler exists.
		P3GlobalDatas.currSelectedCharacter = null;
		P3GlobalDatas.currSelectedPartyMemberSlotIndex = iPartySlotIndex;
		
		P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_HeroIconFromPartyList", SendMessageOptions.DontRequireReceiver);
	}

	public void Init()
	{
		if( P3GlobalDatas.isFriendMode )
		{
			_currentPartyListMgr = P3GlobalDatas.currSelectedFriend.partyListMgr;
		}
		else
		{
			_currentPartyListMgr = P3GameMgr.Instance.partyListMgr;
		}

		// ChangePartyCount must run before UpdatePartyInfoAll, because the fill loop covers only
		// panels up to _iCurrPartyCount.
		UpdateButtons();
		
		ChangePartyCount();
		UpdatePartyInfoAll();

		UpdateBPInfo();
		

		// 포커스 변경될때 강제 파티 변경.
		scriptUICenterOnChild.onCenter = new UICenterOnChild.OnCenterCallback(OnPartyChange);

		// The callback is hooked before this call, so centering on the saved party goes through
		// OnPartyChange and sets _iCurrPartyIndex.
		scriptUICenterOnChild.CenterOn( aScriptUIMainPartyListObjMgr[_currentPartyListMgr.iCurrentPartyIndex].transform );

		// 튜토리얼 체크. MainScene 시작시에만 체크한다.
		if( P3GlobalDatas.scriptMainSceneMgr != null && P3GlobalDatas.scriptMainSceneMgr.bStartComplete )
		{
			CheckTutorial();
		}
	}


	// Tutorial관련 체크해서 처리한다. 뭔가 튜토리얼창이 팝업되었으면 true를 리턴해준다. Battle모드로 넘어가서는 안된다는 의미임.
	public bool CheckTutorial()
	{
		// No check runs during the dungeon panel start, while a tutorial is running, or below the
		// CharacterEvolution level; in those cases the result is false. Otherwise the checks run
		// in order and the first one that shows a popup returns true.
		if( !P3GlobalDatas.bStartPanelDungeon &&
			!PanelTutorialMgr.isRunning &&
			P3GameMgr.Instance.account.userLevel >= eUserLevelType.CharacterEvolution )
		{
			// 신규강화 튜토리얼
			if( P3TutorialMgr.GetTutotialTypeFlag() >= eTutorialFlowType.endHeroExp &&
			    PanelTutorialMgr.CheckAndShowTutorialBool( eTutorialBoolType.HeroEnchant ) )
			{
				return true;
			}
			
			// 경험치 조합 튜토리얼
			if( P3TutorialMgr.GetTutotialTypeFlag() >= eTutorialFlowType.endHeroSummon &&
			    PanelTutorialMgr.CheckAndShowTutorialBool( eTutorialBoolType.HeroExpCompose ) )
			{
				return true;
			}
		
			// 신규강화 튜토리얼
			if( P3TutorialMgr.GetTutotialTypeFlag() >= eTutorialFlowType.endHeroEvo00 &&
			    PanelTutorialMgr.CheckAndShowTutorialBool( eTutorialBoolType.ItemEnchant ) )
			{
				return true;
			}			
			// 진화 튜토리얼
			if( P3TutorialMgr.GetTutotialTypeFlag() >= eTutorialFlowType.endPvpTutorial &&
			    PanelTutorialMgr.CheckAndShowTutorialBool( eTutorialBoolType.HeroEvolution ) )
			{
				return true;
			}
			
			if( P3TutorialMgr.GetTutotialTypeFlag() >= eTutorialFlowType.endHeroEnchantTutorial &&
			    PanelTutorialMgr.CheckAndShowTutorialBool( eTutorialBoolType.HeroAwaken ) )
			{
				return true;
			}

			// This branch returns the show result directly, so when it is entered, no later check
			// runs in this call even if nothing was shown.
			if( !P3TutorialMgr.GetTutorialBoolFlag( eTutorialBoolType.HeroSummonJewel ) &&
			    P3GameMgr.Instance.iJewel >= P3Constant.DEFAULT_JEWEL_COUNT_FOR_SUMMON )
			{
				return PanelTutorialMgr.CheckAndShowTutorialBool( eTutorialBoolType.HeroSummonJewel );
			}
			
			if( !P3TutorialMgr.GetTutorialBoolFlag(eTutorialBoolType.HeroSummonFree) )
			{
				if( P3GameMgr.Instance.IsFreeSummonByJewel() ||
				    P3GameMgr.Instance.IsFreeSummonByElement() )
				{
					// Needs at least two free slots. With 10 slots, 8 characters gives 10 <= 10
					// and passes, while 9 gives 11 and fails.
					if( P3GameMgr.Instance.dicCharacters.Count + 2 <= P3GameMgr.Instance.iCurrentCharacterSlotCount)
					{
						return PanelTutorialMgr.CheckAndShowTutorialBool( eTutorialBoolType.HeroSummonFree );
					}
				}
			}
			
			if( P3TutorialMgr.GetTutotialTypeFlag() >= eTutorialFlowType.endQuest &&
			    !P3TutorialMgr.GetTutorialBoolFlag( eTutorialBoolType.UserSkill ) &&
			    P3GameMgr.Instance.userSkillMgr.iLeftUserSkillPoint >= 2 )
			{
				return PanelTutorialMgr.CheckAndShowTutorialBool( eTutorialBoolType.UserSkill );				
			}
			
			// 새로운 장비를 입수했을 시에 비교/강화 장비하기 튜토리얼
			if( PanelTutorialMgr.Instance.CheckAndShowTutorial_NewItemEquip() )
			{
				return true;
			}

			// 제약조합 갯수가 넘었을때 처리 튜토리얼 체크.
			if( P3GlobalEventMgr.Instance.CheckAndShowFullSPNoti() )
			{
				return true;
			}
		}
		
		return false;
	}

	public void UpdateButtons()
	{
		// The buttons are hidden in friend mode. The activeSelf checks avoid redundant SetActive
		// calls.
		if( P3GlobalDatas.isFriendMode )
		{
			if( goButtonRoot.activeSelf )
			{
				goButtonRoot.SetActive(false);
			}
		}
		else
		{
			if( !goButtonRoot.activeSelf )
			{
				goButtonRoot.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Number of own parties currently laid out. It starts at 1, so if the list also reports 1,
	/// nothing is built and the scene's existing objects are used.
	/// </summary>
	int _iCurrPartyCount = 1;
	public void ChangePartyCount()
	{
		if( _iCurrPartyCount != _currentPartyListMgr.iPartyCount )
		{
			// 갯수가 변경되었으면 다시 Index개수 변경.
			int iNewPartyCount = _currentPartyListMgr.iPartyCount;

			if( _iCurrPartyCount > iNewPartyCount)
			{
				Debug.Log( "@@@ ChangePartyCount. decrease party count!" );

				// When shrinking, hides panels and dots from index iNewPartyCount+1 to the end.
				for( int i=iNewPartyCount+1; i<aScriptUIMainPartyListObjMgr.Length; i++ )
				{
					if( aScriptUIMainPartyListObjMgr[i] != null && aScriptUIMainPartyListObjMgr[i].gameObject.activeSelf )
					{
						aScriptUIMainPartyListObjMgr[i].gameObject.SetActive(false);
					}
				}

				for( int i=iNewPartyCount+1; i<aGoPartyIndex.Length; i++ )
				{
					if( aGoPartyIndex[i] != null && aGoPartyIndex[i].activeSelf )
					{
						aGoPartyIndex[i].SetActive(false);
					}
				}
			}

			// Spaces the iNewPartyCount+1 dots, including dot 0, 50 units apart around zero. A
			// count of 3 gives start -75, so the dots sit at -75, -25, 25 and 75. A count of 4
			// gives start -100, so they sit at -100 to 100 in steps of 50.
			int iDeltaPartyIndex = 50;
			int iStartPartyIndex = 0;
			if ((iNewPartyCount + 1) % 2 == 0)
			{
				iStartPartyIndex = -1 * (iNewPartyCount / 2 * iDeltaPartyIndex + iDeltaPartyIndex / 2);
			}
			else
			{
				iStartPartyIndex = -1 * (iNewPartyCount / 2 * iDeltaPartyIndex);
			}

			for (int i = 0; i <= iNewPartyCount; i++)
			{
				if (aGoPartyIndex[i] == null)
				{
					// A missing dot is cloned from dot 1 at its position and scale, then named
					// "Party" plus a three-digit index.
					aGoPartyIndex[i] = Util.AddPrefabsObject(aGoPartyIndex[1].gameObject, aGoPartyIndex[1].transform.parent, aGoPartyIndex[1].transform.localPosition, aGoPartyIndex[1].transform.localScale);
					aGoPartyIndex[i].name = string.Format("Party{0:D03}", i);
				}

				if( i > 0 && !aGoPartyIndex[i].activeSelf )
				{
					aGoPartyIndex[i].SetActive(true);
				}

				aGoPartyIndex[i].transform.localPosition = new Vector3(iStartPartyIndex, aGoPartyIndex[i].transform.localPosition.y, aGoPartyIndex[i].transform.localPosition.z);
				iStartPartyIndex += iDeltaPartyIndex;
			}

			for( int i=0; i<=iNewPartyCount; i++ )
			{
				if( aScriptUIMainPartyListObjMgr[i] == null )
				{
					// 기존 객체를 복사한다.
					GameObject goPartyListObj = Util.AddPrefabsObject( aScriptUIMainPartyListObjMgr[0].gameObject, aScriptUIMainPartyListObjMgr[0].transform.parent, aScriptUIMainPartyListObjMgr[0].transform.localPosition, aScriptUIMainPartyListObjMgr[0].transform.localScale );
					
					aScriptUIMainPartyListObjMgr[i] = goPartyListObj.GetComponent<UIMainPartyListObjMgr>();
					aScriptUIMainPartyListObjMgr[i].gameObject.name = string.Format("MainPartyListObj{0:D03}", i);

					// 적당한 파티(2번째)의 Primary Hero를 메인메뉴 가운에 위쪽에 붙여준다.
					if( i == 1 &&
					    aScriptUIMainPartyListObjMgr[1] != null &&
					    goPrimaryHero != null )
					{
						goPrimaryHero.GetComponent<UIWidget>().SetAnchor( aScriptUIMainPartyListObjMgr[1].aScriptUIMainRoomHeroMgrs[1].spriteElement.transform );
					}
				}

				if( i > 0 && !aScriptUIMainPartyListObjMgr[i].gameObject.activeSelf )
				{
					aScriptUIMainPartyListObjMgr[i].gameObject.SetActive(true);
				}
			}

			// Re-lays the grid after panels were activated so they sit in index order.
			goPartyListGrid.GetComponent<UIGrid>().Reposition();

			for( int i=1; i<=iNewPartyCount; i++ )
			{
				// Links each own-party dot to its panel, so dot 0 gets no link.
				aGoPartyIndex[i].GetComponentInChildren<IndexButtonEventSender>().Init(aScriptUIMainPartyListObjMgr[i].gameObject);
			}

			_iCurrPartyCount = iNewPartyCount;
		}
	}
	
	int _iCurrPartyIndex = -1;
	bool _bShowPartyName = true;
	bool _bShowPartyIndex = true;
	public void UpdateCurrentPartyIndex()
	{
		if( _bShowPartyIndex )
		{
			if( !goPartyIndexRoot.activeSelf )
			{
				goPartyIndexRoot.SetActive(true);
			}

			// Only dots 1 to the count are drawn. The current one gets sprite 01 and a 0.3 s scale
			// pop from 1.5 to 1, and the rest get sprite 00. When the friend slot is current, no
			// dot is highlighted.
			for( int i=1; i<=_iCurrPartyCount; i++ )
			{
				if( i == _iCurrPartyIndex )
				{
					aGoPartyIndex[i].GetComponentInChildren<UISprite>().spriteName = string.Format("UI_SliderThumb{0:D02}", 1);
					TweenScale ts = TweenScale.Begin(aGoPartyIndex[i], 0.3f, Vector3.one);
					ts.from = new Vector3(1.5f, 1.5f, 1f);
				}
				else
				{
					aGoPartyIndex[i].GetComponentInChildren<UISprite>().spriteName = string.Format("UI_SliderThumb{0:D02}", 0);
				}
			}
		}
		else
		{
			if( goPartyIndexRoot.activeSelf )
			{
				goPartyIndexRoot.SetActive(false);
			}
		}
	}

	public void UpdatePartyInfoAll()
	{
		// Slot 0 is activated and filled only in friend mode; otherwise it is hidden and skipped.
		for( int i=0; i<=_iCurrPartyCount; i++ )
		{
			if( i == 0 )		// 친구파티는 0번 인덱스에 HeroPartyListMgr로 보여줌.
			{
				if( P3GlobalDatas.isFriendMode )		// 친구모드는 보여주도록.
				{
					if( !aScriptUIMainPartyListObjMgr[i].gameObject.activeSelf )
					{
						aScriptUIMainPartyListObjMgr[i].gameObject.SetActive(true);
					}
				}
				else
				{
					if( aScriptUIMainPartyListObjMgr[i].gameObject.activeSelf )
					{
						aScriptUIMainPartyListObjMgr[i].gameObject.SetActive(false);
					}
					
					continue;
				}
			}
			
			UpdatePartyInfo( i );
		}

		// Repositions the grid because slot 0's visibility may have changed.
		goPartyListGrid.GetComponent<UIGrid>().Reposition();
	}

	public void UpdatePartyInfo( int iPartyIndex )
	{
		if( aScriptUIMainPartyListObjMgr[iPartyIndex] != null )
		{
			aScriptUIMainPartyListObjMgr[iPartyIndex].Init(iPartyIndex, _currentPartyListMgr.aPartyMgrs[iPartyIndex]);
			
			// Every panel is initialised, but heroes are loaded only for the party that the owning
			// list marks as current.
			if( (P3GlobalDatas.isFriendMode && P3GlobalDatas.currSelectedFriend.partyListMgr.iCurrentPartyIndex == iPartyIndex) ||
				(!P3GlobalDatas.isFriendMode && P3GameMgr.Instance.partyListMgr.iCurrentPartyIndex == iPartyIndex) )
			{
				aScriptUIMainPartyListObjMgr[iPartyIndex].CheckAndLoadHero();
			}
		}
	}

	public void ChangeCurrentParty( int iPartyIndex, bool bSendToServer = true )
	{
		// Repeating the same index does nothing, so duplicate center callbacks do not resend.
		if( _iCurrPartyIndex == iPartyIndex )
		{
			return;
		}

		// The early return also leaves _iCurrPartyIndex unchanged, so a later recentre on the same
		// party is still applied.
		if( P3GlobalDatas.scriptMainSceneMgr.currentMainSceneMode == eMainMode.PVP )
		{
			return;		// PVP Mode일 때 파티 변경 방지.
		}

		_iCurrPartyIndex = iPartyIndex;

		if( _currentPartyListMgr == null )
		{
			if( P3GlobalDatas.isFriendMode )
			{
				_currentPartyListMgr = P3GlobalDatas.currSelectedFriend.partyListMgr;
			}
			else
			{
				_currentPartyListMgr = P3GameMgr.Instance.partyListMgr;
			}
		}

		_currentPartyListMgr.SetCurrentParty(iPartyIndex);

		aScriptUIMainPartyListObjMgr[iPartyIndex].CheckAndLoadHero();

		// When bSendToServer is false, only the main scene notification is skipped; the battle
		// ready panel and the dots still update.
		if( P3GlobalDatas.scriptMainSceneMgr != null &&
			bSendToServer )
		{
			P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnChange_CurrentParty", SendMessageOptions.DontRequireReceiver);
		}

		if( P3GlobalDatas.scriptPanelBattleReadyMgr != null )
		{
			P3GlobalDatas.scriptPanelBattleReadyMgr.SendMessage( "UpdatePartyInfo", SendMessageOptions.DontRequireReceiver );
		}

		UpdateCurrentPartyIndex();
	}

	public void OnPartyChangeFinished()
	{
	}

	public void OnPartyChange( GameObject newCenterObject )
	{
		// The centered object must carry a UIMainPartyListObjMgr, whose iPartyIndex is taken as
		// the new party.
		UIMainPartyListObjMgr partyListObjMgr = newCenterObject.GetComponent<UIMainPartyListObjMgr>();
		ChangeCurrentParty( partyListObjMgr.iPartyIndex, true );
	}

	public void AllAniObjectToMgr()
	{
		foreach( UIMainPartyListObjMgr partyListObjMgr in aScriptUIMainPartyListObjMgr )
		{
			// Slots that were never cloned stay null and are skipped.
			if( partyListObjMgr == null )
			{
				continue;
			}

			partyListObjMgr.PartyMemberAniObjectToMgr();
		}
	}

	public void SetCurrentPartyAniObjectToMgr()
	{
		// _iCurrPartyIndex stays -1 until ChangeCurrentParty sets it, so nothing happens before
		// the first party change.
		if( _iCurrPartyIndex >= 0 && _iCurrPartyCount < aScriptUIMainPartyListObjMgr.Length )
		{
			if( aScriptUIMainPartyListObjMgr[_iCurrPartyIndex] != null )
			{
				aScriptUIMainPartyListObjMgr[_iCurrPartyIndex].PartyMemberAniObjectToMgr();
			}
		}
	}

	public void UpdateBPInfo()
	{
		// Below the Used user level, the BP badge is always hidden.
		if ((int)P3GameMgr.Instance.account.userLevel < (int)eUserLevelType.Used)
		{
			if( goBPInfoRoot.activeSelf )
			{
				goBPInfoRoot.SetActive(false);
			}
			
			return;				// BP이기 때문에 펫 level > 1 인 조건은 사용하지 않는다.
		}
		
		// The badge shows the BP count only when it is positive.
		if( P3GameMgr.Instance.iBP > 0 )
		{
			if( !goBPInfoRoot.activeSelf )
			{
				goBPInfoRoot.SetActive(true);
			}

			labelBPInfo.text = P3GameMgr.Instance.iBP.ToString();
		}
		else
		{
			if( goBPInfoRoot.activeSelf )
			{
				goBPInfoRoot.SetActive(false);
			}
		}
	}

	public void UpdateDPInfo()
	{
		// Only hides the DP badge; labelDPInfo is not written.
		if( goDPInfoRoot.activeSelf )
		{
			goDPInfoRoot.SetActive(false);
		}
	}
}
