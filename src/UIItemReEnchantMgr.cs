/*
 * Shows and animates re-rolling the bonus stats of the item currently equipped in the
 * PanelItemEquipMgr. Init caches the panel, fills the left rows with the item's current bonus
 * stats, clears the right rows and prices the button from GetItemReEnchantNeedJewel. A button
 * click checks the jewel balance and asks for confirmation, and the OK callback hands the work to
 * ProcItemReEnchant on the panel. ShowReEnchant then locks input and replays every enchant level
 * on a scratch item, revealing each new bonus stat on the right. When the replay ends it reprices
 * the button, unlocks input and shows a completion message.
 */
using System.Collections;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class UIItemReEnchantMgr : MonoBehaviour
{
    public PanelItemEquipMgr scriptPanelItemEquipMgr;
    public UIItemEnchantAddableTypeInfoMgr scriptUIItemEnchantAddableTypeInfoMgr;
    /// <summary>
    /// Row slots are indexed by bonus number starting at 1, so slot 0 is never filled or read by
    /// the loops below; row 1 must be assigned in the inspector because it is the template for the
    /// rest.
    /// </summary>
    public UIItemEnchantStatInfoRowMgr[] aScriptUIItemEnchantStatInfoRowMgr_Left =
        new UIItemEnchantStatInfoRowMgr[P3Constant.ITEM_ENCHANT__MAX_LEVEL];

    public UIItemEnchantStatInfoRowMgr[] aScriptUIItemEnchantStatInfoRowMgr_Right =
        new UIItemEnchantStatInfoRowMgr[P3Constant.ITEM_ENCHANT__MAX_LEVEL];

    public UIGrid gridLeft;
    public UIGrid gridRight;
    public UIButton scriptButton;
    public UILabel labelButtonJewel;

    private SystemMsgMgr _SMMgr;
    private long _iBounsCombatStatFlagBeforeReEnchant;
    private long _iBounsCombatStatGradeFlagBeforeReEnchant;

    /// <summary>
    /// Only slots up to ITEM_ENCHANT__MAX_LEVEL / ITEM_ENCHANT__BONUS_INTERVAL are created, one per
    /// bonus. For instance, a max of 20 with an interval of 5 gives rows 1 to 4. Empty slots are
    /// cloned from row 1 under row 1's parent.
    /// </summary>
    private void Awake()
    {
        _SMMgr = SystemMsgMgr.Instance.Init();

        for (int i = P3Constant.ITEM_ENCHANT__MAX_LEVEL / P3Constant.ITEM_ENCHANT__BONUS_INTERVAL, j = 1; j <= i; ++j)
        {
            if (aScriptUIItemEnchantStatInfoRowMgr_Left[j] == null)
            {
                aScriptUIItemEnchantStatInfoRowMgr_Left[j] =
                    Util.AddPrefabsObject(aScriptUIItemEnchantStatInfoRowMgr_Left[1].gameObject,
                        aScriptUIItemEnchantStatInfoRowMgr_Left[1].transform.parent).GetComponent<UIItemEnchantStatInfoRowMgr>();
                aScriptUIItemEnchantStatInfoRowMgr_Left[j].name = "ItemStatInfoRow" + j;
            }

            if (aScriptUIItemEnchantStatInfoRowMgr_Right[j] == null)
            {
                aScriptUIItemEnchantStatInfoRowMgr_Right[j] =
                    Util.AddPrefabsObject(aScriptUIItemEnchantStatInfoRowMgr_Right[1].gameObject,
                        aScriptUIItemEnchantStatInfoRowMgr_Right[1].transform.parent).GetComponent<UIItemEnchantStatInfoRowMgr>();
                aScriptUIItemEnchantStatInfoRowMgr_Right[j].name = "ItemStatInfoRow" + j;
            }
        }

        // Repositioning runs after all the clones exist so that each grid lays out its full set of
        // rows at once.
        gridLeft.Reposition();
        gridRight.Reposition();
    }

    private void OnClicked_CloseMessage()
    {
        _SMMgr.CloseMessage();
    }

    /// <summary>
    /// iNeedJewelForReEnchant is written by UpdateButtons, so Init must have run before this check
    /// means anything. The confirmation dialog calls back into this component by method name, so
    /// the two handler names passed here must match the methods below.
    /// </summary>
    private void OnClicked_ItemReEnchant()
    {
        if (P3GameMgr.Instance.iJewel < scriptPanelItemEquipMgr.iNeedJewelForReEnchant)
        {
            _SMMgr.ShowMessage(
                Util.NSL("알림!"),
                Util.NSL("아이템 재감정에 필요한 보석이 부족합니다."),
                _SMMgr.gameObject, "CloseMessage");
        }
        else
        {
            _SMMgr.ShowItemMessage(
                Util.NSL("아이템 재감정"),
                string.Format(
                    Util.NSL("보석 {0}개를 사용해서 재감정 하시겠습니까?"),
                    scriptPanelItemEquipMgr.iNeedJewelForReEnchant),
                scriptPanelItemEquipMgr.equipedItem, gameObject, "OnClicked_ItemReEnchantOK", "OnClicked_CloseMessage");
        }
    }

    /// <summary>
    /// The re-enchant is started only when CloseMessage reports true, so a dialog that fails to
    /// close does not trigger a second request.
    /// </summary>
    private void OnClicked_ItemReEnchantOK()
    {
        if (_SMMgr.CloseMessage() == false)
            return;

        _iBounsCombatStatFlagBeforeReEnchant = (long)scriptPanelItemEquipMgr.equipedItem.iBonusCombatStatFlag;
        _iBounsCombatStatGradeFlagBeforeReEnchant = scriptPanelItemEquipMgr.equipedItem.iBonusCombatStatGradeFlag;
        scriptPanelItemEquipMgr.ProcItemReEnchant();
    }

    private string CreateBonusStatInfoString(int iEnchantLevel, eCombatStatType combatStatType, int iBonusCombatStatGradeIndex)
    {
        return string.Format(
            "\n{0} {1:D2} : ({5}){2} +{3} ({6}:{4})",
            Util.NSL("강화레벨"),
            iEnchantLevel,
            P3String.GetCombatStatTypeName(combatStatType),
            scriptPanelItemEquipMgr.equipedItem.tiItemEnchant.aBonusCombatStat[(int)combatStatType, iBonusCombatStatGradeIndex],
            P3String.GetItemBonusCombatStatGradeName(iBonusCombatStatGradeIndex),
            (int)combatStatType, iBonusCombatStatGradeIndex);
    }

    private string CreateBonusStatString(long iBonusCombatStatFlagValue, long iBonusCombatStatGradeFlagValue, System.Text.StringBuilder sb = null)
    {
        if (sb == null)
            sb = P3String.GetStringBuilder();

        int iBounsStatCount = 0;
        long iBonusStatType = iBonusCombatStatFlagValue;
        long iBonusStatGradeIndex = iBonusCombatStatGradeFlagValue;
        long iValue1 = 0;
        long iValue2 = 0;

        while (iBonusStatType > 0)
        {
            ++iBounsStatCount;

            iValue1 = iBonusStatType % 10;
            iValue2 = iBonusStatGradeIndex % 10;
            if (iValue1 <= 0 || iValue1 >= 8)
            {
                sb.Append("iBonusCombatStatFlagValue. ItemSN : " + scriptPanelItemEquipMgr.equipedItem.iSN + ", ItemFlag : " + scriptPanelItemEquipMgr.equipedItem.iBonusCombatStatFlag);
            }
            else if (iValue2 <= 0 || iValue2 >= 4)
            {
                sb.Append("iBonusCombatStatGradeFlagValue. ItemSN : " + scriptPanelItemEquipMgr.equipedItem.iSN + ", ItemFlag : " + scriptPanelItemEquipMgr.equipedItem.iBonusCombatStatGradeFlag);
            }
            else
            {
                sb.Append(CreateBonusStatInfoString(iBounsStatCount * P3Constant.ITEM_ENCHANT__BONUS_INTERVAL, (eCombatStatType)iValue1, (int)iValue2));
            }
            iBonusStatType /= 10;
            iBonusStatGradeIndex /= 10;
        }
        return sb.ToString();
    }

    /// <summary>
    /// The left column shows the stats the item has now. The right column is cleared so that
    /// CoShowItemReEnchant can fill it row by row.
    /// </summary>
    private void UpdateContents()
    {
        P3Item tempItem = scriptPanelItemEquipMgr.equipedItem;
        scriptUIItemEnchantAddableTypeInfoMgr.Init(tempItem);
        UpdateLeft(tempItem);
        UpdateRight(tempItem, true);
    }

    /// <summary>
    /// Row i stands for enchant level i * ITEM_ENCHANT__BONUS_INTERVAL. It is filled only if the
    /// item has reached that level; integer division decides this. With an interval of 5 and
    /// enchant level 12, rows 1 and 2 show a stat, and every higher row is reset to _None with a
    /// value of 0.
    /// </summary>
    private void UpdateLeft(P3Item tempItem)
    {
        for (int i = 1; i < aScriptUIItemEnchantStatInfoRowMgr_Left.Length; ++i)
        {
            if (aScriptUIItemEnchantStatInfoRowMgr_Left[i] == null)
                continue;

            if (i <= tempItem.iEnchantLevel / P3Constant.ITEM_ENCHANT__BONUS_INTERVAL)
            {
                int type = (int)tempItem.GetItemBonusStatType(i);
                int grade = tempItem.GetItemBonusStatGradeIndex(i);
                // The shown value is read from the item's enchant table, indexed by stat type and
                // grade index.
                aScriptUIItemEnchantStatInfoRowMgr_Left[i].Init(i * P3Constant.ITEM_ENCHANT__BONUS_INTERVAL, (eCombatStatType)type, (int)tempItem.tiItemEnchant.aBonusCombatStat[type, grade], false);
            }
            else
            {
                aScriptUIItemEnchantStatInfoRowMgr_Left[i].Init(i * P3Constant.ITEM_ENCHANT__BONUS_INTERVAL, eCombatStatType._None, 0, false);
            }
        }
    }

    /// <summary>
    /// When bClear is true every row is cleared whatever the item's level. Otherwise rows follow
    /// the same level cut-off as UpdateLeft.
    /// </summary>
    private void UpdateRight(P3Item tempItem, bool bClear)
    {
        for (int i = 1; i < aScriptUIItemEnchantStatInfoRowMgr_Right.Length; ++i)
        {
            if (aScriptUIItemEnchantStatInfoRowMgr_Right[i] == null)
                continue;

            if (bClear)
            {
                aScriptUIItemEnchantStatInfoRowMgr_Right[i].Clear();
            }
            else if (i <= tempItem.iEnchantLevel / P3Constant.ITEM_ENCHANT__BONUS_INTERVAL)
            {
                int type = (int)tempItem.GetItemBonusStatType(i);
                int grade = tempItem.GetItemBonusStatGradeIndex(i);
                aScriptUIItemEnchantStatInfoRowMgr_Right[i].Init(i * P3Constant.ITEM_ENCHANT__BONUS_INTERVAL, (eCombatStatType)i, (int)tempItem.tiItemEnchant.aBonusCombatStat[type, grade], false);
            }
            else
            {
                aScriptUIItemEnchantStatInfoRowMgr_Right[i].Init(i * P3Constant.ITEM_ENCHANT__BONUS_INTERVAL, eCombatStatType._None, 0, false);
            }
        }
    }

    /// <summary>
    /// Recomputes the jewel cost and stores it on the panel, where OnClicked_ItemReEnchant reads
    /// it. A cost the player cannot afford is wrapped in a red color tag. The "#,#" format groups
    /// thousands and prints nothing for a cost of 0.
    /// </summary>
    private void UpdateButtons()
    {
        P3Item tempItem = scriptPanelItemEquipMgr.equipedItem;
        scriptPanelItemEquipMgr.iNeedJewelForReEnchant = tempItem.GetItemReEnchantNeedJewel();
        if (scriptPanelItemEquipMgr.iNeedJewelForReEnchant > P3GameMgr.Instance.iJewel)
        {
            labelButtonJewel.text = string.Format("[c][FF0000]{0:#,#}[-][/c]",
                scriptPanelItemEquipMgr.iNeedJewelForReEnchant);
        }
        else
        {
            labelButtonJewel.text = string.Format("{0:#,#}",
                scriptPanelItemEquipMgr.iNeedJewelForReEnchant);
        }
        // This re-enables the button that ShowReEnchant disables, which is why the coroutine calls
        // this method when it finishes.
        scriptButton.isEnabled = true;
    }

    public void Init(PanelItemEquipMgr scriptPanelItemEquipMgr)
    {
        this.scriptPanelItemEquipMgr = scriptPanelItemEquipMgr;
        UpdateContents();
        UpdateButtons();
    }

    /// <summary>
    /// Input stays blocked and the button stays disabled until CoShowItemReEnchant reaches its end,
    /// because only the coroutine unblocks input and calls UpdateButtons.
    /// </summary>
    public void ShowReEnchant()
    {
        PanelBorderMgr.Instance.BlockInput(true);
        scriptButton.isEnabled = false;
        StartCoroutine(CoShowItemReEnchant());
    }

    /// <summary>
    /// A scratch P3Item built from the equipped item's iSN and iIndex climbs from level 1 to the
    /// equipped item's enchant level, one step every 0.5 s, and the current-item display shows each
    /// step. At every multiple of the bonus interval, the equipped item's bonus for that slot is
    /// added to the scratch item's flags and shown in the matching right-hand row. The run lasts
    /// level * 0.5 + 1.5 seconds; level 10 takes 6.5 s.
    /// </summary>
    private IEnumerator CoShowItemReEnchant()
    {
        P3Item equipItem = scriptPanelItemEquipMgr.equipedItem;
        P3Item tempItem = new P3Item();
        tempItem.Set(equipItem.iSN, (int)equipItem.iIndex, 0, 0, 1, 0, 0);

        int iBounsStatCount = 0;
        long iBonusStatType = 0;
        long iBonusStatGradeIndex = 0;

        for (int iReEnchantLevel = 1; iReEnchantLevel <= scriptPanelItemEquipMgr.equipedItem.iEnchantLevel; ++iReEnchantLevel)
        {
            tempItem.iEnchantLevel = iReEnchantLevel;
            if (iReEnchantLevel % P3Constant.ITEM_ENCHANT__BONUS_INTERVAL == 0)
            {
                iBounsStatCount = iReEnchantLevel / P3Constant.ITEM_ENCHANT__BONUS_INTERVAL;
                iBonusStatType = (int)equipItem.GetItemBonusStatType(iBounsStatCount);
                iBonusStatGradeIndex = equipItem.GetItemBonusStatGradeIndex(iBounsStatCount);

                // The first bonus is written straight into the flags, which also discards whatever
                // value the flags held before.
                if (iBounsStatCount == 1)
                {
                    tempItem.iBonusCombatStatFlag = iBonusStatType;
                    tempItem.iBonusCombatStatGradeFlag = iBonusStatGradeIndex;
                }
                else
                {
                    // Each later bonus is multiplied by Util.MathPow_Long(10, slot - 1) and added
                    // onto the flags. Each slot's type and grade therefore go into their own place
                    // in the two flag values.
                    long iAddValue = iBonusStatType * Util.MathPow_Long(10, iBounsStatCount - 1);
                    tempItem.iBonusCombatStatFlag += iAddValue;

                    iAddValue = iBonusStatGradeIndex * Util.MathPow_Long(10, iBounsStatCount - 1);
                    tempItem.iBonusCombatStatGradeFlag += iAddValue;
                }

                // Stats are recomputed before the row is filled, so the row reads the scratch
                // item's enchant table after the new bonus is applied.
                tempItem.UpdateCombatStats();
                aScriptUIItemEnchantStatInfoRowMgr_Right[iBounsStatCount].Init(iReEnchantLevel, (eCombatStatType)iBonusStatType, (int)tempItem.tiItemEnchant.aBonusCombatStat[iBonusStatType, iBonusStatGradeIndex], true);
            }

            scriptPanelItemEquipMgr.scriptCurrentItemListObjMgr.Init(tempItem);

            yield return new WaitForSeconds(0.5f);
        }

        yield return new WaitForSeconds(1.5f);

        // Repricing comes first, then input is unblocked and the result dialog is shown, so the
        // button is already correct when the player can touch it again.
        UpdateButtons();
        PanelBorderMgr.Instance.BlockInput(false);
        _SMMgr.ShowItemMessage(
            Util.NSL("아이템 재감정 완료"),
            Util.NSL("아이템 재감정이 완료되었습니다."),
            equipItem, gameObject, "OnClicked_CloseMessage");
    }

}
