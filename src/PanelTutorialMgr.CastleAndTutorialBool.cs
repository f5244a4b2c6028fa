/*
 * Runs the tail of the main tutorial chain, the element-balance warning and the optional "bool"
 * tutorials on one panel. Each step draws a text box or button box plus a select box, and names
 * the next method on gameObject to call when it is tapped, so a sequence advances one handler at a
 * time. CheckAndShowTutorialsWhenEnterMainScene and CheckAndShowTutorialBool decide which flow may
 * start. CloseTutorial is the shared exit: it resets currTutorialType, currTutorialBoolType and
 * isRunning, hides the panel and fires the caller's stored callback. The bool tutorials store
 * their chosen character, party and slot on Instance for the step methods that follow.
 */
using UnityEngine;

public partial class PanelTutorialMgr : MonoBehaviour
{
    #region Tutorial_WantedMon_Complete
    /// <summary>
    /// Shows one text box and waits for a tap on the large select box. The WantedMon_Complete flag
    /// is saved only in the completion step, so it is not recorded until the player taps.
    /// </summary>
    private void Tutorial_WantedMon_Complete()
    {
        scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Right,
            Util.NSL("현상수배는 도전에 실패해도 현상수배범의 체력은 5%만 회복되니 3번 안에만 전멸시키면 됩니다. 매일매일 잊지말고 도전해보세요.", "일본: 만약 도전에 실패하더라도 토끼의 체력은 5% 밖에 회복되지 않기 때문에, 세 번 이내에 전멸 시킬 가능성은 충분히 있습니다! 매일 잊지 말고 도전 해보세요! "));

