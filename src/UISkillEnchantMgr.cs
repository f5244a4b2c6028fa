using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Panel listing every enchant level of one skill. It blocks further enchanting at the cap or at
/// the hero level, and plays the enchant effect.
/// </summary>
public class UISkillEnchantMgr : MonoBehaviour
{
	// Inspector Link
	public PanelSkillMgr scriptPanelSkillMgr;
	
	public GameObject goBlockRoot;
	public UILabel labelBlockMsg;

	public UIScrollView scriptScrollView;
	public UIGrid scriptGrid;
	public GameObject goSkillEnchantListObj000;

	public UIButton scriptButton;

	// Private.
	private SystemMsgMgr _SMMgr = null;
	private P3Character _character;
	private P3Skill _skill;
	private List<GameObject> _listSkillEnchantListObj = new List<GameObject>();
	// 강화할 때 사용하는 것.
	private P3TISkillEnchant _tiSkillEnchantForNext = null;
	// 강화 확인한 스킬 슬롯의 위치 기억.
	private GameObject _goCurrentSkillEnchantListObj = null;
	// 강화 진행 중일 경우에는 coUpdateSkillUpgradeInfo() Co-Rt가 동작해도 아무것도 안 하도록 하기 위함.
	private bool _bPlayingEnchantAni = false;

	// 처음 값 설정.
	private bool _bFirstScrollBarValue = true;
	
	// Initialize
	void Awake()
	{
		_SMMgr = SystemMsgMgr.Instance.Init();
		// The inspector template is slot 0 of the row pool and clones are made from it. The list
		// loop starts at 1, so this slot stays hidden.
		_listSkillEnchantListObj.Add(goSkillEnchantListObj000);
		
		goSkillEnchantListObj000.SetActive(false);
	}

	void OnDisable()
	{
	}

	// Co-Rt
	private IEnumerator CoUpdateSkillEnchantInfo()
	{
		yield return new WaitForEndOfFrame();

		// The scroll bar is placed from the enchant level only once per enable; later polls leave
		// the user's scroll position alone.
		if(true == _bFirstScrollBarValue)
		{
			_bFirstScrollBarValue = false;
			this.UpdateScrollBarValue();
		}
		
		// Polls every 0.1 s, but skips while the enchant effect plays so the block message does
		// not change mid-effect.
		while(Application.isPlaying)
		{
			// 강화할 때는 아무것도 하지 않도록 함.
			if(_bPlayingEnchantAni == false)
				this.UpdateSkillEnchantInfo();
			yield return new WaitForSeconds(0.1f);
		}
	}

	// ScrollBar의 값 설정.
	// (현재 강화 레벨) : (강화 가능한 전체 수치) 의 비율로 설정한다.
	private void UpdateScrollBarValue()
	{
		if(scriptScrollView.verticalScrollBar != null)
		{
			// Example: level 10 with 41 table rows gives 10 / 41 ≈ 0.24.
			scriptScrollView.verticalScrollBar.value = (float)_skill.iEnchantLevel / (float)_skill.listTISkillEnchant.Count;
		}
	}

	// 강화 제한 블럭 업데이트
	private void UpdateSkillEnchantInfo()
	{
		// 현재 스킬의 강화 레벨이 40레벨 이상일 경우.
		if(_skill.iEnchantLevel >= 40)
		{
			// The cap of 40 is checked before the hero level, so from 40 on only the one-line
			// message shows.
			if(goBlockRoot.activeSelf == false)
				goBlockRoot.SetActive(true);
			
			labelBlockMsg.text = Util.NSL("더 이상 강화할 수 없는 스킬입니다.", string.Empty);
		}
		// 40 레벨 가능하나 영웅 레벨에 제한 받을 경우.
		else if(_skill.iEnchantLevel >= _character.iLevel)
		{
			// The enchant level may not pass the hero level. A level-12 hero stops at enchant
			// level 12.
			if(goBlockRoot.activeSelf == false)
				goBlockRoot.SetActive(true);

			labelBlockMsg.text = string.Format("{0}\n{1}", Util.NSL("더 이상 강화할 수 없는 스킬입니다.", string.Empty),
				                               string.Format(Util.NSL("(영웅 레벨만큼 강화 가능. 현재 최대 강화 레벨 : {0})", string.Empty), _character.iLevel ));
		}
		// 40 레벨 이하이며 영웅 레벨의 제한도 받지 않을 경우.
		else
		{
			if(goBlockRoot.activeSelf)
				goBlockRoot.SetActive(false);
		}
	}

