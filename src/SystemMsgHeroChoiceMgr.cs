/*
 * Runs a popup where a letter lets the player pick one hero. Init resets state, binds OK/Cancel,
 * and then UpdateListContents filters the character table by the item named in the letter. The
 * ordered result goes to an infinite scroll view that builds its cards through
 * CallbackAddHeroContent. Clicking a card calls OnClicked_Selected, which stores the choice and
 * its job index and refreshes the stars, the name and OK through UpdateButton. OnDisable runs
 * Reset, which clears bindings, selection and scroll contents.
 */
using UnityEngine;
using System.Collections.Generic;

public class SystemMsgHeroChoiceMgr : MonoBehaviour
{
	//---------------------------------------------------------------------------------------------
	public UILabel					labelTitle;
	public UILabel					labelMessage;
	public GameObject				goGradeRoot;
	/// <summary>
	/// Slots 1 to 6 are grade stars; UpdateButton never touches slot 0.
	/// </summary>
	public GameObject[]				aGoGradeStar		= new GameObject[7];
	public UIScrollViewInfinite		scriptScrollView;
	public UILabel					labelNoHeroMessage;
	public UIButton					buttonCancel;
	public UIButton					buttonOk;
	
	private P3Letter				_letter				= null;
	private List<P3Character>		_listHeros			= new List<P3Character>();
	private UIHeroCard01Mgr			_selectedHeroCardMgr= null;
	/// <summary>
	/// Selection is matched by character reference, so a recycled scroll item can redraw its check
	/// mark.
	/// </summary>
	private P3Character				_selectedCharacter	= null;
	//---------------------------------------------------------------------------------------------
	
	void Awake()
	{
		
	}
	
	void OnEnable()
	{
		
	}
	
	void OnDisable()
	{
		Reset();
	}
	
	private void Reset()
	{
		_letter						= null;
		_selectedHeroCardMgr		= null;
		_selectedCharacter			= null;
		
		buttonCancel.onClick.Clear();
		buttonOk.onClick.Clear();
		
		ClearAllListContents();
	}
	
	private void ClearAllListContents()
	{
		ClearHeroContents();
	}
	
	private void ClearHeroContents()
	{
		// RemoveAll passes each removed card to CallbackRemoveHeroContent, which undoes the
		// additions made for the scroll.
		scriptScrollView.RemoveAll( CallbackRemoveHeroContent );
	}
	
	private void OnClicked_Selected( UIHeroCard01Mgr selectHeroCardMgr )
	{
		P3Character checkCharacter		= selectHeroCardMgr.GetCharacter();
		
		if( _selectedHeroCardMgr != null )
		{
			// The old card's mark stays only if the same hero was clicked again; otherwise it is
			// cleared.
			_selectedHeroCardMgr.UpdateCheckMark( _selectedCharacter == checkCharacter );
		}
		
		_selectedHeroCardMgr			= selectHeroCardMgr;
		_selectedCharacter				= checkCharacter;
		
		P3GlobalDatas.currHeroChoiceJobIndex	= _selectedCharacter.iJobIndex;
		UpdateButton();
	}
	
	private void CallbackAddHeroContent( UIListItem item, int iIndex )
	{
		// iIndex is the position in _listHeros, so the order set in UpdateListContents is the
		// order on screen.
		P3Character character			= _listHeros[iIndex];
		
		GameObject goHeroCard			= item.goTarget;
		// Cards come from a pool and may be reused, so the drag component is added only if it is
		// absent.
		if( goHeroCard.GetComponent<UIDragScrollView>() == null )
		{
			goHeroCard.AddComponent<UIDragScrollView>().scrollView	= scriptScrollView;
		}
		
		UIHeroCard01Mgr scriptUIHero	= goHeroCard.GetComponent<UIHeroCard01Mgr>();
		// Passing character == _selectedCharacter redraws the check mark when a selected hero
		// scrolls back into view.
		scriptUIHero.Init(character, false, gameObject, "OnClicked_Selected", true, (character == _selectedCharacter), true, true);
		scriptUIHero.EnableLongPress(P3GlobalDatas.scriptMainSceneMgr.gameObject, "OnHeroIconLongPress");
		scriptUIHero.ShowHeroName();
		goHeroCard.transform.localScale = new Vector3(0.85f,0.85f,1.0f);
	}
	
