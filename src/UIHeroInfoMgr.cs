/// <summary>
/// 데이터 : P3Character
/// 내용 : 캐릭터 정보 표시
/// </summary>
using UnityEngine;
using System;
using System.Collections;
 

public class UIHeroInfoMgr : MonoBehaviour 
{
	/// <summary>
	/// The shown character. UpdateContents checks it for null, but most other update methods use it
	/// directly, so they must only run after Init or InitForEvo has set it.
	/// </summary>
	private P3Character _character = null;
	
	
	//Child Objects
	public UISprite spriteHeroCardB;
	/// <summary>
	/// The spawned hero object and its BoneAnimation. AniObjectToMgr hands the object back to
	/// P3AniObjectMgr instead of destroying it, and clears both fields together.
	/// </summary>
	private GameObject _goHero = null;
	private SmoothMoves.BoneAnimation _baHero = null;
	public GameObject goHeroPosition;
	public UITexture textureHeroPortrait;
	public GameObject goLoading;
	public GameObject goFXRoot;
	public UISprite spriteHeroCardF;
	public GameObject goGradeStarRoot;
	/// <summary>
	/// Indexed by element type value. UpdateFX only uses indices 1 to 6, so slot 0 is never played
	/// or stopped.
	/// </summary>
	public ParticleSystem[] aFX = new ParticleSystem[7];
	
	/// <summary>
	/// UpdateGradeInfo reads indices 1 to 6 only. Index 0 is never touched.
	/// </summary>
	public GameObject[] aGradeStar = new GameObject[7];
	public UILabel labelHeroName;
	public UILabel labelHeroLevel;
	public UISprite spriteHeroMaxLevel;
	public UILabel labelHeroEnchantLevel;
	public UISprite spriteHeroEnchantStone;
	public UISprite spriteElement;
	public UISprite spriteHeroPropensity;
	public UILabel labelHeroPropensity;
	public UISprite spriteHeroMaxLevelTrophy;
	
	//Experience
	public GameObject goExpRoot;
	public UILabel labelExp;
	public UISlider sliderExp;
	public UISprite spriteExpUp;
	public UISprite spriteExpUp2;
	
	//Items
	public UILabel[] aLabelStats = new UILabel[8];
	public UILabel[] aLabelAddStats = new UILabel[8];
	public GameObject goStatRoot;
	
	public GameObject goStatGroup1;
	public GameObject goStatGroup2;
	private bool _bShowStatGroup1 = true;
	/// <summary>
	/// Scale targets for the stat groups. OFF flattens Y to zero, so only the group scaled to ON is
	/// visible.
	/// </summary>
	private Vector3 _vecStatGroup_ON = new Vector3(1f, 1f, 1f);
	private Vector3 _vecStatGroup_OFF = new Vector3(1f, 0f, 1f);
	
	//Hero
	public GameObject goHeroExplainRoot;
	public UILabel labelHeroExplain;
	
	//Equip & Skill
	public GameObject goEquipAndSkillRoot;
	public UILabel labelEquipAndSkillTitle;
	public GameObject goEquipSlotRoot;
	/// <summary>
	/// Indexed by eEquipSlotType. UpdateEquipSlotsInfo walks slots 1 to 5.
	/// </summary>
	public GameObject[] aEquipItems = new GameObject[6];
	public GameObject goSkillSlotRoot;
	/// <summary>
	/// UpdateSkillInfo uses skill slots 1 and 2. Icon managers left null here are created from a
	/// prefab on first use.
	/// </summary>
	public GameObject[] aGoSkillSlotPosition = new GameObject[3];
	public UISkillIconMgr[] aUISkillIconMgr = new UISkillIconMgr[3];
	public UILabel labelNoEquipAndSkillMessage;
	
	//Simulate
	public GameObject goSimulateRoot;
	
	/// <summary>
	/// When true, the equip and skill section is hidden and its updates return early. Equip clicks
	/// then open an item popup instead of the main scene's equip menu.
	/// </summary>
	private bool _isSimpleMode = false;


	/// <summary>
	/// Starts the EXP-up flash sprites fully transparent so that ShowExpUpFX can fade them from 1
	/// to 0. Also shows stat group 1 and hides the simulate buttons and the EXP text label.
	/// </summary>
	void Awake()
	{
		spriteExpUp.alpha = 0f;
		spriteExpUp2.alpha = 0f;
		ResetStatGroup();

		if (goSimulateRoot.activeSelf)
			goSimulateRoot.SetActive(false);

		if (labelExp.gameObject.activeSelf)
			labelExp.gameObject.SetActive(false);
	}	
	
