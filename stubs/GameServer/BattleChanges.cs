// Stand-in of the game's server: the tower's battle simulation (a cleared floor's battle played by
// the server); no rule of the real server is rebuilt.
using System;
using System.Collections.Generic;
using dralelor;

namespace GameServer {
	public static class BattleChanges {
		/// <summary>A floor the party has cleared is won again; one it has not is refused (FAULT_NO_CLEAR).</summary>
		public static void Simulation(object request, object response, Account account) {
			ReqSimulation req = (ReqSimulation)request;
			ResSimulation res = (ResSimulation)response;
			res.type = (int)req.tower_type;
			foreach (Dictionary<string, object> floor in account.Floors)
				if (Convert.ToInt32(floor["floor_code"]) == req.floor && (bool)floor["is_clear"])
					res.is_succ = true;
			if (!res.is_succ)
				res.result = ResSimulation.ResultCode.FAULT_NO_CLEAR;
		}
	}
}
