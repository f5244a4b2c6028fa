/*
 * Drives the result popup shown after a battle simulation: InitForReward lays out the panel, fills
 * the user, party and reward views from a GainItems, and starts a chain of animations, while
 * InitForDefeat only shows the party and wires the defeat exit button. The reward chain runs in
 * order: hero exp bars animate per party slot, each finished bar calls OnUpdateHeroExpComplete,
 * and after four calls the user exp bar animates through iTween callbacks, pausing for the
 * level-up message when the gain crosses the requirement. When the user exp stage ends,
 * OnUpdateUserExpComplete opens the prepared reward boxes and shows the exit button. The party
 * loops and the reward box filling start at index 1.
 */
using System.Collections.Generic;
using UnityEngine;
using dralelor;
using CodeStage.AntiCheat.ObscuredTypes;

public class UIBattleSimulationResultMgr : MonoBehaviour {

    /// <summary>
    /// Party slots 1 to 4 get pooled hero cards; they are fetched in UpdateCurrentPartyHerosInfo
    /// and returned to the pool in OnDisable.
    /// </summary>
    public UIHeroCard01Mgr[] aScriptUIHeroCard01Mgr = new UIHeroCard01Mgr[5];
	public UIBattleSimulationResultLevelUpMgr[] aScriptLevelUpMgr = new UIBattleSimulationResultLevelUpMgr[5];

	public GameObject goClearMessage;

	public GameObject goHerosOnlyRoot;
	public UILabel labelHeroExpTitle;
	public UILabel label_total_exp; 
	public UISprite spriteAddExp;
    public UISprite spriteExpBoost;
	private P3PartyListMgr _partyListMgr;

	public GameObject goRewardOnlyRoot;
	public GameObject goUserExpRoot;
	public UILabel labelAddUserExp;
	public UISprite spriteUserIcon;
	public UILabel labelUserLevel;
	public UILabel labelUserNickName;
	public UISlider sliderUserExp;
	public UILabel labelUserExp;

	public GameObject goBoxRewardOnlyRoot;
	public GameObject goGoldRoot;
	public UILabel labelGold;

	public UIGrid scriptUIListGrid;
	public GameObject goBattleRewardBoxList000;
	public UILabel labelNoRewardMessage;
	/// <summary>
	/// Reward boxes are copied from goBattleRewardBoxList000 into indices starting at 1 and kept
	/// for reuse across openings; Reset only hides them.
	/// </summary>
	public UIBattleRewardBoxMgr[] aScriptBattleRewardBoxListMgr = new UIBattleRewardBoxMgr[11];

	public GameObject goButtonExit_Reward;

	public GameObject goDefeatOnlyRoot;
	public GameObject goButtonExit_Defeat;

	private eUIBattleRewardMode	_currUIBattleRewardMode;
	private eTowerType _currTowerType;
	private int _currFloor;
	private GainItems _gainItems;
	private List<P3BattleBoxReward> _listBoxRewards = new List<P3BattleBoxReward>();
	private int _iRewardItemCount;

	private int	_iBackupUserLevel;
	private int	_iBackupUserExp;
	private int _iBackupUserReqExpForLevelUp;
	/// <summary>
	/// _iLeftAddUserExp is user exp not yet animated and _iCurrUserExp is the bar's starting exp
	/// within the current level; a level-up subtracts the part that filled the bar and resets the
	/// start to 0.
	/// </summary>
	private int _iLeftAddUserExp;
	private int _iCurrAddUserExp;
	private int _iCurrUserExp;

	private int _iTotalHeroExp;
    /// <summary>
    /// Counts hero exp animations that have finished; OnUpdateHeroExpComplete waits for four, one
    /// per party slot 1 to 4.
    /// </summary>
    private int _hero_exp_complete_count;

	private GameObject _targetObject;
	private string _targetFunc;

    /// <summary>
    /// One entry per hero that reached max level in this result, held so the reward messages appear
    /// only after all hero bars finish.
    /// </summary>
    struct sMaxLevelCharacterResult
    {
        public P3Character character;
        public bool bFirstMaxLevel;
    }
    List<sMaxLevelCharacterResult> _listFirstMaxLevel = new List<sMaxLevelCharacterResult>();

