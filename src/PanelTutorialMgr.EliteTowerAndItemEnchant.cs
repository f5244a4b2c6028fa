/*
 * Walks the player through five chained tutorials: opening the equipment dungeon tab, clearing its
 * first floor, returning after that clear, equipping a ring, and a first enchant. Each step shows
 * helper text and a select box that names the next method as a string. Other steps send a click to
 * a panel by SendMessage and use Invoke with a short delay to reach the next step, so renaming any
 * method breaks the chain without a compile error. Hero choice is stored in shared fields such as
 * _tempCharacterForItemEnchant, _iTempPartyIndex and _iTempPartySlotIndex, and later steps read
 * them back. Each tutorial ends by calling CheckAndShowTutorial for the next type.
 */
using UnityEngine;
using System;

public partial class PanelTutorialMgr : MonoBehaviour {
    // For Equipment Dungeon
	void Tutorial_EliteTower_Open__Open() {
		// hide tutorial text
        scriptUITutorialTextBoxMgr.Close();

        // visual effect
        GameObject tabButtonObj = P3GlobalDatas.scriptPanelTowerMgr.aButtonTabs[ (int)eTowerType.Elite ].gameObject;
        // The pooled "fx_new/ui_pop" effect is parented to the tab button's parent, so the
        // button's localPosition can be copied straight into the effect's local space; only z is
        // shifted by 100.
        GameObject particleObj = MemoryPool.instance.AddObject( "fx_new/ui_pop", tabButtonObj.transform.parent );
        particleObj.transform.localPosition = new Vector3( tabButtonObj.transform.localPosition.x, tabButtonObj.transform.localPosition.y, tabButtonObj.transform.localPosition.z - 100 );

        // show tab button
        Invoke( "Tutorial_EliteTower_Open__Show_TabButton", 0.1f );
    }
    /// <summary>
    /// Runs 0.1 s after the effect spawns. The flag is set and sent before UpdateTabButtons is
    /// sent, so the tab refresh runs after the flag change.
    /// </summary>
    void Tutorial_EliteTower_Open__Show_TabButton() {
		// flag
        SetTutorialTypeFlagAndSendToServer( eTutorialType.EliteTower_Open );

        // refresh tab buttons
		P3GlobalDatas.scriptPanelTowerMgr.SendMessage( "UpdateTabButtons", SendMessageOptions.DontRequireReceiver );

        // show tutorial text
        scriptUITutorialTextBoxMgr.Init( eTutorialHelperType.Standard, eTutorialHelperPosition.Right,
            Util.NSL("장비 던전 1~2층이 열렸습니다.", string.Empty), null );

        // show select box
        ShowSelectBox( -125, 482, 130, 96, gameObject, "Tutorial_EliteTower_Open__Click_TabButton", true );
    }
    /// <summary>
    /// "OnClicked_TabButton_2" is the message used for the elite tab in all three tower flows, and
    /// the select box rectangle (-125, 482, 130, 96) is likewise repeated in each of them, so they
    /// must change together.
    /// </summary>
    void Tutorial_EliteTower_Open__Click_TabButton() {
        // hide tutorial text
        scriptUITutorialTextBoxMgr.Close();

		// click tab button
		P3GlobalDatas.scriptPanelTowerMgr.SendMessage( "OnClicked_TabButton_2", SendMessageOptions.DontRequireReceiver );

        // complete
        Invoke( "Tutorial_EliteTower_Open__Complete", 0.5f );
    }
    /// <summary>
    /// Closing the text box a second time is harmless and guards against text shown during the 0.5
    /// s wait; the flow then hands off to the first-floor tutorial.
    /// </summary>
    void Tutorial_EliteTower_Open__Complete() {
        // hide tutorial text
        scriptUITutorialTextBoxMgr.Close();

        // check next
        CheckAndShowTutorial( eTutorialType.EliteTower1_Clear );
    }

