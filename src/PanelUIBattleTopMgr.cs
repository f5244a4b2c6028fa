/*
 * Drives the battle screen's top bar. It registers itself in a global slot, and Awake picks which
 * widgets show for the current battle scene type. It then shows floor or stage info, DP/BP
 * counters and an mm:ss timer that updates every frame until IS_CLEAR is set. The auto-puzzle,
 * auto-skill and game-speed buttons flip global settings and redraw their sprites. Auto puzzle is
 * gated by IsNotFirstFloor, which also greys the button when it fails. A coroutine counts down the
 * remaining 4x-speed time.
 */
using System;
using System.Collections;
using UnityEngine;

public class PanelUIBattleTopMgr : MonoBehaviour
{
	public UISprite spriteTowerIcon;

	public UILabel labelTowerInfo;

	public UILabel labelTowerFloorNumber;

	public UILabel labelDP;

	public UILabel labelBP;

	public UISprite buttonPuzzleAuto;

	public UISprite buttonAuto;

	public UISprite buttonGameSpeed;

	public GameObject buttonPause;

	public UILabel label4xLeftTime;

	public UIWantedMonListObjMgr wantedmon_mgr;

	public GameObject wantedObj;

	public UILabel labelTimer;

	/// <summary>
	/// While true, Update stops rewriting the timer label; it is set through IS_CLEAR and reset to
	/// false in Awake.
	/// </summary>
	private bool is_clear;

	/// <summary>
	/// Records whether the tutorial panel was already active when the first-floor notice was shown.
	/// </summary>
	private bool is_actived;

	public GameObject goTowerInfo;

	/// <summary>
	/// Write-only; only the timer in Update reads the stored flag.
	/// </summary>
	public bool IS_CLEAR
	{
		set
		{
			is_clear = value;
		}
	}

