/*
 * Shows one help page chosen by number. UpdateHelpInfo sets the title and body labels for pages 1
 * to 9, and Init resets the scroll view and plays the panel's enter transition. Text pages are
 * loaded from the localization bundle as TextAssets and kept in arrayString by page number, so
 * later visits reuse the stored string. The gem balance page is instead rebuilt from the current
 * cash values on every call. selectedIndex remembers the last page so that Init can refresh the
 * balance page before entering.
 */
using UnityEngine;

public class PanelHelpSelectInfoMgr : MonoBehaviour
{
	public UIEnterExitMgr scriptEnterExitMgr;
	public UILabel labelTitle;
	public UILabel labelHelpInfo;
	public UIScrollBar scrollbar;
	public UIDragScrollView dragScrollView;
	
	/// <summary>
	/// Last index passed to UpdateHelpInfo, stored even when it matches no case; 0 until the first
	/// call.
	/// </summary>
	private int selectedIndex;
	/// <summary>
	/// Page bodies indexed by page number 0 to 9, where string.Empty means not loaded yet;
	/// UpdateHelpInfo never writes slots 0 and 8.
	/// </summary>
	private string[] arrayString = {string.Empty , string.Empty , string.Empty , string.Empty , string.Empty, string.Empty , string.Empty , string.Empty , string.Empty , string.Empty };
    #region Panel Rule
	public void Init()
	{
		// The scrollbar and scroll view are reset first so that a page opens at its top rather
		// than where the previous page was left.
		dragScrollView.scrollView.verticalScrollBar.value = 0;
		dragScrollView.scrollView.ResetPosition();
		// 다이아 내역일때
		if ( 2 == selectedIndex )
		{
			// Only the balance page is refreshed here, because its text depends on live cash
			// values; other pages keep the text UpdateHelpInfo last set. OnEnterReady gets the
			// same direction flag as OnEnter below.
			scriptEnterExitMgr.OnEnterReady(true,P3GlobalDatas.scriptMainSceneMgr.prevMainSceneMode ==eMainMode.HelpSelectInfo ?false : true);
			UpdateHelpInfo(2);
		}
		
		scriptEnterExitMgr.OnEnter(true
			,P3GlobalDatas.scriptMainSceneMgr.prevMainSceneMode == eMainMode.HelpSelectInfo ?false : true
			,null
			,null);
	}
	
	public void ActionComplete()
	{
		
	}
	
    public void PanelMoveExit(bool bToRight, GameObject targetObject, string targetFunc)
    {
		
		scriptEnterExitMgr.OnExit(bToRight, targetObject, targetFunc);
    }
    #endregion

    #region DATA & Logic
	
	#endregion

    #region UI CallBack
    public void OnClicked_Back()
	{
		P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_PrevPanel", SendMessageOptions.DontRequireReceiver);
	}
	
	public void OnClicked_ClosePanel()
	{
		P3GlobalDatas.PanelCloseAfterAction();	
	}
	
