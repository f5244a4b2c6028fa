/*
 * Runs the hero evolution screen for the hero held in P3GlobalDatas.currSelectedCharacter. Init
 * looks up that hero's evolution table row, which gives the material count and gold cost, and
 * opens Fixed or Normal mode. Proc_ModeChange switches the mode buttons and root objects, then
 * UpdateListContents rebuilds the candidate materials: a scrolling card list in Normal mode, or
 * pooled ether icons plus possible-result cards in Ether and Fixed modes. _dicSelect holds the
 * chosen materials, keyed by serial number. A confirmed evolution either goes to the server, with
 * the reply arriving in RecvEvent, or runs locally; both paths swap in the new hero, play the
 * effect, then remove the materials and show the result.
 */
using UnityEngine;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Assets.Handlers;
using System.IO;
using dralelor;


/// <summary>
/// 영웅 진화
/// </summary>
public class UIHeroEvolutionMgr : MonoBehaviour 
{
	public UIHeroInfoMgr scriptHeroInfoMgr;
	public UISortButtonListMgr2 scriptSortButtonListMgr;
	public UILabel labelInfoEvoMsg;
	public UILabel labelInfoCount;
	
	public GameObject goNormalModeRoot;
	public UIScrollViewInfinite scriptScrollView;
	
	public GameObject goEtherModeRoot;
	public UIGrid gridForEther;
	public UIGrid gridForResult;
	public UILabel labelMessage;
	/// <summary>
	/// Only indices 1 to 3 are used here: 1 is the Normal button, 2 the Ether button and 3 the
	/// Fixed button, which Proc_ModeChange shows or hides as sets.
	/// </summary>
	public UIButton[] aButtonMode = new UIButton[4];
	public UILabel[] aLabelMode = new UILabel[4];
	public UISprite spriteModeBG;
	
	public UILabel labelLongPressMessage;
	
	public UIButton scriptButton;
	public UILabel labelButtonGold;

	public SystemMessagePanelMgr systemMessagePanelMgr;
	
	public MainHeroEvolutionEffectMgr scriptMainHeroEvolutionEffectMgr;
	
	
	private P3NetworkMgr _networkMgr = null;
	private SystemMsgMgr _SMMgr = null;
	
	private PanelMainHeroMgr _scriptPanelMainHeroMgr = null;
	
	/// <summary>
	/// The hero being evolved. After a successful evolution it is replaced by the new hero, so code
	/// that runs later reads the result hero.
	/// </summary>
	private P3Character _character = null;
	/// <summary>
	/// Receives the evolved hero at the moment _character is switched to the new one.
	/// </summary>
	private P3Character _backupSelectedCharacter = null;

	/// <summary>
	/// Evolution table row for the current hero's grade, which supplies amount and cost; null when
	/// the hero is already at max grade.
	/// </summary>
	private P3TICharacterEvolution _tiCharacterEvolution = null;
	
	
	/// <summary>
	/// Candidate materials rebuilt by UpdateListContents; CallbackAddHeroContent reads it by index,
	/// and tutorial placeholders may be inserted at its front.
	/// </summary>
	private List<P3Character> _listHeros = new List<P3Character>();
	/// <summary>
	/// Selected materials keyed by iSN, so the same hero can't be added twice; tutorial
	/// placeholders use iSN 0 or negative values to stay distinct.
	/// </summary>
	private Dictionary<System.Int64, P3Character> _dicSelect = new Dictionary<System.Int64, P3Character>();
	
	/// <summary>
	/// Number of materials required, taken from the table amount; 0 at max grade.
	/// </summary>
	private int _iMaxSelectCount = 0;
	/// <summary>
	/// CP gained and whether the gain hit its limit; set in RecvEvent and shown in the result
	/// message.
	/// </summary>
	private int _iGainCP = 0;
	private bool _bCPMaxLimit = false;
	
	/// <summary>
	/// Init sets this to _None so the first Proc_ModeChange call isn't skipped by its same-mode
	/// check.
	/// </summary>
	private eEvolutionMode _currEvolutionMode = eEvolutionMode.Normal;
	/// <summary>
	/// Pooled icons and cards taken in Ether and Fixed modes; ClearEtherModeContents returns them
	/// to the pool.
	/// </summary>
	private List<GameObject> _listEtherHeroIcon = new List<GameObject>();
	private List<GameObject> _listEtherHeroCard = new List<GameObject>();
	
	
	#region Unity Function
	private void Awake()
	{
		// Cached here because Awake runs before OnEnable, which needs _networkMgr to register the
		// handler.
		_networkMgr = P3NetworkMgr.Instance;
		_SMMgr = SystemMsgMgr.Instance.Init();
	}
	
	
	private void OnEnable()
	{
		if ( _networkMgr != null )
		{
			// Routes responses for the hero evolution object to RecvEvent while the screen is
			// active.
			_networkMgr.SetNetworkObject( eNetworkObjectType.MainScene_HeroEvolution, RecvEvent );
		}
	}
	
	private void OnDisable()
	{	
		if ( _networkMgr != null )
		{
			// Unregisters the handler so responses aren't delivered to a disabled screen.
			_networkMgr.SetNetworkObject( eNetworkObjectType.MainScene_HeroEvolution, null );
		}
		
		// Hands scroll items and pooled ether objects back while the screen is hidden.
		ClearAllListContents();
	}
	#endregion
	
	#region On Clicked Events	
	private void OnClicked_SortButton()
	{
		// Rebuilding the list also clears the current selection, because UpdateListContents
		// empties _dicSelect.
		UpdateListContents();
	}
	
	private void OnClicked_CloseMessage()
	{
		_SMMgr.CloseMessage();
	}
	
	private void OnClicked_CloseMessageAndUpdateList()
	{
		_SMMgr.CloseMessage();
		
		UpdateListContents();
	}
	
