/*
 * Serializable look record for a character, covering gender, hair, skin and eye colors plus
 * accessory, costume and weapon ids. It is filled either by random rolls or by copying a character
 * table row.
 */
using UnityEngine;

[System.Serializable]
public class CharLook
{
	public int iGender; // 0 male 1 female
	public int iHairType; // 1~8
	public int iHairColor; // 1 ~ 20
	public int iSkinColor; // 1 ~ 4
	public int iEyeColor; // 1 ~ 8
	public int iAccessoryHead; // 0~14
	public int iAccessoryTail; // 0~3
	public int iCostume; // 0~10
	public int iWeapon; // 1~2
	
	/// <summary>
	/// Rolls only body features. The equipment fields keep their values until RandomGenerateEquip
	/// or CopyFrom runs.
	/// </summary>
	public void RandomGenerate()
	{
		iGender = Util.GetRandom(0, 1);
		iHairType = Util.GetRandom(1, 8);
		iHairColor = Util.GetRandom(1, 21);
		iSkinColor = Util.GetRandom(1, 5);
		iEyeColor = Util.GetRandom(1, 9);
	}

	public void RandomGenerateEquip()
	{
		iAccessoryHead = Util.GetRandom(0, 14);
		iAccessoryTail = Util.GetRandom(0, 3);
		iCostume = Util.GetRandom(0, 10);
		iWeapon = Util.GetRandom(1, 3);		
	}

	/// <summary>
	/// Overwrites all nine fields from the row's gender and look columns.
	/// </summary>
	public void CopyFrom(P3TICharacter tiCharacter)
	{
		iGender = tiCharacter.gender;
		iHairType = tiCharacter.look_head;
		iHairColor = tiCharacter.look_head_color;
		iSkinColor = tiCharacter.look_skin;
		iEyeColor = tiCharacter.look_eye;
		iAccessoryHead = tiCharacter.look_acc1;
		iAccessoryTail = tiCharacter.look_acc2;
		iCostume = tiCharacter.look_cloth;
		iWeapon = tiCharacter.look_weapon;
	}
}
