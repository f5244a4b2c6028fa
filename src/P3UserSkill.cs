using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;


/// <summary>
/// Record of one owned skill with its level and table row.
/// </summary>
public class P3UserSkill
{
	/// <summary>
	/// Obscured types keep these values from sitting plainly in memory.
	/// </summary>
	public	ObscuredInt		iUserSkillID;		// 보유 스킬 ID
	public	ObscuredInt		iUserSkillLevel;	// 보유 스킬 레벨
	
	public  P3TIUserSkill	tiUserSkill;		// 스킬 테이블 얻기

	//===========================================================
	// constructor
	//===========================================================
	public P3UserSkill()
	{
		
	}

}
