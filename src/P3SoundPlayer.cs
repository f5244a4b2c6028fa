/*
 * Plays short sound effects through a small pool of AudioSources that one lazily created,
 * scene-persistent object owns. Most sounds are chosen by an eP3SoundType value, which indexes
 * both the file-name table and the clip cache. Ordinary effects rotate through ten sources, so up
 * to ten can overlap. An eleventh source is kept for clips requested by file name; those load from
 * the tutorial bundle and fade the music out and back in. A mute switch is stored in PlayerPrefs
 * and applied to every source; the static UI helpers at the end go through Instance.
 */
using UnityEngine;

public class P3SoundPlayer : MonoBehaviour
{
    // 사운드 파일 이름들.
    // eP3SoundType 의 순서대로 사운드 파일명을 입력한다.
    static private int cur;
    /// <summary>
    /// Each entry's position is its eP3SoundType value: GetSoundType, PreLoadBattleSound and
    /// PlaySound all index this array with (int)soundType, so inserting or removing an entry shifts
    /// every later sound. The names are bundle asset names, without the "SE\\" prefix that
    /// GetSoundType adds.
    /// </summary>
    private string[] soundFileNames =
    {
        "Touch01",          // eP3SoundType.Touch01,
            "logo_sound_01",    // eP3SoundType.Logo01,
            "touch_sound_01",   // eP3SoundType.Touch02,
            "touch_sound_02",   // eP3SoundType.Touch03,
            "shop_buy_01",      // eP3SoundType.Buy,
            "summon_01",        // eP3SoundType.Summon01,
            "summon_02",        // eP3SoundType.Summon02,
            "summon_03",        // eP3SoundType.Summon03,
            "summon_04",        // eP3SoundType.Summon04,
        "hit_01",           // eP3SoundType.Attack1,
            "hit_02",           // eP3SoundType.Attack2,
            "hit_03",           // eP3SoundType.Attack3,
            "hit_04",           // eP3SoundType.Attack4,
            "hit_05",           // eP3SoundType.Attack5,
            "death_01",         // eP3SoundType.Death1,
            "skill_start_01",   // eP3SoundType.Skill1,
            "heal_01",          // eP3SoundType.Heal1,
            "up_01",            // eP3SoundType.SpDamageUp,  
            "down_01",          // eP3SoundType.SpDamageDown,
            "blood_01",         // eP3SoundType.SpBleed,
            "sleep_01",         // eP3SoundType.SpSleep,
            "stun_01",          // eP3SoundType.SpStun,
            "frozen_01",        // eP3SoundType.SpFrozen,
            "silence_01",       // eP3SoundType.SpSilence,
            "blind_01",         // eP3SoundType.SpBlind,
            "taunt_01",         // eP3SoundType.SpTaunt,
            "clean_01",         // eP3SoundType.SpClean,
            "inval_01",         // eP3SoundType.SpInvalidation,
            "invin_01",         // eP3SoundType.SpInvincibility,
            "talk_01",          // eP3SoundType.Talk01,
            "miss",             // eP3SoundType.Miss,
            "bow_01",           // eP3SoundType.Bow,
            "cannon_01",        // eP3SoundType.Cannon,
            "dark_hit_01",      // eP3SoundType.Dark,
            "earth_hit_01",     // eP3SoundType.Earth,
            "fire_hit_01",      // eP3SoundType.Fire,
            "gun_hit_01",       // eP3SoundType.Gun,
            "handgun_01",       // eP3SoundType.Handgun,
            "heal_02",          // eP3SoundType.Heal2,
            "hit_06",           // eP3SoundType.Impact,
            "lasergun_01",      // eP3SoundType.Lasergun,
            "light_hit_01",     // eP3SoundType.Light,
            "swing_01",         // eP3SoundType.Mace,
            "water_hit_01",     // eP3SoundType.Water,
            "wind_hit_01",      // eP3SoundType.Wind,
            "01_hit_arrow",     // eP3SoundType._01_hit_arrow, 
            "01_hit_blunt",     // eP3SoundType._01_hit_blunt,
            "01_hit_bomb",      // eP3SoundType._01_hit_bomb,
            "01_hit_book",      // eP3SoundType._01_hit_book,
            "01_hit_gun",       // eP3SoundType._01_hit_gun,
            "01_hit_music",     // eP3SoundType._01_hit_music,
            "01_hit_normal",    // eP3SoundType._01_hit_normal,
            "01_hit_sword",     // eP3SoundType._01_hit_sword,
            "01_hit_throw",     // eP3SoundType._01_hit_throw,
            "01_hit_unique",    // eP3SoundType._01_hit_unique,
            "01_hit_wand_normal",// eP3SoundType._01_hit_wand_normal,
            "01_hit_wand_range",// eP3SoundType._01_hit_wand_range,
            "charge_01",        // eP3SoundType.T53200,
            "hit_07",           // eP3SoundType.T48700,
            "hit_08",           // eP3SoundType.T48800,
            "hit_09",           // eP3SoundType.T48900,
            "hit_10",           // eP3SoundType.T49000,
            "hit_11",           // eP3SoundType.T51100,
            "sing_01",          // eP3SoundType.T41400,
            "heal_03",          // eP3SoundType.T50100,
            "heal_04",          // eP3SoundType.T47400,
            "magic_dark_01",    // eP3SoundType.T10700A,
            "magic_earth_01",   // eP3SoundType.T10300A,
            "magic_earth_02",   // eP3SoundType.T10300B,
            "magic_fire_01",    // eP3SoundType.T10100A,
            "magic_fire_02",    // eP3SoundType.T10100B,
            "magic_light_01",   // eP3SoundType.T10600A,
            "magic_light_02",   // eP3SoundType.T10600B,
            "magic_water_01",   // eP3SoundType.T10200A,
            "magic_water_02",   // eP3SoundType.T10200B,
            "magic_wind_01",    // eP3SoundType.T10400A,
            "magic_wind_02",    // eP3SoundType.T10400B,
            "boost_01",         // eP3SoundType.T62500,
            "02_hit_sword",     // eP3SoundType._02_hit_sword,
            "swallow_01",       // eP3SoundType.T63300,
            "sing_02",          // eP3SoundType.T53500,
            "gem_02",            // eP3SoundType.gem_02,
            "gold_02",          // eP3SoundType.gold_02,
            "thorn_01",         // eP3SoundType.T60900,
            "reflect_01",       // eP3SoundType.T49300,
            "blood_02",         // eP3SoundType.T49200,
            "battle_bgm_last_win",
            "battle_bgm_normal_win",
            "battle_bgm_defeat",
            "SE_ItemEnchant",
            "SE_ItemEnchantSucc",
            "SE_ItemEnchantFail",
            "SE_SkillEnchant",
            "SE_SkillEnchantSucc",
            "SE_SkillTransfer",
            "SE_SkillTransferSucc",
            "maou007",
            "morzel007",
            "noin007",
            "risetta007",
            "sonia007",
            "sonia008",
            "sonia009",
            string.Empty,
        };

