/*
 * Part of the tutorial panel: shared helpers for the running mark, skip button, speech box, select
 * box, continue callback and progress flags, plus the step chains for nickname entry, the first
 * scenario, hero summoning and the first party member. Each step names the next one as a string,
 * through ShowSelectBox (with this gameObject), Invoke, SendMessage or SetTutorialContinueInfo.
 * Renaming a step method therefore breaks the chain with no compile error. A chain records its
 * tutorial type through SetTutorialTypeFlagAndSendToServer, and the later chains finish by calling
 * CheckAndShowTutorial for the next type.
 */
using UnityEngine;

public partial class PanelTutorialMgr : MonoBehaviour
{
    #region 공통

    public void ShowTutorialRunning()
    {
        if (goTutorialRunning.activeSelf == false)      goTutorialRunning.SetActive(true);
    }

    private void HideTutorialRunning()
    {
        if (goTutorialRunning.activeSelf)       goTutorialRunning.SetActive(false);
    }

    public void ShowTutorialSkipButton()
    {
        if (goTextTutorialSkipButton.activeSelf == false)       goTextTutorialSkipButton.SetActive(true);
    }

    private void HideTutorialSkipButton()
    {
        if (goTextTutorialSkipButton.activeSelf)        goTextTutorialSkipButton.SetActive(false);
    }

    /// <summary>
    /// The small speech box at a local position; the plain background is used.
    /// </summary>
    private void ShowTextBox(int iLocalPosX, int iLocalPosY, string strMessage)
    {
        _ShowTextBox(spriteTextBoxBG, spriteTextBoxBG2, iLocalPosX, iLocalPosY, strMessage);
    }

    /// <summary>
    /// In the puzzle the second background is used, so the box does not cover the battle ground.
    /// </summary>
    public void ShowTextBoxForPuzzle(int iLocalPosX, int iLocalPosY, string strMessage)
    {
        _ShowTextBox(spriteTextBoxBG2, spriteTextBoxBG, iLocalPosX, iLocalPosY, strMessage);
    }

    /// <summary>
    /// Exactly one of the two backgrounds ends up visible: spriteShow is turned on and spriteHide
    /// off. For example, ShowTextBoxForPuzzle(100, -200, msg) puts the box at local (100, -200)
    /// with the second background.
    /// </summary>
    private void _ShowTextBox(UISprite spriteShow, UISprite spriteHide, int iLocalPosX, int iLocalPosY, string strMessage)
    {
        if (goTextBox.activeSelf == false)      goTextBox.SetActive(true);
        if (spriteShow.gameObject.activeSelf == false)      spriteShow.gameObject.SetActive(true);
        if (spriteHide.gameObject.activeSelf)       spriteHide.gameObject.SetActive(false);

        // The current z is kept so the box's depth order does not change when it moves.
        goTextBox.transform.localPosition = new Vector3(iLocalPosX, iLocalPosY, goTextBox.transform.localPosition.z);
        labelTextBox.text = strMessage;
    }

    private void HideTextBox()
    {
        if (goTextBox.activeSelf)       goTextBox.SetActive(false);
    }

    /// <summary>
    /// Public so puzzle code can close the box; whichever background was last chosen stays as set
    /// inside the hidden box.
    /// </summary>
    public void HideTextBoxForPuzzle()
    {
        HideTextBox();
    }

    /// <summary>
    /// Moves the last shown select box onto a world position (a hero in the main room).
    /// </summary>
    private void SetSelectBoxPosition(float fPosX, float fPosY)
    {
        // Works on whichever select box root was stored last, so a select box must have been shown
        // before this. It uses a world position, unlike the local positions of the text box, and
        // keeps the current z.
        _lastGoSpriteSelectBoxRoot.transform.position = new Vector3(fPosX, fPosY, _lastGoSpriteSelectBoxRoot.transform.position.z);
    }

    /// <summary>
    /// The step to resume when the screen that the tutorial waits on calls CallTutorialContinue.
    /// </summary>
    private void SetTutorialContinueInfo(GameObject targetObject, string targetFunc)
    {
        _continueTargetObject = targetObject;
        _continueTargetFunc = targetFunc;
    }

    /// <summary>
    /// Runs the registered step once; a second call without a new SetTutorialContinueInfo does nothing.
    /// </summary>
    public void CallTutorialContinue()
    {
        // The fields are copied and cleared before the message is sent. If the called step
        // registers a new continue target, it survives; clearing afterwards would wipe it.
        GameObject targetObject = _continueTargetObject;
        string targetFunc = _continueTargetFunc;
        _continueTargetObject = null;
        _continueTargetFunc = null;

        if (targetObject != null && targetFunc != null)
        {
            // RequireReceiver makes Unity log an error if no method of that name exists on the
            // target.
            targetObject.SendMessage(targetFunc, SendMessageOptions.RequireReceiver);
        }
    }

