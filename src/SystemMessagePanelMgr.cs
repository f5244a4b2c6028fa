/*
 * Shows one modal popup at a time for several game events inside a single panel that registers
 * itself globally in P3GlobalDatas. Each InitFor method hides every child popup, activates the
 * panel, creates its popup from a prefab on first use, stores the caller's GameObject and method
 * names, wires the popup's buttons back to this panel's OnClicked_Ok or OnClicked_Cancel, and
 * scales it in with iTween. A button press shrinks the popup while PanelBorderMgr blocks input.
 * When that tween ends, the panel deactivates itself, unblocks input and forwards the result to
 * the caller with SendMessage. _goCurrentMessage and the target fields carry state from an InitFor
 * call to the close, so a new InitFor before the close replaces the pending callback.
 */
using UnityEngine;
using System.Collections.Generic;

public class SystemMessagePanelMgr : MonoBehaviour
{
	/// <summary>
	/// Child popup scripts. Each can be assigned in the Inspector or is created from its prefab the
	/// first time its InitFor method runs, and Reset hides every one of them that exists.
	/// </summary>
	public UIEquipSlotOpenMgr				scriptUIEquipSlotOpenMgr;
	public SystemMsgHeroEvoReadyMgr			scriptSystemMsgHeroEvoReadyMgr;
	public SystemMsgRewardMgr				scriptSystemMsgRewardMgr;
	public SystemMsgRecvLetterResultMgr		scriptSystemMsgRecvLetterResultMgr;
	public SystemMsgHeroConvertMgr			scriptSystemMsgHeroConvertMgr;
	public SystemMsgEtherElementConvertMgr	scriptSystemMsgEtherElementConvertMgr;
	public SystemMsgHeroChoiceMgr			scriptSystemMsgHeroChoiceMgr;
	public SystemMsgRecvEventSummonItemMgr	scriptSystemMgrRecvEventSummonItemMgr;
	public SystemImageMgr					scriptSystemImageMgr;
	public SystemMsgNextSummon				scriptSystemNextSummonMgr;

	/// <summary>
	/// The popup currently shown. ShowPanel, HidePanel and both completion handlers act on it, so
	/// an InitFor method must set it before any of them runs.
	/// </summary>
	GameObject		_goCurrentMessage;
	/// <summary>
	/// Caller to notify when the popup closes, plus the method names to send it. They are plain
	/// strings passed to SendMessage with DontRequireReceiver, so a name the target lacks produces
	/// no error and no call.
	/// </summary>
	GameObject		_targetObject = null;
	string			_targetFuncOk = null;
	string			_targetFuncCancel = null;
	

	// Use this for initialization
	void Awake () 
	{
		// Registers this instance as the global panel; a later instance's Awake overwrites the
		// reference.
		if (P3GlobalDatas.scriptSystemMessagePanelMgr != this)
		{
			P3GlobalDatas.scriptSystemMessagePanelMgr = this;
		}
		
		// Starts with every child popup hidden, so nothing shows until an InitFor call.
		Reset();
    }

	void OnDestroy()
	{
		// Clears the global reference only if it still points here, so destroying an older
		// instance does not unregister a newer one.
		if ( P3GlobalDatas.scriptSystemMessagePanelMgr == this )
		{
			P3GlobalDatas.scriptSystemMessagePanelMgr = null;
		}
	}

