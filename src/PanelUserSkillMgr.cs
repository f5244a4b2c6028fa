/*
 * Drives the user skill panel: the header shows the account's name, icon, level, experience and
 * skill points, and the tabs switch between skill floors (Attack, Defence, Util) and a text
 * summary (Info). For a skill tab, UpdateListContents groups the UserSkill table rows by floor and
 * slot and hands each group to one UIUserSkillFloorMgr row, adding rows from the floor template
 * when more are needed. Clicking a skill icon stores that skill and opens a level-up popup.
 * Level-up and reset either go to the server, whose replies come back through RecvEvent, or run
 * locally. Both paths end in the same refresh methods. OnEnable registers RecvEvent for network
 * replies and OnDisable removes it, so replies only reach the panel while it is enabled.
 */
using System.Collections.Generic;
using System.IO;
using Assets.Handlers;
using UnityEngine;

public class PanelUserSkillMgr : MonoBehaviour
{
    public UIEnterExitMgr scriptEnterExitMgr;

    public GameObject goButtonClose;
    public GameObject goButtonBack;

    public UILabel labelTitle;
    public UISprite spriteUserIcon;
    
    public UILabel labelUserLevel;
    public UILabel labelUserNickName;
    public UISlider sliderUserExp;

    public UILabel labelUserSkillTitle;
    public UILabel labelUserSkillPoint;

    /// <summary>
    /// Indexed by the numeric eTabType value, so slot 0 (_None) is never read by UpdateTabButtons;
    /// Attack through Info use slots 1 to 4.
    /// </summary>
    public UIButton[] aTabButton = new UIButton[(int)eTabType._End];
    public UILabel[] aTabButtonLabel = new UILabel[(int)eTabType._End];
    public UISprite[] aTabButtonIcon = new UISprite[(int)eTabType._End];

    public GameObject goListRoot;
    public UIScrollView scrollView;
    public UIGrid grid;

    public GameObject goUIUserSkillFloor01;

    public GameObject goInfoRoot;
    public UILabel labelInfo;

    public UIUserSkillMessageMgr userSkillMessageMgr;

    public GameObject goUserNickChangeRoot;

    /// <summary>
    /// Cached in Awake; OnEnable, OnDisable and both server request paths use it.
    /// </summary>
    private P3NetworkMgr _networkMgr;

    /// <summary>
    /// Starts as _None, so the first ProcTab call always applies; Init also forces it.
    /// </summary>
    private eTabType _currentTabType;

    private SystemMsgMgr _SMMgr;

    /// <summary>
    /// Index equals floor number: Awake puts null at index 0 and the template row at index 1, so
    /// floor 1 uses the template itself and later floors are clones.
    /// </summary>
    private List<UIUserSkillFloorMgr> _listUserSkillFloorMgr = new List<UIUserSkillFloorMgr>(16);

    /// <summary>
    /// Set when an icon is clicked and used after a level-up to place the touch effect on that
    /// icon.
    /// </summary>
    private UIUserSkillIconMgr _scriptCurrentUIUserSkillIconMgr;

    /// <summary>
    /// The skill picked in the popup; OnClicked_UserSkillLevelUp sends or applies this id.
    /// </summary>
    private P3TIUserSkill _tiCurrentUserSkill;


    /// <summary>
    /// Values are used three ways: as indices into the tab arrays, cast to eUserSkillGroupType, and
    /// compared with the table row's tab field, so their numbers must match in all three.
    /// </summary>
    public enum eTabType
    {
        _None = 0,

        Attack,
        Defence,
        Util,
        Info,
        
        _End
    }

    /// <summary>
    /// Filled in Init with an empty entry first so it lines up with eTabType indices;
    /// UpdateTabButtons needs Init to have run.
    /// </summary>
    private string[] _aTabName;

