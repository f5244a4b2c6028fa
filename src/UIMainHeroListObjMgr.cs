/// <summary>
/// Fills one row of a hero list. It always shows a hero card, then either the hero's name, stats,
/// two skill icons and propensity icon (HeroInfo mode) or one skill's icon, name and description
/// (HeroSkill mode). It then sets up the action buttons from the button type and the hero-select
/// type. Init stores the character, the callback target and its method names, and copies the select
/// type from P3GlobalDatas before Reset and UpdateContents redraw the row. UpdateHeroEquipInfo,
/// UpdateElementInfo and UpdateEnchantRate redraw parts that Reset or UpdateContents hide, so they
/// only show when called after Init. Button clicks go back to the stored target through
/// SendMessage, and left or right swipes show or hide the slide buttons.
/// </summary>
public class UIMainHeroListObjMgr : cUIScrollListBase {

	// obj set
	
	public enum eMode
	{
		HeroInfo = 0,			// from cUIMainHeroInfoLilstMgr
		HeroSkill = 1,			// from cUIMainHeroSkillTransferListMgr
	}
	public UnityEngine.GameObject      goHeroIconPosition;
	public UIHeroCard01Mgr             scriptUIHeroCard01Mgr;
	
	public UnityEngine.GameObject      goHeroInfoModeRoot;
	public UISprite                    spriteHeroPropensity;
	/// <summary>
	/// Three skill slots, but UpdateContents fills only indexes 1 and 2; index 0 is never touched
	/// here.
	/// </summary>
	public UnityEngine.GameObject[]    aGoSkillSlotPosition = new UnityEngine.GameObject[3];
	public UISkillIconMgr[]			   aUISkillIconMgr = new UISkillIconMgr[3];	// 공격, 스킬 1, 스킬 2
	public UILabel                     labelName;
	public UnityEngine.GameObject      goHeroStatRoot;
	public UILabel                     labelHP;
	public UILabel                     labelATT;
	public UILabel                     labelDEF;
	
	public UnityEngine.GameObject      goHeroSkillRoot;
	
	public UnityEngine.GameObject      goHeroEquipRoot;
	/// <summary>
	/// Six equipment slots, but UpdateHeroEquipInfo uses only indexes 1 to 5.
	/// </summary>
	public UnityEngine.GameObject[]    aGoEquipSlotPosition = new UnityEngine.GameObject[6];
	public UIItemIconMgr[]             aUIItemIconMgr = new UIItemIconMgr[6];	

	public UnityEngine.GameObject      goHeroSkillModeRoot;
	public UISprite                    spriteSkillIcon;
	public UILabel                     labelSkillName;
	public UILabel                     labelSkillInfo;	
	
	// element
	public UnityEngine.GameObject      goElementEnchantRoot;
	public UISprite                    spriteElementIcon;
	public UILabel                     labelElementEnchant;
	public UISlider                    sliderElementExp;
	
	public UnityEngine.GameObject      goButton;
	public UISprite                    spriteButton;
	public UISprite                    spriteButtonIcon;
	public UILabel                     labelButton;

	public UnityEngine.GameObject      goButton2;
	public UISprite                    spriteButton2Element;
	public UILabel                     labelButton2;	
	
	public enum eButtonType
	{
		_None,
		Detail,
		Change,
		Select,
		Selected,
		
		_End
	}	
	public  eButtonType                buttonType;
	public  UILabel         labelEnchantRate;
	public UnityEngine.GameObject      goSpriteDotLine;
	
	/// <summary>
	/// Overwritten on every Init from P3GlobalDatas.currHeroSelectType, so the inspector value only
	/// holds until the first Init.
	/// </summary>
	public eHeroSelectType             heroSelectType = eHeroSelectType.PartyMember;
	
	// slide buttons
	public UnityEngine.GameObject      goButtonSlideRoot;
	
	public  eMode                      mode = eMode.HeroInfo;
	
