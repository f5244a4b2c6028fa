/*
 * Runs the hero level-up popup. Init stores the hero, the retry flags and the callback names, and
 * UpdateContent spawns the hero animation and fills the stat rows, the retry text and the buttons.
 * Start begins a coroutine that flashes the additive background through four colours.
 * PlayHappyAnimation plays the hero's animations and grows the level-up sprite, and Update steps
 * the psLevel particles by hand while the game is paused. OnDisable gives the spawned hero back to
 * P3AniObjectMgr.
 */
using UnityEngine;
using System.Collections;
using SmoothMoves;

public class SystemMsgHeroLevelUpMgr : MonoBehaviour
{
	public UITexture textureBG_Additive;
	public UISprite spriteLevelUp;
	public ParticleSystem psLevelUp;
	
	public GameObject goHeroPosition;
	public GameObject goBAHero;
	public UILabel labelLevel;
	public ParticleSystem psLevel;
	public UILabel labelName;

	public UILabel[] aLabelStats_Prev = new UILabel[8];			// 레벨업 이전
	public UILabel[] aLabelStats_Curr = new UILabel[8];			// 레벨업 이후
	public UILabel[] aLabelStats_Change = new UILabel[8];			// 증가한 만큼

	public UILabel labelMessage;
	public UILabel labelRetryCount;
	public GameObject goButtonOkByCash;
	public GameObject goButtonOkByGold;
	public GameObject goButtonClose;
	public UILabel labelPriceOfButtonOkByCash;
	public UILabel labelPriceOfButtonOkByGold;
	public UISprite[] aGraySpriteOnAllMax;

	/// <summary>
	/// Cycled by UpdateBG every 0.1 s; the first colour shown is red, because the index is advanced
	/// before it is used.
	/// </summary>
	private Color[] aColorListForBG =
	{
		Color.black,
		new Color(1.0f, 0.0f, 0.0f, 1.0f),
		new Color(0.0f, 1.0f, 0.0f, 1.0f),
		new Color(0.0f, 0.0f, 1.0f, 1.0f)
	};

	private P3Character _character;
	private bool _isRetryHeroLevelUp = false;
	private bool _isUseCashForRetryHeroLevelUp = false;
	private GameObject _targetObject;
	private string _targetFuncOkByCash;
	private string _targetFuncOkByGold;
	private string _targetFuncClose;

	// 효과 보정 위해 추가함
	private float _lastInterval;
	private float _deltaTime;

	private int iColorListIndexForBG = 0;

	private void Awake()
	{
		// Baseline for the first paused frame, so that its delta is measured from Awake rather
		// than from zero.
		_lastInterval = Time.realtimeSinceStartup;
	}
	
	void Start()
	{
		StartCoroutine(UpdateBG());
	}
	
	void Update()
	{
		// 강제 업데이트가 필요할때
		if (Time.timeScale == 0f)
		{
			// Real-time deltas let the particles advance while scaled time is frozen: frames at
			// 10.00 s and 10.02 s simulate 0.02 s without restarting the system.
			_deltaTime = Time.realtimeSinceStartup - _lastInterval;
			_lastInterval = Time.realtimeSinceStartup;
			psLevel.Simulate(_deltaTime, true, false);
		}
	}

	private void OnDisable()
	{
		// The hero is handed back only when one was spawned and both managers still exist; the
		// field is then nulled so it is not returned twice.
		if (_character != null && goBAHero != null && P3AniObjectMgr.Exists && AnimationManager.Exists)
		{
			P3AniObjectMgr.Instance.SetAniObject(_character, goBAHero);
			goBAHero = null;
		}
	}

	IEnumerator UpdateBG()
	{
		// Stops once the component is disabled; WaitForSeconds uses scaled time, so the flashing
		// pauses while Time.timeScale is 0.
		while (enabled)
		{
			yield return new WaitForSeconds(0.1f);
			iColorListIndexForBG++;
			if ( iColorListIndexForBG >= aColorListForBG.Length)
			{
				iColorListIndexForBG = 0;
			}
			textureBG_Additive.color = aColorListForBG[iColorListIndexForBG];
		}
	}

	IEnumerator PlayHappyAnimation()
	{
		// The two end-of-frame waits let the newly spawned character pass two frames before its
		// animation starts.
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		
		if (goBAHero != null)
			goBAHero.GetComponent<BoneAnimation>().Play("idle_01");
		
		yield return new WaitForSeconds(0.3f);
		
		if (goBAHero != null)
			goBAHero.GetComponent<BoneAnimation>().Play("idle_04");
		
		psLevelUp.Play();
		
		// 스프라이트를 보이게 한다
		iTween.ScaleTo(spriteLevelUp.gameObject, iTween.Hash("scale", Vector3.one, "time", 0.25f, "ignoretimescale", true, "easetype", iTween.EaseType.easeOutBack));
	}

