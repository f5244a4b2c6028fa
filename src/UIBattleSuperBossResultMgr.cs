/*
 * Drives the result screen shown after a super boss or giant boss battle. Init picks the win or
 * lose layout, fills the boss panel and wires the close, exit and retry buttons to a
 * caller-supplied target object and method names. On a win, rewards from GainItems become boxes in
 * slots 1 upward of two parallel arrays: one for the opening animation and one for the
 * collected-rewards strip. In the renewal UI, ClearAnimProc and TotalDamageProc run first. A skip
 * timer in Update then moves the screen into Reward mode, where RewardUnitProc walks the boxes one
 * cursor at a time while RewardNextProc, driven by taps or the timer, jumps ahead according to
 * _iRewardStep. The older UI instead has the player open every box before the close button is
 * enabled.
 */
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class UIBattleSuperBossResultMgr : MonoBehaviour
{
	public UISizableBGMgr scriptSizableBG1;

	public UISizableBGMgr scriptSizableBG2;

	public GameObject goBossResultTitleRoot;

	public UILabel labelBossResultTitle;

	public GameObject goFXBossResultTitleBG_Win;

	public GameObject goFXBossResultTitleBG_Lose;

	public GameObject goBossInfoRoot;

	public UITexture textureBossPortrait;

	public UILabel labelBossName;

	public UISprite spriteBossElement;

	public GameObject goBossHPRoot;

	public UISlider sliderBossHP;

	public UISlider sliderRedBossHP;

	public UISprite spriteForegroundHP;

	public UILabel labelBossHP;

	public UILabel labelLeftTime;

	public GameObject goLeftTimeRoot;

	public GameObject goTotalDamageRoot;

	public UIWantedMonListObjMgr wantedMonMgr;

	public GameObject goBossResultWinRoot;

	public GameObject goSpriteClear;

	public GameObject goRewardItemListRoot;

	public UIGrid scriptUIGrid;

	public UIGrid scriptUIListGrid;

	/// <summary>
	/// Animated reward boxes indexed by reward number. Reset leaves slot 0 alone and rewards fill
	/// slots from 1, so the array length caps how many boxes get a slot. Empty slots are cloned
	/// from goBattleRewardBox000 on first use.
	/// </summary>
	public UIBattleRewardBoxMgr[] aScriptBattleRewardBoxMgr = new UIBattleRewardBoxMgr[11];

	/// <summary>
	/// Matching entries for the collected-rewards strip, filled by UpdateRewardList2 at the same
	/// indices and revealed one at a time by ItemListAni.
	/// </summary>
	public UIBattleRewardBoxMgr[] aScriptBattleRewardBoxListMgr = new UIBattleRewardBoxMgr[11];

	public GameObject goBattleRewardBox000;

	public GameObject goBattleRewardBoxList000;

	public UILabel labelNoRewardMessage;

	public GameObject goBoxMessageRoot;

	public UILabel labelBoxMessage;

	public GameObject goButtonClose;

	public UILabel labelTotalDamageWin;

	public UILabel label_play_time;

	public GameObject goBoxRewardOnlyRoot;

	public GameObject goGoldRoot;

	public UILabel labelGold;

	public UILabel label_next_message;

	public GameObject goButtonReward;

	public GameObject goReward;

	public Transform transTweenRoot;

	public GameObject goCPRoot;

	public UILabel labelCP;

	public UILabel labelCPMAX;

	public GameObject goBossResultLoseRoot;

	public UILabel labelTotalDamageLose;

	public UILabel labelCurrentSKCount;

	public GameObject goButtonExit;

	public GameObject goButtonRetry;

	public UISprite spriteRetry;

	public UILabel labelBossRetrySKCount;

	public UILabel labelBossRecovery;

	public UIBattleTip battleTipRoot;

	public GameObject goJewel;

	public UILabel labelBossRetryJewelCount;

	public GameObject goGiantBoss;

	public GameObject goGiantBossInfo;

	public UILabel labelGiantWintext;

	public UILabel labeGiantlRertyLeftTime;

	/// <summary>
	/// Pause count for the skip timer: each SkipTimerPause(true) adds one, and Update only advances
	/// the timer while this is zero or less.
	/// </summary>
	private int iIsPaused;

	/// <summary>
	/// Seconds gathered since SkipTimerOn; Update acts once this reaches 1.7 at cursor 0, or 1 at
	/// any other cursor.
	/// </summary>
	private float fDeltaTimer;

	/// <summary>
	/// Cursor recorded by SkipTimerOn; Update only fires while _iRewardCursor still equals it, so
	/// once the cursor moves on the timer stops acting until it is restarted.
	/// </summary>
	private int iSkipCursor;

	private bool bIsTimerOn;

	private eUISuperBossRewardMode _currUISuperBossRewardMode;

	private P3SuperBoss _superBoss;

	private bool _bWin;

	private GainItems _gainItems;

	private int _iTotalDamage;

	private int _iRewardItemCount;

	private int _iBoxOpenCount;

	private int _iMaxRewardCount;

	private int _iRewardCursor;

	private int _iTotalGold;

	private int _iTotalCP;

	/// <summary>
	/// Progress of the current RewardUnitProc pass: 0 starting, 1 sliding the list, 2 opening the
	/// box, 3 counting gold or CP, 4 done with the box, 5 waiting for the next tap. RewardNextProc
	/// branches on this value.
	/// </summary>
	private int _iRewardStep;

	/// <summary>
	/// Set when a tap arrives mid-animation; RewardUnitProc then writes the gold total at once
	/// instead of tweening it, and clears the flag when the box is done.
	/// </summary>
	private bool _bReservedClick;

	/// <summary>
	/// Box handled by the previous RewardUnitProc pass; ItemListAni flies its list object away
	/// before revealing the next strip entry.
	/// </summary>
	private UIBattleRewardBoxMgr backupRewardBoxMgr;

	private List<P3BattleBoxReward> _listBoxRewards = new List<P3BattleBoxReward>();

	private bool _bUpdateLeftTime = true;

	private const float kfDefaultDeltaTime = 1f;

	private Vector3 _vecDestPos = Vector3.zero;

	/// <summary>
	/// Fill fractions for the red HP bar, set in UpdateBossInfo and used by TotalDamageProc as the
	/// graph tween's start and end.
	/// </summary>
	private float start_red;

	private float end_red;

	private bool _bTest;

	public bool IsGiantMode;

	/// <summary>
	/// Win and lose layouts each have their own total damage label; _bWin must be set before this
	/// is read, as Init does before writing to it.
	/// </summary>
	public UILabel labelTotalDamage
	{
		get
		{
			if (_bWin)
			{
				return labelTotalDamageWin;
			}
			return labelTotalDamageLose;
		}
	}

	/// <summary>
	/// Attaches a reward list object prefab under each template box and links it, then hides both
	/// templates so only clones appear. The collider that receives screen taps starts disabled
	/// until UpdateAllRewards finds rewards.
	/// </summary>
	private void Awake()
	{
		GameObject gameObject = Util.AddPrefabsObject("UI/prefBattleRewardListObj", goBattleRewardBox000.transform);
		UIBattleRewardBoxMgr component = goBattleRewardBox000.GetComponent<UIBattleRewardBoxMgr>();
		component.scriptBattleListObj = gameObject.GetComponent<UIBattleRewardListObjMgr>();
		goBattleRewardBox000.SetActive(false);
		GameObject gameObject2 = Util.AddPrefabsObject("UI/prefBattleRewardListObj", goBattleRewardBoxList000.transform);
		UIBattleRewardBoxMgr component2 = goBattleRewardBoxList000.GetComponent<UIBattleRewardBoxMgr>();
		component2.scriptBattleListObj = gameObject2.GetComponent<UIBattleRewardListObjMgr>();
		goBattleRewardBoxList000.SetActive(false);
		if (base.collider != null)
		{
			base.collider.enabled = false;
		}
	}

	private void Start()
	{
	}

	/// <summary>
	/// Skip timer: once on and not paused, it advances the screen on its own after the delay, just
	/// as a tap would.
	/// </summary>
	private void Update()
	{
		if (bIsTimerOn && iIsPaused <= 0)
		{
			fDeltaTimer += Time.deltaTime;
			float num = 1f;
			if (_iRewardCursor == 0)
			{
				num = 1.7f;
			}
			if (fDeltaTimer >= num && _iRewardCursor == iSkipCursor)
			{
				// OnClickReward decides what Win or Defeat leads to. In Reward mode, time is
				// restored to normal speed before RewardNextProc, which may raise it again.
				if (_currUISuperBossRewardMode == eUISuperBossRewardMode.Win || _currUISuperBossRewardMode == eUISuperBossRewardMode.Defeat)
				{
					OnClickReward();
				}
				else if (_currUISuperBossRewardMode == eUISuperBossRewardMode.Reward)
				{
					Time.timeScale = 1f;
					RewardNextProc();
				}
			}
		}
	}

	private void OnEnable()
	{
	}

	/// <summary>
	/// Drops the portrait texture reference whenever the screen is hidden.
	/// </summary>
	private void OnDisable()
	{
		textureBossPortrait.mainTexture = null;
	}

	/// <summary>
	/// Builds a fixed sample reward set for editor testing. The account's exp is set to 50 short of
	/// the level-up requirement, and four boxes are added: 300 gold, 99 element essence and two
	/// heroes. Init uses it in place of the real rewards when the super boss test flag is on in the
	/// editor.
	/// </summary>
	public GainItems Test_OnClicked_Close()
	{
		GainItems gainItems = new GainItems();
		gainItems.super_boss_key = 9;
		gainItems.iBackupUserLevel = P3GameMgr.Instance.account.userLevel;
		gainItems.iBackupUserExp = P3GameMgr.Instance.account.tiUserLevel.require_exp_for_levelup - 150;
		gainItems.iBackupUserReqExpForLevelUp = P3GameMgr.Instance.account.tiUserLevel.require_exp_for_levelup;
		gainItems.user_exp = 100;
		P3GameMgr.Instance.account.userExp = gainItems.iBackupUserExp + gainItems.user_exp;
		P3BattleBoxReward p3BattleBoxReward = new P3BattleBoxReward();
		p3BattleBoxReward.battleRewardType = eBattleRewardType.Gold;
		p3BattleBoxReward.iBoxType = 1;
		p3BattleBoxReward.iSubType = 1;
		p3BattleBoxReward.iCount = 300;
		gainItems.listBox.Add(p3BattleBoxReward);
		p3BattleBoxReward = new P3BattleBoxReward();
		p3BattleBoxReward.battleRewardType = eBattleRewardType.Element;
		p3BattleBoxReward.iBoxType = 2;
		p3BattleBoxReward.iSubType = 2;
		p3BattleBoxReward.iCount = 99;
		gainItems.listBox.Add(p3BattleBoxReward);
		p3BattleBoxReward = new P3BattleBoxReward();
		p3BattleBoxReward.battleRewardType = eBattleRewardType.Hero;
		p3BattleBoxReward.iBoxType = 3;
		p3BattleBoxReward.iSubType = 277;
		p3BattleBoxReward.iCount = 1;
		gainItems.listBox.Add(p3BattleBoxReward);
		p3BattleBoxReward = new P3BattleBoxReward();
		p3BattleBoxReward.battleRewardType = eBattleRewardType.Hero;
		p3BattleBoxReward.iBoxType = 3;
		p3BattleBoxReward.iSubType = 278;
		p3BattleBoxReward.iCount = 1;
		gainItems.listBox.Add(p3BattleBoxReward);
		P3GlobalDatas.currTowerDungeonTableIndex = 5;
		P3SuperBoss p3SuperBoss = new P3SuperBoss();
		p3SuperBoss.SetInfo(1);
		p3SuperBoss.iHP = 0;
		return gainItems;
	}

	/// <summary>
	/// Tap handler for the screen's collider. The older UI disables the collider and starts opening
	/// all boxes automatically. The renewal UI only steps the reward sequence, and ignores taps
	/// while a reserved click is still pending.
	/// </summary>
	private void OnClick()
	{
		Debug.Log("OnClick");
		if (!NewBattleManager.Instance.CurrUIRenewal)
		{
			if (base.collider != null)
			{
				base.collider.enabled = false;
			}
			OnCheckBoxOpenEventContinue();
		}
		else
		{
			switch (_currUISuperBossRewardMode)
			{
			case eUISuperBossRewardMode.Reward:
				if (!_bReservedClick)
				{
					RewardNextProc();
				}
				break;
			}
		}
	}

	private void OnClicked_Retry()
	{
		NewBattleManager.Instance.MusicPlayerMuteOFF();
		NewBattleManager.Instance.RetrySuperBossMessageBox();
	}

	/// <summary>
	/// Both branches turn the music mute off, ask the battle manager to return to the main scene
	/// and hide this screen; giant mode uses the giant boss variant of the close call.
	/// </summary>
	private void OnClicked_Exit()
	{
		if (IsGiantMode)
		{
			Debug.Log("OnClicked_ForGiantBossExit");
			NewBattleManager.Instance.MusicPlayerMuteOFF();
			NewBattleManager.Instance.CloseEventGiantBossMessageBox_GoMainScene();
			base.gameObject.SetActive(false);
		}
		else
		{
			Debug.Log("OnClicked_Exit");
			NewBattleManager.Instance.MusicPlayerMuteOFF();
			NewBattleManager.Instance.CloseSuperBossMessageBox_GoMainScene();
			base.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Giant mode forces Win mode as long as rewards exist, so a giant boss loss (rewards cleared
	/// in Init) does nothing here. Otherwise Win switches to Reward mode, rebuilds the boxes and
	/// starts NewRewardAni after 0.1 seconds, and any other mode exits.
	/// </summary>
	public void OnClickReward()
	{
		if (IsGiantMode)
		{
			if (_gainItems == null)
			{
				return;
			}
			_currUISuperBossRewardMode = eUISuperBossRewardMode.Win;
			if (_currUISuperBossRewardMode == eUISuperBossRewardMode.Win)
			{
				HideWinRoot();
				_currUISuperBossRewardMode = eUISuperBossRewardMode.Reward;
				InitReward();
				goBoxRewardOnlyRoot.SetActive(true);
				goRewardItemListRoot.SetActive(true);
				base.Invoke("NewRewardAni", 0.1f);
			}
		}
		else if (_currUISuperBossRewardMode == eUISuperBossRewardMode.Win)
		{
			HideWinRoot();
			_currUISuperBossRewardMode = eUISuperBossRewardMode.Reward;
			InitReward();
			goBoxRewardOnlyRoot.SetActive(true);
			goRewardItemListRoot.SetActive(true);
			base.Invoke("NewRewardAni", 0.1f);
		}
		else
		{
			OnClicked_Exit();
		}
	}

	/// <summary>
	/// Sends OnClicked_Box to each visible box that can still open, and schedules another pass one
	/// second later for every box it opened. Passes stop once no box reports that it can open.
	/// </summary>
	private void OnCheckBoxOpenEventContinue()
	{
		UIBattleRewardBoxMgr[] array = aScriptBattleRewardBoxMgr;
		foreach (UIBattleRewardBoxMgr uIBattleRewardBoxMgr in array)
		{
			if (!(uIBattleRewardBoxMgr == null))
			{
				if (uIBattleRewardBoxMgr.gameObject.activeSelf)
				{
					if (uIBattleRewardBoxMgr.CanBoxOpen())
					{
						uIBattleRewardBoxMgr.gameObject.SendMessage("OnClicked_Box", SendMessageOptions.DontRequireReceiver);
						base.Invoke("OnCheckBoxOpenEventContinue", 1f);
					}
				}
			}
		}
	}

	/// <summary>
	/// Hides every reward slot from index 1 up in both arrays, leaving index 0 untouched, so boxes
	/// from a previous result do not linger when fewer rewards arrive.
	/// </summary>
	private void Reset()
	{
		int num = 1;
		int num2 = aScriptBattleRewardBoxMgr.Length;
		while (num < num2)
		{
			if (aScriptBattleRewardBoxMgr[num] != null)
			{
				aScriptBattleRewardBoxMgr[num].gameObject.SetActive(false);
			}
			num++;
		}
		int num3 = 1;
		int num4 = aScriptBattleRewardBoxListMgr.Length;
		while (num3 < num4)
		{
			if (aScriptBattleRewardBoxListMgr[num3] != null)
			{
				aScriptBattleRewardBoxListMgr[num3].gameObject.SetActive(false);
			}
			num3++;
		}
	}

	/// <summary>
	/// Sets up the screen for one result; targetObject, together with closeFunc, exitFunc and
	/// retryFunc, becomes the button callbacks. Fields are stored before UpdateBG, UpdateTitle and
	/// UpdateBossInfo read them, and in giant mode a loss clears _gainItems before
	/// UpdateRetryLeftTime picks its message.
	/// </summary>
	public void Init(P3SuperBoss superBoss, bool bWin, GainItems gainItems, int iTotalDamage, GameObject targetObject, string closeFunc, string exitFunc, string retryFunc)
	{
		Reset();
		if (NewBattleManager.Instance.IsSuperBossTest && Application.isEditor)
		{
			gainItems = Test_OnClicked_Close();
		}
		_superBoss = superBoss;
		_bWin = bWin;
		_gainItems = gainItems;
		_iTotalDamage = iTotalDamage;
		UpdateBG();
		UpdateTitle();
		UpdateBossInfo(bWin);
		if ((bool)goLeftTimeRoot)
		{
			goLeftTimeRoot.SetActive(false);
		}
		else
		{
			labelLeftTime.enabled = false;
		}
		// A non-null goGiantBoss switches on the giant boss panel. After a loss the rewards are
		// dropped, so OnClickReward and UpdateRetryLeftTime treat it as having no reward.
		if (goGiantBoss != null)
		{
			goGiantBoss.SetActive(true);
			UIGiantBossIconMgrForBattle component = goGiantBoss.GetComponent<UIGiantBossIconMgrForBattle>();
			component.IntResult();
			goGiantBossInfo.SetActive(true);
			if (!_bWin)
			{
				_gainItems = null;
			}
			UpdateRetryLeftTime();
		}
		if (_bWin)
		{
			_currUISuperBossRewardMode = eUISuperBossRewardMode.Win;
			if (!goBossResultWinRoot.activeSelf)
			{
				goBossResultWinRoot.SetActive(true);
			}
			if (goBossResultLoseRoot.activeSelf)
			{
				goBossResultLoseRoot.SetActive(false);
			}
			// The older UI hides the HP bar on a win; the renewal UI keeps it and shows the total
			// damage, which TotalDamageProc later animates.
			if (!NewBattleManager.Instance.CurrUIRenewal)
			{
				if (goBossHPRoot.activeSelf)
				{
					goBossHPRoot.SetActive(false);
				}
			}
			else
			{
				labelTotalDamage.text = Util.GetCommaString(_iTotalDamage);
			}
			goButtonClose.GetComponent<ButtonControl>().SetButtonInfo(targetObject, closeFunc);
			// The older UI lays out the boxes now. The renewal UI plays the clear animation first
			// and enlarges the box grid, with the boxes built later by OnClickReward.
			if (!NewBattleManager.Instance.CurrUIRenewal)
			{
				InitReward();
			}
			else
			{
				WinAniEffect();
				labelNoRewardMessage.gameObject.SetActive(false);
				SetRewardGrid();
			}
			if (goBoxRewardOnlyRoot.activeSelf)
			{
				goBoxRewardOnlyRoot.SetActive(false);
			}
		}
		else
		{
			_currUISuperBossRewardMode = eUISuperBossRewardMode.Defeat;
			if (goBossResultWinRoot.activeSelf)
			{
				goBossResultWinRoot.SetActive(false);
			}
			if (!goBossResultLoseRoot.activeSelf)
			{
				goBossResultLoseRoot.SetActive(true);
			}
			if (goBoxRewardOnlyRoot.activeSelf)
			{
				goBoxRewardOnlyRoot.SetActive(false);
			}
			// The constant read here is shown as the percentage of health the boss recovers before
			// the next fight.
			P3TIConstant p3TIConstant = (P3TIConstant)P3TableMgr.Instance.GetData(eTableType.Constant, 103);
			int value = p3TIConstant.value;
			labelBossRecovery.text = string.Format(Util.NSL("다음 전투시 토끼단의 체력이 {0}% 회복되어 나타납니다."), value);
			labelTotalDamage.text = Util.GetCommaString(_iTotalDamage);
			labelCurrentSKCount.text = P3GameMgr.Instance.iSuperBossSummonKey.ToString();
			labelNoRewardMessage.gameObject.SetActive(false);
			goButtonExit.GetComponent<ButtonControl>().SetButtonInfo(targetObject, exitFunc);
			// With at least one summon key, the retry button shows the key icon and the key cost
			// and hides the jewel counter. With none, it shows the jewel icon at its native sprite
			// size and the jewel cost, and shows the jewel counter.
			if ((ObscuredInt)P3GameMgr.Instance.iSuperBossSummonKey > 0)
			{
				spriteRetry.spriteName = "Icon_BossCrystal00";
				spriteRetry.width = 104;
				spriteRetry.height = 106;
				labelBossRetrySKCount.text = P3Constant.DEFAULT_SUPERBOSS_KEY_COUNT_FOR_SUMMON.ToString();
				if ((bool)goJewel)
				{
					goJewel.SetActive(false);
					labelBossRetryJewelCount.text = P3GameMgr.Instance.iJewel.ToString();
				}
			}
			else
			{
				if ((bool)goJewel)
				{
					goJewel.SetActive(true);
					labelBossRetryJewelCount.text = P3GameMgr.Instance.iJewel.ToString();
				}
				spriteRetry.spriteName = "BigIcon_Jewel";
				spriteRetry.MakePixelPerfect();
				labelBossRetrySKCount.text = P3Constant.WANTED_GO_JEWEL_COUNT.ToString();
			}
			goButtonRetry.GetComponent<ButtonControl>().SetButtonInfo(targetObject, retryFunc);
		}
	}

	/// <summary>
	/// Converts the elapsed battle time to minutes and seconds and flags the top bar as cleared;
	/// for example, 125.7 seconds truncates to 125 and shows as 02:05.
	/// </summary>
	public void SetClearTime()
	{
		float num = NewBattleManager.Instance.fEntertime;
		int num2 = (int)num / 60;
		int num3 = (int)num % 60;
		P3GlobalDatas.scriptUIBattleTop.IS_CLEAR = true;
		label_play_time.text = string.Format("{0:D02}:{1:D02}", num2, num3);
	}

	/// <summary>
	/// In the older UI, the close button stays disabled while unopened boxes remain;
	/// OnClicked_BoxOpen enables it once the open count catches up.
	/// </summary>
	private void InitReward()
	{
		UpdateAllRewards();
		if (!NewBattleManager.Instance.CurrUIRenewal)
		{
			if (_iRewardItemCount > _iBoxOpenCount)
			{
				UpdateBoxMessage(Util.NSL("상자를 모두 열어주세요"));
				goButtonClose.GetComponent<UIButton>().isEnabled = false;
			}
			else
			{
				labelBoxMessage.text = string.Empty;
				goButtonClose.GetComponent<UIButton>().isEnabled = true;
			}
		}
	}

	/// <summary>
	/// Shows the first background on a win and the second on a loss. Each is handled only when
	/// assigned, and only objects whose state differs are toggled.
	/// </summary>
	private void UpdateBG()
	{
		if (_bWin)
		{
			if (scriptSizableBG1 != null && !scriptSizableBG1.gameObject.activeSelf)
			{
				scriptSizableBG1.gameObject.SetActive(true);
			}
			if (scriptSizableBG2 != null && scriptSizableBG2.gameObject.activeSelf)
			{
				scriptSizableBG2.gameObject.SetActive(false);
			}
		}
		else
		{
			if ((bool)scriptSizableBG1 && scriptSizableBG1.gameObject.activeSelf)
			{
				scriptSizableBG1.gameObject.SetActive(false);
			}
			if ((bool)scriptSizableBG2 && !scriptSizableBG2.gameObject.activeSelf)
			{
				scriptSizableBG2.gameObject.SetActive(true);
			}
		}
	}

	private void UpdateTitle()
	{
		if (_bWin)
		{
			if (IsGiantMode)
			{
				labelBossResultTitle.text = Util.NSL("거대보스를 퇴치했습니다!");
			}
			else
			{
				labelBossResultTitle.text = Util.NSL("토끼단을 물리쳤습니다!");
			}
		}
		else
		{
			labelBossResultTitle.text = Util.NSL("모든 영웅이 쓰러졌습니다.");
		}
		goBossResultTitleRoot.transform.localScale = Vector3.zero;
		// The title pops in from zero scale after 0.2 seconds, ignoring time scale so the 6x
		// speed-up used elsewhere does not affect it.
		iTween.ScaleTo(goBossResultTitleRoot, iTween.Hash("scale", Vector3.one, "time", 0.5f, "delay", 0.2f, "ignoretimescale", true, "easetype", iTween.EaseType.easeOutBack));
	}

	/// <summary>
	/// Doubles the box grid's scale, moves it forward on z and widens cells to 350 for the renewal
	/// win layout.
	/// </summary>
	private void SetRewardGrid()
	{
		scriptUIGrid.transform.localScale = new Vector3(2f, 2f, 1f);
		scriptUIGrid.transform.localPosition = new Vector3(0f, 0f, -200f);
		scriptUIGrid.cellWidth = 350f;
	}

	/// <summary>
	/// Returns early when there is no boss or no monster table row, leaving the panel unchanged.
	/// </summary>
	private void UpdateBossInfo(bool is_win)
	{
		if (_superBoss == null)
		{
			return;
		}
		if (_superBoss.tiMonster == null)
		{
			return;
		}
		P3GlobalDatas.SetGameSpeedForMain();
		if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eSuperBoss)
		{
			wantedMonMgr.Init(_superBoss, true, null, null);
		}
		if (is_win)
		{
			Vector3 localPosition = goBossInfoRoot.transform.localPosition;
			localPosition.y = -80f;
			goBossInfoRoot.transform.localPosition = localPosition;
		}
		else if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eSuperBoss)
		{
			Vector3 localPosition2 = wantedMonMgr.transform.localPosition;
			localPosition2.y = 310f;
			wantedMonMgr.transform.localPosition = localPosition2;
		}
		spriteBossElement.spriteName = P3String.GetElementCrystalIconFileName((eElement)Util.Decrypt(_superBoss.tiMonster.element_type));
		labelBossName.text = string.Format("Lv {0} {1}", _superBoss.iLevel, _superBoss.tiMonster.NSL_name());
		float num = 0f;
		// Renewal UI: the red bar starts from the larger of the damage dealt and the boss's
		// starting HP, as a fraction of max HP, capped at 1 when damage exceeds max HP. For max HP
		// 1000, starting HP 800 and damage 300, start_red is 0.8; with 500 HP left, end_red is
		// 0.5. A win shows the starting state for TotalDamageProc to animate, while a loss shows
		// the final HP.
		if (NewBattleManager.Instance.CurrUIRenewal)
		{
			if (_iTotalDamage > _superBoss.iMaxHP)
			{
				num = 1f;
			}
			else if ((float)_iTotalDamage > P3GlobalBattleDatas._superbossbase.start_boss_hp)
			{
				num = (float)_iTotalDamage / (float)_superBoss.iMaxHP;
			}
			else
			{
				num = P3GlobalBattleDatas._superbossbase.start_boss_hp / (float)_superBoss.iMaxHP;
			}
			start_red = num;
			end_red = (float)_superBoss.iHP / (float)_superBoss.iMaxHP;
			sliderRedBossHP.value = start_red;
			if (is_win)
			{
				sliderBossHP.value = start_red;
				labelBossHP.text = string.Format("HP {0}", Util.GetCommaString((int)P3GlobalBattleDatas._superbossbase.start_boss_hp));
			}
			else
			{
				sliderBossHP.value = end_red;
				labelBossHP.text = string.Format("HP {0}", Util.GetCommaString((int)_superBoss.iHP));
			}
		}
		else
		{
			sliderBossHP.value = (float)_superBoss.iHP / (float)_superBoss.iMaxHP;
			labelBossHP.text = string.Format("HP {0}", Util.GetCommaString((int)_superBoss.iHP));
		}
		if (sliderBossHP.value == 0f)
		{
			spriteForegroundHP.color = new Color32(0, 0, 0, 0);
		}
		labelLeftTime.enabled = false;
	}

	/// <summary>
	/// Returns the box at iBoxIndex, cloning the hidden template under the same parent the first
	/// time an index is used. The clone is named with the index padded to three digits, for example
	/// BattleRewardBox_003.
	/// </summary>
	private UIBattleRewardBoxMgr GetNextUIBattleRewardBoxMgr(int iBoxIndex)
	{
		if (aScriptBattleRewardBoxMgr[iBoxIndex] == null)
		{
			GameObject gameObject = Util.AddPrefabsObject(goBattleRewardBox000, goBattleRewardBox000.transform.parent);
			gameObject.SetActive(true);
			gameObject.name = string.Format("BattleRewardBox_{0:D03}", iBoxIndex);
			aScriptBattleRewardBoxMgr[iBoxIndex] = gameObject.GetComponent<UIBattleRewardBoxMgr>();
		}
		return aScriptBattleRewardBoxMgr[iBoxIndex];
	}

	/// <summary>
	/// Works the same way as GetNextUIBattleRewardBoxMgr for the list strip, cloning
	/// goBattleRewardBoxList000 and using the same naming pattern.
	/// </summary>
	private UIBattleRewardBoxMgr GetNextUIBattleRewardBoxListMgr(int iBoxIndex)
	{
		if (aScriptBattleRewardBoxListMgr[iBoxIndex] == null)
		{
			GameObject gameObject = Util.AddPrefabsObject(goBattleRewardBoxList000, goBattleRewardBoxList000.transform.parent);
			gameObject.SetActive(true);
			gameObject.name = string.Format("BattleRewardBox_{0:D03}", iBoxIndex);
			aScriptBattleRewardBoxListMgr[iBoxIndex] = gameObject.GetComponent<UIBattleRewardBoxMgr>();
		}
		return aScriptBattleRewardBoxListMgr[iBoxIndex];
	}

	/// <summary>
	/// Builds both box sets, then enables the tap collider only when at least one reward exists and
	/// shows the no-reward message otherwise. With null _gainItems, both builders return early and
	/// the count keeps its previous value.
	/// </summary>
	private void UpdateAllRewards()
	{
		goRewardItemListRoot.SetActive(true);
		scriptUIListGrid.gameObject.SetActive(true);
		UpdateRewardList();
		UpdateRewardList2();
		if (_iRewardItemCount == 0)
		{
			if (base.collider != null)
			{
				base.collider.enabled = false;
			}
			goRewardItemListRoot.SetActive(false);
		}
		else if (base.collider != null)
		{
			base.collider.enabled = true;
		}
		if (_iRewardItemCount == 0)
		{
			labelNoRewardMessage.gameObject.SetActive(true);
		}
		else
		{
			labelNoRewardMessage.gameObject.SetActive(false);
		}
	}

	private void UpdateRewardList()
	{
		if (_gainItems == null)
		{
			return;
		}
		// Refills _listBoxRewards and recounts from zero. Null entries are skipped and take no
		// slot, so slot numbers stay consecutive from 1.
		_gainItems.GetRewardItemList(ref _listBoxRewards);
		_iRewardItemCount = 0;
		_iBoxOpenCount = 0;
		UIBattleRewardBoxMgr uIBattleRewardBoxMgr = null;
		bool flag = true;
		foreach (P3BattleBoxReward _listBoxReward in _listBoxRewards)
		{
			if (_listBoxReward == null)
			{
				continue;
			}
			_iRewardItemCount++;
			uIBattleRewardBoxMgr = GetNextUIBattleRewardBoxMgr(_iRewardItemCount);
			if (uIBattleRewardBoxMgr != null)
			{
				uIBattleRewardBoxMgr.gameObject.SetActive(true);
				// Each box reports clicks back to OnClicked_BoxOpen on this object; it passes true
				// and 1 here, where the strip copies pass false and 2.
				uIBattleRewardBoxMgr.Init(_iRewardItemCount, _listBoxReward, flag, base.gameObject, "OnClicked_BoxOpen", 1);
				// Boxes already opened count toward _iBoxOpenCount, so InitReward can tell whether
				// any remain closed.
				if (_listBoxReward.bOpened)
				{
					_iBoxOpenCount++;
				}
				uIBattleRewardBoxMgr.transform.localScale = Vector3.zero;
				TweenScale tweenScale = TweenScale.Begin(uIBattleRewardBoxMgr.gameObject, 0.25f, Vector3.one);
				tweenScale.method = UITweener.Method.BounceIn;
				// Each box starts its bounce 0.05 seconds after the previous one: box 1 at 0.15 s,
				// box 3 at 0.25 s.
				tweenScale.delay = 0.1f + (float)_iRewardItemCount * 0.05f;
				tweenScale.ignoreTimeScale = true;
			}
		}
		scriptUIGrid.Reposition();
	}

	/// <summary>
	/// Builds the collected-rewards strip with the same numbering, but marks each reward as opened
	/// and hides every entry again right after setting up its tween; ItemListAni shows them one at
	/// a time. UpdateAllRewards runs UpdateRewardList first, so its opened count is taken before
	/// this pass sets the flags.
	/// </summary>
	private void UpdateRewardList2()
	{
		if (_gainItems == null)
		{
			return;
		}
		_gainItems.GetRewardItemList(ref _listBoxRewards);
		int num = 0;
		UIBattleRewardBoxMgr uIBattleRewardBoxMgr = null;
		bool flag = false;
		foreach (P3BattleBoxReward _listBoxReward in _listBoxRewards)
		{
			if (_listBoxReward != null)
			{
				num++;
				uIBattleRewardBoxMgr = GetNextUIBattleRewardBoxListMgr(num);
				if (uIBattleRewardBoxMgr != null)
				{
					uIBattleRewardBoxMgr.gameObject.SetActive(true);
					if (!_listBoxReward.bOpened)
					{
						_listBoxReward.bOpened = true;
					}
					uIBattleRewardBoxMgr.Init(num, _listBoxReward, flag, base.gameObject, "OnClicked_BoxOpen", 2);
					uIBattleRewardBoxMgr.transform.localScale = Vector3.zero;
					TweenScale tweenScale = TweenScale.Begin(uIBattleRewardBoxMgr.gameObject, 0.25f, Vector3.one);
					tweenScale.method = UITweener.Method.BounceIn;
					tweenScale.delay = 0.1f + (float)num * 0.05f;
					tweenScale.ignoreTimeScale = true;
					uIBattleRewardBoxMgr.gameObject.SetActive(false);
				}
			}
		}
		scriptUIListGrid.Reposition();
	}

	/// <summary>
	/// Callback sent by a box when it opens, carrying its reward. Hero, element and material
	/// rewards get a message naming the box and its contents; other types show placeholder text.
	/// </summary>
	private void OnClicked_BoxOpen(P3BattleBoxReward boxReward)
	{
		_iBoxOpenCount++;
		switch (boxReward.battleRewardType)
		{
		case eBattleRewardType.Hero:
		{
			P3TICharacter p3TICharacter = (P3TICharacter)P3TableMgr.Instance.GetData(eTableType.Character, boxReward.iSubType);
			if (p3TICharacter != null)
			{
				UpdateBoxMessage(string.Format(Util.NSL("{0} 열어서 {1} 습득했습니다."), Util.JOSA(P3String.GetBoxNameString(boxReward.iBoxType), "을", true), Util.JOSA(p3TICharacter.NSL_name(), "을", true)));
			}
			break;
		}
		case eBattleRewardType.Element:
			UpdateBoxMessage(string.Format(Util.NSL("{0} 열어서 {1}{2} {3}개 습득했습니다."), Util.JOSA(P3String.GetBoxNameString(boxReward.iBoxType), "을", true), P3String.GetElementNameString((eElement)boxReward.iSubType), Util.NSL("의 정수를"), boxReward.iCount));
			break;
		case eBattleRewardType.Material:
			UpdateBoxMessage(string.Format(Util.NSL("{0} 열어서 {1} {2}개 습득했습니다."), Util.JOSA(P3String.GetBoxNameString(boxReward.iBoxType), "을", true), Util.JOSA(P3String.GetMaterialName((eMaterialType)boxReward.iSubType), "을", true), boxReward.iCount));
			break;
		default:
			UpdateBoxMessage("???");
			break;
		}
		// Once every reward box is open, the older UI enables close and stops taking screen taps.
		// If heroes were sent to the mailbox, the skip timer is paused while the warning is up;
		// SkipTimerPause(false) releases it.
		if (_iBoxOpenCount >= _iRewardItemCount)
		{
			if (!NewBattleManager.Instance.CurrUIRenewal)
			{
				goButtonClose.GetComponent<UIButton>().isEnabled = true;
			}
			if (!NewBattleManager.Instance.CurrUIRenewal && base.collider != null)
			{
				base.collider.enabled = false;
			}
			if (_gainItems.iPostHeroCount > 0)
			{
				SkipTimerPause(true);
				SystemMsgMgr.Instance.ShowWarnningMessage_NotEnoughHeroSlotAndSendPost();
			}
		}
	}

	/// <summary>
	/// Hides the win panel pieces so the reward sequence has the screen. The wanted-monster panel
	/// is touched only in the super boss scene, matching UpdateBossInfo.
	/// </summary>
	private void HideWinRoot()
	{
		if ((bool)goBoxRewardOnlyRoot)
		{
			goBoxRewardOnlyRoot.SetActive(false);
		}
		goBossResultTitleRoot.SetActive(false);
		goBossInfoRoot.SetActive(false);
		goSpriteClear.SetActive(false);
		goButtonClose.SetActive(false);
		if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eSuperBoss)
		{
			wantedMonMgr.gameObject.SetActive(false);
		}
		goTotalDamageRoot.SetActive(false);
	}

	/// <summary>
	/// Swaps the reward button for the reward panel. Outside giant mode, the CP counter shows the
	/// player's current CP, with a red notice when the rewards hit the CP cap.
	/// </summary>
	private void ShowRewardRoot()
	{
		goReward.SetActive(true);
		goButtonReward.SetActive(false);
		if (!IsGiantMode)
		{
			int num = (int)P3GameMgr.Instance.iCP;
			labelCPMAX.text = ((_gainItems == null || !_gainItems.is_cp_max_limit) ? string.Empty : string.Format("[c][ff0000]({0})[-][/c]", Util.NSL("에테르 조각을 더이상 획득할 수 없습니다.")));
			AddCPAni(num);
		}
		goButtonClose.SetActive(false);
		if ((bool)goBoxRewardOnlyRoot)
		{
			goBoxRewardOnlyRoot.SetActive(true);
		}
	}

	/// <summary>
	/// Shows the message and pops its root from 1.2x back to normal size.
	/// </summary>
	private void UpdateBoxMessage(string strMessage)
	{
		labelBoxMessage.text = strMessage;
		TweenScale tweenScale = TweenScale.Begin(goBoxMessageRoot, 0.3f, Vector3.one);
		tweenScale.from = new Vector3(1.2f, 1.2f, 1f);
		tweenScale.Play(true);
	}

	public void NewRewardAni()
	{
		StartCoroutine("RewardStartProc");
	}

	/// <summary>
	/// Starts the box-by-box sequence from cursor 1 with gold reset. _iMaxRewardCount is the slot
	/// array's length, not the reward count, so the cursor can reach empty or inactive slots.
	/// </summary>
	public void RewardStartProc()
	{
		_iTotalGold = 0;
		_iMaxRewardCount = aScriptBattleRewardBoxMgr.Length;
		_iRewardCursor = 1;
		_iRewardStep = 4;
		if (IsGiantMode)
		{
			goGiantBoss.SetActive(false);
			goGiantBossInfo.SetActive(false);
		}
		ShowRewardRoot();
		StartCoroutine("RewardUnitProc");
	}

	/// <summary>
	/// Advances the reward sequence on a tap or timer tick according to _iRewardStep. During steps
	/// 0 to 2, time runs six times faster and the click is reserved, so gold is set without
	/// tweening. At step 3, the running pass and its tweens are stopped, the gold label jumps to
	/// the total, and either the next box starts or the reward button appears after the last slot.
	/// Step 4 moves on at the faster speed and step 5 at normal speed.
	/// </summary>
	public void RewardNextProc()
	{
		switch (_iRewardStep)
		{
		case 0:
			Time.timeScale = 6f;
			_bReservedClick = true;
			break;
		case 1:
			Time.timeScale = 6f;
			_bReservedClick = true;
			break;
		case 2:
			Time.timeScale = 6f;
			_bReservedClick = true;
			break;
		case 3:
			StopCoroutine("RewardUnitProc");
			LeanTween.cancel(base.gameObject);
			Time.timeScale = 6f;
			AddGoldAni(_iTotalGold);
			if (_iRewardCursor < _iMaxRewardCount)
			{
				_iRewardCursor++;
				StartCoroutine("RewardUnitProc");
			}
			else
			{
				if (base.collider != null)
				{
					base.collider.enabled = false;
				}
				goButtonReward.SetActive(true);
			}
			break;
		case 4:
			Time.timeScale = 6f;
			_iRewardCursor++;
			StartCoroutine("RewardUnitProc");
			break;
		case 5:
			Time.timeScale = 1f;
			_iRewardCursor++;
			StartCoroutine("RewardUnitProc");
			break;
		}
	}

	/// <summary>
	/// Tween callback: LeanTween passes the interpolated gold, truncated here for display.
	/// </summary>
	private void AddGoldAni(float value)
	{
		labelGold.text = Util.GetGoldBoostString((int)value);
	}

	/// <summary>
	/// Displays the value against the constant maximum as current/max.
	/// </summary>
	private void AddCPAni(float value)
	{
		labelCP.text = string.Format("{0}/{1}", (int)value, P3Constant.MAX_CONVERT_POINT);
	}

	/// <summary>
	/// Tween callback during TotalDamageProc: shows the damage so far and the remaining starting
	/// HP, floored at 0. With starting HP 800 and a value of 1100, the label reads HP 0.
	/// </summary>
	private void TotalDamageAni(float value)
	{
		labelTotalDamage.text = Util.GetCommaString((int)value);
		int num = (int)P3GlobalBattleDatas._superbossbase.start_boss_hp - (int)value;
		if (num < 0)
		{
			num = 0;
		}
		labelBossHP.text = string.Format("HP {0}", num);
	}

	/// <summary>
	/// Tween callback for the HP bar; at or below zero the foreground is hidden, as in
	/// UpdateBossInfo.
	/// </summary>
	private void TotalDamageGraphAni(float value)
	{
		sliderBossHP.value = value;
		if (value <= 0f)
		{
			spriteForegroundHP.color = new Color32(0, 0, 0, 0);
		}
	}

	private void WinAniEffect()
	{
		goButtonClose.SetActive(false);
		goSpriteClear.SetActive(false);
		StartCoroutine("ClearAnimProc");
		Debug.Log("WinAniEffect");
	}

	/// <summary>
	/// Counts the damage up to the starting HP over 3 seconds while the bar moves from start_red to
	/// end_red, then counts the rest of the damage in a second tween. The second duration is the
	/// damage beyond starting HP as a share of max HP, times 3, capped at 1: with starting HP 800,
	/// damage 1100 and max HP 1000, it is 0.9 seconds.
	/// </summary>
	private IEnumerator TotalDamageProc()
	{
		float dt = 3f;
		float dt_2 = 0f;
		float start_hp = P3GlobalBattleDatas._superbossbase.start_boss_hp;
		if (start_hp < (float)_iTotalDamage)
		{
			dt_2 = ((float)_iTotalDamage - start_hp) / (float)_superBoss.iMaxHP * dt;
		}
		if (dt_2 >= 1f)
		{
			dt_2 = 1f;
		}
		LeanTween.value(base.gameObject, "TotalDamageAni", 0f, start_hp, dt);
		LeanTween.value(base.gameObject, "TotalDamageGraphAni", start_red, end_red, dt);
		yield return new WaitForSeconds(dt);
		if (dt_2 > 0f)
		{
			LeanTween.value(base.gameObject, "TotalDamageAni", start_hp, _iTotalDamage, dt_2);
		}
		yield return new WaitForSeconds(dt_2);
	}

	/// <summary>
	/// After one second the clear sprite punches in, and after another second the damage count
	/// runs. The close button is shown only when there are no rewards, and the skip timer starts so
	/// Update can move on to the rewards by itself.
	/// </summary>
	private IEnumerator ClearAnimProc()
	{
		Debug.Log("ClearAnimProc");
		yield return new WaitForSeconds(1f);
		goSpriteClear.SetActive(true);
		iTween.PunchScale(goSpriteClear, iTween.Hash("time", 1f, "islocal", true, "amount", new Vector3(0.2f, 0.2f, 1f)));
		yield return new WaitForSeconds(1f);
		yield return StartCoroutine("TotalDamageProc");
		if (_gainItems == null)
		{
			goButtonClose.SetActive(true);
		}
		SkipTimerOn(0);
	}

	/// <summary>
	/// Handles the box at _iRewardCursor. A slot past the array, or a null slot, ends the sequence:
	/// the strip gets its last entry and the reward button is shown. An active box first moves the
	/// previous box into the strip (from cursor 2 on), then opens itself if it can and adds its
	/// gold or shows the CP. An inactive box skips straight to the end of the pass.
	/// </summary>
	public IEnumerator RewardUnitProc()
	{
		UIBattleRewardBoxMgr scriptBattleBoxRewardMgr = (_iRewardCursor < aScriptBattleRewardBoxMgr.Length) ? aScriptBattleRewardBoxMgr[_iRewardCursor] : null;
		if (label_next_message != null)
		{
			label_next_message.enabled = false;
		}
		_iRewardStep = 0;
		if (scriptBattleBoxRewardMgr == null)
		{
			if (base.collider != null)
			{
				base.collider.enabled = false;
			}
			yield return StartCoroutine("ItemListAni");
			NewBattleManager.Instance.TestLogResult(true);
		}
		else if (scriptBattleBoxRewardMgr.gameObject.activeSelf)
		{
			if (_iRewardCursor > 1)
			{
				_iRewardStep = 1;
				yield return StartCoroutine("ItemListAni");
				// The root shifts 700 units left of where it is now, so the shifts add up across
				// boxes.
				Vector3 vec = goRewardItemListRoot.transform.localPosition;
				vec.x -= 700f;
				_vecDestPos = vec;
				float time = 0.3f;
				LeanTween.moveLocalX(goRewardItemListRoot, _vecDestPos.x, time).setEase(LeanTweenType.easeOutQuart);
				yield return new WaitForSeconds(time);
			}
			if (scriptBattleBoxRewardMgr.CanBoxOpen())
			{
				yield return new WaitForSeconds(0.6f);
				_iRewardStep = 2;
				scriptBattleBoxRewardMgr.gameObject.SendMessage("OnClicked_Box", SendMessageOptions.DontRequireReceiver);
				yield return new WaitForSeconds(0.3f);
			}
			P3BattleBoxReward reward = scriptBattleBoxRewardMgr.GetP3BattleBoxReward();
			if (reward != null)
			{
				if (reward.battleRewardType == eBattleRewardType.Gold)
				{
					if (reward.iCount > 0)
					{
						_iRewardStep = 3;
						// Gold totals accumulate across boxes. With two boxes of 300 and 200, the
						// second tweens the label from 300 to 500 over one second, unless a tap
						// has reserved the click.
						int old_gold = _iTotalGold;
						_iTotalGold += reward.iCount;
						if (!_bReservedClick)
						{
							LeanTween.value(base.gameObject, "AddGoldAni", old_gold, _iTotalGold, 1f);
							yield return new WaitForSeconds(1f);
						}
						else
						{
							AddGoldAni(_iTotalGold);
						}
					}
				}
				else if (reward.battleRewardType == eBattleRewardType.CP && reward.iCount > 0)
				{
					_iRewardStep = 3;
					int old_cp = (int)P3GameMgr.Instance.iCP - reward.iCount;
					// CP is shown as the account's current CP rather than summed per box.
					_iTotalCP = (int)P3GameMgr.Instance.iCP;
					AddCPAni(_iTotalCP);
					labelCPMAX.text = ((!_gainItems.is_cp_max_limit) ? string.Empty : string.Format("[c][ff0000]({0})[-][/c]", Util.NSL("에테르 조각을 더이상 획득할 수 없습니다.")));
				}
			}
		}
		// The box is kept for ItemListAni on the next pass, and the reserved click is cleared so
		// the next tap is handled fresh.
		backupRewardBoxMgr = scriptBattleBoxRewardMgr;
		_iRewardStep = 4;
		_bReservedClick = false;
		if (scriptBattleBoxRewardMgr == null)
		{
			Time.timeScale = 1f;
			goButtonReward.SetActive(true);
		}
		else if (label_next_message != null)
		{
			// This reads one slot past the cursor. If the cursor is the last index of the
			// 11-element array, there is no next slot and it counts as empty.
			if (_iRewardCursor + 1 >= aScriptBattleRewardBoxMgr.Length || aScriptBattleRewardBoxMgr[_iRewardCursor + 1] == null)
			{
				label_next_message.text = Util.NSL("터치하여 보상 받기");
			}
			// Waits for a tap, or for the skip timer after one second, before RewardNextProc moves
			// on at step 5.
			label_next_message.enabled = true;
			Time.timeScale = 1f;
			SkipTimerOn(_iRewardCursor);
			_iRewardStep = 5;
		}
		yield return new WaitForSeconds(0.1f);
	}

	public void OnClicked_CPHelp()
	{
		P3Item p3Item = new P3Item();
		p3Item.Set(504, 0, 1);
		P3TIItem p3TIItem = (P3TIItem)P3TableMgr.Instance.GetData(eTableType.Item, 503);
		if (p3TIItem != null)
		{
			SystemMsgMgr.Instance.ShowMessage(p3TIItem.NSL_name(), p3TIItem.NSL_description(), SystemMsgMgr.Instance.gameObject, "CloseMessage");
		}
	}

	/// <summary>
	/// Starts or restarts the skip timer, binding it to the value _iRewardCursor holds at this
	/// moment.
	/// </summary>
	private void SkipTimerOn(int reward_cursor)
	{
		bIsTimerOn = true;
		iSkipCursor = _iRewardCursor;
		fDeltaTimer = 0f;
	}

	/// <summary>
	/// Nestable pause: each true needs a matching false, and extra falses are ignored once the
	/// count is zero.
	/// </summary>
	public void SkipTimerPause(bool val)
	{
		if (val)
		{
			iIsPaused++;
		}
		else if (iIsPaused > 0)
		{
			iIsPaused--;
		}
	}

	private void SkipTimerCancel()
	{
		bIsTimerOn = false;
		fDeltaTimer = 0f;
	}

	/// <summary>
	/// Moves the previous box's list object under transTweenRoot so it can shrink and fly to
	/// (0,0,-100) over 0.3 s, then hides that box and returns the object to its old parent. It then
	/// reveals the strip entry one behind the cursor and, from cursor 3 on, shifts the strip 70
	/// units left.
	/// </summary>
	private IEnumerator ItemListAni()
	{
		if (backupRewardBoxMgr != null)
		{
			Transform trans = transTweenRoot;
			Transform backup_trans = backupRewardBoxMgr.scriptBattleListObj.transform.parent;
			backupRewardBoxMgr.scriptBattleListObj.transform.parent = trans;
			if (!backupRewardBoxMgr.scriptBattleListObj.gameObject.activeSelf)
			{
				backupRewardBoxMgr.goHeroRoot.SetActive(false);
				backupRewardBoxMgr.scriptBattleListObj.gameObject.SetActive(true);
			}
			LeanTween.scale(backupRewardBoxMgr.scriptBattleListObj.gameObject, new Vector3(0f, 0f, 0f), 0.3f).setEase(LeanTweenType.easeInQuad);
			LeanTween.moveLocal(backupRewardBoxMgr.scriptBattleListObj.gameObject, new Vector3(0f, 0f, -100f), 0.3f).setEase(LeanTweenType.linear);
			yield return new WaitForSeconds(0.3f);
			backupRewardBoxMgr.gameObject.SetActive(false);
			backupRewardBoxMgr.scriptBattleListObj.transform.parent = backup_trans;
		}
		// The entry one behind the cursor matches the box handled in the previous pass.
		UIBattleRewardBoxMgr scriptBattleRewardBoxMgr = GetNextUIBattleRewardBoxListMgr(_iRewardCursor - 1);
		if (scriptBattleRewardBoxMgr != null)
		{
			scriptBattleRewardBoxMgr.gameObject.SetActive(true);
		}
		scriptUIListGrid.Reposition();
		if (_iRewardCursor > 2)
		{
			Vector3 vec = scriptUIListGrid.transform.localPosition;
			vec.x -= 70f;
			float time = 0.3f;
			LeanTween.moveLocalX(scriptUIListGrid.gameObject, vec.x, time).setEase(LeanTweenType.easeOutQuart);
			yield return new WaitForSeconds(time);
		}
	}

	/// <summary>
	/// Giant mode: a win clears the notice. A loss, which Init turns into null rewards, shows the
	/// season reward notice and clears the retry time label.
	/// </summary>
	private void UpdateRetryLeftTime()
	{
		if (_gainItems != null)
		{
			labelGiantWintext.text = string.Empty;
		}
		else
		{
			labelGiantWintext.text = Util.NSL("보상은 시즌이 종료될 때까지 퇴치된 거대보스의 레벨에 맞춰서 지급됩니다.");
			labeGiantlRertyLeftTime.text = string.Empty;
		}
	}
}
