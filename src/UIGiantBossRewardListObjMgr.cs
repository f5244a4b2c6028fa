/*
 * One row of the giant boss reward list: a level label plus up to three reward slots. Init, given
 * a table index or a record, hides the slots and then runs UpdateReward. UpdateReward scans the
 * ItemDrop table for rows in this reward's drop group with a nonzero rate. It fills slots from
 * index 1 with pooled BattleRewardListObj instances, and highlights the row when its level is one
 * below the current boss level. OnDisable returns the pooled instances.
 */
using UnityEngine;
using dralelor;

public class UIGiantBossRewardListObjMgr : cUIScrollListBase
{
	public UISprite spriteBG;
	public UILabel labelLevel;

	/// <summary>
	/// Index 0 of these arrays is never used: Reset, OnDisable and UpdateReward all start at 1.
	/// </summary>
	public GameObject[] aGoRewardRoot = new GameObject[ 4 ];
	public UIBattleRewardListObjMgr[] aScriptUIBattleRewardListObjMgr = new UIBattleRewardListObjMgr[ 4 ];
	public UISprite[] aSpriteRewardBG = new UISprite[ 4 ];

	private P3GaintBossMgr _giantBossMgr;
	P3TIGiantBossReward _tiGiantBossReward;

	#region Engine Functions
	/// <summary>
	/// Restores each slot's background, then returns its pooled object. The reference is cleared so
	/// the next UpdateReward takes a fresh instance.
	/// </summary>
	private void OnDisable()
	{
		for( int i = 1; i < aScriptUIBattleRewardListObjMgr.Length; ++i )
		{
			if( aScriptUIBattleRewardListObjMgr[ i ] != null )
			{
				aScriptUIBattleRewardListObjMgr[ i ].UpdateBG( true );
				P3PrefabMemoryPoolMgr.SetPrefab( P3PrefabMemoryPoolMgr.ePrefabType.BattleRewardListObj, aScriptUIBattleRewardListObjMgr[ i ].gameObject );
				aScriptUIBattleRewardListObjMgr[ i ] = null;
			}
		}
	}
	#endregion

	void Reset()
	{
		for( int i = 1; i < aGoRewardRoot.Length; ++i )
		{
			// Roots from index 1 are read without a null check, so each must be assigned in the
			// inspector.
			if( aGoRewardRoot[ i ].activeSelf )
				aGoRewardRoot[ i ].SetActive( false );
		}


		for( int i = 1; i < aSpriteRewardBG.Length; ++i )
		{
			if( aSpriteRewardBG[ i ] != null )
				aSpriteRewardBG[ i ].enabled = false;
		}
	}


	public void Init( P3GaintBossMgr giantBossMgr, int iTableIndex )
	{
		// An unknown table index leaves the row unchanged.
		P3TIGiantBossReward tiGiantBossReward = (P3TIGiantBossReward)P3TableMgr.Instance.GetData( eTableType.GiantBossReward, iTableIndex );
		if( tiGiantBossReward == null )
		{
			return;
		}

		Init( giantBossMgr, tiGiantBossReward );
	}


	public void Init( P3GaintBossMgr giantBossMgr, P3TIGiantBossReward tiGiantBossReward )
	{
		Reset();
		_giantBossMgr = giantBossMgr;

		_tiGiantBossReward = tiGiantBossReward;
		
		
		labelLevel.text = P3String.GetLevelString( _tiGiantBossReward.giant_boss_level );


		UpdateReward();
	}



	/// <summary>
	/// 보상 정보 업데이트
	/// </summary>
	private void UpdateReward()
	{
		int iCurrSlotIndex = 0;

		if( _tiGiantBossReward != null )
		{
			P3TIItemDrop tiItemDrop = null;
			int iRowCount = P3TableMgr.Instance.GetCount( eTableType.ItemDrop );
			// ItemDrop rows are read from 1 up to and including GetCount, so the scan assumes
			// 1-based contiguous indices.
			for( int i = 1; i <= iRowCount; ++i )
			{
				tiItemDrop = (P3TIItemDrop)P3TableMgr.Instance.GetData( eTableType.ItemDrop, i );
				if( _tiGiantBossReward.reward_index == tiItemDrop.drop_group_index )
				{
					// 랜덤 드랍의 경우에는 보여주지 않아도 된다...
					if( tiItemDrop.drop_group_rate == 0 )
						continue;


					// The index is raised before use, so with 4-element arrays matches fill slots
					// 1, 2 and 3. A fourth match makes the index 4, which logs and stops the scan.
					++iCurrSlotIndex;
					if( iCurrSlotIndex >= aScriptUIBattleRewardListObjMgr.Length )
					{
						Debug.Log( "@@@ UpdatePVPLeagueReward. iCurrSlotIndex >= aScriptRewardMgr.Length" );
						break;
					}

					if( aGoRewardRoot[iCurrSlotIndex].activeSelf == false )
					{
						aGoRewardRoot[iCurrSlotIndex].SetActive( true );
					}

					if( aScriptUIBattleRewardListObjMgr[iCurrSlotIndex] == null )
					{
						GameObject go = P3PrefabMemoryPoolMgr.GetPrefab( P3PrefabMemoryPoolMgr.ePrefabType.BattleRewardListObj, aGoRewardRoot[iCurrSlotIndex].transform );
						aScriptUIBattleRewardListObjMgr[ iCurrSlotIndex ] = go.GetComponent< UIBattleRewardListObjMgr >();
					}

					aScriptUIBattleRewardListObjMgr[iCurrSlotIndex].Init( tiItemDrop, true );
					
					aScriptUIBattleRewardListObjMgr[iCurrSlotIndex].UpdateBG( false );
					// The row is highlighted when its level is the one just below the boss's
					// current level. For example, reward level 9 with boss level 10 is
					// highlighted; other rows dim the background to alpha 40/255, about 0.16.
					if( _tiGiantBossReward.giant_boss_level == ( ( int ) _giantBossMgr.level - 1 ) )
					{
						spriteBG.color = Color.white;
						aSpriteRewardBG[ iCurrSlotIndex ].enabled = true;
					}
					else
					{
						spriteBG.alpha = 40.0f / 255.0f;
						aSpriteRewardBG[ iCurrSlotIndex ].enabled = false;
					}
				}
			}
		}
	}
}
