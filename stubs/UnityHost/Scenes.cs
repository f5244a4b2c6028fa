// The start's scene table: the scenes are art and are not written; for each scene name the game loads,
// the host creates the game's manager component(s) at its root, as the scene would hold them.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Scenes
{
	// The battle manager reads its scene kind from its child SceneDefine.
	static readonly string[] Battle = { "SystemMsgMgr", "ActionTextMgr", "NewBattleManager/SceneDefine:BattleSceneDefine", "NewBattleManager" };

	public static readonly Dictionary<string, string[]> Managers = new Dictionary<string, string[]>
	{
		{ "SplashScene", new[] { "PanelBorderMgr", "SplashSceneMgr" } },
		{ "LoginScene", new[] { "SystemMsgMgr", "LoginSceneMgr" } },
		{ "MainScene_New", new[] { "SystemMsgMgr", "P3AdvEngineMgr", "UIMainTopInfoMgr", "UIMainRoomTopInfoMgr", "UIUserInfoMgr", "UIPartyMgr", "MainSceneMgr" } },
		{ "DungeonTacticsScene", new[] { "SystemMsgMgr", "ActionTextMgr", "StageController", "NewBattleManager/SceneDefine:BattleSceneDefine", "NewBattleManager", "PuzzleUI/PuzzleCamera/PuzzleController" } },
		{ "WaveScene", Battle },
		{ "GaintBossScene", Battle },
		{ "SuperBossScene", Battle },
		{ "PvPScene", Battle },
		{ "CastleScene", new[] { "SystemMsgMgr", "CastleTotalMgr" } },
		{ "TestHeroSwapTexture", new[] { "TestHeroSwapTextureMgr" } },
		{ "TestMonsterSwapTexture", new[] { "TestMonsterSwapTextureMgr" } },
	};

	/// Points the engine's scene loading at this table.
	public static void Install()
	{
		Engine.SceneLoader = Load;
	}

	/// Creates the scene's managers: each on a root object named after it, its serialized references
	/// wired with placeholders before Awake runs. A manager whose class is not in the build is skipped.
	public static bool Load(string sceneName)
	{
		string[] names;
		if (!Managers.TryGetValue(sceneName, out names))
		{
			Debug.LogError("Unknown scene: " + sceneName);
			return false;
		}
		Dictionary<string, GameObject> made = new Dictionary<string, GameObject>();
		foreach (string entry in names)
		{
			// "Parent/Child/Manager": the manager sits under objects of those names (one made
			// before is reused); "Name:Manager" names its object other than after its class.
			string[] levels = entry.Split('/');
			string[] last = levels[levels.Length - 1].Split(':');
			string name = last[last.Length - 1];
			Type type = typeof(PanelBorderMgr).Assembly.GetType(name);
			if (type == null)
			{
				Debug.LogWarning("Scene " + sceneName + ": " + name + " is not in the build");
				continue;
			}
			levels[levels.Length - 1] = last[0];
			GameObject go = null;
			string path = "";
			foreach (string level in levels)
			{
				path += "/" + level;
				GameObject next;
				if (!made.TryGetValue(path, out next))
				{
					next = new GameObject(level);
					next.transform.parent = go != null ? go.transform : null;
					made[path] = next;
				}
				go = next;
			}
			go.SetActive(false);
			Engine.Wire(go.AddComponent(type));
			go.SetActive(true);
		}
		return true;
	}
}
