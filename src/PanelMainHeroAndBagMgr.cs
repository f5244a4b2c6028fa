/*
 * Runs the main-scene panel with three tabs: heroes, equipment bag and a miscellaneous list of
 * currencies and materials. Each tab fills a UIScrollViewInfinite from game-manager data, and the
 * panel saves and restores each tab's scroll-bar value when it switches tabs, re-sorts or
 * rebuilds. Hero cards can be released one at a time through a slide-up popup, or in a group mode
 * that collects up to ten selected heroes. Items can be sold from the bag. Sell, release and slot
 * purchase each take either a server path, whose responses arrive through RecvEvent while the
 * panel is enabled, or an offline path that builds the result locally.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;		//미리 List 사용환경 구축해줌
using ExitGames.Client.Photon;
using System.IO;
using dralelor;

public class PanelMainHeroAndBagMgr : MonoBehaviour
{
	/// <summary>
	/// Tab ids double as array indices, so every per-tab array is sized by _End (4) and slot 0, for
	/// _None, stays unused.
	/// </summary>
	public enum eTabType
	{
		_None = 0,
		Hero,
		Bag,
		Etc,
		
		_End
	}

	/// <summary>
	/// Indexed by eTabType; UpdateTabButtons touches only indices Hero to Etc.
	/// </summary>
	public UIButton[] aScriptTabButton = new UIButton[(int)eTabType._End];
	public UILabel[] aScriptTabButtonLabels = new UILabel[(int)eTabType._End];

	public GameObject goButtonBack;
	public GameObject goButtonClose;
	
	public GameObject goInfoRoot;
	public UILabel labelCountName;
	public UILabel labelCount1;
	public UILabel labelCount2;
	public GameObject goButtonAddSlot;

	public UILabel labelCP;
	public UILabel labelEtherConvertTicket;
	
	public SystemMessagePanelMgr systemMessagePanelMgr;
	public GameObject goHeroUnsummonButtonRoot;

	public UIShopMessageMgr scriptUIShopMessageMgr;
	public GameObject goMultiUnsummonBottomRoot;
	
	/// <summary>
	/// Per-tab content roots; ProcessTabButton activates only the one for the current tab, starting
	/// from index 1.
	/// </summary>
	public GameObject[] aGoList = new GameObject[(int)eTabType._End];
	public UIScrollViewInfinite[] aScriptScrollView = new UIScrollViewInfinite[(int)eTabType._End];
	public UIEnterExitMgr scriptEnterExitMgr;

	public UISortButtonListMgr2 scriptUISortButtonListMgr2;
	
	private P3NetworkMgr _networkMgr = null;
	
	private SystemMsgMgr _SMMgr = null;
	private List<P3Character> _listHeros = new List<P3Character>();
	private eTabType _currTabType = eTabType._None;
	private List<P3Item> _listItems;
	/// <summary>
	/// Scroll-bar value saved per tab by BackupCurrentTabScrollValue and reapplied at the end of
	/// UpdateListContents, so switching tabs or rebuilding keeps the position.
	/// </summary>
	private float[] _aTabScrollValue = new float[(int)eTabType._End];

	/// <summary>
	/// True from Init until the first-frame coroutine finishes; it stops UpdateListContents from
	/// starting its own enter animation, so only InitComplete plays the first one.
	/// </summary>
	private bool _bIniting = false;
	
	private bool _bUnsummonGroupMode = false;
	/// <summary>
	/// Cap on group-release selections; the tenth hero can still be added, the eleventh is refused.
	/// </summary>
	private int _iMaxSelectCount = 10;
	/// <summary>
	/// Group-release selection keyed by hero serial, so clicking the same card twice removes it
	/// again; cleared whenever the mode changes and after a group release completes.
	/// </summary>
	private Dictionary<long,P3Character> _dicSelectHeros = new Dictionary<long, P3Character>();

	//---2014_08_28 상점(Add Slot)---
	private P3TIShop _tiShopForAddSlot;
	//------
	
	///////////////////////////////////////////////////////////////////////////////////////////////////
	void Awake()
	{
		_networkMgr = P3NetworkMgr.Instance;
		_SMMgr = SystemMsgMgr.Instance.Init();
	}
	
	///////////////////////////////////////////////////////////////////////////////////////////////////
	// MonoBehaviour Functions
	//
	
	void OnEnable()
	{
		// Registers RecvEvent for this panel's network object only while enabled; OnDisable passes
		// null, so responses that arrive while hidden do not reach this panel.
		if (_networkMgr != null) {
			_networkMgr.SetNetworkObject(eNetworkObjectType.MainScene_HeroAndBag, RecvEvent);
		}
	}
	
	void OnDisable()
	{
		if (_networkMgr != null) {
			_networkMgr.SetNetworkObject(eNetworkObjectType.MainScene_HeroAndBag, null);
		}
		
		// The scroll position must be saved before the lists are cleared, because clearing empties
		// the scroll view the value is read from.
		BackupCurrentTabScrollValue(_currTabType);
		ClearAllListContents ();

		// Init reads this value the next time the panel opens, so the panel reopens on the last
		// tab shown.
		P3GlobalDatas.currHeroAndBagTabType = _currTabType;
	}
	
	///////////////////////////////////////////////////////////////////////////////////////////////////
	// Global Functions
	//
	
	void OnClicked_CloseMessage()
	{
		_SMMgr.CloseMessage();
	}
	
	void OnClicked_Back()
	{
	}
	
	void OnClicked_Close()
	{
	}

	/// <summary>
	/// Called by the sort button list after a sort change; it passes false so the list rebuilds
	/// without replaying the enter animation.
	/// </summary>
	void OnClicked_SortButton()
	{
		BackupCurrentTabScrollValue(_currTabType);
		UpdateListContents (false);
	}

	/// <summary>
	/// Refreshes the header for the current tab: count and capacity for heroes or bag slots, plus
	/// convert points and ether tickets on the hero tab. The Etc tab hides the header.
	/// </summary>
	void UpdateInfos()
	{
		switch (_currTabType)
		{
		case eTabType.Hero:
			
			if (!goInfoRoot.activeSelf)
				goInfoRoot.SetActive(true);
			
			labelCountName.text = string.Format("{0} :", Util.NSL("영웅", string.Empty));
			labelCount1.text = P3GameMgr.Instance.dicCharacters.Count.ToString();
			labelCount2.text = string.Format("/{0}", P3GameMgr.Instance.iCurrentCharacterSlotCount);

			// The add-slot button shows only below a capacity of 200; for example, 190 shows it
			// and 200 hides it. OnClicked_AddSlot checks the same limit.
			if (P3GameMgr.Instance.iCurrentCharacterSlotCount >= 200)
			{
				if (goButtonAddSlot.activeSelf)
					goButtonAddSlot.SetActive(false);
			}
			else
			{
				if (!goButtonAddSlot.activeSelf)
					goButtonAddSlot.SetActive(true);
			}
			
			labelCP.text = string.Format("{0}/{1}", P3GameMgr.Instance.iCP, P3Constant.MAX_CONVERT_POINT);
			labelEtherConvertTicket.text = string.Format("{0}/{1}", P3GameMgr.Instance.iChangeEtherTicket, P3Constant.MAX_CHANGE_EHTER_TICKET_COUNT);
			
			break;
			
		case eTabType.Etc:
			
			if (goInfoRoot.activeSelf)
				goInfoRoot.SetActive(false);
			
			break;
			
		case eTabType.Bag:
			
			if (!goInfoRoot.activeSelf)
				goInfoRoot.SetActive(true);
			
			labelCountName.text = string.Format("{0} :", Util.NSL("개수", string.Empty));
			labelCount1.text = P3GameMgr.Instance.invenMgr.listItemSlots.Count.ToString();
			labelCount2.text = string.Format("/{0}", P3GameMgr.Instance.invenMgr.iMaxItemSlotCount);
			
			if (P3GameMgr.Instance.invenMgr.iMaxItemSlotCount >= 200)
			{
				if (goButtonAddSlot.activeSelf)
					goButtonAddSlot.SetActive(false);
			}
			else
			{
				if (!goButtonAddSlot.activeSelf)
					goButtonAddSlot.SetActive(true);
			}
			
			break;
		}
	}

	public void OnClicked_TabButton_Hero()
	{
		ProcessTabButton (eTabType.Hero);
	}

	public void OnClicked_TabButton_Bag()
	{
		ProcessTabButton (eTabType.Bag);
	}

	public void OnClicked_TabButton_Etc()
	{
		ProcessTabButton (eTabType.Etc);
	}

	/// <summary>
	/// Tab switch: saves the old tab's scroll value, clears every list and hides the release popup
	/// before changing _currTabType. The order matters because the backup reads the scroll view of
	/// the tab still current. Reselecting the current tab does nothing; InitComplete resets the tab
	/// to _None so its first call passes this check.
	/// </summary>
	private void ProcessTabButton(eTabType nextTabType)
	{
		if (_currTabType == nextTabType)
			return;

		BackupCurrentTabScrollValue(_currTabType);
		ClearAllListContents ();
		
		OnClicked_UnsummonButtonClose ();

		_currTabType = nextTabType;

		for (int tabIndex = 1; tabIndex < aGoList.Length; tabIndex++) 
		{
			if (tabIndex == (int)_currTabType) 
			{
				if( false == aGoList[tabIndex].activeSelf )
					aGoList[tabIndex].SetActive (true);
			} 
			else 
			{
				if( true == aGoList[tabIndex].activeSelf )
					aGoList[tabIndex].SetActive (false);
			}
		}

		switch (_currTabType)
		{
		case eTabType.Hero:
			if (!scriptUISortButtonListMgr2.gameObject.activeSelf)
				scriptUISortButtonListMgr2.gameObject.SetActive (true);
			
			scriptUISortButtonListMgr2.Init (eSortObjType.Hero, gameObject, "OnClicked_SortButton");
			
			// Entering the hero tab always leaves group-release mode and drops any selection.
			UpdateUnsummonGroupMode(false);
			break;

		case eTabType.Etc:
			if (scriptUISortButtonListMgr2.gameObject.activeSelf)
				scriptUISortButtonListMgr2.gameObject.SetActive (false);

			break;

		case eTabType.Bag:
			if (!scriptUISortButtonListMgr2.gameObject.activeSelf)
				scriptUISortButtonListMgr2.gameObject.SetActive (true);
			
			scriptUISortButtonListMgr2.Init (eSortObjType.EquipItem, gameObject, "OnClicked_SortButton");
			break;
		}

		UpdateTabButtons ();
		UpdateInfos ();
		UpdateListContents (true);
	}
	
	void OnClicked_HeroDetail()
	{
		// Unity SendMessage with DontRequireReceiver does nothing if the scene manager has no
		// matching method.
		if (P3GlobalDatas.scriptMainSceneMgr != null)
			P3GlobalDatas.scriptMainSceneMgr.gameObject.SendMessage("OnClicked_SubMenuButton_HeroDetail", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Slide on a hero card: records the card's character as the global selection used by
	/// OnClicked_Unsummon, then opens the release popup over the card.
	/// </summary>
	void OnSlideHeroCard(SlideEventSender slideEventSender)
	{
		GameObject goSenderOBJ = slideEventSender.gameObject;

		//---2014_08_22 소환해제, 연속 소환 해제 추가---
		P3GlobalDatas.currSelectedCharacter = goSenderOBJ.GetComponent<UIHeroCard01Mgr>().character;
		
		if (!goHeroUnsummonButtonRoot.activeSelf)
			goHeroUnsummonButtonRoot.SetActive(true);

		//카드 위치에 표시
		goHeroUnsummonButtonRoot.transform.position = new Vector3(goSenderOBJ.transform.position.x, goSenderOBJ.transform.position.y, goHeroUnsummonButtonRoot.transform.position.z);
		// The popup starts at zero scale and grows to full size in 0.25 s with an overshooting
		// ease. Ignoring time scale lets the animation run even when game time is scaled or
		// paused.
		goHeroUnsummonButtonRoot.transform.localScale = new Vector3(0f, 0f, 1f);
		
		iTween.ScaleTo(goHeroUnsummonButtonRoot.gameObject, iTween.Hash(
			"scale", Vector3.one,
			"time", 0.25f,
			"ignoretimescale", true,
			"easetype", iTween.EaseType.easeOutBack
			));
	}
	
	void OnClicked_UnsummonButtonClose()
	{
		if (goHeroUnsummonButtonRoot.activeSelf)
			goHeroUnsummonButtonRoot.SetActive(false);
	}

	//전체
	public void OnClicked_UnsummonGroupMode()
	{
		if (_bUnsummonGroupMode)
		{
			UpdateUnsummonGroupMode(false);
		}
		else
		{
			UpdateUnsummonGroupMode(true);
		}

		BackupCurrentTabScrollValue(_currTabType);
		ClearHeroContents();
		UpdateListContents(true);
		UpdateInfos();
		OnClicked_UnsummonButtonClose();
		P3GlobalDatas.currSelectedCharacter = null;
	}

	void UpdateUnsummonGroupMode(bool bMode)
	{
		_bUnsummonGroupMode = bMode;
		_dicSelectHeros.Clear();
		
		if (_bUnsummonGroupMode)
		{
			if (!goMultiUnsummonBottomRoot.activeSelf)
				goMultiUnsummonBottomRoot.SetActive(true);
		}
		else
		{
			if (goMultiUnsummonBottomRoot.activeSelf)
				goMultiUnsummonBottomRoot.SetActive(false);
		}
	}

	/// <summary>
	/// Card click in group mode. Party members are rejected and their card is unchecked if it shows
	/// checked. Other heroes toggle in the selection. At the cap, for example with 10 already
	/// chosen, the new hero is not added and its card is unchecked again, so the check marks match
	/// the dictionary.
	/// </summary>
	void OnClicked_HeroCardForUnsummonGroup(UIHeroCard01Mgr scriptSelectedHeroCardMgr)
	{
		Debug.Log("OnClicked_HeroCardForUnsummonGroup");
		P3Character character = scriptSelectedHeroCardMgr.GetCharacter();
		if (character == null)
			return;
		
		//파티 멤버면 패스
		if (P3GameMgr.Instance.partyListMgr.IsPartyMemeber(character.iSN))
		{
			if (scriptSelectedHeroCardMgr.IsChecked())
			{
				_SMMgr.ShowMessage(Util.NSL("소환해제"), Util.NSL("파티 중인 영웅은 소환 해제할 수 없습니다."), _SMMgr.gameObject, "CloseMessage");
				scriptSelectedHeroCardMgr.UpdateCheckMark(false);
			}
			
			return;
		}
		
		if (_dicSelectHeros.ContainsKey(character.iSN))
		{
			Debug.Log("OnClicked_HeroCardForUnsummonGroup. Remove : " + character.iSN);
			_dicSelectHeros.Remove(character.iSN);
		}
		else
		{
			Debug.Log("OnClicked_HeroCardForUnsummonGroup. Add : " + character.iSN);
			
			if (_dicSelectHeros.Count >= _iMaxSelectCount)
			{
				if (scriptSelectedHeroCardMgr.IsChecked())
				{
					_SMMgr.ShowMessage(Util.NSL("영웅 연속 소환 해제"), string.Format(Util.NSL("한번에 최대 {0}명의 영웅만 연속 소환 해제 가능합니다."), _iMaxSelectCount), gameObject,"OnClicked_CloseMessage");
					scriptSelectedHeroCardMgr.UpdateCheckMark(false);
				}
				return;
			}
			_dicSelectHeros.Add(character.iSN, character);
		}
	}

	/// <summary>
	/// First step of the group-release dialog chain. With an empty selection it only warns. If any
	/// selected hero has grade above 3, an extra confirmation comes first. Both routes end at
	/// OnClicked_UnsummonGroupCheckOK, which asks for the final confirmation with the hero count.
	/// </summary>
	public void OnClicked_UnsummonGroup()
	{
		if (_dicSelectHeros.Count == 0)
		{
			_SMMgr.ShowMessage(Util.NSL("연속 소환 해제"), Util.NSL("선택된 영웅이 없습니다."), gameObject, "OnClicked_CloseMessage");
			return;
		}

		bool bHighGradeHero = false;

		foreach (P3Character hero in _dicSelectHeros.Values)
		{
			if (hero.tiCharacter.grade > 3)
			{
				bHighGradeHero = true;
				break;
			}
		}

		if (bHighGradeHero)
		{
			_SMMgr.ShowMessage(Util.NSL("연속 소환 해제"), Util.NSL("3등급 이상의 영웅이 포함되어 있습니다.\n계속하시겠습니까?"), gameObject, "OnClicked_UnsummonGroupCheckOK", "OnClicked_CloseMessage");
		}
		else
		{
			OnClicked_UnsummonGroupCheckOK();
		}
	}
	
	void OnClicked_UnsummonGroupCheckOK()
	{
		// Closes the grade warning, if shown, before opening the count confirmation; when called
		// directly the close runs with no warning open.
		_SMMgr.CloseMessage();

		_SMMgr.ShowMessage(Util.NSL("영웅 연속 소환 해제"), string.Format(Util.NSL("{0}명의 영웅을 연속 소환 해제하시겠습니까?\n\n(소환해제로 골드, 정수, 영혼, 강화석 획득 가능)"),_dicSelectHeros.Count), gameObject,"OnClicked_UnsummonGroupOk", "OnClicked_CloseMessage");
	}

	/// <summary>
	/// Final confirm. Online, it sends every selected serial and waits for RES_HERO_OUT_GROUP.
	/// Offline, it builds a response by hand with a fixed 100 gold and processes it at once.
	/// </summary>
	void OnClicked_UnsummonGroupOk()
	{
		_SMMgr.CloseMessage();
		
		if( P3GlobalDatas.bUseServer ) 
		{
			_networkMgr.controller.ReqHeroOutGroup(_dicSelectHeros);
		}
		else
		{
			//[오프라인]
			_SMMgr.ShowMessage(Util.NSL("알림"), Util.NSL("오프라인에서는 100골드만 획득합니다."), _SMMgr.gameObject, "CloseMessage");

			ResHeroOutGroup res = new ResHeroOutGroup();
			
			foreach (long iSN in _dicSelectHeros.Keys){
				// A zero serial, which the tutorial's placeholder hero is given, ends the offline
				// path before any response is built or processed.
				if (iSN == 0)
					return;
				
				res.hero_sn.Add(iSN);
			}

			res.gain_gold = 100;
			res.current_gold = P3GameMgr.Instance.iGold + 100;
			
			NProc_UnsummonGroupComplete(res);
		}
	}

	/// <summary>
	/// Shared end of group release for server and offline results. The game manager applies the
	/// result and fills the reward list and the limit flag, the result panel shows them, and the
	/// hero list, header and selection state are rebuilt.
	/// </summary>
	private void NProc_UnsummonGroupComplete(ResHeroOutGroup res)
	{
		var reports = new List<P3BattleBoxReward>();
		bool bAllExcessLimit = false;
		P3GameMgr.Instance.NProc_UnsummonGroupComplete(res, ref reports, ref bAllExcessLimit);
		systemMessagePanelMgr.InitForUnsummonGroupResult(res.hero_sn.Count, reports, bAllExcessLimit, this.gameObject, "ShowUnsummonResultComplete");

		//UI, 기타 처리
		BackupCurrentTabScrollValue(_currTabType);
		ClearHeroContents();
		UpdateListContents(true);
		UpdateInfos();
		OnClicked_UnsummonButtonClose();
		P3GlobalDatas.currSelectedCharacter = null;
		_dicSelectHeros.Clear();
	}
	
	void OnClicked_ItemSell(P3Item item)
	{
		// Etc entries are shown even at a count of zero (ticket and CP are always added), so
		// zero-count ones are ignored here.
		if (item == null || ((_currTabType == eTabType.Etc) && item.iCount == 0) )
			return;
		
		_SMMgr.ShowItemMessage(Util.NSL("판매하기"), Util.NSL("판매하시겠습니까?"), item, eShopMode.Sell, gameObject, "OnClicked_Sell", "OnClicked_CloseMessage");
	}
	
	/// <summary>
	/// Confirmation callback; it stops if the message manager reports the message was not closed.
	/// Stackable items get a quantity prompt before selling, and other items sell at once.
	/// </summary>
	private void OnClicked_Sell(P3Item item)
	{
		if (!_SMMgr.CloseMessage())
			return;
		
		if (P3Item.IsStackableItem(item))
		{
			_SMMgr.ShowItemStackMessage(Util.NSL("판매하기"), item, eShopMode.Sell, gameObject, "OnClicked_ItemCountConfirm", "OnClicked_CloseMessage");
		}
		else
		{
			ProcItemSell(item);
		}
	}
	
	void OnClicked_ItemCountConfirm(P3Item item)
	{
		Debug.Log(string.Format("OnClicked_ItemCountConfirm : {0},{1}", item.iIndex, item.iCount));
		
		if (!SystemMsgMgr.Instance.CloseMessage())
			return;
		
		ProcItemSell(item);
	}
	
	/// <summary>
	/// Online, sends index, count and serial and waits for RES_SHOP_SELL. Offline, it updates local
	/// state directly: elements and materials reduce their counter arrays by the sold count, and
	/// other items go through inventory removal. A failed removal shows an error and gives no gold.
	/// </summary>
	private void ProcItemSell(P3Item item)
	{
		BackupCurrentTabScrollValue(_currTabType);
		
		if( P3GlobalDatas.bUseServer )
		{
			_networkMgr.controller.ReqShopSell((int)item.iIndex, item.iCount, item.iSN);
		}
		else
		{
			eItemType res = (eItemType)Util.Decrypt(item.tiItem.item_type);
			
			
			//에테르, 재료는 그냥 스텍개념으로 갯수만 줄여준다.
			switch (res)
			{
			case eItemType.Element:
				P3GameMgr.Instance.aElements[(int)Util.GetElementTypeByItemIndex(item.iIndex)] -= item.iCount;
				break;
			case eItemType.Material:
				P3GameMgr.Instance.aMaterials[(int)Util.GetMaterialTypeByItemIndex(item.iIndex)] -= item.iCount;
				break;
			default:
				//inven 프로세스로 연결해준다.
				if (!P3GameMgr.Instance.invenMgr.RemoveItem(item))
				{
					_SMMgr.ShowMessage(Util.NSL("아이템 판매 실패"),Util.NSL("아이템 판매가 실패하였습니다."),gameObject,"OnClicked_CloseMessage");
					return;
				}
				break;
			}

			// Gold is added only for a positive sale value, so the gold display refreshes only
			// when gold changed.
			int iGold = P3Item.GetTotalSellGold(item);
			if (iGold > 0)
			{
				P3GameMgr.Instance.iGold += iGold;
				P3GlobalDatas.UpdateGold();
			}

			//물약 판매시 갯수를 다시 갱신
			if( null != P3GameMgr.Instance.equipPotionItem && item.iIndex == P3GameMgr.Instance.equipPotionItem.iIndex)
				P3GameMgr.Instance.equipPotionItem.iCount = (int)P3GameMgr.Instance.invenMgr.GetStackableItemTotalCount( P3GameMgr.Instance.equipPotionItem.iIndex );
			
			_SMMgr.ShowMessage(Util.NSL("아이템 판매 완료"),Util.NSL("아이템 판매가 완료되었습니다."),gameObject,"OnClicked_CloseMessage");

			UpdateInfos();
			UpdateListContents(false);
		}
	}
	
	/// <summary>
	/// Server sell result. Gold is set to the server's current_gold, not increased, and each
	/// returned item is removed from the inventory. A failed removal is only logged.
	/// </summary>
	private void NProc_ItemSell(ResShopSell res)
	{
		if (res.gain_gold > 0)
		{
			P3GameMgr.Instance.iGold = res.current_gold;
			P3GlobalDatas.UpdateGold();
		} 

		int iCode = 0;
		for (int i = 0; i < res.item.Count; i++) 
		{
			// After the loop iCode holds the last returned item's code, and only that code is
			// checked against the equipped potion below.
			iCode = res.item[i].code;

				if (!P3GameMgr.Instance.invenMgr.NProc_RemoveItem(res.item[i]))
				{
					Debug.Log("@@@ NProc_ItemSell : NProc_RemoveItem fail!");
				}
		}
			
		//물약 판매시 갯수를 다시 갱신
		if( null != P3GameMgr.Instance.equipPotionItem && iCode == P3GameMgr.Instance.equipPotionItem.iIndex)
			P3GameMgr.Instance.equipPotionItem.iCount = P3GameMgr.Instance.invenMgr.GetStackableItemTotalCount(P3GameMgr.Instance.equipPotionItem.iIndex);
		
		_SMMgr.ShowMessage(Util.NSL("아이템 판매 완료"),Util.NSL("아이템 판매가 완료되었습니다."),gameObject,"OnClicked_CloseMessage");

		UpdateInfos();
		UpdateListContents(false);
	}
	
	public void OnClicked_CPHelp()
	{
		// Row 504 is the item index the Etc tab uses for its CP entry; nothing is shown if the
		// table has no such row.
		var itemInfo = (P3TIItem)P3TableMgr.Instance.GetData(eTableType.Item, 504);
		if (itemInfo != null)
			_SMMgr.ShowMessage(itemInfo.NSL_name(), itemInfo.NSL_description(), gameObject, "OnClicked_CloseMessage");
	}
	
	public void OnClicked_EtherConvertTicketHelp()
	{
		// Row 503 matches the ether conversion ticket entry built in the Etc tab.
		var itemInfo = (P3TIItem)P3TableMgr.Instance.GetData(eTableType.Item, 503);
		if (itemInfo != null)
			_SMMgr.ShowMessage(itemInfo.NSL_name(), itemInfo.NSL_description(), gameObject, "OnClicked_CloseMessage");

	}
	
	//소환해제
	void OnClicked_Unsummon()
	{
		if (P3GlobalDatas.currSelectedCharacter == null)
			 return;
		
		//파티 멤버면 패스
		if (P3GameMgr.Instance.partyListMgr.IsPartyMemeber(P3GlobalDatas.currSelectedCharacter.iSN))
		{
			_SMMgr.ShowMessage(Util.NSL("소환해제"), Util.NSL("파티 중인 영웅은 소환 해제할 수 없습니다."), _SMMgr.gameObject, "CloseMessage");
			return;
		}
		
		//3등급 이상
		if (P3GlobalDatas.currSelectedCharacter.tiCharacter.grade > 3)
		{
			_SMMgr.ShowMessage(Util.NSL("소환해제"), Util.NSL("3등급 이상의 영웅입니다.\n계속하시겠습니까?"), gameObject, "OnClicked_UnsummonCheckOK", "OnClicked_CloseMessage");
			return;
		}
		
		//1,2등급 & 3등급이상 체크 통과하면 확인메시지 표시
		OnClicked_UnsummonCheckOK();
	}
	
	void OnClicked_UnsummonCheckOK()
	{
		_SMMgr.CloseMessage();

		// The hero's full name gets a Korean object particle through Util.JOSA before it is put
		// into the message.
		_SMMgr.ShowMessage(Util.NSL("소환해제"), string.Format(Util.NSL("{0} 소환 해제하시겠습니까?\n\n(소환해제로 골드, 정수, 영혼, 강화석 획득 가능)"), Util.JOSA(P3String.GetCharacterFullName(P3GlobalDatas.currSelectedCharacter), "를", true), P3GlobalDatas.currSelectedCharacter.tiCharacter.sell_price), gameObject, "OnClicked_UnsummonOk", "OnClicked_CloseMessage");
	}
	
	/// <summary>
	/// Online, it sends the selected serial and waits for RES_HERO_OUT. Offline, it builds the
	/// response locally with a fixed 100 gold.
	/// </summary>
	void OnClicked_UnsummonOk()
	{
		_SMMgr.CloseMessage();
		
		if( P3GlobalDatas.bUseServer ) 
		{
			_networkMgr.controller.ReqHeroOut(P3GlobalDatas.currSelectedCharacter.iSN);
		}
		else
		{
			//[오프라인]
			_SMMgr.ShowMessage(Util.NSL("알림"), Util.NSL("오프라인에서는 100골드만 획득합니다."), _SMMgr.gameObject, "CloseMessage");

			ResHeroOut res = new ResHeroOut();
			res.hero_sn = P3GlobalDatas.currSelectedCharacter.iSN;
			res.gain_gold = 100;
			res.current_gold = P3GameMgr.Instance.iGold + 100;
			
			NProc_UnsummonComplete(res);
		}
	}

	/// <summary>
	/// The global selection is still read here for the result panel, so it must be cleared only
	/// after the panel call. The result panel appears only when the game manager returns a reward
	/// type other than _None.
	/// </summary>
	private void NProc_UnsummonComplete(ResHeroOut res)
	{
		var report = new P3BattleBoxReward();
		bool bExcessLimit = false;

		P3GameMgr.Instance.NProc_UnsummonComplete(res, ref report, ref bExcessLimit);
		if (report.battleRewardType != eBattleRewardType._None) {
			systemMessagePanelMgr.InitForUnsummonResult (P3GlobalDatas.currSelectedCharacter, report, bExcessLimit, gameObject, "ShowUnsummonResultComplete");
		}

		//UI, 기타 처리
		BackupCurrentTabScrollValue(_currTabType);
		ClearHeroContents();
		UpdateListContents(true);
		UpdateInfos();
		OnClicked_UnsummonButtonClose();
		P3GlobalDatas.currSelectedCharacter = null;
	}
	
	///////////////////////////////////////////////////////////////////////////////////////////////////
	// Privates
	//
	
	/// Clear
	/// param : TabType
	private void ClearAllListContents()
	{
		ClearHeroContents();
		ClearItemContents();
	}
	
	/// <summary>
	/// Each cleared object goes through the callback, which strips the components
	/// UpdateListContents added so the object no longer carries them after removal.
	/// </summary>
	private void ClearHeroContents()
	{
		aScriptScrollView[(int)eTabType.Hero].RemoveAll(CallbackRemoveHeroContent);
	}
	
	private void CallbackRemoveHeroContent(GameObject go)
	{
		DestroyImmediate(go.GetComponent<UIDragScrollView>());
		DestroyImmediate(go.GetComponent<SlideEventSender>());
	}

	private void ClearItemContents()
	{
		aScriptScrollView[(int)eTabType.Bag].RemoveAll(CallbackRemoveItemContent);
		aScriptScrollView[(int)eTabType.Etc].RemoveAll(CallbackRemoveItemContent);
	}
	
	private void CallbackRemoveItemContent(GameObject go)
	{
		DestroyImmediate(go.GetComponent<UIDragScrollView>());
	}
	
	/// UpdateList
	/// param : bMoveEnter
	private void UpdateListContents(bool bMoveEnter = true)
	{
		UIScrollViewInfinite scriptScrollView = aScriptScrollView[(int)_currTabType];
		
		//------
		if (_currTabType == eTabType.Hero)
		{
			//영웅
			_listHeros.Clear();
			foreach (var kvp in P3GameMgr.Instance.dicCharacters)
			{
				_listHeros.Add(kvp.Value);
			}
			// Heroes come from the character dictionary and are then sorted, so the order is
			// P3Character.Compare's and not the dictionary's.
			_listHeros.Sort(P3Character.Compare);

			//---2014_09_09 튜토리얼 청소기 영웅 진화, 청소기 영웅 우선 출력---
			if (PanelTutorialMgr.isRunning && PanelTutorialMgr.currTutorialType == eTutorialType.HeroEvolution1)
			{
				//일단 영웅을 하나 만든다.
				P3Character tempCharacter = new P3Character();
				tempCharacter.SetNewInfo(230, true, false);
				tempCharacter.iLevel = 30;
				tempCharacter.iEnchantLevel = 5;
				
				tempCharacter.UpdateStat();
				
				//리스트 맨앞으로 이동시킨다.
				//기존의 동일한 캐릭터(sn이 다름)이 존재할 수 있으니 그것은 리스트에서는 사라지게 된다.
				_listHeros.Insert(0, tempCharacter);
				
				//튜토리얼에서 사용할 임시 캐릭터를 저장한다.
				PanelTutorialMgr.Instance.tempCharacterForHeroEvolution1 = tempCharacter;
				
				//튜토리얼 캐릭터는 실제로 존재하는 캐릭터가 아님을 명시한다.
				PanelTutorialMgr.Instance.tempCharacterForHeroEvolution1.iSN = 0;
			}
			else if (PanelTutorialMgr.isRunning && PanelTutorialMgr.currTutorialType == eTutorialType.HeroEvolution2)
			{
				//67번 영웅만 찾아서 그 캐릭터를 리스트 맨앞으로 이동시킨다.
				//찾은 캐릭터의 레벨 경험치 강화치를 튜토리얼에 맞도록 조정한다.
				List<P3Character> tempCharacterList = new List<P3Character>(_listHeros);
				
				_listHeros.Clear();
				
				foreach (P3Character character in tempCharacterList)
				{
					if (character.tiCharacter.index == 67 && character.iLevel == 1 && character.iExp == 0 && character.iEnchantLevel == 0)
					{
						character.iLevel = 30;
						character.iEnchantLevel = 5;
						
						character.UpdateStat();
						PanelTutorialMgr.Instance.tempCharacterForHeroEvolution2 = character;
						
						if (_listHeros.Count > 0)
						{
							_listHeros.Insert(0, character);
						}
						else
							_listHeros.Add(character);
					}
					else
					{
						_listHeros.Add(character);
					}
				}
			}
			
			//---2014_09_09 튜토리얼 청소기 영웅 진화, 청소기 영웅 우선 출력---
			
			//---
			scriptScrollView.Init(_listHeros.Count, P3PrefabMemoryPoolMgr.ePrefabType.HeroCard,
				(item, index) =>
				{
					// The drag and slide components are added only when missing, so rebinding a
					// row object keeps a single copy; ClearHeroContents removes them.
					if (item.goTarget.GetComponent<UIDragScrollView>() == null)
						item.goTarget.AddComponent<UIDragScrollView>().scrollView = scriptScrollView;
					
					if (item.goTarget.GetComponent<SlideEventSender>() == null)
					{
						SlideEventSender scriptSlideEventSender = item.goTarget.AddComponent<SlideEventSender>();
						scriptSlideEventSender.Init(eSlideEventType.Both, gameObject, "OnSlideHeroCard");
					}
					
					// Group mode binds the card to the selection handler and sets its check mark
					// from the selection dictionary, so selections survive scrolling. Normal mode
					// opens the hero detail.
					if (_bUnsummonGroupMode)
					{
						item.goTarget.GetComponent<UIHeroCard01Mgr>().Init(_listHeros[index], true, gameObject, "OnClicked_HeroCardForUnsummonGroup", true, _dicSelectHeros.ContainsKey(_listHeros[index].iSN), true, true, false);
					}
					else
					{
						item.goTarget.GetComponent<UIHeroCard01Mgr>().Init(_listHeros[index], true, gameObject, "OnClicked_HeroDetail", false, false, true, true, false);
					
						//---2014_09_09 튜토리얼 청소기 영웅 진화, 청소기 영웅 우선 출력---
						if (PanelTutorialMgr.isRunning && PanelTutorialMgr.currTutorialType == eTutorialType.HeroEvolution1)
						{
							// The tutorial keeps the card whose hero serial matches its chosen
							// hero, so it can point at that card later.
							if (_listHeros[index].iSN == PanelTutorialMgr.Instance.tempCharacterForHeroEvolution1.iSN)
							{
								PanelTutorialMgr.Instance.tempHeroCard01MgrForHeroEvolution1 = item.goTarget.GetComponent<UIHeroCard01Mgr>();
							}
						}
						else if (PanelTutorialMgr.isRunning && PanelTutorialMgr.currTutorialType == eTutorialType.HeroEvolution2)
						{
							if (_listHeros[index].iSN == PanelTutorialMgr.Instance.tempCharacterForHeroEvolution2.iSN)
							{
								PanelTutorialMgr.Instance.tempHeroCard01MgrForHeroEvolution2 = item.goTarget.GetComponent<UIHeroCard01Mgr>();
							}
						}
						//---2014_09_09 튜토리얼 청소기 영웅 진화, 청소기 영웅 우선 출력---
					}
				}
				);
		}
		else if (_currTabType == eTabType.Bag)
		{
			//아이템(장비)
			_listItems = P3GameMgr.Instance.invenMgr.listItemSlots;
			_listItems.Sort(P3Item.CompareByEquipItemSortType);
			scriptScrollView.Init(_listItems.Count, P3PrefabMemoryPoolMgr.ePrefabType.ItemListObj,
				(item, index) =>
				{
					if (item.goTarget.GetComponent<UIDragScrollView>() == null)
						item.goTarget.AddComponent<UIDragScrollView>().scrollView = scriptScrollView;
					
					item.goTarget.GetComponent<UIItemListObjMgr>().Init(_listItems[index], null, UIItemListObjMgr.eButtonType.Sell, gameObject, "OnClicked_ItemSell");
				}
				);
		}
		else if (_currTabType == eTabType.Etc)
		{
			//기타
			_listItems = new List<P3Item>();
			// Only element types 1 to 6 with a positive count are listed.
			for (int i = 1; i < 7; i++)
			{
				if (P3GameMgr.Instance.aElements[i] > 0)
				{
					P3Item item = new P3Item();
					
					long iSN = long.MaxValue - (long)i;
					
					item.Set(iSN, Util.GetItemIndexByElementType((eElement)i), 0, 0, P3GameMgr.Instance.aElements[i], 0, 0);
					_listItems.Add(item);
				}
			}
			
			for (int i = 1; i < P3GameMgr.Instance.aHeroEnchantStones.Length; i++)
			{
				if (P3GameMgr.Instance.aHeroEnchantStones[i] > 0)
				{
					P3Item item = new P3Item();
					
					long iSN = (long.MaxValue - 7) - (long)i;

					item.Set(iSN, Util.GetItemIndexByHeroEnchantStoneGrade(i), 0, 0, P3GameMgr.Instance.aHeroEnchantStones[i], 0, 0);
					_listItems.Add(item);
				}
			}
			
			//Ether Conversion Ticket
			P3Item eItem = new P3Item();
			
			long eiSN = (long.MaxValue - 14);
			
			eItem.Set(eiSN, 503, 0, 0, P3GameMgr.Instance.iChangeEtherTicket, 0, 0);
			_listItems.Add(eItem);
			
			//CP
			P3Item cpItem = new P3Item();
			
			long cpiSN = (long.MaxValue - 15);
			
			cpItem.Set(cpiSN, 504, 0, 0, P3GameMgr.Instance.iCP, 0, 0);
			_listItems.Add(cpItem);
			
			//---
			scriptScrollView.Init(_listItems.Count, P3PrefabMemoryPoolMgr.ePrefabType.ItemListObj,
				(item, index) =>
				{
					if (item.goTarget.GetComponent<UIDragScrollView>() == null)
						item.goTarget.AddComponent<UIDragScrollView>().scrollView = scriptScrollView;
					
					// Etc rows are bound with no button and no callback target.
					item.goTarget.GetComponent<UIItemListObjMgr>().Init(_listItems[index], null, UIItemListObjMgr.eButtonType._None, null, null);
				}
				);
		}
		
		//----
		scriptScrollView.ResetPosition();
		if (scriptScrollView.verticalScrollBar != null)
			scriptScrollView.verticalScrollBar.value = _aTabScrollValue[(int)_currTabType];
		
		//
		if (!_bIniting && bMoveEnter)
		{
			PanelMoveEnter(false, true, gameObject, "FirstEnterAniComplete");
		}
	}

	/// <summary>
	/// Stores the current tab view's scroll-bar value under tabType. Every call passes
	/// _currTabType; with _None nothing is stored.
	/// </summary>
	private void BackupCurrentTabScrollValue(eTabType tabType)
	{
		UIScrollViewInfinite scriptScrollView = aScriptScrollView[(int)_currTabType];
		
		switch (tabType)
		{
		case eTabType.Hero:
			_aTabScrollValue[(int)tabType] = scriptScrollView.verticalScrollBar.value;
			break;
		case eTabType.Bag:
		case eTabType.Etc:
			_aTabScrollValue[(int)tabType] = scriptScrollView.verticalScrollBar.value;
			break;
		}
	}

	/// <summary>
	/// Restyles all three tab buttons: the selected one gets the selected sprite and ON colour, the
	/// others the unselected sprite and OFF colour. Labels are set on each pass.
	/// </summary>
	private void UpdateTabButtons()
	{
		for (eTabType i = eTabType.Hero; i < eTabType._End; i++)
		{
			if (_currTabType == i)
			{
				aScriptTabButton[(int)i].normalSprite = "BG_TabSelect01";
				aScriptTabButtonLabels[(int)i].color = P3Constant.TabButtonLabelColorON;
			}
			else
			{
				aScriptTabButton[(int)i].normalSprite = "BG_TabSelect00";
				aScriptTabButtonLabels[(int)i].color = P3Constant.TabButtonLabelColorOFF;
			}
			
			switch (i)
			{
			case eTabType.Hero:
				aScriptTabButtonLabels[(int)i].text = Util.NSL("영웅", string.Empty);
				break;
			case eTabType.Bag:
				aScriptTabButtonLabels[(int)i].text = Util.NSL("장비s", string.Empty);
				break;
			case eTabType.Etc:
				aScriptTabButtonLabels[(int)i].text = Util.NSL("기타", string.Empty);
				break;
			}
		}
	}

	///////////////////////////////////////////////////////////////////////////////////////////////
	//
	// Public Functions
	//
	public void Init()
	{
		_bIniting = true;

		_currTabType = P3GlobalDatas.currHeroAndBagTabType;

		Util.UpdateMainSceneSubPanelButton(goButtonClose, goButtonBack);
		
		scriptEnterExitMgr.OnEnterReady(true, P3GlobalDatas.scriptMainSceneMgr.prevMainSceneMode == eMainMode.HeroAndBag ? false : true);
		PanelBorderMgr.Instance.BlockInput(true);
		StartCoroutine(InitComplete(P3GlobalDatas.scriptMainSceneMgr.prevMainSceneMode == eMainMode.HeroAndBag ? false : true));

		if (scriptUIShopMessageMgr.gameObject.activeSelf)
			scriptUIShopMessageMgr.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Runs after the first frame ends. It forces the saved tab open by resetting _currTabType to
	/// _None so ProcessTabButton does not return early. If the saved tab is _None, no tab opens.
	/// </summary>
	private IEnumerator InitComplete(bool bFromRight)
	{
		yield return new WaitForEndOfFrame();
		
		switch (_currTabType)
		{
		case eTabType.Hero:
			_currTabType = eTabType._None;
			OnClicked_TabButton_Hero();
			break;
			
		case eTabType.Bag:
			_currTabType = eTabType._None;
			OnClicked_TabButton_Bag();
			break;
			
		case eTabType.Etc:
			_currTabType = eTabType._None;
			OnClicked_TabButton_Etc();
			break;
		}

		// Plays the first enter animation once here, since _bIniting kept UpdateListContents from
		// starting its own.
		PanelMoveEnter(true, bFromRight, gameObject, "FirstEnterAniComplete");

		_bIniting = false;
	}

	private void FirstEnterAniComplete()
	{
		
	}

	/// <summary>
	/// Rebuilds the mover's object list from the current tab's rows before each enter or exit.
	/// </summary>
	private void PanelMoveEnter(bool bFirst, bool bFromRight, GameObject targetObject, string targetFunc)
	{
		scriptEnterExitMgr.ClearMoveObjects();
		PanelAddMoveObjects();
		
		scriptEnterExitMgr.OnEnter(bFirst, bFromRight, targetObject, targetFunc);
	}

	public void PanelMoveExit(bool bToRight, GameObject targetObject, string targetFunc)
	{
		scriptEnterExitMgr.ClearMoveObjects();
		PanelAddMoveObjects();
		
		scriptEnterExitMgr.OnExit(bToRight, targetObject, targetFunc);
	}

	private void PanelAddMoveObjects()
	{
		// Hero rows are not added to the move list; only Bag and Etc rows move with the panel.
		if (_currTabType == eTabType.Hero)
			return;
		
		UIScrollViewInfinite scriptScrollView = aScriptScrollView[(int)_currTabType];

		foreach (UIListItem item in scriptScrollView.GetObjList())
		{
			scriptEnterExitMgr.AddMoveObjects(item.goTarget, false);
		}
	}

	//---2014_08_28 상점(Add Slot)---
	private P3TIShop GetTIShopForAddSlot(eShopProductType shopProductType, int iCurrSlotValue)
	{
		var count = P3TableMgr.Instance.GetCount (eTableType.Shop);
		
		for (int index = 1; index <= count; index++)
		{
			var tiShop = (P3TIShop)P3TableMgr.Instance.GetData(eTableType.Shop, index);
			if ((tiShop.product_type == (int)shopProductType) && (tiShop.previous_slot == iCurrSlotValue))
				return tiShop;
		}
		
		return null;
	}
	
	/// <summary>
	/// Opens the buy dialog for the next slot upgrade of the current tab. It stops at the 200 cap,
	/// when no shop row matches, or when the jewel check returns true. Ok and both close actions
	/// route to the handlers below.
	/// </summary>
	public void OnClicked_AddSlot()
	{
		switch (_currTabType)
		{
		case eTabType.Hero:
			if (P3GameMgr.Instance.iCurrentCharacterSlotCount >= 200)
				return;
			
			_tiShopForAddSlot = GetTIShopForAddSlot (eShopProductType.HeroSlot, P3GameMgr.Instance.iCurrentCharacterSlotCount);
			if (_tiShopForAddSlot == null)
			{
				Debug.LogError("@@@ GetTIShopForAddSlot is null : eShopProductType.HeroSlot : " + P3GameMgr.Instance.iCurrentCharacterSlotCount);
				return;
			}
			
			if (SystemMsgMgr.Instance.ShowWarnningMessage_NotEnoughJewel((int)_tiShopForAddSlot.coin_amount, true))
				return;
			
			scriptUIShopMessageMgr.ShowForBuy(_tiShopForAddSlot, new EventDelegate(this, "OnClicked_AddSlotOK"), new EventDelegate(this, "OnClicked_AddSlotClose"), new EventDelegate(this, "OnClicked_AddSlotClose"));

			break;
			
		case eTabType.Bag:
			if (P3GameMgr.Instance.invenMgr.iMaxItemSlotCount >= 200)
				return;
			
			_tiShopForAddSlot = GetTIShopForAddSlot (eShopProductType.InvenSlot, P3GameMgr.Instance.invenMgr.iMaxItemSlotCount);
			if (_tiShopForAddSlot == null)
			{
				Debug.LogError("@@@ GetTIShopForAddSlot is null : eShopProductType.InvenSlot : " + P3GameMgr.Instance.invenMgr.iMaxItemSlotCount);
				return;
			}
			
			if (SystemMsgMgr.Instance.ShowWarnningMessage_NotEnoughJewel((int)_tiShopForAddSlot.coin_amount, true))
				return;
			
			scriptUIShopMessageMgr.ShowForBuy(_tiShopForAddSlot, new EventDelegate(this, "OnClicked_AddSlotOK"), new EventDelegate(this, "OnClicked_AddSlotClose"), new EventDelegate(this, "OnClicked_AddSlotClose"));

			break;
		}
	}

	/// <summary>
	/// Locks the dialog's buttons and shows the buying state while the purchase request is sent;
	/// the result comes back through OnAddSlotSucc or OnAddSlotFail by method name.
	/// </summary>
	private void OnClicked_AddSlotOK()
	{
		scriptUIShopMessageMgr.DisableBuyOkCancelButton();
		scriptUIShopMessageMgr.ShowForBuying();
		
		P3GlobalEventMgr.Instance.NSend_ReqShopBuy (_tiShopForAddSlot, this.gameObject, "OnAddSlotSucc", "OnAddSlotFail");
	}

	private void OnAddSlotSucc()
	{
		// Refreshes the header so the new capacity and the add-slot button's visibility update.
		UpdateInfos();
		scriptUIShopMessageMgr.ShowForConfirm();
	}

	private void OnAddSlotFail()
	{
		scriptUIShopMessageMgr.Close();
	}
	
	private void OnClicked_AddSlotClose()
	{
		scriptUIShopMessageMgr.DisableBuyOkCancelButton();
		scriptUIShopMessageMgr.Close();

		// Clears the pending shop row so a later purchase starts from a new lookup.
		_tiShopForAddSlot = null;
	}
	
	//////////////////////////////////////////////////////////////////////////////////////////////////
	//
	// Recv Event
	//
	public void RecvEvent(OperationResponse response)
	{
		MemoryStream stream = new MemoryStream((byte[])response.Parameters[(byte) 1]);
		
		int opCode = (int) response.Parameters[(byte) 2];
		
		switch (opCode)
		{
		case (int) ResOpCode.RES_SHOP_SELL:
			ResShopSell resRESSHOPSELL = P3ProtoBufSerializer.Deserialize<ResShopSell>(stream);
			
			Debug.Log("RES_SHOP_SELL result =[" + resRESSHOPSELL.result + "]");
			
			if (resRESSHOPSELL.result == ResShopSell.ResultCode.Success)
			{
				NProc_ItemSell(resRESSHOPSELL);
				Debug.Log("NRecv ResShopSell");
			}
			else
			{
				string resultDesc = string.Empty;
				
				switch (resRESSHOPSELL.result)
				{
				case ResShopSell.ResultCode.Unknown:
					resultDesc = Util.NSL("알려지지 않은 문제가 발생했습니다.");
					break;
				case ResShopSell.ResultCode.ErrorParamHeroSn:
					resultDesc = Util.NSL("아이템을 찾을 수 없습니다.");
					break;
				case ResShopSell.ResultCode.ErrorGoldLimit:
					resultDesc = Util.NSL("골드가 최대치를 넘어가기 때문에 팔 수 없습니다.");
					break;
				}
				
				P3GlobalEventMgr.Instance.ShowNetworkErrorMessage(Util.NSL("아이템 판매 실패"), resultDesc, false);
			}
			break;
		
		//전체
		case (int) ResOpCode.RES_HERO_OUT:
			ResHeroOut resRESHEROOUT = P3ProtoBufSerializer.Deserialize<ResHeroOut>(stream);
			
			Debug.Log("RES_HERO_OUT result =[" + resRESHEROOUT.result + "]");
			
			if (resRESHEROOUT.result == ResHeroOut.ResultCode.Success)
			{
				// A serial that differs from the global selection is only logged; the release is
				// still processed.
				if (resRESHEROOUT.hero_sn != P3GlobalDatas.currSelectedCharacter.iSN)
				{
					Debug.Log("@@@ RES_HERO_OUT. res.hero_sn != _character.iSN");
				}
				
				NProc_UnsummonComplete(resRESHEROOUT);
			}
			else
			{
				//대충 결과 표시하고
				string resultDesc = string.Empty;
				switch (resRESHEROOUT.result)
				{
				case ResHeroOut.ResultCode.Unknown:
					resultDesc = Util.NSL("알려지지 않은 문제가 발생했습니다.");
					break;
				case ResHeroOut.ResultCode.ErrorParamJson:
					resultDesc = Util.NSL("데이터에 문제가 있습니다.");
					break;
				case ResHeroOut.ResultCode.ErrorParamHeroSn:
					resultDesc = Util.NSL("영웅을 찾을 수 없습니다.");
					break;
				}
				
				P3GlobalEventMgr.Instance.ShowNetworkErrorMessage(Util.NSL("소환해제 실패"), resultDesc, false);
			}
			break;
		
		//연속
		case (int) ResOpCode.RES_HERO_OUT_GROUP:
			ResHeroOutGroup resRESHEROOUTGROUP = P3ProtoBufSerializer.Deserialize<ResHeroOutGroup>(stream);
			
			Debug.Log("RES_HERO_OUT_GROUP result =[" + resRESHEROOUTGROUP.result + "]");
			
			if (resRESHEROOUTGROUP.result == ResHeroOutGroup.ResultCode.Success)
			{
				NProc_UnsummonGroupComplete(resRESHEROOUTGROUP);
			}
			else
			{
				//실패
				string resultDesc = string.Empty;
				switch (resRESHEROOUTGROUP.result)
				{
				case ResHeroOutGroup.ResultCode.Unknown:
					resultDesc = Util.NSL("알려지지 않은 문제가 발생했습니다.");
					break;
				case ResHeroOutGroup.ResultCode.ErrorParamJson:
					resultDesc = Util.NSL("데이터에 문제가 있습니다.");
					break;
				case ResHeroOutGroup.ResultCode.ErrorParamHeroSn:
					resultDesc = Util.NSL("영웅을 찾을 수 없습니다.");
					break;
				}
				
				P3GlobalEventMgr.Instance.ShowNetworkErrorMessage(Util.NSL("연속소환해제 실패"), resultDesc, false);
			}
			break;
		
		default:
			Debug.Log("Error : Unknown Protocol[" + (int) response.Parameters[(byte) 2] + "]");
			break;
		}
	}
}
