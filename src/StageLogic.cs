using UnityEngine;
using System.Collections;

/// <summary>
/// Member exp.
/// </summary>
public class member_exp {
	public long sn;
	public int gain_exp;
	public int current_exp;
	public bool is_level_up;
}


/// <summary>
/// Stage logic.
/// </summary>
public class StageLogic : MonoBehaviour {

	// @ 게이지바 관련
	public GameObject GageBars;
	public GameObject[] GageBarObjs;


	// @ 스킬 이름 관련 @ 기존의 스킬 이름 관련 케릭터 머리 위에 표시 되던 오브젝트는 사라짐 => SkillNameUI
	public GameObject SkillNameObj;
	public GameObject SkillComment;

	// @ 수퍼 보스 시작 연출 UI
	public WantedTitleMgr super_boss_title_mgr;
	public BoxCollider super_boss_collider;



	// @ 게임 튜토리얼 : universal
	public PanelTutorialMgr		panel_tutorial_mgr;



	#region Member exp

	/// <summary>
	/// 멤버 익스프라.
	/// </summary>
	public ArrayList hero_exp = new ArrayList();

	void OnDestroy()
	{
		super_boss_title_mgr = null;
		panel_tutorial_mgr = null;


		hero_exp.Clear();
		GageBars = null;
		for (int i=0; i<GageBarObjs.Length; ++i) 
		{
			GageBarObjs[i] = null;
		}
	}


	/// <summary>
	/// Clears the member exp.
	/// </summary>
	public void ClearHeroExp () 
	{
		hero_exp.Clear ();
	}

	/// <summary>
	/// Sets the member exp.
	/// </summary>
	/// <param name="sn">Sn.</param>
	/// <param name="gain_exp">Gain exp.</param>
	/// <param name="current_exp">Current exp.</param>
	/// <param name="is_level_up">Is level up.</param>
	public void SetHeroExp (long sn, int gain_exp, int current_exp, bool is_level_up) {
		// Entries are appended without checking sn, so a duplicate sn adds a second entry and
		// GetHeroExp returns the first one.
		member_exp m = new member_exp();
		m.sn = sn;
		m.gain_exp = gain_exp;
		m.current_exp = current_exp;

		// 레벨업을 했는지... 나중에 들어오는 설정이 안됌
		if (P3GlobalDatas.bUseServer) 
		{
			m.is_level_up = false;
		}
		else
		{
			m.is_level_up = is_level_up;
		}

		hero_exp.Add (m);
	}
	
	/// <summary>
	/// Gets the member exp.
	/// </summary>
	/// <returns>The member exp.</returns>
	/// <param name="sn">Sn.</param>
	public member_exp GetHeroExp (long sn) {
		// Linear search by sn; returns null when no entry matches.
		for (int i = 0; i < hero_exp.Count; i++) {
			member_exp h = (member_exp)hero_exp [i];
			if (h.sn == sn) {
				return (member_exp)hero_exp [i];
			}
		}

		return null;
	}

	#endregion

	void Start () 
	{
		// The tutorial panel is activated only for these battle scene types.
		if(P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eDungeon ||
			P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.EventRandomGiantBoss ||
			P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.EventSummonGiantBoss ||
			P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.EventNpcBuy ||
			P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.EventNpcPresent)
		{
			// @ universal tutorial
			panel_tutorial_mgr = PanelTutorialMgr.Instance;
			if(panel_tutorial_mgr != null)
			{
				if(!panel_tutorial_mgr.gameObject.activeSelf)
					panel_tutorial_mgr.gameObject.SetActive(true);
			}
		}
	}
	
	// 레벨업에 대한 데이터를 각각 경험치 바에 적용시킨다.
	public void LevelUpList (dralelor.ResHeroLevelUpGroup res) 
	{
		// GetHeroExp returns null for an sn that was never added through SetHeroExp, so every hero
		// in the response must already be registered.
		foreach (dralelor.HeroLevelUpSimple p in res.hero) 
		{
			member_exp m = GetHeroExp ((long)p.hero_sn);
			m.is_level_up = true;
		}
	}

	/// <summary>
	/// Draws the exp gage.
	/// </summary>
	public void DrawGage () 
	{
		// Members are numbered from 1, so gauge bar k belongs to member k + 1.
		int i = 1;
		foreach (GameObject g in GageBarObjs) {

			P3Character player = P3GameMgr.Instance.GetMemberCharacter(i);
			if(player != null)
			{
				member_exp m = GetHeroExp (player.iSN);
				if(m != null)
				{
					g.GetComponent<HPUIMan>().DrawExp();
				}
			}
			i++;
		}
	}

	public void ExpUp () 
	{
		int i = 1;
		foreach (GameObject g in GageBarObjs) {
			P3Character player = P3GameMgr.Instance.GetMemberCharacter(i);
			if(player != null)
			{
				member_exp m = GetHeroExp (player.iSN);
				if(m != null)
				{
					g.GetComponent<HPUIMan> ().ExpAni ();
				}
			}
			i++;
		}
	}
	
	public void HideExp () 
	{
		foreach (GameObject g in GageBarObjs) 
		{
			g.GetComponent <HPUIMan>().ShowGage(false);
		}
	}


	// @ SUPER BOSS
	/// <summary>
	/// Supers the boss enter animation time.
	/// </summary>
	/// <returns>The boss enter animation time.</returns>
	public float GetSuperBossEnterAniTime () 
	{
		return super_boss_title_mgr.GetAniTime ();
	}
	
	/// <summary>
	/// Supers the boss enter.
	/// </summary>
	/// <param name="is_show">If set to <c>true</c> is show.</param>
	public void SuperBossEnter (bool is_show) 
	{
		// Restores normal game speed before the entrance so the title animation runs at its real
		// length.
		Time.timeScale = 1.0f;
		
		super_boss_collider.enabled = is_show;
		super_boss_title_mgr.PlaySuperBossEnter (is_show);
	}

}
