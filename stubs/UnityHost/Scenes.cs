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
		Engine.LayOut = LayOut;
	}

	/// The list views' cells are art: a placeholder's infinite scroll view lists one column of cells
	/// 50 high, so its panel's clip (NGUI's 300 x 200) shows four and one more is kept.
	static void LayOut(Component c)
	{
		UIScrollViewInfinite list = c as UIScrollViewInfinite;
		if (list != null)
		{
			list.gridArrangement = UIGrid.Arrangement.Vertical;
			list.columnLimit = 1;
			list.cellWidth = 300;
			list.cellHeight = 50;
		}
		// The hero panel's parts (level up, enchant, evolution, awaken) show their hero in the panel's own hero view.
		System.Reflection.FieldInfo heroView = c.GetType().GetField("scriptHeroInfoMgr");
		PanelMainHeroMgr heroPanel = c.transform.parent != null ? c.transform.parent.gameObject.GetComponents<PanelMainHeroMgr>().FirstOrDefault() : null;
		if (heroView != null && heroPanel != null && !(c is PanelMainHeroMgr))
		{
			heroView.SetValue(c, heroPanel.scriptHeroInfoMgr);
		}
		// An enchant stone's button picks its stone in the enchant part.
		UIEnchantStoneButtonMgr stone = c.transform.parent != null ? c.transform.parent.gameObject.GetComponents<UIEnchantStoneButtonMgr>().FirstOrDefault() : null;
		UIHeroEnchantMgr enchant = stone != null && stone.transform.parent != null ? stone.transform.parent.gameObject.GetComponents<UIHeroEnchantMgr>().FirstOrDefault() : null;
		if (c is UIButton && enchant != null)
		{
			((UIButton)c).onClick.Add(new EventDelegate(() => enchant.OnClicked_HeroEnchantStone(stone.tiCharacterEnchant)));
		}
		// The hero panel parts' effects report back to the part that holds them.
		if (c is MainHeroExpComposeEffectMgr)
		{
			((MainHeroExpComposeEffectMgr)c).goPanelMainHeroExpCompose = c.transform.parent.gameObject;
		}
		if (c is MainHeroEvolutionEffectMgr)
		{
			((MainHeroEvolutionEffectMgr)c).goPanelMainHeroEvolution = c.transform.parent.gameObject;
		}
		// A message panel's windows are prefabs of their own, wired whole however deep the panel sits.
		if (c.transform.parent != null && c.transform.parent.gameObject.GetComponents<SystemMessagePanelMgr>().Length > 0)
		{
			Engine.Wire(c);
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
			Engine.Wire(go.AddComponent(type));
			go.SetActive(true);
		}
		return true;
	}
}
