/*
 * Shows the result panel after a castle PvP battle. Init turns the panel's objects on, clears the
 * button lock and readies the enter/exit mover. InitComplete then fills the party list, the league
 * status and the score, PP, gold and win/loss labels from devilCastleMgr on P3GameMgr. It plays a
 * win or lose bone animation and slides the panel in. Awake registers the instance in
 * P3GlobalDatas so other code can reach it. The buttons either start another matching request,
 * guarded by _bIsLock, or hand the party animation objects back to their manager and return to the
 * main scene.
 */
using UnityEngine;
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using SmoothMoves;

public class PanelCastleResultMgr : MonoBehaviour
{
	public UIEnterExitMgr	scriptEnterExitMgr;				// 패널 등장
	
	public GameObject 		goPVPPartyRoot;
	public UIMainPartyListObjMgr scriptUIMainPartyListObjMgr;
	
	public GameObject 		goButtonGoToMain;
	public BoneAnimation	baPVPWinLose;
	
	public GameObject		goPVPResultText;
	
	public UILabel			labelPVPResultScore;
	public UILabel			labelPVPResultPP;
	public UILabel			labelPVPResultTotalWinLose;
	public UILabel 			labelPVPResultScoreShadow;
	public UILabel 			labelPVPResultPPShadow;
	public UILabel			labelPVPResultTotalWinLoseShadow;
	public UILabel			labelPVPResultGold;
	public UILabel			labelPVPResultGoldShadow;
	
	public UILabel 			labelVSPVPScore_My;
	public UILabel 			labelVSPVPScore_My_Shadow;
	public UILabel 			labelPVPRank_My;
	public UILabel 			labelPVPRank_My_Shadow;
	
	public UISprite			spritePVPResultLeagueBG_My;
	
	public UISprite 		spriteHeroFace;
	public UISprite 		spriteBlack;
	
	/// <summary>
	/// Fetched in Awake; the close and cancel handlers call it directly, so they assume Awake has
	/// already run.
	/// </summary>
	SystemMsgMgr			_SMMgr;
	
	/// <summary>
	/// Set when a matching request is started and cleared only by Init and
	/// OnClicked_PVPMatchingCancel; while it is set, both the matching-start and go-main clicks
	/// return without doing anything.
	/// </summary>
	bool	_bIsLock;
	
	void Awake()
	{
		_SMMgr = SystemMsgMgr.Instance.Init(null);
		// Once the object has awakened, other code can reach this panel through P3GlobalDatas.
		P3GlobalDatas.scriptPanelCastleResultMgr = this;
	}
	
	public void PartyMemberAniObjectToMgr()
	{
		if( scriptUIMainPartyListObjMgr != null ) {
			scriptUIMainPartyListObjMgr.PartyMemberAniObjectToMgr();
		}
		return;
	}
	
	// Destroy
	void OnDestroy()
	{
		// Destroys the BoneAnimation component itself, not the GameObject that carries it.
		Destroy(baPVPWinLose);
		baPVPWinLose = null;
		
		return;
	} // end OnDestroy()

	// BUTTON
	void OnClicked_Back()
	{
		return;
	} // end OnClicked_Back()

	void OnClicked_Close()
	{
		return;
	} // end OnClicked_Close()


	void OnClicked_ClosePanel()
	{
		_SMMgr.CloseMessage ();
		
		P3GlobalDatas.PanelCloseAfterAction ();
		
	} // end OnClicked_ClosePanel()
	
	void OnClicked_CloseMessage()
	{
		_SMMgr.CloseMessage();
		return;
	} // end OnClicked_CloseMessage()
	
	void OnClicked_PVPMatchingStart()
	{		
		// PVP매칭
		NewBattleManager.Instance.MusicPlayerMuteOFF ();
		
		//1. 덱 조건 체크.
		//2. 비용 체크(PP) 인벤 체크
		if (SystemMsgMgr.Instance.ShowWarnningMessage_PVPPartyEmpty ()) {			
			return;
		}
		
		// A true result from either warning check ends the click before the lock is taken, so a
		// rejected attempt leaves _bIsLock unchanged and the player can try again.
		if (SystemMsgMgr.Instance.ShowWarnningMessage_NotEnoughBP(1, true)) 
		{
			return;
		}
		
		// 버튼 락
		if (_bIsLock) {
						
			return;
		}
		
		// The lock is taken even when bUseServer is false and no request goes out, so further
		// clicks are ignored until Init or a cancel clears it.
		_bIsLock = true;
		
		// PvP  매칭요청.
		if (P3GlobalDatas.bUseServer) {
			BattleNetWork.Instance.ReqPvPMatching();
		}
		
		return;
	} // end OnClicked_PVPMatchingStart()
	