	/// <summary>
	/// Deactivates each child popup that exists and skips the ones not yet created. Every InitFor
	/// calls this first, so only the popup it is about to show ends up active.
	/// </summary>
	void Reset()
	{
		if ( scriptUIEquipSlotOpenMgr != null )
		{
			scriptUIEquipSlotOpenMgr.gameObject.SetActive( false );
		}

		if ( scriptSystemMsgHeroEvoReadyMgr != null )
		{
			scriptSystemMsgHeroEvoReadyMgr.gameObject.SetActive( false );
		}

		if ( scriptSystemMsgHeroConvertMgr != null )
		{
			scriptSystemMsgHeroConvertMgr.gameObject.SetActive( false );
		}

		if ( scriptSystemMsgEtherElementConvertMgr != null )
		{
			scriptSystemMsgEtherElementConvertMgr.gameObject.SetActive( false );
		}

		if ( scriptSystemMsgRewardMgr != null )
		{
			scriptSystemMsgRewardMgr.gameObject.SetActive( false );
		}

		if ( scriptSystemMsgRecvLetterResultMgr != null )
		{
			scriptSystemMsgRecvLetterResultMgr.gameObject.SetActive( false );
		}

		if ( scriptSystemMsgHeroChoiceMgr != null )
		{
			scriptSystemMsgHeroChoiceMgr.gameObject.SetActive( false );
		}

		if ( scriptSystemMgrRecvEventSummonItemMgr != null )
		{
			scriptSystemMgrRecvEventSummonItemMgr.gameObject.SetActive( false );
		}

		if ( scriptSystemNextSummonMgr != null )
		{
			scriptSystemNextSummonMgr.gameObject.SetActive( false );
		}

		if ( scriptSystemImageMgr != null )
		{
			scriptSystemImageMgr.gameObject.SetActive( false );
		}
	}

	/// <summary>
	/// Shows the next-summon popup with a single Ok path and starts that popup's own animation
	/// after the scale-in begins.
	/// </summary>
	public void InitForNextSummon( string[] strList, string message, int index, GameObject targetObject, string targetFunc )
	{
		Reset();

		// The panel deactivates itself on close, so each show has to reactivate it before the
		// child can be shown and animated.
		if (false == gameObject.activeSelf )
		{
			gameObject.SetActive( true );
		}
		
		// Created once as a child of this panel's transform; later calls reuse the same instance.
		if ( scriptSystemNextSummonMgr == null )
		{
			scriptSystemNextSummonMgr = Util.AddPrefabsObject( "System/prefSystemMessageNextSummon", base.transform ).GetComponent<SystemMsgNextSummon>();
			// Places the created popup at local z of -100 relative to the panel.
			scriptSystemNextSummonMgr.transform.localPosition = new Vector3( 0.0f, 0.0f, -100.0f );
		}
		
		_goCurrentMessage = scriptSystemNextSummonMgr.gameObject;
		_goCurrentMessage.SetActive( true );
		
		_targetObject = targetObject;
		_targetFuncOk = targetFunc;
		
		scriptSystemNextSummonMgr.gameObject.transform.localScale = Vector3.zero;
		
		// The child reports to this panel's OnClicked_Ok, not to the caller, so the close
		// animation finishes before the caller hears of it. index is passed one lower; for
		// example, 3 arrives as 2.
		scriptSystemNextSummonMgr.Init( strList, message, index - 1, gameObject, "OnClicked_Ok" );
		
		ShowPanel();

		// Called after ShowPanel has queued the scale-in tween.
		scriptSystemNextSummonMgr.StartAnimation();
	}

	/// <summary>
	/// Shows received summon items with only an Ok path, wiring the child back to OnClicked_Ok.
	/// </summary>
	public void InitForRecvEventSummonItem( RecvItems recvItems, GameObject targetObject, string targetFunc )
	{
		Reset();

		if (false == gameObject.activeSelf )
		{
			gameObject.SetActive( true );
		}
		
		if ( scriptSystemMgrRecvEventSummonItemMgr == null )
		{
			scriptSystemMgrRecvEventSummonItemMgr = Util.AddPrefabsObject( "System/prefSystemMsgRecvSummon", base.transform ).GetComponent<SystemMsgRecvEventSummonItemMgr>();
			scriptSystemMgrRecvEventSummonItemMgr.transform.localPosition = new Vector3( 0.0f, 0.0f, -100.0f );
		}
		
		_goCurrentMessage = scriptSystemMgrRecvEventSummonItemMgr.gameObject;
		_goCurrentMessage.SetActive( true );
		
		_targetObject = targetObject;
		_targetFuncOk = targetFunc;
		
		scriptSystemMgrRecvEventSummonItemMgr.gameObject.transform.localScale = Vector3.zero;
		
		scriptSystemMgrRecvEventSummonItemMgr.Init( recvItems, gameObject, "OnClicked_Ok" );
		
		ShowPanel();
	}

