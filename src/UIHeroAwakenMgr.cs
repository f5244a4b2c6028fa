/*
 * Runs the hero awakening screen. For the currently selected hero it lists the heroes that can be
 * used as material, lets the player check one, previews the raised level cap and asks for
 * confirmation before handing the material to the main hero panel. The selection lives in
 * _materialCharacter and _scriptMaterialHeroCardMgr, and the scroll view's add and remove
 * callbacks keep the card reference pointing at the card that shows it. Init must run first to set
 * the target hero. After the awaken, HeroAwakenComplete plays an effect from the card to the level
 * sprite, then HeroAwaken_AniComplete runs, and one second later HeroAwaken_ShowResult rebuilds
 * the list, info and button and shows the result.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UIHeroAwakenMgr : MonoBehaviour {
	public UIHeroInfoMgr scriptHeroInfoMgr = null;
	
	public UILabel labelCount1 = null;
	public UILabel labelCount2 = null;
	
	public UISortButtonListMgr2 scriptSortButtonListMgr = null;
	
	public UIScrollViewInfinite scriptScrollView = null;
	public UILabel labelAwakenMsg = null;
	public UILabel labelMessage = null;
	
	public UIButton scriptButton = null;
	public UILabel labelButtonGold = null;
	
	/// <summary>
	/// Material candidates in display order; CallbackAddHeroContent reads this list by the scroll
	/// view's item index.
	/// </summary>
	List<P3Character> _listHeros = new List<P3Character>();
	private SystemMsgMgr _SMMgr = null;
	
	private PanelMainHeroMgr _scriptPanelMainHeroMgr = null;
	
	private P3Character _character = null;
	private P3Character _materialCharacter = null;
	UIHeroCard01Mgr _scriptMaterialHeroCardMgr = null;
	
	/// <summary>
	/// Scroll bar value saved when a material is checked, and restored in HeroAwakenComplete when
	/// the selected card is gone or off-screen.
	/// </summary>
	float _fSelectScrollValue = 0f;
	
	void Awake() {
		_SMMgr = SystemMsgMgr.Instance.Init(null);
	}
	
	
	void OnClicked_SortButton () {
		UpdateListContents();
	}
	
	void OnClicked_CloseMessage() {
		_SMMgr.CloseMessage();
	}
	
	void OnClicked_Selected(UIHeroCard01Mgr scriptSelectedHeroCardMgr) {
		// Only one material can be checked at a time, so clicking a different card first unchecks
		// and forgets the previous one.
		if(_scriptMaterialHeroCardMgr != null && _scriptMaterialHeroCardMgr != scriptSelectedHeroCardMgr) {
			_scriptMaterialHeroCardMgr.UpdateCheckMark(false);
			_scriptMaterialHeroCardMgr = null;
			_materialCharacter = null;
		}
		
		if(scriptSelectedHeroCardMgr.IsChecked()) {
			_scriptMaterialHeroCardMgr = scriptSelectedHeroCardMgr;
			_materialCharacter = scriptSelectedHeroCardMgr.GetCharacter();
			// Remembers how far the list was scrolled, so HeroAwakenComplete can come back to this
			// card.
			_fSelectScrollValue = scriptScrollView.verticalScrollBar.value;
		}
		else {
			_scriptMaterialHeroCardMgr = null;
			_materialCharacter = null;
		}
		
		UpdateInfo();
		UpdateButton();
	}
	
	void OnDisable () {
		// Disabling the screen empties the scroll view through CallbackRemoveHeroContent.
		ClearAllListContents();
	}
	
	void ClearAllListContents () {
		ClearHeroContents();
	}
	
	void ClearHeroContents () {
		scriptScrollView.RemoveAll(CallbackRemoveHeroContent);
	}
	
	void CallbackAddHeroContent (UIListItem item, int iIndex) {
		P3Character character = _listHeros[iIndex];
		
		GameObject goItem = (GameObject)item.goTarget;
		// An item can come back already carrying UIDragScrollView, so it is added only once;
		// CallbackRemoveHeroContent destroys it again.
		if(goItem.GetComponent<UIDragScrollView>() == null) {
			UIDragScrollView draggableScrollView = goItem.AddComponent<UIDragScrollView>();
			draggableScrollView.scrollView = scriptScrollView;
		}

		goItem.GetComponent<UIHeroCard01Mgr>().Init(character, false, gameObject, "OnClicked_Selected", true, _materialCharacter == character ? true : false, true, true);
		goItem.GetComponent<UIHeroCard01Mgr>().EnableLongPress(P3GlobalDatas.scriptMainSceneMgr.gameObject, "OnHeroIconLongPress");
		// When this object shows the material hero, it becomes the tracked card. If it was the
		// tracked card but now shows another hero, the reference is dropped, so the selection
		// never follows the wrong card.
		if(_materialCharacter == character) {
			_scriptMaterialHeroCardMgr = goItem.GetComponent<UIHeroCard01Mgr>();
		}
		else if(_scriptMaterialHeroCardMgr != null && _scriptMaterialHeroCardMgr.gameObject == goItem) {
			_scriptMaterialHeroCardMgr = null;
		}
		
		// Cards are shrunk to 85% here and set back to full scale in CallbackRemoveHeroContent.
		goItem.transform.localScale = new Vector3(0.85f, 0.85f, 1f); 
	}
	
	void CallbackRemoveHeroContent (GameObject goHeroCard) {
		GameObject.DestroyImmediate(goHeroCard.GetComponent<UIDragScrollView>());
		if(_scriptMaterialHeroCardMgr != null && _scriptMaterialHeroCardMgr.gameObject == goHeroCard) {
			_scriptMaterialHeroCardMgr = null;
		}
		goHeroCard.transform.localScale = Vector3.one;
	}

	void UpdateListContents () {
		ClearAllListContents();
		
		// labelMessage is shown or hidden by scaling it to one or zero. These early returns leave
		// the list empty: a hero at its awaken cap gets a message instead of candidates.
		if(_character.iAwakenLevel >= _character.iMaxAwakenLevel) {
			labelMessage.transform.localScale = Vector3.one;
			labelMessage.text = Util.NSL("더 이상 각성할 수 없는 영웅입니다.", string.Empty);

			return;
		}
		
		// A hero below its current cap, for example level 28 with iMaxLevel 30, is told the cap
		// level it must reach.
		if(_character.iLevel < _character.iMaxLevel) {
			labelMessage.transform.localScale = Vector3.one;
			if(_character.iAwakenLevel > 0) {
				labelMessage.text = string.Format(Util.NSL("다음 각성은 [c][FF0000]{0}레벨[-][/c]에서 가능합니다.", string.Empty), _character.iMaxLevel);
			}
			else {
				labelMessage.text = string.Format(Util.NSL("각성은 [c][FF0000]{0}레벨[-][/c]에서 가능합니다.", string.Empty), _character.iMaxLevel);
			}
			
			return;
		}
		
		_listHeros.Clear();
		// Candidates come from every owned character, skipping the target itself, hero_type 2,
		// party members and any hero with a different iJobIndex.
		foreach(P3Character hero in P3GameMgr.Instance.dicCharacters.Values) {
			// 지정 영웅은 재료 영웅 목록에서 제외
			if(_character != null && _character.iSN == hero.iSN) {
				continue;
			}
			
			// 마스터 영웅
			if(hero.tiCharacter.hero_type == 2) {
				continue;
			}
			
			// 파티에 있는 영웅 제외
			if(P3GameMgr.Instance.partyListMgr.IsPartyMemeber(hero.iSN) == true) {
				continue;
			}
			
			if(_character.iJobIndex != hero.iJobIndex) {
				continue;
			}
			
			_listHeros.Add(hero);
		}
		
		_listHeros.Sort(P3Character.Compare_HeroEvolution);
		
		// After rebuilding, the list is scrolled back to the top, so _fSelectScrollValue is what
		// later returns it to the selected card.
		scriptScrollView.Init(_listHeros.Count, P3PrefabMemoryPoolMgr.ePrefabType.HeroCard, CallbackAddHeroContent);
		scriptScrollView.ResetPosition();
		if(scriptScrollView.verticalScrollBar != null) {
			scriptScrollView.verticalScrollBar.value = 0f;
		}

		// An empty candidate list leaves the message visible, asking for one more copy of the
		// target hero.
		if(_listHeros.Count > 0) {
			labelMessage.transform.localScale = Vector3.zero;
		}
		else {
			labelMessage.transform.localScale = Vector3.one;
			labelMessage.text = string.Format(Util.NSL("'{0}' 영웅이 [c][ff0000]1[-][/c]명 필요합니다.", string.Empty), P3String.GetCharacterNameOnly(_character));
		}
	}
	
	void UpdateInfo() {
		scriptHeroInfoMgr.UpdateAllInfo();
		
		// The material count shows 0 or 1 against a fixed requirement of 1.
		labelCount1.text = _materialCharacter == null ? "0" : "1";
		labelCount2.text = string.Format("/{0}", 1);
		
		// 각성 카운트
		if(_materialCharacter != null && _character.iAwakenLevel < _character.iMaxAwakenLevel) {
			// With a material checked, the max-level sprite previews the cap after this awaken,
			// for example iMaxLevel 30 with awaken_increase_level 2 shows 32, with the bounce
			// animation.
			UpdateHeroMaxLevel(_character.iMaxLevel + _character.tiCharacterAwaken.awaken_increase_level, true);
		}
		
		labelAwakenMsg.text = Util.NSL("같은 영웅을 재료로 하여 최대 레벨을 2 높일 수 있습니다.\n최대 5회 각성 가능 (최대 레벨 40)", string.Empty);
	}
	
	/// <summary>
	/// Picks the sprite by the cap padded to two digits, so 32 gives UI_MaxLevel32 and 9 gives
	/// UI_MaxLevel09.
	/// </summary>
	void UpdateHeroMaxLevel(int iMaxLevel, bool bShowAni = true) {
		// 레벨 표기 변경 "최대LV30"
		scriptHeroInfoMgr.spriteHeroMaxLevel.spriteName = string.Format("UI_MaxLevel{0:D02}", iMaxLevel);
		
		if(bShowAni == true) { 
			// An existing TweenScale is rewound and replayed; otherwise a new one drops from 5x to
			// normal size over 0.5 s using BounceIn.
			if(scriptHeroInfoMgr.spriteHeroMaxLevel.gameObject.GetComponent<TweenScale>() != null) {
				TweenScale tweener = scriptHeroInfoMgr.spriteHeroMaxLevel.gameObject.GetComponent<TweenScale>();
				tweener.ResetToBeginning();
				tweener.PlayForward();
			}
			else {
				TweenScale scriptTweenScale = TweenScale.Begin(scriptHeroInfoMgr.spriteHeroMaxLevel.gameObject, 0.5f, Vector3.one);
				scriptTweenScale.from = new Vector3(5, 5, 1);
				scriptTweenScale.method = UITweener.Method.BounceIn;
			}
		}
	}
	
	void UpdateButton() {
		// Below level 30 the button is disabled and the gold label is left as it was.
		if(_character.iLevel < 30) {
			scriptButton.isEnabled = false;
			
			return;
		}
		
		int iNeedGold = _character.tiCharacterAwaken.awaken_cost;
		// The cost turns red when the player's gold is short. The #,# pattern groups thousands, so
		// 1500 shows as 1,500, and 0 shows as an empty string.
		if(iNeedGold > P3GameMgr.Instance.iGold) {
			labelButtonGold.text = string.Format("[c][FF0000]{0:#,#}[-][/c]", iNeedGold);
		}
		else {
			labelButtonGold.text = string.Format("{0:#,#}", iNeedGold);
		}
		
		// The button is enabled only while a material is selected; OnClicked_GoHeroAwaken checks
		// the level, cap and gold again.
		if(_materialCharacter != null) {
			scriptButton.isEnabled = true;
		}
		else {
			scriptButton.isEnabled = false;
		}
	}
	
	public void Init (PanelMainHeroMgr scriptPanelMainHeroMgr) {
		// 파티에서 선택된 영웅으로 설정되어 있음
		_scriptPanelMainHeroMgr = scriptPanelMainHeroMgr;
		_character = P3GlobalDatas.currSelectedCharacter;
		
		_materialCharacter = null;
		_scriptMaterialHeroCardMgr = null;
		
		// Changing the sort calls OnClicked_SortButton, which rebuilds the list.
		scriptSortButtonListMgr.Init(eSortObjType.HeroEvolution, gameObject, "OnClicked_SortButton");
		
		// The list is rebuilt before UpdateInfo and UpdateButton read the cleared selection.
		UpdateListContents();
		UpdateInfo();
		UpdateButton();
	}
	
	void OnClicked_GoHeroAwaken () {
		// 최대레벨까지 각성 시킴
		if(_character.iAwakenLevel >= _character.iMaxAwakenLevel) {
			_SMMgr.ShowMessage(Util.NSL("영웅 각성 오류!", string.Empty), Util.NSL("더 이상 각성할 수 없습니다.", string.Empty), _SMMgr.gameObject, "CloseMessage");
			return;
		}
		
		if(_character.iLevel < _character.iMaxLevel) {
			_SMMgr.ShowMessage(Util.NSL("영웅 각성 오류!", string.Empty), Util.NSL("레벨이 부족합니다.", string.Empty), _SMMgr.gameObject, "CloseMessage");
			return;
		}
		
		if(_materialCharacter == null) {
			_SMMgr.ShowMessage(Util.NSL("영웅 각성 오류!", string.Empty), Util.NSL("각성에 필요한 재료 영웅이 부족합니다.", string.Empty), _SMMgr.gameObject, "CloseMessage");
			return;
		}
		
		if(P3GameMgr.Instance.iGold < _character.tiCharacterAwaken.awaken_cost) {
			_SMMgr.ShowMessage(Util.NSL("영웅 각성 오류!", string.Empty), Util.NSL("각성에 필요한 골드가 부족합니다.", string.Empty), _SMMgr.gameObject, "CloseMessage");
			return;
		}
		
		// The confirmation's new cap is 30 plus one increase for each awaken up to and including
		// this one, for example increase 2 at awaken level 1 gives 30 + 2 × 2 = 34.
		_SMMgr.ShowMessage(Util.NSL("영웅 각성", string.Empty), 
			string.Format(Util.NSL("{0} 각성시켜서\n최대 레벨을 {1}로 증가시킵니까?\n\n재료 영웅 : {2}\n비용 : {3}G\n(사용된 영웅은 소멸합니다)", string.Empty), 
			Util.JOSA(P3String.GetCharacterFullName(_character), "을", true), 
			30 + (_character.tiCharacterAwaken.awaken_increase_level * (_character.iAwakenLevel + 1)), 
			P3String.GetCharacterFullName(_materialCharacter), 
			_character.tiCharacterAwaken.awaken_cost),
			gameObject, 
			"OnClicked_HeroAwakenOk", 
			"OnClicked_HeroAwkenCancel"
		);
	}
	void OnClicked_HeroAwakenOk () {
		// Goes on only when CloseMessage reports success.
		if(_SMMgr.CloseMessage() == false) {
			return;
		}

		// The panel performs the awaken with the checked material.
		_scriptPanelMainHeroMgr.ProcHeroAwaken(_materialCharacter);
	}

	void OnClicked_HeroAwkenCancel () {
		if(_SMMgr.CloseMessage() == false) {
			return;
		}
	}
	
	public void HeroAwakenComplete () {
		GameObject goCurLevelRoot = _scriptPanelMainHeroMgr.scriptHeroInfoMgr.spriteHeroMaxLevel.gameObject;
		// If the selected card is gone or outside the visible panel, the scroll position saved at
		// selection is restored.
		if(_scriptMaterialHeroCardMgr == null || !scriptScrollView.panel.IsVisible(_scriptMaterialHeroCardMgr.transform.position)) {
			scriptScrollView.verticalScrollBar.value = _fSelectScrollValue;
		}
		
		// The material's card is rebuilt by the scroll above only when it lies at that position.
		if(_scriptMaterialHeroCardMgr == null) {
			HeroAwaken_AniComplete();
			return;
		}
		
		// The sprite first shows iMaxLevel less one increase. The effect then flies from the
		// material card to the level sprite, with PlayHeroHappyAni and HeroAwaken_AniComplete
		// passed as callbacks; HeroAwaken_AniComplete then shows the full iMaxLevel.
		GameObject goMaterialHeroCard = _scriptMaterialHeroCardMgr.gameObject;
		
		// 임시 각성 카운트 (각성 후 카운트로 만듬)
		UpdateHeroMaxLevel(_character.iMaxLevel - _character.tiCharacterAwaken.awaken_increase_level, false);
		
		// 처리로직 없이 연출로 영웅카드 사라짐 HeroAwaken_AniComplete 에서 진행
		MainSceneEffectMgr.Instance.ShowEnchantEffect(goMaterialHeroCard, goMaterialHeroCard.transform.position, 
			goCurLevelRoot.transform.position, 
			true,
			true,
			gameObject,
			"HeroAwaken_AniComplete",
			"PlayHeroHappyAni"
		);
	}
	
	void PlayHeroHappyAni () {
		scriptHeroInfoMgr.PlayHeroAni("idle_04");
	}
	
	void HeroAwaken_AniComplete () {
		UpdateHeroMaxLevel(_character.iMaxLevel, true);
		// The result appears one second after the cap animation starts.
		Invoke("HeroAwaken_ShowResult", 1.0f);
	}
	
	public void HeroAwaken_ShowResult () {
		// The consumed material is forgotten before the list, info and button are rebuilt.
		_materialCharacter = null;
		
		UpdateListContents();
		UpdateInfo();
		UpdateButton();

		// 결과메세지
		_SMMgr.ShowMessage(Util.NSL("영웅 각성 완료", string.Empty),
			string.Format(Util.NSL("{0}의 각성이 완료되었습니다.\n\n각성 레벨 : {1}\n 최대 레벨 : Lv {2}", string.Empty),
			P3String.GetCharacterFullName(_character),
			_character.iAwakenLevel,
			_character.iMaxLevel
		), 
			gameObject,
			"ShowResultComplete"
		);
		
		// CancelInvoke with no arguments cancels every pending Invoke on this component, so if
		// this method is called directly, the delayed call will not show the result a second time.
		CancelInvoke();
	}
	void ShowResultComplete () {
		_SMMgr.CloseMessage();
		// Returns the hero to its idle animation once the result message is closed.
		scriptHeroInfoMgr.PlayHeroAni("idle_01");
	}
}
