/*
 * Offers two tutorial prompts. The first suggests equipping a newly obtained ring or earring on a
 * party member. The second tells the player which story dungeon floor drops a hero enchant stone.
 * It also handles tutorial responses from the server. CheckAndShowTutorial_NewItemEquip runs each
 * pending new item through ProcForNewItemEquip for party slots 1–4, which keeps the single best
 * upgrade in the shared _...ForNewItemEquip fields, and then shows the select box, the item
 * comparison and the button box. The Ok path asks the server to equip and is called back through
 * EquipComplete, while Cancel closes at once; both paths reach ShowTutorial_NewItemEquip__Complete
 * 0.25 s later, which resets the shared fields.
 */
using UnityEngine;
using System.IO;
using ExitGames.Client.Photon;
using dralelor;

public partial class PanelTutorialMgr : MonoBehaviour
{
    /// <summary>
    /// Scores an item by attack plus defense and compares it with the item in one slot. It records
    /// the item as the best suggestion only when its gain beats the best gain stored so far.
    /// Example: new sum 30, current 20, gain 10; a stored best gain of 6 is replaced, a stored best
    /// of 10 is not.
    /// </summary>
    void ProcForNewItemEquip(P3Item checkItem, int iPartyIndex, int iPartyMemberIndex, P3Character partyCharacter, eEquipSlotType equipSlotType)
    {
        if (checkItem == null || partyCharacter == null)
        {
            return;
        }
        
        // A locked slot is never suggested.
        if (partyCharacter.aEquipSlotLock[(int)equipSlotType] == true)
        {
            return;
        }
        
        int iSelectStatSum = checkItem.GetCombatStat(eCombatStatType.Attack) + checkItem.GetCombatStat(eCombatStatType.Defense);
        
        P3Item currItem = partyCharacter.aEquipSlots[(int)equipSlotType];
        int iCurrStatSum = 0;
        // An empty slot counts as 0, so any item whose attack plus defense is positive counts as
        // an upgrade.
        if (currItem != null)
        {
            iCurrStatSum = currItem.GetCombatStat(eCombatStatType.Attack) + currItem.GetCombatStat(eCombatStatType.Defense);
        }
        
        if (iSelectStatSum > iCurrStatSum)
        {
            // The comparison is strict, so on equal gain the earlier candidate is kept.
            if (iSelectStatSum - iCurrStatSum > _iSelectIncreaseStatForNewItemEquip)
            {
                if (_selectCharacterForNewItemEquip != null)
                {
                    // A larger gain still loses when the already chosen character has a higher
                    // grade or a higher level than this one. For the same character both values
                    // match, so the candidate is not rejected.
                    if (_selectCharacterForNewItemEquip.tiCharacter.grade > partyCharacter.tiCharacter.grade ||
                        _selectCharacterForNewItemEquip.iLevel > partyCharacter.iLevel)
                    {
                        return;
                    }
                }
                
                // All fields are written together so they describe one consistent suggestion; the
                // prompt text and the Ok request both read them later.
                _selectCharacterForNewItemEquip = partyCharacter;
                _iSelectPartyIndexForNewItemEquip = iPartyIndex;
                _iSelectPartyMemberIndexForNewItemEquip = iPartyMemberIndex;
                _selectItemForNewItemEquip = checkItem;
                _currentItemForNewItemEquip = currItem;
                _selectEquipSlotTypeNewItemEquip = equipSlotType;
                _iSelectIncreaseStatForNewItemEquip = iSelectStatSum - iCurrStatSum;
            }
        }
    }