	void OnClicked_PVPMatchingCancel()
	{
		_SMMgr.CloseMessage();
		_bIsLock = false;
		return;
	} // end OnClicked_PVPMatchingCancel()
	
	void PVPReusltAniMode()
	{	
		scriptUIMainPartyListObjMgr.SetPVPResultAnimation();
		
		return;
	} // end PVPReusltAniMode()
	
	public void PlayPvPBattleIdleAnimation()
	{
		scriptUIMainPartyListObjMgr.PlayPvPBattleIdleAnimation ();
	}
	
	// PVP : 승패 연출 재생
	void PlayPVPWinLoseAnimation()
	{
		baPVPWinLose.gameObject.SetActive (true);	
		
		// Both branches set the mesh color to white before choosing the clip, so only the clip
		// name, "win" or "lose", depends on the result.
		if ((bool)P3GameMgr.Instance.devilCastleMgr.IsWin) {
			baPVPWinLose.SetMeshColor(Color.white);
			baPVPWinLose.Play("win");
		} else {
			baPVPWinLose.SetMeshColor(Color.white);
			baPVPWinLose.Play("lose");
		}
		
		return;
	} // end PlayPVPWinLoseAnimation()

	void UpdatePVPParty()
	{
		// The party shown is the aPartyMgrs entry indexed by the current hero state from
		// devilCastleMgr, cast to int.
		scriptUIMainPartyListObjMgr.Init(0, P3GameMgr.Instance.castlePartyListMgr.aPartyMgrs[(int)P3GameMgr.Instance.devilCastleMgr.GetCurHeorState()], true);
		
		scriptUIMainPartyListObjMgr.UpdatePvpPartyName();
		
		return;
	} // end UpdatePVPParty()

	void UpdatePVPStatus()
	{
		dralelor.ePvPLeague league = P3GameMgr.Instance.devilCastleMgr.MyLeague;
		int grade = (int)P3GameMgr.Instance.devilCastleMgr.MyLeagueGrade;
		int myScore = (int)P3GameMgr.Instance.devilCastleMgr.MyScore;
		
		labelVSPVPScore_My.text = myScore.ToString();
		labelVSPVPScore_My_Shadow.text = myScore.ToString();
		labelPVPRank_My.text = P3String.GetPVPLeagueName(league, grade);
		// Each shadow label copies the finished text of its main label, so the two always match.
		labelPVPRank_My_Shadow.text = labelPVPRank_My.text;
		spritePVPResultLeagueBG_My.spriteName = P3String.GetPVPLeagueBG(league);
		
		return;
	} // end UpdatePVPStatus()

