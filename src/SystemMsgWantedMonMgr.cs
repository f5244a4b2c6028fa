/*
 * Prepares the confirmation dialog before a wanted super boss fight. Init makes the boss the game
 * manager's current one and zeroes its damage. Outside giant-boss scenes it shows the boss in a
 * list entry, created from a prefab on first use. It then picks one of three modes. With no
 * clearable count left, it offers a search for WANTED_RESET_JEWEL_COUNT jewels. With clearable
 * count left and enough summon keys, it offers a fight for keys. Otherwise it offers a fight for
 * WANTED_GO_JEWEL_COUNT jewels. The key or jewel icon is toggled to match, and the OK and Cancel
 * buttons are wired to the target's callbacks.
 */
using UnityEngine;

public class SystemMsgWantedMonMgr : MonoBehaviour
{
	public UILabel labelTitle;
	public UIWantedMonListObjMgr scriptUIWantedMonListObjMgr;
	public GameObject goSuperBossKey;
	public UILabel labelSuperBossKeyCount;
	public GameObject goJewel;
	public UILabel labelJewelCount;
	public UILabel labelMessage;
	public GameObject goButtonOk;
	public UILabel labelButtonOk;
	public GameObject goButtonCancel;
	public UILabel labelButtonCancel;

	private P3SuperBoss _superBoss;
	
	public void Init (P3SuperBoss superBoss, GameObject targetObject, string targetFuncOk, string targetFuncCancel)
	{
		_superBoss = superBoss;
		P3GameMgr.Instance.currSuperBoss = superBoss;
		P3GameMgr.Instance.currSuperBoss.iTotalDamage = 0;

		if (P3GlobalDatas.BattleSceneType != BattleSceneDefine.cSceneType.eGiantBoss)
		{
			if (scriptUIWantedMonListObjMgr == null)
			{
				GameObject objList = Util.AddPrefabsObject("UI/prefWantedMonListObj", transform);
				// The new entry sits 76 units above the dialog centre.
				objList.transform.localPosition = new Vector3(0.0f, 76.0f, 0.0f);
				scriptUIWantedMonListObjMgr = objList.GetComponent<UIWantedMonListObjMgr>();
			}

			scriptUIWantedMonListObjMgr.Init(_superBoss, false, null, null);
			// The collider is disabled so the entry does not take taps inside this dialog.
			scriptUIWantedMonListObjMgr.collider.enabled = false;
		}

		// An iClearableCount of zero or below selects the jewel-paid search.
		if (_superBoss.iClearableCount <= 0)
		{
			if (goSuperBossKey.activeSelf == true)
			{
				goSuperBossKey.SetActive(false);
			}
			if (goJewel.activeSelf == false)
			{
				goJewel.SetActive(true);
			}
			labelTitle.text = Util.NSL("토끼단 탐색");
			labelMessage.text = string.Format(Util.NSL("보석{0}개를 사용해서 토끼단을 탐색합니다."), P3Constant.WANTED_RESET_JEWEL_COUNT);
			labelJewelCount.text = P3Constant.WANTED_RESET_JEWEL_COUNT.ToString();
			labelButtonOk.text = Util.NSL("탐색");
			labelButtonCancel.text = Util.NSL("취소");
		}
		else if (superBoss.iClearableCount > 0 && P3GameMgr.Instance.iSuperBossSummonKey >= P3Constant.DEFAULT_SUPERBOSS_KEY_COUNT_FOR_SUMMON)
		{
			if (goSuperBossKey.activeSelf == false)
			{
				goSuperBossKey.SetActive(true);
			}
			if (goJewel.activeSelf == true)
			{
				goJewel.SetActive(false);
			}
			labelTitle.text = Util.NSL("토끼단 토벌");
			labelMessage.text = string.Format(Util.NSL("추적기를 {0}개 사용해서 토끼단을 토벌합니다."), P3Constant.DEFAULT_SUPERBOSS_KEY_COUNT_FOR_SUMMON);
			labelSuperBossKeyCount.text = P3Constant.DEFAULT_SUPERBOSS_KEY_COUNT_FOR_SUMMON.ToString();
			labelButtonOk.text = Util.NSL("토벌");
			labelButtonCancel.text = Util.NSL("취소");
		}
		else
		{
			if (goSuperBossKey.activeSelf == true)
			{
				goSuperBossKey.SetActive(false);
			}
			if (goJewel.activeSelf == false)
			{
				goJewel.SetActive(true);
			}
			labelTitle.text = Util.NSL("토끼단 토벌");
			labelMessage.text = string.Format(Util.NSL("보석{0}개를 사용해서 토끼단을 토벌합니다."), P3Constant.WANTED_GO_JEWEL_COUNT);
			labelJewelCount.text = P3Constant.WANTED_GO_JEWEL_COUNT.ToString();
			labelButtonOk.text = Util.NSL("토벌");
			labelButtonCancel.text = Util.NSL("취소");
		}
		
		// Either button may be absent; a missing one is simply not wired.
		if (goButtonOk != null)
			goButtonOk.GetComponent<ButtonControl>().SetButtonInfo(targetObject, targetFuncOk);
		if (goButtonCancel != null)
			goButtonCancel.GetComponent<ButtonControl>().SetButtonInfo(targetObject, targetFuncCancel);
	}
}
