/*
 * Builds the evolution confirmation dialog. Init looks up the evolution table row for the hero's
 * grade and returns cards from any earlier build to the pool. It then fills a before section, with
 * the hero's card plus one icon per selected material, and an after section whose content depends
 * on the evolution mode. OK and Cancel are bound by method name to the caller's MonoBehaviour.
 * Every card and icon taken from P3PrefabMemoryPoolMgr is recorded in _listHeroCard or
 * _listHeroIcon, so that ClearList can give it back on disable or on the next Init.
 */
using UnityEngine;
using System.Collections.Generic;

public class SystemMsgHeroEvoReadyMgr : MonoBehaviour
{
	public UILabel	labelTitle;

	public GameObject	goBeforeRoot;
	public GameObject	goBeforeHeroCardPos;				// 카드 UI
	public UILabel		labelBeforeHeroName;				// 영웅 이름
	public UISprite		spritePlus;
	public UIGrid		gridMaterials;						// 카드 UI

	public UILabel		labelMaterials;

	public GameObject	goAfterRoot;
	public UISprite		spriteAfterBG;
	public GameObject	goAfterListRoot;
	public UIScrollView	scrollView;
	public UIGrid		gridList;							// 카드 UI
	public GameObject	goAfterGridRoot;
	public UIGrid		gridGrid;							// 카드 UI
	public UILabel		labelQuestionMark;
	public UILabel		labelMessage;
	public UILabel		labelMessage2;

	public UIButton		buttonCancel;
	public UIButton		buttonOk;

	public UILabel		labelGold;
	
	private P3Character _character;
	/// <summary>
	/// Table row chosen in Init; its grade and cost feed the messages and the gold label.
	/// </summary>
	private P3TICharacterEvolution _tiCharacterEvolution;
	private System.Collections.Generic.Dictionary<long, P3Character> _dicSelect;
	private eEvolutionMode _evolutionMode;

	/// <summary>
	/// Pooled objects currently in use; each one must be returned through ClearList with the
	/// matching prefab type.
	/// </summary>
	private List<GameObject> _listHeroCard = new List<GameObject>();
	private List<GameObject> _listHeroIcon = new List<GameObject>();

	private void Awake()
	{
	}

	private void OnDisable()
	{
		ClearList();
	}

	private void ClearList()
	{
		// 사용했던 오브젝트 반납
		foreach (GameObject a in _listHeroCard)
		{
			// Scroll-list cards get a UIDragScrollView added in UpdateAfterInfo, and removing it
			// before pooling keeps that drag behaviour off the card in its next use.
			Destroy(a.GetComponent<UIDragScrollView>());
			P3PrefabMemoryPoolMgr.SetPrefab(P3PrefabMemoryPoolMgr.ePrefabType.HeroCard, a);
		}

		_listHeroCard.Clear();

		// 사용했던 오브젝트 반납
		foreach (GameObject a in _listHeroIcon)
		{
			P3PrefabMemoryPoolMgr.SetPrefab(P3PrefabMemoryPoolMgr.ePrefabType.HeroIcon, a);
		}

		_listHeroIcon.Clear();
	}

	public void Init(P3Character character, System.Collections.Generic.Dictionary<long, P3Character> dicSelect, eEvolutionMode evolutionMode, MonoBehaviour targetMB, string targetFuncOk, string targetFuncCancel)
	{
		_character = character;
		_dicSelect = dicSelect;
		_evolutionMode = evolutionMode;
		// This has to be set before UpdateBeforeInfo and UpdateAfterInfo, which read its grade,
		// and before the gold label reads its cost.
		_tiCharacterEvolution = P3TableMgr.Instance.GetTICharacterEvolution((int)_character.tiCharacter.grade, _character.tiCharacter.CanFixedEvo());

		// Clearing first lets Init be called again on the same dialog without holding on to the
		// previous cards.
		ClearList();

		switch(_evolutionMode)
		{
		case eEvolutionMode.Normal:
			labelTitle.text = Util.NSL("일반 진화");
			break;
		case eEvolutionMode.Ether:
			labelTitle.text = Util.NSL("에테르 진화");
			break;
		case eEvolutionMode.Fixed:
			labelTitle.text = Util.NSL("고정 진화");
			break;
		}

		UpdateBeforeInfo();
		UpdateAfterInfo();

		// Clearing before adding keeps a repeated Init from stacking several OK or Cancel handlers
		// on one click.
		buttonCancel.onClick.Clear();
		buttonCancel.onClick.Add(new EventDelegate(targetMB, targetFuncCancel));
		buttonOk.onClick.Clear();
		buttonOk.onClick.Add(new EventDelegate(targetMB, targetFuncOk));

		labelGold.text = Util.GetCommaString(_tiCharacterEvolution.cost);

		if (_evolutionMode == eEvolutionMode.Normal)
		{
			// Only normal evolution uses the green button sprite; Ether and Fixed share the
			// green-blue one.
			buttonOk.normalSprite = "UI_Button_01_Green";
		}
		else
		{
			buttonOk.normalSprite = "UI_Button_01_GreenBlue";
		}
	}