	void OnDisable()
	{
		// Returning the hero to the pool on disable means the next Init has to fetch or spawn it
		// again. The portrait texture reference is dropped as well.
		AniObjectToMgr();
		textureHeroPortrait.mainTexture = null;
	}
	
	void OnClicked_EquipSlot(eEquipSlotType equipSlotType)
	{
		Debug.Log("OnClicked_EquipSlot : " + equipSlotType);
		// The slot is stored globally before the message is sent, so the receiver of the equip
		// submenu message can read which slot was clicked.
		P3GlobalDatas.currEquipSlotType = equipSlotType;
		
		// Only a Normal hero outside simple mode, while the main scene manager exists, opens the
		// equip menu. In every other case the item in that slot is shown in a popup, or nothing
		// happens when the slot is empty.
		if (P3GlobalDatas.scriptMainSceneMgr != null && !_isSimpleMode && _character.tiCharacter.hero_type == (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)(int)eHeroType.Normal)
		{
			P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_SubMenuButton_ItemEquip", SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			P3Item itemToShow = _character.aEquipSlots[(int)equipSlotType];
			if (itemToShow != null)
			{
				SystemMsgMgr.Instance.ShowItemMessage(string.Empty, itemToShow, SystemMsgMgr.Instance.gameObject, "CloseMessage");
			}
		}
	}

	void OnClicked_HeroAni()
	{
		if (_baHero != null)
		{
			// Each result from 1 to 7 plays one idle clip or "talk". Any other value falls to the
			// default case and plays "idle_01".
			switch (Util.GetRandom(1,7))
			{
			case 1: default: _baHero.Play("idle_01"); break;
			case 2: _baHero.Play("idle_02"); break;
			case 3: _baHero.Play("idle_03"); break;
			case 4: _baHero.Play("idle_04"); break;
			case 5: _baHero.Play("idle_05"); break;
			case 6: _baHero.Play("idle_06"); break;
			case 7: _baHero.Play("talk"); break;
			}
		}
	}

	void OnClicked_StatGroup()
	{
		_bShowStatGroup1 = !_bShowStatGroup1;
		UpdateStatGroup();
	}
	#region HERO TROPHY
	/// <summary>
	/// The popup text is formatted with the fixed level 30 and the character's localized name.
	/// </summary>
	void OnClicked_MaxLevelTrophy()
	{
		SystemMsgMgr.Instance.ShowMessage(
			string.Format(Util.NSL("영웅 최초 {0}레벨 달성 보상", string.Empty), 30),
			string.Format(Util.NSL("{0} 영웅은 이미 {1}레벨 달성해서 보상을 받았습니다.", string.Empty), _character.tiCharacter.NSL_name(), 30), 
			SystemMsgMgr.Instance.gameObject, "CloseMessage");
	}
	#endregion
	
	// 진화시합 영웅 정보를 보여줌, 스탯, 경험치바, 레벨업/다운
	public void InitForEvo(P3Character character, bool isSimpleMode = true)
	{
		// A hero object is only sent back to the pool when the character changes. Showing the same
		// character again keeps the existing object.
		if (_goHero != null && _character != character)
			AniObjectToMgr();

		_character = character;
		_isSimpleMode = isSimpleMode;	
		
		ResetStatGroup();
		UpdateContents();	

		// UpdateContents may already have taken the hero from the pool. If not, it is spawned here
		// synchronously, unlike the delayed spawn in Init.
		if (_goHero == null)
		{
			_goHero = Util.AddCharacterObject(_character, goHeroPosition.transform, true);
			_baHero = _goHero.GetComponent<SmoothMoves.BoneAnimation>();
		}

		// Jobs 387, 388 and 389 are shifted to x = -36, and every other job goes back to x = 0.
		// The reset matters because goHeroPosition is reused across characters and would otherwise
		// keep the earlier offset.
		if (_character.iJobIndex == 387 || _character.iJobIndex == 388 || _character.iJobIndex == 389)
		{
			goHeroPosition.transform.localPosition = new Vector3(-36f, goHeroPosition.transform.localPosition.y, goHeroPosition.transform.localPosition.z);
		}
		else
		{
			goHeroPosition.transform.localPosition = new Vector3(0f, goHeroPosition.transform.localPosition.y, goHeroPosition.transform.localPosition.z);
		}		
		
		_baHero.updateColors = true;
		// Color.clear hides the hero until ShowHeroSpin fades its alpha from 0 to 1 through
		// UpdateHeroAlpha.
		_baHero.SetMeshColor(Color.clear);

		// The loading indicator is forced off because the hero object exists by this point.
		UpdateLoadingComplete(true);
		if (_character != null && _character.isTempCharacter)
		{
			if (!goSimulateRoot.activeSelf)
				goSimulateRoot.SetActive(true);
		}
		else
		{
			if (goSimulateRoot.activeSelf)
				goSimulateRoot.SetActive(false);
		}
	}
	
