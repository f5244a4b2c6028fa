/*
 * Drives one hero's battle portrait: face, element, class, level, HP gauge, dead mark, formation
 * badge and two skill buttons. Init binds it to a NewBattleCharacter, or shows an empty grey slot
 * for null, hooks the character's element and HP callbacks to UpdateElementCount and UpdateHP, and
 * fills every widget. HP changes animate through iTween: the bar that shrinks or grows is tweened
 * while the other bar jumps straight to the target, and hideGage then syncs the slider value and
 * hides the middle bar. Most skill calls forward to the two UIBattleSkillButtonMgr instances, and
 * OnClick queues the hero for a formation move when battle state allows it.
 */
using UnityEngine;

public class UIBattleHeroMgr : MonoBehaviour 
{
	public UISprite			spriteHeroFaceBG0;
	public UISprite			spriteHeroFace;
	public UISprite			spriteHeroElement;
	public UILabel 			labelHeroElementCount;
	
	public GameObject		sliderHeroObject;
	public UISlider			sliderHeroHP;
	public UISprite			spriteHeroHP;
	public UISprite			spriteHeroHPMid;
	public UISprite			spriteHighLightHP;
	
	public UISprite			spriteClassIcon;
	public UILabel			labelLv;
	public UISprite			spriteLv;
	
	public GameObject		goDeadMark;
	public GameObject		goSkillRoot;
	public UIBattleSkillButtonMgr scriptSkillButtonMgr_1;
	public UIBattleSkillButtonMgr scriptSkillButtonMgr_2;
	public GameObject		ElementMaxObject;
	public GameObject		ElementAuraObject;

	
	/// <summary>
	/// Set in Init and cleared in OnDestroy; a null value means an empty slot, and many update
	/// methods return early when it or _character is null.
	/// </summary>
	NewBattleCharacter		_battleCharacter;
	P3Character				_character;

	/// <summary>
	/// Starts false; SetBattleMode acts only on a change, so repeated calls with the same value do
	/// nothing.
	/// </summary>
	bool					_bBattleMode;
	
	public UISprite		spriteFormationBG;
	public UISprite		spriteFormation;
	public UILabel		labelFormation;
	
	GameObject				_targetObject;
	string					_targetFunc;
	
	int						_iCurrentBuffValue = int.MinValue;
	
	/// <summary>
	/// OnClick compares this against 1 to decide whether a formation move is accepted or answered
	/// with a refusal line.
	/// </summary>
	float fFormationCooltime = 1.0f;
	
	void OnDestroy()
	{
		_battleCharacter	= null;
		_character			= null;
	}
	
	/// <summary>
	/// Null clears the slot: grey background, default face, no class, level, element or formation,
	/// a hidden HP slider and skill buttons reset with null arguments. Otherwise the callbacks are
	/// hooked, every widget is filled, and SetBattleMode(false) switches battle mode off, which
	/// only has an effect if it was on.
	/// </summary>
	public void Init(NewBattleCharacter battleCharacter)
	{
		_battleCharacter = battleCharacter;
		goDeadMark.SetActive(false);

		if(_battleCharacter == null)
		{
			_character = null;
			spriteHeroFaceBG0.color = Color.gray;
			spriteHeroFace.spriteName = P3String.GetFaceIconFileName(0);
			spriteClassIcon.enabled = false;
			labelLv.text = string.Empty;
			spriteLv.enabled = false;
			
			if(sliderHeroObject.activeSelf)
			{
				sliderHeroObject.SetActive(false);
			}
			
			spriteHeroElement.enabled = false;
			UpdateElementCount();
			
			UpdateSkill();

			spriteFormationBG.enabled = false;
			spriteFormation.enabled = false;
			labelFormation.enabled = false;
		}
		else
		{

			// 엘레멘탈
			spriteHeroElement.enabled = true;
			spriteClassIcon.enabled = true;
			spriteLv.enabled = true;
			spriteFormationBG.enabled = true;
			spriteFormation.enabled = true;
			labelFormation.enabled = true;
			
			// Assigning null before += drops every handler previously attached, so after a
			// rebinding each event calls this widget's method once.
			_battleCharacter.onUpdateUI_Element = null;
			_battleCharacter.onUpdateUI_Hp = null;
			_battleCharacter.onUpdateUI_Element += UpdateElementCount;
			_battleCharacter.onUpdateUI_Hp += UpdateHP;
			
			
			_character = _battleCharacter.Char;
			// The element type is passed through Util.Decrypt before the cast to eElement;
			// UpdateHP repeats the same conversion to restore the colour.
			spriteHeroFaceBG0.color = Util.GetElementColor2((eElement)Util.Decrypt(_character.tiCharacter.element_type));
		
			spriteHeroFace.spriteName = P3String.GetFaceIconFileName(_character.iJobIndex, false);
			
			spriteHeroElement.spriteName = MapUtil.GetElementOther((eElement)Util.Decrypt(_character.tiCharacter.element_type));
			
			labelLv.text = string.Format("{0}", _character.iLevel);
			spriteClassIcon.spriteName = P3String.GetClassTypeNameOther(_character.tiCharacter.propensity_type);
			
			UpdateElementCount();
			UpdateHP();
			UpdateSkill();
			UpdateFormationImage();
			SetBattleMode(false);			
		}
	}
	