    void Awake()
    {
        _networkMgr = P3NetworkMgr.Instance;
        _SMMgr = SystemMsgMgr.Instance.Init();
        // Placeholder for floor 0, so list index and floor number stay the same.
        _listUserSkillFloorMgr.Add(null);
        _listUserSkillFloorMgr.Add(goUIUserSkillFloor01.GetComponent<UIUserSkillFloorMgr>());
        if (userSkillMessageMgr.gameObject.activeSelf)
        {
            userSkillMessageMgr.gameObject.SetActive(false);
        }
        if (goUserNickChangeRoot.activeSelf)
        {
            goUserNickChangeRoot.SetActive(true);
        }
    }

    /// <summary>
    /// Registers RecvEvent as the handler for MainScene_UserSkill replies; Awake has already set
    /// _networkMgr.
    /// </summary>
    void OnEnable()
    {
        if (_networkMgr != null)
            _networkMgr.SetNetworkObject(eNetworkObjectType.MainScene_UserSkill,
                                         new P3NetworkServerResponseHandler.PacketFunc(this.RecvEvent));
    }

    /// <summary>
    /// Removes the handler so replies that arrive after the panel closes are not routed here, and
    /// resets the scroll bar position.
    /// </summary>
    void OnDisable()
    {
        if (_networkMgr != null)
            _networkMgr.SetNetworkObject(eNetworkObjectType.MainScene_UserSkill, null);

        scrollView.verticalScrollBar.value = 1.0f;
    }

    /// <summary>
    /// Entry point when the panel opens: builds tab names, refreshes header and points, forces the
    /// Attack tab, then runs the enter animation on the floor rows that are visible.
    /// </summary>
    public void Init()
    {
        _aTabName = new string[] { string.Empty,
                                   Util.NSL("공격", string.Empty),
                                   Util.NSL("방어", string.Empty),
                                   Util.NSL("보조", string.Empty),
                                   Util.NSL("정보", string.Empty)
        };

        Util.UpdateMainSceneSubPanelButton(goButtonClose, goButtonBack);

        UpdateUserInfo();
        UpdateUserSkillInfo();

        ProcTab(eTabType.Attack, true);

        scriptEnterExitMgr.ClearMoveObjects();
        PanelAddMoveObjects();
        // The second OnEnter argument is false only when the previous main mode was already
        // UserSkill.
        scriptEnterExitMgr.OnEnter(true, (P3GlobalDatas.scriptMainSceneMgr.prevMainSceneMode == eMainMode.UserSkill ? false : true) );
    }

    /// <summary>
    /// Collects floor rows for the enter/exit animation: skips index 0 and inactive rows, and adds
    /// only rows whose position the scroll view's UIPanel reports as visible.
    /// </summary>
    private void PanelAddMoveObjects()
    {
        for (int i = 1; i < _listUserSkillFloorMgr.Count; i++)
        {
            GameObject go = _listUserSkillFloorMgr[i].gameObject;
            if (go == null || go.activeSelf == false)
                continue;

            if (scrollView.gameObject.GetComponent<UIPanel>().IsVisible(go.transform.position))
            {
                scriptEnterExitMgr.AddMoveObjects(go, false);
            }
        }
    }

    /// <summary>
    /// Rebuilds the move list first, so rows that scrolled into or out of view since opening are
    /// handled correctly, then starts the exit.
    /// </summary>
    public void PanelMoveExit(bool bToRight, GameObject targetObject, string targetFunc)
    {
        scriptEnterExitMgr.ClearMoveObjects();
        PanelAddMoveObjects();
        scriptEnterExitMgr.OnExit(bToRight, targetObject, targetFunc);
    }

