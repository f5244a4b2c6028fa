/*
 * Drives the castle level-up popup. Across seven slots it shows how the player's gold and six
 * element counts compare with the next castle level's requirements, and it forwards a level-up
 * request only when every requirement is met. Awake caches each slot's child widgets, then loads
 * the requirements and refreshes the view. The refresh must come second because it reads the
 * loaded requirement values and the max-level flag. The ready and max-level flags set there gate
 * ClickDevilCastleLevelUP.
 */
using UnityEngine;
using System.Text;

using CodeStage.AntiCheat.ObscuredTypes;


public class SystemMsgRecvCastleLvUp : MonoBehaviour
{
	//마왕성 요구사항..
	//NEED_ELEMENT
	//NEED_GOLD	
	P3TIDevilCastleLevel NextCastleLevelTable;
	/// <summary>
	/// Gold and per-element amounts needed for the next level, held as AntiCheat obscured values;
	/// they are set only when a next level exists.
	/// </summary>
	ObscuredInt NeedElement;
	ObscuredInt NeedGold;
	
	public UILabel LevelUpText;
	public UILabel lableNextLevelUpInfo;
	
	
	/// <summary>
	/// Seven slot buttons: index 0 is the gold slot and indices 1 to 6 are element slots matched to
	/// aElements[n]. Each button needs children named Icon, Selected and Label.
	/// </summary>
	public GameObject[] aElementButtons = new GameObject[7];
	
	
	UISprite[] _aSpriteElementIcon = new UISprite[7];
	UISprite[] _aSpriteElementSelected = new UISprite[7];
	UILabel[] _aLabelElementCount = new UILabel[7];
	
	/// <summary>
	/// IsCastleLevelReady ends up true only when every slot meets its requirement; IsMaxLevel is
	/// set when there is no next-level table.
	/// </summary>
	ObscuredBool IsCastleLevelReady = false;
	ObscuredBool IsMaxLevel = false;
	
	


	void Awake()
	{	
		TweenRotation selectedSpriteTween = null;
		
		// Each Selected sprite gets a TweenRotation, added if absent, that loops a full 360-degree
		// turn every 2 seconds, so a met requirement's highlight spins while enabled.
		for( int n = 0; n < 7; n++ )
		{
			_aSpriteElementIcon[ n ] = aElementButtons[ n ].transform.FindChild( "Icon" ).GetComponent<UISprite>();
			_aSpriteElementSelected[ n ] = aElementButtons[ n ].transform.FindChild( "Selected" ).GetComponent<UISprite>();
			_aLabelElementCount[ n ] = aElementButtons[ n ].transform.FindChild( "Label" ).GetComponent<UILabel>();
			
			selectedSpriteTween = _aSpriteElementSelected[ n ].GetComponent<TweenRotation>();
			if( selectedSpriteTween == null )
			{
				selectedSpriteTween = _aSpriteElementSelected[ n ].gameObject.AddComponent<TweenRotation>();
			}
			selectedSpriteTween.style = UITweener.Style.Loop;
			selectedSpriteTween.duration = 2.0f;
			selectedSpriteTween.from = Vector3.zero;
			selectedSpriteTween.to = new Vector3( 0f, 0f, 360f );
		}

		//테이블 불러오면서 정보 갱신..
		InitCastleLevelTable();
		
		//갱신..
		UpdateCastleLevel();
	}
	
	
	
	void InitCastleLevelTable()
	{	
		// A null next-level table means the castle is already at max level. The requirements are
		// read only here, so later refreshes compare against these captured values.
		NextCastleLevelTable = P3GameMgr.Instance.devilCastleMgr.GetCastleNextLevelTable();
				
		if(NextCastleLevelTable != null)
		{
			NeedElement = NextCastleLevelTable.need_element;
			NeedGold = NextCastleLevelTable.need_gold;
			
		}
		else
		{
			//없으면..	MAX LEVEL..
			IsMaxLevel = true;
		}
				
	}
	
	
	
	//마왕강화 선택..
	//최종 선택 서버에 RPC 날려서 처리한다..

	public void ClickDevilCastleLevelUP()
	{				
		// Does nothing at max level or while any requirement is unmet; otherwise the ready panel
		// manager sends the request.
		if(IsMaxLevel)
		{			
			return;
		}
		
		if(IsCastleLevelReady)
		{
			P3GameMgr.Instance.panelCastleReadyMgr.ReqDevilCastleLevelUp();
		}		
	}
	


	public void CloseCastleLevelUp()
	{
		//백그라운드 끄기..
		SystemMsgMgr.Instance.CloseMessage();
		
		// The ready panel may be absent, in which case its button refresh is skipped.
		if( P3GameMgr.Instance.panelCastleReadyMgr != null )
		{
			//턴 인트로 버튼 갱신..
			P3GameMgr.Instance.panelCastleReadyMgr.UpdateButton();
		}
	}
	
	
	
	
	
