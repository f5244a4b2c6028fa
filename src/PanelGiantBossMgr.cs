/*
 * Shows the giant boss panel: boss icon, grade stars, level, name, total HP, season time left,
 * retry countdown and an OK button. Init reads the boss state from P3GameMgr, fills every field
 * and plays the enter animation. When the animation finishes, CoProcTime refreshes the timers and
 * the button once a second until the panel is disabled. When the season ends, a message appears
 * whose confirmation closes the panel. OK sets the tower type and asks the main scene to open
 * battle preparation.
 */
using UnityEngine;
using System.Collections;

public class PanelGiantBossMgr : MonoBehaviour {
	public	UILabel					labelTitle = null;

	public	GameObject				goButtonClose = null;

	public	UIEnterExitMgr			scriptEnterExitMgr = null;

	public	UIGiantBossIconMgr		scriptUIGiantBossIconMgr = null;

	public	GameObject				goGradeRoot = null;

	public	UILabel					labelLevel = null;
	public	UILabel					labelName = null;

	public	UIProgressBar			pbHP = null;
	public	UILabel					labelHP = null;

	public	UILabel					labelLeftTime = null;
	public	UILabel					labelRertyLeftTime = null;

	public	UIButton				buttonOk = null;

	public	UISprite[]				aSpriteGrades = new UISprite[7];

	private P3GaintBossMgr			_giantBossMgr = null;

	/// <summary>
	/// Cleared once its countdown runs out, so the coroutine stops refreshing that label; Init sets
	/// both back to true.
	/// </summary>
	private bool					_bUpdateLeftTime = true;
	private bool					_bUpdateRetryLeftTime = true;

	//-------------------------------------------------------------------------------------------------------
	private void OnDisable() {
		// The coroutine was started by name, so stopping it by the same string name ends it.
		StopCoroutine("CoProcTime");
	}
	
	//-------------------------------------------------------------------------------------------------------
	public void Init() {
		_giantBossMgr		= P3GameMgr.Instance.gaintBossMgr;
		_bUpdateLeftTime = true;
		_bUpdateRetryLeftTime = true;
		
		UpdateContents();
		
		// The panel enters from the right unless the previous main mode was already GiantBoss.
		scriptEnterExitMgr.OnEnterReady( true, (P3GlobalDatas.scriptMainSceneMgr.prevMainSceneMode == eMainMode.GiantBoss ? false : true) );
		PanelMoveEnter( true, (P3GlobalDatas.scriptMainSceneMgr.prevMainSceneMode == eMainMode.GiantBoss ? false : true), gameObject, "FirstEnterAniComplete" );
	}
	
	private void FirstEnterAniComplete() {
		StartCoroutine("CoProcTime");
	}
	
	//-------------------------------------------------------------------------------------------------------
	private void PanelMoveEnter(bool bFirst_, bool bFromRight_, GameObject targetObject_, string targetFunc_) {
		scriptEnterExitMgr.ClearMoveObjects();
		scriptEnterExitMgr.OnEnter(bFirst_, bFromRight_, targetObject_, targetFunc_ );
	}
	
	public void PanelMoveExit(bool bToRight, GameObject targetObject, string targetFunc) {
		scriptEnterExitMgr.ClearMoveObjects();
		scriptEnterExitMgr.OnExit(bToRight, targetObject, targetFunc );
	}

	//-------------------------------------------------------------------------------------------------------
	private void UpdateContents() {
		scriptUIGiantBossIconMgr.Init(_giantBossMgr);
		scriptUIGiantBossIconMgr.InitPanel();
		
		UpdateGradeStar(_giantBossMgr.tiDungeonGaintBoss.mob6_grade);
		
		labelLevel.text = P3String.GetLevelString((int)_giantBossMgr.level);
		labelName.text	= _giantBossMgr.tiBossMonster.NSL_name();
		
		UpdateHP();
		UpdateLeftTime();
		UpdateRetryLeftTime();
		
		UpdateButtonOk();
	}
	
	//-------------------------------------------------------------------------------------------------------
	private void UpdateGradeStar(int iGrade_) {
		if (goGradeRoot == null) return;
		
		if (goGradeRoot.activeSelf == false) goGradeRoot.SetActive(true);

		// Only indices 1 to 6 of the array are used. Grade 4 turns stars 1–4 on and stars 5–6 off.
		for (int iIndex = 1; iIndex <= 6; iIndex++) {
			if (iIndex <= iGrade_)	aSpriteGrades[iIndex].gameObject.SetActive(true);
			else					aSpriteGrades[iIndex].gameObject.SetActive(false);
		}
		
		// Moves the star row 25 units left for each star beyond the first: grade 1 gives x = 0,
		// grade 4 gives x = -75.
		goGradeRoot.transform.localPosition = new Vector3(25*(1-iGrade_), goGradeRoot.transform.localPosition.y, goGradeRoot.transform.localPosition.z);
	}
	
