/*
 * Re-lays out a grid of addable skill-enchant type entries and shifts it horizontally by an amount
 * based on the entry count.
 */
using UnityEngine;

public class UISkillEnchantAddableTypeInfoMgr : MonoBehaviour
{	
	public UIGrid gridAddableSkillEnchantType;
	public GameObject[] aGoAddableSkillEnchantType = new GameObject[4];
	public UISprite spriteRateTypeIcon;
	public UILabel labelRateTypeName;

	/// <summary>
	/// Returns without changes when skill is null. With addableTypeCount at 0, the x offset is
	/// -1*(0-1)*cellWidth/2, which is half a cell width.
	/// </summary>
	public void Init(P3Skill skill)
	{
		if(skill == null)
			return;
		
		int addableTypeCount = 0;
		
		gridAddableSkillEnchantType.Reposition();		
		
		gridAddableSkillEnchantType.transform.localPosition = new Vector3(-1*((float)addableTypeCount-1) * gridAddableSkillEnchantType.cellWidth/2,
		                                                                  gridAddableSkillEnchantType.transform.localPosition.y,
		                                                                  gridAddableSkillEnchantType.transform.localPosition.z);
	}
}
