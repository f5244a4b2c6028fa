/*
 * Runs a panel where the player picks other heroes as material to raise the level and experience
 * of the hero in P3GlobalDatas.currSelectedCharacter. Init captures that base hero, builds the
 * candidate list and shows a preview. Each selection toggle recomputes the projected level, exp,
 * stat gains and gold cost. Confirming walks a chain of message-box callbacks before Proc_Compose
 * either sends a request answered in RecvEvent or applies the preview locally. Both paths run
 * Proc_ComposeComplete's animation, then OnCompleteComposeAni removes the materials and
 * OnCompleteCompose rebuilds the panel. While open, the panel overrides the global hero sort
 * setting and restores it in OnDisable.
 */
using Assets.Handlers;
using CodeStage.AntiCheat.ObscuredTypes;
using ExitGames.Client.Photon;
using dralelor;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class UIHeroExpComposeMgr : MonoBehaviour
{
	public UIHeroInfoMgr scriptHeroInfoMgr;

	public UILabel labelCountName;

	public UILabel labelCount1;

	public UILabel labelCount2;

	public UISortButtonListMgr2 scriptSortButtonListMgr;

	public UIScrollViewInfinite scriptScrollView;

	public UILabel labelMessage;

	public UIButton scriptButton;

	public UILabel labelButtonGold;

	public MainHeroExpComposeEffectMgr scriptMainHeroExpComposeEffectMgr;

	public UILabel labelTestTotalAddExp;

	private P3NetworkMgr _networkMgr;

	private SystemMsgMgr _SMMgr;

	private PanelMainHeroMgr _scriptPanelMainHeroMgr;

	private P3Character _baseCharacter;

	/// <summary>
	/// Sort type that was active before UpdateListContents forced its own; _None means OnDisable
	/// has nothing to restore.
	/// </summary>
	private eHeroSortType _backupSortType;

	/// <summary>
	/// Total exp from all selected materials, summed with GetComposeExp in UpdateHeroExpInfo.
	/// </summary>
	private int _iAddExp;

	/// <summary>
	/// Gold cost summed per material grade in UpdateButton; forced to zero during the HeroExp
	/// tutorials. Checked against owned gold in OnClicked_ContainOverGrade3_Ok.
	/// </summary>
	private int _iNeedGold;

	/// <summary>
	/// Level row the base hero would reach after adding _iAddExp; also the gate that blocks more
	/// selections once it reaches iMaxLevel.
	/// </summary>
	private P3TILevel _tiResultLevel;

	/// <summary>
	/// Exp within _tiResultLevel after projection. Exp left over past the max level also lands
	/// here, which is how OnClicked_Ok detects exp that would be wasted.
	/// </summary>
	private int _iResultExp;

	/// <summary>
	/// Stat gains for the projected level. Offline they are added to arrCombatStats; after the
	/// animation they are also stored in aUpStatForLevelDown.
	/// </summary>
	private int _iResultAddHP;

	private int _iResultAddATT;

	private int _iResultAddDEF;

	/// <summary>
	/// Level and exp captured in Proc_Compose before any change, so the animation can start from
	/// the old values and OnCompleteComposeAni can tell whether a level-up happened.
	/// </summary>
	private int _iPrevLevel;

	private int _iPrevExp;

	/// <summary>
	/// Nonzero only after a compose that hit the reward branch; OnCompleteCompose shows the reward
	/// message and then resets it to zero.
	/// </summary>
	private int _iHeroMaxLevelRewardJewel;

	private bool _bFirstMaxLevel;

	/// <summary>
	/// Candidates shown in the scroll view; CallbackAddHeroContent indexes it by list position.
	/// </summary>
	private List<P3Character> _listHeros = new List<P3Character>();

	/// <summary>
	/// Upper bound on materials per compose, enforced in OnClicked_Selected and shown as the "/10"
	/// count.
	/// </summary>
	private int _iMaxSelectCount = 10;

	/// <summary>
	/// Selected materials keyed by iSN, so toggling the same hero twice removes it instead of
	/// adding a duplicate.
	/// </summary>
	private Dictionary<long, P3Character> _dicSelect = new Dictionary<long, P3Character>();

	private bool _backupDescSort = true;

	private void Awake()
	{
		this._networkMgr = P3NetworkMgr.Instance;
		this._SMMgr = SystemMsgMgr.Instance.Init(null);
	}

	private void OnEnable()
	{
		if (this._networkMgr != null)
		{
			// Registers RecvEvent for this network object type so the ReqHeroLevelUp response
			// reaches this panel; OnDisable unregisters it by passing null.
			this._networkMgr.SetNetworkObject(eNetworkObjectType.MainScene_HeroExpCompose, new P3NetworkServerResponseHandler.PacketFunc(this.RecvEvent));
		}
	}

	private void OnDisable()
	{
		if (this._networkMgr != null)
		{
			this._networkMgr.SetNetworkObject(eNetworkObjectType.MainScene_HeroExpCompose, null);
		}
		// Restores the sort type and direction saved before UpdateListContents forced slot 1 of
		// aCurrSortType, then refreshes the sort buttons so they match.
		if (this._backupSortType != eHeroSortType._None)
		{
			P3GlobalDatas.bDescSort = this._backupDescSort;
			P3GlobalDatas.aCurrSortType[1] = (int)this._backupSortType;
			this.scriptSortButtonListMgr.UpdateInfos();
			this._backupSortType = eHeroSortType._None;
		}
		this.ClearAllListContents();
		if (P3GlobalDatas.scriptUIPartyMgr != null)
		{
			P3GlobalDatas.scriptUIPartyMgr.HideHeroIcon();
		}
	}

	/// <summary>
	/// Clears the projection and the selection. The result level starts at the base hero's current
	/// level so later checks compare against a real row; it stays null if no base hero is set.
	/// </summary>
	private void Reset()
	{
		this._iAddExp = 0;
		this._iNeedGold = 0;
		this._iResultExp = 0;
		this._iResultAddHP = 0;
		this._iResultAddATT = 0;
		this._iResultAddDEF = 0;
		this._tiResultLevel = null;
		this._iPrevLevel = 0;
		this._iPrevExp = 0;
		if (this._baseCharacter != null)
		{
			this._tiResultLevel = this._baseCharacter.tiLevel;
		}
		this._dicSelect.Clear();
		this.scriptButton.isEnabled = false;
		this.scriptMainHeroExpComposeEffectMgr.gameObject.SetActive(false);
	}

	private void OnClicked_Back()
	{
	}

	private void OnClicked_Close()
	{
	}

	private void OnClicked_ClosePanel()
	{
		this._SMMgr.CloseMessage();
		P3GlobalDatas.PanelCloseAfterAction();
	}

	private void OnClicked_SortButton()
	{
		this.UpdateListContents();
	}

	private void OnClicked_CloseMessage()
	{
		this._SMMgr.CloseMessage();
	}

	private void OnClicked_ListEmptyConfirm()
	{
		// The panel is closed only when CloseMessage reports that a message was actually closed.
		bool flag = this._SMMgr.CloseMessage();
		if (!flag)
		{
			return;
		}
		P3GlobalDatas.PanelCloseAfterAction();
	}

	private void OnClicked_Cancel()
	{
		this.OnClicked_ClosePanel();
	}

	/// <summary>
	/// First step of the confirmation chain. Each step's confirm callback runs the next step, and
	/// the cancel callback only closes the message.
	/// </summary>
	private void OnClicked_Ok()
	{
		// When the preview already reaches the max level with exp left over, warn that exp will be
		// lost and continue only on confirmation.
		if (this._tiResultLevel.level >= (int)this._baseCharacter.iMaxLevel && this._iResultExp > 0)
		{
			this._SMMgr.ShowMessage(Util.NSL("영웅 성장", null), Util.NSL("영웅의 최대 레벨을 넘어갑니다.\n계속하시겠습니까?", null), base.gameObject, "OnClicked_OverExp_Ok", "OnClicked_CloseMessage");
		}
		else
		{
			this.OnClicked_OverExp_Ok();
		}
	}

	/// <summary>
	/// Second step: scans the selection and warns once if any material is grade Three or higher.
	/// </summary>
	private void OnClicked_OverExp_Ok()
	{
		this._SMMgr.CloseMessage();
		bool flag = false;
		using (Dictionary<long, P3Character>.ValueCollection.Enumerator enumerator = this._dicSelect.Values.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				P3Character current = enumerator.Current;
				if (!(current == null))
				{
					if (current.tiCharacter.grade >= eCharacterGrade.Three)
					{
						flag = true;
						break;
					}
				}
			}
		}
		if (flag)
		{
			this._SMMgr.ShowMessage(Util.NSL("영웅 성장", null), Util.NSL("3등급이상의 영웅이 포함되어 있습니다.\n계속하시겠습니까?", null), base.gameObject, "OnClicked_ContainOverGrade3_Ok", "OnClicked_CloseMessage");
		}
		else
		{
			this.OnClicked_ContainOverGrade3_Ok();
		}
	}

	/// <summary>
	/// Third step: insufficient gold ends the chain with a close-only message. Otherwise a last
	/// irreversibility confirmation leads to OnClicked_Compose_GO.
	/// </summary>
	private void OnClicked_ContainOverGrade3_Ok()
	{
		this._SMMgr.CloseMessage();
		if (this._iNeedGold > P3GameMgr.Instance.iGold)
		{
			this._SMMgr.ShowMessage(Util.NSL("영웅 성장", null), Util.NSL("골드가 부족합니다.", null), base.gameObject, "OnClicked_CloseMessage");
			return;
		}
		this._SMMgr.ShowMessage(Util.NSL("영웅 성장", null), Util.NSL("재료로 사용된 영웅은 되돌릴 수 없습니다.\n계속하시겠습니까?", null), base.gameObject, "OnClicked_Compose_GO", "OnClicked_CloseMessage");
	}

	private void OnClicked_Compose_GO()
	{
		this._SMMgr.CloseMessage();
		this.Proc_Compose(false);
	}

	/// <summary>
	/// Looks up the card for a hero serial among the scroll view's current item objects. Only cards
	/// currently in that list can be found. A match runs the card overload and then forces the
	/// check mark on.
	/// </summary>
	private void OnClicked_Selected(long iSelectedHeroSN)
	{
		UIHeroCard01Mgr uIHeroCard01Mgr = null;
		foreach (UIListItem current in this.scriptScrollView.GetObjList())
		{
			UIHeroCard01Mgr component = current.goTarget.GetComponent<UIHeroCard01Mgr>();
			if (component != null && component.GetCharacter().iSN == iSelectedHeroSN)
			{
				uIHeroCard01Mgr = component;
				break;
			}
		}
		if (uIHeroCard01Mgr != null)
		{
			this.OnClicked_Selected(uIHeroCard01Mgr);
			uIHeroCard01Mgr.UpdateCheckMark(true);
		}
	}

	/// <summary>
	/// Toggles a material. Removal is always allowed. Adding is refused when the projection is
	/// already at max level or when 10 heroes are selected; in that case the card is unchecked if
	/// needed, a message is shown, and the preview is not recomputed. For example, with 10
	/// selected, an 11th click sees Count 10 &gt;= 10 and returns.
	/// </summary>
	private void OnClicked_Selected(UIHeroCard01Mgr scriptSelectedHeroCardMgr)
	{
		P3Character character = scriptSelectedHeroCardMgr.GetCharacter();
		if (this._dicSelect.ContainsKey(character.iSN))
		{
			Debug.Log("OnClicked_Selected. Remove : " + character.iSN);
			this._dicSelect.Remove(character.iSN);
		}
		else
		{
			Debug.Log("OnClicked_Selected. Add : " + character.iSN);
			// Uses >= 0 here, so even an exact landing on max level with zero leftover blocks
			// further additions.
			if (this._tiResultLevel.level >= (int)this._baseCharacter.iMaxLevel && this._iResultExp >= 0)
			{
				if (scriptSelectedHeroCardMgr.IsChecked())
				{
					this._SMMgr.ShowMessage(Util.NSL("영웅 성장", null), Util.NSL("영웅의 최대 레벨을 넘어갑니다.\n더이상 추가할 수 없습니다.", null), base.gameObject, "OnClicked_CloseMessage");
					scriptSelectedHeroCardMgr.UpdateCheckMark(false);
				}
				return;
			}
			if (this._dicSelect.Count >= this._iMaxSelectCount)
			{
				if (scriptSelectedHeroCardMgr.IsChecked())
				{
					this._SMMgr.ShowMessage(Util.NSL("영웅 성장", null), string.Format(Util.NSL("한번에 최대 {0}명의 영웅만 사용가능합니다.", null), this._iMaxSelectCount), base.gameObject, "OnClicked_CloseMessage");
					scriptSelectedHeroCardMgr.UpdateCheckMark(false);
				}
				return;
			}
			this._dicSelect.Add(character.iSN, character);
		}
		// After a successful toggle, recompute the preview and the cost, then enable the button
		// only while something is selected.
		this.UpdateHeroExpInfo();
		this.UpdateButton();
		if (this._dicSelect.Count > 0)
		{
			this.scriptButton.isEnabled = true;
		}
		else
		{
			this.scriptButton.isEnabled = false;
		}
	}

	private void ClearAllListContents()
	{
		this.ClearHeroContents();
	}

	private void ClearHeroContents()
	{
		this.scriptScrollView.RemoveAll(new UIScrollViewInfinite.RemoveObjDelegate(this.CallbackRemoveHeroContent));
	}

	/// <summary>
	/// Fills a scroll-view item for list position iIndex. The drag component is added once so
	/// dragging a card scrolls the list. The check state comes from _dicSelect, so a reused item
	/// shows the right selection.
	/// </summary>
	private void CallbackAddHeroContent(UIListItem item, int iIndex)
	{
		P3Character character = this._listHeros[iIndex];
		GameObject goTarget = item.goTarget;
		UIDragScrollView uIDragScrollView = goTarget.GetComponent<UIDragScrollView>();
		if (uIDragScrollView == null)
		{
			uIDragScrollView = goTarget.AddComponent<UIDragScrollView>();
			uIDragScrollView.scrollView = this.scriptScrollView;
		}
		goTarget.GetComponent<UIHeroCard01Mgr>().Init(character, false, base.gameObject, "OnClicked_Selected", true, this._dicSelect.ContainsKey(character.iSN), true, true, false);
		goTarget.GetComponent<UIHeroCard01Mgr>().EnableLongPress(P3GlobalDatas.scriptMainSceneMgr.gameObject, "OnHeroIconLongPress");
		// Materials sharing the base hero's element show the x2 exp marker.
		if (this._baseCharacter.tiCharacter.element_type == character.tiCharacter.element_type)
		{
			goTarget.GetComponent<UIHeroCard01Mgr>().ShowX2Exp(true);
		}
		else
		{
			goTarget.GetComponent<UIHeroCard01Mgr>().ShowX2Exp(false);
		}
		goTarget.transform.localScale = new Vector3(0.85f, 0.85f, 1f);
	}

	/// <summary>
	/// Undoes what CallbackAddHeroContent applied: removes the drag component and restores the unit
	/// scale.
	/// </summary>
	private void CallbackRemoveHeroContent(GameObject goHeroCard)
	{
		UnityEngine.Object.DestroyImmediate(goHeroCard.GetComponent<UIDragScrollView>());
		goHeroCard.transform.localScale = Vector3.one;
	}

	private void UpdateListContents()
	{
		this.ClearAllListContents();
		// A base hero at max level gets only a message, plus an awakening hint when its awaken
		// level is below the maximum. The list was cleared above, so no cards are shown.
		if (this._baseCharacter.iLevel >= this._baseCharacter.iMaxLevel)
		{
			this.labelMessage.transform.localScale = Vector3.one;
			this.labelMessage.text = Util.NSL("더 이상 성장할 수 없습니다.", null);
			if (this._baseCharacter.iAwakenLevel < this._baseCharacter.iMaxAwakenLevel)
			{
				this.labelMessage.text += string.Format("\n({0})", Util.NSL("영웅 각성을 시도해보세요", null));
			}
			return;
		}
		if (this._baseCharacter.tiCharacter.hero_type != 1)
		{
			this.labelMessage.transform.localScale = Vector3.one;
			this.labelMessage.text = Util.NSL("성장할 수 없는 영웅입니다.", null);
			return;
		}
		// Candidates are every owned character except the base hero itself, heroes with hero_type
		// 3, and current party members.
		this._listHeros.Clear();
		using (Dictionary<string, P3Character>.ValueCollection.Enumerator enumerator = P3GameMgr.Instance.dicCharacters.Values.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				P3Character current = enumerator.Current;
				if (this._baseCharacter == null || this._baseCharacter.iSN != current.iSN)
				{
					if (current.tiCharacter.hero_type != 3)
					{
						if (!P3GameMgr.Instance.partyListMgr.IsPartyMemeber(current.iSN))
						{
							this._listHeros.Add(current);
						}
					}
				}
			}
		}
		// Unless the sort is already type 1 ascending, the user's current choice is recorded for
		// OnDisable. The sort is forced to type 1 ascending only the first time; later, a user
		// change made with the sort buttons is just recorded.
		if (P3GlobalDatas.aCurrSortType[1] != 1 || P3GlobalDatas.bDescSort)
		{
			if (this._backupSortType == eHeroSortType._None)
			{
				this._backupDescSort = P3GlobalDatas.bDescSort;
				this._backupSortType = (eHeroSortType)P3GlobalDatas.aCurrSortType[1];
				P3GlobalDatas.bDescSort = false;
				P3GlobalDatas.aCurrSortType[1] = 1;
			}
			else
			{
				this._backupDescSort = P3GlobalDatas.bDescSort;
				this._backupSortType = (eHeroSortType)P3GlobalDatas.aCurrSortType[1];
			}
		}
		this._listHeros.Sort(new Comparison<P3Character>(P3Character.Compare));
		// During the HeroExp tutorials, while that tutorial's flag is not yet set, a new character
		// built from a table index is put first in the list as the tutorial's material. HeroExp2
		// chooses the index by the base hero's element.
		if (PanelTutorialMgr.isRunning)
		{
			if (PanelTutorialMgr.currTutorialType == eTutorialType.HeroExp && P3TutorialMgr.GetTutotialTypeFlag() != eTutorialType.HeroExp)
			{
				P3Character p3Character = new P3Character();
				p3Character.SetNewInfo(69, false, false);
				this._listHeros.Insert(0, p3Character);
				PanelTutorialMgr.Instance.tempMaterialCharacter = p3Character;
				if (P3GlobalDatas.bUseServer)
				{
					PanelTutorialMgr.Instance.tempMaterialCharacter.iSN = 0L;
				}
			}
			else if (PanelTutorialMgr.currTutorialType == eTutorialType.HeroExp2 && P3TutorialMgr.GetTutotialTypeFlag() != eTutorialType.HeroExp2)
			{
				int iHeroTableIndex;
				switch ((eElement)(int)this._baseCharacter.tiCharacter.element_type)
				{
				case eElement.Fire:
					iHeroTableIndex = 250;
					break;
				case eElement.Water:
					iHeroTableIndex = 255;
					break;
				case eElement.Land:
					iHeroTableIndex = 260;
					break;
				case eElement.Wind:
					iHeroTableIndex = 265;
					break;
				case eElement.Dark:
					iHeroTableIndex = 270;
					break;
				case eElement.Light:
					iHeroTableIndex = 275;
					break;
				default:
					iHeroTableIndex = 250;
					break;
				}
				P3Character p3Character2 = new P3Character();
				p3Character2.SetNewInfo(iHeroTableIndex, false, false);
				this._listHeros.Insert(0, p3Character2);
				PanelTutorialMgr.Instance.tempMaterialCharacter = p3Character2;
				if (P3GlobalDatas.bUseServer)
				{
					PanelTutorialMgr.Instance.tempMaterialCharacter.iSN = 0L;
				}
			}
		}
		// Rebuilds the infinite scroll view with the new count and scrolls back to the top.
		this.scriptScrollView.Init(this._listHeros.Count, P3PrefabMemoryPoolMgr.ePrefabType.HeroCard, new UIScrollViewInfinite.ChangeIndexDelegate(this.CallbackAddHeroContent));
		this.scriptScrollView.ResetPosition();
		this.scriptScrollView.verticalScrollBar.value = 0f;
		this.scriptSortButtonListMgr.UpdateInfos();
		if (this._listHeros.Count > 0)
		{
			// The message label is hidden by zero scale rather than deactivated; it is shown with
			// a message only when no candidates remain.
			this.labelMessage.transform.localScale = Vector3.zero;
		}
		else
		{
			this.labelMessage.transform.localScale = Vector3.one;
			this.labelMessage.text = Util.NSL("선택할 영웅이 없습니다.", null);
		}
	}

	/// <summary>
	/// Sums material exp, then walks level rows. Example: need 100, current exp 60, add 150. Then
	/// 150 &gt;= 40 leaves 110 at the next level with 0 exp. If that level also needs 100, 110
	/// &gt;= 100 leaves 10 at the following level. Since 10 &lt; 100, the result is two levels up
	/// with 10 exp. The loop stops at max level, and any remainder is added to exp. With no
	/// materials, the result is the current level and exp.
	/// </summary>
	private void UpdateHeroExpInfo()
	{
		this.scriptHeroInfoMgr.UpdateAllInfo();
		int num = 0;
		this._iAddExp = 0;
		using (Dictionary<long, P3Character>.ValueCollection.Enumerator enumerator = this._dicSelect.Values.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				P3Character current = enumerator.Current;
				if (!(current == null))
				{
					num = this._baseCharacter.GetComposeExp(current);
					this._iAddExp += num;
				}
			}
		}
		this._tiResultLevel = this._baseCharacter.tiLevel;
		this._iResultExp = this._baseCharacter.iExp;
		num = this._iAddExp;
		while (num > 0 && this._tiResultLevel.level != (int)this._baseCharacter.iMaxLevel)
		{
			if (num >= this._tiResultLevel.aLevelUpExpByGrade[(int)this._baseCharacter.tiCharacter.grade] - this._iResultExp)
			{
				num -= this._tiResultLevel.aLevelUpExpByGrade[(int)this._baseCharacter.tiCharacter.grade] - this._iResultExp;
				this._tiResultLevel = (P3TILevel)P3TableMgr.Instance.GetData(eTableType.Level, this._tiResultLevel.level + 1);
				this._iResultExp = 0;
			}
			else
			{
				this._iResultExp += num;
				num = 0;
			}
		}
		this._iResultExp += num;
		this._iResultAddHP = this._baseCharacter.GetStatIncreaseValueWhenLevelUp(eCombatStatType.HP, this._tiResultLevel.level);
		this._iResultAddATT = this._baseCharacter.GetStatIncreaseValueWhenLevelUp(eCombatStatType.Attack, this._tiResultLevel.level);
		this._iResultAddDEF = this._baseCharacter.GetStatIncreaseValueWhenLevelUp(eCombatStatType.Defense, this._tiResultLevel.level);
		this.labelCount1.text = this._dicSelect.Count.ToString();
		this.labelCount2.text = string.Format("/{0}", this._iMaxSelectCount);
		// When the level changes, it is shown colored with a short bounce tween to draw attention.
		if (this._tiResultLevel.level != (int)this._baseCharacter.iLevel)
		{
			this.scriptHeroInfoMgr.labelHeroLevel.text = string.Format("[0036FF][b]{0}[-]", this._tiResultLevel.level);
			TweenScale tweenScale = TweenScale.Begin(this.scriptHeroInfoMgr.labelHeroLevel.gameObject, 0.25f, Vector3.one);
			tweenScale.from = new Vector3(1.5f, 1.5f, 1f);
			tweenScale.method = UITweener.Method.BounceIn;
		}
		// Only positive gains are written; zero gains leave those labels untouched here.
		if (this._iResultAddHP > 0)
		{
			this.scriptHeroInfoMgr.aLabelAddStats[1].text = string.Format("[b](+{0})[-]", this._iResultAddHP);
		}
		if (this._iResultAddATT > 0)
		{
			this.scriptHeroInfoMgr.aLabelAddStats[2].text = string.Format("[b](+{0})[-]", this._iResultAddATT);
		}
		if (this._iResultAddDEF > 0)
		{
			this.scriptHeroInfoMgr.aLabelAddStats[3].text = string.Format("[b](+{0})[-]", this._iResultAddDEF);
		}
		if (this._tiResultLevel.level >= (int)this._baseCharacter.iMaxLevel)
		{
			this.scriptHeroInfoMgr.labelExp.text = "Max";
			this.scriptHeroInfoMgr.sliderExp.value = 1f;
		}
		else
		{
			// Shows result exp over the requirement for the grade, with the added exp in green,
			// and sets the slider to the fraction, for example 10/100 gives 0.1.
			if (this._iAddExp > 0)
			{
				this.scriptHeroInfoMgr.labelExp.text = string.Format("{0}/{1}[00FF00](+{2})[-]", this._iResultExp, this._tiResultLevel.aLevelUpExpByGrade[(int)this._baseCharacter.tiCharacter.grade], this._iAddExp);
			}
			else
			{
				this.scriptHeroInfoMgr.labelExp.text = string.Format("{0}/{1}", this._iResultExp, this._tiResultLevel.aLevelUpExpByGrade[(int)this._baseCharacter.tiCharacter.grade]);
			}
			this.scriptHeroInfoMgr.sliderExp.value = (float)this._iResultExp / (float)this._tiResultLevel.aLevelUpExpByGrade[(int)this._baseCharacter.tiCharacter.grade];
		}
	}

	/// <summary>
	/// Cost is one aLEVELUP_GOLD_GRADE entry per material, indexed by that material's grade.
	/// </summary>
	private void UpdateButton()
	{
		this._iNeedGold = 0;
		using (Dictionary<long, P3Character>.ValueCollection.Enumerator enumerator = this._dicSelect.Values.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				P3Character current = enumerator.Current;
				if (!(current == null))
				{
					this._iNeedGold += P3Constant.aLEVELUP_GOLD_GRADE[(int)current.tiCharacter.grade];
				}
			}
		}
		if (PanelTutorialMgr.isRunning && (PanelTutorialMgr.currTutorialType == eTutorialType.HeroExp || PanelTutorialMgr.currTutorialType == eTutorialType.HeroExp2))
		{
			this._iNeedGold = 0;
		}
		// Zero is printed directly because the "#,#" format renders 0 as an empty string. Cost
		// above owned gold is shown in red, and 12500 shows as "12,500".
		if (this._iNeedGold == 0)
		{
			this.labelButtonGold.text = this._iNeedGold.ToString();
		}
		else if (this._iNeedGold > P3GameMgr.Instance.iGold)
		{
			this.labelButtonGold.text = string.Format("[c][FF0000]{0:#,#}[-][/c]", this._iNeedGold);
		}
		else
		{
			this.labelButtonGold.text = string.Format("{0:#,#}", this._iNeedGold);
		}
		this.labelTestTotalAddExp.text = string.Empty;
	}

	/// <summary>
	/// The base hero must be set before Reset and the Update calls, because they read its level row
	/// and dereference it.
	/// </summary>
	public void Init(PanelMainHeroMgr scriptPanelMainHeroMgr)
	{
		this._scriptPanelMainHeroMgr = scriptPanelMainHeroMgr;
		this._baseCharacter = P3GlobalDatas.currSelectedCharacter;
		this.scriptSortButtonListMgr.Init(eSortObjType.Hero, base.gameObject, "OnClicked_SortButton");
		this.Reset();
		this.UpdateHeroExpInfo();
		this.UpdateButton();
		this.UpdateListContents();
		this.labelCountName.text = Util.NSL("선택 :", null);
	}

	/// <summary>
	/// With the server, it sends the base hero's serial and the material serials, and the outcome
	/// arrives in RecvEvent. Offline, it applies the preview directly, including the stat gains to
	/// arrCombatStats slots 1 to 3. Gold is not deducted here; OnCompleteComposeAni does that.
	/// </summary>
	private void Proc_Compose(bool isTutorial = false)
	{
		this._iPrevLevel = this._baseCharacter.iLevel;
		this._iPrevExp = this._baseCharacter.iExp;
		if (P3GlobalDatas.bUseServer)
		{
			ArrayList arrayList = new ArrayList();
			using (Dictionary<long, P3Character>.ValueCollection.Enumerator enumerator = this._dicSelect.Values.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					P3Character current = enumerator.Current;
					arrayList.Add(current.iSN);
				}
			}
			this._networkMgr.controller.ReqHeroLevelUp(this._baseCharacter.iSN, arrayList);
		}
		else
		{
			this._baseCharacter.iLevel = this._tiResultLevel.level;
			this._baseCharacter.tiLevel = this._tiResultLevel;
			this._baseCharacter.iExp = this._iResultExp;
			this._baseCharacter.arrCombatStats[1] += this._iResultAddHP;
			this._baseCharacter.arrCombatStats[2] += this._iResultAddATT;
			this._baseCharacter.arrCombatStats[3] += this._iResultAddDEF;
			this._baseCharacter.UpdateStat();
			// Reaching level 30 grants the grade's first-time or repeat reward, records it in the
			// collection and adds the jewels locally.
			if (this._baseCharacter.iLevel == 30)
			{
				this._bFirstMaxLevel = !P3GameMgr.Instance.collectionMgr.IsReceivedMaxLevelReward(this._baseCharacter.tiCharacter.index);
				if (this._bFirstMaxLevel)
				{
					this._iHeroMaxLevelRewardJewel = P3Constant.aMAXLEVEL_REWARD_BY_GRADE[(int)this._baseCharacter.tiCharacter.grade];
				}
				else
				{
					this._iHeroMaxLevelRewardJewel = P3Constant.aMAXLEVEL_AGAIN_REWARD_BY_GRADE[(int)this._baseCharacter.tiCharacter.grade];
				}
				P3GameMgr.Instance.collectionMgr.MaxLevelRewardReceived(this._baseCharacter.tiCharacter.index, this._iHeroMaxLevelRewardJewel);
				P3GameMgr instance = P3GameMgr.Instance;
				instance.iJewel += this._iHeroMaxLevelRewardJewel;
			}
			else
			{
				this._iHeroMaxLevelRewardJewel = 0;
			}
			this.Proc_ComposeComplete();
		}
	}

	/// <summary>
	/// Shows the compose effect and blocks input; OnCompleteComposeAni is where input is unblocked.
	/// </summary>
	private void Proc_ComposeComplete()
	{
		this.scriptMainHeroExpComposeEffectMgr.gameObject.SetActive(true);
		this.ClearHeroContents();
		PanelBorderMgr.Instance.BlockInput(true);
		this.scriptMainHeroExpComposeEffectMgr.ShowHeroExpComposeAni(this.scriptHeroInfoMgr, this._baseCharacter, this._iPrevLevel, this._iPrevExp, this._iAddExp, this._dicSelect, this._listHeros, this.scriptScrollView);
	}

	/// <summary>
	/// Runs when the compose animation ends. On first use it allocates aUpStatForLevelDown with 8
	/// slots and stores the stat gains in slots 1 to 3.
	/// </summary>
	private void OnCompleteComposeAni()
	{
		this.scriptMainHeroExpComposeEffectMgr.gameObject.SetActive(false);
		if (this._baseCharacter.aUpStatForLevelDown == null)
		{
			this._baseCharacter.aUpStatForLevelDown = new int[8];
		}
		this._baseCharacter.aUpStatForLevelDown[1] = this._iResultAddHP;
		this._baseCharacter.aUpStatForLevelDown[2] = this._iResultAddATT;
		this._baseCharacter.aUpStatForLevelDown[3] = this._iResultAddDEF;
		// Under the server, RecvEvent has already set iGold from the response, so gold is only
		// refreshed; offline, the cost is subtracted first.
		if (P3GlobalDatas.bUseServer)
		{
			P3GlobalDatas.UpdateGold();
		}
		else
		{
			P3GameMgr instance = P3GameMgr.Instance;
			instance.iGold -= this._iNeedGold;
			P3GlobalDatas.UpdateGold();
		}
		// Materials are removed from the game manager and from the room before the selection is
		// cleared.
		using (Dictionary<long, P3Character>.ValueCollection.Enumerator enumerator = this._dicSelect.Values.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				P3Character current = enumerator.Current;
				P3GameMgr.Instance.RemoveCharacter(current.iSN);
				if (P3GlobalDatas.scriptPanelRoomMgr != null)
				{
					P3GlobalDatas.scriptPanelRoomMgr.RemoveRoomCharacter(current);
				}
			}
		}
		this._dicSelect.Clear();
		PanelBorderMgr.Instance.BlockInput(false);
		// A level change shows the level-up message, whose callback runs OnCompleteCompose;
		// otherwise it runs immediately.
		if (this._baseCharacter.iLevel != this._iPrevLevel)
		{
			this._SMMgr.ShowHeroLevelUpMessage(this._baseCharacter, false, false, base.gameObject, null, null, "OnCompleteCompose");
		}
		else
		{
			this.OnCompleteCompose();
		}
	}

	/// <summary>
	/// Shows any pending max-level reward, marks a running HeroExp tutorial as done and continues
	/// it, then repeats Init's refresh sequence so another compose can start from the new state.
	/// </summary>
	private void OnCompleteCompose()
	{
		this._SMMgr.CloseMessage();
		if (this._iHeroMaxLevelRewardJewel > 0)
		{
			this._SMMgr.ShowHeroMaxLevelRewardMessage(this._baseCharacter, this._bFirstMaxLevel, this._SMMgr.gameObject, "CloseMessage");
			P3GlobalDatas.UpdateJewel();
			this._iHeroMaxLevelRewardJewel = 0;
			if (P3GlobalDatas.scriptMainSceneMgr != null)
			{
				P3GlobalDatas.scriptMainSceneMgr.SendMessage("RequestNewEventCount", SendMessageOptions.DontRequireReceiver);
			}
		}
		if (PanelTutorialMgr.isRunning && PanelTutorialMgr.currTutorialType == eTutorialType.HeroExp)
		{
			P3TutorialMgr.SetTutorialTypeFlag(eTutorialType.HeroExp);
			PanelTutorialMgr.Instance.CallTutorialContinue();
		}
		else if (PanelTutorialMgr.isRunning && PanelTutorialMgr.currTutorialType == eTutorialType.HeroExp2)
		{
			P3TutorialMgr.SetTutorialTypeFlag(eTutorialType.HeroExp2);
			PanelTutorialMgr.Instance.CallTutorialContinue();
		}
		this.Reset();
		this.UpdateHeroExpInfo();
		this.UpdateButton();
		this.UpdateListContents();
		// Party displays are refreshed only when the base hero is in the party.
		if (P3GameMgr.Instance.partyListMgr.IsPartyMemeber(this._baseCharacter.iSN))
		{
			P3GlobalDatas.UpdateAllParty();
		}
		this.scriptHeroInfoMgr.PlayHeroAni("idle_01");
	}

	/// <summary>
	/// Parameter 2 carries the protocol code and parameter 1 the serialized payload; only code 28
	/// is handled, and other codes are logged.
	/// </summary>
	public void RecvEvent(OperationResponse response)
	{
		MemoryStream buffer = new MemoryStream((byte[])response.Parameters[1]);
		int num = (int)response.Parameters[2];
		if (num != 28)
		{
			Debug.Log("Error : Unknown Protocol[" + (int)response.Parameters[2] + "]");
		}
		else
		{
			ResHeroLevelUp resHeroLevelUp = P3ProtoBufSerializer.Deserialize<ResHeroLevelUp>(buffer);
			Debug.Log("RES_HERO_LEVEL_UP result =[" + resHeroLevelUp.result + "]");
			if (resHeroLevelUp.result == ResHeroLevelUp.ResultCode.NONE)
			{
				Debug.Log(string.Format("NRecv ResHeroLevelUp. HeroSN:{0}, Lv:{1}, Exp:{2}, HP:{3}, ATT:{4}, DEF:{5}, OverGrade:{6}", new object[]
				{
					resHeroLevelUp.hero_sn,
					resHeroLevelUp.level,
					resHeroLevelUp.currentExp,
					resHeroLevelUp.current_stat.hp,
					resHeroLevelUp.current_stat.attack,
					resHeroLevelUp.current_stat.defence,
					0
				}));
				// Analytics record the gold spent, then a count of consumed materials per grade,
				// looked up in _dicSelect by the serials the response returns.
				P3FlurryAnalytics.Instance.Spent(P3GameMgr.Instance.account.userLevel, "레벨업-골드", resHeroLevelUp.spendGold, 0, 0, 0, 0, 0, 0, 0);
				int iSpend_1_Star_Count = 0;
				int iSpend_2_Star_Count = 0;
				int iSpend_3_Star_Count = 0;
				int iSpend_4_Star_Count = 0;
				int iSpend_5_Star_Count = 0;
				int iSpend_6_Star_Count = 0;
				if (resHeroLevelUp.resource_hero_sn.Count > 0)
				{
					foreach (long current in resHeroLevelUp.resource_hero_sn)
					{
						P3Character p3Character = this._dicSelect[current];
						switch (p3Character.tiCharacter.grade)
						{
						case eCharacterGrade.One:
							iSpend_1_Star_Count++;
							break;
						case eCharacterGrade.Two:
							iSpend_2_Star_Count++;
							break;
						case eCharacterGrade.Three:
							iSpend_3_Star_Count++;
							break;
						case eCharacterGrade.Four:
							iSpend_4_Star_Count++;
							break;
						case eCharacterGrade.Five:
							iSpend_5_Star_Count++;
							break;
						case eCharacterGrade.Six:
							iSpend_6_Star_Count++;
							break;
						}
					}
				}
				P3FlurryAnalytics.Instance.Spent(P3GameMgr.Instance.account.userLevel, "레벨업-영웅", 0, 0, iSpend_1_Star_Count, iSpend_2_Star_Count, iSpend_3_Star_Count, iSpend_4_Star_Count, iSpend_5_Star_Count, iSpend_6_Star_Count);
				// A response for a different hero is only logged; nothing is applied and no
				// animation starts.
				if (this._baseCharacter.iSN != resHeroLevelUp.hero_sn)
				{
					Debug.Log("@@@ NRecv ResHeroLevelUp. res.hero.sn fail.");
				}
				else
				{
					// Server values replace the hero's state and the gold; the loop below only
					// logs returned material serials that were not selected.
					this._baseCharacter.NProc_LevelUp(resHeroLevelUp);
					P3GameMgr.Instance.iGold = resHeroLevelUp.currentGold;
					using (List<long>.Enumerator enumerator2 = resHeroLevelUp.resource_hero_sn.GetEnumerator())
					{
						while (enumerator2.MoveNext())
						{
							long num2 = enumerator2.Current;
							if (num2 != 0L)
							{
								if (!this._dicSelect.ContainsKey(num2))
								{
									Debug.Log("@@@ NRecv ResHeroLevelUp. res.hero.sn fail.");
								}
							}
						}
					}
					// The reward amount is still chosen locally by grade for the message, but the
					// jewel total comes from the response's current_cash.
					if (resHeroLevelUp.is_max_level)
					{
						this._bFirstMaxLevel = !P3GameMgr.Instance.collectionMgr.IsReceivedMaxLevelReward(this._baseCharacter.tiCharacter.index);
						if (this._bFirstMaxLevel)
						{
							this._iHeroMaxLevelRewardJewel = P3Constant.aMAXLEVEL_REWARD_BY_GRADE[(int)this._baseCharacter.tiCharacter.grade];
						}
						else
						{
							this._iHeroMaxLevelRewardJewel = P3Constant.aMAXLEVEL_AGAIN_REWARD_BY_GRADE[(int)this._baseCharacter.tiCharacter.grade];
						}
						P3GameMgr.Instance.collectionMgr.MaxLevelRewardReceived(this._baseCharacter.tiCharacter.index, this._iHeroMaxLevelRewardJewel);
						P3GameMgr.Instance.iJewel = resHeroLevelUp.current_cash;
					}
					else
					{
						this._iHeroMaxLevelRewardJewel = 0;
					}
					this.Proc_ComposeComplete();
				}
			}
			else
			{
				// Known failure codes map to messages; any other code shows "?".
				string strMsg = "?";
				switch (resHeroLevelUp.result)
				{
				case ResHeroLevelUp.ResultCode.ERROR:
					strMsg = Util.NSL("알려지지 않은 문제가 발생했습니다.", null);
					break;
				case ResHeroLevelUp.ResultCode.KEY_DIFFERENTERROR:
					strMsg = Util.NSL("알수없는 영웅 SN.", null);
					break;
				case ResHeroLevelUp.ResultCode.RESOURCE_NOTENOUGH:
					strMsg = Util.NSL("알수없는 재료 영웅 SN.", null);
					break;
				case ResHeroLevelUp.ResultCode.MAX_LEVEL:
					strMsg = Util.NSL("레벨이 최대입니다.", null);
					break;
				}
				P3GlobalEventMgr.Instance.ShowNetworkErrorMessage(Util.NSL("레벨업 실패", null), strMsg, false);
			}
		}
	}
}