    /// <summary>
    /// Returns true only when a prompt was actually shown. The pending new-item list is consumed on
    /// every call that finds it non-empty.
    /// </summary>
    public bool CheckAndShowTutorial_NewItemEquip()
    {
        if (P3TutorialMgr.listNewItem.Count == 0)
        {
            return false;
        }
        
        P3PartyMgr currPartyMgr = P3GameMgr.Instance.partyListMgr.currentPartyMgr;
        foreach (P3Item item in P3TutorialMgr.listNewItem)
        {
            int iSelectStatSum = item.GetCombatStat(eCombatStatType.Attack) + item.GetCombatStat(eCombatStatType.Defense);
            
            // Only member indexes 1 through 4 are checked; index 0 is never examined.
            for (int ii = 1; ii <= 4; ii++)
            {
                if (currPartyMgr.aMembers[ii] == null)
                {
                    continue;
                }
                P3Character partyCharacter = currPartyMgr.aMembers[ii];
                
                // The item type is decrypted before use. Only rings and earrings are considered,
                // and each is tried in both slots of its kind, so a weaker or empty second slot
                // can be picked.
                switch ((eItemType)Util.Decrypt(item.tiItem.item_type))
                {
                case eItemType.Ring:
                    ProcForNewItemEquip(item, currPartyMgr.iPartyIndex, ii, partyCharacter, eEquipSlotType.Ring);
                    ProcForNewItemEquip(item, currPartyMgr.iPartyIndex, ii, partyCharacter, eEquipSlotType.Ring2);
                    break;
                case eItemType.Earring:
                    ProcForNewItemEquip(item, currPartyMgr.iPartyIndex, ii, partyCharacter, eEquipSlotType.Earring);
                    ProcForNewItemEquip(item, currPartyMgr.iPartyIndex, ii, partyCharacter, eEquipSlotType.Earring2);
                    break;
                }
            }
        }
        // The list is cleared whatever the outcome, so the same items are not scanned again on the
        // next call.
        P3TutorialMgr.listNewItem.Clear();
        
        if (_selectItemForNewItemEquip == null)
        {
            return false;
        }
        
        // When the count check fails, nothing is shown, even though the list has already been
        // cleared.
        if (CheckAndInit_CountTutorial("CheckAndShowTutorial_NewItemEquip") == false)
        {
            return false;
        }
        
        // A fixed 146×240 box is shown with no callback and no full-screen touch; it is then moved
        // over the chosen hero.
        ShowSelectBox(0, 0, 146, 240, null, null, false);
        // The party index and member index (1–4) stored by ProcForNewItemEquip select the hero's
        // UI object in the main room.
        _selectUIMainRoomHeroMgrForNewItemEquip = P3GlobalDatas.scriptPanelMainRoomMgr.aScriptUIMainPartyListObjMgr[_iSelectPartyIndexForNewItemEquip].aScriptUIMainRoomHeroMgrs[_iSelectPartyMemberIndexForNewItemEquip];
        _selectUIMainRoomHeroMgrForNewItemEquip.PlayHeroAni("idle_04");
        // The box sits 0.2 world units above the hero.
        SetSelectBoxPosition(_selectUIMainRoomHeroMgrForNewItemEquip.transform.position.x, _selectUIMainRoomHeroMgrForNewItemEquip.transform.position.y + 0.2f);
        
        ShowItemChange(_selectUIMainRoomHeroMgrForNewItemEquip.transform.position.x, _currentItemForNewItemEquip, _selectItemForNewItemEquip);
        
        string strText = string.Empty;
        // Empty slot: every positive stat of the new item is listed.
        if (_currentItemForNewItemEquip == null)
        {
            string strIncreaseStat = string.Empty;
            // Stat types 1 through 7 are cast from the loop index; 0 is skipped.
            for (int ii = 1; ii < 8; ii++)
            {
                int iCombatStat = _selectItemForNewItemEquip.GetCombatStat((eCombatStatType)ii);
                if (iCombatStat > 0)
                {
                    // Builds "Name +N" parts joined by ", ". Here the stat is always positive, so
                    // the sign is always "+".
                    strIncreaseStat += string.Format("{0}{1} {2}{3}",
                                                     (string.IsNullOrEmpty(strIncreaseStat) ? (string.Empty) : (", ")),
                                                     P3String.GetCombatStatTypeName((eCombatStatType)ii),
                                                     (iCombatStat < 0 ? (string.Empty) : ("+")), iCombatStat);
                }
            }
            
            strText = string.Format("{0}\n\n{1}\n({2})",
                                    Util.NSL("장착할 수 있는 장비가 있습니다.\n장비하시겠어요?"),
                                    P3String.GetItemNameFull(_selectItemForNewItemEquip),
                                    strIncreaseStat);
        }
        else
        {
            // Occupied slot: only stats that differ are listed. Example: attack 10→15 gives "+5",
            // defense 5→3 gives "-2" (the minus comes from the number itself), and equal stats are
            // omitted.
            string strIncreaseStat = string.Empty;
            for (int ii = 1; ii < 8; ii++)
            {
                int iCurrCombatStat = _currentItemForNewItemEquip.GetCombatStat((eCombatStatType)ii);
                int iSelCombatStat = _selectItemForNewItemEquip.GetCombatStat((eCombatStatType)ii);
                if (iCurrCombatStat != iSelCombatStat)
                {
                    strIncreaseStat += string.Format("{0}{1} {2}{3}",
                                                     (string.IsNullOrEmpty(strIncreaseStat) ? (string.Empty) : (", ")),
                                                     P3String.GetCombatStatTypeName((eCombatStatType)ii),
                                                     (iSelCombatStat < iCurrCombatStat ? (string.Empty) : ("+")), iSelCombatStat - iCurrCombatStat);
                }
            }
            
            strText = string.Format("{0}\n\n{1} ▶ {2}\n({3})\n({4})",
                                    Util.NSL("더 강한 장비로 교체하시겠어요?"),
                                    P3String.GetItemNameFull(_currentItemForNewItemEquip),
                                    P3String.GetItemNameFull(_selectItemForNewItemEquip),
                                    strIncreaseStat,
                                    Util.NSL("기존 장비는 소멸됩니다"));
        }
        
        // Only the Ok and Cancel buttons are wired; the close button is hidden.
        scriptUITutorialButtonBoxMgr.Init(Util.NSL("새로운 장비 획득"),
                                          strText,
                                          new EventDelegate(this, "ShowTutorial_NewItemEquip__Ok"),
                                          new EventDelegate(this, "ShowTutorial_NewItemEquip__Cancel"),
                                          null);
        return true;
    }