	void ElementDirectingEnd()
	{ 
	}
	
	void ElementDirectingUpdate()
	{
		spriteHeroElement.color = new Color(1f,1f,1f,1f);
	}
	
	
	/// <summary>
	/// Clears the count label and, for a bound character, schedules ElementDirectingUpdate one
	/// second later via Invoke, which resets the element icon to opaque white.
	/// </summary>
	public void UpdateElementCount()
	{
		labelHeroElementCount.text = string.Empty;
		
		if(_battleCharacter)
		{
			Invoke("ElementDirectingUpdate", 1f);
		}
	}
	
	/// <summary>
	/// The ratio is current hp over max HP, taken from index 1 of arrTotalInstanceCombatStats and
	/// clamped to 0..1. Example: hp 450 of 1000 gives 0.45, below 0.6 but not below 0.3, so the bar
	/// turns yellow. At 0 the portrait greys out, the bar turns black, the skills hide and the dead
	/// mark shows.
	/// </summary>
	public void UpdateHP()
	{
		if(_character == null)
			return;
		
		if(sliderHeroObject.activeSelf == false)
		{
			sliderHeroObject.SetActive(true);
		}
		
		// Read before any change; hideGage writes the final fill back into the slider, so this is
		// the level left by the previous animation.
		float fCurrentValue = sliderHeroHP.value;
		
		int _MaxHP = (int)_character.arrTotalInstanceCombatStats[1];
		float fValue = (float)_battleCharacter.hp / _MaxHP;
		
		if (fValue < 0)
			fValue = 0;
		if (fValue > 1)
			fValue = 1.0f;
			
			
		if(fValue <= 0)
		{
			spriteHeroFace.color = Color.gray;
			spriteHeroFaceBG0.color = Color.gray;
			spriteHeroHP.color = Color.black;
			
			goSkillRoot.SetActive(false);
			goDeadMark.SetActive(true);
		}
		else
		{
			if(goSkillRoot.activeSelf == false)
			{
				goSkillRoot.SetActive(true);
			}
			
			goDeadMark.SetActive(false);
			spriteHeroFace.color = Color.white;
			
			spriteHeroFaceBG0.color = Util.GetElementColor2((eElement)Util.Decrypt(_character.tiCharacter.element_type));
			
			
			if(fValue < 0.3f)
			{
				spriteHeroHP.color = Color.red;
			}
			else if(fValue < 0.6f)
			{
				spriteHeroHP.color = Color.yellow;
			}
			else
			{
				spriteHeroHP.color = Color.green;
			}
		}
		
		spriteHeroHPMid.gameObject.SetActive(true);
		
		// Losing HP: the main bar jumps to the new level and the red middle bar tweens down from
		// the old one, leaving a trailing red strip. Gaining HP: the white middle bar jumps to the
		// new level and the main bar tweens up to it. Either way hideGage runs after 0.5 s.
		if(fValue < fCurrentValue)
		{
			spriteHeroHPMid.color = Color.red;
			spriteHeroHP.fillAmount = fValue;
			
			iTween.ValueTo(spriteHeroHPMid.gameObject, 
						   iTween.Hash(
						   "from",		fCurrentValue,
						   "to",		fValue,
						   "time",		0.5f,
						   "onupdate",	"DecreaseHpGage", 
						   "onupdatetarget",
						   				gameObject,
						   "oncomplete",
						   				"hideGage",
						   "oncompletetarget",
						   				gameObject));
		}
		else
		{
			spriteHeroHPMid.color = Color.white;
			spriteHeroHPMid.fillAmount = fValue;
			
			iTween.ValueTo(spriteHeroHP.gameObject, 
						   iTween.Hash(
						   "from",		fCurrentValue,
						   "to",		fValue,
						   "time",		0.5f,
						   "onupdate",	"IncreaseHPGage", 
						   "onupdatetarget",
						   				gameObject,
						   "oncomplete",
						   				"hideGage",
						   "oncompletetarget",
						   				gameObject));
		}
	}
	
	/// <summary>
	/// iTween onupdate receivers; each frame they get the tweened value between the old and new
	/// ratio.
	/// </summary>
	public void DecreaseHpGage(float per)
	{
		spriteHeroHPMid.fillAmount = per;
	}
	