	private void OnClicked_CloseMessageAndShowDetail()
	{
		_SMMgr.CloseMessage();		
		// DontRequireReceiver means no error is raised if the panel has no
		// ReInitAfterHeroEvolution method.
		_scriptPanelMainHeroMgr.SendMessage( "ReInitAfterHeroEvolution", SendMessageOptions.DontRequireReceiver );		
	}
	
	
	private void OnClicked_Selected( UIHeroCard01Mgr scriptSelectedHeroCardMgr )
	{
		P3Character selectedCharacter = scriptSelectedHeroCardMgr.GetCharacter();
		
		// Tapping a card toggles it: an already chosen hero is removed, any other hero is added
		// unless the quota is full.
		if ( _dicSelect.ContainsKey(selectedCharacter.iSN) )
		{
			Debug.Log("OnClicked_Selected. Remove : " + selectedCharacter.iSN );
			_dicSelect.Remove(selectedCharacter.iSN);	
		}
		else
		{
			Debug.Log("OnClicked_Selected. Add : " + selectedCharacter.iSN );
			// At the quota, for example 3 of 3 chosen, a fourth tap shows the limit message,
			// unchecks that card and returns without refreshing the info or button.
			if ( _dicSelect.Count >= _iMaxSelectCount )
			{
				if ( scriptSelectedHeroCardMgr.IsChecked() )
				{
					_SMMgr.ShowMessage( Util.NSL("영웅 진화"), string.Format(Util.NSL("영웅 진화에는 {0}명의 영웅만 필요합니다."), _iMaxSelectCount ), gameObject, "OnClicked_CloseMessage" );
					scriptSelectedHeroCardMgr.UpdateCheckMark(false);
				}
				
				return;
			}
			
			_dicSelect.Add( selectedCharacter.iSN, selectedCharacter );
		}
		
		// During the first evolution tutorial the card's check mark is forced on after each tap.
		if ( PanelTutorialMgr.isRunning && PanelTutorialMgr.currTutorialType == eTutorialType.HeroEvolution1 )
		{
			scriptSelectedHeroCardMgr.UpdateCheckMark(true);
		}
		
		// UpdateButton below sets isEnabled again, using equality with the quota, so its result is
		// the one that stays.
		if ( _dicSelect.Count >= _iMaxSelectCount )
		{
			scriptButton.isEnabled = true;
		}
		else
		{
			scriptButton.isEnabled = false;
		}
		
		UpdateResultInfo();
		UpdateButton();
	}
	
	public void OnClicked_NormalMode()
	{
		Proc_ModeChange( eEvolutionMode.Normal );
	}
	public void OnClicked_EtherMode()
	{
		Proc_ModeChange( eEvolutionMode.Ether );
	}
	
	public void OnClicked_FixedMode()
	{
		Proc_ModeChange( eEvolutionMode.Fixed );
	}
	#endregion
	
	private void Proc_ModeChange( eEvolutionMode mode )
	{
		// Choosing the mode already shown does nothing, so the list and selection stay as they
		// are.
		if ( _currEvolutionMode == mode ) return;
		
		_currEvolutionMode = mode;
		
		// Materials valid for one mode aren't valid for another, so the selection starts empty.
		_dicSelect.Clear();
		
		switch ( _currEvolutionMode )
		{
		case eEvolutionMode.Normal:
			// Each branch clears the other layout's objects; UpdateListContents later clears both
			// again before rebuilding.
			ClearEtherModeContents();
			
			if ( aButtonMode[1].gameObject.activeSelf == false )
			{
				aButtonMode[1].gameObject.SetActive( true );	
			}
			
			if ( aButtonMode[2].gameObject.activeSelf == false )
			{
				aButtonMode[2].gameObject.SetActive( true );	
			}
			
			if ( aButtonMode[3].gameObject.activeSelf == true )
			{
				aButtonMode[3].gameObject.SetActive( false );	
			}
			
			if ( goNormalModeRoot.activeSelf == false )
			{
				goNormalModeRoot.SetActive( true );
			}
			
			if ( goEtherModeRoot.activeSelf == true )
			{
				goEtherModeRoot.SetActive( false );
			}
			break;
			
		case eEvolutionMode.Ether:
			ClearNormalModeContents();
			
			if ( aButtonMode[1].gameObject.activeSelf == false )
			{
				aButtonMode[1].gameObject.SetActive( true );	
			}
			
			if ( aButtonMode[2].gameObject.activeSelf == false )
			{
				aButtonMode[2].gameObject.SetActive( true );	
			}
			
			if ( aButtonMode[3].gameObject.activeSelf == true )
			{
				aButtonMode[3].gameObject.SetActive( false );	
			}
			
			if ( goNormalModeRoot.activeSelf == true )
			{
				goNormalModeRoot.SetActive( false );
			}
			
			if ( goEtherModeRoot.activeSelf == false )
			{
				goEtherModeRoot.SetActive( true );
			}
			break;
			
		case eEvolutionMode.Fixed:
			// Fixed mode hides the Normal and Ether buttons, leaving only the Fixed button, and
			// reuses the ether layout root.
			if ( aButtonMode[1].gameObject.activeSelf == true )
			{
				aButtonMode[1].gameObject.SetActive( false );	
			}
			
			if ( aButtonMode[2].gameObject.activeSelf == true )
			{
				aButtonMode[2].gameObject.SetActive( false );	
			}
			
			if ( aButtonMode[3].gameObject.activeSelf == false )
			{
				aButtonMode[3].gameObject.SetActive( true );	
			}
			
			ClearNormalModeContents();
			
			if ( goNormalModeRoot.activeSelf == true )
			{
				goNormalModeRoot.SetActive( false );
			}
			
			if ( goEtherModeRoot.activeSelf == false )
			{
				goEtherModeRoot.SetActive( true );
			}
			break;
		}
		
		// Order matters: the list rebuild fills _dicSelect in Ether and Fixed modes, and the info
		// labels and button read that count.
		UpdateListContents();
		UpdateEvolutionModeInfo();
		UpdateResultInfo();
		UpdateButton();
	}
	
	private void ClearAllListContents()
	{
		ClearNormalModeContents();
		ClearEtherModeContents();
	}
	
	private void ClearNormalModeContents()
	{
		// The callback strips the per-item drag component and scale that CallbackAddHeroContent
		// added.
		scriptScrollView.RemoveAll( CallbackRemoveHeroContent );
	}
	
	private void CallbackAddHeroContent( UIListItem item, int iIndex )
	{
		// The scroll view calls this for each item it shows; iIndex addresses _listHeros, so the
		// list must not change between Init and rendering.
		P3Character character = _listHeros[iIndex];
		
		GameObject goContent = item.goTarget;
		
		// The drag component is added only once, since recycled items may already carry it; it
		// lets dragging a card scroll the list.
		if ( goContent.GetComponent<UIDragScrollView>() == null )
		{
			UIDragScrollView scriptItemScrollView = goContent.AddComponent<UIDragScrollView>();
			scriptItemScrollView.scrollView = scriptScrollView;
		}
		
		// The checked state comes from _dicSelect, so a recycled item shows the right selection
		// after scrolling.
		goContent.GetComponent<UIHeroCard01Mgr>().Init( character,
															false,
															gameObject,
															"OnClicked_Selected",
															true,
															_dicSelect.ContainsKey(character.iSN),
															true,
															true );
		
		goContent.GetComponent<UIHeroCard01Mgr>().EnableLongPress( P3GlobalDatas.scriptMainSceneMgr.gameObject, "OnHeroIconLongPress" );
		
		// Cards are shrunk to 0.85 in this list; CallbackRemoveHeroContent resets the scale to one
		// before the object goes back to the pool.
		goContent.transform.localScale = new Vector3( 0.85f, 0.85f, 1.0f );
		
		// In the first tutorial, the card that shows the placeholder material is handed to the
		// tutorial manager so it can point at it.
		if ( PanelTutorialMgr.isRunning 
			&& PanelTutorialMgr.currTutorialType == eTutorialType.HeroEvolution1 
			&& PanelTutorialMgr.Instance.tempMaterialCharacter != null 
			&& PanelTutorialMgr.Instance.tempMaterialCharacter.iSN == character.iSN )
		{
			PanelTutorialMgr.Instance.tempMaterialHeroCard01MgrForHeroEvolution1 = goContent.GetComponent<UIHeroCard01Mgr>();
		}
	}
	
