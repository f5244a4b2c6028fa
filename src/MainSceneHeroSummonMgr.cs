/*
 * Shows the result of a character summon. It builds either a pooled bone-animated model or a
 * texture portrait plus an info panel from the character's table data, then plays a timed reveal
 * and waits for confirmation. Init must run first: it stores the character, resets the particles
 * and the finished flag, fills the content and starts the reveal coroutine. Normal heroes use a
 * model borrowed from P3AniObjectMgr, while Exp and Joker types use the portrait texture.
 * _goRotation refers to whichever of these is spun in. Confirmation is ignored until the reveal
 * sets _bSummonAniFinished. It then shrinks the panel, returns the model and deactivates the
 * object.
 */
using UnityEngine;
using System.Collections;

public class MainSceneHeroSummonMgr : MonoBehaviour
{
	public GameObject goHeroRoot;
	public GameObject goHeroPosition;
	public UITexture textureHeroPortrait;
	public GameObject goHeroInfoRoot;
	public GameObject goGradeRoot;
	public UISprite[] aSpriteGrade = new UISprite[7];
	public UISprite spriteGrade;
	public UILabel labelName;
	// goNormalTypeRoot
	public GameObject goNormalTypeRoot;
	public UISprite spriteHeroPropensity;
	public UILabel labelHeroPropensity;
	public UISprite spriteElement;

	public GameObject goStatRoot;
	public UILabel[] aLabelStats = new UILabel[8];

	public UILabel labelExplain;
	public UISkillIconMgr[] aUISkillIconMgr = new UISkillIconMgr[3];
	public UILabel[] aLabelSkillName = new UILabel[3];
	// goEtcTypeRoot
	public GameObject goEtcTypeRoot;
	public UISprite spriteElementCrystal;
	public UILabel labelHeroExplain;

	public GameObject goButtonHeroDetail;
	public GameObject goButtonHeroNext;
	public GameObject goButtonHeroConfirm;

	public UILabel labelMessage;

	public ParticleSystem psSummon;
	public ParticleSystem psSummon2;

	/// <summary>
	/// Borrowed from P3AniObjectMgr only for Normal heroes and handed back in HeroConfirmComplete.
	/// </summary>
	GameObject _goHero;
	SmoothMoves.BoneAnimation _baHero;

	P3Character _summonedCharacter;
	/// <summary>
	/// The object that is spun and scaled during the reveal: either _goHero or the portrait's
	/// gameObject.
	/// </summary>
	GameObject _goRotation;

	/// <summary>
	/// Set only at the end of the reveal coroutine; OnClicked_HeroConfirm returns early while it is
	/// false.
	/// </summary>
	bool _bSummonAniFinished;

	void Awake()
	{
		Reset();
	}

	void Reset()
	{
		if (psSummon.gameObject.activeSelf == true)
			psSummon.gameObject.SetActive(false);
		if (psSummon2.gameObject.activeSelf == true)
			psSummon2.gameObject.SetActive(false);
		_bSummonAniFinished = false;
	}

	public void Init(P3Character summonedCharacter)
	{
		_summonedCharacter = summonedCharacter;
		Reset();
		UpdateContents();
		// Started by its name string, as Unity's string overload of StartCoroutine requires for a
		// later StopCoroutine by name.
		StartCoroutine("Co_EvoHeroSummonStart");
	}

