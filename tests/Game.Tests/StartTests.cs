/*
 * Checks the splash scene's timing: after 1.5 seconds the first texture is fully shown and the
 * second hidden, three seconds later the first is inactive, and the LoginScene loads within 20
 * seconds.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class StartTests
	{
		public StartTests()
		{
			// xUnit builds a new instance for each test, so every test starts from a reset engine
			// and freshly installed scenes.
			Engine.Reset();
			Scenes.Install();
		}

		[Fact]
		public void SplashFadesEachTextureThenLoadsLoginScene()
		{
			Engine.LoadScene("SplashScene");
			UITexture[] textures = Commands.Find("SplashSceneMgr").GetComponent<SplashSceneMgr>().aTextureSplash;
			UITexture first = textures[0];
			UITexture second = textures[1];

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
