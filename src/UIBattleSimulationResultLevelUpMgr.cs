/*
 * Plays back one hero's experience gain after a quick battle. Init adds the whole gain to the
 * character at once, but keeps the old level, level row and experience in its own fields so the
 * bar can start from them. StartExpAni tweens a value from 0 to the gain, and OnUpdateExpIncrease
 * moves the shown experience over level thresholds. OnExpComplete then applies the character's own
 * level-up and reports to the parent result screen. Init must run before StartExpAni.
 */
using UnityEngine;

/// <summary>
/// One hero's experience bar on the quick-battle result, as LevelUpMgr does it on the battle
/// result: the gained experience is added to the hero at once and replayed on the bar from the old
/// level, and each finished bar reports to the result screen (OnUpdateHeroExpComplete).
/// </summary>
public class UIBattleSimulationResultLevelUpMgr : MonoBehaviour
{
	public GameObject	level_up_mark;
	public UISlider		exp_gage;
	public UILabel		labelResultExp;

	UIHeroCard01Mgr		_scriptHeroCard;
	P3Character			_baseCharacter;
	int					_iCurrLevel;
	int					_iCurrExp;
	P3TILevel			_tiCurrLevel;
	int					_iTotalExpIncrease;
	int					_iCurrExpIncrease;

	public void Init(P3Character character, int exp, bool is_front, UIHeroCard01Mgr scriptHeroCard)
	{
		_scriptHeroCard		= scriptHeroCard;
		_baseCharacter		= character;
		_iTotalExpIncrease	= exp;
		_iCurrExpIncrease	= 0;
		level_up_mark.SetActive(false);

		if (_baseCharacter == null)
		{
			return;
		}

		_iCurrLevel		= (int)character.iLevel;
		_tiCurrLevel	= (P3TILevel)P3TableMgr.Instance.GetData(eTableType.Level, _iCurrLevel);
		_iCurrExp		= character.iExp;

		// From here on the character holds the new total, while _iCurrExp still holds the value
		// from before the gain, which the bar starts from.
		_baseCharacter.iExp += exp;

		UpdateExpInfo();
	}

	public bool IsExpAniAble()
	{
		if (_baseCharacter == null)
		{
			return false;
		}
		// The bar animates only below the awakened cap (iMaxLevel plus awaken_increase_level) and
		// only when there is experience to add; otherwise StartExpAni goes straight to
		// OnExpComplete.
		return (int)_baseCharacter.iLevel < ((int)_baseCharacter.iMaxLevel + _baseCharacter.tiCharacterAwaken.awaken_increase_level) && _iTotalExpIncrease > 0;
	}

	/// <summary>
	/// True when the hero levels up with this experience.
	/// </summary>
	public bool StartExpAni(float delay)
	{
		_iCurrExpIncrease = 0;

		if (IsExpAniAble())
		{
			iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", _iTotalExpIncrease, "time", 1f, "easetype", iTween.EaseType.easeInSine, "delay", delay,
				"onupdate", "OnUpdateExpIncrease", "onupdatetarget", gameObject,
				"oncomplete", "OnExpComplete", "oncompletetarget", gameObject, "ignoretimescale", true));
		}
		else
		{
			OnExpComplete();
		}

		// This result is read as soon as the tween is started, not when it ends.
		return _baseCharacter != null && _baseCharacter.iExp >= _baseCharacter.GetLevelUpExpValue();
	}

	void OnUpdateExpIncrease(int iExpIncrease)
	{
		// The tween can reach or pass the target on its last step, so the value is clamped to the
		// full gain.
		if (_iTotalExpIncrease <= iExpIncrease)
		{
			iExpIncrease = _iTotalExpIncrease;
		}

		// iTween reports a running value, not a step, so only the difference from the last update
		// is added: for a gain of 100 with updates 40 and then 100, the bar gets +40 and then +60.
		_iCurrExp += iExpIncrease - _iCurrExpIncrease;
		_iCurrExpIncrease = iExpIncrease;

		int iLevelUpExp = _tiCurrLevel.aLevelUpExpByGrade[(int)_baseCharacter.tiCharacter.grade];
		// A loop, so one update can cross several levels. Example: at 90 of 100 with +150, it goes
		// 240 → 140 at the next level → 40 at the one after (if that level also needs 100), and
		// the level-up mark is shown.
		while (_iCurrExp >= iLevelUpExp)
		{
			_iCurrExp -= iLevelUpExp;
			++_iCurrLevel;
			_tiCurrLevel = (P3TILevel)P3TableMgr.Instance.GetData(eTableType.Level, _iCurrLevel);
			level_up_mark.SetActive(true);
			iLevelUpExp = _tiCurrLevel.aLevelUpExpByGrade[(int)_baseCharacter.tiCharacter.grade];
		}

		UpdateExpInfo();
	}

	void OnExpComplete()
	{
		// The level-up is applied only once the character's total reaches GetLevelUpExpValue, and
		// the hero card then shows the new level.
		if (_baseCharacter != null && _baseCharacter.iExp >= _baseCharacter.GetLevelUpExpValue())
		{
			_baseCharacter.ProcLevelUp(false, false);
			_scriptHeroCard.UpdateLevel((int)_baseCharacter.iLevel);
		}

		// The result screen is found by walking up the parents; if none is found, nothing is
		// reported.
		UIBattleSimulationResultMgr scriptResultMgr = NGUITools.FindInParents<UIBattleSimulationResultMgr>(gameObject);
		if (scriptResultMgr != null)
		{
			scriptResultMgr.OnUpdateHeroExpComplete();
		}
	}

	void UpdateExpInfo()
	{
		int iMaxExp = _tiCurrLevel.aLevelUpExpByGrade[(int)_baseCharacter.tiCharacter.grade];
		// This compares with iMaxLevel, not the awakened cap, so from iMaxLevel on the bar reads
		// Max and is full.
		if (_iCurrLevel < (int)_baseCharacter.iMaxLevel)
		{
			labelResultExp.text	= string.Format("{0}/{1}", _iCurrExp, iMaxExp);
			exp_gage.value		= (float)_iCurrExp / (float)iMaxExp;
		}
		else
		{
			labelResultExp.text	= "Max";
			exp_gage.value		= 1.0f;
		}
	}

	public void HideThis()
	{
		gameObject.SetActive(false);
	}

	public void ShowThis()
	{
		gameObject.SetActive(true);
	}
}
