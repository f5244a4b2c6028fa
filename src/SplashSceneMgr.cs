/*
 * Plays each splash texture in turn and then loads LoginScene. Awake hides every texture and Start
 * begins the chain. Each step fades a texture in over one second, holds it for two seconds, fades
 * it out over one second, and the fade-out callback advances the shared index. With three textures
 * the index runs -1, 0, 1, 2, and the fourth advance reaches 3, which ends the chain.
 */
using UnityEngine;

public class SplashSceneMgr : MonoBehaviour {

	public UITexture	[]aTextureSplash;
	UITexture			_currentTexture;
	/// <summary>
	/// Starts at -1 so the first advance selects element 0.
	/// </summary>
	int					_iIndex = -1;




	//============================================================
	void Awake()
	{
		// 화면 사이즈 : @ 사이즈 데이터 설정, 오차가 생길 수 있으니 주의 해야됨(반올림의 문제)
		PanelBorderMgr.Instance.SetSceneSize(1024, 1280, true);


		for (int i=0; i<aTextureSplash.Length; ++i)
		{
			if(aTextureSplash[i] != null)
			{
				aTextureSplash[i].alpha = 0.0f;
			}
		}
	}

	// Use this for initialization
	void Start () {
		ChangeNextSplash();
	}




	//============================================================
	void ChangeNextSplash()
	{
		if(_currentTexture != null)
		{
			_currentTexture.gameObject.SetActive(false);
		}
		
		_iIndex++;
		if(_iIndex >= aTextureSplash.Length)
		{
			// @ 스플래시 정지 ~> 다음 씬으로 이동
			PanelBorderMgr.Instance.ChangeScene("LoginScene", true);
			return;
		}

		_currentTexture = aTextureSplash[_iIndex];
		
		OnFadeInStart();
	}




	//============================================================
	void OnFadeInStart()
	{
		_currentTexture.alpha = 0.0f;	// @ 투명도 초기화

		// callWhenFinished names a method that is called by message on eventReceiver, so these
		// strings must match the method names below.
		TweenAlpha tweenAlpha =  TweenAlpha.Begin(_currentTexture.gameObject, 1.0f, 1.0f);
		tweenAlpha.eventReceiver =  this.gameObject;
		tweenAlpha.callWhenFinished = "OnFadeInComplete";
	}



	//============================================================
	void OnFadeInComplete()
	{
		TweenAlpha tweenAlpha = TweenAlpha.Begin(_currentTexture.gameObject, 1.0f, 0.0f);
		tweenAlpha.delay = 2.0f;
		tweenAlpha.eventReceiver =  this.gameObject;
		tweenAlpha.callWhenFinished = "OnFadeOutComplete";
	}

	void OnFadeOutComplete()
	{
		ChangeNextSplash();
	}




	//============================================================
	public void OnClicked_Screen()
	{
		ChangeNextSplash();
	}
};