	private void CallbackRemoveHeroContent( GameObject goHeroCard )
	{
		// DestroyImmediate removes the component at once, so a pooled card reused in the same
		// frame doesn't keep a stale scroll binding.
		DestroyImmediate( goHeroCard.GetComponent<UIDragScrollView>() );	
		goHeroCard.transform.localScale = Vector3.one;
	}
	
	private void ClearEtherModeContents()
	{
		// Every pooled icon and card is returned under its own prefab type, then both lists are
		// emptied.
		for ( int i = _listEtherHeroIcon.Count-1; i >= 0 ; --i )
		{
			GameObject goHeroIcon = _listEtherHeroIcon[i];
			P3PrefabMemoryPoolMgr.SetPrefab( P3PrefabMemoryPoolMgr.ePrefabType.HeroIcon, goHeroIcon);
		}
		
		_listEtherHeroIcon.Clear();
		
		
		for ( int i = _listEtherHeroCard.Count-1; i >= 0 ; --i )
		{
			GameObject goHeroCard = _listEtherHeroCard[i];
			P3PrefabMemoryPoolMgr.SetPrefab( P3PrefabMemoryPoolMgr.ePrefabType.HeroCard, goHeroCard);
		}
		
		_listEtherHeroCard.Clear();
	}
	
	private void UpdateListContents()
	{
		// Old content is always cleared first, so each early return below leaves an empty layout
		// with only a message.
		ClearAllListContents();
		
		// A hero that can't evolve stops here only if it is not hero_type 1 or is grade 6 or
		// above; otherwise the list is still built and a later message names the missing level or
		// enchant.
		if ( _character.CanEvolution() == false )
		{
			labelMessage.enabled = true;
			
			if ( _character.tiCharacter.hero_type != 1 || _character.tiCharacter.grade >= 6 )
			{
				labelMessage.text = Util.NSL("진화할 수 없는 영웅입니다.");
				labelMessage.transform.localPosition = new Vector3( 0, -166, 0.0f );
				return;
			}
		}
		
		// The castle party check applies only to real heroes with a positive iSN.
		if ( _character.iSN > 0 && P3GameMgr.Instance.castlePartyListMgr.IsPartyMemeber( _character.iSN ) )
		{
			if ( P3GameMgr.Instance.castlePartyListMgr.CanEvolution(_character.iSN) == false )
			{
				labelMessage.enabled = true;
				labelMessage.text = Util.NSL("진화할 수 없는 영웅입니다.(마왕성 파티 확인)");
				labelMessage.transform.localPosition = new Vector3( 0, -166, 0.0f );
				return;
			}	
		}
		
		// Filters all owned heroes: the hero itself, hero_type 2 and party members are skipped,
		// and the grade must match. Ether and Fixed modes keep only hero_type 3 of the same
		// element; Normal mode excludes hero_type 3. For example, a 4-star fire hero in Ether mode
		// sees only 4-star fire type-3 heroes.
		_listHeros.Clear();
		foreach ( P3Character heroInfo in P3GameMgr.Instance.dicCharacters.Values )
		{
			// 진화를 시키고자하는 영웅
			if ( _character != null && _character.iSN ==  heroInfo.iSN ) continue;
			
			// 중립 영웅
			if ( heroInfo.tiCharacter.hero_type == 2 ) continue;
			
			// 파티 멤버
			if ( P3GameMgr.Instance.partyListMgr.IsPartyMemeber( heroInfo.iSN ) )
			{
				continue;
			}
			
			// 등급 안맞음
			if ( _character.tiCharacter.grade != heroInfo.tiCharacter.grade ) continue;
			
			// 에테르/고정진화 모드
			if ( _currEvolutionMode == eEvolutionMode.Ether || _currEvolutionMode == eEvolutionMode.Fixed )
			{
				// 속성 안맞음
				if ( _character.tiCharacter.element_type != heroInfo.tiCharacter.element_type ) continue;
				
				// 에테르가 아님
				if ( heroInfo.tiCharacter.hero_type != 3 )  continue;
			}
			else
			{
				// 에테르
				if ( heroInfo.tiCharacter.hero_type == 3 ) continue;
			}

			_listHeros.Add(heroInfo);
		}
		
		_listHeros.Sort(P3Character.Compare_HeroEvolution);
		
		// The selection is rebuilt from scratch: Normal mode waits for taps, while Ether and Fixed
		// modes auto-select below.
		_dicSelect.Clear();
		
		switch ( _currEvolutionMode )
		{
	// 일반 진화	
		case eEvolutionMode.Normal:
			
			if ( _character.CanEvolution() )
			{
				//------------------------------------------------
				// TUTORIAL
				if ( PanelTutorialMgr.isRunning && PanelTutorialMgr.currTutorialType == eTutorialType.HeroEvolution1 )
				{
					// The first tutorial inserts a placeholder hero from a fixed table index at
					// the front with iSN 0, so it can be chosen even with no real material owned.
					P3Character tempCharacter = new P3Character();
					tempCharacter.SetNewInfo(230,true);
					tempCharacter.iSN = 0;
					_listHeros.Insert(0, tempCharacter);
					PanelTutorialMgr.Instance.tempMaterialCharacter = tempCharacter;
				}
				//------------------------------------------------
				
				scriptScrollView.Init( _listHeros.Count, P3PrefabMemoryPoolMgr.ePrefabType.HeroCard, CallbackAddHeroContent );
				scriptScrollView.ResetPosition();
				if ( scriptScrollView.verticalScrollBar != null )
				{
					scriptScrollView.verticalScrollBar.value = 0.0f;
				}
				
				// The explanation appears only when there are fewer candidates than the quota.
				if ( _listHeros.Count >= _iMaxSelectCount )
				{
					labelMessage.enabled = false;
				}
				else
				{
					labelMessage.enabled = true;
					labelMessage.text = string.Format( Util.NSL("일반 진화에는\n{0}성 영웅이 {0}명 필요합니다."), _character.tiCharacter.grade );
					
					labelMessage.transform.localPosition = new Vector3( 0, -166, 0.0f );
				}
			}
			else
			{
				labelMessage.enabled = true;
				
				// Only unmet requirements are wrapped in red color tags; for example, a level 30
				// hero at +3 gets plain text for the level and red text for the enchant.
				labelMessage.text = string.Format( Util.NSL("일반 진화는 {0}30레벨{1}이상, {2}+5강화{3}에서 가능하며,\n{4}성 영웅이 {4}명 필요합니다."), 
					(_character.iLevel < 30) ? "[c][FF0000]" : string.Empty,
					(_character.iLevel < 30) ? "[-][/c]" : string.Empty,
														
					(_character.iEnchantLevel < 5) ? "[c][FF0000]" : string.Empty,
					(_character.iEnchantLevel < 5) ? "[-][/c]" : string.Empty,
					_character.tiCharacter.grade );
				
				labelMessage.transform.localPosition = new Vector3( 0, -166, 0.0f );
			}
			break;
			
	// 에테르 진화	
		case eEvolutionMode.Ether:
			//------------------------------------------------
			// TUTORIAL
			if ( PanelTutorialMgr.isRunning && PanelTutorialMgr.currTutorialType == eTutorialType.HeroEvolution2 )
			{
				// The second tutorial scans the character table from index 1 for the first type-3
				// hero matching the tutorial hero's element and grade; heroIndex stays 0 if none
				// matches.
				int heroIndex = 0;
				for ( int i = 1 ; i <= P3TableMgr.Instance.GetCount(eTableType.Character) ; ++i )
				{
					P3TICharacter characterInfo = (P3TICharacter)P3TableMgr.Instance.GetData(eTableType.Character, i );
					
					if ( characterInfo.hero_type != 3 ) continue;
					if ( characterInfo.element_type != PanelTutorialMgr.Instance.tempCharacterForHeroEvolution2.tiCharacter.element_type ) continue;
					if ( characterInfo.grade != PanelTutorialMgr.Instance.tempCharacterForHeroEvolution2.tiCharacter.grade ) continue;
					
					heroIndex = i;
					break;
				}
				
				// Inserts grade-many placeholders with iSN 0, -1, -2 and so on, so each has a
				// distinct key; grade 3 gives three placeholders.
				for ( int i = 0 ; i < PanelTutorialMgr.Instance.tempCharacterForHeroEvolution2.tiCharacter.grade ; ++ i)
				{
					P3Character tempCharacter = new P3Character();
					tempCharacter.SetNewInfo(heroIndex,true);
					tempCharacter.iSN = i * -1;
					_listHeros.Insert(0, tempCharacter);
				}
			}
			//------------------------------------------------
			
			P3Character etherInfo = null;
			
			bool bHasEther = false;
			// Fills exactly _iMaxSelectCount slots. Available candidates are auto-selected and
			// shown checked, and missing slots get a gray placeholder ether of the required
			// element and grade. For example, with 4 required and 2 owned, 2 slots are checked and
			// 2 are gray.
			for ( int i = 1 ; i <= _iMaxSelectCount ; ++i )
			{
				if ( i <= _listHeros.Count )
				{
					etherInfo = _listHeros[i-1];
					_dicSelect.Add( etherInfo.iSN, etherInfo );
					bHasEther = true;
				}
				else
				{
					etherInfo = new P3Character();
					etherInfo.SetNewInfo( P3GlobalDatas.GetEtherHeroIndex( (eElement)(int)_character.tiCharacter.element_type, _character.tiCharacter.grade ) , false );
					bHasEther = false;
				}
				
				
				GameObject goEtherIcon = P3PrefabMemoryPoolMgr.GetPrefab( P3PrefabMemoryPoolMgr.ePrefabType.HeroIcon, gridForEther.transform );
				
				UIHeroIconMgr scriptHeroIconMgr = goEtherIcon.GetComponent<UIHeroIconMgr>();
				scriptHeroIconMgr.name = string.Format("MaterialHeroIcon" + i );
				scriptHeroIconMgr.Init( etherInfo, false, null, null, false, false, true, true );
				
				if ( bHasEther )
				{
					scriptHeroIconMgr.spriteCheckmark.enabled = true;
					scriptHeroIconMgr.SetOriginalColor();
				}
				else
				{
					// Placeholder slots get long press with no target, so pressing them opens
					// nothing.
					scriptHeroIconMgr.EnableLongPress( null, null );
					scriptHeroIconMgr.SetGrayColor();
				}
				
				_listEtherHeroIcon.Add( goEtherIcon );
			}
			
			gridForEther.Reposition();

			// One result card for each hero this mode can produce; these are temporary characters
			// for display.
			List<P3TICharacter> listEvoInfo = P3GameMgr.Instance.GetHeroEvoList( _character, eEvolutionMode.Ether );
			for ( int i = 0 ; i < listEvoInfo.Count ; ++i )
			{
				P3TICharacter tiHeroEvoInfo = (P3TICharacter)listEvoInfo[i];
				
				GameObject goHeroCard = P3PrefabMemoryPoolMgr.GetPrefab( P3PrefabMemoryPoolMgr.ePrefabType.HeroCard, gridForResult.transform );
				P3Character character = new P3Character();
				character.SetNewInfo( tiHeroEvoInfo.index, false );
				character.isTempCharacter = true;
				UIHeroCard01Mgr scriptHeroCardMgr = goHeroCard.GetComponent<UIHeroCard01Mgr>();
				// Names are zero-padded to three digits, so index 7 gives ResultHeroCard007.
				scriptHeroCardMgr.name = string.Format( "ResultHeroCard{0:D03}", tiHeroEvoInfo.index );
				
				scriptHeroCardMgr.Init( character, false, null, null, false, false, true, true );
				scriptHeroCardMgr.EnableLongPress( P3GlobalDatas.scriptMainSceneMgr.gameObject, "OnHeroIconLongPress" );
				scriptHeroCardMgr.SetOriginalColor();
				
				_listEtherHeroCard.Add( goHeroCard );
			}
			
			gridForResult.Reposition();
			
			// This mode's message sits lower, at -222, than in Normal mode, below the ether and
			// result grids.
			if ( _character.CanEvolution() )
			{
				if ( _listHeros.Count >= _iMaxSelectCount )
				{
					labelMessage.enabled = false;
				}
				else
				{
					labelMessage.enabled = true;
					labelMessage.text = string.Format( Util.NSL("에테르 진화에는\n[c]{0}{1}{2}[/c]속성의 {3}성 에테르가 {3}개 필요합니다."), 
							Util.GetElementColorBBCode( (eElement)Util.Decrypt(_character.tiCharacter.element_type) ),	
							P3String.GetElementNameString( (eElement)Util.Decrypt(_character.tiCharacter.element_type) ),
								"[-]",
							_character.tiCharacter.grade );
				
					labelMessage.transform.localPosition = new Vector3( 0, -222, 0.0f );
				}
			}
			else
			{
				labelMessage.enabled = true;
				labelMessage.text = string.Format( Util.NSL("에테르 진화는 {0}30레벨{1}이상, {2}+5강화{3}에서 가능하며,\n[c]{4}{5}{6}[/c]속성의 {7}성 에테르가 {7}개 필요합니다."), 
					(_character.iLevel < 30) ? "[c][FF0000]" : string.Empty,
					(_character.iLevel < 30) ? "[-][/c]" : string.Empty,
						
					(_character.iEnchantLevel < 5) ? "[c][FF0000]" : string.Empty,
					(_character.iEnchantLevel < 5) ? "[-][/c]" : string.Empty,
					
					Util.GetElementColorBBCode( (eElement)Util.Decrypt(_character.tiCharacter.element_type) ),	
					P3String.GetElementNameString( (eElement)Util.Decrypt(_character.tiCharacter.element_type) ),	
					"[-]",
					_character.tiCharacter.grade );
				
				labelMessage.transform.localPosition = new Vector3( 0, -222, 0.0f );
			}
			break;
	// 고정 진화
		case eEvolutionMode.Fixed:
			//------------------------------------------------
			// TUTORIAL
			if ( PanelTutorialMgr.isRunning && PanelTutorialMgr.currTutorialType == eTutorialType.HeroEvolution2 )
			{
				// Fixed mode isn't supported in the second tutorial, so it logs an error and
				// leaves the ether area empty.
				Debug.LogError ( "@@@ HeroEvolution. Tutorial error!. Can't use fixed evo" );
				break;
			}
			//------------------------------------------------
			
			P3Character etherInfo2 = null;
			
			bool bHasEther2 = false;
			// Same slot filling as in Ether mode; only the evolution list requested below differs.
			for ( int i = 1 ; i <= _iMaxSelectCount ; ++i )
			{
				if ( i <= _listHeros.Count )
				{
					etherInfo2 = _listHeros[i-1];
					_dicSelect.Add( etherInfo2.iSN, etherInfo2 );
					bHasEther2 = true;
				}
				else
				{
					etherInfo2 = new P3Character();
					etherInfo2.SetNewInfo( P3GlobalDatas.GetEtherHeroIndex( (eElement)(int)_character.tiCharacter.element_type, _character.tiCharacter.grade ) , false );
					bHasEther2 = false;
				}
				
				
				GameObject goEtherIcon = P3PrefabMemoryPoolMgr.GetPrefab( P3PrefabMemoryPoolMgr.ePrefabType.HeroIcon, gridForEther.transform );
				
				UIHeroIconMgr scriptHeroIconMgr = goEtherIcon.GetComponent<UIHeroIconMgr>();
				scriptHeroIconMgr.name = string.Format("MaterialHeroIcon" + i );
				scriptHeroIconMgr.Init( etherInfo2, false, null, null, false, false, true, true );
				
				if ( bHasEther2 )
				{
					scriptHeroIconMgr.spriteCheckmark.enabled = true;
					scriptHeroIconMgr.SetOriginalColor();
				}
				else
				{
					scriptHeroIconMgr.EnableLongPress( null, null );
					scriptHeroIconMgr.SetGrayColor();
				}
				
				_listEtherHeroIcon.Add( goEtherIcon );
			}
			
			gridForEther.Reposition();

			List<P3TICharacter> listEvoInfo2 = P3GameMgr.Instance.GetHeroEvoList( _character, eEvolutionMode.Fixed );
			for ( int i = 0 ; i < listEvoInfo2.Count ; ++i )
			{
				P3TICharacter tiHeroEvoInfo = (P3TICharacter)listEvoInfo2[i];
				
				GameObject goHeroCard = P3PrefabMemoryPoolMgr.GetPrefab( P3PrefabMemoryPoolMgr.ePrefabType.HeroCard, gridForResult.transform );
				P3Character character = new P3Character();
				character.SetNewInfo( tiHeroEvoInfo.index, false );
				character.isTempCharacter = true;
				UIHeroCard01Mgr scriptHeroCardMgr = goHeroCard.GetComponent<UIHeroCard01Mgr>();
				scriptHeroCardMgr.name = string.Format( "ResultHeroCard{0:D03}", tiHeroEvoInfo.index );
				
				scriptHeroCardMgr.Init( character, false, null, null, false, false, true, true );
				scriptHeroCardMgr.EnableLongPress( P3GlobalDatas.scriptMainSceneMgr.gameObject, "OnHeroIconLongPress" );
				scriptHeroCardMgr.SetOriginalColor();
				
				_listEtherHeroCard.Add( goHeroCard );
			}
			
			gridForResult.Reposition();
			
			if ( _character.CanEvolution() )
			{
				if ( _listHeros.Count >= _iMaxSelectCount )
				{
					labelMessage.enabled = false;
				}
				else
				{
					labelMessage.enabled = true;
					labelMessage.text = string.Format( Util.NSL("고정 진화에는\n[c]{0}{1}{2}[/c]속성의 {3}성 에테르가 {3}개 필요합니다."), 
							Util.GetElementColorBBCode( (eElement)Util.Decrypt(_character.tiCharacter.element_type) ),	
							P3String.GetElementNameString( (eElement)Util.Decrypt(_character.tiCharacter.element_type) ),
								"[-]",
							_character.tiCharacter.grade );
				
					labelMessage.transform.localPosition = new Vector3( 0, -222, 0.0f );
				}
			}
			else
			{
				labelMessage.enabled = true;
				
				labelMessage.text = string.Format( Util.NSL("고정 진화는 {0}30레벨{1}이상, {2}+5강화{3}에서 가능하며,\n[c]{4}{5}{6}[/c]속성의 {7}성 에테르가 {7}개 필요합니다."), 
					(_character.iLevel < 30) ? "[c][FF0000]" : string.Empty,
					(_character.iLevel < 30) ? "[-][/c]" : string.Empty,
						
					(_character.iEnchantLevel < 5) ? "[c][FF0000]" : string.Empty,
					(_character.iEnchantLevel < 5) ? "[-][/c]" : string.Empty,
					
					Util.GetElementColorBBCode( (eElement)Util.Decrypt(_character.tiCharacter.element_type) ),	
					P3String.GetElementNameString( (eElement)Util.Decrypt(_character.tiCharacter.element_type) ),	
					"[-]",
					_character.tiCharacter.grade );
				
				labelMessage.transform.localPosition = new Vector3( 0, -222, 0.0f );
			}
			break;
		}
		
	}
	
