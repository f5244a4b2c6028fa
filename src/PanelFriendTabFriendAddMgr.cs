/*
 * Fills the friend-add tab with four parts: a count of pending friend requests against the
 * maximum, a two-button toggle between recommended and Kakao search, and two list managers, one
 * for incoming requests and one for search results. Init must run first, because every update
 * method reads the PanelFriendMgr it stores. Init then refreshes all four parts in order.
 */
using UnityEngine;
using dralelor;

public class PanelFriendTabFriendAddMgr : MonoBehaviour {
	public	UILabel			labelFriendAddReqCount		= null;	// 친구 신청 목록 갯수 표시 라벨
	
	public	UISprite		spriteButtonRecommendFriend	= null;	// 추천 친구 버튼
	public	UISprite		spriteButtonKakaoFriend		= null;	// 카카오톡 친구 버튼
	public	UILabel			labelSearch					= null;	// 친구 찾기 라벨
	
	public	UIFriendAddListMgr	scriptUIFriendAddlListMgr_FriendAddReq	= null;	
	public	UIFriendAddListMgr	scriptUIFriendAddlListMgr_FriendSearch	= null;	

	private P3FriendListMgr		_friendListMgr				= null;
	private PanelFriendMgr		_scriptPanelFriendMgr		= null;
	
	//------------------------------------------------------------
	private void Awake() {
		// Init fetches it again if it is still null when Init runs.
		_friendListMgr = P3GameMgr.Instance.friendListMgr;
	}
	
	//------------------------------------------------------------
	public void UpdateFriendAddReqCountInfo() {
		// For example, 3 pending requests with a maximum of 20 shows "3/20".
		labelFriendAddReqCount.text = string.Format("{0}/{1}"
			, _friendListMgr.dicFriendAddReqs.Count
			, _friendListMgr.iMaxFriendAddReqCount);
	}
	
	public void UpdateFriendSearchTypeButton() {
		// The selected search type is drawn white and the other grey.
		if (_scriptPanelFriendMgr.bChooseRecommendSearch) {
			spriteButtonRecommendFriend.color	= Color.white;
			spriteButtonKakaoFriend.color		= Color.gray;
		}
		else {
			spriteButtonRecommendFriend.color	= Color.gray;
			spriteButtonKakaoFriend.color		= Color.white;
		}
	}
	
	public void UpdateListContents_FriendAddReq() {
		scriptUIFriendAddlListMgr_FriendAddReq.Init(_scriptPanelFriendMgr, eFriendListType.FriendAddReq);
		UpdateFriendAddReqCountInfo();
	}
	
	/// <summary>
	/// true fills the search list with recommended friends, false with searched friends.
	/// </summary>
	public void UpdateListContents_FriendSearch(bool bUseRecommendSearch) {
		if (bUseRecommendSearch) scriptUIFriendAddlListMgr_FriendSearch.Init(_scriptPanelFriendMgr, eFriendListType.RecommendFriend);
		else					scriptUIFriendAddlListMgr_FriendSearch.Init(_scriptPanelFriendMgr, eFriendListType.SearchedFriend);
	}
	
	//------------------------------------------------------------
	public void Init(PanelFriendMgr scriptPanelFriendMgr) {
		if (_friendListMgr == null) _friendListMgr		  = P3GameMgr.Instance.friendListMgr;
		_scriptPanelFriendMgr = scriptPanelFriendMgr;
		
		UpdateFriendAddReqCountInfo();
		UpdateFriendSearchTypeButton();
		UpdateListContents_FriendAddReq();
		// The list contents follow bUseRecommendSearch, while the button colors above follow
		// bChooseRecommendSearch.
		UpdateListContents_FriendSearch(_scriptPanelFriendMgr.bUseRecommendSearch);
	}
	
	//------------------------------------------------------------
	public void PanelAddMoveObjects_FriendAddReq(UIEnterExitMgr scriptEnterExitMgr) {
		scriptUIFriendAddlListMgr_FriendAddReq.PanelAddMoveObjects(scriptEnterExitMgr);
	}
	
	public void PanelAddMoveObjects_FriendSearch(UIEnterExitMgr scriptEnterExitMgr) {
		scriptUIFriendAddlListMgr_FriendSearch.PanelAddMoveObjects(scriptEnterExitMgr);
	}
}
