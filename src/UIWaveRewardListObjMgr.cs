/*
 * A scroll-list row that shows a dungeon's name and up to three drop rewards from its treasure-box
 * drop groups. Init hides earlier reward slots, stores the dungeon data and fills the slots. A
 * slot gets a pooled reward object on first use, and OnDisable hands these back to the pool. Slot
 * 0 is never touched, since every loop here starts at index 1.
 */
using UnityEngine;
using System.Xml.Serialization;

public class UIWaveRewardListObjMgr : cUIScrollListBase 
{
	
	public UISprite 		spriteBG;
	public UILabel			labelLevel;
	
	private P3WaveDungeonMgr	_waveDungeonMgr;
	private P3TIDungeon			_tiDungeon;

	public GameObject[] aGoRewardRoot = new GameObject[4];
	public UIBattleRewardListObjMgr[] aScriptUIBattleRewardListObjMgr = new UIBattleRewardListObjMgr[4];
	public UISprite[]		aSpriteRewardBG = new UISprite[4];
	
	private void OnDisable() {
		// Each pooled object has its background restored with UpdateBG(true) before it is
		// returned, and the slot is nulled so that UpdateReward fetches a fresh object next time.
		for(int i=1; i<aScriptUIBattleRewardListObjMgr.Length; i++) {
			if( aScriptUIBattleRewardListObjMgr[i] != null) {
				aScriptUIBattleRewardListObjMgr[i].UpdateBG(true);

				P3PrefabMemoryPoolMgr.SetPrefab(	P3PrefabMemoryPoolMgr.ePrefabType.BattleRewardListObj,
													aScriptUIBattleRewardListObjMgr[i].gameObject	);
				aScriptUIBattleRewardListObjMgr[i] = null;
			}			
		}
	}
	
	private void Reset() {
		for(int i=1; i<aGoRewardRoot.Length; i++) {
			if( aGoRewardRoot[i].activeSelf) aGoRewardRoot[i].SetActive(false);
		}
		for(int i=1; i<aSpriteRewardBG.Length; i++) {
			if( aSpriteRewardBG[i] != null) aSpriteRewardBG[i].enabled = false;
		}
	}
	
	public void Init(P3WaveDungeonMgr waveDungeonMgr, P3TIDungeon tiDungeon, int iWeek) {
		
		// Reset runs first so that slots filled for a previous dungeon do not stay visible when
		// this dungeon has fewer rewards.
		Reset();

		_waveDungeonMgr = waveDungeonMgr;
		_tiDungeon 		= tiDungeon;

		labelLevel.text = _tiDungeon.NSL_scenario_name();
		
		UpdateReward();

	}	
	
	private void UpdateReward()
	{
		int	iCurrSlotIndex = 0;
		if( _tiDungeon != null) {
			P3TIItemDrop tiDrop = null;
			int iCount = P3TableMgr.Instance.GetCount( eTableType.ItemDrop);
			// Table rows are read with indices 1 through GetCount inclusive.
			for(int i=1; i<=iCount; i++) {
				tiDrop = (P3TIItemDrop)P3TableMgr.Instance.GetData( eTableType.ItemDrop, i);
					
				if( 	_tiDungeon.treasure_box1_dropgroup == tiDrop.drop_group_index ||
						_tiDungeon.treasure_box2_dropgroup == tiDrop.drop_group_index ||
						_tiDungeon.treasure_box3_dropgroup == tiDrop.drop_group_index) {

					// Drops with a zero rate are skipped and take no slot.
					if( tiDrop.drop_group_rate == 0)
						continue;
					
					// Because the index is incremented before use, matches one, two and three fill
					// slots 1, 2 and 3; a fourth match gives 4, which is at least the length of 4,
					// so the loop breaks.
					iCurrSlotIndex ++;

					if( iCurrSlotIndex >=  aScriptUIBattleRewardListObjMgr.Length) {
						Debug.Log("@@@ UpdatePVPLeagueReward. iCurrSlotIndex >= aScriptRewardMgr.Length");
						break;
					}
					
					if( aGoRewardRoot[iCurrSlotIndex].activeSelf == false)	aGoRewardRoot[iCurrSlotIndex].SetActive(true);

					if( aScriptUIBattleRewardListObjMgr[iCurrSlotIndex] == null) {
						GameObject goPrefab = P3PrefabMemoryPoolMgr.GetPrefab(	P3PrefabMemoryPoolMgr.ePrefabType.BattleRewardListObj, 
																				aGoRewardRoot[iCurrSlotIndex].transform		);
						aScriptUIBattleRewardListObjMgr[iCurrSlotIndex] = goPrefab.GetComponent<UIBattleRewardListObjMgr>();
						aScriptUIBattleRewardListObjMgr[iCurrSlotIndex].UpdateBG(false);
					}

					aScriptUIBattleRewardListObjMgr[iCurrSlotIndex].Init( tiDrop, true);
					
					// 해당 웨이브에 올 클리어 했을 경우 보상 이미지 활성화.
					if( _tiDungeon.floor == _waveDungeonMgr.aWaveRecord[_tiDungeon.week]) {
						spriteBG.color = Color.white;
						aSpriteRewardBG[iCurrSlotIndex].enabled = true;
					}
					else {
						spriteBG.alpha = 0.15686275f; //40.0f / 255.0f;
						aSpriteRewardBG[iCurrSlotIndex].enabled = false;
					}
				}
			}
		}
	}
}
