/*
 * Battle overlay for the current giant boss. Init fills its art, names, level and grade marks from
 * P3GaintBossMgr. UpdateHP refreshes the HP slider and text. FadeUI, also reached through
 * GiantSceneEnd, fades the panel out and then deactivates it. Init must run before UpdateHP, which
 * reads the stored manager.
 */
using UnityEngine;
using dralelor;

public class UIGiantBossIconMgrForBattle : MonoBehaviour
{
	public UISprite spriteIconBG;
	public UISprite spriteElement;
	public UISprite spritePropensity;
	public UILabel labelName;
	public UISprite spriteTitleBG;
	public UILabel labelName_2;
	public UILabel labelHP;
	public UILabel labelLevel;
	public UISlider sliderBossHP;
	public UISprite[] spriteGrade;
	public UISprite spriteBlack;
	public UIPanel panelRoot;

	private P3GaintBossMgr _giantBossMgr;

	public void Init( P3GaintBossMgr giantBossMgr )
	{
		if( giantBossMgr == null )
			return;

		_giantBossMgr = giantBossMgr;

		spriteIconBG.spriteName = string.Format( "UI_GiantBoss{0:D02}", _giantBossMgr.tiDungeonGaintBoss.element_type );
		spriteElement.spriteName = P3String.GetCardElementIconFileName( ( eElement ) _giantBossMgr.tiDungeonGaintBoss.element_type, false );
		spritePropensity.spriteName = P3String.GetHeroPropensityIconFileName( _giantBossMgr.tiDungeonGaintBoss.mob6_propensity_type, false );
		labelName.text = _giantBossMgr.tiBossMonster.NSL_name();
		labelName_2.text = _giantBossMgr.tiBossMonster.NSL_name();
		labelLevel.text = P3String.GetLevelString( ( int ) _giantBossMgr.level );

		// Clears every grade mark, then lights the first BossGrade() of them. Grades beyond the
		// array are ignored: grade 5 with 3 sprites lights all 3.
		for( int i = 0; i < spriteGrade.Length; ++i )
		{
			spriteGrade[i].enabled = false;
		}

		for( int i = 0; i < _giantBossMgr.BossGrade() ; ++i )
		{
			if( i < spriteGrade.Length )
			{
				spriteGrade[i].enabled = true;
			}
		}
	}

	/// <summary>
	/// Reduces the overlay to the enlarged boss art (311x186), hiding the title, name, element and
	/// propensity.
	/// </summary>
	public void IntResult()
	{
		labelName.enabled = false;
		spriteTitleBG.enabled = false;
		spritePropensity.enabled = false;
		spriteElement.enabled = false;
		spriteIconBG.width = 311;
		spriteIconBG.height = 186;
	}

	public void UpdateHP()
	{
		float currentHP = _giantBossMgr.CurrentGiantBossHP;
		float totalHP = _giantBossMgr.TotalGiantBossHP;

		// Float division gives the slider's 0 to 1 fill, e.g. 2500 of 10000 HP is 0.25.
		sliderBossHP.value = currentHP / totalHP;
		labelHP.text = string.Format( "{0}/{1}", currentHP, totalHP );
	}

	public void GiantSceneEnd()
	{
		FadeUI();
	}

	public void FadeUI()
	{
		// After a 2 second delay, iTween drives a value from 1 to 0 over 1 second. Each step goes
		// to UpdateSpriteBlack as the panel alpha, and FinishedFadeUI runs at the end.
		iTween.ValueTo( gameObject, iTween.Hash( "delay", 2.0f, "from", ( int ) 1, "to", ( int ) 0, "time", 1.0f, "onupdate", "UpdateSpriteBlack", "oncomplete", "FinishedFadeUI", "onupdatetarget", gameObject ) );
	}

	void FinishedFadeUI()
	{
		spriteBlack.gameObject.SetActive( false );
		gameObject.SetActive( false );
		// Alpha is reset only after deactivation, so the panel is fully visible the next time it
		// is enabled.
		panelRoot.alpha = 1.0f;
	}

	void UpdateSpriteBlack( float alpah )
	{
	   panelRoot.alpha = alpah;
	}

}