	public void Init(P3Character character, bool isRetryHeroLevelUp, bool isUseCashForRetryHeroLevelUp, GameObject targetObject, string targetFuncOkByCash, string targetFuncOkByGold, string targetFuncClose)
	{
		_character = character;
		_isRetryHeroLevelUp = isRetryHeroLevelUp;
		_isUseCashForRetryHeroLevelUp = isUseCashForRetryHeroLevelUp;
		_targetObject = targetObject;
		_targetFuncOkByCash = targetFuncOkByCash;
		_targetFuncOkByGold = targetFuncOkByGold;
		_targetFuncClose = targetFuncClose;
		
		UpdateContent();
	}

	private void UpdateContent()
	{
		spriteLevelUp.transform.localScale = Vector3.zero;

		labelLevel.text = _character.iLevel.ToString();
		
		// 영웅의 캐릭터를 불러온다.
		if (goBAHero != null)
		{
			// On a repeated Init, the previous hero object is handed back before a new one is
			// spawned.
			P3AniObjectMgr.Instance.SetAniObject(_character, goBAHero);
			goBAHero = null;
		}

		goBAHero = Util.AddCharacterObject(_character, goHeroPosition.transform, true, null, true);

		if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eDungeon || P3GlobalDatas.IsEventDungeon())
		{
			Transform transforms = goBAHero.GetComponentInChildren<Transform>();
			foreach (Transform transform in transforms)
			{
				goBAHero.layer = 21;
			}
		}

		StartCoroutine(PlayHappyAnimation());

		labelName.text = P3String.GetCharacterFullName(_character);

		int basis;
		int totalAmount;
		int increaseAmount;
		int diffAmount;
		// Each stat from Attack to HP indexes the label arrays by its enum value, so those values
		// have to fall within the eight label slots.
		for (int i = (int)eCombatStatType.Attack; i <= (int)eCombatStatType.HP; i++)
		{
			// Basis is the total minus aUpStatForLevelDown, so diffAmount equals that entry: a
			// total of 120 with an entry of 15 shows 105, then 120 and ▲15.
			basis = _character.GetCurrentTotalCombatStat((eCombatStatType)i) - _character.aUpStatForLevelDown[i];
			totalAmount = _character.GetCurrentTotalCombatStat((eCombatStatType)i);
			increaseAmount = (int)_character.GetStatIncreaseValueWhenLevelUp((eCombatStatType)i);
			diffAmount = totalAmount - basis;

			aLabelStats_Prev[i].text = string.Format("{0}", basis);
			// Only a positive gain gets the blue highlighted value and the arrow; zero or a drop
			// shows the plain total with an empty change label.
			if (diffAmount > 0)
			{
				aLabelStats_Curr[i].text = string.Format("[000000][0000FF]{0}[-]", totalAmount);
				aLabelStats_Change[i].text = string.Format("[000000]( [0000FF]▲{0}[-] )", diffAmount);
				aLabelStats_Change[i].color = Color.white;
			}
			else
			{
				aLabelStats_Curr[i].text = string.Format("{0}", totalAmount);
				aLabelStats_Change[i].text = string.Empty;
			}
		}

		labelMessage.text = string.Format(Util.NSL("{0}레벨이 되었습니다."), _character.iLevel);

		// The retry line and the all-max or count suffix are joined, so this branch must assign
		// the text and the next one must append to it.
		if (_isRetryHeroLevelUp)
		{
			labelRetryCount.text = Util.NSL("성장수치가 변경되었습니다.\n");
		}
		else
		{
			labelRetryCount.text = string.Empty;
		}

		if (_character.bLevelUpStatIsAllMax)
		{
			labelRetryCount.text += Util.NSL("(모든 성장수치가 최고입니다.)");
		}
		else
		{
			labelRetryCount.text += string.Format(Util.NSL("(성장변경 {0}/{1})"), _character.iLevelUpRetryCount, 5);
		}

		if (labelPriceOfButtonOkByCash != null)
			labelPriceOfButtonOkByCash.text = string.Format("x{0}", P3Constant.DEFAULT_RETRY_HERO_LEVEL_UP_JEWEL);

		if (labelPriceOfButtonOkByGold != null)
			labelPriceOfButtonOkByGold.text = string.Format("x{0}G", P3Constant.DEFAULT_RETRY_HERO_LEVEL_UP_GOLD);

		// With every growth value at its maximum, the retry buttons are greyed and their colliders
		// disabled, so only Close gets a callback.
		if (_character.bLevelUpStatIsAllMax)
		{
			foreach (UISprite a in aGraySpriteOnAllMax)
			{
				if (a != null)
				{
					a.color = Color.gray;
				}
			}

			if (goButtonOkByCash != null)
				goButtonOkByCash.collider.enabled = false;

			if (goButtonOkByGold != null)
				goButtonOkByGold.collider.enabled = false;

			goButtonClose.GetComponent<ButtonControl>().SetButtonInfo(_targetObject, _targetFuncClose);
		}
		else
		{
			if (goButtonOkByCash != null)
				goButtonOkByCash.GetComponent<ButtonControl>().SetButtonInfo(_targetObject, _targetFuncOkByCash);

			if (goButtonOkByGold != null)
				goButtonOkByGold.GetComponent<ButtonControl>().SetButtonInfo(_targetObject, _targetFuncOkByGold);

			goButtonClose.GetComponent<ButtonControl>().SetButtonInfo(_targetObject, _targetFuncClose);
		}
	}
}
