/*
 * A popup that offers a fixed-charge shop package. Awake initializes it with no close target and
 * starts in-app billing when a server is in use. Init looks up the shop row whose product type is
 * Comeback, refreshes localization, registers the back button to close the popup, plays an opening
 * tween and fills in the price labels. Buying is refused while a fixed charge is already active. A
 * successful purchase refreshes and closes the popup, while a failed one only refreshes. Closing
 * notifies the stored target and destroys the popup.
 */
using UnityEngine;

public class UIShopFixedChargeMgr : MonoBehaviour {
	
	// Public
	public eP3Language currLanguage;
	
	public GameObject goRoot;
	public UILabel priceLabel;
	public UILabel priceLabelBG;
	public UILabel priceOldLabel;
	
	private P3TIShop _tiShop;
	private GameObject _targetObject;
	private string _targetFunc;
	
	void Awake()
	{
		Init(null, null);
		
		if( P3GlobalDatas.bUseServer ) {
			P3InAppBillingMgr.Instance.Init();
		}
	}
	
	private void FindShopTables()
	{
		// The lookup runs once per instance; later Init calls reuse the row found.
		if (_tiShop != null) {
			return;
		}
		
		int count = P3TableMgr.Instance.GetCount (eTableType.Shop);
		// Table rows are read from 1 to count, and when several rows are Comeback the last one
		// found wins.
		for (int i = 1; i <= count; i++) {
			P3TIShop tiShop = (P3TIShop)P3TableMgr.Instance.GetData (eTableType.Shop, i);
			if (tiShop.product_type == (int)eShopProductType.Comeback) {
				_tiShop = tiShop;
			}
		}
	}
	
	public void Init(GameObject targetObject, string targetFuncClose)
	{
		_targetObject = targetObject;
		_targetFunc = targetFuncClose;
		
		FindShopTables();
		UpdateContents();
		
		UIMainSceneBackMessageRegister.Set(this.gameObject, "OnClicked_Close");
		
		// The popup opens by growing its x scale from 0 to 1 over 0.25 seconds.
		goRoot.transform.localScale = new Vector3(0f, 1f, 1f);
		TweenScale scale = TweenScale.Begin(goRoot, 0.25f, Vector3.one);
		scale.method = UITweener.Method.EaseInOut;
		
		priceLabel.text 	= Util.GetCashPriceString(_tiShop);
		priceLabelBG.text 	= Util.GetCashPriceString(_tiShop);
		priceOldLabel.text 	= Util.GetCashPriceString(_tiShop, 0.92f);
	}
	
	public void Refresh()
	{
		UpdateContents();
	}
		
	private void UpdateContents()
	{
		// onLocalize is broadcast only when the language has changed since the last update, so
		// repeated refreshes do no extra work.
		if (currLanguage != SystemSettingMgr.language) {
			currLanguage = SystemSettingMgr.language;
			this.gameObject.BroadcastMessage("onLocalize" , SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public void OnClicked_BuyPackage()
	{
		if( P3GameMgr.Instance.IsFixedChargeEnable() ) 
		{
			SystemMsgMgr.Instance.ShowWarnningMessage_UsingProduct();
			return;
		}
		
		P3GlobalEventMgr.Instance.NSend_ReqShopBuy( _tiShop , this.gameObject, "OnBuyPackageSucc", "OnBuyPackageFail" );
	}
	
	void OnBuyPackageSucc()
	{
		Refresh();
		
		OnClicked_Close();
	}
	
	void OnBuyPackageFail()
	{
		Refresh();
	}
	
	public void OnClicked_Close()
	{
		P3SoundPlayer.Touch01();
		
		if (_targetObject != null && _targetFunc != null) {
			_targetObject.SendMessage(_targetFunc, SendMessageOptions.DontRequireReceiver);
		}
		Destroy(this.gameObject);
	}
}