	/// <summary>
	/// Only this method and the evolution, hero convert, hero choice and first ether element
	/// methods store a cancel callback. targetFuncCancel defaults to null here, and with null a
	/// cancel closes the popup without notifying the caller.
	/// </summary>
	public void InitForEquipSlotOpen( P3Character character, eEquipSlotType equipSlotType, GameObject targetObject, string targetFuncOk, string targetFuncCancel = null )
	{
		Reset();

		if (false == gameObject.activeSelf )
		{
			gameObject.SetActive( true );
		}
		
		if ( scriptUIEquipSlotOpenMgr == null )
		{
			scriptUIEquipSlotOpenMgr = Util.AddPrefabsObject( "UI/prefUIEquipSlotOpen", base.transform ).GetComponent<UIEquipSlotOpenMgr>();
			scriptUIEquipSlotOpenMgr.transform.localPosition = new Vector3( 0.0f, 0.0f, -100.0f );
		}
		
		_goCurrentMessage = scriptUIEquipSlotOpenMgr.gameObject;
		_goCurrentMessage.SetActive( true );
		
		_targetObject = targetObject;
		_targetFuncOk = targetFuncOk;
		_targetFuncCancel = targetFuncCancel;

		if ( gameObject.activeSelf == false )
		{
			gameObject.SetActive( true );
		}
		
		scriptUIEquipSlotOpenMgr.Init( character, equipSlotType, gameObject, "OnClicked_Ok", "OnClicked_Cancel" );
		
		ShowPanel();
	}
	
	/// <summary>
	/// Shows the evolution popup for a character and the selected characters keyed by long, with
	/// separate Ok and cancel callbacks.
	/// </summary>
	public void InitForHeroEvoReady( P3Character character, Dictionary<long, P3Character> dicSelect, eEvolutionMode evolutionMode, GameObject targetObject, string targetFuncOk, string targetFuncCancel )
	{
		Reset();

		if (false == gameObject.activeSelf )
		{
			gameObject.SetActive( true );
		}
		
		if ( scriptSystemMsgHeroEvoReadyMgr == null )
		{
			scriptSystemMsgHeroEvoReadyMgr = Util.AddPrefabsObject( "System/prefSystemMsgHeroEvoReady", base.transform ).GetComponent<SystemMsgHeroEvoReadyMgr>();
			scriptSystemMsgHeroEvoReadyMgr.transform.localPosition = new Vector3( 0.0f, 0.0f, -100.0f );
		}
		
		_goCurrentMessage = scriptSystemMsgHeroEvoReadyMgr.gameObject;
		_goCurrentMessage.SetActive( true );
		
		_targetObject = targetObject;
		_targetFuncOk = targetFuncOk;
		_targetFuncCancel = targetFuncCancel;

		if ( gameObject.activeSelf == false )
		{
			gameObject.SetActive( true );
		}
		
		// This child receives this component rather than its GameObject, together with both
		// handler names.
		scriptSystemMsgHeroEvoReadyMgr.Init( character, dicSelect, evolutionMode, this, "OnClicked_Ok", "OnClicked_Cancel" );
		
		ShowPanel();
	}
	
