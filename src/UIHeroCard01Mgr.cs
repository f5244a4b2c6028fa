/*
 * Renders one hero or monster card for NGUI scroll lists and routes its touches. Init or
 * InitForMonster first calls Reset to blank the reused card. It then fills the face, level,
 * enchant frame, element, grade stars and marker objects through the Update methods, which can
 * also be called alone later. A click toggles the checkmark, forwards the card to a target object
 * by SendMessage, or opens the hero info popup; the private fields set in Init pick the path. Long
 * press is armed only by EnableLongPress after Init, and a fired long press blocks clicks until
 * LongPressedClose is called.
 */
using UnityEngine;

/// <summary>
/// 영웅카드
/// </summary>
public class UIHeroCard01Mgr : cUIScrollListBase
{
	public UISprite spriteGrade;						//직업아이콘
	public UISprite spriteFrame;						//바테두리 or 초월 바탕,바테두리
	public UISprite spriteElement;						//속성
	public UISprite spriteHeroPropensity;				//영웅성향
	public UISprite spriteBG;
	public UILabel labelLevel;
	public UILabel labelEnchantLevel;
	public UISprite spriteFace;
	public UISprite spriteMonsterFace;								//마수,장식몬스터면표시
	public GameObject goPartyMember;
	public GameObject goNew;
	public GameObject goX2Exp;
	public GameObject goMaxLevelMark;

	public UISprite spriteUpDown;							//필살상성 표시
	/// <summary>
	/// Index 0 is never touched; UpdateGradeStar and UpdateGradeStarColor use entries 1 to 6, one
	/// per grade star.
	/// </summary>
	public UISprite[] aSpriteGradeStars = new UISprite[7];

	public UISprite spriteCheckmark;						//체크시 표시

	public GameObject goGradeRoot;
	
	public int iPartyIndex;
	public int iPartyMemberSlotIndex;

	P3Character _character;
	bool _bShowPartyIndex;						// 출전시 true
	GameObject _targetObject;
	string _targetFunc;
	bool _isCheckBoxMode;								//체크박스용 모드
	bool _isCastleMode;									//?? 출전덱편성에서 카드를 선택하면 Sendmessage시에 카드 파라미터를 하나 더 전송해준다.
	bool _bChecked;										//체크박스용 체크여부
	bool _bShowMiniInfoWhenTouch = true;				//true: 터치할때, mini 정보 보여주기
	bool _bShowNewFlag = true;							// 새로얻은 카드 표시

	/// <summary>
	/// True when the prefab has no grade root; it selects the smaller element icon sizes.
	/// </summary>
	bool _isSmallCard;

	//long press
	bool _bOnLongPressEvent;	// false
	/// <summary>
	/// Set while a press is in progress and may still become a long press; a release or a drag over
	/// the threshold clears it.
	/// </summary>
	bool _bCheckLongPress;		// false
	/// <summary>
	/// Set once a long press has fired; OnClick ignores clicks while it is true, until
	/// LongPressedClose clears it.
	/// </summary>
	bool _bLongPressed;			// false
	/// <summary>
	/// Drag accumulated since the press began, compared against the cancel threshold in OnDrag.
	/// </summary>
	Vector2 _vecLongPressDrag = Vector2.zero;
	GameObject _longPressTargetObject = null;
	string _longPressTargetFunc = null;

	public P3Character character
	{
		get
		{
			return _character;
		}
	}

	private void Awake()
	{
		// A card prefab without a grade root is the small variant; UpdateGradeStar then does
		// nothing and element icons get the smaller sizes.
		if (goGradeRoot == null)
			_isSmallCard = true;
		else
			_isSmallCard = false;
	}

	public P3Character GetCharacter()
	{
		return _character;
	}

	public bool IsChecked()
	{
		return _bChecked;
	}

	public void ShowHeroName()
	{
		if (null != _character)
		{
			// Replaces the level text with the localized name from the character table.
			labelLevel.text = _character.tiCharacter.NSL_name();
		}
	}

	public void UpdateMaxLevelMark()
	{
		// The mark follows whether the collection manager reports the max level reward as received
		// for this job index, not the card's current level.
		if (_character != null && P3GameMgr.Instance.collectionMgr.IsReceivedMaxLevelReward(_character.iJobIndex))
		{
			if (!goMaxLevelMark.activeSelf)
				goMaxLevelMark.SetActive(true);
		}
		else
		{
			if (goMaxLevelMark.activeSelf)
				goMaxLevelMark.SetActive(false);
		}
	}


