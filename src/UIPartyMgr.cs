/*
 * Runs the scrolling party selector. A card for each party sits in a grid inside a scroll view,
 * and party n is expected at x = -width*n. Init lays out index markers and cards, fills every card
 * and then nudges the view onto the current party. OnPartyChange, given the newly centred card,
 * makes that party current: it updates the list manager, notifies the room and main scene
 * managers, and refreshes markers, slot particles and the Prev/Next buttons. Prev, Next and the
 * PVP and normal switches all move the view by hand and raise onDragFinished.
 */
using UnityEngine;

public class UIPartyMgr : MonoBehaviour
{
	public GameObject[] aGoPartyIndex = new GameObject[6];
	public UIPartyInfoMgr[] aScriptPartyInfoMgr = new UIPartyInfoMgr[6];

	public GameObject goGrid;
		
	public UIButton	buttonNextParty;
	public UIButton	buttonPrevParty;

	public UIScrollView scriptUIDraggablePanel;
	public UICenterOnChild2 scriptUICenterOnChild;
	
	public GameObject goPartyName;
	public UILabel labelPartyName;
	
	public GameObject goPartyIndexRoot;
	
	public GameObject goBG1;
	public ParticleSystem[] aPartySlotSelectParticles = new ParticleSystem[5];

	public UIHeroIconMgr scriptHeroIconMgr;
	
	//============================================================================================
	private P3PartyListMgr _partyListMgr;
	/// <summary>
	/// Set by Init; a friend list ignores slot clicks and leaves slot particles untouched.
	/// </summary>
	private bool _isFriendPartyList;
	
	/// <summary>
	/// Clip width of the scroll panel, used as the scroll distance per party.
	/// </summary>
	private float _fPartyInfoObjWidth;
	
	//============================================================================================
	private	void Awake()
	{
		// 이 클래스는 배틀씬만의 것은 아니기에 GlobalDatas에 이렇게 넣어주면 안되는데...
		if( P3GlobalDatas.scriptUIPartyMgr != this)
		{
			// Registered here so UIPartyInfoMgr.Refresh can reach this instance.
			P3GlobalDatas.scriptUIPartyMgr = this;
		}
		
		scriptUICenterOnChild.onFinished = this.OnPartyChangeFinished;

		_fPartyInfoObjWidth = this.scriptUIDraggablePanel.gameObject.GetComponent<UIPanel>().baseClipRegion.z;
	}
	
	private	void OnDestroy()
	{
		// 이 클래스는 배틀씬만의 것은 아니기에 GlobalDatas에 이렇게 넣어주면 안되는데...
		if( P3GlobalDatas.scriptUIPartyMgr == this)
		{
			// Cleared only while it still points here, so a newer instance's registration is kept.
			P3GlobalDatas.scriptUIPartyMgr = null;
		}
	}

	//================================================================================
	private	void Start()
	{
		// Start uses the player's own party list; a friend list needs a direct Init call with
		// isFriendPartyList true.
		Init( P3GameMgr.Instance.partyListMgr );
	}
	
	//================================================================================
	private	void OnClicked_Prev()
	{
		if( this.scriptUIDraggablePanel != null)
		{
			this.scriptUIDraggablePanel.DisableSpring();
			// Moving right by two thirds of a width heads toward the previous party; raising
			// onDragFinished lets its listeners react as after a real drag.
			this.scriptUIDraggablePanel.MoveRelative( new Vector3( _fPartyInfoObjWidth*0.66f, 0, 0));
			this.scriptUIDraggablePanel.onDragFinished(); // 수동으로 드래그 끝남 이벤트를 발생시킨다.
		}
	}

	private	void OnClicked_Next()
	{
		if( this.scriptUIDraggablePanel != null)
		{
			this.scriptUIDraggablePanel.DisableSpring();
			this.scriptUIDraggablePanel.MoveRelative( new Vector3( _fPartyInfoObjWidth*-0.66f, 0, 0));
			this.scriptUIDraggablePanel.onDragFinished(); // 수동으로 드래그 끝남 이벤트를 발생시킨다.
		}
	}
	
