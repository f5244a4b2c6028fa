/*
 * Small skill card used either as a selectable skill slot or as a preview of a learnable skill.
 * Init and InitForLearnSkill both set the skill and click target, run Reset, clear the selection,
 * redraw the contents and hide the chance. Callers show the chance afterwards through
 * UpdateLearnSkillChance. OnClick forwards the click with SendMessage to the stored target and
 * passes this component as the argument. _isLearnSkillMode suppresses the enchant-level
 * requirement shown by UpdateNeedSkillEnchantLevel.
 */
using UnityEngine;

public class UISkillCardMiniMgr : MonoBehaviour
{
	public UISprite			spriteBG;
	public UISkillIconMgr	scriptUISkillIconMgr;
	public GameObject		goChanceRoot;
	public UILabel			labelChance;
	public UILabel			labelNeedEnchantLevel;
	public GameObject		goSelected;
	public GameObject		goDisable;
	public GameObject		goLock;

	public UISkillInfoRowMgr[] aScriptUISkillInfoRowMgr = new UISkillInfoRowMgr[6];

	P3Skill			_skill;
	bool			_isLearnSkillMode;
	GameObject 		_targetObject;
	string			_targetFunc;





	void Awake()
	{
		if(scriptUISkillIconMgr == null)
		{
			GameObject go = Util.AddPrefabsObject("UI/prefSkillIcon", this.transform);

			scriptUISkillIconMgr = go.GetComponent<UISkillIconMgr>();
		}

		// Reset reads goChanceRoot and goDisable without null checks, so both must be assigned;
		// goLock and labelNeedEnchantLevel are optional.
		Reset();
	}


	void Reset()
	{
		if(goChanceRoot.activeSelf == true)
		{
			goChanceRoot.SetActive(false);
		}

		if(goDisable.activeSelf == true)
		{
			goDisable.SetActive(false);
		}

		if(goLock != null && goLock.activeSelf)
		{
			goLock.SetActive(false);
		}

		if(labelNeedEnchantLevel != null)
		{
			labelNeedEnchantLevel.text = string.Empty;
		}
	}




	void OnClick()
	{
		if(_targetObject != null && _targetFunc != null)
		{
			// DontRequireReceiver avoids an error when the target has no method of that name.
			_targetObject.SendMessage(_targetFunc, this, SendMessageOptions.DontRequireReceiver);
		}
	}





	public P3Skill GetSkill()
    {
		return _skill;
    }




	public void UpdateLearnSkillChance(int iLearnSkillChance)
	{
		// The chance root is hidden for no skill or a chance of 0. A positive chance such as 35
		// shows "35%", and a negative chance shows the root with an empty label.
		if(_skill == null || iLearnSkillChance == 0)
		{
			if(goChanceRoot.activeSelf)
			{
				goChanceRoot.SetActive( false );
			}
			return;
		}

		if(goChanceRoot.activeSelf == false)
		{
			goChanceRoot.SetActive(true);
		}

		if(iLearnSkillChance > 0)
		{
			labelChance.text = string.Format("{0}%", iLearnSkillChance);
		} else {
			labelChance.text = string.Empty;
		}
	}




	public void SetSelectBG(bool bSelected)
	{
		if(goSelected == null)	return;

		// The selection overlay is kept active, and selection is shown by its colour: white when
		// selected, clear otherwise.
		if(goSelected.activeSelf == false)
		{
			goSelected.SetActive(true);
		}

		if(bSelected)
		{
			goSelected.GetComponent<UISprite>().color = Color.white;
		} else {
			goSelected.GetComponent<UISprite>().color = Color.clear;
		}
	}




	public void SetDisableSprite(bool bDisabled)
	{
		if(goDisable == null)	return;

		if(bDisabled)
		{
			if(goDisable.activeSelf == false)
			{
				goDisable.SetActive(true);
			}

			// The lock overlay, when present, follows the disable overlay.
			if(goLock != null && goLock.activeSelf == false)
			{
				goLock.SetActive(true);
			}
		} else {
			if(goDisable.activeSelf)
			{
				goDisable.SetActive(false);
			}

			if(goLock != null && goLock.activeSelf)
			{
				goLock.SetActive(false);
			}
		}
	}




	public void Init(P3Skill skill, GameObject targetObject, string targetFunc)
	{
		_isLearnSkillMode = false;

		_skill = skill;

		_targetObject = targetObject;
		_targetFunc   = targetFunc;

		Reset();
		SetSelectBG(false);
		SetDisableSprite(false);
		UpdateContents();

		UpdateLearnSkillChance(0);
	}



	public void InitForLearnSkill(int iLearnSkillIndex, GameObject targetObject, string targetFunc)
	{
		_isLearnSkillMode = false;
		
		if(iLearnSkillIndex > 0)
		{
			// A positive index builds a temporary skill to preview. Otherwise the card is emptied
			// and loses its click target.
			_skill = new P3Skill();
			_skill.SetSkill(null, 0, iLearnSkillIndex, 0, 0);

			_targetObject = targetObject;
			_targetFunc   = targetFunc;
		} else {
			_skill = null;
			
			_targetObject = null;
			_targetFunc   = null;
		}

		// The flag is true once this method returns, so UpdateNeedSkillEnchantLevel clears its
		// label for this card.
		_isLearnSkillMode = true;

		Reset();
		SetSelectBG(false);
		UpdateContents();

		UpdateLearnSkillChance(0);
	}



	void UpdateContents()
	{
		// 스킬 아이콘.
		scriptUISkillIconMgr.Init(0, _skill, false, null, null);


		// 이름, 등급, 행 1
		// 마나 사용량, 초, 행 2
		// 대상, 실제위치, 행 3(learn skill 에서는 효과 발생률)
		// 설명, 행 4
		for(int i=1; i<6; i++)
		{
			if(aScriptUISkillInfoRowMgr[i] == null)
				continue;

			// Rows that are not assigned are skipped.
			aScriptUISkillInfoRowMgr[i].Init((eSkillInfoRowType)i, _skill, false, false, false);
		}

		// Without a skill the icon is hidden and the background is drawn at half alpha.
		if(_skill == null)
		{
			if(scriptUISkillIconMgr.gameObject.activeSelf)
			{
				scriptUISkillIconMgr.gameObject.SetActive(false);
			}

			spriteBG.alpha = 0.5f;
		} else {
			if(scriptUISkillIconMgr.gameObject.activeSelf == false)
			{
				scriptUISkillIconMgr.gameObject.SetActive(true);
			}

			spriteBG.alpha = 1.0f;
		}
	}



	public void UpdateNeedSkillEnchantLevel(int iTargetSkillEnchantLevel)
	{
		if(labelNeedEnchantLevel == null)
			return;

		if(_skill == null || _isLearnSkillMode)
		{
			labelNeedEnchantLevel.text = string.Empty;
		} else {
			// The required level is looked up by the skill's grade. Below it, the label shows
			// "Need" and the level and the disable overlay is turned on. At or above it, the label
			// is cleared but the overlay is left as it is.
			if(iTargetSkillEnchantLevel >= P3Constant.aSKILLLEARN_NEED_SKILLLEVEL_BY_GRADE[(int)_skill.tiSkill.grade])
			{
				labelNeedEnchantLevel.text = string.Empty;
			} else {
				labelNeedEnchantLevel.text = string.Format("Need\nLv.{0}", P3Constant.aSKILLLEARN_NEED_SKILLLEVEL_BY_GRADE[(int)_skill.tiSkill.grade]);
				if(goDisable.activeSelf == false)
				{
					goDisable.SetActive(true);
				}
			}
		}
	}
}
