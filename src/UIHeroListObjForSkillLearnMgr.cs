/*
 * Shows one hero as a scroll-list row where the user picks which of the hero's two skill slots a
 * target skill is learned into. Init stores the target skill, the character and the callback
 * target, fills the hero card, refreshes skill slots 1 and 2 and clears the highlight. A slot the
 * target skill can learn gets a click handler that stores the skill's iSlotIndex and sends the
 * callback with this row. Any other slot is greyed out and cannot be clicked. Awake wires the
 * long-press popups and drag-scroll forwarding once.
 */
using UnityEngine;

public class UIHeroListObjForSkillLearnMgr : cUIScrollListBase
{
	public GameObject goHeroCardRoot;
    public UIHeroCard01Mgr scriptUIHeroCard01Mgr;
    /// <summary>
    /// 0 means no slot is selected. A click stores the clicked skill's iSlotIndex here.
    /// </summary>
    public int iSelectedSkillSlot;

	P3Skill _targetSkill;
	P3Character _character;
	GameObject _targetObject;
	string _targetFunc;

	/// <summary>
	/// Only elements 1 and 2 are used, one for each of the character's skill slots 1 and 2.
	/// </summary>
	public UISkillCardMiniMgr[] aScriptSkillCardMiniMgr = new UISkillCardMiniMgr[3];

    #region UIHeroCard01Mgr
    void Awake()
	{
        // With no card assigned, one is taken from the prefab pool under goHeroCardRoot, so that
        // field must then be set.
        if (scriptUIHeroCard01Mgr == null)
        {
            var obj = P3PrefabMemoryPoolMgr.GetPrefab(P3PrefabMemoryPoolMgr.ePrefabType.HeroCard, goHeroCardRoot.transform);
            scriptUIHeroCard01Mgr = obj.GetComponent<UIHeroCard01Mgr>();
        }

        // A sender is added only where none exists, and it routes long presses back here by method
        // name.
        if (scriptUIHeroCard01Mgr.GetComponent<LongPressEventSender>() == null)
            scriptUIHeroCard01Mgr.gameObject.AddComponent<LongPressEventSender>().Init(this.gameObject, "OnLongPressed_HeroCard");
        if (aScriptSkillCardMiniMgr[1].GetComponent<LongPressEventSender>() == null)
            aScriptSkillCardMiniMgr[1].gameObject.AddComponent<LongPressEventSender>().Init(this.gameObject, "OnLongPressed_SkillCardMini");
        if (aScriptSkillCardMiniMgr[2].GetComponent<LongPressEventSender>() == null)
            aScriptSkillCardMiniMgr[2].gameObject.AddComponent<LongPressEventSender>().Init(this.gameObject, "OnLongPressed_SkillCardMini");

        // These components let drags that start on the card or the mini cards scroll the parent
        // list.
        scriptUIHeroCard01Mgr.gameObject.AddComponent<UIDragScrollView>();
        aScriptSkillCardMiniMgr[1].gameObject.AddComponent<UIDragScrollView>();
        aScriptSkillCardMiniMgr[2].gameObject.AddComponent<UIDragScrollView>();
	}

    public P3Character GetCharacter()
    {
        return this._character;
    }

