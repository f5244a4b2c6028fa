/*
 * Lays out a box background from up to nine sprites, in top, centre and bottom rows of left,
 * middle and right pieces, centred on this object at a requested size. SetSize does all the work.
 * It returns unchanged unless bSizable is set, stores the size as the new defaults, reads the
 * corner size from spriteTL, and then positions and stretches each row. partType picks the layout:
 * Parts9 places unflipped pieces, while Parts4 and Parts3 mirror the corners with flips or
 * rotations. Parts3 also turns the centre side pieces by 90 degrees, so that a horizontal strip
 * serves as a vertical edge. ExecuteInEditMode lets the script run in the editor as well.
 */
using UnityEngine;

[ExecuteInEditMode]

public class UISizableBGMgr : MonoBehaviour {

	public GameObject goTop;
	public UISprite spriteTL;	// top   left
	public UISprite spriteTM;	// top   middle
	public UISprite spriteTR;	// top   right


	public GameObject goCenter;
	public UISprite spriteCL;	// 중앙  left
	public UISprite spriteCM;	// 중앙  Middle
	public UISprite spriteCR;	// 중앙  Right

	public GameObject goBottom;

	public UISprite spriteBL;	// 하단 left
	public UISprite spriteBM;	// 하단 middle
	public UISprite spriteBR;	// 하단 right


	public enum ePartType
	{
		Parts9  = 0,	// 9개로 구성된 박스 타입 ( w, h 의 사이즈로 구성 )
		Parts4 	= 1,	// 4개로 구성된 박스 타입 ( w, h 가 스트레치 형태 )
		Parts3  = 2,	// 3개로 구성된 박스 타입 ( m, s 가 스트레치 형태 )
	}


	public	ePartType	partType;
	public bool  bSizable;

	// 스프라이트 설정 사이즈 (프리팹에서 조절)
	[HideInInspector][SerializeField]	public	int	     iDefaultSizeX =  680;
	[HideInInspector][SerializeField]	public	int	     iDefaultSizeY =  420;


	// 사이즈 조절 크기
	int	   _iSizeX = 0;
	int	   _iSizeY = 0;

	/// <summary>
	/// The part size is reread from spriteTL on each SetSize, so the serialized values only last
	/// until the next call.
	/// </summary>
	[HideInInspector][SerializeField]   public	float	fPartHeight = 100f;
	[SerializeField][HideInInspector]   public 	float 	fPartWidth  = 100f;