	private void OnClicked_PartySlot1()
	{
		ProcessClickPartySlot(1);
	}
	
	private void OnClicked_PartySlot2()
	{
		ProcessClickPartySlot(2);
	}
	
	private void OnClicked_PartySlot3()
	{
		ProcessClickPartySlot(3);
	}
	
	private void OnClicked_PartySlot4()
	{
		ProcessClickPartySlot(4);
	}
	
	private void ProcessClickPartySlot(int iPartySlotIndex)
	{
		Debug.Log("ProcessClickPartySlot " + iPartySlotIndex );
		
		// Clicks do nothing until a current party is set (the index starts at -1), and nothing on
		// friend lists.
		if( _iCurrPartyIndex >= 0 )
		{
			if( _isFriendPartyList )
			{
			}
			else
			{
				// Clears the selected character and records the slot in globals before messaging
				// the main scene; DontRequireReceiver avoids an error when no handler exists.
				P3GlobalDatas.currSelectedCharacter = null;
				P3GlobalDatas.currSelectedPartyMemberSlotIndex = iPartySlotIndex;
                P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_HeroIconFromPartyList", SendMessageOptions.DontRequireReceiver);
            }
		}
	}
	

	//================================================================================
	
	public void Init(P3PartyListMgr partyListMgr, bool isFriendPartyList = false)
	{
		_partyListMgr = partyListMgr;
		_isFriendPartyList = isFriendPartyList;
		_iCurrPartyIndex = partyListMgr.iCurrentPartyIndex;
		
		ChangePartyCount();
		UpdatePartyInfoAll();
		
		ChangeCurrentParty(this._iCurrPartyIndex, true);
	    
		// 시작시의 설정이 이상해져있다면 정상 범위 안에 들어오도록 이동 명령을 내림
		float fTo = _fPartyInfoObjWidth * _iCurrPartyIndex * (-1.0f);
		// Example: width 600 and party 2 give fTo = -1200; a panel at -900 is 300 off, more than
		// 20, so it moves by -300.
		if( Mathf.Abs(this.scriptUIDraggablePanel.transform.localPosition.x - fTo) > 20)
		{
    		this.scriptUIDraggablePanel.DisableSpring();
    		if( this.scriptUIDraggablePanel.transform.localPosition.x > fTo)
    		{
    			float offset = this.scriptUIDraggablePanel.transform.localPosition.x - fTo;
    			this.scriptUIDraggablePanel.MoveRelative( new Vector3( offset*-1.0f, 0, 0) );
    		}
    		else
    		{
    			float offset = fTo - this.scriptUIDraggablePanel.transform.localPosition.x;
    			this.scriptUIDraggablePanel.MoveRelative( new Vector3( offset, 0, 0) );
    		}

    		this.scriptUIDraggablePanel.onDragFinished.Invoke(); // 수동으로 드래그 끝남 이벤트를 발생시킨다.
		}

		// 각종 설정 초기화
		LockAllPartyInput(false);
		HideHeroIcon();
		UpdatePartySlotSelectEffects();
	} 
	
