/*
 * Per-battle super boss controller that registers itself in P3GlobalBattleDatas for as long as it
 * exists. SuperBossInit loads the boss's table row. SuperBossSetResult turns a server battle
 * result into reward boxes in gain_item_mgr and copies current totals into P3GameMgr.
 * ShowSuperBossResult then opens the result panel with those gains. Start replaces gain_item_mgr
 * with a new GainItems, so results must be applied after Start.
 */
using UnityEngine;
using dralelor;

public class SuperBossBase : MonoBehaviour
{
    public GainItems gain_item_mgr;

    public UIBattleSuperBossResultMgr ui_super_boss_result;
    public SandWatchMgr           sandwatch;
    public bool                   bIsSuperBossLock;

    public TotalDamageMgr         total_damage_mgr;
    private P3TIDungeonSuperBoss  _tiSuperBoss;

    public float                start_boss_hp;

    public P3TIDungeonSuperBoss tiSuperBoss
    {
        get { return _tiSuperBoss; }
    }

    /// <summary>
    /// Reads the loaded table row, so SuperBossInit must run first; before that, _tiSuperBoss is
    /// null.
    /// </summary>
    public float SuperBossElementRate
    {
        get { return _tiSuperBoss.element_rate; }
    }

    public UIPanelWantedMgr scriptPanelWantedMgr;
    public GameObject screen_dark;
    public bool is_retry;
    private void OnDestroy()
    {
        P3GlobalBattleDatas._superBossBase = null;
    }

    void Awake()
    {
        // OnDestroy clears this again, so other code sees null once this object is gone.
        P3GlobalBattleDatas._superBossBase = this;
    }

    // Use this for initialization
    void Start()
    {
        gain_item_mgr = new GainItems();
        bIsSuperBossLock = false;
        is_retry = false;

        // 첫진입시에만 음악 페이딩.
        if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eSuperBoss)
        {
            P3MusicPlayer.Instance.Stop();
            NewBattleManager.Instance.PlayBattleBgm();

            screen_dark.SetActive(true);
        }
    }

    public void ShowSuperBossResult(P3SuperBoss superBoss, bool bWin, GainItems gainItems, int iTotalDamage, GameObject targetObject,
                                    string closeFunc, string exitFunc, string retryFunc)
    {
        // The panel is activated before Init fills it.
        ShowMessage();
        NewBattleManager.Instance.AddTestLog(BattleTestLogMgr.TestLogType.LOG_TOTAL_DAMAGE, iTotalDamage);
        PhotonChat.Instance.P3PanelChatActive(false);

        ui_super_boss_result.Init(superBoss, bWin, gainItems, iTotalDamage, targetObject, closeFunc, exitFunc, retryFunc);
    }


    public void ShowMessage()
    {
        ui_super_boss_result.gameObject.SetActive(true);
    }

    public void CloseMessage()
    {
        ui_super_boss_result.gameObject.SetActive(false);
    }

    public void SuperBossInit(int code)
    {
        _tiSuperBoss = LoadSuperBossTable(code);
    }

    P3TIDungeonSuperBoss LoadSuperBossTable(int index)
    {
        return (P3TIDungeonSuperBoss)P3TableMgr.Instance.GetData(eTableType.DungeonSuperBoss, index);
    }

    public void SuperBossSetResult(ClientResSuperBossBattleResult res)
    {
        // Earlier boxes are dropped first, so each call reflects only this result.
        gain_item_mgr.ResetItem();

        //전투 종료 후 상자
        foreach (dralelor.SuperBossReward superboss_reward in res.rewards)
        {
            foreach (dralelor.Reward item in superboss_reward.reward)
            {
                // Entries of type 0 are skipped. Each kept reward becomes an opened box with
                // iBoxType 1. iSubType is derived from the item index for three kinds: material
                // type, element type or enchant-stone grade. For any other kind it is the raw
                // index.
                if (item.type != 0)
                {
                    P3BattleBoxReward current_box = new P3BattleBoxReward();
                    current_box.iBoxType = 1;
                    current_box.battleRewardType = (eBattleRewardType)item.type;
                    current_box.bOpened = true;
                    if (current_box.battleRewardType == eBattleRewardType.Material)
                        current_box.iSubType = (int)Util.GetMaterialTypeByItemIndex(item.index);
                    else if (current_box.battleRewardType == eBattleRewardType.Element)
                        current_box.iSubType = (int)Util.GetElementTypeByItemIndex(item.index);
                    else if (current_box.battleRewardType == eBattleRewardType.HeroEnchantStone)
                        current_box.iSubType = Util.GetHeroEnchantStoneGradeByItemIndex(item.index);
                    else
                        current_box.iSubType = item.index;

                    current_box.iCount = item.count;
                    gain_item_mgr.listBox.Add(current_box);
                }
            }
        }

        // current element 동기화
        if (res.currentElement.Count >= 7)
        {
            for (int i = 1; i < 7; i++)
            {
                //획득한 element들 합치기
                P3GameMgr.Instance.aElements[i] =  res.currentElement[i];
            }
        }

        // 캐릭터 보상
        if (res.reward_heros.Count > 0)
        {
            foreach (dralelor.Hero reward_char in res.reward_heros)
            {
                // Null entries are skipped; each remaining hero is passed to NProc_Character with
                // true.
                if (reward_char == null)
                    continue;
                P3GameMgr.Instance.NProc_Character(reward_char, true);
            }
        }

        gain_item_mgr.iPostHeroCount = res.post_hero_count;

        // 인챈스톤
        if (res.gainEnchantStone.Count > 0)
        {
            // Only grades with a positive gain have their total copied from currentEnchantStone.
            // Both lists must reach index super.
            for (int i = (int)eHeroEnchantStoneGrade.low; i <= (int)eHeroEnchantStoneGrade.super; i++)
            {
                if (res.gainEnchantStone[i] > 0)
                {
                    P3GameMgr.Instance.aHeroEnchantStones[i] = res.currentEnchantStone[i];
                }
            }
        }

        // CP is added and the total updated only when something was gained.
        if (res.gain_cp > 0)
        {
            gain_item_mgr.AddGainCP(res.gain_cp);
            P3GameMgr.Instance.UpdateCP(res.current_cp);
        }

        if (tiSuperBoss != null)
        {
            // The flag is set when gain_cp is below the table value for the boss's mob1_grade. For
            // example, a table value of 100 with a gain of 60 sets it, and a gain of 0 also sets
            // it whenever the table value is positive. Without a loaded boss, the check is
            // skipped.
            if (P3Constant.aGAIN_CP_BY_WANTED[tiSuperBoss.mob1_grade] > res.gain_cp)
                gain_item_mgr.is_cp_max_limit = true;
        }

    }

};
