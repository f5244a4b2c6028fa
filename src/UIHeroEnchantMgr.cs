/*
 * Runs the hero enchant panel. The player picks an enchant-stone grade button and the panel
 * previews the next enchant level, the gold cost and the stat gains. A confirm dialog then leads
 * either to a server request or, without a server, to a local deduction of gold and stones and a
 * level increment. Both paths meet in HeroEnchantOkComplete, which starts an effect whose
 * callbacks chain through HeroEnchant_AniComplete, HeroEnchant_ShowResult and
 * HeroEnchantOkComplete_Refresh to redraw everything. Init must run before any click handler,
 * because it sets the character and parent panel that later steps read, and RecvEvent receives
 * responses only while the component is enabled.
 */
using UnityEngine;
using dralelor;
using System.IO;
using Assets.Handlers;
using ExitGames.Client.Photon;


public class UIHeroEnchantMgr : MonoBehaviour
{
	public UIHeroInfoMgr scriptHeroInfoMgr;
	public UILabel labelSuccessPercent;
	public UIGrid gridEnchantStoneButtons;
	public UILabel labelMessage;
	public UIButton scriptButton;
	public UILabel labelButtonGold;	
	
	/// <summary>
	/// Indexed by stone grade 1 to 6, so slot 0 is not used by the loops below; slot 1 must be
	/// assigned, because empty slots are cloned from it.
	/// </summary>
	public UIEnchantStoneButtonMgr[] aScriptEnchantStoneButtonMgr = new UIEnchantStoneButtonMgr[7];
	private P3NetworkMgr _networkMgr;
	private SystemMsgMgr _SMMgr;
	private PanelMainHeroMgr _scriptPanelMainHeroMgr;
	private P3Character _character;
	private P3Character _backupSelectedCharacter;
	/// <summary>
	/// The selected enchant table row. Null means nothing is selected, which disables the enchant
	/// button and skips the preview; it is cleared on disable, in Init and after each enchant.
	/// </summary>
	private P3TICharacterEnchant _tiCharacterEnchant_Selected;
	
	void Awake()
	{
		_networkMgr = P3NetworkMgr.Instance;
		_SMMgr = SystemMsgMgr.Instance.Init(null);
	}
	
	void OnEnable()
	{
		if( _networkMgr != null )
			_networkMgr.SetNetworkObject(eNetworkObjectType.MainScene_HeroEnchant, RecvEvent);
	}
	
	void OnDisable()
	{
		if( _networkMgr != null )
			_networkMgr.SetNetworkObject(eNetworkObjectType.MainScene_HeroEnchant, null);
		
		_tiCharacterEnchant_Selected = null;
	}
	
	public void OnClicked_HeroEnchantStone( P3TICharacterEnchant tiCharacterEnchant )
	{
		if( tiCharacterEnchant == null )
			return;
		
		// Clicking the stone that is already selected does not redraw; it only offers the hint for
		// where to farm that stone.
		if( _tiCharacterEnchant_Selected != null && _tiCharacterEnchant_Selected == tiCharacterEnchant )
		{
			CheckHeroEnchantStoneNavigation();
			return;
		}
		
		_tiCharacterEnchant_Selected = tiCharacterEnchant;
		
		UpdateAllInfo();
		
		// Requirements are indexed by current level + 1; for example, a hero at +2 reads index 3.
		// If the owned stones of this grade fall short, the player is pointed at a floor that
		// drops them.
		if( (int)P3GameMgr.Instance.aHeroEnchantStones[_tiCharacterEnchant_Selected.iHeroEnchantStoneGrade] < _tiCharacterEnchant_Selected.aEnchantStoneCountBySourceEnchantLevel[(int)_character.iEnchantLevel +1] )
			CheckHeroEnchantStoneNavigation();
	}
	
