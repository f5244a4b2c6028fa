/*
 * Shows one party hero: portrait, grade, level, HP bar, five element-charge slots and two skill
 * buttons. `Init` binds the character's UI callbacks to `UpdateElementCount`, `UpdateHP` and
 * `UpdateLevel`, so the battle character pushes changes here. A null character shows an empty gray
 * slot. The update methods return early while `_character` is null. `SetBattleMode` starts global
 * cooldowns when battle begins and shows or hides the effect icon list, and `SetGlobalCooltime`
 * adds cooldown to both buttons.
 */
using UnityEngine;

public class UIBattleHeroMainMgr : MonoBehaviour
{
	public UISprite						spriteBG;
	
	public GameObject					goHeroRoot;
	public UISprite						spriteHeroFaceBG;
	public UITexture					textureHeroFace;
	public UISprite						spriteHeroGrade;
	public UILabel						labelHeroLevel;
	public UISlider						sliderHeroHP;
	public UISprite						spriteHeroHP;		
	
	public GameObject					goElementRoot;
	/// <summary>
	/// Indices 1 to 5 are used as charge slots; index 0 is never touched by this class.
	/// </summary>
	public UISprite[]					aSpriteElementSlots = 			new UISprite[6];
	
	public GameObject           		goBattleSkillEffectIconListRoot;
	public UIBattleSkillEffectIconListMgr	scriptBattleSkillEffectIconListMgr;
	
	public GameObject 					goSkillRoot;
	public UIBattleSkillButtonMgr scriptSkillButtonMgr_1;
	public UIBattleSkillButtonMgr scriptSkillButtonMgr_2;
	
	public UISprite[]					aSpriteSkillElementCounts = 	new UISprite[6];
	public GameObject 					goSkillElementCountsRoot;
	
	NewBattleCharacter					_battleCharacter = null;
	P3Character							_character = null;
	P3TISkill							_tiSkill1 = null;
	P3TISkill							_tiSkill2 = null;

	/// <summary>
	/// Element value used to pick the slot and skill-count icons.
	/// </summary>
	int									_iCurrElementType = 0;
	/// <summary>
	/// Number of slots lit at the last update; only slots above it get the pop animation.
	/// </summary>
	int									_iCurrElementCount = 0;
	
	/// <summary>
	/// Starts false; `SetBattleMode` ignores calls that do not change it.
	/// </summary>
	bool								_bBattleMode = false;
	
	void OnDestroy()
	{
		textureHeroFace = null;	
		_battleCharacter  = null;
		_character = null;
	}
	
	public void Init(NewBattleCharacter battleCharacter)
	{
		_battleCharacter = battleCharacter;
		if(_battleCharacter == null)
		{
			_character = null;
			spriteBG.spriteName = "BG_Hero00";
			spriteBG.color = Color.gray;
			
			sliderHeroHP.value = 1.0f;
			spriteHeroHP.color = Color.black;

			if(goHeroRoot.activeSelf)
				goHeroRoot.SetActive( false);

			if(goElementRoot.activeSelf)
				goElementRoot.SetActive( false);

            if(goBattleSkillEffectIconListRoot.activeSelf)
                goBattleSkillEffectIconListRoot.SetActive( false);

			
			// Still runs with a null character so both skill buttons are reset to empty.
			UpdateSkill();
			return;
		}
		
		_battleCharacter.InitUIBattleHeroMainMgr( this);
		
		_battleCharacter.onUpdateUI_Element = null;
		_battleCharacter.onUpdateUI_Hp = null;
		_battleCharacter.onUpdateUI_Level = null;
		
		// Plain assignment rather than +=, so any earlier handler is replaced and only this panel
		// receives the updates.
		_battleCharacter.onUpdateUI_Element = UpdateElementCount;
		_battleCharacter.onUpdateUI_Hp = UpdateHP;
		_battleCharacter.onUpdateUI_Level = UpdateLevel;
		
		_character = _battleCharacter.Char;
		
		spriteBG.spriteName = "BG_Hero01";
		spriteBG.color = Color.white;
		
		if(!goHeroRoot.activeSelf)
			goHeroRoot.SetActive( true);
				
		if(!goElementRoot.activeSelf)
			goElementRoot.SetActive( true);

        if(!goBattleSkillEffectIconListRoot.activeSelf)
            goBattleSkillEffectIconListRoot.SetActive( true);
		
		if(!goSkillElementCountsRoot.activeSelf)
			goSkillElementCountsRoot.SetActive( true);
		
		_iCurrElementType = _character.tiCharacter.element_type;
		
		spriteHeroFaceBG.color = Util.GetElementColor2((eElement)Util.Decrypt(_character.tiCharacter.element_type));
		
		textureHeroFace.mainTexture = Util.AddHeroFaceIcon(_character.iJobIndex);
		
		spriteHeroGrade.spriteName = P3String.GetJobGradeIconFileName((int)_character.tiCharacter.grade);
		
        scriptBattleSkillEffectIconListMgr.Init(_battleCharacter);
		
		// `UpdateSkill` needs `_character` set above. `SetBattleMode(false)` only changes anything
		// if the panel was in battle mode, and then it hides the effect list.
		UpdateLevel();
		UpdateHP();
		UpdateElementCount();
		UpdateSkill();
		SetBattleMode( false);
	}
	
	public void UpdateLevel()
	{
		if(_character == null)
			return;
		
		labelHeroLevel.text = _character.iLevel.ToString();
	}
	
