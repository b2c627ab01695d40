using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty engine with its own data folder, so saved values do not leak between tests.
public abstract class EngineTest : IDisposable
{
	protected readonly string dataFolder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

	protected EngineTest()
	{
		Engine.Reset();
		Debug.writeToConsole = false;
		Debug.ClearLines();
		Application.dataPath = dataFolder;
	}

	public void Dispose()
	{
		Engine.Reset();
		if(Directory.Exists(dataFolder)) Directory.Delete(dataFolder, true);
	}
}
