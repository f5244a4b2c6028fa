/*
 * Keeps the reply to a dungeon floor entry. Packet copies the normal floor-in result, block list,
 * camera x, map id, direction, prologue value and daily DP spent, while the separate boss method
 * stores only the boss reply's result code in result_boss.
 */
using System.Collections.Generic;

public class ClientResDungeonFloorIn
{
	public dralelor.ResDungeonFloorIn.ResultCode result;
	public dralelor.ResDungeonBossFloorIn.ResultCode result_boss;
	
	public List<dralelor.BlockInfo> block = new List<dralelor.BlockInfo>();
	public int camera_x;
	
	public int map_id;
	public dralelor.eMapDirection map_direction;
	public int now_prologue;
	public int daily_spend_dp;
	
	public ClientResDungeonFloorIn(){
	}
	
	public dralelor.ResDungeonFloorIn Packet {
		set {
			result = value.result;
			{
				foreach (dralelor.BlockInfo work_data in value.block )
		        {
					block.Add(work_data);
		        }
			}
			camera_x = value.camera_x;
			map_id = value.map_id;
			map_direction = value.map_direction;
			now_prologue = value.now_prologue;
			daily_spend_dp = value.daily_spend_dp;
		}
	}
	
	public void ResDungeonBossFloorIn(dralelor.ResDungeonBossFloorIn value){
        result_boss = value.result;
	}
}