	private void UpdateListContents()
	{
		// 리스트 오브젝트 생성.
		if(_listSkillEnchantListObj.Count < _skill.listTISkillEnchant.Count)
		{
			while(_listSkillEnchantListObj.Count < _skill.listTISkillEnchant.Count)
			{
				GameObject g = Util.AddPrefabsObject(goSkillEnchantListObj000, goSkillEnchantListObj000.transform.parent);
				// D03 pads the index, for example SkillEnchantListObj007.
				g.name = string.Format("SkillEnchantListObj{0:D03}", _listSkillEnchantListObj.Count);
				_listSkillEnchantListObj.Add(g);
			}
		}
		
		// Rows start at level 1; table index 0 never gets a row.
		for(int i = 1; i < _skill.listTISkillEnchant.Count; i++)
		{
			GameObject goSkillEnchantListObj = _listSkillEnchantListObj[i];
			if(!goSkillEnchantListObj.activeSelf)
				goSkillEnchantListObj.SetActive(true);
			
			goSkillEnchantListObj.GetComponent<UISkillEnchantListObjMgr>().Init(_character, _skill, i);

			// Remembers the row of the next level as the effect's start point. It is only set when
			// such a row exists.
			if(_skill.iEnchantLevel + 1 == i)
				_goCurrentSkillEnchantListObj = goSkillEnchantListObj;
		}

		// Reposition first so ResetPosition measures the newly laid-out rows.
		scriptGrid.Reposition();
		scriptScrollView.ResetPosition();

		// scroll bar 내림.
		scriptScrollView.verticalScrollBar.value = 0.995f;
		// scroll bar 값 설정.
		this.UpdateScrollBarValue();
	}

	// Inspector Link
	public void Refresh()
	{
		// 스킬 강화에 사용할 강화 정보 갱신.
		this.UpdateTISkillEnchantForNext();
		// UISkillEnchantMgr의 상단 블럭 업데이트
		this.UpdateSkillEnchantInfo();
		// 리스트 전체 갱신.
		this.UpdateListContents();
	}

	// 스킬 강화 Ani 재생.
	public void ShowEnchantAni()
	{
		// Set before the effect starts so the polling loop pauses. It is cleared at the end of
		// Co_ShowEnchantAni_Complete.
		_bPlayingEnchantAni = true;
		// 강화하는데 이펙트가 보여질 슬롯이 화면안에 있는지 확인 후 없으면 리스트의 위치를 조정 해줌.
		if(_goCurrentSkillEnchantListObj != null && scriptScrollView.panel.IsVisible(_goCurrentSkillEnchantListObj.transform.position) == false)
		{
			// scroll bar 값 설정.
			this.UpdateScrollBarValue();
		}

		// 메인씬 이펙트 재생 출력.
		MainSceneEffectMgr.Instance.ShowEnchantEffect(_goCurrentSkillEnchantListObj, 
		                                              _goCurrentSkillEnchantListObj.transform.position, 
		                                              scriptPanelSkillMgr.scriptUISkillCardMgr.scriptUISkillIconMgr.gameObject.transform.position,
		                                              true, true, 
		                                              gameObject, "ShowEnchnatAni_Complete");

		//sound - "스킬강화 - SE_P3_SkillEnchant"
		P3SoundPlayer.Instance.PlaySound(eP3SoundType.SE_SkillEnchant, null );
	}

	// ShowEnchantAni() 출력 후 재생 완료시 Call Back.
	private void ShowEnchnatAni_Complete()
	{
		// The effect calls back by the name "ShowEnchnatAni_Complete", so the method name must
		// keep that exact spelling.
		StartCoroutine("Co_ShowEnchantAni_Complete");
	}

	// 이펙트 재생완료 Call back의 Co-Rt
	private IEnumerator Co_ShowEnchantAni_Complete()
	{
		// 스킬 정보 업데이트.
		scriptPanelSkillMgr.UpdateCurrentSkillInfo(_skill, true);

		//sound - "스킬강화완료 - SE_P3_SkillEnchantSucc"
		P3SoundPlayer.Instance.PlaySound(eP3SoundType.SE_SkillEnchantSucc, null );
		// Holds for 1 s after the success sound before refreshing the panel and re-enabling the
		// button.
		yield return new WaitForSeconds(1.0f);

		/////////////////////////////
		// 강화 완료 처리.
		scriptPanelSkillMgr.ProcSkillEnchantComplete_Refresh();

		/////////////////////////////
		// 버튼 누를 수 있도록 한다.
		scriptButton.isEnabled = true;
		
		// The tutorial step is marked done only after the enchant finishes, then the tutorial
		// continues.
		if(PanelTutorialMgr.isRunning && PanelTutorialMgr.currTutorialType == eTutorialType.SkillEnchant)
		{
			P3TutorialMgr.SetTutorialTypeFlag(eTutorialType.SkillEnchant);
			PanelTutorialMgr.Instance.CallTutorialContinue();
		}
		
		// 강화했을 때의 값 갱신 처리.
		_bPlayingEnchantAni = false;
	}

