/*
 * Collects the outcome of a super boss battle from a dralelor.ResSuperBossBattleResult reply. It
 * takes the win flag, remaining boss HP, rewards, element and material values, reward heroes, CP
 * gained and held, and enchant stones.
 */
using System.Collections.Generic;

public class ClientResSuperBossBattleResult
{
	public dralelor.ResSuperBossBattleResult.ResultCode result;
	public bool is_win;
    public List<dralelor.SuperBossReward> rewards = new List<dralelor.SuperBossReward>();
	public int boss_hp;

    // 暦銑置勲装什超映走属 叔楳
    public List<int> currentElement = new List<int>();
    public List<int> currentMaterial = new List<int>();
    public List<dralelor.Hero> reward_heros = new List<dralelor.Hero>();
    public int post_hero_count;

    // 室勲装什超映走属 叔楳    
    public List<int> gainEnchantStone = new List<int>();
    public List<int> currentEnchantStone = new List<int>();

    // 戟暇
    public int gain_cp;
    public int current_cp;

	
	public ClientResSuperBossBattleResult(){
	}
	
	public dralelor.ResSuperBossBattleResult Packet {
		set {	
			result = value.result;
			is_win = value.is_win;
			{
				foreach (dralelor.SuperBossReward work_data in value.rewards )
		        {
					rewards.Add(work_data);
		        }
			}
			{
				foreach (int work_data in value.currentElement )
		        {
					currentElement.Add(work_data);
		        }
			}
			{
				foreach (int work_data in value.currentMaterial )
		        {
					currentMaterial.Add(work_data);
		        }
			}
			{
				foreach (dralelor.Hero work_data in value.reward_hero )
		        {
					reward_heros.Add(work_data);
		        }
			}
			post_hero_count = value.post_hero_count;
			// Unlike the lists above, these two fields are assigned from the packet instead of
			// filled by a loop. This replaces the empty lists created at construction with the
			// packet's own values.
			gainEnchantStone = value.gain_enchant_stone;
			currentEnchantStone = value.current_enchant_stone;
			gain_cp = value.gain_cp;
			current_cp = value.current_cp;
		}
	}
	
}
