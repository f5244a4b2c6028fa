/*
 * Shows the friend list tab, with labels for the friend count and the DP send count. Init wires
 * the sort buttons to call OnClicked_SortButton on this object, builds the list and refreshes the
 * counts. Each frame, while the cached friend count exceeds the number of DP-sendable friends,
 * Update advances every waiting friend's DP send timer. When a friend's wait ends, that friend's
 * row and the counts are refreshed.
 */
using UnityEngine;
using System.Collections.Generic;


public class PanelFriendTabFriendListMgr : MonoBehaviour {
	
    public UILabel					labelFriendCount		= null;
    public UILabel					labelSendDPCount		= null;
	public UIFriendListMgr			scriptUIFriendListMgr	= null;	

	private	PanelFriendMgr			_scriptPanelFriendMgr	= null;
	
	private	UIPanel					_panelGrid;
	private	UIGrid					_scriptUIGrid;
	
	public	UISortButtonListMgr2	scriptSortButtonListMgr		= null;

	private List<P3Friend>			_listFriends				= new List<P3Friend>();
	
	private int 					_iFriendCount				= 0;
	private int 					_iDPSendEnableCount			= 0;

	//------------------------------------------------------------
	private void Awake() {
	}
	
	//------------------------------------------------------------
	private void OnClicked_SortButton() {
		// A sort click rebuilds the whole list and then recounts.
		scriptUIFriendListMgr.Init(_scriptPanelFriendMgr, eFriendListType.FriendList);
		UpdateCountInfo();
	}
	
	//------------------------------------------------------------
	private void Update() {
		// The counts are cached by UpdateCountInfo. With 10 friends and 10 sendable, no timer is
		// scanned; with 10 friends and 7 sendable, every friend is checked each frame.
		if (_iFriendCount > _iDPSendEnableCount) {
			foreach (P3Friend friend in P3GameMgr.Instance.friendListMgr.dicFriends.Values) {
				if (friend != null && friend.bWaitSendDP) {
					friend.UpdateDPSendTime();
					
					// UpdateDPSendTime can clear bWaitSendDP; that change is what triggers the row
					// refresh, which also recaches both counts.
					if (friend.bWaitSendDP == false) UpdateFriendInfo(friend.iUserSN);
				}
			}
		}
	}
	
	//------------------------------------------------------------
	public void UpdateCountInfo() {
		_iFriendCount				= P3GameMgr.Instance.friendListMgr.GetCount_FriendCount();
		_iDPSendEnableCount			= P3GameMgr.Instance.friendListMgr.GetCount_DPSendable();
        // For example, 12 friends with a maximum of 50 shows "12/50"; the DP label below follows
        // the same current/maximum form.
        labelFriendCount.text		= string.Format("{0}/{1}", _iFriendCount, P3GameMgr.Instance.friendListMgr.iMaxFriendCount);
        labelSendDPCount.text		= string.Format("{0}/{1}", P3GameMgr.Instance.friendListMgr.iCurrDPSendCount, P3GameMgr.Instance.friendListMgr.iMaxDPSendCount);
	}
	
	public void UpdateFriendInfo(long iFriendUserSN) {
		scriptUIFriendListMgr.UpdateFriendInfo(iFriendUserSN);
		UpdateCountInfo();
	}

	//------------------------------------------------------------
	public void Init(PanelFriendMgr scriptPanelFriendMgr) {
		_scriptPanelFriendMgr = scriptPanelFriendMgr;

		scriptSortButtonListMgr.Init(eSortObjType.Friend, gameObject, "OnClicked_SortButton");
		scriptUIFriendListMgr.Init(_scriptPanelFriendMgr, eFriendListType.FriendList);
		UpdateCountInfo();
	}
	
	//------------------------------------------------------------
	public void PanelAddMoveObjects(UIEnterExitMgr scriptEnterExitMgr) {
		scriptUIFriendListMgr.PanelAddMoveObjects(scriptEnterExitMgr);
	}

}
