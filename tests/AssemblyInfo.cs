[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

static class TestPrefs
{
	// The tests keep their PlayerPrefs apart from the example's, so a run leaves its first launch alone.
	[System.Runtime.CompilerServices.ModuleInitializer]
	internal static void useOwnFile()
	{
		System.Environment.SetEnvironmentVariable("ENGINE_PLAYERPREFS", System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-tests-playerprefs.json"));
	}
}