	public void UpdateLevel(int iLevel)
	{
		if (_character != null)
		{
			// With a character, the level text is wrapped in an NGUI color tag, and the enchant
			// level comes from the character, overriding any value set earlier.
			labelLevel.text = string.Format("[f7a922]{0}[-]", P3String.GetLevelString(iLevel));
			UpdateEnchantLevel((int)_character.iEnchantLevel);
		}
		else
		{
			// Without a character, as on monster cards after Reset, plain text is used and the
			// enchant frame falls back to level 0.
			labelLevel.text = P3String.GetLevelString(iLevel);
			UpdateEnchantLevel(0);
		}
	}
	

	public void UpdateEnchantLevel(int iEnchantLevel)
	{
		if (labelEnchantLevel != null)
		{
			if (iEnchantLevel > 0)
			{
				labelEnchantLevel.text = string.Format("+{0}", iEnchantLevel);
			}
			else
			{
				labelEnchantLevel.text = string.Empty;
			}
		}		
		// The frame index is the enchant level plus one, so enchant 0 gives frame 1 and enchant 2
		// gives frame 3.
		UpdateFrame(iEnchantLevel + 1);	
	}

	public virtual void UpdateFrame(int iFrameIndex)
	{
		// The D02 format pads to two digits, so frame 3 gives BG_HeroCard03 and BG_HeroCardF03.
		// The frame sprite is re-enabled here because Reset disables it.
		spriteBG.spriteName = string.Format("BG_HeroCard{0:D02}", iFrameIndex);
		if (!spriteFrame.enabled) 
			spriteFrame.enabled = true;
		spriteFrame.spriteName = string.Format("BG_HeroCardF{0:D02}", iFrameIndex);
	}

	public void ShowX2Exp(bool bShow)
	{
		if (bShow)
		{
			if (!goX2Exp.activeSelf)
				goX2Exp.SetActive(true);
		}
		else
		{
			if (goX2Exp.activeSelf)
				goX2Exp.SetActive(false);
		}
	}

	public void SetOriginalColor()
	{
		// The true argument includes inactive children, so hidden markers are recolored too and
		// match when shown later.
		foreach (UISprite spr in gameObject.GetComponentsInChildren<UISprite>(true))
		{
			spr.color = Color.white;
		}
		
		foreach (UILabel l in gameObject.GetComponentsInChildren<UILabel>(true))
		{
			l.color = Color.white;
		}
	}
	
	public void SetGrayColor()
	{
		foreach (UISprite spr in gameObject.GetComponentsInChildren<UISprite>(true))
		{
			spr.color = Color.gray;
		}
		
		foreach (UILabel l in gameObject.GetComponentsInChildren<UILabel>(true))
		{
			l.color = Color.gray;
		}
	}
	
	//미습득인 하수인
	public void SetUncollected()
	{
		if (spriteFace != null)
			spriteFace.color = Color.black;
		if (labelLevel != null)
			labelLevel.text = "?";
		// Disabling the collider stops NGUI from sending OnClick and OnPress, so an uncollected
		// card cannot be selected.
		if (collider != null)
			collider.enabled = false;
	}
	
	public void SetEvolveListHero()
	{
		// Grays the whole card and shows level 0 as the level string; with a character set, this
		// also resets the enchant frame through UpdateEnchantLevel.
		SetGrayColor();
		UpdateLevel(0);
	}
	
	//습득은 했지만 진화인벤에 없는 하수인 -도감-
	public void SetNextEvolveHero(eElement elementType, int iNextGrade)
	{
		if (spriteElement != null)
		{
			if (!spriteElement.gameObject.activeSelf)
				spriteElement.gameObject.SetActive(true);
			// Normal heroes get the card-style element icon plus the propensity icon; other hero
			// types get the plain element icon at a larger size and no propensity icon.
			if (_character.tiCharacter.hero_type == (int)P3Pb.eHeroType.Normal)
			{
				spriteElement.spriteName = P3String.GetCardElementIconFileName(elementType, true);
				if (_isSmallCard)
					spriteElement.SetDimensions(36, 36);
				else
					spriteElement.SetDimensions(50, 50);

				if (spriteHeroPropensity != null)
				{
					spriteHeroPropensity.enabled = true;
					spriteHeroPropensity.spriteName = P3String.GetHeroPropensityIconFileName(_character.tiCharacter.propensity_type, true);
				}
			}
			else
			{
				spriteElement.spriteName = P3String.GetElementIconFileName(elementType);
				if (_isSmallCard)
					spriteElement.SetDimensions(44, 44);
				else
					spriteElement.SetDimensions(60, 60);

				if (spriteHeroPropensity != null)
					spriteHeroPropensity.enabled = false;
			}
		}
		UpdateGradeInfo(iNextGrade);	
		// Hides the level behind a question mark for the next evolution step.
		labelLevel.text = "?     ";
	}