    /// <summary>
    /// Entry point that resumes wherever the player already is: on the elite tab it jumps straight
    /// to the floor step, on another tower tab it starts at the tab button, and outside tower mode
    /// it starts at the tower menu button.
    /// </summary>
    void Tutorial_EliteTower1_Clear() {
        if( P3GlobalDatas.scriptMainSceneMgr.currentMainSceneMode == eMainMode.Tower ) {
			// show tutorial text, select box
            if( P3GlobalDatas.scriptPanelTowerMgr.GetCurrentTabTowerType() == eTowerType.Elite ) {
                Tutorial_EliteTower1_Clear__Show_Floor1();
            } else {
                Tutorial_EliteTower1_Clear__Show_TabButton();
            }
        } else {
            // hide tutorial text
            scriptUITutorialTextBoxMgr.Close();

            // show select box
            ShowSelectBox( -235, -450, 200, 100, gameObject, "Tutorial_EliteTower1_Clear__Click_Tower", false );
        }
    }
    /// <summary>
    /// Waits 0.8 s after opening the tower panel, longer than the 0.5 s the completion flow uses
    /// for the same transition.
    /// </summary>
    void Tutorial_EliteTower1_Clear__Click_Tower() {
        // click menu button
        P3GlobalDatas.scriptMainSceneMgr.SendMessage( "OnClicked_MenuButton_Tower", SendMessageOptions.DontRequireReceiver );

        // show tab button
        Invoke( "Tutorial_EliteTower1_Clear__Show_TabButton", 0.8f );
    }
    void Tutorial_EliteTower1_Clear__Show_TabButton() {
        // show select box
        ShowSelectBox( -125, 482, 130, 96, gameObject, "Tutorial_EliteTower1_Clear__Click_TabButton", true );
    }
    void Tutorial_EliteTower1_Clear__Click_TabButton() {
        // hide tutorial text
        scriptUITutorialTextBoxMgr.Close();

		// click tab button
		P3GlobalDatas.scriptPanelTowerMgr.SendMessage( "OnClicked_TabButton_2", SendMessageOptions.DontRequireReceiver );

        // show floor1
        Invoke( "Tutorial_EliteTower1_Clear__Show_Floor1", 0.5f );
    }
    void Tutorial_EliteTower1_Clear__Show_Floor1() {
        // show tutorial text
        scriptUITutorialTextBoxMgr.Init( eTutorialHelperType.Standard, eTutorialHelperPosition.Right,
            Util.NSL("장비 던전에서는 영웅이 착용하는 반지, 목걸이 등의 장비를 획득할 수 있습니다. 1층을 한번 도전해볼까요?", "일본: 장비 던전은 HERO가 착용 할 수 있는 반지, 목걸이 등의 장비를 획득 할 수 있습니다. 욕심많은 주인님에게는 완전 행복한 장소예요! 조속히 도전해 볼까요? "), null );

        // show select box
        ShowSelectBox( 220, 26, 140, 92, gameObject, "Tutorial_EliteTower1_Clear__Click_Floor1", false );
    }
    /// <summary>
    /// GetFloorObj takes the floor number (1), but OnClicked_Floor is given that floor's
    /// iFloorTableIndex read from its UIMapFloorMgr, not the floor number.
    /// </summary>
    void Tutorial_EliteTower1_Clear__Click_Floor1() {
        // hide tutorial text
        scriptUITutorialTextBoxMgr.Close();

        // click floor
        GameObject floor1Obj = P3GlobalDatas.scriptPanelTowerMgr.GetFloorObj( 1 );
        int iFloorTableIndex = floor1Obj.GetComponent<UIMapFloorMgr>().iFloorTableIndex;
        P3GlobalDatas.scriptPanelTowerMgr.SendMessage( "OnClicked_Floor", iFloorTableIndex, SendMessageOptions.DontRequireReceiver );

        // wait..
        Invoke( "Tutorial_EliteTower1_Clear__Show_BattleReady", 0.5f );
    }
    /// <summary>
    /// Last step of this chain: it only re-enables input and schedules nothing further, so the flow
    /// continues from whatever the battle-ready screen does next.
    /// </summary>
    void Tutorial_EliteTower1_Clear__Show_BattleReady() {
        // show battle ready
        BlockInput( false );
    }
    /// <summary>
    /// Same three-way entry as Tutorial_EliteTower1_Clear: explain directly on the elite tab,
    /// select the tab on another tower tab, or start from the tower menu button.
    /// </summary>
    void Tutorial_EliteTower1_Complete() {
        if( P3GlobalDatas.scriptMainSceneMgr.currentMainSceneMode == eMainMode.Tower ) {
			// show tutorial text
            if( P3GlobalDatas.scriptPanelTowerMgr.GetCurrentTabTowerType() == eTowerType.Elite ) {
                Tutorial_EliteTower1_Complete__ShowExplain();
            } else {
                Tutorial_EliteTower1_Complete__Show_TabButton();
            }
        } else {
            // hide tutorial text
            scriptUITutorialTextBoxMgr.Close();

            // show select box
            ShowSelectBox( -235, -450, 200, 100, gameObject, "Tutorial_EliteTower1_Complete__Click_Tower", false );
        }
    }
    void Tutorial_EliteTower1_Complete__Click_Tower() {
        // click menu button
        P3GlobalDatas.scriptMainSceneMgr.SendMessage( "OnClicked_MenuButton_Tower", SendMessageOptions.DontRequireReceiver );

        // show tab button
        Invoke( "Tutorial_EliteTower1_Complete__Show_TabButton", 0.5f );
    }
    void Tutorial_EliteTower1_Complete__Show_TabButton() {
        // show select box
        ShowSelectBox( -125, 482, 130, 96, gameObject, "Tutorial_EliteTower1_Complete__Click_TabButton", true );
    }
    void Tutorial_EliteTower1_Complete__Click_TabButton() {
        // hide tutorial text
        scriptUITutorialTextBoxMgr.Close();

		// click tab button
		P3GlobalDatas.scriptPanelTowerMgr.SendMessage( "OnClicked_TabButton_2", SendMessageOptions.DontRequireReceiver );

        // show explain
        Invoke( "Tutorial_EliteTower1_Complete__ShowExplain", 0.5f );
    }
    /// <summary>
    /// The 1100×1300 box centred at 0,0 covers the screen, so any tap moves on to the back-button
    /// step. The EliteTower1_Complete flag is saved here, when the explanation appears, not after
    /// the player leaves the panel.
    /// </summary>
    void Tutorial_EliteTower1_Complete__ShowExplain() {
        // show explain
        scriptUITutorialTextBoxMgr.Init( eTutorialHelperType.Standard, eTutorialHelperPosition.Right,
            Util.NSL("높은 층일 수록 고급 장비를 획득할 수 있어요. 그럼 더 좋은 반지를 드릴 테니 한번 착용하러 가볼까요?",
			"일본: 높은 계층 일수록 레어도 높은 장비를 획득 할 수 있어요. 아, 성능이 높은 반지를 우연히 가지고 있었으므로, 특별히 선물로 드릴께요. 한번 착용해 보세요. "), null );

        // show select
        ShowSelectBox( 0, 0, 1100, 1300, gameObject, "Tutorial_EliteTower1_Complete__Show_BackButton", false );

        // set flag
        SetTutorialTypeFlagAndSendToServer( eTutorialType.EliteTower1_Complete );
    }
    /// <summary>
    /// Points at the panel's back button at (274, 488); the tap is handled in the next method.
    /// </summary>
    void Tutorial_EliteTower1_Complete__Show_BackButton() {
        // hide tutorial text
        scriptUITutorialTextBoxMgr.Close();

        // show select box
        ShowSelectBox( 274, 488, 100, 100, gameObject, "Tutorial_EliteTower1_Complete__Click_BackButton", false );
    }
    /// <summary>
    /// Closes the tower panel through OnClicked_ClosePanel and waits 0.5 s before the next tutorial
    /// check.
    /// </summary>
    void Tutorial_EliteTower1_Complete__Click_BackButton() {
        // hide tutorial text
        scriptUITutorialTextBoxMgr.Close();

        // click back button
        P3GlobalDatas.scriptMainSceneMgr.SendMessage( "OnClicked_ClosePanel", SendMessageOptions.DontRequireReceiver );

        // return main scene
        Invoke( "Tutorial_EliteTower1_Complete__Return_MainScene", 0.5f );
    }
    /// <summary>
    /// Hands off to the ring-equip tutorial, which reads the current party.
    /// </summary>
    void Tutorial_EliteTower1_Complete__Return_MainScene() {
        CheckAndShowTutorial( eTutorialType.ItemEquipForEnchant );
    }