	public void SetSize(int iSizeX, int iSizeY)
	{
		// 사이즈 조절이 불가능 하다면.
		if(bSizable == false)	return;


		// iSizeX 에 맞게 조절이 가능. iSizeY 에 맞게 조절이 가능.

		// 프리팹 기본 사이즈 설정.
		iDefaultSizeX = iSizeX;
		iDefaultSizeY = iSizeY;

		// 사이즈 조절 설정.
		_iSizeX = iSizeX;
		_iSizeY = iSizeY;

		// 계산 사이즈.
		float fLeft		 = (float)(_iSizeX/2f) * -1f;
		float fRight	 = (float)(_iSizeX/2f);
		float fTop		 = (float)(_iSizeY/2f);
		float fBottom	 = (float)(_iSizeY/2f) * -1f;


		// Stretched pieces are made iOffset pixels longer so that they overlap the corners.
		int iOffset =4;	// 여백


		// 모서리 크기.	
		if(partType == ePartType.Parts3)
		{
			fPartHeight 	= spriteTL.height;	
			fPartWidth 		= spriteTL.width;
		} else {
			fPartHeight 	= spriteTL.height;	
			fPartWidth 		= spriteTL.width;
		}


		// 상단 부분 ______________________________________________________
		goTop.transform.localPosition	= new Vector3(0f,  fTop , 0f);

		spriteTL.transform.localPosition= new Vector3( fLeft, 0, 0f);

		spriteTM.transform.localPosition= Vector3.zero;
		// The middle width is the full width minus two corners plus the offset; with 680 and a
		// 100-wide corner this is 680 - 200 + 4 = 484.
		spriteTM.SetDimensions( (int)(_iSizeX - (fPartWidth*2f)+ iOffset), 
								(int)fPartHeight);

		if(partType==ePartType.Parts4
		|| partType==ePartType.Parts3)
		{
			spriteTR.transform.localPosition= new Vector3( fRight ,0f, 0f);
			spriteTR.flip = UIBasicSprite.Flip.Horizontally;
		} else {
			spriteTR.transform.localPosition= new Vector3( fRight ,0f, 0f);
		}
		



		// 중앙 부분 _____________________________________________________
		goCenter.transform.localPosition= Vector3.zero;

		if(partType==ePartType.Parts3)
		{
			spriteCL.transform.localPosition= new Vector3( fLeft + (fPartHeight/2f),0f, 0f);
			// In Parts3 the side piece is sized with its length along its own width, here 420 -
			// 200 + 4 = 224. The rotation of 180 around Y and -90 around Z turns that width into
			// the vertical direction. The piece sits half a part height inside the left edge.
			spriteCL.SetDimensions( (int)(_iSizeY - (fPartHeight*2f)+iOffset) , 
									(int)fPartHeight);
			spriteCL.transform.localRotation = Quaternion.Euler(0,180f,-90.0f);
		} else {
			spriteCL.transform.localPosition= new Vector3( fLeft, 0f, 0f);
			spriteCL.SetDimensions( (int)fPartWidth , 
									(int)(_iSizeY - (fPartHeight*2f)+iOffset) );
		}


		spriteCM.transform.localPosition= Vector3.zero;

		// 중앙 Middle 사이즈.
		if(partType==ePartType.Parts3)
		{
			// Parts3 grows the centre by twice the offset on each axis, while the other types add
			// one offset. At 680x420 with a 100 part, Parts3 gives 488x228 and Parts4 gives
			// 484x224.
			spriteCM.SetDimensions( (int)(_iSizeX - (fPartHeight*2f)+(iOffset*2)), 
									(int)(_iSizeY - (fPartHeight*2f)+(iOffset*2)) );
		} else if(partType==ePartType.Parts4)
		{
			spriteCM.SetDimensions( (int)(_iSizeX - (fPartWidth*2f)+( iOffset)), 
									(int)(_iSizeY - (fPartHeight*2f)+( iOffset)) );
		} else {
			spriteCM.SetDimensions( (int)(_iSizeX - (fPartWidth*2f)+( iOffset)), 
									(int)(_iSizeY - (fPartHeight*2f)+( iOffset)) );
		}




		// 증앙 Right 사이즈 조절.
		if(partType==ePartType.Parts3)
		{
			spriteCR.transform.localPosition= new Vector3( fRight - (fPartHeight/2f),0f, 0f);
			spriteCR.SetDimensions( (int)(_iSizeY - (fPartHeight*2f)+iOffset) , 
									(int)fPartHeight);
			spriteCR.transform.localRotation= Quaternion.Euler(0f,180f,90f);
		}
		else if(partType==ePartType.Parts4)
		{
			// Parts4 moves the right side a full part width in from fRight, whereas Parts9 places
			// it at fRight itself.
			spriteCR.transform.localPosition= new Vector3( fRight - fPartWidth,0f, 0f);
			spriteCR.SetDimensions( (int)fPartWidth , 
									(int)(_iSizeY - (fPartHeight*2f)+iOffset) );
			spriteCR.transform.localRotation= new Quaternion(0f,180f,0f,0f);
		} else {
			spriteCR.transform.localPosition= new Vector3( fRight ,0f, 0f);
			spriteCR.SetDimensions( (int)fPartWidth , 
					(int)(_iSizeY - (fPartHeight*2f)+iOffset) );
			spriteCR.transform.localRotation= Quaternion.identity;
		}




		// 하단 부분 ______________________________________________________
		goBottom.transform.localPosition= new Vector3(0f, fBottom + fPartHeight , 0f);

		if(partType==ePartType.Parts4
		|| partType==ePartType.Parts3)
		{
			spriteBL.transform.localPosition= new Vector3( fLeft , 0f, 0f);
			spriteBL.flip = UIBasicSprite.Flip.Vertically;

			// In Parts4 and Parts3 the bottom middle drops one part height below the row and is
			// turned over on X. The bottom corners are flipped Vertically and Both, so they mirror
			// the top corners.
			spriteBM.transform.localPosition= new Vector3(0f, 0f - fPartHeight, 0f);
			spriteBM.SetDimensions( (int)(_iSizeX - (fPartWidth*2f)+ iOffset), 
									(int)fPartHeight);
			spriteBM.transform.localRotation = new Quaternion(180.0f,0f,0f,0f);

			spriteBR.transform.localPosition= new Vector3( fRight ,0f, 0f);
			spriteBR.flip = UIBasicSprite.Flip.Both;
		} else {
			spriteBL.transform.localPosition= new Vector3( fLeft ,0f, 0f);
			// Parts9 sets the bottom rotations to identity, which clears any rotation left from an
			// earlier Parts4 or Parts3 layout.
			spriteBL.transform.localRotation= Quaternion.identity;

			spriteBM.transform.localPosition= Vector3.zero;
			spriteBM.SetDimensions( (int)(_iSizeX - (fPartWidth *2f)+ iOffset), 
									(int)fPartHeight);
			spriteBM.transform.localRotation = Quaternion.identity;

			spriteBR.transform.localPosition= new Vector3( fRight ,0f, 0);
			spriteBR.transform.localRotation= Quaternion.identity;
		}

	}

}
