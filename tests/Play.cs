using System;
using System.Globalization;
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

	/// <summary>From the main menu into Level 1, in Time mode (0) or Level Up mode (1).</summary>
	protected static void StartLevel(bool full = false, bool android = false, int mode = 0)
	{
		Game.Start(full, android);
		Do("click Start", mode == 0 ? "click Time Mode" : "click Level Up Mode", "click \"Level 1\"", "wait 0.1");
	}

	/// <summary>A flying elf from the level's pool, standing still at a world point.</summary>
	protected static EnemyHandler Target(float x, float y, int kind = 0)
	{
		GameObject prefab = Find<SpawnHandler>("SpawnEnemy").Enemies[kind];
		GameObject enemy = GameObjectPoolManager.current.CreateObject(prefab, new Vector3(x, y, 0), Quaternion.identity, false);
		EnemyHandler handler = enemy.GetComponentInChildren<EnemyHandler>();
		handler.movespeed = 0;
		return handler;
	}

	/// <summary>Aims the mouse at a world point and fires.</summary>
	protected static void Shoot(Vector3 at)
	{
		Vector3 p = Camera.main.WorldToScreenPoint(at);
		Do(string.Format(CultureInfo.InvariantCulture, "mouse {0} {1}", p.x, p.y), "fire");
	}

	protected static ScoreSaveManager Save { get { return ScoreSaveManager.saveManager; } }

	public void Dispose()
	{
		Engine.Reset();
		if (Directory.Exists(dataPath)) Directory.Delete(dataPath, true);
	}
}
