/*
 * Runs the Kakao invite tab, which has an invite counter, an infinite scroll list of invitable
 * Kakao friends and a row of invite reward icons. Init stores the panel manager, because the list
 * item callback routes invite clicks to it, then refreshes the count, the friend list and the
 * reward icons. Scroll items are removed whenever the tab is disabled. Reward icons are built on
 * the first call, with table rows whose reward_repeat is 1 placed first and extra icons cloned
 * from the first one. Later calls only refresh each icon's check state.
 */
using UnityEngine;
using System.Collections.Generic;


public class PanelFriendTabKakaoFriendInviteMgr : MonoBehaviour {
	
    public UILabel						labelInviteCount					= null;	// 초대 갯수 표시 라벨		
	public UIScrollViewInfinite			scriptScrollView					= null;	// 초대 가능 카카오톡 친구 리스트를 표시하는 UIScrollview
	public GameObject					goLabelNoListMessage				= null;	// 친구가 없을 경우에 표시 되는 라벨
	
	public List<UIKakaoInviteRewardIconMgr>	listKakaoInviteRewardIcon		= new List<UIKakaoInviteRewardIconMgr>();	// 초대 보상 아이템 아이콘
	public UIScrollView					scriptScrollViewKakaoInviteReward	= null;	// 초대 보상 아이템 아이콘을 표시하는 상자
	public UIGrid						scriptGridKakaoInviteReward			= null;	// 초대 보상 아이템 아이콘을 표시하는 상자의 그리드

	private	PanelFriendMgr				_scriptPanelFriendMgr				= null;
	
	private bool						_bKakaoInviteRewardIconListCreated			= false;
	private List<P3TIKakaoInviteReward>	_listSortedTIKakaoInviteReward				= new List<P3TIKakaoInviteReward>();
	
	//--------------------------------------------------------------------------------------------------------------
	private void OnDisable() {
		// Items are removed on disable, so Init must rebuild the list the next time the tab is
		// shown.
		ClearFriendListObjs();
	}

	private void ClearFriendListObjs() {
		scriptScrollView.RemoveAll();
	}
	
	//--------------------------------------------------------------------------------------------------------------
	private void CallbackAddKakaoFriendListObj(UIListItem listItem, int iIndex) {
		// iIndex indexes KakaoFriends.Instance.friends directly and stays below the count given to
		// scriptScrollView.Init.
		KakaoFriends.Friend friend = KakaoFriends.Instance.friends[iIndex];

		GameObject kakaoInviteListObj = listItem.goTarget;
		// Invite clicks on the row are sent to OnClicked_KakaoInvite on the panel manager's
		// object.
		kakaoInviteListObj.GetComponent<UIKakaoFriendInviteObjMgr>().Init( friend, _scriptPanelFriendMgr.gameObject, "OnClicked_KakaoInvite" );
	}

	private void UpdateListContents() {
		// The scroll view is given the item count, the pooled prefab type, and the callback that
		// fills each row by index.
		scriptScrollView.Init(KakaoFriends.Instance.friends.Count, P3PrefabMemoryPoolMgr.ePrefabType.KakaoFriendInviteListObj, CallbackAddKakaoFriendListObj );
		scriptScrollView.ResetPosition();

		// The "no friends" label shows only when the friend list is empty; activeSelf is checked
		// so SetActive is called only on a change.
		if (KakaoFriends.Instance.friends.Count > 0) {
			if (goLabelNoListMessage.activeSelf) goLabelNoListMessage.SetActive(false);
		}
		else if (goLabelNoListMessage.activeSelf == false) goLabelNoListMessage.SetActive(true);
	}
	
	public void UpdateKakaoInviteCountInfo() {
		labelInviteCount.text = string.Format(Util.NSL("카카오톡 친구초대 현재 {0} 명"), P3GameMgr.Instance.friendListMgr.GetKakaoFriendInvitedCount());
	}
	