	void Awake()
	{
		// The template box gets its list object child before being hidden; hidden, it is used only
		// as the source copied in GetNextUIBattleRewardBoxListMgr.
		GameObject goNewPrefabsObj = Util.AddPrefabsObject("UI/prefBattleRewardListObj", goBattleRewardBoxList000.transform);
		goBattleRewardBoxList000.GetComponent<UIBattleRewardBoxMgr>().scriptBattleListObj = goNewPrefabsObj.GetComponent<UIBattleRewardListObjMgr>();
		goBattleRewardBoxList000.SetActive(false);
	}

    void OnDisable()
    {
        // Pooled cards go back to the pool and the slots are nulled, so the next opening fetches
        // cards from the pool again.
        for (int i = 1; i < aScriptUIHeroCard01Mgr.Length; i++)
        {
            if (aScriptUIHeroCard01Mgr[i] != null)
            {
                P3PrefabMemoryPoolMgr.SetPrefab(P3PrefabMemoryPoolMgr.ePrefabType.HeroCard, aScriptUIHeroCard01Mgr[i].gameObject);
                aScriptUIHeroCard01Mgr[i] = null;
            }
        }
    }

	/// <summary>
	/// Builds a sample GainItems with gold, elements, materials, three boxes and one posted hero,
	/// then runs the reward flow on it. The account exp is set to the requirement minus 50, so the
	/// 100 user exp animates without a level-up.
	/// </summary>
	public void Test_OnClicked_Close()
	{
		GainItems gainItems = new GainItems();
		gainItems.AddGainGold(10000);
		gainItems.AddGainElement(1, 1);
		gainItems.AddGainElement(6, 6);
		gainItems.AddGainMaterial(0, 1);
		gainItems.AddGainMaterial(1, 2);
		gainItems.super_boss_key = 9;
		gainItems.iBackupUserLevel = (int)P3GameMgr.Instance.account.userLevel;
		gainItems.iBackupUserExp = P3GameMgr.Instance.account.tiUserLevel.require_exp_for_levelup - 150;
		gainItems.iBackupUserReqExpForLevelUp = P3GameMgr.Instance.account.tiUserLevel.require_exp_for_levelup;
		gainItems.user_exp = 100;
		P3GameMgr.Instance.account.userExp = gainItems.iBackupUserExp + gainItems.user_exp;

		P3BattleBoxReward box = null;
		box = new P3BattleBoxReward(); 
		box.battleRewardType = eBattleRewardType.Gold; box.iBoxType = 1; box.iSubType = 1;	box.iCount = 100;
		gainItems.listBox.Add(box);
		box = new P3BattleBoxReward();
		box.battleRewardType = eBattleRewardType.Element; box.iBoxType = 2; box.iSubType = 2; box.iCount = 99;
		gainItems.listBox.Add(box);
		box = new P3BattleBoxReward();
		box.battleRewardType = eBattleRewardType.Hero;
		box.iBoxType = 3; box.iSubType = 100; box.iCount = 1;
		gainItems.listBox.Add(box);
		gainItems.iPostHeroCount = 1;

		this._currUIBattleRewardMode = eUIBattleRewardMode.Reward;
		P3GlobalDatas.UpdateDungeonInfo(eDUNGEON_SN.F_05);
		// The mode was just set to Reward, so the Reward case is the one taken.
		switch (_currUIBattleRewardMode)
		{
			case eUIBattleRewardMode.Reward:
				InitForReward(eTowerType.Normal, 5, gainItems, this.gameObject, "Test_OnClicked_Close");
				break;
			case eUIBattleRewardMode.Defeat:
				InitForDefeat(eTowerType.Normal, 5, gainItems, this.gameObject, "Test_OnClicked_Close");
				break;
		}
	}

    // Update is called once per frame
    void Update()
    {
    }

	void OnClick()
	{
		Debug.Log("OnClick");
	}