	void CheckHeroEnchantStoneNavigation()
	{
		// Skipped while any tutorial runs, since showing the hint itself goes through the tutorial
		// panel.
		if( PanelTutorialMgr.isRunning )
			return;
		
		// Tracks two dungeon indices: the lowest one that drops this stone grade, and the highest
		// droppable one whose floor the player has already cleared in tower 1.
		int iGrade = _tiCharacterEnchant_Selected.iHeroEnchantStoneGrade;		
		int iCanGoStageIndex = int.MinValue;
		int iDangerSatgeIndex = int.MaxValue;
		
		int count = P3TableMgr.Instance.GetCount(eTableType.Dungeon);
		P3TIDungeon tiDungeon;
		P3FloorClearMission fcm;
		P3TIItem ti_item;
		
		int iMaxClearTower1 = (int)P3GameMgr.Instance.aClearedMaxFloor[1];
		
		// Table rows are read from 1 through count, so the dungeon index i is also the floor-clear
		// mission key.
		for (int i = 1; i <= count; i++)
		{
			tiDungeon = (P3TIDungeon)P3TableMgr.Instance.GetData(eTableType.Dungeon, i);
			
			if( tiDungeon.tower_type != 1 )
				continue;

			fcm = P3GameMgr.Instance.floorClearMissionMgr.GetFloorClearMission(i);
			
			if( fcm == null )
				continue;
			
			// Drop slot 0 is not examined; only drops of type 1 that resolve to a hero enchant
			// stone item of the selected grade count.
			for (int j = 1; j < fcm.aTiItemDrop.Length; j++)
			{
				if (fcm.aTiItemDrop[j] == null)
					continue;
				
				if (fcm.aTiItemDrop[j].type != 1)
					continue;
				
				ti_item = (P3TIItem)P3TableMgr.Instance.GetData(eTableType.Item, fcm.aTiItemDrop[j].item_index);
				
				if (ti_item == null)
					continue;
				
				if ((eItemType)(int)ti_item.item_type != eItemType.HeroEnchantStoneIndex)
					continue;
				
				if (iGrade != (int)ti_item.grade)
					continue;
				
				if (iDangerSatgeIndex > i)
					iDangerSatgeIndex = i;
				
				// Example: drops at indices 4, 9 and 15 on floors 4, 9 and 15, with floor 10
				// cleared, give a reachable index of 9 and a lowest index of 4.
				if (iMaxClearTower1 >= tiDungeon.floor && iCanGoStageIndex < i)
					iCanGoStageIndex = i;
			}
		}
		
		// A reachable floor is preferred, then the lowest dropping floor; if neither was found, no
		// hint is shown.
		if (iCanGoStageIndex != int.MinValue) 
		{
			P3GlobalDatas.currSearchHeroEnchantStoneFloorIndex = iCanGoStageIndex;
		}
		else if (iDangerSatgeIndex != int.MaxValue) 
		{
			P3GlobalDatas.currSearchHeroEnchantStoneFloorIndex = iDangerSatgeIndex;
		}
		else
			return;
		
		// The grade and floor index are left in globals for the tutorial panel to read.
		P3GlobalDatas.currSearchHeroEnchantStoneGrade = iGrade;
		
		PanelTutorialMgr.Instance.ShowTutorial_HeroEnchantStone();
	}
	
	void OnClicked_Ok()
	{
		// Required because OnClicked_SelectEnchantMaterial reads the selected row without a null
		// check.
		if (_tiCharacterEnchant_Selected == null)
			return;
		
		OnClicked_SelectEnchantMaterial();
	}
	
	void UpdateAllInfo()
	{
		// Order matters: buttons first, then the preview, then the cost label and button state,
		// which read the same selection.
		UpdateHeroEnchantStoneButtons();
		
		UpdateResultInfo();
		
		UpdateButton();
	}
	
