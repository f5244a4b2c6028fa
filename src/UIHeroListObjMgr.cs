/*
 * Fills one hero row of a list: a hero icon, then either the hero's name, stats and passive skill
 * icons or its secondary skill, plus an action button whose look depends on the button type and
 * the global hero-selection type. Init stores the character, the display mode, the button type and
 * a target object with a method name, copies the current selection type from P3GlobalDatas, and
 * calls UpdateContents, which redraws the row from those fields. A button click writes the row's
 * character, and its party slot index when one is found, into P3GlobalDatas before sending the
 * character to the target method through SendMessage. UpdateElementInfo and UpdateEnchantRate add
 * element-level and success-rate text on top of what UpdateContents drew.
 */
using UnityEngine;

public class UIHeroListObjMgr : MonoBehaviour
{
	/// <summary>
	/// Picks which panel UpdateContents shows: HeroInfo shows name, stats and passive skills, and
	/// HeroSkill shows the skill looked up from the character's iSkillIndex2.
	/// </summary>
	public enum eMode
	{
		HeroInfo	= 0,
		HeroSkill	= 1,
	}

	/// <summary>
	/// _None hides the button; Selected switches to the second button layout and uses
	/// heroSelectType to choose what to show; Detail, Change and Select only pick the icon and
	/// label of the main button.
	/// </summary>
	public enum eButtonType
	{
		_None	= 0,
		Detail	= 1,
		Change	= 2,
		Select	= 3,
		Selected = 4,
		_End	= 5,
	}

	//	Set Attributes.
	public GameObject goHeroIconPosition;
	public UIHeroIconMgr scriptHeroIconMgr;
	public GameObject	goHeroInfoModeRoot;
	public UILabel		labelName;
	public UILabel		labelHP;
	public UILabel		labelATT;
	public UILabel		labelDEF;
	public GameObject	goHeroSkillRoot;
	public UISprite	spriteHeroPropensity;
	public GameObject	goHeroSkillModeRoot;
	public UISprite	spriteSkillIcon;
	public UILabel		labelSkillName;
	public UILabel		labelSkillInfo;

	public GameObject	goElementEnchantRoot;
	public UISprite	spriteElementIcon;
	public UILabel		labelElementEnchant;
	public UISlider	sliderElementExp;


	public GameObject	goButton;
	public UISprite	spriteButton;
	public UISprite	spriteButtonIcon;
	public UILabel		labelButton;

	public GameObject	goButton2;
	public UISprite	spriteButton2Element;
	public UILabel		labelButton2;
	public UILabel		labelEnchantRate;

	public GameObject goSpriteDotLine;

	public eMode mode;
	public eButtonType buttonType;

	public GameObject[] aGoSkillSlotPosition = new GameObject[3];
	public UISkillIconMgr[] aUISkillIconMgr = new UISkillIconMgr[3];

	//	Attributes
	P3Character	_character;
	/// <summary>
	/// Overwritten from P3GlobalDatas.currHeroSelectType in every Init call, so a later change to
	/// the global value has no effect on this row until Init runs again.
	/// </summary>
	public eHeroSelectType heroSelectType  = eHeroSelectType.PartyMember;

	/// <summary>
	/// Receiver and method name for SendMessage on click; when either is missing the click sends
	/// nothing, and UpdateContents hides the button when the target is null.
	/// </summary>
	GameObject _targetObject;
	string _targetFunc;


	// Use this for initialization
	void Awake ()
	{
		// The enchant-rate label starts hidden and is shown only once UpdateEnchantRate runs.
		if(labelEnchantRate.gameObject.activeSelf == true )
		{ 
			labelEnchantRate.gameObject.SetActive(false);
		}
	}
	
	void Reset ()
	{
	}

	void OnClicked_Button()
	{
		// Stored before the message is sent, so the receiver can read the clicked character from
		// P3GlobalDatas; rows redrawn later in PartyMember mode compare their stats against this
		// character.
		P3GlobalDatas.currSelectedCharacter 	= _character;

		//	멤버 슬롯에서 선택된 캐릭터일 경우 인덱스 셋팅.
		if( _character != null && P3GameMgr.Instance.partyListMgr.currentPartyMgr != null )
		{
			int slotIndex = P3GameMgr.Instance.partyListMgr.currentPartyMgr.GetMemberSlotIndex( _character );
			// Only a positive index is stored; 0 or a negative result leaves the previous global
			// slot index in place.
			if( slotIndex > 0 )
			{
				P3GlobalDatas.currSelectedPartyMemberSlotIndex = slotIndex;
			}
		}
		
		if( _targetObject != null && _targetFunc != null )
		{
			// DontRequireReceiver keeps SendMessage from logging an error when no component on the
			// target has the named method.
			_targetObject.SendMessage(_targetFunc, _character, SendMessageOptions.DontRequireReceiver);
		}
	}

