/*
 * A starter-package popup that offers three packages, each limited to one purchase per week. Awake
 * runs Init with no callback, which loads the package rows from the shop table once and draws the
 * buttons and prices; a caller can run Init again to set the close target. A buy click checks the
 * purchase flag, sends the request and redraws on either result, while a coroutine updates the
 * weekly reset countdown once a second. The instance is published in P3GlobalDatas while it is
 * enabled, and closing it notifies the target and destroys the popup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIShopStarterPackageMgr : MonoBehaviour {

	public eP3Language currLanguage;

	public GameObject goRoot;

	public UILabel labelRechargeMessage;

	/// <summary>
	/// These arrays have four slots, but only indexes 1 to 3 are read, matching the package
	/// numbers.
	/// </summary>
	public UIButton[] 	aButtonBuy = new UIButton[4];
	public UISprite[] 	aSpriteSoldOut = new UISprite[4];

	public UILabel[]	aPriceLabel = new UILabel[4];
	public UILabel[]	aPriceLabelBG = new UILabel[4];
	public UILabel[]	aPriceOldLabel = new UILabel[4];

	public GameObject goShopFirstPurchaseEventPosition;
	public GameObject goUIShopFirstPurchaseEvent = null;

	private int	_iCurrentPackageIndex;
	/// <summary>
	/// Package rows keyed by item_index, which is the package number used by the buy handlers;
	/// filled once.
	/// </summary>
	private System.Collections.Generic.Dictionary<int, P3TIShop> _dicTIShop = new System.Collections.Generic.Dictionary<int, P3TIShop>();

	private GameObject _targetObject = null;
	private string	_targetFunc = null;

	/// <summary>
	/// Init runs here with no close target so the popup is drawn as soon as it exists; billing is
	/// set up only when the server is in use.
	/// </summary>
	void Awake() {
		Init(null, null);
		
		if(P3GlobalDatas.bUseServer) {
			P3InAppBillingMgr.Instance.Init();
		}
	}
	
	void OnEnable() {
		if(P3GlobalDatas.scriptUIShopStarterPackageMgr != this) {
			P3GlobalDatas.scriptUIShopStarterPackageMgr = this;
		}
	}	
	
	void OnDisable() {
		
		// Cleared only if it still points at this instance, so a newer popup registered in the
		// meantime is not dropped.
		if(P3GlobalDatas.scriptUIShopStarterPackageMgr == this) {
			P3GlobalDatas.scriptUIShopStarterPackageMgr = null;
		}
	}

	private void FindShopTables() {
		
		// The early return makes repeated Init calls reuse the rows. Table rows are read by index
		// 1 to count, and a second Package row with the same item_index would make Add throw.
		if(_dicTIShop.Count > 0) {
			return;
		}
		
		int iCount = P3TableMgr.Instance.GetCount(eTableType.Shop);
		for(int i = 1; i <= iCount; i++ ) {
			P3TIShop tiShop = (P3TIShop)P3TableMgr.Instance.GetData(eTableType.Shop, i);
			if(tiShop.product_type == (int)eShopProductType.Package) {
				_dicTIShop.Add(tiShop.item_index, tiShop);
			}
		}
	}
	
	public void Init(GameObject targetObject, string targetFuncClose ) {
		
		_targetObject = targetObject;
		_targetFunc = targetFuncClose;
		
		FindShopTables();
		UpdateContents();

		UIMainSceneBackMessageRegister.Set(this.gameObject, "OnClicked_Close");
		
		goRoot.transform.localScale = new Vector3(0.0f, 1.0f, 1.0f);
		TweenScale ts = TweenScale.Begin(goRoot, 0.25f, Vector3.one);
		ts.method = UITweener.Method.EaseInOut;

		// Keys 1, 2 and 3 must exist in _dicTIShop or these lookups throw. Each package passes its
		// own factor for the old-price label.
		aPriceLabel[1].text 	= Util.GetCashPriceString(_dicTIShop[1]);
		aPriceLabel[2].text 	= Util.GetCashPriceString(_dicTIShop[2]);
		aPriceLabel[3].text 	= Util.GetCashPriceString(_dicTIShop[3]);

		aPriceOldLabel[1].text 	= Util.GetCashPriceString(_dicTIShop[1], 0.33f);
		aPriceOldLabel[2].text 	= Util.GetCashPriceString(_dicTIShop[2], 0.35f);
		aPriceOldLabel[3].text 	= Util.GetCashPriceString(_dicTIShop[3], 0.48f);

		aPriceLabelBG[1].text 	= Util.GetCashPriceString(_dicTIShop[1]);
		aPriceLabelBG[2].text 	= Util.GetCashPriceString(_dicTIShop[2]);
		aPriceLabelBG[3].text 	= Util.GetCashPriceString(_dicTIShop[3]);
	}

	IEnumerator Co_UpdateRechargeMessage() {
		while(true) {
			// While server time is at or before the next weekly reset the remaining time is
			// appended; after that only the base notice shows.
			if(Util.GetDateTimeNowByServer() <= P3GameMgr.Instance.dtNextWeeklyResetTime) {
				// 바로 표시.
				labelRechargeMessage.text = string.Format("{0} ( {1} {2} )",
					Util.NSL("*각 패키지는 매주 1회만 구매 가능합니다."),
					Util.GetLeftTimeStringFromDateTime(P3GameMgr.Instance.dtNextWeeklyResetTime, SystemSettingMgr.language != eP3Language.ko, false),
					Util.NSL("남음"));
					
			}else{
				labelRechargeMessage.text = Util.NSL("*각 패키지는 매주 1회만 구매 가능합니다.");
			}
			yield return new WaitForSeconds(1.0f);
		}
	}

	public void Refresh() {
		UpdateContents();
	}
	
	private void UpdateContents() {

		if(currLanguage != SystemSettingMgr.language) {
			currLanguage = SystemSettingMgr.language;
		}

		// Each package button is disabled and marked sold out once IsAlreadyBuyShopPackage reports
		// that package as bought.
		for(int i = 1; i <= 3; i++) {
			if(P3GameMgr.Instance.IsAlreadyBuyShopPackage(i)) {
				aButtonBuy[i].isEnabled = false;
				aSpriteSoldOut[i].gameObject.SetActive(true);
				
			}else{
				aButtonBuy[i].isEnabled = true;
				aSpriteSoldOut[i].gameObject.SetActive(false);
			}
		}
		
		UpdateShopFirstPurchaseEventInfo();
		
		// Stopping by name before starting leaves a single countdown loop; the string form is used
		// on both calls because only coroutines started by string can be stopped by string.
		StopCoroutine("Co_UpdateRechargeMessage");
		StartCoroutine("Co_UpdateRechargeMessage");
	}
	
	public void OnClicked_BuyPackage1( ) {
		Proc_BuyPackage(1);
	}
	
	public void OnClicked_BuyPackage2( ) {
		Proc_BuyPackage(2);
	}
	
	public void OnClicked_BuyPackage3( ) {
		Proc_BuyPackage(3);
	}
	
	private void Proc_BuyPackage(int iPackageIndex) {

		// Shows a message and sends no request for a package already bought.
		if(P3GameMgr.Instance.IsAlreadyBuyShopPackage(iPackageIndex)) {
			SystemMsgMgr.Instance.ShowMessage(Util.NSL("알림"), Util.NSL("더 이상 구매할 수 없는 상품입니다."), SystemMsgMgr.Instance.gameObject, "CloseMessage");
			return;
		}
		
		_iCurrentPackageIndex = iPackageIndex;
		P3TIShop tiShop = _dicTIShop[_iCurrentPackageIndex];
		// The result comes back by callback name; success and failure both call Refresh, so the
		// sold-out state is redrawn either way.
		P3GlobalEventMgr.Instance.NSend_ReqShopBuy(tiShop, base.gameObject, "OnBuyPackageSucc", "OnBuyPackageFail");
	}
	
	private void OnBuyPackageSucc() {
		Refresh();
	}

	private void OnBuyPackageFail() {
		Refresh();
	}
	
	public void OnClicked_Close() {

		P3SoundPlayer.Touch01();
		
		// Notifies the caller before destroying; after only the Init from Awake no message is
		// sent.
		if(_targetObject != null && _targetFunc != null) {
			_targetObject.SendMessage(_targetFunc, SendMessageOptions.DontRequireReceiver);
		}

		Destroy(gameObject);
	}
	
	public void UpdateShopFirstPurchaseEventInfo() {
		if(P3GameMgr.Instance.IsShopFirstPurchaseEventOpen()) {
			// The event prefab is created once under its anchor and after that only shown or
			// hidden.
			if(goUIShopFirstPurchaseEvent == null) {
				goUIShopFirstPurchaseEvent = Util.AddPrefabsObject("UI/prefShopFirstPurchaseEvent", goShopFirstPurchaseEventPosition.transform);
			}
		
			if(!goUIShopFirstPurchaseEvent.activeSelf) {
				goUIShopFirstPurchaseEvent.SetActive(true);
			}
		} else {
			if((goUIShopFirstPurchaseEvent != null)
				&& goUIShopFirstPurchaseEvent.activeSelf) {
				goUIShopFirstPurchaseEvent.SetActive(false);
			}
		}
	}
}