	void UpdateHeroEnchantStoneButtons()
	{
		// 강화수치
		if (_character.CanEnchant() == false)
		{
			if (labelMessage.gameObject.activeSelf == false)
				labelMessage.gameObject.SetActive(true);
			
			if (gridEnchantStoneButtons.gameObject.activeSelf != false)
				gridEnchantStoneButtons.gameObject.SetActive(false);
			
			if (_character.tiCharacter.hero_type != 1 )
				labelMessage.text = Util.NSL( "강화할 수 없는 영웅입니다.", string.Empty );
			else
				labelMessage.text = Util.NSL( "더 이상 강화할 수 없습니다.", string.Empty );
			return;
		}
		
		if (labelMessage.gameObject.activeSelf == true)
			labelMessage.gameObject.SetActive(false);
		
		if (gridEnchantStoneButtons.gameObject.activeSelf == false)
			gridEnchantStoneButtons.gameObject.SetActive(true);

		// All six grade buttons are first shown disabled with no table row. Missing buttons are
		// cloned from slot 1 and named with a two-digit grade, such as ButtonHeroEnchantStone03.
		for( int grade=1 ; grade<=6 ; ++grade )
		{
			if (aScriptEnchantStoneButtonMgr[grade] == null)
			{
				GameObject go = Util.AddPrefabsObject(aScriptEnchantStoneButtonMgr[1].gameObject, aScriptEnchantStoneButtonMgr[1].transform.parent);
				go.name = string.Format("ButtonHeroEnchantStone{0:D02}", grade);
				aScriptEnchantStoneButtonMgr[grade] = go.GetComponent<UIEnchantStoneButtonMgr>();
			}
			
			aScriptEnchantStoneButtonMgr[grade].gameObject.SetActive(true);
			aScriptEnchantStoneButtonMgr[grade].GetComponent<UIButton>().isEnabled = false;
			
			aScriptEnchantStoneButtonMgr[grade].InitForEnchant(grade, null, _character);
		}		
			
		int cnt = P3TableMgr.Instance.GetCount(eTableType.CharacterEnchant);
		P3TICharacterEnchant ticharEnchant = null;
		int iGrade = 0;
		
		// Each enchant row whose grade matches the hero's grade enables the button for its stone
		// grade. If several rows share a stone grade, the last row read wins that button.
		for (int i = 1; i <= cnt; ++i)
		{
			ticharEnchant = (P3TICharacterEnchant)P3TableMgr.Instance.GetData(eTableType.CharacterEnchant, i);

			iGrade = ticharEnchant.iHeroEnchantStoneGrade;
			
			if (ticharEnchant.grade == (int)_character.tiCharacter.grade)
			{
				aScriptEnchantStoneButtonMgr[iGrade].GetComponent<UIButton>().isEnabled = true;
				aScriptEnchantStoneButtonMgr[iGrade].InitForEnchant(iGrade, ticharEnchant, _character);
				
				if (_tiCharacterEnchant_Selected != null && _tiCharacterEnchant_Selected == ticharEnchant)
					aScriptEnchantStoneButtonMgr[iGrade].UpdateInfos(true);
				else
					aScriptEnchantStoneButtonMgr[iGrade].UpdateInfos(false);
			}
		}
		
		// Needed after the button visibility changes so the grid lays out only the active buttons.
		gridEnchantStoneButtons.Reposition();
	}
	
	void UpdateResultInfo()
	{
		// Always shown as 100.00%, which matches HeroEnchant_ShowResult treating every enchant as
		// a success.
		labelSuccessPercent.text = "100.00%";
		
		if (_tiCharacterEnchant_Selected != null) 
		{
			// Previews the next level in blue, bouncing from 1.5 scale down to 1 over 0.25
			// seconds; stat labels 1 to 3 show the HP, attack and defense gains.
			scriptHeroInfoMgr.labelHeroEnchantLevel.text = string.Format("[0036FF][b]+{0}[-]", (int)_character.iEnchantLevel + 1);
			TweenScale levelTweenScale = TweenScale.Begin(scriptHeroInfoMgr.labelHeroEnchantLevel.gameObject, 0.25f, Vector3.one);
			levelTweenScale.from = new Vector3(1.5f, 1.5f, 1);
			levelTweenScale.method = UITweener.Method.BounceIn;
			
			scriptHeroInfoMgr.aLabelAddStats[1].text = string.Format("[b]({0})[-]", P3String.GetCharacterCombatStatStringForEnchantLevelUp(_character, eCombatStatType.HP, true));
			scriptHeroInfoMgr.aLabelAddStats[2].text = string.Format("[b]({0})[-]", P3String.GetCharacterCombatStatStringForEnchantLevelUp(_character, eCombatStatType.Attack, true));
			scriptHeroInfoMgr.aLabelAddStats[3].text = string.Format("[b]({0})[-]", P3String.GetCharacterCombatStatStringForEnchantLevelUp(_character, eCombatStatType.Defense, true));
		}
	}
	