	// 강화하기 위해 필요한 코스트 리소스(SP, Gold와 스킬 갱신값(쿨타임 감소 값 등등)) 갱신 작업.
	private void UpdateTISkillEnchantForNext()
	{
		// Null when there is no skill or no further table row. For example, with 41 rows, level 40
		// has no next row.
		if(_skill == null || _skill.iEnchantLevel + 1 >= _skill.listTISkillEnchant.Count)
			_tiSkillEnchantForNext = null;
		else
			_tiSkillEnchantForNext = _skill.listTISkillEnchant[_skill.iEnchantLevel + 1];		
	}

	// Inspector Link
	public void Init(P3Character character, int iSkillSlotIndex)
	{
		_character = character;
		_skill = _character.aSkill[iSkillSlotIndex];

		// 강화할 때 필요한 자원 정보.
		this.UpdateTISkillEnchantForNext();
		
		// 강화 진행 중 아니다로 리셋.
		_bPlayingEnchantAni = false;
		// 강화 확인한 슬롯의 게임오브젝트 정보 리셋.
		_goCurrentSkillEnchantListObj = null;
		
		// 상단 플러스 스킬 정보 업데이트.
		this.UpdateSkillEnchantInfo();
		// 리스트 항목 업데이트.
		this.UpdateListContents();
		
		// UI 갱신 Co-Rt 종료 및 시작.
		StopCoroutine("CoUpdateSkillEnchantInfo");
		// Stopping by name first keeps a single polling loop when Init runs again.
		StartCoroutine("CoUpdateSkillEnchantInfo");

		// 버튼 누를 수 있도록 한다.
		scriptButton.isEnabled = true;
	}
	
	// 강화하기 시스템 메시지 콜백들.
	// "강화하기" 누름
	private void OnClicked_SkillEnchant()
	{
		// The hero level check comes first, then SP, then gold.
		if(_skill.iEnchantLevel >= _character.iLevel)
		{
			_SMMgr.ShowMessage(Util.NSL("스킬 강화 오류!", string.Empty),
			                   Util.NSL("스킬을 강화하기 위한 영웅레벨이 부족합니다.", string.Empty), _SMMgr.gameObject, "CloseMessage");
			return;
		}

		if(_tiSkillEnchantForNext == null)
		{
			_SMMgr.ShowMessage(Util.NSL("스킬 강화 오류!", string.Empty),
			                   Util.NSL("더 이상 강화할 수 없는 스킬입니다.", string.Empty), _SMMgr.gameObject, "CloseMessage");
			return;
		}

		if((int)P3GameMgr.Instance.iSP < _tiSkillEnchantForNext.sp_cost)
		{
			_SMMgr.ShowMessage(Util.NSL("스킬 강화 오류!", string.Empty),
			                    Util.NSL("스킬을 강화하기 위한 SP가 부족합니다.", string.Empty), _SMMgr.gameObject, "CloseMessage");
			return;
		}
		
		// During the tutorial only the gold check is skipped; SP is still checked.
		if(PanelTutorialMgr.isRunning && PanelTutorialMgr.currTutorialType == eTutorialType.SkillEnchant)
		{
			// 튜토리얼중에는 골드체크 하지 않음
		}
		else
		{
			if((int)P3GameMgr.Instance.iGold < _tiSkillEnchantForNext.gold_cost)
			{
				_SMMgr.ShowMessage(Util.NSL("스킬 강화 오류!", string.Empty),
				                   Util.NSL("스킬을 강화하기 위한 골드가 부족합니다.", string.Empty), _SMMgr.gameObject, "CloseMessage");
				return;
			}
		}
			
		// 버튼 누를 수 없도록 한다.(강화 애니매이션 출력 완료 되기 전까지)
		scriptButton.isEnabled = false;

		OnClicked_SkillEnchantOk();
	}
	
	// "확인" 누름
	private void OnClicked_SkillEnchantOk()
	{
		if(_SMMgr.CloseMessage() == false)
			return;

		// 재화 검사 후 서버로 강화 메시지 전송 등등.
		scriptPanelSkillMgr.ProcSkillEnchant();
	}
	
	// "취소" 누름
	private void OnClicked_SkillEnchantCancel()
	{
		if(_SMMgr.CloseMessage() == false)
			return;
	}
}
