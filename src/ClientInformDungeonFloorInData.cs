/*
 * Holds a client-side copy of a dungeon floor's setup. The Packet setter takes a
 * dralelor.InformDungeonFloorInData message and copies its monster, item, treasure box, hero and
 * critical lists into this object's lists. It also copies the type, floor numbers, gold, DP spent
 * and materials. Lists are appended to rather than cleared, so assigning Packet twice on one
 * instance doubles their entries.
 */
using System.Collections.Generic;
using UnityEngine;

public class ClientInformDungeonFloorInData
{
	//インフォームの段階であらかじめ生成するデータ
	


    //構成
    public List<dralelor.MonsterBlock> monster = new List<dralelor.MonsterBlock>();
    public List<dralelor.ItemBlock> item = new List<dralelor.ItemBlock>();
	
    // 取得バトル
    public dralelor.eTowerType type;
	
    // 何階か
    public int floor;
	public int sub_floor;
	
    // 光鵄淫湿
    public int potion;
	
    // 強鉱 溌粋 戚尻獣 痕呪 how 爽勺 走鉦背左廃陥. copymonster, normalmonster dprofill.
    public int party_level;

    // 国君幻権拭 閤球 乞球 鉦坦
    // 戚坦拭 杯雁 乞球
    public int gain_gold;

	//社欠見軒
	public int spendDP;

	public List<dralelor.TreasureBoxReward> chest_box = new List<dralelor.TreasureBoxReward>();

	public int assistHP;
	public int assistAtt;
	public int assistDef;
	
	
    public int bossLevel;
    public int bossHP;
    public int bossMaxHP;

    // 薦犯 厚特 DP
    public int current_dp;
	
	//匂汽赤什 藤拭 背什恥 Key (茨舛腰檎 -1)
	public int current_boss_key;
	
	/// <summary>
	/// Filled at indexes 1 to 10 by the Packet setter; slot 0 stays 0.
	/// </summary>
	public int[] material = new int[11];
	public List<dralelor.HeroSimpleElement> hero_simple = new List<dralelor.HeroSimpleElement>();
	// 設 獣益葵
	public List<int> critical_table = new List<int>();
	
	//便悪掩戚嬢
	public List<dralelor.AssistHeroSimple> assistHero = new List<dralelor.AssistHeroSimple>();
	
	
	//壕伸段
	public ClientInformDungeonFloorInData(){
	}
	
	
	public dralelor.InformDungeonFloorInData Packet {
		set {	
	        {
				// Entry counter used only to label the log lines below.
				int cnt = 0;
	
				foreach (dralelor.MonsterBlock work_data in value.monster )
		        {
					// Null entries are still added, which keeps positions aligned with the packet;
					// only their logging is skipped.
					monster.Add(work_data);
					if(work_data != null){
						Debug.Log("InformDungeonFloorInData(mob:leader"+cnt+"/"+work_data.leader_monster);		
						foreach(int subId in work_data.sub_monsters){
							Debug.Log("InformDungeonFloorInData(mob:sub_monsters"+cnt+"/"+subId);		
						}
					}
					cnt++;
		        }
	        }
			{
				foreach (dralelor.ItemBlock work_data in value.item )
		        {
					item.Add(work_data);		
		       	}
			}
	
			type = value.type;
			floor = value.floor;
			sub_floor = value.sub_floor;
			{
				foreach (dralelor.TreasureBoxReward work_data in value.treasure_box )
		        {
					chest_box.Add(work_data);
		        }
			}
			gain_gold = value.gain_gold;
			// Shifts by one: value.material[0] goes to material[1] and value.material[9] to
			// material[10], so the packet array needs at least 10 elements.
			for(int i = 1; i < 11;i++){
				material[i] = value.material[i-1];	
				Debug.Log("i["+i+"] material["+material[i-1]+"]");
			}
			{
				foreach (dralelor.HeroSimpleElement work_data in value.hero )
		        {
					hero_simple.Add(work_data);
		        }
			}
			
			spendDP = value.spend_dp;
			gain_gold = value.gain_gold;
			
			{
				foreach (int work_data in value.critical_table )
		        {
					critical_table.Add(work_data);
		        }
			}
		}
	}
}
