/*
 * Runs an options panel. On Start it copies the current music, sound, screen-sleep, FPS, effect
 * and auto-puzzle settings into paired on/off toggles. It also places the language highlight and
 * sets which footer and logout objects are visible. Each toggle handler acts only when its own
 * toggle is checked and the stored setting differs; it then writes the setting and plays a touch
 * sound. Language buttons all go through ProcLanguage, and the chat language is synced only when
 * the panel is disabled.
 */
using UnityEngine;

public class PanelOptionMgr : MonoBehaviour
{
	// Canvas의 자식들에게 사용할 스크립트 묶어놓기
	public UIEnterExitMgr scriptEnterExitMgr;

	// 시스템 설정 관련 연관 객체들
	public UIToggle toggleBGM_ON;
	/// <summary>
	/// Each setting has an ON and an OFF toggle. UpdateToggleInfos sets only the one matching the
	/// current value to true, and every click handler first checks its own toggle's value.
	/// </summary>
	public UIToggle toggleBGM_OFF;
	public UIToggle toggleSound_ON;
	public UIToggle toggleSound_OFF;
	public UIToggle toggleScreenSave_ON;
	public UIToggle toggleScreenSave_OFF;
	public UIToggle toggleFPSDown_ON;
	public UIToggle toggleFPSDown_OFF;
	public UIToggle toggleScreenEffectOff_ON;
	public UIToggle toggleScreenEffectOff_OFF;
	public UIToggle toggleAutoPuzzle_ON;
	public UIToggle toggleAutoPuzzle_OFF;

	public GameObject goForDebug;

	// 언어 설정 관련
	public GameObject goLanguage;
	/// <summary>
	/// Indexed by (int)SystemSettingMgr.language, so every language value that can be selected must
	/// be below the array length. A null slot leaves the highlight where it was.
	/// </summary>
	public UISprite[] aSpriteLanguageButton = new UISprite[11];
	public UISprite spriteLanguageSelected;

    // 쿠폰 관련
    public GameObject goCouponPageRoot;

	// 로그아웃 버튼
	public GameObject goLogoutButtonRoot;

	// 카카오 정보 표시부
	public GameObject goKakaoInfoRoot;
	public GameObject goSpriteKakaoLogoutButton_kr;
	public GameObject goSpriteKakaoLogoutButton_en;
	public UILabel labelKakaoUserId;

	// 푸터의 헬프, 기기변경 버튼
	public GameObject goHelp;
	public GameObject goDeviceChangeSetting;
	
	void Start()
	{
		// 옵션 설정 토글 설정부
		UpdateToggleInfos();

		// 언어 설정 토글 설정부
		UpdateLanguageInfos();

		// 로그아웃 버튼 설정부
		UpdateLogoutButton();		// MonoBehaviour.Start 가 된 후에 호출되도록

        // goForDebug is optional; it is only hidden when assigned and active.
        if(goForDebug != null && goForDebug.activeSelf == true)
            goForDebug.SetActive(false);

		// 언어 설정 비활성화
		goLanguage.SetActive(false);

		// 헬프 버튼 활성화
		goHelp.SetActive(true);

		// 기기변경 버튼 활성화
		goDeviceChangeSetting.SetActive(true);
	}

	void OnDisable()
	{
		// The chat language is changed here rather than in ProcLanguage. Several language picks
		// while the panel is open therefore cause at most one ChangeLanguage call, with the final
		// value, and none if it already matches.
		if(SystemSettingMgr.language != PhotonChat.Instance.selected_channel_language)
		{
			PhotonChat.Instance.ChangeLanguage(SystemSettingMgr.language);
        }
	}

	public void Init()
	{
		// The second OnEnter argument is false only when the main scene's previous mode was
		// already Option; otherwise it is true.
		scriptEnterExitMgr.OnEnter( true, P3GlobalDatas.scriptMainSceneMgr.prevMainSceneMode == eMainMode.Option ? false : true, null, null );
	}

	public void PanelMoveExit( bool bToRight, GameObject targetObject, string targetFunc )
	{
		// Passes the direction and the callback target and method name straight to the enter/exit
		// manager.
		scriptEnterExitMgr.OnExit( bToRight, targetObject, targetFunc );
	}

	// 시스템 설정 관련 연관 객체들
	private void UpdateToggleInfos()
	{
		// 배경 음악 설정 온오프
		if( P3MusicPlayer.Instance.IsOn() == true )
			toggleBGM_ON.value	= true;
		else
			toggleBGM_OFF.value	= true;

		// 사운드 설정 온오프
		if( P3SoundPlayer.Instance.IsOn() == true )
			toggleSound_ON.value	= true;
		else
			toggleSound_OFF.value	= true;

		// 화면 대기 허용
		if( SystemSettingMgr.bScreenSave == true )
			toggleScreenSave_ON.value	= true;
		else
			toggleScreenSave_OFF.value	= true;

		// FPS 다운
		if( SystemSettingMgr.bFPSDown == true )
			toggleFPSDown_ON.value	= true;
		else
			toggleFPSDown_OFF.value	= true;

		// 연출 끄기
		if( SystemSettingMgr.bScreenEffectOff == true )
			toggleScreenEffectOff_ON.value	= true;
		else
			toggleScreenEffectOff_OFF.value	= true;

		// 퍼즐 자동 퍼즐
		if( SystemSettingMgr.bAutoQAPuzzle == true )
			toggleAutoPuzzle_ON.value	= true;
		else
			toggleAutoPuzzle_OFF.value	= true;
	}

