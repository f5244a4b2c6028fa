/*
 * Shows a wave title whose text depends on whether the battle scene is the castle type. FadeUI
 * waits two seconds, fades the root panel from 1 to 0 over one second, then deactivates the
 * object.
 */
using UnityEngine;

public class UIWaveIconMgr : MonoBehaviour {

	public UIPanel panelRoot;
	public UISprite spriteBlack;
	public UILabel labelWaveName;


	public void Init( )
	{
		if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eCastle)
		{
			labelWaveName.text	= Util.NSL("마왕성", string.Empty);
		}
		else
		{
			labelWaveName.text	= Util.NSL("심연의 던전", string.Empty);
		}
	}

	public void WaveSceneEnd( )
	{
		FadeUI( );
	}

	public void FadeUI( )
	{
		iTween.ValueTo(gameObject,
			iTween.Hash("delay", 2.0f, "from", 1, "to", 0, "time", 1.0f, "onupdate", "UpdateSpriteBlack", "oncomplete", "FinishedFadeUI", "onupdatetarget",gameObject));
	}

	void FinishedFadeUI( )
	{
		gameObject.SetActive( false );
	}

	void UpdateSpriteBlack(float alpah)
	{
		panelRoot.alpha = alpah;
	}
}
