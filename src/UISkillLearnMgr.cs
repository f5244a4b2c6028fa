/*
 * Lets the player choose another hero as material and pass one of that hero's skills into the
 * current hero's skill. Init stores the target skill, wires the sort buttons and builds a filtered
 * hero list for an infinite scroll view, which binds each visible row through
 * CallbackAddHeroContent. Picking a row calls OnClicked_MaterialSelected, which records the
 * material hero, skill and slot, then refreshes the selection label and the jewel cost button.
 * OnClicked_SkillLearn validates the choice and shows a confirmation message with the cooldown
 * change; confirming hands the pair to PanelSkillMgr.ProcSkillLearn. Afterwards ShowSkillLearnAni
 * finds the material row, scrolling to it if needed, and plays the transfer effect; its completion
 * coroutine refreshes the panel. In tutorial mode the level and jewel checks are skipped, the cost
 * shows zero and a virtual material hero is added.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UISkillLearnMgr : MonoBehaviour
{
	// Inspector Link
	public PanelSkillMgr scriptPanelSkillMgr;

	public UILabel labelMaterialSelectInfo;
	public UISortButtonListMgr2 scriptSortButtonListMgr;
	public UIScrollViewInfinite scriptScrollView;
	public UILabel labelNoHeroMessage;
	
	public UIButton scriptButton;
	public UISprite spriteCostIcon;
	public UILabel labelCost;
	
	// Private.
	private SystemMsgMgr _SMMgr = null;
	private P3Character _character;
	private P3Skill _skill;
	private List<P3Character> _listHeros = new List<P3Character>();
	/// <summary>
	/// Row component of the selected material hero. Scroll view rows are reused, so this reference
	/// can point at a row now showing another hero; that is why later code compares iSN and
	/// searches the rows again.
	/// </summary>
	private UIHeroListObjForSkillLearnMgr _scriptMaterialUIHeroListObjForSkillLearnMgr;
	private P3Character _materialCharacter;
	private P3Skill _materialSkill;

	/// <summary>
	/// Kept separately so a reused row that scrolls back to the material hero can show the same
	/// slot highlighted again.
	/// </summary>
	private int _iSelectedSkillSlotIndex;

	// target skill의 전수 확률 정보.
	private P3TISkillLearn _tiSkillLearn;
	
	// Initialize
	void Awake()
	{
		_SMMgr = SystemMsgMgr.Instance.Init();
	}

	// SortButton 선택
	private void OnClicked_SortButton()
	{
		this.UpdateListContents();
	}
	
	// Material Selected
	void OnClicked_MaterialSelected(UIHeroListObjForSkillLearnMgr scriptUIHeroListObjForSkillLearnMgr)
	{
		if(PanelTutorialMgr.isRunning && PanelTutorialMgr.currTutorialType == eTutorialType.SkillLearn)
		{
			// 튜토리얼에서는 검사하지 않음
		}
		else
		{
			// 선택된 스킬이 전수의 조건에 해당하는지 확인하고 아니라면 메시지를 요청
			P3Character checkmagterialCharacter = scriptUIHeroListObjForSkillLearnMgr.GetCharacter();

			// Skill LevelUp 조건에 미충족
			if( false == _skill.IsPassSkillEnchantLevelForLearn(checkmagterialCharacter.aSkill[scriptUIHeroListObjForSkillLearnMgr.iSelectedSkillSlot].tiSkill) )
			{
				_SMMgr.ShowMessage(Util.NSL("알림", string.Empty), 
				                   string.Format(Util.NSL("{0}성 영웅의 스킬을 전수받기 위해서는 스킬이 LV {1} 이상 강화되어 있어야 합니다.", string.Empty), 
				                                 checkmagterialCharacter.tiCharacter.grade, P3Constant.aSKILLLEARN_NEED_SKILLLEVEL_BY_GRADE[(int)checkmagterialCharacter.tiCharacter.grade]), 
				                   _SMMgr.gameObject, "CloseMessage");
				return;
			}
		}

		// When the player switches to a different hero, the old row's highlight is reset to slot
		// 0. This happens only if the stored row still shows the old hero's iSN, since the row may
		// have been reused for someone else.
		if(_materialCharacter != null && _materialCharacter != scriptUIHeroListObjForSkillLearnMgr.GetCharacter())
		{
			// 현재 선택된 재료 캐릭터의 스킬 슬롯 갱신.
			if(_materialCharacter.iSN == _scriptMaterialUIHeroListObjForSkillLearnMgr.GetCharacter().iSN)
				_scriptMaterialUIHeroListObjForSkillLearnMgr.UpdateSkillSlotSelect(0);
			
			_scriptMaterialUIHeroListObjForSkillLearnMgr = null;
			
			_materialCharacter = null;
			_materialSkill = null;
		}
		
		// 선택된 Material.
		_scriptMaterialUIHeroListObjForSkillLearnMgr = scriptUIHeroListObjForSkillLearnMgr;
		_scriptMaterialUIHeroListObjForSkillLearnMgr.UpdateSkillSlotSelect(_scriptMaterialUIHeroListObjForSkillLearnMgr.iSelectedSkillSlot);
		
		_materialCharacter = _scriptMaterialUIHeroListObjForSkillLearnMgr.GetCharacter();
		// The material skill and slot index both come from the row's iSelectedSkillSlot at the
		// moment of the click.
		_materialSkill = _materialCharacter.aSkill[_scriptMaterialUIHeroListObjForSkillLearnMgr.iSelectedSkillSlot];
		
		_iSelectedSkillSlotIndex = _scriptMaterialUIHeroListObjForSkillLearnMgr.iSelectedSkillSlot;
		
		this.UpdateMaterialSelectInfo();
		this.UpdateButton();
	}

	void OnDisable()
	{
		this.ClearAllListContents();
	}

	private void ClearAllListContents()
	{
		this.ClearHeroContents();
	}
	
	// Hero.
	private void ClearHeroContents()
	{
		scriptScrollView.RemoveAll();
	}
	
	/// <summary>
	/// Called by the scroll view for each row it binds. iIndex indexes _listHeros, so the list must
	/// not change between Init of the scroll view and these callbacks.
	/// </summary>
	private void CallbackAddHeroContent(UIListItem listItem, int iIndex)
	{
		P3Character character = _listHeros[iIndex];
		
		GameObject goEachList = listItem.goTarget;
		
		UIHeroListObjForSkillLearnMgr scriptUIHeroListObjForSkillLearnMgr = goEachList.GetComponent<UIHeroListObjForSkillLearnMgr>();
		scriptUIHeroListObjForSkillLearnMgr.Init(_skill, character, gameObject, "OnClicked_MaterialSelected");
		
		// Material Character 설정.
		if(_materialCharacter != null && _materialCharacter.iSN == scriptUIHeroListObjForSkillLearnMgr.GetCharacter().iSN)
		{
			// 선택된 캐릭터에 대한 UIHeroListObjForSkillLearnMgr.cs Ref 기억.
			_scriptMaterialUIHeroListObjForSkillLearnMgr = scriptUIHeroListObjForSkillLearnMgr;
			// Rebinding the material hero restores the remembered slot highlight and refreshes the
			// stored row reference.
			scriptUIHeroListObjForSkillLearnMgr.UpdateSkillSlotSelect(_iSelectedSkillSlotIndex);
		}

		// During the skill learn tutorial, the row that shows the virtual hero is handed to the
		// tutorial manager.
		if(PanelTutorialMgr.isRunning && PanelTutorialMgr.currTutorialType == eTutorialType.SkillLearn)
		{
			// 튜토리얼용 가상 캐릭터일 경우 튜토리얼 메니져의 UIHeroListObjForSkillLearn에 레퍼런스 연결
			if( character == PanelTutorialMgr.Instance.tempMaterialCharacter )
				PanelTutorialMgr.Instance.scriptUIHeroListObjForSkillLearn = scriptUIHeroListObjForSkillLearnMgr;
		}
	}
	
	// Inspector Link
	private void UpdateListContents()
	{
		// The rows are cleared and the list is emptied before rebuilding, so repeated sorts or
		// refreshes never keep stale entries.
		this.ClearAllListContents();
		_listHeros.Clear();
		
		// A hero is skipped if it is the target hero itself, a Challenge or Raid type, a party
		// member, of a grade whose chance and chance scope are both zero, or if it holds no
		// learnable skill.
		foreach(P3Character character in P3GameMgr.Instance.dicCharacters.Values)
		{
			if( _character != null && character.iSN == _character.iSN)
			{
				continue;
			}else if(character.tiCharacter.hero_type == (int)eHeroType.Challenge)
			{
				continue;
			}else if(character.tiCharacter.hero_type == (int)eHeroType.Raid)
			{
				continue;
			}else if(true == P3GameMgr.Instance.partyListMgr.IsPartyMemeber(character.iSN))
			{
				continue;
			}else if( _skill.tiSkillLearn.aChanceByGrade[(int)character.tiCharacter.grade] == 0 &&
			          _skill.tiSkillLearn.aChanceScopeByGrade[(int)character.tiCharacter.grade] == 0)
			{
				// 해당 스킬을 가진 영웅들 중 합치기에 이용할 수 있는 등급의 캐릭터만 리스트에 추가.
				continue;
			}
			else
			{
				// 해당 스킬이 합치기에 이용할 수 있는지 확인
				bool bIncludedLearnableSkill = false;
				// Only slots SKILL_SLOT_1 through SKILL_SLOT_2 are checked, inclusive. Empty slots
				// and skills with iIndex 0 are ignored.
				for(int i=(int)eHeroSkillSlot.SKILL_SLOT_1; i<=(int)eHeroSkillSlot.SKILL_SLOT_2; i++)
				{
					P3Skill checkSkill = character.aSkill[i];
					if(checkSkill == null || checkSkill.iIndex == 0)
						continue;
					
					if( _skill.IsLearnableSkill( checkSkill ) )
						bIncludedLearnableSkill = true;
				}
				
				if( bIncludedLearnableSkill == false )
					continue;
				
				// 리스트에 추가.
				_listHeros.Add(character);
			}
		}

		// 등급, 강화레벨 순으로 정렬.
		_listHeros.Sort(P3Character.Compare);	
		
		// 튜토리얼을 위해서 가상의 캐릭터를 인벤 캐릭터 목록제일 앞에 삽입
		if(PanelTutorialMgr.isRunning && PanelTutorialMgr.currTutorialType == eTutorialType.SkillLearn
			&& P3TutorialMgr.GetTutotialTypeFlag() != eTutorialType.SkillLearn
		)
		{
			// 전수용 가상 캐릭터 정보 생성
			P3Character tutorialCharacter = new P3Character();
			// The virtual hero is added only while the SkillLearn tutorial flag is not yet set. It
			// is inserted at index 0 after sorting, so it always stays first.
			tutorialCharacter.SetNewInfo(PanelTutorialMgr.Instance.iMaterialCharacterIndexForSkillLearn, true, false);
			_listHeros.Insert(0, tutorialCharacter);
			
			// 튜토리얼용으로 추가된 가상의 캐릭터 정보를 튜토리얼 메니져에 넘겨줌
			PanelTutorialMgr.Instance.tempMaterialCharacter = tutorialCharacter;
			if(P3GlobalDatas.bUseServer)
			{
				// With a server in use, the virtual hero's iSN is set to 0.
				PanelTutorialMgr.Instance.tempMaterialCharacter.iSN = 0;  
			}
		}

		// 스크롤 뷰 초기화.
		scriptScrollView.Init(_listHeros.Count, P3PrefabMemoryPoolMgr.ePrefabType.HeroListObjForSkillLearn, CallbackAddHeroContent);
		
		// 스크롤 뷰 인디케이터 가장 위로 올림.
		scriptScrollView.ResetPosition();
		// The view is reset, then the scroll bar is set to 1 (the top), then it is reset again.
		if(scriptScrollView.verticalScrollBar != null)
			scriptScrollView.verticalScrollBar.value = 1;
			
		scriptScrollView.ResetPosition();
		
		// 캐릭터가 0일 경우 캐릭터가 없는 메시지를 뷰로 출력.
		if(_listHeros.Count > 0)
		{
			// The empty-list message is hidden by scaling it to zero rather than by deactivating
			// it.
			labelNoHeroMessage.transform.localScale = Vector3.zero;
		}
		else
		{
			labelNoHeroMessage.transform.localScale = Vector3.one;
			labelNoHeroMessage.text = Util.NSL("전수 가능한 스킬을 가진 영웅이 없습니다.\n(사용 대상이 동일하고 효과가 다른 스킬을 보유한 동급 영웅으로부터 추가로 전수 받을 수 있습니다)", string.Empty);
		}
	}
	
	private void UpdateMaterialSelectInfo()
	{
		if(_materialCharacter != null)
		{
			// Only one material can be chosen, so the count is either 1/1 or 0/1.
			labelMaterialSelectInfo.text = string.Format("{0} : 1/1", Util.NSL("재료 선택s", string.Empty));
		}
		else
		{
			labelMaterialSelectInfo.text = string.Format("{0} : 0/1", Util.NSL("재료 선택s", string.Empty));
		}
	}
	
	// CostButton update
	private void UpdateButton()
	{
		spriteCostIcon.spriteName = "Icon_Jewel01";
		spriteCostIcon.MakePixelPerfect();
		
		if(_materialSkill != null)
		{
			// The cost is looked up in the target skill's table by the material skill's grade.
			int costValue = _skill.tiSkillLearn.aJewelByGrade[(int)_materialSkill.tiSkill.grade];
			
			if(PanelTutorialMgr.isRunning && PanelTutorialMgr.currTutorialType == eTutorialType.SkillLearn)
			{
				// 튜토리얼에서는 0으로 처리
				costValue = 0;
			}
			
			// Zero is written out directly because the "#,#" format gives an empty string for 0.
			// Other values get group separators, so 12000 becomes "12,000", shown in red when it
			// exceeds the player's jewels.
			if(costValue == 0) 
			{
				labelCost.text = "0";
			}
			else
			{
				if(costValue > P3GameMgr.Instance.iJewel)
					labelCost.text = string.Format("[c][FF0000]{0:#,#}[-][/c]", costValue);
				else
					labelCost.text = string.Format("{0:#,#}", costValue);
			}

		}
		else
		{
			labelCost.text = "-";
		}
		
		// The button is enabled only when both a material hero and a material skill are set.
		if(_materialCharacter != null && _materialSkill != null)
		{
			scriptButton.isEnabled = true;
		}
		else
		{
			scriptButton.isEnabled = false;
		}
	}

	// Inspector Link
	public void Refresh()
	{
		// The selection is cleared before rebuilding so that no old row or hero stays selected
		// after a refresh.
		_scriptMaterialUIHeroListObjForSkillLearnMgr = null;
		_materialCharacter = null;
		_materialSkill = null;

		// 캐릭터 정보 업데이트.
		this.UpdateListContents();
		// MaterialSelectInfo, 스킬 습득 버튼 관련 리프레쉬 to be safe only. 
		this.UpdateMaterialSelectInfo();
		this.UpdateButton();
	}
	
	// UISkillMgr.cs로부터 UISkillLearnMgr.cs Ref. 받음.
	public void Init(P3Character character, int iSkillSlotIndex)
	{
		_character = character;
		_skill = _character.aSkill[iSkillSlotIndex];
		_materialCharacter = null;
		// Init clears the material hero and skill but leaves the stored row reference and slot
		// index as they were.
		_materialSkill = null;
		
		// 정렬 버튼 블록메니져 초기화.
		scriptSortButtonListMgr.Init(eSortObjType.Hero, gameObject, "OnClicked_SortButton");
		
		this.UpdateListContents();
		this.UpdateMaterialSelectInfo();
		this.UpdateButton();
	}
	
	// 스킬 습득
	private void OnClicked_SkillLearn()
	{
		// The checks run in order: material hero, then material skill, then jewels (skipped in the
		// tutorial).
		if(_materialCharacter == null)
		{
			_SMMgr.ShowMessage(Util.NSL("스킬 전수 오류!", string.Empty),
			                   Util.NSL("재료 영웅을 선택하세요.", string.Empty), _SMMgr.gameObject, "CloseMessage");
			return;
		}
		if(_materialSkill == null)
		{
			_SMMgr.ShowMessage(Util.NSL("스킬 전수 오류!", string.Empty),
			                   Util.NSL("전수 받을 스킬을 선택하세요.", string.Empty), _SMMgr.gameObject, "CloseMessage");
			return;
		}
		
		if(PanelTutorialMgr.isRunning && PanelTutorialMgr.currTutorialType == eTutorialType.SkillLearn)
		{
			// 튜토리얼에서는 하지 않음
		}
		else
		{
			// A true result from the jewel warning stops the learn flow here.
			if(_SMMgr.ShowWarnningMessage_NotEnoughJewel(_skill.tiSkillLearn.aJewelByGrade[(int)_materialSkill.tiSkill.grade]))
			{
				return;
			}
		}

		// Both cooldowns are divided by 1000. For example, 10000 and 12500 give 10.00 and 12.50,
		// and the text shows a red "+2.50". Equal values leave the text empty.
		float oldSkillCooltimeSec = _skill.GetTotalSkillEffectValue(eSkillEffectParameterType.Cooltime) / (float)1000;
		float newSkillCooltimeSec = _skill.GetSkillCoolTimeAfterSkillLearn(_materialSkill.tiSkill) / (float)1000;
		string cooltimeString = string.Empty;
		
		if(oldSkillCooltimeSec > newSkillCooltimeSec)
			cooltimeString = string.Format("[c][009aff]-{0:#0.00} {1}[-][/c]", oldSkillCooltimeSec - newSkillCooltimeSec, Util.NSL("초", string.Empty));
		else if(oldSkillCooltimeSec < newSkillCooltimeSec)
			cooltimeString = string.Format("[c][ff0000]+{0:#0.00} {1}[-][/c]", newSkillCooltimeSec - oldSkillCooltimeSec, Util.NSL("초", string.Empty));
		
		// The placeholders are used out of order: {2} is the jewel cost, {3} and {4} are the
		// chance label and percent, and {5} and {6} are the cooldown note and difference.
		_SMMgr.ShowSkillMessage(Util.NSL("전수", string.Empty),
		                        string.Format(Util.NSL("{0}의 {1} 전수하시겠습니까? ({3} {4}%)\n\n비용 : 보석 {2}개\n(재료로 사용된 영웅은 소멸됩니다)\n({5} {6})", string.Empty),
		                              P3String.GetCharacterFullName(_materialCharacter),
		                              Util.JOSA(_materialSkill.GetSkillName(false), "를", true),
		                              _skill.tiSkillLearn.aJewelByGrade[(int)_materialSkill.tiSkill.grade],
		                              Util.NSL("발동확률", string.Empty),
		                              _skill.GetLearnSkillChange(_materialSkill.tiSkill),
		                              Util.NSL("쿨타임은 두 개 스킬의 평균값으로 변경됩니다.", string.Empty),
		                              cooltimeString), 
		                        _skill, gameObject, "OnClicked_SkillLearnOk", "OnClicked_SkillLearnCancel", false);
	}
	
	private void OnClicked_SkillLearnOk()
	{
		// If CloseMessage returns false, nothing is sent.
		if(_SMMgr.CloseMessage() == false)
			return;
		
		scriptPanelSkillMgr.ProcSkillLearn(_materialCharacter, _materialSkill);
	}
	
	private void OnClicked_SkillLearnCancel()
	{
		if(_SMMgr.CloseMessage() == false)
			return;
	}



	/// <summary>
	/// Searches the scroll view's current rows for the material hero's iSN. The reference is set
	/// only when that row is visible, and the search stops at the first match either way.
	/// </summary>
	private void FindMaterialUIHeroListObjForSkillLearnMgr()
	{
		foreach(UIListItem ef in scriptScrollView.GetObjList())
		{
			if(ef.goTarget.GetComponent<UIHeroListObjForSkillLearnMgr>().GetCharacter().iSN == _materialCharacter.iSN)
			{
				if(scriptScrollView.panel.IsVisible(ef.goTarget.transform.position))
					_scriptMaterialUIHeroListObjForSkillLearnMgr = ef.goTarget.GetComponent<UIHeroListObjForSkillLearnMgr>();
				break;
			}
		}
	}
	
	public void ShowSkillLearnAni()
	{
		// 스킬 전수에 참여한 캐릭터가 강화레벨 변경 되었을 수 있으므로, 새로 검색.
		_scriptMaterialUIHeroListObjForSkillLearnMgr = null;
		// The reference is cleared first so that a failed search leaves it null and triggers the
		// scroll below.
		FindMaterialUIHeroListObjForSkillLearnMgr();
		
		if(_scriptMaterialUIHeroListObjForSkillLearnMgr == null)
		{
			// This gives the material hero's position in _listHeros, which is used to work out
			// which row to scroll to.
			int targetIndex = -1;
			for(int i = 0; i < _listHeros.Count; i++)
			{
				if(_listHeros[i].iSN == _materialCharacter.iSN)
				{
					targetIndex = i;
					break;
				}
			}
			
			// The row is index / columnLimit. For example, index 7 with 3 columns is row 2 of (10 -
			// 1) / 3 = 3, giving 0.67.
			int targetScrollIndex = targetIndex / scriptScrollView.columnLimit;
			// ScrollMax is the index of the last row, so the ratio maps the first row to 0 and the
			// last row to 1.
			int ScrollMax = (_listHeros.Count - 1) / scriptScrollView.columnLimit;
			scriptScrollView.verticalScrollBar.value = (float)targetScrollIndex / (float)ScrollMax;
			
			// 캐릭터 다시 찾음.
			FindMaterialUIHeroListObjForSkillLearnMgr();
			// After scrolling, the row is searched for again and the chosen slot is highlighted on
			// it before the effect starts from it.
			_scriptMaterialUIHeroListObjForSkillLearnMgr.UpdateSkillSlotSelect(_iSelectedSkillSlotIndex);
		}
		
		// The effect starts at the material row's mini skill card for the selected slot and flies
		// to the panel's mini skill card. It calls ShowSkillLearnAni_Complete on this object when
		// it finishes.
		MainSceneEffectMgr.Instance.ShowSkillLearnEffect(_scriptMaterialUIHeroListObjForSkillLearnMgr.aScriptSkillCardMiniMgr[_scriptMaterialUIHeroListObjForSkillLearnMgr.iSelectedSkillSlot].gameObject,
		                                                 _scriptMaterialUIHeroListObjForSkillLearnMgr.aScriptSkillCardMiniMgr[_scriptMaterialUIHeroListObjForSkillLearnMgr.iSelectedSkillSlot].gameObject.transform.position, 
		                                                 scriptPanelSkillMgr.scriptUISkillCardMgr.scriptUISkillCardMiniMgr.gameObject.transform.position,
		                                                 true, true, 
		                                                 gameObject, "ShowSkillLearnAni_Complete");

		//sound - "스킬전수 - SE_P3_SkillTransfer"
		P3SoundPlayer.Instance.PlaySound(eP3SoundType.SE_SkillTransfer, null );

	}
	
	private void ShowSkillLearnAni_Complete()
	{
		StartCoroutine("Co_ShowSkillLearnAni_Complete");
	}
	private IEnumerator Co_ShowSkillLearnAni_Complete()
	{
		scriptPanelSkillMgr.UpdateCurrentSkillInfo(_skill, true);

		//sound - "스킬전수완료 - SE_P3_SkillTransferSucc"
		P3SoundPlayer.Instance.PlaySound(eP3SoundType.SE_SkillTransferSucc, null );

		// After the skill info and sound update, the tutorial step, panel refresh and completion
		// message wait 2 seconds.
		yield return new WaitForSeconds(2.0f);
		
		if(PanelTutorialMgr.isRunning && PanelTutorialMgr.currTutorialType == eTutorialType.SkillLearn)
		{
			P3TutorialMgr.SetTutorialTypeFlag(eTutorialType.SkillLearn);
			PanelTutorialMgr.Instance.CallTutorialContinue();
		}
		
		// The panel refresh happens after the tutorial flag is set, and before the completion
		// message is shown.
		scriptPanelSkillMgr.ProcSkillLearnComplete_Refresh();
		
		_SMMgr.ShowSkillMessage(Util.NSL("스킬 전수 완료!", string.Empty),
		                        Util.NSL("스킬 전수가 완료되었습니다.", string.Empty), _skill, _SMMgr.gameObject, "CloseMessage", null, false);
	}
}