	public void UpdatePVPResult()
	{
		var is_win = (bool)P3GameMgr.Instance.devilCastleMgr.IsWin;
		var current_score = (int)P3GameMgr.Instance.devilCastleMgr.current_score; 
		var gain_point = (int)P3GameMgr.Instance.devilCastleMgr.gain_score;
		var current_pp = (int)P3GameMgr.Instance.devilCastleMgr.current_pvp_point;
		var gain_pp = (int)P3GameMgr.Instance.devilCastleMgr.gain_pvp_point;
		var current_gold = (int)P3GameMgr.Instance.devilCastleMgr.current_gold;
		var gain_gold = (int)P3GameMgr.Instance.devilCastleMgr.gain_gold;
		var continue_count = (int)P3GameMgr.Instance.devilCastleMgr.continue_count;
		var continue_status = P3GameMgr.Instance.devilCastleMgr.continue_status;
		var lose = (int)P3GameMgr.Instance.devilCastleMgr.lose;
		var win = (int)P3GameMgr.Instance.devilCastleMgr.win;
		
		// 스코어
		if(is_win) {
			// A win prints the gain in green with an explicit plus, e.g. score 1200 and gain 25
			// give "1200([c][00ff00]+25[-][/c])". A loss prints the gain unchanged in red, so a
			// gain of -25 shows as "1200([c][ff0000]-25[-][/c])".
			labelPVPResultScore.text = string.Format("{0}([c][00ff00]+{1}[-][/c])",  
						current_score, gain_point);
			labelPVPResultScoreShadow.text = labelPVPResultScore.text;
		} else {
			labelPVPResultScore.text = string.Format("{0}([c][ff0000]{1}[-][/c])",  
						current_score, gain_point);
			labelPVPResultScoreShadow.text = labelPVPResultScore.text;
		}
		
		//2. PP
		if(is_win) {
			labelPVPResultPP.text = string.Format("{0}([c][00ff00]+{1}[-][/c])",  
						current_pp, gain_pp);
			labelPVPResultPPShadow.text = labelPVPResultPP.text;
		} else {
			labelPVPResultPP.text = string.Format("{0}([c][ff0000]{1}[-][/c])",  
						current_pp, gain_pp);
			labelPVPResultPPShadow.text = labelPVPResultPP.text;
		}
		
		//3. 골드.
		if(is_win) {
			// Unlike score and PP, the gold line shows only the gain; current_gold is read but not
			// displayed.
			labelPVPResultGold.text = string.Format("[c][ffff00]+{0}[-][/c]", gain_gold);
			labelPVPResultGoldShadow.text = labelPVPResultGold.text;
		} else {
			labelPVPResultGold.text = string.Format("[c][ff0000]{0}[-][/c]", gain_gold);
			labelPVPResultGoldShadow.text = labelPVPResultGold.text;
		}
		
		string winningstr = string.Empty;
		// Streak text is added only when the continue status is not None, as the count followed by
		// the string from GetWinsState. Otherwise the third field of the record line stays empty.
		if(continue_status != dralelor.ePvPContinueStatus.ePvPContinue_None) {
			winningstr = string.Format("{0}{1}", continue_count, P3String.GetWinsState(continue_status));
		}
		
		//4. 전적
		labelPVPResultTotalWinLose.text = string.Format(Util.NSL("[c][00ff00]{0}승 [ff0000]{1}패 [00ffff]{2}[-][/c]", "") 
					, win , lose , winningstr);
		
		// Of the shadow labels, only this one is null-checked, through Unity's implicit bool on
		// objects.
		if(labelPVPResultTotalWinLoseShadow) {
			labelPVPResultTotalWinLoseShadow.text = labelPVPResultTotalWinLose.text;
		}
		
		return;
	} // end UpdatePVPResult()
	
	public void Init()
	{
		AllObjectActive();
		
		// 버튼 락
		_bIsLock = false;
		
		// Order matters: old move objects are cleared and the panel is put at its off-screen start
		// before InitComplete fills the content and finally calls OnEnter.
		scriptEnterExitMgr.ClearMoveObjects ();
		
		scriptEnterExitMgr.OnEnterReady(true, true);	// 옆으로 나감. 바로.
		
		InitComplete();
		
		return;
	} // end Init()

	void InitComplete()
	{
		PVPReusltAniMode();
		
		UpdatePVPParty();
		
		UpdatePVPStatus();
		
		UpdatePVPResult();
		
		PlayPVPWinLoseAnimation();
		
		scriptEnterExitMgr.OnEnter (true, true, null, null);

		return;
	} // end InitComplete()
	
	public void PanelMoveExit(bool bToRight, GameObject targetObject, string targetFunc)
	{		
		scriptEnterExitMgr.ClearMoveObjects ();
		
		// 옆으로 나감.
		scriptEnterExitMgr.OnExit (bToRight, targetObject, targetFunc);

		return;
	} // end PanelMoveExit()

	public void PanelMoveAction()
	{
		// The coroutine is looked up by the name "Action" on this component at runtime, so
		// renaming that method would not be caught when compiling.
		StartCoroutine("Action");

		return;
	} // end PanelMoveAction()	
	
	
	void OnClicked_GoMain()
	{
		// 버튼 락
		if (_bIsLock) {
			return;
		}
		
		// With the field cleared here, OnDestroy no longer reaches the animation component.
		baPVPWinLose = null;
		
		NewBattleManager.Instance.MusicPlayerMuteOFF ();
		
		// 파티 멤버들의 애니메이션 오브젝트들을 매니저로 원복 시킴.
		PartyMemberAniObjectToMgr();
		
		NewBattleManager.Instance.CloseCastle_GoMainScene ();
		
		return;
	} // end OnClicked_GoMain()

    /// <summary>
    /// Init calls this first, so every result element is active no matter what state an earlier use
    /// left it in.
    /// </summary>
    private void AllObjectActive()
    {
        goPVPResultText.SetActive(true);
        goButtonGoToMain.SetActive(true);
        goPVPPartyRoot.SetActive(true);
        baPVPWinLose.gameObject.SetActive(true);
        spriteBlack.gameObject.SetActive(true);
        return;
    } // end AllObjectActive()
}
