/*
 * Builds the dialog that turns a hero into the ether hero of the same grade and element. Init
 * looks up the grade's EtherConvert row, returns earlier cards to the pool and enables OK, and
 * each later step may disable it. UpdateBeforeInfo checks convert points, UpdateAfterInfo checks
 * level 30 and enchant 5, and the gold check runs last. Because these checks only ever disable OK,
 * enabling it must come before all of them.
 */
using UnityEngine;
using System.Collections.Generic;

public class SystemMsgHeroConvertMgr : MonoBehaviour
{
	//---------------------------------------------------------------------------------------------
	
	public UILabel				labelTitle;
	
	public GameObject			goBeforeRoot;
	public GameObject			goBeforeHeroCardPos;
	public UILabel				labelBeforeHeroName;
	
	public UILabel				labelNeedCP;
	public UILabel				labelCurrentCP;
	public UILabel				labelCPWarnning;
	
	public GameObject			goAfterRoot;
	public UISprite				spriteAfterBG;
	public GameObject			goAfterHeroCardPos;
	public UILabel				labelAfterHeroName;
	
	public UILabel				labelMessage;
	public UILabel				labelMessage2;
	public UIButton				buttonCancel;
	public UIButton				buttonOk;
	
	public UILabel				labelGold;
	public UILabel				labelGoldWarnning;
	
	private P3Character			_character					= null;
	/// <summary>
	/// EtherConvert row for the hero's grade, supplying convert_point and cost.
	/// </summary>
	private P3TIEtherConvert	_tiEtherConvert				= null;
	
	private List<GameObject>	_listHeroCard				= new List<GameObject>();
	//---------------------------------------------------------------------------------------------
	
	void Awake()
	{
	}
	
	void OnDisable()
	{
		// Only the pooled cards are released on disable; _character and _tiEtherConvert keep their
		// values until the next Init.
		ClearList();
	}
	
	private void ClearList()
	{
		foreach(GameObject obj in _listHeroCard)
		{
			Destroy( obj.GetComponent<UIDragScrollView>());
			P3PrefabMemoryPoolMgr.SetPrefab( P3PrefabMemoryPoolMgr.ePrefabType.HeroCard, obj );
		}
		_listHeroCard.Clear();
	}
	
	//---------------------------------------------------------------------------------------------
	
	public void	Init(P3Character character, MonoBehaviour targetMB, string targetFuncOk, string targetFuncCancel)
	{
		_character				= character;
		// The row must be fetched before UpdateBeforeInfo, which reads its convert_point.
		_tiEtherConvert			= (P3TIEtherConvert)P3TableMgr.Instance.GetData(eTableType.EtherConvert, (int)_character.tiCharacter.grade);
		
		ClearList();
		
		//--------------------------------------
		buttonOk.isEnabled		= true;
		
		labelTitle.text			= Util.NSL("에테르 변환");
		
		UpdateBeforeInfo();
		UpdateAfterInfo();
		
		//--------------------------------------
		buttonCancel.onClick.Clear();
		buttonCancel.onClick.Add( new EventDelegate(targetMB, targetFuncCancel) );
		buttonOk.onClick.Clear();
		buttonOk.onClick.Add( new EventDelegate(targetMB, targetFuncOk) );
		
		//--------------------------------------
		// 골드
		labelGold.text			= Util.GetCommaString(_tiEtherConvert.cost);
		buttonOk.normalSprite	= "UI_Button_01_GreenBlue";
		// Gold equal to the cost passes; anything less turns the amount red and disables OK.
		if( P3GameMgr.Instance.iGold < _tiEtherConvert.cost )
		{
			labelGold.color			= Color.red;
			buttonOk.isEnabled		= false;
			labelGoldWarnning.text	= Util.NSL("골드가 부족합니다.");
		}
		else
		{
			labelGold.color			= Color.white;
			labelGoldWarnning.text	= string.Empty;
		}
	}
	
