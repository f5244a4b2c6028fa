using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class StartTests
	{
		public StartTests()
		{
			Engine.Reset();
			Scenes.Install();
		}

		[Fact]
		public void SplashFadesEachTextureThenLoadsLoginScene()
		{
			// SplashScene as the scene holds it: the manager with its two splash textures.
			GameObject go = new GameObject("SplashSceneMgr");
			go.SetActive(false);
			SplashSceneMgr splash = go.AddComponent<SplashSceneMgr>();
			UITexture first = new GameObject("first").AddComponent<UITexture>();
			UITexture second = new GameObject("second").AddComponent<UITexture>();
			splash.aTextureSplash = new[] { first, second };
			go.SetActive(true);

			Engine.RunFor(1.5f);
			Assert.Equal(1.0f, first.alpha, 2);
			Assert.Equal(0.0f, second.alpha, 2);

			Engine.RunFor(3.0f);
			Assert.False(first.gameObject.activeSelf);
			Assert.NotEqual("LoginScene", Application.loadedLevelName);

			Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "LoginScene", 20f));
		}
	}
}