	/// <summary>
	/// Starts at 1, so the layout only rebuilds when the list's count differs.
	/// </summary>
	private int _iCurrPartyCount = 1;
	public	void ChangePartyCount()
	{
		if( _iCurrPartyCount != _partyListMgr.iPartyCount)
		{
			int iNewPartyCount = _partyListMgr.iPartyCount;
			if( _iCurrPartyCount > iNewPartyCount)
			{
				Debug.Log("@@@ ChangePartyCount. decrease party count!");
			}

			int iSpace = 60;
			
			int iPosX = 0;
			// Same centring as the index row but with spacing 60 plus 20 extra after entry 0:
			// count 2 starts at -60, giving -60, 20, 80.
			if( (iNewPartyCount+1)%2 == 0)
			{
				iPosX = -1 * ( iNewPartyCount/2*iSpace + iSpace/2);
			}
			else
			{
				iPosX = -1 * ( iNewPartyCount/2*iSpace );
			}
			
			for( int i=0; i<=iNewPartyCount; i++)
			{
				if( aGoPartyIndex[i] == null)
				{
					// 인덱스가 생성이 안된 경우는 생성
					aGoPartyIndex[i] = Util.AddPrefabsObject( aGoPartyIndex[1].gameObject, aGoPartyIndex[1].transform.parent, aGoPartyIndex[1].transform.localPosition, aGoPartyIndex[1].transform.localScale );
					aGoPartyIndex[i].name = string.Format("Party{0:D03}", i);
				}	

				aGoPartyIndex[i].transform.localPosition = new Vector3( iPosX, aGoPartyIndex[i].transform.localPosition.y, aGoPartyIndex[i].transform.localPosition.z);
				iPosX += iSpace;

				// 매인 파티가 여러개 생길때 간격이 벌어지는 것 대응
				if( i == 0)
				{
					iPosX += iSpace/3;
				}
			}
			
			
			// Missing cards are cloned from card 0; UIGrid.Reposition then lays out every grid
			// child, new ones included.
			for( int i=0; i<=iNewPartyCount; i++)
			{
				if( aScriptPartyInfoMgr[i] == null)
				{		
					// 인덱스가 생성이 안된 경우는 생성
					GameObject go = Util.AddPrefabsObject( aScriptPartyInfoMgr[0].gameObject, aScriptPartyInfoMgr[0].transform.parent, aScriptPartyInfoMgr[0].transform.localPosition, aScriptPartyInfoMgr[0].transform.localScale );
					aScriptPartyInfoMgr[i] = go.GetComponent<UIPartyInfoMgr>();
					aScriptPartyInfoMgr[i].gameObject.name = string.Format("PartyInfo{0:D03}", i);
				}
			}
			
			goGrid.GetComponent<UIGrid>().Reposition();
			_iCurrPartyCount = iNewPartyCount;	
		}
	}
	
	public void UpdatePartyIndex()
	{
		// The current party's marker takes suffix 01 and the others 00, so with party 2 current,
		// entry 2 shows UI_PartyIndex02_01.
		if(_bShowPartyIndex)
  			{
			if( !goPartyIndexRoot.activeSelf)
			{
				goPartyIndexRoot.SetActive(true);
			}
			
  			for( int i=0; i<=_iCurrPartyCount; i++)
			{
				if( i == _iCurrPartyIndex)
				{
   					aGoPartyIndex[i].GetComponentInChildren<UISprite>().spriteName = string.Format("UI_PartyIndex{0:D02}_{1:D02}", i, 1);
					}
					else
					{
			       	aGoPartyIndex[i].GetComponentInChildren<UISprite>().spriteName = string.Format("UI_PartyIndex{0:D02}_{1:D02}", i, 0);
			    }
			}
		}
		else
		{
			if( goPartyIndexRoot.activeSelf)
			{
				goPartyIndexRoot.SetActive(false);
			}
		}
	}
	
	public void UpdatePartyName()
	{
	   if(goPartyName.activeSelf)
	   {
          goPartyName.SetActive(false);
		}
	}
	
	public void UpdatePartySlotSelectEffects()
	{
		
		// On the player's own list, particles follow the current party's empty slots; with no
		// current party they are hidden.
		if( _iCurrPartyIndex >= 0 )
		{
			if( _isFriendPartyList )
			{
			}
			else
			{
                for( int i=1; i<=4; i++)
                {
                    //마스터유져는 아니무나, 캐릭터가 비어있는 슬롯이라면 파티 어레인지 파티클을 플레이
                    if( P3GameMgr.Instance.partyListMgr.currentPartyMgr != null && P3GameMgr.Instance.partyListMgr.currentPartyMgr.aMemberSNs[i] == 0)
                    {
                        // A member serial of 0 marks an empty slot.
                        aPartySlotSelectParticles[i].gameObject.SetActive( true );
                        // Stop, then a one-second Simulate with restart, then Play, so the effect
                        // opens already one second in rather than on its first frame.
                        aPartySlotSelectParticles[i].Stop();
	                    aPartySlotSelectParticles[i].Simulate(1.0f, true, true);
	                    aPartySlotSelectParticles[i].Play();
                    }
                    else
                    {
                        aPartySlotSelectParticles[i].gameObject.SetActive(false);
                    }
                }
			}
		}
		else
		{
			for( int i=1; i<=4; i++)
			{
				aPartySlotSelectParticles[i].gameObject.SetActive(false);
			}
		}
	}
	
	
	public void UpdatePartyInfoAll()
	{
		// 파티별 갱신
		for( int i=0; i<=_iCurrPartyCount; i++)
		{
			UpdatePartyInfo(i);
		}
	}
	
