/*
 * Collects a password twice for moving the account to a new device, checks both entries locally,
 * and sends the change-device request with the account's user number and this device's UUID. Init
 * and PanelMoveExit hand the panel's slide-in and slide-out to UIEnterExitMgr. The back and close
 * handlers clear both inputs before handing control back. Each validation failure shows a message
 * box whose close callback is Closed_MsgBox.
 */
using UnityEngine;
using System;
using dralelor;

public class PanelDeviceChangeMgr : MonoBehaviour
{
    public UIEnterExitMgr scriptEnterExitMgr;

	public UIInput InputPassword;
	public UIInput InputPasswordCheck;

    public UILabel labelId;
    public UILabel lablePassword;
    public UILabel lablePasswordCheck;

	public GameObject goButtonClose;
	public GameObject goButtonCancel;

    // Use this for initialization
    void Awake()
    {
            // The label is filled once on Awake, not on each Init, so it keeps the user number of
            // the account loaded at that time.
            labelId.text = P3GameMgr.Instance.account.userNo;
    }

	void OnDisable()
	{
		// Clearing on disable keeps a typed password from carrying over to the next time the panel
		// is shown.
		InputPassword.value = string.Empty;
		InputPasswordCheck.value = string.Empty;
	}

    public void Init()
    {
        // The second flag is false only when the previous main scene mode was DeviceChange, and
        // true from any other mode.
        scriptEnterExitMgr.OnEnter(true, 
            (P3GlobalDatas.scriptMainSceneMgr.prevMainSceneMode == eMainMode.DeviceChange) ? false : true, 
            null, null);
    }

    public void PanelMoveExit(bool bToRight, GameObject targetObject, string targetFunc)
    {
        scriptEnterExitMgr.OnExit(bToRight, targetObject, targetFunc);
    }

    public void OnClicked_Back()
    {
		InputPassword.value = string.Empty;
		InputPasswordCheck.value = string.Empty;

		// DontRequireReceiver keeps SendMessage silent if the main scene manager has no method by
		// that name.
		P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_PrevPanel", SendMessageOptions.DontRequireReceiver);
    }

    public void OnClicked_ClosePanel()
    {
		InputPassword.value = string.Empty;
		InputPasswordCheck.value = string.Empty;

		P3GlobalDatas.PanelCloseAfterAction();
    }

	public void OnClicked_DeviceChange()
	{
		if (IsInputOk())
		{
			string userid = P3GameMgr.Instance.account.userNo;
			string pass = InputPassword.value;
			// Only the first field is sent; the check field is used by IsInputOk alone.
			P3NetworkMgr.Instance.controller.ReqChangeDeviceStart(userid, pass, Util.GetUUID());
		}
	}

	/// <summary>
	/// Tests run in order (length, characters, equality), and the first failing test shows its
	/// message box and returns false.
	/// </summary>
	public bool IsInputOk()
	{
		// This step fails only when both values are shorter than 8 characters; for example,
		// "abc12" typed in both fields is rejected here.
		if (InputPassword.value.Length < 8 && InputPasswordCheck.value.Length < 8)
		{
			SystemMsgMgr.Instance.ShowMessage(Util.NSL("기종변경"), Util.NSL("입력된 정보가 정확하지 않습니다.입력 정보를 확인해 주세요."), gameObject, "Closed_MsgBox");
			return false;

		} 
		
		if (!isLetterOrNumber(InputPassword.value, lablePassword) || !isLetterOrNumber(InputPasswordCheck.value, lablePasswordCheck))
		{
			SystemMsgMgr.Instance.ShowMessage(Util.NSL("기종변경"), Util.NSL("입력된 정보가 정확하지 않습니다.입력 정보를 확인해 주세요."), gameObject, "Closed_MsgBox");
			return false;
		}

		if (InputPassword.value != InputPasswordCheck.value)
		{
			SystemMsgMgr.Instance.ShowMessage(Util.NSL("기종변경"), Util.NSL("입력된 정보가 정확하지 않습니다. 확인용 패스워드가 일치하지 않습니다."), gameObject, "Closed_MsgBox");
			return false;
		}

		return true;
	}

	public void Closed_MsgBox()
	{
		SystemMsgMgr.Instance.CloseMessage();
	}


    /// <summary>
    /// Accepts a string only if every character passes Char.IsLetterOrDigit, can be drawn by the
    /// label's font (the TrueType font if set, else the bitmap font's dynamic font, unchecked if
    /// neither), and is not one of the two code points tested below. An empty string returns true.
    /// </summary>
    bool isLetterOrNumber(string nick, UILabel label)
    {
        for (int i = 0; i < nick.Length; i++)
        {
            bool bIsTrue = Char.IsLetterOrDigit(nick[i]);
            if (bIsTrue == false)
                return false;

            if (label.trueTypeFont != null)
            {
                if (label.trueTypeFont.HasCharacter(nick[i]) == false)
                    return false;
            }
            else if (label.bitmapFont != null && label.bitmapFont.dynamicFont != null)
            {
                if (label.bitmapFont.dynamicFont.HasCharacter(nick[i]) == false)
                    return false;
            }

            if (Convert.ToInt32(nick[i]) == 4510)
                return false;
            if (Convert.ToInt32(nick[i]) == 4514)
                return false;
        }
        return true;
    }
}
