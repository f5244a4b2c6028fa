/*
 * Fills a skill detail card with a title, an icon, five info rows, the skill it can teach along
 * with that chance, and an effect description. Awake creates the icon and mini-card children from
 * prefabs when they are not assigned in the Inspector. Init stores the character and the skill and
 * then redraws through UpdateContents. The mini card is given this object and
 * "OnClicked_LearnSkill" as its click target, so clicking it calls back here and opens a message
 * for the learnable skill.
 */
using UnityEngine;

public class UISkillCardMgr : MonoBehaviour
{
	public UILabel			labelTitle;

	public GameObject		goSkillIconRoot;
	public UISkillIconMgr	scriptUISkillIconMgr;

	/// <summary>
	/// Only elements 1 to 5 are filled by UpdateContents; row 0 is the icon.
	/// </summary>
	public UISkillInfoRowMgr[] aScriptUISkillInfoRowMgr = new UISkillInfoRowMgr[6];


	public GameObject		goLearnSkillRoot;
	public UILabel			labelLearnSkillName;

	public GameObject		goLearnSkillCardMiniRoot;
	public UISkillCardMiniMgr scriptUISkillCardMiniMgr;

	public GameObject		goSkillCommentRoot;
	public UILabel			labelSkillComment;



	private P3Character		_character;
	private int				_iSkillSlotIndex;	// 정보 제공용.
	private P3Skill			_skill;
	private bool			_bShowNewEffect;
	

	
	void Awake()
	{
		if(scriptUISkillIconMgr == null)
		{
			GameObject go = Util.AddPrefabsObject("UI/prefSkillIcon", goSkillIconRoot.transform);
			scriptUISkillIconMgr = go.GetComponent<UISkillIconMgr>();
		}

		if(scriptUISkillCardMiniMgr == null)
		{
			GameObject go = Util.AddPrefabsObject("UI/prefSkillCardMini", goLearnSkillCardMiniRoot.transform);
			scriptUISkillCardMiniMgr = go.GetComponent<UISkillCardMiniMgr>();
		}
	}




	void OnClicked_LearnSkill()
    {
		// Nothing is shown when there is no skill or its learnable index is 0.
		if(_skill == null || _skill.iLearnSkillIndex==0)
			return;
		
		// Builds a temporary skill from the learnable index alone and passes null and zeros for
		// the other arguments.
		P3Skill tiSkill = new P3Skill();
		tiSkill.SetSkill( null, 0, _skill.iLearnSkillIndex, 0, 0 );
		
		SystemMsgMgr.Instance.ShowSkillMessage("", "", tiSkill, SystemMsgMgr.Instance.gameObject, "CloseMessage", null, true);
    }

	


	public void Init( P3Character character, P3Skill skill, bool bShowNewEffect = false )
	{
		_character = character;

		_skill = skill;
		// A null skill gives slot index 0.
		if(_skill==null)
			_iSkillSlotIndex = 0;
		else
			_iSkillSlotIndex = _skill.iSlotIndex;

		_bShowNewEffect = bShowNewEffect;

		UpdateContents();
	}


	void UpdateContents()
	{
		// A null skill or index 0 logs an error and leaves every widget with its previous
		// contents.
		if(_skill == null || _skill.iIndex==0)
		{
			Debug.LogError("@@@ UISkillCardMgr.UpdateContents(). _skill == null || _skill.iIndex == 0");
			return;
		}


		labelTitle.text = _character.GetSkillName(_skill.iSlotIndex, false);



		// 스킬 아이콘. 행 0
		scriptUISkillIconMgr.Init(_iSkillSlotIndex, _skill, false, null, null);


		
		// 이름, 등급, 행 1
		// 마나 사용량, 초, 행 2
		// 그 행 3
		// 대상, 실제위치, 행 4
		// 설명, 행 5
		for(int i=1; i<6; i++)
		{
			// The loop index 1 to 5 is cast to eSkillInfoRowType to choose each row's content.
			aScriptUISkillInfoRowMgr[i].Init((eSkillInfoRowType)i, _skill, _bShowNewEffect, false, false);
		}


		// 배우는 기술.
		if(_skill.iLearnSkillIndex > 0)
		{
			labelLearnSkillName.text = P3String.GetSkillName(_skill.iLearnSkillIndex);
		} else {
			labelLearnSkillName.text = string.Empty;
		}
		// When the learnable index is 0 or less, the mini card drops its click target, so clicks
		// do nothing. Otherwise the mini card routes clicks to OnClicked_LearnSkill. The chance is
		// set after the init, because InitForLearnSkill hides it.
		scriptUISkillCardMiniMgr.InitForLearnSkill(_skill.iLearnSkillIndex, this.gameObject, "OnClicked_LearnSkill");
		scriptUISkillCardMiniMgr.UpdateLearnSkillChance(_skill.GetLearnSkillChange());

		// 기술 설명.
		labelSkillComment.text = _skill.GetSkillEffectString();
	}



}