    /// <summary>
    /// Picks one of three cases. Case 1 is the first party slot (1 to 4) whose hero has no
    /// accessory or an accessory with iIndex 0. Case 2 applies when case 1 finds nothing: the hero
    /// with the highest total attack among those wearing a Normal-grade accessory. Case 3 is the
    /// fallback when neither applies. Slot 0 is never looked at, and the search expects
    /// _iTempItemEquipForEnchantCase to be 0 on entry.
    /// </summary>
    void Tutorial_ItemEquipForEnchant() {
        // find char
        for( int i = 1; i <= 4; ++i ) {
            P3Character tempChar = P3GameMgr.Instance.partyListMgr.currentPartyMgr.aMembers[ i ];
            if( tempChar != null ) {
                if( tempChar.aEquipSlots[ (int)eEquipSlotType.Accessory ] == null || ( int )tempChar.aEquipSlots[ (int)eEquipSlotType.Accessory ].iIndex == 0 ) {
                    _tempCharacterForItemEnchant = tempChar;
                    _iTempPartySlotIndex = i;
                    _iTempItemEquipForEnchantCase = 1;
                    break;
                }
            }
        }
        // Runs only when case 1 found nothing; a nonzero value left from before would also skip
        // this search.
        if( _iTempItemEquipForEnchantCase == 0 ) {
            for( int i = 1; i <= 4; ++i ) {
                P3Character tempChar = P3GameMgr.Instance.partyListMgr.currentPartyMgr.aMembers[ i ];
                if( tempChar != null && tempChar.aEquipSlots[ (int)eEquipSlotType.Accessory ] != null &&
                    ( int )tempChar.aEquipSlots[ (int)eEquipSlotType.Accessory ].tiItem.grade == (int)eItemGrade.Normal ) {
                    // A strict "<" keeps the earlier slot on ties. Example: slot 1 wears a Normal
                    // ring with attack 120 and slot 3 one with attack 150. Slot 1 is taken first,
                    // then slot 3 replaces it because 120 < 150, giving slot 3 and case 2. If
                    // _tempCharacterForItemEnchant is null here, the first match is taken as is.
                    if( _tempCharacterForItemEnchant == null || _tempCharacterForItemEnchant.GetCurrentTotalCombatStat( eCombatStatType.Attack ) < tempChar.GetCurrentTotalCombatStat( eCombatStatType.Attack ) ) {
                        _tempCharacterForItemEnchant = tempChar;
                        _iTempPartySlotIndex = i;
                        _iTempItemEquipForEnchantCase = 2;
                    }
                }
            }
        }

        // last
        if( _iTempItemEquipForEnchantCase == 0 ) {
            // No hero qualified, so the tutorial falls back to gifting the ring by mail.
            _iTempItemEquipForEnchantCase = 3;
        }

        // Stores the party index so later steps can find the hero's UI through
        // aScriptUIMainPartyListObjMgr.
        _iTempPartyIndex = P3GameMgr.Instance.partyListMgr.iCurrentPartyIndex;

        switch( _iTempItemEquipForEnchantCase ) {
        case 1 :
            // Only party slot 4 puts the helper on the left; every other slot uses the right. The
            // hero's display name is put into the {0} slot of the text.
            scriptUITutorialTextBoxMgr.Init( eTutorialHelperType.Standard, ( _iTempPartySlotIndex == 4 ) ? eTutorialHelperPosition.Left : eTutorialHelperPosition.Right,
                string.Format( Util.NSL("{0} 영웅이 아직 반지를 얻지 못했네요. 제가 선물을 드릴테니 영웅을 터치해보세요.",
			    "아직 반지를 가지고 있지 않은 HERO가 있는 것 같네요. 내가 선물할테니 HERO을 탭 하세요. "), _tempCharacterForItemEnchant.tiCharacter.NSL_name()), null );

            // The box is created at the origin and then moved by SetSelectBoxPosition onto the
            // chosen hero's world position, raised 0.2 units.
            ShowSelectBox( 0, 0, 146, 240, gameObject, "Tutorial_ItemEquipForEnchant__Case1_Click_Hero", false );
            _scriptTempUIMainRoomHeroMgr = P3GlobalDatas.scriptPanelMainRoomMgr.aScriptUIMainPartyListObjMgr[ _iTempPartyIndex ].aScriptUIMainRoomHeroMgrs[ _iTempPartySlotIndex ];
            SetSelectBoxPosition( _scriptTempUIMainRoomHeroMgr.transform.position.x, _scriptTempUIMainRoomHeroMgr.transform.position.y + 0.2f );
            break;
        case 2 :
            scriptUITutorialTextBoxMgr.Init( eTutorialHelperType.Standard, ( _iTempPartySlotIndex == 4 ) ? eTutorialHelperPosition.Left : eTutorialHelperPosition.Right,
                string.Format( Util.NSL("{0} 영웅이 아직 1성 반지를 착용하고 있네요. 제가 선물을 드릴테니 영웅을 터치해보세요.",
			    "아직 ★1의 반지 밖에 장착하지 않은 HERO가 있는 것 같네요. 내가 선물 할테니HERO를 탭하세요. "), _tempCharacterForItemEnchant.tiCharacter.NSL_name()), null );

            ShowSelectBox( 0, 0, 146, 240, gameObject, "Tutorial_ItemEquipForEnchant__Case2_Click_Hero", false );
            _scriptTempUIMainRoomHeroMgr = P3GlobalDatas.scriptPanelMainRoomMgr.aScriptUIMainPartyListObjMgr[ _iTempPartyIndex ].aScriptUIMainRoomHeroMgrs[ _iTempPartySlotIndex ];
            SetSelectBoxPosition( _scriptTempUIMainRoomHeroMgr.transform.position.x, _scriptTempUIMainRoomHeroMgr.transform.position.y + 0.2f );
            break;
        case 3 :
            scriptUITutorialTextBoxMgr.Init( eTutorialHelperType.Standard, eTutorialHelperPosition.Right,
                Util.NSL("레벨업 기념으로 2성 반지를 선물해 드릴께요. 나중에 우편함을 확인해보세요.",
                "레벨업 기념으로 ★2 반지를 선물로 줄게요! 나중에 메일박스를 확인해 주세요."), null );
            // Case 3 needs no target, so a full-screen box lets any tap continue to the gift step.
            ShowSelectBox( 0, 0, 1100, 1300, gameObject, "Tutorial_ItemEquipForEnchant__Case3_Click_Give_Ring", false );
            break;
        }
    }
    /// <summary>
    /// Finds the hero's UI again from the stored party and slot indices and sends it "OnClick", as
    /// if the player had tapped the hero.
    /// </summary>
    void Tutorial_ItemEquipForEnchant__Case1_Click_Hero() {
        P3GlobalDatas.scriptPanelMainRoomMgr.aScriptUIMainPartyListObjMgr[ _iTempPartyIndex ].aScriptUIMainRoomHeroMgrs[ _iTempPartySlotIndex ].gameObject.SendMessage( "OnClick", SendMessageOptions.DontRequireReceiver );

        // show equip slot
        Invoke( "Tutorial_ItemEquipForEnchant__Case1_Show_EquipSlot", 0.5f );
    }
    void Tutorial_ItemEquipForEnchant__Case1_Show_EquipSlot() {
        // show tutorial text and _select box
        scriptUITutorialTextBoxMgr.Init( eTutorialHelperType.Standard, eTutorialHelperPosition.Right,
            Util.NSL("먼저 빈 슬롯을 터치해보세요", "일본: 우선 빈 슬롯을 탭 하세요."), null );
        // The accessory slot on the hero panel is at (-210, -150); the case 2 and enchant flows
        // use the same rectangle.
        ShowSelectBox( -210, -150, 130, 130, gameObject, "Tutorial_ItemEquipForEnchant__Case1_Click_EquipSlot", false );
    }
    void Tutorial_ItemEquipForEnchant__Case1_Click_EquipSlot() {
        // hide tutorial text
        scriptUITutorialTextBoxMgr.Close();

        // click equip slot
        UIItemIconMgr scriptUIItemIconMgr = P3GlobalDatas.scriptPanelMainHeroMgr.aEquipItems[ (int)eEquipSlotType.Accessory ].GetComponentInChildren<UIItemIconMgr>();
        // Sends "OnClick" to the UIItemIconMgr found under the accessory equip slot, then waits
        // 1.0 s for the equip panel.
        scriptUIItemIconMgr.gameObject.SendMessage( "OnClick", SendMessageOptions.DontRequireReceiver );

        // show equip item
        Invoke( "Tutorial_ItemEquipForEnchant__Case1_Show_EquipItem", 1.0f );
    }
    void Tutorial_ItemEquipForEnchant__Case1_Show_EquipItem() {
        // show tutorial text and select box
        scriptUITutorialTextBoxMgr.Init( eTutorialHelperType.Standard, eTutorialHelperPosition.Left,
            Util.NSL("공격력과 크리티컬 확률을 올려주는 수정반지를 착용해 보세요.", "일본: 선물한 아이템 장착해 보세요. "), null );
        // The target for the gifted ring in the equip list is at (258, 60); case 2 uses (258, 95)
        // for its own list.
        ShowSelectBox( 258, 60, 120, 100, gameObject, "Tutorial_ItemEquipForEnchant__Case1_Click_EquipItem", false );
    }
    /// <summary>
    /// Registers the continue method first, then sends OnClicked_ItemEquip with
    /// tempItemForTutorial. The select box is shown again with this same method, so another tap on
    /// it repeats the equip request until the continue method runs.
    /// </summary>
    void Tutorial_ItemEquipForEnchant__Case1_Click_EquipItem() {
        // set continue info
        SetTutorialContinueInfo( gameObject, "Tutorial_ItemEquipForEnchant__Case1_Continue_EquipItem" );

        // click equip button
        P3GlobalDatas.scriptPanelItemEquipMgr.SendMessage( "OnClicked_ItemEquip", tempItemForTutorial, SendMessageOptions.DontRequireReceiver );

        // show continue button
        ShowSelectBox( 258, 60, 120, 100, gameObject, "Tutorial_ItemEquipForEnchant__Case1_Click_EquipItem", false );
    }
    /// <summary>
    /// Marks the step only through P3TutorialMgr.SetTutorialTypeFlag, not through the
    /// send-to-server helper used for the tower tutorials.
    /// </summary>
    void Tutorial_ItemEquipForEnchant__Case1_Continue_EquipItem() {
        // set flag
        P3TutorialMgr.SetTutorialTypeFlag( eTutorialType.ItemEquipForEnchant );

        // hide tutorial text and select box
        scriptUITutorialTextBoxMgr.Close();
        // Removes the self-repeating select box left by the click step.
        HideSelectBox();

        // return
        tempItemForTutorial = null;
        // tempItemForTutorial is cleared before the next tutorial starts, so it no longer holds
        // the equipped ring.
        Invoke( "Tutorial_ItemEquipForEnchant__Case1_Complete", 0.5f );
    }
    void Tutorial_ItemEquipForEnchant__Case1_Complete() {
        // check next
        CheckAndShowTutorial( eTutorialType.ItemEnchant1 );
    }