    /// <summary>
    /// Highlights the selected tab and grays the icons of the others; icons may be unset, but
    /// buttons and labels must exist for every tab from Attack to Info.
    /// </summary>
    private void UpdateTabButtons()
    {
        for (eTabType eType = eTabType.Attack; eType < eTabType._End; eType++)
        {
            int iTabIndex = (int)eType;
            if (_currentTabType == eType)
            {
                aTabButton[iTabIndex].normalSprite = "BG_TabSelect01";
                if (aTabButtonIcon[iTabIndex] != null)
                {
                    aTabButtonIcon[iTabIndex].color = Color.white;
                }
            }
            else
            {
                aTabButton[iTabIndex].normalSprite = "BG_TabSelect00";
                if (aTabButtonIcon[iTabIndex] != null)
                {
                    aTabButtonIcon[iTabIndex].color = Color.gray;
                }
            }

            // Info shows its plain name; skill tabs add their total level, e.g. a total of 5 gives
            // "name(5)", and a total of 0 shows the bare name.
            if (eType == eTabType.Info)
            {
                aTabButtonLabel[iTabIndex].text = _aTabName[(int)eType];
            }
            else
            {
                int iTabLevel = P3GameMgr.Instance.userSkillMgr.GetTotalUserSkillLevelOnTab((eUserSkillGroupType)eType);
                if (iTabLevel > 0)
                {
                    aTabButtonLabel[iTabIndex].text = string.Format("{0}({1})", _aTabName[(int)eType], iTabLevel);
                }
                else
                {
                    aTabButtonLabel[iTabIndex].text = _aTabName[(int)eType];
                }
            }
        }
    }

    private void UpdateUserInfo()
    {
        labelUserNickName.text = P3GameMgr.Instance.account.userNickName;
        spriteUserIcon.spriteName = P3String.GetFaceIconFileName((int)P3GameMgr.Instance.account.iRepresentHeroIndex);
        labelUserLevel.text = P3String.GetLevelString((int)P3GameMgr.Instance.account.userLevel);
        // Fill ratio of current exp over exp needed for the next level, e.g. 30 of 120 gives 0.25.
        sliderUserExp.value = ((float)(int)P3GameMgr.Instance.account.userExp / (float)P3GameMgr.Instance.account.GetRequireExpForLevelUp());
    }

    private void UpdateUserSkillInfo()
    {
        labelUserSkillTitle.text = Util.NSL("유저 강화 포인트", string.Empty);
        // Shown as remaining over maximum, e.g. "3/10".
        labelUserSkillPoint.text = string.Format("{0}/{1}", P3GameMgr.Instance.userSkillMgr.iLeftUserSkillPoint, P3GameMgr.Instance.iMaxUserSkillPoint);
    }

    /// <summary>
    /// The first tab button opens Info; buttons 2 to 4 map to Attack, Defence and Util.
    /// </summary>
    public void OnClick_Tab1()
    {
        ProcTab(eTabType.Info);
    }

    public void OnClick_Tab2()
    {
        ProcTab(eTabType.Attack);
    }

    public void OnClick_Tab3()
    {
        ProcTab(eTabType.Defence);
    }
    
    public void OnClick_Tab4()
    {
        ProcTab(eTabType.Util);
    }

    /// <summary>
    /// Skips work when the same tab is clicked again unless bForce is set; Init and ResetComplete
    /// force it so labels and rows are rebuilt even on the same tab.
    /// </summary>
    private void ProcTab(eTabType tabType, bool bForce = false)
    {
        if ( (bForce == false) && (_currentTabType == tabType) )
        {
            return;
        }

        _currentTabType = tabType;
        UpdateTabButtons();
        if (_currentTabType == eTabType.Info)
        {
            if (goListRoot.activeSelf)
            {
                goListRoot.SetActive(false);
            }
            if (goInfoRoot.activeSelf == false)
            {
                goInfoRoot.SetActive(true);
            }
            UpdateInfo();
        }
        else
        {
            if (goListRoot.activeSelf == false)
            {
                goListRoot.SetActive(true);
            }
            if (goInfoRoot.activeSelf)
            {
                goInfoRoot.SetActive(false);
            }
            UpdateListContents();
            // Sets the scroll bar when a skill list is shown; OnDisable sets it to 1.0 instead.
            scrollView.verticalScrollBar.value = 0.0f;
        }
    }

    private void UpdateInfo()
    {
        labelInfo.text = P3GameMgr.Instance.userSkillMgr.GetAllUserSkillInfo();
    }

