/*
 * Drives one battle skill button. Init binds it to a character, a skill slot and a message target,
 * and a click then either reserves the skill through NewBattleManager or sends the slot to the
 * target object. The cooldown display runs on an iTween value tween from 1 to 0. Its update
 * callback sets the overlay fill and the whole-second label, and its completion calls SkillReady.
 * PastSkillClickedChar and NowSkillClickedChar live on NewBattleManager, so a click on one button
 * clears a reservation made through another. A skill index of 0 marks an empty slot, and most
 * entry points return at once for it or for a missing character.
 */
using UnityEngine;

public class UIBattleSkillButtonMgr : MonoBehaviour 
{
	public UISprite spriteSkillIcon;
	public UISprite spriteSkillGradeIcon;
	public UISprite spriteLearnSkillEffectIcon;
	public UISprite spriteSkillCooltimeIcon;
	public UILabel labelSkillName;
	public UILabel labelCoolTime;
	public GameObject spriteSkillReservedIcon;
	public UILabel labelSkillReserved;

	P3Skill _skill;
	/// <summary>
	/// Skill table index taken from the bound skill; 0 means the slot holds no skill.
	/// </summary>
	int _iSkillIndex;
	/// <summary>
	/// Index into the character's AutoSkillData for this button's cooldown and reservation state.
	/// </summary>
	int _iSkillSlot;
	P3TISkill _tiSkill;
	GameObject _targetObject;
	string _targetFunc;

	NewBattleBase _battlebase;

	/// <summary>
	/// Whole seconds of remaining cooldown; the float is truncated, so 2.7 shows as 2.
	/// </summary>
	int showCooltime = 0;
	
	Transform mTrans;
	
	void Awake()
	{
		mTrans = transform;
		// The reservation marker starts hidden until a click reserves the skill.
		ReservationActive(false);
	}

	void OnDestroy()
	{
		_battlebase = null;
		_skill = null;
		_tiSkill = null;
	}

	void OnClick()
	{
		// PVP and castle scenes ignore taps on the button.
		if( P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.ePVP
			|| P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eCastle
			)
		{
			return;
		}

		ClickSkillReserved();
	}

	public void SetActiveReservedIcon()
	{
		ReservationActive(true);
	}

	/// <summary>
	/// True when any live character has AutoSkillData slot 1 or 2 in the cancel state; other slots
	/// are not checked.
	/// </summary>
	public bool IsSkillCancelAble()
	{
		NewBattleBase battlebase = null;
		for (int i = 0; i < NewBattleManager.Instance.m_CharsLiveList.Count; i++)
		{
			battlebase = NewBattleManager.Instance.m_CharsLiveList[i];
			if (battlebase.AutoSkillData[1].IsSkillCancelState())
			{
				return true;
			}
			if (battlebase.AutoSkillData[2].IsSkillCancelState())
			{
				return true;
			}
		}

		return false;
	}

	public void ClearSkillCancelState()
	{
		NewBattleBase battlebase = null;
		for (int i = 0; i < NewBattleManager.Instance.m_CharsLiveList.Count; i++)
		{
			battlebase = NewBattleManager.Instance.m_CharsLiveList[i];
			if (battlebase.AutoSkillData[1].IsSkillCancelState())
			{
				battlebase.AutoSkillData[1].ReservedState = sAutoSkillTimer.eReserveState.eNone;
			}

			if (battlebase.AutoSkillData[2].IsSkillCancelState())
			{
				battlebase.AutoSkillData[2].ReservedState = sAutoSkillTimer.eReserveState.eNone;
			}
		}
	}

	/// <summary>
	/// Marks cancel-state slots 1 and 2 as eSkillCancel, and clears the bottom-bar reserved icon
	/// for every live character whether or not it had a slot marked.
	/// </summary>
	void SkillCancelProcess()
	{
		NewBattleBase battlebase = null;
		for (int i = 0; i < NewBattleManager.Instance.m_CharsLiveList.Count; i++)
		{
			battlebase = NewBattleManager.Instance.m_CharsLiveList[i];
			if (battlebase.AutoSkillData[1].IsSkillCancelState())
			{
				battlebase.AutoSkillData[1].ReservedState = sAutoSkillTimer.eReserveState.eSkillCancel;
			}

			if (battlebase.AutoSkillData[2].IsSkillCancelState())
			{
				battlebase.AutoSkillData[2].ReservedState = sAutoSkillTimer.eReserveState.eSkillCancel;
			}

			NewBattleManager.Instance.uiBattleBottomMgr.SetClearReservedSkillIcon(battlebase.iBattleSlotIndex);
		}
	}