	/// <summary>
	/// Shows the hero convert popup for one character, with Ok and cancel callbacks.
	/// </summary>
	public void InitForHeroConvert( P3Character character, GameObject targetObject, string targetFuncOk, string targetFuncCancel )
	{
		Reset();

		if (false == gameObject.activeSelf )
		{
			gameObject.SetActive( true );
		}
		
		if ( scriptSystemMsgHeroConvertMgr == null )
		{
			scriptSystemMsgHeroConvertMgr = Util.AddPrefabsObject( "System/prefSystemMsgHeroConvert", base.transform ).GetComponent<SystemMsgHeroConvertMgr>();
			scriptSystemMsgHeroConvertMgr.transform.localPosition = new Vector3(0.0f, 0.0f, -100.0f );
		}
		
		_goCurrentMessage = scriptSystemMsgHeroConvertMgr.gameObject;
		_goCurrentMessage.SetActive( true );
		
		_targetObject = targetObject;
		_targetFuncOk = targetFuncOk;
		_targetFuncCancel = targetFuncCancel;

		if ( gameObject.activeSelf == false )
		{
			gameObject.SetActive( true );
		}
		
		scriptSystemMsgHeroConvertMgr.Init( character, this, "OnClicked_Ok", "OnClicked_Cancel" );
		
		ShowPanel();
	}
	
	/// <summary>
	/// First of two InitForChangeEtherElement overloads. It takes a character and both callbacks
	/// and shows SystemMsgEtherElementConvertMgr's popup. The overload further down takes a reward
	/// and shows the reward popup instead.
	/// </summary>
	public void InitForChangeEtherElement( P3Character character, GameObject targetObject, string targetFuncOk, string targetFuncCancel )
	{
		Reset();

		if (false == gameObject.activeSelf )
		{
			gameObject.SetActive( true );
		}
		
		if ( scriptSystemMsgEtherElementConvertMgr == null )
		{
			scriptSystemMsgEtherElementConvertMgr = Util.AddPrefabsObject( "System/prefSystemMsgEtherElementConvert", base.transform ).GetComponent<SystemMsgEtherElementConvertMgr>();
			scriptSystemMsgEtherElementConvertMgr.transform.localPosition = new Vector3(0.0f, 0.0f, -100.0f );
		}
		
		_goCurrentMessage = scriptSystemMsgEtherElementConvertMgr.gameObject;
		_goCurrentMessage.SetActive( true );
		
		_targetObject = targetObject;
		_targetFuncOk = targetFuncOk;
		_targetFuncCancel = targetFuncCancel;

		if ( gameObject.activeSelf == false )
		{
			gameObject.SetActive( true );
		}
		
		scriptSystemMsgEtherElementConvertMgr.Init( character, this, "OnClicked_Ok", "OnClicked_Cancel" );
		
		ShowPanel();
	}
	
	/// <summary>
	/// Three methods share SystemMsgRewardMgr and differ only in title and body text. The body puts
	/// the character's full name from P3String on its first line, followed by a newline and the
	/// message.
	/// </summary>
	public void InitForUnsummonResult( P3Character removeCharacter, P3BattleBoxReward battleBoxReward, bool bSendToPost, GameObject targetObject, string targetFunc )
	{
		Reset();

		if (false == gameObject.activeSelf )
		{
			gameObject.SetActive( true );
		}
		
		if ( scriptSystemMsgRewardMgr == null )
		{
			scriptSystemMsgRewardMgr = Util.AddPrefabsObject( "System/prefSystemMsgReward", base.transform ).GetComponent<SystemMsgRewardMgr>();
			scriptSystemMsgRewardMgr.transform.localPosition = new Vector3( 0.0f, 0.0f, -100.0f );
		}
		
		_goCurrentMessage = scriptSystemMsgRewardMgr.gameObject;
		_goCurrentMessage.SetActive( true );
		
		_targetObject = targetObject;
		_targetFuncOk = targetFunc;

		scriptSystemMsgRewardMgr.gameObject.transform.localScale = Vector3.zero;

		// Both strings go through Util.NSL before use, and the name is inserted into the formatted
		// body at {0}.
		scriptSystemMsgRewardMgr.Init( Util.NSL("소환해제 완료"), string.Format(Util.NSL("{0}\n영웅을 소환 해제하였습니다."), P3String.GetCharacterFullName( removeCharacter )), battleBoxReward, bSendToPost, gameObject, "OnClicked_Ok" );
		
		ShowPanel();
	}
	
