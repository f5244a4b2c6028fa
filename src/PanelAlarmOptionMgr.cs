/*
 * Shows an alarm options panel in which each alarm setting is a pair of ON and OFF toggles bound
 * to a static flag in SystemSettingMgr. Start first copies the stored flags onto the toggles. It
 * then rearranges the layout, hiding the global and jewel rows. Init and PanelMoveExit hand the
 * panel's slide-in and slide-out to UIEnterExitMgr. The click callbacks write the flag back only
 * when the clicked toggle is on and the flag differs, and the global pair also schedules or clears
 * notifications.
 */
using UnityEngine;


public class PanelAlarmOptionMgr : MonoBehaviour
{
	/// <summary>
	/// Plays the panel's enter and exit movement for Init and PanelMoveExit.
	/// </summary>
	public UIEnterExitMgr scriptEnterExitMgr;

	/// <summary>
	/// ON/OFF pairs per setting: UpdateToggleInfos sets one of each pair from the stored flag, and
	/// each callback reads its own toggle's value as a guard.
	/// </summary>
	public UIToggle toggleAlarm_Global_ON;
	public UIToggle toggleAlarm_Global_OFF;
	public UIToggle toggleAlarm_Push_ON;
	public UIToggle toggleAlarm_Push_OFF;
	public UIToggle toggleAlarm_DP_ON;
	public UIToggle toggleAlarm_DP_OFF;
	public UIToggle toggleAlarm_BP_ON;
	public UIToggle toggleAlarm_BP_OFF;
	public UIToggle toggleAlarm_SP_ON;
	public UIToggle toggleAlarm_SP_OFF;
	public UIToggle toggleAlarm_Jewel_Summon_ON;
	public UIToggle toggleAlarm_Jewel_Summon_OFF;
	public UIToggle toggleAlarm_Element_Summon_ON;
	public UIToggle toggleAlarm_Element_Summon_OFF;
	public UIToggle toggleAlarm_Giant_Boss_ON;
	public UIToggle toggleAlarm_Giant_Boss_OFF;
	public UIToggle toggleAlarm_Battle_End_ON;
	public UIToggle toggleAlarm_Battle_End_OFF;

	/// <summary>
	/// Rows that Start hides or repositions after the toggles are synced.
	/// </summary>
	public GameObject goAlarmGlobal;
	public GameObject goAlarmJewel;
	public GameObject goAlarmBattleEnd;
	public GameObject goToggleListRoot;

	/// <summary>
	/// Toggles are synced before the layout changes. The list root is placed at local (0, 70, 0),
	/// and the battle-end row takes the jewel row's local position, filling the slot of that hidden
	/// row.
	/// </summary>
	void Start()
	{
		UpdateToggleInfos();

		goAlarmGlobal.SetActive( false );
		goToggleListRoot.transform.localPosition = new Vector3( 0f, 70f, 0f );
		goAlarmJewel.SetActive( false );
		goAlarmBattleEnd.transform.localPosition = goAlarmJewel.transform.localPosition;
	}

	public void Init()
	{
		// The second argument is false when the previous main mode was Alarm and true otherwise;
		// for example, returning from Alarm mode passes false.
		scriptEnterExitMgr.OnEnter( true, P3GlobalDatas.scriptMainSceneMgr.prevMainSceneMode == eMainMode.Alarm ? false : true, null, null );
	}

	/// <summary>
	/// Passes the direction and optional target straight to OnExit; targetObject and targetFunc
	/// default to null.
	/// </summary>
	public void PanelMoveExit(
		bool bToRight,
		GameObject targetObject = null,
		string targetFunc = null
	)
	{
		scriptEnterExitMgr.OnExit( bToRight, targetObject, targetFunc );
	}

