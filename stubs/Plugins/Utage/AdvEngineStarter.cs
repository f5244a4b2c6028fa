// Stand-in of Utage's AdvEngineStarter: boots the engine of its object tree with the setting and scenario data.
using UnityEngine;

namespace Utage {
	public class AdvEngineStarter : MonoBehaviour {
		// True while the engine is starting.
		public bool bWaitStarting;

		AdvEngine engine;

		AdvEngine Engine {
			get {
				if (engine == null) engine = transform.root.GetComponentInChildren<AdvEngine>(true) ?? FindObjectOfType<AdvEngine>() ?? gameObject.AddComponent<AdvEngine>();
				return engine;
			}
		}

		public void Init(AdvSettingDataManager settingDataManager, AdvScenarioDataExported[] scenarioDataExported) {
			bWaitStarting = true;
			Engine.BootFromExportData(settingDataManager, scenarioDataExported);
			bWaitStarting = false;
		}
	}
}