	/// <summary>
	/// Same flow as the unsummon result, with different title and body text passed to the shared
	/// reward popup.
	/// </summary>
	public void InitForEtherConvert( P3Character removeCharacter, P3BattleBoxReward battleBoxReward, bool bSendToPost, GameObject targetObject, string targetFunc )
	{
		Reset();

		if (false == gameObject.activeSelf )
		{
			gameObject.SetActive( true );
		}
		
		if ( scriptSystemMsgRewardMgr == null )
		{
			scriptSystemMsgRewardMgr = Util.AddPrefabsObject( "System/prefSystemMsgReward", base.transform ).GetComponent<SystemMsgRewardMgr>();
			scriptSystemMsgRewardMgr.transform.localPosition = new Vector3( 0.0f, 0.0f, -100.0f );
		}
		
		_goCurrentMessage = scriptSystemMsgRewardMgr.gameObject;
		_goCurrentMessage.SetActive( true );
		
		_targetObject = targetObject;
		_targetFuncOk = targetFunc;
		
		scriptSystemMsgRewardMgr.gameObject.transform.localScale = Vector3.zero;

		scriptSystemMsgRewardMgr.Init( Util.NSL("에테르 변환 완료"), string.Format(Util.NSL("{0}\n영웅을 에테르 변환했습니다."), P3String.GetCharacterFullName( removeCharacter )), battleBoxReward, bSendToPost, gameObject, "OnClicked_Ok" );
		
		ShowPanel();
	}
	
	/// <summary>
	/// Second overload, chosen when the call passes a P3BattleBoxReward and a bool. It reuses the
	/// reward popup, not the convert popup used by the first overload.
	/// </summary>
	public void InitForChangeEtherElement( P3Character removeCharacter, P3BattleBoxReward battleBoxReward, bool bSendToPost, GameObject targetObject, string targetFunc )
	{
		Reset();

		if (false == gameObject.activeSelf )
		{
			gameObject.SetActive( true );
		}
		
		if ( scriptSystemMsgRewardMgr == null )
		{
			scriptSystemMsgRewardMgr = Util.AddPrefabsObject( "System/prefSystemMsgReward", base.transform ).GetComponent<SystemMsgRewardMgr>();
			scriptSystemMsgRewardMgr.transform.localPosition = new Vector3( 0.0f, 0.0f, -100.0f );
		}
		
		_goCurrentMessage = scriptSystemMsgRewardMgr.gameObject;
		_goCurrentMessage.SetActive( true );
		
		_targetObject = targetObject;
		_targetFuncOk = targetFunc;
		
		scriptSystemMsgRewardMgr.gameObject.transform.localScale = Vector3.zero;

		// Here the message line comes from its own Util.NSL call and is joined to the name through
		// a two-slot format.
		scriptSystemMsgRewardMgr.Init( Util.NSL("변환 완료"), string.Format(Util.NSL("{0}\n{1}"), P3String.GetCharacterFullName( removeCharacter ), Util.NSL("변환을 완료했습니다.")), battleBoxReward, bSendToPost, gameObject, "OnClicked_Ok" );
		
		ShowPanel();
	}

