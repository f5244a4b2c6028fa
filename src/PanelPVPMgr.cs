/*
 * Runs the PVP menu panel. Init either asks the server for PVP data or fills the party, league
 * status, battle log, BP and PP displays at once, and a one-second coroutine keeps the BP count
 * and refill timer current. Server replies reach RecvEvent, which is registered with the network
 * manager only while the panel is enabled. PVP info may chain into a season reward request before
 * InitComplete runs. Viewing an opponent chains find-friend, friend-visit and friend-party-info
 * replies through the shared _pvpFriend before the VS view opens, and a matching reply loads enemy
 * skill levels and fades to the PvP scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ExitGames.Client.Photon;
using Assets.Handlers;
using dralelor;

public class PanelPVPMgr : MonoBehaviour
{
    public GameObject goButtonClose;

    public UIEnterExitMgr scriptEnterExitMgr;

    public GameObject goPVPPartyRoot;
    public UIMainPartyListObjMgr scriptUIMainPartyListObjMgr;

    public GameObject goPVPStatusRoot;
    public UISprite spritePVPLeagueIcon;
    public UILabel labelPVPLeagueName;
    public UILabel labelPVPLeagueInfo;

    public GameObject goPVPLogRoot;
    public UIScrollView scrollView;
    public UIGrid grid;
    public GameObject goPVPLogListObj000;        // Prefab
    public UILabel labelNoLogMessage;
    /// <summary>
    /// Slot 0 holds null so that grid row i lines up with listPVPLog[i]; every loop over this list
    /// starts at 1, and rows 1 to 15 are the cloned log objects.
    /// </summary>
    List<UIPVPLogListObjMgr> _listGridPVPLogs = new List<UIPVPLogListObjMgr>();

    public GameObject goPVPBPRoot;
    public UILabel labelCurrentBP;
    public UILabel labelBPLeftTime;
    public GameObject goButtonMatchingStart;
    public UILabel labelPVP_BP;
    public UILabel labelPP;

    public GameObject goPVPVSViewRoot;
    public PanelPVPVSViewMgr panelPVPVSViewMgr;

    P3NetworkMgr _networkMgr = null;
    SystemMsgMgr _SMMgr = null;
    P3PVPMgr _pvpMgr = null;
    bool bUpdateSeasonCloseTime = false;
    bool _bIsLock = false;

    /// <summary>
    /// Created on a RES_FIND_FRIEND reply and filled by the later visit and party-info replies,
    /// which dereference it, so those replies depend on a find-friend reply having arrived first.
    /// </summary>
    P3Friend _pvpFriend = null;
    int _iPVPFriendReqPartySlotIndex = 0;

    /// <summary>
    /// Caches the singletons and clones the log row prefab 15 times under the grid, hiding each
    /// clone until UpdatePVPLogListContents gives it data.
    /// </summary>
    void Awake()
    {
        _networkMgr = P3NetworkMgr.Instance;
        _SMMgr = SystemMsgMgr.Instance.Init();
        _pvpMgr = P3GameMgr.Instance.pvpMgr;

        _listGridPVPLogs.Add(null);
        for (int i = 1; i <= 15; i++)
        {
            GameObject goLog = Util.AddPrefabsObject(goPVPLogListObj000, grid.transform);
            // D03 pads the index to three digits, so i = 7 gives the name PVPLogListObj007.
            goLog.name = string.Format("PVPLogListObj{0:D03}", i);
            _listGridPVPLogs.Add(goLog.GetComponent<UIPVPLogListObjMgr>());
            if (goLog.activeSelf)
                goLog.SetActive(false);
        }

        grid.Reposition();
        // The template itself is hidden after cloning so it never appears as a log row.
        goPVPLogListObj000.SetActive(false);

        // Falls back to a child named ButtonPVPMatchingStart when the field was not set in the
        // inspector; ShowForGain later uses it as the anchor for the BP cost effect.
        if (goButtonMatchingStart == null)
            goButtonMatchingStart = transform.FindChild("ButtonPVPMatchingStart").gameObject;

        // The opponent view stays hidden until RecvPVPFriendInfoComplete opens it.
        if (goPVPVSViewRoot.activeSelf)
            goPVPVSViewRoot.SetActive(false);
    }

    void OnEnable()
    {
        // RecvEvent only receives MainScene_PVP responses while the panel is enabled; OnDisable
        // clears the handler by passing null and releases the global panel reference.
        if (null != _networkMgr)
            _networkMgr.SetNetworkObject(eNetworkObjectType.MainScene_PVP, RecvEvent);
        if (P3GlobalDatas.scriptPanelPVPMgr != this)
            P3GlobalDatas.scriptPanelPVPMgr = this;
    }

    void OnDisable()
    {
        if (null != _networkMgr)
            _networkMgr.SetNetworkObject(eNetworkObjectType.MainScene_PVP, null);
        if (P3GlobalDatas.scriptPanelPVPMgr == this)
            P3GlobalDatas.scriptPanelPVPMgr = null;
        // Returns the party member animation objects to their manager when the panel goes away;
        // GotoPVPScene does the same before changing scenes.
        if (scriptUIMainPartyListObjMgr != null)
            scriptUIMainPartyListObjMgr.PartyMemberAniObjectToMgr();
    }

    void OnClicked_Back()
    {
    }

    void OnClicked_Close()
    {
    }

    /// <summary>
    /// Closes any open system message before running the shared panel-close action.
    /// </summary>
    void OnClicked_ClosePanel()
    {
        _SMMgr.CloseMessage();
        P3GlobalDatas.PanelCloseAfterAction();
    }

    void OnClicked_CloseMessage()
    {
        _SMMgr.CloseMessage();
    }

    /// <summary>
    /// The checks run in order: an invalid party aborts first, then a BP shortage of 1, a check
    /// that is skipped during the PVP tutorial, then the lock flag.
    /// </summary>
    void OnClicked_PVPMatchingStart()
    {
        if (true == SystemMsgMgr.Instance.ShowWarnningMessage_PVPPartyEmpty()) return;               // 파티가 비정상이면
        if (true == PanelTutorialMgr.isRunning && PanelTutorialMgr.currTutorialType == eTutorialType.PVP) { }
        else if (true == SystemMsgMgr.Instance.ShowWarnningMessage_NotEnoughBP(1, true)) return;    // 행동력이 부족하면

        if (_bIsLock) return;

        // Without a server no request is sent, but the BP effect and the matching message still
        // appear, which is how the offline tutorial proceeds.
        if (P3GlobalDatas.bUseServer)
            _networkMgr.controller.ReqPvPMatching();

        // Shows a -1 BP effect at the button before any reply; the match cost of 1 matches the
        // label set in UpdatePVPBP and the value passed to NotEnoughBP.
        P3ShowForGainMgr.Instance.ShowForGain(P3ShowForGainMgr.eIconType.iconBP, -1, goButtonMatchingStart.transform);
        // The matching message calls OnClicked_PVPMatchingCancel when dismissed.
        _SMMgr.ShowPVPMatchingStart(gameObject, "OnClicked_PVPMatchingCancel");
    }

    /// <summary>
    /// Also serves as the callback of the matching failure message. During the PVP tutorial with a
    /// server it returns without closing, so the message stays open until the matching reply;
    /// offline it closes the message and resumes the tutorial.
    /// </summary>
    void OnClicked_PVPMatchingCancel()
    {
        if (PanelTutorialMgr.isRunning && PanelTutorialMgr.currTutorialType == eTutorialType.PVP)
        {
            if (P3GlobalDatas.bUseServer)
                return;

            _SMMgr.CloseMessage();
            PanelTutorialMgr.Instance.CallTutorialContinue();
        }
        else
        {
            _SMMgr.CloseMessage();
        }
    }

    void OnClicked_ShopBP()
    {
        // The product type is set before the shop opens so the shop can read which tab to show;
        // DontRequireReceiver keeps SendMessage from raising an error if the main scene lacks the
        // handler.
        P3GlobalDatas.currShopProductType = eShopProductType.BP;
        if (P3GlobalDatas.scriptMainSceneMgr != null)
            P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_SubMenuButton_Shop", SendMessageOptions.DontRequireReceiver);
    }

    public void OnClicked_ShopPP()
    {
        P3GlobalDatas.currShopProductType = eShopProductType.PP;
        if (P3GlobalDatas.scriptMainSceneMgr != null)
            P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_SubMenuButton_Shop", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Starts the opponent lookup chain: find friend by nickname (A), then visit (B), then party
    /// info (C), each handled in RecvEvent; the letter in the networking message shows which step
    /// is pending.
    /// </summary>
    public void OnClicked_PVPVSView(dralelor.PvPVSLogSimple pvpLog)
    {
        Debug.Log("OnClicked_PVPVSView : " + pvpLog.vs_user_sn);
        _networkMgr.controller.ReqFindFriend(pvpLog.vs_nick);
        PanelBorderMgr.Instance.UpdateNetworkingMessage(Util.NSL("PVP 상대 정보 요청중...") + " (A)");
    }

    /// <summary>
    /// Final step of the opponent chain: fills the view from _pvpFriend and scales it from zero to
    /// full size over 0.25 s with easeOutBack, ignoring time scale.
    /// </summary>
    void RecvPVPFriendInfoComplete()
    {
        if (goPVPVSViewRoot.activeSelf == false)
            goPVPVSViewRoot.SetActive(true);

        panelPVPVSViewMgr.Init(_pvpFriend);
        panelPVPVSViewMgr.transform.localScale = Vector3.zero;
        iTween.ScaleTo(panelPVPVSViewMgr.gameObject, iTween.Hash("scale", Vector3.one, "time", 0.25f, "ignoretimescale", true,
                                                                 "easetype", iTween.EaseType.easeOutBack, "oncomplete", "PVPVSViewOpen_Complete", "oncompletetarget", gameObject));

        // Input stays blocked until the tween's oncomplete calls PVPVSViewOpen_Complete on this
        // object.
        PanelBorderMgr.Instance.BlockInput(true);
    }

    void PVPVSViewOpen_Complete()
    {
        PanelBorderMgr.Instance.BlockInput(false);
    }

    /// <summary>
    /// Reverses the open animation; the root is only deactivated in PVPVSViewClose_Complete, after
    /// the shrink finishes, and input is blocked until then.
    /// </summary>
    public void OnClicked_PVPVSViewClose()
    {
        iTween.ScaleTo(panelPVPVSViewMgr.gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.25f, "ignoretimescale", true,
                                                                 "easetype", iTween.EaseType.easeInBack, "oncomplete", "PVPVSViewClose_Complete", "oncompletetarget", gameObject));

        PanelBorderMgr.Instance.BlockInput(true);
    }

    void PVPVSViewClose_Complete()
    {
        if (goPVPVSViewRoot.activeSelf == true)
            goPVPVSViewRoot.SetActive(false);

        PanelBorderMgr.Instance.BlockInput(false);
    }

    // 파티의 정보를 갱신.
    void UpdatePVPParty()
    {
        // PVP always uses the first party in the player's party list.
        P3PartyMgr pvpParty = P3GameMgr.Instance.partyListMgr.aPartyMgrs[0];
        scriptUIMainPartyListObjMgr.Init(0, pvpParty);
        scriptUIMainPartyListObjMgr.CheckAndLoadHero();
    }

    // PVP 현재 정보 갱신.
    void UpdatePVPStatus()
    {
        spritePVPLeagueIcon.spriteName = P3String.GetPVPLeagueIcon(_pvpMgr.leagueType);
        string strPVPLeagueName = string.Format("{0} {1}", _pvpMgr.tiPVPLeague.NSL_name(), _pvpMgr.iRS);
        labelPVPLeagueName.text = strPVPLeagueName;
        string strWinsState = string.Empty;
        // The streak text, the count followed by its state string, is only added when
        // continue_status is not none; otherwise that slot in the result string is empty.
        if (_pvpMgr.continue_status != ePvPContinueStatus.none)
            strWinsState = string.Format("{0} {1}", _pvpMgr.continue_count, P3String.GetWinsState(_pvpMgr.continue_status));

        // Win rate as a percentage, e.g. 3 wins of 4 total gives 75.0. With zero total, 0/0 gives
        // NaN and wins/0 gives positive infinity; both are reset to 0 so the label reads 0.0%.
        float fPVPWinLosePercent = ((float)_pvpMgr.iVS_win / (float)_pvpMgr.iVS_total) * 100f;
        if (float.IsPositiveInfinity(fPVPWinLosePercent) || float.IsNaN(fPVPWinLosePercent))
            fPVPWinLosePercent = 0;
        string strPVPResult = string.Format(Util.NSL("[{0} 승 {1} 패 {2} 승률 {3:F1}%]"), _pvpMgr.iVS_win, _pvpMgr.iVS_lose, strWinsState, fPVPWinLosePercent);
        // The rank line is shown only for a positive iRank and is printed with a percent sign.
        if (_pvpMgr.iRank > 0)
            labelPVPLeagueInfo.text = string.Format("{0} : {1}% {2}", Util.NSL("순위"), _pvpMgr.iRank, strPVPResult);
        else
            labelPVPLeagueInfo.text = strPVPResult;
    }

    public void UpdatePVPBP()
    {
        labelCurrentBP.text = P3GameMgr.Instance.iBP.ToString();
        // The per-match BP cost is shown as a fixed 1.
        labelPVP_BP.text = "1";
    }

    void UpdatePP()
    {
        labelPP.text = P3GameMgr.Instance.iPP.ToString();
    }

    /// <summary>
    /// Row i shows listPVPLog[i] while that index exists. With 4 entries, rows 1 to 3 are shown and
    /// rows 4 to 15 hidden; entry 0 is never displayed, and entries past index 15 have no row.
    /// </summary>
    void UpdatePVPLogListContents()
    {
        for (int i = 1; i < _listGridPVPLogs.Count; i++)
        {
            if (_pvpMgr.listPVPLog.Count > i)
            {
                if (!_listGridPVPLogs[i].gameObject.activeSelf)
                    _listGridPVPLogs[i].gameObject.SetActive(true);

                PvPVSLogSimple pvpLog = _pvpMgr.listPVPLog[i];
                _listGridPVPLogs[i].Init(pvpLog);
            }
            else
            {
                if (_listGridPVPLogs[i].gameObject.activeSelf)
                    _listGridPVPLogs[i].gameObject.SetActive(false);
            }
        }

        grid.Reposition();
        // Assigning 1 first makes the assignment of 0 a real change of value even when the bar
        // already sat at 0.
        scrollView.verticalScrollBar.value = 1f;
        scrollView.verticalScrollBar.value = 0f;

        // A count of 1 or less means no row was filled, so the no-log message shows.
        if (_pvpMgr.listPVPLog.Count > 1)
            labelNoLogMessage.gameObject.SetActive(false);
        else
            labelNoLogMessage.gameObject.SetActive(true);
    }

    /// <summary>
    /// With a server and no PVP data loaded yet, it sends ReqPvPInfo and plays only the enter-ready
    /// state; InitComplete then runs from the RES_PVP_INFO or RES_PVP_SEASON_REWARD handler. The
    /// second flag is false when the previous main mode was already PVP.
    /// </summary>
    public void Init()
    {
        bUpdateSeasonCloseTime = true;
        if (P3GlobalDatas.bUseServer == true && _pvpMgr.bInitedFromSever == false)
        {
            _networkMgr.controller.ReqPvPInfo();
            scriptEnterExitMgr.OnEnterReady(true, P3GlobalDatas.scriptMainSceneMgr.prevMainSceneMode == eMainMode.PVP ? false : true);
        }
        else
        {
            InitComplete();
        }

        // Stopping by name before starting keeps a repeated Init from running two BP update loops;
        // this works because the coroutine is started by name too.
        StopCoroutine("CoUpdateBP");
        StartCoroutine("CoUpdateBP");
    }

    /// <summary>
    /// Refreshes every section from the current data and then plays the full enter animation.
    /// </summary>
    void InitComplete()
    {
        UpdatePVPParty();
        UpdatePVPStatus();
        UpdatePVPLogListContents();
        UpdatePVPBP();
        UpdatePP();
        scriptEnterExitMgr.OnEnter(true, P3GlobalDatas.scriptMainSceneMgr.prevMainSceneMode == eMainMode.PVP ? false : true);
    }

    /// <summary>
    /// Refreshes the BP display once per second for as long as the application is playing.
    /// </summary>
    IEnumerator CoUpdateBP()
    {
        while (Application.isPlaying)
        {
            UpdateBP();
            yield return new WaitForSeconds(1f);
        }
    }

    public void UpdateBP()
    {
        labelCurrentBP.text = P3GameMgr.Instance.iBP.ToString();
        // At or above the maximum no refill is pending, so the timer label is cleared; otherwise
        // it shows the time left until dtNextBPUpTime.
        if (P3GameMgr.Instance.iBP >= P3GameMgr.Instance.iMaxBP)
        {
            labelBPLeftTime.text = string.Empty;
        }
        else
        {
            labelBPLeftTime.text = Util.GetLeftTimeStringFromDateTime(P3GameMgr.Instance.dtNextBPUpTime);
        }
    }

    /// <summary>
    /// The move list is cleared and rebuilt before OnExit so that objects from an earlier exit are
    /// not moved again; targetObject and targetFunc are handed on to OnExit.
    /// </summary>
    public void PanelMoveExit(bool bToRight, GameObject targetObject, string targetFunc)
    {
        scriptEnterExitMgr.ClearMoveObjects();                  // 기존 내용 Clear
        PanelAddMoveObjects();                                  // 이동할 Object 확인
        scriptEnterExitMgr.OnExit(bToRight, targetObject, targetFunc);
    }

    void PanelAddMoveObjects()
    {
    }

    /// <summary>
    /// Called when the black fade started by a successful matching reply completes. It releases
    /// unused animation objects and returns party animations to their manager before loading
    /// PvPScene with the battle type set to PVP.
    /// </summary>
    void GotoPVPScene()
    {
        if (P3AniObjectMgr.Exists)
        {
            P3AniObjectMgr.Instance.ClearUnUsedAniObjects();
        }

        if (scriptUIMainPartyListObjMgr != null)
        {
            scriptUIMainPartyListObjMgr.PartyMemberAniObjectToMgr();
        }

        P3GlobalDatas.BattleSceneType = BattleSceneDefine.cSceneType.ePVP;
        PanelBorderMgr.Instance.ChangeScene("PvPScene", true);
    }

    /// <summary>
    /// The response carries a protocol code and a byte payload. Each case deserializes its own
    /// message type from the payload, and unknown codes are only logged.
    /// </summary>
    public void RecvEvent(OperationResponse response)
    {
        MemoryStream stream = new MemoryStream((byte[])response.Parameters[(byte)eP3MessageParameter.ResponseStream]);
        switch ((int)response.Parameters[(byte)eP3MessageParameter.Protocol])
        {
            case 81:                // RES_PVP_INFO
                // 아래의 함수내에서 pvpInfo를 처리하면 에러
                ResPvPInfo resPvPInfo = P3ProtoBufSerializer.Deserialize<ResPvPInfo>(stream);
                Debug.Log("RES_PVP_INFO result =[" + resPvPInfo.result + "]");

                if (resPvPInfo.result == ResPvPInfo.ResultCode.OK)
                {
                    P3GameMgr.Instance.UpdateBP(resPvPInfo.current_bp);
                    _pvpMgr.NProc_SetPVPInfo(resPvPInfo);
                    // A positive iPreRS after NProc_SetPVPInfo sends a season reward request
                    // first, and InitComplete waits for its reply; otherwise initialization
                    // finishes here.
                    if (_pvpMgr.iPreRS > 0)
                        _networkMgr.controller.ReqPvPSeasonReward();
                    else
                        InitComplete();
                }
                else
                {
                    // Result codes not listed leave the message text empty, but the error dialog
                    // still shows with its title. This pattern repeats in every case below.
                    string strMessage = string.Empty;
                    switch (resPvPInfo.result)
                    {
                        case ResPvPInfo.ResultCode.UNKOWN: strMessage = Util.NSL("알려지지 않은 문제가 발생했습니다."); break;
                        case ResPvPInfo.ResultCode.TABLE_NOT_FOUND: strMessage = Util.NSL("데이터 테이블에서 문제가 발생했습니다."); break;
                    }
                    P3GlobalEventMgr.Instance.ShowNetworkErrorMessage(Util.NSL("PVP 정보 받기 실패"), strMessage);
                }
                break;

            case 91:       // RES_PVP_SEASON_REWARD
                // 아래의 함수내에서 pvpInfo를 처리하면 에러
                ResPvPSeasonReward resPvPSeasonReward = P3ProtoBufSerializer.Deserialize<ResPvPSeasonReward>(stream);
                Debug.Log("RES_PVP_SEASON_REWARD result =[" + resPvPSeasonReward.result + "]");

                if (resPvPSeasonReward.result == ResPvPSeasonReward.ResultCode.OK)
                {
                    // On failure InitComplete is not called, so the panel stays in its enter-ready
                    // state after the error dialog.
                    _pvpMgr.iPreRS = resPvPSeasonReward.preRS;
                    InitComplete();
                }
                else
                {
                    string strMessage = string.Empty;
                    switch (resPvPSeasonReward.result)
                    {
                        case ResPvPSeasonReward.ResultCode.UNKOWN: strMessage = Util.NSL("알려지지 않은 문제가 발생했습니다."); break;
                        case ResPvPSeasonReward.ResultCode.TABLE_NOT_FOUND: strMessage = Util.NSL("데이터 테이블에서 문제가 발생했습니다."); break;
                        case ResPvPSeasonReward.ResultCode.NOT_TIME: strMessage = Util.NSL("PVP시즌이 아직 진행중입니다."); break;
                        case ResPvPSeasonReward.ResultCode.ALREADY_RECEIVED: strMessage = Util.NSL("이미 보상을 받았습니다. 우편함을 확인하세요."); break;
                    }
                    P3GlobalEventMgr.Instance.ShowNetworkErrorMessage(Util.NSL("PVP 시즌 보상 요청 실패"), strMessage);
                }
                break;

            case 83:            // RES_PVP_MATCHING
                ResPvPMatching resPvPMatching = P3ProtoBufSerializer.Deserialize<ResPvPMatching>(stream);
                Debug.Log("RES_PVP_MATCHING result =[" + resPvPMatching.result + "]");

                if (resPvPMatching.result == ResPvPMatching.ResultCode.OK)
                {
                    P3GameMgr.Instance.UpdateBP(resPvPMatching.current_bp);

                    {
                        // The enemy skill list is rebuilt on every match. After Clear its count is
                        // 0, so table count + 1 zeros are added; a table of 10 skills gives 11
                        // entries.
                        P3GameMgr.Instance.userSkillMgr.listEnemyUserSkillLevel.Clear();

                        int iTableCount = P3TableMgr.Instance.GetCount(eTableType.UserSkill);
                        int iListEnemyUserSkillLevelCount = P3GameMgr.Instance.userSkillMgr.listEnemyUserSkillLevel.Count;
                        if (iListEnemyUserSkillLevelCount < (iTableCount + 1))
                            P3GameMgr.Instance.userSkillMgr.listEnemyUserSkillLevel.AddRange(Enumerable.Repeat(0, (iTableCount + 1)-iListEnemyUserSkillLevelCount));

                        // Entries with code 0 or count 0 keep level 0, and codes missing from the
                        // skill dictionary are logged and skipped; each valid level is stored at
                        // the skill's table index.
                        foreach (UserSkillInfo data in resPvPMatching.vs_user_skill)
                        {
                            if (data.code == 0 || data.count == 0)
                                continue;

                            if (!P3GameMgr.Instance.userSkillMgr.dicTIUserSkillByUserSkillID.ContainsKey(data.code))
                            {
                                Debug.LogError("@@@ P3UserSkillMgr.RES_PVP_MATCHING pvp UserSkillInfo. ID : " + data.code);
                                continue;
                            }
                            P3TIUserSkill tiUserSkill = P3GameMgr.Instance.userSkillMgr.dicTIUserSkillByUserSkillID[data.code];
                            P3GameMgr.Instance.userSkillMgr.listEnemyUserSkillLevel[tiUserSkill.index] = data.count;
                        }
                    }

                    _pvpMgr.NProc_SetMatchingInfo(resPvPMatching);
                    _SMMgr.CloseMessage();

                    // Marks the PVP tutorial in its flags when the match was started from that
                    // tutorial.
                    if (PanelTutorialMgr.isRunning && PanelTutorialMgr.currTutorialType == eTutorialType.PVP)
                        P3TutorialMgr.SetTutorialTypeFlag(eTutorialType.PVP);

                    // Input is blocked through the 0.5 s fade, and GotoPVPScene runs when it
                    // finishes.
                    PanelBorderMgr.Instance.BlockInput(true);
                    PanelBorderMgr.Instance.BlackFadeIn(0.5f, gameObject, "GotoPVPScene");
                }
                else
                {
                    string strMessage = string.Empty;
                    switch (resPvPMatching.result)
                    {
                        case ResPvPMatching.ResultCode.UNKOWN: strMessage = Util.NSL("알려지지 않은 문제가 발생했습니다."); break;
                        case ResPvPMatching.ResultCode.TABLE_NOT_FOUND: strMessage = Util.NSL("데이터 테이블에서 문제가 발생했습니다."); break;
                    }
                    // Dismissing the failure message goes through OnClicked_PVPMatchingCancel, so
                    // the tutorial rules for cancelling apply here too.
                    _SMMgr.ShowMessage(Util.NSL("PVP 대전 상대 찾기 실패"), strMessage, gameObject, "OnClicked_PVPMatchingCancel");
                }
                break;

            case 104:             // RES_FIND_FRIEND
                // 아래의 함수내에서 friend를 처리하면 에러
                ResFindFriend resFindFriend = P3ProtoBufSerializer.Deserialize<ResFindFriend>(stream);
                Debug.Log("RES_FIND_FRIEND result =[" + resFindFriend.result + "]");

                if (resFindFriend.result == ResFindFriend.ResultCode.OK)
                {
                    // Unexpected recommendation or result counts are only logged; the first simple
                    // entry is used regardless.
                    if (resFindFriend.is_recommand != false) Debug.LogError("@@@ RES_FIND_FRIEND for PVP. res.is_recommand " + resFindFriend.is_recommand);
                    if (resFindFriend.simple.Count != 1) Debug.LogError("@@@ RES_FIND_FRIEND for PVP. res.simple.Count " + resFindFriend.simple.Count);

                    // A new P3Friend replaces any earlier opponent, and the visit request is sent
                    // for its user number.
                    _pvpFriend = new P3Friend();
                    _pvpFriend.NProc_SetInfo(resFindFriend.simple[0]);
                    _networkMgr.controller.ReqFriendVisit(_pvpFriend.iUserSN, true);
                    PanelBorderMgr.Instance.UpdateNetworkingMessage(Util.NSL("PVP 상대 정보 요청중...") + " (B)");
                }
                else
                {
                    string strMessage = string.Empty;
                    switch (resFindFriend.result)
                    {
                        case ResFindFriend.ResultCode.UNKOWN: strMessage = Util.NSL("알려지지 않은 문제가 발생했습니다."); break;
                        case ResFindFriend.ResultCode.TABLE_NOT_FOUND: strMessage = Util.NSL("테이블 데이터 오류입니다."); break;
                        case ResFindFriend.ResultCode.NOT_FOUND: strMessage = Util.NSL("친구를 찾을 수 없습니다."); break;                        
                    }
                    _SMMgr.ShowMessage(Util.NSL("PVP 상대 정보 요청 실패") + " (A)", strMessage, _SMMgr.gameObject, "CloseMessage");
                }
                break;

            case 50:              // RES_FRIEND_VISIT
                // 아래의 함수내에서 friend를 처리하면 에러
                ResFriendVisit resFriendVisit = P3ProtoBufSerializer.Deserialize<ResFriendVisit>(stream);
                Debug.Log("RES_FRIEND_VISIT result =[" + resFriendVisit.result + "]");

                if (resFriendVisit.result == ResFriendVisit.ResultCode.OK)
                {
                    // A mismatched friend number is only logged; the hero list is still applied to
                    // _pvpFriend.
                    if (_pvpFriend.iUserSN != resFriendVisit.friend_sn) Debug.Log("@@@ RES_FRIEND_VISIT for PVP. _friend.iUserSN != res.friend_sn");
                    _pvpFriend.NProc_RecvFriendHeroList(resFriendVisit);
                    Debug.Log("RES_FRIEND_VISIT for PVP. hero count : " + resFriendVisit.heros.Count);

                    // The party count comes from max_party. Only when it is positive is party 0
                    // requested; otherwise the chain ends with a log and the opponent view is not
                    // opened.
                    _pvpFriend.partyListMgr.iPartyCount = resFriendVisit.max_party;
                    if (_pvpFriend.partyListMgr.iPartyCount > 0)
                    {
                        _networkMgr.controller.ReqFriendPartyInfo(_pvpFriend.iUserSN, 0);
                        PanelBorderMgr.Instance.UpdateNetworkingMessage(Util.NSL("PVP 상대 정보 요청중...") + " (C)");
                    }
                    else
                    {
                        Debug.Log("@@@ RES_FRIEND_VISIT for PVP. iPartyCount : " + _pvpFriend.partyListMgr.iPartyCount);
                    }
                }
                else
                {
                    string strMessage = string.Empty;
                    switch (resFriendVisit.result)
                    {
                        case ResFriendVisit.ResultCode.UNKOWN: strMessage = Util.NSL("알려지지 않은 문제가 발생했습니다."); break;
                        case ResFriendVisit.ResultCode.NOT_FOUND: strMessage = Util.NSL("친구를 찾을 수 없습니다."); break;
                        case ResFriendVisit.ResultCode.USER_NOT_FOUND: strMessage = Util.NSL("친구를 찾을 수 없습니다."); break;
                    }
                    _SMMgr.ShowMessage(Util.NSL("PVP 상대 정보 요청 실패") + " (B)", strMessage, _SMMgr.gameObject, "CloseMessage");
                }
                break;

            case 52:         // RES_FRIEND_PARTY_INFO
                // 아래의 함수내에서 friend party를 처리하면 에러
                ResFriendPartyInfo resFriendPartyInfo = P3ProtoBufSerializer.Deserialize<ResFriendPartyInfo>(stream);
                Debug.Log("RES_FRIEND_PARTY_INFO result =[" + resFriendPartyInfo.result + "]");

                if (resFriendPartyInfo.result == ResFriendPartyInfo.ResultCode.OK)
                {
                    // Party 0 is expected; any other number is logged, but the party is still
                    // applied using the friend's character dictionary before the view opens.
                    if (resFriendPartyInfo.party_no != 0) Debug.LogError("@@@ RES_FRIEND_PARTY_INFO for PVP. party_no : " + resFriendPartyInfo.party_no);

                    _pvpFriend.partyListMgr.NProc_ResFriendPartyInfo(resFriendPartyInfo, _pvpFriend.dicCharacters);
                    RecvPVPFriendInfoComplete();
                }
                else
                {
                    string strMessage = string.Empty;
                    switch (resFriendPartyInfo.result)
                    {
                        case ResFriendPartyInfo.ResultCode.UNKOWN: strMessage = Util.NSL("알려지지 않은 문제가 발생했습니다."); break;
                        case ResFriendPartyInfo.ResultCode.NOT_FOUND: strMessage = Util.NSL("친구를 찾을 수 없습니다."); break;
                        case ResFriendPartyInfo.ResultCode.USER_NOT_FOUND: strMessage = Util.NSL("친구를 찾을 수 없습니다."); break;
                        case ResFriendPartyInfo.ResultCode.PARTYNO_NOT_FOUND: strMessage = Util.NSL("파티 번호를 찾을 수 없습니다."); break;
                    }
                    _SMMgr.ShowMessage(Util.NSL("PVP 상대 정보 요청 실패") + " (C)", strMessage, _SMMgr.gameObject, "CloseMessage");
                }
                break;

            default:
                Debug.Log("Error : Unknown Protocol[" + response.Parameters[(byte)eP3MessageParameter.Protocol] + "]");
                break;
        }
    }
}