	private void CallbackRemoveHeroContent( GameObject goHeroCard )
	{
		DestroyImmediate( goHeroCard.GetComponent<UIDragScrollView>() );
		// Scale is restored from 0.85 so the card is full size when it is reused elsewhere.
		goHeroCard.transform.localScale = Vector3.one;
	}
	
	private void UpdateListContents()
	{
		ClearAllListContents();
		
		_listHeros.Clear();
			
		// The letter's second attachment value is the item index of the scroll whose rules filter
		// the heroes.
		int fieldSetId				= _letter.iLetterAttachType2;
		P3TIItem scrollInfo			= (P3TIItem)P3TableMgr.Instance.GetData( eTableType.Item, fieldSetId );
		
		
		int iCount					= P3TableMgr.Instance.GetCount( eTableType.Character );
		for(int i=1; i<=iCount; ++i)
		{
			P3TICharacter tiCharacter	= (P3TICharacter)P3TableMgr.Instance.GetData( eTableType.Character, i );
			
			// Besides use and hero_type 1, a hero is kept only if all of these hold: its grade has
			// a positive rate; element and propensity match unless the scroll's value is 0;
			// fixed_evo 1 demands an is_fixed_evo hero and fixed_evo 2 a non-fixed one; and
			// season_flag shares at least one bit with the hero's season.
			if(tiCharacter.use == 0)
				continue;
			
			if( tiCharacter.hero_type != 1 )
				continue;
			
			// 등급 체크
			if( scrollInfo.aGradeRate[tiCharacter.grade] <= 0 )
				continue;
			
			// 속성 체크
			if( scrollInfo.element_type != 0 && scrollInfo.element_type != (int)tiCharacter.element_type )
				continue;
			
			// 성향 체크
			if ( scrollInfo.propensity != 0 && scrollInfo.propensity != (int)tiCharacter.propensity_type )
				continue;
			
			// 진화 여부 체크
			if( scrollInfo.fixed_evo != 0 && ((scrollInfo.fixed_evo == 1 && tiCharacter.is_fixed_evo != 1) ||
			                                  (scrollInfo.fixed_evo == 2 && tiCharacter.is_fixed_evo != 0)) )
				continue;
			
			// 시즌 체크
			if( scrollInfo.season_flag != 0 && (scrollInfo.season_flag & tiCharacter.season) == 0 )
				continue;
			
			P3Character character		= new P3Character();
			// The level check needs a built character. With max_level_add 60, a level 1 hero is
			// kept only when its max_level is at most 61.
			character.SetNewInfo(tiCharacter.index, false);

            // 만렙 여부 체크
            if (scrollInfo.max_level_add > 0 && character.iLevel + scrollInfo.max_level_add < tiCharacter.max_level)
                continue;
			
			_listHeros.Add( character );
        }
        
        // -1 means the scroll type has no representative card.
        int callId = -1;
        
        // 대표 카드 체크
        switch ((eItemType)(int)scrollInfo.item_type)
        {
            case eItemType.CALLING_SCROLL_01:
                callId = P3GlobalDatas.heroCallingId1;
                break;
            case eItemType.CALLING_SCROLL_02:
                callId = P3GlobalDatas.heroCallingId2;
                break;
            case eItemType.CALLING_SCROLL_03:
                callId = P3GlobalDatas.heroCallingId3;
                break;
            case eItemType.CALLING_SCROLL_04:
                callId = P3GlobalDatas.heroCallingId4;
                break;
            default:
                break;
        }
		
		if(callId != -1)
		{
			// A representative found in the list is removed, the rest are sorted, and it is put
			// first. For example, A, B, C with C as representative gives C, A, B.
			P3Character classicCard = _listHeros.Find(delegate (P3Character x) {return x.iJobIndex == callId;});
			
			if(classicCard != null)
			{
                _listHeros.Remove(classicCard);
				_listHeros.Sort( P3Character.Compare );
				_listHeros.Insert(0, classicCard);
			}
			else
			{
				// Without a stored representative, a default one may be picked from the list and
				// moved to the front the same way.
				CallRegistHeroController regHero = P3Character.GetDefaultCallRegistClassicHero(_listHeros, (eItemType)(int)scrollInfo.item_type);
				if(regHero != null)
				{
					P3Character defaultClassic = _listHeros.Find(delegate (P3Character x) {return x.iJobIndex == regHero.heroIndex;});
					if(defaultClassic != null)
					{
                        _listHeros.Remove(defaultClassic);
						_listHeros.Sort( P3Character.Compare );
						_listHeros.Insert(0, defaultClassic);
					}
				}
				else
				{
					_listHeros.Sort( P3Character.Compare );
				}
            }
        }
        else
        {
            _listHeros.Sort(P3Character.Compare);
        }
		
		scriptScrollView.Init(_listHeros.Count, P3PrefabMemoryPoolMgr.ePrefabType.HeroCard, CallbackAddHeroContent);
		scriptScrollView.ResetPosition();
		if(scriptScrollView.verticalScrollBar != null)
			scriptScrollView.verticalScrollBar.value	= 0.0f;
		
		if( _listHeros.Count > 0 )
		{
			labelNoHeroMessage.text	= string.Empty;
		}
		else
		{
			labelNoHeroMessage.text	= Util.NSL("선택할 영웅이 없습니다.");
		}
	}
	