	/// <summary>
	/// Shows a choice popup for a P3Letter, with Ok and cancel callbacks.
	/// </summary>
	public void InitForHeroChoice( P3Letter letter, GameObject targetObject, string targetFuncOk, string targetFuncCancel )
	{
		Reset();

		if (false == gameObject.activeSelf )
		{
			gameObject.SetActive( true );
		}
		
		if ( scriptSystemMsgHeroChoiceMgr == null )
		{
			scriptSystemMsgHeroChoiceMgr = Util.AddPrefabsObject( "System/prefSystemMsgHeroChoice", base.transform ).GetComponent<SystemMsgHeroChoiceMgr>();
			scriptSystemMsgHeroChoiceMgr.transform.localPosition = new Vector3( 0.0f, 0.0f, -100.0f );
		}
		
		_goCurrentMessage = scriptSystemMsgHeroChoiceMgr.gameObject;
		_goCurrentMessage.SetActive( true );
		
		_targetObject = targetObject;
		_targetFuncOk = targetFuncOk;
		_targetFuncCancel = targetFuncCancel;
		
		// Preset to a tenth in x and y, but ShowPanel then sets the scale to zero before tweening.
		scriptSystemMsgHeroChoiceMgr.gameObject.transform.localScale = new Vector3( 0.1f, 0.1f, 1.0f );
		
		scriptSystemMsgHeroChoiceMgr.Init( letter, this, "OnClicked_Ok", "OnClicked_Cancel" );

		ShowPanel();
	}

	/// <summary>
	/// Four result methods share SystemMsgRecvLetterResultMgr and each calls a different Init
	/// variant on it. The caller's close method is stored as the Ok callback, so these popups
	/// report only through OnClicked_Ok_Complete.
	/// </summary>
	public void InitForUnsummonGroupResult( int iHeroCount, List<P3BattleBoxReward> listBattleBoxReward, bool bSendToPost, GameObject targetObject, string targetFuncClose )
	{
		Reset();

		if (false == gameObject.activeSelf )
		{
			gameObject.SetActive( true );
		}
		
		if ( scriptSystemMsgRecvLetterResultMgr == null )
		{
			scriptSystemMsgRecvLetterResultMgr = Util.AddPrefabsObject( "System/prefSystemMsgRecvLetterResult", base.transform ).GetComponent<SystemMsgRecvLetterResultMgr>();
			scriptSystemMsgRecvLetterResultMgr.transform.localPosition = new Vector3( 0.0f, 0.0f, -100.0f );
		}

		_goCurrentMessage = scriptSystemMsgRecvLetterResultMgr.gameObject;
		_goCurrentMessage.SetActive( true );
		
		_targetObject = targetObject;
		_targetFuncOk = targetFuncClose;
		
		scriptSystemMsgRecvLetterResultMgr.gameObject.transform.localScale = Vector3.zero;

		// iHeroCount, the reward list and bSendToPost are handed to the child unchanged; this
		// panel keeps none of them.
		scriptSystemMsgRecvLetterResultMgr.InitForUnsummonGroup( iHeroCount, listBattleBoxReward, bSendToPost, gameObject, "OnClicked_Ok" );

		ShowPanel();
	}

	/// <summary>
	/// Quest reward variant of the shared result popup.
	/// </summary>
	public void InitForQuestRewardGroupResult( List<P3BattleBoxReward> listBattleBoxReward, bool bSendToPost, GameObject targetObject, string targetFuncClose )
	{
		Reset();

		if (false == gameObject.activeSelf )
		{
			gameObject.SetActive( true );
		}
		
		if ( scriptSystemMsgRecvLetterResultMgr == null )
		{
			scriptSystemMsgRecvLetterResultMgr = Util.AddPrefabsObject( "System/prefSystemMsgRecvLetterResult", base.transform ).GetComponent<SystemMsgRecvLetterResultMgr>();
			scriptSystemMsgRecvLetterResultMgr.transform.localPosition = new Vector3( 0.0f, 0.0f, -100.0f );
		}
		
		_goCurrentMessage = scriptSystemMsgRecvLetterResultMgr.gameObject;
		_goCurrentMessage.SetActive( true );
		
		_targetObject = targetObject;
		_targetFuncOk = targetFuncClose;
		
		scriptSystemMsgRecvLetterResultMgr.gameObject.transform.localScale = Vector3.zero;
		
		scriptSystemMsgRecvLetterResultMgr.InitForQuestRewardGroupResult( listBattleBoxReward, bSendToPost, gameObject, "OnClicked_Ok" );
		
		ShowPanel();
	}

