/*
 * Animates one party member's experience gain on a result screen. Init records level and
 * experience before the gain, adds the gain to the character at once and draws the starting bar.
 * StartExpAni then tweens a running total from 0 to the gain; each update adds the new part to the
 * displayed experience, steps the displayed level past every threshold reached and refreshes bar
 * and label. When the tween ends, or at once if no animation is possible, OnExpComplete applies a
 * pending level-up, notifies the reward manager and logs the level. Init must run before
 * StartExpAni, since later methods read the fields it sets.
 */
using UnityEngine;

public class LevelUpMgr : MonoBehaviour {
	public 	GameObject 			level_up_mark;
	public 	UISlider			exp_gage;
	public 	UILabel				labelResultExp;
	public 	UIMainRoomHeroMgr	hero_mgr;
	public 	UILabel				char_name;
	public	UILabel				label_level;
	public	NewBattleCharacter	battle_character;
	
	
	/// <summary>
	/// Displayed level, experience and level-table row, which lag behind _baseCharacter until the
	/// tween finishes.
	/// </summary>
	P3Character					_baseCharacter;
	int 						_iCurrLevel;
	int 						_iCurrExp;
	P3TILevel					_tiCurrLevel;
	/// <summary>
	/// _iTotalExpIncrease is the whole gain; _iCurrExpIncrease is how much of it the tween has
	/// applied so far.
	/// </summary>
	int 						_iTotalExpIncrease; 
	int 						_iCurrExpIncrease;
	private int 				_GetExp;
	bool						_bIsLevel = false;
	
	private void Start()
	{
		level_up_mark.SetActive(false);
	}
	
	private void OnDestroy()
	{
		battle_character	= null;
		_baseCharacter 		= null;
		hero_mgr			= null;		
	}	

	public int Init(P3Character character, int exp, bool is_front)
	{	
		battle_character = (NewBattleCharacter)NewBattleManager.Instance.GetMemberBattleBase(character.iSN);
		
		int iPlayerGrade = (int)character.tiCharacter.grade;
		_iTotalExpIncrease = exp;
		_iCurrExpIncrease = 0;		
		
		int iLevel = (int)character.iLevel;
		int iExp = character.iExp;
		
		_GetExp = exp;
		
		_baseCharacter 	= character;
		_iCurrLevel 	= iLevel;
		_tiCurrLevel	= (P3TILevel)P3TableMgr.Instance.GetData(eTableType.Level, _iCurrLevel);
		_iCurrExp		= iExp;
		
		// The character receives the full gain here, before any animation; the displayed values
		// start from the amounts read above.
		_baseCharacter.iExp += _GetExp;
		
		if(NewBattleManager.Instance.CurrUIRenewal == false)
		{
			SetFormation(is_front);
		}
		
		UpdateExpInfo(_iCurrExp, _tiCurrLevel.aLevelUpExpByGrade[(int) _baseCharacter.tiCharacter.grade]);
		return exp;
	}
	
	/// <summary>
	/// Mirrors the hero horizontally and offsets it from its current local position, 30 up in y for
	/// the back row or 20 lower in z for the front; offsets add, so each call shifts it again.
	/// </summary>
	private void SetFormation(bool is_front)
	{
		Vector3 pos = hero_mgr.goHeroPosition.transform.localPosition;
		Vector3 scale = new Vector3(-1,1,1);
		
		if(is_front == false)
		{
			pos.y += 30;
		}
		else
		{
			pos.z -= 20;
		}
		
		hero_mgr.goHeroPosition.transform.localPosition = pos;
		hero_mgr.goHeroPosition.transform.localScale = scale;		
	}
	
	/// <summary>
	/// 애니메이션 조건 확인
	/// </summary>     
	/// <returns>
	/// <see cref="System.Boolean"/>
	/// </returns>
	public bool IsExpAniAble()
	{
		if(_baseCharacter != null)
		{
			if((int)_baseCharacter.iLevel >= ((int)_baseCharacter.iMaxLevel + _baseCharacter.tiCharacterAwaken.awaken_increase_level) || _iTotalExpIncrease <= 0)
			{			
				return false;
			}
			else
			{
				return true;
			}
		}
		
		return false;
	}
	
	public bool StartExpAni(float delay)
	{
		bool bCheck = false;
		// Resetting the applied amount makes the tween's first update count from zero.
		_iCurrExpIncrease = 0;
		
		if(_baseCharacter != null && ((int)_baseCharacter.iLevel < ((int)_baseCharacter.iMaxLevel + _baseCharacter.tiCharacterAwaken.awaken_increase_level) && _iTotalExpIncrease > 0))
		{
			// Runs from 0 to the whole gain over one second after delay, ignoring time scale,
			// calling OnUpdateExpIncrease on each step and OnExpComplete at the end.
			iTween.ValueTo(gameObject, iTween.Hash("from",0,"to", _iTotalExpIncrease, "time",1f, "easetype", iTween.EaseType.easeInSine,"delay",delay,
					"onupdate","OnUpdateExpIncrease", "onupdatetarget",gameObject,
					"oncomplete","OnExpComplete","oncompletetarget",gameObject,"ignoretimescale",true));
		}
		else
		{
			OnExpComplete();
		}
		
		if(_baseCharacter != null)
		{
			// Runs immediately, not after the tween.
			_baseCharacter.ProcLevelUpComplete();				
		}
					
		// _bIsLevel set here is read by OnExpComplete when the tween ends; in the no-tween branch
		// above, OnExpComplete has already run with the earlier value.
		if(_baseCharacter != null && _baseCharacter.iExp >= _baseCharacter.tiLevel.aLevelUpExpByGrade[(int)_baseCharacter.tiCharacter.grade])
		{		
			_bIsLevel = true;
			bCheck = true;
		}
		
		
		return bCheck;
	}
	
