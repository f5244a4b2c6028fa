/*
 * Keeps one manager that survives scene changes and drives the shared overlays: scene loading with
 * a message and progress bar, a network-wait indicator, an input blocker, a message box with
 * callbacks, and a fade to black. Input is allowed only when all three gates are open: no manual
 * block, no pending network request, and no scene load in progress. ChangeScene sets IsLoading,
 * and only LoadingComplete clears it, so every scene change must end with that call. Network
 * indicator calls are meant to be paired, one Decrease for each Increase.
 */
using UnityEngine;

/// <summary>
/// 씬 전환 관리자: 씬 이동, 로딩 화면, 입력 막기, 네트워크 대기 표시, 알림창, 암전을 맡는다.
/// 씬이 바뀌어도 남아 있는다 (DontDestroyOnLoad).
/// </summary>
public class PanelBorderMgr : MonoBehaviour {

	/// <summary>
	/// Awake sets this and OnDestroy clears it, but only when the object being destroyed is the
	/// cached one.
	/// </summary>
	static PanelBorderMgr	instance;

	// 씬 전환 ~ LoadingComplete 까지 true
	public static bool		IsLoading = false;

	public GameObject		goLoading;
	public UILabel			labelLoadingMessage;
	public UISlider			sliderLoading;
	public GameObject		goNetworking;
	public UILabel			labelNetworkingMessage;
	public GameObject		goNetworkError;
	public GameObject		goInputBlock;
	public GameObject		goMessage;
	public UILabel			labelMessageTitle;
	public UILabel			labelMessage;
	public UISprite			spriteBlackFade;

	public int				iSceneWidth;
	public int				iSceneHeight;

	/// <summary>
	/// Number of requests still waiting for a reply. goNetworking stays visible while it is above
	/// zero.
	/// </summary>
	int						_iNetworkingEventCount = 0;
	bool					_bBlockInput = false;
	EventDelegate			_onMessageOk;
	EventDelegate			_onMessageCancel;
	EventDelegate			_onMessageClose;




