using UnityEngine;

public class DrawlessState : IState 
{
	public virtual void OnStateStart() { }
	public virtual void Update() { }
	
	public bool ShouldDraw()
	{
		return false;
	}
	
	public Color DrawColor
	{
		get
		{
			return Color.white;
		}
	}
}

public class DelayState : DrawlessState
{
	private float 				m_delayTime;
	private SimpleSplashScreen 	m_stateMachine;
	public DelayState(SimpleSplashScreen stateMachine, float delayTime)
	{
		m_stateMachine = stateMachine;
		m_delayTime = delayTime;
	}
	
	public override void Update()
	{
		m_delayTime -= Time.deltaTime;
		if (m_delayTime <= 0.0f)
		{
			m_stateMachine.ChangeState(new ChangeState(m_stateMachine, false));
		}
	}
}

public class ChangeState : DrawlessState 
{
	private SimpleSplashScreen 	m_stateMachine;
	private float				m_delayTime;
	private bool 				m_shouldRemove;
	
	public ChangeState(SimpleSplashScreen stateMachine, bool shouldRemove)
	{
		m_stateMachine 	= stateMachine;
		m_shouldRemove 	= shouldRemove;
	}
	
	public override void OnStateStart()
	{
		if (m_shouldRemove)
		{
			m_stateMachine.m_screens.RemoveAt(0);
		}
		
		if (m_stateMachine.m_screens.Count > 0)
		{
			if (m_stateMachine.m_screens[0] is MovieScreenInfo)
			{
				m_stateMachine.ChangeState(new MovieState(m_stateMachine));
			}
			else
			{
				m_stateMachine.ChangeState(new FadeInState(m_stateMachine));
			}
		}
		else
		{
			m_stateMachine.ChangeState(new EndState(m_stateMachine));
		}
	}
}

public class MovieState : DrawlessState 
{
	private SimpleSplashScreen 	m_stateMachine;
	private float				m_delayTime;
	
	public MovieState(SimpleSplashScreen stateMachine)
	{
		m_stateMachine 	= stateMachine;
	}
	
	public override void OnStateStart()
	{
		MovieScreenInfo screenInfo 	= m_stateMachine.m_screens[0] as MovieScreenInfo;
	}
	
	public override void Update()
	{
		m_delayTime -= Time.deltaTime;
		if (m_delayTime <= 0.0f)
		{
			m_stateMachine.StopMovie();
			m_stateMachine.ChangeState(new ChangeState(m_stateMachine, true));
		}
	}
}

public class EndState : DrawlessState 
{	
	private SimpleSplashScreen 	m_stateMachine;
	
	public EndState(SimpleSplashScreen stateMachine)
	{
		m_stateMachine 	= stateMachine;
	}
	
	public override void OnStateStart()
	{
		GUI.color = Color.white;
		
		if (m_stateMachine.m_afterSplashScene != string.Empty)
		{
			Application.LoadLevel("LoginScene");
		}
	}
}

public class DrawState : IState 
{
	protected Color m_currentColor;
	public virtual void OnStateStart() { }
	public virtual void Update() { }
	
	public bool ShouldDraw()
	{
		return true;
	}
	
	public Color DrawColor
	{
		get
		{
			return m_currentColor;
		}
	}
}

public class FadeInState : DrawState 
{
	private float 				m_timeCounter;
	private SimpleSplashScreen 	m_stateMachine;
	
	public FadeInState(SimpleSplashScreen stateMachine)
	{
		m_stateMachine 	= stateMachine;
		m_timeCounter 	= 0.0f;
	}
	
	public override void OnStateStart()
	{
		#if !UNITY_EDITOR
			if(P3SoundPlayer.Instance.IsOn())
			{
				TextureScreenInfo screenInfo 	= m_stateMachine.m_screens[0] as TextureScreenInfo;
				
				if(screenInfo != null && screenInfo.m_texture.name.Equals("ci_jalmevik_1280x1280"))
				{
					int rand = Util.GetRandom(0, 3);
					m_stateMachine.PlaySound(screenInfo.m_sound[rand]);
				}
			}
		#endif
		
		m_currentColor 					= SimpleSplashScreen.ALPHED_COLOR;
	}
	
	public override void Update()
	{
		TextureScreenInfo screenInfo 	= m_stateMachine.m_screens[0] as TextureScreenInfo;
		m_timeCounter 					+= Time.deltaTime;
		m_currentColor 					= Color.Lerp(SimpleSplashScreen.ALPHED_COLOR, SimpleSplashScreen.FULL_COLOR, m_timeCounter / screenInfo.m_fadeInTime);
		
		if (m_timeCounter >= screenInfo.m_fadeInTime)
		{
			m_stateMachine.ChangeState(new OnScreenState(m_stateMachine));
		}
	}
}

public class OnScreenState : DrawState 
{
	private float 				m_timeCounter;
	private SimpleSplashScreen 	m_stateMachine;
	
	public OnScreenState(SimpleSplashScreen stateMachine)
	{
		m_stateMachine 	= stateMachine;
		m_timeCounter 	= 0.0f;
	}
	
	public override void OnStateStart()
	{
		m_currentColor 					= SimpleSplashScreen.FULL_COLOR;
	}
	
	public override void Update()
	{
		TextureScreenInfo screenInfo 	= m_stateMachine.m_screens[0] as TextureScreenInfo;
		m_timeCounter 					+= Time.deltaTime;
		
		if (m_timeCounter >= screenInfo.m_OnScreenTime)
		{
			m_stateMachine.ChangeState(new FadeOutState(m_stateMachine));
		}
	}
}

public class FadeOutState : DrawState 
{
	private float 				m_timeCounter;
	private SimpleSplashScreen 	m_stateMachine;
	
	public FadeOutState(SimpleSplashScreen stateMachine)
	{
		m_stateMachine 	= stateMachine;
		m_timeCounter 	= 0.0f;
	}
	
	public override void OnStateStart()
	{
		m_currentColor 					= SimpleSplashScreen.FULL_COLOR;
	}
	
	public override void Update()
	{
		TextureScreenInfo screenInfo 	= m_stateMachine.m_screens[0] as TextureScreenInfo;
		m_timeCounter 					+= Time.deltaTime;
		m_currentColor 					= Color.Lerp(SimpleSplashScreen.FULL_COLOR, SimpleSplashScreen.ALPHED_COLOR, m_timeCounter / screenInfo.m_fadeInTime);
		
		if (m_timeCounter >= screenInfo.m_fadeInTime)
		{
			m_stateMachine.ChangeState(new ChangeState(m_stateMachine, true));
		}
	}
}