	public void UpdateHP()
	{
		if(_character == null)
			return;
		
		// Example: 900 of 1200 max HP gives 0.75, a green bar; thresholds match the enemy panel
		// (red below 0.3, yellow below 0.6).
		float fHpRatio = (float)_battleCharacter.hp /(int)_character.arrTotalInstanceCombatStats[(int)eCombatStat.hp];
		if(fHpRatio  < 0)	fHpRatio = 0;
		if(fHpRatio > 1)	fHpRatio = 1;
		
		sliderHeroHP.value = fHpRatio;
		
		if(fHpRatio <= 0)
		{
			textureHeroFace.color = Color.gray;
			spriteHeroFaceBG.color = Color.gray;
			spriteHeroHP.color = Color.black;				
			
			// A downed hero's skill buttons are hidden; they come back on the first update with HP
			// above zero.
			goSkillRoot.SetActive(false);
		}
		else
		{
			if(!goSkillRoot.activeSelf)
				goSkillRoot.SetActive(true);
			
			textureHeroFace.color = Color.white;
			spriteHeroFaceBG.color = Color.white;
			if(fHpRatio < 0.3f)
				spriteHeroHP.color = Color.red;
			else if (fHpRatio < 0.6f)
				spriteHeroHP.color = Color.yellow;
			else
				spriteHeroHP.color = Color.green;
		}
	}
	
	public void UpdateElementCount()
	{
		if(_character == null)
			return;
		
		// Example: the count rises from 2 to 4. Slots 1 to 4 go full alpha and slot 5 stays dim;
		// slots 3 and 4 pop with delays of 0.2 s and 0.4 s.
		int iCount = _battleCharacter.SkillElementCount;
		
		if(iCount <= 0)
		{
			// Count 0 or less dims all five slots and resets _iCurrElementCount, so the next gain
			// fills and animates its slots from the first.
			for(int i = 1; i <= 5; i++)
			{
				aSpriteElementSlots[i].spriteName = P3String.GetElementIconFileName((eElement)_iCurrElementType);
				aSpriteElementSlots[i].alpha = 0.5882353f;
			}
			_iCurrElementCount = 0;
		}
		else
		{
			// An unchanged count returns early so the pop tweens are not replayed.
			if(_iCurrElementCount == iCount)
				return;
			
			for(int i = 1; i <= 5; i++)
			{
				aSpriteElementSlots[i].spriteName = P3String.GetElementIconFileName((eElement)_iCurrElementType);
				
				if(i > iCount)
					aSpriteElementSlots[i].alpha = 0.5882353f;
				else
				{
					aSpriteElementSlots[i].alpha = 1;
					if(i > _iCurrElementCount)
					{
						// Each slot sprite needs a `TweenScale` component.
						TweenScale tweenScale = aSpriteElementSlots[i].GetComponent<TweenScale>();
						tweenScale.duration = 0.5f;
						tweenScale.delay = 0.2f * ( i - _iCurrElementCount); 
						tweenScale.Play( true);
					}					
				}
			}
			_iCurrElementCount = iCount;
		}
		
	}
	
	public void UpdateSkill()
	{
		if(_character == null)
		{
			scriptSkillButtonMgr_1.Init( null, 1);
			scriptSkillButtonMgr_2.Init( null, 2);
			
			goSkillElementCountsRoot.SetActive(false);
			
			return;
		}
		
		// An index of 0 or less means no skill in that slot.
		if(_character.iSkillIndex1 > 0)
			_tiSkill1 = (P3TISkill)P3TableMgr.Instance.GetData(eTableType.Skill, _character.iSkillIndex1);
		else
			_tiSkill1 = null;
		
		
		// The button gets the character's skill entry and the object and message name it sends to
		// when used.
		scriptSkillButtonMgr_1.Init( _battleCharacter, 1, _character.aSkill[1], _battleCharacter.gameObject, "UseSkill"); 
			
		if(_character.iSkillIndex2 > 0)
			_tiSkill2 = (P3TISkill)P3TableMgr.Instance.GetData(eTableType.Skill, _character.iSkillIndex2);
		else
			_tiSkill2 = null;
		
		
		scriptSkillButtonMgr_2.Init( _battleCharacter, 2, _character.aSkill[2], _battleCharacter.gameObject, "UseSkill");
		
		goSkillElementCountsRoot.SetActive(true);
		
		// The five count icons are shown only when a second skill exists.
		for(int i = 1; i <= 5; i++)
		{
			if(_tiSkill2 != null)
			{
				aSpriteSkillElementCounts[i].spriteName = P3String.GetElementIconFileName((eElement)_iCurrElementType);
				aSpriteSkillElementCounts[i].enabled = true;
			}
			else
				aSpriteSkillElementCounts[i].enabled = false;
		}
	}
	
	public void SetBattleMode(bool bBattleMode)
	{
		if(_bBattleMode == bBattleMode)
			return;
		
		_bBattleMode = bBattleMode;
		// Entering battle starts button 1's global cooldown, and button 2's only when the hero
		// already holds element charges.
		if(_bBattleMode && _character != null)
		{
			scriptSkillButtonMgr_1.OnBeginGlobalCooltime();
			if(_battleCharacter.SkillElementCount > 0)
				scriptSkillButtonMgr_2.OnBeginGlobalCooltime();	
			
			if(!goBattleSkillEffectIconListRoot.activeSelf)
                goBattleSkillEffectIconListRoot.SetActive( true);
		}
		else if(goBattleSkillEffectIconListRoot.activeSelf)
            goBattleSkillEffectIconListRoot.SetActive( false);
	}
	
	/// <summary>
	/// Does nothing without a character; otherwise adds global cooldown to both skill buttons.
	/// </summary>
	public void SetGlobalCooltime()
	{
		if(_character == null)
			return;
		
		scriptSkillButtonMgr_1.OnAddGlobalCooltime();
		scriptSkillButtonMgr_2.OnAddGlobalCooltime();
	}
}
