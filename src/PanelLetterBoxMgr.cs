/*
 * Drives the mail-box panel. It lists the letters held by the shared letter-box manager in a
 * virtual scroll view, and it turns letter attachments into currencies, materials, items and
 * heroes, either locally or through server requests. When P3GlobalDatas.bUseServer is set, the
 * click handlers send requests, and RecvEvent (registered in OnEnable) routes the replies to
 * NProc_ResPostTake and NProc_ResPostTakeGroup; otherwise the Proc_ methods apply attachments
 * straight to P3GameMgr state. Both paths add what was gained to the shared _recvItems, which
 * every take first resets and ShowRecvResult reads to pick a result view. UpdateListContents
 * rebuilds the sorted list and its scroll position after each change.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;
using Assets.Handlers;
using ExitGames.Client.Photon;
using UnityEngine;
using dralelor;

/// <summary>
/// Scene references are assigned to the public fields; Awake dereferences both summon managers, so
/// those two must be set before the panel wakes.
/// </summary>
public class PanelLetterBoxMgr : MonoBehaviour {
	public GameObject			goButtonBack;
	public GameObject			goButtonClose;
	/// <summary>
	/// Virtual list: Init receives a row count and a callback that fills each pooled row by index
	/// from _listLetters.
	/// </summary>
	public UIScrollViewInfinite	scriptScrollView;
	public GameObject			goLabelEmptyMessage;
	/// <summary>
	/// Enabled only while the letter-box manager's bRecvAllLetters is false (see
	/// UpdateButtonReqMoreList).
	/// </summary>
	public UIButton				buttonReqMoreList;

	/// <summary>
	/// Optional; UpdateListContents null-checks it before toggling its UIButton.
	/// </summary>
	public GameObject	goButtonReqRecvAllAttachment;
	/// <summary>
	/// Local test button, hidden in Awake when the server is in use.
	/// </summary>
	public GameObject	goButtonAddNewLetter;
	public UIEnterExitMgr	scriptEnterExitMgr;

	public SystemMessagePanelMgr scriptSystemMessagePanelMgr;
	public MainSceneHeroSummonMgr scriptMainSceneHeroSummonMgr;
	public MainSceneItemSummonMgr scriptMainSceneItemSummonMgr;

	/// <summary>
	/// Cached in Awake; OnEnable and OnDisable null-check it before registering or unregistering
	/// the network handler.
	/// </summary>
	P3NetworkMgr	_networkMgr;
	SystemMsgMgr	_SMMgr;
	/// <summary>
	/// True from Init until LetterListRecvComplete finishes, and decides how the list scrolls and
	/// animates on that first fill.
	/// </summary>
	bool 			_bIniting;

	/// <summary>
	/// Sorted snapshot of dicLetters; scroll-view row index i shows _listLetters[i], so this list
	/// is only rebuilt together with scriptScrollView.Init.
	/// </summary>
	List<P3Letter>	_listLetters	= new List<P3Letter>();
	/// <summary>
	/// While true, the next UpdateListContents resets the scroll view to the top instead of keeping
	/// or advancing the position.
	/// </summary>
	bool			_isFirstTimeUpdateList	= true;
	/// <summary>
	/// The first successful list reply goes to LetterListRecvComplete, later replies to
	/// RecvMoreListComplete; it is set back to true by Init and when every letter has been taken.
	/// </summary>
	bool			_isFirstRecvLetterList	= true;
	/// <summary>
	/// Row count recorded before a further page is requested; -1 means none recorded yet, and
	/// UpdateListContents uses it to scroll to the first new row.
	/// </summary>
	int				_iPrevLetterListCount	= -1;
	/// <summary>
	/// Letter of the pending single take; OnClicked_HeroChoiceOk sends its SN, and RecvEvent
	/// compares it with the SN in the reply.
	/// </summary>
	P3Letter		_currRecvLetter;
	/// <summary>
	/// Attachment type of the last local test letter; it advances by one per test letter.
	/// </summary>
	eLetterAttachType _testLetterAttachType;			// Test 용

	/// <summary>
	/// Gains of the current take or take-all; reset before each one and read by ShowRecvResult.
	/// </summary>
	RecvItems	_recvItems	= new RecvItems();

	void Awake()
	{
		// Awake runs before the first OnEnable, so the handler registration there sees this
		// reference.
		_networkMgr	= P3NetworkMgr.Instance;
		_SMMgr	= SystemMsgMgr.Instance.Init(null);

		// The summon views start hidden; ShowRecvResult activates them only when a summon-type
		// attachment is received.
		if(scriptMainSceneHeroSummonMgr.gameObject.activeSelf) {
			scriptMainSceneHeroSummonMgr.gameObject.SetActive(false);
		}

		if(scriptMainSceneItemSummonMgr.gameObject.activeSelf) {
			scriptMainSceneItemSummonMgr.gameObject.SetActive(false);
		}

		if(P3GlobalDatas.bUseServer) {
			goButtonAddNewLetter.SetActive(false);
		}
	}

	void OnEnable()
	{
		// Registers this instance as the global letter-box panel that other code reaches through
		// P3GlobalDatas.
		if(P3GlobalDatas.scriptPanelLetterBoxMgr != this) {
			P3GlobalDatas.scriptPanelLetterBoxMgr = this;
		}

		if(_networkMgr != null) {
			// Sends replies for the LetterBox network object to RecvEvent while the panel is
			// enabled.
			_networkMgr.SetNetworkObject(eNetworkObjectType.MainScene_LetterBox, RecvEvent);
		}
	}

	void OnDisable()
	{
		// Clears the global only if it still points here, so a newer registered instance is not
		// cleared.
		if(P3GlobalDatas.scriptPanelLetterBoxMgr == this) {
			P3GlobalDatas.scriptPanelLetterBoxMgr = null;
		}

		if(_networkMgr != null) {
			// Unregisters the handler so no reply reaches a disabled panel.
			_networkMgr.SetNetworkObject(eNetworkObjectType.MainScene_LetterBox, null);
		}

		// Rows are removed on disable; Init and UpdateListContents build them again.
		ClearAllListContents();
	}

	void OnClicked_Back()
	{
	}

	void OnClicked_Close()
	{
	}

	void OnClicked_SortBy()
	{
	}

	void OnClicked_ClosePanel()
	{
		_SMMgr.CloseMessage();
		// Closes any open message first, then runs the shared after-close action for panels.
		P3GlobalDatas.PanelCloseAfterAction();
	}

	void OnClicked_SortButton()
	{
		// Order comes from P3Letter.Compare, which UpdateListContents applies on every rebuild.
		UpdateListContents();
	}

	void OnClicked_CloseMessage()
	{
		_SMMgr.CloseMessage();
	}

	void ClearAllListContents()
	{
		ClearLetterContents();
	}

	void ClearLetterContents()
	{
		scriptScrollView.RemoveAll();
	}

	void CallbackAddLetterContent(UIListItem listItem, int iIndex)
	{
		// Gives the row the letter at iIndex, this gameObject and the method name OnClicked_Recv,
		// so the row's receive action lands in OnClicked_Recv here.
		listItem.goTarget.GetComponent<UILetterListObjMgr>().Init(_listLetters[iIndex], gameObject, "OnClicked_Recv");
	}

	void UpdateButtonReqMoreList()
	{
		// Once the manager reports that every letter has been received, the "more" button is
		// disabled.
		if(P3GameMgr.Instance.letterBoxMgr.bRecvAllLetters) {
			buttonReqMoreList.isEnabled	= false;
		} else {
			buttonReqMoreList.isEnabled	= true;
		}
	}

	void UpdateListContents()
	{
		// Move objects refer to the current rows, which are about to be removed and recreated, so
		// they are cleared first.
		scriptEnterExitMgr.ClearMoveObjects();
		ClearAllListContents();

		// Copies the dictionary values and then sorts them, since dictionary order gives no fixed
		// row order.
		_listLetters.Clear();
		foreach(P3Letter letter in P3GameMgr.Instance.letterBoxMgr.dicLetters.Values) {
			_listLetters.Add(letter);
		}

		_listLetters.Sort(P3Letter.Compare);

		// Row count and callback must match _listLetters, because CallbackAddLetterContent indexes
		// it directly.
		scriptScrollView.Init(_listLetters.Count, P3PrefabMemoryPoolMgr.ePrefabType.LetterListObj, CallbackAddLetterContent);

		// 타이틀에서 할때만 이 함수를 거치기 때문에 최초1회만 실행 된다 .
		if(_bIniting || _isFirstTimeUpdateList) {
			// First fill after Init, or after everything has been taken: jump to the top.
			scriptScrollView.ResetPosition();
			if(scriptScrollView.verticalScrollBar != null) {
				scriptScrollView.verticalScrollBar.value	= 0f;
			}

			_isFirstTimeUpdateList	= false;
		} else {
			// After a further page the bar moves to the first new row: with 6 rows before and 12
			// now, (6+1)/12 = 0.583; with -1 recorded, (-1+1)/n = 0, the top.
			if(_listLetters.Count > 0 && _iPrevLetterListCount < _listLetters.Count) {
				// 기존 리스트의 다음 객체가 activate 상태로 보여 줄 수 있지만, 리스트에 남아 있는 객체가 전체 리스트 내용보다 작을 경우 맨 아래까지 내려가기 때문에
				// 그 위치를 지정해 줄수 없어 이 코드를 사용한다.
				float scrollPos = (float)(_iPrevLetterListCount + 1) / (float)(_listLetters.Count);
				// A value of exactly 1.0 is kept just below 1: 11 rows before and 12 now gives
				// 12/12 = 1.0, which becomes 0.99999.
				if(scrollPos >= 1.0f) {
					scrollPos	= 0.99999f;
				}

				scriptScrollView.verticalScrollBar.value	= scrollPos;
			} else if(_listLetters.Count <= 5) {
                // When the list did not grow and holds 5 rows or fewer, the bar goes back to the
                // top.
                scriptScrollView.verticalScrollBar.value	= 0.0f;                
            } else {
				// 스크롤이 끝에 있는 상태로 더 많은 리스트가 추가되면 바OnSubFolder1_Nar가 안눌리는 현상 방지용으로 아래 코드를 한번 거친다.
				scriptScrollView.verticalScrollBar.ForceUpdate();
				// Reads the bar after ForceUpdate, resets the view, then puts the same value back,
				// so the visible position survives ResetPosition.
				float scrollPos	= scriptScrollView.verticalScrollBar.value;
				scriptScrollView.ResetPosition();
				scriptScrollView.verticalScrollBar.value	= scrollPos;
			}
			// Stored after every rebuild except the first fill, so the next growth check compares
			// with this count.
			_iPrevLetterListCount	= _listLetters.Count;
		}

		// With letters present the empty label hides and take-all turns on; with none it is the
		// other way round.
		if(_listLetters.Count > 0) {
			if(goLabelEmptyMessage.activeSelf) {
				goLabelEmptyMessage.SetActive(false);
			}

			// reqRecvAll
			if(goButtonReqRecvAllAttachment != null) {
				goButtonReqRecvAllAttachment.GetComponent<UIButton>().isEnabled = true;
			}
		} else {
			if(!goLabelEmptyMessage.activeSelf) {
				goLabelEmptyMessage.SetActive(true);
			}

			if(goButtonReqRecvAllAttachment != null) {
				goButtonReqRecvAllAttachment.GetComponent<UIButton>().isEnabled = false;
			}
		}

		// Main 에 표시된 편지 정보 갱신
		if(P3GameMgr.Instance.letterBoxMgr.iTotalNewLetterCount < _listLetters.Count) {
			// Only raises the main screen's count to the list length and refreshes it; a smaller
			// list never lowers it here.
			P3GameMgr.Instance.letterBoxMgr.iTotalNewLetterCount	= _listLetters.Count;
			P3GlobalDatas.UpdateLetter();
		}

		// Runs last, after the manager's state has been updated by whoever called the rebuild.
		UpdateButtonReqMoreList();
	}

///////////////////////////////////////////////////////////////////
// Init
///////////////////////////////////////////////////////////////////

	public void Init()
	{
		// Shows either the close or the back button for this sub-panel.
		Util.UpdateMainSceneSubPanelButton(goButtonClose, goButtonBack);

		if(goLabelEmptyMessage.activeSelf) {
			goLabelEmptyMessage.SetActive(false);
		}

		// These three flags make the next list reply count as the first page and reset the scroll
		// position.
		_bIniting				= true;
		_isFirstTimeUpdateList	= true;
		_isFirstRecvLetterList	= true;
		// Resets the manager's letter list and the gain counters before the first page is
		// requested.
		P3GameMgr.Instance.letterBoxMgr.ResetList();
		_recvItems.Reset();

		if(P3GlobalDatas.bUseServer) {
			if(scriptScrollView.verticalScrollBar != null) {
				// Bar set to 1.0 while waiting for the first page; UpdateListContents sets it
				// again once the list arrives.
				scriptScrollView.verticalScrollBar.value	= 1.0f;
			}

			// Asks the server for the first page, starting from 0; the reply arrives in RecvEvent
			// under case 53.
			_networkMgr.controller.ReqPostList(0, 6);
			// The second argument is false only when the previous main mode was LetterBox, the
			// same rule LetterListRecvComplete applies when entering.
			scriptEnterExitMgr.OnEnterReady(true, P3GlobalDatas.scriptMainSceneMgr.prevMainSceneMode == eMainMode.LetterBox ? false : true);
		} else {
			// Letter Obj 의 OnEnter, OnExit 에서 사용하는 플래그
			foreach(P3Letter letter in P3GameMgr.Instance.letterBoxMgr.dicLetters.Values) {
				letter.bLetterListObjAdded	= false;
			}

			// Offline, the letters are already in the manager, so the list is completed at once.
			LetterListRecvComplete();
		}
	}

	void LetterListRecvComplete()
	{
		// Rebuilds the rows first so PanelAddMoveObjects registers the new rows.
		UpdateListContents();

		if(_bIniting) {
			// First fill uses the Init rule for the enter animation; later fills always call
			// OnEnter(false, true).
			PanelAddMoveObjects();
			scriptEnterExitMgr.OnEnter(true, P3GlobalDatas.scriptMainSceneMgr.prevMainSceneMode == eMainMode.LetterBox ? false : true);
		} else {
			PanelAddMoveObjects();
			scriptEnterExitMgr.OnEnter(false, true);
		}

		// Cleared here, so any later list reply takes the non-initial branch.
		_bIniting	= false;
	}

///////////////////////////////////////////////////////////////////
// ETC
///////////////////////////////////////////////////////////////////

	public void PanelMoveExit(bool bToRight, GameObject targetObject, string targetFunc)
	{
		// _scriptEnterExitMgr 에 영향을 받지 않고 들어간 obj 들은 여기서 OnExit 함수를 강제로 호출 해 주어 SpringPanel 들을 초기화 시켜준다.
		// ClearMoveObjects 에서 이미 리스트에서 삭제된 경우가 있기 때문에 다시 추가해 준다.
		foreach(P3Letter letter in P3GameMgr.Instance.letterBoxMgr.dicLetters.Values) {
			// Clears the added flag on every letter before the rows are registered again.
			letter.bLetterListObjAdded	= false;
		}

		// Clear, re-add every current row, then exit, so rows that ClearMoveObjects removed also
		// get OnExit.
		scriptEnterExitMgr.ClearMoveObjects();
		PanelAddMoveObjects();

		// targetObject and targetFunc are passed through to the enter/exit manager unchanged.
		scriptEnterExitMgr.OnExit(bToRight, targetObject, targetFunc);
	}

	void PanelAddMoveObjects()
	{
		foreach(UIListItem item in scriptScrollView.GetObjList()) {
			// Registers each visible pooled row with the enter/exit manager, passing false.
			scriptEnterExitMgr.AddMoveObjects(item.goTarget, false);
		}
	}

///////////////////////////////////////////////////////////////////
// Test & Temp
///////////////////////////////////////////////////////////////////

	public void OnClicked_Test_AddNewLetter()
	{
		if(P3GlobalDatas.bUseServer) {
			// Test letters exist only offline; with the server in use this does nothing.
			return;
		}

		// for localtest
		_testLetterAttachType ++;
		// Cycles the attachment type and wraps to DP when it reaches the _End marker.
		if(_testLetterAttachType == eLetterAttachType._End) {
			_testLetterAttachType	= eLetterAttachType.DP;
		}

		P3Letter letter = new P3Letter();
		// Takes the SN from the shared counter with post-increment, the same counter offline items
		// use in Proc_ResPostTake.
		letter.iLetterSN		= P3GameMgr.Instance.iNextNewSN++;
		letter.iSendUserSN		= Util.GetRandom(0, 10);
		letter.iSendUserLevel	= Util.GetRandom(0, 10);
		letter.strSendUserName	= "TEST_USER";
		letter.strMessage		= "TEST:" + _testLetterAttachType;
		letter.letterAttachType	= _testLetterAttachType;
		letter.iLetterAttachType2	= Util.GetRandom(1, 6);
		if(letter.letterAttachType == eLetterAttachType.HeroEnchantStone) {
			// element 가 아닌 index 번호로 바꾸어 준다.
			letter.iLetterAttachType2	= Util.GetItemIndexByHeroEnchantStoneGrade(letter.iLetterAttachType2);
		}
		letter.iLetterAttachValue	= Util.GetRandom(1, 6);
		// Delete time is one year after the server-based current time.
		letter.dtDeleteTime			= Util.GetDateTimeNowByServer().AddYears(1);

		// Stores the letter in the manager, then rebuilds the rows so it appears.
		P3GameMgr.Instance.letterBoxMgr.AddLetter(letter);

		UpdateListContents();
	}

	public void RecvFirstLetter()
	{
		// Does nothing on an empty list; otherwise takes the first letter in sorted order.
		if(_listLetters.Count <= 0) {
			return;
		}

		OnClicked_Recv(_listLetters[0]);
	}

///////////////////////////////////////////////////////////////////
// 편지 받기
///////////////////////////////////////////////////////////////////

	void OnClicked_Recv(P3Letter letter)
	{
		// slot 제한 때문에 받지 못하는 것을 판단한다.
		if(letter.letterAttachType == eLetterAttachType.Hero && P3GameMgr.Instance.dicCharacters.Count >= P3GameMgr.Instance.iCurrentCharacterSlotCount) {
			// Offline pre-check: a hero letter is refused when the character count has reached the
			// slot count, and no request is sent.
			_SMMgr.ShowWarnningMessage_NotEnoughHeroSlot();
			return;
		}

		// Same check for item letters against the inventory's maximum slot count.
		if(letter.letterAttachType == eLetterAttachType.Item && P3GameMgr.Instance.invenMgr.listItemSlots.Count >= P3GameMgr.Instance.invenMgr.iMaxItemSlotCount) {
			_SMMgr.ShowWarnningMessage_NotEnoughInvenSlot();
			return;
		}

		// A nickname-change letter is refused while a change is already pending on the account.
		if(letter.letterAttachType == eLetterAttachType.ChangeNick && P3GameMgr.Instance.account.userNickNameChange == true) {
			_SMMgr.ShowWarnningMessage_UsingProduct();
			return;
		}

		// bRecvAll false makes Proc_ResPostTake show its result at once, and ShowRecvResult skips
		// the take-all message.
		_recvItems.Reset();
		_recvItems.bRecvAll	= false;

		Debug.Log("OnClicked_Recv : " + letter.iLetterSN);
		// Kept for OnClicked_HeroChoiceOk and for the SN check when the reply arrives.
		_currRecvLetter	= letter;

		// 직업 선택은 Ok 버튼을 눌렀는지 확인 하고 요청 한다.
		if(letter.letterAttachType == eLetterAttachType.HeroChoice) {
			// Job index starts at 0; the dialog calls back OnClicked_HeroChoiceOk or
			// OnClicked_HeroChoiceCancel on this gameObject.
			P3GlobalDatas.currHeroChoiceJobIndex	= 0;
			P3GlobalDatas.scriptMainSceneMgr.systemMessagePanelMgr.InitForHeroChoice(letter, gameObject, "OnClicked_HeroChoiceOk", "OnClicked_HeroChoiceCancel");
		} else {
			if(P3GlobalDatas.bUseServer) {
				// Non-choice letters send 0 as the second argument, where hero choice sends the
				// job index.
				_networkMgr.controller.ReqPostTake(_currRecvLetter.iLetterSN, 0);
			} else {
				// Offline path applies the attachment locally.
				Proc_ResPostTake(_currRecvLetter);
			}
		}
	}

	void OnClicked_HeroChoiceOk()
	{
		Debug.Log("OnClicked_HeroChoiceOk : " + P3GlobalDatas.currHeroChoiceJobIndex);

		if(P3GlobalDatas.bUseServer) {
			// Sends the SN stored by OnClicked_Recv with the job index picked in the dialog.
			_networkMgr.controller.ReqPostTake(_currRecvLetter.iLetterSN, P3GlobalDatas.currHeroChoiceJobIndex);
		} else {
			// Offline, hero choice only shows a warning; Proc_RecvAllLetters also skips it.
			_SMMgr.ShowWarnningMessage_OfflineVersion();
		}
	}

	void OnClicked_HeroChoiceCancel()
	{
		// Only logs; the letter stays in the box and _currRecvLetter keeps its value.
		Debug.Log("OnClicked_HeroChoiceCancel");
	}

	void RecvLetterAttachmentComplete(long iDeleteLetterSN)
	{
		// Rebuilds the rows, then refreshes the letter count shown on the main panel.
		UpdateListContents();
		P3GlobalDatas.UpdateLetter();				// main panel 에 보유량 갱신
	}

	public void OnClicked_ReqMoreList()
	{
		// Recorded before the request so the next UpdateListContents can scroll to the first new
		// row.
		_iPrevLetterListCount	= _listLetters.Count;

		if(P3GlobalDatas.bUseServer) {
			// Requests the next page, passing the manager's iRecvLetterSN_Min as the first
			// argument.
			_networkMgr.controller.ReqPostList(P3GameMgr.Instance.letterBoxMgr.iRecvLetterSN_Min, 6);
		} else {
			// Offline there are no more pages: marks every letter received, which disables the
			// "more" button.
			P3GameMgr.Instance.letterBoxMgr.bRecvAllLetters	= true;
			RecvMoreListComplete();
		}
	}

	void RecvMoreListComplete()
	{
		UpdateListContents();
	}

///////////////////////////////////////////////////////////////////
// 모두 받기 by ui
///////////////////////////////////////////////////////////////////

	public void OnClicked_RecvAll()
	{
		Debug.Log("OnClicked_RecvAll");
		// Input stays blocked until Proc_RecvAllLettersComplete or a failed group reply in
		// RecvEvent.
		PanelBorderMgr.Instance.BlockInput(true);

		_recvItems.Reset();
		// bRecvAll true stops Proc_ResPostTake from showing a result per letter; one summary is
		// shown at the end.
		_recvItems.bRecvAll	= true;

		//////////////////////////////////////////
		// 받을 수 있는 편지 sn 리스트업
		Proc_RecvAllLetters();
	}

	/// <summary>
	/// List에 있는 모든 메세지안의 첨부 아이템을 받음
	///  
	///  메일 수령순서 :돈, 젬, 소모품, 그외 아이템순으로 수령
	/// 만약 인벤토리 FULL 상태면, 영웅, 아이템을 제외한 돈, 젬, 소모품을 수령하고
	/// 해당 아이템이 인벤토룰로 받지못해 편지함에 남았다고 알림
	/// </summary>
	void Proc_RecvAllLetters()
	{
		// Counts heroes and items already queued in this pass, so each capacity check includes
		// them: with 18 characters and 20 slots, two Hero letters are queued and the third is
		// skipped.
		int iPlusHero	= 0;
		int iPlusItem	= 0;

		List<long>	listPostSN	= new List<long>();
		foreach(P3Letter letter in P3GameMgr.Instance.letterBoxMgr.dicLetters.Values) {
			switch(letter.letterAttachType) {
			case eLetterAttachType.SummonStone:
			case eLetterAttachType.SoulSummonStone:
			case eLetterAttachType.EtherSummonStone:
			case eLetterAttachType.ItemSummonStone:
			// Summon-type and choice letters are left for single takes, which open their own
			// views.
			case eLetterAttachType.HeroChoice:			// 직업 선택은 일일이 선택 해 줘야 한다.
				continue;

			// Message-only and nickname letters are never taken in bulk.
			case eLetterAttachType.OnlyMsg:
			case eLetterAttachType.ChangeNick:
				continue;

			// Boosts, fixed charge and slot letters are also left for single takes.
			case eLetterAttachType.GoldBoost:
			case eLetterAttachType.ExpBoost:
			case eLetterAttachType.FixedCharge:
			case eLetterAttachType.InvenHeroSlot:
			case eLetterAttachType.InvenItemSlot:
				continue;

			case eLetterAttachType.Hero:
				if(P3GameMgr.Instance.dicCharacters.Count + iPlusHero >= P3GameMgr.Instance.iCurrentCharacterSlotCount) {
					// The skipped letter stays in the box; the flag turns into a warning in
					// Proc_RecvAllLettersComplete.
					_recvItems.bShowHeroSlotWarnning	= true;
					continue;
				}
				iPlusHero	++;
				break;
			case eLetterAttachType.Item:
				if(P3GameMgr.Instance.invenMgr.listItemSlots.Count + iPlusItem >= P3GameMgr.Instance.invenMgr.iMaxItemSlotCount) {
					_recvItems.bShowItemSlotWarnning	= true;
					continue;
				}
				iPlusItem	++;
				break;
			}

			// Every type not listed in the switch falls through to here and is queued.
			listPostSN.Add(letter.iLetterSN);
		}

		if(listPostSN.Count > 0) {
			if(P3GlobalDatas.bUseServer) {
				// The reply comes back in RecvEvent under case 144.
				_networkMgr.controller.ReqPostTakeGroup(listPostSN);
			} else {
				Proc_ResPostTakeGroup(listPostSN);
			}
		} else {
			// Nothing was queued: with bRecvAll set and no gains, ShowRecvResult shows the
			// "nothing to take" message, then the take-all finishes.
			ShowRecvResult();
			Proc_RecvAllLettersComplete();
		}
	}

	/// <summary>
	/// 메세지 모두받기 요청 처리 완료.
	/// </summary>
	void Proc_RecvAllLettersComplete()
	{
		// Releases the input block set in OnClicked_RecvAll.
		PanelBorderMgr.Instance.BlockInput(false);

		if(_recvItems.bShowHeroSlotWarnning) {
			_SMMgr.ShowWarnningMessage_NotEnoughHeroSlot();
		} 

		if(_recvItems.bShowItemSlotWarnning){
			_SMMgr.ShowWarnningMessage_NotEnoughInvenSlot();
		}

		// Letters remain, for example skipped types: scroll to the top and rebuild.
		if(P3GameMgr.Instance.letterBoxMgr.dicLetters.Count > 0) {
			if(scriptScrollView.verticalScrollBar != null) {
				scriptScrollView.verticalScrollBar.value	= 0f;
			}
			LetterListRecvComplete();
		} else {
			// Box is empty: flags reset so the next list reply counts as a first page, and the
			// first page is requested again.
			_isFirstTimeUpdateList	= true;
			_isFirstRecvLetterList	= true;
			P3GameMgr.Instance.letterBoxMgr.ResetList();

			if(P3GlobalDatas.bUseServer) {
				_networkMgr.controller.ReqPostList(0, 6);
			} else {
				LetterListRecvComplete();
			}
		}
	}

	#region 첨부 받기
	/// <summary>
	/// Offline take: applies one letter's attachment straight to P3GameMgr, adds the gain to
	/// _recvItems, and deletes the letter only on success.
	/// </summary>
	void Proc_ResPostTake(P3Letter letter)
	{
		// Ignores a letter no longer in the manager, so one SN cannot be applied twice.
		if(!P3GameMgr.Instance.letterBoxMgr.ContainLetter(letter.iLetterSN)) {
			return;
		}

		// Stays true for every type except a failed item add or full hero slots; only those two
		// cases keep the letter.
		bool bSuccess	= true;

		P3Item item;
		P3Character character;
		RoomCharacterMgr roomCharacterMgr;
		int iGrade;

		switch(letter.letterAttachType) {
		case eLetterAttachType.DP:
			P3GameMgr.Instance.UpdateDP(P3GameMgr.Instance.iDP + letter.iLetterAttachValue);

			_recvItems.iRecvCount ++;
			_recvItems.iDP	+= letter.iLetterAttachValue;
			break;

		case eLetterAttachType.BP:
			P3GameMgr.Instance.UpdateBP(P3GameMgr.Instance.iBP + letter.iLetterAttachValue);

			_recvItems.iRecvCount ++;
			_recvItems.iBP += letter.iLetterAttachValue;
			break;

		case eLetterAttachType.Gold:
			P3GameMgr.Instance.UpdateGold(P3GameMgr.Instance.iGold + letter.iLetterAttachValue);

			_recvItems.iRecvCount ++;
			_recvItems.iGold	+= letter.iLetterAttachValue;
			break;

		case eLetterAttachType.Jewel:
			P3GameMgr.Instance.UpdateJewel(P3GameMgr.Instance.iJewel + letter.iLetterAttachValue);

			_recvItems.iRecvCount ++;
			_recvItems.iJewel	+= letter.iLetterAttachValue;
			break;

		case eLetterAttachType.Material:
			// iLetterAttachType2 selects the material slot, and the same index is used in
			// _recvItems.
			P3GameMgr.Instance.aMaterials[letter.iLetterAttachType2]	+= letter.iLetterAttachValue;

			_recvItems.iRecvCount ++;
			_recvItems.aMaterials[letter.iLetterAttachType2]	+= letter.iLetterAttachValue;
			break;

		case eLetterAttachType.Item:
		case eLetterAttachType.ItemSummonStone:
			item	= new P3Item();
			// New item SN comes from the shared counter with post-increment.
			int itemSN = P3GameMgr.Instance.iNextNewSN++;
			item.Set(itemSN, letter.iLetterAttachType2, 0, 0, letter.iLetterAttachValue);
			// On a false result the letter is kept and the inventory-full warning is shown.
			bSuccess	= P3GameMgr.Instance.invenMgr.AddItem(item);
			if(bSuccess) {
				_recvItems.iRecvCount ++;
				_recvItems.listItems.Add(item);
			} else {
				_SMMgr.ShowWarnningMessage_NotEnoughInvenSlot();
			}
			break;

		case eLetterAttachType.Hero:
		case eLetterAttachType.SummonStone:
		case eLetterAttachType.SoulSummonStone:
		case eLetterAttachType.EtherSummonStone:
		case eLetterAttachType.HeroChoice:
			// Rechecked here because the take-all path only checks Hero letters, not summon-type
			// ones.
			if(P3GameMgr.Instance.dicCharacters.Count >= P3GameMgr.Instance.iCurrentCharacterSlotCount) {
				bSuccess	= false;
				_SMMgr.ShowWarnningMessage_NotEnoughHeroSlot();
			} else {
				character	= P3GameMgr.Instance.SummonNewCharacter(letter.iLetterAttachType2);
				// When this flag is set the room is not updated and the selected character is not
				// changed here.
				if(P3GlobalDatas.bShowPartyMemberOnlyInRoom) {
					// server 에서 먼저 처리 되고 나중에 응답이 왔을때 처리 하지 않는다.
				} else {
					if(character != null) {
						if(P3GlobalDatas.scriptPanelRoomMgr != null) {
							P3GlobalDatas.scriptPanelRoomMgr.AddNewRoomCharacter(character, false);
							// Room display is only updated when the room panel exists; the new
							// character is then selected.
							roomCharacterMgr	= P3GlobalDatas.scriptPanelRoomMgr.GetRoomCharacterMgr(character.iSN);
							roomCharacterMgr.AniObjectToMgr();
						}
						P3GlobalDatas.currSelectedCharacter	= character;
					}
				}

				_recvItems.iRecvCount ++;
				_recvItems.listHeros.Add(character);
			}
			break;

		case eLetterAttachType.Element:
			P3GameMgr.Instance.aElements[letter.iLetterAttachType2]	+= letter.iLetterAttachValue;

			_recvItems.iRecvCount ++;
			_recvItems.aElements[letter.iLetterAttachType2]	+= letter.iLetterAttachValue;
			break;

		case eLetterAttachType.HeroEnchantStone:
			// iLetterAttachType2 holds an item index here, converted back to a grade, the reverse
			// of the conversion in the test letter.
			iGrade	= Util.GetHeroEnchantStoneGradeByItemIndex(letter.iLetterAttachType2);
			P3GameMgr.Instance.aHeroEnchantStones[iGrade]	+= letter.iLetterAttachValue;

			_recvItems.iRecvCount ++;
			_recvItems.aHeroEnchantStone[iGrade]	+= letter.iLetterAttachValue;
			break;

		case eLetterAttachType.SimulationTicket:
			P3GameMgr.Instance.iBattleSimulationTicket	+= letter.iLetterAttachValue;

			_recvItems.iRecvCount ++;
			_recvItems.iSimulationTicket	+= letter.iLetterAttachValue;
			break;

		// Boosts, fixed charge and message-only letters change no state offline, yet bSuccess
		// stays true, so the letter is deleted.
		case eLetterAttachType.GoldBoost:
			break;

		case eLetterAttachType.ExpBoost:
			break;

		case eLetterAttachType.FixedCharge:
			break;

		case eLetterAttachType.OnlyMsg:
			break;

		case eLetterAttachType.ChangeNick:
			// Only sets the pending nickname-change flag; nothing is added to _recvItems.
			P3GameMgr.Instance.account.userNickNameChange	= true;
			break;

		case eLetterAttachType.PremiumSimulationTicket:
			P3GameMgr.Instance.iBattleSimulationTicket2	+= letter.iLetterAttachValue;

			_recvItems.iRecvCount ++;
			_recvItems.iSimulationTicket2	+= letter.iLetterAttachValue;
			break;

		case eLetterAttachType.SP:
			P3GameMgr.Instance.UpdateSP(P3GameMgr.Instance.iSP + letter.iLetterAttachValue, false);

			_recvItems.iRecvCount ++;
			_recvItems.iSP	+= letter.iLetterAttachValue;
			break;

		case eLetterAttachType.USP:
			Debug.LogError("구현필요");
			break;

		case eLetterAttachType.PP:
			P3GameMgr.Instance.UpdatePP(P3GameMgr.Instance.iPP + letter.iLetterAttachValue);

			_recvItems.iRecvCount ++;
			_recvItems.iPP	+= letter.iLetterAttachValue;
			break;

		case eLetterAttachType.InvenHeroSlot:
			Debug.LogError("구현필요");
			break;

		case eLetterAttachType.InvenItemSlot:
			Debug.LogError("구현필요");
			break;

		case eLetterAttachType.SuperBossKey:
			P3GameMgr.Instance.iSuperBossSummonKey	+= letter.iLetterAttachValue;

			_recvItems.iRecvCount ++;
			_recvItems.iSuperBossSummonKey	+= letter.iLetterAttachValue;
			break;

		case eLetterAttachType.AbyssDungeonTicket:
			P3GameMgr.Instance.waveDungeonMgr.iWaveDungeonKey	+= letter.iLetterAttachValue;

			_recvItems.iRecvCount ++;
			_recvItems.iAbyssDungeonTicket	+= letter.iLetterAttachValue;
			break;

		case eLetterAttachType.CP:
			P3GameMgr.Instance.UpdateCP(P3GameMgr.Instance.iCP + letter.iLetterAttachValue);

			_recvItems.iRecvCount ++;
			_recvItems.iCP	+= letter.iLetterAttachValue;
			break;

		case eLetterAttachType.ChangeEtherTicket:
			P3GameMgr.Instance.iChangeEtherTicket	+= letter.iLetterAttachValue;

			_recvItems.iRecvCount ++;
			_recvItems.iChangeEtherTicket	+= letter.iLetterAttachValue;
			break;
		}

		// Deletes before the rebuild, so the taken letter is gone from the new rows.
		if(bSuccess) {
			P3GameMgr.Instance.letterBoxMgr.DeleteLetter(letter.iLetterSN);
			RecvLetterAttachmentComplete(letter.iLetterSN);
		}

		// A single take shows its result now; during a take-all the group caller shows one
		// summary.
		if(!_recvItems.bRecvAll) {
			ShowRecvResult();
		}
	}

	/// <summary>
	/// 메일 상자 첨부파일 받기 (다수히)
	/// </summary>
	void Proc_ResPostTakeGroup(List<long> listPostSN)
	{
		P3Letter letter	= null;

		foreach(long sn in listPostSN) {
			// Letters are keyed by the SN as a string; SNs no longer present are skipped.
			if(P3GameMgr.Instance.letterBoxMgr.dicLetters.TryGetValue(sn.ToString(), out letter)) {
				Proc_ResPostTake(letter);
			}
		}

		// One summary after all letters, then the same finish as the server path.
		ShowRecvResult();
		Proc_RecvAllLettersComplete();
	}
	#endregion 첨부 받기

	#region Network 처리

	/// <summary>
	/// Server reply for one letter: counts arrive as the new total (current_count), so each gain is
	/// total minus the client's old value, taken before the value is overwritten. Example: gold
	/// 1000, current_count 1500 gives iGold += 500.
	/// </summary>
	void NProc_ResPostTake(ResPostTake res)
	{
		if(res == null) {
			return;
		}

		// Deletes the letter the server reports, which may differ from _currRecvLetter.
		P3GameMgr.Instance.letterBoxMgr.DeleteLetter(res.post_sn);
		// ShowRecvResult uses this type to pick the hero summon view, the item summon view or the
		// summary.
		_recvItems.lastLetterAttachType	= res.type;

		P3Character character;
		RoomCharacterMgr roomCharacterMgr;
		int iGrade;

		switch(res.type) {
		case eLetterAttachType.DP:
			_recvItems.iRecvCount++;
			// DP gain is measured on the saved DP value, and both DP totals are then replaced from
			// the reply.
			_recvItems.iDP += (res.current_save_dp - P3GameMgr.Instance.iSAVEDP);
			P3GameMgr.Instance.UpdateDP(res.current_count);
			P3GameMgr.Instance.UpdateSaveDP(res.current_save_dp);
			break;
		case eLetterAttachType.BP:
			_recvItems.iRecvCount++;
			_recvItems.iBP += (res.current_count - P3GameMgr.Instance.iBP);
			P3GameMgr.Instance.UpdateBP(res.current_count);
			break;
		case eLetterAttachType.Gold:
			_recvItems.iRecvCount++;
			_recvItems.iGold += (res.current_count - P3GameMgr.Instance.iGold);
			P3GameMgr.Instance.UpdateGold(res.current_count);
			break;
		case eLetterAttachType.Jewel:
			_recvItems.iRecvCount++;
			_recvItems.iJewel += (res.current_count - P3GameMgr.Instance.iJewel);
			P3GameMgr.Instance.UpdateJewel(res.current_count);
			break;
		case eLetterAttachType.Material:
			// 첫 재료 구매 이벤트
			P3FlurryAnalytics.Instance.Friend(P3GameMgr.Instance.account.userLevel, 1, 0);

			_recvItems.iRecvCount++;
			// Gain is computed before the material total is overwritten; the order of these two
			// lines matters.
			_recvItems.aMaterials[res.code] += (res.current_count - P3GameMgr.Instance.aMaterials[res.code]);
			P3GameMgr.Instance.aMaterials[res.code]	= (ObscuredInt)res.current_count;

			// event 처리
			P3GlobalEventMgr.Instance.TryUpdateQuestProgress(eQuestReqType.ItemCount, Util.GetItemIndexByMaterialType((eMaterialType)res.code), P3GameMgr.Instance.aMaterials[res.code]);
			break;
		case eLetterAttachType.Item:
		case eLetterAttachType.ItemSummonStone:
			if(res.newItem != null) {
				// Adds the server item, then reads it back by SN so the result view shows the
				// inventory's copy.
				P3GameMgr.Instance.invenMgr.NProc_AddItem(res.newItem);
				// event 처리
				P3GlobalEventMgr.Instance.TryUpdateQuestProgress(eQuestReqType.ItemCount, res.newItem.code, res.newItem.count);
				_recvItems.iRecvCount++;
				_recvItems.listItems.Add(P3GameMgr.Instance.invenMgr.GetItem(res.newItem.sn));
			}
			break;
		case eLetterAttachType.Hero:
		case eLetterAttachType.SummonStone:
		case eLetterAttachType.SoulSummonStone:
		case eLetterAttachType.EtherSummonStone:
		case eLetterAttachType.HeroChoice:
			if(res.newHero != null) {
				// Registers the hero first, so the dictionary lookup by SN string can find it.
				P3GameMgr.Instance.NProc_Character(res.newHero, true);
				character	= P3GameMgr.Instance.dicCharacters[res.newHero.sn.ToString()];
				if(character != null) {
					_recvItems.iRecvCount++;
					_recvItems.listHeros.Add(character);
				}

				if(P3GlobalDatas.bShowPartyMemberOnlyInRoom) {
					// server 에서 먼저 처리 되고 나중에 응답이 왔을때 처리 하지 않는다.
				} else {
					if(character != null) {
						if(P3GlobalDatas.scriptPanelRoomMgr != null) {
							P3GlobalDatas.scriptPanelRoomMgr.AddNewRoomCharacter(character, false);
							roomCharacterMgr	= P3GlobalDatas.scriptPanelRoomMgr.GetRoomCharacterMgr(character.iSN);
							roomCharacterMgr.AniObjectToMgr();
						}
						P3GlobalDatas.currSelectedCharacter	= character;
					}
				}
			}
			break;
		case eLetterAttachType.Element:
			_recvItems.iRecvCount++;
			_recvItems.aElements[res.code] += (res.current_count - P3GameMgr.Instance.aElements[res.code]);
			P3GameMgr.Instance.aElements[res.code]	= (ObscuredInt)res.current_count;

			P3GlobalEventMgr.Instance.TryUpdateQuestProgress(eQuestReqType.ItemCount, Util.GetItemIndexByElementType((eElement)res.code), P3GameMgr.Instance.aElements[res.code]);
			break;
		case eLetterAttachType.HeroEnchantStone:
			iGrade	= Util.GetHeroEnchantStoneGradeByItemIndex(res.code);
			_recvItems.iRecvCount++;
			// Enchant stones are stored by grade, converted from the item index in res.code.
			_recvItems.aHeroEnchantStone[iGrade] += (res.current_count - P3GameMgr.Instance.aHeroEnchantStones[iGrade]);
			P3GameMgr.Instance.aHeroEnchantStones[iGrade]	= (ObscuredInt)res.current_count;
			break;
		case eLetterAttachType.SimulationTicket:
			_recvItems.iRecvCount++;
			_recvItems.iSimulationTicket += (res.current_count - P3GameMgr.Instance.iBattleSimulationTicket);
			P3GameMgr.Instance.iBattleSimulationTicket	= (ObscuredInt)res.current_count;
			break;
		case eLetterAttachType.GoldBoost:
			_recvItems.iRecvCount++;
			// Boost hours come from the expiry minus server time now, rounded up by one if minutes
			// remain: 2 h 15 m gives 3.
			TimeSpan ts	= new System.DateTime(res.gold_boost_expire_time) - Util.GetDateTimeNowByServer();
			_recvItems.iGoldBoost_Hour	+= ts.Hours + (ts.Minutes > 0 ? 1 : 0);
			P3GameMgr.Instance.iGoldBoostRate	= res.gold_boost;
			P3GameMgr.Instance.dtGoldBoostExpire	= new System.DateTime(res.gold_boost_expire_time);
			break;
		case eLetterAttachType.ExpBoost:
			_recvItems.iRecvCount++;
			TimeSpan ts2	= new System.DateTime(res.exp_boost_expire_time) - Util.GetDateTimeNowByServer();
			_recvItems.iExpBoost_Hour	+= ts2.Hours + (ts2.Minutes > 0 ? 1 : 0);
			P3GameMgr.Instance.iExpBoostRate	= res.exp_boost;
			P3GameMgr.Instance.dtExpBoostExpire	= new System.DateTime(res.exp_boost_expire_time);
			break;
		case eLetterAttachType.FixedCharge:
			_recvItems.iRecvCount++;
			TimeSpan ts3	= new System.DateTime(res.fixed_charge_expire_time) - Util.GetDateTimeNowByServer();
			// Days, plus one when any hours remain: 6 d 3 h gives 7.
			_recvItems.iFixedCharge_Day	+= ts3.Days + (ts3.Hours > 0 ? 1 : 0);
			P3GameMgr.Instance.dtFixedChargeExpire	= new System.DateTime(res.fixed_charge_expire_time);
			P3GameMgr.Instance.iFixedChargeCount	= res.fixed_charge_count;
			// Refreshes the fixed-charge table data after the expiry and count are stored.
			P3GameMgr.Instance.SetFixedChargeTableInfo();
			break;
		case eLetterAttachType.OnlyMsg:
			break;
		case eLetterAttachType.ChangeNick:
			_recvItems.iRecvCount++;
			// Flag comes from the reply; the top info on the main room is refreshed if it exists.
			P3GameMgr.Instance.account.userNickNameChange	= res.is_nick_change;
			// 메인에 진행 중 정보 표시 부분 갱신
			if(P3GlobalDatas.scriptUIMainRoomTopInfoMgr != null) {
				P3GlobalDatas.scriptUIMainRoomTopInfoMgr.UpdateChangeNickInfo();
			}
			break;
		case eLetterAttachType.PremiumSimulationTicket:
			_recvItems.iRecvCount++;
			_recvItems.iSimulationTicket2 += (res.current_count - P3GameMgr.Instance.iBattleSimulationTicket2);
			P3GameMgr.Instance.iBattleSimulationTicket2	= (ObscuredInt)res.current_count;
			break;
		case eLetterAttachType.SP:
			_recvItems.iRecvCount++;
			_recvItems.iSP += (res.current_count - P3GameMgr.Instance.iSP);
			P3GameMgr.Instance.UpdateSP(res.current_count, false);
			break;
		case eLetterAttachType.USP:
			Debug.LogError("구현필요");
			break;
		case eLetterAttachType.PP:
			_recvItems.iRecvCount++;
			_recvItems.iPP += (res.current_count - P3GameMgr.Instance.iPP);
			P3GameMgr.Instance.UpdatePP(res.current_count);
			break;
		case eLetterAttachType.InvenHeroSlot:
			_recvItems.iRecvCount++;
			// Slot gain is the new slot count minus the old one, then the count is replaced.
			_recvItems.iInvenHeroSlot += (res.current_count - P3GameMgr.Instance.iCurrentCharacterSlotCount);
			P3GameMgr.Instance.iCurrentCharacterSlotCount	= res.current_count;
			break;
		case eLetterAttachType.InvenItemSlot:
			_recvItems.iRecvCount++;
			_recvItems.iInvenItemSlot += (res.current_count - P3GameMgr.Instance.invenMgr.iMaxItemSlotCount);
			P3GameMgr.Instance.invenMgr.iMaxItemSlotCount	= res.current_count;
			break;
		case eLetterAttachType.SuperBossKey:
			_recvItems.iRecvCount++;
			_recvItems.iSuperBossSummonKey += (res.current_count - P3GameMgr.Instance.iSuperBossSummonKey);
			P3GameMgr.Instance.iSuperBossSummonKey	= (ObscuredInt)res.current_count;
			// Refreshes the boss-key display after the count changes.
			P3GlobalDatas.UpdateSuperBossCount();
			break;
		case eLetterAttachType.AbyssDungeonTicket:
			_recvItems.iRecvCount++;
			_recvItems.iAbyssDungeonTicket += (res.current_count - P3GameMgr.Instance.waveDungeonMgr.iWaveDungeonKey);
			P3GameMgr.Instance.waveDungeonMgr.iWaveDungeonKey	= (ObscuredInt)res.current_count;
			break;
		case eLetterAttachType.CP:
			_recvItems.iRecvCount++;
			_recvItems.iCP += (res.current_count - P3GameMgr.Instance.iCP);
			P3GameMgr.Instance.UpdateCP(res.current_count);
			break;
		case eLetterAttachType.ChangeEtherTicket:
			_recvItems.iRecvCount++;
			_recvItems.iChangeEtherTicket += (res.current_count - P3GameMgr.Instance.iChangeEtherTicket);
			P3GameMgr.Instance.iChangeEtherTicket	= (ObscuredInt)res.current_count;
			break;
		}

		// Rebuilds the rows and the main count after the letter has been deleted.
		RecvLetterAttachmentComplete(res.post_sn);

		// Message-only letters show nothing; nickname letters send the change request instead of a
		// result view; the rest show their gain.
		if(res.type == eLetterAttachType.OnlyMsg) {
		} else if(res.type == eLetterAttachType.ChangeNick) {
			// 애로우 주문, 닉네임 변경 변경 요청
			P3GlobalEventMgr.Instance.NSend_ReqChangeNick();
		} else {
			ShowRecvResult();
		}

		//튜토리얼중이었으면 - 메일받기에서 받은 아이템 결과까지 확인or 닫기 했으면 다음 튜토리얼 실행
		if(PanelTutorialMgr.isRunning && PanelTutorialMgr.currTutorialType == eTutorialType.RecvChapterClear)
		{
			//서버에 튜토리얼 진행완료 보고
			P3TutorialMgr.SetTutorialTypeFlag(eTutorialType.RecvChapterClear);

			//다음 튜토리얼 실행요청
			PanelTutorialMgr.Instance.CallTutorialContinue();
		}
	}

	/// <summary>
	/// 메일 상자 첨부파일 받기 (다수히)
	/// </summary>
	void NProc_ResPostTakeGroup(ResPostTakeGroup res)
	{
		// Server reply for a take-all: gains and new totals per resource, plus the taken SNs.
		if(res == null) {
			return;
		}

		// 첨부 파일 정리
		foreach(long sn in res.post_sn) {
			// Each listed SN is deleted and counted, so iRecvCount equals the number of letters
			// taken.
			P3GameMgr.Instance.letterBoxMgr.DeleteLetter(sn);
			_recvItems.iRecvCount++;
		}

		// _None makes ShowRecvResult use the summary view rather than a summon view.
		_recvItems.lastLetterAttachType	= eLetterAttachType._None;

		// 화폐
		if(res.gain_gold > 0) {
			// Assigned, not added: the group reply carries the whole gain of the batch.
			_recvItems.iGold	= res.gain_gold;
			P3GameMgr.Instance.UpdateGold(res.current_gold);
		}

		if(res.gain_cash > 0) {
			_recvItems.iJewel	= res.gain_cash;
			P3GameMgr.Instance.UpdateJewel(res.current_cash);
		}

		if(res.gain_simulation_ticket > 0) {
			_recvItems.iSimulationTicket	= res.gain_simulation_ticket;
			P3GameMgr.Instance.iBattleSimulationTicket	= res.current_simulation_ticket;
		}

		// 원소
		for(int i=1; i<res.gainElement.Count; ++i) {
			// Index 0 is skipped by starting the loop at 1; only entries with a gain above 0
			// change state.
			if(res.gainElement[i] > 0) {
				// 첫 원소 구매 이벤트
				P3FlurryAnalytics.Instance.Friend(P3GameMgr.Instance.account.userLevel, res.gainElement[i], 0);

				_recvItems.aElements[i]	= res.gainElement[i];
				// Totals come from currentElement at the same index as gainElement.
				P3GameMgr.Instance.aElements[i]	= (ObscuredInt)res.currentElement[i];

				// event 처리
				P3GlobalEventMgr.Instance.TryUpdateQuestProgress(eQuestReqType.ItemCount, Util.GetItemIndexByElementType((eElement)i), P3GameMgr.Instance.aElements[i]);
			}
		}

		// 재료
		for(int i=1; i<res.gainMaterial.Count; ++i) {
			if(res.gainMaterial[i] > 0) {
				// Materials follow the same pattern: the gain is stored, then the total is
				// replaced from the reply.
				_recvItems.aMaterials[i]		= res.gainMaterial[i];
				P3GameMgr.Instance.aMaterials[i]= (ObscuredInt)res.currentMaterial[i];

				// event 처리
				P3GlobalEventMgr.Instance.TryUpdateQuestProgress(eQuestReqType.ItemCount, Util.GetItemIndexByMaterialType((eMaterialType)i), P3GameMgr.Instance.aMaterials[i]);
			}
		}

		// 강화석
		for(int i=1; i<res.gain_enchant_stone.Count; ++i) {
			if(res.gain_enchant_stone[i] > 0) {
				// Enchant stones here are indexed directly, without the grade conversion used for
				// single takes.
				_recvItems.aHeroEnchantStone[i]				= res.gain_enchant_stone[i];
				P3GameMgr.Instance.aHeroEnchantStones[i]	= (ObscuredInt)res.current_enchant_stone[i];
			}
		}

		// 영웅
		foreach(Hero hero in res.reward_hero) {
			// Null entries are skipped; each hero is registered, then read back by SN string.
			if(hero == null) {
				continue;
			}

			P3GameMgr.Instance.NProc_Character(hero, true);
			P3Character character	= P3GameMgr.Instance.dicCharacters[hero.sn.ToString()];
			if(character != null) {
				_recvItems.listHeros.Add(character);
			}
		}

		// 아이템
		foreach(dralelor.Item item in res.reward_item) {
			// Null items are skipped; each item is added, reported to quests, then read back by
			// SN.
			if(item == null) {
				continue;
			}

			P3GameMgr.Instance.invenMgr.NProc_AddItem(item);
			// event 처리
			P3GlobalEventMgr.Instance.TryUpdateQuestProgress(eQuestReqType.ItemCount, item.code, item.count);
			_recvItems.listItems.Add(P3GameMgr.Instance.invenMgr.GetItem(item.sn));
		}

		if(res.gain_save_dp > 0) {
			_recvItems.iDP = res.gain_save_dp;
			// Only when saved DP was gained are both DP totals replaced.
			P3GameMgr.Instance.UpdateDP(res.current_dp);
			P3GameMgr.Instance.UpdateSaveDP(res.current_save_dp);
		}

		if(res.gain_bp > 0) {
			_recvItems.iBP = res.gain_bp;
			P3GameMgr.Instance.UpdateBP(res.current_bp);
		}

		if(res.gain_premium_simulation_ticket > 0) {
			_recvItems.iSimulationTicket2	= res.gain_premium_simulation_ticket;
			P3GameMgr.Instance.iBattleSimulationTicket2	= res.current_premium_simulation_ticket;
		}

		if(res.gain_sp > 0) {
			_recvItems.iSP = res.gain_sp;
			P3GameMgr.Instance.UpdateSP(res.current_sp, false);
		}

		if(res.gain_usp > 0) {
			_recvItems.iUSP = res.current_usp;
		}

		if(res.gain_pvp_point > 0) {
			_recvItems.iPP = res.gain_pvp_point;
			P3GameMgr.Instance.UpdatePP(res.current_pvp_point);
		}

		if(res.gain_boss_key > 0) {
			_recvItems.iSuperBossSummonKey = res.gain_boss_key;
			P3GameMgr.Instance.iSuperBossSummonKey	= res.current_boss_key;
		}

		if(res.gain_abyss_dungeon_ticket > 0) {
			_recvItems.iAbyssDungeonTicket = res.gain_abyss_dungeon_ticket;
			// The wave info on the main room top bar is refreshed when that panel exists.
			P3GameMgr.Instance.waveDungeonMgr.iWaveDungeonKey	= res.current_abyss_dungeon_ticket;

			// 메인에 진행 중 정보 표시 부분 갱신
			if(P3GlobalDatas.scriptUIMainRoomTopInfoMgr != null) {
				P3GlobalDatas.scriptUIMainRoomTopInfoMgr.UpdateWaveInfo();
			}
		}

		if(res.gain_cp > 0) {
			_recvItems.iCP = res.gain_cp;
			P3GameMgr.Instance.UpdateCP(res.current_cp);
		}

		if(res.gain_change_ether_ticket > 0) {
			_recvItems.iChangeEtherTicket = res.gain_change_ether_ticket;
			P3GameMgr.Instance.iChangeEtherTicket	= res.current_change_ether_ticket;
		}

		// Shows the summary first, then releases input and rebuilds or re-requests the list.
		ShowRecvResult();
		Proc_RecvAllLettersComplete();
	} 

	void ShowRecvResult()
	{
		// Nothing happens when nothing was gained, unless a take-all found no letters.
		if(_recvItems.iRecvCount > 0){
			//편지 타입별 처리
			if(_recvItems.lastLetterAttachType == eLetterAttachType.SummonStone || 
					_recvItems.lastLetterAttachType == eLetterAttachType.EtherSummonStone || 
					_recvItems.lastLetterAttachType == eLetterAttachType.SoulSummonStone || 
					_recvItems.lastLetterAttachType == eLetterAttachType.HeroChoice)
			{
				// 소환석
				if(!scriptMainSceneHeroSummonMgr.gameObject.activeSelf) {
					scriptMainSceneHeroSummonMgr.gameObject.SetActive(true);
				}
				// Summon view shows the first hero in the list.
				scriptMainSceneHeroSummonMgr.Init(_recvItems.listHeros[0]);
			} 
			else if(_recvItems.lastLetterAttachType == eLetterAttachType.ItemSummonStone) 
			{
				// 아이템 소환석
				if(!scriptMainSceneItemSummonMgr.gameObject.activeSelf) {
					scriptMainSceneItemSummonMgr.gameObject.SetActive(true);
				}
				// Item summon view shows the first item gained.
				scriptMainSceneItemSummonMgr.Init(_recvItems.listItems[0]);
			} 
			else 
			{
				// Summary panel calls back HideRecvAllResultComplete on this gameObject when it is
				// hidden.
				scriptSystemMessagePanelMgr.InitForLetterRecvAllResult(_recvItems, gameObject, "HideRecvAllResultComplete");
			
				if(PanelTutorialMgr.isRunning && PanelTutorialMgr.currTutorialType == eTutorialType.RecvLetter)
				{
					//서버에 튜토리얼 진행완료 보고
					PanelTutorialMgr.Instance.SetTutorialTypeFlagAndSendToServer(eTutorialType.RecvLetter);

					//편지 받았으니 다음 튜토리얼 실행요청
					PanelTutorialMgr.Instance.CallTutorialContinue();
				}
			}
		} 
		else if(_recvItems.bRecvAll) 
		{
			// Only the take-all path reaches this; a single take that gained nothing shows
			// nothing.
			_SMMgr.ShowMessage(Util.NSL("편지 받기"), Util.NSL("모두 받기로 받을 수 있는 편지가 없습니다."), _SMMgr.gameObject, "CloseMessage");
		}
	}

	/// <summary>
	/// Callback named for the summary panel; closing the summary needs no further step here.
	/// </summary>
	void HideRecvAllResultComplete()
	{
	}

	#endregion Network 처리

	/// <summary>
	/// Recvs the notice.
	/// </summary>
	/// <param name="response">Response.</param>
	public void RecvEvent(OperationResponse response)
	{
		// Parameter 1 holds the serialized payload and parameter 2 the protocol code used for
		// dispatch.
		MemoryStream ms	= new MemoryStream((byte[])response.Parameters[(byte)1]);
		ResPostList resPostList;
		ResPostTake resPostTake;
		ResPostTakeGroup resPostTakeGroup;
		string strErrorInfo;

		switch((int)response.Parameters[(byte)2]) {
		case 53:		// RES_POST_LIST
			resPostList	= P3ProtoBufSerializer.Deserialize<ResPostList>(ms);
			Debug.Log("RES_POST_LIST result =[" + resPostList.result + "]");
			// On success the manager merges the page, then either the first-page or the
			// further-page completion runs.
			if(resPostList.result == ResPostList.ResultCode.SUCCESS) {
				P3GameMgr.Instance.letterBoxMgr.NProc_RecvLetterList(resPostList);
				P3GlobalDatas.UpdateLetter();

				if(_isFirstRecvLetterList) {
					_isFirstRecvLetterList	= false;
					LetterListRecvComplete();
				} else {
					RecvMoreListComplete();
				}
			} else {
				// Result codes not listed leave the detail text empty; the error title is still
				// shown.
				strErrorInfo	= string.Empty;
				switch(resPostList.result) {
				case ResPostList.ResultCode.FAIL:
					strErrorInfo	= Util.NSL("알려지지 않은 문제가 발생했습니다.");
					break;
				}

				P3GlobalEventMgr.Instance.ShowNetworkErrorMessage(Util.NSL("편지 리스트 받기 실패"), strErrorInfo);
			}

			break;
		case 54:		// RES_POST_TAKE
			resPostTake	= P3ProtoBufSerializer.Deserialize<ResPostTake>(ms);
			Debug.Log("RES_POST_TAKE result =[" + resPostTake.result + "]");
			if(resPostTake.result == ResPostTake.ResultCode.SUCCESS) {
				// A mismatch is only logged; NProc_ResPostTake still uses the SN from the reply.
				if(_currRecvLetter.iLetterSN != resPostTake.post_sn) {
					Debug.Log("@@@ RES_POST_TAKE. _currSelectedLetter.iLetterSN != res.post_sn");
				}

				Debug.Log(string.Format("NRecv ResPostTake. {0} : {1} : {2} : {3} : {4}", resPostTake.post_sn, resPostTake.type, resPostTake.code, resPostTake.count, resPostTake.current_count));

				NProc_ResPostTake(resPostTake);
			} else {
				strErrorInfo	= string.Empty;
				switch(resPostTake.result) {
				case ResPostTake.ResultCode.FAIL:
					strErrorInfo	= Util.NSL("알려지지 않은 문제가 발생했습니다.");
					break;
				case ResPostTake.ResultCode.NOT_FOUND_POST:
					strErrorInfo	= Util.NSL("편지를 찾을 수 없습니다.");
					break;
				case ResPostTake.ResultCode.NOT_ENOUGH_HERO_SLOT:
					strErrorInfo	= Util.NSL("영웅 슬롯이 부족합니다.");
					break;
				case ResPostTake.ResultCode.NOT_ENOUGH_ITEM_SLOT:
					strErrorInfo	= Util.NSL("가방에 빈 공간이 부족합니다.");
					break;
				case ResPostTake.ResultCode.POST_ERROR2:
					strErrorInfo	= Util.NSL("이미 사용중인 상품입니다.");
					break;
				case ResPostTake.ResultCode.CHARGE_MAX_OVER:
					strErrorInfo	= Util.NSL("더 이상 구매할 수 없는 상품입니다.");
					break;
				case ResPostTake.ResultCode.NOT_CHARGE:
					strErrorInfo	= Util.NSL("더 이상 구매할 수 없는 상품입니다.");
					break;
				case ResPostTake.ResultCode.CP_MAX_OVER:
					strErrorInfo	= "CP_MAX_OVER";
					break;
				}

				P3GlobalEventMgr.Instance.ShowNetworkErrorMessage(Util.NSL("편지 첨부 받기 실패"), strErrorInfo);
				// Unblocks input on failure, since no completion path runs.
				PanelBorderMgr.Instance.BlockInput(false);
			}

			break;
		case 144:		// RES_POST_TAKE_GROUP
			resPostTakeGroup	= P3ProtoBufSerializer.Deserialize<ResPostTakeGroup>(ms);
			Debug.Log("RES_POST_TAKE_GROUP result =[" + resPostTakeGroup.result + "]");
			if(resPostTakeGroup.result == ResPostTakeGroup.ResultCode.SUCCESS) {
				Debug.Log(string.Format("NRecv ResPostTakeGroup. {0} ", resPostTakeGroup.post_sn.Count));

				NProc_ResPostTakeGroup(resPostTakeGroup);
			} else {
				strErrorInfo	= string.Empty;
				switch(resPostTakeGroup.result) {
				case ResPostTakeGroup.ResultCode.FAIL:
					strErrorInfo	= Util.NSL("알려지지 않은 문제가 발생했습니다.");
					break;
				case ResPostTakeGroup.ResultCode.ERROR2:
					strErrorInfo	= Util.NSL("테이블 데이터 오류입니다.");
					break;
				case ResPostTakeGroup.ResultCode.NOT_FOUND_POST:
					strErrorInfo	= Util.NSL("편지를 찾을 수 없습니다.");
					break;
				}

				P3GlobalEventMgr.Instance.ShowNetworkErrorMessage(Util.NSL("편지 첨부 받기 실패"), strErrorInfo);
				// Failed take-all: input is released here, because Proc_RecvAllLettersComplete
				// never runs.
				PanelBorderMgr.Instance.BlockInput(false);
			}
			break;

		default:
			// Unknown codes are logged and ignored.
			Debug.Log("Error : Unknown Protocol[" + (int)response.Parameters[(byte)2] + "]");
			break;
		}
	}
}
