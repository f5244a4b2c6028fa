/*
 * Fills a confirmation dialog for summoning a super boss. Init makes the given boss the game
 * manager's current super boss and sets its iTotalDamage to zero. It shows the boss portrait, and
 * when a monster table entry exists it also shows name, grade, element, level and HP. It then
 * shows the player's summon key count and the fixed key cost, and points the OK and Cancel buttons
 * at callbacks named by string on the target object.
 */
using UnityEngine;

public class SystemMsgSummonSuperBossMgr : MonoBehaviour
{
	public UITexture textureBossFaceIcon;
	public UILabel labelBossName;
	public UISprite spriteBossGrade;
	public UISprite spriteBossElement;
	public UILabel labelBossLevel;
	public UISlider sliderBossHP;
	public UILabel labelSuperBossKeyCount;
	public UILabel labelMessage;
	public GameObject goButtonOk;
	public GameObject goButtonCancel;

	private P3SuperBoss _superBoss;

	void OnDestroy ()
	{
		// Drops the portrait reference when the dialog is destroyed.
		textureBossFaceIcon = null;
	}

	public void Init (P3SuperBoss superBoss, GameObject targetObject, string targetFuncOk, string targetFuncCancel)
	{
		_superBoss = superBoss;
		P3GameMgr.Instance.currSuperBoss = superBoss;
		// The damage counter is reset through the manager's current boss, so a fresh summon starts
		// counting from zero.
		P3GameMgr.Instance.currSuperBoss.iTotalDamage = 0;
		textureBossFaceIcon.mainTexture = Util.AddMobPortrait((int)_superBoss.iMonsterIndex);
		if (_superBoss.tiMonster != null)
		{
			spriteBossElement.spriteName = P3String.GetElementIconFileName((eElement)Util.Decrypt(_superBoss.tiMonster.element_type));
			labelBossName.text = _superBoss.tiMonster.NSL_name();
			spriteBossGrade.spriteName = P3String.GetJobGradeIconFileName(_superBoss.tiDungeonSuperBoss.mob1_grade);
			labelBossLevel.text = P3String.GetLevelString(_superBoss.iLevel);
			// HP is shown as a ratio, for example iHP 300 of iMaxHP 1200 gives 0.25, and the bar
			// colour then follows that value.
			sliderBossHP.value = (float)_superBoss.iHP / (float)_superBoss.iMaxHP;
			Util.UpdateHPColor(sliderBossHP.foregroundWidget.GetComponent<UISprite>(), sliderBossHP.value);
		}
		labelSuperBossKeyCount.text = P3GameMgr.Instance.iSuperBossSummonKey.ToString();
		labelMessage.text = string.Format(Util.NSL("토끼단 추적기 {0}개가 사용됩니다."), P3Constant.DEFAULT_SUPERBOSS_KEY_COUNT_FOR_SUMMON);

		// Either button may be absent; a missing one is simply not wired.
		if (goButtonOk != null)
			goButtonOk.GetComponent<ButtonControl>().SetButtonInfo(targetObject, targetFuncOk);
		if (goButtonCancel != null)
			goButtonCancel.GetComponent<ButtonControl>().SetButtonInfo(targetObject, targetFuncCancel);
	}

}