	/// <summary>
	/// For each flag, sets value to true on just the matching toggle (the ON toggle when the flag
	/// is true, the OFF toggle when false) and never assigns false to any toggle.
	/// </summary>
	void UpdateToggleInfos()
	{
		if( SystemSettingMgr.bAlarm_Global )
		{
			toggleAlarm_Global_ON.value = true;
		}
		else
		{
			toggleAlarm_Global_OFF.value = true;
		}

		if( SystemSettingMgr.bAlarm_DP )
		{
			toggleAlarm_DP_ON.value = true;
		}
		else
		{
			toggleAlarm_DP_OFF.value = true;
		}

		if( SystemSettingMgr.bAlarm_BP )
		{
			toggleAlarm_BP_ON.value = true;
		}
		else
		{
			toggleAlarm_BP_OFF.value = true;
		}

		if( SystemSettingMgr.bAlarm_SP )
		{
			toggleAlarm_SP_ON.value = true;
		}
		else
		{
			toggleAlarm_SP_OFF.value = true;
		}

		if( SystemSettingMgr.bAlarm_Jewel_Summon )
		{
			toggleAlarm_Jewel_Summon_ON.value = true;
		}
		else
		{
			toggleAlarm_Jewel_Summon_OFF.value = true;
		}

		if( SystemSettingMgr.bAlarm_Element_Summon )
		{
			toggleAlarm_Element_Summon_ON.value = true;
		}
		else
		{
			toggleAlarm_Element_Summon_OFF.value = true;
		}

		if( SystemSettingMgr.bAlarm_Giant_Boss )
		{
			toggleAlarm_Giant_Boss_ON.value = true;
		}
		else
		{
			toggleAlarm_Giant_Boss_OFF.value = true;
		}

		if( SystemSettingMgr.bAlarm_Battle_End )
		{
			toggleAlarm_Battle_End_ON.value = true;
		}
		else
		{
			toggleAlarm_Battle_End_OFF.value = true;
		}
	}