    void ShowTutorial_NewItemEquip__Ok()
    {
        // The candidate fields must stay set until the server reply. EquipComplete is called back
        // by name on this GameObject.
        P3GlobalEventMgr.Instance.NSend_ReqItemEquip(_selectCharacterForNewItemEquip,
                                                     _selectItemForNewItemEquip,
                                                     (int)_selectEquipSlotTypeNewItemEquip,
                                                     this.gameObject, "ShowTutorial_NewItemEquip__EquipComplete");
    }
    
    void ShowTutorial_NewItemEquip__Cancel()
    {
        scriptUITutorialButtonBoxMgr.Close();
        HideItemChange();
        // This delay matches the button box's 0.25 s close tween, so the reset runs after the box
        // has shrunk.
        base.Invoke("ShowTutorial_NewItemEquip__Complete", 0.25f);
    }
    
    void ShowTutorial_NewItemEquip__EquipComplete()
    {
        scriptUITutorialButtonBoxMgr.Close();
        HideItemChange();
        base.Invoke("ShowTutorial_NewItemEquip__Complete", 0.25f);
    }
    
    /// <summary>
    /// Returns the hero to "idle_01" and clears every candidate field, so the next scan starts from
    /// a gain of 0.
    /// </summary>
    void ShowTutorial_NewItemEquip__Complete()
    {
        if (_selectUIMainRoomHeroMgrForNewItemEquip != null)
            _selectUIMainRoomHeroMgrForNewItemEquip.PlayHeroAni("idle_01");
        _selectCharacterForNewItemEquip = null;
        _iSelectPartyIndexForNewItemEquip = 0;
        _iSelectPartyMemberIndexForNewItemEquip = 0;
        _selectItemForNewItemEquip = null;
        _currentItemForNewItemEquip = null;
        _selectEquipSlotTypeNewItemEquip = eEquipSlotType._None;
        _iSelectIncreaseStatForNewItemEquip = 0;
        _selectUIMainRoomHeroMgrForNewItemEquip = null;
        
        TutorialBool_CloseMessageAndClose();
    }

    /// <summary>
    /// Looks up the dungeon row by the floor index stored in P3GlobalDatas; if there is no row,
    /// nothing is shown.
    /// </summary>
    public void ShowTutorial_HeroEnchantStone()
    {
        P3TIDungeon currSearchDungeon = (P3TIDungeon)P3TableMgr.Instance.GetData(eTableType.Dungeon, P3GlobalDatas.currSearchHeroEnchantStoneFloorIndex);
        if (currSearchDungeon == null)
        {
            return;
        }
        
        if (CheckAndInit_CountTutorial("ShowTutorial_HeroEnchantStone") == false)
        {
            return;
        }
        
        // When the cleared floor in aClearedMaxFloor[1] has reached the target floor, Ok and
        // Cancel offer to go there. Otherwise only a close button appears, and it runs the Cancel
        // handler. Example: cleared 12, target 10 gives the move offer.
        if (P3GameMgr.Instance.aClearedMaxFloor[1] >= currSearchDungeon.floor)
        {
            scriptUITutorialButtonBoxMgr.Init(Util.NSL("영웅 강화석 구하기"),
                                              string.Format(Util.NSL("{0}성 영웅 강화석은 스토리 던전 {1}층에서 획득할 수 있습니다.\n\n바로 이동하시겠습니까?"),
                                                            P3GlobalDatas.currSearchHeroEnchantStoneGrade,
                                                            currSearchDungeon.floor),
                                              new EventDelegate(this, "ShowTutorial_HeroEnchantStone__OK"),
                                              new EventDelegate(this, "ShowTutorial_HeroEnchantStone__Cancel"),
                                              null);
        }
        else
        {
            scriptUITutorialButtonBoxMgr.Init(Util.NSL("영웅 강화석 구하기"),
                                              string.Format(Util.NSL("{0}성 영웅 강화석은 스토리 던전 {1}층에서 획득할 수 있습니다.\n\n스토리 던전을 진행해보세요."),
                                                            P3GlobalDatas.currSearchHeroEnchantStoneGrade,
                                                            currSearchDungeon.floor),
                                              null, null,
                                              new EventDelegate(this, "ShowTutorial_HeroEnchantStone__Cancel"));
        }
    }
    