	void Reset()
	{
		// Hides boxes left visible by an earlier result; index 0 is left alone.
		for (int i = 1; i < aScriptBattleRewardBoxListMgr.Length; i++)
		{
			if (aScriptBattleRewardBoxListMgr[i] != null)
			{
				aScriptBattleRewardBoxListMgr[i].gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Sets up the victory result. The order matters: InitUserExp sets the backup level used by the
	/// exit button check at the end, and UpdateCurrentPartyHerosInfo fills _partyListMgr before
	/// UpdatePartyExpInfo matches heroes to slots. Premium mode shows the hero exp area and moves
	/// the clear message and reward area to fit both; otherwise only rewards are shown.
	/// </summary>
	public void InitForReward(eTowerType towerType, int iFloor, GainItems gainItems, GameObject targetObject, string exitFunc)
	{
		Reset();

		_currUIBattleRewardMode = eUIBattleRewardMode.Exp;
		_currTowerType = towerType;
		_currFloor = iFloor;
		_gainItems = gainItems;

		goDefeatOnlyRoot.SetActive(false);
		if (P3GlobalDatas.currBattleSimulationMode == eBattleSimulationMode.Premium)
		{
			goHerosOnlyRoot.SetActive(true);
			goRewardOnlyRoot.SetActive(true);
			goClearMessage.transform.localPosition = new Vector3(0f, 480f, 0f);
			goRewardOnlyRoot.transform.localPosition = new Vector3(0f, 6f, 0f);
		}
		else
		{
			goHerosOnlyRoot.SetActive(false);
			goRewardOnlyRoot.SetActive(true);
			goClearMessage.transform.localPosition = new Vector3(0f, 325f, 0f);
			goRewardOnlyRoot.transform.localPosition = new Vector3(0f, 166f, 0f);
		}

		UpdateUserInfos();
		InitUserExp();
		UpdateCurrentPartyHerosInfo();
		UpdateAllRewards();

		_targetObject = targetObject;
		_targetFunc = exitFunc;

        // 일반 던전의 경우 퀘스트 클리어 처리 해줌
        if ( P3GlobalDatas.currTowerType == eTowerType.Normal)
        {
            // 퀘스트 클리어 - 일반 던전 클리어 
            P3GlobalEventMgr.Instance.TryUpdateQuestProgress(eQuestReqType.NormalTowerClear, P3GlobalDatas.currTowerFloor);
        }

        _hero_exp_complete_count = 0;
		// Starts the hero exp bars; their completions drive the user exp stage and then the reward
		// opening.
		UpdatePartyExpInfo();

		goButtonExit_Reward.SetActive(true);
        goButtonExit_Reward.GetComponentInChildren<UIButtonMessage>().target = targetObject;
        goButtonExit_Reward.GetComponentInChildren<UIButtonMessage>().functionName = exitFunc;

		// Below level 50 the exit stays hidden until OnUpdateUserExpComplete shows it, so the
		// player cannot leave before the exp and reward animations end.
		if (_iBackupUserLevel < 50)
		{
			goButtonExit_Reward.SetActive(false);
		}
	}

	/// <summary>
	/// Copies the pre-battle user level and exp from GainItems and shows the bar at that point. At
	/// level 50 or above the gained user exp is set to 0 in the shared GainItems, which makes
	/// UpdateUserExpInfos skip the animation.
	/// </summary>
	void InitUserExp()
	{
		_iBackupUserLevel = _gainItems.iBackupUserLevel;
		_iBackupUserExp = _gainItems.iBackupUserExp;
		_iBackupUserReqExpForLevelUp = _gainItems.iBackupUserReqExpForLevelUp;
		_iCurrUserExp = _iBackupUserExp;
		_iLeftAddUserExp = _gainItems.user_exp;

		UpdateUserLevelInfo(_iBackupUserLevel);
		UpdateLabelAddUserExp(0);

		if ( _iBackupUserLevel < 50)
		{
			// Float division, e.g. 250 of 1000 exp gives 0.25.
			sliderUserExp.value = (float)(int)_iBackupUserExp / (float)_iBackupUserReqExpForLevelUp;
			labelUserExp.text = string.Format("{0}/{1}", (int)_iBackupUserExp, _iBackupUserReqExpForLevelUp);	
		}
		else
		{
			_gainItems.user_exp = 0;
			sliderUserExp.value = 1f;
			UpdateLabelAddUserExp(0);
			labelUserExp.text = "MAX";
		}
	}

	void UpdateCurrentPartyHerosInfo()
	{
		_partyListMgr = P3GameMgr.Instance.partyListMgr;

		for ( int i = 1; i < aScriptUIHeroCard01Mgr.Length; i++)
		{
			if ( aScriptUIHeroCard01Mgr[i] == null)
			{
				// Cards are parented next to each slot's level-up view.
				GameObject goHeroCard = P3PrefabMemoryPoolMgr.GetPrefab(P3PrefabMemoryPoolMgr.ePrefabType.HeroCard, this.aScriptLevelUpMgr[i].transform.parent);
				aScriptUIHeroCard01Mgr[i] = goHeroCard.GetComponent<UIHeroCard01Mgr>();
			}

			aScriptUIHeroCard01Mgr[i].Init(_partyListMgr.currentPartyMgr.aMembers[i],false, null, null, false, false, true, true, false);
			// Empty slots still have their card initialised with null, and their level-up view is
			// hidden.
			if (_partyListMgr.currentPartyMgr.aMembers[i] == null)
			{
				aScriptLevelUpMgr[i].HideThis();
				aScriptLevelUpMgr[i].Init(null, 0, true, aScriptUIHeroCard01Mgr[i]);
			}
			else
			{
				aScriptLevelUpMgr[i].ShowThis();
				aScriptLevelUpMgr[i].Init(_partyListMgr.currentPartyMgr.aMembers[i], 0, true, aScriptUIHeroCard01Mgr[i]);
			}
		}

		labelHeroExpTitle.text = P3GlobalDatas.currBattleSimulationMode == eBattleSimulationMode.Premium ? Util.NSL("프리미엄 빠른진행", string.Empty) : Util.NSL("빠른진행", string.Empty);
		// Premium mode shows the exp icon, and the boost icon only when a boost is also active.
		spriteAddExp.enabled = P3GlobalDatas.currBattleSimulationMode == eBattleSimulationMode.Premium;
        spriteExpBoost.enabled = P3GlobalDatas.currBattleSimulationMode == eBattleSimulationMode.Premium && P3GameMgr.Instance.IsExpBoostEnable();
	}

	public void UpdateUserInfos()
	{
		this.spriteUserIcon.spriteName = P3String.GetFaceIconFileName((int)P3GameMgr.Instance.account.iRepresentHeroIndex);
		this.labelUserNickName.text = P3GameMgr.Instance.account.userNickName;
	}

	void UpdateLabelAddUserExp(int iExp)
	{
		// Only positive gains get a plus sign; 0 shows as 0xp.
		if (iExp > 0)
			labelAddUserExp.text = string.Format("{0} +{1}xp", Util.NSL("유저 경험치", string.Empty), iExp);
		else
			labelAddUserExp.text = string.Format("{0} {1}xp", Util.NSL("유저 경험치", string.Empty), iExp);
	}

	void UpdateUserLevelInfo(int iUserLevel)
	{
		labelUserLevel.text = P3String.GetLevelString(iUserLevel);
	}

    /// <summary>
    /// Starts the user exp stage once the hero bars finish. With a gain, the bar resets to the
    /// pre-battle value and iTween counts from 0 to the gain at 0.005 seconds per point, capped at
    /// 1 second, after a 0.25 second delay. Without a gain it shows the account's current level and
    /// exp and goes straight to OnUpdateUserExpComplete.
    /// </summary>
    public void UpdateUserExpInfos()
    {
		Debug.Log("UpdateUserExpInfos : " + _gainItems.user_exp);
		spriteUserIcon.spriteName = P3String.GetFaceIconFileName((int)P3GameMgr.Instance.account.iRepresentHeroIndex);
		if (_gainItems.user_exp > 0)
		{
			UpdateUserLevelInfo(_iBackupUserLevel);
			UpdateLabelAddUserExp(0);
			if ( _iBackupUserLevel < 50)
				sliderUserExp.value = (float)(int)_iBackupUserExp / (float)_iBackupUserReqExpForLevelUp;
			else
				sliderUserExp.value = 1f;

			float fDuration = 1f;
			// Level-up when the gain fills the bar: with requirement 1000, current 850 and gain
			// 300, the tween covers only the 150 to the top, in 0.75 seconds, and the rest follows
			// after the level-up message.
			if (_iBackupUserReqExpForLevelUp <= _iCurrUserExp + _iLeftAddUserExp) // Level UP!!!
			{
				fDuration = 0.005f * (_iBackupUserReqExpForLevelUp - _iCurrUserExp);
				if (fDuration > 1f)
				{
					fDuration = 1f;
				}

				iTween.ValueTo(sliderUserExp.gameObject,
					iTween.Hash(
						"from", 0,
						"to", (float)(_iBackupUserReqExpForLevelUp - _iCurrUserExp),
						"time", fDuration,
						"delay", 0.25f,
						"ignoretimescale", true,
						"onupdate", "OnUpdateUserExp",
						"onupdatetarget", this.gameObject,
						"oncomplete", "OnUpdateUserExpCompleteForUserLevelup",
						"oncompletetarget", this.gameObject));
			}
			else
			{
                // E.g. 120 exp takes 0.6 seconds; 200 or more takes 1 second.
                fDuration = 0.005f * _iLeftAddUserExp;
				if (fDuration > 1f)
				{
					fDuration = 1f;
				}

				iTween.ValueTo(sliderUserExp.gameObject,
					iTween.Hash(
						"from", 0,
						"to", (float)_iLeftAddUserExp,
						"time", fDuration,
						"delay", 0.25f,
						"ignoretimescale", true,
						"onupdate", "OnUpdateUserExp",
						"onupdatetarget", this.gameObject,
						"oncomplete", "OnUpdateUserExpComplete",
						"oncompletetarget", this.gameObject));
			}
		}
		else
		{
			UpdateUserLevelInfo((int)P3GameMgr.Instance.account.userLevel);
			UpdateLabelAddUserExp(0);
			if (_iBackupUserLevel < 50)
				sliderUserExp.value = (float)(int)P3GameMgr.Instance.account.userExp / (float)P3GameMgr.Instance.account.tiUserLevel.require_exp_for_levelup;
			else
				sliderUserExp.value = 1f;

			OnUpdateUserExpComplete();
		}
    }

	/// <summary>
	/// iTween onupdate callback; fAddUserExp is the tweened amount added on top of _iCurrUserExp.
	/// </summary>
	void OnUpdateUserExp(float fAddUserExp)
	{
		// At level 50 or above the bar is hidden and MAX is shown instead of numbers.
		if (_iBackupUserLevel >= 50)
		{
			UpdateLabelAddUserExp(0);
			labelUserExp.text = "MAX";
			sliderUserExp.alpha = 0f;
		}
		else
		{
			sliderUserExp.value = (_iCurrUserExp + fAddUserExp) / _iBackupUserReqExpForLevelUp;
			UpdateLabelAddUserExp((int)fAddUserExp);
			labelUserExp.text = string.Format("{0}/{1}", (int)(_iCurrUserExp + fAddUserExp), _iBackupUserReqExpForLevelUp);
		}
	}

	/// <summary>
	/// Stores how much filled the bar, e.g. 150 of a 300 gain leaves 150, then asks the global
	/// event manager to check the level-up, passing OnClicked_UserExpLevelUpClose as the callback.
	/// </summary>
	void OnUpdateUserExpCompleteForUserLevelup()
	{
		_iCurrAddUserExp = _iBackupUserReqExpForLevelUp - _iCurrUserExp;
		_iLeftAddUserExp = _iLeftAddUserExp - _iCurrAddUserExp;

		P3GlobalEventMgr.Instance.CheckUserLevelUp(this.gameObject, "OnClicked_UserExpLevelUpClose");
	}

	/// <summary>
	/// After the level-up message closes, shows the new level and restarts the bar from 0 at the
	/// new requirement, animating up to the account's current exp rather than _iLeftAddUserExp.
	/// </summary>
	void OnClicked_UserExpLevelUpClose()
	{
		Debug.Log("OnClicked_UserExpLevelUpClose");
		SystemMsgMgr.Instance.CloseMessage();

		UpdateUserLevelInfo((int)P3GameMgr.Instance.account.userLevel);

		_iBackupUserReqExpForLevelUp = P3GameMgr.Instance.account.tiUserLevel.require_exp_for_levelup;
		_iBackupUserExp = 0;
		_iCurrUserExp = 0;

		if ( (int)P3GameMgr.Instance.account.userLevel < 50)
		{
			iTween.ValueTo(sliderUserExp.gameObject,
				iTween.Hash(
					"from", 0f,
					"to", (float)(int)P3GameMgr.Instance.account.userExp,
                    "time", 0.005f * (int)P3GameMgr.Instance.account.userExp,
                    "delay", 0.25f,
					"ignoretimescale", true,
					"onupdate", "OnUpdateUserExp",
					"onupdatetarget", this.gameObject,
					"oncomplete", "OnUpdateUserExpComplete",
					"oncompletetarget", this.gameObject));
		}
		else
		{
			// At level 50 or above there is no next requirement, so the bar is hidden and the
			// chain finishes at once.
			sliderUserExp.value = 0;
			sliderUserExp.alpha = 0f;
			labelUserExp.text = "MAX";
			OnUpdateUserExpComplete();
		}
	}

	/// <summary>
	/// Last step of the chain: opens the reward boxes and shows the exit button.
	/// </summary>
	void OnUpdateUserExpComplete()
	{
		OpenRewardList();
		goButtonExit_Reward.SetActive(true);
	}

	/// <summary>
	/// Called once per finished hero exp animation; the fourth call, matching party slots 1 to 4,
	/// shows the queued max-level reward messages and starts the user exp stage.
	/// </summary>
	public void OnUpdateHeroExpComplete()
	{
        _hero_exp_complete_count++;
        if (_hero_exp_complete_count >= 4)
        {
            foreach (sMaxLevelCharacterResult it in _listFirstMaxLevel)
            {
                SystemMsgMgr.Instance.ShowHeroMaxLevelRewardMessage(it.character, it.bFirstMaxLevel, SystemMsgMgr.Instance.gameObject, "CloseMessage");
            }
            _listFirstMaxLevel.Clear();

		    UpdateUserExpInfos();
        }
	}

	/// <summary>
	/// Defeat result: hides rewards, shows the party with no exp gain and wires the defeat exit
	/// button; no exp or reward animation runs.
	/// </summary>
	public void InitForDefeat(eTowerType towerType, int iFloor, GainItems gainItems, GameObject targetObject, string exitFunc)
	{
		Reset();

		_currUIBattleRewardMode = eUIBattleRewardMode.Defeat;
		_currTowerType = towerType;
		_currFloor = iFloor;
		_gainItems = gainItems;

		goRewardOnlyRoot.SetActive(false);
		goDefeatOnlyRoot.SetActive(true);
		goHerosOnlyRoot.SetActive(true);

		UpdateCurrentPartyHerosInfo();

        goButtonExit_Defeat.GetComponentInChildren<UIButtonMessage>().target = targetObject;
        goButtonExit_Defeat.GetComponentInChildren<UIButtonMessage>().functionName = exitFunc;
	}

	/// <summary>
	/// Returns the box for an index, copying the hidden template under the same parent on first use
	/// and naming it like BattleRewardBox_003 for index 3.
	/// </summary>
	UIBattleRewardBoxMgr GetNextUIBattleRewardBoxListMgr(int iBoxIndex)
	{
		if (aScriptBattleRewardBoxListMgr[iBoxIndex] == null)
		{
			GameObject goNewBattleRewardBox = Util.AddPrefabsObject(goBattleRewardBoxList000, goBattleRewardBoxList000.transform.parent);
			goNewBattleRewardBox.SetActive(true);
			goNewBattleRewardBox.name = string.Format("BattleRewardBox_{0:D03}", iBoxIndex);
			aScriptBattleRewardBoxListMgr[iBoxIndex] = goNewBattleRewardBox.GetComponent<UIBattleRewardBoxMgr>();
		}

		return aScriptBattleRewardBoxListMgr[iBoxIndex];
	}

	void UpdateAllRewards()
	{
		UpdateGold(_gainItems.GetGainGold());
		ReadyRewardList();

		if (_iRewardItemCount == 0)
		{
			labelNoRewardMessage.gameObject.SetActive(true);
		}
		else
		{
			labelNoRewardMessage.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Fills boxes from index 1 for each non-null reward; nulls do not use up an index. Box buttons
	/// and colliders are disabled so the player cannot open them; OpenRewardList opens them once
	/// the exp stages end.
	/// </summary>
	void ReadyRewardList()
	{
		if (_gainItems == null)
		{
			return;
		}

		_gainItems.GetRewardItemList2(ref _listBoxRewards);

		int iIndex = 0;
		UIBattleRewardBoxMgr scriptNewUIBattleRewardBoxListMgr = null;
		bool bBoss = true;

		foreach (P3BattleBoxReward reward in _listBoxRewards)
		{
			if (reward == null)
			{
				continue;
			}

			iIndex++;

			scriptNewUIBattleRewardBoxListMgr = GetNextUIBattleRewardBoxListMgr(iIndex);
			if (scriptNewUIBattleRewardBoxListMgr != null)
			{
				scriptNewUIBattleRewardBoxListMgr.gameObject.SetActive(true);
				scriptNewUIBattleRewardBoxListMgr.Init(iIndex, reward, bBoss, this.gameObject, "OnClicked_BoxOpen", 2);
				scriptNewUIBattleRewardBoxListMgr.tsButtonBox.enabled = false;
				scriptNewUIBattleRewardBoxListMgr.scriptButtonBox.collider.enabled = false;
			}
		}

		scriptUIListGrid.Reposition();
		// Centers the row: with 3 items and a cellWidth of 100 the grid shifts by -100, so items
		// laid out at 0, 100 and 200 end up at -100, 0 and 100.
		this.scriptUIListGrid.transform.localPosition = new Vector3(scriptUIListGrid.cellWidth / 2f * (1 - iIndex), this.scriptUIListGrid.transform.localPosition.y, this.scriptUIListGrid.transform.localPosition.z);

		// Number of shown rewards, read by UpdateAllRewards to toggle the empty message.
		_iRewardItemCount = iIndex;
	}

	/// <summary>
	/// Opens every active box that reports it can open, then shows the system warning when
	/// iPostHeroCount is positive.
	/// </summary>
	void OpenRewardList()
	{
		int iCount = 0;
		foreach (UIBattleRewardBoxMgr scriptBox in aScriptBattleRewardBoxListMgr)
		{
			if (scriptBox == null || scriptBox.gameObject.activeSelf == false)
				continue;

			if (scriptBox.CanBoxOpen() == false)
			{
				continue;
			}

            iCount++;

			scriptBox.OnClicked_Box();
		}

		if (_gainItems.iPostHeroCount > 0)
		{
			SystemMsgMgr.Instance.ShowWarnningMessage_NotEnoughHeroSlotAndSendPost();
		}
	}

	/// <summary>
	/// Premium shows the total hero exp, with the boost rate appended while a boost is on; other
	/// modes show a red message through NGUI color markup instead.
	/// </summary>
	public void SetHeroTotalExp(int exp)
	{
        if (P3GlobalDatas.currBattleSimulationMode == eBattleSimulationMode.Premium)
        {
            this.label_total_exp.text = string.Format("{0} +{1}XP", Util.NSL("영웅 경험치", string.Empty), exp);
            if (P3GameMgr.Instance.IsExpBoostEnable())
            {
                this.label_total_exp.text += string.Format(" (+{0}%)", P3GameMgr.Instance.iExpBoostRate);
            }
        }
        else
        {
            this.label_total_exp.text = string.Format("[c][ff0000]{0}[-][/c]", Util.NSL("빠른진행에서는 영웅 경험치를 얻을 수 없습니다.", string.Empty));
        }
	}

	/// <summary>
	/// Sums exp for each hero in GainItems, then clears that list, so a second call on the same
	/// GainItems adds nothing.
	/// </summary>
	void UpdatePartyExpInfo()
	{
		_iTotalHeroExp = 0;
        _listFirstMaxLevel.Clear();
		foreach (HeroLevelUpSimple hero in _gainItems.listHeroLevelUpSimples)
		{
			UpdateHeroExpInfo(hero);
		}
		_gainItems.listHeroLevelUpSimples.Clear();
		SetHeroTotalExp(_iTotalHeroExp);

		StartAddExpAni();
	}

	/// <summary>
	/// Matches a hero to its party slot by serial number, shows its gain and adds it to the total;
	/// break stops at the first match. A hero reaching max level gets its collection reward
	/// recorded, from the first-time table if not yet received or the repeat table otherwise,
	/// indexed by grade, and is queued for the message.
	/// </summary>
	void UpdateHeroExpInfo(HeroLevelUpSimple heroLevelUpSimple)
	{
		for (int i = 1; i < aScriptUIHeroCard01Mgr.Length; i++)
		{
			P3Character character = _partyListMgr.currentPartyMgr.aMembers[i];
			if (character != null && character.iSN == heroLevelUpSimple.hero_sn)
			{
				if (aScriptUIHeroCard01Mgr[i] != null)
				{
                    int addExp = character.GetAddExpUntil(heroLevelUpSimple.level, heroLevelUpSimple.exp);
                    Debug.Log(string.Format("BattleSimulationResult. UpdateHeroExpInfo. {0} : Lv{1}({2}) -> Lv{3}({4}) (+{5})", P3String.GetCharacterNameOnly(character), character.iLevel, character.iExp, heroLevelUpSimple.level, heroLevelUpSimple.exp, addExp));
                    aScriptLevelUpMgr[i].Init(character, addExp, true, aScriptUIHeroCard01Mgr[i]);

					_iTotalHeroExp += addExp;

                    // 첫 최대 레벨 달성 보상
                    if (heroLevelUpSimple.is_first_max_level)
                    {
                        // dicCharacters is keyed by the serial number as a string.
                        var key = heroLevelUpSimple.hero_sn.ToString();
                        P3Character hero = null;
                        if (P3GameMgr.Instance.dicCharacters.TryGetValue(key, out hero))
                        {
                            var bFirstMaxLevel = !P3GameMgr.Instance.collectionMgr.IsReceivedMaxLevelReward(hero.tiCharacter.index);
                            if (bFirstMaxLevel)
                                P3GameMgr.Instance.collectionMgr.MaxLevelRewardReceived(hero.tiCharacter.index, P3Constant.aMAXLEVEL_REWARD_BY_GRADE[(int)hero.tiCharacter.grade]);
                            else
                                P3GameMgr.Instance.collectionMgr.MaxLevelRewardReceived(hero.tiCharacter.index, P3Constant.aMAXLEVEL_AGAIN_REWARD_BY_GRADE[(int)hero.tiCharacter.grade]);
                            sMaxLevelCharacterResult result;
                            result.character = hero;
                            result.bFirstMaxLevel = bFirstMaxLevel;
                            _listFirstMaxLevel.Add(result);
                        }
                    }
                    break;
                }
            }
        }
    }

	/// <summary>
	/// Starts each slot's exp animation with a stagger of 0.5 seconds plus 0.2 for every earlier
	/// slot that could animate, so with slots 1 and 3 able, they start at 0.5 and 0.7. Returns true
	/// if any slot started.
	/// </summary>
	public bool StartAddExpAni()
	{
		int iCount = 0;
		int iDelayCount = 0;
		for (int i = 1; i < aScriptLevelUpMgr.Length; i++)
		{
			bool bResult = aScriptLevelUpMgr[i].StartExpAni(0.5f + iDelayCount * 0.2f);
			if (aScriptLevelUpMgr[i].IsExpAniAble())
			{
				iDelayCount++;
			}

			if (bResult)
			{
				iCount++;
			}
		}

        if (iCount > 0)
            return true;
        return false;
    }

	public void NewRewardAni()
    {
		StartCoroutine("RewardStartProc");
    }

	/// <summary>
	/// Moves the gold root left by half the label width to center it; a width of 120 puts x at -60.
	/// </summary>
	void UpdateGold(int iValue)
	{
		labelGold.text = Util.GetGoldBoostString(iValue);
		goGoldRoot.transform.localPosition = new Vector3(labelGold.width / 2 * -1, goGoldRoot.transform.localPosition.y, goGoldRoot.transform.localPosition.z);
	}
}
