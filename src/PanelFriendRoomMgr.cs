/*
 * Drives the friend-room view. Init turns friend mode on, takes the selected friend from
 * P3GlobalDatas, and refreshes the shared top-info and room panels. It then either asks the server
 * for the friend's visit data or finishes at once. Replies arrive in RecvEvent, which is
 * registered with the network manager only while this component is enabled. A visit reply fills in
 * the friend's heroes and, if the friend has parties, starts a chain of party requests that
 * rebuilds the room panels after the last party. Hero detail clicks fetch full hero info only when
 * needed, and Exit turns friend mode off before asking the main scene to go back.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;

using ExitGames.Client.Photon;
using Assets.Handlers;

using dralelor;

public class PanelFriendRoomMgr : MonoBehaviour {
	
	/// <summary>
	/// Cached in Awake; OnEnable and OnDisable check it for null before registering or
	/// unregistering the reply handler.
	/// </summary>
	private P3NetworkMgr		_networkMgr		= null;
	private SystemMsgMgr		_SMMgr			= null;
	
	private UIMainTopInfoMgr	_scriptUIMainTopInfoMgr		= null;
	private UIMainRoomTopInfoMgr	_scriptUIMainRoomTopInfoMgr	= null;
	private PanelMainRoomMgr	_scriptPanelMainRoomMgr		= null;
	
	/// <summary>
	/// Set by Init from the globally selected friend; every request and reply branch reads its
	/// iUserSN, so Init must run before any friend reply is handled.
	/// </summary>
	private	P3Friend			_friend					= null;
	
	//-------------------------------------------------------------------------------------------------------
	private void Awake() {
		_networkMgr		= P3NetworkMgr.Instance;
		_SMMgr			= SystemMsgMgr.Instance.Init();
	}
	
	private void OnEnable() {
		//-----------------------------------------------------------------------------
		if (_networkMgr != null)	_networkMgr.SetNetworkObject(eNetworkObjectType.MainScene_FriendRoom, RecvEvent);
		// Publishes this instance globally so other scripts can reach the active friend room.
		if (P3GlobalDatas.scriptPanelFriendRoomMgr != this) P3GlobalDatas.scriptPanelFriendRoomMgr = this;
	}
	
	private void OnDisable() {
		//-----------------------------------------------------------------------------
		if (_networkMgr != null)	_networkMgr.SetNetworkObject(eNetworkObjectType.MainScene_FriendRoom, null);
		// Clears the global reference only if it still points here, so an instance that has since
		// registered itself is not wiped out.
		if (P3GlobalDatas.scriptPanelFriendRoomMgr == this) P3GlobalDatas.scriptPanelFriendRoomMgr = null;
	}
	
	//-------------------------------------------------------------------------------------------------------
	public void Init() {
		// Set before the Init calls below, so the shared panels already run in friend mode when
		// they refresh.
		P3GlobalDatas.isFriendMode = true;
		
		// Without a selected friend, _friend keeps whatever value it had before and only a log
		// line is written.
		if (P3GlobalDatas.currSelectedFriend != null) {
			_friend = P3GlobalDatas.currSelectedFriend;
		}
		else Debug.Log("@@@ PanelFriendRoomMgr.Init() P3GlobalDatas.currSelectedFriend != null");

		_scriptUIMainTopInfoMgr		= P3GlobalDatas.scriptUIMainTopInfoMgr;
		_scriptUIMainRoomTopInfoMgr	= P3GlobalDatas.scriptUIMainRoomTopInfoMgr;
		_scriptPanelMainRoomMgr		= P3GlobalDatas.scriptPanelMainRoomMgr;
		
		// This first refresh runs before the friend's data has loaded; RecvFriendHeroListComplete
		// refreshes the same panels again once it has.
		_scriptUIMainTopInfoMgr.Init();
		_scriptUIMainRoomTopInfoMgr.Init();
		_scriptPanelMainRoomMgr.UpdateButtons();
		
		// With the object manager in use, the hero list comes back through RES_FRIEND_VISIT in
		// RecvEvent; otherwise loading finishes immediately with the data already held.
		if (P3GlobalDatas.bUseObjectMgr) _networkMgr.controller.ReqFriendVisit(_friend.iUserSN);
		else RecvFriendHeroListComplete();
	}
	
	/// <summary>
	/// Final step of loading. It is reached directly from Init, from a visit reply when the friend
	/// has no parties, or from the reply for the last party. Unlike Init, it fully re-inits the
	/// main room panel instead of only updating its buttons.
	/// </summary>
	private void RecvFriendHeroListComplete() {
		_scriptUIMainTopInfoMgr.Init();
		_scriptUIMainRoomTopInfoMgr.Init();
		_scriptPanelMainRoomMgr.Init();
	}
	
	public void OnClicked_Exit() {
		// Friend mode is cleared first, so the Init calls below rebuild the panels for the
		// player's own room.
		P3GlobalDatas.isFriendMode = false;
		
		_scriptUIMainTopInfoMgr.Init();
		_scriptUIMainRoomTopInfoMgr.Init();
		_scriptPanelMainRoomMgr.Init();
		
		// DontRequireReceiver keeps SendMessage quiet if the main scene object has no
		// OnClicked_PrevPanel method.
		if (P3GlobalDatas.scriptMainSceneMgr != null) P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_PrevPanel", SendMessageOptions.DontRequireReceiver);
	}
	
	//----------------------------------------------------------------------------------------------------
	// Hero List - Detail
	//----------------------------------------------------------------------------------------------------
	public void OnClicked_FriendHeroDetail() {
		Debug.Log("OnClicked_FriendHeroDetail");
		
		// A server request is sent only when the server is in use and the selected hero lacks full
		// info; the reply (code 51) then shows the popup. In every other case the popup opens
		// straight away with the data already held.
		if (P3GlobalDatas.bUseServer && !P3GlobalDatas.currSelectedCharacter.bRecvAllInfo) {
			_networkMgr.controller.ReqFriendHeroInfo(_friend.iUserSN, P3GlobalDatas.currSelectedCharacter.iSN);
		}
		else RecvFriendHeroDetailComplete();
	}
	
	private void RecvFriendHeroDetailComplete() {
		Debug.Log("RecvFriendHeroDetailComplete");
		
		// SystemMsgMgr's own object receives the HideHeroInfo callback when the popup closes.
		SystemMsgMgr.Instance.ShowHeroInfo(P3GlobalDatas.currSelectedCharacter, SystemMsgMgr.Instance.gameObject, "HideHeroInfo");
	}
	
	//-------------------------------------------------------------------------------------------------------
	// 파티 목록에서 캐릭터 선택 하였을 경우
	public void OnClicked_HeroFromPartyList() {
		Debug.Log("OnClicked_HeroFromPartyList");
		
		// Nothing is shown when no character is selected.
		if (P3GlobalDatas.currSelectedCharacter == null) {
			return;
		}
		
		OnClicked_FriendHeroDetail();
	}

	//-------------------------------------------------------------------------------------------------------
	// 캐릭터 선택 상세 보기 후 닫기 버튼 클릭 하였을 경우
	public void OnClicked_HeroDetailClose() {
		// Only logs; closing the detail view needs no further action here.
		Debug.Log("OnClicked_HeroDetailClose");
	}
	
	//-------------------------------------------------------------------------------------------------------
	public void RecvEvent(OperationResponse response) {
		
		// Parameter 1 carries the serialized reply bytes and parameter 2 the reply code as an int;
		// the same stream feeds whichever case below matches that code.
		byte[] data = (byte[])response.Parameters[(byte)1];
		MemoryStream stream = new MemoryStream(data);
		
		// Codes handled: 50 visit, 52 party info, 51 hero info; any other code is only logged.
		switch ((int)response.Parameters[(byte)2]) {
		
		//----------------------------------------------------------------------------------------------------------------------------------
		case 50:	// RES_FRIEND_VISIT
		{
			ResFriendVisit res = P3ProtoBufSerializer.Deserialize<ResFriendVisit>(stream);
			Debug.Log("RES_FRIEND_VISIT result =[" + res.result + "]");
			
			if (res.result == ResFriendVisit.ResultCode.SUCCESS) {
				// A friend serial mismatch is only logged, and the reply is still applied to
				// _friend.
				if (_friend.iUserSN != res.friend_sn) Debug.Log("@@@ RES_FRIEND_VISIT. _friend.iUserSN != res.friend_sn");

				_friend.NProc_RecvFriendHeroList(res);
				// The server's party count drives the party request chain below.
				_friend.partyListMgr.iPartyCount = res.max_party;
				
				
				// The first party request carries no party number. Each later one is sent from
				// case 52 with party_no+1 until party_no reaches this count.
				if (_friend.partyListMgr.iPartyCount > 0) _networkMgr.controller.ReqFriendPartyInfo(_friend.iUserSN);
				else RecvFriendHeroListComplete();
			}
			else {
				// Result codes not listed below leave the detail text empty while the title is
				// still shown.
				string errorMsg = string.Empty;
				switch (res.result) {
				case ResFriendVisit.ResultCode.FAIL:					errorMsg = Util.NSL("알려지지 않은 문제가 발생했습니다.");	break;
				case ResFriendVisit.ResultCode.ERR_FRIEND_NOT_FOUND:	errorMsg = Util.NSL("친구를 찾을 수 없습니다.");	break;
				case ResFriendVisit.ResultCode.ERR_INVALID_DATA:		errorMsg = Util.NSL("친구를 찾을 수 없습니다.");	break;
				}
				_SMMgr.ShowMessage(Util.NSL("네트워크 : 친구 방 정보 요청 실패"), errorMsg, _SMMgr.gameObject, "CloseMessage");
			}
			
			break;
		}
		
		//----------------------------------------------------------------------------------------------------------------------------------
		case 52:	// RES_FRIEND_PARTY_INFO
		{
			ResFriendPartyInfo res = P3ProtoBufSerializer.Deserialize<ResFriendPartyInfo>(stream);
			Debug.Log("RES_FRIEND_PARTY_INFO result =[" + res.result + "]");
			
			if (res.result == ResFriendPartyInfo.ResultCode.SUCCESS) {
				
				// Party parsing looks up heroes in the friend's dicCharacters, which the visit
				// reply filled in first.
				_friend.partyListMgr.NProc_ResFriendPartyInfo(res, _friend.dicCharacters);
				
				// Party 1 marks the primary party as received.
				if (res.party_no == 1) _friend.bRecvPrimaryPartyInfo = true;

				// With iPartyCount 3, replies for party 1 and 2 request party 2 and 3, and the
				// reply for party 3 ends the chain. If no current party has been chosen by then,
				// party 1 is selected before the panels are rebuilt.
				if (res.party_no == _friend.partyListMgr.iPartyCount) {
					if (_friend.partyListMgr.currentPartyMgr == null) _friend.partyListMgr.SetCurrentParty(1);

					RecvFriendHeroListComplete();
				}
				else _networkMgr.controller.ReqFriendPartyInfo(_friend.iUserSN, res.party_no+1);
			}
			else {
				string errorMsg = string.Empty;
				switch (res.result) {
				case ResFriendPartyInfo.ResultCode.FAIL:					errorMsg = Util.NSL("알려지지 않은 문제가 발생했습니다.");	break;
				case ResFriendPartyInfo.ResultCode.ERR_FRIEND_NOT_FOUND:	errorMsg = Util.NSL("친구를 찾을 수 없습니다.");	break;
				case ResFriendPartyInfo.ResultCode.ERR_INVALID_DATA:		errorMsg = Util.NSL("친구를 찾을 수 없습니다.");	break;
				case ResFriendPartyInfo.ResultCode.ERR_PARTY_NOT_FOUND:		errorMsg = Util.NSL("파티 번호를 찾을 수 없습니다.");	break;
				}
				_SMMgr.ShowMessage(Util.NSL("네트워크 : 친구 파티 정보 요청 실패"), errorMsg, _SMMgr.gameObject, "CloseMessage");
			}
			
			break;
		}
		
		//----------------------------------------------------------------------------------------------------------------------------------
		case 51:	// RES_FRIEND_HERO_INFO
		{
			ResFriendHeroInfo res = P3ProtoBufSerializer.Deserialize<ResFriendHeroInfo>(stream);
			Debug.Log("RES_FRIEND_HERO_INFO result =[" + res.result + "]");

			if (res.result == ResFriendHeroInfo.ResultCode.SUCCESS) {
				if (_friend.iUserSN != res.friend_sn)			  Debug.Log("@@@ RES_FRIEND_HERO_INFO. _friend.iUserSN != res.friend_sn");
				// Serial mismatches are only logged, and the hero data is still written to the
				// selected character.
				if (P3GlobalDatas.currSelectedCharacter.iSN != res.hero.sn) Debug.Log("@@@ RES_FRIEND_HERO_INFO. P3GlobalDatas.currSelectedCharacter.iSN == res.hero.sn");
				
				// Fills the selected character with the full hero data, then opens the same popup
				// used when no request is needed.
				P3GlobalDatas.currSelectedCharacter.NProc_SetInfo(res.hero, false);
				RecvFriendHeroDetailComplete();
			}
			else {
				string errorMsg = string.Empty;
				switch (res.result) {
				case ResFriendHeroInfo.ResultCode.FAIL:					errorMsg = Util.NSL("알려지지 않은 문제가 발생했습니다.");		break;
				case ResFriendHeroInfo.ResultCode.ERR_FRIEND_NOT_FOUND:	errorMsg = Util.NSL("친구를 찾을 수 없습니다.");	break;
				case ResFriendHeroInfo.ResultCode.ERR_INVALID_DATA:		errorMsg = Util.NSL("친구를 찾을 수 없습니다.");	break;
				case ResFriendHeroInfo.ResultCode.ERR_HERO_NOT_FOUND:	errorMsg = Util.NSL("영웅을 찾을 수 없습니다.");	break;
				}
				_SMMgr.ShowMessage(Util.NSL("네트워크 : 친구 영웅 상세정보 요청 실패"), errorMsg, _SMMgr.gameObject, "CloseMessage");
			}
			
			break;
		}
		
		default:
			// Unrecognized codes are only logged, and no panel state changes.
			Debug.Log("Error : Unknown Protocol[" + (int)response.Parameters[(byte)2] + "]");
			break;
		}
	}
        
}
