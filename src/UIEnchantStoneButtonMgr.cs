/*
 * Drives one enchant-stone choice button. InitForEnchant fills icon, grade, name and an
 * owned/needed count for the character's next enchant level, and UpdateInfos switches background
 * sprite, text colour and toggle between selected and unselected. InitForEnchant always ends in
 * the unselected state.
 */
using UnityEngine;

public class UIEnchantStoneButtonMgr : MonoBehaviour
{
    public UIButton button;
    public UISprite spriteBG;
    public UISprite spriteItemIcon;
    public UISprite spriteItemGrade;
    public UILabel labelName;
    public UILabel labelCount;
    public UIToggle toggle;

    public int iHeroEnchantStoneGrade;
    public int iCharacterEnchantTableIndex;
    [HideInInspector]
    public P3TICharacterEnchant tiCharacterEnchant;

    private bool _bSelected = false;
    private int _iNextEnchantLevel;

    /// <summary>
    /// Dark brown, used for unselected text; the white colour below is used for selected text.
    /// </summary>
    private Color _colorTabButtonON = new Color(86.0f / 255.0f, 44.0f / 255.0f, 11.0f / 255.0f, 1);
    private Color _colorTabButtonOFF = new Color(255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f, 1);

    public void InitForEnchant(int iHeroEnchantStoneGrade, P3TICharacterEnchant tiCharacterEnchant, P3Character character)
    {
        this.iHeroEnchantStoneGrade = iHeroEnchantStoneGrade;
        this.tiCharacterEnchant = tiCharacterEnchant;

        if (tiCharacterEnchant != null)
        {
            iCharacterEnchantTableIndex = tiCharacterEnchant.index;//강화석 테이블 인덱스는 등급과 같기 때문에
        }

        // character must be non-null; the cost looked up later is the one for this next level.
        _iNextEnchantLevel = character.iEnchantLevel + 1;

        _bSelected = false;

        // The stone's item row comes from mapping the grade through
        // Util.GetItemIndexByHeroEnchantStoneGrade.
        P3TIItem data = (P3TIItem)P3TableMgr.Instance.GetData(eTableType.Item, Util.GetItemIndexByHeroEnchantStoneGrade(iHeroEnchantStoneGrade));

        spriteItemIcon.spriteName = P3String.GetItemIconFileName(data.index);
        spriteItemGrade.spriteName = P3String.GetItemGradeIconFileName(data.grade);
        labelName.text = data.NSL_name();

        if (tiCharacterEnchant != null)
        {
            // During the HeroEnchant tutorial, while the stored tutorial flag is not yet
            // HeroEnchant, the needed count shows as 0.
            if (PanelTutorialMgr.isRunning && PanelTutorialMgr.currTutorialType == eTutorialType.HeroEnchant && P3TutorialMgr.GetTutotialTypeFlag() != eTutorialType.HeroEnchant)
            {
                labelCount.text = string.Format("{0:#,0}/{1}", P3GameMgr.Instance.aHeroEnchantStones[iHeroEnchantStoneGrade], 0);
            }
            else
            {
                // Owned stones at or above the cost show plainly; fewer show the owned count in
                // red via NGUI colour tags. {0:#,0} groups thousands, so 12345 shows as 12,345.
                if (P3GameMgr.Instance.aHeroEnchantStones[iHeroEnchantStoneGrade] >= tiCharacterEnchant.aEnchantStoneCountBySourceEnchantLevel[_iNextEnchantLevel])
                {
                    labelCount.text = string.Format("{0:#,0}/{1}", P3GameMgr.Instance.aHeroEnchantStones[iHeroEnchantStoneGrade], tiCharacterEnchant.aEnchantStoneCountBySourceEnchantLevel[_iNextEnchantLevel]);
                }
                else
                {
                    labelCount.text = string.Format("[c][ff0000]{0:#,0}[-][/c]/{1}", P3GameMgr.Instance.aHeroEnchantStones[iHeroEnchantStoneGrade], tiCharacterEnchant.aEnchantStoneCountBySourceEnchantLevel[_iNextEnchantLevel]);
                }
            }
        }
        else
        {
            // With no enchant table the needed count shows as 0.
            labelCount.text = string.Format("{0:#,0}/{1}", P3GameMgr.Instance.aHeroEnchantStones[iHeroEnchantStoneGrade], 0);
        }

        toggle.value = _bSelected;

        UpdateInfos(_bSelected);
    }

    /// <summary>
    /// Sets the stored state, background sprite, label colours and toggle together so they stay in
    /// step.
    /// </summary>
    public void UpdateInfos(bool bSelected)
    {
        _bSelected = bSelected;
        if (_bSelected == false)
        {
            button.normalSprite = "BG_SortSelect00";

            labelName.color = _colorTabButtonON;
            labelCount.color = _colorTabButtonON;
        }
        else
        {
            button.normalSprite = "BG_SortSelect01";

            labelName.color = _colorTabButtonOFF;
            labelCount.color = _colorTabButtonOFF;
        }

        toggle.value = _bSelected;
    }
}