	// 시스템 설정 관련 연관 객체들
	public void OnClicked_BGM_ON()
	{
		// Returns unless this toggle is now checked, so a call made while it is unchecked does
		// nothing.
		if( toggleBGM_ON.value == false )
			return;

		// Skipped when music is already on, so no touch sound plays for a call that changes
		// nothing.
		if( P3MusicPlayer.Instance.IsOn() == true )
			return;
		else
			P3MusicPlayer.Instance.On();

		P3SoundPlayer.Touch01();
	}

	public void OnClicked_BGM_OFF()
	{
		if( toggleBGM_OFF.value == false )
			return;

		if( P3MusicPlayer.Instance.IsOn() == false )
			return;
		else
			P3MusicPlayer.Instance.Off();
		
		P3SoundPlayer.Touch01();
	}

	public void OnClicked_Sound_ON()
	{
		if( toggleSound_ON.value == false )
			return;

		if( P3SoundPlayer.Instance.IsOn() == true )
			return;
		else
			P3SoundPlayer.Instance.On();

		// The touch sound is requested after On(), so the sound player is already switched on at
		// that point.
		P3SoundPlayer.Touch01();
	}

	public void OnClicked_Sound_OFF()
	{
		if( toggleSound_OFF.value == false )
			return;

		if( P3SoundPlayer.Instance.IsOn() == false )
			return;
		else
			P3SoundPlayer.Instance.Off();

		P3SoundPlayer.Touch01();
	}

	public void OnClicked_ScreenSave_ON()
	{
		if( toggleScreenSave_ON.value == false )
			return;

		if( SystemSettingMgr.bScreenSave == true )
			return;

		SystemSettingMgr.bScreenSave = true;
		// The flag is assigned first, then UpdateScreenSleep is called to apply it.
		SystemSettingMgr.UpdateScreenSleep();

		P3SoundPlayer.Touch01();
	}

	public void OnClicked_ScreenSave_OFF()
	{
		if( toggleScreenSave_OFF.value == false )
			return;

		if( SystemSettingMgr.bScreenSave == false )
			return;

		SystemSettingMgr.bScreenSave = false;
		SystemSettingMgr.UpdateScreenSleep();

		P3SoundPlayer.Touch01();
	}

	public void OnClicked_FPSDown_ON()
	{
		if( toggleFPSDown_ON.value == false )
			return;

		if( SystemSettingMgr.bFPSDown == true )
			return;

		SystemSettingMgr.bFPSDown = true;
		// Same pattern as screen-save: store the flag, then call UpdateFPS to apply it.
		SystemSettingMgr.UpdateFPS();

		P3SoundPlayer.Touch01();
	}

	public void OnClicked_FPSDown_OFF()
	{
		if( toggleFPSDown_OFF.value == false )
			return;

		if( SystemSettingMgr.bFPSDown == false )
			return;

		SystemSettingMgr.bFPSDown = false;
		SystemSettingMgr.UpdateFPS();

		P3SoundPlayer.Touch01();
	}

	public void OnClicked_ScreenEffectOff_ON()
	{
		if( toggleScreenEffectOff_ON.value == false )
			return;

		if( SystemSettingMgr.bScreenEffectOff == true )
			return;

		// Unlike screen-save and FPS, no apply call follows; only the stored flag changes.
		SystemSettingMgr.bScreenEffectOff = true;

		P3SoundPlayer.Touch01();
	}

	public void OnClicked_ScreenEffectOff_OFF()
	{
		if( toggleScreenEffectOff_OFF.value == false )
			return;

		if( SystemSettingMgr.bScreenEffectOff == false )
			return;

		SystemSettingMgr.bScreenEffectOff = false;

		P3SoundPlayer.Touch01();
	}

	public void OnClicked_AutoPuzzle_ON()
	{
		if( toggleAutoPuzzle_ON.value == false )
			return;

		if( SystemSettingMgr.bAutoQAPuzzle == true )
			return;

		// Only the flag is stored here; nothing else is called before the touch sound.
		SystemSettingMgr.bAutoQAPuzzle = true;

		P3SoundPlayer.Touch01();
	}

	public void OnClicked_AutoPuzzle_OFF()
	{
		if( toggleAutoPuzzle_OFF.value == false )
			return;

		if( SystemSettingMgr.bAutoQAPuzzle == false )
			return;

		SystemSettingMgr.bAutoQAPuzzle = false;

		P3SoundPlayer.Touch01();
	}

