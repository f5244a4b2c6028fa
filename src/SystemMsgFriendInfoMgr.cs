/*
 * Fills a friend profile popup from a P3Friend. The title carries the friend's nickname, followed
 * by the icon and status message, and the party at index 1 of the friend's party list is shown.
 */
using UnityEngine;

public class SystemMsgFriendInfoMgr : MonoBehaviour
{
    public GameObject goBG;
    public UILabel labelTitle;
    public UIFriendIconMgr scriptUIFriendIconMgr;
    public UILabel labelMessage;
    public UIPartyInfoMgr scriptUIPartyInfoMgr;
    public GameObject goButtonClose;

    //================================================================================

    private P3Friend _friend = null;
    private GameObject _targetObject = null;
    private string _targetFuncClose = null;

    //================================================================================

    public void Init(P3Friend friend, GameObject targetObject, string targetFuncClose)
    {
        _friend = friend;
        _targetObject = targetObject;
        _targetFuncClose = targetFuncClose;

        labelTitle.text = string.Format(Util.NSL("{0}님의 정보"), _friend.strUserNick);
        scriptUIFriendIconMgr.Init(_friend);
        labelMessage.text = _friend.strUserMessage;
        scriptUIPartyInfoMgr.Init(true, 1, _friend.partyListMgr.aPartyMgrs[1], true);

        goButtonClose.SetActive(true);
        // The close button is activated explicitly, then bound to the stored target and method
        // name.
        goButtonClose.GetComponent<ButtonControl>().SetButtonInfo(_targetObject, _targetFuncClose);
    }
}
