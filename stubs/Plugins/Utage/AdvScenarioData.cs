// Stand-in of Utage's AdvScenarioData: one scenario: its label and its command rows (each the sheet's columns).
using System.Collections.Generic;

namespace Utage {
	public class AdvScenarioData {
		public string Label;
		public List<string[]> Rows = new List<string[]>();

		public AdvScenarioData(string label) { Label = label; }
	}
}
