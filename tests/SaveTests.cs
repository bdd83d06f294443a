/*
 * Checks that the save manager survives scene changes, writes SnowDayInfo.dat to the per-test data
 * folder on quit and restores it on the next start, and that a file with another header leaves the
 * defaults.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SaveTests : Play
{
	[Fact]
	public void ScoresAndUnlocksComeBackOnTheNextStart()
	{
		Game.Start(false, false);
		ScoreSaveManager manager = Save;
		manager.OverallScore = 1234;
		manager.Level = 3;
		manager.ChineseCannon = true;
		Do("click Start", "click Time Mode", "click \"Level 1\"", "click Quit", "wait 0.1");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		// The manager outlives the trip back to MainMenu, with only one in the scene.
		Assert.Same(manager, Save);
		Assert.Single(Engine.SceneObjects, g => g.GetComponent<ScoreSaveManager>() != null);
		Do("quit");
		Assert.True(File.Exists(Path.Combine(dataPath, "SnowDayInfo.dat")));

		Game.Start(false, false);
		// A new manager here means the values below came from the file.
		Assert.NotSame(manager, Save);
		Assert.Equal(1234, Save.OverallScore);
		Assert.Equal(3, Save.Level);
		Assert.True(Save.ChineseCannon);
	}

	[Fact]
	public void AFileWithAnotherHeaderChangesNothing()
	{
		Directory.CreateDirectory(dataPath);
		using (BinaryWriter writer = new BinaryWriter(File.Create(Path.Combine(dataPath, "SnowDayInfo.dat"))))
		{
			writer.Write("SnowDayInfo1");
			writer.Write(500f);
		}
		Game.Start(false, false);
		Assert.Equal(0, Save.OverallScore);
	}
}
