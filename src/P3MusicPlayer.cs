/*
 * Plays one background track at a time through a single persistent AudioSource and caches clips
 * loaded from the BGM asset bundle in an array indexed by music type. Instance creates the player
 * on first access and restores the saved on/off setting. The PreResource methods fill cache slots
 * before a scene so PlayMusic can start without loading. NextMusic queues a clip that Update
 * starts once the current one stops playing. The on/off state is saved in PlayerPrefs, while Mute
 * only toggles the source for the moment.
 */
using UnityEngine;


// 배경 음악 재생기
[RequireComponent(typeof(AudioSource))]
public class P3MusicPlayer : MonoBehaviour
{
	static P3MusicPlayer instance = null;
	
	public static P3MusicPlayer Instance {
		get {
			// Lazy creation: AddComponent runs Awake immediately on the new active object. Awake
			// stores the instance and marks it to survive scene loads, and the assignment here
			// then repeats it.
			if(instance == null) {
				GameObject go = new GameObject();
				go.name = "_P3MusicPlayer";
				instance = go.AddComponent<P3MusicPlayer>();
				if(go.GetComponent<AudioSource>()==null) {
					go.AddComponent<AudioSource>();
				}
				// Every track loops by default at volume 0.8, which is also the top of the fade
				// range.
				go.GetComponent<AudioSource>().loop = true;
				go.GetComponent<AudioSource>().volume= 0.8f;
				
				instance.Load();
			}

			return instance;
		}
	}

	void Awake()
	{
		// A second player component that wakes after one already exists stays in place but is
		// neither registered nor kept across scenes.
		if(instance != null) {
			Debug.Log("inside the instance != null if statement doing nothing");
			return;
		}
		
		instance = this;
		DontDestroyOnLoad(gameObject);
	}
	
	#region MonoBehaviour Methods
	
	void Update() {
		if(_nextAudioClip!=null) {
			// A looping clip never stops by itself, so in practice a queued clip follows one
			// started with bLoop false.
			if(!audio.isPlaying) {
				audio.clip = _nextAudioClip;
				audio.loop = true;
				audio.Play();
				_nextAudioClip = null;
			}
		}
	}
	
	AudioClip _nextAudioClip = null;
	#endregion

	/// <summary>
	/// Asset names indexed by the integer value of eP3MusicType, so the order must match that enum.
	/// Repeated names let two music types share one asset.
	/// </summary>
	string[] musicFileNames = new string[]
	{
		"logo_bgm_01",          // eP3MusicType.Logo    0
		"logo_bgm_01",          // eP3MusicType.Election    1
		"main_bgm_01",          // eP3MusicType.Main    2
		"shop_bgm_01",         // eP3MusicType.Shop    3
		"summon_bgm_01",       // eP3MusicType.Merit   4
		"battle_bgm_01",       // eP3MusicType.Battle  5
		"battle_bgm_02_intro", // eP3MusicType.Boss_Intro    6
		"battle_bgm_02_loop",  // eP3MusicType.Boss    7
		"battle_bgm_04",       // eP3MusicType.MILLITARY_BATTLE 8
		"battle_bgm_05",       // eP3MusicType.HELL_THE_WAVE_DUNGEON    9
		"battle_bgm_06",       // eP3MusicType.Mission    10
		"battle_bgm_03",       // eP3MusicType.B_LOOP_BOSS    11
		"battle_bgm_07",       // eP3MusicType.Loop_Boss    12
		"battle_bgm_07",       // eP3MusicType.B_BOSS    13
		"title",               // eP3MusicType.TITLE_MUSIC 14
		"B0003_mix4_44100",    // eP3MusicType.INQUISITION 15
		"B0004_mix3_44100"     // eP3MusicType.GUILD_VS_GUILD 16
		};

	string _strMusicOnOffKeyValue = "MusicOnOff";

	private bool _isOn = true;
	private bool _bLoop = true;
	
	/// <summary>
	/// Clip cache with one slot for each of the 17 entries in the name table. A null slot means
	/// that clip has not been loaded yet.
	/// </summary>
	public AudioClip[] m_SharedAudioClip = new AudioClip[17];

	public bool IsOn()
	{
		return _isOn;
	}

	void Load()
	{
		// A missing preference defaults to 1, so music starts enabled. Because _isOn already
		// starts true, On returns early in that case and nothing is written.
		bool isOn = PlayerPrefs.GetInt(_strMusicOnOffKeyValue, 1) == 1 ? true : false;
		if(isOn) {
			On();
		} else {
			Off();
		}
	}

	void Save()
	{
		PlayerPrefs.SetInt(_strMusicOnOffKeyValue, _isOn ? 1 : 0);
		PlayerPrefs.Save();
	}

	#region PublicMethods

	/// <summary>
	/// Only drops the cache references. Each clip is reloaded from the bundle the next time it is
	/// requested.
	/// </summary>
	public void Clear()
	{        
		for( int i = 0 ; i < m_SharedAudioClip.Length; ++i ) {
			if( m_SharedAudioClip[i] != null ) {
				m_SharedAudioClip[i] = null;
			}
		}
	}
	
