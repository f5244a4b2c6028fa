// Stand-in of Utage's AdvEngine: boots with the setting and scenario sheets, plays a scenario from its label a row a frame (text pages by time, as auto-read), and sends its SendMessage commands to the receivers of its object tree; nothing is drawn or heard.
using UnityEngine;

namespace Utage {
	public class AdvEngine : MonoBehaviour {
		// Seconds a text page shows before the scenario goes on.
		const float PageTime = 1f;

		readonly AdvDataManager dataManager = new AdvDataManager();
		readonly AdvConfig config = new AdvConfig();
		SoundManager soundManager;
		bool isWaitBootLoading;
		AdvScenarioData scenario;
		int row;
		float waitTime;
		AdvCommandSendMessage waitCommand;

		public AdvDataManager DataManager { get { return dataManager; } }
		public AdvConfig Config { get { return config; } }
		public bool IsWaitBootLoading { get { return isWaitBootLoading; } }
		public bool IsLoading { get { return false; } }

		public SoundManager SoundManager {
			get {
				if (soundManager == null) soundManager = GetComponent<SoundManager>() ?? gameObject.AddComponent<SoundManager>();
				return soundManager;
			}
		}

		public void BootFromExportData(AdvSettingDataManager setting, AdvScenarioDataExported[] exported) {
			isWaitBootLoading = true;
			dataManager.Boot(setting, exported);
			isWaitBootLoading = false;
		}

		// Starts from the "Start" label, as Utage does.
		public void StartGame() { StartGame("Start"); }

		public void StartGame(string label) {
			scenario = dataManager.FindScenarioData(label);
			row = 0;
			waitTime = 0f;
			waitCommand = null;
			if (scenario == null) Debug.LogError(AdvErrorMsg.NotFoundScnarioLabel + " : " + label);
		}

		public void EndScenario() {
			scenario = null;
			waitCommand = null;
		}

		void Update() {
			if (scenario == null) return;
			if (waitCommand != null) {
				if (waitCommand.IsWait) {
					Send("OnWait", waitCommand);
					if (waitCommand != null && waitCommand.IsWait) return;
				}
				waitCommand = null;
				if (scenario == null) return;
			}
			if (waitTime > 0f) {
				waitTime -= Time.deltaTime;
				return;
			}
			if (row >= scenario.Rows.Count) {
				scenario = null;
				return;
			}
			DoCommand(scenario.Rows[row++]);
		}

		// Columns: Command, Arg1 … Arg6, Text.
		void DoCommand(string[] cells) {
			string command = Cell(cells, 0).ToLower();
			string text = Cell(cells, 7);
			switch (command) {
			case "sendmessage":
				AdvCommandSendMessage message = new AdvCommandSendMessage();
				message.Name = Cell(cells, 1);
				message.Arg2 = Cell(cells, 2);
				message.Arg3 = Cell(cells, 3);
				message.Arg4 = Cell(cells, 4);
				message.Arg5 = Cell(cells, 5);
				message.Arg6 = Cell(cells, 6);
				message.Text = text;
				Send("OnDoCommand", message);
				if (scenario != null) waitCommand = message;
				return;
			case "wait":
				float.TryParse(Cell(cells, 6), out waitTime);
				return;
			case "jump":
				StartGame(Cell(cells, 1));
				return;
			case "endscenario":
				EndScenario();
				return;
			}
			// Other commands (backgrounds, characters, sounds) show or play nothing here; a row with text is a page.
			if (text.Length > 0) {
				Debug.Log(text);
				waitTime = PageTime;
			}
		}

		static string Cell(string[] cells, int index) { return index < cells.Length ? cells[index] : ""; }

		void Send(string method, AdvCommandSendMessage command) {
			transform.root.gameObject.BroadcastMessage(method, command, SendMessageOptions.DontRequireReceiver);
		}
	}
}