	private void UpdateButton()
	{
		if( _selectedCharacter != null )
		{
			if( goGradeRoot.activeSelf == false )
			{
				goGradeRoot.SetActive( true );
			}
			
			for(int i=1; i<aGoGradeStar.Length; ++i)
			{
				// Stars 1 through grade are shown, so grade 3 lights stars 1, 2 and 3.
				aGoGradeStar[i].SetActive( _selectedCharacter.tiCharacter.grade >= i );
			}
			
			// The star row shifts left 20 units per grade above 1, so grade 3 moves it to x = -40.
			goGradeRoot.transform.localPosition	= new Vector3( (-20)*((int)_selectedCharacter.tiCharacter.grade-1), goGradeRoot.transform.localPosition.y, goGradeRoot.transform.localPosition.z );
			
			labelMessage.text		= P3String.GetCharacterNameOnly(_selectedCharacter);
			buttonOk.isEnabled		= true;
		}
		else
		{
			if( goGradeRoot.activeSelf == true )
			{
				goGradeRoot.SetActive( false );
			}
			
			labelMessage.text		= Util.NSL("소환할 영웅을 선택하세요.");
			buttonOk.isEnabled		= false;
		}
	}
	
	//---------------------------------------------------------------------------------------------
	
	public void Init(P3Letter letter, MonoBehaviour targetMB, string targetFuncOk, string targetFuncCancel)
	{
		Reset();
		_letter						= letter;

		labelTitle.text				= Util.NSL("영웅 선택 소환");
		
		buttonCancel.onClick.Clear();
		buttonCancel.onClick.Add( new EventDelegate(targetMB, targetFuncCancel) );
		
		buttonOk.onClick.Clear();
		buttonOk.onClick.Add( new EventDelegate(targetMB, targetFuncOk) );
		
		// UpdateButton runs after the list is built; with no selection it hides the stars and
		// disables OK.
		UpdateListContents();
		UpdateButton();
	}
	
	//=============================================================================================
}
