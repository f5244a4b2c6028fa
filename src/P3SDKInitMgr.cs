using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// SDK class initializer.
/// </summary>
public class P3SDKInitMgr : MonoBehaviour
{
	/// <summary>
	/// Google app identifier.
	/// 계정별 44자로 이루어진 무작위 ??숫자 값.
	/// Metaps 계정에서 얻을 수 있고, 그 값을 세팅함.
	/// Need to be set.
	/// </summary>
	public string GoogleAppID;


	// partytrack
	/// <summary>
	/// Party track identifier.
	/// Need to be set.
	/// </summary>
	public int	PartyTrackID;
	/// <summary>
	/// Party track key.
	/// Need to be set.
	/// </summary>
	public string PartyTrackKey;
	



	/// <summary>
	/// The kakao client ID.
	/// kakao 계정의 dev center 사이트에 등록되어 있는 client id 값.
	/// </summary>
	public string		KakaoClientID;

	/// <summary>
	/// The kakao sdk version.
	/// The Kakao Developer Center에서 다운 받을 수 있는 SDK 파일의 버전.
	/// </summary>
	public string		KakaoSDKVer;// 0.6.2

	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredString 
						GOOGLE_APP_ID;
	
	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredString 
						KAKAO_CLIENT_ID;
	
	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredString 
						KAKAO_SDK_VER;
	
	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredString 
						JAPAN_GAPK;


	public string KakaoGoogleAppID;
	public string KakaoGooglePlayAppCode; // it is used id same as 200 code of the Schema ID provided Metaps
	/// <summary>
	/// The kakao google play API public key.
	/// 국내 구글 플레이 스토어의 License 하단의 Your license key for this application is : XXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXX 문구의 XXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXX 를 붙여 넣어 주시고, 구글 플레이 스토어 webpage -> https://play.google.com/apps/publish/ 에서 로그인후 좌측 쪽 inapp_admin의 Services & API 로 들어가면, 하단에 Handset First Sign-On 과 License Key 가 나오는데 이 License Key == License example: BASE64 encoded x.509 RSA public key 를 붙여넣어 주시면 됩니다.
	/// </summary>
	public string KakaoGooglePlayApiPublicKey;	//#comment_gpak : android InApp, IAB(Google Play MarketBilling)/Metaps may Provide server public
	public string KakaoAppStoreAppleID;
	/// <summary>
	/// The japan google play API public key.
	/// This is server key to change or take auth status.
	/// 각 Store 의 License key == License example: BASE64 encoded x.509 RSA public key 를 붙여넣어 주시면 됩니다.
	/// </summary>
	public string JapanGooglePlayApiPublicKey;	// #comment_gpak : this server need public key
	
	
	
	
	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake()
	{
		// The public inspector strings are copied into static obscured strings so other code can
		// read them without this component.
		JAPAN_GAPK = JapanGooglePlayApiPublicKey;


		KAKAO_CLIENT_ID = KakaoClientID;
		// Settings and localization loaders are set in Awake so they are ready before any Start,
		// including this class's SDK init.
		KAKAO_SDK_VER = KakaoSDKVer;

		// SystemSetting 데이터 로드
		SystemSettingMgr.Load();


		// @ 현지화 시스템 설정
		Localization.loadFunction = new Localization.LoadFunction(Localization.CustomLoadFunction);

		// Sound localization uses its own loader, set the same way as the text loader above.
		LocalizationSound.loadFunction = new LocalizationSound.LoadFunction(LocalizationSound.CustomLoadFunction);
	}


	
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () 
	{
		// SDK initialisation waits until Start, after every object's Awake has finished.
		SDKInitForJapan();
	}
    
	
	/// <summary>
	/// SDKs the init for japan.
	/// </summary>
	void SDKInitForJapan()
	{
		MetapsAnalyticsScript.SetLogEnabled(true);

		// flurry
		P3FlurryAnalytics.Instance.Init();
	}
}
