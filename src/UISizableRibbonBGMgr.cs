using UnityEngine;

[ExecuteInEditMode]

public class UISizableRibbonBGMgr : MonoBehaviour {

	public UISprite spriteL;		// 좌측

	public UISprite spriteC;	// 중앙
	
	public UISprite spriteR;	// 우측


	public enum ePartType
	{
		Parts3  = 0,	// 3개로 구성된 박스 타입 ( horz 스트레치 형태 )
		Parts2  = 1,	// 2개로 구성된 박스 타입 ( vert 스트레치 형태 )
	}


	public	ePartType	partType;
	public bool  bSizable;

	// 스프라이트 설정 사이즈 (프리팹에서 조절)
	[HideInInspector][SerializeField]	public	int	    	 iDefaultSizeX = 680;
	[HideInInspector][SerializeField]	public 	Color 		 colorDefaultColor = Color.white;

	// 사이즈 조절 크기
	int	   _iSizeX = 0;
	public int	   iOffset = 2;


	/// <summary>
	/// Does nothing unless bSizable is set. The new width also becomes the stored default.
	/// </summary>
	public void SetSize(int iSizeX)
	{
		// 사이즈 조절이 불가능 하다면.
		if(bSizable == false)	return;

		// 프리팹 기본 사이즈 설정.
		iDefaultSizeX = iSizeX;

		// 사이즈 조절 설정.
		_iSizeX = iSizeX;

		// 계산 사이즈.
		float fLeft		 = (float)(_iSizeX/2f) * -1f;
		float fRight	 = (float)(_iSizeX/2f);

		float fAssetSizeX = spriteL.width;
		float fAssetSizeY = spriteL.height;


		// 왼쪽 부분 _______________________________________________________
		spriteL.transform.localPosition	= new Vector3(fLeft + (fAssetSizeX/2f),  0 , 0f);


		// 중앙 부분 _______________________________________________________
		spriteC.transform.localPosition = Vector3.zero;
		// Centre width is the total minus both end pieces plus an overlap on each side, e.g. 680 -
		// 2 * 40 + 2 * 2 = 604.
		spriteC.SetDimensions( (int)(_iSizeX - (fAssetSizeX*2) + (iOffset*2)),	// 양쪽을 깍아서 따로 만든 놈.
							   (int)fAssetSizeY );


		// 우측 부분 ______________________________________________________
		if(partType==ePartType.Parts3)
		{
			spriteR.transform.localPosition= new Vector3( fRight - (fAssetSizeX / 2f),0f, 0f);
		} else {
			// Parts2 has no right-side art of its own. The right end copies the left piece's size
			// and is mirrored horizontally.
			spriteR.transform.localPosition= new Vector3( fRight - (fAssetSizeX / 2f),0f, 0f);
			spriteR.SetDimensions( (int)fAssetSizeX, (int)fAssetSizeY );
			spriteR.flip = UIBasicSprite.Flip.Horizontally;

		}


	}

	/// <summary>
	/// The colour is stored even when a piece is missing, so it can be reapplied later.
	/// </summary>
	public void SetColor(Color color)
	{	
		colorDefaultColor = color;

		if(spriteL != null)
		{
			spriteL.color = color;
		}

		if(spriteC != null)
		{
			spriteC.color = color;
		}

		if(spriteR != null)
		{
			spriteR.color = color;
		}
	}

}
