/*
 * Plays the compose result animation: queued material heroes fly one by one into the base hero,
 * and each hero's experience is counted up on a bar that rolls over into new levels. Init sets the
 * displayed level and exp and starts the chain: OnMaterialIconAni, then at the end of the move
 * OnExpAniStart, then the exp count through OnUpdateExpIncrease, then OnMaterialIconAni again for
 * the next hero. When the queue runs out, or the player clicks, OnCompleteExpIncrease snaps the
 * display to the base character's stored level and exp and notifies goPanelHeroSelect2.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIHeroComposeMgr : MonoBehaviour {
	public GameObject goPanelHeroSelect2 = null; // 보낼때 포인터를 돌려보내기 위함

    public UIHeroComposeHeroInfoMgr scriptBaseHero = null;
    public UIHeroComposeHeroInfoMgr scriptMaterialHero = null;
    public UIHeroCard01Mgr scriptBaseHeroCardMgr = null;
    public UIHeroCard01Mgr scriptMaterialHeroCardMgr = null;
    public GameObject goMaterialHeroCardRoot = null;

	public GameObject goResultLevel = null;
    public UILabel labelResultLevel = null;
	public UILabel labelResultExp = null;
	public UISlider sliderResultExp = null;
	
	P3Character _baseCharacter = null;
	/// <summary>
	/// These are display values advanced during the animation, not the character's own stats.
	/// </summary>
	int _iCurrLevel = 0;
	int _iCurrExp = 0;
	P3TILevel _tiCurrLevel = null;
	
	int _iTotalAddExp = 0;
	
	Queue<P3Character> _queueSelect = new Queue<P3Character>();
	P3Character _currMaterialCharacter = null;
	
	/// <summary>
	/// Counts the heroes animated so far and sets the speed-up in OnMaterialIconAni.
	/// </summary>
	int _iAniCount = 0;
	int _iTotalExpIncrease = 0;
	int _iCurrExpIncrease = 0;
	
	float _fDefaultIconMoveTimePerOneHero = 0.5f;
	float _fIconMoveTimePerOneHero = 1.0f;
	float _fTimeRate = 1.0f;
	
	List<GameObject> _listEffects = new List<GameObject>();
	
	void OnClick() {
		// 애니메이션 중 터치 시작
		TweenPosition scriptTweenPosition = goMaterialHeroCardRoot.GetComponent<TweenPosition>();
		if(scriptTweenPosition != null) {
			scriptTweenPosition.enabled = false;
		}
		OnCompleteExpIncrease();
	}
	
	public void Init(P3Character baseCharacter, int iPrevLevel, int iPrevExp, int iTotalAddExp, Dictionary<long, P3Character> dicSelect) {
		_baseCharacter = baseCharacter;
		_iCurrLevel = iPrevLevel;
		_tiCurrLevel = (P3TILevel)P3TableMgr.Instance.GetData(eTableType.Level, _iCurrLevel);
		_iCurrExp = iPrevExp;
		
		_iTotalAddExp = iTotalAddExp;
		
		_queueSelect.Clear();
		foreach(P3Character character in dicSelect.Values) {
			_queueSelect.Enqueue(character);
		}
		
        _fIconMoveTimePerOneHero = _fDefaultIconMoveTimePerOneHero;
        
		_iAniCount = 0;

		scriptBaseHero.Init(_baseCharacter);
		scriptBaseHeroCardMgr.UpdateLevel(_iCurrLevel);
		labelResultLevel.text = _iCurrLevel.ToString();
		UpdateExpInfo(_iCurrExp, _tiCurrLevel.aLevelUpExpByGrade[(int)_baseCharacter.tiCharacter.grade]);
		
		// Dequeue throws on an empty queue, so dicSelect must hold at least one material.
		_currMaterialCharacter = _queueSelect.Dequeue();
		scriptMaterialHero.Init(_currMaterialCharacter);
		
		ClearHeroComposeEffect();
        OnMaterialIconAni();
	}
	
	void UpdateExpInfo(int iCurrExp, int iMaxExp) {
		labelResultExp.text = string.Format("{0}/{1}", iCurrExp, iMaxExp);
		// For example, 150 of 600 sets the slider to 0.25.
		sliderResultExp.value = (float)iCurrExp / (float)iMaxExp;
	}
	
	void OnUpdateLevel(int iLevel) {
		scriptBaseHeroCardMgr.UpdateLevel(iLevel);
		labelResultLevel.text = iLevel.ToString();
		
		TweenScale scriptTweenScale = TweenScale.Begin(goResultLevel, 0.2f, Vector3.one);
		scriptTweenScale.from = new Vector3(1.4f, 1.4f, 1);
		scriptTweenScale.method = UITweener.Method.BounceIn;
		scriptTweenScale.Play(true);
	}
	
	void OnMaterialIconAni() {
		if(_currMaterialCharacter == null) {
			OnCompleteExpIncrease();
			return;
		}

		_iAniCount++;
		if(_iAniCount > 1) {
			// The first hero moves in the full time after a 0.4 s delay. Each later hero is 10%
			// faster, so the third uses 0.8, down to a floor of 0.2 reached at the ninth.
			_fTimeRate = 1.0f + 0.1f * (1 - _iAniCount);
			if(_fTimeRate < 0.2f) {
				_fTimeRate = 0.2f;
			}
		}
		else {
			_fTimeRate = 1.0f;
		}
		
		// The card moves to x = -340 while shrinking to half size; when the move finishes it calls
		// OnExpAniStart.
		TweenPosition scriptTweenPosition = TweenPosition.Begin(goMaterialHeroCardRoot, _fIconMoveTimePerOneHero * _fTimeRate, new Vector3(-340, goMaterialHeroCardRoot.transform.localPosition.y, goMaterialHeroCardRoot.transform.localPosition.z));
		scriptTweenPosition.from = Vector3.zero;
		scriptTweenPosition.method = UITweener.Method.EaseInOut;
		scriptTweenPosition.eventReceiver = gameObject;
        scriptTweenPosition.callWhenFinished = "OnExpAniStart";
        if(_iAniCount == 1) {
            scriptTweenPosition.delay = 0.4f;
        }
        else {
            scriptTweenPosition.delay = 0f;
        }
		scriptTweenPosition.Play(true);
		
		TweenScale scriptTweenScale = TweenScale.Begin(goMaterialHeroCardRoot, _fIconMoveTimePerOneHero * _fTimeRate, new Vector3(0.5f, 0.5f, 1f));
		scriptTweenScale.from = Vector3.one;
		scriptTweenScale.method = UITweener.Method.Linear;
        if(_iAniCount == 1) {
            scriptTweenScale.delay = 0.4f;
        }
        else {
            scriptTweenScale.delay = 0f;
        }
		scriptTweenScale.Play(true);
	}
	
	void ClearHeroComposeEffect() {
		foreach(GameObject goEffect in _listEffects) {
			if(goEffect == null) {
				continue;
			}
			
			GameObject.Destroy(goEffect);
		}
		
		_listEffects.Clear();
	}
	
	void AddHeroComposeEffect() {
		GameObject goEffect = Util.AddPrefabsObject("fx_new/create", scriptBaseHero.transform);
		goEffect.transform.localPosition = new Vector3(0, 0, -300);
		
		_listEffects.Add(goEffect);
	}
	
	void OnExpAniStart() {
		AddHeroComposeEffect();
		
		// Exp is read from the current material before the queue advances. The slot then shows the
		// next hero, or is hidden when none is left, and the card root goes back to full size for
		// its next move.
		int iExpIncrease = _baseCharacter.GetComposeExp(_currMaterialCharacter);
		_iTotalExpIncrease = iExpIncrease;
		_iCurrExpIncrease = 0;
		iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", _iTotalExpIncrease, "time", _fIconMoveTimePerOneHero * _fTimeRate, "easetype", iTween.EaseType.easeInSine, "onupdate", "OnUpdateExpIncrease", "onupdatetarget", gameObject, "oncomplete", "OnMaterialIconAni", "oncompletetarget", gameObject, "ignoretimescale", true));
		
		if(_queueSelect.Count > 0) {
			_currMaterialCharacter = _queueSelect.Dequeue();
		}
		else {
			_currMaterialCharacter = null;
		}
		
		scriptMaterialHero.Init(_currMaterialCharacter);
		goMaterialHeroCardRoot.transform.localScale = Vector3.one;
	}
	
	void OnUpdateExpIncrease(int iExpIncrease) {
		bool bComplete = false;
		if(_iTotalExpIncrease <= iExpIncrease) {
			iExpIncrease = _iTotalExpIncrease;
			bComplete = true;
		}
		
		// Only the change since the last update is added: a total of 300 reported as 120 and then
		// 300 adds 120 and then 180.
		int iExpAdd = iExpIncrease - _iCurrExpIncrease;
		_iCurrExpIncrease = iExpIncrease;
		
		_iCurrExp += iExpAdd;
		
		// Passing the grade's level-up threshold carries the excess into the next level and
		// reloads that level's table row, so 450 + 120 against 500 leaves 70.
		if(_iCurrExp >= _tiCurrLevel.aLevelUpExpByGrade[(int)_baseCharacter.tiCharacter.grade]) {
			_iCurrExp -= _tiCurrLevel.aLevelUpExpByGrade[(int)_baseCharacter.tiCharacter.grade];
			_iCurrLevel++;
			_tiCurrLevel = (P3TILevel)P3TableMgr.Instance.GetData(eTableType.Level, _iCurrLevel);
			
			OnUpdateLevel(_iCurrLevel);
		}
		
		UpdateExpInfo(_iCurrExp, _tiCurrLevel.aLevelUpExpByGrade[(int)_baseCharacter.tiCharacter.grade]);

		// Stopping the iTween before moving on keeps its oncomplete from starting the next hero a
		// second time.
		if(bComplete) {
			iTween.Stop(gameObject);
			OnMaterialIconAni();
		}
	}
	
	void OnCompleteExpIncrease() {
        iTween.Stop(gameObject);
		// The final values come from the base character itself, so the display ends on its stored
		// level and exp wherever the animation stopped.
		OnUpdateLevel((int)_baseCharacter.iLevel);

		UpdateExpInfo(_baseCharacter.iExp, _baseCharacter.GetLevelUpExpValue());
		goPanelHeroSelect2.SendMessage("OnCompleteComposeAni", SendMessageOptions.DontRequireReceiver);

	}
}
