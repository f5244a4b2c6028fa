/*
 * Shows the Kakao game friend tab, with a friend count label and a sortable list. Init stores the
 * panel manager, wires the sort buttons to call OnClicked_SortButton, builds the list and sets the
 * count. Each FixedUpdate advances the DP send timer of every Kakao game friend that is still
 * waiting. When a friend's wait ends, that friend's row and the count are refreshed.
 */
using UnityEngine;
using System.Collections.Generic;


public class PanelFriendTabKakaoFriendListMgr : MonoBehaviour {
	
    public UILabel						labelFriendCount		= null;
	public UIKakaoGameFriendListMgr		scriptUIKakaoGameFriendListMgr	= null;	

	private	PanelFriendMgr				_scriptPanelFriendMgr	= null;
	
	private	UIPanel						_panelGrid;
	private	UIGrid						_scriptUIGrid;
	
	public	UISortButtonListMgr2		scriptSortButtonListMgr		= null;

	private List<P3Friend>				_listFriends				= new List<P3Friend>();
	
	private int 						_iKakaoGameFriendCount					= 0;

	//------------------------------------------------------------
	private void Awake() {
	}
	
	//------------------------------------------------------------
	private void OnClicked_SortButton() {
		// A sort click rebuilds the list and then recounts.
		scriptUIKakaoGameFriendListMgr.Init(_scriptPanelFriendMgr);
		UpdateCountInfo();
	}
	
	//------------------------------------------------------------
	private void FixedUpdate() {
		// Unlike the friend list tab, this scan runs every fixed step with no count check first.
		foreach (P3Friend friend in P3GameMgr.Instance.friendListMgr.GetDicKakaoGameFriend().Values) {
			if (friend != null && friend.bWaitSendDP) {
				friend.UpdateDPSendTime();
				
				if (friend.bWaitSendDP == false) UpdateFriendInfo(friend.iUserSN);
			}
		}
	}
	
	//------------------------------------------------------------
	public void UpdateCountInfo() {
		_iKakaoGameFriendCount	= P3GameMgr.Instance.friendListMgr.GetDicKakaoGameFriend().Count;
        // Only the total is shown, with no maximum; for example, 4 game friends shows "4".
        labelFriendCount.text     = string.Format("{0}", _iKakaoGameFriendCount);
	}
	
	public void UpdateFriendInfo(long iFriendUserSN) {
		scriptUIKakaoGameFriendListMgr.UpdateFriendInfo(iFriendUserSN);
		UpdateCountInfo();
	}

	//------------------------------------------------------------
	public void Init(PanelFriendMgr scriptPanelFriendMgr) {
		_scriptPanelFriendMgr = scriptPanelFriendMgr;

		scriptSortButtonListMgr.Init(eSortObjType.Friend, gameObject, "OnClicked_SortButton");
		scriptUIKakaoGameFriendListMgr.Init(_scriptPanelFriendMgr);
		UpdateCountInfo();
	}
	
	//------------------------------------------------------------
	public void PanelAddMoveObjects(UIEnterExitMgr scriptEnterExitMgr) {
		scriptUIKakaoGameFriendListMgr.PanelAddMoveObjects(scriptEnterExitMgr);
	}

}
