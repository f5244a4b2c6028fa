/*
 * Drives a tower floor information popup. Init looks up a dungeon table row by floor index, fills
 * in the floor name, entry cost, element matchup, boss portrait and drop rewards, then scales the
 * panel open. The cached row _tiDungeon is read by every Update method and by OnClicked_Enter, so
 * Init must run before either of them. Entering checks the party and DP, writes the chosen dungeon
 * into P3GlobalDatas and messages the main scene manager. Closing tweens the panel shut and
 * deactivates the object when the tween finishes, which triggers OnDisable to release the boss
 * portrait.
 */
using UnityEngine;

public class UIFloorInfoMgr : MonoBehaviour 
{
	public GameObject goPanelTower;
	
	public GameObject goFloorInfoBG;
	
	public GameObject goFloorInfosRoot;
	
	public GameObject goButtonClose;
	public GameObject goButtonEnter;
	
	public UILabel labelEnterDP;
	public UILabel labelFloorName;
	
	public UIElementVSMgr scriptUIElementVSMgr;
	public UISprite spriteBossElement;
	public UILabel labelBossName;
	public UITexture textureBoss;
	/// <summary>
	/// UpdateDropHero fills slots 1 to 8 with drop heroes and never touches slot 0, so the array
	/// needs at least nine entries.
	/// </summary>
	public UIHeroIconMgr[] aScriptDropHeroIconMgrs = new UIHeroIconMgr[9];
	/// <summary>
	/// UpdateRewardInfo writes only entries 1 and 2, from material1_type and material2_type.
	/// </summary>
	public UISprite[] aSpriteMaterialItemIcons = new UISprite[3];
	
	public GameObject goButtonMissionReward;
	public UILabel labelMissionReward;
	
	[HideInInspector] public P3FloorClearMission floorClearMission = null;
	
	bool bIsLock = false;
	
	/// <summary>
	/// Dungeon table row for the floor passed to Init; it is null until Init runs.
	/// </summary>
	P3TIDungeon _tiDungeon = null;
	
	void OnDisable()
	{
		// Clearing the texture reference first lets Resources.UnloadUnusedAssets free the portrait
		// that UpdateBossInfo loaded. The panel becomes inactive through HideFloorInfoComplete,
		// which leads here.
		textureBoss.mainTexture = null;
		Resources.UnloadUnusedAssets();			
	}
	
	void OnClicked_Close()
	{
		HideFloorInfos();
	}
	
	void OnClicked_Enter()
	{
		// The checks run in order and the first failure stops entry: the party must be usable
		// here, the party must not be empty, the panel must not be locked, and there must be
		// enough DP.
		if(SystemMsgMgr.Instance.ShowWarnningMessage_CantUsePVPParty())
			return;
		
		if(SystemMsgMgr.Instance.ShowWarnningMessage_PartyEmpty())
			return;
		
		if(bIsLock)
			return;
		
		// Current DP, cast to int, is compared with the floor's cost; e.g. 30 DP against a cost of
		// 30 enters, while 29 shows the message instead.
		if((int)P3GameMgr.Instance.iDP >= _tiDungeon.dp)
		{
			// These globals carry the chosen dungeon into battle setup, so they must be set before
			// the message below hands control to the main scene.
			P3GlobalDatas.BattleSceneType = BattleSceneDefine.cSceneType.eDungeon;
			P3GlobalDatas.currTowerDungeonTableIndex = _tiDungeon.index;
			P3GlobalDatas.currTowerType = eTowerType.Normal;
			
			if(P3GlobalDatas.scriptMainSceneMgr != null)
			{
				// With DontRequireReceiver, nothing happens and no error is raised if the main
				// scene manager has no such method.
				P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_SubMenuButton_Assist", SendMessageOptions.DontRequireReceiver);
			}
		}
		else
		{
			// The callback is named by a string, so renaming OnClicked_CloseMessage silently stops
			// this message from closing.
			SystemMsgMgr.Instance.ShowMessage(Util.NSL("알림", string.Empty), 
												Util.NSL("DP가 부족합니다!", string.Empty),
												gameObject, "OnClicked_CloseMessage");
		}
	}
	
	void OnClicked_CloseMessage()
	{
		SystemMsgMgr.Instance.CloseMessage();
	}
	
	void OnClicked_FloorMissionInfo()
	{
	}
	