    /// <summary>
    /// Rebuilds the floor rows for the current tab. Each table row is filed under its floor and
    /// under slot id % 10, so id 123 goes to slot 3. The inner lists are padded with nulls for
    /// empty slots. Row index 0 of the result is an empty list and is never shown.
    /// </summary>
    void UpdateListContents(bool bReposition = true)
    {
        P3TIUserSkill tiUserSkill = null;
        List<List<P3TIUserSkill>> listUserSkillFloor = new List<List<P3TIUserSkill>>();
       
        int iMaxUserSkillTableData = P3TableMgr.Instance.GetCount(eTableType.UserSkill);        
        // Table ids are read from 1 up to the table count, so data ids must be numbered from 1
        // without gaps.
        for (int i = 1; i <= iMaxUserSkillTableData; i++)
        {
            tiUserSkill = (P3TIUserSkill)P3TableMgr.Instance.GetData(eTableType.UserSkill, i);
            if (tiUserSkill.tab != (int)_currentTabType)
            {
                continue;
            }

            int iFloor = tiUserSkill.floor;
            int iSlot = tiUserSkill.id % 10;
            
            // Grows the outer list so index iFloor exists; e.g. the first floor-3 skill makes the
            // count 4.
            while (listUserSkillFloor.Count < (iFloor + 1))
            {
                listUserSkillFloor.Add(new List<P3TIUserSkill>());
            }

            while (listUserSkillFloor[iFloor].Count < (iSlot + 1))
            {
                listUserSkillFloor[iFloor].Add(null);
            }

            listUserSkillFloor[iFloor][iSlot] = tiUserSkill;
        }
        
        // Clones the template until there is a row object for every floor index. With floors 1 to
        // 3 the list needs 4 entries, so from the initial 2 it adds rows named UserSkillFloor02
        // and UserSkillFloor03.
        while (_listUserSkillFloorMgr.Count < listUserSkillFloor.Count)
        {
            GameObject goUserSkillFloor = Util.AddPrefabsObject(goUIUserSkillFloor01, grid.transform);
            goUserSkillFloor.name = string.Format("UserSkillFloor{0:D02}", _listUserSkillFloorMgr.Count);
            _listUserSkillFloorMgr.Add(goUserSkillFloor.GetComponent<UIUserSkillFloorMgr>());
        }

        for (int i = 1; i < listUserSkillFloor.Count; i++)
        {
            if (_listUserSkillFloorMgr[i].gameObject.activeSelf == false)
            {
                _listUserSkillFloorMgr[i].gameObject.SetActive(true);
            }
            // The last argument marks the highest floor of this tab; the open state comes from the
            // user skill manager for this tab and floor.
            _listUserSkillFloorMgr[i].Init(this,
                                           (eUserSkillGroupType)_currentTabType,
                                           i,
                                           listUserSkillFloor[i],
                                           P3GameMgr.Instance.userSkillMgr.IsOpenFloor((eUserSkillGroupType)_currentTabType, i),
                                           (i == listUserSkillFloor.Count - 1));
        }

        // Hides rows left over from a tab that had more floors, so they are kept for reuse instead
        // of destroyed.
        for (int i = listUserSkillFloor.Count; i < _listUserSkillFloorMgr.Count; i++)
        {
            if (_listUserSkillFloorMgr[i].gameObject.activeSelf)
            {
                _listUserSkillFloorMgr[i].gameObject.SetActive(false);
            }
        }

        grid.Reposition();
    }

    private void OnClicked_CloseMessage()
    {
        _SMMgr.CloseMessage();
    }

    private void OnClicked_MsgConfirm()
    {
        userSkillMessageMgr.Close();
    }

    /// <summary>
    /// Remembers the clicked skill and its icon, then opens the popup with the current level. The
    /// level-up delegate calls OnClicked_UserSkillLevelUp, and both other delegates only close the
    /// popup.
    /// </summary>
    private void OnClicked_UserSkillIcon(UIUserSkillIconMgr scriptUIUserSkillIconMgr)
    {
        P3TIUserSkill tiUserSkill = scriptUIUserSkillIconMgr.GetTIUserSkill();
        Debug.Log("OnClicked_UserSkillIcon" + tiUserSkill.NSL_type1_name() + ", " + tiUserSkill.NSL_type2_name() + ", " + tiUserSkill.NSL_type3_name());


        _tiCurrentUserSkill = tiUserSkill;
        _scriptCurrentUIUserSkillIconMgr = scriptUIUserSkillIconMgr;
        userSkillMessageMgr.ShowForLevelUp(_tiCurrentUserSkill, P3GameMgr.Instance.userSkillMgr.GetUserSkillLevelByTableIndex(_tiCurrentUserSkill.index),
                                          new EventDelegate(this, "OnClicked_UserSkillLevelUp"),
                                          new EventDelegate(this, "OnClicked_MsgConfirm"),
                                          new EventDelegate(this, "OnClicked_MsgConfirm") );
    }