        // The 1100 by 1300 box centred at 0,0 gives a large tap area, and the string names the
        // method invoked on gameObject when it is tapped.
        ShowSelectBox(0, 0, 1100, 1300, gameObject, "Tutorial_WantedMon_Complete__Complete");
    }
    /// <summary>
    /// Closes the text box, saves the flag to the server, then calls CloseTutorial, which also
    /// fires any stored _targetObject callback.
    /// </summary>
    private void Tutorial_WantedMon_Complete__Complete()
    {
        scriptUITutorialTextBoxMgr.Close();
        SetTutorialTypeFlagAndSendToServer(eTutorialType.WantedMon_Complete);
        CloseTutorial();
    }
    #endregion

    #region Tutorial_DevilCastle_Open
    /// <summary>
    /// Unlike WantedMon_Complete, the DevilCastle_Open flag is saved before any step is shown, so
    /// it is recorded even if the later steps never finish.
    /// </summary>
    private void Tutorial_DevilCastle_Open()
    {
        SetTutorialTypeFlagAndSendToServer(eTutorialType.DevilCastle_Open);

        // Refreshes the wave info on the main room top bar before the text box appears.
        P3GlobalDatas.scriptUIMainRoomTopInfoMgr.UpdateWaveInfo();
        scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Right,
            Util.NSL("마왕성이 오픈되었습니다.", "일본: 마왕의 탑이 개방되었습니다!"));

        // Flow: text box, then a small select box, then a button box whose button leads to the
        // completion step.
        ShowSelectBox(0, 0, 1100, 1300, gameObject, "Tutorial_DevilCastle_Open__Show1");
    }
    private void Tutorial_DevilCastle_Open__Show1()
    {
        scriptUITutorialTextBoxMgr.Close();

        // Second step: a 200 by 100 select box placed 450 units below centre. Tapping it opens the
        // button box.
        ShowSelectBox(0, -450, 200, 100, gameObject, "Tutorial_DevilCastle_Open__Show2");
    }
    private void Tutorial_DevilCastle_Open__Show2()
    {
        // The title and description go to the button box, the two nulls leave those slots empty,
        // and only the final EventDelegate is wired, to the completion step.
        scriptUITutorialButtonBoxMgr.Init(Util.NSL("마왕성", string.Empty), Util.NSL("마왕성을 가동해 골드와 강화석을 획득할 수 있습니다. 그리고 마왕성 가동중에는 다른 마왕성을 공격해 생산해놓은 골드를 약탈할 수 있습니다.", "일본: 마왕의 탑을 기동하면 골드와 강화석을 획득 할 수 있습니다. 또한 마왕의 탑 기동중에는 다른 마왕의 탑을 공격하여 골드를 약탈 할 수 도 있어요. "), null, null, new EventDelegate(this, "Tutorial_DevilCastle_Open__Complete"));
    }
    /// <summary>
    /// CloseTutorial runs before Tutorial_All__Complete, so any stored callback fires before the
    /// _End flag is sent.
    /// </summary>
    private void Tutorial_DevilCastle_Open__Complete()
    {
        scriptUITutorialButtonBoxMgr.Close();
        CloseTutorial();
        Tutorial_All__Complete();
    }
    /// <summary>
    /// _End is the value CheckAndShowTutorialsWhenEnterMainScene compares against. Once the stored
    /// flag reaches it, that method returns false at once.
    /// </summary>
    private void Tutorial_All__Complete()
    {
        SetTutorialTypeFlagAndSendToServer(eTutorialType._End);
    }
    #endregion

    /// <summary>
    /// Message-box button handler. It closes the current system message but does not end the
    /// tutorial.
    /// </summary>
    private void OnClicked_CloseMessage()
    {
        SystemMsgMgr.Instance.CloseMessage();
    }

    /// <summary>
    /// Shared exit for every tutorial flow. It clears state first and fires the stored callback
    /// last.
    /// </summary>
    private void CloseTutorial()
    {
        // Resetting both kinds to _None and clearing isRunning lets the element warning and later
        // tutorials start again, because they return early while isRunning is true.
        currTutorialType = eTutorialType._None;
        currTutorialBoolType = eTutorialBoolType._None;
        isRunning = false;

        HideTutorialRunning();
        HideTutorialSkipButton();
        HideSelectBox();
        SystemMsgMgr.Instance.CloseMessage();

        // goPanel is nulled after Destroy, so a second CloseTutorial call skips the Destroy.
        if (goPanel != null)
        {
            Destroy(goPanel);
            goPanel = null;
        }

        if (P3GlobalDatas.scriptMainSceneMgr != null)
        {
            // With DontRequireReceiver, Unity's SendMessage does not error if the scene manager
            // has no RequestNewEventCount method.
            P3GlobalDatas.scriptMainSceneMgr.SendMessage("RequestNewEventCount", SendMessageOptions.DontRequireReceiver);
        }

        // The panel is deactivated here, which is why CheckAndShowTutorialBool and
        // ShowPartyMemberElementWarnning reactivate it before showing anything.
        if (gameObject.activeSelf)
        {
            gameObject.SetActive(false);
        }
        // The callback runs after isRunning is cleared and the object is inactive, so the receiver
        // may start another tutorial. It is skipped unless both the object and the method name
        // were supplied.
        if (_targetObject != null && _targetFunc != null)
        {
            _targetObject.SendMessage(_targetFunc, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Walks the main tutorial types in a fixed order and starts at most one of them per call. It
    /// returns true as soon as CheckAndShowTutorial accepts a type, and false if everything is done
    /// or nothing qualifies.
    /// </summary>
    public static bool CheckAndShowTutorialsWhenEnterMainScene()
    {
        // 모든 튜토리얼이 완료 되었는지?
        if (P3TutorialMgr.GetTutotialTypeFlag() >= eTutorialType._End)
        {
            return false;
        }
        // The nickname tutorial is tried before the floor checks, so it does not depend on
        // progress.
        if (CheckAndShowTutorial(eTutorialType.InputUserNickName))
        {
            return true;
        }

        // The highest cleared floor of the Normal scene type gates every check below. A value
        // under 0 lets none of them through.
        int iClearedMaxFloor = P3GameMgr.Instance.aClearedMaxFloor[(int)eSceneType.Normal];

        // Because && short-circuits, CheckAndShowTutorial is never called for a type whose floor
        // is above iClearedMaxFloor. For example, at iClearedMaxFloor = 3 the checks run from
        // Scenario1_Clear through Reward1, and the first one CheckAndShowTutorial accepts is
        // shown.
        if (iClearedMaxFloor >= 0 && CheckAndShowTutorial(eTutorialType.Scenario1_Clear))
        {
            return true;
        }
        if (iClearedMaxFloor >= 1 && CheckAndShowTutorial(eTutorialType.HeroSummon))
        {
            return true;
        }
        if (iClearedMaxFloor >= 1 && CheckAndShowTutorial(eTutorialType.GetPartyMemberA))
        {
            return true;
        }
        if (iClearedMaxFloor >= 1 && CheckAndShowTutorial(eTutorialType.Scenario2_Clear))
        {
            return true;
        }
        if (iClearedMaxFloor >= 2 && CheckAndShowTutorial(eTutorialType.Scenario2_Complete))
        {
            return true;
        }
        if (iClearedMaxFloor >= 2 && CheckAndShowTutorial(eTutorialType.ChapterReward))
        {
            return true;
        }
        if (iClearedMaxFloor >= 2 && CheckAndShowTutorial(eTutorialType.HeroSummon2))
        {
            return true;
        }
        if (iClearedMaxFloor >= 2 && CheckAndShowTutorial(eTutorialType.GetPartyMemberB))
        {
            return true;
        }
        if (iClearedMaxFloor >= 2 && CheckAndShowTutorial(eTutorialType.Scenario3_Clear))
        {
            return true;
        }
        if (iClearedMaxFloor >= 3 && CheckAndShowTutorial(eTutorialType.Scenario3_Complete))
        {
            return true;
        }
        if (iClearedMaxFloor >= 3 && CheckAndShowTutorial(eTutorialType.HeroExp))
        {
            return true;
        }
        if (iClearedMaxFloor >= 3 && CheckAndShowTutorial(eTutorialType.RecvQuestReward))
        {
            return true;
        }
        if (iClearedMaxFloor >= 3 && CheckAndShowTutorial(eTutorialType.RecvAchievementReward))
        {
            return true;
        }
        if (iClearedMaxFloor >= 3 && CheckAndShowTutorial(eTutorialType.Reward1))
        {
            return true;
        }
        if (iClearedMaxFloor >= 4 && CheckAndShowTutorial(eTutorialType.RecvChapterClear))
        {
            return true;
        }
        if (iClearedMaxFloor >= 4 && CheckAndShowTutorial(eTutorialType.ChangePartyMember))
        {
            return true;
        }
        if (iClearedMaxFloor >= 4 && CheckAndShowTutorial(eTutorialType.PartyFormation))
        {
            return true;
        }
        if (iClearedMaxFloor >= 4 && CheckAndShowTutorial(eTutorialType.Reward2))
        {
            return true;
        }
        if (iClearedMaxFloor >= 5 && CheckAndShowTutorial(eTutorialType.Simulation))
        {
            return true;
        }
        if (iClearedMaxFloor >= 5 && CheckAndShowTutorial(eTutorialType.EliteTower_Open))
        {
            return true;
        }
        if (iClearedMaxFloor >= 5 && CheckAndShowTutorial(eTutorialType.EliteTower1_Clear))
        {
            return true;
        }
        if (iClearedMaxFloor >= 5 && CheckAndShowTutorial(eTutorialType.EliteTower1_Complete))
        {
            return true;
        }
        if (iClearedMaxFloor >= 5 && CheckAndShowTutorial(eTutorialType.ItemEquipForEnchant))
        {
            return true;
        }
        if (iClearedMaxFloor >= 5 && CheckAndShowTutorial(eTutorialType.ItemEnchant1))
        {
            return true;
        }
        if (iClearedMaxFloor >= 5 && CheckAndShowTutorial(eTutorialType.ItemEnchant2))
        {
            return true;
        }
        if (iClearedMaxFloor >= 5 && CheckAndShowTutorial(eTutorialType.Reward3))
        {
            return true;
        }
        if (iClearedMaxFloor >= 7 && CheckAndShowTutorial(eTutorialType.HeroEnchant))
        {
            return true;
        }
        if (iClearedMaxFloor >= 7 && CheckAndShowTutorial(eTutorialType.Reward4))
        {
            return true;
        }
        if (iClearedMaxFloor >= 8 && CheckAndShowTutorial(eTutorialType.SkillEnchant))
        {
            return true;
        }
        if (iClearedMaxFloor >= 8 && CheckAndShowTutorial(eTutorialType.Reward5))
        {
            return true;
        }
        if (iClearedMaxFloor >= 9 && CheckAndShowTutorial(eTutorialType.UserSkill))
        {
            return true;
        }
        if (iClearedMaxFloor >= 9 && CheckAndShowTutorial(eTutorialType.Reward6))
        {
            return true;
        }
        if (iClearedMaxFloor >= 10 && CheckAndShowTutorial(eTutorialType.HeroEvolution1))
        {
            return true;
        }
        if (iClearedMaxFloor >= 10 && CheckAndShowTutorial(eTutorialType.HeroEvolution2))
        {
            return true;
        }
        if (iClearedMaxFloor >= 10 && CheckAndShowTutorial(eTutorialType.PVP))
        {
            return true;
        }
        if (iClearedMaxFloor >= 10 && CheckAndShowTutorial(eTutorialType.PVPComplete))
        {
            return true;
        }
        if (iClearedMaxFloor >= 10 && CheckAndShowTutorial(eTutorialType.Reward7))
        {
            return true;
        }
        if (iClearedMaxFloor >= 11 && CheckAndShowTutorial(eTutorialType.SkillLearn))
        {
            return true;
        }
        if (iClearedMaxFloor >= 11 && CheckAndShowTutorial(eTutorialType.Reward8))
        {
            return true;
        }
        if (iClearedMaxFloor >= 12 && CheckAndShowTutorial(eTutorialType.HeroAwaken))
        {
            return true;
        }
        if (iClearedMaxFloor >= 12 && CheckAndShowTutorial(eTutorialType.Reward9))
        {
            return true;
        }
        if (iClearedMaxFloor >= 13 && CheckAndShowTutorial(eTutorialType.WeekTower_Open))
        {
            return true;
        }
        if (iClearedMaxFloor >= 13 && CheckAndShowTutorial(eTutorialType.WeekTower1_Clear))
        {
            return true;
        }
        if (iClearedMaxFloor >= 13 && CheckAndShowTutorial(eTutorialType.WeekTower1_Complete))
        {
            return true;
        }
        if (iClearedMaxFloor >= 13 && CheckAndShowTutorial(eTutorialType.HeroExp2))
        {
            return true;
        }
        if (iClearedMaxFloor >= 13 && CheckAndShowTutorial(eTutorialType.Reward10))
        {
            return true;
        }
        if (iClearedMaxFloor >= 14 && CheckAndShowTutorial(eTutorialType.ElementTower_Open))
        {
            return true;
        }
        if (iClearedMaxFloor >= 14 && CheckAndShowTutorial(eTutorialType.Reward11))
        {
            return true;
        }
        if (iClearedMaxFloor >= 15 && CheckAndShowTutorial(eTutorialType.WaveDungeon_Open))
        {
            return true;
        }
        // No type is gated on floors 16 to 23, so WantedMon_Open and WantedMon_Complete are the
        // only ones that need floor 24.
        if (iClearedMaxFloor >= 24 && CheckAndShowTutorial(eTutorialType.WantedMon_Open))
        {
            return true;
        }
        if (iClearedMaxFloor >= 24 && CheckAndShowTutorial(eTutorialType.WantedMon_Complete))
        {
            return true;
        }

        // Reached when every eligible type is rejected by CheckAndShowTutorial.
        return false;
    }

    /// <summary>
    /// Checks the current party's elements and shows at most one warning when one of the two
    /// element groups is missing. A missing party, party index 0, a running tutorial or a
    /// memberless party each return without showing anything.
    /// </summary>
    public static void CheckPartyMemberElementWarnning()
    {
        P3PartyMgr partyMgr = P3GameMgr.Instance.partyListMgr.currentPartyMgr;
        if (partyMgr == null) return;
        if (partyMgr.iPartyIndex == 0) return;

        if (isRunning)
        {
            return;
        }

        if (!partyMgr.IsHaveMember())
        {
            return;
        }

        bool bisGroupA = false;
        bool bisGroupB = false;
        // Party slots are 1-based and run through iPartyMemberMax inclusive, so aMembers needs
        // iPartyMemberMax + 1 entries and index 0 is never read.
        for (int i = 1; i <= P3Define.iPartyMemberMax; i++)
        {
            P3Character partyMember = partyMgr.aMembers[i];
            if (partyMember == null) continue;

            // element_type is stored encrypted and is decrypted before the cast. An element
            // outside the six listed cases sets neither flag.
            switch ((eElement)Util.Decrypt(partyMember.tiCharacter.element_type))
            {
                case eElement.Fire:
                case eElement.Wind:
                case eElement.Dark:
                    bisGroupA = true;
                    break;
                case eElement.Water:
                case eElement.Land:
                case eElement.Light:
                    bisGroupB = true;
                    break;
            }
        }

        // If neither group is present, only the group A warning is shown because of the else. For
        // example, a party of Water and Light heroes sets bisGroupB only and triggers the A
        // warning.
        if (!bisGroupA)
        {
            Instance.ShowPartyMemberElementWarnning(true);
        }
        else if (!bisGroupB)
        {
            Instance.ShowPartyMemberElementWarnning(false);
        }
    }

    /// <summary>
    /// Shows the element warning once per group. It uses the text box and select box but does not
    /// set isRunning and does not go through CloseTutorial.
    /// </summary>
    public void ShowPartyMemberElementWarnning(bool isWarnningGroupA)
    {
        if (isRunning)
        {
            return;
        }

        // Each group's b flag acts as a one-shot gate. It is cleared when its warning is shown, so
        // later calls for that group return here unless something sets it again.
        if (isWarnningGroupA && !bShowPartyMemberElementWarnningA)
        {
            return;
        }
        else if (!isWarnningGroupA && !bShowPartyMemberElementWarnningB)
        {
            return;
        }

        // The panel may be inactive after CloseTutorial, so it is activated before the text box is
        // drawn.
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }

        if (isWarnningGroupA)
        {
            bShowPartyMemberElementWarnningA = false;
            scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Left,
                Util.NSL("불, 바람, 어둠 속성의 영웅이 없어 탐험시 공격력 상승 버프를 구할 수 없게 됩니다.", "일본: 불, 바람, 어둠 속성의 HERO가 없기 때문에, 던전 탐색시에 공격력 상승 효과를 얻을 수 없습니다! "));
        }
        else
        {
            bShowPartyMemberElementWarnningB = false;
            scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Left,
                Util.NSL("물, 나무, 빛 속성의 영웅이 없어 탐험시 회복 버프를 구할 수 없게 됩니다.", "일본: 물, 나무, 빛 속성의 HERO가 없기 때문에, 던전 탐색시에 회복의 효과를 얻을 수 없습니다! "));
        }

        // The completion step only closes the text box and hides the panel. No server flag is
        // saved and no stored callback is fired.
        ShowSelectBox(0, 0, 1100, 1300, gameObject, "ShowPartyMemberElementWarnning_Compelete", false);
    }
    /// <summary>
    /// Because this exit does not call CloseTutorial, goPanel, the select box and the tutorial type
    /// fields are left as they were.
    /// </summary>
    private void ShowPartyMemberElementWarnning_Compelete()
    {
        scriptUITutorialTextBoxMgr.Close();

        if (gameObject.activeSelf)
        {
            gameObject.SetActive(false);
        }
    }




    /// <summary>
    /// Decides whether an optional tutorial may start and, for the character-based types, picks the
    /// target hero. It returns true only after ShowTutorialBool has started the flow. The
    /// targetObject and targetFunc callback is kept for CloseTutorial.
    /// </summary>
    public static bool CheckAndShowTutorialBool(eTutorialBoolType tutorialBoolType, GameObject targetObject = null, string targetFunc = null)
    {
        if (P3TutorialMgr.DEFINE_USE_TUTORIAL == false)
        {
            return false;
        }

        if (P3TutorialMgr.TryOpenTutorialBool(tutorialBoolType) == false)
        {
            return false;
        }

        // Some types have extra gates here; types with no case, such as HeroSummonJewel,
        // HeroSummonFree, PPShop and UserSkill, go straight to display once TryOpenTutorialBool
        // passes.
        switch (tutorialBoolType)
        {
            case eTutorialBoolType.HeroExpCompose:
                {
                    // Each character-based type also requires an exact battle navigation count: 2
                    // for HeroExpCompose, 4 for HeroEnchant, 5 for ItemEnchant, 3 for
                    // HeroEvolution and 6 for HeroAwaken.
                    if (P3TutorialMgr.iNaviCountFor_BattleCount != 2) return false;

                    if (P3GameMgr.Instance.partyListMgr.currentPartyMgr == null) return false;

                    P3Character selectCharacter = null;
                    int iSelectPartyMemberIndex = 0;
                    bool bUseEther = false;
                    P3PartyMgr partyMgr = P3GameMgr.Instance.partyListMgr.currentPartyMgr;
                    // First pass: find a party member below max level that has at least two grade
                    // 1 or 2 heroes of type Exp and of the same element among all owned
                    // characters. A pick from this pass sets bUseEther to true.
                    for (int i = 1; i <= P3Define.iPartyMemberMax; i++)
                    {
                        if (partyMgr.aMembers[i] == null) continue;
                        P3Character slotMember = partyMgr.aMembers[i];

                        // 1. 파티영웅 최대 레벨 미달
                        if (slotMember.iLevel >= slotMember.iMaxLevel)
                        {
                            continue;
                        }

                        // 2. (강화) 보유 영웅 재료 부족
                        int iFoundUseHeroCount = 0;
                        // This counts every owned character, including party members, as long as
                        // it has the Exp hero type.
                        foreach (P3Character registeredCharacter in P3GameMgr.Instance.dicCharacters.Values)
                        {
                            if (registeredCharacter.tiCharacter.hero_type == (int)eHeroType.Exp)
                            {
                                if (slotMember.tiCharacter.element_type == registeredCharacter.tiCharacter.element_type)
                                {
                                    if (registeredCharacter.tiCharacter.grade == 1 || registeredCharacter.tiCharacter.grade == 2)
                                    {
                                        iFoundUseHeroCount++;
                                    }
                                }
                            }
                        }

                        // The gold test does not depend on the member. It needs iGold of at least
                        // twice aLEVELUP_GOLD_GRADE[2]; for example, if that entry is 500, at
                        // least 1000 gold is required.
                        if (iFoundUseHeroCount >= 2)
                        {
                            // 4. (레벨업) 골드 부족
                            if (P3GameMgr.Instance.iGold >= P3Constant.aLEVELUP_GOLD_GRADE[2] * 2)
                            {
                                // The strict > keeps the lowest-level candidate. On equal levels
                                // the earlier slot stays selected.
                                if (selectCharacter == null || (selectCharacter != null && selectCharacter.iLevel > slotMember.iLevel))
                                {
                                    selectCharacter = slotMember;
                                    iSelectPartyMemberIndex = i;
                                    bUseEther = true;
                                }
                            }
                        }
                    }

                    // Second pass, run only when the first found nothing. It uses Normal-type
                    // heroes of the same element and grade 1 or 2 as material, and a pick from it
                    // sets bUseEther to false.
                    if (selectCharacter == null)
                    {
                        // 다른 파티의 같은 속성 영웅으로 가능한 레벨업인지 확인
                        for (int i = 1; i <= P3Define.iPartyMemberMax; i++)
                        {
                            if (partyMgr.aMembers[i] == null) continue;
                            P3Character slotMember = partyMgr.aMembers[i];

                            // 1. 파티영웅 최대 레벨 미달
                            if (slotMember.iLevel >= slotMember.iMaxLevel)
                            {
                                continue;
                            }

                            // 2. (강화) 보유 영웅 재료 부족
                            int iFoundUseHeroCount = 0;
                            foreach (P3Character oneCharacter in P3GameMgr.Instance.dicCharacters.Values)
                            {
                                // The member itself is excluded by serial number, so it cannot
                                // count as its own material.
                                if (slotMember.iSN == oneCharacter.iSN) continue;

                                if (oneCharacter.tiCharacter.hero_type == (int)eHeroType.Normal)
                                {
                                    if (slotMember.tiCharacter.element_type == oneCharacter.tiCharacter.element_type)
                                    {
                                        if (oneCharacter.tiCharacter.grade == 1 || oneCharacter.tiCharacter.grade == 2)
                                        {
                                            // Heroes for which IsPartyMember is true are not
                                            // counted, so material is taken only from heroes
                                            // outside parties.
                                            if (!oneCharacter.IsPartyMember())
                                            {
                                                iFoundUseHeroCount++;
                                            }
                                        }
                                    }
                                }
                            }

                            if (iFoundUseHeroCount >= 2)
                            {
                                // 4. (레벨업) 골드 부족
                                if (P3GameMgr.Instance.iGold >= P3Constant.aLEVELUP_GOLD_GRADE[2] * 2)
                                {
                                    if (selectCharacter == null || (selectCharacter != null && selectCharacter.iLevel > slotMember.iLevel))
                                    {
                                        selectCharacter = slotMember;
                                        iSelectPartyMemberIndex = i;
                                        bUseEther = false;
                                    }
                                }
                            }
                        }
                    }

                    if (selectCharacter == null)
                    {
                        return false;
                    }
                    else
                    {
                        // The pick is stored on Instance for TutorialBool_HeroExpCompose, together
                        // with the party index and the slot index.
                        Instance._selectCharacterForHeroCompose = selectCharacter;
                        Instance._iSelectPartyIndexForHeroCompose = partyMgr.iPartyIndex;
                        Instance._iSelectPartyMemberIndexForHeroCompose = iSelectPartyMemberIndex;
                        Instance._bUseEtherForHeroCompose = bUseEther;
                    }
                }
                break;
            case eTutorialBoolType.HeroEnchant:
                {
                    if (P3TutorialMgr.iNaviCountFor_BattleCount != 4) return false;

                    if (P3GameMgr.Instance.partyListMgr.currentPartyMgr == null) return false;

                    P3Character selectCharacter = null;
                    int iSelectPartyMemberIndex = 0;
                    P3TICharacterEnchant tiSelectCharacterEnchant = null;
                    P3PartyMgr partyMgr = P3GameMgr.Instance.partyListMgr.currentPartyMgr;
                    // For each member that CanEnchant allows, scan every enchant table row with
                    // the member's grade and keep one affordable row. The choice prefers a lower
                    // grade, then a lower level.
                    for (int i = 1; i <= P3Define.iPartyMemberMax; i++)
                    {
                        if (partyMgr.aMembers[i] == null) continue;
                        P3Character slotMember = partyMgr.aMembers[i];

                        // 1. 강화 불가능 영웅 또는 최대강화 영웅 Skip
                        if (!slotMember.CanEnchant())
                        {
                            continue;
                        }

                        // 2. 강화 테이블 얻음
                        int iTableCount = P3TableMgr.Instance.GetCount(eTableType.CharacterEnchant);

                        // 3. 강화 가능한 강화 석 찾기
                        P3TICharacterEnchant tiCharacterEnchant = null;
                        int iEnchantStoneGrade = 0;
                        // Table rows are read with ids 1 through GetCount inclusive.
                        for (int j = 1; j <= iTableCount; j++)
                        {
                            tiCharacterEnchant = (P3TICharacterEnchant)P3TableMgr.Instance.GetData(eTableType.CharacterEnchant, j);
                            iEnchantStoneGrade = tiCharacterEnchant.iHeroEnchantStoneGrade;

                            // Costs are looked up at iEnchantLevel + 1, the next enchant level.
                            // For example, a member at enchant level 2 needs
                            // aHeroEnchantStones[row stone grade] of at least the stone count at
                            // index 3, and gold of at least the cost at index 3.
                            if (tiCharacterEnchant.grade == slotMember.tiCharacter.grade)
                            {
                                // 4. 강화석 유무 확인 Skip
                                if (P3GameMgr.Instance.aHeroEnchantStones[iEnchantStoneGrade] < tiCharacterEnchant.aEnchantStoneCountBySourceEnchantLevel[slotMember.iEnchantLevel + 1])
                                {
                                    continue;
                                }

                                // 5. 골드 유무 확인 Skip
                                if (P3GameMgr.Instance.iGold < tiCharacterEnchant.aEnchantCostBySourceEnchantLevel[slotMember.iEnchantLevel + 1])
                                {
                                    continue;
                                }

                                // 6. 선정 조건 (등급 낮은 것 우선, 레벨 낮은 것 우선)
                                if (selectCharacter != null)
                                {
                                    if (selectCharacter.tiCharacter.grade < slotMember.tiCharacter.grade)
                                    {
                                        // A candidate of higher grade than the current pick is
                                        // skipped, and at the same grade a higher-level one is
                                        // skipped, so the lowest grade and then the lowest level wins;
                                        // on a tie of both, the later slot replaces the earlier
                                        // one.
                                        continue;
                                    }
                                    if (selectCharacter.tiCharacter.grade == slotMember.tiCharacter.grade && selectCharacter.iLevel < slotMember.iLevel)
                                    {
                                        continue;
                                    }
                                }

                                // When a later row also matches the member already picked, grade
                                // and level are equal, so that row replaces the earlier one. The
                                // last affordable row for the chosen member is the one kept.
                                selectCharacter = slotMember;
                                iSelectPartyMemberIndex = i;
                                tiSelectCharacterEnchant = tiCharacterEnchant;
                            }
                        }
                    }

                    if (selectCharacter == null)
                    {
                        return false;
                    }
                    else
                    {
                        // These fields carry the pick and its enchant row to
                        // TutorialBool_HeroEnchant.
                        Instance._selectCharacterForHeroEnchant = selectCharacter;
                        Instance._iSelectPartyIndexForHeroEnchant = partyMgr.iPartyIndex;
                        Instance._iSelectPartyMemberIndexForHeroEnchant = iSelectPartyMemberIndex;
                        Instance._tiSelectCharacterEnchantForHeroEnchant = tiSelectCharacterEnchant;
                    }
                }
                break;
            case eTutorialBoolType.ItemEnchant:
                {
                    if (P3TutorialMgr.iNaviCountFor_BattleCount != 5) return false;

                    if (P3GameMgr.Instance.partyListMgr.currentPartyMgr == null) return false;

                    P3PartyMgr partyMgr = P3GameMgr.Instance.partyListMgr.currentPartyMgr;

                    // 장비슬롯 강화 해야하는가 먼저 체크 하기
                    // 한 군데라도 장비가 없다면 스킵
                    for (int i = 1; i <= P3Define.iPartyMemberMax; i++)
                    {
                        if (partyMgr.aMembers[i] == null) continue;
                        P3Character partyMember = partyMgr.aMembers[i];

                        // A locked slot never blocks the check. Any unlocked Ring, Ring2, Earring
                        // or Earring2 slot that is empty on any member cancels the tutorial.
                        if (
                           (!partyMember.aEquipSlotLock[(int)eEquipSlotType.Ring] && partyMember.aEquipSlots[(int)eEquipSlotType.Ring] == null) ||
                           (!partyMember.aEquipSlotLock[(int)eEquipSlotType.Ring2] && partyMember.aEquipSlots[(int)eEquipSlotType.Ring2] == null) ||
                           (!partyMember.aEquipSlotLock[(int)eEquipSlotType.Earring] && partyMember.aEquipSlots[(int)eEquipSlotType.Earring] == null) ||
                           (!partyMember.aEquipSlotLock[(int)eEquipSlotType.Earring2] && partyMember.aEquipSlots[(int)eEquipSlotType.Earring2] == null)
                            )
                        {
                            return false;
                        }
                    }

                    // ProcForNewItemEnchant is called for every member and every one of the four
                    // slots, and the result is read back from _selectCharacterForItemEnchant.
                    for (int i = 1; i <= P3Define.iPartyMemberMax; i++)
                    {
                        if (partyMgr.aMembers[i] == null) continue;
                        P3Character partyMember = partyMgr.aMembers[i];

                        Instance.ProcForNewItemEnchant(partyMgr.iPartyIndex, i, partyMember, eEquipSlotType.Ring);
                        Instance.ProcForNewItemEnchant(partyMgr.iPartyIndex, i, partyMember, eEquipSlotType.Ring2);
                        Instance.ProcForNewItemEnchant(partyMgr.iPartyIndex, i, partyMember, eEquipSlotType.Earring);
                        Instance.ProcForNewItemEnchant(partyMgr.iPartyIndex, i, partyMember, eEquipSlotType.Earring2);
                    }

                    // Success means the calls above left a selected character on Instance.
                    if (Instance._selectCharacterForItemEnchant == null)
                    {
                        return false;
                    }
                }
                break;
            case eTutorialBoolType.HeroEvolution:
                {
                    if (P3TutorialMgr.iNaviCountFor_BattleCount != 3) return false;

                    if (P3GameMgr.Instance.partyListMgr.currentPartyMgr == null) return false;

                    P3PartyMgr partyMgr = P3GameMgr.Instance.partyListMgr.currentPartyMgr;
                    for (int i = 1; i <= P3Define.iPartyMemberMax; i++)
                    {
                        if (partyMgr.aMembers[i] == null) continue;
                        P3Character partyMember = partyMgr.aMembers[i];
                        // Each member is passed to ProcForNewHeroEvolution, and success is judged
                        // by whether _selectCharacterForHeroEvolution ends up set.
                        Instance.ProcForNewHeroEvolution(partyMgr.iPartyIndex, i, partyMember);
                    }

                    if (Instance._selectCharacterForHeroEvolution == null)
                    {
                        return false;
                    }
                }
                break;
            case eTutorialBoolType.HeroAwaken:
                {
                    if (P3TutorialMgr.iNaviCountFor_BattleCount != 6) return false;

                    if (P3GameMgr.Instance.partyListMgr.currentPartyMgr == null) return false;

                    P3PartyMgr partyMgr = P3GameMgr.Instance.partyListMgr.currentPartyMgr;
                    for (int i = 1; i <= P3Define.iPartyMemberMax; i++)
                    {
                        if (partyMgr.aMembers[i] == null) continue;
                        P3Character partyMember = partyMgr.aMembers[i];
                        // Same pattern as evolution: ProcForNewHeroAwaken is called per member,
                        // and _selectCharacterForHeroAwaken decides the result.
                        Instance.ProcForNewHeroAwaken(partyMgr.iPartyIndex, i, partyMember);
                    }

                    if (Instance._selectCharacterForHeroAwaken == null)
                    {
                        return false;
                    }
                }
                break;
            case eTutorialBoolType.WantedMonOpen:
                {
                    return false;
                }
            case eTutorialBoolType.WantedMonOpen2:
                {
                    return false;
                }
        }

        // CloseTutorial leaves the panel inactive, so it is reactivated before the flow starts.
        if (!Instance.gameObject.activeSelf)
        {
            Instance.gameObject.SetActive(true);
        }

        Instance.ShowTutorialBool(tutorialBoolType, targetObject, targetFunc);
        return true;
    }

    /// <summary>
    /// Records the flow being started, marks the panel running and dispatches to the first step for
    /// the type.
    /// </summary>
    private void ShowTutorialBool(eTutorialBoolType tutorialBoolType, GameObject targetObject = null, string targetFunc = null)
    {
        // The callback is stored here and fired by CloseTutorial when the flow ends.
        _targetObject = targetObject;
        _targetFunc = targetFunc;
        currTutorialBoolType = tutorialBoolType;
        Debug.Log(string.Format("ShowTutorialBool : {0}", currTutorialBoolType));

        // isRunning is set before any step runs, so the element warnings are blocked for the rest
        // of the flow.
        isRunning = true;
        ShowTutorialRunning();
        HideTutorialSkipButton();
        HideSelectBox();

        switch (currTutorialBoolType)
        {
            case eTutorialBoolType.HeroSummonJewel:
                TutorialBool_HeroSummonJewel();
                break;
            case eTutorialBoolType.HeroSummonFree:
                TutorialBool_HeroSummonFree();
                break;
            case eTutorialBoolType.PPShop:
                TutorialBool_PPShop();
                break;
            case eTutorialBoolType.UserSkill:
                TutorialBool_UserSkill();
                break;
            case eTutorialBoolType.HeroExpCompose:
                TutorialBool_HeroExpCompose();
                break;
            case eTutorialBoolType.HeroEnchant:
                TutorialBool_HeroEnchant();
                break;
            case eTutorialBoolType.ItemEnchant:
                TutorialBool_ItemEnchant();
                break;
            case eTutorialBoolType.HeroEvolution:
                TutorialBool_HeroEvolution();
                break;
            case eTutorialBoolType.HeroAwaken:
                TutorialBool_HeroAwaken();
                break;
        }
    }

    /// <summary>
    /// Saves the HeroSummonJewel flag first, then asks through a system message whether to open the
    /// summon menu. The second callback name handles the decline button.
    /// </summary>
    void TutorialBool_HeroSummonJewel()
    {
        SetTutorialBoolTypeFlagAndSendToServer(eTutorialBoolType.HeroSummonJewel, true);

        // The jewel cost P3Constant.DEFAULT_JEWEL_COUNT_FOR_SUMMON is inserted into the {0}
        // placeholder of the localized text.
        SystemMsgMgr.Instance.ShowMessage(Util.NSL("알림", string.Empty),
                                                    string.Format(Util.NSL("보석 {0}개를 사용하면 3~6성 영웅을 소환할 수 있습니다.\n\n소환메뉴로 이동하시겠습니까?", string.Empty),
                                                    P3Constant.DEFAULT_JEWEL_COUNT_FOR_SUMMON),
                                                    gameObject, "TutorialBool_HeroSummonJewel__OK", "TutorialBool_CloseMessageAndClose");
    }
    /// <summary>
    /// Closes the message, asks the main scene to open the hero summon menu, then ends the
    /// tutorial.
    /// </summary>
    void TutorialBool_HeroSummonJewel__OK()
    {
        SystemMsgMgr.Instance.CloseMessage();
        P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_MenuButton_HeroSummon", SendMessageOptions.DontRequireReceiver);
        CloseTutorial();
    }


    /// <summary>
    /// Saves the HeroSummonFree flag before anything is shown. The flow then covers the free jewel
    /// summon and the free element summon, skipping whichever is not currently free.
    /// </summary>
    void TutorialBool_HeroSummonFree()
    {
        SetTutorialBoolTypeFlagAndSendToServer(eTutorialBoolType.HeroSummonFree, true);
        scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Right,
            Util.NSL("무료 영웅 소환이 가능합니다.", "일본: 무료로 HERO 소환이 가능 해요!"));

        ShowSelectBox(0, 0, 1100, 1300, gameObject, "TutorialBool_HeroSummonFree__Click_Menu_HeroSummon");
    }
    void TutorialBool_HeroSummonFree__Click_Menu_HeroSummon()
    {
        scriptUITutorialTextBoxMgr.Close();
        P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_MenuButton_HeroSummon", SendMessageOptions.DontRequireReceiver);

        // The next message is scheduled 0.5 seconds later with Invoke, after the summon menu has
        // been requested.
        Invoke("TutorialBool_HeroSummonFree__Show_FreeSummonMsg1", 0.5f);
    }
    /// <summary>
    /// If the free jewel summon is available, the player is walked through it. Otherwise the flow
    /// moves straight to the element summon check.
    /// </summary>
    void TutorialBool_HeroSummonFree__Show_FreeSummonMsg1()
    {
        if (P3GameMgr.Instance.IsFreeSummonByJewel())
        {
            scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Left,
                Util.NSL("48시간마다 1번씩 무료료 보석 소환을 할 수 있어요. 보석을 선택하고 소환 버튼을 눌러보세요.", string.Empty));

            ShowSelectBox(0, 0, 1100, 1300, gameObject, "TutorialBool_HeroSummonFree__Show_FreeJewel");
        }
        else
        {
            TutorialBool_HeroSummonFree__Show_FreeSummonMsg2();
        }
    }
    void TutorialBool_HeroSummonFree__Show_FreeJewel()
    {
        scriptUITutorialTextBoxMgr.Close();

        // Highlights one 120 by 120 box at 202,-122. Tapping it selects element 0 in the summon
        // panel.
        ShowSelectBox(202, -122, 120, 120, gameObject, "TutorialBool_HeroSummonFree__Click_FreeJewel", false);
    }
    void TutorialBool_HeroSummonFree__Click_FreeJewel()
    {
        P3GlobalDatas.scriptPanelHeroSummonMgr.SendMessage("OnClicked_Element0", SendMessageOptions.DontRequireReceiver);
        // Next, the summon button box at 0,-378 is highlighted.
        ShowSelectBox(0, -378, 206, 138, gameObject, "TutorialBool_HeroSummonFree__Click_SummonButton", false);
    }
    void TutorialBool_HeroSummonFree__Click_SummonButton()
    {
        // The continuation is registered before OnClicked_SummonGo is sent, so the next step is
        // known when the summon starts.
        SetTutorialContinueInfo(gameObject, "TutorialBool_HeroSummonFree__Continue_SummonComplete1");
        P3GlobalDatas.scriptPanelHeroSummonMgr.SendMessage("OnClicked_SummonGo", SendMessageOptions.DontRequireReceiver);
    }
    void TutorialBool_HeroSummonFree__Continue_SummonComplete1()
    {
        // After the summon completes, the confirm button box at 0,-408 is highlighted.
        ShowSelectBox(0, -408, 156, 96, gameObject, "TutorialBool_HeroSummonFree__Click_SummonConfirm1", false);
    }
    void TutorialBool_HeroSummonFree__Click_SummonConfirm1()
    {
        P3GlobalDatas.scriptPanelHeroSummonMgr.SendMessage("OnClicked_HeroConfirm", SendMessageOptions.DontRequireReceiver);
        // After confirming, the element summon check runs 0.5 seconds later.
        Invoke("TutorialBool_HeroSummonFree__Show_FreeSummonMsg2", 0.5f);
    }
    /// <summary>
    /// If a free element summon is available, the player is asked to pick one. Otherwise the flow
    /// goes straight to the completion step.
    /// </summary>
    void TutorialBool_HeroSummonFree__Show_FreeSummonMsg2()
    {
        if (P3GameMgr.Instance.IsFreeSummonByElement())
        {
            scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Right,
                Util.NSL("24시간마다 1번씩 무료료 정수 소환을 할 수 있어요. 정수 중 한 가지를 선택하고 소환 버튼을 눌러보세요.", string.Empty));

            ShowSelectBox(0, 0, 1100, 1300, gameObject, "TutorialBool_HeroSummonFree__Show_FreeElement");
        }
        else
        {
            TutorialBool_HeroSummonFree__Complete();
        }
    }
    void TutorialBool_HeroSummonFree__Show_FreeElement()
    {
        scriptUITutorialTextBoxMgr.Close();

        // Six boxes with indices 1 to 6 are shown together in a 3 by 2 grid, each calling its own
        // handler. Box 1 is at -220,-58, box 2 at -82,-58, box 5 at 58,-58, and boxes 4, 3 and 6
        // are in the same columns at y = -202.
        ShowSelectBox(1, -220, -58, 120, 120, gameObject, "TutorialBool_HeroSummonFree__Click_FreeElement1", false);
        ShowSelectBox(2, -82, -58, 120, 120, gameObject, "TutorialBool_HeroSummonFree__Click_FreeElement2", false);
        ShowSelectBox(3, -82, -202, 120, 120, gameObject, "TutorialBool_HeroSummonFree__Click_FreeElement3", false);
        ShowSelectBox(4, -220, -202, 120, 120, gameObject, "TutorialBool_HeroSummonFree__Click_FreeElement4", false);
        ShowSelectBox(5, 58, -58, 120, 120, gameObject, "TutorialBool_HeroSummonFree__Click_FreeElement5", false);
        ShowSelectBox(6, 58, -202, 120, 120, gameObject, "TutorialBool_HeroSummonFree__Click_FreeElement6", false);
    }
    /// <summary>
    /// Each numbered handler forwards its box number to the shared
    /// TutorialBool_HeroSummonFree__Click_FreeElement(int), so box 3 passes 3.
    /// </summary>
    void TutorialBool_HeroSummonFree__Click_FreeElement1()
    {
        TutorialBool_HeroSummonFree__Click_FreeElement(1);
    }
    void TutorialBool_HeroSummonFree__Click_FreeElement2()
    {
        TutorialBool_HeroSummonFree__Click_FreeElement(2);
    }
    void TutorialBool_HeroSummonFree__Click_FreeElement3()
    {
        TutorialBool_HeroSummonFree__Click_FreeElement(3);
    }
    void TutorialBool_HeroSummonFree__Click_FreeElement4()
    {
        TutorialBool_HeroSummonFree__Click_FreeElement(4);
    }
    void TutorialBool_HeroSummonFree__Click_FreeElement5()
    {
        TutorialBool_HeroSummonFree__Click_FreeElement(5);
    }
    void TutorialBool_HeroSummonFree__Click_FreeElement6()
    {
        TutorialBool_HeroSummonFree__Click_FreeElement(6);
    }
}