	private void UpdateBeforeInfo()
	{
		// 원본 영웅 카드
		GameObject goHeroCard = P3PrefabMemoryPoolMgr.GetPrefab(P3PrefabMemoryPoolMgr.ePrefabType.HeroCard, goBeforeHeroCardPos.transform);
		goHeroCard.GetComponent<UIHeroCard01Mgr>().Init(
			_character,									// Character
			false,										// IsEquipped
			null,										// Selected
			null,										// AddInfo
			false,										// DisableDefaultCallBack
			false,										// IsSimpleInfo
			true,										// Description
			true,										// IsInfo
			false);										// IsOpenTrain
		goHeroCard.name = "BeforeHeroCard"; // for debug
		_listHeroCard.Add(goHeroCard);

		labelBeforeHeroName.text = P3String.GetCharacterNameOnly(_character);

		// Starts at 1, so debug names read MaterialHeroIcon001, 002 and so on, in the order the
		// dictionary yields its values.
		int iIndex = 1;

		// 재료 카드
		foreach (P3Character a in _dicSelect.Values)
		{
			GameObject goHeroIcon = P3PrefabMemoryPoolMgr.GetPrefab(P3PrefabMemoryPoolMgr.ePrefabType.HeroIcon, gridMaterials.transform);
			goHeroIcon.GetComponent<UIHeroIconMgr>().Init(
				a,											// Character
				false,										// IsEquipped
				null,										// Selected
				null,										// AddInfo
				false,										// DisableDefaultCallBack
				false,										// IsSimpleInfo
				true,										// Description
				true,										// IsInfo
				false);										// IsOpenTrain
			goHeroIcon.name = string.Format("MaterialHeroIcon{0:D03}", iIndex); // for debug
			_listHeroIcon.Add(goHeroIcon);

			iIndex++;
		}

		// 재료 카드의 출력 위치를 보정한다
		// switch를 추가한 것은 cs에서 직접 포지션을 제어해도 unity inspector판에서 변경된 좌표가 적용되기 때문
		switch (_dicSelect.Count)
		{
		// Layout by material count: one icon sits alone at the origin and two sit side by side.
		// Three or four form two rows of two raised by 48, and five or more use rows of three. A
		// count of zero falls to the default case.
		case 1:
			gridMaterials.maxPerLine = 1;
			gridMaterials.transform.localPosition = new Vector3(0, 0, 0);
			spritePlus.transform.localPosition = new Vector3(0, 0, 0);
			break;
		case 2:
			gridMaterials.maxPerLine = 2;
			gridMaterials.transform.localPosition = new Vector3(-48, 0, 0);
			spritePlus.transform.localPosition = new Vector3(-18, 0, 0);
			break;
		case 3:
		case 4:
			gridMaterials.maxPerLine = 2;
			gridMaterials.transform.localPosition = new Vector3(-48, 48, 0);
			spritePlus.transform.localPosition = new Vector3(-18, 0, 0);
			break;
		default:
			gridMaterials.maxPerLine = 3;
			gridMaterials.transform.localPosition = new Vector3(-100, 48, 0);
			spritePlus.transform.localPosition = new Vector3(-50, 0, 0);
			break;
		}

		// Reposition applies the new maxPerLine to the icons already parented under the grid.
		gridMaterials.Reposition();
	}