	public void IncreaseHPGage(float per)
	{
		spriteHeroHP.fillAmount = per;
	}
	
	/// <summary>
	/// Stores the main bar's fill as the slider value so the next UpdateHP starts from it, then
	/// hides the middle bar.
	/// </summary>
	public void hideGage()
	{
		if(sliderHeroObject.activeSelf == false)
		{
			sliderHeroObject.SetActive(true);
		}
		
		sliderHeroHP.value = spriteHeroHP.fillAmount;
		spriteHeroHPMid.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Button slots 1 and 2 match the indices read from aSkill; each button also receives the
	/// battle character's GameObject and the message name UseSkill.
	/// </summary>
	public void UpdateSkill()
	{
		if(_character == null)
		{
			scriptSkillButtonMgr_1.Init(null, 1, null, null, null);
			scriptSkillButtonMgr_2.Init(null, 2, null, null, null);
			return;
		}
		
		scriptSkillButtonMgr_1.Init(_battleCharacter, 1, _character.aSkill[1], _battleCharacter.gameObject, "UseSkill");
		scriptSkillButtonMgr_2.Init(_battleCharacter, 2, _character.aSkill[2], _battleCharacter.gameObject, "UseSkill");
	}
	
	public void SetSilenceMode()
	{
		scriptSkillButtonMgr_1.SetSilenceMode();
		scriptSkillButtonMgr_2.SetSilenceMode();
	}
	
	/// <summary>
	/// Ends silence by asking both buttons to refresh their cooldowns.
	/// </summary>
	public void ClearSileceMode() 
	{
		scriptSkillButtonMgr_1.RefreshCoolTime();
		scriptSkillButtonMgr_2.RefreshCoolTime();
	}
	
	public void SetReservedSkillMode(bool IsReserved)
	{
		if(IsReserved)
		{
			scriptSkillButtonMgr_1.SetSkillReserved();
			scriptSkillButtonMgr_2.SetSkillReserved();
		}
		else
		{
			scriptSkillButtonMgr_1.SkillReservedClear();
			scriptSkillButtonMgr_2.SkillReservedClear();
		}
	}
	
	/// <summary>
	/// Entering battle mode with a bound character starts the global cooldown on both buttons and
	/// restores the element icon colour; leaving it changes only the flag.
	/// </summary>
	public void SetBattleMode(bool bBattleMode)
	{
		if(_bBattleMode == bBattleMode)
			return;
		
		_bBattleMode = bBattleMode;
		
		if(_bBattleMode && _character != null)
		{
			scriptSkillButtonMgr_1.OnBeginGlobalCooltime();	
			scriptSkillButtonMgr_2.OnBeginGlobalCooltime();	
			ElementDirectingUpdate();
		}
	}
	
	/// <summary>
	/// Refreshes the character's battle stats, then scales attack (index 2) and defense (index 3)
	/// by 1 plus the formation rates unless P3GlobalDatas.UseFormation2 is set. Example: attack 200
	/// with an attack rate of 0.1 gives 220. The results go to this slot's HP gauge, looked up by
	/// iBattleSlotIndex.
	/// </summary>
	public void UpdateTotalRate()
	{
		if(_battleCharacter )
		{
			_battleCharacter._P3Base.UpdateState_ForBattle();
			float rate = 1f;
			float rate2 = 1f;
			
			if(!P3GlobalDatas.UseFormation2)
			{
				rate += _battleCharacter.FormationStatRateForATT;
				rate2 += _battleCharacter.FormationStatRateForDEF;
			}

			int addedATT = (int)((int)_battleCharacter._P3Base.arrTotalInstanceCombatStats[2] * rate);
			int addedDEF = (int)((int)_battleCharacter._P3Base.arrTotalInstanceCombatStats[3] * rate2);

			NewBattleManager.Instance.uiBattleHpMgr.PlayerHpGage[_battleCharacter.iBattleSlotIndex].SetFormationPoint(_battleCharacter.IsFormationFront, addedATT, addedDEF);
		}
	}
	
	/// <summary>
	/// Front-row heroes get the DEF badge and the others the ATK badge; nothing changes for an
	/// empty slot.
	/// </summary>
	public void UpdateFormationImage()
	{
		if(_battleCharacter != null)
		{
			if(_battleCharacter.IsFormationFront)
			{
				spriteFormation.spriteName = "BG_HeroBuff_DEF";
				spriteFormationBG.spriteName = "BG_HeroBuff02";
				labelFormation.text = "DEF";
			}
			else
			{
				spriteFormation.spriteName = "BG_HeroBuff_ATT";
				spriteFormationBG.spriteName = "BG_HeroBuff01";	
				labelFormation.text = "ATK";
			}
		}
	}
	
	/// <summary>
	/// Ignored in PVP and castle scenes, for empty or dead slots, and while party formation moves
	/// are not allowed. When skills are usable and the character can act, a hero not yet waiting is
	/// marked IsFormatonReady and queued for a position change; a hero already waiting, or a
	/// cooldown below 1, gets an IGNORE_MOVE_FORMATION talk instead.
	/// </summary>
	void OnClick()
	{
		if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.ePVP || 
		    P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eCastle)
		{
			return;
		}
		
		if(_battleCharacter == null || _battleCharacter.IsDeadState())
		{
			return;
		}
		
		if(NewBattleManager.Instance.IsNotPartyFormationMove())
		{
			return;
		}
		
		if(_battleCharacter && NewBattleManager.Instance.IsUseSkillAbleState() && NewSkillManager.Instance.IsAttackActionAvailable(_battleCharacter))
		{
			if( _battleCharacter.IsFormatonReady == false )
			{
				if( fFormationCooltime >= 1f )
				{		
					_battleCharacter.IsFormatonReady = true;
					NewBattleManager.Instance.AddPartyPositionQueue(_battleCharacter);
				}
				else
				{
					NewBattleManager.Instance.TalkMgr.Talk( _battleCharacter,eBattleActionState.IGNORE_MOVE_FORMATION);
				}
			}
			else
			{
				NewBattleManager.Instance.TalkMgr.Talk( _battleCharacter,eBattleActionState.IGNORE_MOVE_FORMATION);
			}
		}
	}
	
