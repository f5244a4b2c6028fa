/*
 * Runs several guided tutorial sequences on the tower screens, the hero-experience screen, the
 * reward letter and newly opened content, each built as a chain of small steps. A Show step
 * highlights a region with ShowSelectBox and names the next step as its click callback. A Click
 * step passes the action on to the real panel through SendMessage, and where a panel must open
 * first it schedules the next step by name with Invoke after a short delay. Entry steps check the
 * current main mode and tower tab so that a sequence can start from whichever screen is showing.
 * Shared fields carry the chosen hero and party slot between the HeroExp2 steps, and several
 * sequences record a tutorial flag at a fixed step before they close the tutorial or chain to
 * another type through CheckAndShowTutorial.
 */
using System;
using UnityEngine;
using SmoothMoves;
using ExitGames.Client.Photon;


public partial class PanelTutorialMgr : MonoBehaviour
{
    /*
    -----------------------------------------------------------
    eTutorialType.WeekTower1_Complete (59) 주간던전 1층 탐색
    -----------------------------------------------------------
    */
    void Tutorial_WeekTower1_Clear()
    {
        // Resumes from the screen already shown. In tower mode with the weekly tab selected it
        // goes straight to the floor highlight. In tower mode on another tab it highlights the tab
        // button. On any other screen it first highlights the tower menu button.
        if (P3GlobalDatas.scriptMainSceneMgr.currentMainSceneMode == eMainMode.Tower)
        {
            if (P3GlobalDatas.scriptPanelTowerMgr.GetCurrentTabTowerType() == eTowerType.Week)
                Tutorial_WeekTower1_Clear__Show_Floor1();
            else
                Tutorial_WeekTower1_Clear__Show_TabButton();
        }
        else
        {
            // This branch shows no explanation text, so any open text box is closed before the
            // menu highlight appears.
            scriptUITutorialTextBoxMgr.Close();

            // The string names the step that a click on the highlighted area leads to, so it must
            // match a method of this component exactly.
            ShowSelectBox(-235, -450, 200, 100, gameObject, "Tutorial_WeekTower1_Clear__Click_Tower");
        }
    }

    void Tutorial_WeekTower1_Clear__Click_Tower()
    {
        // RequireReceiver makes Unity log an error if nothing on the main scene object handles
        // this message, so the message name must stay in step with its receiver.
        P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_MenuButton_Tower", SendMessageOptions.RequireReceiver);

        // The half-second delay gives the tower panel time to open before its tab is highlighted.
        // Invoke finds the step by name, so renaming the target method breaks the chain.
        Invoke("Tutorial_WeekTower1_Clear__Show_TabButton", 0.5f);
    }

    void Tutorial_WeekTower1_Clear__Show_TabButton()
    {
        // Reached either after the tower panel opens or straight from the entry step when another
        // tower tab is selected.
        ShowSelectBox(5, 482, 130, 96, gameObject, "Tutorial_WeekTower1_Clear__Click_TabButton", true);
    }

    void Tutorial_WeekTower1_Clear__Click_TabButton()
    {
        scriptUITutorialTextBoxMgr.Close();

        // Tab 3 is the one this sequence expects to show the weekly tower; the floor step that
        // follows does not check the tab type again.
        P3GlobalDatas.scriptPanelTowerMgr.SendMessage("OnClicked_TabButton_3", SendMessageOptions.RequireReceiver);

        Invoke("Tutorial_WeekTower1_Clear__Show_Floor1", 0.5f);
    }