	//--------------------------------------------------------------------------------------------------------------
	public void Init(PanelFriendMgr scriptPanelFriendMgr) {
		_scriptPanelFriendMgr = scriptPanelFriendMgr;
		
		UpdateKakaoInviteCountInfo();
		UpdateListContents();
		UpdateKakaoInviteRewardListContents();
	}
	
	public void PanelAddMoveObjects(UIEnterExitMgr scriptEnterExitMgr) {
		foreach (UIListItem item in scriptScrollView.GetObjList()) {
			scriptEnterExitMgr.AddMoveObjects(item.goTarget);
		}
	}
	
	public void UpdateKakaoInviteRewardListContents() {
		if (_bKakaoInviteRewardIconListCreated == false) {
			// The table is read only while the sorted list is empty; the list then stays filled
			// for the life of this component.
			if (_listSortedTIKakaoInviteReward.Count == 0) {
				int iCount = P3TableMgr.Instance.GetCount(eTableType.KakaoInviteReward);

				// Table rows are numbered from 1 to iCount inclusive. Two passes put reward_repeat
				// 1 rows first: for rows 1–4 with reward_repeat 0,1,0,1, the order becomes
				// 2,4,1,3.
				for (int iIndex = 1; iIndex <= iCount; iIndex++) {
					P3TIKakaoInviteReward tiKakaoInviteReward = (P3TIKakaoInviteReward)P3TableMgr.Instance.GetData(eTableType.KakaoInviteReward, iIndex);
					
					if (tiKakaoInviteReward.reward_repeat != 1) continue;
					
					_listSortedTIKakaoInviteReward.Add(tiKakaoInviteReward);
				}
				
				for (int iIndex = 1; iIndex <= iCount; iIndex++) {
					P3TIKakaoInviteReward tiKakaoInviteReward = (P3TIKakaoInviteReward)P3TableMgr.Instance.GetData(eTableType.KakaoInviteReward, iIndex);
					
					if (tiKakaoInviteReward.reward_repeat == 1) continue;
					
					_listSortedTIKakaoInviteReward.Add(tiKakaoInviteReward);
				}
			}

			bool bCreatedNewRewardIconObj = false;
			for (int iIndex = 0; iIndex < _listSortedTIKakaoInviteReward.Count; iIndex++) {
				P3TIKakaoInviteReward tiKakaoInviteReward = _listSortedTIKakaoInviteReward[iIndex];
				
				// Missing or null slots get a clone of element 0, so the list must already hold a
				// valid first icon.
				if (listKakaoInviteRewardIcon.Count <= iIndex || listKakaoInviteRewardIcon[iIndex] == null) {
					GameObject goKakaoRewardIconObj = Util.AddPrefabsObject(listKakaoInviteRewardIcon[0].gameObject, scriptGridKakaoInviteReward.gameObject.transform);

					// D03 pads the index to three digits, so index 5 becomes
					// prefKakaoInviteRewardIcon_005.
					goKakaoRewardIconObj.name = string.Format("prefKakaoInviteRewardIcon_{0:D03}", iIndex);
					
					UIKakaoInviteRewardIconMgr scriptNewIcon = goKakaoRewardIconObj.GetComponent<UIKakaoInviteRewardIconMgr>();
					if (listKakaoInviteRewardIcon.Count <= iIndex) listKakaoInviteRewardIcon.Add(scriptNewIcon);
					else listKakaoInviteRewardIcon[iIndex] = scriptNewIcon;
					
					bCreatedNewRewardIconObj = true;
				}
				
				listKakaoInviteRewardIcon[iIndex].Init(tiKakaoInviteReward);
			}
			
			// The grid is laid out again only if new icons were added.
			if (bCreatedNewRewardIconObj) scriptGridKakaoInviteReward.Reposition();

			_bKakaoInviteRewardIconListCreated = true;
		}
		else {
			// After the first build, icons are only re-checked and not re-initialized.
			for (int iIndex = 0; iIndex < _listSortedTIKakaoInviteReward.Count; iIndex++) {
				listKakaoInviteRewardIcon[iIndex].UpdateCheck();
			}
		}
	}
	
}
