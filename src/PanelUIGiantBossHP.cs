/*
 * Shows the giant boss HP bar, name and battle timer. InitFirst fills the bar from the boss
 * manager's three HP parts, for either the event or the regular boss, and starts a timer loop
 * every 0.2 seconds. InitHpData and GiantBossHitGage instead total the live enemy list, and the
 * latter tweens the bar from its last value to the new ratio. Taunt lines hide their text object
 * after 1.5 seconds.
 */
using System.Collections;
using UnityEngine;

public class PanelUIGiantBossHP : MonoBehaviour
{
	public UISlider m_EnemySlider;

	public UILabel m_EnemyName;

	public UILabel m_TimeLimit;

	private float MonstersMaxHP;

	private float MonstersCurHP;

	private float beforeMobHP;

	public GameObject goGiantText;

	public UILabel labelGiantSay;

	public void InitFirst()
	{
		int num = 0;
		int num2 = 0;
		if (P3GlobalDatas.currTowerType == eTowerType.EventGiant)
		{
			num = (int)P3GameMgr.Instance.eventgiantBossMgr.hp1 + (int)P3GameMgr.Instance.eventgiantBossMgr.hp2 + (int)P3GameMgr.Instance.eventgiantBossMgr.hp3;
			num2 = (int)P3GameMgr.Instance.eventgiantBossMgr.max_hp1 + (int)P3GameMgr.Instance.eventgiantBossMgr.max_hp2 + (int)P3GameMgr.Instance.eventgiantBossMgr.max_hp3;
			string levelString = P3String.GetLevelString((int)P3GameMgr.Instance.eventgiantBossMgr.level);
			string arg = P3GameMgr.Instance.eventgiantBossMgr.BossName();
			m_EnemyName.text = $"{levelString} {arg}";
		}
		else
		{
			num = (int)P3GameMgr.Instance.gaintBossMgr.hp1 + (int)P3GameMgr.Instance.gaintBossMgr.hp2 + (int)P3GameMgr.Instance.gaintBossMgr.hp3;
			num2 = (int)P3GameMgr.Instance.gaintBossMgr.max_hp1 + (int)P3GameMgr.Instance.gaintBossMgr.max_hp2 + (int)P3GameMgr.Instance.gaintBossMgr.max_hp3;
			string levelString2 = P3String.GetLevelString((int)P3GameMgr.Instance.gaintBossMgr.level);
			string arg2 = P3GameMgr.Instance.gaintBossMgr.BossName();
			m_EnemyName.text = $"{levelString2} {arg2}";
		}
		// The ratio is current parts over maximum parts; for example, (300+200+0)/(400+400+200) =
		// 0.5.
		m_EnemySlider.value = (float)num / (float)num2;
		// beforeMobHP keeps the shown value as the start point of the next tween.
		beforeMobHP = m_EnemySlider.value;
		MonstersMaxHP = num2;
		MonstersCurHP = num;
		StartCoroutine("CoProcTime");
	}

	public void InitHpData()
	{
		MonstersCurHP = 0f;
		MonstersMaxHP = 0f;
		// Both totals are recomputed from live enemies, and the ratio is clamped to 0..1.
		for (int i = 0; i < NewBattleManager.Instance.m_EnemyLiveList.Count; i++)
		{
			NewBattleBase newBattleBase = NewBattleManager.Instance.m_EnemyLiveList[i];
			MonstersMaxHP += (float)newBattleBase.maxhp;
			MonstersCurHP += (float)newBattleBase.hp;
		}
		float num = MonstersCurHP / MonstersMaxHP;
		float num2 = Mathf.Clamp(num, 0f, 1f);
		beforeMobHP = num2;
		m_EnemySlider.value = num2;
	}

	public void GiantBossHitGage()
	{
		float num = 0f;
		// Only current HP is re-summed, and the maximum from the last init is kept, so enemies
		// gone from the live list count as zero.
		MonstersCurHP = 0f;
		for (int i = 0; i < NewBattleManager.Instance.m_EnemyLiveList.Count; i++)
		{
			NewBattleBase newBattleBase = NewBattleManager.Instance.m_EnemyLiveList[i];
			MonstersCurHP += (float)newBattleBase.hp;
		}
		num = MonstersCurHP / MonstersMaxHP;
		num = Mathf.Clamp(num, 0f, 1f);
		// LeanTween calls UpdateEnemy_HP with values moving from the old ratio to the new one over
		// 0.5 seconds.
		LeanTween.value(base.gameObject, "UpdateEnemy_HP", beforeMobHP, num, 0.5f);
		beforeMobHP = num;
	}

	private void UpdateEnemy_HP(float fval)
	{
		m_EnemySlider.value = fval;
	}

	public void GiantSayIn()
	{
		labelGiantSay.text = Util.NSL("살아 돌아갈 생각을 마라!");
		// Only the hide is scheduled; the text object is shown through SetActiveGiantText.
		Invoke("HideGiantSay", 1.5f);
	}

	private void HideGiantSay()
	{
		goGiantText.SetActive(value: false);
	}

	public void GiantSayOut()
	{
		labelGiantSay.text = Util.NSL("다시 돌아올것이다!");
		Invoke("HideGiantSay", 1.5f);
	}

	public void SetActiveGiantText(bool enable)
	{
		goGiantText.SetActive(enable);
	}

	private IEnumerator CoProcTime()
	{
		while (true)
		{
			yield return new WaitForSeconds(0.2f);
			UpdateLeftTime();
		}
	}

	private void UpdateLeftTime()
	{
		if (m_TimeLimit != null)
		{
			float num = NewBattleManager.Instance.fEntertime;
			int num2 = (int)num / 60;
			int num3 = (int)num % 60;
			m_TimeLimit.text = $"{num2:D02}:{num3:D02}";
		}
	}

	private void OnDisable()
	{
		// Stops the timer loop when disabled; only InitFirst starts it again.
		StopCoroutine("CoProcTime");
	}
}