    /// <summary>
    /// With a server, the result arrives later in RecvEvent as code 158. Offline, the level is
    /// applied at once and the refresh runs after 0.1 seconds through Invoke by method name.
    /// </summary>
    private void OnClicked_UserSkillLevelUp()
    {
        if (P3GlobalDatas.bUseServer)
        {
            _networkMgr.controller.ReqUserSkillAdd(_tiCurrentUserSkill.id);
        }
        else
        {
            P3GameMgr.Instance.userSkillMgr.ProcUserSkillUp(_tiCurrentUserSkill.id);
            Invoke("UserSkillLevelUpComplete", 0.1f);
        }
    }

    /// <summary>
    /// Shared finish for both level-up paths: closes the popup, refreshes points, tab totals and
    /// rows, plays the touch effect on the last clicked icon, and moves the user skill tutorial on
    /// if it is running.
    /// </summary>
    private void UserSkillLevelUpComplete()
    {
        userSkillMessageMgr.Close();
        UpdateUserSkillInfo();
        UpdateTabButtons();
        UpdateListContents(false);

        if (_scriptCurrentUIUserSkillIconMgr != null)
        {
            MemoryPool.instance.AddObject("fx_new/skilltouch", _scriptCurrentUIUserSkillIconMgr.transform);
        }

        if (PanelTutorialMgr.isRunning && PanelTutorialMgr.currTutorialType == eTutorialType.UserSkill)
        {
            P3TutorialMgr.SetTutorialTypeFlag(eTutorialType.UserSkill);
            PanelTutorialMgr.Instance.CallTutorialContinue();
        }
    }

    /// <summary>
    /// Guards run in order: the tutorial lock, the tower clear check with argument 9, no points
    /// spent, then not enough gold for the reset cost. Any of them ends the click. Only after all
    /// four does the confirmation open, wired to OnClicked_ResetOK and OnClicked_CloseMessage.
    /// </summary>
    public void OnClicked_Reset()
    {
        if (PanelTutorialMgr.isRunning && PanelTutorialMgr.currTutorialType == eTutorialType.UserSkill)
        {
            _SMMgr.ShowMessage(Util.NSL("튜토리얼 중", string.Empty), Util.NSL("튜토리얼 중입니다. 한 가지 능력을 강화시켜 보세요.", string.Empty), _SMMgr.gameObject, "CloseMessage");
            return;
        }

        if (SystemMsgMgr.Instance.ShowWarnningMessage_NotEnoughNormalTowerClear(9, false))
        {
            return;
        }

        if (P3GameMgr.Instance.userSkillMgr.iUsedUserSkillPoint == 0)
        {
            _SMMgr.ShowMessage(Util.NSL("알림", string.Empty), Util.NSL("사용된 유저 스킬 포인트가 없습니다.", string.Empty), _SMMgr.gameObject, "CloseMessage");
            return;
        }

        if (_SMMgr.ShowWarnningMessage_NotEnoughGold(P3GameMgr.Instance.userSkillMgr.GetResetCost(), true))
        {
            return;
        }

        _SMMgr.ShowMessage(Util.NSL("유저 스킬 초기화", string.Empty),
                           string.Format(Util.NSL("유저 스킬을 초기화 하시겠습니까?\n\n초기화 해도 다시 스킬을 올릴 수 있습니다.\n\n(비용 : {0:N0}G)" , string.Empty)
                                         , P3GameMgr.Instance.userSkillMgr.GetResetCost()),
                           this.gameObject,
                           "OnClicked_ResetOK",
                           "OnClicked_CloseMessage"
                           );
    }