	void UpdateContents()
	{
		// The first switch picks the visual that gets spun; the second switch below fills the info
		// panel.
		switch ((eHeroType)_summonedCharacter.tiCharacter.hero_type)
		{
			case eHeroType.Normal:
				_goHero = P3AniObjectMgr.Instance.GetAniObject(
					eAniObjectType.Player, _summonedCharacter.iJobIndex, _summonedCharacter.iSN);
				_baHero = _goHero.GetComponent<SmoothMoves.BoneAnimation>();
				_baHero.updateColors = true;
				_goHero.transform.parent = goHeroPosition.transform;
				_goHero.transform.localPosition = Vector3.zero;
				// An x scale of 0 keeps the model invisible until the reveal sets its scale to one
				// and spins it about y.
				_goHero.transform.localScale = new Vector3(0.0f, 1.0f, 1.0f);
				if (textureHeroPortrait.enabled == true)
					textureHeroPortrait.enabled = false;
				// The portrait is cleared because a Normal hero is shown through the model.
				textureHeroPortrait.mainTexture = null;
				_goRotation = _goHero;
				_goRotation.transform.localScale = new Vector3(0.0f, 1.0f, 1.0f);
				break;
			case eHeroType.Exp:
				if (textureHeroPortrait.enabled == false)
					textureHeroPortrait.enabled = true;
				textureHeroPortrait.mainTexture = Util.AddTexture_HeroType_Exp();
				textureHeroPortrait.pivot = UIWidget.Pivot.Bottom;
				textureHeroPortrait.transform.localPosition = Vector3.zero;
				textureHeroPortrait.MakePixelPerfect();
				_goRotation = textureHeroPortrait.gameObject;
				_goRotation.transform.localScale = new Vector3(0.0f, 1.0f, 1.0f);
				break;
			case eHeroType.Joker:
				if (textureHeroPortrait.enabled == false)
					textureHeroPortrait.enabled = true;
				textureHeroPortrait.mainTexture = Util.AddTexture_HeroType_Joker();
				textureHeroPortrait.pivot = UIWidget.Pivot.Bottom;
				textureHeroPortrait.transform.localPosition = Vector3.zero;
				textureHeroPortrait.MakePixelPerfect();
				_goRotation = textureHeroPortrait.gameObject;
				_goRotation.transform.localScale = new Vector3(0.0f, 1.0f, 1.0f);
				break;
		}
		int iGrade = (int)_summonedCharacter.tiCharacter.grade;
		// Star sprites 1 to 6 are shown up to the grade, and index 0 is not touched. For grade 3,
		// stars 1 to 3 show and the row's x becomes -22*(3-1) = -44, moving 22 units left per star
		// beyond the first.
		for (int i = 1; i <= 6; ++i)
			aSpriteGrade[i].gameObject.SetActive(i <= iGrade ? true : false);
		goGradeRoot.transform.localPosition = new Vector3(0f - 22f * (iGrade - 1), goGradeRoot.transform.localPosition.y, 0f);
		spriteGrade.spriteName = P3String.GetJobGradeIconFileName((int)_summonedCharacter.tiCharacter.grade);
		labelName.text = P3String.GetCharacterName(_summonedCharacter);
		switch ((eHeroType)_summonedCharacter.tiCharacter.hero_type)
		{
			case eHeroType.Normal:
				if (goNormalTypeRoot.activeSelf == false)
					goNormalTypeRoot.SetActive(true);
				if (goEtcTypeRoot.activeSelf == true)
					goEtcTypeRoot.SetActive(false);
				spriteElement.spriteName = P3String.GetCardElementIconFileName((eElement)Util.Decrypt(_summonedCharacter.tiCharacter.element_type), false);
				spriteHeroPropensity.spriteName = P3String.GetHeroPropensityIconFileName(_summonedCharacter.tiCharacter.propensity_type, false);
				labelHeroPropensity.text = P3String.GetHeroPropensityNameString(_summonedCharacter.tiCharacter.propensity_type);
				if (_summonedCharacter.tiCharacter.hero_type != (int)eHeroType.Normal)
				{
					if (goStatRoot.activeSelf == true)
						goStatRoot.SetActive(false);
				}
				else
				{
					if (goStatRoot.activeSelf == false)
						goStatRoot.SetActive(true);
					// Indices 1 to 7 are cast directly to eCombatStatType, so the label order must
					// follow that enum; slot 0 is skipped.
					for (int i = 1; i < 8; ++i)
					{
						if (aLabelStats.Length < i || aLabelStats[i] == null)
							continue;
						// Compares the total stat with the view value. For a total of 120 and a
						// view value of 100, iDiff is 20 and the label reads 120, then (+20) in
						// colour markup on a new line. A zero or negative difference shows only
						// the total.
						int iDiff = _summonedCharacter.arrTotalCombatStats[i] - _summonedCharacter.GetCombatStatForView((eCombatStatType)i);
						if (iDiff > 0)
							aLabelStats[i].text = string.Format("{0}\n([00A2E9]{1}{2}[-])",
								_summonedCharacter.arrTotalCombatStats[i], iDiff >= 0 ? "+" : "-", iDiff);
						else
							aLabelStats[i].text = _summonedCharacter.arrTotalCombatStats[i].ToString();
					}
				}
				labelExplain.text = _summonedCharacter.tiCharacter.comment;
				// Fills skill slots 1 and 2 from the matching aSkill entries; slot 0 is not used.
				for (int i = 1; i <= 2; ++i)
				{
					if (aUISkillIconMgr[i] == null)
						continue;
					aUISkillIconMgr[i].Init(i, _summonedCharacter.aSkill[i], true);
					aLabelSkillName[i].text = _summonedCharacter.aSkill[i].GetSkillName();
				}
				break;
			case eHeroType.Exp:
				if (goNormalTypeRoot.activeSelf == true)
					goNormalTypeRoot.SetActive(false);
				if (goEtcTypeRoot.activeSelf == false)
					goEtcTypeRoot.SetActive(true);
				spriteElementCrystal.spriteName =
					P3String.GetElementCrystalIconFileName((eElement)Util.Decrypt(_summonedCharacter.tiCharacter.element_type));
				// Puts exp_multiple into the localized description for Exp heroes.
				labelHeroExplain.text = string.Format(Util.NSL("과거 영웅들의 기억이 담긴 영혼.\n성장에 사용하면 경험치를 [c][FF0000]{0}배[-][/c]로 준다."), _summonedCharacter.tiCharacter.exp_multiple);
				break;
			case eHeroType.Joker:
				if (goNormalTypeRoot.activeSelf == true)
					goNormalTypeRoot.SetActive(false);
				if (goEtcTypeRoot.activeSelf == false)
					goEtcTypeRoot.SetActive(true);
				spriteElementCrystal.spriteName =
					P3String.GetElementCrystalIconFileName((eElement)Util.Decrypt(_summonedCharacter.tiCharacter.element_type));
				// The Joker text gets the element's colour code, the element's name and the grade,
				// in that order.
				labelHeroExplain.text = string.Format(Util.NSL("다른 영웅을 흉내내서 진화에 사용할 수 있다.\n대상 : {0}{1}속성, {2}등급 이하 영웅[-]"),
					Util.GetElementColorBBCode((eElement)Util.Decrypt(_summonedCharacter.tiCharacter.element_type)), P3String.GetElementNameString((eElement)Util.Decrypt(_summonedCharacter.tiCharacter.element_type)), _summonedCharacter.tiCharacter.grade);
				break;
		}
		// The info panel starts at zero scale and both buttons hidden until the reveal shows them.
		goHeroInfoRoot.transform.localScale = Vector3.zero;
		if (goButtonHeroConfirm.activeSelf == true)
			goButtonHeroConfirm.SetActive(false);
		if (goButtonHeroNext.activeSelf == true)
			goButtonHeroNext.SetActive(false);
	}