	private void UpdateResultInfo()
	{
		// Refreshes the shared hero info panel before the mode-specific labels.
		scriptHeroInfoMgr.UpdateAllInfo();
		
		switch ( _currEvolutionMode )
		{
		case eEvolutionMode.Normal:
			labelInfoEvoMsg.text = Util.NSL("상위 등급 영웅 중 하나로 랜덤하게 진화합니다.");
			
			if ( _character.CanEvolution() )
			{
				// Shows chosen versus required, for example 2/3; a hero that can't evolve sees the
				// count of usable heroes instead.
				labelInfoCount.text = string.Format( "{0} {1}/{2}", Util.NSL("필요 영웅"), _dicSelect.Count, _iMaxSelectCount );
			}
			else
			{
				labelInfoCount.text = string.Format( Util.NSL("사용 가능한 영웅은 {0}명입니다."), _listHeros.Count );
			}
				
			labelLongPressMessage.enabled = true;
			labelLongPressMessage.text = Util.NSL("영웅을 1초동안 누르고 있으면 정보를 볼 수 있습니다.");
			break;
			
		case eEvolutionMode.Ether:
			labelInfoEvoMsg.text = Util.NSL("같은 특성의 상위 등급 영웅 중 하나로 진화합니다.");
			labelInfoCount.text = string.Format( "{0} {1}/{2}", Util.NSL("필요 에테르"), _dicSelect.Count, _iMaxSelectCount );
			
			// Ether and Fixed slots can't be long-pressed for info, so the hint is hidden.
			labelLongPressMessage.enabled = false;
			break;
			
		case eEvolutionMode.Fixed:
			labelInfoEvoMsg.text = string.Format( Util.NSL("상위 등급의 동일 영웅으로 진화합니다."), _character.tiCharacter.grade );
			labelInfoCount.text = string.Format( "{0} {1}/{2}", Util.NSL("필요 에테르"), _dicSelect.Count, _iMaxSelectCount );

			labelLongPressMessage.enabled = false;
			break;
		}
		
	}
	