	private void UpdateAfterInfo()
	{
		// Candidate results for the mode; only Ether and Fixed draw them, while Normal shows a
		// placeholder card.
		List<P3TICharacter> listAfter = P3GameMgr.Instance.GetHeroEvoList(_character, _evolutionMode);

		switch (_evolutionMode)
		{
		case eEvolutionMode.Normal:
			// Colour channels are 0–255 values scaled into Unity's 0–1 range.
			spriteAfterBG.color = new Color(157.0f / 255.0f, 252.0f / 255.0f, 58.0f / 255.0f);

			if (!goAfterGridRoot.activeSelf)
				goAfterGridRoot.SetActive(true);
			if (goAfterListRoot.activeSelf)
				goAfterListRoot.SetActive(false);

			// 다음 단계 카드
			GameObject goHeroCard = P3PrefabMemoryPoolMgr.GetPrefab(P3PrefabMemoryPoolMgr.ePrefabType.HeroCard, gridGrid.transform);
			goHeroCard.name = "AfterHeroCard"; // for debug
			// The card is initialised with no character and then given the next grade, so for a
			// grade 3 table row it shows grade 4 together with the question mark label.
			goHeroCard.GetComponent<UIHeroCard01Mgr>().Init(null, false, null, null, false, false, true, true, false);
			goHeroCard.GetComponent<UIHeroCard01Mgr>().UpdateGradeInfo(_tiCharacterEvolution.grade + 1);
			_listHeroCard.Add(goHeroCard);

			// 간혹 시간이 지나면, 원하지 않는 위치에 출력 되어 있을 수 있으므로, 인스턴스 생성후 출력해준다.
			// NGUI에서 UIGrid, UITable의 Start() 이벤트(+α)에서 위치를 리셋하기 때문이다.
			gridGrid.transform.localPosition = Vector3.zero;

			labelQuestionMark.gameObject.SetActive(true);

			labelMessage.text = string.Format(Util.NSL("{0}등급 영웅 진화를 시작합니다."), _tiCharacterEvolution.grade + 1);
			
			break;
		case eEvolutionMode.Ether:
			spriteAfterBG.color = new Color(18.0f / 255.0f, 255.0f / 255.0f, 249.0f / 255.0f);

			// More than four candidates go into the scrolling list; four or fewer fit in the fixed
			// grid.
			if (listAfter.Count > 4)
			{
				if (goAfterGridRoot.activeSelf)
					goAfterGridRoot.SetActive(false);
				if (!goAfterListRoot.activeSelf)
					goAfterListRoot.SetActive(true);

				// 4개 초과 이면 스크롤뷰 안에 넣어줘야 한다
				foreach (P3TICharacter a in listAfter)
				{
					GameObject goHeroCard2 = P3PrefabMemoryPoolMgr.GetPrefab(P3PrefabMemoryPoolMgr.ePrefabType.HeroCard, gridList.transform);
					// Each candidate is shown through a fresh P3Character built from its table
					// index.
					P3Character character = new P3Character();
					character.SetNewInfo(a.index); // 등급업 체크를 위해 현재 상태 유지할 필요가 있음
					goHeroCard2.GetComponent<UIHeroCard01Mgr>().Init(character, false, null, null, false, false, true, true, false);
					// Lets a drag that starts on a card scroll the view; ClearList removes the
					// component again.
					goHeroCard2.AddComponent<UIDragScrollView>();
					goHeroCard2.name = string.Format("AfterHeroCard{0:D03}", a.index); // for debug
					_listHeroCard.Add(goHeroCard2);
				}

				gridList.Reposition();
				// Reposition lays out the cards first, and ResetPosition then moves the scroll
				// view back to its start for the new content.
				scrollView.ResetPosition();
			}
			else
			{
				if (!goAfterGridRoot.activeSelf)
					goAfterGridRoot.SetActive(true);
				if (goAfterListRoot.activeSelf)
					goAfterListRoot.SetActive(false);

				// 4개 이하이면 스크롤뷰를 쓰지 않아도 된다
				foreach (P3TICharacter a in listAfter)
				{
					GameObject goHeroCard2 = P3PrefabMemoryPoolMgr.GetPrefab(P3PrefabMemoryPoolMgr.ePrefabType.HeroCard, gridGrid.transform);
					P3Character character = new P3Character();
					character.SetNewInfo(a.index); // 등급업 체크를 위해 현재 상태 유지할 필요가 있음
					goHeroCard2.GetComponent<UIHeroCard01Mgr>().Init(character, false, null, null, false, false, true, true, false);
					goHeroCard2.name = string.Format("AfterHeroCard{0:D03}", a.index); // for debug
					_listHeroCard.Add(goHeroCard2);
				}

				gridGrid.Reposition();
				// Centres the row by shifting it left half a cell for each card beyond the first.
				// With cellWidth 100 and 3 cards the offset is 50 × (1 − 3) = −100, so cells at 0,
				// 100 and 200 land at −100, 0 and 100.
				gridGrid.transform.localPosition = new Vector3(((gridGrid.cellWidth / 2) * (1 - listAfter.Count)), 0, 0);
			}

			// The question mark belongs only to the Normal placeholder, so it is hidden when real
			// candidates are listed.
			labelQuestionMark.gameObject.SetActive(false);
			
			labelMessage.text = string.Format(Util.NSL("{0}등급 에테르 진화를 시작합니다."), _tiCharacterEvolution.grade + 1);
			
			break;
		case eEvolutionMode.Fixed:
			spriteAfterBG.color = new Color(18.0f / 255.0f, 255.0f / 255.0f, 249.0f / 255.0f);
			
			// Same layout as the Ether branch; only the message text differs.
			if (listAfter.Count > 4)
			{
				if (goAfterGridRoot.activeSelf)
					goAfterGridRoot.SetActive(false);
				if (!goAfterListRoot.activeSelf)
					goAfterListRoot.SetActive(true);
				
				// 4개 초과 이면 스크롤뷰 안에 넣어줘야 한다
				foreach (P3TICharacter a in listAfter)
				{
					GameObject goHeroCard2 = P3PrefabMemoryPoolMgr.GetPrefab(P3PrefabMemoryPoolMgr.ePrefabType.HeroCard, gridList.transform);
					P3Character character = new P3Character();
					character.SetNewInfo(a.index); // 등급업 체크를 위해 현재 상태 유지할 필요가 있음
					goHeroCard2.GetComponent<UIHeroCard01Mgr>().Init(character, false, null, null, false, false, true, true, false);
					goHeroCard2.AddComponent<UIDragScrollView>();
					goHeroCard2.name = string.Format("AfterHeroCard{0:D03}", a.index); // for debug
					_listHeroCard.Add(goHeroCard2);
				}
				
				gridList.Reposition();
				scrollView.ResetPosition();
			}
			else
			{
				if (!goAfterGridRoot.activeSelf)
					goAfterGridRoot.SetActive(true);
				if (goAfterListRoot.activeSelf)
					goAfterListRoot.SetActive(false);
				
				// 4개 이하이면 스크롤뷰를 쓰지 않아도 된다
				foreach (P3TICharacter a in listAfter)
				{
					GameObject goHeroCard2 = P3PrefabMemoryPoolMgr.GetPrefab(P3PrefabMemoryPoolMgr.ePrefabType.HeroCard, gridGrid.transform);
					P3Character character = new P3Character();
					character.SetNewInfo(a.index); // 등급업 체크를 위해 현재 상태 유지할 필요가 있음
					goHeroCard2.GetComponent<UIHeroCard01Mgr>().Init(character, false, null, null, false, false, true, true, false);
					goHeroCard2.name = string.Format("AfterHeroCard{0:D03}", a.index); // for debug
					_listHeroCard.Add(goHeroCard2);
				}
				
				gridGrid.Reposition();
				gridGrid.transform.localPosition = new Vector3(((gridGrid.cellWidth / 2) * (1 - listAfter.Count)), 0, 0);
			}

			labelQuestionMark.gameObject.SetActive(false);
			
			labelMessage.text = string.Format(Util.NSL("{0}등급 고정 진화를 시작합니다."), _tiCharacterEvolution.grade + 1);
			
			break;
		}

		// Shown in every mode, after the mode-specific message.
		labelMessage2.text = string.Format("({0})", Util.NSL("재료로 사용한 영웅은 사라집니다"));
	}
}
