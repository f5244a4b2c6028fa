/*
 * Shows one row in a game friend list: the Kakao icon, the nickname with emoji removed, optional
 * PVP league info, the time since the friend last played, and buttons to send DP and to visit the
 * friend's room. Init stores the friend, a target object and two method names, then UpdateContents
 * fills the row. Passing null as a method name hides that button, so the same row works for lists
 * with or without those actions. A click puts the friend in P3GlobalDatas.currSelectedFriend and
 * sends it to the target by SendMessage. UpdateLastPlayTime and UpdateSendDPButton are public, so
 * callers can refresh those parts on their own.
 */
using UnityEngine;
using System;

public class UIKakaoGameFriendListObjMgr : cUIScrollListBase
{
    public GameObject goKakaoFriendIconRoot;
    public UIKakaoFriendIconMgr scriptKakaoFriendIconMgr;
    public UILabel labelName;
    public UILabel labelMessage;

    public GameObject goPVPInfoRoot;
    public UISprite spritePVPLeagueIcon;
    public UILabel labelPVPLeagueGrade;
    public UILabel labelPVPScore;

    public GameObject goSendDP;
    public UIButton buttonSendDP;
    public UISprite spriteSendElement;

    public GameObject goFriendRoom;
    public UIButton buttonGoFriendRoom;
    
    public GameObject goSpriteDotLine;     ///< 영웅 시트 아래 dot line
    
    private P3Friend _friend = null;
    private GameObject _targetObject;
    private string _targetFuncSendDP = null;
    private string _targetFuncVisitFriendRoom = null;

    private void Awake()
    {
    }

    private void Start()
    {
    }

    private void Reset()
    {
    }

    public P3Friend GetFriend() { return _friend; }

    private void OnClicked_SendDP()
    {
        if(_friend != null)
        {
            // While a DP send to this friend is pending, the click is ignored. With a null friend
            // the click still goes on and sends null.
            if(_friend.bWaitSendDP)  return;
        }
            
        P3GlobalDatas.currSelectedFriend = _friend;

        // Both the target and the method name must be set. DontRequireReceiver keeps a target
        // without that method from raising an error.
        if (_targetObject != null && _targetFuncSendDP != null)
            _targetObject.SendMessage(_targetFuncSendDP, _friend, SendMessageOptions.DontRequireReceiver);
    }

    private void OnClicked_VisitFriendRoom()
    {
        P3GlobalDatas.currSelectedFriend = _friend;

        if (_targetObject != null && _targetFuncVisitFriendRoom != null)
            _targetObject.SendMessage(_targetFuncVisitFriendRoom, _friend, SendMessageOptions.DontRequireReceiver);
    }

    public void Init(P3Friend friend, GameObject targetObject, string targetFuncSendDP, string targetFuncVisitFriendRoom)
    {
        _friend = friend;
        _targetObject = targetObject;
        _targetFuncSendDP = targetFuncSendDP;
        _targetFuncVisitFriendRoom = targetFuncVisitFriendRoom;
        
        UpdateContents();
    }

    /// <summary>
    /// Init must have been given a non-null friend with kakaoFriend set, because both are read here
    /// without checks.
    /// </summary>
    private void UpdateContents()
    {
        if (scriptKakaoFriendIconMgr == null)
        {
            GameObject goKakaoFriend = Util.AddPrefabsObject("UI/prefKakaoFriendIcon", goKakaoFriendIconRoot.transform);
            scriptKakaoFriendIconMgr = goKakaoFriend.GetComponent<UIKakaoFriendIconMgr>();
        }
        scriptKakaoFriendIconMgr.Init(_friend.kakaoFriend);

        labelName.text = Util.RemoveEmoji(_friend.kakaoFriend.nickname, labelName);
        Debug.Log(string.Format("RemoveEmoji : {0} -> {1}", _friend.kakaoFriend.nickname, labelName.text));

        // A score of 0 is treated as no PVP record and hides the whole league block.
        if (_friend.iCurrPVPScore == 0)
        {
            if (goPVPInfoRoot.activeSelf)
                goPVPInfoRoot.SetActive(false);
        }
        else
        {
            if (false == goPVPInfoRoot.activeSelf)
                goPVPInfoRoot.SetActive(true);

            spritePVPLeagueIcon.spriteName = P3String.GetPVPLeagueIcon(_friend.currPVPLeague, true);
            labelPVPLeagueGrade.text = P3String.GetPVPLeagueName(_friend.currPVPLeague, _friend.iCurrPVPGrade);
            labelPVPScore.text = _friend.iCurrPVPScore.ToString();
        }        

        UpdateLastPlayTime();
        UpdateSendDPButton();

        // The visit button is shown only when a visit callback name was passed to Init.
        if (_targetFuncVisitFriendRoom == null)
        {
            if (goFriendRoom.activeSelf)
                goFriendRoom.SetActive(false);
        }
        else
        {
            if (false == goFriendRoom.activeSelf)
                goFriendRoom.SetActive(true);
        }        
    }

    public void UpdateLastPlayTime()
    {
        // Uses whichever of last login and last logout is later. Example: a login an hour ago and
        // a logout ten minutes ago give ten minutes ago, shown through the localized "{0} 전"
        // format.
        DateTime dt = 
            _friend.dtLastLoginTime > _friend.dtLastLogOutTime ? 
                _friend.dtLastLoginTime : _friend.dtLastLogOutTime;

        if (dt <= DateTime.Now.AddYears(-1)) // 한 번도 접속 안 한 유저는 표시를 보류
            labelMessage.text = "-";
        else
            labelMessage.text = string.Format(Util.NSL("{0} 전"), P3String.GetLastPlayTimeString(dt));
    }

    public void UpdateSendDPButton()
    {
        // Without a send callback the block is hidden, and the button sprite and state are left as
        // they were.
        if (_targetFuncSendDP == null)
        {
            if (goSendDP.activeSelf)
                goSendDP.SetActive(false);
            return;
        }
        else
        {
            if (false == goSendDP.activeSelf)
                goSendDP.SetActive(true);
        }


        // The button sprite follows the element of the account's representative hero, looked up in
        // the character table. If no row is found, the previous sprite stays.
        P3TICharacter tiChar = (P3TICharacter)P3TableMgr.Instance.GetData(eTableType.Character, P3GameMgr.Instance.account.iRepresentHeroIndex);
        if (tiChar != null)
        {
            buttonSendDP.normalSprite = P3String.GetElementCrystalIconFileName((eElement)Util.Decrypt(tiChar.element_type));
        }

        buttonSendDP.isEnabled = _friend.bWaitSendDP;
        // The button ends up enabled only while no send is pending for this friend, which matches
        // the early return in OnClicked_SendDP.
        buttonSendDP.isEnabled = !_friend.bWaitSendDP;
    }
}