    /// <summary>
    /// Same hero tap as case 1, using the stored indices.
    /// </summary>
    void Tutorial_ItemEquipForEnchant__Case2_Click_Hero() {
        // click Hero
        P3GlobalDatas.scriptPanelMainRoomMgr.aScriptUIMainPartyListObjMgr[ _iTempPartyIndex ].aScriptUIMainRoomHeroMgrs[ _iTempPartySlotIndex ].gameObject.SendMessage( "OnClick", SendMessageOptions.DontRequireReceiver );

        // show equip slot
        Invoke( "Tutorial_ItemEquipForEnchant__Case2_Show_EquipSlot", 0.5f );
    }
    /// <summary>
    /// Case 2 has a ring already equipped, so the text asks the player to select it rather than an
    /// empty slot.
    /// </summary>
    void Tutorial_ItemEquipForEnchant__Case2_Show_EquipSlot() {
        // show tutorial text and select box
        scriptUITutorialTextBoxMgr.Init( eTutorialHelperType.Standard, eTutorialHelperPosition.Right,
            Util.NSL("먼저 장착된 반지를 선택해 보세요. 제가 더 좋은 반지로 바꿔드릴께요.",
			"일본: 그럼, 먼저 장비하고 있는 아이템을 선택하세요. 선택하면, 내가 더 성능이 높은 아이템으로 바꿔줄께요. "), null );
        ShowSelectBox( -210, -150, 130, 130, gameObject, "Tutorial_ItemEquipForEnchant__Case2_Click_EquipSlot", false );
    }
    void Tutorial_ItemEquipForEnchant__Case2_Click_EquipSlot() {
        // hide tutorial text
        scriptUITutorialTextBoxMgr.Close();

        // click equip slot
        UIItemIconMgr scriptUIItemIconMgr = P3GlobalDatas.scriptPanelMainHeroMgr.aEquipItems[ (int)eEquipSlotType.Accessory ].GetComponentInChildren<UIItemIconMgr>();
        // Opens the equipped ring's item panel; the extra equip-tab step that follows is only
        // needed in case 2.
        scriptUIItemIconMgr.gameObject.SendMessage( "OnClick", SendMessageOptions.DontRequireReceiver );

        // show equip tab button
        Invoke( "Tutorial_ItemEquipForEnchant__Case2_Show_ItemEquipTabButton", 1.0f );
    }
    /// <summary>
    /// The item-equip tab is at (-247, 270), beside the enchant tab at (-84, 270).
    /// </summary>
    void Tutorial_ItemEquipForEnchant__Case2_Show_ItemEquipTabButton() {
        // show select box
        ShowSelectBox( -247, 270, 155, 84, gameObject, "Tutorial_ItemEquipForEnchant__Case2_Click_ItemEquipTabButton", false );
    }
    /// <summary>
    /// Switches to the equip tab and waits 0.5 s before pointing at the item.
    /// </summary>
    void Tutorial_ItemEquipForEnchant__Case2_Click_ItemEquipTabButton() {
        // click item equip tab button
        P3GlobalDatas.scriptPanelItemEquipMgr.SendMessage( "OnClicked_TabButton_ItemEquip", SendMessageOptions.DontRequireReceiver );

        // show equip item
        Invoke( "Tutorial_ItemEquipForEnchant__Case2_Show_EquipItem", 0.5f );
    }
    void Tutorial_ItemEquipForEnchant__Case2_Show_EquipItem() {
        // show tutorial text and select box
        scriptUITutorialTextBoxMgr.Init( eTutorialHelperType.Standard, eTutorialHelperPosition.Left,
            Util.NSL("높은 등급의 반지일수록 능력치가 크게 증가되니 더 높은 등급의 장비를 획득했다면 바로 착용하세요.",
			"능력치는 레어도가 높은 아이템 일수록 크게 증가하기 때문에, 높은 레어도 아이템을 획득하면, 바로 장착하는 것이 좋아요. "), null );
        // The target is at (258, 95), 35 units higher than the case 1 target at (258, 60).
        ShowSelectBox( 258, 95, 120, 100, gameObject, "Tutorial_ItemEquipForEnchant__Case2_Click_EquipItem", false );
    }
    /// <summary>
    /// Same repeatable equip step as case 1: continue method set first, then the equip message with
    /// tempItemForTutorial.
    /// </summary>
    void Tutorial_ItemEquipForEnchant__Case2_Click_EquipItem() {
        // set continue info
        SetTutorialContinueInfo( gameObject, "Tutorial_ItemEquipForEnchant__Case2_Continue_EquipItem" );

        // click equip button
        P3GlobalDatas.scriptPanelItemEquipMgr.SendMessage( "OnClicked_ItemEquip", tempItemForTutorial, SendMessageOptions.DontRequireReceiver );

        // show continue button
        ShowSelectBox( 258, 95, 120, 100, gameObject, "Tutorial_ItemEquipForEnchant__Case2_Click_EquipItem", false );
    }
    /// <summary>
    /// Marks ItemEquipForEnchant done locally, closes the box and clears tempItemForTutorial, as in
    /// case 1.
    /// </summary>
    void Tutorial_ItemEquipForEnchant__Case2_Continue_EquipItem() {
        // set flag
        P3TutorialMgr.SetTutorialTypeFlag( eTutorialType.ItemEquipForEnchant );

        // hide tutorial text and select box
        scriptUITutorialTextBoxMgr.Close();
        // Hides the self-repeating select box before the next tutorial.
        HideSelectBox();

        // return
        tempItemForTutorial = null;
        // Both cases continue to ItemEnchant1 after 0.5 s.
        Invoke( "Tutorial_ItemEquipForEnchant__Case2_Complete", 0.5f );
    }
    /// <summary>
    /// Next tutorial: the first enchant.
    /// </summary>
    void Tutorial_ItemEquipForEnchant__Case2_Complete() {
        // check next
        CheckAndShowTutorial( eTutorialType.ItemEnchant1 );
    }

