/*
 * Shows the terms-of-use and privacy-policy texts with two consent toggles. InitAgree loads both
 * texts from the localization bundle into labels and stores the target object and the message name
 * to send on agreement. InitCancel wires the Cancel button. Agree sends the stored message only
 * when both toggles are on, and otherwise shows a reminder through SystemMsgMgr. InitAgree must
 * run before Agree is clicked, since the click uses the stored target.
 */
using UnityEngine;

public class SystemMsgUserAgreementMgr : MonoBehaviour
{
    public UILabel labelServiceAgree;
    public UILabel labelUserAgree;

    public UIButton buttonCancel;
    public UIButton buttonAgree;

    public UIToggle toogleService;
    public UIToggle toogleAgree;

    private GameObject goTargetObject;
    private string strTargetMessage;

    void InitText()
    {
        string strserviceAgree = string.Empty;
        string struserAgree = string.Empty;

        // The asset is loaded by name as a TextAsset; if it is missing, its name is logged and the
        // label stays empty.
        TextAsset textServiceAgree = (TextAsset)P3BundleMgr.Instance.m_LocalizationBundle.Load("[4]TermsofUse", typeof(TextAsset));
        if (textServiceAgree == null)
        {
            Debug.Log("[4]TermsofUse" +"" );
        }
        else
        {
            strserviceAgree = textServiceAgree.ToString();
        }

        TextAsset textUserAgree = (TextAsset)P3BundleMgr.Instance.m_LocalizationBundle.Load("[5]PrivacyPolicy", typeof(TextAsset));
        if (textUserAgree == null)
        {
            Debug.Log("[5]PrivacyPolicy" + "");
        }
        else
        {
            struserAgree = textUserAgree.ToString();
        }

        labelServiceAgree.text = strserviceAgree;
        labelUserAgree.text = struserAgree;
    }

    public void InitCancel(GameObject targetObject, string targetFuncClose)
    {
        if (buttonCancel != null)
            buttonCancel.GetComponent<ButtonControl>().SetButtonInfo(targetObject, targetFuncClose);
    }

    public void InitAgree(GameObject go, string strMessage)
    {
        InitText();
        goTargetObject = go;
        strTargetMessage = strMessage;
    }

    public void OnClicked_Agree()
    {
        if (toogleService.value && toogleAgree.value)
        {
            // SendMessage calls the method named strTargetMessage on the target object's
            // components.
            goTargetObject.SendMessage(strTargetMessage);
        }
        else
        {
            SystemMsgMgr.Instance.ShowMessage(Util.NSL("이용규약 및 프라이버시 폴리시"), Util.NSL("이용규약 및 프라이버시 폴리시를 확인해주세요"), SystemMsgMgr.Instance.gameObject, "CloseMessage");
        }
    }

	public void OnClicked_Closed()
	{
		// Closing only hides the dialog; no callback is sent.
		gameObject.SetActive(false);
	}
}
