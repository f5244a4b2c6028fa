/*
 * Fills one row of a skill info panel from a P3Skill. Init stores the skill and flags, reads the
 * skill's first effect type, and picks a content builder by row type: main, sub, turn, cooltime or
 * target. Each builder writes the name label, icon sprite and info label, then calls
 * UpdateAddEffect, which shows or hides the enchant bonus badges and the no-effect label for the
 * same parameter. The fields _skill and _bShowNewEffect are set by Init, and every builder reads
 * them without its own null check, so builders must run after Init. A null skill or null skill
 * table entry clears the row through Reset instead.
 */
using UnityEngine;

public class UISkillInfoRowMgr : MonoBehaviour
{
	/// <summary>
	/// Init overwrites this on every call, so a value set in the Inspector only lasts until the
	/// first Init.
	/// </summary>
	public eSkillInfoRowType skillInfoRowType = eSkillInfoRowType.Main;
	public UILabel labelName;
	public UISprite spriteIcon;
	public UILabel labelInfo;
	public GameObject goAddEffectRoot;
	/// <summary>
	/// Badge slots are indexed by how many enchant bonuses were found. UpdateAddEffect adds at most
	/// one bonus per call, so it only ever reaches slot 1, and its hide loop also starts at 1.
	/// </summary>
	public GameObject[] aGoAddEffects = new GameObject[4];
	/// <summary>
	/// Text labels, paired by index with aGoAddEffects.
	/// </summary>
	public UILabel[] aLabelAddEffects = new UILabel[4];
	public UILabel labelNoEffect;

	P3Skill _skill;
	/// <summary>
	/// When true, badges already shown are left on screen, and each newly shown badge spawns a pop
	/// effect.
	/// </summary>
	bool _bShowNewEffect;
	bool _bForEnchant;