    /// <summary>
    /// With a server, asks for tutorial reward 505 and registers Case3_Complete as the continue
    /// method. Offline, it builds the reward letter locally and continues at once.
    /// </summary>
    void Tutorial_ItemEquipForEnchant__Case3_Click_Give_Ring() {
        // hide tutorial text
        scriptUITutorialTextBoxMgr.Close();

        // add ring
        if( P3GlobalDatas.bUseServer ) {
            // The continue method is registered after the reward request is sent.
            _networkMgr.controller.ReqTutorialReward( 505 );
            SetTutorialContinueInfo( gameObject, "Tutorial_ItemEquipForEnchant__Case3_Complete" );
        } else {
            // letter
            P3Letter tempLetter = new P3Letter();
            // Post-increment: the letter takes the current iNextNewSN and the counter moves on by
            // one for the next local serial.
            tempLetter.iLetterSN = P3GameMgr.Instance.iNextNewSN++;
            // Sender serial 0 and the helper's name mark the letter as sent by the system.
            tempLetter.iSendUserSN = 0;
            tempLetter.strSendUserName = Util.NSL("도우미 올리브", string.Empty);
            tempLetter.strMessage = Util.NSL("튜토리얼3 보상", string.Empty);
            // The attachment is an item with type value 5 and quantity 1.
            tempLetter.letterAttachType = eLetterAttachType.Item;
            tempLetter.iLetterAttachType2 = 5;
            tempLetter.iLetterAttachValue = 1;
            // The letter expires three days after the device's local time.
            tempLetter.dtDeleteTime = DateTime.Now.AddDays( 3 );
            P3GameMgr.Instance.letterBoxMgr.AddLetter( tempLetter );
            // Raises the unread count by one, as AddLetter is not relied on for that here.
            P3GameMgr.Instance.letterBoxMgr.iTotalNewLetterCount += 1;

            // Offline there is no server reply to wait for, so completion is called directly.
            Tutorial_ItemEquipForEnchant__Case3_Complete();
        }
    }
    /// <summary>
    /// Case 3 skips the enchant tutorials and goes straight to Reward3.
    /// </summary>
    void Tutorial_ItemEquipForEnchant__Case3_Complete() {
        // check next
        CheckAndShowTutorial( eTutorialType.Reward3 );
    }

