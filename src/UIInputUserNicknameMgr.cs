/*
 * Handles a nickname entry dialog. Init fills the input, points both submit and the OK button at
 * OnClicked_InputUserNickname, and shows the account number when a current name exists. Validation
 * checks length 2–8, a change from the current name, banned words, and that each character is
 * renderable; any failure is written through UpdateMessage. A valid name leads to a SystemMsgMgr
 * confirmation, whose OK forwards to the target object and function given to Init.
 * ChangeNickComplete refreshes the top info bar and hides the dialog.
 */
using UnityEngine;
using System;
using dralelor;

public class UIInputUserNicknameMgr : MonoBehaviour
{
    public UIInput inputUserNickname;
    public UIButton buttonOk;
    public UILabel labelMessage;
    
    public GameObject goUserNickChangeRoot;
    public UILabel labelUserNick;
    public UILabel labelIDForJapan;
    
    /// <summary>
    /// Holds the current name; a submission equal to it counts as unchanged.
    /// </summary>
    private string _defaultText;
    private GameObject _targetObject;
    private string _targetFunc;
    
    private const int NICK_LIMIT_MIN_LENGTH = 2;
    private const int NICK_LIMIT_MAX_LENGTH = 8;
    
    public void OnClicked_Close()
    {
        this.gameObject.SetActive(false);
    }
    
    /// <summary>
    /// Runs after a successful change. The message's button calls CloseMessage on SystemMsgMgr
    /// itself, and this dialog is hidden right away.
    /// </summary>
    public void ChangeNickComplete()
    {
        if (P3GlobalDatas.scriptUIMainRoomTopInfoMgr != null)
        {
            P3GlobalDatas.scriptUIMainRoomTopInfoMgr.UpdateUserNick();
            P3GlobalDatas.scriptUIMainRoomTopInfoMgr.UpdateChangeNickInfo();
        }
        
        SystemMsgMgr.Instance.ShowMessage(Util.NSL("알림"),
                                          Util.NSL("유저 이름 변경이 완료되었습니다."),
                                          SystemMsgMgr.Instance.gameObject, "CloseMessage");
        this.OnClicked_Close();
    }
    
    void OnClicked_CloseMessage()
    {
        SystemMsgMgr.Instance.CloseMessage();
    }
    
    /// <summary>
    /// Confirmation OK: closes the message and forwards to the target set in Init, which makes the
    /// actual change request.
    /// </summary>
    void OnClicked_InputUserNickname_Ok()
    {
        SystemMsgMgr.Instance.CloseMessage();
        if (_targetObject != null && _targetFunc != null)
        {
            _targetObject.SendMessage(_targetFunc, SendMessageOptions.DontRequireReceiver);
        }
    }
    
    public void Init(string defaultText, GameObject targetObject, string targetFunc)
    {
        _defaultText = defaultText;
        _targetObject = targetObject;
        _targetFunc = targetFunc;
        
        inputUserNickname.defaultText = _defaultText;
        inputUserNickname.value = _defaultText;
        // The field accepts 30 characters, more than the maximum of 8; the length rule is enforced
        // on submit instead.
        inputUserNickname.characterLimit = 30;
        // Clearing before adding keeps repeated Init calls from stacking handlers.
        inputUserNickname.onSubmit.Clear();
        inputUserNickname.onSubmit.Add(new EventDelegate(this, "OnClicked_InputUserNickname"));
        
        buttonOk.onClick.Clear();
        buttonOk.onClick.Add(new EventDelegate(this, "OnClicked_InputUserNickname"));
        
        labelMessage.text = string.Format("{0}\n{1}", Util.NSL("새로운 유저 이름을 입력해주세요."), 
            Util.NSL("전각 8문자까지 기호를 제외하고 입력"));

        // An empty default means there is no existing name, so the block showing the ID is hidden.
        if (string.IsNullOrEmpty(_defaultText))
        {
            if (goUserNickChangeRoot.activeSelf == true)
            {
                goUserNickChangeRoot.SetActive(false);
            }
        }
        else
        {
            if (goUserNickChangeRoot.activeSelf == false)
            {
                goUserNickChangeRoot.SetActive(true);
            }
            labelUserNick.text = string.Format("[4B341F]{0} : {1}\n[FF0000]{2}", Util.NSL("당신 ID"), P3GameMgr.Instance.account.userNo, Util.NSL("※이 ID는 기종 변경시에 사용합니다."));
            labelIDForJapan.text = Util.NSL("당신의 이름");
        }
    }
    
