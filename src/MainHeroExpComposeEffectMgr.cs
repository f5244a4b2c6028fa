/*
 * Animates the experience gained from consuming material heroes. Icons fly from each material card
 * to the target's experience slider, and the slider and level readout count up from the previous
 * level and experience. Two pacing modes share the setup. The linear mode, used when _isOneByOne
 * is false, launches icons from a coroutine at shrinking intervals and runs one experience tween
 * for the whole batch. The one-by-one mode chains one tween per material. Either path, or a click,
 * ends in OnCompleteExpIncrease, which shows the base character's stored values and notifies the
 * compose panel.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class MainHeroExpComposeEffectMgr : MonoBehaviour {
    public GameObject           goPanelMainHeroExpCompose;
    public UIHeroInfoMgr        scriptTargetHeroInfoMgr;
    public UIHeroCard01Mgr      scriptMaterialHeroCardMgr;

    P3Character _baseCharacter;
    UIScrollViewInfinite _scriptScrollView;

    int _iCurrLevel;
    int _iCurrExp;
    P3TILevel _tiCurrLevel;
    int _iTotalAddExp;

    int _iTotalMaterialCount;

    P3Character _currMaterialCharacter;
    GameObject _currGoMaterialHeroCard;

    /// <summary>
    /// Base time per material, scaled by _fTimeRate to set icon spacing and tween length.
    /// </summary>
    float _fIconMoveTimePerOneHero = 1.0f;
    int _iAniCount;
    float _fTimeRate = 1.0f;
    /// <summary>
    /// Together with _iCurrExpIncrease, holds the target and the last value reported by the running
    /// experience tween, so OnUpdateExpIncrease can turn absolute tween values into increments.
    /// </summary>
    int _iTotalExpIncrease;
    int _iCurrExpIncrease;

    List<P3Character> _listSelectHero = new List<P3Character>();

    bool                        _isOneByOne;

    /// <summary>
    /// Makes sure only the first icon arrival in linear mode starts the experience tween.
    /// </summary>
    bool    _isLinearExpAniStarted;

    List<GameObject>            _listEffects = new List<GameObject>();
    GameObject                  _goEffectMove;
    /// <summary>
    /// Move icons in launch order for linear mode; each arrival callback dequeues one, and any left
    /// over are destroyed on completion.
    /// </summary>
    Queue<GameObject>           _queueEffectMove = new Queue<GameObject>();

    /// <summary>
    /// A click on this object skips the rest of the animation and jumps to the final values.
    /// </summary>
    void    OnClick()
    {
        P3SoundPlayer.Touch01();

        OnCompleteExpIncrease();
    }

    public void    ShowHeroExpComposeAni(UIHeroInfoMgr scriptTargetHeroInfoMgr, P3Character baseCharacter, int iPrevLevel, int iPrevExp, int iTotalAddExp, Dictionary<long, P3Character> dicSelect, List<P3Character> listHeros, UIScrollViewInfinite scriptScrollView)
    {
        // Destroys effects left from a previous run before any state is reset.
        ClearHeroComposeEffect();

        this.scriptTargetHeroInfoMgr = scriptTargetHeroInfoMgr;
        _baseCharacter = baseCharacter;
        _iCurrLevel = iPrevLevel;
        // _tiCurrLevel holds the level table row for _iCurrLevel; its per-grade threshold is the
        // experience needed to leave that level.
        _tiCurrLevel = (P3TILevel)P3TableMgr.Instance.GetData(eTableType.Level, _iCurrLevel);
        _iCurrExp = iPrevExp;
        _iTotalAddExp = iTotalAddExp;

        _listSelectHero.Clear();
        // Filters listHeros by the dicSelect keys and keeps list order, so launches follow the
        // scroll view's order; the material count comes from this filtered list.
        foreach(P3Character character in listHeros)
        {
            if (!dicSelect.ContainsKey(character.iSN))
                continue;

            _listSelectHero.Add(character);
        }
        
        _iTotalMaterialCount = _listSelectHero.Count;

        _scriptScrollView = scriptScrollView;
        _scriptScrollView.Init(_listSelectHero.Count, P3PrefabMemoryPoolMgr.ePrefabType.HeroCard, (item, index) =>
        {
            item.goTarget.GetComponent<UIHeroCard01Mgr>().Init(_listSelectHero[index], false, null, null, false, false, true, true, false);
            item.goTarget.transform.localScale = new Vector3(0.85f, 0.85f, 1.0f);
        });
        _scriptScrollView.ResetPosition();

        _iAniCount = 0;

        scriptTargetHeroInfoMgr.UpdateHeroLevel(iPrevLevel, false);
        UpdateExpInfo(iPrevExp, _tiCurrLevel.aLevelUpExpByGrade[(int)_baseCharacter.tiCharacter.grade]);

        if (_isOneByOne)
        {
            OnMaterialAni_OneByOne();
        }
        else
        {
            OnMaterialAni_Linear();
        }
    }

    void    ClearHeroComposeEffect()
    {
        foreach (GameObject goEffect in _listEffects)
        {
            if (goEffect == null)
                continue;

            UnityEngine.Object.Destroy(goEffect);
        }
        _listEffects.Clear();
    }

    void    AddHeroComposeEffect()
    {
        GameObject goEffect = Util.AddPrefabsObject("fx_new/ui_pop", transform);
        Vector3 vecTargetPos = scriptTargetHeroInfoMgr.sliderExp.transform.position;
        goEffect.transform.position = new Vector3(vecTargetPos.x, vecTargetPos.y, goEffect.transform.position.z);
        _listEffects.Add(goEffect);
    }

    void    UpdateExpInfo(int iCurrExp, int iMaxExp)
    {
        scriptTargetHeroInfoMgr.labelExp.text = string.Format("{0}/{1}", iCurrExp, iMaxExp);
        // Shows the fraction of the threshold reached, e.g. 45 of 120 gives 0.375; with an iMaxExp
        // of 0 the float division yields infinity or NaN rather than throwing.
        scriptTargetHeroInfoMgr.sliderExp.value = (float)iCurrExp / (float)iMaxExp;
    }

    void    OnUpdateLevel(int iLevel)
    {
        scriptTargetHeroInfoMgr.UpdateHeroLevel(iLevel, true);
    }

    void    SetNextMaterialHeroInfo()
    {
        // Takes the next material from the front and finds its card by iSN among the scroll view's
        // items; if none matches, the previous card reference is kept.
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

    /// <summary>
    /// One-by-one mode: each call launches one icon, and its arrival starts an experience tween.
    /// That tween's completion calls this method again, until the list is empty and the sequence
    /// completes.
    /// </summary>
    void    OnMaterialAni_OneByOne()
    {
        if (_listSelectHero.Count > 0)
            SetNextMaterialHeroInfo();
        else
        {
            _currMaterialCharacter = null;
            _currGoMaterialHeroCard = null;
            OnCompleteExpIncrease();
            return;
        }

        _iAniCount++;
        if (_iAniCount > 1)
        {
            _fTimeRate = 1.0f + 0.1f * (1 - _iAniCount);
            if (_fTimeRate < 0.2f)
                _fTimeRate = 0.2f;
        }else
            _fTimeRate = 1.0f;
        // The rate used below is 2 whatever was computed above, so each icon flight and experience
        // tween here lasts twice _fIconMoveTimePerOneHero.
        _fTimeRate = 2f;

        // 카드에서 하트 생성.
        Vector3 vecTargetPos = scriptTargetHeroInfoMgr.sliderExp.transform.position;
        Vector3 vecMaterialPos = _currGoMaterialHeroCard.transform.position;

        GameObject goEffectMaterial = MemoryPool.instance.AddObject("fx_new/ui_light_pop", transform);
        goEffectMaterial.transform.position = new Vector3(vecMaterialPos.x, vecMaterialPos.y, goEffectMaterial.transform.position.z);
        goEffectMaterial.particleSystem.Play();

        _goEffectMove = MemoryPool.instance.AddObject("fx_new/ui_move", transform);
        _goEffectMove.transform.position = new Vector3(vecMaterialPos.x, vecMaterialPos.y, _goEffectMove.transform.position.z);
        Vector3[] movePath = { 
                new Vector3(vecTargetPos.x + UnityEngine.Random.RandomRange(-0.3f, 0.3f), vecTargetPos.y + UnityEngine.Random.RandomRange(-0.1f, -0.3f), _goEffectMove.transform.position.z),
                new Vector3(vecTargetPos.x, vecTargetPos.y, _goEffectMove.transform.position.z)
                                };
        iTween.MoveTo(_goEffectMove, iTween.Hash("path", movePath, "movetopath", true,
            "time", _fIconMoveTimePerOneHero * _fTimeRate,
            "delay", 0.1f,
            "islocal", false,
            "easetype", iTween.EaseType.linear,
            "oncompletetarget", gameObject,
            "oncomplete", "OnExpAniStart_OneByOne"));

        iTween.ScaleTo(_currGoMaterialHeroCard.gameObject, Vector3.zero, 0.25f);
    }

    /// <summary>
    /// Arrival in one-by-one mode: removes the icon, adds a pop at the slider, and tweens
    /// experience from 0 to this material's compose value, which OnUpdateExpIncrease applies step
    /// by step.
    /// </summary>
    void    OnExpAniStart_OneByOne()
    {
        Destroy(_goEffectMove);
        _goEffectMove = null;

        AddHeroComposeEffect();

        int iTotalExp = _baseCharacter.GetComposeExp(_currMaterialCharacter);
        _iTotalExpIncrease = iTotalExp;
        _iCurrExpIncrease = 0;

        iTween.ValueTo(gameObject, iTween.Hash(
            "from", 0,
            "to", _iTotalExpIncrease,
            "time", _fIconMoveTimePerOneHero * _fTimeRate,
            "easetype", iTween.EaseType.easeInSine,
            "onupdate", "OnUpdateExpIncrease",
            "onupdatetarget", gameObject,
            "oncomplete", "OnMaterialAni_OneByOne",
            "oncompletetarget", gameObject,
            "ignoretimescale", true));  // TimeScale = 0 일때도 Work하게 하는 옵션.

        if (_listSelectHero.Count > 0)
            SetNextMaterialHeroInfo();
        else
        {
            _currMaterialCharacter = null;
            _currGoMaterialHeroCard = null;
        }
    }

    void    OnMaterialAni_Linear()
    {
        _isLinearExpAniStarted = false;
        StartCoroutine("Co_OnMaterialAni_Linear");
    }

    /// <summary>
    /// Linear mode: launches one icon per material and waits a shrinking interval between launches;
    /// each icon flies for 1 s after a 0.1 s delay, whatever the interval.
    /// </summary>
    IEnumerator Co_OnMaterialAni_Linear()
    {
        while (_listSelectHero.Count > 0)
        {
            SetNextMaterialHeroInfo();

            // The interval multiplier drops by 0.2 per material down to a floor of 0.2: 1.0, 0.8,
            // 0.6, 0.4, then 0.2 for every later one. Five materials therefore launch at 0, 1.0,
            // 1.8, 2.4 and 2.8 s.
            _iAniCount++;
            if (_iAniCount > 1)
            {
                _fTimeRate = 1.0f + 0.2f * (1 - _iAniCount);
                if (_fTimeRate < 0.2f)
                    _fTimeRate = 0.2f;
            }
            else
                _fTimeRate = 1.0f;

            // 카드에서 하트 생성.
            Vector3 vecTargetPos = scriptTargetHeroInfoMgr.sliderExp.transform.position;
            Vector3 vecMaterialPos = _currGoMaterialHeroCard.transform.position;

            GameObject goEffectMaterial = MemoryPool.instance.AddObject("fx_new/ui_light_pop", transform);
            goEffectMaterial.transform.position = new Vector3(vecMaterialPos.x, vecMaterialPos.y, goEffectMaterial.transform.position.z);
            goEffectMaterial.particleSystem.Play();

            GameObject goEffectMove = Util.AddPrefabsObject("fx_new/ui_move", transform);
            goEffectMove.transform.position = new Vector3(vecMaterialPos.x, vecMaterialPos.y, goEffectMove.transform.position.z);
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
                "oncomplete", "OnExpAniStart_Linear"));
            // All move tweens share the same delay and duration and start in sequence, so they
            // finish in queue order and each arrival dequeues its own icon.
            _queueEffectMove.Enqueue(goEffectMove);

            iTween.ScaleTo(_currGoMaterialHeroCard.gameObject, Vector3.zero, 0.25f);

            yield return new WaitForSeconds(_fIconMoveTimePerOneHero * _fTimeRate);
        }

        _currMaterialCharacter = null;
        _currGoMaterialHeroCard = null;

        yield return null;
    }

    void    OnExpAniStart_Linear()
    {
        GameObject goEffectMove = _queueEffectMove.Dequeue();
        if (goEffectMove != null)
        {
            Destroy(goEffectMove);
        }

        AddHeroComposeEffect();

        scriptTargetHeroInfoMgr.ShowExpUpFX();

        // Later arrivals add only their pop and slider effects; the experience tween runs once for
        // the whole batch.
        if (_isLinearExpAniStarted)
            return;
        _isLinearExpAniStarted = true;

        // Sums the same interval series the coroutine uses, plus 0.5 s when there is more than one
        // material: three materials give 1.0 + 0.8 + 0.6 + 0.5 = 2.9 s.
        float fTotalExpAniTime = 0.0f;
        float fTimeRate = 0.0f;
        for (int i = 1; i <= _iTotalMaterialCount; ++i )
        {
            if (i > 1)
            {
                fTimeRate = 1.0f + 0.2f * (1 - i);
                if (fTimeRate < 0.2f)
                    fTimeRate = 0.2f;
            }
            else
                fTimeRate = 1.0f;

            fTotalExpAniTime += _fIconMoveTimePerOneHero * fTimeRate;
        }
        if (_iTotalMaterialCount > 1)
            fTotalExpAniTime += 0.5f;

        _iTotalExpIncrease = _iTotalAddExp;
        _iCurrExpIncrease = 0;

        iTween.ValueTo(gameObject, iTween.Hash(
            "from", 0,
            "to", _iTotalExpIncrease,
            "time", fTotalExpAniTime,
            "easetype", iTween.EaseType.easeInSine,
            "onupdate", "OnUpdateExpIncrease",
            "onupdatetarget", gameObject,
            "oncomplete", "OnMaterialAni_Linear_Complete",
            "oncompletetarget", gameObject,
            "ignoretimescale", true));  // TimeScale = 0 일때도 Work하게 하는 옵션.

        scriptTargetHeroInfoMgr.PlayHeroAni("idle_04");
    }

    void    OnMaterialAni_Linear_Complete()
    {
        OnCompleteExpIncrease();
    }

    /// <summary>
    /// iTween reports absolute values from 0 to the total, and the difference from the previous
    /// report is added to _iCurrExp; values at or above the total are capped, so overshoot adds
    /// nothing.
    /// </summary>
    void    OnUpdateExpIncrease(int iExpIncrease)
    {
        if (_iTotalExpIncrease <= iExpIncrease)
        {
            iExpIncrease = _iTotalExpIncrease;
        }

        int iAddExp = iExpIncrease - _iCurrExpIncrease;
        _iCurrExpIncrease = iExpIncrease;    
        _iCurrExp += iAddExp;

        // Crossing the threshold carries the remainder into the next level: with 90 of 100 and 20
        // added, experience becomes 10 and the level rises by one before the next row's threshold
        // is loaded.
        if (_iCurrExp >= _tiCurrLevel.aLevelUpExpByGrade[(int)_baseCharacter.tiCharacter.grade])
        {
            _iCurrExp -= _tiCurrLevel.aLevelUpExpByGrade[(int)_baseCharacter.tiCharacter.grade];
            _iCurrLevel++;
            _tiCurrLevel = (P3TILevel)P3TableMgr.Instance.GetData(eTableType.Level, _iCurrLevel);
            OnUpdateLevel(_iCurrLevel);
        }

        UpdateExpInfo(_iCurrExp, _tiCurrLevel.aLevelUpExpByGrade[(int)_baseCharacter.tiCharacter.grade]);
    }

    void    OnCompleteExpIncrease()
    {
        // Stops this object's experience tween and the launching coroutine before clearing the
        // queued icons, so no late callback changes the display after it is finalized.
        iTween.Stop(gameObject);
        StopCoroutine("Co_OnMaterialAni_Linear");
        while (_queueEffectMove.Count > 0)
        {
            GameObject goEffectMove = _queueEffectMove.Dequeue();
            if (goEffectMove != null)
                Destroy(goEffectMove);
        }

        // Final values come from _baseCharacter rather than the animated counters, so the display
        // ends on the stored values even when a click skipped the animation.
        OnUpdateLevel((int)_baseCharacter.iLevel);
        UpdateExpInfo(_baseCharacter.iExp, _baseCharacter.GetLevelUpExpValue());

        goPanelMainHeroExpCompose.SendMessage("OnCompleteComposeAni", SendMessageOptions.DontRequireReceiver);
        
        ClearHeroComposeEffect();
    }
}
