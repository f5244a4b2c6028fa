using UnityEngine;
using dralelor;

/// <summary>
/// Paid shop products: asks the game server for a purchase key, has the billing platform (Fenvirio
/// SDK) take the payment, and on its answer (P3FenvirioSDKListener.onPaySuccess / onPayFailed)
/// asks the server to give the product. The caller's success or failure function is called at the
/// end.
/// </summary>
public class P3InAppBillingMgr : MonoBehaviour
{
	static P3InAppBillingMgr _instance = null;

	public static P3InAppBillingMgr Instance
	{
		get
		{
			if (_instance == null)
			{
				GameObject go = new GameObject("_P3InAppBillingMgr");
				DontDestroyOnLoad(go);
				_instance = go.AddComponent<P3InAppBillingMgr>();
			}
			return _instance;
		}
	}

	bool _bInit = false;
	bool _bBuying = false;
	P3TIShop _tiShop = null;
	string _strPayload = string.Empty;
	GooglePurchaseTemplate _purchase = null;
	GameObject _targetObject = null;
	string _targetFuncSucc = null;
	string _targetFuncFail = null;

	/// <summary>
	/// The store the platform pays through.
	/// </summary>
	public static eProviderType providerType
	{
		get
		{
			if (Application.platform == RuntimePlatform.Android)
				return eProviderType.PROVIDER_P3_GOOGLE_MARKET;
			return eProviderType.PROVIDER_APPSTORE;
		}
	}

	/// <summary>
	/// Once per session, when a shop opens: a purchase left from before is forgotten.
	/// </summary>
	public void Init()
	{
		if (_bInit)
			return;
		_bInit = true;
		_bBuying = false;

		// 결제 결과(onPaySuccess / onPayFailed)는 SDK 리스너로 옴
		if (FindObjectOfType<P3FenvirioSDKListener>() == null)
			gameObject.AddComponent<P3FenvirioSDKListener>();
		Debug.Log("P3InAppBillingMgr.Init : " + providerType);
	}

	/// <summary>
	/// Starts buying tiShop (a Cash product); one purchase at a time.
	/// </summary>
	public void Buy(P3TIShop tiShop, GameObject targetObject, string targetFuncSucc, string targetFuncFail)
	{
		Init();

		if (_bBuying)
		{
			SystemMsgMgr.Instance.ShowMessage(Util.NSL("알림", string.Empty), Util.NSL("결제가 진행 중입니다.", string.Empty), SystemMsgMgr.Instance.gameObject, "CloseMessage");
			return;
		}

		_bBuying = true;
		_tiShop = tiShop;
		_strPayload = string.Empty;
		_purchase = null;
		_targetObject = targetObject;
		_targetFuncSucc = targetFuncSucc;
		_targetFuncFail = targetFuncFail;

		P3NetworkMgr.Instance.controller.ReqShopInappBuyKey(providerType, tiShop.sku);
	}

	/// <summary>
	/// The server's purchase key (payload): the platform takes the payment with it.
	/// </summary>
	public void NProc_ShopInappBuyKey(ResShopInappBuyKey res)
	{
		if (_bBuying == false)
			return;

		if (res.result != ResShopInappBuyKey.ResultCode.SUCCESS)
		{
			Finish(false, Util.NSL("결제 키를 받지 못했습니다.", string.Empty));
			return;
		}

		_strPayload = res.payload;
		Debug.Log(string.Format("P3InAppBillingMgr. pay {0} ({1})", _tiShop.sku, _strPayload));
		Fenvirio.FenvirioSDK.Billing.pay(_tiShop.sku, _strPayload);
	}

	/// <summary>
	/// The platform took the payment: payInfo is its receipt (JSON: orderId, packageName, receipt).
	/// The server checks it and gives the product.
	/// </summary>
	public void onPaySuccess(string payInfo)
	{
		if (_bBuying == false)
			return;

		_purchase = new GooglePurchaseTemplate();
		try
		{
			Newtonsoft.Json.Linq.JObject json = Newtonsoft.Json.Linq.JObject.Parse(payInfo);
			_purchase.orderId = (string)json["orderId"];
			_purchase.packageName = (string)json["packageName"];
			_purchase.receipt = (string)json["receipt"];
		}
		catch (System.Exception e)
		{
			Debug.LogError("@@@ P3InAppBillingMgr.onPaySuccess. payInfo : " + e.Message);
			_purchase.receipt = payInfo;
		}

		P3NetworkMgr.Instance.controller.ReqShopInappBuy(providerType, _tiShop.sku, _purchase, _strPayload, false);
	}

	/// <summary>
	/// The platform did not take the payment (cancelled, refused or no store): nothing is bought.
	/// </summary>
	public void onPayFailed(string error)
	{
		if (_bBuying == false)
			return;

		Debug.Log("P3InAppBillingMgr.onPayFailed : " + error);
		Finish(false, Util.NSL("결제가 완료되지 않았습니다.", string.Empty));
	}

	/// <summary>
	/// The server gave the product (jewels); the store purchase is then consumed.
	/// </summary>
	public void NProc_ShopInappBuy(ResShopInappBuy res)
	{
		if (_bBuying == false)
			return;

		if (res.result != ResShopInappBuy.ResultCode.SUCCESS)
		{
			Finish(false, Util.NSL("결제 상품을 지급하지 못했습니다.", string.Empty));
			return;
		}

		P3GameMgr.Instance.UpdateJewel(res.current_cash);
		P3NetworkMgr.Instance.controller.ReqShopInappBuyConsume(providerType, _tiShop.sku, _purchase != null ? _purchase.receipt : string.Empty, _strPayload);
		Finish(true, null);
	}

	void Finish(bool bSucc, string strFailMessage)
	{
		GameObject targetObject = _targetObject;
		string targetFunc = bSucc ? _targetFuncSucc : _targetFuncFail;

		_bBuying = false;
		_tiShop = null;
		_targetObject = null;
		_targetFuncSucc = null;
		_targetFuncFail = null;

		if (bSucc == false)
			SystemMsgMgr.Instance.ShowMessage(Util.NSL("결제 실패", string.Empty), strFailMessage, SystemMsgMgr.Instance.gameObject, "CloseMessage");

		if (targetObject != null && string.IsNullOrEmpty(targetFunc) == false)
			targetObject.SendMessage(targetFunc, SendMessageOptions.DontRequireReceiver);
	}
}
