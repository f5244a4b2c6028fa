/*
 * One user skill icon in a list. Init stores the skill table entry and a callback, resets the tint
 * to white, and draws the icon and a "level/max" label. A click forwards this component to the
 * callback after a tower-clear check. SetGrayColor and SetWhiteColor tint the icon and label
 * together.
 */
using UnityEngine;

public class UIUserSkillIconMgr : MonoBehaviour 
{
	public UISprite spriteUserSkillIcon;
	public UILabel labelUserSkillLevel;
		
	private P3TIUserSkill _tiUserSkill;

	private GameObject	_targetObject;
	private string		_targetFunc;

	public P3TIUserSkill GetTIUserSkill()
	{
		return _tiUserSkill;
	}
	
	void OnClick()
	{
		if(this._tiUserSkill == null)
			return;

		// A true result from the tower-clear check with these arguments ends the click.
		if(SystemMsgMgr.Instance.ShowWarnningMessage_NotEnoughNormalTowerClear(9, false) == true)
			return;

		if(this._targetObject != null && _targetFunc != null)
		{
			// Sends this component itself, so the receiver can read the entry through
			// GetTIUserSkill; the touch sound plays only when a message is sent.
			this._targetObject.SendMessage(this._targetFunc, this, SendMessageOptions.DontRequireReceiver);

			P3SoundPlayer.Touch01();
		}
	}
	
	public void Refresh()
	{
		UpdateContents();
	}
	
	void UpdateContents()
	{
		if(this._tiUserSkill == null)
		{
			// With no entry, the row shows the icon for skill index 0 and a blank level.
			this.spriteUserSkillIcon.spriteName = P3String.GetSkillIconFileName(0);
			this.labelUserSkillLevel.text = string.Empty;
			return;
		}
		
		// D03 pads the index to three digits, so icon_index 7 becomes "Icon_UserSkill007".
		this.spriteUserSkillIcon.spriteName = string.Format("Icon_UserSkill{0:D03}", this._tiUserSkill.icon_index);
		
		this.labelUserSkillLevel.text = string.Format("{0}/{1}", P3GameMgr.Instance.userSkillMgr.GetUserSkillLevelByTableIndex(this._tiUserSkill.index),
															this._tiUserSkill.max_lv);
	}
	
	public void Init(P3TIUserSkill tiUserSkill, GameObject targetObject, string targetFunc)
	{
		this._tiUserSkill = tiUserSkill;

		this._targetObject = targetObject;
		this._targetFunc = targetFunc;
		
		// Init restores white, so a row grayed earlier starts white when reused.
		this.SetWhiteColor();
		this.UpdateContents();
	}

	public void SetWhiteColor()
	{
		spriteUserSkillIcon.color = Color.white;
		labelUserSkillLevel.color = Color.white;
	}
	
	public void SetGrayColor()
	{
		spriteUserSkillIcon.color = Color.gray;
		labelUserSkillLevel.color = Color.gray;
	}
}