	/// <summary>
	/// Needs the hero created by InitForEvo. The rotation angle is 720 * fTime * 2, so fTime = 0.5
	/// gives 720 degrees (two turns) in 0.5 s. With isON the spin eases out while the alpha rises
	/// over 80% of the time (0.4 s here). Otherwise the spin eases in while the X scale shrinks to
	/// 0.
	/// </summary>
	public void ShowHeroSpin(float fTime, bool isON)
	{
		_baHero.updateColors = true;
		if (isON)
		{
			LeanTween.rotateAround(_goHero, Vector3.up, 720 * fTime * 2f, fTime).setEase(LeanTweenType.easeOutExpo);
			iTween.ValueTo(_goHero, iTween.Hash("from", 0, "to", 1, "time", fTime * 0.8f, "onupdatetarget", gameObject, "onupdate", "UpdateHeroAlpha"));
		}
		else
		{
			// ROTATE A
			LeanTween.rotateAround(_goHero, Vector3.up, 720 * fTime * 2f, fTime).setEase(LeanTweenType.easeInExpo);
			// SCALE A
			iTween.ScaleTo(_goHero, iTween.Hash("x", 0, "time", fTime, "islocal", true));
		}
	}
	
	public void PlayHeroAni(string strAniName)
	{
		if (_baHero == null)
			return;
		_baHero.Play(strAniName);
	}

	/// <summary>
	/// Called each frame by the iTween onupdate in ShowHeroSpin. Only the alpha changes; the tint
	/// stays white.
	/// </summary>
	private void UpdateHeroAlpha(float fAlpha)
	{
		_baHero.SetMeshColor(new Color(1f, 1f, 1f, fAlpha));
	}
	
	public void Init(P3Character character, bool isSimpleMode = false)
	{
		// Stopping a pending HeroAniLoad keeps an earlier call from spawning a hero after the
		// character has changed.
		StopCoroutine("HeroAniLoad");
		if (_goHero != null && _character != character)
			AniObjectToMgr();

		_character = character;
		_isSimpleMode = isSimpleMode;
		
		ResetStatGroup();
		UpdateContents();
		// An enabled portrait means an Exp or Joker hero, and a null _baHero means no pooled
		// object was found. A delayed load only runs when neither holds. Otherwise the idle clip
		// is started on whatever object exists.
		if (!textureHeroPortrait.enabled && _baHero == null)
		{
			StartCoroutine("HeroAniLoad");
		}
		else
		{
			StartCoroutine("HeroAniStart");
		}
		if (_character != null && _character.isTempCharacter)
		{
			if (!goSimulateRoot.activeSelf)
				goSimulateRoot.SetActive(true);
		}
		else
		{
			if (goSimulateRoot.activeSelf)
				goSimulateRoot.SetActive(false);
		}
	}
	
	IEnumerator HeroAniLoad()
	{
		// Waits half a second. _character is read only after the wait, so the most recent Init's
		// character is the one spawned.
		yield return new WaitForSeconds(0.5f);


		_goHero = Util.AddCharacterObject(_character, goHeroPosition.transform, true);
		_baHero = _goHero.GetComponent<SmoothMoves.BoneAnimation>();

		if (_character.iJobIndex == 387 || _character.iJobIndex == 388 || _character.iJobIndex == 389)
		{
			goHeroPosition.transform.localPosition = new Vector3(-36f, goHeroPosition.transform.localPosition.y, goHeroPosition.transform.localPosition.z);
		}
		else
		{
			goHeroPosition.transform.localPosition = new Vector3(0f, goHeroPosition.transform.localPosition.y, goHeroPosition.transform.localPosition.z);
		}		
		
		UpdateLoadingComplete(true);
		
		StartCoroutine("HeroAniStart");
	}
	
	IEnumerator HeroAniStart()
	{
		// Playback waits until the end of the frame. The null check covers heroes shown as a
		// portrait, which have no animation.
		yield return new WaitForEndOfFrame();
		if (_baHero != null)
			_baHero.Play("idle_01");
	}
	
	/// <summary>
	/// Shows the loading indicator while the hero is not ready. UpdateLayer runs after either case.
	/// </summary>
	void UpdateLoadingComplete(bool bLoadComplete)
	{
		if (bLoadComplete)
		{
			if (goLoading.activeSelf)
				goLoading.SetActive(false);
		}
		else
		{
			if (!goLoading.activeSelf)
				goLoading.SetActive(true);
		}
		
		UpdateLayer();
	}
	