    /// <summary>
    /// Closes the confirmation first. With a server, the reset result comes back as code 159.
    /// Offline, gold is reduced by GetResetCost, read before ResetUserSkill runs, and then the
    /// panel is refreshed right away.
    /// </summary>
    private void OnClicked_ResetOK()
    {
        _SMMgr.CloseMessage();
        if (P3GlobalDatas.bUseServer)
        {
            _networkMgr.controller.ReqUserSkillReset();
        }
        else
        {
            P3GameMgr.Instance.UpdateGold(P3GameMgr.Instance.iGold - P3GameMgr.Instance.userSkillMgr.GetResetCost());
            P3GameMgr.Instance.userSkillMgr.ResetUserSkill();
            ResetComplete();
        }
    }

    /// <summary>
    /// A forced ProcTab on the current tab rebuilds the tab labels and either the floor rows or the
    /// Info text.
    /// </summary>
    private void ResetComplete()
    {
        UpdateUserSkillInfo();
        ProcTab(_currentTabType, true);
    }

    /// <summary>
    /// Blocked while the user skill tutorial runs. Otherwise it asks the main scene manager by
    /// message name to go back, with no error if nothing receives it.
    /// </summary>
    private void OnClicked_BackButton()
    {
        if (PanelTutorialMgr.isRunning && PanelTutorialMgr.currTutorialType == eTutorialType.UserSkill)
        {
            _SMMgr.ShowMessage(Util.NSL("튜토리얼 중", string.Empty), Util.NSL("튜토리얼 중입니다. 한 가지 능력을 강화시켜 보세요.", string.Empty), _SMMgr.gameObject, "CloseMessage");
            return;
        }

        P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_PrevPanel", SendMessageOptions.DontRequireReceiver);
    }

