/*
 * Receives the engine's SendMessage commands and routes each by name to battle loading, a camera
 * shake, scenario end or the title card in P3AdvEngineMgr.
 */
using UnityEngine;
using Utage;
using System.Collections.Generic;


public class P3AdvScenarioRecvMsg : MonoBehaviour {

	public P3AdvCameraShake scriptP3AdvCameraShake;

	static Dictionary<string, int> dicChapterMaxPanel = null;
	static Dictionary<string, int> dicChapterMaxPage = null;


	void OnDoCommand(AdvCommandSendMessage command)
	{
		switch(command.Name)
		{
		case "LoadBattle":
			P3AdvEngineMgr.Instance.EndScenario();
			Application.LoadLevel("DungeonTacticsScene");
			break;
		case "Earthquake":
			if(scriptP3AdvCameraShake != null)
			{
				scriptP3AdvCameraShake.Earthquake();
			}
			break;
		case "AdvEndScenario":
			command.IsWait = true;
			P3AdvEngineMgr.Instance.EndScenario();
			break;
		case "ShowChapterAndScenario":
			Debug.Log("ShowChapter : " + command.Arg2);
			command.IsWait = true;
			P3AdvEngineMgr.Instance.ShowChapterAndScenario(command);
			break;
		default:
			Debug.Log("Unknown Message:" + command.Name);
			break;
		}
	}


	/// <summary>
	/// Commands that set IsWait keep waiting until P3AdvEngineMgr clears it; any other command is
	/// released at once.
	/// </summary>
	void OnWait(AdvCommandSendMessage command)
	{
		switch(command.Name)
		{
		case "AdvEndScenario":
		case "ShowChapterAndScenario":
			// Do nothing
			break;
		default:
			command.IsWait = false;
			break;
		}
	}
}
