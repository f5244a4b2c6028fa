/*
 * Drives the dialog that converts an ether hero into another ether hero of the same grade but a
 * different element. Init clears earlier state, draws the source card, fills a grid with one
 * pooled card per candidate and wires OK/Cancel to the caller. Clicking a candidate calls
 * OnClicked_Selected, which records the choice and reruns UpdateButtons. OK is enabled only when a
 * candidate is selected, at least one conversion ticket is held and gold covers the grade's cost.
 * Every pooled card goes into _listHeroCard so Reset can return it.
 */
using UnityEngine;
using System.Collections.Generic;

public class SystemMsgEtherElementConvertMgr : MonoBehaviour
{
	//---------------------------------------------------------------------------------------------
	
	public UILabel				labelTitle;
	
	public GameObject			goBeforeRoot;
	public GameObject			goBeforeHeroCardPos;
	public UILabel				labelBeforeHeroName;
	
	public UILabel				labelNeedEtherConvertTicket;
	public UILabel				labelCurrentEtherConvertTicket;
	public UILabel				labelEtherConvertTicketWarnning;
	
	public GameObject			goAfterRoot;
	public UISprite				spriteAfterBG;
	public GameObject			goAfterHeroCardPos;
	public UIGrid				gridAfterHeroCard;
	public UILabel				labelAfterHeroName;
	
	public UILabel				labelMessage;
	public UILabel				labelMessage2;
	public UIButton				buttonCancel;
	public UIButton				buttonOk;
	
	public UILabel				labelGold;
	public UILabel				labelGoldWarnning;
	
	/// <summary>
	/// Hero being converted; its grade and element drive both the candidate filter and the gold
	/// cost.
	/// </summary>
	private P3Character			_character					= null;
	/// <summary>
	/// Card of the chosen target; null means nothing is selected, which keeps OK disabled.
	/// </summary>
	private UIHeroCard01Mgr		_selectedUIHeroCard01Mgr	= null;
	/// <summary>
	/// Pooled cards in use, source and candidates alike, kept so ClearList can hand them back.
	/// </summary>
	private List<GameObject>	_listHeroCard				= new List<GameObject>();
	
	//---------------------------------------------------------------------------------------------
	
	void Awake()
	{
	}
	
	void OnDisable()
	{
		Reset();
	}
	
	/// <summary>
	/// 데이터가 변경되면 UI에 올라와있는 모든것을 다 지워주어야 한다.
	/// </summary>
	private void Reset()
	{
		_character					= null;
		_selectedUIHeroCard01Mgr	= null;
		ClearList();
	}
	
	private void ClearList()
	{
		foreach(GameObject obj in _listHeroCard)
		{
			// Any drag-scroll component is stripped before the card goes back to the pool.
			Destroy( obj.GetComponent<UIDragScrollView>());
			P3PrefabMemoryPoolMgr.SetPrefab( P3PrefabMemoryPoolMgr.ePrefabType.HeroCard, obj );
		}
		_listHeroCard.Clear();
	}
	
	//---------------------------------------------------------------------------------------------
	
	public void	Init(P3Character character, MonoBehaviour targetMB, string targetFuncOk, string targetFuncCancel)
	{
		// Reset runs first so cards and selection from a previous Init are released. With no
		// selection, UpdateButtons below leaves OK disabled.
		Reset();
		
		_character				= character;
		
		//--------------------------------------
		labelTitle.text			= Util.NSL("속성 변환");
		
		UpdateBeforeInfo();
		UpdateAfterInfo();
		
		//--------------------------------------
		buttonCancel.onClick.Clear();
		buttonCancel.onClick.Add( new EventDelegate(targetMB, targetFuncCancel) );
		buttonOk.onClick.Clear();
		buttonOk.onClick.Add( new EventDelegate(targetMB, targetFuncOk) );
		buttonOk.normalSprite	= "UI_Button_01_GreenBlue";
		
		UpdateButtons();
	}
	
	/// <summary>
	/// 교환전의 영웅 관련 정보
	/// </summary>
	private void UpdateBeforeInfo()
	{
		GameObject goHeroCard			= P3PrefabMemoryPoolMgr.GetPrefab( P3PrefabMemoryPoolMgr.ePrefabType.HeroCard, goBeforeHeroCardPos.transform);
        goHeroCard.GetComponent<UIHeroCard01Mgr>().Init(_character, false, null, null, false, false, true, true);
        goHeroCard.name					= "BeforeHeroCard";
        _listHeroCard.Add( goHeroCard );
        
        labelBeforeHeroName.text		= P3String.GetCharacterNameOnly(_character);
	}
	