	public void UpdateHighlightColor(float fvalue)
	{
	}
	
	/// <summary>
	/// With a positive element type the skill root rises to local y 30 in 0.1 s, then drifts back
	/// to 0 over 12 s, after which iTween sends skillComboTimeout to the given object. Otherwise it
	/// returns to 0 in 0.1 s.
	/// </summary>
	public void UpdateSkillButtonPosition(int elementType, GameObject go)
	{
		if(_battleCharacter)
		{
			float a = 0f;
			float b = 30f;
			
			if(elementType > 0)
			{
				iTween.MoveTo(this.goSkillRoot,
					          iTween.Hash("y",			b,
											"time",		0.1f,
								            "easeType",	"easeInQuad",
								            "islocal",	true));
				
				iTween.MoveTo(this.goSkillRoot,
					          iTween.Hash("y",			a,
						 		    		"time",			12f,
											"delay",		0.1f,
								            "easeType",		"linear",
											"oncomplete",	"skillComboTimeout",
											"oncompletetarget",
															go.gameObject,
								            "islocal",		true));
			}
			else
			{
				iTween.MoveTo(this.goSkillRoot,
					          iTween.Hash(  "y",			a,
											"time",			0.1f,
											"easeType",		"easeInQuad",
								            "islocal",		true));
			}
			
			ElementDirectingUpdate();
		}
	}
	
	/// <summary>
	/// Same raise-or-lower move as UpdateSkillButtonPosition, without the slow return or the
	/// timeout callback.
	/// </summary>
	public void UpdateSkillButtonPositionBefore(int elementType)
	{
		if(_battleCharacter)
		{
			float a = 0f;
			float b = 30f;
			
			if(elementType > 0)
			{
				iTween.MoveTo(this.goSkillRoot,
					          iTween.Hash( "y",			b,
											"time",			0.1f,
								            "easeType",		"easeInQuad",
								            "islocal",	true));
			}
			else
			{
				iTween.MoveTo(this.goSkillRoot,
					          iTween.Hash( "y",			a,
											"time",			0.1f,
											"easeType",		"easeInQuad",
								            "islocal",		true));
			}
			
			ElementDirectingUpdate();
		}
	}
	
	public void ResetSkillCoolTimeBattleEnd()
	{
		scriptSkillButtonMgr_1.Reset_BattleEnd();
		scriptSkillButtonMgr_2.Reset_BattleEnd();
	}
	
	public void ResetSkillCoolTime_ForPuzzle()
	{
		scriptSkillButtonMgr_1.Reset_ForPuzzle();
		scriptSkillButtonMgr_2.Reset_ForPuzzle();
	}
	
	public void ResetSkillCoolTime()
	{
		scriptSkillButtonMgr_1.Reset();
		scriptSkillButtonMgr_2.Reset();
	}
	
	public void StopSkillCoolTime()
	{
		scriptSkillButtonMgr_1.Stop();
		scriptSkillButtonMgr_2.Stop();
	}
	
	/// <summary>
	/// Does nothing for an empty slot; otherwise adds global cooldown to both buttons.
	/// </summary>
	public void SetGlobalCooltime()
	{
		if(_character == null)
			return;
		
		scriptSkillButtonMgr_1.OnAddGlobalCooltime();
		scriptSkillButtonMgr_2.OnAddGlobalCooltime();
	}

}
