/*
 * Controls the battle HUD: it slides the player team panel in from the left and the enemy panel in
 * from the right, and routes per-slot setup to the hero and enemy widget arrays. Init parks both
 * panels off-screen at x -720 and 720 and hides them. OpenBattle and CloseBattle tween them to x 0
 * and back in 0.2 s while PanelBorderMgr blocks input, and their completion handlers unblock it
 * and message the battle main object. The loops here switch only hero entries 1 to 4 into and out
 * of battle mode.
 */
using UnityEngine;

public class UIBattleMgr : MonoBehaviour 
{
	public GameObject 			goMyTeamBGRoot;
	public UILabel 				labelMyTeamName;
	public GameObject 			goMyTeamRoot;
	public UIBattleHeroMainMgr[]aScriptBattleHeroMainMgrs = new UIBattleHeroMainMgr[5];

	public GameObject 			goHeroMainRoot;

	public GameObject 			goEnemyTeamRoot;
	public UILabel 				labelEnemyTeamName;
	public UIBattleEnemyMainMgr[]aScriptBattleEnemyMainMgrs = new UIBattleEnemyMainMgr[9];
	
	public UISprite[] spirteHideSkillIcons = new UISprite[5];
	
	bool						_isBattleOpened;
	
	float						_fOpenTime1 = 0.2f;
	
	/// <summary>
	/// Local x positions set in Awake: Ready is off-screen, Battle is centred.
	/// </summary>
	float						_fMyTeamBGRootPositionX_Ready;
	float						_fMyTeamBGRootPositionX_Battle;
	float						_fEnemyTeamRootPositionX_Ready;
	float						_fEnemyTeamRootPositionX_Battle;
	
	void Awake()
	{
		_fMyTeamBGRootPositionX_Ready	= -720;
		_fMyTeamBGRootPositionX_Battle	= 0;
		_fEnemyTeamRootPositionX_Ready	= 720;
		_fEnemyTeamRootPositionX_Battle	= 0;
	}
	
	/// <summary>
	/// Builds an empty HUD with empty hero slots 2 and 4 and an empty enemy slot 4.
	/// </summary>
	void Test()
	{
		Init(null);
		
		InitHeroInfo(2, null);
		InitHeroInfo(4, null);
		
		InitEnemyInfoForMob(4, null);
	}
	
	/// <summary>
	/// Chooses between CloseBattle and OpenBattle by _isBattleOpened, which both methods set at
	/// once rather than when their tween completes.
	/// </summary>
	void OnClicked_OpenClose()
	{
		if(_isBattleOpened)
		{
			CloseBattle();
		}
		else
		{
			OpenBattle();
		}
	}
	
	/// <summary>
	/// When not null, receives BattleUIOpenCompelte after opening and BattleWin after closing.
	/// </summary>
	GameObject _goBattleMain;
	
	public void Init(GameObject goBattleMain)
	{
		_goBattleMain			= goBattleMain;
		_isBattleOpened		= false;
		
		goMyTeamBGRoot.transform.localPosition	= new Vector3(_fMyTeamBGRootPositionX_Ready, goMyTeamBGRoot.transform.localPosition.y, goMyTeamBGRoot.transform.localPosition.z);
		goEnemyTeamRoot.transform.localPosition	= new Vector3(_fEnemyTeamRootPositionX_Ready, goEnemyTeamRoot.transform.localPosition.y, goEnemyTeamRoot.transform.localPosition.z);
		
		goMyTeamBGRoot.SetActive(false);
		goEnemyTeamRoot.SetActive(false);
		
		SuperBossAssistUI.SetActive(false);
	}
	
	/// <summary>
	/// Both branches pass bc through, so null simply empties that slot; iSlotIndex must be a valid
	/// index of aScriptBattleHeroMainMgrs.
	/// </summary>
	public void InitHeroInfo(int iSlotIndex, NewBattleCharacter bc)
	{
		if(null == bc)
		{
			aScriptBattleHeroMainMgrs[iSlotIndex].Init(null);
		}
		else
		{
			aScriptBattleHeroMainMgrs[iSlotIndex].Init(bc);
		}
	}
	
	public void InitAssitInfo(int iSlotIndex, NewBattleCharacter ba)
	{
	}
	
	public void InitEnemyInfoForMob(int iSlotIndex, BattleMonster bm)
	{
		if(null == bm)
		{
			aScriptBattleEnemyMainMgrs[iSlotIndex].InitForMob(null);
		}
		else
		{
			aScriptBattleEnemyMainMgrs[iSlotIndex].InitForMob(bm);
		}
	}
	