	/// <summary>
	/// 교환후의 영웅 관련 정보 (사용자가 교환후의 영웅 속성을 선택하도록 그리드형식의 뷰를 제공해야한다.)
	/// </summary>
	private void UpdateAfterInfo()
	{
		List<P3TICharacter> listTemp	= new List<P3TICharacter>();
		// Character table rows are read by index from 1 to the count inclusive.
		int iCount						= P3TableMgr.Instance.GetCount( eTableType.Character );
		for(int i=1; i<=iCount; ++i)
		{
			P3TICharacter tiCharacter	= (P3TICharacter)P3TableMgr.Instance.GetData( eTableType.Character, i );
			// A candidate must be ether type (hero_type 3), share the source's grade and differ in
			// element. For example, a grade 4 source of element 2 lists every grade 4 ether whose
			// element is not 2.
			if( tiCharacter.hero_type == 3 )									// 에테르 타입도
			if( tiCharacter.grade == _character.tiCharacter.grade )			// 현재 에테르 영웅과 같은 등급이며
			if( tiCharacter.element_type != _character.tiCharacter.element_type )	// 현재 에테르 영웅과 속성이 다른 에테르 영웅이다.
			{
				listTemp.Add( tiCharacter );
			}
		}
		
		spriteAfterBG.color				= new Color(18.0f/255.0f, 255.0f/255.0f, 249.0f/255.0f);
		
		for(int i=0; i<listTemp.Count; ++i)
		{
			P3TICharacter tiCharacter	= listTemp[i];
			
			P3Character character		= new P3Character();
			character.SetNewInfo(tiCharacter.index, false, false);
			
			GameObject goHeroCard		= P3PrefabMemoryPoolMgr.GetPrefab( P3PrefabMemoryPoolMgr.ePrefabType.HeroCard, goAfterHeroCardPos.transform);
	        // The callback is given by name, so renaming OnClicked_Selected would break selection
	        // without a compile error.
	        goHeroCard.GetComponent<UIHeroCard01Mgr>().Init(character, false, gameObject, "OnClicked_Selected", true);
	        // D02 pads the position, so the fourth candidate becomes AfterHeroCard03.
	        goHeroCard.name				= string.Format("AfterHeroCard{0:D02}", i);
	        _listHeroCard.Add( goHeroCard );
		}
		
		// Reposition lays the new cards out in the grid once all of them are parented.
		gridAfterHeroCard.Reposition();
		
		labelAfterHeroName.text			= string.Empty;
		labelMessage.text				= Util.NSL("에테르를 같은 등급의 다른 속성 에테르로 변환시킵니다.");
	}
	
	private void UpdateButtons()
	{
		// 대상 카드를 선택했는가?
		bool bSelected					= false;
		if( _selectedUIHeroCard01Mgr != null )
		{
			bSelected					= true;
			labelMessage2.text			= string.Format("({0})", Util.NSL("재료로 사용한 에테르는 사라집니다"));
		}
		else
		{
			bSelected					= false;
			labelMessage2.text			= string.Format("[c][ff0000]{0}[-][/c]", Util.NSL("변환될 속성을 선택해주세요."));
		}
		
		// 속성변환권이 충분한가?
		bool bCardEnough				= false;
		// Exactly one ticket is needed, and the current count is shown as held/maximum.
		labelNeedEtherConvertTicket.text= string.Format("{0}", 1);
		labelCurrentEtherConvertTicket.text	= string.Format("{0}/{1}",P3GameMgr.Instance.iChangeEtherTicket,P3Constant.MAX_CHANGE_EHTER_TICKET_COUNT);
		if( P3GameMgr.Instance.iChangeEtherTicket >= 1 )
		{
			bCardEnough					= true;
			labelNeedEtherConvertTicket.color = Color.white;
			labelEtherConvertTicketWarnning.text = string.Empty;
		}
		else
		{
			bCardEnough					= false;
			labelNeedEtherConvertTicket.color = Color.red;
			labelEtherConvertTicketWarnning.text = Util.NSL("에테르 속성 변환권이 부족합니다.");
		}
		
		// 골드를 충분히 보유하고 있는가?
		bool bGoldEnough				= false;
		// The cost table is indexed by grade, so a grade 5 source costs aCHANGE_ETHER_COST[5].
		// Gold exactly equal to the cost is enough.
		int iNeedGold					= P3Constant.aCHANGE_ETHER_COST[(int)_character.tiCharacter.grade];
		if( P3GameMgr.Instance.iGold >= iNeedGold )
		{
			bGoldEnough					= true;
			labelGold.text				= Util.GetCommaString(iNeedGold);
			labelGoldWarnning.text		= string.Empty;
		}
		else
		{
			bGoldEnough					= false;
			labelGold.text				= string.Format("[c][ff0000]{0}[-][/c]", Util.GetCommaString(iNeedGold));
			labelGoldWarnning.text		= Util.NSL("골드가 부족합니다.");
		}
		
		// 조건에 따라서 버튼 활성화
		if( bSelected && bCardEnough && bGoldEnough )
		{
			// All three checks must pass; any single failure leaves OK disabled while the labels
			// above still update.
			buttonOk.isEnabled			= true;
		}
		else
		{
			buttonOk.isEnabled			= false;
		}
	}
	
	//---------------------------------------------------------------------------------------------
	
	private void OnClicked_Selected( UIHeroCard01Mgr selectUIHeroCardMgr )
	{
		// 선택되었던것을 선택 해제
		if( _selectedUIHeroCard01Mgr != null )
		{
			// Only the previous card's mark is updated here: it stays checked when the same card
			// is clicked again and is cleared otherwise. The clicked card then becomes the
			// selection.
			_selectedUIHeroCard01Mgr.UpdateCheckMark( _selectedUIHeroCard01Mgr == selectUIHeroCardMgr );
		}
		
		// 새로 선택
		_selectedUIHeroCard01Mgr	= selectUIHeroCardMgr;
		
		// 새로 선택된것의 정보로 출력 부분 업데이트
		P3Character character		= _selectedUIHeroCard01Mgr.GetCharacter();
		labelAfterHeroName.text		= P3String.GetCharacterNameOnly(character);
		
		//EtherElementConvert
		P3GlobalDatas.currChangeEtherElementTargetType = (eElement)(int)character.tiCharacter.element_type;
		// The chosen element is left in P3GlobalDatas, and the button state is recomputed now that
		// a selection exists.
		UpdateButtons();
	}
}
