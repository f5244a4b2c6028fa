/*
 * Holds the Google Play Games button panel as a static singleton. Awake registers Instance and
 * hides the button root, Start destroys this object, and OnDestroy clears Instance. Once Start has
 * run, OnUIGooglePlayService does nothing. The click handlers open achievements, leaderboards or
 * quests only when P3GooglePlayServiceMgr reports a connection; otherwise they show a please-wait
 * message.
 */
using System;
using UnityEngine;
using dralelor;

public class UIGooglePlayServiceMgr : MonoBehaviour
{
	public GameObject goButtonsRoot;

	public static UIGooglePlayServiceMgr Instance = null;


	#region Engine Function
	private void Awake()
	{
		Instance = this;
		
		// 팝업 보여주지 않기
		if( goButtonsRoot.activeSelf )
			goButtonsRoot.SetActive( false );
	}



	private void OnDestroy()
	{
		Instance = null;
	}


	private void Start()
	{
		UnityEngine.Object.Destroy( gameObject );
	}
	#endregion



	public static void OnUIGooglePlayService()
	{
		// Unity's bool conversion is false for both null and destroyed objects, so a destroyed
		// panel is skipped.
		if( Instance )
		{
			if( ! ( Instance.gameObject.activeSelf ) )
			{
				Instance.gameObject.SetActive( true );
			}

			P3GooglePlayServiceMgr.Instance.Connect();
		}
	}


	/// <summary>
	/// Returns false and shows the retry message in every state except connected, so callers only
	/// need to return.
	/// </summary>
	private bool IsGPConnection()
	{
		if( P3GooglePlayServiceMgr.Instance.GetGPConnectionState() == GPConnectionState.STATE_CONNECTED )
		{
			return true;
		}
		
		SystemMsgMgr.Instance.ShowSimpleMessage( Util.NSL( "구글 플레이 서비스에 접속 중입니다. 잠시 후에 다시 해주세요.", string.Empty ) );
		return false;
	}


	#region Event Handler
	public void OnClicked_GameController()
	{
		Debug.Log( "P3GPS.OnClicked_GameController" );
		// Connected toggles the buttons, connecting only shows the wait message, and any other
		// state starts a connection and toggles the buttons at once.
		switch( P3GooglePlayServiceMgr.Instance.GetGPConnectionState() )
		{
		case GPConnectionState.STATE_CONNECTED:
			goButtonsRoot.SetActive( ! ( goButtonsRoot.activeSelf ) );
			break;
		case GPConnectionState.STATE_CONNECTING:
			IsGPConnection();
			break;
		case GPConnectionState.STATE_UNCONFIGURED:
		case GPConnectionState.STATE_DISCONNECTED:
		default:
			P3GooglePlayServiceMgr.Instance.Connect();
			goButtonsRoot.SetActive( ! ( goButtonsRoot.activeSelf ) );
			break;
		}
	}



	public void OnClicked_Achievement()
	{
		if( IsGPConnection() == false )
		{
			return;
		}

		Debug.Log( "P3GPS.OnClicked_Achievement" );
		P3GooglePlayServiceMgr.Instance.ShowAchievementsUI();
	}



	public void OnClicked_Leaderboard()
	{
		if( IsGPConnection() == false )
		{
			return;
		}

		Debug.Log( "P3GPS.OnClicked_Leaderboard" );
		P3GooglePlayServiceMgr.Instance.ShowLeaderBoardsUI();
	}



	public void OnClicked_Quest()
	{
		if( IsGPConnection() == false )
		{
			return;
		}

		Debug.Log( "P3GPS.OnClicked_Quest" );
		P3GooglePlayServiceMgr.Instance.ShowQuests();
	}
	#endregion
}