	public GameObject goSuperAssistRoot;
	public GameObject SuperBossAssistUI;
	/// <summary>
	/// Shows or hides widgets 0, 7 and 8 and points slots 1 to 3, and slot 4 when turning the mode
	/// off, at other array entries, so later per-slot enemy calls reach those widgets. Example:
	/// with the mode off, slot 1 refers to the widget in entry 5. Turning it on leaves slot 4 as it
	/// is.
	/// </summary>
	public void SuperBossMode(bool is_mode)
	{
		if(is_mode)
		{
			aScriptBattleEnemyMainMgrs[7].gameObject.SetActive(false);
			aScriptBattleEnemyMainMgrs[8].gameObject.SetActive(false);
			aScriptBattleEnemyMainMgrs[0].gameObject.SetActive(true);	
			
			aScriptBattleEnemyMainMgrs[1] = aScriptBattleEnemyMainMgrs[0];
			aScriptBattleEnemyMainMgrs[2] = aScriptBattleEnemyMainMgrs[5];
			aScriptBattleEnemyMainMgrs[3] = aScriptBattleEnemyMainMgrs[6];
			
			SuperBossAssistUI.SetActive(true);
		}
		else
		{
			aScriptBattleEnemyMainMgrs[7].gameObject.SetActive(true);
			aScriptBattleEnemyMainMgrs[8].gameObject.SetActive(true);
			aScriptBattleEnemyMainMgrs[0].gameObject.SetActive(false);
			
			aScriptBattleEnemyMainMgrs[1] = aScriptBattleEnemyMainMgrs[5];
			aScriptBattleEnemyMainMgrs[2] = aScriptBattleEnemyMainMgrs[6];
			aScriptBattleEnemyMainMgrs[3] = aScriptBattleEnemyMainMgrs[7];
			aScriptBattleEnemyMainMgrs[4] = aScriptBattleEnemyMainMgrs[8];
			
			SuperBossAssistUI.SetActive(false);
		}
	}
	
	/// <summary>
	/// Same slot routing as InitEnemyInfoForMob, for an opponent given as a NewBattleCharacter.
	/// </summary>
	public void InitEnemyInfoForPVP(int iSlotIndex, NewBattleCharacter bc)
	{
		if(null == bc)
		{
			aScriptBattleEnemyMainMgrs[iSlotIndex].InitForPVP(null);
		}
		else
		{
			aScriptBattleEnemyMainMgrs[iSlotIndex].InitForPVP(bc);
		}
	}
	
	/// <summary>
	/// Visits entries 1 to 4 only; entry 0 is not touched here.
	/// </summary>
	public void SetGlobalCoolTimeForHero()
	{
		for(int i = 1; i <= 4; i++)
			aScriptBattleHeroMainMgrs[i].SetGlobalCooltime();
	}
	
	/// <summary>
	/// bHide true enables the cover sprite, which hides that slot's skill icon.
	/// </summary>
	public void HideSkillIcon(int slotindex, bool bHide)
	{
		spirteHideSkillIcons[slotindex].enabled = bHide;
	}
	
#region OpenBattle
	/// <summary>
	/// Input stays blocked until the player panel's tween calls OpenBattleCompelte; the enemy panel
	/// moves alongside it with no callback. The team name falls back to ? when there is no current
	/// party.
	/// </summary>
	public void OpenBattle()
	{
		_isBattleOpened	= true;
		
		PanelBorderMgr.Instance.BlockInput(true);
				
		for(int i = 1; i <= 4; i++)
			aScriptBattleHeroMainMgrs[i].SetBattleMode(true);
		
		goMyTeamBGRoot.SetActive(true);
		
		if(P3GameMgr.Instance.partyListMgr.currentPartyMgr != null)
			labelMyTeamName.text = P3GameMgr.Instance.partyListMgr.currentPartyMgr.strName;
		else
			labelMyTeamName.text = "?";
		
		iTween.MoveTo(goMyTeamBGRoot, iTween.Hash(	"x",			_fMyTeamBGRootPositionX_Battle,
													"time",			_fOpenTime1,
													"islocal",		true,
													"easetype",		iTween.EaseType.easeInOutQuad,
													"oncomplete",	"OpenBattleCompelte",
													"oncompletetarget",
																	gameObject));
		
		goEnemyTeamRoot.SetActive(true);
		iTween.MoveTo(goEnemyTeamRoot, iTween.Hash(	"x",			_fEnemyTeamRootPositionX_Battle,
													"time",			_fOpenTime1,
													"islocal",		true,
													"easetype",		iTween.EaseType.easeInOutQuad));
	}
	
	void OpenBattleCompelte()
	{
		Debug.Log("OpenBattleCompelte");
		
		if(_goBattleMain != null)
		{			
			_goBattleMain.SendMessage("BattleUIOpenCompelte", SendMessageOptions.DontRequireReceiver);
		}
		
		PanelBorderMgr.Instance.BlockInput(false);
	}
#endregion

#region CloseBattle
	/// <summary>
	/// Reverses OpenBattle; the enemy panel slides back but stays active, while CloseBattleComplete
	/// hides only the player panel.
	/// </summary>
	public void CloseBattle()
	{
		_isBattleOpened	= false;
		
		PanelBorderMgr.Instance.BlockInput(true);
		
		for(int i = 1; i <= 4; i++)
			aScriptBattleHeroMainMgrs[i].SetBattleMode(false);
		
		iTween.MoveTo(goMyTeamBGRoot, iTween.Hash(	"x",			_fMyTeamBGRootPositionX_Ready,
													"time",			_fOpenTime1,
													"islocal",		true,
													"easetype",		iTween.EaseType.easeInOutQuad,
													"oncomplete",	"CloseBattleComplete",
													"oncompletetarget",
																	gameObject));
		
		iTween.MoveTo(goEnemyTeamRoot, iTween.Hash(	"x",			_fEnemyTeamRootPositionX_Ready,
													"time",			_fOpenTime1,
													"islocal",		true,
													"easetype",		iTween.EaseType.easeInOutQuad));
	}
	
	void CloseBattleComplete()
	{
		Debug.Log("CloseBattleComplete");
		
		goMyTeamBGRoot.SetActive(false);
				
		if(_goBattleMain != null)
		{
			_goBattleMain.SendMessage("BattleWin", SendMessageOptions.DontRequireReceiver);
		}
		
		PanelBorderMgr.Instance.BlockInput(false);
	}
#endregion
}
