/*
 * Plays the evolution sequence. Each selected material card in turn emits a light effect and an
 * icon that flies to the target hero. When every icon has arrived, a summon effect plays while the
 * hero spins and is replaced by the evolved character. A coroutine launches the icons, iTween
 * calls OnMaterialHitTarget on each arrival, and a final coroutine notifies the evolution panel.
 * Spawned effects go into one list so they can be destroyed together.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class MainHeroEvolutionEffectMgr : MonoBehaviour {
    public GameObject           goPanelMainHeroEvolution;

    P3Character _evoCharacter;
    UIHeroInfoMgr _scriptTargetHeroInfoMgr;
    UIScrollViewInfinite _scriptScrollView;
    int _iTotalMaterialCount;
    int _iMaterialCountAtTarget;

    P3Character _currMaterialCharacter;
    GameObject _currGoMaterialHeroCard;
    /// <summary>
    /// Materials still waiting to launch; SetNextMaterialHeroInfo removes them from the front.
    /// </summary>
    List<P3Character> _listSelectHero = new List<P3Character>();
    /// <summary>
    /// Every spawned effect that must be destroyed when the sequence ends or restarts.
    /// </summary>
    List<GameObject> _listEffects = new List<GameObject>();

    void    ClearAllEffect()
    {
        foreach (GameObject goEffect in _listEffects)
        {
            if (goEffect == null)
                continue;

            UnityEngine.Object.Destroy(goEffect);
        }
        _listEffects.Clear();
    }

    void    AddTargetEffect()
    {
        GameObject goEffect = Util.AddPrefabsObject("fx_new/ui_popx2", transform);
        Vector3 vecTargetPos = _scriptTargetHeroInfoMgr.goLoading.transform.position;
        goEffect.transform.position = new Vector3(vecTargetPos.x, vecTargetPos.y, goEffect.transform.position.z);
        _listEffects.Add(goEffect);
    }

    public void ShowHeroEvolutionAni(P3Character evoCharacter, UIHeroInfoMgr scriptTargetHeroInfoMgr, Dictionary<long, P3Character> dicSelect, List<P3Character> listHeros, UIScrollViewInfinite scriptScrollView)
    {
        ClearAllEffect();

        _evoCharacter = evoCharacter;
        _scriptTargetHeroInfoMgr = scriptTargetHeroInfoMgr;
        // Arrivals are compared against the dictionary's size, so each key in dicSelect needs a
        // matching hero in listHeros, or the summon step never starts.
        _iTotalMaterialCount = dicSelect.Count;
        _iMaterialCountAtTarget = 0;

        _listSelectHero.Clear();
        // Keeps listHeros order rather than dictionary order, so cards launch in the order they
        // appear in the scroll view.
        foreach (P3Character character in listHeros)
        {
            if (!dicSelect.ContainsKey(character.iSN))
                continue;

            _listSelectHero.Add(character);
        }

        _scriptScrollView = scriptScrollView;
        _scriptScrollView.Init(_listSelectHero.Count, P3PrefabMemoryPoolMgr.ePrefabType.HeroCard, (item, index) =>
        {
            item.goTarget.GetComponent<UIHeroCard01Mgr>().Init(_listSelectHero[index], false, null, null, false, false, true, true, false);
        });
        _scriptScrollView.ResetPosition();

        // Start..
        MaterialAni_Start();
    }

    void    SetNextMaterialHeroInfo()
    {
        // Looks up the card by iSN among the scroll view's items; if none matches,
        // _currGoMaterialHeroCard keeps its previous value.
        _currMaterialCharacter = _listSelectHero[0];
        _listSelectHero.RemoveAt(0);

        foreach (UIListItem item in _scriptScrollView.GetObjList())
        {
            GameObject goHeroCard = item.goTarget;
            if (goHeroCard.GetComponent<UIHeroCard01Mgr>().GetCharacter().iSN == _currMaterialCharacter.iSN)
            {
                _currGoMaterialHeroCard = goHeroCard;
            }
        }
    }

    void    MaterialAni_Start()
    {
        StartCoroutine("Co_MaterialAni_Start");
    }

    IEnumerator Co_MaterialAni_Start()
    {
        yield return new WaitForSeconds(0.25f);

        // Each pass launches one icon and then waits 0.1 s. With three materials the icons leave
        // at 0.25, 0.35 and 0.45 s and, after the 0.1 s delay and 1 s flight, arrive at about
        // 1.35, 1.45 and 1.55 s.
        while (_listSelectHero.Count > 0)
        {
            SetNextMaterialHeroInfo();

            // 카드에서 하트 생성.
            Vector3 vecTargetPos = _scriptTargetHeroInfoMgr.goLoading.transform.position;
            Vector3 vecMaterialPos = _currGoMaterialHeroCard.transform.position;

            GameObject goEffectMaterial = MemoryPool.instance.AddObject("fx_new/ui_light_pop", transform);
            goEffectMaterial.transform.position = new Vector3(vecMaterialPos.x, vecMaterialPos.y, goEffectMaterial.transform.position.z);
            goEffectMaterial.particleSystem.Play();
            _listEffects.Add(goEffectMaterial);

            GameObject goEffectMove = Util.AddPrefabsObject("fx_new/ui_move", transform);
            goEffectMove.transform.position = new Vector3(vecMaterialPos.x, vecMaterialPos.y, goEffectMove.transform.position.z);
            // The path passes through a randomly jittered point near the target before ending
            // exactly on it, so icons follow slightly different curves.
            Vector3[] movePath = {
                new Vector3(vecTargetPos.x + UnityEngine.Random.RandomRange(-0.3f, 0.3f), vecTargetPos.y + UnityEngine.Random.RandomRange(-0.1f, -0.2f), goEffectMove.transform.position.z),
                new Vector3(vecTargetPos.x, vecTargetPos.y, goEffectMove.transform.position.z)
                                };
            iTween.MoveTo(goEffectMove, iTween.Hash("path", movePath, "movetopath", true,
                "time", 1f,
                "delay", 0.1f,
                "islocal", false,
                "easetype", iTween.EaseType.linear,
                "oncompletetarget", gameObject,
                "oncomplete", "OnMaterialHitTarget"));
            _listEffects.Add(goEffectMove);

            // Shrinks the source card to zero scale over 0.25 s as its icon leaves.
            TweenScale.Begin(_currGoMaterialHeroCard.gameObject, 0.25f, Vector3.zero);

            yield return new WaitForSeconds(0.1f);
        }

        _currMaterialCharacter = null;
        _currGoMaterialHeroCard = null;

        yield return null;
    }

    void    OnMaterialHitTarget()
    {
        _iMaterialCountAtTarget++;
        // The hero animation starts on the first arrival only; later arrivals add only the pop
        // effect.
        if (_iMaterialCountAtTarget == 1)
        {
            _scriptTargetHeroInfoMgr.PlayHeroAni("idle_04");
        }
        AddTargetEffect();

        // The summon starts once arrivals reach the total; with zero materials no icon is
        // launched, so this callback never runs and the sequence never finishes.
        if (_iMaterialCountAtTarget >= _iTotalMaterialCount)
        {
            StartCoroutine("Co_EvoHeroSummonStart");
        }

    }

    /// <summary>
    /// Timeline from the last arrival: the first spin starts at 0, effects are cleared at 1 s, the
    /// character is swapped and spun again at 3.9 s, the idle animation plays at 4.0 s, and the
    /// final clear and notification happen at 5.9 s.
    /// </summary>
    IEnumerator Co_EvoHeroSummonStart()
    {   
        GameObject goEffectEvo = Util.AddPrefabsObject("fx_new/ui_summon2", transform);
        goEffectEvo.transform.position = new Vector3(_scriptTargetHeroInfoMgr.goLoading.transform.position.x, _scriptTargetHeroInfoMgr.goLoading.transform.position.y, goEffectEvo.transform.position.z);
        goEffectEvo.GetComponent<ParticleSystem>().Play();

        _scriptTargetHeroInfoMgr.ShowHeroSpin(3.8f, false);

        yield return new WaitForSeconds(1f);

        // This clear destroys the icons and pops; the summon effect is added afterwards, so it
        // survives here and is removed by the final clear.
        ClearAllEffect();
        _listEffects.Add(goEffectEvo);

        yield return new WaitForSeconds(2.9f);

        _scriptTargetHeroInfoMgr.InitForEvo(_evoCharacter, true);

        _scriptTargetHeroInfoMgr.ShowHeroSpin(1.5f, true);

        yield return new WaitForSeconds(0.1f);
        _scriptTargetHeroInfoMgr.PlayHeroAni("idle_04");

        yield return new WaitForSeconds(1.9f);
        ClearAllEffect();

        goPanelMainHeroEvolution.SendMessage("OnCompleteHeroEvolutionAni", SendMessageOptions.DontRequireReceiver);
    }


}