	void UpdateButton()
	{
		int iCost = 0;
		
		if (_tiCharacterEnchant_Selected != null)
		{
			// Below level 5 the cost comes from the level + 1 entry; otherwise it stays 0, and the
			// hero enchant tutorial also forces it to 0.
			if (_character.iEnchantLevel < 5)
				iCost = _tiCharacterEnchant_Selected.aEnchantCostBySourceEnchantLevel[(int)_character.iEnchantLevel + 1];
		}
		
		if (PanelTutorialMgr.isRunning)
		{
			if (PanelTutorialMgr.currTutorialType == eTutorialType.HeroEnchant)
			{
				iCost = 0;
			}
		}
		
		// Zero is written as a literal "0" because the "#,#" format renders zero as an empty
		// string; a cost above the gold held, such as 12,500 against 10,000, is shown in red.
		if (iCost == 0)
			labelButtonGold.text = "0";
		else if(iCost > (int)P3GameMgr.Instance.iGold)
			labelButtonGold.text = string.Format("[c][FF0000]{0:#,#}[-][/c]", iCost);
		else
			labelButtonGold.text = string.Format("{0:#,#}", iCost);
		
		if (_tiCharacterEnchant_Selected != null)
			scriptButton.isEnabled = true;
		else
			scriptButton.isEnabled = false;
	}
	
	public void Init(PanelMainHeroMgr scriptPanelMainHeroMgr)
	{
		_scriptPanelMainHeroMgr = scriptPanelMainHeroMgr;
		// The hero comes from the global selection, so that selection must be set before Init
		// runs.
		_character = P3GlobalDatas.currSelectedCharacter;
		_tiCharacterEnchant_Selected = null;
		
		scriptHeroInfoMgr.UpdateAllInfo();
		UpdateAllInfo();
	}
	
	void OnClicked_CloseMessage()
	{
		_SMMgr.CloseMessage();
	}
	
	void OnClicked_SelectEnchantMaterial()
	{
		// Both requirements use the pre-enchant level + 1. The checks below run in order: max
		// level, then gold, then stones, and the first failure shows its error. The tutorial
		// zeroes cost and material so that these checks pass.
		int iMaterialCount = _tiCharacterEnchant_Selected.aEnchantStoneCountBySourceEnchantLevel[(int)_character.iEnchantLevel +1];
		int iEnchantCost = _tiCharacterEnchant_Selected.aEnchantCostBySourceEnchantLevel[(int)_character.iEnchantLevel +1];	

		if (PanelTutorialMgr.isRunning)
		{
			if (PanelTutorialMgr.currTutorialType == eTutorialType.HeroEnchant)
			{
				iMaterialCount = 0;
				iEnchantCost = 0;
			}
		}
		
		if (_character.iEnchantLevel >= 5)
		{
			_SMMgr.ShowMessage( Util.NSL("영웅 강화 오류!", string.Empty), Util.NSL("영웅의 강화가 이미 최대 레벨입니다.", string.Empty), _SMMgr.gameObject, "CloseMessage");
		}
		else if (iEnchantCost > (int)P3GameMgr.Instance.iGold)
		{
			_SMMgr.ShowMessage( Util.NSL("영웅 강화 오류!", string.Empty), Util.NSL("영웅 강화에 필요한 골드가 부족합니다.", string.Empty), _SMMgr.gameObject, "CloseMessage");
		}
		else if ((int)P3GameMgr.Instance.aHeroEnchantStones[_tiCharacterEnchant_Selected.iHeroEnchantStoneGrade] < iMaterialCount)
		{
			_SMMgr.ShowMessage( Util.NSL("영웅 강화 오류!", string.Empty), Util.NSL("영웅 강화에 필요한 강화석이 부족합니다.", string.Empty), _SMMgr.gameObject, "CloseMessage");
		}
		else
		{
			// Confirming calls OnClicked_HeroEnchantOk on this object, and cancelling only closes
			// the dialog.
			_SMMgr.ShowMessage(Util.NSL("영웅 강화", string.Empty), string.Format(Util.NSL("{0} {1}개를 사용해서\n{2} 강화시키시겠습니까?\n\n비용:{3}G", string.Empty), P3String.GetItemName(Util.GetItemIndexByHeroEnchantStoneGrade(_tiCharacterEnchant_Selected.iHeroEnchantStoneGrade)), iMaterialCount, Util.JOSA(P3String.GetCharacterFullName(_character), "을", true), iEnchantCost), gameObject, "OnClicked_HeroEnchantOk", "OnClicked_CloseMessage");
		}
	}
	
