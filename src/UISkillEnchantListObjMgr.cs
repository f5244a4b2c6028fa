/*
 * Fills one row of the skill enchant list for a single enchant level. Init takes that level's
 * table entry from the skill and builds a "LvN. effect" text with GetCurrSkillEnchantEffectString.
 * It then shows either the complete root or the ready root, depending on whether the skill's
 * current enchant level has reached this row's level. Among ready rows, the level right after the
 * current one is highlighted, and its SP or gold label turns red when P3GameMgr's amount is below
 * the cost. Every later level is drawn in muted colors.
 */
using UnityEngine;

public class UISkillEnchantListObjMgr : MonoBehaviour
{
	// 일반 부분.
	public UISprite spriteBG;
	public GameObject goReadyRoot;
	
	public UILabel labelReadyText;
	public UILabel labelNeedSP;
	public UILabel labelNeedGold;
	
	public GameObject goCompleteRoot;
	public UILabel labelCompleteText;
	
	// 현재 선택한 캐릭터의 skill ref.
	private P3Character _character;
	private P3Skill _skill;
	private int _iSkillEnchantLevel;
	private P3TISkillEnchant _tiSkillEnchant;
	
	// CurrentSkillEnchant Effect의 SubString을 얻어옴.
	private string GetCurrSkillEnchantEffectString()
	{
		if(_tiSkillEnchant == null)
			return "-";

		// The checks run in a fixed order (cooldown, then turn, then rate), so only the first
		// positive effect type is shown. If an entry has none, the text falls through to the
		// "none" string.
		if(_tiSkillEnchant.skill_cooltime_decrease_value > 0.0f)
			return string.Format("{0} {1:#0.00}%", Util.NSL("쿨타임감소", string.Empty), 
								 _skill.GetTotalSkilEnchantEffectBySkillEnchantLevel(eSkillEnchantEffectType.CooltimeDecrease, _iSkillEnchantLevel));

		else if(_tiSkillEnchant.skill_turn_increase_value > 0)
			return string.Format("{0} {1}", Util.NSL("지속턴증가", string.Empty),
								 _skill.GetTotalSkilEnchantEffectBySkillEnchantLevel(eSkillEnchantEffectType.TurnIncrease, _iSkillEnchantLevel));

		else if(_tiSkillEnchant.skill_rate_increase_value > 0.0f)
			// float형이기 때문에 %를 붙여줘야한다.
			return string.Format("{0} {1:#0.00}%", Util.NSL("위력증가", string.Empty),
			                     _skill.GetTotalSkilEnchantEffectBySkillEnchantLevel(eSkillEnchantEffectType.RateIncrease, _iSkillEnchantLevel));
		
		return Util.NSL("없음", string.Empty);
	}

	public void Init(P3Character character, P3Skill skill, int iSkillEnchantLevel)
	{
		_character = character;
		_skill = skill;
		_iSkillEnchantLevel = iSkillEnchantLevel;
		// iSkillEnchantLevel must be a valid index into listTISkillEnchant. This field must be set
		// before the effect text is built, because GetCurrSkillEnchantEffectString reads it.
		_tiSkillEnchant = _skill.listTISkillEnchant[iSkillEnchantLevel];

		string strEnchantLevelEffect = string.Format("Lv{0}. {1}", _iSkillEnchantLevel, this.GetCurrSkillEnchantEffectString());
		// 이미 강화한 아이템.
		if(_skill.iEnchantLevel >= _iSkillEnchantLevel)
		{
			if(goReadyRoot.activeSelf)
				goReadyRoot.SetActive(false);

			if(goCompleteRoot.activeSelf == false)
				goCompleteRoot.SetActive(true);

			// Levels already reached use this brown background, and their text label is reset to
			// white with no outline.
			spriteBG.color = new Color((float)156 / 255.0f, (float)124 / 255.0f, (float)99 / 255.0f);
			labelCompleteText.text = strEnchantLevelEffect;
			labelCompleteText.color = Color.white;
			labelCompleteText.effectStyle = UILabel.Effect.None;
		}
		// 강화준비 되어 있는 것.
		else
		{
			if(goReadyRoot.activeSelf == false)
				goReadyRoot.SetActive(true);

			if(goCompleteRoot.activeSelf)
				goCompleteRoot.SetActive(false);

			labelReadyText.text = strEnchantLevelEffect;
			labelNeedSP.text = _tiSkillEnchant.sp_cost.ToString();
			labelNeedGold.text = Util.GetCommaString(_tiSkillEnchant.gold_cost);

			// 지금 강화할 수 있는 레벨.
			if(_skill.iEnchantLevel + 1 == _iSkillEnchantLevel)
			{
				// This row is the next level to enchant. For example, with the skill at level 3,
				// row 4 takes this branch and rows 5 and above take the else branch.
				spriteBG.color = new Color32(255, 116, 69, 255);
				
				labelReadyText.color = Color.white;
				labelReadyText.effectStyle = UILabel.Effect.Outline;
				labelReadyText.fontSize = 28;
				
				// The cost labels copy the ready label's color and style after it is set, so all
				// three labels match.
				labelNeedSP.color = labelReadyText.color;
				labelNeedGold.color = labelReadyText.color;
				
				labelNeedSP.effectStyle = labelReadyText.effectStyle;
				labelNeedGold.effectStyle = labelReadyText.effectStyle;

				// 강화하는데 필요한 재화가 부족할 경우
				if((int)(P3GameMgr.Instance.iSP) < _tiSkillEnchant.sp_cost)
					labelNeedSP.color = Color.red;

				if((int)(P3GameMgr.Instance.iGold) < _tiSkillEnchant.gold_cost)
					labelNeedGold.color = Color.red;
			}
			// 그 외 강화 가능한 레벨
			else
			{
				spriteBG.color = new Color32(230, 216, 181, 255);
				
				labelReadyText.color = new Color32(156, 124, 99, 255);
				labelReadyText.effectStyle = UILabel.Effect.None;
				labelReadyText.fontSize = 24;
				
				labelNeedSP.color = labelReadyText.color;
				labelNeedGold.color = labelReadyText.color;
				
				labelNeedSP.effectStyle = labelReadyText.effectStyle;
				labelNeedGold.effectStyle = labelReadyText.effectStyle;
			}
		}
	}
}