	// private
	private P3Character _character;
	/// <summary>
	/// Receiver of the SendMessage calls; when it is null, UpdateContents hides the main button and
	/// the click handlers send nothing.
	/// </summary>
	private UnityEngine.GameObject _targetObject;
	private string _targetFuncHeroDetail;
	private string _targetFuncHeroUnsummon;
	/// <summary>
	/// Tracks whether the slide buttons are shown, so a repeated swipe in the same direction does
	/// not toggle them again or replay the sound.
	/// </summary>
	private bool _bSlideButtonEnable = false;
	
	// monobehaviour
	private void Awake()
	{
		// Reset reads labelEnchantRate, goButtonSlideRoot and goHeroEquipRoot, so all three must
		// be assigned before this object wakes.
		Reset();
	}
	
	// method
	private void Reset()
	{
		if(labelEnchantRate.gameObject.activeSelf == true)
		{
			labelEnchantRate.gameObject.SetActive(false);
		}
		
		if(goButtonSlideRoot.activeSelf == true)
		{
			goButtonSlideRoot.SetActive(false);
		}
		_bSlideButtonEnable = false;
		
		if(goHeroEquipRoot.activeSelf == true )
		{
			goHeroEquipRoot.SetActive(false);
		}
	}
	
	/// <summary>
	/// NGUI calls this with true on touch down and false on release; only the release is handled,
	/// using the total drag of the current touch.
	/// </summary>
	private void OnPress(bool bPress)
	{
		if(bPress == true)
		{
		}
		else
		{
			// Rows built without an unsummon callback ignore swipes completely.
			if(_targetFuncHeroUnsummon == null)
				return ;
			
			// press - release
			// check delta..
			if(UICamera.currentTouch.totalDelta.x < -50f)
			{
				// A drag of more than 50 units to the left shows the slide buttons in place of the
				// main button; a drag between -50 and 50 changes nothing.
				if(_bSlideButtonEnable == false)
				{
					_bSlideButtonEnable = true;				
					
					if(goButtonSlideRoot.activeSelf == false)
					{
						goButtonSlideRoot.SetActive(true);
					}

					if(goButton.activeSelf == true)
					{
						goButton.SetActive(false);
					}
					
					// The sound plays only when the state actually changes, because of the flag
					// check above.
					P3SoundPlayer.Touch01();
				}
			}
			else if (UICamera.currentTouch.totalDelta.x > 50f)
			{
				// A drag of more than 50 units to the right undoes the left swipe and shows the
				// main button again.
				if(_bSlideButtonEnable == true)
				{
					_bSlideButtonEnable = false;
					
					if(goButtonSlideRoot.activeSelf == true)
					{
						goButtonSlideRoot.SetActive(false);
					}
					
					if(goButton.activeSelf == false)
					{
						goButton.SetActive(true);
					}
					
					P3SoundPlayer.Touch01();
				}
			}
		}
	}
	
	/// <summary>
	/// Before sending the detail request, records which party slot holds this hero, so the receiver
	/// can read it from P3GlobalDatas.
	/// </summary>
	private void OnClicked_Button()
	{
		// 파티에 속한 영웅인지 체크
		if(_character != null)
		{
			if(P3GameMgr.Instance.partyListMgr.currentPartyMgr != null)
			{
				int iPartySlotIndex = P3GameMgr.Instance.partyListMgr.currentPartyMgr.GetMemberSlotIndex(_character);
				// Only a slot index above 0 is stored; otherwise the earlier value of
				// currSelectedPartyMemberSlotIndex stays as it was.
				if(iPartySlotIndex > 0)
				{
					P3GlobalDatas.currSelectedPartyMemberSlotIndex = iPartySlotIndex;									
				}
			}
		}
		
		// DontRequireReceiver means a target with no method of that name is silently skipped.
		if(_targetObject != null && _targetFuncHeroDetail != null)
		{
			// 파티 설정창에서는 항상 상세보기..
			
			_targetObject.SendMessage(_targetFuncHeroDetail, _character, UnityEngine.SendMessageOptions.DontRequireReceiver);
		}
	}	