	public void UpdateCastleLevel()
	{				
		// At max level every slot shows the current amount over 0 in red with its highlight off,
		// and the method returns before the level text and reward info are written.
		if(IsMaxLevel)
		{
			//End..속성 슬롯..
			for( int n = 0; n < 7; n++ )
			{
								
				_aSpriteElementSelected[ n ].enabled = false;
				
				if(n == 0)
				{
					string goldInfo = string.Format("{0}/{1}", P3GameMgr.Instance.iGold, 0); //GOLD..
					_aLabelElementCount[ n ].text = goldInfo;
					_aLabelElementCount[ n ].color = Color.red;
				}
				else
				{
					string sElementCountInfo = string.Format( "{0}/{1}", P3GameMgr.Instance.aElements[ n ], 0 );
					_aLabelElementCount[ n ].text = sElementCountInfo;
					
					_aLabelElementCount[ n ].color = Color.red;
				}	
				
			}		
						
			return;
			
		}
				
		// Starts as ready, and any slot that falls short clears the flag. For example, with
		// NeedElement at 10 and 7 of element 3, that slot reads "7/10" in red and blocks the
		// level-up.
		IsCastleLevelReady = true;
	
		//속성 슬롯..
		for( int n = 0; n < 7; n++ )
		{
			if( n == 0 )  //골드 조건..
			{
				string goldInfo = string.Format("{0}/{1}", P3GameMgr.Instance.iGold, NeedGold);
				if( P3GameMgr.Instance.iGold >= NeedGold )
				{
					_aLabelElementCount[ n ].text = goldInfo;
					_aLabelElementCount[ n ].color = Color.yellow;
					_aSpriteElementSelected[ n ].enabled = true;
				}
				else
				{
					
					_aLabelElementCount[ n ].text = goldInfo;
					_aLabelElementCount[ n ].color = Color.red;
					_aSpriteElementSelected[ n ].enabled = false;
					IsCastleLevelReady = false;
				}
			}
			else  //속성 조건..
			{
				string sElementCountInfo = string.Format( "{0}/{1}", P3GameMgr.Instance.aElements[ n ], NeedElement );
				if( P3GameMgr.Instance.aElements[ n ] >= NeedElement )
				{
					_aLabelElementCount[ n ].text = sElementCountInfo;		
					_aLabelElementCount[ n ].color = Color.yellow;
					_aSpriteElementSelected[ n ].enabled = true;
				}
				else
				{
					_aLabelElementCount[ n ].text = sElementCountInfo;
					_aLabelElementCount[ n ].color = Color.red;	
					_aSpriteElementSelected[ n ].enabled = false;
					IsCastleLevelReady = false;
				}
			}
		}
		
		
		// Both branches write the same next-level text; only the color differs, yellow when ready
		// and red otherwise.
		if(IsCastleLevelReady)
		{
			//CAN.....			
			
			int NextCastleLevel = P3GameMgr.Instance.devilCastleMgr.MyLevel + 1;
			
			LevelUpText.text = string.Format("LV {0}\n{1}", NextCastleLevel, Util.NSL("마왕성 강화"));
			LevelUpText.color = Color.yellow;
			
		}
		else
		{
			//다음 레벨..
			int NextCastleLevel = P3GameMgr.Instance.devilCastleMgr.MyLevel + 1;
			
			LevelUpText.text = string.Format("LV {0}\n{1}", NextCastleLevel, Util.NSL("마왕성 강화"));
			LevelUpText.color = Color.red;
		}
		
		
		
		
		if(!IsMaxLevel)
		{
			StringBuilder sb = new StringBuilder();
			
				   
			int NextCastleLevel = P3GameMgr.Instance.devilCastleMgr.MyLevel + 1;
			
			P3TIDevilCastleLevel NextCastleLevelInfo = P3GameMgr.Instance.devilCastleMgr.GetCastleNextLevelTable();
			// Lists one line per drop row for the next level, skipping null rows and rows with a
			// negative drop_group_rate. Item, Hero and Jewel rows take their name from the Item
			// table by item_index; Gold rows show only drop_count_min.
			P3TIItemDrop[] RewardInfo = NextCastleLevelInfo.GetDropTable( NextCastleLevel );
			
			sb.Append( string.Format(Util.NSL("다음 레벨 : {0}"), NextCastleLevel ) );
			sb.Append( string.Format(Util.NSL("\n방어선 : {0}"), NextCastleLevelInfo.guard_line ));
			
			
			//보상 보여주자..

			
			P3TIItem pTifNextReward = null;
			
			for( int n = 0; n < RewardInfo.Length; n++ )
			{
				if(RewardInfo[ n ] != null && RewardInfo[ n ].drop_group_rate >= 0)
				{
					switch( (eDropType)RewardInfo[ n ].type )
					{
					case eDropType.Gold:
						{
							sb.Append( string.Format(Util.NSL("\n획득 골드 : {0}"), RewardInfo[ n ].drop_count_min) );
						}
						break;

					case eDropType.Item: 
						{		
							pTifNextReward = (P3TIItem)P3TableMgr.Instance.GetData( eTableType.Item, RewardInfo[ n ].item_index );	
							sb.Append( string.Format(Util.NSL("\n획득 아이템 : {0}x{1}") , pTifNextReward.name, RewardInfo[ n ].drop_count_min ) );
						} 
						break;
						
					case eDropType.Hero: 
						{		
							pTifNextReward = (P3TIItem)P3TableMgr.Instance.GetData( eTableType.Item, RewardInfo[ n ].item_index );	
							sb.Append( string.Format(Util.NSL("\n획득 영웅 : {0}x{1}"),pTifNextReward.name, RewardInfo[ n ].drop_count_min ) );
						} 
						break;

					case eDropType.Jewel:
						{	
							pTifNextReward = (P3TIItem)P3TableMgr.Instance.GetData( eTableType.Item, RewardInfo[ n ].item_index );	
							sb.Append( string.Format(Util.NSL("\n획득 캐쉬 : {0}x{1}"), pTifNextReward.name, RewardInfo[ n ].drop_count_min ) );
						}
						break;

					
					}
				}
			}
			
			lableNextLevelUpInfo.text = sb.ToString() ;
		}
	}
	
}