	/// <summary>
	/// Stores selectedIndex, then fills the labels for that page; an index outside 1 to 9 matches
	/// no case and changes only selectedIndex.
	/// </summary>
	public void UpdateHelpInfo(int index)
	{
		selectedIndex = index;
		switch ( index )
		{
			case 1:
			{
				// 기종변경
				labelTitle.text =Util.NSL("기종변경");
				
				// First visit: load the TextAsset named after the page and cache its text; later
				// visits take the cached string. If the asset is missing, the title is already
				// set, the log names the asset and the body label keeps its previous text. The
				// cache stays empty, so the next call tries the load again.
				if (string.Empty == arrayString[1])
                {
                    TextAsset textString = (TextAsset)P3BundleMgr.Instance.m_LocalizationBundle.Load("[1]DeviceChange", typeof(TextAsset));
                    if (textString == null)
                    {
						Debug.Log("[1]DeviceChange");
						return;
                    }
                    arrayString[1] = textString.ToString();
                    labelHelpInfo.text = arrayString[1];
					return; 
                }
                else
                {
                    labelHelpInfo.text = arrayString[1];
					return;
                }
			}
			break;
			case 2:
			{
				// 다이아내역
				labelTitle.text =  Util.NSL("다이아 내역 확인");
				labelHelpInfo.text = Util.NSL("다이아 내역 확인");

				// Both values are cast to int and fill {0} and {1}; for example, 120 charged and
				// 30 free puts 120 on the first line and 30 on the second. The result goes into
				// arrayString[2] but is rebuilt on each call, so this slot is never read back.
				int chargedCash = (int)P3GlobalDatas.ChargedCash;
				int freeCash = (int)P3GlobalDatas.FreeCash;
				arrayString[2] = string.Format(Util.NSL("유료 보석 {0}개\n무료 보석 {1}개\n\n보석은 무료보석 부터 사용됩니다."), chargedCash, freeCash);			
				labelHelpInfo.text = arrayString[2];
			}
			break;
			case 3:
			{
				// FAQ
				labelTitle.text = "FAQ";
				
				
				// Same load-once pattern as page 1; the title here is the literal FAQ, not passed
				// through Util.NSL.
				if (string.Empty == arrayString[3])
                {
                    TextAsset textString = null;
                    textString = (TextAsset)P3BundleMgr.Instance.m_LocalizationBundle.Load("[3]Faq", typeof(TextAsset));
                    if (textString == null)
                    {
						Debug.Log("[3]Faq");
						return;
                    }
                    arrayString[3] = textString.ToString();
                    labelHelpInfo.text = arrayString[3];
					return; 
                }
                else
                {
                    labelHelpInfo.text = arrayString[3];
					return;
                }
			
			}
			break;
			case 4:
			{
				// 이용규약
				labelTitle.text = Util.NSL("이용규약");
			
				// Pages 4 to 7 and 9 repeat the page 1 pattern; only the title key and the asset
				// name differ.
				if (string.Empty == arrayString[4])
                {
                    TextAsset textString = (TextAsset)P3BundleMgr.Instance.m_LocalizationBundle.Load("[4]TermsofUse", typeof(TextAsset));
                    if (textString == null)
                    {
						Debug.Log("[4]TermsofUse");
						return;
                    }
                    arrayString[4] = textString.ToString();
                    labelHelpInfo.text = arrayString[4];
					return; 
                }
                else
                {
                    labelHelpInfo.text = arrayString[4];
					return;
                }
			}
			break;
			case 5:
			{
				// 개인정보보호정책
				labelTitle.text = Util.NSL("개인정보보호정책");
				
				if (string.Empty == arrayString[5])
                {
                    TextAsset textString = (TextAsset)P3BundleMgr.Instance.m_LocalizationBundle.Load("[5]PrivacyPolicy", typeof(TextAsset));
                    if (textString == null)
                    {
						Debug.Log("[5]PrivacyPolicy");
						return;
                    }
                    arrayString[5] = textString.ToString();
                    labelHelpInfo.text = arrayString[5];
					return; 
                }
                else
                {
                    labelHelpInfo.text = arrayString[5];
					return;
                }
			}
			break;
			case 6:
			{
				// 특정상거래법
				labelTitle.text = Util.NSL("특정상거래법");
				
				if (string.Empty == arrayString[6])
                {
                    TextAsset textString = null;
                    textString = (TextAsset)P3BundleMgr.Instance.m_LocalizationBundle.Load("[6]Commercelaw", typeof(TextAsset));
                    if (textString == null)
                    {
						Debug.Log("[6]Commercelaw");
						return;
                    }
                    arrayString[6] = textString.ToString();
                    labelHelpInfo.text = arrayString[6];
					return; 
                }
                else
                {
                    labelHelpInfo.text = arrayString[6];
					return;
                }
			
			}
			break;
			case 7:
			{
				// 자금결제법
				labelTitle.text = Util.NSL("자금결제법");
								
				if (string.Empty == arrayString[7])
                {
                    TextAsset textString = (TextAsset)P3BundleMgr.Instance.m_LocalizationBundle.Load("[7]Paymentlaw", typeof(TextAsset));
                    if (textString == null)
                    {
						Debug.Log("[7]Paymentlaw");
						return;
                    }
                    arrayString[7] = textString.ToString();
                    labelHelpInfo.text = arrayString[7];
					return; 
                }
                else
                {
                    labelHelpInfo.text = arrayString[7];
					return;
                }

			}
			break;
			case 8:
			{
				// 라이센스 
				labelTitle.text = Util.NSL("라이센스");
				// Page 8 puts the same NSL text in both title and body and uses no bundle asset or
				// cache slot.
				labelHelpInfo.text = Util.NSL("라이센스");
			}
			break;
			case 9:
			{
				// 문의
				labelTitle.text = Util.NSL("문의"); 
				if (string.Empty == arrayString[9])
                {
                    TextAsset textString = (TextAsset)P3BundleMgr.Instance.m_LocalizationBundle.Load("[9]Contact", typeof(TextAsset));
                    if (textString == null)
                    {
						Debug.Log("[9]Contact");
						return;
                    }
                    arrayString[9] = textString.ToString();
                    labelHelpInfo.text = arrayString[9];
					return; 
                }
                else
                {
                    labelHelpInfo.text = arrayString[9];
					return;
                }
			}
			break;
		}
	}
	#endregion
	
	#region Message CallBack
	#endregion
}