	private void UpdateEvolutionModeInfo()
	{
		// Labels are set on every call; the colors below show which mode is current.
		aLabelMode[1].text = Util.NSL("일반 진화s"); 
		aLabelMode[2].text = Util.NSL("에테르 진화s");
		aLabelMode[3].text = Util.NSL("고정 진화s");
		
		switch ( _currEvolutionMode )
		{
		case eEvolutionMode.Normal:
			aLabelMode[1].color = Color.white;
			aLabelMode[2].color = Color.gray;

			aButtonMode[2].normalSprite = "UI_Button_05_01";
			spriteModeBG.color = new Color(0.6156863f,0.9882353f,0.22745098f);

			break;
			
		case eEvolutionMode.Ether:
			aLabelMode[1].color = Color.gray;
			aLabelMode[2].color = Color.white;

			aButtonMode[2].normalSprite = "UI_Button_05_02";
			spriteModeBG.color = new Color(0.07058824f,1f,0.9764706f);
			break;
			
		case eEvolutionMode.Fixed:
			// Fixed mode only changes the third button, since the other two are hidden in that
			// mode.
			aLabelMode[3].color = Color.white;
			aButtonMode[3].normalSprite = "UI_Button_05_02";
			spriteModeBG.color = new Color(0.07058824f,1f,0.9764706f);

			break;
		}
	}
	