	void OnExpComplete()
	{
		if(_baseCharacter != null)
		{						
			UpdateHeroInfo();
		}
		
		UIBattleRewardMgr reward = null;
		
		// Reward manager comes from puzzlelogic when it exists, otherwise from NewBattleManager's
		// wave reward.
		if(P3GlobalBattleDatas._puzzlelogic != null)
		{
			reward = P3GlobalBattleDatas._puzzlelogic.reward_item_mgr.go_UIReward.GetComponent<UIBattleRewardMgr>();
		}
		else
		{			
			reward = NewBattleManager.Instance.rewardItemMgrForWave.go_UIReward.GetComponent<UIBattleRewardMgr>();
		}			
		reward.OnExpComplete();
		
		if(_bIsLevel)
		{		
			battle_character.ProcLevelUpComplete();
			_bIsLevel = false;
		}
		
		if(_baseCharacter != null)
		{
			NewBattleManager.Instance.AddTestLog(BattleTestLogMgr.TestLogType.LOG_HERO_LV, _baseCharacter.iSN, _baseCharacter.iLevel);
		}
	}
	
	/// <summary>
	/// Compares the character's own iLevel, not the displayed _iCurrLevel. Example: 30 of 120 shows
	/// "30/120" and a bar at 0.25.
	/// </summary>
	private void UpdateExpInfo(int iCurrExp, int iMaxExp)
	{		
		// iMaxLevel already includes the awaken level bonus (P3Character.UpdateStat), the cap ProcLevelUp keeps.
		if((int)_baseCharacter.iLevel < (int)_baseCharacter.iMaxLevel)
		{
			labelResultExp.text	= string.Format("{0}/{1}", iCurrExp, iMaxExp);			
			exp_gage.value		=  (float)iCurrExp / (float)iMaxExp;
		}
		else
		{
			labelResultExp.text = "Max";
			exp_gage.value 		= 1.0f;
		}
	}
	
	/// <summary>
	/// Receives the tween's running total and applies only the part not yet applied. With a
	/// threshold of 100, _iCurrExp 80 and a gain of 50: an update of 30 gives 110, crossing the
	/// threshold and leaving 10 at the next level; an update of 50 adds 20 for 30, reaches the
	/// whole gain and stops the tween.
	/// </summary>
	void OnUpdateExpIncrease(int iExpIncrease)
	{	
		bool bForceStop = false;
		
		// Clamps the running total to the gain and marks the tween to stop after this update.
		if(_iTotalExpIncrease <= iExpIncrease)
		{
			iExpIncrease = _iTotalExpIncrease;
			bForceStop   = true;
		}
		
		int iExpGap = iExpIncrease - _iCurrExpIncrease;
		
		_iCurrExpIncrease = iExpIncrease;		
		_iCurrExp += iExpGap;
		
		// Every level-up reached by the experience added so far is handled in this callback.
		while(_tiCurrLevel != null && _iCurrExp >= _tiCurrLevel.aLevelUpExpByGrade[(int) _baseCharacter.tiCharacter.grade])
		{
			_iCurrExp -= _tiCurrLevel.aLevelUpExpByGrade[(int) _baseCharacter.tiCharacter.grade];
			++_iCurrLevel;
			_tiCurrLevel = (P3TILevel)P3TableMgr.Instance.GetData(eTableType.Level, _iCurrLevel);			
		
			UpdateHeroInfo();	
			OnUpdateLevel(_iCurrLevel);
		}
				
		UpdateExpInfo(_iCurrExp, _tiCurrLevel.aLevelUpExpByGrade[(int) _baseCharacter.tiCharacter.grade]);
		
		if(bForceStop)
		{
			iTween.Stop(gameObject);
		}
	}
	
	/// <summary>
	/// Turns on the level-up mark the first time and rewrites the name label, with the level inside
	/// it in the old UI or in label_level in the renewed one.
	/// </summary>
	void OnUpdateLevel(int iCurrLevel)
	{
		if(level_up_mark.activeSelf == false)
		{
			level_up_mark.SetActive(true);		
		}
		
		if(char_name != null)
		{
			if(NewBattleManager.Instance.CurrUIRenewal == false)
			{
				char_name.text = string.Format("Lv {0} {1}", iCurrLevel, P3String.GetCharacterFullNameWithoutLevel(_baseCharacter));
			}
			else
			{
				char_name.text = P3String.GetCharacterName(_baseCharacter);
				if(label_level)
				{
					label_level.text = string.Format("Lv {0}", iCurrLevel);
				}
			}	
		}
	}
	
	/// <summary>
	/// Calls ProcLevelUp at most once per call, when the character's experience meets its level-up
	/// cost; OnUpdateExpIncrease calls this once per displayed level gained and OnExpComplete once
	/// more at the end.
	/// </summary>
	void UpdateHeroInfo()
	{
		if(_baseCharacter != null)
		{
			if(_baseCharacter.iExp >= _baseCharacter.GetLevelUpExpValue())
			{
				Debug.Log("UpdateHeroInfo"+_baseCharacter.iExp + "/"+
					_baseCharacter.GetLevelUpExpValue() + "["+_baseCharacter.iLevel+"Lv]");
				
				_baseCharacter.ProcLevelUp(false, false);
			}
		}
	}
	
	/// <summary>
	/// Hides the hero only when no character is bound; ShowThis shows it unconditionally.
	/// </summary>
	public void HideThis()
	{
		if(_baseCharacter == null)
		{
			hero_mgr.gameObject.SetActive(false);
		}
	}
	
	public void ShowThis()
	{
		hero_mgr.gameObject.SetActive(true);
	}
}
