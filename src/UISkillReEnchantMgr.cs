using UnityEngine;

/// <summary>
/// UI skill re enchant mgr.
/// [2014년 스킬개편에 따라 스킬 개조 기능 사용을 잠시 중단합니다]
/// </summary>
public class UISkillReEnchantMgr : MonoBehaviour {
	// Inspector Link
	public PanelSkillMgr scriptPanelSkillMgr;
	
	public UISkillEnchantAddableTypeInfoMgr scriptUISkillEnchantAddableTypeInfoMgr;
	
	public UILabel labelLeft;
	public UIGrid scriptGridLeft;
	public UILabel labelRight;
	public UIGrid scriptGridRight;
	
	public UIButton scriptButton;
	public UILabel labelButtonJewel;
	
	public GameObject goEffectRoot;
	
	/// <summary>
	/// Four rows per side by default; values set in the inspector replace these arrays.
	/// </summary>
	public UISkillInfoRowMgr[] aScriptUISkillInfoRowMgr_Left = new UISkillInfoRowMgr[4];
	public UISkillInfoRowMgr[] aScriptUISkillInfoRowMgr_Right = new UISkillInfoRowMgr[4];
	
	// Private.
	private SystemMsgMgr _SMMgr = null;
	private P3Character _character;
	private P3Skill _skill;
	
	private P3Skill _skill_backup = new P3Skill();
	private P3Skill _skill_NoEnchant = new P3Skill();
	
	// Initialize
	void Awake()
	{
		_SMMgr = SystemMsgMgr.Instance.Init();
	}
	
	// UISkillMgr.cs로 부터 받는 입력.
	public void Init(P3Character character, int iSkillSlotIndex)
	{
		// Init only records the hero and its skill at iSkillSlotIndex; it builds no UI.
		_character = character;
		_skill = _character.aSkill[iSkillSlotIndex];
	}
	
	// Inspector Link
	public void ShowReEnchant()
	{
	}
}
