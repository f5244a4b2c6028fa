/*
 * Plays a wanted enemy party's intro before a battle. InitEnemyParty prepares the party and starts
 * a timed coroutine that brings the party on screen, staggers attack and idle animations across
 * slots 1 to 4, and then exits it. The exit callback switches to battle speed, hides this panel
 * and tells the battle manager to start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIPanelWantedMgr : MonoBehaviour
{
    public UIWantedIntro wanted_enemy_party;

    public UIEnterExitMgr scriptEnterExitMgr;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    public void InitEnemyParty()
    {
        wanted_enemy_party.Init_WantedEnemy();

        StartCoroutine("StartWantedAction");
    }

    IEnumerator StartWantedAction()
    {
        scriptEnterExitMgr.OnEnterReady(false, true);

        // WaitForSeconds counts scaled time, so multiplying by timeScale gives about one real
        // second: at timeScale 2 the wait is 2 scaled seconds.
        yield return new WaitForSeconds(1.0f * Time.timeScale);

        P3GlobalDatas.SetGameSpeedForMain();

        OnEnter();

        yield return new WaitForSeconds(1.5f);

        // Each slot attacks 0.3 s after the previous one and returns to idle 0.6 s after its own
        // attack, so slot 1 goes idle just as slot 3 attacks.
        OnAnimation(1, "attack_01");

        yield return new WaitForSeconds(0.3f);

        OnAnimation(2, "attack_01");

        yield return new WaitForSeconds(0.3f);

        OnAnimation(1, "idle_01");
        OnAnimation(3, "attack_01");
        
        yield return new WaitForSeconds(0.3f);

        OnAnimation(2, "idle_01");
        OnAnimation(4, "attack_01");

        yield return new WaitForSeconds(0.3f);

        OnAnimation(3, "idle_01");

        yield return new WaitForSeconds(0.3f);

        OnAnimation(4, "idle_01");

        yield return new WaitForSeconds(1.5f);

        scriptEnterExitMgr.OnExit(false, wanted_enemy_party.gameObject, "OnExitComplete");
    }

    void OnEnter()
    {
        scriptEnterExitMgr.OnEnter(true, true, wanted_enemy_party.gameObject, "Oncomplete");
    }

    void OnAnimation(int slot_index, string animation_name)
    {
        wanted_enemy_party.OnAnimation(slot_index, animation_name);
    }

    void OnExitComplete()
    {
        P3GlobalDatas.SetGameSpeedForBattle();

        gameObject.SetActive(false);

        WantedBattleStart();
    }

    void WantedBattleStart()
    {
        NewBattleManager.Instance.InvokeSetStart();
    }

    void Oncomplete()
    {
        Debug.Log("UI Panel Wanted Mgr End");
    }
}
