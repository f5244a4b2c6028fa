/*
 * Shows the wave dungeon panel: a challenge message, the remaining tries, record labels for slots
 * 1 through 7 with the current week's slot highlighted, and an OK button that is enabled only
 * while tries remain. Init must run first, because it caches the wave dungeon manager that
 * UpdateContents and UpdateButtonOk read. The enter and exit slides go through UIEnterExitMgr, and
 * the buttons forward to the main scene manager by message name.
 */
using UnityEngine;

public class PanelWaveMgr : MonoBehaviour
{
	public UILabel labelTitle;
	public GameObject goButtonClose;
	public UIEnterExitMgr scriptEnterExitMgr;
	public UILabel labelTextMessage;
	public UILabel labelMessage1;
	public UIButton buttonOk;
	public UILabel labelMessage2;
	public UISprite[] aSpriteBright = new UISprite[8];
	public UILabel[] aLabelRecord = new UILabel[8];

	P3WaveDungeonMgr _waveDungeonMgr = null;

	public void Init()
	{
		_waveDungeonMgr = P3GameMgr.Instance.waveDungeonMgr;
		UpdateContents();
		// The enter animation counts as a first entry and comes from the right only when the
		// previous main mode was not Wave.
		PanelMoveEnter(true, (P3GlobalDatas.scriptMainSceneMgr.prevMainSceneMode != eMainMode.Wave), gameObject, "FirstEnterAniComplete");
	}

	void FirstEnterAniComplete()
	{
	}

	void PanelMoveEnter(bool bFirst, bool bFromRight, GameObject targetObject, string targetFunc)
	{
		scriptEnterExitMgr.ClearMoveObjects();
		scriptEnterExitMgr.OnEnter(bFirst, bFromRight, targetObject, targetFunc);
	}

	public void PanelMoveExit(bool bToRight, GameObject targetObject, string targetFunc)
	{
		scriptEnterExitMgr.ClearMoveObjects();
		scriptEnterExitMgr.OnExit(bToRight, targetObject, targetFunc);
	}

	void UpdateContents()
	{
		string strTmp = Util.NSL("각양각색의 영웅이 출현하는 총 {0} 웨이브의 방어전!");
		labelTextMessage.text = string.Format(strTmp, P3Constant.ABYSS_DUNGEON_MAX_WAVE);

		labelMessage1.text = string.Format("{0}\n{1} : {2}", Util.NSL("심연의 던전에 도전하기"), Util.NSL("남은횟수"), _waveDungeonMgr.iWaveDungeonKey);

		// Slots start at 1, so element 0 of the 8-element arrays is never used; a record at or
		// above the max wave shows Max instead of a number.
		for(int i = 1; i <= 7; ++i)
		{
			if(P3Constant.ABYSS_DUNGEON_MAX_WAVE <= _waveDungeonMgr.aWaveRecord[i])
			{
				aLabelRecord[i].text = Util.NSL("Max\nWave");
			}
			else
			{
				aLabelRecord[i].text = string.Format("{0}\nWave", _waveDungeonMgr.aWaveRecord[i]);
			}

			// Only the slot whose number equals iCurrentWeekIndex stays bright.
			if(i == P3GameMgr.Instance.floorClearMissionMgr.iCurrentWeekIndex)
			{
				if(false == aSpriteBright[i].gameObject.activeSelf)
					aSpriteBright[i].gameObject.SetActive(true);
			}
			else
			{
				if(true == aSpriteBright[i].gameObject.activeSelf)
					aSpriteBright[i].gameObject.SetActive(false);
			}
		}

		// With no tries left, the extra message is shown, and UpdateButtonOk disables OK.
		if(0 < _waveDungeonMgr.iWaveDungeonKey)
		{
			if(true == labelMessage2.gameObject.activeSelf)
				labelMessage2.gameObject.SetActive(false);
		}
		else
		{
			if(false == labelMessage2.gameObject.activeSelf)
				labelMessage2.gameObject.SetActive(true);
		}
		UpdateButtonOk();
	}

	void UpdateButtonOk()
	{
		if(0 < _waveDungeonMgr.iWaveDungeonKey)
		{
			buttonOk.isEnabled = true;
		}
		else
		{
			buttonOk.isEnabled = false;
		}
	}

	public void OnClicked_Close()
	{
		if(null != P3GlobalDatas.scriptMainSceneMgr)
			P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_ClosePanel", SendMessageOptions.DontRequireReceiver);
	}

	public void OnClicked_ViewReward()
	{
		if(null != P3GlobalDatas.scriptMainSceneMgr)
			P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_SubMenuButton_WaveReward", SendMessageOptions.DontRequireReceiver);
	}

	public void OnClicked_Ok()
	{
		// The tower type is set before the battle ready message is sent, so it is already Wave
		// when the message is handled.
		P3GlobalDatas.currTowerType = eTowerType.Wave;
		if(null != P3GlobalDatas.scriptMainSceneMgr)
			P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_SubMenuButton_BattleReady", SendMessageOptions.DontRequireReceiver);
	}
}