	// 로그아웃 버튼
	public void OnClicked_MenuButton_Logout()
	{
		// Logout is handled entirely by the global event manager.
		P3GlobalEventMgr.Instance.ProcLogout();
    }

	public void OnClicked_MenuButton_OpenEventPage()
    {
		// Opens an external page whose address is a constant, using the platform's URL handler.
		Application.OpenURL(P3Constant.URL_CBT_EVENT_PAGE);
    }

	public void OnClicked_MenuButton_OpenCSPage()
    {
		Application.OpenURL(P3Constant.URL_CS_PAGE);
    }

	public void OnClicked_MenuButton_Unregister()
	{
	}

	void OnClicked_CloseMessage()
	{
		SystemMsgMgr.Instance.CloseMessage();
    }

	// 언어 설정 관련
	public void OnClicked_Language_ko()
	{
		ProcLanguage(eP3Language.ko);
	}

    public void OnClicked_Language_en()
	{
		ProcLanguage(eP3Language.en);
	}

	public void OnClicked_Language_zh()
	{
		ProcLanguage(eP3Language.zh);
	}

	public void OnClicked_Language_ja()
	{
		ProcLanguage(eP3Language.ja);
	}

	public void OnClicked_Language_ar()
	{
		ProcLanguage(eP3Language.ar);
	}

	public void OnClicked_Language_fr()
	{
		ProcLanguage(eP3Language.fr);
	}

	public void OnClicked_Language_de()
	{
		ProcLanguage(eP3Language.de);
	}

	public void OnClicked_Language_it()
	{
		ProcLanguage(eP3Language.it);
	}

	public void OnClicked_Language_pt()
	{
		ProcLanguage(eP3Language.pt);
	}

	public void OnClicked_Language_es()
    {
		ProcLanguage(eP3Language.es);
    }

	private void ProcLanguage(eP3Language newLanguage)
	{
		// 지금 선택된 언어는 처리하지 않음
		if(SystemSettingMgr.language == newLanguage)
			return;

		// The setting is changed first, then localization and the localized data tables are
		// reloaded. The language-dependent UI is refreshed only after that.
		SystemSettingMgr.language = newLanguage;
		Localization.LoadLocalizationPatch( true );
		P3TableMgr.Instance.ReloadAllDataTable_LS();

		// Moves the selection highlight to the new language's button. The logout refresh that
		// follows gives the same result for every language.
		UpdateLanguageInfos();
		UpdateLogoutButton();

		// 영웅 소환 / 모험 / 보물 얻기 의 새로 로그인 카운트를 갱신하기 위한 처리
		P3GlobalDatas.scriptPanelMenuMgr.UpdateNewCount (eMainMode.HeroSummon);

		// PhotonChat 메시지도 바뀐 언어에 맞게 바꿔줌
		PhotonChat.Instance.input.label.text = Util.NSL( "메시지를 입력하세요.", string.Empty );

		// 바뀐 언어에 맞게 액토즈 SDK 언어 지정
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			// The SDK is told the new language only on Android and iPhone players, using the ISO
			// 639-1 form of the setting. Other platforms, such as the editor, skip this step.
			Debug.Log("FenvirioSDK.SetLanguage : " + SystemSettingMgr.languageISO639_1);
			Fenvirio.FenvirioSDK.Core.setLanguage(SystemSettingMgr.languageISO639_1);

			P3FenvirioSDKListener.ProcChangeLanguage();
        }
	}

	private void UpdateLanguageInfos()
	{
		// Moves the highlight sprite to the world position of the selected language's button. A
		// null entry leaves it unchanged.
		if(aSpriteLanguageButton[(int)SystemSettingMgr.language] != null)
			spriteLanguageSelected.transform.position = aSpriteLanguageButton[(int)SystemSettingMgr.language].transform.position;
	}

	private void UpdateLogoutButton()
	{
		//kakao vs facebook 지원하기 전까지 바로 숨겨주기
		if(!goLogoutButtonRoot.activeSelf)
			goLogoutButtonRoot.SetActive(true);

		// The logout root is always shown and the info root always hidden. Each SetActive call is
		// guarded by activeSelf, so a repeat call changes nothing.
		if(goKakaoInfoRoot.activeSelf)
			goKakaoInfoRoot.SetActive(false);
	}

	public void OnClicked_CopyKakaoUserId()
	{
	}

	public void OnClicked_Help()
	{
		if(P3GlobalDatas.scriptMainSceneMgr != null)
		{
			// Calls the main scene manager by method name. DontRequireReceiver means no error is
			// raised if no such method exists, and the null check covers a missing manager.
			P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_SubMenuButton_Help", SendMessageOptions.DontRequireReceiver);
		}
	}

	public void OnClicked_DeviceChange()
	{
		if(P3GlobalDatas.scriptMainSceneMgr != null)
		{
			// Same dispatch as the help button, for the device-change submenu.
			P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_SubMenuButton_DeviceChange", SendMessageOptions.DontRequireReceiver);
		}
	}
}
