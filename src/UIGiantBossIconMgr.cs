/*
 * Shows a giant boss card with a retry countdown. Init picks the previous season's boss when the
 * season is closed and previous data exists; otherwise it shows the current boss. It then writes
 * the timer immediately and restarts CoProcTime, which refreshes the label every 60 seconds.
 * Refreshing stops once the next try time has passed. InitPanel switches the card to a large,
 * icon-only layout with no timer.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using dralelor;

public class UIGiantBossIconMgr : MonoBehaviour
{
	public UISprite spriteBossIcon;
	public UISprite spriteElement;
	public UISprite spritePropensity;
	public UILabel labelName;
	public UILabel labelLevel;
	public UISprite spriteBG;
	public UISprite spriteBossMark;

	public UILabel labelTimer;
	public UISprite spriteTimer;

	private P3GaintBossMgr _giantBossMgr;
	/// <summary>
	/// Set true by each Init and false once the retry time is reached, which stops CoProcTime's
	/// refreshes.
	/// </summary>
	private bool _bUpdateRetryLeftTime = true;

	public void Init( P3GaintBossMgr giantBossMgr )
	{
		if( giantBossMgr == null )
			return;

		_giantBossMgr = giantBossMgr;

		if( _giantBossMgr.IsSeasonOpen() == false &&
			_giantBossMgr.tiPrevDungeonGaintBoss != null &&
			_giantBossMgr.tiPrevBossMonster != null )
		{
			UpdateContents( _giantBossMgr.tiPrevDungeonGaintBoss, _giantBossMgr.tiPrevBossMonster, _giantBossMgr.GetPrevGiantBossLevel() );
		}
		else
		{
			UpdateContents( _giantBossMgr.tiDungeonGaintBoss, _giantBossMgr.tiBossMonster, ( int )_giantBossMgr.level );
		}

		UpdateRetryLeftTime();

		_bUpdateRetryLeftTime = true;

		// Starting and stopping by name lets repeated Init calls replace the running loop instead
		// of stacking loops.
		StopCoroutine( "CoProcTime" );
		StartCoroutine( "CoProcTime" );
	}


	IEnumerator CoProcTime()
	{
		while( true )
		{
			// The first refresh comes 60 seconds after Init, since Init already updated the label,
			// so the countdown moves in one-minute steps.
			yield return new WaitForSeconds( 60.0f );
			if( _bUpdateRetryLeftTime == true )
				UpdateRetryLeftTime();
		}
	}


	void UpdateRetryLeftTime()
	{
		// Compares against server time, so a wrong device clock does not affect the countdown.
		if( _giantBossMgr.dtNextTryTime > Util.GetDateTimeNowByServer() )
		{
			labelTimer.text = Util.GetLeftTimeStringFromDateTime( _giantBossMgr.dtNextTryTime, true, true );
		}
		else
		{
			_bUpdateRetryLeftTime = false;
			labelTimer.text = "Ready";
		}
	}

	/// <summary>
	/// Hides every label and sprite except the boss icon, then enlarges it to 311x186 at y = 17
	/// with depth 39.
	/// </summary>
	public void InitPanel()
	{
		labelLevel.enabled = false;
		spriteElement.enabled = false;
		spriteBossMark.enabled = false;
		spritePropensity.enabled = false;
		spriteBG.enabled = false;
		labelName.enabled = false;

		spriteBossIcon.width = 311;
		spriteBossIcon.height = 186;
		spriteBossIcon.transform.localScale = Vector3.one;
		Vector3 pos = spriteBossIcon.transform.localPosition;
		pos.y = 17.0f;
		spriteBossIcon.transform.localPosition = pos;

		spriteBossIcon.depth = 39;

		spriteTimer.enabled = false;
		labelTimer.enabled = false;
	}

	void UpdateContents( P3TIDungeonSuperBoss tiDungeonGaintBoss, P3TIMonster tiBossMonster, int iLevel )
	{
		// The element type is formatted to two digits, e.g. element 3 gives "UI_GiantBoss03".
		spriteBossIcon.spriteName = string.Format( "UI_GiantBoss{0:D02}", tiDungeonGaintBoss.element_type );
		spriteElement.spriteName = P3String.GetCardElementIconFileName( ( eElement ) tiDungeonGaintBoss.element_type, false );
		spritePropensity.spriteName = P3String.GetHeroPropensityIconFileName( tiDungeonGaintBoss.mob6_propensity_type, false );
		labelName.text = tiBossMonster.NSL_name();
		labelLevel.text = P3String.GetLevelString( iLevel );
	}
}