	/// <summary>
	/// Achievement reward variant of the shared result popup.
	/// </summary>
	public void InitForAchievementRewardGroupResult( List<P3BattleBoxReward> listBattleBoxReward, bool bSendToPost, GameObject targetObject, string targetFuncClose )
	{
		Reset();

		if (false == gameObject.activeSelf )
		{
			gameObject.SetActive( true );
		}
		
		if ( scriptSystemMsgRecvLetterResultMgr == null )
		{
			scriptSystemMsgRecvLetterResultMgr = Util.AddPrefabsObject( "System/prefSystemMsgRecvLetterResult", base.transform ).GetComponent<SystemMsgRecvLetterResultMgr>();
			scriptSystemMsgRecvLetterResultMgr.transform.localPosition = new Vector3( 0.0f, 0.0f, -100.0f );
		}
		
		_goCurrentMessage = scriptSystemMsgRecvLetterResultMgr.gameObject;
		_goCurrentMessage.SetActive( true );
		
		_targetObject = targetObject;
		_targetFuncOk = targetFuncClose;
		
		scriptSystemMsgRecvLetterResultMgr.gameObject.transform.localScale = Vector3.zero;
		
		scriptSystemMsgRecvLetterResultMgr.InitForAchievementRewardGroupResult( listBattleBoxReward, bSendToPost, gameObject, "OnClicked_Ok" );
		
		ShowPanel();
	}

	/// <summary>
	/// Shows the result for a RecvItems set through the result popup's plain Init.
	/// </summary>
	public void InitForLetterRecvAllResult( RecvItems recvItems, GameObject targetObject, string targetFuncClose )
	{
		Reset();

		if (false == gameObject.activeSelf )
		{
			gameObject.SetActive( true );
		}
		
		if ( scriptSystemMsgRecvLetterResultMgr == null )
		{
			scriptSystemMsgRecvLetterResultMgr = Util.AddPrefabsObject( "System/prefSystemMsgRecvLetterResult", base.transform ).GetComponent<SystemMsgRecvLetterResultMgr>();
			scriptSystemMsgRecvLetterResultMgr.transform.localPosition = new Vector3( 0.0f, 0.0f, -100.0f );
		}
		
		_goCurrentMessage = scriptSystemMsgRecvLetterResultMgr.gameObject;
		_goCurrentMessage.SetActive( true );
		
		_targetObject = targetObject;
		_targetFuncOk = targetFuncClose;
		
		scriptSystemMsgRecvLetterResultMgr.gameObject.transform.localScale = Vector3.zero;
		
		scriptSystemMsgRecvLetterResultMgr.Init( recvItems, gameObject, "OnClicked_Ok" );
		
		ShowPanel();
	}

	/// <summary>
	/// Shows the system image chosen by texture_index, with one close path.
	/// </summary>
	public void InitForSystemImage( int texture_index, GameObject targetObject, string targetFuncClose )
	{
		Reset();

		if (false == gameObject.activeSelf )
		{
			gameObject.SetActive( true );
		}
		
		if ( scriptSystemImageMgr == null )
		{
			scriptSystemImageMgr = Util.AddPrefabsObject( "System/prefSystemImage", base.transform ).GetComponent<SystemImageMgr>();
			scriptSystemImageMgr.transform.localPosition = new Vector3( 0.0f, 0.0f, -100.0f );
		}
		
		_goCurrentMessage = scriptSystemImageMgr.gameObject;
		_goCurrentMessage.SetActive( true );
		
		_targetObject = targetObject;
		_targetFuncOk = targetFuncClose;
		
		scriptSystemImageMgr.gameObject.transform.localScale = Vector3.zero;
		
		scriptSystemImageMgr.Init( texture_index, gameObject, "OnClicked_Ok" );
		
		ShowPanel();
	}
	
