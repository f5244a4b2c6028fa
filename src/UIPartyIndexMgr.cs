/*
 * Lays out and colours a row of party index markers. ChangePartyCount clones any missing markers
 * from entry 1 and spaces them 36 units apart around zero. UpdateInfo tints entry 0 red, gives the
 * current party's marker a different sprite and shrinks it in from double size. Start runs the
 * layout before the colouring, so newly cloned markers are coloured too.
 */
using UnityEngine;

public class UIPartyIndexMgr : MonoBehaviour
{
	public UISprite[] aSpritePartyIndex = new UISprite[6];
	
	//==================================================================================
	
	private P3PartyListMgr _partyListMgr;
	private void Awake()
	{
		_partyListMgr = P3GameMgr.Instance.partyListMgr;
	}

    //==================================================================================
	private void Start()
    {
		ChangePartyCount();
		UpdateInfo();
	}
		
	/// <summary>
	/// Starts at 1, so the layout only runs when the list reports a different count.
	/// </summary>
	private int _iCurrPartyCount = 1;
	public	void ChangePartyCount()
	{
		if( _iCurrPartyCount != _partyListMgr.iPartyCount )
		{
			int iNewPartyCount = _partyListMgr.iPartyCount;
			if( _iCurrPartyCount > iNewPartyCount)
			{
				Debug.Log("@@@ ChangePartyCount. decrease party count!");
			}

			int iSpace = 36;
			
			int iPos = 0;
			// Centres the row: count 3 starts at -(36+18) = -54, giving -54, -18, 18, 54; count 2
			// starts at -36, giving -36, 0, 36.
			if( (iNewPartyCount+1)%2 == 0)
			{
				iPos = -1 * ( iNewPartyCount/2*iSpace + iSpace/2);
			}
			else
			{
				iPos = -1 * ( iNewPartyCount/2*iSpace );
			}
			
			// The count serves as the last index, so count+1 markers are placed and the count must
			// stay below the array length.
			for( int i=0; i<=iNewPartyCount; i++)
			{
				if( aSpritePartyIndex[i] == null)
				{
					// 인덱스가 생성이 안된 경우는 생성
					GameObject go = Util.AddPrefabsObject( aSpritePartyIndex[1].gameObject, aSpritePartyIndex[1].transform.parent, aSpritePartyIndex[1].transform.localPosition, aSpritePartyIndex[1].transform.localScale );
					aSpritePartyIndex[i] = go.GetComponent<UISprite>();
					aSpritePartyIndex[i].name = string.Format("Party{0:D03}", i);
				}	
				
				aSpritePartyIndex[i].transform.localPosition = new Vector3( iPos, aSpritePartyIndex[i].transform.localPosition.y, aSpritePartyIndex[i].transform.localPosition.z);
				iPos += iSpace;
			}

			_iCurrPartyCount = iNewPartyCount;		
		}
	}
	
	
	public void UpdateInfo()
	{
		for( int i=0; i<aSpritePartyIndex.Length; i++)
		{
			if( aSpritePartyIndex[i] == null)
			{
				continue;
			}
			
			if( i == 0)
			{
				aSpritePartyIndex[i].color = Color.red;
			}
			else
			{
				aSpritePartyIndex[i].color = Color.white;
			}
			
			if( i == P3GameMgr.Instance.partyListMgr.iCurrentPartyIndex)
			{
				aSpritePartyIndex[i].spriteName = string.Format("UI_SliderThumb{0:D02}", 1);
				TweenScale ts = TweenScale.Begin( aSpritePartyIndex[i].gameObject, 0.3f, Vector3.one );
				ts.from = new Vector3(2,2,1);
			}
			else
			{
				aSpritePartyIndex[i].spriteName = string.Format("UI_SliderThumb{0:D02}", 0);
			}
		}
	}
}