    /// <summary>
    /// This is the PlayerPrefs key for the mute switch; Load treats a missing key as 1, meaning
    /// sound on.
    /// </summary>
    private string _strSoundOnOffKeyValue = "SoundOnOff";

    /// <summary>
    /// Starting at true means Load's call to On() returns at once when prefs say on, so nothing is
    /// written to prefs at startup.
    /// </summary>
    private bool _isOn = true;

    /// <summary>
    /// The clip cache is indexed by enum value, and a null slot means the clip has not been loaded
    /// yet. The Custom slot holds whichever clip was last requested by name.
    /// </summary>
    private AudioClip[] aAudioClips = new AudioClip[104];

    /// <summary>
    /// Slots 0 to MAX_SOUND-1 rotate for ordinary effects, and slot MAX_SOUND is kept for clips
    /// played by name. That is why the loops and the array run to MAX_SOUND + 1.
    /// </summary>
    static private int             MAX_SOUND = 10;

    static private GameObject[] sounds;

    static private P3SoundPlayer    instance;

    static public P3SoundPlayer Instance
    {
        get
        {
            // On first access the holder, its child sources and the mute state are all set up. The
            // sources must exist before Load runs, because Off() mutes them.
            if (instance == null)
            {
                GameObject obj = new GameObject();
                obj.name = "_P3SoundPlayer";
                DontDestroyOnLoad(obj);
                // AddComponent runs Awake right away, before sounds is assigned; Awake is empty,
                // so the order does not matter yet.
                instance = obj.AddComponent<P3SoundPlayer>();

                sounds = new GameObject[MAX_SOUND + 1];

                // The static rotation index cur is reused as the loop counter, so it is set back
                // to 0 afterwards and the first PlaySound uses slot 0.
                for (cur = 0; cur < MAX_SOUND + 1; cur++)
                {
                    sounds[cur] = new GameObject();
                    sounds[cur].name = "_P3SoundPlayer" + cur;
                    sounds[cur].transform.parent = obj.transform;

                    if (sounds[cur].GetComponent<AudioSource>() == null)
                    {
                        sounds[cur].AddComponent<AudioSource>();
                    }

                    sounds[cur].GetComponent<AudioSource>().loop = false;
                    sounds[cur].GetComponent<AudioSource>().volume = 1.0f;
                }
                cur = 0;

                instance.Load();
            }

            return instance;
        }
    }

