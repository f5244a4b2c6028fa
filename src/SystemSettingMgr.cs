using UnityEngine;

/// <summary>
/// The player's options, kept in PlayerPrefs: each one is written when it is set and read back by
/// Load (called once at start by P3SDKInitMgr).
/// </summary>
public static class SystemSettingMgr
{
	const string KEY_PREFIX = "SystemSetting_";

	static eP3Language _language = eP3Language.ko;

	/// <summary>
	/// Language of texts and tables.
	/// </summary>
	public static eP3Language language
	{
		get { return _language; }
		set
		{
			_language = value;
			PlayerPrefs.SetInt(KEY_PREFIX + "language", (int)value);
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// ISO 639-1 code of the language (the enum names are those codes), for the platform SDK.
	/// </summary>
	public static string languageISO639_1
	{
		get
		{
			if (_language <= eP3Language._None || _language >= eP3Language._unknow)
				return eP3Language.ko.ToString();
			return _language.ToString();
		}
	}

	static bool _bAutoSkill = false;
	// 전투 자동 스킬
	public static bool bAutoSkill
	{
		get { return _bAutoSkill; }
		set { _bAutoSkill = value; SetBool("bAutoSkill", value); }
	}

	static bool _bAutoPuzzle = false;
	// 전투 자동 퍼즐
	public static bool bAutoPuzzle
	{
		get { return _bAutoPuzzle; }
		set { _bAutoPuzzle = value; SetBool("bAutoPuzzle", value); }
	}

	static bool _bAutoQAPuzzle = false;
	// 옵션: 자동 퍼즐
	public static bool bAutoQAPuzzle
	{
		get { return _bAutoQAPuzzle; }
		set { _bAutoQAPuzzle = value; SetBool("bAutoQAPuzzle", value); }
	}

	static bool _bTurboMode = false;
	// 전투 배속
	public static bool bTurboMode
	{
		get { return _bTurboMode; }
		set { _bTurboMode = value; SetBool("bTurboMode", value); }
	}

	static bool _bScreenEffectOff = false;
	// 연출 끄기
	public static bool bScreenEffectOff
	{
		get { return _bScreenEffectOff; }
		set { _bScreenEffectOff = value; SetBool("bScreenEffectOff", value); }
	}

	static bool _bScreenSave = true;
	// 화면 대기(절전) 허용
	public static bool bScreenSave
	{
		get { return _bScreenSave; }
		set { _bScreenSave = value; SetBool("bScreenSave", value); }
	}

	static bool _bFPSDown = false;
	// FPS 다운
	public static bool bFPSDown
	{
		get { return _bFPSDown; }
		set { _bFPSDown = value; SetBool("bFPSDown", value); }
	}

	static bool _bBattleDecoHide = false;
	// 전투 배경 장식 숨김
	public static bool bBattleDecoHide
	{
		get { return _bBattleDecoHide; }
		set { _bBattleDecoHide = value; SetBool("bBattleDecoHide", value); }
	}

	static bool _bAlarm_Global = true;
	// 알림 전체
	public static bool bAlarm_Global
	{
		get { return _bAlarm_Global; }
		set { _bAlarm_Global = value; SetBool("bAlarm_Global", value); }
	}

	static bool _bAlarm_Push = true;
	// 푸시 알림
	public static bool bAlarm_Push
	{
		get { return _bAlarm_Push; }
		set { _bAlarm_Push = value; SetBool("bAlarm_Push", value); }
	}

	static bool _bAlarm_DP = true;
	// DP 충전 알림
	public static bool bAlarm_DP
	{
		get { return _bAlarm_DP; }
		set { _bAlarm_DP = value; SetBool("bAlarm_DP", value); }
	}

	static bool _bAlarm_BP = true;
	// BP 충전 알림
	public static bool bAlarm_BP
	{
		get { return _bAlarm_BP; }
		set { _bAlarm_BP = value; SetBool("bAlarm_BP", value); }
	}

	static bool _bAlarm_SP = true;
	// SP 충전 알림
	public static bool bAlarm_SP
	{
		get { return _bAlarm_SP; }
		set { _bAlarm_SP = value; SetBool("bAlarm_SP", value); }
	}

	static bool _bAlarm_Jewel_Summon = true;
	// 무료 보석 소환 알림
	public static bool bAlarm_Jewel_Summon
	{
		get { return _bAlarm_Jewel_Summon; }
		set { _bAlarm_Jewel_Summon = value; SetBool("bAlarm_Jewel_Summon", value); }
	}

	static bool _bAlarm_Element_Summon = true;
	// 무료 원소 소환 알림
	public static bool bAlarm_Element_Summon
	{
		get { return _bAlarm_Element_Summon; }
		set { _bAlarm_Element_Summon = value; SetBool("bAlarm_Element_Summon", value); }
	}

	static bool _bAlarm_Giant_Boss = true;
	// 초거대몹 알림
	public static bool bAlarm_Giant_Boss
	{
		get { return _bAlarm_Giant_Boss; }
		set { _bAlarm_Giant_Boss = value; SetBool("bAlarm_Giant_Boss", value); }
	}

	static bool _bAlarm_Battle_End = true;
	// 전투 종료 알림
	public static bool bAlarm_Battle_End
	{
		get { return _bAlarm_Battle_End; }
		set { _bAlarm_Battle_End = value; SetBool("bAlarm_Battle_End", value); }
	}

	static bool _bChatOpt_Summon5Grade = true;
	// 채팅: 5등급 소환 알림
	public static bool bChatOpt_Summon5Grade
	{
		get { return _bChatOpt_Summon5Grade; }
		set { _bChatOpt_Summon5Grade = value; SetBool("bChatOpt_Summon5Grade", value); }
	}

	static bool _bChatOpt_Summon6Grade = true;
	// 채팅: 6등급 소환 알림
	public static bool bChatOpt_Summon6Grade
	{
		get { return _bChatOpt_Summon6Grade; }
		set { _bChatOpt_Summon6Grade = value; SetBool("bChatOpt_Summon6Grade", value); }
	}

	static bool _bChatOpt_eGameTip = true;
	// 채팅: 게임 팁
	public static bool bChatOpt_eGameTip
	{
		get { return _bChatOpt_eGameTip; }
		set { _bChatOpt_eGameTip = value; SetBool("bChatOpt_eGameTip", value); }
	}

	static bool _bChatOpt_eChatMessage = true;
	// 채팅: 대화
	public static bool bChatOpt_eChatMessage
	{
		get { return _bChatOpt_eChatMessage; }
		set { _bChatOpt_eChatMessage = value; SetBool("bChatOpt_eChatMessage", value); }
	}

	static bool _bChatOpt_eEnchantItem = true;
	// 채팅: 장비 강화 알림
	public static bool bChatOpt_eEnchantItem
	{
		get { return _bChatOpt_eEnchantItem; }
		set { _bChatOpt_eEnchantItem = value; SetBool("bChatOpt_eEnchantItem", value); }
	}

	static void SetBool(string name, bool value)
	{
		PlayerPrefs.SetInt(KEY_PREFIX + name, value ? 1 : 0);
		PlayerPrefs.Save();
	}

	static bool GetBool(string name, bool defaultValue)
	{
		return PlayerPrefs.GetInt(KEY_PREFIX + name, defaultValue ? 1 : 0) != 0;
	}

	/// <summary>
	/// Reads every option back (an option never saved keeps its default), then applies the
	/// screen options.
	/// </summary>
	public static void Load()
	{
		int iLanguage = PlayerPrefs.GetInt(KEY_PREFIX + "language", (int)eP3Language.ko);
		if (iLanguage <= (int)eP3Language._None || iLanguage >= (int)eP3Language._unknow)
			iLanguage = (int)eP3Language.ko;
		_language = (eP3Language)iLanguage;
		_bAutoSkill = GetBool("bAutoSkill", false);
		_bAutoPuzzle = GetBool("bAutoPuzzle", false);
		_bAutoQAPuzzle = GetBool("bAutoQAPuzzle", false);
		_bTurboMode = GetBool("bTurboMode", false);
		_bScreenEffectOff = GetBool("bScreenEffectOff", false);
		_bScreenSave = GetBool("bScreenSave", true);
		_bFPSDown = GetBool("bFPSDown", false);
		_bBattleDecoHide = GetBool("bBattleDecoHide", false);
		_bAlarm_Global = GetBool("bAlarm_Global", true);
		_bAlarm_Push = GetBool("bAlarm_Push", true);
		_bAlarm_DP = GetBool("bAlarm_DP", true);
		_bAlarm_BP = GetBool("bAlarm_BP", true);
		_bAlarm_SP = GetBool("bAlarm_SP", true);
		_bAlarm_Jewel_Summon = GetBool("bAlarm_Jewel_Summon", true);
		_bAlarm_Element_Summon = GetBool("bAlarm_Element_Summon", true);
		_bAlarm_Giant_Boss = GetBool("bAlarm_Giant_Boss", true);
		_bAlarm_Battle_End = GetBool("bAlarm_Battle_End", true);
		_bChatOpt_Summon5Grade = GetBool("bChatOpt_Summon5Grade", true);
		_bChatOpt_Summon6Grade = GetBool("bChatOpt_Summon6Grade", true);
		_bChatOpt_eGameTip = GetBool("bChatOpt_eGameTip", true);
		_bChatOpt_eChatMessage = GetBool("bChatOpt_eChatMessage", true);
		_bChatOpt_eEnchantItem = GetBool("bChatOpt_eEnchantItem", true);

		UpdateFPS();
		UpdateScreenSleep();
	}

	/// <summary>
	/// Writes every option (they are also written one by one when set).
	/// </summary>
	public static void Save()
	{
		PlayerPrefs.SetInt(KEY_PREFIX + "language", (int)_language);
		PlayerPrefs.SetInt(KEY_PREFIX + "bAutoSkill", _bAutoSkill ? 1 : 0);
		PlayerPrefs.SetInt(KEY_PREFIX + "bAutoPuzzle", _bAutoPuzzle ? 1 : 0);
		PlayerPrefs.SetInt(KEY_PREFIX + "bAutoQAPuzzle", _bAutoQAPuzzle ? 1 : 0);
		PlayerPrefs.SetInt(KEY_PREFIX + "bTurboMode", _bTurboMode ? 1 : 0);
		PlayerPrefs.SetInt(KEY_PREFIX + "bScreenEffectOff", _bScreenEffectOff ? 1 : 0);
		PlayerPrefs.SetInt(KEY_PREFIX + "bScreenSave", _bScreenSave ? 1 : 0);
		PlayerPrefs.SetInt(KEY_PREFIX + "bFPSDown", _bFPSDown ? 1 : 0);
		PlayerPrefs.SetInt(KEY_PREFIX + "bBattleDecoHide", _bBattleDecoHide ? 1 : 0);
		PlayerPrefs.SetInt(KEY_PREFIX + "bAlarm_Global", _bAlarm_Global ? 1 : 0);
		PlayerPrefs.SetInt(KEY_PREFIX + "bAlarm_Push", _bAlarm_Push ? 1 : 0);
		PlayerPrefs.SetInt(KEY_PREFIX + "bAlarm_DP", _bAlarm_DP ? 1 : 0);
		PlayerPrefs.SetInt(KEY_PREFIX + "bAlarm_BP", _bAlarm_BP ? 1 : 0);
		PlayerPrefs.SetInt(KEY_PREFIX + "bAlarm_SP", _bAlarm_SP ? 1 : 0);
		PlayerPrefs.SetInt(KEY_PREFIX + "bAlarm_Jewel_Summon", _bAlarm_Jewel_Summon ? 1 : 0);
		PlayerPrefs.SetInt(KEY_PREFIX + "bAlarm_Element_Summon", _bAlarm_Element_Summon ? 1 : 0);
		PlayerPrefs.SetInt(KEY_PREFIX + "bAlarm_Giant_Boss", _bAlarm_Giant_Boss ? 1 : 0);
		PlayerPrefs.SetInt(KEY_PREFIX + "bAlarm_Battle_End", _bAlarm_Battle_End ? 1 : 0);
		PlayerPrefs.SetInt(KEY_PREFIX + "bChatOpt_Summon5Grade", _bChatOpt_Summon5Grade ? 1 : 0);
		PlayerPrefs.SetInt(KEY_PREFIX + "bChatOpt_Summon6Grade", _bChatOpt_Summon6Grade ? 1 : 0);
		PlayerPrefs.SetInt(KEY_PREFIX + "bChatOpt_eGameTip", _bChatOpt_eGameTip ? 1 : 0);
		PlayerPrefs.SetInt(KEY_PREFIX + "bChatOpt_eChatMessage", _bChatOpt_eChatMessage ? 1 : 0);
		PlayerPrefs.SetInt(KEY_PREFIX + "bChatOpt_eEnchantItem", _bChatOpt_eEnchantItem ? 1 : 0);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// FPS down: 30 frames a second instead of 60.
	/// </summary>
	public static void UpdateFPS()
	{
		Application.targetFrameRate = _bFPSDown ? 30 : 60;
	}

	/// <summary>
	/// With screen save allowed the device may dim and sleep as set in the system; otherwise never.
	/// </summary>
	public static void UpdateScreenSleep()
	{
		Screen.sleepTimeout = _bScreenSave ? SleepTimeout.SystemSetting : SleepTimeout.NeverSleep;
	}

	/// <summary>
	/// Full screen (immersive mode) at the device's resolution.
	/// </summary>
	public static void UpdateScreenResolution()
	{
		Resolution resolution = Screen.currentResolution;
		if (resolution.width > 0 && resolution.height > 0)
			Screen.SetResolution(resolution.width, resolution.height, true);
	}
}
