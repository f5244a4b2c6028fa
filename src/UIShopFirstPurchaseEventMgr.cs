/*
 * On click, shows a localized system message explaining the first-purchase 1+1 event; the message
 * manager's CloseMessage dismisses it.
 */
using UnityEngine;

public class UIShopFirstPurchaseEventMgr : MonoBehaviour {
	
	private void OnClick()
	{
		SystemMsgMgr.Instance.ShowMessage(Util.NSL("첫 구매 1+1 이벤트", "First purchase event 1+1"), 
				Util.NSL("현금으로 구매하는 첫 상품에 한하여 동일한 상품을 1개 더 지급해드립니다.\n(단, 월정액 패키지와 유저 이름 변경권은 제외됩니다)", 
				"for the first purchase of the product , the same product will be provided"),
				SystemMsgMgr.Instance.gameObject, "CloseMessage");
	}
}