	/// <summary>
	/// Main refresh. A Normal hero is taken from the pool only when P3AniObjectMgr already holds
	/// its data; otherwise the loading indicator stays on until HeroAniLoad spawns it. Exp and
	/// Joker heroes instead show a fixed portrait texture anchored at its bottom centre.
	/// </summary>
	void UpdateContents()
	{
		if (_character == null)
			return;
		
		// Simple - Equip&Skill 안보임
		if (_isSimpleMode)
		{
			if (goEquipAndSkillRoot.activeSelf)
				goEquipAndSkillRoot.SetActive(false);
		}
		else
		{
			if (!goEquipAndSkillRoot.activeSelf)
				goEquipAndSkillRoot.SetActive(true);				
		}
		
		bool bLoadComplete = true;
		switch ((eHeroType)_character.tiCharacter.hero_type)
		{
		case eHeroType.Normal:
			if (_goHero == null)
			{
				// _goHero 가 Null 인경우 Sprite3D 데이터를 가져옴
				// Sprite3D 데이터가 Load 전이면 position 만 이동 하도록 함 
				if (P3AniObjectMgr.Instance.ContainByTypeIndex(_character))
				{
					_goHero = Util.AddCharacterObject(_character, goHeroPosition.transform, true);
					_baHero = _goHero.GetComponent<SmoothMoves.BoneAnimation>();

					if (_character.iJobIndex == 387 || _character.iJobIndex == 388 || _character.iJobIndex == 389)
					{
						goHeroPosition.transform.localPosition = new Vector3(-36f, goHeroPosition.transform.localPosition.y, goHeroPosition.transform.localPosition.z);
					}
					else
					{
						goHeroPosition.transform.localPosition = new Vector3(0f, goHeroPosition.transform.localPosition.y, goHeroPosition.transform.localPosition.z);
					}
				}
				else
				{	// Sprite3D 정보 없음
					bLoadComplete = false;
				}
			}
			
			if (textureHeroPortrait.enabled)
				textureHeroPortrait.enabled = false;
			textureHeroPortrait.mainTexture = null;
			break;
			
		case eHeroType.Exp:
			if (!textureHeroPortrait.enabled)
				textureHeroPortrait.enabled = true;
			
			textureHeroPortrait.mainTexture = Util.AddTexture_HeroType_Exp();
			
			textureHeroPortrait.pivot = UIWidget.Pivot.Bottom;
			textureHeroPortrait.transform.localPosition = Vector3.zero;
			textureHeroPortrait.MakePixelPerfect();
			break;
			
		case eHeroType.Joker:
			if (!textureHeroPortrait.enabled)
				textureHeroPortrait.enabled = true;
			
			textureHeroPortrait.mainTexture = Util.AddTexture_HeroType_Joker();
			
			textureHeroPortrait.pivot = UIWidget.Pivot.Bottom;
			textureHeroPortrait.transform.localPosition = Vector3.zero;
			textureHeroPortrait.MakePixelPerfect();
			break;
		}
		
		UpdateLoadingComplete(bLoadComplete);
		
		// Grade 5 and up uses an element-specific back sprite in white; element type 3 gives
		// "BG_HeroBigCard_B03". Lower grades use B00 tinted with the element colour.
		if (_character.tiCharacter.grade >= 5)
		{
			spriteHeroCardB.spriteName = string.Format("BG_HeroBigCard_B{0:D02}", _character.tiCharacter.element_type);
			spriteHeroCardB.color = Color.white;
		}
		else
		{
			spriteHeroCardB.spriteName = "BG_HeroBigCard_B00";
			spriteHeroCardB.color = Util.GetElementColor2((eElement)Util.Decrypt(_character.tiCharacter.element_type));
		}
		
		UpdateFX();
		// Propensity
		if (_character.tiCharacter.propensity_type > (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)0)
		{
			spriteHeroPropensity.enabled = true;
			spriteHeroPropensity.spriteName = P3String.GetHeroPropensityIconFileName(_character.tiCharacter.propensity_type);
			labelHeroPropensity.enabled = true;
			labelHeroPropensity.text = P3String.GetHeroPropensityNameString(_character.tiCharacter.propensity_type);
		}
		else
		{
			spriteHeroPropensity.enabled = false;
			labelHeroPropensity.enabled = false;
		}
		// Element
		if (spriteElement != null)
		{
			// Normal heroes get the card element icon at 78x78. Other hero types get the crystal
			// icon at 108x108.
			if (_character.tiCharacter.hero_type == (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)(int)eHeroType.Normal)
			{
				spriteElement.spriteName = P3String.GetCardElementIconFileName((eElement)Util.Decrypt(_character.tiCharacter.element_type));
				spriteElement.SetDimensions(78, 78);
			}
			else
			{
				spriteElement.spriteName = P3String.GetElementCrystalIconFileName((eElement)Util.Decrypt(_character.tiCharacter.element_type));
				spriteElement.SetDimensions(108, 108);
			}
		}

		// The trophy only appears if the max-level reward for this job index has already been
		// received.
		if (P3GameMgr.Instance.collectionMgr.IsReceivedMaxLevelReward(_character.iJobIndex))
			spriteHeroMaxLevelTrophy.gameObject.SetActive(true);
		else
			spriteHeroMaxLevelTrophy.gameObject.SetActive(false);
		
		UpdateGradeInfo();
		
		UpdateHeroExplain();
		
		UpdateAllInfo();
	}
	