	public void UpdatePartyInfo(int iPartyIndex)
	{
		if( aScriptPartyInfoMgr[iPartyIndex] != null )
		{
			// A null party manager at this index puts the card in summary mode.
			aScriptPartyInfoMgr[iPartyIndex].Init(_isFriendPartyList, iPartyIndex, _partyListMgr.aPartyMgrs[iPartyIndex]);
		}
	}
	
	
	public void SetPVPParty()
	{
		// PVP uses party 0: from party n the view moves right by width*n to x = 0, and n is saved
		// for SetNormalParty; on party 0 nothing is saved.
		if( _iCurrPartyIndex == 0)
		{
			return;
		}
		
		P3GlobalDatas.iBackupNormalPartyIndex = _iCurrPartyIndex;
		

		this.scriptUIDraggablePanel.DisableSpring();
		this.scriptUIDraggablePanel.MoveRelative( new Vector3( _fPartyInfoObjWidth * _iCurrPartyIndex, 0, 0) );
		this.scriptUIDraggablePanel.onDragFinished(); // 수동으로 드래그 끝남 이벤트를 발생시킨다.
	}
	
	public void SetNormalParty()
	{
		// A saved index of 0 means nothing to restore. From x = 0, moving by -width*n reaches
		// party n, e.g. 3 widths left for n 3; the saved index is then cleared.
		if( P3GlobalDatas.iBackupNormalPartyIndex == 0)
		{
			return;
		}
		
		if( P3GlobalDatas.iBackupNormalPartyIndex != _iCurrPartyIndex)
		{
			this.scriptUIDraggablePanel.DisableSpring();
			this.scriptUIDraggablePanel.MoveRelative( new Vector3( -_fPartyInfoObjWidth*P3GlobalDatas.iBackupNormalPartyIndex, 0, 0) );
			this.scriptUIDraggablePanel.onDragFinished(); // 수동으로 드래그 끝남 이벤트를 발생시킨다.
		}
		
		P3GlobalDatas.iBackupNormalPartyIndex = 0;
	}
	
	//현재 중앙에 표시되는 현재 파티 인덱스
	private int _iCurrPartyIndex = -1;
	
	public void ChangeCurrentParty(int iPartyIndex, bool bSendToServer = true)
	{
		// A repeat call with the same index does nothing, so notifications go out only on a real
		// change.
		if( _iCurrPartyIndex != iPartyIndex)
		{
			// 슬롯 어레인지 관련 UI 업데이트
			_iCurrPartyIndex = iPartyIndex;
			_partyListMgr.SetCurrentParty(iPartyIndex);
			
			//룸을 사용하다가 파티를 변경하면 룸 매니저에 통보한다.
			//변경됐다는게 중요한게 아니라 현재 인덱스가 바뀌었다면 무조건..해주는편이
			if( P3GlobalDatas.scriptPanelRoomMgr != null)
			{
				P3GlobalDatas.scriptPanelRoomMgr.ChangePartyStage();
			}

			// 파티가 변경되었음을 상위 객체에 알린다.
			if( P3GlobalDatas.scriptMainSceneMgr != null && bSendToServer)
			{
				// bSendToServer gates only this main scene message; the room manager is told on
				// every change.
				P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnChange_CurrentParty", SendMessageOptions.DontRequireReceiver);
			}

			UpdatePartyIndex();
			UpdatePartyName();
			UpdatePartySlotSelectEffects();
			
			// Party 0 disables Prev and the last index disables Next; with count 3, party 3 leaves
			// only Prev enabled.
			if( _iCurrPartyIndex == 0)
			{
			    buttonPrevParty.isEnabled = false;
				buttonNextParty.isEnabled = true;
			}
			else if( _iCurrPartyIndex == _iCurrPartyCount)
			{
				buttonPrevParty.isEnabled = true;
				buttonNextParty.isEnabled = false;
			}
			else
			{
    			buttonPrevParty.isEnabled = true;
				buttonNextParty.isEnabled = true;
			}
		}
	}
	

