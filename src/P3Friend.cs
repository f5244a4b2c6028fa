/*
 * Holds one friend's profile, PvP standing, login times and DP-gift cooldown, filled from a server
 * FriendUserSimple record or from a Kakao friend entry. NProc_SetInfo copies the server fields and
 * then calls LoadLate, which recomputes the next DP send time and the bWaitSendDP flag against
 * server time. NProc_UpdateDP, NProc_UpdateNextDPSendTime and SendDP each move that cooldown
 * later. Heroes received on a visit are kept in dicCharacters, keyed by hero serial as text. The
 * static Compare orders friends by the sort type chosen for the Friends tab. Fields marked
 * JsonIgnore are left out of JSON serialization.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;

[System.Serializable]
public class P3Friend
{
    public long iUserSN;                                 // UserNO
    public string strUserNick;                           // UserNick
    public int iUserLevel = 1;                             // Level
    public string strUserMessage;                        // UserMessage
    public dralelor.ePvPLeague currPVPLeague = dralelor.ePvPLeague.PL06;
    public int iCurrPVPGrade = 1;
    public int iCurrPVPScore;
    [Newtonsoft.Json.JsonIgnore] public bool bRecvPrimaryPartyInfo;
    public DateTime dtLastDPSendTime = DateTime.Now;      // DP섬 보낸 시간.
    public DateTime dtLastLoginTime = DateTime.Now;    // 게임내 접속 시간.
    public DateTime dtLastLogOutTime = DateTime.Now;    // 접속 종료 시간.
    public int iRepresentHeroIndex = 1;
    public KakaoFriends.Friend kakaoFriend;
    // 카카오 친구만 해당하는 정보.
    public bool bRecvKakaoGameFriendDetailInfo;
    public bool bIsInKakaoAppFriendList;
    // for Server
    [Newtonsoft.Json.JsonIgnore] public bool bWaitSendDP = true;          // DP 보낼 타이밍 잰다.
    [Newtonsoft.Json.JsonIgnore] public DateTime dtNextDPSendTime = DateTime.Now;   // 다음 DP 보낼수 있을 시간.
    [Newtonsoft.Json.JsonIgnore] public Dictionary<string, P3Character> dicCharacters = new Dictionary<string, P3Character>();
    [Newtonsoft.Json.JsonIgnore] public P3PartyListMgr partyListMgr = new P3PartyListMgr();

    public enum eFriendType
    {
        _None = 0,
        Game, // 정식 게임 친구리스트
        KakaoGame, // 카카오 속의 게임 친구리스트
        _End,
    }
    /// <summary>
    /// Defaults to Game. SetKakaoGameFriendInfo switches it to KakaoGame, which changes how
    /// LoadLate and SendDP handle the cooldown.
    /// </summary>
    public eFriendType friendType = eFriendType.Game;

    //==============================================================================
    //
    public P3Friend()
    {        
    }

    public void NProc_SetInfo(dralelor.FriendUserSimple friendUserSimple)
    {
        iUserSN = friendUserSimple.friend_sn;
        strUserNick = friendUserSimple.nick;
        iUserLevel = friendUserSimple.level;
        strUserMessage = friendUserSimple.comment;
        currPVPLeague = friendUserSimple.pvp_league;
        iCurrPVPGrade = friendUserSimple.pvp_league_grade;
        iCurrPVPScore = friendUserSimple.pvp_rs;
        // The server sends times as DateTime ticks (100-nanosecond units), so the long values
        // become DateTime directly.
        dtLastDPSendTime = new DateTime(friendUserSimple.lastest_dp_send_time);
        dtLastLoginTime = new DateTime(friendUserSimple.lastest_login_time);
        dtLastLogOutTime = new DateTime(friendUserSimple.lastest_logout_time);
        iRepresentHeroIndex = friendUserSimple.title_hero;
        // Needed so that the cooldown and bWaitSendDP follow the freshly copied dtLastDPSendTime
        // rather than the old values.
        LoadLate();
    }
    public void NProc_SetCharacterInfo(dralelor.Hero hero)
    {
        // Only heroes already stored by NProc_RecvFriendHeroList are refreshed. An unknown serial
        // is ignored rather than added.
        if (!dicCharacters.ContainsKey(hero.sn.ToString()))
            return;
        // 갱신?
        P3Character p3Character = dicCharacters[hero.sn.ToString()];
        p3Character.NProc_SetInfo(hero, false);
    }     
    //-------------------------------------------------------------
    public void LoadLate()
    {
        // Only Game friends derive the cooldown from the last send time. For example, a send at
        // 10:00 gives 10:00 the next day (86400 seconds later). KakaoGame friends keep whatever
        // dtNextDPSendTime was last set.
        if (friendType == eFriendType.Game)
        {
            dtNextDPSendTime = dtLastDPSendTime.AddSeconds(60 * 60 * 24);
        }
        UpdateDPInfo();
    }

    private void UpdateDPInfo()
    {
        // The friend is still waiting while the cooldown lies in the future. At exactly the same
        // instant, sending is allowed.
        if (dtNextDPSendTime > Util.GetDateTimeNowByServer())
        {
            bWaitSendDP = true;
        }
        else
        {
            bWaitSendDP = false;
        }
    }

    // 이때 부터 다시 24시간후에 보낼수 있다.
    public void NProc_UpdateDP( Int64 iLastDpSendTime )
    {
        dtLastDPSendTime = new DateTime(iLastDpSendTime);
        dtNextDPSendTime = dtLastDPSendTime.AddSeconds(60 * 60 * 24);
        UpdateDPInfo();
    }

    /// <summary>
    /// Unlike UpdateDPInfo, this only clears the wait flag once the cooldown has passed and never
    /// sets it back to true.
    /// </summary>
    public void UpdateDPSendTime()
    {
        if (dtNextDPSendTime <= Util.GetDateTimeNowByServer())
        {
            bWaitSendDP = false;
        }
    }
    public void SendDP()
    {
        // For KakaoGame friends the next send time is not moved here, but bWaitSendDP still turns
        // true until a later update recomputes it.
        dtLastDPSendTime = Util.GetDateTimeNowByServer();
        if (friendType == eFriendType.Game)
            dtNextDPSendTime = dtLastDPSendTime.AddSeconds(60 * 60 * 24);
        bWaitSendDP = true;
    }

    // 파티원의 영웅의 정보 요청이 왔으면.  !!! 게임상 적용.
    public void NProc_RecvFriendHeroList( dralelor.ResFriendVisit res )
    {
        // The previous visit's heroes are dropped. Add throws if the response repeats a hero
        // serial.
        dicCharacters.Clear();
        foreach (dralelor.Hero heroInfo in res.heros)
        {
            P3Character p3Character = new P3Character();
            p3Character.NProc_SetInfo( heroInfo, false );
            dicCharacters.Add( p3Character.iSN.ToString() , p3Character );
        }
    }

    //============================================================
    // Kakao. Client.
    //============================================================
    public void SetKakaoGameFriendInfo(KakaoFriends.Friend kakaoFriend_in)
    {
        //! 서버에서 보내온 카톡 게임친구를 우리 DB에 넣을때.
        friendType = eFriendType.KakaoGame;        
        kakaoFriend = kakaoFriend_in;
    }

    public void NProc_UpdateNextDPSendTime( Int64 iNextSPSendTime )
    {
        dtNextDPSendTime = new DateTime(iNextSPSendTime);
        UpdateDPInfo();
    }

    //======================================================
    //
    public static int Compare( P3Friend a , P3Friend b )
    {
        // A null on either side is treated as equal.
        if (a == null || b == null)
            return 0;

        int iCmpValue_a = 0;
        int iCmpValue_b = 0;
        bool bDescSort = P3GlobalDatas.bDescSort;
        //
        eFriendSortType sortType = (eFriendSortType)P3GlobalDatas.aCurrSortType[(int)eUISortTab.Friends];
        switch (sortType)
        {
            case eFriendSortType.Level:
                {
                    // 정렬.
                    iCmpValue_a = a.iUserLevel;
                    iCmpValue_b = b.iUserLevel;
                }
                break;
            case eFriendSortType.DPSendable:
                {
                    // Sendable friends map to 1 and waiting friends to 0, so a descending sort
                    // lists sendable friends first.
                    iCmpValue_a = a.bWaitSendDP ? 0 : 1 ;
                    iCmpValue_b = b.bWaitSendDP ? 0 : 1;
                }
                break;
            case eFriendSortType.LastLogin:
                {
                    // 정렬.
                    DateTime dtTimeA = (a.dtLastLoginTime > a.dtLastLogOutTime) ? a.dtLastLoginTime : a.dtLastLogOutTime;
                    DateTime dtTimeB = (b.dtLastLoginTime > b.dtLastLogOutTime) ? b.dtLastLoginTime : b.dtLastLogOutTime;
                    if (bDescSort)
                        return Comparer.Default.Compare(dtTimeB, dtTimeA);
                    else
                        return Comparer.Default.Compare(dtTimeA, dtTimeB);
                }
        }

        // The tie-break runs the opposite way: a descending sort orders equal values by ascending
        // SN, and an ascending sort by descending SN.
        if (iCmpValue_a == iCmpValue_b)
        {   // 값이 같을땐 SN
            if (bDescSort)
                return Comparer.Default.Compare(a.iUserSN, b.iUserSN);
            else
                return Comparer.Default.Compare(b.iUserSN, a.iUserSN);
        }
        else
        {
            // Descending puts larger values first. For example, levels 5 and 3 give -1, so the
            // level-5 friend comes first.
            if (bDescSort)
            {
                if (iCmpValue_a < iCmpValue_b)
                    return 1;
                else
                    return -1;
            }
            else
            {
                if (iCmpValue_a > iCmpValue_b)
                    return 1;
                else
                    return -1;
            }
        }
    }    
}