    void Awake()
    {
    }

    void Load()
    {
        // A stored 0 selects Off(), which mutes every source and saves the value again; any other
        // stored value counts as on.
        bool bIsOnSound = PlayerPrefs.GetInt(_strSoundOnOffKeyValue, 1) == 1 ? true : false;
        if (bIsOnSound)
        {
            On();
        }
        else
        {
            Off();
        }
    }

    void Save()
    {
        PlayerPrefs.SetInt(_strSoundOnOffKeyValue, (_isOn) ? 1 : 0);
        PlayerPrefs.Save();
    }
    public bool IsOn()
    {
        return _isOn;
    }

    public void Clear()
    {
        for (int i = 0; i < aAudioClips.Length; i++)
        {
            if (aAudioClips[i] != null)
            {
                // The cache slot is also set to null, so the next PlaySound or PreLoadBattleSound
                // loads the clip from its bundle again.
                Resources.UnloadAsset(aAudioClips[i]);
                aAudioClips[i] = null;
            }
        }
    }

    /// <summary>
    /// Matches soundName against "SE\\" plus each table entry and casts the matching index to the
    /// enum. For example, "SE\\hit_01" is at index 9; a name with no match, or one without the
    /// prefix, gives _None.
    /// </summary>
    public eP3SoundType GetSoundType(string soundName)
    {
        eP3SoundType ret = eP3SoundType._None;

        for (int i = 0; i < soundFileNames.Length; i++)
        {
            string tempFileName = "SE\\" + soundFileNames[i];

            if (soundName == tempFileName)
            {
                ret = (eP3SoundType)i;
                break;
            }
        }

        return ret;
    }

    /// <summary>
    /// Fills the cache ahead of time from the SE bundle, so a later PlaySound skips the bundle
    /// load; a clip that is already cached is left as it is.
    /// </summary>
    public void PreLoadBattleSound(eP3SoundType soundType)
    {
        if (soundType == eP3SoundType._None)
            return;

        if (aAudioClips[(int)soundType] == null)
        {
            aAudioClips[(int)soundType] = (AudioClip)P3BundleMgr.Instance.m_SEBundle.Load(soundFileNames[(int)soundType]) as AudioClip;
        }
    }

    public void StopTutorialSound()
    {
        // Only the by-name slot is checked. Music fades back in only when that slot was actually
        // playing.
        if (sounds[MAX_SOUND].audio.isPlaying)
        {
            sounds[MAX_SOUND].audio.Stop();
            P3MusicPlayer.Instance.FadeIn();
        }
    }