    private void OnClicked_CloseButton()
    {
        if (PanelTutorialMgr.isRunning && PanelTutorialMgr.currTutorialType == eTutorialType.UserSkill)
        {
            _SMMgr.ShowMessage(Util.NSL("튜토리얼 중", string.Empty), Util.NSL("튜토리얼 중입니다. 한 가지 능력을 강화시켜 보세요.", string.Empty), _SMMgr.gameObject, "CloseMessage");
            return;
        }

        P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_ClosePanel", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// 서버에 이름 변경 요청.
    /// </summary>
    public void OnClicked_ChangeUserName()
    {
        // Does nothing unless the main scene manager and its nickname input are both present.
        if (P3GlobalDatas.scriptMainSceneMgr == null || P3GlobalDatas.scriptMainSceneMgr.scriptUIInputUserNicknameMgr == null)
            return;

        P3GlobalEventMgr.Instance.NSend_ReqChangeNick();
    }

    /// <summary>
    /// Handles replies registered in OnEnable. Parameter 1 holds the serialized body and parameter
    /// 2 the reply code: 158 is decoded as a skill add reply and 159 as a reset reply. Any other
    /// code is only logged.
    /// </summary>
    public void RecvEvent(ExitGames.Client.Photon.OperationResponse response)
    {
        MemoryStream memoryStream = new MemoryStream( (byte[])response.Parameters[(byte)1] );
        int iRetCode = (int)response.Parameters[(byte)2];
        switch (iRetCode)
        {
            case 158:
                {
                    dralelor.ResUserSkillAdd res = P3ProtoBufSerializer.Deserialize<dralelor.ResUserSkillAdd>(memoryStream);
                    Debug.Log("RES_USER_SKILL_ADD result =[" + res.result + "]");
                    if (res.result == dralelor.ResUserSkillAdd.ResultCode.OK)
                    {
                        P3GameMgr.Instance.userSkillMgr.NProc_ResUserSkillAdd(res);
                        // After applying the server result, the local remaining points are
                        // compared with the server's value. A mismatch is only logged, and the
                        // refresh still runs.
                        if (P3GameMgr.Instance.userSkillMgr.iLeftUserSkillPoint != res.current_usp)
                        {
                            Debug.LogError(string.Format("@@@ ResUserSkillAdd. iLeftUserSkillPoint != res.current_usp. {0} != {1}",
                                                         P3GameMgr.Instance.userSkillMgr.iLeftUserSkillPoint, res.current_usp));
                        }

                        UserSkillLevelUpComplete();
                    }
                    else
                    {
                        // Result codes without a case below leave the message empty, but the
                        // failure popup is still shown.
                        string strMessage = string.Empty;
                        switch (res.result)
                        {
                            case dralelor.ResUserSkillAdd.ResultCode.ERROR_UNKNOWN:
                                strMessage = Util.NSL("알려지지 않은 문제가 발생했습니다.", string.Empty);
                                break;

                            case dralelor.ResUserSkillAdd.ResultCode.ERROR_TABLE:
                                strMessage = Util.NSL("테이블 데이터 오류입니다.", string.Empty);
                                break;

                            case dralelor.ResUserSkillAdd.ResultCode.ERROR_USER_DATA:
                                strMessage = Util.NSL("유저 스킬을 찾을 수 없습니다.", string.Empty);
                                break;

                            case dralelor.ResUserSkillAdd.ResultCode.ERROR_SKILL_IS_FULL:
                                strMessage = Util.NSL("유저 스킬이 최대 레벨입니다.", string.Empty);
                                break;

                            case dralelor.ResUserSkillAdd.ResultCode.ERROR_NOT_ENOUGH_HIGH:
                                strMessage = Util.NSL("상위 단계의 유저 스킬 포인트가 부족합니다.", string.Empty);
                                break;

                            case dralelor.ResUserSkillAdd.ResultCode.ERROR_NOT_ENOUGH_USP:
                                strMessage = Util.NSL("유저 스킬 포인트가 부족합니다.", string.Empty);
                                break;
                        }

                        P3GlobalEventMgr.Instance.ShowNetworkErrorMessage(Util.NSL("유저 스킬 강화 실패", string.Empty), strMessage);
                        // Closes the level-up popup on failure as well, so the user is not left
                        // with a stale popup.
                        userSkillMessageMgr.Close();
                    }
                }
                break;

            case 159:
                {
                    dralelor.ResUserSkillReset res = P3ProtoBufSerializer.Deserialize<dralelor.ResUserSkillReset>(memoryStream);
                    Debug.Log("RES_USER_SKILL_RESET result =[" + res.result + "]");
                    if (res.result == dralelor.ResUserSkillReset.ResultCode.OK)
                    {
                        // Gold is overwritten with the server's current value only when the reset
                        // cost something. A free reset leaves local gold unchanged.
                        if (res.spend_gold > 0)
                        {
                            P3GameMgr.Instance.UpdateGold(res.current_gold);
                        }
                        P3GameMgr.Instance.userSkillMgr.ResetUserSkill();
                        ResetComplete();
                    }
                    else
                    {
                        string strMessage = string.Empty;
                        switch (res.result)
                        {
                            case dralelor.ResUserSkillReset.ResultCode.ERROR_UNKNOWN:
                                strMessage = Util.NSL("알려지지 않은 문제가 발생했습니다.", string.Empty);
                                break;

                            case dralelor.ResUserSkillReset.ResultCode.ERROR_TABLE:
                                strMessage = Util.NSL("테이블 데이터 오류입니다.", string.Empty);
                                break;

                            case dralelor.ResUserSkillReset.ResultCode.ERROR_NOT_ENOUGH_GOLD:
                                strMessage = Util.NSL("골드가 부족합니다.", string.Empty);
                                break;
                        }

                        // The confirmation was already closed in OnClicked_ResetOK, so a failure
                        // only shows the error popup.
                        P3GlobalEventMgr.Instance.ShowNetworkErrorMessage(Util.NSL("유저 스킬 초기화 실패", string.Empty), strMessage);
                    }
                }
                break;

            default:
                Debug.Log("Error : Unknown Protocol[" + (int)response.Parameters[(byte)2] + "]");
                break;
        }
    }
}
