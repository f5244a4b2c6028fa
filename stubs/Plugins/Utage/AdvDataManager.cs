// Stand-in of Utage's AdvDataManager: the settings and scenarios the engine booted with, scenarios found by label.
using System.Collections.Generic;
using UnityEngine;

namespace Utage {
	public class AdvDataManager {
		public AdvSettingDataManager SettingDataManager;
		readonly Dictionary<string, AdvScenarioData> scenarios = new Dictionary<string, AdvScenarioData>();

		// Reads the sheets: each "*Label" row starts a scenario that runs to the next label row.
		public void Boot(AdvSettingDataManager setting, AdvScenarioDataExported[] exported) {
			SettingDataManager = setting;
			scenarios.Clear();
			if (exported == null) return;
			foreach (AdvScenarioDataExported sheet in exported) {
				if (sheet == null) continue;
				AdvScenarioData current = null;
				foreach (string row in Rows(sheet)) {
					if (string.IsNullOrEmpty(row)) continue;
					string[] cells = row.Split('\t');
					if (cells[0].StartsWith("*")) {
						current = new AdvScenarioData(cells[0].Substring(1));
						scenarios[current.Label] = current;
					} else if (current != null) {
						current.Rows.Add(cells);
					}
				}
			}
		}

		// A sheet asset of the Scenario bundle holds the rows of its data file (Scenario/<name>.txt).
		static IEnumerable<string> Rows(AdvScenarioDataExported sheet) {
			if (sheet.rows.Count > 0) return sheet.rows;
			TextAsset file = Resources.Load("Scenario/" + sheet.name, typeof(TextAsset)) as TextAsset;
			return file != null ? file.text.Replace("\r", "").Split('\n') : new string[0];
		}

		public AdvScenarioData FindScenarioData(string label) {
			AdvScenarioData data;
			return label != null && scenarios.TryGetValue(label, out data) ? data : null;
		}
	}
}
