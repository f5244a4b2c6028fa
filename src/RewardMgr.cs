/*
 * Keeps a battle's reward tallies and drives the shared reward panel go_UIReward through pause,
 * victory, wave victory and defeat. Each entry point sets Time.timeScale to 0, shows the panel and
 * initialises its UIBattleRewardMgr. It passes the current tower data, the global gain-item
 * manager, a target object and the names of methods to call back. The OnClicked_ handlers are
 * those callbacks: they hide the panel, release its pause state and hand game speed back to
 * P3GlobalDatas.SetGameSpeedForBattle. The counter arrays are created in Start, so the Gain
 * methods must not run before it.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Plain record of one reward entry: its index, reward type code and amount. Note the constructor
/// takes them in the order index, type, count.
/// </summary>
public class Item
{
    public int _type;
    public int _index;
    public int _count;

    public Item(int index, int type, int count)
    {
        _index = index;
        _type = type;
        _count = count;
    }
};

public class RewardMgr : MonoBehaviour
{
    public GameObject go_UIReward;

    /// <summary>
    /// GainItem fills these lists: heroes holds Hero rewards and items holds every other non-gold
    /// reward. ClearReward does not empty them; only OnDestroy does.
    /// </summary>
    private ArrayList heroes = new ArrayList();
    private ArrayList items = new ArrayList();

    /// <summary>
    /// InitReward sizes this at 7, and it is indexed by casting eElement, so an element value
    /// outside 0..6 throws IndexOutOfRangeException.
    /// </summary>
    private int[] essences;             //원석갯수 element
    /// <summary>
    /// InitReward sizes this at 11, and it is indexed by casting eMaterialType; the same bounds
    /// rule as essences applies.
    /// </summary>
    private int[] materials;            //소환석 재료

    private long chest_gold;

    void Start()
    {
        // InitReward must come first, because ClearReward writes into the arrays it allocates.
        InitReward();
        ClearReward();
    }

    void OnDestroy()
    {
        heroes.Clear();
        items.Clear();
        if (go_UIReward != null)
        {
            Destroy(go_UIReward);
            go_UIReward = null;
        }
    }

    void InitReward()
    {
        essences = new int[7];
        materials = new int[11];
    }

    /// <summary>
    /// Zeroes the essence and material counters and chest gold. The loop bounds 7 and 11 must stay
    /// equal to the array sizes in InitReward.
    /// </summary>
    public void ClearReward()
    {
        for (int i = 0; i < 7; i++)
        {
            essences[i] = 0;
        }

        for (int i = 0; i < 11; i++)
        {
            materials[i] = 0;
        }

        chest_gold = 0;
    }

    public void GainEssence(eElement element_type, int count)
    {
        essences[(int)element_type] += count;
    }

    public void GainMaterial(eMaterialType material_type, int count)
    {
        materials[(int)material_type] += count;
    }

    /// <summary>
    /// Sorts by the type code. Gold only adds count to chest_gold and drops the index, Hero goes to
    /// heroes, and anything else goes to items. Example: GainItem(3, (int)eBattleRewardType.Gold,
    /// 250) raises chest_gold by 250 and creates no Item.
    /// </summary>
    public void GainItem(int index, int type, int count)
    {
        switch ((eBattleRewardType)type)
        {
            case eBattleRewardType.Gold:
                chest_gold += count;
                break;
            case eBattleRewardType.Hero:
                var _item = new Item(index, type, count);
                heroes.Add(_item);
                break;
            default:
                var item = new Item(index, type, count);
                items.Add(item);
                break;
        }
    }

    /// <summary>
    /// The panel is activated for every scene type but initialised only for the dungeon-style event
    /// scenes and for wave scenes; any other scene type shows it uninitialised.
    /// </summary>
    public void OnPause()
    {
        Time.timeScale = 0f;
        NewBattleManager.Instance.OnPause();

        go_UIReward.SetActive(true);
        if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eDungeon
            || P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.EventRandomGiantBoss
            || P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.EventSummonGiantBoss
            || P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.EventNpcBuy
            || P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.EventNpcPresent 
            )
        {
            // The panel calls the close and give-up methods on this gameObject by name, so these
            // strings must match the handler names below; renaming a handler breaks its button.
            go_UIReward.GetComponent<UIBattleRewardMgr>().InitForPause(
                                                                        P3GlobalDatas.currTowerType,
                                                                        P3GlobalDatas.currTowerFloor,
                                                                        P3GlobalBattleDatas.gainItemMgr,                                                      
                                                                        gameObject,
                                                                        "OnClicked_Close",
                                                                        "OnClicked_Exit"        //포기하기
                                                                       );
        }
        else if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eWave)
        {
            // Same as the dungeon branch, except give-up routes to OnClicked_WaveReward, which
            // sends a give-up request to the server instead of leaving directly.
            go_UIReward.GetComponent<UIBattleRewardMgr>().InitForPause(
                                                                        P3GlobalDatas.currTowerType,
                                                                        P3GlobalDatas.currTowerFloor,
                                                                        P3GlobalBattleDatas.gainItemMgr,
                                                                        gameObject,
                                                                        "OnClicked_Close",
                                                                        "OnClicked_WaveReward"  //포기하기            
                                                                       );
        }
    }

    /// <summary>
    /// Wave give-up marks the whole party dead and sets IsGiveUp before asking the server to end
    /// the abyss dungeon.
    /// </summary>
    public void OnClicked_WaveReward()
    {
        NewBattleManager.Instance.SetPlayerAllDead();
        NewBattleManager.Instance.IsGiveUp = true;
        BattleNetWork.Instance.ReqAbyssDungeonGiveUp();
    }

    public void OnWaveReward(GameObject targetObject)
    {
        PhotonChat.Instance.P3PanelChatActive(false);

        Time.timeScale = 0f;
        go_UIReward.SetActive(true);
        P3MusicPlayer.Instance.Mute(true);
        P3SoundPlayer.Instance.PlaySound(eP3SoundType.LastWin);

        // Without a server, the wave manager's test result runs before the panel is initialised
        // below.
        if ((!P3GlobalDatas.bUseServer))
        {
            P3GameMgr.Instance.waveDungeonMgr.ResultForTest();   //////////////////////////////////// for test
        }

        // The retry, next-dungeon and get-reward buttons are sent to targetObject, so that object
        // must have methods with exactly these names.
        go_UIReward.GetComponent<UIBattleRewardMgr>().InitForWaveReward(
            P3GlobalDatas.currTowerType,
            P3GlobalBattleDatas.gainItemMgr,

            targetObject,
            "OnClicked_Retry",
            "OnClicked_NextDungeon",
            "OnClicked_GetReward");
    }

    public void OnReward(GameObject targetObject)
    {
        PhotonChat.Instance.P3PanelChatActive(false);

        Time.timeScale = 0f;
        go_UIReward.SetActive(true);
        P3MusicPlayer.Instance.Mute(true);
        P3SoundPlayer.Instance.PlaySound(eP3SoundType.LastWin);

        // Same flow as OnWaveReward, but without the offline test path and using the party-hero
        // variant of the panel.
        go_UIReward.GetComponent<UIBattleRewardMgr>().InitForPartyHero(P3GlobalDatas.currTowerType,
       
            P3GlobalBattleDatas.gainItemMgr,

            targetObject,
            "OnClicked_Retry",
            "OnClicked_NextDungeon",
            "OnClicked_GetReward");
    }

    /// <summary>
    /// Unlike the victory paths, this neither hides chat nor mutes music, and the caller chooses
    /// both callback names.
    /// </summary>
    public void OnDefeat(GameObject targetObject, string continue_function, string giveup_function)
    {
        Time.timeScale = 0f;
        go_UIReward.SetActive(true);
        go_UIReward.GetComponent<UIBattleRewardMgr>().InitForDefeat(P3GlobalDatas.currTowerType,
                                                                     P3GlobalDatas.currTowerFloor,

                                                                     P3GlobalBattleDatas.gainItemMgr, 
                                                                     targetObject, 
                                                                     continue_function, 
                                                                     giveup_function);
    }


    /// <summary>
    /// Hides the defeat panel without touching game speed, so Time.timeScale stays at the 0 that
    /// OnDefeat set unless something else restores it.
    /// </summary>
    public void CloseDefeat()
    {
        go_UIReward.SetActive(false);
        go_UIReward.GetComponent<UIBattleRewardMgr>().SetPause(false);
    }

    /// <summary>
    /// Resumes from the pause panel: hides it, clears its pause flag and returns game speed to the
    /// battle setting.
    /// </summary>
    void OnClicked_Close()
    {
        go_UIReward.SetActive(false);
        go_UIReward.GetComponent<UIBattleRewardMgr>().SetPause(false);
        P3GlobalDatas.SetGameSpeedForBattle();

    }

    /// <summary>
    /// Leaves the battle. Speed is restored before the scene change, and bStartPanelDungeon is set
    /// before GoToMainScene runs.
    /// </summary>
    void OnClicked_Exit()
    {
        P3GlobalDatas.SetGameSpeedForBattle();
        go_UIReward.SetActive(false);
        go_UIReward.GetComponent<UIBattleRewardMgr>().SetPause(false);
        P3GlobalDatas.bStartPanelDungeon = true;
        NewBattleManager.Instance.GoToMainScene();
    }

    void OnClicked_GiveUp()
    {
        P3GlobalDatas.bStartPanelDungeon = true;
        NewBattleManager.Instance.OnGiveUp();
    }

    /// <summary>
    /// Speed is always restored. For dungeon-type scenes the panel closes only when next_dungeon is
    /// -1 and stays open for any other value. Wave scenes close it and return to the main scene;
    /// any other scene type only gets the speed reset.
    /// </summary>
    public void OnClicked_GetReward()
    {
        P3GlobalDatas.SetGameSpeedForBattle();

        switch (P3GlobalDatas.BattleSceneType)
        {
            case BattleSceneDefine.cSceneType.eDungeon:
            case BattleSceneDefine.cSceneType.EventRandomGiantBoss:
            case BattleSceneDefine.cSceneType.EventSummonGiantBoss:
            case BattleSceneDefine.cSceneType.EventNpcBuy:
            case BattleSceneDefine.cSceneType.EventNpcPresent:
                if (P3GlobalBattleDatas._puzzlelogic.next_dungeon == -1)
                {
                    go_UIReward.SetActive(false);
                    go_UIReward.GetComponent<UIBattleRewardMgr>().SetPause(false);
                }
                break;

            case BattleSceneDefine.cSceneType.eWave:
                go_UIReward.SetActive(false);
                go_UIReward.GetComponent<UIBattleRewardMgr>().SetPause(false);
                NewBattleManager.Instance.GoToMainScene();
                break;
        }
    }

    /// <summary>
    /// Hides the panel only; its pause state and the game speed are left as they are.
    /// </summary>
    public void OnClose()
    {
        go_UIReward.SetActive(false);
    }
};
