/*
 * Shows a skill's icon, grade icon, "+N" enchant level and, when the skill can teach another
 * skill, that skill's effect icon. Init stores the skill and the click target and treats a skill
 * with index 0 as no skill. It then enables the collider according to bButtonEnable and redraws.
 * On click with a target, the skill is sent to that target and a touch sound plays. With no
 * target, a popup opens instead, showing either the skill's info or a no-skill message.
 */
using UnityEngine;

public class UISkillIconMgr : MonoBehaviour
{
	public UISprite			spriteSkillIcon;
	public UISprite			spriteSkillGradeIcon;
	public UILabel			labelSkillEnchantLevel;
	public UISprite			spriteLearnSkillEffectIcon;
	
	int				_iSkillSlotIndex;
	P3Skill			_skill;
	GameObject 		_targetObject;
	string			_targetFunc;
	
	void OnClick()
	{
		if(_targetObject != null && _targetFunc != null)
		{
			_targetObject.SendMessage(_targetFunc, _skill, SendMessageOptions.DontRequireReceiver);
			P3SoundPlayer.Touch01();
		} else {
			if(_skill==null)
				SystemMsgMgr.Instance.ShowMessage(Util.NSL("스킬 정보 보기", string.Empty), Util.NSL("스킬이 없습니다.", string.Empty), SystemMsgMgr.Instance.gameObject, "CloseMessage");
			else
				SystemMsgMgr.Instance.ShowSkillMessage(Util.NSL("정보 보기", string.Empty), "", _skill, SystemMsgMgr.Instance.gameObject, "CloseMessage", null, false);
		}
	}


	void UpdateContents()
	{
		if(_skill == null || _skill.iIndex == 0)
		{
			// The empty state uses the icon name for index 0 and hides the grade and effect icons.
			spriteSkillIcon.spriteName  = P3String.GetSkillIconFileName(0);
			spriteSkillGradeIcon.enabled = false;
			labelSkillEnchantLevel.text = string.Empty;
			spriteLearnSkillEffectIcon.enabled = false;

		} else {
			
			spriteSkillIcon.spriteName  = P3String.GetSkillIconFileName(_skill.iIndex);
			
			spriteSkillGradeIcon.enabled = true;
			spriteSkillGradeIcon.spriteName = P3String.GetSkillGradeIconFileName(_skill.iIndex);
			
			if(_skill.iEnchantLevel > 0)
			{
				labelSkillEnchantLevel.text = string.Format ("+{0}", _skill.iEnchantLevel);
			} else {
				labelSkillEnchantLevel.text = string.Empty;
			}
			
			if(_skill.iLearnSkillIndex > 0)
			{
				spriteLearnSkillEffectIcon.enabled = true;
				// The effect type is zero-padded to three digits, so type 7 gives
				// "Icon_SkillEffectType007".
				spriteLearnSkillEffectIcon.spriteName = string.Format ("Icon_SkillEffectType{0:D03}", _skill.tiSkill_Learn.effect1_type);
			} else {
				spriteLearnSkillEffectIcon.enabled = false;
			}
		}
	}



	public void Init( int iSkillSlotIndex, P3Skill skill, bool bButtonEnable = false, GameObject targetObject = null, string targetFunc = null)
	{
		this._iSkillSlotIndex = iSkillSlotIndex;
		this._skill = skill;
		this._targetObject = targetObject;
		this._targetFunc   = targetFunc;

		// Normalising index 0 to null makes OnClick show the no-skill message for it.
		if(_skill != null && _skill.iIndex == 0)
			_skill = null;

		// Without a collider the icon cannot be clicked, so the button flag is ignored.
		if(this.collider != null)
		{
			this.collider.enabled = bButtonEnable;
		}


		UpdateContents();
	}

}