	//	Init from Out.
	public void Init(P3Character character, eMode mode, eButtonType buttonType, GameObject targetObject, string targetFunc)
	{
		_character = character;
		this.mode = mode;
		this.buttonType = buttonType;
		this.heroSelectType = P3GlobalDatas.currHeroSelectType;

		_targetObject 	= targetObject;
		_targetFunc		= targetFunc;

		// Redraws at once, so the row is complete as soon as Init returns.
		UpdateContents();
	}
	//	Update Contents
	public void UpdateContents()
	{
		// The hero icon prefab is created under goHeroIconPosition only the first time, then
		// reused and re-initialised on every later call.
		if(scriptHeroIconMgr == null)
		{
			scriptHeroIconMgr = Util.AddPrefabsObject("UI/prefHeroIcon", goHeroIconPosition.transform).GetComponent<UIHeroIconMgr>();
		}
		scriptHeroIconMgr.Init(_character, true, null, null, false, false, true, true, false);

		// Each branch switches on its own root and switches off the other one, so only one mode
		// panel is visible at a time.
		if( mode == eMode.HeroInfo )
		{
			if(goHeroInfoModeRoot.activeSelf == false )			goHeroInfoModeRoot.SetActive(true);
			if(goHeroSkillModeRoot.activeSelf == true )			goHeroSkillModeRoot.SetActive(false);

			labelName.text		= P3String.GetCharacterName(_character);
			labelATT.text		= P3String.GetCharacterCombatStatString(_character, eCombatStatType.Attack);
			labelDEF.text		= P3String.GetCharacterCombatStatString(_character, eCombatStatType.Defense);
			labelHP.text		= P3String.GetCharacterCombatStatString(_character, eCombatStatType.HP);

			for(int i = 1; i <= 2; i++) //	매직 패시브만 표시...
			{
				// Only slots 1 and 2 are filled; a slot without a position object is skipped, and
				// slot 0 is never created here.
				if(aGoSkillSlotPosition[i] == null ) continue;

				// The skill icon prefab is created once per slot and given a DragEventSender;
				// later calls only re-initialise it with the character's skill at the same index.
				if( aUISkillIconMgr[i] == null )
				{
					GameObject go = Util.AddPrefabsObject("UI/prefSkillIcon", aGoSkillSlotPosition[i].transform);
					aUISkillIconMgr[i] = go.GetComponent<UISkillIconMgr>();
					go.AddComponent<DragEventSender>();
				}
				aUISkillIconMgr[i].Init(i, _character.aSkill[i], true, null, null);
			}

			// A propensity type of 0 or less hides the icon instead of showing a sprite for it.
			if( _character.tiCharacter.propensity_type > 0 )
			{
				spriteHeroPropensity.enabled 	= true;
				spriteHeroPropensity.spriteName	= P3String.GetHeroPropensityIconFileName(_character.tiCharacter.propensity_type, false);
			}
			else
			{
				spriteHeroPropensity.enabled	= false;
			}
		}
		else // Skill
		{
			if(goHeroInfoModeRoot.activeSelf == true )			goHeroInfoModeRoot.SetActive(false);
			if(goHeroSkillModeRoot.activeSelf == false )		goHeroSkillModeRoot.SetActive(true);

			// The table lookup is cast straight to P3TISkill, so iSkillIndex2 has to be a key of
			// the skill table.
			P3TISkill tiSkill = (P3TISkill)P3TableMgr.Instance.GetData(eTableType.Skill, _character.iSkillIndex2);
			spriteSkillIcon.spriteName	= P3String.GetSkillIconFileName(tiSkill.index);
			labelSkillName.text			= tiSkill.NSL_name();
			labelSkillInfo.text			= tiSkill.NSL_comment();
		}

		// Hidden on every redraw; only the ElementLevelUp case of the Selected button shows it
		// again.
		goElementEnchantRoot.SetActive(false);


		//	Update Button
		if( buttonType == eButtonType._None || _targetObject == null ) //	버튼 타입을 넣어주지 안았거나 타겟 오브젝트가 없으면 - 버튼 종류에 대해 NULL 버튼으로 비활성.
		{
			if(goButton.activeSelf == true )	goButton.SetActive(false);
		}
		else //	Not null Button Type
		{
			// Switched on here for every non-null type, but the Selected branch switches it off
			// again and uses goButton2 instead.
			if(goButton.activeSelf == false )	goButton.SetActive(true);

			//	현재 영웅 일때.
			if( buttonType == eButtonType.Selected )
			{
				//	버튼 2 타입으로 .
				if(goButton2.activeSelf == false )				goButton2.SetActive(true);
				if(goButton.activeSelf == true )				goButton.SetActive(false);
				if(goSpriteDotLine.activeSelf == true )			goSpriteDotLine.SetActive(false);
				if(goHeroSkillRoot.activeSelf == false )		goHeroSkillRoot.SetActive(true);

				// Selected rows draw name and stats in white, while other rows draw stats in gray.
				labelName.color				= Color.white;
				labelATT.color				= Color.white;
				labelDEF.color				= Color.white;
				labelHP.color				= Color.white;

				// Starts from goButton2 and goHeroSkillRoot shown, then each selection type hides
				// what it doesn't need; PartyMember and the other selection types end with
				// goButton2 hidden, and only SkillTransfer keeps it with a label and no element
				// sprite.
				switch(heroSelectType)
				{
				case eHeroSelectType.Enchant:

					if( goButton2.activeSelf == true )				goButton2.SetActive(false);
					if( goHeroSkillRoot.activeSelf == true )		goHeroSkillRoot.SetActive(false);
				
					// Appends the next enchant level after the name in NGUI blue colour markup.
					// With iEnchantLevel 2 it appends "▶[0000FF]+3[-]"; with 0 it appends "
					// +0▶[0000FF]+1[-]", writing the current level out too.
					if( _character.iEnchantLevel > 0 )
						labelName.text				+= string.Format("▶[0000FF]+{0}[-]", _character.iEnchantLevel+1 );
					else
						labelName.text				+= string.Format(" +{0}▶[0000FF]+{1}[-]", _character.iEnchantLevel, _character.iEnchantLevel+1 );

					// Replaces the plain stat strings written in HeroInfo mode with the enchant
					// level-up versions.
					labelATT.text				= P3String.GetCharacterCombatStatStringForEnchantLevelUp(_character, eCombatStatType.Attack, false);
					labelDEF.text				= P3String.GetCharacterCombatStatStringForEnchantLevelUp(_character, eCombatStatType.Defense, false);
					labelHP.text				= P3String.GetCharacterCombatStatStringForEnchantLevelUp(_character, eCombatStatType.HP, false);
					break;
				case eHeroSelectType.Evoluation:
					if( goButton2.activeSelf == true )				goButton2.SetActive(false);
					break;
				case eHeroSelectType.ElementLevelUp:
					if( goButton2.activeSelf == true )				goButton2.SetActive(false);
					if( goElementEnchantRoot.activeSelf == false )	goElementEnchantRoot.SetActive(true);

					// Called after the root is activated, because UpdateElementInfo returns at
					// once while the root is inactive.
					UpdateElementInfo();
					break;
				case eHeroSelectType.SkillTransfer:
					if(spriteButton2Element.gameObject.activeSelf == true )	spriteButton2Element.gameObject.SetActive(false);
					labelButton2.text			= Util.NSL("스킬\n전승", string.Empty);
					break;
				case eHeroSelectType.PartyMember:
					if(spriteButton2Element.gameObject.activeSelf == true )	spriteButton2Element.gameObject.SetActive(false);
					labelButton2.text			= Util.NSL("현재\n영웅", string.Empty);
					if( goButton2.activeSelf == true )				goButton2.SetActive(false);
					break;
				}
			}
			//	타겟이 있을 경우 표시 타입 버튼 설정.
			else //	현재 영웅이 아니면
			{
				// Non-selected rows use the main button and the dotted line, never goButton2.
				if(goButton.activeSelf == false )			goButton.SetActive(true);
				if(goButton2.activeSelf == true )			goButton2.SetActive(false);

				if(goSpriteDotLine.activeSelf == false )	goSpriteDotLine.SetActive(true);

				labelATT.color				= Color.gray;
				labelDEF.color				= Color.gray;
				labelHP.color				= Color.gray;

				// Detail, Change and Select each set the icon sprite, resize it with
				// MakePixelPerfect and set the label; other values leave them unchanged.
				switch(buttonType)
				{
				case eButtonType.Detail:
					spriteButtonIcon.spriteName	= "UI_Question01";
					spriteButtonIcon.MakePixelPerfect();
					labelButton.text			= Util.NSL("상세보기", string.Empty);
					break;
				case eButtonType.Change:
					spriteButtonIcon.spriteName	= "UI_Change02";
					spriteButtonIcon.MakePixelPerfect();
					labelButton.text			= Util.NSL("교체", string.Empty);
					break;
				case eButtonType.Select:
					spriteButtonIcon.spriteName	= "UI_Arrow01";
					spriteButtonIcon.MakePixelPerfect();
					labelButton.text			= Util.NSL("선택", string.Empty);
					break;
				}

				// Only PartyMember changes the stat text here; the other listed types keep the
				// plain strings written earlier in HeroInfo mode.
				switch(heroSelectType)
				{
				case eHeroSelectType.Enchant:
					break;
				case eHeroSelectType.ElementLevelUp:
					break;
				case eHeroSelectType.SkillTransfer:
					break;
				case eHeroSelectType.PartyMember:
					// Compares this hero with the character last stored in
					// P3GlobalDatas.currSelectedCharacter, which OnClicked_Button overwrites.
					labelATT.text				= P3String.GetCharacterCombatStatCompareString(_character, P3GlobalDatas.currSelectedCharacter, eCombatStatType.Attack);
					labelDEF.text				= P3String.GetCharacterCombatStatCompareString(_character, P3GlobalDatas.currSelectedCharacter, eCombatStatType.Defense);
					labelHP.text				= P3String.GetCharacterCombatStatCompareString(_character, P3GlobalDatas.currSelectedCharacter, eCombatStatType.HP);
					break;
				}
			}
		}
	}