	#region Callbacks
	/// <summary>
	/// Every callback uses two guards. The first ignores a call when its own toggle is not on, such
	/// as a toggle being switched off. The second ignores a call when the stored flag already
	/// matches. So the flag write, any notification call and the touch sound happen only on a real
	/// change.
	/// </summary>
	public void OnClicked_Alarm_Global_ON()
	{
		if ( !toggleAlarm_Global_ON.value ) return;
		if ( SystemSettingMgr.bAlarm_Global ) return;

		// Of all the callbacks, only the global pair touches notification scheduling; ON schedules
		// before setting the flag.
		P3GameMgr.Instance.notification.ScheduleNoti();
		SystemSettingMgr.bAlarm_Global = true;

		P3SoundPlayer.Touch01();
	}
	public void OnClicked_Alarm_Global_OFF()
	{
		if ( !toggleAlarm_Global_OFF.value ) return;
		if ( !SystemSettingMgr.bAlarm_Global ) return;

		SystemSettingMgr.bAlarm_Global = false;
		// OFF clears the flag first, then clears the scheduled notifications.
		P3GameMgr.Instance.notification.ClearScheduleNoti();

		P3SoundPlayer.Touch01();
	}
	public void OnClicked_Alarm_Push_ON()
	{
		if ( !toggleAlarm_Push_ON.value ) return;
		if ( SystemSettingMgr.bAlarm_Push ) return;

		SystemSettingMgr.bAlarm_Push = true;

		P3SoundPlayer.Touch01();
	}
	public void OnClicked_Alarm_Push_OFF()
	{
		if ( !toggleAlarm_Push_OFF.value ) return;
		if ( !SystemSettingMgr.bAlarm_Push ) return;

		SystemSettingMgr.bAlarm_Push = false;

		P3SoundPlayer.Touch01();
	}
	public void OnClicked_Alarm_DP_ON()
	{
		if ( !toggleAlarm_DP_ON.value ) return;
		if ( SystemSettingMgr.bAlarm_DP ) return;

		SystemSettingMgr.bAlarm_DP = true;

		P3SoundPlayer.Touch01();
	}
	public void OnClicked_Alarm_DP_OFF()
	{
		if ( !toggleAlarm_DP_OFF.value ) return;
		if ( !SystemSettingMgr.bAlarm_DP ) return;

		SystemSettingMgr.bAlarm_DP = false;

		P3SoundPlayer.Touch01();
	}
	public void OnClicked_Alarm_BP_ON()
	{
		if ( !toggleAlarm_BP_ON.value ) return;
		if ( SystemSettingMgr.bAlarm_BP ) return;

		SystemSettingMgr.bAlarm_BP = true;

		P3SoundPlayer.Touch01();
	}
	public void OnClicked_Alarm_BP_OFF()
	{
		if ( !toggleAlarm_BP_OFF.value ) return;
		if ( !SystemSettingMgr.bAlarm_BP ) return;

		SystemSettingMgr.bAlarm_BP = false;

		P3SoundPlayer.Touch01();
	}
	public void OnClicked_Alarm_SP_ON()
	{
		if ( !toggleAlarm_SP_ON.value ) return;
		if ( SystemSettingMgr.bAlarm_SP ) return;

		SystemSettingMgr.bAlarm_SP = true;

		P3SoundPlayer.Touch01();
	}
	public void OnClicked_Alarm_SP_OFF()
	{
		if ( !toggleAlarm_SP_OFF.value ) return;
		if ( !SystemSettingMgr.bAlarm_SP ) return;

		SystemSettingMgr.bAlarm_SP = false;

		P3SoundPlayer.Touch01();
	}
	public void OnClicked_Alarm_Summon_Jewel_ON()
	{
		if ( !toggleAlarm_Jewel_Summon_ON.value ) return;
		if ( SystemSettingMgr.bAlarm_Jewel_Summon ) return;

		SystemSettingMgr.bAlarm_Jewel_Summon = true;

		P3SoundPlayer.Touch01();
	}
	public void OnClicked_Alarm_Summon_Jewel_OFF()
	{
		if ( !toggleAlarm_Jewel_Summon_OFF.value ) return;
		if ( !SystemSettingMgr.bAlarm_Jewel_Summon ) return;

		SystemSettingMgr.bAlarm_Jewel_Summon = false;

		P3SoundPlayer.Touch01();
	}
	public void OnClicked_Alarm_Summon_Element_ON()
	{
		if ( !toggleAlarm_Element_Summon_ON.value ) return;
		if ( SystemSettingMgr.bAlarm_Element_Summon ) return;

		SystemSettingMgr.bAlarm_Element_Summon = true;

		P3SoundPlayer.Touch01();
	}
	public void OnClicked_Alarm_Summon_Element_OFF()
	{
		if ( !toggleAlarm_Element_Summon_OFF.value ) return;
		if ( !SystemSettingMgr.bAlarm_Element_Summon ) return;

		SystemSettingMgr.bAlarm_Element_Summon = false;

		P3SoundPlayer.Touch01();
	}
	public void OnClicked_Alarm_Giant_Boss_ON()
	{
		if ( !toggleAlarm_Giant_Boss_ON.value ) return;
		if ( SystemSettingMgr.bAlarm_Giant_Boss ) return;

		SystemSettingMgr.bAlarm_Giant_Boss = true;

		P3SoundPlayer.Touch01();
	}
	public void OnClicked_Alarm_Giant_Boss_OFF()
	{
		if ( !toggleAlarm_Giant_Boss_OFF.value ) return;
		if ( !SystemSettingMgr.bAlarm_Giant_Boss ) return;

		SystemSettingMgr.bAlarm_Giant_Boss = false;

		P3SoundPlayer.Touch01();
	}
	/// <summary>
	/// The Battle callbacks drive the Battle_End flag and its toggles.
	/// </summary>
	public void OnClicked_Alarm_Battle_ON()
	{
		if ( !toggleAlarm_Battle_End_ON.value ) return;
		if ( SystemSettingMgr.bAlarm_Battle_End ) return;

		SystemSettingMgr.bAlarm_Battle_End = true;

		P3SoundPlayer.Touch01();
	}
	public void OnClicked_Alarm_Battle_OFF()
	{
		if ( !toggleAlarm_Battle_End_OFF.value ) return;
		if ( !SystemSettingMgr.bAlarm_Battle_End ) return;

		SystemSettingMgr.bAlarm_Battle_End = false;

		P3SoundPlayer.Touch01();
	}
	#endregion //! Callbacks
}
