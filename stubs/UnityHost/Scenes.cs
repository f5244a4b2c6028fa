// The start's scene table: the scenes are art and are not written; for each scene name the game loads,
// the host creates the game's manager component(s) at its root, as the scene would hold them.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Scenes
{
	static readonly string[] Battle = { "SystemMsgMgr", "NewBattleManager" };

	public static readonly Dictionary<string, string[]> Managers = new Dictionary<string, string[]>
	{
		{ "SplashScene", new[] { "PanelBorderMgr", "SplashSceneMgr" } },
		{ "LoginScene", new[] { "SystemMsgMgr", "LoginSceneMgr" } },
		{ "MainScene_New", new[] { "SystemMsgMgr", "P3AdvEngineMgr", "UIMainTopInfoMgr", "UIMainRoomTopInfoMgr", "UIUserInfoMgr", "UIPartyMgr", "MainSceneEffectMgr", "MainSceneMgr" } },
		{ "DungeonTacticsScene", Battle },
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
		Engine.PlaceholderArt = Art;
	}

	/// What the art of a scene or prefab holds for a manager put on a placeholder and that the code
	/// takes as given: the party bars' pages in a grid centred in their scroll view (the pages'
	/// paths pass through scroll view and grid), and a list's cell size, columns and clip, without
	/// which a UIScrollViewInfinite shows no row.
	static void Art(Component c)
	{
		UIPartyMgr bar = c as UIPartyMgr;
		if (bar != null)
		{
			PartyPages(bar.scriptUIDraggablePanel, bar.goGrid, bar.aScriptPartyInfoMgr);
			UICenterOnChild2 center = bar.goGrid.AddComponent<UICenterOnChild2>();
			center.eventReceiver = bar.gameObject;
			UnityEngine.Object.Destroy(bar.scriptUICenterOnChild.gameObject);
			bar.scriptUICenterOnChild = center;
		}
		PanelMainRoomMgr room = c as PanelMainRoomMgr;
		if (room != null)
		{
			PartyPages(room.scriptUIScrollPanel, room.goPartyListGrid, room.aScriptUIMainPartyListObjMgr);
			UnityEngine.Object.Destroy(room.scriptUICenterOnChild.gameObject);
			room.scriptUICenterOnChild = room.goPartyListGrid.AddComponent<UICenterOnChild>();
		}
		UIScrollViewInfinite list = c as UIScrollViewInfinite;
		if (list == null)
		{
			return;
		}
		list.gridArrangement = UIGrid.Arrangement.Vertical;
		list.cellWidth = 100;
		list.cellHeight = 100;
		list.columnLimit = 4;
		list.GetComponent<UIPanel>().baseClipRegion = new Vector4(0, 0, 400, 400);
	}

	/// A party bar's pages, one clipped scroll view wide, in the grid that the bar's scroll view
	/// moves and that centres on one of them.
	static void PartyPages(UIScrollView scrollView, GameObject grid, Component[] pages)
	{
		UIPanel panel = scrollView.GetComponent<UIPanel>();
		panel.clipping = UIPanel.Clipping.SoftClip;
		grid.transform.SetParent(scrollView.transform, false);
		grid.GetComponent<UIGrid>().cellWidth = panel.baseClipRegion.z;
		foreach (Component page in pages)
		{
			if (page != null)
			{
				page.transform.SetParent(grid.transform, false);
			}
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
			Art(manager);
			go.SetActive(true);
		}
		return true;
	}
}
