/*
 * Lets the player hand the item in one of _character's equip slots to another hero, for a fixed
 * gold cost. Init records the source hero and slot, resets the chosen target and fills a scrolling
 * hero list, whose rows report clicks back through OnClicked_Selected. A selection is kept only if
 * the target slot takes the same item type as the source slot and is not locked; a kept selection
 * moves a highlight marker over it and enables the button. After confirmation, the target's
 * current item is recorded and ProcItemTransfer runs on the panel. ShowItemTransferAni then
 * scrolls to the target, plays the transfer effect and, in its completion callback, moves the
 * equipped item onto the target row and shows a done message.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIItemTransferMgr : MonoBehaviour
{
    public PanelItemEquipMgr scriptPanelItemEquipMgr;

    public UISortButtonListMgr2 scriptSortButtonListMgr;
    public UIScrollViewInfinite scriptScrollView;
    public UILabel labelNoHeroMessage;
    public GameObject goEquipSlotSelect;
    public UIButton scriptButton;
    public UILabel labelButtonJewel;

    private SystemMsgMgr _SMMgr;

    /// <summary>
    /// The hero and slot the item leaves from; Init sets them and the hero list leaves this hero
    /// out.
    /// </summary>
    private P3Character _character;
    private eEquipSlotType _equipSlotType;

    /// <summary>
    /// The receiving hero and slot. _targetCharacter stays null and the slot stays _None whenever
    /// no valid selection exists, and UpdateButton and UpdateEquipSlotSelect both rely on that
    /// pair.
    /// </summary>
    private P3Character _targetCharacter;
    /// <summary>
    /// The target slot's item as it was before the transfer; the animation puts it back into the
    /// target icon before the effect plays.
    /// </summary>
    private P3Item _targetPrevItem;
    private eEquipSlotType _targetEquipSlotType;
    private UIHeroListObjForItemTransferMgr _targetUIHeroListObjForItemTransferMgr;
    private UIItemIconMgr _targetUIItemIconMgr;
    private P3Item _transferItem;
    private List<P3Character> _listHeros = new List<P3Character>();

    private void Awake()
    {
        _SMMgr = SystemMsgMgr.Instance.Init();
    }

    private void OnClicked_SortButton()
    {
        UpdateEquipSlotSelect(null);
        UpdateListContents();
    }

    /// <summary>
    /// The clicked row supplies both the hero and the slot chosen on it. The selection is dropped
    /// if there is no hero, if the two slots map to different item types, or if the target slot is
    /// locked. The highlight is then hidden, because UpdateEquipSlotSelect needs a target hero.
    /// </summary>
    private void OnClicked_Selected(UIHeroListObjForItemTransferMgr scriptUIHeroListObjForItemTransferMgr)
    {
        if (_targetCharacter != null && _targetCharacter != scriptUIHeroListObjForItemTransferMgr.GetCharacter())
        {
            _targetCharacter = null;
            _targetEquipSlotType = eEquipSlotType._None;
        }
        _targetCharacter = scriptUIHeroListObjForItemTransferMgr.GetCharacter();
        _targetEquipSlotType = scriptUIHeroListObjForItemTransferMgr.selectedEquipSlotType;

        // 예외처리
        // 잠긴 슬롯이나 캐릭터를 선택한경우 초기화
        if (_targetCharacter == null ||
            Util.GetItemTypeFromEquipSlotType(_equipSlotType) != Util.GetItemTypeFromEquipSlotType(_targetEquipSlotType) ||
            _targetCharacter.aEquipSlotLock[(int)_targetEquipSlotType] == true)
        {
            _targetCharacter = null;
            _targetEquipSlotType = eEquipSlotType._None;
        }

        UpdateEquipSlotSelect(scriptUIHeroListObjForItemTransferMgr.gameObject);
        UpdateButton();
    }

    private void OnDisable()
    {
        ClearAllListContents();
    }

    private void ClearAllListContents()
    {
        ClearHeroContents();
    }

    private void ClearHeroContents()
    {     
    }

    /// <summary>
    /// Rows are pooled and reused while scrolling, so each callback re-inits the row for the hero
    /// at iIndex. It also puts the highlight back if that hero is the current target.
    /// </summary>
    private void CallbackAddHeroContent(UIListItem listItem, int iIndex)
    {
        P3Character tempCharacter = _listHeros[iIndex];
        GameObject go = listItem.goTarget;
        UIHeroListObjForItemTransferMgr scriptUIHeroListObjForItemTransferMgr = go.GetComponent<UIHeroListObjForItemTransferMgr>();
        scriptUIHeroListObjForItemTransferMgr.Init(scriptPanelItemEquipMgr.equipedItem, tempCharacter, gameObject, "OnClicked_Selected");

        // 선택된 슬롯인 경우 
        if (_targetCharacter == tempCharacter)
        {
            UpdateEquipSlotSelect(go);
        }
    }
    
    private void CallbackRemoveHeroContent(GameObject go)
    {      
    }

    /// <summary>
    /// Rebuilds the hero list from every character in P3GameMgr, leaving out the source hero and
    /// characters whose hero_type is 2 or 3. The result is sorted with P3Character.Compare before
    /// the scroll view is sized to it.
    /// </summary>
    private void UpdateListContents()
    {
        ClearAllListContents();

        // The scrollbar value is set before the rebuild, and set to 0 after ResetPosition.
        if (scriptScrollView.verticalScrollBar != null)
        {
            scriptScrollView.verticalScrollBar.value = 0.99948f;
        }

        _listHeros.Clear();
        foreach (P3Character tempCharacter in P3GameMgr.Instance.dicCharacters.Values)
        {
            if (_character != null && _character.iSN == tempCharacter.iSN)
                continue;
            else if (tempCharacter.tiCharacter.hero_type == 2)
                continue;
            else if (tempCharacter.tiCharacter.hero_type == 3)
                continue;

            _listHeros.Add(tempCharacter);
        }
        _listHeros.Sort(P3Character.Compare);

        scriptScrollView.Init(_listHeros.Count, P3PrefabMemoryPoolMgr.ePrefabType.HeroListObjForItemTransfer, CallbackAddHeroContent);
        scriptScrollView.ResetPosition();

        if (scriptScrollView.verticalScrollBar != null)
        {
            scriptScrollView.verticalScrollBar.value = 0f;
        }

        // The empty-list label is hidden by scaling it to zero instead of deactivating it.
        if (_listHeros.Count > 0)
        {
            labelNoHeroMessage.transform.localScale = Vector3.zero;
        }
        else
        {
            labelNoHeroMessage.transform.localScale = Vector3.one;
            labelNoHeroMessage.text = Util.NSL("선택할 영웅이 없습니다.");
        }
    }

    /// <summary>
    /// Hides the marker when there is no target, no slot or no row object. Otherwise it moves the
    /// marker onto the row's icon for the target slot, keeping the marker's own z. Earring and Ring
    /// use icon 1; Earring2 and Ring2 use icon 2.
    /// </summary>
    private void UpdateEquipSlotSelect(GameObject go)
    {
        if (_targetCharacter == null ||
            _targetEquipSlotType == eEquipSlotType._None ||
            go == null)
        {
            if (goEquipSlotSelect.activeSelf == true)
            {
                goEquipSlotSelect.SetActive(false);
            }
            return;
        }

        if (goEquipSlotSelect.activeSelf == false)
        {
            goEquipSlotSelect.SetActive(true);
        }
        Vector3 position = goEquipSlotSelect.transform.position;

        UIHeroListObjForItemTransferMgr scriptUIHeroListObjForItemTransferMgr = go.GetComponent<UIHeroListObjForItemTransferMgr>();
        UIItemIconMgr scriptUIItemIconMgr = null;
        switch (_targetEquipSlotType)
        {
            case eEquipSlotType.Earring:
            case eEquipSlotType.Ring:
                scriptUIItemIconMgr = scriptUIHeroListObjForItemTransferMgr.aScriptItemIconMgr[1];
                break;
            case eEquipSlotType.Earring2:
            case eEquipSlotType.Ring2:
                scriptUIItemIconMgr = scriptUIHeroListObjForItemTransferMgr.aScriptItemIconMgr[2];
                break;
        }

        position.x = scriptUIItemIconMgr.transform.position.x;
        position.y = scriptUIItemIconMgr.transform.position.y;
        goEquipSlotSelect.transform.position = position;
    }

    /// <summary>
    /// The cost shown is ITEM_TRANSFER__GOLD and is checked against gold, even though the label
    /// field is named for jewels; it turns red when the player cannot pay. The button is enabled
    /// only while a valid target hero and slot are held.
    /// </summary>
    private void UpdateButton()
    {
        int iButtonJewel = P3Constant.ITEM_TRANSFER__GOLD;
        if (iButtonJewel > P3GameMgr.Instance.iGold)
        {
            labelButtonJewel.text = string.Format("[c][FF0000]{0:#,#}[-][/c]",
                iButtonJewel);
        }
        else
        {
            labelButtonJewel.text = string.Format("{0:#,#}",
                iButtonJewel);
        }

        if (_targetCharacter != null &&
            _targetEquipSlotType != eEquipSlotType._None)
        {
            scriptButton.isEnabled = true;
        }
        else
        {
            scriptButton.isEnabled = false;
        }
    }

    public void Init(PanelItemEquipMgr scriptPanelItemEuqipMgr, P3Character character, eEquipSlotType equipSlotType)
    {
        scriptPanelItemEquipMgr = scriptPanelItemEuqipMgr;
        _character = character;
        _equipSlotType = equipSlotType;
        _targetCharacter = null;
        _targetEquipSlotType = eEquipSlotType._None;
        _targetUIHeroListObjForItemTransferMgr = null;
        _targetUIItemIconMgr = null;

        scriptSortButtonListMgr.Init(eSortObjType.Hero, gameObject, "OnClicked_SortButton");
        UpdateListContents();
        UpdateEquipSlotSelect(null);
        UpdateButton();
    }

    /// <summary>
    /// The checks run in a fixed order: target chosen, item types match, slot unlocked, enough
    /// gold. The first check that fails shows its message and stops. The confirmation text warns
    /// that the item already in the target slot is destroyed.
    /// </summary>
    private void OnClicked_Transfer()
    {
        if (_targetCharacter == null)
        {
            _SMMgr.ShowMessage(Util.NSL("장비 전달 오류!"), Util.NSL("장비를 전달 받을 영웅을 선택하세요."), _SMMgr.gameObject, "CloseMessage");
            return;
        }

        if (Util.GetItemTypeFromEquipSlotType(_equipSlotType) != Util.GetItemTypeFromEquipSlotType(_targetEquipSlotType))
        {
            _SMMgr.ShowMessage(Util.NSL("장비 전달 오류!"), Util.NSL("전달 받을 영웅의 장비 슬롯이 잘못되었습니다."), _SMMgr.gameObject, "CloseMessage");
            return;
        }

        if (_targetCharacter.aEquipSlotLock[(int)_targetEquipSlotType])
        {
            _SMMgr.ShowMessage(Util.NSL("장비 전달 오류!"), Util.NSL("전달 받을 영웅의 장비 슬롯이 봉인되어 있습니다."), _SMMgr.gameObject, "CloseMessage");
            return;
        }

        if (P3GameMgr.Instance.iGold < P3Constant.ITEM_TRANSFER__GOLD)
        {
            _SMMgr.ShowMessage(Util.NSL("장비 전달 오류!"), Util.NSL("장비를 전달하기 위한 골드가 부족합니다."), _SMMgr.gameObject, "CloseMessage");
            return;
        }

        P3Item equipItem = _character.aEquipSlots[(int)_equipSlotType];
        _SMMgr.ShowItemMessage(
            Util.NSL("장비 전달하기"),
            string.Format(Util.NSL("{0}에게 전달하시겠습니까?\n\n비용 : 골드 {1}개\n(기존 장비는 소멸됩니다)"), P3String.GetCharacterFullName(_targetCharacter), P3Constant.ITEM_TRANSFER__GOLD),
            equipItem, gameObject, "OnClicked_TransferOk", "OnClicked_TransferCancel");
    }

    /// <summary>
    /// The target's existing item is recorded in a separate P3Item before ProcItemTransfer runs, so
    /// the animation can still show it. An empty target slot leaves _targetPrevItem null.
    /// </summary>
    private void OnClicked_TransferOk()
    {
        if (_SMMgr.CloseMessage() == false)
            return;
        
        if (_targetCharacter.aEquipSlots[(int)_targetEquipSlotType] != null)
        {
            _targetPrevItem = new P3Item();
            _targetPrevItem.Set(_targetCharacter.aEquipSlots[(int)_targetEquipSlotType]);
        }
        else
        {
            _targetPrevItem = null;
        }

        scriptPanelItemEquipMgr.ProcItemTransfer(_targetCharacter, _targetEquipSlotType);
    }

    private void OnClicked_TransferCancel()
    {
        if (_SMMgr.CloseMessage() == false)
            return;
    }

    /// <summary>
    /// Searches the pooled rows for the one showing the target hero, matched by iSN. It stops at
    /// the first match and keeps that row only if it is visible in the scroll panel, so an
    /// off-screen target leaves the field null.
    /// </summary>
    private void FindTargetUIHeroListObjForItemTransferMgr()
    {
        foreach (UIListItem tempListItem in scriptScrollView.GetObjList())
        {
            if (tempListItem.goTarget.GetComponent<UIHeroListObjForItemTransferMgr>().GetCharacter().iSN == _targetCharacter.iSN)
            {
                if (scriptScrollView.panel.IsVisible(tempListItem.goTarget.transform.position) == true)
                {
                    _targetUIHeroListObjForItemTransferMgr = tempListItem.goTarget.GetComponent<UIHeroListObjForItemTransferMgr>();
                }
                break;
            }
        }
    }

    public void ShowItemTransferAni()
    {
        _targetUIHeroListObjForItemTransferMgr = null;
        _targetUIItemIconMgr = null;

        FindTargetUIHeroListObjForItemTransferMgr();
        // If the target row is off-screen, the scrollbar is moved to the target's row and the
        // search runs again. With columnLimit 2, the target at index 5 and 10 heroes, this gives
        // row 2 of 5 rows, so the scrollbar value is 0.4.
        if (_targetUIHeroListObjForItemTransferMgr == null)
        {
            int iIndex = -1;
            for (int i = 0; i < _listHeros.Count; ++i)
            {
                if (_listHeros[i].iSN == _targetCharacter.iSN)
                {
                    iIndex = i;
                    break;
                }
            }

            int iCurrentRow = iIndex / scriptScrollView.columnLimit;
            int iTotalRows = _listHeros.Count / scriptScrollView.columnLimit;
            scriptScrollView.verticalScrollBar.value = (float)iCurrentRow / iTotalRows;
            
            FindTargetUIHeroListObjForItemTransferMgr();
        }

        switch (_targetEquipSlotType)
        {
            case eEquipSlotType.Earring:
            case eEquipSlotType.Ring:
                _targetUIItemIconMgr = _targetUIHeroListObjForItemTransferMgr.aScriptItemIconMgr[1];
                break;
            case eEquipSlotType.Earring2:
            case eEquipSlotType.Ring2:
                _targetUIItemIconMgr = _targetUIHeroListObjForItemTransferMgr.aScriptItemIconMgr[2];
                break;
        }
        // The target icon shows the previous item while the effect flies from the current-item
        // icon to it. The new item appears only in the completion callback.
        _targetUIItemIconMgr.Init(_targetEquipSlotType, _targetPrevItem);
        MainSceneEffectMgr.Instance.ShowEnchantEffect(scriptPanelItemEquipMgr.scriptCurrentItemListObjMgr.scriptItemIconMgr.gameObject, scriptPanelItemEquipMgr.scriptCurrentItemListObjMgr.scriptItemIconMgr.transform.position, _targetUIItemIconMgr.transform.position, true, true, gameObject, "ShowItemTransferAni_Complete");
    }

    /// <summary>
    /// The item passes from the panel's equipedItem into _transferItem, and equipedItem is cleared.
    /// The panel is told to refresh through SendMessage, which does not require a receiver. The
    /// target row is then re-inited with the transferred item.
    /// </summary>
    private void ShowItemTransferAni_Complete()
    {
        _transferItem = scriptPanelItemEquipMgr.equipedItem;
        scriptPanelItemEquipMgr.equipedItem = null;
        scriptPanelItemEquipMgr.SendMessage("UpdateCurrentEquippedItemInfo", SendMessageOptions.DontRequireReceiver);
        _targetUIHeroListObjForItemTransferMgr.Init(_transferItem, _targetUIHeroListObjForItemTransferMgr.GetCharacter());
        StartCoroutine("Co_ShowItemTransferAni_Complete");
    }

    /// <summary>
    /// The message appears one second after the row updates, and its callback goes to
    /// ProcItemTransferComplete_Refresh on the panel instead of this component.
    /// </summary>
    private IEnumerator Co_ShowItemTransferAni_Complete()
    {
        yield return new WaitForSeconds(1f);
        _SMMgr.ShowItemMessage(Util.NSL("장비 전달 완료!"), Util.NSL("장비가 전달되었습니다."),
            _transferItem, scriptPanelItemEquipMgr.gameObject, "ProcItemTransferComplete_Refresh");
    }
}