	public void OnPartyChangeFinished()
	{
	}

	public void OnPartyChange(GameObject newCenterObject)
	{
		// The centred object must carry a UIPartyInfoMgr, whose stored index picks the party.
		UIPartyInfoMgr uiPartyMgr = newCenterObject.GetComponent<UIPartyInfoMgr>();
		
		ChangeCurrentParty( uiPartyMgr.iPartyIndex, true );
	}
	
	
	private bool _bShowPartyName = true;
	public void ShowPartyName()
	{
		_bShowPartyName = true;
		UpdatePartyName();
	}
	
	public void HidePartyName()
	{
		_bShowPartyName = false;
		UpdatePartyName();
	}
	
	
	private bool _bShowPartyIndex = true;
	public void ShowPartyIndex()
	{
		_bShowPartyIndex = true;
		UpdatePartyIndex();
	}
	
	public void HidePartyIndex()
	{
		_bShowPartyIndex = false;
		UpdatePartyIndex();
	}
	
	
	public void LockChangeParty(bool bLock)
	{
		if( bLock)	// check
		{
			// Locking disables the scroll view and hides both buttons, so neither dragging nor
			// Prev/Next can change the party.
			this.scriptUIDraggablePanel.enabled = false;
			if( this.buttonPrevParty.gameObject.activeSelf)
			{
				this.buttonPrevParty.gameObject.SetActive(false);
			}
			if( this.buttonNextParty.gameObject.activeSelf)
			{
				this.buttonNextParty.gameObject.SetActive(false);
			}
		}
		else	// Uncheck
		{
			this.scriptUIDraggablePanel.enabled = true;
			if( !this.buttonPrevParty.gameObject.activeSelf)
			{
				this.buttonPrevParty.gameObject.SetActive(true);
			}
			if( !this.buttonNextParty.gameObject.activeSelf)
			{
				this.buttonNextParty.gameObject.SetActive(true);
			}
		}
		
	}
	
	public void LockAllPartyInput(bool bLock)
	{
		if( bLock)	// check
		{
			// goBG1 is shown while all party input is locked and hidden otherwise.
			if( !goBG1.activeSelf)
			{
				goBG1.SetActive(true);
			}
		}
		else	// Uncheck
		{
			if( goBG1.activeSelf)
			{
				goBG1.SetActive(false);
			}
		}
	}
	
	public void ShowHeroIcon(P3Character character, int iSlotIndex)
	{
		if( !scriptHeroIconMgr.gameObject.activeSelf)
		{
			scriptHeroIconMgr.gameObject.SetActive(true);
		}
		scriptHeroIconMgr.Init(character, false, null, null, false, false, false, false, false);
		
		// Slot 1 sits at x -120 and each later slot 120 further right: slot 2 at 0, slot 4 at 240.
		scriptHeroIconMgr.transform.localPosition = new Vector3( -120+120*(iSlotIndex-1), scriptHeroIconMgr.transform.localPosition.y, scriptHeroIconMgr.transform.localPosition.z);
	}
	
	public void UpdateHeroIcon(P3Character character)
	{
		// Updates only an icon already shown by ShowHeroIcon; a hidden icon stays hidden.
		if( scriptHeroIconMgr.gameObject.activeSelf)
		{
			scriptHeroIconMgr.Init(character, false, null, null, false, false, true, true);
		}
	}
			
	public void HideHeroIcon()
	{
		if( scriptHeroIconMgr.gameObject.activeSelf)
		{
			scriptHeroIconMgr.gameObject.SetActive(false);
		}
	}
}