	/// <summary>
	/// Refreshes everything that depends on level, EXP, enchant and stats. The simulate buttons
	/// call it after changing the character, and it requires a non-null _character.
	/// </summary>
	public void UpdateAllInfo()
	{
		UpdateExpInfo();
		UpdateHeroLevel(_character.iLevel);
		UpdateHeroEnchantLevel();	
		UpdateHeroName();
		UpdateStatInfo();
		UpdateEquipAndSkillInfo();
	}
	
	/// <summary>
	/// Does nothing while the main scene manager exists. In the listed battle scene types it moves
	/// the whole hero hierarchy to layer 21. It also sets z to -100 for the equip and skill root,
	/// and to -50 for the stat root's parent and the hero.
	/// </summary>
	void UpdateLayer()
	{
		if (P3GlobalDatas.scriptMainSceneMgr != null)
		{
			return;
		}

		if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eDungeon
		    || P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.EventRandomGiantBoss
		    || P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.EventSummonGiantBoss
		    || P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.EventNpcBuy
		    || P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.EventNpcPresent)
		{
			if (_goHero != null)
			{
				Transform[] arrTrans = _goHero.GetComponentsInChildren<Transform>();
				foreach (Transform trans in arrTrans)
					trans.gameObject.layer = 21;
				Vector3 pos = new Vector3(0f, 0f, 0f);
				pos = goEquipAndSkillRoot.transform.localPosition;
				pos.z = -100f;
				goEquipAndSkillRoot.transform.localPosition = pos;
				pos = goStatRoot.transform.parent.localPosition;
				pos.z = -50f;
				goStatRoot.transform.parent.localPosition = pos;
				pos = _goHero.transform.localPosition;
				pos.z = -50f;
				_goHero.transform.localPosition = pos;
			}
		}
	}
	
	/// <summary>
	/// At grade 6 and above, only the particle system whose index equals the element type plays,
	/// and indices 1 to 6 are stopped otherwise. Element 2 plays aFX[2] and stops the rest. Below
	/// grade 6 the whole FX root is hidden.
	/// </summary>
	void UpdateFX()
	{
		// FX
		if (_character.tiCharacter.grade >= 6)
		{
			if (!goFXRoot.activeSelf)
				goFXRoot.SetActive(true);
			
			for (int i = 1; i < aFX.Length; i++)
			{
				if (i == _character.tiCharacter.element_type)
				{
					aFX[i].Play();
				}
				else
				{
					aFX[i].Stop();
				}
			}
		}
		else
		{
			if (goFXRoot.activeSelf)
				goFXRoot.SetActive(false);
		}
	}
	
	void UpdateGradeInfo()
	{
		// Stars up to the grade are lit. Grade 4 lights stars 1 to 4 and dims 5 and 6; a grade of
		// 6 or more lights all of them, and 0 or less lights none.
		int iMyGrade = System.Convert.ToInt32(_character.tiCharacter.grade);
		
		for (int i = 1; i <= 6; i++)
		{
			if (i <= iMyGrade)
			{
				aGradeStar[i].GetComponent<UISprite>().spriteName = string.Format("Icon_HeroGrade1");
			}
			else
			{
				aGradeStar[i].GetComponent<UISprite>().spriteName = string.Format("Icon_HeroGrade0");
			}
		}		
	}

	public void UpdateHeroName()
	{
		labelHeroName.text = _character.tiCharacter.NSL_name();
	}
	
	public void UpdateHeroLevel(int iHeroLevel, bool bBounceAni = false)
	{	
		// For Normal heroes the cap sprite reads "UI_Level_Max" at the cap. Otherwise it shows the
		// cap itself, so a cap of 30 gives "UI_MaxLevel30". Other hero types show "-" with no
		// sprite.
		if (_character.tiCharacter.hero_type == (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)(int)eHeroType.Normal)
		{
			labelHeroLevel.text = string.Format("[b]{0}[-]", iHeroLevel);
			
			spriteHeroMaxLevel.enabled = true;
			
			if (iHeroLevel == _character.iMaxLevel)
			{
				spriteHeroMaxLevel.spriteName = "UI_Level_Max";
			}
			else
			if (_character.iAwakenLevel > (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)0)
			{
				spriteHeroMaxLevel.spriteName = string.Format("UI_MaxLevel{0:D02}", _character.iMaxLevel);						
			}
			else
			{
				spriteHeroMaxLevel.spriteName = string.Format("UI_MaxLevel{0:D02}", _character.iMaxLevel);
			}			
		}
		else
		{
			labelHeroLevel.text = "-";
			spriteHeroMaxLevel.enabled = false;
		}
		
		// The level label pops from 1.4x back to 1x over 0.25 s.
		if (bBounceAni)
		{
			TweenScale tweenScale = TweenScale.Begin(labelHeroLevel.gameObject, 0.25f, Vector3.one);
			tweenScale.from = new Vector3(1.4f, 1.4f, 1f);
			tweenScale.method = UITweener.Method.BounceIn;
			tweenScale.Play(true);
		}
	}
	
	public void UpdateHeroEnchantLevel()
	{
		// A positive enchant shows "+N" and the enchant stone icon with id 99 + grade, so grade 3
		// gives icon 102. Zero clears the text and greys the stone.
		if (_character.iEnchantLevel > (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)0)
		{
			labelHeroEnchantLevel.text = string.Format("[b]+{0}[-]", _character.iEnchantLevel);
			if (spriteHeroEnchantStone != null)
			{
				spriteHeroEnchantStone.color = Color.white;
				spriteHeroEnchantStone.spriteName = P3String.GetItemIconFileName(99 + _character.tiCharacter.grade);
			}
		}
		else
		{
			labelHeroEnchantLevel.text = string.Empty;
			if (spriteHeroEnchantStone != null)
			{
				spriteHeroEnchantStone.color = Color.gray;
			}
		}
		
		// The front frame follows the enchant level plus one: enchant 0 gives "BG_HeroBigCard_F01"
		// and enchant 5 gives "BG_HeroBigCard_F06".
		spriteHeroCardF.spriteName = string.Format("BG_HeroBigCard_F{0:D02}", _character.iEnchantLevel + 1);
	}	
	
	public void UpdateStatInfo()
	{
		// Stats are only shown for Normal heroes. Other types hide the whole stat root.
		if (_character.tiCharacter.hero_type != (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)(int)eHeroType.Normal)
		{
			if (goStatRoot.activeSelf)
				goStatRoot.SetActive(false);

			return;
		}
		else if (!goStatRoot.activeSelf)
			goStatRoot.SetActive(true);
		
		
		for (int i = 1; i < 8; ++i)
		{
			if (aLabelStats.Length <= i || aLabelStats[i] == null)
				continue;
			
			aLabelStats[i].text = _character.GetCurrentTotalCombatStat((eCombatStatType)i).ToString();
			
			// The bonus is the total stat minus the stat used for viewing. Totals of 120 against
			// 100 give "(+20)". A zero or negative difference clears the label.
			int iDiff = _character.arrTotalCombatStats[i] - _character.GetCombatStatForView((eCombatStatType)i);
			if (iDiff > 0)
			{
				aLabelAddStats[i].text = string.Format("({0}{1})", iDiff >= 0 ? "+" : "-", iDiff);
			}
			else
			{
				aLabelAddStats[i].text = string.Empty;
			}
		}
	}
	
	/// <summary>
	/// Tweens both groups over 0.25 s: the selected one grows to full height and the other
	/// collapses to zero height.
	/// </summary>
	public void UpdateStatGroup()
	{		
		if (_bShowStatGroup1)
		{
			iTween.ScaleTo(goStatGroup1, iTween.Hash("scale", _vecStatGroup_ON, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.easeInOutSine));
			iTween.ScaleTo(goStatGroup2, iTween.Hash("scale", _vecStatGroup_OFF, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.easeInOutSine));
		}
		else
		{
			iTween.ScaleTo(goStatGroup1, iTween.Hash("scale", _vecStatGroup_OFF, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.easeInOutSine));
			iTween.ScaleTo(goStatGroup2, iTween.Hash("scale", _vecStatGroup_ON, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.easeInOutSine));
		}
	}
	
	/// <summary>
	/// Sets the scales instantly without tweening, so every Init starts with group 1 visible.
	/// </summary>
	private void ResetStatGroup()
	{
		_bShowStatGroup1 = true;
		goStatGroup1.transform.localScale = Vector3.one;
		goStatGroup2.transform.localScale = new Vector3(1f, 0f, 1f);
	}
	
	public void UpdateExpInfo()
	{
		// Non-Normal heroes and heroes at or above the cap show a full bar. Otherwise the ratio is
		// iExp over the EXP needed: 150 of 600 gives 0.25 and the text "150/600".
		if (_character.tiCharacter.hero_type != (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)(int)eHeroType.Normal)
		{
			if (labelExp != null)
				labelExp.text = string.Empty;
			
			sliderExp.value = 1f;
		}
		else if (_character.iLevel >= _character.iMaxLevel)
		{
			if (labelExp != null)
				labelExp.text = "Max";
			
			sliderExp.value = 1f;
		}
		else
		{
			if (labelExp != null)
				labelExp.text = string.Format("{0}/{1}", _character.iExp, _character.GetLevelUpExpValue());
			
			sliderExp.value = (float)_character.iExp / (float)_character.GetLevelUpExpValue();
		}
	}
	
	/// <summary>
	/// Flashes both EXP-up sprites. An existing TweenAlpha is rewound and replayed from alpha 1.
	/// Without one, a 0.5 s fade to 0 is created.
	/// </summary>
	public void ShowExpUpFX()
	{
		if (spriteExpUp.gameObject.GetComponent<TweenAlpha>() != null)
		{
			spriteExpUp.alpha = 1f;
			TweenAlpha tweenAlpha = spriteExpUp.gameObject.GetComponent<TweenAlpha>();
			tweenAlpha.ResetToBeginning();
			tweenAlpha.PlayForward();
		}
		else
		{
			spriteExpUp.alpha = 1f;
			TweenAlpha.Begin(spriteExpUp.gameObject, .5f, 0f);
		}
		
		if (spriteExpUp2.gameObject.GetComponent<TweenAlpha>() != null)
		{
			spriteExpUp2.alpha = 1f;
			TweenAlpha tweenAlpha = spriteExpUp2.gameObject.GetComponent<TweenAlpha>();
			tweenAlpha.ResetToBeginning();
			tweenAlpha.PlayForward();
		}
		else
		{
			spriteExpUp2.alpha = 1f;
			TweenAlpha.Begin(spriteExpUp2.gameObject, .5f, 0f);
		}
	}
	
	private void UpdateEquipAndSkillInfo()
	{
		// Simple mode leaves this section untouched; it is already hidden by UpdateContents.
		if (_isSimpleMode)
			return;
		
		// Normal heroes get equip and skill slots. Other types see only the "no equip and skill"
		// message.
		if (_character.tiCharacter.hero_type == (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)(int)eHeroType.Normal)
		{
			if (!goEquipSlotRoot.activeSelf)
				goEquipSlotRoot.SetActive(true);
			if (!goSkillSlotRoot.activeSelf)
				goSkillSlotRoot.SetActive(true);
			
			if (labelNoEquipAndSkillMessage.gameObject.activeSelf)
				labelNoEquipAndSkillMessage.gameObject.SetActive(false);
			
			UpdateEquipSlotsInfo();
			UpdateSkillInfo();
		}
		else
		{
			if (goEquipSlotRoot.activeSelf)
				goEquipSlotRoot.SetActive(false);
			if (goSkillSlotRoot.activeSelf)
				goSkillSlotRoot.SetActive(false);
			
			if (!labelNoEquipAndSkillMessage.gameObject.activeSelf)
				labelNoEquipAndSkillMessage.gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// Fills the active equip slots 1 to 5 with the character's items. A lock overlay is added for
	/// non-Normal heroes or locked slots, and it is told whether the slot can be extended.
	/// </summary>
	public void UpdateEquipSlotsInfo()
	{
		if (_isSimpleMode)
			return;
		
		// Equip
		for (int i = 1; i < 6; i++)
		{
			if (aEquipItems[i] != null && aEquipItems[i].activeSelf)
			{
				aEquipItems[i].GetComponentInChildren<UIItemIconMgr>().Init((eEquipSlotType)i, _character == null ? null : _character.aEquipSlots[i]);
				if (_character.tiCharacter.hero_type != (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)(int)eHeroType.Normal
				    || _character.aEquipSlotLock[i])
				{
					aEquipItems[i].GetComponentInChildren<UIItemIconMgr>().ShowItemIconLock(_character.CanExtendEquipSlot((eEquipSlotType)i));
				}
			}
		}		
	}
	
	/// <summary>
	/// Skill icons are created from the prefab on first use and reused on later calls, then filled
	/// with skills 1 and 2.
	/// </summary>
	public void UpdateSkillInfo()
	{
		if (_isSimpleMode)
			return;

		// Skill
		for (int i = 1; i <= 2; i++)
		{
			if (aGoSkillSlotPosition[i] == null)
				continue;
			
			if (aUISkillIconMgr[i] == null)
			{
				GameObject goUISkillIcon = Util.AddPrefabsObject("UI/prefSkillIcon", aGoSkillSlotPosition[i].transform);
				aUISkillIconMgr[i] = goUISkillIcon.GetComponent<UISkillIconMgr>();
			}
			
			aUISkillIconMgr[i].Init(i, _character.aSkill[i]);
		}
	}
	
	/// <summary>
	/// Exp heroes explain their EXP multiplier. Joker heroes show the element colour code, the
	/// element name and the grade they can stand in for. Normal and any other type hide the
	/// explanation.
	/// </summary>
	private void UpdateHeroExplain()
	{
		switch (_character.tiCharacter.hero_type)
		{
		case (int)eHeroType.Exp:
			if (!goHeroExplainRoot.activeSelf)
				goHeroExplainRoot.SetActive(true);
			
			labelHeroExplain.text = string.Format(Util.NSL("과거 영웅들의 기억이 담긴 영혼.\n성장에 사용하면 경험치를 [c][FF0000]{0}배[-][/c]로 준다.", string.Empty), _character.tiCharacter.exp_multiple);
			break;
			
		case (int)eHeroType.Joker:
			if (!goHeroExplainRoot.activeSelf)
				goHeroExplainRoot.SetActive(true);
			
			labelHeroExplain.text = string.Format(Util.NSL("다른 영웅을 흉내내서 진화에 사용할 수 있다.\n대상 : {0}{1}속성, {2}등급 이하 영웅[-]", string.Empty), 
                Util.GetElementColorBBCode((eElement) Util.Decrypt(_character.tiCharacter.element_type)),
                P3String.GetElementNameString((eElement) Util.Decrypt(_character.tiCharacter.element_type)), _character.tiCharacter.grade);
			break;
			
		default:
		case (int)eHeroType.Normal:
			if (goHeroExplainRoot.activeSelf)
				goHeroExplainRoot.SetActive(false);
			break;
		}
	}

	/// <summary>
	/// Returns the hero object to P3AniObjectMgr for reuse and clears both references. If either
	/// manager no longer exists, the references are kept.
	/// </summary>
	public void AniObjectToMgr()
	{
		if (_goHero == null)
			return;

		if (!P3AniObjectMgr.Exists || !SmoothMoves.AnimationManager.Exists)
			return;

		P3AniObjectMgr.Instance.SetAniObject(_character, _goHero);
		_goHero = null;
		_baHero = null;
	}

	#region SIMULATOR
	public void ShowSimulateButtons(bool bShow)
	{
		if (goSimulateRoot.activeSelf != bShow)
			goSimulateRoot.SetActive(bShow);
	}

	/// <summary>
	/// The level wraps from 40 back to 1. Stats are recomputed before the refresh so the labels
	/// show the new values.
	/// </summary>
	public void OnClicked_SimulateLevelUp()
	{
		if (_character == null)
			return;
		
		if (_character.iLevel >= 40)
		{
			_character.iLevel = 1;
		}
		else
		{
			_character.iLevel++;
		}
		
		_character.UpdateStat();
		UpdateAllInfo();
		P3SoundPlayer.Touch01();
	}
	
	/// <summary>
	/// The level wraps from 1 up to 40, mirroring the level-up button.
	/// </summary>
	public void OnClicked_SimulateLevelDown()
	{
		if (_character == null)
			return;
		
		if (_character.iLevel <= 1)
		{
			_character.iLevel = 40;
		}
		else
		{
			_character.iLevel--;
		}
		
		_character.UpdateStat();
		UpdateAllInfo();
		P3SoundPlayer.Touch01();
	}
	
	/// <summary>
	/// The enchant level cycles through 0 to 5, wrapping from 5 back to 0.
	/// </summary>
	public void OnClicked_SimulateEnchantLevelUp()
	{
		if (_character == null)
			return;
		
		if (_character.iEnchantLevel >= 5)
		{
			_character.iEnchantLevel = 0;
		}
		else
		{
			_character.iEnchantLevel++;
		}
		
		_character.UpdateStat();
		UpdateAllInfo();
		P3SoundPlayer.Touch01();
	}
	
	/// <summary>
	/// The enchant level wraps from 0 up to 5, then stats and labels are refreshed with a touch
	/// sound.
	/// </summary>
	public void OnClicked_SimulateEnchantLevelDown()
	{
		if (_character == null)
			return;
		
		if (_character.iEnchantLevel <= 0)
		{
			_character.iEnchantLevel = 5;
		}
		else
		{
			_character.iEnchantLevel--;
		}
		
		_character.UpdateStat();
		UpdateAllInfo();
		P3SoundPlayer.Touch01();
	}
	#endregion
}
