/*
 * Copies a dralelor.ResDungeonBattleStart reply into plain fields: the result code, the monster
 * block and hero block numbers, the enemy monster list, and the start positions for the critical,
 * evade, double and added-skill sequences.
 */
using System.Collections.Generic;

public class ClientResDungeonBattleStart
{
    public dralelor.ResDungeonBattleStart.ResultCode result;
	
	// 敵のステータス、今の規格では威力は「EnemyStatus ataack」と同じ
    public int monster_block_no;
	
    public List<dralelor.Monster> monster = new List<dralelor.Monster>();

    //所持キャラの最終的なステータス
    //全ての効果適応後
    public int hero_block_no;


    // クリティカルの配列の開始位置
    public int cirtical_start_pos;

    // 回避の配列の開始位置
    public int evade_start_pos;

    // 倍開けの配列の開始位置
    public int double_start_pos;

    // 追加スキル（近距離攻撃）の配列の開始位置
    public int added_skill_start_pos;
	
	public ClientResDungeonBattleStart(){
	}
	
	public dralelor.ResDungeonBattleStart Packet {
		set {	
			result = value.result;
			monster_block_no = value.monster_block_no;
			{
				foreach (dralelor.Monster work_data in value.monster )
		        {
					monster.Add(work_data);
		        }
			}
			hero_block_no = value.hero_block_no;
			cirtical_start_pos = value.critical_start_pos;
			evade_start_pos = value.evade_start_pos;
			double_start_pos = value.double_start_pos;
			// Fed from the packet's skill_learn_start_pos, so this field's name differs from the
			// packet's.
			added_skill_start_pos = value.skill_learn_start_pos;
		}
	}	
}
