/*
 * Shows one enemy slot: background, face icon, element color, grade, level and an HP bar.
 * `InitForMob` fills it from a monster, and `InitForPVP` fills it from an opposing player
 * character. Passing null to either shows an empty gray slot and hides the content roots. Each
 * init clears the other source so `UpdateHP` reads the right one. In the monster path `UpdateHP`
 * is also subscribed to the monster's HP event, so damage repaints the bar.
 */
using UnityEngine;



public class UIBattleEnemyMainMgr : MonoBehaviour
{
	#region DECLARE_VARIABLE
	public UISprite						spriteBG;
	
	public GameObject 					goEnemyRoot;
	public UISprite						spriteEnemyFaceBG;
	public UITexture					textureEnemyFaceIcon;
	public UISprite						spriteEnemyGrade;
	public UILabel						labelEnemyLevel;
	public UISlider						sliderEnemyHP;
	public UISprite						spriteEnemyHP;		

	public GameObject           		goBattleSkillEffectIconListRoot;
	public UIBattleSkillEffectIconListMgr	scriptBattleSkillEffectIconListMgr;
	
	/// <summary>
	/// Only one of `_battleMonster` and `_battleCharacter` is set at a time; `UpdateHP` checks the
	/// monster first.
	/// </summary>
	BattleMonster						_battleMonster = null;
	P3Monster							_monster = null;
	P3TIMonster							_tiMonster = null;
	NewBattleCharacter					_battleCharacter = null;
	P3Character							_character = null;
	#endregion
	
	
	#region DECLARE_METHOD	
	void OnDestroy()
	{
		textureEnemyFaceIcon = null;	
	}
	
	public void InitForMob(BattleMonster battleMonster)
	{
		_battleMonster = battleMonster;
		_battleCharacter = null;
		if(_battleMonster == null)
		{
			spriteBG.spriteName = "BG_Enemy00";
			spriteBG.color = Color.gray;
			
			sliderEnemyHP.value = 1.0f;
			spriteEnemyHP.color = Color.black;

			if(goEnemyRoot.activeSelf)
				goEnemyRoot.SetActive( false);

            if(goBattleSkillEffectIconListRoot.activeSelf)
                goBattleSkillEffectIconListRoot.SetActive( false);
			return;
		}
		
		// Subscribes with += so the monster pushes HP changes here; each call to `InitForMob` with
		// a monster adds one more handler.
		_battleMonster.onUpdateUI_Hp += this.UpdateHP;
		
		// Stat source for the bar maximum in `UpdateHP`; `_battleMonster` supplies the current HP.
		_monster = (P3Monster)_battleMonster._P3Base;
		// Table row for the monster's index, used for the element color.
		_tiMonster = (P3TIMonster)P3TableMgr.Instance.GetData(eTableType.Monster, _monster.index);
		
		spriteBG.spriteName = "BG_Enemy01";
		spriteBG.color = Color.white;
		
		if(!goEnemyRoot.activeSelf)
			goEnemyRoot.SetActive( true);

        if(!goBattleSkillEffectIconListRoot.activeSelf)
            goBattleSkillEffectIconListRoot.SetActive( true);
		
		// The element id is stored encoded and goes through `Util.Decrypt` before it becomes an
		// `eElement`.
		spriteEnemyFaceBG.color = Util.GetElementColor2( (eElement)Util.Decrypt(_tiMonster.element_type));
		
		
		
		textureEnemyFaceIcon.mainTexture = Util.AddMobFaceIcon((int)_monster.index);
		
		spriteEnemyGrade.spriteName = P3String.GetJobGradeIconFileName((int)_monster.grade);
		labelEnemyLevel.text = _monster.iLv.ToString();
		
		// Points the buff icon list at this monster before the first HP draw.
		scriptBattleSkillEffectIconListMgr.Init( _battleMonster);
		
		UpdateHP();
	}

    public void InitForPVP(NewBattleCharacter battleCharacter)
    {
        //PVP에서는 캐릭터의 정보가 들어온다.

        _battleCharacter = battleCharacter;
        _battleMonster = null;
        if (_battleCharacter == null)
        {
            spriteBG.spriteName = "BG_Enemy00";
            spriteBG.color = Color.gray;

            sliderEnemyHP.value = 1.0f;
            spriteEnemyHP.color = Color.black;

            if (goEnemyRoot.activeSelf)
                goEnemyRoot.SetActive(false);

            if (goBattleSkillEffectIconListRoot.activeSelf)
                goBattleSkillEffectIconListRoot.SetActive(false);
            return;
        }


        // The same class as the monster path reads the character's max HP stat and level.
        _character = _battleCharacter.Char;

        spriteBG.spriteName = "BG_Enemy01";
        spriteBG.color = Color.white;

        if (!goEnemyRoot.activeSelf)
            goEnemyRoot.SetActive(true);

        if (!goBattleSkillEffectIconListRoot.activeSelf)
            goBattleSkillEffectIconListRoot.SetActive(true);

        spriteEnemyFaceBG.color = Util.GetElementColor2((eElement)Util.Decrypt(_character.tiCharacter.element_type));


        textureEnemyFaceIcon.mainTexture = Util.AddHeroFaceIcon(_character.iJobIndex);

        spriteEnemyGrade.spriteName = P3String.GetJobGradeIconFileName((int)_character.tiCharacter.grade);
        labelEnemyLevel.text = _character.iLevel.ToString();

        scriptBattleSkillEffectIconListMgr.Init(_battleCharacter);

        UpdateHP();
    }
	
	/// <summary>
	/// Computes current/max HP clamped to 0..1 and picks the colors from it. The maximum is
	/// truncated to int first. Example: 450 of 1500 gives 0.3, which is not below 0.3, so the bar
	/// is yellow; 0.29 would be red.
	/// </summary>
	public void UpdateHP()
	{		
		float hp = 0, maxHp = 0;
		if(_battleMonster != null)
		{
			hp = _battleMonster.hp;
			maxHp = (int)_monster.arrTotalInstanceCombatStats[(int)eCombatStat.hp];
		}
		else if(_battleCharacter != null)
		{
			hp = _battleCharacter.hp;
			maxHp = (int)_character.arrTotalInstanceCombatStats[(int)eCombatStat.hp];
		}
		
		float fHpRatio = hp/maxHp;
		if(fHpRatio  < 0)	fHpRatio = 0;
		if(fHpRatio > 1)	fHpRatio = 1;
		
		sliderEnemyHP.value = fHpRatio;
		
		// At zero HP the face, its background and the bar are grayed out to mark the enemy as
		// down.
		if(fHpRatio <= 0)
		{
			textureEnemyFaceIcon.color = Color.gray;
			spriteEnemyFaceBG.color = Color.gray;
			spriteEnemyHP.color = Color.black;				
		}
		else
		{
			textureEnemyFaceIcon.color = Color.white;
			spriteEnemyFaceBG.color = Color.white;
			if(fHpRatio < 0.3f)
				spriteEnemyHP.color = Color.red;
			else if (fHpRatio < 0.6f)
				spriteEnemyHP.color = Color.yellow;
			else
				spriteEnemyHP.color = Color.green;
		}
	}
	#endregion
}