	private void UpdateHP() {
		// HP is shown as the sum of three parts. For example, 100+200+0 out of 200+200+200 gives
		// 300/600, a bar value of 0.5. The float cast keeps the ratio from being truncated by
		// integer division.
		int iHP		 = (int)_giantBossMgr.hp1 + (int)_giantBossMgr.hp2 + (int)_giantBossMgr.hp3;
		int iMaxHP	 = (int)_giantBossMgr.max_hp1 + (int)_giantBossMgr.max_hp2 + (int)_giantBossMgr.max_hp3;
		
		pbHP.value	 = (float)iHP/iMaxHP;
		labelHP.text = string.Format("{0}/{1}", iHP, iMaxHP);
	}
	
	private void UpdateLeftTime() {
		// Every language except Korean passes true to the time formatter.
		if (_giantBossMgr.dtExpireTime > Util.GetDateTimeNowByServer())	labelLeftTime.text = Util.GetLeftTimeStringFromDateTime(_giantBossMgr.dtExpireTime, (SystemSettingMgr.language != eP3Language.ko ? true : false), false);
		else {
			// Clearing the flag means the season-end message is shown only once.
			_bUpdateLeftTime = false;
			labelLeftTime.text = "00:00:00";
			SystemMsgMgr.Instance.ShowMessage(Util.NSL("거대 보스 시즌 종료"), Util.NSL("시즌이 종료되었습니다."), gameObject, "OnClicked_SeasonCloseConfirm");
		}
	}
	
	private void UpdateRetryLeftTime() {
		if (_giantBossMgr.dtNextTryTime > Util.GetDateTimeNowByServer())	labelRertyLeftTime.text = string.Format(Util.NSL("{0} 후에 재도전할 수 있습니다."), Util.GetLeftTimeStringFromDateTime(_giantBossMgr.dtNextTryTime, (SystemSettingMgr.language != eP3Language.ko ? true : false), false));
		else {
			_bUpdateRetryLeftTime = false;
			
			// Once the retry time has passed, the label is emptied and no longer updated.
			labelRertyLeftTime.text = string.Empty;
		}
	}

	private void UpdateButtonOk() {
		// OK is enabled only while the season is running and the next-try time is strictly in the
		// past.
		if (_giantBossMgr.dtExpireTime > Util.GetDateTimeNowByServer() && _giantBossMgr.dtNextTryTime < Util.GetDateTimeNowByServer()) {
			buttonOk.isEnabled = true;
		}
		else {
			buttonOk.isEnabled = false;
		}
	}

	//-------------------------------------------------------------------------------------------------------
	IEnumerator CoProcTime() {
		// The loop never ends on its own; OnDisable stops it.
		while (true) {
			yield return new WaitForSeconds(1);
			
			if (_bUpdateLeftTime) UpdateLeftTime();
			if (_bUpdateRetryLeftTime) UpdateRetryLeftTime();
			
			UpdateButtonOk();
		}
	}

	//-------------------------------------------------------------------------------------------------------
	public void OnClicked_Close() {
		if (P3GlobalDatas.scriptMainSceneMgr != null) P3GlobalDatas.scriptMainSceneMgr.SendMessage( "OnClicked_ClosePanel", SendMessageOptions.DontRequireReceiver);
	}
	
	public void OnClicked_ViewReward() {
		if (P3GlobalDatas.scriptMainSceneMgr != null) P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_SubMenuButton_GiantBossReward", SendMessageOptions.DontRequireReceiver);
	}
	
	public void OnClicked_Ok() {
		// The tower type is set before the message, so battle preparation sees the giant boss
		// type.
		P3GlobalDatas.currTowerType = eTowerType.GaintBoss;

		if (P3GlobalDatas.scriptMainSceneMgr != null) P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_SubMenuButton_BattleReady", SendMessageOptions.DontRequireReceiver);
	}
	
	//-------------------------------------------------------------------------------------------------------
	private void OnClicked_SeasonCloseConfirm() {
		// Closes the season-end message first, then closes the panel the same way the close button
		// does.
		SystemMsgMgr.Instance.CloseMessage();
		
		OnClicked_Close();
	}
}
