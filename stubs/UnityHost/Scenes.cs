// The start's scene table: the scenes are art and are not written; for each scene name the game loads,
// the host creates the game's manager component(s) at its root, as the scene would hold them.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Scenes
{
	static readonly string[] Battle = { "SystemMsgMgr", "NewBattleManager" };

	public static readonly Dictionary<string, string[]> Managers = new Dictionary<string, string[]>
	{
		{ "SplashScene", new[] { "P3SDKInitMgr", "PanelBorderMgr", "SplashSceneMgr" } },
		{ "LoginScene", new[] { "SystemMsgMgr", "LoginSceneMgr" } },
		{ "MainScene_New", new[] { "SystemMsgMgr", "P3AdvEngineMgr", "UIMainTopInfoMgr", "UIMainRoomTopInfoMgr", "UIUserInfoMgr", "UIPartyMgr", "MainSceneEffectMgr", "MainSceneMgr" } },
		{ "DungeonTacticsScene", Battle },
		{ "WaveScene", Battle },
		{ "GaintBossScene", Battle },
		{ "SuperBossScene", Battle.Concat(new[] { "SuperBossBase" }).ToArray() },
		{ "PvPScene", Battle },
		{ "CastleScene", new[] { "SystemMsgMgr", "CastleTotalMgr" } },
		{ "TestHeroSwapTexture", new[] { "TestHeroSwapTextureMgr" } },
		{ "TestMonsterSwapTexture", new[] { "TestMonsterSwapTextureMgr" } },
		{ "PatchSceneMgr", new[] { "SystemMsgMgr", "PatchSceneMgr" } },
		{ "Login", new[] { "Login" } },
		{ "GameMain", new[] { "GameMain" } },
		{ "StageController", new[] { "StageController" } },
		{ "TestSceneMgr", new[] { "TestSceneMgr" } },
		{ "TestNGUI", new[] { "TestNGUI" } },
		{ "TestPatchMgr", new[] { "TestPatchMgr" } },
		{ "ScenarioTestMgr", new[] { "ScenarioTestMgr" } },
		{ "LetterTest", new[] { "LetterTest" } },
		{ "TestUITextureTester", new[] { "TestUITextureTester" } },
	};

	/// Points the engine's scene loading at this table.
	public static void Install()
	{
		Engine.SceneLoader = Load;
		Engine.LayOut = LayOut;
	}

	/// The layout values a list's art holds: rows of cells scrolled down, cell size and cells a row (the
	/// panel's clip is NGUI's default).
	static void LayOut(Component c)
	{
		UIScrollViewInfinite list = c as UIScrollViewInfinite;
		if (list != null)
		{
			list.gridArrangement = UIGrid.Arrangement.Vertical;
			list.cellWidth = 100;
			list.cellHeight = 100;
			list.columnLimit = 5;
		}
		// The hero panel's parts (level up, enchant, evolution, awaken) show their hero in the panel's own hero view.
		System.Reflection.FieldInfo heroView = c.GetType().GetField("scriptHeroInfoMgr");
		PanelMainHeroMgr heroPanel = c.transform.parent != null ? c.transform.parent.gameObject.GetComponents<PanelMainHeroMgr>().FirstOrDefault() : null;
		if (heroView != null && heroPanel != null && !(c is PanelMainHeroMgr))
		{
			heroView.SetValue(c, heroPanel.scriptHeroInfoMgr);
		}
		// Their effects report back to the part that holds them.
		if (c is MainHeroExpComposeEffectMgr)
		{
			((MainHeroExpComposeEffectMgr)c).goPanelMainHeroExpCompose = c.transform.parent.gameObject;
		}
		if (c is MainHeroEvolutionEffectMgr)
		{
			((MainHeroEvolutionEffectMgr)c).goPanelMainHeroEvolution = c.transform.parent.gameObject;
		}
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
		foreach (string name in names)
		{
			Type type = typeof(PanelBorderMgr).Assembly.GetType(name);
			if (type == null)
			{
				Debug.LogWarning("Scene " + sceneName + ": " + name + " is not in the build");
				continue;
			}
			GameObject go = new GameObject(name);
			go.SetActive(false);
			Component manager = go.AddComponent(type);
			Engine.Wire(manager);
			// The protocol test client's server setting, as its scene holds it: the server stand-in.
			if (manager is Login)
			{
				((Login)manager).ServerAddress = P3NetworkMgr.serverAddress;
				((Login)manager).ApplicationName = P3NetworkMgr.applicationName;
			}
			Dress(manager);
			go.SetActive(true);
		}
		return true;
	}

	/// What the scene's object holds beside its manager that no code asks for: the scenario engine's object
	/// carries the receiver of the scenario's messages and keeps its booted engine for later plays.
	static void Dress(Component manager)
	{
		P3AdvEngineMgr advEngineMgr = manager as P3AdvEngineMgr;
		if (advEngineMgr != null)
		{
			Engine.Wire(advEngineMgr.gameObject.AddComponent<P3AdvScenarioRecvMsg>());
			advEngineMgr.destroyAfterPlay = false;
		}
	}
}
