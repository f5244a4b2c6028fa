/*
 * Shows the player's friends in an infinite scroll view. A rebuild copies
 * friendListMgr.dicFriends, sorts it with P3Friend.Compare and builds the view for that count. The
 * view's callback wires each item's send-DP, visit and remove buttons to the friend panel's
 * object. UpdateFriendInfo refreshes the send button of the shown item for one user.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lists the player's friends, sorted with P3Friend.Compare, with send, visit and remove buttons
/// routed to the friend panel.
/// </summary>
public class UIFriendListMgr : MonoBehaviour
{
    public UIScrollViewInfinite scriptScrollView;
    public GameObject goLabelNoListMessage;

    private PanelFriendMgr _scriptPanelFriendMgr;
    /// <summary>
    /// Stored by Init, but the contents always come from dicFriends.
    /// </summary>
    private eFriendListType _friendListType;
    private List<P3Friend> _listFriendSort = new List<P3Friend>();

    public void Init(PanelFriendMgr scriptPanelFriendMgr, eFriendListType friendListType)
    {
        _scriptPanelFriendMgr = scriptPanelFriendMgr;
        _friendListType = friendListType;

        UpdateListContents();
    }

    private void OnDisable()
    {
        // Disabling the object empties the view, so the next Init starts with no items.
        scriptScrollView.RemoveAll();
    }

    private void CallbackAddFriendListObj(UIListItem listItem, int iIndex)
    {
        UIFriendListObjMgr scriptUIFriendListObjMgr = listItem.goTarget.GetComponent<UIFriendListObjMgr>();
        scriptUIFriendListObjMgr.Init(_listFriendSort[iIndex], _scriptPanelFriendMgr.gameObject, "OnClicked_SendDP", "OnClicked_VisitFriendRoom", "OnClicked_RemoveFriend");
    }

    private void UpdateListContents()
    {
        scriptScrollView.RemoveAll();

        _listFriendSort.Clear();
        _listFriendSort.AddRange(P3GameMgr.Instance.friendListMgr.dicFriends.Values);
        _listFriendSort.Sort(P3Friend.Compare);

        scriptScrollView.Init(_listFriendSort.Count, P3PrefabMemoryPoolMgr.ePrefabType.FriendListObj, CallbackAddFriendListObj);
        scriptScrollView.ResetPosition();

        // The no-list message shows only when there are no friends.
        goLabelNoListMessage.SetActive(_listFriendSort.Count == 0);
    }

    public void UpdateFriendInfo(long iFriendUserSN)
    {
        foreach (UIListItem tempListItem in scriptScrollView.GetObjList())
        {
            UIFriendListObjMgr scriptUIFriendListObjMgr = tempListItem.goTarget.GetComponent<UIFriendListObjMgr>();
            // Every shown item with this user SN is refreshed; friends without a created item are
            // not touched.
            if (scriptUIFriendListObjMgr.GetFriend().iUserSN == iFriendUserSN)
            {
                scriptUIFriendListObjMgr.UpdateSendDPButton();
            }
        }
    }

    public void PanelAddMoveObjects(UIEnterExitMgr scriptEnterExitMgr)
    {
        foreach (UIListItem tempListItem in scriptScrollView.GetObjList())
        {
            scriptEnterExitMgr.AddMoveObjects(tempListItem.goTarget, false);
        }
    }
}