	void OnClicked_ReqRecvMissionReward()
	{
		SystemMsgMgr.Instance.CloseMessage();
		
		if(goPanelTower != null)
		{
			goPanelTower.SendMessage("OnClicked_MissionReward", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public void Init(int iFloorIndex)
	{
		// The row lookup must come first because every Update method below reads _tiDungeon.
		_tiDungeon = (P3TIDungeon)P3TableMgr.Instance.GetData(eTableType.Dungeon, iFloorIndex);
		floorClearMission = P3GameMgr.Instance.floorClearMissionMgr.GetFloorClearMission(iFloorIndex);
		
		labelFloorName.text = _tiDungeon.index.ToString();
		labelEnterDP.text = _tiDungeon.dp.ToString();
		
		UpdateElementInfo();
		UpdateBossInfo();
		
		UpdateRewardInfo();
		
		ShowFloorInfos();
	}
	
	void UpdateElementInfo()
	{
		scriptUIElementVSMgr.Init((eElement)_tiDungeon.element_type, _tiDungeon.element_rate);
	}
	
	void UpdateBossInfo()
	{
		int iBossMobIndex = _tiDungeon.mob1_index;
		
		P3TIMonster tiMob = (P3TIMonster)P3TableMgr.Instance.GetData(eTableType.Monster, iBossMobIndex);

		labelBossName.text = string.Format("Lv {0} {1}", _tiDungeon.max_level, tiMob.NSL_name());
		labelBossName.color = Util.GetElementColor2((eElement)Util.Decrypt(tiMob.element_type));

		spriteBossElement.spriteName = P3String.GetElementCrystalIconFileName((eElement)Util.Decrypt(tiMob.element_type));
		// The element icon is placed half the label's width to the left of the label's position;
		// e.g. a label at x=100 with width 200 puts the icon at x=0.
		spriteBossElement.transform.localPosition = new Vector3(
			labelBossName.transform.localPosition.x - (labelBossName.width / 2.0f),
			labelBossName.transform.localPosition.y,
			labelBossName.transform.localPosition.z);
		
		int iRealMobResIndex = _tiDungeon.mob1_index;
		// A positive recycle_index makes the boss reuse another monster's portrait; otherwise
		// mob1_index picks the file.
		if(tiMob.recycle_index > 0)
			iRealMobResIndex = tiMob.recycle_index;
			
		// D03 pads the index to at least three digits, so index 7 loads portrait/monster/007 and
		// 1234 stays 1234. A missing resource gives null through the as cast.
		textureBoss.mainTexture = Resources.Load(string.Format("portrait/monster/{0:D03}", iRealMobResIndex)) as Texture;
		// MakePixelPerfect resizes the widget to the loaded texture's native pixel size.
		textureBoss.MakePixelPerfect();
	}
	
	void UpdateRewardInfo()
	{
		UpdateDropHero();
		
		if(_tiDungeon.material1_type > 0)
		{
			aSpriteMaterialItemIcons[1].enabled = true;
			aSpriteMaterialItemIcons[1].spriteName = P3String.GetItemIconFileName(_tiDungeon.material1_type);
		}
		else
		{
			aSpriteMaterialItemIcons[1].enabled = false;
		}
		
		if(_tiDungeon.material2_type > 0)
		{
			aSpriteMaterialItemIcons[2].enabled = true;
			aSpriteMaterialItemIcons[2].spriteName = P3String.GetItemIconFileName(_tiDungeon.material2_type);
		}
		else
		{
			aSpriteMaterialItemIcons[2].enabled = false;
		}
	}

	//////////////////////////////////////////////////////////////////////////////////////////////////////////
	// 이번주 드롭 가능한 영웅 출력
	public void UpdateDropHero()
	{
		// 일단 dp 테이블에서 수령 가능한 히어로 아이템 인덱스를 얻는다.   
		System.Collections.Generic.Dictionary<int, int> dicHero = new System.Collections.Generic.Dictionary<int, int>();
		// Item drop rows are fetched by indices 1 through this count, so the table must be keyed
		// from 1 with no gaps.
		int iCount = P3TableMgr.Instance.GetCount(eTableType.ItemDrop);
		P3TIItemDrop tiItemDrop = null;
		for(int i=1; i<=3; ++i) // 숨겨진 보물 상자는 제외한다
		{
			if(_tiDungeon.aTreasureBoxRate[i] <= 0) // 보물 상자 확률이 0 % 라면  
				continue;
			int iDropGroupIndex = _tiDungeon.aTreasureBoxDropGroup[i]; // i번째 보물 상자 번호에 해당하는 드랍 그룹 인덱스를 얻고  
			if(iDropGroupIndex <= 0) // 이런 경우는 없지만
				continue;

			for(int j=1; j<=iCount; ++j) // 모든 아이템 드랍 테이블을 조사한다 
			{
				tiItemDrop = (P3TIItemDrop)P3TableMgr.Instance.GetData(eTableType.ItemDrop, j);
				if(tiItemDrop.drop_group_index == iDropGroupIndex && tiItemDrop.type == (int)eDropType.Hero && tiItemDrop.drop_group_rate > 0) // drop_rate > 0 이어야함
				{
					int iHeroIndex = tiItemDrop.item_index;
					// The dictionary works as a set, so a hero found in several boxes or drop
					// groups is shown only once.
					if(!dicHero.ContainsKey(iHeroIndex))
					{
						dicHero.Add(iHeroIndex, iHeroIndex);
					}
				} // if drop group == dungeon.drop group index
			} // for
		} // for
		
		// dic 사용이 끝났으니 출력
		int iIndex = 0;
		foreach(int i in dicHero.Values)
		{
			// A hero index of 0 is skipped and does not use a slot.
			if(i == 0)
				continue;
			
			iIndex++; // 0번은 비우고 
			
			P3Character tiHero = new P3Character();
			tiHero.SetNewInfo(i);
			
			if(aScriptDropHeroIconMgrs[iIndex] != null)
			{
				if(aScriptDropHeroIconMgrs[iIndex].gameObject.activeSelf == false)
				{
					aScriptDropHeroIconMgrs[iIndex].gameObject.SetActive(true);
				}
				aScriptDropHeroIconMgrs[iIndex].Init(tiHero, false);
				aScriptDropHeroIconMgrs[iIndex].labelLevel.text = string.Empty;
				
				if(P3GameMgr.Instance.collectionMgr.IsCollectedHero(tiHero.iJobIndex) == false)
				{
					aScriptDropHeroIconMgrs[iIndex].SetEvolveListHero();
				}
			}
			
			// The loop stops after slot 8, so at most eight heroes are shown even when more
			// qualify.
			if(iIndex >= 8) // 9개 다 찼으면
				break;
		} // foreach
		
		// 남은 표시 안 할아이콘 꺼주기
		++iIndex;
		// Every slot after the last filled one is hidden. For example, three heroes leave iIndex
		// at 3, so slots 4 to 8 are hidden; with no heroes, slots 1 to 8 are hidden. After a full
		// break, iIndex becomes 9 and nothing is hidden.
		for(; iIndex <= 8; ++iIndex)
		{
			if(aScriptDropHeroIconMgrs[iIndex] != null &&
				aScriptDropHeroIconMgrs[iIndex].gameObject.activeSelf == true)
			{
				aScriptDropHeroIconMgrs[iIndex].gameObject.SetActive(false);
			}
		}
		
		// 연결 끊기
		dicHero.Clear();
		dicHero = null;
	}
	
	public void ShowFloorInfos()
	{
		// The object must be active first, because a tween component on an inactive object does
		// not update.
		gameObject.SetActive(true);
		
		// Setting from after Begin makes the pop-in always start at zero scale and grow to full
		// size over 0.2 seconds.
		TweenScale tweenScale = TweenScale.Begin (goFloorInfosRoot, 0.2f, Vector3.one);
		tweenScale.from = Vector3.zero;
		tweenScale.method = UITweener.Method.EaseOut;
		tweenScale.steeperCurves = true;
	}
	
	public void HideFloorInfos()
	{
		// No from value is set, so shrinking starts from whatever scale the root has at that
		// moment.
		TweenScale tweenScale = TweenScale.Begin (goFloorInfosRoot, 0.2f, Vector3.zero);
		tweenScale.method = UITweener.Method.EaseIn;
		tweenScale.steeperCurves = true;
		tweenScale.eventReceiver = gameObject;
		// The completion callback is looked up by name on eventReceiver, and the object stays
		// active until HideFloorInfoComplete runs.
		tweenScale.callWhenFinished = "HideFloorInfoComplete";
	}
	
	void HideFloorInfoComplete()
	{
		gameObject.SetActive(false);
	}
}
