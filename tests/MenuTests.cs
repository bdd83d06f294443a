/*
 * Walks the main menu and its screens through the harness for the lite and full editions, on
 * desktop and on Android. It checks the shown labels, Play Games log entries, Save fields and
 * PlayerPrefs. The shop test calls Game.Start a second time to show that purchases and the spent
 * total carry over to a new start.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void MainMenuStepsIntoALevelAndEachBackGoesOneStepBack()
	{
		// The lite edition shows a Lite label and only Time Mode, and each Back returns exactly
		// one screen.
		Game.Start(false, false);
		Assert.Contains("label: Lite", Do("show"));
		string modes = Do("click Start", "show");
		Assert.Contains("button: Time Mode", modes);
		Assert.DoesNotContain("Level Up Mode", modes);
		Assert.Contains("button: Start", Do("click Back", "show"));
		Assert.Contains("button: Level 1", Do("click Start", "click Time Mode", "show"));
		Assert.Contains("button: Time Mode", Do("click Back", "show"));
		Do("click Time Mode", "click \"Level 1\"");
		Assert.Equal("Level1", Application.loadedLevelName);
	}

	[Fact]
	public void TheFullEditionHasLevelUpModeAndNoLiteLabel()
	{
		Game.Start(true, false);
		string modes = Do("click Start", "show");
		Assert.DoesNotContain("Lite", modes);
		Assert.Contains("button: Level Up Mode", modes);
	}

	[Fact]
	public void SignInOnADesktopJustMarksSignedIn()
	{
		// On desktop, Sign In removes the button without any Play Games sign-in log entry, and
		// Achievements stays hidden.
		Game.Start(true, false);
		string menu = Do("click \"Sign In\"", "show");
		Assert.DoesNotContain("Sign In", menu);
		Assert.DoesNotContain("Achievements", menu);
		Assert.DoesNotContain(Engine.log, l => l.Contains("signed in"));
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void OnAndroidSignInGoesThroughPlayGamesAndOpensItsUIs(bool full)
	{
		// On Android, sign-in happens at start and reports the hello achievement. Leaderboards is
		// shown only in the full edition, and opening it logs an empty LEADERBOARD_ID board.
		Game.Start(full, true);
		Assert.Contains("PlayGames: signed in", Engine.log);
		Assert.Contains("PlayGames: ReportProgress ACHIEVEMENT_ID_HELLO 100", Engine.log);
		string menu = Do("show");
		Assert.DoesNotContain("Sign In", menu);
		Assert.Equal(full, menu.Contains("button: Leaderboards"));
		Do("click Achievements");
		Assert.Contains(Engine.log, l => l.StartsWith("PlayGames UI: achievements ACHIEVEMENT_ID_HELLO 100"));
		if (full)
		{
			Do("click Leaderboards");
			Assert.Contains("PlayGames UI: leaderboard LEADERBOARD_ID empty", Engine.log);
		}
	}

	[Fact]
	public void TheShopSellsOnlyWhatTheTotalScoreCoversAndSavesIt()
	{
		Game.Start(false, false);
		Save.OverallScore = 120000;
		Assert.Contains("label: Total Score: 120000", Do("click Shop", "show"));
		// Buy Item 2 is clicked first, with 120000 available, and leaves ChineseCannon unbought.
		// The first item then takes 100000, leaving 20000.
		Do("click \"Buy Item\" 2");
		Assert.False(Save.ChineseCannon);
		string shop = Do("click \"Buy Item\"", "show");
		Assert.Contains("label: Total Score: 20000", shop);
		Assert.Contains("button: Turn On", shop);
		Assert.Contains("button: Turn Off", Do("click \"Turn On\"", "show"));
		Assert.Contains("button: Start", Do("click Back", "show"));

		// Starting again keeps the spent total and the lights as bought and turned on.
		Game.Start(false, false);
		Assert.Equal(20000, Save.OverallScore);
		Assert.True(Save.ChristmasLights && Save.ChristmasLightsEnabled);
		Assert.False(Save.ChineseCannon);
	}

	[Fact]
	public void HowToPlayShowsTheHelpAndGoesBack()
	{
		Game.Start(false, false);
		string help = Do("click How To Play", "show");
		Assert.Contains("picture: Showcase", help);
		Assert.Contains("label: Giant elfs will give you powerups to use!", help);
		Assert.Contains("button: Start", Do("click Back", "show"));
	}

	[Fact]
	public void OptionsSetTheVolumesEffectsAndCloseOnHome()
	{
		Game.Start(false, false);
		// The second slider sets the Effects volume to 0.05, as seen once the level loads. "On"
		// stores 1 in the Close pref, and the second Off stops Snowfall in the level until On 2 is
		// clicked in the pause menu.
		Do("click Options", "slide 2 0.05", "slide 1 0.9", "click On", "click Off 2", "wait 0.1");
		Assert.Equal(0.3f, Find<AudioSource>("Music").volume);
		Assert.Equal(1, PlayerPrefs.GetInt("Close"));
		Assert.Contains("button: Start", Do("click Back", "show"));
		Do("click Start", "click Time Mode", "click \"Level 1\"", "wait 0.1");
		Assert.Equal(0.05f, Find<AudioSource>("Effects").volume);
		Assert.False(Find<ParticleSystem>("Snowfall").isPlaying);
		Do("click Pause", "click On 2", "click Play", "wait 0.1");
		Assert.True(Find<ParticleSystem>("Snowfall").isPlaying);
	}
}