	private void UpdateButton()
	{
		// A hero at max grade has no evolution row, so the button stays off and the cost isn't
		// shown.
		if ( _character.IsMaxHeroGrade() )
		{
			scriptButton.isEnabled = false;	
			return;
		}
		
		int iCost = 0;
		
		if ( _tiCharacterEvolution != null )
		{
			iCost = _tiCharacterEvolution.cost;
		}
		
		// 튜토리얼용 - 비용무료
		if ( PanelTutorialMgr.isRunning && PanelTutorialMgr.currTutorialType == eTutorialType.HeroEvolution1 )
		{
			iCost = 0;
		}
		else if ( PanelTutorialMgr.isRunning && PanelTutorialMgr.currTutorialType == eTutorialType.HeroEvolution2 )
		{
			iCost = 0;
		}
		
		// Zero gets an explicit "0" because the "#,#" format turns zero into an empty string.
		if ( iCost == 0 )
		{
			labelButtonGold.text = "0";
		}
		else if ( iCost > P3GameMgr.Instance.iGold )
		{
			// A cost above current gold is shown in red; 12000 is shown as "12,000".
			labelButtonGold.text = string.Format("[c][FF0000]{0:#,#}[-][/c]", iCost );
		}
		else
		{
			labelButtonGold.text = string.Format("{0:#,#}", iCost );
		}
		
		if ( _currEvolutionMode == eEvolutionMode.Normal )
		{
			scriptButton.normalSprite = "UI_Button_01_Green";
		}
		else
		{
			scriptButton.normalSprite = "UI_Button_01_GreenBlue";
		}
		
		// The button is enabled only when the selection exactly matches the quota.
		if ( _dicSelect.Count == _iMaxSelectCount )
		{
			scriptButton.isEnabled = true;
		}
		else
		{
			scriptButton.isEnabled = false;
		}
	}
	public void Init( PanelMainHeroMgr scriptPanelMainHeroMgr )
	{
		// Must be called before the screen is used, since the other methods read _character and
		// the panel reference set here.
		_scriptPanelMainHeroMgr = scriptPanelMainHeroMgr;
		
		_character = P3GlobalDatas.currSelectedCharacter;
		
		_currEvolutionMode = eEvolutionMode._None;
		
		scriptSortButtonListMgr.Init( eSortObjType.HeroEvolution, gameObject, "OnClicked_SortButton" );

		if ( _character.IsMaxHeroGrade() )
		{
			_tiCharacterEvolution = null;
			_iMaxSelectCount = 0;
		}
		else
		{
			// The row depends on grade and on whether fixed evolution applies; its amount becomes
			// the quota.
			_tiCharacterEvolution = P3TableMgr.Instance.GetTICharacterEvolution( _character.tiCharacter.grade, _character.tiCharacter.CanFixedEvo() );
			_iMaxSelectCount = _tiCharacterEvolution.amount;
		}
		
		_dicSelect.Clear();
		
		// The effect object stays hidden until an evolution finishes.
		scriptMainHeroEvolutionEffectMgr.gameObject.SetActive(false);
		
		// Fixed-evolution heroes open in Fixed mode; all others open in Normal mode.
		if ( _character.tiCharacter.IsFixedEvo() )
		{
			Proc_ModeChange( eEvolutionMode.Fixed );
		}
		else
		{
			Proc_ModeChange( eEvolutionMode.Normal );	
		}
	}
	