    /// <summary>
    /// Each character must pass char.IsLetterOrDigit. It must also exist in the label's TrueType
    /// font, or otherwise in the bitmap font's dynamic font if one is set, so the name can be
    /// drawn. An empty string returns true, but the length check runs first.
    /// </summary>
    bool isLetterOrNumber(string nick)
    {
        for (int ii = 0; ii < nick.Length; ii++)
        {
            bool isLetterOrDigit = char.IsLetterOrDigit(nick[ii]);
            if (isLetterOrDigit == false)
            {
                return false;
            }

            if(labelMessage.trueTypeFont != null)
            {
                if(labelMessage.trueTypeFont.HasCharacter(nick[ii]) == false)
                {
                    return false;
                }
            }
            else if(labelMessage.bitmapFont != null)
            {
                if( labelMessage.bitmapFont.dynamicFont != null &&
                    labelMessage.bitmapFont.dynamicFont.HasCharacter(nick[ii]) == false)
                {
                    return false;                    
                }
            }

            // These two code points are rejected even when they pass the checks above.
            if (Convert.ToInt32(nick[ii]) == 4510) return false;
            if (Convert.ToInt32(nick[ii]) == 4514) return false;
        }
        return true;
    }

    bool isFirstCharLetter(string nick)
    {
        return char.IsLetter(nick[0]);
    }
    
    public void OnClicked_InputUserNickname()
    {
        // Length counts UTF-16 units; for example, a 1-character or 9-character entry gives
        // NAME_ERROR.
        if (inputUserNickname.value.Length < NICK_LIMIT_MIN_LENGTH || inputUserNickname.value.Length > NICK_LIMIT_MAX_LENGTH)
        {
            UpdateMessage(ResChangeNick.ResultCode.NAME_ERROR);
            return;
        }
        // An unchanged name is reported as already in use.
        if (inputUserNickname.value == _defaultText)
        {
            UpdateMessage(ResChangeNick.ResultCode.ALREADY_USE_NAME);
            return;
        }
        
        string strBanLangText = string.Empty;
        // The matched banned text returned by the out parameter is not used.
        if (P3String.IsContainBanLanguage(inputUserNickname.value, out strBanLangText, eBanTextType.All))
        {
            UpdateMessage(ResChangeNick.ResultCode.UNAVAILABLE_STRING);
            return;
        }

        if (!isLetterOrNumber(inputUserNickname.value))
        {
            UpdateMessage(ResChangeNick.ResultCode.UNAVAILABLE_STRING);
            return;
        }
        
        // Util.JOSA picks the particle to attach to the typed name. The OK and cancel buttons call
        // back by name on this GameObject.
        SystemMsgMgr.Instance.ShowMessage(
            Util.NSL("유저 이름 결정"),
            string.Format(Util.NSL("유저 이름을 [b]{0}[/b]{1}\n결정하시겠습니까?"), 
                inputUserNickname.value,
                Util.JOSA(inputUserNickname.value, "으로", false)),
            this.gameObject,
            "OnClicked_InputUserNickname_Ok",
            "OnClicked_CloseMessage"
            );
    }
    
    /// <summary>
    /// Each code shows its reason followed by the same input hint line; a code with no case leaves
    /// the label as it was.
    /// </summary>
    public void UpdateMessage(ResChangeNick.ResultCode code)
    {
        switch (code)
        {
        case ResChangeNick.ResultCode.UNKNOWN_ERROR:
            labelMessage.text = string.Format("{0}\n{1}", Util.NSL("알려지지 않은 문제가 발생했습니다."),
                Util.NSL("전각 8문자까지 기호를 제외하고 입력"));
            break;

        case ResChangeNick.ResultCode.WRONG_TABLE:
            labelMessage.text = string.Format("{0}\n{1}", Util.NSL("테이블 데이터 오류입니다."),
                Util.NSL("전각 8문자까지 기호를 제외하고 입력"));
            break;

        case ResChangeNick.ResultCode.WRONG_COUPON:
            labelMessage.text = string.Format("{0}\n{1}", Util.NSL("쿠폰이 없습니다."),
                Util.NSL("전각 8문자까지 기호를 제외하고 입력"));
            break;

        case ResChangeNick.ResultCode.ALREADY_USE_NAME:
            labelMessage.text = string.Format("{0}\n{1}", Util.NSL("사용중인 이름입니다."),
                Util.NSL("전각 8문자까지 기호를 제외하고 입력"));
            break;
        case ResChangeNick.ResultCode.UNAVAILABLE_STRING:
            labelMessage.text = string.Format("{0}\n{1}", Util.NSL("사용불가능한 문자가 있습니다."),
                Util.NSL("전각 8문자까지 기호를 제외하고 입력"));
            break;
        case ResChangeNick.ResultCode.INVALID_TIME:
            labelMessage.text = string.Format("{0}\n{1}", Util.NSL("이름 변경 가능한 시간이 아닙니다."),
                Util.NSL("전각 8문자까지 기호를 제외하고 입력"));
            break;
        case ResChangeNick.ResultCode.NAME_ERROR:
            // Built from the constants, so it reads "2~8".
            string strAvailableText = string.Format(Util.NSL("{0}~{1}글자로 만들어주세요."),
                NICK_LIMIT_MIN_LENGTH, NICK_LIMIT_MAX_LENGTH);
            
            labelMessage.text = string.Format("{0}\n{1}", strAvailableText, 
                Util.NSL("전각 8문자까지 기호를 제외하고 입력"));
            break;
        }
    }
}