    /// <summary>
    /// Finds the first party slot (1 to 4) whose accessory has iIndex 5 and the given enchant
    /// level. On a match it stores the hero and slot. It does not reset
    /// _tempCharacterForItemEnchant, so a caller must clear it first to detect "no match". The
    /// party index is set whether or not a hero matches.
    /// </summary>
    void Tutorial__SelectCharacterForItemEnchant( int iItemEnchantLevel ) {
        for( int i = 1; i <= 4; ++i ) {
            P3Character tempChar = P3GameMgr.Instance.partyListMgr.currentPartyMgr.aMembers[ i ];
            if( tempChar != null && tempChar.aEquipSlots[ (int)eEquipSlotType.Accessory ] != null &&
                ( int )tempChar.aEquipSlots[ (int)eEquipSlotType.Accessory ].iIndex == 5 &&
                ( int )tempChar.aEquipSlots[ (int)eEquipSlotType.Accessory ].iEnchantLevel == iItemEnchantLevel ) {
                _tempCharacterForItemEnchant = tempChar;
                _iTempPartyIndex = P3GameMgr.Instance.partyListMgr.iCurrentPartyIndex;
                _iTempPartySlotIndex = i;
                break;
            }
        }

        // find party member index
        _iTempPartyIndex = P3GameMgr.Instance.partyListMgr.iCurrentPartyIndex;
    }
    /// <summary>
    /// If the hero detail screen is already open, the hero search is skipped and a full-screen tap
    /// leads to the equip-slot step. Otherwise it looks for a hero wearing a ring at enchant level
    /// 0.
    /// </summary>
    void Tutorial_ItemEnchant1() {
        if( P3GlobalDatas.scriptMainSceneMgr.currentMainSceneMode == eMainMode.HeroDetail ) {
            scriptUITutorialTextBoxMgr.Init( eTutorialHelperType.Standard, eTutorialHelperPosition.Right,
                Util.NSL("다음은 아이템을 강화하는 방법을 알아볼께요.", "일본: 다음은 장비를 강화하는 방법에 대해 확인해 보죠. "), null );
            ShowSelectBox( 0, 0, 1100, 1300, gameObject, "Tutorial_ItemEnchant1__Show_EquipSlot", false );
        } else {
            // clear
            _tempCharacterForItemEnchant = null;

            // find ring lv 0
            Tutorial__SelectCharacterForItemEnchant( 0 );

            // No hero matched, so both enchant steps are skipped and the flow moves on to Reward3.
            if( _tempCharacterForItemEnchant == null ) {
                CheckAndShowTutorial( eTutorialType.Reward3 );
                return;
            }

            scriptUITutorialTextBoxMgr.Init( eTutorialHelperType.Standard, eTutorialHelperPosition.Right,
                Util.NSL("다음은 아이템을 강화하는 방법을 알아볼께요.", "일본: 다음은 장비를 강화하는 방법에 대해 확인해 보죠. "), null );

            ShowSelectBox( 0, 0, 146, 240, gameObject, "Tutorial_ItemEnchant1__Click_Hero", false );
            // The select box is placed over the found hero, 0.2 units above, in the same way as in
            // the ring-equip cases.
            _scriptTempUIMainRoomHeroMgr = P3GlobalDatas.scriptPanelMainRoomMgr.aScriptUIMainPartyListObjMgr[ _iTempPartyIndex ].aScriptUIMainRoomHeroMgrs[ _iTempPartySlotIndex ];
            SetSelectBoxPosition( _scriptTempUIMainRoomHeroMgr.transform.position.x, _scriptTempUIMainRoomHeroMgr.transform.position.y + 0.2f );
        }
    }
    /// <summary>
    /// Taps the hero through "OnClick" and opens the hero panel before the slot step.
    /// </summary>
    void Tutorial_ItemEnchant1__Click_Hero() {
        // click Hero
        P3GlobalDatas.scriptPanelMainRoomMgr.aScriptUIMainPartyListObjMgr[ _iTempPartyIndex ].aScriptUIMainRoomHeroMgrs[ _iTempPartySlotIndex ].gameObject.SendMessage( "OnClick", SendMessageOptions.DontRequireReceiver );

        // show equip slot
        Invoke( "Tutorial_ItemEnchant1__Show_EquipSlot", 0.5f );
    }
    void Tutorial_ItemEnchant1__Show_EquipSlot() {
        // show tutorial text and select box
        scriptUITutorialTextBoxMgr.Init( eTutorialHelperType.Standard, eTutorialHelperPosition.Right,
            Util.NSL("먼저 장착된 반지를 선택해 보세요.", "일본: 먼저 장착하고 있는 반지를 선택하십시오."), null );
        // Reuses the accessory slot rectangle (-210, -150).
        ShowSelectBox( -210, -150, 130, 130, gameObject, "Tutorial_ItemEnchant1__Click_EquipSlot", false );
    }
    void Tutorial_ItemEnchant1__Click_EquipSlot() {
        // hide tutorial text
        scriptUITutorialTextBoxMgr.Close();

        // click equip slot
        UIItemIconMgr scriptUIItemIconMgr = P3GlobalDatas.scriptPanelMainHeroMgr.aEquipItems[ (int)eEquipSlotType.Accessory ].GetComponentInChildren<UIItemIconMgr>();
        // Opens the ring's item panel and waits 1.0 s before pointing at the enchant tab.
        scriptUIItemIconMgr.gameObject.SendMessage( "OnClick", SendMessageOptions.DontRequireReceiver );

        // show equip tab button
        Invoke( "Tutorial_ItemEnchant1__Show_ItemEnchantTabButton", 1.0f );
    }
    void Tutorial_ItemEnchant1__Show_ItemEnchantTabButton() {
        // show select box
        ShowSelectBox( -84, 270, 155, 84, gameObject, "Tutorial_ItemEnchant1__Click_ItemEnchantTabButton", false );
    }
    /// <summary>
    /// Switches the item panel to its enchant tab through OnClicked_TabButton_ItemEnchant.
    /// </summary>
    void Tutorial_ItemEnchant1__Click_ItemEnchantTabButton() {
        // click item enchant tab button
        P3GlobalDatas.scriptPanelItemEquipMgr.SendMessage( "OnClicked_TabButton_ItemEnchant", SendMessageOptions.DontRequireReceiver );

        // show item enchant explain
        Invoke( "Tutorial_ItemEnchant1__Show_ItemEnchantExplain", 0.5f );
    }
    void Tutorial_ItemEnchant1__Show_ItemEnchantExplain() {
        // show tutorial text
        scriptUITutorialTextBoxMgr.Init( eTutorialHelperType.Standard, eTutorialHelperPosition.Right,
            Util.NSL("모든 장비는 강화할 때마다 능력치가 증가해요. 이번엔 특별히 재료 2개와 강화 비용이 공짜예요.", "일본: 모든 장비는 강화 할 때마다 능력치가 증가해 갑니다. 이번에는 특별히, 재료 2개와 강화 비용을 공짜로 해줄께요."), null );
        // Full-screen box, so any tap moves to material selection.
        ShowSelectBox( 0, 0, 1100, 1300, gameObject, "Tutorial_ItemEnchant1__Show_MaterialItem", false );
    }
    void Tutorial_ItemEnchant1__Show_MaterialItem() {
        // show tutorial text and select box
        scriptUITutorialTextBoxMgr.Init( eTutorialHelperType.Standard, eTutorialHelperPosition.Right,
            Util.NSL("재료를 선택하고 강화하기를 선택하세요.", "일본: 재료를 선택하고 '강화'를 탭 하세요."), null );
        // The first material slot of the enchant view is at (-261, 92).
        ShowSelectBox( -261, 92, 106, 106, gameObject, "Tutorial_ItemEnchant1__Click_MaterialItem", false );
    }
    /// <summary>
    /// Selects tempItemForTutorial as the material, then right away points at the enchant button at
    /// (0, -576) with no delay.
    /// </summary>
    void Tutorial_ItemEnchant1__Click_MaterialItem() {
        // hide tutorial text
        scriptUITutorialTextBoxMgr.Close();

        // click material item
        P3GlobalDatas.scriptPanelItemEquipMgr.scriptUIItemEnchantMgr.SendMessage( "OnClicked_Item", tempItemForTutorial, SendMessageOptions.DontRequireReceiver );

        // show enchant button
        ShowSelectBox( 0, -576, 306, 100, gameObject, "Tutorial_ItemEnchant1__Click_ItemEnchantButton", false );
    }
    /// <summary>
    /// Waits 0.25 s before pointing at the OK button.
    /// </summary>
    void Tutorial_ItemEnchant1__Click_ItemEnchantButton() {
        // click item enchant button
        P3GlobalDatas.scriptPanelItemEquipMgr.scriptUIItemEnchantMgr.SendMessage( "OnClicked_ItemEnchant", SendMessageOptions.DontRequireReceiver );

        // show enchant OK button
        Invoke( "Tutorial_ItemEnchant1__Show_ItemEnchantOkButton", 0.25f );
    }
    /// <summary>
    /// ShowSelectBoxOverSystemMsg is used for the OK button at (120, -390), and again for the step
    /// after the enchant completes.
    /// </summary>
    void Tutorial_ItemEnchant1__Show_ItemEnchantOkButton() {
        // show OK button
        ShowSelectBoxOverSystemMsg( 120, -390, 210, 110, gameObject, "Tutorial_ItemEnchant1__Click_ItemEnchantOkButton", false );
    }
    /// <summary>
    /// Registers the continue method before sending OnClicked_ItemEnchantOK with
    /// tempItemForTutorial.
    /// </summary>
    void Tutorial_ItemEnchant1__Click_ItemEnchantOkButton() {
        // set continue info
        SetTutorialContinueInfo( gameObject, "Tutorial_ItemEnchant1__Continue_ItemEnchantComplete" );

        // click ok button
        P3GlobalDatas.scriptPanelItemEquipMgr.scriptUIItemEnchantMgr.SendMessage( "OnClicked_ItemEnchantOK", tempItemForTutorial, SendMessageOptions.DontRequireReceiver );
    }
    /// <summary>
    /// Marks ItemEnchant1 as done locally, then waits 2.0 s before showing the next select box.
    /// </summary>
    void Tutorial_ItemEnchant1__Continue_ItemEnchantComplete() {
        // set flag
        P3TutorialMgr.SetTutorialTypeFlag( eTutorialType.ItemEnchant1 );

        // waiting..
        Invoke( "Tutorial_ItemEnchant1__Show_ItemEnchantComplete", 2.0f );
    }
    /// <summary>
    /// Points at (0, -300) using the over-system-message variant of the select box.
    /// </summary>
    void Tutorial_ItemEnchant1__Show_ItemEnchantComplete() {
        // show continue select
        ShowSelectBoxOverSystemMsg( 0, -300, 150, 100, gameObject, "Tutorial_ItemEnchant1__Click_ItemEnchantComplete", false );
    }
    /// <summary>
    /// Refreshes the item panel through ProcItemEnchantComplete_Refresh, then waits 0.25 s before
    /// showing the result text.
    /// </summary>
    void Tutorial_ItemEnchant1__Click_ItemEnchantComplete() {
        // refresh item enchant
        P3GlobalDatas.scriptPanelItemEquipMgr.SendMessage( "ProcItemEnchantComplete_Refresh", SendMessageOptions.DontRequireReceiver );

        // show enchant result
        Invoke( "Tutorial_ItemEnchant1__Show_ItemEnchantResult", 0.25f );
    }
    void Tutorial_ItemEnchant1__Show_ItemEnchantResult() {
        // Shows the result text with a select box at (0, 414) sized 546×180.
        scriptUITutorialTextBoxMgr.Init( eTutorialHelperType.Standard, eTutorialHelperPosition.Right,
            Util.NSL("강화 성공으로 능력치가 증가했어요. 높은 등급의 재료를 사용할수록 성공확률이 높아진답니다.",
			"강화가 성공하여 능력치가 증가 되었어요. 높은 레어도의 재료를 사용할수록, 성공할 확률이 높아집니다. "), null );
        ShowSelectBox( 0, 414, 546, 180, gameObject, "Tutorial_ItemEnchant1__Complete", true );
    }
    /// <summary>
    /// Last step of the first enchant tutorial; it hands off to ItemEnchant2.
    /// </summary>
    void Tutorial_ItemEnchant1__Complete() {
		// hide tutorial text
		scriptUITutorialTextBoxMgr.Close();

        // check next
        CheckAndShowTutorial( eTutorialType.ItemEnchant2 );
    }
}