	#region Recv Event
	public void RecvEvent( OperationResponse response )
	{
		// The payload in Param1 is read as a protobuf message chosen by the Protocol parameter.
		MemoryStream stream = new MemoryStream((byte[])response.Parameters[(byte)(eMessageParamKey.Param1)] );
 
		switch ( (eResponse)response.Parameters[(byte)(eMessageParamKey.Protocol)] )
		{
		case eResponse.RES_HERO_EVOLUTION :
			ResHeroEvolution res = P3ProtoBufSerializer.Deserialize<ResHeroEvolution>( stream );
			Debug.Log( "RES_HERO_EVOLUTION result =[" + res.result + "]" );
			// Outside the tutorial, a reply for a different hero stops processing, so gold and
			// heroes aren't updated; a material count mismatch is only logged.
			if ( res.result == ResHeroEvolution.ResultCode.SUCCESS )
			{
				if ( PanelTutorialMgr.isRunning == false )
				{
					//---------------------------------------------------------
					// 클라이언트에서 Check
					//-------
					if ( _character.iSN != res.hero_sn ) 
					{
						Debug.Log( "@@@ NRecv ResHeroEvolution. hero_sn error!" );
						break;
					}
					
					if ( _dicSelect.Count != res.material_hero_sn.Count )
					{
						Debug.Log( string.Format("@@@ NRecv ResHeroEvolution. _dicSelect.Count({0}) != res.material_hero_sn.Count({1})", _dicSelect.Count, res.material_hero_sn.Count ) );
					}
				}

				//-------
				// 골드
				int iConsumeGold = P3GameMgr.Instance.iGold - res.current_gold;
				
				P3GameMgr.Instance.iGold = res.current_gold;
				P3GlobalDatas.UpdateGold();

				// The new hero is registered first and then read back from dicCharacters by its
				// serial as a string key.
				P3GameMgr.Instance.NProc_Character( res.new_hero, true );
				
				P3Character newCharacter = P3GameMgr.Instance.dicCharacters[ res.new_hero.sn.ToString() ];

				_bCPMaxLimit = false;
				// _iGainCP is only overwritten when some CP was gained.
				if ( res.gain_cp > 0 )
				{
					_iGainCP = res.gain_cp;
					P3GameMgr.Instance.UpdateCP( res.current_cp );
				}
				
				// The limit flag is set when the table value for the new grade is larger than the
				// CP gained; for example, 100 expected and 60 gained sets it.
				if ( (int)P3Constant.aGAIN_CP_BY_HERO_EVO[(int)newCharacter.tiCharacter.grade] > res.gain_cp )
				{
					_bCPMaxLimit = true;
				}
				
				//-------
				// 진화 모드
				bool bEther = false;
				
				// Ether and Fixed modes are both reported to analytics as ether evolutions.
				if ( _currEvolutionMode == eEvolutionMode.Normal )
				{
					bEther = false;
				}
				else
				{
					bEther = true;
				}

				P3GameMgr.Instance.collectionMgr.CollectHero( newCharacter.iJobIndex );
				
				//-------
				// Flurry
				P3FlurryAnalytics.Instance.HeroEvolve( (int)P3GameMgr.Instance.account.userLevel,
										   (int)_character.tiCharacter.grade,
										   _character.tiCharacter.NSL_name(),
										   iConsumeGold,
										   bEther,
										   newCharacter.tiCharacter.NSL_name() );

				//-------
				// Character
				RemoveSelectedCharacterAndSetNewSelectedCharacter( newCharacter );
				
				HeroEvolutionOkComplete( true );
			}
			else
			{
				string errMsg = string.Empty;
				
				// Codes without a case leave errMsg empty.
				switch ( res.result )
				{
				case ResHeroEvolution.ResultCode.SYSTEM_ERROR:
					errMsg = Util.NSL("알려지지 않은 문제가 발생했습니다."); break;
				case ResHeroEvolution.ResultCode.INVALID_TBL :              
					errMsg = Util.NSL("테이블 데이터 오류입니다."); break;
				case ResHeroEvolution.ResultCode.NOT_ENOUGH_HERO_LEVEL :    
					errMsg = Util.NSL("30레벨 영웅이 아닙니다.");break;
				case ResHeroEvolution.ResultCode.NOT_ENOUGH_GOLD:          
					errMsg = Util.NSL("골드가 부족합니다.");break;
				case ResHeroEvolution.ResultCode.NOT_ENOUGH_GEM:            
					errMsg = Util.NSL("보석이 부족합니다.");break;
				case ResHeroEvolution.ResultCode.INVALID_DEST_HERO:
					errMsg = Util.NSL("진화시킬 영웅의 정보가 틀립니다.");break;	
				case ResHeroEvolution.ResultCode.INVALID_MATERIAL_HERO :	
					errMsg = Util.NSL("재료로 사용할 영웅의 정보가 틀립니다.");break;
				case ResHeroEvolution.ResultCode.NOT_MAX_ENCHANT:
					errMsg = Util.NSL("영웅의 강화 레벨이 최대가 아닙니다.");break;
				case ResHeroEvolution.ResultCode.INVALID_MAX_GRADE :        
					errMsg = Util.NSL("진화시킬 수 없는 영웅입니다.");break;
				case ResHeroEvolution.ResultCode.INVALID_HERO_TYPE :        
					errMsg = Util.NSL("진화시킬 수 없는 영웅입니다.");break;
				case ResHeroEvolution.ResultCode.NOT_ENOUGH_MATERIAL :     
					errMsg = Util.NSL("재료 영웅이 부족합니다.");break;
				case ResHeroEvolution.ResultCode.NOT_ENOUGH_CHARACTER_SLOT:
					errMsg = Util.NSL("영웅 슬롯이 부족합니다."); break;
				}
				
				P3GlobalEventMgr.Instance.ShowNetworkErrorMessage( Util.NSL("영웅 진화 실패"), errMsg );
			}
			break;
		default:
			Debug.Log( "Error : Unknown Protocol[" + response.Parameters[(byte)(eMessageParamKey.Protocol)] + "]");
			break;
		}
	}
	#endregion
	

	

	
	//--------------------------------------------------------------------
	/// client function
	//--------------------------------------------------------------------	
	#region client function
	public void OnClicked_GoEvolution()
	{
		// Checks run in order and stop at the first failure: enchant below +5, no evolution target
		// at grade 6 or above, too few materials, too little gold, then party slot locks.
		if ( _character.iEnchantLevel < 5 )
		{
			_SMMgr.ShowMessage( Util.NSL("영웅 진화 오류!"), Util.NSL("진화할 수 있는 레벨이 아닙니다."), _SMMgr.gameObject, "CloseMessage" );
			return;
		}
		
		if ( _character.tiCharacter.evo_index <= 0 && _character.tiCharacter.grade >= 6 )
		{
			_SMMgr.ShowMessage( Util.NSL("영웅 진화 오류!"), Util.NSL("진화할 수 없는 영웅입니다."), _SMMgr.gameObject, "CloseMessage" );
			return;
		}
		
		
		if ( _dicSelect.Count < _iMaxSelectCount )
		{
			_SMMgr.ShowMessage( Util.NSL("영웅 진화 오류!"), Util.NSL("진화에 필요한 재료 영웅이 부족합니다."), _SMMgr.gameObject, "CloseMessage" );
			return;
		}
		
		if ( P3GameMgr.Instance.iGold < _tiCharacterEvolution.cost )
		{
			_SMMgr.ShowMessage( Util.NSL("영웅 진화 오류!"), Util.NSL("진화에 필요한 골드가 부족합니다."), _SMMgr.gameObject, "CloseMessage" );
			return;
		}
		
		// Rejects the hero if it sits in slot 1 of party index 1 or party index 0, which the
		// messages call the first party and the PVP party.
		if ( P3GameMgr.Instance.partyListMgr.aPartyMgrs[1].aMembers[1] != null && 
			P3GameMgr.Instance.partyListMgr.aPartyMgrs[1].aMembers[1].iSN == _character.iSN )
		{
			_SMMgr.ShowMessage( Util.NSL("알림"), Util.NSL("1번 파티의 첫번째 슬롯 멤버는 진화할 수 없습니다. 파티 멤버를 교체하신 후 다시 시도해주세요"), _SMMgr.gameObject, "CloseMessage" );
			return;
		}

		if ( P3GameMgr.Instance.partyListMgr.aPartyMgrs[0].aMembers[1] != null && 
			P3GameMgr.Instance.partyListMgr.aPartyMgrs[0].aMembers[1].iSN == _character.iSN )
		{
			_SMMgr.ShowMessage( Util.NSL("알림"), Util.NSL("PVP파티의 첫번째 슬롯 멤버는 진화할 수 없습니다. 파티 멤버를 교체하신 후 다시 시도해주세요"), _SMMgr.gameObject, "CloseMessage" );
			return;
		}
		
		
		// Opens the confirmation dialog; OK leads to OnClicked_HeroEvolutionOk and cancel just
		// closes it.
		systemMessagePanelMgr.InitForHeroEvoReady( _character, _dicSelect, _currEvolutionMode, gameObject, "OnClicked_HeroEvolutionOk", "OnClicked_CloseMessage" );
		
	}
	
