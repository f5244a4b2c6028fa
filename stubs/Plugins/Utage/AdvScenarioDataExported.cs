// Stand-in of Utage's AdvScenarioDataExported: a scenario sheet exported to data: a row a line, tab-separated as Utage's sheets (Command, Arg1 … Arg6, Text); a row whose command is "*Label" starts the scenario of that label.
using System.Collections.Generic;
using UnityEngine;

namespace Utage {
	public class AdvScenarioDataExported : ScriptableObject {
		public List<string> rows = new List<string>();
	}
}