	void OnClicked_HeroEnchantOk()
	{
		// Proceeds only if closing the dialog reports success.
		if (_SMMgr.CloseMessage() == false)
			return;
		
		// With a server, only the request is sent, and RecvEvent applies the result. Without one,
		// gold and stones are deducted here (except during the hero enchant tutorial) and the
		// level is raised.
		if( P3GlobalDatas.bUseServer )
			_networkMgr.controller.ReqHeroEnchant(_character.iSN, _tiCharacterEnchant_Selected.material_item_id);
		else
		{
			// 튜토리얼 용이면 여기서 차감하지 않고 튜토리얼 성공시 서버에서 강화석과 골드를 차감한 값을 내려준다.
			if (PanelTutorialMgr.isRunning)
			{			
				if (PanelTutorialMgr.currTutorialType == eTutorialType.HeroEnchant)
				{
					
				}
				else
				{
					// Deductions must happen before the increment below, because they index by the
					// current level + 1.
					P3GameMgr.Instance.iGold -= _tiCharacterEnchant_Selected.aEnchantCostBySourceEnchantLevel[(int)_character.iEnchantLevel +1];
					P3GlobalDatas.UpdateGold();
					
					P3GameMgr.Instance.aHeroEnchantStones[_tiCharacterEnchant_Selected.iHeroEnchantStoneGrade] -= _tiCharacterEnchant_Selected.aEnchantStoneCountBySourceEnchantLevel[(int)_character.iEnchantLevel +1];
				}
			}
			else
			{
				P3GameMgr.Instance.iGold -= _tiCharacterEnchant_Selected.aEnchantCostBySourceEnchantLevel[(int)_character.iEnchantLevel +1];
				P3GlobalDatas.UpdateGold();
				
				P3GameMgr.Instance.aHeroEnchantStones[_tiCharacterEnchant_Selected.iHeroEnchantStoneGrade] -= _tiCharacterEnchant_Selected.aEnchantStoneCountBySourceEnchantLevel[(int)_character.iEnchantLevel +1];
			}
			
			_character.iEnchantLevel++;
			
			HeroEnchantOkComplete(true);
		}
	}
	
	void HeroEnchantOkComplete(bool bSucc)
	{
		GameObject objHeroEnchantLevel = _scriptPanelMainHeroMgr.scriptHeroInfoMgr.labelHeroEnchantLevel.gameObject;
		GameObject objStone = aScriptEnchantStoneButtonMgr[_tiCharacterEnchant_Selected.iHeroEnchantStoneGrade].spriteItemIcon.gameObject;
		
		// On the local path the level is already raised, so this shows the pre-enchant value while
		// the effect flies from the stone icon to this label.
		_scriptPanelMainHeroMgr.scriptHeroInfoMgr.labelHeroEnchantLevel.text = string.Format("+{0}", (int)_character.iEnchantLevel -1);
		
		// The effect calls back by method name: HeroEnchant_AniComplete when it finishes, and
		// PlayHeroHappyAni for the hero animation.
		MainSceneEffectMgr.Instance.ShowEnchantEffect(objStone, objStone.transform.position, objHeroEnchantLevel.transform.position, true, false, gameObject, "HeroEnchant_AniComplete", "PlayHeroHappyAni");
	}
	
