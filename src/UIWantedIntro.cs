/*
 * Intro panel for a wanted-boss battle. Init_WantedEnemy fills up to four monster slots from
 * NewBattleManager's live enemy list. It then writes the title and reward texts from
 * P3GameMgr.Instance.currSuperBoss. OnAnimation forwards an animation name to one slot.
 */
using UnityEngine;

public class UIWantedIntro : MonoBehaviour 
{
	public UILabel labelPartyName;
	public UILabel labelReward;
	public UILabel labelRewardTitle;
	/// <summary>
	/// The shown code uses slots 1 to 4, mapping them to live enemies 0 to 3; slot 0 is not touched
	/// here.
	/// </summary>
	public UISingleMonsterMgr[] aScriptUIMainRoomHeroMgrs = new UISingleMonsterMgr[5];

	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
		
	void InitTitle()
	{
		string strSuperBossName = string.Format("<{0}Lv {1}>", P3GameMgr.Instance.currSuperBoss.iLevel,
        	P3GameMgr.Instance.currSuperBoss.tiMonster.NSL_name());
		
		if(this.labelPartyName != null)
			this.labelPartyName.text = strSuperBossName;		
	}
	
	void InitReward()
	{
		string rewards = P3GameMgr.Instance.currSuperBoss.GetRewardString();
		// The bracketed hex tags are NGUI inline color codes that recolor the text following them.
		this.labelRewardTitle.text = string.Format("{0} : [00000000]{1}", Util.NSL("보상", string.Empty), rewards);
		this.labelReward.text = string.Format("[00000000]{0} : [FFFFFFFF]{1}", Util.NSL("보상", string.Empty), rewards);
	}
	
	public void Init_WantedEnemy()
	{	
		// The slots are filled first, then the title and reward texts.
		UpdateContents_WantedEnemy();
		UpdateCurrentEnemyPartyInfo();
	}
	

	void UpdateContents_WantedEnemy()
	{
		NewBattleBase param_Character = null;		
		int count = NewBattleManager.Instance.m_EnemyLiveList.Count;


		// With 2 live enemies, slots 1 and 2 get enemies 0 and 1, and slots 3 and 4 are hidden.
		// The explicit cast throws if an entry is not a BattleMonster.
		for(int i = 1; i <= 4; i++)
		{
			if (count >= i)
			{
				param_Character = NewBattleManager.Instance.m_EnemyLiveList[i - 1];
				BattleMonster param_Monster = ((BattleMonster)param_Character);
				aScriptUIMainRoomHeroMgrs[i].InitMonster(param_Monster, i);
			}
			else
			{
				aScriptUIMainRoomHeroMgrs[i].Hide();
			}
		}
	}
	
	
	#region MouClient_Player
	
	public void UpdateCurrentEnemyPartyInfo()
	{
		this.InitTitle();
		this.InitReward();
	}
	#endregion
	
	#region Battle_Message_Function
	
	public void OnAnimation(int slot_index, string animation_name)
	{
		int count = NewBattleManager.Instance.m_EnemyLiveList.Count;
		// slot_index serves both as a bound against the live enemy count and as the array index;
		// indexes above the count are ignored.
		if (count >= slot_index)
		{
			aScriptUIMainRoomHeroMgrs[slot_index].AnimationMonster(animation_name);
		}
	}
	
	#endregion
}
