/*
 * Runs the PvP screen shown around a battle, and registers itself in P3GlobalDatas while it
 * exists. Init_PVPFirst places both parties, fills them with their hero faces and runs
 * ActionPVPFirst. ActionPVPFirst shows the ranks and a VS pop, slides the parties away, then has
 * NewBattleManager build the characters and start the first fight. Init shows the result screen,
 * with score, points, record, the win or lose animation and a BP refresh every second.
 * PanelMoveAction runs Action, which clears the result widgets and replays the VS sequence.
 * Matchmaking clicks are gated by _bIsLock, which both Init paths clear.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PanelPVPResultMgr : MonoBehaviour
{
	/// <summary>
	/// Every entry path calls ClearMoveObjects, then OnEnterReady, then OnEnter on this manager,
	/// with the panel's content filled in between the last two calls.
	/// </summary>
	public UIEnterExitMgr					scriptEnterExitMgr;

	public GameObject						goPVPPartyRoot;
	public UIMainPartyListObjMgr			scriptUIMainPartyListObjMgr;
	public GameObject						goButtonMatchingStart;
	public UILabel							labelMatchingBP;
	public GameObject						goButtonGoToMain;

	/// <summary>
	/// Plays the "win" or "lose" clip, chosen by pvpMgr.isWinAtLastPVP.
	/// </summary>
	public SmoothMoves.BoneAnimation		baPVPWinLose;
	public GameObject						goPVPResultText;
	public UILabel							labelPVPResultScore;
	public UILabel							labelPVPResultPP;
	public UILabel							labelPVPResultTotalWinLose;

	/// <summary>
	/// Each shadow label is given the same text as its main label right after that label is set.
	/// </summary>
	public UILabel							labelPVPResultScoreShadow;
	public UILabel							labelPVPResultPPShadow;
	public UILabel							labelPVPResultTotalWinLoseShadow;

	public GameObject						goPVPPartyEnemyRoot;
	public UIMainPartyListObjMgr			scriptUIMainPartyEnemyListObjMgr;

	public GameObject						goVS;

	public UILabel							labelVSPVPScore_My;
	public UILabel							labelVSPVPScore_My_Shadow;
	public UILabel							labelVSPVPScore_Enemy;
	public UILabel							labelVSPVPScore_Enemy_Shadow;

	public UILabel							labelPVPRank_My;
	public UILabel							labelPVPRank_My_Shadow;
	public UILabel							labelPVPRank_Enemy;
	public UILabel							labelPVPRank_Enemy_Shadow;

	public UISprite							spritePVPResultLeagueBG_My;
	public UISprite							spritePVPResultLeagueBG_Enemy;

	public UISprite							spriteHeroFace;
	public UISprite							spriteEnemyHeroFace;

	public GameObject						goPVPBPRoot;
	public UILabel							labelCurrentBP;
	public UILabel							labelBPLeftTime;
	public UISprite							spriteBPLeftTime;

	public PanelShopMgr						panelShopMgr;
	

	/// <summary>
	/// Both cached in Awake; _pvpMgr is cleared in OnDestroy.
	/// </summary>
	private SystemMsgMgr					_SMMgr;
	private P3PVPMgr						_pvpMgr;

	/// <summary>
	/// Set when matchmaking is requested. While set, further matching clicks and the go-to-main
	/// button are ignored. Init, Init_PVPFirst and the matching cancel clear it.
	/// </summary>
	private bool								_bIsLock = false;

	void Awake()
	{ 
		// Other code reaches this panel through this global, which OnDestroy resets to null.
		P3GlobalDatas.scriptPanelPVPResultMgr = this;

		_SMMgr = SystemMsgMgr.Instance.Init();

		_pvpMgr = P3GameMgr.Instance.pvpMgr;

		// When the inspector field is empty, the button is looked up by its child name under this
		// transform.
		if(goButtonMatchingStart == null)
		{
			goButtonMatchingStart = this.transform.FindChild("ButtonPVPMatchingStart").gameObject;
		}
	}
	
	void OnEnable()
	{
	}
	
	void OnDisable()
	{

	}

	/// <summary>
	/// Returns party member animation objects to their list managers, for our party and for the
	/// enemy party, skipping a manager that is not assigned.
	/// </summary>
	public void PartyMemberAniObjectToMgr()
	{
		if(scriptUIMainPartyListObjMgr != null)
		{
			scriptUIMainPartyListObjMgr.PartyMemberAniObjectToMgr();
		}

		if(scriptUIMainPartyEnemyListObjMgr != null)
		{
			scriptUIMainPartyEnemyListObjMgr.PartyMemberAniObjectToMgr();
		}
	}

	void OnDestroy()
	{
		Destroy(baPVPWinLose);
		baPVPWinLose = null;

		P3GlobalDatas.scriptPanelPVPResultMgr = null;

		_pvpMgr = null;
		
		if(scriptUIMainPartyEnemyListObjMgr != null)
		{
			scriptUIMainPartyEnemyListObjMgr.PartyMemberAniObjectToMgr();
		}
	}

	void OnClicked_Back()
	{
	}

	void OnClicked_Close()
	{
	}

	/// <summary>
	/// Closes the system message first, then runs the global after-close action.
	/// </summary>
	void OnClicked_ClosePanel()
	{
		_SMMgr.CloseMessage();
		P3GlobalDatas.PanelCloseAfterAction();
	}

	void OnClicked_CloseMessage()
	{
		_SMMgr.CloseMessage();
	}

	/// <summary>
	/// Checks run in this order: empty party, then BP (a cost of 1), then the lock. A click during
	/// matching can therefore still raise a warning. A successful start leaves the lock set, so
	/// only a cancel or the next Init reopens matching. The server request is sent only when
	/// bUseServer is on, but the -1 BP icon and the matching message appear either way.
	/// </summary>
	void OnClicked_PVPMatchingStart()
	{
		NewBattleManager.Instance.MusicPlayerMuteOFF();
		if(SystemMsgMgr.Instance.ShowWarnningMessage_PVPPartyEmpty())
		{
			return;
		}

		//PvP 배틀 포인트 체크해서 부족하다면 메세지 띄우고 return
		if(SystemMsgMgr.Instance.ShowWarnningMessage_NotEnoughBP(1, true))
		{
			return;
		}

		if(_bIsLock)
		{
			return;
		}
		_bIsLock = true;

		if( P3GlobalDatas.bUseServer )
			BattleNetWork.Instance.ReqPvPMatching();

		P3ShowForGainMgr.Instance.ShowForGain(P3ShowForGainMgr.eIconType.iconBP, -1, goButtonMatchingStart.transform);

		// The message calls OnClicked_PVPMatchingCancel on this object by name, so renaming that
		// method breaks cancel.
		_SMMgr.ShowPVPMatchingStart(this.gameObject, "OnClicked_PVPMatchingCancel");
	}

	void OnClicked_PVPMatchingCancel()
	{
		_SMMgr.CloseMessage();
		_bIsLock = false;
	}

	/// <summary>
	/// The product type is set before panelShopMgr.Init so the shop opens on BP products, and its
	/// background panel is dimmed to alpha 0.7 before the enter animation.
	/// </summary>
	void OnClicked_ShopBP()
	{
		P3GlobalDatas.currShopProductType = eShopProductType.BP;
		panelShopMgr.gameObject.SetActive(true);
		UIPanel temp = panelShopMgr.scriptEnterExitMgr.goBG0.GetComponent<UIPanel>();
		temp.alpha = 0.7f;
		panelShopMgr.Init();

		panelShopMgr.scriptEnterExitMgr.ClearMoveObjects();
		panelShopMgr.scriptEnterExitMgr.OnEnterReady(true, true);
		panelShopMgr.scriptEnterExitMgr.OnEnter(true, true);
	}

	void OnClicked_PrevPanel()
	{
		panelShopMgr.scriptEnterExitMgr.ClearMoveObjects();

		// OnCloseShopBP runs only after the exit animation ends, so the shop stays active while it
		// slides out.
		panelShopMgr.scriptEnterExitMgr.OnExit(true, this.gameObject, "OnCloseShopBP");
	}

	void OnCloseShopBP()
	{
		panelShopMgr.gameObject.SetActive(false);		
	}






	void PVPReusltAniMode()
	{
		scriptUIMainPartyListObjMgr.SetPVPResultAnimation();
	}

	public void PlayPvPBattleIdleAnimation()
	{
		scriptUIMainPartyListObjMgr.PlayPvPBattleIdleAnimation();
	}

	void PlayPVPWinLoseAnimation()
	{
		// Both branches reset the mesh colour to white before playing.
		if(_pvpMgr.isWinAtLastPVP)
		{
			baPVPWinLose.SetMeshColor(Color.white);
			baPVPWinLose.Play("win");
		}
		else
		{
			baPVPWinLose.SetMeshColor(Color.white);
			baPVPWinLose.Play("lose");
		}
	}

	void UpdatePVPParty()
	{
		// Always shows party slot 0 of the player's party list.
		scriptUIMainPartyListObjMgr.Init(0, P3GameMgr.Instance.partyListMgr.aPartyMgrs[0], true);

		scriptUIMainPartyListObjMgr.UpdatePvpPartyName();
	}

	public void UpdatePVPEnemyParty()
	{
		scriptUIMainPartyEnemyListObjMgr.Init_PVPEnemy();
	}

	void UpdatePVPStatus()
	{

	}

	/// <summary>
	/// Builds NGUI colour-tagged text. For example, a win with iRS 1200 and a gain of 15 gives
	/// "1200([c][00ff00]+15[-][/c])". A loss adds no plus sign and colours the value red, so any
	/// minus sign comes from the value itself.
	/// </summary>
	public void UpdatePVPResult()
	{
		if(PanelTutorialMgr.isRunning && PanelTutorialMgr.currTutorialType == eTutorialType.PVP)
		{
			// During the PvP tutorial the matching button stays hidden.
			goButtonMatchingStart.SetActive(false);
		}

		labelPVPResultScore.text = _pvpMgr.iRS.ToString();
		int rs = _pvpMgr.iGainRSAtLastPVP;
		if(_pvpMgr.isWinAtLastPVP)
		{
			labelPVPResultScore.text = string.Format("{0}({1}{2}[-][/c])", 
				_pvpMgr.iRS,
				"[c][00ff00]+", 
				rs);

			labelPVPResultScoreShadow.text = labelPVPResultScore.text;
		}
		else
		{
			labelPVPResultScore.text = string.Format("{0}({1}{2}[-][/c])", 
				_pvpMgr.iRS,
				"[c][ff0000]", 
				rs);

			labelPVPResultScoreShadow.text = labelPVPResultScore.text;
		}


		// A "+" is added only for a gain above zero, so a gain of 0 shows as "0" and a negative
		// gain keeps its own minus sign.
		labelPVPResultPP.text = string.Format("{0}([c][00ff00]{1}{2}[-][/c])", 
			P3GameMgr.Instance.iPP, 
			P3GameMgr.Instance.pvpMgr.iGainPVPPoint > 0 ? "+" : string.Empty,
			P3GameMgr.Instance.pvpMgr.iGainPVPPoint);

		if(labelPVPResultPPShadow != false)
		{
			labelPVPResultPPShadow.text = labelPVPResultPP.text;
		}

		// Streak text is the count followed by the state string from GetWinsState. It stays empty
		// when continue_status is NONE.
		string renzokuBoushin = string.Empty;
		if(_pvpMgr.continue_status != dralelor.ePvPContinueStatus.NONE)
		{
			renzokuBoushin = string.Format("{0}{1}", _pvpMgr.continue_count,  P3String.GetWinsState(_pvpMgr.continue_status));
		}

		int vswin = _pvpMgr.iVS_win;
		int vslose = _pvpMgr.iVS_lose;
		// Wins show in green, losses in red and the streak in cyan; the format string is passed
		// through Util.NSL first.
		labelPVPResultTotalWinLose.text = string.Format(Util.NSL("[c][00ff00]{0}승 [ff0000]{1}패 [00ffff]{2}[-][/c]"), vswin, vslose, renzokuBoushin );
		if(labelPVPResultTotalWinLoseShadow != false)
		{
			labelPVPResultTotalWinLoseShadow.text = labelPVPResultTotalWinLose.text;
		}
		
	}

	/// <summary>
	/// Sets the party roots to the same Y positions (610 and -20) that ActionPVPFirst later tweens
	/// them to, and hides the result widgets and the win or lose animation.
	/// </summary>
	public void Init_PVPFirst()
	{
		goPVPPartyRoot.transform.localPosition = new Vector3(0f, 610f, 0f);
		goPVPPartyEnemyRoot.transform.localPosition = new Vector3(0f, -20f, 0f);
		goPVPResultText.SetActive(false);
		goButtonMatchingStart.SetActive(false);
		goButtonGoToMain.SetActive(false);
		baPVPWinLose.gameObject.SetActive(false);

		_bIsLock = false;

		scriptEnterExitMgr.ClearMoveObjects();
		scriptEnterExitMgr.OnEnterReady(true, true);
		

		UpdatePVPParty();
		UpdatePVPEnemyParty();
		UpdateHeroFaceIcon();
		UpdateEnemyFaceIcon();

		scriptEnterExitMgr.OnEnter(true, true);

		StartCoroutine("ActionPVPFirst");
	}

	public void Init()
	{	
		AllObjectActive();

		_bIsLock = false;

		scriptEnterExitMgr.ClearMoveObjects();
		scriptEnterExitMgr.OnEnterReady(true, true);

		InitComplete();
	}
	
	/// <summary>
	/// The animation mode is set before the party is refreshed. The BP loop is started by name, and
	/// Unity stops it when this object is disabled or destroyed.
	/// </summary>
	void InitComplete()
	{	
		PVPReusltAniMode();
		UpdatePVPParty();
		UpdatePVPStatus();
		UpdateHeroFaceIcon();
		UpdatePVPResult();
	
		PlayPVPWinLoseAnimation();

		StartCoroutine("CoUpdateBP");

		scriptEnterExitMgr.OnEnter(true, true);
	}

	public void PanelMoveExit(bool bToRight, GameObject targetObject, string targetFunc)
	{
		scriptEnterExitMgr.ClearMoveObjects();

		scriptEnterExitMgr.OnExit(bToRight, targetObject, targetFunc);		
	}

	/// <summary>
	/// Reads the first entry of listMyHeros, so that list must not be empty.
	/// </summary>
	public void UpdateHeroFaceIcon()
	{
		int heroIndex = P3GameMgr.Instance.pvpMgr.listMyHeros[0].job_index;
		spriteHeroFace.spriteName = P3String.GetFaceIconFileName(heroIndex);
	}

	public void UpdateEnemyFaceIcon()
	{
		int enemyIndex = P3GameMgr.Instance.pvpMgr.listVSHeros[0].job_index;
		spriteEnemyHeroFace.spriteName = P3String.GetFaceIconFileName(enemyIndex);
	}

	public void PanelMoveAction()
	{
		StartCoroutine("Action");
	}

	/// <summary>
	/// Ignored while matching is locked.
	/// </summary>
	void OnClicked_GoMain()
	{
		if(_bIsLock)
		{
			return;
		}

		baPVPWinLose = null;
		NewBattleManager.Instance.MusicPlayerMuteOFF();
		NewBattleManager.Instance.ClosePvPMessageBox_GoMainScene();
	}

	/// <summary>
	/// Fills the score, league name and league background for each side from pvpMgr's own and enemy
	/// fields.
	/// </summary>
	void SetRank()
	{
		//나 랭크
		labelVSPVPScore_My.text = _pvpMgr.iRS.ToString();
		labelVSPVPScore_My_Shadow.text = _pvpMgr.iRS.ToString();

		labelPVPRank_My.text = P3String.GetPVPLeagueName(_pvpMgr.leagueType, _pvpMgr.iLeagueGrade);
		labelPVPRank_My_Shadow.text = P3String.GetPVPLeagueName(_pvpMgr.leagueType, _pvpMgr.iLeagueGrade);
		spritePVPResultLeagueBG_My.spriteName = P3String.GetPVPLeagueBG(_pvpMgr.leagueType);

		//상대 랭크
		labelVSPVPScore_Enemy.text = _pvpMgr.iEnemyRS.ToString();
		labelVSPVPScore_Enemy_Shadow.text = _pvpMgr.iEnemyRS.ToString();

		labelPVPRank_Enemy.text = P3String.GetPVPLeagueName(_pvpMgr.EnemyLeageType, _pvpMgr.iEnemyLeagueGrade);
		labelPVPRank_Enemy_Shadow.text = P3String.GetPVPLeagueName(_pvpMgr.EnemyLeageType, _pvpMgr.iEnemyLeagueGrade);
		spritePVPResultLeagueBG_Enemy.spriteName = P3String.GetPVPLeagueBG(_pvpMgr.EnemyLeageType);

	}

	
	/// <summary>
	/// Timeline: 1 s showing ranks, 0.5 s party move, VS scaled to 2 then back to 1 over 0.5 s and
	/// held for 3 s, then the parties slide out to ±1000. The 0.6 s wait outlasts the 0.5 s slide,
	/// so the parties are hidden only after it ends.
	/// </summary>
	IEnumerator ActionPVPFirst()
	{
		SetRank();
		yield return new WaitForSeconds(1);
		
		LeanTween.moveLocalY(goPVPPartyRoot, 610f, 0.5f).setEase(LeanTweenType.easeInOutSine);
		LeanTween.moveLocalY(goPVPPartyEnemyRoot, -20f, 0.5f).setEase(LeanTweenType.easeInOutSine);
		
		yield return new WaitForSeconds(0.5f);
		
		goVS.SetActive(true);
		LeanTween.scale(goVS, new Vector3(2f, 2f, 1f), 0.25f).setEase(LeanTweenType.easeInOutBounce);
		LeanTween.scale(goVS, new Vector3(1f, 1f, 1f), 0.25f).setEase(LeanTweenType.easeInOutBounce).setDelay(0.25f);
		
		yield return new WaitForSeconds(3);
		
		goVS.SetActive(false);
		LeanTween.moveLocalX(goPVPPartyRoot, -1000f, 0.5f).setEase(LeanTweenType.easeInSine);
		LeanTween.moveLocalX(goPVPPartyEnemyRoot, 1000f, 0.5f).setEase(LeanTweenType.easeInSine);
		
		yield return new WaitForSeconds(0.6f);
		
		goPVPPartyRoot.SetActive(false);		
		// The roots are reset to their result-screen positions so the next Init shows them in
		// place.
		goPVPPartyRoot.transform.localPosition = new Vector3(0f, 430f, -20f);
		scriptUIMainPartyListObjMgr.PartyMemberAniObjectToMgr();
		
		goPVPPartyEnemyRoot.SetActive(false);
		goPVPPartyEnemyRoot.transform.localPosition = new Vector3( 0f, -650f, -20f);
		scriptUIMainPartyEnemyListObjMgr.PartyMemberAniObjectToMgr();

		yield return new WaitForSeconds(0.1f);
		// These run after the extra 0.1 s wait, once the animation objects have been handed back.
		// The battle starts about 5.2 s after the coroutine begins.
		NewBattleManager.Instance.CreatePvPCharacter();
		NewBattleManager.Instance.CreatePvpEnemy();
		NewBattleManager.Instance.AniUpdate();
		NewBattleManager.Instance.UpdatePvpInfo();
		NewBattleManager.Instance.SetNewAutoSkillMgr();
		
		scriptEnterExitMgr.goBG0.SetActive(false);
		NewBattleManager.Instance.FristPVPStart();
		
	}

	/// <summary>
	/// Plays the same VS sequence as ActionPVPFirst, after a 1 s slide that moves the result text
	/// and buttons off screen and resets them to their result-screen positions. It does not create
	/// battle characters or start a fight.
	/// </summary>
	IEnumerator Action()
	{
		SetRank();
		UpdateEnemyFaceIcon();

		LeanTween.moveLocalX(goPVPResultText, -1000f, 1f).setEase(LeanTweenType.easeInOutSine);
		LeanTween.moveLocalX(goButtonMatchingStart, 1000f, 1f).setEase(LeanTweenType.easeInOutSine);
		LeanTween.moveLocalX(goButtonGoToMain, 1000f, 1f).setEase(LeanTweenType.easeInOutSine);

		yield return new WaitForSeconds(1);

		goPVPResultText.SetActive(false);
		goPVPResultText.transform.localPosition = new Vector3(0f, -269f, 0f);
		goButtonMatchingStart.SetActive(false);
		goButtonMatchingStart.transform.localPosition = new Vector3(200f, -558f, -20f);
		goButtonGoToMain.SetActive(false);
		goButtonGoToMain.transform.localPosition = new Vector3(-160f, -558f, -20f);
		baPVPWinLose.gameObject.SetActive(false);

		LeanTween.moveLocalY(goPVPPartyRoot, 610f, 0.5f).setEase(LeanTweenType.easeInOutSine);
		LeanTween.moveLocalY(goPVPPartyEnemyRoot, -20f, 0.5f).setEase(LeanTweenType.easeInOutSine);

		yield return new WaitForSeconds(0.5f);

		goVS.SetActive(true);
		LeanTween.scale(goVS, new Vector3(2f, 2f, 1f), 0.25f).setEase(LeanTweenType.easeInOutBounce);
		LeanTween.scale(goVS, new Vector3(1f, 1f, 1f), 0.25f).setEase(LeanTweenType.easeInOutBounce).setDelay(0.25f);

		yield return new WaitForSeconds(3);

		goVS.SetActive(false);
		LeanTween.moveLocalX(goPVPPartyRoot, -1000f, 0.5f).setEase(LeanTweenType.easeInSine);
		LeanTween.moveLocalX(goPVPPartyEnemyRoot, 1000f, 0.5f).setEase(LeanTweenType.easeInSine);

		yield return new WaitForSeconds(0.6f);

		goPVPPartyRoot.SetActive(false);		
		goPVPPartyRoot.transform.localPosition = new Vector3(0f, 430f, -20f);

		goPVPPartyEnemyRoot.SetActive(false);
		goPVPPartyEnemyRoot.transform.localPosition = new Vector3( 0f, -650f, -20f);

		scriptEnterExitMgr.goBG0.SetActive(false);

	}
	
	void AllObjectActive()
	{
		goPVPResultText.SetActive(true);
		goButtonMatchingStart.SetActive(true);
		goButtonGoToMain.SetActive(true);
		goPVPPartyRoot.SetActive(true);
		goPVPPartyEnemyRoot.SetActive(true);
		baPVPWinLose.gameObject.SetActive(true);

		// Shows a matching cost of 1, the same amount OnClicked_PVPMatchingStart checks with
		// NotEnoughBP.
		labelMatchingBP.text = string.Format("{0}", 1);
	}

	public void ClearCharacterDatas()
	{
		scriptUIMainPartyEnemyListObjMgr.ClearCharacterDatas();
	}










	#region ===================== BP
	/// <summary>
	/// Updates only the BP count, without the refill timer.
	/// </summary>
	public void UpdatePVPBP()
	{
		labelCurrentBP.text = P3GameMgr.Instance.iBP.ToString();
	}

	/// <summary>
	/// At or above iMaxBP the timer text is cleared and its icon hidden. Below it, the time left
	/// until dtNextBPUpTime is shown.
	/// </summary>
	public void UpdateBP()
	{
		labelCurrentBP.text = P3GameMgr.Instance.iBP.ToString();
		
		if(P3GameMgr.Instance.iBP >= P3GameMgr.Instance.iMaxBP)
		{
			labelBPLeftTime.text = string.Empty;
			spriteBPLeftTime.enabled = false;
		}
		else
		{
			labelBPLeftTime.text = Util.GetLeftTimeStringFromDateTime(P3GameMgr.Instance.dtNextBPUpTime);
			spriteBPLeftTime.enabled = true;
		}
	}

	IEnumerator CoUpdateBP()
	{
		while(Application.isPlaying)
		{
			UpdateBP();
			yield return new WaitForSeconds(1f);
		}
	}
	#endregion
}
