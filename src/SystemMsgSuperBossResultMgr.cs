/*
 * Shows the outcome of a super boss battle. Init hides reward boxes left from an earlier use,
 * stores the outcome, switches background, animates the title and fills in the boss details, then
 * branches. On a win it builds one reward box per non-null reward from GainItems, pops them in,
 * and keeps Close disabled until every box is opened through OnClicked_BoxOpen. On a loss it shows
 * total damage, the player's key count and the retry cost, and wires Exit and Retry. Reward box
 * widgets are cloned from a hidden template and cached by 1-based reward number.
 */
using UnityEngine;
using System.Collections.Generic;

public class SystemMsgSuperBossResultMgr : MonoBehaviour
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
	public UILabel labelBossHP;
	public UILabel labelLeftTime;

	public GameObject goBossResultWinRoot;
	public GameObject goSpriteClear;
	public GameObject goRewardItemListRoot;
	public UIGrid scriptUIGrid;
	/// <summary>
	/// Box managers indexed by reward number; Reset and GetNextUIBattleRewardBoxMgr work from index
	/// 1 upward, so slot 0 is not touched by this code.
	/// </summary>
	public UIBattleRewardBoxMgr[] aScriptBattleRewardBoxMgr = new UIBattleRewardBoxMgr[11];
	public GameObject goBattleRewardBox000;
	public UILabel labelNoRewardMessage;
	public GameObject goBoxMessageRoot;
	public UILabel labelBoxMessage;
	public GameObject goButtonClose;
	public GameObject goBossResultLoseRoot;
	public UILabel labelTotalDamage;
	public UILabel labelCurrentSKCount;

	public GameObject goButtonExit;
	public GameObject goButtonRetry;
	public UILabel labelBossRetrySKCount;

	private P3SuperBoss _superBoss;
	private bool _bWin;
	private GainItems _gainItems;
	private int _iTotalDamage;
	/// <summary>
	/// Number of non-null rewards shown on the last fill; Close is enabled once _iBoxOpenCount
	/// reaches it.
	/// </summary>
	private int _iRewardItemCount;
	/// <summary>
	/// Counts boxes already opened when listed plus each later click.
	/// </summary>
	private int _iBoxOpenCount;
	private List<P3BattleBoxReward> _listBoxRewards = new List<P3BattleBoxReward>();


	private bool _bUpdateLeftTime = true;

	void Awake ()
	{
		// The list object is attached to the template and linked to its box manager before the
		// template is hidden, so every clone starts out with its own list object already set up.
		GameObject objListTemplate = Util.AddPrefabsObject("UI/prefBattleRewardListObj", goBattleRewardBox000.transform);
		goBattleRewardBox000.GetComponent<UIBattleRewardBoxMgr>().scriptBattleListObj = objListTemplate.GetComponent<UIBattleRewardListObjMgr>();
		goBattleRewardBox000.SetActive(false);
	}

	void OnEnable ()
	{
	}

	void OnDisable ()
	{
		// Releases the portrait texture whenever the dialog is disabled.
		textureBossPortrait.mainTexture = null;
	}

	/// <summary>
	/// Builds sample GainItems with four boxes and sets account experience to 50 below the level-up
	/// requirement. For example, with a requirement of 1000 the backup exp is 850 and userExp
	/// becomes 950. It also sets the tower dungeon table index to 5.
	/// </summary>
	public void Test_OnClicked_Close ()
	{
		GainItems gainItems = new GainItems();
		gainItems.super_boss_key = 9;

		gainItems.iBackupUserLevel = (int)P3GameMgr.Instance.account.userLevel;
		gainItems.iBackupUserExp = P3GameMgr.Instance.account.tiUserLevel.require_exp_for_levelup - 150;
		gainItems.iBackupUserReqExpForLevelUp = P3GameMgr.Instance.account.tiUserLevel.require_exp_for_levelup;
		gainItems.user_exp = 100;

		P3GameMgr.Instance.account.userExp = gainItems.iBackupUserExp + gainItems.user_exp;

		P3BattleBoxReward rewardOldPotion1 = new P3BattleBoxReward();
		rewardOldPotion1.battleRewardType = eBattleRewardType.Material;
		rewardOldPotion1.iBoxType = 1;
		rewardOldPotion1.iSubType = 1;
		rewardOldPotion1.iCount = 5;

		gainItems.listBox.Add(rewardOldPotion1);


		P3BattleBoxReward rewardElement = new P3BattleBoxReward();
		rewardElement.battleRewardType = eBattleRewardType.Element;
		rewardElement.iBoxType = 2;
		rewardElement.iSubType = 2;
		rewardElement.iCount = 99;

		gainItems.listBox.Add(rewardElement);

		P3BattleBoxReward newHeroReward005 = new P3BattleBoxReward();
		newHeroReward005.battleRewardType = eBattleRewardType.Hero;
		newHeroReward005.iBoxType = 3;
		newHeroReward005.iSubType = 277;
		newHeroReward005.iCount = 1;

		gainItems.listBox.Add(newHeroReward005);


		P3BattleBoxReward newHeroReward006 = new P3BattleBoxReward();
		newHeroReward006.battleRewardType = eBattleRewardType.Hero;
		newHeroReward006.iBoxType = 3;
		newHeroReward006.iSubType = 278;
		newHeroReward006.iCount = 1;

		gainItems.listBox.Add(newHeroReward006);

		P3GlobalDatas.currTowerDungeonTableIndex = 5;
	}

	private void Reset ()
	{
		// Hides every cached box from index 1 up, so a reused dialog shows only the rewards of the
		// current Init.
		for (int i=1; i<aScriptBattleRewardBoxMgr.Length; i++)
		{
			if (aScriptBattleRewardBoxMgr[i] != null)
			{
				aScriptBattleRewardBoxMgr[i].gameObject.SetActive(false);
			}
		}
	}

	public void Init (P3SuperBoss superBoss, bool bWin, GainItems gainItems, int iTotalDamage, GameObject targetObject, string closeFunc, string exitFunc, string retryFunc)
	{
		// Reset has to come before the reward list is rebuilt, or boxes from an earlier result
		// would stay visible.
		Reset();

		_superBoss = superBoss;
		_bWin = bWin;
		_gainItems = gainItems;
		_iTotalDamage = iTotalDamage;
		UpdateBG();
		UpdateTitle();
		UpdateBossInfo();

        if ( _bWin ) {
			// 전투 승리
			if (goBossResultWinRoot.activeSelf == false)
			{
				goBossResultWinRoot.SetActive(true);
			}
			if (goBossResultLoseRoot.activeSelf == true)
			{
				goBossResultLoseRoot.SetActive(false);
			}
			if (goBossHPRoot.activeSelf == true)
			{
				goBossHPRoot.SetActive(false);
			}
			// Time left is not shown on the win panel.
			labelLeftTime.enabled = false;

			UpdateAllRewards();

			goButtonClose.GetComponent<ButtonControl>().SetButtonInfo(targetObject, closeFunc);

			// For example, 3 rewards with 1 already opened keeps Close disabled with a prompt.
			// With no rewards both counts are 0, so Close is enabled at once.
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
        else {
			// 전투 패배
			if (goBossResultWinRoot.activeSelf == true)
			{
				goBossResultWinRoot.SetActive(false);
			}
			if (goBossResultLoseRoot.activeSelf == false)
			{
				goBossResultLoseRoot.SetActive(true);
			}

			// Shows the damage passed to Init, not a value read from the boss.
			labelTotalDamage.text = _iTotalDamage.ToString();
			labelCurrentSKCount.text = P3GameMgr.Instance.iSuperBossSummonKey.ToString();
			labelBossRetrySKCount.text = P3Constant.DEFAULT_SUPERBOSS_KEY_COUNT_FOR_SUMMON.ToString();

			goButtonExit.GetComponent<ButtonControl>().SetButtonInfo(targetObject, exitFunc);
			goButtonRetry.GetComponent<ButtonControl>().SetButtonInfo(targetObject, retryFunc);
        }
	}

	private void UpdateBG ()
	{
		// Exactly one of the two backgrounds is left active: the first for a win and the second
		// for a loss.
		if (_bWin)
		{
			if (scriptSizableBG1.gameObject.activeSelf == false)
			{
				scriptSizableBG1.gameObject.SetActive(true);
			}
			if (scriptSizableBG2.gameObject.activeSelf == true)
			{
				scriptSizableBG2.gameObject.SetActive(false);
			}
		}
		else
		{
			if (scriptSizableBG1.gameObject.activeSelf == true)
			{
				scriptSizableBG1.gameObject.SetActive(false);
			}
			if (scriptSizableBG2.gameObject.activeSelf == false)
			{
				scriptSizableBG2.gameObject.SetActive(true);
			}
		}
	}
	
	private void UpdateTitle ()
	{
		if (_bWin)
		{
			labelBossResultTitle.text = Util.NSL("토끼단을 물리쳤습니다!");
		}
		else
		{
			labelBossResultTitle.text = Util.NSL("모든 영웅이 쓰러졌습니다.");
		}
		
		// The title grows from zero to full size over 0.5 s after a 0.2 s delay, ignoring time
		// scale so it plays even while the game is paused.
		goBossResultTitleRoot.transform.localScale = Vector3.zero;
		iTween.ScaleTo(goBossResultTitleRoot, iTween.Hash("scale", Vector3.one, "time", 0.5f, "delay", 0.2f, "ignoretimescale", true, "easetype", iTween.EaseType.easeOutBack));
	}

	void UpdateBossInfo ()
	{
		// Without a boss or its monster entry, the portrait, name and HP keep whatever they showed
		// before.
		if (_superBoss == null)
			return;
		if (_superBoss.tiMonster == null)
			return;

		textureBossPortrait.mainTexture = Util.AddMobFaceIcon((int)_superBoss.iMonsterIndex);
		spriteBossElement.spriteName = P3String.GetElementCrystalIconFileName((eElement)Util.Decrypt(_superBoss.tiMonster.element_type));
		labelBossName.text = _superBoss.tiMonster.NSL_name();
		sliderBossHP.value = (float)_superBoss.iHP / (float)_superBoss.iMaxHP;
		// HP text uses the comma-grouped value from Util.GetCommaString.
		labelBossHP.text = string.Format("HP {0}", Util.GetCommaString(_superBoss.iHP));
		labelLeftTime.enabled = false;
	}
	

	/// <summary>
	/// Creates boxes lazily: on first use of an index the template is cloned under the same parent,
	/// activated and named, for example index 3 becomes "BattleRewardBox_003". It is then cached
	/// for later calls.
	/// </summary>
	private UIBattleRewardBoxMgr GetNextUIBattleRewardBoxMgr (int iBoxIndex)
	{
		
		if (aScriptBattleRewardBoxMgr[iBoxIndex] == null)
		{
			GameObject objBox = Util.AddPrefabsObject(goBattleRewardBox000, goBattleRewardBox000.transform.parent);
			objBox.SetActive(true);
			objBox.name = string.Format("BattleRewardBox_{0:D03}", iBoxIndex);
			aScriptBattleRewardBoxMgr[iBoxIndex] = objBox.GetComponent<UIBattleRewardBoxMgr>();
		}
		
		return aScriptBattleRewardBoxMgr[iBoxIndex];
	}
	

	private void UpdateAllRewards ()
	{
		// The list root is switched on before filling and hidden again only when no reward was
		// counted.
		goRewardItemListRoot.SetActive(true);
		
		UpdateRewardList();
		if (_iRewardItemCount == 0)
		{
			goRewardItemListRoot.SetActive(false);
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
	
	private void UpdateRewardList ()
	{		
		// With no GainItems the counts keep their previous values.
		if (_gainItems == null)
		{
			return;
		}
		
		// Refills _listBoxRewards in place from the gained items.
		_gainItems.GetRewardItemList(ref _listBoxRewards);
		_iRewardItemCount = 0;
		_iBoxOpenCount = 0;
		
		UIBattleRewardBoxMgr mgrRewardBox = null;
		
		bool bAllOpen = true;
		foreach (P3BattleBoxReward rewardItem in _listBoxRewards)
		{
			if (rewardItem == null)
			{
				continue;
			}

			// Only non-null entries are counted, so box numbers run 1, 2, 3 without gaps even if
			// the list contains nulls.
			_iRewardItemCount++;
			mgrRewardBox = GetNextUIBattleRewardBoxMgr(_iRewardItemCount);

			if (mgrRewardBox != null)
			{
				mgrRewardBox.gameObject.SetActive(true);
				// Each box calls back by the method name "OnClicked_BoxOpen" on this object, so
				// renaming that private method breaks box opening.
				mgrRewardBox.Init(_iRewardItemCount, rewardItem, bAllOpen, gameObject, "OnClicked_BoxOpen", 1);
				
				// Boxes that arrive already opened count as opened, which can leave Close enabled
				// right after Init.
				if ( rewardItem.bOpened ) {
					_iBoxOpenCount++;
				}
				// Staggered pop-in: each box scales from zero with a 0.25 s BounceIn tween delayed
				// by 0.1 + n × 0.05 s, so box 1 starts at 0.15 s and box 4 at 0.3 s.
				mgrRewardBox.transform.localScale = Vector3.zero;
				TweenScale pooky = TweenScale.Begin(mgrRewardBox.gameObject, 0.25f, Vector3.one);
				pooky.method = UITweener.Method.BounceIn;
				pooky.delay = 0.1f + _iRewardItemCount * 0.05f;
				pooky.ignoreTimeScale = true;
			}
		}

		// The grid is laid out only after all boxes are active.
		scriptUIGrid.Reposition();
	}

	/// <summary>
	/// Called by a reward box when it is opened. It counts the opening and shows a message for the
	/// reward type. For heroes, iSubType selects the character table row, and no message appears if
	/// that row is missing. For elements and materials, iSubType is cast to the element or material
	/// type and the count is included. Any other type shows a placeholder text.
	/// </summary>
	private void OnClicked_BoxOpen (P3BattleBoxReward boxReward)
	{
		_iBoxOpenCount++;
		switch (boxReward.battleRewardType)
		{
		case eBattleRewardType.Hero:
			P3TICharacter tiCharacter = (P3TICharacter)P3TableMgr.Instance.GetData(eTableType.Character, boxReward.iSubType);
			if (tiCharacter != null)
			{
				UpdateBoxMessage(string.Format(Util.NSL("{0} 열어서 {1} 습득했습니다."), Util.JOSA(P3String.GetBoxNameString(boxReward.iBoxType), "을", true), Util.JOSA(tiCharacter.NSL_name(), "을", true)));
			}
			break;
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
		
		// 모두 열어야 한다.
		if (_iBoxOpenCount >= _iRewardItemCount)
		{
			goButtonClose.GetComponent<UIButton>().isEnabled = true;
			if (_gainItems.iPostHeroCount > 0)
			{
					SystemMsgMgr.Instance.ShowWarnningMessage_NotEnoughHeroSlotAndSendPost();
			}
		}
	}
	
	private void UpdateBoxMessage (string strMessage)
	{
		labelBoxMessage.text = strMessage;
		
		// Each new message pops the message root from 1.2 scale back to 1 over 0.3 s.
		TweenScale tweenScale = TweenScale.Begin(goBoxMessageRoot, 0.3f, Vector3.one);
		tweenScale.from = new Vector3(1.2f, 1.2f, 1.0f);
		tweenScale.Play(true);
	}
}