    /// <summary>
    /// Returns the chosen clip's length in seconds, or 0 when nothing is played or the clip failed
    /// to load.
    /// </summary>
    public float PlaySound(eP3SoundType soundType, string directSoundName = null)
    {
        float ret = 0.0f;

        int before = 0;

        // The rotation wraps: if cur is 10 after the previous call, this call uses slot 0.
        if (cur >= MAX_SOUND)
            cur = 0;

        before = cur;

        if (directSoundName == null)
        {
            if (soundType == eP3SoundType._None)
                return ret;
        }
        else
        {
            // A by-name request always uses the reserved slot, but cur is still restored from
            // before and then advanced at the end, so the rotation moves on by one.
            cur = MAX_SOUND;
        }

        // If the slot already holds the requested clip, it is restarted without touching the cache
        // or the music fade. The return value is then the clip length.
        if (sounds[cur].audio.clip != null)
        {
            string compareSoundName = soundFileNames[(int)soundType];

            if (directSoundName != null)
                compareSoundName = directSoundName;

            if (sounds[cur].audio.clip.name == compareSoundName)
            {
                sounds[cur].audio.Play();
                ret = sounds[cur].audio.clip.length;
                // cur is restored from before so that a by-name call also advances the rotation
                // from the slot it started at.
                cur = before;
                cur++;
                return ret;
            }
        }

        if (sounds[cur].audio.isPlaying)
        {
            sounds[cur].audio.Stop();
        }

        sounds[cur].audio.clip = null;

        // Clips are cached per enum slot and loaded once. The Custom slot is emptied and reloaded
        // when a different directSoundName is requested.
        if (directSoundName != null)
        {
            soundType = eP3SoundType.Custom;

            // A by-name request whose name differs from the clip cached in Custom unloads that
            // clip, so the slot holds only one such clip at a time.
            if (aAudioClips[(int)soundType] != null && aAudioClips[(int)soundType].name != directSoundName)
            {
                Resources.UnloadAsset(aAudioClips[(int)soundType]);
                aAudioClips[(int)soundType] = null;
            }
        }

        if (aAudioClips[(int)soundType] == null)
        {
            // Loading waits on the BGM bundle. While it is null, 0 is returned, the slot's clip
            // has already been cleared, and cur is not advanced.
            if (P3BundleMgr.Instance.m_BGMBundle == null)
                return ret;

            string soundFileName = soundFileNames[(int)soundType];

            if (directSoundName != null)
            {
                soundFileName = directSoundName;

                soundType = eP3SoundType.Custom;
            }

            if (soundType == eP3SoundType.Custom)
            {
                aAudioClips[(int)soundType] = (AudioClip)P3BundleMgr.Instance.m_TutorialSoundBundle.Load(soundFileName) as AudioClip;

                // Music fades out only when a by-name clip is freshly loaded; a cached Custom clip
                // replays without this call.
                P3MusicPlayer.Instance.FadeOut();
            }
            else
            {
                aAudioClips[(int)soundType] = (AudioClip)P3BundleMgr.Instance.m_SEBundle.Load(soundFileName) as AudioClip;
            }
        }

        sounds[cur].audio.clip = aAudioClips[(int)soundType];

        if (sounds[cur].audio.clip != null)
        {
            ret = sounds[cur].audio.clip.length;
        }

        // The mute switch is applied on every play, so a source reused after On() or Off() gets
        // the current state.
        sounds[cur].audio.mute = !_isOn;

        if (soundType == eP3SoundType.LastWin || soundType == eP3SoundType.NormalWin || soundType == eP3SoundType.Defeat)
        {
            // The three result jingles follow the music player's switch instead of this player's
            // switch.
            sounds[cur].audio.mute = !P3MusicPlayer.Instance.IsOn();
        }

        if (soundType == eP3SoundType.Talk01)
            sounds[cur].audio.pitch = 1.0f + Util.GetRandom(0, 5) / 10.0f;
        else
            sounds[cur].audio.pitch = 1.0f;

        sounds[cur].audio.Play();

        cur = before;

        cur++;

        if (soundType == eP3SoundType.Custom)
        {
            // The clip length is passed to the music player here, so the music fade-in is tied to
            // how long the custom clip runs.
            P3MusicPlayer.Instance.FadeIn(ret);
        }

        return ret;
    }

    /// <summary>
    /// Stops all sources, including the reserved slot, but does not call the music fade-in that
    /// StopTutorialSound does.
    /// </summary>
    public void Stop()
    {
        for (int i = 0; i < MAX_SOUND + 1; i++)
        {
            sounds[i].audio.Stop();
        }
    }

    public void On()
    {
        // The early return means a repeated call does not rewrite PlayerPrefs.
        if (_isOn)
        {
            return;
        }

        for (int i = 0; i < MAX_SOUND + 1; i++)
        {
            // The length check keeps the loop within the array if it is shorter than MAX_SOUND +
            // 1.
            if (sounds.Length > i)
            {
                sounds[i].audio.mute = false;
            }
        }

        _isOn = true;

        Save();
    }

    public void Off()
    {
        // As in On(), nothing is muted or saved when the switch is already off.
        if (!_isOn)
        {
            return;
        }

        for (int i = 0; i < MAX_SOUND + 1; i++)
        {
            if (sounds.Length > i)
            {
                sounds[i].audio.mute = true;
            }
        }

        _isOn = false;

        Save();
    }

    ////////////////////
    //	여기서 부터      //
    //	아래는 UI 로직   //
    ////////////////////

    static public void PlaySummonFinishSoundByHeroGrade(int iHeroGrade)
    {
        // Grade 5 plays Summon04, grades 3 and 4 play Summon03, and grades 1 and 2 or any other
        // value fall through to Summon02.
        switch(iHeroGrade)
        {
            case 5: // 신화
                Instance.PlaySound(eP3SoundType.Summon04);
                break;
            case 4: // 전설
            case 3: // 유니크
                Instance.PlaySound(eP3SoundType.Summon03);
                break;
            case 1: // 일반 
            case 2: // 레어
            default: // 강제 일반 // 에러
                Instance.PlaySound(eP3SoundType.Summon02);
                break;
        }
        return;
    }

    static public void Touch01()
    {
        // Going through Instance means the player is created on first use if no sound has been
        // played yet.
        Instance.PlaySound(eP3SoundType.Touch01);
    }

}
