// Stand-in of the game's server: the tower's battle simulation (a cleared floor's battle played by
// the server); no rule of the real server is rebuilt.
using System;
using System.Collections.Generic;
using dralelor;

namespace GameServer {
	public static class BattleChanges {
		/// <summary>
		/// A floor the party has cleared is won again for one ticket (simulation_ticket, or premium_simulation_ticket);
		/// one it has not is refused (FAULT_NO_CLEAR), and so is a simulation with no ticket left.
		/// </summary>
		public static void Simulation(object request, object response, Account account) {
			ReqSimulation req = (ReqSimulation)request;
			ResSimulation res = (ResSimulation)response;
			res.type = (int)req.tower_type;
			string ticket = req.is_premium ? "premium_simulation_ticket" : "simulation_ticket";
			if (Convert.ToInt64(account.Get(ticket) ?? 0) < 1) {
				res.result = req.is_premium ? ResSimulation.ResultCode.FAULT_PREMIUM_NO_TICKET : ResSimulation.ResultCode.FAULT_NO_TICKET;
				return;
			}
			foreach (Dictionary<string, object> floor in account.Floors)
				if (Convert.ToInt32(floor["floor_code"]) == req.floor && (bool)floor["is_clear"])
					res.is_succ = true;
			if (!res.is_succ)
				res.result = ResSimulation.ResultCode.FAULT_NO_CLEAR;
			else
				account.Add(ticket, -1);
		}
	}
}