    void OnLongPressed_HeroCard()
    {
        Debug.Log("OnLongPressed_HeroCard");
        P3GlobalDatas.scriptMainSceneMgr.gameObject.SendMessage("OnHeroIconLongPress", scriptUIHeroCard01Mgr, SendMessageOptions.DontRequireReceiver);
    }
    /// <summary>
    /// The popup opens only when the pressed card holds a skill. The final false is passed through
    /// unchanged to ShowSkillMessage.
    /// </summary>
    void OnLongPressed_SkillCardMini(GameObject go)
	{
        var scriptSkillCardMiniMgr = go.GetComponent<UISkillCardMiniMgr>();
        if (scriptSkillCardMiniMgr == null)
        {
            return;
        }

        var skill = scriptSkillCardMiniMgr.GetSkill();
        if (skill == null)
        {
            return;
        }

        P3SoundPlayer.Touch01();
        SystemMsgMgr.Instance.ShowSkillMessage(string.Empty, string.Empty, skill, SystemMsgMgr.Instance.gameObject, "CloseMessage", null, false);
	}
    /// <summary>
    /// This callback is registered only on learnable slots in UpdateSkillSlotInfo. The receiver
    /// gets this row and can read iSelectedSkillSlot and GetCharacter.
    /// </summary>
    void OnClicked_SkillCardMini(UISkillCardMiniMgr scriptUISkillCardMiniMgr)
	{
        var skill = scriptUISkillCardMiniMgr.GetSkill();
        // A card with no skill ignores the click, so the previous selection stays.
        if (skill == null)
        {
            return;
        }

        Debug.Log("OnClicked_SkillCardMini : " + skill.iSlotIndex);
        this.iSelectedSkillSlot = skill.iSlotIndex;

		if (this._targetObject != null && this._targetFunc != null) {
			this._targetObject.SendMessage(this._targetFunc, this, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	/// <summary>
	/// All four arguments are stored without defaults. _targetSkill is dereferenced for every
	/// visible slot in UpdateSkillSlotInfo.
	/// </summary>
	public void Init(P3Skill targetSkill, P3Character character, GameObject targetObject, string targetFunc)
	{
        this._targetSkill = targetSkill;
        this._character = character;
        this._targetObject = targetObject;
        this._targetFunc = targetFunc;

        this.iSelectedSkillSlot = 0;

        this.scriptUIHeroCard01Mgr.Init(this._character, bShowMiniInfoWhenTouch: false);
        this.UpdateSkillSlotInfo();
        // Removes the highlight from both cards. It also sets iSelectedSkillSlot to 0 again,
        // repeating the assignment above.
        this.UpdateSkillSlotSelect(0);
    }

    void UpdateSkillSlotInfo()
    {
        // Skill slots 1 and 2 map to the mini cards with the same index.
        for (int i = 1; i <= 2; i++)
        {
            var skill = this._character != null ? this._character.aSkill[i] : null;
            // ResetSkill runs with the character and the slot index before the checks below, so
            // they see the refreshed skill values.
            if (this._character != null)
                skill.ResetSkill(this._character, i);

            // A missing skill, or one whose iIndex is 0, counts as an empty slot and its card is
            // hidden. The activeSelf checks skip SetActive calls that would change nothing.
            if (skill == null || (int)skill.iIndex == 0)
            {
                if (this.aScriptSkillCardMiniMgr[i].gameObject.activeSelf)
                    this.aScriptSkillCardMiniMgr[i].gameObject.SetActive(false);
            }
            else
            {
                if (!this.aScriptSkillCardMiniMgr[i].gameObject.activeSelf)
                    this.aScriptSkillCardMiniMgr[i].gameObject.SetActive(true);

                // A learnable slot gets the click callback, the learn chance from
                // GetLearnSkillChange and the normal sprite. A slot that cannot learn is
                // initialised without a callback and uses the disabled sprite.
                if (this._targetSkill.IsLearnableSkill(skill))
                {
                    this.aScriptSkillCardMiniMgr[i].Init(skill, this.gameObject, "OnClicked_SkillCardMini");
                    this.aScriptSkillCardMiniMgr[i].UpdateLearnSkillChance(this._targetSkill.GetLearnSkillChange(skill.tiSkill));
                    this.aScriptSkillCardMiniMgr[i].SetDisableSprite(false);

                    // The required enchant level is hidden only in the SkillLearn tutorial, and
                    // only on the row whose character is the tutorial's material character. Every
                    // other row shows it.
                    if (PanelTutorialMgr.isRunning && PanelTutorialMgr.currTutorialType == eTutorialType.SkillLearn
                        && object.ReferenceEquals(PanelTutorialMgr.Instance.tempMaterialCharacter, this._character))
                    {
                        // 스킬학습 튜토리얼 - 강화수치 관련 표시하지 않음
                    }
                    else
                    {
                        this.aScriptSkillCardMiniMgr[i].UpdateNeedSkillEnchantLevel(this._targetSkill.iEnchantLevel);
                    }
                }
                else
                {
                    this.aScriptSkillCardMiniMgr[i].Init(skill, null, null);
                    this.aScriptSkillCardMiniMgr[i].SetDisableSprite(true);
                }
            }
        }
    }
    /// <summary>
    /// An argument of 0 clears both highlights, and 1 or 2 highlights only that card. Any other
    /// value runs the loop without a match, so both highlights clear, the same as 0.
    /// </summary>
    public void UpdateSkillSlotSelect(int iSelectSkillIndex)
    {
        this.iSelectedSkillSlot = iSelectSkillIndex;
        if (this.iSelectedSkillSlot == 0)
        {
            this.aScriptSkillCardMiniMgr[1].SetSelectBG(false);
            this.aScriptSkillCardMiniMgr[2].SetSelectBG(false);
        }
        else
        {
            for (int i = 1; i <= 2; i++)
            {
                if (i == this.iSelectedSkillSlot)
                    this.aScriptSkillCardMiniMgr[i].SetSelectBG(true);
                else
                    this.aScriptSkillCardMiniMgr[i].SetSelectBG(false);
            }
        }
    }
    #endregion
}