	public void UpdateElementInfo()
	{
		// Returns unless the element root is active, which UpdateContents arranges only for a
		// Selected row in ElementLevelUp mode.
		if( !goElementEnchantRoot.activeSelf ) return;

		spriteElementIcon.spriteName	= P3String.GetElementIconFileName((eElement)Util.Decrypt(_character.tiCharacter.element_type));
		// Shows the current element level and the next one, e.g. level 3 gives "x3" then "x4" in
		// blue.
		labelElementEnchant.text	= string.Format(Util.NSL("x{0}▶[0000FF]x{1}[-]", string.Empty), _character.iElementLevel, _character.iElementLevel + 1);
		
		// Experience is divided by 100 to give the slider value, so an iElementExp of 45 fills the
		// slider to 0.45.
		sliderElementExp.value		= _character.iElementExp / 100f;
	}

	public void UpdateEnchantRate(P3Character sourceCharacter)
	{
		// A null source leaves the label as it was, hidden if it was never shown.
		if(sourceCharacter == null ) return;

		if( labelEnchantRate.gameObject.activeSelf == false ) labelEnchantRate.gameObject.SetActive(true);

		int msgIndex = 0;
		bool bAttributeTypePenalty = false;
		// msgIndex and bAttributeTypePenalty are filled by GetEvolutionRate along with the
		// returned rate.
		int maxProb = sourceCharacter.GetEvolutionRate( _character, ref msgIndex, ref bAttributeTypePenalty);
		string msg = "";
		// Each rate is divided by 10000 and printed with two decimals as a percent, e.g. a maxProb
		// of 755000 shows "75.50%"; the penalty text is inserted only when bAttributeTypePenalty
		// is true.
		msg = string.Format (Util.NSL ("성공확률 {0:F2}% ( {1:F2}%{2} + {3:F2}% )", string.Empty), (maxProb/10000.0f), (msgIndex/10000.0f), (bAttributeTypePenalty) ? Util.NSL("(속성페널티50%)", string.Empty) : "" , ((int)sourceCharacter.iEnchantAddRate)/10000.0f);


		labelEnchantRate.text = msg;
	}
}