	void PlayHeroHappyAni()
	{
		scriptHeroInfoMgr.PlayHeroAni("idle_04");
	}
	
	void HeroEnchant_AniComplete()
	{
		_scriptPanelMainHeroMgr.scriptHeroInfoMgr.UpdateHeroEnchantLevel();
		
		// Waits one second after the level label updates before showing the result dialog.
		Invoke("HeroEnchant_ShowResult", 1.0f);
	}
	
	void HeroEnchant_ShowResult()
	{
		bool bSucc = true;
		
		// 확률로 계산하지 않고 무조건 성공으로 계산됨
		if (bSucc)
		{
			// Reports progress from the previous level to the new one, for example from 2 to 3.
			P3GlobalEventMgr.Instance.TryUpdateQuestProgress(eQuestReqType.HeroEnchant, (int)_character.iEnchantLevel-1, (int)_character.iEnchantLevel);
			
			_SMMgr.ShowMessage(Util.NSL("영웅 강화 완료", string.Empty), Util.NSL("영웅 강화가 완료되었습니다.", string.Empty), gameObject, "HeroEnchantOkComplete_Refresh");
		}
		else
		{
			_SMMgr.ShowHeroEnchant(false, _character, _tiCharacterEnchant_Selected.iHeroEnchantStoneGrade, gameObject, "HeroEnchantOkComplete_Refresh");
		}
	}
	
	void HeroEnchantOkComplete_Refresh()
	{
		_SMMgr.CloseMessage();
		// Clearing the selection before the redraw resets the preview and disables the enchant
		// button.
		_tiCharacterEnchant_Selected = null;

		// In the hero enchant tutorial, the tutorial flag is set and the tutorial continues.
		// Otherwise, reaching level 5 shows a dialog whose confirm leads to the evolution tab.
		if (PanelTutorialMgr.isRunning && PanelTutorialMgr.currTutorialType == eTutorialType.HeroEnchant)
		{
			P3TutorialMgr.SetTutorialTypeFlag(eTutorialType.HeroEnchant);
			
			PanelTutorialMgr.Instance.CallTutorialContinue();
		}
		else if ((int)_character.iEnchantLevel >= 5)
		{
			_SMMgr.ShowMessage(Util.NSL("최고 영웅 강화 레벨", string.Empty), Util.NSL("영웅 강화 레벨이 최고가 되었습니다.\n더 이상 강화할 수 없습니다.", string.Empty), gameObject, "OnClicked_GoEvolution");
		}
		
		scriptHeroInfoMgr.UpdateAllInfo();
		
		UpdateAllInfo();
		
		// Returns the hero to idle_01 after the idle_04 animation played during the effect.
		scriptHeroInfoMgr.PlayHeroAni("idle_01");
	}
	
	void OnClicked_GoEvolution()
	{
		_SMMgr.CloseMessage();
		
		// Switches tabs by method name on the parent panel, and DontRequireReceiver avoids an
		// error if nothing handles it.
		_scriptPanelMainHeroMgr.SendMessage("OnClicked_TabButton_HeroEvolution", SendMessageOptions.DontRequireReceiver);
	}