	private void Awake()
	{
		// Registers this instance globally; OnDestroy empties the slot again.
		if (P3GlobalDatas.scriptUIBattleTop != this)
		{
			P3GlobalDatas.scriptUIBattleTop = this;
		}
		// For dungeon and event scene types during the puzzle tutorial, auto skill, auto puzzle
		// and turbo are forced off on normal-tower floor 1 or 2 when TryOpenTutorial succeeds for
		// the matching scenario.
		if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eDungeon || P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.EventRandomGiantBoss || P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.EventSummonGiantBoss || P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.EventNpcBuy || P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.EventNpcPresent)
		{
			if (PuzzleTutorialMgr.Instance.IsPuzzleTutorial())
			{
				if (P3TutorialMgr.TryOpenTutorial(eTutorialType.Scenario1_Clear) && P3GlobalBattleDatas._puzzlelogic.currentfloor == 1 && P3GlobalDatas.currTowerType == eTowerType.Normal)
				{
					SystemSettingMgr.bAutoSkill = false;
					SystemSettingMgr.bAutoPuzzle = false;
					SystemSettingMgr.bTurboMode = false;
				}
				else if (P3TutorialMgr.TryOpenTutorial(eTutorialType.Scenario2_Clear) && P3GlobalBattleDatas._puzzlelogic.currentfloor == 2 && P3GlobalDatas.currTowerType == eTowerType.Normal)
				{
					SystemSettingMgr.bAutoSkill = false;
					SystemSettingMgr.bAutoPuzzle = false;
					SystemSettingMgr.bTurboMode = false;
				}
			}
			goTowerInfo.SetActive(true);
		}
		if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eSuperBoss)
		{
			if (wantedmon_mgr == null)
			{
				// If no wanted-monster widget is assigned, one is cloned from wantedObj and placed
				// under the tower info at 0.7 scale, 105 units to the left.
				GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(wantedObj);
				gameObject.transform.parent = goTowerInfo.transform;
				gameObject.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
				gameObject.transform.localPosition = new Vector3(-105f, 0f, 0f);
				wantedmon_mgr = gameObject.GetComponent<UIWantedMonListObjMgr>();
			}
			goTowerInfo.SetActive(true);
		}
		// The auto-skill button reflects the current global setting from the start.
		UpdateAutoSprite();
		if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eDungeon || P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.EventRandomGiantBoss || P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.EventSummonGiantBoss || P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.EventNpcBuy || P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.EventNpcPresent)
		{
			// The puzzle-auto sprite is only refreshed online on a cleared floor; if
			// IsNotFirstFloor fails, it greys the button itself.
			if (P3GlobalDatas.bUseServer && IsNotFirstFloor())
			{
				UpdatePuzzleAutoSprite();
			}
		}
		else if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eWave)
		{
			// Wave shows pause. Castle also hides auto, speed and the timer. Other types keep
			// pause hidden, and all three hide the puzzle-auto button.
			UpdateTowerInfo();
			HidePuzzleAutoButton();
			buttonPause.SetActive(value: true);
		}
		else if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eCastle)
		{
			UpdateTowerInfo();
			HidePuzzleAutoButton();
			buttonPause.SetActive(value: false);
			buttonAuto.gameObject.SetActive(value: false);
			buttonGameSpeed.gameObject.SetActive(value: false);
			labelTimer.transform.parent.gameObject.SetActive(value: false);
		}
		else
		{
			UpdateTowerInfo();
			HidePuzzleAutoButton();
			buttonPause.SetActive(value: false);
		}
		is_clear = false;
		// This draws the speed sprite without sending the speed over the network.
		UpdateGameSpeedSprite_NoSendPacket();
		if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eGiantBoss)
		{
			// Giant boss battles hide the timer's parent object.
			labelTimer.transform.parent.gameObject.SetActive(value: false);
		}
	}

	public void OnDestroy()
	{
		P3GlobalDatas.scriptUIBattleTop = null;
	}

	public void Init()
	{
		UpdateTowerInfo();
		Update4xLeftTime();
	}

	public void UpdateTowerInfo()
	{
		if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eDungeon || P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.EventRandomGiantBoss || P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.EventSummonGiantBoss || P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.EventNpcBuy || P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.EventNpcPresent)
		{
			spriteTowerIcon.spriteName = P3String.GetElementCrystalIconFileName(P3GlobalDatas.currTowerFloorElementType);
			// Event dungeons take the floor name from the event dungeon manager. Regular dungeons
			// read the name and floor from the dungeon table row, and the labels stay unchanged if
			// the row is missing.
			if (P3GlobalDatas.IsEventDungeon())
			{
				string eventDungeonFloorName = P3GameMgr.Instance.eventDungeonMgr.GetEventDungeonFloorName(P3GlobalDatas._currTowerFloor);
				labelTowerInfo.text = $"{eventDungeonFloorName}";
				labelTowerFloorNumber.text = $"{P3GlobalDatas._currTowerFloor}";
			}
			else
			{
				P3TIDungeon p3TIDungeon = (P3TIDungeon)P3TableMgr.Instance.GetData(eTableType.Dungeon, P3GlobalDatas.currTowerDungeonTableIndex);
				if (p3TIDungeon != null)
				{
					labelTowerInfo.text = $"{p3TIDungeon.NSL_scenario_name()}";
					labelTowerFloorNumber.text = $"{p3TIDungeon.floor}";
				}
			}
		}
		else if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.ePVP)
		{
			spriteTowerIcon.spriteName = P3String.GetTowerIconName(P3GlobalDatas.currTowerType);
			labelTowerInfo.text = Util.NSL("대전");
		}
		else if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eSuperBoss)
		{
			// Super boss hides the tower icon. When the wanted-monster widget exists, the boss's
			// monster name replaces the generic label text.
			spriteTowerIcon.gameObject.SetActive(value: false);
			labelTowerInfo.text = Util.NSL("현상수배");
			if (wantedmon_mgr != null)
			{
				wantedmon_mgr.gameObject.SetActive(value: true);
				wantedmon_mgr.Init(P3GameMgr.Instance.currSuperBoss, true, null, null);
				labelTowerInfo.text = P3GameMgr.Instance.currSuperBoss.tiMonster.NSL_name();
			}
		}
		else if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eWave)
		{
			P3TIDungeon tiWaveDungeon = P3GameMgr.Instance.waveDungeonMgr.tiWaveDungeon;
			// Wave battles take the icon from the wave dungeon's element, show the wave index and
			// blank the floor number.
			spriteTowerIcon.spriteName = P3String.GetElementCrystalIconFileName((eElement)tiWaveDungeon.element_type);
			labelTowerInfo.text = string.Format("Wave {0}", P3GameMgr.Instance.waveDungeonMgr.WaveIndex);
			labelTowerFloorNumber.text = string.Format(string.Empty);
		}
		else if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eCastle)
		{
			spriteTowerIcon.spriteName = P3String.GetTowerIconName(P3GlobalDatas.currTowerType);
			labelTowerInfo.text = string.Empty;
			labelTowerFloorNumber.text = string.Format(string.Empty);
		}
	}

	public void UpdateDP()
	{
		if (labelDP != null)
		{
			// Shows current over maximum, for example 3/5.
			labelDP.text = $"{P3GameMgr.Instance.iDP}/{P3GameMgr.Instance.iMaxDP}";
		}
	}

	public void UpdateBP()
	{
		if (labelBP != null)
		{
			labelBP.text = $"{P3GameMgr.Instance.iBP}/{P3GameMgr.Instance.iMaxBP}";
		}
	}

	public void ClickPuzzleAutoButton_OnlyUIClick()
	{
		// On a floor not yet cleared, a three-second notice appears in the tutorial panel instead
		// of a toggle.
		if (!IsNotFirstFloor())
		{
			string text = Util.NSL("1회 클리어 이후부터 가능합니다.");
			PanelTutorialMgr component = PanelTutorialMgr.Instance.gameObject.GetComponent<PanelTutorialMgr>();
			component.collider.enabled = false;
			GameObject gameObject = component.transform.FindChild("TutorialModeNoti").gameObject;
			// The tutorial panel is activated if hidden, and its prior state is kept in
			// is_actived.
			if (!component.gameObject.activeSelf)
			{
				is_actived = false;
				component.gameObject.SetActive(value: true);
			}
			else
			{
				is_actived = true;
			}
			if (!PuzzleTutorialMgr.Instance.IsPuzzleTutorial() && PuzzleTutorialMgr.Instance.IsAllPuzzleTutorial())
			{
				PuzzleTutorialMgr.Instance.TutorialOff();
			}
			// Cancelling first restarts the three-second hide timer when the button is tapped
			// repeatedly.
			CancelInvoke("HideTextBoxForPuzzle");
			component.ShowTextBoxForPuzzle(0, 480, text);
			Invoke("HideTextBoxForPuzzle", 3f);
		}
		else if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eDungeon || P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.EventRandomGiantBoss || P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.EventSummonGiantBoss || P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.EventNpcBuy || P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.EventNpcPresent)
		{
			// The global auto-puzzle setting is flipped, any running auto puzzle is stopped, and
			// the button is redrawn.
			SystemSettingMgr.bAutoPuzzle = !SystemSettingMgr.bAutoPuzzle;
			P3GlobalBattleDatas._puzzlelogic.StopPuzzleAuto();
			UpdatePuzzleAutoSprite();
		}
	}

	public void ClickPuzzleAutoButton()
	{
		// Online, the toggle needs a cleared floor and a dungeon or event scene. Offline, only
		// plain dungeons qualify, with no floor check.
		if (P3GlobalDatas.bUseServer)
		{
			if (IsNotFirstFloor() && (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eDungeon || P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.EventRandomGiantBoss || P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.EventSummonGiantBoss || P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.EventNpcBuy || P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.EventNpcPresent))
			{
				SystemSettingMgr.bAutoPuzzle = !SystemSettingMgr.bAutoPuzzle;
				P3GlobalBattleDatas._puzzlelogic.StopPuzzleAuto();
				UpdatePuzzleAutoSprite();
			}
		}
		else if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eDungeon)
		{
			SystemSettingMgr.bAutoPuzzle = !SystemSettingMgr.bAutoPuzzle;
			P3GlobalBattleDatas._puzzlelogic.StopPuzzleAuto();
			UpdatePuzzleAutoSprite();
		}
	}

	private void HideTextBoxForPuzzle()
	{
		PanelTutorialMgr component = PanelTutorialMgr.Instance.gameObject.GetComponent<PanelTutorialMgr>();
		component.HideTextBoxForPuzzle();
	}

	public void Update()
	{
		if (labelTimer != null && !is_clear)
		{
			// Seconds become mm:ss. For example, 125.7 truncates to 125, which gives 2 minutes and
			// 5 seconds, shown as 02:05.
			float num = NewBattleManager.Instance.fEntertime;
			int num2 = (int)num / 60;
			int num3 = (int)num % 60;
			labelTimer.text = $"{num2:D02}:{num3:D02}";
		}
	}

	protected bool IsNotFirstFloor()
	{
		// Reports whether the current floor counts as already cleared, which is what unlocks auto
		// puzzle.
		bool result = false;
		int num = P3GlobalDatas._currTowerFloor;
		// Normal-tower floor 2 passes when the second scenario tutorial check succeeds.
		if (P3TutorialMgr.TryOpenTutorial(eTutorialType.Scenario2_Clear) && P3GlobalDatas._currTowerFloor == 2 && P3GlobalDatas.currTowerType == eTowerType.Normal)
		{
			result = true;
		}
		else
		{
			switch (P3GlobalDatas.currTowerType)
			{
			case eTowerType.Normal:
				// Normal floors pass at or below the highest cleared floor; for example, floor 7
				// passes with a maximum of 9.
				if (num <= (int)P3GameMgr.Instance.aClearedMaxFloor[(int)P3GlobalDatas.currTowerType])
				{
					result = true;
				}
				break;
			case eTowerType.Elite:
				// Elite, week and element towers index a per-floor clear flag by floor number.
				if ((bool)P3GameMgr.Instance.aEliteFloorClearFlags[num])
				{
					result = true;
				}
				break;
			case eTowerType.Week:
				if ((bool)P3GameMgr.Instance.aWeekFloorClearFlags[num])
				{
					result = true;
				}
				break;
			case eTowerType.Element:
				if ((bool)P3GameMgr.Instance.aElementFloorClearFlags[num])
				{
					result = true;
				}
				break;
			case eTowerType.EventRandomGiantBoss:
			case eTowerType.EventSummonGiantBoss:
			case eTowerType.EventNpcShop:
			case eTowerType.EventNpcPresent:
				// Event towers ask the event dungeon manager whether the floor was cleared.
				if (P3GameMgr.Instance.eventDungeonMgr.GetEventFloorClear(num))
				{
					result = true;
				}
				break;
			default:
				// Any other tower type passes.
				result = true;
				break;
			}
		}
		// A false result also stops auto puzzle and greys the button, so simply calling this
		// method changes the UI.
		if (!result)
		{
			P3GlobalBattleDatas._puzzlelogic.StopPuzzleAutoForFirstFloor();
			DisablePuzzleAuto();
		}
		return result;
	}

	public void ClickAutoButton()
	{
		if (P3GlobalDatas.bUseServer)
		{
			// The required level is 1, so the notice only appears when userLevel is below 1, and
			// only online.
			string text = string.Format(Util.NSL("자동 스킬 기능은 유저 레벨 {0}부터 사용가능합니다."), 1);
			if ((int)P3GameMgr.Instance.account.userLevel < 1)
			{
				PanelTutorialMgr component = PanelTutorialMgr.Instance.gameObject.GetComponent<PanelTutorialMgr>();
				component.collider.enabled = false;
				GameObject gameObject = component.transform.FindChild("TutorialModeNoti").gameObject;
				// The tutorial-mode notice object is hidden before the text box shows.
				if (gameObject != null)
				{
					gameObject.SetActive(value: false);
				}
				component.ShowTextBoxForPuzzle(0, 480, text);
				Invoke("HideTextBoxForPuzzle", 3f);
				return;
			}
		}
		SystemSettingMgr.bAutoSkill = !SystemSettingMgr.bAutoSkill;
		// Turning auto skill on resets the auto manager before enabling its logic; turning it off
		// only disables the logic.
		if (SystemSettingMgr.bAutoSkill)
		{
			NewBattleManager.Instance.PlayerAutoMgr.Reset();
			NewBattleManager.Instance.PlayerAutoMgr.IsUpdateAutoLogic = true;
		}
		else
		{
			NewBattleManager.Instance.PlayerAutoMgr.IsUpdateAutoLogic = false;
		}
		UpdateAutoSprite();
	}

	public void ClickGameSpeedButton()
	{
		// Blocked only online, when the user level is below 1 and the 4x-speed flag is not set.
		if (P3GlobalDatas.bUseServer && (int)P3GameMgr.Instance.account.userLevel < 1 && !P3GameMgr.Instance.bGameSpeedx4)
		{
			string text = string.Format(Util.NSL("게임 배속 기능은 유저 레벨 {0}부터 사용가능합니다."), 1);
			PanelTutorialMgr component = PanelTutorialMgr.Instance.gameObject.GetComponent<PanelTutorialMgr>();
			component.collider.enabled = false;
			GameObject gameObject = component.transform.FindChild("TutorialModeNoti").gameObject;
			if (gameObject != null)
			{
				gameObject.SetActive(value: false);
			}
			component.ShowTextBoxForPuzzle(0, 480, text);
			Invoke("HideTextBoxForPuzzle", 3f);
		}
		else
		{
			// Steps to the next turbo mode and applies the move and animation speed, then redraws
			// the sprite and sends or applies the speed.
			P3GlobalDatas.SetNextBattleTurboMode();
			NewBattleManager.Instance.SetMoveAniSpeed();
			UpdateGameSpeedSprite();
		}
	}

	private void HidePuzzleAutoButton()
	{
		buttonPuzzleAuto.gameObject.SetActive(value: false);
	}

	public void DisablePuzzleAuto()
	{
		// Uses the same off sprite and grey labels as UpdatePuzzleAutoSprite, whatever the current
		// setting.
		buttonPuzzleAuto.spriteName = "autopuzzle1";
		UILabel[] componentsInChildren = buttonPuzzleAuto.gameObject.GetComponentsInChildren<UILabel>();
		foreach (UILabel uILabel in componentsInChildren)
		{
			uILabel.color = Color.gray;
		}
	}

	public void UpdatePuzzleAutoSprite()
	{
		if (SystemSettingMgr.bAutoPuzzle)
		{
			buttonPuzzleAuto.spriteName = "autopuzzle";
			UILabel[] componentsInChildren = buttonPuzzleAuto.gameObject.GetComponentsInChildren<UILabel>();
			foreach (UILabel uILabel in componentsInChildren)
			{
				uILabel.color = Color.white;
			}
		}
		else
		{
			buttonPuzzleAuto.spriteName = "autopuzzle1";
			UILabel[] componentsInChildren2 = buttonPuzzleAuto.gameObject.GetComponentsInChildren<UILabel>();
			foreach (UILabel uILabel2 in componentsInChildren2)
			{
				uILabel2.color = Color.gray;
			}
		}
	}

	private void UpdateAutoSprite()
	{
		if (SystemSettingMgr.bAutoSkill)
		{
			buttonAuto.spriteName = "skill";
			UILabel[] componentsInChildren = buttonAuto.gameObject.GetComponentsInChildren<UILabel>();
			foreach (UILabel uILabel in componentsInChildren)
			{
				uILabel.color = Color.white;
			}
		}
		else
		{
			buttonAuto.spriteName = "skill1";
			UILabel[] componentsInChildren2 = buttonAuto.gameObject.GetComponentsInChildren<UILabel>();
			foreach (UILabel uILabel2 in componentsInChildren2)
			{
				uILabel2.color = Color.gray;
			}
		}
	}

	public void UpdateGameSpeedSprite_NoSendPacket()
	{
		eBattleTurboMode battleTurboMode = P3GlobalDatas.GetBattleTurboMode();
		// Only x1 and x2 have sprites; any other mode leaves the current sprite unchanged.
		switch (battleTurboMode)
		{
		case eBattleTurboMode.x1:
			buttonGameSpeed.spriteName = "speedx1";
			break;
		case eBattleTurboMode.x2:
			buttonGameSpeed.spriteName = "speedx2";
			break;
		}
	}

	private void UpdateGameSpeedSprite()
	{
		eBattleTurboMode battleTurboMode = P3GlobalDatas.GetBattleTurboMode();
		switch (battleTurboMode)
		{
		case eBattleTurboMode.x1:
			buttonGameSpeed.spriteName = "speedx1";
			break;
		case eBattleTurboMode.x2:
			buttonGameSpeed.spriteName = "speedx2";
			break;
		}
		// Online, the chosen speed is sent with the tower type; offline, it is applied locally.
		if (BattleNetWork.Instance.IsConnectOnline())
		{
			BattleNetWork.Instance.ReqDungeonBattleSpeed(P3GlobalDatas.GetGameSpeedForBattle(), P3GlobalDatas.currTowerType);
		}
		else
		{
			P3GlobalDatas.SetGameSpeedForBattle();
		}
	}

	public void Update4xLeftTime()
	{
		// Stopping first keeps at most one string-started countdown running.
		StopCoroutine("Co_Update4xLeftTime");
		if (P3GameMgr.Instance.bGameSpeedx4)
		{
			StartCoroutine("Co_Update4xLeftTime");
		}
		else
		{
			label4xLeftTime.text = $"{Util.NSL("4배속")} : {Util.NSL("없음")}";
		}
	}

	private IEnumerator Co_Update4xLeftTime()
	{
		// Refreshes the remaining time once a second until the flag clears or the server clock
		// passes the expiry.
		while (P3GameMgr.Instance.bGameSpeedx4 && P3GameMgr.Instance.dtGameSpeedx4ExpireDate > Util.GetDateTimeNowByServer())
		{
			label4xLeftTime.text = $"{Util.NSL("4배속")} : {Util.GetLeftTimeStringFromDateTime(P3GameMgr.Instance.dtGameSpeedx4ExpireDate, false, false)}";
			yield return new WaitForSeconds(1f);
		}
		// Offline, expiry is handled locally: the flag is cleared, the expiry is set to now, the
		// speed is reapplied and the sprite is redrawn.
		if (!P3GlobalDatas.bUseServer)
		{
			P3GameMgr.Instance.bGameSpeedx4 = false;
			P3GameMgr.Instance.dtGameSpeedx4ExpireDate = DateTime.Now;
			P3GlobalDatas.SetGameSpeedForBattle();
			NewBattleManager.Instance.SetMoveAniSpeed();
			UpdateGameSpeedSprite_NoSendPacket();
		}
		label4xLeftTime.text = $"{Util.NSL("4배속")} : {Util.NSL("없음")}";
		yield return null;
	}
}