	private void OnClicked_HeroEvolutionOk()
	{
		// Proceeds only when the dialog actually closes.
		if ( _SMMgr.CloseMessage() == false )
		{
			return;	
		}
		
		if ( P3GlobalDatas.bUseServer )
		{
			// With a server, the rest of the flow continues in RecvEvent when the reply arrives.
			_networkMgr.controller.ReqHeroEvolution( _character.iSN, _dicSelect );
		}
		else
		{
			//----------------------------
			// Client Logic
			
			P3GameMgr.Instance.iGold -= _tiCharacterEvolution.cost;
			P3GlobalDatas.UpdateGold();

			int iEvolveJobIndex = 0;
			// Locally, a hero with an evo_index evolves into that fixed target, and others get a
			// random target.
			if ( _character.tiCharacter.evo_index > 0 )
			{
				iEvolveJobIndex = _character.tiCharacter.evo_index;
			}
			else
			{
				iEvolveJobIndex = P3GameMgr.Instance.GetRandomEvolveHeroIndex( _character );
			}

			P3Character newHeroInfo = P3GameMgr.Instance.SummonNewCharacter( iEvolveJobIndex, true );

			P3GameMgr.Instance.collectionMgr.CollectHero( newHeroInfo.iJobIndex );
			
			//-------
			// Character
			RemoveSelectedCharacterAndSetNewSelectedCharacter( newHeroInfo );

			HeroEvolutionOkComplete( true );
		}
	}
	
	private void HeroEvolutionOkComplete( bool bSucc )
	{
		// _character is already the new hero here, so its animation object is added if missing.
		if ( P3AniObjectMgr.Instance.ContainByTypeIndex(_character) == false )
		{
			P3AniObjectMgr.Instance.AddAniObject( _character );	
		}
		
		scriptMainHeroEvolutionEffectMgr.gameObject.SetActive(true);

		
		// Returns to the Normal layout with empty lists while the effect plays.
		ClearAllListContents();

		if ( goNormalModeRoot.activeSelf == false )
		{
			goNormalModeRoot.SetActive( true );
		}
		
		if ( goEtherModeRoot.activeSelf == true )
		{
			goEtherModeRoot.SetActive( false );
		}

		
		// Input stays blocked until HeroEvolution_ShowResult unblocks it.
		PanelBorderMgr.Instance.BlockInput(true);
		
		// The materials are still in _dicSelect and _listHeros here, because they are only removed
		// after the animation.
		scriptMainHeroEvolutionEffectMgr.ShowHeroEvolutionAni( _character, _scriptPanelMainHeroMgr.scriptHeroInfoMgr, _dicSelect, _listHeros, scriptScrollView );
	}
	
	
	private void OnCompleteHeroEvolutionAni()
	{
		// Delays the result step by a quarter second.
		Invoke( "HeroEvolution_ShowResult", 0.25f );
	}
	
	private void HeroEvolution_ShowResult()
	{
		//-----------------------------
		// 튜토리얼 업데이트
		if ( PanelTutorialMgr.isRunning && PanelTutorialMgr.currTutorialType == eTutorialType.HeroEvolution1 )
		{
			// Marks the matching tutorial step as done and lets the tutorial continue.
			P3TutorialMgr.SetTutorialTypeFlag(eTutorialType.HeroEvolution1);
			PanelTutorialMgr.Instance.CallTutorialContinue();
		}
		else if ( PanelTutorialMgr.isRunning && PanelTutorialMgr.currTutorialType == eTutorialType.HeroEvolution2 )
		{
			P3TutorialMgr.SetTutorialTypeFlag( eTutorialType.HeroEvolution2 );
			PanelTutorialMgr.Instance.CallTutorialContinue();
		}
		//-----------------------------
		
		RemoveMaterialCharacterAndReInit();
		
		// Cancels any other pending Invoke on this component.
		CancelInvoke();
		
		PanelBorderMgr.Instance.BlockInput(false);
		
		P3GlobalEventMgr.Instance.TryUpdateQuestProgress( eQuestReqType.HeroEvolution, 1 , 1);
		
		// Closing this message triggers OnClicked_CloseMessageAndShowDetail, which tells the hero
		// panel to re-initialize.
		_SMMgr.ShowHeroEvoResultMessage( Util.NSL("영웅 진화 완료"), Util.NSL("영웅 진화가 완료되었습니다."), _iGainCP, _bCPMaxLimit, gameObject, "OnClicked_CloseMessageAndShowDetail" );
	}
	
	#endregion	
	
	private void RemoveSelectedCharacterAndSetNewSelectedCharacter( P3Character newSelectedCharacter )
	{
		//---------------------------------------------------------
		// 클라이언트에서 Remove Character
		//-------
		P3GameMgr.Instance.RemoveCharacter( _character.iSN );
		
		if ( P3GlobalDatas.scriptPanelRoomMgr != null )
		{
			P3GlobalDatas.scriptPanelRoomMgr.RemoveRoomCharacter( _character );
			P3GlobalDatas.scriptPanelRoomMgr.ChangePartyStage();
		}

		P3GlobalDatas.UpdateAllParty();
		
		_backupSelectedCharacter = _character;
		
		_character = newSelectedCharacter;
		P3GlobalDatas.currSelectedCharacter = _character;
		//---------------------------------------------------------		
	}
	
	private void RemoveMaterialCharacterAndReInit()
	{
		//---------------------------------------------------------
		// 클라이언트에서 Remove Material Character
		foreach ( P3Character materialCharacter in _dicSelect.Values )
		{
			// Each selected material is removed from game data and from the room view when the
			// room panel exists.
			P3GameMgr.Instance.RemoveCharacter( materialCharacter.iSN );
			
			if ( P3GlobalDatas.scriptPanelRoomMgr != null )
			{
				P3GlobalDatas.scriptPanelRoomMgr.RemoveRoomCharacter( materialCharacter );
			}
		}

		// Clearing the selection after removal stops removed heroes from being referenced again.
		_dicSelect.Clear();
		
		P3GlobalDatas.UpdateAllParty();
		//---------------------------------------------------------
		P3GlobalDatas.currSelectedCharacter = _character;
	}

}
