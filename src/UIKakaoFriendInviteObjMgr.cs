/*
 * Shows one row in a list of Kakao friends who can be invited: the friend's icon, the nickname
 * with emoji removed, and an invite status with a button sprite. Init stores the friend, a target
 * object and a method name, then calls UpdateContents. Update also calls UpdateContents on every
 * frame, so the row is rebuilt from the friend and from the invite state that
 * UpdateKakaoInviteState works out. A click puts the friend in P3GlobalDatas.currKakaoFriend and
 * sends this row to the target method by SendMessage, so the receiver can read the friend and its
 * state through the two getters.
 */
using UnityEngine;
using static KakaoFriends;
using dralelor;

/// <summary>
/// 카카오 초대가능한 친구 프리팹.
/// 
/// </summary>
/// 
public class UIKakaoFriendInviteObjMgr : cUIScrollListBase 
{
    public GameObject goKakaoFriendIconRoot;
    public UIKakaoFriendIconMgr scriptKakaoFriendIconMgr;
    public UILabel labelName;

	public GameObject goInviteRoot;
    public UILabel labelInviteStatus;
    public UISprite spriteInviteButton;
	
	public GameObject goSpriteDotLine;     ///< 영웅 시트 아래 dot line
    
    /// <summary>
    /// Null until Init. A null friend gives the _None state, an empty name and a hidden invite
    /// area.
    /// </summary>
    private Friend _kakaoFriend = null;    ///< 영을 수 있게 카카오 서버에서 받아온 친구 정보
    private eKakaoInviteState _eKakaoInviteState = eKakaoInviteState._None; ///< 초대 상태
    /// <summary>
    /// A click reaches the target only when this and _targetFuncInvite are both set. Because of
    /// DontRequireReceiver, a target without that method raises no error.
    /// </summary>
    private GameObject _targetObject;
    private string _targetFuncInvite = null;

    public Friend GetKakaoFriend() { return _kakaoFriend; }
    public eKakaoInviteState GetKakaoInviteState(){ return _eKakaoInviteState;}
    
    private void OnClicked_Invite()
    {
		if(_kakaoFriend == null)		return;
		
		// The global is set before the message goes out, so the receiver can already read it
		// during the call. The invite state is not checked here; the receiver gets this row and
		// can call GetKakaoInviteState.
		P3GlobalDatas.currKakaoFriend = _kakaoFriend;

        if (_targetObject != null && _targetFuncInvite != null)
            _targetObject.SendMessage(_targetFuncInvite, this, SendMessageOptions.DontRequireReceiver);
    }

    public void Init(Friend kakaoFriend, GameObject targetObject, string targetFuncInvite)
    {
        _kakaoFriend = kakaoFriend;
        _targetObject = targetObject;
        _targetFuncInvite = targetFuncInvite;

        UpdateContents();
    }

    /// <summary>
    /// Runs every frame, so a change in friendListMgr's invite record, such as after an invite is
    /// sent, shows on the next frame without another Init.
    /// </summary>
    public void Update()
    {
        UpdateContents();
    }

    private void UpdateKakaoInviteState()
    {
        // The checks run in a fixed order and stop at the first match: no friend, then an
        // unsupported device, then already invited, and Ready otherwise. Because the device check
        // comes first, an unsupported friend shows CannotInvite even if it was already invited.
        if (_kakaoFriend == null)
        {
            _eKakaoInviteState = eKakaoInviteState._None;
            return;
        }
        else
        {
            // 상대가 초대를 지원하지 않는 디바이스인지 체크.
            if (false == _kakaoFriend.supportedDevice)
            {
                _eKakaoInviteState = eKakaoInviteState.CannotInvite;
                return;
            }

            // 이미 초대 했는지 체크.
            if (false == P3GameMgr.Instance.friendListMgr.CanKakaoFriendInvite(_kakaoFriend.userid))
            {
                _eKakaoInviteState = eKakaoInviteState.Invited;
                return;
            }

            _eKakaoInviteState = eKakaoInviteState.Ready;
        }
    }

    private void UpdateContents()
    {
        if (scriptKakaoFriendIconMgr == null)
        {
            // The icon prefab is created under goKakaoFriendIconRoot only when no icon script is
            // set, so that root must be assigned in that case. Later calls reuse the same icon.
            GameObject goKakaoFriend = Util.AddPrefabsObject("UI/prefKakaoFriendIcon", goKakaoFriendIconRoot.transform);
            scriptKakaoFriendIconMgr = goKakaoFriend.GetComponent<UIKakaoFriendIconMgr>();
        }
        scriptKakaoFriendIconMgr.Init(_kakaoFriend);

        if (_kakaoFriend == null)
        {
            labelName.text = string.Empty;
        }
        else
        {
            labelName.text = Util.RemoveEmoji(_kakaoFriend.nickname, labelName);
            Debug.Log(string.Format("RemoveEmoji : {0} -> {1}", _kakaoFriend.nickname, labelName.text));
        }

        UpdateKakaoInviteState();
        switch (_eKakaoInviteState)
        {
            case eKakaoInviteState._None:
                // _None clears the name a second time and hides the whole invite area.
                labelName.text = string.Empty;
                if (goInviteRoot.activeSelf)
                    goInviteRoot.gameObject.SetActive(false);
                break;
            case eKakaoInviteState.CannotInvite:
                {
                    if (false == goInviteRoot.activeSelf)
                        goInviteRoot.gameObject.SetActive(true);

                    // The status text comes from Util.NSL, wrapped in NGUI color tags.
                    // CannotInvite keeps the invite button sprite but draws it at half alpha.
                    labelInviteStatus.text = string.Format("[c][eea396]{0}[-][/c]", Util.NSL("초대불가"));
                    spriteInviteButton.spriteName = "UI_Button_Invite01";
                    // MakePixelPerfect runs after each sprite change so the sprite takes the size
                    // of its new image. Invited uses a check icon, while the other cases use the
                    // button sprite.
                    spriteInviteButton.MakePixelPerfect();
                    spriteInviteButton.color = new Color(1f, 1f, 1f, 0.5f);
                }                
                break;
            case eKakaoInviteState.Invited:
                {
                    if (false == goInviteRoot.activeSelf)
                        goInviteRoot.gameObject.SetActive(true);

                    labelInviteStatus.text = string.Format("[c][a7e371]{0}[-][/c]", Util.NSL("초대완료"));
                    spriteInviteButton.spriteName = "Icon_Checked";
                    spriteInviteButton.MakePixelPerfect();
                    spriteInviteButton.color = new Color(1f, 1f, 1f, 1f);
                }
                break;

            case eKakaoInviteState.Ready:
                {
                    if (false == goInviteRoot.activeSelf)
                        goInviteRoot.gameObject.SetActive(true);                    

                    // Ready uses the same sprite as CannotInvite, at full alpha and with a
                    // different text color.
                    labelInviteStatus.text = string.Format("[c][35a7ff]{0}[-][/c]", Util.NSL("초대하기"));
                    spriteInviteButton.spriteName = "UI_Button_Invite01";
                    spriteInviteButton.MakePixelPerfect();
                    spriteInviteButton.color = new Color(1f, 1f, 1f, 1f);
                }                
                break;
        }
    }
}
