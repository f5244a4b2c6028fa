/*
 * Runs a chain of scripted tutorial steps on the main menu, where each step is its own method and
 * hands control on by name. A step either marks a screen area with ShowSelectBox and passes the
 * name of the step to run next, or sends the message the tapped button would send and then uses
 * Invoke to wait for the panel before the next step. Tutorials chain by setting their type flag
 * with SetTutorialTypeFlagAndSendToServer and calling CheckAndShowTutorial with the next type:
 * Scenario2_Complete, ChapterReward, HeroSummon2, GetPartyMemberB, Offline and Scenario3_Clear in
 * turn, and, in a second run, Scenario3_Complete, HeroExp, RecvQuestReward and
 * RecvAchievementReward. Both Scenario clear tutorials end by loading DungeonTacticsScene instead.
 * Steps share state through the static P3GlobalDatas and P3GameMgr.Instance, and the method names
 * in the strings must match exactly, since a rename breaks the chain without a compile error.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

public partial class PanelTutorialMgr : MonoBehaviour
{
    #region Scenario2_Clear

    /// <summary>
    /// Entry step of the Scenario2_Clear tutorial. The box passed here is 1100 by 1300 around the
    /// centre, far larger than the button boxes used later, so it serves as a wide tap area before
    /// the Tower button is pointed out.
    /// </summary>
    private void Tutorial_Scenario2_Clear()
    {
        // 안내 메시지 시작
        scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Left, Util.NSL("그럼 다음 시나리오를 진행해 볼까요?", "일본: 그럼 다음 스토리를 진행해 보죠!"));

        // 시나리오2_클리어의 튜토리얼이니까..
        ShowSelectBox(0, 0, 1100, 1300, gameObject, "Tutorial_Scenario2_Clear__Show_Tower", false);
    }


    /// <summary>
    /// The same Tower button box (-235, -450, 200, 100) is used again by the ChapterReward and
    /// Scenario3_Clear tutorials, so if that button moves, all three places need the new position.
    /// </summary>
    private void Tutorial_Scenario2_Clear__Show_Tower()
    {
        // 안내 메시지 닫기
        scriptUITutorialTextBoxMgr.Close();

        // 시나리오2_클리어의 튜토리얼이니까..
        // Tower 버튼. 시나리오2_클리어 진행한 상태니까..
        ShowSelectBox(-235, -450, 200, 100, gameObject, "Tutorial_Scenario2_Clear__Click_Tower", false);
    }

    /// <summary>
    /// With RequireReceiver, Unity logs an error when nothing on the main scene manager's object
    /// has OnClicked_MenuButton_Tower, so this string must match the receiver's method name.
    /// </summary>
    private void Tutorial_Scenario2_Clear__Click_Tower()
    {
        // 실제 버튼 클릭
        P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_MenuButton_Tower", SendMessageOptions.RequireReceiver);

        // 시나리오2층 버튼 찾을 때 까지 딜레이
        Invoke("Tutorial_Scenario2_Clear_Show__Floor2", 0.5f);
    }

    /// <summary>
    /// The floor 2 box sits at (220, -136). The floor 3 box in Scenario3_Clear sits at (220, -300),
    /// 164 units lower in the same list.
    /// </summary>
    private void Tutorial_Scenario2_Clear_Show__Floor2()
    {
        // 시나리오2층 버튼 찾아 나오면, 새로 찾아 클릭
        ShowSelectBox(220, -136, 140, 92, gameObject, "Tutorial_Scenario2_Clear__Click_Floor2", false);
    }

    /// <summary>
    /// The floor number 2 goes to OnClicked_Floor as the message argument and matches the
    /// UpdateDungeonInfo(2) call in Tutorial_Scenario2_Clear__Click_Go.
    /// </summary>
    private void Tutorial_Scenario2_Clear__Click_Floor2()
    {
        // 시나리오2층_Go 버튼 클릭
        P3GlobalDatas.scriptPanelTowerMgr.SendMessage("OnClicked_Floor", 2, SendMessageOptions.RequireReceiver);

        // UI 나올 시간 대기
        Invoke("Tutorial_Scenario2_Clear__Show_AssistSlot", 1.0f);
    }

    private void Tutorial_Scenario2_Clear__Show_AssistSlot()
    {
        // 안내 메시지 시작
        scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Left, Util.NSL("이번에는 용병을 데려가 볼까요? 용병 슬롯을 선택해 보세요.", "일본: 이번에는 친구의 HERO를 데려가 봅시다! 빈 슬롯을 선택하세요. "));

        // 시나리오2층_배치 버튼 찾아 나오면, 새로 찾아 클릭
        ShowSelectBox(240, 42, 130, 175, gameObject, "Tutorial_Scenario2_Clear__Click_AssistSlot", false);
    }

    private void Tutorial_Scenario2_Clear__Click_AssistSlot()
    {
        // 안내 메시지 닫기
        scriptUITutorialTextBoxMgr.Close();

        // 시나리오2층_배치_어시스트슬롯 버튼 클릭
        P3GlobalDatas.scriptPanelBattleReadyMgr.SendMessage("OnClicked_Assist", SendMessageOptions.RequireReceiver);

        // UI 나올 시간 대기
        Invoke("Tutorial_Scenario2_Clear__Show_Assist", 1.0f);
    }

    private void Tutorial_Scenario2_Clear__Show_Assist()
    {
        // 안내 메시지 시작
        scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Left, Util.NSL("파티의 영웅 중 한 명 이상이 전투불능일 때 친구의 영웅을 용병으로 사용할 수 있어요.", "일본: 파티 HERO가 한명이라도 전투 불능의 경우 친구 HERO을 참여시킬 수 있어요. "));

        // This is the only step of Scenario2_Clear that passes true as the last ShowSelectBox
        // argument. The message opened just above stays up until
        // Tutorial_Scenario2_Clear__Show_SelectAssist closes it.
        ShowSelectBox(-245, 270, 140, 160, gameObject, "Tutorial_Scenario2_Clear__Show_SelectAssist", true);
    }

    private void Tutorial_Scenario2_Clear__Show_SelectAssist()
    {
        // 안내 메시지 닫기
        scriptUITutorialTextBoxMgr.Close();

        // 도움 영웅 선택 창 찾기
        ShowSelectBox(190, 238, 196, 98, gameObject, "Tutorial_Scenario2_Clear__Click_SelectAssist", false);
    }

    private void Tutorial_Scenario2_Clear__Click_SelectAssist()
    {
        // The assist is set directly from the first entry of P3GameMgr.Instance.listAssist rather
        // than from a pick in the list, so the list must hold at least one entry when this step
        // runs, or the index throws.
        P3GlobalDatas.currAssist = P3GameMgr.Instance.listAssist[0];

        // Steps back from the assist list with the same message the back button sends. The Go
        // button is pointed out one second later.
        P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_PrevPanel", SendMessageOptions.RequireReceiver);

        Invoke("Tutorial_Scenario2_Clear__Show_Go", 1.0f);
    }

    private void Tutorial_Scenario2_Clear__Show_Go()
    {
        // 안내 메시지 닫기
        scriptUITutorialTextBoxMgr.Close();

        // The Go box (0, -405, 180, 110) is the same one Scenario3_Clear uses.
        ShowSelectBox(0, -405, 180, 110, gameObject, "Tutorial_Scenario2_Clear__Click_Go", false);
    }

    /// <summary>
    /// Does by hand what the Go button leads to, in a fixed order: refresh the floor 2 dungeon
    /// data, clear animation objects not used by the current party, mark the battle as a dungeon
    /// battle and record the last played floor. All of this is set before ChangeScene, which is
    /// called last.
    /// </summary>
    private void Tutorial_Scenario2_Clear__Click_Go()
    {
        // 시나리오2층 데이터 갱신
        P3GlobalDatas.UpdateDungeonInfo(2);

        // 배틀 씬 이동에 필요한 데이터 갱신
        P3AniObjectMgr.Instance.ClearUnUsedAniObjectsExceptPartyMember(P3GameMgr.Instance.partyListMgr.iCurrentPartyIndex);
        P3GlobalDatas.BattleSceneType = BattleSceneDefine.cSceneType.eDungeon;

        // The last played table index is stored in the slot for the current tower type. It is read
        // after UpdateDungeonInfo(2) has run, so it holds whatever currTowerDungeonTableIndex that
        // call left.
        P3GameMgr.Instance.aLastPlayedFloorTableIndex[(int)P3GlobalDatas.currTowerType] = P3GlobalDatas.currTowerDungeonTableIndex;

        // 전투씬 이동
        PanelBorderMgr.Instance.ChangeScene("DungeonTacticsScene");
    }

    #endregion

    #region Scenario2_Complete

    /// <summary>
    /// Sets up progress by hand rather than from a finished battle. It switches to the Normal
    /// tower, allows the next floor's reward, writes index 1 of the cleared-max-floor and
    /// last-played arrays, and marks the floor 2 mission, all before the Tower panel is opened.
    /// </summary>
    private void Tutorial_Scenario2_Complete()
    {
        // 견습팀 스토리 튜토리얼 목적임으로 바꾸기 전에 스토리층으로 바꿈
        P3GlobalDatas.currTowerType = eTowerType.Normal;

        // 첫 스토리 클리어 보상 지급 가능 변경
        P3GlobalDatas.bOpenNextFloor = true;

        // 튜토리얼 해금을 위해 모두 초기화
        P3GameMgr.Instance.aClearedMaxFloor[1] = 1;
        P3GameMgr.Instance.aLastPlayedFloorTableIndex[1] = 1;

        // GetFloorClearMission must return a mission for floor 2, because m is used without a
        // check. Index 1 of both the clear and new-clear flags is set true, together with
        // bRecvReward.
        P3FloorClearMission m = P3GameMgr.Instance.floorClearMissionMgr.GetFloorClearMission(2);
        m.aClearFlags[1]    = true;
        m.aNewClearFlags[1] = true;
        m.bRecvReward       = true;

        // 타워 씬이동
        P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_MenuButton_Tower", SendMessageOptions.RequireReceiver);

        // Waits 2.0 seconds, the longest Invoke delay in this file, before the floor mission is
        // pointed out.
        Invoke("Tutorial_Scenario2_Complete__Show_FloorMission", 2.0f);
    }

    private void Tutorial_Scenario2_Complete__Show_FloorMission()
    {
        // 안내 메세지 시작
        scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Right, Util.NSL("시나리오에서 얻을 수 있는 모든 보상을 획득하면 추가보상을 받을 수 있어요!", "일본: 스토리를 클리어 해 나가면, 다양한 추가 보상을 획득 할 수 있어요! "));
        ShowSelectBox(-128, -135, 280, 90, gameObject, "Tutorial_Scenario2_Complete_Click_FloorMission", true);
    }

    private void Tutorial_Scenario2_Complete_Click_FloorMission()
    {
        // 안내 메세지 닫기
        scriptUITutorialTextBoxMgr.Close();
        ShowSelectBox(96, -135, 94, 94, gameObject, "Tutorial_Scenario2_Complete_Click_FloorMissionReward", false);
    }

    /// <summary>
    /// The reward is granted locally. The jewel count is read out of its ObscuredInt as an int,
    /// raised by one and wrapped back, so 10 becomes 11. UpdateJewel is called only after the new
    /// value is stored.
    /// </summary>
    private void Tutorial_Scenario2_Complete_Click_FloorMissionReward()
    {
        // 보석 얻기
        P3GameMgr.Instance.iJewel = (ObscuredInt)((int)P3GameMgr.Instance.iJewel + 1);

        // P3GlobalDatas 업데이트
        P3GlobalDatas.UpdateJewel();

        // 다음 튜토리얼을 위해 먼저 체크를 해놓고, 초기화가 끝나고 약간 딜레이를 준 후에 튜토리얼을 실행해야 함.
        SetTutorialTypeFlagAndSendToServer(eTutorialType.Scenario2_Complete);

        // Hands over to ChapterReward at once. Because the Scenario2_Complete flag was set just
        // before, CheckAndShowTutorial runs with that flag already on.
        CheckAndShowTutorial(eTutorialType.ChapterReward);
    }

    #endregion

    #region ChapterRewrd

    /// <summary>
    /// Has two ways in. When the Tower panel is already open, the explanation starts at once.
    /// Otherwise the Tower button is pointed out first, and the click step joins the same path
    /// after a one-second wait.
    /// </summary>
    void Tutorial_ChapterReward()
    {
        // TowerScene 에 있지 않을 경우만 Tower 버튼 누름.
        if (P3GlobalDatas.scriptMainSceneMgr.currentMainSceneMode == eMainMode.Tower)
            Tutorial_ChapterReward__Show_StoryTower();
        else
            ShowSelectBox(-235, -450, 200, 100, gameObject, "Tutorial_ChapterReward__Click_Tower", false);
    }

    void Tutorial_ChapterReward__Click_Tower()
    {
        // 실제 버튼 클릭 (내부에서 닫기 버튼이 나타나 버튼의 위치가 변할 수 있음.)
        P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_MenuButton_Tower", SendMessageOptions.RequireReceiver);

        Invoke("Tutorial_ChapterReward__Show_StoryTower", 1.0f);
    }

    void Tutorial_ChapterReward__Show_StoryTower()
    {
        // This step is reached both directly from Tutorial_ChapterReward and after the Tower
        // click, so Close runs first to shut any message still open before the new one.
        scriptUITutorialTextBoxMgr.Close();

        scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Right, Util.NSL("현재 화면은 스토리 던전으로 포켓원정대의 이야기와 함께 구성된 던전으로 골드, 영웅 및 강화석을 획득할 수 있어요.", "일본: 스토리에서는 HERO와 골드, 강화석을 얻을 수 있습니다만 ... "));

        ShowSelectBox(-256, 483, 140, 100, gameObject, "Tutorial_ChapterReward__Show_ClearChapterReward", true);
    }

    /// <summary>
    /// The scrollbar is set to 1 before the box at y -368 is drawn, so that box lands on the bottom
    /// of the floor list.
    /// </summary>
    void Tutorial_ChapterReward__Show_ClearChapterReward()
    {
        scriptUITutorialTextBoxMgr.Close();

        // 스크롤뷰를 맨 밑으로 이동
        P3GlobalDatas.scriptPanelTowerMgr.scriptScrollViewPanelFloor.verticalScrollBar.value = 1;

        scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Right, Util.NSL("한 챕터의 모든 층을 클리어하면 가장 아래에 위치한 챕터 클리어 보상을 획득하고 다음 챕터로 넘어갈 수 있어요.", "일본: 스토리를 한 장 분 모두 클리어하면 화면 하단에 있는 클리어 보상도 획득 할 수 있어요! "));
        ShowSelectBox(0, -368, 500, 140, gameObject, "Tutorial_ChapterReward__Show_ClearChapterReward1", true);
    }

    /// <summary>
    /// The same 500 by 140 box is shown twice in a row: once with the helper message, and once with
    /// the small text box placed 122 units above it (y -246 against -368).
    /// </summary>
    void Tutorial_ChapterReward__Show_ClearChapterReward1()
    {
        scriptUITutorialTextBoxMgr.Close();

        ShowTextBox(0, -246, Util.NSL("여기예요, 여기!", "일본: 주인님! 여기에요, 여기! 두번다시 잊지 마세요! ? "));

        ShowSelectBox(0, -368, 500, 140, gameObject, "Tutorial_ChapterReward__Show_ClearChapterMissionReward", true);
    }

    /// <summary>
    /// HideTextBox removes the small box opened by ShowTextBox, which is separate from
    /// scriptUITutorialTextBoxMgr.
    /// </summary>
    void Tutorial_ChapterReward__Show_ClearChapterMissionReward()
    {
        HideTextBox();

        scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Right, Util.NSL("모든 층에서 획득할 수 있는 모든 종류의 보상을 획득하면 달성도가 100%가 되어 달성도 보상을 받을 수 있어요.", "일본: 스토리의 달성 정도에 따라 얻을 수 있는 모든 보상을 획득하면 달성도 보상을 받을 수 있습니다. "));
        ShowSelectBox(-218, 365, 180, 100, gameObject, "Tutorial_ChapterReward__Show_TowerEliteInfo2", true);
    }

    void Tutorial_ChapterReward__Show_TowerEliteInfo2()
    {
        scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Left, Util.NSL("앗! 지금 새로운 영웅을 소환할 수 있어요. 메인 화면으로 이동해 볼까요?", "일본: 아! 새로운 HERO가 소환 되는 것 같습니다! 홈 화면으로 이동해보죠! "));

        // 다른 클릭을 막기 위해 버튼들 감싸기
        ShowSelectBox(0, 0, 1100, 1300, gameObject, "Tutorial_ChapterReward__Show_BackButton", true);
    }

    /// <summary>
    /// This back button box (273, 483, 90, 90) differs slightly from the (274, 488, 100, 100) box
    /// used for the back button in HeroSummon2, Scenario3_Complete and HeroExp.
    /// </summary>
    void Tutorial_ChapterReward__Show_BackButton()
    {
        scriptUITutorialTextBoxMgr.Close();
        ShowSelectBox(273, 483, 90, 90, gameObject, "Tutorial_ChapterReward__Click_BackButton", false);
    }

    void Tutorial_ChapterReward__Click_BackButton()
    {
        P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_PrevPanel", SendMessageOptions.RequireReceiver);
        Invoke("Tutorial_ChapterReward__Complete", 0.5f);
    }

    /// <summary>
    /// The flag is set before CheckAndShowTutorial, so HeroSummon2 starts with ChapterReward
    /// already marked.
    /// </summary>
    void Tutorial_ChapterReward__Complete()
    {
        scriptUITutorialTextBoxMgr.Close();

        SetTutorialTypeFlagAndSendToServer(eTutorialType.ChapterReward);
        CheckAndShowTutorial(eTutorialType.HeroSummon2);
    }
    #endregion

    #region HeroSummon2

    /// <summary>
    /// Mirrors Tutorial_ChapterReward. If the HeroSummon panel is open, the element button is shown
    /// at once; otherwise the summon menu button is pointed out, and the click step reaches the
    /// same step after 0.5 seconds.
    /// </summary>
    void Tutorial_HeroSummon2()
    {
        // 영웅소환 화면이 아닌 경우만 실행
        if (P3GlobalDatas.scriptMainSceneMgr.currentMainSceneMode == eMainMode.HeroSummon)
            Tutorial_HeroSummon2__Show_ElementButton();
        else
            ShowSelectBox(-145, -578, 130, 130, gameObject, "Tutorial_HeroSummon2__Click_SummonMenu", false);
    }

    void Tutorial_HeroSummon2__Click_SummonMenu()
    {
        // 버튼 클릭
        P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_MenuButton_HeroSummon", SendMessageOptions.RequireReceiver);
        Invoke("Tutorial_HeroSummon2__Show_ElementButton", 0.5f);
    }

    void Tutorial_HeroSummon2__Show_ElementButton()
    {
        // 안내 메시지 시작
        scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Left, Util.NSL("자, 이번엔 보석을 사용하여 좀더 좋은 영웅을 소환해볼까요? 이번에도 무료로 소환할 수 있어요. 보석을 선택하고 보석소환을 눌러보세요.", "일본: 그럼 다음은 다이아를 사용하여 더 강한 HERO을 소환 해 봅시다. 이번에도 무료로 소환 할 수 있어요. 다이아를 선택하고 다이아 소환을 누르세요."));

        ShowSelectBox(202, -122, 120, 120, gameObject, "Tutorial_HeroSummon2__Click_ElementButton", false);
    }

    /// <summary>
    /// Selects element 0 through the panel's own handler before pointing out the summon button, so
    /// the summon runs with that element already chosen.
    /// </summary>
    void Tutorial_HeroSummon2__Click_ElementButton()
    {
        scriptUITutorialTextBoxMgr.Close();

        // 보석 선택
        P3GlobalDatas.scriptPanelHeroSummonMgr.SendMessage("OnClicked_Element0", SendMessageOptions.RequireReceiver);

        ShowSelectBox(0, -378, 206, 138, gameObject, "Tutorial_HeroSummon2__Click_SummonButton", false);
    }

    /// <summary>
    /// The continue step is registered before OnClicked_SummonGo is sent, so
    /// Tutorial_HeroSummon2__Continue_SummonComplete is already in place when the summon flow
    /// reaches it. Unlike the other tutorials here, HeroSummon2 sets its flag at this click rather
    /// than at its end.
    /// </summary>
    void Tutorial_HeroSummon2__Click_SummonButton()
    {
        SetTutorialContinueInfo(gameObject, "Tutorial_HeroSummon2__Continue_SummonComplete");

        // 무료 소환 OnClicked_SummonGo() 에서 PaymentHeroSummon_Packet_Send 실행으로 변경. 
        P3GlobalDatas.scriptPanelHeroSummonMgr.SendMessage("OnClicked_SummonGo", SendMessageOptions.RequireReceiver);

        //무료소환 설정
        SetTutorialTypeFlagAndSendToServer(eTutorialType.HeroSummon2);
    }

    /// <summary>
    /// When a separate original P3GameMgr instance exists, the next free jewel summon time is
    /// copied into it from the current Instance. The original then carries the same time when
    /// Tutorial_Offline__Complete later calls RestoreOriginalInstance.
    /// </summary>
    void Tutorial_HeroSummon2__Continue_SummonComplete()
    {
        // 88 튜토리얼 두번하는것 같아서. 다음번 튜토리얼인 이 튜토리얼할 때 필요하니. 압박붕대.
        if (P3GameMgr.originalInstance != null)
            P3GameMgr.originalInstance.dtNextFreeSummonByJewel = P3GameMgr.Instance.dtNextFreeSummonByJewel;


        ShowSelectBox(0, -408, 156, 96, gameObject, "Tutorial_HeroSummon2__Click_SummonConfirm", false);
    }

    /// <summary>
    /// The confirm click and the grade message happen in the same step. The next box reuses the
    /// element button position (202, -122, 120, 120) as the tap area that ends the explanation.
    /// </summary>
    void Tutorial_HeroSummon2__Click_SummonConfirm()
    {
        // 소환 결과 보고서 확인하기
        P3GlobalDatas.scriptPanelHeroSummonMgr.SendMessage("OnClicked_HeroConfirm", SendMessageOptions.RequireReceiver);

        // 소환 등급 설명
        scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Left, Util.NSL("보석으로 소환하면 3~6성의 영웅을 획득할 수 있어요. 무료정수뽑기는 12시간마다, 무료보석뽑기는 48시간마다 1번 가능하니 잊지마세요.", "일본: 다이아 소환에서는 ★3 ~ 6 HERO를 획득 할 수 있습니다. 무료 오브 소환은 24시간마다 1 회, HERO의 소환 가능하므로 잊지 마세요. "));

        // 한번뽑기 설명 끝내고 넘어가기
        ShowSelectBox(202, -122, 120, 120, gameObject, "Tutorial_HeroSummon2__Show_BackButton", true);
    }

    void Tutorial_HeroSummon2__Show_BackButton()
    {
        scriptUITutorialTextBoxMgr.Close();
        ShowSelectBox(274, 488, 100, 100, gameObject, "Tutorial_HeroSummon2__Click_BackButton", false);
    }

    void Tutorial_HeroSummon2__Click_BackButton()
    {
        scriptUITutorialTextBoxMgr.Close();
        P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_PrevPanel", SendMessageOptions.RequireReceiver);
        Invoke("Tutorial_HeroSummon2__Return_MainScene", 0.5f);
    }

    /// <summary>
    /// Reached 0.5 seconds after the back click and moves on to GetPartyMemberB.
    /// </summary>
    void Tutorial_HeroSummon2__Return_MainScene()
    {
        CheckAndShowTutorial(eTutorialType.GetPartyMemberB);
    }

    #endregion

    #region GetPartyMemberB

    /// <summary>
    /// Searches all characters for the first non-null one whose iJobIndex is 242 and puts it into
    /// slot 4 of the current party. Dictionary value order is not defined, so with several matches
    /// the one taken is not fixed; with no match, mc is still null when passed to UpdateMember.
    /// </summary>
    void Tutorial_GetPartyMemberB()
    {
        scriptUITutorialTextBoxMgr.Close();

        P3Character mc = null; // 아이리스
        foreach (P3Character c in P3GameMgr.Instance.dicCharacters.Values)
        {
            if (c != null && c.iJobIndex == 242)
            {
                mc = c;
                break;
            }
        }
        // The party data is updated first. UpdateAllParty and UpdatePartyInfoAll then refresh the
        // global copies and the main room UI from it.
        P3GameMgr.Instance.partyListMgr.currentPartyMgr.UpdateMember(4, mc);

        P3GlobalDatas.UpdateAllParty();
        P3GlobalDatas.scriptPanelMainRoomMgr.UpdatePartyInfoAll();

        // 다음 튜토리얼을 위해 먼저 체크를 해놓고, 초기화가 끝나고 약간 딜레이를 준 후에 튜토리얼을 실행해야 함.
        SetTutorialTypeFlagAndSendToServer(eTutorialType.GetPartyMemberB);

        // The coroutine is started by name, so this string must match
        // Co_Tutorial_GetPartyMemberB_Complete exactly.
        StartCoroutine("Co_Tutorial_GetPartyMemberB_Complete");
    }

    /// <summary>
    /// The timeline is: wait 0.5 seconds, show the text box and play idle_04 for 3.0 seconds,
    /// switch back to idle_01, hide the text, then wait 0.1 seconds more.
    /// Tutorial_Offline__Complete therefore runs about 3.6 seconds after the coroutine starts.
    /// </summary>
    IEnumerator Co_Tutorial_GetPartyMemberB_Complete()
    {
        yield return new WaitForSeconds(0.5f);

        ShowTextBox(80, 0, Util.NSL("마왕성의 비밀이 궁금하지?", ""));

        // 파티 멤버 행동 하도록 만들기

        SmoothMoves.BoneAnimation ba =
            P3GlobalDatas.scriptPanelMainRoomMgr.aScriptUIMainPartyListObjMgr[1].aScriptUIMainRoomHeroMgrs[4].GetBAHero();
        // The hero animation is looked up at party list index 1, slot 4, the same slot index
        // filled above. When no BoneAnimation is found, the speech still shows but no animation
        // plays.
        if (ba != null) {
            ba.Stop();
            ba.Play("idle_04", PlayMode.StopAll);
        }

        yield return new WaitForSeconds(3.0f);

        // ba is the reference captured before the 3 second wait, so it is null-checked again
        // before use.
        if (ba != null) {
            ba.Stop();
            ba.Play("idle_01", PlayMode.StopAll);
        }

        HideTextBox();

        yield return new WaitForSeconds(0.1f);

        Tutorial_Offline__Complete();
    }

    #endregion

    #region Offline
    /// <summary>
    /// Ends the offline part. It sets the OfflineModeComplete flag, stores the party animation
    /// objects shown in the scene, restores the original P3GameMgr instance, runs LoadLate and
    /// refreshes the party views, in that order, before starting Scenario3_Clear.
    /// </summary>
    void Tutorial_Offline__Complete(bool bCallNextTutorial = true)
    {
        SetTutorialTypeFlagAndSendToServer(eTutorialType.OfflineModeComplete);

        //씬에 띄워져 있는 마스터 데이터를 저장한다.
        if (P3GlobalDatas.scriptMainSceneMgr != null)
            P3GlobalDatas.scriptMainSceneMgr.SetCurrentPartyAniObjectToMgr();

        // 원본으로 돌려 놓는다.
        P3GameMgr.RestoreOriginalInstance();

        // LoadLate and the party refresh below use P3GameMgr.Instance as it stands after
        // RestoreOriginalInstance has run.
        P3GameMgr.Instance.LoadLate();

        P3GlobalDatas.UpdateAllParty();
        // The main room manager is null-checked here, as the main scene manager is above;
        // elsewhere in this file both are used without a check.
        if (P3GlobalDatas.scriptPanelMainRoomMgr != null)
            P3GlobalDatas.scriptPanelMainRoomMgr.UpdatePartyInfoAll();

        // 다음 튜토리얼 호출
        CheckAndShowTutorial(eTutorialType.Scenario3_Clear);
    }

    #endregion

    #region Scenario3_Clear

    /// <summary>
    /// Same opening as Tutorial_Scenario2_Clear. The floor step here waits 1.0 second after the
    /// Tower click instead of 0.5.
    /// </summary>
    private void Tutorial_Scenario3_Clear()
    {
        // 안내 메시지 시작
        scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Left, Util.NSL("그럼 다음 시나리오를 진행해 볼까요?", "일본: 그럼 다음 스토리를 진행해 보죠!"));

        // 시나리오3_클리어의 튜토리얼이니까..
        ShowSelectBox(0, 0, 1100, 1300, gameObject, "Tutorial_Scenario3_Clear__Show_Tower", false);
    }

    private void Tutorial_Scenario3_Clear__Show_Tower()
    {
        // 안내 메시지 닫기
        scriptUITutorialTextBoxMgr.Close();

        // 시나리오3_클리어의 튜토리얼이니까..
        // Tower 버튼. 시나리오2_클리어 진행한 상태니까..
        ShowSelectBox(-235, -450, 200, 100, gameObject, "Tutorial_Scenario3_Clear__Click_Tower", false);
    }

    private void Tutorial_Scenario3_Clear__Click_Tower()
    {
        // 실제 버튼 클릭
        P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_MenuButton_Tower", SendMessageOptions.RequireReceiver);

        // 시나리오3층 버튼 찾을 때 까지 딜레이
        Invoke("Tutorial_Scenario3_Clear_Show__Floor3", 1.0f);
    }

    private void Tutorial_Scenario3_Clear_Show__Floor3()
    {
        // 시나리오3층 버튼 찾아 나오면, 새로 찾아 클릭
        ShowSelectBox(220, -300, 140, 92, gameObject, "Tutorial_Scenario3_Clear__Click_Floor3", false);
    }

    /// <summary>
    /// Sends floor 3 and skips the assist steps of Scenario2_Clear, going straight to the Go button
    /// after one second.
    /// </summary>
    private void Tutorial_Scenario3_Clear__Click_Floor3()
    {
        // 시나리오3층_Go 버튼 클릭
        P3GlobalDatas.scriptPanelTowerMgr.SendMessage("OnClicked_Floor", 3, SendMessageOptions.RequireReceiver);

        // UI 나올 시간 대기
        Invoke("Tutorial_Scenario3_Clear__Show_Go", 1.0f);
    }

    private void Tutorial_Scenario3_Clear__Show_Go()
    {
        // 안내 메시지 닫기
        scriptUITutorialTextBoxMgr.Close();

        ShowSelectBox(0, -405, 180, 110, gameObject, "Tutorial_Scenario3_Clear__Click_Go", false);
    }

    /// <summary>
    /// Same sequence as Tutorial_Scenario2_Clear__Click_Go, with floor 3. The two methods keep the
    /// same call order, with ChangeScene last.
    /// </summary>
    private void Tutorial_Scenario3_Clear__Click_Go()
    {
        // 시나리오3층 데이터 갱신
        P3GlobalDatas.UpdateDungeonInfo(3);

        // 배틀 씬 이동에 필요한 데이터 갱신
        P3AniObjectMgr.Instance.ClearUnUsedAniObjectsExceptPartyMember(P3GameMgr.Instance.partyListMgr.iCurrentPartyIndex);
        P3GlobalDatas.BattleSceneType = BattleSceneDefine.cSceneType.eDungeon;
        P3GameMgr.Instance.aLastPlayedFloorTableIndex[(int)P3GlobalDatas.currTowerType] = P3GlobalDatas.currTowerDungeonTableIndex;

        // 전투씬 이동
        PanelBorderMgr.Instance.ChangeScene("DungeonTacticsScene");
    }

    #endregion

    #region Tutorial_Scenario3_Complete

    /// <summary>
    /// When the Tower panel is open, the back button is pointed out and pressed first; from any
    /// other mode, the step goes straight to HeroExp.
    /// </summary>
    void Tutorial_Scenario3_Complete()
    {
        if (P3GlobalDatas.scriptMainSceneMgr.currentMainSceneMode == eMainMode.Tower)
            Tutorial_Scenario3_Complete__Show_BackButton();
        else
            Tutorial_Scenario3_Complete__Return_MainScene();
    }

    void Tutorial_Scenario3_Complete__Show_BackButton()
    {
        scriptUITutorialTextBoxMgr.Close();

        // 87은 일단 스토리 튜토리얼로 함. 버튼 클릭을 감안해서 현재 상황에서 뒤로 돌아가는 버튼으로 바로 돌아감.
        ShowSelectBox(274, 488, 100, 100, gameObject, "Tutorial_Scenario3_Complete__Click_BackButton", false);
    }

    void Tutorial_Scenario3_Complete__Click_BackButton()
    {
        // 위치 찾기위해 잠깐 기다림.
        scriptUITutorialTextBoxMgr.Close();

        P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_PrevPanel", SendMessageOptions.RequireReceiver);
        Invoke("Tutorial_Scenario3_Complete__Return_MainScene", 0.5f);
    }

    void Tutorial_Scenario3_Complete__Return_MainScene()
    {
        // 다음 튜토리얼 호출
        CheckAndShowTutorial(eTutorialType.HeroExp);
    }

    #endregion

    #region HeroExp

    /// <summary>
    /// The box at (223, -125, 143, 240) only marks where to tap. The click step sets the selected
    /// character itself, from party 1, slot 4.
    /// </summary>
    void Tutorial_HeroExp()
    {
        scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Left, Util.NSL("다른 영웅을 재료로 보다 빠르게 레벨업 할 수 있어요.", "일본: 아, 주인님! 다른 HERO을 재료로 하면, 기르고 싶은 HERO들을 보다 신속하게 레벨업 시킬 수 있어요. "));
        ShowSelectBox(223, -125, 143, 240, gameObject, "Tutorial_HeroExp__Click_Hero", false);
    }

    void Tutorial_HeroExp__Click_Hero()
    {
        scriptUITutorialTextBoxMgr.Close();

        // Slot 4 is the same slot index GetPartyMemberB filled. The character and the slot index
        // are both set before the HeroDetail message is sent.
        P3GlobalDatas.currSelectedCharacter = P3GameMgr.Instance.partyListMgr.aPartyMgrs[1].aMembers[4];
        P3GlobalDatas.currSelectedPartyMemberSlotIndex = 4;

        // 영웅 리스트로 가기 전에 버튼 클릭하듯이 세팅
        P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_MenuButton_HeroDetail", SendMessageOptions.RequireReceiver);
        // Touch01 plays a tap sound here; this is the only step in this file that does so.
        P3SoundPlayer.Touch01();
        // 대기해서 테이블 클릭
        Invoke("Tutorial_HeroExp__Show_HeroExpButton", 0.5f);
    }

    void Tutorial_HeroExp__Show_HeroExpButton()
    {
        ShowSelectBox(-126, 48, 128, 90, gameObject, "Tutorial_HeroExp__Click_ExpTabButton", false);
    }

    void Tutorial_HeroExp__Click_ExpTabButton()
    {
        // 대기해서 테이블 클릭
        P3GlobalDatas.scriptPanelMainHeroMgr.SendMessage("OnClicked_TabButton_HeroExpCompose", SendMessageOptions.RequireReceiver);
        // A 0.1 second wait, the shortest Invoke delay here, before the material is pointed out.
        Invoke("Tutorial_HeroExp__Show_MaterialHero", 0.1f);
    }

    void Tutorial_HeroExp__Show_MaterialHero()
    {
        scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Right, Util.NSL("이번에는 특별히 재료와 골드가 무료예요! 재료를 선택하고 성장하기 버튼을 터치해보세요.", "일본: 이번에는 특별히 재료와 골드 무료로 해줄께요! 재료를 선택하고 '성장'을 눌러보세요."));
        ShowSelectBox(-260, -153, 116, 130, gameObject, "Tutorial_HeroExp__Click_MaterialHero", false);
    }

    /// <summary>
    /// The box for the grow button is shown first, and then the material is chosen by sending
    /// OnClicked_Selected with tempMaterialCharacter's iSN. That field must therefore hold the
    /// material character before this step runs, and the tap itself picks nothing.
    /// </summary>
    void Tutorial_HeroExp__Click_MaterialHero()
    {
        scriptUITutorialTextBoxMgr.Close();
        ShowSelectBox(0, -564, 304, 100, gameObject, "Tutorial_HeroExp__Click_ExpButton", false);
        // 바로 재료 선정하기
        P3GlobalDatas.scriptPanelMainHeroMgr.scriptHeroExpComposeMgr.SendMessage("OnClicked_Selected", tempMaterialCharacter.iSN, SendMessageOptions.RequireReceiver);
    }

    /// <summary>
    /// The continue step is set before Proc_Compose is sent with true, so
    /// Tutorial_HeroExp__Show_HeroStat is already registered when composing finishes.
    /// </summary>
    void Tutorial_HeroExp__Click_ExpButton()
    {
        SetTutorialContinueInfo(gameObject, "Tutorial_HeroExp__Show_HeroStat");
        P3GlobalDatas.scriptPanelMainHeroMgr.scriptHeroExpComposeMgr.SendMessage("Proc_Compose", true, SendMessageOptions.RequireReceiver);
    }

    void Tutorial_HeroExp__Show_HeroStat()
    {
        scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Left, Util.NSL("증가된 레벨과 능력치가 보이시나요? 이렇게 다른 영웅을 재료로 성장할 경우 훨씬 빠르게 레벨업할 수 있어요.", "일본: 레벨이 올라 능력치가 증가 했어요! 이렇게 다른 HERO을 재료로 하여 성장시킨 경우 더 빨리 레벨업 시킬 수 있습니다. "));
        ShowSelectBox(0, 170, 378, 124, gameObject, "Tutorial_HeroExp__Show_HeroStat2", true);
    }

    void Tutorial_HeroExp__Show_HeroStat2()
    {
        scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Left, Util.NSL("같은 속성의 영웅을 재료로 하면 2배의 경험치를, 재료 영웅의 등급이 높을 수록 많은 경험치를 획득할 수 있어요.", "일본: 같은 속성의 HERO을 재료로 하면 2 배의 경험치를 얻을 수 있습니다. 또한 재료로 한 HERO의 레어도가 높으면 더욱 많은 경험치를 획득 할 수 있어요. "));

        ShowSelectBox(0, 0, 1100, 1300, gameObject, "Tutorial_HeroExp__Show_BackButton", false);
    }

    void Tutorial_HeroExp__Show_BackButton()
    {
        scriptUITutorialTextBoxMgr.Close();
        ShowSelectBox(274, 488, 100, 100, gameObject, "Tutorial_HeroExp__Click_BackButton", false);
    }

    /// <summary>
    /// HeroExp leaves by sending OnClicked_ClosePanel to the hero panel, rather than the
    /// OnClicked_PrevPanel to the main scene manager used by the other back steps.
    /// </summary>
    void Tutorial_HeroExp__Click_BackButton()
    {
        scriptUITutorialTextBoxMgr.Close();

        P3GlobalDatas.scriptPanelMainHeroMgr.SendMessage("OnClicked_ClosePanel", SendMessageOptions.RequireReceiver);
        Invoke("Tutorial_HeroExp__Return_MainScene", 0.5f);
    }

    void Tutorial_HeroExp__Return_MainScene()
    {
        // 다음 튜토리얼 호출
        CheckAndShowTutorial(eTutorialType.RecvQuestReward);
    }

    #endregion

    #region RecvQuestReward

    void Tutorial_RecvQuestReward()
    {
        scriptUITutorialTextBoxMgr.Close();

        ShowSelectBox(90, 520, 90, 90, gameObject, "Tutorial_RecvQuestReward__Click_QuestMenu", false);
    }

    // Quest 버튼 클릭
    void Tutorial_RecvQuestReward__Click_QuestMenu()
    {
        // Here HideSelectBox is called before the message is sent, unlike in the Tower and summon
        // click steps.
        HideSelectBox();
        P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_MenuButton_Quest", SendMessageOptions.RequireReceiver);

        Invoke("Tutorial_RecvQuestReward__Show_RecvAllButton", 0.8f);
    }

    void Tutorial_RecvQuestReward__Show_RecvAllButton()
    {
        ShowSelectBox(0, -430, 160, 94, gameObject, "Tutorial_RecvQuestReward__Click_RecvAllButton", false);
    }

    /// <summary>
    /// OnClicked_RewardAllRecv is called directly on the quest panel rather than through
    /// SendMessage.
    /// </summary>
    void Tutorial_RecvQuestReward__Click_RecvAllButton()
    {
        HideSelectBox();

        // 튜토리얼은 연속 진행이 가능해야 하니 OnClicked_RewardAllRecv() 으로 서버로 보호 못걸어줌.
        // 중도에 서버에서 보상 받았다는 응답이 오지 않으면 그냥 튜토리얼을 진행하도록 함.
        SetTutorialContinueInfo(gameObject, "Tutorial_RecvQuestReward__Show_ResultClose");
        P3GlobalDatas.scriptPanelQuestMgr.OnClicked_RewardAllRecv();
    }

    /// <summary>
    /// Uses the system-message variant of the box, because the result close button belongs to the
    /// system message panel, whose OnClicked_Ok the next step sends.
    /// </summary>
    void Tutorial_RecvQuestReward__Show_ResultClose()
    {
        ShowSelectBoxOverSystemMsg(0, -256, 140, 90, gameObject, "Tutorial_RecvQuestReward__Click_ResultClose", false);
    }

    void Tutorial_RecvQuestReward__Click_ResultClose()
    {
        P3GlobalDatas.scriptMainSceneMgr.systemMessagePanelMgr.SendMessage("OnClicked_Ok", SendMessageOptions.RequireReceiver);

        Invoke("Tutorial_RecvQuestReward__Complete", 0.5f);
    }

    void Tutorial_RecvQuestReward__Complete()
    {
        CheckAndShowTutorial(eTutorialType.RecvAchievementReward);
    }

    #endregion

    #region RecvAchievementReward

    /// <summary>
    /// Branches on the current main mode like the other entry steps. In Quest mode the tab button
    /// is shown at once; otherwise the Quest menu box at (90, 520), the same one RecvQuestReward
    /// uses, comes first and joins after 0.8 seconds.
    /// </summary>
    void Tutorial_RecvAchievementReward()
    {
        scriptUITutorialTextBoxMgr.Close();

        // 퀘스트 씬이 아닌 경우만 동작
        if (P3GlobalDatas.scriptMainSceneMgr.currentMainSceneMode == eMainMode.Quest)
            Tutorial_RecvAchievementReward__Show_TabButton();
        else
            ShowSelectBox(90, 520, 90, 90, gameObject, "Tutorial_RecvAchievementReward__Click_QuestMenu", false);
    }

    // Quest 버튼 클릭
    void Tutorial_RecvAchievementReward__Click_QuestMenu()
    {
        HideSelectBox();
        P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_MenuButton_Quest", SendMessageOptions.RequireReceiver);
        Invoke("Tutorial_RecvAchievementReward__Show_TabButton", 0.8f);
    }

    /// <summary>
    /// Points out the tab button at (82, 482) and hands its tap to
    /// Tutorial_RecvAchievementReward__Click_TabButton.
    /// </summary>
    void Tutorial_RecvAchievementReward__Show_TabButton()
    {
        ShowSelectBox(82, 482, 150, 90, gameObject, "Tutorial_RecvAchievementReward__Click_TabButton", false);
    }

    #endregion
}
