/*
 * Unpacks a dralelor.ResDungeonFloorInNew reply into this object. Scalar fields are copied
 * directly, and the critical table, treasure boxes and monster blocks are appended to lists
 * created empty at construction. Nothing is cleared first, so a second assignment of Packet adds
 * duplicate entries.
 */
using System.Collections.Generic;
using UnityEngine;

public class ClientResDungeonFloorInNew
{
	public dralelor.ResDungeonFloorInNew.ResultCode result;
	
	// 戦州則区
	public dralelor.eTowerType type;
	
	// 州漣
	public int floor;
	
	// 硲枢赤什走
	public dralelor.Hero assist_hero;
	
	// 社庚 厚特 DP
	public int spend_dp;
	
	// 薦犯 厚特 DP
	public int current_dp;
	
	// 設 獣益葵
	public List<int> critical_table = new List<int>();
	
	// 左鯵粕什走
	public List<dralelor.TreasureBoxReward> treasure_box = new List<dralelor.TreasureBoxReward>();
	
	// 糎 獣益葵. 身醤用.
	public int now_prologue;
	
	// 凧亜穣走
	public int map_id;
	public dralelor.eMapDirection map_direction;
	
	// 移瀬昔 社庚 DP
	public int daily_spend_dp;
	/// <summary>
	/// The Packet setter does not write this field, so it stays 0 after assignment.
	/// </summary>
	public long eventSN;
	
    // 蟹食繕
    public List<dralelor.MonsterBlock> monster = new List<dralelor.MonsterBlock>();
	
	public ClientResDungeonFloorInNew(){
	}
	
	public dralelor.ResDungeonFloorInNew Packet {
		set {	
			result = value.result;
			type = value.type;
			floor = value.floor;
			assist_hero = value.assist_hero;
			spend_dp = value.spend_dp;
			current_dp = value.current_dp;
			{
				foreach (int work_data in value.critical_table )
		        {
					critical_table.Add(work_data);
		        }
			}
			{
				foreach (dralelor.TreasureBoxReward work_data in value.treasure_box )
		        {
					treasure_box.Add(work_data);
		        }
			}
			now_prologue = value.now_prologue;
			map_id = value.map_id;
			map_direction = value.map_direction;
			daily_spend_dp = value.daily_spend_dp;
			{
				int cnt = 0;
				foreach (dralelor.MonsterBlock work_data in value.monster )
		        {	
					// Added even when null so the list order matches the packet; the null check
					// only guards the member access in logging.
					monster.Add(work_data);
					if(work_data != null){
						Debug.Log("ResDungeonFloorInNew(mob:leader"+cnt+"/"+work_data.leader_monster);		
						foreach(int subId in work_data.sub_monsters){
							Debug.Log("ResDungeonFloorInNew(mob:sub_monsters"+cnt+"/"+subId);		
						}
					}
					cnt++;
		        }

			}
		}
	}
}