	/// <summary>
	/// Grows the current popup from zero to full size over 0.25 seconds with an overshooting ease.
	/// With ignoretimescale, iTween runs on real time, so the tween still plays while
	/// Time.timeScale is zero.
	/// </summary>
	void ShowPanel()
	{
		_goCurrentMessage.transform.localScale = new Vector3 (0.0f, 0.0f, 0.0f);
		iTween.ScaleTo( _goCurrentMessage, iTween.Hash( "scale", Vector3.one, "time", 0.25f, "ignoretimescale", true, "easetype", iTween.EaseType.easeOutBack ) );
	}
	
	/// <summary>
	/// Button handler the child popups call. It only starts the close animation; the caller is
	/// notified later from OnClicked_Ok_Complete.
	/// </summary>
	void OnClicked_Ok()
	{
		HidePanel( "OnClicked_Ok_Complete" );
	}
	
	/// <summary>
	/// Cancel counterpart, ending in OnClicked_Cancel_Complete.
	/// </summary>
	void OnClicked_Cancel()
	{
		HidePanel( "OnClicked_Cancel_Complete" );
	}
	
	/// <summary>
	/// Blocks input through PanelBorderMgr during the 0.25 second shrink, then has iTween invoke
	/// the named completion method on this panel's GameObject. The popup shrinks to 0.01 rather
	/// than zero.
	/// </summary>
	void HidePanel( string targetFunc )
	{
		PanelBorderMgr.Instance.BlockInput( true );
		
		iTween.ScaleTo( _goCurrentMessage, iTween.Hash( "scale", new Vector3( 0.01f, 0.01f, 0.01f ), "time", 0.25f, "ignoretimescale", true, "easetype", iTween.EaseType.easeInBack, "oncomplete", targetFunc, "oncompletetarget", gameObject ) );
	}
	
	/// <summary>
	/// Completion handler named by HidePanel. It restores the popup's scale, hides the whole panel
	/// and unblocks input before notifying the caller, so the caller runs with input already
	/// enabled.
	/// </summary>
	void OnClicked_Ok_Complete()
	{
		// Restores full size after the shrink left the popup at 0.01.
		_goCurrentMessage.transform.localScale = Vector3.one;

		if ( gameObject.activeSelf == true )
		{
			gameObject.SetActive( false );
		}
		
		PanelBorderMgr.Instance.BlockInput( false );
		
		if ( _targetObject != null && _targetFuncOk != null )
		{
			// Copied to locals and cleared before sending. If the callback opens another message
			// through an InitFor method, the target that call stores survives this handler.
			GameObject targetObject = _targetObject;
			string targetFuncOk = _targetFuncOk;

			// The callback fires at most once per show, because the target is cleared right before
			// sending.
			_targetObject	= null;
			_targetFuncOk	= null;

			targetObject.SendMessage( targetFuncOk, SendMessageOptions.DontRequireReceiver );
		}
	}
	
	/// <summary>
	/// Mirror of the Ok completion for the cancel path, using _targetFuncCancel.
	/// </summary>
	void OnClicked_Cancel_Complete()
	{
		_goCurrentMessage.transform.localScale = Vector3.one;

		if ( gameObject.activeSelf == true )
		{
			gameObject.SetActive( false );
		}
		
		PanelBorderMgr.Instance.BlockInput( false );
		
		if ( _targetObject != null && _targetFuncCancel != null )
		{
			GameObject targetObject = _targetObject;
			string targetFuncCancel = _targetFuncCancel;

			// Clearing _targetObject here also stops any later Ok completion from notifying,
			// because that check needs a non-null target.
			_targetObject		= null;
			_targetFuncCancel	= null;

			targetObject.SendMessage( targetFuncCancel, SendMessageOptions.DontRequireReceiver );
		}
	}
}