	/// <summary>
	/// False while any live character's slot 1 or 2 is in eSkillUsed.
	/// </summary>
	bool IsReservedAble()
	{
		NewBattleBase battlebase = null;
		for (int i = 0; i < NewBattleManager.Instance.m_CharsLiveList.Count; i++)
		{
			battlebase = NewBattleManager.Instance.m_CharsLiveList[i];
			if (battlebase.AutoSkillData[1].ReservedState == sAutoSkillTimer.eReserveState.eSkillUsed)
			{
				return false;
			}
			if (battlebase.AutoSkillData[2].ReservedState == sAutoSkillTimer.eReserveState.eSkillUsed)
			{
				return false;
			}
		}
		return true;
	}
	
	/// <summary>
	/// The previously clicked character's reservation is reset and its icon cleared before anything
	/// else, so at most one character holds a click reservation.
	/// </summary>
	public void ClickSkillReserved()
	{
		if (_iSkillIndex == 0)	return;	// 없슴.
		
		if (_battlebase == null)	return;	// 죽었슴.

		if (P3GlobalDatas.UseManaSystem)
		{
			if (_battlebase.SkillElementCount == 0)
				return;
		}

		if( NewSkillManager.Instance.IsSkillActionAvailable( _battlebase ) == false )
		{
			// 스킬 사용 불가
			return;
		}

		P3SoundPlayer.Instance.PlaySound(eP3SoundType.Touch01);

		if (NewBattleManager.Instance.PastSkillClickedChar != null)
		{
			// Tapping the same character while its slot is cancellable only clears the reservation
			// and returns, which toggles it off.
			if (NewBattleManager.Instance.PastSkillClickedChar == _battlebase)
			{
				if (_battlebase.AutoSkillData[_iSkillSlot].IsSkillCancelState())
				{
					NewBattleManager.Instance.PastSkillClickedChar.ResetAutoSkillData();
					
					int iBattleSlotIndex = NewBattleManager.Instance.PastSkillClickedChar.iBattleSlotIndex;
					NewBattleManager.Instance.uiBattleBottomMgr.SetClearReservedSkillIcon( iBattleSlotIndex );

					NewBattleManager.Instance.PastSkillClickedChar = null;
					NewBattleManager.Instance.NowSkillClickedChar = null;
					return;
				}
				else
				{
					// Same character but not cancellable: the reservation is reset here and made
					// again below, which restarts its delay.
					NewBattleManager.Instance.PastSkillClickedChar.ResetAutoSkillData();
					
					int iBattleSlotIndex = NewBattleManager.Instance.PastSkillClickedChar.iBattleSlotIndex;
					NewBattleManager.Instance.uiBattleBottomMgr.SetClearReservedSkillIcon( iBattleSlotIndex );

					NewBattleManager.Instance.PastSkillClickedChar = null;
					NewBattleManager.Instance.NowSkillClickedChar = null;
				}
			}
			else
			{
				// Another character held the reservation; it is dropped before this one takes
				// over.
				NewBattleManager.Instance.PastSkillClickedChar.ResetAutoSkillData();
				
				int iBattleSlotIndex = NewBattleManager.Instance.PastSkillClickedChar.iBattleSlotIndex;
				NewBattleManager.Instance.uiBattleBottomMgr.SetClearReservedSkillIcon( iBattleSlotIndex );

				NewBattleManager.Instance.PastSkillClickedChar = null;
				NewBattleManager.Instance.NowSkillClickedChar = null;
			}
		}

		// Every branch above either returned or set PastSkillClickedChar to null, so this block
		// runs on each path that reaches it.
		if (NewBattleManager.Instance.PastSkillClickedChar != _battlebase)
		{
			SetActiveReservedIcon();
			
			if (P3GlobalDatas.bSkillTestMode == true)
			{
				NewBattleManager.Instance.PlayerAutoMgr.InitDelaytimeForTest();
			}
			else
			{
				NewBattleManager.Instance.PlayerAutoMgr.InitDelaytime();
			}
			
			NewBattleManager.Instance.PlayerAutoMgr.SetClickedSkillReserved( _battlebase, _iSkillSlot );

			_battlebase.IsClickedSkillBtn = true;

			// Recording this character as the past click lets the next click on any button find
			// and reset this reservation.
			NewBattleManager.Instance.NowSkillClickedChar = _battlebase;
			NewBattleManager.Instance.PastSkillClickedChar = NewBattleManager.Instance.NowSkillClickedChar;
		}
	}
	