	/// <summary>
	/// Shows the enchant bonus for one parameter type. RateA, Turn and Cooltime each check their
	/// matching enchant total; when it is above zero, the method turns on the root and slot 1 and
	/// writes the bonus text. Other parameter types show no badge. The method returns at once if
	/// there is no root.
	/// </summary>
	public void UpdateAddEffect(eSkillEffectParameterType skillEffectParameterType)
	{
		if (goAddEffectRoot == null)
		{
			return;
		}
		// Without the new-effect flag, the badges start hidden on each call, so a bonus that has
		// dropped to zero disappears. With the flag, earlier badges stay on.
		if (!_bShowNewEffect)
		{
			if (goAddEffectRoot.activeSelf)
			{
				goAddEffectRoot.SetActive(false);
			}
			for (int i=1; i<aGoAddEffects.Length; ++i)
			{
				if (aGoAddEffects[i].activeSelf)
				{
					aGoAddEffects[i].SetActive(false);
				}
			}
		}
		// Counts the bonuses found and doubles as the slot index, so the first bonus lands in slot
		// 1.
		int iAddEffectIndex = 0;
		switch (skillEffectParameterType)
		{
		case eSkillEffectParameterType.RateA:
			if (_skill.GetTotalEnchantEffectValue(eSkillEnchantEffectType.RateIncrease) > 0.0f)
			{
				++iAddEffectIndex;
				if (!goAddEffectRoot.activeSelf)
				{
					goAddEffectRoot.SetActive(true);
				}
				if (!aGoAddEffects[iAddEffectIndex].activeSelf)
				{
					aGoAddEffects[iAddEffectIndex].SetActive(true);
					// The pop effect only spawns when the badge goes from hidden to shown, so
					// repeated calls on a visible badge do not stack effects.
					if (_bShowNewEffect)
					{
						GameObject goEffect = MemoryPool.instance.AddObject( "fx_new/ui_stat_pop", aGoAddEffects[iAddEffectIndex].transform );
						// Keeps the spawned effect's x and y and moves it 200 units toward
						// negative z.
						goEffect.transform.localPosition = new Vector3(goEffect.transform.localPosition.x, goEffect.transform.localPosition.y, goEffect.transform.localPosition.z-200);
					}
				}
				// The float uses default formatting, so a total of 5 shows as +5% and 2.5 shows as
				// +2.5%.
				aLabelAddEffects[iAddEffectIndex].text = string.Format("+{0}%", _skill.GetTotalEnchantEffectValue(eSkillEnchantEffectType.RateIncrease));
			}
			break;
		case eSkillEffectParameterType.Turn:
			if (_skill.GetTotalEnchantEffectValue(eSkillEnchantEffectType.TurnIncrease) > 0.0f)
			{
				++iAddEffectIndex;
				if (!goAddEffectRoot.activeSelf)
				{
					goAddEffectRoot.SetActive(true);
				}
				if (!aGoAddEffects[iAddEffectIndex].activeSelf)
				{
					aGoAddEffects[iAddEffectIndex].SetActive(true);
					if (_bShowNewEffect)
					{
						GameObject goEffect = MemoryPool.instance.AddObject( "fx_new/ui_stat_pop", aGoAddEffects[iAddEffectIndex].transform );
						goEffect.transform.localPosition = new Vector3(goEffect.transform.localPosition.x, goEffect.transform.localPosition.y, goEffect.transform.localPosition.z-200);
					}
				}
				// The turn bonus is truncated to an int, so 1.9 shows as +1 followed by the
				// localized suffix.
				aLabelAddEffects[iAddEffectIndex].text = string.Format("+{0}{1}", (int)_skill.GetTotalEnchantEffectValue(eSkillEnchantEffectType.TurnIncrease), Util.NSL("턴", string.Empty));
			}
			break;
		case eSkillEffectParameterType.Cooltime:
			if (_skill.GetTotalEnchantEffectValue(eSkillEnchantEffectType.CooltimeDecrease) > 0.0f)
			{
				++iAddEffectIndex;
				if (!goAddEffectRoot.activeSelf)
				{
					goAddEffectRoot.SetActive(true);
				}
				if (!aGoAddEffects[iAddEffectIndex].activeSelf)
				{
					aGoAddEffects[iAddEffectIndex].SetActive(true);
					if (_bShowNewEffect)
					{
						GameObject goEffect = MemoryPool.instance.AddObject( "fx_new/ui_stat_pop", aGoAddEffects[iAddEffectIndex].transform );
						goEffect.transform.localPosition = new Vector3(goEffect.transform.localPosition.x, goEffect.transform.localPosition.y, goEffect.transform.localPosition.z-200);
					}
				}
				// The cooltime bonus is written with a leading minus, so an enchant total of 10
				// shows as -10%.
				aLabelAddEffects[iAddEffectIndex].text = string.Format("-{0}%", _skill.GetTotalEnchantEffectValue(eSkillEnchantEffectType.CooltimeDecrease));
			}
			break;
		default:
			break;
		}

		// The no-effect label mirrors the count: hidden when a bonus was shown, and shown
		// otherwise. This includes parameter types that have no enchant case at all.
		if (iAddEffectIndex > 0)
		{
			if (labelNoEffect != null)
			{
				labelNoEffect.gameObject.SetActive(false);
			}
		}
		else
		{
			if (labelNoEffect != null)
			{
				labelNoEffect.gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Writes the name, icon and value for a main or sub row. The name and icon types can differ
	/// from the skill's own effect type, which is how Init shows many effects under the
	/// DAMAGE_INSTANCE name and icon. The value format depends on the parameter type, and the
	/// method finishes by updating the enchant badges for that same parameter.
	/// </summary>
	void UpdateContentForMainAndSub(eSkillInfoRowType skillInfoRowType, eSkillEffectType skillEffectTypeForName, eSkillEffectType skillEffectTypeForIcon, eSkillEffectParameterType skillEffectParameterType)
	{
		if (labelName != null)
		{
			labelName.text = P3String.GetSkillEffectTypeName(skillEffectTypeForName);
		}
		// spriteIcon has no null check here, so every row that reaches this method needs an icon
		// assigned.
		spriteIcon.spriteName = P3String.GetSkillEffectTypeIconFileName(skillEffectTypeForIcon);

		switch (skillEffectParameterType)
		{
		case eSkillEffectParameterType.RateA:
			{
				float fRateAddition = _skill.GetTotalEnchantEffectValue(eSkillEnchantEffectType.RateIncrease);
				// Shows the skill total with the enchant addition beside it in NGUI color markup:
				// blue for a gain, red for a loss. For example, total 120 with addition 20 gives
				// 120.00% (+20.00). With addition -5 the suffix is (-5.00), because the negative
				// number carries its own sign.
				float fRateOriginal = _skill.GetTotalSkillEffectValue(skillEffectParameterType);
				// The colored suffix is only written when a name label exists; rows without one
				// fall through to the plain form.
				if (fRateAddition > 0.0f && labelName != null)
				{
					if (labelInfo != null)
					{
						labelInfo.text = string.Format("{0:#0.00}% [c][009aff](+{1:#0.00})[-][/c]", fRateOriginal, fRateAddition);
					}
				}
				else if (fRateAddition < 0.0f && labelName != null)
				{
					if (labelInfo != null)
					{
						labelInfo.text = string.Format("{0:#0.00}% [c][FF0000]({1:#0.00})[-][/c]", fRateOriginal, fRateAddition);
					}
				}
				else
				{
					if (labelInfo != null)
					{
						labelInfo.text = string.Format("{0:#0.00}%", fRateOriginal);
					}
				}
			}
			spriteIcon.enabled = true;
			break;
		case eSkillEffectParameterType.RateB:
			{
				// RateB shows the plain total only; UpdateAddEffect has no RateB case, so no badge
				// follows.
				float fRateOriginal = _skill.GetTotalSkillEffectValue(skillEffectParameterType);
				if (labelInfo != null)
				{
					labelInfo.text = string.Format("{0:#0.00}%", fRateOriginal);
				}
			}
			spriteIcon.enabled = true;
			break;
		case eSkillEffectParameterType.ValueA:
		case eSkillEffectParameterType.ValueB:
			{
				// Flat values are truncated to int, so 12.8 shows as 12. The icon's enabled state
				// is not touched in this case, so it keeps whatever an earlier call set.
				int iValueOriginal = (int)_skill.GetTotalSkillEffectValue(skillEffectParameterType);
				if (labelInfo != null)
				{
					labelInfo.text = string.Format("{0}", iValueOriginal);
				}
			}
			break;
		case eSkillEffectParameterType.Turn:
			// 일반스킬 설명에서는 사용하지 않음
			break;
		case eSkillEffectParameterType.Cooltime:
			{
				// Both values are divided by 1000, and the addition is the table's base cool_time
				// minus the current total. For example, base 10000 with total 8000 shows 8.00 plus
				// a blue (-2.00). A total of 12000 shows 12.00 plus a red (+2.00), with the
				// negative difference flipped for display.
				float fCooltimeOriginal = _skill.GetTotalSkillEffectValue(eSkillEffectParameterType.Cooltime) / 1000.0f;
				float fCooltimeAddition = ((int)_skill.tiSkill.cool_time / 1000.0f - fCooltimeOriginal);
				spriteIcon.enabled = true;
				if (fCooltimeAddition > 0.0f && labelName != null)
				{
					if (labelInfo != null)
					{
						labelInfo.text = string.Format("{0:#0.00}{1} [c][009aff](-{2:#0.00})[-][/c]", fCooltimeOriginal, Util.NSL("초", string.Empty), fCooltimeAddition);
					}
				}
				else if (fCooltimeAddition < 0.0f && labelName != null)
				{
					if (labelInfo != null)
					{
						labelInfo.text = string.Format("{0:#0.00}{1} [c][FF0000](+{2:#0.00})[-][/c]", fCooltimeOriginal, Util.NSL("초", string.Empty), fCooltimeAddition*-1);
					}
				}
				else
				{
					if (labelInfo != null)
					{
						labelInfo.text = string.Format("{0:#0.00}{1}", fCooltimeOriginal, Util.NSL("초", string.Empty));
					}
				}
			}
			break;
		default:
			{
				// This branch handles parameter types with no value case; Init sends _None here. A
				// main row ends up with no name, and its info shows a fixed localized text when
				// the skill targets ATTACK, otherwise nothing.
				switch (skillInfoRowType)
				{
				case eSkillInfoRowType.Main:
					if (labelName != null)
					{
						labelName.text = string.Empty;
					}
					if (_skill.tiSkill.target == (int)eSkillTargetType.ATTACK)
					{
						if (labelInfo != null)
						{
							labelInfo.text = Util.NSL("데미지없음");
						}
					}
					else
					{
						if (labelInfo != null)
						{
							labelInfo.text = string.Empty;
						}
					}
					break;
				case eSkillInfoRowType.Sub:
					// A sub row whose icon type is _None is blanked entirely.
					if (skillEffectTypeForIcon == eSkillEffectType._None)
					{
						if (labelName != null)
						{
							labelName.text = string.Empty;
						}
						if (labelInfo != null)
						{
							labelInfo.text = string.Empty;
						}
					}
					else
					{
						if (labelName != null)
						{
							labelName.text = P3String.GetSkillEffectTypeName(skillEffectTypeForName);
						}
						// When the name label is missing or the effect's name is empty, the name
						// goes into the info label so the row is not blank; otherwise the info
						// stays empty.
						if (labelName == null || labelName.text == string.Empty)
						{
							if (labelInfo != null)
							{
								labelInfo.text = P3String.GetSkillEffectTypeName(skillEffectTypeForName);
							}
						}
						else
						{
							if (labelInfo != null)
							{
								labelInfo.text = string.Empty;
							}
						}
					}
					break;
				}
			}
			break;
		}

		// Runs for every parameter type, so rows with no enchant case still refresh the no-effect
		// label.
		UpdateAddEffect(skillEffectParameterType);
	}

	/// <summary>
	/// A positive table turn count shows the turn icon and the total turn count, with the enchant
	/// bonus in blue; for example, 3 turns with a +1 bonus shows 3, the localized suffix, then
	/// (+1). Zero or fewer turns hides the icon and shows a fixed localized text instead.
	/// </summary>
	void UpdateContentForTurn()
	{
		if (_skill.tiSkill.turn > 0)
		{
			if (labelName != null)
			{
				labelName.text = Util.NSL("지속시간");
			}
			spriteIcon.enabled = true;
			spriteIcon.spriteName = "Icon_SkillTurn01";
			// Both values are truncated to int before the comparison, so a bonus under 1 counts as
			// none.
			int fTurnAddition = (int)_skill.GetTotalEnchantEffectValue(eSkillEnchantEffectType.TurnIncrease);
			int iTurnOriginal = (int)_skill.GetTotalSkillEffectValue(eSkillEffectParameterType.Turn);
			if (fTurnAddition > 0 && labelName != null)
			{
				if (labelInfo != null)
				{
					labelInfo.text = string.Format("{0}{1} [c][009aff](+{2})[-][/c]", iTurnOriginal, Util.NSL("턴", string.Empty), fTurnAddition);
				}
			}
			else
			{
				if (labelInfo != null)
				{
					labelInfo.text = string.Format("{0}{1}", iTurnOriginal, Util.NSL("턴", string.Empty));
				}
			}
		}
		else
		{
			spriteIcon.enabled = false;
			if (labelName != null)
			{
				labelName.text = string.Empty;
			}
			if (labelInfo != null)
			{
				labelInfo.text = Util.NSL("즉시시전s");
			}
		}

		UpdateAddEffect(eSkillEffectParameterType.Turn);
	}
	
	/// <summary>
	/// Uses the same cooltime display as the Cooltime case of UpdateContentForMainAndSub, but with
	/// a fixed cooltime icon. The values are only computed when an info label exists, while the
	/// badges are updated either way.
	/// </summary>
	void UpdateContentForCooltime()
	{
		if (labelName != null)
		{
			labelName.text = Util.NSL("쿨타임");
		}
		spriteIcon.spriteName = "Icon_SkillCoolTime01";
		if (labelInfo != null)
		{
			float fCooltimeOriginal = _skill.GetTotalSkillEffectValue(eSkillEffectParameterType.Cooltime) / 1000.0f;
			float fCooltimeAddition = ((int)_skill.tiSkill.cool_time / 1000.0f - fCooltimeOriginal);
			if (fCooltimeAddition > 0.0f && labelName != null)
			{
				labelInfo.text = string.Format("{0:#0.00}{1} [c][009aff](-{2:#0.00})[-][/c]", fCooltimeOriginal, Util.NSL("초", string.Empty), fCooltimeAddition);
			}
			else if (fCooltimeAddition < 0.0f && labelName != null)
			{
				labelInfo.text = string.Format("{0:#0.00}{1} [c][FF0000](+{2:#0.00})[-][/c]", fCooltimeOriginal, Util.NSL("초", string.Empty), fCooltimeAddition*-1);
			}
			else
			{
				labelInfo.text = string.Format("{0:#0.00}{1}", fCooltimeOriginal, Util.NSL("초", string.Empty));
			}
		}

		UpdateAddEffect(eSkillEffectParameterType.Cooltime);
	}
	/// <summary>
	/// Reads the target type, scope and position priority from the skill table, passing scope
	/// through Util.Decrypt first, and lets P3Skill.GetSkillTargetInfo choose the icon and text.
	/// Passing _None to UpdateAddEffect adds no badge and turns the no-effect label on.
	/// </summary>
	void UpdateContentForTarget()
	{
		eSkillTargetType skilltargettype = (eSkillTargetType)_skill.tiSkill.target;
		eSkillScopeType skillscopetype = (eSkillScopeType)Util.Decrypt(_skill.tiSkill.scope);
		eSkillTargetPriority skilltargetpriority = (eSkillTargetPriority)_skill.tiSkill.position_type;

		if (labelName != null)
		{
			labelName.text = Util.NSL("대상");
		}
		string strSpriteName = string.Empty;
		string strInfoText = string.Empty;
		P3Skill.GetSkillTargetInfo(skilltargettype, skillscopetype, skilltargetpriority, out strSpriteName, out strInfoText);
		spriteIcon.spriteName = strSpriteName;
		if (labelInfo != null)
		{
			labelInfo.text = strInfoText;
		}

		UpdateAddEffect(eSkillEffectParameterType._None);
	}
	
	/// <summary>
	/// Clears the row when there is no skill. The badge root is hidden, but the no-effect label and
	/// any shown badge slots are left as they were.
	/// </summary>
	void Reset()
	{
		if (labelName != null)
		{
			labelName.text = string.Empty;
		}
		spriteIcon.spriteName = string.Empty;
		if (labelInfo != null)
		{
			labelInfo.text = string.Empty;
		}
		if (goAddEffectRoot != null && goAddEffectRoot.activeSelf)
		{
			goAddEffectRoot.SetActive(false);
		}
	}
	
	/// <summary>
	/// Stores the row type, skill and display flag before the null check, so they are replaced even
	/// when the skill turns out null and the row is reset. Each later call rebuilds the row from
	/// its new arguments.
	/// </summary>
	public void Init(eSkillInfoRowType skillInfoRowType, P3Skill skill, bool bShowNewEffect = false, bool bForEnchant = false, bool bShowNoEffextText = false)
	{
		this.skillInfoRowType = skillInfoRowType;
		_skill = skill;
		_bShowNewEffect = bShowNewEffect;
		_bForEnchant = bForEnchant;
		if (_skill == null || _skill.tiSkill == null)
		{
			Reset();
			return;
		}
		
		P3TISkill tiSkill = _skill.tiSkill;
		// Only the table entry's first effect slot decides the layout; its stored value goes
		// through Util.Decrypt before the cast.
		eSkillEffectType skillEffectType = (eSkillEffectType)Util.Decrypt(tiSkill.effect1_type);

		switch (skillInfoRowType)
		{
		// Main rows show the headline number. Effects mapped to DAMAGE_INSTANCE show the damage
		// rate under that name and icon, while effects passed _None reach the default branch and
		// end with a blank name. Effect types with no case here leave the row as it was.
		case eSkillInfoRowType.Main:
			switch (skillEffectType)
			{
			case eSkillEffectType.DAMAGE_INSTANCE:
			case eSkillEffectType.HP_RECOVER__INSTANCE:
				UpdateContentForMainAndSub(skillInfoRowType, skillEffectType, skillEffectType, eSkillEffectParameterType.RateA);
				break;
			case eSkillEffectType.DAMAGE:
				UpdateContentForMainAndSub(skillInfoRowType, eSkillEffectType.DAMAGE_INSTANCE, eSkillEffectType.DAMAGE_INSTANCE, eSkillEffectParameterType.RateA);
				break;
			case eSkillEffectType.HP_RECOVER:
				UpdateContentForMainAndSub(skillInfoRowType, eSkillEffectType.HP_RECOVER__INSTANCE, eSkillEffectType.HP_RECOVER__INSTANCE, eSkillEffectParameterType.RateA);
				break;
			case eSkillEffectType.ATT_UP:
			case eSkillEffectType.DEF_UP:
			case eSkillEffectType.CRI_UP:
			case eSkillEffectType.ACC_UP:
			case eSkillEffectType.EVADE_UP:
			case eSkillEffectType.ATT_SPEED_UP:
				UpdateContentForMainAndSub(skillInfoRowType, eSkillEffectType._None, eSkillEffectType._None, eSkillEffectParameterType._None);
				break;
			case eSkillEffectType.ATT_DOWN:
			case eSkillEffectType.DEF_DOWN:
			case eSkillEffectType.CRI_DOWN:
			case eSkillEffectType.ACC_DOWN:
			case eSkillEffectType.EVADE_DOWN:
			case eSkillEffectType.ATT_SPEED_DOWN:
				UpdateContentForMainAndSub(skillInfoRowType, eSkillEffectType.DAMAGE_INSTANCE, eSkillEffectType.DAMAGE_INSTANCE, eSkillEffectParameterType.RateA);
				break;
			case eSkillEffectType.INVINCIBLE:
				UpdateContentForMainAndSub(skillInfoRowType, eSkillEffectType._None, eSkillEffectType._None, eSkillEffectParameterType._None);
				break;
			case eSkillEffectType.VAMPIRE_INSTANCE:
				UpdateContentForMainAndSub(skillInfoRowType, eSkillEffectType.DAMAGE_INSTANCE, eSkillEffectType.DAMAGE_INSTANCE, eSkillEffectParameterType.RateA);
				break;
			case eSkillEffectType.SHIELD:
			case eSkillEffectType.DAMAGE_REFLECT:
				UpdateContentForMainAndSub(skillInfoRowType, eSkillEffectType._None, eSkillEffectType._None, eSkillEffectParameterType._None);
				break;
			case eSkillEffectType.SLEEP:
			case eSkillEffectType.STURN:
			case eSkillEffectType.FREEZE:
			case eSkillEffectType.SILENCE:
			case eSkillEffectType.BLIND:
				UpdateContentForMainAndSub(skillInfoRowType, eSkillEffectType.DAMAGE_INSTANCE, eSkillEffectType.DAMAGE_INSTANCE, eSkillEffectParameterType.RateA);
				break;
			case eSkillEffectType.SUMMON:
				UpdateContentForMainAndSub(skillInfoRowType, skillEffectType, skillEffectType, eSkillEffectParameterType._None);
				break;
			case eSkillEffectType.AGGRO:
				UpdateContentForMainAndSub(skillInfoRowType, eSkillEffectType._None, eSkillEffectType._None, eSkillEffectParameterType._None);
				break;
			case eSkillEffectType.CLEANS:
			case eSkillEffectType.NULLIFY:
			case eSkillEffectType.VAMPIRE:
				UpdateContentForMainAndSub(skillInfoRowType, eSkillEffectType._None, eSkillEffectType._None, eSkillEffectParameterType._None);
				break;
			case eSkillEffectType.COOLTIME_FAST:
				UpdateContentForMainAndSub(skillInfoRowType, eSkillEffectType._None, eSkillEffectType._None, eSkillEffectParameterType._None);
				break;
			case eSkillEffectType.COOLTIME_SLOW:
				UpdateContentForMainAndSub(skillInfoRowType, eSkillEffectType.DAMAGE_INSTANCE, eSkillEffectType.DAMAGE_INSTANCE, eSkillEffectParameterType.RateA);
				break;
			case eSkillEffectType.ONE_TARGET:
			case eSkillEffectType.FORMATION_REVERSE:
				UpdateContentForMainAndSub(skillInfoRowType, eSkillEffectType.DAMAGE_INSTANCE, eSkillEffectType.DAMAGE_INSTANCE, eSkillEffectParameterType.RateA);
				break;
			case eSkillEffectType.HIDE:
			case eSkillEffectType.IMMUNE:
			case eSkillEffectType.BADSKILL_COPY:
				UpdateContentForMainAndSub(skillInfoRowType, eSkillEffectType._None, eSkillEffectType._None, eSkillEffectParameterType._None);
				break;

			case eSkillEffectType.DEFENCE_SMASH:
				UpdateContentForMainAndSub(skillInfoRowType, skillEffectType, skillEffectType, eSkillEffectParameterType.RateA);
				break;
			}
			break;
		// Sub rows show the effect's own name and icon. RateB and ValueB values are plain totals
		// with no enchant badge, and _None parameters go to the default branch, where the name is
		// repeated or moved into the info label. DAMAGE_INSTANCE, HP_RECOVER__INSTANCE and SUMMON
		// are blanked here.
		case eSkillInfoRowType.Sub:
			switch (skillEffectType)
			{
			case eSkillEffectType.DAMAGE_INSTANCE:
			case eSkillEffectType.HP_RECOVER__INSTANCE:
				UpdateContentForMainAndSub(skillInfoRowType, eSkillEffectType._None, eSkillEffectType._None, eSkillEffectParameterType._None);
				break;
			case eSkillEffectType.DAMAGE:
			case eSkillEffectType.HP_RECOVER:
				UpdateContentForMainAndSub(skillInfoRowType, skillEffectType, skillEffectType, eSkillEffectParameterType.RateA);
				break;
			case eSkillEffectType.ATT_UP:
			case eSkillEffectType.ATT_DOWN:
			case eSkillEffectType.DEF_UP:
			case eSkillEffectType.DEF_DOWN:
			case eSkillEffectType.CRI_UP:
			case eSkillEffectType.CRI_DOWN:
			case eSkillEffectType.ACC_UP:
			case eSkillEffectType.ACC_DOWN:
				UpdateContentForMainAndSub(skillInfoRowType, skillEffectType, skillEffectType, eSkillEffectParameterType.RateB);
				break;
			case eSkillEffectType.EVADE_UP:
			case eSkillEffectType.EVADE_DOWN:
				UpdateContentForMainAndSub(skillInfoRowType, skillEffectType, skillEffectType, eSkillEffectParameterType.ValueB);
				break;
			case eSkillEffectType.ATT_SPEED_UP:
			case eSkillEffectType.ATT_SPEED_DOWN:
				UpdateContentForMainAndSub(skillInfoRowType, skillEffectType, skillEffectType, eSkillEffectParameterType.RateB);
				break;
			case eSkillEffectType.INVINCIBLE:
				UpdateContentForMainAndSub(skillInfoRowType, skillEffectType, skillEffectType, eSkillEffectParameterType._None);
				break;
			case eSkillEffectType.VAMPIRE_INSTANCE:
				UpdateContentForMainAndSub(skillInfoRowType, skillEffectType, skillEffectType, eSkillEffectParameterType.RateB);
				break;
			case eSkillEffectType.SHIELD:
			case eSkillEffectType.DAMAGE_REFLECT:
				UpdateContentForMainAndSub(skillInfoRowType, skillEffectType, skillEffectType, eSkillEffectParameterType.RateB);
				break;
			case eSkillEffectType.SLEEP:
			case eSkillEffectType.STURN:
			case eSkillEffectType.FREEZE:
			case eSkillEffectType.SILENCE:
			case eSkillEffectType.BLIND:
				UpdateContentForMainAndSub(skillInfoRowType, skillEffectType, skillEffectType, eSkillEffectParameterType._None);
				break;
			case eSkillEffectType.SUMMON:
				UpdateContentForMainAndSub(skillInfoRowType, eSkillEffectType._None, eSkillEffectType._None, eSkillEffectParameterType._None);
				break;
			case eSkillEffectType.AGGRO:
				UpdateContentForMainAndSub(skillInfoRowType, skillEffectType, skillEffectType, eSkillEffectParameterType._None);
				break;
			case eSkillEffectType.CLEANS:
			case eSkillEffectType.NULLIFY:
				UpdateContentForMainAndSub(skillInfoRowType, skillEffectType, skillEffectType, eSkillEffectParameterType._None);
				break;
			case eSkillEffectType.VAMPIRE:
				UpdateContentForMainAndSub(skillInfoRowType, skillEffectType, skillEffectType, eSkillEffectParameterType.RateB);
				break;
			case eSkillEffectType.COOLTIME_FAST:
			case eSkillEffectType.COOLTIME_SLOW:
				UpdateContentForMainAndSub(skillInfoRowType, skillEffectType, skillEffectType, eSkillEffectParameterType.RateB);
				break;
			case eSkillEffectType.ONE_TARGET:
			case eSkillEffectType.FORMATION_REVERSE:
				UpdateContentForMainAndSub(skillInfoRowType, skillEffectType, skillEffectType, eSkillEffectParameterType._None);
				break;
			case eSkillEffectType.HIDE:
			case eSkillEffectType.IMMUNE:
			case eSkillEffectType.BADSKILL_COPY:
				UpdateContentForMainAndSub(skillInfoRowType, skillEffectType, skillEffectType, eSkillEffectParameterType._None);
				break;

			case eSkillEffectType.DEFENCE_SMASH:
			case eSkillEffectType.SKILLRATEUP_FROM_ENEMYBUFF:
			case eSkillEffectType.SKILLRATEUP_FROM_DEADPARTY:
			case eSkillEffectType.SKILLRATEUP_FROM_ENEMYDEBUFF:
				UpdateContentForMainAndSub(skillInfoRowType, skillEffectType, skillEffectType, eSkillEffectParameterType._None);
				break;
			}
			break;
		// Turn, cooltime and target rows ignore the effect type.
		case eSkillInfoRowType.Turn:
			UpdateContentForTurn();
			break;
		case eSkillInfoRowType.Cooltime:
			UpdateContentForCooltime();
			break;
		case eSkillInfoRowType.Target:
			UpdateContentForTarget();
			break;
		}
	}
}
