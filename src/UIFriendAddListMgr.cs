/*
 * Shows one add-friend list in an infinite scroll view. Init stores the friend panel and the list
 * type, then rebuilds. The dictionary for that type is copied into a list, sorted with
 * P3Friend.Compare, and the scroll view is built for that count. The view calls
 * CallbackAddFriendListObj for each item by index. Every button message goes to the friend panel's
 * object, and the list type decides which handlers are wired. Disabling the object empties the
 * view.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lists the players of one add-friend list: the requests received (accept or reject), the
/// recommended and the searched players (request).
/// </summary>
public class UIFriendAddListMgr : MonoBehaviour
{
    public UIScrollViewInfinite scriptScrollView;
    public GameObject goLabelNoListMessage;

    private PanelFriendMgr _scriptPanelFriendMgr;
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
        scriptScrollView.RemoveAll();
    }

    private Dictionary<string, P3Friend> GetDicFriends()
    {
        P3FriendListMgr friendListMgr = P3GameMgr.Instance.friendListMgr;
        switch (_friendListType)
        {
        case eFriendListType.FriendAddReq:      return friendListMgr.dicFriendAddReqs;
        case eFriendListType.RecommendFriend:   return friendListMgr.dicRecommendFriends;
        case eFriendListType.SearchedFriend:    return friendListMgr.dicSearchedFriends;
        // Any other list type falls back to the friends dictionary.
        default:                                return friendListMgr.dicFriends;
        }
    }

    private void CallbackAddFriendListObj(UIListItem listItem, int iIndex)
    {
        UIFriendAddObjMgr scriptUIFriendAddObjMgr = listItem.goTarget.GetComponent<UIFriendAddObjMgr>();
        GameObject targetObject = _scriptPanelFriendMgr.gameObject;
        // iIndex points into _listFriendSort as it was built by the last UpdateListContents.
        P3Friend friend = _listFriendSort[iIndex];

        switch (_friendListType)
        {
        case eFriendListType.FriendAddReq:
            // Received requests get accept and reject handlers and null for the request handler.
            scriptUIFriendAddObjMgr.Init(friend, targetObject, "OnClicked_VisitFriendRoom", null, "OnClicked_AcceptFriend", null, "OnClicked_RejectFriend");
            break;
        case eFriendListType.RecommendFriend:
            scriptUIFriendAddObjMgr.Init(friend, targetObject, "OnClicked_VisitFriendRoom", "OnClicked_AddFriendForRecommendFriend", null, null, null);
            break;
        default:
            // SearchedFriend, and any other type, requests through the searched-friend handler.
            scriptUIFriendAddObjMgr.Init(friend, targetObject, "OnClicked_VisitFriendRoom", "OnClicked_AddFriendForSearchedFriend", null, null, null);
            break;
        }
    }

    private void UpdateListContents()
    {
        // The old items are removed before the list is rebuilt, so they do not stay beside the new
        // ones.
        scriptScrollView.RemoveAll();

        _listFriendSort.Clear();
        _listFriendSort.AddRange(GetDicFriends().Values);
        _listFriendSort.Sort(P3Friend.Compare);

        // Only the count is passed, and the view fills each item through the callback.
        scriptScrollView.Init(_listFriendSort.Count, P3PrefabMemoryPoolMgr.ePrefabType.FriendAddObj, CallbackAddFriendListObj);
        scriptScrollView.ResetPosition();

        // The no-list message shows only when the list is empty.
        goLabelNoListMessage.SetActive(_listFriendSort.Count == 0);
    }

    public void PanelAddMoveObjects(UIEnterExitMgr scriptEnterExitMgr)
    {
        foreach (UIListItem tempListItem in scriptScrollView.GetObjList())
        {
            // Only items the view holds at this moment are handed to the enter/exit mover.
            scriptEnterExitMgr.AddMoveObjects(tempListItem.goTarget, false);
        }
    }
}