    /// <summary>
    /// The step is kept here first; the server's RES_TUTORIAL_REWARD (RecvEvent) records it too.
    /// </summary>
    public void SetTutorialTypeFlagAndSendToServer(eTutorialType tutorialType)
    {
        // The local flag is set whether or not a server is used, so offline play also remembers
        // the step.
        P3TutorialMgr.SetTutorialTypeFlag(tutorialType);

        if (P3GlobalDatas.bUseServer)
        {
            _networkMgr.controller.ReqTutorialReward((int)tutorialType);
        }
    }

    public void SetTutorialBoolTypeFlagAndSendToServer(eTutorialBoolType tutorialBoolType, bool bValue)
    {
        P3TutorialMgr.SetTutorialBoolFlag(tutorialBoolType, bValue);

        if (P3GlobalDatas.bUseServer)
        {
            // Sends the whole bool flag set from GetTutorialBoolFlag, not only the one that
            // changed.
            _networkMgr.controller.ReqTutorialBoolFlag(P3TutorialMgr.GetTutorialBoolFlag());
        }
    }

    #endregion

    #region InputUserNickName

    private void Tutorial_InputUserNickName()
    {
        _scriptUIInputUserNickname = P3GlobalDatas.scriptMainSceneMgr.scriptUIInputUserNicknameMgr;
        _scriptUIInputUserNickname.gameObject.SetActive(true);
        // Starts the input empty and hands over this object with the name of the next step.
        _scriptUIInputUserNickname.Init(string.Empty, gameObject, "Tutorial_InputUserNickName__Ok");
    }

    /// <summary>
    /// The name is kept on the original instance too, since OfflineReward copies it from there.
    /// </summary>
    private void Tutorial_InputUserNickName__Ok()
    {
        string strNick = _scriptUIInputUserNickname.inputUserNickname.value;

        // The name is set on the current instance first, then copied to the original instance if
        // there is one.
        P3GameMgr.Instance.account.userNickName = strNick;
        if (P3GameMgr.originalInstance != null)
        {
            P3GameMgr.originalInstance.account.userNickName = strNick;
        }
        if (P3GlobalDatas.bUseServer)
        {
            _networkMgr.controller.ReqChangeNick(strNick);
        }
        _scriptUIInputUserNickname.OnClicked_Close();

        // The nickname step is recorded before the first scenario tutorial is started.
        SetTutorialTypeFlagAndSendToServer(eTutorialType.InputUserNickName);
        CheckAndShowTutorial(eTutorialType.Scenario1_Clear);
    }

    #endregion

    #region Scenario1_Clear

    private void Tutorial_Scenario1_Clear()
    {
        // 안내 메시지 시작
        scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Left, Util.NSL("첫 시나리오를 진행해 볼까요?"));

