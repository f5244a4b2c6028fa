/*
 * Runs a splash sequence over the screen entries found on child objects, driven by a swappable
 * state object. Start gathers and filters the entries, then enters a delay state, or goes straight
 * to the end state if none remain. Each frame, Update either skips ahead on a key, click or touch,
 * or advances the current state. OnGUI draws the front entry's texture, tinted by the state's
 * colour. States read and shrink m_screens from the front, so index 0 is the entry in progress.
 */
using UnityEngine;
using System.Collections.Generic;

public class SimpleSplashScreen : MonoBehaviour
{
	public static Color FULL_COLOR			= Color.white;
	/// <summary>
	/// The same colour as FULL_COLOR with zero alpha, so lerping between the two changes only
	/// transparency.
	/// </summary>
	public static Color ALPHED_COLOR		= new Color(FULL_COLOR.r, FULL_COLOR.g, FULL_COLOR.b, 0.0f);
	
	public float 			m_delayBeforeSplash;
	[HideInInspector]
	public List<BaseScreenInfo> m_screens			= null;
	public string 			m_afterSplashScene;
	public KeyCode[] 		m_skipKeys;
	public bool 			m_skipOnMouseClick;
	public bool 			m_skipOnTouch;

	void Awake()
	{
	}

	void Start()
	{
		PanelBorderMgr.Instance.SetSceneSize(1024, 1280, true);
		LoadScreens();
		if (m_screens.Count > 0)
		{
			ChangeState(new DelayState(this, m_delayBeforeSplash));
			SystemSettingMgr.UpdateScreenResolution();
			Debug.Log("Start immersive mode resolution : " + Screen.width + "," + Screen.height);
			
			m_audioSource			= gameObject.AddComponent("AudioSource") as AudioSource;
			
			// A plane whose collider is removed, scaled and turned to face the view; StopMovie
			// later sets its material colour.
			m_canvas = GameObject.CreatePrimitive(PrimitiveType.Plane);
			
			Object.Destroy(m_canvas.collider);
			
			m_canvas.transform.localScale 		= new Vector3(19, 1, 11);
			m_canvas.transform.eulerAngles 		= new Vector3(90, 180, 0);
			
			StopMovie();
		}
		else
		{
			Debug.LogWarning("There were no screens on the Screens field. Setup a screen before running.");
			ChangeState(new EndState(this));
		}
	}

	private void LoadScreens()
	{
		m_screens = new List<BaseScreenInfo>();
		m_screens.AddRange(this.GetComponentsInChildren<BaseScreenInfo>());
		int Index = -1;
		for(int i = 0; i < m_screens.Count; ++i)
		{
			// Every child entry must be a TextureScreenInfo for this cast to succeed.
			TextureScreenInfo temp = (TextureScreenInfo)m_screens[i];
			if(temp.m_texture.name.Contains("Google"))
			{
				Index = i;
				break;
			}
		}
		// Only the first entry whose texture name contains the text is removed; the same holds for
		// the second search.
		if(Index > -1)
			m_screens.RemoveAt(Index);
		
		int kakaoIndex = -1;
		for(int i = 0; i < m_screens.Count; ++i)
		{
			TextureScreenInfo temp = (TextureScreenInfo)m_screens[i];
			if(temp.m_texture.name.Contains("Kakao"))
			{
				kakaoIndex = i;
				break;
			}
		}
		if(kakaoIndex > -1)
			m_screens.RemoveAt(kakaoIndex);
	}
	
	private void Update()
	{
		if (KeyHit(m_skipKeys))
		{
			// Skipping uses ChangeState with removal, which drops the front entry and moves on to
			// the next entry or to the end.
			ChangeState(new ChangeState(this, true));
			return;
		}
		
		m_currentState.Update();
	}

    private IState m_currentState;

	private AudioSource			m_audioSource;
	
	private GameObject			m_canvas;
	
	private void OnGUI()
	{
		// Drawing only during Repaint keeps the texture from being drawn again for layout and
		// input events.
		if (Event.current.type.Equals(EventType.Repaint))
		{
			if (m_currentState.ShouldDraw())
			{
				TextureScreenInfo screenInfo 	= m_screens[0] as TextureScreenInfo;
				
				GUI.color 						= m_currentState.DrawColor;
				
				GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), screenInfo.m_texture, ScaleMode.ScaleAndCrop, true);
			}
		}
	}
	
	public void StopMovie()
	{
		m_canvas.renderer.material.color 		= Color.white;
	}
	
	public void PlaySound(AudioClip clip)
	{
		m_audioSource.PlayOneShot(clip);
	}
	
	/// <summary>
	/// OnStateStart runs at once and may call ChangeState itself, so one call can chain through
	/// several states, for example ChangeState to FadeInState.
	/// </summary>
	public void ChangeState(IState newState)
	{
		m_currentState = newState;
		m_currentState.OnStateStart();
	}
	
	private bool KeyHit(KeyCode[] keys)
	{
		for (int i = 0; i < keys.Length; ++i)
		{
			if (Input.GetKeyDown(keys[i])) return true;
		}
		
		if (m_skipOnMouseClick)
		{
			// Mouse buttons 0, 1 and 2 are checked.
			for (int i = 0; i < 3; ++i)
			{
				if (Input.GetMouseButtonDown(i)) return true;
			}
		}
		
		if (m_skipOnTouch)
		{
			for (int i = 0; i < Input.touchCount; ++i)
			{
				if (Input.GetTouch(i).phase == TouchPhase.Began) return true;
			}
		}
		
		return false;
	}
}