	public void OnReservedClickProcess()
	{
		if (_iSkillIndex == 0)	return;	// 없슴.
		
		if (_battlebase == null)	return;	// 죽었슴.
		
		if (_targetObject != null)
		{
			_targetObject.SendMessage("UseReservedSkill", _iSkillSlot, SendMessageOptions.DontRequireReceiver);
		}
		
		// Only player characters update the reservation combo.
		if (_battlebase.IsPlayer())
		{
			NewBattleManager.Instance.UpdateSkillComboForReserved(_battlebase.FormationValue);
		}
	}

	/// <summary>
	/// The touch sound plays before the cooldown check, so a tap during cooldown still sounds but
	/// sends nothing.
	/// </summary>
	public void OnClickProcess()
	{//수동 터치
		if (_iSkillIndex == 0)	return;	// 없슴.

		if (_battlebase == null)	return;	// 죽었슴.

		if (P3GlobalDatas.UseManaSystem)
		{
			if (_battlebase.SkillElementCount == 0)
				return;
		}

		P3SoundPlayer.Instance.PlaySound(eP3SoundType.Touch01);

		if (_battlebase.AutoSkillData[_iSkillSlot].fSkillCoolTime > 0.0f)	return;	// 쿨타임 이면..

		if (_targetObject != null)
		{
			_targetObject.SendMessage(_targetFunc, _iSkillSlot, SendMessageOptions.DontRequireReceiver);
		}

		spriteSkillReservedIcon.SetActive(true);

		if (_battlebase.IsPlayer())
		{
			NewBattleManager.Instance.UpdateSkillComboForReserved(_battlebase.FormationValue);
		}
	}

	/// <summary>
	/// iTween onupdate callback: fValue runs from 1 to 0 and becomes the overlay fill. The fill is
	/// set before the empty-slot check, so an empty button's overlay still follows the tween.
	/// </summary>
	void OnUpdateSkillCooltime(float fValue)
	{
		spriteSkillCooltimeIcon.fillAmount = fValue;

		if (_iSkillIndex == 0)	return;	// 없슴.

		// The label reads the character's live cooldown, not fValue, so it shows the whole seconds
		// still remaining.
		showCooltime = (int)_battlebase.AutoSkillData[_iSkillSlot].fSkillCoolTime;

		if( fValue > 0 )
		{
			labelCoolTime.text = string.Format("{0}", showCooltime);
		}
		else
		{
			labelCoolTime.text = string.Empty;
		}
	}

	void OnCompleteSkillCooltime()
	{
		SkillReady();
	}

	public void SkillReservedClear()
	{
		if (_iSkillIndex == 0)	return;	// 없슴.
		
		if (_battlebase == null)	return;	// 죽었슴.

		if (P3GlobalDatas.UseManaSystem)
		{
			if (_battlebase.SkillElementCount == 0)
				return;
		}

		// The overlay is cleared only when it is fully drawn and the character may act.
		if( ( NewSkillManager.Instance.IsSkillActionAvailable( _battlebase ) == true ) &&
			( spriteSkillCooltimeIcon.fillAmount == 1.0f ) )
		{
			spriteSkillCooltimeIcon.fillAmount = 0.0f;
		}
	}

	public void SetSkillReserved() 
	{//수동 터치 으로 예약 걸어놨음.
		if (_iSkillIndex == 0)	return;	// 없슴.

		if (_battlebase == null)	return;	// 죽었슴.

		if (P3GlobalDatas.UseManaSystem)
		{
			if (_battlebase.SkillElementCount == 0)
				return;
		}
	}