    void ShowTutorial_HeroEnchantStone__OK()
    {
        scriptUITutorialButtonBoxMgr.Close();
        
        // The tower type is set to Normal before the tower menu is opened through SendMessage; if
        // no receiver exists, nothing happens.
        P3GlobalDatas.currTowerType = eTowerType.Normal;
        P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_SubMenuButton_Tower", SendMessageOptions.DontRequireReceiver);
        base.Invoke("ShowTutorial_HeroEnchantStone__Complete", 0.3f);
    }
    
    void ShowTutorial_HeroEnchantStone__Cancel()
    {
        scriptUITutorialButtonBoxMgr.Close();
        
        // Only Cancel clears the search grade and floor index; the Ok path leaves them set.
        P3GlobalDatas.currSearchHeroEnchantStoneGrade = 0;
        P3GlobalDatas.currSearchHeroEnchantStoneFloorIndex = 0;
        base.Invoke("ShowTutorial_HeroEnchantStone__Complete", 0.3f);
    }
    
    void ShowTutorial_HeroEnchantStone__Complete()
    {
        CloseTutorial();
    }
    
    /// <summary>
    /// Parameters[1] holds the payload bytes and Parameters[2] the op code; the casts throw if
    /// either is missing or has the wrong type.
    /// </summary>
    public void RecvEvent(OperationResponse response)
    {
        MemoryStream tempStream = new MemoryStream((byte[])response.Parameters[1]);
        switch ((OpCode)response.Parameters[2])
        {
        case OpCode.RES_TUTORIAL_REWARD:
            {
                ResTutorialReward resTutorialReward = P3ProtoBufSerializer.Deserialize<ResTutorialReward>(tempStream);
                Debug.Log("RES_TUTORIAL_REWARD result =[" + resTutorialReward.result + "]");
                if (resTutorialReward.result == ResTutorialReward.ResultCode.OK)
                {
                    Debug.Log(string.Format("NRecv ResTutorialReward. TutorialFlag:{0}", resTutorialReward.tutorial_seq));
                    
                    eTutorialType tutorialType = (eTutorialType)resTutorialReward.tutorial_seq;
                    // The flag is stored for every successful reply before the continue check
                    // below.
                    P3TutorialMgr.SetTutorialTypeFlag(tutorialType);
                    switch ((eTutorialType)resTutorialReward.tutorial_seq)
                    {
                    case eTutorialType.Reward1:
                    case eTutorialType.Reward2:
                    case eTutorialType.Reward3:
                    case eTutorialType.Reward4:
                    case eTutorialType.Reward5:
                    case eTutorialType.Reward6:
                    case eTutorialType.Reward7:
                    case eTutorialType.Reward8:
                    case eTutorialType.Reward9:
                    case eTutorialType.Reward10:
                    case eTutorialType.Reward11:
                    case eTutorialType.SkillEnchant:
                    case eTutorialType.HeroEnchant:
                    case eTutorialType.ItemEquipForEnchant:
                        // Only these tutorial types resume the tutorial; other successful types
                        // just set the flag.
                        Instance.CallTutorialContinue();
                        break;
                    }
                }
                else
                {
                    // Result codes other than WRONG_USER show "?" as the error detail.
                    string strErrorText = "?";
                    switch (resTutorialReward.result)
                    {
                    case ResTutorialReward.ResultCode.WRONG_USER:
                        strErrorText = Util.NSL("알려지지 않은 문제가 발생했습니다.");
                        break;
                        
                    default:
                        break;
                    }
                    P3GlobalEventMgr.Instance.ShowNetworkErrorMessage(Util.NSL("튜토리얼 진행 요청 실패"), strErrorText);
                }
            }
            break;
        
        case OpCode.RES_TUTORIAL_BOOL_FLAG:
            {
                ResTutorialBoolFlag tutorialBoolFlagResult = P3ProtoBufSerializer.Deserialize<ResTutorialBoolFlag>(tempStream);
                Debug.Log(string.Format("NRecv ResTutorialReward. TutorialBoolFlag:{0}", tutorialBoolFlagResult.flag));
                P3TutorialMgr.NProc_SetTutorialBoolFlag(tutorialBoolFlagResult.flag);
            }
            break;
        
        default:
            {
                // An unknown op code is only logged.
                Debug.Log("Error : Unknown Protocol[" + (int)response.Parameters[2] + "]");
                break;
            }
        }
    }
}
