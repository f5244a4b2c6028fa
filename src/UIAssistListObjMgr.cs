/*
 * One scroll-list row showing an assist hero offered by another user: the user's name, a hero
 * card, name, stats, skill icons, a propensity icon and an action button. Init stores the assist
 * and a callback target and method name, then UpdateContents fills the UI. While the assist's
 * usable time is later than server time, the button is greyed out and ignores clicks. The
 * UpdateLeftTime coroutine refreshes the countdown every second and re-enables the button when the
 * time passes. A click sends this row to the target through SendMessage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIAssistListObjMgr : cUIScrollListBase
{
    #region public 멤버 변수들
    public UILabel labelUserName;
    public GameObject goHeroIconPosition;
    public UIHeroCard01Mgr scriptUIHeroCard01Mgr;
    public GameObject goHeroInfoModeRoot;
    public UISprite spriteHeroPropensity;
    public UILabel labelHeroName;
    public UILabel labelHP;
    public UILabel labelATT;
    public UILabel labelDEF;
    public GameObject goHeroSkillRoot;
    public GameObject[] aGoSkillSlotPosition = new GameObject[3];
    public UISkillIconMgr[] aUISkillIconMgr = new UISkillIconMgr[3];
    public GameObject goButton;
    public UISprite spriteButton;
    public UISprite spriteButtonIcon;
    public UILabel labelButton;
    public GameObject goSpriteDotLine;
    #endregion

    #region private 멤버 변수
    private P3AssistHero _assist;
    private P3Character _character;
    private GameObject _targetObject;
    private string _targetFunc;
    private bool _bButtonEnable = true;
    #endregion

    void Awake()
    {
    }

    void Reset()
    {
    }

    void OnDisable()
    {
        // The coroutine is started by name at its only start point, so it can also be stopped by
        // name here.
        StopCoroutine("UpdateLeftTime");
    }

    #region public 함수
    public P3AssistHero GetAssist()
    {
        return _assist;
    }

    void OnClicked_Button()
    {
        // Clicks are ignored while the usable-time countdown is running.
        if (_bButtonEnable == false)
            return;

        // DontRequireReceiver means a target without the named method raises no error. The row
        // passes itself as the argument.
        if (_targetObject != null && _targetFunc != null)
            _targetObject.SendMessage(_targetFunc, this, SendMessageOptions.DontRequireReceiver);
    }

    public void Init(P3AssistHero assist, GameObject targetObject, string targetFunc)
    {
        _assist = assist;
        _character = (assist == null) ? null : assist.character;
        _targetObject = targetObject;
        _targetFunc = targetFunc;
        // 영웅 선택 정보 배경
        UpdateContents();
    }

    void UpdateContents()
    {
        if (scriptUIHeroCard01Mgr == null)
        {
            // The hero card is created once and reused on later Init calls. A DragEventSender is
            // added if the prefab has none.
            scriptUIHeroCard01Mgr = Util.AddPrefabsObject("UI/prefHeroCard01", goHeroIconPosition.transform).GetComponent<UIHeroCard01Mgr>();

            if (scriptUIHeroCard01Mgr.gameObject.GetComponent<DragEventSender>() == null)
                scriptUIHeroCard01Mgr.gameObject.AddComponent<DragEventSender>();
        }
        scriptUIHeroCard01Mgr.Init(_character, true, null, null, false, false, true, true, false);

        labelUserName.text = _assist.strUserName;

        if (goHeroInfoModeRoot.activeSelf == false)
            goHeroInfoModeRoot.SetActive(true);

        labelHeroName.text = P3String.GetCharacterName(_character);
        labelHP.text = P3String.GetCharacterCombatStatString(_character, eCombatStatType.HP);
        labelATT.text = P3String.GetCharacterCombatStatString(_character, eCombatStatType.Attack);
        labelDEF.text = P3String.GetCharacterCombatStatString(_character, eCombatStatType.Defense);

        // Only skill slots 1 and 2 are filled. A slot with no position object is skipped. Missing
        // icons are created once and then re-initialised on each call.
        for (int i = 1; i <= 2; ++i)
        {
            //스킬 정보
            if (aGoSkillSlotPosition[i] == null)
                continue;

            if (aUISkillIconMgr[i] == null)
            {
                GameObject goUISkillIcon = Util.AddPrefabsObject("UI/prefSkillIcon", aGoSkillSlotPosition[i].transform);
                aUISkillIconMgr[i] = goUISkillIcon.GetComponent<UISkillIconMgr>();
                goUISkillIcon.AddComponent<DragEventSender>();
            }
            aUISkillIconMgr[i].Init(i, _character.aSkill[i], true, null, null);
        }
        // 영웅 성향 정보
        if (_character.tiCharacter.propensity_index > 0)
        {
            spriteHeroPropensity.enabled = true;
            spriteHeroPropensity.spriteName = P3String.GetHeroPropensityIconFileName(_character.tiCharacter.propensity_type, true);
        }
        else
        {
            spriteHeroPropensity.enabled = false;
        }

        // 영웅 스텟 정보
        labelHP.text = _assist.iHeroHP.ToString();
        labelATT.text = _assist.iHeroATT.ToString();
        labelDEF.text = _assist.iHeroDEF.ToString();


        // 버튼 관련
        if (_assist.dtUsableTime > Util.GetDateTimeNowByServer())
        {
            spriteButton.color = Color.gray;
            spriteButton.spriteName = "UI_Button_01_Blue";

            spriteButtonIcon.spriteName = "UI_Cancel01";
            spriteButtonIcon.MakePixelPerfect();

            labelButton.color = Color.gray;
            labelButton.text = Util.GetLeftTimeStringFromDateTime(_assist.dtUsableTime, false, false);

            StartCoroutine("UpdateLeftTime");

            _bButtonEnable = false;
        }
        else
            UpdateButton(false);
    }

    IEnumerator UpdateLeftTime()
    {
        // The label is refreshed after each one-second wait. Once server time reaches the usable
        // time, the button returns to its normal state.
        while (Util.GetDateTimeNowByServer() < _assist.dtUsableTime)
        {
            yield return new WaitForSeconds(1f);
            labelButton.text = Util.GetLeftTimeStringFromDateTime(_assist.dtUsableTime, false, false);
        }

        UpdateButton(false);
    }

    /// <summary>
    /// Re-enables clicks. The selected state shows a red button with a check and a cancel label;
    /// otherwise it shows a blue button with an arrow and a join label.
    /// </summary>
    public void UpdateButton(bool bSelected)
    {
        _bButtonEnable = true;

        if (bSelected == true)
        {
            spriteButton.color = Color.white;
            spriteButton.spriteName = "UI_Button_01_Red";

            spriteButtonIcon.spriteName = "Icon_Checked";
            spriteButtonIcon.MakePixelPerfect();

            labelButton.color = Color.white;
            labelButton.text = Util.NSL("취소하기");
        }
        else
        {
            spriteButton.color = Color.white;
            spriteButton.spriteName = "UI_Button_01_Blue";

            spriteButtonIcon.spriteName = "UI_Arrow01";
            spriteButtonIcon.MakePixelPerfect();

            labelButton.color = Color.white;
            labelButton.text = Util.NSL("같이가기");
        }
    }


    /// <summary>
    /// Changes only the icon and label text, leaving the button sprite and the enabled state as
    /// they were.
    /// </summary>
    public void UpdateButtonForChangeAssist()
    {
        spriteButtonIcon.spriteName = "UI_Change01";
        spriteButtonIcon.MakePixelPerfect();

        labelButton.color = Color.white;
        labelButton.text = Util.NSL("변경하기");
    }
    #endregion
}