	/// <summary>
	/// Restarts the fill tween over the slot's remaining cooldown, or marks the skill ready when
	/// none remains. For example, 3 seconds left tweens the fill from 1 to 0 over 3 seconds.
	/// </summary>
	public void RefreshCoolTime()
	{
		if (_battlebase.AutoSkillData[_iSkillSlot].fSkillCoolTime > 0.0f)
		{
			iTween.Stop(this.gameObject);
			iTween.ValueTo(this.gameObject, iTween.Hash("from", 1.0f, "to", 0.0f, "time", _battlebase.AutoSkillData[_iSkillSlot].fSkillCoolTime, "onupdate", "OnUpdateSkillCooltime", "oncomplete", "OnCompleteSkillCooltime"));
		}
		else
		{
			iTween.Stop(this.gameObject);
			SkillReady();
		}
	}
	
	public void OnBeginGlobalCooltime()
	{//0.5초 쿨 중 돌림.
		if (_iSkillIndex == 0)	return;	// 없슴.
		
		if (_battlebase == null)	return;	// 죽었슴.

		iTween.Stop(this.gameObject);
		// The tween starts from a full overlay and lasts the time left, so the fill shows the
		// share of the remaining time, not of the skill's full cooldown.
		iTween.ValueTo(this.gameObject, iTween.Hash("from", 1.0f, "to", 0.0f, "time", _battlebase.AutoSkillData[_iSkillSlot].fSkillCoolTime, "onupdate", "OnUpdateSkillCooltime", "oncomplete", "OnCompleteSkillCooltime"));
	}

	public void OnAddGlobalCooltime()
	{//0.5초 쿨 깊에서 돌림. 
		if (_iSkillIndex == 0)	return;	// 없슴.
		
		if (_battlebase == null)	return;	// 죽었슴.
		
		// While the character can't act, the running tween is left as it is rather than restarted.
		if( NewSkillManager.Instance.IsSkillActionAvailable( _battlebase ) == false ) // 침묵 상태이면, 
		{
			//0초 리턴 시켜주지 말고, 계속 돌려줌. 
			return;
		}

		// Either branch stops the current tween and restarts it over the remaining cooldown.
		if (_battlebase.AutoSkillData[_iSkillSlot].fSkillCoolTime <= (float)NewBattleManager.Instance.GlobalCoolTime)
		{
			iTween.Stop(this.gameObject);
			iTween.ValueTo(this.gameObject, iTween.Hash("from", 1.0f, "to", 0.0f, "time", _battlebase.AutoSkillData[_iSkillSlot].fSkillCoolTime, "onupdate", "OnUpdateSkillCooltime", "oncomplete", "OnCompleteSkillCooltime"));
		}
		else
		{
			iTween.Stop(this.gameObject);
			iTween.ValueTo(this.gameObject, iTween.Hash("from", 1.0f, "to", 0.0f, "time", _battlebase.AutoSkillData[_iSkillSlot].fSkillCoolTime, "onupdate", "OnUpdateSkillCooltime", "oncomplete", "OnCompleteSkillCooltime"));
		}
	}

	/// <summary>
	/// Silenced look: tween stopped, overlay full, label X, reservation marker hidden.
	/// </summary>
	public void SetSilenceMode()
	{

		iTween.Stop(this.gameObject);

		spriteSkillCooltimeIcon.fillAmount = 1.0f;
		showCooltime = 0;
		labelCoolTime.text = "X";
		spriteSkillReservedIcon.SetActive(false);
		labelSkillReserved.gameObject.SetActive(false);
	}


	/// <summary>
	/// Clears the overlay and label, spawns the skilltouch effect from the memory pool at the
	/// button, then checks again whether the character can act.
	/// </summary>
	public void SkillReady()
	{
		labelCoolTime.text = string.Empty;	
		spriteSkillCooltimeIcon.fillAmount = 0.0f;

		MemoryPool.instance.AddObject("fx_new/skilltouch",mTrans);

		OnCompleteSkillReady();
	}

	void OnCompleteSkillReady()
	{
		if (_battlebase == null)	{ return; }

		// 스킬 사용 불가능 상태인지 체크
		if( NewSkillManager.Instance.IsSkillActionAvailable( _battlebase ) == false )
		{
			// A skill whose cooldown ends while its character can't act shows the silenced look
			// instead of ready.
			SetSilenceMode();
			return;
		}
	}
	

	
	public void Stop()
	{
		iTween.Stop(this.gameObject);

		ReservationActive(false);
		spriteSkillCooltimeIcon.fillAmount = 1.0f;

	}