	/// <summary>
	/// Timeline: 0.5s wait, then the summon particles; 3.8s later the visual spins in with a fade;
	/// 0.1s after that the idle animation, second particles, confirm button and a 0.25s panel
	/// scale-in; then the tutorial check and the finished flag.
	/// </summary>
	IEnumerator Co_EvoHeroSummonStart()
	{
		yield return new WaitForSeconds(0.5f);
		if (psSummon.gameObject.activeSelf == false)
			psSummon.gameObject.SetActive(true);
		psSummon.Simulate(0.0f, true);
		psSummon.Play(true);
		yield return new WaitForSeconds(1.0f);
		yield return new WaitForSeconds(2.8f);

		float fTime = 1.5f;

		_goRotation.transform.localScale = Vector3.one;
		// 720 * 1.5 * 2 = 2160 degrees, which is six full turns, over 1.5s with easeOutExpo, so
		// most of the spin happens early.
		LeanTween.rotateAround(_goRotation,
			Vector3.up, 720.0f * fTime * 2.0f, fTime)
			.setEase( LeanTweenType.easeOutExpo );

		// Tweens a value from 0 to 1 over 1.2s (fTime * 0.8) and sends each step to
		// UpdateHeroAlpha on this object.
		iTween.ValueTo(_goRotation, iTween.Hash("from", 0, "to", 1, "time", fTime * 0.8f,
			 "onupdatetarget", gameObject, "onupdate", "UpdateHeroAlpha"));
		yield return new WaitForSeconds(0.1f);
		// _baHero exists only for Normal heroes, so portraits skip the animation.
		if (_baHero != null)
			_baHero.Play("idle_04");

		
		if (psSummon2.gameObject.activeSelf == false)
			psSummon2.gameObject.SetActive(true);
		if (goButtonHeroConfirm.activeSelf == false)
			goButtonHeroConfirm.SetActive(true);
		iTween.ScaleTo(goHeroInfoRoot, iTween.Hash("scale", Vector3.one, "time", 0.25f, "ignoretimescale", true,
			"easetype", iTween.EaseType.easeOutBack));
		yield return new WaitForSeconds(0.25f);
		// Only during the RecvChapterClear tutorial step is the flag recorded and the tutorial
		// resumed.
		if (PanelTutorialMgr.isRunning == true &&
		    PanelTutorialMgr.currTutorialType == eTutorialType.RecvChapterClear)
		{
			//게임 튜토리얼 진행 종료를 알림.
			P3TutorialMgr.SetTutorialTypeFlag(eTutorialType.RecvChapterClear);
			PanelTutorialMgr.Instance.CallTutorialContinue();
		}
		_bSummonAniFinished = true;
		// Hands this object and OnClicked_HeroConfirm to UIMainSceneBackMessageRegister, after the
		// flag is set so the handler will act.
		UIMainSceneBackMessageRegister.Set(gameObject, "OnClicked_HeroConfirm");
	}

	/// <summary>
	/// Forces the panel to full scale before shrinking it, so the shrink always starts from one;
	/// HeroConfirmComplete runs when the tween completes.
	/// </summary>
	void OnClicked_HeroConfirm()
	{
		if (_bSummonAniFinished == false)
			return;
		goHeroInfoRoot.transform.localScale = Vector3.one;
		iTween.ScaleTo(goHeroInfoRoot, 
			iTween.Hash("scale", Vector3.zero, "time", 0.25f, "ignoretimescale", true, "easetype", iTween.EaseType.easeInBack,
			"oncomplete", "HeroConfirmComplete", "oncompletetarget", gameObject));
	}

	/// <summary>
	/// Returns the borrowed model to P3AniObjectMgr with its character, drops all references and
	/// deactivates, so the next use needs Init again.
	/// </summary>
	void HeroConfirmComplete()
	{
		if (_goHero != null)
		{
			P3AniObjectMgr.Instance.SetAniObject(_summonedCharacter, _goHero);
			_goHero = null;
			_baHero = null;
		}
		textureHeroPortrait.mainTexture = null;
		_summonedCharacter = null;
		_goRotation = null;
		gameObject.SetActive(false);
	}
}
