using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in engine is one per process, as Unity is.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the example does, with its save file in a folder of its own.</summary>
public abstract class Play : IDisposable
{
	protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "snowday-test-" + Guid.NewGuid().ToString("N"));

	protected Play()
	{
		Environment.SetEnvironmentVariable("SNOWDAY_DATA_PATH", dataPath);
		UnityEngine.Random.seed = 7;
	}

	protected static string Do(params string[] commands)
	{
		return string.Concat(commands.Select(Game.Run));
	}

	protected static T Find<T>(string name) where T : class
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	protected static ScoreSaveManager Save { get { return ScoreSaveManager.saveManager; } }

	public void Dispose()
	{
		Engine.Reset();
		if (Directory.Exists(dataPath)) Directory.Delete(dataPath, true);
	}
}