	public void PreResourceLoadNormalDungeon()
	{
		// Each slot is loaded only while it is still empty, so repeated or overlapping preload
		// calls don't reload clips. Several dungeon kinds share the Boss_Intro and Boss slots.
		if( m_SharedAudioClip[ (int)eP3MusicType.Battle ] == null )
		{
			m_SharedAudioClip[ (int)eP3MusicType.Battle ] = P3BundleMgr.Instance.m_BGMBundle.Load( musicFileNames[ (int)eP3MusicType.Battle ], typeof(AudioClip) ) as AudioClip;
		}
		
		if( m_SharedAudioClip[ (int)eP3MusicType.Boss_Intro ] == null )
		{
			m_SharedAudioClip[ (int)eP3MusicType.Boss_Intro ] = P3BundleMgr.Instance.m_BGMBundle.Load( musicFileNames[ (int)eP3MusicType.Boss_Intro ], typeof(AudioClip) ) as AudioClip;
		}
		
		if( m_SharedAudioClip[ (int)eP3MusicType.Boss ] == null )
		{
			m_SharedAudioClip[ (int)eP3MusicType.Boss ] = P3BundleMgr.Instance.m_BGMBundle.Load( musicFileNames[ (int)eP3MusicType.Boss ], typeof(AudioClip) ) as AudioClip;
		}
	}

	public void PreResourceLoadPVP()
	{
		if( m_SharedAudioClip[ (int)eP3MusicType.GUILD_VS_GUILD ] == null )
		{
			m_SharedAudioClip[ (int)eP3MusicType.GUILD_VS_GUILD ] = P3BundleMgr.Instance.m_BGMBundle.Load( musicFileNames[ (int)eP3MusicType.GUILD_VS_GUILD ], typeof(AudioClip) ) as AudioClip;
		}
	}

	public void PreResourceLoadWeekDungeon()	// 군대 던전
	{
		if( m_SharedAudioClip[ (int)eP3MusicType.MILLITARY_BATTLE ] == null )
		{
			m_SharedAudioClip[ (int)eP3MusicType.MILLITARY_BATTLE ] = P3BundleMgr.Instance.m_BGMBundle.Load( musicFileNames[ (int)eP3MusicType.MILLITARY_BATTLE ], typeof(AudioClip) ) as AudioClip;
		}
		
		if( m_SharedAudioClip[ (int)eP3MusicType.Boss_Intro ] == null )
		{
			m_SharedAudioClip[ (int)eP3MusicType.Boss_Intro ] = P3BundleMgr.Instance.m_BGMBundle.Load( musicFileNames[ (int)eP3MusicType.Boss_Intro ], typeof(AudioClip) ) as AudioClip;
		}
		
		if( m_SharedAudioClip[ (int)eP3MusicType.Boss ] == null )
		{
			m_SharedAudioClip[ (int)eP3MusicType.Boss ] = P3BundleMgr.Instance.m_BGMBundle.Load( musicFileNames[ (int)eP3MusicType.Boss ], typeof(AudioClip) ) as AudioClip;
		}
	}

	public void PreResourceHardDungeon() // 지옥 던전
	{
		if( m_SharedAudioClip[ (int)eP3MusicType.HELL_THE_WAVE_DUNGEON ] == null )
		{
			m_SharedAudioClip[ (int)eP3MusicType.HELL_THE_WAVE_DUNGEON ] = P3BundleMgr.Instance.m_BGMBundle.Load( musicFileNames[ (int)eP3MusicType.HELL_THE_WAVE_DUNGEON ], typeof(AudioClip) ) as AudioClip;
		}
		
		if( m_SharedAudioClip[ (int)eP3MusicType.Boss_Intro ] == null )
		{
			m_SharedAudioClip[ (int)eP3MusicType.Boss_Intro ] = P3BundleMgr.Instance.m_BGMBundle.Load( musicFileNames[ (int)eP3MusicType.Boss_Intro ], typeof(AudioClip) ) as AudioClip;
		}
		
		if( m_SharedAudioClip[ (int)eP3MusicType.Boss ] == null )
		{
			m_SharedAudioClip[ (int)eP3MusicType.Boss ] = P3BundleMgr.Instance.m_BGMBundle.Load( musicFileNames[ (int)eP3MusicType.Boss ], typeof(AudioClip) ) as AudioClip;
		}
	}

	public void PreResourceWaveDungeon()		// 심문
	{
		if( m_SharedAudioClip[ (int)eP3MusicType.INQUISITION ] == null )
		{
			m_SharedAudioClip[ (int)eP3MusicType.INQUISITION ] = P3BundleMgr.Instance.m_BGMBundle.Load( musicFileNames[ (int)eP3MusicType.INQUISITION ], typeof(AudioClip) ) as AudioClip;
		}
	}

