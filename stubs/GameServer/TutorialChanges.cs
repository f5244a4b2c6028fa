// Stand-in of the game's server: the tutorial requests' changes to the account (the step reached).
using System;

namespace GameServer {
	public static class TutorialChanges {
		/// <summary>The account keeps the highest step reached; the user info sends it back as tutorial_flag.</summary>
		public static void Reward(object request, object response, Account account) {
			object seq;
			if (!Filler.TryGetMember(request, "tutorial_seq", out seq) || !(seq is int))
				return;
			account.Set("tutorial_flag", Math.Max((int)seq, Convert.ToInt32(account.Get("tutorial_flag") ?? 0)));
		}
	}
}
