/*
 * Stores the reply for entering a super boss fight: the result code, the boss monster list and the
 * critical table, both lists appended in packet order by the Packet setter.
 */
using System.Collections.Generic;

public class ClientResSuperBossIn
{
	public dralelor.ResSuperBossIn.ResultCode result;
    public List<dralelor.Monster> monster = new List<dralelor.Monster>();
	public List<int> critical_table = new List<int>();
	
	public ClientResSuperBossIn(){
	}
	
	public dralelor.ResSuperBossIn Packet {
		set {	
			result = value.result;
			{
				foreach (dralelor.Monster work_data in value.monster )
		        {
					monster.Add(work_data);
		        }
			}
			{
				foreach (int work_data in value.critical_table )
		        {
					critical_table.Add(work_data);
		        }
			}
		}
	}	
}
