/*
 * Displays each usable hero from the character table as a card in an infinite scroll view, graying
 * out heroes not marked in the collection book. Init prepares the buttons and sorting, blocks
 * input, and waits one frame in InitComplete before building the list and playing the enter
 * transition. Filter buttons edit _aFilterElements; after each change the list is cleared, the
 * button tints are updated and UpdateListContents rebuilds the list, which feeds cards back
 * through CallbackAddHeroContent. Display characters are created once per table index and kept
 * across rebuilds.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;

public class PanelHeroCollectionMgr : MonoBehaviour
{
	public GameObject goTitle;
	public UILabel	labelTitle;

	public GameObject goButtonBack;
	public GameObject goButtonClose;

	public UIScrollViewInfinite scriptScrollView;
	public UISortButtonListMgr2 scriptSortButtonListMgr;
	public UIEnterExitMgr scriptEnterExitMgr;
	
	public UISprite[] aSpriteButtonFilterElements = new UISprite[7];

	private SystemMsgMgr _SMMgr;

	private List<P3Character> _listHeros = new List<P3Character>();
	/// <summary>
	/// Display-only characters keyed by character table index; each is built the first time it is
	/// needed, reused by every later rebuild and never removed here.
	/// </summary>
	private Dictionary<int, P3Character> _dicTempCharactersForCollection = new Dictionary<int, P3Character>();

	/// <summary>
	/// Read by casting an element value to int, so element values must stay below 7; SetAllTrue and
	/// IsAllTrue touch only slots 1 to 6. Starts with only slot 1 on.
	/// </summary>
	private bool[] _aFilterElements = new bool[]{false, true, false, false, false, false, false};

	private P3CollectionMgr _collectionMgr;

	#region Init
	void Awake()
	{
		// Init returns the message manager that the close handlers use later.
		_SMMgr = SystemMsgMgr.Instance.Init();

		_collectionMgr = P3GameMgr.Instance.collectionMgr;
	}
	#endregion

	#region UI CallBack
	void OnClicked_Back()
	{
	}

	void OnClicked_Close()
	{
	}

	void OnClicked_SortBy()
	{
	}

	void OnClicked_ClosePanel()
	{
		_SMMgr.CloseMessage();

		P3GlobalDatas.PanelCloseAfterAction();
	}

	void OnClicked_SortButton()
	{
		UpdateListContents();
	}

	void OnClicked_CloseMessage()
	{
		_SMMgr.CloseMessage();
	}

	void OnClicked_Selected()
	{
		Debug.Log("OnClicked_Selected " + P3GlobalDatas.currSelectedCharacter.iJobIndex);
	}

	void OnClicked_FilterElementAll()
	{
		SetAllTrue_FilterElements();

		ClearAllListContents();

		UpdateFilterButtons();

		UpdateListContents();
	}

	void OnClicked_FilterElement1()
	{
		ProcFilterElement(eElement.Fire);
	}

	void OnClicked_FilterElement2()
	{
		ProcFilterElement(eElement.Water);
	}

	void OnClicked_FilterElement3()
	{
		ProcFilterElement(eElement.Land);
	}

	void OnClicked_FilterElement4()
	{
		ProcFilterElement(eElement.Wind);
	}

	void OnClicked_FilterElement5()
	{
		ProcFilterElement(eElement.Dark);
	}

	void OnClicked_FilterElement6()
	{
		ProcFilterElement(eElement.Light);
	}

	/// <summary>
	/// Selecting a filter is exclusive: every flag is cleared and only the chosen one set.
	/// </summary>
	void ProcFilterElement(eElement element)
	{
		for (int i = 0; i < _aFilterElements.Length; ++i)
		{
			_aFilterElements[i] = false;
		}
		// For example, OnClicked_FilterElement3 clears all seven flags, slot 0 included, then sets
		// the flag at the int value of eElement.Land.
		_aFilterElements[(int)element] = true;

		// The list is cleared before the rebuild so that cards for heroes now filtered out are
		// removed and their tint and drag component are undone.
		ClearAllListContents();

		UpdateFilterButtons();

		UpdateListContents();
	}

	void SetAllTrue_FilterElements()
	{
		for (int i = 1; i < 7; ++i)
		{
			_aFilterElements[i] = true;
		}
	}

	bool IsAllTrue_FilterElements()
	{
		for (int i = 1; i < 7; ++i)
		{
			if (!_aFilterElements[i]) return false;
		}

		return true;
	}

	void UpdateFilterButtons()
	{
		// The All button is white only when all six element flags are on, so any single-element
		// filter grays it.
		if (IsAllTrue_FilterElements()) aSpriteButtonFilterElements[0].color = Color.white;
		else										aSpriteButtonFilterElements[0].color = Color.gray;

		for (int i = 1; i < 7; ++i)
		{
			if (_aFilterElements[i]) aSpriteButtonFilterElements[i].color = Color.white;
			else // 꺼 짐
			{
				aSpriteButtonFilterElements[i].color = Color.gray;
			}
		}
	}
	#endregion

	#region DATA & Logic
	void OnDisable()
	{
		ClearAllListContents();
	}

	void ClearAllListContents()
	{
		ClearHeroContents();
	}

	void ClearHeroContents()
	{
		scriptScrollView.RemoveAll(CallbackRemoveHeroContent);
	}

	void CallbackAddHeroContent(UIListItem listItem, int iIndex)
	{
		P3Character character = _listHeros[iIndex];

		GameObject go = listItem.goTarget;

		UIHeroCard01Mgr card = go.GetComponent<UIHeroCard01Mgr>();
		card.Init(character, false, null, null, false, false, true, true, false);
		card.ShowHeroName();

		// The drag component lets dragging a card scroll the list; it is added once and removed
		// again in CallbackRemoveHeroContent.
		if (go.GetComponent<UIDragScrollView>() == null)
		{
			go.AddComponent<UIDragScrollView>().scrollView = scriptScrollView;
		}
		
		// aHeroBook is indexed by job index; a false entry grays the card and marks it
		// uncollected. The shown enchant level is then forced to 0, whatever enchant level the
		// display character holds.
		if (_collectionMgr.aHeroBook[character.iJobIndex])
		{
			card.SetOriginalColor();
		}
		else
		{
			card.SetGrayColor();
			card.SetUncollected();
		}
		
		card.UpdateNewMark(character.tiCharacter.is_new == 1);
		card.UpdateEnchantLevel(0);
		
		
	}
	
	void CallbackRemoveHeroContent(GameObject go)
	{
		// Undoes the gray tint and the drag component this panel added, so the card object leaves
		// in its plain state.
		go.GetComponent<UIHeroCard01Mgr>().SetOriginalColor();
		
		if (go.GetComponent<UIDragScrollView>() != null)
		{
			GameObject.DestroyImmediate(go.GetComponent<UIDragScrollView>());
		}
	}
	
	void UpdateListContents()
	{
		_listHeros.Clear();
		// Table indexes start at 1 and stop one below aHeroBook.Length, so the book's length
		// decides which character rows are considered.
		for (int i = 1; i < _collectionMgr.aHeroBook.Length; ++i)
		{
			P3TICharacter tiCharacter = (P3TICharacter)P3TableMgr.Instance.GetData(eTableType.Character, i);
			if (tiCharacter.use == 0) continue;
			
			if (!_aFilterElements[(int)tiCharacter.element_type]) continue;
			
			// Level, enchant and awaken are set before UpdateStat, so the computed stats shown on
			// the card match those values.
			if (!_dicTempCharactersForCollection.ContainsKey(i))
			{
				// 일단, 컬렉션 보여줄 때만 30,5로 해서 보여 주도록
				P3Character character = new P3Character();
				character.SetNewInfo(i, false, false);
				character.iLevel = 30;
				character.iEnchantLevel = 5;
				character.iAwakenLevel = 5;
				character.UpdateStat();

				character.isTempCharacter = true;			// 수집창에서 30 5 하려고 임시로 만든것. Temp로 만들어서 내 영웅에서 사용안하게, 스킬 매니저에서 사용안하게 
				
				_dicTempCharactersForCollection.Add(i, character);
			}
			
			_listHeros.Add(_dicTempCharactersForCollection[i]);
		}
		
		// Sorting must happen before Init, because CallbackAddHeroContent reads _listHeros by the
		// position the scroll view asks for.
		_listHeros.Sort(new Comparison<P3Character>(P3Character.Compare_HeroCollection));

		scriptScrollView.Init(_listHeros.Count, P3PrefabMemoryPoolMgr.ePrefabType.HeroCard, CallbackAddHeroContent);
		scriptScrollView.ResetPosition();
	}
	#endregion

	#region Message CallBack
	public void Init()
	{
		_collectionMgr = P3GameMgr.Instance.collectionMgr;

		Util.UpdateMainSceneSubPanelButton(goButtonClose, goButtonBack);
		scriptSortButtonListMgr.Init(eSortObjType.HeroCollection, this.gameObject, "OnClicked_SortButton");
		
		scriptEnterExitMgr.OnEnterReady(true
									,P3GlobalDatas.scriptMainSceneMgr.prevMainSceneMode ==eMainMode.HeroCollection ?false : true);
		PanelBorderMgr.Instance.BlockInput(true);
		// Input is blocked here, and the list is built in InitComplete; the direction flag is
		// false only when the previous mode was already HeroCollection.
		StartCoroutine(InitComplete(P3GlobalDatas.scriptMainSceneMgr.prevMainSceneMode == eMainMode.HeroCollection ? false : true));
	}

	IEnumerator InitComplete(bool bFromRight)
	{
		// Waiting for the end of the frame pushes the filter tints, the list build and the enter
		// call past the frame in which Init ran.
		yield return new WaitForEndOfFrame();
		
		UpdateFilterButtons();
		UpdateListContents();
		
		scriptEnterExitMgr.OnEnter(true,bFromRight, null, null);
	}
	#endregion


	#region Panel Rule
	public void PanelMoveExit(bool bToRight, GameObject targetObject, string targetFunc)
	{
		// Move objects are cleared and re-added before each exit; PanelAddMoveObjects adds none,
		// so this panel supplies none of its own.
		scriptEnterExitMgr.ClearMoveObjects();
		PanelAddMoveObjects();
		scriptEnterExitMgr.OnExit(bToRight, targetObject, targetFunc);
	}

	void PanelAddMoveObjects()
	{
	}
	#endregion
}