	//============================================================
	public static PanelBorderMgr Instance
	{
		// Lookup order is the cached reference, then any manager in the scene, then a new bare
		// object. A new object has no UI references assigned, so every overlay step on it does
		// nothing.
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType(typeof(PanelBorderMgr)) as PanelBorderMgr;

				if (instance == null)
				{
					instance = new GameObject("_PanelBorderMgr").AddComponent<PanelBorderMgr>();
				}
			}
			return instance;
		}
	}

	// 처음에는 모든 창을 닫아 둔다
	void Awake()
	{
		instance = this;
		DontDestroyOnLoad(gameObject);

		SetActive(goLoading, false);
		SetActive(goNetworking, false);
		SetActive(goNetworkError, false);
		SetActive(goInputBlock, false);
		SetActive(goMessage, false);
	}

	void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}




	//============================================================
	// 화면 크기 설정
	public void SetSceneSize(int iWidth, int iHeight, bool bPortrait)
	{
		iSceneWidth = iWidth;
		iSceneHeight = iHeight;
	}

	public void ChangeScene(string strSceneName, bool bShowLoading = true)
	{
		Debug.Log("ChangeScene : " + strSceneName);

		// The network count is reset and the message box closed before loading. Replies or
		// callbacks left over from the old scene then cannot keep the indicator up or run in the
		// new one.
		IsLoading = true;
		ResetNetworkingEventCount();
		CloseMessage();
		SetActive(goLoading, bShowLoading);

		Application.LoadLevel(strSceneName);
	}

	public void UpdateLoadingMessage(string strMessage, float fProgress)
	{
		if (labelLoadingMessage != null)
		{
			labelLoadingMessage.text = strMessage;
		}
		if (sliderLoading != null)
		{
			sliderLoading.value = fProgress;
		}
	}

	// 새 씬의 준비가 끝나면 호출 ~> 로딩 화면을 닫고 target 의 func 호출
	public void LoadingComplete(GameObject targetObject = null, string strFunc = null)
	{
		// Until this runs after ChangeScene, IsInputAble stays false.
		IsLoading = false;
		SetActive(goLoading, false);

		if (targetObject != null && strFunc != null)
		{
			targetObject.SendMessage(strFunc, SendMessageOptions.DontRequireReceiver);
		}
	}




	//============================================================
	// 입력 막기
	public void BlockInput(bool bBlock = true)
	{
		_bBlockInput = bBlock;
		SetActive(goInputBlock, bBlock);
	}

	public bool IsInputAble()
	{
		// For example, with one request pending, the count is 1, so this returns false even if
		// input is not blocked.
		return _bBlockInput == false && _iNetworkingEventCount == 0 && IsLoading == false;
	}




	//============================================================
	// 네트워크 대기 표시: 요청마다 증가, 응답마다 감소
	public void IncreaseNetworkingEventCount(string strMessage, bool bShowImmediately = false)
	{
		_iNetworkingEventCount++;
		UpdateNetworkingMessage(strMessage);
		SetActive(goNetworking, true);
	}

	public void DecreaseNetworkingEventCount()
	{
		// The guard keeps the count at zero if Decrease is called more often than Increase.
		if (_iNetworkingEventCount > 0)
		{
			_iNetworkingEventCount--;
		}
		if (_iNetworkingEventCount == 0)
		{
			SetActive(goNetworking, false);
		}
	}

	public void ResetNetworkingEventCount()
	{
		_iNetworkingEventCount = 0;
		SetActive(goNetworking, false);
	}

	public void UpdateNetworkingMessage(string strMessage)
	{
		if (labelNetworkingMessage != null)
		{
			labelNetworkingMessage.text = strMessage;
		}
	}

	public void ShowWarnning_NetworkError(bool bShow)
	{
		SetActive(goNetworkError, bShow);
	}




	//============================================================
	// 알림창
	public void ShowMessage(string strTitle, string strMessage, string strButton, EventDelegate onOk, EventDelegate onCancel, EventDelegate onClose)
	{
		if (labelMessageTitle != null)
		{
			labelMessageTitle.text = strTitle;
		}
		if (labelMessage != null)
		{
			labelMessage.text = strMessage;
		}
		_onMessageOk = onOk;
		_onMessageCancel = onCancel;
		_onMessageClose = onClose;
		SetActive(goMessage, true);
	}

	public void CloseMessage()
	{
		// Clearing the callbacks stops a later click from firing handlers left over from an
		// earlier message.
		_onMessageOk = _onMessageCancel = _onMessageClose = null;
		SetActive(goMessage, false);
	}

	public void OnClicked_MessageOk()
	{
		// If no OK handler was given, the close handler runs instead. The click itself does not
		// hide the window.
		Execute(_onMessageOk != null ? _onMessageOk : _onMessageClose);
	}

	public void OnClicked_MessageCancel()
	{
		Execute(_onMessageCancel != null ? _onMessageCancel : _onMessageClose);
	}

	void Execute(EventDelegate del)
	{
		if (del != null)
		{
			del.Execute();
		}
	}




	//============================================================
	// 암전: 끝나면 target 의 func 호출
	public void BlackFadeIn(float fDuration, GameObject target, string strFunc)
	{
		if (spriteBlackFade == null)
		{
			// Without a fade sprite, the callback runs at once, so the caller's flow still
			// continues.
			target.SendMessage(strFunc, SendMessageOptions.DontRequireReceiver);
			return;
		}

		spriteBlackFade.gameObject.SetActive(true);
		// Alpha rises to 1 over fDuration seconds, then strFunc is called on target.
		TweenAlpha tweenAlpha = TweenAlpha.Begin(spriteBlackFade.gameObject, fDuration, 1.0f);
		tweenAlpha.eventReceiver = target;
		tweenAlpha.callWhenFinished = strFunc;
	}

	static void SetActive(GameObject go, bool bActive)
	{
		if (go != null)
		{
			go.SetActive(bActive);
		}
	}
};