	public void PreResourceGiantBossDungeon()		// 거대 보스
	{
		if( m_SharedAudioClip[ (int)eP3MusicType.B_BOSS ] == null )
		{
			m_SharedAudioClip[ (int)eP3MusicType.B_BOSS ] = P3BundleMgr.Instance.m_BGMBundle.Load( musicFileNames[ (int)eP3MusicType.B_BOSS ], typeof(AudioClip) ) as AudioClip;
		}
	}

	public void PreResourceSuperBossDungeon() // 슈퍼 보스
	{
		if( m_SharedAudioClip[ (int)eP3MusicType.B_LOOP_BOSS ] == null )
		{
			m_SharedAudioClip[ (int)eP3MusicType.B_LOOP_BOSS ] = P3BundleMgr.Instance.m_BGMBundle.Load( musicFileNames[ (int)eP3MusicType.B_LOOP_BOSS ], typeof(AudioClip) ) as AudioClip;
		}

		if( m_SharedAudioClip[ (int)eP3MusicType.Boss_Intro ] == null )
		{
			m_SharedAudioClip[ (int)eP3MusicType.Boss_Intro ] = P3BundleMgr.Instance.m_BGMBundle.Load( musicFileNames[ (int)eP3MusicType.Boss_Intro ], typeof(AudioClip) ) as AudioClip;
		}

		if( m_SharedAudioClip[ (int)eP3MusicType.Boss ] == null )
		{
			m_SharedAudioClip[ (int)eP3MusicType.Boss ] = P3BundleMgr.Instance.m_BGMBundle.Load( musicFileNames[ (int)eP3MusicType.Boss ], typeof(AudioClip) ) as AudioClip;
		}
	}
	

	public void PlayMusic(eP3MusicType musicType, bool bLoop = true)
	{
		// Requesting the track already assigned does nothing: it neither restarts the track nor
		// applies a new bLoop. The check compares the clip's name with the asset name, so it
		// relies on the two matching.
		if( audio.clip != null && audio.clip.name == musicFileNames[(int)musicType] ){
			return;
		}
		
		if( audio.isPlaying )
		{
			// Stop also discards any queued next clip.
			Stop();
		}
		
		if( m_SharedAudioClip[(int)musicType] == null )
		{
			// Loads the clip on demand when this type was not preloaded.
			m_SharedAudioClip[(int)musicType] = P3BundleMgr.Instance.m_BGMBundle.Load( musicFileNames[(int)musicType], typeof(AudioClip) ) as AudioClip;
		}

		audio.clip = m_SharedAudioClip[(int)musicType];
		audio.loop = bLoop;
		audio.Play();
	}

	public void NextMusic(eP3MusicType musicType)
	{
		// Only queues the clip; the current track keeps playing.
		if( m_SharedAudioClip[(int)musicType] == null )
		{
			m_SharedAudioClip[(int)musicType] = P3BundleMgr.Instance.m_BGMBundle.Load( musicFileNames[(int)musicType], typeof(AudioClip) ) as AudioClip;
			
			_nextAudioClip = m_SharedAudioClip[(int)musicType];
		}
		else
		{
			_nextAudioClip = m_SharedAudioClip[(int)musicType];
		}
	}
	
	
	public void Stop()
	{
		audio.Stop();
		
		audio.clip = null;
		_nextAudioClip= null;
	}
	
	public void On()
	{
		if(_isOn) {
			return;
		}
		
		audio.mute = false;

		_isOn = true;

		Save();
	}

	public void Off()
	{
		if(!_isOn) {
			return;
		}

		audio.mute = true;

		_isOn = false;

		Save();
	}

	// 뮤트
	public void Mute(bool bMute)
	{
		// Off has already muted the source, so returning here keeps an unmute from making sound
		// while music is disabled.
		if(!_isOn) { //음소거는 배경음 설정이 false면 사용못한다.
			return;
		}

		if(bMute) {
			audio.mute = true;
		} else {
			audio.mute = false;
		}
	}

	public void FadeIn(float delay = 0)
	{
		// A zero delay cancels every tween on this object first. A delayed fade leaves running
		// tweens alone, so two fades can overlap.
		if(delay == 0)
			LeanTween.cancel(gameObject);

		// Ramps the volume from 0.2 to 0.8 over 0.2 seconds through VolumeUp. Estimated time keeps
		// the fade running regardless of the game's time scale.
		LeanTween.value(gameObject, VolumeUp, 0.2f, 0.8f, 0.2f).setUseEstimatedTime(true).delay = delay;
		Debug.Log(string.Format("Fade In dealy = {0}", delay));
	}

	public void VolumeUp(float volume)
	{
		audio.volume = volume;
	}

	public void VolumeDown(float volume)
	{
		audio.volume = volume;
	}

	public void FadeOut(float delay=0)
	{
		if(delay == 0)
			LeanTween.cancel(gameObject);

		// Mirror of FadeIn: the volume goes from 0.8 down to 0.2 over 0.2 seconds and never
		// reaches silence.
		LeanTween.value(gameObject, VolumeDown, 0.8f, 0.2f, 0.2f).setUseEstimatedTime(true).delay = delay;
		Debug.Log(string.Format("Fade Out dealy = {0}", delay));
	}

	#endregion
}   //class