        ShowSelectBox(0, 0, 1100, 1300, gameObject, "Tutorial_Scenario1_Clear__Show_Tower", false);
    }

    private void Tutorial_Scenario1_Clear__Show_Tower()
    {
        // 안내 메시지 닫기
        scriptUITutorialTextBoxMgr.Close();

        ShowSelectBox(-235, -450, 200, 100, gameObject, "Tutorial_Scenario1_Clear__Click_Tower", false);
    }

    private void Tutorial_Scenario1_Clear__Click_Tower()
    {
        // 실제 버튼 클릭
        P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_MenuButton_Tower", SendMessageOptions.RequireReceiver);

        // The floor box is shown 0.5 s after the tower menu click; Invoke finds the method by name
        // on this component.
        Invoke("Tutorial_Scenario1_Clear__Show_Floor1", 0.5f);
    }

    private void Tutorial_Scenario1_Clear__Show_Floor1()
    {
        ShowSelectBox(-40, -236, 140, 92, gameObject, "Tutorial_Scenario1_Clear__Click_Floor1", false);
    }

    private void Tutorial_Scenario1_Clear__Click_Floor1()
    {
        // The floor number 1 is the argument passed to OnClicked_Floor.
        P3GlobalDatas.scriptPanelTowerMgr.SendMessage("OnClicked_Floor", 1, SendMessageOptions.RequireReceiver);

        // This step waits longer (1.0 s) before the Go button's box appears.
        Invoke("Tutorial_Scenario1_Clear__Show_Go", 1.0f);
    }

    private void Tutorial_Scenario1_Clear__Show_Go()
    {
        ShowSelectBox(0, -405, 180, 110, gameObject, "Tutorial_Scenario1_Clear__Click_Go", false);
    }

    private void Tutorial_Scenario1_Clear__Click_Go()
    {
        // 시나리오1층 데이터 갱신
        P3GlobalDatas.UpdateDungeonInfo(1);

        // 배틀 씬 이동에 필요한 데이터 갱신
        P3AniObjectMgr.Instance.ClearUnUsedAniObjectsExceptPartyMember(P3GameMgr.Instance.partyListMgr.iCurrentPartyIndex);
        P3GlobalDatas.BattleSceneType = BattleSceneDefine.cSceneType.eDungeon;
        // Stores the floor chosen for the current tower type, using the tower type as the array
        // index.
        P3GameMgr.Instance.aLastPlayedFloorTableIndex[(int)P3GlobalDatas.currTowerType] = P3GlobalDatas.currTowerDungeonTableIndex;

        // 전투씬 이동
        PanelBorderMgr.Instance.ChangeScene("DungeonTacticsScene");
    }

    #endregion

    #region HeroSummon

    void Tutorial_HeroSummon()
    {
        // If the summon screen is already open, the menu click is skipped and the chain starts at
        // the element choice.
        if (P3GlobalDatas.scriptMainSceneMgr.currentMainSceneMode == eMainMode.HeroSummon)
            Tutorial_HeroSummon__Show_ElementButton();
        else
            ShowSelectBox(-145, -578, 130, 130, gameObject, "Tutorial_HeroSummon__Click_SummonMenu", false);
    }

    void Tutorial_HeroSummon__Click_SummonMenu()
    {
        P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_MenuButton_HeroSummon", SendMessageOptions.RequireReceiver);
        Invoke("Tutorial_HeroSummon__Show_ElementButton", 0.5f);
    }

    void Tutorial_HeroSummon__Show_ElementButton()
    {
        scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Left, Util.NSL("정수를 선택하고 소환을 눌러 영웅을 소환해 보세요."));

        ShowSelectBox(-202, -122, 120, 120, gameObject, "Tutorial_HeroSummon__Click_ElementButton", false);
    }

    void Tutorial_HeroSummon__Click_ElementButton()
    {
        scriptUITutorialTextBoxMgr.Close();

        // 정수 선택
        P3GlobalDatas.scriptPanelHeroSummonMgr.SendMessage("OnClicked_Element1", SendMessageOptions.RequireReceiver);

        ShowSelectBox(0, -378, 206, 138, gameObject, "Tutorial_HeroSummon__Click_SummonButton", false);
    }

    void Tutorial_HeroSummon__Click_SummonButton()
    {
        // The continue target is registered before the summon click. When the summon screen calls
        // CallTutorialContinue, it then finds Tutorial_HeroSummon__Continue_SummonComplete
        // waiting.
        SetTutorialContinueInfo(gameObject, "Tutorial_HeroSummon__Continue_SummonComplete");

        P3GlobalDatas.scriptPanelHeroSummonMgr.SendMessage("OnClicked_SummonGo", SendMessageOptions.RequireReceiver);

        // The summon tutorial is recorded right after the summon request, before the hero is
        // confirmed or the panel closed.
        SetTutorialTypeFlagAndSendToServer(eTutorialType.HeroSummon);
    }

    void Tutorial_HeroSummon__Continue_SummonComplete()
    {
        ShowSelectBox(0, -408, 156, 96, gameObject, "Tutorial_HeroSummon__Click_SummonConfirm", false);
    }

    void Tutorial_HeroSummon__Click_SummonConfirm()
    {
        P3GlobalDatas.scriptPanelHeroSummonMgr.SendMessage("OnClicked_HeroConfirm", SendMessageOptions.RequireReceiver);
        ShowSelectBox(274, 488, 100, 100, gameObject, "Tutorial_HeroSummon__Click_BackButton", false);
    }

    void Tutorial_HeroSummon__Click_BackButton()
    {
        P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_PrevPanel", SendMessageOptions.RequireReceiver);
        // After going back to the previous panel, the next tutorial check waits 0.5 s.
        Invoke("Tutorial_HeroSummon__Return_MainScene", 0.5f);
    }

    void Tutorial_HeroSummon__Return_MainScene()
    {
        CheckAndShowTutorial(eTutorialType.GetPartyMemberA);
    }

    #endregion

    #region GetPartyMemberA

    void Tutorial_GetPartyMemberA()
    {
        scriptUITutorialTextBoxMgr.Close();

        P3Character mc = null; // 미사(78)
        // Takes the first character in the dictionary whose job index is 78. If none matches, mc
        // stays null and is passed on as is.
        foreach (P3Character c in P3GameMgr.Instance.dicCharacters.Values)
        {
            if (c != null && c.iJobIndex == 78)
            {
                mc = c;
                break;
            }
        }
        // The found character is placed in member slot 3 of the current party.
        P3GameMgr.Instance.partyListMgr.currentPartyMgr.UpdateMember(3, mc);

        // Party data is refreshed first, then the main room display is redrawn from it.
        P3GlobalDatas.UpdateAllParty();
        P3GlobalDatas.scriptPanelMainRoomMgr.UpdatePartyInfoAll();

        SetTutorialTypeFlagAndSendToServer(eTutorialType.GetPartyMemberA);
        CheckAndShowTutorial(eTutorialType.Scenario2_Clear);
    }

    #endregion
}
