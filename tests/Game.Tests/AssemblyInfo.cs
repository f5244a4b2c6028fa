// The engine stand-in's state is static: the tests run one at a time, each run with its own saved data.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	static class TestRun
	{
		[System.Runtime.CompilerServices.ModuleInitializer]
		internal static void Init()
		{
			UnityEngine.Engine.PersistentDataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "p3game-tests-" + System.Guid.NewGuid().ToString("N"));
		}
	}
}
