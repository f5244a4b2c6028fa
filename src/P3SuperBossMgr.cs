/*
 * Holds the player's super boss records and the running try count. The list is either rebuilt
 * wholesale from a server boss list or grown locally by table index. Lookups scan it linearly by
 * iDungeonSuperBossIndex.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class P3SuperBossMgr
{
    public int iTotalTryCount;
    public List<P3SuperBoss> listSuperBosses = new List<P3SuperBoss>();     // 발견한 혹은 도전중인 층수의 리스트 (미발견 층수는 리스트에 없음)


    public void LoadLate()
    {        
        foreach (P3SuperBoss boss in listSuperBosses)
            boss.LoadLate();
    }

    /// <summary>
    /// 개수
    /// </summary>
    /// <returns></returns>
    public int GetSuperBossCount()
    {
        // Counts only non-null bosses that still have a clear available.
        int iCount = 0;        
        for (int i = 0; i < listSuperBosses.Count; i++)
        {
            if (listSuperBosses[i] == null) continue;
            if (listSuperBosses[i].iClearableCount > 0) iCount++;
        }
        return iCount;
    }

    public bool IsHaveSuperBoss(int superboss_index)
    {
        bool isHave = false;
        foreach (P3SuperBoss boss in listSuperBosses)
            if (boss.iDungeonSuperBossIndex == superboss_index)
            {
                isHave = true;
                break;
            }
        return isHave;
    }

    public P3SuperBoss GetSuperBoss(int iSuperBossIndex)
    {
        foreach (P3SuperBoss boss in listSuperBosses)
        {
            if (boss == null) continue;

            if (boss.iDungeonSuperBossIndex == iSuperBossIndex) 
                return boss;
        }
        return null;
    }

    /// <summary>
    /// An index already in the list is ignored, so this path adds each table index once.
    /// </summary>
    public void AddSuperBoss(int iSuperBossIndex)
    {
        P3SuperBoss boss = new P3SuperBoss();

        if (GetSuperBoss(iSuperBossIndex) == null)
        {            
            boss.SetInfo(iSuperBossIndex);
            listSuperBosses.Add(boss);
        }
    }    

    /// <summary>
    /// Adds without a duplicate check; NProc_SetSuperBossList clears the list first so a full
    /// server list does not double up.
    /// </summary>
    public void AddSuperBoss(dralelor.BossFloor bf)
    {
        P3SuperBoss boss = new P3SuperBoss();
        boss.NProc_SetInfo(bf);
        listSuperBosses.Add(boss);
    }

    public void NProc_SetSuperBossList(dralelor.ResBossList res)
    {
        listSuperBosses.Clear();

        foreach (dralelor.BossFloor btf in res.floor)
        {
            AddSuperBoss(btf);
        }

        // The server's current boss key is stored on the game manager, not here.
        P3GameMgr.Instance.iSuperBossSummonKey = res.current_boss_key;
    }

    // 총 도전횟수
    public void IncreaseTotalTryCount()
    {        
        // Each try also reports one unit of SuperMonster quest progress.
        iTotalTryCount++;
        P3GlobalEventMgr.Instance.TryUpdateQuestProgress(eQuestReqType.SuperMonster, 1, 1);
    }   
}
