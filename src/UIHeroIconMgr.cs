/// <summary>
/// 데이터 : P3Character
/// 내용 : 보유 영웅을 표시하는 카드의 진화단계(등급)를 나타낸다. (아이콘 형식)
/// </summary>
using UnityEngine;

public class UIHeroIconMgr : UIHeroCard01Mgr
{
	/// <summary>
	/// Shows the card's grade in icon form. The background is a fixed face sprite tinted with the
	/// character's decrypted element colour, or white when there is no character. The grade sprite
	/// is re-enabled if it was off, and the frame is always set to index 1.
	/// </summary>
	public override void UpdateGradeInfo(int iGrade)
	{
		spriteBG.spriteName = "BG_HeroFace00";
		if (GetCharacter() != null)
			spriteBG.color = Util.GetElementColor2((eElement)Util.Decrypt(GetCharacter().tiCharacter.element_type));
		else
			spriteBG.color = Color.white;
		
		if (!spriteGrade.enabled)
			spriteGrade.enabled = true;
		
		spriteGrade.spriteName = P3String.GetJobGradeIconFileName(iGrade);
		UpdateFrame(1);
	}
	
	public override void UpdateFrame(int iFrameIndex)
	{
		if (!spriteFrame.enabled)
			spriteFrame.enabled = true;
		// The D02 format pads the index to two digits, so UpdateFrame(1) picks
		// "BG_HeroFaceFrame01".
		spriteFrame.spriteName = string.Format("BG_HeroFaceFrame{0:D02}", iFrameIndex);
	}
}