	/// <summary>
	/// 교환전의 영웅 관련 정보
	/// </summary>
	private void UpdateBeforeInfo()
	{
		GameObject goHeroCard			= P3PrefabMemoryPoolMgr.GetPrefab( P3PrefabMemoryPoolMgr.ePrefabType.HeroCard, goBeforeHeroCardPos.transform);
        goHeroCard.GetComponent<UIHeroCard01Mgr>().Init(_character, false, null, null, false, false, true, true);
        goHeroCard.name					= "BeforeHeroCard";
        // The source card is tracked so ClearList returns it along with the result card.
        _listHeroCard.Add( goHeroCard );
        
        labelBeforeHeroName.text		= P3String.GetCharacterNameOnly(_character);
        
        // 영웅변환권(CP)
		labelNeedCP.text				= _tiEtherConvert.convert_point.ToString();
		labelCurrentCP.text				= string.Format("{0}/{1}",P3GameMgr.Instance.iCP,P3Constant.MAX_CONVERT_POINT);
		// Fewer points than convert_point, such as 40 held against 50 needed, marks the
		// requirement red and disables OK.
		if( P3GameMgr.Instance.iCP < _tiEtherConvert.convert_point )
		{
			labelNeedCP.color				= Color.red;
			buttonOk.isEnabled				= false;
			labelCPWarnning.text			= Util.NSL("에테르 조각이 부족합니다.");
		}
		else
		{
			labelNeedCP.color				= Color.white;
			labelCPWarnning.text			= string.Empty;
		}
	}
	
	/// <summary>
	/// 교환후의 영웅 관련 정보
	/// </summary>
	private void UpdateAfterInfo()
	{
		// 같은 속성의 에테르 영웅 인덱스 찾기
		int iEtherIndex		= 0;
		int iCount			= P3TableMgr.Instance.GetCount( eTableType.Character );
		for(int i=1; i<=iCount; ++i)
		{
			P3TICharacter tiCharacter	= (P3TICharacter)P3TableMgr.Instance.GetData( eTableType.Character, i );
			// The first ether hero (hero_type 3) matching both grade and element is the result; if
			// none matches, iEtherIndex stays 0.
			if( tiCharacter.hero_type == 3 )									// 에테르 타입도
			if( tiCharacter.grade == _character.tiCharacter.grade )			// 현재 에테르 영웅과 같은 등급이며
			if( tiCharacter.element_type == _character.tiCharacter.element_type )	// 현재 에테르 영웅과 같은 속성이면
			{
				iEtherIndex	= i;
				break;
			}
		}
		
		spriteAfterBG.color				= new Color(18.0f/255.0f, 255.0f/255.0f, 249.0f/255.0f);
		
		P3Character character			= new P3Character();
        character.SetNewInfo(iEtherIndex, false);
        
        GameObject goHeroCard			= P3PrefabMemoryPoolMgr.GetPrefab( P3PrefabMemoryPoolMgr.ePrefabType.HeroCard, goAfterHeroCardPos.transform);
        // The result card gets no click target, so it is display only.
        goHeroCard.GetComponent<UIHeroCard01Mgr>().Init(character, false, null, null, false, false, true, true);
        goHeroCard.name					= "AfterHeroCard";
        _listHeroCard.Add( goHeroCard );
        
        labelAfterHeroName.text			= P3String.GetCharacterNameOnly(character);
        
        // The source must be at least level 30 and have enchant level 5 or more.
        bool bCheckLevep				= _character.iLevel >= 30;
        bool bCheckRune					= _character.iEnchantLevel >= 5;
        
        // Each failing requirement is wrapped in red markup. A level 25 hero gets [c][ff0000]
        // before 30 and [-][/c] after it, while a met requirement gets empty strings.
        labelMessage.text				= string.Format(Util.NSL("{0}{1}레벨{2} {3}+{4}강{5} 영웅을 동일 등급, 동일 속성 에테르로 변환시킵니다."),
        										 bCheckLevep?string.Empty:"[c][ff0000]", 30, bCheckLevep?string.Empty:"[-][/c]",
        										 bCheckRune?string.Empty:"[c][ff0000]", 5, bCheckRune?string.Empty:"[-][/c]");
        if( bCheckLevep == false || bCheckRune == false )
        	buttonOk.isEnabled			= false;
        
        labelMessage2.text				= string.Format("({0})", Util.NSL("재료로 사용한 영웅은 사라집니다"));
	}
	
	//---------------------------------------------------------------------------------------------
}
