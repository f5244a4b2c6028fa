/*
 * Drives the Utage visual-novel engine as a lazily created singleton that plays numbered story
 * scenes and reports back when they end. Init boots the engine once and then deactivates the
 * manager. PlayScenario decides whether a scene may play, matches engine volumes to the game's
 * sound switches, and stores the label in startScenario, which Update turns into a StartGame
 * coroutine. Script commands call ShowChapterAndScenario to show a title card and hold the script
 * until the card closes. EndScenario stops the engine, and a tenth of a second later input and
 * music are restored, the optional callback is sent and the object may be destroyed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Utage;


public class P3AdvEngineMgr : MonoBehaviour
{
	/// <summary>
	/// Set when Instance first resolves an object and cleared in OnDestroy, so other code can test
	/// for the manager without reading Instance, which would create it.
	/// </summary>
	public static bool Exist = false;
	/// <summary>
	/// True from a successful PlayScenario until EndScenarioComplete; CoInit and a failed
	/// PlayScenario also set it false.
	/// </summary>
	public static bool IsPlaying = false;

	private P3AdvEngineMgr(){ }
	private static P3AdvEngineMgr instance = null;

	public AdvEngine	advEngine;
	public AdvEngineStarter	advEngineStarter;
	public CameraManager cameraManager;

	/// <summary>
	/// Pending label handed from PlayScenario to Update, which starts it once and clears it.
	/// </summary>
	public string startScenario = null;
	public bool skipShowScenario = false;
	public bool destroyAfterPlay = true;

	private AdvCommandSendMessage _advCommand = null;


	/// <summary>
	/// Engine volumes captured on the first PlayScenario; -1 means not yet captured, so later calls
	/// keep the first values rather than saving a muted 0.
	/// </summary>
	private float _fBGMVolumeBackup = -1f;
	private float _fSoundVolumeBackup = -1f;
	private float _fVoiceVolumeBackup = -1f;


	// chapter
	public GameObject goChapter;
	public Sprite2D spriteChapter;
	private AssetFile _bgmAssetFile = null;


	// scenario name
	public GameObject goScenario;
	public AdvFadeSprites afScenario;
	public TextArea2D textScenarioName;


	private int _iChapterIndex = 0;
	private int _iScenarioIndex = 0;
	private string _strHeroName = null;
	private string _strHeroLabel = null;


	public GameObject goWindowTextBG;


	private bool _bInited = false;
	private string _playScenario = null;
	/// <summary>
	/// 1 when the player pressed skip, 0 otherwise; sent as an int to analytics.
	/// </summary>
	private int _bIsSkiped = 0;
	/// <summary>
	/// Callback target and method stored by PlayScenario and used once in EndScenarioComplete.
	/// </summary>
	private GameObject _targetObjectWhenPlayEnd = null;
	private string _targetFuncWhenPlayEnd = null;


	public static P3AdvEngineMgr Instance
	{
		get
		{
			if(instance == null)
			{
				// Reuses a manager already in the scene; otherwise instantiates the prefab and
				// keeps it across scene loads.
				instance = FindObjectOfType(typeof(P3AdvEngineMgr)) as P3AdvEngineMgr;
				if(instance == null)
				{
					GameObject objLoader = Util.AddPrefabsObject("System/prefP3AdvEngineMgr", null);
					objLoader.name = "_P3AdvEngineMgr";
					instance = objLoader.GetComponent<P3AdvEngineMgr>();
					DontDestroyOnLoad(objLoader);
				}
				Exist = true;
			}
			return instance;
		}
	}


	void Awake()
	{
		Reset();
	}


	void Update()
	{
		// _bInited turns true as soon as Init is called, before CoInit finishes, so CoPlayEngine
		// does its own wait for boot loading. Update only runs while the object is active.
		if(_bInited && string.IsNullOrEmpty(startScenario) == false)
		{
			StartCoroutine(CoPlayEngine());
			startScenario = null;
		}
	}


	void OnDestroy()
	{
		Exist = false;
	}

	/// <summary>
	/// Idle overlay state: chapter and scenario cards hidden, text window background shown; used on
	/// Awake and before each play.
	/// </summary>
	void Reset()
	{
		if(goChapter.activeSelf)
		{
			goChapter.gameObject.SetActive(false);
		}

		if(goScenario.activeSelf)
		{
			goScenario.gameObject.SetActive(false);
		}

		if(!goWindowTextBG.activeSelf)
		{
			goWindowTextBG.SetActive(true);
		}	
	}
	
	public void Init(AdvSettingDataManager advSettingDataManager, AdvScenarioDataExported[] aAdvScenarioDataExported)
	{
		if(!_bInited)
		{
			StartCoroutine(CoInit(advSettingDataManager, aAdvScenarioDataExported));
		}
		// Set outside the check so repeated calls do nothing.
		_bInited = true;
	}

	IEnumerator CoInit(AdvSettingDataManager advSettingDataManager, AdvScenarioDataExported[] aAdvScenarioDataExported)
	{
		instance.cameraManager.gameObject.SetActive(false);

		advEngineStarter.Init(advSettingDataManager, aAdvScenarioDataExported);

		// Waits in order for boot loading, resource loading and the starter's flag, polling at
		// each frame end.
		while(advEngine.IsWaitBootLoading)
		{
			yield return new WaitForEndOfFrame();
		}

		while(advEngine.IsLoading)
		{
			yield return new WaitForEndOfFrame();
		}

		while(advEngineStarter.bWaitStarting)
		{
			yield return new WaitForEndOfFrame();
		}


		// Parks the manager inactive after booting; PlayScenario reactivates it, which also lets
		// Update run again.
		if(instance.gameObject.activeSelf)
		{
			instance.gameObject.SetActive(false);
		}
		instance.cameraManager.gameObject.SetActive(true);
		IsPlaying = false;


	}


	// iScenarioNumber == 0 means Prologue.
	public bool PlayScenario(int iScenarioNumber, bool bFloorStart, GameObject targetObjectWhenPlayEnd = null, string targetFuncWhenPlayEnd = null)
	{
		Debug.Log(string.Format("Try PlayScenario.\niScenarioNumber:{0}, bFloorStart:{1}," +
		                        "\nbScenarioProloguePlayed:{2}, iLastScenarioPrologue:{3}, iLastScenarioEpilogue:{4}" +
		                        "\niScenarioPrologueFromServer:{5}, iScenarioEpilogueFromServer:{6}", 
		                        iScenarioNumber, bFloorStart, 
		                        P3GameMgr.Instance.bScenarioProloguePlayed, P3GameMgr.Instance.iLastScenarioPrologue, P3GameMgr.Instance.iLastScenarioEpilogue, 
		                        P3GlobalDatas.iScenarioPrologueFromServer, P3GlobalDatas.iScenarioEpilogueFromServer));

		// Server mode outside the puzzle tutorial: a non-zero request plays the number the server
		// queued instead, and the queue is reset to 0 so it plays once; e.g. a floor start with
		// iScenarioPrologueFromServer 12 plays 12 and records it as the last prologue.
		if(P3GlobalDatas.bUseServer && PuzzleTutorialMgr.Instance.IsPuzzleTutorial() == false)
		{
			// Scenario From Server Protocol.

			if(iScenarioNumber == 0)
			{
				// The prologue plays only while bScenarioProloguePlayed is false; the flag is set
				// here, before the label is looked up.
				if(P3GameMgr.Instance.bScenarioProloguePlayed == false)
				{
					P3GameMgr.Instance.bScenarioProloguePlayed = true;
				}
				else
				{
					return false;
				}
			}
			else if(bFloorStart == true)
			{
				if(P3GlobalDatas.iScenarioPrologueFromServer > 0)
				{
					iScenarioNumber = P3GlobalDatas.iScenarioPrologueFromServer;
					bFloorStart = true;
					P3GlobalDatas.iScenarioPrologueFromServer = 0;
					P3GameMgr.Instance.iLastScenarioPrologue = iScenarioNumber;
				}
				else
				{
					return false;
				}
			}
			else
			{
				if(P3GlobalDatas.iScenarioEpilogueFromServer > 0)
				{
					iScenarioNumber = P3GlobalDatas.iScenarioEpilogueFromServer;
					bFloorStart = false;
					P3GlobalDatas.iScenarioEpilogueFromServer = 0;
					P3GameMgr.Instance.iLastScenarioEpilogue = iScenarioNumber;
				}
				else
				{
					return false;
				}
			}
		}
		else
		{
			// Legendly Protocol.

			if(iScenarioNumber == 0)
			{
				if(P3GameMgr.Instance.bScenarioProloguePlayed == false)
				{
					P3GameMgr.Instance.bScenarioProloguePlayed = true;
				}
				else
				{
					return false;
				}
			}
			else if(bFloorStart == true)
			{
				// Local mode plays only numbers above the last one played, e.g. after 3, 4 plays
				// but 3 does not; epilogues also need the battle-win flag, which is consumed.
				if(P3GameMgr.Instance.iLastScenarioPrologue < iScenarioNumber)
				{
					P3GameMgr.Instance.iLastScenarioPrologue = iScenarioNumber;
				}
				else
				{
					return false;
				}
			}
			else
			{
				if(P3GameMgr.Instance.iLastScenarioEpilogue < iScenarioNumber &&
				   P3GlobalDatas.bCheckBattleWinForScenarioEpilogue)
				{
					P3GameMgr.Instance.iLastScenarioEpilogue = iScenarioNumber;
					P3GlobalDatas.bCheckBattleWinForScenarioEpilogue = false;
				}
				else
				{
					return false;
				}
			}
		}

		// Label is '#' plus the number, with '-1' for a floor start and '-2' otherwise; e.g. 7 at
		// floor start gives '#7-1', while 0 gives '#0' and 100005 gives '#100005'.
		string startScenario = string.Format("#{0}", iScenarioNumber);

		if(iScenarioNumber == 0 || iScenarioNumber >= 100000)
		{
			// Do nothing when prologue or "floor contains epilogue".
		}
		else if(bFloorStart == true)
		{
			startScenario += "-1";
		}
		else
		{
			startScenario += "-2";
		}

		return PlayScenario(startScenario, targetObjectWhenPlayEnd, targetFuncWhenPlayEnd);
	}


	/// <summary>
	/// Fails for an empty label or one the data manager cannot find, deactivating the manager; on
	/// success it only prepares state and the engine starts on the next Update.
	/// </summary>
	public bool PlayScenario(string startScenario, GameObject targetObjectWhenPlayEnd = null, string targetFuncWhenPlayEnd = null)
	{
		if(string.IsNullOrEmpty(startScenario))
		{
			return false;
		}

		// Clears title cards left by an earlier scene.
		Reset();

		// Check advEngine
		if(advEngine.DataManager.FindScenarioData(startScenario) != null)
		{
			_bIsSkiped = 0;

			if(!instance.gameObject.activeSelf)
			{
				instance.gameObject.SetActive(true);
			}
			IsPlaying = true;
			_targetObjectWhenPlayEnd = targetObjectWhenPlayEnd;
			_targetFuncWhenPlayEnd = targetFuncWhenPlayEnd;

			this.startScenario = startScenario;
			_playScenario = startScenario;

			// Outside input stays blocked until EndScenarioComplete.
			PanelBorderMgr.Instance.BlockInput(true);


			if(_fBGMVolumeBackup < 0f)
			{
				_fBGMVolumeBackup = advEngine.Config.BgmVolume;
			}
			if(_fSoundVolumeBackup < 0f)
			{
				_fSoundVolumeBackup = advEngine.Config.SeVolume;
			}
			if(_fVoiceVolumeBackup < 0f)
			{
				_fVoiceVolumeBackup = advEngine.Config.VoiceVolume;
			}

			// Each channel uses its saved volume if the game's player is on, else 0; voice follows
			// the sound-effects switch.
			if(P3MusicPlayer.Instance.IsOn())
			{
				advEngine.Config.BgmVolume = _fBGMVolumeBackup;
			}
			else
			{
				advEngine.Config.BgmVolume = 0f;
			}

			if(P3SoundPlayer.Instance.IsOn())
			{
				advEngine.Config.SeVolume = _fSoundVolumeBackup;
			}
			else
			{
				advEngine.Config.SeVolume = 0f;
			}

			if(P3SoundPlayer.Instance.IsOn())
			{
				advEngine.Config.VoiceVolume = _fVoiceVolumeBackup;
			}
			else
			{
				advEngine.Config.VoiceVolume = 0f;
			}


			advEngine.Config.VoiceStopType = VoiceStopType.OnClick;


			// Unmuted again in EndScenarioComplete.
			P3MusicPlayer.Instance.Mute(true);


			Debug.Log("Scenario Play : " + _playScenario);
			return true;
		}
		else
		{
			if(instance.gameObject.activeSelf)
			{
				instance.gameObject.SetActive(false);
			}
			IsPlaying = false;
			return false;
		}
	}


	IEnumerator CoPlayEngine()
	{
		while(advEngine.IsWaitBootLoading)
		{
			yield return 0;
		}
		
		// With no label, StartGame is called without one.
		if(string.IsNullOrEmpty(_playScenario))
		{
			advEngine.StartGame();
		}
		else
		{
			advEngine.StartGame(_playScenario);
		}
	}


	public void EndScenario()
	{
		// Sends user level, scenario index and skip flag to analytics before stopping.
		P3FlurryAnalytics.Instance.Scenario((int)P3GameMgr.Instance.account.userLevel, string.Format("{0}", _iScenarioIndex), _bIsSkiped, 1);

		advEngine.SoundManager.Stop(SoundManager.StreamType.Bgm, 0f);
		advEngine.EndScenario();
		// Cleanup runs 0.1 s later through Invoke.
		Invoke("EndScenarioComplete", 0.1f);
	}
	void EndScenarioComplete()
	{
		if(instance.gameObject.activeSelf)
		{
			instance.gameObject.SetActive(false);
		}
		IsPlaying = false;

		PanelBorderMgr.Instance.BlockInput(false);
		P3MusicPlayer.Instance.Mute(false);
		
		
		Debug.Log("Scenario End : " + _playScenario);
		
		// Fires only when both target and method name were given, then clears them so it fires
		// once; a missing receiver method is ignored.
		if(_targetObjectWhenPlayEnd != null && _targetFuncWhenPlayEnd != null)
		{
			_targetObjectWhenPlayEnd.SendMessage(_targetFuncWhenPlayEnd, SendMessageOptions.DontRequireReceiver);
			_targetObjectWhenPlayEnd = null;
			_targetFuncWhenPlayEnd = null;
		}

		_playScenario = null;

		
		// The cached instance is cleared too, so the next Instance access finds or loads a new
		// object whose _bInited starts false and needs Init again.
		if(destroyAfterPlay)
		{
			DestroyImmediate(instance.gameObject);
			instance = null;
		}
	}


	public void OnClicked_Skip()
	{
		// Marks the play as skipped for the analytics call in EndScenario.
		_bIsSkiped = 1;
		EndScenario();
	}


	public void ShowChapterAndScenario(AdvCommandSendMessage command)
	{
		_advCommand = command;

		_iChapterIndex = 0;
		_iScenarioIndex = 0;

		// Arg3 is the scenario index, Arg4 and Arg5 the hero name and label; a missing or
		// non-numeric Arg3 leaves the index at 0.
		int.TryParse(_advCommand.Arg3, out _iScenarioIndex);
		_strHeroName = _advCommand.Arg4;
		_strHeroLabel = _advCommand.Arg5;

		// With nothing to show, the command's wait is released at once so the script continues.
		if(_iChapterIndex == 0 && _iScenarioIndex == 0)
		{
			_advCommand.IsWait = false;
			return;
		}

		advEngine.SoundManager.Stop(SoundManager.StreamType.Bgm);

		StartCoroutine(CoReadyShowChapterAndScenario());
	}


	IEnumerator CoReadyShowChapterAndScenario()
	{
		if(_iChapterIndex > 0)
		{
			if(!goChapter.activeSelf)
			{
				goChapter.gameObject.SetActive(true);
			}
			goChapter.transform.localScale = new Vector3(0f, 1f, 1f);

			// Label is zero-padded to three digits, e.g. index 5 gives 'Chapter005'.
			spriteChapter.SetTextureFile(advEngine.DataManager.SettingDataManager.TextureSetting.LabelToFilePath(string.Format("Chapter{0:D03}", _iChapterIndex)), 100);
		}

		if(_iScenarioIndex > 0)
		{
			if(!goScenario.activeSelf)
			{
				goScenario.gameObject.SetActive(true);
			}
			if(goWindowTextBG.activeSelf)
			{
				goWindowTextBG.SetActive(false);
			}

			// The scenario index is the dungeon table key; the card shows its floor and localized
			// scenario name.
			P3TIDungeon tiDungeon = (P3TIDungeon)P3TableMgr.Instance.GetData(eTableType.Dungeon, _iScenarioIndex);
			textScenarioName.text = string.Format(Util.NSL("제 {0} 화\n{1}", string.Empty), tiDungeon.floor, tiDungeon.NSL_scenario_name());
		}


		// Preloard BGM.
		_bgmAssetFile = AssetFileManager.GetFileCreateIfMissing(advEngine.DataManager.SettingDataManager.SoundSetting.LabelToFilePath("BGM0", SoundType.Bgm));
		// Streamed with this as owner; ShowScenarioEnd releases it with Unuse.
		_bgmAssetFile.AddLoadFlag(AssetFileLoadFlags.Streaming);
		AssetFileManager.Load(_bgmAssetFile, this);
		
		// The card waits until its music has loaded.
		while(_bgmAssetFile.IsLoadEnd == false)
		{
			yield return 0;
		}


		if(_iChapterIndex > 0)
		{
			ShowChapter();
		}
		else
		{
			ShowScenario();
		}
	}


	void ShowChapter()
	{
		// Chained tweens on X scale: open 0 to 1 in 0.25 s, hold 3 s, close to 0 in 0.25 s; each
		// oncomplete calls the next method by name, and ignoretimescale keeps them running while
		// time is paused.
		iTween.ScaleTo(goChapter, iTween.Hash("x", 1, "time", 0.25f, "ignoretimescale", true,
		                                      "easetype", iTween.EaseType.easeInOutQuad, 
		                                      "oncomplete", "ShowChapterPhase2", "oncompletetarget", this.gameObject));
	}


	void ShowChapterPhase2()
	{
		// Tween to the same value acts only as a 3 s timer.
		iTween.ScaleTo(goChapter, iTween.Hash("x", 1, "time", 3f, "ignoretimescale", true,
		                                      "easetype", iTween.EaseType.easeInOutQuad, 
		                                      "oncomplete", "ShowChapterPhase3", "oncompletetarget", this.gameObject));
	}


	void ShowChapterPhase3()
	{
		iTween.ScaleTo(goChapter, iTween.Hash("x", 0, "time", 0.25f, "ignoretimescale", true,
		                                      "easetype", iTween.EaseType.easeInOutQuad, 
		                                      "oncomplete", "ShowChapterEnd", "oncompletetarget", this.gameObject));
	}


	void ShowChapterEnd()
	{
		if(goChapter.activeSelf)
		{
			goChapter.gameObject.SetActive(false);
		}

		// A following scenario card takes over releasing the command; otherwise it is released
		// here.
		if(_iScenarioIndex > 0)
		{
			ShowScenario();
		}
		else
		{
			_advCommand.IsWait = false;
			_advCommand = null;
		}
	}


	public void ShowScenario()
	{
		// Closes the card at once without playing its BGM.
		if(skipShowScenario)
		{
			ShowScenarioEnd();
			return;
		}

		afScenario.LocalColor = new Color(1f, 1f, 1f, 0f);


		// Play BGM
		advEngine.SoundManager.Play(SoundManager.StreamType.Bgm, _bgmAssetFile, false, false);


		StartCoroutine(Co_ShowScenario());
	}

	IEnumerator Co_ShowScenario()
	{
		afScenario.LocalColor = new Color(1f, 1f, 1f, 0f);

		// Fades in over 1 s; the 6 s wait includes it, so about 5 s fully visible, then a 1 s
		// fade-out, about 7 s in all.
		iTween.ValueTo(afScenario.gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 1f, "onupdate", "OnUpdateAlpha", "onupdatetarget", this.gameObject));

		yield return new WaitForSeconds(6f);

		iTween.ValueTo(afScenario.gameObject, iTween.Hash("from", 1f, "to", 0f, "time", 1f, "onupdate", "OnUpdateAlpha", "onupdatetarget", this.gameObject));

		yield return new WaitForSeconds(1f);

		ShowScenarioEnd();
	}


	/// <summary>
	/// Receives each tweened value as the card's alpha.
	/// </summary>
	void OnUpdateAlpha(float fAlpha)
	{
		afScenario.LocalColor = new Color(1f, 1f, 1f, fAlpha);
	}


	void ShowScenarioEnd()
	{
		if(goScenario.activeSelf)
		{
			goScenario.gameObject.SetActive(false);
		}
		if(!goWindowTextBG.activeSelf)
		{
			goWindowTextBG.SetActive(true);
		}

		// Releasing IsWait lets the script continue past the command.
		_advCommand.IsWait = false;
		_advCommand = null;

		_bgmAssetFile.Unuse(this);
		_bgmAssetFile = null;
	}
}
