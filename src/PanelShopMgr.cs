/*
 * Runs the in-game shop panel. It opens either as a tabbed shop (Cash, Jewel, PP, ETC) or as a
 * single-product-type shop chosen through P3GlobalDatas.currShopProductType. Each tab switch or
 * forced refresh rebuilds the item list: it filters the Shop table rows, sorts them and binds them
 * to pooled row objects under the grid. A row click enters the purchase flow, which checks
 * currency and product rules, may route Cash purchases through an age check confirmed by the
 * server, and then sends the buy request. Server replies for DP recharge and age setting arrive
 * through RecvEvent, which is registered only while the panel is enabled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using dralelor;

/// <summary>
/// 상점.
/// </summary>
public class PanelShopMgr : MonoBehaviour 	
{
	/// <summary>
	/// Tab identifiers. _None means single-product mode with no tabs, and _End is the count used to
	/// size aButtonTab, so new tabs must go before _End.
	/// </summary>
	public enum eTabType
	{
		_None = 0,

		Cash,							// 다이아.
		Jewel,							// 보석(다이아 이외 제품).
		PP,	            				// 명예.
		ETC,							// 기타 :: 변경닉네임, 스타터 팩, 각종 부스팅 등.

		_End
	}

	public GameObject 	goButtonBack;
	public GameObject 	goButtonClose;
	public UIEnterExitMgr scriptEnterExitMgr;

	public GameObject goShopTitleRoot;
	public UISprite spriteTitleIcon;
	public UILabel labelTitle;
	public UILabel labelShopTitlePP;

	public UIScrollView scriptScrollView;
	public GameObject goGrid;
	public GameObject goShopItemListObj000;

	public GameObject goStarterPackageRoot;
	public GameObject goFixedChargeRoot;
	public UILabel labelNoProductMessage; 	// 판매 중인 제품이 없습니다.

	public GameObject goGoodsRoot;
	public UILabel labelBP;
	public UILabel labelSP;
	public UILabel labelSimulationKey;
	public UILabel labelSimulationKey2;
	public UILabel labelPP;

	/// <summary>
	/// Indexed by eTabType value, so element 0 (_None) is unused and elements 1 to 4 are the Cash,
	/// Jewel, PP and ETC buttons.
	/// </summary>
	public UIButton[] aButtonTab = new UIButton[(int)eTabType._End];
	public GameObject goTabRoot;

	public UIShopMessageMgr scriptShopMessageMgr;

	private P3NetworkMgr _networkMgr = null;
	private SystemMsgMgr _SMMgr = null;

	//
	private eTabType _currTabType;
	private eShopProductType _currShopProductType;
	
	//
	private List<P3TIShop>	 _listShopItems = new List<P3TIShop>();
	/// <summary>
	/// Active row objects keyed by the shop row's index field. Keys must be unique because
	/// Dictionary.Add throws on a duplicate. ShopMessageConfirm and RecvEvent look up key 1 here.
	/// </summary>
	private Dictionary<int, GameObject> _dicGridShopItemListObjs = new Dictionary<int, GameObject>();
	/// <summary>
	/// Pool of deactivated row objects, reused before any new prefab is instantiated.
	/// </summary>
	private Queue<GameObject> _queueShopItemListObjs = new Queue<GameObject>();
	
	//
	private P3TIShop _currentTIShop = null;

	/// <summary>
	/// Age bracket picked in the age dialog. It is held here until the server confirms it in
	/// RES_MY_AGE, then copied to P3GameMgr.
	/// </summary>
	private eMyAgeType _tempMyAgeType;
	
	private void Awake()
	{
		_networkMgr = P3NetworkMgr.Instance;
		// The message manager is initialised here and kept, because every warning and age dialog
		// in this panel goes through _SMMgr.
		_SMMgr = SystemMsgMgr.Instance.Init();
		// The template row stays hidden. It is only cloned by Util.AddPrefabsObject when the pool
		// is empty.
		if( goShopItemListObj000.activeSelf )
		{
			goShopItemListObj000.SetActive( false );
		}
	}
	
	
	private void OnEnable()
	{
		if(_networkMgr != null)
		{
			// Routes MainScene_Shop network responses to RecvEvent only while the panel is
			// enabled. OnDisable clears the route with null.
			_networkMgr.SetNetworkObject( eNetworkObjectType.MainScene_Shop, RecvEvent );
		}

		if( P3GlobalDatas.scriptPanelShopMgr != this )
		{
			P3GlobalDatas.scriptPanelShopMgr = this;
		}
	}


	private void OnDisable()
	{
		if(_networkMgr != null)
		{
			_networkMgr.SetNetworkObject( eNetworkObjectType.MainScene_Shop, null );
		}

		// Only clears the global reference if it still points to this instance, so it does not
		// remove a newer panel that registered itself.
		if( P3GlobalDatas.scriptPanelShopMgr == this )
		{
			P3GlobalDatas.scriptPanelShopMgr = null;
		}
	}
	

	// 닫기 버튼 클릭 시.
	private void OnClicked_Close()
	{
		// Used as both the cancel and the close callback of the buy dialog. It also drops
		// _currentTIShop through ShopMessageClose.
		scriptShopMessageMgr.DisableBuyOkCancelButton();
		this.ShopMessageClose();
	}
	

	// 구매하기
	private void OnClicked_BuyOk()
	{
		// Disables the dialog buttons first so the request is sent only once. The last two
		// arguments are method names on this object that are called back by name:
		// ShopMessageConfirm after the request succeeds, ShopMessageClose otherwise. Renaming
		// those methods breaks the callback.
		scriptShopMessageMgr.DisableBuyOkCancelButton();

		scriptShopMessageMgr.ShowForBuying();
		P3GlobalEventMgr.Instance.NSend_ReqShopBuy( _currentTIShop, this.gameObject, "ShopMessageConfirm", "ShopMessageClose" );
	}

	// 구매연청 DP 충전하기
	private void OnClicked_ShopChargeDP()
	{
		Debug.Log ("OnClicked_ShopChargeDP");

		// Sent without any local check. The outcome arrives as RES_RECHARGE_DP in RecvEvent.
		P3NetworkMgr.Instance.controller.ReqRechargeDP();
	}


	// 제품 구매 - 이곳으로 왔으면 구매 가능한 상태이다.(재고 수량 제외)
	private void OnClicked_ShopItemBuy(P3TIShop tiShop)
	{
		// Purchase validation runs in two switches, coin type first and then product type. Each
		// switch returns early after showing a warning, and _currentTIShop is set only when both
		// pass.
		Debug.Log ("OnClicked_ShopItemBuy");


		// 제품을 구매하는 사람이 가진 재화보다 구매하려는 제품의 가격이 비싸면 메시지를 보여줌.
		switch( (eShopProductType)tiShop.coin_type )
		{
		case eShopProductType.Jewel:										// 보석.
			// The warning helpers return true when the player lacks the amount, which aborts the
			// purchase. Cash (diamond) prices are not checked here.
			if( SystemMsgMgr.Instance.ShowWarnningMessage_NotEnoughJewel((int)tiShop.coin_amount, false) ) return;
			break;

		case eShopProductType.Gold:											// 골드.
			if( SystemMsgMgr.Instance.ShowWarnningMessage_NotEnoughGold((int)tiShop.coin_amount, false) ) return;
			break;

		case eShopProductType.Cash:											// 캐시(다이아).
			break;

		case eShopProductType.PP:
			if( SystemMsgMgr.Instance.ShowWarnningMessage_NotEnoughPP((int)tiShop.coin_amount) ) return;
			break;

		// Coin types not handled above are logged as errors and abort the purchase.
		default:
			Debug.LogError( "@@@ Shop. ShopItem coin type error! : " + tiShop.coin_type );
			return;
		}


		// 자신의 제품을 구매하려 하면 메시지를 보여줌. 기타 입력이 불가능한 경우 등.
		switch( (eShopProductType)tiShop.product_type )
		{
		// Product types without a case here pass straight through to the purchase dialog.
		case eShopProductType.FixedCharge:	// 정액 충전은 현재 정액 충전 효과 중이면.
			if( P3GameMgr.Instance.IsFixedChargeEnable() )
			{
				_SMMgr.ShowWarnningMessage_UsingProduct();
				return;
			}
			break;

		case eShopProductType.Package:	// 패키지 상품은 이미 유저가 구매한 상품일 경우.
			if ( P3GameMgr.Instance.IsAlreadyBuyShopPackage(tiShop.item_index) )
			{
				_SMMgr.ShowMessage( Util.NSL("알림"), Util.NSL("더 이상 구매할 수 없는 상품입니다."), _SMMgr.gameObject, "CloseMessage");
				return;
			}
			break;

		case eShopProductType.ChangeNick:	// 닉네임 변경은 이미 닉네임 변경을 수행 중이면.
			if( (bool)P3GameMgr.Instance.account.userNickNameChange )
			{
				_SMMgr.ShowWarnningMessage_UsingProduct();
				return;
			}
			break;
		}


		_currentTIShop = tiShop;

		// A Cash-priced item bought while the stored age is still None opens the three-bracket age
		// dialog first. The four method names are callbacks invoked by name on this object.
		if( _currentTIShop.coin_type == (int)eShopProductType.Cash  && P3GameMgr.Instance.myAgeType == eMyAgeType.None )	// 수익형 구매라면.
		{
			_SMMgr.ShowCheckAgeMessage( this.gameObject, "OnClicked_CheckAgeA", "OnClicked_CheckAgeB", "OnClicked_CheckAgeC", "OnClicked_CheckAgeCancel" );
		}
		else
		{
			scriptShopMessageMgr.ShowForBuy( _currentTIShop,
											 new EventDelegate(this, "OnClicked_BuyOk"),
											 new EventDelegate(this, "OnClicked_Close"),
											 new EventDelegate(this, "OnClicked_Close")	);
		}
	}


	/// <summary>
	/// The three age buttons differ only in the bracket stored in _tempMyAgeType and the
	/// confirmation text. All three lead to OnClicked_CheckAgeConfirm or OnClicked_CheckAgeCancel.
	/// </summary>
	private void OnClicked_CheckAgeA()
	{
		_SMMgr.CloseMessage();
		_tempMyAgeType = eMyAgeType.Under19;
		_SMMgr.ShowMessage( Util.NSL("다이아 구입"), Util.NSL("다이아 구입에는 부모님등\n보호자의 확인이 필요합니다.\n확인을 했습니까?"), this.gameObject, "OnClicked_CheckAgeConfirm", "OnClicked_CheckAgeCancel" );
	}


	private void OnClicked_CheckAgeB()
	{
		_SMMgr.CloseMessage();
		_tempMyAgeType = eMyAgeType.Age19;
		_SMMgr.ShowMessage( Util.NSL("다이아 구입"), Util.NSL("다이아 구입에는 부모님등\n보호자의 확인이 필요합니다.\n확인을 했습니까?"), this.gameObject, "OnClicked_CheckAgeConfirm", "OnClicked_CheckAgeCancel" );
	}


	private void OnClicked_CheckAgeC()
	{
		_SMMgr.CloseMessage();
		_tempMyAgeType = eMyAgeType.Age20;
		_SMMgr.ShowMessage( Util.NSL("다이아 구입"), Util.NSL("틀린 연령을 선택한 경우는\n계정 정지를 할 경우도 있습니다.\n『20세 이상』은 정확한 연령입니까?"), this.gameObject, "OnClicked_CheckAgeConfirm", "OnClicked_CheckAgeCancel" );
	}


	private void OnClicked_CheckAgeCancel()
	{
		// Clearing _currentTIShop here also stops the purchase from resuming if a RES_MY_AGE
		// success arrives later, because RecvEvent tests it for null.
		_SMMgr.CloseMessage();
		_currentTIShop = null;

		_tempMyAgeType = eMyAgeType.None;
	}


	private void OnClicked_CheckAgeConfirm()
	{
		_SMMgr.CloseMessage();

		// Sends the chosen bracket to the server only when bUseServer is set. The stored age
		// changes only in RecvEvent on success, so no age is recorded offline.
		if( P3GlobalDatas.bUseServer )
		{
			_networkMgr.controller.ReqMyAge( _tempMyAgeType );
		}
		else
		{
			_SMMgr.ShowWarnningMessage_OfflineVersion();
		}
	}


	public void UpdateGoods()
	{
		// In tab mode the goods bar shows BP, SP, both simulation tickets and PP, formatted with
		// N0 thousands separators (1234567 becomes "1,234,567"). In single-product mode the bar is
		// hidden and only the title PP label is shown, and only for the PP shop.
		if( _currTabType != eTabType._None )
		{
			if( !goGoodsRoot.activeSelf ) goGoodsRoot.SetActive( true );

			labelBP.text = string.Format("{0:N0}", P3GameMgr.Instance.iBP);
			labelSP.text = string.Format("{0:N0}", P3GameMgr.Instance.iSP);
			labelSimulationKey.text = string.Format("{0:N0}", P3GameMgr.Instance.iBattleSimulationTicket);
			labelSimulationKey2.text = string.Format("{0:N0}", P3GameMgr.Instance.iBattleSimulationTicket2);
			labelPP.text = string.Format("{0:N0}", P3GameMgr.Instance.iPP);
		}
		else
		{
			if( goGoodsRoot.activeSelf ) goGoodsRoot.SetActive( false );

			if( _currShopProductType == eShopProductType.PP )
			{
				if( !labelShopTitlePP.gameObject.activeSelf ) labelShopTitlePP.gameObject.SetActive( true );

				labelShopTitlePP.text = string.Format("{0:N0}", P3GameMgr.Instance.iPP);
			}
			else
			{
				if( labelShopTitlePP.gameObject.activeSelf ) labelShopTitlePP.gameObject.SetActive( false );
			}
		}
	}
	

	// 탭 버튼 - 캐시.
	public void OnClicked_TabButton01()
	{
		this.ProcTabButton( eTabType.Cash );
	}
	

	// 탭 버튼 - 보석 판매 제품 리스트.
	public void OnClicked_TabButton02()
	{
		this.ProcTabButton( eTabType.Jewel );
	}
	

	// 탭 버튼 - 명예 판매.
	public void OnClicked_TabButton03()
	{
		this.ProcTabButton( eTabType.PP );
	}


	// 탭 버튼 - 기타 :: 변경닉네임, BP, Gold, 스타터 팩, 각종 부스팅 등.
	public void OnClicked_TabButton04()
	{
		this.ProcTabButton( eTabType.ETC );
	}


	/// <summary>
	/// bForce skips the same-tab early return. Init needs this because it sets _currTabType to Cash
	/// before calling, so without bForce the first build would be skipped. The refresh order
	/// matters: tab visuals, list, goods, event banner, then tutorial.
	/// </summary>
	private void ProcTabButton( eTabType tabType, bool bForce = false )
	{
		if( !bForce && _currTabType == tabType ) return;

		_currTabType = tabType;

		UpdateTabButton();
		UpdateListContents();
		UpdateGoods();

		UpdateShopFirstPurchaseEventInfo();

		CheckTutorial();
	}
	

	/// <summary>
	/// Refresh for single-product mode. _currShopProductType is re-read from P3GlobalDatas, so that
	/// global must be set before this call.
	/// </summary>
	private void ProcTabButtonForce()
	{
		_currTabType = eTabType._None;
		_currShopProductType = P3GlobalDatas.currShopProductType;

		UpdateTabButton();
		UpdateListContents();
		UpdateGoods();

		UpdateShopFirstPurchaseEventInfo();

		CheckTutorial();
	}
	

	// 탭 잠대 업데이트.
	private void UpdateTabButton()
	{
		// Tab mode hides the title bar and restyles every tab from Cash up to but not including
		// _End. Single-product mode shows the title bar instead and picks its icon and text from
		// _currShopProductType.
		if( _currTabType != eTabType._None )
		{
			if( goShopTitleRoot.activeSelf ) goShopTitleRoot.SetActive( false );
			if( !goTabRoot.activeSelf ) goTabRoot.SetActive( true );

			for(eTabType buttonType = eTabType.Cash; buttonType < eTabType._End; ++buttonType)
			{
				UIButton buttonTab = this.aButtonTab[(int)buttonType];
				UILabel buttonLabel = this.aButtonTab[(int)buttonType].gameObject.GetComponentInChildren<UILabel>();

				// The Jewel tab's label text is overwritten on every refresh, so any label set in
				// the editor for that button is not kept.
				if( buttonType == eTabType.Jewel ) buttonLabel.text = Util.NSL("기타");

				if( _currTabType == buttonType )
				{
					buttonTab.normalSprite = "BG_TabSelect01";
					buttonLabel.color = P3Constant.TabButtonLabelColorON;
				}
				else
				{
					buttonTab.normalSprite = "BG_TabSelect00";
					buttonLabel.color = P3Constant.TabButtonLabelColorOFF;
				}
			}
		}
		else
		{
			if( !goShopTitleRoot.activeSelf ) goShopTitleRoot.SetActive( true );
			if( goTabRoot.activeSelf ) goTabRoot.SetActive( false );

			switch( _currShopProductType )
			{
			case eShopProductType.Cash:
				spriteTitleIcon.spriteName = "Icon_Jewel01";
				labelTitle.text = Util.NSL("충전상점");
				break;
			case eShopProductType.Jewel:
				spriteTitleIcon.spriteName = "Icon_Jewel01";
				labelTitle.text = Util.NSL("보석상점");
				break;
			case eShopProductType.Gold:
				spriteTitleIcon.spriteName = "Icon_Gold01";
				labelTitle.text = Util.NSL("골드상점");
				break;
			case eShopProductType.DP:
				spriteTitleIcon.spriteName = "Icon_DP01";
				labelTitle.text = Util.NSL("DP상점");
				break;
			case eShopProductType.BP:
				spriteTitleIcon.spriteName = "Icon_BP01";
				labelTitle.text = Util.NSL("BP상점");
				break;
			case eShopProductType.PP:
				spriteTitleIcon.spriteName = "Icon_PP01";
				labelTitle.text = Util.NSL("명예상점");
				break;
			case eShopProductType.SP:
				spriteTitleIcon.spriteName = "Icon_SP01";
				labelTitle.text = Util.NSL("SP상점");
				break;
			case eShopProductType.SimulationKey:
				spriteTitleIcon.spriteName = "Icon_Simulation01";
				labelTitle.text = Util.NSL("빠른진행상점");
				break;
			case eShopProductType.WantedKey:
				spriteTitleIcon.spriteName = "Icon_WantedKey01";
				labelTitle.text = Util.NSL("토끼단탐색기상점");
				break;
			case eShopProductType.GoldBoost:
				spriteTitleIcon.spriteName = "Icon_GoldBoost50";
				labelTitle.text = Util.NSL("충전상점");
				break;
			case eShopProductType.ExpBoost:
				spriteTitleIcon.spriteName = "Icon_ExpBoost100";
				labelTitle.text = Util.NSL("충전상점");
				break;
			case eShopProductType.FixedCharge:
				spriteTitleIcon.spriteName = "Icon_Charge30";
				labelTitle.text = Util.NSL("충전상점");
				break;
			case eShopProductType.Package:
			case eShopProductType.Item:
			case eShopProductType.ChangeNick:
				spriteTitleIcon.spriteName = "Icon_ChangeNick";
				labelTitle.text = Util.NSL("충전상점");
				break;
			case eShopProductType.PremiumSimulationKey:
				spriteTitleIcon.spriteName = "Icon_Simulation02";
				labelTitle.text = Util.NSL("프리미엄 빠른진행");
				break;
			case eShopProductType.ChangeEtherTicket:
				spriteTitleIcon.spriteName = "Icon_ECT01";
				labelTitle.text = Util.NSL("에테르 속성 변경권");
				break;
			case eShopProductType.CPP:
				spriteTitleIcon.spriteName = "pp";
				labelTitle.text = Util.NSL("PP상점");
				break;

			// Product types without a case fall back to the jewel icon and a literal "???" title.
			default:
				spriteTitleIcon.spriteName = "Icon_Jewel01";
				labelTitle.text = "???";
				break;
			}

			// Sizes the sprite to its pixel size, then moves the icon left by half the title width
			// using integer division. For a width of 121, x becomes -60.
			spriteTitleIcon.MakePixelPerfect();
			spriteTitleIcon.transform.localPosition = new Vector3( labelTitle.width / 2 * -1, spriteTitleIcon.transform.localPosition.y, spriteTitleIcon.transform.localPosition.z );
		}

		// 뽑기권 - 비활성화 적용.
		if( aButtonTab[4] != null )
		{
			// Scaling to zero hides the button at index 4 (ETC by eTabType value) visually while
			// leaving its GameObject active. This runs in both modes.
			aButtonTab[4].gameObject.transform.localScale = Vector3.zero;
		}
	}
	

	// 스타터 팩 버튼 클릭시.
	public void OnClicked_StarterPackage()
	{
		if( P3GlobalDatas.scriptMainSceneMgr != null )
		{
			P3GlobalDatas.scriptMainSceneMgr.OpenStarterPackage();
		}
	}


	// 3 * 30 버튼 클릭 시.
	public void OnClicked_FixedCharge()
	{
		if( P3GlobalDatas.scriptMainSceneMgr != null )
		{
			P3GlobalDatas.scriptMainSceneMgr.OpenFixedCharge();
		}
	}
	

	// 튜토리얼 체크.
	private void CheckTutorial()
	{
		// 튜토리얼이 진행 중이지 않은 경우.
		if( !PanelTutorialMgr.isRunning )
		{
			// 명예 상점.
			if( _currTabType == eTabType.PP || _currShopProductType == eShopProductType.PP )
			{
				// PP상점 튜토리얼이 보여진 적이 없으면.
				if( P3TutorialMgr.GetTutorialBoolFlag( eTutorialBoolType.PPShop ) == false )
				{
					PanelTutorialMgr.CheckAndShowTutorialBool( eTutorialBoolType.PPShop, null, null );
				}
			}
		}
	}

	
	// List를 생성하기 전에 Clear.
	private void ClearListContents()
	{
		// Moves every active row into the pool: it renames the row, deactivates it and enqueues
		// it. The dictionary is then emptied so keys can be reused on the next build.
		foreach(GameObject objGrid in _dicGridShopItemListObjs.Values)
		{
			objGrid.name = "queue_shop_item_list_obj";
			objGrid.SetActive( false );

			_queueShopItemListObjs.Enqueue( objGrid );
		}
		_dicGridShopItemListObjs.Clear();
	}
	
	
	//
	private void ClearAllListContents()
	{
		ClearListContents();
	}
	

	/// <summary>
	/// Rebuilds the list in three stages: filter the Shop table into _listShopItems, sort it, then
	/// bind each item to a pooled or new row object. The starter-package and fixed-charge buttons
	/// and the empty message are set up last.
	/// </summary>
	private void UpdateListContents()
	{
		GameObject objGrid = null;

		// List를 갱신하기 전에 이동 객체를 먼저 Clear
		scriptEnterExitMgr.ClearMoveObjects();

		//
		this.ClearAllListContents();

		bool bShowStarterPackageButton = false;	// 스타터 팩 버튼을 보여줄 것인가.
		bool bShowFixedChargeButton = false;	// 정액 충전 버튼을 보여줄 것인가.

		P3TIShop 	tiShop = null;
		_listShopItems.Clear();

		// Rows are read by index from 1 to GetCount inclusive, so the table is expected to be
		// 1-based and contiguous.
		int iLoopCount = P3TableMgr.Instance.GetCount( eTableType.Shop );
		for(int i=1; i<=iLoopCount; ++i)
		{
			tiShop = (P3TIShop)P3TableMgr.Instance.GetData(eTableType.Shop, i);

			// 'hide' field == 1 이면 안보이는 상품이다.
			if(tiShop.hide == 1) continue;

			// 명예 거래소 표시 - 명예 상품 숨기기.
			if( tiShop.product_type == 7 ) continue;

			// 토끼단 탐색기 표시 - 토끼단 탐색기 상품 숨기기.
			if( tiShop.product_type == (int)eShopProductType.WantedKey ) continue;

			// SP 상품 제거.
			if( tiShop.product_type == (int)eShopProductType.SP ) continue;


			// 특정 시간에만 판매하는 상품 구매 기한을 표시하지 않을 경우 의무적으로 숨김.
			if( !P3GameMgr.Instance.IsShopShowTermGoods() )
			{
				// When term goods are not shown, CPP, ether change tickets and premium simulation
				// keys are filtered out in every mode.
				if( tiShop.product_type == (int)eShopProductType.CPP ) continue;			// CPP.
				if( tiShop.product_type == (int)eShopProductType.ChangeEtherTicket ) continue;	// 에테르 속성 변경권.
				if( tiShop.product_type == (int)eShopProductType.PremiumSimulationKey ) continue;	// 프리미엄 빠른 진행권.
			}


			//
			if( _currTabType != eTabType._None )
			{
				// The ETC tab lists only boosts, nickname change and premium simulation keys.
				// FixedCharge and Package rows never enter the list; they only raise flags for the
				// side buttons, and FixedCharge does so only when term goods are shown.
				if( _currTabType == eTabType.ETC )
				{
					switch( (eShopProductType)tiShop.product_type )
					{
					case eShopProductType.GoldBoost:
					case eShopProductType.ExpBoost:
					case eShopProductType.ChangeNick:
					case eShopProductType.PremiumSimulationKey:
						break;

					case eShopProductType.FixedCharge:	// 정액 충전 아이템은 정액 충전 시간이 끝나기 전에는 리스트에 보여주지 않으며 조건이 되면 스타터 팩 네이밍을 보여준다.
						if( P3GameMgr.Instance.IsShopShowTermGoods() )
						{
							bShowFixedChargeButton = true;
						}
						continue;

					case eShopProductType.Package:		// 패키지 아이템은 리스트에 보여주지 않으면 조건이 되면 스타터 팩 네이밍을 보여준다.
						bShowStarterPackageButton = true;
						continue;

					default:
						continue;
					}
				}
				else
				{
					switch( _currTabType )
					{
					// The Cash tab needs a Jewel product priced in Cash. The Jewel and PP tabs
					// filter on the coin type alone.
					case eTabType.Cash:
						if( tiShop.product_type != (int)eShopProductType.Jewel ||
						    tiShop.coin_type != (int)eShopProductType.Cash ) continue;
						break;
					case eTabType.Jewel:
						if( tiShop.coin_type != (int)eShopProductType.Jewel ) continue;
						break;
					case eTabType.PP:
						if( tiShop.coin_type != (int)eShopProductType.PP ) continue;
						break;
					case eTabType.ETC:
						continue;
					}
				}
			}
			else
			{
				// The PP shop selects rows by the currency they are priced in. Every other
				// single-product shop selects rows by the product they give.
				if( _currShopProductType == eShopProductType.PP )	// 명예 포인트로 구매하는 상품.
				{
					if( tiShop.coin_type != (int)_currShopProductType ) continue;
				}
				else	// 나머지 재화로 구매하는 상품.
				{
					if( tiShop.product_type != (int)_currShopProductType ) continue;
				}
			}


			_listShopItems.Add( tiShop );
		}


		// DP 구매연청인 경우 첫 번째 제품을 가상으로 추가해줌.
		if( _currShopProductType == eShopProductType.DP )
		{
			for(int i=1; i<=1; ++i)
			{
				tiShop = (P3TIShop)P3TableMgr.Instance.GetData(eTableType.Shop, i);

				_listShopItems.Add( tiShop );
			}
		}


		// 판매 아이템의 우선순위를 정렬.
		_listShopItems.Sort( new System.Comparison<P3TIShop>(P3TIShop.Compare) );


		// 리스트에 추가.
		for(int i=0; i<_listShopItems.Count; ++i)
		{
			tiShop = _listShopItems[i];

			if( _queueShopItemListObjs.Count > 0 )
			{
				objGrid = _queueShopItemListObjs.Dequeue();
			}
			else
			{
				// A new row is created only when the pool is empty, so the number of row objects
				// grows to the largest list shown and is never reduced.
				objGrid = Util.AddPrefabsObject(goShopItemListObj000, goGrid.transform);
			}
			// The name holds the 0-based position padded to three digits and the shop index. For
			// example, the first row for shop index 12 becomes "ShopListObj000_12".
			objGrid.name = string.Format("ShopListObj{0:D03}_{1}", _dicGridShopItemListObjs.Count, tiShop.index);

			_dicGridShopItemListObjs.Add( tiShop.index, objGrid );

			// DP 구매연청.
			if( _currShopProductType == eShopProductType.DP )
			{
				if( tiShop.index == 1 )
				{
					// The position argument is the dictionary count after Add, so it is 1-based:
					// the first row passes 1.
					objGrid.GetComponent<UIShopItemListObjMgr>().InitForChargeDP( tiShop, this.gameObject, "OnClicked_ShopChargeDP", _dicGridShopItemListObjs.Count );
				}
				else if( tiShop.index == 2 || tiShop.index == 3 )
				{
					// Rows with shop index 2 or 3 are bound but hidden in the DP shop. They still
					// occupy grid slots.
					objGrid.GetComponent<UIShopItemListObjMgr>().HideContents( _dicGridShopItemListObjs.Count );
				}
				else
				{
					objGrid.GetComponent<UIShopItemListObjMgr>().Init( tiShop, this.gameObject, "OnClicked_ShopItemBuy", _dicGridShopItemListObjs.Count );
				}
			}
			else
			{
				objGrid.GetComponent<UIShopItemListObjMgr>().Init( tiShop, this.gameObject, "OnClicked_ShopItemBuy", _dicGridShopItemListObjs.Count );
			}

			if( !objGrid.activeSelf ) objGrid.SetActive( true );
		}
		// Reposition runs after all rows are active so the grid lays out only the current rows.
		goGrid.GetComponent<UIGrid>().Reposition();

		{
			if( bShowStarterPackageButton )
			{
				if( !goStarterPackageRoot.activeSelf ) goStarterPackageRoot.SetActive( true );
				// The two side buttons share x 218. When both are shown, the starter package moves
				// up to y 446 and fixed charge takes y 248. When only the starter package is
				// shown, it sits at 248.
				goStarterPackageRoot.transform.localPosition = new Vector3(218, bShowFixedChargeButton ? 446 : 248, 0);
			}
			else
			{
				if( goStarterPackageRoot.activeSelf ) goStarterPackageRoot.SetActive( false );
			}
		}


		{
			if( bShowFixedChargeButton )
			{
				if( !goFixedChargeRoot.activeSelf ) goFixedChargeRoot.SetActive( true );
				goFixedChargeRoot.transform.localPosition = new Vector3(218, 248, 0);
			}
			else
			{
				if( goFixedChargeRoot.activeSelf ) goFixedChargeRoot.SetActive( false );
			}
		}


		// scrollView를 Top으로 올려준다.
		scriptScrollView.ResetPosition();


		// 판매 아이템이 없는 경우 판매 아이템이 없음을 알려준다.
		if( _dicGridShopItemListObjs.Count > 0 )
		{
			if( labelNoProductMessage.gameObject.activeSelf ) labelNoProductMessage.gameObject.SetActive( false );
		}
		else
		{
			if( !labelNoProductMessage.gameObject.activeSelf ) labelNoProductMessage.gameObject.SetActive( true );
		}


		// List를 모두 갱신한 후 이동 객체를 Clear&Add.
		scriptEnterExitMgr.ClearMoveObjects();
		this.PanelAddMoveObjects();
		scriptEnterExitMgr.OnEnter(false, true);
	}
	
	
	// 초기화.
	public void Init()
	{
		// In-app billing is initialised only when running against the server.
		if( P3GlobalDatas.bUseServer )
		{
			// In-App 결제 초기화.
			P3InAppBillingMgr.Instance.Init();
		}

		// 닫기, 뒤로가기 버튼 활성화 설정.
		Util.UpdateMainSceneSubPanelButton( goButtonClose, goButtonBack );

		// 구매 메시지 매니저 구성품 비활성화.
		if( scriptShopMessageMgr.gameObject.activeSelf ) scriptShopMessageMgr.gameObject.SetActive( false );

		// 제일 처음 보여야 할 Shop Tab.
		if( P3GlobalDatas.currShopProductType != eShopProductType._None )
		{
			this._currTabType = eTabType._None;
			this._currShopProductType = P3GlobalDatas.currShopProductType;
			this.ProcTabButtonForce();
		}
		else
		{
			this._currTabType = eTabType.Cash;
			this._currShopProductType = eShopProductType._None;
			this.ProcTabButton( this._currTabType, true );
		}

		
		// 판넬 이동.
		scriptEnterExitMgr.ClearMoveObjects();
		this.PanelAddMoveObjects();

		if( P3GlobalDatas.scriptMainSceneMgr != null )
		{
			// The second argument is false when the previous main mode was already Shop, and true
			// otherwise.
			scriptEnterExitMgr.OnEnter(
				true,
				(P3GlobalDatas.scriptMainSceneMgr.prevMainSceneMode == eMainMode.Shop ? false : true)
				);
		}
	}
	


	/// <summary>
	/// 판넬 이동 객체 설정.
	/// </summary>
	/// <param name="bToRight">If set to <c>true</c> b to right.</param>
	/// <param name="targetObject">Target object.</param>
	/// <param name="targetFunc">Target func.</param>
	public void PanelMoveExit(bool bToRight, GameObject targetObject, string targetFunc)
	{
		// List를 모두 갱신한 후 이동 객체를 Clear&Add.
		scriptEnterExitMgr.ClearMoveObjects();
		// The move objects are rebuilt before exit so the exit transition uses the current set.
		// targetFunc is called by name on targetObject.
		this.PanelAddMoveObjects();

		scriptEnterExitMgr.OnExit(bToRight, targetObject, targetFunc);
	}
	

	// 서버에 성공적으로 구매요청 한 후 메시지 창을 정리한다.
	public void ShopMessageConfirm()
	{
		scriptShopMessageMgr.ShowForConfirm();


		// 구매연청. 첫 번째 상품 DP 표시 갱신.
		if( _currShopProductType == eShopProductType.DP )
		{
			// Looks up the row under shop index 1, which in the DP shop is the recharge row, and
			// refreshes its DP display after a purchase.
			if( _dicGridShopItemListObjs[1] != null )
			{
				UIShopItemListObjMgr scriptUIShopItemListObjMgr = _dicGridShopItemListObjs[1].GetComponent<UIShopItemListObjMgr>();
				scriptUIShopItemListObjMgr.RefreshContentsForChargeDP();
			}
		}
	}
	
	
	// 메시지 창을 닫고 판매 정보 초기화.
	public void ShopMessageClose()
	{
		scriptShopMessageMgr.Close();

		_currentTIShop = null;
	}

	
	// Move Object 추가.
	private void PanelAddMoveObjects()
	{
	}

	public GameObject goShopFirstPurchaseEventPosition;
	public GameObject goUIShopFirstPurchaseEvent;

	// 상점 첫 구매 이벤트 판넬 표시 갱신.
	public void UpdateShopFirstPurchaseEventInfo()
	{
		// The first-purchase banner appears only on the Cash or ETC tab while the event is open.
		// Any other state falls through and hides it.
		if( _currTabType == eTabType.Cash || _currTabType == eTabType.ETC )
		{
			if( P3GameMgr.Instance.IsShopFirstPurchaseEventOpen() == true )
			{
				if( goUIShopFirstPurchaseEvent == null )
				{
					// Instantiated once on first need, then reused by toggling active.
					goUIShopFirstPurchaseEvent = Util.AddPrefabsObject("UI/prefShopFirstPurchaseEvent", goShopFirstPurchaseEventPosition.transform );
				}
				
				if( goUIShopFirstPurchaseEvent.activeSelf == false ) goUIShopFirstPurchaseEvent.SetActive( true );
				return;
			}
		}
		
		
		// 조건을 만족하지 않는다면 비활성화.
		if( goUIShopFirstPurchaseEvent != null && goUIShopFirstPurchaseEvent.activeSelf == true ) goUIShopFirstPurchaseEvent.SetActive( false );
	}

	public void RecvEvent( ExitGames.Client.Photon.OperationResponse response )
	{
		// Parameter 1 holds the protobuf payload and parameter 2 the protocol id. Both are read
		// before the switch, so every response must carry both.
		MemoryStream stream = new MemoryStream( (byte[])response.Parameters[(byte)1] );
		int iProtocol = (int)response.Parameters[(byte)2];

		switch( iProtocol )
		{
			case S2CEventProtocol.EProtocol.RES_SHOP_LIST_VALUE:
			{
				// RES_SHOP_LIST is deserialised and logged only, with no change to the panel.
				ResShopList resShopList = P3ProtoBufSerializer.Deserialize <ResShopList>( stream );

				Debug.Log( "RES_SHOP_LIST result =[" + resShopList.result + "]" );

				break;
			}

			case S2CEventProtocol.EProtocol.RES_RECHARGE_DP_VALUE:
			{
				ResRechargeDP resRechargeDP = P3ProtoBufSerializer.Deserialize <ResRechargeDP>( stream );

				if( (resRechargeDP.result) == ResRechargeDP.ResultCode.SUCCESS )
				{
					// On success both the current and saved DP are updated before the recharge row
					// is redrawn from them.
					P3GameMgr.Instance.UpdateDP( resRechargeDP.current_dp );
					P3GameMgr.Instance.UpdateSaveDP( resRechargeDP.current_save_dp );

					// 구매연청. 첫 번째 상품 DP 표시 갱신.
					if( _dicGridShopItemListObjs[1] != null )
					{
						UIShopItemListObjMgr scriptUIShopItemListObjMgr = _dicGridShopItemListObjs[1].GetComponent<UIShopItemListObjMgr>();
						scriptUIShopItemListObjMgr.RefreshContentsForChargeDP();
					}
				}
				else
				{
					string msgDesc = string.Empty;

					// Result codes without a case here leave msgDesc empty, so the error dialog
					// shows only its title.
					switch( resRechargeDP.result )
					{
					case ResRechargeDP.ResultCode.UNKNOWN:					msgDesc = Util.NSL("알려지지 않은 문제가 발생했습니다.");  break;
					case ResRechargeDP.ResultCode.DATABASE_ERROR:			msgDesc = Util.NSL("테이블 에러!.");  break;
					case ResRechargeDP.ResultCode.NOT_SAVE_DP:				msgDesc = Util.NSL("저장된 DP가 없습니다.");  break;
					case ResRechargeDP.ResultCode.ALREADY_MAX_DP:			msgDesc = Util.NSL("이미 최대 DP입니다.");  break;
					}

					P3GlobalEventMgr.Instance.ShowNetworkErrorMessage(Util.NSL("충전실패"), msgDesc);
				}

				break;
			}

			case S2CEventProtocol.EProtocol.RES_MY_AGE_VALUE:	// 유저 연령 설정.
			{
				ResMyAge resMyAge = P3ProtoBufSerializer.Deserialize <ResMyAge>( stream );

				if( resMyAge.result == ResMyAge.ResultCode.SUCCESS )
				{
					// The bracket is stored only after the server accepts it. If _currentTIShop is
					// still set, the purchase continues straight to the buy dialog without asking
					// for the age again.
					P3GameMgr.Instance.myAgeType = _tempMyAgeType;
					_tempMyAgeType = eMyAgeType.None;

					if( _currentTIShop != null )	// 연령 체크에 들어갔다가 취소하지 않았다면 계속 구매 절차를 진행하라.
					{
						scriptShopMessageMgr.ShowForBuy(_currentTIShop,
														new EventDelegate(this, "OnClicked_BuyOk"),
														new EventDelegate(this, "OnClicked_Close"),
														new EventDelegate(this, "OnClicked_Close")	);
					}
				}
				else
				{
					string msgDesc = string.Empty;

					// Unlisted result codes leave msgDesc empty. _tempMyAgeType is not reset on
					// failure, so it stays until the next age choice or cancel.
					switch( resMyAge.result )
					{
					case ResMyAge.ResultCode.UNKNOWN:					msgDesc = Util.NSL("알려지지 않은 문제가 발생했습니다.");  break;
					case ResMyAge.ResultCode.DATABASE_ERROR:			msgDesc = Util.NSL("테이블 에러!.");  break;
					case ResMyAge.ResultCode.UNKNOWN_AGE_TYPE:			msgDesc = Util.NSL("UNKNOWN_AGE_TYPE.");  break;
					case ResMyAge.ResultCode.ALREADY_SET_MY_AGE:		msgDesc = Util.NSL("ALREADY_SET_MY_AGE.");  break;
					}

					P3GlobalEventMgr.Instance.ShowNetworkErrorMessage(Util.NSL("다이아 구입"), msgDesc);
				}

				break;
			}

			default:
			{
				// Protocols not handled here are only logged.
				Debug.Log("Error : Unknown Protocol[" + iProtocol + "]");
				break;
			}
		}
	}
}
