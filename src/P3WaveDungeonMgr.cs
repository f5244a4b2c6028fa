/*
 * Tracks one run through a wave dungeon: the current wave number, the table rows for the current
 * and previous waves, the key count and a per-day record array. It also applies the server's
 * result and give-up replies to player state. SetBeginWave fetches the first row,
 * UpdateNextWaveData advances one wave and keeps the finished row as the previous one, and Reset
 * returns to wave 1. Both reply handlers fill _gainItems with one display box per reward. They
 * then overwrite gold, materials, elements and enchant stones with the server's current counts,
 * and pass new heroes and items to P3GameMgr. The gainItems getter must have created _gainItems
 * first, and SetBeginWave must have set the rows before a reply with gold arrives.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using Newtonsoft.Json;


[System.Serializable]
public class P3WaveDungeonMgr
{
    //======================
    // variables - must save
    //======================
    public ObscuredInt iWaveDungeonKey = 0; // 영웅의 무덤 Key
    /// <summary>
    /// Eight slots with slot 0 unused; NProc_SetWaveInfo fills slots 1 through 7.
    /// </summary>
    public ObscuredInt[] aWaveRecord = new ObscuredInt[8]; // 층간 클리어 기록 (MaxValue)  요일 정보 // 영웅의 무덤 층별 기록
    /// <summary>
    /// Cleared by Reset; nothing in this class sets it.
    /// </summary>
    public ObscuredBool IsWaveBattleEnd = false; // 웨이브 진행 후 결과까지 연출이 완료된 시점 체크 

    
    //==========
    // variable
    //==========
    [JsonIgnore]
    P3TIDungeon tiCurDungeon;
    /// <summary>
    /// Row of the wave just finished; the gold box in both reply handlers takes its drop group from
    /// here.
    /// </summary>
    P3TIDungeon tiPrevDungeon;
    /// <summary>
    /// Starts at 1; UpdateNextWaveData raises it by one and Reset puts it back.
    /// </summary>
    ObscuredInt iWaveIndex = 1;

    public void SetBeginWave()
    {
        // Both rows point at the same wave, so a reply that arrives before any advance uses this
        // wave's drop group. Rows are looked up by tower type, wave and the week index from
        // floorClearMissionMgr.
        tiPrevDungeon = tiCurDungeon = P3TableMgr.Instance.GetDungeonData(eTowerType.Wave, iWaveIndex, P3GameMgr.Instance.floorClearMissionMgr.iCurrentWeekIndex);
    }

    public void  UpdateNextWaveData()
            {
                // The previous row is saved before the index moves, because after the increment
                // tiCurDungeon is replaced with the next wave's row.
                tiPrevDungeon = tiCurDungeon;
                
                iWaveIndex++;
       tiCurDungeon = P3TableMgr.Instance.GetDungeonData(eTowerType.Wave, iWaveIndex, P3GameMgr.Instance.floorClearMissionMgr.iCurrentWeekIndex);
            }

    public P3TIDungeon tiWaveDungeon
    {
        get
        {
            // Fetches again when Reset cleared the row or when the cached row's floor no longer
            // matches the wave, so the getter returns the row for iWaveIndex.
            if (tiCurDungeon == null || tiCurDungeon.floor != iWaveIndex)
                tiCurDungeon = P3TableMgr.Instance.GetDungeonData(eTowerType.Wave, iWaveIndex, P3GameMgr.Instance.floorClearMissionMgr.iCurrentWeekIndex);
            return tiCurDungeon;
        }
    }

    #region variable - for Save
    ObscuredBool _isRecvInfos = false; // 영웅의 무덤 정보 수신 여부
    #endregion

    public ObscuredInt WaveIndex
    {
        get
        {
            return iWaveIndex;
        }
    }

    public bool IsWaveEnd()
    {
        // The value of constant row 200 is compared with the wave.
        P3TIConstant tiConstant = (P3TIConstant)P3TableMgr.Instance.GetData(eTableType.Constant, 200);    // WB맥스층수.
        int max = tiConstant.value;

        // Only equality is checked, so a wave index already past that value returns false.
        if (iWaveIndex == max)
            return true;
        return false;
    }


    /// <summary>
    /// 재도전
    /// </summary>
    public void Reset()
    {
        // tiCurDungeon is cleared so tiWaveDungeon fetches wave 1 again; tiPrevDungeon keeps its
        // old row until SetBeginWave runs.
        IsWaveBattleEnd = false;
        // initianting
        iWaveIndex = 1;
        tiCurDungeon = null;
    }


    /// <summary>
    /// 전투 결과 처리
    /// </summary>
    public void Result()
    {
    }


    public int GetWaveIndex()
    {
        return iWaveIndex;
    }

    GainItems _gainItems = null;
    public GainItems gainItems
    {
        get
        {
            // A new GainItems is made and cached only in the wave scene and only when the battle
            // manager has none. Otherwise the getter returns the last cached instance, which stays
            // null if none was ever made.
            if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eWave &&
              NewBattleManager.Instance.gain_item == null)
            {
                NewBattleManager.Instance.gain_item = new GainItems();
                _gainItems = NewBattleManager.Instance.gain_item;
            }
            return _gainItems;
        }
    }

    public void ResultForTest()
    {
        // Fills fixed sample rewards only after wave 1.
        if (iWaveIndex > 1)
        {
            _gainItems.ResetItem();
            _gainItems.AddGainGold(100);
            _gainItems.AddGainMaterial(3, 1);
            _gainItems.AddGainElement(1, 1);
            _gainItems.AddGainHero(10);
        }
    }

    /// <summary>
    /// Turns a result reply into display boxes and player state, and returns at once for a wave
    /// below 1, before analytics or rewards.
    /// </summary>
    public void ResABYSSDungeonResult( dralelor.ResAbyssDungeonResult res ) // 수신 결과 처리
    {
        if (res.wave < 1)   return;

        // FullyAuto
        int iTurbo = 0;
        // The turbo code sent to analytics is 1 for eX2 and 2 for every other mode.
        eBattleTurboMode eMode = P3GlobalDatas.GetBattleTurboMode();
        if (eMode == eBattleTurboMode.eX2)
            iTurbo = 1;
        else
            iTurbo = 2;
        // Reads res.gainElement[0], so the reply must carry at least one element entry.
        P3FlurryAnalytics.Instance.AbyssDungeon((int)P3GameMgr.Instance.account.userLevel, WaveIndex, System.Convert.ToInt32(SystemSettingMgr.bAutoSkill), iTurbo
            , res.gain_gold, res.gainElement[0], (int)NewBattleManager.Instance.fBattletime);

       // Empties the earlier boxes so the list holds only this reply's rewards.
       _gainItems.ResetItem();



        // Gold
        if (res.gain_gold > 0)
        {
            P3BattleBoxReward boxReward = new P3BattleBoxReward();
            boxReward.iBoxType = 3;
            boxReward.battleRewardType = eBattleRewardType.Gold;
            boxReward.bOpened = true;
            // The box count is not res.gain_gold but a drop count from the item drop table, found
            // through the finished wave's drop group.
            int dropGoldGroupID = tiPrevDungeon.treasure_box1_dropgroup;
            P3TIConstant tiConstant = (P3TIConstant)P3TableMgr.Instance.GetData(eTableType.Constant, 200);    // WB맥스층수.
            int max = tiConstant.value;

            // When the reply's wave equals the last wave, the current row's drop group is used
            // instead.
            if (res.wave == max)
                dropGoldGroupID = tiCurDungeon.treasure_box1_dropgroup;

            // With a threshold of 1, the first matching drop row with a positive rate is the one
            // chosen.
            boxReward.iCount = GetDropItemToTable(dropGoldGroupID, 1);
            _gainItems.listBox.Add( boxReward );
        }

        // Jewel
        if (res.gain_cash > 0)
        {
            P3BattleBoxReward boxReward = new P3BattleBoxReward();
            boxReward.iBoxType = 3;
            boxReward.battleRewardType = eBattleRewardType.Jewel;
            boxReward.bOpened = true;
            boxReward.iCount = res.gain_cash;

            _gainItems.listBox.Add( boxReward );
        }

        // Hero
        if (res.hero.Count > 0)
        {
            // One box per hero, with a count of 1 and the hero's job_index as subtype.
            for (int i = 0; i < res.hero.Count; i++)
            {
                P3BattleBoxReward boxReward = new P3BattleBoxReward();
                boxReward.iBoxType = 3;
                boxReward.battleRewardType = eBattleRewardType.Hero;
                boxReward.bOpened = true;
                boxReward.iCount = 1;
                boxReward.iSubType = res.hero[i].job_index;

                _gainItems.listBox.Add( boxReward );
            }

        }

        // Item
        if (res.reward_item.Count > 0)
        {
            // Each reward item gets a box carrying its count and code.
            for (int i = 0; i < res.reward_item.Count; i++)
            {
                P3BattleBoxReward boxReward = new P3BattleBoxReward();
                boxReward.iBoxType = 3;
                boxReward.battleRewardType = eBattleRewardType.Item;
                boxReward.bOpened = true;
                boxReward.iCount = res.reward_item[i].count;
                boxReward.iSubType = res.reward_item[i].code;

                _gainItems.listBox.Add( boxReward );
            }

        }

        // gainElement
        if (res.gainElement.Count > 0)//res.gainElement - [0]fire, [1]water, [2]wind, [3]earth, [4]light, [5]dark
        {
            for (int i = 0; i < res.gainElement.Count; i++)
            {
                // Zero entries get no box. List position i is cast to eElement to find the item
                // index, so the reply's order must match that enum.
                if (res.gainElement[i] > 0)
                {
                    P3BattleBoxReward boxReward = new P3BattleBoxReward();
                    boxReward.iBoxType = 3;
                    boxReward.battleRewardType = eBattleRewardType.Element;
                    boxReward.bOpened = true;
                    boxReward.iCount = res.gainElement[i];
                    boxReward.iSubType = Util.GetItemIndexByElementType((eElement)i);

                    _gainItems.listBox.Add( boxReward );
                }
            }
        }

        // gainMaterial
        if (res.gainMaterial.Count > 0)

        {
            for (int i = 0; i < res.gainMaterial.Count; i++)
            {
                // Zero entries get no box, and position i is cast to eMaterialType.
                if (res.gainMaterial[i] > 0)
                {
                    P3BattleBoxReward boxReward = new P3BattleBoxReward();
                    boxReward.iBoxType = 3;
                    boxReward.battleRewardType = eBattleRewardType.Material;
                    boxReward.bOpened = true;
                    boxReward.iCount = res.gainMaterial[i];
                    boxReward.iSubType = Util.GetItemIndexByMaterialType((eMaterialType)i);

                    _gainItems.listBox.Add( boxReward );
                }
            }
        }

        // res.gain_enchant_stone //[1]엔탄석-하급 ~ [6]엔탄석-전설급
        if (res.gain_enchant_stone.Count > 0)

        {
            for (int i = 0; i < res.gain_enchant_stone.Count; i++)
            {
                // Position i is the grade given to GetItemIndexByHeroEnchantStoneGrade.
                if (res.gain_enchant_stone[i] > 0)
                {
                    P3BattleBoxReward boxReward = new P3BattleBoxReward();
                    boxReward.iBoxType = 3;
                    boxReward.battleRewardType = eBattleRewardType.HeroEnchantStone;
                    boxReward.bOpened = true;
                    boxReward.iCount = res.gain_enchant_stone[i];
                    boxReward.iSubType = Util.GetItemIndexByHeroEnchantStoneGrade( i );

                    _gainItems.listBox.Add( boxReward );
                }
            }

        }
        
        // Stored only when positive, so a reply with no gold leaves the earlier total in place.
        if (res.gain_gold > 0)
        {
            P3GlobalBattleDatas.total_reward_gold = res.gain_gold;
        }



        // Gold is replaced with the server's current total rather than raised by the gain.
        P3GameMgr.Instance.iGold = res.current_gold;
        

        // Material
        {
            // Slots 1 through 10 are copied, so res.currentMaterial needs at least 11 entries.
            for (int i = 1; i < 11; i++)
            {
                // The comparison runs before the assignment below; in the other order, no slot
                // would ever look changed.
                bool bUpdateQuest = (P3GameMgr.Instance.aMaterials[i] != res.currentMaterial[i]);    // 수량이 변경된 경우만 업데이트
                P3GameMgr.Instance.aMaterials[i] = res.currentMaterial[i];

                if (bUpdateQuest)
                    P3GlobalEventMgr.Instance.TryUpdateQuestProgress( eQuestReqType.ItemCount, Util.GetItemIndexByMaterialType( (eMaterialType)i ), P3GameMgr.Instance.aMaterials[i] );
            }
        }

        // Element
        {
            // Slots 1 through 6 are copied with the same change check, so res.currentElement needs
            // at least 7 entries.
            for (int i = 1; i < 7; i++)
            {
                bool bUpdateQuest = (P3GameMgr.Instance.aElements[i] != res.currentElement[i]);    // 수량이 변경된 경우만 업데이트
                P3GameMgr.Instance.aElements[i] = res.currentElement[i];

                if (bUpdateQuest)
                    P3GlobalEventMgr.Instance.TryUpdateQuestProgress( eQuestReqType.ItemCount, Util.GetItemIndexByElementType( (eElement)i ), P3GameMgr.Instance.aElements[i] );
            }
        }

        // Hero Enchant Stone
        {
            for (int i = 1; i <= 6; i++)
            {
                // Replaced for grades 1 through 6 with no quest update.
                P3GameMgr.Instance.aHeroEnchantStones[i] = res.current_enchant_stone[i];
            }
        }

        // Hero 추가


        // hero obtain
        if (res.hero != null)
        {
            foreach (dralelor.Hero hero in res.hero)
            {
                // Null entries are skipped; each hero goes to NProc_Character with true.
                if (null == hero) continue;
                        P3GameMgr.Instance.NProc_Character(hero, true );
                
            }
        }

        // post hero
        _gainItems.iPostHeroCount = res.post_hero_count;

        // reward item
        foreach (dralelor.Item item in res.reward_item)
        {
            P3Item p3Item = new P3Item();
            p3Item.Set( item );
            // Each reward item is wrapped in a P3Item and added to the inventory, in addition to
            // its display box.
            P3GameMgr.Instance.invenMgr.AddItem( p3Item );
        }

    }
    
    
    
    /// <summary>
    /// Scans the whole item drop table in index order. It adds the drop_group_rate of rows in
    /// drop_group_index until the sum reaches random_num, then returns drop_count_min of the row
    /// where the scan stopped. Example: group rows with rates 0 then 40 and random_num 1 give 0,
    /// then 40 ≥ 1, so the second row's count is returned.
    /// </summary>
    int GetDropItemToTable( int drop_group_index, int random_num )
    {
        int accrate = 0;
        int res = 0;
        int cnt = P3TableMgr.Instance.GetCount( eTableType.ItemDrop );
        P3TIItemDrop tiItem = null;
        for (int i = 1; i <= cnt; i++)
        {
            tiItem = P3TableMgr.Instance.GetData( eTableType.ItemDrop, i ) as P3TIItemDrop;
            if (drop_group_index == tiItem.drop_group_index)
            {
                accrate += tiItem.drop_group_rate;
                if (accrate >= random_num)
                {
                    break;
                }
            }
        }
        // If the table has no rows, 0 is returned.
        if (tiItem != null) res = tiItem.drop_count_min;
        return res;
    }


    /// <summary>
    /// Handles a give-up reply much like a result. Game speed is set back to 1 and the key count is
    /// taken from the reply before the wave check, so both happen even for a wave below 1.
    /// </summary>
    public void ResAbyssDungeonGiveUp( dralelor.ResAbyssDungeonGiveUp res )
    {
        Time.timeScale = 1f;
        iWaveDungeonKey = res.able_count;



        // Below wave 1, nothing else is applied.
        if (res.wave < 1)   return;

        // FullyAuto
        int iTurbo = 0;
        eBattleTurboMode eMode = P3GlobalDatas.GetBattleTurboMode();
        if (eMode == eBattleTurboMode.eX2)
            iTurbo = 1;
        else
            iTurbo = 2;
        // Same analytics call as the result handler, also reading res.gainElement[0].
        P3FlurryAnalytics.Instance.AbyssDungeon( (int)P3GameMgr.Instance.account.userLevel, WaveIndex, System.Convert.ToInt32( SystemSettingMgr.bAutoSkill ), iTurbo
            , res.gain_gold, res.gainElement[0], (int)NewBattleManager.Instance.fBattletime );

        // Empties the earlier boxes before this reply's rewards are added.
        _gainItems.ResetItem();
        

        // Gold
        if (res.gain_gold > 0)
        {
            P3BattleBoxReward boxReward = new P3BattleBoxReward();
            boxReward.iBoxType = 3;
            boxReward.battleRewardType = eBattleRewardType.Gold;
            boxReward.bOpened = true;
            // Unlike the result handler, there is no last-wave check, so the previous row's drop
            // group is always used.
            int dropGoldGroupID = tiPrevDungeon.treasure_box1_dropgroup;
            
            boxReward.iCount = GetDropItemToTable( dropGoldGroupID, 1 );
            _gainItems.listBox.Add( boxReward );
        }

        // Jewel
        if (res.gain_cash > 0)
        {
            P3BattleBoxReward boxReward = new P3BattleBoxReward();
            boxReward.iBoxType = 3;
            boxReward.battleRewardType = eBattleRewardType.Jewel;
            boxReward.bOpened = true;
            boxReward.iCount = res.gain_cash;

            _gainItems.listBox.Add( boxReward );
        }

        // Hero
        if (res.hero.Count > 0)
        {
            // One box per hero, with a count of 1 and job_index as subtype.
            for (int i = 0; i < res.hero.Count; i++)
            {
                P3BattleBoxReward boxReward = new P3BattleBoxReward();
                boxReward.iBoxType = 3;
                boxReward.battleRewardType = eBattleRewardType.Hero;
                boxReward.bOpened = true;
                boxReward.iCount = 1;
                boxReward.iSubType = res.hero[i].job_index;

                _gainItems.listBox.Add( boxReward );
            }

        }

        // Item
        if (res.reward_item.Count > 0)
        {
            for (int i = 0; i < res.reward_item.Count; i++)
            {
                P3BattleBoxReward boxReward = new P3BattleBoxReward();
                boxReward.iBoxType = 3;
                boxReward.battleRewardType = eBattleRewardType.Item;
                boxReward.bOpened = true;
                boxReward.iCount = res.reward_item[i].count;
                boxReward.iSubType = res.reward_item[i].code;

                _gainItems.listBox.Add( boxReward );
            }

        }

        // gainElement
        if (res.gainElement.Count > 0)//res.gainElement - [0]fire, [1]water, [2]wind, [3]earth, [4]light, [5]dark
        {
            for (int i = 0; i < res.gainElement.Count; i++)
            {
                // Zero entries get no box, and position i is cast to eElement.
                if (res.gainElement[i] > 0)
                {
                    
                    P3BattleBoxReward boxReward = new P3BattleBoxReward();
                    boxReward.iBoxType = 3;
                    boxReward.battleRewardType = eBattleRewardType.Element;
                    boxReward.bOpened = true;
                    boxReward.iCount = res.gainElement[i];
                    boxReward.iSubType = Util.GetItemIndexByElementType( (eElement)i );

                    _gainItems.listBox.Add( boxReward );
                }
            }
        }

        // gainMaterial
        if (res.gainMaterial.Count > 0)

        {
            for (int i = 0; i < res.gainMaterial.Count; i++)
            {
                // Zero entries get no box, and position i is cast to eMaterialType.
                if (res.gainMaterial[i] > 0)
                {
                    P3BattleBoxReward boxReward = new P3BattleBoxReward();
                    boxReward.iBoxType = 3;
                    boxReward.battleRewardType = eBattleRewardType.Material;
                    boxReward.bOpened = true;
                    boxReward.iCount = res.gainMaterial[i];
                    boxReward.iSubType = Util.GetItemIndexByMaterialType( (eMaterialType)i );

                    _gainItems.listBox.Add( boxReward );
                }
            }
        }

        // res.gain_enchant_stone //[1]엔탄석-하급 ~ [6]엔탄석-전설급
        if (res.gain_enchant_stone.Count > 0)

        {
            for (int i = 0; i < res.gain_enchant_stone.Count; i++)
            {
                // Position i is passed as the enchant stone grade.
                if (res.gain_enchant_stone[i] > 0)
                {
                    P3BattleBoxReward boxReward = new P3BattleBoxReward();
                    boxReward.iBoxType = 3;
                    boxReward.battleRewardType = eBattleRewardType.HeroEnchantStone;
                    boxReward.bOpened = true;
                    boxReward.iCount = res.gain_enchant_stone[i];
                    boxReward.iSubType = Util.GetItemIndexByHeroEnchantStoneGrade( i );

                    _gainItems.listBox.Add( boxReward );
                }
            }

        }

        // Stored only when positive, as in the result handler.
        if (res.gain_gold > 0)
        {
            P3GlobalBattleDatas.total_reward_gold = res.gain_gold;
        }



        // Gold is overwritten with the server's current total.
        P3GameMgr.Instance.iGold = res.current_gold;


        // Material
        {
            for (int i = 1; i < 11; i++)
            {
                // Compared before the assignment, so the quest update fires only for slots the
                // reply changed.
                bool bUpdateQuest = (P3GameMgr.Instance.aMaterials[i] != res.currentMaterial[i]);    // 수량이 변경된 경우만 업데이트
                P3GameMgr.Instance.aMaterials[i] = res.currentMaterial[i];

                if (bUpdateQuest)
                    P3GlobalEventMgr.Instance.TryUpdateQuestProgress( eQuestReqType.ItemCount, Util.GetItemIndexByMaterialType( (eMaterialType)i ), P3GameMgr.Instance.aMaterials[i] );
            }
        }

        // Element
        {
            for (int i = 1; i < 7; i++)
            {
                // Same change check for element slots 1 through 6.
                bool bUpdateQuest = (P3GameMgr.Instance.aElements[i] != res.currentElement[i]);    // 수량이 변경된 경우만 업데이트
                P3GameMgr.Instance.aElements[i] = res.currentElement[i];

                if (bUpdateQuest)
                    P3GlobalEventMgr.Instance.TryUpdateQuestProgress( eQuestReqType.ItemCount, Util.GetItemIndexByElementType( (eElement)i ), P3GameMgr.Instance.aElements[i] );
            }
        }

        // Hero Enchant Stone
        {
            for (int i = 1; i <= 6; i++)
            {
                // Enchant stone grades 1 through 6 are replaced without a quest update.
                P3GameMgr.Instance.aHeroEnchantStones[i] = res.current_enchant_stone[i];
            }
        }

        // Hero 추가


        // hero obtain
        if (res.hero != null)
        {
            foreach (dralelor.Hero hero in res.hero)
            {
                if (null == hero) continue;
                // Non-null heroes go to NProc_Character with true.
                P3GameMgr.Instance.NProc_Character( hero, true );

            }
        }

        // post hero
        _gainItems.iPostHeroCount = res.post_hero_count;

        // reward item
        foreach (dralelor.Item item in res.reward_item)
        {
            P3Item p3Item = new P3Item();
            p3Item.Set( item );
            // Each reward item is added to the inventory as a new P3Item.
            P3GameMgr.Instance.invenMgr.AddItem( p3Item );
        }

    }



    public bool IsHeroPartyHealWave()
    {
        // True at waves 5, 10, 15 and so on. The zero test is needed because 0 % 5 is also 0.
        if (iWaveIndex != 0 && iWaveIndex % 5 == 0)      // 5마다 회복
            return true;

        return false;
    }



    public void NProc_SetWaveInfo( dralelor.AbyssDungeonInfo info )
    {
        // Marks that dungeon info has arrived; IsRecvGiantBossInfo reports this flag.
        _isRecvInfos = true;

        iWaveDungeonKey = info.able_count;
        // info.week_list must hold at least 8 entries; slot 0 is neither read nor written.
        for (int i = 1; i <= 7; i++)
        {
            aWaveRecord[i] = info.week_list[i];
        }
    }


    public bool IsRecvGiantBossInfo()
    {
        // Stays false until NProc_SetWaveInfo runs, and nothing in this class clears it again.
        return _isRecvInfos;
    }

}