	public virtual void UpdateGradeInfo(int iGrade)
	{
		// Re-enabled here because Reset disables the grade sprite.
		if (!spriteGrade.enabled)
			spriteGrade.enabled = true;
		spriteGrade.spriteName = P3String.GetJobGradeIconFileName(iGrade);
		UpdateGradeStar(iGrade);
	}

	private void UpdateGradeStar(int iGrade)
	{
		if (goGradeRoot == null)
			return;

		if(!goGradeRoot.activeSelf)
			goGradeRoot.SetActive(true);
		
		// Star i is shown when i is at most the grade, so grade 4 shows stars 1 to 4 and hides 5
		// and 6, while grade 0 hides them all.
		for(int i = 1; i <= 6; ++i)
		{
			if(i <= iGrade)
				aSpriteGradeStars[i].gameObject.SetActive(true);
			else
				aSpriteGradeStars[i].gameObject.SetActive(false);
		}
		// Shifts the row left by 10 for each star beyond the first to keep it centered: grade 1
		// gives x 0, grade 4 gives x -30, and grade 0 from Reset gives x 10.
		goGradeRoot.transform.localPosition = new Vector3(10 * (1 - iGrade)
				 ,goGradeRoot.transform.localPosition.y,goGradeRoot.transform.localPosition.z);

	}

	private void UpdateGradeStarColor(Color color)
	{
		if (goGradeRoot == null)
			return;

		for(int i = 1; i <= 6; ++i)
		{
			aSpriteGradeStars[i].color = color;
		}
	}

	public void UpdateCheckMark(bool bValue)
	{
		// Outside checkbox mode the call is ignored, so _bChecked keeps its value.
		if (! _isCheckBoxMode)
			return;
		
		_bChecked = bValue;
		
		if (_bChecked)
			spriteCheckmark.enabled = true;
		else
			spriteCheckmark.enabled = false;
	}

	public void UpdatePartyMember(bool isPartyMember)
	{
		if (isPartyMember)
		{
			if (!goPartyMember.activeSelf)
				goPartyMember.SetActive(true);
			// Sets the party marker tint back to white, undoing any gray left by SetGrayColor.
			goPartyMember.GetComponent<UISprite>().color = Color.white;
		}
		else
		{
			if (goPartyMember.activeSelf)
				goPartyMember.SetActive(false);
		}
	}

	public void UpdateNewMark(bool bValue)
	{
		if (bValue)
		{
			if (!goNew.activeSelf)
				goNew.SetActive(true);
		}
		else
		{
			if (goNew.activeSelf)
				goNew.SetActive(false);
		}
	}

