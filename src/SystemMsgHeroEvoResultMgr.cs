/*
 * Fills the evolution result popup with the given title and message, the iCP total against
 * P3Constant.MAX_CONVERT_POINT plus the gain, and the close button callback.
 */
using UnityEngine;

public class SystemMsgHeroEvoResultMgr : MonoBehaviour
{
	public UILabel	labelTitle;
	public UILabel	labelMessage;

	public UILabel	labelCP;
	public UILabel	labelCPMaxLimit;

	public GameObject	goButtonClose;

	public void Init(string strTitle, string strMessage, int iGainCP, bool bCPMaxLimit, GameObject targetObject, string targetFuncClose)
	{
		labelTitle.text = strTitle;
		labelMessage.text = strMessage;

		// Reads, for example, 120/500 (+30).
		labelCP.text = string.Format("{0}/{1} (+{2})", P3GameMgr.Instance.iCP, P3Constant.MAX_CONVERT_POINT, iGainCP);
		if (bCPMaxLimit)
		{
			// The NGUI colour tags make this warning red; otherwise the label is cleared so an
			// earlier warning does not remain.
			labelCPMaxLimit.text = string.Format("[c][ff0000]({0})[-][/c]", Util.NSL("에테르 조각을 더이상 획득할 수 없습니다."));
		}
		else
		{
			labelCPMaxLimit.text = string.Empty;
		}

		if (goButtonClose != null)
			goButtonClose.GetComponent<ButtonControl>().SetButtonInfo(targetObject, targetFuncClose);
	}
}
