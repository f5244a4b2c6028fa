/*
 * Fills a confirmation popup for retrying a super boss and binds its OK and Cancel buttons to
 * methods named on a caller object. It shows the boss portrait, element colour, name, grade, level
 * and HP bar, along with the player's DP and the DP the retry costs.
 */
using UnityEngine;

public class SystemMsgRetrySuperBossMgr : MonoBehaviour {
	public UITexture    textureBossFaceIcon;
	public UISprite     spriteBossFaceBG;	
	public UILabel      labelBossName;
	public UISprite     spriteBossGrade;
	public UILabel      labelBossLevel;
	public UISlider     sliderBossHP;
	public UILabel      labelDPCount;
	public UILabel      labelMessage;
	public GameObject   goButtonOk;
	public GameObject   goButtonCancel;
	
	private P3SuperBoss _superBoss;
	
	void OnDestroy()
	{
		// Drops the reference to the portrait texture when the popup is destroyed.
		textureBossFaceIcon = null;
	}
	
	public void Init(P3SuperBoss superBoss, GameObject targetObject, string targetFuncOk, string targetFuncCancel)
	{
		_superBoss = superBoss;
		
		textureBossFaceIcon.mainTexture = Util.AddMobFaceIcon((int)_superBoss.iMonsterIndex);
		// Name, grade, level and HP are filled only when the monster table entry exists; the
		// portrait, DP and cost are set either way.
		if(null != _superBoss.tiMonster)
		{
			// UNIQ ELEMENT COLOR
			spriteBossFaceBG.color = Util.GetElementColor2((eElement)Util.Decrypt(_superBoss.tiMonster.element_type));
									
			labelBossName.text = (string)_superBoss.tiMonster.NSL_name();
			spriteBossGrade.spriteName = P3String.GetJobGradeIconFileName(_superBoss.tiDungeonSuperBoss.mob1_grade);
			labelBossLevel.text = P3String.GetLevelString((int)_superBoss.iLevel);
			
			// Both HP values are cast to int before the float division, so 300 of 1200 gives 0.25,
			// and that ratio also picks the bar colour.
			sliderBossHP.value = (float)((int)_superBoss.iHP) / ((int)_superBoss.iMaxHP);
			Util.UpdateHPColor(sliderBossHP.foregroundWidget.GetComponent<UISprite>(), sliderBossHP.value);
		}
		labelDPCount.text = P3GameMgr.Instance.iDP.ToString();
		labelMessage.text = string.Format(Util.NSL("DP {0}이 사용됩니다."), P3Constant.DEFAULT_DP_COUNT_FOR_SUPERBOSS_RETRY);
		
		if(null != goButtonOk)
			goButtonOk.GetComponent<ButtonControl>().SetButtonInfo(targetObject, targetFuncOk);
		if(goButtonCancel != null)
		{
			goButtonCancel.GetComponent<ButtonControl>().SetButtonInfo(targetObject, targetFuncCancel);
		}
	}
}