	void OnClick()
	{
		// The release that ends a long press still reaches OnClick; this return keeps it from also
		// acting as a click.
		if (_bLongPressed == true)
			return;

		if(_isCheckBoxMode)
		{
			// The checked state flips before the message goes out, so the receiver reads the new
			// value through IsChecked.
			UpdateCheckMark(!_bChecked);
			if (_targetObject != null)
			{
				// 함수로 넘겨주자 this param도
				_targetObject.SendMessage(_targetFunc, this, SendMessageOptions.DontRequireReceiver);
			}
			P3SoundPlayer.Touch01();
		}
		else
		{
			if (_targetObject != null)
			{
				// The selection is published in the global data before the message, so the
				// receiver can read the chosen character and slot.
				P3GlobalDatas.currSelectedCharacter = _character;
				P3GlobalDatas.currSelectedPartyMemberSlotIndex = iPartyMemberSlotIndex;
				// In castle mode the card itself is passed as the message argument; otherwise the
				// receiver gets no argument.
				if (_isCastleMode)
				    _targetObject.SendMessage(_targetFunc, this, SendMessageOptions.DontRequireReceiver);
				else
				    _targetObject.SendMessage(_targetFunc, SendMessageOptions.DontRequireReceiver);

				P3SoundPlayer.Touch01();
			}
			else if (_character != null)//지금 놀는 놈들
			{
				if(_bShowMiniInfoWhenTouch)	// true: 터치할때, mini 정보 보여주기
				{
					// In these battle scenes the reward screen's skip timer is paused while the
					// info popup is open; the popup is given HideHeroInfo on SystemMsgMgr as its
					// callback.
					if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eDungeon
						|| P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.EventRandomGiantBoss
						|| P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.EventSummonGiantBoss
						|| P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.EventNpcBuy
						|| P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.EventNpcPresent)
					{
						UIBattleRewardMgr rewardMgr = P3GlobalBattleDatas._puzzlelogic.reward_item_mgr.go_UIReward.GetComponent<UIBattleRewardMgr>();
						if(rewardMgr != null)
							rewardMgr.SkipTimerPause(true);
					}
					else if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eSuperBoss)
                    {
						UIBattleSuperBossResultMgr resultMgr = P3GlobalBattleDatas._superbossbase.ui_super_boss_result;
						if(resultMgr != null)
							resultMgr.SkipTimerPause(true);
					}

					SystemMsgMgr.Instance.ShowHeroInfo(_character, SystemMsgMgr.Instance.gameObject, "HideHeroInfo");
					P3SoundPlayer.Touch01();
				}
			}
		}
	}

	void Reset()
	{
		// Clears the card so a reused list item shows nothing of its previous hero. The checkbox,
		// mini info and new flag fields are left as they are here; Init sets them for each
		// character.
		_character = null;
		_targetObject = null;
		_targetFunc = null;
		_isCastleMode = false;
		SetOriginalColor();
		spriteFace.spriteName = P3String.GetFaceIconFileName(0, false);
		spriteBG.spriteName = "BG_HeroCard01";
		spriteFrame.enabled = false;
		spriteGrade.enabled = false;
		// Grade 0 hides all stars and moves the star row to x 10.
		UpdateGradeStar(0);
		if (spriteElement != null && spriteElement.gameObject.activeSelf)
			spriteElement.gameObject.SetActive(false);
		spriteCheckmark.enabled = false;
		labelLevel.text = string.Empty;
		UpdateEnchantLevel(0);
		
		UpdatePartyMember(false);
		UpdateNewMark(false);
		if (goX2Exp.activeSelf)
			goX2Exp.SetActive(false);

		if (goMaxLevelMark.activeSelf)
			goMaxLevelMark.SetActive(false);

		if (!spriteFace.gameObject.activeSelf)
			spriteFace.gameObject.SetActive(true);
		spriteFace.transform.localScale = Vector3.one;
		
		if (spriteMonsterFace != null && spriteMonsterFace.gameObject.activeSelf)
			spriteMonsterFace.gameObject.SetActive(false);
		
		if (spriteUpDown != null && spriteUpDown.gameObject.activeSelf)
			spriteUpDown.gameObject.SetActive(false);
	}

	public void Init(P3Character character, bool bShowPartyIndex = false, GameObject targetObject = null, string targetFunc = null,
	                		      bool isCheckBoxMode = false, bool bChecked = false, bool bShowMiniInfoWhenTouch = true, bool bShowNewFlag = true, bool isCastleMode = false)
	{
		// Reset runs first, so every step below starts from the blank card.
		Reset();

		// A null character keeps the blank card with only the click target stored, and turns off
		// checkbox mode and long press.
		if (null == character)
		{
			_targetObject = targetObject;
			_targetFunc = targetFunc;
			_isCheckBoxMode = false;
			_bChecked = false;
			_bOnLongPressEvent = false;
			return;
		}

		_character = character;
		_bShowPartyIndex = bShowPartyIndex;
		_targetObject = targetObject;
		_targetFunc = targetFunc;
		_isCheckBoxMode = isCheckBoxMode;
		_bChecked = bChecked;
		_bShowMiniInfoWhenTouch = bShowMiniInfoWhenTouch;
		_bShowNewFlag = bShowNewFlag;
		_isCastleMode = isCastleMode;
		
		spriteFace.spriteName = P3String.GetFaceIconFileName(_character.iJobIndex, false);
		if (_character.tiCharacter.hero_type == (int)P3Pb.eHeroType.Normal)
		{
			// Only normal heroes show their level; other hero types show level 0.
			UpdateLevel((int)_character.iLevel);
		}
		else
		{
			UpdateLevel(0);
		}
		
		if (spriteElement != null)
		{
			if (!spriteElement.gameObject.activeSelf)
				spriteElement.gameObject.SetActive(true);
			if (_character.tiCharacter.hero_type == (int)P3Pb.eHeroType.Normal)
			{
				// The element type is stored encoded and is decoded with Util.Decrypt before the
				// cast to eElement.
				spriteElement.spriteName = P3String.GetCardElementIconFileName((eElement)Util.Decrypt(_character.tiCharacter.element_type), true);
				if (_isSmallCard)
					spriteElement.SetDimensions(36, 36);
				else
					spriteElement.SetDimensions(50, 50);

				if (spriteHeroPropensity != null)
				{
					spriteHeroPropensity.enabled = true;
					spriteHeroPropensity.spriteName = P3String.GetHeroPropensityIconFileName(_character.tiCharacter.propensity_type, true);
				}
			}
			else
			{
				spriteElement.spriteName = P3String.GetElementIconFileName((eElement)Util.Decrypt(_character.tiCharacter.element_type));
				if (_isSmallCard)
					spriteElement.SetDimensions(44, 44);
				else
					spriteElement.SetDimensions(60, 60);

				if (spriteHeroPropensity != null)
					spriteHeroPropensity.enabled = false;
			}
		}
		
		UpdateGradeInfo((int)_character.tiCharacter.grade);
		UpdateMaxLevelMark();

		// The party marker shows only when the caller asked for it and the character is in a
		// party.
		UpdatePartyMember(_bShowPartyIndex && _character.IsPartyMember());

		if (_bShowNewFlag && _character.bNew)
			UpdateNewMark(true);
		else
		    UpdateNewMark(false);

		if (_isCheckBoxMode)
		{
			UpdateCheckMark(_bChecked);
		}
		else
		{
			spriteCheckmark.enabled = false;
		    // The collider stays enabled when a tap has somewhere to go, either a target object
		    // with a function or the mini info popup; otherwise taps are blocked.
		    if ((_targetObject != null && _targetFunc != null) || _bShowMiniInfoWhenTouch)
				//아무 관심없는 친군데 하수인헬퍼에 넣어주려면 이렇게 해 해줘야해
			{
				if (collider != null)
					collider.enabled = true;
			}
			else
			{
				if (collider != null)
					collider.enabled = false;
			}
		}

		// Every Init turns long press off, so EnableLongPress must be called afterwards to arm it.
		_bOnLongPressEvent = false;
	}
	
	public void InitForMonster(int iMonsterTableIndex, int iMonsterGrade, int iMonsterLevel, int iMonsterEnchantLevel, int iMonsterPropensity)
	{
		Reset();
		
		P3TIMonster tiMonster = (P3TIMonster)P3TableMgr.Instance.GetData(eTableType.Monster, iMonsterTableIndex);
		if (null == tiMonster)
		{
			Debug.LogError("@@@ HeroCard.InitForMonster. tiMonster == null. " + iMonsterTableIndex);
			return;
		}
		
		//몬스터는 가면인지아닌지 확인
		if (tiMonster.hero_index > 0)
		{
			if (!spriteFace.gameObject.activeSelf)
				spriteFace.gameObject.SetActive(true);
			if (spriteMonsterFace.gameObject.activeSelf)
				spriteMonsterFace.gameObject.SetActive(false);
			
			spriteFace.spriteName = P3String.GetFaceIconFileName(tiMonster.hero_index, false);
			spriteFace.transform.localScale = new Vector3(-1, 1, 1);
		}
		else
		{
			if (spriteFace.gameObject.activeSelf)
				spriteFace.gameObject.SetActive(false);
			if (!spriteMonsterFace.gameObject.activeSelf)
				spriteMonsterFace.gameObject.SetActive(true);
			
			spriteMonsterFace.spriteName = P3String.GetMonsterFaceIconFileName(tiMonster.index);
			spriteMonsterFace.transform.localScale = new Vector3(-1, 1, 1);
		}
		
		UpdateGradeInfo(iMonsterGrade);
		UpdateLevel(iMonsterLevel);
		labelLevel.text = P3String.GetLevelString(iMonsterLevel);

		// UpdateLevel has just set enchant 0 because Reset cleared the character; this call sets
		// the monster's enchant label and frame.
		UpdateEnchantLevel(iMonsterEnchantLevel);
		
		if (spriteElement != null)
		{
			if (!spriteElement.gameObject.activeSelf)
				spriteElement.gameObject.SetActive(true);
			spriteElement.spriteName = P3String.GetCardElementIconFileName((eElement)Util.Decrypt(tiMonster.element_type), true);
			if (_isSmallCard)
				spriteElement.SetDimensions(36, 36);
			else
				spriteElement.SetDimensions(50, 50);

			if (spriteHeroPropensity != null)
			{
				// Only the sprite name changes here; the propensity icon keeps whatever enabled
				// state it already had.
				spriteHeroPropensity.spriteName = P3String.GetHeroPropensityIconFileName(iMonsterPropensity, true);
			}
		}
	}

	public void UpdateUpDownByTargetElement(eElement targetElement)
	{
		if(spriteUpDown == null)
			return;
		
		// Up means the target element is the weak element of this card's element according to
		// Util.GetWeakElement, and the arrow tweens from y 10 to y 40. This reads character, so a
		// character must have been set by Init.
		if(targetElement == Util.GetWeakElement((eElement)Util.Decrypt(character.tiCharacter.element_type)))
		{
			if(!spriteUpDown.gameObject.activeSelf)
				spriteUpDown.gameObject.SetActive(true);
			
			spriteUpDown.spriteName = "UI_Up01";
			TweenPosition tWeenPos = spriteUpDown.gameObject.GetComponent<TweenPosition>();
			tWeenPos.from = new Vector3(-43f, 10f, 0f);
			tWeenPos.to = new Vector3(-43f, 40f, 0f);
			tWeenPos.PlayForward();
		}
		else if(Util.Decrypt(character.tiCharacter.element_type) == (int)Util.GetWeakElement(targetElement))
		{
			if(!spriteUpDown.gameObject.activeSelf)
				spriteUpDown.gameObject.SetActive(true);
			
			spriteUpDown.spriteName = "UI_Down01";
			spriteUpDown.gameObject.GetComponent<TweenPosition>().Play(false);
			
			TweenPosition tWeenPos = spriteUpDown.gameObject.GetComponent<TweenPosition>();
			tWeenPos.from = new Vector3(-43f, 40f, 0f);
			tWeenPos.to = new Vector3(-43f, 10f, 0f);
			tWeenPos.PlayForward();
		}
	}

	#region 롱프레스
	void OnPress(bool bPressed)
	{
		if (_bOnLongPressEvent == false)
			return;

		if (bPressed)
		{
			_bCheckLongPress = true;
			_bLongPressed = false;
			_vecLongPressDrag = UnityEngine.Vector2.zero;
			// OnLongPress fires after one second unless a release or a drag cancels it first.
			Invoke("OnLongPress", 1.0f);
		}
		else
	 	{
			_bCheckLongPress = false;
			CancelInvoke("OnLongPress");
		}
	}
	/*
	OnDrag : Sent to the selected game object as the mouse or touch is dragged.
	A horizontal/vertical delta following the change normally can be used for smooth object rotation/translation.
	 */
	void OnDrag(UnityEngine.Vector2 delta)
	{
		if (_bOnLongPressEvent == false)
			return;
		if (_bCheckLongPress == true)
		{
			_vecLongPressDrag += delta;
			// The drag total is measured as |x| + |y|. For example, deltas (20, 5) then (-4, 8)
			// sum to (16, 13), which is 29 and keeps the press, and a further (2, 0) reaches 31
			// and cancels it.
			if (Mathf.Abs(_vecLongPressDrag.x) + Mathf.Abs(_vecLongPressDrag.y) > 30.0f)
			{
				_bCheckLongPress = false;
				CancelInvoke("OnLongPress");
			}
		}
	}

	void OnLongPress()
	{
		// Guards against an invoke that runs after the press was already cancelled.
		if (_bCheckLongPress == false)
			return;

		_bLongPressed = true;

		if(_longPressTargetObject != null && _longPressTargetFunc != null)
		{
			P3SoundPlayer.Touch01();
			_longPressTargetObject.SendMessage(_longPressTargetFunc, this, SendMessageOptions.DontRequireReceiver);
		}
	}

	public void LongPressedClose()
	{
		// Called by the long press receiver when it is done, which lets clicks through again.
		_bLongPressed = false;
	}

	public void EnableLongPress(GameObject targetObject, string targetFunc)
	{
		// Uncollected cards, which have no character, never get long press.
		if (null == _character)	// 비습득
			return;
		if (targetObject == null || targetFunc == null)
			return;

		_bOnLongPressEvent = true;
		_bCheckLongPress = false;
		_bLongPressed = false;
		_vecLongPressDrag = UnityEngine.Vector2.zero;
		_longPressTargetObject = targetObject;
		_longPressTargetFunc = targetFunc;
	}
	#endregion

}