	/// <summary>
	/// No tween is stopped here. The overlay is drawn full, but the label keeps the whole seconds
	/// left: 4.9 shows 4, and 0.6 truncates to 0 and shows nothing.
	/// </summary>
	public void Reset_BattleEnd()
	{

		showCooltime = 0;
		spriteSkillCooltimeIcon.fillAmount = 1.0f;

		// Slot 0 or a missing character leaves the label empty.
		if (_iSkillSlot > 0)
		{
			if (_battlebase != null)
			{
				showCooltime = (int)_battlebase.AutoSkillData[_iSkillSlot].fSkillCoolTime;
			}
		}

		if (showCooltime > 0)
		{
			labelCoolTime.text = string.Format("{0}", showCooltime);
		}
		else
		{
			labelCoolTime.text = string.Empty;
		}

		ReservationActive(false);
	}

	public void Reset_ForPuzzle()
	{
		iTween.Stop(this.gameObject);
		spriteSkillCooltimeIcon.fillAmount = 1.0f;
		
		showCooltime = 1;//이상하다 이건
		labelCoolTime.text = string.Empty;
		ReservationActive(false);
	}
	
	public void Reset()
	{
		iTween.Stop(this.gameObject);
		spriteSkillCooltimeIcon.fillAmount = 1.0f;

		showCooltime = 0;
		labelCoolTime.text = string.Empty;
		ReservationActive(false);
	}
	
	public void Reset_ForTutorial()
	{
		iTween.Stop(this.gameObject);
		// Unlike the other resets, fill 0 leaves the button looking ready.
		spriteSkillCooltimeIcon.fillAmount = 0.0f;
		
		showCooltime = 0;
		labelCoolTime.text = string.Empty;
		ReservationActive(false);
	}

	public void ReservationActive(bool val)
	{
		spriteSkillReservedIcon.SetActive(val);
		labelSkillReserved.gameObject.SetActive(val);
	}

	/// <summary>
	/// Must run before clicks or cooldown calls, which read the fields set here; a null skill makes
	/// an empty slot.
	/// </summary>
	public void Init(NewBattleBase battlebase, int iSkillSlot, P3Skill skill = null, GameObject targetObject = null, string targetFunc = null)
	{
		_iSkillSlot = iSkillSlot;

		_skill = skill;
		if (_skill != null)
		{
			_iSkillIndex = _skill.iIndex;
		}
		else
		{
			_iSkillIndex = 0;
		}
		
		_targetObject = targetObject;
		_targetFunc = targetFunc;
		_battlebase = battlebase;


		if (_iSkillIndex == 0)
		{
			// Empty slots disable the collider, so the button stops receiving touches.
			this.collider.enabled = false;
			_tiSkill = null;

			labelSkillName.text = string.Empty;
		}
		else
		{
			this.collider.enabled = true;
			_tiSkill = (P3TISkill)P3TableMgr.Instance.GetData(eTableType.Skill, _iSkillIndex);

			labelSkillName.text = _tiSkill.NSL_name();
		}

		spriteSkillIcon.spriteName = P3String.GetSkillIconFileName(_iSkillIndex);

		if (_iSkillIndex > 0)
		{
			spriteSkillGradeIcon.enabled = true;
			spriteSkillGradeIcon.spriteName = P3String.GetSkillGradeIconFileName(_iSkillIndex);
		}
		else
		{
			spriteSkillGradeIcon.enabled = false;
		}

		if (_skill != null)
		{
			// The learn-effect badge appears only when the skill's learn index is above 0.
			if (_skill.iLearnSkillIndex > 0)
			{
				spriteLearnSkillEffectIcon.enabled = true;
				spriteLearnSkillEffectIcon.spriteName = P3String.GetSkillEffectTypeIconFileName(_skill);
			}
			else
			{
				spriteLearnSkillEffectIcon.enabled = false;
			}
		}
		else
		{
			spriteLearnSkillEffectIcon.enabled = false;
		}

		// The cooldown overlay reuses the icon sprite and starts fully drawn, so a new button
		// looks covered until a cooldown refresh or SkillReady clears it.
		spriteSkillCooltimeIcon.spriteName = spriteSkillIcon.spriteName;
		spriteSkillCooltimeIcon.fillAmount = 1.0f;
	}
}