    void Tutorial_WeekTower1_Clear__Show_Floor1()
    {
        // Explains the weekly dungeon and highlights the same floor area across this step and the
        // next before the floor itself is clicked.
        scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Right,
            Util.NSL("영혼던전에서는 영웅의 레벨을 빠르게 올릴 수 있는 영혼을 얻을 수 있어요. 요일마다 속성이 변경되며 해당 속성의 영혼만 획득할 수 있어요.",
                     "그리고 다음은 소울 던전입니다. 여기에서는 HERO의 레벨을 급속히 올리는 소울을 획득 할 수 있어요. "));
        ShowSelectBox(220, 26, 140, 92, gameObject, "Tutorial_WeekTower1_Clear__Show_Floor1_001");
    }


    void Tutorial_WeekTower1_Clear__Show_Floor1_001()
    {
        scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Right,
            Util.NSL("이 던전은 요일마다 특성이 변경됩니다. 획득 할 수 있는 소울의 특성도 이 요일에 따라 달라집니다.",
                     string.Empty));
        // Same box as the previous step; only this click goes on to open the floor.
        ShowSelectBox(220, 26, 140, 92, gameObject, "Tutorial_WeekTower1_Clear__Click_Floor1");
    }

    void Tutorial_WeekTower1_Clear__Click_Floor1()
    {
        scriptUITutorialTextBoxMgr.Close();

        // The floor object for floor 1 supplies the table index that OnClicked_Floor receives, so
        // the click is passed on with that index rather than with the floor number.
        GameObject objTemp = P3GlobalDatas.scriptPanelTowerMgr.GetFloorObj(1);
        // Requires floor 1 to exist and to carry a UIMapFloorMgr; otherwise this line throws.
        int iFloorTableIndex = objTemp.GetComponent<UIMapFloorMgr>().iFloorTableIndex;
        P3GlobalDatas.scriptPanelTowerMgr.SendMessage("OnClicked_Floor", iFloorTableIndex, SendMessageOptions.RequireReceiver);

        Invoke("Tutorial_WeekTower1_Clear__Show_BattleReady", 0.5f);
    }

    void Tutorial_WeekTower1_Clear__Show_BattleReady()
    {
        // The sequence ends by releasing input instead of closing the tutorial or setting a flag,
        // which leaves the player free to act on the opened floor.
        BlockInput(false);
    }

    /*
    -----------------------------------------------------------
    eTutorialType.WeekTower1_Complete (59) 주간던전 1층 완료
    -----------------------------------------------------------
    */
    void Tutorial_WeekTower1_Complete()
    {
        // Same three-way resume as the floor-1 sequence, but an already selected weekly tab leads
        // straight to the step that records completion.
        if (P3GlobalDatas.scriptMainSceneMgr.currentMainSceneMode == eMainMode.Tower)
        {
            if (P3GlobalDatas.scriptPanelTowerMgr.GetCurrentTabTowerType() == eTowerType.Week)
                Tutorial_WeekTower1_Complete__ShowExplain();
            else
                Tutorial_WeekTower1_Complete__Show_TabButton();
        }
        else
        {
            scriptUITutorialTextBoxMgr.Close();

            ShowSelectBox(-235, -450, 200, 100, gameObject, "Tutorial_WeekTower1_Complete__Click_Tower");
        }
    }

    void Tutorial_WeekTower1_Complete__Click_Tower()
    {
        P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_MenuButton_Tower", SendMessageOptions.RequireReceiver);

        Invoke("Tutorial_WeekTower1_Complete__Show_TabButton", 0.5f);
    }

    void Tutorial_WeekTower1_Complete__Show_TabButton()
    {
        ShowSelectBox(5, 482, 130, 96, gameObject, "Tutorial_WeekTower1_Complete__Click_TabButton", true);
    }

    void Tutorial_WeekTower1_Complete__Click_TabButton()
    {
        scriptUITutorialTextBoxMgr.Close();

        P3GlobalDatas.scriptPanelTowerMgr.SendMessage("OnClicked_TabButton_3", SendMessageOptions.RequireReceiver);

        Invoke("Tutorial_WeekTower1_Complete__ShowExplain", 0.5f);
    }

    void Tutorial_WeekTower1_Complete__ShowExplain()
    {
        // The completion flag is recorded and sent here, before the back-button step, so progress
        // is stored before the panel is closed.
        SetTutorialTypeFlagAndSendToServer(eTutorialType.WeekTower1_Complete);

        Tutorial_WeekTower1_Complete__Show_BackButton();
    }

    void Tutorial_WeekTower1_Complete__Show_BackButton()
    {
        scriptUITutorialTextBoxMgr.Close();

        // The same back-button box is used later by the HeroExp2 sequence for its own back step.
        ShowSelectBox(274, 488, 100, 100, gameObject, "Tutorial_WeekTower1_Complete__Click_BackButton");
    }

    void Tutorial_WeekTower1_Complete__Click_BackButton()
    {
        scriptUITutorialTextBoxMgr.Close();

        // Closes the tower panel through the main scene manager, then returns to the main scene
        // after half a second.
        P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_ClosePanel", SendMessageOptions.RequireReceiver);

        Invoke("Tutorial_WeekTower1_Complete__Return_MainScene", 0.5f);
    }

    void Tutorial_WeekTower1_Complete__Return_MainScene()
    {
        // Hands control to the HeroExp2 sequence instead of closing the tutorial, so the two
        // sequences run back to back.
        CheckAndShowTutorial(eTutorialType.HeroExp2, null,null);
    }
    
    /*
    -----------------------------------------------------------
    eTutorialType.HeroExp2 (71) 주간던전 완료 후 3성영혼으로 영웅강화
    -----------------------------------------------------------
    */

    void Tutorial__SelectCharacterForHeroExp2()
    {
        // Reset so that a run finding no eligible hero leaves the field null, which
        // Tutorial_HeroExp2 uses to skip the whole sequence.
        _tempCharacterForHeroExp2 = null;

        int iPartySlotIndex;
        P3Character tempCharacter;
        // Only party slots 1 to 4 are examined; slot 0 of aMembers is never considered.
        for (iPartySlotIndex = 1; iPartySlotIndex <= 4; iPartySlotIndex++)
        {
            tempCharacter = P3GameMgr.Instance.partyListMgr.currentPartyMgr.aMembers[iPartySlotIndex];

            bool bReplace = false;

            // A hero qualifies only if the slot is occupied and its iLevel is below iMaxLevel.
            if (tempCharacter != null && tempCharacter.iLevel < tempCharacter.iMaxLevel)
            {
                // A higher grade wins, and within the same grade the lower level wins; a tie in
                // both keeps the earlier slot. Example: slot 1 is grade 3 at level 10, slot 2 is
                // grade 4 at level 20 and slot 3 is grade 4 at level 5. Slot 2 replaces slot 1 on
                // grade, then slot 3 replaces slot 2 on level, so slot 3 is chosen.
                if (_tempCharacterForHeroExp2 == null)
                {
                    bReplace = true;
                }
                else if (tempCharacter.tiCharacter.grade > _tempCharacterForHeroExp2.tiCharacter.grade) // 높은 등급 이면
                {
                    bReplace = true;
                }
                else if (tempCharacter.tiCharacter.grade == _tempCharacterForHeroExp2.tiCharacter.grade && // 등급이 같고 
                         tempCharacter.iLevel < _tempCharacterForHeroExp2.iLevel) // 레벨이 낮으면
                {
                    bReplace = true;
                }

                if (bReplace)
                {
                    _tempCharacterForHeroExp2 = tempCharacter;
                    // Party index and slot are saved together with the hero; the later HeroExp2
                    // steps use them to find the hero's object on the main room panel.
                    _iTempPartyIndex = P3GameMgr.Instance.partyListMgr.currentPartyMgr.iPartyIndex;
                    _iTempPartySlotIndex = iPartySlotIndex;
                }
            }

            if (_tempCharacterForHeroExp2 == null)
                Debug.Log("Tutorial__SelectCharacterForHeroExp2 : No hero for hero exp2");
        }
    }

    void Tutorial_HeroExp2()
    {
        // Selection must run first, because the branch below and every later HeroExp2 step read
        // the fields it sets.
        Tutorial__SelectCharacterForHeroExp2();

        // The reward tutorial that normally follows this sequence starts at once in its place.
        if (_tempCharacterForHeroExp2 == null)
        {
            // 튜토리얼 넘어감
            CheckAndShowTutorial(eTutorialType.Reward10, null, null);
        }
        else
        {
            // The text box goes on the left for slot 4 and on the right for slots 1 to 3, so a
            // hero in slot 4 gets a left-side box.
            scriptUITutorialTextBoxMgr.Init((_iTempPartySlotIndex >= 4) ? eTutorialHelperType.Standard : eTutorialHelperType.Standard,
                                            (_iTempPartySlotIndex >= 4) ? eTutorialHelperPosition.Left : eTutorialHelperPosition.Right,
                                     string.Format(Util.NSL("특별히 3성 영혼으로 {0} 영웅을 무료로 성장시켜줄게요. 영웅을 선택해보세요.",
                                                            "일본: 특별히 소울을 사용하여 HERO을 무료로 성장시켜 줄께요! 우선 HERO을 선택하십시오. "),
                                                   P3String.GetCharacterName(_tempCharacterForHeroExp2)));
                                                                
            // The box is shown at the origin and then moved onto the hero's object by
            // SetSelectBoxPosition below.
            ShowSelectBox(0, 0, 146, 240, gameObject,  "Tutorial_HeroExp2__Click_Hero");

            // Looks up the hero's main-room object manager from the saved party and slot indices,
            // so both indices must be valid for these arrays.
            _scriptTempUIMainRoomHeroMgr = P3GlobalDatas.scriptPanelMainRoomMgr.aScriptUIMainPartyListObjMgr[_iTempPartyIndex].aScriptUIMainRoomHeroMgrs[_iTempPartySlotIndex];
            // The 0.2 offset raises the box slightly above the object's world position.
            SetSelectBoxPosition(_scriptTempUIMainRoomHeroMgr.transform.position.x, _scriptTempUIMainRoomHeroMgr.transform.position.y+ 0.2f);
        }

    }

    void Tutorial_HeroExp2__Click_Hero()
    {
        scriptUITutorialTextBoxMgr.Close();

        // Sends OnClick to the same hero object the box was placed over, found again by the saved
        // indices.
        P3GlobalDatas.scriptPanelMainRoomMgr.aScriptUIMainPartyListObjMgr[_iTempPartyIndex].aScriptUIMainRoomHeroMgrs[_iTempPartySlotIndex].gameObject.SendMessage("OnClick", SendMessageOptions.RequireReceiver);

        Invoke("Tutorial_HeroExp2__Show_HeroExpButton", 0.5f);

    }

    void Tutorial_HeroExp2__Show_HeroExpButton()
    {
        // Highlights the experience-compose tab of the hero panel.
        ShowSelectBox(-126, 48, 128, 90, gameObject, "Tutorial_HeroExp2__Click_ExpTabButton");
    }

    void Tutorial_HeroExp2__Click_ExpTabButton()
    {
        P3GlobalDatas.scriptPanelMainHeroMgr.SendMessage("OnClicked_TabButton_HeroExpCompose", SendMessageOptions.RequireReceiver);

        // A shorter 0.1 second delay is used here before the material highlight.
        Invoke("Tutorial_HeroExp2__Show_MaterialHero", 0.1f);
    }

    void Tutorial_HeroExp2__Show_MaterialHero()
    {
        ShowSelectBox(-260, -153, 116, 130, gameObject, "Tutorial_HeroExp2__Click_MaterialHero");
    }

    void Tutorial_HeroExp2__Click_MaterialHero()
    {
        scriptUITutorialTextBoxMgr.Close();

        // The compose button box is shown before the selection is sent, so it is already in place
        // once the material is selected.
        ShowSelectBox(0, -564, 304, 100, gameObject, "Tutorial_HeroExp2__Click_ExpButton");

        // Selects the material by sending the iSN of tempMaterialCharacter to the compose manager,
        // so that field must hold a character when this step runs.
        P3GlobalDatas.scriptPanelMainHeroMgr.scriptHeroExpComposeMgr.SendMessage("OnClicked_Selected", tempMaterialCharacter.iSN, SendMessageOptions.RequireReceiver);
    }

    void Tutorial_HeroExp2__Click_ExpButton()
    {
        // The stat step is registered as a continuation instead of being invoked on a timer, so it
        // runs only when that continuation is triggered. It must be registered before Proc_Compose
        // is sent.
        SetTutorialContinueInfo(gameObject, "Tutorial_HeroExp2__Show_HeroStat");
        P3GlobalDatas.scriptPanelMainHeroMgr.scriptHeroExpComposeMgr.SendMessage("Proc_Compose", true, SendMessageOptions.RequireReceiver);
    }

    void Tutorial_HeroExp2__Show_HeroStat()
    {
        scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Left,
            Util.NSL("3성 영혼은 3성 영웅을 재료로 했을 때보다 훨씬 많은 경험치를 제공합니다. 열심히 영혼을 모아 영웅들을 레벨업해보세요!",
            "일본: ★3 소울은 ★3 HERO을 재료로 했을 때 보다 훨씬 많은 경험치를 얻을 수 있습니다. 열심히 소울을 모아, 점차 HERO을 레벨 업시켜 보세요! "));

        // Highlights a wide area over the hero stats while the explanation stays open; a click
        // there moves on to the back step.
        ShowSelectBox(0, 170, 378, 124, gameObject, "Tutorial_HeroExp2__Show_BackButton", true);
    }

    void Tutorial_HeroExp2__Show_BackButton()
    {
        scriptUITutorialTextBoxMgr.Close();

        ShowSelectBox(274, 488, 100, 100, gameObject, "Tutorial_HeroExp2__Click_BackButton");
    }

    void Tutorial_HeroExp2__Click_BackButton()
    {
        scriptUITutorialTextBoxMgr.Close();

        // Closes the hero panel through its own manager, whereas the tower sequence closes through
        // the main scene manager.
        P3GlobalDatas.scriptPanelMainHeroMgr.SendMessage("OnClicked_ClosePanel", SendMessageOptions.RequireReceiver);

        Invoke("Tutorial_HeroExp2__Return_MainScene", 0.5f);
    }

    void Tutorial_HeroExp2__Return_MainScene()
    {
        // 다음 튜토리얼 체크
        CheckAndShowTutorial(eTutorialType.Reward10, null, null);
    }

    /*
    -----------------------------------------------------------
    eTutorialType.Reward10 (74) 보상 : 

    title : 튜토리얼 완료
    content : 튜토리얼 보상이 지급되었습니다.
	        우편함을 확인해주세요.
    -----------------------------------------------------------
    */
    void Tutorial_Reward10()
    {
        // There are two ways the reward is granted. With a server, the request is sent and the
        // rest waits for the registered continuation. Without one, the reward is built locally and
        // the continuation is called directly.
        if (P3GlobalDatas.bUseServer)
        {
            // Registered before the request is sent, so the continuation already exists when the
            // reward step is resumed.
            SetTutorialContinueInfo(gameObject, "Tutorial_Reward10__Continue_Complete");

            _networkMgr.controller.ReqTutorialReward(1399);
        }
        else
        {
            // 편지
            P3Letter letter = new P3Letter();
            // Post-increment gives the letter the current counter value and then advances the
            // counter. For example, a counter of 42 gives the letter SN 42 and leaves 43 for the
            // next object.
            letter.iLetterSN = P3GameMgr.Instance.iNextNewSN++;
            letter.iSendUserSN = 0;
            letter.strSendUserName = Util.NSL("도우미 올리브", string.Empty);
            letter.strMessage = Util.NSL("튜토리얼 보상", string.Empty);
            letter.letterAttachType = eLetterAttachType.Gold;
            letter.iLetterAttachType2 = 0;
            // The offline letter carries a gold attachment of 1500 with a secondary attach type of
            // 0.
            letter.iLetterAttachValue = 1500;
            // The deletion time is three days after the local clock at the moment the reward is
            // granted.
            letter.dtDeleteTime = DateTime.Now.AddDays(3d);
            P3GameMgr.Instance.letterBoxMgr.AddLetter(letter);
            // The new-letter count is raised here alongside AddLetter.
            P3GameMgr.Instance.letterBoxMgr.iTotalNewLetterCount++;
            
            // Offline, the flag is set locally only, without the server send that other steps use.
            P3TutorialMgr.SetTutorialTypeFlag(eTutorialType.Reward10);

            // Called directly because there is no server reply to wait for.
            Tutorial_Reward10__Continue_Complete();
        }
    }

    void Tutorial_Reward10__Continue_Complete()
    {
        // Letter display is refreshed before the completion message appears.
        P3GlobalDatas.UpdateLetter();

        // The message box calls Tutorial_Reward10__Complete on this object as its callback.
        SystemMsgMgr.Instance.ShowMessage(Util.NSL("튜토리얼 완료", string.Empty),
                                          Util.NSL("튜토리얼 보상이 지급되었습니다.\n우편함을 확인해주세요", string.Empty),
                                          gameObject, "Tutorial_Reward10__Complete");
    }

    void Tutorial_Reward10__Complete()
    {
        SystemMsgMgr.Instance.CloseMessage();
        // The message is closed first and then the tutorial; no further tutorial is started from
        // this chain.
        CloseTutorial();
    }


    /*
    -----------------------------------------------------------
    eTutorialType.ElementTower_Open (78) 주간던전 완료 후 정수던전 열림
    -----------------------------------------------------------
    */
    void Tutorial_ElementTower_Open()
    {
        // Unlike the weekly sequences there is no tab check, so any tower tab goes straight to the
        // reveal step.
        if (P3GlobalDatas.scriptMainSceneMgr.currentMainSceneMode == eMainMode.Tower)
        {
            Tutorial_ElementTower_Open__Open();
        }
        else
        {
            scriptUITutorialTextBoxMgr.Close();

            ShowSelectBox(-235, -450, 200, 100, gameObject, "Tutorial_ElementTower_Open__Click_Tower");
        }
    }

    void Tutorial_ElementTower_Open__Click_Tower()
    {
        P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_MenuButton_Tower", SendMessageOptions.RequireReceiver);

        Invoke("Tutorial_ElementTower_Open__Open", 0.5f);
    }

    void Tutorial_ElementTower_Open__Open()
    {
        scriptUITutorialTextBoxMgr.Close();

        // The reveal effect is placed on tab button 7 of the tower panel.
        GameObject objTab = P3GlobalDatas.scriptPanelTowerMgr.aButtonTabs[7].gameObject;
        // The pooled effect is parented to the tab's parent, so the tab's local position can be
        // reused directly.
        GameObject objFx = MemoryPool.instance.AddObject("fx_new/ui_pop", objTab.transform.parent);
        // The effect keeps the tab's x and y, with z reduced by 100 to offset it along the depth
        // axis.
        objFx.transform.localPosition = new Vector3(objTab.transform.localPosition.x, objTab.transform.localPosition.y, objTab.transform.localPosition.z - 100.0f);

        // Short delay before the flag is set and the tab is highlighted.
        Invoke("Tutorial_ElementTower_Open__Show_TabButton", 0.1f);
    }

    void Tutorial_ElementTower_Open__Show_TabButton()
    {
        // The flag is recorded before UpdateTabButtons, so the tab refresh runs after the open
        // state is stored.
        SetTutorialTypeFlagAndSendToServer(eTutorialType.ElementTower_Open);

        P3GlobalDatas.scriptPanelTowerMgr.SendMessage("UpdateTabButtons", SendMessageOptions.RequireReceiver);

        scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Right,
            Util.NSL("정수 던전 1층이 열렸습니다.",
                     "일본: 오브 던전 1 층이 개방되었습니다!"));
        ShowSelectBox(135, 482, 130, 96, gameObject, "Tutorial_ElementTower_Open__Click_TabButton", true);
    }

    void Tutorial_ElementTower_Open__Click_TabButton()
    {
        scriptUITutorialTextBoxMgr.Close();

        // Tab 4 is clicked here, whereas the weekly sequences click tab 3.
        P3GlobalDatas.scriptPanelTowerMgr.SendMessage("OnClicked_TabButton_4", SendMessageOptions.RequireReceiver);

        Invoke("Tutorial_ElementTower_Open__ShowExplain", 0.5f);
    }

    void Tutorial_ElementTower_Open__ShowExplain()
    {
        scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Right,
            Util.NSL("정수던전에서는 새로운 영웅을 소환할 때 사용되는 정수를 획득할 수 있지만 같은 속성의 영웅들만 입장할 수 있어요.",
            "일본: 오브 던전에서는 새로운 HERO을 소환 할 때 필요한 오브를 획득할 수 있습니다. 던전과 같은 속성의 HERO밖에 입장 할 수 없기 때문에 주의가 필요 해요. "));
        // A large box with false as its last argument, while the neighbouring steps pass true;
        // clicking it moves on to the next explanation.
        ShowSelectBox(0, 0, 1100, 1300, gameObject, "Tutorial_ElementTower_Open__ShowExplain2", false);
    }

    void Tutorial_ElementTower_Open__ShowExplain2()
    {
        scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Right,
            Util.NSL("정수던전은 월요일부터 토요일까지 불-물-나무-바람-어둠-빛 순서로 열리고, 일요일에는 모든 속성이 열리니 참고하세요.",
            "일본: 오브 던전에서는 월요일부터 토요일까지 불 ⇒ 물 ⇒ 나무 ⇒ 바람 ⇒ 어둠 ⇒ 빛의 순서로 속성이 변경됩니다. "));
            
        ShowSelectBox(0, 312, 150, 150, gameObject, "Tutorial_ElementTower_Open__ShowExplain2_001", true);
    }

    void Tutorial_ElementTower_Open__ShowExplain2_001()
    {
        scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Right,
           Util.NSL("아, 덧붙여서 일요일은 모든 속성이 OK가 되요.", string.Empty));
        // Same box as the previous step, so the player clicks through two explanation texts on one
        // highlight.
        ShowSelectBox(0, 312, 150, 150, gameObject, "Tutorial_ElementTower_Open__ShowExplain3", true);
    }

    void Tutorial_ElementTower_Open__ShowExplain3()
    {
        scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Right,
            Util.NSL("같은 속성의 영웅 4명으로 파티를 구성하였다면 해당 속성 요일에 꼭 도전해보세요!",
            "일본: 던전의 속성과 같은 속성의 HERO 4명으로 파티를 구성하여, 꼭 도전 해보세요! "));
        // Large box with the last argument left at its default; clicking it ends the explanations.
        ShowSelectBox(0, 0, 1100, 1300, gameObject, "Tutorial_ShowElementTower__Complete");
    }

    void Tutorial_ShowElementTower__Complete()
    {
        scriptUITutorialTextBoxMgr.Close();

        // Chains into Reward11 instead of closing, so the reward follows right after this
        // sequence.
        CheckAndShowTutorial(eTutorialType.Reward11, null, null);
    }

    /*
    -----------------------------------------------------------
    eTutorialType.Reward11 (79) 보상 : 정수던전 오픈 튜토리얼 보상, 튜토리얼 완료 후 바로 뜸
    -----------------------------------------------------------
    */
    void Tutorial_Reward11()
    {
        // Same two-path reward flow as Reward10, with its own request value and flag.
        if (P3GlobalDatas.bUseServer)
        {
            SetTutorialContinueInfo(gameObject, "Tutorial_Reward11__Continue_Complete");

            _networkMgr.controller.ReqTutorialReward(1499);
        }
        else
        {
            // 편지
            P3Letter letter = new P3Letter();
            // Same SN allocation as Reward10: the letter takes the current counter and the counter
            // moves on by one.
            letter.iLetterSN = P3GameMgr.Instance.iNextNewSN++;
            letter.iSendUserSN = 0;
            letter.strSendUserName = Util.NSL("도우미 올리브", string.Empty);
            letter.strMessage = Util.NSL("튜토리얼 보상", string.Empty);
            letter.letterAttachType = eLetterAttachType.Gold;
            letter.iLetterAttachType2 = 0;
            letter.iLetterAttachValue = 1500;
            letter.dtDeleteTime = DateTime.Now.AddDays(3d);
            P3GameMgr.Instance.letterBoxMgr.AddLetter(letter);
            P3GameMgr.Instance.letterBoxMgr.iTotalNewLetterCount++;
            
            // Offline, the flag is set locally only, as in Reward10.
            P3TutorialMgr.SetTutorialTypeFlag(eTutorialType.Reward11);

            Tutorial_Reward11__Continue_Complete();
        }
    }

    void Tutorial_Reward11__Continue_Complete()
    {
        P3GlobalDatas.UpdateLetter();

        SystemMsgMgr.Instance.ShowMessage(Util.NSL("튜토리얼 완료", string.Empty),
                                          Util.NSL("튜토리얼 보상이 지급되었습니다.\n우편함을 확인해주세요", string.Empty),
                                          gameObject, "Tutorial_Reward11__Complete");
    }

    void Tutorial_Reward11__Complete()
    {
        SystemMsgMgr.Instance.CloseMessage();
        // Ends the chain; no later tutorial is started from here.
        CloseTutorial();
    }


    /*
    -----------------------------------------------------------
    eTutorialType.WaveDungeon_Open (80) 정수던전 완료 후 심연 열림
    -----------------------------------------------------------
    */
    void Tutorial_WaveDungeon_Open()
    {
        // The flag is set at the very start, so the wave dungeon counts as opened even before the
        // explanations are clicked through.
        SetTutorialTypeFlagAndSendToServer(eTutorialType.WaveDungeon_Open);

        // Refreshes the main room's top info after the flag is set.
        P3GlobalDatas.scriptUIMainRoomTopInfoMgr.UpdateWaveInfo();

        scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Right,
            Util.NSL("심연의 던전이 열렸습니다.",
                     "일본: 어비스 던전이 개방되었습니다!"));
        // A large opening box; each following step reuses one smaller box and advances on click.
        ShowSelectBox(0, 0, 1100, 1300, gameObject, "Tutorial_WaveDungeon_Open__Show1", true);
    }

    void Tutorial_WaveDungeon_Open__Show1()
    {
        scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Right,
            Util.NSL("심연의 던전에서는 계속 몰려오는 적들과 전투를 진행하게 됩니다.",
            "일본: 어비스 던전은 계속해서 밀려 오는 적을 무조건 계속 쓰러 뜨려가는, 매우 흥미로운 던전입니다! "));
        ShowSelectBox(250, 220, 180, 140, gameObject, "Tutorial_WaveDungeon_Open__Show2", true);
    }

    void Tutorial_WaveDungeon_Open__Show2()
    {
        scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Right,
           Util.NSL("얼마나 많은 적들에게 승리했는지에 따라 보상이 결정됩니다.",
           "일본: 얼마나 많은 적을 쓰러 뜨렸는지로 보상이 결정되므로 기합을 넣고 싸워 주세요! "));
        ShowSelectBox(250, 220, 180, 140, gameObject, "Tutorial_WaveDungeon_Open__Show3", true);
    }

    void Tutorial_WaveDungeon_Open__Show3()
    {
        scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Right,
            Util.NSL("심연의 던전은 1일 2회 플레이할 수 있습니다.",
            "일본: 아, 어비스 던전은 1일 2회 플레이 할 수 있어요. 그럼, 열심히 해보세요! "));
        ShowSelectBox(250, 220, 180, 140, gameObject, "Tutorial_WaveDungeon_Open__Complete", true);
    }

    void Tutorial_WaveDungeon_Open__Complete()
    {
        scriptUITutorialTextBoxMgr.Close();

        // Ends without chaining to another tutorial.
        CloseTutorial();
    }

    /*
    -----------------------------------------------------------
    eTutorialType.GiantBoss_Open (84) 심연던전 완료 후 거대보스 전투 오픈
    -----------------------------------------------------------
    */
    void Tutorial_GiantBoss_Open()
    {
        // Same order as the wave dungeon: flag first, then the giant boss info refresh, then a
        // chain of explanation boxes.
        SetTutorialTypeFlagAndSendToServer(eTutorialType.GiantBoss_Open);

        P3GlobalDatas.scriptUIMainRoomTopInfoMgr.UpdateGiantBossInfo();

        scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Left,
            Util.NSL("거대 보스 전투가 열렸습니다.",
                     "일본: 우와아! 거대한 몬스터가 갑자기 진격해 왔습니다! ! 진격의 거 …이 라고, 이것은 큰일 입니다! "));
        // The text box sits on the left throughout this sequence, while the wave dungeon sequence
        // uses the right.
        ShowSelectBox(0, 0, 1100, 1300, gameObject, "Tutorial_GiantBoss_Open001", true);
    }

    void Tutorial_GiantBoss_Open001()
    {
        scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Left,
            Util.NSL("점점 진격 해 오는 거대한 몬스터를 구축! 구추욱! 구축합니다!!", string.Empty));

        ShowSelectBox(0, 0, 1100, 1300, gameObject, "Tutorial_GiantBoss_Open__Show1", true);
    }

    void Tutorial_GiantBoss_Open__Show1()
    {
        scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Left,
            Util.NSL("거대보스 전투는 2주간 진행하는 이벤트 던전입니다.",
            "일본: 앗! 미안 해요 ... 흥분해 버렸네요! 분명히 이 거대한 몬스터의 진격은 2주간 진행되는 이벤트 던전 같습니다! "));
        // From here each step reuses one box, and every click advances to the next explanation.
        ShowSelectBox(250, 360, 180, 140, gameObject, "Tutorial_GiantBoss_Open__Show2", true);
    }

    void Tutorial_GiantBoss_Open__Show2()
    {
        scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Left,
           Util.NSL("거대보스를 한번 섬멸하면 더 강한 거대보스가 등장하게 됩니다.",
            "일본: 게다가! 이 거대한 괴물 ... 퇴치 할 때마다 더욱 강한 거대 몬스터가 등장하는 것 같습니다! ! "));
        ShowSelectBox(250, 360, 180, 140, gameObject, "Tutorial_GiantBoss_Open__Show2_001", true);
    }

    void Tutorial_GiantBoss_Open__Show2_001()
    {
        scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Left,
           Util.NSL("즉, 2주 동안 이 거대한 더 진격은 멈추지 않고, 무한 진격이 계속 될 것입니다! 영화나 만화처럼 진짜 위험하네요!",
           string.Empty));
        ShowSelectBox(250, 360, 180, 140, gameObject, "Tutorial_GiantBoss_Open__Show3", true);
    }

    void Tutorial_GiantBoss_Open__Show3()
    {
        scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Left,
            Util.NSL("강한 거대보스를 처치할수록 2주 뒤 더 좋은 보상을 획득할 수 있습니다.",
            "일본: 그리고 ... 흐 음 ... 더 강한 거대 몬스터를 퇴치하면 할수록 2주 후에 더 좋은 보상을 획득 할 수 있는 것 같네요. "));
        ShowSelectBox(250, 360, 180, 140, gameObject, "Tutorial_GiantBoss_Open__Show4", true);
    }

    void Tutorial_GiantBoss_Open__Show4()
    {
        scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Left,
            Util.NSL("거대보스 전투는 6시간마다 진행할 수 있습니다.",
            "아, 이 거대한 괴물의 진격은 6시간 마다 할 수 있는 것 같아요. 열심히 해서 점차 구축해 나갑시다! "));
        ShowSelectBox(250, 360, 180, 140, gameObject, "Tutorial_GiantBoss_Open__Complete", true);
    }

    void Tutorial_GiantBoss_Open__Complete()
    {
        scriptUITutorialTextBoxMgr.Close();

        // Ends without chaining to another tutorial.
        CloseTutorial();
    }


    /*
    -----------------------------------------------------------
    eTutorialType.WantedMon_Open (87) 거대보스 완료 후 현상수배 오픈
    -----------------------------------------------------------
    */
    void Tutorial_WantedMon_Open()
    {
        // Starts with a button box rather than a select box; its EventDelegate targets this
        // component by method name and leads to the menu step.
        scriptUITutorialButtonBoxMgr.Init(Util.NSL("현상 수배", string.Empty),
            Util.NSL("같은 특성의 영웅으로 진화시킬 때 필요한 에테르를 얻을 수 있는 현상수배가 오픈되었습니다.", 
            "일본: 아! 토끼단이 개방 된 것 같습니다! 여기에서는 HERO를 같은 특성인 채로 진화 시키는 에테르가 획득 되요."),
            null, null, new EventDelegate(this, "Tutorial_WantedMonOpen__Show_WantedmonMenu"));
    }

    void Tutorial_WantedMonOpen__Show_WantedmonMenu()
    {
        scriptUITutorialButtonBoxMgr.Close();

        // Highlights the menu button whose click sends OnClicked_MenuButton_TowerSuperBoss.
        ShowSelectBox(0, -570, 140, 130, gameObject, "Tutorial_WantedMonOpen__Click_WantedmonMenu");
    }

    void Tutorial_WantedMonOpen__Click_WantedmonMenu()
    {
        // The wanted panel is opened through the main scene manager, and the next step follows
        // after half a second.
        P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_MenuButton_TowerSuperBoss", SendMessageOptions.RequireReceiver);

        Invoke("Tutorial_WantedMonOpen__Show_WantedmonKey", 0.5f);
    }

    void Tutorial_WantedMonOpen__Show_WantedmonKey()
    {
        scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Right,
            Util.NSL("현상수배는 하루에 3번 무료로 도전할 수 있어요. 전투화면 맨 윗줄 현상수배범이 3명의 몬스터와 함께 등장해요.",
                     "일본: 토끼단은 하루에 3 회 무료로 도전 할 수 있어요. 참고로, 토끼단 무리는 3마리의 단원과 함께 등장하므로 주의 하세요. "));
        ShowSelectBox(-166, 256, 120, 80, gameObject, "Tutorial_WantedMonOpen__Show_WantedmonKey2", true);
    }

    void Tutorial_WantedMonOpen__Show_WantedmonKey2()
    {
        scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Right,
            Util.NSL("단, 매일 초기화되니 3번 안에 잡을 수 있는 난이도에 도전하는 것이 좋겠죠? 가장 약한 2성 현상수배범을 공격해보세요.",
            "일본: 토끼 단은 매일 초기화되므로 세 번 이내에 퇴치 할 수 있는 난이도에 도전하면 좋겠어요. 그럼, 가장 약한 ★2 토끼단을 공격 해 봅시다. "));
        // Same box as the previous step, so both explanation texts share one highlight.
        ShowSelectBox(-166, 256, 120, 80, gameObject, "Tutorial_WantedMonOpen__Show_Wantedmon1", true);
    }

    void Tutorial_WantedMonOpen__Show_Wantedmon1()
    {
        // The text box is closed so only the target highlight remains.
        scriptUITutorialTextBoxMgr.Close();

        ShowSelectBox(-266, -134, 140, 100, gameObject, "Tutorial_WantedMonOpen__Click_Wantedmon1", true);
    }

    void Tutorial_WantedMonOpen__Click_Wantedmon1()
    {
        // The panel is told to start the tutorial attack first; only then is the flag saved and
        // the tutorial closed, so the flag is recorded at the last step of the sequence.
        P3GlobalDatas.scriptPanelWantedMonMgr.SendMessage("OnClicked_GoByTutorial", SendMessageOptions.RequireReceiver);

        SetTutorialTypeFlagAndSendToServer(eTutorialType.WantedMon_Open);

        CloseTutorial();
    }
}