	public void RecvEvent(OperationResponse response)
	{
		// The response carries a protobuf payload and a protocol code, and the code selects how
		// the payload is deserialized.
		var dataStream = new MemoryStream((byte[])response.Parameters[(byte)ParameterCode.Data]);
		int protocolCode = (int)response.Parameters[(byte)ParameterCode.Protocol];
		
		switch (protocolCode)
		{	
			case (int)eNetworkProtocol.RES_HERO_ENCHANT:			
			{		
				ResHeroEnchant resHeroEnchant = P3ProtoBufSerializer.Deserialize<ResHeroEnchant>(dataStream);
				Debug.Log( "RES_HERO_ENCHANT result =["+resHeroEnchant.result+"]" );
				
				if (resHeroEnchant.result == ResHeroEnchant.ResultCode.SUCCESS) 
				{
					Debug.Log( string.Format("NRecv ResHeroEnchant. {0} {1}:{2}", resHeroEnchant.hero_sn, true, resHeroEnchant.grade) );
					
					// A response for a different hero is logged and ignored, leaving local values
					// untouched.
					if(_character.iSN != resHeroEnchant.hero_sn)
					{
						Debug.Log( "@@@ NRecv ResHeroEnchant. hero_sn error!" );
						break;
					}
					
					// The amounts spent are the local value minus the server value, for analytics,
					// so they must be computed before the overwrite below; for example, 10,000
					// gold locally and 7,500 from the server give 2,500.
					int iUseGold = (int)P3GameMgr.Instance.iGold - resHeroEnchant.current_gold;
					int iUseEnchantStone = (int)P3GameMgr.Instance.aHeroEnchantStones[Util.GetHeroEnchantStoneGradeByItemIndex(resHeroEnchant.enchant_stone_index)] - resHeroEnchant.current_enchant_stone;
					P3FlurryAnalytics.Instance.HeroStrengthen((int)P3GameMgr.Instance.account.userLevel, (int)_character.tiCharacter.grade, _character.tiCharacter.NSL_name(), (int)_character.iEnchantLevel, iUseGold, Util.GetHeroEnchantStoneGradeByItemIndex(resHeroEnchant.enchant_stone_index), iUseEnchantStone);
					
					// The server's gold and stone counts replace the local ones instead of
					// subtracting locally.
					P3GameMgr.Instance.iGold = resHeroEnchant.current_gold;
					P3GlobalDatas.UpdateGold();

					int stone_grade = Util.GetHeroEnchantStoneGradeByItemIndex(resHeroEnchant.enchant_stone_index);
					
					P3GameMgr.Instance.aHeroEnchantStones[stone_grade] = resHeroEnchant.current_enchant_stone;
					
					_character.SetEnchantInfos(resHeroEnchant.grade, resHeroEnchant.current_enchant_point);
					
					HeroEnchantOkComplete(true);
				}
				else
				{
					string strMessage = string.Empty;
					
					// Result codes not listed here leave the message empty.
					switch (resHeroEnchant.result)
					{
						case ResHeroEnchant.ResultCode.FAIL:
							strMessage = Util.NSL("알려지지 않은 문제가 발생했습니다.", string.Empty);
							break;
						case ResHeroEnchant.ResultCode.ERR_ENCHANT_TABLE:
							strMessage = Util.NSL("테이블 데이터 오류입니다.", string.Empty);
							break;
						case ResHeroEnchant.ResultCode.ERR_ENCHANT_MAX:
							strMessage = Util.NSL("영웅이 최대 강화 레벨입니다.", string.Empty);
							break;
						case ResHeroEnchant.ResultCode.ERR_NO_ENCHANT_STONE:
							strMessage = Util.NSL("영웅 강화석이 부족합니다.", string.Empty);
							break;
						case ResHeroEnchant.ResultCode.ERR_NO_GOLD:
							strMessage = Util.NSL("골드가 부족합니다.", string.Empty);
							break;
					}
					
					P3GlobalEventMgr.Instance.ShowNetworkErrorMessage(Util.NSL("영웅 강화 실패", string.Empty), strMessage, false);
				}
			}
			break;
			
			default:
			{
				// Other protocols are only logged.
				Debug.Log("Error : Unknown Protocol[" + (int)response.Parameters[(byte)ParameterCode.Protocol] + "]");
			}
			break;
		}
	}
}
