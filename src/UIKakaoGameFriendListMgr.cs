/*
 * Shows the player's game friends in a recycling scroll list, sorted with P3Friend.Compare, with a
 * label for when the list is empty. Init takes the friend dictionary from the friend list manager
 * and rebuilds the rows. The rows send their send-DP and visit-room clicks to the friend panel.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIKakaoGameFriendListMgr : MonoBehaviour
{
    public UIScrollViewInfinite scriptScrollView;
    public GameObject goLabelNoListMessage;

    private P3FriendListMgr _friendListMgr;
    private PanelFriendMgr _scriptPanelFriendMgr;
    private Dictionary<string, P3Friend> _dicCurrentFriends;
    private List<P3Friend> _listKakaoGameFriendSort = new List<P3Friend>();

    public void Init(PanelFriendMgr scriptPanelFriendMgr)
    {
        _friendListMgr = P3GameMgr.Instance.friendListMgr;
        _scriptPanelFriendMgr = scriptPanelFriendMgr;

        // The dictionary is kept as returned, and UpdateListContents reads its current values each
        // time it rebuilds.
        _dicCurrentFriends = P3GameMgr.Instance.friendListMgr.GetDicKakaoGameFriend();

        UpdateListContents();
    }

    private void OnDisable()
    {
        ClearFriendListObjs();
    }

    private void ClearFriendListObjs()
    {
        scriptScrollView.RemoveAll();
    }

    private void CallbackAddFriendListObj(UIListItem listItem, int iIndex)
    {
        P3Friend tempFriend = _listKakaoGameFriendSort[iIndex];
        GameObject go = listItem.goTarget;
        UIKakaoGameFriendListObjMgr scriptUIFriendListObjMgr = go.GetComponent<UIKakaoGameFriendListObjMgr>();
        scriptUIFriendListObjMgr.Init(tempFriend, _scriptPanelFriendMgr.gameObject, "OnClicked_SendDP", "OnClicked_VisitFriendRoom");
    }

    private void UpdateListContents()
    {
        ClearFriendListObjs();

        _listKakaoGameFriendSort.Clear();
        foreach (P3Friend tempP3Friend in _dicCurrentFriends.Values)
        {
            _listKakaoGameFriendSort.Add(tempP3Friend);
        }
        _listKakaoGameFriendSort.Sort(P3Friend.Compare);

        scriptScrollView.Init(_listKakaoGameFriendSort.Count, P3PrefabMemoryPoolMgr.ePrefabType.KakaoGameFriendListObj, CallbackAddFriendListObj) ;
        scriptScrollView.ResetPosition();

        if (_listKakaoGameFriendSort.Count > 0)
        {
            if (goLabelNoListMessage.activeSelf == true)
            {
                goLabelNoListMessage.SetActive(false);
            }
        }
        else
        {
            if (goLabelNoListMessage.activeSelf == false)
            {
                goLabelNoListMessage.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Refreshes the send button on every pooled row whose friend has this user SN; rows not
    /// currently built are rebuilt by the scroll callback later.
    /// </summary>
    public void UpdateFriendInfo(long iFriendUserSN)
    {
        foreach (UIListItem tempListItem in scriptScrollView.GetObjList())
        {
            if (tempListItem.goTarget.GetComponent<UIKakaoGameFriendListObjMgr>().GetFriend().iUserSN == iFriendUserSN)
            {
                tempListItem.goTarget.GetComponent<UIKakaoGameFriendListObjMgr>().UpdateSendDPButton();
            }
        }
    }

    /// <summary>
    /// Registers each currently built row with the enter/exit manager so the rows move along with
    /// the panel.
    /// </summary>
    public void PanelAddMoveObjects(UIEnterExitMgr scriptEnterExitMgr)
    {
        foreach (UIListItem tempListItem in scriptScrollView.GetObjList())
        {
            scriptEnterExitMgr.AddMoveObjects(tempListItem.goTarget, false);
        }
    }
}
