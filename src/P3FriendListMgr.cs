/*
 * Keeps the local player's friend lists: friends, incoming add requests, recommendations, search
 * results and invitable users. Each is a dictionary keyed by user SN as text. It also holds Kakao
 * invite records and Kakao game friends, keyed by Kakao user id. The NProc_Recv handlers take
 * server responses and set each list's received flag. The friend list is merged, so existing
 * entries are updated, new ones added and absent ones kept, while the other lists are cleared and
 * rebuilt. Kakao game friends are synced against KakaoFriends.Instance.appFriends by
 * UpdateKakaoGameFriendList, then filled by friend-info and gift-cooldown responses. Every
 * cooldown check compares against Util.GetDateTimeNowByServer.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[System.Serializable]
public class P3FriendListMgr
{    
    public Dictionary<string, P3Friend> dicFriends = new Dictionary<string, P3Friend>();
    public Dictionary<string, P3Friend> dicFriendAddReqs = new Dictionary<string, P3Friend>();
    public Dictionary<string, P3Friend> dicRecommendFriends = new Dictionary<string, P3Friend>();
    public Dictionary<string, P3Friend> dicSearchedFriends = new Dictionary<string, P3Friend>();
    public Dictionary<string, P3Friend> dicInvitableFriends = new Dictionary<string, P3Friend>(); // 게임 친구 초대에 쓰인다.

    public int iMaxFriendCount = 30;
    public int iCurrDPSendCount = 0;
    public int iCurrRemoveFriendCount = 0;
    public int iMaxDPSendCount = 30;
    public int iMaxFriendAddReqCount = 30;
    public int iMaxRemoveFriendCount = 10;

    private bool _bRecvFriendList = false;
    /// <summary>
    /// The received flag expires by itself. Setting it true stamps server time plus 1 second, and
    /// any read after that moment clears it and returns false. For example, set at 12:00:00, it
    /// reads false at 12:00:02, so the list looks unreceived again.
    /// </summary>
    [Newtonsoft.Json.JsonIgnore] public bool bRecvFriendList
    {
        get
        {
            if (_bRecvFriendList == true)
            {
                if (Util.GetDateTimeNowByServer() > _dtNextUpdateListFromServer)
                    _bRecvFriendList = false;
            }
            return _bRecvFriendList;
        }
        set
        {
            if (value == true)
            {
                _dtNextUpdateListFromServer = Util.GetDateTimeNowByServer().AddSeconds(1);
            }
            _bRecvFriendList = value;
        }
    }
    [Newtonsoft.Json.JsonIgnore] public bool bRecvFriendAddReqList = false;
    [Newtonsoft.Json.JsonIgnore] public bool bRecvRecommendFriendList = false;
    [Newtonsoft.Json.JsonIgnore] public bool bRecvSearchedFriendList = false;
    [Newtonsoft.Json.JsonIgnore] public bool bRecvInvitableFriendList = false;
    /// <summary>
    /// Only meaningful after bRecvFriendList has been set true; until then the getter never
    /// consults it.
    /// </summary>
    DateTime _dtNextUpdateListFromServer = DateTime.Now;
    [Newtonsoft.Json.JsonIgnore] public int iNewFriendEventCount = 0;

    
    // 게임 내에서 카카오톡 친구를 초대하는 기능에 쓰인다.
    private int _iKakaoFriendInvitedCount = 0;
    private bool _bRecvKakaoFriendInviteList = false;
    private bool _bRecvKakaoGameFriendGiftSendList = false;
    //! 카카오의 앱에 친구.
    private Dictionary<string, P3KakaoFriendInfo> _dicKakaoFriendInvited = new Dictionary<string, P3KakaoFriendInfo>();
    // ! 카카오의 게임에 친구.
    private Dictionary<string, P3Friend> _dicKakaoGameFriend = new Dictionary<string, P3Friend>();
    
   
    
    public P3FriendListMgr()
    {        
    }

    // ! OFF-LINE
    public void LoadLate()
    {
        // Recomputes every friend's DP cooldown and wait flag, for example after the list was
        // restored offline without the JsonIgnore fields.
        foreach (P3Friend p3Friend in dicFriends.Values)
        {
            p3Friend.LoadLate();
        }
    }

    public bool IsDPSendable()
    {
        // Uses >=, so with the default limit of 30, sending stops once the 30th send has been
        // counted.
        if (iCurrDPSendCount >= iMaxDPSendCount)
        {
            return false;
        }        
        return true;
    }
    public void IncreaseSendDPCount()
    {
        // Does not check the limit itself; IsDPSendable is the check against iMaxDPSendCount.
        iCurrDPSendCount++;        
    }

    public int GetCount_FriendCount()
    {
        return dicFriends.Count;
    }
    //
    public int GetCount_DPSendable()
    {
        int iDPSendableCount = 0;
        // Counts the bWaitSendDP flags as last computed; the flags are not refreshed against the
        // clock here.
        foreach (P3Friend p3Friend in dicFriends.Values)
        {
            if (p3Friend.bWaitSendDP == false)
                iDPSendableCount++;
        }
        return iDPSendableCount;
    }


    public P3Friend GetPVPRankerInLeague(dralelor.ePvPLeague pvpLeague, int iPVPGrade)
    {                
        // Returns the first friend in that league and grade in dictionary enumeration order, or
        // null if none match.
        foreach (P3Friend p3Friend in dicFriends.Values)
        {
            if (p3Friend.currPVPLeague == pvpLeague && p3Friend.iCurrPVPGrade == iPVPGrade)
            {
                return p3Friend;
            }            
        }

        return null;
    }

    //! OFF LINE 친구 한명을 가짜로 넣음.
    public void AddTempFriend()
    {
        P3Friend p3Friend = new P3Friend();
        // 정식 출시 버젼에서는 UserNO는 서버에서 만들어서 보내준다.
        p3Friend.iUserSN = P3GameMgr.Instance.iNextNewSN++;
        p3Friend.strUserNick = "친구" + p3Friend.iUserSN;        
        p3Friend.strUserMessage = string.Format("{0}의 한마디", p3Friend.strUserNick );
        p3Friend.iUserLevel = (int)(p3Friend.iUserSN % 10) + 1;

        // Add throws if the SN key already exists.
        dicFriends.Add(p3Friend.iUserSN.ToString(), p3Friend);
    }

    public void NProc_RecvFriends( dralelor.ResFriendList res )
    {
        // Setting the flag also starts its 1-second expiry.
        bRecvFriendList = true;
        // 기존 것에 
        // 서버와 접속을 끊어 레벨이 바꼈을 수도 있으니 가렸던 값을 까준다.
        for (int i = 0; i < res.friends.Count; ++i)
        {            
            dralelor.FriendUserSimple friendUserSimple = res.friends[i];

            // 변경된것은 변경시킨다.
            if (dicFriends.ContainsKey(friendUserSimple.friend_sn.ToString()))
            {
                P3Friend p3Friend = dicFriends[friendUserSimple.friend_sn.ToString()];              
                p3Friend.NProc_SetInfo(friendUserSimple);                
            }
            else // 없으면 추가한다.
            {
                P3Friend p3Friend = new P3Friend();
                p3Friend.NProc_SetInfo(friendUserSimple);
                dicFriends.Add(p3Friend.iUserSN.ToString() , p3Friend );
            }          
        }        
    }
    
    public void NProc_RecvAddReqList(dralelor.ResFriendList res)
    {
        // Unlike the friend list, this list is replaced wholesale on each response. A duplicate SN
        // within one response makes Add throw.
        bRecvFriendAddReqList = true;
        // 임시.
        dicFriendAddReqs.Clear();
        for (int i = 0; i < res.friends.Count; i++)
        {
            dralelor.FriendUserSimple friendUserSimple = res.friends[i];
            P3Friend p3Friend = new P3Friend();
            p3Friend.NProc_SetInfo(friendUserSimple);

            dicFriendAddReqs.Add(p3Friend.iUserSN.ToString(), p3Friend );
        }
    }

    public void NProc_RecvRecommendFriendSearchList( dralelor.ResFindFriend res )
    {
        // Marks the recommendation list as received.
        bRecvRecommendFriendList = true;
        // Rebuilt from res.simple rather than res.friends, and replaced completely like the
        // add-request list.
        dicRecommendFriends.Clear();
        for (int i = 0; i < res.simple.Count; i++)
        {
            dralelor.FriendUserSimple friendUserSimple = res.simple[i];
            P3Friend p3Friend = new P3Friend();
            p3Friend.NProc_SetInfo( friendUserSimple );

            dicRecommendFriends.Add(p3Friend.iUserSN.ToString(), p3Friend);
        }
    }    

    public void NProc_RecvFriendSearchList(dralelor.ResFindFriend res)
    {
        bRecvSearchedFriendList = true;
        // Same rebuild as the recommendation list, but it fills the separate search-result
        // dictionary and flag.
        dicSearchedFriends.Clear();
        for (int i = 0; i < res.simple.Count; i++)
        {
            dralelor.FriendUserSimple friendUserSimple = res.simple[i];
            P3Friend p3Friend = new P3Friend();
            p3Friend.NProc_SetInfo(friendUserSimple);

            dicSearchedFriends.Add(p3Friend.iUserSN.ToString(), p3Friend);
        }
    }

    public void NProc_RecvInviteList(dralelor.ResFriendList res)
    {
        bRecvInvitableFriendList = true;
        // Replaced wholesale; the entries are plain P3Friend objects built from server records.
        dicInvitableFriends.Clear();
        for (int i = 0; i < res.friends.Count; i++)
        {
            dralelor.FriendUserSimple friendUserSimple = res.friends[i];
            P3Friend p3Friend = new P3Friend();
            p3Friend.NProc_SetInfo(friendUserSimple);

            dicInvitableFriends.Add(p3Friend.iUserSN.ToString(), p3Friend);
        }
    }
    
    //============================================================
    // Kakao
    public Dictionary<string, P3Friend> GetDicKakaoGameFriend()
    {
        return _dicKakaoGameFriend;
    }
    //==============================================================================
    // Kakao. Server
    //==============================================================================
    public int GetKakaoFriendInvitedCount()
    {
        return _iKakaoFriendInvitedCount;
    }

    public bool IsRecvKakaoFriendInviteList()
    {
        return _bRecvKakaoFriendInviteList;
    }

    public bool IsRecvKakaoGameFriendGiftSendList()
    {
        return _bRecvKakaoGameFriendGiftSendList;
    }

    // 카카오 얼마 동안 이메세지 보낸 사람한테 다시 못보낸다.
    public bool CanKakaoFriendInvite( string strTempKakaoUserId )
    {
        // An unknown Kakao id can always be invited. A known one is blocked until its
        // dtNextInviteSendable passes.
        if( _dicKakaoFriendInvited.ContainsKey( strTempKakaoUserId ) )
        {
            if (_dicKakaoFriendInvited[(strTempKakaoUserId)].dtNextInviteSendable > Util.GetDateTimeNowByServer())
                return false;
        }
        return true;
    }

    public bool CanKakaoGameFriendGiftSend( string strKakaoUserId )
    {
        // Uses the Kakao friend's dtNextDPSendTime directly instead of bWaitSendDP, so the answer
        // is current even if the flag is stale. Unknown ids return true.
        if (_dicKakaoGameFriend.ContainsKey(strKakaoUserId))
        {
            if (_dicKakaoGameFriend[(strKakaoUserId)].dtNextDPSendTime > Util.GetDateTimeNowByServer())
                return false;
        }
        return true;
    }
    
    // 카카오 초대한 친구목록 왔으면
    public void NProc_RecvResFriendInviteListForKakao(dralelor.ResFriendInviteListForKakao res)
    {
        _bRecvKakaoFriendInviteList = true;

        // The server's total overwrites the local count; it is not derived from the number of list
        // entries.
        _iKakaoFriendInvitedCount = res.total_invite_count;
        // DB 동락.
        _dicKakaoFriendInvited.Clear();
        // The invite records are cleared and rebuilt to match the server. Each time is taken as
        // ticks and marks when that id may be invited again.
        foreach( dralelor.FriendInfoForKakao friendInfoForKakao in res.list )
        {
            P3KakaoFriendInfo p3KakaoFriendInfo = new P3KakaoFriendInfo();
            p3KakaoFriendInfo.strTempKakaoUserId = friendInfoForKakao.user_id;
            p3KakaoFriendInfo.dtNextInviteSendable = new DateTime(friendInfoForKakao.time);
            _dicKakaoFriendInvited.Add(p3KakaoFriendInfo.strTempKakaoUserId, p3KakaoFriendInfo);
        }
    }

    // 카카오 친구를 초대에 성공
    public void NProc_RecvResFriendInviteForKakao(dralelor.ResFriendInviteForKakao res)
    {
        _iKakaoFriendInvitedCount = res.total_invite_count;
        // 이미 메시지를 보냈던거면 시간만 갱신시켜준다.
        if (_dicKakaoFriendInvited.ContainsKey(res.info.user_id))
        {
            P3KakaoFriendInfo p3KakaoFriendInfo = _dicKakaoFriendInvited[res.info.user_id];
            p3KakaoFriendInfo.dtNextInviteSendable = new DateTime(res.info.time);
        }
        else
        {
            P3KakaoFriendInfo p3KakaoFriendInfo = new P3KakaoFriendInfo();
            p3KakaoFriendInfo.strTempKakaoUserId = res.info.user_id;
            p3KakaoFriendInfo.dtNextInviteSendable = new DateTime(res.info.time);
            _dicKakaoFriendInvited.Add(p3KakaoFriendInfo.strTempKakaoUserId, p3KakaoFriendInfo);
        }
    }

    // 카카오의 앱&게임 친구 정보가 업데이트 되었으면
    public void UpdateKakaoGameFriendList()
    {
        // 라이브 전용.
        // 앱스 업데이트
       // 모두 없다고 가정. 앱 친구 정보. 정보 갱신.
        foreach (P3Friend p3Friend in _dicKakaoGameFriend.Values)
        {
            // Mark-and-sweep. Every entry is first marked absent, entries found in appFriends are
            // marked present or created, and the rest are removed.
            p3Friend.bIsInKakaoAppFriendList = false;
        }

        // 게임친구가 없으면 추가한다.
        foreach (KakaoFriends.Friend kakaoFriend in KakaoFriends.Instance.appFriends)
        {
            P3Friend kakaoP3Friend = null;
            if (_dicKakaoGameFriend.ContainsKey(kakaoFriend.userid))
            {
                kakaoP3Friend = _dicKakaoGameFriend[kakaoFriend.userid];
            }
            else
            {
                kakaoP3Friend = new P3Friend();
                kakaoP3Friend.SetKakaoGameFriendInfo( kakaoFriend );
                _dicKakaoGameFriend.Add( kakaoFriend.userid , kakaoP3Friend );                
            }
            // 정보 갱신.
            kakaoP3Friend.bIsInKakaoAppFriendList = true;
        }

        // 앱 친구 리스트에 없으면 리스트에서 제외시킴.
        List<P3Friend> list = new List<P3Friend>();
        // Removal goes through a separate list because removing from a Dictionary while
        // enumerating it throws InvalidOperationException.
        foreach (P3Friend p3Friend in _dicKakaoGameFriend.Values )
        {
            if (p3Friend.bIsInKakaoAppFriendList == false)
            {
                list.Add(p3Friend);
            }
        }
        foreach (P3Friend p3Friend in list)
        {
            // Entries are keyed by kakaoFriend.userid, which SetKakaoGameFriendInfo sets on every
            // entry created above.
            _dicKakaoGameFriend.Remove(p3Friend.kakaoFriend.userid);
        }
        list.Clear();
    }
    //
    public List<P3Friend> GetKakaoGameFriendListForDetailInfo( int iLimitCount = 1 )
    {
        // Collects Kakao game friends still lacking detail info, stopping at iLimitCount. Since
        // the check runs after each add, a limit of 0 or less still returns one friend if any
        // qualify.
        List<P3Friend> list = new List<P3Friend>();
        foreach (P3Friend p3Friend in _dicKakaoGameFriend.Values)
        {
            if (p3Friend.bRecvKakaoGameFriendDetailInfo == false)
            {
                list.Add(p3Friend);
                if (list.Count >= iLimitCount)
                {
                    return list;
                }
            }
        }
        return list;
    }



    //! 카카오톡 게임 친구 선물 리스트 받음.    
    public void NProc_RecvResFriendSendGiftListForKakao( dralelor.ResFriendSendGiftListForKakao res )
    {
        _bRecvKakaoGameFriendGiftSendList = true;
        // Responses for ids not in the game-friend dictionary are ignored, and existing entries
        // are not cleared first.
        foreach (dralelor.FriendInfoForKakao friendInfoForKakao in res.list)
        {
            if (_dicKakaoGameFriend.ContainsKey(friendInfoForKakao.user_id))
            {
                P3Friend p3Friend = _dicKakaoGameFriend[friendInfoForKakao.user_id];
                p3Friend.NProc_UpdateNextDPSendTime(friendInfoForKakao.time);
            }
        }
    }

    //
    public P3Friend NProc_RecvResFriendSendGiftForKakao( dralelor.ResFriendSendGiftForKakao res )
    {
        // Returns the updated friend, or null when the id is not a known Kakao game friend.
        if (_dicKakaoGameFriend.ContainsKey(res.info.user_id))
        {
            P3Friend p3Friend = _dicKakaoGameFriend[res.info.user_id];
            p3Friend.NProc_UpdateNextDPSendTime(res.info.time);

            return p3Friend;
        }
        return null;

    }

    public void NProc_RecvResFriendInfo( dralelor.ResFriendInfo res )
    {
        // 카카오로 부터 게임 친구목록에서 왔으면
        if (_dicKakaoGameFriend.ContainsKey(res.kako_user_no))
        {            
            P3Friend p3Friend = _dicKakaoGameFriend[res.kako_user_no];
            p3Friend.NProc_SetInfo(res.friend);
            p3Friend.bRecvKakaoGameFriendDetailInfo = true;
        }
    }
    //==============================================================================
    

}