	private void OnClicked_Unsummon()
	{
		// Set before the message is sent, so the receiver can read the character from
		// P3GlobalDatas as well as from the argument.
		P3GlobalDatas.currSelectedCharacter = _character;
		
		if(_targetObject != null && _targetFuncHeroUnsummon != null)
		{			
			_targetObject.SendMessage(_targetFuncHeroUnsummon, _character, UnityEngine.SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public void Init(P3Character character, eMode mode,
		eButtonType buttonType,	
		UnityEngine.GameObject targetObject = null, 
		string targetFuncHeroDetail = null, string targetFuncHeroUnsummon = null)
	{
		_character = character;
		this.mode = mode;
		this.buttonType = buttonType;
		// The select type is read once here; changing the global afterwards has no effect until
		// the next Init.
		this.heroSelectType = P3GlobalDatas.currHeroSelectType;
		_targetObject = targetObject;
		_targetFuncHeroDetail = targetFuncHeroDetail;
		_targetFuncHeroUnsummon = targetFuncHeroUnsummon;
		
		// Reset must run before UpdateContents so that the enchant rate label, slide buttons and
		// equipment area start hidden for each new character.
		Reset();
		
		UpdateContents();
	}
	
	/// <summary>
	/// Redraws the row from _character, mode, buttonType and heroSelectType. The order matters: the
	/// mode section first sets labelName and the stats, the button section may add to or replace
	/// them, and the hero_type check at the end has the last word on the skill and stat roots.
	/// </summary>
	public void UpdateContents()
	{
		///////////////////////////
		// hero icon
		//
		if(scriptUIHeroCard01Mgr == null)
		{
			// The hero card is created only once, under goHeroIconPosition, and is then reused on
			// each redraw.
			UnityEngine.GameObject prefabObj = Util.AddPrefabsObject("UI/prefHeroCard01", goHeroIconPosition.transform);
			scriptUIHeroCard01Mgr = prefabObj.GetComponent<UIHeroCard01Mgr>();
			// draggable panel이 drag를 가로챌 방법이 없음..
			// 클릭 하면 캐릭터 상세 정보..
			if(scriptUIHeroCard01Mgr.gameObject.GetComponent<DragEventSender>() == null)
			{
				// The check keeps a second DragEventSender from being added if the prefab already
				// has one.
				scriptUIHeroCard01Mgr.gameObject.AddComponent<DragEventSender>();
			}
		}

		scriptUIHeroCard01Mgr.Init(_character, true);
		
		///////////////////////////
		// mode
		//
		if(mode == eMode.HeroInfo)
		{
			// 영웅 정보 변경
			
			if(goHeroInfoModeRoot.activeSelf == false)
			{
				goHeroInfoModeRoot.SetActive(true);
			}
			
			if(goHeroSkillModeRoot.activeSelf == true)
			{
				goHeroSkillModeRoot.SetActive(false);
			}
			
			///////////////////////////
			// character tb_hero.NSL_name()
			//
			labelName.text = P3String.GetCharacterName(_character);
			
			///////////////////////////
			// character combat stat 
			//			
			labelATT.text = P3String.GetCharacterCombatStatString(_character, eCombatStatType.Attack);
			labelDEF.text = P3String.GetCharacterCombatStatString(_character, eCombatStatType.Defense);
			labelHP.text = P3String.GetCharacterCombatStatString(_character, eCombatStatType.HP);
			
			///////////////////////////
			// skill
			//
			for(int i=1 ; i<=2 ; i++)
			{
				// Only skill slots 1 and 2 are filled; a slot with no position object is skipped,
				// and its icon is never created.
				if(aGoSkillSlotPosition[i] == null)
				{
					continue ;
				}
				
				if(aUISkillIconMgr[i] == null)
				{
					UnityEngine.GameObject prefabObj = Util.AddPrefabsObject("UI/prefSkillIcon", aGoSkillSlotPosition[i].transform);
					aUISkillIconMgr[i] = prefabObj.GetComponent<UISkillIconMgr>();
					
					// draggable panel이 drag를 가로챌 방법이 없음..
					// 클릭 하면 캐릭터 상세 정보..
					prefabObj.AddComponent<DragEventSender>();
				}
				
				// The slot number i is also the index into the character's skill array, so slot 1
				// shows aSkill[1].
				aUISkillIconMgr[i].Init(i, _character.aSkill[i], true);
			}
			
			///////////////////////////
			// hero propensity(성향)
			//
			if(_character.tiCharacter.propensity_type > 0)
			{
				// A propensity type above 0 shows its icon; 0 or below hides the sprite.
				spriteHeroPropensity.enabled = true;			
				spriteHeroPropensity.spriteName = P3String.GetHeroPropensityIconFileName(_character.tiCharacter.propensity_type, true);
			}
			else
			{
				spriteHeroPropensity.enabled = false;
			}
		}
		else if(mode == eMode.HeroSkill)
		{
			// 영웅 스킬 변경
			
			if(goHeroInfoModeRoot.activeSelf == true)
			{
				goHeroInfoModeRoot.SetActive(false);
			}
			
			if(goHeroSkillModeRoot.activeSelf == false)
			{
				goHeroSkillModeRoot.SetActive(true);
			}
			
			// The skill shown is the row of the Skill table at _character.iSkillIndex2.
			P3TISkill tiSkill = (P3TISkill)P3TableMgr.Instance.GetData(eTableType.Skill, _character.iSkillIndex2);
			spriteSkillIcon.spriteName = P3String.GetSkillIconFileName(tiSkill.index);
			labelSkillName.text = tiSkill.NSL_name();
			labelSkillInfo.text = tiSkill.NSL_comment();
		}

		// Always hidden here; only the ElementLevelUp case below turns it back on.
		goElementEnchantRoot.SetActive(false);		
		
		// With no button type or no target to notify, the main button is hidden and the rest of
		// the button setup is skipped.
		if(buttonType == eButtonType._None || _targetObject == null)
		{
			if(goButton.activeSelf == true)
			{
				goButton.SetActive(false);
			}
		}
		else
		{
			if(goButton.activeSelf == false)
			{
				goButton.SetActive(true);
			}
			
			// Selected turns the row into a highlighted state: the second button is shown in place
			// of the main one, and the select type below decides what else changes.
			if(buttonType == eButtonType.Selected)
			{
				// 선택됨!
				if(goButton2.activeSelf == false)
				{
					goButton2.SetActive(true);
				}
				
				if(goButton.activeSelf == true)
				{
					goButton.SetActive(false);
				}
				
				if(goSpriteDotLine.activeSelf == true)
				{
					goSpriteDotLine.SetActive(false);
				}
				
				if(goHeroSkillRoot.activeSelf == false)
				{
					goHeroSkillRoot.SetActive(true);
				}

				// White labels mark the selected row; the unselected branch below greys only the
				// three stats.
				labelName.color = UnityEngine.Color.white;
				labelATT.color = UnityEngine.Color.white;
				labelDEF.color = UnityEngine.Color.white;
				labelHP.color = UnityEngine.Color.white;
				
				// Uses the select type copied in Init, not the current global value.
				switch(heroSelectType)
				{
					case eHeroSelectType.Enchant:
					{					
						if(goButton2.activeSelf == true)
						{
							goButton2.SetActive(false);
						}
						
						if(goHeroSkillRoot.activeSelf == true)
						{
							goHeroSkillRoot.SetActive(false);
						}						
					
						// local label 갱신							
						if(_character.iEnchantLevel > 0)
						{
							// Adds the next level to the name already set above; iEnchantLevel 2
							// appends ▶ and a blue +3.
							labelName.text += string.Format("▶[0000FF]+{0}[-]", (_character.iEnchantLevel+1));
						}
						else
						{						
							// At level 0 or below the current level is written too; iEnchantLevel
							// 0 appends " +0" then ▶ and a blue +1.
							labelName.text += string.Format(" +{0}▶[0000FF]+{1}[-]", _character.iEnchantLevel, (_character.iEnchantLevel+1));
						}
						
						// The stat labels are replaced with strings built for an enchant level-up.
						labelATT.text = P3String.GetCharacterCombatStatStringForEnchantLevelUp(_character, eCombatStatType.Attack);
						labelDEF.text = P3String.GetCharacterCombatStatStringForEnchantLevelUp(_character, eCombatStatType.Defense);
						labelHP.text = P3String.GetCharacterCombatStatStringForEnchantLevelUp(_character, eCombatStatType.HP);
					}
					break;
				
					case eHeroSelectType.Evoluation:
					{
						if(goButton2.activeSelf == true)
						{
							goButton2.SetActive(false);
						}
					}
					break;
					
					case eHeroSelectType.ElementLevelUp:
					{
						if(goButton2.activeSelf == true)
						{
							goButton2.SetActive(false);
						}						
						
						if(goElementEnchantRoot.activeSelf == false)
						{
							goElementEnchantRoot.SetActive(true);
						}
						
						// Called after the root is activated, because UpdateElementInfo returns
						// early while the root is inactive.
						UpdateElementInfo();
					}
					break;
					
					case eHeroSelectType.SkillTransfer:
					{
						// 스킬창
						if(spriteButton2Element.gameObject.activeSelf == true)
						{
							spriteButton2Element.gameObject.SetActive(false);
						}
						// The second button stays visible here and only its text changes; its
						// element sprite is hidden.
						labelButton2.text = Util.NSL("스킬\n전승", string.Empty);												
					}
					break;
					
					case eHeroSelectType.PartyMember:
					{
						if(spriteButton2Element.gameObject.activeSelf == true)
						{
							spriteButton2Element.gameObject.SetActive(false);
						}
						// The text is set even though goButton2 is hidden just below.
						labelButton2.text = Util.NSL("현재\n영웅", string.Empty);
						
						if(goButton2.activeSelf == true)
						{
							goButton2.SetActive(false);
						}
					}
					break;
				}
			}
			else
			{
				// 버튼만 표시..
				
				// 버튼
				if(goButton.activeSelf == false)
				{
					goButton.SetActive(true);
				}
				
				if(goButton2.activeSelf == true)
				{
					goButton2.SetActive(false);
				}
				
				if(goSpriteDotLine.activeSelf == false)
				{
					goSpriteDotLine.SetActive(true);
				}
				
				// Only the three stat labels are greyed; the name keeps its color.
				labelATT.color = UnityEngine.Color.gray;
				labelDEF.color = UnityEngine.Color.gray;
				labelHP.color = UnityEngine.Color.gray;
				
				// MakePixelPerfect resizes the sprite to the size of the new image; a button type
				// with no branch here keeps the previous icon and text.
				if(buttonType == eButtonType.Detail)
				{
					spriteButtonIcon.spriteName = "UI_Question01";
					spriteButtonIcon.MakePixelPerfect();
					labelButton.text = Util.NSL("상세보기", string.Empty);					
				}
				else if(buttonType == eButtonType.Change)
				{
					spriteButtonIcon.spriteName = "UI_Change02";
					spriteButtonIcon.MakePixelPerfect();
					labelButton.text = Util.NSL("교체", string.Empty);
				}								
				else if(buttonType == eButtonType.Select)
				{
					spriteButtonIcon.spriteName = "UI_Arrow01";
					spriteButtonIcon.MakePixelPerfect();
					labelButton.text = Util.NSL("선택", string.Empty);
				}

				switch(heroSelectType)
				{
					case eHeroSelectType.PartyMember:
					{
						// In party member selection the stats are written again as plain combat
						// stats, replacing anything an earlier redraw left.
						labelATT.text = P3String.GetCharacterCombatStatString(_character, eCombatStatType.Attack);
						labelDEF.text = P3String.GetCharacterCombatStatString(_character, eCombatStatType.Defense);
						labelHP.text = P3String.GetCharacterCombatStatString(_character, eCombatStatType.HP);
					}
					break;
				}
			}
		}
		
		// This runs last, so it overrides the goHeroSkillRoot changes above: hero_type 1 always
		// shows the skill and stat roots, even when the Enchant case hid them, and any other type
		// always hides both.
		if(_character.tiCharacter.hero_type == 1)
		{
			if(goHeroSkillRoot.activeSelf == false)
			{
				goHeroSkillRoot.SetActive(true);
			}
	
			if(goHeroStatRoot.activeSelf == false)
			{
				goHeroStatRoot.SetActive(true);
			}
		}
		else
		{
			if(goHeroSkillRoot.activeSelf == true)
			{
				goHeroSkillRoot.SetActive(false);
			}
	
			if(goHeroStatRoot.activeSelf == true)
			{
				goHeroStatRoot.SetActive(false);
			}
		}
	}

	// 영웅 정보 갱신..
	public void UpdateHeroEquipInfo()
	{
		// Reset hides the equipment area, so it is shown again here each time this is called.
		if(goHeroEquipRoot.activeSelf == false)
		{
			goHeroEquipRoot.SetActive(true);
		}

		// Slot index i is also cast to eEquipSlotType and used to index the character's equipment
		// arrays.
		for(int i = 1 ; i < 6 ; i++)				
		{
			if(aGoEquipSlotPosition[i] == null)
				continue ;

			if(aUIItemIconMgr[i] == null)
			{
				// Item icons are created once per slot and reused on later calls.
				UnityEngine.GameObject prefabObj = Util.AddPrefabsObject("UI/prefItemIcon", aGoEquipSlotPosition[i].transform);
				aUIItemIconMgr[i] = prefabObj.GetComponent<UIItemIconMgr>();
				// draggable panel이 drag를 가로챌 방법이 없음..
				// 클릭 하면 캐릭터 상세 정보..
				prefabObj.AddComponent<DragEventSender>();
			}

			// 장비 빈 슬롯은 null 전달..
			//
			aUIItemIconMgr[i].Init((eEquipSlotType)i, 
				_character == null ? null : _character.aEquipSlots[i],
				null, null);

			// 장비 미개방 slot 정보 표시

			if(_character != null)
			{
				// For hero_type 1, an unlocked slot skips the lock display. Locked slots, and
				// every slot of other hero types, get ShowItemIconLock with the result of
				// CanExtendEquipSlot.
				if(_character.tiCharacter.hero_type == 1)
				{
					if(_character.aEquipSlotLock[i] == false)
					{
						continue ;
					}
				}

				aUIItemIconMgr[i].ShowItemIconLock(_character.CanExtendEquipSlot((eEquipSlotType)i));
			}
		}
	}
	
	public void UpdateElementInfo()
	{		
		// Does nothing while the element root is inactive, which holds except in the
		// ElementLevelUp case of UpdateContents.
		if(goElementEnchantRoot.activeSelf == false)
		{
			return ;
		}
		
		// element_type is stored in a form that Util.Decrypt must convert before it is cast to
		// eElement.
		spriteElementIcon.spriteName = P3String.GetElementIconFileName((eElement)Util.Decrypt(_character.tiCharacter.element_type));
		labelElementEnchant.text = 
			string.Format(Util.NSL("x{0}▶[0000FF]x{1}[-]", string.Empty),  _character.iElementLevel, (_character.iElementLevel+1));
		// Experience is divided by 100 for the slider's 0 to 1 range; iElementExp 45 gives 0.45.
		sliderElementExp.value = (_character.iElementExp/100f);
	}
	
	public void UpdateEnchantRate(P3Character sourceCharacter)
	{
		// A null source returns before the label is shown, so the label stays hidden after Reset.
		if(sourceCharacter == null)
		{
			return ;
		}
		
		if(labelEnchantRate.gameObject.activeSelf == false)
		{
			labelEnchantRate.gameObject.SetActive(true);
		}
			
		// Both values are filled by GetEvolutionRate through ref, together with the total rate it
		// returns.
		int iEvolutionRate = 0;
		bool bElementPenalty = false;
		// 재료 영웅의 진화 속성 때문에 확률값을 반환한다.
		int iRate = sourceCharacter.GetEvolutionRate(_character, ref iEvolutionRate, ref bElementPenalty);
		// Rates are kept in units of 1/10000 of a percent; iRate 505000 prints as 50.50%, and the
		// penalty text appears only when bElementPenalty is set.
		string strRate = string.Format(Util.NSL("성공확률 {0:F2}% ( {1:F2}%{2} + {3:F2}% )", string.Empty), iRate / 10000.0f, iEvolutionRate / 10000.0f,
				bElementPenalty == true ? Util.NSL("(속성페널티50%)", string.Empty) : string.Empty, (int)sourceCharacter.iEnchantAddRate / 10000.0f);
		
		// local label 갱신
		labelEnchantRate.text = strRate;
	}
}
